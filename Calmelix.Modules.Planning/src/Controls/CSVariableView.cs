/*
 * Edits the current row of a DataView of bills: a project tree docked on the left and detail group
 * boxes on the right are bound, column by column, to whatever row the control's CurrencyManager
 * for that view points at. Setting DataView rebinds every control in the bindings list. Delete,
 * Undo and FinishEditing change the row or its pending edits and then call Position_Changed, which
 * enables or disables the groups from the row state and the RIGHT4BILL right and colors the panel
 * by BILL_DIRECTION. Choosing a variable type copies type data into the row, and choosing a tree
 * node moves the row to that project and company, asking first for rows that already existed.
 * DataView must be set before any method that indexes BindingContext with it.
 */
namespace Calmelix.Modules.Planning.Controls
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using Calmelix.Core;
	using Calmelix.Core.Controls;

	/// <summary>
	/// Position, edit and removal calls here all go through BindingContext[dataview], the same
	/// CurrencyManager the control bindings use, so moving its Position changes which row every
	/// bound control shows.
	/// </summary>
	public class CSVariableView : System.Windows.Forms.UserControl
	{
		#region Properties

		/// <summary>
		/// Setting a non-null view rebinds all mapped controls to it; setting null skips
		/// BindControls, so the controls keep their bindings to the previous view.
		/// </summary>
		public DataView DataView
		{
			get
			{
				return dataview;
			}
			set
			{
				dataview = value;
				if ( dataview != null )
				{
					BindControls();
				}
			}
		}
		/// <summary>
		/// The bindings are cleared first because adding a second Binding for the same control
		/// property throws, so assigning a new view would otherwise fail on its first rebind.
		/// </summary>
		private void BindControls()
		{
			foreach ( BindingMap bindingMap in bindings )
			{
				bindingMap.Control.DataBindings.Clear();
			}
			if ( dataview != null )
			{
				foreach ( BindingMap bindingMap in bindings )
				{
					bindingMap.Control.DataBindings.Add( new Binding( bindingMap.PropertyName, dataview, bindingMap.DataMember ) );
				}
			}
		}

		/// <summary>
		/// Reading this has a side effect: it shows or hides the detail panel, splitter and tree
		/// through HasCurrentRow. Current throws when the manager has no current item, for example
		/// on an empty view, and the catch turns that into null.
		/// </summary>
		public DataRow CurrentRow
		{
			get
			{
				try
				{
					DataRow row = ( (DataRowView)BindingContext[dataview].Current ).Row;
					HasCurrentRow( true );
					return row;
				}
				catch
				{
					HasCurrentRow( false );
					return null;
				}
			}
		}
		#endregion

		#region Private variables

		private DataView dataview;
		/// <summary>
		/// Holds BindingMap entries of control, property name and column name; the constructor
		/// fills it and BindControls replays it against each new view.
		/// </summary>
		private ArrayList bindings = new ArrayList();

		public TabBase parentTabBase;

		public CSProjectSelector projectSelector;
		private Splitter splitter1;
		private Panel panel;
		private GroupBox groupBoxHeader;
		private Panel panelHeader;
		private TextBox textBoxGenSerialNumber;
		private Label labelGenSerialNumber;
		private GroupBox groupBoxRemark;
		private Panel panelRemark;
		private TextBox textBoxRemark;
		private GroupBox groupBoxStatus;
		private Panel panelStatus;
		private CSComboBox comboBoxStatus;
		private GroupBox groupBoxDirection;
		private Panel panelDirection;
		private RadioButton radioButtonIncoming;
		private RadioButton radioButtonOutgoing;
		private Label labelStatus;
		private Panel panelDates;
		private CSDateTimePicker dateTimePickerFulfillment;
		private Label labelDate;
		private Label labelVariableType;
		private CSComboBox comboBoxVariableType;
		private Panel panel1;
		private TextBox textBoxNetSum;
		private TextBox textBoxMeasureUnit;
		private Label labelNetSum;
		private Label labelMeasureUnit;
		private GroupBox groupBoxDate;
		private GroupBox groupBoxData;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// While true, moving an existing row to another project asks the user first; an OK answer
		/// clears it, so later moves in this control happen without asking.
		/// </summary>
		public bool projectIdChangeWarning = true;

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Loads the project tree and the two lookup lists, registers the seven bindings, and
		/// starts with every editing group disabled and the detail area hidden until a row becomes
		/// current. Exceptions are logged only when MainForm.Instance exists and are swallowed
		/// otherwise.
		/// </summary>
		public CSVariableView()
		{
			InitializeComponent();
			try
			{
				projectSelector.Projects = DataPool.Instance.GetProjects("ALL_PROJECTS");
				comboBoxVariableType.BindComboDatasource( DataPool.Instance.VariableTypes, "NATURAL_BILL_TYPE_NAME", "NATURAL_BILL_TYPE_ID", string.Empty, string.Empty, false );
				comboBoxStatus.BindComboDatasource( DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, string.Empty, false );

				bindings.Add( new BindingMap( comboBoxVariableType, "SelectedValue", "NATURAL_BILL_TYPE_ID" ) );
				bindings.Add( new BindingMap( comboBoxStatus, "SelectedValue", "BILL_STATUS" ) );
				bindings.Add( new BindingMap( textBoxGenSerialNumber, "Text", "BILL_ID" ) );
				bindings.Add( new BindingMap( textBoxMeasureUnit, "Text", "MEASURE_UNIT" ) );
				bindings.Add( new BindingMap( textBoxNetSum, "Text", "NET_SUM" ) );
				bindings.Add( new BindingMap( textBoxRemark, "Text", "REMARK" ) );
				bindings.Add( new BindingMap( dateTimePickerFulfillment, "Value", "FULFILLMENT_DATE" ) );

				dateTimePickerFulfillment.Checked = false;

				// Index -1 leaves both combos empty until a bound row supplies a value.
				comboBoxVariableType.SelectedIndex = -1;
				comboBoxStatus.SelectedIndex = -1;

				projectSelector.TreeView_Enabled = false;
				groupBoxHeader.Enabled = false;
				groupBoxDirection.Enabled = false;
				groupBoxStatus.Enabled = false;
				groupBoxDate.Enabled = false;
				groupBoxRemark.Enabled = false;
				textBoxNetSum.Enabled = false;
				textBoxGenSerialNumber.Enabled = false;
				textBoxMeasureUnit.Enabled = false;

				HasCurrentRow( false );
			}
			catch ( Exception ex )
			{
				if ( MainForm.Instance != null )
				{
					Log.Instance.HandleException( ex );
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Call before the caller fills or reloads the view so bound controls do not follow each
		/// change; pair with EndInit, which resumes binding and requests position -1.
		/// </summary>
		public void BeginInit()
		{
			BindingContext[dataview].SuspendBinding();
		}

		public void EndInit()
		{
			BindingContext[dataview].ResumeBinding();

			BindingContext[dataview].Position = -1;
		}
		/// <summary>
		///  apply changes on tableView
		/// </summary>
		public void FinishEditing()
		{
			// EndCurrentEdit only runs when a row is current, since there is nothing to commit
			// otherwise; committing can turn an Unchanged row into Modified, which changes what
			// Position_Changed enables.
			if ( dataview != null )
			{
				if ( CurrentRow != null )
				{
					BindingContext[dataview].EndCurrentEdit(); // to be sure that all changes are applied
				}
				Position_Changed( BindingContext[dataview], new EventArgs() ); // position has to be changed to enable/disable the controls
			}
		}
		/// <summary>
		/// New
		/// </summary>
		public void New()
		{
			// BILL_ID gets int.MaxValue as a temporary key so MoveToIDobj can find the new row,
			// here with the filter "BILL_ID = 2147483647". RIGHT4BILL is set to read-write, and
			// PROJECT_ID is filled only when the tree has a project selected.
			DataRow newrow = dataview.Table.NewRow();
			newrow["BILL_ID"] = int.MaxValue;
			newrow["NET_SUM"] = 0;
			newrow["RIGHT4BILL"] = "BILL_READ_WRITE";
			if ( projectSelector.SelectedProjectId != null )
			{
				newrow["PROJECT_ID"] = projectSelector.SelectedProjectId;
			}
			dataview.Table.Rows.Add( newrow );

			// MoveToIDobj moves to the first row the filter returns, so the new row becomes
			// current through the binding manager rather than by index.
			MoveToIDobj( newrow["BILL_ID"] );
		}

		/// <summary>
		/// Copy
		/// </summary>
		public void Copy()
		{
			// not used
		}

		/// <summary>
		/// Delete
		/// </summary>
		public void Delete()
		{
			if ( CurrentRow != null )
			{
				// The handler is taken off during RemoveAt so the position shift caused by the
				// removal does not run it, and is then called once explicitly against the new
				// current row. Removing an Added row drops it from the table; other rows are
				// marked Deleted.
				BindingContext[dataview].PositionChanged -= new EventHandler( Position_Changed );
				BindingContext[dataview].RemoveAt( BindingContext[dataview].Position );
				BindingContext[dataview].PositionChanged += new EventHandler( Position_Changed );

				Position_Changed( BindingContext[dataview], new EventArgs() );
			}
		}

		/// <summary>
		/// Undo
		/// </summary>
		public void Undo()
		{
			// Bubble help is switched off while columns are rewritten and restored in the finally
			// block, even if the restore throws.
			bool bubbleHelpEnabled = BubbleHelp.Enabled;
			BubbleHelp.Enabled = false;
			try
			{
				DataRow dataRow = CurrentRow;
				if ( dataRow.HasVersion( DataRowVersion.Original ) )
				{
					foreach ( DataColumn dataColumn in dataview.Table.Columns )
					{
						// Every column is copied back from its Original version. An Added row has
						// no Original version, so it is left as it is.
						dataRow[dataColumn.ColumnName] = dataRow[dataColumn.ColumnName, DataRowVersion.Original];
					}
				}

				Position_Changed( BindingContext[dataview], new EventArgs() );
			}
			finally
			{
				BubbleHelp.Enabled = bubbleHelpEnabled;
			}
		}

		public void Position_Changed( object sender, EventArgs e )
		{
			// Stays false when no row is current, in which case nothing below runs and the
			// controls keep their last state.
			bool enableControl = false;
			DataRow currentRow = CurrentRow;
			if ( currentRow != null )
			{
				// Only the exact value BILL_READ_WRITE grants editing; DBNull or any other right
				// yields false.
				enableControl = currentRow["RIGHT4BILL"].Equals( "BILL_READ_WRITE" );
				// DataRowState 
				switch ( DataLayer.GetDataRowState( currentRow ) )
				{
					// Unchanged and Modified rows get the same treatment: header, tree, direction
					// and date are locked, and data, status and remark follow the row's right.
					case DataRowState.Unchanged:
					{
						projectSelector.TreeView_Enabled = false;
						groupBoxHeader.Enabled = false;

						// enabled
						groupBoxData.Enabled = enableControl;
						textBoxNetSum.Enabled = enableControl;
						groupBoxStatus.Enabled = enableControl;
						groupBoxDirection.Enabled = false;
						radioButtonIncoming.Enabled = false;
						radioButtonOutgoing.Enabled = false;
						groupBoxDate.Enabled = false;
						groupBoxRemark.Enabled = enableControl;

						break;
					}
					case DataRowState.Modified:
					{
						projectSelector.TreeView_Enabled = false;
						groupBoxHeader.Enabled = false;

						// enabled
						groupBoxData.Enabled = enableControl;
						textBoxNetSum.Enabled = enableControl;
						groupBoxStatus.Enabled = enableControl;
						groupBoxDirection.Enabled = false;
						radioButtonIncoming.Enabled = false;
						radioButtonOutgoing.Enabled = false;
						groupBoxDate.Enabled = false;
						groupBoxRemark.Enabled = enableControl;
						break;
					}
					// An Added row is editable regardless of RIGHT4BILL, except the measure unit,
					// which comes from the variable type, and the direction radios.
					case DataRowState.Added:
					{
						projectSelector.TreeView_Enabled = true; // new variable can be moved to any folder in the same tab
						groupBoxHeader.Enabled = true; // new variable can be edited

						textBoxMeasureUnit.Enabled = false;

						// enabled or disabled
						groupBoxData.Enabled = true;
						textBoxNetSum.Enabled = true;
						groupBoxStatus.Enabled = true;
						groupBoxDirection.Enabled = false;
						radioButtonIncoming.Enabled = false;
						radioButtonOutgoing.Enabled = false;
						groupBoxDate.Enabled = true;
						groupBoxRemark.Enabled = true;

						break;
					}
					// normally this state will not occur
					case DataRowState.Detached | DataRowState.Unchanged:
						break;
				}
				// selected project

				projectSelector.SelectedProjectId = currentRow["PROJECT_ID"];

				// direction
				if ( currentRow["BILL_DIRECTION"].Equals( "OUTGOING" ) )
				{
					radioButtonOutgoing.Checked = true;
					panel.BackColor = Settings.Instance.OutgoingColor;
				}
				else if ( currentRow["BILL_DIRECTION"].Equals( "INCOMING" ) )
				{
					radioButtonIncoming.Checked = true;
					panel.BackColor = Settings.Instance.IncomingColor;
				}
				else
				{
					radioButtonOutgoing.Checked = false;
					radioButtonIncoming.Checked = false;
					panel.BackColor = SystemColors.Control;
				}
			}
		}

		/// <summary>
		/// The panel, splitter and tree are shown or hidden together so the view is either a full
		/// editor or empty.
		/// </summary>
		protected void HasCurrentRow( bool hcr )
		{
			panel.Visible = hcr;
			splitter1.Visible = hcr;
			projectSelector.Visible = hcr;
		}

		public void MoveToRow( DataRow variableRow )
		{
			// DataView.Find searches the view's sort key, so the view must be sorted by BILL_ID;
			// it returns -1 when the row is not in the view, for example when a RowFilter hides
			// it.
			BindingContext[dataview].Position = dataview.Find( variableRow["BILL_ID"] );
		}

		public void MoveToIDobj( object billId )
		{
			// Null and DBNull ids are ignored, as is an id that matches no table row, leaving the
			// position unchanged.
			if ( billId != null && !billId.Equals( DBNull.Value ) )
			{
				DataRow[] variableRow = dataview.Table.Select( "BILL_ID = " + billId.ToString() );
				if ( variableRow.Length >= 1 )
				{
					MoveToRow( variableRow[0] );
				}
			}
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// comboBoxVariableType update: currentRow that represents the variable is updated
		/// with the values from NATURAL_BILL_TYPES table
		/// </summary>
		private void comboBoxVariableType_SelectionChangeCommitted( object sender, System.EventArgs e )
		{
			// Rows.Find looks up the selected id by the primary key of NATURAL_BILL_TYPES. The
			// type's id, direction and measure unit are copied into the current row, so the
			// disabled measure unit box is fed only from here. For example, a type whose
			// BILL_DIRECTION is INCOMING checks radioButtonIncoming and uses IncomingColor.
			DataRow naturalBillTypeRow = DataPool.Instance.VariableTypes.Tables["NATURAL_BILL_TYPES"].Rows.Find( comboBoxVariableType.SelectedValue );
			DataRow variableRow = ( (DataRowView)BindingContext[dataview].Current ).Row;
			variableRow["NATURAL_BILL_TYPE_ID"] = naturalBillTypeRow["NATURAL_BILL_TYPE_ID"];
			variableRow["BILL_DIRECTION"] = naturalBillTypeRow["BILL_DIRECTION"];
			variableRow["MEASURE_UNIT"] = naturalBillTypeRow["MEASURE_UNIT"];

			if ( variableRow["BILL_DIRECTION"].Equals( "OUTGOING" ) )
			{
				radioButtonOutgoing.Checked = true;
			}
			else if ( variableRow["BILL_DIRECTION"].Equals( "INCOMING" ) )
			{
				radioButtonIncoming.Checked = true;
			}
			else
			{
				radioButtonOutgoing.Checked = false;
				radioButtonIncoming.Checked = false;
			}

			if ( radioButtonOutgoing.Checked )
			{
				this.BackColor = Settings.Instance.OutgoingColor;
			}
			else if ( radioButtonIncoming.Checked )
			{
				this.BackColor = Settings.Instance.IncomingColor;
			}
			else
			{
				this.BackColor = SystemColors.Control;
			}
		}

		private void projectSelector_AfterSelect( object sender, System.Windows.Forms.TreeViewEventArgs e )
		{
			if ( CurrentRow != null )
			{
				BindingContext[dataview].EndCurrentEdit(); // to be sure that all changes are applied
			}

			// Project ids are compared as integers, so the move logic runs only when the row has
			// no project or a different one. Example: a row in project 5 with 7 picked and the
			// warning on; OK moves it to 7 and turns the warning off, while Ignore reselects 5 in
			// the tree.
			DataRow variableRow = ( (DataRowView)BindingContext[dataview].Current ).Row;
			if ( variableRow["PROJECT_ID"] == null || variableRow["PROJECT_ID"].Equals( DBNull.Value ) || Convert.ToInt32( variableRow["PROJECT_ID"] ) != Convert.ToInt32( projectSelector.SelectedProjectId ) )
			{
				// if we are editing an existing bill, a warning message
				// will be shown that this bill will be moved to a different
				// folder. If Yes is selected, the bill will be moved.
				DialogResult dialogResult = DialogResult.Cancel;

				// Short-circuit order matters: Added rows and a disabled warning skip the prompt
				// and leave dialogResult at Cancel, so neither follow-up branch runs; otherwise
				// any answer except Ignore applies the move.
				if ( CurrentRow.RowState == DataRowState.Added || ( !projectIdChangeWarning || ( dialogResult = Log.Instance.NotifyUser( "Bill-00322196", "Bill-00322251", "Bill-00322271", "Bill-00322279" ) ) != DialogResult.Ignore ) )
				{
					// Ok button is pressed on messageBox -->
					// a warning is not shown until Ignore message not selected
					if ( dialogResult == DialogResult.OK )
					{
						projectIdChangeWarning = false;
					}

					// The type list is refiltered before the company changes, either when the
					// row's company differs from the selected one or when the row has none.
					if ( !variableRow["COMPANY_ID"].Equals( projectSelector.SelectedCompanyId ) || variableRow["COMPANY_ID"] == DBNull.Value )
					{
						FilterComboBoxes( projectSelector.SelectedCompanyId );
					}

					variableRow["PROJECT_ID"] = projectSelector.SelectedProjectId;

					// COMPANY_ID is only written when it is missing or differs as an integer, so
					// an equal value does not touch the row again.
					if ( variableRow["COMPANY_ID"] == null || variableRow["COMPANY_ID"].Equals( DBNull.Value ) || Convert.ToInt32( variableRow["COMPANY_ID"] ) != Convert.ToInt32( projectSelector.SelectedCompanyId ) )
					{
						variableRow["COMPANY_ID"] = projectSelector.SelectedCompanyId;
					}
				}
				// User selects cancel because he wants to edit the Project_ID
				if ( dialogResult == DialogResult.Ignore )
				{
					projectSelector.SelectedProjectId = variableRow["PROJECT_ID"];
				}
			}
		}

		/// <summary>
		/// FilterComboBoxes filters comboBoxes
		/// according to the company_id values
		/// </summary>
		/// <param name="companyId"></param>
		private void FilterComboBoxes( object companyId )
		{
			// due sorting of comboBox and assigning
			// DataView from Deals table a value is lost
			// thus it needs to be assigned back
			object variableType = comboBoxVariableType.Text;

			// DBNull removes the filter; any other id is formatted into the filter text, so 12
			// gives "COMPANY_ID = 12".
			if ( companyId == DBNull.Value )
			{
				( (DataView)comboBoxVariableType.DataSource ).RowFilter = string.Empty;
			}
			else
			{
				( (DataView)comboBoxVariableType.DataSource ).RowFilter = string.Format( "COMPANY_ID = {0}", companyId );
			}
			if ( variableType == null )
			{
				comboBoxVariableType.SelectedIndex = -1;
			}
			else
			{
				// FindStringExact returns -1 when the saved type name is not in the filtered list;
				// the Text assignment is the fallback for that case.
				comboBoxVariableType.SelectedIndex = comboBoxVariableType.FindStringExact( variableType.ToString() );
				if ( comboBoxVariableType.SelectedIndex == -1 )
				{
					comboBoxVariableType.Text = variableType.ToString();
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSVariableView));
			this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel = new System.Windows.Forms.Panel();
			this.groupBoxData = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBoxNetSum = new System.Windows.Forms.TextBox();
			this.textBoxMeasureUnit = new System.Windows.Forms.TextBox();
			this.labelNetSum = new System.Windows.Forms.Label();
			this.labelMeasureUnit = new System.Windows.Forms.Label();
			this.groupBoxDate = new System.Windows.Forms.GroupBox();
			this.panelDates = new System.Windows.Forms.Panel();
			this.dateTimePickerFulfillment = new Calmelix.Core.Controls.CSDateTimePicker();
			this.labelDate = new System.Windows.Forms.Label();
			this.groupBoxStatus = new System.Windows.Forms.GroupBox();
			this.panelStatus = new System.Windows.Forms.Panel();
			this.labelStatus = new System.Windows.Forms.Label();
			this.comboBoxStatus = new Calmelix.Core.Controls.CSComboBox();
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.panelDirection = new System.Windows.Forms.Panel();
			this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
			this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
			this.groupBoxRemark = new System.Windows.Forms.GroupBox();
			this.panelRemark = new System.Windows.Forms.Panel();
			this.textBoxRemark = new System.Windows.Forms.TextBox();
			this.groupBoxHeader = new System.Windows.Forms.GroupBox();
			this.panelHeader = new System.Windows.Forms.Panel();
			this.comboBoxVariableType = new Calmelix.Core.Controls.CSComboBox();
			this.labelVariableType = new System.Windows.Forms.Label();
			this.textBoxGenSerialNumber = new System.Windows.Forms.TextBox();
			this.labelGenSerialNumber = new System.Windows.Forms.Label();
			this.panel.SuspendLayout();
			this.groupBoxData.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBoxDate.SuspendLayout();
			this.panelDates.SuspendLayout();
			this.groupBoxStatus.SuspendLayout();
			this.panelStatus.SuspendLayout();
			this.groupBoxDirection.SuspendLayout();
			this.panelDirection.SuspendLayout();
			this.groupBoxRemark.SuspendLayout();
			this.panelRemark.SuspendLayout();
			this.groupBoxHeader.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// projectSelector
			// 
			this.projectSelector.AllowDrop = true;
			this.projectSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.projectSelector.Location = new System.Drawing.Point(0, 0);
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.CompanyAndFolderAndProject;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.SelectedProjectId = ((object)(resources.GetObject("projectSelector.SelectedProjectId")));
			this.projectSelector.Size = new System.Drawing.Size(285, 600);
			this.projectSelector.TabIndex = 35;
			this.projectSelector.Title = "A változó az alábbi folderben van:";
			this.projectSelector.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterSelect);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.Gold;
			this.splitter1.Location = new System.Drawing.Point(285, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 600);
			this.splitter1.TabIndex = 36;
			this.splitter1.TabStop = false;
			// 
			// panel
			// 
			this.panel.Controls.Add(this.groupBoxData);
			this.panel.Controls.Add(this.groupBoxDate);
			this.panel.Controls.Add(this.groupBoxStatus);
			this.panel.Controls.Add(this.groupBoxDirection);
			this.panel.Controls.Add(this.groupBoxRemark);
			this.panel.Controls.Add(this.groupBoxHeader);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(239, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(561, 600);
			this.panel.TabIndex = 37;
			// 
			// groupBoxData
			// 
			this.groupBoxData.Controls.Add(this.panel1);
			this.groupBoxData.Location = new System.Drawing.Point(0, 192);
			this.groupBoxData.Name = "groupBoxData";
			this.groupBoxData.Size = new System.Drawing.Size(360, 76);
			this.groupBoxData.TabIndex = 19;
			this.groupBoxData.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textBoxNetSum);
			this.panel1.Controls.Add(this.textBoxMeasureUnit);
			this.panel1.Controls.Add(this.labelNetSum);
			this.panel1.Controls.Add(this.labelMeasureUnit);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(354, 57);
			this.panel1.TabIndex = 0;
			// 
			// textBoxNetSum
			// 
			this.textBoxNetSum.Location = new System.Drawing.Point(112, 32);
			this.textBoxNetSum.Name = "textBoxNetSum";
			this.textBoxNetSum.TabIndex = 25;
			this.textBoxNetSum.Text = "";
			// 
			// textBoxMeasureUnit
			// 
			this.textBoxMeasureUnit.Enabled = false;
			this.textBoxMeasureUnit.Location = new System.Drawing.Point(112, 4);
			this.textBoxMeasureUnit.Name = "textBoxMeasureUnit";
			this.textBoxMeasureUnit.TabIndex = 24;
			this.textBoxMeasureUnit.Text = "";
			// 
			// labelNetSum
			// 
			this.labelNetSum.Location = new System.Drawing.Point(4, 32);
			this.labelNetSum.Name = "labelNetSum";
			this.labelNetSum.Size = new System.Drawing.Size(104, 16);
			this.labelNetSum.TabIndex = 23;
			this.labelNetSum.Text = "Érték";
			// 
			// labelMeasureUnit
			// 
			this.labelMeasureUnit.Location = new System.Drawing.Point(4, 4);
			this.labelMeasureUnit.Name = "labelMeasureUnit";
			this.labelMeasureUnit.Size = new System.Drawing.Size(104, 16);
			this.labelMeasureUnit.TabIndex = 22;
			this.labelMeasureUnit.Text = "Mértékegység";
			// 
			// groupBoxDate
			// 
			this.groupBoxDate.Controls.Add(this.panelDates);
			this.groupBoxDate.Location = new System.Drawing.Point(0, 136);
			this.groupBoxDate.Name = "groupBoxDate";
			this.groupBoxDate.Size = new System.Drawing.Size(360, 56);
			this.groupBoxDate.TabIndex = 18;
			this.groupBoxDate.TabStop = false;
			// 
			// panelDates
			// 
			this.panelDates.Controls.Add(this.dateTimePickerFulfillment);
			this.panelDates.Controls.Add(this.labelDate);
			this.panelDates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDates.Location = new System.Drawing.Point(3, 16);
			this.panelDates.Name = "panelDates";
			this.panelDates.Size = new System.Drawing.Size(354, 37);
			this.panelDates.TabIndex = 0;
			// 
			// dateTimePickerFulfillment
			// 
			this.dateTimePickerFulfillment.DefaultDate = new System.DateTime(2005, 11, 2, 0, 0, 0, 0);
			this.dateTimePickerFulfillment.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerFulfillment.Location = new System.Drawing.Point(112, 4);
			this.dateTimePickerFulfillment.Name = "dateTimePickerFulfillment";
			this.dateTimePickerFulfillment.ShowCheckBox = true;
			this.dateTimePickerFulfillment.Size = new System.Drawing.Size(100, 20);
			this.dateTimePickerFulfillment.TabIndex = 10;
			this.dateTimePickerFulfillment.Value = new System.DateTime(2004, 6, 19, 1, 46, 5, 78);
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(4, 4);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(104, 16);
			this.labelDate.TabIndex = 11;
			this.labelDate.Text = "Dátum";
			// 
			// groupBoxStatus
			// 
			this.groupBoxStatus.Controls.Add(this.panelStatus);
			this.groupBoxStatus.Location = new System.Drawing.Point(364, 72);
			this.groupBoxStatus.Name = "groupBoxStatus";
			this.groupBoxStatus.Size = new System.Drawing.Size(176, 64);
			this.groupBoxStatus.TabIndex = 17;
			this.groupBoxStatus.TabStop = false;
			// 
			// panelStatus
			// 
			this.panelStatus.Controls.Add(this.labelStatus);
			this.panelStatus.Controls.Add(this.comboBoxStatus);
			this.panelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelStatus.Location = new System.Drawing.Point(3, 16);
			this.panelStatus.Name = "panelStatus";
			this.panelStatus.Size = new System.Drawing.Size(170, 45);
			this.panelStatus.TabIndex = 0;
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(4, 0);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(164, 12);
			this.labelStatus.TabIndex = 9;
			this.labelStatus.Text = "Státusz";
			// 
			// comboBoxStatus
			// 
			this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStatus.Location = new System.Drawing.Point(4, 16);
			this.comboBoxStatus.Name = "comboBoxStatus";
			this.comboBoxStatus.Size = new System.Drawing.Size(164, 21);
			this.comboBoxStatus.TabIndex = 8;
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add(this.panelDirection);
			this.groupBoxDirection.Location = new System.Drawing.Point(364, 0);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(176, 72);
			this.groupBoxDirection.TabIndex = 16;
			this.groupBoxDirection.TabStop = false;
			// 
			// panelDirection
			// 
			this.panelDirection.Controls.Add(this.radioButtonIncoming);
			this.panelDirection.Controls.Add(this.radioButtonOutgoing);
			this.panelDirection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDirection.Location = new System.Drawing.Point(3, 16);
			this.panelDirection.Name = "panelDirection";
			this.panelDirection.Size = new System.Drawing.Size(170, 53);
			this.panelDirection.TabIndex = 0;
			// 
			// radioButtonIncoming
			// 
			this.radioButtonIncoming.Enabled = false;
			this.radioButtonIncoming.Location = new System.Drawing.Point(7, 28);
			this.radioButtonIncoming.Name = "radioButtonIncoming";
			this.radioButtonIncoming.Size = new System.Drawing.Size(156, 24);
			this.radioButtonIncoming.TabIndex = 7;
			this.radioButtonIncoming.Text = "Neagtive";
			// 
			// radioButtonOutgoing
			// 
			this.radioButtonOutgoing.Enabled = false;
			this.radioButtonOutgoing.Location = new System.Drawing.Point(8, 4);
			this.radioButtonOutgoing.Name = "radioButtonOutgoing";
			this.radioButtonOutgoing.Size = new System.Drawing.Size(156, 24);
			this.radioButtonOutgoing.TabIndex = 6;
			this.radioButtonOutgoing.Text = "Positive";
			// 
			// groupBoxRemark
			// 
			this.groupBoxRemark.Controls.Add(this.panelRemark);
			this.groupBoxRemark.Location = new System.Drawing.Point(0, 272);
			this.groupBoxRemark.Name = "groupBoxRemark";
			this.groupBoxRemark.Size = new System.Drawing.Size(530, 300);
			this.groupBoxRemark.TabIndex = 15;
			this.groupBoxRemark.TabStop = false;
			this.groupBoxRemark.Text = "Megjegyzés";
			// 
			// panelRemark
			// 
			this.panelRemark.Controls.Add(this.textBoxRemark);
			this.panelRemark.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRemark.Location = new System.Drawing.Point(3, 16);
			this.panelRemark.Name = "panelRemark";
			this.panelRemark.Size = new System.Drawing.Size(520, 280);
			this.panelRemark.TabIndex = 0;
			// 
			// textBoxRemark
			// 
			this.textBoxRemark.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxRemark.Location = new System.Drawing.Point(0, 0);
			this.textBoxRemark.Multiline = true;
			this.textBoxRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxRemark.Name = "textBoxRemark";
			this.textBoxRemark.Size = new System.Drawing.Size(520, 280);
			this.textBoxRemark.TabIndex = 20;
			this.textBoxRemark.Text = "";
			// 
			// groupBoxHeader
			// 
			this.groupBoxHeader.Controls.Add(this.panelHeader);
			this.groupBoxHeader.Location = new System.Drawing.Point(0, 0);
			this.groupBoxHeader.Name = "groupBoxHeader";
			this.groupBoxHeader.Size = new System.Drawing.Size(360, 136);
			this.groupBoxHeader.TabIndex = 2;
			this.groupBoxHeader.TabStop = false;
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.comboBoxVariableType);
			this.panelHeader.Controls.Add(this.labelVariableType);
			this.panelHeader.Controls.Add(this.textBoxGenSerialNumber);
			this.panelHeader.Controls.Add(this.labelGenSerialNumber);
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelHeader.Location = new System.Drawing.Point(3, 16);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(354, 117);
			this.panelHeader.TabIndex = 0;
			// 
			// comboBoxVariableType
			// 
			this.comboBoxVariableType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVariableType.Location = new System.Drawing.Point(112, 60);
			this.comboBoxVariableType.Name = "comboBoxVariableType";
			this.comboBoxVariableType.Size = new System.Drawing.Size(236, 21);
			this.comboBoxVariableType.TabIndex = 12;
			this.comboBoxVariableType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVariableType_SelectionChangeCommitted);
			// 
			// labelVariableType
			// 
			this.labelVariableType.Location = new System.Drawing.Point(8, 60);
			this.labelVariableType.Name = "labelVariableType";
			this.labelVariableType.Size = new System.Drawing.Size(104, 16);
			this.labelVariableType.TabIndex = 11;
			this.labelVariableType.Text = "Változótípus";
			// 
			// textBoxGenSerialNumber
			// 
			this.textBoxGenSerialNumber.Enabled = false;
			this.textBoxGenSerialNumber.Location = new System.Drawing.Point(113, 4);
			this.textBoxGenSerialNumber.Name = "textBoxGenSerialNumber";
			this.textBoxGenSerialNumber.Size = new System.Drawing.Size(130, 20);
			this.textBoxGenSerialNumber.TabIndex = 3;
			this.textBoxGenSerialNumber.Text = "";
			// 
			// labelGenSerialNumber
			// 
			this.labelGenSerialNumber.Location = new System.Drawing.Point(5, 4);
			this.labelGenSerialNumber.Name = "labelGenSerialNumber";
			this.labelGenSerialNumber.Size = new System.Drawing.Size(104, 16);
			this.labelGenSerialNumber.TabIndex = 9;
			this.labelGenSerialNumber.Text = "Calmelix Serial #";
			// 
			// CSVariableView
			// 
			this.Controls.Add(this.panel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.projectSelector);
			this.Name = "CSVariableView";
			this.Size = new System.Drawing.Size(750, 550);
			this.panel.ResumeLayout(false);
			this.groupBoxData.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBoxDate.ResumeLayout(false);
			this.panelDates.ResumeLayout(false);
			this.groupBoxStatus.ResumeLayout(false);
			this.panelStatus.ResumeLayout(false);
			this.groupBoxDirection.ResumeLayout(false);
			this.panelDirection.ResumeLayout(false);
			this.groupBoxRemark.ResumeLayout(false);
			this.panelRemark.ResumeLayout(false);
			this.groupBoxHeader.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	} // end of CSVariableView

} // end of Calmelix.Modules.Planning.Controls
