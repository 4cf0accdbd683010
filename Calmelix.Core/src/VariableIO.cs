using System;
using System.Data;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
    /// <summary>
    /// Planning variables ("variables"): natural bills of a variable type on a folder, with a value
    /// (NET_SUM) and a date. They are loaded through the NATURAL_BILL_FILTER of the form. The
    /// VariableManager accepts no row before the whole save succeeded, so the save runs in one
    /// transaction.
    /// </summary>
    public class VariableIO : CalmelixFormsIO
    {
        protected override void SaveDataSetStartTransaction(string tableName)
        {
            DataLayer.Instance.BeginTransaction();
        }

        protected override void SaveDataSetCommitTransaction(string tableName)
        {
            // the row saving has counted its failures in error
            if (error == 0)
                DataLayer.Instance.Commit();
            else
                DataLayer.Instance.Rollback();
        }

        protected override void InsertDataRow(string tableName, DataRow variableRow)
        {
            try
            {
                object newBillId;
                DataLayer.Instance.InsertNaturalBill(out newBillId, variableRow["PROJECT_ID"], variableRow["NATURAL_BILL_TYPE_ID"],
                    variableRow["BILL_DIRECTION"], variableRow["BILL_STATUS"], variableRow["NET_SUM"],
                    variableRow["FULFILLMENT_DATE"], variableRow["REMARK"]);
                variableRow["BILL_ID"] = newBillId;
            }
            catch (Exception er)
            {
                throw new Exception("New variable cannot be saved: " + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow variableRow)
        {
            try
            {
                DataLayer.Instance.UpdateNaturalBill(variableRow["BILL_ID"], variableRow["PROJECT_ID"], variableRow["NATURAL_BILL_TYPE_ID"],
                    variableRow["BILL_DIRECTION"], variableRow["BILL_STATUS"], variableRow["NET_SUM"],
                    variableRow["FULFILLMENT_DATE"], variableRow["REMARK"]);
            }
            catch (Exception er)
            {
                throw new Exception("The variable (id: " + variableRow["BILL_ID"].ToString() + ") cannot be modified: "
                    + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow variableRow)
        {
            try
            {
                DataLayer.Instance.DeleteNaturalBill(variableRow["BILL_ID", DataRowVersion.Original]);
            }
            catch (Exception er)
            {
                throw new Exception("The variable (id: " + variableRow["BILL_ID", DataRowVersion.Original].ToString()
                    + ") cannot be deleted: " + ErrorForm.FormatMessage(er) + "\r\n");
            }
        }
    }
}
