/*
 * Wraps one Oracle connection and turns each application operation into a stored routine call.
 * Initialize builds the connection string, opens the connection, and reads the session's logon id,
 * employee id and common login. After that every wrapper goes through ExecuteProcedure,
 * ExecuteFunction or FillFromProcedure, which all take dbLock, so calls from several threads run
 * one at a time on the same connection. Arguments are bound by position, with null sent as DBNull.
 * Output values come back through OracleParameter objects placed among the arguments. The last
 * region records mouse events into macro and replays them on a background thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;

namespace Calmelix.Core
{
	/// <summary>
	/// The program's one door to the database. One instance (set by the constructor) holds one
	/// OracleConnection, one shared OracleCommand and one shared OracleDataAdapter whose
	/// SelectCommand the callers overwrite. The routine wrappers below run on Command as
	/// stored-procedure calls; the logic behind them lives in the database.
	/// </summary>
	public partial class DataLayer
	{
		#region static members

		/// <summary>
		/// Set by the constructor, so Instance stays null until a DataLayer is made and then points
		/// to the newest one.
		/// </summary>
		private static DataLayer instance;
		/// <summary>
		/// Lock of the UI helpers (Log, DataPool).
		/// </summary>
		public static object lockObject = new object();
		/// <summary>
		/// Subtracted from each recorded position during playback, shifting the replay on screen.
		/// </summary>
		public static Point mouseReplayOffset;

		public static DataLayer Instance
		{
			get { return instance; }
		}

		#endregion

		#region fields

		/// <summary>
		/// Login values used by Initialize to build the connection string; set them before calling
		/// it.
		/// </summary>
		private string userId;
		private string password;
		private string datasource;
		private string host;
		private string port;

		private OracleConnection connection;
		private OracleCommand command;
		private OracleDataAdapter dataAdapter;
		/// <summary>
		/// The one open transaction, or null; Commit and Rollback end it and clear it.
		/// </summary>
		private OracleTransaction transaction;
		private bool initialized = false;
		/// <summary>
		/// -1 until Initialize reads F_CURRENT_EMPLOYEE_ID.
		/// </summary>
		private int employeeId = -1;
		/// <summary>
		/// DBNull until Initialize stores F_LOGON's result.
		/// </summary>
		private object logonId = DBNull.Value;
		/// <summary>
		/// Filled by Initialize from F_GET_COMMON_LOGIN; null when the server returns null.
		/// </summary>
		private string userId_Common;
		private string password_Common;
		/// <summary>
		/// Wrappers may run from the login and ClientViews threads too: one connection takes one
		/// call at a time.
		/// </summary>
		private object dbLock = new object();

		// macro recording and playback
		private int clientRecordingID = -1;
		public MacroData macro;
		private Calmelix.Log.MouseHook mouseHook;
		/// <summary>
		/// TickCount of the previous recorded event; each new event stores its difference from it
		/// as its delay.
		/// </summary>
		private int lastMacroEventTick;
		private Thread playBackThread;
		public int playBackContinue;
		/// <summary>
		/// Index of the event being replayed; playBackEventPosition is already the next one.
		/// </summary>
		public int playBackEventCurrent;
		public int playBackEventPosition;
		public int playBackEventsCount;
		/// <summary>
		/// True while PlayBack waits out an event's recorded delay.
		/// </summary>
		public bool playBackIsSleeping;
		/// <summary>
		/// Either pause flag makes PlayBack wait in 100 ms steps without moving on.
		/// </summary>
		public bool playBackPause;
		public bool playBackPauseUser;

		#endregion

		#region construction

		/// <summary>
		/// Makes the shared connection, Command and DataAdapter; nothing reaches the database before
		/// Initialize.
		/// </summary>
		public DataLayer()
		{
			// A second DataLayer would replace the static instance.
			instance = this;
			connection = new OracleConnection();
			command = new OracleCommand();
			command.Connection = connection;
			// The adapter gets a select command of its own, so SQL set by GetSQLResult never
			// touches the routine Command.
			OracleCommand selectCommand = new OracleCommand();
			selectCommand.Connection = connection;
			dataAdapter = new OracleDataAdapter(selectCommand);
		}

		#endregion

		#region connection and session

		public string UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public string Datasource
		{
			get { return datasource; }
			set { datasource = value; }
		}

		public string Host
		{
			get { return host; }
			set { host = value; }
		}

		public string Port
		{
			get { return port; }
			set { port = value; }
		}

		public string UserId_Common
		{
			get { return userId_Common; }
		}

		public string Password_Common
		{
			get { return password_Common; }
		}

		public int EmployeeId
		{
			get { return employeeId; }
		}

		/// <summary>
		/// Whether the connection is usable: made by Initialize and not closed since (CEI_Worker
		/// closes the connection it opened itself after an import).
		/// </summary>
		public bool Initialized
		{
			// State is checked as well as the flag, so a connection closed after a successful
			// Initialize reports false.
			get { return initialized && connection.State == ConnectionState.Open; }
		}

		public OracleConnection Connection
		{
			get { return connection; }
		}

		public OracleCommand Command
		{
			get { return command; }
		}

		public OracleDataAdapter DataAdapter
		{
			get { return dataAdapter; }
		}

		/// <summary>
		/// Connects as the employee (a database user) and registers the logon. Called again to
		/// reconnect after a lost connection. A refused login surfaces as the server's
		/// OracleException.
		/// </summary>
		public void Initialize()
		{
			lock (dbLock)
			{
				// Reset first, so a failed reconnect leaves Initialized false and drops any
				// transaction of the old session.
				initialized = false;
				transaction = null;
				// Errors from closing an unopened or broken connection are ignored, so they cannot
				// stop the reconnect.
				try { connection.Close(); }
				catch {}

				string dataSourcePart;
				// With tnsnames the Datasource is an alias. Otherwise, or when there are no
				// Settings, a full descriptor is built. For example, host 'db', port '1521' and
				// datasource 'ORCL' give
				// (DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=db)(PORT=1521))(CONNECT_DATA=(SID=ORCL))).
				if (Settings.Instance != null && Settings.Instance.useTNSNAMES)
					dataSourcePart = datasource;
				else
					dataSourcePart = String.Format("(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1}))(CONNECT_DATA=(SID={2})))", host, port, datasource);
				connection.ConnectionString = String.Format("User Id={0};Password={1};Data Source={2}", userId, password, dataSourcePart);
				connection.Open();

				// These calls take dbLock again inside the lock held above. A C# lock can be
				// re-entered by the thread that holds it, so they do not block.
				logonId = ExecuteFunction("F_LOGON", OracleDbType.Decimal);
				employeeId = Convert.ToInt32(ExecuteFunction("F_CURRENT_EMPLOYEE_ID", OracleDbType.Decimal));
				// The two output parameters are filled by the procedure and read after it returns.
				OracleParameter commonUser = Out(OracleDbType.Varchar2);
				OracleParameter commonPassword = Out(OracleDbType.Varchar2);
				ExecuteProcedure("F_GET_COMMON_LOGIN", commonUser, commonPassword);
				userId_Common = commonUser.Value == DBNull.Value ? null : commonUser.Value.ToString();
				password_Common = commonPassword.Value == DBNull.Value ? null : commonPassword.Value.ToString();
				// Set last, so any failure above leaves Initialized false.
				initialized = true;
			}
		}

		public void BeginTransaction()
		{
			lock (dbLock)
			{
				// Kept in the field so Commit and Rollback can end it later.
				transaction = connection.BeginTransaction();
			}
		}

		public void Commit()
		{
			lock (dbLock)
			{
				if (transaction != null)
				{
					transaction.Commit();
					// Cleared so a later Rollback in a catch block finds nothing to undo.
					transaction = null;
				}
			}
		}

		/// <summary>
		/// Called from catch blocks, so it does nothing when no transaction is open.
		/// </summary>
		public void Rollback()
		{
			lock (dbLock)
			{
				if (transaction != null)
				{
					try
					{
						transaction.Rollback();
					}
					finally
					{
						// Cleared even when Rollback throws, so the next call sees no open
						// transaction.
						transaction = null;
					}
				}
			}
		}

		public object GetLogonId()
		{
			// DBNull before the first successful Initialize.
			return logonId;
		}

		public void RefreshLogons()
		{
			ExecuteProcedure("P_REFRESH_LOGONS");
		}

		/// <summary>
		/// The old password must be the one this connection logged in with.
		/// </summary>
		public void ChangeOwnPassword(string oldPassword, string newPassword)
		{
			// The comparison ignores case; a mismatch throws before the server is asked.
			if (String.Compare(oldPassword, password, true) != 0)
				throw new ApplicationException("The old password is not correct.");
			ExecuteProcedure("P_CHANGE_OWN_PASSWORD", oldPassword, newPassword);
			// Stored so a later Initialize reconnects with the new password.
			password = newPassword;
		}

		/// <summary>
		/// The program's parts come from the program folder; a part already loaded is returned as
		/// it is.
		/// </summary>
		public Assembly GetAssembly(string assemblyName, BackgroundWorker progress)
		{
			// Reports 100 with the assembly name as user state, so a progress form can show what
			// is loading.
			if (progress != null)
				progress.ReportProgress(100, assemblyName);
			// Ionic.Zip is taken from the ZipFile type this class already references, not from
			// disk.
			if (assemblyName == "Ionic.Zip")
				return typeof(ZipFile).Assembly;
			// Matches the simple name only, so any loaded version is reused.
			foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (loaded.GetName().Name == assemblyName)
					return loaded;
			}
			// Parts are looked up next to the assembly that holds DataLayer.
			string folder = Path.GetDirectoryName(typeof(DataLayer).Assembly.Location);
			string path = Path.Combine(folder, assemblyName + ".dll");
			// A .dll is tried first. When it is missing, the .exe path is used even if that file
			// is absent too, and then LoadFrom throws.
			if (!File.Exists(path))
				path = Path.Combine(folder, assemblyName + ".exe");
			return Assembly.LoadFrom(path);
		}

		#endregion

		#region routine calls on Command

		private void AddParameters(OracleCommand cmd, object[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				// OracleParameter arguments are added as given and keep their direction. Other
				// values become input parameters named by position, so the third argument becomes
				// P3. Binding is by position, so argument order must match the routine's parameter
				// list.
				if (args[i] is OracleParameter)
					cmd.Parameters.Add((OracleParameter)args[i]);
				else
					cmd.Parameters.Add(new OracleParameter("P" + (i + 1).ToString(), args[i] == null ? DBNull.Value : args[i]));
			}
		}

		/// <summary>
		/// Output parameter; its Value holds the server's result after the call. Out and InOut
		/// exist so callers can hold a reference to read back.
		/// </summary>
		private static OracleParameter Out(OracleDbType type)
		{
			return new OracleParameter("OUT", type, DBNull.Value, ParameterDirection.Output);
		}

		/// <summary>
		/// The caller's value goes in, and Value holds the server's value after the call; null is
		/// sent as DBNull.
		/// </summary>
		private static OracleParameter InOut(OracleDbType type, object value)
		{
			return new OracleParameter("INOUT", type, value == null ? DBNull.Value : value, ParameterDirection.InputOutput);
		}

		/// <summary>
		/// Used where the Oracle type must be stated, as for long XML text, blobs and dates; null
		/// is sent as DBNull.
		/// </summary>
		private static OracleParameter In(OracleDbType type, object value)
		{
			return new OracleParameter("IN", type, value == null ? DBNull.Value : value, ParameterDirection.Input);
		}

		/// <summary>
		/// Runs a stored procedure on the shared Command. CommandText keeps the routine's name
		/// (ErrorForm reads it), CommandType goes back to Text and the parameters go, for the callers'
		/// own statements (CEI_Worker, ChartIO).
		/// </summary>
		private void ExecuteProcedure(string name, params object[] args)
		{
			lock (dbLock)
			{
				try
				{
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = name;
					// Cleared before adding, so parameters left from a caller's own statement
					// cannot shift the positions.
					command.Parameters.Clear();
					AddParameters(command, args);
					command.ExecuteNonQuery();
				}
				finally
				{
					command.CommandType = CommandType.Text;
					command.Parameters.Clear();
				}
			}
		}

		/// <summary>
		/// Runs a stored function on the shared Command and returns its value (DBNull for null).
		/// </summary>
		private object ExecuteFunction(string name, OracleDbType returnType, params object[] args)
		{
			lock (dbLock)
			{
				try
				{
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = name;
					command.Parameters.Clear();
					// The return value is added first and the arguments after it, so an output
					// argument's position counts from 1 after it.
					OracleParameter returnValue = new OracleParameter("RETURN_VALUE", returnType, DBNull.Value, ParameterDirection.ReturnValue);
					command.Parameters.Add(returnValue);
					AddParameters(command, args);
					command.ExecuteNonQuery();
					// A blob result is unwrapped into its byte array, or DBNull when the blob is
					// null.
					if (returnValue.Value is OracleBlob)
						return ((OracleBlob)returnValue.Value).IsNull ? DBNull.Value : (object)((OracleBlob)returnValue.Value).Value;
					return returnValue.Value == null ? DBNull.Value : returnValue.Value;
				}
				finally
				{
					command.CommandType = CommandType.Text;
					command.Parameters.Clear();
				}
			}
		}

		/// <summary>
		/// Runs a procedure whose last parameter is an output REF CURSOR and fills the table from
		/// it.
		/// </summary>
		private void FillFromProcedure(string name, DataTable t, bool clearFirst, params object[] args)
		{
			lock (dbLock)
			{
				// Without clearFirst, Fill adds the new rows to those already in t.
				if (clearFirst)
					t.Clear();
				// A separate command and adapter are used, so the shared Command and DataAdapter
				// keep their state.
				OracleCommand cmd = new OracleCommand();
				cmd.Connection = connection;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = name;
				AddParameters(cmd, args);
				// The cursor parameter comes after the caller's arguments, so it must be the
				// routine's last parameter.
				cmd.Parameters.Add(Out(OracleDbType.RefCursor));
				OracleDataAdapter adapter = new OracleDataAdapter(cmd);
				adapter.Fill(t);
			}
		}

		private static string ToYN(bool value)
		{
			return value ? "Y" : "N";
		}

		#endregion

		#region generic SQL

		/// <summary>
		/// Stores a value for this connection that the parameterised views (VP_*, VX_*) read.
		/// </summary>
		public void SetViewParam(string viewName, string paramName, object value)
		{
			// Dates are sent as text in the fixed form yyyy-MM-dd HH:mm:ss. Other values use the
			// invariant culture, so 1.5 goes as '1.5' on any locale. Null and DBNull pass through
			// unchanged.
			if (value is DateTime)
				value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			else if (value != null && value != DBNull.Value)
				value = Convert.ToString(value, CultureInfo.InvariantCulture);
			// Typed as Varchar2 explicitly, since the value is a string or null.
			ExecuteProcedure("P_SET_VIEW_PARAM", viewName, paramName, In(OracleDbType.Varchar2, value));
		}

		/// <summary>
		/// Fills the caller's table with the rows of a SELECT; clearFirst empties it before.
		/// </summary>
		public bool GetSQLResult(string sql, DataTable t, bool clearFirst)
		{
			lock (dbLock)
			{
				if (clearFirst)
					t.Clear();
				// Parameters an earlier caller may have left on the shared select command are
				// removed before the new SQL runs.
				dataAdapter.SelectCommand.Parameters.Clear();
				dataAdapter.SelectCommand.CommandText = sql;
				dataAdapter.Fill(t);
				// Always true when it returns; failures surface as exceptions.
				return true;
			}
		}

		public bool GetSQLResult(string sql, DataTable t)
		{
			return GetSQLResult(sql, t, false);
		}

		public bool GetSQLResult(ClientInfo ci, DataTable t, bool clearFirst)
		{
			// Select and DataSource are joined with a space, while Where and OrderBy are appended
			// as they are, so each must start with its own space or keyword.
			return GetSQLResult(ci.Select + " " + ci.DataSource + ci.Where + ci.OrderBy, t, clearFirst);
		}

		public bool GetSQLResult(ClientInfo ci, DataTable t)
		{
			return GetSQLResult(ci, t, false);
		}

		/// <summary>
		/// Like GetSQLResult, but the server runs the SELECT and hands back a REF CURSOR.
		/// </summary>
		public bool GetSQLResultAsRefCur(string sql, DataTable t, bool clearFirst)
		{
			FillFromProcedure("P_GET_SQL_RESULT", t, clearFirst, sql);
			return true;
		}

		/// <summary>
		/// RowState, except that a modified row whose values all equal the original ones counts
		/// as Unchanged.
		/// </summary>
		public static DataRowState GetDataRowState(DataRow row)
		{
			// Added, Deleted, Detached and Unchanged rows are returned as they are; only Modified
			// rows are checked value by value.
			if (row.RowState != DataRowState.Modified)
				return row.RowState;
			foreach (DataColumn column in row.Table.Columns)
			{
				// Compares boxed values with Equals. DBNull equals DBNull, and a value edited from
				// 5 to 7 and back to 5 makes the row count as Unchanged.
				if (!row[column, DataRowVersion.Original].Equals(row[column, DataRowVersion.Current]))
					return DataRowState.Modified;
			}
			return DataRowState.Unchanged;
		}

		public static bool IsDataTableChanged(DataTable t)
		{
			string changedInfo;
			return IsDataTableChanged(t, out changedInfo);
		}

		/// <summary>
		/// changedInfo names the table and counts its added, modified and deleted rows.
		/// </summary>
		public static bool IsDataTableChanged(DataTable t, out string changedInfo)
		{
			int added = 0, modified = 0, deleted = 0;
			// Rows includes deleted rows until AcceptChanges, so deletions are counted too.
			foreach (DataRow row in t.Rows)
			{
				switch (GetDataRowState(row))
				{
					case DataRowState.Added: added++; break;
					case DataRowState.Modified: modified++; break;
					case DataRowState.Deleted: deleted++; break;
				}
			}
			// For example, table BILLS with 2 added rows and 1 deleted row gives 'BILLS (+2 *0
			// -1)'.
			changedInfo = String.Format("{0} (+{1} *{2} -{3})", t.TableName, added, modified, deleted);
			return added + modified + deleted > 0;
		}

		public static DataRow[] SelectDataRows(DataTable t, string filter, string sort, DataRowState states)
		{
			// The view states also return deleted rows, matched by their original values. The
			// second pass keeps only rows whose effective state is in states, so a row edited back
			// to its original values falls under Unchanged.
			DataRow[] rows = t.Select(filter, sort, DataViewRowState.Unchanged | DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
			List<DataRow> result = new List<DataRow>();
			foreach (DataRow row in rows)
			{
				// DataRowState values are bit flags, so states may combine several, e.g. Added |
				// Modified.
				if ((GetDataRowState(row) & states) != 0)
					result.Add(row);
			}
			return result.ToArray();
		}

		public static ArrayList GetHashTableValues(Hashtable h)
		{
			return new ArrayList(h.Values);
		}

		/// <summary>
		/// Reads the numeric list that ExportNumeric writes: rows separated by ';', values by ','
		/// in invariant format, empty for null.
		/// </summary>
		public static DataTable ImportNumeric(string columnList, string data)
		{
			DataTable t = new DataTable();
			string[] columns = columnList.Split(',');
			// Every column is decimal, named by the trimmed entries of columnList.
			foreach (string column in columns)
				t.Columns.Add(column.Trim(), typeof(decimal));
			// Null or empty data gives a table with the columns and no rows.
			if (data == null || data == string.Empty)
				return t;
			foreach (string line in data.Split(';'))
			{
				// Empty lines, such as one after a trailing ';', are skipped.
				if (line == string.Empty)
					continue;
				string[] values = line.Split(',');
				DataRow row = t.NewRow();
				// Values beyond the column count are ignored, and missing or empty ones stay
				// DBNull. For columns 'A,B', the data '1.5,;,2' gives the rows (1.5, null) and
				// (null, 2).
				for (int i = 0; i < columns.Length && i < values.Length; i++)
				{
					if (values[i] != string.Empty)
						row[i] = Decimal.Parse(values[i], CultureInfo.InvariantCulture);
				}
				t.Rows.Add(row);
			}
			return t;
		}

		public static string ExportNumeric(DataTable t, string columnList, string rowFilter, string sort, DataRowState states)
		{
			string[] columns = columnList.Split(',');
			StringBuilder result = new StringBuilder();
			// Only rows passing the filter and in the requested effective states are written, in
			// sort order; none gives an empty string.
			foreach (DataRow row in SelectDataRows(t, rowFilter, sort, states))
			{
				// Rows are joined by ';' and values by ','. A null writes nothing between the
				// commas, so (1.5, null) becomes '1.5,', which ImportNumeric reads back.
				if (result.Length != 0)
					result.Append(';');
				for (int i = 0; i < columns.Length; i++)
				{
					if (i != 0)
						result.Append(',');
					object value = row[columns[i].Trim()];
					// Values go through Convert.ToDecimal in invariant culture, so every listed
					// column must hold a number or DBNull.
					if (value != DBNull.Value)
						result.Append(Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture));
				}
			}
			return result.ToString();
		}

		public static byte[] ZipByteArray(byte[] data, string fileNameInZip)
		{
			using (ZipFile zip = new ZipFile())
			{
				zip.AddEntry(fileNameInZip, data);
				// The archive is saved to memory and returned whole, with the data as its single
				// entry.
				MemoryStream stream = new MemoryStream();
				zip.Save(stream);
				return stream.ToArray();
			}
		}

		public static byte[] UnZipByteArray(byte[] zipped, out string fileNameInZip)
		{
			using (ZipFile zip = ZipFile.Read(new MemoryStream(zipped)))
			{
				// Only the first entry is extracted and returned with its name.
				foreach (ZipEntry entry in zip)
				{
					fileNameInZip = entry.FileName;
					MemoryStream stream = new MemoryStream();
					entry.Extract(stream);
					return stream.ToArray();
				}
			}
			// An archive with no entries gives null data and a null name.
			fileNameInZip = null;
			return null;
		}

		#endregion

		#region start and settings

		/// <summary>
		/// Loads the ClientInfos metadata and the employee's saved Settings; false when the load
		/// fails.
		/// </summary>
		public bool LoadSettingsFromDatabase()
		{
			try
			{
				object clientInfosXml = ExecuteFunction("F_GET_CLIENTINFOS_XML", OracleDbType.Varchar2);
				// ClientInfos load first; if anything here throws, Settings are not touched and
				// the method returns false.
				ClientInfos.Deserialize(CreateXmlReader(clientInfosXml.ToString()));

				object settingsXml = ExecuteFunction("F_GET_CLIENT_SETTINGS", OracleDbType.Varchar2);
				// With no saved XML, the Settings already in memory are kept, or a new one is
				// constructed when there is none.
				if (settingsXml != DBNull.Value && settingsXml.ToString() != string.Empty)
					Settings.Deserialize(CreateXmlReader(settingsXml.ToString()));
				else if (Settings.Instance == null)
					new Settings();
				// Both ids start as the logged-on employee.
				Settings.Instance.EmployeeId = employeeId;
				Settings.Instance.ImpersonatedEmployeeId = employeeId;
				Settings.Instance.IsLoadedFromServer = true;
				return true;
			}
			catch (Exception ex)
			{
				// Writing the trace log is attempted once, and its own failure is ignored, so
				// false is still returned.
				try { P_INSERT_CLIENT_TRACELOG("C", "LoadSettingsFromDatabase: " + ex.Message, string.Empty, ex.StackTrace); }
				catch {}
				return false;
			}
		}

		private static XmlTextReader CreateXmlReader(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			// With no resolver, the reader fetches no external DTDs or entities named in the XML.
			reader.XmlResolver = null;
			return reader;
		}

		public void SaveAllSettingsToDatabase()
		{
			// The whole Settings object is stored as its string form, typed Varchar2.
			ExecuteProcedure("P_SAVE_CLIENT_SETTINGS", In(OracleDbType.Varchar2, Settings.Instance.ToString()));
		}

		public void SaveSettings()
		{
			SaveAllSettingsToDatabase();
		}

		/// <summary>
		/// Fetches the ClientViews metadata here and deserializes it on a background thread;
		/// ClientViews.Instance waits while that runs.
		/// </summary>
		public void LoadAsyncClientViews()
		{
			// The fetch runs on the calling thread under dbLock; only the deserializing moves to
			// the background thread.
			string clientViewsXml = ExecuteFunction("F_GET_CLIENTVIEWS_XML", OracleDbType.Varchar2).ToString();
			Thread thread = new Thread(delegate()
			{
				try
				{
					ClientViews.Deserialize(CreateXmlReader(clientViewsXml));
				}
				catch (Exception ex)
				{
					try { P_INSERT_CLIENT_TRACELOG("C", "LoadAsyncClientViews: " + ex.Message, string.Empty, ex.StackTrace); }
					catch {}
				}
			});
			// A background thread does not keep the process alive at exit.
			thread.IsBackground = true;
			thread.Start();
		}

		public void SaveBubbleMessageStats()
		{
			// Returns quietly when the pool has no BUBBLE_MESSAGES table.
			DataTable t = DataPool.Instance.BubbleMessages.Tables["BUBBLE_MESSAGES"];
			if (t == null)
				return;
			foreach (DataRow row in t.Rows)
			{
				// Only rows with RowState Modified are sent; added and unchanged rows are skipped.
				if (row.RowState != DataRowState.Modified)
					continue;
				// The six statistics go by position, in the order P_SAVE_BUBBLE_MESSAGE_STATS
				// expects.
				ExecuteProcedure("P_SAVE_BUBBLE_MESSAGE_STATS", row["ERROR_ID"], row["DisplayCount"], row["TotalDisplaySec"], row["MaxDisplaySec"], row["ResultEventCount"], row["OrderValue"]);
			}
		}

		public object F_CAN_LOCAL_SETTING_FILE_USED(string settingType, string version)
		{
			// The answer comes back as text, or DBNull when the function returns null.
			return ExecuteFunction("F_CAN_LOCAL_SETTING_FILE_USED", OracleDbType.Varchar2, settingType, version);
		}

		public void Insert_V_CLIENT_UI_PROPERTIES(string identifierPath, string value, string type)
		{
			ExecuteProcedure("P_INSERT_CLIENT_UI_PROPERTY", identifierPath, value, type);
		}

		public object GetEmployeeSetting(object settingName)
		{
			// Returns the setting as text, or DBNull when none is stored.
			return ExecuteFunction("F_GET_EMPLOYEE_SETTING", OracleDbType.Varchar2, settingName);
		}

		public void SetEmployeeSetting(string settingName, string value)
		{
			ExecuteProcedure("P_SET_EMPLOYEE_SETTING", settingName, value);
		}

		public object GetCompanySetting(int companyId, string settingName)
		{
			return ExecuteFunction("F_GET_COMPANY_SETTING", OracleDbType.Varchar2, companyId, settingName);
		}

		public void SetCompanySetting(int companyId, object settingName, object value)
		{
			ExecuteProcedure("P_SET_COMPANY_SETTING", companyId, settingName, value);
		}

		/// <summary>
		/// Currency the views convert amounts to; 'XXX' means no conversion.
		/// </summary>
		public void SetCurrency(string currency)
		{
			ExecuteProcedure("P_SET_CURRENCY", currency);
		}

		public void P_INSERT_CLIENT_TRACELOG(string type, string errorMessage, string userMessage, string stackTrace)
		{
			ExecuteProcedure("P_INSERT_CLIENT_TRACELOG", type, errorMessage, userMessage, stackTrace);
		}

		#endregion

		#region security, employees, companies

		/// <summary>
		/// 1d when the user holds the role, else 0d (callers compare with Equals(1d)).
		/// </summary>
		public object HasRole(string role)
		{
			// Converted to double so callers can compare with 1d; a DBNull result would make the
			// conversion throw.
			return Convert.ToDouble(ExecuteFunction("F_HAS_ROLE", OracleDbType.Decimal, role));
		}

		public object MERight4Company(int companyId)
		{
			// Returned as the server's text, not converted.
			return ExecuteFunction("F_ME_RIGHT4COMPANY", OracleDbType.Varchar2, companyId);
		}

		public object IsAPA4Company(int companyId)
		{
			// Converted to double like HasRole.
			return Convert.ToDouble(ExecuteFunction("F_IS_APA4COMPANY", OracleDbType.Decimal, companyId));
		}

		public object CreateEmployee(string employeeName, string dbUser, string dbPassword, string appUser, string appPassword, int companyId)
		{
			// Returns the new employee's id as the server's decimal.
			return ExecuteFunction("F_CREATE_EMPLOYEE", OracleDbType.Decimal, employeeName, dbUser, dbPassword, appUser, appPassword, companyId);
		}

		public void DropEmployee(object employeeId)
		{
			ExecuteProcedure("P_DROP_EMPLOYEE", employeeId);
		}

		/// <summary>
		/// Grants an employee a right on a folder (PLS), an invoice status (BSLS) or a salary type of a
		/// personal account (STS).
		/// </summary>
		public void SetPLSRight(int employeeId, object projectId, string right)
		{
			ExecuteProcedure("P_SET_PLS_RIGHT", employeeId, projectId, right);
		}

		public void SetBSLSRight(int employeeId, object billStatus, string right)
		{
			ExecuteProcedure("P_SET_BSLS_RIGHT", employeeId, billStatus, right);
		}

		public void SetSTSRight(int employeeId, object paProjectId, object salaryTypeId, string right)
		{
			ExecuteProcedure("P_SET_STS_RIGHT", employeeId, paProjectId, salaryTypeId, right);
		}

		public object InsertCompany(string companyName)
		{
			// This and DeleteCompany call routines qualified with the APOSEC schema.
			return ExecuteFunction("APOSEC.F_INSERT_COMPANY", OracleDbType.Decimal, companyName);
		}

		public void DeleteCompany(int companyId)
		{
			ExecuteProcedure("APOSEC.P_DELETE_COMPANY", companyId);
		}

		public void RenameCompany(int companyId, string companyName)
		{
			ExecuteProcedure("P_RENAME_COMPANY", companyId, companyName);
		}

		public void F_DELETE_COMPANYS_ALL_DATA(object companyId)
		{
			// Run as a function, and its return value is discarded.
			ExecuteFunction("F_DELETE_COMPANYS_ALL_DATA", OracleDbType.Decimal, companyId);
		}

		public void P_COPY_COMPANYS_DATA(int sourceCompanyId, object targetCompanyId)
		{
			ExecuteProcedure("P_COPY_COMPANYS_DATA", sourceCompanyId, targetCompanyId);
		}

		#endregion

		#region filters

		public string CreateFilter(string filterType)
		{
			// A DBNull result turns into an empty string here.
			return ExecuteFunction("F_CREATE_FILTER", OracleDbType.Varchar2, filterType).ToString();
		}

		public string F_GET_FILTER_XML(object filterId, out object filterType)
		{
			// The filter type comes back through an output parameter passed right after filterId.
			OracleParameter type = Out(OracleDbType.Varchar2);
			object xml = ExecuteFunction("F_GET_FILTER_XML", OracleDbType.Varchar2, filterId, type);
			filterType = type.Value;
			return xml.ToString();
		}

		/// <summary>
		/// Inserts (negative FILTER_ID in the XML) or updates the filter; returns the stored id.
		/// </summary>
		public object SaveFilter(string filterType, string filterXml, bool isFavorite, bool isOnDashboard)
		{
			// The XML is typed Varchar2 and the two flags are sent as 'Y' or 'N'.
			return ExecuteFunction("F_SAVE_FILTER", OracleDbType.Decimal, filterType, In(OracleDbType.Varchar2, filterXml), ToYN(isFavorite), ToYN(isOnDashboard));
		}

		public void DeleteFilter(object filterId)
		{
			ExecuteProcedure("P_DELETE_FILTER", filterId);
		}

		public void SaveFilterOnDashboard(int filterId, bool isOnDashboard)
		{
			ExecuteProcedure("P_SAVE_FILTER_ON_DASHBOARD", filterId, ToYN(isOnDashboard));
		}

		public object F_INSERT_TEMPORARY_FILTER(string filterType, string filterXml)
		{
			// Returns the id of the temporary filter as the server's decimal.
			return ExecuteFunction("F_INSERT_TEMPORARY_FILTER", OracleDbType.Decimal, filterType, In(OracleDbType.Varchar2, filterXml));
		}

		/// <summary>
		/// Fills the table with the rows the filter's conditions select (the server builds the
		/// query).
		/// </summary>
		public bool GetFilterResult(string filterType, string filterXml, DataTable t)
		{
			// The table is always cleared first, then filled from the cursor.
			FillFromProcedure("P_GET_FILTER_RESULT", t, true, filterType, In(OracleDbType.Varchar2, filterXml));
			return true;
		}

		public void GetFilterResult(string filterType, string filterXml, out double v1, out double v2, out double v3, out double v4)
		{
			// Both overloads read the same routine and take its first 4 or 24 columns.
			double[] v = GetFilterStatistics(filterType, filterXml, 4);
			v1 = v[0]; v2 = v[1]; v3 = v[2]; v4 = v[3];
		}

		public void GetFilterResult(string filterType, string filterXml, out double v1, out double v2, out double v3, out double v4, out double v5, out double v6, out double v7, out double v8, out double v9, out double v10, out double v11, out double v12, out double v13, out double v14, out double v15, out double v16, out double v17, out double v18, out double v19, out double v20, out double v21, out double v22, out double v23, out double v24)
		{
			double[] v = GetFilterStatistics(filterType, filterXml, 24);
			v1 = v[0]; v2 = v[1]; v3 = v[2]; v4 = v[3]; v5 = v[4]; v6 = v[5]; v7 = v[6]; v8 = v[7];
			v9 = v[8]; v10 = v[9]; v11 = v[10]; v12 = v[11]; v13 = v[12]; v14 = v[13]; v15 = v[14]; v16 = v[15];
			v17 = v[16]; v18 = v[17]; v19 = v[18]; v20 = v[19]; v21 = v[20]; v22 = v[21]; v23 = v[22]; v24 = v[23];
		}

		/// <summary>
		/// The server returns the filter's aggregates as one row of numbers.
		/// </summary>
		private double[] GetFilterStatistics(string filterType, string filterXml, int count)
		{
			DataTable t = new DataTable();
			FillFromProcedure("P_GET_FILTER_STATISTICS", t, true, filterType, In(OracleDbType.Varchar2, filterXml));
			double[] result = new double[count];
			// Missing rows or columns leave zeros, and DBNull reads as 0, so a filter with no
			// statistics gives count zeros.
			for (int i = 0; i < count && t.Rows.Count > 0 && i < t.Columns.Count; i++)
				result[i] = t.Rows[0][i] == DBNull.Value ? 0 : Convert.ToDouble(t.Rows[0][i]);
			return result;
		}

		public string GetFilterDescription(string filterType, string filterXml, int detailLevel)
		{
			// detailLevel goes on as given; a DBNull result becomes an empty string.
			return ExecuteFunction("F_GET_FILTER_DESCRIPTION", OracleDbType.Varchar2, filterType, In(OracleDbType.Varchar2, filterXml), detailLevel).ToString();
		}

		public void P_RAISE_DESCRIPTION_ERROR()
		{
			ExecuteProcedure("P_RAISE_DESCRIPTION_ERROR");
		}

		public object F_TRANSLATE_DATE_STRING(string dateExpression, object referenceDate)
		{
			// The reference date is typed as Date, so null goes as a typed null; the result is the
			// server's date or DBNull.
			return ExecuteFunction("F_TRANSLATE_DATE_STRING", OracleDbType.Date, dateExpression, In(OracleDbType.Date, referenceDate));
		}

		#endregion

		#region projects

		/// <summary>
		/// The whole project tree the user may see, limited to the given project types ('' =
		/// all).
		/// </summary>
		public void GetProjects(string projectTypes, DataTable t)
		{
			// Both view parameters are set for this connection before the select, which reads them
			// through the view.
			SetViewParam("VP_XXX_SEC_PROJECTS", "PROJECT_ID_LIST", "FULL TREE");
			SetViewParam("VP_XXX_SEC_PROJECTS", "PROJECT_TYPE", projectTypes);
			ClientInfo clientInfo = ClientInfos.Instance.ClientInfoCollection["PROJECTS"];
			// Unlike the ClientInfo overload of GetSQLResult, ci.Where is left out, and the table
			// is cleared first.
			GetSQLResult(clientInfo.Select + " " + clientInfo.DataSource + clientInfo.OrderBy, t, true);
		}

		public void GetAllAttributeValues(DataTable t)
		{
			// Clears the table and fills it from the procedure's cursor.
			FillFromProcedure("P_GET_ALL_ATTRIBUTE_VALUES", t, true);
		}

		public void InsertProject(out object projectId, object parentProjectId, object projectName, out object companyId, object projectType, object paOwnerEmployeeId, object paDefaultPayProjectId, object projectStatusId, object bankAccountCurrency)
		{
			// The output parameters sit at positions 1 and 4, matching P_INSERT_PROJECT's order.
			OracleParameter id = Out(OracleDbType.Decimal);
			OracleParameter company = Out(OracleDbType.Decimal);
			ExecuteProcedure("P_INSERT_PROJECT", id, parentProjectId, projectName, company, projectType, paOwnerEmployeeId, paDefaultPayProjectId, projectStatusId, bankAccountCurrency);
			// The new ids are read from the parameters after the call; either may be DBNull.
			projectId = id.Value;
			companyId = company.Value;
		}

		public void UpdateProject(object projectId, object projectLastName, object canContainBills, object paDefaultPayProjectId, object projectStatusId, object p6, object theme, object p8, object p9, object p10, object remark, object p12, object p13, object paOwnerEmployeeId, object attr1, object attr2, object attr3, object attr4, object attr5, object attr6, object attr7, object attr8, object attr9, object attr10, object customerPartnerName, object bankAccountNumber, object bankAccountCurrency, object actualBalance, object priority)
		{
			ExecuteProcedure("P_UPDATE_PROJECT", projectId, projectLastName, canContainBills, paDefaultPayProjectId, projectStatusId, p6, theme, p8, p9, p10, remark, p12, p13, paOwnerEmployeeId, attr1, attr2, attr3, attr4, attr5, attr6, attr7, attr8, attr9, attr10, customerPartnerName, bankAccountNumber, bankAccountCurrency, actualBalance, priority);
		}

		public void DeleteProject(object projectId, string recursive)
		{
			ExecuteProcedure("P_DELETE_PROJECT", projectId, recursive);
		}

		public void MoveProject(object projectId, object newParentProjectId)
		{
			ExecuteProcedure("P_MOVE_PROJECT", projectId, newParentProjectId);
		}

		/// <summary>
		/// Sets a project's status.
		/// </summary>
		public void UpdateProjectStatus(object projectId, long projectStatusId)
		{
			// The two overloads differ only by the second argument: a long sets a project's
			// status, a string renames a status.
			ExecuteProcedure("P_SET_PROJECT_STATUS", projectId, projectStatusId);
		}

		/// <summary>
		/// Renames a project status.
		/// </summary>
		public void UpdateProjectStatus(object projectStatusId, string projectStatusName)
		{
			ExecuteProcedure("P_UPDATE_PROJECT_STATUS", projectStatusId, projectStatusName);
		}

		public object InsertProjectStatus(int companyId, object projectStatus)
		{
			return ExecuteFunction("F_INSERT_PROJECT_STATUS", OracleDbType.Decimal, companyId, projectStatus);
		}

		public void DeleteProjectStatus(object projectStatusId)
		{
			ExecuteProcedure("P_DELETE_PROJECT_STATUS", projectStatusId);
		}

		public object InsertBankAccount(object companyId, object bankAccountName, object bankAccountCurrency, object actualBalance)
		{
			// Returns the new account's id, which BankAccountIO writes into the row's
			// BANK_ACCOUNT_ID.
			return ExecuteFunction("F_INSERT_BANK_ACCOUNT", OracleDbType.Decimal, companyId, bankAccountName, bankAccountCurrency, actualBalance);
		}

		public void UpdateBankAccount(object bankAccountId, object bankAccountName, object bankAccountCurrency, object actualBalance)
		{
			ExecuteProcedure("P_UPDATE_BANK_ACCOUNT", bankAccountId, bankAccountName, bankAccountCurrency, actualBalance);
		}

		public void DeleteBankAccount(object bankAccountId)
		{
			ExecuteProcedure("P_DELETE_BANK_ACCOUNT", bankAccountId);
		}

		#endregion

		#region bills, items, transactions

		public object InsertBill(object projectId, object billDirection, object billStatus, object customerPartnerName, object billOriginalSerialNumber, out object billGeneratedSerialNumber, object billTitle, object fulfillmentDate, object issueDate, object originalPayDeadlineDate, object actualPayDeadlineDate, object projectFulfillmentDate, object netSum, object grossSum, object taxPercent, object taxSum, object bankAccountId, object currency, object remark)
		{
			// The shorter overload sends the five attributes as DBNull.
			return InsertBill(projectId, billDirection, billStatus, customerPartnerName, billOriginalSerialNumber, out billGeneratedSerialNumber, billTitle, fulfillmentDate, issueDate, originalPayDeadlineDate, actualPayDeadlineDate, projectFulfillmentDate, netSum, grossSum, taxPercent, taxSum, bankAccountId, currency, remark, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
		}

		public object InsertBill(object projectId, object billDirection, object billStatus, object customerPartnerName, object billOriginalSerialNumber, out object billGeneratedSerialNumber, object billTitle, object fulfillmentDate, object issueDate, object originalPayDeadlineDate, object actualPayDeadlineDate, object projectFulfillmentDate, object netSum, object grossSum, object taxPercent, object taxSum, object bankAccountId, object currency, object remark, object billAttr1, object billAttr2, object billAttr3, object billAttr4, object billAttr5)
		{
			// The generated serial number returns through an output parameter in sixth place,
			// after billOriginalSerialNumber.
			OracleParameter serial = Out(OracleDbType.Varchar2);
			object billId = ExecuteFunction("F_INSERT_BILL", OracleDbType.Decimal, projectId, billDirection, billStatus, customerPartnerName, billOriginalSerialNumber, serial, billTitle, fulfillmentDate, issueDate, originalPayDeadlineDate, actualPayDeadlineDate, projectFulfillmentDate, netSum, grossSum, taxPercent, taxSum, bankAccountId, currency, remark, billAttr1, billAttr2, billAttr3, billAttr4, billAttr5);
			billGeneratedSerialNumber = serial.Value;
			return billId;
		}

		public void UpdateBill(object billId, object projectId, object billDirection, object billStatus, object customerPartnerName, object billOriginalSerialNumber, object billGeneratedSerialNumber, object billTitle, object fulfillmentDate, object issueDate, object originalPayDeadlineDate, object actualPayDeadlineDate, object projectFulfillmentDate, object netSum, object grossSum, object taxPercent, object taxSum, object bankAccountId, object currency, object remark)
		{
			// The shorter overload sends the five attributes as DBNull.
			UpdateBill(billId, projectId, billDirection, billStatus, customerPartnerName, billOriginalSerialNumber, billGeneratedSerialNumber, billTitle, fulfillmentDate, issueDate, originalPayDeadlineDate, actualPayDeadlineDate, projectFulfillmentDate, netSum, grossSum, taxPercent, taxSum, bankAccountId, currency, remark, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
		}

		public void UpdateBill(object billId, object projectId, object billDirection, object billStatus, object customerPartnerName, object billOriginalSerialNumber, object billGeneratedSerialNumber, object billTitle, object fulfillmentDate, object issueDate, object originalPayDeadlineDate, object actualPayDeadlineDate, object projectFulfillmentDate, object netSum, object grossSum, object taxPercent, object taxSum, object bankAccountId, object currency, object remark, object billAttr1, object billAttr2, object billAttr3, object billAttr4, object billAttr5)
		{
			ExecuteProcedure("P_UPDATE_BILL", billId, projectId, billDirection, billStatus, customerPartnerName, billOriginalSerialNumber, billGeneratedSerialNumber, billTitle, fulfillmentDate, issueDate, originalPayDeadlineDate, actualPayDeadlineDate, projectFulfillmentDate, netSum, grossSum, taxPercent, taxSum, bankAccountId, currency, remark, billAttr1, billAttr2, billAttr3, billAttr4, billAttr5);
		}

		public void DeleteBill(object billId)
		{
			ExecuteProcedure("P_DELETE_BILL", billId);
		}

		public void InsertBillItem(ref object billItemId, int billId, object projectId, object itemId, object itemRename, object units, object netUnitPrice, object taxPercent)
		{
			// In-out: the caller's id goes in, and the server's value replaces it after the call.
			OracleParameter id = InOut(OracleDbType.Decimal, billItemId);
			ExecuteProcedure("P_INSERT_BILL_ITEM", id, billId, projectId, itemId, itemRename, units, netUnitPrice, taxPercent);
			billItemId = id.Value;
		}

		public void UpdateBillItem(object billItemId, object projectId, object itemId, object itemRename, object units, object netUnitPrice, object taxPercent)
		{
			ExecuteProcedure("P_UPDATE_BILL_ITEM", billItemId, projectId, itemId, itemRename, units, netUnitPrice, taxPercent);
		}

		public void DeleteBillItem(object billItemId)
		{
			ExecuteProcedure("P_DELETE_BILL_ITEM", billItemId);
		}

		/// <summary>
		/// Changes an item movement between two folders (the pair of items behind L_BILL_ITEM_ID).
		/// </summary>
		public void UpdateTranslocation(object lBillItemId, object lProjectId, object rProjectId, object itemId, object billItemStatus)
		{
			ExecuteProcedure("P_UPDATE_TRANSLOCATION", lBillItemId, lProjectId, rProjectId, itemId, billItemStatus);
		}

		/// <summary>
		/// Recomputes the sums of the bills whose items changed in this transaction.
		/// </summary>
		public void CommitBillItemChanges()
		{
			// DBNull means no single bill; the overload below passes one bill id.
			ExecuteProcedure("P_COMMIT_BILL_ITEM_CHANGES", DBNull.Value);
		}

		public void CommitBillItemChanges(int billId)
		{
			ExecuteProcedure("P_COMMIT_BILL_ITEM_CHANGES", billId);
		}

		public void P_SYNCRONIZE_NATURAL_BILLS()
		{
			ExecuteProcedure("P_SYNCRONIZE_NATURAL_BILLS");
		}

		public object InsertTransaction(out object transactionId, object projectId, object counterProjectId, object billDirection, object billStatus, object customerPartnerName, object billOriginalSerialNumber, out object billGeneratedSerialNumber, object billTitle, object issueDate, object currency, object counterCurrency, object grossSum, object counterGrossSum, object p15, object remark, object billAttr1, object billAttr2, object billAttr3, object billAttr4, object billAttr5)
		{
			// The transaction id is an output parameter placed ahead of projectId, and the serial
			// number sits in eighth place.
			OracleParameter id = Out(OracleDbType.Decimal);
			OracleParameter serial = Out(OracleDbType.Varchar2);
			// The function's own result is returned as the bill id, separate from the transaction
			// id.
			object billId = ExecuteFunction("F_INSERT_TRANSACTION", OracleDbType.Decimal, id, projectId, counterProjectId, billDirection, billStatus, customerPartnerName, billOriginalSerialNumber, serial, billTitle, issueDate, currency, counterCurrency, grossSum, counterGrossSum, p15, remark, billAttr1, billAttr2, billAttr3, billAttr4, billAttr5);
			transactionId = id.Value;
			billGeneratedSerialNumber = serial.Value;
			return billId;
		}

		public void UpdateTransaction(object billId, object projectId, object counterProjectId, object billDirection, object billStatus, object customerPartnerName, object billOriginalSerialNumber, object billTitle, object issueDate, object currency, object counterCurrency, object grossSum, object counterGrossSum, object p14, object remark, object billAttr1, object billAttr2, object billAttr3, object billAttr4, object billAttr5)
		{
			ExecuteProcedure("P_UPDATE_TRANSACTION", billId, projectId, counterProjectId, billDirection, billStatus, customerPartnerName, billOriginalSerialNumber, billTitle, issueDate, currency, counterCurrency, grossSum, counterGrossSum, p14, remark, billAttr1, billAttr2, billAttr3, billAttr4, billAttr5);
		}

		public void DeleteTransaction(object billId)
		{
			ExecuteProcedure("P_DELETE_TRANSACTION", billId);
		}

		public object InsertBillStatus(object billStatusName)
		{
			// Returns the new status as text, not as a number.
			return ExecuteFunction("F_INSERT_BILL_STATUS", OracleDbType.Varchar2, billStatusName);
		}

		public void DeleteBillStatus(object billStatus)
		{
			ExecuteProcedure("P_DELETE_BILL_STATUS", billStatus);
		}

		public object InsertItem(int companyId, object itemType, object itemCategory, object itemNumber, object itemName, object measureUnit, object defaultNetUnitPrice, object defaultTaxPercent, object itemStatus)
		{
			// Returns the new item's id as the server's decimal.
			return ExecuteFunction("F_INSERT_ITEM", OracleDbType.Decimal, companyId, itemType, itemCategory, itemNumber, itemName, measureUnit, defaultNetUnitPrice, defaultTaxPercent, itemStatus);
		}

		public void UpdateItem(object itemId, object itemType, object itemCategory, object itemNumber, object itemName, object measureUnit, object defaultNetUnitPrice, object defaultTaxPercent, object itemStatus)
		{
			ExecuteProcedure("P_UPDATE_ITEM", itemId, itemType, itemCategory, itemNumber, itemName, measureUnit, defaultNetUnitPrice, defaultTaxPercent, itemStatus);
		}

		public void DeleteItem(object itemId)
		{
			ExecuteProcedure("P_DELETE_ITEM", itemId);
		}

		public void InsertTaxPercent(int companyId, object taxPercent)
		{
			// The three tax-percent calls are scoped by companyId; an update names the old and new
			// percent.
			ExecuteProcedure("P_INSERT_TAX_PERCENT", companyId, taxPercent);
		}

		public void UpdateTaxPercent(int companyId, object oldTaxPercent, object newTaxPercent)
		{
			ExecuteProcedure("P_UPDATE_TAX_PERCENT", companyId, oldTaxPercent, newTaxPercent);
		}

		public void DeleteTaxPercent(int companyId, object taxPercent)
		{
			ExecuteProcedure("P_DELETE_TAX_PERCENT", companyId, taxPercent);
		}

		#endregion

		#region payments and group payments

		public object F_INSERT_BILL_PAYMENT(object mainBillId, object bankAccountId, object billOriginalSerialNumber, out object billGeneratedSerialNumber, object payDate, object invCurrGrossSum, object paymentCurrency, object grossSum, object remark)
		{
			// The serial number comes back through the fourth argument.
			OracleParameter serial = Out(OracleDbType.Varchar2);
			object billId = ExecuteFunction("F_INSERT_BILL_PAYMENT", OracleDbType.Decimal, mainBillId, bankAccountId, billOriginalSerialNumber, serial, payDate, invCurrGrossSum, paymentCurrency, grossSum, remark);
			billGeneratedSerialNumber = serial.Value;
			return billId;
		}

		public void P_UPDATE_BILL_PAYMENT(object billId, object billOriginalSerialNumber, object bankAccountId, object payDate, object invCurrGrossSum, object paymentCurrency, object grossSum, object remark)
		{
			ExecuteProcedure("P_UPDATE_BILL_PAYMENT", billId, billOriginalSerialNumber, bankAccountId, payDate, invCurrGrossSum, paymentCurrency, grossSum, remark);
		}

		public void P_DELETE_BILL_PAYMENT(object billId)
		{
			ExecuteProcedure("P_DELETE_BILL_PAYMENT", billId);
		}

		public void P_UPSERT_BULK_PAYMENT(ref object billId, object customerPartnerName, object projectId, object counterProjectId, object billDirection, object grossSum, object currency, object counterGrossSum, object counterCurrency, object issueDate, object billStatus, object remark, object billOriginalSerialNumber, out object billGeneratedSerialNumber, object billTitle, object billAttr1, object billAttr2, object billAttr3, object billAttr4, object billAttr5, object invoiceAmountList)
		{
			// billId goes in and out, and the server's value replaces it. The invoice amount list
			// is typed Varchar2.
			OracleParameter id = InOut(OracleDbType.Decimal, billId);
			OracleParameter serial = Out(OracleDbType.Varchar2);
			ExecuteProcedure("P_UPSERT_BULK_PAYMENT", id, customerPartnerName, projectId, counterProjectId, billDirection, grossSum, currency, counterGrossSum, counterCurrency, issueDate, billStatus, remark, billOriginalSerialNumber, serial, billTitle, billAttr1, billAttr2, billAttr3, billAttr4, billAttr5, In(OracleDbType.Varchar2, invoiceAmountList));
			billId = id.Value;
			billGeneratedSerialNumber = serial.Value;
		}

		public void P_DELETE_BULK_PAYMENT(object billId)
		{
			ExecuteProcedure("P_DELETE_BULK_PAYMENT", billId);
		}

		public bool GetPartnersBulkPayments(object partnerId, DataTable t, bool clearFirst)
		{
			// clearFirst decides whether the rows replace or add to those already in t.
			FillFromProcedure("P_GET_PARTNERS_BULK_PAYMENTS", t, clearFirst, partnerId);
			return true;
		}

		#endregion

		#region partners and contacts

		public object F_INSERT_PARTNER(object companyId, object partnerName, object nameOnBills, object namePcb, object taxNumber, object bankAccountNumber, object country, object city, object address, object zipCode, object homepage1, object homepage2, object remark, object receivableProjectId, object payableProjectId)
		{
			// Returns the new partner's id as the server's decimal.
			return ExecuteFunction("F_INSERT_PARTNER", OracleDbType.Decimal, companyId, partnerName, nameOnBills, namePcb, taxNumber, bankAccountNumber, country, city, address, zipCode, homepage1, homepage2, remark, receivableProjectId, payableProjectId);
		}

		public void P_UPDATE_PARTNER(object partnerId, object partnerName, object nameOnBills, object namePcb, object taxNumber, object bankAccountNumber, object country, object city, object address, object zipCode, object homepage1, object homepage2, object remark, object receivableProjectId, object payableProjectId)
		{
			ExecuteProcedure("P_UPDATE_PARTNER", partnerId, partnerName, nameOnBills, namePcb, taxNumber, bankAccountNumber, country, city, address, zipCode, homepage1, homepage2, remark, receivableProjectId, payableProjectId);
		}

		public void P_DELETE_PARTNER(object partnerId)
		{
			ExecuteProcedure("P_DELETE_PARTNER", partnerId);
		}

		public object F_INSERT_CONTACT(object partnerId, object contactName, object phone, object mobile, object fax, object email, object remark)
		{
			// Returns the new contact's id as the server's decimal.
			return ExecuteFunction("F_INSERT_CONTACT", OracleDbType.Decimal, partnerId, contactName, phone, mobile, fax, email, remark);
		}

		public void P_UPDATE_CONTACT(object contactId, object contactName, object phone, object mobile, object fax, object email, object remark)
		{
			ExecuteProcedure("P_UPDATE_CONTACT", contactId, contactName, phone, mobile, fax, email, remark);
		}

		public void P_DELETE_CONTACT(string contactId)
		{
			ExecuteProcedure("P_DELETE_CONTACT", contactId);
		}

		#endregion

		#region documents

		public object InsertDocument(string fileName, string fileType, object projectId, object version, object documentStatusId, object remark, byte[] content)
		{
			// The shorter overload sends the bill, the partner and the five attributes as DBNull.
			return InsertDocument(fileName, fileType, projectId, version, documentStatusId, remark, content, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
		}

		public object InsertDocument(string fileName, string fileType, object projectId, object version, object documentStatusId, object remark, byte[] content, object billId, object partnerId, object docAttr1, object docAttr2, object docAttr3, object docAttr4, object docAttr5)
		{
			// The content is typed as Blob; a null array goes as DBNull.
			return ExecuteFunction("F_INSERT_DOCUMENT", OracleDbType.Decimal, fileName, fileType, projectId, version, documentStatusId, remark, In(OracleDbType.Blob, content), billId, partnerId, docAttr1, docAttr2, docAttr3, docAttr4, docAttr5);
		}

		public void UpdateDocument(object documentId, string fileName, object documentStatusId, string fileType, object projectId, object version, byte[] content, object remark, string checkIn)
		{
			// The shorter overload sends the bill, the partner and the five attributes as DBNull,
			// with checkIn last.
			UpdateDocument(documentId, fileName, documentStatusId, fileType, projectId, version, content, remark, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, checkIn);
		}

		public void UpdateDocument(object documentId, string fileName, object documentStatusId, string fileType, object projectId, object version, byte[] content, object remark, object billId, object partnerId, object docAttr1, object docAttr2, object docAttr3, object docAttr4, object docAttr5, string checkIn)
		{
			ExecuteProcedure("P_UPDATE_DOCUMENT", documentId, fileName, documentStatusId, fileType, projectId, version, In(OracleDbType.Blob, content), remark, billId, partnerId, docAttr1, docAttr2, docAttr3, docAttr4, docAttr5, checkIn);
		}

		public void DeleteDocument(object documentId)
		{
			ExecuteProcedure("P_DELETE_DOCUMENT", documentId);
		}

		/// <summary>
		/// The document's content; checkOut 'Y' also checks it out for editing.
		/// </summary>
		public object GetDocument(object documentId, char checkOut)
		{
			// The blob returns as a byte array through ExecuteFunction, or DBNull; checkOut goes
			// as a one-character string.
			return ExecuteFunction("F_GET_DOCUMENT", OracleDbType.Blob, documentId, checkOut.ToString());
		}

		public void UpdateTheDocument(object documentId, byte[] content, char checkIn)
		{
			// checkIn goes as a one-character string, and the content is typed as Blob.
			ExecuteProcedure("P_UPDATE_THE_DOCUMENT", documentId, In(OracleDbType.Blob, content), checkIn.ToString());
		}

		public void P_CHECK_DOCUMENT(object documentId, object direction)
		{
			ExecuteProcedure("P_CHECK_DOCUMENT", documentId, direction);
		}

		#endregion

		#region planning and salary

		public object InsertNaturalBillType(object name, int companyId, object measureUnit, object territory)
		{
			// Returns the new type's id as the server's decimal.
			return ExecuteFunction("F_INSERT_NATURAL_BILL_TYPE", OracleDbType.Decimal, name, companyId, measureUnit, territory);
		}

		public void UpdateNaturalBillType(object id, object name, object measureUnit, object territory)
		{
			ExecuteProcedure("P_UPDATE_NATURAL_BILL_TYPE", id, name, measureUnit, territory);
		}

		public void DeleteNaturalBillType(object id)
		{
			ExecuteProcedure("P_DELETE_NATURAL_BILL_TYPE", id);
		}

		/// <summary>
		/// A planning variable (natural bill) of a folder.
		/// </summary>
		public void InsertNaturalBill(out object billId, object projectId, object naturalBillTypeId, object billDirection, object billStatus, object netSum, object fulfillmentDate, object remark)
		{
			// The new id is the function's return value, handed back through the out parameter.
			billId = ExecuteFunction("F_INSERT_NATURAL_BILL", OracleDbType.Decimal, projectId, naturalBillTypeId, billDirection, billStatus, netSum, fulfillmentDate, remark);
		}

		public void UpdateNaturalBill(object billId, object projectId, object naturalBillTypeId, object billDirection, object billStatus, object netSum, object fulfillmentDate, object remark)
		{
			ExecuteProcedure("P_UPDATE_NATURAL_BILL", billId, projectId, naturalBillTypeId, billDirection, billStatus, netSum, fulfillmentDate, remark);
		}

		public void DeleteNaturalBill(object billId)
		{
			ExecuteProcedure("P_DELETE_NATURAL_BILL", billId);
		}

		public object EvaluateExpression(string expression, object projectId, DateTime territoryDate, object companyId)
		{
			// territoryDate is a DateTime value type, so it is always sent, never null.
			return ExecuteFunction("F_EVALUATE_EXPRESSION", OracleDbType.Varchar2, expression, projectId, territoryDate, companyId);
		}

		public long CreateSalaryType(int companyId, object salaryTypeName, object salaryTypeGroup, object salarysCurrencyType)
		{
			// Converted to long; a DBNull result would make the conversion throw.
			return Convert.ToInt64(ExecuteFunction("F_CREATE_SALARY_TYPE", OracleDbType.Decimal, companyId, salaryTypeName, salaryTypeGroup, salarysCurrencyType));
		}

		public void UpdateSalaryType(object salaryTypeId, object salaryTypeName, object salaryTypeGroup, object salarysCurrencyType)
		{
			ExecuteProcedure("P_UPDATE_SALARY_TYPE", salaryTypeId, salaryTypeName, salaryTypeGroup, salarysCurrencyType);
		}

		public void DeleteSalaryType(object salaryTypeId)
		{
			ExecuteProcedure("P_DELETE_SALARY_TYPE", salaryTypeId);
		}

		#endregion

		#region services and schedules

		public object InsertService(int companyId, object serviceName, object netPrice, object taxPercent, object requiredEmployees, object maxHeadcountAtEmployee, object maxHeadcountAtService, object defaultTimeLength, object allowNondefaultTimeLength, object allowJoiningOfService, object maxTimeBetweenServices)
		{
			return ExecuteFunction("F_INSERT_SERVICE", OracleDbType.Decimal, companyId, serviceName, netPrice, taxPercent, requiredEmployees, maxHeadcountAtEmployee, maxHeadcountAtService, defaultTimeLength, allowNondefaultTimeLength, allowJoiningOfService, maxTimeBetweenServices);
		}

		public void UpdateService(object serviceId, object serviceName, object netPrice, object taxPercent, object requiredEmployees, object maxHeadcountAtEmployee, object maxHeadcountAtService, object defaultTimeLength, object allowNondefaultTimeLength, object allowJoiningOfService, object maxTimeBetweenServices)
		{
			ExecuteProcedure("P_UPDATE_SERVICE", serviceId, serviceName, netPrice, taxPercent, requiredEmployees, maxHeadcountAtEmployee, maxHeadcountAtService, defaultTimeLength, allowNondefaultTimeLength, allowJoiningOfService, maxTimeBetweenServices);
		}

		public void DeleteService(object serviceId)
		{
			ExecuteProcedure("P_DELETE_SERVICE", serviceId);
		}

		public void InsertEmployeesServices(object employeeId, object serviceId)
		{
			ExecuteProcedure("P_INSERT_EMPLOYEES_SERVICES", employeeId, serviceId);
		}

		public void DeleteEmployeesServices(object employeeId, object serviceId)
		{
			ExecuteProcedure("P_DELETE_EMPLOYEES_SERVICES", employeeId, serviceId);
		}

		/// <summary>
		/// Replans the schedules the changes touch; returns the conflicts as text lines.
		/// </summary>
		public object CommitServicesEmployeesChanges()
		{
			return ExecuteFunction("F_COMMIT_SERVICES_EMPLOYEES", OracleDbType.Varchar2);
		}

		public object InsertServicesInterval(object projectId, string ownerType, object ownerId, object dominance, object firstDate, object lastDate, object firstTime, object lastTime, object repeatRule)
		{
			// Returns the new interval's id as the server's decimal.
			return ExecuteFunction("F_INSERT_SERVICES_INTERVAL", OracleDbType.Decimal, projectId, ownerType, ownerId, dominance, firstDate, lastDate, firstTime, lastTime, repeatRule);
		}

		public void UpdateServicesInterval(object intervalId, object projectId, string ownerType, object ownerId, object dominance, object firstDate, object lastDate, object firstTime, object lastTime, object repeatRule)
		{
			ExecuteProcedure("P_UPDATE_SERVICES_INTERVAL", intervalId, projectId, ownerType, ownerId, dominance, firstDate, lastDate, firstTime, lastTime, repeatRule);
		}

		public void DeleteServicesInterval(object intervalId)
		{
			ExecuteProcedure("P_DELETE_SERVICES_INTERVAL", intervalId);
		}

		public object CommitIntervalChanges()
		{
			// Returns the server's text result, or DBNull when it is null.
			return ExecuteFunction("F_COMMIT_INTERVAL_CHANGES", OracleDbType.Varchar2);
		}

		public object InsertScheduleEntry(object projectId, object employeeId, object serviceId, object customerPartnerName, object firstDateDay, object firstLastTime, object remark)
		{
			// Returns the new entry's id as the server's decimal.
			return ExecuteFunction("F_INSERT_SCHEDULE_ENTRY", OracleDbType.Decimal, projectId, employeeId, serviceId, customerPartnerName, firstDateDay, firstLastTime, remark);
		}

		public void UpdateScheduleEntry(object scheduleEntryId, object employeeId, object serviceId, object customerPartnerName, object firstDateDay, object firstLastTime, object remark)
		{
			ExecuteProcedure("P_UPDATE_SCHEDULE_ENTRY", scheduleEntryId, employeeId, serviceId, customerPartnerName, firstDateDay, firstLastTime, remark);
		}

		public void DeleteScheduleEntry(object scheduleEntryId)
		{
			ExecuteProcedure("P_DELETE_SCHEDULE_ENTRY", scheduleEntryId);
		}

		public void GetFirstSchedulesEntry(int scheduleEntryId, out int employeeScheduleId, out int serviceScheduleId)
		{
			OracleParameter employeeSchedule = Out(OracleDbType.Decimal);
			OracleParameter serviceSchedule = Out(OracleDbType.Decimal);
			// Both output parameters follow the entry id.
			ExecuteProcedure("P_GET_FIRST_SCHEDULES_ENTRY", scheduleEntryId, employeeSchedule, serviceSchedule);
			// Convert.ToInt32 throws on DBNull, so both outputs must come back non-null.
			employeeScheduleId = Convert.ToInt32(employeeSchedule.Value);
			serviceScheduleId = Convert.ToInt32(serviceSchedule.Value);
		}

		#endregion

		#region charts, reports, dashboard

		public object InsertChart(object chartName, object filterId, object filterId2, object creatorEmployeeId, object chartTitle, object chartBackgroundImage, object chartBorder, object chartBackgroundColor, object chartInteriorColor, object chartGridlineX, object chartGridlineY)
		{
			// The background image is typed as Blob; UpdateChart has no image argument, so it
			// leaves the image as stored.
			return ExecuteFunction("F_INSERT_CHART", OracleDbType.Decimal, chartName, filterId, filterId2, creatorEmployeeId, chartTitle, In(OracleDbType.Blob, chartBackgroundImage), chartBorder, chartBackgroundColor, chartInteriorColor, chartGridlineX, chartGridlineY);
		}

		public void UpdateChart(object chartId, object chartName, object filterId, object filterId2, object chartTitle, object chartBorder, object chartBackgroundColor, object chartInteriorColor, object chartGridlineX, object chartGridlineY)
		{
			ExecuteProcedure("P_UPDATE_CHART", chartId, chartName, filterId, filterId2, chartTitle, chartBorder, chartBackgroundColor, chartInteriorColor, chartGridlineX, chartGridlineY);
		}

		public void DeleteChart(object chartId)
		{
			ExecuteProcedure("P_DELETE_CHART", chartId);
		}

		public object InsertSeries(object seriesName, object filterId, object creatorEmployeeId, object sumData, object sumDate, object timeScale, object startValue, object seriesFactor, object seriesGallery, object seriesColor, object seriesMarker, object seriesLineStyle, object seriesLineWidth, object seriesRollup, object seriesConnect)
		{
			// Returns the new series' id as the server's decimal.
			return ExecuteFunction("F_INSERT_SERIES", OracleDbType.Decimal, seriesName, filterId, creatorEmployeeId, sumData, sumDate, timeScale, startValue, seriesFactor, seriesGallery, seriesColor, seriesMarker, seriesLineStyle, seriesLineWidth, seriesRollup, seriesConnect);
		}

		public void UpdateSeries(object seriesId, object seriesName, object filterId, object sumData, object sumDate, object timeScale, object startValue, object seriesFactor, object seriesGallery, object seriesColor, object seriesMarker, object seriesLineStyle, object seriesLineWidth, object seriesRollup, object seriesConnect)
		{
			ExecuteProcedure("P_UPDATE_SERIES", seriesId, seriesName, filterId, sumData, sumDate, timeScale, startValue, seriesFactor, seriesGallery, seriesColor, seriesMarker, seriesLineStyle, seriesLineWidth, seriesRollup, seriesConnect);
		}

		public void DeleteSeries(object seriesId)
		{
			ExecuteProcedure("P_DELETE_SERIES", seriesId);
		}

		/// <summary>
		/// Fills THE_DATE and THE_SUM_&lt;SERIES_ID&gt; of each series of the chart. With
		/// throwOnError false a failure only returns false.
		/// </summary>
		public bool GetChartResult(int chartId, DataTable t, bool throwOnError)
		{
			try
			{
				// The table is cleared and filled with one row per date.
				FillFromProcedure("P_GET_CHART_RESULT", t, true, chartId);
				return true;
			}
			catch
			{
				// The bare throw keeps the original exception and its stack trace.
				if (throwOnError)
					throw;
				return false;
			}
		}

		public object F_GET_SYSTEM_CHART(object systemChartType, object p1, object p2, object p3, object p4, object p5, object p6, object p7, object p8)
		{
			// Returns the server's decimal result, or DBNull.
			return ExecuteFunction("F_GET_SYSTEM_CHART", OracleDbType.Decimal, systemChartType, p1, p2, p3, p4, p5, p6, p7, p8);
		}

		public object InsertExcelReport(object name, string template, object paramCompany, object paramProject, object paramDate1, object paramDate2)
		{
			// The template is typed Varchar2, and UpdateExcelReport leaves it out;
			// P_UPDATE_EXCEL_REPORT_TEMPLATE changes it alone.
			return ExecuteFunction("F_INSERT_EXCEL_REPORT", OracleDbType.Decimal, name, In(OracleDbType.Varchar2, template), paramCompany, paramProject, paramDate1, paramDate2);
		}

		public void UpdateExcelReport(object id, object name, object paramCompany, object paramProject, object paramDate1, object paramDate2)
		{
			ExecuteProcedure("P_UPDATE_EXCEL_REPORT", id, name, paramCompany, paramProject, paramDate1, paramDate2);
		}

		public void P_UPDATE_EXCEL_REPORT_TEMPLATE(object id, string template)
		{
			ExecuteProcedure("P_UPDATE_EXCEL_REPORT_TEMPLATE", id, In(OracleDbType.Varchar2, template));
		}

		public void DeleteExcelReport(object id)
		{
			ExecuteProcedure("P_DELETE_EXCEL_REPORT", id);
		}

		public void SaveBankAccountOnDashboard(object bankAccountId, string isOnDashboard)
		{
			// The flag and priority go as strings, just as callers give them.
			ExecuteProcedure("P_SAVE_BANK_ACCOUNT_ON_DASHBOARD", bankAccountId, isOnDashboard);
		}

		public void SaveBankAccountOnDashboardPriority(object bankAccountId, string priority)
		{
			ExecuteProcedure("P_SAVE_BANK_ACCOUNT_PRIORITY", bankAccountId, priority);
		}

		#endregion

		#region macro recording and playback

		/// <summary>
		/// -1 normal run, 0 record this run, &gt;0 play back the recording with this id.
		/// </summary>
		public int ClientRecordingID
		{
			get { return clientRecordingID; }
		}

		/// <summary>
		/// Asks the server whether this logon records or plays back, and loads the recording to
		/// play.
		/// </summary>
		public void InitializeMacro()
		{
			// The server's decimal becomes the mode: -1 normal, 0 record, above 0 play back that
			// recording.
			clientRecordingID = Convert.ToInt32(ExecuteFunction("F_GET_CLIENT_RECORDING_ID", OracleDbType.Decimal));
			if (clientRecordingID > 0)
			{
				// The blob comes back as a byte array, cast here; a DBNull result would fail the
				// cast.
				byte[] data = (byte[])ExecuteFunction("F_GET_MACRO", OracleDbType.Blob, clientRecordingID);
				// Read with BinaryFormatter, the same format SaveMacro writes.
				macro = (MacroData)new BinaryFormatter().Deserialize(new MemoryStream(data));
			}
		}

		/// <summary>
		/// Drops what was recorded so far, so the recording starts from here.
		/// </summary>
		public void MacroClearFlashback()
		{
			// Cleared only while recording, with id 0, so a loaded playback keeps its events.
			if (clientRecordingID == 0 && macro != null && macro.events != null)
				macro.events.Clear();
		}

		public void StartMacroRecorder()
		{
			// An existing recording is kept and new events are appended to it.
			if (macro == null)
				macro = new MacroData();
			if (macro.events == null)
				macro.events = new List<MacroEvent>();
			// The start tick, so the first event's delay counts from here.
			lastMacroEventTick = Environment.TickCount;
			mouseHook = new Calmelix.Log.MouseHook();
			mouseHook.MouseDown += delegate(object sender, MouseEventArgs e) { RecordMacroEvent(MacroEventType.MouseDown, e); };
			mouseHook.MouseUp += delegate(object sender, MouseEventArgs e) { RecordMacroEvent(MacroEventType.MouseUp, e); };
			mouseHook.MouseMove += delegate(object sender, MouseEventArgs e) { RecordMacroEvent(MacroEventType.MouseMove, e); };
			mouseHook.MouseWheel += delegate(object sender, MouseEventArgs e) { RecordMacroEvent(MacroEventType.MouseWheel, e); };
			mouseHook.NonClientMouseDown += delegate(object sender, MouseEventArgs e) { RecordMacroEvent(MacroEventType.NonClientMouseDown, e); };
			mouseHook.NonClientMouseUp += delegate(object sender, MouseEventArgs e) { RecordMacroEvent(MacroEventType.NonClientMouseUp, e); };
			mouseHook.DoubleClick += delegate(object sender, EventArgs e) { RecordMacroEvent(MacroEventType.DoubleClick, e); };
			mouseHook.RemovePrev += delegate(object sender, MouseEventArgs e)
			{
				// RemovePrev drops the last recorded event, if there is one.
				if (macro.events.Count > 0)
					macro.events.RemoveAt(macro.events.Count - 1);
			};
			mouseHook.Start();
		}

		/// <summary>
		/// MouseEventArgs cannot be serialized, so a recording keeps its values in this form.
		/// </summary>
		[Serializable]
		private class MacroMouseEventArgs : EventArgs
		{
			public MouseButtons Button;
			public int X;
			public int Y;
			public int Delta;
		}

		private void RecordMacroEvent(MacroEventType type, EventArgs e)
		{
			int now = Environment.TickCount;
			MouseEventArgs mouse = e as MouseEventArgs;
			MacroMouseEventArgs args = new MacroMouseEventArgs();
			if (mouse != null)
			{
				args.Button = mouse.Button;
				args.X = mouse.X;
				args.Y = mouse.Y;
				args.Delta = mouse.Delta;
			}
			else
			{
				// Events without mouse data, such as DoubleClick, take the current cursor
				// position, with no button and a delta of 0.
				args.X = Cursor.Position.X;
				args.Y = Cursor.Position.Y;
			}
			// The delay is the ticks since the previous event, so events at 1000 and 1250 ms store
			// 250 for the second.
			macro.events.Add(new MacroEvent(type, args, now - lastMacroEventTick));
			lastMacroEventTick = now;
		}

		public static void UnHookMacroRecorder()
		{
			// Static, so it works through the instance without a reference; stopping a hook twice
			// does nothing the second time.
			if (instance != null && instance.mouseHook != null)
			{
				instance.mouseHook.Stop();
				instance.mouseHook = null;
			}
		}

		/// <summary>
		/// Stores this run's recording for the logon.
		/// </summary>
		public void SaveMacro()
		{
			// The recording is tagged with this logon's id; the conversion throws while logonId is
			// still DBNull.
			macro.Logon_ID = Convert.ToInt32(logonId);
			MemoryStream stream = new MemoryStream();
			// Serialized with BinaryFormatter, the format InitializeMacro reads, and sent as a
			// blob.
			new BinaryFormatter().Serialize(stream, macro);
			ExecuteProcedure("P_SAVE_MACRO", logonId, In(OracleDbType.Blob, stream.ToArray()));
		}

		public void StartPlayBackMacro()
		{
			playBackPause = false;
			playBackPauseUser = false;
			// Playback always starts from the first event, and both pause flags are reset.
			playBackEventPosition = 0;
			// No events gives a count of 0, so PlayBack ends at once.
			playBackEventsCount = macro.events == null ? 0 : macro.events.Count;
			playBackThread = new Thread(new ThreadStart(PlayBack));
			// A background thread does not keep the process alive at exit.
			playBackThread.IsBackground = true;
			playBackThread.Start();
		}

		public void ShutdownPlayBackMacro()
		{
			if (playBackThread != null)
			{
				// Abort ends the thread wherever it is, including during a delay.
				playBackThread.Abort();
				playBackThread = null;
			}
		}

		[DllImport("user32.dll")]
		private static extern void mouse_event(int dwFlags, int dx, int dy, int dwData, int dwExtraInfo);

		/// <summary>
		/// Replays the recorded mouse events with their recorded pauses, shifted by
		/// mouseReplayOffset.
		/// </summary>
		private void PlayBack()
		{
			while (playBackEventPosition < playBackEventsCount)
			{
				// While paused, it checks again every 100 ms without using up an event.
				if (playBackPause || playBackPauseUser)
				{
					Thread.Sleep(100);
					continue;
				}
				MacroEvent macroEvent = macro.events[playBackEventPosition];
				playBackIsSleeping = true;
				// Sleeping before each event reproduces the recorded pacing.
				Thread.Sleep(macroEvent.TimeSinceLastEvent);
				playBackIsSleeping = false;
				playBackEventCurrent = playBackEventPosition;
				// The position moves on before the event is sent, so after a pause replay
				// continues with the next event.
				playBackEventPosition++;
				MacroMouseEventArgs e = macroEvent.EventArgs as MacroMouseEventArgs;
				// Events without MacroMouseEventArgs only spend their delay.
				if (e == null)
					continue;
				// The offset is subtracted: recorded (500, 300) with offset (100, 50) puts the
				// cursor at (400, 250).
				Cursor.Position = new Point(e.X - mouseReplayOffset.X, e.Y - mouseReplayOffset.Y);
				// Moves and double clicks keep flags at 0, so only the cursor is placed and
				// mouse_event is not called.
				int flags = 0;
				switch (macroEvent.MacroEventType)
				{
					case MacroEventType.MouseDown:
					case MacroEventType.NonClientMouseDown:
						// The right button picks one flag value; every other button, including
						// none, picks the other.
						flags = e.Button == MouseButtons.Right ? 0x0008 : 0x0002;
						break;
					case MacroEventType.MouseUp:
					case MacroEventType.NonClientMouseUp:
						flags = e.Button == MouseButtons.Right ? 0x0010 : 0x0004;
						break;
					case MacroEventType.MouseWheel:
						flags = 0x0800;
						break;
				}
				try
				{
					// The recorded Delta is passed along with every flag, not only for the wheel.
					if (flags != 0)
						mouse_event(flags, 0, 0, e.Delta, 0);
				}
				catch (TypeLoadException)
				{
					// No user32 (Mono): the clicks are not replayed, the moves are.
				}
			}
		}

		#endregion
	}
}
