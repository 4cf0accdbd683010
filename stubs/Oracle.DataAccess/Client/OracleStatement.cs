// Stands in for ODP.NET: runs an OracleCommand on PostgreSQL (work in progress).
using System;
using System.Data;

namespace Oracle.DataAccess.Client
{
	internal static class OracleStatement
	{
		public static int ExecuteNonQuery(OracleCommand command) { throw new NotImplementedException(); }
		public static object ExecuteScalar(OracleCommand command) { throw new NotImplementedException(); }
		public static OracleDataReader ExecuteReader(OracleCommand command, CommandBehavior behavior) { throw new NotImplementedException(); }
	}
}
