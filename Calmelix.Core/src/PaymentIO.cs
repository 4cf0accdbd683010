/*
 * Writes rows of the invoice payments table to the database. Inserts create a payment under the
 * main bill held in MAIN_BILL_ID_of_SYSGEN4 and write the new BILL_ID and generated serial number
 * back into the row. Updates and deletes pass the row's values to their stored procedures. Each
 * failure is rethrown as a new Exception holding a client message and the formatted error text,
 * without the original as inner exception.
 */
using System;
using System.Data;
using Calmelix.Core.Forms;
using Calmelix.Log;

namespace Calmelix.Core
{
    public class PaymentIO : CalmelixFormsIO
    {
      /// <summary>
      /// Must be set before rows are inserted; it is passed unchanged as the main bill id of every
      /// new payment.
      /// </summary>
      public object MAIN_BILL_ID_of_SYSGEN4;

      public PaymentIO()
      {
        GenerateTableSchema("invoice payments", "BILL_ID", "BILL_PAYMENT");
      }
        
        protected override void InsertDataRow(string tableName, DataRow paymentRow)
        {
            try
            {
              object BILL_GENERATED_SERIAL_NUMBER = DBNull.Value;
              // The function's return value becomes the row's BILL_ID, so later updates and
              // deletes of this row address the new payment.
              paymentRow["BILL_ID"] = DataLayer.Instance.F_INSERT_BILL_PAYMENT(
                /*:A_MAIN_BILL_ID*/    MAIN_BILL_ID_of_SYSGEN4
                /*:A_BANK_ACCOUNT_ID*/,paymentRow["BANK_ACCOUNT_ID"]
                /*:A_BILL_ORIGINAL_SERIAL_NUMBER*/,paymentRow["BILL_ORIGINAL_SERIAL_NUMBER"] // VARCHAR2
              //OUT:A_BILL_GENERATED_SERIAL_NUMBER AS VARCHAR2, 
                ,out BILL_GENERATED_SERIAL_NUMBER
                /*:PAY_DATE*/          ,paymentRow["PAY_DATE"]
                /*:INVCURR_GROSS_SUM*/ ,paymentRow["INVCURR_GROSS_SUM"]
                /*:PAYMENT_CURRENCY*/  ,paymentRow["PAYMENT_CURRENCY"]
                /*:GROSS_SUM*/         ,paymentRow["GROSS_SUM"]
                /*:REMARK*/            ,paymentRow["REMARK"]);

              // The serial number is produced by the database through the out parameter and copied
              // into the row, so the row holds it after the insert.
              paymentRow["BILL_GENERATED_SERIAL_NUMBER"] = BILL_GENERATED_SERIAL_NUMBER;
            }
            catch (Exception error)
            {
              throw new Exception(Log.Instance.GetClientMessage("Core-10000009") + "': " + Forms.ErrorForm.FormatMessage(error) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow paymentRow)
        {
            try
            {
              DataLayer.Instance.P_UPDATE_BILL_PAYMENT(
                /*:BILL_ID*/paymentRow["BILL_ID"]
                /*:BILL_ORIGINAL_SERIAL_NUMBER*/,paymentRow["BILL_ORIGINAL_SERIAL_NUMBER"]
                /*:BANK_ACCOUNT_ID*/,paymentRow["BANK_ACCOUNT_ID"]
                /*:PAY_DATE*/          ,paymentRow["PAY_DATE"]
                /*:INVCURR_GROSS_SUM*/ ,paymentRow["INVCURR_GROSS_SUM"]
                /*:PAYMENT_CURRENCY*/  ,paymentRow["PAYMENT_CURRENCY"]
                /*:GROSS_SUM*/         ,paymentRow["GROSS_SUM"]
                /*:REMARK*/            ,paymentRow["REMARK"]);              
            }
            catch (Exception error)
            {
              throw new Exception(Log.Instance.GetClientMessage("Core-10000011") + "': " + Forms.ErrorForm.FormatMessage(error) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow paymentRow)
        {
            try
            {
              // The Original version is read because a deleted row's current values cannot be
              // accessed and reading them throws DeletedRowInaccessibleException.
              DataLayer.Instance.P_DELETE_BILL_PAYMENT(paymentRow["BILL_ID", DataRowVersion.Original]);

            }
            catch (Exception error)
            {
              throw new Exception(Log.Instance.GetClientMessage("Core-10000010") + "': " + Forms.ErrorForm.FormatMessage(error) + "\r\n");
            }
        }

        protected override void SaveDataSetAcceptTableChanges(string tableName)
        {
          base.SaveDataSetAcceptTableChanges(tableName);
        }
    }
}
