/*
 * Imports rows from a delimited data file into a database by running the controller's SQL
 * templates once per row. Import loads the controller, optionally opens an appending dump file and
 * loads the workbook, then opens the connection, runs ProcessSqls and closes the connection. The
 * dump file is closed in the finally block whatever happens. All progress and error text goes out
 * only through the CEIOutput event, so nothing is reported unless a handler is attached. The
 * connection and file properties must be set before Import is called.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.IO;
using System.Text;
using Calmelix.Log;

namespace Calmelix.Core
{
	public class CEI_Worker
	{
		public delegate void CEIOutputHandler(string line);
		public event CEIOutputHandler CEIOutput;
		/// <summary>
		/// Holds the loaded workbook between Import and ProcessSqls, which reads cells and the last
		/// row from it.
		/// </summary>
		CEI_CSVHelper csvHelper = new CEI_CSVHelper();

		string user = string.Empty;
		string password = string.Empty;
		string sid = string.Empty;
		string server = string.Empty;
		string port = string.Empty;
		string xls = string.Empty;
		string xml = string.Empty;
		string sql = string.Empty;
		ImportController ic;
		/// <summary>
		/// True only when OpenConnection initialized the shared DataLayer itself; CloseConnection
		/// closes the connection only in that case, so a connection opened by other code stays
		/// open.
		/// </summary>
		bool usingOwnDataLayer = false;
		System.IO.StreamWriter sqlDumpWriter = null;
		char csvDelimiter = ';';
		char csvTextQ = '\"';
		bool hasColumnHeadings;
		/// <summary>
		/// Kept as a field so that Import's catch can append the last statement built to its error
		/// message.
		/// </summary>
		string commandText = string.Empty;
		string cellReferenceXml = string.Empty;
		string cellReferenceExcel = string.Empty;

		public CEI_Worker()
		{
		}

		~CEI_Worker()
		{
		}

		//Properties
		public string Server
		{
			get{ return server;}
			set{server = value;}

		}

		public string Port
		{
			get{ return port;}
			set{port = value;}

		}

		public bool HasColumnHeadings
		{
			get{ return hasColumnHeadings;}
			set{hasColumnHeadings = value;}

		}

		public char Delimiter
		{
			get{ return csvDelimiter;}
			set{csvDelimiter = value;}

		}

		public char TextQualifier
		{
			get{ return csvTextQ;}
			set{csvTextQ = value;}

		}

		public string User
		{
			get{ return user;}
			set{user = value;}

		}
		public string Password
		{
			get{ return password;}
			set{password = value;}

		}
	
		public string Sid
		{
			get{ return sid;}
			set{sid = value;}
		}


		public string Xls
		{
			get{ return xls;}
			set{xls = value;}
		}

		public string Xml
		{
			get{ return xml;}
			set{xml = value;}
		}

		public string Sql
		{
			get{ return sql;}
			set{sql = value;}
		}

		public void Import()
		{
			try
			{	
				WriteLine("Import started at " + DateTime.Now.ToString());
				ic = ImportController.Load(xml);
				WriteLine("Controller: " + xml);
				// An empty Sql path means no dump file is written.
				if (sql != string.Empty)
				{		
					this.OpenSqlDump();
				} 
				if (xls != string.Empty)
				{
					csvHelper.LoadWorkbook(xls, csvDelimiter, hasColumnHeadings );
					WriteLine("Datafile: " + xls);
				}
					
				this.OpenConnection();
				bool error = this.ProcessSqls();
				// This is reached only if ProcessSqls returns. An exception from OpenConnection
				// goes straight to the catch below.
				this.CloseConnection(error);
			}
			catch(Exception e)
			{
				this.WriteLine("Error: " + e.Message + commandText);
			}
			finally
			{
				this.CloseSqlDump();
				this.WriteLine("Import ended at " + DateTime.Now.ToString());
			}

		}

		private bool ProcessSqls()
		{
			bool error = false;

			for(int x=0;x<ic.worksheets.Length;x++)
			{

				for (int y=0;y<ic.worksheets[x].commands.Length;y++)
				{
					// A lastrow of 0 means up to the file's last row. For example, firstrow 2 with
					// 10 data rows runs rows 2 through 10.
					int firstrow = Convert.ToInt32(ic.worksheets[x].commands[y].firstrow);
					int lastrow = Convert.ToInt32(ic.worksheets[x].commands[y].lastrow);
					if (lastrow == 0)
					{
						lastrow = csvHelper.GetLastRow();
					}

					WriteLine("Start: File: " + xls + "\r\n" + 
						" Rows: " + firstrow.ToString() + " - " + 
						lastrow.ToString());
					for (int rr = firstrow;rr <= lastrow; rr++)
					{

						// The template is reloaded for every row so that the previous row's
						// substituted values never carry over.
						commandText =  ic.worksheets[x].commands[y].sql;

						// Placeholder {n} becomes column n's value in single quotes, with embedded
						// quotes doubled. For example, O'Neil in column 1 turns {1} into
						// 'O''Neil'.
						for (int ww=1;ww<=Convert.ToInt32(ic.worksheets[x].lastcolumn);ww++)
						{
							string cellValue = Convert.ToString(csvHelper.ReadCell(rr, ww));
							if (cellValue != null) cellValue = cellValue.Replace("'", "''");
							commandText = commandText.Replace("{" + ww.ToString() + "}", "'" + cellValue + "'");
						}

						// Keeps the multi-line form of the statement for the dump file before
						// whitespace is flattened.
						string progressSql = commandText; 
						try 
						{

							commandText = commandText.Replace("\r", " ");
							commandText = commandText.Replace("\n", " ");
							commandText = commandText.Replace("\t", " ");

							DataLayer.Instance.Command.CommandText = commandText;
							DataLayer.Instance.Command.ExecuteNonQuery();

							if (sqlDumpWriter != null)
							{
								this.sqlDumpWriter.WriteLine("Ok  : WorkSheet: " + 
									ic.worksheets[x].name + "\t\tRow: " + rr );
							}
							WriteLine("Ok  : WorkSheet: " + 
								ic.worksheets[x].name + "\t\tRow: " + rr );
						}
						catch(Exception err)
						{ 
							if (sqlDumpWriter != null)
							{
								this.sqlDumpWriter.WriteLine("Hiba: WorkSheet: " + 
									ic.worksheets[x].name + "\t\tRow: " + rr + ": " + 
									err.Message + " " + progressSql);
							}
							// Searching from index 2 skips an "ORA-" at the very start, and the -1
							// cuts before the character preceding the next one. If the text is not
							// found, pos becomes -2 and the whole message is kept. For example, a
							// second "ORA-" at index 13 prints the first 12 characters.
							int pos = err.Message.IndexOf("ORA-", 2) - 1;

							if (pos < 5) pos = err.Message.Length;
							
							WriteLine("Error: WorkSheet: " + 
								ic.worksheets[x].name + "\t\tRow: " + rr + ": " + 
								err.Message.Substring(0, pos));
							// A failed row is logged and flagged, but the remaining rows and
							// commands still run.
							error  = true;
						}
					}

				}

			}
			return error;


		}
		
		public void OpenConnection()
		{

			// The new instance is discarded. The following lines rely on DataLayer.Instance being
			// set afterwards.
			if (DataLayer.Instance == null)
			{
				new DataLayer();
			}

			if (DataLayer.Instance.Initialized == false)
			{
				this.usingOwnDataLayer = true;
				DataLayer.Instance.UserId = user;
				DataLayer.Instance.Password = password;
				DataLayer.Instance.Datasource = sid;
				DataLayer.Instance.Host = server;
				DataLayer.Instance.Port = port;

				try {
					WriteLine("User: " + DataLayer.Instance.UserId);
					WriteLine("Database: " + DataLayer.Instance.Datasource);
					WriteLine("Server: " + DataLayer.Instance.Host);
					WriteLine("Port: " + DataLayer.Instance.Port);
					WriteLine("Connecting to database...");
					DataLayer.Instance.Initialize();
					WriteLine("Success.");
				}
				catch(Exception e)
				{
					WriteLine("Failed: " + e.Message);
					// Rethrown so that Import's catch reports it and ProcessSqls never runs.
					throw;
				}


			}
			else
			{
				WriteLine("Connected to database...");
				this.usingOwnDataLayer = false;
			}
		}
		
		private void CloseConnection(bool anyError)
		{
			if (this.usingOwnDataLayer && DataLayer.Instance.Connection.State == ConnectionState.Open)
			{
				DataLayer.Instance.Connection.Close();
				WriteLine("Connection closed.");
			}
		}
		
		private void OpenSqlDump()
		{
			// Opens in append mode, so repeated imports accumulate in the same file.
			this.sqlDumpWriter = new StreamWriter(sql, true, Encoding.UTF8);
			WriteLine("Logfile: " + sql);
		}
		
		private void CloseSqlDump()
		{
			if (sqlDumpWriter != null)
			{
				// Writes a closing "/" line before flushing and closing. Resetting the field keeps
				// a second call from writing again.
				this.sqlDumpWriter.WriteLine("/");
				this.sqlDumpWriter.Flush();
				this.sqlDumpWriter.Close();
				this.sqlDumpWriter = null;
			}
		}

		
		public void WriteLine(string line)
		{
			if (this.CEIOutput != null)
			{
				this.CEIOutput(line);
			}
		}

	}
}
