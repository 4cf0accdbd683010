/*
 * Writes pending changes of one project table back to the database in two phases: added rows are
 * inserted in repeated passes, then deleted rows are removed and modified or just-inserted rows
 * are updated and, when their parent link changed, moved. Each insert writes the returned project
 * and company IDs into its own row and into every other live row whose parent link held the row's
 * temporary ID, so children saved later point at the real parent. Outcome counters and the error
 * text are fields kept by the base class.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Management;
using Calmelix.Core;
using Calmelix.Core.Forms;
using Xceed.SmartUI;
using Calmelix.Log;
using Ionic.Zip;

namespace Calmelix.Core
{
    /// <summary>
    /// Syncs the Project View (sdProjects).
    /// </summary>
    public class ProjectIO : CalmelixFormsIO
    {
        #region SaveDataSetCustomLogic
        /// <summary>
        /// Always returns true; failures are reported only through error and errorMessage, and a
        /// round that ends with errors is run once more.
        /// </summary>
        protected override bool SaveDataSetCustomLogic(string tableName)
        {
            DataRow row;
            string messageHeader = string.Empty;

            int preInsertCycleCount = 0;    // a projekt beszúrásakor annyiszor kell végigmenni a sorokon, ahány szintű a rekurzión
            ArrayList insertedList = new ArrayList();
            do
            {
                int insertCount = 0;
                // Passes continue while the previous pass inserted anything; a row whose insert
                // throws stays Added and is tried again. Example: with a child listed before its
                // new parent, if the child fails in pass one while the parent succeeds, pass two
                // retries the child with the parent's real ID and pass three inserts nothing,
                // ending the loop.
                do
                {
                    insertCount = 0;

                    // Cleared on each pass, so only errors from the last insert pass and the
                    // following update phase reach the outer loop condition.
                    error = 0;
                    errorMessage = string.Empty;

                    for (int i = 0; dataset.Tables[tableName].Rows.Count > i; i++)
                    {
                        row = dataset.Tables[tableName].Rows[i];

                        if (DataLayer.GetDataRowState(row) == DataRowState.Added)
                            try
                            {
                                // beszúrás előtti null állítás
                                object newProjectID = DBNull.Value;
                                object newCompanyID = DBNull.Value;

                                // új projekt beszúrása
                                messageHeader = Log.Instance.GetClientMessage("Core-10000009") + " '" + row["PROJECT_LAST_NAME"].ToString() + "'";

                                DataLayer.Instance.InsertProject(out newProjectID, row["PARENT_LINK_PROJECT_ID"],
                                row["PROJECT_LAST_NAME"], out newCompanyID, row["PROJECT_TYPE"],
                                row["PA_OWNER_EMPLOYEE_ID"], row["PA_DEFAULT_PAY_PROJECT_ID"],
                                row["PROJECT_STATUS_ID"], row["BANK_ACCOUNT_CURRENCY"]);

                                // siker esetén beillesztésre kerülõ azonosító kicserélése minden érintett táblában és beállítása.
                                try
                                {
                                    // This match uses the row's still-temporary PROJECT_ID, so it
                                    // has to run before PROJECT_ID is overwritten below; deleted
                                    // rows are skipped because their current values cannot be
                                    // read.
                                    foreach (DataRow lineRow in dataset.Tables[tableName].Rows)
                                    {
                                        // ha a projekt egy már létrejött elemére mutat, akkor annak azonosítója beállításra
                                        // kerül egyelõre az összes érintett egyedre mutató hivatkozásban
                                        if (DataLayer.GetDataRowState(lineRow) != DataRowState.Deleted)
                                            if (lineRow["PARENT_LINK_PROJECT_ID"] != null && !lineRow["PARENT_LINK_PROJECT_ID"].Equals(DBNull.Value) &&
                                            Convert.ToInt32(lineRow["PARENT_LINK_PROJECT_ID"]) == Convert.ToInt32(row["PROJECT_ID"]))
                                            {
                                                lineRow["PARENT_LINK_PROJECT_ID"] = newProjectID;
                                                lineRow["COMPANY_ID"] = newCompanyID;
                                            }
                                    }

                                    // projekt azonosító beállítása a rowban
                                    row["PROJECT_ID"] = newProjectID;

                                    // cég azonosító beállítása a rowban
                                    row["COMPANY_ID"] = newCompanyID;
                                }
                                catch (Exception ex)
                                {
                                    // A failure while rewriting references is only logged; the
                                    // insert already succeeded, so the row is still counted and
                                    // accepted.
                                    Log.Instance.HandleException(ex);
                                }

                                inserted++;
                                insertCount++;

                                // Marks the row Unchanged so later passes do not insert it again,
                                // which is what lets insertCount reach zero.
                                row.AcceptChanges();

                                // AcceptChanges has cleared the row's state, so this list keeps
                                // the real ID to route the row through the update branch, which
                                // sends the attributes and other fields the insert call does not
                                // take.
                                insertedList.Add(Convert.ToInt64(row["PROJECT_ID"]));
                            }
                            catch (Exception ex)
                            {
                                errorMessage += messageHeader + ": " + ErrorForm.FormatMessage(ex) + "\r\n";
                                error++;
                            }
                    }

                } while (insertCount > 0);

                int i2;
                for (i2 = 0; dataset.Tables[tableName].Rows.Count > i2; i2++)
                {
                    row = dataset.Tables[tableName].Rows[i2];
                    try
                    {
                        if (DataLayer.GetDataRowState(row) == DataRowState.Deleted)
                        {
                            // Current values of a deleted row cannot be read, so the name and ID
                            // come from the Original version.
                            messageHeader = Log.Instance.GetClientMessage("Core-10000010") + " '" + row["PROJECT_LAST_NAME", DataRowVersion.Original].ToString() + "'";

                            DataLayer.Instance.DeleteProject(row["PROJECT_ID", DataRowVersion.Original], "N");

                            deleted++;
                            // Accepting a deleted row removes it from the table and shifts later
                            // rows down one index, hence the step back below.
                            row.AcceptChanges();

                            // 1 sorra állunk vissza, mert a sorok indexe megváltozott.
                            i2--;
                        }
                        else if (DataLayer.GetDataRowState(row) == DataRowState.Modified ||
                            insertedList.Contains(Convert.ToInt64(row["PROJECT_ID"])))
                        {
                            messageHeader = Log.Instance.GetClientMessage("Core-10000011") + " '" + row["PROJECT_LAST_NAME"].ToString() + "'";

                            DataLayer.Instance.UpdateProject(row["PROJECT_ID"], row["PROJECT_LAST_NAME"], row["CAN_CONTAIN_BILLS"],
                                row["PA_DEFAULT_PAY_PROJECT_ID"], row["PROJECT_STATUS_ID"],
                                DBNull.Value, row["THEME"], DBNull.Value, DBNull.Value, DBNull.Value, row["REMARK"],
                                DBNull.Value, DBNull.Value, row["PA_OWNER_EMPLOYEE_ID"],
                                row["PROJECT_ATTR_1"], row["PROJECT_ATTR_2"], row["PROJECT_ATTR_3"], row["PROJECT_ATTR_4"], row["PROJECT_ATTR_5"],
                                row["PROJECT_ATTR_6"], row["PROJECT_ATTR_7"], row["PROJECT_ATTR_8"], row["PROJECT_ATTR_9"], row["PROJECT_ATTR_10"],
                                row["CUSTOMER_PARTNER_NAME"], row["BANK_ACCOUNT_NUMBER"], row["BANK_ACCOUNT_CURRENCY"], row["ACTUAL_BALANCE"], row["PRIORITY"]);

                            // project attribute values have to be kept in memory
                            DataPool.Instance.AddProjectAttributeValue(1, row["PROJECT_ATTR_1"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(2, row["PROJECT_ATTR_2"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(3, row["PROJECT_ATTR_3"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(4, row["PROJECT_ATTR_4"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(5, row["PROJECT_ATTR_5"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(6, row["PROJECT_ATTR_6"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(7, row["PROJECT_ATTR_7"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(8, row["PROJECT_ATTR_8"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(9, row["PROJECT_ATTR_9"].ToString());
                            DataPool.Instance.AddProjectAttributeValue(10, row["PROJECT_ATTR_10"].ToString());

                            // For a row inserted this round, AcceptChanges made Original equal
                            // Current, so no move is sent; a modified row whose parent link
                            // changed is moved after its update.
                            if (!row["PARENT_LINK_PROJECT_ID", DataRowVersion.Current].Equals(
                                row["PARENT_LINK_PROJECT_ID", DataRowVersion.Original]))
                            {
                                DataLayer.Instance.MoveProject(row["PROJECT_ID"], row["PARENT_LINK_PROJECT_ID", DataRowVersion.Current]);
                            }

                            // Inserted rows also pass through this branch, so they are counted
                            // here too.
                            updated++;
                            row.AcceptChanges();
                        }
                    }
                    catch (Exception ex)
                    {
                        errorMessage += messageHeader + ": " + ErrorForm.FormatMessage(ex) + "\r\n";
                        error++;
                    }
                }

                // At most two rounds run: after round one the count is 1 and the round repeats
                // only if error is nonzero; after round two the count is 2 and the loop ends
                // whatever the errors.
                preInsertCycleCount++;

                // ha sikerül az eljárás, akkor kilépés
            } while ((error != 0) && (preInsertCycleCount <= 1));

            // Removes the inserted rows from the update count. Example: 3 inserts and 2 plain
            // modifications give updated 5, minus 3 leaves 2.
            updated -= inserted;

            return true;
        }
        #endregion
    }
}
