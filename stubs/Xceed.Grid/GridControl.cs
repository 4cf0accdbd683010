// Stands in for the Xceed grid library (outside code): the grid control.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public class GridControl : Control, ISupportInitialize
	{
		private object dataSource;
		private string dataMember = string.Empty;
		private readonly ColumnList columns = new ColumnList();
		private readonly SortedColumnList sortedColumns = new SortedColumnList();
		private readonly DataRowList dataRows = new DataRowList();
		private DataRow dataRowTemplate = new DataRow();
		private readonly RowList fixedHeaderRows = new RowList();
		private readonly RowList fixedFooterRows = new RowList();
		private readonly RowList headerRows = new RowList();
		private readonly RowList footerRows = new RowList();
		private readonly GroupList groups = new GroupList();
		private readonly GroupList groupTemplates = new GroupList();
		private Row currentRow;
		private readonly RowList selectedRows = new RowList();
		private SelectionMode selectionMode = SelectionMode.MultiExtended;
		private readonly RowSelectorPane rowSelectorPane = new RowSelectorPane();
		private bool readOnly;
		private bool hideSelection;
		private BorderStyle borderStyle = BorderStyle.None;
		private ImageStyle backgroundImageStyle = ImageStyle.Centered;
		private ContentAlignment backgroundImageAlignment = ContentAlignment.MiddleCenter;
		private HorizontalAlignment horizontalAlignment = HorizontalAlignment.Default;
		private VerticalAlignment verticalAlignment = VerticalAlignment.Default;

		public GridControl()
		{
		}

		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
		}

		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { dataMember = value ?? string.Empty; }
		}

		public ColumnList Columns
		{
			get { return columns; }
		}

		public SortedColumnList SortedColumns
		{
			get { return sortedColumns; }
		}

		public DataRowList DataRows
		{
			get { return dataRows; }
		}

		public DataRow DataRowTemplate
		{
			get { return dataRowTemplate; }
			set { dataRowTemplate = value; }
		}

		public RowList FixedHeaderRows
		{
			get { return fixedHeaderRows; }
		}

		public RowList FixedFooterRows
		{
			get { return fixedFooterRows; }
		}

		public RowList HeaderRows
		{
			get { return headerRows; }
		}

		public RowList FooterRows
		{
			get { return footerRows; }
		}

		public GroupList Groups
		{
			get { return groups; }
		}

		public GroupList GroupTemplates
		{
			get { return groupTemplates; }
		}

		public Row CurrentRow
		{
			get { return currentRow; }
			set { currentRow = value; }
		}

		public Cell CurrentCell
		{
			get { return null; }
		}

		public RowList SelectedRows
		{
			get { return selectedRows; }
		}

		public SelectionMode SelectionMode
		{
			get { return selectionMode; }
			set { selectionMode = value; }
		}

		public RowSelectorPane RowSelectorPane
		{
			get { return rowSelectorPane; }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		public bool HideSelection
		{
			get { return hideSelection; }
			set { hideSelection = value; }
		}

		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; }
		}

		public ImageStyle BackgroundImageStyle
		{
			get { return backgroundImageStyle; }
			set { backgroundImageStyle = value; }
		}

		public ContentAlignment BackgroundImageAlignment
		{
			get { return backgroundImageAlignment; }
			set { backgroundImageAlignment = value; }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return horizontalAlignment; }
			set { horizontalAlignment = value; }
		}

		public VerticalAlignment VerticalAlignment
		{
			get { return verticalAlignment; }
			set { verticalAlignment = value; }
		}

		public event EventHandler CurrentRowChanged;
		public event EventHandler CurrentCellChanged;
		public event EventHandler SelectedRowsChanged;
		public event EventHandler DataRowsChanged;
		public event EventHandler GroupingUpdated;
		public event InitializingNewDataRowEventHandler InitializingNewDataRow;
		public event AddingDataRowEventHandler AddingDataRow;
		public event GroupAddedEventHandler GroupAdded;

		public void Print()
		{
		}

		public void PrintPreview()
		{
		}
	}
}
