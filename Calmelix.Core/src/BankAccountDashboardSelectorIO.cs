using System;
using System.Data;
using Calmelix.Core.Forms;
using Calmelix.Log;

namespace Calmelix.Core
{
  public class BankAccountDashboardSelectorIO : DashboardSelectorIO
  {
    protected override void UpdateDataRow(string tableName, DataRow Row)
    {
      try
      {
        // The flag is saved first; when it is "N" the account's dashboard priority is cleared,
        // otherwise its dashboard priority is derived from the left and right order columns.
        DataLayer.Instance.SaveBankAccountOnDashboard(Row["BANK_ACCOUNT_ID"], Row["IS_ONDASHBOARD"].ToString());
        if (Row["IS_ONDASHBOARD"].ToString() == "N")
        {
          DataLayer.Instance.SaveBankAccountOnDashboardPriority(Row["BANK_ACCOUNT_ID"], string.Empty);
        }
        else
        {
          DataLayer.Instance.SaveBankAccountOnDashboardPriority(
            Row["BANK_ACCOUNT_ID"],
            DashboardSelectorIO.GetPriority(Row["LEFT_ORDER"], Row["RIGHT_ORDER"]));
        }
      }
      catch (Exception error)
      {
        // FILTER_NAME must exist in the row, or building this message throws and hides the
        // original error.
        throw new Exception(Log.Instance.GetClientMessage("Saving failed")
         + " '" + Row["FILTER_NAME"].ToString()
         + "': " + Forms.ErrorForm.FormatMessage(error) + "\r\n");
      }
    }
  }
}
