// Stands in for ODP.NET: reads an ODP.NET connection string and builds the Npgsql one (see
// OracleConnection.cs for the forms taken).
using System;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace Oracle.DataAccess.Client
{
	internal static class OracleConnectionString
	{
		private static readonly string[][] Synonyms =
		{
			new[] { "user id", "userid", "uid", "user" },
			new[] { "password", "pwd" },
			new[] { "data source", "datasource", "server" },
		};

		public static string Get(string connectionString, string key)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			string[] names = new[] { key };
			foreach (string[] synonyms in Synonyms)
				if (Array.IndexOf(synonyms, key) >= 0)
					names = synonyms;
			foreach (string name in names)
			{
				object value;
				if (builder.TryGetValue(name, out value) && value != null)
					return value.ToString();
			}
			return null;
		}

		public static string ToNpgsql(string connectionString)
		{
			NpgsqlConnectionStringBuilder npgsql = new NpgsqlConnectionStringBuilder();
			string user = Get(connectionString, "user id") ?? String.Empty;
			npgsql.Username = user.Length > 1 && user.StartsWith("\"") && user.EndsWith("\"")
				? user.Substring(1, user.Length - 2)
				: user.ToLowerInvariant();
			// Oracle compared passwords regardless of case (the client's login fields are upper case):
			// the database keeps them upper case.
			string password = Get(connectionString, "password");
			npgsql.Password = password == null ? null : password.ToUpperInvariant();

			string dataSource = (Get(connectionString, "data source") ?? String.Empty).Trim();
			string host = "localhost", port = "5432", database = dataSource;
			if (dataSource.IndexOf('(') >= 0)
			{
				host = Part(dataSource, "HOST") ?? host;
				port = Part(dataSource, "PORT") ?? port;
				database = Part(dataSource, "SERVICE_NAME") ?? Part(dataSource, "SID") ?? String.Empty;
			}
			else
			{
				Match m = Regex.Match(dataSource, @"^(?://)?(?<host>[^:/]+)(?::(?<port>\d+))?/(?<db>[^:/]+)(?::\w+)?$");
				if (m.Success)
				{
					host = m.Groups["host"].Value;
					if (m.Groups["port"].Success)
						port = m.Groups["port"].Value;
					database = m.Groups["db"].Value;
				}
			}
			if (database.Length == 0)
				throw new OracleException(12162, "ORA-12162: TNS:net service name is incorrectly specified", null);
			npgsql.Host = host;
			npgsql.Port = Int32.Parse(port);
			npgsql.Database = database.ToLowerInvariant();

			string pooling = Get(connectionString, "pooling");
			if (pooling != null)
				npgsql.Pooling = pooling.Equals("true", StringComparison.OrdinalIgnoreCase) || pooling.Equals("yes", StringComparison.OrdinalIgnoreCase);
			string minPool = Get(connectionString, "min pool size");
			if (minPool != null)
				npgsql.MinPoolSize = Int32.Parse(minPool);
			string maxPool = Get(connectionString, "max pool size");
			if (maxPool != null)
				npgsql.MaxPoolSize = Int32.Parse(maxPool);
			string timeout = Get(connectionString, "connection timeout");
			if (timeout != null)
				npgsql.Timeout = Int32.Parse(timeout);
			npgsql.CommandTimeout = 0;
			npgsql.ApplicationName = "Calmelix";
			npgsql.Enlist = false;
			return npgsql.ConnectionString;
		}

		/// <summary>Value of (KEY=value) in a connect descriptor.</summary>
		private static string Part(string descriptor, string key)
		{
			Match m = Regex.Match(descriptor, @"\(\s*" + key + @"\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : null;
		}
	}
}
