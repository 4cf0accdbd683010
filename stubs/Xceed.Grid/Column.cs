// Stands in for the Xceed grid library (outside code): columns.

using System;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public class Column : VisualGridElement
	{
		private string fieldName = string.Empty;
		private string title;
		private int width = 75;
		internal int index;
		internal int visibleIndex;
		private bool canBeSorted = true;
		private string nullText = string.Empty;
		private Control cellEditor;
		private Control cellViewer;
		private Type dataType = typeof(object);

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
			set { title = value; }
		}

		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		public int Index
		{
			get { return index; }
		}

		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = value; }
		}

		public bool CanBeSorted
		{
			get { return canBeSorted; }
			set { canBeSorted = value; }
		}

		public string NullText
		{
			get { return nullText; }
			set { nullText = value ?? string.Empty; }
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
	}
}
