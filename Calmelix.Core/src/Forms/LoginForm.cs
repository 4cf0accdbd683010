/*
 * Collects a user, password and datasource, copies them with the Settings host and port into
 * DataLayer.Instance and calls its Initialize, closing with OK only when that succeeds. The
 * connect step, thread_InitializeDatabase, runs on the UI thread from the OK click, or on a worker
 * started in Load when the constructor found the registry flag and loaded stored credentials. It
 * reports in three steps (lock, connecting, result), each time setting the shared fields and
 * invoking Sync_InitializeDatabase on the UI thread. The status panel text is both the message
 * shown and the success signal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using Oracle.DataAccess.Client;

namespace Calmelix.Core.Forms
{
    /// <summary>
    /// Sign-in dialog. The connect step reports to the UI only through the initializeDatabase_
    /// fields, which Sync_InitializeDatabase applies.
    /// </summary>
    public class LoginForm : Form
    {
        /// <summary>
        /// The constructor sets this when the registry flag is true; it can also be set before the
        /// form loads, because LoginForLoad reads it only at that point.
        /// </summary>
        public bool AutoLogin
        {
            get { return autoLogin; }
            set { autoLogin = value; }
        }
        /// <summary>
        /// False unless the constructor's registry value converts to true.
        /// </summary>
        public bool Restart
        {
            get { return restart; }
            set { restart = value; }
        }

        /// <summary>
        /// Wraps the text box, so assigning a different value raises TextChanged and re-evaluates
        /// whether OK is enabled.
        /// </summary>
        public String UserId
        {
            get { return textboxUser_ID.Text; }
            set { textboxUser_ID.Text = value; }
        }

        public String Password
        {
            get { return textboxPassword.Text; }
            set { textboxPassword.Text = value; }
        }

        public string Datasource
        {
            get { return textboxDatasource.Text; }
            set { textboxDatasource.Text = value; }
        }

        /// <summary>
        /// Assigned only on the auto-login path; the OK click connects without a thread.
        /// </summary>
        Thread thread;
        /// <summary>
        /// These are written by thread_InitializeDatabase and read on the UI thread; set them
        /// before each Invoke.
        /// </summary>
        bool initializeDatabase_ControlEnabled = true;
        string initializeDatabase_PanelText = string.Empty;
        /// <summary>
        /// When true, Sync_InitializeDatabase shows the wait cursor, otherwise the arrow.
        /// </summary>
        bool initializeDatabase_HourGlass;
        bool restart;
        bool autoLogin;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupboxLogin;
        private System.Windows.Forms.TextBox textboxDatasource;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.Label labelDatasource;
        private System.Windows.Forms.TextBox textboxPassword;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textboxUser_ID;
        private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar smartStatusBar;
        private Xceed.SmartUI.Controls.StatusBar.SpringPanel springPanel;
        private System.Windows.Forms.LinkLabel linkLabelRegister;
        private System.Windows.Forms.LinkLabel linkLabelSupport;
        private System.Windows.Forms.LinkLabel linkLabelCalmelixSuite;
        private System.Windows.Forms.LinkLabel linkLabelLostPassword;

        public LoginForm()
        {
            InitializeComponent();

            ResourceForm.UpdateStrings();

            // Any failure is ignored and the dialog opens for manual sign-in, keeping whatever was
            // set before the failure.
            try
            {
                RegEdit regEdit = new RegEdit();
                // A missing value converts to false; text that is not a boolean string throws into
                // the catch, leaving restart false.
                restart = Convert.ToBoolean(regEdit.GetStringValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "ISCoreUpgraded"));
                if (restart)
                {
                    // The flag is removed before the credentials are read, so one flag triggers at
                    // most one auto-login even if decrypting fails.
                    regEdit.DeleteValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "ISCoreUpgraded");

                    autoLogin = true;
                    // Each stored value goes through MainForm.Decrypt into its textbox; all three
                    // are deleted once read.
                    byte[] xUserId = regEdit.GetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "a");
                    UserId = MainForm.Decrypt(xUserId);
                    byte[] xPassword = regEdit.GetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "b");
                    Password = MainForm.Decrypt(xPassword);
                    byte[] xDatasource = regEdit.GetBinaryValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "c");
                    Datasource = MainForm.Decrypt(xDatasource);

                    // These run only after all three reads and decrypts succeed, so an earlier
                    // exception leaves the stored values in place.
                    regEdit.DeleteValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "a");
                    regEdit.DeleteValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "b");
                    regEdit.DeleteValue(Registry.CurrentUser, "SOFTWARE\\Calmelix", "c");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke.
        /// </summary>
        private void Sync_InitializeDatabase()
        {
            // Each attempt calls this three times: first with the previous panel text while
            // locking, then with the connecting text, then with the result.
            EnableControls(initializeDatabase_ControlEnabled);
            springPanel.Text = initializeDatabase_PanelText;
            if (initializeDatabase_HourGlass)
                this.Cursor = Cursors.WaitCursor;
            else
                this.Cursor = Cursors.Arrow;
            // Closing with OK depends on this exact text, which must match the success result in
            // thread_InitializeDatabase.
            if (initializeDatabase_PanelText == "Connected.")
            {
                // Only the result call of a successful attempt gets here, since the two earlier
                // calls carry other text.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Buttons are disabled while the text boxes only turn read-only, so their contents stay
        /// visible during a connect.
        /// </summary>
        private void EnableControls(Boolean enabled)
        {
            buttonOK.Enabled = enabled;
            buttonCancel.Enabled = enabled;
            textboxUser_ID.ReadOnly = !enabled;
            textboxPassword.ReadOnly = !enabled;
            textboxDatasource.ReadOnly = !enabled;
        }

        private void LoginForLoad(object sender, EventArgs e)
        {
            // OK needs all three fields non-empty; the three TextChanged handlers repeat this
            // rule.
            buttonOK.Enabled = (textboxUser_ID.Text.Length != 0) && (textboxPassword.Text.Length != 0) && (textboxDatasource.Text.Length != 0);

            if (AutoLogin)
            {
                // Load fires after the window handle exists, which the worker's Invoke calls need.
                // The thread keeps Load from blocking while connecting.
                thread = new Thread(new ThreadStart(thread_InitializeDatabase));
                // A new Thread is a foreground thread by default, so the process stays alive until
                // Initialize returns.
                thread.Start();
            }
        }

        private void edtUser_TextChanged(object sender, EventArgs e)
        {
            // For example, user filled, password empty and datasource filled gives true && false
            // && true, so OK stays disabled.
            buttonOK.Enabled = (textboxUser_ID.Text.Length != 0) && (textboxPassword.Text.Length != 0) && (textboxDatasource.Text.Length != 0);
        }

        private void textboxPassword_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = (textboxUser_ID.Text.Length != 0) && (textboxPassword.Text.Length != 0) && (textboxDatasource.Text.Length != 0);
        }

        private void textboxDatasource_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = (textboxUser_ID.Text.Length != 0) && (textboxPassword.Text.Length != 0) && (textboxDatasource.Text.Length != 0);
        }

        /// <summary>
        /// No worker is used here, so the message loop is blocked until
        /// DataLayer.Instance.Initialize returns.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // This runs on the UI thread, where Invoke calls Sync_InitializeDatabase directly.
            thread_InitializeDatabase();
        }

        protected void thread_InitializeDatabase()
        {
            // Controls are locked before the credentials are copied into DataLayer.
            initializeDatabase_ControlEnabled = false;
            initializeDatabase_HourGlass = true;
            buttonOK.Invoke(new MethodInvoker(Sync_InitializeDatabase));

            // Host and Port come from Settings, so only these three values come from the form.
            DataLayer.Instance.UserId = UserId;
            DataLayer.Instance.Password = Password;
            DataLayer.Instance.Datasource = Datasource;
            DataLayer.Instance.Host = Settings.Instance.Host;
            DataLayer.Instance.Port = Settings.Instance.Port;

            String result = String.Empty;
            try
            {
                initializeDatabase_PanelText = "Connecting to Calmelix Server...";
                // This Invoke runs before Initialize so that the connecting text is set first.
                buttonOK.Invoke(new MethodInvoker(Sync_InitializeDatabase));
                DataLayer.Instance.Initialize();
                result = "Connected.";
            }
            catch (Exception exp)
            {
                // Exceptions other than the two types checked below keep their message unchanged.
                result = exp.Message;
                if (exp is OracleException)
                {
                    // Keeps the text after the last ']', so "[a][b] bad" becomes " bad". With no
                    // ']', LastIndexOf gives -1 and nothing is removed.
                    result = result.Remove(0, result.LastIndexOf("]") + 1);
                }

                if (exp is TypeInitializationException)
                {
                    // The inner cause is reported. Finally shows it and
                    // re-enables the controls unless DataLayer is initialized.
                    result = exp.InnerException.Message;
                }
            }
            finally
            {
                initializeDatabase_PanelText = result;
                // On success the controls stay disabled while Sync_InitializeDatabase closes the
                // form.
                if (!DataLayer.Instance.Initialized)
                    initializeDatabase_ControlEnabled = true;
                // The cursor goes back to the arrow whether or not the connect succeeded.
                initializeDatabase_HourGlass = false;
                try
                {
                    buttonOK.Invoke(new MethodInvoker(Sync_InitializeDatabase));
                }
                catch (InvalidOperationException)
                {
                    // The form was closed while connecting; there is nothing left to update.
                }
            }
        }

        /// <summary>
        /// Each link handler passes a fixed address to Process.Start, which opens it through the
        /// operating system shell.
        /// </summary>
        private void linkLabelRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor-portal.example/apex/f?p=103:15:0");
        }

        private void linkLabelCalmelixSuite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor-portal.example");
        }

        private void linkLabelSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://support.vendor-portal.example");
        }

        private void linkLabelLostPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor-portal.example/apex/f?p=103:40:0");
        }
	#region Windows Form Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// components is the container passed to the status bar's constructor; the base class is
		/// disposed in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// OK has no DialogResult, so it closes the form only through Sync_InitializeDatabase,
		/// while Cancel closes with Cancel directly; the three text boxes force uppercase and each
		/// wires its own TextChanged handler.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.textboxDatasource = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelDatasource = new System.Windows.Forms.Label();
            this.textboxPassword = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textboxUser_ID = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupboxLogin = new System.Windows.Forms.GroupBox();
            this.smartStatusBar = new Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
            this.springPanel = new Xceed.SmartUI.Controls.StatusBar.SpringPanel();
            this.linkLabelRegister = new System.Windows.Forms.LinkLabel();
            this.linkLabelSupport = new System.Windows.Forms.LinkLabel();
            this.linkLabelCalmelixSuite = new System.Windows.Forms.LinkLabel();
            this.linkLabelLostPassword = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupboxLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // textboxDatasource
            // 
            this.textboxDatasource.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textboxDatasource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxDatasource.Location = new System.Drawing.Point(223, 114);
            this.textboxDatasource.Name = "textboxDatasource";
            this.textboxDatasource.Size = new System.Drawing.Size(179, 20);
            this.textboxDatasource.TabIndex = 3;
            this.textboxDatasource.TextChanged += new System.EventHandler(this.textboxDatasource_TextChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.BackColor = System.Drawing.Color.Transparent;
            this.labelPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPassword.Location = new System.Drawing.Point(114, 82);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(91, 20);
            this.labelPassword.TabIndex = 1;
            this.labelPassword.Text = "Password";
            this.labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Location = new System.Drawing.Point(250, 154);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // labelUser
            // 
            this.labelUser.BackColor = System.Drawing.Color.Transparent;
            this.labelUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUser.Location = new System.Drawing.Point(114, 50);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(91, 20);
            this.labelUser.TabIndex = 0;
            this.labelUser.Text = "User / Employee";
            this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDatasource
            // 
            this.labelDatasource.BackColor = System.Drawing.Color.Transparent;
            this.labelDatasource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDatasource.Location = new System.Drawing.Point(114, 114);
            this.labelDatasource.Name = "labelDatasource";
            this.labelDatasource.Size = new System.Drawing.Size(91, 20);
            this.labelDatasource.TabIndex = 2;
            this.labelDatasource.Text = "Database";
            this.labelDatasource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textboxPassword
            // 
            this.textboxPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textboxPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxPassword.Location = new System.Drawing.Point(223, 82);
            this.textboxPassword.Name = "textboxPassword";
            this.textboxPassword.PasswordChar = '*';
            this.textboxPassword.Size = new System.Drawing.Size(179, 20);
            this.textboxPassword.TabIndex = 2;
            this.textboxPassword.TextChanged += new System.EventHandler(this.textboxPassword_TextChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(334, 154);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 24);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "&Cancel";
            // 
            // textboxUser_ID
            // 
            this.textboxUser_ID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textboxUser_ID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxUser_ID.Location = new System.Drawing.Point(223, 50);
            this.textboxUser_ID.Name = "textboxUser_ID";
            this.textboxUser_ID.Size = new System.Drawing.Size(179, 20);
            this.textboxUser_ID.TabIndex = 1;
            this.textboxUser_ID.TextChanged += new System.EventHandler(this.edtUser_TextChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(96, 96);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // groupboxLogin
            // 
            this.groupboxLogin.BackColor = System.Drawing.Color.Transparent;
            this.groupboxLogin.Controls.Add(this.pictureBox1);
            this.groupboxLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupboxLogin.Location = new System.Drawing.Point(2, 26);
            this.groupboxLogin.Name = "groupboxLogin";
            this.groupboxLogin.Size = new System.Drawing.Size(412, 120);
            this.groupboxLogin.TabIndex = 10;
            this.groupboxLogin.TabStop = false;
            // 
            // smartStatusBar
            // 
            this.smartStatusBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.springPanel});
            this.smartStatusBar.Location = new System.Drawing.Point(0, 189);
            this.smartStatusBar.Name = "smartStatusBar";
            this.smartStatusBar.Size = new System.Drawing.Size(416, 23);
            this.smartStatusBar.TabIndex = 11;
            // 
            // linkLabelRegister
            // 
            this.linkLabelRegister.AutoSize = true;
            this.linkLabelRegister.Location = new System.Drawing.Point(7, 154);
            this.linkLabelRegister.Name = "linkLabelRegister";
            this.linkLabelRegister.Size = new System.Drawing.Size(96, 13);
            this.linkLabelRegister.TabIndex = 8;
            this.linkLabelRegister.TabStop = true;
            this.linkLabelRegister.Text = "Not registered yet?";
            this.linkLabelRegister.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRegister_LinkClicked);
            // 
            // linkLabelSupport
            // 
            this.linkLabelSupport.AutoSize = true;
            this.linkLabelSupport.Location = new System.Drawing.Point(7, 10);
            this.linkLabelSupport.Name = "linkLabelSupport";
            this.linkLabelSupport.Size = new System.Drawing.Size(84, 13);
            this.linkLabelSupport.TabIndex = 6;
            this.linkLabelSupport.TabStop = true;
            this.linkLabelSupport.Text = "Contact Support";
            this.linkLabelSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSupport_LinkClicked);
            // 
            // linkLabelCalmelixSuite
            // 
            this.linkLabelCalmelixSuite.AutoSize = true;
            this.linkLabelCalmelixSuite.Location = new System.Drawing.Point(278, 10);
            this.linkLabelCalmelixSuite.Name = "linkLabelCalmelixSuite";
            this.linkLabelCalmelixSuite.Size = new System.Drawing.Size(124, 13);
            this.linkLabelCalmelixSuite.TabIndex = 7;
            this.linkLabelCalmelixSuite.TabStop = true;
            this.linkLabelCalmelixSuite.Text = "www.vendor-portal.example";
            this.linkLabelCalmelixSuite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelCalmelixSuite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCalmelixSuite_LinkClicked);
            // 
            // linkLabelLostPassword
            // 
            this.linkLabelLostPassword.AutoSize = true;
            this.linkLabelLostPassword.Location = new System.Drawing.Point(7, 170);
            this.linkLabelLostPassword.Name = "linkLabelLostPassword";
            this.linkLabelLostPassword.Size = new System.Drawing.Size(117, 13);
            this.linkLabelLostPassword.TabIndex = 9;
            this.linkLabelLostPassword.TabStop = true;
            this.linkLabelLostPassword.Text = "Forgot Your Password?";
            this.linkLabelLostPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelLostPassword_LinkClicked);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(416, 212);
            this.Controls.Add(this.linkLabelLostPassword);
            this.Controls.Add(this.linkLabelCalmelixSuite);
            this.Controls.Add(this.linkLabelSupport);
            this.Controls.Add(this.linkLabelRegister);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelUser);
            this.Controls.Add(this.smartStatusBar);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textboxDatasource);
            this.Controls.Add(this.textboxPassword);
            this.Controls.Add(this.textboxUser_ID);
            this.Controls.Add(this.labelDatasource);
            this.Controls.Add(this.groupboxLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.Load += new System.EventHandler(this.LoginForLoad);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupboxLogin.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
