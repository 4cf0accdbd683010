// Stands in for ODP.NET (Oracle.DataAccess.Client.OracleParameter); the stand-in hands on to Npgsql/PostgreSQL.
// Input values go to PostgreSQL untyped (as text the server converts by context, as Oracle converts
// implicitly); Blob/Raw values go as bytea. Output values come back as .NET values of the parameter's
// OracleDbType (decimal, string, DateTime, ...; DBNull for NULL), Blob as OracleBlob, Clob as OracleClob,
// RefCursor as OracleRefCursor.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
	public sealed class OracleParameter : DbParameter, ICloneable
	{
		private OracleDbType oracleDbType = OracleDbType.Varchar2;
		private bool typeSet;
		private ParameterDirection direction = ParameterDirection.Input;
		private string parameterName = String.Empty;
		private string sourceColumn = String.Empty;
		private DataRowVersion sourceVersion = DataRowVersion.Current;
		private object value;
		private int size;
		private bool isNullable;
		private bool sourceColumnNullMapping;

		public OracleParameter()
		{
		}

		public OracleParameter(string parameterName, object obj)
		{
			this.parameterName = parameterName;
			this.value = obj;
		}

		public OracleParameter(string parameterName, OracleDbType oraType)
		{
			this.parameterName = parameterName;
			OracleDbType = oraType;
		}

		public OracleParameter(string parameterName, OracleDbType oraType, ParameterDirection direction)
			: this(parameterName, oraType)
		{
			this.direction = direction;
		}

		public OracleParameter(string parameterName, OracleDbType type, object obj, ParameterDirection direction)
			: this(parameterName, type, direction)
		{
			this.value = obj;
		}

		public OracleParameter(string parameterName, OracleDbType type, int size)
			: this(parameterName, type)
		{
			this.size = size;
		}

		public OracleParameter(string parameterName, OracleDbType type, int size, string srcColumn)
			: this(parameterName, type, size)
		{
			this.sourceColumn = srcColumn;
		}

		public OracleParameter(string parameterName, OracleDbType type, int size, object obj, ParameterDirection direction)
			: this(parameterName, type, obj, direction)
		{
			this.size = size;
		}

		/// <summary>The type given, or else the one the value implies (as ODP.NET infers it).</summary>
		public OracleDbType OracleDbType
		{
			get
			{
				if (typeSet || value == null || value == DBNull.Value)
					return oracleDbType;
				if (value is byte[] || value is Oracle.DataAccess.Types.OracleBlob) return OracleDbType.Blob;
				if (value is Oracle.DataAccess.Types.OracleClob) return OracleDbType.Clob;
				if (value is DateTime) return OracleDbType.Date;
				if (value is short) return OracleDbType.Int16;
				if (value is int) return OracleDbType.Int32;
				if (value is long) return OracleDbType.Int64;
				if (value is decimal) return OracleDbType.Decimal;
				if (value is double) return OracleDbType.Double;
				if (value is float) return OracleDbType.Single;
				return OracleDbType.Varchar2;
			}
			set { oracleDbType = value; typeSet = true; }
		}

		/// <summary>True once a type was given; else the type follows the value.</summary>
		internal bool TypeSet
		{
			get { return typeSet; }
		}

		public override DbType DbType
		{
			get
			{
				switch (oracleDbType)
				{
					case OracleDbType.Blob: case OracleDbType.Raw: case OracleDbType.LongRaw: case OracleDbType.BFile: return DbType.Binary;
					case OracleDbType.Byte: return DbType.Byte;
					case OracleDbType.Date: case OracleDbType.TimeStamp: case OracleDbType.TimeStampLTZ: case OracleDbType.TimeStampTZ: return DbType.DateTime;
					case OracleDbType.Decimal: return DbType.Decimal;
					case OracleDbType.Double: case OracleDbType.BinaryDouble: return DbType.Double;
					case OracleDbType.Single: case OracleDbType.BinaryFloat: return DbType.Single;
					case OracleDbType.Int16: return DbType.Int16;
					case OracleDbType.Int32: return DbType.Int32;
					case OracleDbType.Int64: return DbType.Int64;
					case OracleDbType.IntervalDS: return DbType.Object;
					case OracleDbType.RefCursor: return DbType.Object;
					default: return DbType.String;
				}
			}
			set
			{
				switch (value)
				{
					case DbType.Binary: OracleDbType = OracleDbType.Blob; break;
					case DbType.Byte: OracleDbType = OracleDbType.Byte; break;
					case DbType.Date: case DbType.DateTime: case DbType.DateTime2: case DbType.Time: OracleDbType = OracleDbType.Date; break;
					case DbType.Decimal: case DbType.Currency: case DbType.VarNumeric: case DbType.UInt32: case DbType.UInt64: case DbType.UInt16: case DbType.SByte: OracleDbType = OracleDbType.Decimal; break;
					case DbType.Double: OracleDbType = OracleDbType.Double; break;
					case DbType.Single: OracleDbType = OracleDbType.Single; break;
					case DbType.Int16: OracleDbType = OracleDbType.Int16; break;
					case DbType.Int32: OracleDbType = OracleDbType.Int32; break;
					case DbType.Int64: OracleDbType = OracleDbType.Int64; break;
					default: OracleDbType = OracleDbType.Varchar2; break;
				}
			}
		}

		public override void ResetDbType()
		{
			oracleDbType = OracleDbType.Varchar2;
			typeSet = false;
		}

		public override ParameterDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		public override bool IsNullable
		{
			get { return isNullable; }
			set { isNullable = value; }
		}

		public override string ParameterName
		{
			get { return parameterName; }
			set { parameterName = value ?? String.Empty; }
		}

		public override int Size
		{
			get { return size; }
			set { size = value; }
		}

		public override string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value ?? String.Empty; }
		}

		public override bool SourceColumnNullMapping
		{
			get { return sourceColumnNullMapping; }
			set { sourceColumnNullMapping = value; }
		}

		public override DataRowVersion SourceVersion
		{
			get { return sourceVersion; }
			set { sourceVersion = value; }
		}

		public override object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
