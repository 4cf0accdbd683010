/*
 * Loads and saves the TRANSLOCATIONS table for the current company; every other table goes to the
 * base class. The select text comes from the table's ClientInfo entry plus a company filter bound
 * as parameter :1 on the shared DataLayer adapter. The parameters are cleared afterwards, so the
 * next use of that adapter starts empty. Updates pass the row's folders, item and status to
 * UpdateTranslocation, and deletes remove the bill item by its original id. Both wrap failures in
 * a message that carries the id.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
    /// <summary>
    /// Item movements between stock folders ("TRANSLOCATIONS"), one row per moved bill item
    /// (L_BILL_ITEM_ID) of the current company. New movements are made as internal item
    /// translocations; here a movement's folders, item and status are changed, or it is deleted.
    /// </summary>
    public class TranslocationIO : CalmelixFormsIO
    {
        protected override bool RequeryDataTable(string tableName, object currentFilter)
        {
            if (tableName == "TRANSLOCATIONS")
            {
                ClientInfo ci = ClientInfos.Instance.ClientInfoCollection["TRANSLOCATIONS"];
                OracleDataAdapter adapter = DataLayer.Instance.DataAdapter;
                adapter.SelectCommand.CommandText = ci.Select + " " + ci.DataSource + " WHERE COMPANY_ID = :1 " + ci.OrderBy;
                adapter.SelectCommand.Parameters.Clear();
                adapter.SelectCommand.Parameters.Add("1", OracleDbType.Int32, Settings.Instance.CurrentCompanyId, ParameterDirection.Input);
                try
                {
                    // Clearing first keeps rows from an earlier load, possibly of another company,
                    // out of the table, and avoids duplicates after Fill.
                    dataset.Tables[tableName].Clear();
                    adapter.Fill(dataset.Tables[tableName]);
                }
                finally
                {
                    adapter.SelectCommand.Parameters.Clear();
                }
                return true;
            }
            // Every table other than TRANSLOCATIONS is loaded, and its result returned, by the
            // base class.
            return base.RequeryDataTable(tableName, currentFilter);
        }

        protected override void UpdateDataRow(string tableName, DataRow translocationRow)
        {
            try
            {
                DataLayer.Instance.UpdateTranslocation(translocationRow["L_BILL_ITEM_ID"], translocationRow["L_PROJECT_ID"],
                    translocationRow["R_PROJECT_ID"], translocationRow["ITEM_ID"], translocationRow["BILL_ITEM_STATUS"]);
            }
            catch (Exception er)
            {
                throw new Exception("The item movement (id: " + translocationRow["L_BILL_ITEM_ID"].ToString()
                    + ") cannot be modified: " + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow translocationRow)
        {
            try
            {
                // A deleted row's current values cannot be read, so the id is taken from its
                // Original version, here and in the message.
                DataLayer.Instance.DeleteBillItem(translocationRow["L_BILL_ITEM_ID", DataRowVersion.Original]);
            }
            catch (Exception er)
            {
                throw new Exception("The item movement (id: " + translocationRow["L_BILL_ITEM_ID", DataRowVersion.Original].ToString()
                    + ") cannot be deleted: " + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }
    }
}
