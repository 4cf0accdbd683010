/*
 * Interleaves two sort orders into one priority string and requeries the form's first table for
 * the stored client.
 */
using System;
using System.Windows.Forms;

namespace Calmelix.Core
{
    public class DashboardSelectorIO : CalmelixFormsIO
    {
        public ClientInfo clientInfo;

        public static string GetPriority(object leftOrder, object rightOrder)
        {
            int priority = -1;
            try
            {
                priority = Convert.ToInt32(leftOrder);
                // Left orders become odd numbers, e.g. 3 gives 5; a left order of 0 gives -1 and
                // falls through.
                priority = (priority - 1) * 2 + 1;
            }
            catch
            {
            }

            if (priority == -1)
            {
                try
                {
                    priority = Convert.ToInt32(rightOrder);
                    // Right orders become even numbers, e.g. 2 gives 4.
                    priority = priority * 2;
                }
                catch
                {
                }
            }

            // Neither argument converted.
            if (priority == -1)
                return string.Empty;

            return priority.ToString();
        }

        protected override bool RequeryDataTable(string tableName, object currentFilter)
        {
            // tableName and currentFilter are not used.
            return DataLayer.Instance.GetSQLResult(clientInfo, dataset.Tables[0]);
        }
    }
}
