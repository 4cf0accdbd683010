// Stands in for the Xceed grid library (outside code): the collections of the grid.

using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.Grid.Collections
{
	/// <summary>
	/// A list of grid elements. Enumeration walks a snapshot, so the grid may change the list
	/// (rows removed, groups rebuilt) while a caller loops over it.
	/// </summary>
	public class GridList<T> : IEnumerable<T>
	{
		internal List<T> items = new List<T>();

		internal GridList()
		{
		}

		public T this[int index]
		{
			get { return Items[index]; }
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public bool Contains(T item)
		{
			return Items.Contains(item);
		}

		public int IndexOf(T item)
		{
			return Items.IndexOf(item);
		}

		/// <summary>The current items; lists that the grid fills on demand bring themselves up to date here.</summary>
		internal virtual List<T> Items
		{
			get { return items; }
		}

		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)Items.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>Rows of a grid part or of a group; the owner is told of each change.</summary>
	public class RowList : GridList<Row>
	{
		internal Action<Row> added;
		internal Action<Row> removed;
		internal Func<List<Row>> source;

		internal RowList()
		{
		}

		internal override List<Row> Items
		{
			get { return source != null ? source() : items; }
		}

		public void Add(Row row)
		{
			if (row == null)
				throw new ArgumentNullException("row");
			if (items.Contains(row))
				return;
			items.Add(row);
			if (added != null)
				added(row);
		}

		public void Remove(Row row)
		{
			if (items.Remove(row) && removed != null)
				removed(row);
		}

		public void Clear()
		{
			if (items.Count == 0)
				return;
			Row[] old = items.ToArray();
			items.Clear();
			if (removed != null)
				foreach (Row row in old)
					removed(row);
		}
	}

	public class DataRowList : GridList<DataRow>
	{
		internal Func<List<DataRow>> source;

		internal DataRowList()
		{
		}

		internal DataRowList(List<DataRow> rows)
		{
			items = rows;
		}

		internal override List<DataRow> Items
		{
			get { return source != null ? source() : items; }
		}

		/// <summary>Deletes the row's System.Data row.</summary>
		public void Remove(DataRow row)
		{
			if (row != null)
				row.Remove();
		}
	}

	public class GroupList : GridList<Group>
	{
		internal Action<Group> added;
		internal Action<Group> removed;
		internal Func<List<Group>> source;

		internal GroupList()
		{
		}

		internal override List<Group> Items
		{
			get { return source != null ? source() : items; }
		}

		public void Add(Group group)
		{
			if (group == null)
				throw new ArgumentNullException("group");
			items.Add(group);
			if (added != null)
				added(group);
		}

		public void Remove(Group group)
		{
			if (items.Remove(group) && removed != null)
				removed(group);
		}

		public void Clear()
		{
			Group[] old = items.ToArray();
			items.Clear();
			if (removed != null)
				foreach (Group group in old)
					removed(group);
		}
	}

	public class ColumnList : GridList<Column>
	{
		internal Action<Column> added;
		internal Action<Column> removed;

		internal ColumnList()
		{
		}

		public Column this[string fieldName]
		{
			get
			{
				foreach (Column column in items)
					if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
						return column;
				return null;
			}
		}

		public void Add(Column column)
		{
			if (column == null)
				throw new ArgumentNullException("column");
			if (items.Contains(column))
				return;
			items.Add(column);
			if (added != null)
				added(column);
		}

		public void Remove(Column column)
		{
			if (items.Remove(column) && removed != null)
				removed(column);
		}

		public void Clear()
		{
			Column[] old = items.ToArray();
			items.Clear();
			if (removed != null)
				foreach (Column column in old)
					removed(column);
		}
	}

	/// <summary>The columns the data rows are sorted by, first key first.</summary>
	public class SortedColumnList : GridList<Column>
	{
		internal readonly List<bool> ascending = new List<bool>();
		internal Action changed;

		internal SortedColumnList()
		{
		}

		public void Add(Column column, bool ascending)
		{
			if (column == null)
				throw new ArgumentNullException("column");
			int index = items.IndexOf(column);
			if (index >= 0)
			{
				items.RemoveAt(index);
				this.ascending.RemoveAt(index);
			}
			items.Add(column);
			this.ascending.Add(ascending);
			if (changed != null)
				changed();
		}

		public void Add(Column column)
		{
			Add(column, true);
		}

		public bool IsAscending(Column column)
		{
			int index = items.IndexOf(column);
			return index < 0 || ascending[index];
		}

		public void Remove(Column column)
		{
			int index = items.IndexOf(column);
			if (index < 0)
				return;
			items.RemoveAt(index);
			ascending.RemoveAt(index);
			if (changed != null)
				changed();
		}

		public void Clear()
		{
			items.Clear();
			ascending.Clear();
			if (changed != null)
				changed();
		}
	}

	public class CellList : GridList<Cell>
	{
		internal Func<List<Cell>> source;

		internal CellList()
		{
		}

		internal override List<Cell> Items
		{
			get { return source != null ? source() : items; }
		}

		public Cell this[string fieldName]
		{
			get
			{
				foreach (Cell cell in Items)
					if (string.Equals(cell.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
						return cell;
				return null;
			}
		}
	}
}
