/*
 * Saves salary type rows by overriding the per-row hooks of CalmelixFormsIO. Each hook passes the
 * row's name, group and currency columns, or its id, to the matching DataLayer call. Any failure
 * is rethrown with the salary type's name, so the message that SaveDataRows collects identifies
 * the row.
 */
namespace Calmelix.Core
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Xceed.Grid;
    using DataRow = System.Data.DataRow;

    class SalaryTypeIO : CalmelixFormsIO
    {

        protected override void InsertDataRow(string tableName, DataRow salaryTypeRow)
        {
            try
            {
                // Creates the salary type for the current company and writes the database id back
                // into the row; SaveDataRows accepts the row after this hook returns.
                System.Int64 NEW_SALARY_TYPE_ID = DataLayer.Instance.CreateSalaryType(Settings.Instance.CurrentCompanyId,
                  salaryTypeRow["SALARY_TYPE_NAME"],
                  salaryTypeRow["SALARY_TYPE_GROUP"],
                  salaryTypeRow["SALARYS_CURRENCY_TYPE"]);
                salaryTypeRow["SALARY_TYPE_ID"] = NEW_SALARY_TYPE_ID;
            }
            catch (Exception er)
            {
                throw new Exception("New salary type (named: '" + salaryTypeRow["SALARY_TYPE_NAME"].ToString()
                  + "') cannot be saved: " + Calmelix.Core.Forms.ErrorForm.FormatMessage(er) + "\r\n");
            }
        }

        protected override void UpdateDataRow(string tableName, DataRow salaryTypeRow)
        {
            try
            {
                DataLayer.Instance.UpdateSalaryType(salaryTypeRow["SALARY_TYPE_ID"],
                  salaryTypeRow["SALARY_TYPE_NAME"],
                  salaryTypeRow["SALARY_TYPE_GROUP"],
                  salaryTypeRow["SALARYS_CURRENCY_TYPE"]);
            }
            catch (Exception er)
            {
                throw new Exception("The salary type (named: '" + salaryTypeRow["SALARY_TYPE_NAME"].ToString()
                  + "') cannot be modified: " + Calmelix.Core.Forms.ErrorForm.FormatMessage(er) + "\r\n");
            }
        }

        protected override void DeleteDataRow(string tableName, DataRow salaryTypeRow)
        {
            try
            {
                // A deleted row's current values cannot be read, so both the id and the name in
                // the message come from the Original version.
                DataLayer.Instance.DeleteSalaryType(salaryTypeRow["SALARY_TYPE_ID", DataRowVersion.Original]);
            }
            catch (Exception er)
            {
                throw new Exception("The salary type (named: '" + salaryTypeRow["SALARY_TYPE_NAME", DataRowVersion.Original].ToString()
                  + "') cannot be deleted: " + Calmelix.Core.Forms.ErrorForm.FormatMessage(er) + "\r\n");
            }
        }
    }
}
