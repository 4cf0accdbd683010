// Stands in for the Xceed grid library (outside code): the row types.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public abstract class Row : VisualGridElement, ISupportInitialize
	{
		private readonly RowSelector rowSelector;
		private int height = -1;
		private bool canBeCurrent = true;
		internal Group group;
		/// <summary>Where the layout put the row (grid client coordinates, before scrolling).</summary>
		internal Rectangle layoutBounds;
		/// <summary>0: fixed at the top, 1: scrolling, 2: fixed at the bottom.</summary>
		internal int zone;
		/// <summary>Position among the shown data rows (for alternating styles).</summary>
		internal int displayIndex;

		protected Row()
			: this((RowSelector)null)
		{
		}

		protected Row(RowSelector rowSelector)
		{
			this.rowSelector = rowSelector ?? new RowSelector();
			this.rowSelector.row = this;
		}

		/// <summary>Copy constructor for templates: settings and event handlers are copied.</summary>
		protected Row(Row template)
		{
			CopyVisual(template);
			rowSelector = template.rowSelector.Clone();
			rowSelector.row = this;
			height = template.height;
			canBeCurrent = template.canBeCurrent;
			Paint = template.Paint;
		}

		public Group ParentGroup
		{
			get { return group; }
		}

		public RowSelector RowSelector
		{
			get { return rowSelector; }
		}

		/// <summary>Height in pixels; -1 (the default) fits the font.</summary>
		public int Height
		{
			get { return height; }
			set { if (height != value) { height = value; InvalidateLayout(); } }
		}

		public bool CanBeCurrent
		{
			get { return canBeCurrent; }
			set { canBeCurrent = value; }
		}

		public virtual bool CanBeSelected
		{
			get { return false; }
		}

		public bool IsCurrent
		{
			get { return grid != null && grid.currentRow == this; }
		}

		public event GridPaintEventHandler Paint;

		/// <summary>Raised before the row is drawn, so handlers can set cell styles for this row.</summary>
		protected virtual void OnPaint(GridPaintEventArgs e)
		{
			GridPaintEventHandler handler = Paint;
			if (handler != null)
				handler(this, e);
		}

		internal void RaisePaint(GridPaintEventArgs e)
		{
			OnPaint(e);
		}

		/// <summary>Makes the copy of a template row (its settings and event handlers).</summary>
		protected abstract Row CreateInstance();

		internal Row Clone()
		{
			return CreateInstance();
		}

		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
		}

		internal override Rectangle DisplayBounds
		{
			get { return grid == null ? Rectangle.Empty : grid.GetRowBounds(this); }
		}
	}

	public abstract class CellRow : Row
	{
		private readonly CellList cells = new CellList();
		private List<Cell> cellItems = new List<Cell>();
		private int cellsVersion = -1;
		private readonly CellRow template;
		internal bool editing;

		protected CellRow()
		{
			cells.source = EnsureCells;
		}

		protected CellRow(RowSelector rowSelector)
			: base(rowSelector)
		{
			cells.source = EnsureCells;
		}

		protected CellRow(CellRow template)
			: base(template)
		{
			this.template = template;
			cells.source = EnsureCells;
		}

		/// <summary>One cell per column of the grid, in the columns' order.</summary>
		public CellList Cells
		{
			get { return cells; }
		}

		public bool IsBeingEdited
		{
			get { return editing; }
		}

		public virtual void BeginEdit()
		{
			editing = true;
		}

		/// <summary>Commits the cell being edited and the row's changes.</summary>
		public virtual void EndEdit()
		{
			CommitEditedCell();
			editing = false;
		}

		public virtual void CancelEdit()
		{
			if (grid != null && grid.EditedCell != null && grid.EditedCell.row == this)
				grid.EndCellEdit(false);
			editing = false;
		}

		internal void CommitEditedCell()
		{
			if (grid != null && grid.EditedCell != null && grid.EditedCell.row == this)
				grid.EndCellEdit(true);
		}

		internal virtual Cell CreateCell()
		{
			return new Cell();
		}

		/// <summary>Brings the cells in line with the grid's columns (kept cells keep their values).</summary>
		internal List<Cell> EnsureCells()
		{
			if (grid == null || cellsVersion == grid.columnsVersion)
				return cellItems;
			cellsVersion = grid.columnsVersion;
			Dictionary<Column, Cell> old = new Dictionary<Column, Cell>();
			foreach (Cell cell in cellItems)
				old[cell.column] = cell;
			List<Cell> list = new List<Cell>();
			foreach (Column column in grid.Columns.items)
			{
				Cell cell;
				if (!old.TryGetValue(column, out cell))
				{
					cell = CreateCell();
					cell.row = this;
					cell.column = column;
					cell.grid = grid;
					if (template != null && template.grid == grid)
					{
						foreach (Cell t in template.EnsureCells())
							if (t.column == column)
								cell.CopyFrom(t);
					}
				}
				list.Add(cell);
			}
			cellItems = list;
			return cellItems;
		}

		internal void DetachCells()
		{
			cellItems = new List<Cell>();
			cellsVersion = -1;
		}

		/// <summary>Called after any cell of the row was given a value.</summary>
		internal virtual void OnCellValueSet(Cell cell)
		{
		}

		/// <summary>Called when a cell's value really changed.</summary>
		internal virtual void OnCellValueChanged(Cell cell)
		{
			if (grid != null)
				grid.RaiseCellValueChanged(cell);
		}
	}

	/// <summary>A row of the data source: its cells read and write the System.Data row.</summary>
	public class DataRow : CellRow
	{
		internal System.Data.DataRow sysRow;
		internal DataRowView rowView;

		public DataRow()
		{
		}

		public DataRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected DataRow(DataRow template)
			: base(template)
		{
			CellValueChanged = template.CellValueChanged;
		}

		public override bool CanBeSelected
		{
			get { return true; }
		}

		public bool IsSelected
		{
			get { return grid != null && grid.IsRowSelected(this); }
		}

		/// <summary>The System.Data row behind this grid row (null while it is not bound).</summary>
		public DataRowView DataRowView
		{
			get { return rowView; }
		}

		/// <summary>Deletes the row's System.Data row (the grid drops the row).</summary>
		public void Remove()
		{
			if (sysRow == null)
				return;
			if (grid != null && grid.EditedCell != null && grid.EditedCell.row == this)
				grid.EndCellEdit(false);
			editing = false;
			if (sysRow.RowState != DataRowState.Deleted && sysRow.RowState != DataRowState.Detached)
				sysRow.Delete();
			else if (sysRow.RowState == DataRowState.Detached && grid != null)
				grid.MarkRowsDirty();
		}

		public override void BeginEdit()
		{
			if (!editing && sysRow != null && sysRow.RowState != DataRowState.Deleted)
				sysRow.BeginEdit();
			editing = true;
		}

		public override void EndEdit()
		{
			CommitEditedCell();
			if (!editing)
				return;
			editing = false;
			if (sysRow != null && sysRow.RowState != DataRowState.Deleted && sysRow.RowState != DataRowState.Detached)
				sysRow.EndEdit();
		}

		public override void CancelEdit()
		{
			base.CancelEdit();
			if (sysRow != null && sysRow.RowState != DataRowState.Deleted)
				sysRow.CancelEdit();
			Invalidate();
		}

		public event EventHandler CellValueChanged;

		internal override void OnCellValueChanged(Cell cell)
		{
			EventHandler handler = CellValueChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
			base.OnCellValueChanged(cell);
		}

		internal override Cell CreateCell()
		{
			return new DataCell();
		}

		internal object ReadValue(Column column)
		{
			System.Data.DataRow row = sysRow;
			int ordinal = row.Table.Columns.IndexOf(column.FieldName);
			if (ordinal < 0)
				return DBNull.Value;
			if (row.RowState == DataRowState.Deleted)
				return row.HasVersion(DataRowVersion.Original) ? row[ordinal, DataRowVersion.Original] : DBNull.Value;
			if (row.RowState == DataRowState.Detached && !row.HasVersion(DataRowVersion.Proposed))
				return DBNull.Value;
			return row[ordinal];
		}

		internal void WriteValue(Column column, object value)
		{
			DataColumn dataColumn = sysRow.Table.Columns[column.FieldName];
			if (dataColumn == null)
				return;
			string text = value as string;
			if (text != null && text.Length == 0 && dataColumn.DataType != typeof(string))
				value = DBNull.Value;
			sysRow[dataColumn] = value;
		}

		protected override Row CreateInstance()
		{
			return new DataRow(this);
		}
	}

	/// <summary>A row where a new data row is typed; committing it adds the row to the data source.</summary>
	public class InsertionRow : CellRow
	{
		internal DataRow pending;
		internal bool modified;
		private bool filling;

		public InsertionRow()
		{
		}

		public InsertionRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected InsertionRow(InsertionRow template)
			: base(template)
		{
		}

		/// <summary>Starts a new row: InitializingNewDataRow lets handlers give its first values.</summary>
		public override void BeginEdit()
		{
			if (editing)
				return;
			editing = true;
			modified = false;
			if (grid != null)
			{
				filling = true;
				try
				{
					grid.BeginInsertion(this);
				}
				finally
				{
					filling = false;
				}
			}
			Invalidate();
		}

		/// <summary>Adds the typed row to the data source (when anything was typed) and empties the row.</summary>
		public override void EndEdit()
		{
			CommitEditedCell();
			if (!editing)
				return;
			editing = false;
			try
			{
				if (modified && grid != null)
					grid.CommitInsertion(this);
			}
			catch
			{
				editing = true;
				throw;
			}
			Clear();
		}

		public override void CancelEdit()
		{
			base.CancelEdit();
			Clear();
		}

		internal void Clear()
		{
			filling = true;
			try
			{
				foreach (Cell cell in EnsureCells())
					cell.value = DBNull.Value;
			}
			finally
			{
				filling = false;
			}
			pending = null;
			modified = false;
			editing = false;
			Invalidate();
		}

		internal override void OnCellValueSet(Cell cell)
		{
			if (filling)
				return;
			if (!editing)
				BeginEdit();
			modified = true;
		}

		protected override Row CreateInstance()
		{
			return new InsertionRow(this);
		}
	}

	/// <summary>The row of column captions; clicking a caption sorts, dragging its edge sizes the column.</summary>
	public class ColumnManagerRow : CellRow
	{
		public ColumnManagerRow()
		{
			CanBeCurrent = false;
		}

		public ColumnManagerRow(RowSelector rowSelector)
			: base(rowSelector)
		{
			CanBeCurrent = false;
		}

		protected ColumnManagerRow(ColumnManagerRow template)
			: base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return new ColumnManagerRow(this);
		}
	}

	/// <summary>A row of values that are not in the data source (sums, footers).</summary>
	public class ValueRow : CellRow
	{
		private static readonly Regex VariablePattern = new Regex("%([^%]+)%");

		public ValueRow()
		{
		}

		public ValueRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected ValueRow(ValueRow template)
			: base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return new ValueRow(this);
		}

		/// <summary>Gives the text of a %variable% of the row's text; string.Empty when unknown.</summary>
		protected virtual string GetVariableText(string variableName)
		{
			return string.Empty;
		}

		/// <summary>Replaces each %name% of the format with GetVariableText(name).</summary>
		internal string ExpandVariables(string format)
		{
			if (string.IsNullOrEmpty(format))
				return string.Empty;
			return VariablePattern.Replace(format, delegate(Match m)
			{
				try
				{
					return GetVariableText(m.Groups[1].Value) ?? string.Empty;
				}
				catch (Exception)
				{
					return string.Empty;
				}
			});
		}
	}

	/// <summary>The header row of a group: shows its title and collapses or expands it.</summary>
	public class GroupManagerRow : ValueRow
	{
		private string titleFormat = "%GroupTitle%";

		public GroupManagerRow()
		{
		}

		public GroupManagerRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected GroupManagerRow(GroupManagerRow template)
			: base(template)
		{
			titleFormat = template.titleFormat;
		}

		/// <summary>The title; %GroupTitle%, %GroupKey% and %DataRowCount% are replaced (see GetVariableText).</summary>
		public string TitleFormat
		{
			get { return titleFormat; }
			set { titleFormat = value ?? string.Empty; Invalidate(); }
		}

		public string TitleText
		{
			get { return ExpandVariables(titleFormat); }
		}

		protected override Row CreateInstance()
		{
			return new GroupManagerRow(this);
		}

		protected override string GetVariableText(string variableName)
		{
			Group g = ParentGroup;
			if (g == null)
				return string.Empty;
			switch (variableName)
			{
				case "GroupTitle":
					return g.Title;
				case "GroupKey":
					return g.Key == null || g.Key == DBNull.Value ? string.Empty : Convert.ToString(g.Key);
				case "DataRowCount":
					return g.GetSortedDataRowCount(true).ToString();
			}
			return string.Empty;
		}
	}

	/// <summary>A row that shows a text across the grid (titles, group footers).</summary>
	public class TextRow : Row
	{
		private string text = string.Empty;

		public TextRow()
		{
			CanBeCurrent = false;
		}

		public TextRow(string text)
			: this()
		{
			this.text = text ?? string.Empty;
		}

		protected TextRow(TextRow template)
			: base(template)
		{
			text = template.text;
		}

		public string Text
		{
			get { return text; }
			set { value = value ?? string.Empty; if (text != value) { text = value; Invalidate(); } }
		}

		protected override Row CreateInstance()
		{
			return new TextRow(this);
		}
	}

	/// <summary>The band that shows the grouping column; a column caption dropped on it groups by that column.</summary>
	public class GroupByRow : Row
	{
		public GroupByRow()
		{
			CanBeCurrent = false;
		}

		protected GroupByRow(GroupByRow template)
			: base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return new GroupByRow(this);
		}
	}
}
