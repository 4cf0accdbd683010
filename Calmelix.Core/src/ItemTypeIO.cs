/*
 * Saves catalog item rows (products and services) by overriding the insert, update and delete
 * hooks inherited from CalmelixFormsIO. Each hook passes the row's columns to the matching
 * DataLayer.Instance call. Each failure is rethrown as a new Exception whose message names the
 * item, adds the text from ErrorForm.FormatMessage and ends with a line break.
 */
namespace Calmelix.Core
{
	using System;
	using System.Data;
	using System.Xml.XPath;
	using System.Windows.Forms;

    internal class ItemTypeIO : CalmelixFormsIO
	{       
        protected override void InsertDataRow(string tableName, DataRow itemRow)
        {
            try
            {
                // The value returned by InsertItem is written back into ITEM_ID, so later updates
                // or deletes of this same row can address the stored record. The company ID comes
                // from the current settings rather than from the row.
                itemRow["ITEM_ID"] = DataLayer.Instance.InsertItem(Settings.Instance.CurrentCompanyId,
                                                                   itemRow["ITEM_TYPE"],
                                                                   itemRow["ITEM_CATEGORY"],
                                                                   itemRow["ITEM_NUMBER"],
                                                                   itemRow["ITEM_NAME"],
                                                                   itemRow["MEASURE_UNIT"],
                                                                   itemRow["DEFAULT_NET_UNIT_PRICE"],
                                                                   itemRow["DEFAULT_TAX_PERCENT"],
                                                                   itemRow["ITEM_STATUS"]);
            }
            catch (Exception exc)
            {
                // Only the insert path passes ClientViewType.Item to FormatMessage; update and
                // delete pass the exception alone.
                throw new Exception("New product and service catalog entry (named: '" + itemRow["ITEM_NAME"].ToString() + "') cannot be saved: "
                        + Calmelix.Core.Forms.ErrorForm.FormatMessage(exc, ClientViewType.Item) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow itemRow)
        {
            try
            {
                // The record is found by the row's current ITEM_ID, which for a newly inserted row
                // is the value written back by InsertDataRow.
                DataLayer.Instance.UpdateItem(itemRow["ITEM_ID"],
                                              itemRow["ITEM_TYPE"],
                                              itemRow["ITEM_CATEGORY"],
                                              itemRow["ITEM_NUMBER"],
                                              itemRow["ITEM_NAME"],
                                              itemRow["MEASURE_UNIT"],
                                              itemRow["DEFAULT_NET_UNIT_PRICE"],
                                              itemRow["DEFAULT_TAX_PERCENT"],
                                              itemRow["ITEM_STATUS"]);
            }
            catch (Exception exc)
            {
                throw new Exception("The product and service catalog entry (named: '" + itemRow["ITEM_NAME"].ToString() + "') cannot be modified: "
                        + Calmelix.Core.Forms.ErrorForm.FormatMessage(exc) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow itemRow)
        {
            try
            {
                // A row marked Deleted no longer exposes its current values in ADO.NET, so the ID
                // is read from the Original version.
                DataLayer.Instance.DeleteItem(itemRow["ITEM_ID", DataRowVersion.Original]);
            }
            catch (Exception exc)
            {
                // The name is read from the Original version for the same reason as the ID.
                throw new Exception("The product and service catalog entry (named: '" + itemRow["ITEM_NAME", DataRowVersion.Original].ToString()
                    + "') cannot be deleted: "
                        + Calmelix.Core.Forms.ErrorForm.FormatMessage(exc) + "\r\n");
            }
        }
    }
}
