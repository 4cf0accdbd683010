// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleDbType); the stand-in hands on to Npgsql/PostgreSQL.
namespace Oracle.DataAccess.Client
{
	/// <summary>Oracle data types of a parameter. Each is mapped to a .NET value type in OracleParameter.</summary>
	public enum OracleDbType
	{
		BFile = 101,
		Blob,
		Byte,
		Char,
		Clob,
		Date,
		Decimal,
		Double,
		Long,
		LongRaw,
		Int16,
		Int32,
		Int64,
		IntervalDS,
		IntervalYM,
		NClob,
		NChar,
		NVarchar2 = 119,
		Raw,
		RefCursor,
		Single,
		TimeStamp,
		TimeStampLTZ,
		TimeStampTZ,
		Varchar2,
		XmlType,
		BinaryDouble = 132,
		BinaryFloat
	}
}
