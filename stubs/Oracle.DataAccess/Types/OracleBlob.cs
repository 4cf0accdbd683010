// Stands in for ODP.NET (Oracle.DataAccess.Types.OracleBlob): the bytes of a BLOB (PostgreSQL bytea)
// held in memory. An output parameter of type Blob gets one of these as its Value; IsNull tells a NULL.
using System;
using System.IO;
using Oracle.DataAccess.Client;

namespace Oracle.DataAccess.Types
{
	public sealed class OracleBlob : Stream, ICloneable
	{
		private readonly OracleConnection connection;
		private MemoryStream data;

		public OracleBlob(OracleConnection con)
			: this(con, false)
		{
		}

		/// <summary>A temporary LOB on the connection, empty (not NULL) as in ODP.NET; bCaching is ignored.</summary>
		public OracleBlob(OracleConnection con, bool bCaching)
		{
			connection = con;
			data = new MemoryStream();
		}

		internal OracleBlob(OracleConnection con, byte[] value)
		{
			connection = con;
			if (value != null)
				data = new MemoryStream(value);
		}

		public OracleConnection Connection
		{
			get { return connection; }
		}

		public bool IsNull
		{
			get { return data == null; }
		}

		/// <summary>All bytes of the LOB.</summary>
		public byte[] Value
		{
			get
			{
				if (data == null)
					throw new InvalidOperationException("Operation is not valid on a NULL OracleBlob");
				return data.ToArray();
			}
		}

		public override bool CanRead { get { return data != null; } }
		public override bool CanSeek { get { return data != null; } }
		public override bool CanWrite { get { return data != null; } }
		public override long Length { get { return data == null ? 0 : data.Length; } }

		public override long Position
		{
			get { return data == null ? 0 : data.Position; }
			set { Open().Position = value; }
		}

		private MemoryStream Open()
		{
			if (data == null)
				throw new InvalidOperationException("Operation is not valid on a NULL OracleBlob");
			return data;
		}

		public override void Flush() { }
		public override int Read(byte[] buffer, int offset, int count) { return Open().Read(buffer, offset, count); }
		public override long Seek(long offset, SeekOrigin origin) { return Open().Seek(offset, origin); }
		public override void SetLength(long value) { Open().SetLength(value); }
		public override void Write(byte[] buffer, int offset, int count) { Open().Write(buffer, offset, count); }

		public object Clone()
		{
			return new OracleBlob(connection, data == null ? null : data.ToArray());
		}
	}
}
