/*
 * Manages invoices in a tab with three pages, "filter", "list" and "view". It owns an InvoiceIO
 * (io) whose dataset holds the "invoices" and "invoice items" tables, and it works through three
 * child controls: csFilter, csList4Filter and csView. Most user actions first call FinishEditing
 * so pending edits in those controls reach the data, then forward to the matching control. Loading
 * and saving put the current filter on the invoices table's ExtendedProperties, wrap the io call
 * in BeginInit/EndInit, and report through Log.Instance jobs. InitializeNewRow fills defaults from
 * per-employee settings, and the insertion-row handler uses it to create a bill and open it in the
 * view page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using DataRow = System.Data.DataRow;
using Xceed.Grid;

namespace Calmelix.Modules.Bill
{
    public partial class BillManagerBase : Calmelix.Core.TabBase
    {
        #region ekkor fut

        /// <summary>
        /// InitializeComponent must run before Constructor, because Constructor's caller chain
        /// expects the designer controls to exist. Any exception is logged only when
        /// MainForm.Instance exists; otherwise it is swallowed and the object is still created.
        /// </summary>
        public BillManagerBase()
        {
            try
            {
                //
                // The InitializeComponent() call is required for Windows Forms designer support.
                //
                InitializeComponent();
                Constructor();
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex); // could not assume anything
                }
            }
        }

        /// <summary>
        /// Creates the InvoiceIO and sets its flags. SaveMasterRow later reads autoRequery to
        /// decide whether to reload a row after saving. EndJob runs in the finally block whether or
        /// not the setup threw.
        /// </summary>
        public void Constructor()
        {
            try
            {
                io = new InvoiceIO();
                io.askSaveOlnyOnceWhenTabBaseClosing = true;
                io.autoRequery = true;
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex); // could not assume anything
                }
            }
            finally
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.EndJob();
                }
            }
        }

        /// <summary>
        /// Sets the sums to zero and fills the fixed defaults, then resolves the project, bank
        /// account and bill status from employee settings. For each setting, its string form picks
        /// the case: "NULL" stores DBNull, "PREVIOUS" copies the value from prevCurrentRow (or
        /// stores DBNull when prevCurrentRow is null), and any other value is used as the setting
        /// itself. ISSUE_DATE is set last, and for some statuses the deadline date is also set. For
        /// example, a project setting of "PREVIOUS" with prevCurrentRow null leaves both PROJECT_ID
        /// and COMPANY_ID as DBNull.
        /// </summary>
        public static void InitializeNewRow(DataRow newRow, DataRow prevCurrentRow)
        {
            newRow["NET_SUM"]               = 0;
            newRow["TAX_SUM"]               = 0;
            newRow["TAX_PERCENT"]           = 0;
            newRow["GROSS_SUM"]             = 0;
            newRow["CURRENCY"]              = Settings.Instance.DefaultCurrency;
            newRow["SPLIT_FLAG"]            = "SINGLE";
            newRow["RIGHT4BILL"]            = "BILL_READ_WRITE";

            object objProjectID     = DataPool.Instance.GetEmployeeSetting("INSERT_BILL_DEFAULT_PROJECT_ID");
            object objBankAccountID = DataPool.Instance.GetEmployeeSetting("INSERT_BILL_DEFAULT_BANK_ACCOUNT_ID");
            object objBillStatus    = DataPool.Instance.GetEmployeeSetting("INSERT_BILL_DEFAULT_BILL_STATUS");

            // PROJECT_ID and COMPANY_ID are always set together. COMPANY_ID is looked up from the
            // chosen project, so the two stay consistent.
            switch (objProjectID.ToString())
            {
                case "NULL":
                    {
                        newRow["PROJECT_ID"]     = System.DBNull.Value;
                        newRow["COMPANY_ID"]     = System.DBNull.Value;
                    } break;
                case "PREVIOUS":
                    {
                        if (prevCurrentRow != null)
                        {
                            newRow["PROJECT_ID"] = prevCurrentRow["PROJECT_ID"];
                            newRow["COMPANY_ID"] = DataPool.Instance.QueryProjectProperty(prevCurrentRow["PROJECT_ID"], "COMPANY_ID");
                        }
                        else // ha nem volt előző sor, akkor NULL-al töltjük fel
                        {
                            newRow["PROJECT_ID"] = System.DBNull.Value;
                            newRow["COMPANY_ID"] = System.DBNull.Value;
                        }
                    } break;
                default:
                    {
                        // A DBNull setting matches neither case label and falls through to
                        // default. This check stores DBNull explicitly instead of the setting
                        // object.
                        if (!objProjectID.Equals(System.DBNull.Value))
                        {
                            newRow["PROJECT_ID"] = objProjectID;
                            newRow["COMPANY_ID"] = DataPool.Instance.QueryProjectProperty(objProjectID, "COMPANY_ID");
                        }
                        else
                        {
                            newRow["PROJECT_ID"] = System.DBNull.Value;
                            newRow["COMPANY_ID"] = System.DBNull.Value;
                        }
                    } break;
            }

            switch (objBankAccountID.ToString())
            {
                case "NULL":
                    {
                        newRow["BANK_ACCOUNT_ID"]   = System.DBNull.Value;
                    } break;
                case "PREVIOUS":
                    {
                        if (prevCurrentRow != null)
                        {
                            newRow["BANK_ACCOUNT_ID"]   = prevCurrentRow["BANK_ACCOUNT_ID"];
                        }
                        else
                        {
                            newRow["BANK_ACCOUNT_ID"]   = System.DBNull.Value;
                        }
                    } break;
                default:
                    {
                        if (!objBankAccountID.Equals(System.DBNull.Value))
                        {
                            newRow["BANK_ACCOUNT_ID"]       = objBankAccountID;
                        }
                        else
                        {
                            newRow["BANK_ACCOUNT_ID"]       = System.DBNull.Value;
                        }
                    } break;
            }

            // Unlike the project and bank account switches, the default branch here copies the
            // setting without a DBNull check. A DBNull setting is still stored as DBNull.
            switch (objBillStatus.ToString())
            {
                case "NULL":
                    {
                        newRow["BILL_STATUS"]           = System.DBNull.Value;
                    } break;
                case "PREVIOUS":
                    {
                        if (prevCurrentRow != null)
                        {
                            newRow["BILL_STATUS"]       = prevCurrentRow["BILL_STATUS"];
                        }
                        else
                        {
                            newRow["BILL_STATUS"]       = System.DBNull.Value;
                        }
                    }
                    break;
                default:
                    {
                        newRow["BILL_STATUS"]   = objBillStatus;
                    } break;
            }

            // This switches on the status just written above, so it must come after the status
            // switch. ISSUE_DATE is always set to now. For "OK" and "SZLA",
            // ORIGINAL_PAY_DEADLINE_DATE is also set to now; any other status, including DBNull,
            // leaves it unset.
            switch (newRow["BILL_STATUS"].ToString())
            {
                case "OK":      // Elkészült bejövő
                case "SZLA":    // Bejövő számla
                    {
                        newRow["ISSUE_DATE"]                = System.DateTime.Now;
                        newRow["ORIGINAL_PAY_DEADLINE_DATE"]= System.DateTime.Now;
                    } break;
                default:
                    {
                        newRow["ISSUE_DATE"]    = System.DateTime.Now;
                    } break;
            }
        }
        #endregion

        #region Edit

        /// <summary>
        /// Uses DataTable.Rows.Count on the first table of io.dataset. That count includes rows
        /// marked Deleted that have not been accepted yet.
        /// </summary>
        public int BillsRowsCount
        {
            get { return io.dataset.Tables[0].Rows.Count; }
        }

        /// <summary>
        /// Prepares the tab for an outside dataset before base binding runs. It turns off requery
        /// on page switch, removes the filter page, and hides the filter combo and the favorites
        /// button. A binding exception is logged, not rethrown.
        /// </summary>
        override protected void BindToOuterDataset(DataSet datasetToUse, string tableName)
        {
            try
            {
                RequeryOnSelectedIndexChanged = false;  // mert SelectedIndexChanged-kor is lefutna az LoadDataSet elso sor hivás, mivel még nincs datasource, ezért aktuális sor változás miatt is le fut
                RemoveTab("filter");                    // Bill nem bind-olt egy filter-re
                ComboBoxFilter_Visible = false;
                buttonFavoriteList.Visible = false;

                base.BindToOuterDataset(datasetToUse, tableName);
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                Log.Instance.EndJob();
            }

            // hogy csak azon sorok mentése okozzon konfliktust, amelyeket aztán felül is szeretnénk írni
            io.dataSet_LastRequeried = System.DateTime.Now;
        }

        /// <summary>
        /// On the view page, the copy runs through InvokeMethod, framed by FlashNavBar(true/false).
        /// CustomizeControls then reapplies the currency-based enabling. Other pages use the base
        /// behaviour.
        /// </summary>
        public override void CopyEvent(object sender, EventArgs e)  // TabBase-ból hívódik
        {
            if (tabControl.SelectedTab.Name == "view")
            {
                FlashNavBar(true);
                InvokeMethod(Tabs(tabControl.SelectedTab.Name), TabBase.MethodType.Copy);
                CustomizeControls();
                FlashNavBar(false);
            }
            else
            {
                base.CopyEvent(sender, e);
            }
        }

        /// <summary>
        /// Same pattern as CopyEvent, but with MethodType.New. Only the view page bypasses the base
        /// handler.
        /// </summary>
        public override void NewEvent(object sender, EventArgs e)   // TabBase-ból hívódik
        {
            if (tabControl.SelectedTab.Name == "view")
            {
                FlashNavBar(true);
                InvokeMethod(Tabs(tabControl.SelectedTab.Name), TabBase.MethodType.New);
                CustomizeControls();
                FlashNavBar(false);
            }
            else
            {
                base.NewEvent(sender, e);
            }
        }

        /// <summary>
        /// Reloads the whole dataset and then reevaluates the controls. CustomizeControls depends
        /// on DataPool.Instance.CurrentCurrency, so it must run after the change.
        /// </summary>
        public virtual void CurrencyChanged(object sender, EventArgs e)
        {
            LoadDataSet(sender, e);
            CustomizeControls();
        }

        /// <summary>
        /// Commits pending edits before printing, so the printout reflects values still being
        /// typed.
        /// </summary>
        public void PrintView(object sender, EventArgs e)
        {
            FinishEditing();
            csView.PrintView(this, EventArgs.Empty);
        }

        #endregion

        #region Status Bar

        /// <summary>
        /// Each status-bar handler commits pending edits first, then forwards to csView only if it
        /// exists. New and the Move handlers pass on the original sender and args; Copy, Delete and
        /// Undo pass this and EventArgs.Empty.
        /// </summary>
        protected void NewBill(object sender, EventArgs e)
        {
            FinishEditing();
            if (csView != null)
            {
                csView.New(sender, e);
            }
        }

        protected void CopyBill(object sender, EventArgs e)
        {
            FinishEditing();
            if (csView != null)
            {
                csView.Copy(this, EventArgs.Empty);
            }
        }

        protected void DeleteBill(object sender, EventArgs e)
        {
            FinishEditing();
            if (csView != null)
            {
                csView.Delete(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Bubble help is turned off during the undo. The finally block restores its previous
        /// setting even if FinishEditing or Undo throws.
        /// </summary>
        protected void UndoBill(object sender, EventArgs e)
        {
            bool lastSetting    = BubbleHelp.Enabled;
            BubbleHelp.Enabled  = false;

            try
            {
                FinishEditing();
                if (csView != null)
                {
                    csView.Undo(this, EventArgs.Empty);
                }
            }
            finally
            {
                BubbleHelp.Enabled  = lastSetting;
            }
        }

        protected void MoveFirstBill(object sender, EventArgs e)
        {
            FinishEditing();
            if (csView != null)
            {
                csView.MoveFirst(sender, e);
            }
        }

        protected void MovePrevBill(object sender, EventArgs e)
        {
            FinishEditing();
            if (csView != null)
            {
                csView.MovePrev(sender, e);
            }
        }

        protected void MoveNextBill(object sender, EventArgs e)
        {
            FinishEditing();
            if (csView != null)
            {
                csView.MoveNext(sender, e);
            }
        }

        protected void MoveLastBill(object sender, EventArgs e)
        {
            FinishEditing();
            if (csView != null)
            {
                csView.MoveLast(sender, e);
            }
        }
        #endregion

        #region Nav Bar

        /// <summary>
        /// Chooses the target from the selected page's name. "list" prints the list control and
        /// "view" prints the single invoice. "filter" and any other page do nothing.
        /// </summary>
        public void Print(object sender, EventArgs e)
        {
            switch (tabControl.SelectedTab.Name)
            {
                case "filter":
                    {
                    }
                    break;
                case "list":
                    {
                        if (csList4Filter != null)
                        {
                            csList4Filter.Print();
                        }
                    }
                    break;
                case "view":
                    {
                        if (csView != null)
                        {
                            csView.PrintView(sender, e);
                        }
                    }
                    break;
                default:
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Always previews the list control, whatever page is selected.
        /// </summary>
        public void PrintPreview(object sender, EventArgs e)
        {
            if (csList4Filter != null)
            {
                csList4Filter.PrintPreview();
            }
        }

        protected void SetCurrencyDigits(object sender, EventArgs e)
        {
            if (csList4Filter != null)
            {
                csList4Filter.SetCurrencyDigits();
            }
        }


        /// <summary>
        /// Needs both the list control and a current filter, because the export is named after the
        /// filter's FilterName. If either is missing, nothing is exported.
        /// </summary>
        protected void ExportList(object sender, EventArgs e)
        {
            if (csList4Filter != null)
            {
                Filter filter = GetCurrentFilter();
                if (null != filter)
                {
                    csList4Filter.Export2Excel(filter.FilterName);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Moves the view to the clicked row and syncs the list's current row by BILL_ID before
        /// switching to the view page, so the page opens on that bill. Any failure is logged, and
        /// the selected page may then stay unchanged.
        /// </summary>
        protected virtual void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {   // ugyan ez a financialList_InsertionRowSelector_DoubleClick fvben is meghivodik
            try
            {
                csView.MoveToRow(e.DataRow);
                csList4Filter.MoveToIDobj(e.DataRow["BILL_ID"]);
                tabControl.SelectedTab=view;    
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        /// <summary>
        /// A null e.DataRow means the insertion row was clicked. A new invoices row is built with
        /// defaults and no previous row, so "PREVIOUS" settings give DBNull. It gets a BILL_ID, a
        /// direction taken from the grid's name, and is added to the table. It is then opened
        /// through financialList_RowSelector_DoubleClick with new args. A non-null row goes
        /// straight to that handler.
        /// </summary>
        protected virtual void financialList_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            try
            {
                FinishEditing();
                if (e.DataRow == null)
                {
                    DataRow newRow          = io.dataset.Tables["invoices"].NewRow();
                    InitializeNewRow(newRow, null);
                    // The new BILL_ID is this constant plus the next value from CSeq_Bill_ID_Next.
                    newRow["BILL_ID"]       = 2147473647 + DataPool.Instance.CSeq_Bill_ID_Next();

                    if (e.GridControl.Name == "gridControlOutgoing")
                    {
                        newRow["BILL_DIRECTION"]    = "OUTGOING";
                    }
                    else if (e.GridControl.Name == "gridControlIncoming")
                    {
                        newRow["BILL_DIRECTION"]    = "INCOMING";
                    }
                    else
                    {
                        // This throws before Rows.Add, so an unknown grid leaves no half-built row
                        // in the table. The exception is caught and logged below.
                        throw new InvalidOperationException("Unknown grid control: " + e.GridControl.Name);
                    }

                    io.dataset.Tables["invoices"].Rows.Add(newRow);

                    RowSelector_DoubleClickEventArgs res = new RowSelector_DoubleClickEventArgs(newRow, e.GridControl);

                    financialList_RowSelector_DoubleClick(sender, res);
                }
                else
                {
                    financialList_RowSelector_DoubleClick(sender, e);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                // The cursor is reset to Arrow on every path, including after a logged failure.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Both directional wrappers call the same handler. The direction comes from
        /// e.GridControl.Name, not from which wrapper was raised.
        /// </summary>
        protected virtual void financialList_InsertionRowSelector_Incoming_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            financialList_InsertionRowSelector_DoubleClick(sender, e);
        }

        protected virtual void financialList_InsertionRowSelector_Outgoing_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            financialList_InsertionRowSelector_DoubleClick(sender, e);
        }
        #endregion

        #region CsControl
        /// <summary>
        /// Runs the base commit first, then commits edits in the filter, list and view controls,
        /// skipping any that are null. Most actions in this class call this before touching data.
        /// </summary>
        protected override void FinishEditing()
        {
            base.FinishEditing();
            if (csFilter != null)
            {
                csFilter.FinishEditing();
            }
            if (csList4Filter != null)
            {
                csList4Filter.FinishEditing();
            }
            if (csView != null)
            {
                csView.FinishEditing();
            }
        }
        /// <summary>
        /// Puts the view and then the list into init mode. Callers pair this with EndInit in a
        /// finally block so init mode always ends.
        /// </summary>
        protected override void BeginInit()
        {
            if (csView != null)
            {
                csView.BeginInit();
            }
            if (csList4Filter != null)
            {
                csList4Filter.BeginInit();
            }
        }
        /// <summary>
        /// Ends init mode in the same order BeginInit started it: view first, then list.
        /// </summary>
        protected override void EndInit()
        {
            if (csView != null)
            {
                csView.EndInit();
            }
            if (csList4Filter != null)
            {
                csList4Filter.EndInit();
            }
        }

        /// <summary>
        /// New and Copy on the view page are enabled only when CurrentCurrency equals "Saját"; any
        /// other currency disables them. base.CustomizeControls runs after these settings.
        /// </summary>
        public override void CustomizeControls()
        {
            if (DataPool.Instance.CurrentCurrency == "Saját")
            {
                EnableControl("view", MethodType.New);
                EnableControl("view", MethodType.Copy);
            }
            else
            {
                DisableControl("view", MethodType.New);
                DisableControl("view", MethodType.Copy);
            }

            base.CustomizeControls();
        }
        #endregion

        #region Add Delete Copy Requery

        /// <summary>
        /// Saves first when saveOnClosing is set. TabBaseClosingCancel is checked only after that
        /// save. Temporary bill filters are removed only when closing was not cancelled. The method
        /// always returns true.
        /// </summary>
        protected override bool OnTabBaseClosing()
        {
            if (saveOnClosing)
            {
                SaveDataSet(this, new System.EventArgs());
            }

            if (!this.TabBaseClosingCancel)
            {
                DataPool.Instance.RemoveTemporaryFilters("FINANCIAL_BILL_FILTER");
            }

            return true;
        }
        /// <summary>
        /// Requeries the selected page only when RequeryOnLoad is set. Controls are customized
        /// every time, and the method always returns true.
        /// </summary>
        protected override bool OnTabBaseLoad()
        {
            if (this.RequeryOnLoad)
            {
                InvokeMethod(Tabs(tabControl.SelectedTab.Name), TabBase.MethodType.Requery);
            }

            CustomizeControls();

            return true;
        }

        /// <summary>
        /// After the base handling, entering the view page moves the view to the list's
        /// LastCurrentRow, if all the parts exist. The toolbar tooltips are then set per page. The
        /// list page sets no New or Copy tooltip, so those keep their previous text.
        /// </summary>
        protected override void OnSelectedIndexChanged()
        {
            base.OnSelectedIndexChanged();

            if (tabControl.SelectedTab != null)
            {
                if ((tabControl.SelectedTab.Name == "view") && (csList4Filter != null) && (csList4Filter.LastCurrentRow != null) && (csView != null))
                {
                    csView.MoveToRow(csList4Filter.LastCurrentRow);
                }

                switch (tabControl.SelectedTab.Name)
                {
                    case "filter":
                        {
                            toolSave.ToolTipText    = Log.Instance.GetClientMessage("Save Current Invoice Filter");
                            toolRequery.ToolTipText = Log.Instance.GetClientMessage("Show Text Description of Current Filter");
                            toolNew.ToolTipText     = Log.Instance.GetClientMessage("Create New Invoice Filter");
                            toolCopy.ToolTipText    = Log.Instance.GetClientMessage("Copy Current Invoice Filter");
                            toolDelete.ToolTipText  = Log.Instance.GetClientMessage("Delete Current Invoice Filter");
                        }
                        break;
                    case "list":
                        {
                            toolSave.ToolTipText    = Log.Instance.GetClientMessage("Save Invoices");
                            toolRequery.ToolTipText = Log.Instance.GetClientMessage("Reload Invoices, Discard Unsaved Changes");
                            toolDelete.ToolTipText  = Log.Instance.GetClientMessage("Delete Selected Invoices");
                        }
                        break;
                    case "view":
                        {
                            toolSave.ToolTipText    = Log.Instance.GetClientMessage("Save Invoices");
                            toolRequery.ToolTipText = Log.Instance.GetClientMessage("Reload Invoices, Discard Unsaved Changes");
                            toolNew.ToolTipText     = Log.Instance.GetClientMessage("Create New Invoice");
                            toolCopy.ToolTipText    = Log.Instance.GetClientMessage("Copy Invoice");
                            toolDelete.ToolTipText  = Log.Instance.GetClientMessage("Delete Invoice");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A null saveRow falls back to csView.CurrentRow; if it is still null, nothing is saved.
        /// After a successful save with autoRequery on, the row is reloaded only if at least one
        /// row changed and the tab is not in an uncancelled close. For example, inserted 0, updated
        /// 1 and deleted 0 sum to 1, which triggers LoadMasterRow. Exceptions are logged only.
        /// </summary>
        public override void SaveMasterRow(DataRow saveRow)
        {
            try
            {
                FinishEditing();

                if (saveRow == null && csView != null)
                {
                    saveRow = csView.CurrentRow;
                }
                if (saveRow != null)
                {
                    // EndInit runs in a finally here, so an exception while saving still ends
                    // init mode. The outer catch only logs it.
                    BeginInit();
                    try
                    {
                        io.SaveCurrentRecord(saveRow, "BILL_ID");        // nem lett bezárva a tabbase
                    }
                    finally
                    {
                        EndInit();
                    }

                    if (io.autoRequery && io.saveSuccess)
                    {
                        // hogy ne rakja el a táblákat (végül is bezárás közben vagyunk), hanem simán csak eldobálja
                        if (!this.TabBaseClosing || this.TabBaseClosingCancel)
                        {
                            if (io.inserted + io.updated + io.deleted > 0)
                            {
                                LoadMasterRow(saveRow);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        /// <summary>
        /// A null loadRow falls back to csView.CurrentRow. The current filter is stamped on the
        /// invoices table, and the record is reloaded by BILL_ID inside BeginInit/EndInit. Bubble
        /// help is then shown. The job ends in finally even on failure.
        /// </summary>
        public override void LoadMasterRow(DataRow loadRow)
        {
            try
            {
                if (loadRow == null && csView != null)
                {
                    loadRow = csView.CurrentRow;
                }

                Log.Instance.BeginJob("Bill-00029612");

                // ExtendedProperties is a Hashtable-based collection whose Add throws on an
                // existing key. Removing the key first lets the stamp be replaced on every load.
                io.dataset.Tables["invoices"].ExtendedProperties.Remove("FILTER");
                io.dataset.Tables["invoices"].ExtendedProperties.Add("FILTER", GetCurrentFilter());

                FinishEditing();
                BeginInit();
                try
                {
                    io.LoadCurrentRecord(loadRow, "BILL_ID");
                }
                finally
                {
                    EndInit();
                }
                BubbleHelp.Show(this);
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }

        /// <summary>
        /// Reloads all invoices for the current filter. Unsaved changes are checked first: the
        /// items table is checked, and the invoices table only when the items have no changes. So
        /// at most one prompt appears. If the user answers Abort, the load is cancelled. Otherwise
        /// the filter is stamped, both tables are cleared, and io reloads inside BeginInit/EndInit.
        /// </summary>
        public override void LoadDataSet(object sender, EventArgs e)
        {
            try
            {
                Log.Instance.BeginJob("Bill-00029612");

                // nem lehetett mindíg lehetet változtatni a szűrőt!!! (csak módosítottuk a sor!!)
                string errorMessageSpecificPart;

                if (DataLayer.IsDataTableChanged(io.dataset.Tables["invoice items"], out errorMessageSpecificPart))
                {
                    if (Log.Instance.NotifyUser(Log.Instance.GetClientMessage("Core-00057649") + errorMessageSpecificPart, "Core-00057804", "Core-00057812") == DialogResult.Abort)
                    {
                        Log.Instance.NotifyUser("Core-00057882"); // change filter canceled
                        // This return sits inside the try, so the outer finally still calls
                        // EndJob.
                        return;
                    }
                }
                else
                {
                    if (DataLayer.IsDataTableChanged(io.dataset.Tables["invoices"], out errorMessageSpecificPart))
                    {
                        if (Log.Instance.NotifyUser(Log.Instance.GetClientMessage("Core-00057649") + errorMessageSpecificPart, "Core-00057804", "Core-00057812") == DialogResult.Abort)
                        {
                            Log.Instance.NotifyUser("Core-00057882"); // change filter canceled
                            return;
                        }
                    }
                }
                io.dataset.Tables["invoices"].ExtendedProperties.Remove("FILTER");
                io.dataset.Tables["invoices"].ExtendedProperties.Add("FILTER", GetCurrentFilter());

                FinishEditing();
                BeginInit();
                try
                {
                    // Both tables are cleared before io.LoadDataSet, so changes the user chose to
                    // drop are discarded rather than merged with the fresh rows.
                    io.dataset.Tables["invoices"].Clear();
                    io.dataset.Tables["invoice items"].Clear();
                    io.LoadDataSet(sender, e);
                }
                finally
                {
                    EndInit();
                }
                BubbleHelp.Show(this);
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }

        #endregion
    }
}
