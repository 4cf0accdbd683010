/*
 * Shows a two-tab dashboard of charts: one tab holds a chart for each bank account flagged for the
 * dashboard, the other a chart for each saved filter flagged for it. InitBankAccountCharts and
 * InitFilterCharts build the charts from database rows, and each runs only while its init flag is
 * set. RequeryDataSet draws the charts, but only for the selected tab, and leaves the other tab's
 * requery flag pending until that tab is shown. The selector dialogs and a filter chart's X button
 * set the init flags, so the next requery rebuilds the layout. Clicking a data point copies the
 * chart's filter, narrows it to the clicked dates and opens it in a bill or journal manager.
 */
using System;
using System.Windows.Forms;
using Calmelix.Core;
using System.Data;
using System.Drawing;
using System.Collections;
using Calmelix.Core.Controls;
using Calmelix.Modules.Bill.Forms;


namespace Calmelix.Modules.Bill
{
    /// <summary>
    /// Summary description for BillDashboard.
    /// </summary>
    public class BillDashboard : TabBase
    {
        /// <summary>
        /// Set when a tab's charts exist but have not been drawn since they were built or since a
        /// forced requery; RequeryDataSet clears a flag only after it redraws that tab.
        /// </summary>
        bool requeryBankAccountChartsNeeded;
        bool requeryFilterChartsNeeded;  
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelRightII;
        private System.Windows.Forms.Panel panelLeftII;
        private System.Windows.Forms.Panel panelRightIII;
        private System.Windows.Forms.Panel panelLeftIII;
        private System.Windows.Forms.LinkLabel linkLabelAddBankAccountChartL2;
        private System.Windows.Forms.LinkLabel linkLabelAddBankAccountChartL1;
        private System.Windows.Forms.LinkLabel linkLabelAddBankAccountChartR2;
        private System.Windows.Forms.LinkLabel linkLabelAddBankAccountChartR1;
        private System.Windows.Forms.LinkLabel linkLabelSelectedFiltersR2;
        private System.Windows.Forms.LinkLabel linkLabelSelectedFiltersR1;
        private System.Windows.Forms.LinkLabel linkLabelSelectedFiltersL2;
        private System.Windows.Forms.LinkLabel linkLabelSelectedFiltersL1;
        /// <summary>
        /// Charts currently on each tab, in the order their rows were read; RequeryDataSet walks
        /// these lists to redraw and clears neither list.
        /// </summary>
        ArrayList chartListBAs = new ArrayList();
        ArrayList chartListFilters = new ArrayList();
        /// <summary>
        /// Start true so the first OnTabBaseLoad or requery builds both tabs; later they are set
        /// again only by the selectors and by closing a filter chart.
        /// </summary>
        bool initBankAccountChartsNeeded = true;
        bool initFilterChartsNeeded = true;


        
        #region Costructor
        /// <summary>
        /// Registers the same handlers on the "filter" (bank account) and "list" (filter) tabs:
        /// Requery reloads the charts and New opens the selector for the current tab.
        /// </summary>
        public BillDashboard()
        {
            try
            {
                InitializeComponent();
                // After this removal the tabs in use are "filter" at index 0 and "list" at index
                // 1, which is what the SelectedIndex checks elsewhere rely on.
                this.RemoveTab("view");
                

                AddMethod(Tabs("filter"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                AddMethod(Tabs("filter"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                AddMethod(Tabs("filter"), new EventHandler(this.StartDashboardSelector), MethodType.New);
                
                AddMethod(Tabs("list"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                AddMethod(Tabs("list"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                AddMethod(Tabs("list"), new EventHandler(this.StartDashboardSelector), MethodType.New);

                AddMethod(Tabs("view"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                AddMethod(Tabs("view"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                
                ComboBoxFilter_Visible = false;
                CustomizeControls();

                SetClientUIProperties("BillDashboard", false);
				comboboxCurrencies.Text = Log.Instance.GetClientMessage("Currency");
				DataPool.Instance.SaveFilters(string.Empty, true);


            }
            catch (Exception exc)
            {
                // Without a MainForm instance, exceptions from construction are swallowed and
                // never logged.
                if (MainForm.Instance != null)
                    Log.Instance.HandleException(exc);
            }
        }

        /// <summary>
        /// Chooses the selector from the selected tab index: 0 is the bank account tab and 1 is the
        /// filter tab. Any other index does nothing.
        /// </summary>
        private void StartDashboardSelector(object sender, EventArgs e)
        {
            try
            {
                DashboardSelector selector = null;
                switch (tabControl.SelectedIndex)
                {
                    case 1:
                        try
                        {
                            // If the form cannot be created, the method returns quietly, without
                            // the dialog and without rebuilding charts.
                            selector = (FilterDashboardSelector)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.Forms.FilterDashboardSelector", "Calmelix.Modules.Bill", false, true);
                        }
                        catch
                        {
                            return;
                        }
                        ShowDialog(selector, true);
                        // After the dialog closes, the filter charts are always rebuilt, whatever
                        // the user did in it, because LoadDataSet forces a requery and the init
                        // flag is now set.
                        this.initFilterChartsNeeded = true;
                        this.LoadDataSet(this, EventArgs.Empty);
                        break;
                    case 0:
                        try
                        {
                            selector = (BankAccountDashboardSelector)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.Forms.BankAccountDashboardSelector", "Calmelix.Modules.Bill", false, true);
                        }
                        catch
                        {
                            return;
                        }
                        ShowDialog(selector, true);
                        this.initBankAccountChartsNeeded = true;
                        this.LoadDataSet(this, EventArgs.Empty);
                        break;
                }

                    
               
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
        }

        /// <summary>
        /// Builds an empty chart of the kind given by name ("BankAccount", or a filter chart for
        /// any other value) and wires all its events to this dashboard. The caller fills in what
        /// the chart shows.
        /// </summary>
        private CSChart GetNewChartObject(string name, int n)
        {
            CSChart chart;
            switch (name)
            {
                case "BankAccount":
                    chart = new CSBankAccountSystemChart();
                    break;
                default:
                    chart = new CSFilterSystemChart();
                    break;
            }

            chart.Dock = System.Windows.Forms.DockStyle.Top;
            chart.HasFooter = false;
            chart.HasLegend = false;
            // Offsets the chart 300 pixels per priority step, e.g. n = 3 gives y = 900, although
            // Dock Top makes the containing panel place it in its stack.
            chart.Location = new System.Drawing.Point(0, 300 * n);
            // The name joins the kind and priority, e.g. "chartFilter4", so two rows with the same
            // priority give charts with the same name.
            chart.Name = "chart" + name + n.ToString();
            chart.Size = new System.Drawing.Size(375, 300);
            chart.TabIndex = 0;
            chart.Title = "";
            chart.IntervallClicked += new CSChart.IntervallClickedEventHandler(this.chartN_IntervallClicked);
            chart.DateChanged += new CSChart.DateChangedEventHandler(this.chartN_DateChanged);
            chart.AmountChanged += new CSChart.AmountChangedEventHandler(this.chartN_AmountChanged);
            chart.DrillDown += new CSChart.DrillDownEventHandler(this.chartN_DrillDown);
            chart.XClicked += new CSChart.ChartClickedEventHandler(this.chartN_XClicked);
            chart.IntervalChanged += new CSIntervalSelector.IntervalChangedEventHandler(this.chartN_IntervalChanged);
            return chart;
        }

        /// <summary>
        /// Only filter charts react. The chart is hidden and its filter's dashboard flag is saved
        /// as off at once, but the other charts stay where they are until the next requery rebuilds
        /// the tab.
        /// </summary>
        private void chartN_XClicked(CSChart sender)
        {
            if (sender.SystemChartType.ToString() == "Filter Rolled+Changes")
            {
                Filter filter = DataPool.Instance.GetFilter(Convert.ToInt32(sender.SystemChartparam1));
                if (filter != null)
                {
                    filter.IsOnDashboard = false;
                    DataLayer.Instance.SaveFilterOnDashboard(filter.FilterId, filter.IsOnDashboard);
                    sender.Visible = false;
                    this.initFilterChartsNeeded = true;
                }
            }
        }

        /// <summary>
        /// Opens the records behind a clicked data point. Only a "Point" hit on a bank account
        /// chart or a filter chart yields a filter, so any other click does nothing.
        /// </summary>
        private void chartN_DrillDown(CSChart sender, CSChart.DrillDownEventArgs e)
        {
            try
            {
                Filter filter = null;

                // For a bank account chart, the filter comes from the chart's series table, and
                // the series priority there is one-based. A click on series 0 looks up priority
                // "1".
                if (sender.SystemChartType.ToString() == "BankAccount Rolled+Changes" && e.ChartFXHitType == "Point")
                {
                    string chartID = sender.ChartID;
                    string serie = (e.Series+1).ToString();
                    Command.CommandText = "select filter_id from V_CHARTS_SERIES_SERIESDATA where chart_id = :chartId and priority = :priority";
                    Command.Parameters.Clear();
                    IDbDataParameter chartParam = Command.CreateParameter();
                    chartParam.ParameterName = "chartId";
                    chartParam.Value = chartID;
                    Command.Parameters.Add(chartParam);
                    IDbDataParameter priorityParam = Command.CreateParameter();
                    priorityParam.ParameterName = "priority";
                    priorityParam.Value = serie;
                    Command.Parameters.Add(priorityParam);
                    string filterID;
                    try
                    {
                        // ExecuteScalar returns null when no row matches, so ToString then throws
                        // and the catch below logs it. The parameters are cleared either way, so
                        // later users of the shared Command start empty.
                        filterID = Command.ExecuteScalar().ToString();
                    }
                    finally
                    {
                        Command.Parameters.Clear();
                    }
                    // As for filter charts, the drilldown works on a copy with an id of its own, so
                    // the next click's filter does not hide behind this one in DataPool.
                    Filter f = Filter.Get(filterID, false);
                    filter = Filter.Copy(f, true);
                    filter.FilterName = f.FilterName + " drilldown:" + e.DateTypeName;
                }
                if (sender.SystemChartType.ToString() == "Filter Rolled+Changes" && e.ChartFXHitType == "Point")
                {
                    // A filter chart keeps its filter id in SystemChartparam1, which is converted
                    // to an int to look the filter up in DataPool.
                    Filter f = DataPool.Instance.GetFilter(Convert.ToInt32(sender.SystemChartparam1));
                    filter = Filter.Copy(f, true);
                    filter.FilterName = f.FilterName + " drilldown:" + e.DateTypeName;
                }

                if (filter != null)
                {
                    // Series 0 is the open-ended bucket before the first interval, so it gets only
                    // an upper bound of XDate2. XDate2 equal to DateTime.MinValue stands for
                    // records with no date at all and becomes a "#NULL" condition.
                    if (e.Series == 0)
                    {
                        if (e.XDate2.Equals(DateTime.MinValue))
                        {
                            filter.SetRangeCondition(e.DateType, "#NULL", "#NULL", "N");
                            filter.FilterName += " is missing";
                        }
                        else
                        {
                            filter.SetRangeCondition(e.DateType, string.Empty, e.XDate2, "N");
                            filter.FilterName = filter.FilterName + " smaller then " + e.XDate2.ToShortDateString();
                        }
                    }
                    else
                        if (e.XDate1 == e.XDate2)
                        {
                            if (e.XDate2.Equals(DateTime.MinValue))
                            {
                                filter.SetRangeCondition(e.DateType, "#NULL", "#NULL", "N");
                                filter.FilterName += " is missing";
                            }
                            else
                            {
                                filter.SetRangeCondition(e.DateType, e.XDate1, e.XDate2, "N");
                                filter.FilterName = filter.FilterName + " equals to " + e.XDate1.ToShortDateString();
                            }
                        }
                        else
                        {
                            // Otherwise the range runs from XDate1 to XDate2. The label repeats
                            // both dates in short-date form.
                            filter.SetRangeCondition(e.DateType, e.XDate1, e.XDate2, "N");
                            filter.FilterName = filter.FilterName + " between " + e.XDate1.ToShortDateString() + " - " + e.XDate2.ToShortDateString();
                        }

                    // The copy is marked temporary and favourite and is made the current filter of
                    // its type, so the manager that opens next selects it when it refreshes its
                    // filters.
                    filter.IsFavorite = true;
                    filter.Temporary = true;
                    filter.MatchLabels();
                    Settings.Instance.SetCurrentFilterID(filter.FilterType, filter.FilterId);

                    // The filter type picks the target. Bill filters go to BillManager when the
                    // advanced invoice module is on and to BillList2 otherwise. Account filters go
                    // to the journal manager. Any other type sets the current filter but opens
                    // nothing.
                    if (filter.FilterType == "FINANCIAL_BILL_FILTER")
                    {
                        if (Settings.Instance.moduleInvoiceAdvanced)
                        {
                            BillManager bm = (BillManager)MainForm.Instance.StartBillManager();
                            bm.RefreshFilters();
                            bm.SelectTab("list");
                            bm.Maximalize();
                            // Only this branch sets DataSet_LastRequeried to a fixed early date
                            // before calling RequeryEvent.
                            bm.DataSet_LastRequeried = new DateTime(2000,1,1);
                            bm.RequeryEvent(this, EventArgs.Empty);
                        }
                        else
                        {
                            BillList2 bl = (BillList2)MainForm.Instance.StartBillList();
                            bl.RefreshFilters();
                            bl.SelectTab("list");
                            bl.Maximalize();
                            bl.RequeryEvent(this, EventArgs.Empty);
                        }
                    }
                    else if (filter.FilterType == "ACCOUNT_FILTER")
                    {
                            JournalManager jm = (JournalManager)MainForm.Instance.StartTransationManager();
                            jm.RefreshFilters();
                            jm.SelectTab("list");
                            jm.Maximalize();
                            jm.RequeryEvent(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception exc)
            { Log.Instance.HandleException(exc); }
        }

        /// <summary>
        /// This handler and the date and interval handlers below redraw only the chart that raised
        /// the event, not the whole tab.
        /// </summary>
        private void chartN_AmountChanged(CSChart chartN, string amount)
        {
            chartN.DisplaySystemChart();
        }

        private void chartN_DateChanged(CSChart chartN, string date)
        {
            chartN.DisplaySystemChart();
        }

        private void chartN_IntervallClicked(CSChart chartN, string intervall)
        {
            chartN.DisplaySystemChart();
        }

        private void chartN_IntervalChanged(object sender, CSIntervalSelector.IntervalChangedEventArgs e)
        {
            ((CSChart)sender).DisplaySystemChart();
        }

        #endregion

        #region Init_Methods

        /// <summary>
        /// Rebuilds the filter tab from the filters flagged for the dashboard when
        /// initFilterChartsNeeded is set. It builds charts but does not draw them. It only sets
        /// requeryFilterChartsNeeded so that RequeryDataSet draws them.
        /// </summary>
        private void InitFilterCharts()
        {
            if (this.initFilterChartsNeeded)
            {
                // Clearing the panels also takes the "add" link labels out. They are shown again
                // here and added back after the loop, so they end up after the charts in each
                // panel.
                this.panelLeftII.Controls.Clear();
                this.linkLabelSelectedFiltersL1.Visible = true;
                this.linkLabelSelectedFiltersL2.Visible = true;
                this.panelRightII.Controls.Clear();
                this.linkLabelSelectedFiltersR1.Visible = true;
                this.linkLabelSelectedFiltersR2.Visible = true;
                this.chartListFilters.Clear();

                // Tables.Remove throws when no such table is loaded yet, as on the first build, so
                // the error is ignored and Fill then starts from an empty table.
                try { io.dataset.Tables.Remove("V_SEC_FILTERS_ONDASHBOARD"); }
                catch { }
                DataLayer.Instance.DataAdapter.SelectCommand.CommandText = "select filter_id, priority, Y_AXIS_OPTION, X_AXIS_OPTION from V_SEC_FILTERS_EXTENDEDPROPS where IS_ONDASHBOARD = 'Y' and filter_type in ('ACCOUNT_FILTER','FINANCIAL_BILL_FILTER','ITEM_FILTER','NATURAL_BILL_FILTER') order by priority desc nulls first";
                DataLayer.Instance.DataAdapter.Fill(io.dataset, "V_SEC_FILTERS_ONDASHBOARD");
                int priority = 0;
                foreach (System.Data.DataRow row in io.dataset.Tables["V_SEC_FILTERS_ONDASHBOARD"].Rows)
                {
                    // A null PRIORITY cannot be converted, so the row gets the previous value plus
                    // one instead. Descending order puts nulls first, so two null rows become 1
                    // and 2, followed by the stored priorities such as 5 and 4.
                    try{priority = Convert.ToInt32(row["PRIORITY"]);}
                    catch{priority++;}

                    CSFilterSystemChart chartN = (CSFilterSystemChart)GetNewChartObject("Filter", priority);
                    chartN.SelectedFilterID = row["FILTER_ID"].ToString();
                    chartN.SelectedYAxisOption = row["Y_AXIS_OPTION"].ToString();
                    chartN.SelectedXAxisOption = row["X_AXIS_OPTION"].ToString();
                    Filter f = DataPool.Instance.GetFilter(Convert.ToInt32(row["FILTER_ID"]));
                    // The X-axis option names the filter condition whose bounds give the chart's
                    // date range. A filter with no such condition keeps the defaults below.
                    FilterCondition fc = f.GetCondition(chartN.SelectedXAxisOption);
                    // The default range runs from ten years back to two years ahead of now.
                    chartN.LowDateInterval = DateTime.Now.AddYears(-10);
                    chartN.HighDateInterval = DateTime.Now.AddYears(2);
                    try
                    {
                        if (fc != null)
                        {
                            if (fc.LValue != String.Empty)
                            {
                                try
                                {
                                    // A bound is parsed with the database culture first. If that
                                    // fails, the database's own date translation is tried, which
                                    // can handle text such as relative dates. If both fail, the
                                    // outer catch keeps whatever values are already set.
                                    chartN.LowDateInterval = DateTime.Parse(fc.LValue, DataPool.Instance.CalmelixDBCulture);
                                }
                                catch
                                {
                                    chartN.LowDateInterval = (DateTime)DataLayer.Instance.F_TRANSLATE_DATE_STRING(fc.LValue, null);
                                }
                            }

                            if (fc.HValue != String.Empty)
                            {
                                try
                                {
                                    chartN.HighDateInterval = DateTime.Parse(fc.HValue, DataPool.Instance.CalmelixDBCulture);
                                }
                                catch
                                {
                                    chartN.HighDateInterval = (DateTime)DataLayer.Instance.F_TRANSLATE_DATE_STRING(fc.HValue, null);
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    // Odd priorities go to the left column and even ones to the right. In the
                    // example above, priorities 1 and 5 land left and 2 and 4 land right.
                    if (priority % 2 == 1)
                    {
                        this.panelLeftII.Controls.Add(chartN);
                        // The first chart in a column hides link label 1 and the second hides link
                        // label 2. With no charts both links show, and with two or more none do.
                        if(this.linkLabelSelectedFiltersL1.Visible)
                            this.linkLabelSelectedFiltersL1.Visible = false;
                        else
                            this.linkLabelSelectedFiltersL2.Visible = false;

                    }
                    else
                    {
                        this.panelRightII.Controls.Add(chartN);
                        if (this.linkLabelSelectedFiltersR1.Visible)
                            this.linkLabelSelectedFiltersR1.Visible = false;
                        else
                            this.linkLabelSelectedFiltersR2.Visible = false;

                    }
                    // Hover handling is attached to the chart and to its child controls, so the
                    // pointer over any part of the chart is caught.
                    AddOnHover(chartN);
                    AddOnHover(chartN.Controls);
                    this.chartListFilters.Add(chartN);
                }
                this.initFilterChartsNeeded = false;
                this.requeryFilterChartsNeeded = true;

                this.panelLeftII.Controls.Add(linkLabelSelectedFiltersL1);
                this.panelLeftII.Controls.Add(linkLabelSelectedFiltersL2);
                this.panelRightII.Controls.Add(linkLabelSelectedFiltersR1);
                this.panelRightII.Controls.Add(linkLabelSelectedFiltersR2);

                
            }
        }

        /// <summary>
        /// Works like InitFilterCharts for the bank account tab, reading BANK_ACCOUNT_ID and
        /// DPRIORITY. It suspends layout while the panels are emptied and refilled, and resumes it
        /// even when the query fails.
        /// </summary>
        private void InitBankAccountCharts()
        {
            if (this.initBankAccountChartsNeeded)
            {
                try
                {
                    this.SuspendLayout();
                    this.panelLeft.Controls.Clear();
                    this.linkLabelAddBankAccountChartL1.Visible = true;
                    this.linkLabelAddBankAccountChartL2.Visible = true;
                    this.panelRight.Controls.Clear();
                    this.linkLabelAddBankAccountChartR1.Visible = true;
                    this.linkLabelAddBankAccountChartR2.Visible = true;
                    this.chartListBAs.Clear();

                    try { io.dataset.Tables.Remove("V_BANK_ACCOUNTS_EXTENDEDPROPS"); }
                    catch { }
                    DataLayer.Instance.DataAdapter.SelectCommand.CommandText = "select BANK_ACCOUNT_ID, Dpriority from V_BANK_ACCOUNTS_EXTENDEDPROPS where IS_ONDASHBOARD = 'Y' order by dpriority desc nulls first";
                    DataLayer.Instance.DataAdapter.Fill(io.dataset, "V_BANK_ACCOUNTS_EXTENDEDPROPS");
                    int priority = 0;
                    foreach (System.Data.DataRow row in io.dataset.Tables["V_BANK_ACCOUNTS_EXTENDEDPROPS"].Rows)
                    {
                        // A null DPRIORITY is replaced as in the filter tab: previous value plus
                        // one, starting from 0.
                        try { priority = Convert.ToInt32(row["DPRIORITY"]); }
                        catch { priority++; }

                        CSBankAccountSystemChart chartN = (CSBankAccountSystemChart)GetNewChartObject("BankAccount", priority);
                        chartN.BankAccountID = row["BANK_ACCOUNT_ID"].ToString();
                        if (priority % 2 == 1)
                        {
                            this.panelLeft.Controls.Add(chartN);
                            if(this.linkLabelAddBankAccountChartL1.Visible)
                                this.linkLabelAddBankAccountChartL1.Visible = false;
                            else
                                this.linkLabelAddBankAccountChartL2.Visible = false;
                            
                        }
                        else
                        {
                            this.panelRight.Controls.Add(chartN);
                            if(this.linkLabelAddBankAccountChartR1.Visible)
                                this.linkLabelAddBankAccountChartR1.Visible = false;
                            else
                                this.linkLabelAddBankAccountChartR2.Visible = false;
                            
                        }
                        AddOnHover(chartN);
                        AddOnHover(chartN.Controls);
                        this.chartListBAs.Add(chartN);
                    }
                    this.panelLeft.Controls.Add(linkLabelAddBankAccountChartL1);
                    this.panelLeft.Controls.Add(linkLabelAddBankAccountChartL2);
                    this.panelRight.Controls.Add(linkLabelAddBankAccountChartR1);
                    this.panelRight.Controls.Add(linkLabelAddBankAccountChartR2);
                    // The flags flip only after every row is placed. If the query throws,
                    // initBankAccountChartsNeeded stays set and the next requery tries the whole
                    // build again.
                    this.initBankAccountChartsNeeded = false;
                    this.requeryBankAccountChartsNeeded = true;
                }
                finally
                {
                    this.ResumeLayout();
                }
            }
        }

        #endregion

        #region DataBase_Methods

        /// <summary>
        /// A forced requery wrapped in a progress job, used by the Requery menu entries and after a
        /// selector closes. Afterwards it shows bubble help for this form.
        /// </summary>
        public void LoadDataSet(object sender, EventArgs e)
        {
            try
            {
                Log.Instance.BeginJob("Refreshing charts...");
                this.RequeryDataSet(true);
                BubbleHelp.UserControl = true;
                BubbleHelp.Show(this);
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }

        /// <summary>
        /// Only builds the charts for both tabs. Drawing waits for RequeryDataSet.
        /// </summary>
        protected override bool OnTabBaseLoad()
        {
            this.InitBankAccountCharts();
            this.InitFilterCharts();
            return true;
        }

        /// <summary>
        /// With force set, both tabs are marked for redraw. Without it, only tabs whose charts were
        /// rebuilt or not yet drawn are redrawn. Either way, only the selected tab is drawn now and
        /// the other tab keeps its flag until it is selected.
        /// </summary>
        protected bool RequeryDataSet(bool force)
        {
            // requerySuccess is false while charts are drawn, so an exception there makes the
            // method return false. The catch also sets it false, so errors from editing or chart
            // building count as failures too.
            io.requerySuccess = true;
            bool bubblehelpstate = BubbleHelp.Enabled;
            // Bubble help is switched off during the refresh and put back to its earlier state in
            // finally, even on failure.
            BubbleHelp.Enabled = false;
            try
            {
                this.FinishEditing();

                this.BeginInit();

                if (force)
                {
                    this.requeryBankAccountChartsNeeded = true;
                    this.requeryFilterChartsNeeded = true;
                }

                InitBankAccountCharts();
                InitFilterCharts();
                io.requerySuccess = false;

                if (this.requeryBankAccountChartsNeeded && tabControl.SelectedIndex == 0)
                {
                    foreach (CSBankAccountSystemChart chartN in this.chartListBAs)
                    {
                        chartN.DisplaySystemChart();
                        // Bank account charts also refresh their balances after the chart is
                        // drawn, which filter charts do not.
                        chartN.RefreshBalances();
                    }
                    this.requeryBankAccountChartsNeeded = false;
                }
                if (this.requeryFilterChartsNeeded && tabControl.SelectedIndex == 1)
                {
                    foreach (CSChart chartN in this.chartListFilters)
                    {
                        chartN.DisplaySystemChart();
                    }
                    this.requeryFilterChartsNeeded = false;
                }
                io.requerySuccess = true;
                // Re-centres the panels and links, because a rebuild may have changed which link
                // labels are visible.
                this.OnTabBaseResize();
                this.EndInit();
                io.dataSet_LastRequeried = DateTime.Now;


            }
            catch (Exception e)
            { 
                Log.Instance.HandleException(e);
                io.requerySuccess = false;
            }
            finally 
            { 
                Log.Instance.EndJob();
                BubbleHelp.Enabled = bubblehelpstate;
                this.tabControl.Refresh();
            }
           
            return io.requerySuccess;
        }

        /// <summary>
        /// Switching tabs requeries without forcing, so the newly shown tab is drawn only if its
        /// flag is still pending from an earlier build or forced requery.
        /// </summary>
        protected override void OnSelectedIndexChanged()
        {
            this.RequeryDataSet(false);
            CustomizeControls();

            BubbleHelp.Show(this);
        }

        #endregion

        /// <summary>
        /// Activating the window redraws only the tabs that are still pending, before the base
        /// activation runs.
        /// </summary>
        public override void OnTabBaseActivate()
        {
            RequeryDataSet(false);
            base.OnTabBaseActivate();
        }

        /// <summary>
        /// Splits each tab into two equal columns and centres the "add" links in each. For example,
        /// a parent 800 pixels wide gives a left panel 400 wide and a right panel at x = 400, and a
        /// link 164 wide sits at x = (400 - 164) / 2 = 118. Link heights stay unchanged.
        /// </summary>
        public override void OnTabBaseResize()
        {
            this.panelLeft.Width = panelLeft.Parent.Size.Width / 2;
            this.panelRight.Location = new Point(this.panelLeft.Width, 0);
            this.panelRight.Width = panelRight.Parent.Size.Width / 2;
            
            linkLabelAddBankAccountChartL1.Location = new Point((panelLeft.Width - linkLabelAddBankAccountChartL1.Width) / 2, linkLabelAddBankAccountChartL1.Top);
            linkLabelAddBankAccountChartL2.Location = new Point((panelLeft.Width - linkLabelAddBankAccountChartL2.Width) / 2, linkLabelAddBankAccountChartL2.Top);
            linkLabelAddBankAccountChartR1.Location = new Point((panelRight.Width - linkLabelAddBankAccountChartR1.Width) / 2, linkLabelAddBankAccountChartR1.Top);
            linkLabelAddBankAccountChartR2.Location = new Point((panelRight.Width - linkLabelAddBankAccountChartR2.Width) / 2, linkLabelAddBankAccountChartR2.Top);

            this.panelLeftII.Width = panelLeftII.Parent.Size.Width / 2;
            this.panelRightII.Location = new Point(this.panelLeftII.Width, 0);
            this.panelRightII.Width = panelRightII.Parent.Size.Width / 2;

            linkLabelSelectedFiltersL1.Location = new Point((panelLeftII.Width - linkLabelSelectedFiltersL1.Width) / 2, linkLabelSelectedFiltersL1.Top);
            linkLabelSelectedFiltersL2.Location = new Point((panelLeftII.Width - linkLabelSelectedFiltersL2.Width) / 2, linkLabelSelectedFiltersL2.Top);
            linkLabelSelectedFiltersR1.Location = new Point((panelRightII.Width - linkLabelSelectedFiltersR1.Width) / 2, linkLabelSelectedFiltersR1.Top);
            linkLabelSelectedFiltersR2.Location = new Point((panelRightII.Width - linkLabelSelectedFiltersR2.Width) / 2, linkLabelSelectedFiltersR2.Top);

            // The third pair of panels is resized even though its tab was removed in the
            // constructor.
            this.panelLeftIII.Width = panelLeftIII.Parent.Size.Width / 2;
            this.panelRightIII.Location = new Point(this.panelLeftIII.Width, 0);
            this.panelRightIII.Width = panelRightIII.Parent.Size.Width / 2;

            base.OnTabBaseResize();
        }

        /// <summary>
        /// The designer wires all eight "add" link labels, bank account and filter ones alike, to
        /// this handler. The selector it opens therefore depends on the selected tab, not on which
        /// link was clicked.
        /// </summary>
        private void linkLabelAddBankAccountChartL1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            StartDashboardSelector(this, EventArgs.Empty);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on an explicit Dispose, then lets the base
            // class release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLeft = new System.Windows.Forms.Panel();
            this.linkLabelAddBankAccountChartL2 = new System.Windows.Forms.LinkLabel();
            this.linkLabelAddBankAccountChartL1 = new System.Windows.Forms.LinkLabel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.linkLabelAddBankAccountChartR2 = new System.Windows.Forms.LinkLabel();
            this.linkLabelAddBankAccountChartR1 = new System.Windows.Forms.LinkLabel();
            this.panelRightII = new System.Windows.Forms.Panel();
            this.panelLeftII = new System.Windows.Forms.Panel();
            this.panelRightIII = new System.Windows.Forms.Panel();
            this.panelLeftIII = new System.Windows.Forms.Panel();
            this.linkLabelSelectedFiltersL1 = new System.Windows.Forms.LinkLabel();
            this.linkLabelSelectedFiltersR1 = new System.Windows.Forms.LinkLabel();
            this.linkLabelSelectedFiltersR2 = new System.Windows.Forms.LinkLabel();
            this.linkLabelSelectedFiltersL2 = new System.Windows.Forms.LinkLabel();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelRightII.SuspendLayout();
            this.panelLeftII.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(802, 602);
            // 
            // list
            // 
            this.list.Controls.Add(this.panelRightII);
            this.list.Controls.Add(this.panelLeftII);
            this.list.Text = "Selected Filters";
            this.list.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Controls.Add(this.panelRightIII);
            this.view.Controls.Add(this.panelLeftIII);
            this.view.Text = "Selected Custom Charts";
            this.view.UseVisualStyleBackColor = true;
            this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
            this.view.Controls.SetChildIndex(this.panelLeftIII, 0);
            this.view.Controls.SetChildIndex(this.panelRightIII, 0);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(802, 602);
            // 
            // buttonRestore
            // 
            this.buttonRestore.FlatAppearance.BorderSize = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimizeMainform
            // 
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
            // 
            // filter
            // 
            this.filter.Controls.Add(this.panelRight);
            this.filter.Controls.Add(this.panelLeft);
            this.filter.Text = "Bank Accounts";
            this.filter.UseVisualStyleBackColor = true;
            // 
            // panelLeft
            // 
            this.panelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelLeft.AutoScroll = true;
            this.panelLeft.Controls.Add(this.linkLabelAddBankAccountChartL2);
            this.panelLeft.Controls.Add(this.linkLabelAddBankAccountChartL1);
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(375, 492);
            this.panelLeft.TabIndex = 2;
            // 
            // linkLabelAddBankAccountChartL2
            // 
            this.linkLabelAddBankAccountChartL2.AutoSize = true;
            this.linkLabelAddBankAccountChartL2.Location = new System.Drawing.Point(105, 535);
            this.linkLabelAddBankAccountChartL2.Name = "linkLabelAddBankAccountChartL2";
            this.linkLabelAddBankAccountChartL2.Size = new System.Drawing.Size(164, 13);
            this.linkLabelAddBankAccountChartL2.TabIndex = 1;
            this.linkLabelAddBankAccountChartL2.TabStop = true;
            this.linkLabelAddBankAccountChartL2.Text = "Add Bank Account to Dashboard";
            this.linkLabelAddBankAccountChartL2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // linkLabelAddBankAccountChartL1
            // 
            this.linkLabelAddBankAccountChartL1.AutoSize = true;
            this.linkLabelAddBankAccountChartL1.Location = new System.Drawing.Point(154, 180);
            this.linkLabelAddBankAccountChartL1.Name = "linkLabelAddBankAccountChartL1";
            this.linkLabelAddBankAccountChartL1.Size = new System.Drawing.Size(164, 13);
            this.linkLabelAddBankAccountChartL1.TabIndex = 0;
            this.linkLabelAddBankAccountChartL1.TabStop = true;
            this.linkLabelAddBankAccountChartL1.Text = "Add Bank Account to Dashboard";
            this.linkLabelAddBankAccountChartL1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // panelRight
            // 
            this.panelRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRight.AutoScroll = true;
            this.panelRight.Controls.Add(this.linkLabelAddBankAccountChartR2);
            this.panelRight.Controls.Add(this.linkLabelAddBankAccountChartR1);
            this.panelRight.Location = new System.Drawing.Point(401, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(312, 492);
            this.panelRight.TabIndex = 3;
            // 
            // linkLabelAddBankAccountChartR2
            // 
            this.linkLabelAddBankAccountChartR2.AutoSize = true;
            this.linkLabelAddBankAccountChartR2.Location = new System.Drawing.Point(74, 535);
            this.linkLabelAddBankAccountChartR2.Name = "linkLabelAddBankAccountChartR2";
            this.linkLabelAddBankAccountChartR2.Size = new System.Drawing.Size(164, 13);
            this.linkLabelAddBankAccountChartR2.TabIndex = 2;
            this.linkLabelAddBankAccountChartR2.TabStop = true;
            this.linkLabelAddBankAccountChartR2.Text = "Add Bank Account to Dashboard";
            this.linkLabelAddBankAccountChartR2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // linkLabelAddBankAccountChartR1
            // 
            this.linkLabelAddBankAccountChartR1.AutoSize = true;
            this.linkLabelAddBankAccountChartR1.Location = new System.Drawing.Point(74, 180);
            this.linkLabelAddBankAccountChartR1.Name = "linkLabelAddBankAccountChartR1";
            this.linkLabelAddBankAccountChartR1.Size = new System.Drawing.Size(164, 13);
            this.linkLabelAddBankAccountChartR1.TabIndex = 1;
            this.linkLabelAddBankAccountChartR1.TabStop = true;
            this.linkLabelAddBankAccountChartR1.Text = "Add Bank Account to Dashboard";
            this.linkLabelAddBankAccountChartR1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // panelRightII
            // 
            this.panelRightII.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRightII.AutoScroll = true;
            this.panelRightII.Controls.Add(this.linkLabelSelectedFiltersR2);
            this.panelRightII.Controls.Add(this.linkLabelSelectedFiltersR1);
            this.panelRightII.Location = new System.Drawing.Point(276, 0);
            this.panelRightII.Name = "panelRightII";
            this.panelRightII.Size = new System.Drawing.Size(392, 492);
            this.panelRightII.TabIndex = 5;
            // 
            // panelLeftII
            // 
            this.panelLeftII.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelLeftII.AutoScroll = true;
            this.panelLeftII.Controls.Add(this.linkLabelSelectedFiltersL2);
            this.panelLeftII.Controls.Add(this.linkLabelSelectedFiltersL1);
            this.panelLeftII.Location = new System.Drawing.Point(0, 0);
            this.panelLeftII.Name = "panelLeftII";
            this.panelLeftII.Size = new System.Drawing.Size(392, 492);
            this.panelLeftII.TabIndex = 4;
            // 
            // panelRightIII
            // 
            this.panelRightIII.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRightIII.AutoScroll = true;
            this.panelRightIII.Location = new System.Drawing.Point(624, 0);
            this.panelRightIII.Name = "panelRightIII";
            this.panelRightIII.Size = new System.Drawing.Size(192, 744);
            this.panelRightIII.TabIndex = 5;
            // 
            // panelLeftIII
            // 
            this.panelLeftIII.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelLeftIII.AutoScroll = true;
            this.panelLeftIII.Location = new System.Drawing.Point(0, 0);
            this.panelLeftIII.Name = "panelLeftIII";
            this.panelLeftIII.Size = new System.Drawing.Size(392, 744);
            this.panelLeftIII.TabIndex = 4;
            // 
            // linkLabelSelectedFiltersL1
            // 
            this.linkLabelSelectedFiltersL1.AutoSize = true;
            this.linkLabelSelectedFiltersL1.Location = new System.Drawing.Point(114, 240);
            this.linkLabelSelectedFiltersL1.Name = "linkLabelSelectedFiltersL1";
            this.linkLabelSelectedFiltersL1.Size = new System.Drawing.Size(164, 13);
            this.linkLabelSelectedFiltersL1.TabIndex = 1;
            this.linkLabelSelectedFiltersL1.TabStop = true;
            this.linkLabelSelectedFiltersL1.Text = "Add Filter to Dashboard";
            this.linkLabelSelectedFiltersL1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // linkLabelSelectedFiltersR1
            // 
            this.linkLabelSelectedFiltersR1.AutoSize = true;
            this.linkLabelSelectedFiltersR1.Location = new System.Drawing.Point(114, 240);
            this.linkLabelSelectedFiltersR1.Name = "linkLabelSelectedFiltersR1";
            this.linkLabelSelectedFiltersR1.Size = new System.Drawing.Size(164, 13);
            this.linkLabelSelectedFiltersR1.TabIndex = 2;
            this.linkLabelSelectedFiltersR1.TabStop = true;
            this.linkLabelSelectedFiltersR1.Text = "Add Filter to Dashboard";
            this.linkLabelSelectedFiltersR1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // linkLabelSelectedFiltersR2
            // 
            this.linkLabelSelectedFiltersR2.AutoSize = true;
            this.linkLabelSelectedFiltersR2.Location = new System.Drawing.Point(122, 535);
            this.linkLabelSelectedFiltersR2.Name = "linkLabelSelectedFiltersR2";
            this.linkLabelSelectedFiltersR2.Size = new System.Drawing.Size(164, 13);
            this.linkLabelSelectedFiltersR2.TabIndex = 3;
            this.linkLabelSelectedFiltersR2.TabStop = true;
            this.linkLabelSelectedFiltersR2.Text = "Add Filter to Dashboard";
            this.linkLabelSelectedFiltersR2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // linkLabelSelectedFiltersL2
            // 
            this.linkLabelSelectedFiltersL2.AutoSize = true;
            this.linkLabelSelectedFiltersL2.Location = new System.Drawing.Point(122, 535);
            this.linkLabelSelectedFiltersL2.Name = "linkLabelSelectedFiltersL2";
            this.linkLabelSelectedFiltersL2.Size = new System.Drawing.Size(164, 13);
            this.linkLabelSelectedFiltersL2.TabIndex = 2;
            this.linkLabelSelectedFiltersL2.TabStop = true;
            this.linkLabelSelectedFiltersL2.Text = "Add Filter to Dashboard";
            this.linkLabelSelectedFiltersL2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddBankAccountChartL1_LinkClicked);
            // 
            // BillDashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BillDashboard";
            this.Text = "Dashboard";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panelRight.PerformLayout();
            this.panelRightII.ResumeLayout(false);
            this.panelRightII.PerformLayout();
            this.panelLeftII.ResumeLayout(false);
            this.panelLeftII.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
