/*
 * Shows and edits, in one grid, the parts a single bill is split into. The DataSet property builds
 * the table once, from the BILL_SPLIT client view schema, and binds it to the grid on first
 * access. Requery empties that table and refills it for the current BillRow and the given mode.
 * New grid rows take their BILL_ID from BillRow, and PROJECT_ID is picked from a project combo.
 * BillRow must therefore be set before Requery or before parts are added; otherwise the table
 * stays empty and new rows get no BILL_ID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using DataRow = System.Data.DataRow;

namespace Calmelix.Modules.Bill.Controls
{
    /// <summary>
    /// How one bill is split over folders: a row (PROJECT_ID, NET_SUM, REMARK) per part. The rows
    /// are read through ClientInfo BILL_SPLIT into a table named after its DataSource (columns of
    /// the CORE ClientView BILL_SPLIT).
    /// </summary>
    public class CSBillSplitList : System.Windows.Forms.UserControl
    {
        private Calmelix.Core.Controls.CSDataGrid gridControlSplit;
        private System.ComponentModel.Container components = null;

        private DataRow billRow;
        private int billRowProjectID;
        private DataSet dataSet;
        private string selectedClientView;

        public CSBillSplitList()
        {
            try
            {
                InitializeComponent();
                // The title can only be set here, after InitializeComponent has created the grid.
                gridControlSplit.TitleRow.Text = "Parts";
            }
            catch (Exception ex)
            {
                // When there is no MainForm instance the exception is swallowed silently, and
                // construction still completes.
                if (MainForm.Instance != null)
                    Log.Instance.HandleException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public DataRow BillRow
        {
            get { return billRow; }
            set
            {
                billRow = value;
                // A null row or a DBNull PROJECT_ID leaves billRowProjectID at its previous value.
                if (value != null && !value["PROJECT_ID"].Equals(DBNull.Value))
                    billRowProjectID = Convert.ToInt32(value["PROJECT_ID"]);
            }
        }

        public int BillRowProjectID
        {
            get { return billRowProjectID; }
            set { billRowProjectID = value; }
        }

        public DataSet DataSet
        {
            get
            {
                // Built only once. The table keeps the name of the BILL_SPLIT DataSource, which is
                // the key Requery uses to look it up.
                if (dataSet == null)
                {
                    dataSet = new DataSet();
                    DataTable t = ClientViews.Instance.ClientViewCollection["BILL_SPLIT", "CORE"].GenerateDataTableSchema(ClientInfos.Instance.ClientInfoCollection["BILL_SPLIT"].DataSource);
                    dataSet.Tables.Add(t);
                    gridControlSplit.DataTable = t;
                    gridControlSplit.ClientView = ClientViews.Instance.ClientViewCollection["BILL_SPLIT", "CORE"];
                }
                return dataSet;
            }
        }

        /// <summary>
        /// Reads the parts of BillRow's bill again ("Invoice" or "Transaction"); unsaved rows are
        /// dropped.
        /// </summary>
        public void Requery(string mode)
        {
            ClientInfo clientInfo = ClientInfos.Instance.ClientInfoCollection["BILL_SPLIT"];
            // Reading through the DataSet property makes sure the table exists and is bound to the
            // grid before the first query.
            DataTable t = DataSet.Tables[clientInfo.DataSource];
            // Grid updates are held back while the table is cleared and refilled. The finally
            // block makes sure EndInit runs even if the query throws.
            gridControlSplit.BeginInit();
            try
            {
                // Clearing first drops the previous bill's rows and any unsaved ones. With no
                // billRow the table is simply left empty.
                t.Clear();
                if (billRow != null)
                {
                    // Both view parameters must be set before GetSQLResult, because they choose
                    // the bill and the mode the query reads.
                    DataLayer.Instance.SetViewParam("VP_SEC_BILL_SPLIT", "BILL_ID", billRow["BILL_ID"]);
                    DataLayer.Instance.SetViewParam("VP_SEC_BILL_SPLIT", "MODE", mode);
                    DataLayer.Instance.GetSQLResult(clientInfo, t);
                }
                // Marks the loaded rows as Unchanged, so they are not treated as pending
                // additions.
                t.AcceptChanges();
            }
            finally
            {
                gridControlSplit.EndInit();
            }
        }

        private void gridControlSplit_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
            if (billRow != null)
            {
                // Each part typed into the insertion row is tied to the current bill; without a
                // billRow the BILL_ID cell stays unset.
                e.DataRow.Cells["BILL_ID"].Value = billRow["BILL_ID"];
            }
        }

        private void gridControlSplit_OnInitialize(object sender, EventArgs e)
        {
            // Fills the PROJECT_ID column's combo with the folders of the listed types, showing
            // PROJECT_NAME and storing PROJECT_ID.
            gridControlSplit.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
        }

        public bool ReadOnly
        {
            get { return gridControlSplit.ReadOnly; }
            set { gridControlSplit.ReadOnly = value; }
        }

        public string SelectedClinetView
        {
            get { return selectedClientView; }
            set { selectedClientView = value; }
        }

        public void FinishEditing()
        {
            gridControlSplit.FinishEditing();
        }

        public void SetCurrencyDigits()
        {
            gridControlSplit.SetCurrencyDigits();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.gridControlSplit = new Calmelix.Core.Controls.CSDataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSplit)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlSplit
            // 
            this.gridControlSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlSplit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControlSplit.HasGroupByRow = false;
            this.gridControlSplit.HasInsertionRow = true;
            this.gridControlSplit.HasSumRow = true;
            this.gridControlSplit.HasTitleRow = true;
            this.gridControlSplit.Location = new System.Drawing.Point(0, 0);
            this.gridControlSplit.Name = "gridControlSplit";
            this.gridControlSplit.Size = new System.Drawing.Size(640, 480);
            this.gridControlSplit.TabIndex = 0;
            this.gridControlSplit.OnInitialize += new System.EventHandler(this.gridControlSplit_OnInitialize);
            this.gridControlSplit.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlSplit_InitializingNewDataRow);
            // 
            // CSBillSplitList
            // 
            this.Controls.Add(this.gridControlSplit);
            this.Name = "CSBillSplitList";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSplit)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
