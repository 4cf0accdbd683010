// Stands in for the Xceed grid library (outside code): the collections of the grid.

using System;
using System.Collections;
using System.Collections.Generic;

namespace Xceed.Grid.Collections
{
	public class GridList<T> : IEnumerable<T>
	{
		internal readonly List<T> items = new List<T>();

		internal GridList()
		{
		}

		public T this[int index]
		{
			get { return items[index]; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public bool Contains(T item)
		{
			return items.Contains(item);
		}

		public int IndexOf(T item)
		{
			return items.IndexOf(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class RowList : GridList<Row>
	{
		internal RowList()
		{
		}

		public void Add(Row row)
		{
			items.Add(row);
		}

		public void Remove(Row row)
		{
			items.Remove(row);
		}

		public void Clear()
		{
			items.Clear();
		}
	}

	public class DataRowList : GridList<DataRow>
	{
		internal DataRowList()
		{
		}

		public void Remove(DataRow row)
		{
			row.Remove();
		}
	}

	public class GroupList : GridList<Group>
	{
		internal GroupList()
		{
		}

		public void Add(Group group)
		{
			items.Add(group);
		}

		public void Clear()
		{
			items.Clear();
		}
	}

	public class ColumnList : GridList<Column>
	{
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
			items.Add(column);
		}

		public void Remove(Column column)
		{
			items.Remove(column);
		}

		public void Clear()
		{
			items.Clear();
		}
	}

	public class SortedColumnList : GridList<Column>
	{
		internal SortedColumnList()
		{
		}

		public void Add(Column column, bool ascending)
		{
			items.Add(column);
		}

		public void Clear()
		{
			items.Clear();
		}
	}

	public class CellList : GridList<Cell>
	{
		internal CellList()
		{
		}

		public Cell this[string fieldName]
		{
			get
			{
				foreach (Cell cell in items)
					if (string.Equals(cell.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
						return cell;
				return null;
			}
		}
	}
}
