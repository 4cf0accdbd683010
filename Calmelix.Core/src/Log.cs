/*
 * Gives the application one Log instance that translates message ids through DataPool and shows
 * the result as status text, cursor changes and dialogs on the main form. BeginJob and EndJob show
 * nothing until Initialize has run. Most user-facing calls hold DataLayer.lockObject, so they are
 * serialized with data-layer work. ProjectStatusIO and VariableTypeIO map inserted, updated and
 * deleted DataRows to DataLayer calls. When a call fails, they rethrow an exception whose message
 * names the row.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Forms;
using System.Diagnostics;
using Calmelix.Core.Controls;

namespace Calmelix.Core {
	public class Log {
		#region class variables

		/// <summary>
		/// Set by the most recently constructed Log. It stays null until one is constructed.
		/// </summary>
		private static Log instance;
		private static bool initialized;
		private static TraceSwitch traceSwitch;
		private static ArrayList LogJobs = new ArrayList();
		#endregion
		#region public properties
		public static Log Instance { get { return instance; } }
		public bool Initialized { get { return initialized; } }
		#endregion
		#region constructors
		/// <summary>
		/// Constructing a Log replaces the shared instance and clears initialized, so BeginJob and
		/// EndJob do nothing until Initialize is called again.
		/// </summary>
		public Log() {
			instance = this;
			initialized = false;
			traceSwitch = new TraceSwitch("General", "Entire Application");
		}
		#endregion
		#region public functions
		public void Initialize() {
			initialized = true;
		}
		#region static methods
		public static void Write(string message, TraceLevel traceLevel, int indentLevel, bool prefix) {
		}

		public static void WriteLine(string message, TraceLevel traceLevel, int indentLevel, bool prefix) {
		}

		public static void Assert(bool condition, string message) {
		}
		#endregion
		#region Log methods
		/// <summary>
		/// Any failure of the insert, including a missing data layer, is caught and discarded, so
		/// callers never see an exception from here.
		/// </summary>
		public void INSERT_CLIENT_TRACELOG(string error_message, string user_message, string stack_trace) {
			try {
				DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", error_message, user_message, stack_trace);
			} catch ( Exception ) {}
		}
		#endregion
		/// <summary>
		/// Every message, caption and status text goes through this lookup, so callers pass message
		/// ids rather than display text.
		/// </summary>
		public string GetClientMessage(string msgID) {
			return DataPool.Instance.GetClientMessage(msgID);
		}

		public void SetStatusText(string text) {
			lock ( DataLayer.lockObject ) {
				MainForm.Instance.StatusText = text;
			}
		}

		public void BeginJob(string statusText) {
			BeginJob(statusText, false);
		}

		public void BeginJob(string statusText, bool displayPopUp) {
			// The id is translated even when not initialized, but then nothing is shown.
			statusText = GetClientMessage(statusText);
			if ( initialized ) {
				// The cursor is changed only on the UI thread. The status text is set from any
				// thread.
				if ( !MainForm.Instance.InvokeRequired )
					MainForm.Instance.Cursor = Cursors.WaitCursor;

				if ( displayPopUp )
					ErrorForm.Show(statusText, true, true);

				MainForm.Instance.StatusText = statusText;
			}
		}

		public void EndJob(string statusText) {
			// This flag must be computed before the translation overwrites statusText. It is true
			// only for the id passed by the parameterless EndJob, which skips the two-second
			// popup.
			bool fromResetStatus = statusText == "Core-10000001";
			statusText = GetClientMessage(statusText);
			if ( initialized ) {
				MainForm.Instance.StatusText = statusText;
				if ( !MainForm.Instance.InvokeRequired ) {
					MainForm.Instance.Cursor = Cursors.Arrow;
					if ( !fromResetStatus )
						NotifyUser(statusText, new TimeSpan(0, 0, 2));
				}
			}
		}

		public void EndJob() {
			// EndJob(string) may call NotifyUser, which takes this lock again. A C# lock can be
			// re-entered on the same thread, so this does not deadlock.
			lock ( DataLayer.lockObject ) {
				EndJob("Core-10000001");
			}
		}

		public DialogResult NotifyUser(string message, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon) {
			DialogResult dialogResult;
			lock ( DataLayer.lockObject ) {
				message = GetClientMessage(message);
				// With no main form, the box has no owner and uses Application.ProductName as its
				// caption.
				if ( MainForm.Instance != null )
					dialogResult = MessageBox.Show(MainForm.Instance, message, MainForm.Instance.AppName, messageBoxButtons, messageBoxIcon);
				else
					dialogResult = MessageBox.Show(message, Application.ProductName, messageBoxButtons, messageBoxIcon);
			}
			return dialogResult;
		}

		public DialogResult NotifyUser(string message) {
			DialogResult dialogResult;
			lock ( DataLayer.lockObject ) {
				message = GetClientMessage(message);
				// Only the OK caption is filled in; the other three captions are passed as empty
				// strings.
				dialogResult = ErrorForm.Show(message, "OK", string.Empty, string.Empty, string.Empty);
			}
			return dialogResult;
		}

		public void NotifyUser(string message, TimeSpan ts) {
			lock ( DataLayer.lockObject ) {
				message = GetClientMessage(message);
				ErrorForm.Show(message, ts);
			}
		}

		public DialogResult NotifyUser(string message, string textOK) {
			DialogResult dialogResult;
			lock ( DataLayer.lockObject ) {
				message = GetClientMessage(message);
				textOK = GetClientMessage(textOK);
				dialogResult = ErrorForm.Show(message, textOK, string.Empty, string.Empty, string.Empty);
			}
			return dialogResult;
		}

		public DialogResult NotifyUser(string message, string textOK, string textAbort) {
			return this.NotifyUser(message, textOK, textAbort, Color.Empty);
		}

		public DialogResult NotifyUser(string message, string textOK, string textAbort, Color backColor) {
			// Only the translations run under the lock. The dialog opens after it is released,
			// whereas the one- and two-argument overloads show their dialog inside it.
			lock ( DataLayer.lockObject ) {
				message = GetClientMessage(message);
				textOK = GetClientMessage(textOK);
				textAbort = GetClientMessage(textAbort);
			}
			return ErrorForm.Show(message, textOK, textAbort, string.Empty, string.Empty, backColor);
		}

		public DialogResult NotifyUser(string message, string textOK, string textAbort, string textIgnore) {
			lock ( DataLayer.lockObject ) {
				message = GetClientMessage(message);
				textOK = GetClientMessage(textOK);
				textAbort = GetClientMessage(textAbort);
				textIgnore = GetClientMessage(textIgnore);
			}
			return ErrorForm.Show(message, textOK, textAbort, textIgnore, string.Empty);
		}

		public DialogResult NotifyUser(string message, string textOK, string textAbort, string textIgnore, string textCancel) {
			lock ( DataLayer.lockObject ) {
				message = GetClientMessage(message);
				textOK = GetClientMessage(textOK);
				textAbort = GetClientMessage(textAbort);
				textIgnore = GetClientMessage(textIgnore);
				textCancel = GetClientMessage(textCancel);
			}
			return ErrorForm.Show(message, textOK, textAbort, textIgnore, textCancel);
		}
		#region HANDLE EXCEPTION
		public void HandleException(Exception ex) {
			// If MainForm.Instance is null, the dialog below opens without an owner.
			HandleException(ex, (Form)MainForm.Instance);
		}

		public void HandleException(Exception ex, Form parent) {
			lock ( DataLayer.lockObject ) {
				// The ErrorForm's suppress field decides whether this exception is shown at all.
				ErrorForm ef = new ErrorForm(ex, ErrorForm.Modes.Exclamation);

				if ( !ef.suppress ) {
					// A failure to show the dialog is swallowed, so handling one exception does
					// not raise another.
					try {
						if ( parent != null )
							ef.ShowDialog(parent);
						else
							ef.ShowDialog();
					} catch ( Exception ) {}
				}
			}
		}
		#endregion
		#endregion
	}//Log

	#region ProjectStatusIO

	/// <summary>
	/// Summary description for ProjectStatusIO.
	/// </summary>
	class ProjectStatusIO : CalmelixFormsIO {
		#region CalmelixFormsIO Implementation
		/// <summary>
		/// The id returned for the current company is written back into the row, so later updates
		/// and deletes of this row can pass it.
		/// </summary>
		protected override void InsertDataRow(string tableName, DataRow projectStatusRow) {
			try {
				projectStatusRow["PROJECT_STATUS_ID"] = DataLayer.Instance.InsertProjectStatus(Settings.Instance.CurrentCompanyId, projectStatusRow["PROJECT_STATUS"]);
			}
			catch (Exception ex) {
				// The rethrown message holds the status name and the FormatMessage text of the
				// failure, and ends with a line break.
				throw new Exception(
					@"New folder status (named: '" + projectStatusRow["PROJECT_STATUS"].ToString() + @"') cannot be saved: "
					+ ErrorForm.FormatMessage(ex) + "\r\n"
					);
			}
		}

		protected override void UpdateDataRow(string tableName, DataRow projectStatusRow) {
			try {
				DataLayer.Instance.UpdateProjectStatus(projectStatusRow["PROJECT_STATUS_ID"], projectStatusRow["PROJECT_STATUS"].ToString());
			}
			catch (Exception ex) {
				throw new Exception(
					@"The folder status (named: '" + projectStatusRow["PROJECT_STATUS"].ToString() + @"') cannot be modified: "
					+ ErrorForm.FormatMessage(ex) + "\r\n"
					);
			}
		}

		protected override void DeleteDataRow(string tableName, DataRow projectStatusRow) {
			try {
				// A deleted DataRow throws when its Current version is read, so both the id and
				// the name in the error message come from the Original version.
				DataLayer.Instance.DeleteProjectStatus(projectStatusRow["PROJECT_STATUS_ID", DataRowVersion.Original]);
			}
			catch (Exception ex) {
				throw new Exception(
					@"The folder status (named: '" + projectStatusRow["PROJECT_STATUS", DataRowVersion.Original].ToString() + @"') cannot be deleted: "
					+ ErrorForm.FormatMessage(ex) + "\r\n"
					);
			}
		}
		#endregion
	}
	#endregion

	#region VariableTypeIO

	/// <summary>
	/// Follows the same insert, update and delete pattern as ProjectStatusIO for natural bill type
	/// rows, which also carry a measure unit and a territory.
	/// </summary>
	class VariableTypeIO : CalmelixFormsIO {
		#region CalmelixFormsIO Implementation
		protected override void InsertDataRow(string tableName, DataRow naturalBillTypeRow) {
			try {
				// Puts the translated status text and the wait cursor up before the insert when
				// Log is initialized.
				Log.Instance.BeginJob("Core-001343067");
				naturalBillTypeRow["NATURAL_BILL_TYPE_ID"] = DataLayer.Instance.InsertNaturalBillType(naturalBillTypeRow["NATURAL_BILL_TYPE_NAME"], Settings.Instance.CurrentCompanyId, naturalBillTypeRow["MEASURE_UNIT"], naturalBillTypeRow["TERRITORY"]);
			}
			catch (Exception ex) {
				throw new Exception(
					@"New variable type (named: '" + naturalBillTypeRow["NATURAL_BILL_TYPE_NAME"].ToString() + @"') cannot be saved: "
					+ ErrorForm.FormatMessage(ex) + "\r\n"
					);
			}
		}

		protected override void UpdateDataRow(string tableName, DataRow naturalBillTypeRow) {
			try {
				// The update passes the row's stored id with the current name, measure unit and
				// territory.
				DataLayer.Instance.UpdateNaturalBillType(naturalBillTypeRow["NATURAL_BILL_TYPE_ID"], naturalBillTypeRow["NATURAL_BILL_TYPE_NAME"], naturalBillTypeRow["MEASURE_UNIT"], naturalBillTypeRow["TERRITORY"]);
			}
			catch (Exception ex) {
				throw new Exception(
					@"The variable type (named: '" + naturalBillTypeRow["NATURAL_BILL_TYPE_NAME"].ToString() + @"') cannot be modified: "
					+ ErrorForm.FormatMessage(ex) + "\r\n"
					);
			}
		}

		protected override void DeleteDataRow(string tableName, DataRow naturalBillTypeRow) {
			try {
				// For the same reason as in ProjectStatusIO, the id and name are read from the
				// Original version of the deleted row.
				DataLayer.Instance.DeleteNaturalBillType(naturalBillTypeRow["NATURAL_BILL_TYPE_ID", DataRowVersion.Original]);
			}
			catch (Exception ex) {
				throw new Exception(
					@"The variable type (named: '" + naturalBillTypeRow["NATURAL_BILL_TYPE_NAME", DataRowVersion.Original].ToString() + @"') cannot be deleted: "
					+ ErrorForm.FormatMessage(ex) + "\r\n"
					);
			}
		}
		#endregion
	}
	#endregion
}
