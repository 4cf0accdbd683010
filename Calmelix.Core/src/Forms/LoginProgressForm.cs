/*
 * Shows a console-style login log while a BackgroundWorker runs the login steps: starting the log
 * layer, loading personal settings with one retry, loading bubble messages and constant tables,
 * checking assemblies for a core upgrade, and picking a company. The worker reaches the form only
 * through ReportProgress. A code of -1 appends a new padded line through AddMessage. Any other
 * code goes to ShowPercent, which either writes a status suffix after the last line or, for the
 * special negative codes, changes the button, the progress bar or the form's DialogResult.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Management;
using Microsoft.Win32;
using System.Diagnostics;

namespace Calmelix.Core.Forms
{
    public partial class LoginProgressForm : Form
    {
        /// <summary>
        /// Width in characters that every logged message is padded to, so ShowPercent can find
        /// where the status suffix starts.
        /// </summary>
        private int lineLength = 60;
        /// <summary>
        /// Padding source for AddMessage; only a prefix of at most lineLength characters is taken
        /// from it.
        /// </summary>
        private string spaces = "                                                                                  ";

        public LoginProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the caret to the end of the text and scrolls it into view.
        /// </summary>
        private void ScrollToEnd()
        {
            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.ScrollToCaret();
        }

        /// <summary>
        /// Appends a message on a new line, padded with spaces to lineLength; for example
        /// "Authenticating user" (19 characters) gets 41 spaces, giving 60. A message longer than
        /// lineLength gets no padding because Math.Max clamps the count to 0.
        /// </summary>
        private void AddMessage(string message)
        {
            // The first message needs no line break, so an empty box skips the newline.
            if (textBox1.Text != string.Empty)
            {
                int pos = textBox1.Text.Length;

                textBox1.AppendText("\n");
                // Resets the colour of the inserted newline to white so it does not inherit the
                // colour of the previous status suffix.
                textBox1.SelectionStart = pos;
                textBox1.SelectionLength = 1;
                textBox1.SelectionColor = Color.White;
            }

            textBox1.AppendText(message + spaces.Substring(0, Math.Max(0, lineLength - message.Length)));
        }

        /// <summary>
        /// Turns a progress code into on-screen state. -500 sets DialogResult OK, -1000 shows a
        /// Restart button with Retry, -2000 sets DialogResult Retry, and -3000 shows a Cancel
        /// button. 100 and -100 write green OK or red Failed, and other values write a yellow
        /// percent or seconds suffix.
        /// </summary>
        private void ShowPercent(int percent, string message)
        {
            if (percent == -500)
            {
                textBox1.AppendText("\n");
                this.DialogResult = DialogResult.OK;
                return;
            }
            if (percent == -1000)
            {
                textBox1.AppendText("\n");
                buttonRight.Text = "Restart";
                buttonRight.Visible = true;
                progressBar1.Visible = false;
                buttonRight.DialogResult = DialogResult.Retry;
                return;
            }
            if (percent == -2000)
            {
                this.DialogResult = DialogResult.Retry;
                return;
            }
            if (percent == -3000)
            {
                textBox1.AppendText("\n");
                buttonRight.Text = "Cancel";
                buttonRight.Visible = true;
                progressBar1.Visible = false;
                buttonRight.DialogResult = DialogResult.Cancel;
                return;
            }

            // Finds the start of the last line; with no newline, pos is -1, so the suffix starts
            // at 60, right after the first padded message.
            int pos = textBox1.Text.LastIndexOf("\n");

            // Skips the newline and the lineLength padded characters. If the newline is at index
            // 100, the message fills 101 to 160 and the suffix starts at 161.
            textBox1.SelectionStart = pos + lineLength + 1;
            // Selects everything after the padded message, so a new suffix replaces the previous
            // one instead of piling up (for example 40% replaces 10%).
            textBox1.SelectionLength = textBox1.Text.Length - textBox1.SelectionStart;

            if (percent == 100)
            {
                textBox1.SelectionColor = Color.Green;
                textBox1.SelectedText = " ... [OK] " + message + " ";
                progressBar1.Visible = false;
            }
            else if (percent == -100)
            {
                textBox1.SelectionColor = Color.Red;
                textBox1.SelectedText = " ... [Failed] " + message + " ";
                progressBar1.Visible = false;
            }
            else if (buttonRight.Visible && buttonRight.DialogResult == DialogResult.Retry)
            {
                textBox1.SelectionColor = Color.Yellow;
                textBox1.SelectedText = " ... [" + percent.ToString() + " sec] " + message + " ";
            }
            else
            {
                // Only this branch feeds the progress bar, so values reaching it should be within
                // the bar's range.
                progressBar1.Value = percent;
                progressBar1.Visible = true;
                textBox1.SelectionColor = Color.Yellow;
                textBox1.SelectedText = " ... [" + percent.ToString() + "%] " + message + " ";
            }
        }

        /// <summary>
        /// Loads each listed assembly through DataLayer and compares the Calmelix.Core version with
        /// the running assembly's version. It returns 0 when the versions differ, 1 when they
        /// match, and 2 when any load throws. The order matters: assemblies loaded before
        /// Calmelix.Core cannot influence the comparison, and a throw after it still yields 2.
        /// </summary>
        private int CheckUpgradeAllAssemblies(BackgroundWorker backgroundThread)
        {
            bool upgradeRequired = true;
            bool failed = false;

            try
            {
                DataLayer.Instance.GetAssembly("Ionic.Zip", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Log", backgroundThread);

                Assembly coreAssembly = DataLayer.Instance.GetAssembly("Calmelix.Core", backgroundThread);
                upgradeRequired = coreAssembly.GetName().Version != this.GetType().Assembly.GetName().Version;

                DataLayer.Instance.GetAssembly("Calmelix.Modules.Company", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Modules.Bill", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Modules.Document", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Modules.Planning", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Modules.Project", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Modules.Query", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Modules.Salary", backgroundThread);
                DataLayer.Instance.GetAssembly("Calmelix.Modules.Services", backgroundThread);
                DataLayer.Instance.GetAssembly("CEI", backgroundThread);
            }
            catch
            {
                // A failure overrides any earlier version result, so the finally block writes
                // nothing to the registry.
                upgradeRequired = false;
                failed = true;
            }
            finally
            {
                // The registry values are written only when an upgrade was detected without
                // errors; any exception while writing them is swallowed, so the result is still 0.
                if (upgradeRequired && !failed)
                {
                    try
                    {
                        RegEdit regEdit = new RegEdit();
                        regEdit.SetStringValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "ISCoreUpgraded", "true");
                        regEdit.SetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "a", MainForm.Encrypt(DataLayer.Instance.UserId));
                        regEdit.SetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "b", MainForm.Encrypt(DataLayer.Instance.Password));
                        regEdit.SetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "c", MainForm.Encrypt(DataLayer.Instance.Datasource));
                    }
                    catch
                    {
                    }
                }
            }

            if (failed)
            {
                return 2;
            }
            return upgradeRequired ? 0 : 1;
        }

        /// <summary>
        /// Wires the worker's events before starting it and rebuilds the first two log lines,
        /// replacing the designer's placeholder text.
        /// </summary>
        public void StartLogin()
        {
            BackgroundWorker loginThread = new BackgroundWorker();
            loginThread.WorkerReportsProgress = true;

            loginThread.DoWork += new DoWorkEventHandler(this.LoginThread);
            loginThread.ProgressChanged += new ProgressChangedEventHandler(loginThread_ProgressChanged);
            loginThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loginThread_RunWorkerCompleted);

            textBox1.Text = string.Empty;
            AddMessage("Connecting to Calmelix Server");
            AddMessage("Authenticating user");
            ShowPercent(100, string.Empty);

            // Runs LoginThread on a pool thread; its ReportProgress calls come back through
            // loginThread_ProgressChanged.
            loginThread.RunWorkerAsync();
        }

        /// <summary>
        /// -1 means that UserState holds a new line of text; every other value is passed to
        /// ShowPercent with UserState as the suffix text, which is null when no state was given.
        /// </summary>
        private void loginThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == -1)
                AddMessage((string)e.UserState);
            if (e.ProgressPercentage != -1)
                ShowPercent(e.ProgressPercentage, (string)e.UserState);
        }

        private void loginThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An error thrown in the worker marks the last line failed and shows Cancel.
            if (e.Error != null)
            {
                ShowPercent(-100, e.Error.Message);
                ShowPercent(-3000, string.Empty);
            }
        }

         
        /// <summary>
        /// Worker body; it must not touch controls directly, so every visible change goes through
        /// ReportProgress codes.
        /// </summary>
        private void LoginThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundThread = (BackgroundWorker)sender;

            backgroundThread.ReportProgress(-1, "\r\nSetting up your environment, please wait...");

            backgroundThread.ReportProgress(-1, "Initializing Log Layer:");
            Log.Instance.Initialize();
            DataLayer.Instance.InitializeMacro();
            backgroundThread.ReportProgress(100);

            backgroundThread.ReportProgress(-1, "Loading your personal settings:");
            backgroundThread.ReportProgress(10);
            // Loads settings from the database; on failure the flashback macro is cleared and the
            // load is tried exactly once more.
            bool dataLoaded = DataLayer.Instance.LoadSettingsFromDatabase();
            backgroundThread.ReportProgress(40);
            
            if (!dataLoaded)
            {
                DataLayer.Instance.MacroClearFlashback();
                dataLoaded = DataLayer.Instance.LoadSettingsFromDatabase();
            }

            Log.Instance.INSERT_CLIENT_TRACELOG("LoadSettingsFromDatabase: " + dataLoaded.ToString(), string.Empty, string.Empty);

            // After both attempts fail, the Failed status and a restart notice are shown. The same
            // registry values as an upgrade are written, then a 10-second countdown ends with
            // -2000 to close with Retry.
            if (!dataLoaded)
            {
                backgroundThread.ReportProgress(-100);
                backgroundThread.ReportProgress(-1, "Loading personal settings failed, logon cannot continue.\r\nPlease check your internet connection.\r\nIf the problem persists, submit a ticket to support.\r\nClick \"Restart\" to retry ...");
                RegEdit regEdit = new RegEdit();
                regEdit.SetStringValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "ISCoreUpgraded", "true");
                regEdit.SetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "a", MainForm.Encrypt(DataLayer.Instance.UserId));
                regEdit.SetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "b", MainForm.Encrypt(DataLayer.Instance.Password));
                regEdit.SetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "c", MainForm.Encrypt(DataLayer.Instance.Datasource));
                // Must come before the countdown so ShowPercent shows the ticks as seconds.
                backgroundThread.ReportProgress(-1000);
                try
                {
                    backgroundThread.ReportProgress(-1, "Restarting...");
                    for (int i = 10; i != 0; i--)
                    {
                        System.Threading.Thread.Sleep(1000);
                        backgroundThread.ReportProgress(i);
                    }
                    backgroundThread.ReportProgress(-2000);
                }
                catch
                {
                }
                return;
            }

            backgroundThread.ReportProgress(60);

            DataLayer.Instance.MacroClearFlashback();
            
            DataPool.Instance.LoadBubbleMessages();
            backgroundThread.ReportProgress(90);
            DataPool.Instance.FillConstantTables();
            backgroundThread.ReportProgress(100);
                            
            backgroundThread.ReportProgress(-1, "\r\nChecking for updates ...");
            // Result 0 leads to a restart, 2 stops with a Cancel button, and 1 continues to
            // company loading.
            int doUpgrade = CheckUpgradeAllAssemblies(backgroundThread);

            if (doUpgrade == 0)
            {
                backgroundThread.ReportProgress(-1, "\r\n\r\nUpdate successfully completed.");
                backgroundThread.ReportProgress(-1, "The System core has been updated! The appliation needs to be restarted.\r\nIf Calmelix does not start up automatically, please restart it manually.");
                
                try
                {
                    // The database connection is closed before the restart countdown; a failure to
                    // close is ignored.
                    DataLayer.Instance.Connection.Close();
                }
                catch (Exception)
                { 
                }
                e.Result = "Restart";
                
                backgroundThread.ReportProgress(-1000);
                try
                {
                    backgroundThread.ReportProgress(-1, "Restarting...");
                    for (int i = 10; i != 0; i--)
                    {
                        System.Threading.Thread.Sleep(1000);
                        backgroundThread.ReportProgress(i);
                    }
                    backgroundThread.ReportProgress(-2000);
                }
                catch
                {
                }
                return;
            }
            else
            {
                // Assembly loading failed: only the Cancel button is shown, and the dialog stays
                // open until the user dismisses it.
                if (doUpgrade == 2)
                {
                    backgroundThread.ReportProgress(-3000);
                    return;
                }
                backgroundThread.ReportProgress(-1, "Loading Company info:");

                DataPool.Instance.Requery("ClientMsg;BubbleMsg;");

                try
                {
                    // Reads Companies once; any exception here is ignored, and the next block
                    // reads it again.
                    DataSet data = DataPool.Instance.Companies;
                }
                catch(Exception)
                { 
                }

                try
                {
                    // With no current company, the first row of the COMPANIES table becomes
                    // current. An empty table, a missing table or a bad value throws and is
                    // reported as Failed.
                    if (DataPool.Instance.CurrentCompany == null)
                    {
                        Settings.Instance.CurrentCompanyId = Convert.ToInt32(DataPool.Instance.Companies.Tables["COMPANIES"].Rows[0]["COMPANY_ID"]);
                    }
                    backgroundThread.ReportProgress(100);
                }
                catch
                {
                    backgroundThread.ReportProgress(-100);
                    backgroundThread.ReportProgress(-1, "Loading Company info failed, please contact support for licensing information!");
                }
            }

            // Reached after company loading whether it succeeded or failed, so the form always
            // ends with DialogResult OK on this path.
            backgroundThread.ReportProgress(-500);
            return;
        }

        private void LoginProgressForm_Load(object sender, EventArgs e)
        {
            StartLogin();
        }

        private void textBox1_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Hands the clicked link text to the shell, which opens it with the associated
            // program.
            Process.Start(e.LinkText);
        }        
    }
}
