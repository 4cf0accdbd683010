// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleCommand); hands on to Npgsql. What it does with
// the text and the parameters (binding by position, routine calls, the BEGIN SELECT ... INTO block) is
// described in OracleStatement.cs.
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
	public sealed class OracleCommand : DbCommand, ICloneable
	{
		private string commandText = String.Empty;
		private CommandType commandType = CommandType.Text;
		private int commandTimeout;
		private OracleConnection connection;
		private OracleTransaction transaction;
		private readonly OracleParameterCollection parameters = new OracleParameterCollection();
		private UpdateRowSource updatedRowSource = UpdateRowSource.None;
		private bool designTimeVisible = true;
		private bool bindByName;

		public OracleCommand()
		{
		}

		public OracleCommand(string cmdText)
		{
			CommandText = cmdText;
		}

		public OracleCommand(string cmdText, OracleConnection conn)
		{
			CommandText = cmdText;
			connection = conn;
		}

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value ?? String.Empty; }
		}

		public override CommandType CommandType
		{
			get { return commandType; }
			set { commandType = value; }
		}

		/// <summary>Seconds; 0 (the default, as in ODP.NET) waits without limit.</summary>
		public override int CommandTimeout
		{
			get { return commandTimeout; }
			set { commandTimeout = value; }
		}

		/// <summary>False (default): parameters bind by position, in order of addition. True: by name.</summary>
		public bool BindByName
		{
			get { return bindByName; }
			set { bindByName = value; }
		}

		public new OracleConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (OracleConnection)value; }
		}

		public new OracleParameterCollection Parameters
		{
			get { return parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		public new OracleTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return transaction; }
			set { transaction = (OracleTransaction)value; }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return updatedRowSource; }
			set { updatedRowSource = value; }
		}

		[Browsable(false)]
		public override bool DesignTimeVisible
		{
			get { return designTimeVisible; }
			set { designTimeVisible = value; }
		}

		public override int ExecuteNonQuery()
		{
			return OracleStatement.ExecuteNonQuery(this);
		}

		public override object ExecuteScalar()
		{
			return OracleStatement.ExecuteScalar(this);
		}

		public new OracleDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new OracleDataReader ExecuteReader(CommandBehavior behavior)
		{
			return OracleStatement.ExecuteReader(this, behavior);
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		public new OracleParameter CreateParameter()
		{
			return new OracleParameter();
		}

		protected override DbParameter CreateDbParameter()
		{
			return CreateParameter();
		}

		/// <summary>
		/// Does nothing in this stub. ODP.NET's Cancel asks the server to stop the running command.
		/// </summary>
		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		public object Clone()
		{
			OracleCommand clone = new OracleCommand(commandText, connection);
			clone.commandType = commandType;
			clone.commandTimeout = commandTimeout;
			clone.transaction = transaction;
			clone.bindByName = bindByName;
			clone.updatedRowSource = updatedRowSource;
			foreach (OracleParameter p in parameters.List)
				clone.parameters.Add((OracleParameter)p.Clone());
			return clone;
		}
	}
}
