// Stands in for ODP.NET (Oracle.DataAccess.Types.OracleRefCursor): the rows of a REF CURSOR output
// parameter (a PostgreSQL refcursor), fetched when the command ran.
using System;
using System.Collections.Generic;
using Oracle.DataAccess.Client;

namespace Oracle.DataAccess.Types
{
	public sealed class OracleRefCursor : IDisposable
	{
		private readonly OracleConnection connection;
		private readonly OracleResultSet rows;

		internal OracleRefCursor(OracleConnection con, OracleResultSet rows)
		{
			connection = con;
			this.rows = rows;
		}

		public OracleConnection Connection
		{
			get { return connection; }
		}

		public bool IsNull
		{
			get { return rows == null; }
		}

		internal OracleResultSet Rows
		{
			get { return rows; }
		}

		public OracleDataReader GetDataReader()
		{
			if (rows == null)
				throw new InvalidOperationException("Operation is not valid on a NULL OracleRefCursor");
			return new OracleDataReader(new List<OracleResultSet> { rows }, -1);
		}

		public void Dispose()
		{
		}
	}
}
