/*
 * Edits one bulk payment in a CSBulkPaymentView control. Construction runs the shared base setup
 * through Constructor, which creates the IO object and the partner filter. It then binds the
 * control to the "group payments" table and keeps only the view tab, whose Save, Requery and New
 * toolbar actions call SaveDataSet, LoadDataSet and NewPayment. When another screen hands over its
 * dataset through DisplayOuterDataset, Save switches to SaveCurrentRow, which sends only the
 * control's current row through SaveMasterRow. SaveMasterRow and LoadMasterRow both use the
 * control's current row when given null.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using Calmelix.Core;
using Calmelix.Modules.Bill.Controls;

namespace Calmelix.Modules.Bill
{
	//===============================================================================================
	/// <summary>
	/// Description : View for investigating and editing a twin Payment.
	/// </summary>
	//===============================================================================================
	public class BulkPaymentView : BulkPaymentManagerBase
	{
		#region Visual Components and their initialization

		//------------------------------------------------------------------------------------------------
		// DISPOSE


		#region BEGIN AUTO GENERATED CODE
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes this class's own components container, which is separate from the base class's
		/// private one, before the base disposes its own.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}




		/// <summary>
		/// Editor control for a single bulk payment. It starts hidden.
		/// </summary>
		protected Controls.CSBulkPaymentView csBulkPaymentView;

		/// <summary>
		/// Places the editor control on the view tab, hidden, with no ParentTabBase; the
		/// constructor supplies the owner afterwards.
		/// </summary>
		private void InitializeComponent()
		{
			this.csBulkPaymentView = new Calmelix.Modules.Bill.Controls.CSBulkPaymentView();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.SetChildIndex(this.tabControl, 0);
			this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
			this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
			this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);
			// 
			// list
			// 
			this.list.UseVisualStyleBackColor = true;
			// 
			// view
			// 
			this.view.Controls.Add(this.csBulkPaymentView);
			this.view.Text = "Payment View";
			this.view.UseVisualStyleBackColor = true;
			this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
			this.view.Controls.SetChildIndex(this.csBulkPaymentView, 0);
			// 
			// buttonRestore
			// 
			this.buttonRestore.FlatAppearance.BorderSize = 0;
			// 
			// buttonClose
			// 
			this.buttonClose.FlatAppearance.BorderSize = 0;
			// 
			// buttonMinimize
			// 
			this.buttonMinimize.FlatAppearance.BorderSize = 0;
			// 
			// buttonMinimizeMainform
			// 
			this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
			// 
			// filter
			// 
			this.filter.UseVisualStyleBackColor = true;
			// 
			// toolTipCSForm
			// 
			this.toolTipCSForm.SetToolTip(this.linkLabelBubbleDismiss, "I understand what this bubble is about.\r\n\r\nDo not show this bubble again.");
			this.toolTipCSForm.SetToolTip(this.linkLabelBubbleOK, "Hide this bubble now.\r\nIt will show up again when it is relevant.");
			this.toolTipCSForm.SetToolTip(this.linkLabelBubbleNext, "Show me more bubble explaining this form.");
			this.toolTipCSForm.SetToolTip(this.linkLabelDisable, "Disable Bubble Help system.\r\n\r\nIt may be reenabled in Tools.");
			// 
			// csBulkPaymentView
			// 
			this.csBulkPaymentView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.csBulkPaymentView.Location = new System.Drawing.Point(0, 0);
			this.csBulkPaymentView.Name = "csBulkPaymentView";
			this.csBulkPaymentView.ParentTabBase = null;
			this.csBulkPaymentView.Size = new System.Drawing.Size(736, 492);
			this.csBulkPaymentView.TabIndex = 1;
			this.csBulkPaymentView.Visible = false;
			// 
			// BulkPaymentView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "BulkPaymentView";
			this.Text = "Payment View";
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
		//------------------------------------------------------------------------------------------------
		//------------------------------------------------------------------------------------------------
		// CONSTRUCTOR

		public BulkPaymentView()
		{
			try
			{
				InitializeComponent();
				Constructor();
				// The view tab edits the payment rows ("group payments") in csBulkPaymentView: New,
				// Save and Requery of the toolbar act on it (nothing else binds the control).
				RegisterBindControls(null, null, csBulkPaymentView, "group payments", string.Empty);
				// The designer leaves ParentTabBase null, so the control gets its owning screen
				// only here, after binding.
				csBulkPaymentView.ParentTabBase = this;
				AddMethod(Tabs("view"), new System.EventHandler(SaveDataSet), MethodType.Save);
				AddMethod(Tabs("view"), new System.EventHandler(LoadDataSet), MethodType.Requery);
				AddMethod(Tabs("view"), new System.EventHandler(NewPayment), MethodType.New);
				// Only the view tab has anything to show (as JournalView keeps only its view).
				SelectTab("view");
				RemoveTab("filter");
				RemoveTab("list");
			}
			catch(Exception exc)
			{
				// If the logger does not exist, the exception is dropped and the screen opens
				// partly set up.
				if (Log.Instance != null)
				{
					Log.Instance.HandleException(exc);
				}
			}			
		}


		//------------------------------------------------------------------------------------------------
		// DISPLAY OUTER DATASET

		public override void DisplayOuterDataset(DataSet datasetToUse, String tableName, Filter filterToUse, DataRow rowFilter, TabBase outertabbase)
		{
			base.DisplayOuterDataset(datasetToUse, tableName, filterToUse, rowFilter, outertabbase);
			
			// The base Save replaces the whole dataset; this screen saves only the current row
			// instead.
			RemoveMethod("view", TabBase.MethodType.Save);
			// Several handlers can be registered for one method type, as JournalExplorer does for
			// FilterChanged, so without the removal above both saves would run.
			AddMethod(Tabs("view"), new System.EventHandler(SaveCurrentRow), MethodType.Save);
			toolSave.Image = Calmelix.Core.Properties.Resources.save_16;
		}

		//------------------------------------------------------------------------------------------------
		// SAVE

		public override void SaveMasterRow(DataRow saveRow)
		{
			try
			{
				// A null argument means the control's current row should be saved.
				if (saveRow == null)
				{
					saveRow = this.csBulkPaymentView.CurrentRow;
				}
				// Failures are logged and not rethrown, so callers cannot tell that the save
				// failed.
				base.SaveMasterRow(saveRow);
			}
			catch(Exception exc)
			{
				Log.Instance.HandleException(exc);
			}		
		}

		//------------------------------------------------------------------------------------------------
		// SAVE CURRENT ROW

		public void SaveCurrentRow(object sender, System.EventArgs e)
		{
			// Passing CurrentRow here has the same effect as passing null to SaveMasterRow.
			SaveMasterRow(csBulkPaymentView.CurrentRow);
		}

		//------------------------------------------------------------------------------------------------
		// LOAD

		public override void LoadMasterRow(DataRow loadRow)
		{

			try
			{
				if (loadRow == null)
				{
					// A null argument means the control's current row should be reloaded.
					loadRow = this.csBulkPaymentView.CurrentRow;
				}
				base.LoadMasterRow(loadRow);
                // Bubble help is shown only after a load that did not throw.
                BubbleHelp.Show(this);

			}
			catch(Exception exc)
			{
				Log.Instance.HandleException(exc);
			}
			finally
			{
				// Ends a job that the caller started, and runs even if loading fails.
				Log.Instance.EndJob();
			}
			
		}

		//------------------------------------------------------------------------------------------------
		// LOAD CURRENT ROW

		public void LoadCurrentRow(object sender, System.EventArgs e)
		{
			// Through LoadMasterRow, this also ends the caller's job, even if loading fails.
			LoadMasterRow(csBulkPaymentView.CurrentRow);
		}

		//------------------------------------------------------------------------------------------------
		//------------------------------------------------------------------------------------------------

	}
	//===============================================================================================
}
