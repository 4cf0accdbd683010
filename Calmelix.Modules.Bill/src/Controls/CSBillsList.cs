/*
 * Shows bills from one shared DataTable in two CSDataGrid controls split by a splitter: one grid
 * is filtered to BILL_DIRECTION 'OUTGOING', the other to 'INCOMING'. Picking a client view in the
 * combo runs Initialize, which sets both grids' filters, lookup combos and currency-dependent
 * read-only columns, then moves back to the bill that was current before. Enter, Leave and
 * current-row events from either grid store lastCurrentRow and lastCurrentGridRow, so toolbar
 * buttons still know the row after they take focus. Each button raises its host event and stops if
 * one is attached, and otherwise falls back to built-in handling through the parent TabBase.
 * Column widths, first visible column and client view edits are mirrored between the grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Calmelix.Core;
using Calmelix.Modules.Query;
using Xceed.Grid.Editors;
using Xceed.Utils.Collections;
using Calmelix.Core.Controls;
using System.Collections;

namespace Calmelix.Modules.Bill.Controls
{
    /// <summary>
    /// Most setters write to both grids. The getters for DataTable, DataSet, ReadOnly and
    /// HasInsertionRow read only the incoming grid, so they describe the outgoing grid only while
    /// both were set through these properties.
    /// </summary>
    public class CSBillsList : System.Windows.Forms.UserControl, CSIListControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// GetDataRowState, buttonDraw_Click and buttonPayments_Click use this without a null
        /// check, so ParentTabBase must be set before those run.
        /// </summary>
        protected TabBase parentTabBase;
        /// <summary>
        /// Copy of the row from the grid the user last entered, left or moved within. CurrentRow
        /// becomes null once a button has focus, and the buttons then fall back to this.
        /// </summary>
        protected System.Data.DataRow lastCurrentRow;
        /// <summary>
        /// Grid row paired with lastCurrentRow and written by the same two setters. It is used to
        /// restore the current row before deleting, and to choose a grid for new invoices.
        /// </summary>
        protected Xceed.Grid.Row lastCurrentGridRow;
        private Button buttonMoveBills;
        /// <summary>
        /// Starts as a cast -1 so that the constructor's first assignment of Financial counts as a
        /// change and fills the combo.
        /// </summary>
        protected ClientViewType clientViewType = (ClientViewType)(-1);

        /// <summary>
        /// Raised by buttonMoveBills_Click; nothing happens when no handler is attached.
        /// </summary>
        public event EventHandler MoveBills;

        public enum Modes
        {
            /// <summary>
            /// NotSet is the -1 sentinel; the other members carry explicit numbers.
            /// </summary>
            NotSet = -1
          , Financial = 0
          , Variable = 1
          , AccountReport = 2
        }

        /// <summary>
        /// Builds the designer layout, then colors each grid's title and odd rows from the
        /// configured outgoing or incoming color, lists the Financial client views and sets
        /// tooltips. Exceptions are logged only when MainForm.Instance exists and are otherwise
        /// dropped.
        /// </summary>
        public CSBillsList()
        {
            try
            {
                
                InitializeComponent();

                // These title texts last until TitleText is set, which replaces both with a
                // formatted string.
                this.gridControlOutgoing.TitleRow.Text = "Issued Invoices";
                this.gridControlOutgoing.TitleRow.BackColor = Core.Settings.Instance.OutgoingColor;
                this.gridControlOutgoing.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
                this.gridControlOutgoing.DataRowStlye1.BackColor = Core.Settings.Instance.OutgoingColor;
                this.gridControlOutgoing.DataRowStlye2.BackColor = System.Drawing.SystemColors.Window;

                this.gridControlIncoming.TitleRow.Text = "Received Invoices";
                this.gridControlIncoming.TitleRow.BackColor = Core.Settings.Instance.IncomingColor;
                this.gridControlIncoming.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
                this.gridControlIncoming.DataRowStlye1.BackColor = Core.Settings.Instance.IncomingColor;
                this.gridControlIncoming.DataRowStlye2.BackColor = System.Drawing.SystemColors.Window;

                // This fills the combo but leaves nothing selected, so the grids are not
                // configured until a selection is made, for example by ReInitialize.
                this.ListClientViews = ClientViewType.Financial;

                
                toolTipBillList.SetToolTip(buttonDraw, "Display invoices listed above (Net Amount, Issue Date by weeks)");
                toolTipBillList.SetToolTip(buttonViewInvoice, "Open the selected invoice for easy viewing and editing in Invoice View.\r\nTip: Same as double-clicking the beginning of a row in the list");
                toolTipBillList.SetToolTip(buttonNewInvoice, "Add new invoice and open it for editing in Invoice View\r\nTip: Same as double-clicking the beginning of the green row in the list marked with NEW");
                toolTipBillList.SetToolTip(buttonDeleteInvoice, "Delete the selectes invoice(s)");
                toolTipBillList.SetToolTip(buttonPayments, "Add/View/Edit payments of the selected invoice.");

                // Both grids call back here per bill, so a bill shows as modified when only its
                // invoice items changed.
                this.gridControlIncoming.GetDataRowState = GetDataRowState;
                this.gridControlOutgoing.GetDataRowState = GetDataRowState;

            }
            catch (Exception ex) { if (MainForm.Instance != null) { Log.Instance.HandleException(ex); } }

            
        }

        private void DataRowTemplate_CellValueChanged(object sender, EventArgs e)
        {
        }

        #region Implementation of CSIListControl

        public TabBase ParentTabBase
        {
            set { this.parentTabBase = value; }
            get { return this.parentTabBase; }
        }
        
        /// <summary>
        /// Checks the incoming grid first. Returns null when neither grid has or contains focus,
        /// for instance while a toolbar button is focused, and also when the focused grid has no
        /// current cell.
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                if (this.gridControlIncoming.Focused || this.gridControlIncoming.ContainsFocus)
                {
                    if (this.gridControlIncoming.CurrentCell != null)
                    {
                        return gridControlIncoming.CurrentDataRowCopy();
                    }
                }
                if (this.gridControlOutgoing.Focused || this.gridControlOutgoing.ContainsFocus)
                {
                    if (this.gridControlOutgoing.CurrentCell != null)
                    {
                        return gridControlOutgoing.CurrentDataRowCopy();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the live CurrentRow only while nothing is stored yet. Once a row is stored, it
        /// returns that row even if the other grid now has focus. A null live row leaves the field
        /// null, so the next call tries again.
        /// </summary>
        public DataRow LastCurrentRow
        {
            get
            {
                if (this.lastCurrentRow == null)
                {
                    this.lastCurrentRow = CurrentRow;
                }
                return lastCurrentRow;
            }
        }

        /// <summary>
        /// Follows the same rule as LastCurrentRow, using the live CurrentGridRow as the first
        /// value.
        /// </summary>
        public Xceed.Grid.Row LastCurrentGridRow
        {
            get
            {
                if (lastCurrentGridRow == null)
                {
                    this.lastCurrentGridRow = CurrentGridRow;
                }
                return lastCurrentGridRow;
            }
        }

        #endregion
       
        #region Select/Mark Control Data - Methods and Properties

        /// <summary>
        /// Both grids get the same table. The RowFilter that Initialize sets on each grid's
        /// DataView is what splits the rows by direction.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable DataTable
        {
            set
            {
                this.gridControlIncoming.DataTable = value;
                this.gridControlOutgoing.DataTable = value;
            }
            get { return this.gridControlIncoming.DataTable ; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Data.DataSet DataSet
        {
            set
            {
                // Null clears both grids. Otherwise only Tables[0] is used and any other tables
                // are ignored.
                if (value == null)
                {
                    this.DataTable = null;
                    return;
                }
                this.DataTable = value.Tables[0];
            }
            get
            {
                return this.gridControlIncoming.DataSet;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return this.gridControlIncoming.ReadOnly;
            }
            set
            {
                this.gridControlIncoming.ReadOnly = value;
                this.gridControlOutgoing.ReadOnly = value;
            }
        }

        /// <summary>
        /// Initialize overwrites both grids' insertion rows from the current currency, so a value
        /// set here lasts only until the next client view switch.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool HasInsertionRow
        {
            get
            {
                return this.gridControlIncoming.HasInsertionRow;
            }
            set
            {
                this.gridControlIncoming.HasInsertionRow = value;
                this.gridControlOutgoing.HasInsertionRow = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasClientViewCombo
        {
            get
            {
                return this.comboboxClientView.Visible;
            }
            set
            {
                // The combo and its label are shown or hidden together.
                this.comboboxClientView.Visible = value;
                this.labelClientView.Visible = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasControlPanel
        {
            get
            {
                return this.panelControls.Visible;
            }
            set
            {
                this.panelControls.Visible = value;
            }
        }

        public bool ButtonNewInvoice_Enable
        {
            get { return this.buttonNewInvoice.Enabled; }
            set { this.buttonNewInvoice.Enabled = value; }
        }
        #endregion

        /// <summary>
        /// Builds the filter 'BILL_ID = &lt;id&gt;' and asks the tab's io for added, deleted or
        /// modified rows in the 'invoice items' child table. For example, one edited item line of
        /// bill 42 makes bill 42 Modified. With no such child rows the result is Unchanged,
        /// whatever state the bill row itself has. billID must be non-null because ToString is
        /// called on it.
        /// </summary>
        public DataRowState GetDataRowState(object billID)
        {
            if (this.parentTabBase.io.GetChildTableRows("BILL_ID = " + billID.ToString(), "invoice items", DataRowState.Added | DataRowState.Deleted | DataRowState.Modified).Length > 0)
                return DataRowState.Modified;
            else
                return DataRowState.Unchanged;
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool HasMoveButton
        {
            get { return this.buttonMoveBills.Visible; }
            set { this.buttonMoveBills.Visible = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasNewButton
        {
            get { return this.buttonNewInvoice.Visible; }
            // The toolbar button and the matching context menu item are hidden or shown together.
            set
            {
                this.buttonNewInvoice.Visible = value;
                this.newInvoiceToolStripMenuItem.Visible = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasDeleteButton
        {
            get { return this.buttonDeleteInvoice.Visible; }
            // As with HasNewButton, the button and its context menu item follow the same flag.
            set
            {
                this.buttonDeleteInvoice.Visible = value;
                this.deleteInvoiceToolStripMenuItem.Visible = value;
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool HasChartButton
        {
            get { return this.buttonDraw.Visible; }
            set { this.buttonDraw.Visible = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasPaymentButton
        {
            get { return this.buttonPayments.Visible; }
            set { this.buttonPayments.Visible = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasViewButton
        {
            get { return this.buttonViewInvoice.Visible; }
            set { this.buttonViewInvoice.Visible = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasIncomingGrid
        {
            get
            {
                return this.gridControlIncoming.Visible;
            }
            // Changing visibility does not move the splitter. SetSplitPosition reads Visible on
            // its next call, from EndInit, a resize or some button clicks.
            set
            {
                this.gridControlIncoming.Visible = value;
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool HasOutGoingGrid
        {
            get
            {
                return this.gridControlOutgoing.Visible;
            }
            set
            {
                this.gridControlOutgoing.Visible = value;
            }
        }

        #region Other Public Methods

        /// <summary>
        /// Searches the outgoing grid first and tries the incoming grid only if that fails, then
        /// focuses the grid that found the bill. When neither grid has it, focus stays where it
        /// was. Bubble help is shown in both cases.
        /// </summary>
        public virtual void MoveToIDobj(Object billId)
        {            
            if (this.gridControlOutgoing.MoveToIDobj(billId, "BILL_ID") == true)
            {
                this.gridControlOutgoing.Focus();
            }
            else if (this.gridControlIncoming.MoveToIDobj(billId, "BILL_ID") == true)
            {
                this.gridControlIncoming.Focus();
            }

            Core.BubbleHelp.Show(this);
        }

        /// <summary>
        /// Uses the same focus order as CurrentRow: incoming first, then outgoing, otherwise null.
        /// </summary>
        public Xceed.Grid.Row CurrentGridRow
        {
            get
            {
                if (this.gridControlIncoming.Focused || this.gridControlIncoming.ContainsFocus)
                {
                    return this.gridControlIncoming.CurrentRow;
                }
                if (this.gridControlOutgoing.Focused || this.gridControlOutgoing.ContainsFocus)
                {
                    return this.gridControlOutgoing.CurrentRow;
                }
                return null;
            }
            // Tries to make the row current in both grids, each in its own try. A failure in one,
            // such as a row from the other grid or null, is ignored and does not stop the other.
            // The outgoing grid is focused last when its assignment succeeds, which OnDelete
            // depends on.
            set
            {
                try
                {
                    this.gridControlIncoming.CurrentRow = value;
                    this.gridControlIncoming.Focus();
                }
                catch { } // hatha null
                try

                {
                    this.gridControlOutgoing.CurrentRow = value;
                    this.gridControlOutgoing.Focus();
                }
                catch { } // hatha null
            }
        } 

        /// <summary>
        /// Each getter clears and refills the same list instance. A list obtained earlier therefore
        /// changes when the property is read again.
        /// </summary>
        ArrayList selectedIncomingBillIds = new ArrayList();
        ArrayList selectedOutgoingBillIds = new ArrayList();
        /// <summary>
        /// Holds the BILL_ID values of the incoming grid's selected rows in SelectedRows order, and
        /// is empty when nothing is selected.
        /// </summary>
        public ArrayList SelectedIncomingBillIds
        {
            get  
            {
                selectedIncomingBillIds.Clear();
                foreach (Xceed.Grid.DataRow r in this.gridControlIncoming.SelectedRows)
                {
                    selectedIncomingBillIds.Add(r.Cells["BILL_ID"].Value);
                }
                return selectedIncomingBillIds;
            }
        }
        public ArrayList SelectedOutgoingBillIds
        {
            get
            {
                selectedOutgoingBillIds.Clear();
                foreach (Xceed.Grid.DataRow r in this.gridControlOutgoing.SelectedRows)
                {
                    selectedOutgoingBillIds.Add(r.Cells["BILL_ID"].Value);
                }
                return selectedOutgoingBillIds;
            }
        }

        /// <summary>
        /// When nothing is selected, SelectedItem is null and ToString throws; the catch turns that
        /// into a null result.
        /// </summary>
        public string SelectedClinetView
        {
            get
            {
                try
                {
                    return this.comboboxClientView.SelectedItem.ToString();
                }
                catch { return null; } // hatha null
            }
            // A non-null name that is not in the list falls back to the first item. That selection
            // fires SelectedIndexChanged and reinitializes both grids. With an empty list, that
            // fallback throws and is logged.
            set 
            {
                try
                {
                    this.comboboxClientView.SelectedItem = value;
                    if (value != null && this.comboboxClientView.SelectedIndex == -1) this.comboboxClientView.SelectedIndex = 0;
                }
                catch (Exception ex)
                {
                    if (MainForm.Instance != null) { Log.Instance.HandleException(ex); }
                }
            }
        }

        /// <summary>
        /// Only a real change rebuilds the combo. It adds, in collection order, the translated name
        /// of every client view of the given type, then clears the selection. Without a ClientViews
        /// instance the list stays empty.
        /// </summary>
        private ClientViewType ListClientViews
        {
            get { return this.clientViewType; }
            set
            {
                if (this.clientViewType != value)
                {
                    this.clientViewType = value;
                    this.comboboxClientView.Items.Clear();
                    if (ClientViews.Instance != null)
                    {
                        for (int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
                        {
                            if (ClientViews.Instance.ClientViewCollection[i].ClientViewType == this.clientViewType)
                            {
                                this.comboboxClientView.Items.Add(ClientViews.Instance.ClientViewCollection[i].TranslatedName);
                            }
                        }
                    }
                    this.comboboxClientView.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Project written into every row added through either grid's insertion row. Null or DBNull
        /// leaves PROJECT_ID as DBNull.
        /// </summary>
        object insertNewProjectID;
        public object InsertNewProjectID
        {
            get
            {
                return insertNewProjectID;
            }
            set
            {
                insertNewProjectID = value;
            }
        }
        #endregion

        /// <summary>
        /// The value is a format string: {0} gets 'Issued Invoices' or 'Received Invoices', and {1}
        /// gets 'to' or 'from'. For example, '{0} {1} client' yields 'Issued Invoices to client'
        /// and 'Received Invoices from client'. A placeholder above {1} makes String.Format throw.
        /// </summary>
        public string TitleText 
        { 
            set 
            {
                this.gridControlOutgoing.TitleRow.Text = String.Format(value, "Issued Invoices", "to");
                this.gridControlIncoming.TitleRow.Text = String.Format(value, "Received Invoices", "from");
            } 
        }

        /// <summary>
        /// Call this before bulk setup and EndInit afterwards, so that both grids are suspended and
        /// resumed together.
        /// </summary>
        public void BeginInit ()
        {
            this.gridControlIncoming.BeginInit ();
            this.gridControlOutgoing.BeginInit ();
        }

        public void EndInit ()
        {
            this.gridControlIncoming.EndInit ();
            this.gridControlOutgoing.EndInit ();


            // Half the panel height is only the default. SetSplitPosition keeps it only when both
            // grids are visible and both have rows.
            SetSplitPosition(panelGrid.Height/2);
        }

        /// <summary>
        /// Calls ExportCSV once per grid. The names follow '&lt;localized
        /// Számla&gt;_&lt;filterName&gt;_&lt;localized grid
        /// title&gt;_&lt;yyyyMMdd&gt;_&lt;HHmmss&gt;', so the two files differ only in the title
        /// part.
        /// </summary>
        public void Export2Excel(string filterName)
        {
            String billFileName,billTabName;
            billFileName = DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");
            billTabName = Core.Log.Instance.GetClientMessage("Számla") + "_" + filterName;

            this.gridControlIncoming.ExportCSV(billTabName + "_" + Core.Log.Instance.GetClientMessage("Received Invoices") + "_" + billFileName);
            this.gridControlOutgoing.ExportCSV(billTabName + "_" + Core.Log.Instance.GetClientMessage("Issued Invoices") + "_" + billFileName);
        }

        private void DisableEventing()
        {
        }

        private void EnableEventing()
        {
        }

        /// <summary>
        /// Needs a selected combo item, because SelectedItem.ToString throws when nothing is
        /// selected. Sets each grid's direction filter and its client view, looked up by the combo
        /// text together with 'FINANCIAL'. It then binds lookup columns and applies the currency
        /// rules.
        /// </summary>
        private void Initialize()
        {
            DisableEventing();

            // Both grids show one shared table, so these two filters are the only thing that
            // separates issued bills from received ones.
            this.gridControlOutgoing.DataView.RowFilter = "BILL_DIRECTION = 'OUTGOING'";
            this.gridControlOutgoing.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "FINANCIAL"];
            this.gridControlIncoming.DataView.RowFilter = "BILL_DIRECTION = 'INCOMING'";
            this.gridControlIncoming.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "FINANCIAL"];

            // Each binding shows a stored key through a pooled lookup table, for example
            // PROJECT_ID displayed as PROJECT_NAME. The bank account binding is the only one that
            // passes true as the last argument.
            this.gridControlOutgoing.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
            this.gridControlOutgoing.BindComboDatasource("BILL_STATUS", DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, false);
            this.gridControlOutgoing.BindComboDatasource("BANK_ACCOUNT_ID", DataPool.Instance.BankAccounts, "BANK_ACCOUNT_NAME", "BANK_ACCOUNT_ID", string.Empty, true);
            this.gridControlOutgoing.BindComboDatasource("CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);
            this.gridControlOutgoing.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
            Xceed.Grid.Column currencyColumnOut1 = this.gridControlOutgoing.Columns["NET_SUM"];
            // NET_SUM, TAX_SUM, TAX_PERCENT and GROSS_SUM become read-only whenever
            // CurrentCurrency is not "Saját". The OR keeps a column read-only if it already was,
            // so this step never makes a column writable.
            currencyColumnOut1.ReadOnly = currencyColumnOut1.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            Xceed.Grid.Column currencyColumnOut2 = this.gridControlOutgoing.Columns["TAX_SUM"];
            currencyColumnOut2.ReadOnly = currencyColumnOut2.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            Xceed.Grid.Column currencyColumnOut3 = this.gridControlOutgoing.Columns["TAX_PERCENT"];
            currencyColumnOut3.ReadOnly = currencyColumnOut3.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            Xceed.Grid.Column currencyColumnOut4 = this.gridControlOutgoing.Columns["GROSS_SUM"];
            currencyColumnOut4.ReadOnly = currencyColumnOut4.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            // New rows can be inserted only while CurrentCurrency is "Saját", whatever
            // HasInsertionRow was set to before.
            gridControlOutgoing.HasInsertionRow = (DataPool.Instance.CurrentCurrency == "Saját");

            this.gridControlIncoming.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
            this.gridControlIncoming.BindComboDatasource("BILL_STATUS", DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, false);
            this.gridControlIncoming.BindComboDatasource("BANK_ACCOUNT_ID", DataPool.Instance.BankAccounts, "BANK_ACCOUNT_NAME", "BANK_ACCOUNT_ID", string.Empty, true);
            this.gridControlIncoming.BindComboDatasource("CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);
            this.gridControlIncoming.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
            Xceed.Grid.Column currencyColumnIn1 = this.gridControlIncoming.Columns["NET_SUM"];
            currencyColumnIn1.ReadOnly = currencyColumnIn1.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            Xceed.Grid.Column currencyColumnIn2 = this.gridControlIncoming.Columns["TAX_SUM"];
            currencyColumnIn2.ReadOnly = currencyColumnIn2.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            Xceed.Grid.Column currencyColumnIn3 = this.gridControlIncoming.Columns["TAX_PERCENT"];
            currencyColumnIn3.ReadOnly = currencyColumnIn3.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            Xceed.Grid.Column currencyColumnIn4 = this.gridControlIncoming.Columns["GROSS_SUM"];
            currencyColumnIn4.ReadOnly = currencyColumnIn4.ReadOnly || DataPool.Instance.CurrentCurrency != "Saját";
            this.gridControlIncoming.HasInsertionRow = (DataPool.Instance.CurrentCurrency == "Saját");

            // The getter reads the incoming grid, which was just set from the same test as the
            // outgoing grid, so both grids get the NullText or neither does.
            if (HasInsertionRow)
            {
                this.gridControlOutgoing.InsertionRow.Cells["PROJECT_ID"].NullText = "Select folder here";
                this.gridControlIncoming.InsertionRow.Cells["PROJECT_ID"].NullText = "Select folder here";
            }

            EnableEventing();

        }

        /// <summary>
        /// buttonPayments_Click calls this before checking for changes, so a cell still being
        /// edited is counted as a change.
        /// </summary>
        public void FinishEditing()
        {
            this.gridControlIncoming.FinishEditing();
            this.gridControlOutgoing.FinishEditing();
        }

        /// <summary>
        /// Each grid is checked with Focused, not ContainsFocus. While a button or menu has focus
        /// neither grid deletes, which is why buttonDeleteInvoice_Click sets CurrentGridRow first.
        /// </summary>
        public void OnDelete(object sender, EventArgs e)
        {
            if (this.gridControlIncoming.Focused)
            {
                this.gridControlIncoming.OnDelete();
            }
            if (this.gridControlOutgoing.Focused)
            {
                this.gridControlOutgoing.OnDelete();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu and tooltip created in InitializeComponent, so
            // disposing it releases both.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// When nothing is selected, choosing item 0 raises SelectedIndexChanged and runs
        /// Initialize. Otherwise the handler is called directly to reapply the current view. An
        /// empty combo makes SelectedIndex = 0 throw.
        /// </summary>
        public void ReInitialize()
        {
            if (this.SelectedClinetView == null)
            {
                comboboxClientView.SelectedIndex = 0;
            }
            else
            {
                comboboxClientView_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stores the bill ID of the last current grid row, rebuilds both grids, and moves back to
        /// that bill so the user keeps their place. If no row is stored, or it is not a data row,
        /// the cast throws, billId stays null and the move is tried with null. Any failure of the
        /// move is ignored.
        /// </summary>
        private void comboboxClientView_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            Log.Instance.BeginJob("Core-00117321");

            object billId = null;
            try { billId = ((Xceed.Grid.DataRow)this.LastCurrentGridRow).Cells["BILL_ID"].Value; }
            catch { }

            this.Initialize();
            this.Refresh();

            try { MoveToIDobj(billId); }
            catch { }

            
            Log.Instance.EndJob();
            BubbleHelp.Show(this);
        }

        /// <summary>
        /// The name is first resolved against this control. If a child with that name exists at any
        /// depth, its center is added as a bubble help point. When none exists, Find returns an
        /// empty array and the index error is swallowed. Both grids are then asked as well, so one
        /// name can add several points.
        /// </summary>
        public void GetScreenCoordinateOf(string pointName)
        {
            pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);

            try
            {
                BubbleHelp.AddPoint(MainForm.CenterOf(this.Controls.Find(pointName, true)[0]));
            }
            catch { }
            
            gridControlIncoming.GetScreenCoordinateOf(pointName);
            gridControlOutgoing.GetScreenCoordinateOf(pointName);
		}

        /// <summary>
        /// Keeps the same field at the same width in both grids, whichever grid the user resizes.
        /// </summary>
        private void gridControlOutgoing_ColumnWidthChanged(object sender, Calmelix.Core.Controls.CSDataGrid.ColumnWidthChangedEventArgs e)
        {
            this.gridControlIncoming.SetColumnWidth(e.Column.FieldName, e.Column.Width);
        }

        private void gridControlIncoming_ColumnWidthChanged(object sender, Calmelix.Core.Controls.CSDataGrid.ColumnWidthChangedEventArgs e)
        {
            this.gridControlOutgoing.SetColumnWidth(e.Column.FieldName, e.Column.Width);
        }

        /// <summary>
        /// Both grids send new rows through InitializeNewDataRow. Only the direction written into
        /// the row differs.
        /// </summary>
        private void gridControlIncoming_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
            this.InitializeNewDataRow(e.DataRow, "INCOMING");
        }

        private void gridControlOutgoing_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
            this.InitializeNewDataRow(e.DataRow, "OUTGOING");
        }

        /// <summary>
        /// Gets defaults from BillManagerBase.InitializeNewRow, seeded with the focused row, which
        /// is null when no grid has focus. Every table column is copied into the grid row, and
        /// columns the grid lacks throw and are skipped. BILL_ID, PROJECT_ID and BILL_DIRECTION are
        /// written last, so they override those defaults.
        /// </summary>
        private void InitializeNewDataRow(Xceed.Grid.DataRow dataRow, String direction)
        {
            // NewRow makes a detached row that is never added to the table. It only carries
            // default values.
            DataRow newRow = this.DataTable.NewRow();
            BillManagerBase.InitializeNewRow(newRow, this.CurrentRow);

            foreach (DataColumn c in this.DataTable.Columns)
            {
                try
                {
                    dataRow.Cells[c.ColumnName].Value = newRow[c.ColumnName];
                }
                catch { }
            }

            // The ID is the fixed constant plus the next value of DataPool's bill sequence, so
            // each inserted row gets its own BILL_ID. After a save, buttonPayments_Click replaces
            // any ID listed in io.insertedNewIDs with its mapped value.
            dataRow.Cells["BILL_ID"].Value = (2147473647 + DataPool.Instance.CSeq_Bill_ID_Next());
            if (this.insertNewProjectID != null && !this.insertNewProjectID.Equals(DBNull.Value))
            {
                dataRow.Cells["PROJECT_ID"].Value = this.insertNewProjectID;
            }
            else
            {
                dataRow.Cells["PROJECT_ID"].Value = DBNull.Value;
            }
            // The direction makes the new row pass its own grid's RowFilter, for example
            // 'INCOMING' for a row added in the incoming grid.
            dataRow.Cells["BILL_DIRECTION"].Value = direction;
        }

        public void SetCurrencyDigits()
        {
            this.gridControlOutgoing.SetCurrencyDigits();
            this.gridControlIncoming.SetCurrencyDigits();
        }

        /// <summary>
        /// Prints the incoming grid first and then the outgoing one; PrintPreview uses the same
        /// order.
        /// </summary>
        public void Print()
        {
            this.gridControlIncoming.Print();
            this.gridControlOutgoing.Print();
        }

        public void PrintPreview()
        {
            this.gridControlIncoming.PrintPreview();
            this.gridControlOutgoing.PrintPreview();
        }

        private void buttonMoveBills_Click(object sender, EventArgs e)
        {
            if (MoveBills != null)
            {
                // The sender is this control, not the button, and fresh empty args are passed.
                MoveBills(this, new EventArgs());
            }
        }

        /// <summary>
        /// Double-click shortcuts. Left puts the splitter at MinSize, the smallest position. Middle
        /// puts it at half the panel height, so a 400 pixel panel gives 200. Right puts it at the
        /// panel bottom minus MinExtra, the largest position that still leaves MinExtra. Single
        /// clicks are left to normal dragging.
        /// </summary>
        private void splitter_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 2 && e.Button == MouseButtons.Left)
            {
                this.splitter.SplitPosition = this.splitter.MinSize;
            }
            else if (e.Clicks == 2 && e.Button == MouseButtons.Middle)
            {
                this.splitter.SplitPosition = this.panelGrid.ClientRectangle.Height / 2;
            }
            else if (e.Clicks == 2 && e.Button == MouseButtons.Right)
            {
                this.splitter.SplitPosition = this.panelGrid.ClientRectangle.Bottom - this.splitter.MinExtra;
            }
        }

        /// <summary>
        /// The argument is kept only when both grids are visible and both have rows. Otherwise the
        /// same extremes as the splitter double-clicks are used. MinSize applies when only incoming
        /// is visible or only incoming has rows. Bottom minus MinExtra applies when only outgoing
        /// is visible or has rows. Half the height applies when both are hidden or both are empty.
        /// DataSource is expected to be a DataView whenever it is not null.
        /// </summary>
        private void SetSplitPosition(int splitPosition)
        {
            if (this.gridControlOutgoing.Visible && this.gridControlIncoming.Visible)
            {
                if (this.gridControlOutgoing.DataSource == null || ((DataView)this.gridControlOutgoing.DataSource).Count == 0)
                {
                    if (this.gridControlIncoming.DataSource == null || ((DataView)this.gridControlIncoming.DataSource).Count == 0)
                    {
                        splitPosition = this.panelGrid.ClientRectangle.Height / 2;
                    }
                    else
                    {
                        splitPosition = this.splitter.MinSize;
                    }
                }
                else
                {
                    // Outgoing has rows here. For example, with 5 outgoing rows, 0 incoming rows
                    // and a 400 pixel panel, the result is 400 minus MinExtra.
                    if (((DataView)this.gridControlIncoming.DataSource).Count == 0)
                    {
                        splitPosition = this.panelGrid.ClientRectangle.Bottom - this.splitter.MinExtra;
                    }
                }
            }
            else
            {
                if (!this.gridControlOutgoing.Visible && !this.gridControlIncoming.Visible)
                {
                    splitPosition = this.panelGrid.ClientRectangle.Height / 2;
                }
                else if (!this.gridControlOutgoing.Visible)
                {
                    splitPosition = this.splitter.MinSize;
                }
                else
                {
                    splitPosition = this.panelGrid.ClientRectangle.Bottom - this.splitter.MinExtra;
                }
            }

            this.splitter.SplitPosition = splitPosition;
        }

        #region "Button"
            /// <summary>
            /// Forwarded from either grid by gridControls_AnyCellValueChanged, with that grid as
            /// the sender.
            /// </summary>
            public event EventHandler AnyCellValueChanged;
            [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public event EventHandler ButtonNewInvoiceClicked;
            [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public event EventHandler ButtonViewInvoiceClicked;
            [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public event EventHandler ButtonDeleteInvoiceClicked;
            [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public event EventHandler ButtonPaymentsClicked;
            /// <summary>
            /// Raised with the insertion row's data on a double-click of the outgoing insertion row
            /// selector. buttonNewInvoice_Click raises it with a null row when the stored row
            /// belongs to the outgoing grid.
            /// </summary>
            public event RowSelector_DoubleClickEventHandler Outgoing_InsertionRowSelector_DoubleClick;
            /// <summary>
            /// Forwards the double-click with the current row and the grid, so the handler can tell
            /// which direction the bill belongs to.
            /// </summary>
            private void gridControlOutgoing_RowSelector_DoubleClick(object sender, EventArgs e)
            {
                if (Outgoing_RowSelector_DoubleClick != null)
                {
                    Outgoing_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(this.gridControlOutgoing.CurrentDataRowCopy(), gridControlOutgoing));
                }
            }
            public event RowSelector_DoubleClickEventHandler Incoming_InsertionRowSelector_DoubleClick;
            private void gridControlIncoming_RowSelector_DoubleClick(object sender, EventArgs e)
            {
                if (Incoming_RowSelector_DoubleClick != null)
                {
                    Incoming_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(this.gridControlIncoming.CurrentDataRowCopy(), gridControlIncoming));
                }
            }
            /// <summary>
            /// The insertion row's DataRow is built only when someone is listening.
            /// </summary>
            private void gridControlOutgoing_InsertionRowSelector_DoubleClick(object sender, EventArgs e)
            {
                if (Outgoing_InsertionRowSelector_DoubleClick != null)
                {
                    DataRow dataRow = gridControlOutgoing.InsertionDataRow();
                    Outgoing_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(dataRow, gridControlOutgoing));
                }
            }
            private void gridControlIncoming_InsertionRowSelector_DoubleClick(object sender, EventArgs e)
            {
                if (Incoming_InsertionRowSelector_DoubleClick != null)
                {
                    DataRow dataRow = gridControlIncoming.InsertionDataRow();
                    Incoming_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(dataRow, gridControlIncoming));
                }
            }
            /// <summary>
            /// Also raised by buttonViewInvoice_Click. That button uses the outgoing event whenever
            /// it has handlers, even for a bill taken from the incoming grid, and uses the incoming
            /// event only otherwise.
            /// </summary>
            public event RowSelector_DoubleClickEventHandler Outgoing_RowSelector_DoubleClick;
            public event RowSelector_DoubleClickEventHandler Incoming_RowSelector_DoubleClick;
            /// <summary>
            /// Raised after the grid's current row changes, carrying the just-stored
            /// LastCurrentRow. It reuses the double-click argument type.
            /// </summary>
            public event RowSelector_DoubleClickEventHandler Outgoing_CurrentRowChanged;
            public event RowSelector_DoubleClickEventHandler Incoming_CurrentRowChanged;
            
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSBillsList));
            this.panelGrid = new System.Windows.Forms.Panel();
            this.gridControlIncoming = new Calmelix.Core.Controls.CSDataGrid();
            this.contextMenuStripBillList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newInvoiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewEditInvoiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteInvoiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewEditPaymentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter = new System.Windows.Forms.Splitter();
            this.gridControlOutgoing = new Calmelix.Core.Controls.CSDataGrid();
            this.panelControls = new System.Windows.Forms.Panel();
            this.buttonPayments = new System.Windows.Forms.Button();
            this.buttonDeleteInvoice = new System.Windows.Forms.Button();
            this.buttonViewInvoice = new System.Windows.Forms.Button();
            this.buttonNewInvoice = new System.Windows.Forms.Button();
            this.buttonDraw = new System.Windows.Forms.Button();
            this.buttonMoveBills = new System.Windows.Forms.Button();
            this.labelClientView = new System.Windows.Forms.Label();
            this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
            this.toolTipBillList = new System.Windows.Forms.ToolTip(this.components);
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).BeginInit();
            this.contextMenuStripBillList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).BeginInit();
            this.panelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGrid
            // 
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.panelGrid.Controls.Add(this.gridControlIncoming);
            this.panelGrid.Controls.Add(this.splitter);
            this.panelGrid.Controls.Add(this.gridControlOutgoing);
            this.panelGrid.Name = "panelGrid";
            // 
            // gridControlIncoming
            // 
            this.gridControlIncoming.AlwaysInvisible = false;
            this.gridControlIncoming.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridControlIncoming.ContextMenuStrip = this.contextMenuStripBillList;
            resources.ApplyResources(this.gridControlIncoming, "gridControlIncoming");
            this.gridControlIncoming.HasGroupByRow = true;
            this.gridControlIncoming.HasInsertionRow = true;
            this.gridControlIncoming.HasSumRow = true;
            this.gridControlIncoming.HasTitleRow = true;
            this.gridControlIncoming.HideSelection = false;
            this.gridControlIncoming.Name = "gridControlIncoming";
            this.gridControlIncoming.ReadOnly = false;
            this.gridControlIncoming.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlIncoming.RowSelectorPane.Font")));
            this.gridControlIncoming.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.Width")));
            this.gridControlIncoming.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlIncoming.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.gridControlIncoming.FirstVisibleColumn_Changed += new System.EventHandler(this.gridControlIncoming_FirstVisibleColumnChanged);
            this.gridControlIncoming.Leave += new System.EventHandler(this.gridControlIncoming_Leave);
            this.gridControlIncoming.RowSelector_DoubleClick += new System.EventHandler(this.gridControlIncoming_RowSelector_DoubleClick);
            this.gridControlIncoming.InsertionRowSelector_DoubleClick += new System.EventHandler(this.gridControlIncoming_InsertionRowSelector_DoubleClick);
            this.gridControlIncoming.ClientViewEdited += new System.EventHandler(this.gridControlIncoming_ClientViewEdited);
            this.gridControlIncoming.Enter += new System.EventHandler(this.gridControlIncoming_Enter);
            this.gridControlIncoming.CurrentRow_Changed += new System.EventHandler(this.gridControlIncoming_CurrentRowChanged);
            this.gridControlIncoming.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlIncoming_InitializingNewDataRow);
            this.gridControlIncoming.AnyCellValueChanged += new System.EventHandler(this.gridControls_AnyCellValueChanged);
            // 
            // contextMenuStripBillList
            // 
            this.contextMenuStripBillList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newInvoiceToolStripMenuItem,
            this.viewEditInvoiceToolStripMenuItem,
            this.deleteInvoiceToolStripMenuItem,
            this.viewEditPaymentsToolStripMenuItem});
            this.contextMenuStripBillList.Name = "contextMenuStripBillList";
            resources.ApplyResources(this.contextMenuStripBillList, "contextMenuStripBillList");
            this.contextMenuStripBillList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripBillList_Opening);
            // 
            // newInvoiceToolStripMenuItem
            // 
            this.newInvoiceToolStripMenuItem.Image = global::Calmelix.Modules.Bill.Properties.Resources.invoice16___ADD1;
            this.newInvoiceToolStripMenuItem.Name = "newInvoiceToolStripMenuItem";
            resources.ApplyResources(this.newInvoiceToolStripMenuItem, "newInvoiceToolStripMenuItem");
            this.newInvoiceToolStripMenuItem.Click += new System.EventHandler(this.buttonNewInvoice_Click);
            // 
            // viewEditInvoiceToolStripMenuItem
            // 
            this.viewEditInvoiceToolStripMenuItem.Image = global::Calmelix.Modules.Bill.Properties.Resources.invoice16;
            this.viewEditInvoiceToolStripMenuItem.Name = "viewEditInvoiceToolStripMenuItem";
            resources.ApplyResources(this.viewEditInvoiceToolStripMenuItem, "viewEditInvoiceToolStripMenuItem");
            this.viewEditInvoiceToolStripMenuItem.Click += new System.EventHandler(this.buttonViewInvoice_Click);
            // 
            // deleteInvoiceToolStripMenuItem
            // 
            this.deleteInvoiceToolStripMenuItem.Image = global::Calmelix.Modules.Bill.Properties.Resources.toolDelete;
            this.deleteInvoiceToolStripMenuItem.Name = "deleteInvoiceToolStripMenuItem";
            resources.ApplyResources(this.deleteInvoiceToolStripMenuItem, "deleteInvoiceToolStripMenuItem");
            this.deleteInvoiceToolStripMenuItem.Click += new System.EventHandler(this.OnDelete);
            // 
            // viewEditPaymentsToolStripMenuItem
            // 
            this.viewEditPaymentsToolStripMenuItem.Image = global::Calmelix.Modules.Bill.Properties.Resources.PR_32;
            this.viewEditPaymentsToolStripMenuItem.Name = "viewEditPaymentsToolStripMenuItem";
            resources.ApplyResources(this.viewEditPaymentsToolStripMenuItem, "viewEditPaymentsToolStripMenuItem");
            this.viewEditPaymentsToolStripMenuItem.Click += new System.EventHandler(this.buttonPayments_Click);
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.Color.Gold;
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            this.splitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
            // 
            // gridControlOutgoing
            // 
            this.gridControlOutgoing.AlwaysInvisible = false;
            this.gridControlOutgoing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridControlOutgoing.ContextMenuStrip = this.contextMenuStripBillList;
            resources.ApplyResources(this.gridControlOutgoing, "gridControlOutgoing");
            this.gridControlOutgoing.HasGroupByRow = true;
            this.gridControlOutgoing.HasInsertionRow = true;
            this.gridControlOutgoing.HasSumRow = true;
            this.gridControlOutgoing.HasTitleRow = true;
            this.gridControlOutgoing.HideSelection = false;
            this.gridControlOutgoing.Name = "gridControlOutgoing";
            this.gridControlOutgoing.ReadOnly = false;
            this.gridControlOutgoing.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Font")));
            this.gridControlOutgoing.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Width")));
            this.gridControlOutgoing.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlOutgoing.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.gridControlOutgoing.FirstVisibleColumn_Changed += new System.EventHandler(this.gridControlOutgoing_FirstVisibleColumnChanged);
            this.gridControlOutgoing.Leave += new System.EventHandler(this.gridControlOutgoing_Leave);
            this.gridControlOutgoing.GroupAdded += new Xceed.Grid.GroupAddedEventHandler(this.gridControlOutgoing_GroupAdded);
            this.gridControlOutgoing.RowSelector_DoubleClick += new System.EventHandler(this.gridControlOutgoing_RowSelector_DoubleClick);
            this.gridControlOutgoing.InsertionRowSelector_DoubleClick += new System.EventHandler(this.gridControlOutgoing_InsertionRowSelector_DoubleClick);
            this.gridControlOutgoing.ClientViewEdited += new System.EventHandler(this.gridControlOutgoing_ClientViewEdited);
            this.gridControlOutgoing.Enter += new System.EventHandler(this.gridControlOutgoing_Enter);
            this.gridControlOutgoing.CurrentRow_Changed += new System.EventHandler(this.gridControlOutgoing_CurrentRowChanged);
            this.gridControlOutgoing.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlOutgoing_InitializingNewDataRow);
            this.gridControlOutgoing.AnyCellValueChanged += new System.EventHandler(this.gridControls_AnyCellValueChanged);
            // 
            // panelControls
            // 
            resources.ApplyResources(this.panelControls, "panelControls");
            this.panelControls.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelControls.Controls.Add(this.buttonPayments);
            this.panelControls.Controls.Add(this.buttonDeleteInvoice);
            this.panelControls.Controls.Add(this.buttonViewInvoice);
            this.panelControls.Controls.Add(this.buttonNewInvoice);
            this.panelControls.Controls.Add(this.buttonDraw);
            this.panelControls.Controls.Add(this.buttonMoveBills);
            this.panelControls.Controls.Add(this.labelClientView);
            this.panelControls.Controls.Add(this.comboboxClientView);
            this.panelControls.Name = "panelControls";
            // 
            // buttonPayments
            // 
            resources.ApplyResources(this.buttonPayments, "buttonPayments");
            this.buttonPayments.Image = global::Calmelix.Modules.Bill.Properties.Resources.PR_32;
            this.buttonPayments.Name = "buttonPayments";
            this.buttonPayments.UseVisualStyleBackColor = true;
            this.buttonPayments.Click += new System.EventHandler(this.buttonPayments_Click);
            // 
            // buttonDeleteInvoice
            // 
            resources.ApplyResources(this.buttonDeleteInvoice, "buttonDeleteInvoice");
            this.buttonDeleteInvoice.Image = global::Calmelix.Modules.Bill.Properties.Resources.toolDelete;
            this.buttonDeleteInvoice.Name = "buttonDeleteInvoice";
            this.buttonDeleteInvoice.UseVisualStyleBackColor = true;
            this.buttonDeleteInvoice.Click += new System.EventHandler(this.buttonDeleteInvoice_Click);
            // 
            // buttonViewInvoice
            // 
            resources.ApplyResources(this.buttonViewInvoice, "buttonViewInvoice");
            this.buttonViewInvoice.Image = global::Calmelix.Modules.Bill.Properties.Resources.invoice16;
            this.buttonViewInvoice.Name = "buttonViewInvoice";
            this.buttonViewInvoice.UseVisualStyleBackColor = true;
            this.buttonViewInvoice.Click += new System.EventHandler(this.buttonViewInvoice_Click);
            // 
            // buttonNewInvoice
            // 
            resources.ApplyResources(this.buttonNewInvoice, "buttonNewInvoice");
            this.buttonNewInvoice.Image = global::Calmelix.Modules.Bill.Properties.Resources.invoice16___ADD1;
            this.buttonNewInvoice.Name = "buttonNewInvoice";
            this.buttonNewInvoice.UseVisualStyleBackColor = true;
            this.buttonNewInvoice.Click += new System.EventHandler(this.buttonNewInvoice_Click);
            // 
            // buttonDraw
            // 
            resources.ApplyResources(this.buttonDraw, "buttonDraw");
            this.buttonDraw.Name = "buttonDraw";
            this.buttonDraw.UseVisualStyleBackColor = true;
            this.buttonDraw.Click += new System.EventHandler(this.buttonDraw_Click);
            // 
            // buttonMoveBills
            // 
            resources.ApplyResources(this.buttonMoveBills, "buttonMoveBills");
            this.buttonMoveBills.Name = "buttonMoveBills";
            this.buttonMoveBills.Click += new System.EventHandler(this.buttonMoveBills_Click);
            // 
            // labelClientView
            // 
            resources.ApplyResources(this.labelClientView, "labelClientView");
            this.labelClientView.Name = "labelClientView";
            // 
            // comboboxClientView
            // 
            resources.ApplyResources(this.comboboxClientView, "comboboxClientView");
            this.comboboxClientView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxClientView.Name = "comboboxClientView";
            this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
            // 
            // toolTipBillList
            // 
            this.toolTipBillList.IsBalloon = true;
            // 
            // CSBillsList
            // 
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelGrid);
            this.Name = "CSBillsList";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.CSBillsList_Load);
            this.Resize += new System.EventHandler(this.CSBillsList_Resize);
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).EndInit();
            this.contextMenuStripBillList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).EndInit();
            this.panelControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Splitter splitter;
        private Panel panelGrid;
        private Panel panelControls;
        private CSGridComboBox comboboxClientView;
        private Label labelClientView;
        private CSDataGrid gridControlOutgoing;
        public Button buttonDraw;
        private ToolTip toolTipBillList;
        public Button buttonViewInvoice;
        public Button buttonNewInvoice;
        private ContextMenuStrip contextMenuStripBillList;
        private ToolStripMenuItem newInvoiceToolStripMenuItem;
        private ToolStripMenuItem viewEditInvoiceToolStripMenuItem;
        private ToolStripMenuItem deleteInvoiceToolStripMenuItem;
        private ToolStripMenuItem viewEditPaymentsToolStripMenuItem;
        private CSDataGrid gridControlIncoming;

        private void gridControlIncoming_DataRowsChanged(object sender, EventArgs e)
        {
        }

        private void CSBillsList_Load(object sender, EventArgs e)
        {
        }

        private void gridControlOutgoing_GroupAdded(object sender, Xceed.Grid.GroupAddedEventArgs e)
        {
        }

        /// <summary>
        /// Overwrites both stored values from the incoming grid. Enter, Leave and current-row
        /// changes call it, so the stored row follows the grid last touched and outlasts focus
        /// moving to a button.
        /// </summary>
        private void SetLastCurrentRowsIncoming()
        {
            this.lastCurrentGridRow = this.gridControlIncoming.CurrentRow;
            this.lastCurrentRow = this.gridControlIncoming.CurrentDataRowCopy();
        }

        private void SetLastCurrentRowsOutgoing()
        {
            this.lastCurrentGridRow = this.gridControlOutgoing.CurrentRow;
            this.lastCurrentRow = this.gridControlOutgoing.CurrentDataRowCopy();
        }

        private void gridControlIncoming_Enter(object sender, EventArgs e)
        {
            SetLastCurrentRowsIncoming();
        }

        private void gridControlOutgoing_Enter(object sender, EventArgs e)
        {
            SetLastCurrentRowsOutgoing();
        }

        /// <summary>
        /// Storing on Leave as well picks up a row change made just before focus moved to a toolbar
        /// button.
        /// </summary>
        private void gridControlOutgoing_Leave(object sender, EventArgs e)
        {
            SetLastCurrentRowsOutgoing();
        }

        private void gridControlIncoming_Leave(object sender, EventArgs e)
        {
            SetLastCurrentRowsIncoming();
        }


        /// <summary>
        /// The row is stored before the event is raised, so LastCurrentRow in the args is this
        /// grid's row. Exceptions from handlers are swallowed.
        /// </summary>
        private void gridControlOutgoing_CurrentRowChanged(object sender, EventArgs e)
        {
            try
            {
                SetLastCurrentRowsOutgoing();

                if (Outgoing_CurrentRowChanged != null)
                {
                    Outgoing_CurrentRowChanged(this, new RowSelector_DoubleClickEventArgs(this.LastCurrentRow, gridControlOutgoing));
                }
            }
            catch { }
        }

        private void gridControlIncoming_CurrentRowChanged(object sender, EventArgs e)
        {
            try
            {
                SetLastCurrentRowsIncoming();
                if (this.Incoming_CurrentRowChanged != null)
                {
                    this.Incoming_CurrentRowChanged(this, new RowSelector_DoubleClickEventArgs(this.LastCurrentRow, gridControlIncoming));
                }
            }
            catch { }
        }

        #region Button Events

        /// <summary>
        /// Saves the tab's current filter as a temporary filter through the data layer and uses the
        /// returned ID as FilterId. It then shows the named system chart for that filter. Errors
        /// are logged.
        /// </summary>
        private void buttonDraw_Click(object sender, EventArgs e)
        {
            try
            {
                Filter filter = this.parentTabBase.GetCurrentFilter();
                filter.FilterId = Convert.ToInt32(DataLayer.Instance.F_INSERT_TEMPORARY_FILTER(filter.FilterType, filter.ToString()));

                ChartManager2.DisplaySystemChart("Filter Rolled+Changes",
                    filter.FilterId,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null);
            }
            catch (Exception ex) { Core.Log.Instance.HandleException(ex); }
        }

        /// <summary>
        /// Without a host handler, uses the focused row, or else the stored row. A missing row, or
        /// one whose BILL_ID is DBNull such as an empty insertion row, only shows a prompt.
        /// </summary>
        private void buttonViewInvoice_Click(object sender, EventArgs e)
        {
            if (this.ButtonViewInvoiceClicked != null)
            {
                this.ButtonViewInvoiceClicked(sender, e);
                return;
            }

            DataRow drOut = this.CurrentRow;
            if (drOut == null) drOut = LastCurrentRow;
            if (drOut == null || drOut["BILL_ID"].Equals(DBNull.Value))
            {
                Log.Instance.NotifyUser("Click on the invoice you would like to open in Invoice View, then click this button.");
            }
            else
            {
                if (Outgoing_RowSelector_DoubleClick != null)
                {
                    Outgoing_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(drOut, gridControlOutgoing));
                }
                else if (Incoming_RowSelector_DoubleClick != null)
                {
                    Incoming_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(drOut, gridControlIncoming));
                }
            }

            // Runs even after the prompt, resetting the split from what the grids now contain.
            SetSplitPosition(panelGrid.ClientRectangle.Height / 2);
        }

        public Button buttonDeleteInvoice;

        private void buttonDeleteInvoice_Click(object sender, EventArgs e)
        {
            if (this.ButtonDeleteInvoiceClicked != null)
            {
                this.ButtonDeleteInvoiceClicked(sender, e);
                return;
            }
            // The button has focus, so the stored grid row is made current and its grid focused
            // first. This lets OnDelete, which checks Focused, act on that row.
            this.CurrentGridRow = this.LastCurrentGridRow;
            this.OnDelete(sender, e);
           
        }

        public Button buttonPayments;

        /// <summary>
        /// Without a host handler, saves pending edits to the chosen bill and opens the payments
        /// dialog for it. If the dialog saved anything, it may reload the bill from the tab.
        /// </summary>
        private void buttonPayments_Click(object sender, EventArgs e)
        {
            if (this.ButtonPaymentsClicked != null)
            {
                this.ButtonPaymentsClicked(sender, e);
                return;
            }

            try
            {
                // Edits are committed first, so that the change check below sees them.
                this.FinishEditing();

                DataRow drOut = this.CurrentRow;
                if (drOut == null) drOut = LastCurrentRow;
                if (drOut == null || drOut["BILL_ID"].Equals(DBNull.Value))
                {
                    Log.Instance.NotifyUser("Click on the invoice you would like to open payments for, then click this button.");
                }
                else
                {
                    // Asks to save when exactly one row has this ID and that row is changed. If
                    // the ID matches no row or several rows, it asks when anything in the table
                    // changed. For example, with bill 42 unchanged and another bill edited, there
                    // is no prompt.
                    DataRow[] modified = this.DataTable.Select("BILL_ID = " + drOut["BILL_ID"].ToString());
                    if (modified.Length == 1 && DataLayer.GetDataRowState(modified[0]) != DataRowState.Unchanged
                        || modified.Length != 1 && DataLayer.IsDataTableChanged(this.DataTable))
                    {
                        // DgrSave is stored on the tab, so once it is OK the prompt is skipped on
                        // later calls. A prompt answer of Ignore ends the method without saving.
                        if (this.parentTabBase.DgrSave != DialogResult.OK)
                        {
                            if ((this.parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Payments' form. Continue?", "Save, don't ask", "Save", "Cancel")) == DialogResult.Ignore)
                                return;
                        }
                    }
                    // autoRequery is off only during SaveMasterRow, and the finally block restores
                    // it even when the save throws.
                    bool old = this.parentTabBase.io.autoRequery;
                    try
                    {
                        this.parentTabBase.io.autoRequery = false;
                        this.parentTabBase.SaveMasterRow(drOut);
                    }
                    finally
                    {
                        this.parentTabBase.io.autoRequery = old;
                    }
                    // An ID that io reports as newly inserted is replaced in drOut by its mapped
                    // value, and MAIN_BILL_ID is set to match, so the dialog gets the mapped ID.
                    if (this.parentTabBase.io.insertedNewIDs.Contains(drOut["BILL_ID"]))
                    {
                        drOut["BILL_ID"] = this.parentTabBase.io.insertedNewIDs[drOut["BILL_ID"]];
                        drOut["MAIN_BILL_ID"] = drOut["BILL_ID"];
                    }
                    // The dialog opens only if the table still has rows and io reports that the
                    // save succeeded.
                    if (this.DataTable.Rows.Count > 0 && this.parentTabBase.io.saveSuccess)
                    {
                        BillPayment dlgBill = null;
                        try
                        {
                            // Creates the payments form by type and assembly name. If that fails,
                            // the user sees a notice and the method ends.
                            dlgBill = (BillPayment)Core.MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillPayment", "Calmelix.Modules.Bill", false, true, null);
                        }
                        catch { Log.Instance.NotifyUser("Bill-00324461", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
                        dlgBill.BillRow = drOut;
                        this.parentTabBase.ShowDialog(dlgBill, true);

                        if (dlgBill.HasBeenSaved)
                        {
                            // DgrReload is stored on the tab like DgrSave. The question is asked
                            // only while neither OK nor Cancel is stored, and OK or Abort then
                            // reloads the bill row.
                            if (this.parentTabBase.DgrReload != DialogResult.OK && this.parentTabBase.DgrReload != DialogResult.Cancel)
                            {
                                this.parentTabBase.DgrReload = Log.Instance.NotifyUser("Would you like reload data to reflect modifications that have been made to payments? \r\nNote: if the modified invoice does not satisfy current filter criteria, it will not show up after refresh.", "Reload, don't ask", "Reload", "Cancel", "Cancel, don't ask");
                            }
                            if (this.parentTabBase.DgrReload == DialogResult.OK || this.parentTabBase.DgrReload == DialogResult.Abort)
                            {
                                this.parentTabBase.LoadMasterRow(drOut);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { Core.Log.Instance.HandleException(ex); }
        }

        /// <summary>
        /// Without a host handler, the new invoice goes to the grid the stored row came from. If no
        /// row is stored, the incoming grid is used. The event carries a null row, unlike a
        /// selector double-click, which passes the insertion row's data.
        /// </summary>
        private void buttonNewInvoice_Click(object sender, EventArgs e)
        {
            if (this.ButtonNewInvoiceClicked != null)
            {
                this.ButtonNewInvoiceClicked(sender, e);
                return;
            }
            try
            {
                Xceed.Grid.Row lastRow = LastCurrentGridRow;
                if (lastRow == null || lastRow.ParentGrid == gridControlIncoming)
                {
                    if (this.Incoming_InsertionRowSelector_DoubleClick != null)
                    {
                        this.Incoming_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(null, gridControlIncoming));
                    }
                }
                else
                {
                    if (this.Outgoing_InsertionRowSelector_DoubleClick != null)
                    {
                        this.Outgoing_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(null, gridControlOutgoing));
                    }
                }
                SetSplitPosition(panelGrid.ClientRectangle.Height / 2);
            }
            catch (Exception ex) { Calmelix.Core.Log.Instance.HandleException(ex); }
        }

        #endregion

        /// <summary>
        /// Reapplies the edited client view to the outgoing grid. This is skipped while either grid
        /// is initializing, so setup does not trigger it.
        /// </summary>
        private void gridControlIncoming_ClientViewEdited(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.gridControlIncoming.Initializing && !this.gridControlOutgoing.Initializing)
                {
                    this.gridControlOutgoing.ApplyClientView();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Scrolls the outgoing grid so the same field is first visible, but only if that column is
        /// visible there. Any exception from the column lookups is ignored.
        /// </summary>
        private void gridControlIncoming_FirstVisibleColumnChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.gridControlIncoming.Initializing && !this.gridControlOutgoing.Initializing
                  && this.gridControlOutgoing.Columns != null && this.gridControlOutgoing.Columns.Count != 0 && this.gridControlIncoming.FirstVisibleColumn != null 
                  && this.gridControlIncoming.FirstVisibleColumn.FieldName != null && this.gridControlOutgoing.Columns[this.gridControlIncoming.FirstVisibleColumn.FieldName].Visible)
                {
                    this.gridControlOutgoing.FirstVisibleColumn = this.gridControlOutgoing.Columns[this.gridControlIncoming.FirstVisibleColumn.FieldName];
                }
            }
            catch (Exception) { }
        }

        private void gridControlOutgoing_FirstVisibleColumnChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.gridControlIncoming.Initializing && !this.gridControlOutgoing.Initializing
                  && this.gridControlIncoming.Columns != null && this.gridControlIncoming.Columns.Count != 0 && this.gridControlOutgoing.FirstVisibleColumn != null
                  && this.gridControlOutgoing.FirstVisibleColumn.FieldName != null && this.gridControlIncoming.Columns[this.gridControlOutgoing.FirstVisibleColumn.FieldName].Visible)
                {
                    this.gridControlIncoming.FirstVisibleColumn = this.gridControlIncoming.Columns[this.gridControlOutgoing.FirstVisibleColumn.FieldName];
                }
            }
            catch (Exception) { }
        }

        private void gridControlOutgoing_ClientViewEdited(object sender, System.EventArgs e)
        {
            try
            {
                if (!this.gridControlIncoming.Initializing && !this.gridControlOutgoing.Initializing)
                {
                    this.gridControlIncoming.ApplyClientView();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Both grids share this menu. The grid under the mouse is taken from screen coordinates,
        /// and outgoing is used when the pointer is not over incoming. That grid is focused, so
        /// OnDelete sees it as Focused, and the row under the pointer is selected. If no row is
        /// current, the menu is cancelled. Bubble help is turned off meanwhile and restored to its
        /// earlier state in finally.
        /// </summary>
        private void contextMenuStripBillList_Opening(object sender, CancelEventArgs e)
        {
            bool focusResetNeeded = Calmelix.Core.BubbleHelp.Enabled;
            try
            {
                CSDataGrid grid;
                Point point = Control.MousePosition;

                if (this.gridControlIncoming.RectangleToScreen(this.gridControlIncoming.ClientRectangle).Contains(point))
                {
                    grid = this.gridControlIncoming;
                }
                else
                {
                    grid = this.gridControlOutgoing;
                }

                grid.Focus();
                Calmelix.Core.BubbleHelp.Enabled = false;
                grid.SelectRowAtScreenPosition(point);
                if (grid.CurrentRow == null)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex) { Calmelix.Core.Log.Instance.HandleException(ex); }
            finally
            {
                Calmelix.Core.BubbleHelp.Enabled = focusResetNeeded;
            }
        }

        private void gridControls_AnyCellValueChanged(object sender, EventArgs e)
        {
            if (this.AnyCellValueChanged != null)
            {
                this.AnyCellValueChanged(sender, e);
            }
        }

        /// <summary>
        /// This runs on every resize. With both grids visible and filled, the split goes back to
        /// half the panel height, which discards a manual drag.
        /// </summary>
        private void CSBillsList_Resize(object sender, EventArgs e)
        {
            SetSplitPosition(panelGrid.ClientRectangle.Height/2);
        }

    }
}
