using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;
using DataRow = System.Data.DataRow;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// The grid of the Calmelix lists. It binds a DataSet, a DataTable or a DataView (each grid
	/// gets a DataView of its own, so two grids on one table keep their own RowFilter), or loads
	/// the rows of its ClientInfo. A ClientView lays out the columns: captions, widths, order,
	/// visibility, read-only, format, grouping and the columns summed in the sum row. Around the
	/// data rows it has a title row, a group-by row, the column captions, an insertion row and a
	/// sum row.
	/// </summary>
	public class CSDataGrid : Xceed.Grid.GridControl
	{
		public delegate DataRowState GetDataRowStateHandler(object id);
		public delegate void ColumnWidthChangedEventHandler(object sender, ColumnWidthChangedEventArgs e);

		public class ColumnWidthChangedEventArgs : EventArgs
		{
			private Column column;

			public ColumnWidthChangedEventArgs(Column column)
			{
				this.column = column;
			}

			public Column Column
			{
				get { return column; }
			}
		}

		private DataSet dataSet;
		private DataTable dataTable;
		private DataView dataView;
		private ClientInfo clientInfo;
		private ClientView clientView;
		private TextRow titleRow = new TextRow();
		private GroupByRow groupByRow = new GroupByRow();
		private ColumnManagerRow columnManagerRow = new ColumnManagerRow();
		private InsertionRow insertionRow = new InsertionRow();
		private ValueRow sumRow = new ValueRow();
		private Group groupTemplate = new Group();
		private VisualGridElementStyle dataRowStyle1 = new VisualGridElementStyle();
		private VisualGridElementStyle dataRowStyle2 = new VisualGridElementStyle();
		private Font fontGrid;
		private bool alwaysInvisible = false;
		private bool hasSumRow = true;
		private bool showWhenBound = false;
		private int initializing = 0;
		private bool sumsDirty = true;
		private bool updatingSums = false;
		private bool settingWidth = false;
		private string appliedGroupBy = string.Empty;
		private GetDataRowStateHandler getDataRowState;

		public event EventHandler RowSelector_DoubleClick;
		public event EventHandler InsertionRowSelector_DoubleClick;
		public event EventHandler CurrentRow_Changed;
		public event EventHandler FirstVisibleColumn_Changed;
		public event EventHandler ClientViewEdited;
		public event EventHandler AnyCellValueChanged;
		public event EventHandler OnInitialize;
		public event ColumnWidthChangedEventHandler ColumnWidthChanged;

		public CSDataGrid()
		{
			this.titleRow.BackColor = SystemColors.ActiveCaption;
			this.titleRow.ForeColor = SystemColors.ActiveCaptionText;
			this.titleRow.Height = 20;
			this.insertionRow.BackColor = Color.Honeydew;
			this.sumRow.ReadOnly = true;
			this.sumRow.CanBeCurrent = false;
			this.sumRow.BackColor = SystemColors.Control;
			this.dataRowStyle1.BackColor = SystemColors.Window;
			this.dataRowStyle2.BackColor = SystemColors.Window;

			// A group shows its key (the combo text of a combo column) and the sums of its rows,
			// which the hidden footer text row holds for the TotalSum variable.
			CSGroupManagerRow groupManagerRow = new CSGroupManagerRow();
			groupManagerRow.TitleFormat = "%DisplayMember%   %TotalSum%";
			TextRow groupSumRow = new TextRow();
			groupSumRow.Visible = false;
			this.groupTemplate.HeaderRows.Add(groupManagerRow);
			this.groupTemplate.FooterRows.Add(groupSumRow);

			this.FixedHeaderRows.Add(this.titleRow);
			this.FixedHeaderRows.Add(this.groupByRow);
			this.FixedHeaderRows.Add(this.columnManagerRow);
			this.FixedHeaderRows.Add(this.insertionRow);
			this.FixedFooterRows.Add(this.sumRow);
			this.GroupTemplates.Add(this.groupTemplate);
		}

		#region Data

		/// <summary>
		/// Binds the table of the ClientInfo's DataSource (the first table when there is no
		/// ClientInfo or no such table).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataSet DataSet
		{
			get { return this.dataSet; }
			set
			{
				this.dataSet = value;
				DataTable table = null;
				if (value != null)
				{
					if (this.clientInfo != null && value.Tables.Contains(this.clientInfo.DataSource))
						table = value.Tables[this.clientInfo.DataSource];
					else if (value.Tables.Count > 0)
						table = value.Tables[0];
				}
				BindTable(table);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTable DataTable
		{
			get { return this.dataTable; }
			set
			{
				if (value != null && value == this.dataTable && this.dataView != null)
					return;
				this.dataSet = value == null ? null : value.DataSet;
				BindTable(value);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataView DataView
		{
			get { return this.dataView; }
			set
			{
				this.dataView = value;
				this.dataTable = value == null ? null : value.Table;
				this.dataSet = this.dataTable == null ? null : this.dataTable.DataSet;
				this.DataSource = value;
				this.sumsDirty = true;
				if (value != null)
					Bound();
			}
		}

		/// <summary>A new DataView of the table is bound (kept when the table is bound again).</summary>
		private void BindTable(DataTable table)
		{
			this.dataTable = table;
			if (table == null)
			{
				this.dataView = null;
				this.DataSource = null;
				return;
			}
			if (this.dataView == null || this.dataView.Table != table)
				this.dataView = new DataView(table);
			this.DataSource = this.dataView;
			this.sumsDirty = true;
			Bound();
		}

		private void Bound()
		{
			if (this.clientView != null)
				ApplyClientView();
			else
				ShowWhenBound();
		}

		/// <summary>Setting it loads the ClientInfo's rows into a new DataSet and binds them.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ClientInfo ClientInfo
		{
			get { return this.clientInfo; }
			set
			{
				this.clientInfo = value;
				if (value != null && DataLayer.Instance != null)
				{
					DataSet loaded = new DataSet();
					DataTable table = loaded.Tables.Add(value.DataSource);
					try
					{
						DataLayer.Instance.GetSQLResult(value, table);
					}
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					this.DataSet = loaded;
				}
			}
		}

		/// <summary>The column layout; setting it applies it to the bound columns.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ClientView ClientView
		{
			get { return this.clientView; }
			set
			{
				this.clientView = value;
				if (value != null)
					ApplyClientView();
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GetDataRowStateHandler GetDataRowState
		{
			get { return this.getDataRowState; }
			set { this.getDataRowState = value; }
		}

		/// <summary>True between BeginInit and EndInit and while the ClientView is applied.</summary>
		[Browsable(false)]
		public bool Initializing
		{
			get { return this.initializing > 0 || IsInitializing; }
		}

		#endregion

		#region Layout

		/// <summary>
		/// Lays the columns out as the ClientView says: a column it does not list is hidden; the
		/// group-by level picks the grouping column. Raises OnInitialize when done.
		/// </summary>
		public void ApplyClientView()
		{
			if (this.clientView == null)
				return;
			this.initializing++;
			BeginInit();
			try
			{
				ArrayList ordered = new ArrayList();
				ArrayList orderKeys = new ArrayList();
				string groupField = string.Empty;
				int groupLevel = int.MaxValue;
				foreach (Column column in this.Columns)
				{
					ColumnInfo info = this.clientView.ColumnInfoCollection[column.FieldName];
					if (info == null)
					{
						column.Visible = false;
						continue;
					}
					column.Title = info.TranslatedTitle != null && info.TranslatedTitle.Length > 0 ? info.TranslatedTitle : info.FieldName;
					if (info.Width > 0)
						column.Width = info.Width;
					column.Visible = info.Visible;
					column.ReadOnly = this.clientView.ReadOnly || info.ReadOnly;
					column.CanBeSorted = info.CanBeSorted;
					column.FormatSpecifier = info.FormatSpecifier == null ? string.Empty : info.FormatSpecifier;
					SetControlType(column, info.ControlType);
					if (info.GroupByLevel > 0 && info.GroupByLevel < groupLevel)
					{
						groupLevel = info.GroupByLevel;
						groupField = column.FieldName;
					}
					// The column order follows VisibleIndex; equal indexes keep the view's order.
					int position = 0;
					while (position < orderKeys.Count && (int)orderKeys[position] <= info.VisibleIndex)
						position++;
					orderKeys.Insert(position, info.VisibleIndex);
					ordered.Insert(position, column);
				}
				for (int i = 0; i < ordered.Count; i++)
					((Column)ordered[i]).VisibleIndex = i;
				this.appliedGroupBy = groupField;
				if (this.groupTemplate.GroupBy != groupField)
					this.groupTemplate.GroupBy = groupField;
				SetCurrencyDigits();
				this.sumsDirty = true;
			}
			finally
			{
				EndInit();
				this.initializing--;
			}
			ShowWhenBound();
			if (this.OnInitialize != null)
				this.OnInitialize(this, EventArgs.Empty);
		}

		/// <summary>The ColumnInfo ControlType picks the editor: check box (Y/N), date or currency box.</summary>
		private void SetControlType(Column column, string controlType)
		{
			switch ((controlType == null ? string.Empty : controlType).ToLowerInvariant())
			{
				case "checkbox":
					if (!(column.CellEditor is CSGridCheckBox))
					{
						CSGridCheckBox checkBox = new CSGridCheckBox();
						column.CellEditor = checkBox;
						column.CellViewer = checkBox;
					}
					break;
				case "datetime":
				case "date":
					if (!(column.CellEditor is CSGridDateTextBox))
						column.CellEditor = new CSGridDateTextBox();
					break;
				case "currency":
					if (!(column.CellEditor is CSGridCurrencyBox))
						column.CellEditor = new CSGridCurrencyBox();
					break;
			}
		}

		/// <summary>The grid shows itself when it is bound, unless it was hidden after it got its data.</summary>
		private void ShowWhenBound()
		{
			if (this.showWhenBound && !this.alwaysInvisible)
				this.Visible = true;
			this.showWhenBound = false;
		}

		protected override void SetVisibleCore(bool value)
		{
			// The designers hide the grid until it has its data; a later hide is the caller's.
			this.showWhenBound = !value && this.DataSource == null;
			base.SetVisibleCore(value);
		}

		/// <summary>Read-only state of the columns again from the ClientView.</summary>
		public void ResetReadOnly()
		{
			foreach (Column column in this.Columns)
			{
				ColumnInfo info = this.clientView == null ? null : this.clientView.ColumnInfoCollection[column.FieldName];
				column.ReadOnly = info != null && (this.clientView.ReadOnly || info.ReadOnly);
			}
		}

		public void SetColumnWidth(string fieldName, int width)
		{
			Column column = this.Columns[fieldName];
			if (column == null)
				return;
			this.settingWidth = true;
			try
			{
				column.Width = width;
			}
			finally
			{
				this.settingWidth = false;
			}
		}

		/// <summary>Each shown column gets the width of its widest text (caption included).</summary>
		public void AutoFitColumns()
		{
			using (Graphics g = CreateGraphics())
			{
				foreach (Column column in this.Columns)
				{
					if (!column.Visible)
						continue;
					float width = g.MeasureString(column.Title, this.Font).Width + 16;
					foreach (Xceed.Grid.DataRow row in this.DataRows)
					{
						Font font = row.Font != null ? row.Font : this.Font;
						width = Math.Max(width, g.MeasureString(GetCellText(row.Cells[column.FieldName]), font).Width + 8);
					}
					SetColumnWidth(column.FieldName, (int)Math.Min(400, Math.Ceiling(width)));
				}
			}
		}

		/// <summary>Money columns (ControlType currency) show the currency format with the set digits.</summary>
		public void SetCurrencyDigits()
		{
			if (this.clientView == null || Settings.Instance == null)
				return;
			string format = Settings.Instance.CurrencyFormat + Settings.Instance.CurrencyDigits.ToString(CultureInfo.InvariantCulture);
			foreach (Column column in this.Columns)
			{
				ColumnInfo info = this.clientView.ColumnInfoCollection[column.FieldName];
				if (info != null && string.Equals(info.ControlType, "currency", StringComparison.OrdinalIgnoreCase))
					column.FormatSpecifier = format;
			}
		}

		public void ExpandAllGroups(GroupList groups)
		{
			foreach (Group group in groups)
				group.Collapsed = false;
		}

		public bool HasTitleRow
		{
			get { return this.titleRow.Visible; }
			set { this.titleRow.Visible = value; }
		}

		public bool HasGroupByRow
		{
			get { return this.groupByRow.Visible; }
			set { this.groupByRow.Visible = value; }
		}

		public bool HasInsertionRow
		{
			get { return this.insertionRow.Visible; }
			set
			{
				if (!value && this.insertionRow.IsBeingEdited)
					this.insertionRow.CancelEdit();
				this.insertionRow.Visible = value;
			}
		}

		/// <summary>The sum row shows the totals of the columns the ClientView marks summable.</summary>
		public bool HasSumRow
		{
			get { return this.hasSumRow; }
			set
			{
				this.hasSumRow = value;
				this.sumsDirty = true;
				Invalidate();
			}
		}

		/// <summary>A grid that never shows itself when it gets its data.</summary>
		public bool AlwaysInvisible
		{
			get { return this.alwaysInvisible; }
			set { this.alwaysInvisible = value; }
		}

		/// <summary>The font of the rows (the column captions keep the control's font).</summary>
		public Font Font_Grid
		{
			get { return this.fontGrid; }
			set
			{
				this.fontGrid = value;
				this.DataRowTemplate.Font = value;
				this.insertionRow.Font = value;
				this.sumRow.Font = value;
				foreach (Xceed.Grid.DataRow row in this.DataRows)
					row.Font = value;
			}
		}

		[Browsable(false)]
		public TextRow TitleRow
		{
			get { return this.titleRow; }
		}

		[Browsable(false)]
		public InsertionRow InsertionRow
		{
			get { return this.insertionRow; }
		}

		/// <summary>Style of the first, third... data row.</summary>
		[Browsable(false)]
		public VisualGridElementStyle DataRowStlye1
		{
			get { return this.dataRowStyle1; }
		}

		/// <summary>Style of the second, fourth... data row.</summary>
		[Browsable(false)]
		public VisualGridElementStyle DataRowStlye2
		{
			get { return this.dataRowStyle2; }
		}

		protected override VisualGridElementStyle GetDataRowStyle(Xceed.Grid.DataRow row, int index)
		{
			return index % 2 == 0 ? this.dataRowStyle1 : this.dataRowStyle2;
		}

		#endregion

		#region Combo columns

		/// <summary>The column edits and shows its value through a combo of the source's rows.</summary>
		public void BindComboDatasource(string fieldName, DataSet dataSource, string displayMember, string valueMember, string rowFilter, bool addNull)
		{
			CSGridComboBox comboBox = ComboFor(fieldName);
			if (comboBox != null)
				comboBox.BindComboDatasource(dataSource, displayMember, valueMember, rowFilter, addNull);
		}

		public void BindComboDatasource(string fieldName, DataTable dataSource, string displayMember, string valueMember, string rowFilter, bool addNull)
		{
			CSGridComboBox comboBox = ComboFor(fieldName);
			if (comboBox != null)
				comboBox.BindComboDatasource(dataSource, displayMember, valueMember, rowFilter, addNull);
		}

		/// <summary>The combo shows the texts and stores the values of the same position.</summary>
		public void FillComboDatasource(string fieldName, string[] displayTexts, string[] values, bool addNull)
		{
			CSGridComboBox comboBox = ComboFor(fieldName);
			if (comboBox != null)
				comboBox.FillComboDatasource(displayTexts, values, addNull);
		}

		private CSGridComboBox ComboFor(string fieldName)
		{
			Column column = this.Columns[fieldName];
			if (column == null)
				return null;
			CSGridComboBox comboBox = new CSGridComboBox();
			// Its own binding context: Mono fills a data-bound combo's list only when it has one as its
			// data source is set, and doesn't when the grid takes it as a child later.
			comboBox.BindingContext = new BindingContext();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Visible = false;
			column.CellEditor = comboBox;
			column.CellViewer = comboBox;
			return comboBox;
		}

		#endregion

		#region Rows

		/// <summary>A detached copy of the System.Data row behind the current row (null for other rows).</summary>
		public DataRow CurrentDataRowCopy()
		{
			DataRow source = CurrentDataRow();
			if (source == null)
				return null;
			DataRow copy = source.Table.NewRow();
			foreach (DataColumn column in source.Table.Columns)
			{
				try
				{
					copy[column] = source.RowState == DataRowState.Deleted ? source[column, DataRowVersion.Original] : source[column];
				}
				catch (Exception)
				{
				}
			}
			return copy;
		}

		/// <summary>The System.Data row behind the current row.</summary>
		public DataRow CurrentDataRow()
		{
			Xceed.Grid.DataRow row = this.CurrentRow as Xceed.Grid.DataRow;
			return row == null || row.DataRowView == null ? null : row.DataRowView.Row;
		}

		/// <summary>
		/// A new, detached row of the table with the values the insertion row would give a new
		/// row (InitializingNewDataRow included).
		/// </summary>
		public DataRow InsertionDataRow()
		{
			if (this.dataTable == null)
				return null;
			bool wasEditing = this.insertionRow.IsBeingEdited;
			if (!wasEditing)
				this.insertionRow.BeginEdit();
			DataRow row = this.dataTable.NewRow();
			foreach (Cell cell in this.insertionRow.Cells)
			{
				if (cell.Value != DBNull.Value && this.dataTable.Columns.Contains(cell.FieldName))
				{
					try
					{
						row[cell.FieldName] = cell.Value;
					}
					catch (Exception)
					{
					}
				}
			}
			if (!wasEditing)
				this.insertionRow.CancelEdit();
			return row;
		}

		/// <summary>Makes the row whose column holds the id current and selected.</summary>
		public bool MoveToIDobj(object id, string columnName)
		{
			if (id == null)
				return false;
			foreach (Xceed.Grid.DataRow row in this.DataRows)
			{
				Cell cell = row.Cells[columnName];
				if (cell != null && SameValue(cell.Value, id))
				{
					if (row.ParentGroup != null)
						row.ParentGroup.Collapsed = false;
					this.CurrentRow = row;
					this.SelectedRows.Clear();
					this.SelectedRows.Add(row);
					return true;
				}
			}
			return false;
		}

		private static bool SameValue(object a, object b)
		{
			if (a == null || a == DBNull.Value || b == null || b == DBNull.Value)
				return false;
			if (a.Equals(b))
				return true;
			return Convert.ToString(a, CultureInfo.InvariantCulture) == Convert.ToString(b, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The state of the row's System.Data row; an unchanged row asks the GetDataRowState
		/// handler with its key (the first primary key column, else the first column).
		/// </summary>
		public DataRowState GetXceedDataRowState(Xceed.Grid.DataRow row)
		{
			if (row == null || row.DataRowView == null)
				return DataRowState.Detached;
			DataRow source = row.DataRowView.Row;
			DataRowState state = DataLayer.GetDataRowState(source);
			if (state == DataRowState.Unchanged && this.getDataRowState != null && source.Table.Columns.Count > 0)
			{
				DataColumn key = source.Table.PrimaryKey.Length > 0 ? source.Table.PrimaryKey[0] : source.Table.Columns[0];
				state = this.getDataRowState(source[key]);
			}
			return state;
		}

		/// <summary>Makes the row under the screen point current (none when there is no row there).</summary>
		public void SelectRowAtScreenPosition(Point point)
		{
			Row row = RowAt(PointToClient(point));
			this.CurrentRow = row;
			if (row != null && row.CanBeSelected)
			{
				this.SelectedRows.Clear();
				this.SelectedRows.Add(row);
			}
		}

		private Row RowAt(Point clientPoint)
		{
			ArrayList rows = new ArrayList();
			rows.Add(this.insertionRow);
			foreach (Group group in this.Groups)
				foreach (Row header in group.HeaderRows)
					rows.Add(header);
			foreach (Row dataRow in this.DataRows)
				rows.Add(dataRow);
			foreach (Row row in rows)
			{
				Rectangle bounds = row.ClientRectangle;
				if (bounds.IsEmpty)
					continue;
				bounds.Location = PointToClient(row.PointToScreen(Point.Empty));
				if (bounds.Contains(clientPoint))
					return row;
			}
			return null;
		}

		/// <summary>Deletes the selected data rows (the current one when none is selected).</summary>
		public void OnDelete()
		{
			ArrayList rows = new ArrayList();
			foreach (Row row in this.SelectedRows)
				if (row is Xceed.Grid.DataRow)
					rows.Add(row);
			if (rows.Count == 0 && this.CurrentRow is Xceed.Grid.DataRow)
				rows.Add(this.CurrentRow);
			foreach (Xceed.Grid.DataRow row in rows)
				row.Remove();
		}

		/// <summary>Writes the value being edited to its cell and the edited row to its table.</summary>
		public void FinishEditing()
		{
			Cell cell = this.CurrentCell;
			if (cell != null)
				cell.LeaveEdit(true);
			CellRow row = this.CurrentRow as CellRow;
			if (row != null && row.IsBeingEdited)
				row.EndEdit();
			if (this.insertionRow.IsBeingEdited)
				this.insertionRow.EndEdit();
		}

		#endregion

		#region Sums

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.sumsDirty)
				UpdateSums();
			base.OnPaint(e);
		}

		/// <summary>Fills the sum row and each group's sum text with the totals of the summable columns.</summary>
		private void UpdateSums()
		{
			this.sumsDirty = false;
			this.updatingSums = true;
			try
			{
				ArrayList summed = new ArrayList();
				if (this.clientView != null)
					foreach (Column column in this.Columns)
					{
						ColumnInfo info = this.clientView.ColumnInfoCollection[column.FieldName];
						if (info != null && info.CanBeSummed && column.Visible)
							summed.Add(column);
					}
				this.sumRow.Visible = this.hasSumRow && summed.Count > 0;
				foreach (Cell cell in this.sumRow.Cells)
					cell.Value = summed.Contains(cell.ParentColumn) ? (object)Total(this.DataRows, cell.FieldName) : DBNull.Value;
				foreach (Group group in this.Groups)
				{
					TextRow text = group.FooterRows.Count > 0 ? group.FooterRows[0] as TextRow : null;
					if (text == null)
						continue;
					StringBuilder sums = new StringBuilder();
					foreach (Column column in summed)
					{
						decimal total = Total(group.GetSortedDataRows(false), column.FieldName);
						sums.Append(column.Title).Append(": ")
							.Append(column.FormatSpecifier.Length > 0 ? total.ToString(column.FormatSpecifier, CultureInfo.CurrentCulture) : total.ToString(CultureInfo.CurrentCulture))
							.Append("   ");
					}
					text.Text = sums.ToString().TrimEnd();
				}
			}
			finally
			{
				this.updatingSums = false;
			}
		}

		private static decimal Total(DataRowList rows, string fieldName)
		{
			decimal total = 0;
			foreach (Xceed.Grid.DataRow row in rows)
			{
				Cell cell = row.Cells[fieldName];
				if (cell == null || cell.Value == DBNull.Value)
					continue;
				try
				{
					total += Convert.ToDecimal(cell.Value, CultureInfo.CurrentCulture);
				}
				catch (Exception)
				{
				}
			}
			return total;
		}

		#endregion

		#region Export

		/// <summary>Writes the shown columns and rows as the grid shows them to a .csv file in My Documents and opens it.</summary>
		public void ExportCSV(string fileBaseName)
		{
			string name = fileBaseName;
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), name + ".csv");
			string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			ArrayList columns = new ArrayList();
			foreach (Column column in this.Columns)
				if (column.Visible)
					columns.Add(column);
			columns.Sort(new VisibleIndexComparer());
			using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
			{
				ArrayList line = new ArrayList();
				foreach (Column column in columns)
					line.Add(column.Title);
				WriteCsvLine(writer, line, separator);
				ArrayList rows = new ArrayList();
				if (this.Groups.Count > 0)
				{
					foreach (Group group in this.Groups)
						foreach (Xceed.Grid.DataRow row in group.GetSortedDataRows(false))
							rows.Add(row);
				}
				else
					foreach (Xceed.Grid.DataRow row in this.DataRows)
						rows.Add(row);
				foreach (Xceed.Grid.DataRow row in rows)
				{
					line.Clear();
					foreach (Column column in columns)
						line.Add(GetCellText(row.Cells[column.FieldName]));
					WriteCsvLine(writer, line, separator);
				}
			}
			try
			{
				Process.Start(path);
			}
			catch (Exception)
			{
				// No program is registered for .csv files: the file stays for the user.
			}
		}

		/// <summary>The Excel export is the .csv export (Excel opens it).</summary>
		public void ExportGrid2Excel(string fileName)
		{
			ExportCSV(fileName);
		}

		private static void WriteCsvLine(TextWriter writer, ArrayList values, string separator)
		{
			for (int i = 0; i < values.Count; i++)
			{
				string value = (string)values[i];
				if (value.IndexOf(separator) >= 0 || value.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0)
					value = "\"" + value.Replace("\"", "\"\"") + "\"";
				if (i > 0)
					writer.Write(separator);
				writer.Write(value);
			}
			writer.WriteLine();
		}

		private class VisibleIndexComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((Column)x).VisibleIndex.CompareTo(((Column)y).VisibleIndex);
			}
		}

		#endregion

		#region Bubble help

		/// <summary>
		/// Adds the point of a grid part: TitleRow, GroupByRow, ColumnManagerRow, InsertionRow,
		/// RowSelector (the current or first data row's), SumRow, or a column's caption by field name.
		/// </summary>
		public void GetScreenCoordinateOf(string pointName)
		{
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
			if (pointName == string.Empty || !this.Visible)
				return;
			VisualGridElement element = null;
			switch (pointName)
			{
				case "TitleRow":
					element = this.titleRow;
					break;
				case "GroupByRow":
					element = this.groupByRow;
					break;
				case "ColumnManagerRow":
					element = this.columnManagerRow;
					break;
				case "InsertionRow":
					element = this.insertionRow.RowSelector;
					break;
				case "SumRow":
					element = this.sumRow;
					break;
				case "RowSelector":
					Row row = this.CurrentRow as Xceed.Grid.DataRow;
					if (row == null && this.DataRows.Count > 0)
						row = this.DataRows[0];
					if (row != null)
						element = row.RowSelector;
					break;
				default:
					Column column = this.Columns[pointName];
					if (column != null && column.Visible)
						element = column;
					break;
			}
			if (element == null)
				return;
			Point center = MainForm.CenterOfGrid(element);
			if (!center.IsEmpty)
				BubbleHelp.AddPoint(center);
		}

		#endregion

		#region Events

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			Row row = RowAt(e.Location);
			if (row == null)
				return;
			Rectangle selector = row.RowSelector.ClientRectangle;
			if (selector.IsEmpty)
				return;
			selector.Location = PointToClient(row.RowSelector.PointToScreen(Point.Empty));
			if (!selector.Contains(e.Location))
				return;
			if (row is Xceed.Grid.InsertionRow)
			{
				if (this.InsertionRowSelector_DoubleClick != null)
					this.InsertionRowSelector_DoubleClick(this, EventArgs.Empty);
			}
			else if (row is Xceed.Grid.DataRow)
			{
				if (this.RowSelector_DoubleClick != null)
					this.RowSelector_DoubleClick(this, EventArgs.Empty);
			}
		}

		protected override void OnCurrentRowChanged(EventArgs e)
		{
			base.OnCurrentRowChanged(e);
			if (this.CurrentRow_Changed != null)
				this.CurrentRow_Changed(this, e);
		}

		protected override void OnFirstVisibleColumnChanged(EventArgs e)
		{
			base.OnFirstVisibleColumnChanged(e);
			if (this.FirstVisibleColumn_Changed != null)
				this.FirstVisibleColumn_Changed(this, e);
		}

		/// <summary>A width the user gives a column goes to the ClientView, and the grids sharing it are told.</summary>
		protected override void OnColumnWidthChanged(Column column)
		{
			base.OnColumnWidthChanged(column);
			if (Initializing || this.settingWidth)
				return;
			ColumnInfo info = this.clientView == null ? null : this.clientView.ColumnInfoCollection[column.FieldName];
			if (info != null)
				info.Width = column.Width;
			if (this.ColumnWidthChanged != null)
				this.ColumnWidthChanged(this, new ColumnWidthChangedEventArgs(column));
			if (info != null && this.ClientViewEdited != null)
				this.ClientViewEdited(this, EventArgs.Empty);
		}

		/// <summary>A column the user groups by goes to the ClientView as its group-by level.</summary>
		protected override void OnGroupingUpdated(EventArgs e)
		{
			base.OnGroupingUpdated(e);
			this.sumsDirty = true;
			if (Initializing || this.clientView == null || this.groupTemplate.GroupBy == this.appliedGroupBy)
				return;
			this.appliedGroupBy = this.groupTemplate.GroupBy;
			foreach (Column column in this.Columns)
			{
				ColumnInfo info = this.clientView.ColumnInfoCollection[column.FieldName];
				if (info != null)
					info.GroupByLevel = column.FieldName == this.appliedGroupBy ? 1 : 0;
			}
			if (this.ClientViewEdited != null)
				this.ClientViewEdited(this, EventArgs.Empty);
		}

		protected override void OnDataRowsChanged(EventArgs e)
		{
			base.OnDataRowsChanged(e);
			this.sumsDirty = true;
		}

		/// <summary>A changed value of a data cell or a new row's cell: the sender of AnyCellValueChanged is the cell.</summary>
		protected override void OnCellValueChanged(Cell cell)
		{
			base.OnCellValueChanged(cell);
			if (this.updatingSums || !(cell is DataCell || cell.ParentRow is Xceed.Grid.InsertionRow))
				return;
			this.sumsDirty = true;
			if (this.AnyCellValueChanged != null)
				this.AnyCellValueChanged(cell, EventArgs.Empty);
		}

		#endregion
	}
}
