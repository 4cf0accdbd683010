/*
 * Persists invoice-status rows: a new row is inserted by its name, an edit is refused with a
 * warning and rolled back, and a deleted row is removed by its original key. Each failure is
 * rethrown as an Exception naming the status, followed by the formatted inner error and a CRLF.
 */
using System;
using System.Data;
using Calmelix.Core;
using System.Windows.Forms;
using Calmelix.Core.Forms;


namespace Calmelix.Core
{
    class BillStatusIO : CalmelixFormsIO
    {
        protected override void InsertDataRow(string tableName, DataRow billStatusRow)
        {
            try
            {
                DataLayer.Instance.InsertBillStatus(billStatusRow["BILL_STATUS_NAME"]);
            }
            catch (Exception exc)
            {
                throw new Exception("New invoice status (named: '" + billStatusRow["BILL_STATUS_NAME"].ToString() + "') cannot be saved: " + ErrorForm.FormatMessage(exc) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow billStatusRow)
        {
            try
            {
                // The user is warned, then RejectChanges restores the row's original values, so
                // the edit is undone in the table and nothing reaches the data layer.
                Log.Instance.NotifyUser("Core-001344840", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                billStatusRow.RejectChanges();
            }
            catch (Exception exc)
            {
                throw new Exception("The invoice status (named: '" + billStatusRow["BILL_STATUS_NAME"].ToString() + "') cannot be modified: " + ErrorForm.FormatMessage(exc) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow billStatusRow)
        {
            try
            {
                // A deleted row's current values can't be read, so the key here and the name in
                // the message come from the Original version.
                DataLayer.Instance.DeleteBillStatus(billStatusRow["BILL_STATUS", DataRowVersion.Original]);
            }
            catch (Exception exc)
            {
                throw new Exception("The invoice status (named: '" + billStatusRow["BILL_STATUS_NAME", DataRowVersion.Original].ToString() + "') cannot be deleted: " + ErrorForm.FormatMessage(exc) + "\r\n");
            }
        }
    }
}
