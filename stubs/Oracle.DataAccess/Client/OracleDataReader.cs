// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleDataReader). The rows are read from PostgreSQL
// completely when the command runs (so that one connection can serve several threads and readers, as
// ODP.NET's could); values come as ODP.NET gives them: NUMBER-like columns (PostgreSQL smallint,
// integer, bigint, numeric) as System.Decimal, column names of unquoted names in upper case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Oracle.DataAccess.Client
{
	/// <summary>One result set read from the server.</summary>
	internal sealed class OracleResultSet
	{
		public string[] Names;
		public Type[] Types;
		public string[] TypeNames;
		public DataTable Schema;
		public List<object[]> Rows = new List<object[]>();
	}

	public sealed class OracleDataReader : DbDataReader
	{
		private readonly List<OracleResultSet> results;
		private readonly int recordsAffected;
		private int resultIndex;
		private int rowIndex = -1;
		private bool closed;

		internal OracleDataReader(List<OracleResultSet> results, int recordsAffected)
		{
			this.results = results;
			this.recordsAffected = recordsAffected;
		}

		private OracleResultSet Current
		{
			get
			{
				if (closed)
					throw new InvalidOperationException("Invalid operation. The OracleDataReader is closed");
				return resultIndex < results.Count ? results[resultIndex] : null;
			}
		}

		private object[] Row
		{
			get
			{
				OracleResultSet rs = Current;
				if (rs == null || rowIndex < 0 || rowIndex >= rs.Rows.Count)
					throw new InvalidOperationException("Operation is not valid due to the current state of the object");
				return rs.Rows[rowIndex];
			}
		}

		public override int Depth
		{
			get { return 0; }
		}

		public override int FieldCount
		{
			get { OracleResultSet rs = Current; return rs == null ? 0 : rs.Names.Length; }
		}

		public override bool HasRows
		{
			get { OracleResultSet rs = Current; return rs != null && rs.Rows.Count > 0; }
		}

		public override bool IsClosed
		{
			get { return closed; }
		}

		public override int RecordsAffected
		{
			get { return recordsAffected; }
		}

		public override object this[int ordinal]
		{
			get { return GetValue(ordinal); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override void Close()
		{
			closed = true;
		}

		public override bool NextResult()
		{
			if (closed || resultIndex >= results.Count)
				return false;
			resultIndex++;
			rowIndex = -1;
			return resultIndex < results.Count;
		}

		public override bool Read()
		{
			OracleResultSet rs = Current;
			if (rs == null || rowIndex >= rs.Rows.Count)
				return false;
			rowIndex++;
			return rowIndex < rs.Rows.Count;
		}

		public override string GetName(int ordinal)
		{
			return Current.Names[ordinal];
		}

		public override int GetOrdinal(string name)
		{
			string[] names = Current.Names;
			for (int i = 0; i < names.Length; i++)
				if (names[i] == name)
					return i;
			for (int i = 0; i < names.Length; i++)
				if (String.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
					return i;
			throw new IndexOutOfRangeException("Unable to find specified column in result set: " + name);
		}

		public override Type GetFieldType(int ordinal)
		{
			return Current.Types[ordinal];
		}

		public override string GetDataTypeName(int ordinal)
		{
			return Current.TypeNames[ordinal];
		}

		public override object GetValue(int ordinal)
		{
			return Row[ordinal];
		}

		public override int GetValues(object[] values)
		{
			object[] row = Row;
			int n = Math.Min(values.Length, row.Length);
			Array.Copy(row, values, n);
			return n;
		}

		public override bool IsDBNull(int ordinal)
		{
			return Row[ordinal] == DBNull.Value;
		}

		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override Guid GetGuid(int ordinal) { object v = GetValue(ordinal); return v is Guid ? (Guid)v : new Guid(v.ToString()); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			byte[] data = (byte[])GetValue(ordinal);
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			Array.Copy(data, dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			string data = GetString(ordinal);
			if (buffer == null)
				return data.Length;
			int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
			return n;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this, false);
		}

		/// <summary>The server's schema (with keys when asked for CommandBehavior.KeyInfo), names and types as read.</summary>
		public override DataTable GetSchemaTable()
		{
			OracleResultSet rs = Current;
			if (rs == null)
				return null;
			if (rs.Schema != null)
				return rs.Schema;
			DataTable schema = new DataTable("SchemaTable");
			schema.Columns.Add("ColumnName", typeof(string));
			schema.Columns.Add("ColumnOrdinal", typeof(int));
			schema.Columns.Add("ColumnSize", typeof(int));
			schema.Columns.Add("NumericPrecision", typeof(short));
			schema.Columns.Add("NumericScale", typeof(short));
			schema.Columns.Add("DataType", typeof(Type));
			schema.Columns.Add("AllowDBNull", typeof(bool));
			schema.Columns.Add("IsKey", typeof(bool));
			schema.Columns.Add("IsUnique", typeof(bool));
			schema.Columns.Add("IsReadOnly", typeof(bool));
			schema.Columns.Add("IsAutoIncrement", typeof(bool));
			schema.Columns.Add("BaseColumnName", typeof(string));
			// When no schema was read from the server, every column gets size -1, no precision or
			// scale, and is marked nullable and not a key. ODP.NET reports each column's real
			// size, precision and nullability.
			for (int i = 0; i < rs.Names.Length; i++)
				schema.Rows.Add(rs.Names[i], i, -1, DBNull.Value, DBNull.Value, rs.Types[i], true, false, false, false, false, rs.Names[i]);
			return schema;
		}
	}
}
