/*
 * Shows and edits the items of one invoice in a grid over a shared item table that can hold the
 * items of many invoices. Setting BillRow makes a private data set when no table was given, reads
 * a stored invoice's items from the database the first time the table has none of them, and then
 * filters the grid down to that invoice's BILL_ID. New items get negative ids from one counter,
 * whether they come from AddItems or from the grid's insertion row. Picking a catalogue item fills
 * the empty name, price and tax cells of its row. Requery drops the invoice's rows and reloads
 * them by setting BillRow again, and GetItemAmounts sums the current rows for the caller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using DataRow = System.Data.DataRow;

namespace Calmelix.Modules.Bill.Controls
{
    /// <summary>
    /// The items of one invoice (BillRow) in a grid. The items table ("invoice items", ClientView
    /// BILL_ITEMS) may hold the items of several invoices; the grid shows those of BillRow, and an
    /// invoice's items are read from the database (ClientInfo BILL_ITEMS) the first time it is shown.
    /// </summary>
    public class CSBillItemList : System.Windows.Forms.UserControl, CSIListControl
    {
        public TabBase parentTabBase;
        private Calmelix.Core.Controls.CSDataGrid gridControlItems;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.Label labelClientView;
        private Calmelix.Core.Controls.CSGridComboBox comboboxClientView;
        private System.Windows.Forms.Button buttonAddItems;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The invoice being shown; while it is null the grid shows no rows and the item methods
        /// return empty or do nothing.
        /// </summary>
        private DataRow billRow;
        /// <summary>
        /// Either the "invoice items" table of a caller's data set or one made by OwnTable; it may
        /// hold several invoices, so every query and view filters on BILL_ID.
        /// </summary>
        private DataTable table;
        /// <summary>
        /// Counts down from zero, so new items get -1, -2, and so on; it is never reset, so
        /// temporary ids given by this control never repeat.
        /// </summary>
        private int newItemId = 0;

        public CSBillItemList()
        {
            try
            {
                InitializeComponent();

                gridControlItems.TitleRow.Text = "Items";
                // The view list is filled only when ClientViews.Instance exists; otherwise the
                // combo stays empty and SelectedClinetView selects nothing.
                if (ClientViews.Instance != null)
                {
                    foreach (ClientView cv in ClientViews.Instance.GetClientViews(ClientViewType.BillItem))
                    {
                        comboboxClientView.Items.Add(cv.TranslatedName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported only when the main form exists; otherwise they are swallowed
                // and the control stays as far as it was built.
                if (MainForm.Instance != null)
                    Log.Instance.HandleException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region data

        /// <summary>
        /// The invoice whose items are shown; its items are loaded when the table has none of them
        /// yet and the invoice is stored already.
        /// </summary>
        public DataRow BillRow
        {
            get { return billRow; }
            set
            {
                billRow = value;
                // A non-null invoice with no table yet gets a private data set so its items can be
                // loaded; with a null invoice the table stays null and the setter stops below.
                if (table == null && value != null)
                {
                    DataTable = OwnTable();
                }
                if (table == null)
                    return;
                // Loads only for invoices already stored, that is not Added, Detached or Deleted,
                // with no rows in the table yet; deleted rows count too, so an invoice whose items
                // were all deleted but not saved is not reloaded and the deletions are kept.
                if (billRow != null && billRow.RowState != DataRowState.Added
                    && billRow.RowState != DataRowState.Detached && billRow.RowState != DataRowState.Deleted
                    && ItemRows(DataViewRowState.CurrentRows | DataViewRowState.Deleted).Length == 0)
                {
                    LoadItems();
                }
                // Runs even when nothing was loaded, because the grid must switch its filter to
                // the new invoice.
                ShowBillItems();
            }
        }

        public object BillID
        {
            get { return billRow == null ? DBNull.Value : billRow["BILL_ID"]; }
        }

        public object CompanyID
        {
            get { return billRow == null ? DBNull.Value : billRow["COMPANY_ID"]; }
        }

        public object ProjectID
        {
            get { return billRow == null ? DBNull.Value : billRow["PROJECT_ID"]; }
        }

        public DataTable DataTable
        {
            get { return table; }
            set
            {
                table = value;
                // Rebinds the grid to the new table, or clears it when the value is null.
                ShowBillItems();
            }
        }

        public DataSet DataSet
        {
            get
            {
                // Making the private table on first use means this getter never returns null.
                if (table == null)
                    DataTable = OwnTable();
                return table.DataSet;
            }
            set
            {
                // Only the table named "invoice items" is taken; a data set without it leaves the
                // control with no table and an empty grid.
                DataTable = value == null ? null : value.Tables["invoice items"];
            }
        }

        /// <summary>
        /// Used alone (BillItems2) the list keeps the items in a data set of its own.
        /// </summary>
        private DataTable OwnTable()
        {
            DataSet ds = new DataSet();
            // The table must sit in a data set because the DataSet getter returns table.DataSet;
            // sorting by BILL_ITEM_ID matches the order ItemRows and the grid view use.
            DataTable t = ClientViews.Instance.ClientViewCollection["BILL_ITEMS", "CORE"].GenerateDataTableSchema("invoice items");
            t.DefaultView.Sort = "BILL_ITEM_ID";
            ds.Tables.Add(t);
            return t;
        }

        private void LoadItems()
        {
            // Clone copies only the schema, so the query fills a separate table whose rows are
            // then copied into the shared one.
            DataTable loaded = table.Clone();
            // The view parameter limits the BILL_ITEMS query to this invoice's BILL_ID.
            DataLayer.Instance.SetViewParam("VP_SEC_BILL_ITEMS", "BILL_ID", billRow["BILL_ID"]);
            DataLayer.Instance.GetSQLResult(ClientInfos.Instance.ClientInfoCollection["BILL_ITEMS"], loaded);
            BeginInit();
            try
            {
                foreach (DataRow r in loaded.Rows)
                {
                    // AcceptChanges right after Add marks each loaded row Unchanged, so a save
                    // does not write it back as a new item.
                    table.Rows.Add(r.ItemArray).AcceptChanges();
                }
            }
            finally
            {
                EndInit();
            }
        }

        private void ShowBillItems()
        {
            if (table == null)
            {
                gridControlItems.DataTable = null;
                return;
            }
            // "1 = 0" matches no row, so without an invoice the grid is empty; the id is formatted
            // with the invariant culture, so 12 always gives "BILL_ID = 12".
            string filter = billRow == null ? "1 = 0" : "BILL_ID = " + Convert.ToString(billRow["BILL_ID"], System.Globalization.CultureInfo.InvariantCulture);
            // A new view is built only when the grid has none or shows another table; otherwise
            // just the filter changes, and only when it differs.
            if (gridControlItems.DataView == null || gridControlItems.DataView.Table != table)
            {
                // CurrentRows leaves deleted items out of the grid.
                gridControlItems.DataView = new DataView(table, filter, "BILL_ITEM_ID", DataViewRowState.CurrentRows);
            }
            else if (gridControlItems.DataView.RowFilter != filter)
            {
                gridControlItems.DataView.RowFilter = filter;
            }
        }

        /// <summary>
        /// The rows of the current invoice in the given row states.
        /// </summary>
        public DataRow[] ItemRows(DataViewRowState states)
        {
            if (table == null || billRow == null)
                return new DataRow[0];
            // Sorted by BILL_ITEM_ID; when states includes Deleted, deleted rows are returned as
            // well.
            return table.Select("BILL_ID = " + Convert.ToString(BillID, System.Globalization.CultureInfo.InvariantCulture), "BILL_ITEM_ID", states);
        }

        public DataRow[] ItemRows(DataRowState states)
        {
            if (table == null || billRow == null)
                return new DataRow[0];
            // Same invoice filter and order, but the states are DataRowState values selected
            // through DataLayer.SelectDataRows.
            return DataLayer.SelectDataRows(table, "BILL_ID = " + Convert.ToString(BillID, System.Globalization.CultureInfo.InvariantCulture), "BILL_ITEM_ID", states);
        }

        /// <summary>
        /// Adds the rows of items (columns named like the item columns) to the current invoice.
        /// </summary>
        public void AddItems(DataTable items)
        {
            // Without an invoice the given items are dropped without notice.
            if (billRow == null)
                return;
            foreach (DataRow item in items.Rows)
            {
                DataRow r = table.NewRow();
                // Only columns present in both tables are copied; other columns of items are
                // ignored and the rest of the new row keeps its defaults.
                foreach (DataColumn c in items.Columns)
                {
                    if (table.Columns.Contains(c.ColumnName))
                        r[c.ColumnName] = item[c];
                }
                // Runs after copying, so the new id and invoice replace any copied BILL_ITEM_ID or
                // BILL_ID, while a copied PROJECT_ID is kept.
                InitializeItem(r);
                table.Rows.Add(r);
            }
        }

        /// <summary>
        /// A new item belongs to the current invoice and its folder, and gets a temporary
        /// (negative) id until it is saved.
        /// </summary>
        private void InitializeItem(DataRow r)
        {
            // Pre-decrement: the first new item gets -1 and the next -2.
            r["BILL_ITEM_ID"] = --newItemId;
            r["BILL_ID"] = billRow["BILL_ID"];
            // The invoice's project is only a default for items that bring none.
            if (r["PROJECT_ID"].Equals(DBNull.Value))
                r["PROJECT_ID"] = billRow["PROJECT_ID"];
        }

        public void Requery()
        {
            if (table == null || billRow == null)
                return;
            BeginInit();
            try
            {
                // Deleted rows are included so that their deletion is undone as well.
                foreach (DataRow r in ItemRows(DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // RejectChanges detaches an added row and restores the stored values of
                    // others; the remaining rows are removed, so the invoice has no rows left in
                    // the table.
                    r.RejectChanges();
                    if (r.RowState != DataRowState.Detached)
                        table.Rows.Remove(r);
                }
            }
            finally
            {
                EndInit();
            }
            // With no rows left, the BillRow setter reads a stored invoice's items from the
            // database again and refreshes the filter.
            BillRow = billRow;
        }

        public void DataSet_AcceptChanges()
        {
            // Accepts only this invoice's added, deleted and changed rows, leaving other invoices'
            // pending changes in the shared table; without an invoice nothing is selected.
            foreach (DataRow r in ItemRows(DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent))
            {
                r.AcceptChanges();
            }
        }

        /// <summary>
        /// The sums of the current invoice's items: net = units x net unit price, tax by each item's
        /// tax percent, gross = net + tax, and the tax percent they make together. False (and the
        /// texts left alone) when the invoice has no items.
        /// </summary>
        public bool GetItemAmounts(ref string netSum, ref string taxSum, ref string grossSum, ref string taxPercent)
        {
            // Only current rows are summed; deleted items count for nothing.
            DataRow[] rows = ItemRows(DataViewRowState.CurrentRows);
            if (rows.Length == 0)
                return false;
            decimal net = 0;
            decimal tax = 0;
            foreach (DataRow r in rows)
            {
                // Empty cells count as zero. For example, 2 units at 150 with 27 percent give a
                // net of 300 and a tax of 81.
                decimal itemNet = ToDecimal(r["UNITS"]) * ToDecimal(r["NET_UNIT_PRICE"]);
                net += itemNet;
                tax += itemNet * ToDecimal(r["TAX_PERCENT"]) / 100;
            }
            // The sums are turned into text with the current culture, unlike the ids in the
            // filters.
            netSum = Convert.ToString(net);
            taxSum = Convert.ToString(tax);
            grossSum = Convert.ToString(net + tax);
            // Tax times 100 over net, rounded to 4 places: 81 on 300 gives 27. A net of zero gives
            // "0" so nothing is divided by zero.
            taxPercent = net == 0 ? "0" : Convert.ToString(Math.Round(tax * 100 / net, 4));
            return true;
        }

        private static decimal ToDecimal(object value)
        {
            return value == null || value.Equals(DBNull.Value) ? 0 : Convert.ToDecimal(value);
        }

        #endregion

        #region user interface

        public bool ReadOnly
        {
            get { return gridControlItems.ReadOnly; }
            set { gridControlItems.ReadOnly = value; }
        }

        public bool ButtonAddItemsVisible
        {
            get { return buttonAddItems.Visible; }
            set { buttonAddItems.Visible = value; }
        }

        public Size PanelControlsSize
        {
            get { return panelControls.Size; }
            set { panelControls.Size = value; }
        }

        public bool PanelControlsVisible
        {
            get { return panelControls.Visible; }
            set { panelControls.Visible = value; }
        }

        public bool RowSelectorsVisible
        {
            get { return gridControlItems.RowSelectorPane.Visible; }
            set { gridControlItems.RowSelectorPane.Visible = value; }
        }

        public string SelectedClinetView
        {
            get
            {
                return comboboxClientView.SelectedItem == null ? null : comboboxClientView.SelectedItem.ToString();
            }
            set
            {
                // Whenever nothing ends up selected and the list has entries, the first view is
                // chosen.
                if (value != null)
                    comboboxClientView.SelectedItem = value;
                if (comboboxClientView.SelectedIndex == -1 && comboboxClientView.Items.Count > 0)
                    comboboxClientView.SelectedIndex = 0;
            }
        }

        private void comboboxClientView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboboxClientView.SelectedItem != null)
            {
                // The combo holds translated names, and the same name picks the BillItem view
                // whose columns the grid then shows.
                gridControlItems.ClientView = ClientViews.Instance.ClientViewCollection[comboboxClientView.SelectedItem.ToString(), ClientViewType.BillItem];
            }
        }

        private void gridControlItems_OnInitialize(object sender, EventArgs e)
        {
            // Lookup lists for the item and project columns are bound when the grid initializes;
            // projects are limited to the three kinds listed.
            gridControlItems.BindComboDatasource("ITEM_ID", DataPool.Instance.Items, "ITEM_NAME", "ITEM_ID", string.Empty, true);
            gridControlItems.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
        }

        private void gridControlItems_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
            // Insertion-row items get a temporary id, this invoice and one unit; unlike
            // InitializeItem, the project is always the invoice's. Without an invoice nothing is
            // filled.
            if (billRow != null)
            {
                e.DataRow.Cells["BILL_ITEM_ID"].Value = --newItemId;
                e.DataRow.Cells["BILL_ID"].Value = billRow["BILL_ID"];
                e.DataRow.Cells["PROJECT_ID"].Value = billRow["PROJECT_ID"];
                e.DataRow.Cells["UNITS"].Value = 1;
            }
        }

        /// <summary>
        /// A catalogue item chosen in a new or changed row brings its name, price and tax percent
        /// where the row has none.
        /// </summary>
        private void gridControlItems_AnyCellValueChanged(object sender, EventArgs e)
        {
            Xceed.Grid.Cell cell = sender as Xceed.Grid.Cell;
            // Only a non-empty ITEM_ID cell starts the lookup.
            if (cell == null || cell.FieldName != "ITEM_ID" || cell.Value == null || cell.Value.Equals(DBNull.Value))
                return;
            // The item is looked up in the catalogue's first table; an unknown id changes nothing.
            DataRow[] catalog = DataPool.Instance.Items.Tables[0].Select("ITEM_ID = " + Convert.ToString(cell.Value, System.Globalization.CultureInfo.InvariantCulture));
            if (catalog.Length == 0)
                return;
            Xceed.Grid.CellRow row = (Xceed.Grid.CellRow)cell.ParentRow;
            // Values already entered are kept; only empty cells take the catalogue's values.
            SetIfEmpty(row, "ITEM_RENAME", catalog[0]["ITEM_NAME"]);
            SetIfEmpty(row, "NET_UNIT_PRICE", catalog[0]["DEFAULT_NET_UNIT_PRICE"]);
            SetIfEmpty(row, "TAX_PERCENT", catalog[0]["DEFAULT_TAX_PERCENT"]);
        }

        private static void SetIfEmpty(Xceed.Grid.CellRow row, string fieldName, object value)
        {
            Xceed.Grid.Cell c = row.Cells[fieldName];
            // Null, DBNull and an empty string all count as empty.
            if (c != null && (c.Value == null || c.Value.Equals(DBNull.Value) || c.Value.ToString() == string.Empty))
                c.Value = value;
        }

        public void BeginInit()
        {
            gridControlItems.BeginInit();
        }

        public void EndInit()
        {
            gridControlItems.EndInit();
        }

        public void FinishEditing()
        {
            gridControlItems.FinishEditing();
        }

        public void OnDelete(object sender, EventArgs e)
        {
            // Deletes only while the grid has focus, so this handler removes an item only while
            // the user is working in the grid.
            if (gridControlItems.Focused)
                gridControlItems.OnDelete();
        }

        public void GetScreenCoordinateOf(string pointName)
        {
            pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
            // Only the view combo is handled here; every other point name goes to the grid.
            switch (pointName)
            {
                case "comboboxClientView":
                    BubbleHelp.AddPoint(MainForm.CenterOf(comboboxClientView));
                    break;
                default:
                    gridControlItems.GetScreenCoordinateOf(pointName);
                    break;
            }
        }

        public void SetCurrencyDigits()
        {
            gridControlItems.SetCurrencyDigits();
        }

        public void Print()
        {
            gridControlItems.Print();
        }

        public void PrintPreview()
        {
            gridControlItems.PrintPreview();
        }

        public void Export2Excel(string filterName)
        {
            // The file name is the translated "Items" text, the filter name, the date as yyyyMMdd
            // and the time as HHmmss, joined by underscores.
            gridControlItems.ExportCSV(Log.Instance.GetClientMessage("Items") + "_" + filterName + "_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss"));
        }

        public DataRow CurrentRow
        {
            // Null when the grid has no current cell.
            get { return gridControlItems.CurrentCell != null ? gridControlItems.CurrentDataRowCopy() : null; }
        }

        public void MoveToIDobj(object IDobj)
        {
            // Items are found by BILL_ITEM_ID.
            gridControlItems.MoveToIDobj(IDobj, "BILL_ITEM_ID");
        }

        public Xceed.Grid.Row CurrentGridRow
        {
            get { return gridControlItems.CurrentRow; }
            set { gridControlItems.CurrentRow = value; }
        }

        public Xceed.Grid.Row LastCurrentGridRow
        {
            get { return gridControlItems.CurrentRow; }
        }

        public DataRow LastCurrentRow
        {
            get { return CurrentRow; }
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// The grid fills the control above a bottom panel that holds the hidden Add Items button
        /// and the view combo; the three grid events and the combo's selection event used by the
        /// handlers above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelGrid = new System.Windows.Forms.Panel();
            this.gridControlItems = new Calmelix.Core.Controls.CSDataGrid();
            this.panelControls = new System.Windows.Forms.Panel();
            this.buttonAddItems = new System.Windows.Forms.Button();
            this.labelClientView = new System.Windows.Forms.Label();
            this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlItems)).BeginInit();
            this.panelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.gridControlItems);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 0);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(445, 235);
            this.panelGrid.TabIndex = 0;
            // 
            // gridControlItems
            // 
            this.gridControlItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControlItems.HasGroupByRow = false;
            this.gridControlItems.HasInsertionRow = true;
            this.gridControlItems.HasSumRow = true;
            this.gridControlItems.HasTitleRow = false;
            this.gridControlItems.Location = new System.Drawing.Point(0, 0);
            this.gridControlItems.Name = "gridControlItems";
            this.gridControlItems.Size = new System.Drawing.Size(445, 235);
            this.gridControlItems.TabIndex = 0;
            this.gridControlItems.OnInitialize += new System.EventHandler(this.gridControlItems_OnInitialize);
            this.gridControlItems.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlItems_InitializingNewDataRow);
            this.gridControlItems.AnyCellValueChanged += new System.EventHandler(this.gridControlItems_AnyCellValueChanged);
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.buttonAddItems);
            this.panelControls.Controls.Add(this.labelClientView);
            this.panelControls.Controls.Add(this.comboboxClientView);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControls.Location = new System.Drawing.Point(0, 235);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(445, 22);
            this.panelControls.TabIndex = 1;
            // 
            // buttonAddItems
            // 
            this.buttonAddItems.Location = new System.Drawing.Point(2, 0);
            this.buttonAddItems.Name = "buttonAddItems";
            this.buttonAddItems.Size = new System.Drawing.Size(88, 21);
            this.buttonAddItems.TabIndex = 4;
            this.buttonAddItems.Text = "Add Items";
            this.buttonAddItems.Visible = false;
            // 
            // labelClientView
            // 
            this.labelClientView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelClientView.Location = new System.Drawing.Point(189, 3);
            this.labelClientView.Name = "labelClientView";
            this.labelClientView.Size = new System.Drawing.Size(84, 16);
            this.labelClientView.TabIndex = 3;
            this.labelClientView.Text = "Nézet";
            this.labelClientView.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboboxClientView
            // 
            this.comboboxClientView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxClientView.Location = new System.Drawing.Point(277, 1);
            this.comboboxClientView.Name = "comboboxClientView";
            this.comboboxClientView.Size = new System.Drawing.Size(168, 19);
            this.comboboxClientView.TabIndex = 2;
            this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
            // 
            // CSBillItemList
            // 
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.panelControls);
            this.Name = "CSBillItemList";
            this.Size = new System.Drawing.Size(445, 257);
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlItems)).EndInit();
            this.panelControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
