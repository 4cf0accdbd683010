// Stands in for the Xceed grid library (outside code): groups of data rows.

using System;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public class Group : GridElement
	{
		private string groupBy = string.Empty;
		private object key;
		private bool collapsed;
		private readonly RowList headerRows = new RowList();
		private readonly RowList footerRows = new RowList();
		private readonly GroupMargin margin = new GroupMargin();

		public Group()
		{
		}

		public Group(string groupBy)
		{
			this.groupBy = groupBy ?? string.Empty;
		}

		public string GroupBy
		{
			get { return groupBy; }
			set { groupBy = value ?? string.Empty; }
		}

		public object Key
		{
			get { return key; }
		}

		public string Title
		{
			get { return key == null || key == DBNull.Value ? string.Empty : Convert.ToString(key); }
		}

		public bool Collapsed
		{
			get { return collapsed; }
			set { collapsed = value; }
		}

		public event EventHandler CollapsedChanged;

		public RowList HeaderRows
		{
			get { return headerRows; }
		}

		public RowList FooterRows
		{
			get { return footerRows; }
		}

		public VisualGridElement Margin
		{
			get { return margin; }
		}

		public DataRowList GetSortedDataRows(bool recursive)
		{
			return new DataRowList();
		}

		public int GetSortedDataRowCount(bool recursive)
		{
			return 0;
		}
	}

	/// <summary>The band left of a group's rows.</summary>
	public class GroupMargin : VisualGridElement
	{
	}
}
