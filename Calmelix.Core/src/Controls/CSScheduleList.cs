// Xceed Grid

using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Xceed.Grid;


namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Summary description for CSScheduleList.
	/// </summary>
	public class CSScheduleList : System.Windows.Forms.UserControl
	{
		Modes mode;						

		/// <summary>
		/// Must be set by the hosting form before SaveScheduleEntry runs, because the save ends by
		/// asking it to requery its "list" tab.
		/// </summary>
		public TabBase callerServicesForm;

		/// <summary>
		/// Looked up once in the constructor under "SCHEDULES_ENTRY". Its DataSource names the
		/// lower grid's table, which both the save loop and the Leave handler walk row by row.
		/// </summary>
		private ClientInfo clientInfoEntry;

		/// <summary>
		/// Set only in Initialize(ServicesFilter). Nothing else here reads it or clientView, so
		/// later view changes from the combo do not update either field.
		/// </summary>
		private ClientInfo clientInfo;
		private ClientView clientView;

		// Control
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button buttonMoveBills;
		private System.Windows.Forms.Panel panelGrid;
		private System.Windows.Forms.Panel panelControls;
		private CSGridComboBox comboboxClientView;
		private System.Windows.Forms.Label labelClientView;
		private System.Windows.Forms.Splitter splitter;
		public CSDataGrid gridControlOutgoing;
		public CSDataGrid gridControlIncoming;

		/// <summary>
		/// Starts as an empty DataSet. BuildDataRow needs a "SCHEDULES" table in it, so CurrentRow
		/// only works once the DataSet setter has supplied one.
		/// </summary>
		DataSet dataset = new DataSet();

		ArrayList selectedIncomingBillIds = new ArrayList();
		ArrayList selectedOutgoingBillIds = new ArrayList();

		/// <summary>
		/// Records the view type last passed to LoadClientViews.
		/// </summary>
		ClientViewType clientViewType = ClientViewType.Schedule;

		/// <summary>
		/// Scratch row shared by SaveScheduleEntry and gridControlIncoming_Leave. Its value only
		/// means something inside the loop that last set it.
		/// </summary>
		System.Data.DataRow schedulesentryRow;

		public Modes Mode
		{
			set
			{ mode = value; }
			get
			{ return mode; }
		}

		#region Data
		
		public DataSet DataSet
		{
			get
			{
				return dataset;
			}

			// Only the upper grid is bound here; the lower grid gets its data from its ClientView.
			set
			{
				dataset = value;

				gridControlOutgoing.DataSet = value;
			}
		}

        public bool ReadOnly
        {
            // Both grids are always set together, so reading the upper one is enough.
            get
            {
                return gridControlOutgoing.ReadOnly;
            }

            set
            {
                gridControlIncoming.ReadOnly = value;
                gridControlOutgoing.ReadOnly = value;
            }
        }

		/// <summary>
		/// This returns a new, detached row copied from the focused upper-grid row; edits to it do
		/// not reach the table. It is null when the upper grid lacks focus or has no current cell.
		/// </summary>
		public System.Data.DataRow CurrentRow
		{
			get
			{
				// ContainsFocus is also true while an editor inside the upper grid has focus, so a
				// row being edited still counts.
				if (gridControlOutgoing.ContainsFocus)
					if (gridControlOutgoing.CurrentCell != null)
					{
						return BuildDataRow(gridControlOutgoing.CurrentCell.ParentRow);
					}

				return null;
			}
		}

		#endregion

		/// <summary>
		/// Konstruktor
		/// </summary> 

		public CSScheduleList()
        {
            InitializeComponent();

			// Resolved in the constructor so the lower grid's ClientInfo is ready before any
			// Initialize call assigns it.
			clientInfoEntry = ClientInfos.Instance.ClientInfoCollection["SCHEDULES_ENTRY"];

            // Font sizes come from the global settings. The combo and both grids use separate size
            // settings.
            comboboxClientView.Font = new Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm);

            gridControlIncoming.Font_Grid = new Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Grid);
            gridControlOutgoing.Font_Grid = new Font("MS Sans Serif", Settings.Instance.FontSize_ServicesForm_Grid);
        }


		#region Initial

		/// <summary>
		/// Forwards to both grids. Callers should pair it with EndInit.
		/// </summary>
		public void BeginInit()
		{
			gridControlIncoming.BeginInit();
			gridControlOutgoing.BeginInit();
		}

		public void EndInit()
		{
			gridControlIncoming.EndInit();
			gridControlOutgoing.EndInit();
		}

		/// <summary>
		/// The schedule views are loaded before the default is selected, since SelectedItem only
		/// takes an existing item.
		/// </summary>
		public void Initialize(ServicesFilter servicesFilter)
        {
			LoadClientViews(ClientViewType.Schedule);

			// Any failure in the lookups, binding or split sizing is logged through Log and not
			// thrown to the caller.
			try
			{
				// If the default name is not among the loaded items, the combo keeps no selection,
				// and the parameterless Initialize then falls back to the first view.
				comboboxClientView.SelectedItem = servicesFilter.DefaultClientView;

				clientInfo = ClientInfos.Instance.ClientInfoCollection["SCHEDULES"];
                clientView = ClientViews.Instance.ClientViewCollection[servicesFilter.DefaultClientView, "SCHEDULES"];

                Initialize();

				// Half the panel height is only a request; SetSplitPosition overrides it when the
				// upper list is empty.
				SetSplitPosition(panelGrid.Height / 2);
			}
			catch(Exception exc)
			{Log.Instance.HandleException(exc);}
			finally
			{Log.Instance.EndJob();}
		}

		/// <summary>
		/// Rebuilds the combo from every registered client view of the given type, in collection
		/// order. Clearing the items also drops the current selection.
		/// </summary>
		public void LoadClientViews(ClientViewType clientViewType)
        {
			this.clientViewType = clientViewType;

            comboboxClientView.Items.Clear();

			for(int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
			{
				if(ClientViews.Instance.ClientViewCollection[i].ClientViewType == clientViewType)
				{
					// Only translated names go into the combo. Initialize later uses the selected
					// name as the lookup key.
					comboboxClientView.Items.Add(ClientViews.Instance.ClientViewCollection[i].TranslatedName);
				}
			}
		}

		private void DisableEventing()
		{
			// Removing a handler that is not attached does nothing in C#, so this is harmless when
			// called twice.
			gridControlOutgoing.SelectedRowsChanged -= new EventHandler(gridControlOutgoing_SelectedRowsChanged);
	
		}

		private void EnableEventing()
		{
			gridControlOutgoing.SelectedRowsChanged += new EventHandler(gridControlOutgoing_SelectedRowsChanged);
		}

		/// <summary>
		/// Runs on startup and again each time the user commits a new view in the combo. Each run
		/// restyles both grids and rebinds the upper grid from the currently selected view.
		/// </summary>
		public void Initialize()
        {
			// The SelectedRowsChanged handler is detached while the grid is rebound, so rebinding
			// does not load the lower grid for half-set rows. EnableEventing must run exactly once
			// afterwards, or the handler is attached twice.
			DisableEventing();

			// Outgoing grid
			gridControlOutgoing.TitleRow.Text = "Előjegyzési időpontok";

            gridControlOutgoing.TitleRow.BackColor = Settings.Instance.OutgoingColor;
            gridControlOutgoing.TitleRow.ForeColor = SystemColors.ActiveCaptionText;

            gridControlOutgoing.DataRowStlye1.BackColor = Settings.Instance.OutgoingColor;
            gridControlOutgoing.DataRowStlye2.BackColor = SystemColors.Window;


            gridControlOutgoing.HasGroupByRow = false;
            gridControlOutgoing.HasInsertionRow = false;


			gridControlIncoming.TitleRow.Text = "A fent kiválasztott időpontra előjegyzett vendégek";

            // The lower title row takes OutgoingColor like the upper one; only its data rows use
            // IncomingColor.
            gridControlIncoming.TitleRow.BackColor = Settings.Instance.OutgoingColor;
            gridControlIncoming.TitleRow.ForeColor = SystemColors.ActiveCaptionText;

            gridControlIncoming.DataRowStlye1.BackColor = Settings.Instance.IncomingColor;
            gridControlIncoming.DataRowStlye2.BackColor = SystemColors.Window;


            gridControlIncoming.HasGroupByRow = false;

			// Only the lower grid's ClientInfo is set here. Its ClientView, and so its data, is
			// assigned when a slot is selected in the upper grid.
			gridControlIncoming.ClientInfo = clientInfoEntry;


			// Every mode falls back to the first view when none is selected.
			if(comboboxClientView.SelectedItem == null)
			{
				// With no schedule views loaded, index 0 does not exist and this assignment
				// throws.
				comboboxClientView.SelectedIndex = 0;
			}

            // The combo holds translated names, which are used here as the view key.
            gridControlOutgoing.ClientView = ClientViews.Instance.ClientViewCollection[comboboxClientView.SelectedItem.ToString(), "SCHEDULES"];
	
			// The PROJECT_ID, EMPLOYEE_ID and SERVICE_ID cells display names through lookup lists
			// keyed by id. The lower grid binds the same three lists when a slot is selected.
			gridControlOutgoing.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
			gridControlOutgoing.BindComboDatasource("EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
			gridControlOutgoing.BindComboDatasource("SERVICE_ID", DataPool.Instance.DatasetServices, "SERVICE_NAME", "SERVICE_ID", string.Empty, false);

		
			EnableEventing();
        }

		/// <summary>
		/// EditBoxok EditValue-jának beállítása Value-ként
		/// </summary> 
        public void FinishEditing()
        {
			// Commits pending editor values in both grids, lower grid first.
			gridControlIncoming.FinishEditing();		
			gridControlOutgoing.FinishEditing();
        }


		#endregion Initial

		
		// Event

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// A committed user choice in the combo rebinds the upper grid with the newly selected
		/// view.
		/// </summary>
		private void comboboxClientView_SelectionChangeCommitted(object sender, EventArgs e)
        {
			Log.Instance.BeginJob("Core-000258941");
			Initialize();
			Log.Instance.EndJob();
		}
		
		/// <summary>
		/// This handler does nothing, so width changes are copied only one way: from the lower grid
		/// to the upper one, in the handler below.
		/// </summary>
		private void gridControlOutgoing_ColumnWidthChanged(object sender, CSDataGrid.ColumnWidthChangedEventArgs e)
        {
		}

		/// <summary>
		/// Felszolgálási rend és Ajánlatok szélessége oszlopok szélességének igazítása Ajáníatosz szélessége szerint
		/// </summary> 
		private void gridControlIncoming_ColumnWidthChanged(object sender, CSDataGrid.ColumnWidthChangedEventArgs e)
        {
			// The upper grid follows the lower grid's column widths by field name, keeping the two
			// lists aligned.
			gridControlOutgoing.SetColumnWidth(e.Column.FieldName, e.Column.Width);
		}
		
        /// <summary>
        /// Tábla pénznemének beállítása minden megnyílvánuláson
        /// illetve változás esetén 
        /// </summary>
		public void SetCurrencyDigits()
		{
			// Only the upper grid is asked to apply currency digits.
			gridControlOutgoing.SetCurrencyDigits();
		}

        
        /// <summary>
        /// Nyomtatás
        /// </summary>
        public void Print()
        {
			// Gridek Print-je
			gridControlIncoming.Print();
			gridControlOutgoing.Print();
        }
		

		/// <summary>
		/// Writes each pending row of the lower grid's table through DataLayer: inserts Added rows,
		/// updates Modified rows and deletes Deleted rows. It then requeries the list tab and
		/// reselects the upper-grid slot that holds the last saved entry. The update call carries
		/// no PROJECT_ID, only the insert does.
		/// </summary>
		public void SaveScheduleEntry()
        {
			// With no DataSet on the lower grid, nothing is saved and no requery happens.
			if(gridControlIncoming.DataSet != null)
			{
				gridControlIncoming.FinishEditing();

				// -1 means no entry id is known yet; the reselection after the requery is skipped
				// while it stays -1.
				int schedule_entry_id = -1;

				for(int i = 0; i < gridControlIncoming.DataSet.Tables[clientInfoEntry.DataSource].Rows.Count; i++)
				{
					// Kept in a field so the Leave handler and this loop share the same current
					// row variable.
					schedulesentryRow = gridControlIncoming.DataSet.Tables[clientInfoEntry.DataSource].Rows[i];

					// Until a row is inserted or updated, the id falls back to the first row
					// already saved in the database. Each insert or update below overwrites it, so
					// it ends as the last saved row's id and is used to reselect the matching slot
					// after the requery.
					if(schedule_entry_id == -1)
						if(!(schedulesentryRow.RowState == DataRowState.Deleted 
							|| schedulesentryRow.RowState == DataRowState.Added))
						schedule_entry_id = Convert.ToInt32(schedulesentryRow["SCHEDULE_ENTRY_ID"]);

					// Each row is saved in its own try, so one failing row is logged and skipped.
					// AcceptChanges is not reached for it, so it stays pending and the rest are
					// still saved.
					try
					{
						// The id returned by the insert is written back before AcceptChanges, so
						// the row then holds its database key.
						if(schedulesentryRow.RowState == DataRowState.Added)
						{
							// The matching EndJob runs in the finally block below, whether or not
							// the insert succeeds.
							Log.Instance.BeginJob("Core-002513098");

						
							// The insert returns the new database id. Writing it into the row
							// makes the row's current value the real key.
							schedulesentryRow["SCHEDULE_ENTRY_ID"] = DataLayer.Instance.InsertScheduleEntry
								(
								schedulesentryRow["PROJECT_ID"],
								schedulesentryRow["EMPLOYEE_ID"],
								schedulesentryRow["SERVICE_ID"],
								schedulesentryRow["Customer_Partner_Name"],
								schedulesentryRow["FIRST_DATEDAY"],
								schedulesentryRow["First_Last_Time"],
								schedulesentryRow["REMARK"]
								);

							schedule_entry_id = Convert.ToInt32(schedulesentryRow["SCHEDULE_ENTRY_ID"]);
						}

						// A row just inserted is still Added here, so it is never also sent as an
						// update.
						if(schedulesentryRow.RowState == DataRowState.Modified)
						{
							Log.Instance.BeginJob("Core-002513817");


							// The id is taken from the row's current value, which for a Modified
							// row is its existing database key.
							DataLayer.Instance.UpdateScheduleEntry
								(
								schedulesentryRow["SCHEDULE_ENTRY_ID"],
								schedulesentryRow["EMPLOYEE_ID"],
								schedulesentryRow["SERVICE_ID"],
								schedulesentryRow["Customer_Partner_Name"],
								schedulesentryRow["FIRST_DATEDAY"],
								schedulesentryRow["First_Last_Time"],
								schedulesentryRow["REMARK"]
								);

							schedule_entry_id = Convert.ToInt32(schedulesentryRow["SCHEDULE_ENTRY_ID"]);
						}                        

						if(schedulesentryRow.RowState == DataRowState.Deleted)
						{
							Log.Instance.BeginJob("Core-002514556");

							// A deleted row only exposes its Original version; reading the current
							// value would throw.
							DataLayer.Instance.DeleteScheduleEntry(schedulesentryRow["SCHEDULE_ENTRY_ID", DataRowVersion.Original]);
							// AcceptChanges on a deleted row removes it from the table, so the
							// index is stepped back to avoid skipping the next row. If the delete
							// throws, this line is not reached and the row stays.
							i--; // törölt sor nem számít bele a sorok számába
						}

						// After this, the row is Unchanged (or removed, if it was deleted), so the
						// Leave handler no longer counts it as pending.
						schedulesentryRow.AcceptChanges();
					}
					catch(Exception exc)
					{Log.Instance.HandleException(exc);}
					finally
					{Log.Instance.EndJob(); }
				}

                // The requery replaces the upper grid's rows, so the saved slot has to be found
                // again below by its two schedule ids.
                callerServicesForm.InvokeMethod(callerServicesForm.Tabs("list"), TabBase.MethodType.Requery);


				// With no saved or existing entry the selection is left to the grid.
				if(schedule_entry_id != -1)
				{
					int employee_schedule_id;
					int service_schedule_id;

					// Resolves the saved entry to the two ids that identify its slot in the upper
					// grid, returned through out parameters.
					DataLayer.Instance.GetFirstSchedulesEntry(schedule_entry_id, out employee_schedule_id, out service_schedule_id);

					foreach(Xceed.Grid.DataRow row in gridControlOutgoing.DataRows)
					{
						// A slot without an employee schedule is compared as 0, so DBNull never
						// reaches Convert.
						int e_id = row.Cells["EMPLOYEE_SCHEDULE_ID"].Value == System.DBNull.Value ? 0 : Convert.ToInt32(row.Cells["EMPLOYEE_SCHEDULE_ID"].Value);

						if(e_id.Equals(employee_schedule_id))
						{
							// SERVICE_SCHEDULE_ID is converted directly, so every upper-grid row
							// is expected to have one.
							if(Convert.ToInt32(row.Cells["SERVICE_SCHEDULE_ID"].Value).Equals(service_schedule_id))
							{
								gridControlOutgoing.CurrentRow = row;
								// The selection is cleared before adding, so the found slot ends
								// up as the only selected row. This matches the upper grid's
								// SelectionMode.One.
								gridControlOutgoing.SelectedRows.Clear();
								gridControlOutgoing.SelectedRows.Add(row);

								// Only the first matching slot is selected.
								break;
							}
						}
					}
				}
			}
        }

		public void PrintPreview()
        {
            gridControlIncoming.PrintPreview();
            gridControlOutgoing.PrintPreview();
        }


        #region Splitter

        /// <summary>
        /// A left double click collapses the upper grid to MinSize, a middle one splits the panel
        /// in half, and a right one leaves MinExtra for the lower grid.
        /// </summary>
        private void splitter_MouseDown(object sender, MouseEventArgs e)
        {
			// Clicks == 2 limits each action to a double click; single clicks fall through and
			// leave the splitter alone.
			if(e.Clicks == 2 && e.Button == MouseButtons.Left)
			{
				splitter.SplitPosition = splitter.MinSize;
			}
			else if(e.Clicks == 2 && e.Button == MouseButtons.Middle)
			{
				splitter.SplitPosition = panelGrid.ClientRectangle.Height / 2;
			}
			else if(e.Clicks == 2 && e.Button == MouseButtons.Right)
			{
				// The upper grid grows as far as the splitter allows, leaving MinExtra pixels for
				// the lower grid.
				splitter.SplitPosition = panelGrid.ClientRectangle.Bottom - splitter.MinExtra;
			}
        }

		/// <summary>
		/// The upper grid's DataSource must be a DataView, or the cast throws.
		/// </summary>
		private void SetSplitPosition(int splitPosition)
        {
			if(((DataView)gridControlOutgoing.DataSource).Count == 0)
				splitPosition = splitter.MinSize;
			
			// When the list is empty, the position ends as half the panel height, because this
			// assignment comes after the MinSize one. A non-empty list keeps the requested value.
			if(((DataView)gridControlOutgoing.DataSource).Count == 0)
				splitPosition = panelGrid.ClientRectangle.Height / 2;

			splitter.SplitPosition = splitPosition;
		}

		#endregion Splitter

		#region Service operations

		private System.Data.DataRow BuildDataRow(CellRow cellRow)
        {
			// NewRow only creates the row from the SCHEDULES schema without adding it, and each
			// cell's FieldName must exist as a column there.
			System.Data.DataRow row = dataset.Tables["SCHEDULES"].NewRow();

			foreach(Cell cell in cellRow.Cells)
			{
				// Values are copied as they are, including DBNull; the DataRow applies its own
				// column type conversion.
				row[cell.FieldName] = cell.Value;

			}

			return row;
		}

		#endregion


		/// <summary>
		/// Designer layout. Most properties are read from the control's resources, and the grid,
		/// splitter and combo events are wired here. This includes the SelectedRowsChanged handler
		/// that Initialize detaches and reattaches.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSScheduleList));
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControlIncoming = new CSDataGrid();
			this.splitter = new System.Windows.Forms.Splitter();
			this.gridControlOutgoing = new CSDataGrid();
			this.panelControls = new System.Windows.Forms.Panel();
			this.buttonMoveBills = new System.Windows.Forms.Button();
			this.labelClientView = new System.Windows.Forms.Label();
			this.comboboxClientView = new CSGridComboBox();
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).BeginInit();
			this.panelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGrid
			// 
			this.panelGrid.AccessibleDescription = resources.GetString("panelGrid.AccessibleDescription");
			this.panelGrid.AccessibleName = resources.GetString("panelGrid.AccessibleName");
			this.panelGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelGrid.Anchor")));
			this.panelGrid.AutoScroll = ((bool)(resources.GetObject("panelGrid.AutoScroll")));
			this.panelGrid.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelGrid.AutoScrollMargin")));
			this.panelGrid.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelGrid.AutoScrollMinSize")));
			this.panelGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelGrid.BackgroundImage")));
			this.panelGrid.Controls.Add(this.gridControlIncoming);
			this.panelGrid.Controls.Add(this.splitter);
			this.panelGrid.Controls.Add(this.gridControlOutgoing);
			this.panelGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelGrid.Dock")));
			this.panelGrid.Enabled = ((bool)(resources.GetObject("panelGrid.Enabled")));
			this.panelGrid.Font = ((System.Drawing.Font)(resources.GetObject("panelGrid.Font")));
			this.panelGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelGrid.ImeMode")));
			this.panelGrid.Location = ((System.Drawing.Point)(resources.GetObject("panelGrid.Location")));
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelGrid.RightToLeft")));
			this.panelGrid.Size = ((System.Drawing.Size)(resources.GetObject("panelGrid.Size")));
			this.panelGrid.TabIndex = ((int)(resources.GetObject("panelGrid.TabIndex")));
			this.panelGrid.Text = resources.GetString("panelGrid.Text");
			this.panelGrid.Visible = ((bool)(resources.GetObject("panelGrid.Visible")));
			// 
			// gridControlIncoming
			// 
			this.gridControlIncoming.AccessibleDescription = resources.GetString("gridControlIncoming.AccessibleDescription");
			this.gridControlIncoming.AccessibleName = resources.GetString("gridControlIncoming.AccessibleName");
			this.gridControlIncoming.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlIncoming.Anchor")));
			this.gridControlIncoming.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlIncoming.BackgroundImage")));
			this.gridControlIncoming.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlIncoming.BackgroundImageAlignment")));
			this.gridControlIncoming.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlIncoming.BackgroundImageStyle")));
			this.gridControlIncoming.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControlIncoming.ClientInfo = null;
			this.gridControlIncoming.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControlIncoming.Dock")));
			this.gridControlIncoming.Enabled = ((bool)(resources.GetObject("gridControlIncoming.Enabled")));
			this.gridControlIncoming.Font = ((System.Drawing.Font)(resources.GetObject("gridControlIncoming.Font")));
			this.gridControlIncoming.HasGroupByRow = true;
			this.gridControlIncoming.HasInsertionRow = true;
			this.gridControlIncoming.HasSumRow = true;
			this.gridControlIncoming.HasTitleRow = true;
			this.gridControlIncoming.HideSelection = false;
			this.gridControlIncoming.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlIncoming.HorizontalAlignment")));
			this.gridControlIncoming.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlIncoming.ImeMode")));
			this.gridControlIncoming.Location = ((System.Drawing.Point)(resources.GetObject("gridControlIncoming.Location")));
			this.gridControlIncoming.Name = "gridControlIncoming";
			this.gridControlIncoming.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControlIncoming.RightToLeft")));
			this.gridControlIncoming.RowSelectorPane.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlIncoming.RowSelectorPane.BackgroundImage")));
			this.gridControlIncoming.RowSelectorPane.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlIncoming.RowSelectorPane.BackgroundImageAlignment")));
			this.gridControlIncoming.RowSelectorPane.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlIncoming.RowSelectorPane.BackgroundImageStyle")));
			this.gridControlIncoming.RowSelectorPane.CurrentImageIndex = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.CurrentImageIndex")));
			this.gridControlIncoming.RowSelectorPane.DefaultImageIndex = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.DefaultImageIndex")));
			this.gridControlIncoming.RowSelectorPane.EditImageIndex = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.EditImageIndex")));
			this.gridControlIncoming.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlIncoming.RowSelectorPane.Font")));
			this.gridControlIncoming.RowSelectorPane.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlIncoming.RowSelectorPane.HorizontalAlignment")));
			this.gridControlIncoming.RowSelectorPane.InsertImageIndex = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.InsertImageIndex")));
			this.gridControlIncoming.RowSelectorPane.SelectedImageIndex = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.SelectedImageIndex")));
			this.gridControlIncoming.RowSelectorPane.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlIncoming.RowSelectorPane.VerticalAlignment")));
			this.gridControlIncoming.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.Width")));
			this.gridControlIncoming.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControlIncoming.Size = ((System.Drawing.Size)(resources.GetObject("gridControlIncoming.Size")));
			this.gridControlIncoming.TabIndex = ((int)(resources.GetObject("gridControlIncoming.TabIndex")));
			this.gridControlIncoming.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlIncoming.VerticalAlignment")));
			this.gridControlIncoming.Visible = ((bool)(resources.GetObject("gridControlIncoming.Visible")));
			this.gridControlIncoming.GroupAdded += new Xceed.Grid.GroupAddedEventHandler(this.gridControlIncoming_GroupAdded);
			this.gridControlIncoming.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlIncoming_InitializingNewDataRow);
			this.gridControlIncoming.Leave += new System.EventHandler(this.gridControlIncoming_Leave);
			this.gridControlIncoming.GroupingUpdated += new System.EventHandler(this.gridControlIncoming_GroupingUpdated);
			// 
			// splitter
			// 
			this.splitter.AccessibleDescription = resources.GetString("splitter.AccessibleDescription");
			this.splitter.AccessibleName = resources.GetString("splitter.AccessibleName");
			this.splitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter.Anchor")));
			this.splitter.BackColor = System.Drawing.Color.Gold;
			this.splitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter.BackgroundImage")));
			this.splitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter.Dock")));
			this.splitter.Enabled = ((bool)(resources.GetObject("splitter.Enabled")));
			this.splitter.Font = ((System.Drawing.Font)(resources.GetObject("splitter.Font")));
			this.splitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter.ImeMode")));
			this.splitter.Location = ((System.Drawing.Point)(resources.GetObject("splitter.Location")));
			this.splitter.MinExtra = ((int)(resources.GetObject("splitter.MinExtra")));
			this.splitter.MinSize = ((int)(resources.GetObject("splitter.MinSize")));
			this.splitter.Name = "splitter";
			this.splitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter.RightToLeft")));
			this.splitter.Size = ((System.Drawing.Size)(resources.GetObject("splitter.Size")));
			this.splitter.TabIndex = ((int)(resources.GetObject("splitter.TabIndex")));
			this.splitter.TabStop = false;
			this.splitter.Visible = ((bool)(resources.GetObject("splitter.Visible")));
			this.splitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
			// 
			// gridControlOutgoing
			// 
			this.gridControlOutgoing.AccessibleDescription = resources.GetString("gridControlOutgoing.AccessibleDescription");
			this.gridControlOutgoing.AccessibleName = resources.GetString("gridControlOutgoing.AccessibleName");
			this.gridControlOutgoing.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlOutgoing.Anchor")));
			this.gridControlOutgoing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlOutgoing.BackgroundImage")));
			this.gridControlOutgoing.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlOutgoing.BackgroundImageAlignment")));
			this.gridControlOutgoing.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlOutgoing.BackgroundImageStyle")));
			this.gridControlOutgoing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControlOutgoing.ClientInfo = null;
			this.gridControlOutgoing.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControlOutgoing.Dock")));
			this.gridControlOutgoing.Enabled = ((bool)(resources.GetObject("gridControlOutgoing.Enabled")));
			this.gridControlOutgoing.Font = ((System.Drawing.Font)(resources.GetObject("gridControlOutgoing.Font")));
			this.gridControlOutgoing.HasGroupByRow = true;
			this.gridControlOutgoing.HasInsertionRow = true;
			this.gridControlOutgoing.HasSumRow = true;
			this.gridControlOutgoing.HasTitleRow = true;
			this.gridControlOutgoing.HideSelection = false;
			this.gridControlOutgoing.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlOutgoing.HorizontalAlignment")));
			this.gridControlOutgoing.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlOutgoing.ImeMode")));
			this.gridControlOutgoing.Location = ((System.Drawing.Point)(resources.GetObject("gridControlOutgoing.Location")));
			this.gridControlOutgoing.Name = "gridControlOutgoing";
			this.gridControlOutgoing.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControlOutgoing.RightToLeft")));
			this.gridControlOutgoing.RowSelectorPane.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlOutgoing.RowSelectorPane.BackgroundImage")));
			this.gridControlOutgoing.RowSelectorPane.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlOutgoing.RowSelectorPane.BackgroundImageAlignment")));
			this.gridControlOutgoing.RowSelectorPane.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlOutgoing.RowSelectorPane.BackgroundImageStyle")));
			this.gridControlOutgoing.RowSelectorPane.CurrentImageIndex = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.CurrentImageIndex")));
			this.gridControlOutgoing.RowSelectorPane.DefaultImageIndex = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.DefaultImageIndex")));
			this.gridControlOutgoing.RowSelectorPane.EditImageIndex = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.EditImageIndex")));
			this.gridControlOutgoing.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Font")));
			this.gridControlOutgoing.RowSelectorPane.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlOutgoing.RowSelectorPane.HorizontalAlignment")));
			this.gridControlOutgoing.RowSelectorPane.InsertImageIndex = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.InsertImageIndex")));
			this.gridControlOutgoing.RowSelectorPane.SelectedImageIndex = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.SelectedImageIndex")));
			this.gridControlOutgoing.RowSelectorPane.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlOutgoing.RowSelectorPane.VerticalAlignment")));
			this.gridControlOutgoing.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Width")));
			this.gridControlOutgoing.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridControlOutgoing.Size = ((System.Drawing.Size)(resources.GetObject("gridControlOutgoing.Size")));
			this.gridControlOutgoing.TabIndex = ((int)(resources.GetObject("gridControlOutgoing.TabIndex")));
			this.gridControlOutgoing.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlOutgoing.VerticalAlignment")));
			this.gridControlOutgoing.Visible = ((bool)(resources.GetObject("gridControlOutgoing.Visible")));
			this.gridControlOutgoing.Click += new System.EventHandler(this.gridControlOutgoing_Click);
			this.gridControlOutgoing.GroupAdded += new Xceed.Grid.GroupAddedEventHandler(this.gridControlOutgoing_GroupAdded);
			this.gridControlOutgoing.CurrentRowChanged += new System.EventHandler(this.gridControlOutgoing_CurrentRowChanged);
			this.gridControlOutgoing.GroupingUpdated += new System.EventHandler(this.gridControlOutgoing_GroupingUpdated);
			this.gridControlOutgoing.SelectedRowsChanged += new System.EventHandler(this.gridControlOutgoing_SelectedRowsChanged);
			// 
			// panelControls
			// 
			this.panelControls.AccessibleDescription = resources.GetString("panelControls.AccessibleDescription");
			this.panelControls.AccessibleName = resources.GetString("panelControls.AccessibleName");
			this.panelControls.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelControls.Anchor")));
			this.panelControls.AutoScroll = ((bool)(resources.GetObject("panelControls.AutoScroll")));
			this.panelControls.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelControls.AutoScrollMargin")));
			this.panelControls.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelControls.AutoScrollMinSize")));
			this.panelControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelControls.BackgroundImage")));
			this.panelControls.Controls.Add(this.buttonMoveBills);
			this.panelControls.Controls.Add(this.labelClientView);
			this.panelControls.Controls.Add(this.comboboxClientView);
			this.panelControls.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelControls.Dock")));
			this.panelControls.Enabled = ((bool)(resources.GetObject("panelControls.Enabled")));
			this.panelControls.Font = ((System.Drawing.Font)(resources.GetObject("panelControls.Font")));
			this.panelControls.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelControls.ImeMode")));
			this.panelControls.Location = ((System.Drawing.Point)(resources.GetObject("panelControls.Location")));
			this.panelControls.Name = "panelControls";
			this.panelControls.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelControls.RightToLeft")));
			this.panelControls.Size = ((System.Drawing.Size)(resources.GetObject("panelControls.Size")));
			this.panelControls.TabIndex = ((int)(resources.GetObject("panelControls.TabIndex")));
			this.panelControls.Text = resources.GetString("panelControls.Text");
			this.panelControls.Visible = ((bool)(resources.GetObject("panelControls.Visible")));
			// 
			// buttonMoveBills
			// 
			this.buttonMoveBills.AccessibleDescription = resources.GetString("buttonMoveBills.AccessibleDescription");
			this.buttonMoveBills.AccessibleName = resources.GetString("buttonMoveBills.AccessibleName");
			this.buttonMoveBills.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonMoveBills.Anchor")));
			this.buttonMoveBills.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMoveBills.BackgroundImage")));
			this.buttonMoveBills.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonMoveBills.Dock")));
			this.buttonMoveBills.Enabled = ((bool)(resources.GetObject("buttonMoveBills.Enabled")));
			this.buttonMoveBills.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonMoveBills.FlatStyle")));
			this.buttonMoveBills.Font = ((System.Drawing.Font)(resources.GetObject("buttonMoveBills.Font")));
			this.buttonMoveBills.Image = ((System.Drawing.Image)(resources.GetObject("buttonMoveBills.Image")));
			this.buttonMoveBills.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonMoveBills.ImageAlign")));
			this.buttonMoveBills.ImageIndex = ((int)(resources.GetObject("buttonMoveBills.ImageIndex")));
			this.buttonMoveBills.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonMoveBills.ImeMode")));
			this.buttonMoveBills.Location = ((System.Drawing.Point)(resources.GetObject("buttonMoveBills.Location")));
			this.buttonMoveBills.Name = "buttonMoveBills";
			this.buttonMoveBills.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonMoveBills.RightToLeft")));
			this.buttonMoveBills.Size = ((System.Drawing.Size)(resources.GetObject("buttonMoveBills.Size")));
			this.buttonMoveBills.TabIndex = ((int)(resources.GetObject("buttonMoveBills.TabIndex")));
			this.buttonMoveBills.Text = resources.GetString("buttonMoveBills.Text");
			this.buttonMoveBills.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonMoveBills.TextAlign")));
			this.buttonMoveBills.Visible = ((bool)(resources.GetObject("buttonMoveBills.Visible")));
			// 
			// labelClientView
			// 
			this.labelClientView.AccessibleDescription = resources.GetString("labelClientView.AccessibleDescription");
			this.labelClientView.AccessibleName = resources.GetString("labelClientView.AccessibleName");
			this.labelClientView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelClientView.Anchor")));
			this.labelClientView.AutoSize = ((bool)(resources.GetObject("labelClientView.AutoSize")));
			this.labelClientView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClientView.Dock")));
			this.labelClientView.Enabled = ((bool)(resources.GetObject("labelClientView.Enabled")));
			this.labelClientView.Font = ((System.Drawing.Font)(resources.GetObject("labelClientView.Font")));
			this.labelClientView.Image = ((System.Drawing.Image)(resources.GetObject("labelClientView.Image")));
			this.labelClientView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClientView.ImageAlign")));
			this.labelClientView.ImageIndex = ((int)(resources.GetObject("labelClientView.ImageIndex")));
			this.labelClientView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelClientView.ImeMode")));
			this.labelClientView.Location = ((System.Drawing.Point)(resources.GetObject("labelClientView.Location")));
			this.labelClientView.Name = "labelClientView";
			this.labelClientView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelClientView.RightToLeft")));
			this.labelClientView.Size = ((System.Drawing.Size)(resources.GetObject("labelClientView.Size")));
			this.labelClientView.TabIndex = ((int)(resources.GetObject("labelClientView.TabIndex")));
			this.labelClientView.Text = resources.GetString("labelClientView.Text");
			this.labelClientView.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClientView.TextAlign")));
			this.labelClientView.Visible = ((bool)(resources.GetObject("labelClientView.Visible")));
			// 
			// comboboxClientView
			// 
			this.comboboxClientView.AccessibleDescription = resources.GetString("comboboxClientView.AccessibleDescription");
			this.comboboxClientView.AccessibleName = resources.GetString("comboboxClientView.AccessibleName");
			this.comboboxClientView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboboxClientView.Anchor")));
			this.comboboxClientView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboboxClientView.BackgroundImage")));
			this.comboboxClientView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboboxClientView.Dock")));
			this.comboboxClientView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxClientView.Enabled = ((bool)(resources.GetObject("comboboxClientView.Enabled")));
			this.comboboxClientView.Font = ((System.Drawing.Font)(resources.GetObject("comboboxClientView.Font")));
			this.comboboxClientView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("comboboxClientView.ImageAlign")));
			this.comboboxClientView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboboxClientView.ImeMode")));
			this.comboboxClientView.IntegralHeight = ((bool)(resources.GetObject("comboboxClientView.IntegralHeight")));
			this.comboboxClientView.ItemHeight = ((int)(resources.GetObject("comboboxClientView.ItemHeight")));
			this.comboboxClientView.Location = ((System.Drawing.Point)(resources.GetObject("comboboxClientView.Location")));
			this.comboboxClientView.MaxDropDownItems = ((int)(resources.GetObject("comboboxClientView.MaxDropDownItems")));
			this.comboboxClientView.MaxLength = ((int)(resources.GetObject("comboboxClientView.MaxLength")));
			this.comboboxClientView.Name = "comboboxClientView";
			this.comboboxClientView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboboxClientView.RightToLeft")));
			this.comboboxClientView.Size = ((System.Drawing.Size)(resources.GetObject("comboboxClientView.Size")));
			this.comboboxClientView.TabIndex = ((int)(resources.GetObject("comboboxClientView.TabIndex")));
			this.comboboxClientView.Text = resources.GetString("comboboxClientView.Text");
			this.comboboxClientView.Visible = ((bool)(resources.GetObject("comboboxClientView.Visible")));
			this.comboboxClientView.SelectionChangeCommitted += new System.EventHandler(this.comboboxClientView_SelectionChangeCommitted);
			// 
			// CSScheduleList
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.panelControls);
			this.Controls.Add(this.panelGrid);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CSScheduleList";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).EndInit();
			this.panelControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void gridControlOutgoing_Click(object sender, EventArgs e)
        {
		}

		private void gridControlOutgoing_CurrentRowChanged(object sender, EventArgs e)
        {
		}

		/// <summary>
		/// Selecting a group header row stops all processing, so the lower grid keeps the previous
		/// slot's guests until a data row is chosen.
		/// </summary>
		private void gridControlOutgoing_SelectedRowsChanged(object sender, System.EventArgs e)
        {
			// Check group rows.
			foreach(Row row in gridControlOutgoing.SelectedRows)
			{
				if(row is GroupManagerRow)
				{
					return;
				}
			}

			// The upper grid allows only one selected row, so this normally runs once. With more
			// rows, the last one would decide what the lower grid shows.
			foreach(Xceed.Grid.DataRow dataRow in gridControlOutgoing.SelectedRows)
			{	
				// A failing row is logged, and the lower grid may be left with only some of its
				// parameters or bindings updated.
				try
				{
					// The view parameters pick which bookings the lower grid shows; they must be
					// set before its ClientView is assigned below, which loads that data.
					DataLayer.Instance.SetViewParam("VP_SCHEDULE_ENTRIES", "SERVICE_SCHEDULE_ID", Convert.ToInt32(dataRow.Cells["SERVICE_SCHEDULE_ID"].Value));
				    
				
					// A slot without an employee schedule passes null, so the lower grid is not
					// filtered by employee.
					if(dataRow.Cells["EMPLOYEE_SCHEDULE_ID"].Value == System.DBNull.Value)
					{
						// The cast picks the string overload so that an explicit null is passed.
						DataLayer.Instance.SetViewParam("VP_SCHEDULE_ENTRIES", "EMPLOYEE_SCHEDULE_ID", (string)null);
					}
					else
					{
						DataLayer.Instance.SetViewParam("VP_SCHEDULE_ENTRIES", "EMPLOYEE_SCHEDULE_ID", Convert.ToInt32(dataRow.Cells["EMPLOYEE_SCHEDULE_ID"].Value));
					}				
                    				
					// The lower grid's ClientInfo is set again on every selection, before its view
					// is assigned.
					gridControlIncoming.ClientInfo = clientInfoEntry;
					gridControlIncoming.ClientView = ClientViews.Instance.ClientViewCollection["SCHEDULES_ENTRY", "SCHEDULES"];

					gridControlIncoming.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
					gridControlIncoming.BindComboDatasource("SERVICE_ID", DataPool.Instance.DatasetServices, "SERVICE_NAME", "SERVICE_ID", string.Empty, false);
		            
                    gridControlIncoming.BindComboDatasource("EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
                    
                    // The cell is picked by position, so the highlighted column depends on the
                    // column order of the "SCHEDULES_ENTRY" view.
                    gridControlIncoming.InsertionRow.Cells[4].BackColor = System.Drawing.Color.Gold;
				}
				catch(Exception exc)
				{Log.Instance.HandleException(exc);}
			}
		}

		/// <summary>
		/// Fills a new lower-grid row from the single selected slot: its project, employee and
		/// service, its date, and a time range built from the slot start plus its default length.
		/// </summary>
		private void gridControlIncoming_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
			// A new booking is only prefilled when exactly one slot is selected; otherwise the
			// user is notified and the row stays empty.
			if(gridControlOutgoing.SelectedRows.Count != 1)
			{
				Log.Instance.NotifyUser("Core-002547451");
				return;
			}

			// The cast expects a data row. Group rows never reach here, because selecting one
			// stops SelectedRowsChanged before the lower grid is bound.
			Xceed.Grid.DataRow selectedRow = (Xceed.Grid.DataRow) gridControlOutgoing.SelectedRows[0];
	
			try
			{
				// A DBNull start time makes this cast throw. The catch logs it, and no cell of the
				// new row has been filled at that point.
				DateTime firstDateTime = (DateTime) selectedRow.Cells["FIRST_DATETIME"].Value;
				// DEFAULT_TIME_LENGTH is in minutes. For example, 09:30 with 45 gives "09:30 -
				// 10:15"; past midnight the end time wraps, e.g. 23:30 with 60 gives "23:30 -
				// 00:30".
				TimeSpan lastTime = new TimeSpan(0, Convert.ToInt32(selectedRow.Cells["DEFAULT_TIME_LENGTH"].Value), 0);
				
				e.DataRow.Cells["PROJECT_ID"].Value = selectedRow.Cells["PROJECT_ID"].Value;
				e.DataRow.Cells["EMPLOYEE_ID"].Value = selectedRow.Cells["EMPLOYEE_ID"].Value;
				e.DataRow.Cells["SERVICE_ID"].Value = selectedRow.Cells["SERVICE_ID"].Value;
				// The date is stored as text in yyyy.MM.dd form, e.g. "2024.03.05"; the save
				// passes this text on as is.
				e.DataRow.Cells["FIRST_DATEDAY"].Value = firstDateTime.ToString("yyyy.MM.dd");
				// The time range is stored as one text value in "HH:mm - HH:mm" form.
				e.DataRow.Cells["FIRST_LAST_TIME"].Value = firstDateTime.ToString("HH:mm") + " - " + firstDateTime.Add(lastTime).ToString("HH:mm");
				
		
			}
			catch(Exception exc)
			{
				Log.Instance.HandleException(exc);
			}	
		}

		private void gridControlIncoming_GroupAdded(object sender, Xceed.Grid.GroupAddedEventArgs e)
		{
			
						
		}

		private void gridControlIncoming_GroupingUpdated(object sender, System.EventArgs e)
		{

		}

		private void gridControlOutgoing_GroupAdded(object sender, Xceed.Grid.GroupAddedEventArgs e)
		{
		}

		private void gridControlOutgoing_GroupingUpdated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Handler signature for a row-selector double click that passes the clicked row.
		/// </summary>
		public delegate void RowSelector_DoubleClickEventHandler(object sender, RowSelector_DoubleClickEventArgs e);

		/// <summary>
		/// Carries a System.Data.DataRow that is fixed at construction and exposed read-only.
		/// </summary>
		public class RowSelector_DoubleClickEventArgs : EventArgs
		{
			System.Data.DataRow dataRow;

			public System.Data.DataRow DataRow
			{
				get{ return dataRow;}
			}

			public RowSelector_DoubleClickEventArgs(System.Data.DataRow dataRow)
			{
				this.dataRow = dataRow;
			}
		}

		/// <summary>
		/// Values accepted by the Mode property.
		/// </summary>
		public enum Modes {Financial, Variable, AccountReport, full, filter};

		/// <summary>
		/// On leaving the lower grid, any Added, Modified or Deleted row counts as unsaved. Yes
		/// saves them all, and No discards every pending change in the table, not only the last
		/// edit.
		/// </summary>
		public void gridControlIncoming_Leave(object sender, EventArgs e)
		{
			// A lower grid without a DataSet is skipped, so leaving it before any slot is loaded
			// asks nothing.
			if(gridControlIncoming.DataSet != null)
			{   
				// Pending editor values are committed first so they are counted as changes.
				gridControlIncoming.FinishEditing();

				// Counts rows that are Added, Modified or Deleted. Unchanged and Detached rows are
				// not counted.
				int size = 0; 

				for(int i = 0; i < gridControlIncoming.DataSet.Tables[clientInfoEntry.DataSource].Rows.Count; i++)
				{
					schedulesentryRow = gridControlIncoming.DataSet.Tables[clientInfoEntry.DataSource].Rows[i];

					if(schedulesentryRow.RowState == DataRowState.Added)
						size ++;

					if(schedulesentryRow.RowState == DataRowState.Modified)
						size ++;

					if(schedulesentryRow.RowState == DataRowState.Deleted)
						size ++;
				}

				if(size > 0)
				{
					// Answering Yes runs the full save, which also requeries the list tab and
					// reselects the slot.
					if(Log.Instance.NotifyUser("Core-002549748", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						SaveScheduleEntry();
					}
					else
					{
						// RejectChanges removes Added rows and returns Modified and Deleted rows
						// to their original values.
						gridControlIncoming.DataSet.Tables[clientInfoEntry.DataSource].RejectChanges();
					}
				}
			}
		}

	}
}
