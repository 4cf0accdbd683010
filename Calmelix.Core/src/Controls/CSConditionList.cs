/*
 * Edits the conditions of a Filter in a grid that has one group per visible column definition.
 * Setting Filter rebuilds tableConditions from the filter's column definitions and stored
 * conditions. It binds that table to the grid, grouped by CLIENT_COLUMN_NAME, and then runs
 * gridControl_DataRowsChanged once. From then on, every change to the grid's rows runs that
 * handler, which writes each group's condition back into the filter. Each group starts with a
 * LAYER 0 header row that holds the EXCLUDE flag and hint text, and its LAYER 1 rows hold the
 * values. The screen coordinate methods pass points of grid cells to BubbleHelp.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.SmartUI;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Its state is the Filter being edited plus tableConditions. Filter has to be set before the
	/// grid shows any data.
	/// </summary>
	public class CSConditionList : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds the Y/N choices that SetCheckBox offers.
		/// </summary>
		private System.Data.DataSet datasetBools = new DataSet();
		private System.Data.DataTable tableBools = new DataTable("BOOLS");
		
		private System.Data.DataSet datasetConditions = new DataSet();
		/// <summary>
		/// The grid reads this table through a sorted DataView. Its columns are defined in the
		/// constructor.
		/// </summary>
		private System.Data.DataTable tableConditions = new DataTable("GRID_CONDITIONS");
		private Xceed.Grid.GridControl gridControl;
		private Xceed.Grid.DataRow dataRowTemplate;
		private Xceed.Grid.GroupByRow groupByRow;
		private Xceed.Grid.ColumnManagerRow columnManagerRow;
		/// <summary>
		/// Each group carries groupManagerRow as its header and insertionRow as its footer, so
		/// every group shows its own title and its own insertion row.
		/// </summary>
		private Xceed.Grid.Group groupTemplate;
		private Xceed.Grid.InsertionRow insertionRow;
		private Xceed.Grid.GroupManagerRow groupManagerRow;

		/// <summary>
		/// This is true while the grid is being filled and while gridControl_DataRowsChanged runs.
		/// Both that handler and groupTemplate_CollapsedChanged do nothing while it is set.
		/// </summary>
		private bool populating = false;
		private string currentGroup = String.Empty;
		private Filter filter;
		/// <summary>
		/// Scratch list for OnDelete, which clears it on every call.
		/// </summary>
		private ArrayList deletedRows = new ArrayList();

		/* Initializing methods
		 * -------------------*/
		public CSConditionList()
		{
			// Licensing
			Xceed.SmartUI.Licenser.LicenseKey = "YOUR-SMARTUI-LICENSE-KEY";
			Xceed.Grid.Licenser.LicenseKey = "YOUR-GRID-LICENSE-KEY";

			// Load the embedded control layout.
			this.InitializeComponent();

			//RowSelector pane for NEW record arrow
			this.gridControl.RowSelectorPane.Width = 32;
			// GroupInsertionRowVisible assigns the image at index 0 as the InsertImageIndex of
			// each insertion row.
			this.gridControl.RowSelectorPane.ImageList = new ImageList();
			this.gridControl.RowSelectorPane.ImageList.ImageSize = new Size(32, 32);
			this.gridControl.RowSelectorPane.ImageList.Images.Add(Calmelix.Core.Properties.Resources.new32);

			// Added in this order, L_VALUE, H_VALUE and EXCLUDE are the third to fifth columns.
			// These are positions 2, 3 and 4, which the screen coordinate methods read by index.
			this.datasetConditions.Tables.Add(this.tableConditions);
			this.tableConditions.Columns.Add("CLIENT_COLUMN_NAME",typeof(string));
			this.tableConditions.Columns.Add("ID_VALUE",typeof(string));
			this.tableConditions.Columns.Add("L_VALUE",typeof(string));
			this.tableConditions.Columns.Add("H_VALUE",typeof(string));
			// EXCLUDE holds true or false only on LAYER 0 rows. LAYER 1 rows store DBNull.
			this.tableConditions.Columns.Add("EXCLUDE",typeof(bool));
			// LAYER 0 marks a group's header row and LAYER 1 marks a value row.
			this.tableConditions.Columns.Add("LAYER",typeof(int));

			this.datasetBools.Tables.Add(this.tableBools);
			this.tableBools.Columns.Add("DISPLAYMEMBER",typeof(string));
			this.tableBools.Columns.Add("VALUEMEMBER",typeof(string));
			this.tableBools.Rows.Add(new object[] {"Y","Y"});
			this.tableBools.Rows.Add(new object[] {"N","N"});

			// If Settings fails, the Azure colors set in InitializeComponent stay.
			try
			{
				this.groupTemplate.Margin.BackColor = Settings.Instance.FilterConditionColor;
				this.groupManagerRow.BackColor = Settings.Instance.FilterConditionColor;
			}
			catch
			{}

			this.datasetBools.AcceptChanges();

		}
		/// <summary>
		/// Empties the table and adds one LAYER 0 header row per visible column definition, so such
		/// a column gets a group even when it has no condition. For LH columns, L_VALUE and H_VALUE
		/// carry translated hint texts for the lower and upper bound. For other types only L_VALUE
		/// does. EXCLUDE starts false and InitializeFilterConditions sets it later.
		/// </summary>
		private void InitializeColumnDefinitions()
		{
			// Clear on the DataSet empties the rows of every table in it, and here that is only
			// GRID_CONDITIONS.
			this.datasetConditions.Clear();
			foreach(ColumnDefinition cd in filter.GetColumnDefinitions().GetAllValues())
			{
				if(cd.IsVisible.Equals("Y"))
				{
					string clientColumnName = Log.Instance.GetClientMessage(cd.ClientColumnName);
					if(cd.ClientColumnType.Equals("LH"))
					{
						if(cd.ClientEditorType.Equals("datetime"))
							this.tableConditions.Rows.Add(new object[] {clientColumnName,string.Empty,Log.Instance.GetClientMessage("From Date"),Log.Instance.GetClientMessage("Befejezés dátuma"),false,0});
						else
							this.tableConditions.Rows.Add(new object[] {clientColumnName,string.Empty,Log.Instance.GetClientMessage("Alsó érték"),Log.Instance.GetClientMessage("Felső érték"),false,0});
					}
					else
					{
						this.tableConditions.Rows.Add(new object[] {clientColumnName,string.Empty,Log.Instance.GetClientMessage("Add list elements below:"),string.Empty,false,0});
					}
				}
			}
		}
		/// <summary>
		/// Collapses each group that holds only its header row, which is a column without a
		/// condition, and expands the others. The Filter setter calls it after EndInit.
		/// </summary>
		private void InitializeGroups()
		{
			foreach(Xceed.Grid.Group group in this.gridControl.Groups)
			{
				group.Collapsed = (group.GetSortedDataRowCount(false)==1);
			}
		}
		/// <summary>
		/// Adds LAYER 1 rows for the stored conditions of visible columns and copies each
		/// condition's Exclude flag to its header row. It then binds the table to the grid and sets
		/// up column display and grouping. Column definitions are walked here by index, while the
		/// header rows were added in GetAllValues order; the DataView sort on CLIENT_COLUMN_NAME
		/// brings them together either way.
		/// </summary>
		private void InitializeFilterConditions()
		{
			for (int i=0;i<this.filter.GetColumnDefinitions().Count;i++)
			{
				ColumnDefinition cd = this.filter.GetColumnDefinitions()[i];
				FilterCondition condition = this.filter.GetCondition(cd.ColumnName);
				// A hidden column has no group (InitializeColumnDefinitions), so its conditions get no
				// rows either: rows without their header would count as an empty group and the
				// condition would be dropped from the filter.
				if(condition!=null && cd.IsVisible.Equals("Y"))
				{
					string clientColumnName = Log.Instance.GetClientMessage(cd.ClientColumnName);

					// Single quotes are doubled so that a translated name containing an apostrophe
					// still forms a valid filter expression. For example, a'b becomes 'a''b'.
					System.Data.DataRow[] rows = this.tableConditions.Select("CLIENT_COLUMN_NAME = '" + clientColumnName.Replace("'","''") + "' and LAYER = 0");
					// EXCLUDE is copied only when exactly one header row has this translated name.
					// With zero or two matches, the header rows keep false.
					if(rows.Length==1)
					{
						rows[0]["EXCLUDE"] = (condition.Exclude=="Y");
					}

					if(cd.ClientColumnType.Equals("LH"))
					{
						string lValue = condition.LValue;
						// On load, the stored value of a date column is parsed in the database
						// culture and shown as a short date in the current culture, as the save
						// reverses. Values that are not dates stay unchanged.
						if(cd.ClientEditorType=="datetime")
						try
						{
							DateTime temp = DateTime.Parse(lValue,DataPool.Instance.CalmelixDBCulture);
							lValue = temp.ToString("d");
						}
						catch
						{}
						string hValue = condition.HValue;
						if(cd.ClientEditorType=="datetime")
						try
						{
							DateTime temp = DateTime.Parse(hValue,DataPool.Instance.CalmelixDBCulture);
							hValue = temp.ToString("d");
						}
						catch
						{}

						// An LH condition becomes exactly one value row that holds both bounds.
						// Its EXCLUDE is DBNull because only the header row carries that flag.
						this.tableConditions.Rows.Add(new object[] {clientColumnName,string.Empty,lValue,hValue,DBNull.Value,1});
					}
					else if(cd.ClientColumnType.Equals("ID"))
					{
						// ID conditions keep the key in ID_VALUE and the shown label in L_VALUE,
						// with one row per list entry.
						foreach(Condition cons in condition.GetConditionList())
						{
							this.tableConditions.Rows.Add(new object[] {clientColumnName,cons.Text,cons.Label,string.Empty,DBNull.Value,1});
						}
					}
					else if(cd.ClientColumnType.Equals("L"))
					{
						// L conditions store the same text in both ID_VALUE and L_VALUE.
						foreach(Condition cons in condition.GetConditionList())
						{
							this.tableConditions.Rows.Add(new object[] {clientColumnName,cons.Text,cons.Text,string.Empty,DBNull.Value,1});
						}
					}
				}
			}

			// After this, the rows just loaded are no longer in the Added state when
			// gridControl_DataRowsChanged checks the table with DataLayer.IsDataTableChanged.
			this.tableConditions.AcceptChanges();

			// The sort on CLIENT_COLUMN_NAME keeps each column's rows together, and GroupBy below
			// forms the groups.
			this.gridControl.DataSource = new DataView(this.tableConditions,string.Empty,"CLIENT_COLUMN_NAME ASC",DataViewRowState.CurrentRows);

			this.gridControl.Columns["CLIENT_COLUMN_NAME"].Visible = false;
			this.gridControl.Columns["LAYER"].Visible = false;
			this.gridControl.Columns["ID_VALUE"].Visible = false;
			this.gridControl.Columns["L_VALUE"].CanBeSorted = false;
			this.gridControl.Columns["H_VALUE"].CanBeSorted = false;
			this.gridControl.Columns["EXCLUDE"].CanBeSorted = false;
			this.gridControl.Columns["L_VALUE"].Width = 250;
			this.gridControl.Columns["H_VALUE"].Width = 250;
			this.gridControl.Columns["EXCLUDE"].Width = 75;
			this.gridControl.Columns["L_VALUE"].Title = Log.Instance.GetClientMessage("Core-10000007");
			this.gridControl.Columns["H_VALUE"].Title = string.Empty;
			this.gridControl.Columns["EXCLUDE"].Title = Log.Instance.GetClientMessage("Core-10000008");

			this.groupByRow.Visible = false;

			// Removing the handler before adding it keeps a single subscription when Filter is
			// assigned more than once. The same holds for DataRowsChanged below.
			this.groupTemplate.CollapsedChanged -= new EventHandler(groupTemplate_CollapsedChanged);
			this.groupTemplate.CollapsedChanged += new EventHandler(groupTemplate_CollapsedChanged);
			
			// Groups are keyed by the translated column name, and the handlers use that key to
			// look up the ColumnDefinition.
			this.groupTemplate.GroupBy = "CLIENT_COLUMN_NAME";

			this.gridControl.DataRowsChanged -= new EventHandler(gridControl_DataRowsChanged);
			this.gridControl.DataRowsChanged += new EventHandler(gridControl_DataRowsChanged);
		}
		/// <summary>
		/// Shows or hides a group's insertion rows and gives them selector image 0. LH groups use
		/// this to allow only one range row.
		/// </summary>
		private void GroupInsertionRowVisible(Xceed.Grid.Group g, bool v)
		{
			foreach(Xceed.Grid.Row row in g.FooterRows)
			{
				if(row is Xceed.Grid.InsertionRow)
				{
					row.Visible = v;
					row.RowSelector.InsertImageIndex = 0;
				}
			}
		}
		/* Implementation methods
		 * ----------------------*/
		private void gridControl_DataRowsChanged(object sender, EventArgs e)
		{
			// Rebuilds the filter's conditions from the grid. Each group's condition is removed,
			// then set again from its rows unless the group holds only its header row. The
			// populating check also stops the row removals below from re-entering this handler.
			if(!populating)
			{
				// These values are captured first and written back in finally. Modified and
				// LastModified therefore change only when the table reports changes, whatever the
				// Remove and Set calls do to them.
				bool modified = filter.Modified;
				DateTime lastChange = filter.LastModified;
				try
				{
					this.populating = true;
				
					if(DataLayer.IsDataTableChanged(this.tableConditions))
					{
						filter.Modified = true;
						modified = true;
						lastChange = DateTime.Now;
					}

					/* Create the conditions in Filter according to grid contents
					 * ----------------------------------------------------------*/
					foreach(Xceed.Grid.Group group in this.gridControl.Groups)
					{
						// The key is the group's CLIENT_COLUMN_NAME value.
						ColumnDefinition cd = filter.GetColumnDefinitions()[group.Key.ToString()];
						filter.GetConditions().Remove(cd.ColumnName);
						// A count of 1 means only the header row is present: the column has no
						// condition, and the else branch shows its insertion row.
						if(group.GetSortedDataRowCount(false)!=1)
						{
							// Index 0 is read as the header row, and its EXCLUDE check becomes "Y"
							// or "N".
							string exclude = (((Xceed.Grid.CellRow)group.GetSortedDataRows(false)[0]).Cells["EXCLUDE"].Value.Equals(true))?"Y":"N";
							if(cd.ClientColumnType.Equals("LH"))
							{
								// Only the first value row of an LH group is read.
								Xceed.Grid.DataRow dataRow = group.GetSortedDataRows(false)[1];
								string lValue = string.Empty;
								string hValue = string.Empty;

								if(cd.ClientEditorType=="datetime")
								{
									// A date typed in the current culture is rewritten as a short
									// date in the database culture, the reverse of
									// InitializeFilterConditions. Text that does not parse stays
									// as typed.
									lValue = ((Xceed.Grid.CellRow)dataRow).Cells["L_VALUE"].Value.ToString();
									try
									{
										DateTime temp = DateTime.Parse(lValue);
										lValue = temp.ToString("d",DataPool.Instance.CalmelixDBCulture);
									}
									catch
									{}
									hValue = ((Xceed.Grid.CellRow)dataRow).Cells["H_VALUE"].Value.ToString();
									try
									{
										DateTime temp = DateTime.Parse(hValue);
										hValue = temp.ToString("d",DataPool.Instance.CalmelixDBCulture);
									}
									catch
									{}
								}
								else
								{
									lValue = ((Xceed.Grid.CellRow)dataRow).Cells["L_VALUE"].Value.ToString();
									hValue = ((Xceed.Grid.CellRow)dataRow).Cells["H_VALUE"].Value.ToString();
								}

								// A range row with both bounds empty is deleted and the insertion
								// row returns, so the group goes back to having no condition.
								// Otherwise the insertion row is hidden, so a second range row
								// cannot be entered.
								if(lValue==string.Empty&&hValue==string.Empty)
								{
									dataRow.Remove();
									GroupInsertionRowVisible(group,true);
								}
								else
								{
									filter.SetRangeCondition(cd.ColumnName,lValue,hValue,exclude);
									GroupInsertionRowVisible(group,false);
								}
							}
							if(cd.ClientColumnType.Equals("L")||cd.ClientColumnType.Equals("ID"))
							{
								ArrayList labelList = new ArrayList();
								ArrayList valueList = new ArrayList();
								// The count is read again on every pass. After a removal, j--
								// revisits the same index, which now holds the next row. Example:
								// with rows header, a, empty, b, at j=2 the empty row is removed,
								// j returns to 2 and reads b.
								for(int j=1;j<group.GetSortedDataRowCount(false);j++)
								{
									// An L row counts as empty when its text is empty, and an ID
									// row when its key is empty, whatever label it shows.
									if(cd.ClientColumnType.Equals("L") && ((Xceed.Grid.CellRow)group.GetSortedDataRows(false)[j]).Cells["L_VALUE"].Value.ToString()==string.Empty)
									{
										group.GetSortedDataRows(false)[j].Remove();
										j--;
									}
									else if(cd.ClientColumnType.Equals("ID") && ((Xceed.Grid.CellRow)group.GetSortedDataRows(false)[j]).Cells["ID_VALUE"].Value.ToString()==string.Empty)
									{
										group.GetSortedDataRows(false)[j].Remove();
										j--;
									}
									else
									{
										labelList.Add(((Xceed.Grid.CellRow)group.GetSortedDataRows(false)[j]).Cells["L_VALUE"].Value);
										valueList.Add(((Xceed.Grid.CellRow)group.GetSortedDataRows(false)[j]).Cells["ID_VALUE"].Value);
									}
								}
								if(cd.ClientColumnType.Equals("L"))
								{
									// For L columns the texts serve as both values and labels,
									// while ID columns pair keys with labels. The condition is set
									// even when every row was removed, giving empty lists.
									filter.SetListCondition(cd.ColumnName,labelList,labelList,exclude);
								}
								else if(cd.ClientColumnType.Equals("ID"))
								{
									filter.SetListCondition(cd.ColumnName,valueList,labelList,exclude);
								}
							}
						}
						else
						{
							GroupInsertionRowVisible(group,true);
						}
					}
				}
				catch(Exception ex)
				{
					// Errors are reported only when MainForm.Instance exists and are dropped
					// otherwise.
					if(MainForm.Instance != null)
						Log.Instance.HandleException(ex);
				}
				finally
				{
					filter.Modified = modified;
					filter.LastModified = lastChange;
					populating = false;
				}
			}
		}
		/// <summary>
		/// Fills in a row entered through a group's insertion row. The current row is that
		/// insertion row, so its group supplies the translated column name. The new row gets LAYER
		/// 1 and a DBNull EXCLUDE, which places it in the same group as a value row.
		/// </summary>
		private void gridControl_InitializingNewDataRow(object sender, InitializingNewDataRowEventArgs e)
		{
			ColumnDefinition cd = filter.GetColumnDefinitions()[gridControl.CurrentRow.ParentGroup.Key.ToString()];
			((Xceed.Grid.CellRow)e.DataRow).Cells["CLIENT_COLUMN_NAME"].Value = Log.Instance.GetClientMessage(cd.ClientColumnName);
			((Xceed.Grid.CellRow)e.DataRow).Cells["EXCLUDE"].Value = System.DBNull.Value;
			((Xceed.Grid.CellRow)e.DataRow).Cells["LAYER"].Value = 1;
		}
		/// <summary>
		/// Editors belong to whole columns, so they are swapped whenever the current row moves into
		/// a group with another editor type. The textbox, currency and datetime cases set both
		/// L_VALUE and H_VALUE, while checkBox and combobox set only L_VALUE. Unknown types leave
		/// the editors unchanged.
		/// </summary>
		private void gridControl_CurrentRowChanged(object sender, EventArgs e)
		{
			if(gridControl.CurrentRow!=null)
			{
				ColumnDefinition cd = filter.GetColumnDefinitions()[gridControl.CurrentRow.ParentGroup.Key.ToString()] as ColumnDefinition;
				if(cd.ClientEditorType.Equals("textbox"))
				{
					SetTextBox(gridControl.Columns["L_VALUE"]);
				}
				else if(cd.ClientEditorType.Equals("currency"))
				{
					SetCurrencyBox(gridControl.Columns["L_VALUE"]);
				}
				else if(cd.ClientEditorType.Equals("datetime"))
				{
					SetDateTextBox(gridControl.Columns["L_VALUE"]);
				}
				else if(cd.ClientEditorType.Equals("checkBox"))
				{
					SetCheckBox(gridControl.Columns["L_VALUE"]);
				}
				else if(cd.ClientEditorType.Equals("combobox"))
				{
					// DataSource names a DataPool property. Its DataSet is read from
					// DataPool.Instance by reflection.
					System.Reflection.PropertyInfo pi = typeof(DataPool).GetProperty(cd.DataSource);
					DataSet ds = (DataSet) pi.GetValue(DataPool.Instance,null);
					SetComboBox(gridControl.Columns["L_VALUE"],ds,cd);
				}
			}
		}
		private void gridControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Delete)
			{
				OnDelete();
			}
		}
		/// <summary>
		/// Sets the read-only state of each data row as it is painted, based on its column type and
		/// layer. H_VALUE is locked for list columns. Header rows lock both value cells, which show
		/// hint text. Value rows blank and lock EXCLUDE, so only the header row carries it.
		/// </summary>
		private void dataRowTemplate_Paint(object sender, GridPaintEventArgs e)
		{
			Xceed.Grid.DataRow row = ((Xceed.Grid.DataRow)sender);
			// The lookup uses the cell's translated name, which is the same key the groups use.
			ColumnDefinition cd = filter.GetColumnDefinitions()[((Xceed.Grid.CellRow)row).Cells["CLIENT_COLUMN_NAME"].Value.ToString()];
			if(cd.ClientColumnType.Equals("L") || cd.ClientColumnType.Equals("ID"))
			{
				SetCellReadOnly(((Xceed.Grid.CellRow)row).Cells["H_VALUE"]);
			}
			if(((Xceed.Grid.CellRow)row).Cells["LAYER"].Value.Equals(0))
			{
				SetCellReadOnly(((Xceed.Grid.CellRow)row).Cells["L_VALUE"]);
				SetCellReadOnly(((Xceed.Grid.CellRow)row).Cells["H_VALUE"]);
			}
			else
			{
				SetCellBlank(((Xceed.Grid.CellRow)row).Cells["EXCLUDE"]);
				SetCellReadOnly(((Xceed.Grid.CellRow)row).Cells["EXCLUDE"]);
			}
		}
		/// <summary>
		/// Insertion rows never take an EXCLUDE value, so that cell is locked and blanked. For list
		/// columns the upper bound cell is locked as well.
		/// </summary>
		private void insertionRow_Paint(object sender, GridPaintEventArgs e)
		{
			Xceed.Grid.InsertionRow row = ((Xceed.Grid.InsertionRow)sender);
			ColumnDefinition cd = filter.GetColumnDefinitions()[((Xceed.Grid.Row)row).ParentGroup.Key.ToString()];
			if(!cd.ClientColumnType.Equals("LH"))
			{
				if(cd.ClientColumnType.Equals("L") || cd.ClientColumnType.Equals("ID"))
				{
					SetCellReadOnly(((Xceed.Grid.CellRow)row).Cells["H_VALUE"]);
				}
			}
			SetCellReadOnly(((Xceed.Grid.CellRow)row).Cells["EXCLUDE"]);
			SetCellBlank(((Xceed.Grid.CellRow)row).Cells["EXCLUDE"]);
		}
		/// <summary>
		/// Read-only cells get the control background color, which sets them apart from editable
		/// cells.
		/// </summary>
		private void SetCellReadOnly(Cell cell)
		{
			cell.ReadOnly = true;
			cell.BackColor = SystemColors.Control;
		}
		/// <summary>
		/// Removing both the viewer and the editor leaves the cell empty.
		/// </summary>
		private void SetCellBlank(Cell cell)
		{
			cell.CellViewer = null;
			cell.CellEditor = null;
		}
		/// <summary>
		/// The given column also loses any combo viewer that SetCheckBox or SetComboBox set on it
		/// earlier.
		/// </summary>
		private void SetTextBox(Column column)
		{
			column.CellViewer = null;
			this.gridControl.Columns["L_VALUE"].CellEditor = new GridTextBox();
			this.gridControl.Columns["H_VALUE"].CellEditor = new GridTextBox();
		}
		private void SetCurrencyBox(Column column)
		{
			column.CellViewer = null;
			this.gridControl.Columns["L_VALUE"].CellEditor = new GridTextBox();
			this.gridControl.Columns["H_VALUE"].CellEditor = new GridTextBox();
		}
		/// <summary>
		/// A single CSGridDateTextBox in Text mode serves as the editor for both bound columns.
		/// </summary>
		private void SetDateTextBox(Column column)
		{
			column.CellViewer = null;
			CSGridDateTextBox cb = new CSGridDateTextBox();
			cb.Mode = CSGridDateTextBox.Modes.Text;
			this.gridControl.Columns["L_VALUE"].CellEditor = cb;
			this.gridControl.Columns["H_VALUE"].CellEditor = cb;
		}
		/// <summary>
		/// Offers Y and N from tableBools, sorted so N comes first, as both the editor and the
		/// viewer.
		/// </summary>
		private void SetCheckBox(Column column)
		{
			CSFilterComboBox comboBox = new CSFilterComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.DataSource = new DataView(tableBools,string.Empty,"DISPLAYMEMBER ASC",DataViewRowState.CurrentRows);
			comboBox.DisplayMember = "DISPLAYMEMBER";
			comboBox.ValueMember = "VALUEMEMBER";
			column.CellEditor = comboBox;
			column.CellViewer = comboBox;
		}
		/// <summary>
		/// Works on a copy of the first table, so the added row stays out of the DataSet held by
		/// DataPool. For ID columns with a decimal value member, an entry " -- Empty Field -- "
		/// with value 0 is appended. The list is then sorted by the display member.
		/// </summary>
		private void SetComboBox(Column column, DataSet dataSet, ColumnDefinition columnDefinition)
		{
			CSFilterComboBox comboBox = new CSFilterComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			DataTable t = dataSet.Tables[0].Copy();
			if(columnDefinition.ClientColumnType.Equals("ID") && t.Columns[columnDefinition.ValueMember].DataType.ToString() == "System.Decimal")
			{
				System.Data.DataRow r = t.NewRow();
				r[columnDefinition.DisplayMember] = " -- Empty Field -- ";
				r[columnDefinition.ValueMember] = 0;
				t.Rows.Add(r);
			}

			comboBox.DataSource = new DataView(t,string.Empty,columnDefinition.DisplayMember + " ASC",DataViewRowState.CurrentRows);
			comboBox.DisplayMember = columnDefinition.DisplayMember;
			comboBox.ValueMember = columnDefinition.ValueMember;
			column.CellEditor = comboBox;
			column.CellViewer = comboBox;
		}

		/* Constructors and helpers
		 * -----------------------*/
		public Filter Filter
		{
			get
			{
				return filter;
			}
			set
			{
				// A non-null filter is loaded with populating set, so row events raised during the
				// load are ignored. Afterwards gridControl_DataRowsChanged runs once to sync the
				// conditions and insertion row visibility. A null filter unbinds the grid and
				// drops the handler.
				filter = value;
				try
				{
					if(value!=null)
					{
						this.populating = true;
						this.gridControl.BeginInit();
						this.InitializeColumnDefinitions();
						this.InitializeFilterConditions();
						this.gridControl.EndInit();
						// Runs after EndInit while populating is still true, so collapsing groups
						// here does not show BubbleHelp.
						this.InitializeGroups();
						this.populating = false;
						this.gridControl_DataRowsChanged(this,EventArgs.Empty);
					}
					else
					{
						this.gridControl.DataRowsChanged -= new EventHandler(gridControl_DataRowsChanged);
						this.gridControl.DataSource = null;
					}
				}
				catch(Exception ex)
				{
					Log.Instance.HandleException(ex);
				}
			}
		}
		public override System.Drawing.Font Font
		{
			get
			{
				return this.gridControl.Font;
			}
			set
			{
				// The group manager row gets a bold copy of the font with the same charset byte
				// that InitializeComponent uses. The other rows take the font unchanged.
				Font groupByRowFont = new Font(value.FontFamily,value.Size,FontStyle.Bold,GraphicsUnit.Point, (Byte) 238);
				this.gridControl.Font = value;
				this.groupManagerRow.Font = groupByRowFont;
				this.insertionRow.Font = value;
				this.columnManagerRow.Font = value;
				this.groupByRow.Font = value;
				this.dataRowTemplate.Font = value;
			}
		}

		/// <summary>
		/// Ends a pending edit in the current cell's row and in the insertion row, so typed values
		/// are written to the grid rows.
		/// </summary>
		public void FinishEditing()
		{
			if(gridControl.CurrentCell!=null)
			{
				gridControl.CurrentCell.ParentRow.EndEdit();
			}
			if(this.insertionRow.IsBeingEdited)
			{
				this.insertionRow.EndEdit();
			}
		}
		/// <summary>
		/// Deletes the selected value rows only. Header rows, which have LAYER 0, are never
		/// removed, so each group keeps its header. The rows are collected first so that the
		/// DataRows collection is not changed while it is being enumerated. Afterwards the current
		/// row is selected again when it can be selected.
		/// </summary>
		private void OnDelete()
		{
			deletedRows.Clear();
			foreach(Xceed.Grid.DataRow dr in gridControl.DataRows)
			{
				if(dr.IsSelected && Convert.ToInt32(((Xceed.Grid.CellRow)dr).Cells["LAYER"].Value)==1)
				{
					deletedRows.Add(dr);
				}
			}
			foreach(Xceed.Grid.DataRow dr in deletedRows)
			{
				this.gridControl.DataRows.Remove(dr);
			}
			if(this.gridControl.CurrentRow!=null&&this.gridControl.CurrentRow.CanBeSelected)
			{
				gridControl.SelectedRows.Add(this.gridControl.CurrentRow);
			}
		}

		/* Screen coordinate methods
		 * ------------------------ */
		#region Screen coordinate methods
		private void InitializeComponent()
		{
			this.gridControl = new Xceed.Grid.GridControl();
			this.dataRowTemplate = new Xceed.Grid.DataRow();
			this.groupByRow = new Xceed.Grid.GroupByRow();
			this.columnManagerRow = new Xceed.Grid.ColumnManagerRow();
			this.groupTemplate = new Xceed.Grid.Group();
			this.insertionRow = new Xceed.Grid.InsertionRow();
			this.groupManagerRow = new Xceed.Grid.GroupManagerRow();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.insertionRow)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl
			// 
			this.gridControl.Font = new System.Drawing.Font("MS Sans Serif", 8F);
			this.gridControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControl.DataRowTemplate = this.dataRowTemplate;
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.FixedHeaderRows.Add(this.groupByRow);
			this.gridControl.FixedHeaderRows.Add(this.columnManagerRow);
			this.gridControl.GroupTemplates.Add(this.groupTemplate);
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.Size = new System.Drawing.Size(640, 480);
			this.gridControl.TabIndex = 1;
			this.gridControl.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControl_InitializingNewDataRow);
			this.gridControl.CurrentRowChanged += new System.EventHandler(this.gridControl_CurrentRowChanged);
			this.gridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
			this.dataRowTemplate.Paint += new Xceed.Grid.GridPaintEventHandler(this.dataRowTemplate_Paint);
			// 
			// groupTemplate
			// 
			this.groupTemplate.FooterRows.Add(this.insertionRow);
			this.groupTemplate.HeaderRows.Add(this.groupManagerRow);
			this.groupTemplate.Margin.BackColor = System.Drawing.Color.Azure;
			// 
			// insertionRow
			// 
			this.insertionRow.Paint += new Xceed.Grid.GridPaintEventHandler(this.insertionRow_Paint);
			// 
			// groupManagerRow
			// 
			this.groupManagerRow.BackColor = System.Drawing.Color.Azure;
			this.groupManagerRow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.groupManagerRow.TitleFormat = "%GroupTitle%";
			// 
			// CSConditionList
			// 
			this.Controls.Add(this.gridControl);
			this.Name = "CSConditionList";
			this.Size = new System.Drawing.Size(640, 480);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.insertionRow)).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// BubbleHelp is shown only for collapse changes made outside loading.
		/// </summary>
		private void groupTemplate_CollapsedChanged(object sender, EventArgs e)
		{
			if (!populating) BubbleHelp.Show(this);
		}
		/// <summary>
		/// Adds screen points for a group's first value row: the cell at position 2, the cell at
		/// position 3 when range is true, and the row selector. A group without a value row throws
		/// on index 1, and the same points are then taken from its insertion row. Returns whether
		/// BubbleHelp.PointsCount grew.
		/// </summary>
		private bool GetScreenCoordinateOfGroup(Xceed.Grid.Group g, bool range)
		{
			Point center;
			int c = BubbleHelp.PointsCount;
			try
			{
				center = MainForm.CenterOfGrid(((Xceed.Grid.CellRow)g.GetSortedDataRows(false)[1]).Cells[2]);
				BubbleHelp.AddPoint(center);
				if (range)
				{
					center = MainForm.CenterOfGrid(((Xceed.Grid.CellRow)g.GetSortedDataRows(false)[1]).Cells[3]);
					BubbleHelp.AddPoint(center);
				}
				center = MainForm.CenterOfGrid(g.GetSortedDataRows(false)[1].RowSelector);
				BubbleHelp.AddPoint(center);
			}
			catch
			{
				center = MainForm.CenterOfGrid(((Xceed.Grid.CellRow)((Xceed.Grid.InsertionRow)g.FooterRows[0])).Cells[2]);
				BubbleHelp.AddPoint(center);
				if (range)
				{
					center = MainForm.CenterOfGrid(((Xceed.Grid.CellRow)((Xceed.Grid.InsertionRow)g.FooterRows[0])).Cells[3]);
					BubbleHelp.AddPoint(center);
				}
				center = MainForm.CenterOfGrid(((Xceed.Grid.InsertionRow)g.FooterRows[0]).RowSelector);
				BubbleHelp.AddPoint(center);

			}
			if (c != BubbleHelp.PointsCount) return true;
			return false;
		}
		/// <summary>
		/// Adjusts the point name through BubbleHelp.CheckControlNameinPointName, then adds the
		/// points of the first group that matches that kind. Nothing is added while the control is
		/// hidden or when the name is not one of the cases.
		/// </summary>
		public virtual void GetScreenCoordinateOf(string pointName)
		{
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
			if (this.Visible)
			{
				switch (pointName)
				{
					case "conditionList.groupby+":
						foreach (Xceed.Grid.Group g in this.gridControl.Groups)
						{
							if (g.Collapsed)
							{
								// The point lies 20 pixels right of the first collapsed group's
								// header row selector.
								Point center = MainForm.CenterOfGrid(g.HeaderRows[0].RowSelector);
								center.Offset(20, 0);
								BubbleHelp.AddPoint(center);
								break;
							}
						}
						break;
					case "L+H DATE":
						foreach (Xceed.Grid.Group g in this.gridControl.Groups)
						{
							ColumnDefinition cd1 = filter.GetColumnDefinitions()[g.Key.ToString()];
							// The loop stops at the first LH date group for which points were
							// added.
							if (cd1.ClientColumnType.Equals("LH") && cd1.ClientEditorType == "datetime" && GetScreenCoordinateOfGroup(g, true)) break;
						}
						break;
					case "L+H AMOUNT":
						foreach (Xceed.Grid.Group g in this.gridControl.Groups)
						{
							ColumnDefinition cd2 = filter.GetColumnDefinitions()[g.Key.ToString()];
							if (cd2.ClientColumnType.Equals("LH") && cd2.ClientEditorType == "currency" && GetScreenCoordinateOfGroup(g, true)) break;
						}
						break;
					case "LIST text":
						foreach (Xceed.Grid.Group g in this.gridControl.Groups)
						{
							ColumnDefinition cd = filter.GetColumnDefinitions()[g.Key.ToString()];
							if (cd.ClientColumnType.Equals("L") && GetScreenCoordinateOfGroup(g, false)) break;
						}
						break;
					case "LIST combo":
						foreach (Xceed.Grid.Group g in this.gridControl.Groups)
						{
							ColumnDefinition cd = filter.GetColumnDefinitions()[g.Key.ToString()];
							if (cd.ClientColumnType.Equals("ID") && GetScreenCoordinateOfGroup(g, false)) break;
						}
						break;
					case "Except":
						foreach (Xceed.Grid.Group g in this.gridControl.Groups)
						{
							// Uses the EXCLUDE header cell, at position 4, of the first group
							// whose center is not Point.Empty.
							Point center = MainForm.CenterOfGrid(((Xceed.Grid.CellRow)g.GetSortedDataRows(false)[0]).Cells[4]);
							if (!center.Equals(Point.Empty))
							{
								BubbleHelp.AddPoint(center);
								break;
							}
						}
						break;
				}
			}
		}
		#endregion
	}
}
