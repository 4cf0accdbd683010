// Stands in for the Xceed grid library (outside code): cells.

using System;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public class Cell : VisualGridElement
	{
		internal CellRow row;
		internal Column column;
		private object value = DBNull.Value;
		private string nullText;
		private Control cellEditor;
		private Control cellViewer;

		protected internal Cell()
		{
		}

		public virtual object Value
		{
			get { return value; }
			set { this.value = value; }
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

		public string NullText
		{
			get { return nullText; }
			set { nullText = value; }
		}

		public Control CellEditor
		{
			get { return cellEditor; }
			set { cellEditor = value; }
		}

		public Control CellViewer
		{
			get { return cellViewer; }
			set { cellViewer = value; }
		}

		public bool IsBeingEdited
		{
			get { return false; }
		}

		public void EnterEdit()
		{
		}

		public void LeaveEdit(bool commit)
		{
		}

		public event EventHandler ValueChanged;
	}

	/// <summary>A cell of a data row, bound to a column of the System.Data row.</summary>
	public class DataCell : Cell
	{
		protected internal DataCell()
		{
		}
	}
}
