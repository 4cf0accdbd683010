/*
 * Shows a folder tree of projects docked on the left and a bills list filling the rest, with a
 * splitter between them. Choosing a tree node stores that project's id and name and reloads the
 * list. If the reload fails, the selection is cancelled and the previous values are restored.
 * GetCurrentFilter narrows one reused bill filter to the chosen project and returns null until a
 * project is chosen. The constructor removes the filter and view tabs and routes the list tab's
 * actions to this form's handlers. Double-clicking a bill opens BillView2 over the same dataset
 * and filter.
 */
#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Xml.Schema;

using Calmelix.Core;
using Calmelix.Core.Controls;

using Calmelix.Modules.Bill.Controls;

#endregion Using directives

namespace Calmelix.Modules.Bill
{
	/// <summary>
	/// BillExplorer2 is an explorer tool for exploring Bills 
	/// in a tree and list view.
	/// </summary>
	public class BillExplorer2 : BillManagerBase
	{
		#region members

		// designer variable
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Project tree; its BeforeSelect event and its hierarchy-method combo both trigger a
		/// reload of the bills list.
		/// </summary>
		private CSProjectSelector csProjectSelectorExplorer;
		private CSBillsList financialList;
		private Splitter splitter1;
		/// <summary>
		/// Created once in the constructor; GetCurrentFilter changes and returns this same instance
		/// for each project.
		/// </summary>
		private FinancialFilter currentFilter;
		/// <summary>
		/// PROJECT_ID of the chosen node; while it is null, GetCurrentFilter returns null.
		/// </summary>
		private object projectID;
		/// <summary>
		/// PROJECT_LAST_NAME of the chosen node, used as the filter name.
		/// </summary>
		private object projectName;

		#endregion members

		#region Windows Form Designer generated code


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillExplorer2));
            this.csProjectSelectorExplorer = new CSProjectSelector();
            this.financialList = new CSBillsList();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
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
            this.list.Controls.Add(this.financialList);
            this.list.Controls.Add(this.splitter1);
            this.list.Controls.Add(this.csProjectSelectorExplorer);
            // 
            // toolRequery
            // 
            this.toolRequery.ToolTipText = "Reload Invoices, Discard Unsaved Changes";
            // 
            // toolSave
            // 
            this.toolSave.ToolTipText = "Save Invoices";
            // 
            // toolDelete
            // 
            this.toolDelete.ToolTipText = "Delete Selected Invoices";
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
            // csProjectSelectorExplorer
            // 
            this.csProjectSelectorExplorer.AllowDrop = true;
            this.csProjectSelectorExplorer.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("csProjectSelectorExplorer.CheckedProjectIds")));
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue = 0;
            this.csProjectSelectorExplorer.ComboBoxProjectFilters_SelectedIndex = -1;
            this.csProjectSelectorExplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.csProjectSelectorExplorer.Location = new System.Drawing.Point(0, 0);
            this.csProjectSelectorExplorer.Mode = CSProjectSelector.Modes.Editable;
            this.csProjectSelectorExplorer.Name = "csProjectSelectorExplorer";
            this.csProjectSelectorExplorer.SelectedProjectId = null;
            this.csProjectSelectorExplorer.Size = new System.Drawing.Size(264, 492);
            this.csProjectSelectorExplorer.TabIndex = 0;
            this.csProjectSelectorExplorer.Title = "Select Folder to list Invoices in it:";
            this.csProjectSelectorExplorer.TreeView_BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.csProjectSelectorExplorer.TreeView_Enabled = true;
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedIndexChanged += new System.EventHandler(this.csProjectSelectorExplorer_ComboBoxMethod_SelectedIndexChanged);
            this.csProjectSelectorExplorer.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.csProjectSelectorExplorer_BeforeSelect);
            // 
            // financialList
            // 
            this.financialList.ButtonNewInvoice_Enable = true;
            this.financialList.CurrentGridRow = null;
            this.financialList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialList.HasIncomingGrid = false;
            this.financialList.HasOutGoingGrid = false;
            this.financialList.InsertNewProjectID = null;
            this.financialList.Location = new System.Drawing.Point(270, 0);
            this.financialList.Name = "financialList";
            this.financialList.ParentTabBase = this;
            this.financialList.ReadOnly = false;
            this.financialList.SelectedClinetView = null;
            this.financialList.Size = new System.Drawing.Size(466, 492);
            this.financialList.TabIndex = 1;
            this.financialList.Incoming_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.financialList_InsertionRowSelector_Incoming_DoubleClick);
            this.financialList.Outgoing_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.financialList.Incoming_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.financialList.Outgoing_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.financialList_InsertionRowSelector_Outgoing_DoubleClick);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Gold;
            this.splitter1.Location = new System.Drawing.Point(264, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 492);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // BillExplorer2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BillExplorer2";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		#endregion Windows Form Designer generated code

		/// <summary>
		/// Initializes the BillExplorer2.
		/// </summary>
		public BillExplorer2()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				financialList.ParentTabBase = this;

				// The list is not loaded when the form opens; a load runs only after a tree node
				// is selected.
				this.RequeryOnLoad = false;

				// Registers financialList as the list control for the "invoices" data, with no
				// filter or view control.
				this.RegisterBindControls(
					(CSFilter) null,
					(CSIListControl) financialList,
					(CSViewBase) null,
					"invoices",
					string.Empty);

				// The tree only offers projects of the listed types.
				this.csProjectSelectorExplorer.Projects = DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT,BANK_ACCOUNT,RECEIVABLE/PAYABLE");

				// the base class assumes the tab each can be accessed
				// uniformaly via handling the same event name. Here
				// we removing the view and filter tabs and re-add their 
				// functions to list's tab.
				this.RemoveTab("filter");
				this.RemoveTab("view");

				// Save and Requery map to the dataset handlers; BeforeSelect also calls
				// LoadDataSet directly.
				this.AddMethod(Tabs("list"), new EventHandler(SaveDataSet), TabBase.MethodType.Save);
				this.AddMethod(Tabs("list"), new EventHandler(LoadDataSet), TabBase.MethodType.Requery);

				// One handler serves both PlusDigit and MinusDigit.
				this.AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), TabBase.MethodType.PlusDigit);

				this.AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), TabBase.MethodType.MinusDigit);
				this.AddMethod(Tabs("list"), new EventHandler(this.FilterChanged), TabBase.MethodType.FilterChanged);
				this.AddMethod(Tabs("list"), new EventHandler(CurrencyChanged), TabBase.MethodType.CurrencyChanged);
				this.AddMethod(Tabs("list"), new EventHandler(Print), TabBase.MethodType.Print);
				this.AddMethod(Tabs("list"), new EventHandler(PrintPreview), TabBase.MethodType.PrintPreview);
				this.AddMethod(Tabs("list"), new EventHandler(ExportList), TabBase.MethodType.Excel);
				
				// Delete goes to the list control's own OnDelete, not to a handler on this form.
				this.AddMethod(Tabs("list"), new EventHandler(financialList.OnDelete), TabBase.MethodType.Delete);
				this.AddMethod(
					(int) tabs["list"],
					new EventHandler(RunAnalytics),
					TabBase.MethodType.Analytics);
				this.AddOnHover(this.Controls);

				this.list.Text = Log.Instance.GetClientMessage("Invoice Explorer");
				this.Text = Log.Instance.GetClientMessage("Invoice Explorer");
				
				this.currentFilter =(FinancialFilter) Filter.New("FINANCIAL_BILL_FILTER", false);
				this.financialList.SelectedClinetView = Log.Instance.GetClientMessage("Explorer");
				this.buttonFavoriteList.Visible = false;
				// Stays hidden until the first BeforeSelect sets Visible to true.
				this.financialList.Visible = false;

				this.csProjectSelectorExplorer.SelectFirstNode();
			}
			catch(Exception ex)
			{
				// Suppress exception when we are in the integrator mode
				if(!(MainForm.Instance == null))
				{
					Log.Instance.HandleException(ex);
				}
			}
		}

		/// <summary>
		/// Runs analytics for the selected project.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void RunAnalytics(Object sender, EventArgs e)
		{
			try
			{
				string actualPlanMode = "N";
				// The combo value 1 gives mode "Y"; any other value, such as 0, gives "N". A value
				// that is not a boxed int throws, and the catch below handles it.
				if ((int) this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue == 1)
				{
					actualPlanMode = "Y";
				}
				Log.Instance.BeginJob("Planning-00025155");
				// Expects the selected node's Tag to be a DataRow. With no node selected this
				// throws and goes to HandleException, and EndJob still runs in finally.
				DataLayer.Instance.EvaluateFullProject(((DataRow) csProjectSelectorExplorer.SelectedNode.Tag)["PROJECT_ID"], actualPlanMode);
			}
			catch (Exception exc)
			{
				Log.Instance.HandleException(exc);
			}
			finally
			{
				Log.Instance.EndJob();
			}

		}

		/// <summary>
		/// Returns current filter.
		/// </summary>
		/// <returns></returns>
		public override Filter GetCurrentFilter()
		{
			try
			{
				// Both a filter and a chosen project are required, so no filter is returned before
				// the first selection.
				if(this.currentFilter != null && this.projectID != null)
				{
					int project_ID = Convert.ToInt32(this.projectID);
					this.currentFilter.FilterName = projectName.ToString();
					// Limits rows to one project, with the same single id in both lists. For
					// example, project 42 gives [42] and [42].
					this.currentFilter.SetListCondition(
						"PROJECT_ID", 
						new ArrayList(new object[] {project_ID}), 
						new ArrayList(new object[] {project_ID}),
						"N"); // unchecked
					// set extra properties
					// two ways to determine this dynamically: 
					// by checking the comboBoxMethod_SelectedValue
					// or by using filter level condition on PROJECT_HIERARCHY_LEVEL
					this.currentFilter.ProjectHierarchyMethod =
						Convert.ToInt32(this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue);

					// Method 1 includes sub-folders, so a filter named "Cash" becomes "Cash with
					// sub-folders".
					if(this.currentFilter.ProjectHierarchyMethod == 1)
					{
						this.currentFilter.FilterName += " with sub-folders";
					}
					// The filter takes its default client view from the list's current view.
					this.currentFilter.DefaultClientView = financialList.SelectedClinetView;
					return this.currentFilter;
				}
				else
				{
					return null;
				}
			}
			catch(Exception ex)
			{
				// Suppress exception when we are in the integrator mode
				if(!(MainForm.Instance == null))
				{
					Log.Instance.HandleException(ex);
				}
				return null;
			}
		}

		/// <summary>
		/// Requeries when the hierarchy method is changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void csProjectSelectorExplorer_ComboBoxMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The id comes from the selector's SelectedProjectId, not from a node Tag, and
			// projectName is left unchanged.
			this.projectID = this.csProjectSelectorExplorer.SelectedProjectId;

			this.InvokeMethod(Tabs("list"), TabBase.MethodType.Requery);
			if(io.requerySuccess)
			{
				// Bank accounts get a "Payments of" title. For example, with FilterName "Main
				// Bank" the title is "Payments of {0} in Main Bank".
				if(DataPool.Instance.QueryProjectProperty(projectID,"PROJECT_TYPE").ToString() == "BANK_ACCOUNT")
				{
					this.financialList.TitleText = "Payments of {0} in " + this.currentFilter.FilterName;
				}
				else
				{
					this.financialList.TitleText = "{0} in " + this.currentFilter.FilterName;
				}
			}
		}
		
		/// <summary>
		/// Sets flags to requeyr when a new node is selected in the Tree.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void csProjectSelectorExplorer_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// Old values are kept so that a failed load can put them back.
			object previousProjectID = this.projectID;
			object previousProjectName = this.projectName;
			object previousInsertProjectID = this.financialList.InsertNewProjectID;
			this.projectID = ((DataRow) e.Node.Tag)["PROJECT_ID"];
			// New rows get this id through InitializeNewBillRow.
			this.financialList.InsertNewProjectID = this.projectID;
			this.projectName = ((DataRow) e.Node.Tag)["PROJECT_LAST_NAME"];
			// The load runs before the tree switches nodes, so a failure can still cancel the
			// switch.
			LoadDataSet(sender, e);
			// When the load fails, setting Cancel leaves the previous node selected, and
			// projectID, projectName and InsertNewProjectID go back to that node's values.
			if(!this.io.requerySuccess)
			{
				e.Cancel = true;
				this.projectID = previousProjectID;
				this.projectName = previousProjectName;
				this.financialList.InsertNewProjectID = previousInsertProjectID;
			}
			else if(io.requerySuccess)
			{
				if(DataPool.Instance.QueryProjectProperty(projectID,"PROJECT_TYPE").ToString() == "BANK_ACCOUNT")
				{
					this.financialList.TitleText = "Payments of {0} in " + this.currentFilter.FilterName;
				}
				else
				{
					this.financialList.TitleText = "{0} in " + this.currentFilter.FilterName;
				}
			}
			
			// This runs whether or not the load succeeded.
			this.financialList.Visible = true;
		}

		/// <summary>
		/// Performs some initializations on the row.
		/// </summary>
		/// <param name="newRow"></param>
		/// <param name="prevCurrentRow"></param>
		public void InitializeNewBillRow(DataRow newRow, DataRow prevCurrentRow)
		{
			// The base initialisation runs first, and then PROJECT_ID is overwritten with the
			// selected project's id.
			BillManagerBase.InitializeNewRow(newRow,prevCurrentRow);
			newRow["PROJECT_ID"] = this.financialList.InsertNewProjectID; 
		}

		/// <summary>
		/// Event handler for double click on the Bill list
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			BillView2 dlg = null;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					Log.Instance.BeginJob("Opening View...");
					// Called before the view is built from io.dataset.
					FinishEditing();
					dlg = (BillView2) MainForm.Instance.ManifestForm(
						"Calmelix.Modules.Bill.BillView2",
						"Calmelix.Modules.Bill",
						false,
						true,
						null); 

					// Requery, Print, PrintPreview and Analytics are removed from the dialog's
					// view tab.
					dlg.RemoveMethod("view",TabBase.MethodType.Requery);
					dlg.RemoveMethod("view",TabBase.MethodType.Print);
					dlg.RemoveMethod("view",TabBase.MethodType.PrintPreview);
					dlg.RemoveMethod("view",TabBase.MethodType.Analytics);

					dlg.Text = this.Text;

					dlg.financialView.panelButtonBottom.Visible = true;
					dlg.financialView.splitter1.SplitPosition = 0;

					// The dialog gets this form's dataset, the current filter, the clicked row and
					// this form as its parent tab.
					dlg.DisplayOuterDataset(
						io.dataset,
						"invoices",
						currentFilter,
						e.DataRow,
						(TabBase) this);
				}
				finally
				{
					// The job ends before the dialog is shown, whether or not building the dialog
					// succeeded.
					Log.Instance.EndJob();
				}
				
				
				if(dlg != null)
				{
					// After the modal dialog returns, it is closed and this form is repainted.
					ShowDialog(dlg, true);
					dlg.Close();
					this.Invalidate();
					BubbleHelp.Show(this);
				}
				
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				// The cursor is restored in every case, including after an exception.
				this.Cursor = Cursors.Arrow;
			}
		}

		/// <summary>
		/// Passes the call straight to the base implementation; the outgoing override below does
		/// the same.
		/// </summary>
		protected override void financialList_InsertionRowSelector_Incoming_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			base.financialList_InsertionRowSelector_Incoming_DoubleClick(sender, e);
		}

		protected override void financialList_InsertionRowSelector_Outgoing_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			base.financialList_InsertionRowSelector_Outgoing_DoubleClick(sender, e);
		}

	}
}
