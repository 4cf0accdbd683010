// Stands in for the Xceed grid library (outside code): groups of data rows.

using System;
using System.Collections.Generic;
using System.Drawing;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	/// <summary>
	/// The data rows that share one value of the GroupBy field, with header and footer rows. A
	/// group added to GridControl.GroupTemplates is the template: the grid makes one copy of it
	/// (rows and handlers included) for each value.
	/// </summary>
	public class Group : GridElement
	{
		private string groupBy = string.Empty;
		internal object key;
		private bool collapsed;
		private readonly RowList headerRows = new RowList();
		private readonly RowList footerRows = new RowList();
		private readonly GroupMargin margin = new GroupMargin();
		internal List<DataRow> dataRows = new List<DataRow>();
		/// <summary>Set on a template group: the grid it is a template of.</summary>
		internal GridControl templateOf;

		public Group()
		{
			headerRows.added = AttachRow;
			footerRows.added = AttachRow;
			headerRows.removed = DetachRow;
			footerRows.removed = DetachRow;
		}

		public Group(string groupBy)
			: this()
		{
			this.groupBy = groupBy ?? string.Empty;
		}

		/// <summary>The field the data rows are grouped by.</summary>
		public string GroupBy
		{
			get { return groupBy; }
			set
			{
				value = value ?? string.Empty;
				if (groupBy == value)
					return;
				groupBy = value;
				if (templateOf != null)
					templateOf.OnGroupTemplatesChanged();
			}
		}

		/// <summary>The value of the GroupBy field that the group's rows share.</summary>
		public object Key
		{
			get { return key; }
		}

		public string Title
		{
			get { return key == null || key == DBNull.Value ? string.Empty : Convert.ToString(key); }
		}

		/// <summary>A collapsed group shows only its header rows.</summary>
		public bool Collapsed
		{
			get { return collapsed; }
			set
			{
				if (collapsed == value)
					return;
				collapsed = value;
				if (grid != null)
					grid.InvalidateLayout();
				EventHandler handler = CollapsedChanged;
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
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

		/// <summary>The band left of the group's rows.</summary>
		public VisualGridElement Margin
		{
			get { return margin; }
		}

		/// <summary>The group's data rows in the order shown.</summary>
		public DataRowList GetSortedDataRows(bool recursive)
		{
			if (grid != null)
				grid.EnsureRows();
			return new DataRowList(new List<DataRow>(dataRows));
		}

		public int GetSortedDataRowCount(bool recursive)
		{
			if (grid != null)
				grid.EnsureRows();
			return dataRows.Count;
		}

		/// <summary>Makes the group of one key from this template.</summary>
		internal Group CloneFor(GridControl owner, object groupKey)
		{
			Group g = new Group(groupBy);
			g.grid = owner;
			g.margin.grid = owner;
			g.key = groupKey;
			g.collapsed = collapsed;
			g.CollapsedChanged = CollapsedChanged;
			g.margin.CopyVisual(margin);
			foreach (Row row in headerRows.items)
				g.headerRows.Add(row.Clone());
			foreach (Row row in footerRows.items)
				g.footerRows.Add(row.Clone());
			return g;
		}

		private void AttachRow(Row row)
		{
			row.group = this;
			row.grid = grid;
			row.RowSelector.grid = grid;
			if (grid != null)
				grid.InvalidateLayout();
		}

		private void DetachRow(Row row)
		{
			if (row.group == this)
				row.group = null;
			if (grid != null)
				grid.InvalidateLayout();
		}
	}

	/// <summary>The band left of a group's rows.</summary>
	public class GroupMargin : VisualGridElement
	{
	}
}
