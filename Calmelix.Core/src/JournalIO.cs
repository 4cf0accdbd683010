using System;
using System.Data;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
    /// <summary>
    /// Syncs the Journal/Folder view. (sdProjectDetails)
    /// </summary>
    public class JournalIO : CalmelixFormsIO
    {
        #region constructor
        public JournalIO()
            : base()
        {
            // Generating empty schemas
            GenerateTableSchema("transactions", "BILL_ID", "TRANSACTIONS");
        }
        #endregion

        // source control with setting the dataRow.RowError property
        private string HighlightErrorControl(string errorMessage)
        {
            // Maps a database or validation message to the name of the form control to highlight.
            // If nothing matches, the message itself is returned. Later checks override earlier
            // ones.
            string result = errorMessage;
            if (errorMessage.Contains("BILL-027") || errorMessage.Contains("Direction of the transaction has not been specified.") || errorMessage.Contains("Invalid direction specified"))
                result = "transactionDirectionSelector";
            if (errorMessage.Contains("All splits must be in NOT_COUNTERSIGNED folder if there is one."))
                result = "projectSelectorCounter";
            if (errorMessage.Contains("Folder has not been selected for one end of the transaction."))
                result = "projectSelectorCounter";
            if (errorMessage.Contains("BILL-062"))
                result = "panelDates";
            if (errorMessage.Contains("BILL-073") || errorMessage.Contains("ORA-20400"))
                result = "panelAmmounts";

            return result;
        }

        #region Database IO logic
        /// <summary>
        /// Inserts one transaction without its splits. On failure it records the first faulty row
        /// and the control to highlight, then rethrows so the caller leaves the row unaccepted.
        /// </summary>
        protected override void InsertDataRow(string tableName, DataRow billRow)
        {
            // sor hozzáadása, a hozzá tartozó szálak nélkül

            try
            {
                object newTransactionSerialID = DBNull.Value;
                object newTransactionID = DBNull.Value;
                // Kept so the temporary key can be mapped to the database BILL_ID in
                // insertedNewIDs.
                object originalKey = billRow["BILL_ID"];
                // ha sikerül a bizonylat beszúrás, lezárjuk a sort
                billRow["BILL_ID"] = DataLayer.Instance.InsertTransaction(out newTransactionID,
                billRow["PROJECT_ID"], billRow["COUNTER_PROJECT_ID"],
                billRow["BILL_DIRECTION"], billRow["BILL_STATUS"],
                billRow["CUSTOMER_PARTNER_NAME"], billRow["BILL_ORIGINAL_SERIAL_NUMBER"],
                out newTransactionSerialID, billRow["BILL_TITLE"],
                billRow["ISSUE_DATE"], billRow["CURRENCY"],
                billRow["COUNTER_CURRENCY"], billRow["GROSS_SUM"],
                billRow["COUNTER_GROSS_SUM"], DBNull.Value,
                billRow["REMARK"],
                billRow["BILL_ATTR_1"], billRow["BILL_ATTR_2"], billRow["BILL_ATTR_3"],
                billRow["BILL_ATTR_4"], billRow["BILL_ATTR_5"]);

                // Add throws if the same temporary key is inserted twice in one save.
                insertedNewIDs.Add(originalKey, Convert.ToInt32(billRow["BILL_ID"]));

                // ha a company_id álatlban DBNull akkor tesszuk oda a belsõ számlára mutató, hivatkozott projekt cégét
                if (billRow["COMPANY_ID"].Equals(DBNull.Value))
                    billRow["COMPANY_ID"] = DataPool.Instance.QueryProjectProperty(billRow["PROJECT_ID"], "COMPANY_ID");

                // COMPANY_ID is filled in from the project beforehand. The conversion throws if
                // the lookup also yields DBNull.
                insertedNewIDs4Company.Add(Convert.ToInt32(billRow["COMPANY_ID"]));

                billRow["BILL_GENERATED_SERIAL_NUMBER"] = newTransactionSerialID;
                billRow["TRANSACTION_ID"] = newTransactionID;

                // ahhoz hogy belső számlák létrejöhessenek
                billRow["MAIN_BILL_ID"] = billRow["BILL_ID"];

                // project attribute
                DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());
            }
            catch (Exception ex)
            {
                // let the user know the row's content
                if (firstErrorRow == null)
                    firstErrorRow = billRow;

                // error control
                billRow.RowError = HighlightErrorControl(ex.Message);

                // Hibák esetén felsõ szintre jelzi a hibát azzal, hogy nem lezárt soroknál jár csak
                throw new Exception(
                    "New transaction (titled: '" + billRow["BILL_TITLE"].ToString() +
                    "') cannot be saved: " + ErrorForm.FormatMessage(ex, ClientViewType.Account) + "\r\n");
            }

        }

        /// <summary>
        /// Writes one modified transaction. Errors are handled the same way as in InsertDataRow.
        /// </summary>
        protected override void UpdateDataRow(string tableName, DataRow billRow)
        {
            try
            {
                DataLayer.Instance.UpdateTransaction(billRow["BILL_ID"],
                billRow["PROJECT_ID"], billRow["COUNTER_PROJECT_ID"],
                billRow["BILL_DIRECTION"], billRow["BILL_STATUS"],
                billRow["CUSTOMER_PARTNER_NAME"], billRow["BILL_ORIGINAL_SERIAL_NUMBER"],
                billRow["BILL_TITLE"],
                billRow["ISSUE_DATE"],
                billRow["CURRENCY"], billRow["COUNTER_CURRENCY"],
                billRow["GROSS_SUM"], billRow["COUNTER_GROSS_SUM"],
                DBNull.Value, billRow["REMARK"],
                billRow["BILL_ATTR_1"], billRow["BILL_ATTR_2"], billRow["BILL_ATTR_3"],
                billRow["BILL_ATTR_4"], billRow["BILL_ATTR_5"]);

                // project attribute
                DataPool.Instance.AddFinancialBillTitle(billRow["BILL_TITLE"].ToString());
            }
            catch (Exception ex)
            {

                // let the user know the row's content
                if (firstErrorRow == null)
                    firstErrorRow = billRow;

                // error control
                billRow.RowError = HighlightErrorControl(ex.Message);

                // Hibák esetén felsõ szintre jelzi a hibát azzal, hogy nem lezárt soroknál jár csak
                throw new Exception(
                    "The transaction (titled: '" + billRow["BILL_TITLE"].ToString() +
                    "') cannot be modified: " + ErrorForm.FormatMessage(ex) + "\r\n");
            }
        }

        /// <summary>
        /// Deletes by the original BILL_ID, because a Deleted row only exposes Original values.
        /// </summary>
        protected override void DeleteDataRow(string tableName, DataRow billRow)
        {
            try
            {
                // The title for the error message must also come from the Original version.
                DataLayer.Instance.DeleteTransaction(billRow["BILL_ID", DataRowVersion.Original]);
            }
            catch (Exception ex)
            {
                // let the user know the row's content
                if (firstErrorRow == null)
                    firstErrorRow = billRow;

                // error control
                billRow.RowError = HighlightErrorControl(ex.Message);

                // Hibák esetén felsõ szintre jelzi a hibát azzal, hogy nem lezárt soroknál jár csak
                throw new Exception(
                    "The transaction (titled: '" + billRow["BILL_TITLE", DataRowVersion.Original].ToString() +
                    "') cannot be deleted: " + ErrorForm.FormatMessage(ex) + "\r\n");
            }
        }

        #endregion

        /// <summary>
        /// Runs natural bill synchronisation only after the table's changes are accepted, so it
        /// sees the saved rows.
        /// </summary>
        protected override void SaveDataSetAcceptTableChanges(string tableName)
        {
            base.SaveDataSetAcceptTableChanges(tableName);

            // syncronize natural billsource references
            DataLayer.Instance.P_SYNCRONIZE_NATURAL_BILLS();
        }
    }
}
