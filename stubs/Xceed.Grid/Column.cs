// Stands in for the Xceed grid library (outside code): columns.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public class Column : VisualGridElement
	{
		private readonly string fieldName = string.Empty;
		private string title;
		private int width = 75;
		private bool canBeSorted = true;
		private string nullText = string.Empty;
		private Control cellEditor;
		private Control cellViewer;
		private string formatSpecifier = string.Empty;
		internal Type dataType = typeof(object);
		internal int index;
		/// <summary>Bound to a column of the data source.</summary>
		internal bool bound;
		/// <summary>Made by the grid when it was bound (dropped when the source no longer has it).</summary>
		internal bool autoCreated;
		internal bool dataReadOnly;

		public Column()
		{
		}

		public Column(string fieldName)
		{
			this.fieldName = fieldName ?? string.Empty;
		}

		public Column(string fieldName, Type dataType)
			: this(fieldName)
		{
			this.dataType = dataType ?? typeof(object);
		}

		public string FieldName
		{
			get { return fieldName; }
		}

		public Type DataType
		{
			get { return dataType; }
		}

		public string Title
		{
			get { return title ?? fieldName; }
			set { title = value; Invalidate(); }
		}

		public int Width
		{
			get { return width; }
			set
			{
				value = Math.Max(0, value);
				if (width == value)
					return;
				width = value;
				InvalidateLayout();
				if (grid != null)
					grid.RaiseColumnWidthChanged(this);
			}
		}

		/// <summary>The column's position in the grid's Columns (the data table's column order).</summary>
		public int Index
		{
			get { return index; }
		}

		/// <summary>The column's position among the shown columns; setting it moves the column.</summary>
		public int VisibleIndex
		{
			get { return grid == null ? index : grid.GetVisibleIndex(this); }
			set { if (grid != null) grid.SetVisibleIndex(this, value); }
		}

		public bool CanBeSorted
		{
			get { return canBeSorted; }
			set { canBeSorted = value; }
		}

		public string NullText
		{
			get { return nullText; }
			set { nullText = value ?? string.Empty; Invalidate(); }
		}

		/// <summary>Format string used to show the column's values (for example "N2"); empty for the default.</summary>
		public string FormatSpecifier
		{
			get { return formatSpecifier; }
			set { formatSpecifier = value ?? string.Empty; Invalidate(); }
		}

		/// <summary>The column's editor; the grid's default one (a text box, a check box for bool) when none is set.</summary>
		public Control CellEditor
		{
			get { return cellEditor ?? (grid == null ? null : grid.DefaultEditor(this)); }
			set { cellEditor = value; }
		}

		public Control CellViewer
		{
			get { return cellViewer; }
			set { cellViewer = value; Invalidate(); }
		}

		public bool IsSorted
		{
			get { return grid != null && grid.SortedColumns.Contains(this); }
		}

		internal override Rectangle DisplayBounds
		{
			get { return grid == null ? Rectangle.Empty : grid.GetColumnHeaderBounds(this); }
		}
	}
}
