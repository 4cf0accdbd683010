/*
 * Parses CSV text into a DataTable whose columns are all strings. Every Parse overload funnels
 * into Parse(DataTable, TextReader, bool), which pulls rows from the private CsvStream. CsvStream
 * reads the input in 4K blocks and splits fields, handling quotes, doubled quotes and CR, LF or
 * CRLF line ends. With headers, blank or repeated names become generated "ColumnN" columns, and
 * rows wider than the table add more of them.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;

namespace Calmelix.Core
{
	/// <summary>
	/// CSVParser implements a basic Comma Separated Value parser.  It will properly
	/// handle embedded quotes and commas per Microsoft's definition of CSV.
	/// </summary>
	public class CsvParser
	{
		public CsvParser()
		{
		}
		/// <summary>
		/// This field is static, so changing it changes the delimiter for every parse in the
		/// process, including CsvStream.
		/// </summary>
		public static char charDelimiter=',';

		public static DataTable Parse(string data, bool headers)
		{
			return Parse(new StringReader(data),headers);
		}

		public static void Parse(DataTable table, string data, bool headers)
		{
			Parse(table, new StringReader(data), headers);
		}

		public static DataTable Parse(string data)
		{
			return Parse(new StringReader(data));
		}

		public static DataTable Parse(TextReader stream)
		{
			return Parse(stream,false);
		}

		public static DataTable Parse(TextReader stream, bool headers)
		{
			DataTable dt=new DataTable();
			Parse(dt,stream,headers);
			return dt;
		}

		public static void Parse(DataTable table, TextReader stream, bool headers)
		{
			CsvStream csv=new CsvStream(stream);
			string[] row= csv.GetNextRow();
			// Input with no rows leaves the table untouched, with no columns added.
			if( row == null ) return;

			if( headers ) 
			{
				ArrayList seen=new ArrayList();
				foreach(string column in row)
				{
					if( column!=null && column.Length>0 )
					{
						// A header that repeats an earlier one in the same row gets a generated
						// name, so "a,a" yields columns "a" and "Column1"; a name matching an
						// existing column not yet seen reuses that column.
						if( !table.Columns.Contains(column) )
							table.Columns.Add(column, typeof(string));
						else if( seen.Contains(table.Columns[column]) )
						{
							table.Columns.Add(GetNextColumnHeader(table), typeof(string));
							continue;
						}
						seen.Add(table.Columns[column]);
					}
					else
						table.Columns.Add(GetNextColumnHeader(table), typeof(string));
				}
				
				row= csv.GetNextRow();
			}

			while(row != null) 
			{
				// Rows wider than the table add generated columns, while shorter rows leave the
				// remaining cells at their default value.
				while( row.Length > table.Columns.Count )
					table.Columns.Add(GetNextColumnHeader(table), typeof(string));

				try {
					// Rows that the table rejects, for example through constraints on a
					// caller-supplied table, are skipped without notice.
					table.Rows.Add(row);
				}
				catch (Exception) {
				}
				row= csv.GetNextRow();
			}
		}

		private static string GetNextColumnHeader(DataTable table)
		{
			// Counting restarts at 1 on every call and returns the first free name, so with
			// Column1 taken the result is Column2.
			int col=1;
			string ret;
			do {
				ret="Column" + col++;
			} while( table.Columns.Contains(ret) );
			return ret;
		}

		private class CsvStream
		{
			private TextReader stream;
			private bool EOS=false;
			/// <summary>
			/// EOL is set after a line break so that the next GetNextItem returns null, which ends
			/// the current row.
			/// </summary>
			private bool EOL=false;

			private char[] buffer = new char[4*1024];
			private int pos=0;
			private int length=0;

			public CsvStream(TextReader s)
			{
				stream=s;
			}

			/// <summary>
			/// A blank line yields a one-element row holding an empty string, because the line
			/// break returns "" before the null that ends the row; null is returned only at end of
			/// stream.
			/// </summary>
			public string[] GetNextRow()
			{
				ArrayList res=new ArrayList();
				for(;;) {
					string item= GetNextItem();
					if( item==null ) 
					{
						if( res.Count>0 )
							return (string[])res.ToArray(typeof(string));
						else
							return null;
					}

					res.Add(item);
				}
			}
			

			private string GetNextItem()
			{
				if( EOL )
				{
					EOL = false;  // Get Ready for next line
					return null;   // CR/LF hit...return empty record.
				}

				// Q marks a field that opened with a quote, E1st means no non-space character has
				// been seen yet, and Qdone means the closing quote has been passed.
				bool Q=false;
				bool E1st=true;
				bool Qdone=false;

				StringBuilder val = new StringBuilder();
				for(;;) 
				{
					char ch=GetNextChar(true);

					// At end of input an empty trailing field returns null rather than "", so "a,"
					// at the very end yields the row ["a"].
					if( EOS ) 
					{
						if( val.Length>0 )
							return val.ToString();
						else
							return null;
					}

					if( Qdone || !Q ) 
					{
						if( ch == charDelimiter ) 
						{
							return val.ToString();
						}
					}

					// Line breaks inside an open quoted field fall through and are kept as part of
					// the value.
					if( E1st || Qdone || !Q ) 
					{
						if( ch == 10 || ch == 13 ) 
						{ 
							EOL = true;
							// A CR followed by LF is consumed as a single line break.
							if( ch == 13 && GetNextChar(false)==10 )
								GetNextChar(true);
							return val.ToString();
						}
					}

					if( E1st ) 
					{
						// ignore leading spaces if not using quotes
						if( ch == ' ' )
						{
							continue;
						}
					}

					// A quote opens a quoted field only as the first non-space character; anywhere
					// else it is kept as a literal character.
					if( E1st && (ch == '"') ) 
					{
						Q = true;
						E1st = false;
					}
					else if( E1st ) 
					{
						E1st = false;
						val.Append(ch);
					}
					else if( ch == '"' && Q == true ) 
					{
						// A doubled quote inside a quoted field becomes one quote, so "a""b"
						// yields a"b.
						if( GetNextChar(false)=='"' ) 
						{
							val.Append(GetNextChar(true));
						}
						else 
						{
							// Characters after the closing quote, up to the delimiter, are still
							// appended, so "ab"c yields abc.
							Qdone = true;
						}
					}
					else 
					{
						val.Append(ch);
					}
				}
			}

			private char GetNextChar(bool eat)
			{
				// A peek with eat set to false at a block boundary also refills the buffer, so
				// lookahead works across 4K reads.
				if( pos>=length )
				{
					length=stream.ReadBlock(buffer,0,buffer.Length);
					if( length==0 )
					{
						EOS=true;
						// Char 0 is a placeholder; callers must check EOS before using the
						// returned character.
						return (char)0;
					}
					pos=0;
				}

				if( eat )
					return buffer[pos++];
				else
					return buffer[pos];
			}
		}
	}
}
