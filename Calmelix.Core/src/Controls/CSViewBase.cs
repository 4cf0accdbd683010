/*
 * Base user control for record-editing views that show one row of a DataView at a time through
 * WinForms data binding. Setting DataTable builds a sorted DataView, binds the controls listed in
 * the binding map and subscribes to the currency manager's position changes. The view's Sort is
 * used as the name of the key column: New, Copy, CurrentRow, MoveToRow and MoveToIDobj all locate
 * rows by that column's value. Navigation and edit commands turn off OnPosition_Changed_Run while
 * they move, then call Position_Changed once; that call runs the subclass hooks, error-field
 * coloring and combo filtering. BeginInit and EndInit nest around bulk changes and try to return
 * to the same key afterwards.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Calmelix.Log;

namespace Calmelix.Core.Controls
{
    public class CSViewBase : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds BindingMap entries; BindControls binds each entry's PropertyName to its DataMember
        /// column on the current view, so entries must be in this list before a view is assigned.
        /// </summary>
        protected ArrayList bindings = new ArrayList();
        protected ArrayList manualbindings = new ArrayList();
        /// <summary>
        /// When false, Position_Changed does nothing; commands clear it while they move the
        /// position, so the full refresh runs once afterwards instead of on every intermediate
        /// change.
        /// </summary>
        public bool OnPosition_Changed_Run = true;
        protected bool visibleIfHasCurrentRow = true;

        private System.ComponentModel.IContainer components;

        //---------------------------------------------------------------------------------------
        #region 事件定義

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public event System.EventHandler AfterNew;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public event System.EventHandler AfterDelete;

        #endregion
         
        //---------------------------------------------------------------------------------------
        #region 初始化 CSViewBase 類別的新執行個體

        /// <summary>
        /// 處始化CSViewBase 類別的新執行個體。
        /// </summary>
        public CSViewBase()
        {
            // 這揭設計工具避置呼叫。
            InitializeComponent();
            // Double buffering, plus painting everything in WM_PAINT, reduces flicker when many
            // bound controls repaint after a position change.
            this.DoubleBuffered = true;
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.Constructor();
        }

        private void Constructor()
        {
        }
        #endregion
        //---------------------------------------------------------------------------------------

        protected TabBase parentTabBase;

        public virtual TabBase ParentTabBase
        {
            get { return parentTabBase; }
            set { parentTabBase = value; }
        }

        /// <summary>
        /// True while at least one BeginInit has not yet been matched by an EndInit.
        /// </summary>
        public bool Initializing
        {
            get { return !(this.initializing == 0); }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.BindingManagerBase BindingManager
        {
            // Null until a view is set; otherwise it is the manager this control's BindingContext
            // keeps for that view, whose PositionChanged event drives Position_Changed.
            get
            {
                if (dataview != null)
                    return this.BindingContext[dataview];
                else
                    return null;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual System.Data.DataTable DataTable
        {
            get
            {
                if (dataview != null)
                    return dataview.Table;
                else
                    return null;
            }
            // Detaches from the old view's manager before replacing the view, so a discarded view
            // no longer calls Position_Changed.
            set
            {
                if (this.dataview != null)
                {
                    this.BindingContext[this.dataview].PositionChanged -= new System.EventHandler(this.Position_Changed);
                }
                if (value != null)
                {
                    // A new view is built instead of using DefaultView, but it copies
                    // DefaultView's sort, which later code reads as the key column name.
                    System.Data.DataView temp = new DataView(value);
                    temp.Sort = value.DefaultView.Sort;
                    this.DataView = temp;
                    // Removing before adding ensures the manager ends up with exactly one
                    // Position_Changed handler.
                    this.BindingContext[this.dataview].PositionChanged -= new System.EventHandler(this.Position_Changed);
                    this.BindingContext[this.dataview].PositionChanged += new System.EventHandler(this.Position_Changed);
                }
                else
                {
                    // Clearing sets the field directly, so BindControls does not run and the
                    // controls keep their existing bindings.
                    dataview = null;
                }
            }
        }

        /// <summary>
        /// Recursively subscribes every control and nested child to the c_LostFocus hook; only
        /// controls present at call time are subscribed.
        /// </summary>
        protected void AddLostFocus(System.Windows.Forms.Control.ControlCollection cs)
        {
            foreach (System.Windows.Forms.Control c in cs)
            {
                c.LostFocus += new System.EventHandler(this.c_LostFocus);
                AddLostFocus(c.Controls);
            }
        }

        protected virtual void c_LostFocus(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Shared by nearly every member; its Sort is used throughout as the name of a single key
        /// column.
        /// </summary>
        protected System.Data.DataView dataview;

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual System.Data.DataView DataView
        {
            set
            {
                // A non-null view rebinds all mapped controls; the DataTable setter goes through
                // here and then adds the position listener.
                dataview = value;
                if (dataview != null)
                {
                    BindControls();
                }
            }
            get
            {
                return dataview;
            }
        }

        /// <summary>
        /// Off until EnableErrorControlColoring runs; it gates the coloring in Position_Changed and
        /// the clearing in the value-change handler.
        /// </summary>
        private bool errorControlColorEnabled = false;
        /// <summary>
        /// The control colored red for the current row's error, kept so the next position change
        /// can restore its color.
        /// </summary>
        protected System.Windows.Forms.Control lastErrorControl;

        protected virtual void BindControls()
        {
            BindControls(dataview, bindings);
        }

        /// <summary>
        /// Clears the bindings of every mapped control first, so rebinding never adds a second
        /// binding to the same property; with a null view the controls are left unbound.
        /// </summary>
        protected virtual void BindControls(System.Data.DataView dataview, System.Collections.ArrayList bindings)
        {
            foreach (BindingMap binding in bindings)
                binding.Control.DataBindings.Clear();

            if (dataview != null)
            {
                foreach (BindingMap binding in bindings)
                    binding.Control.DataBindings.Add(new System.Windows.Forms.Binding(binding.PropertyName, dataview, binding.DataMember));
            }
        }

        /// <summary>
        /// True only while OnManualBinding_DataToControl runs, so the value-change handler can
        /// ignore events raised while code fills the controls.
        /// </summary>
        public bool OnManualBinding_DataToControl_Run = false;
        private bool isbeingPosition_Changing = false;
        /// <summary>
        /// True while Position_Changed is running its hooks and coloring.
        /// </summary>
        public bool IsbeingPosition_Changing
        {
            get { return isbeingPosition_Changing; }
        }

        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Browsable(true)]
        public bool VisibleIfHasCurrentRow
        {
            get
            {
                return this.visibleIfHasCurrentRow;
            }
            set
            {
                this.visibleIfHasCurrentRow = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual System.Data.DataRow CurrentRow
        {
            // Positions the manager on the view row whose key equals the given row's key; when the
            // key is absent, Find's -1 is assigned as is, and any exception, such as a null row,
            // is ignored.
            set
            {
                try
                {
                    this.BindingContext[dataview].Position = dataview.Find(value[dataview.Sort]);
                }
                catch { }
            }
            get
            {
                try
                {
                    // Returns null when there is no view or no current item, or when reading it
                    // throws for any other reason.
                    return ((System.Data.DataRowView)this.BindingContext[dataview].Current).Row;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Key of the row shown when the outermost BeginInit ran, or null if none could be read;
        /// EndInit uses it to return to that row.
        /// </summary>
        protected object currentRow_PKID_at_BeginInit = null;
        /// <summary>
        /// Nesting depth of BeginInit calls.
        /// </summary>
        private int initializing = 0;
        public virtual void BeginInit()
        {
            try
            {
                // Only the outermost call disables the handler, records the key and suspends
                // binding. Example: two BeginInit calls raise the depth to 2; the first EndInit
                // sees 2 and only lowers it, and the second EndInit sees 1 and resumes binding.
                if (initializing == 0)
                {
                    OnPosition_Changed_Run = false;
                    try //取出目前正在檢視的資料第幾行與 PKID
                    {
                        currentRow_PKID_at_BeginInit = null;
                        string sortOrigin = dataview.Sort;
                        // If there is no current row or view, this read throws and the key stays
                        // null.
                        currentRow_PKID_at_BeginInit = this.CurrentRow[sortOrigin];
                    }
                    catch
                    {
                        currentRow_PKID_at_BeginInit = null;
                    }
                    this.BindingContext[dataview].SuspendBinding();
                }
            }
            finally
            {
                // Incremented in finally, so the depth matches the number of calls even when the
                // setup above throws, keeping EndInit's check aligned.
                initializing++;
            }
        }

        /// <summary>
        /// Moves to the error row recorded by the parent tab and reports whether it did so;
        /// parentTabBase must be set before this is called.
        /// </summary>
        public bool MoveToFirstErrorRow()
        {
            if (this.parentTabBase.io.firstErrorRow != null)
            {
                this.MoveToRow(this.parentTabBase.io.firstErrorRow);
                return true;
            }
            else
                return false;
        }

        public virtual void EndInit()
        {
            try
            {
                // Only the call that balances the outermost BeginInit restores binding and
                // position; inner calls only lower the depth in finally.
                if (initializing == 1)
                {
                    OnPosition_Changed_Run = true;
                    this.BindingContext[dataview].ResumeBinding();
                    // Mono's ResumeBinding leaves the bound controls as they were; Refresh shows the current row.
                    ((CurrencyManager)this.BindingContext[dataview]).Refresh();

                    //當「正在檢視的資料」的追踪ID, 在 BeginInit() ~ EndInit() 期間被自動異動後,自動找出追踪ID相對應的資料到指定的行  2005.07.19 以前的問題是: 當重新進入時,系統自動轉換成新單號,找不到原來的資料 2005.08.30 修改說明：目前的修改有一個不可避免的邏輯是：一定要當資料被存檔時，才有訂單編號，如果訂單本來就沒有訂單編號的話，就無法依據訂單編號來找到原來的資料。
                    try
                    {
                        if (currentRow_PKID_at_BeginInit != null)
                        {
                            // Set when the view is filtered to exactly the captured key, as Sort +
                            // " = " + key, so the filter can follow the key if it changed.
                            bool isDataViewFilterChanged = false;
                            if (this.DataView.RowFilter == (dataview.Sort + " = " + currentRow_PKID_at_BeginInit.ToString()))
                            {                                //將 RowFilter 暫存成 FALSE，繞過 RowFilter 同變數值會略過 ExecuteFilter() 的機制，才能馬上將 DataView 執行 RowFilter。
                                isDataViewFilterChanged = true;
                            }
                            //檢查原先的PKID是否已異動為新的號碼，如果是的話，則使用新的號碼  20050819
                            if (this.parentTabBase.io.insertedNewIDs.Contains(currentRow_PKID_at_BeginInit))
                            {
                                // insertedNewIDs maps a key held before saving to the key the row
                                // received afterwards. Example: a captured key 7 that maps to 12
                                // makes the filter and the move below use 12.
                                currentRow_PKID_at_BeginInit = this.parentTabBase.io.insertedNewIDs[currentRow_PKID_at_BeginInit];
                            }
                            if (isDataViewFilterChanged)
                            {
                                // Rewrites the single-row filter with the possibly new key, so the
                                // view still shows that row.
                                this.DataView.RowFilter = (dataview.Sort + " = " + currentRow_PKID_at_BeginInit.ToString());
                            }

                            // A recorded error row takes precedence. Otherwise the code tries the
                            // captured key, and only when both fail does it clear the position and
                            // refresh explicitly.
                            if (!MoveToFirstErrorRow() && !this.MoveToIDobj(currentRow_PKID_at_BeginInit))
                            {
                                BindingContext[dataview].Position = -1;//  <-小心 !此行必須加入,否則在button_Save按Console.Write有資料訊恿,視覺上按了保存也不會更新
                                this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());  //為了要讓介面也自動反映,所以要呼叫 Position_Changed 以便跑到其他畫面與自訂顯示的部份,這樣才會連動,且要放在完成sql檔後,以便刷新資料
                            }
                        }
                        else
                        {
                            // With no captured key, the same reset-and-refresh path runs as when
                            // the key is not found.
                            BindingContext[dataview].Position = -1;//  <-小心 !此行必須加入,否則在button_Save按Console.Write有資料訊恿,視覺上按了保存也不會更新
                            this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());  //為了要讓介面也自動反映,所以要呼叫 Position_Changed 以便跑到其他畫面與自訂顯示的部份,這樣才會連動,且要放在完成sql檔後,以便刷新資料
                        }
                    }
                    catch (Exception exc)
                    {
                        // Failures while restoring the position are logged, not rethrown, so the
                        // depth still goes down in finally.
                        Log.Instance.HandleException(exc);
                    }
                }
            }
            finally
            {
                initializing--;
            }
        }

        /// <summary>
        /// Commits pending edits from bound controls into the current row, and is skipped when
        /// there is no view or no current row; commands call it first so typed values are not lost.
        /// </summary>
        public virtual void FinishEditing()
        {
            if (dataview != null)
            {
                if (this.CurrentRow != null)
                {
                    this.BindingContext[dataview].EndCurrentEdit();
                }
            }
        }

        /// <summary>
        /// Treats pointName as a control name, which Position_Changed takes from RowError, and lets
        /// BubbleHelp adjust it. It then adds the first control found by a recursive search, and
        /// that control's centre, to BubbleHelp. If no control matches, indexing the empty result
        /// throws and nothing is added.
        /// </summary>
        public virtual void GetScreenCoordinateOf(string pointName, bool ignoreInvisible)
        {
            try
            {
                pointName = BubbleHelp.CheckControlNameinPointName(pointName, this, ignoreInvisible);
                BubbleHelp.AddPoint(MainForm.CenterOf(this.Controls.Find(pointName, true)[0]));
                BubbleHelp.AddObject(this.Controls.Find(pointName, true)[0]);
            }
            catch
            {
            }
        }

        //---------------------------------------------------------------------------------------
        #region PrintView 事件

        public virtual void PrintView(object sender, System.EventArgs e)
        {
        }

        #endregion
        //---------------------------------------------------------------------------------------

        #region New, Copy 事件
        protected System.Collections.Hashtable newDataRowInitValues = null;
        /// <summary>
        /// Stores column values for the next new row, which InitializeNewRow uses once, then runs
        /// the normal New.
        /// </summary>
        public virtual void New(object sender, System.EventArgs e, System.Collections.Hashtable NewDataRowInitValues)
        {
            newDataRowInitValues = NewDataRowInitValues;
            New(sender, e);
        }
        public virtual void New(object sender, System.EventArgs e)
        {
            // Saved so the finally block can restore the flag even when the steps below throw.
            bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
            try
            {
                this.FinishEditing();
                DataRow newrow = dataview.Table.NewRow();
                // The key column gets a constant plus the next number from DataPool's sequence; a
                // sequence value of 5 gives the key 2147473652. The row is later found by this
                // value.
                newrow[dataview.Sort] = 2147473647 + DataPool.Instance.CSeq_Bill_ID_Next();
                // Runs before the row is added, so the initial values are already set when the row
                // becomes visible.
                this.InitializeNewRow(newrow);
                // Adding the row and moving to it happen with the handler off; MoveToIDobj's own
                // refresh is suppressed too, because MoveToRow restores the false flag it saw. The
                // single refresh comes after the flag is restored.
                OnPosition_Changed_Run = false;
                dataview.Table.Rows.Add(newrow);
                this.MoveToIDobj(newrow[dataview.Sort]);
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                BubbleHelp.Show(this);
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
            }
            // Raised after the try block, so subscribers are notified even when creating the row
            // failed and was only logged.
            if (AfterNew != null)
                AfterNew.Invoke(sender, e);
        }

        protected virtual void InitializeNewRow(DataRow newRow)
        {
            // Assigns each stored value to the column named by its key, then drops the table, so
            // the values apply to one New call only.
            if (newDataRowInitValues != null)
            {
                foreach (object key in newDataRowInitValues.Keys)
                    newRow[key.ToString()] = newDataRowInitValues[key];
            }
            newDataRowInitValues = null;
        }

        /// <summary>
        /// Hook for subclasses to adjust a copied row before it is added; empty by default.
        /// </summary>
        protected virtual void InitializeCopyRow(DataRow copyRow)
        {
        }

        public virtual void Copy(object sender, System.EventArgs e)
        {
            bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
            try
            {
                // Without a current row Copy does nothing; unlike New, it raises no AfterNew
                // event.
                if (this.CurrentRow != null)
                {
                    this.FinishEditing();
                    DataRow newrow = dataview.Table.NewRow();
                    // ItemArray copies every column, including the key, which the next line
                    // replaces so the copy gets its own key.
                    newrow.ItemArray = this.CurrentRow.ItemArray;
                    newrow[dataview.Sort] = 2147473647 + DataPool.Instance.CSeq_Bill_ID_Next();
                    this.InitializeCopyRow(newrow);
                    OnPosition_Changed_Run = false;
                    dataview.Table.Rows.Add(newrow);
                    this.MoveToIDobj(newrow[dataview.Sort]);
                    OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                    this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                    BubbleHelp.Show(this);
                }
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
            }
        }
        #endregion

        #region Delete 事件

        /// <summary>
        /// 預設刪除指標所在的資料列
        /// 當要更動刪除資料列的行為時可overwrite此method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void Delete(object sender, System.EventArgs e)
        {
            bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
            try
            {
                // Without a current row nothing is removed, but AfterDelete below still fires.
                if (this.CurrentRow != null)
                {
                    this.FinishEditing();
                    OnPosition_Changed_Run = false;
                    // Removes the current item through the view; for a DataView this deletes the
                    // underlying DataRow, which stays in the table marked Deleted unless it was
                    // newly added.
                    BindingContext[dataview].RemoveAt(BindingContext[dataview].Position);
                    OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                    this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                    BubbleHelp.Show(this);
                }
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
            }
            // Like AfterNew, AfterDelete is raised after the try block, so it fires whether or not
            // a row was removed.
            if (AfterDelete != null)
                AfterDelete.Invoke(sender, e);
        }
        #endregion

        public virtual void Undo(object sender, System.EventArgs e)
        {
            // Bubble help is off during the restore, turned back on in finally, and shown once at
            // the end.
            bool bubbleEnabled_saved = BubbleHelp.Enabled;
            BubbleHelp.Enabled = false;
            try
            {
                //取消編輯
                this.FinishEditing();
                //取消表格本身已有的修改
                DataRow editrow = this.CurrentRow;
                // A row added since the last AcceptChanges was never saved: it is dropped.
                if (editrow != null && editrow.RowState == DataRowState.Added)
                    editrow.RejectChanges();
                else if (editrow != null)
                {
                    foreach (DataColumn dc in editrow.Table.Columns)
                    {
                        // Each column is set back to its Original version.
                        editrow[dc.ColumnName] = editrow[dc.ColumnName, DataRowVersion.Original];
                    }
                }
                // Mono's CurrencyManager pushes a changed row to the bound controls only while it is being edited; Refresh shows the restored values.
                ((CurrencyManager)this.BindingContext[dataview]).Refresh();
                // Refreshes the hooks and coloring for the restored values; it still does nothing
                // if OnPosition_Changed_Run is false.
                Position_Changed(this.BindingContext[dataview], new EventArgs());
            }
            finally
            {
                BubbleHelp.Enabled = bubbleEnabled_saved;
            }
            BubbleHelp.Show(this);
        }


        //---------------------------------------------------------------------------------------
        #region 資料集操作事件(移動檢視、調整)

        public void MoveFirst(object sender, System.EventArgs e)
        {
            // Every Move method uses the same order: commit edits, turn off the handler, change
            // Position, restore the flag, call Position_Changed once and show bubble help.
            // Exceptions are logged, and the flag is restored again in finally.
            bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
            try
            {
                this.FinishEditing();
                OnPosition_Changed_Run = false;
                BindingContext[dataview].Position = 0;
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                BubbleHelp.Show(this);
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
            }
        }

        public void MovePrev(object sender, System.EventArgs e)
        {
            bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
            try
            {
                this.FinishEditing();
                OnPosition_Changed_Run = false;
                // Steps back one row from the current position.
                BindingContext[dataview].Position--;
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                BubbleHelp.Show(this);
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
            }
        }

        public void MoveNext(object sender, System.EventArgs e)
        {
            bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
            try
            {
                this.FinishEditing();
                OnPosition_Changed_Run = false;
                // Steps forward one row from the current position.
                BindingContext[dataview].Position++;
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                BubbleHelp.Show(this);
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
            }
        }

        public void MoveLast(object sender, System.EventArgs e)
        {
            bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
            try
            {
                this.FinishEditing();
                OnPosition_Changed_Run = false;
                // Count - 1 is the last index; for an empty view it is -1.
                BindingContext[dataview].Position = BindingContext[dataview].Count - 1;
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                BubbleHelp.Show(this);
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
            }
        }

        /// <summary>
        /// Handles the PositionChanged event of the dataview
        /// 即當「正在檢視的資料」的位置自動異動後,由此事件啟動一連串的動作
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnPosition_Changed(object sender, System.EventArgs e)
        {
        }
        //---------------------------------------------------------------------------------------
        protected virtual void OnManualBinding_DataToControl(object sender, System.EventArgs e)
        {
        }

        protected virtual void ResetErrorColor(System.Windows.Forms.Control c)
        {
            c.ResetBackColor();
        }

        /// <summary>
        /// Runs the full refresh for the current row, in this order: subclass hook, error coloring,
        /// combo filtering, manual data-to-control hook, parent tab customization, then bubble
        /// help.
        /// </summary>
        public void Position_Changed(object sender, System.EventArgs e)
        {
            // Does nothing while a command or BeginInit has cleared the flag.
            if (OnPosition_Changed_Run)
            {
                try
                {
                    this.isbeingPosition_Changing = true;
                    OnPosition_Changed(sender, e);
                    if (errorControlColorEnabled)
                    {
                        // The control colored for the previous row gets its normal color back
                        // before the new row is checked.
                        if (lastErrorControl != null)
                        {
                            ResetErrorColor(lastErrorControl);
                            lastErrorControl = null;
                        }

                        // RowError is treated as the name of the offending control. The color is
                        // set only when exactly one control was found for it, and the shared point
                        // list is cleared before and after so the lookup does not leak into bubble
                        // help.
                        if (CurrentRow != null && CurrentRow.RowError != string.Empty)
                        {
                            BubbleHelp.BubblePointObjectsClear();
                            this.GetScreenCoordinateOf(CurrentRow.RowError, true);
                            if (BubbleHelp.bubblePointObjects.Count == 1 && BubbleHelp.bubblePointObjects[0] is System.Windows.Forms.Control)
                            {
                                lastErrorControl = (System.Windows.Forms.Control)BubbleHelp.bubblePointObjects[0];
                                lastErrorControl.BackColor = System.Drawing.Color.Red;
                            }
                            BubbleHelp.BubblePointObjectsClear();
                        }
                    }
                    // Runs before the manual binding hook, so combo lists are already narrowed
                    // when controls are filled.
                    FilterComboBoxes();
                    try
                    {
                        OnManualBinding_DataToControl_Run = true;
                        OnManualBinding_DataToControl(sender, e);
                    }
                    finally
                    {
                        OnManualBinding_DataToControl_Run = false;
                    }
                    // The parent tab customizes its controls last, after this view has shown the
                    // row.
                    if (this.parentTabBase != null)
                    {
                        this.parentTabBase.CustomizeControls();
                    }
                    BubbleHelp.Show(this);
                }
                catch (Exception exc)
                {
                    Log.Instance.HandleException(exc);
                }
                finally
                {
                    this.isbeingPosition_Changing = false;
                }
            }
        }

        /// <summary>
        /// Walks the control tree depth first and passes every control and descendant to the
        /// single-control overload.
        /// </summary>
        private void AddValueChanged(System.Windows.Forms.Control.ControlCollection cs)
        {
            foreach (System.Windows.Forms.Control c in cs)
            {
                this.AddValueChanged(c);
                AddValueChanged(c.Controls);
            }
        }

        /// <summary>
        /// Must run after the child controls exist, since only controls present now are subscribed;
        /// it also turns on coloring in Position_Changed.
        /// </summary>
        protected void EnableErrorControlColoring()
        {
            AddValueChanged(this.Controls);
            errorControlColorEnabled = true;
        }

        private void AddValueChanged(System.Windows.Forms.Control c)
        {
            // Matches the exact runtime type name, so subclasses of these controls are not
            // subscribed. Four kinds clear their error on Enter, the radio button on
            // CheckedChanged, and the two selectors on their own change events.
            switch (c.GetType().ToString())
            {
                case "Calmelix.Modules.Bill.Controls.CSBillItemList":
                    ((System.Windows.Forms.UserControl)c).Enter += new System.EventHandler(this.CSViewBase_ControlValueChanged);
                    break;
                case "System.Windows.Forms.TextBox":
                    ((System.Windows.Forms.TextBox)c).Enter += new System.EventHandler(this.CSViewBase_ControlValueChanged);
                    break;
                case "System.Windows.Forms.RadioButton":
                    ((RadioButton)c).CheckedChanged += new System.EventHandler(this.CSViewBase_ControlValueChanged);
                    break;
                case "Calmelix.Core.Controls.CSProjectSelector":
                    ((CSProjectSelector)c).SelectedProjectChanged += new System.EventHandler(this.CSViewBase_ControlValueChanged);
                    break;
                case "Calmelix.Core.Controls.CSTransactionDirectionSelector":
                    ((CSTransactionDirectionSelector)c).DirectionChanged += new System.EventHandler(this.CSViewBase_ControlValueChanged);
                    break;
                case "Calmelix.Core.Controls.CSDateTimePicker":
                    ((CSDateTimePicker)c).Enter += new System.EventHandler(this.CSViewBase_ControlValueChanged);
                    break;
                case "Calmelix.Core.Controls.CSComboBox":
                    ((CSComboBox)c).Enter += new System.EventHandler(this.CSViewBase_ControlValueChanged);
                    break;
            }
        }

        /// <summary>
        /// Clears an error once the user touches the control. If RowError contains the control's
        /// name, or the name of its Panel or GroupBox parent, the colors are reset and those names
        /// are removed from RowError. Example: with RowError "txtAmount", entering txtAmount leaves
        /// RowError empty.
        /// </summary>
        private void CSViewBase_ControlValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                Control changedControl = (Control)sender;
                Control changedControl_Outer = null;
                if (changedControl.Parent is Panel)
                {
                    changedControl_Outer = (Panel)changedControl.Parent;
                }
                if (changedControl.Parent is GroupBox)
                {
                    changedControl_Outer = (GroupBox)changedControl.Parent;
                }

                // Ignored while manual binding fills controls, while coloring is off, or when
                // there is no current row.
                if (!OnManualBinding_DataToControl_Run && errorControlColorEnabled && CurrentRow != null)
                {
                    if (CurrentRow.RowError.Contains(changedControl.Name) || (changedControl_Outer != null && CurrentRow.RowError.Contains(changedControl_Outer.Name)))
                    {
                        ResetErrorColor(changedControl);
                        if (changedControl_Outer != null && CurrentRow.RowError.Contains(changedControl_Outer.Name))
                            ResetErrorColor(changedControl_Outer);
                        CurrentRow.RowError = CurrentRow.RowError.Replace(((System.Windows.Forms.Control)sender).Name, string.Empty);
                        if (changedControl_Outer != null && CurrentRow.RowError.Contains(changedControl_Outer.Name))
                            CurrentRow.RowError = CurrentRow.RowError.Replace(changedControl_Outer.Name, string.Empty);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Hook for subclasses to narrow combo box lists for the current row; empty here.
        /// </summary>
        protected virtual void FilterComboBoxes()
        {
        }

        /// <summary>
        /// 詳細說明 MoveToRow(DataRow toRow) method
        /// EX: 主要是用於New, Copy...等需要將新資料列顯示在畫面上的情形
        /// 如此不僅可強迫重新bind, 重新呼叫Position_Changed()也可將自訂的顯示處理更新.
        /// </summary>
        /// <param name="toRow">toRow:目標資料列</param>
        public virtual void MoveToRow(System.Data.DataRow toRow)
        {
            // Does nothing when there is no view or target row; otherwise it finds the row's
            // position by key with the handler off, then refreshes once.
            if (dataview != null && toRow != null)
            {
                bool OnPosition_Changed_Run_Save = OnPosition_Changed_Run;
                try
                {
                    OnPosition_Changed_Run = false;
                    // The current values of a deleted row cannot be read, so its key comes from
                    // the Original version.
                    if (toRow.RowState == DataRowState.Deleted)
                    {
                        // Find searches the view's index; it locates a deleted row only if the
                        // view's RowStateFilter includes deleted rows.
                        int position = dataview.Find(toRow[dataview.Sort, DataRowVersion.Original]);
                        if (position != -1)
                        {
                            BindingContext[dataview].Position = position;
                        }
                    }
                    else
                    {
                        object id = null;
                        try
                        {
                            // If reading the key throws, id stays null and the position is left
                            // unchanged.
                            id = toRow[dataview.Sort];
                        }
                        catch
                        {
                        }
                        if (id != null)
                        {
                            int position = dataview.Find(id);
                            // When the key is not in the view, the position stays where it was,
                            // but Position_Changed still runs below.
                            if (position != -1)
                            {
                                BindingContext[dataview].Position = position;
                            }
                        }
                    }
                    // Restores the caller's flag before the explicit refresh; when a caller such
                    // as New had already turned it off, this refresh is skipped.
                    OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                    this.Position_Changed(this.BindingContext[dataview], new System.EventArgs());
                    BubbleHelp.Show(this);
                }
                catch (Exception exc)
                {
                    Log.Instance.HandleException(exc);
                }
                finally
                {
                    OnPosition_Changed_Run = OnPosition_Changed_Run_Save;
                }
            }
        }

        /// <summary>
        /// 詳細說明 MoveToIDobj() method
        /// 依ID找出dataview中的資料列並移到該列; ID為空時移到第一列
        /// </summary>
        /// <param name="billId">billId:依billID找出dataview中此billID所在的row位置,然後bind到此位置</param>
        public virtual bool MoveToIDobj(object billId)
        {
            bool result = false;
            if (billId != null && !(billId.Equals(DBNull.Value)) && dataview != null
                && dataview.Table != null)
            {
                // Builds a Select expression from the key's text, searches the whole table rather
                // than the view, and moves to the first match. Example: sort "BillID" and key 42
                // give "BillID = 42".
                System.Data.DataRow[] tempDR = dataview.Table.Select(dataview.Sort + " = " + billId.ToString());
                if (tempDR.Length >= 1)
                {
                    this.MoveToRow(tempDR[0]);
                    result = true;
                }
                // Shown even when no row matched; the result then stays false.
                BubbleHelp.Show(this);
            }
            else
            {
                // With no usable key, the first row is shown if the manager has any rows, and true
                // is returned; an empty manager gives false.
                if (this.BindingContext[dataview].Count != 0)
                {
                    this.MoveFirst(this, EventArgs.Empty);
                    result = true;
                }
            }

            // True when a row was selected, either by key or as the first row.
            return result;
        }
        #endregion
        //---------------------------------------------------------------------------------------

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Setting DataTable to null detaches Position_Changed from the manager before the
                // components are disposed.
                DataTable = null;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
        //---------------------------------------------------------------------------------------
    }
}
