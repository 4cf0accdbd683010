/*
 * Edits one bulk-payment row (CurrentRow, supplied by CSViewBase) together with a grid of invoices
 * that the payment is spread over. Simple fields reach the row through BindingMap entries; the
 * partner, title, status, currency and project controls are written by hand in their change
 * handlers. Those handlers ignore events while IsbeingPosition_Changing or Initializing is set.
 * They then call ShowHidePanels, which reveals the group boxes step by step, and RefreshBillList,
 * which refills t_UnpaindBills through DataLayer. Amounts typed into the grid go back to the row
 * as the INVOICE_AMOUNT_LIST string through BillList_to_Data, and Data_to_BillsList lays that
 * string over a freshly loaded list. NOT_USED_GROSS_SUM is kept by CalculateAmountNotUsed as
 * GROSS_SUM minus every allocated amount.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Query;

namespace Calmelix.Modules.Bill.Controls
{
	/// <summary>
	/// Contains all the fields used in Bulk Payment form, except the lists of invoices.
	/// </summary>
	public partial class CSBulkPaymentView : CSViewBase
	{

		/// <summary>
		/// Invoice table shared with csBillsListUnpaid as its DataTable. Its schema comes from the
		/// BILLS/CORE client view. RefreshBillList refills it in place, and CalculateAmountNotUsed
		/// and the allocation methods read it.
		/// </summary>
		DataTable t_UnpaindBills;
		FinancialFilter ff4BillsList;

		/// <summary>
		/// Raised only by radioButtonList_CheckedChanged and handled by
		/// CSBulkPaymentView_radioButtonListChanged, so a change of list mode ends in
		/// RefreshBillList.
		/// </summary>
		private event EventHandler radioButtonListChanged;
        
		public CSBulkPaymentView()
		{
			try
			{
				// Must run before the binding setup below, because every control it creates is
				// used there.
				InitializeComponent();

				// INIT MIN DROP-DOWNS
				ff4BillsList = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", false);

				// The title combo uses the title text as both display and value, so a typed title
				// and a picked one store the same kind of data in BILL_TITLE.
				comboBoxTitle.BindComboDatasource(DataPool.Instance.FinancialBillTitles, "FINANCIAL_BILL_TITLE", "FINANCIAL_BILL_TITLE", string.Empty, string.Empty, false);
                // Partners show their name but carry PARTNER_ID as the value;
                // ManualBinding_ControlToData still stores the combo's Text (the name) in
                // CUSTOMER_PARTNER_NAME.
                comboBoxPartner.BindComboDatasource(DataPool.Instance.Partners, "PARTNER_NAME", "PARTNER_ID", string.Empty, "PARTNER_NAME asc", false);
				comboBoxStatus.BindComboDatasource(DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, string.Empty, false);
				
                // Both currency combos draw from the same Currencies table. Only the payment
                // currency gets a BindingMap below; the invoice currency is written by
                // comboBoxCurrency_SelectedIndexChanged and shown through SetText.
                comboBoxInvoiceCurrency.BindComboDatasource(DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, string.Empty, false);
				comboBoxPaymentCurrency.BindComboDatasource(DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, string.Empty, false);

                // BINDINGS
				bindings.Add(new BindingMap(textBoxSerialNumber, "Text", "BILL_ORIGINAL_SERIAL_NUMBER"));
				// The generated serial box is read-only, so this binding in practice only shows
				// the stored value.
				bindings.Add(new BindingMap(textBoxGenSerialNumber, "Text", "BILL_GENERATED_SERIAL_NUMBER"));

				// The two amount boxes are bound separately, yet their TextChanged handlers copy
				// one into the other while CURRENCY equals COUNTER_CURRENCY.
				bindings.Add(new BindingMap(textBoxInvoiceGrossSum, "Text", "GROSS_SUM"));
                bindings.Add(new BindingMap(textBoxPaymentGrossSum, "Text", "COUNTER_GROSS_SUM"));
                // Shown in a disabled box; the value is computed by CalculateAmountNotUsed rather
                // than typed.
                bindings.Add(new BindingMap(textBoxNotUsedGrossSum, "Text", "NOT_USED_GROSS_SUM"));

                // Also set in code by csComboProjectSelectorFromTo_ProjectIDChanged when a bank
                // account is picked, which fixes the currency to the account's.
                bindings.Add(new BindingMap(comboBoxPaymentCurrency, "SelectedValue", "COUNTER_CURRENCY"));


                bindings.Add(new BindingMap(dateTimePickerIssue, "Value", "ISSUE_DATE"));

                // Builds an empty table with the columns of the BILLS client view, so the
                // DataLayer list methods can fill it later without creating a new table.
                t_UnpaindBills = ClientViews.Instance.ClientViewCollection["BILLS", "CORE"].GenerateDataTableSchema("invoice list");
                // Rows are looked up by BILL_ID in several places, so the default view is ordered
                // by that key.
                t_UnpaindBills.DefaultView.Sort = "BILL_ID";
                csBillsListUnpaid.DataTable = t_UnpaindBills;
                csBillsListUnpaid.SelectedClinetView = "Unpaid4BulkPayments";
                
                radioButtonListChanged += new EventHandler(CSBulkPaymentView_radioButtonListChanged);

			}
			catch (Exception ex)
			{
				// design mode support.  cannot access data objects in constructor. no main form in the constructor.
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Passing the parent tab on lets the embedded list work under the same tab as this view.
		/// </summary>
		public override TabBase ParentTabBase
		{
			get
			{
				return base.ParentTabBase;
			}
			set
			{
				base.ParentTabBase = value;
				// Set after the base so both controls end up holding the same value.
				csBillsListUnpaid.ParentTabBase = value;
			}
		}
		
        /// <summary>
        /// Every new bulk payment starts with status "OK" before the base initialisation runs.
        /// </summary>
        protected override void InitializeNewRow(DataRow newRow)
		{
            newRow["BILL_STATUS"] = "OK"; 
            base.InitializeNewRow(newRow);
		}
		
        /// <summary>
        /// Shows the form in stages. With no direction, the from/to, amount and header boxes are
        /// hidden. Picking a direction shows from/to. Having both a counter project and a partner
        /// name shows the amount box. Having invoice currency, counter currency and gross sum, plus
        /// a payment amount and a date, shows the header. Each later check sets its own box
        /// whatever an earlier check decided.
        /// </summary>
        private void ShowHidePanels()
        {
            if (CurrentRow != null)
            {
                if (CurrentRow["BILL_DIRECTION"].ToString() != string.Empty)
                {
                    if (CurrentRow["BILL_DIRECTION"].ToString() == "INCOMING")
                    {
                        labelPartner.Text = "Payment to Supplier";
                        comboBoxPartner.NullText = "Select Supplier here from Partner Manager.";
                        labelPaymentProjectSelector.Text = "From Bank Account";
                    }
                    else if (CurrentRow["BILL_DIRECTION"].ToString() == "OUTGOING")
                    {
                        labelPartner.Text = "Payment from Customer";
                        comboBoxPartner.NullText = "Select Customer here from Partner Manager.";
                        labelPaymentProjectSelector.Text = "To Bank Account";
                    }
                    groupBoxFromTo.Visible = true;
                }
                else
                {
                    groupBoxFromTo.Visible = false;
                    groupBoxAmount.Visible = false;
                    groupBoxHeader.Visible = false;
                }

                // Both the counter project and the partner name must be non-empty before amounts
                // can be entered; otherwise the header is hidden as well.
                if (CurrentRow["COUNTER_PROJECT_ID"].ToString() != string.Empty && CurrentRow["CUSTOMER_PARTNER_NAME"].ToString() != string.Empty)
                {
                    groupBoxAmount.Visible = true;
                }
                else
                {
                    groupBoxAmount.Visible = false;
                    groupBoxHeader.Visible = false;
                }

                if (CurrentRow["CURRENCY"].ToString() != string.Empty && CurrentRow["COUNTER_CURRENCY"].ToString() != string.Empty
                    && CurrentRow["GROSS_SUM"].ToString() != string.Empty)
                {
                    // Accepts either the stored value or the text currently in the control, so the
                    // header appears while the user is still typing, before the binding has
                    // written the row.
                    if ((CurrentRow["COUNTER_GROSS_SUM"].ToString() != string.Empty || textBoxPaymentGrossSum.Text != string.Empty)
                        && (CurrentRow["ISSUE_DATE"].ToString() != string.Empty || dateTimePickerIssue.Text != string.Empty))
                    {
                        groupBoxHeader.Visible = true;
                    }
                    else
                    {
                        groupBoxHeader.Visible = false;
                    }
                }
                else
                {
                    groupBoxHeader.Visible = false;
                }

                // A bank account fixes the payment currency (set from the account in the project
                // handler), so the combo is disabled; for any other project type the user chooses
                // the currency.
                if (DataPool.Instance.QueryProjectProperty(CurrentRow["COUNTER_PROJECT_ID"], "PROJECT_TYPE").ToString() == "BANK_ACCOUNT")
                {
                    labelPaymentCurrency.Text = "Bank Account's Currency";
                    labelPaymentGross.Text = "Payment Amount in Bank Account's Currency";
                    comboBoxPaymentCurrency.Enabled = false;

                    if (CurrentRow["BILL_DIRECTION"].ToString() == "INCOMING")
                        labelPaymentProjectSelector.Text = "From Bank Account";
                    else if (CurrentRow["BILL_DIRECTION"].ToString() == "OUTGOING")
                        labelPaymentProjectSelector.Text = "To Bank Account";
                }
                else   //NORMAL
                {
                    comboBoxPaymentCurrency.Enabled = true;

                    if (CurrentRow["BILL_DIRECTION"].ToString() == "INCOMING")
                    {
                        labelPaymentProjectSelector.Text = "From payer folder";
                        labelPaymentCurrency.Text = "Payer Folder's Currency";
                        labelPaymentGross.Text = "Payment Amount in Payer Folder's Currency";
                    }
                    else if (CurrentRow["BILL_DIRECTION"].ToString() == "OUTGOING")
                    {
                        labelPaymentProjectSelector.Text = "To payee folder";
                        labelPaymentCurrency.Text = "Payee Folder's Currency";
                        labelPaymentGross.Text = "Payment Amount in Payee Folder's Currency";
                    }
                }
            }
        }      

        /// <summary>
        /// With no current row the whole view is hidden. A row in Unchanged state is treated as a
        /// saved payment and lists the invoices it paid; a new or edited row lists all candidate
        /// invoices.
        /// </summary>
        protected override void OnPosition_Changed(object sender, EventArgs e)
        {
            if (CurrentRow != null)
            {
                Visible = true;
                if (DataLayer.GetDataRowState(CurrentRow) == DataRowState.Unchanged)
                {
                    radioButtonListUnpaid.Checked = true;
                    radioButtonListUnpaid.Text = "Invoices paid with this group";
                }
                else
                {
                    radioButtonListAll.Checked = true;
                    radioButtonListUnpaid.Text = "Current unpaid invoices";
                }
                
                // Run last, so the visibility checks see the row that is now current.
                ShowHidePanels();
            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// The "Issued Payment" button (radioButtonOutgoing) stores INCOMING and "Received Payment"
        /// stores OUTGOING; OnManualBinding_DataToControl uses the same mapping in reverse. When
        /// neither is checked, BILL_DIRECTION is set to DBNull.
        /// </summary>
        protected virtual void radioButtonDirection_CheckedChanged(object sender, EventArgs e)
        {
            if (!IsbeingPosition_Changing && !Initializing)
            {
                DataRow row = CurrentRow;

                if (radioButtonOutgoing.Checked)
                {
                    row["BILL_DIRECTION"] = "INCOMING";
                }
                else if (radioButtonIncoming.Checked)
                {
                    row["BILL_DIRECTION"] = "OUTGOING";
                }
                else
                {
                    row["BILL_DIRECTION"] = DBNull.Value;
                }
                
                 
                // Any change of direction clears PROJECT_ID on the row.
                CurrentRow["PROJECT_ID"] = DBNull.Value;
                
                // Do not run this if IsbeingPosition_Changing
                if (!IsbeingPosition_Changing)
                {
                    // RefreshBillList returns with an empty, hidden grid while BILL_DIRECTION is
                    // DBNull, so clearing both buttons empties the list.
                    RefreshBillList(false);
                    ShowHidePanels();
                }
            }
        }
                
        /// <summary>
        /// Copies the row into the controls that have no BindingMap. It ends with a reload, so the
        /// grid always matches the shown row.
        /// </summary>
        protected override void OnManualBinding_DataToControl(object sender, EventArgs e)
        {
            DataRow row = CurrentRow;
            if (row != null)
            {
                comboBoxPartner.SetText(row["CUSTOMER_PARTNER_NAME"].ToString());

                // When the stored counter project is a normal folder, the selector list is widened
                // to also show NORMAL projects; otherwise only bank accounts are shown.
                if (CurrentRow["COUNTER_PROJECT_ID"].Equals(DBNull.Value) ||  DataPool.Instance.QueryProjectProperty(CurrentRow["COUNTER_PROJECT_ID"], "PROJECT_TYPE").ToString() == "BANK_ACCOUNT")
                {
                    csComboProjectSelectorFromTo.DisplayedProjectTypes = "BANK_ACCOUNT";
                }
                else
                {
                    csComboProjectSelectorFromTo.DisplayedProjectTypes = "BANK_ACCOUNT,NORMAL";
                }
                // Setting ProjectID can raise ProjectIDChanged. That handler skips writing the row
                // while OnManualBinding_DataToControl_Run is set.
                csComboProjectSelectorFromTo.ProjectID = CurrentRow["COUNTER_PROJECT_ID"];

                comboBoxTitle.SetText(row["BILL_TITLE"].ToString());
                comboBoxInvoiceCurrency.SetText(CurrentRow["CURRENCY"].ToString());
                comboBoxStatus.SetText(CurrentRow["BILL_STATUS"].ToString());

                // Reverse of radioButtonDirection_CheckedChanged: INCOMING checks the "Issued
                // Payment" button. Any other value clears both buttons.
                if (row["BILL_DIRECTION"].Equals("INCOMING"))
                    radioButtonOutgoing.Checked = true;
                else if (row["BILL_DIRECTION"].Equals("OUTGOING"))
                    radioButtonIncoming.Checked = true;
                else
                {
                    radioButtonOutgoing.Checked = false;
                    radioButtonIncoming.Checked = false;
                }

                RefreshBillList(false);
            }
        }

        /// <summary>
        /// Lays the stored allocations over the freshly loaded grid. INVOICE_AMOUNT_LIST is parsed
        /// into BILL_ID, PAID_INVOICE_GROSS_SUM and PREV_INVOICE_GROSS_SUM columns, and each grid
        /// row with the same BILL_ID takes over the non-empty amounts. For example, an entry for
        /// bill 17 with paid amount 100 sets PAID_INVOICE_GROSS_SUM to 100 on grid row 17. Entries
        /// with no matching grid row are ignored, and the value "Not Loaded" skips the whole step.
        /// </summary>
        private void Data_to_BillsList()
        {
            if (CurrentRow != null && CurrentRow["INVOICE_AMOUNT_LIST"].ToString() != "Not Loaded")
            {
                DataTable t = DataLayer.ImportNumeric("BILL_ID,PAID_INVOICE_GROSS_SUM,PREV_INVOICE_GROSS_SUM", CurrentRow["INVOICE_AMOUNT_LIST"].ToString());
                if (t.Rows.Count > 0)
                {
                    // BeginInit/EndInit wrap the row updates so the list handles them as one
                    // batch.
                    csBillsListUnpaid.BeginInit();

                    foreach (DataRow tRow in t.Rows)
                    {
                        DataRow[] rows = csBillsListUnpaid.DataTable.Select("BILL_ID = " + tRow["BILL_ID"].ToString());
                        if (rows.Length > 0)
                        {
                            DataRow cRow = rows[0];
                            // An empty or null amount in the stored list never overwrites what the
                            // grid already holds.
                            if (!tRow["PAID_INVOICE_GROSS_SUM"].Equals(DBNull.Value) && tRow["PAID_INVOICE_GROSS_SUM"].ToString() != string.Empty)
                            {
                                cRow["PAID_INVOICE_GROSS_SUM"] = tRow["PAID_INVOICE_GROSS_SUM"];
                            }
                            if (!tRow["PREV_INVOICE_GROSS_SUM"].Equals(DBNull.Value) && tRow["PREV_INVOICE_GROSS_SUM"].ToString() != string.Empty)
                            {
                                cRow["PREV_INVOICE_GROSS_SUM"] = tRow["PREV_INVOICE_GROSS_SUM"];
                            }
                        }
                    }

                    csBillsListUnpaid.EndInit();
                }

            }
        }

		/// <summary>
		/// Handles both SelectedValueChanged and TextChanged of the partner and title combos. The
		/// nested ifs skip the work when there is no row, during a position change, or when the
		/// sender is not a CSComboBox.
		/// </summary>
		private void ManualBinding_ControlToData(object sender, EventArgs e)
		{	
			if( CurrentRow != null )
			if( !IsbeingPosition_Changing )  
			if( sender is CSComboBox )
			{
				CSComboBox c = (CSComboBox) sender;
				switch( c.Name )
				{
                    case "comboBoxPartner":
                        // The shown text is stored, so a partner typed with no list match is kept
                        // as plain text.
                        CurrentRow["CUSTOMER_PARTNER_NAME"] = c.Text;

                        // For a saved (Unchanged) row that is listing its own paid invoices,
                        // changing the partner does not reload the list; new or edited rows, and
                        // the List All mode, reload with the new partner filter.
                        if (!IsbeingPosition_Changing)
                            if (DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged || radioButtonListAll.Checked)
                            {
                                RefreshBillList(false);
                            }
                        
                        // Same rule as in ShowHidePanels, applied at once so the amount box
                        // appears as soon as the partner is chosen.
                        if (CurrentRow["COUNTER_PROJECT_ID"].ToString() != string.Empty && CurrentRow["CUSTOMER_PARTNER_NAME"].ToString() != string.Empty)
                        {
                            groupBoxAmount.Visible = true;
                        }
                        else
                        {
                            groupBoxAmount.Visible = false;
                            groupBoxHeader.Visible = false;
                        }
                        break;

					case "comboBoxTitle": 
                        CurrentRow["BILL_TITLE"] = c.Text;
						break;

				}
			}
		}

		public override void FinishEditing()
		{
			// The grid's pending cell edit is committed first, so the export in BillList_to_Data
			// below sees the last typed amount.
			csBillsListUnpaid.FinishEditing();
			// Under Mono a bound box writes its row only when it is left, so the amount that one
			// box copies into the other is written here.
			foreach (Control box in new Control[] { textBoxInvoiceGrossSum, textBoxPaymentGrossSum })
				if (CurrentRow != null && box.Text != string.Empty)
					box.DataBindings["Text"].WriteValue();
			// Base editing runs after the amounts have been written, so it works on the final row
			// values.
			base.FinishEditing();
            
			if (!Initializing)
            {
                // Skipped during initialisation, when the grid may be partly loaded and would
                // export an incomplete allocation list.
                BillList_to_Data();
			}
		}

		/// <summary>
		/// The embedded list is put into and taken out of init mode together with the view.
		/// </summary>
		public override void BeginInit()
		{
			base.BeginInit();
			csBillsListUnpaid.BeginInit();
		}

		public override void EndInit()
		{
			base.EndInit();
			csBillsListUnpaid.EndInit();
		}
        
        /// <summary>
        /// Stores the chosen project and its company in the row. A bank account also fixes
        /// COUNTER_CURRENCY to the account's currency and selects it in the payment currency combo.
        /// </summary>
        private void csComboProjectSelectorFromTo_ProjectIDChanged(object sender, EventArgs e)
        {
            if (CurrentRow != null)
            {
                // While OnManualBinding_DataToControl is running, the selector only reflects the
                // row, so nothing is written back.
                if (!OnManualBinding_DataToControl_Run)
                {
                    CurrentRow["COUNTER_PROJECT_ID"] = csComboProjectSelectorFromTo.ProjectID;
                    CurrentRow["COMPANY_ID"] = csComboProjectSelectorFromTo.CompanyID;
                    
                    if (DataPool.Instance.QueryProjectProperty(CurrentRow["COUNTER_PROJECT_ID"], "PROJECT_TYPE").ToString() == "BANK_ACCOUNT")
                    {
                        CurrentRow["COUNTER_CURRENCY"] = DataPool.Instance.QueryProjectProperty(CurrentRow["COUNTER_PROJECT_ID"], "BANK_ACCOUNT_CURRENCY");
                        comboBoxPaymentCurrency.SelectedValue = CurrentRow["COUNTER_CURRENCY"];
                    }
                }
                // The reload and panel update still run after a data-to-control pass, unless a
                // position change or initialisation is under way.
                if ( !IsbeingPosition_Changing && !Initializing)
                {
                    RefreshBillList(false);
                    ShowHidePanels();
                }
            }
        }

        /// <summary>
        /// Reloads t_UnpaindBills for the current row. Both COMPANY_ID and BILL_DIRECTION must be
        /// set; otherwise the table is emptied and the grid panel hidden. A saved (Unchanged) row
        /// outside List All mode loads the invoices linked to MAIN_BILL_ID. Any other case loads
        /// candidate invoices by company, partner, direction, status and currency, and then
        /// reapplies the row's stored allocations. The title text is built from the same filters.
        /// </summary>
        private void RefreshBillList(bool unpaidOnly)
        {
            if (CurrentRow != null)
            {
                if (CurrentRow["COMPANY_ID"] != null && !CurrentRow["COMPANY_ID"].Equals(DBNull.Value)
                    && !CurrentRow["BILL_DIRECTION"].Equals(DBNull.Value))
                {
                    panelGrid.Visible = true;

                    string newText = string.Empty;

                    if (DataLayer.GetDataRowState(CurrentRow) == DataRowState.Unchanged && !radioButtonListAll.Checked)
                    {
                        csBillsListUnpaid.BeginInit();
                        DataLayer.Instance.GetPaymentBillList4BulkPayment(CurrentRow["MAIN_BILL_ID"],
                            t_UnpaindBills, false);
                        csBillsListUnpaid.EndInit();
                        
                        // The loaded list is already the saved allocation, so it is exported back
                        // to INVOICE_AMOUNT_LIST, and the unused amount is recomputed from it.
                        BillList_to_Data();
                        CalculateAmountNotUsed();
                        // AcceptChanges undoes the Modified state caused by the two writes above.
                        // The row stays Unchanged, so later handlers keep treating it as a saved
                        // payment in this mode.
                        CurrentRow.AcceptChanges();

                        newText = "{0} paid with this group payment";
                        radioButtonListUnpaid.Text = "Invoices paid with this group payment";
                    }
                    else
                    {
                        csBillsListUnpaid.BeginInit();
                        // Passes "Y" as the unpaid-only flag when List All is not checked. A newly
                        // added row passes DBNull instead of its BILL_ID, since it has no stored
                        // ID yet.
                        DataLayer.Instance.GetNewBillsList4BulkPayment(CurrentRow["COMPANY_ID"],
                            CurrentRow["CUSTOMER_PARTNER_NAME"],
                            CurrentRow["BILL_DIRECTION"],
                            comboBoxStatus.SelectedValue,
                            comboBoxInvoiceCurrency.SelectedValue,
                            !radioButtonListAll.Checked ? "Y" : "N",
                            DataLayer.GetDataRowState(CurrentRow) == DataRowState.Added ? DBNull.Value : CurrentRow["BILL_ID"],
                            t_UnpaindBills, false);
                        csBillsListUnpaid.EndInit();

                        // Run after the load so amounts typed earlier, and kept in
                        // INVOICE_AMOUNT_LIST, reappear on the new rows.
                        Data_to_BillsList();
                        CalculateAmountNotUsed();
                        
                        newText = "{0}";
                        if (!radioButtonListAll.Checked)
                        {
                            newText = "Unpaid {0}";
                            radioButtonListUnpaid.Text = "Current unpaid invoices";
                        }
                        
                    }

                    // INCOMING shows the list's incoming grid and any other direction the outgoing
                    // one; the insertion row is always turned off.
                    if (CurrentRow["BILL_DIRECTION"].ToString() == "INCOMING")
                    {
                        csBillsListUnpaid.HasIncomingGrid = true;
                        csBillsListUnpaid.HasOutGoingGrid = false;
                    }
                    else
                    {
                        csBillsListUnpaid.HasIncomingGrid = false;
                        csBillsListUnpaid.HasOutGoingGrid = true;
                    }
                    csBillsListUnpaid.HasInsertionRow = false;
                    
                    
                    // Example: unpaid mode, partner set, currency EUR and status OK give "Unpaid
                    // {0} {1} <partner name> in EUR with OK status". The placeholders stay in the
                    // text that is handed to TitleText.
                    if (CurrentRow["CUSTOMER_PARTNER_NAME"] != null && !CurrentRow["CUSTOMER_PARTNER_NAME"].Equals(DBNull.Value)
                        && CurrentRow["CUSTOMER_PARTNER_NAME"].ToString() != string.Empty)
                    {
                        newText = newText + " {1} " + CurrentRow["CUSTOMER_PARTNER_NAME"].ToString();
                    }

                    if (comboBoxInvoiceCurrency.SelectedValue != null
                        && !comboBoxInvoiceCurrency.SelectedValue.Equals(DBNull.Value)
                        && comboBoxInvoiceCurrency.SelectedValue.ToString() != string.Empty)
                    {
                        newText = newText + " in " + comboBoxInvoiceCurrency.SelectedValue.ToString();
                    }

                    if (comboBoxStatus.SelectedValue != null
                        && !comboBoxStatus.SelectedValue.Equals(DBNull.Value)
                        && comboBoxStatus.SelectedValue.ToString() != string.Empty)
                    {
                        newText = newText + " with " + comboBoxStatus.SelectedValue.ToString() + " status";
                    }

                    csBillsListUnpaid.TitleText = newText;
                }
                else
                {
                    csBillsListUnpaid.BeginInit();
                    // Clearing rows also clears allocations shown in the grid, but
                    // INVOICE_AMOUNT_LIST on the row is left as it was.
                    t_UnpaindBills.Clear();
                    csBillsListUnpaid.EndInit();
                    panelGrid.Visible = false;
                }
            }
        }

        /// <summary>
        /// Writes the status, or DBNull when nothing is selected. A saved row in paid-with-group
        /// mode keeps its list; other cases reload with the new status filter.
        /// </summary>
        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsbeingPosition_Changing && !Initializing)
            {
                if (CurrentRow != null)
                {
                    if (comboBoxStatus.SelectedValue == null)
                    {
                        CurrentRow["BILL_STATUS"] = DBNull.Value;
                    }
                    else
                    {
                        CurrentRow["BILL_STATUS"] = comboBoxStatus.SelectedValue;
                    }
                }
                
                ShowHidePanels();

                if (CurrentRow != null)
                    if (DataLayer.GetDataRowState(CurrentRow) != DataRowState.Unchanged || radioButtonListAll.Checked)
                    {
                        RefreshBillList(false);
                    }

            }
        }

        /// <summary>
        /// Writes the invoice currency into CURRENCY, then reloads the list with the new currency
        /// filter.
        /// </summary>
        private void comboBoxCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsbeingPosition_Changing && !Initializing && CurrentRow != null)
            {
                if (comboBoxInvoiceCurrency.SelectedValue == null)
                {
                    CurrentRow["CURRENCY"] = DBNull.Value;
                }
                else
                {
                    CurrentRow["CURRENCY"] = comboBoxInvoiceCurrency.SelectedValue;
                }

                // Compared as strings, so two empty currencies also count as equal and the amount
                // is copied in that case too.
                if (CurrentRow != null && CurrentRow["CURRENCY"].ToString() == CurrentRow["COUNTER_CURRENCY"].ToString())
                {
                    textBoxPaymentGrossSum.Text = textBoxInvoiceGrossSum.Text;
                }

                ShowHidePanels();
                RefreshBillList(false);
            }
        }

        /// <summary>
        /// Only mirrors the amount and updates the panels; COUNTER_CURRENCY itself reaches the row
        /// through its BindingMap.
        /// </summary>
        private void comboBoxPaymentCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsbeingPosition_Changing && !Initializing && CurrentRow != null)
            {
                if (CurrentRow != null && CurrentRow["CURRENCY"].ToString() == CurrentRow["COUNTER_CURRENCY"].ToString())
                {
                    textBoxPaymentGrossSum.Text = textBoxInvoiceGrossSum.Text;
                }

                ShowHidePanels();
            }
        }
        
        /// <summary>
        /// Needed because whether the header shows depends on the picker's text as well as
        /// ISSUE_DATE.
        /// </summary>
        private void dateTimePickerIssue_ValueChanged(object sender, EventArgs e)
        {
            if (!IsbeingPosition_Changing && !Initializing)
            {
                ShowHidePanels();
            }
        }

        /// <summary>
        /// While CURRENCY equals COUNTER_CURRENCY the invoice and payment amounts are the same
        /// number, so each edit is copied to the other box. textBoxPaymentGrossSum_TextChanged does
        /// the same in the other direction.
        /// </summary>
        private void textBoxGrossSum_TextChanged(object sender, EventArgs e)
        {
            if (!IsbeingPosition_Changing && !Initializing)
            {
                if (CurrentRow != null && CurrentRow["CURRENCY"].ToString() == CurrentRow["COUNTER_CURRENCY"].ToString())
                {
                    textBoxPaymentGrossSum.Text = textBoxInvoiceGrossSum.Text;
                }
                ShowHidePanels();
            }
        }

        private void textBoxPaymentGrossSum_TextChanged(object sender, EventArgs e)
        {
            if (!IsbeingPosition_Changing && !Initializing)
            {
                if (CurrentRow != null && CurrentRow["CURRENCY"].ToString() == CurrentRow["COUNTER_CURRENCY"].ToString())
                {
                    textBoxInvoiceGrossSum.Text = textBoxPaymentGrossSum.Text;
                }
                ShowHidePanels();
            }
        }

        /// <summary>
        /// Writes the grid's allocations into INVOICE_AMOUNT_LIST. Only rows with a non-null
        /// PAID_INVOICE_GROSS_SUM in Modified or Unchanged state are exported, as BILL_ID, paid
        /// amount and previous amount. Data_to_BillsList reads the same three columns back.
        /// Exceptions are passed to Log.Instance.HandleException.
        /// </summary>
        private void BillList_to_Data()
        {
            try
            {
                if (CurrentRow != null)
                {
                    string paidBillsList =
                        DataLayer.ExportNumeric(
                            csBillsListUnpaid.DataTable,
                            "BILL_ID,PAID_INVOICE_GROSS_SUM,PREV_INVOICE_GROSS_SUM",
                            "PAID_INVOICE_GROSS_SUM is not null", string.Empty,
                            DataRowState.Modified | DataRowState.Unchanged);

                    CurrentRow["INVOICE_AMOUNT_LIST"] = paidBillsList;
                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        /// <summary>
        /// Leaving the grid writes its allocations to the row, so a save started from elsewhere
        /// includes them.
        /// </summary>
        void csBillsListUnpaid_Leave(object sender, EventArgs e)
        {
            BillList_to_Data();
        }

        private void csBillsListUnpaid_Incoming_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            OpenInvoiceView();
        }

        private void csBillsListUnpaid_Outgoing_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            OpenInvoiceView();
        }

        /// <summary>
        /// Opens the selected invoice in a modal BillView2. The grid's current row is used, or the
        /// last current row when none is selected, and a row with no BILL_ID only shows a hint to
        /// the user.
        /// </summary>
        private void OpenInvoiceView()
        {
            try
            {
                DataRow cRow = csBillsListUnpaid.CurrentRow;
                if (cRow == null)
                    cRow = csBillsListUnpaid.LastCurrentRow;

                if (cRow == null || cRow["BILL_ID"].Equals(DBNull.Value))
                {
                    Log.Instance.NotifyUser("Click on the invoice you would like to open in Invoice View, then click this button.");
                    return;
                }

                BillView2 newTabBase;
                try
                {
                    Log.Instance.BeginJob("Opening View...");

                    // Edits are written before the new tab opens, so the row and
                    // INVOICE_AMOUNT_LIST are up to date when this view loses focus.
                    this.FinishEditing();
                    newTabBase = (BillView2)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillView2", "Calmelix.Modules.Bill", false, true);
                    newTabBase.Text = this.Text;

                    newTabBase.financialView.panelButtonBottom.Visible = true;

                    newTabBase.RequeryOnSelectedIndexChanged = false;
                    newTabBase.SaveOnClosing = true;
                    newTabBase.RequeryOnLoad = true;
                    // The invoice view is limited to the one bill: no filter tab, no filter combo,
                    // and no New or Delete in its view tab.
                    newTabBase.RemoveTab("filter");
                    newTabBase.ComboBoxFilter_Visible = false;
                    newTabBase.RemoveMethod("view", TabBase.MethodType.New);
                    newTabBase.RemoveMethod("view", TabBase.MethodType.Delete);


                    // Set form for current company
                    newTabBase.CompanyID = cRow["COMPANY_ID"];
                    newTabBase.BillID = cRow["MAIN_BILL_ID"];

                }
                finally
                {
                    // Runs even if ManifestForm throws, so each BeginJob is matched by an EndJob.
                    Log.Instance.EndJob();
                }

                if (newTabBase != null)
                {
                    // The dialog is modal; the tab is closed once it returns and this view is
                    // repainted.
                    parentTabBase.ShowDialog(newTabBase, true);
                    
                    newTabBase.Close();

                    Invalidate();                    
                    
                    BubbleHelp.Show(this);
                }

            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                // Set on every exit path, including the early return and any logged exception.
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Saves the bulk payment and then opens BillPayment for one grid invoice. An unsaved
        /// master row needs the user's consent unless DgrSave already holds OK, and the answer
        /// Ignore cancels. The grid row's values are copied before the save, and the copy is what
        /// the payment form gets. The form opens only when the save succeeded, and afterwards the
        /// list may be reloaded depending on the user's answer.
        /// </summary>
        private void csBillsListUnpaid_ButtonPaymentsClicked(object sender, EventArgs e)
        {

            //update master row to db
            //set a var to not autorequery
            //open new form with row.ItemArray as copies with references to main form, etc

            try
            {
                // Commits pending edits first, so the save below includes the latest allocations.
                FinishEditing();

                DataRow updateRow = csBillsListUnpaid.CurrentRow;
                if (updateRow == null)
                    updateRow = csBillsListUnpaid.LastCurrentRow;

                if (updateRow == null || updateRow["BILL_ID"].Equals(DBNull.Value))
                {
                    Log.Instance.NotifyUser("Click on the invoice you would like to open payments for, then click this button.");
                    return;
                }

                DataRow masterRow = this.CurrentRow;
                if (masterRow != null)
                {
                    if (DataLayer.GetDataRowState(masterRow) != DataRowState.Unchanged && parentTabBase.DgrSave != DialogResult.OK)
                    {
                        parentTabBase.DgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening 'Payments' form. Continue?", "Save, don't ask", "Save", "Cancel");
                        if (parentTabBase.DgrSave == DialogResult.Ignore)
                            return;
                    }

                    // backup updateRow
                    object[] oldValues = (object[])updateRow.ItemArray.Clone();

                    // This is supposed to be a child form of this form.  Don't need this form to requery data on save.
                    bool autoRequery = parentTabBase.io.autoRequery;
                    try
                    {
                        // Automatic requery is switched off just for this save and restored in the
                        // finally block, even when the save throws.
                        parentTabBase.io.autoRequery = false;
                        parentTabBase.SaveMasterRow(masterRow);
                    }
                    finally
                    {
                        parentTabBase.io.autoRequery = autoRequery;
                    }

                    // open new form with row.ItemArray as copies with references to main form, etc
                    DataRow copyUpdateRow = updateRow.Table.NewRow();
                    // The copy is built from the values taken before the save, into a new row of
                    // the same table that is not added to it.
                    copyUpdateRow.ItemArray = oldValues;

                    // After an insert, the temporary BILL_ID is swapped for the ID returned by the
                    // save, and MAIN_BILL_ID is set to match.
                    if (parentTabBase.io.insertedNewIDs.Contains(masterRow["BILL_ID"]))
                    {
                        masterRow["BILL_ID"] = parentTabBase.io.insertedNewIDs[masterRow["BILL_ID"]];
                        masterRow["MAIN_BILL_ID"] = masterRow["BILL_ID"];
                    }

                    if (parentTabBase.io.saveSuccess)
                    {
                        // Show Popup Final Form
                        BillPayment csBillPayment_ = null;

                        try
                        {
                            csBillPayment_ = (BillPayment)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillPayment", "Calmelix.Modules.Bill", false, true);
                        }
                        catch
                        {
                            // If the payment form cannot be created, the user is notified and
                            // nothing more is done.
                            Log.Instance.NotifyUser("Bill-00324461", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }

                        csBillPayment_.BillRow = copyUpdateRow;
                        parentTabBase.ShowDialog(csBillPayment_, true);
                        
                        if (csBillPayment_.HasBeenSaved)
                        {
                            // A stored answer of OK or Cancel stops the question from being asked
                            // again. Only an answer of OK or Abort reloads the list.
                            if (parentTabBase.DgrReload != DialogResult.OK && parentTabBase.DgrReload != DialogResult.Cancel)
                            {
                                parentTabBase.DgrReload = Log.Instance.NotifyUser("Would you like reload data to reflect modifications that have been made to payments?", "Reload, don't ask", "Reload", "Cancel", "Cancel, don't ask");
                            }

                            if (parentTabBase.DgrReload == DialogResult.OK || parentTabBase.DgrReload == DialogResult.Abort)
                            {
                                RefreshBillList(false);                                   
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        /// <summary>
        /// Only the button that became checked does work: it unchecks the other one and, outside a
        /// position change, raises radioButtonListChanged. Each switch therefore causes one reload,
        /// not two.
        /// </summary>
        private void radioButtonList_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton r = (RadioButton)sender;
            if (r.Checked)
            {
                if (radioButtonListAll != r)
                {
                    radioButtonListAll.Checked = false;
                }
                if (radioButtonListUnpaid != r)
                {
                    radioButtonListUnpaid.Checked = false;
                }

                if (!IsbeingPosition_Changing)
                {
                    radioButtonListChanged(sender, e);
                }
            }
        }

        void CSBulkPaymentView_radioButtonListChanged(object sender, EventArgs e)
        {
            RefreshBillList(false);
        }

        /// <summary>
        /// Spreads the invoice-currency amount over the listed invoices, oldest ISSUE_DATE first.
        /// Each row gets the smaller of the remaining sum and what was open before this edit
        /// (original unpaid plus original paid). Example: sum 150, invoice A open 100, invoice B
        /// open 80 gives A 100 and B 50, with the sum left at 0; every later row is set to DBNull.
        /// </summary>
        private void buttonPayOldestFirst_Click(object sender, EventArgs e)
        {
            try
            {
                if (textBoxInvoiceGrossSum.Text != string.Empty)
                {
                    decimal sum = Convert.ToDecimal(textBoxInvoiceGrossSum.Text);

                    decimal newValue = 0;

                    try
                    {
                        csBillsListUnpaid.BeginInit();

                        // Includes rows that are still unpaid and rows that already had a previous
                        // payment, so earlier allocations can be redone.
                        DataRow[] rows = csBillsListUnpaid.DataTable.Select("UNPAID_GROSS_SUM <> 0 or PREV_INVOICE_GROSS_SUM > 0", "ISSUE_DATE asc");

                        foreach (DataRow row in rows)
                        {
                            decimal oldInvoiceValue = 0;
                            // The original row version is used where it exists, so pressing the
                            // button again starts from the amounts as loaded, not from the last
                            // run.
                            if (row.HasVersion(DataRowVersion.Original))
                            {
                                if (!row["PAID_INVOICE_GROSS_SUM", DataRowVersion.Original].Equals(DBNull.Value))
                                    oldInvoiceValue = Convert.ToDecimal(row["PAID_INVOICE_GROSS_SUM", DataRowVersion.Original]);
                            }
                            else
                            {
                                if (!row["PAID_INVOICE_GROSS_SUM"].Equals(DBNull.Value))
                                    oldInvoiceValue = Convert.ToDecimal(row["PAID_INVOICE_GROSS_SUM"]);
                            }

                            decimal unpaidGross = 0;
                            if (row.HasVersion(DataRowVersion.Original))
                            {
                                if (!row["UNPAID_GROSS_SUM", DataRowVersion.Original].Equals(DBNull.Value))
                                    unpaidGross = Convert.ToDecimal(row["UNPAID_GROSS_SUM", DataRowVersion.Original]);
                            }
                            else
                            {
                                if (!row["UNPAID_GROSS_SUM"].Equals(DBNull.Value))
                                    unpaidGross = Convert.ToDecimal(row["UNPAID_GROSS_SUM"]);
                            }

                            newValue = Math.Min(sum, unpaidGross + oldInvoiceValue);

                            // A zero amount is stored as DBNull, so BillList_to_Data leaves that
                            // invoice out of INVOICE_AMOUNT_LIST.
                            if (newValue == 0)
                            {
                                row["PAID_INVOICE_GROSS_SUM"] = DBNull.Value;
                            }
                            else
                            {
                                row["PAID_INVOICE_GROSS_SUM"] = newValue;
                            }

                            CalcUnpaidGross(row);

                            sum = sum - newValue;

                        }

                        // After the loop, the unused total and the row's allocation list are
                        // updated once.
                        CalculateAmountNotUsed();
                        BillList_to_Data();
                    }
                    finally
                    {
                        csBillsListUnpaid.EndInit();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Recomputes UNPAID_GROSS_SUM after the paid amount changes: original unpaid plus original
        /// paid minus current paid. Example: originally unpaid 100 and paid 0; paying 60 gives 40,
        /// and clearing the amount again gives 100. For a row with no original version, the old and
        /// new paid values are the same, so the unpaid amount stays as it is.
        /// </summary>
        private void CalcUnpaidGross(DataRow row)
        {
            try
            {
                decimal oldInvoiceValue = 0;
                if (row.HasVersion(DataRowVersion.Original))
                {
                    if (!row["PAID_INVOICE_GROSS_SUM", DataRowVersion.Original].Equals(DBNull.Value))
                        oldInvoiceValue = Convert.ToDecimal(row["PAID_INVOICE_GROSS_SUM", DataRowVersion.Original]);
                }
                else
                {
                    if (!row["PAID_INVOICE_GROSS_SUM"].Equals(DBNull.Value))
                        oldInvoiceValue = Convert.ToDecimal(row["PAID_INVOICE_GROSS_SUM"]);
                }

                decimal newInvoiceValue = 0;
                if (!row["PAID_INVOICE_GROSS_SUM"].Equals(DBNull.Value))
                    newInvoiceValue = Convert.ToDecimal(row["PAID_INVOICE_GROSS_SUM"]);

                decimal unpaidGross = 0;
                if (row.HasVersion(DataRowVersion.Original))
                {
                    if (!row["UNPAID_GROSS_SUM", DataRowVersion.Original].Equals(DBNull.Value))
                        unpaidGross = Convert.ToDecimal(row["UNPAID_GROSS_SUM", DataRowVersion.Original]);
                }
                else
                {
                    if (!row["UNPAID_GROSS_SUM"].Equals(DBNull.Value))
                        unpaidGross = Convert.ToDecimal(row["UNPAID_GROSS_SUM"]);
                }

                row["UNPAID_GROSS_SUM"] = unpaidGross + (oldInvoiceValue - newInvoiceValue);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// NOT_USED_GROSS_SUM is GROSS_SUM minus every non-null PAID_INVOICE_GROSS_SUM in the
        /// table. Example: gross 500 with allocations 200 and 150 leaves 150. With no gross sum the
        /// result is DBNull, and allocations larger than the gross sum give a negative result.
        /// </summary>
        private void CalculateAmountNotUsed()
        {
            if (CurrentRow != null)
            {
                if (CurrentRow["GROSS_SUM"].Equals(DBNull.Value))
                {
                    CurrentRow["NOT_USED_GROSS_SUM"] = DBNull.Value;
                }
                else
                {
                    decimal used = 0;
                    foreach (DataRow row in t_UnpaindBills.Rows)
                    {
                        if (!row["PAID_INVOICE_GROSS_SUM"].Equals(DBNull.Value))
                        {
                            used += Convert.ToDecimal(row["PAID_INVOICE_GROSS_SUM"]);
                        }
                    }
                    CurrentRow["NOT_USED_GROSS_SUM"] = Convert.ToDecimal(CurrentRow["GROSS_SUM"]) - used;
                }
            }        
        }

        /// <summary>
        /// Reacts only to edits of the paid-amount column. The edited grid cell is mapped back to
        /// its DataRow by BILL_ID, and then that row's unpaid amount and the view's unused total
        /// are recomputed. Any exception ends the handler without a message.
        /// </summary>
        private void csBillsListUnpaid_AnyCellValueChanged(object sender, EventArgs e)
        {
            try
            {
                Xceed.Grid.DataCell dc = (Xceed.Grid.DataCell)sender;
                if (dc.FieldName == "PAID_INVOICE_GROSS_SUM")
                {
                    int billID = Convert.ToInt32(dc.ParentRow.Cells["BILL_ID"].Value);

                    DataRow row = csBillsListUnpaid.DataTable.Select("BILL_ID = " + billID.ToString())[0];
                    CalcUnpaidGross(row);
                    CalculateAmountNotUsed();
                }
                
            }catch(Exception){}
            
        }

    }
}
