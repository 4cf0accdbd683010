/*
 * Shows the payments of one invoice in a grid bound to the "invoice payments" table, either a
 * caller's table or one made the first time DataSet is read. Setting BillRow only stores the
 * invoice. The grid's rows change when Requery clears the table and reads the payments for the
 * invoice's MAIN_BILL_ID, so callers call Requery after switching invoices. A payment typed into
 * the grid's insertion row starts with today's date, the invoice's bank account and currency, and
 * its unpaid gross sum.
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
    /// The payments of one invoice (table "invoice payments", ClientView BILL_PAYMENT, read through
    /// ClientInfo BILL_PAYMENT for the invoice's MAIN_BILL_ID).
    /// </summary>
    public class CSBillPaymentList : System.Windows.Forms.UserControl, CSIListControl
    {
        private Calmelix.Core.Controls.CSDataGrid gridControlPayments;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.Label labelClientView;
        private Calmelix.Core.Controls.CSGridComboBox comboboxClientView;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Read only by Requery and by the new-row defaults; setting it does not change the grid.
        /// </summary>
        private DataRow billRow;
        private DataTable table;

        public CSBillPaymentList()
        {
            try
            {
                InitializeComponent();
                gridControlPayments.TitleRow.Text = "Payments";
                // The combo offers only the BILL_PAYMENT view, and the panel holding it starts
                // hidden.
                comboboxClientView.Items.Add("BILL_PAYMENT");
            }
            catch (Exception ex)
            {
                // Errors are reported only when the main form exists; otherwise they are
                // swallowed.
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
            set { billRow = value; }
        }

        public DataTable DataTable
        {
            get { return table; }
            set
            {
                table = value;
                // The grid shows the whole table with no invoice filter, so every row in it is
                // visible; Requery keeps the table to one invoice's payments.
                gridControlPayments.DataTable = value;
            }
        }

        public DataSet DataSet
        {
            get
            {
                // Made on first access so this getter never returns null; assigning through
                // DataTable also binds the grid.
                if (table == null)
                {
                    DataSet ds = new DataSet();
                    DataTable t = ClientViews.Instance.ClientViewCollection["BILL_PAYMENT", "CORE"].GenerateDataTableSchema("invoice payments");
                    t.DefaultView.Sort = "BILL_ID";
                    ds.Tables.Add(t);
                    DataTable = t;
                }
                return table.DataSet;
            }
            set
            {
                // Only the table named "invoice payments" is taken; without it the table and grid
                // become empty.
                DataTable = value == null ? null : value.Tables["invoice payments"];
            }
        }

        /// <summary>
        /// Reads the payments of BillRow's invoice again; unsaved changes are dropped.
        /// </summary>
        public void Requery()
        {
            // Going through DataSet makes the private table if none has been set.
            DataTable t = DataSet.Tables["invoice payments"];
            BeginInit();
            try
            {
                // Clear empties the whole table, whatever invoice the rows belonged to.
                t.Clear();
                if (billRow != null)
                {
                    // Payments are selected by the invoice's MAIN_BILL_ID, not by its BILL_ID.
                    DataLayer.Instance.SetViewParam("VP_SEC_BILL_PAYMENTS", "MAIN_BILL_ID", billRow["MAIN_BILL_ID"]);
                    DataLayer.Instance.GetSQLResult(ClientInfos.Instance.ClientInfoCollection["BILL_PAYMENT"], t);
                }
                // Marks the loaded rows unchanged so a save does not write them again; with no
                // invoice the table is left empty with nothing pending.
                t.AcceptChanges();
            }
            finally
            {
                EndInit();
            }
        }

        /// <summary>
        /// A new payment pays the rest of the invoice today, to the invoice's bank account.
        /// </summary>
        private void gridControlPayments_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
            if (billRow != null)
            {
                // The payment's BILL_ID is the next value of the DataPool bill sequence plus the
                // fixed number.
                e.DataRow.Cells["BILL_ID"].Value = 2147473647 + DataPool.Instance.CSeq_Bill_ID_Next();
                e.DataRow.Cells["PAY_DATE"].Value = DateTime.Today;
                e.DataRow.Cells["BANK_ACCOUNT_ID"].Value = billRow["BANK_ACCOUNT_ID"];
                e.DataRow.Cells["PAYMENT_CURRENCY"].Value = billRow["CURRENCY"];
                // The invoice-currency amount and the payment amount both start at the invoice's
                // unpaid gross sum, in the invoice's currency.
                e.DataRow.Cells["INVCURR_GROSS_SUM"].Value = billRow["UNPAID_GROSS_SUM"];
                e.DataRow.Cells["GROSS_SUM"].Value = billRow["UNPAID_GROSS_SUM"];
            }
        }

        private void gridControlPayments_OnInitialize(object sender, EventArgs e)
        {
            // Lookup lists for bank accounts and currencies are bound when the grid initializes.
            gridControlPayments.BindComboDatasource("BANK_ACCOUNT_ID", DataPool.Instance.BankAccounts, "BANK_ACCOUNT_NAME_W_CURRENCY", "BANK_ACCOUNT_ID", string.Empty, true);
            gridControlPayments.BindComboDatasource("PAYMENT_CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);
        }

        private void comboboxClientView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboboxClientView.SelectedItem != null)
                gridControlPayments.ClientView = ClientViews.Instance.ClientViewCollection[comboboxClientView.SelectedItem.ToString(), "CORE"];
        }

        public bool ReadOnly
        {
            get { return gridControlPayments.ReadOnly; }
            set { gridControlPayments.ReadOnly = value; }
        }

        public string SelectedClinetView
        {
            get { return comboboxClientView.SelectedItem == null ? null : comboboxClientView.SelectedItem.ToString(); }
            set
            {
                if (value != null)
                    comboboxClientView.SelectedItem = value;
                // Whenever nothing ends up selected and the list has entries, the first view is
                // chosen.
                if (comboboxClientView.SelectedIndex == -1 && comboboxClientView.Items.Count > 0)
                    comboboxClientView.SelectedIndex = 0;
            }
        }

        public void BeginInit()
        {
            gridControlPayments.BeginInit();
        }

        public void EndInit()
        {
            gridControlPayments.EndInit();
        }

        public void FinishEditing()
        {
            gridControlPayments.FinishEditing();
        }

        public void OnDelete(object sender, EventArgs e)
        {
            // Passed to the grid whether or not it has focus.
            gridControlPayments.OnDelete();
        }

        public void GetScreenCoordinateOf(string pointName)
        {
            // Every point name goes to the grid after the control's name is checked.
            gridControlPayments.GetScreenCoordinateOf(BubbleHelp.CheckControlNameinPointName(pointName, this));
        }

        public void SetCurrencyDigits()
        {
            gridControlPayments.SetCurrencyDigits();
        }

        public void Print()
        {
            gridControlPayments.Print();
        }

        public void PrintPreview()
        {
            gridControlPayments.PrintPreview();
        }

        public void Export2Excel(string filterName)
        {
            // The file name is the translated "Payments" text, the filter name, the date as
            // yyyyMMdd and the time as HHmmss, joined by underscores.
            gridControlPayments.ExportCSV(Log.Instance.GetClientMessage("Payments") + "_" + filterName + "_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss"));
        }

        public DataRow CurrentRow
        {
            get { return gridControlPayments.CurrentCell != null ? gridControlPayments.CurrentDataRowCopy() : null; }
        }

        public void MoveToIDobj(object IDobj)
        {
            // Payments are found by their BILL_ID.
            gridControlPayments.MoveToIDobj(IDobj, "BILL_ID");
        }

        public Xceed.Grid.Row CurrentGridRow
        {
            get { return gridControlPayments.CurrentRow; }
            set { gridControlPayments.CurrentRow = value; }
        }

        public Xceed.Grid.Row LastCurrentGridRow
        {
            get { return gridControlPayments.CurrentRow; }
        }

        public DataRow LastCurrentRow
        {
            get { return CurrentRow; }
        }

        #region Component Designer generated code
        /// <summary>
        /// The grid fills the control with title and sum rows, above a bottom panel with the view
        /// combo that starts hidden; the grid's initialize and new-row events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControlPayments = new Calmelix.Core.Controls.CSDataGrid();
            this.panelControls = new System.Windows.Forms.Panel();
            this.labelClientView = new System.Windows.Forms.Label();
            this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPayments)).BeginInit();
            this.panelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControlPayments
            // 
            this.gridControlPayments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlPayments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControlPayments.HasGroupByRow = false;
            this.gridControlPayments.HasInsertionRow = true;
            this.gridControlPayments.HasSumRow = true;
            this.gridControlPayments.HasTitleRow = true;
            this.gridControlPayments.Location = new System.Drawing.Point(0, 0);
            this.gridControlPayments.Name = "gridControlPayments";
            this.gridControlPayments.Size = new System.Drawing.Size(640, 452);
            this.gridControlPayments.TabIndex = 0;
            this.gridControlPayments.OnInitialize += new System.EventHandler(this.gridControlPayments_OnInitialize);
            this.gridControlPayments.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlPayments_InitializingNewDataRow);
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.labelClientView);
            this.panelControls.Controls.Add(this.comboboxClientView);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControls.Location = new System.Drawing.Point(0, 452);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(640, 28);
            this.panelControls.TabIndex = 1;
            this.panelControls.Visible = false;
            // 
            // labelClientView
            // 
            this.labelClientView.Location = new System.Drawing.Point(384, 8);
            this.labelClientView.Name = "labelClientView";
            this.labelClientView.Size = new System.Drawing.Size(84, 16);
            this.labelClientView.TabIndex = 3;
            this.labelClientView.Text = "Nézet";
            this.labelClientView.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboboxClientView
            // 
            this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxClientView.Location = new System.Drawing.Point(472, 6);
            this.comboboxClientView.Name = "comboboxClientView";
            this.comboboxClientView.Size = new System.Drawing.Size(168, 19);
            this.comboboxClientView.TabIndex = 2;
            this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
            // 
            // CSBillPaymentList
            // 
            this.Controls.Add(this.gridControlPayments);
            this.Controls.Add(this.panelControls);
            this.Name = "CSBillPaymentList";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPayments)).EndInit();
            this.panelControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
