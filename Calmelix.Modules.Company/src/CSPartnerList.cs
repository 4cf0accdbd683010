/*
 * A partner grid whose columns and layout come from a named client view picked in the combo box,
 * with buttons and a context menu that open invoice forms for the current partner. The constructor
 * fills the combo with Partner views, and picking one binds the grid to that view and to the
 * company lookup list. Each invoice action first raises its public event; only when nobody
 * subscribes does it commit edits, require a partner with an ID, ask about unsaved changes, save
 * through parentTabBase and show a Bill form as a dialog. Every current-row change is cached in
 * the lastCurrent fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Calmelix.Core;

namespace Calmelix.Modules.Company
{
	/// <summary>
	/// CSPartnerList of Calmelix
	/// </summary>	
    public partial class CSPartnerList : UserControl, Calmelix.Core.Controls.CSIListControl
    {
        #region Members
        /// <summary>
        /// Owning manager used by the built-in invoice actions: it saves the partner row, reports
        /// the outcome through io.saveSuccess, keeps the user's save answer in DgrSave and hosts
        /// the opened forms as dialogs. It must be set before any of those actions runs without an
        /// event subscriber.
        /// </summary>
        public PartnerManager parentTabBase; 

        /// <summary>
        /// Starts as NotSet so the constructor's assignment of Partner counts as a change and makes
        /// the ListClientViews setter fill the combo.
        /// </summary>
        private ClientViewType clientViewType = ClientViewType.NotSet;
        /// <summary>
        /// Null until the first CurrentRow_Changed; SetLastCurrentRows refreshes it and the
        /// LastCurrentRow getter fills it lazily.
        /// </summary>
        protected DataRow lastCurrentRow = null;
        /// <summary>
        /// Same lifecycle as lastCurrentRow, but holds the grid's own row object rather than a data
        /// row.
        /// </summary>
        protected Xceed.Grid.Row lastCurrentGridRow = null;
        #endregion Members

        #region Events

        #region RowSelector_DoubleClick
        /// <summary>
        /// Raised on a row-selector double-click and by the view item of the context menu, with the
        /// grid's CurrentDataRowCopy result and the grid.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler RowSelector_DoubleClick;
        #endregion RowSelector_DoubleClick

        #region InsertionRowSelector_DoubleClick
        /// <summary>
        /// Raised on an insertion-row double-click and by the New Partner button and menu item,
        /// with the grid's insertion row.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler InsertionRowSelector_DoubleClick;
        #endregion InsertionRowSelector_DoubleClick

        #region ButtonNewIssuedInvoiceClicked
        /// <summary>
        /// A subscriber replaces the built-in new-issued-invoice flow entirely; the click is handed
        /// on with its original sender.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Browsable(true)]
        public event EventHandler ButtonNewIssuedInvoiceClicked;
        #endregion ButtonNewIssuedInvoiceClicked

        #region ButtonNewReceivedInvoiceClicked
        /// <summary>
        /// A subscriber replaces the built-in new-received-invoice flow entirely.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public event EventHandler ButtonNewReceivedInvoiceClicked;
        #endregion ButtonNewReceivedInvoiceClicked

        #region ButtonListAllInvoicesClicked
        /// <summary>
        /// A subscriber replaces the built-in all-invoices list flow, for both the button and its
        /// menu item.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Browsable(true)]
        public event EventHandler ButtonListAllInvoicesClicked;
        #endregion ButtonListAllInvoicesClicked

        #region ButtonListUnpaidInvoicesClicked
        /// <summary>
        /// A subscriber replaces the built-in unpaid-invoices list flow, for both the button and
        /// its menu item.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Browsable(true)]
        public event EventHandler ButtonListUnpaidInvoicesClicked;
        #endregion ButtonListUnpaidInvoicesClicked

        #endregion Events

        #region Properties
        /// <summary>
        /// This and the next two properties pass straight through to the grid, which owns the data
        /// binding; the new-row handler reads DataTable for its schema.
        /// </summary>
        public DataTable DataTable
        {
            get
            {
                return this.theGridControl.DataTable;
            }
            set
            {
                this.theGridControl.DataTable = value;
            }
        }

        public DataSet DataSet
        {
            get
            {
                return this.theGridControl.DataSet;
            }
            set
            {
                this.theGridControl.DataSet = value;
            }
        }

        public DataView DataView
        {
            get
            {
                return this.theGridControl.DataView;
            }
            set
            {
                this.theGridControl.DataView = value;
            }
        }

        public string SelectedClinetView
        {
            get
            {
                try
                {
                    // With nothing selected, SelectedItem is null, so ToString throws and the
                    // getter returns null.
                    return this.comboboxClientView.SelectedItem.ToString();
                }
                catch
                {
                    return null;
                }
            }
            // Null clears the selection; a listed name is selected; an unlisted name leaves the
            // selection as it was. If a non-null value still leaves nothing selected, the first
            // item is taken: with items A and B, none selected and value X, the result is A. Each
            // real change raises SelectedIndexChanged, which rebinds the grid.
            set
            {
                try
                {
                    // An unknown name keeps the current view, as on .NET (Mono would clear it first).
                    if (value == null || this.comboboxClientView.Items.Contains(value))
                        this.comboboxClientView.SelectedItem = value;
                    // On an empty combo, setting index 0 throws ArgumentOutOfRangeException, which
                    // the catch below logs.
                    if (value != null && this.comboboxClientView.SelectedIndex == -1)
                    {
                        this.comboboxClientView.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    // In design mode the exception is dropped without logging.
                    if (!DesignMode)
                        Calmelix.Core.Log.Instance.HandleException(ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds the combo only when the view type actually changes, so assigning the same type
        /// twice keeps the current items and selection.
        /// </summary>
        private ClientViewType ListClientViews
        {
            get
            {
                return this.clientViewType;
            }
            set
            {
                if (this.clientViewType != value)
                {
                    this.clientViewType = value;
                    this.comboboxClientView.Items.Clear();

                    // Without a ClientViews instance the combo stays empty.
                    if (ClientViews.Instance != null)
                    for (int index = 0; index < ClientViews.Instance.ClientViewCollection.Count; ++index)
                    {
                        // Only views of the requested type are listed, shown by their translated
                        // names; SelectedClinetView and Initialize later match on those names.
                        if (ClientViews.Instance.ClientViewCollection[index].ClientViewType == this.clientViewType)
                        {
                            this.comboboxClientView.Items.Add((object)ClientViews.Instance.ClientViewCollection[index].TranslatedName);
                        }
                    }
                    // Leaves nothing selected, so the grid gets no client view until one is
                    // chosen.
                    this.comboboxClientView.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Reads the position of the binding context's currency manager for the grid's DataView,
        /// not the grid's own current row.
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                try
                {
                    // Returns null when there is no DataView or current item, or when the item is
                    // not a DataRowView.
                    return ((DataRowView)this.BindingContext[this.theGridControl.DataView].Current).Row;
                }
                catch
                {
                    return null;
                }
            }
        }
        #endregion Properties

        #region Import, Export, etc...
        /// <summary>
        /// Despite its name it writes CSV through the grid. The name is the localized "Partner"
        /// text, the filter name and a yyyyMMdd_HHmmss stamp, for example
        /// Partner_Active_yyyyMMdd_HHmmss for a filter named Active.
        /// </summary>
        public void Export2Excel(string filterName)
        {
            string date, fileName;

            date = DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");
            fileName = Log.Instance.GetClientMessage("Partner") + "_" + filterName;

            this.theGridControl.ExportCSV(fileName + "_" + date);
        }

        /// <summary>
        /// The name is normalised against this control first; the combo is handled here by adding
        /// its centre point, and every other name goes to the grid.
        /// </summary>
        public void GetScreenCoordinateOf(string pointName)
        {
            pointName = Calmelix.Core.BubbleHelp.CheckControlNameinPointName(pointName, this);
            string controlName = pointName;
            if(controlName != null && controlName == "comboboxClientView")
            {
                Calmelix.Core.BubbleHelp.AddPoint(Calmelix.Core.MainForm.CenterOf(this.comboboxClientView));
                return;
            }
            this.theGridControl.GetScreenCoordinateOf(pointName);
        }
        #endregion Import, Export, etc...

        #region Events

        #region OnDelete
        /// <summary>
        /// Bound to the delete item of the context menu. It deletes only while the grid holds focus
        /// and does nothing otherwise.
        /// </summary>
        public void OnDelete(object sender, EventArgs e)
        {
            if (this.theGridControl.Focused)
            {
                this.theGridControl.OnDelete();
            }
        }
        #endregion OnDelete

        #region Set Digits after decimal point
        public void SetCurrencyDigits()
        {
			this.theGridControl.SetCurrencyDigits();
        }
        #endregion Set Digits after decimal point

        #region Print

        public void Print()
        {
            this.theGridControl.Print();
        }

        public void PrintPreview()
        {
            this.theGridControl.PrintPreview();
        }
        #endregion Print

        #endregion Events

        #region Interface
        /// <summary>
        /// components holds the designer-created container items, such as the context menu, so they
        /// are disposed with the control.
        /// </summary>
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
        #endregion Interface

        #region Speciális kompatibilitási funkciók CSPartnerList

        /// <summary>
        /// InitializeComponent must run first because the lines below use the grid it creates.
        /// Assigning Partner at the end fills the combo with partner views.
        /// </summary>
        public CSPartnerList()
        {
            InitializeComponent();
            // Do not make these in designer, otherwise they will reside in designer.cs file,
            // which in turn is regenerated from time to time by Visual Studio Designer, and the changes are overwritten.
            this.theGridControl.TitleRow.Text = "Partner Lista";
            this.theGridControl.TitleRow.BackColor = System.Drawing.Color.Lavender;
            this.theGridControl.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.theGridControl.DataRowStlye1.BackColor = System.Drawing.Color.Lavender;
            this.theGridControl.DataRowStlye2.BackColor = System.Drawing.SystemColors.Window;

            this.ListClientViews = ClientViewType.Partner;
        }

        /// <summary>
        /// Commits a pending cell edit; the invoice actions call this before reading CurrentRow so
        /// that typed values are included in the save.
        /// </summary>
        public void FinishEditing()
        {
            this.theGridControl.FinishEditing();
        }

        /// <summary>
        /// BeginInit and EndInit are passed to the grid so a caller can batch changes between them.
        /// </summary>
        public void BeginInit()
        {
            this.theGridControl.BeginInit();
        }

        public void EndInit()
        {
            this.theGridControl.EndInit();
        }
        #endregion Speciális kompatibilitási funkciók CSPartnerList

        #region Other funcion

        /// <summary>
        /// Needs a selected combo item; with none, SelectedItem.ToString throws. The view is looked
        /// up by its display name under the PARTNER key, and COMPANY_ID is bound to a combo showing
        /// COMPANY_NAME from the shared company list.
        /// </summary>
        private void Initialize()
        {
            this.theGridControl.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "PARTNER"];
            this.theGridControl.BindComboDatasource("COMPANY_ID", DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", string.Empty, false);
        }

        private void SaveProjects()
        {
            this.parentTabBase.InvokeMethod(parentTabBase.Tabs("view"), TabBase.MethodType.Save);
            return;
        }

        private void RequeryProjects()
        {
            this.parentTabBase.InvokeMethod(parentTabBase.Tabs("view"),TabBase.MethodType.Requery);
            return;
        }
        #endregion Other funcion

        #region Control Events

        /// <summary>
        /// Runs the rebinding inside a logged job, repaints the control and then shows the bubble
        /// help for this control.
        /// </summary>
        private void comboboxClientView_SelectedIndexChanged(object sender, EventArgs e)
        {
            Log.Instance.BeginJob("Company-00025177");

            this.Initialize();
			this.Refresh();

            Log.Instance.EndJob();
            BubbleHelp.Show(this);
        }

        #region theGridControl_InitializingNewDataRow
        /// <summary>
        /// Builds a detached row from the table's schema so PartnerManager can fill in partner
        /// defaults, then copies each value into the grid's new row. Columns the grid row lacks
        /// throw and are skipped by the empty catch, so only columns present on both sides get
        /// defaults.
        /// </summary>
        private void theGridControl_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
            DataRow row = DataTable.NewRow();
            PartnerManager.InitializeNewPartnerRow(row);
            foreach(DataColumn column in this.DataTable.Columns)
            {
                try
                {
                    e.DataRow.Cells[column.ColumnName].Value = row[column.ColumnName];
                }
                catch { }
            }
        }
        #endregion InitializingNewDataRow

        #region RowSelector_DoubleClick
        /// <summary>
        /// Reached from the grid's row selector and from the view menu item; with no subscriber the
        /// double-click does nothing.
        /// </summary>
        private void theGridControl_RowSelector_DoubleClick(object sender, EventArgs e)
        {
            if (this.RowSelector_DoubleClick != null)
            {
                this.RowSelector_DoubleClick(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(this.theGridControl.CurrentDataRowCopy(), theGridControl));
            }
            return;
        }
        #endregion RowSelector_DoubleClick

        #region InsertionRowSelector_DoubleClick
        /// <summary>
        /// Reached from the insertion row selector and, through buttonNewPartner_Click, from the
        /// New Partner button and menu item.
        /// </summary>
        private void theGridControl_InsertionRowSelector_DoubleClick(object sender, EventArgs e)
        {
            if (this.InsertionRowSelector_DoubleClick != null)
            {
                this.InsertionRowSelector_DoubleClick(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(this.theGridControl.InsertionDataRow(), theGridControl));
            }
            return;
        }
        #endregion InsertionRowSelector_DoubleClick

        #region Buttons
        /// <summary>
        /// Shared by the All Invoices button and its menu item. A subscriber takes over completely;
        /// otherwise the partner is saved and a Bill list opens, filtered to this partner's company
        /// and name.
        /// </summary>
        private void buttonAllInvoices_Click(object sender, EventArgs e)
        {
            if (this.ButtonListAllInvoicesClicked != null)
            {
                ButtonListAllInvoicesClicked(sender, e);
                return;
            }

            try
            {
                this.FinishEditing();
                DataRow currentPartnerRow;
                currentPartnerRow = this.CurrentRow;
                // A missing row, or a row whose PARTNER_ID is DBNull, stops the action with a hint
                // before anything is saved.
                if (currentPartnerRow == null || currentPartnerRow["PARTNER_ID"].Equals(DBNull.Value))
                {
                    Log.Instance.NotifyUser("Click on the partner you would like to list the invoices of, then click this button.");
                    return;
                }

                // The prompt appears only for a changed row and only while DgrSave is not OK; the
                // answer is stored on parentTabBase, so it carries over to later clicks. Only
                // Ignore stops the action, and every other answer goes on to save.
                if (DataLayer.GetDataRowState(currentPartnerRow) != DataRowState.Unchanged && parentTabBase.DgrSave != DialogResult.OK)
                {
                    parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Invoice List' form. Continue?",
                        "Save, don't ask", "Save", "Cancel");
                    if (parentTabBase.DgrSave == DialogResult.Ignore)
                        return;
                }

                // The save runs even for an unchanged row, and the form opens only when
                // io.saveSuccess reports success.
                this.parentTabBase.SaveMasterRow(currentPartnerRow);

                if (this.parentTabBase.io.saveSuccess)
                {

                    Log.Instance.BeginJob("Opening Invoice List...");
                    Calmelix.Core.TabBase listForm = (Calmelix.Core.TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillList2", "Calmelix.Modules.Bill");
                    if (listForm != null)
                    {
                        // A temporary favourite filter is built and made the current filter of its
                        // type, and RefreshFilters below then loads it into the list form.
                        FinancialFilter filter = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
                        filter.FinancialFilterType = "COMPANY";
                        System.Collections.ArrayList tempList = new System.Collections.ArrayList();
                        tempList.Add(this.CurrentRow["COMPANY_ID"]);
                        filter.SetListCondition("COMPANY_ID", tempList, tempList);
                        tempList.Clear();
                        tempList.Add(this.CurrentRow["PARTNER_NAME"]);
                        filter.SetListCondition("CUSTOMER_PARTNER_NAME", tempList, tempList);
                        filter.FilterName = "All Invoices of " + this.CurrentRow["PARTNER_NAME"].ToString();
                        filter.IsFavorite = true; filter.Temporary = true;
                        filter.MatchLabels();
                        Settings.Instance.SetCurrentFilterID(filter.FilterType, filter.FilterId);

                        listForm.RefreshFilters();
                        listForm.DataSet_LastRequeried = new DateTime(2000, 1, 1);
                        // Shown as a dialog; the form is closed once the dialog returns.
                        this.parentTabBase.ShowDialog(listForm, true);
                        listForm.Close();
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure in the flow, whether from saving, building the filter or opening the
                // form, is logged and not rethrown.
                Log.Instance.HandleException(ex);
            }
        }

        /// <summary>
        /// Same flow as the all-invoices action, with two more filter conditions.
        /// </summary>
        private void buttonUnpaidInvoices_Click(object sender, EventArgs e)
        {
            if (this.ButtonListUnpaidInvoicesClicked != null)
            {
                ButtonListUnpaidInvoicesClicked(sender, e);
                return;
            }

            try
            {
                this.FinishEditing();
                DataRow currentPartnerRow;
                currentPartnerRow = this.CurrentRow;
                if (currentPartnerRow == null || currentPartnerRow["PARTNER_ID"].Equals(DBNull.Value))
                {
                    Log.Instance.NotifyUser("Click on the partner you would like to list the invoices of, then click this button.");
                    return;
                }

                if (DataLayer.GetDataRowState(currentPartnerRow) != DataRowState.Unchanged && parentTabBase.DgrSave != DialogResult.OK)
                {
                    parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Invoice List' form. Continue?",
                        "Save, don't ask", "Save", "Cancel");
                    if (parentTabBase.DgrSave == DialogResult.Ignore)
                        return;
                }

                this.parentTabBase.SaveMasterRow(this.CurrentRow);

                if (this.parentTabBase.io.saveSuccess)
                {
                    Log.Instance.BeginJob("Opening Invoice List...");
                    Calmelix.Core.TabBase listForm = (Calmelix.Core.TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillList2", "Calmelix.Modules.Bill");
                    if (listForm != null)
                    {
                        FinancialFilter filter = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
                        filter.FinancialFilterType = "COMPANY";
                        System.Collections.ArrayList tempList = new System.Collections.ArrayList();
                        tempList.Add(this.CurrentRow["COMPANY_ID"]);
                        filter.SetListCondition("COMPANY_ID", tempList, tempList);
                        tempList.Clear();
                        tempList.Add(this.CurrentRow["PARTNER_NAME"]);
                        filter.SetListCondition("CUSTOMER_PARTNER_NAME", tempList, tempList);
                        tempList.Clear();
                        // Adds a list condition on BILL_STATUS with the value OK and a range
                        // condition on UNPAID_GROSS_SUM built from an empty first argument, "0"
                        // and "Y".
                        tempList.Add("OK");
                        filter.SetListCondition("BILL_STATUS", tempList, tempList);
                        filter.SetRangeCondition("UNPAID_GROSS_SUM", string.Empty, "0", "Y");
                        filter.FilterName = "Unpaid Invoices of " + this.CurrentRow["PARTNER_NAME"].ToString();
                        filter.IsFavorite = true; filter.Temporary = true;
                        filter.MatchLabels();
                        Settings.Instance.SetCurrentFilterID(filter.FilterType, filter.FilterId);

                        listForm.RefreshFilters();
                        listForm.DataSet_LastRequeried = new DateTime(2000, 1, 1);
                        this.parentTabBase.ShowDialog(listForm, true);
                        listForm.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        /// <summary>
        /// Raises ButtonNewIssuedInvoiceClicked if subscribed; otherwise the shared new-invoice
        /// flow decides direction from the sender's name.
        /// </summary>
        private void buttonNewIssuedInvoice_Click(object sender, EventArgs e)
        {
            if (this.ButtonNewIssuedInvoiceClicked != null)
            {
                ButtonNewIssuedInvoiceClicked(sender, e);
                return;
            }
            this.buttonNewInvoice_Click(sender, e);
        }

        /// <summary>
        /// Mirror of the issued case, also used by the received-invoice menu item.
        /// </summary>
        private void buttonNewReceivedInvoice_Click(object sender, EventArgs e)
        {
            if (this.ButtonNewReceivedInvoiceClicked != null)
            {
                this.ButtonNewReceivedInvoiceClicked(sender, e);
                return;
            }
            this.buttonNewInvoice_Click(sender, e);
        }

        /// <summary>
        /// Shared by both new-invoice buttons and menu items. The checks and the save match the
        /// list actions, and then a BillInsert2 form opens for the partner's name with a direction
        /// taken from the sender.
        /// </summary>
        private void buttonNewInvoice_Click(object sender, EventArgs e)
        {
            try
            {
                this.FinishEditing();
                DataRow currentPartnerRow;
                currentPartnerRow = this.CurrentRow;
                if (currentPartnerRow == null || currentPartnerRow["PARTNER_ID"].Equals(DBNull.Value))
                {
                    Log.Instance.NotifyUser("Click on the partner you would like to enter the new invoice for, then click this button.");
                    return;
                }
                if (DataLayer.GetDataRowState(currentPartnerRow) != DataRowState.Unchanged && parentTabBase.DgrSave != DialogResult.OK)
                {
                    parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Invoice List' form. Continue?",
                        "Save, don't ask", "Save", "Cancel");
                    if (parentTabBase.DgrSave == DialogResult.Ignore)
                        return;
                }

                this.parentTabBase.SaveMasterRow(this.CurrentRow);

                if (this.parentTabBase.io.saveSuccess)
                {
                    Log.Instance.BeginJob("Opening New Invoice ...");
                    Calmelix.Core.TabBase invoiceForm = null;

                    // The direction comes from the control's Name. buttonNewIssuedInvoice gives
                    // OUTGOING and any other button gives INCOMING; clicking
                    // buttonNewReceivedInvoice passes INCOMING and the partner name.
                    if (sender is Button)
                    {
                        if (((Button)sender).Name == "buttonNewIssuedInvoice")
                            invoiceForm = (Calmelix.Core.TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillInsert2", "Calmelix.Modules.Bill", false, true, new object[] { "OUTGOING", this.CurrentRow["PARTNER_NAME"].ToString() });
                        else
                            invoiceForm = (Calmelix.Core.TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillInsert2", "Calmelix.Modules.Bill", false, true, new object[] { "INCOMING", this.CurrentRow["PARTNER_NAME"].ToString() });
                    }

                    // The same rule for menu items, keyed on
                    // issueNewInvoiceToPartnerToolStripMenuItem. A sender that is neither a button
                    // nor a menu item leaves invoiceForm null, so nothing opens.
                    if (sender is ToolStripDropDownItem)
                    {
                        if (((ToolStripDropDownItem)sender).Name == "issueNewInvoiceToPartnerToolStripMenuItem")
                            invoiceForm = (Calmelix.Core.TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillInsert2", "Calmelix.Modules.Bill", false, true, new object[] { "OUTGOING", this.CurrentRow["PARTNER_NAME"].ToString() });
                        else
                            invoiceForm = (Calmelix.Core.TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillInsert2", "Calmelix.Modules.Bill", false, true, new object[] { "INCOMING", this.CurrentRow["PARTNER_NAME"].ToString() });
                    }

                    if (invoiceForm != null)
                    {
                        this.parentTabBase.ShowDialog(invoiceForm, true);
                        invoiceForm.Close();
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }
        #endregion Buttons

        #endregion Control Events

        #region Helper
        public Xceed.Grid.Row CurrentGridRow
        {
            get
            {
                return this.theGridControl.CurrentRow;
            }
            set
            {
                // If the grid rejects the row, the exception is swallowed and the current row
                // stays as it was.
                try
                {
                    this.theGridControl.CurrentRow = value;
                }
                catch { }
            }
        }

        public Xceed.Grid.Row LastCurrentGridRow
        {
            get
            {
                // Before any row change has been seen, this falls back to the grid's current row
                // and caches it.
                if (this.lastCurrentGridRow == null) this.lastCurrentGridRow = this.CurrentGridRow;
                return this.lastCurrentGridRow;
            }
        }

        public DataRow LastCurrentRow
        {
            get
            {
                // Same lazy fallback, using the binding-based CurrentRow.
                if (this.lastCurrentRow == null) this.lastCurrentRow = this.CurrentRow;
                return this.lastCurrentRow;
            }
        }

        /// <summary>
        /// Moves the grid to the row whose PARTNER_ID matches the given value.
        /// </summary>
        public void MoveToIDobj(object IDobj)
        {
            this.theGridControl.MoveToIDobj(IDobj, "PARTNER_ID");
        }

        /// <summary>
        /// Keeps both caches in step with the grid on every current-row change.
        /// </summary>
        private void SetLastCurrentRows()
        {
            this.lastCurrentGridRow = this.theGridControl.CurrentRow;
            this.lastCurrentRow = this.theGridControl.CurrentDataRowCopy();
        }
        #endregion Helper

        /// <summary>
        /// New Partner reuses the insertion-row path, raising InsertionRowSelector_DoubleClick with
        /// the grid's insertion row.
        /// </summary>
        private void buttonNewPartner_Click(object sender, EventArgs e)
        {
            theGridControl_InsertionRowSelector_DoubleClick(sender, e);
        }

        /// <summary>
        /// The items that act on a partner are offered only while a stored partner is current.
        /// </summary>
        private void contextMenuStripPartnerList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataRow row = this.CurrentRow;
            // A row whose PARTNER_ID is DBNull disables the items just like a missing row. New
            // Partner is never touched here, so it stays available.
            bool partner = row != null && !row["PARTNER_ID"].Equals(DBNull.Value);
            this.viedwToolStripMenuItem.Enabled = partner;
            this.wToolStripMenuItem.Enabled = partner;
            this.issueNewInvoiceToPartnerToolStripMenuItem.Enabled = partner;
            this.enterNewReceivedInvoiceFromPartnerToolStripMenuItem.Enabled = partner;
            this.listAllUnpaidInvoiceOfPartnerToolStripMenuItem.Enabled = partner;
            this.openListForAllToolStripMenuItem.Enabled = partner;
        }

        /// <summary>
        /// Called on every grid current-row change so that LastCurrentRow and LastCurrentGridRow
        /// follow the selection.
        /// </summary>
        private void theGridControl_CurrentRow_Changed(object sender, EventArgs e)
        {
            this.SetLastCurrentRows();
        }
    }
}
