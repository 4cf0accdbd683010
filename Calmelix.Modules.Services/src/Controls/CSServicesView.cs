/*
 * Shows service records in the layout picked from a combo box bound to the service layout table.
 * The host sets callerServicesForm and calls RequeryServicesView with a filter. That method reads
 * the combo's value and either refreshes four tab tables with fixed week layouts or refreshes the
 * single table with the chosen layout, then swaps which panel is visible. A user change in the
 * combo goes back to the host through InvokeMethod rather than reloading here, so the filter comes
 * from the host.
 */
namespace Calmelix.Modules.Services.Controls {
    using System.Data;
    using System.Windows.Forms;
    using Calmelix.Core;
    using Calmelix.Core.Controls;

    /// <summary>
    /// Lists service records either in one table or, for the four-week layout, in four tabs with
    /// one table each; only one of the two is visible at a time.
    /// </summary>
    public class CSServicesView : UserControl {
        private DataView dataview = null;

        public DataView DataView {
            get {
                return dataview;
            }
            set {
                dataview = value;
            }
        }

        /// <summary>
        /// Host form that receives the reload request when the user picks another layout; this
        /// class never assigns it.
        /// </summary>
        public TabBase callerServicesForm;

        private CSTableView csTableView;
        private CSTableView csTableView1;
        private CSTableView csTableView2;
        private CSTableView csTableView3;
        private CSTableView csTableView4;
        private ComboBox comboBoxTableView;
        private TabControl tabControl4Weeks;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;

        private System.ComponentModel.Container components = null;

        private System.Collections.ArrayList bindings = new System.Collections.ArrayList();

        public CSServicesView() {
            InitializeComponent();

            // The list shows the first table of the layout data set sorted by client name, so the
            // preselected index 1 below is the second row in name order, not in table order.
            comboBoxTableView.DataSource = new DataView(DataPool.Instance.ServiceTableViews.Tables[0], string.Empty, "TABLE_VIEW_CLIENT_NAME ASC", DataViewRowState.CurrentRows);
            comboBoxTableView.DisplayMember = "TABLE_VIEW_CLIENT_NAME";
            comboBoxTableView.ValueMember = "TABLE_VIEW_TYPE";
            // Set before the handler is attached, so the initial choice does not ask the host to
            // reload. The layout table needs at least two rows, or this throws.
            comboBoxTableView.SelectedIndex = 1;
            // Only a user change from here on triggers a reload through the host.
            comboBoxTableView.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
        }

        /// <summary>
        /// Disposes the designer container when disposing; the table views and tabs sit in Controls
        /// and are disposed by the base UserControl.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// No filter is stored in this class, so every call must pass the current filter for the
        /// tables to show the right rows.
        /// </summary>
        public void RequeryServicesView(ServicesFilter currentFilter) {
            csTableView1.DisplayedFilter = currentFilter;
            // Throws if nothing is selected, since SelectedValue is then null.
            string strTableView = comboBoxTableView.SelectedValue.ToString();
            // The value compared is the TABLE_VIEW_TYPE of the selected row; only "4_WEEKS"
            // selects the tab layout, so a new layout type falls to the single table unless a case
            // is added.
            switch (strTableView) {
                // The first tab gets the layout "WEEK" and tabs two to four get "WEEK 1" to "WEEK
                // 3", so each tab's name is one higher than its layout's number.
                case "4_WEEKS":
                    csTableView1.DisplayedFilter = currentFilter;
                    csTableView1.DisplayedTableView = "WEEK";
                    csTableView1.PanelMainRequery();

                    csTableView2.DisplayedFilter = currentFilter;
                    csTableView2.DisplayedTableView = "WEEK 1";
                    csTableView2.PanelMainRequery();

                    csTableView3.DisplayedFilter = currentFilter;
                    csTableView3.DisplayedTableView = "WEEK 2";
                    csTableView3.PanelMainRequery();

                    csTableView4.DisplayedFilter = currentFilter;
                    csTableView4.DisplayedTableView = "WEEK 3";
                    csTableView4.PanelMainRequery();

                    // Both panels fill the same area, so one must be hidden for the other to show.
                    this.csTableView.Visible = false;
                    this.tabControl4Weeks.Visible = true;
                    break;
                // Any other layout type is passed straight through as the table view name, so a
                // row whose TABLE_VIEW_TYPE is "WEEK" shows that layout in the single table.
                default:
                    this.csTableView.DisplayedFilter = currentFilter;
                    this.csTableView.DisplayedTableView = comboBoxTableView.SelectedValue.ToString();
                    this.csTableView.PanelMainRequery();

                    this.csTableView.Visible = true;
                    this.tabControl4Weeks.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Runs for every index change after the constructor, including one made from code, so
        /// setting SelectedIndex later also asks the host to reload.
        /// </summary>
        private void SelectedIndexChanged(object sender, System.EventArgs e) {
            // callerServicesForm must be assigned before the user can change the layout. The host
            // is expected to call RequeryServicesView with its current filter.
            callerServicesForm.InvokeMethod((int)TabMethodType.DoChosenView, TabBase.MethodType.Requery);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.comboBoxTableView = new System.Windows.Forms.ComboBox();
            this.tabControl4Weeks = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.csTableView = new Calmelix.Core.Controls.CSTableView();
            this.csTableView1 = new Calmelix.Core.Controls.CSTableView();
            this.csTableView2 = new Calmelix.Core.Controls.CSTableView();
            this.csTableView3 = new Calmelix.Core.Controls.CSTableView();
            this.csTableView4 = new Calmelix.Core.Controls.CSTableView();
            this.SuspendLayout();
            // 
            // comboBoxTableView
            // 
            this.comboBoxTableView.Location = new System.Drawing.Point(0, 0);
            this.comboBoxTableView.Dock = System.Windows.Forms.DockStyle.Right;
            this.comboBoxTableView.Name = "comboBoxTableView";
            this.comboBoxTableView.Size = new System.Drawing.Size(220, 21);
            this.comboBoxTableView.TabIndex = 0;
            // 
            // tabControl4Weeks
            // 
            this.tabControl4Weeks.Controls.Add(this.tabPage1);
            this.tabControl4Weeks.Controls.Add(this.tabPage2);
            this.tabControl4Weeks.Controls.Add(this.tabPage3);
            this.tabControl4Weeks.Controls.Add(this.tabPage4);
            this.tabControl4Weeks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl4Weeks.Location = new System.Drawing.Point(0, 0);
            this.tabControl4Weeks.Name = "tabControl4Weeks";
            this.tabControl4Weeks.SelectedIndex = 0;
            this.tabControl4Weeks.Size = new System.Drawing.Size(792, 571);
            this.tabControl4Weeks.TabIndex = 0;
            //
            // csTableView
            // 
            this.csTableView.Location = new System.Drawing.Point(0, 0);
            this.csTableView.Name = "csTableView";
            this.csTableView.Size = new System.Drawing.Size(736, 544);
            this.csTableView.TabIndex = 0;
            this.csTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // csTableView1
            // 
            this.csTableView1.Location = new System.Drawing.Point(0, 0);
            this.csTableView1.Name = "csTableView1";
            this.csTableView1.Size = new System.Drawing.Size(736, 544);
            this.csTableView1.TabIndex = 0;
            this.csTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // csTableView2
            // 
            this.csTableView2.Location = new System.Drawing.Point(0, 0);
            this.csTableView2.Name = "csTableView2";
            this.csTableView2.Size = new System.Drawing.Size(736, 544);
            this.csTableView2.TabIndex = 0;
            this.csTableView2.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // csTableView3
            // 
            this.csTableView3.Location = new System.Drawing.Point(0, 0);
            this.csTableView3.Name = "csTableView3";
            this.csTableView3.Size = new System.Drawing.Size(736, 544);
            this.csTableView3.TabIndex = 0;
            this.csTableView3.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // csTableView4
            // 
            this.csTableView4.Location = new System.Drawing.Point(0, 0);
            this.csTableView4.Name = "csTableView4";
            this.csTableView4.Size = new System.Drawing.Size(736, 544);
            this.csTableView4.TabIndex = 0;
            this.csTableView4.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // tabPage1
            // 
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(784, 545);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "1. hét";
            this.tabPage1.Controls.Add(this.csTableView1);
            // 
            // tabPage2
            // 
            this.tabPage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(784, 545);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "2. hét";
            this.tabPage2.Controls.Add(this.csTableView2);
            // 
            // tabPage3
            // 
            this.tabPage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(784, 545);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "3. hét";
            this.tabPage3.Controls.Add(this.csTableView3);
            // 
            // tabPage4
            // 
            this.tabPage4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(784, 545);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "4. hét";
            this.tabPage4.Controls.Add(this.csTableView4);
            // 
            // CSServicesView
            // 
            this.Controls.Add(this.comboBoxTableView);
            this.Controls.Add(this.csTableView);
            this.Controls.Add(this.tabControl4Weeks);
            this.Name = "CSServicesView";
            this.Size = new System.Drawing.Size(784, 576);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
