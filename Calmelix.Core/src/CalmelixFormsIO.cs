/*
 * Loads and saves the tables of a DataSet for a form, with virtual hooks that subclasses override
 * to do the database work. Loading either requeries every table through the Filter kept in its
 * FILTER extended property, or refreshes only the rows matching one master row's key and merges
 * the single returned row into the local table. Saving walks the tables in order and skips
 * unchanged ones. For each changed table it calls start and commit hooks around the save and hands
 * each row to the insert, update or delete hook by its state, counting results for a status
 * message. The saving flag, the counters, errorMessage, requerySuccess and saveSuccess are
 * instance state that each load or save call resets and then reports through. Both master-row
 * paths accept only a master row from the first table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace Calmelix.Core
{
    /// <summary>
    /// The base hooks are empty, so saving through this class alone only counts rows and accepts
    /// changes; subclasses override Insert/Update/DeleteDataRow and optionally the transaction and
    /// custom-logic hooks.
    /// </summary>
    public class CalmelixFormsIO
    {
        /// <summary>
        /// Reentrancy guard: while it is true, SaveDataSet and SaveCurrentRecord return without
        /// saving. Each clears it when done, also after a caught error.
        /// </summary>
        protected bool saving = false;
        public DataSet dataset;
        public Hashtable insertedNewIDs = new Hashtable(16);
        public ArrayList insertedNewIDs4Company = new ArrayList();
        /// <summary>
        /// Cleared to null at the start of each SaveDataSet and SaveCurrentRecord call.
        /// </summary>
        public DataRow firstErrorRow = null;
        /// <summary>
        /// Holds a table name only while that table is being accepted by
        /// SaveDataSetAcceptTableChanges or SaveCurrentRecordAcceptChanges, and is set to empty
        /// afterwards; it is null before the first accept.
        /// </summary>
        public string tableNameAcceptingChanges;
        // dataaset requeried
        public DateTime dataSet_LastRequeried = new DateTime(2000, 1, 1);
        public bool autoRequery = false;
        public bool askSaveOlnyOnceWhenTabBaseClosing = false;
        public bool saveNoErrorNotifySuppress = false;
        /// <summary>
        /// Combined result of the last load. The requery loops AND each table's result into it, so
        /// it must be set to true first, and once one table gives false the remaining tables are
        /// not requeried.
        /// </summary>
        public bool requerySuccess = false;
        /// <summary>
        /// Set true at the start of each save and false when the save catches an exception.
        /// </summary>
        public bool saveSuccess = false;
        /// <summary>
        /// When true, each row is accepted right after its hook succeeds, and a failing row is
        /// recorded and skipped. When false, the first failing row's exception ends that table's
        /// row loop.
        /// </summary>
        public bool saveDataSetAcceptChangesByRow = true;
        /// <summary>
        /// Counters for the current save call. They are reset once per call, not per table, so the
        /// message shown for a later table also includes counts from earlier tables.
        /// </summary>
        public int deleted = 0;
        public int updated = 0;
        public int inserted = 0;
        public int error = 0;
        public int recalculated = 0;
        /// <summary>
        /// Collects one line per failed row during a save, then is replaced by the message of the
        /// exception that ended the save or load.
        /// </summary>
        public string errorMessage = String.Empty;


        public CalmelixFormsIO()
        {
            this.dataset = new DataSet();
        }

        /// <summary>
        /// Keeps a reference to the given DataSet, so other holders of it see the changes made
        /// here.
        /// </summary>
        public CalmelixFormsIO(DataSet d)
        {
            this.dataset = d;
        }

        /// <summary>
        /// Builds an empty table from the CORE client view, adds it and returns its index; with two
        /// tables already present it returns 2. A table name already in the set makes Tables.Add
        /// throw. The sort also serves as the key column name when an empty PKName is passed to
        /// LoadCurrentRecord or SaveCurrentRecord, so in that case it must be a bare column name.
        /// </summary>
        public int GenerateTableSchema(string tableName, string defaultViewSort, string coreClientView)
        {
            DataTable t = ClientViews.Instance.ClientViewCollection[coreClientView, "CORE"].GenerateDataTableSchema(tableName);
            this.dataset.Tables.Add(t);
            t.DefaultView.Sort = defaultViewSort;
            return this.dataset.Tables.Count-1;
        }

        /// <summary>
        /// Returns the rows of childTableName that match the filter and whose state has any flag in
        /// dataRowState, so flags may be combined, e.g. Added | Modified. It returns null when the
        /// table is absent, or when any step throws, after passing the exception to the log.
        /// </summary>
        public DataRow[] GetChildTableRows(string childFilterCondition, string childTableName, DataRowState dataRowState)
        {
            try
            {
                DataTable t = this.dataset.Tables[childTableName];
                if (t != null)
                {
                    // These view states include deleted rows, which Select with only a filter
                    // leaves out, so the state test below can pick them.
                    DataRow[] d = t.Select(childFilterCondition, string.Empty, DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                    List<DataRow> l = new List<DataRow>();
                    foreach (DataRow r in d)
                    {
                        if ((DataLayer.GetDataRowState(r) & dataRowState) != 0)
                        {
                            l.Add(r);
                        }
                    }
                    return l.ToArray();
                }

            }
            catch (Exception e)
            {
                Log.Instance.HandleException(e);
            }
            return null;
        }


        /// <summary>
        /// Fills the named table by running its stored Filter. It returns false without querying
        /// when the table is absent or no filter is stored. A non-null currentFilter must be a
        /// Filter, or the cast throws.
        /// </summary>
        protected virtual bool RequeryDataTable(string tableName, object currentFilter)
        {
            //define main sql query and filter expresions ..........  
            if (this.dataset.Tables.Contains(tableName))
            {
                if (currentFilter == null)
                {
                    return false;
                }
                else
                {   //sujungiam main sql and filter .....and execut it .......
                    return DataLayer.Instance.GetFilterResult(((Filter)currentFilter).FilterType, ((Filter)currentFilter).ToString(), this.dataset.Tables[tableName]);
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes only the row of tableName whose PKName equals the master row's value: the
        /// stored filter is narrowed to that one key and the result is read into an empty copy of
        /// the table. It returns true only when exactly one row comes back. Zero or several rows, a
        /// missing table, no filter, or a master row without a PKName column give false.
        /// </summary>
        protected virtual bool RequeryCurrentRecordTable(string tableName, object currentFilter, DataRow masterRow, string PKName)
        {
            if (this.dataset.Tables.Contains(tableName))
            {
                if (currentFilter == null)
                {
                    return false;
                }
                else
                {
                    try
                    {
                        // Reading the column only tests that the master row has it; a missing
                        // column returns false instead of throwing.
                        object r = masterRow[PKName];
                    }
                    catch
                    {
                        return false;
                    }
                    Filter f = ((Filter)currentFilter).Clone();
                    ArrayList idList = new ArrayList();
                    idList.Add(masterRow[PKName]);
                    f.SetListCondition(PKName, idList, idList, "N");
                    // DataTable.Clone copies the schema only, so t holds nothing but the query
                    // result.
                    DataTable t = this.dataset.Tables[tableName].Clone();
                    bool success = DataLayer.Instance.GetFilterResult(f.FilterType, f.ToString(), t);
                    if (success && t.Rows.Count == 1)
                    {
                        // Looks up the local row by the key as text; e.g. PKName ID with value 42
                        // gives the filter "ID = 42".
                        DataRow[] rs = this.dataset.Tables[tableName].Select(PKName + " = " + masterRow[PKName].ToString());
                        if (rs.Length == 1)
                        {
                            // tikrinam ar row nepasikeitęs 
                            if (DataLayer.GetDataRowState(rs[0]) != DataRowState.Unchanged)
                            {
                                // A local row with unsaved edits is overwritten only with the
                                // user's consent; an Abort answer leaves it as it is and returns
                                // false.
                                if (Log.Instance.NotifyUser(Log.Instance.GetClientMessage("Discard unsaved changes and reload data from database?"), "Core-00057804", "Core-00057812") == System.Windows.Forms.DialogResult.Abort)
                                {
                                    Log.Instance.NotifyUser("Core-00057882");
                                    return false;
                                }
                            }
                            // Copying the fetched values and accepting makes the local row
                            // Unchanged, so a later save does not write it back.
                            rs[0].ItemArray = t.Rows[0].ItemArray;
                            rs[0].AcceptChanges();
                        }
                        else
                        {
                            // A key that is not present locally is added and accepted, so it also
                            // arrives unchanged.
                            this.dataset.Tables[tableName].Rows.Add(t.Rows[0].ItemArray).AcceptChanges();
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the single-record refresh for every table, narrowing each one by the same PKName
        /// and master value.
        /// </summary>
        protected virtual bool RequeryCurrentRecordSet(DataRow masterRow, string PKName)
        {
            foreach (DataTable t in this.dataset.Tables)
            {
                //define main sql query and filter expresions ..........
                object filter = null;
                if (t.ExtendedProperties.ContainsKey("FILTER"))
                {
                    filter = t.ExtendedProperties["FILTER"];
                }
                // The && skips the refresh for all tables after the first failure; the starting
                // value is the one LoadCurrentRecord set.
                this.requerySuccess = this.requerySuccess &&
                    this.RequeryCurrentRecordTable(t.TableName, filter, masterRow, PKName);
            }
            return this.requerySuccess;
        }

        protected virtual bool RequeryDataSet()
        {
            foreach (DataTable t in this.dataset.Tables)
            {
                //define main sql query and filter expresions ..........
                object filter = null;
                if (t.ExtendedProperties.ContainsKey("FILTER"))
                {
                    filter = t.ExtendedProperties["FILTER"];
                }
                // As in the record path, the first table that gives false stops the requery of the
                // later tables.
                this.requerySuccess = this.requerySuccess && this.RequeryDataTable(t.TableName, filter);
            }
            this.dataSet_LastRequeried = DateTime.Now;
            return this.requerySuccess;
        }

        public virtual void LoadCurrentRecord(DataRow masterRow, string PKName)
        {
            if (masterRow == null)
            {
                this.requerySuccess = false;
                return;
            }
            // Only rows of the first table are taken as master rows, so the dataset needs at least
            // one table.
            if (masterRow.Table != this.dataset.Tables[0])
            {
                throw new NotSupportedException("masterRow must belong to dataset.Tables[0]");
            }
            if (PKName == string.Empty)
            {
                // Falls back to the first table's sort expression as the key column name.
                PKName = this.dataset.Tables[0].DefaultView.Sort;
            }
            // Must be true before the call, because RequeryCurrentRecordSet ANDs each table's
            // result into it.
            this.requerySuccess = true;
            try
            {
                this.requerySuccess = this.RequeryCurrentRecordSet(masterRow, PKName);
            }
            catch (Exception e)
            {
                this.requerySuccess = false;
                this.errorMessage = e.Message;
                // The message and failed state are recorded first, then the exception goes on to
                // the caller.
                throw;
            }
        }

        /// <summary>
        /// Matches the EventHandler signature so it can be attached to an event; neither argument
        /// is read.
        /// </summary>
        public virtual void LoadDataSet(object sender, EventArgs e)
        {
            // Seeds the value that RequeryDataSet ANDs each table's result into.
            this.requerySuccess = true;
            try
            {
                this.requerySuccess = RequeryDataSet();
                this.dataSet_LastRequeried = DateTime.Now;
            }
            catch (Exception er)
            {
                this.requerySuccess = false;
                this.errorMessage = er.Message;
                throw;
            }
        }

        #region save tables

        public string TableNameAcceptingChanges { get { return this.tableNameAcceptingChanges; } }

        /// <summary>
        /// Called by SaveDataRows for each Added row. An override reports failure by throwing, and
        /// SaveDataRows records that against the row.
        /// </summary>
        protected virtual void InsertDataRow(string tableName, DataRow Row)
        {
        }

        protected virtual void UpdateDataRow(string tableName, DataRow Row)
        {
        }

        /// <summary>
        /// Called for each Deleted row. Its current values cannot be read, so overrides read the
        /// Original version, as SalaryTypeIO does.
        /// </summary>
        protected virtual void DeleteDataRow(string tableName, DataRow Row)
        {
        }

        /// <summary>
        /// Returning true tells SaveDataSet that the override saved the table itself, so
        /// SaveDataRows is skipped; the table is still accepted afterwards unless errors were
        /// counted.
        /// </summary>
        protected virtual bool SaveDataSetCustomLogic(string tableName)
        {
            return false;
        }
        
        protected virtual bool SaveCurrentRecordCustomLogic(string tableName, DataRow masterRow, string PKName)
        {
            return false;
        }

        /// <summary>
        /// DataTable.AcceptChanges raises row events, and the name set around it lets code handling
        /// them tell which table is being accepted. The finally clears it even when accepting
        /// throws.
        /// </summary>
        protected virtual void SaveDataSetAcceptTableChanges(string tableName)
        {
            try
            {
                this.tableNameAcceptingChanges = tableName;
                this.dataset.Tables[tableName].AcceptChanges();
            }
            finally
            {
                this.tableNameAcceptingChanges = string.Empty;

            }
        }

        /// <summary>
        /// Accepts only the rows whose key equals the master row's key, leaving other pending edits
        /// in the table as they are.
        /// </summary>
        protected virtual void SaveCurrentRecordAcceptChanges(string tableName, DataRow masterRow, string PKName)
        {
            try
            {
                this.tableNameAcceptingChanges = tableName;
                DataRow[] dr = this.dataset.Tables[tableName].Select(PKName + " = " + masterRow[PKName].ToString());
                foreach (DataRow r in dr)
                {
                    r.AcceptChanges();
                }
            }
            finally
            {
                this.tableNameAcceptingChanges = string.Empty;
            }
        }

        /// <summary>
        /// Hands each row to the insert, delete or update hook according to its state and passes
        /// over unchanged rows. Only a DataRowCollection or a DataRow[] is walked; for any other
        /// enumerable rowsCount stays -1 and the loop does not run. Indexes are used because
        /// accepting a deleted row removes it from a live collection.
        /// </summary>
        protected void SaveDataRows(IEnumerable rows, string tableName, bool acceptChangesByRow, bool incrementCounters)
        {
            int rowsCount = -1;
            if (rows is DataRowCollection)
            {
                rowsCount = ((DataRowCollection)rows).Count;
            }
            if (rows is DataRow[])
            {
                rowsCount = ((DataRow[])rows).Length;
            }
            DataRow r = null;
         
            for (int i = 0; rowsCount > i; i++)
            {
                
                if (rows is DataRowCollection)
                {
                    r = ((DataRowCollection)rows)[i];
                }
                if (rows is DataRow[])
                {
                    r = ((DataRow[])rows)[i];
                }
                try
                {
                  
                    if (DataLayer.GetDataRowState(r) == DataRowState.Added)
                    {
                        InsertDataRow(tableName, r);
                        if (incrementCounters)
                        {
                            this.inserted++;
                        }
                        if (acceptChangesByRow)
                        {
                            r.AcceptChanges();
                        }
                    }
                    else
                    {
                        if (DataLayer.GetDataRowState(r) == DataRowState.Deleted)
                        {
                            DeleteDataRow(tableName, r);
                            if (incrementCounters)
                            {
                                this.deleted++;
                            }
                            if (acceptChangesByRow)
                            {
                                r.AcceptChanges();
                                // Accepting a deleted row removes it from a DataRowCollection and
                                // shifts the later rows down. Stepping i and rowsCount back keeps
                                // the next row from being skipped: with rows A, B, C and B
                                // deleted, B is removed at i 1, i becomes 0 and the count 2, and
                                // the next pass reads C at index 1. An array keeps its length, so
                                // it is not adjusted.
                                if (rows is DataRowCollection)
                                {
                                    i--;
                                    rowsCount--;
                                }
                            }
                        }
                        else
                            if (DataLayer.GetDataRowState(r) == DataRowState.Modified)
                            {
                                UpdateDataRow(tableName, r);
                                if (incrementCounters)
                                {
                                    this.updated++;
                                }
                                if (acceptChangesByRow)
                                {
                                    r.AcceptChanges();
                                }
                            }
                    }
                    }
                catch (Exception er) 
                {
                   
                    // Each failure adds one line, so the message built after the table lists every
                    // failed row.
                    this.errorMessage 
                        = this.errorMessage + er.Message + "\r\n";
                    if (incrementCounters)
                    {
                        this.error++;
                    }
                    // Without per-row accepting, the first failure ends the loop and goes to the
                    // caller, whose finally still runs the commit hook; with per-row accepting,
                    // the loop moves on to the next row.
                    if (!acceptChangesByRow) { throw er; }
                }
            }
        }

        /// <summary>
        /// Saves, table by table, only the rows whose PKName equals the master row's key, with the
        /// same counting, messaging and error flow as SaveDataSet but without asking the user. The
        /// first table with counted errors raises an exception that ends the call, so later tables
        /// are not saved and the failing table is not accepted. The error is logged and stored, not
        /// thrown to the caller.
        /// </summary>
        public virtual void SaveCurrentRecord(DataRow masterRow, string PKName)
        {
            if (masterRow.Table != this.dataset.Tables[0])
            {
                throw new NotSupportedException("masterRow must belong to dataset.Tables[0]");
            }
            if (PKName == string.Empty)
            {
                PKName = this.dataset.Tables[0].DefaultView.Sort;
            }
            this.firstErrorRow = null;

            if (!saving)
            {
                this.saving = true;
                this.saveSuccess = true;
                this.deleted = 0;
                this.updated = 0;
                this.inserted = 0;
                this.error = 0;
                this.recalculated = 0;
                this.errorMessage = String.Empty;
                try
                {
                    for (int i = 0; this.dataset.Tables.Count > i; i++)
                    {
                        string t = this.dataset.Tables[i].TableName;

                        if (DataLayer.IsDataTableChanged(this.dataset.Tables[t]))
                        {
                            Log.Instance.BeginJob("Saving " + t + "...");

                            try
                            {
                                SaveCurrentRecordStartTransaction(t, masterRow, PKName);
                                if (!this.SaveCurrentRecordCustomLogic(t, masterRow, PKName))
                                {
                                    // Selects this key's added, deleted and modified rows as an
                                    // array sorted by PKName, so SaveDataRows makes no index
                                    // adjustment for deletions here.
                                    DataRow[] rows = DataLayer.SelectDataRows(this.dataset.Tables[t],
                                        PKName + " = " + masterRow[PKName].ToString(),
                                        PKName, DataRowState.Added | DataRowState.Deleted | DataRowState.Modified);
                                    SaveDataRows(rows, t, this.saveDataSetAcceptChangesByRow, true);
                                }
                            }
                            finally
                            {
                                // Runs in a finally, so the commit hook is called even when saving
                                // the rows throws.
                                SaveCurrentRecordCommitTransaction(t, masterRow, PKName);
                            }
                            // A message is shown only when something was counted. With
                            // saveNoErrorNotifySuppress it goes to the main form's status text
                            // instead of closing the job with it.
                            if (inserted + updated + deleted + error != 0)
                            {
                                if (!saveNoErrorNotifySuppress) Log.Instance.EndJob(this.SaveDataSetNotifyMessage(t));
                                else
                                {
                                    Log.Instance.EndJob();
                                    MainForm.Instance.StatusText = this.SaveDataSetNotifyMessage(t);
                                }
                            }
                            // Turns collected row errors into a failed save and skips the accept
                            // below.
                            if (error != 0)
                            {
                                throw new Exception(this.errorMessage);
                            }
                            // Accepting after a successful table marks its saved rows as
                            // unchanged, including rows saved by custom logic.
                            this.SaveCurrentRecordAcceptChanges(t, masterRow, PKName);
                        }
                    }
                }
                catch (Exception er)
                {
                    Log.Instance.HandleException(er);
                    Log.Instance.EndJob();
                    this.saveSuccess = false;
                    this.errorMessage = er.Message;
                    this.saving = false;
                }
                this.saving = false;
            }

        }

        /// <summary>
        /// Saves every changed table through SaveDataRows or the custom-logic hook. It returns true
        /// when an exception ended the save or the user's last answer was Ignore. It returns false
        /// otherwise, including after an error-free save and when a save was already running.
        /// </summary>
        public virtual bool SaveDataSet(bool TabBaseClosing)
        {
            this.firstErrorRow = null;
            bool result = false;

            if (!saving)
            {
                this.saving = true;
                this.saveSuccess = true;
                this.deleted = 0;
                this.updated = 0;
                this.inserted = 0;
                this.error = 0;
                this.recalculated = 0;
                this.errorMessage = String.Empty;
                DialogResult dlgRes = DialogResult.None;
                try
                {
                    for (int i = 0; this.dataset.Tables.Count > i; i++)
                    {
                        // With askSaveOlnyOnceWhenTabBaseClosing set, the first answer decides for
                        // all tables: OK saves every changed table and any other answer skips the
                        // rest. Without it, each changed table is asked about on its own; for
                        // three changed tables, answers OK, Cancel, OK save the first and third.
                        if (!this.askSaveOlnyOnceWhenTabBaseClosing ||
                            dlgRes == DialogResult.None ||
                            dlgRes == DialogResult.OK)
                        {
                            string t = this.dataset.Tables[i].TableName;

                            if (DataLayer.IsDataTableChanged(this.dataset.Tables[t]))
                            {
                               
                                // When the form is not closing, no question is asked and dlgRes
                                // stays None, so every changed table is saved.
                                if (TabBaseClosing)
                                {
                                    if (!this.askSaveOlnyOnceWhenTabBaseClosing ||
                                        dlgRes == DialogResult.None)
                                    {
                                       
                                        dlgRes = Log.Instance.NotifyUser(
                                            "Would you like to save changes to " + t + "?",
                                            "Bill-00211405", "Bill-00211413", "Bill-00211420");
                                        if (dlgRes != DialogResult.OK)
                                        {
                                            // Skips only this table; in ask-once mode the outer
                                            // test then skips every later table too.
                                            continue;
                                        }
                                    }
                                }

                                Log.Instance.BeginJob("Saving " + t + "...");
                                try
                                {
                                    SaveDataSetStartTransaction(t);
                                    if (!this.SaveDataSetCustomLogic(t))
                                    {
                                        // Passes the live Rows collection, so deleted rows
                                        // accepted one by one disappear from it, which
                                        // SaveDataRows allows for.
                                        SaveDataRows(this.dataset.Tables[i].Rows, t, this.saveDataSetAcceptChangesByRow, true);
                                    }
                                }
                                finally
                                {
                                    // Runs in a finally, so the commit hook is called whether or
                                    // not saving the rows threw.
                                    SaveDataSetCommitTransaction(t);
                                }
                                if (inserted + updated + deleted + error != 0)
                                {
                                    if (!saveNoErrorNotifySuppress) Log.Instance.EndJob(this.SaveDataSetNotifyMessage(t));
                                    else
                                    {
                                        Log.Instance.EndJob();
                                        MainForm.Instance.StatusText = this.SaveDataSetNotifyMessage(t);
                                    }
                                }
                                if (error != 0)
                                {
                                    throw new Exception(this.errorMessage);
                                }
                                SaveDataSetAcceptTableChanges(t);
                            }
                        }
                    }
                }
                catch (Exception er)
                {
                    result = true;
                    Log.Instance.HandleException(er);
                    Log.Instance.EndJob();
                    this.saveSuccess = false;
                    this.errorMessage = er.Message;
                    this.saving = false;
                }
                // An Ignore answer also yields true, even when nothing failed.
                result = result || dlgRes == DialogResult.Ignore;
                this.saving = false;
            }
            return result;
        }

        /// <summary>
        /// With updated 2, deleted 0, inserted 1 and errors 0 for a table named T, this gives "2 T
        /// updated, 0 deleted, 1 inserted, 0 errors." when the client messages return the English
        /// words.
        /// </summary>
        protected virtual string SaveDataSetNotifyMessage(string tableName)
        {
            return string.Format("{0} " + tableName + " " + Log.Instance.GetClientMessage("updated") + ", {1} " + Log.Instance.GetClientMessage("deleted") + ", {2} " + Log.Instance.GetClientMessage("inserted") + ", {3} " + Log.Instance.GetClientMessage("errors") + ".", updated, deleted, inserted, error);
        }

        /// <summary>
        /// Called in a finally after each changed table, whether its rows were saved or not; the
        /// base does nothing.
        /// </summary>
        protected virtual void SaveDataSetCommitTransaction(string tableName)
        {
        }

        /// <summary>
        /// Called before a changed table's rows are saved; the base does nothing.
        /// </summary>
        protected virtual void SaveDataSetStartTransaction(string tableName)
        {
        }

        /// <summary>
        /// Called in a finally after each changed table in a record save; the base does nothing.
        /// </summary>
        protected virtual void SaveCurrentRecordCommitTransaction(string tableName, DataRow masterRow, string PKName)
        {
        }

        protected virtual void SaveCurrentRecordStartTransaction(string tableName, DataRow masterRow, string PKName)
        {
        }

        #endregion
    }
}
