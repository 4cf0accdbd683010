// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleTransaction); hands on to an NpgsqlTransaction.
// Inside a transaction each statement runs under its own savepoint, so that a failing statement is
// undone alone and the transaction goes on, as on Oracle (PostgreSQL would abort the whole transaction).
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Oracle.DataAccess.Client
{
	public sealed class OracleTransaction : DbTransaction
	{
		private OracleConnection connection;
		private NpgsqlTransaction inner;
		private IsolationLevel isolationLevel;

		internal OracleTransaction(OracleConnection connection, NpgsqlTransaction inner, IsolationLevel isolationLevel)
		{
			this.connection = connection;
			this.inner = inner;
			this.isolationLevel = isolationLevel;
		}

		internal NpgsqlTransaction Inner
		{
			get { return inner; }
		}

		public new OracleConnection Connection
		{
			get { return connection; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return isolationLevel; }
		}

		public override void Commit()
		{
			End(true);
		}

		public override void Rollback()
		{
			End(false);
		}

		private void End(bool commit)
		{
			if (connection == null)
				throw new InvalidOperationException("Transaction has already been committed or is not pending");
			OracleConnection conn = connection;
			lock (conn.SyncRoot)
			{
				try
				{
					if (commit)
						inner.Commit();
					else
						inner.Rollback();
				}
				catch (Exception e)
				{
					throw OracleErrors.Translate(e, null);
				}
				finally
				{
					inner.Dispose();
					if (conn.transaction == this)
						conn.transaction = null;
					connection = null;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && connection != null)
			{
				try { Rollback(); }
				catch (Exception) { }
			}
			base.Dispose(disposing);
		}
	}
}
