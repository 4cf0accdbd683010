/*
 * Maps the "group payments" table to the BULK_PAYMENT stored procedures through DataLayer. Rows
 * are reloaded for a single partner when the table carries a PARTNER_ID extended property.
 * Inserted and modified rows both go through the same upsert call. An insert passes a DBNull id,
 * writes the returned id and generated serial number back into the row, and records the old-to-new
 * id pair in insertedNewIDs. Deleted rows are removed by their original BILL_ID. On any failure
 * the first failing row is kept in firstErrorRow, the row gets a RowError, and a new exception
 * naming the bill title is thrown to the caller.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Oracle.DataAccess.Client;
using Calmelix.Log;
using Calmelix.Core.Forms;
using Calmelix.Core.Controls;

namespace Calmelix.Core {
    // Group Payment

    public class BulkPaymentIO : CalmelixFormsIO {
        public BulkPaymentIO() {
            // Registers the table under the name "group payments", with BILL_ID as the key column,
            // which is the name RequeryDataTable compares against.
            GenerateTableSchema("group payments", "BILL_ID", "BULK_PAYMENT");
        }

        /// <summary>
        /// A table tagged with PARTNER_ID is reloaded through GetPartnersBulkPayments for that
        /// partner and currentFilter is ignored; any other table falls back to the base requery.
        /// </summary>
        protected override bool RequeryDataTable(string tableName, object currentFilter) {
            if ((tableName == "group payments") && (dataset.Tables[tableName].ExtendedProperties.ContainsKey("PARTNER_ID"))) {
                object partnerID = dataset.Tables[tableName].ExtendedProperties["PARTNER_ID"];
                return DataLayer.Instance.GetPartnersBulkPayments(partnerID, dataset.Tables[tableName], true);
            }
            return base.RequeryDataTable(tableName, currentFilter);
        }

        /// <summary>
        /// Returns the message unchanged, so RowError always receives the raw exception text on all
        /// three failure paths.
        /// </summary>
        private string HighlightErrorControl(string errorMessage) {
            string realErrorMessage = errorMessage;
            return realErrorMessage;
        }

        protected override void InsertDataRow(string tableName, DataRow billRow) {
            try {
                object generatedSerialNum = System.DBNull.Value;
                // The id goes in as DBNull and is read back through ref; if it is still DBNull
                // afterwards, Convert.ToInt32 below throws and the insert takes the error path.
                object id = System.DBNull.Value;
                DataLayer.Instance.P_UPSERT_BULK_PAYMENT(ref id,
                                                         billRow["CUSTOMER_PARTNER_NAME"],
                                                         billRow["PROJECT_ID"],
                                                         billRow["COUNTER_PROJECT_ID"],
                                                         billRow["BILL_DIRECTION"],
                                                         billRow["GROSS_SUM"],
                                                         billRow["CURRENCY"],
                                                         billRow["COUNTER_GROSS_SUM"],
                                                         billRow["COUNTER_CURRENCY"],
                                                         billRow["ISSUE_DATE"],
                                                         billRow["BILL_STATUS"],
                                                         billRow["REMARK"],
                                                         billRow["BILL_ORIGINAL_SERIAL_NUMBER"],
                                                         out generatedSerialNum,
                                                         billRow["BILL_TITLE"],
                                                         billRow["BILL_ATTR_1"],
                                                         billRow["BILL_ATTR_2"],
                                                         billRow["BILL_ATTR_3"],
                                                         billRow["BILL_ATTR_4"],
                                                         billRow["BILL_ATTR_5"],
                                                         billRow["INVOICE_AMOUNT_LIST"]
                                                         );
                // This must run before BILL_ID is overwritten on the next line, because the key is
                // the temporary client-side BILL_ID and the value is the new database id.
                insertedNewIDs.Add(billRow["BILL_ID"], Convert.ToInt32(id));

                billRow["BILL_ID"] = id;
                // MAIN_BILL_ID receives the same id because UpdateDataRow uses MAIN_BILL_ID, not
                // BILL_ID, as the key for later upserts.
                billRow["MAIN_BILL_ID"] = id;
                billRow["BILL_GENERATED_SERIAL_NUMBER"] = generatedSerialNum;

                // The title is handed to DataPool only after the upsert succeeded; a throw skips
                // this line.
                DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());
            } catch (Exception exc) {
                // Only the first failing row of a save is kept, so failures on later rows do not
                // replace it.
                if (firstErrorRow == null) {
                   firstErrorRow = billRow;
                }
                billRow.RowError = HighlightErrorControl(exc.Message);

                // Insert errors are formatted with ClientViewType.Account, while the update and
                // delete paths use the default overload of FormatMessage.
                throw new Exception("New group payment (titled: '" + billRow["BILL_TITLE"].ToString() + "') cannot be saved: " + ErrorForm.FormatMessage(exc, ClientViewType.Account) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow billRow) {
            try {
                object generatedSerialNum = System.DBNull.Value;
                // The existing key comes from MAIN_BILL_ID, and the generated serial number
                // returned by the call is not written back into the row.
                object id = billRow["MAIN_BILL_ID"];
                DataLayer.Instance.P_UPSERT_BULK_PAYMENT(ref id,
                                                         billRow["CUSTOMER_PARTNER_NAME"],
                                                         billRow["PROJECT_ID"],
                                                         billRow["COUNTER_PROJECT_ID"],
                                                         billRow["BILL_DIRECTION"],
                                                         billRow["GROSS_SUM"],
                                                         billRow["CURRENCY"],
                                                         billRow["COUNTER_GROSS_SUM"],
                                                         billRow["COUNTER_CURRENCY"],
                                                         billRow["ISSUE_DATE"],
                                                         billRow["BILL_STATUS"],
                                                         billRow["REMARK"],
                                                         billRow["BILL_ORIGINAL_SERIAL_NUMBER"],
                                                         out generatedSerialNum,
                                                         billRow["BILL_TITLE"],
                                                         billRow["BILL_ATTR_1"],
                                                         billRow["BILL_ATTR_2"],
                                                         billRow["BILL_ATTR_3"],
                                                         billRow["BILL_ATTR_4"],
                                                         billRow["BILL_ATTR_5"],
                                                         billRow["INVOICE_AMOUNT_LIST"]
                                                         );

                DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());
            }
            catch (Exception exc) {
                if (firstErrorRow == null) {
                   firstErrorRow = billRow;
                }
                billRow.RowError = HighlightErrorControl(exc.Message);
            
                throw new Exception("The group payment (titled: '" + billRow["BILL_TITLE"].ToString() + "') cannot be modified: " + ErrorForm.FormatMessage(exc) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow billRow) {
            try {
                // A row in the Deleted state only exposes its Original version, so both the key
                // and the title must be read with DataRowVersion.Original.
                DataLayer.Instance.P_DELETE_BULK_PAYMENT(billRow["BILL_ID", DataRowVersion.Original]);
            }
            catch (Exception exc) {
                if (firstErrorRow == null) {
                   firstErrorRow = billRow;
                }
                billRow.RowError = HighlightErrorControl(exc.Message);
                throw new Exception("The group payment (titled: '" + billRow["BILL_TITLE", DataRowVersion.Original].ToString() + "') cannot be deleted: " + ErrorForm.FormatMessage(exc) + "\r\n");
            }
        }
    }
}
