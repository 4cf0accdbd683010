using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Bill.Controls;

namespace Calmelix.Modules.Bill.Forms
{
    public class SupplierForm : TabBase 
    {
        #region Data Members
        private InvoiceIO invIO;
        private PaymentIO payIO;
        private PartnerIO parIO;
        #endregion

        #region Designer Members
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelUpper;
        private System.Windows.Forms.Panel panelMain;
        private CSBillsList csBillsListSelected;
        private System.Windows.Forms.Panel panelLeft;
        private CSComboBox comboBoxPartnerSelector;
        private System.Windows.Forms.Button buttonAllInvoices;
        private System.Windows.Forms.Button buttonAllBulkPayments;
        private System.Windows.Forms.Button buttonAllCreditNotes;
        private System.Windows.Forms.Button buttonUnpaidInvoices;
        private CSFinancialViewSupplier csFinancialView;
        private CSDateTimePicker dateTimeIssueTo;
        private CSDateTimePicker dateTimeIssueFrom;
        private System.Windows.Forms.Button buttonNewInvoice;
        #endregion

        #region Constructor
        public SupplierForm()	
        {
            invIO = new InvoiceIO();
            payIO = new PaymentIO();
            parIO = new PartnerIO();

            InitializeComponent();

            this.csBillsListSelected.HasControlPanel = true;
            this.csBillsListSelected.ParentTabBase = this;
            this.csFinancialView.ParentTabBase = this;
            this.RemoveTab("list");
            this.RemoveTab("view");
            this.SetComboBoxFilterCompany();
            this.RegisterInvoiceControls();
            // The view must be set after RegisterInvoiceControls so the list is already bound to
            // the invoices data when it applies.
            this.csBillsListSelected.SelectedClinetView = Log.Instance.GetClientMessage("Full");
            this.csBillsListSelected.HasOutGoingGrid = false;
            this.csBillsListSelected.HasInsertionRow = false;
            this.csBillsListSelected.HasNewButton = false;
            
            // Both panels start hidden; the list appears only after a mode button is clicked, so
            // no data is shown before a mode is chosen.
            this.csBillsListSelected.Visible = false;
            this.csFinancialView.Visible = false;
            // Clearing both dates to DBNull leaves no issue date range in effect at start;
            // GetCurrentFilter never reads them.
            this.dateTimeIssueFrom.Value = DBNull.Value;
            this.dateTimeIssueTo.Value = DBNull.Value;

            // LoadDataSet is registered on the "filter" tab because "list" and "view" are removed
            // above; OnTabBaseLoad looks methods up by the selected tab name.
            AddMethod(Tabs("filter"), new EventHandler(LoadDataSet), TabBase.MethodType.Requery);

            OnFilterChanged();
        }
        #endregion
        #region methods
        protected void RegisterInvoiceControls()
        {
            this.io = invIO;
            this.RegisterBindControls(null, this.csBillsListSelected, this.csFinancialView, "invoices", String.Empty);
        }
        #endregion

        #region TabBase Overrides
        protected override void FinishEditing()
        {
            base.FinishEditing();
            this.csBillsListSelected.FinishEditing();
        }

        protected override void BeginInit()
        {
            this.csBillsListSelected.BeginInit();
        }

        protected override void EndInit()
        {
            this.csBillsListSelected.EndInit();
        }

        protected override bool OnTabBaseLoad()
        {

            if (RequeryOnLoad)
                InvokeMethod(Tabs(tabControl.SelectedTab.Name), MethodType.Requery);
            return true;
        }

        protected override bool OnFilterChanged()
        {
            // Partners are limited to the company chosen in comboBoxFilter, so this must run again
            // whenever the company changes or the partner list goes stale.
            this.comboBoxPartnerSelector.BindComboDatasource(DataPool.Instance.Partners, "PARTNER_NAME", "PARTNER_ID", "COMPANY_ID = " + this.comboBoxFilter.SelectedItemID.ToString(), String.Empty, true);
            return true;
        }

        public override Calmelix.Core.Filter GetCurrentFilter()
        {
            FinancialFilter filter = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
            filter.FinancialFilterType = "COMPANY";

            ArrayList mp_ArrList = new ArrayList();
            mp_ArrList.Add(Convert.ToInt32(this.comboBoxFilter.SelectedItemID));
            filter.SetListCondition("COMPANY_ID", mp_ArrList, mp_ArrList, "N");

            // The same ArrayList is reused for every condition and passed as both lower and upper
            // list, so it must be cleared before each new condition is built.
            mp_ArrList.Clear();
            // The partner is matched by displayed name, not by PARTNER_ID; an empty combo text
            // adds no partner condition, matching the "All Partners" title.
            if (this.comboBoxPartnerSelector.Text != String.Empty)
            {
                mp_ArrList.Add(this.comboBoxPartnerSelector.Text);
                filter.SetListCondition("CUSTOMER_PARTNER_NAME", mp_ArrList, mp_ArrList, "N");
            }


            filter.SetRangeCondition("BILL_DIRECTION", "INCOMING", "INCOMING", "N");
            mp_ArrList.Clear();
            mp_ArrList.Add("OK");
            filter.SetListCondition("BILL_STATUS", mp_ArrList, mp_ArrList, "N");

            String partnerName = this.comboBoxPartnerSelector.Text == String.Empty ? "All Partners" : this.comboBoxPartnerSelector.Text;


            // The active list mode is read from the highlight colour buttonSHOW_Click sets, so
            // changing that colour or the comparison breaks mode detection. If neither button is
            // highlighted, the filter has no name and the title text is left unchanged.
            if (this.buttonUnpaidInvoices.BackColor == SystemColors.ActiveCaption)
            {
                // Empty lower bound and "0" as upper bound with "Y" restrict the list to rows
                // whose UNPAID_GROSS_SUM is not zero, which covers both unpaid and partially paid
                // invoices.
                filter.SetRangeCondition("UNPAID_GROSS_SUM", String.Empty, "0", "Y");
                filter.FilterName = "Unpaid Received Invoices of " + partnerName;
                this.csBillsListSelected.TitleText = "{0} from " + partnerName + ", Received, Unpaid or Partially Paid";
            }


            if (this.buttonAllInvoices.BackColor == SystemColors.ActiveCaption)
            {
                filter.FilterName = "All Received Invoices of " + partnerName;
                this.csBillsListSelected.TitleText = "{0} from " + partnerName + ", Received";
            }

            filter.IsFavorite = true;
            filter.Temporary = true;

            filter.MatchLabels();

            return filter;
        }
        #endregion
        #region control methods
        private void comboBoxPartnerSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadDataSet(sender, e);
        }

        private void buttonSHOW_Click(object sender, EventArgs e)
        {
            //Set Default Colors
            this.buttonAllInvoices.BackColor = SystemColors.Control;
            this.buttonUnpaidInvoices.BackColor = SystemColors.Control;
            this.buttonAllBulkPayments.BackColor = SystemColors.Control;
            this.buttonAllCreditNotes.BackColor = SystemColors.Control;

            // Set HighLight Color to clicked Button
            ((Button)sender).BackColor = SystemColors.ActiveCaption;

            this.LoadDataSet(sender, e);

            this.csBillsListSelected.Visible = true;
        }

        private void buttonNewPayment_Click(object sender, EventArgs e)
        {
            // A payment needs a saved invoice: a row with a null BILL_ID is new and unsaved, so
            // nothing happens.
            if (this.csBillsListSelected.LastCurrentRow != null &&
                    this.csBillsListSelected.LastCurrentRow["BILL_ID"].Equals(DBNull.Value) == false)
            {
                BillPayment frm = (BillPayment)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillPayment", "Calmelix.Modules.Bill", false, true, null);
                frm.BillRow = this.csBillsListSelected.LastCurrentRow;
                base.ShowDialog(frm, true);
                // The list is reloaded only after a saved payment so unpaid sums reflect it; a
                // cancelled dialog leaves the list as is.
                if (frm.HasBeenSaved)
                    this.LoadDataSet(sender, e);
            }
        }

        private void csBillsListSelected_CurrentRowChanged(object sender, Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs e)
        {
            // A failure moving the detail view is logged rather than thrown, so a bad row does not
            // break selection in the grid.
            try
            {
                this.csFinancialView.MoveToRow(e.DataRow);
            }
            catch (Exception mp_Ex)
            {
                Log.Instance.HandleException(mp_Ex);
            }
        }

        #endregion

        private void csBillsListSelected_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            this.csBillsListSelected_ButtonViewInvoiceClicked(sender, e);
        }

        private void csFinancialView_ButtonCancelClicked(object sender, EventArgs e)
        {
            this.csFinancialView.Visible = false;
            // Discarding changes on the shared invoices dataset also drops a new row added by New,
            // so cancelling a new invoice leaves nothing behind.
            io.dataset.RejectChanges();
            this.csBillsListSelected.Visible = true;
            this.buttonUnpaidInvoices.Enabled = true;
            this.buttonAllInvoices.Enabled = true;
            this.buttonNewInvoice.Enabled = true;
        }

        private void csFinancialView_ButtonDoneClicked(object sender, EventArgs e)
        {
            this.SaveDataSet(sender, e);
            // On a failed save the editor stays open and the mode buttons stay disabled, so the
            // user can correct the input.
            if (io.saveSuccess)
            {
                this.csFinancialView.Visible = false;
                this.csBillsListSelected.Visible = true;
                this.buttonUnpaidInvoices.Enabled = true;
                this.buttonAllInvoices.Enabled = true;
                this.buttonNewInvoice.Enabled = true;
            }
        }

        private void csBillsListSelected_ButtonNewInvoiceClicked(object sender, EventArgs e)
        {
            Hashtable changedKeys = new Hashtable(5);
            // New invoices are prefilled as incoming and OK for the chosen partner so that they
            // match the conditions of GetCurrentFilter and appear in the list after saving.
            changedKeys.Add("CUSTOMER_PARTNER_NAME", this.comboBoxPartnerSelector.Text);
            changedKeys.Add("BILL_DIRECTION", "INCOMING");
            changedKeys.Add("BILL_STATUS", "OK");
            
            this.csFinancialView.New(sender, e, changedKeys);

            this.csFinancialView.Visible = true;
            this.csBillsListSelected.Visible = false;
            // Mode buttons are disabled while editing, since reloading would replace the dataset
            // under the open editor.
            this.buttonAllInvoices.Enabled = false;
            this.buttonUnpaidInvoices.Enabled = false;
            this.buttonNewInvoice.Enabled = false;
        }

        private void csBillsListSelected_ButtonViewInvoiceClicked(object sender, EventArgs e)
        {
            this.csFinancialView.Visible = true;
            this.csBillsListSelected.Visible = false;
            this.buttonAllInvoices.Enabled = false;
            this.buttonUnpaidInvoices.Enabled = false;
            this.buttonNewInvoice.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panelUpper = new System.Windows.Forms.Panel();
            this.dateTimeIssueTo = new Calmelix.Core.Controls.CSDateTimePicker();
            this.dateTimeIssueFrom = new Calmelix.Core.Controls.CSDateTimePicker();
            this.comboBoxPartnerSelector = new Calmelix.Core.Controls.CSComboBox();
            this.buttonAllBulkPayments = new System.Windows.Forms.Button();
            this.buttonAllCreditNotes = new System.Windows.Forms.Button();
            this.buttonUnpaidInvoices = new System.Windows.Forms.Button();
            this.buttonAllInvoices = new System.Windows.Forms.Button();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.csFinancialView = new Calmelix.Modules.Bill.Controls.CSFinancialViewSupplier();
            this.csBillsListSelected = new Calmelix.Modules.Bill.Controls.CSBillsList();
            this.buttonNewInvoice = new System.Windows.Forms.Button();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.panelUpper.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Size = new System.Drawing.Size(736, 492);
            this.list.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Size = new System.Drawing.Size(736, 492);
            this.view.UseVisualStyleBackColor = true;
            // 
            // labelNoDataInfo
            // 
            this.labelNoDataInfo.Size = new System.Drawing.Size(736, 492);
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
            // filter
            // 
            this.filter.Controls.Add(this.panelMain);
            this.filter.Controls.Add(this.panelLeft);
            this.filter.Controls.Add(this.panelUpper);
            this.filter.Text = "Supplier's Tasks";
            this.filter.UseVisualStyleBackColor = true;
            // 
            // panelUpper
            // 
            this.panelUpper.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelUpper.Controls.Add(this.dateTimeIssueTo);
            this.panelUpper.Controls.Add(this.dateTimeIssueFrom);
            this.panelUpper.Controls.Add(this.comboBoxPartnerSelector);
            this.panelUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUpper.Location = new System.Drawing.Point(0, 0);
            this.panelUpper.Name = "panelUpper";
            this.panelUpper.Size = new System.Drawing.Size(736, 56);
            this.panelUpper.TabIndex = 0;
            // 
            // dateTimeIssueTo
            // 
            this.dateTimeIssueTo.DefaultDate = new System.DateTime(2011, 12, 25, 0, 0, 0, 0);
            this.dateTimeIssueTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeIssueTo.Location = new System.Drawing.Point(204, 31);
            this.dateTimeIssueTo.Name = "dateTimeIssueTo";
            this.dateTimeIssueTo.ShowCheckBox = true;
            this.dateTimeIssueTo.Size = new System.Drawing.Size(114, 20);
            this.dateTimeIssueTo.TabIndex = 2;
            this.dateTimeIssueTo.Value = new System.DateTime(2011, 12, 25, 22, 31, 3, 150);
            // 
            // dateTimeIssueFrom
            // 
            this.dateTimeIssueFrom.DefaultDate = new System.DateTime(2011, 12, 25, 0, 0, 0, 0);
            this.dateTimeIssueFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeIssueFrom.Location = new System.Drawing.Point(84, 31);
            this.dateTimeIssueFrom.Name = "dateTimeIssueFrom";
            this.dateTimeIssueFrom.ShowCheckBox = true;
            this.dateTimeIssueFrom.Size = new System.Drawing.Size(114, 20);
            this.dateTimeIssueFrom.TabIndex = 1;
            this.dateTimeIssueFrom.Value = new System.DateTime(2011, 12, 25, 22, 31, 3, 150);
            // 
            // comboBoxPartnerSelector
            // 
            this.comboBoxPartnerSelector.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxPartnerSelector.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxPartnerSelector.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxPartnerSelector.FormattingEnabled = true;
            this.comboBoxPartnerSelector.ImageList = null;
            this.comboBoxPartnerSelector.Location = new System.Drawing.Point(84, 3);
            this.comboBoxPartnerSelector.Name = "comboBoxPartnerSelector";
            this.comboBoxPartnerSelector.SelectedValue_TypeSafe = null;
            this.comboBoxPartnerSelector.SelectedValueType = null;
            this.comboBoxPartnerSelector.Size = new System.Drawing.Size(234, 21);
            this.comboBoxPartnerSelector.TabIndex = 0;
            this.comboBoxPartnerSelector.Text = "CSComboBox";
            this.comboBoxPartnerSelector.ValueMemberType = null;
            this.comboBoxPartnerSelector.SelectedIndexChanged += new System.EventHandler(this.comboBoxPartnerSelector_SelectedIndexChanged);
            // 
            // buttonAllBulkPayments
            // 
            this.buttonAllBulkPayments.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonAllBulkPayments.Location = new System.Drawing.Point(0, 132);
            this.buttonAllBulkPayments.Name = "buttonAllBulkPayments";
            this.buttonAllBulkPayments.Size = new System.Drawing.Size(84, 44);
            this.buttonAllBulkPayments.TabIndex = 5;
            this.buttonAllBulkPayments.Tag = "StartSupplierForm";
            this.buttonAllBulkPayments.Text = "Show All \r\nBulk Payments";
            this.buttonAllBulkPayments.UseVisualStyleBackColor = true;
            this.buttonAllBulkPayments.Visible = false;
            this.buttonAllBulkPayments.Click += new System.EventHandler(this.buttonSHOW_Click);
            // 
            // buttonAllCreditNotes
            // 
            this.buttonAllCreditNotes.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonAllCreditNotes.Location = new System.Drawing.Point(0, 88);
            this.buttonAllCreditNotes.Name = "buttonAllCreditNotes";
            this.buttonAllCreditNotes.Size = new System.Drawing.Size(84, 44);
            this.buttonAllCreditNotes.TabIndex = 4;
            this.buttonAllCreditNotes.Tag = "StartSupplierForm";
            this.buttonAllCreditNotes.Text = "Show All Credit Notes";
            this.buttonAllCreditNotes.UseVisualStyleBackColor = true;
            this.buttonAllCreditNotes.Visible = false;
            this.buttonAllCreditNotes.Click += new System.EventHandler(this.buttonSHOW_Click);
            // 
            // buttonUnpaidInvoices
            // 
            this.buttonUnpaidInvoices.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonUnpaidInvoices.Location = new System.Drawing.Point(0, 0);
            this.buttonUnpaidInvoices.Name = "buttonUnpaidInvoices";
            this.buttonUnpaidInvoices.Size = new System.Drawing.Size(84, 44);
            this.buttonUnpaidInvoices.TabIndex = 2;
            this.buttonUnpaidInvoices.Tag = "StartSupplierForm";
            this.buttonUnpaidInvoices.Text = "Show Unpaid Invoices";
            this.buttonUnpaidInvoices.UseVisualStyleBackColor = true;
            this.buttonUnpaidInvoices.Click += new System.EventHandler(this.buttonSHOW_Click);
            // 
            // buttonAllInvoices
            // 
            this.buttonAllInvoices.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonAllInvoices.Location = new System.Drawing.Point(0, 44);
            this.buttonAllInvoices.Name = "buttonAllInvoices";
            this.buttonAllInvoices.Size = new System.Drawing.Size(84, 44);
            this.buttonAllInvoices.TabIndex = 1;
            this.buttonAllInvoices.Tag = "StartSupplierForm";
            this.buttonAllInvoices.Text = "Show Invoices";
            this.buttonAllInvoices.UseVisualStyleBackColor = true;
            this.buttonAllInvoices.Click += new System.EventHandler(this.buttonSHOW_Click);
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelLeft.Controls.Add(this.buttonNewInvoice);
            this.panelLeft.Controls.Add(this.buttonAllBulkPayments);
            this.panelLeft.Controls.Add(this.buttonAllCreditNotes);
            this.panelLeft.Controls.Add(this.buttonAllInvoices);
            this.panelLeft.Controls.Add(this.buttonUnpaidInvoices);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 56);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(84, 436);
            this.panelLeft.TabIndex = 1;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.csFinancialView);
            this.panelMain.Controls.Add(this.csBillsListSelected);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(84, 56);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(652, 436);
            this.panelMain.TabIndex = 2;
            // 
            // csFinancialView
            // 
            this.csFinancialView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.csFinancialView.DoneButtonVisible = true;
            this.csFinancialView.Location = new System.Drawing.Point(0, 0);
            this.csFinancialView.Name = "csFinancialView";
            this.csFinancialView.ParentTabBase = this;
            this.csFinancialView.Size = new System.Drawing.Size(652, 436);
            this.csFinancialView.TabIndex = 1;
            this.csFinancialView.VisibleIfHasCurrentRow = false;
            this.csFinancialView.ButtonDoneClicked += new System.EventHandler(this.csFinancialView_ButtonDoneClicked);
            this.csFinancialView.ButtonCancelClicked += new System.EventHandler(this.csFinancialView_ButtonCancelClicked);
            // 
            // csBillsListSelected
            // 
            this.csBillsListSelected.ButtonNewInvoice_Enable = true;
            this.csBillsListSelected.CurrentGridRow = null;
            this.csBillsListSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.csBillsListSelected.HasClientViewCombo = false;
            this.csBillsListSelected.HasControlPanel = false;
            this.csBillsListSelected.HasIncomingGrid = false;
            this.csBillsListSelected.HasInsertionRow = false;
            this.csBillsListSelected.HasNewButton = false;
            this.csBillsListSelected.HasOutGoingGrid = false;
            this.csBillsListSelected.HasViewButton = false;
            this.csBillsListSelected.InsertNewProjectID = null;
            this.csBillsListSelected.Location = new System.Drawing.Point(0, 0);
            this.csBillsListSelected.Name = "csBillsListSelected";
            this.csBillsListSelected.ParentTabBase = this;
            this.csBillsListSelected.ReadOnly = true;
            this.csBillsListSelected.SelectedClinetView = null;
            this.csBillsListSelected.Size = new System.Drawing.Size(652, 436);
            this.csBillsListSelected.TabIndex = 0;
            this.csBillsListSelected.Outgoing_CurrentRowChanged += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBillsListSelected_CurrentRowChanged);
            this.csBillsListSelected.Incoming_CurrentRowChanged += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBillsListSelected_CurrentRowChanged);
            this.csBillsListSelected.ButtonNewInvoiceClicked += new System.EventHandler(this.csBillsListSelected_ButtonNewInvoiceClicked);
            this.csBillsListSelected.ButtonViewInvoiceClicked += new System.EventHandler(this.csBillsListSelected_ButtonViewInvoiceClicked);
            this.csBillsListSelected.Outgoing_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBillsListSelected_RowSelector_DoubleClick);
            this.csBillsListSelected.Incoming_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBillsListSelected_RowSelector_DoubleClick);
            // 
            // buttonNewInvoice
            // 
            this.buttonNewInvoice.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonNewInvoice.Location = new System.Drawing.Point(0, 176);
            this.buttonNewInvoice.Name = "buttonNewInvoice";
            this.buttonNewInvoice.Size = new System.Drawing.Size(84, 44);
            this.buttonNewInvoice.TabIndex = 6;
            this.buttonNewInvoice.Tag = "StartSupplierForm";
            this.buttonNewInvoice.Text = "New Invoice";
            this.buttonNewInvoice.UseVisualStyleBackColor = true;
            this.buttonNewInvoice.Click += new System.EventHandler(this.csBillsListSelected_ButtonNewInvoiceClicked);
            // 
            // SupplierForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SupplierForm";
            this.RequeryOnLoad = false;
            this.RequeryOnSelectedIndexChanged = false;
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.panelUpper.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
