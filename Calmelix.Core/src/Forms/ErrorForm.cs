/*
 * Shows application messages and exceptions in a small owned window, and turns raw exception text,
 * mostly Oracle errors, into text for the user. The static Show overloads replace the shared
 * Instance with a new form (one overload can reuse it), set its text and buttons, and show it
 * non-modally, for a fixed time, or as a modal dialog that returns the pressed button's
 * DialogResult. Message and CloseInstance then act on that same Instance. FormatMessage sorts the
 * message by substring tests, may try to reconnect the data layer, and reports through its out
 * flag whether the error should stay hidden. The exception constructor formats the message and,
 * when it is suppressed, writes the trace log at once through the OK handler; otherwise the OK
 * click does the logging.
 */
#region Using

using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Oracle.DataAccess.Client;

using Calmelix.Log;

#endregion


namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Summary description for ErrorForm.
	/// </summary>
	public class ErrorForm : Form
	{
        /// <summary>
        /// Adds an extra window class style bit to the parameters the base form would use, so every
        /// ErrorForm window is created with it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // The base parameters are copied and changed before being returned; the bit is
                // ORed in, so styles already set stay in place.
                CreateParams EmptyParams = base.CreateParams;
                EmptyParams.ClassStyle = EmptyParams.ClassStyle | 0x200;
                return EmptyParams;
            }
        }

        /// <summary>
        /// Form height captured right after InitializeComponent; buttonDetails_Click compares
        /// against it to toggle between the collapsed and expanded layouts.
        /// </summary>
        int initialHeight;
        /// <summary>
        /// Expanded height. The note group box sits at y 172 with height 100, below the 168-pixel
        /// client area, so it only becomes visible once the form is grown to this height.
        /// </summary>
        int maximalHeight = 304;

        /// <summary>
        /// The last form created by a static Show overload; Message, CloseInstance and
        /// CustomizeButtons all act on it, so one of those overloads must have run first.
        /// </summary>
        static ErrorForm Instance;

        /// <summary>
        /// Set by FormatMessage in the exception constructor; true means the error is logged at
        /// once and the caller can skip showing the form.
        /// </summary>
        public bool suppress;

        /// <summary>
        /// Last select command text, error type code and raw message captured by the exception
        /// constructor and sent to the trace log by buttonOK_Log_Click.
        /// </summary>
        string commandText = string.Empty;
        string errorType = string.Empty;
        string errorMessage = string.Empty;
        string stackTrace = string.Empty;

		#region Sub Classes

		/// <summary>
		/// Constants to define the appearance of certain elements of the ErrorForm, as
		/// you might see depending on the problem type the error message is referring to.
		/// </summary>
        public enum Modes
        {
            /// <summary>
            /// The enum's integer values 0 to 2 are used directly as indexes into
            /// imagelistErrorForm, which holds three images, so order matters.
            /// </summary>
            Information,
            Exclamation,
            Stop
        } ;

		#endregion

		#region Custom Code

        public static void Show(string message)
        {
            // Shorthand for a top-level, topmost, non-modal notice.
            Show(message, true, true);
        }

        public static void Show(string message, bool IsTopLevel, bool IsTopMost)
        {
            // Every call replaces the shared Instance, so a previously shown notice is no longer
            // reachable through the static members.
            Instance = new ErrorForm();
            Instance.buttonOK.Visible = false;
            Instance.textboxErrorMessage.Text = message;
            Instance.textboxErrorMessage.BorderStyle = BorderStyle.None;
            Instance.buttonDetails.Visible = false;
            Instance.TopLevel = IsTopLevel;
            Instance.TopMost = IsTopMost;

            // The main form is used as owner only when it exists, this form is top-level, and the
            // call runs on the main form's thread; otherwise the form is shown without an owner.
            if (MainForm.Instance != null && Instance.TopLevel && !MainForm.Instance.InvokeRequired)
                Instance.Show(MainForm.Instance);
            else
                Instance.Show();

            // Refresh paints the form right away, because a non-modal show has no message loop of
            // its own that would paint it before the caller goes on.
            Instance.Refresh();
        }

        public static string Message
        {
            // The setter appends instead of replacing, so repeated assignments build up a progress
            // log in the shown notice.
            set { Instance.textboxErrorMessage.Text += value; Instance.Refresh(); }
            get { return Instance.textboxErrorMessage.Text; }
        }

        public static void CloseInstance()
        {
            // Closes whichever form Show created last.
            Instance.Close();
        }

        /// <summary>
        /// Blocks the calling thread for the whole time span, then closes the notice and copies its
        /// text to the main form's status bar so it stays readable afterwards.
        /// </summary>
        public static void Show(string message, TimeSpan ts)
        {
            Instance = new ErrorForm();
            Instance.buttonOK.Visible = false;
            Instance.textboxErrorMessage.Text = message;
            Instance.textboxErrorMessage.BorderStyle = BorderStyle.None;
            Instance.buttonDetails.Visible = false;
            if (MainForm.Instance != null)
            {
                if (!MainForm.Instance.InvokeRequired)
                    Instance.Show(MainForm.Instance);
                else
                    Instance.Show();
            }
            else
                Instance.Show();
            Instance.Refresh();

            // Thread.Sleep keeps the notice on screen; while it sleeps on the UI thread, that
            // thread handles no other input.
            System.Threading.Thread.Sleep(ts);

            Instance.Close();
            if (MainForm.Instance != null)
                MainForm.Instance.StatusText = message;
        } // Show

        /// <summary>
        /// An empty OK text hides OK; an empty text for the other three buttons leaves them as they
        /// are. A fresh form has them hidden, but a reused Instance keeps any earlier visibility.
        /// </summary>
        public static void CustomizeButtons(string textOK, string textAbort, string textIgnore, string textCancel)
        {
            if (textOK != string.Empty)
            {
                Instance.buttonOK.Visible = true;
                Instance.buttonOK.Text = textOK;
            }
            else 
                Instance.buttonOK.Visible = false;

            if (textAbort != string.Empty)
            {
                Instance.buttonAbort.Visible = true;
                Instance.buttonAbort.Text = textAbort;
            }

            if (textIgnore != string.Empty)
            {
                Instance.buttonIgnore.Visible = true;
                Instance.buttonIgnore.Text = textIgnore;
            }

            if (textCancel != string.Empty)
            {
                Instance.buttonCancel.Visible = true;
                Instance.buttonCancel.Text = textCancel;
            }
        }

        /// <summary>
        /// Modal dialog with the default text background; Color.Empty means the designer color
        /// stays.
        /// </summary>
        public static DialogResult Show(string message, string textOK, string textAbort, string textIgnore, string textCancel)
        {
            return Show(message, textOK, textAbort, textIgnore, textCancel, true, Color.Empty);
        }   

        public static DialogResult Show(string message, string textOK, string textAbort, string textIgnore, string textCancel, Color backColor)
        {
            return Show(message, textOK, textAbort, textIgnore, textCancel, true, backColor);
        }   

        public static DialogResult Show(string message, string textOK, string textAbort, string textIgnore, string textCancel, bool createNewInstance, Color backColor)
        {
            // With createNewInstance false, an existing Instance is reused, keeping its earlier
            // button visibility and colors; a new form is made only if none exists yet.
            if (createNewInstance || Instance == null)
                Instance = new ErrorForm();

            Instance.textboxErrorMessage.Text = message;
            Instance.textboxErrorMessage.BorderStyle = BorderStyle.None;
            Instance.buttonDetails.Visible = false;

            if (backColor != Color.Empty)
                Instance.textboxErrorMessage.BackColor = backColor;

            CustomizeButtons(textOK, textAbort, textIgnore, textCancel);

            // Returns the DialogResult set by the clicked button's handler, for example Abort from
            // buttonAbort_Click.
            if (MainForm.Instance != null && Instance.TopLevel)
                return Instance.ShowDialog(MainForm.Instance);
            else
                return Instance.ShowDialog();
        } // Show
        
        /// <summary>
        /// Modal dialog for RTF content at a caller-chosen size; the note box is hidden and
        /// Click_Ok_Log chooses whether OK writes the trace log.
        /// </summary>
        public static DialogResult Show(string messageRTF, Color backColor, int width, int height, string textOK, string textAbort, string textIgnore, string textCancel, bool Click_Ok_Log)
        {
            Instance = new ErrorForm();

            Instance.buttonDetails.Visible = false;
            Instance.groupboxNote.Visible = false;

            CustomizeButtons(textOK, textAbort, textIgnore, textCancel);

            // Removing both handlers first, including the logging handler the designer attached,
            // leaves exactly one OK handler after the next step.
            Instance.buttonOK.Click -= new EventHandler(Instance.buttonOK_Log_Click);
            Instance.buttonOK.Click -= new EventHandler(Instance.buttonOK_NoLog_Click);

            if (Click_Ok_Log)
                Instance.buttonOK.Click += new EventHandler(Instance.buttonOK_Log_Click);
            else
                Instance.buttonOK.Click += new EventHandler(Instance.buttonOK_NoLog_Click);

            // Anchoring buttons to bottom-left and the text box to all four sides lets the size
            // set below stretch the message area while keeping the buttons under it.
            Instance.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Instance.buttonAbort.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Instance.buttonIgnore.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Instance.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

            Instance.textboxErrorMessage.Anchor =  AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Instance.textboxErrorMessage.Rtf = messageRTF;
            Instance.textboxErrorMessage.BackColor = backColor;
            // A custom height here usually matches neither initialHeight nor maximalHeight, so
            // buttonDetails_Click then does nothing; the details button is hidden anyway.
            Instance.Size = new Size(width, height);

            Instance.CenterToScreen();

            if (MainForm.Instance != null)
                return Instance.ShowDialog(MainForm.Instance);
            else
                return Instance.ShowDialog();
        }

        #region Format Message

        /// <summary>
        /// Convenience overloads: they discard the suppress flag and/or use ClientViewType.NotSet,
        /// which turns off the column-title lookup in the ORA-01400 branch.
        /// </summary>
        public static string FormatMessage(Exception exception)
        {
            bool suppress = false;
            return FormatMessage(exception, out suppress, ClientViewType.NotSet);
        }

        public static string FormatMessage(Exception exception, out bool suppress)
        {
            return FormatMessage(exception, out suppress, ClientViewType.NotSet);
        }

        public static string FormatMessage(Exception exception, ClientViewType clientViewType)
        {
            bool suppress = false;
            return FormatMessage(exception, out suppress, clientViewType);
        }

        /// <summary>
        /// Works on exception.Message only. Any failure inside the try empties the message, and the
        /// raw exception message is restored further down; debug mode appends the raw text and
        /// stack trace.
        /// </summary>
        public static string FormatMessage(Exception exception, out bool suppress, ClientViewType clientViewType)
        {
            suppress = false;
            string errorMessage = exception.Message;

            try
            {
                #region Suppress Message

                // Generic .NET and data-access messages are marked as suppressed only outside
                // debug mode, so developers still see them.
                if (!MainForm.Instance.DebugMode)
                {
                    if (errorMessage.IndexOf("Object reference not set to an instance of an object.") != -1 ||
                        errorMessage.IndexOf("Object cannot be cast from DBNull to other types.") != -1 ||
                        errorMessage.IndexOf("Het doel van een aanroep heeft een uitzondering veroorzaakt.") != -1 ||
                        errorMessage.IndexOf("Exception has been thrown by the target of an invocation.") != -1 ||
                        errorMessage.IndexOf("ORA-01460: unimplemented or unreasonable conversion requested") != -1 ||
                        errorMessage.IndexOf("Index -1 does not have a value.") != -1 ||
                        errorMessage.IndexOf("Cannot find table 0.") != -1)
                        suppress = true;
                }

                #endregion

                // Lost-connection codes, or a closed connection, take priority over every other
                // case; the connection state is tested for every message, not only Oracle ones.
                if (errorMessage.IndexOf("ORA-01012:", 0) != -1 ||
                    errorMessage.IndexOf("ORA-03114:", 0) != -1 ||
                    errorMessage.IndexOf("ORA-03113:", 0) != -1 ||
                    errorMessage.IndexOf("ORA-12571:", 0) != -1 ||
                    errorMessage.IndexOf("ORA-1041:", 0) != -1 ||
                    DataLayer.Instance.Connection.State == ConnectionState.Closed)
                {
                    #region Not Connected

                    try
                    {
                        MainForm.Instance.StatusText = "Connection lost due to network problem. Trying to reconnect ... ";

                        if (MainForm.Instance != null)
                            MainForm.Instance.SetNetworkState("Reconn");

                        Log.Instance.NotifyUser("Connection lost due to network problem. Trying to reconnect ... ", new TimeSpan(0, 0, 0, 2, 0));

                        // Reinitializing the data layer is the reconnect attempt; the
                        // network-state strings before and after it report progress and the
                        // outcome to the main form.
                        DataLayer.Instance.Initialize();

                        if (MainForm.Instance != null)
                            MainForm.Instance.SetNetworkState("ReconnOK");
                    }
                    catch (Exception)
                    {
                        if (MainForm.Instance != null)
                            MainForm.Instance.SetNetworkState("ReconnERROR");
                    }

                    // The message is replaced with a fixed client message whether or not the
                    // reconnect succeeded.
                    errorMessage = Log.Instance.GetClientMessage("Megszűnt a kapcsolat az adatbázissal. Zárja be az alkamazást és jelentkezzen be újra!");

                    if (!MainForm.Instance.DebugMode)
                        suppress = true;

                    #endregion
                }
                else if (errorMessage.IndexOf("Cannot find table 0.") != -1)
                { // DataPool table evaporated ORA-01446: cannot select ROWID from, or sample, a join view without a key-preserved table
                    // The message is left as it is; only the data pool is reloaded. Outside debug
                    // mode this message was already marked as suppressed above.
                    DataPool.Instance.Requery();
                }
                else if (errorMessage.IndexOf("ORA-01400:", 0) != -1)
                { // cannot insert NULL into
                    // A "(???)" marker means no column name is available, so a generic
                    // required-value message is used.
                    if (errorMessage.IndexOf("(???)", 0) != -1)
                    {
                        #region Unknown Position

                        errorMessage = Log.Instance.GetClientMessage("An obligatory value has not been specified!");
                        
                        #endregion
                    }
                    else
                    {
                        #region Get Column

                        // Example: for `ORA-01400: cannot insert NULL into ("S"."T"."COL")` this
                        // keeps the text from index 12 up to the closing `")`, and the next line
                        // keeps what follows the last quote, giving COL.
                        errorMessage = errorMessage.Substring(12, errorMessage.IndexOf(@""")", 1) - 12);
                        errorMessage = errorMessage.Substring(errorMessage.LastIndexOf(@"""") + 1);

                        // This column gets its own message; others get the prefix message plus
                        // either the raw column name or a translated title.
                        if (errorMessage == "BILL_DIRECTION")
                        {
                            errorMessage = Log.Instance.GetClientMessage("Specifying if this is Issued or Received Invoice is obligatory!\r\nDirection of the transaction has not been specified.");
                        }
                        else if (clientViewType == ClientViewType.NotSet)
                        {
                            errorMessage = Log.Instance.GetClientMessage("A következő mezőhöz nem adott meg értéket: ") + errorMessage;
                        }
                        else
                        {
                            #region Find the translated title of the column in the client views

                            // The first client view whose column entry has a non-empty translated
                            // title wins; if none matches, errorMessage stays the bare column name
                            // with no prefix.
                            ArrayList clientViews = ClientViews.Instance.GetClientViews(clientViewType);
                            foreach (ClientView clientView in clientViews)
                                if (clientView.ColumnInfoCollection[errorMessage] != null &&
                                    clientView.ColumnInfoCollection[errorMessage].TranslatedTitle != string.Empty
                                )
                                {
                                    errorMessage = Log.Instance.GetClientMessage("A következő mezőhöz nem adott meg értéket: ") + clientView.ColumnInfoCollection[errorMessage].TranslatedTitle;
                                    break;
                                }

                            #endregion
                        }

                        #endregion
                    }
                }
                else if (errorMessage.IndexOf("ORA-04068:", 0) != -1 || errorMessage.IndexOf("ORA-04061:", 0) != -1 || errorMessage.IndexOf("ORA-04065:", 0) != -1)
                { // backend recompiled

                    // Package-state and recompile codes all map to one fixed maintenance message.
                    errorMessage = Log.Instance.GetClientMessage("Az adatbázisban karbantartási munka zajlik, a kellemtlenségért elnézést kérünk. Amennyiben a hiba nem szűnik meg pár próbálkozást követően, kérjük lépjen ki az alkalmazásból és jelentkezzen be újra!");
                }
                else if (errorMessage.IndexOf("ORA-00904:", 0) != -1 || errorMessage.IndexOf("ORA-00942:", 0) != -1)
                { // column does not exist (field related to some fucntionality selected from the Selector Party level to the Company level)
                    // table or view does not exist (the situation as above, only for different data)

                    errorMessage = DataLayer.Instance.DataAdapter.SelectCommand.CommandText;
                }
                else if (errorMessage.IndexOf("PLS-00201: 'APOSEC'", 0) != -1 ||
                         errorMessage.IndexOf("PLS-00201: identifier 'APOSEC'", 0) != -1)
                { // 'APOSEC' must be declared (inaccessible function call related to other company registration data)

                    // The extra texts depend on the last executed command's text; they are passed
                    // through GetClientMessage like the others and are added only for these two
                    // procedure names.
                    errorMessage = Log.Instance.GetClientMessage("Nincs a művelethez megfelelő jogosultsága (APO)!");

                    if (DataLayer.Instance.Command.CommandText == "APOSEC.P_DELETE_COMPANY")
                        errorMessage += "\r\n\r\n" + Log.Instance.GetClientMessage(@"Amennyiben törölni szeretné cége adatterületét és a hozzátartozó összes adatot, forduljon ügyfélszolgálatunkhoz\r\n\r\nhttp://support.vendor-portal.example");

                    if (DataLayer.Instance.Command.CommandText == "APOSEC.F_INSERT_COMPANY")
                        errorMessage += "\r\n\r\n" + Log.Instance.GetClientMessage(@"Új cég regisztrációjához látogassa meg weboldalunkat: \r\n\r\nwww.vendor-portal.example");
                }
                else if (!MainForm.Instance.DebugMode) // no ORA-error handled before
                {
                    // Outside debug mode, and only if no case above matched, this cuts the
                    // user-defined error text out of the Oracle error stack.
                    int startIndex, endIndex;

                    // the transformed sting contains the standart business error message(s)
                    startIndex = errorMessage.IndexOf("ORA-20000", 0);
                    // Codes are tried in this fixed order, and the first code found wins even if
                    // another appears earlier in the text.
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20001", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20002", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20003", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20004", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20005", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20006", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20007", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20008", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20009", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20010", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20011", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20012", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20013", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20014", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20015", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20016", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20017", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20018", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20019", 0);
                    if (startIndex == -1) startIndex = errorMessage.IndexOf("ORA-20999", 0);
                    // endIndex is relative to startIndex. Searching from offset 12 skips the code
                    // just found, and the next three checks move the end back to an earlier
                    // constraint or foreign-key error if one comes first.
                    endIndex = errorMessage.Substring(startIndex).IndexOf("ORA-06512", 12); // You're at or near the line of this first error
                    if (errorMessage.Substring(startIndex).IndexOf("ORA-02290", 12) != -1 && 
                        errorMessage.Substring(startIndex).IndexOf("ORA-02290", 12) < endIndex)
                        endIndex = errorMessage.Substring(startIndex).IndexOf("ORA-02290", 12);
                    if (errorMessage.Substring(startIndex).IndexOf("ORA-02091", 12) != -1 && 
                        errorMessage.Substring(startIndex).IndexOf("ORA-02091", 12) < endIndex)
                        endIndex = errorMessage.Substring(startIndex).IndexOf("ORA-02091", 12);
                    if (errorMessage.Substring(startIndex).IndexOf("ORA-02291", 12) != -1 && 
                        errorMessage.Substring(startIndex).IndexOf("ORA-02291", 12) < endIndex)
                        endIndex = errorMessage.Substring(startIndex).IndexOf("ORA-02291", 12);

                    // Example: "ORA-20001: Bad value\nORA-06512: ..." gives startIndex 0 and
                    // endIndex 21, so Substring(11, 10) yields "Bad value\n". If no code is found,
                    // Substring(-1) throws and the catch below empties the message, so the raw
                    // exception message is used.
                    if (startIndex != -1 && endIndex >= 11)
                        errorMessage = errorMessage.Substring(startIndex + 11, endIndex - 11); // message text starts 11 characters after the error code
                }

                // A separator line closes every message that got through the try block.
                errorMessage += "\r\n--------------------------------------------------------------------------------------------------------------";
            }
            catch
            {
                errorMessage = string.Empty;
            }

            if (MainForm.Instance.DebugMode)
                errorMessage += "\r\n" + exception.Message + "\r\n" + exception.StackTrace;

            if (errorMessage.Length == 0)
                errorMessage = exception.Message;

            // Normalizes line breaks: dropping every \r and then turning each \n into \r\n makes
            // mixed "\r\n" and "\n" input come out as uniform "\r\n".
            errorMessage = errorMessage.Replace("\r", "");
            errorMessage = errorMessage.Replace("\n", "\r\n");

            return errorMessage;
        }

        #endregion

        /// <summary>
        /// Failures are swallowed; a message box shows them only when Log.Instance exists.
        /// </summary>
        public ErrorForm() 
        {
            // Designer setup, localized button text, title and the first icon; any exception is
            // caught, and a message box shows it only when a log instance exists.
            try
            {
                InitializeComponent();
                buttonDetails.Text = Log.Instance.GetClientMessage(buttonDetails.Text);
                this.Text = MainForm.Instance.AppName;
                // Read after InitializeComponent so it is the designer height that
                // buttonDetails_Click later toggles from.
                this.initialHeight = this.Size.Height;
                picturebox.Image = imagelistErrorForm.Images[0];
            }
            catch (Exception ex)
            {
                if (Log.Instance != null)
                    MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Builds the dialog for an exception: records the trace data, picks the icon from mode,
        /// formats the message, and logs suppressed errors at once without waiting for a click.
        /// </summary>
        public ErrorForm(Exception exception, Modes mode)
        {
            InitializeComponent();
            buttonDetails.Text = Log.Instance.GetClientMessage(buttonDetails.Text);
            this.Text = MainForm.Instance.AppName;
            this.initialHeight = this.Size.Height;
            this.toolTipButtonDetails.SetToolTip(this.buttonDetails, Log.Instance.GetClientMessage("Üzenet a szolgáltatónak. Ha a hibábal kapcsolatban kérdése vagy észrevétele van, írja ide! A választ e-mailben fogja megkapni."));

            // Captured now because the data adapter's select command may change before the user
            // clicks OK.
            commandText = DataLayer.Instance.DataAdapter.SelectCommand.CommandText;
            // Oracle exceptions are logged with type "S", all others with "C".
            if (exception is OracleException)
                errorType = "S";
            else
                errorType = "C";
            errorMessage = exception.Message;
            stackTrace = exception.StackTrace;

            picturebox.Image = imagelistErrorForm.Images[(int)mode];

            string message = FormatMessage(exception, out this.suppress);
            // Turns literal backslash-r-backslash-n sequences from client messages into real line
            // breaks.
            this.textboxErrorMessage.Text = message.Replace("\\r\\n", "\r\n");
            if (this.suppress)
            {
                // The prefix marks the logged entry as one the user never saw.
                this.errorMessage = "suppressed: " + errorMessage;
                // Passing this as sender matters, because buttonOK_Log_Click only logs when sender
                // is not null.
                buttonOK_Log_Click(this, EventArgs.Empty);
            }
        }

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are disposed on an explicit dispose; the base class then
			// releases the window.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        #region Events

        /// <summary>
        /// Writes a client trace entry with the error, the last select and executed commands, the
        /// user's note and the stack trace, then always closes with OK.
        /// </summary>
        private void buttonOK_Log_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    try
                    {
                        // Logging needs a recorded type or message and an initialized data layer;
                        // forms built by the static Show overloads have neither field set, so
                        // nothing is logged for them.
                        if (errorType != string.Empty || errorMessage != string.Empty)
                        {
                            if (DataLayer.Instance != null && DataLayer.Instance.Initialized)
                                DataLayer.Instance.P_INSERT_CLIENT_TRACELOG(
                                    errorType,
                                    errorMessage
                                        + "\r\nLast SelectCommand: " + commandText
                                        + "\r\nLast Command (Type=" + DataLayer.Instance.Command.CommandType + ") " + DataLayer.Instance.Command.CommandText,
                                    textboxUserMessage.Text,
                                    stackTrace
                                );
                        }
                    }
                    catch (Exception ex)
                    {
                        // ORA-03114 failures are not reported to the user; other logging failures
                        // are shown through the log notifier when it exists.
                        if (ex.Message.IndexOf("ORA-03114") == -1 && Log.Instance != null)
                            Log.Instance.NotifyUser(ex.Message);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Set after the logging attempt, so the dialog closes with OK even if logging failed.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonOK_NoLog_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
        }

        private void buttonIgnore_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Ignore;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void buttonDetails_Click(object sender, System.EventArgs e)
        {
            // Toggles only between the two known heights; any other height, as after a
            // custom-sized Show, leaves the form unchanged.
            if (this.Size.Height == this.initialHeight)
                this.Size = new System.Drawing.Size(this.Size.Width, this.maximalHeight);
            else if (this.Size.Height == this.maximalHeight)
                this.Size = new System.Drawing.Size(this.Size.Width, this.initialHeight);
        }

        #endregion

        #region Generated Form Code - InitializeComponent()

        /// <summary>
        /// Designer controls; the four buttons' Click handlers set the DialogResult, and their
        /// visibility and text are changed by CustomizeButtons.
        /// </summary>
        private System.Windows.Forms.Button buttonDetails;
        private System.Windows.Forms.GroupBox groupboxNote;
        private System.Windows.Forms.PictureBox picturebox;
        private System.Windows.Forms.ImageList imagelistErrorForm;
        private System.Windows.Forms.RichTextBox textboxErrorMessage;
        private System.Windows.Forms.TextBox textboxUserMessage;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTipButtonDetails;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.Button buttonIgnore;
        private System.Windows.Forms.Button buttonCancel;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonDetails = new System.Windows.Forms.Button();
            this.textboxUserMessage = new System.Windows.Forms.TextBox();
            this.groupboxNote = new System.Windows.Forms.GroupBox();
            this.picturebox = new System.Windows.Forms.PictureBox();
            this.imagelistErrorForm = new System.Windows.Forms.ImageList(this.components);
            this.textboxErrorMessage = new System.Windows.Forms.RichTextBox();
            this.toolTipButtonDetails = new System.Windows.Forms.ToolTip(this.components);
            this.buttonAbort = new System.Windows.Forms.Button();
            this.buttonIgnore = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupboxNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturebox)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Location = new System.Drawing.Point(56, 140);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Log_Click);
            // 
            // buttonDetails
            // 
            this.buttonDetails.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDetails.Location = new System.Drawing.Point(552, 140);
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.Size = new System.Drawing.Size(84, 24);
            this.buttonDetails.TabIndex = 1;
            this.buttonDetails.Text = "Üzenet >";
            this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
            // 
            // textboxUserMessage
            // 
            this.textboxUserMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textboxUserMessage.Location = new System.Drawing.Point(3, 16);
            this.textboxUserMessage.Multiline = true;
            this.textboxUserMessage.Name = "textboxUserMessage";
            this.textboxUserMessage.Size = new System.Drawing.Size(630, 81);
            this.textboxUserMessage.TabIndex = 4;
            // 
            // groupboxNote
            // 
            this.groupboxNote.Controls.Add(this.textboxUserMessage);
            this.groupboxNote.Location = new System.Drawing.Point(4, 172);
            this.groupboxNote.Name = "groupboxNote";
            this.groupboxNote.Size = new System.Drawing.Size(636, 100);
            this.groupboxNote.TabIndex = 5;
            this.groupboxNote.TabStop = false;
            this.groupboxNote.Text = "Ask a question or comment about this message... ";
            // 
            // picturebox
            // 
            this.picturebox.Location = new System.Drawing.Point(12, 12);
            this.picturebox.Name = "picturebox";
            this.picturebox.Size = new System.Drawing.Size(32, 32);
            this.picturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picturebox.TabIndex = 6;
            this.picturebox.TabStop = false;
            // 
            // imagelistErrorForm
            // 
            this.imagelistErrorForm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelistErrorForm.ImageStream")));
            this.imagelistErrorForm.TransparentColor = System.Drawing.Color.Transparent;
            this.imagelistErrorForm.Images.SetKeyName(0, "");
            this.imagelistErrorForm.Images.SetKeyName(1, "");
            this.imagelistErrorForm.Images.SetKeyName(2, "");
            // 
            // textboxErrorMessage
            // 
            this.textboxErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxErrorMessage.BackColor = System.Drawing.SystemColors.Control;
            this.textboxErrorMessage.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textboxErrorMessage.Location = new System.Drawing.Point(56, 8);
            this.textboxErrorMessage.Name = "textboxErrorMessage";
            this.textboxErrorMessage.ReadOnly = true;
            this.textboxErrorMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.textboxErrorMessage.Size = new System.Drawing.Size(580, 128);
            this.textboxErrorMessage.TabIndex = 7;
            this.textboxErrorMessage.Text = "";
            // 
            // toolTipButtonDetails
            // 
            this.toolTipButtonDetails.AutoPopDelay = 5000;
            this.toolTipButtonDetails.InitialDelay = 500;
            this.toolTipButtonDetails.ReshowDelay = 1;
            this.toolTipButtonDetails.ShowAlways = true;
            // 
            // buttonAbort
            // 
            this.buttonAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbort.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAbort.Location = new System.Drawing.Point(159, 140);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(102, 24);
            this.buttonAbort.TabIndex = 8;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.Visible = false;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // buttonIgnore
            // 
            this.buttonIgnore.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonIgnore.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonIgnore.Location = new System.Drawing.Point(264, 140);
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Size = new System.Drawing.Size(100, 24);
            this.buttonIgnore.TabIndex = 9;
            this.buttonIgnore.Text = "Ignore";
            this.buttonIgnore.Visible = false;
            this.buttonIgnore.Click += new System.EventHandler(this.buttonIgnore_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(367, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(102, 24);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Visible = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ErrorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(644, 168);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonIgnore);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.textboxErrorMessage);
            this.Controls.Add(this.picturebox);
            this.Controls.Add(this.groupboxNote);
            this.Controls.Add(this.buttonDetails);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ErrorForm_Load);
            this.groupboxNote.ResumeLayout(false);
            this.groupboxNote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturebox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// StartPosition is Manual, so this places the form relative to the main form; it runs when
        /// the form first loads, after the Show overloads have set up the form.
        /// </summary>
        private void ErrorForm_Load(object sender, EventArgs e)
        {
            MainForm.Instance.CenterFormToMainForm(this);
        }
    }
}
