// Stands in for ODP.NET (Oracle.DataAccess.Types.OracleClob): the text of a CLOB (PostgreSQL text)
// held in memory. An output parameter of type Clob gets one of these as its Value; IsNull tells a NULL.
using System;
using Oracle.DataAccess.Client;

namespace Oracle.DataAccess.Types
{
	public sealed class OracleClob : ICloneable, IDisposable
	{
		private readonly OracleConnection connection;
		private string value;

		/// <summary>A temporary LOB on the connection, empty (not NULL) as in ODP.NET.</summary>
		public OracleClob(OracleConnection con)
		{
			connection = con;
			value = String.Empty;
		}

		internal OracleClob(OracleConnection con, string value)
		{
			connection = con;
			this.value = value;
		}

		public OracleConnection Connection
		{
			get { return connection; }
		}

		public bool IsNull
		{
			get { return value == null; }
		}

		public string Value
		{
			get
			{
				if (value == null)
					throw new InvalidOperationException("Operation is not valid on a NULL OracleClob");
				return value;
			}
		}

		public long Length
		{
			get { return value == null ? 0 : value.Length; }
		}

		public object Clone()
		{
			return new OracleClob(connection, value);
		}

		public void Dispose()
		{
		}
	}
}
