// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleDataAdapter). Fill, FillSchema and Update are
// the ADO.NET DbDataAdapter's, run through OracleCommand (so through PostgreSQL).
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
	public sealed class OracleDataAdapter : DbDataAdapter, ICloneable
	{
		public OracleDataAdapter()
		{
		}

		public OracleDataAdapter(OracleCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
		{
			SelectCommand = new OracleCommand(selectCommandText, selectConnection);
		}

		public OracleDataAdapter(string selectCommandText, string selectConnectionString)
		{
			SelectCommand = new OracleCommand(selectCommandText, new OracleConnection(selectConnectionString));
		}

		public new OracleCommand SelectCommand
		{
			get { return (OracleCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new OracleCommand InsertCommand
		{
			get { return (OracleCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		public new OracleCommand UpdateCommand
		{
			get { return (OracleCommand)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		public new OracleCommand DeleteCommand
		{
			get { return (OracleCommand)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}

		object ICloneable.Clone()
		{
			OracleDataAdapter clone = new OracleDataAdapter();
			if (SelectCommand != null) clone.SelectCommand = (OracleCommand)SelectCommand.Clone();
			if (InsertCommand != null) clone.InsertCommand = (OracleCommand)InsertCommand.Clone();
			if (UpdateCommand != null) clone.UpdateCommand = (OracleCommand)UpdateCommand.Clone();
			if (DeleteCommand != null) clone.DeleteCommand = (OracleCommand)DeleteCommand.Clone();
			return clone;
		}
	}
}
