// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleParameterCollection); the stand-in hands on to
// Npgsql/PostgreSQL. Parameters keep their order of addition: that order is the binding order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
	public sealed class OracleParameterCollection : DbParameterCollection
	{
		private readonly List<OracleParameter> list = new List<OracleParameter>();
		private readonly object syncRoot = new object();

		internal OracleParameterCollection()
		{
		}

		internal List<OracleParameter> List
		{
			get { return list; }
		}

		public OracleParameter Add(OracleParameter paramObj)
		{
			list.Add(paramObj);
			return paramObj;
		}

		public override int Add(object value)
		{
			list.Add((OracleParameter)value);
			return list.Count - 1;
		}

		public OracleParameter Add(string name, object val)
		{
			return Add(new OracleParameter(name, val));
		}

		public OracleParameter Add(string name, OracleDbType dbType)
		{
			return Add(new OracleParameter(name, dbType));
		}

		public OracleParameter Add(string name, OracleDbType dbType, ParameterDirection direction)
		{
			return Add(new OracleParameter(name, dbType, direction));
		}

		public OracleParameter Add(string name, OracleDbType dbType, object val, ParameterDirection dir)
		{
			return Add(new OracleParameter(name, dbType, val, dir));
		}

		public OracleParameter Add(string name, OracleDbType dbType, int size)
		{
			return Add(new OracleParameter(name, dbType, size));
		}

		public OracleParameter Add(string name, OracleDbType dbType, int size, string srcColumn)
		{
			return Add(new OracleParameter(name, dbType, size, srcColumn));
		}

		public OracleParameter Add(string name, OracleDbType dbType, int size, object val, ParameterDirection dir)
		{
			return Add(new OracleParameter(name, dbType, size, val, dir));
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public new OracleParameter this[int index]
		{
			get { return list[index]; }
			set { list[index] = value; }
		}

		public new OracleParameter this[string parameterName]
		{
			get
			{
				int index = IndexOf(parameterName);
				if (index < 0)
					throw new IndexOutOfRangeException("Parameter '" + parameterName + "' not found.");
				return list[index];
			}
			set
			{
				int index = IndexOf(parameterName);
				if (index < 0)
					throw new IndexOutOfRangeException("Parameter '" + parameterName + "' not found.");
				list[index] = value;
			}
		}

		public override void Clear()
		{
			list.Clear();
		}

		public override bool Contains(object value)
		{
			return list.Contains(value as OracleParameter);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)list).CopyTo(array, index);
		}

		public override int Count
		{
			get { return list.Count; }
		}

		public override IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}

		protected override DbParameter GetParameter(int index)
		{
			return list[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return this[parameterName];
		}

		public override int IndexOf(object value)
		{
			return list.IndexOf(value as OracleParameter);
		}

		/// <summary>Names compare without case and without a leading ':', as in the SQL text.</summary>
		public override int IndexOf(string parameterName)
		{
			string name = Bare(parameterName);
			for (int i = 0; i < list.Count; i++)
				if (String.Equals(Bare(list[i].ParameterName), name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		internal static string Bare(string name)
		{
			return name == null ? String.Empty : name.TrimStart(':');
		}

		public override void Insert(int index, object value)
		{
			list.Insert(index, (OracleParameter)value);
		}

		public override bool IsFixedSize
		{
			get { return false; }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override bool IsSynchronized
		{
			get { return false; }
		}

		public override void Remove(object value)
		{
			list.Remove((OracleParameter)value);
		}

		public override void RemoveAt(int index)
		{
			list.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index >= 0)
				list.RemoveAt(index);
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			list[index] = (OracleParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			this[parameterName] = (OracleParameter)value;
		}

		public override object SyncRoot
		{
			get { return syncRoot; }
		}
	}
}
