/*
 * Writes a DataTable as CSV, optionally starting with a header row of column captions. A field is
 * quoted when quoteall is set or when it contains the delimiter, a quote, CR or LF, and embedded
 * quotes are doubled. The static charDelimiter is separate from CsvParser's, so the two must be
 * kept in step by hand.
 */
using System;
using System.Data;
using System.IO;

namespace Calmelix.Core
{
	/// <summary>
	/// CsvWriter implements a basic CSV Writer
	/// </summary>
	public class CsvWriter
	{
		public CsvWriter()
		{
		}
		public static char charDelimiter=',';

		public static string WriteToString(DataTable table, bool header, bool quoteall)
		{
			StringWriter sw=new StringWriter();
			WriteToStream(sw, table, header, quoteall);
			return sw.ToString();
		}

		public static void WriteToStream(TextWriter stream, DataTable table, bool header, bool quoteall)
		{
			if( header )
			{
				for(int x=0; x<table.Columns.Count; x++)
				{
					WriteItem(stream, table.Columns[x].Caption, quoteall);
					// A delimiter goes between fields and a line break after the last field; a
					// table with no columns produces no output at all.
					if( x<table.Columns.Count-1 )
						stream.Write(charDelimiter);
					else
						stream.WriteLine();
				}
			}

			foreach(DataRow row in table.Rows)
			{
				for(int x=0; x<table.Columns.Count; x++)
				{
					WriteItem(stream, row[x], quoteall);
					if( x<table.Columns.Count-1 )
						stream.Write(charDelimiter);
					else
						stream.WriteLine();
				}
			}
		}
		private static void WriteItem(TextWriter stream, object item, bool quoteall)
		{
			// A null item writes nothing, and DBNull converts to an empty string, so both appear
			// as empty fields.
			if( item==null ) return;

			string s = item.ToString();

			if( quoteall || s.IndexOfAny((""+charDelimiter+"\"\n\r").ToCharArray()) > -1 ) 
			{
				// For example, the value say "hi" is written as "say ""hi""".
				stream.Write("\""+s.Replace("\"", "\"\"")+"\"");
			}
			else 
				stream.Write(s);
		}
	}
}
