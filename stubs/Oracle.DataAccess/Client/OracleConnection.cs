// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleConnection); hands on to an NpgsqlConnection.
// Connection string (ODP.NET keys, case-insensitive): "User Id", "Password", "Data Source", "Pooling",
// "Min Pool Size", "Max Pool Size", "Connection Timeout"; other ODP.NET keys are accepted and ignored.
// Data Source forms (the PostgreSQL database stands where Oracle had the SID / service name):
//   (DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=h)(PORT=p))(CONNECT_DATA=(SID=calmelix)))   (or SERVICE_NAME=)
//   [//]host[:port]/calmelix        (EZConnect)
//   calmelix                        (a bare name: that database on this machine, port 5432)
// User names fold to lower case unless written in double quotes, as Oracle folds unquoted names
// (to upper case there); PostgreSQL role names are the lower-case forms.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Oracle.DataAccess.Client
{
	public sealed class OracleConnection : DbConnection, ICloneable
	{
		private string connectionString = String.Empty;
		private NpgsqlConnection inner;
		internal OracleTransaction transaction;
		internal readonly object SyncRoot = new object();

		public OracleConnection()
		{
		}

		public OracleConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? String.Empty; }
		}

		public override string Database
		{
			get { return inner == null ? String.Empty : inner.Database; }
		}

		public override string DataSource
		{
			get { return OracleConnectionString.Get(connectionString, "data source") ?? String.Empty; }
		}

		public override string ServerVersion
		{
			get { return inner == null ? String.Empty : inner.ServerVersion; }
		}

		/// <summary>Open or Closed; a broken connection reads as Closed.</summary>
		public override ConnectionState State
		{
			get
			{
				if (inner == null)
					return ConnectionState.Closed;
				ConnectionState state = inner.FullState;
				if ((state & ConnectionState.Broken) != 0)
					return ConnectionState.Closed;
				if ((state & ConnectionState.Open) != 0)
					return ConnectionState.Open;
				return state == ConnectionState.Connecting ? ConnectionState.Connecting : ConnectionState.Closed;
			}
		}

		internal NpgsqlConnection Inner
		{
			get { return inner; }
		}

		public override void Open()
		{
			lock (SyncRoot)
			{
				if (State == ConnectionState.Open)
					throw new InvalidOperationException("Connection is already open");
				if (inner != null)
					inner.Dispose();
				transaction = null;
				inner = new NpgsqlConnection(OracleConnectionString.ToNpgsql(connectionString));
				try
				{
					inner.Open();
				}
				catch (Exception e)
				{
					inner.Dispose();
					inner = null;
					throw OracleErrors.Translate(e, null);
				}
			}
		}

		public override void Close()
		{
			lock (SyncRoot)
			{
				transaction = null;
				if (inner != null)
				{
					inner.Dispose();
					inner = null;
				}
			}
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public new OracleTransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.ReadCommitted);
		}

		public new OracleTransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			lock (SyncRoot)
			{
				if (State != ConnectionState.Open)
					throw new InvalidOperationException("Connection must be open for this operation");
				if (transaction != null)
					throw new InvalidOperationException("Connection is already part of a local or a distributed transaction");
				try
				{
					transaction = new OracleTransaction(this, inner.BeginTransaction(isolationLevel), isolationLevel);
				}
				catch (Exception e)
				{
					throw OracleErrors.Translate(e, null);
				}
				return transaction;
			}
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return BeginTransaction(isolationLevel);
		}

		public new OracleCommand CreateCommand()
		{
			return new OracleCommand(String.Empty, this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		public object Clone()
		{
			return new OracleConnection(connectionString);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}
}
