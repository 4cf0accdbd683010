/*
 * Provides a single-list window, built on TabBase, that shows movement records of items between
 * stock folders. The constructor swaps io for a TranslocationIO and drops the filter and view
 * tabs. It then takes the TRANSLOCATIONS client view, generates its table into io.dataset and
 * binds the list straight to that dataset instead of through a binding manager. Save, requery,
 * digit, print, export and filter-change handlers are registered on the list tab, and delete is
 * delegated to the list control itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Modules.Bill.Controls;
using Calmelix.Core.Controls;
using Xceed.Grid;


namespace Calmelix.Modules.Bill
{
	/// <summary>
	/// Summary description for TranslocationManager.
	/// </summary>
	public class TranslocationManager : Calmelix.Core.TabBase
	{
		Calmelix.Modules.Bill.Controls.TranslocationList translocationList;
		private System.ComponentModel.IContainer components;

		public TranslocationManager()
		{
			try
			{
				// InitializeComponent must precede Constructor, because Constructor uses
				// translocationList. Errors reach the log only if Log.Instance exists.
				InitializeComponent();
				Constructor();
			}
			catch (Exception ex)
			{
				if(Calmelix.Core.Log.Instance != null)
					Calmelix.Core.Log.Instance.HandleException(ex);
			}

			
		}

		public void Constructor()
		{
			try
			{
				// io is replaced first because the next steps add the schema table to its dataset
				// and bind the list to it.
				io = new TranslocationIO();
				translocationList.parentTabBase = this;
				RemoveTab("filter");
				RemoveTab("view");


				clientViews[Tabs("view")] = ClientViews.Instance.ClientViewCollection["TRANSLOCATIONS","CORE"];

				io.dataset.Tables.Add(clientViews[Tabs("view")].GenerateDataTableSchema("TRANSLOCATIONS"));
				// Rows in the default view are ordered by L_BILL_ITEM_ID, so movements of the same
				// item appear together.
				io.dataset.Tables[0].DefaultView.Sort = "L_BILL_ITEM_ID";

				translocationList.DataSet = io.dataset;

				// The list tab's binding manager is cleared, since the list holds the dataset
				// directly.
				bindingManagers[Tabs("list")] = null;

				AddMethod(Tabs("list"),new EventHandler(SaveDataSet),MethodType.Save);
				AddMethod(Tabs("list"),new EventHandler(LoadDataSet),MethodType.Requery);

				AddMethod(Tabs("view"),new EventHandler(FilterChanged),MethodType.FilterChanged);

				AddMethod(Tabs("list"),new EventHandler(SetCurrencyDigits),MethodType.PlusDigit);
				AddMethod(Tabs("list"),new EventHandler(SetCurrencyDigits),MethodType.MinusDigit);
				AddMethod(Tabs("list"),new EventHandler(FilterChanged),MethodType.FilterChanged);

				AddMethod(Tabs("list"),new EventHandler(LoadDataSet),MethodType.Requery);

				AddMethod(Tabs("list"),new EventHandler(Print),MethodType.Print);
				AddMethod(Tabs("list"),new EventHandler(PrintPreview),MethodType.PrintPreview);
				AddMethod(Tabs("list"),new EventHandler(ExportList),MethodType.Excel);


				// Delete on the list tab goes to the list control's own OnDelete handler instead
				// of a method of this class.
				AddMethod(Tabs("list"),new EventHandler(translocationList.OnDelete),MethodType.Delete);
				

				SetComboBoxFilterCompany();

				
				
				SetClientUIProperties(this.Name,false);

				// The list tab caption is taken from GetClientMessage, using the English text as
				// the lookup key.
				list.Text = Calmelix.Core.Log.Instance.GetClientMessage("List of Item Movements between Stock Folders");
			}
			catch (System.Exception ex)
			{
				// Logging and EndJob both run only when MainForm.Instance exists. The finally
				// block runs even after an exception.
				if(Calmelix.Core.MainForm.Instance != null)
					Calmelix.Core.Log.Instance.HandleException(ex);
			}
			finally
			{
				if(Calmelix.Core.MainForm.Instance != null)
                    Calmelix.Core.Log.Instance.EndJob();
			}
		}

		protected override void FinishEditing()
		{
			translocationList.FinishEditing();
		}

		protected override void BeginInit()
		{
			translocationList.BeginInit();
		}

		
		protected override void EndInit()
		{
			translocationList.EndInit();
		}

		public override void GetScreenCoordinateOf(string pointName)
		{
			// The point name is first normalised through BubbleHelp before the base resolves it.
			// It is forwarded to the list only while the "list" tab is selected, and other tabs
			// get no extra handling.
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);

			//doing general stuff
			base.GetScreenCoordinateOf(pointName);

			switch(tabControl.SelectedTab.Name)
			{
				case "list":
					translocationList.GetScreenCoordinateOf(pointName);
					break;
			}

		}
		
		#region Misc functions
		
		private void CurrencyChanged(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Prints the control.
		/// </summary>
		public void Print(object sender, EventArgs e)
		{
			translocationList.Print();
        }
		/// <summary>
		/// Print preview of the control.
		/// </summary>
		public void PrintPreview(object sender, EventArgs e)
		{
			translocationList.PrintPreview();
		}

		private void SetCurrencyDigits(object sender, EventArgs e)
		{
			translocationList.SetCurrencyDigits();
		}

		private void ExportList(object sender, EventArgs e)
		{
			// Export is skipped when no current filter exists. Otherwise the filter name is passed
			// on to the list's Excel export.
			Calmelix.Core.Filter f = GetCurrentFilter();
			if(f!=null)
				translocationList.Export2Excel(f.FilterName);
		}
		
		#endregion

		protected virtual void translocationList_RowSelector_DoubleClick(object sender,Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs e)
		{
		}

		private void translocationList_CurrentRowChanged(object sender,Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs e)
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit dispose call and only if it
			// was created. The base is disposed in every case.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.translocationList = new Calmelix.Modules.Bill.Controls.TranslocationList();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.SuspendLayout();

            this.list.Controls.Add(this.translocationList);
            this.list.Size = new System.Drawing.Size(736, 492);
            this.comboBoxFilter.Text = "";
            this.view.Size = new System.Drawing.Size(736, 492);

            this.buttonRestore.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;

            this.translocationList.DataSet = null;
            this.translocationList.DataTable = null;
            this.translocationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.translocationList.Location = new System.Drawing.Point(0, 0);
            this.translocationList.Name = "translocationList";
            this.translocationList.ReadOnly = false;
            this.translocationList.SelectedClinetView = null;
            this.translocationList.Size = new System.Drawing.Size(736, 492);
            this.translocationList.TabIndex = 0;
            // 
            // TranslocationManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TranslocationManager";
            this.Text = "Cikk Áthelyezések";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
