/*
 * Provides a two-tab editor for chart series and chart definitions, along with static entry points
 * that open a ChartForm for one chart id. The constructor creates a ChartIO and loads the filters
 * visible to the impersonated employee. It shares that filter list with both views and binds the
 * series and charts tables. It then registers the same load and save handlers on both tabs, with
 * navigation and editing going to the view of each tab. Tab switches, combo choices and position
 * changes rebuild the combo box from whichever table the selected tab shows. After a tab switch or
 * a save, the chart view's series table is assigned again from the dataset.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;
using DataRow = System.Data.DataRow;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Query.Controls;

namespace Calmelix.Modules.Query {
	public class ChartManager2 : Calmelix.Core.TabBase {

        #region chart_2
      /// <summary>
      /// Gets a chart id from the data layer for the system chart type and eight parameters, then
      /// shows it without a footer. Any failure, including a result Convert.ToInt32 cannot convert,
      /// is logged and not rethrown.
      /// </summary>
      public static void DisplaySystemChart(object systemChartType,object param1,object param2,object param3,object param4,object param5,object param6,object param7,object param8) { 
			try {
				int chart_id = Convert.ToInt32(DataLayer.Instance.F_GET_SYSTEM_CHART(systemChartType,param1,param2,param3,param4,param5,param6,param7,param8));
				DisplayChart(chart_id, false);
			}
			catch(Exception ex) { 
				Calmelix.Core.Log.Instance.HandleException(ex);
			}
		}
        /// <summary>
        /// The form gets hasFooter before DisplayChart runs, and is registered with the main form
        /// and activated before Show. EndJob sits in finally, so the BeginJob is closed on success
        /// and on failure.
        /// </summary>
        public static void DisplayChart(int chart_id, bool hasFooter) {
			try {
				Calmelix.Core.Log.Instance.BeginJob("Query-00455773");
				ChartForm chartForm = new ChartForm();
               chartForm.hasFooter = hasFooter;
				chartForm.DisplayChart(chart_id);				
				MainForm.Instance.CreateForm(chartForm);
               chartForm.OnTabBaseActivate();
				chartForm.Show();
			}
			catch(Exception ex) { 
				Calmelix.Core.Log.Instance.HandleException(ex);
			}
			finally {
				Calmelix.Core.Log.Instance.EndJob();
			}
        }
        #endregion
       
		private Calmelix.Modules.Query.Controls.CSSeriesView seriesView;
		private System.ComponentModel.Container components = null;
        private Calmelix.Modules.Query.Controls.CSChartView chartView;
		/// <summary>
		/// One list instance, filled once in Constructor and handed to both views, so they see the
		/// same items.
		/// </summary>
		private ArrayList FiltersComboImageItemList = new ArrayList();
		
		public ChartManager2() {
			InitializeComponent();
			this.Constructor();
		}
		/// <summary>
		/// The series ("Görbe") are edited on the filter tab, the charts ("Grafikon") on the list
		/// tab; both tables are loaded and saved through one ChartIO. The series and charts may be
		/// built on the employee's invoice, transaction, item and variable filters.
		/// </summary>
		public void Constructor() {
			try {
				// io must exist before the schemas are generated and before the views are bound to
				// io.dataset tables below.
				io = new ChartIO();
				GenerateTableSchema("series", "SERIES_ID", "SERIES");
				GenerateTableSchema("charts", "CHART_ID", "CHARTS");

				DataTable tableFilters = new DataTable("filters");
				// Sets the EMPLOYEE_ID view parameter to the impersonated employee's id before
				// querying VP_EMPLOYEES_FILTERS.
				DataLayer.Instance.SetViewParam("VP_EMPLOYEES_FILTERS", "EMPLOYEE_ID", Convert.ToString(Settings.Instance.ImpersonatedEmployeeId));
				DataLayer.Instance.GetSQLResult("SELECT FILTER_ID, FILTER_NAME, FILTER_TYPE FROM VP_EMPLOYEES_FILTERS WHERE FILTER_ID > 0 AND FILTER_TYPE IN "
					+ "('FINANCIAL_BILL_FILTER', 'ACCOUNT_FILTER', 'ITEM_FILTER', 'NATURAL_BILL_FILTER') ORDER BY FILTER_NAME", tableFilters);
				// A row whose id DataPool cannot resolve is left out of the combo list but still
				// stays in tableFilters.
				foreach (DataRow row in tableFilters.Rows) {
					Filter f = DataPool.Instance.GetFilter(Convert.ToInt32(row["FILTER_ID"]));
					if (f != null)
						FiltersComboImageItemList.Add(f.GetFilterName4Combo());
				}
				seriesView.tableFilters = tableFilters;
				chartView.tableFilters = tableFilters;
				seriesView.FiltersComboImageItemList = FiltersComboImageItemList;
				chartView.FiltersComboImageItemList = FiltersComboImageItemList;

				seriesView.DataTable = io.dataset.Tables["series"];
				seriesView.ParentTabBase = this;
				// Each view's binding manager is stored under its own tab page.
				bindingManagers[Tabs("filter")] = seriesView.BindingManager;
				// The chart view binds its series lookup to the series table when its own table is set.
				chartView.DataTableSeries = io.dataset.Tables["series"];
				chartView.DataTable = io.dataset.Tables["charts"];
				chartView.ParentTabBase = this;
				bindingManagers[Tabs("list")] = chartView.BindingManager;

				// Requery and Save are the same handlers on both tabs, so loading or saving from
				// either tab covers both tables. New, Delete, Undo and the moves go to that tab's
				// view.
				foreach (string tab in new string[] { "filter", "list" }) {
					CSViewBase v = (tab == "filter") ? (CSViewBase)seriesView : chartView;
					AddMethod(Tabs(tab), new EventHandler(LoadDataSet), MethodType.Requery);
					AddMethod(Tabs(tab), new EventHandler(SaveDataSet), MethodType.Save);
					AddMethod(Tabs(tab), new EventHandler(v.New), MethodType.New);
					AddMethod(Tabs(tab), new EventHandler(v.Delete), MethodType.Delete);
					AddMethod(Tabs(tab), new EventHandler(v.Undo), MethodType.Undo);
					AddMethod(Tabs(tab), new EventHandler(v.MoveFirst), MethodType.MoveFirst);
					AddMethod(Tabs(tab), new EventHandler(v.MovePrev), MethodType.MovePrev);
					AddMethod(Tabs(tab), new EventHandler(v.MoveNext), MethodType.MoveNext);
					AddMethod(Tabs(tab), new EventHandler(v.MoveLast), MethodType.MoveLast);
					AddMethod(Tabs(tab), new EventHandler(Position_Changed), MethodType.PositionChanged);
				}

				// Only the "filter" and "list" tabs remain.
				RemoveTab("view");
				SetClientUIProperties("ChartManager2", false);
			}
			catch (Exception ex) {
				// With no main form instance, the exception is neither logged nor rethrown.
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		protected override void FinishEditing() {
			seriesView.FinishEditing();
			chartView.FinishEditing();
		}
		protected override void BeginInit() {
			seriesView.BeginInit();
			chartView.BeginInit();
		}
		protected override void EndInit() {
			seriesView.EndInit();
			chartView.EndInit();
		}
		/// <summary>
		/// Pending edits are committed first, so the combo box lists current values for the newly
		/// selected tab.
		/// </summary>
		protected override  void OnSelectedIndexChanged() {
			try {
				FinishEditing();
                chartView.DataTableSeries = io.dataset.Tables["series"];
				FillComboBoxFilter();
				BubbleHelp.Show(this);
			}
			catch(Exception ex){
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// The combo box is emptied and refilled from the selected tab's table. The selection
		/// follows the view's current row, or is cleared with -1 when there is none.
		/// </summary>
		private void FillComboBoxFilter() {
			comboBoxFilter.Items.Clear();
			switch (tabControl.SelectedTab.Name) { 
				case "filter":
					foreach (DataRow row in this.io.dataset.Tables["series"].Rows) {
						// Deleted rows are skipped because reading fields of a deleted DataRow
						// throws.
						if (row.RowState != DataRowState.Deleted)
							comboBoxFilter.Items.Add( new ComboBoxImageItem(row["SERIES_ID"], row["SERIES_NAME"].ToString(), 2, string.Empty));
					}	
					if (seriesView.CurrentRow != null){
						comboBoxFilter.SelectedItemID = seriesView.CurrentRow["SERIES_ID"];						
					}
					else
						comboBoxFilter.SelectedIndex = -1;
					this.labelFilter.Text = Log.Instance.GetClientMessage("Az Ön görbéi -->");
					break;
				case "list":
					foreach (DataRow row in this.io.dataset.Tables["charts"].Rows) {
						if (row.RowState != DataRowState.Deleted)
							comboBoxFilter.Items.Add( new ComboBoxImageItem(row["CHART_ID"], row["CHART_NAME"].ToString(), 7, string.Empty));
					}	
					if (chartView.CurrentRow != null){
						comboBoxFilter.SelectedItemID = chartView.CurrentRow["CHART_ID"];						
					}
					else
						comboBoxFilter.SelectedIndex = -1;
					this.labelFilter.Text = Log.Instance.GetClientMessage("Az Ön grafikonjai -->");
					break;

				default:
					break;
				}
		}
		/// <summary>
		/// Moves the selected tab's view to the chosen id, then rebuilds the combo box. Always
		/// returns true.
		/// </summary>
		protected override bool OnFilterChanged() {
			switch(this.tabControl.SelectedTab.Name) { 
				case "filter":
					seriesView.MoveToIDobj(comboBoxFilter.SelectedItemID);
					break;
				case "list":
					chartView.MoveToIDobj(comboBoxFilter.SelectedItemID);
					break;
				default:
					break;
			}
			Position_Changed(this, new EventArgs());
			return true;
		}
		/// <summary>
		/// Returns true whatever the save did; the save result is kept in TabBaseClosingCancel.
		/// </summary>
		protected override bool OnTabBaseClosing() {
			if (this.saveOnClosing) 
				SaveDataSet(this, new EventArgs());
			return true;
		}
		protected override bool OnTabBaseLoad() {
			if(base.RequeryOnLoad) 
				LoadDataSet(this, new EventArgs());	
			return true;
		}
		public void Position_Changed(object sender, System.EventArgs e) {
			FillComboBoxFilter();
		}
		public override void SaveDataSet(object sender, System.EventArgs e) {
			try {
				FinishEditing();
				// Passes whether the tab is closing to ChartIO and stores its answer as the
				// closing-cancel flag.
				this.TabBaseClosingCancel = io.SaveDataSet(this.TabBaseClosing);
                chartView.DataTableSeries = io.dataset.Tables["series"];
			}
			catch(Exception ex) {
				// On failure the error is logged with this tab and the log job is ended.
				Log.Instance.HandleException(ex, this);
				Log.Instance.EndJob();
			}
		}
		public override void LoadDataSet(object sender, System.EventArgs e) {
			try {
				FinishEditing();
				// EndInit is in the inner finally, so both views leave init mode even when loading
				// throws. EndJob in the outer finally runs on every path.
				BeginInit();
				try {
					io.LoadDataSet(sender, e);
					FillComboBoxFilter();
				}
				finally{
					EndInit();
				}
				BubbleHelp.Show(this);
			}
			catch(Exception ex) {
				Log.Instance.HandleException(ex);
			}
			finally {
				Log.Instance.EndJob();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.seriesView = new Calmelix.Modules.Query.Controls.CSSeriesView();
            this.chartView = new Calmelix.Modules.Query.Controls.CSChartView();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Controls.Add(this.chartView);
            this.list.Size = new System.Drawing.Size(736, 492);
            this.list.Text = "Grafikon";
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Size = new System.Drawing.Size(736, 492);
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
            this.filter.Controls.Add(this.seriesView);
            this.filter.Text = "Görbe";
            // 
            // seriesView
            // 
            this.seriesView.CurrentRow = null;
            this.seriesView.DataView = null;
            this.seriesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.seriesView.FiltersComboImageItemList = null;
            this.seriesView.Location = new System.Drawing.Point(0, 0);
            this.seriesView.Name = "seriesView";
            this.seriesView.Size = new System.Drawing.Size(736, 492);
            this.seriesView.TabIndex = 0;
            // 
            // chartView
            // 
            this.chartView.CurrentRow = null;
            this.chartView.DataView = null;
            this.chartView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartView.FiltersComboImageItemList = null;
            this.chartView.Location = new System.Drawing.Point(0, 0);
            this.chartView.Name = "chartView";
            this.chartView.Size = new System.Drawing.Size(736, 492);
            this.chartView.TabIndex = 0;
            // 
            // ChartManager2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ChartManager2";
            this.Text = "Grafikon Menedzser";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
