// Stands in for the Xceed grid library (outside code): the grid control, its data binding,
// rows, groups, sorting, current row and selection. Layout and painting are in
// GridControl.Paint.cs, mouse, keyboard and cell editors in GridControl.Input.cs, printing in
// GridControl.Print.cs.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public partial class GridControl : Control, ISupportInitialize
	{
		private object dataSource;
		private string dataMember = string.Empty;
		private DataView view;
		private readonly ColumnList columns = new ColumnList();
		internal int columnsVersion;
		private readonly List<Column> visibleOrder = new List<Column>();
		private readonly SortedColumnList sortedColumns = new SortedColumnList();
		private readonly DataRowList dataRows = new DataRowList();
		private List<DataRow> dataRowItems = new List<DataRow>();
		private readonly Dictionary<System.Data.DataRow, DataRow> rowMap = new Dictionary<System.Data.DataRow, DataRow>();
		private bool rowsDirty;
		private bool syncing;
		private DataRow dataRowTemplate;
		private readonly RowList fixedHeaderRows = new RowList();
		private readonly RowList fixedFooterRows = new RowList();
		private readonly RowList headerRows = new RowList();
		private readonly RowList footerRows = new RowList();
		private readonly GroupList groups = new GroupList();
		private List<Group> groupItems = new List<Group>();
		private readonly GroupList groupTemplates = new GroupList();
		internal Row currentRow;
		private Column currentColumn;
		private readonly RowList selectedRows = new RowList();
		private Row selectionAnchor;
		private SelectionMode selectionMode = SelectionMode.MultiExtended;
		private readonly RowSelectorPane rowSelectorPane = new RowSelectorPane();
		private bool readOnly;
		private bool hideSelection;
		private BorderStyle borderStyle = BorderStyle.None;
		private ImageStyle backgroundImageStyle = ImageStyle.Centered;
		private ContentAlignment backgroundImageAlignment = ContentAlignment.MiddleCenter;
		private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Default;
		private VerticalAlignment verticalAlignment = VerticalAlignment.Default;
		private int initCount;

		public GridControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;
			rowSelectorPane.grid = this;

			columns.added = OnColumnAdded;
			columns.removed = OnColumnRemoved;
			sortedColumns.changed = MarkRowsDirty;
			dataRows.source = delegate { EnsureRows(); return dataRowItems; };
			groups.source = delegate { EnsureRows(); return groupItems; };
			groupTemplates.added = delegate(Group g) { g.templateOf = this; OnGroupTemplatesChanged(); };
			groupTemplates.removed = delegate(Group g) { g.templateOf = null; OnGroupTemplatesChanged(); };
			foreach (RowList list in new RowList[] { fixedHeaderRows, fixedFooterRows, headerRows, footerRows })
			{
				list.added = AttachRow;
				list.removed = DetachRow;
			}
			selectedRows.added = delegate { Invalidate(); OnSelectedRowsChanged(EventArgs.Empty); };
			selectedRows.removed = delegate { Invalidate(); OnSelectedRowsChanged(EventArgs.Empty); };
			DataRowTemplate = new DataRow();
			InitializeView();
		}

		#region ISupportInitialize

		public virtual void BeginInit()
		{
			initCount++;
		}

		public virtual void EndInit()
		{
			if (initCount > 0)
				initCount--;
			InvalidateLayout();
		}

		/// <summary>True between BeginInit and the matching EndInit.</summary>
		protected bool IsInitializing
		{
			get { return initCount > 0; }
		}

		#endregion

		#region Data binding

		/// <summary>A DataView, a DataTable, or a DataSet (with DataMember naming the table); null unbinds.</summary>
		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; Rebind(); }
		}

		/// <summary>The table of a DataSet source (the first table when empty).</summary>
		public string DataMember
		{
			get { return dataMember; }
			set { dataMember = value ?? string.Empty; if (dataSource is DataSet) Rebind(); }
		}

		/// <summary>The view the rows come from (null while unbound).</summary>
		protected DataView BoundView
		{
			get { return view; }
		}

		/// <summary>
		/// Only a DataSet, a DataTable, a DataView, or an IListSource whose list is a DataView
		/// gives a view in this stub. Any other source, such as a plain IList of objects, leaves
		/// the grid with no view and no rows. The Xceed grid also binds to IList sources.
		/// </summary>
		private DataView ResolveView()
		{
			object source = dataSource;
			DataSet dataSet = source as DataSet;
			if (dataSet != null)
			{
				if (dataMember.Length > 0)
					return dataSet.Tables.Contains(dataMember) ? dataSet.Tables[dataMember].DefaultView : null;
				return dataSet.Tables.Count > 0 ? dataSet.Tables[0].DefaultView : null;
			}
			DataTable table = source as DataTable;
			if (table != null)
				return table.DefaultView;
			DataView dataView = source as DataView;
			if (dataView != null)
				return dataView;
			IListSource listSource = source as IListSource;
			if (listSource != null)
				return listSource.GetList() as DataView;
			return null;
		}

		private void Rebind()
		{
			EndCellEdit(false);
			if (view != null)
				view.ListChanged -= OnListChanged;
			view = ResolveView();
			if (view != null)
				view.ListChanged += OnListChanged;
			BindColumns();
			foreach (DataRow row in dataRowItems)
				DropRow(row);
			rowMap.Clear();
			dataRowItems = new List<DataRow>();
			DropGroups();
			if (currentRow is DataRow)
				currentRow = null;
			rowsDirty = true;
			InvalidateLayout();
			OnDataRowsChanged(EventArgs.Empty);
		}

		/// <summary>Makes one column per field of the source; columns the caller added stay after them.</summary>
		private void BindColumns()
		{
			DataTable table = view == null ? null : view.Table;
			List<Column> list = new List<Column>();
			if (table != null)
			{
				foreach (DataColumn dataColumn in table.Columns)
				{
					Column column = columns[dataColumn.ColumnName];
					if (column == null || list.Contains(column))
					{
						column = new Column(dataColumn.ColumnName, dataColumn.DataType);
						column.autoCreated = true;
					}
					column.bound = true;
					column.dataType = dataColumn.DataType;
					column.dataReadOnly = dataColumn.ReadOnly || dataColumn.Expression.Length > 0;
					list.Add(column);
				}
			}
			foreach (Column column in columns.items)
			{
				if (list.Contains(column))
					continue;
				if (column.autoCreated)
				{
					column.grid = null;
					sortedColumns.items.Remove(column);
				}
				else
				{
					column.bound = false;
					list.Add(column);
				}
			}
			List<Column> order = new List<Column>();
			foreach (Column column in visibleOrder)
				if (list.Contains(column))
					order.Add(column);
			foreach (Column column in list)
			{
				column.grid = this;
				if (!order.Contains(column))
					order.Add(column);
			}
			visibleOrder.Clear();
			visibleOrder.AddRange(order);
			columns.items = list;
			ColumnsChanged();
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.PropertyDescriptorAdded:
				case ListChangedType.PropertyDescriptorChanged:
				case ListChangedType.PropertyDescriptorDeleted:
					BindColumns();
					rowsDirty = true;
					InvalidateLayout();
					return;
			}
			rowsDirty = true;
			InvalidateLayout();
			OnDataRowsChanged(EventArgs.Empty);
		}

		internal void MarkRowsDirty()
		{
			rowsDirty = true;
			InvalidateLayout();
		}

		/// <summary>Brings the data rows and groups in line with the view (done on demand).</summary>
		internal void EnsureRows()
		{
			if (!rowsDirty || syncing)
				return;
			syncing = true;
			rowsDirty = false;
			bool currentLost = false;
			List<DataRow> created = new List<DataRow>();
			try
			{
				List<DataRow> list = new List<DataRow>(view == null ? 0 : view.Count);
				HashSet<System.Data.DataRow> seen = new HashSet<System.Data.DataRow>();
				if (view != null)
				{
					foreach (DataRowView rowView in view)
					{
						System.Data.DataRow sysRow = rowView.Row;
						if (!seen.Add(sysRow))
							continue;
						DataRow row;
						if (!rowMap.TryGetValue(sysRow, out row))
						{
							row = NewDataRow();
							row.sysRow = sysRow;
							rowMap[sysRow] = row;
							created.Add(row);
						}
						row.rowView = rowView;
						list.Add(row);
					}
				}
				int currentIndex = currentRow is DataRow ? dataRowItems.IndexOf((DataRow)currentRow) : -1;
				if (rowMap.Count != list.Count)
				{
					List<System.Data.DataRow> stale = new List<System.Data.DataRow>();
					foreach (KeyValuePair<System.Data.DataRow, DataRow> pair in rowMap)
						if (!seen.Contains(pair.Key))
							stale.Add(pair.Key);
					foreach (System.Data.DataRow sysRow in stale)
					{
						DataRow row = rowMap[sysRow];
						rowMap.Remove(sysRow);
						if (row == currentRow)
							currentLost = true;
						DropRow(row);
					}
				}
				SortRows(list);
				dataRowItems = list;
				if (currentLost)
				{
					currentRow = null;
					if (currentIndex >= 0 && list.Count > 0)
						currentRow = list[Math.Min(currentIndex, list.Count - 1)];
				}
				Regroup();
			}
			finally
			{
				syncing = false;
			}
			foreach (DataRow row in created)
				OnAddingDataRow(new AddingDataRowEventArgs(row));
			if (currentLost)
				OnCurrentRowChanged(EventArgs.Empty);
		}

		private DataRow NewDataRow()
		{
			DataRow row = (DataRow)dataRowTemplate.Clone();
			row.grid = this;
			row.RowSelector.grid = this;
			return row;
		}

		/// <summary>Forgets a row that left the view.</summary>
		private void DropRow(DataRow row)
		{
			if (editedCell != null && editedCell.row == row)
				EndCellEdit(false);
			row.editing = false;
			if (selectedRows.items.Remove(row))
				OnSelectedRowsChanged(EventArgs.Empty);
			if (selectionAnchor == row)
				selectionAnchor = null;
			if (row.group != null)
			{
				row.group.dataRows.Remove(row);
				row.group = null;
			}
		}

		#endregion

		#region Columns

		public ColumnList Columns
		{
			get { return columns; }
		}

		public SortedColumnList SortedColumns
		{
			get { return sortedColumns; }
		}

		private void OnColumnAdded(Column column)
		{
			column.grid = this;
			column.bound = view != null && view.Table.Columns.Contains(column.FieldName);
			if (column.bound)
			{
				DataColumn dataColumn = view.Table.Columns[column.FieldName];
				column.dataType = dataColumn.DataType;
				column.dataReadOnly = dataColumn.ReadOnly || dataColumn.Expression.Length > 0;
			}
			visibleOrder.Add(column);
			ColumnsChanged();
		}

		private void OnColumnRemoved(Column column)
		{
			if (column.grid == this)
				column.grid = null;
			visibleOrder.Remove(column);
			sortedColumns.items.Remove(column);
			if (currentColumn == column)
				currentColumn = null;
			ColumnsChanged();
		}

		private void ColumnsChanged()
		{
			for (int i = 0; i < columns.items.Count; i++)
				columns.items[i].index = i;
			columnsVersion++;
			if (editedCell != null && editedCell.column.grid != this)
				EndCellEdit(false);
			InvalidateLayout();
		}

		internal int GetVisibleIndex(Column column)
		{
			return visibleOrder.IndexOf(column);
		}

		internal void SetVisibleIndex(Column column, int index)
		{
			if (!visibleOrder.Remove(column))
				return;
			index = Math.Max(0, Math.Min(index, visibleOrder.Count));
			visibleOrder.Insert(index, column);
			InvalidateLayout();
		}

		/// <summary>The shown columns, left to right.</summary>
		internal List<Column> DisplayedColumns
		{
			get
			{
				List<Column> list = new List<Column>();
				foreach (Column column in visibleOrder)
					if (column.Visible && column.grid == this)
						list.Add(column);
				return list;
			}
		}

		internal void RaiseColumnWidthChanged(Column column)
		{
			OnColumnWidthChanged(column);
		}

		/// <summary>Called when a column's width changed (by code or by the user).</summary>
		protected virtual void OnColumnWidthChanged(Column column)
		{
		}

		#endregion

		#region Rows

		public DataRowList DataRows
		{
			get { return dataRows; }
		}

		/// <summary>The row copied (with its settings and handlers) for each data row.</summary>
		public DataRow DataRowTemplate
		{
			get { return dataRowTemplate; }
			set
			{
				dataRowTemplate = value ?? new DataRow();
				dataRowTemplate.grid = this;
				dataRowTemplate.RowSelector.grid = this;
				foreach (DataRow row in dataRowItems)
					DropRow(row);
				rowMap.Clear();
				dataRowItems = new List<DataRow>();
				DropGroups();
				if (currentRow is DataRow)
					currentRow = null;
				MarkRowsDirty();
			}
		}

		/// <summary>Rows above the scrolling rows (title, column captions, insertion row).</summary>
		public RowList FixedHeaderRows
		{
			get { return fixedHeaderRows; }
		}

		/// <summary>Rows below the scrolling rows.</summary>
		public RowList FixedFooterRows
		{
			get { return fixedFooterRows; }
		}

		/// <summary>Rows that scroll, before the data rows.</summary>
		public RowList HeaderRows
		{
			get { return headerRows; }
		}

		/// <summary>Rows that scroll, after the data rows (sums).</summary>
		public RowList FooterRows
		{
			get { return footerRows; }
		}

		private void AttachRow(Row row)
		{
			row.grid = this;
			row.group = null;
			row.RowSelector.grid = this;
			InvalidateLayout();
		}

		private void DetachRow(Row row)
		{
			if (row == currentRow)
			{
				currentRow = null;
				OnCurrentRowChanged(EventArgs.Empty);
			}
			selectedRows.items.Remove(row);
			InvalidateLayout();
		}

		/// <summary>The grid row shown for a System.Data row (null when it is not shown).</summary>
		public DataRow GetDataRow(System.Data.DataRow sourceRow)
		{
			EnsureRows();
			DataRow row;
			return sourceRow != null && rowMap.TryGetValue(sourceRow, out row) ? row : null;
		}

		#endregion

		#region Sorting

		private void SortRows(List<DataRow> list)
		{
			if (sortedColumns.items.Count == 0 || list.Count < 2)
				return;
			Column[] keys = sortedColumns.items.ToArray();
			bool[] ascending = sortedColumns.ascending.ToArray();
			Dictionary<DataRow, int> position = new Dictionary<DataRow, int>();
			for (int i = 0; i < list.Count; i++)
				position[list[i]] = i;
			list.Sort(delegate(DataRow a, DataRow b)
			{
				for (int k = 0; k < keys.Length; k++)
				{
					int c = CompareValues(ValueOf(a, keys[k]), ValueOf(b, keys[k]));
					if (c != 0)
						return ascending[k] ? c : -c;
				}
				return position[a].CompareTo(position[b]);
			});
		}

		private static object ValueOf(DataRow row, Column column)
		{
			if (column.bound && row.sysRow != null)
				return row.ReadValue(column);
			Cell cell = row.Cells[column.FieldName];
			return cell == null ? DBNull.Value : cell.value;
		}

		internal static int CompareValues(object a, object b)
		{
			bool aNull = a == null || a == DBNull.Value;
			bool bNull = b == null || b == DBNull.Value;
			if (aNull || bNull)
				return aNull == bNull ? 0 : (aNull ? -1 : 1);
			if (a.GetType() == b.GetType())
			{
				string sa = a as string;
				if (sa != null)
					return string.Compare(sa, (string)b, StringComparison.CurrentCulture);
				IComparable comparable = a as IComparable;
				if (comparable != null)
					return comparable.CompareTo(b);
			}
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(b, CultureInfo.InvariantCulture));
			return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
		}

		internal static bool IsNumber(object value)
		{
			switch (Convert.GetTypeCode(value))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		/// <summary>Equality of cell values: DBNull and null are equal, numbers compare by value.</summary>
		internal static bool ValuesEqual(object a, object b)
		{
			bool aNull = a == null || a == DBNull.Value;
			bool bNull = b == null || b == DBNull.Value;
			if (aNull || bNull)
				return aNull == bNull;
			if (a.Equals(b))
				return true;
			if (IsNumber(a) && IsNumber(b))
			{
				try
				{
					return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
				}
				catch (OverflowException)
				{
					return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
				}
			}
			return false;
		}

		/// <summary>Sorts by the column, or turns the order round when it is already the sort column.</summary>
		public void SortBy(Column column)
		{
			if (column == null || !column.CanBeSorted)
				return;
			bool ascending = true;
			if (sortedColumns.items.Count == 1 && sortedColumns.items[0] == column)
				ascending = !sortedColumns.ascending[0];
			sortedColumns.items.Clear();
			sortedColumns.ascending.Clear();
			sortedColumns.Add(column, ascending);
		}

		#endregion

		#region Groups

		/// <summary>The groups of the data rows (one per value of the template's GroupBy field).</summary>
		public GroupList Groups
		{
			get { return groups; }
		}

		/// <summary>The group template (the first one is used): its GroupBy names the grouping field.</summary>
		public GroupList GroupTemplates
		{
			get { return groupTemplates; }
		}

		internal void OnGroupTemplatesChanged()
		{
			DropGroups();
			MarkRowsDirty();
			OnGroupingUpdated(EventArgs.Empty);
		}

		internal Group ActiveGroupTemplate
		{
			get
			{
				if (groupTemplates.items.Count == 0)
					return null;
				Group template = groupTemplates.items[0];
				if (template.GroupBy.Length == 0 || columns[template.GroupBy] == null)
					return null;
				return template;
			}
		}

		/// <summary>Groups the data rows by a field (null or empty: no grouping).</summary>
		public void GroupBy(string fieldName)
		{
			if (groupTemplates.items.Count == 0)
			{
				if (string.IsNullOrEmpty(fieldName))
					return;
				Group template = new Group();
				template.HeaderRows.Add(new GroupManagerRow());
				groupTemplates.Add(template);
			}
			groupTemplates.items[0].GroupBy = fieldName;
		}

		private void DropGroups()
		{
			if (groupItems.Count == 0)
				return;
			foreach (Group g in groupItems)
				ForgetGroup(g);
			groupItems = new List<Group>();
		}

		private void ForgetGroup(Group g)
		{
			foreach (Row row in g.HeaderRows.items)
				ForgetGroupRow(row);
			foreach (Row row in g.FooterRows.items)
				ForgetGroupRow(row);
		}

		private void ForgetGroupRow(Row row)
		{
			if (editedCell != null && editedCell.row == row)
				EndCellEdit(false);
			if (row == currentRow)
				currentRow = null;
			selectedRows.items.Remove(row);
		}

		private void Regroup()
		{
			Group template = ActiveGroupTemplate;
			if (template == null)
			{
				if (groupItems.Count > 0)
				{
					DropGroups();
					OnGroupingUpdated(EventArgs.Empty);
				}
				foreach (DataRow row in dataRowItems)
					row.group = null;
				return;
			}
			Column column = columns[template.GroupBy];
			List<object> keys = new List<object>();
			Dictionary<object, List<DataRow>> buckets = new Dictionary<object, List<DataRow>>();
			foreach (DataRow row in dataRowItems)
			{
				object key = ValueOf(row, column) ?? DBNull.Value;
				List<DataRow> bucket;
				if (!buckets.TryGetValue(key, out bucket))
				{
					bucket = new List<DataRow>();
					buckets[key] = bucket;
					keys.Add(key);
				}
				bucket.Add(row);
			}
			keys.Sort(CompareValues);
			if (sortedColumns.items.Contains(column) && !sortedColumns.IsAscending(column))
				keys.Reverse();

			Dictionary<object, Group> old = new Dictionary<object, Group>();
			foreach (Group g in groupItems)
				old[g.key ?? DBNull.Value] = g;
			List<Group> list = new List<Group>();
			List<Group> created = new List<Group>();
			bool changed = groupItems.Count != keys.Count;
			for (int i = 0; i < keys.Count; i++)
			{
				Group g;
				if (!old.TryGetValue(keys[i], out g) || g.GroupBy != template.GroupBy)
				{
					g = template.CloneFor(this, keys[i]);
					created.Add(g);
					changed = true;
				}
				else if (i >= groupItems.Count || groupItems[i] != g)
					changed = true;
				g.dataRows = buckets[keys[i]];
				foreach (DataRow row in g.dataRows)
					row.group = g;
				list.Add(g);
			}
			if (changed)
			{
				foreach (Group g in groupItems)
					if (!list.Contains(g))
						ForgetGroup(g);
				groupItems = list;
			}
			foreach (Group g in created)
				OnGroupAdded(new GroupAddedEventArgs(g));
			if (changed)
				OnGroupingUpdated(EventArgs.Empty);
		}

		#endregion

		#region Current row and selection

		/// <summary>The row with the focus: a data row, an insertion row, a group header...</summary>
		public Row CurrentRow
		{
			get { EnsureRows(); return currentRow; }
			set { SetCurrent(value, null); }
		}

		/// <summary>The current row's cell in the current column (null when the current row has no cells).</summary>
		public Cell CurrentCell
		{
			get
			{
				CellRow row = CurrentRow as CellRow;
				if (row == null)
					return null;
				Column column = currentColumn;
				if (column == null || column.grid != this)
				{
					List<Column> shown = DisplayedColumns;
					column = shown.Count > 0 ? shown[0] : (columns.items.Count > 0 ? columns.items[0] : null);
				}
				if (column == null)
					return null;
				foreach (Cell cell in row.EnsureCells())
					if (cell.column == column)
						return cell;
				return null;
			}
		}

		/// <summary>The column of the current cell.</summary>
		public Column CurrentColumn
		{
			get { return currentColumn; }
			set { SetCurrent(currentRow, value); }
		}

		internal void SetCurrent(Row row, Column column)
		{
			EnsureRows();
			if (row != null && row.grid != this)
				row = null;
			Row old = currentRow;
			if (row != old)
			{
				EndCellEdit(true);
				CellRow oldRow = old as CellRow;
				if (oldRow != null && oldRow.IsBeingEdited)
				{
					try
					{
						oldRow.EndEdit();
					}
					catch (Exception ex)
					{
						ShowError(ex);
						oldRow.CancelEdit();
					}
				}
				currentRow = row;
			}
			else if (column != currentColumn)
				EndCellEdit(true);
			if (column != null)
				currentColumn = column;
			if (row != null)
				EnsureVisible(row, column);
			InvalidateGrid();
			if (row != old)
				OnCurrentRowChanged(EventArgs.Empty);
		}

		/// <summary>The selected rows; adding or removing rows raises SelectedRowsChanged.</summary>
		public RowList SelectedRows
		{
			get { return selectedRows; }
		}

		public SelectionMode SelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				if (value == SelectionMode.None && selectedRows.items.Count > 0)
				{
					selectedRows.items.Clear();
					OnSelectedRowsChanged(EventArgs.Empty);
				}
			}
		}

		internal bool IsRowSelected(Row row)
		{
			return selectedRows.items.Contains(row);
		}

		/// <summary>Selects as a click with the given modifier keys does.</summary>
		internal void SelectByUser(Row row, Keys modifiers)
		{
			if (selectionMode == SelectionMode.None || row == null)
				return;
			List<Row> before = new List<Row>(selectedRows.items);
			List<Row> items = selectedRows.items;
			bool control = (modifiers & Keys.Control) != 0;
			bool shift = (modifiers & Keys.Shift) != 0;
			if (!row.CanBeSelected)
			{
				if (!control && !shift)
					items.Clear();
			}
			else if (selectionMode == SelectionMode.One)
			{
				items.Clear();
				items.Add(row);
				selectionAnchor = row;
			}
			else if (selectionMode == SelectionMode.MultiSimple || control)
			{
				if (!items.Remove(row))
					items.Add(row);
				selectionAnchor = row;
			}
			else if (shift && selectionAnchor != null && selectionAnchor.grid == this)
			{
				List<Row> shown = NavigableRows();
				int a = shown.IndexOf(selectionAnchor);
				int b = shown.IndexOf(row);
				items.Clear();
				if (a < 0 || b < 0)
					items.Add(row);
				else
					for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++)
						if (shown[i].CanBeSelected)
							items.Add(shown[i]);
			}
			else
			{
				items.Clear();
				items.Add(row);
				selectionAnchor = row;
			}
			bool changed = before.Count != items.Count;
			for (int i = 0; !changed && i < items.Count; i++)
				changed = before[i] != items[i];
			if (changed)
			{
				Invalidate();
				OnSelectedRowsChanged(EventArgs.Empty);
			}
		}

		#endregion

		#region New rows

		/// <summary>Starts a new row for an insertion row: a copy of the template that handlers fill first.</summary>
		internal void BeginInsertion(InsertionRow insertionRow)
		{
			DataRow pending = NewDataRow();
			insertionRow.pending = pending;
			Group g = insertionRow.group;
			if (g != null && g.GroupBy.Length > 0)
			{
				Cell keyCell = pending.Cells[g.GroupBy];
				if (keyCell != null)
					keyCell.value = g.key ?? DBNull.Value;
			}
			OnInitializingNewDataRow(new InitializingNewDataRowEventArgs(pending));
			List<Cell> target = insertionRow.EnsureCells();
			foreach (Cell source in pending.EnsureCells())
			{
				if (source.value == null || source.value == DBNull.Value)
					continue;
				foreach (Cell cell in target)
					if (cell.column == source.column && (cell.value == null || cell.value == DBNull.Value))
						cell.value = source.value;
			}
		}

		/// <summary>Adds the insertion row's values to the data source as a new row.</summary>
		internal void CommitInsertion(InsertionRow insertionRow)
		{
			if (view == null)
				return;
			DataTable table = view.Table;
			DataRow row = insertionRow.pending ?? NewDataRow();
			insertionRow.pending = null;
			System.Data.DataRow sysRow = table.NewRow();
			foreach (Cell cell in insertionRow.EnsureCells())
			{
				object value = cell.value;
				if (value == null || value == DBNull.Value)
					continue;
				DataColumn dataColumn = table.Columns[cell.FieldName];
				if (dataColumn == null)
				{
					Cell target = row.Cells[cell.FieldName];
					if (target != null)
						target.value = value;
					continue;
				}
				if (dataColumn.ReadOnly)
					continue;
				string text = value as string;
				if (text != null && text.Length == 0 && dataColumn.DataType != typeof(string))
					continue;
				sysRow[dataColumn] = value;
			}
			row.sysRow = sysRow;
			rowMap[sysRow] = row;
			OnAddingDataRow(new AddingDataRowEventArgs(row));
			try
			{
				table.Rows.Add(sysRow);
			}
			catch
			{
				rowMap.Remove(sysRow);
				row.sysRow = null;
				throw;
			}
			MarkRowsDirty();
		}

		#endregion

		#region Appearance properties

		public RowSelectorPane RowSelectorPane
		{
			get { return rowSelectorPane; }
		}

		/// <summary>A read-only grid lets no cell be edited (insertion rows included).</summary>
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; if (value) EndCellEdit(true); Invalidate(); }
		}

		/// <summary>Selected rows are not highlighted while the grid has no focus.</summary>
		public bool HideSelection
		{
			get { return hideSelection; }
			set { hideSelection = value; Invalidate(); }
		}

		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; InvalidateLayout(); }
		}

		public ImageStyle BackgroundImageStyle
		{
			get { return backgroundImageStyle; }
			set { backgroundImageStyle = value; Invalidate(); }
		}

		public ContentAlignment BackgroundImageAlignment
		{
			get { return backgroundImageAlignment; }
			set { backgroundImageAlignment = value; Invalidate(); }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return horizontalAlignment; }
			set { horizontalAlignment = value; Invalidate(); }
		}

		public VerticalAlignment VerticalAlignment
		{
			get { return verticalAlignment; }
			set { verticalAlignment = value; Invalidate(); }
		}

		#endregion

		#region Events

		public event EventHandler CurrentRowChanged;
		public event EventHandler CurrentCellChanged;
		public event EventHandler SelectedRowsChanged;
		public event EventHandler DataRowsChanged;
		public event EventHandler GroupingUpdated;
		public event InitializingNewDataRowEventHandler InitializingNewDataRow;
		public event AddingDataRowEventHandler AddingDataRow;
		public event GroupAddedEventHandler GroupAdded;

		protected virtual void OnCurrentRowChanged(EventArgs e)
		{
			EventHandler handler = CurrentRowChanged;
			if (handler != null)
				handler(this, e);
			OnCurrentCellChanged(e);
		}

		protected virtual void OnCurrentCellChanged(EventArgs e)
		{
			EventHandler handler = CurrentCellChanged;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnSelectedRowsChanged(EventArgs e)
		{
			EventHandler handler = SelectedRowsChanged;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnDataRowsChanged(EventArgs e)
		{
			EventHandler handler = DataRowsChanged;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnGroupingUpdated(EventArgs e)
		{
			EventHandler handler = GroupingUpdated;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnInitializingNewDataRow(InitializingNewDataRowEventArgs e)
		{
			InitializingNewDataRowEventHandler handler = InitializingNewDataRow;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnAddingDataRow(AddingDataRowEventArgs e)
		{
			AddingDataRowEventHandler handler = AddingDataRow;
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnGroupAdded(GroupAddedEventArgs e)
		{
			GroupAddedEventHandler handler = GroupAdded;
			if (handler != null)
				handler(this, e);
		}

		internal void RaiseCellValueChanged(Cell cell)
		{
			OnCellValueChanged(cell);
		}

		/// <summary>Called when the value of any cell of the grid changed (the sender of row events is the row).</summary>
		protected virtual void OnCellValueChanged(Cell cell)
		{
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && view != null)
			{
				view.ListChanged -= OnListChanged;
				view = null;
			}
			base.Dispose(disposing);
		}
	}
}
