// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleException); the stand-in hands on to Npgsql/PostgreSQL.
// Number is the Oracle error number (e.g. 20001 for ORA-20001, 1017 for ORA-01017) and Message starts
// with "ORA-nnnnn: ". How PostgreSQL errors are turned into these: see OracleErrors.cs.
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace Oracle.DataAccess.Client
{
	[Serializable]
	public sealed class OracleException : DbException
	{
		private int number;

		internal OracleException(int number, string message, Exception inner)
			: base(message, inner)
		{
			this.number = number;
		}

		private OracleException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			number = info.GetInt32("Number");
		}

		/// <summary>Oracle error number, without the ORA- prefix and the sign.</summary>
		public int Number
		{
			get { return number; }
		}

		public override int ErrorCode
		{
			get { return number; }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Number", number);
		}
	}
}
