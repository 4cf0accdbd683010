/*
 * Provides the Windows Forms window and the command-line entry point for a CSV import tool, plus
 * an XML-serializable settings root. Both the form and Main fill one shared static CEI object with
 * connection details, file paths and CSV options, then call its Import. In GUI mode the values
 * come from text boxes and are copied across only when the import button is clicked. In console
 * mode they come from the application config first and are then overridden by command-line
 * options. ImportController maps a settings element holding worksheet items to and from files and
 * strings through XmlSerializer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using System.IO;

namespace Calmelix.Tools.CEI
{
	/// <summary>
	/// Main sets the static mode flag before constructing this form, because the constructor and
	/// WriteLine both branch on it.
	/// </summary>
	public class CEI_UI : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared by the button handler and Main, so values set earlier stay in place until they
		/// are overwritten; a second console import reuses everything not given again.
		/// </summary>
		static CEI cei = new CEI();

		private System.Windows.Forms.Label labelXlsPath;
		private System.Windows.Forms.Label labelXmlPath;
		private System.Windows.Forms.TextBox textboxXlsPath;
		private System.Windows.Forms.TextBox textboxXmlPath;
		private System.Windows.Forms.Button buttonImport;
		private System.Windows.Forms.GroupBox groupboxInput;
		private System.Windows.Forms.GroupBox groupboxOutput;
		private System.Windows.Forms.TextBox textboxOutput;
		private System.Windows.Forms.Button buttonOpenXls;
		private System.Windows.Forms.Button buttonOpenXml;
		private System.Windows.Forms.Label labelSqlPath;
		private System.Windows.Forms.TextBox textboxSqlPath;
		private System.Windows.Forms.Button buttonSqlPath;
		private System.Windows.Forms.GroupBox groupboxDatabase;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.TextBox textboxPassword;
		private System.Windows.Forms.TextBox textboxUser;
		private System.Windows.Forms.TextBox textboxSid;
		private System.Windows.Forms.Label labelSid;
		private System.Windows.Forms.TextBox textBoxServerIP;
		private System.Windows.Forms.Label labelServerIP;
		private System.Windows.Forms.TextBox textBoxServerPort;
		private System.Windows.Forms.Label labelServerPort;
		private System.Windows.Forms.Label labelDelimiter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxDelimiter;
		private System.Windows.Forms.TextBox textBoxTextQualifier;
		private System.Windows.Forms.CheckBox checkBoxHasColumnHeadings;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Holds the most recently constructed form, assigned in the constructor, so other code can
		/// call WriteLine without a reference to the form.
		/// </summary>
		private static CEI_UI instance = null;
		public static CEI_UI Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Must be set before the constructor runs: when it is true no controls are created, and
		/// any code path that touches a control would fail.
		/// </summary>
		private static bool ConsoleMode = false;

		public CEI_UI()
		{
			instance = this;

			// GUI mode loads the config values into the text boxes only, and the button handler
			// later copies them into cei; console mode writes them into cei directly.
			if (!ConsoleMode)
			{
				this.InitializeComponent();
				
				//get app settings and set form fields from them
				this.textboxUser.Text = ConfigurationSettings.AppSettings["userId"];
				this.textboxPassword.Text = ConfigurationSettings.AppSettings["password"];
				this.textboxSid.Text = ConfigurationSettings.AppSettings["dataSource"];
				this.textBoxServerIP.Text = ConfigurationSettings.AppSettings["host"];
				this.textBoxServerPort.Text = ConfigurationSettings.AppSettings["port"];
			}
			else
			{
				cei.User = ConfigurationSettings.AppSettings["userId"];
				cei.Password = ConfigurationSettings.AppSettings["password"];
				cei.Sid = ConfigurationSettings.AppSettings["dataSource"];
				cei.Server = ConfigurationSettings.AppSettings["host"];
				cei.Port = ConfigurationSettings.AppSettings["port"];
			}

			CEI.DisplayHeader();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// In GUI mode this appends to the read-only output box with a CRLF line ending, so it
		/// needs InitializeComponent to have run first.
		/// </summary>
		public void WriteLine(string line)
		{
			if (ConsoleMode)
				Console.WriteLine(line);
			else
				textboxOutput.Text += line + "\r\n";
		}

		/// <summary>
		/// Sets the data path, and when the log box is still empty, derives a log name from it. For
		/// example, data.csv becomes data.csv_&lt;yyyyMMdd&gt;_&lt;HHmmss&gt;.log; if the dialog is
		/// cancelled while the data box is empty, the name starts with an underscore.
		/// </summary>
		private void buttonOpenXls_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = false;
			openFileDialog.Title = "Select CSV Datafile";
			openFileDialog.InitialDirectory = Application.StartupPath + @"\cei";
			openFileDialog.Filter = "CSV Datafiles (*.csv)|*.csv|All Files (*.*)|*.*";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textboxXlsPath.Text = openFileDialog.FileName;
			}

			// generate log filename
			if (this.textboxSqlPath.Text == String.Empty)
				this.textboxSqlPath.Text = this.textboxXlsPath.Text + "_" + System.DateTime.Now.ToString("yyyyMMdd") + "_" + System.DateTime.Now.ToString("HHmmss") + ".log";
		}

		private void buttonOpenXml_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = false;
			openFileDialog.Title = "Select Import Controller";
			openFileDialog.InitialDirectory = Application.StartupPath + @"\cei";
			openFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textboxXmlPath.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Uses an open dialog rather than a save dialog, so it is meant for picking a log file
		/// that already exists.
		/// </summary>
		private void buttonSqlPath_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = false;
			openFileDialog.Title = "Select Logfile";
			openFileDialog.Filter = "LOG Files (*.log)|*.log|All Files (*.*)|*.*";
			openFileDialog.InitialDirectory = Application.StartupPath + @"\cei";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textboxSqlPath.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Runs the whole import synchronously on the UI thread: the output is cleared, the wait
		/// cursor is shown, every field is copied into cei, and Import returns before the cursor is
		/// restored.
		/// </summary>
		private void buttonImport_Click(object sender, System.EventArgs e)
		{
			textboxOutput.Text = string.Empty;
			this.Cursor = Cursors.WaitCursor;
			this.WriteLine("Importálás elkezdve. " + DateTime.Today.ToString());

			cei.User = this.textboxUser.Text;
			cei.Password = this.textboxPassword.Text;
			cei.Sid = this.textboxSid.Text;
			cei.Server = this.textBoxServerIP.Text;
			cei.Port = this.textBoxServerPort.Text;
			cei.Xml = this.textboxXmlPath.Text;
			cei.Xls = this.textboxXlsPath.Text;
			cei.Sql = this.textboxSqlPath.Text;
			// Only the first character of each box is used, so both boxes must hold at least one
			// character or indexing throws.
			cei.Delimiter = this.textBoxDelimiter.Text[0];
			cei.TextQualifier = this.textBoxTextQualifier.Text[0];
			cei.HasColumnHeadings = this.checkBoxHasColumnHeadings.Checked;

			cei.Import();

			this.Cursor = Cursors.Arrow;

			this.WriteLine("Importálás befejezve. " + DateTime.Today.ToString());
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The text qualifier box is created disabled with a double quote, so in the GUI the
		/// qualifier always stays at that default, while the delimiter defaults to a semicolon and
		/// can be edited.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CEI_UI));
			this.buttonImport = new System.Windows.Forms.Button();
			this.groupboxInput = new System.Windows.Forms.GroupBox();
			this.textBoxTextQualifier = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxHasColumnHeadings = new System.Windows.Forms.CheckBox();
			this.textBoxDelimiter = new System.Windows.Forms.TextBox();
			this.labelDelimiter = new System.Windows.Forms.Label();
			this.buttonSqlPath = new System.Windows.Forms.Button();
			this.textboxSqlPath = new System.Windows.Forms.TextBox();
			this.labelSqlPath = new System.Windows.Forms.Label();
			this.buttonOpenXml = new System.Windows.Forms.Button();
			this.buttonOpenXls = new System.Windows.Forms.Button();
			this.textboxXmlPath = new System.Windows.Forms.TextBox();
			this.textboxXlsPath = new System.Windows.Forms.TextBox();
			this.labelXmlPath = new System.Windows.Forms.Label();
			this.labelXlsPath = new System.Windows.Forms.Label();
			this.groupboxOutput = new System.Windows.Forms.GroupBox();
			this.textboxOutput = new System.Windows.Forms.TextBox();
			this.groupboxDatabase = new System.Windows.Forms.GroupBox();
			this.textBoxServerPort = new System.Windows.Forms.TextBox();
			this.labelServerPort = new System.Windows.Forms.Label();
			this.textBoxServerIP = new System.Windows.Forms.TextBox();
			this.labelServerIP = new System.Windows.Forms.Label();
			this.textboxSid = new System.Windows.Forms.TextBox();
			this.labelSid = new System.Windows.Forms.Label();
			this.textboxPassword = new System.Windows.Forms.TextBox();
			this.textboxUser = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelUser = new System.Windows.Forms.Label();
			this.groupboxInput.SuspendLayout();
			this.groupboxOutput.SuspendLayout();
			this.groupboxDatabase.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonImport
			// 
			this.buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonImport.Image = ((System.Drawing.Image)(resources.GetObject("buttonImport.Image")));
			this.buttonImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonImport.Location = new System.Drawing.Point(756, 536);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(124, 23);
			this.buttonImport.TabIndex = 0;
			this.buttonImport.Text = "Start Impot";
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// groupboxInput
			// 
			this.groupboxInput.Controls.Add(this.textBoxTextQualifier);
			this.groupboxInput.Controls.Add(this.label1);
			this.groupboxInput.Controls.Add(this.checkBoxHasColumnHeadings);
			this.groupboxInput.Controls.Add(this.textBoxDelimiter);
			this.groupboxInput.Controls.Add(this.labelDelimiter);
			this.groupboxInput.Controls.Add(this.buttonSqlPath);
			this.groupboxInput.Controls.Add(this.textboxSqlPath);
			this.groupboxInput.Controls.Add(this.labelSqlPath);
			this.groupboxInput.Controls.Add(this.buttonOpenXml);
			this.groupboxInput.Controls.Add(this.buttonOpenXls);
			this.groupboxInput.Controls.Add(this.textboxXmlPath);
			this.groupboxInput.Controls.Add(this.textboxXlsPath);
			this.groupboxInput.Controls.Add(this.labelXmlPath);
			this.groupboxInput.Controls.Add(this.labelXlsPath);
			this.groupboxInput.Location = new System.Drawing.Point(276, 8);
			this.groupboxInput.Name = "groupboxInput";
			this.groupboxInput.Size = new System.Drawing.Size(608, 140);
			this.groupboxInput.TabIndex = 7;
			this.groupboxInput.TabStop = false;
			this.groupboxInput.Text = "Import";
			// 
			// textBoxTextQualifier
			// 
			this.textBoxTextQualifier.Enabled = false;
			this.textBoxTextQualifier.Location = new System.Drawing.Point(316, 48);
			this.textBoxTextQualifier.Name = "textBoxTextQualifier";
			this.textBoxTextQualifier.Size = new System.Drawing.Size(32, 20);
			this.textBoxTextQualifier.TabIndex = 23;
			this.textBoxTextQualifier.Text = "\"";
			this.textBoxTextQualifier.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(182, 51);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 16);
			this.label1.TabIndex = 22;
			this.label1.Text = "CSV Text Qualifier";
			// 
			// checkBoxHasColumnHeadings
			// 
			this.checkBoxHasColumnHeadings.Location = new System.Drawing.Point(376, 50);
			this.checkBoxHasColumnHeadings.Name = "checkBoxHasColumnHeadings";
			this.checkBoxHasColumnHeadings.Size = new System.Drawing.Size(224, 17);
			this.checkBoxHasColumnHeadings.TabIndex = 21;
			this.checkBoxHasColumnHeadings.Text = "Ignore First Row? (Column Headings)";
			// 
			// textBoxDelimiter
			// 
			this.textBoxDelimiter.Location = new System.Drawing.Point(140, 48);
			this.textBoxDelimiter.Name = "textBoxDelimiter";
			this.textBoxDelimiter.Size = new System.Drawing.Size(32, 20);
			this.textBoxDelimiter.TabIndex = 20;
			this.textBoxDelimiter.Text = ";";
			this.textBoxDelimiter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// labelDelimiter
			// 
			this.labelDelimiter.Location = new System.Drawing.Point(8, 51);
			this.labelDelimiter.Name = "labelDelimiter";
			this.labelDelimiter.Size = new System.Drawing.Size(128, 16);
			this.labelDelimiter.TabIndex = 19;
			this.labelDelimiter.Text = "CSV Delimiter";
			// 
			// buttonSqlPath
			// 
			this.buttonSqlPath.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSqlPath.Image = ((System.Drawing.Image)(resources.GetObject("buttonSqlPath.Image")));
			this.buttonSqlPath.Location = new System.Drawing.Point(576, 111);
			this.buttonSqlPath.Name = "buttonSqlPath";
			this.buttonSqlPath.Size = new System.Drawing.Size(24, 23);
			this.buttonSqlPath.TabIndex = 16;
			this.buttonSqlPath.Click += new System.EventHandler(this.buttonSqlPath_Click);
			// 
			// textboxSqlPath
			// 
			this.textboxSqlPath.Location = new System.Drawing.Point(140, 112);
			this.textboxSqlPath.Name = "textboxSqlPath";
			this.textboxSqlPath.Size = new System.Drawing.Size(432, 20);
			this.textboxSqlPath.TabIndex = 15;
			// 
			// labelSqlPath
			// 
			this.labelSqlPath.Location = new System.Drawing.Point(8, 115);
			this.labelSqlPath.Name = "labelSqlPath";
			this.labelSqlPath.Size = new System.Drawing.Size(128, 16);
			this.labelSqlPath.TabIndex = 14;
			this.labelSqlPath.Text = "Import Log";
			// 
			// buttonOpenXml
			// 
			this.buttonOpenXml.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOpenXml.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenXml.Image")));
			this.buttonOpenXml.Location = new System.Drawing.Point(576, 78);
			this.buttonOpenXml.Name = "buttonOpenXml";
			this.buttonOpenXml.Size = new System.Drawing.Size(24, 23);
			this.buttonOpenXml.TabIndex = 13;
			this.buttonOpenXml.Click += new System.EventHandler(this.buttonOpenXml_Click);
			// 
			// buttonOpenXls
			// 
			this.buttonOpenXls.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOpenXls.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenXls.Image")));
			this.buttonOpenXls.Location = new System.Drawing.Point(576, 12);
			this.buttonOpenXls.Name = "buttonOpenXls";
			this.buttonOpenXls.Size = new System.Drawing.Size(24, 23);
			this.buttonOpenXls.TabIndex = 10;
			this.buttonOpenXls.Click += new System.EventHandler(this.buttonOpenXls_Click);
			// 
			// textboxXmlPath
			// 
			this.textboxXmlPath.Location = new System.Drawing.Point(140, 80);
			this.textboxXmlPath.Name = "textboxXmlPath";
			this.textboxXmlPath.Size = new System.Drawing.Size(432, 20);
			this.textboxXmlPath.TabIndex = 12;
			// 
			// textboxXlsPath
			// 
			this.textboxXlsPath.Location = new System.Drawing.Point(140, 16);
			this.textboxXlsPath.Name = "textboxXlsPath";
			this.textboxXlsPath.Size = new System.Drawing.Size(432, 20);
			this.textboxXlsPath.TabIndex = 9;
			// 
			// labelXmlPath
			// 
			this.labelXmlPath.Location = new System.Drawing.Point(8, 83);
			this.labelXmlPath.Name = "labelXmlPath";
			this.labelXmlPath.Size = new System.Drawing.Size(128, 16);
			this.labelXmlPath.TabIndex = 11;
			this.labelXmlPath.Text = ".XML Import Controller";
			// 
			// labelXlsPath
			// 
			this.labelXlsPath.Location = new System.Drawing.Point(8, 19);
			this.labelXlsPath.Name = "labelXlsPath";
			this.labelXlsPath.Size = new System.Drawing.Size(128, 16);
			this.labelXlsPath.TabIndex = 8;
			this.labelXlsPath.Text = ".CSV Datafile";
			// 
			// groupboxOutput
			// 
			this.groupboxOutput.Controls.Add(this.textboxOutput);
			this.groupboxOutput.Location = new System.Drawing.Point(12, 152);
			this.groupboxOutput.Name = "groupboxOutput";
			this.groupboxOutput.Size = new System.Drawing.Size(868, 376);
			this.groupboxOutput.TabIndex = 17;
			this.groupboxOutput.TabStop = false;
			this.groupboxOutput.Text = "Output / Log";
			// 
			// textboxOutput
			// 
			this.textboxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textboxOutput.Location = new System.Drawing.Point(3, 16);
			this.textboxOutput.Multiline = true;
			this.textboxOutput.Name = "textboxOutput";
			this.textboxOutput.ReadOnly = true;
			this.textboxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textboxOutput.Size = new System.Drawing.Size(862, 357);
			this.textboxOutput.TabIndex = 18;
			// 
			// groupboxDatabase
			// 
			this.groupboxDatabase.Controls.Add(this.textBoxServerPort);
			this.groupboxDatabase.Controls.Add(this.labelServerPort);
			this.groupboxDatabase.Controls.Add(this.textBoxServerIP);
			this.groupboxDatabase.Controls.Add(this.labelServerIP);
			this.groupboxDatabase.Controls.Add(this.textboxSid);
			this.groupboxDatabase.Controls.Add(this.labelSid);
			this.groupboxDatabase.Controls.Add(this.textboxPassword);
			this.groupboxDatabase.Controls.Add(this.textboxUser);
			this.groupboxDatabase.Controls.Add(this.labelPassword);
			this.groupboxDatabase.Controls.Add(this.labelUser);
			this.groupboxDatabase.Location = new System.Drawing.Point(8, 8);
			this.groupboxDatabase.Name = "groupboxDatabase";
			this.groupboxDatabase.Size = new System.Drawing.Size(264, 140);
			this.groupboxDatabase.TabIndex = 0;
			this.groupboxDatabase.TabStop = false;
			this.groupboxDatabase.Text = "Connection";
			// 
			// textBoxServerPort
			// 
			this.textBoxServerPort.Location = new System.Drawing.Point(119, 112);
			this.textBoxServerPort.Name = "textBoxServerPort";
			this.textBoxServerPort.Size = new System.Drawing.Size(137, 20);
			this.textBoxServerPort.TabIndex = 10;
			// 
			// labelServerPort
			// 
			this.labelServerPort.Location = new System.Drawing.Point(8, 115);
			this.labelServerPort.Name = "labelServerPort";
			this.labelServerPort.Size = new System.Drawing.Size(84, 16);
			this.labelServerPort.TabIndex = 9;
			this.labelServerPort.Text = "Port";
			// 
			// textBoxServerIP
			// 
			this.textBoxServerIP.Location = new System.Drawing.Point(119, 88);
			this.textBoxServerIP.Name = "textBoxServerIP";
			this.textBoxServerIP.Size = new System.Drawing.Size(137, 20);
			this.textBoxServerIP.TabIndex = 8;
			// 
			// labelServerIP
			// 
			this.labelServerIP.Location = new System.Drawing.Point(8, 91);
			this.labelServerIP.Name = "labelServerIP";
			this.labelServerIP.Size = new System.Drawing.Size(84, 16);
			this.labelServerIP.TabIndex = 7;
			this.labelServerIP.Text = "Server";
			// 
			// textboxSid
			// 
			this.textboxSid.Location = new System.Drawing.Point(119, 64);
			this.textboxSid.Name = "textboxSid";
			this.textboxSid.Size = new System.Drawing.Size(137, 20);
			this.textboxSid.TabIndex = 6;
			// 
			// labelSid
			// 
			this.labelSid.Location = new System.Drawing.Point(8, 67);
			this.labelSid.Name = "labelSid";
			this.labelSid.Size = new System.Drawing.Size(84, 16);
			this.labelSid.TabIndex = 5;
			this.labelSid.Text = "Database";
			// 
			// textboxPassword
			// 
			this.textboxPassword.Location = new System.Drawing.Point(119, 40);
			this.textboxPassword.Name = "textboxPassword";
			this.textboxPassword.PasswordChar = '*';
			this.textboxPassword.Size = new System.Drawing.Size(137, 20);
			this.textboxPassword.TabIndex = 4;
			// 
			// textboxUser
			// 
			this.textboxUser.Location = new System.Drawing.Point(119, 16);
			this.textboxUser.Name = "textboxUser";
			this.textboxUser.Size = new System.Drawing.Size(137, 20);
			this.textboxUser.TabIndex = 2;
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(8, 44);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(84, 16);
			this.labelPassword.TabIndex = 3;
			this.labelPassword.Text = "Password";
			// 
			// labelUser
			// 
			this.labelUser.Location = new System.Drawing.Point(8, 20);
			this.labelUser.Name = "labelUser";
			this.labelUser.Size = new System.Drawing.Size(105, 16);
			this.labelUser.TabIndex = 1;
			this.labelUser.Text = "User / Employee";
			// 
			// CEI_UI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(898, 567);
			this.Controls.Add(this.groupboxInput);
			this.Controls.Add(this.buttonImport);
			this.Controls.Add(this.groupboxOutput);
			this.Controls.Add(this.groupboxDatabase);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CEI_UI";
			this.Text = "Calmelix CSV Importer 1.8.0.2";
			this.groupboxInput.ResumeLayout(false);
			this.groupboxInput.PerformLayout();
			this.groupboxOutput.ResumeLayout(false);
			this.groupboxOutput.PerformLayout();
			this.groupboxDatabase.ResumeLayout(false);
			this.groupboxDatabase.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Any argument at all switches to console mode; with none the form runs in a message
			// loop.
			if (args.Length == 0)
			{ //no arguments, display GUI
				ConsoleMode = false;
				Application.Run(new CEI_UI());
			}
			else
			{ //arguments, run in console mode
				ConsoleMode = true;
				// Constructed only for its side effects: it sets instance, loads the config into
				// cei and shows the header; the form is never shown.
				new CEI_UI();

				// Options are read as pairs from left to right, with the value at x+1, and each
				// value token is also tested as an option on the next pass. Because -log triggers
				// Import immediately, the options it depends on must come before it, and repeated
				// -log pairs run several imports.
				for(int x = 0; x < args.Length; x++)
				{
					if (args[x] == "-user")
						cei.User = args[x+1];
					else if (args[x] == "-pw")
						cei.Password = args[x+1];
					else if (args[x] == "-sid")
						cei.Sid = args[x+1];
					else if (args[x] == "-server")
						cei.Server = args[x+1];
					else if (args[x] == "-port")
						cei.Port = args[x+1];
					else if (args[x] == "-controller")
						cei.Xml = args[x+1];
					else if (args[x] == "-data")
						cei.Xls = args[x+1];
					else if (args[x] == "-delimiter")
						cei.Delimiter = args[x+1][0];
					else if (args[x] == "-textqualifier")
						cei.TextQualifier = args[x+1][0];
					else if (args[x] == "-hascolumnheadings")
					{
						// The match is exact and case-sensitive: "Y", "Yes" and "true" enable the
						// flag, while any other value, such as "yes", disables it.
						if (
							args[x+1] == "Y" || 
							args[x+1] == "Yes" ||
							args[x+1] == "true")
						{
							cei.HasColumnHeadings = true;
						}
						else
						{
							cei.HasColumnHeadings = false;
						}
					}
					else if (args[x] == "-log")
					{
						cei.Sql = args[x+1];
						cei.Import();
					}
					else if (args[x] == "-help")
						CEI.DisplayHelp();					
				}
			}
		}
	}

	/// <summary>
	/// Contains nested elements for instructing CEI how to import 
	/// data into Calmelix. 
	/// </summary>
	[XmlRoot("settings", Namespace="", IsNullable=false)]
	public class ImportController 
	{
		/// <summary>
		/// The [worksheet] tag in .XML Import Controller.
		/// </summary>
		[XmlArrayItem("worksheet", IsNullable=false)]
		public Worksheet[] worksheets;

		/// <summary>
		/// Constructor for ImportController.
		/// </summary>
		public ImportController() 
		{
		}

		/// <summary>
		/// Destructor for ImportController.
		/// </summary>
		~ImportController()
		{
		}

		/// <summary>
		/// Loads an instance of the ImportController class from a
		/// full file path on disk containing .XML Import Controller.
		/// </summary>
		/// <param name="path">Full or relative file path of .XML Import Controller.</param>
		/// <returns>An instance of the ImportController class.</returns>
		public static ImportController Load(string path) 
		{
			// Resolution of external resources is turned off before deserializing, and the finally
			// block closes the reader even when Deserialize throws.
			XmlTextReader textReader = new XmlTextReader(new FileStream(path, FileMode.Open));
			textReader.XmlResolver = null;
			XmlReader reader = textReader;
			try 
			{
				XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
				return (ImportController) serializer.Deserialize(reader);
			} 
			finally 
			{
				reader.Close();
			}
		}

		/// <summary>
		/// Loads an instance of the ImportController class from an 
		/// XmlTextReader instance.
		/// </summary>
		/// <param name="reader">An initialized instance of an XmlTextReader class.</param>
		/// <returns>An instance of the ImportController class.</returns>
		public static ImportController Deserialize(XmlTextReader reader) 
		{
			// Unlike Load, this leaves the reader open, so the caller remains responsible for
			// closing it.
			XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
			return (ImportController) serializer.Deserialize(reader);
		}

		/// <summary>
		/// Saves an instance of the ImportController class to a XML file.
		/// </summary>
		/// <param name="path">Full or relative file path at which to save output.</param>
		public void Save(string path) 
		{
			// Creates or overwrites the file at path; the empty namespace set keeps the serializer
			// from adding its default xsi and xsd declarations.
			XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;

			XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
			serializer.Serialize(writer, this, new XmlSerializerNamespaces());

			writer.Flush();
			writer.Close();
		}

		/// <summary>
		/// Converts an instance of ImportController to an XML string of the contained elements.
		/// </summary>
		/// <returns>An XML string representing an instance of ImportController.</returns>
		public new string ToString() 
		{
			// Declared with new rather than override, so this runs only through an
			// ImportController-typed reference; calling it through object gives the default type
			// name.
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
			xmlWriter.Formatting = Formatting.None;

			XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
			serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());

			xmlWriter.Flush();
			xmlWriter.Close();

			return stringWriter.ToString();
		}
	}
}
