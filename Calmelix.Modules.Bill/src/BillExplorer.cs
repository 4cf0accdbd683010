/*
 * Lists a project's bills. A project tree sits beside the bill list, and the filter and view tabs
 * are removed. Selecting a tree node stores that row's project ID and name, sends new bills to
 * that project, and requeries the list tab; if the requery fails, the selection is cancelled and
 * the previous values are restored. GetCurrentFilter turns the stored project and the selector's
 * hierarchy method into a single reused FinancialFilter. Double-clicking a bill opens it in a
 * modal BillView over the shared dataset. Double-clicking an empty insertion row first creates a
 * bill with a fixed direction and the current project, then opens it the same way.
 */
namespace Calmelix.Modules.Bill {
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;

    using Calmelix.Core;
    using Calmelix.Core.Controls;
	/// <summary>
	/// Summary description for BillExplorer.
	/// </summary>
	public class BillExplorer : BillManager {
		private System.Windows.Forms.Splitter splitter1;
		private Calmelix.Core.Controls.CSProjectSelector csProjectSelectorExplorer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created once in the constructor and changed in place by every GetCurrentFilter call; the
        /// same object is also handed to BillView.
        /// </summary>
        private FinancialFilter currentFilter; 
        /// <summary>
        /// Stays null until a tree node is selected or the method combo changes, and while it is
        /// null GetCurrentFilter returns null.
        /// </summary>
        private object projectID;
        /// <summary>
        /// Set only in BeforeSelect and used as the base of the filter's display name.
        /// </summary>
        private object projectName;
        
		#region BillExplorer methods
		public BillExplorer() {
			try {
				InitializeComponent();
				RemoveTab("filter");		
				RemoveTab("view");
				SetClientUIProperties("BillExplorer",false);
                currentFilter = (FinancialFilter)Calmelix.Core.Filter.New("FINANCIAL_BILL_FILTER",false);

                financialList.SelectedClinetView = Log.Instance.GetClientMessage("Explorer");

                buttonFavoriteList.Visible = false;
                // The list stays hidden until the first project is selected; BeforeSelect makes it
                // visible.
                financialList.Visible = false;
            }
			catch(Exception ex) {
				Log.Instance.HandleException(ex);
			}
		}

        #region GetCurrentFilter
        public override Calmelix.Core.Filter GetCurrentFilter() { //BillExplorer
            try {
                if (currentFilter != null && projectID != null) {
                    int id = Convert.ToInt32(projectID);
                    // The name is rebuilt from projectName on each call, so the suffix added below
                    // does not pile up over repeated calls.
                    currentFilter.FilterName = projectName.ToString();
    
                    // The same one-element list is passed twice, so project 42 gives the condition
                    // PROJECT_ID in {42}.
                    currentFilter.SetListCondition("PROJECT_ID", new ArrayList(new object[] { id }), new ArrayList(new object[] { id }), "N");
                            
                    currentFilter.ProjectHierarchyMethod = Convert.ToInt32(csProjectSelectorExplorer.ComboBoxMethod_SelectedValue);
                    
                    // Method value 1 extends the name, so "Alpha" becomes "Alpha with
                    // sub-projects"; any other value leaves it unchanged.
                    if (currentFilter.ProjectHierarchyMethod == 1) currentFilter.FilterName += " with sub-projects";

                    currentFilter.DefaultClientView = financialList.SelectedClinetView;

                    return currentFilter;
                } else {
                    return null;
                }
            }
            catch(Exception ex) {
                // The exception is logged only when the main form exists, and null is returned
                // either way.
                if (MainForm.Instance != null) {
                    Log.Instance.HandleException(ex);
                }
                return null;
            }
        }
        #endregion

        #region ComboBoxMethod_SelectedIndexChanged
        private void csProjectSelectorExplorer_ComboBoxMethod_SelectedIndexChanged(object sender, System.EventArgs e) {
            // The project ID is read from the selector itself, not from a tree node. The list is
            // then requeried so it follows the newly chosen hierarchy method.
            projectID = csProjectSelectorExplorer.SelectedProjectId;
            InvokeMethod(Tabs("list"), TabBase.MethodType.Requery);
        }
        #endregion


        private void csProjectSelectorExplorer_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e) {
            // These three values are saved so that a failed requery can put them back exactly.
            object previousProjectID = projectID;
            object previousProjectName = projectName;
            object previousInsertNewProjectID = financialList.InsertNewProjectID;
            // The node's Tag must be a DataRow with PROJECT_ID and PROJECT_LAST_NAME columns; any
            // other Tag makes this cast throw, and nothing here catches it.
            projectID =  ((System.Data.DataRow)(e.Node).Tag)["PROJECT_ID"];
            financialList.InsertNewProjectID = projectID;
            projectName = ((System.Data.DataRow)(e.Node).Tag)["PROJECT_LAST_NAME"];
            InvokeMethod(Tabs("list"), TabBase.MethodType.Requery);

            if (!requerySuccess) { // ha a requery nem sikerült dobbanjon az explorerre új projekt.
                // Cancelling BeforeSelect keeps the tree on the old node, so the highlighted node,
                // projectID and the insertion project stay in step.
                e.Cancel = true;
                projectID = previousProjectID;
                projectName = previousProjectName;
                financialList.InsertNewProjectID = previousInsertNewProjectID;
            }
            // The list is shown even when the selection was cancelled.
            financialList.Visible = true;
        }

        protected override void financialList_RowSelector_DoubleClick(object sender, Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs e) {
            try {
                this.Cursor = Cursors.WaitCursor;
                FinishEditing();
                BillView frm = (BillView)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillView", "Calmelix.Modules.Bill", false, true, null);
                frm.Text = this.Text; // projeckdolog tab text átadása
                frm.financialView.panelButtonBottom.Visible = true;
                frm.financialView.splitter1.SplitPosition = 0;
                // A híváshoz szükséges adatok összeállítása
                frm.DisplayOuterDataset(dataset, "invoices", currentFilter, e.DataRow, this);
                // Position-change handling is switched off while the modal dialog is open and
                // switched back on after it closes.
                financialView.OnPosition_Changed_Run = false;
                Form f = (Form)frm;
                ShowDialog(f,false);
                f.Close();
                financialView.OnPosition_Changed_Run = true;
                this.Refresh();
            }
            catch(Exception ex) {
                Log.Instance.HandleException(ex);
            }
            finally {
                this.Cursor = Cursors.Arrow;
            }
        }
        protected override void financialList_InsertionRowSelector_Incoming_DoubleClick(object sender, Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs e) {//BillExplorer
            try {
                FinishEditing();
                // A null row means the insertion row itself was double-clicked, so a new bill is
                // created before anything is opened.
                if (e.DataRow == null) {
                    NewBill(sender, EventArgs.Empty);
                    // The project comes from InsertNewProjectID, which BeforeSelect sets, so the
                    // new bill belongs to the selected project.
                    financialView.CurrentRow["BILL_DIRECTION"] = "INCOMING";
                    financialView.CurrentRow["PROJECT_ID"] = financialList.InsertNewProjectID;
                    // Editing is finished again after the two fields are set. The current row is
                    // then wrapped in new args and opened through the row double-click handler.
                    FinishEditing();
                    RowSelector_DoubleClickEventArgs rse = new RowSelector_DoubleClickEventArgs(financialView.CurrentRow);
                    financialList_RowSelector_DoubleClick(sender, rse);
                } else {
                    this.financialList_RowSelector_DoubleClick(sender, e);
                }
            }
            catch(Exception ex) {
                Log.Instance.HandleException(ex);
            }
            finally{
                this.Cursor = Cursors.Arrow;
            }
        }

        protected override void financialList_InsertionRowSelector_Outgoing_DoubleClick(object sender, Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs e) {//BillExplorer
            try {
                FinishEditing();
                // Works the same as the incoming handler, but the direction is "OUTGOING".
                if(e.DataRow == null) {
                    NewBill(sender, EventArgs.Empty);
                    financialView.CurrentRow["BILL_DIRECTION"] = "OUTGOING";
                    financialView.CurrentRow["PROJECT_ID"] = financialList.InsertNewProjectID;
                    FinishEditing();
                    RowSelector_DoubleClickEventArgs rse = new RowSelector_DoubleClickEventArgs(financialView.CurrentRow);
                    financialList_RowSelector_DoubleClick(sender, rse);
                }else {
                    this.financialList_RowSelector_DoubleClick(sender, e);
                }
            }
            catch(Exception ex) {
                Log.Instance.HandleException(ex);
            }
            finally {
                this.Cursor = Cursors.Arrow;
            }

        }




		#endregion
        #region Windows Form Designer generated code

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Owned components are disposed only on an explicit Dispose, not during finalization.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.csProjectSelectorExplorer = new Calmelix.Core.Controls.CSProjectSelector();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.list.SuspendLayout();
            // 
            // financialView
            // 
            this.financialView.Name = "financialView";
            this.financialView.Size = new System.Drawing.Size(784, 545);
            // 
            // financialList
            // 
            this.financialList.Location = new System.Drawing.Point(270, 0);
            this.financialList.Name = "financialList";
            this.financialList.Size = new System.Drawing.Size(514, 545);
            this.financialList.VisibleAndRemove = true;
            // 
            // panel1
            // 
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Name = "panel2";
            // 
            // tabControl
            // 
            this.tabControl.Name = "tabControl";
            // 
            // list
            // 
            this.list.Controls.Add(this.splitter1);
            this.list.Controls.Add(this.csProjectSelectorExplorer);
            this.list.Name = "list";
            this.list.Text = "Projekt számla lista";
            this.list.Controls.SetChildIndex(this.csProjectSelectorExplorer, 0);
            this.list.Controls.SetChildIndex(this.splitter1, 0);
            this.list.Controls.SetChildIndex(this.financialList, 0);
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Name = "comboBoxFilter";
            this.comboBoxFilter.Size = new System.Drawing.Size(220, 21);
            this.comboBoxFilter.Visible = false;
            // 
            // view
            // 
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(784, 545);
            // 
            // labelFilter
            // 
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Visible = false;
            // 
            // filter
            // 
            this.filter.Name = "filter";
            // 
            // csProjectSelectorExplorer
            // 
            this.csProjectSelectorExplorer.AllowDrop = true;
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue = 0;
            this.csProjectSelectorExplorer.ComboBoxProjectFilters_SelectedIndex = -1;
            this.csProjectSelectorExplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.csProjectSelectorExplorer.Location = new System.Drawing.Point(0, 0);
            this.csProjectSelectorExplorer.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.ProjectWithFilters;
            this.csProjectSelectorExplorer.Name = "csProjectSelectorExplorer";
            this.csProjectSelectorExplorer.Projects = null;
            this.csProjectSelectorExplorer.SelectedProjectId = null;
            this.csProjectSelectorExplorer.Size = new System.Drawing.Size(264, 545);
            this.csProjectSelectorExplorer.TabIndex = 1;
            this.csProjectSelectorExplorer.Title = "Melyik project számláira kiváncsi?";
            this.csProjectSelectorExplorer.TreeView_BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.csProjectSelectorExplorer.TreeView_Enabled = true;
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedIndexChanged += new System.EventHandler(this.csProjectSelectorExplorer_ComboBoxMethod_SelectedIndexChanged);
            this.csProjectSelectorExplorer.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.csProjectSelectorExplorer_BeforeSelect);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Gold;
            this.splitter1.Location = new System.Drawing.Point(264, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 545);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // BillExplorer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 571);
            this.Name = "BillExplorer";
            this.RequeryOnLoad = false;
            this.RequeryOnSelectedIndexChanged = false;
            this.Text = "Számla Explorer";
            this.list.ResumeLayout(false);

        }
		#endregion

        #endregion
	}
}
