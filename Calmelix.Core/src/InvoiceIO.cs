/*
 * Saves and reloads bills and their item rows through the CalmelixFormsIO hooks, using two
 * in-memory tables named "invoices" and "invoice items" that every switch here matches on. Writes
 * go through the DataLayer singleton. A bill is inserted, updated or deleted first, and its
 * pending item rows are then saved by SaveInvoiceItems in their own transaction, keyed by BILL_ID.
 * A new bill's items carry its temporary ID until InsertDataRow gets the stored ID and rewrites
 * them. The static CalculateAmounts derives missing net, gross, tax and percent values, both for
 * form text boxes and for bill rows before insertion.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
    public class InvoiceIO : CalmelixFormsIO
    {
        #region Constructor
        /// <summary>
        /// The two table names registered here are the keys the overrides below switch on; any
        /// other name reaching them returns false or throws NotSupportedException.
        /// </summary>
        public InvoiceIO()
        {
            GenerateTableSchema("invoices", "BILL_ID", "BILLS");
            GenerateTableSchema("invoice items", "BILL_ITEM_ID", "BILL_ITEMS");
        }

        #endregion

        public static bool CalculateAmounts(TextBox txtBoxNetSum, TextBox txtBoxGrossSum, TextBox txtBoxTaxSum, TextBox txtBoxTaxPercent, bool showMessage)
        {
            bool result = true;
            double netSum = Convert.ToDouble(txtBoxNetSum.Text);
            double grossSum = Convert.ToDouble(txtBoxGrossSum.Text);
            double taxSum = Convert.ToDouble(txtBoxTaxSum.Text);
            double taxPercent = Convert.ToDouble(txtBoxTaxPercent.Text);

            int countNonZeroAmounts = 0;

            if (netSum != 0)
                countNonZeroAmounts++;
            if (grossSum != 0)
                countNonZeroAmounts++;
            if (taxSum != 0)
                countNonZeroAmounts++;
            if (taxPercent != 0)
                countNonZeroAmounts++;

            //Calculations

            if (countNonZeroAmounts == 0)
            {
                result = false;
                if(showMessage)
                    Log.Instance.NotifyUser("Bill-00328997");
            }

            else if (countNonZeroAmounts == 1)
            {
                // A single gross or net amount is taken as carrying no tax and is copied to the
                // other box. A lone tax sum or percent cannot yield the others, so the result is
                // false.
                if (grossSum != 0)
                {
                    txtBoxNetSum.Text = txtBoxGrossSum.Text;
                    netSum = Convert.ToDouble(txtBoxNetSum.Text);
                }
                else if (netSum != 0)
                {
                    txtBoxGrossSum.Text = txtBoxNetSum.Text;
                    grossSum = Convert.ToDouble(txtBoxGrossSum.Text);
                }
                else
                {
                    result = false;
                    if (showMessage)
                        Log.Instance.NotifyUser("Bill-00328997");
                }
            }

            else if (countNonZeroAmounts == 2)
            {
                // Two known amounts derive the rest; the pairs are tested in this order and the
                // first match wins. Each derived value is parsed back from its text, so the next
                // step uses exactly what was written.
                if (taxSum != 0 && taxPercent != 0)
                {
                    // Net = tax / rate: a tax sum of 27 at 27 percent gives net 100, then gross 27
                    // + 100 = 127.
                    txtBoxNetSum.Text = Convert.ToString(taxSum / (taxPercent / 100));
                    netSum = Convert.ToDouble(txtBoxNetSum.Text);
                    txtBoxGrossSum.Text = Convert.ToString(taxSum + netSum);
                }
                else if (grossSum != 0 && taxPercent != 0)
                {
                    // Net = gross / (1 + rate): gross 127 at 27 percent gives net 127 / 1.27 = 100
                    // and tax 27.
                    txtBoxNetSum.Text = Convert.ToString(grossSum / (1 + taxPercent / 100));
                    netSum = Convert.ToDouble(txtBoxNetSum.Text);
                    txtBoxTaxSum.Text = Convert.ToString(grossSum - netSum);
                }
                else if (grossSum != 0 && taxSum != 0)
                {
                    // Gross 127 and tax 27 give net 100 and a rate of 27 / 100 * 100 = 27.
                    txtBoxNetSum.Text = Convert.ToString(grossSum - taxSum);
                    netSum = Convert.ToDouble(txtBoxNetSum.Text);
                    txtBoxTaxPercent.Text = Convert.ToString(taxSum / netSum * 100);
                }
                else if (netSum != 0 && taxPercent != 0)
                {
                    // Net 100 at 27 percent gives gross 100 * 1.27 = 127 and tax 27.
                    txtBoxGrossSum.Text = Convert.ToString(netSum * (1 + taxPercent / 100));
                        grossSum = Convert.ToDouble(txtBoxGrossSum.Text);
                    txtBoxTaxSum.Text = Convert.ToString(grossSum - netSum);
                }
                else if (netSum != 0 && taxSum != 0)
                {
                    // Net 100 and tax 27 give gross 127 and a rate of 27.
                    txtBoxGrossSum.Text = Convert.ToString(netSum + taxSum);
                    grossSum = Convert.ToDouble(txtBoxGrossSum.Text);
                    txtBoxTaxPercent.Text = Convert.ToString(taxSum / netSum * 100);
                }
                else if (grossSum != 0 && netSum != 0)
                {
                    // Gross 127 and net 100 give tax 27 and a rate of 27 * 100 / 100 = 27.
                    txtBoxTaxSum.Text = Convert.ToString(grossSum - netSum);
                    taxSum = Convert.ToDouble(txtBoxTaxSum.Text);
                    txtBoxTaxPercent.Text = Convert.ToString(taxSum * 100 / netSum);
                    taxPercent = Convert.ToDouble(txtBoxTaxPercent.Text);
                }
            }
            // With three or four non-zero amounts nothing is recalculated and the result stays
            // true. The texts go into a bound row here: Mono's EndCurrentEdit doesn't read bound
            // controls back as .NET's does.
            foreach (TextBox amount in new TextBox[] { txtBoxNetSum, txtBoxGrossSum, txtBoxTaxSum, txtBoxTaxPercent })
                foreach (Binding binding in amount.DataBindings)
                    binding.WriteValue();
            return result;
        }

        #region Virtual Overrides

        /// <summary>
        /// For items, drops from memory the rows that belong to masterRow so they can be reloaded.
        /// If the items table holds unsaved changes, the user is asked first, and an Abort answer
        /// cancels with false. Invoices use the base behaviour, and other names return false.
        /// </summary>
        protected override bool RequeryCurrentRecordTable(string tableName, object currentFilter, DataRow masterRow, string PKName)
        {
            string tableNames;
            switch (tableName)
            {
                case "invoice items":
                    tableNames = string.Empty;
                    if (DataLayer.IsDataTableChanged(dataset.Tables["invoice items"], out tableNames))
                    {
                        if (Log.Instance.NotifyUser(Log.Instance.GetClientMessage("Core-00057649") + tableNames, "Core-00057804", "Core-00057812") == DialogResult.Abort)
                        {
                            Log.Instance.NotifyUser("Core-00057882");
                            return false;
                        }
                    }
                    // The filter is built as, for example, "BILL_ID = 42" from the master row's
                    // key. Rows.Remove detaches the rows outright, so their pending changes are
                    // discarded rather than saved.
                    DataRow[] customedbItemRows = dataset.Tables["invoice items"].Select(PKName + " = " + masterRow[PKName].ToString());
                    foreach (DataRow customedbItemRow in customedbItemRows)
                    {
                        dataset.Tables["invoice items"].Rows.Remove(customedbItemRow);
                    }
                    
                    return true;
                case "invoices":
                    return base.RequeryCurrentRecordTable(tableName, currentFilter, masterRow, PKName);
            }
            return false;
        }

        /// <summary>
        /// Uses the same confirmation as RequeryCurrentRecordTable, but clears every item row
        /// instead of only one bill's.
        /// </summary>
        protected override bool RequeryDataTable(string tableName, object currentFilter)
        {
            string tableNames;
            switch (tableName)
            {
                case "invoice items":
                    tableNames = string.Empty;
                    if (DataLayer.IsDataTableChanged(dataset.Tables["invoice items"], out tableNames))
                    {
                        if (Log.Instance.NotifyUser(Log.Instance.GetClientMessage("Core-00057649") + tableNames, "Core-00057804", "Core-00057812") == DialogResult.Abort)
                        {
                            Log.Instance.NotifyUser("Core-00057882");
                            return false;
                        }
                    }
                    dataset.Tables["invoice items"].Clear();
                    return true;
                case "invoices":
                    return base.RequeryDataTable(tableName, currentFilter);
            }
            return false;
        }

        /// <summary>
        /// For items, saves the pending item rows of the current bill only and returns true.
        /// Invoices return false, and any other name throws.
        /// </summary>
        protected override bool SaveCurrentRecordCustomLogic(string tableName, DataRow masterRow, string PKName)
        {
            switch (tableName)
            {
                case "invoices":
                    return false;

                case "invoice items":
                    SaveRemainingInvoiceItems("BILL_ID = " + masterRow[PKName]);
                    return true;
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Saves the pending item rows that match filter, grouped by bill: SaveInvoiceItems runs
        /// once for each run of consecutive rows with the same BILL_ID. A failure for one bill is
        /// counted in error and the loop goes on, while each success is counted in updated.
        /// </summary>
        private void SaveRemainingInvoiceItems(string filter)
        {
            DataRow[] addedOrDeleted = DataLayer.SelectDataRows(dataset.Tables["invoice items"], filter, "BILL_ID", DataRowState.Added | DataRowState.Deleted | DataRowState.Modified);
            int previousID = 0;
            int actualID = -1;
            foreach (DataRow row in addedOrDeleted)
            {
                // Detached rows no longer belong to the table and are skipped.
                if (row.RowState != DataRowState.Detached)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        // A Deleted row has no current values, so its BILL_ID is read from the
                        // original version.
                        actualID = Convert.ToInt32(row["BILL_ID", DataRowVersion.Original]);
                    }
                    else
                    {
                        actualID = Convert.ToInt32(row["BILL_ID"]);
                    }
                    if (previousID != actualID)
                    {
                        try
                        {
                            SaveInvoiceItems(actualID);
                            updated++;
                        }
                        catch (Exception)
                        {
                            error++;
                        }

                        previousID = actualID;
                    }
                }
            }
        }

        /// <summary>
        /// Works like SaveCurrentRecordCustomLogic, but the empty filter covers the pending item
        /// rows of all bills.
        /// </summary>
        protected override bool SaveDataSetCustomLogic(string tableName)
        {
            switch (tableName)
            {
                case "invoices":
                    return false;
                case "invoice items":
                    SaveRemainingInvoiceItems(string.Empty);
                    return true;
            }
            throw new NotSupportedException();
        }

        #endregion

        #region Update methods

        /// <summary>
        /// Inserts one row, and for a bill also saves its items. On failure the row gets a
        /// RowError, and an exception with a readable message is thrown.
        /// </summary>
        protected override void InsertDataRow(string tableName, DataRow billRow)
        {
            try
            {
                switch (tableName)
                {
                    case "invoices":
                        object generatedSerialNumber = System.DBNull.Value;
                        // The amounts go through CalculateAmounts via temporary text boxes, which
                        // have no bindings, so missing values are derived before insertion. A
                        // DBNull amount becomes empty text and fails parsing, which surfaces as
                        // the cannot-be-saved error.
                        TextBox _TXTBoxGrossSum = new TextBox();
                        _TXTBoxGrossSum.Text = billRow["GROSS_SUM"].ToString();
                        TextBox _TXTBoxNetSum = new TextBox();
                        _TXTBoxNetSum.Text = billRow["NET_SUM"].ToString();
                        TextBox _TXTBoxTaxSum = new TextBox();
                        _TXTBoxTaxSum.Text = billRow["TAX_SUM"].ToString();
                        TextBox _TXTBoxTaxPercent = new TextBox();
                        _TXTBoxTaxPercent.Text = billRow["TAX_PERCENT"].ToString();
                        CalculateAmounts(_TXTBoxNetSum, _TXTBoxGrossSum, _TXTBoxTaxSum, _TXTBoxTaxPercent, false);
                        billRow["GROSS_SUM"] = Convert.ToDouble(_TXTBoxGrossSum.Text);
                        billRow["NET_SUM"] = Convert.ToDouble(_TXTBoxNetSum.Text);
                        billRow["TAX_SUM"] = Convert.ToDouble(_TXTBoxTaxSum.Text);
                        billRow["TAX_PERCENT"] = Convert.ToDouble(_TXTBoxTaxPercent.Text);
                        // A bill without a company takes the one recorded for its project.
                        if (billRow["COMPANY_ID"].Equals(System.DBNull.Value))
                        {
                            billRow["COMPANY_ID"] = DataPool.Instance.QueryProjectProperty(billRow["PROJECT_ID"], "COMPANY_ID");
                        }
                        // The current BILL_ID is kept because the item rows still refer to it; the
                        // value InsertBill returns replaces it on the bill row.
                        object oldBillIdForItems = billRow["BILL_ID"];
                        billRow["BILL_ID"] = DataLayer.Instance.InsertBill(billRow["PROJECT_ID"], billRow["BILL_DIRECTION"], billRow["BILL_STATUS"], billRow["CUSTOMER_PARTNER_NAME"], billRow["BILL_ORIGINAL_SERIAL_NUMBER"], out generatedSerialNumber, billRow["BILL_TITLE"], billRow["FULFILLMENT_DATE"], billRow["ISSUE_DATE"], billRow["ORIGINAL_PAY_DEADLINE_DATE"], billRow["ACTUAL_PAY_DEADLINE_DATE"], billRow["PROJECT_FULFILLMENT_DATE"], billRow["NET_SUM"], billRow["GROSS_SUM"], billRow["TAX_PERCENT"], billRow["TAX_SUM"], billRow["BANK_ACCOUNT_ID"], billRow["CURRENCY"], billRow["REMARK"], billRow["BILL_ATTR_1"], billRow["BILL_ATTR_2"], billRow["BILL_ATTR_3"], billRow["BILL_ATTR_4"], billRow["BILL_ATTR_5"]);
                        // Accepting here leaves the row Unchanged, but the two assignments after
                        // it make it Modified again.
                        billRow.AcceptChanges();
                        billRow["BILL_GENERATED_SERIAL_NUMBER"] = generatedSerialNumber;
                        billRow["MAIN_BILL_ID"] = billRow["BILL_ID"];
                        DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());
                        // Re-points the item rows from the old ID to the new one. Deleted rows are
                        // skipped because their current values cannot be read.
                        foreach (DataRow billRow_ in dataset.Tables["invoice items"].Rows)
                        {
                            if (billRow_.RowState != DataRowState.Deleted && Convert.ToInt32(billRow_["BILL_ID"]) == Convert.ToInt32(oldBillIdForItems))
                            {
                                billRow_["BILL_ID"] = billRow["BILL_ID"];
                            }
                        }
                        // Records the old-to-new ID pair and the company, then saves the bill's
                        // items under the new ID.
                        insertedNewIDs.Add(oldBillIdForItems, Convert.ToInt32(billRow["BILL_ID"]));
                        insertedNewIDs4Company.Add(Convert.ToInt32(billRow["COMPANY_ID"]));
                        this.SaveInvoiceItems(billRow["BILL_ID"]);
                        break;
                    case "invoice items":
                        object id = billRow["BILL_ITEM_ID"];
                        // A negative BILL_ITEM_ID marks a row never stored, so it is passed as
                        // DBNull. InsertBillItem sets id through ref, and that value is written
                        // back as a double.
                        if (Convert.ToInt32(id) < 0)
                        {
                            id = System.DBNull.Value;
                        }
                        DataLayer.Instance.InsertBillItem(ref id, Convert.ToInt32(billRow["BILL_ID"]), billRow["PROJECT_ID"], billRow["ITEM_ID"], billRow["ITEM_RENAME"], billRow["UNITS"], billRow["NET_UNIT_PRICE"], billRow["TAX_PERCENT"]);
                        billRow["BILL_ITEM_ID"] = Convert.ToDouble(id);
                        break;
                    default:
                        throw new NotSupportedException();
                }
                billRow.RowError = string.Empty;
            }
            catch (Exception e)
            {
                // Only the first failing row of a save is kept in firstErrorRow.
                if (firstErrorRow == null)
                {
                    firstErrorRow = billRow;
                }
                // RowError holds a control name from HighlightErrorControl when the message
                // carries a known code, and otherwise the raw message.
                billRow.RowError = this.HighlightErrorControl(e.Message);
                switch (tableName)
                {
                    case "invoices":
                        throw new Exception("New invoice (titled: '" + billRow["BILL_TITLE"].ToString()
                            + "') cannot be saved: " + ErrorForm.FormatMessage(e, ClientViewType.Financial) + "\r\n");
                    case "invoice items":
                        // Messages carrying "ITEM-010:" get a fixed text passed through
                        // GetClientMessage instead of the formatted error.
                        if(e.Message.Contains("ITEM-010:"))
                            throw new Exception(Log.Instance.GetClientMessage("New item cannot be added to invoice: You must select a service or product from your Item Catalog at 'Item Name'."));
                        else
                        throw new Exception("New item (with description :'" + billRow["ITEM_RENAME"].ToString() 
                            + "') cannot be added to invoice: " + ErrorForm.FormatMessage(e, ClientViewType.BillItem) + "\r\n");
                }
                // Reached for other table names: the NotSupportedException from the default case
                // is caught above and replaced here by a new one.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Maps an error code found in the message to the name of a form control. The checks run in
        /// order and the last match wins; for example, a message with both "BILL-075" and
        /// "BILL-028" yields "panelAmmounts". With no match, the message is returned unchanged.
        /// </summary>
        private string HighlightErrorControl(string errorMessage)
        {
            string error = errorMessage;

            if (errorMessage.Contains("BILL-075"))
                error = "panelDirection";

            if (errorMessage.Contains("BILL-047"))
                error = "textBoxSerialNumber";

            if (errorMessage.Contains("BILL-061"))
                error = "comboBoxStatus";

            if (errorMessage.Contains("BILL-060"))
                error = "panelDates";

            if (errorMessage.Contains("BILL-007") || errorMessage.Contains("BILL-008"))
                error = "panelDates";

            if (errorMessage.Contains("BILL-034") || errorMessage.Contains("BILL-049"))
                error = "projectSelector";

            if (errorMessage.Contains("BILL-028"))
                error = "panelAmmounts";

            if (errorMessage.Contains("BILL-077"))
                error = "panelStatus2";

            if (errorMessage.Contains("BILL-078"))
                error = "panelStatus2";

            if (errorMessage.Contains("Payment from a bank account in other currency then that of the bank account's is not allowed."))
                error = "panelStatus2";
            
            return error;
        }

        /// <summary>
        /// Saves the added, modified and deleted item rows of one bill in a single DataLayer
        /// transaction: SaveDataRows, then CommitBillItemChanges, then Commit. Rows are accepted
        /// only after the commit; any exception triggers a rollback and is rethrown, leaving the
        /// rows pending.
        /// </summary>
        protected void SaveInvoiceItems(object billID)
        {
            try
            {
                DataRow[] rowsToSave;
                rowsToSave = DataLayer.SelectDataRows(dataset.Tables["invoice items"], "BILL_ID = " 
                    + billID.ToString(),
                    string.Empty, DataRowState.Added | DataRowState.Deleted | DataRowState.Modified);
                if (rowsToSave.Length > 0)
                {
                    DataLayer.Instance.BeginTransaction();
                    this.SaveDataRows(rowsToSave, "invoice items", false, false);
                    DataLayer.Instance.CommitBillItemChanges();
                    DataLayer.Instance.Commit();
                    // AcceptChanges turns added and modified rows Unchanged and removes deleted
                    // ones from the table.
                    foreach (DataRow row in rowsToSave)
                    {
                        row.AcceptChanges();
                    }
                }
            }
            catch (Exception exc)
            {
                DataLayer.Instance.Rollback();
                throw exc;
            }
        }

        /// <summary>
        /// For a bill, updates it and then saves its pending items. Errors are wrapped the same way
        /// as in InsertDataRow.
        /// </summary>
        protected override void UpdateDataRow(string tableName, DataRow billRow)
        {
            try
            {
                switch (tableName)
                {
                    case "invoices":
                        DataLayer.Instance.UpdateBill(billRow["BILL_ID"], billRow["PROJECT_ID"], billRow["BILL_DIRECTION"], billRow["BILL_STATUS"], billRow["CUSTOMER_PARTNER_NAME"], billRow["BILL_ORIGINAL_SERIAL_NUMBER"], billRow["BILL_GENERATED_SERIAL_NUMBER"], billRow["BILL_TITLE"], billRow["FULFILLMENT_DATE"], billRow["ISSUE_DATE"], billRow["ORIGINAL_PAY_DEADLINE_DATE"], billRow["ACTUAL_PAY_DEADLINE_DATE"], billRow["PROJECT_FULFILLMENT_DATE"], billRow["NET_SUM"], billRow["GROSS_SUM"], billRow["TAX_PERCENT"], billRow["TAX_SUM"], billRow["BANK_ACCOUNT_ID"], billRow["CURRENCY"], billRow["REMARK"], billRow["BILL_ATTR_1"], billRow["BILL_ATTR_2"], billRow["BILL_ATTR_3"], billRow["BILL_ATTR_4"], billRow["BILL_ATTR_5"]);
                        this.SaveInvoiceItems(billRow["BILL_ID"]);
                        DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());
                        break;
                    case "invoice items":
                        // A negative ID belongs to a row never inserted, which cannot be updated;
                        // the exception is wrapped below as a cannot-be-modified error.
                        if (Convert.ToInt32(billRow["BILL_ITEM_ID"]) < 0)
                        {
                            throw new ArgumentException("BILL_ITEM_ID is temporary at UPDATE");
                        }
                        DataLayer.Instance.UpdateBillItem(billRow["BILL_ITEM_ID"], billRow["PROJECT_ID"], billRow["ITEM_ID"], billRow["ITEM_RENAME"], billRow["UNITS"], billRow["NET_UNIT_PRICE"], billRow["TAX_PERCENT"]);
                        break;
                    default:
                        throw new NotSupportedException("tableName invalid: " + tableName);
                }
                billRow.RowError = string.Empty;
            }
            catch (Exception e)
            {
                if (firstErrorRow == null)
                {
                    firstErrorRow = billRow;
                }
                billRow.RowError = this.HighlightErrorControl(e.Message);
                switch (tableName)
                {
                    case "invoices":
                        throw new Exception("The invoice (titled: '" + billRow["BILL_TITLE"].ToString() 
                            + "') cannot be modified: " + ErrorForm.FormatMessage(e) + "\r\n");
                    case "invoice items":
                        throw new Exception("The item (with description :'" + billRow["ITEM_RENAME"].ToString() + "') cannot be modified: " + ErrorForm.FormatMessage(e) + "\r\n");
                }
                // Reached for unknown table names; the message from the default case is not
                // carried over.
                throw new NotSupportedException();
             
            }
        }

        /// <summary>
        /// The row is already Deleted, so every value is read from its original version.
        /// </summary>
        protected override void DeleteDataRow(string tableName, DataRow billRow)
        {
            try
            {
                DataRow[] itemRows;
                switch (tableName)
                {
                    case "invoices":
                        DataLayer.Instance.DeleteBill(billRow["BILL_ID", DataRowVersion.Original]);
                        // After the bill is deleted, its pending item rows are accepted: added and
                        // modified rows become Unchanged and deleted ones leave the table, so
                        // later item saves skip them.
                        itemRows = dataset.Tables["invoice items"].Select("BILL_ID = "
                            + billRow["BILL_ID", DataRowVersion.Original].ToString(), string.Empty, DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                        foreach (DataRow itemRow in itemRows)
                        {
                            itemRow.AcceptChanges();
                        }
                        break;
                    case "invoice items":
                        // Only positive IDs are deleted in storage; a non-positive ID throws and
                        // is reported as a cannot-be-deleted error.
                        if (Convert.ToInt32(billRow["BILL_ITEM_ID", DataRowVersion.Original]) > 0)
                        {
                            DataLayer.Instance.DeleteBillItem(billRow["BILL_ITEM_ID", DataRowVersion.Original]);
                        }
                        else
                        {
                            throw new ArgumentException("tmp at deleteitem");
                        }
                        break;
                    default:
                        throw new NotSupportedException();
                }
                billRow.RowError = string.Empty;
            }
            catch (Exception e)
            {
                if (firstErrorRow == null)
                {
                    firstErrorRow = billRow;
                }
                billRow.RowError = this.HighlightErrorControl(e.Message);
                switch (tableName)
                {
                    case "invoices":
                        throw new Exception("The invoice (titled: '" 
                            + billRow["BILL_TITLE", DataRowVersion.Original].ToString() + "') cannot be deleted: " 
                            + ErrorForm.FormatMessage(e) + "\r\n");
                    case "invoice items":
                        throw new Exception("The item (with description :'" 
                            + billRow["ITEM_RENAME", DataRowVersion.Original].ToString() + "') cannot be deleted: " 
                            + ErrorForm.FormatMessage(e) + "\r\n");
                }
                throw new NotSupportedException();
            }
        }

        #endregion

        /// <summary>
        /// Accepts the table's changes through the base class. For invoices,
        /// DataLayer.Instance.P_SYNCRONIZE_NATURAL_BILLS runs afterwards, and unknown names throw.
        /// </summary>
        protected override void SaveDataSetAcceptTableChanges(string tableName)
        {
            switch (tableName)
            {
                case "invoices":
                    base.SaveDataSetAcceptTableChanges(tableName);
                    DataLayer.Instance.P_SYNCRONIZE_NATURAL_BILLS();
                    break;
                case "invoice items":
                    base.SaveDataSetAcceptTableChanges(tableName);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

    }




}
