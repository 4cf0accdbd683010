/*
 * Writes edits to company settings through DataLayer, always for the current company from
 * Settings. Rows carry SETTING_NAME and SETTING_VALUE. Inserting is refused. Deleting is done by
 * storing an empty value under the setting's name. Failures are rethrown as a plain Exception
 * whose text names the setting. The original exception appears in that text only through
 * ErrorForm.FormatMessage, not as an inner exception.
 */
using System;
using System.Data;
using Xceed.Grid;
using DataRow = System.Data.DataRow;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
	/// <summary>
	/// Summary description for CompanySettingsIO.
	/// </summary>
	internal class CompanySettingsIO : Calmelix.Core.CalmelixFormsIO
	{
		protected override void InsertDataRow(string tableName, DataRow dRow)
		{				
			// New settings cannot be created from this form; any added row makes the save throw.
			throw new NotSupportedException();
		}
		
		protected override void UpdateDataRow(string tableName, DataRow companySettingsRow)
		{
			try
			{				
				DataLayer.Instance.SetCompanySetting(Settings.Instance.CurrentCompanyId,
													companySettingsRow["SETTING_NAME"],
													companySettingsRow["SETTING_VALUE"]);
			}
			catch (Exception ex)
			{
				throw new Exception("The company setting (named: '" + companySettingsRow["SETTING_NAME"].ToString() + "') cannot be modified: " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");				
			}
		}

		protected override void DeleteDataRow(string tableName, DataRow companySettingsRow)
		{
			try
			{				
				// A deleted row's current values cannot be read, so the name comes from the
				// Original version.
				DataLayer.Instance.SetCompanySetting(Settings.Instance.CurrentCompanyId,
					companySettingsRow["SETTING_NAME", DataRowVersion.Original],
					string.Empty);
			}
			catch (Exception ex)
			{
				throw new Exception("The company setting (named: '" + companySettingsRow["SETTING_NAME", DataRowVersion.Original].ToString() + "') cannot be deleted: " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
			}
		}
	}
}
