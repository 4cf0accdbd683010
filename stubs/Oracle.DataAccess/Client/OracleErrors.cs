// Stands in for ODP.NET: turns PostgreSQL errors into OracleException (work in progress).
using System;

namespace Oracle.DataAccess.Client
{
	internal static class OracleErrors
	{
		public static Exception Translate(Exception e, OracleCommand command) { return e; }
	}

	internal static class OracleConnectionString
	{
		public static string Get(string connectionString, string key) { return null; }
		public static string ToNpgsql(string connectionString) { throw new NotImplementedException(); }
	}
}
