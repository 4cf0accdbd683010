/*
 * A tabbed Windows Forms screen with three tabs, filter, list and view, built on TabBase: the
 * filter tab edits the shared DataPool.Instance.ServicesFilters collection, and the list and view
 * tabs query with the selected filter. The constructor builds one DataTable from the view's column
 * definitions and hands it to the list (as the whole DataSet) and to the view (as its sorted
 * DefaultView). Per-tab handlers are registered with AddMethod by MethodType, so the base class
 * routes commands such as Requery, Save or New to them. The selected filter lives in two places,
 * Settings.Instance.CurrentServicesFilterIndex and the BindingContext position on ServicesFilters,
 * and most filter handlers resync both before rebuilding the combo box. Switching to the list or
 * view tab reruns that tab's query.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Modules.Services {
	public class ServicesForm : TabBase {
		private System.Windows.Forms.GroupBox groupBoxFConditions;
		private Calmelix.Core.Controls.CSScheduleList variableList;
		private Calmelix.Modules.Services.Controls.CSServicesFilter variableFilter;
		private Calmelix.Modules.Services.Controls.CSServicesView variableView;
		private System.ComponentModel.Container components = null;
		private ClientInfo clientInfoEntry_;
		/// <summary>
		/// Holds the single table named by the view client info's DataSource; requeries fill it in
		/// place, so both the list and the view see new rows without rebinding.
		/// </summary>
		private DataSet schedule = new DataSet();
		private DataSet schedulesEntry = new DataSet();

		public						ServicesForm() {
			InitializeComponent();
			// Gives the list and view controls a reference back to this form.
			variableList.callerServicesForm = this;
			variableView.callerServicesForm = this;

			// Font size comes from settings; the combo box and tab control both use the same
			// value.
			comboBoxFilter.Font = new Font("Microsoft Sans Serif", Settings.Instance.FontSize_ServicesForm, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(238)));
			filter.Text = "Keres";
			tabControl.Font = new Font("Microsoft Sans Serif", Settings.Instance.FontSize_ServicesForm, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(238)));

			// clientInfos
			clientInfoEntry_ = ClientInfos.Instance.ClientInfoCollection[@"SCHEDULES_ENTRY"];
			clientInfos[(int)tabs["view"]] = ClientInfos.Instance.ClientInfoCollection[@"SCHEDULES"];
			clientInfos[(int)tabs["list"]] = ClientInfos.Instance.ClientInfoCollection[@"SCHEDULES"];

			// clientViews
			clientViews[(int)tabs["view"]] = ClientViews.Instance.ClientViewCollection[@"SCHEDULES", @"CORE"];

			schedule.Tables.Add(clientInfos[(int)tabs["view"]].DataSource);
			// Each column's type comes from Type.GetType on the DataType string, which returns
			// null for names it cannot resolve, so DataType must be a resolvable type name such as
			// System.String.
			foreach(string column in clientViews[(int)tabs["view"]].ColumnInfoCollection.Keys) {
				schedule.Tables[clientInfos[(int)tabs["view"]].DataSource].Columns.Add(clientViews[(int)tabs["view"]].ColumnInfoCollection[column].FieldName, Type.GetType(clientViews[(int)tabs["view"]].ColumnInfoCollection[column].DataType));
			}
			// Sorting needs a PROJECT_ID column among those just added from the view definition.
			schedule.Tables[clientInfos[(int)tabs["view"]].DataSource].DefaultView.Sort = "PROJECT_ID";

			// dataSources
			dataSources[(int)tabs["view"]] = schedule.Tables[clientInfos[(int)tabs["view"]].DataSource].DefaultView;
			dataSources[(int)tabs["list"]] = schedule;
			dataSources[(int)tabs["filter"]] = DataPool.Instance.ServicesFilters;
			variableList.DataSet = (DataSet)dataSources[(int)tabs["list"]];

			// bindingManagers
			bindingManagers[(int)tabs["list"]] = null;
			bindingManagers[(int)tabs["filter"]] = variableFilter.BindingContext[DataPool.Instance.ServicesFilters];

			// bindings
			AddMethod((int)tabs["view"], new BindingHandler(BindEvents), MethodType.Binding);
			AddMethod((int)tabs["view"], new EventHandler(FilterChanged), MethodType.FilterChanged);

			AddMethod((int)tabs["list"], new EventHandler(SetCurrencyDigits), MethodType.PositionChanged);
			AddMethod((int)tabs["list"], new EventHandler(SetCurrencyDigits), MethodType.PositionChanged);
			AddMethod((int)tabs["list"], new EventHandler(FilterChanged), MethodType.FilterChanged);
			AddMethod((int)tabs["list"], new EventHandler(Print), MethodType.Print);
			AddMethod((int)tabs["list"], new EventHandler(PrintPreview), MethodType.PrintPreview);

			AddMethod((int)tabs["filter"], new EventHandler(RequeryFilter), MethodType.Requery);
			AddMethod((int)tabs["filter"], new EventHandler(SaveFilter), MethodType.Save);
			AddMethod((int)tabs["filter"], new EventHandler(NewFilter), MethodType.New);
			AddMethod((int)tabs["filter"], new EventHandler(CopyFilter), MethodType.Copy);
			AddMethod((int)tabs["filter"], new EventHandler(DeleteFilter), MethodType.Delete);
			AddMethod((int)tabs["filter"], new EventHandler(FilterChanged), MethodType.FilterChanged);
			AddMethod((int)tabs["view"], new EventHandler(FilterChanged), MethodType.FilterChanged);

			// Overrides the filter mode set in InitializeComponent.
			variableList.Mode = Calmelix.Core.Controls.CSScheduleList.Modes.full;
			variableFilter.Initialize();
			// The form opens on the filter tab, so a filter can be chosen before any query runs.
			tabControl.SelectedTab = filter;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnSelectedIndexChanged() {
			base.OnSelectedIndexChanged();
			// Runs after the base handling so pending edits in the filter editor are committed on
			// every tab change.
			variableFilter.FinishEditing();
		}

		private void BindEvents() {
			// bindings
			AddMethod((int)tabs["view"], new EventHandler(RequeryView), MethodType.Requery);

			AddMethod((int)tabs["list"], new EventHandler(RequeryVariables), MethodType.Requery);
			AddMethod((int)tabs["list"], new EventHandler(SaveVariables), MethodType.Save);
		}

		private void BindFilter() {
			// With no filters the stored index becomes -1, so the SelectedIndex assignment below
			// clears the selection; otherwise the stored index must already be within the rebuilt
			// item list.
			if(DataPool.Instance.ServicesFilters.Count == 0) {
				 Settings.Instance.CurrentServicesFilterIndex = -1;
			}
			// Closes the dropdown before its items are cleared and refilled.
			comboBoxFilter.DroppedDown = false;
			comboBoxFilter.Items.Clear();
			foreach(ServicesFilter filter in DataPool.Instance.ServicesFilters) {
				comboBoxFilter.Items.Add(filter.GetFilterName4Combo());
			}
			comboBoxFilter.SelectedIndex = Settings.Instance.CurrentServicesFilterIndex;
		}

		private void RequeryView(object sender, EventArgs e) {
			ServicesFilter filter = GetCurrentFilter();
			if(filter == null) {
				// Without a selected filter the user is warned and no query runs.
				Core.Log.Instance.NotifyUser("Services-00028502", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			variableView.RequeryServicesView(filter);
		}

		public void RequeryVariables(object sender, EventArgs e) {
			ServicesFilter filter = GetCurrentFilter();
			if(filter == null) {
				Core.Log.Instance.NotifyUser("Services-00028502", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Loads rows between BeginInit and EndInit, then AcceptChanges marks them unchanged so
			// only later edits count as changes; errors are logged and EndJob always closes the
			// job.
			try {
				Core.Log.Instance.BeginJob("Services-00029225");
				variableList.BeginInit();
				DataLayer.Instance.GetFilterResult(filter.FilterType, filter.ToString(), schedule.Tables[clientInfos[(int)tabs["view"]].DataSource]);
				schedule.AcceptChanges();
				variableList.EndInit();
				variableList.Initialize(filter);
			}
			catch (Exception ex) {
				Core.Log.Instance.HandleException(ex);
			}
			finally {
				Core.Log.Instance.EndJob();
			}
			// Runs even when the load above failed, resyncing the combo box and filter editor with
			// the stored filter index.
			RequeryFilter(sender, e);
			try {
				if (variableList.gridControlOutgoing.DataRows.Count.Equals(0) == false)
				{
					Xceed.Grid.Row row = variableList.gridControlOutgoing.DataRows[0];
					// When the first data row is a group row, no row is focused or selected.
					if (row is Xceed.Grid.GroupManagerRow)
					{
						return;
					}
					variableList.gridControlOutgoing.Focus();
					variableList.gridControlOutgoing.CurrentRow = variableList.gridControlOutgoing.DataRows[0];
					variableList.gridControlOutgoing.SelectedRows.Clear();
					variableList.gridControlOutgoing.SelectedRows.Add(variableList.gridControlOutgoing.DataRows[0]);
				}
			}
			catch
			{
			}
		}

		private void SaveVariables(object sender, EventArgs e) {
			variableList.SaveScheduleEntry();
		}

		private void Print(object sender, EventArgs e) {
			variableList.Print();
		}

		private void PrintPreview(object sender, EventArgs e) {
			variableList.PrintPreview();
		}

		private void SetCurrencyDigits(object sender, EventArgs e) {
			variableList.SetCurrencyDigits();
		}

		private void variableList_RowSelector_DoubleClick(object sender, Calmelix.Core.Controls.CSScheduleList.RowSelector_DoubleClickEventArgs e)
		{
		}

		/// <summary>
		/// Commits editor changes, rebuilds the combo box, then moves the binding position to the
		/// stored index so the editor receives the matching filter.
		/// </summary>
		private void RequeryFilter(object sender, EventArgs e) {
			variableFilter.FinishEditing();
			BindFilter();
			this.BindingContext[DataPool.Instance.ServicesFilters].Position = Settings.Instance.CurrentServicesFilterIndex;
			((CurrencyManager)this.BindingContext[DataPool.Instance.ServicesFilters]).Refresh();
			variableFilter.Filter = GetCurrentFilter();
		}

		private void SaveFilter(object sender, EventArgs e) { 
			// EndCurrentEdit pushes pending bound values into the current filter before it is
			// saved; the combo box is rebuilt afterwards so it shows the saved names.
			this.BindingContext[DataPool.Instance.ServicesFilters].EndCurrentEdit();
			variableFilter.Save();
			BindFilter();
			SetBackColor(filter, SystemColors.Control);
		}

		private void NewFilter(object sender, EventArgs e) { 
			this.BindingContext[DataPool.Instance.ServicesFilters].EndCurrentEdit();
			variableFilter.New();
			// Moves to the last item, for example position 3 when four filters exist after the
			// add; GetCurrentFilter then stores that index, which BindFilter reads to select it in
			// the combo box, so this order is required.
			this.BindingContext[DataPool.Instance.ServicesFilters].Position = DataPool.Instance.ServicesFilters.Count-1;
			((CurrencyManager)this.BindingContext[DataPool.Instance.ServicesFilters]).Refresh();
			variableFilter.Filter = GetCurrentFilter();
			BindFilter();
			SetBackColor(filter, SystemColors.Control);
		}

		private void CopyFilter(object sender, EventArgs e) { 
			this.BindingContext[DataPool.Instance.ServicesFilters].EndCurrentEdit();
			variableFilter.Copy();
			this.BindingContext[DataPool.Instance.ServicesFilters].Position = DataPool.Instance.ServicesFilters.Count-1;
			((CurrencyManager)this.BindingContext[DataPool.Instance.ServicesFilters]).Refresh();
			variableFilter.Filter = GetCurrentFilter();
			BindFilter();
			// The tab is colored with the copy color while it shows the copied filter, instead of
			// the default control color.
			SetBackColor(filter, Settings.Instance.CopyColor);
		}

		private void DeleteFilter(object sender, EventArgs e) {
			this.BindingContext[DataPool.Instance.ServicesFilters].EndCurrentEdit();
			// LeaveLastRow runs on the binding manager before the item is removed.
			LeaveLastRow(this.BindingContext[DataPool.Instance.ServicesFilters]);
			variableFilter.Delete();
			((CurrencyManager)this.BindingContext[DataPool.Instance.ServicesFilters]).Refresh();
			// Stores the position left after deletion; if the last filter was removed the count is
			// zero and BindFilter resets the index to -1.
			variableFilter.Filter = GetCurrentFilter();
			BindFilter();
			SetBackColor(filter, SystemColors.Control);
		}

		private void FilterChanged(object sender, EventArgs e) { 
			// The combo box choice becomes both the stored index and the binding position; -1 when
			// nothing is selected.
			Settings.Instance.CurrentServicesFilterIndex = comboBoxFilter.SelectedIndex;
			this.BindingContext[DataPool.Instance.ServicesFilters].Position = comboBoxFilter.SelectedIndex;
			((CurrencyManager)this.BindingContext[DataPool.Instance.ServicesFilters]).Refresh();
		}

		/// <summary>
		/// Always overwrites the stored index with the binding position as a side effect, and
		/// returns null when that position is -1, for example on an empty collection.
		/// </summary>
		public ServicesFilter GetCurrentFilter() {
			Settings.Instance.CurrentServicesFilterIndex = this.BindingContext[DataPool.Instance.ServicesFilters].Position;
			ServicesFilter currentFilter = null;
			if (this.BindingContext[DataPool.Instance.ServicesFilters].Position != -1) {
				currentFilter = (ServicesFilter) this.BindingContext[DataPool.Instance.ServicesFilters].Current;
			}
			return currentFilter;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxFConditions = new System.Windows.Forms.GroupBox();
			this.variableFilter = new Calmelix.Modules.Services.Controls.CSServicesFilter();
			this.variableList = new Calmelix.Core.Controls.CSScheduleList();
			this.variableView = new Calmelix.Modules.Services.Controls.CSServicesView();
			this.list.SuspendLayout();
			this.view.SuspendLayout();
			this.filter.SuspendLayout();
			this.groupBoxFConditions.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Name = "panel1";
			// 
			// panel2
			// 
			this.panel2.Name = "panel2";
			this.panel2.Enter += new System.EventHandler(this.panel2_Enter);
			// 
			// tabControl
			// 
			this.tabControl.Name = "tabControl";
			this.tabControl.Leave += new System.EventHandler(this.tabControl_Leave);
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// list
			// 
			this.list.Controls.Add(this.groupBoxFConditions);
			this.list.Name = "list";
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Name = "comboBoxFilter";
			this.comboBoxFilter.Size = new System.Drawing.Size(250, 21);
			// 
			// view
			// 
			this.view.Controls.Add(this.variableView);
			this.view.Controls.SetChildIndex(this.variableView, 0);
			this.view.Name = "view";
			// 
			// filter
			// 
			this.filter.Controls.Add(this.variableFilter);
			this.filter.Name = "filter";
			// 
			// groupBoxFConditions
			// 
			this.groupBoxFConditions.Controls.Add(this.variableList);
			this.groupBoxFConditions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxFConditions.Location = new System.Drawing.Point(0, 0);
			this.groupBoxFConditions.Name = "groupBoxFConditions";
			this.groupBoxFConditions.Size = new System.Drawing.Size(784, 545);
			this.groupBoxFConditions.TabIndex = 20;
			this.groupBoxFConditions.TabStop = false;
			// 
			// variableFilter
			// 
			this.variableFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.variableFilter.Filter = null;
			this.variableFilter.Location = new System.Drawing.Point(0, 0);
			this.variableFilter.Name = "variableFilter";
			this.variableFilter.Size = new System.Drawing.Size(784, 545);
			this.variableFilter.TabIndex = 0;
			// 
			// variableList
			// 
			this.variableList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.variableList.Location = new System.Drawing.Point(3, 16);
			this.variableList.Mode = Calmelix.Core.Controls.CSScheduleList.Modes.filter;
			this.variableList.Name = "variableList";
			this.variableList.ReadOnly = false;
			this.variableList.Size = new System.Drawing.Size(778, 526);
			this.variableList.TabIndex = 1;
			// 
			// variableView
			// 
			this.variableView.DataView = null;
			this.variableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.variableView.Location = new System.Drawing.Point(0, 0);
			this.variableView.Name = "variableView";
			this.variableView.Size = new System.Drawing.Size(784, 545);
			this.variableView.TabIndex = 0;
			// 
			// ServicesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 571);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ServicesForm";
			this.Text = "Előjegyzés napló";
			this.Closing += new CancelEventHandler(ServicesForm_Closing);
			this.list.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.filter.ResumeLayout(false);
			this.groupBoxFConditions.ResumeLayout(false);

		}
		#endregion

		private void ServicesForm_Closing(object sender, CancelEventArgs e)
		{
		}

		private void panel2_Enter(object sender, EventArgs e)
		{
		
		}

		/// <summary>
		/// Tab index 1 reruns the list query and index 2 the view query; these numbers depend on
		/// the tab order set up by the base form.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((this.tabControl.SelectedIndex == 1)) //lista
			{
				RequeryVariables(null, null);
			}
			if ((this.tabControl.SelectedIndex == 2)) //napi
			{
				RequeryView(null, null);
			}
		}

		private void tabControl_Leave(object sender, EventArgs e)
		{
			// Calls the list grid's leave handler directly when focus leaves the tab control while
			// the list tab is selected.
			if ((this.tabControl.SelectedIndex == 1)) //lista
			{
				variableList.gridControlIncoming_Leave(null, null);
			}
		}

	}
}
