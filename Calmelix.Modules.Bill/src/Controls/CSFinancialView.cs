/*
 * Edits one invoice row of the view's bound DataTable, together with its item lines, which are
 * kept in an "invoice items" table of the same DataSet and shown in itemList. Most fields go
 * through BindingMap entries. Project, partner, title, bank account and direction are copied by
 * hand in OnManualBinding_DataToControl and ManualBinding_ControlToData. On each position change,
 * OnPosition_Changed calls c_LostFocus, which shows or enables controls by the row's SPLIT_FLAG,
 * its RIGHT4BILL right and the current currency, then labels the row by its own state combined
 * with its items' state. The split, payment, print and attachment actions finish editing, may ask
 * to save, save the master row through the parent tab, and continue only if that save succeeded.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using Calmelix.Core;
using Calmelix.Modules.Company;
using Calmelix.Modules.Document;
using Calmelix.Core.Controls;


namespace Calmelix.Modules.Bill.Controls
{
	/// <summary>
	/// Summary description for CSFinancialView.
	/// </summary>
public class CSFinancialView : CSViewBase
{
    /// <summary>
    /// Raised by the Done button. With no handler attached, the click does nothing.
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public event EventHandler ButtonDoneClicked;

    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public event EventHandler ButtonCancelClicked;

    /// <summary>
    /// When a handler is attached, buttonPayments_Click passes the click to it and skips the
    /// built-in payments dialog entirely.
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public event EventHandler ButtonPaymentsClicked;

    
    /// <summary>
    /// RefreshBillTo joins the Select, DataSource and Where parts of this client info into the
    /// bill-to query.
    /// </summary>
    private ClientInfo clientInfoBillTo;


    /// <summary>
    /// Cleared when the user answers OK to the project-change prompt in
    /// projectSelector_AfterSelect. From then on, project changes are applied without asking.
    /// </summary>
    public bool projectIdChangeWarning = true;

    /* Control properties */

    private DataRow prevCurrentRow; // for copying description

    /// <summary>
    /// The last bill-to query that RefreshBillTo ran. If the next query is identical, it is not run
    /// again and the text box keeps the earlier result.
    /// </summary>
    private string sqlPartnerLast;

    //Controls

    public CSProjectSelector projectSelector;

    public Splitter splitter1;
    protected Panel panel;
    protected Panel panelMain;
    protected Panel panelSelector;
    protected Button buttonSplit;
    /// <summary>
    /// The grid of the current invoice's items. It gets the items table, the bill row, its parent
    /// tab and its read-only state from this view.
    /// </summary>
    protected CSBillItemList itemList; 


    protected Panel panelUpper;
    protected GroupBox groupBoxBankAccount;
    protected Panel panelBankAccount;
    protected Label labelStatus;
    protected CSComboBox comboBoxStatus;
    protected GroupBox groupBoxDirection;
    protected Panel panelDirection;
    protected RadioButton radioButtonIncoming;
    protected RadioButton radioButtonOutgoing;

    protected GroupBox groupBoxHeader;
    protected Panel panelHeader;
    protected CSComboBox comboBoxTitle;
    protected CSTextBox textBoxGenSerialNumber;
    protected CSTextBox textBoxSerialNumber;
    protected Label labelTitle;
    protected Label labelGenSerialNumber;
    protected Label labelSerialNumber;
    protected GroupBox groupBoxDates;
    protected Panel panelDates;
    protected CSDateTimePicker dateTimePickerActualPayDeadline;
    protected CSDateTimePicker dateTimePickerProjectFulfillment;
    protected CSDateTimePicker dateTimePickerPayDeadline;
    protected CSDateTimePicker dateTimePickerIssue;
    protected CSDateTimePicker dateTimePickerFulfillment;
    protected Label labelActualPayDeadline;
    protected Label labelProjectFulfillment;
    protected Label labelPayDeadline;
    protected Label labelIssue;
    protected Label labelFulfillment;

    protected GroupBox groupBoxPartner;
    protected Panel panelPartner;
    protected CSTextBox textBoxBillTo;
    protected CSComboBox comboBoxPartner;
    protected Button buttonPartnerManager;
    protected Label labelPartner;

    protected Panel panelLower;
    protected GroupBox groupBoxAmmounts;
    protected Panel panelAmmounts;
    protected Button buttonCalculate;
    protected CSTextBox textBoxTaxPercent;
    protected CSComboBox comboBoxCurrency;
    protected CSTextBox textBoxGrossSum;
    protected CSTextBox textBoxTaxSum;
    protected CSTextBox textBoxNetSum;
    protected CSComboBox comboBoxBankAccount;
    protected Label labelBankAccount;
    protected Label labelGrossSum;
    protected Label labelTaxSum;
    protected Label labelTaxPercent;
    protected Label labelNetSum;
    protected Label labelCurrency;
    protected Button buttonPrint;

    protected GroupBox groupBoxItemList;
    protected Panel panelRemark;
    protected CSTextBox textBoxRemark;

    protected Button buttonPayments;

    protected CSTextBox textBoxUnpaidGross;
    protected Label labelUnpaid;

    protected Panel panelStatus2;


    /// <summary>
    /// Only configured by the designer code. No method here writes to it.
    /// </summary>
    protected RichTextBoxEx richTextBoxExSPlitInfo;
    

    public Panel panelButtonBottom;
    public Button buttonViewDone;
    protected Button buttonAttachedDocuments;

    protected Label labelBillTo;
    /// <summary>
    /// Shown by OnPosition_Changed in place of the single-payment bank account and pay date
    /// controls when the invoice has several payments or an unpaid rest.
    /// </summary>
    protected Label labelMultiPaymentInfo;


    protected Splitter splitter2;

    /// <summary>
    /// A Label, despite its name. c_LostFocus writes the invoice kind and the unsaved marker into
    /// it and colours it by the row state.
    /// </summary>
    protected Label buttonInfo;
    protected GroupBox groupBoxPayment;
    protected Label labelInfoItemsCalcAmount;

    public Button buttonViewCancel;
    private Label labelItemListInfo;
    private TabControl tabControl1;
    private TabPage tabPageRemark;
    private TabPage tabPageAttributes;
    private Label label4;
    private CSTextBox csTextBoxAttribute5;
    private Label label3;
    private CSTextBox csTextBoxAttribute4;
    private Label label2;
    private CSTextBox csTextBoxAttribute3;
    private Label label1;
    private CSTextBox csTextBoxAttribute2;
    private Label labelAttribute1;
    private CSTextBox csTextBoxAttribute1;
    /// <summary>
    /// Docked to fill panelStatus2. OnPosition_Changed shows it only when a single-payment invoice
    /// has no bank account yet.
    /// </summary>
    protected Button buttonAddPayment;
    /// <summary>
    /// Disposed in Dispose when disposing is true.
    /// </summary>
    private System.ComponentModel.Container components = null;

    #region constructor
    /// <summary>
    /// InitializeComponent must run first, because Constructor binds and configures the controls it
    /// creates.
    /// </summary>
    public CSFinancialView()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        Constructor();
    }

    /// <summary>
    /// Binds the combo boxes, registers the field bindings, clears the combo selections, sets
    /// default dates and disables all editing groups until a row is shown. Any exception is passed
    /// to Log only when MainForm.Instance exists; otherwise it is swallowed and the control stays
    /// as built so far.
    /// </summary>
    private void Constructor()
    {
        try
        {
            // dinamize clientview
            if (GetType().Name == "CSFinancialView")
            {
                // Only an instance of exactly this class loads projects here. A derived class has
                // a different GetType().Name, so its project list is left for it to fill.
                projectSelector.Projects = DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT");
            }

            clientInfoBillTo = ClientInfos.Instance.ClientInfoCollection["BILL_TO_PARTNER"];


            // The same text is set again in New each time a new invoice is started.
            itemList.SelectedClinetView = Log.Instance.GetClientMessage("for Adding/Editing Items");

            // Title list: the value and the display text are both FINANCIAL_BILL_TITLE.
            // comboBoxTitle_Leave adds typed titles to the table behind it.
            comboBoxTitle.BindComboDatasource(DataPool.Instance.FinancialBillTitles, "FINANCIAL_BILL_TITLE", "FINANCIAL_BILL_TITLE", String.Empty, String.Empty, false);
            // Adds an extra action entry to the partner list. Choosing it raises ActionSelected,
            // and comboBoxPartner_ActionSelected then opens the partner dialog instead of using
            // the entry as a name.
            comboBoxPartner.BindComboDatasource("Partners", "PARTNER_NAME", "PARTNER_NAME", string.Empty, string.Empty, false, new object[] { "** ADD NEW PARTNER / CUSTOMER **"}, new string[] { Log.Instance.GetClientMessage("** ADD NEW PARTNER / CUSTOMER **") });
            comboBoxPartner.ActionSelected += new EventHandler(comboBoxPartner_ActionSelected);



            // The extra status entry has the value "-1". Choosing it opens the invoice status
            // settings through comboBoxStatus_ActionSelected.
            comboBoxStatus.BindComboDatasource("BillStatii", "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, string.Empty, false, new object[] { "-1" }, new string[] { Log.Instance.GetClientMessage(" ** ADD NEW STATUS **") });    
            comboBoxStatus.ActionSelected += new EventHandler(comboBoxStatus_ActionSelected);
 
            comboBoxCurrency.BindComboDatasource(DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", String.Empty, String.Empty, false);
            // The extra bank account entry has the decimal value -1. FilterComboBoxes keeps rows
            // with BANK_ACCOUNT_ID = -1, so this entry survives the company filter.
            comboBoxBankAccount.BindComboDatasource("BankAccounts", "BANK_ACCOUNT_NAME_W_CURRENCY", "BANK_ACCOUNT_ID", string.Empty, string.Empty, true, new object[] { -1m }, new string[] { Log.Instance.GetClientMessage(" ** ADD NEW BANK ACCOUNT **") });
            comboBoxBankAccount.ActionSelected += new EventHandler(comboBoxBankAccount_ActionSelected);

            /* BINDINGS */

            bindings.Add(new BindingMap(comboBoxStatus, "SelectedValue", "BILL_STATUS"));
            // Status and currency bind through SelectedValue; the text boxes and date pickers bind
            // through Text or Value. Project, partner, title, bank account and direction are
            // missing from this list and are moved by the manual binding methods.
            bindings.Add(new BindingMap(comboBoxCurrency, "SelectedValue", "CURRENCY"));

            bindings.Add(new BindingMap(csTextBoxAttribute1, "Text", "BILL_ATTR_1"));
            bindings.Add(new BindingMap(csTextBoxAttribute2, "Text", "BILL_ATTR_2"));
            bindings.Add(new BindingMap(csTextBoxAttribute3, "Text", "BILL_ATTR_3"));
            bindings.Add(new BindingMap(csTextBoxAttribute4, "Text", "BILL_ATTR_4"));
            bindings.Add(new BindingMap(csTextBoxAttribute5, "Text", "BILL_ATTR_5"));
            bindings.Add(new BindingMap(textBoxSerialNumber, "Text", "BILL_ORIGINAL_SERIAL_NUMBER"));
            bindings.Add(new BindingMap(textBoxGenSerialNumber, "Text", "BILL_GENERATED_SERIAL_NUMBER"));
            bindings.Add(new BindingMap(textBoxNetSum, "Text", "NET_SUM"));
            bindings.Add(new BindingMap(textBoxTaxSum, "Text", "TAX_SUM"));
            bindings.Add(new BindingMap(textBoxTaxPercent, "Text", "TAX_PERCENT"));
            bindings.Add(new BindingMap(textBoxGrossSum, "Text", "GROSS_SUM"));
            bindings.Add(new BindingMap(textBoxRemark, "Text", "REMARK"));
            // Bound to a read-only box. Its value comes from the row, not from user input.
            bindings.Add(new BindingMap(textBoxUnpaidGross, "Text", "UNPAID_GROSS_SUM"));

            // Each date picker binds its Value, which can be DBNull when unset (see
            // dateTimePickerIssue_ValueChanged).
            bindings.Add(new BindingMap(dateTimePickerFulfillment, "Value", "FULFILLMENT_DATE"));
            bindings.Add(new BindingMap(dateTimePickerIssue, "Value", "ISSUE_DATE"));
            bindings.Add(new BindingMap(dateTimePickerPayDeadline, "Value", "ORIGINAL_PAY_DEADLINE_DATE"));
            bindings.Add(new BindingMap(dateTimePickerProjectFulfillment, "Value", "PROJECT_FULFILLMENT_DATE"));
            bindings.Add(new BindingMap(dateTimePickerActualPayDeadline, "Value", "ACTUAL_PAY_DEADLINE_DATE"));

            // a little tricky, because the combos have got the wrong values to show on Constructor. Fix: "0" -> ""
            comboBoxTitle.SelectedIndex = -1;
            // All combos start with no selection, so none shows a list item before a row is bound.
            comboBoxStatus.SelectedIndex = -1;
            comboBoxPartner.SelectedIndex = -1;
            comboBoxCurrency.SelectedIndex = -1;
            comboBoxBankAccount.SelectedIndex = -1;

            // Defaults start at today. dateTimePickerIssue_ValueChanged later moves them to the
            // chosen issue date.
            dateTimePickerActualPayDeadline.DefaultDate = DateTime.Now;
            dateTimePickerProjectFulfillment.DefaultDate = DateTime.Now;
            dateTimePickerPayDeadline.DefaultDate = DateTime.Now;
            dateTimePickerIssue.DefaultDate = DateTime.Now;
            dateTimePickerFulfillment.DefaultDate = DateTime.Now;

            // Every editable group starts disabled. c_LostFocus and EnableAll enable them per row.
            projectSelector.Enabled = false;
            groupBoxHeader.Enabled = false;
            groupBoxDirection.Enabled = false;
            groupBoxBankAccount.Enabled = false;
            groupBoxDates.Enabled = false;
            groupBoxAmmounts.Enabled = false;
            panelRemark.Enabled = false;

            // The amount boxes start disabled. EnableAmounts only lowers their Enabled state after
            // HasItemsEnable has reset it, so these initial values are overwritten on the first
            // row.
            textBoxNetSum.Enabled = false;
            textBoxTaxSum.Enabled = false;
            textBoxGrossSum.Enabled = false;
            textBoxTaxPercent.Enabled = false;
            buttonSplit.Enabled = false;

            // The handler attached here has an empty body, so tax percent edits trigger nothing in
            // this view.
            textBoxTaxPercent.TextChanged += new EventHandler(textBoxTaxPercent_TextChanged);

            AddLostFocus(this.Controls);
            EnableErrorControlColoring();
        }
        catch (Exception ex)
        {
            // Without a main form the exception is dropped silently.
            if (MainForm.Instance != null)
                Log.Instance.HandleException(ex);
        }
    }

    /// <summary>
    /// Runs when the partner action entry is chosen. The selection is cleared first, so the action
    /// text does not stay selected and reach CUSTOMER_PARTNER_NAME through
    /// ManualBinding_ControlToData.
    /// </summary>
    private void comboBoxPartner_ActionSelected(object sender, EventArgs e)
    {
        comboBoxPartner.SelectedIndex = -1;

        if (comboBoxPartner.SelectedIndex != -1)
            comboBoxPartner.SelectedIndex = -1;

        // buttonPartnerManager_Click opens the partner dialog only when dataview has rows.
        this.buttonPartnerManager_Click(sender, e);
        // Reloads the partner list after the dialog, so a partner added there can be picked.
        comboBoxPartner.ReBind();
    }

    private void comboBoxStatus_ActionSelected(object sender, EventArgs e)
    {                
        // Opens the status settings, then rebinds so new or renamed statuses appear in the list.
        MainForm.Instance.ShowSettingsInvoiceStatus();
        comboBoxStatus.ReBind();
    }

    private void comboBoxBankAccount_ActionSelected(object sender, EventArgs e)
    {
        // Opens the bank account settings, then rebinds the account list the same way.
        MainForm.Instance.ShowSettingsBankAccounts();
        comboBoxBankAccount.ReBind();
    }

    #endregion

    /// <summary>
    /// The setter also hands the tab to itemList, so the invoice and its items use the same parent
    /// tab.
    /// </summary>
    public override TabBase ParentTabBase
    {
        get { return base.ParentTabBase; }
        set 
        { 
            base.ParentTabBase = value;
            itemList.parentTabBase = value;
        }
    }    

    /// <summary>
    /// Empty body. The constructor still attaches it to TextChanged of the tax percent box.
    /// </summary>
    private void textBoxTaxPercent_TextChanged(object sender, EventArgs e)
    {
    }

    #region DataTable

    /// <summary>
    /// ItemListDataTable
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override DataTable DataTable
    {
        get { return base.DataTable; }
        // Besides storing the invoice table, the setter makes sure the DataSet holds an "invoice
        // items" table. It is created once, from the BILL_ITEMS / CORE client view schema, and
        // reused on later assignments.
        set
        {
            base.DataTable = value;
            if (value != null)
            {
                DataTable tableInvoiceItems = value.DataSet.Tables["invoice items"];
                if (tableInvoiceItems == null)
                {
                    tableInvoiceItems = ClientViews.Instance.ClientViewCollection["BILL_ITEMS", "CORE"].GenerateDataTableSchema("invoice items");
                    // The primary key on BILL_ITEM_ID makes the table reject a second row with the
                    // same item id.
                    tableInvoiceItems.PrimaryKey = new DataColumn[] { tableInvoiceItems.Columns["BILL_ITEM_ID"] };
                    value.DataSet.Tables.Add(tableInvoiceItems);
                    tableInvoiceItems.DefaultView.Sort = "BILL_ITEM_ID";
				}
				// itemList always gets the items table, whether it already existed or was just
				// created. Assigning null skips this and leaves itemList unchanged.
				itemList.DataTable = tableInvoiceItems;
			}
		}
	}
	#endregion



	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Managed components are released only on an explicit dispose; the base class is always
		// called.
		if( disposing )
		{
			if(components != null)
				components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Shows or hides the Done button by passing the value straight to its Visible property.
	/// </summary>
	public bool DoneButtonVisible
	{
		get{ return buttonViewDone.Visible; }
		set{ buttonViewDone.Visible = value; }
	}

    /// <summary>
    /// A new invoice has been added by user
    /// </summary>
    /// <param name="newRow"></param>
    protected override void InitializeNewRow(DataRow newRow)
    {
        // BillManagerBase fills the new row first and receives the row that was current before
        // New, stored in prevCurrentRow. Only then does the base class add its own initialisation.
        BillManagerBase.InitializeNewRow(newRow, prevCurrentRow);
        base.InitializeNewRow(newRow);
    }

    /// <summary>
    /// Add button clicked on view
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void New(object sender, EventArgs e)
    {
        // The current row must be captured before base.New moves to the new row, because
        // InitializeNewRow reads prevCurrentRow.
        this.prevCurrentRow = this.CurrentRow;
        base.New(sender, e);
        itemList.SelectedClinetView = Log.Instance.GetClientMessage("for Adding/Editing Items");
	}

	/// <summary>
	/// Every copy starts as a SINGLE invoice, even when the source was a MAIN split. Its generated
	/// serial number is left empty.
	/// </summary>
	protected override void InitializeCopyRow(DataRow copyRow)
	{
		copyRow["SPLIT_FLAG"] = "SINGLE"; // also if the split is copied
		copyRow["BILL_GENERATED_SERIAL_NUMBER"] = string.Empty; // we'll automatically generate this number when user saves the copied item
	}

	/// <summary>
	/// Only SINGLE and MAIN rows are copied. SPLIT, PAY_SINGLE, PAY_MAIN and any other flag get a
	/// notice instead. With no current row, nothing happens.
	/// </summary>
	public override void Copy(object sender, EventArgs e)
	{
		DataRow r = CurrentRow;
		if(r != null)
		{
			if(r["SPLIT_FLAG"].ToString() == "SINGLE" || r["SPLIT_FLAG"].ToString() == "MAIN")
			{
				base.Copy (sender, e);
			}
			else
			{
				// splitted invoice parts cannot be copied..
				Log.Instance.NotifyUser("Bill-00313589");
			}
		}
	}
        
    /// <summary>
    /// Builds the bill-to query from clientInfoBillTo. The Where text is formatted with {0} as the
    /// partner name and {1} as COMPANY_ID. The scalar result is shown with "##" replaced by line
    /// breaks. Without a current row the box is emptied. Without a COMPANY_ID the box keeps its
    /// text.
    /// </summary>
    private void RefreshBillTo()
    {
        DataRow r = CurrentRow;
        if (r != null)
        {
            try
            {
                // Single quotes are doubled for the SQL literal, so a partner named O'Neil becomes
                // O''Neil in the query.
                string name = r["CUSTOMER_PARTNER_NAME"].ToString().Replace("'", "''");
                if (r["COMPANY_ID"] != null && !r["COMPANY_ID"].Equals(DBNull.Value))
                {
                    string sqlPartner = this.clientInfoBillTo.Select + this.clientInfoBillTo.DataSource + String.Format(this.clientInfoBillTo.Where, name, r["COMPANY_ID"].ToString());

                    // Skips the database call when the query is identical to the last one, such as
                    // repeated refreshes on the same partner and company.
                    if (sqlPartnerLast != sqlPartner)
                    {
                        sqlPartnerLast = sqlPartner;

                        DataLayer.Instance.Command.CommandText = sqlPartner;
                        // Convert.ToString turns a null or DBNull result into an empty string
                        // before the replace.
                        textBoxBillTo.Text = Convert.ToString(DataLayer.Instance.Command.ExecuteScalar()).Replace("##", "\r\n");
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while building or running the query leaves the bill-to box empty.
                textBoxBillTo.Text = string.Empty;
            }
        }
        else
        {
            textBoxBillTo.Text = string.Empty;
        }
	}

		/// <summary>
		/// Empty body.
		/// </summary>
		protected void CustomizeViewForCurrentRow()
		{
		}

        /// <summary>
        /// Modified Invoice has been reverted by user by Undo button
        /// We have to revert changes on this invoice's items too
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Undo(object sender, EventArgs e)
        {
            // Rejects changes on the item rows first, inside a BeginInit/EndInit pair on the view
            // and the item list, then lets base.Undo revert the invoice row. An exception in the
            // item part is logged, and base.Undo still runs.
            try
            {
                this.FinishEditing();
                BeginInit();

                // Collects unchanged, added, deleted and original-modified item rows, so every
                // item row is reverted to its last accepted state.
                DataRow[] itemsWithChanges = this.itemList.ItemRows(
                    DataViewRowState.Unchanged
                    | DataViewRowState.Added
                    | DataViewRowState.Deleted
                    | DataViewRowState.ModifiedOriginal);

                // ItemRows may return null, and then there is nothing to revert.
                if (itemsWithChanges != null)
                {
                    foreach (DataRow r in itemsWithChanges)
                    {
                        r.RejectChanges();
                    }
                }

                EndInit();
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }

            base.Undo(sender, e);
        }

        protected override void c_LostFocus(object sender, EventArgs e)
        {
            // force end of control editing
            base.FinishEditing(); // atention! position may change here (when i was editing a combo and lost focus by pressing UP/DOWN arrow on grid itself!)

            // CurrentRow is read after FinishEditing because finishing an edit can move the
            // position, for example when the grid was left with an arrow key.
            DataRow r = CurrentRow;
            if (r != null)
            {
                //control canedit buttons
                bool RW_RIGHT = r["RIGHT4BILL"].Equals("BILL_READ_WRITE");

                // Chooses the layout by SPLIT_FLAG. RW_RIGHT is true only when RIGHT4BILL equals
                // "BILL_READ_WRITE". The split button also needs the current currency to equal the
                // literal "Saját".
                switch (r["SPLIT_FLAG"].ToString())
                {
                    // A single invoice is fully editable with write rights. Its amounts are
                    // editable only when the currency check also passes.
                    case "SINGLE":
                        this.buttonInfo.Text = Log.Instance.GetClientMessage("Invoice");
                        this.buttonSplit.Enabled = RW_RIGHT && DataPool.Instance.CurrentCurrency == "Saját";
                        this.projectSelector.Visible = true;
                        this.itemList.Visible = true;

                        this.EnablePartPayment(true);
                        this.textBoxUnpaidGross.Visible = true;
                        this.labelUnpaid.Visible = true;
                        this.buttonPayments.Visible = true;

                        this.EnableAll(RW_RIGHT);
                        this.EnableAmounts(RW_RIGHT && DataPool.Instance.CurrentCurrency == "Saját");
                        this.comboBoxStatus.Enabled = RW_RIGHT;
                        break;
                    // A main split invoice keeps its header editable but its amounts locked. The
                    // project selector is hidden and disabled, since its parts lie in other
                    // folders.
                    case "MAIN":
                        this.buttonInfo.Text = Log.Instance.GetClientMessage("Invoice splitted to more folders");
                        this.buttonSplit.Enabled = RW_RIGHT && DataPool.Instance.CurrentCurrency == "Saját";
                        this.EnableAll(RW_RIGHT);
                        this.EnableAmounts(false);
                        this.comboBoxStatus.Enabled = RW_RIGHT;

                        this.itemList.Visible = true;
                        this.EnablePartPayment(true);
                        this.textBoxUnpaidGross.Visible = true;
                        this.labelUnpaid.Visible = true;
                        this.buttonPayments.Visible = true;

                        this.projectSelector.Enabled = false;
                        this.projectSelector.Visible = false;
                        break;
                    // A split part is shown read-only with its items and project. Payment controls
                    // keep whatever the previous row left.
                    case "SPLIT":
                        this.buttonInfo.Text = Log.Instance.GetClientMessage("Split of an invoice");
                        this.buttonSplit.Enabled = RW_RIGHT && DataPool.Instance.CurrentCurrency == "Saját";
                        this.itemList.Visible = true;
                        this.projectSelector.Visible = true;
                        this.EnableAll(false);
                        break;
                    // A payment row hides the items and the unpaid amount and keeps only the
                    // payments button.
                    case "PAY_SINGLE":
                        this.buttonInfo.Text = Log.Instance.GetClientMessage("Payment of an invoice");
                        this.buttonSplit.Enabled = RW_RIGHT && DataPool.Instance.CurrentCurrency == "Saját";
                        this.projectSelector.Visible = true;
                        this.EnableAll(false);

                        this.itemList.Visible = false;
                        this.EnablePartPayment(true);
                        this.textBoxUnpaidGross.Visible = false;
                        this.labelUnpaid.Visible = false;
                        this.buttonPayments.Visible = true;

                        break;
                    // Like PAY_SINGLE, but the project selector is also hidden and disabled.
                    case "PAY_MAIN":
                        this.buttonInfo.Text = Log.Instance.GetClientMessage("Payment of an invoice splitted to more folders");
                        this.buttonSplit.Enabled = RW_RIGHT && DataPool.Instance.CurrentCurrency == "Saját";
                        this.projectSelector.Visible = true;
                        this.EnableAll(false);
                        this.projectSelector.Enabled = false;
                        this.projectSelector.Visible = false;
                        this.itemList.Visible = false;

                        this.EnablePartPayment(true);
                        this.textBoxUnpaidGross.Visible = false;
                        this.labelUnpaid.Visible = false;
                        this.buttonPayments.Visible = true;
                        break;
                    // An unknown flag is shown as raw text, and enablement stays as the previous
                    // row left it.
                    default:
                        this.buttonInfo.Text = r["SPLIT_FLAG"].ToString();
                        break;
                }


                // The row state is combined with Modified when any item row is added, deleted or
                // modified. For example, an Unchanged invoice with one edited item gives Unchanged
                // | Modified and is labelled Modified (unsaved).
                switch (DataLayer.GetDataRowState(r) | (itemList.ItemRows(DataRowState.Added | DataRowState.Deleted | DataRowState.Modified).Length > 0 ? DataRowState.Modified : DataRowState.Unchanged))
                {
                    // Detached combinations change neither the label nor its colour.
                    case DataRowState.Detached | DataRowState.Unchanged:
                    case DataRowState.Detached | DataRowState.Added:
                    case DataRowState.Detached | DataRowState.Modified:
                    case DataRowState.Detached | DataRowState.Unchanged | DataRowState.Modified:
                        break;
                    // A clean row with clean items gets the panel's back colour, clearing any
                    // earlier modified colour.
                    case DataRowState.Unchanged:
                        this.buttonInfo.BackColor = this.panel.BackColor;
                        break;
                    // A new, unsaved invoice is always made fully editable, overriding whatever
                    // the split flag branch disabled above.
                    case DataRowState.Added:
                    case DataRowState.Unchanged | DataRowState.Added:
                    case DataRowState.Added | DataRowState.Modified:
                        this.buttonInfo.Text = Log.Instance.GetClientMessage("New") + " " + this.buttonInfo.Text + "\r\n(unsaved)";
                        this.buttonInfo.BackColor = Settings.Instance.ModifiedColor;
                        this.EnableAll(true);
                        break;
                    // An edited, saved invoice gets the Modified prefix and colour, and keeps the
                    // enablement chosen by its split flag.
                    case DataRowState.Modified:
                    case DataRowState.Unchanged | DataRowState.Modified:
                            this.buttonInfo.Text = Log.Instance.GetClientMessage("Modified") + " " + this.buttonInfo.Text + "\r\n(unsaved)";
                            this.buttonInfo.BackColor = Settings.Instance.ModifiedColor;
                        break;
                }
            }
        }

        /// <summary>
        /// Position has been changed on List
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPosition_Changed(object sender, EventArgs e)
        {
            // Reapplies the whole layout for the newly current row: visibility, item list binding,
            // split flag and state, payment controls and bill-to text. With no row, it clears and
            // hides the editor instead.
            try
            {
                DataRow r = CurrentRow;
                if (r != null)
                {
                    this.HasCurrentRow(true);
                    //to editor, if row is another than one in list
                    this.itemList.BillRow = r;


                    // Called directly so the split flag and state layout applies to the new row
                    // even though no control lost focus.
                    c_LostFocus(sender, e);

                    // check if info on multiple payment option should be shown
                    if (
                        (
                          (r["PAYMENT_PARTS"] != null
                          && !r["PAYMENT_PARTS"].Equals(DBNull.Value)
                          && Convert.ToInt32(r["PAYMENT_PARTS"]) > 1)
                          ||
                         (r["PAYMENT_PARTS"] != null
                          && !r["PAYMENT_PARTS"].Equals(DBNull.Value)
                          && r["UNPAID_GROSS_SUM"] != null
                          && !r["UNPAID_GROSS_SUM"].Equals(DBNull.Value)
                          && Convert.ToDouble(r["UNPAID_GROSS_SUM"]) != 0 
                          && Convert.ToInt32(r["PAYMENT_PARTS"]) == 1)
                        )
                    )
                    {
                        // The multi-payment layout applies when PAYMENT_PARTS > 1, or when it is
                        // exactly 1 with a nonzero UNPAID_GROSS_SUM. For example, 1 part with 500
                        // unpaid comes here, while 1 part with 0 unpaid or a null PAYMENT_PARTS
                        // goes to the single-payment branch.
                        labelMultiPaymentInfo.Visible = true;
                        buttonPayments.Text = Log.Instance.GetClientMessage("More payment options ...");
                        comboBoxBankAccount.Visible = false;
                        labelBankAccount.Visible = false;
                        dateTimePickerActualPayDeadline.Visible = false;
                        labelActualPayDeadline.Visible = false;
                        this.buttonAddPayment.Visible = false;
                    }
                    else
                    {
                        // The single-payment layout. Account and pay date are re-enabled first,
                        // because the checks below may have locked them for the previous row.
                        labelMultiPaymentInfo.Visible = false;

                        buttonPayments.Text = Log.Instance.GetClientMessage("More payment options ...");
                        comboBoxBankAccount.Visible = true;
                        labelBankAccount.Visible = true;
                        dateTimePickerActualPayDeadline.Enabled = true;
                        comboBoxBankAccount.Enabled = true;

                        // check if actual paydeadline field should be displayed
                        if (r["BANK_ACCOUNT_ID"] == null || r["BANK_ACCOUNT_ID"].Equals(DBNull.Value))
                        {
                            // No bank account yet: the pay date is hidden, and the Add Payment
                            // button, docked to fill the panel, is brought on top of the other
                            // payment controls.
                            dateTimePickerActualPayDeadline.Visible = false;
                            labelActualPayDeadline.Visible = false;
                            buttonAddPayment.Visible = true;
                            buttonAddPayment.BringToFront();
                        }
                        else
                        {
                            dateTimePickerActualPayDeadline.Visible = true;
                            labelActualPayDeadline.Visible = true;
                            this.buttonAddPayment.Visible = false;

                            // after adding first payment, cash register or bank account can no longer be changed...
                            if (DataPool.Instance.QueryProjectProperty(r["BANK_ACCOUNT_ID"], "PROJECT_TYPE").ToString() != "BANK_ACCOUNT")
                            {
                                // When the account's PROJECT_TYPE is not BANK_ACCOUNT, the account
                                // selector is hidden and the pay date locked.
                                this.comboBoxBankAccount.Visible = false;
                                this.labelBankAccount.Visible = false;
                                this.dateTimePickerActualPayDeadline.Enabled = false;
                            }
                            else if (DataLayer.GetDataRowState(r) != DataRowState.Added
                                && DataPool.Instance.QueryProjectProperty(r["BANK_ACCOUNT_ID"], "BANK_ACCOUNT_CURRENCY").ToString() != r["CURRENCY"].ToString())
                            {
                                // A saved invoice whose account currency differs from its own
                                // currency gets the account and pay date locked. New rows skip
                                // this check.
                                this.comboBoxBankAccount.Enabled = false;
                                this.dateTimePickerActualPayDeadline.Enabled = false;
                            }
                        }
                    }

                    // refresh actual enabled/not enabled status of methods concerning BillTo data
                    RefreshBillTo();

                }
                else
                {
                    // With no row, the editor is hidden and disabled, and the item list is
                    // detached from any bill.
                    this.HasCurrentRow(false);
                    this.itemList.BillRow = null;
                    this.buttonSplit.Enabled = false;
                    this.EnableAll(false);

                    // The direction handlers are removed while both radio buttons are cleared.
                    // Otherwise radioButtonDirection_CheckedChanged would write a direction into
                    // the binding's current row.
                    radioButtonOutgoing.CheckedChanged -= new EventHandler(radioButtonDirection_CheckedChanged);
                    radioButtonIncoming.CheckedChanged -= new EventHandler(radioButtonDirection_CheckedChanged);
                    this.radioButtonOutgoing.Checked = false;
                    this.radioButtonIncoming.Checked = false;
                    this.panel.BackColor = SystemColors.Control;
                    radioButtonOutgoing.CheckedChanged += new EventHandler(radioButtonDirection_CheckedChanged);
                    radioButtonIncoming.CheckedChanged += new EventHandler(radioButtonDirection_CheckedChanged);

                    // Clears the project selector, status and currency, so no values from the last
                    // row remain visible.
                    this.projectSelector.SelectedProjectId = null;
                    this.comboBoxStatus.Text = "";
                    this.comboBoxCurrency.Text = "";



                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        /// <summary>
        /// Shows or hides the editor panels, and the whole control too when the base flag
        /// visibleIfHasCurrentRow is set.
        /// </summary>
        protected void HasCurrentRow(bool hasCurrentRow)
        {
            this.panel.Visible = hasCurrentRow;
            this.splitter1.Visible = hasCurrentRow;
            this.panelSelector.Visible = hasCurrentRow;

            if (this.visibleIfHasCurrentRow)
                this.Visible = hasCurrentRow;
        }

        /// <summary>
        /// Enables or disables all control
        /// </summary>
        /// <param name="enable"></param>
		private void EnableAll(bool enable)
		{
			// Sets every editing area to the same state. The item list gets the inverse as
			// ReadOnly.
			projectSelector.Enabled = enable;
			groupBoxHeader.Enabled = enable;
			groupBoxDirection.Enabled = enable;
			groupBoxBankAccount.Enabled = enable;
			groupBoxDates.Enabled = enable;
			groupBoxPartner.Enabled = enable;
			panelRemark.Enabled = enable;
            itemList.ReadOnly = (!enable);
			// EnableAmounts sets groupBoxAmmounts to true, so the assignment at the end of this
			// method is what leaves it equal to enable.
			EnableAmounts(enable);
			comboBoxBankAccount.Enabled = enable;
			dateTimePickerActualPayDeadline.Enabled = enable;

			groupBoxAmmounts.Enabled = enable;

		}

		/// <summary>
		/// The amount group itself is always enabled here. Its contents follow enable, the presence
		/// of items and the currency check.
		/// </summary>
		private void EnableAmounts(bool enable)
		{
			groupBoxAmmounts.Enabled = true;
			// Set before GetItemAmounts, which writes item totals back into the boxes only while
			// itemList.Enabled is true.
			itemList.Enabled = enable && (DataPool.Instance.CurrentCurrency == "Saját");
			// HasItemsEnable resets the four amount boxes to the opposite of "has items" before
			// the lines below narrow them further.
			HasItemsEnable(GetItemAmounts());
			// Each box ends up enabled only with no items, enable true and the currency "Saját".
			// For example, with items present, HasItemsEnable leaves false and the AND keeps it
			// false.
			textBoxNetSum.Enabled = textBoxNetSum.Enabled && enable!=false && DataPool.Instance.CurrentCurrency == "Saját";
			textBoxTaxSum.Enabled = textBoxTaxSum.Enabled && enable!=false && DataPool.Instance.CurrentCurrency == "Saját";
			textBoxGrossSum.Enabled = textBoxGrossSum.Enabled && enable!=false && DataPool.Instance.CurrentCurrency == "Saját";
			textBoxTaxPercent.Enabled = textBoxTaxPercent.Enabled && enable!=false && DataPool.Instance.CurrentCurrency == "Saját";
			comboBoxCurrency.Enabled = enable && DataPool.Instance.CurrentCurrency == "Saját";
			comboBoxStatus.Enabled = enable;
			buttonCalculate.Enabled = enable;
		}

		/// <summary>
		/// Always enables the amount group. Only the payments button follows enable.
		/// </summary>
		private void EnablePartPayment(bool enable)
		{
			groupBoxAmmounts.Enabled = true;
			buttonPayments.Enabled = enable;
		}

		private void comboBoxStatus_SelectedValueChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Copies the fields that have no BindingMap from the current row into the controls, and
		/// sets the direction colours and print button.
		/// </summary>
		protected override void OnManualBinding_DataToControl(object sender, EventArgs e)
		{
            DataRow r = CurrentRow;
			if(r != null)
			{
				projectSelector.SelectedProjectId = r["PROJECT_ID"];
				comboBoxPartner.SetText(r["CUSTOMER_PARTNER_NAME"].ToString());
				comboBoxTitle.SetText( r["BILL_TITLE"].ToString() );
				comboBoxBankAccount.SelectedValue = r["BANK_ACCOUNT_ID"];
				// Both sides are object, so != compares references. Any non-null value that is not
				// the same instance as the row's value is assigned once more.
				if(comboBoxBankAccount.SelectedValue != null
					&& !comboBoxBankAccount.SelectedValue.Equals(DBNull.Value) 
					&& comboBoxBankAccount.SelectedValue != r["BANK_ACCOUNT_ID"]
					)
					comboBoxBankAccount.SelectedValue = r["BANK_ACCOUNT_ID"];

				// Only OUTGOING invoices show the print button. INCOMING and unset directions hide
				// it, and unset uses the system colour.
				if(r["BILL_DIRECTION"].Equals("OUTGOING"))
				{
					radioButtonOutgoing.Checked = true;
					panel.BackColor = Settings.Instance.OutgoingColor;
					itemList.BackColor = Settings.Instance.OutgoingColor;
					labelItemListInfo.BackColor = Settings.Instance.OutgoingColor;
					buttonPrint.Visible = true;
				}
				else if(r["BILL_DIRECTION"].Equals("INCOMING"))
				{
					radioButtonIncoming.Checked = true;
					panel.BackColor = Settings.Instance.IncomingColor;
					itemList.BackColor = Settings.Instance.IncomingColor;
					labelItemListInfo.BackColor = Settings.Instance.IncomingColor;
					buttonPrint.Visible = false;
				}
				else
				{
					radioButtonOutgoing.Checked = false;
					radioButtonIncoming.Checked = false;
					panel.BackColor = SystemColors.Control;
					itemList.BackColor = SystemColors.Control;
					labelItemListInfo.BackColor = SystemColors.Control;
					buttonPrint.Visible = false;
				}
				buttonPrint.BackColor = SystemColors.Control;
			}

		}

		/// <summary>
		/// Writes partner, title and bank account back into the current row when their combos
		/// change. It is skipped while the position is changing, so loading a row does not write
		/// the row's own values back.
		/// </summary>
		private void ManualBinding_ControlToData(object sender, EventArgs e)
		{
			if(CurrentRow != null && ! IsbeingPosition_Changing)
			{

					if(sender is CSComboBox)
					{
						CSComboBox combo = (CSComboBox)sender;

						// Dispatches on the control's Name, so renaming a combo silently stops its
						// write-back.
						switch(combo.Name)
						{
							case "comboBoxPartner"  :
							{
								// Partner text is stored as typed, and the bill-to box is
								// refreshed for the new name.
								CurrentRow["CUSTOMER_PARTNER_NAME"] = combo.Text;
								RefreshBillTo();
							}
								break;
							case "comboBoxTitle"  : 
							{
								CurrentRow["BILL_TITLE"] = combo.Text;
							}
								break;
							case "comboBoxBankAccount":
							{
								// A null selection is stored as DBNull, which the check below
								// treats as no account.
								if(combo.SelectedValue != null)
								{
									CurrentRow["BANK_ACCOUNT_ID"] = combo.SelectedValue;
								}
								else
								{
									CurrentRow["BANK_ACCOUNT_ID"] = DBNull.Value;
								}

								// check if actual pay deadline field should displayed
                                if (CurrentRow["BANK_ACCOUNT_ID"].Equals(DBNull.Value))
								{
									dateTimePickerActualPayDeadline.Visible = false;
									labelActualPayDeadline.Visible = false;
								}
								else
								{
									dateTimePickerActualPayDeadline.Visible = true;
									labelActualPayDeadline.Visible = true;
								}
								break;
							}

						}

					}
			}
		}

		/// <summary>
		/// Handles a new folder choice in the project tree. The pending edit is committed first, so
		/// a switch between invoices cannot overwrite the row.
		/// </summary>
		private void projectSelector_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            DataRow r = CurrentRow;
            if (r != null && !IsbeingPosition_Changing)
			{
				// force finish any editin current row, in order not to 
				// get overwritten when user switches beetwen invoices...
				this.BindingContext[dataview].EndCurrentEdit();

				// change project id of current row only if user changed it
                if (r["PROJECT_ID"] == null
					|| r["PROJECT_ID"].Equals(DBNull.Value)
                    || Convert.ToInt32(r["PROJECT_ID"]) != Convert.ToInt32(projectSelector.SelectedProjectId)
					)
				{
					// warn user only if data is in normal state
					DialogResult dgrResult = DialogResult.Cancel;
					// New rows, or a cleared warning flag, skip the prompt, leaving dgrResult at
					// Cancel. Otherwise the prompt's answer is stored, and Ignore rejects the
					// change. Any other answer applies it.
					if(CurrentRow.RowState == DataRowState.Added 
						|| (!projectIdChangeWarning)
						|| (dgrResult = Log.Instance.NotifyUser("Bill-00322196", "Bill-00322251", "Bill-00322271", "Bill-00322279")) != DialogResult.Ignore)
					{
						// OK applies the change and also switches the warning off for later
						// changes.
						if(dgrResult == DialogResult.OK)
							projectIdChangeWarning = false;

						r["PROJECT_ID"] = projectSelector.SelectedProjectId;
						if(r["COMPANY_ID"] == null
							|| r["COMPANY_ID"].Equals(DBNull.Value)
							|| Convert.ToInt32(r["COMPANY_ID"]) != Convert.ToInt32(projectSelector.SelectedCompanyId)
							)
						{
							// A project in another company also changes COMPANY_ID, and the
							// partner and account lists are refiltered to it.
							r["COMPANY_ID"] = projectSelector.SelectedCompanyId;
							FilterComboBoxes();
						}
					}

					// On Ignore, the selector is moved back to the project still stored in the
					// row.
					if(dgrResult == DialogResult.Ignore)
						projectSelector.SelectedProjectId = r["PROJECT_ID"];

				}


			}
		}


		/// <summary>
		/// Writes the direction for both the checked and the unchecked button. Switching from
		/// outgoing to incoming fires twice: the unchecked outgoing button writes INCOMING, then
		/// the checked incoming button writes INCOMING again.
		/// </summary>
		protected virtual void radioButtonDirection_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!IsbeingPosition_Changing)
			{
                // Takes the row from the binding manager's Current rather than from CurrentRow.
                DataRow r = ((DataRowView)this.BindingContext[dataview].Current).Row;
				bool ch = ((RadioButton)sender).Checked;

				if(sender == radioButtonOutgoing)
				{
					if(ch) 
                    {
						r["BILL_DIRECTION"] = "OUTGOING";
						buttonPrint.Visible = true;
					}
					else
                    {
						r["BILL_DIRECTION"] = "INCOMING";
						buttonPrint.Visible = false;
					}
				}
				else
				{
					if(ch)
                    {
						r["BILL_DIRECTION"] = "INCOMING";
						buttonPrint.Visible = false;
					}
					else
                    {
						r["BILL_DIRECTION"] = "OUTGOING";
						buttonPrint.Visible = true;
					}
				}

				 // The colours follow the buttons' final states, so a state with neither button
				 // checked falls back to the system colour.
				 if(radioButtonOutgoing.Checked) 
                 {
					panel.BackColor = Settings.Instance.OutgoingColor;
					itemList.BackColor = Settings.Instance.OutgoingColor;
					labelItemListInfo.BackColor = Settings.Instance.OutgoingColor;
				}
                else if (radioButtonIncoming.Checked) 
                { 
                    panel.BackColor = Settings.Instance.IncomingColor;
                    itemList.BackColor = Settings.Instance.IncomingColor;
                    labelItemListInfo.BackColor = Settings.Instance.IncomingColor;
                }
                else 
                { 
                    panel.BackColor = SystemColors.Control; 
                    itemList.BackColor = SystemColors.Control;
                    labelItemListInfo.BackColor = SystemColors.Control;
                }

				buttonPrint.BackColor = SystemColors.Control;


			}
		}

		/// <summary>
		/// When items exist, the totals come from them: the info label shows and the calculate
		/// button and manual amount boxes are turned off.
		/// </summary>
		private void HasItemsEnable(bool hasItems)
		{
			labelInfoItemsCalcAmount.Visible = hasItems;
			buttonCalculate.Visible = ! hasItems;
			textBoxNetSum.Enabled = !hasItems;
			textBoxTaxPercent.Enabled = !hasItems;
			textBoxTaxSum.Enabled = !hasItems;
			textBoxGrossSum.Enabled = !hasItems;
		}

		/// <summary>
		/// Finishes the item list first, then refreshes the totals from the items, and only then
		/// finishes the invoice row, so it is saved with up-to-date amounts.
		/// </summary>
		public override void FinishEditing()
		{
			itemList.FinishEditing();
            HasItemsEnable(GetItemAmounts());
			base.FinishEditing(); // fix for SQL1008 -> finish editing after finishing itemlist
		}

        /// <summary>
        /// The base view enters init before the item list, and EndInit leaves in the reverse order.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            itemList.BeginInit();
        }

        public override void EndInit()
        {
            itemList.EndInit();
            base.EndInit();
        }

		/// <summary>
		/// Saves the invoice and opens the split dialog. A stored OK in DgrSave means the user
		/// chose not to be asked, and an Ignore answer cancels. The dialog opens only when rows
		/// remain and the save succeeded.
		/// </summary>
		protected void buttonSplit_Click(object sender, System.EventArgs e)
		{
			try
			{
				FinishEditing();
				if(CurrentRow != null)
				{
					// ask for save, if 'Cancel' it will just open form with last saved state
					if(Calmelix.Core.DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged
						&& parentTabBase.DgrSave != DialogResult.OK
						)
					{
						// The answer is stored in DgrSave, so a "don't ask" choice is remembered
						// by the parent tab for the next action.
						if((parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Split Invoice' form. Continue?", 
							"Save, don't ask", "Save", "Cancel")) == DialogResult.Ignore)
							return;
					}

					parentTabBase.SaveMasterRow(CurrentRow);
					if(dataview.Count > 0 && parentTabBase.io.saveSuccess)
					{
						BillSplit billsplit = null;

						try
						{
                            billsplit = (BillSplit)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillSplit", 
                                "Calmelix.Modules.Bill", false, true);
						}
						catch
						{
							// If the split form cannot be created, the user gets a notice and
							// nothing else happens.
							Log.Instance.NotifyUser("Bill-00324461", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						billsplit.Mode = "Invoice";
						billsplit.BillRow = CurrentRow;
						parentTabBase.ShowDialog(billsplit, true);

						if(billsplit.HasBeenSaved)
						{

							// A stored OK or Cancel skips the reload question. An OK or Abort
							// result then reloads the saved invoice.
							if(parentTabBase.DgrReload != DialogResult.OK && parentTabBase.DgrReload != DialogResult.Cancel)
							{
								parentTabBase.DgrReload = Log.Instance.NotifyUser("Would you like reload data to reflect modifications that has been made (splitting)? \r\nNote: if the splitted invoice does not satisfy current filter criteria, it will not show up after refresh.", "Reload, don't ask", "Reload", "Cancel", "Cancel, don't ask");						
							}
							if(parentTabBase.DgrReload == DialogResult.OK || parentTabBase.DgrReload == DialogResult.Abort)
							{
								parentTabBase.LoadMasterRow(CurrentRow);
							}
						}
					}

				}
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);						
			}
		}

		/// <summary>
		/// With no handler on ButtonPaymentsClicked, it saves the invoice and opens the payment
		/// dialog, asking to reload afterwards the same way buttonSplit_Click does.
		/// </summary>
		private void buttonPayments_Click(object sender, EventArgs e)
		{
			if(ButtonPaymentsClicked != null)
			{
				ButtonPaymentsClicked(sender, e);
				return;
			}


			try
			{
				if(CurrentRow != null)
				{
					FinishEditing();
					// ask for save, if 'Cancel' it will just open form with last saved state
					if(Calmelix.Core.DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged
						&& parentTabBase.DgrSave != DialogResult.OK
						)
					{
						if((parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Payments' form. Continue?", 
							"Save, don't ask", "Save", "Cancel")) == DialogResult.Ignore)
							return;
					}

					// Automatic requery is switched off only for this save. The finally block
					// restores it even when SaveMasterRow throws.
					bool cachedAuoto = parentTabBase.io.autoRequery;
					try
					{
						parentTabBase.io.autoRequery = false;
						parentTabBase.SaveMasterRow(CurrentRow);
					}
					finally
					{
						parentTabBase.io.autoRequery = cachedAuoto;
					}

					if(dataview.Count > 0 && parentTabBase.io.saveSuccess)
					{
						BillPayment billpayment = null;
						try
						{
                            billpayment = (BillPayment)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillPayment",
                                "Calmelix.Modules.Bill", false, true);
						}
						catch
						{
							Log.Instance.NotifyUser("Bill-00324461", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return;
						}
						billpayment.BillRow = CurrentRow;

						parentTabBase.ShowDialog(billpayment, true);

						if(billpayment.HasBeenSaved)
						{

							if(parentTabBase.DgrReload != DialogResult.OK && parentTabBase.DgrReload != DialogResult.Cancel)
							{
								parentTabBase.DgrReload = Log.Instance.NotifyUser("Would you like reload data to reflect modifications that has been made to payments? \r\nNote: if the modified invoice does not satisfy current filter criteria, it will not show up after refresh.", "Reload, don't ask", "Reload", "Cancel", "Cancel, don't ask");						

							}
							if(parentTabBase.DgrReload == DialogResult.OK || parentTabBase.DgrReload == DialogResult.Abort)
							{
								parentTabBase.LoadMasterRow(CurrentRow);
							}
						}
					}

				}
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);						
			}
		}

        /// <summary>
        /// Opens the partner editor for the current partner name. Its own invoice buttons are
        /// turned off so it works as a picker with OK and Cancel.
        /// </summary>
        private void buttonPartnerManager_Click(object sender, EventArgs e)
        {
            if (dataview.Count > 0)
            {
                PartnerInsert partnerInsert =
                    (PartnerInsert)MainForm.Instance.ManifestForm("Calmelix.Modules.Company.PartnerInsert",
                    "Calmelix.Modules.Company",
                    MainForm.ShowMode.BySettings,
                    true,
                    new object[] { CurrentRow["CUSTOMER_PARTNER_NAME"].ToString() });

                // When a partner is chosen there, partnerManager_ParnterToBillClicked puts its
                // name into this invoice.
                partnerInsert.ParnterToBillClicked += new PartnerManager.PartnerToBillEventHandler(this.partnerManager_ParnterToBillClicked);
                partnerInsert.CostumizeViewTopButtons(true);
                partnerInsert.HideNewTool();

                // force: to get the 'OK' and 'Cancel' buttons and hide new invoice/ view invoice lists
                partnerInsert.theView.HasInvoiceListButtons = false;
                partnerInsert.theView.HasNewInvoiceButtons = false;

                this.parentTabBase.ShowDialog(partnerInsert, true);

            }
        }
        
        /// <summary>
        /// Rebinds the partner list, including the newly chosen partner, refilters it by company,
        /// then sets the name. Setting the text goes through ManualBinding_ControlToData into
        /// CUSTOMER_PARTNER_NAME before EndCurrentEdit commits it.
        /// </summary>
        private void partnerManager_ParnterToBillClicked(string partnerName)
        {
            if (CurrentRow != null)
            {
                this.comboBoxPartner.BindComboDatasource(DataPool.Instance.Partners, "PARTNER_NAME", "PARTNER_NAME", string.Empty, string.Empty, true);
                this.FilterComboBoxes();

                this.comboBoxPartner.SetText(partnerName);

                BindingContext[dataview].EndCurrentEdit();

            }
        }

		/// <summary>
		/// Prints the current invoice: saves it, reloads it, writes the logo and the HTML invoice
		/// to the document folder, and opens a PDF or, failing that, the HTML file. Print start and
		/// finish events frame the work. The save check here looks at the whole table, not only the
		/// current row.
		/// </summary>
		public void PrintView (object sender, EventArgs e)
		{
			FinishEditing();
			if(CurrentRow != null)
			{

				// ask for save, if 'Cancel' it will just open form with last saved state
				if(Calmelix.Core.DataLayer.IsDataTableChanged(dataview.Table)
					&& parentTabBase.DgrSave != DialogResult.OK
					)
				{
					if((parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before printing invoices. Continue?", 
						"Save, don't ask", "Save", "Cancel")) == DialogResult.Ignore)
						return;
				}

				bool cachedAuoto = parentTabBase.io.autoRequery;
				try
				{
					parentTabBase.io.autoRequery = false;
					parentTabBase.SaveMasterRow(CurrentRow);
				}
				finally
				{
					parentTabBase.io.autoRequery = cachedAuoto;
				}
	
				try
				{
					if(dataview.Count > 0 && parentTabBase.io.saveSuccess)
					{
						Log.Instance.BeginJob("Preparing invoice for printing ...");
						
						// force load, to avoid EXCEPTIONS SQL002 (wrong timestamp into database) that damages the current invoice's database record 
						try
						{
							// A reload failure is ignored, and printing goes on with the row as it
							// is.
							parentTabBase.LoadMasterRow(CurrentRow);
						}
						catch (Exception ) {}

						DataRow r = CurrentRow;
						if(r != null)
						{
							// html-print -- 
							object signumHtml = null;

							object name;
							object street;
							object postCode; 
							object city; 
							object country; 
							object taxNumber; 
							object bankAccount; 
							object telephone; 
							object mobile; 


							// The partner and bank values come back through out parameters. The
							// HTML built below reads none of them.
							Calmelix.Core.DataLayer.Instance.P_PRINT_BILL_GETDATA(r["BILL_ID"] 
								,out name
								,out street
								,out postCode
								,out city
								,out country
								,out taxNumber
								,out bankAccount
								,out telephone
								,out mobile);
							

							// print event -- start
							Calmelix.Core.DataLayer.Instance.F_PRINT_BILL_EVENT(r["BILL_ID"], "PRINT_START");

							// get picture and create file
							string signum;
							byte[] picture = (byte[])Calmelix.Core.DataLayer.Instance.GetHTMLInvoiceLogo(Convert.ToInt32(r["BILL_ID"]), out signum);
							

							if(picture != null)
							{

								// The logo is written under the name returned in signum,
								// lowercased with the folder path, and replaces any file of that
								// name.
								string logoFile = MainForm.CalmelixDocFolder.ToLower() + signum.ToLower();
								BinaryWriter bw = new BinaryWriter(new FileStream(logoFile, FileMode.Create));
								bw.Write(picture);
                                bw.Close();


							}


							signumHtml = Calmelix.Core.DataLayer.Instance.GetHTMLInvoice(Convert.ToInt32(r["BILL_ID"]), null);
							string html = (string)signumHtml;

                            
                            
                            // The output name follows the pattern Invoice_yyyyMMdd_HHmmss.html, so
                            // prints within the same second overwrite each other.
                            string file = MainForm.CalmelixDocFolder + "Invoice_" + System.DateTime.Now.ToString("yyyyMMdd") + "_" + System.DateTime.Now.ToString("HHmmss") + ".html";

							FileStream fs=new FileStream(file, FileMode.Create);
							// GetBytes emits no byte order mark, so the file holds only the
							// encoded HTML.
							UTF8Encoding encoding = new UTF8Encoding();
							byte[] encodedBytes = encoding.GetBytes(html);
							 
							
							fs.Write(encodedBytes, 0, encodedBytes.Length);
							fs.Close();

							// html to PDF
							try
							{
								// If converting to PDF or opening it throws, the HTML file is
								// opened instead.
								string uri = MainForm.HTMLtoPDF(file);
								Process.Start(uri);
							}
							catch
							{
								MainForm.OpenDocument(file);
							}


							Calmelix.Core.DataLayer.Instance.F_PRINT_BILL_EVENT(r["BILL_ID"], "PRINT_FINISHED");


						}
					}
				}
				catch (Exception ex)
				{
					// Wraps the message with a localized prefix before handing it to Log.
					Exception ex2 = new Exception(Log.Instance.GetClientMessage("Invoice cannot be printed due to: ") + "\r\n" + ex.Message);
					Log.Instance.HandleException(ex2);
					// Known error texts set the RowError to the name of the matching panel. The
					// refresh below then shows it through the view's error colouring.
					if (ex.Message.IndexOf("Invoice Date or Due Date is not specified!") != -1)
						CurrentRow.RowError = this.panelDates.Name;
					if (ex.Message.IndexOf("ITEM-018") != -1)
						CurrentRow.RowError = this.panelPartner.Name;
					if (ex.Message.Contains("BILL-076") || ex.Message.Contains("Invoice should have at least one item to be printed!"))
						CurrentRow.RowError = this.groupBoxItemList.Name;
					Position_Changed(sender, e);
				}
				finally
				{
					// The busy job started above is ended in every case, including the save or
					// error paths.
					Log.Instance.EndJob();
				}
			}
		}

		/// <summary>
		/// A set issue date becomes the default for the other four pickers. A cleared issue date,
		/// which is DBNull, leaves their defaults unchanged.
		/// </summary>
		private void dateTimePickerIssue_ValueChanged(object sender, System.EventArgs e)
		{
			if(dateTimePickerIssue.Value != DBNull.Value)
			{
				dateTimePickerFulfillment.DefaultDate = dateTimePickerIssue.Value;
				dateTimePickerProjectFulfillment.DefaultDate = dateTimePickerIssue.Value;
				dateTimePickerActualPayDeadline.DefaultDate = dateTimePickerIssue.Value;
				dateTimePickerPayDeadline.DefaultDate = dateTimePickerIssue.Value;
			}
		}

		/// <summary>
		/// Computes the amounts from the four boxes and commits them to the row. A false result
		/// forces the bubble help to show.
		/// </summary>
		private void buttonCalculate_Click(object sender, System.EventArgs e)
		{
			if(CurrentRow != null)
			{
				bool tmp;
				tmp = InvoiceIO.CalculateAmounts( (TextBox)textBoxNetSum, (TextBox)textBoxGrossSum, (TextBox)textBoxTaxSum, (TextBox)textBoxTaxPercent, false);
				BindingContext[dataview].EndCurrentEdit();
				if(!tmp)
				{
					BubbleHelp.BeginForceNext();
					BubbleHelp.Show(this);
					BubbleHelp.EndForceNext();
				}

			}
		}

		/// <summary>
		/// Resolves the control name through BubbleHelp first, then asks both the base view and the
		/// item list for the coordinates.
		/// </summary>
		public override void GetScreenCoordinateOf(string pointName, bool ignoreInvisible)
		{
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this, ignoreInvisible);

			base.GetScreenCoordinateOf(pointName, ignoreInvisible);
			itemList.GetScreenCoordinateOf(pointName);
		}

		/// <summary>
		/// Limits the partner and bank account lists to the current row's COMPANY_ID. For example,
		/// company 7 gives "COMPANY_ID = 7 or ...". With no row, the fixed marker text is put in
		/// place of the id.
		/// </summary>
		protected override void FilterComboBoxes()
		{
			object company;
            if (CurrentRow != null)
            {
                company = CurrentRow["COMPANY_ID"];
			}
			else
			{
                company = "DELETE FILTER ON COMBO";
			}

			string strFilter = String.Format("COMPANY_ID = {0}", company);

			// The or clause keeps the add-new-partner action entry in the list whatever the
			// company.
			comboBoxPartner.SetRowFilter(strFilter + " or PARTNER_NAME = \"** ADD NEW PARTNER / CUSTOMER **\"");
			// Accounts with no id, and the action entry with id -1, stay visible next to the
			// company's accounts.
			comboBoxBankAccount.SetRowFilter(strFilter + " or BANK_ACCOUNT_ID is NULL or BANK_ACCOUNT_ID = -1", false);
		}

		#region Designer metódusok
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSFinancialView));
            this.panelSelector = new System.Windows.Forms.Panel();
            this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
            this.buttonSplit = new System.Windows.Forms.Button();
            this.richTextBoxExSPlitInfo = new Calmelix.Core.Controls.RichTextBoxEx();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel = new System.Windows.Forms.Panel();
            this.groupBoxItemList = new System.Windows.Forms.GroupBox();
            this.labelItemListInfo = new System.Windows.Forms.Label();
            this.itemList = new Calmelix.Modules.Bill.Controls.CSBillItemList();
            this.groupBoxAmmounts = new System.Windows.Forms.GroupBox();
            this.panelAmmounts = new System.Windows.Forms.Panel();
            this.textBoxUnpaidGross = new Calmelix.Core.Controls.CSTextBox();
            this.labelUnpaid = new System.Windows.Forms.Label();
            this.buttonCalculate = new System.Windows.Forms.Button();
            this.textBoxTaxPercent = new Calmelix.Core.Controls.CSTextBox();
            this.comboBoxCurrency = new Calmelix.Core.Controls.CSComboBox();
            this.textBoxGrossSum = new Calmelix.Core.Controls.CSTextBox();
            this.textBoxTaxSum = new Calmelix.Core.Controls.CSTextBox();
            this.textBoxNetSum = new Calmelix.Core.Controls.CSTextBox();
            this.labelGrossSum = new System.Windows.Forms.Label();
            this.labelTaxSum = new System.Windows.Forms.Label();
            this.labelTaxPercent = new System.Windows.Forms.Label();
            this.labelNetSum = new System.Windows.Forms.Label();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.labelInfoItemsCalcAmount = new System.Windows.Forms.Label();
            this.panelUpper = new System.Windows.Forms.Panel();
            this.buttonInfo = new System.Windows.Forms.Label();
            this.groupBoxDates = new System.Windows.Forms.GroupBox();
            this.panelDates = new System.Windows.Forms.Panel();
            this.dateTimePickerProjectFulfillment = new Calmelix.Core.Controls.CSDateTimePicker();
            this.dateTimePickerPayDeadline = new Calmelix.Core.Controls.CSDateTimePicker();
            this.dateTimePickerIssue = new Calmelix.Core.Controls.CSDateTimePicker();
            this.dateTimePickerFulfillment = new Calmelix.Core.Controls.CSDateTimePicker();
            this.labelProjectFulfillment = new System.Windows.Forms.Label();
            this.labelPayDeadline = new System.Windows.Forms.Label();
            this.labelIssue = new System.Windows.Forms.Label();
            this.labelFulfillment = new System.Windows.Forms.Label();
            this.groupBoxPartner = new System.Windows.Forms.GroupBox();
            this.panelPartner = new System.Windows.Forms.Panel();
            this.labelBillTo = new System.Windows.Forms.Label();
            this.textBoxBillTo = new Calmelix.Core.Controls.CSTextBox();
            this.comboBoxPartner = new Calmelix.Core.Controls.CSComboBox();
            this.buttonPartnerManager = new System.Windows.Forms.Button();
            this.labelPartner = new System.Windows.Forms.Label();
            this.groupBoxBankAccount = new System.Windows.Forms.GroupBox();
            this.panelBankAccount = new System.Windows.Forms.Panel();
            this.comboBoxStatus = new Calmelix.Core.Controls.CSComboBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.panelDirection = new System.Windows.Forms.Panel();
            this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
            this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
            this.groupBoxHeader = new System.Windows.Forms.GroupBox();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.comboBoxTitle = new Calmelix.Core.Controls.CSComboBox();
            this.textBoxGenSerialNumber = new Calmelix.Core.Controls.CSTextBox();
            this.textBoxSerialNumber = new Calmelix.Core.Controls.CSTextBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelGenSerialNumber = new System.Windows.Forms.Label();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panelLower = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageRemark = new System.Windows.Forms.TabPage();
            this.panelRemark = new System.Windows.Forms.Panel();
            this.textBoxRemark = new Calmelix.Core.Controls.CSTextBox();
            this.tabPageAttributes = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.csTextBoxAttribute5 = new Calmelix.Core.Controls.CSTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.csTextBoxAttribute4 = new Calmelix.Core.Controls.CSTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.csTextBoxAttribute3 = new Calmelix.Core.Controls.CSTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.csTextBoxAttribute2 = new Calmelix.Core.Controls.CSTextBox();
            this.labelAttribute1 = new System.Windows.Forms.Label();
            this.csTextBoxAttribute1 = new Calmelix.Core.Controls.CSTextBox();
            this.groupBoxPayment = new System.Windows.Forms.GroupBox();
            this.panelStatus2 = new System.Windows.Forms.Panel();
            this.buttonAddPayment = new System.Windows.Forms.Button();
            this.comboBoxBankAccount = new Calmelix.Core.Controls.CSComboBox();
            this.labelBankAccount = new System.Windows.Forms.Label();
            this.dateTimePickerActualPayDeadline = new Calmelix.Core.Controls.CSDateTimePicker();
            this.labelActualPayDeadline = new System.Windows.Forms.Label();
            this.labelMultiPaymentInfo = new System.Windows.Forms.Label();
            this.buttonPayments = new System.Windows.Forms.Button();
            this.panelButtonBottom = new System.Windows.Forms.Panel();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonAttachedDocuments = new System.Windows.Forms.Button();
            this.buttonViewCancel = new System.Windows.Forms.Button();
            this.buttonViewDone = new System.Windows.Forms.Button();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelSelector.SuspendLayout();
            this.panel.SuspendLayout();
            this.groupBoxItemList.SuspendLayout();
            this.groupBoxAmmounts.SuspendLayout();
            this.panelAmmounts.SuspendLayout();
            this.panelUpper.SuspendLayout();
            this.groupBoxDates.SuspendLayout();
            this.panelDates.SuspendLayout();
            this.groupBoxPartner.SuspendLayout();
            this.panelPartner.SuspendLayout();
            this.groupBoxBankAccount.SuspendLayout();
            this.panelBankAccount.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.panelDirection.SuspendLayout();
            this.groupBoxHeader.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelLower.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageRemark.SuspendLayout();
            this.panelRemark.SuspendLayout();
            this.tabPageAttributes.SuspendLayout();
            this.groupBoxPayment.SuspendLayout();
            this.panelStatus2.SuspendLayout();
            this.panelButtonBottom.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSelector
            // 
            this.panelSelector.BackColor = System.Drawing.SystemColors.Control;
            this.panelSelector.Controls.Add(this.projectSelector);
            this.panelSelector.Controls.Add(this.buttonSplit);
            this.panelSelector.Controls.Add(this.richTextBoxExSPlitInfo);
            this.panelSelector.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSelector.Location = new System.Drawing.Point(0, 0);
            this.panelSelector.Name = "panelSelector";
            this.panelSelector.Size = new System.Drawing.Size(240, 591);
            this.panelSelector.TabIndex = 70;
            // 
            // projectSelector
            // 
            this.projectSelector.AllowDrop = true;
            this.projectSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
            this.projectSelector.ComboBoxMethod_SelectedValue = 0;
            this.projectSelector.ComboBoxProjectFilters_SelectedIndex = -1;
            this.projectSelector.Location = new System.Drawing.Point(0, 0);
            this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.View;
            this.projectSelector.Name = "projectSelector";
            this.projectSelector.SelectedProjectId = null;
            this.projectSelector.Size = new System.Drawing.Size(240, 544);
            this.projectSelector.TabIndex = 35;
            this.projectSelector.Title = "This invoice is in the folder selected below:";
            this.projectSelector.TreeView_BackColor = System.Drawing.Color.Empty;
            this.projectSelector.TreeView_Enabled = true;
            this.projectSelector.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterSelect);
            // 
            // buttonSplit
            // 
            this.buttonSplit.AllowDrop = true;
            this.buttonSplit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonSplit.Image = global::Calmelix.Modules.Bill.Properties.Resources.FolderDOc2SMALLGray;
            this.buttonSplit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSplit.Location = new System.Drawing.Point(0, 544);
            this.buttonSplit.Name = "buttonSplit";
            this.buttonSplit.Size = new System.Drawing.Size(240, 47);
            this.buttonSplit.TabIndex = 62;
            this.buttonSplit.Text = "Split Invoice into Multiple Parts\r\nPut Splits into Multiple Folders\r\n";
            this.buttonSplit.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.buttonSplit.Click += new System.EventHandler(this.buttonSplit_Click);
            // 
            // richTextBoxExSPlitInfo
            // 
            this.richTextBoxExSPlitInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxExSPlitInfo.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBoxExSPlitInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxExSPlitInfo.Enabled = false;
            this.richTextBoxExSPlitInfo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.richTextBoxExSPlitInfo.Location = new System.Drawing.Point(12, 130);
            this.richTextBoxExSPlitInfo.Name = "richTextBoxExSPlitInfo";
            this.richTextBoxExSPlitInfo.Size = new System.Drawing.Size(193, 376);
            this.richTextBoxExSPlitInfo.TabIndex = 63;
            this.richTextBoxExSPlitInfo.Text = "This invoice has been splitted into mulitple parts. \nSplits has been put into mul" +
                "tiple folders.\n\n\n\nClick the button below to view or edit the details.";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Gold;
            this.splitter1.Location = new System.Drawing.Point(240, 0);
            this.splitter1.MinSize = 0;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 591);
            this.splitter1.TabIndex = 36;
            this.splitter1.TabStop = false;
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.SystemColors.Control;
            this.panel.Controls.Add(this.groupBoxItemList);
            this.panel.Controls.Add(this.groupBoxAmmounts);
            this.panel.Controls.Add(this.panelUpper);
            this.panel.Controls.Add(this.splitter2);
            this.panel.Controls.Add(this.panelLower);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(244, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(636, 591);
            this.panel.TabIndex = 37;
            // 
            // groupBoxItemList
            // 
            this.groupBoxItemList.Controls.Add(this.labelItemListInfo);
            this.groupBoxItemList.Controls.Add(this.itemList);
            this.groupBoxItemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxItemList.Location = new System.Drawing.Point(0, 191);
            this.groupBoxItemList.Name = "groupBoxItemList";
            this.groupBoxItemList.Size = new System.Drawing.Size(451, 276);
            this.groupBoxItemList.TabIndex = 72;
            this.groupBoxItemList.TabStop = false;
            // 
            // labelItemListInfo
            // 
            this.labelItemListInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelItemListInfo.BackColor = System.Drawing.SystemColors.Control;
            this.labelItemListInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelItemListInfo.ForeColor = System.Drawing.Color.Gray;
            this.labelItemListInfo.Location = new System.Drawing.Point(40, 98);
            this.labelItemListInfo.Name = "labelItemListInfo";
            this.labelItemListInfo.Size = new System.Drawing.Size(385, 121);
            this.labelItemListInfo.TabIndex = 71;
            this.labelItemListInfo.Text = resources.GetString("labelItemListInfo.Text");
            this.labelItemListInfo.Click += new System.EventHandler(this.labelItemListInfo_Click);
            // 
            // itemList
            // 
            this.itemList.BillRow = null;
            this.itemList.ButtonAddItemsVisible = false;
            this.itemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemList.Location = new System.Drawing.Point(3, 16);
            this.itemList.Name = "itemList";
            this.itemList.PanelControlsSize = new System.Drawing.Size(445, 22);
            this.itemList.PanelControlsVisible = true;
            this.itemList.ReadOnly = false;
            this.itemList.RowSelectorsVisible = true;
            this.itemList.SelectedClinetView = null;
            this.itemList.Size = new System.Drawing.Size(445, 257);
            this.itemList.TabIndex = 70;
            this.itemList.Leave += new System.EventHandler(this.itemList_Leave);
            // 
            // groupBoxAmmounts
            // 
            this.groupBoxAmmounts.Controls.Add(this.panelAmmounts);
            this.groupBoxAmmounts.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBoxAmmounts.Location = new System.Drawing.Point(451, 191);
            this.groupBoxAmmounts.Name = "groupBoxAmmounts";
            this.groupBoxAmmounts.Size = new System.Drawing.Size(185, 276);
            this.groupBoxAmmounts.TabIndex = 69;
            this.groupBoxAmmounts.TabStop = false;
            this.groupBoxAmmounts.Text = "Total";
            // 
            // panelAmmounts
            // 
            this.panelAmmounts.Controls.Add(this.textBoxUnpaidGross);
            this.panelAmmounts.Controls.Add(this.labelUnpaid);
            this.panelAmmounts.Controls.Add(this.buttonCalculate);
            this.panelAmmounts.Controls.Add(this.textBoxTaxPercent);
            this.panelAmmounts.Controls.Add(this.comboBoxCurrency);
            this.panelAmmounts.Controls.Add(this.textBoxGrossSum);
            this.panelAmmounts.Controls.Add(this.textBoxTaxSum);
            this.panelAmmounts.Controls.Add(this.textBoxNetSum);
            this.panelAmmounts.Controls.Add(this.labelGrossSum);
            this.panelAmmounts.Controls.Add(this.labelTaxSum);
            this.panelAmmounts.Controls.Add(this.labelTaxPercent);
            this.panelAmmounts.Controls.Add(this.labelNetSum);
            this.panelAmmounts.Controls.Add(this.labelCurrency);
            this.panelAmmounts.Controls.Add(this.labelInfoItemsCalcAmount);
            this.panelAmmounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAmmounts.Location = new System.Drawing.Point(3, 16);
            this.panelAmmounts.Name = "panelAmmounts";
            this.panelAmmounts.Size = new System.Drawing.Size(179, 257);
            this.panelAmmounts.TabIndex = 0;
            // 
            // textBoxUnpaidGross
            // 
            this.textBoxUnpaidGross.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxUnpaidGross.BackColor = System.Drawing.Color.Silver;
            this.textBoxUnpaidGross.Location = new System.Drawing.Point(91, 234);
            this.textBoxUnpaidGross.Name = "textBoxUnpaidGross";
            this.textBoxUnpaidGross.NullText = "autocalculated";
            this.textBoxUnpaidGross.NullTextForeColor = System.Drawing.Color.Gainsboro;
            this.textBoxUnpaidGross.ReadOnly = true;
            this.textBoxUnpaidGross.Size = new System.Drawing.Size(85, 20);
            this.textBoxUnpaidGross.TabIndex = 27;
            // 
            // labelUnpaid
            // 
            this.labelUnpaid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelUnpaid.AutoSize = true;
            this.labelUnpaid.Location = new System.Drawing.Point(4, 237);
            this.labelUnpaid.Name = "labelUnpaid";
            this.labelUnpaid.Size = new System.Drawing.Size(80, 13);
            this.labelUnpaid.TabIndex = 28;
            this.labelUnpaid.Text = "Unpaid Amount";
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCalculate.Image = global::Calmelix.Modules.Bill.Properties.Resources.calc4;
            this.buttonCalculate.Location = new System.Drawing.Point(109, 123);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(54, 64);
            this.buttonCalculate.TabIndex = 24;
            this.buttonCalculate.UseVisualStyleBackColor = true;
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // textBoxTaxPercent
            // 
            this.textBoxTaxPercent.Location = new System.Drawing.Point(91, 49);
            this.textBoxTaxPercent.Name = "textBoxTaxPercent";
            this.textBoxTaxPercent.NullText = "";
            this.textBoxTaxPercent.NullTextForeColor = System.Drawing.Color.LightGray;
            this.textBoxTaxPercent.Size = new System.Drawing.Size(85, 20);
            this.textBoxTaxPercent.TabIndex = 17;
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxCurrency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCurrency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.ImageList = null;
            this.comboBoxCurrency.Location = new System.Drawing.Point(91, 1);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.NullText = "Select Currency ...";
            this.comboBoxCurrency.SelectedValue_TypeSafe = null;
            this.comboBoxCurrency.SelectedValueType = null;
            this.comboBoxCurrency.Size = new System.Drawing.Size(85, 21);
            this.comboBoxCurrency.TabIndex = 14;
            this.comboBoxCurrency.ValueMemberType = null;
            // 
            // textBoxGrossSum
            // 
            this.textBoxGrossSum.Location = new System.Drawing.Point(91, 91);
            this.textBoxGrossSum.Name = "textBoxGrossSum";
            this.textBoxGrossSum.NullText = "";
            this.textBoxGrossSum.NullTextForeColor = System.Drawing.Color.LightGray;
            this.textBoxGrossSum.Size = new System.Drawing.Size(85, 20);
            this.textBoxGrossSum.TabIndex = 19;
            // 
            // textBoxTaxSum
            // 
            this.textBoxTaxSum.Location = new System.Drawing.Point(91, 70);
            this.textBoxTaxSum.Name = "textBoxTaxSum";
            this.textBoxTaxSum.NullText = "";
            this.textBoxTaxSum.NullTextForeColor = System.Drawing.Color.LightGray;
            this.textBoxTaxSum.Size = new System.Drawing.Size(85, 20);
            this.textBoxTaxSum.TabIndex = 18;
            // 
            // textBoxNetSum
            // 
            this.textBoxNetSum.Location = new System.Drawing.Point(91, 28);
            this.textBoxNetSum.Name = "textBoxNetSum";
            this.textBoxNetSum.NullText = "";
            this.textBoxNetSum.NullTextForeColor = System.Drawing.Color.LightGray;
            this.textBoxNetSum.Size = new System.Drawing.Size(85, 20);
            this.textBoxNetSum.TabIndex = 15;
            // 
            // labelGrossSum
            // 
            this.labelGrossSum.Location = new System.Drawing.Point(4, 94);
            this.labelGrossSum.Name = "labelGrossSum";
            this.labelGrossSum.Size = new System.Drawing.Size(104, 16);
            this.labelGrossSum.TabIndex = 17;
            this.labelGrossSum.Text = "Gross Amount";
            // 
            // labelTaxSum
            // 
            this.labelTaxSum.Location = new System.Drawing.Point(4, 73);
            this.labelTaxSum.Name = "labelTaxSum";
            this.labelTaxSum.Size = new System.Drawing.Size(104, 16);
            this.labelTaxSum.TabIndex = 16;
            this.labelTaxSum.Text = "TAX Amount";
            // 
            // labelTaxPercent
            // 
            this.labelTaxPercent.Location = new System.Drawing.Point(4, 52);
            this.labelTaxPercent.Name = "labelTaxPercent";
            this.labelTaxPercent.Size = new System.Drawing.Size(104, 16);
            this.labelTaxPercent.TabIndex = 15;
            this.labelTaxPercent.Text = "TAX (%)";
            // 
            // labelNetSum
            // 
            this.labelNetSum.Location = new System.Drawing.Point(4, 31);
            this.labelNetSum.Name = "labelNetSum";
            this.labelNetSum.Size = new System.Drawing.Size(104, 16);
            this.labelNetSum.TabIndex = 14;
            this.labelNetSum.Text = "Net Amount";
            // 
            // labelCurrency
            // 
            this.labelCurrency.Location = new System.Drawing.Point(4, 4);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Size = new System.Drawing.Size(104, 16);
            this.labelCurrency.TabIndex = 13;
            this.labelCurrency.Text = "Currency";
            // 
            // labelInfoItemsCalcAmount
            // 
            this.labelInfoItemsCalcAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInfoItemsCalcAmount.ForeColor = System.Drawing.Color.Gray;
            this.labelInfoItemsCalcAmount.Location = new System.Drawing.Point(4, 123);
            this.labelInfoItemsCalcAmount.Name = "labelInfoItemsCalcAmount";
            this.labelInfoItemsCalcAmount.Size = new System.Drawing.Size(172, 64);
            this.labelInfoItemsCalcAmount.TabIndex = 25;
            this.labelInfoItemsCalcAmount.Text = "This invoice has items, so amounts of this invoice are calculated from the amount" +
                "s of the items. ";
            this.labelInfoItemsCalcAmount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelInfoItemsCalcAmount.Visible = false;
            // 
            // panelUpper
            // 
            this.panelUpper.Controls.Add(this.buttonInfo);
            this.panelUpper.Controls.Add(this.groupBoxDates);
            this.panelUpper.Controls.Add(this.groupBoxPartner);
            this.panelUpper.Controls.Add(this.groupBoxBankAccount);
            this.panelUpper.Controls.Add(this.groupBoxDirection);
            this.panelUpper.Controls.Add(this.groupBoxHeader);
            this.panelUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUpper.Location = new System.Drawing.Point(0, 0);
            this.panelUpper.Name = "panelUpper";
            this.panelUpper.Size = new System.Drawing.Size(636, 191);
            this.panelUpper.TabIndex = 71;
            // 
            // buttonInfo
            // 
            this.buttonInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonInfo.BackColor = System.Drawing.SystemColors.Control;
            this.buttonInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buttonInfo.ForeColor = System.Drawing.SystemColors.Highlight;
            this.buttonInfo.Location = new System.Drawing.Point(527, 5);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(105, 63);
            this.buttonInfo.TabIndex = 73;
            this.buttonInfo.Text = "A split of a splitted invoice";
            this.buttonInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBoxDates
            // 
            this.groupBoxDates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDates.Controls.Add(this.panelDates);
            this.groupBoxDates.Location = new System.Drawing.Point(403, 66);
            this.groupBoxDates.Name = "groupBoxDates";
            this.groupBoxDates.Size = new System.Drawing.Size(233, 85);
            this.groupBoxDates.TabIndex = 72;
            this.groupBoxDates.TabStop = false;
            // 
            // panelDates
            // 
            this.panelDates.Controls.Add(this.dateTimePickerProjectFulfillment);
            this.panelDates.Controls.Add(this.dateTimePickerPayDeadline);
            this.panelDates.Controls.Add(this.dateTimePickerIssue);
            this.panelDates.Controls.Add(this.dateTimePickerFulfillment);
            this.panelDates.Controls.Add(this.labelProjectFulfillment);
            this.panelDates.Controls.Add(this.labelPayDeadline);
            this.panelDates.Controls.Add(this.labelIssue);
            this.panelDates.Controls.Add(this.labelFulfillment);
            this.panelDates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDates.Location = new System.Drawing.Point(3, 16);
            this.panelDates.Name = "panelDates";
            this.panelDates.Size = new System.Drawing.Size(227, 66);
            this.panelDates.TabIndex = 0;
            // 
            // dateTimePickerProjectFulfillment
            // 
            this.dateTimePickerProjectFulfillment.Checked = false;
            this.dateTimePickerProjectFulfillment.DefaultDate = new System.DateTime(2006, 4, 22, 0, 0, 0, 0);
            this.dateTimePickerProjectFulfillment.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerProjectFulfillment.Location = new System.Drawing.Point(114, 84);
            this.dateTimePickerProjectFulfillment.Name = "dateTimePickerProjectFulfillment";
            this.dateTimePickerProjectFulfillment.ShowCheckBox = true;
            this.dateTimePickerProjectFulfillment.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerProjectFulfillment.TabIndex = 12;
            this.dateTimePickerProjectFulfillment.Value = ((object)(resources.GetObject("dateTimePickerProjectFulfillment.Value")));
            this.dateTimePickerProjectFulfillment.Visible = false;
            // 
            // dateTimePickerPayDeadline
            // 
            this.dateTimePickerPayDeadline.Checked = false;
            this.dateTimePickerPayDeadline.DefaultDate = new System.DateTime(2006, 4, 22, 0, 0, 0, 0);
            this.dateTimePickerPayDeadline.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerPayDeadline.Location = new System.Drawing.Point(124, 25);
            this.dateTimePickerPayDeadline.Name = "dateTimePickerPayDeadline";
            this.dateTimePickerPayDeadline.ShowCheckBox = true;
            this.dateTimePickerPayDeadline.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerPayDeadline.TabIndex = 11;
            this.dateTimePickerPayDeadline.Value = ((object)(resources.GetObject("dateTimePickerPayDeadline.Value")));
            // 
            // dateTimePickerIssue
            // 
            this.dateTimePickerIssue.Checked = false;
            this.dateTimePickerIssue.DefaultDate = new System.DateTime(2006, 4, 22, 0, 0, 0, 0);
            this.dateTimePickerIssue.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerIssue.Location = new System.Drawing.Point(124, 4);
            this.dateTimePickerIssue.Name = "dateTimePickerIssue";
            this.dateTimePickerIssue.ShowCheckBox = true;
            this.dateTimePickerIssue.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerIssue.TabIndex = 9;
            this.dateTimePickerIssue.Value = ((object)(resources.GetObject("dateTimePickerIssue.Value")));
            this.dateTimePickerIssue.ValueChanged += new System.EventHandler(this.dateTimePickerIssue_ValueChanged);
            // 
            // dateTimePickerFulfillment
            // 
            this.dateTimePickerFulfillment.Checked = false;
            this.dateTimePickerFulfillment.DefaultDate = new System.DateTime(2006, 4, 22, 0, 0, 0, 0);
            this.dateTimePickerFulfillment.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFulfillment.Location = new System.Drawing.Point(124, 45);
            this.dateTimePickerFulfillment.Name = "dateTimePickerFulfillment";
            this.dateTimePickerFulfillment.ShowCheckBox = true;
            this.dateTimePickerFulfillment.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerFulfillment.TabIndex = 10;
            this.dateTimePickerFulfillment.Value = ((object)(resources.GetObject("dateTimePickerFulfillment.Value")));
            this.dateTimePickerFulfillment.Visible = false;
            // 
            // labelProjectFulfillment
            // 
            this.labelProjectFulfillment.Location = new System.Drawing.Point(4, 86);
            this.labelProjectFulfillment.Name = "labelProjectFulfillment";
            this.labelProjectFulfillment.Size = new System.Drawing.Size(104, 16);
            this.labelProjectFulfillment.TabIndex = 14;
            this.labelProjectFulfillment.Text = "Folder Date";
            this.labelProjectFulfillment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelProjectFulfillment.Visible = false;
            // 
            // labelPayDeadline
            // 
            this.labelPayDeadline.Location = new System.Drawing.Point(3, 28);
            this.labelPayDeadline.Name = "labelPayDeadline";
            this.labelPayDeadline.Size = new System.Drawing.Size(115, 16);
            this.labelPayDeadline.TabIndex = 13;
            this.labelPayDeadline.Text = "Due Date";
            this.labelPayDeadline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelIssue
            // 
            this.labelIssue.Location = new System.Drawing.Point(3, 7);
            this.labelIssue.Name = "labelIssue";
            this.labelIssue.Size = new System.Drawing.Size(115, 16);
            this.labelIssue.TabIndex = 12;
            this.labelIssue.Text = "Issue Date";
            this.labelIssue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFulfillment
            // 
            this.labelFulfillment.Location = new System.Drawing.Point(4, 48);
            this.labelFulfillment.Name = "labelFulfillment";
            this.labelFulfillment.Size = new System.Drawing.Size(104, 16);
            this.labelFulfillment.TabIndex = 11;
            this.labelFulfillment.Text = "Teljesítés";
            this.labelFulfillment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFulfillment.Visible = false;
            // 
            // groupBoxPartner
            // 
            this.groupBoxPartner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPartner.Controls.Add(this.panelPartner);
            this.groupBoxPartner.Location = new System.Drawing.Point(1, 87);
            this.groupBoxPartner.Name = "groupBoxPartner";
            this.groupBoxPartner.Size = new System.Drawing.Size(399, 104);
            this.groupBoxPartner.TabIndex = 71;
            this.groupBoxPartner.TabStop = false;
            // 
            // panelPartner
            // 
            this.panelPartner.Controls.Add(this.labelBillTo);
            this.panelPartner.Controls.Add(this.textBoxBillTo);
            this.panelPartner.Controls.Add(this.comboBoxPartner);
            this.panelPartner.Controls.Add(this.buttonPartnerManager);
            this.panelPartner.Controls.Add(this.labelPartner);
            this.panelPartner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPartner.Location = new System.Drawing.Point(3, 16);
            this.panelPartner.Name = "panelPartner";
            this.panelPartner.Size = new System.Drawing.Size(393, 85);
            this.panelPartner.TabIndex = 0;
            // 
            // labelBillTo
            // 
            this.labelBillTo.Location = new System.Drawing.Point(2, 30);
            this.labelBillTo.Name = "labelBillTo";
            this.labelBillTo.Size = new System.Drawing.Size(98, 47);
            this.labelBillTo.TabIndex = 15;
            this.labelBillTo.Text = "Partner Name and Address as in Partner Manager";
            // 
            // textBoxBillTo
            // 
            this.textBoxBillTo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBillTo.BackColor = System.Drawing.Color.Silver;
            this.textBoxBillTo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxBillTo.Location = new System.Drawing.Point(111, 27);
            this.textBoxBillTo.Multiline = true;
            this.textBoxBillTo.Name = "textBoxBillTo";
            this.textBoxBillTo.NullText = "Name and Address of the Partner selected above. This field is automatically fille" +
                "d from Partner Manager if there is a Partner by that name.";
            this.textBoxBillTo.NullTextForeColor = System.Drawing.Color.Gainsboro;
            this.textBoxBillTo.ReadOnly = true;
            this.textBoxBillTo.Size = new System.Drawing.Size(279, 56);
            this.textBoxBillTo.TabIndex = 14;
            // 
            // comboBoxPartner
            // 
            this.comboBoxPartner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPartner.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxPartner.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxPartner.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxPartner.ImageList = null;
            this.comboBoxPartner.Location = new System.Drawing.Point(111, 3);
            this.comboBoxPartner.Name = "comboBoxPartner";
            this.comboBoxPartner.NullText = "Type or select Partner / Customer Name here. Click Add/Edit to add new partner o" +
                "r edit the selected partner.";
            this.comboBoxPartner.SelectedValue_TypeSafe = null;
            this.comboBoxPartner.SelectedValueType = null;
            this.comboBoxPartner.Size = new System.Drawing.Size(183, 21);
            this.comboBoxPartner.TabIndex = 12;
            this.comboBoxPartner.ValueMemberType = null;
            this.comboBoxPartner.SelectedValueChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            this.comboBoxPartner.TextChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            // 
            // buttonPartnerManager
            // 
            this.buttonPartnerManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPartnerManager.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonPartnerManager.Image = ((System.Drawing.Image)(resources.GetObject("buttonPartnerManager.Image")));
            this.buttonPartnerManager.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPartnerManager.Location = new System.Drawing.Point(300, 3);
            this.buttonPartnerManager.Name = "buttonPartnerManager";
            this.buttonPartnerManager.Size = new System.Drawing.Size(88, 21);
            this.buttonPartnerManager.TabIndex = 13;
            this.buttonPartnerManager.Text = "Add/Edit";
            this.buttonPartnerManager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPartnerManager.Click += new System.EventHandler(this.buttonPartnerManager_Click);
            // 
            // labelPartner
            // 
            this.labelPartner.Location = new System.Drawing.Point(3, 6);
            this.labelPartner.Name = "labelPartner";
            this.labelPartner.Size = new System.Drawing.Size(104, 16);
            this.labelPartner.TabIndex = 11;
            this.labelPartner.Text = "Partner / Customer";
            this.labelPartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxBankAccount
            // 
            this.groupBoxBankAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxBankAccount.Controls.Add(this.panelBankAccount);
            this.groupBoxBankAccount.Location = new System.Drawing.Point(403, 149);
            this.groupBoxBankAccount.Name = "groupBoxBankAccount";
            this.groupBoxBankAccount.Size = new System.Drawing.Size(233, 42);
            this.groupBoxBankAccount.TabIndex = 70;
            this.groupBoxBankAccount.TabStop = false;
            // 
            // panelBankAccount
            // 
            this.panelBankAccount.Controls.Add(this.comboBoxStatus);
            this.panelBankAccount.Controls.Add(this.labelStatus);
            this.panelBankAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBankAccount.Location = new System.Drawing.Point(3, 16);
            this.panelBankAccount.Name = "panelBankAccount";
            this.panelBankAccount.Size = new System.Drawing.Size(227, 23);
            this.panelBankAccount.TabIndex = 0;
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxStatus.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.ImageList = null;
            this.comboBoxStatus.Location = new System.Drawing.Point(124, 0);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.NullText = "Select Status ...";
            this.comboBoxStatus.SelectedValue_TypeSafe = null;
            this.comboBoxStatus.SelectedValueType = null;
            this.comboBoxStatus.Size = new System.Drawing.Size(100, 21);
            this.comboBoxStatus.TabIndex = 8;
            this.comboBoxStatus.ValueMemberType = null;
            this.comboBoxStatus.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStatus_SelectionChangeCommitted);
            this.comboBoxStatus.SelectedValueChanged += new System.EventHandler(this.comboBoxStatus_SelectedValueChanged);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(4, 3);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(104, 12);
            this.labelStatus.TabIndex = 9;
            this.labelStatus.Text = "Invoice Status";
            // 
            // groupBoxDirection
            // 
            this.groupBoxDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDirection.Controls.Add(this.panelDirection);
            this.groupBoxDirection.Location = new System.Drawing.Point(403, 0);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.Size = new System.Drawing.Size(121, 66);
            this.groupBoxDirection.TabIndex = 17;
            this.groupBoxDirection.TabStop = false;
            // 
            // panelDirection
            // 
            this.panelDirection.Controls.Add(this.radioButtonOutgoing);
            this.panelDirection.Controls.Add(this.radioButtonIncoming);
            this.panelDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDirection.Location = new System.Drawing.Point(3, 16);
            this.panelDirection.Name = "panelDirection";
            this.panelDirection.Size = new System.Drawing.Size(115, 47);
            this.panelDirection.TabIndex = 0;
            // 
            // radioButtonOutgoing
            // 
            this.radioButtonOutgoing.Location = new System.Drawing.Point(7, 1);
            this.radioButtonOutgoing.Name = "radioButtonOutgoing";
            this.radioButtonOutgoing.Size = new System.Drawing.Size(142, 20);
            this.radioButtonOutgoing.TabIndex = 6;
            this.radioButtonOutgoing.Text = "Issued Invoice";
            this.radioButtonOutgoing.CheckedChanged += new System.EventHandler(this.radioButtonDirection_CheckedChanged);
            // 
            // radioButtonIncoming
            // 
            this.radioButtonIncoming.Location = new System.Drawing.Point(7, 24);
            this.radioButtonIncoming.Name = "radioButtonIncoming";
            this.radioButtonIncoming.Size = new System.Drawing.Size(111, 18);
            this.radioButtonIncoming.TabIndex = 7;
            this.radioButtonIncoming.Text = "Received Invoice";
            this.radioButtonIncoming.CheckedChanged += new System.EventHandler(this.radioButtonDirection_CheckedChanged);
            // 
            // groupBoxHeader
            // 
            this.groupBoxHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxHeader.Controls.Add(this.panelHeader);
            this.groupBoxHeader.Location = new System.Drawing.Point(1, 0);
            this.groupBoxHeader.Name = "groupBoxHeader";
            this.groupBoxHeader.Size = new System.Drawing.Size(399, 87);
            this.groupBoxHeader.TabIndex = 3;
            this.groupBoxHeader.TabStop = false;
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.comboBoxTitle);
            this.panelHeader.Controls.Add(this.textBoxGenSerialNumber);
            this.panelHeader.Controls.Add(this.textBoxSerialNumber);
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Controls.Add(this.labelGenSerialNumber);
            this.panelHeader.Controls.Add(this.labelSerialNumber);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeader.Location = new System.Drawing.Point(3, 16);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(393, 68);
            this.panelHeader.TabIndex = 0;
            // 
            // comboBoxTitle
            // 
            this.comboBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxTitle.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxTitle.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxTitle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxTitle.ImageList = null;
            this.comboBoxTitle.Location = new System.Drawing.Point(113, 43);
            this.comboBoxTitle.Name = "comboBoxTitle";
            this.comboBoxTitle.NullText = "Type or Select Invoice Title, a short description of the invoice ...";
            this.comboBoxTitle.SelectedValue_TypeSafe = null;
            this.comboBoxTitle.SelectedValueType = null;
            this.comboBoxTitle.Size = new System.Drawing.Size(275, 21);
            this.comboBoxTitle.TabIndex = 5;
            this.comboBoxTitle.ValueMemberType = null;
            this.comboBoxTitle.Leave += new System.EventHandler(this.comboBoxTitle_Leave);
            this.comboBoxTitle.SelectedValueChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            this.comboBoxTitle.TextChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            // 
            // textBoxGenSerialNumber
            // 
            this.textBoxGenSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxGenSerialNumber.BackColor = System.Drawing.Color.Silver;
            this.textBoxGenSerialNumber.Location = new System.Drawing.Point(113, 1);
            this.textBoxGenSerialNumber.Name = "textBoxGenSerialNumber";
            this.textBoxGenSerialNumber.NullText = "Calmelix Serial Number (autogenerated)";
            this.textBoxGenSerialNumber.NullTextForeColor = System.Drawing.Color.Gainsboro;
            this.textBoxGenSerialNumber.ReadOnly = true;
            this.textBoxGenSerialNumber.Size = new System.Drawing.Size(275, 20);
            this.textBoxGenSerialNumber.TabIndex = 3;
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSerialNumber.Location = new System.Drawing.Point(113, 22);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.NullText = "Type Original Serial Number here for a non-Calmelix invoice ...(ie.: an invoice you received from your supplier)";
            this.textBoxSerialNumber.NullTextForeColor = System.Drawing.Color.LightGray;
            this.textBoxSerialNumber.Size = new System.Drawing.Size(275, 20);
            this.textBoxSerialNumber.TabIndex = 2;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(5, 46);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(104, 16);
            this.labelTitle.TabIndex = 10;
            this.labelTitle.Text = "Invoice Title";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelGenSerialNumber
            // 
            this.labelGenSerialNumber.Location = new System.Drawing.Point(5, 4);
            this.labelGenSerialNumber.Name = "labelGenSerialNumber";
            this.labelGenSerialNumber.Size = new System.Drawing.Size(104, 16);
            this.labelGenSerialNumber.TabIndex = 9;
            this.labelGenSerialNumber.Text = "Calmelix Serial #";
            this.labelGenSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.Location = new System.Drawing.Point(5, 25);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(104, 16);
            this.labelSerialNumber.TabIndex = 8;
            this.labelSerialNumber.Text = "Serial Number";
            this.labelSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.Color.Gold;
            this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 467);
            this.splitter2.MinExtra = 0;
            this.splitter2.MinSize = 0;
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(636, 4);
            this.splitter2.TabIndex = 71;
            this.splitter2.TabStop = false;
            // 
            // panelLower
            // 
            this.panelLower.Controls.Add(this.tabControl1);
            this.panelLower.Controls.Add(this.groupBoxPayment);
            this.panelLower.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLower.Location = new System.Drawing.Point(0, 471);
            this.panelLower.Name = "panelLower";
            this.panelLower.Size = new System.Drawing.Size(636, 120);
            this.panelLower.TabIndex = 73;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageRemark);
            this.tabControl1.Controls.Add(this.tabPageAttributes);
            this.tabControl1.Location = new System.Drawing.Point(2, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(372, 116);
            this.tabControl1.TabIndex = 71;
            // 
            // tabPageRemark
            // 
            this.tabPageRemark.Controls.Add(this.panelRemark);
            this.tabPageRemark.Location = new System.Drawing.Point(4, 22);
            this.tabPageRemark.Name = "tabPageRemark";
            this.tabPageRemark.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRemark.Size = new System.Drawing.Size(364, 90);
            this.tabPageRemark.TabIndex = 0;
            this.tabPageRemark.Text = "Remark";
            this.tabPageRemark.UseVisualStyleBackColor = true;
            // 
            // panelRemark
            // 
            this.panelRemark.Controls.Add(this.textBoxRemark);
            this.panelRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRemark.Location = new System.Drawing.Point(3, 3);
            this.panelRemark.Name = "panelRemark";
            this.panelRemark.Size = new System.Drawing.Size(358, 84);
            this.panelRemark.TabIndex = 0;
            // 
            // textBoxRemark
            // 
            this.textBoxRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRemark.Location = new System.Drawing.Point(0, 0);
            this.textBoxRemark.Multiline = true;
            this.textBoxRemark.Name = "textBoxRemark";
            this.textBoxRemark.NullText = "Remark for internal use. This remark will not be written onto the printed invoice.";
            this.textBoxRemark.NullTextForeColor = System.Drawing.Color.LightGray;
            this.textBoxRemark.Size = new System.Drawing.Size(358, 84);
            this.textBoxRemark.TabIndex = 20;
            // 
            // tabPageAttributes
            // 
            this.tabPageAttributes.Controls.Add(this.label4);
            this.tabPageAttributes.Controls.Add(this.csTextBoxAttribute5);
            this.tabPageAttributes.Controls.Add(this.label3);
            this.tabPageAttributes.Controls.Add(this.csTextBoxAttribute4);
            this.tabPageAttributes.Controls.Add(this.label2);
            this.tabPageAttributes.Controls.Add(this.csTextBoxAttribute3);
            this.tabPageAttributes.Controls.Add(this.label1);
            this.tabPageAttributes.Controls.Add(this.csTextBoxAttribute2);
            this.tabPageAttributes.Controls.Add(this.labelAttribute1);
            this.tabPageAttributes.Controls.Add(this.csTextBoxAttribute1);
            this.tabPageAttributes.Location = new System.Drawing.Point(4, 22);
            this.tabPageAttributes.Name = "tabPageAttributes";
            this.tabPageAttributes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAttributes.Size = new System.Drawing.Size(364, 90);
            this.tabPageAttributes.TabIndex = 1;
            this.tabPageAttributes.Text = "Attributes";
            this.tabPageAttributes.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Attribute 5";
            // 
            // csTextBoxAttribute5
            // 
            this.csTextBoxAttribute5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.csTextBoxAttribute5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.csTextBoxAttribute5.Location = new System.Drawing.Point(64, 72);
            this.csTextBoxAttribute5.Name = "csTextBoxAttribute5";
            this.csTextBoxAttribute5.NullText = "Mark invoice with custom text here for easy filtering (optional)";
            this.csTextBoxAttribute5.NullTextForeColor = System.Drawing.Color.LightGray;
            this.csTextBoxAttribute5.Size = new System.Drawing.Size(247, 18);
            this.csTextBoxAttribute5.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Attribute 4";
            // 
            // csTextBoxAttribute4
            // 
            this.csTextBoxAttribute4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.csTextBoxAttribute4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.csTextBoxAttribute4.Location = new System.Drawing.Point(64, 54);
            this.csTextBoxAttribute4.Name = "csTextBoxAttribute4";
            this.csTextBoxAttribute4.NullText = "Mark invoice with custom text here for easy filtering (optional)";
            this.csTextBoxAttribute4.NullTextForeColor = System.Drawing.Color.LightGray;
            this.csTextBoxAttribute4.Size = new System.Drawing.Size(247, 18);
            this.csTextBoxAttribute4.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Attribute 3";
            // 
            // csTextBoxAttribute3
            // 
            this.csTextBoxAttribute3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.csTextBoxAttribute3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.csTextBoxAttribute3.Location = new System.Drawing.Point(64, 36);
            this.csTextBoxAttribute3.Name = "csTextBoxAttribute3";
            this.csTextBoxAttribute3.NullText = "Mark invoice with custom text here for easy filtering (optional)";
            this.csTextBoxAttribute3.NullTextForeColor = System.Drawing.Color.LightGray;
            this.csTextBoxAttribute3.Size = new System.Drawing.Size(247, 18);
            this.csTextBoxAttribute3.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Attribute 2";
            // 
            // csTextBoxAttribute2
            // 
            this.csTextBoxAttribute2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.csTextBoxAttribute2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.csTextBoxAttribute2.Location = new System.Drawing.Point(64, 18);
            this.csTextBoxAttribute2.Name = "csTextBoxAttribute2";
            this.csTextBoxAttribute2.NullText = "Mark invoice with custom text here for easy filtering (optional)";
            this.csTextBoxAttribute2.NullTextForeColor = System.Drawing.Color.LightGray;
            this.csTextBoxAttribute2.Size = new System.Drawing.Size(247, 18);
            this.csTextBoxAttribute2.TabIndex = 2;
            // 
            // labelAttribute1
            // 
            this.labelAttribute1.AutoSize = true;
            this.labelAttribute1.Location = new System.Drawing.Point(3, 2);
            this.labelAttribute1.Name = "labelAttribute1";
            this.labelAttribute1.Size = new System.Drawing.Size(55, 13);
            this.labelAttribute1.TabIndex = 1;
            this.labelAttribute1.Text = "Attribute 1";
            // 
            // csTextBoxAttribute1
            // 
            this.csTextBoxAttribute1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.csTextBoxAttribute1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.csTextBoxAttribute1.Location = new System.Drawing.Point(64, 0);
            this.csTextBoxAttribute1.Name = "csTextBoxAttribute1";
            this.csTextBoxAttribute1.NullText = "Mark invoice with custom text here for easy filtering (optional)";
            this.csTextBoxAttribute1.NullTextForeColor = System.Drawing.Color.LightGray;
            this.csTextBoxAttribute1.Size = new System.Drawing.Size(247, 18);
            this.csTextBoxAttribute1.TabIndex = 0;
            // 
            // groupBoxPayment
            // 
            this.groupBoxPayment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPayment.Controls.Add(this.panelStatus2);
            this.groupBoxPayment.Location = new System.Drawing.Point(373, 3);
            this.groupBoxPayment.Name = "groupBoxPayment";
            this.groupBoxPayment.Size = new System.Drawing.Size(263, 115);
            this.groupBoxPayment.TabIndex = 30;
            this.groupBoxPayment.TabStop = false;
            this.groupBoxPayment.Text = "Payment";
            // 
            // panelStatus2
            // 
            this.panelStatus2.Controls.Add(this.buttonAddPayment);
            this.panelStatus2.Controls.Add(this.comboBoxBankAccount);
            this.panelStatus2.Controls.Add(this.labelBankAccount);
            this.panelStatus2.Controls.Add(this.dateTimePickerActualPayDeadline);
            this.panelStatus2.Controls.Add(this.labelActualPayDeadline);
            this.panelStatus2.Controls.Add(this.labelMultiPaymentInfo);
            this.panelStatus2.Controls.Add(this.buttonPayments);
            this.panelStatus2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStatus2.Location = new System.Drawing.Point(3, 16);
            this.panelStatus2.Name = "panelStatus2";
            this.panelStatus2.Size = new System.Drawing.Size(257, 96);
            this.panelStatus2.TabIndex = 29;
            // 
            // buttonAddPayment
            // 
            this.buttonAddPayment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonAddPayment.Image = global::Calmelix.Modules.Bill.Properties.Resources.PR_32;
            this.buttonAddPayment.Location = new System.Drawing.Point(0, 0);
            this.buttonAddPayment.Name = "buttonAddPayment";
            this.buttonAddPayment.Size = new System.Drawing.Size(257, 96);
            this.buttonAddPayment.TabIndex = 30;
            this.buttonAddPayment.Text = "Add Payment to this Invoice";
            this.buttonAddPayment.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAddPayment.UseVisualStyleBackColor = true;
            this.buttonAddPayment.Click += new System.EventHandler(this.buttonAddPayment_Click);
            // 
            // comboBoxBankAccount
            // 
            this.comboBoxBankAccount.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxBankAccount.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxBankAccount.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxBankAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBankAccount.DropDownWidth = 180;
            this.comboBoxBankAccount.ImageList = null;
            this.comboBoxBankAccount.Location = new System.Drawing.Point(3, 8);
            this.comboBoxBankAccount.Name = "comboBoxBankAccount";
            this.comboBoxBankAccount.NullText = "Select Bank Account for single payment.";
            this.comboBoxBankAccount.SelectedValue_TypeSafe = null;
            this.comboBoxBankAccount.SelectedValueType = null;
            this.comboBoxBankAccount.Size = new System.Drawing.Size(251, 21);
            this.comboBoxBankAccount.TabIndex = 25;
            this.comboBoxBankAccount.ValueMemberType = null;
            this.comboBoxBankAccount.SelectedValueChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            this.comboBoxBankAccount.TextChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            // 
            // labelBankAccount
            // 
            this.labelBankAccount.Location = new System.Drawing.Point(120, 6);
            this.labelBankAccount.Name = "labelBankAccount";
            this.labelBankAccount.Size = new System.Drawing.Size(77, 16);
            this.labelBankAccount.TabIndex = 23;
            this.labelBankAccount.Text = "Bank Account";
            // 
            // dateTimePickerActualPayDeadline
            // 
            this.dateTimePickerActualPayDeadline.Checked = false;
            this.dateTimePickerActualPayDeadline.DefaultDate = new System.DateTime(2006, 4, 22, 0, 0, 0, 0);
            this.dateTimePickerActualPayDeadline.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerActualPayDeadline.Location = new System.Drawing.Point(154, 32);
            this.dateTimePickerActualPayDeadline.Name = "dateTimePickerActualPayDeadline";
            this.dateTimePickerActualPayDeadline.ShowCheckBox = true;
            this.dateTimePickerActualPayDeadline.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerActualPayDeadline.TabIndex = 13;
            this.dateTimePickerActualPayDeadline.Value = ((object)(resources.GetObject("dateTimePickerActualPayDeadline.Value")));
            // 
            // labelActualPayDeadline
            // 
            this.labelActualPayDeadline.Location = new System.Drawing.Point(3, 32);
            this.labelActualPayDeadline.Name = "labelActualPayDeadline";
            this.labelActualPayDeadline.Size = new System.Drawing.Size(147, 16);
            this.labelActualPayDeadline.TabIndex = 15;
            this.labelActualPayDeadline.Text = "Pay Date for single payment";
            this.labelActualPayDeadline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMultiPaymentInfo
            // 
            this.labelMultiPaymentInfo.Location = new System.Drawing.Point(4, 2);
            this.labelMultiPaymentInfo.Name = "labelMultiPaymentInfo";
            this.labelMultiPaymentInfo.Size = new System.Drawing.Size(253, 52);
            this.labelMultiPaymentInfo.TabIndex = 29;
            this.labelMultiPaymentInfo.Text = "This Invoice is partially paid or has multiple payments.\r\nClick the button below" +
                " to view or edit them.";
            this.labelMultiPaymentInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelMultiPaymentInfo.Visible = false;
            this.labelMultiPaymentInfo.Click += new System.EventHandler(this.labelMultiPaymentInfo_Click);
            // 
            // buttonPayments
            // 
            this.buttonPayments.Image = global::Calmelix.Modules.Bill.Properties.Resources.PR_32;
            this.buttonPayments.Location = new System.Drawing.Point(3, 55);
            this.buttonPayments.Name = "buttonPayments";
            this.buttonPayments.Size = new System.Drawing.Size(251, 40);
            this.buttonPayments.TabIndex = 26;
            this.buttonPayments.Text = "More payment options ...";
            this.buttonPayments.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonPayments.UseVisualStyleBackColor = true;
            this.buttonPayments.Click += new System.EventHandler(this.buttonPayments_Click);
            // 
            // panelButtonBottom
            // 
            this.panelButtonBottom.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelButtonBottom.Controls.Add(this.buttonPrint);
            this.panelButtonBottom.Controls.Add(this.buttonAttachedDocuments);
            this.panelButtonBottom.Controls.Add(this.buttonViewCancel);
            this.panelButtonBottom.Controls.Add(this.buttonViewDone);
            this.panelButtonBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtonBottom.Location = new System.Drawing.Point(0, 591);
            this.panelButtonBottom.Name = "panelButtonBottom";
            this.panelButtonBottom.Size = new System.Drawing.Size(880, 32);
            this.panelButtonBottom.TabIndex = 74;
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPrint.Image = global::Calmelix.Modules.Bill.Properties.Resources.print5_2;
            this.buttonPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrint.Location = new System.Drawing.Point(490, 0);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(100, 32);
            this.buttonPrint.TabIndex = 66;
            this.buttonPrint.Text = "Print Invoice";
            this.buttonPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonAttachedDocuments
            // 
            this.buttonAttachedDocuments.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAttachedDocuments.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonAttachedDocuments.Image = global::Calmelix.Modules.Bill.Properties.Resources.Document20x20;
            this.buttonAttachedDocuments.Location = new System.Drawing.Point(590, 0);
            this.buttonAttachedDocuments.Name = "buttonAttachedDocuments";
            this.buttonAttachedDocuments.Size = new System.Drawing.Size(140, 32);
            this.buttonAttachedDocuments.TabIndex = 11;
            this.buttonAttachedDocuments.Text = "Attached Documents";
            this.buttonAttachedDocuments.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonAttachedDocuments.UseVisualStyleBackColor = true;
            this.buttonAttachedDocuments.Click += new System.EventHandler(this.buttonAttachedDocuments_Click);
            // 
            // buttonViewCancel
            // 
            this.buttonViewCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonViewCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonViewCancel.Location = new System.Drawing.Point(730, 0);
            this.buttonViewCancel.Name = "buttonViewCancel";
            this.buttonViewCancel.Size = new System.Drawing.Size(75, 32);
            this.buttonViewCancel.TabIndex = 67;
            this.buttonViewCancel.Text = "Cancel";
            this.buttonViewCancel.UseVisualStyleBackColor = true;
            this.buttonViewCancel.Visible = false;
            this.buttonViewCancel.Click += new System.EventHandler(this.buttonViewCancel_Click);
            // 
            // buttonViewDone
            // 
            this.buttonViewDone.BackColor = System.Drawing.SystemColors.Control;
            this.buttonViewDone.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonViewDone.Location = new System.Drawing.Point(805, 0);
            this.buttonViewDone.Name = "buttonViewDone";
            this.buttonViewDone.Size = new System.Drawing.Size(75, 32);
            this.buttonViewDone.TabIndex = 0;
            this.buttonViewDone.Text = "Done";
            this.buttonViewDone.UseVisualStyleBackColor = true;
            this.buttonViewDone.Click += new System.EventHandler(this.buttonViewDone_Click);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.SystemColors.Control;
            this.panelMain.Controls.Add(this.panel);
            this.panelMain.Controls.Add(this.splitter1);
            this.panelMain.Controls.Add(this.panelSelector);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(880, 591);
            this.panelMain.TabIndex = 370;
            // 
            // CSFinancialView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelButtonBottom);
            this.Name = "CSFinancialView";
            this.Size = new System.Drawing.Size(880, 623);
            this.panelSelector.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.groupBoxItemList.ResumeLayout(false);
            this.groupBoxAmmounts.ResumeLayout(false);
            this.panelAmmounts.ResumeLayout(false);
            this.panelAmmounts.PerformLayout();
            this.panelUpper.ResumeLayout(false);
            this.groupBoxDates.ResumeLayout(false);
            this.panelDates.ResumeLayout(false);
            this.groupBoxPartner.ResumeLayout(false);
            this.panelPartner.ResumeLayout(false);
            this.panelPartner.PerformLayout();
            this.groupBoxBankAccount.ResumeLayout(false);
            this.panelBankAccount.ResumeLayout(false);
            this.groupBoxDirection.ResumeLayout(false);
            this.panelDirection.ResumeLayout(false);
            this.groupBoxHeader.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelLower.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageRemark.ResumeLayout(false);
            this.panelRemark.ResumeLayout(false);
            this.panelRemark.PerformLayout();
            this.tabPageAttributes.ResumeLayout(false);
            this.tabPageAttributes.PerformLayout();
            this.groupBoxPayment.ResumeLayout(false);
            this.panelStatus2.ResumeLayout(false);
            this.panelButtonBottom.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Printing from the button goes through the same PrintView path.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			PrintView(sender, e);
		}

		private void comboBoxStatus_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The Done and Cancel buttons only raise their events. The view itself does nothing else.
		/// </summary>
		private void buttonViewDone_Click(object sender, EventArgs e)
		{
			if(ButtonDoneClicked != null)
				ButtonDoneClicked(sender, e);
		}

		private void buttonViewCancel_Click(object sender, EventArgs e)
		{
			if(ButtonCancelClicked != null)
				ButtonCancelClicked(sender, e);
		}


		/// <summary>
		/// Saves the invoice, then opens the document list filtered to this invoice's BILL_ID
		/// through a temporary favourite filter. The list is closed once its modal dialog returns.
		/// </summary>
		private void buttonAttachedDocuments_Click(object sender, EventArgs e)
		{
			if(CurrentRow != null)
			{
				FinishEditing();
				// ask for save, if 'Cancel' it will just open form with last saved state
				if(Calmelix.Core.DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged
					&& parentTabBase.DgrSave != DialogResult.OK
					)
				{
					if((parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Invoice Attached Documents' form. Continue?", 
						"Save, don't ask", "Save", "Cancel")) == DialogResult.Ignore)
						return;
				}

				bool cachedAuoto = parentTabBase.io.autoRequery;
				try
				{
					parentTabBase.io.autoRequery = false;
					parentTabBase.SaveMasterRow(CurrentRow);
				}
				finally
				{
					parentTabBase.io.autoRequery = cachedAuoto;
				}

				if(dataview.Count > 0 && parentTabBase.io.saveSuccess)
				{
					try
					{
						// cursor needed due to in that listbox there might be selected many documents, so the Filter will take long...
						this.Cursor = Cursors.WaitCursor;

                        // A null result from ManifestForm skips the dialog without a message.
                        TabBase documentList = (TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Document.DocumentList", 
                            "Calmelix.Modules.Document", false, true);
						if(documentList != null)
						{
							documentList.ComboBoxFilter_Visible = false;
							((DocumentList)documentList).AttachedBILL = CurrentRow;

							DocumentFilter filter = Filter.New("DOCUMENT_FILTER", true) as DocumentFilter;
							filter.FilterName = "Temp filter for attached documents of invoice titled: '" + CurrentRow["BILL_TITLE"].ToString() + "'";
							ArrayList bill_ids = new ArrayList();
							bill_ids.Add(CurrentRow["BILL_ID"]);
							// A one-element id list restricts the filter to this invoice.
							filter.SetListCondition("BILL_ID", bill_ids, bill_ids, "N");

							#region Restore previous or create new filters and views

							filter.IsFavorite = true;
							filter.Temporary = true;
							filter.MatchLabels();
							// Makes this filter current for its type, so RefreshFilters and
							// SelectTab apply it.
							Calmelix.Core.Settings.Instance.SetCurrentFilterID(filter.FilterType, filter.FilterId);

							documentList.RefreshFilters();

							#endregion

							documentList.SelectTab("view");
							// An old timestamp makes the list requery when SelectTab activates the
							// filter.
							documentList.DataSet_LastRequeried = new DateTime(2000, 1, 1); // force requery on next filter activaton (SelectTab)

							parentTabBase.ShowDialog(documentList, true);

							// after returning from the modal form, the temp filter here should by closed, and all reset:
							documentList.Close();
						}

					}
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						// The wait cursor is reset whether the dialog worked or threw.
						this.Cursor = Cursors.Arrow;
					}

				}
			}

		}

		/// <summary>
		/// Asks the item list for totals, passing the current box texts by reference. It returns
		/// true when item amounts exist, which HasItemsEnable treats as "has items". With no items,
		/// the hint label over the item list is shown.
		/// </summary>
		private bool GetItemAmounts()
		{
			string netsum = textBoxNetSum.Text;
			string taxsum = textBoxTaxSum.Text;
			string grosssum = textBoxGrossSum.Text;
			string taxpercent = textBoxTaxPercent.Text;

			bool ret = itemList.GetItemAmounts(ref netsum, ref taxsum, ref grosssum, ref taxpercent);

			// write back only if not finishing-editing or vice versa or finishing new row
			if(itemList.Enabled)
			{
				textBoxNetSum.Text = netsum;
				textBoxTaxSum.Text = taxsum;
				textBoxGrossSum.Text = grosssum;
				textBoxTaxPercent.Text = taxpercent;
			}

			if(ret)
				labelItemListInfo.Visible = false;
			else
				labelItemListInfo.Visible = true;

			return ret;
		}

		/// <summary>
		/// Leaving the item grid commits its edits and refreshes the totals through FinishEditing.
		/// </summary>
		private void itemList_Leave(object sender, EventArgs e)
		{
			FinishEditing();
		}

		/// <summary>
		/// Adds the typed title to the title list's table, so it can be picked later. Any failure
		/// on add is ignored, and the text is saved beforehand and set back afterwards.
		/// </summary>
		private void comboBoxTitle_Leave(object sender, EventArgs e)
		{
			string originalText = this.comboBoxTitle.Text;

			try
			{
                ((DataView)comboBoxTitle.DataSource).Table.Rows.Add(new object[] { comboBoxTitle.Text });
			}
			catch (Exception)
			{}

			comboBoxTitle.SetText(originalText);
		}

		private void labelMultiPaymentInfo_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Clicking the hint label over the grid commits the item list's pending edit.
		/// </summary>
		private void labelItemListInfo_Click(object sender, EventArgs e)
		{
			itemList.FinishEditing();
		}

        /// <summary>
        /// Only hides the button, uncovering the bank account and pay date controls beneath it.
        /// </summary>
        private void buttonAddPayment_Click(object sender, EventArgs e)
        {
            this.buttonAddPayment.Visible = false;
        }

	}
}
