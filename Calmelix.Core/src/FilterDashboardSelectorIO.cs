/*
 * Writes one edited filter row back through DataLayer. The on-dashboard flag is saved first, then
 * the priority and the two axis options. Any failure is rethrown with a message that names the
 * filter.
 */
using System;
using System.Data;

namespace Calmelix.Core
{
  /// <summary>
  /// Saves which filters the dashboard draws: the flag, the place (left/right order) and the axes.
  /// </summary>
  public class FilterDashboardSelectorIO : DashboardSelectorIO
  {
    protected override void UpdateDataRow(string tableName, DataRow Row)
    {
      try
      {
        bool onDashboard = Row["IS_ONDASHBOARD"].ToString() == "Y";
        DataLayer.Instance.SaveFilterOnDashboard(Convert.ToInt32(Row["FILTER_ID"]), onDashboard);
        // When IS_ONDASHBOARD is not "Y", the priority is saved as an empty string and the
        // left/right order is ignored.
        DataLayer.Instance.SaveFilterOnDashboardPriority(Row["FILTER_ID"],
          onDashboard ? DashboardSelectorIO.GetPriority(Row["LEFT_ORDER"], Row["RIGHT_ORDER"]) : string.Empty,
          Row["X_AXIS_OPTION"], Row["Y_AXIS_OPTION"]);
      }
      catch (Exception error)
      {
        throw new Exception(Log.Instance.GetClientMessage("Saving failed")
         + " '" + Row["FILTER_NAME"].ToString()
         + "': " + Forms.ErrorForm.FormatMessage(error) + "\r\n");
      }
    }
  }
}
