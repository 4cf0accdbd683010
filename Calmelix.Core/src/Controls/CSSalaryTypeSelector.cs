/*
 * A WinForms user control for picking accounts and then the salary types available under them.
 * LoadAccounts must be called first to fill the left list. Selecting accounts raises
 * SelectedIndexChanged, which updates the icons and calls LoadSTSRights to fill the right list.
 * LoadSTSRights reads from a parameterized view into a DataSet that is kept across calls. Callers
 * read the current choices through the two ID properties, which rebuild their lists from the live
 * selection on every get.
 */
#region namespace-import

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

#endregion

namespace Calmelix.Core.Controls {
    public class CSSalaryTypeSelector : UserControl {
        private IContainer components;

        public CSSalaryTypeSelector() {
            InitializeComponent();
            // If a message lookup throws, the empty catch skips the rest of the block, and every
            // header not yet set keeps its designer text.
            try {
                columnheaderAccounts.Text = Log.Instance.GetClientMessage("Folyószámla");
                columnheaderCompanys.Text = Log.Instance.GetClientMessage("Cég");
                groupboxSalaryTypes.Text = Log.Instance.GetClientMessage("Allowances");
                columnheaderSalaryTypes.Text = Log.Instance.GetClientMessage("Allowance");
                columnheaderRights.Text = Log.Instance.GetClientMessage("Jog");
            }
            catch {
            }
        }

        public void LoadAccounts() {
            try {
                // Each project row becomes an item showing its last name and company name, with
                // image 0 marking it as unselected.
                DataTable query = DataPool.Instance.GetProjects("PERSONAL_ACCOUNT,COMPANIES_APA");
                listViewAccounts.Items.Clear();
                foreach (DataRow row in query.Rows) {
                    ListViewItem item1 = new ListViewItem(new string[] {
                        row["PROJECT_LAST_NAME"].ToString(),
                        DataPool.Instance.QueryCompanyProperty(row["COMPANY_ID"], "COMPANY_NAME").ToString()
                    }, 0);
                    // The row is kept in Tag because ChekcedProjectIds and LoadSTSRights read
                    // PROJECT_ID back from it.
                    item1.Tag = row;
                    listViewAccounts.Items.Add(item1);
                }
            }
            catch (Exception ex) {
                Log.Instance.HandleException(ex);
            }
        }

        private DataSet salaryTypes = new DataSet();

        public void LoadSTSRights() {
            // With no account selected, the salary type list keeps whatever it last showed.
            if (listViewAccounts.SelectedIndices.Count != 0) {
                try {
                    // Both view parameters must be set before Fill because the view reads them.
                    // Only the first selected account's PROJECT_ID is used, even when several
                    // accounts are selected.
                    DataLayer.Instance.SetViewParam("VP_EMPLOYEES_STS_RIGHT4PA", "EMPLOYEE_ID", Settings.Instance.ImpersonatedEmployeeId);
                    DataLayer.Instance.SetViewParam("VP_EMPLOYEES_STS_RIGHT4PA", "PA_PROJECT_ID", Convert.ToString((listViewAccounts.SelectedItems[0].Tag as DataRow)["PROJECT_ID"]));
                    // Without this Clear, Fill would add rows to those left from the previously
                    // selected account.
                    salaryTypes.Clear();
                    // This overwrites the select command on the shared DataLayer adapter, and the
                    // new text stays there after the call.
                    DataLayer.Instance.DataAdapter.SelectCommand.CommandText = "SELECT SALARY_TYPE_ID, SALARY_TYPE_NAME, STS_RIGHT FROM VP_EMPLOYEES_STS_RIGHT4PA";
                    DataLayer.Instance.DataAdapter.Fill(salaryTypes, "EMPLOYEES_STS_RIGHT");
                    if (listViewAccounts.SelectedIndices.Count == 1) {
                        listviewSalaryTypes.Items.Clear();
                        foreach (DataRow row in salaryTypes.Tables["EMPLOYEES_STS_RIGHT"].Rows) {
                            ListViewItem item1 = new ListViewItem(new string[] {
                                row["SALARY_TYPE_NAME"].ToString(),
                                row["STS_RIGHT"].ToString()
                            }, 2);
                            item1.Tag = row;
                            listviewSalaryTypes.Items.Add(item1);
                        }
                    }
                    else if (listViewAccounts.SelectedIndices.Count > 1) {
                        listviewSalaryTypes.Items.Clear();
                        foreach (DataRow row in salaryTypes.Tables["EMPLOYEES_STS_RIGHT"].Rows) {
                            ListViewItem item1 = new ListViewItem(new string[] {
                                row["SALARY_TYPE_NAME"].ToString()
                            }, 2);
                            item1.Tag = row;
                            listviewSalaryTypes.Items.Add(item1);
                        }
                    }
                }
                catch (Exception exc) {
                    Log.Instance.HandleException(exc);
                }
            }
        }

        private ArrayList selectedProjectIds = new ArrayList();
        /// <summary>
        /// The same ArrayList instance is cleared and refilled on every get, so a list returned
        /// earlier changes when the property is read again.
        /// </summary>
        public ArrayList ChekcedProjectIds {
            get {
                selectedProjectIds.Clear();
                foreach (ListViewItem item in listViewAccounts.SelectedItems)
                    selectedProjectIds.Add((item.Tag as DataRow)["PROJECT_ID"]);
                return selectedProjectIds;
            }
        }

        private ArrayList selectedSalaryTypeIds = new ArrayList();
        /// <summary>
        /// This property works like ChekcedProjectIds, returning one reused list of SALARY_TYPE_ID
        /// values from the selected salary type rows.
        /// </summary>
        public ArrayList SelectedSalaryTypeIds {
            get {
                selectedSalaryTypeIds.Clear();
                foreach (ListViewItem item in listviewSalaryTypes.SelectedItems)
                    selectedSalaryTypeIds.Add((item.Tag as DataRow)["SALARY_TYPE_ID"]);
                return selectedSalaryTypeIds;
            }
        }

        /// <summary>
        /// Every account is reset to image 0, and then only the selected ones get image 1.
        /// </summary>
        private void listViewAccounts_SelectedIndexChanged(object sender, EventArgs e) {
            foreach (ListViewItem item in listViewAccounts.Items)
                item.ImageIndex = 0;
            foreach (ListViewItem item in listViewAccounts.SelectedItems)
                item.ImageIndex = 1;
            LoadSTSRights();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The accounts list is docked left at 194 px, followed by a 4 px splitter, and the salary
        /// list fills the remaining space. Both lists share one image list. HideSelection is false
        /// so the account selection stays visible while the user works in the salary list.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ResourceManager resources = new ResourceManager(typeof(CSSalaryTypeSelector));
            this.groupboxSalaryTypes = new GroupBox();
            this.panelCompanySelector = new Panel();
            this.listviewSalaryTypes = new ListView();
            this.columnheaderSalaryTypes = new ColumnHeader();
            this.columnheaderRights = new ColumnHeader();
            this.imagelistSalaryTypeSelector = new ImageList(this.components);
            this.splitter1 = new Splitter();
            this.listViewAccounts = new ListView();
            this.columnheaderAccounts = new ColumnHeader();
            this.columnheaderCompanys = new ColumnHeader();
            this.groupboxSalaryTypes.SuspendLayout();
            this.panelCompanySelector.SuspendLayout();
            this.SuspendLayout();

            this.groupboxSalaryTypes.BackColor = System.Drawing.Color.Transparent;
            this.groupboxSalaryTypes.Controls.Add((Control)this.panelCompanySelector);
            this.groupboxSalaryTypes.Dock = DockStyle.Fill;
            this.groupboxSalaryTypes.Location = new Point(0, 0);
            this.groupboxSalaryTypes.Name = "groupboxSalaryTypes";
            this.groupboxSalaryTypes.Size = new Size(400, 500);
            this.groupboxSalaryTypes.TabIndex = 0;
            this.groupboxSalaryTypes.TabStop = false;
            this.groupboxSalaryTypes.Text = "Juttatások";

            this.panelCompanySelector.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelCompanySelector.Controls.Add((Control)this.listviewSalaryTypes);
            this.panelCompanySelector.Controls.Add((Control)this.splitter1);
            this.panelCompanySelector.Controls.Add((Control)this.listViewAccounts);
            this.panelCompanySelector.Location = new Point(6, 20);
            this.panelCompanySelector.Name = "panelCompanySelector";
            this.panelCompanySelector.Size = new Size(388, 474);
            this.panelCompanySelector.TabIndex = 69;

            this.listviewSalaryTypes.Columns.AddRange(new ColumnHeader[] {
                this.columnheaderSalaryTypes,
                this.columnheaderRights});
            this.listviewSalaryTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listviewSalaryTypes.Location = new System.Drawing.Point(198, 0);
            this.listviewSalaryTypes.Name = "listviewSalaryTypes";
            this.listviewSalaryTypes.Size = new System.Drawing.Size(190, 474);
            this.listviewSalaryTypes.SmallImageList = this.imagelistSalaryTypeSelector;
            this.listviewSalaryTypes.TabIndex = 2;
            this.listviewSalaryTypes.View = System.Windows.Forms.View.Details;
            this.columnheaderSalaryTypes.Text = "Juttatás";
            this.columnheaderSalaryTypes.Width = 67;
            this.columnheaderRights.Text = "Jog";
            this.columnheaderRights.Width = 125;

            this.imagelistSalaryTypeSelector.ImageSize = new Size(16, 16);
            this.imagelistSalaryTypeSelector.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelistSalaryTypeSelector.ImageStream")));
            this.imagelistSalaryTypeSelector.TransparentColor = System.Drawing.Color.Transparent;

            this.splitter1.BackColor = System.Drawing.Color.Gold;
            this.splitter1.Location = new System.Drawing.Point(194, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 474);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;

            this.listViewAccounts.Columns.AddRange(new ColumnHeader[] {
                this.columnheaderAccounts,
                this.columnheaderCompanys});
            this.listViewAccounts.Dock = System.Windows.Forms.DockStyle.Left;
            this.listViewAccounts.HideSelection = false;
            this.listViewAccounts.Location = new System.Drawing.Point(0, 0);
            this.listViewAccounts.Name = "listViewAccounts";
            this.listViewAccounts.Size = new System.Drawing.Size(194, 474);
            this.listViewAccounts.SmallImageList = this.imagelistSalaryTypeSelector;
            this.listViewAccounts.TabIndex = 0;
            this.listViewAccounts.View = View.Details;
            this.listViewAccounts.SelectedIndexChanged += new System.EventHandler(this.listViewAccounts_SelectedIndexChanged);
            this.columnheaderAccounts.Text = "Folyószámla";
            this.columnheaderAccounts.Width = 94;
            this.columnheaderCompanys.Text = "Cég";
            this.columnheaderCompanys.Width = 80;

            this.Controls.Add((Control)this.groupboxSalaryTypes);
            this.Name = "CSSalaryTypeSelector";
            this.Size = new System.Drawing.Size(400, 500);
            this.groupboxSalaryTypes.ResumeLayout(false);
            this.panelCompanySelector.ResumeLayout(false);
            ResumeLayout(false);
        }

        private GroupBox groupboxSalaryTypes;
        private Panel panelCompanySelector;
        private ListView listViewAccounts;
        private ColumnHeader columnheaderAccounts;
        private Splitter splitter1;
        private ColumnHeader columnheaderSalaryTypes;
        private ColumnHeader columnheaderRights;
        private ListView listviewSalaryTypes;
        private ColumnHeader columnheaderCompanys;
        private ImageList imagelistSalaryTypeSelector;
    }
}
