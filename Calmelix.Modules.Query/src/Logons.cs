/*
 * Shows logon records in one query tab, in one of two modes picked by radio buttons: open logons
 * with no logoff time, or one employee's logons within a date range. The constructor puts the
 * tab's data set, client info and client view into the base class slots under the "view" index and
 * registers Requery as the tab's requery method. A mode switch, a date change or an employee
 * choice each calls Requery. Requery rebuilds the select text and parameters from the current mode
 * and controls, refills the data set and rebinds the grid. The refresh timer is enabled while the
 * tab is active and disabled when it is left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Data;
using Oracle.DataAccess.Client;
using Xceed.Grid;
using Calmelix.Core;



namespace Calmelix.Modules.Query
{
	/// <summary>
	/// Query tab that lists either the current logons or one employee's logons between two dates.
	/// </summary>
	public class Logons : TabBase
	{
		#region Enums

		/// <summary>
		/// LoggedIn filters on rows with no logoff time. Diary filters by the selected employee and
		/// the picker date range.
		/// </summary>
		public enum Modes
			{
				LoggedIn = 0, 
				Diary = 1
			};

		#endregion // Enums

		#region Constructor

		public Logons() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Unused tabs are removed
			RemoveTab(list);
			RemoveTab(filter);

			// This runs after InitializeComponent, which sets this.Text, so the view tab carries
			// the window title.
			view.Text = this.Text;
			// This overrides the true value that InitializeComponent assigns, so it must stay
			// after that call.
			ComboBoxFilter_Visible = false;

			// Create data set for view
			((object[]) dataSources)[(int) tabs["view"]] = new DataSet();

			// Set ClientInfo and ClientView references
			clientInfos[(int) tabs["view"]] = ClientInfos.Instance.ClientInfoCollection["LOGONS"];
			// The data set, client info and client view all sit in slots at the same tabs["view"]
			// index, and Requery reads all three from there.
			clientViews[(int) tabs["view"]] = ClientViews.Instance.ClientViewCollection["LOGONS", "CORE"];

			// Methods
			AddMethod((int) tabs["view"], new EventHandler(Requery), MethodType.Requery);

			// Initialize date picker values
			dateTimePickerFrom.Value = DateTime.Today.AddMonths(-1);
			// The handler is attached only after the From value is set, so setting the initial
			// value does not start a query.
			dateTimePickerFrom.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
			dateTimePickerTo.Value = DateTime.Today;
			dateTimePickerTo.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);

			// Grid title 
			gridControlLogons.TitleRow.Text = "Bejelentkezések";

			// Default statuses
			radiobuttonLoggedIn.Checked = true;

			// The combo box is bound before any query because Diary mode reads its SelectedValue
			// as the employee parameter.
			BindEmployees();
			SetClientUIProperties("Logons", false);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}

		#endregion Constructor

		#region Public methods

		public override void OnTabBaseActivate()
		{
           base.OnTabBaseActivate();

			// The refresh timer runs only while this tab is active and stops again when the tab is
			// left.
			timerRefresh.Enabled = true;
		}

		public override void OnTabBaseLeave()
		{
            base.OnTabBaseLeave();

			timerRefresh.Enabled = false;
		}
		
		#endregion Public methods

		#region Private methods

        /// <summary>
        /// ValueMember makes SelectedValue the EMPLOYEE_ID of the chosen row, which Requery passes
        /// as the first Diary parameter. DisplayMember makes the list show EMPLOYEE_NAME.
        /// </summary>
        private void BindEmployees()
        {
            comboBoxEmployees.DataSource = DataPool.Instance.Employees.Tables["EMPLOYEES"];
            comboBoxEmployees.ValueMember = "EMPLOYEE_ID";
            comboBoxEmployees.DisplayMember = "EMPLOYEE_NAME";
        }

		/// <summary>
		/// Runs the logon query for the current mode. It enables or disables the Diary controls,
		/// picks the WHERE clause and positional parameters, and resets the data set. It then joins
		/// Select, DataSource, Where and OrderBy into the command text, fills a table named by
		/// DataSource and binds the grid. It is registered as the view tab's requery method and is
		/// also called by the control handlers.
		/// </summary>
		void Requery(object sender, EventArgs e)
		{
            try
            {
                // Every path ends the job in the finally block, and any failure in the query is
                // passed to the log rather than raised.
                Log.Instance.BeginJob("Query-00073744");

                // Employee related controls enabled only in Diary mode
                dateTimePickerFrom.Enabled = (mode == Modes.Diary);
                dateTimePickerTo.Enabled = (mode == Modes.Diary);
                comboBoxEmployees.Enabled = (mode == Modes.Diary);

                DataLayer.Instance.RefreshLogons();

                // Mode reads the same mode field used just above, so this branch matches the
                // enabled state of the controls.
                if (Mode == Modes.LoggedIn)
                {
                    clientInfos[(int)tabs["view"]].Where = " WHERE LOGOFF_TIME IS NULL";
                    // Parameters are cleared because the adapter's select command is shared, so
                    // values left over from a diary query would otherwise still be attached.
                    DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Clear();
                }
                else if (Mode == Modes.Diary)
                {
                    // The :1, :2 and :3 placeholders are bound by position, in the order the
                    // parameters are added below, so that order must match the WHERE text.
                    clientInfos[(int)tabs["view"]].Where = " WHERE EMPLOYEE_ID = :1 AND LOGON_TIME BETWEEN :2 AND :3";
                    DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Clear();
                    // SelectedValue holds the EMPLOYEE_ID column value because of the ValueMember
                    // set in BindEmployees.
                    DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Add(new OracleParameter("employeeId", comboBoxEmployees.SelectedValue));
                    DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Add(new OracleParameter("dateFrom", dateTimePickerFrom.Value));
                    // The upper bound is moved one day past the chosen date because BETWEEN is
                    // inclusive and the picker date has no time part; picking 2024-03-10 as the
                    // last date gives 2024-03-11, so logons during the 10th are included.
                    DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Add(new OracleParameter("dateTo", dateTimePickerTo.Value.AddDays(1)));
                }

                ((DataSet)((object[])dataSources)[(int)tabs["view"]]).Reset();

                // The select text is rebuilt on every call from the pieces of the client info, so
                // the Where set above must be assigned before this line.
                DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfos[(int)tabs["view"]].Select
                    + clientInfos[(int)tabs["view"]].DataSource
                    + clientInfos[(int)tabs["view"]].Where
                    + clientInfos[(int)tabs["view"]].OrderBy;

                // The data set was reset first so that this fill replaces the rows rather than
                // adding to the previous result.
                DataLayer.Instance.DataAdapter.Fill((DataSet)((object[])dataSources)[(int)tabs["view"]], clientInfos[(int)tabs["view"]].DataSource);

                // The grid gets the data set and client view after every fill, so it shows the
                // table that was just loaded.
                gridControlLogons.DataSet = (DataSet)((object[])dataSources)[(int)tabs["view"]];
                gridControlLogons.ClientView = clientViews[(int)tabs["view"]];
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

	
		#endregion Private methods

        #region Public properties

        /// <summary>
        /// The setter only stores the value. The controls and the grid change on the next Requery,
        /// which is why the radio button handlers call it right after setting Mode.
        /// </summary>
        public Modes Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }



        #endregion Public properties

        #region Private data

        /// <summary>
        /// The default enum value is 0, so the window starts in LoggedIn mode.
        /// </summary>
        private Modes mode = new Modes();
    private System.Data.DataSet employees = new DataSet();

		/// <summary>
		/// InitializeComponent gives this timer a 20000 ms interval (20 seconds) and sets its
		/// SynchronizingObject to this form, so Elapsed is raised on the form's thread.
		/// </summary>
		private System.Timers.Timer timerRefresh;
		private Calmelix.Core.Controls.CSDataGrid gridControlLogons;
		private System.Windows.Forms.GroupBox groupboxModes;
		private System.Windows.Forms.Panel panelModes;
		private System.Windows.Forms.Label labelEmployee;
		private System.Windows.Forms.DateTimePicker dateTimePickerTo;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
		private System.Windows.Forms.Label labelFrom;
		private System.Windows.Forms.RadioButton radiobuttonLoggedIn;
		private System.Windows.Forms.RadioButton radiobuttonDiary;
		private Calmelix.Core.Controls.CSGridComboBox comboBoxEmployees;
		private System.Windows.Forms.Panel panel3;
		private Xceed.Grid.TextRow textRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.TextRow textRow2;
		private Xceed.Grid.VisualGridElementStyle visualGridElementStyle1;
		private Xceed.Grid.VisualGridElementStyle visualGridElementStyle2;
		private Xceed.Grid.DataRow dataRow1;
		private System.ComponentModel.IContainer components;

        #endregion Private data

        #region Control handlers

        private void timerRefresh_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
		}

		private void radiobuttonLoggedIn_Click(object sender, System.EventArgs e)
		{
			// Click also fires on a button that is already checked, and a query is sent only when
			// the button is checked afterwards.
			if (radiobuttonLoggedIn.Checked)
			{
				// Send current logons query by employee
				Mode = Modes.LoggedIn;
				Requery(this, new EventArgs());
			}
		}

		/// <summary>
		/// Works like the LoggedIn handler: only a checked Diary button switches the mode and
		/// requeries. That requery also enables the date pickers and the employee list.
		/// </summary>
		private void radiobuttonDiary_Click(object sender, System.EventArgs e)
		{
			if (radiobuttonDiary.Checked)
			{
				// Send current logons diary by employee
				Mode = Modes.Diary;
				Requery(this, new EventArgs());
			}
		}

		/// <summary>
		/// Both pickers share this handler, so a change in either date reruns the query.
		/// </summary>
		private void dateTimePicker_ValueChanged(object sender, System.EventArgs e)
		{
			Requery(this, new EventArgs());
		}

		/// <summary>
		/// SelectionChangeCommitted is raised only for a choice the user makes, not when the
		/// binding in BindEmployees sets the selection, so binding alone does not start a query.
		/// </summary>
		private void comboBoxEmployees_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			Requery(this, new EventArgs());
		}
		#endregion Control handlers

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Logons));
			this.timerRefresh = new System.Timers.Timer();
			this.gridControlLogons = new Calmelix.Core.Controls.CSDataGrid();
			this.groupboxModes = new System.Windows.Forms.GroupBox();
			this.panelModes = new System.Windows.Forms.Panel();
			this.labelEmployee = new System.Windows.Forms.Label();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.labelTo = new System.Windows.Forms.Label();
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.labelFrom = new System.Windows.Forms.Label();
			this.radiobuttonLoggedIn = new System.Windows.Forms.RadioButton();
			this.radiobuttonDiary = new System.Windows.Forms.RadioButton();
			this.comboBoxEmployees = new Calmelix.Core.Controls.CSGridComboBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.textRow1 = new Xceed.Grid.TextRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.textRow2 = new Xceed.Grid.TextRow();
			this.visualGridElementStyle1 = new Xceed.Grid.VisualGridElementStyle();
			this.visualGridElementStyle2 = new Xceed.Grid.VisualGridElementStyle();
			this.dataRow1 = new Xceed.Grid.DataRow();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timerRefresh)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlLogons)).BeginInit();
			this.groupboxModes.SuspendLayout();
			this.panelModes.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// list
			// 
            this.list.Size = new System.Drawing.Size(780, 536);
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			this.comboBoxFilter.Visible = false;
			// 
			// view
			// 
			this.view.Controls.Add(this.panel3);
            this.view.Size = new System.Drawing.Size(780, 536);
			this.view.Controls.SetChildIndex(this.panel3, 0);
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
			// timerRefresh
			// 
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 20000;
			this.timerRefresh.SynchronizingObject = this;
			this.timerRefresh.Elapsed += new System.Timers.ElapsedEventHandler(this.timerRefresh_Elapsed);
			// 
			// gridControlLogons
			// 
			this.gridControlLogons.AlwaysInvisible = false;
			this.gridControlLogons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridControlLogons.ClientInfo = null;
            this.gridControlLogons.ClientView = null;
			this.gridControlLogons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlLogons.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlLogons.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlLogons.HasGroupByRow = false;
			this.gridControlLogons.HasInsertionRow = false;
			this.gridControlLogons.HasSumRow = true;
			this.gridControlLogons.HasTitleRow = true;
			this.gridControlLogons.Location = new System.Drawing.Point(0, 0);
			this.gridControlLogons.Name = "gridControlLogons";
			this.gridControlLogons.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlLogons.RowSelectorPane.Width = 32;
			this.gridControlLogons.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlLogons.Size = new System.Drawing.Size(780, 536);
			this.gridControlLogons.TabIndex = 7;
			this.gridControlLogons.Visible = false;
			// 
			// groupboxModes
			// 
			this.groupboxModes.Controls.Add(this.panelModes);
			this.groupboxModes.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupboxModes.Location = new System.Drawing.Point(560, 0);
			this.groupboxModes.Name = "groupboxModes";
            this.groupboxModes.Size = new System.Drawing.Size(220, 536);
			this.groupboxModes.TabIndex = 6;
			this.groupboxModes.TabStop = false;
			// 
			// panelModes
			// 
			this.panelModes.Controls.Add(this.labelEmployee);
			this.panelModes.Controls.Add(this.dateTimePickerTo);
			this.panelModes.Controls.Add(this.labelTo);
			this.panelModes.Controls.Add(this.dateTimePickerFrom);
			this.panelModes.Controls.Add(this.labelFrom);
			this.panelModes.Controls.Add(this.radiobuttonLoggedIn);
			this.panelModes.Controls.Add(this.radiobuttonDiary);
			this.panelModes.Controls.Add(this.comboBoxEmployees);
			this.panelModes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelModes.Location = new System.Drawing.Point(3, 16);
			this.panelModes.Name = "panelModes";
            this.panelModes.Size = new System.Drawing.Size(214, 517);
			this.panelModes.TabIndex = 1;
			// 
			// labelEmployee
			// 
			this.labelEmployee.Location = new System.Drawing.Point(4, 60);
			this.labelEmployee.Name = "labelEmployee";
			this.labelEmployee.Size = new System.Drawing.Size(204, 16);
			this.labelEmployee.TabIndex = 9;
			this.labelEmployee.Text = "Alkalmazott";
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Enabled = false;
			this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerTo.Location = new System.Drawing.Point(120, 128);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(88, 20);
			this.dateTimePickerTo.TabIndex = 8;
			this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
			// 
			// labelTo
			// 
			this.labelTo.Location = new System.Drawing.Point(120, 108);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(88, 16);
			this.labelTo.TabIndex = 7;
			this.labelTo.Text = "Utolsó dátum";
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Enabled = false;
			this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerFrom.Location = new System.Drawing.Point(4, 128);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.Size = new System.Drawing.Size(88, 20);
			this.dateTimePickerFrom.TabIndex = 6;
			this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
			// 
			// labelFrom
			// 
			this.labelFrom.Location = new System.Drawing.Point(4, 108);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(88, 16);
			this.labelFrom.TabIndex = 5;
			this.labelFrom.Text = "Kezdő dátum";
			// 
			// radiobuttonLoggedIn
			// 
			this.radiobuttonLoggedIn.Location = new System.Drawing.Point(4, 4);
			this.radiobuttonLoggedIn.Name = "radiobuttonLoggedIn";
			this.radiobuttonLoggedIn.Size = new System.Drawing.Size(204, 24);
			this.radiobuttonLoggedIn.TabIndex = 0;
			this.radiobuttonLoggedIn.Text = "Bejelentkezett alkalmazottak";
			this.radiobuttonLoggedIn.Click += new System.EventHandler(this.radiobuttonLoggedIn_Click);
			// 
			// radiobuttonDiary
			// 
			this.radiobuttonDiary.Location = new System.Drawing.Point(4, 28);
			this.radiobuttonDiary.Name = "radiobuttonDiary";
			this.radiobuttonDiary.Size = new System.Drawing.Size(204, 24);
			this.radiobuttonDiary.TabIndex = 1;
			this.radiobuttonDiary.Text = "Napló";
			this.radiobuttonDiary.Click += new System.EventHandler(this.radiobuttonDiary_Click);
			// 
			// comboBoxEmployees
			// 
			this.comboBoxEmployees.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboBoxEmployees.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEmployees.Enabled = false;
			this.comboBoxEmployees.Location = new System.Drawing.Point(4, 80);
			this.comboBoxEmployees.MaxDropDownItems = 20;
			this.comboBoxEmployees.Name = "comboBoxEmployees";
			this.comboBoxEmployees.Size = new System.Drawing.Size(204, 21);
			this.comboBoxEmployees.TabIndex = 4;
			this.comboBoxEmployees.SelectionChangeCommitted += new System.EventHandler(this.comboBoxEmployees_SelectionChangeCommitted);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.groupboxModes);
			this.panel3.Controls.Add(this.gridControlLogons);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(780, 536);
			this.panel3.TabIndex = 8;
			// 
			// textRow1
			// 
			this.textRow1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.textRow1.CanBeCurrent = true;
			this.textRow1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.textRow1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.textRow1.Height = 23;
			this.textRow1.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.textRow1.Text = "";
			this.textRow1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.columnManagerRow1.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// textRow2
			// 
			this.textRow2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.textRow2.ReadOnly = true;
			this.textRow2.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// visualGridElementStyle1
			// 
			this.visualGridElementStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// visualGridElementStyle2
			// 
			this.visualGridElementStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// dataRow1
			// 
			this.dataRow1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.dataRow1.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// Logons
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "Logons";
			this.Text = "Bejelentkezett Alkalmazottak";
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.timerRefresh)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlLogons)).EndInit();
			this.groupboxModes.ResumeLayout(false);
			this.panelModes.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRow1)).EndInit();
			this.ResumeLayout(false);

		}

        #endregion Windows Form Designer generated code
	}
}
