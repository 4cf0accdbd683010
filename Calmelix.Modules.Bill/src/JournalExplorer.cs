/*
 * Explores transactions by project folder. A project tree sits on the left and a transaction list
 * fills the rest. Selecting a tree node stores that project's id and name and requeries the list,
 * and the selection is rolled back if the requery fails. GetCurrentFilter turns the stored id,
 * name and the selector's hierarchy method into a reusable ACCOUNT_FILTER restricted to that
 * PROJECT_ID. Double-clicking a row opens a new JournalView on the same dataset as a dialog.
 * Analytics evaluates the selected project, recursing into sub-folders when the method value is 1.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill
{
	public class JournalExplorer : JournalManagerBase
	{
		#region BEGIN AUTO GENERATED CODE
		private System.Windows.Forms.Splitter splitter1;
        private Calmelix.Core.Controls.CSProjectSelector csProjectSelectorExplorer;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created once in the constructor, then overwritten in place by each GetCurrentFilter
        /// call.
        /// </summary>
        private AccountFilter currentFilter;
        /// <summary>
        /// Set by BeforeSelect and by the method combo box. While it is null, GetCurrentFilter
        /// returns null.
        /// </summary>
        private object projectID;
        public Controls.CSJournalList transactionList;
        private object projectName;
        #endregion                                         

		public JournalExplorer()
		{
			try
			{
				InitializeComponent();
                // Links the list back to this tab before any methods or bindings are registered.
                transactionList.parentTabBase = this;

				// REGISTER CONSISENCY VIOLATIONS
				RegisterBindControls(null, transactionList, null, "transactions", "ACCOUNT_FILTER");

                // ADD METHODS
				AddMethod(Tabs("list"), new System.EventHandler(SaveDataSet), TabBase.MethodType.Save);
				AddMethod(Tabs("list"), new System.EventHandler(LoadDataSet), TabBase.MethodType.Requery);
				AddMethod(Tabs("list"), new System.EventHandler(SetCurrencyDigits), TabBase.MethodType.PlusDigit);
	        	AddMethod(Tabs("list"), new System.EventHandler(SetCurrencyDigits), TabBase.MethodType.MinusDigit);
				AddMethod(Tabs("list"), new System.EventHandler(FilterChanged), TabBase.MethodType.FilterChanged);
    			// FilterChanged and LoadDataSet are both attached to the FilterChanged method
    			// type.
    			AddMethod(Tabs("list"), new System.EventHandler(LoadDataSet), TabBase.MethodType.FilterChanged);
				AddMethod(Tabs("list"), new System.EventHandler(Print), TabBase.MethodType.Print);
				AddMethod(Tabs("list"), new System.EventHandler(PrintPreview), TabBase.MethodType.PrintPreview);
	        	AddMethod(Tabs("list"), new System.EventHandler(ExportList), TabBase.MethodType.Excel);
                // Delete is routed straight to the list control instead of a method on this tab.
                AddMethod(Tabs("list"), new System.EventHandler(transactionList.OnDelete), TabBase.MethodType.Delete);

				// REMOVE UNWANTED TABS
				RemoveTab("filter");
                // Only the "list" tab remains, which is why every method above is registered
                // against it.
                RemoveTab("view");


                buttonFavoriteList.Visible = false;
                ComboBoxFilter_Visible = false;

                // Looks the list tab up through the tabs table directly instead of Tabs("list").
                AddMethod((int)tabs["list"], new System.EventHandler(this.RunAnalytics), Calmelix.Core.TabBase.MethodType.Analytics);

                SetClientUIProperties("JournalExplorer", false);
				AddOnHover( this.Controls );

                list.Text = Log.Instance.GetClientMessage("Transaction Explorer");
                this.Text = Log.Instance.GetClientMessage("Transaction Explorer");

                this.csProjectSelectorExplorer.Title = string.Empty;

                currentFilter = (AccountFilter)Filter.New("ACCOUNT_FILTER", false);

                // GetCurrentFilter later copies this view name into the filter's
                // DefaultClientView.
                this.transactionList.SelectedClinetView = "Initialize";
                this.buttonFavoriteList.Visible = false;

                // Done last, so the filter and list are ready before a project becomes selected.
                this.csProjectSelectorExplorer.SelectFirstNode();
			}

			catch(Exception exc)
			{
				// Checks Log.Instance here, where the other handlers check MainForm.Instance.
				if (Log.Instance != null)
				{
					Log.Instance.HandleException(exc);
				}
			}	
		}

        public void RunAnalytics(object sender, EventArgs e)
        {
            try
            {
                string recursive = "N";
                // Method value 1 means sub-folders are included, the same case GetCurrentFilter
                // names " with sub-folders".
                if ((int)this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue == 1)
                {
                    recursive = "Y";
                }

                Log.Instance.BeginJob("Planning-00025155");

                // Reads PROJECT_ID from the selected tree node, not from the stored projectID
                // field. If no node is selected, the resulting exception is handled by the catch
                // below.
                DataLayer.Instance.EvaluateFullProject(((DataRow)this.csProjectSelectorExplorer.SelectedNode.Tag)["PROJECT_ID"], recursive);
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

        public override Filter GetCurrentFilter()
        {
            try
            {
                // Returns null until a project has been chosen.
                if (this.currentFilter != null && this.projectID != null)
                {
                    int projID = Convert.ToInt32(this.projectID);

                    this.currentFilter.FilterName = this.projectName.ToString();
                    // Restricts the filter to the single current project. For example, id 42 gives
                    // two one-element lists, each holding 42.
                    this.currentFilter.SetListCondition("PROJECT_ID", new System.Collections.ArrayList(new object[] { projID }), new System.Collections.ArrayList(new object[] { projID }), "N");
                    this.currentFilter.ProjectHierarchyMethod = Convert.ToInt32(this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue);

                    // For example, a project named "Alpha" with method 1 gets the filter name
                    // "Alpha with sub-folders".
                    if (this.currentFilter.ProjectHierarchyMethod == 1)
                    {
                        this.currentFilter.FilterName = currentFilter.FilterName + " with sub-folders";
                    }

                    this.currentFilter.DefaultClientView = transactionList.SelectedClinetView;

                    return this.currentFilter;
                }
                else return null;
            }
            catch (Exception exc)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(exc);
                }
                return null;
            }
        }

        protected override bool OnTabBaseClosing()
		{
            // The reused filter is marked Temporary before the base closing logic runs.
            if (currentFilter != null) currentFilter.Temporary = true;
			return base.OnTabBaseClosing();
		}

        private void csProjectSelectorExplorer_ComboBoxMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Takes the id from the selector's SelectedProjectId and requeries with the new
			// hierarchy method. projectName is not touched here.
			this.projectID = this.csProjectSelectorExplorer.SelectedProjectId;
			InvokeMethod(Tabs("list"), MethodType.Requery);
		}

		private void csProjectSelectorExplorer_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
            // Keeps the previous id, insert id and name so they can be restored if the requery
            // fails.
            object previousProjectID = this.projectID;
            object previousInsertProjectID = transactionList.InsertNewProjectID;
            object previousProjectName = this.projectName;
            this.projectID = ((DataRow)e.Node.Tag)["PROJECT_ID"];
            transactionList.InsertNewProjectID = this.projectID;
            this.projectName = ((DataRow)e.Node.Tag)["PROJECT_LAST_NAME"];
			InvokeMethod(Tabs("list"), MethodType.Requery);

			// On a failed requery the old values return and the tree selection is cancelled, so
			// the tree and list stay in step.
			if (io.requerySuccess == false)
			{
				this.projectID = previousProjectID;
				transactionList.InsertNewProjectID = previousInsertProjectID;
				this.projectName = previousProjectName;
				e.Cancel = true;
			}
		}

        protected override void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
            try
            {
                #region BusyCursor
                // Reset to Arrow in the outer finally, even when opening the view throws.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                #endregion

                JournalView journalView;

                try
                {
                    // Paired with EndJob in the inner finally, so the job ends before the dialog
                    // is shown or when setup throws.
                    Log.Instance.BeginJob("Opening View...");
                    this.FinishEditing();

                    // DO ALWAYS NEW FORM
                    journalView = MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.JournalView", "Calmelix.Modules.Bill", false, true, null) as JournalView;

                    // REMOVE INAPPROPRIATE METHODS FROM THE FILTER & VIEW, SINCE IT IS ONLY VIEWING
                    // NOT MANAGING
                    journalView.RemoveMethod("view", TabBase.MethodType.Requery);
                    journalView.RemoveMethod("view", TabBase.MethodType.Print);
                    journalView.RemoveMethod("view", TabBase.MethodType.PrintPreview);
                    journalView.RemoveMethod("view", TabBase.MethodType.Undo);
                    journalView.RemoveMethod("view", TabBase.MethodType.New);

                    journalView.RemoveMethod("view", TabBase.MethodType.MoveNext);
                    journalView.RemoveMethod("view", TabBase.MethodType.MovePrev);

                    journalView.RemoveMethod("view", TabBase.MethodType.FilterChanged);

                    // SET DATA
                    journalView.DisplayOuterDataset(this.io.dataset, "transactions", this.currentFilter, e.DataRow, this);
                }
                finally
                {
                    #region FreeCursor
                    Log.Instance.EndJob();
                    #endregion
                }

                // The dialog appears only when ManifestForm returned a JournalView.
                if (journalView != null)
                {
                    // After ShowDialog returns, the view is closed, this tab is repainted and
                    // bubble help is shown again.
                    ShowDialog(journalView, true);

                    journalView.Close();

                    this.Invalidate();

                    BubbleHelp.Show(this);
                }
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
		}

        protected override void transactionList_Incoming_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            // Both insertion double-clicks, incoming and outgoing, go to the same inherited
            // handler.
            financialList_InsertionRowSelector_DoubleClick(sender, e);
        }

        protected override void transactionList_Outgoing_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            financialList_InsertionRowSelector_DoubleClick(sender, e);

        }


        #region Dispose
        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Docks the project selector left at 264 pixels, then a 6-pixel splitter, and the list
		/// fills the rest. It wires the selector's BeforeSelect and method-change events and turns
		/// off RequeryOnLoad, so requeries here come from the selector's events.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalExplorer));
            this.csProjectSelectorExplorer = new Calmelix.Core.Controls.CSProjectSelector();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.transactionList = new Calmelix.Modules.Bill.Controls.CSJournalList();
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
            this.list.Controls.Add(this.transactionList);
            this.list.Controls.Add(this.splitter1);
            this.list.Controls.Add(this.csProjectSelectorExplorer);
            this.list.Text = "Folder tranzakció lista";
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Size = new System.Drawing.Size(188, 21);
            this.comboBoxFilter.Visible = false;
            // 
            // buttonFavoriteList
            // 
            this.buttonFavoriteList.Location = new System.Drawing.Point(762, 0);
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
            // toolTipCSForm
            // 
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleDismiss, "I understand what this bubble is about.\r\n\r\nDo not show this bubble again.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleOK, "Hide this bubble now.\r\nIt will show up again when it is relevant.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleNext, "Show me more bubble explaining this form.");
            this.toolTipCSForm.SetToolTip(this.linkLabelDisable, "Disable Bubble Help system.\r\n\r\nIt may be reenabled in Tools.");
            // 
            // csProjectSelectorExplorer
            // 
            this.csProjectSelectorExplorer.AllowDrop = true;
            this.csProjectSelectorExplorer.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("csProjectSelectorExplorer.CheckedProjectIds")));
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue = 0;
            this.csProjectSelectorExplorer.ComboBoxProjectFilters_SelectedIndex = -1;
            this.csProjectSelectorExplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.csProjectSelectorExplorer.Location = new System.Drawing.Point(0, 0);
            this.csProjectSelectorExplorer.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.JournalExplorer;
            this.csProjectSelectorExplorer.Name = "csProjectSelectorExplorer";
            this.csProjectSelectorExplorer.SelectedProjectId = null;
            this.csProjectSelectorExplorer.Size = new System.Drawing.Size((int)(264), (int)(492));
            this.csProjectSelectorExplorer.TabIndex = 1;
            this.csProjectSelectorExplorer.Title = "Melyik folder tranzakcióira kiváncsi?";
            this.csProjectSelectorExplorer.TreeView_BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(192)));
            this.csProjectSelectorExplorer.TreeView_Enabled = true;
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedIndexChanged += new System.EventHandler(this.csProjectSelectorExplorer_ComboBoxMethod_SelectedIndexChanged);
            this.csProjectSelectorExplorer.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.csProjectSelectorExplorer_BeforeSelect);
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
            // transactionList
            // 
            this.transactionList.CurrentGridRow = null;
            this.transactionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transactionList.HasChartButton = true;
            this.transactionList.HasIncomingGrid = false;
            this.transactionList.HasMoveButton = false;
            this.transactionList.HasOutGoingGrid = false;
            this.transactionList.InsertNewProjectID = null;
            this.transactionList.ListClientViews = Calmelix.Core.ClientViewType.Transaction;
            this.transactionList.Location = new System.Drawing.Point((int)(264 + 6), (int)(0));
            this.transactionList.Name = "transactionList";
            this.transactionList.ReadOnly = false;
            this.transactionList.SelectedClinetView = null;
            this.transactionList.Size = new System.Drawing.Size((int)(472 - 6), (int)(492));
            this.transactionList.TabIndex = 3;
            this.transactionList.VisibleAndRemove = true;
            this.transactionList.Incoming_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.transactionList_Incoming_InsertionRowSelector_DoubleClick);
            this.transactionList.Outgoing_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.transactionList.Incoming_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.transactionList.Outgoing_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.transactionList_Outgoing_InsertionRowSelector_DoubleClick);
            // 
            // JournalExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "JournalExplorer";
            this.RequeryOnLoad = false;
            this.RequeryOnSelectedIndexChanged = false;
            this.Text = "Tranzakció Explorer";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

    }
}
