/*
 * Saves the bank-account grids through DataLayer's bank-account routines and reloads the balances
 * grid from the BANK_ACCOUNTS client info. RequeryDataTable takes over the load for that one table
 * only. Insert, Update and DeleteDataRow each make one DataLayer call per row. Each wraps any
 * failure in a new exception whose message identifies the row. Field lets one code path serve both
 * grids, whatever columns each carries.
 */
using System;
using System.Data;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
    /// <summary>
    /// Bank accounts: the settings grid ("bank accounts") and the daily liquidity grid ("bank account
    /// balances"). The balances are loaded from the BANK_ACCOUNTS view; a missing column (the
    /// balances grid has no name) is passed as DBNull, which leaves that value unchanged.
    /// </summary>
    public class BankAccountIO : CalmelixFormsIO
    {
        protected override bool RequeryDataTable(string tableName, object currentFilter)
        {
            // Only the balances table is loaded here; every other table name goes to the base
            // requery.
            if (tableName == "bank account balances")
            {
                ClientInfo ci = ClientInfos.Instance.ClientInfoCollection["BANK_ACCOUNTS"];
                dataset.Tables[tableName].Clear();
                // Select, DataSource and OrderBy are joined without ci.Where, so the whole view is
                // loaded. The table was cleared just above, which is why clearFirst is false.
                return DataLayer.Instance.GetSQLResultAsRefCur(ci.Select + ci.DataSource + ci.OrderBy, dataset.Tables[tableName], false);
            }
            return base.RequeryDataTable(tableName, currentFilter);
        }

        private static object Field(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column] : DBNull.Value;
        }

        protected override void InsertDataRow(string tableName, DataRow bankAccountRow)
        {
            try
            {
                // The id the server returns is written back into the row, so later updates and
                // deletes of this row can address it.
                bankAccountRow["BANK_ACCOUNT_ID"] = DataLayer.Instance.InsertBankAccount(bankAccountRow["COMPANY_ID"],
                    Field(bankAccountRow, "BANK_ACCOUNT_NAME"), bankAccountRow["BANK_ACCOUNT_CURRENCY"], Field(bankAccountRow, "ACTUAL_BALANCE"));
            }
            catch (Exception er)
            {
                // The name goes through Field because the balances grid has no name column;
                // DBNull's ToString gives an empty name in the message.
                throw new Exception("New bank account (named: '" + Field(bankAccountRow, "BANK_ACCOUNT_NAME").ToString()
                    + "') cannot be saved: " + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow bankAccountRow)
        {
            try
            {
                // The id is read straight from the row, so both grids must carry BANK_ACCOUNT_ID;
                // the other three values may be missing and then go as DBNull.
                DataLayer.Instance.UpdateBankAccount(bankAccountRow["BANK_ACCOUNT_ID"], Field(bankAccountRow, "BANK_ACCOUNT_NAME"),
                    Field(bankAccountRow, "BANK_ACCOUNT_CURRENCY"), Field(bankAccountRow, "ACTUAL_BALANCE"));
            }
            catch (Exception er)
            {
                throw new Exception("The bank account (id: " + bankAccountRow["BANK_ACCOUNT_ID"].ToString()
                    + ") cannot be modified: " + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow bankAccountRow)
        {
            try
            {
                // A deleted row's current values cannot be read, so the id is taken from its
                // Original version, here and in the message below.
                DataLayer.Instance.DeleteBankAccount(bankAccountRow["BANK_ACCOUNT_ID", DataRowVersion.Original]);
            }
            catch (Exception er)
            {
                throw new Exception("The bank account (id: " + bankAccountRow["BANK_ACCOUNT_ID", DataRowVersion.Original].ToString()
                    + ") cannot be deleted: " + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }
    }
}
