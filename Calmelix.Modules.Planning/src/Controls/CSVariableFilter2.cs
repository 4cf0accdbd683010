/*
 * Edits a variable filter in a form built on CSFilter, adding a bill-direction choice and a
 * count-and-sum result view. The constructor builds the controls, then gives the base class the
 * variable filter list and the variable client views. FilterChanged copies the loaded filter into
 * the project selector and radio buttons. The click handlers write user choices back into the same
 * filter object, which the result button then sends to the data layer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Core.Forms;


namespace Calmelix.Modules.Planning.Controls
{
	/// <summary>
	/// A változó típusú szűrési összetevők szerkesztése
	/// </summary>
	public class CSVariableFilter2 : CSFilter
	{
		/// <summary>
		/// Read-only result boxes, written in this class only by buttonResult_Click.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxCount;
		private System.Windows.Forms.TextBox textBoxSum;
		private System.Windows.Forms.Label labelCount;
		private System.Windows.Forms.Label labelSum;
		private System.Windows.Forms.GroupBox groupBoxDirection;
		/// <summary>
		/// All three direction buttons share radioButtonDirection_Click; the Outgoing and Incoming
		/// buttons are labelled "Positive" and "Negative".
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonBoth;
		private System.Windows.Forms.RadioButton radioButtonOutgoing;
		private System.Windows.Forms.RadioButton radioButtonIncoming;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Az osztály konstruktora
		/// </summary>
		public CSVariableFilter2()
		{
			try
			{
				InitializeComponent();
				// The base class uses this type key together with the shared variable filter list
				// set next.
				filterType = "NATURAL_BILL_FILTER"; 
				filters		= DataPool.Instance.VariableFilters;
            
					
				clientViews = ClientViews.Instance.GetClientViews(ClientViewType.Variable);
			}
			catch(Exception e)
			{
				// Errors are logged only when the main form exists, so construction without it,
				// such as in the designer, stays silent.
				if(MainForm.Instance != null)
					Log.Instance.HandleException(e);
			}
			finally
			{
				// EndJob runs even if construction throws, and is guarded the same way as the
				// logging above.
				if(MainForm.Instance != null)
					Log.Instance.EndJob();
			}
		}

		/// <summary>
		/// Az erőforrások felszabadítása
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A keretfeltétel változásakor bekövetkező tennivalók
		/// </summary>
		protected override void FilterChanged()
		{
			base.FilterChanged();
			
			// Handlers are detached while the selector is synced from the filter, so these
			// programmatic assignments do not fire handlers that write back into the filter and
			// mark it changed.
			projectSelector.ComboBoxProjectFilter_SelectedIndexChanged -=new EventHandler(projectSelector_ProjectFilter_SelectedIndexChanged);
			projectSelector.ComboBoxMethod_SelectedIndexChanged -=new EventHandler(this.projectSelector_Method_SelectedIndexChanged);
			
			// The cast assumes the base filter holds a VariableFilter; any other type throws
			// InvalidCastException.
			projectSelector.ComboBoxMethod_SelectedValue		= ((VariableFilter)filter).ProjectHierarchyMethod;
			projectSelector.FilterCondition  					= filter.GetCondition("PROJECT_ID");

			// The handlers are reattached only after both assignments, so later selections by the
			// user update the filter again.
			projectSelector.ComboBoxMethod_SelectedIndexChanged +=new EventHandler(this.projectSelector_Method_SelectedIndexChanged);
			projectSelector.ComboBoxProjectFilter_SelectedIndexChanged +=new EventHandler(projectSelector_ProjectFilter_SelectedIndexChanged);

			FilterCondition fc;

			fc = filter.GetCondition("BILL_DIRECTION");
			
			// A missing BILL_DIRECTION condition means both directions; there is no "BOTH" value.
			if(fc != null)
			{
				// Only the radio button matching the stored value ends up checked; an unknown
				// value leaves both unchecked.
				radioButtonOutgoing.Checked = fc.LValue.Equals("OUTGOING");
				// Both assignments always run, so for "INCOMING" Outgoing is set false and
				// Incoming true; checking one radio button unchecks its siblings in the same group
				// box, including Both.
				radioButtonIncoming.Checked = fc.LValue.Equals("INCOMING");
			}
			else
				radioButtonBoth.Checked = true;
		}

		/// <summary>
		/// A projekt hierarchia módszer kiválasztásánál (dropdown) bekövetkező változáskor
		///	végrehajtandónak			
		/// </summary>
		protected override void projectSelector_Method_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The base handler runs first, then the selected method is stored as an int; a null
			// selection converts to 0.
			base.projectSelector_Method_SelectedIndexChanged(sender, e);
			((VariableFilter)filter).ProjectHierarchyMethod  = Convert.ToInt32(projectSelector.ComboBoxMethod_SelectedValue);

		}

		/// <summary>
		/// Eredmény kiszámítása a gombra kattintáskor
		/// </summary>
		protected override void buttonResult_Click(object sender, EventArgs e)
		{
			base.buttonResult_Click (sender, e);

			double count, sum, sum2;
			double cnt2 = 0;

			try
			{
				// The job opened here is closed in the finally block even when the query throws.
				Log.Instance.BeginJob("Planning-00033176");
				// Only count and sum are shown; the second count and sum are read and discarded.
				// "N00" rounds to whole numbers with group separators, e.g. 1234567.6 shows as
				// 1,234,568 in an English culture.
				DataLayer.Instance.GetFilterResult(filter.FilterType, filter.ToString(), out count, out sum, out cnt2, out sum2);
				
				textBoxCount.Text = count.ToString("N00");
				textBoxSum.Text	  = sum.ToString("N00");
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}

			// The help bubble is shown after the finally block, whether or not the query
			// succeeded.
			BubbleHelp.Show(this);
		}

		/// <summary>
		/// Hooked to Click rather than CheckedChanged, so setting Checked in FilterChanged never
		/// runs this and never marks the filter modified.
		/// </summary>
		private void radioButtonDirection_Click(object sender, EventArgs e)
		{
			// "Both" removes the condition instead of storing a range, matching how FilterChanged
			// reads a missing condition.
			filter.Modified = true;
			// A range with equal low and high bounds limits the column to that single value.
			if (sender == radioButtonOutgoing)
				filter.SetRangeCondition("BILL_DIRECTION", "OUTGOING", "OUTGOING", "N");
			else if (sender == radioButtonIncoming) 
				filter.SetRangeCondition("BILL_DIRECTION", "INCOMING", "INCOMING", "N");
			else if (sender == radioButtonBoth) 
				filter.ColumnConditionList.FilterConditions.Remove("BILL_DIRECTION");
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSVariableFilter2));
			this.textBoxCount = new System.Windows.Forms.TextBox();
			this.textBoxSum = new System.Windows.Forms.TextBox();
			this.labelCount = new System.Windows.Forms.Label();
			this.labelSum = new System.Windows.Forms.Label();
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.radioButtonBoth = new System.Windows.Forms.RadioButton();
			this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
			this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
			this.panelSelector.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxBasicData.SuspendLayout();
			this.groupBoxResult.SuspendLayout();
			this.panelLockedFilterDesc.SuspendLayout();
			this.groupBoxDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// projectSelector
			// 
			this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
            this.projectSelector.TreeView_Enabled = true;
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.groupBoxDirection);
			this.panelHeader.Controls.SetChildIndex(this.groupBoxDirection, 0);
			this.panelHeader.Controls.SetChildIndex(this.groupBoxBasicData, 0);
			// 
			// groupBoxBasicData
			// 
			this.groupBoxBasicData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxBasicData.Dock = System.Windows.Forms.DockStyle.None;
			this.groupBoxBasicData.Size = new System.Drawing.Size(397, 104);
			// 
			// comboBoxCreatorEmployee
			// 
			this.comboBoxCreatorEmployee.Size = new System.Drawing.Size(165, 21);
			// 
			// textBoxName
			// 
			this.textBoxName.Size = new System.Drawing.Size(236, 20);
			// 
			// comboBoxClientView
			// 
			this.comboBoxClientView.Size = new System.Drawing.Size(296, 21);
			// 
			// groupBoxResult
			// 
			this.groupBoxResult.Controls.Add(this.textBoxCount);
			this.groupBoxResult.Controls.Add(this.textBoxSum);
			this.groupBoxResult.Controls.Add(this.labelCount);
			this.groupBoxResult.Controls.Add(this.labelSum);
			this.groupBoxResult.Controls.SetChildIndex(this.buttonResult, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelCount, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxCount, 0);
			// 
			// buttonFavorite
			// 
			this.buttonFavorite.Location = new System.Drawing.Point(361, 48);
			this.toolTipCSFilter.SetToolTip(this.buttonFavorite, "Favorite?");
			// 
			// buttonToDashboard
			// 
			this.buttonToDashboard.Location = new System.Drawing.Point(331, 48);
			this.toolTipCSFilter.SetToolTip(this.buttonToDashboard, "Display on the Dashboard?");
			// 
			// textBoxCount
			// 
			this.textBoxCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCount.Location = new System.Drawing.Point(296, 40);
			this.textBoxCount.Name = "textBoxCount";
			this.textBoxCount.ReadOnly = true;
			this.textBoxCount.Size = new System.Drawing.Size(100, 20);
			this.textBoxCount.TabIndex = 9;
			// 
			// textBoxSum
			// 
			this.textBoxSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxSum.Location = new System.Drawing.Point(400, 40);
			this.textBoxSum.Name = "textBoxSum";
			this.textBoxSum.ReadOnly = true;
			this.textBoxSum.Size = new System.Drawing.Size(100, 20);
			this.textBoxSum.TabIndex = 7;
			// 
			// labelCount
			// 
			this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCount.Location = new System.Drawing.Point(296, 24);
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(100, 16);
			this.labelCount.TabIndex = 8;
			this.labelCount.Text = "Száma";
			// 
			// labelSum
			// 
			this.labelSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSum.Location = new System.Drawing.Point(400, 24);
			this.labelSum.Name = "labelSum";
			this.labelSum.Size = new System.Drawing.Size(100, 16);
			this.labelSum.TabIndex = 6;
			this.labelSum.Text = "Összeg";
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add(this.radioButtonBoth);
			this.groupBoxDirection.Controls.Add(this.radioButtonOutgoing);
			this.groupBoxDirection.Controls.Add(this.radioButtonIncoming);
			this.groupBoxDirection.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBoxDirection.Location = new System.Drawing.Point(403, 0);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(103, 104);
			this.groupBoxDirection.TabIndex = 20;
			this.groupBoxDirection.TabStop = false;
			// 
			// radioButtonBoth
			// 
			this.radioButtonBoth.Location = new System.Drawing.Point(8, 51);
			this.radioButtonBoth.Name = "radioButtonBoth";
			this.radioButtonBoth.Size = new System.Drawing.Size(112, 33);
			this.radioButtonBoth.TabIndex = 2;
			this.radioButtonBoth.Text = "Positive and Negative";
			this.radioButtonBoth.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// radioButtonOutgoing
			// 
			this.radioButtonOutgoing.Location = new System.Drawing.Point(8, 12);
			this.radioButtonOutgoing.Name = "radioButtonOutgoing";
			this.radioButtonOutgoing.Size = new System.Drawing.Size(112, 20);
			this.radioButtonOutgoing.TabIndex = 0;
			this.radioButtonOutgoing.Text = "Positive";
			this.radioButtonOutgoing.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// radioButtonIncoming
			// 
			this.radioButtonIncoming.Location = new System.Drawing.Point(8, 33);
			this.radioButtonIncoming.Name = "radioButtonIncoming";
			this.radioButtonIncoming.Size = new System.Drawing.Size(112, 20);
			this.radioButtonIncoming.TabIndex = 1;
			this.radioButtonIncoming.Text = "Negative";
			this.radioButtonIncoming.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// CSVariableFilter2
			// 
			this.Name = "CSVariableFilter2";
			this.panelSelector.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.groupBoxBasicData.ResumeLayout(false);
			this.groupBoxBasicData.PerformLayout();
			this.groupBoxResult.ResumeLayout(false);
			this.groupBoxResult.PerformLayout();
			this.panelLockedFilterDesc.ResumeLayout(false);
			this.groupBoxDirection.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
