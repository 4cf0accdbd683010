// Stands in for the Xceed grid library (outside code): cells.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public class Cell : VisualGridElement
	{
		internal CellRow row;
		internal Column column;
		internal object value = DBNull.Value;
		private string nullText;
		private Control cellEditor;
		private bool cellEditorSet;
		private Control cellViewer;
		private bool cellViewerSet;

		protected internal Cell()
		{
		}

		/// <summary>
		/// The cell's value. Cells of bound data rows read and write the System.Data row; other
		/// cells keep their own value. Setting a different value raises ValueChanged and the row's
		/// CellValueChanged.
		/// </summary>
		public virtual object Value
		{
			get
			{
				DataRow dataRow = row as DataRow;
				if (dataRow != null && column != null && column.bound && dataRow.sysRow != null)
					return dataRow.ReadValue(column);
				return value;
			}
			set
			{
				object old = Value;
				object newValue = value ?? DBNull.Value;
				DataRow dataRow = row as DataRow;
				if (dataRow != null && column != null && column.bound && dataRow.sysRow != null)
					dataRow.WriteValue(column, newValue);
				else
					this.value = newValue;
				if (row != null)
					row.OnCellValueSet(this);
				// A data row that is not bound yet (a template, a new row being filled) raises no events.
				bool pending = dataRow != null && dataRow.sysRow == null;
				if (!pending && !GridControl.ValuesEqual(old, Value))
				{
					OnValueChanged(EventArgs.Empty);
					if (row != null)
						row.OnCellValueChanged(this);
				}
				Invalidate();
			}
		}

		public string FieldName
		{
			get { return column == null ? string.Empty : column.FieldName; }
		}

		public Column ParentColumn
		{
			get { return column; }
		}

		public CellRow ParentRow
		{
			get { return row; }
		}

		/// <summary>Text shown while the value is empty (the column's NullText when not set).</summary>
		public string NullText
		{
			get { return nullText ?? (column == null ? string.Empty : column.NullText); }
			set { nullText = value; Invalidate(); }
		}

		/// <summary>The editor of the cell: its own when set (null: none), else its column's.</summary>
		public Control CellEditor
		{
			get { return cellEditorSet ? cellEditor : (column == null ? null : column.CellEditor); }
			set { cellEditor = value; cellEditorSet = true; }
		}

		/// <summary>The viewer of the cell: its own when set (null: the cell shows nothing), else its column's.</summary>
		public Control CellViewer
		{
			get { return cellViewerSet ? cellViewer : (column == null ? null : column.CellViewer); }
			set { cellViewer = value; cellViewerSet = true; Invalidate(); }
		}

		internal bool IsBlank
		{
			get { return cellViewerSet && cellViewer == null; }
		}

		internal bool HasOwnEditor
		{
			get { return cellEditorSet; }
		}

		public bool IsBeingEdited
		{
			get { return row != null && row.grid != null && row.grid.EditedCell == this; }
		}

		/// <summary>True when the grid, its column, its row or the cell itself is read-only.</summary>
		public bool IsReadOnly
		{
			get
			{
				if (ReadOnly || row == null)
					return ReadOnly;
				if (row.ReadOnly || (column != null && (column.ReadOnly || column.dataReadOnly)))
					return true;
				return row.grid != null && row.grid.ReadOnly;
			}
		}

		/// <summary>Starts editing the cell in its editor (nothing happens when it cannot be edited).</summary>
		public void EnterEdit()
		{
			if (row != null && row.grid != null)
				row.grid.BeginCellEdit(this);
		}

		/// <summary>Ends editing the cell; with commit the editor's value is written to the cell.</summary>
		public void LeaveEdit(bool commit)
		{
			if (IsBeingEdited)
				row.grid.EndCellEdit(commit);
		}

		public event EventHandler ValueChanged;

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = ValueChanged;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>Copies a template cell's settings and handlers (not its value).</summary>
		internal void CopyFrom(Cell template)
		{
			CopyVisual(template);
			nullText = template.nullText;
			cellEditor = template.cellEditor;
			cellEditorSet = template.cellEditorSet;
			cellViewer = template.cellViewer;
			cellViewerSet = template.cellViewerSet;
			ValueChanged = template.ValueChanged;
		}

		internal override Rectangle DisplayBounds
		{
			get { return row == null || row.grid == null ? Rectangle.Empty : row.grid.GetCellBounds(this); }
		}
	}

	/// <summary>A cell of a data row, bound to a column of the System.Data row.</summary>
	public class DataCell : Cell
	{
		protected internal DataCell()
		{
		}
	}
}
