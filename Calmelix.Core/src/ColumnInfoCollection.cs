/*
 * Stores ColumnInfo objects keyed by FieldName, readable by position or by name; Remove deletes by
 * that name, and the name indexer returns the first entry with it.
 */
using System.Collections.Specialized;

namespace Calmelix.Core
{		
	public class ColumnInfoCollection : NameObjectCollectionBase
	{
		public ColumnInfo this[int index]
		{
			get{return (ColumnInfo)BaseGet(index);}
		}
		public ColumnInfo this[string key]
		{
			get{return (ColumnInfo)BaseGet(key);}
		}

		public void Add(ColumnInfo columnInfo)
		{
			BaseAdd(columnInfo.FieldName,columnInfo);
		}
		public void Remove(ColumnInfo columnInfo)
		{
			BaseRemove(columnInfo.FieldName);
		}
		public void Clear()
		{
			BaseClear();
		}
	}
}
