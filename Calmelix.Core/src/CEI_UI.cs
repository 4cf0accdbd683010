/*
 * A Windows Forms window that collects Oracle connection fields, a CSV data file, an XML import
 * controller and CSV parsing options, and shows log text. The window does no importing itself. The
 * import button raises ImportStart, and whatever handles that event reads the public controls
 * directly. Choosing or dropping a data file fills the data path box, and its TextChanged handler
 * derives a timestamped log path from it. WriteLine lets the handler report progress into the
 * output box.
 */
using System;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

using Oracle.DataAccess.Client;

using Calmelix.Core;
using Calmelix.Log;

using Xceed.SmartUI.Controls.Buttons;
using Xceed.SmartUI.Controls.ButtonGroup;
using Xceed.SmartUI.Controls.ProgressBar;
using Xceed.SmartUI.Controls.TabControl;
using Xceed.SmartUI.Controls.List;
using Xceed.SmartUI.Controls.CheckBox;
using Xceed.Grid;

namespace Calmelix.Core
{
	public class CEI_UI : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raised only by the import button's click handler, with the button as sender.
		/// </summary>
		public event System.EventHandler ImportStart;
		private System.Windows.Forms.Label labelXlsPath;
		private System.Windows.Forms.Label labelXmlPath;
		/// <summary>
		/// Public, like the other input controls, so the ImportStart subscriber can read the values
		/// straight from the form.
		/// </summary>
		public System.Windows.Forms.TextBox textboxXlsPath;
		public System.Windows.Forms.ComboBox comboboxXmlPath;
		private System.Windows.Forms.Button buttonImport;
		private System.Windows.Forms.GroupBox groupboxInput;
		private System.Windows.Forms.GroupBox groupboxOutput;
		public System.Windows.Forms.TextBox textboxOutput;
		private System.Windows.Forms.Button buttonOpenXls;
		private System.Windows.Forms.Button buttonOpenXml;
		private System.Windows.Forms.Label labelSqlPath;
		public System.Windows.Forms.TextBox textboxSqlPath;
		private System.Windows.Forms.Button buttonSqlPath;
		public System.Windows.Forms.GroupBox groupboxDatabase;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelUser;
		public System.Windows.Forms.TextBox textboxPassword;
		public System.Windows.Forms.TextBox textboxUser;
		public System.Windows.Forms.TextBox textboxSid;
		private System.Windows.Forms.Label labelSid;
		public System.Windows.Forms.TextBox textBoxServerIP;
		private System.Windows.Forms.Label labelServerIP;
		public System.Windows.Forms.TextBox textBoxServerPort;
		private System.Windows.Forms.Label labelServerPort;
		private System.Windows.Forms.Label labelDelimiter;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBoxDelimiter;
		/// <summary>
		/// Disabled in the designer, so the double-quote default cannot be edited by the user.
		/// </summary>
		public System.Windows.Forms.TextBox textBoxTextQualifier;
		/// <summary>
		/// Labelled "Ignore First Row?", so checked means the CSV's first line holds column
		/// headings.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxHasColumnHeadings;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CEI_UI()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// The base call runs whether or not disposing is true; designer components are released
		/// only on a disposing call.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Refresh repaints the box at once, so each line appears even while the caller keeps the
		/// UI thread busy.
		/// </summary>
		public void WriteLine(string line) 
		{
			textboxOutput.Text += line + "\r\n";
			textboxOutput.Refresh();
		}

		private void buttonOpenXls_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFile = new OpenFileDialog();

			openFile.Multiselect		= false;
			openFile.Title				= "Select CSV Datafile";
			openFile.InitialDirectory	= System.Windows.Forms.Application.StartupPath +  @"\cei";
			openFile.Filter				= "CSV Datafiles (*.csv)|*.csv|All Files (*.*)|*.*";

			if (openFile.ShowDialog() == DialogResult.OK)
			{
				textboxXlsPath.Text = openFile.FileName;
			}
		}

		private void buttonOpenXml_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFile = new OpenFileDialog();

			openFile.Multiselect		= false;
			openFile.Title				= "Select Import Controller";
			openFile.InitialDirectory	= System.Windows.Forms.Application.StartupPath +  @"\cei";
			openFile.Filter				= "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";

			if (openFile.ShowDialog() == DialogResult.OK)
			{
				// Clearing both the selected value and the index first makes the chosen path the
				// combo's free text rather than one of its list items.
				comboboxXmlPath.SelectedValue	= DBNull.Value;
				comboboxXmlPath.SelectedIndex	= -1;
				comboboxXmlPath.Text			= openFile.FileName;
			}
		}

		private void buttonSqlPath_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFile = new OpenFileDialog();

			openFile.Multiselect		= false;
			openFile.Title				= "Select Logfile";
			openFile.Filter				= "LOG Files (*.log)|*.log|All Files (*.*)|*.*";
			openFile.InitialDirectory	= System.Windows.Forms.Application.StartupPath + @"\cei";

			if (openFile.ShowDialog() == DialogResult.OK)
			{
				textboxSqlPath.Text = openFile.FileName;
			}
		}

		/// <summary>
		/// Nothing happens if no handler has subscribed.
		/// </summary>
		private void buttonImport_Click(object sender, System.EventArgs e)
		{
			if (ImportStart != null)
			{
				ImportStart(sender, e);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
			this.comboboxXmlPath = new System.Windows.Forms.ComboBox();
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
			this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonImport.DialogResult = System.Windows.Forms.DialogResult.OK;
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
			this.groupboxInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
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
			this.groupboxInput.Controls.Add(this.comboboxXmlPath);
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
			this.buttonSqlPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSqlPath.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSqlPath.Image = ((System.Drawing.Image)(resources.GetObject("buttonSqlPath.Image")));
			this.buttonSqlPath.Location = new System.Drawing.Point(576, 111);
			this.buttonSqlPath.Name = "buttonSqlPath";
			this.buttonSqlPath.Size = new System.Drawing.Size(24, 23);
			this.buttonSqlPath.TabIndex = 16;
			this.buttonSqlPath.Visible = false;
			this.buttonSqlPath.Click += new System.EventHandler(this.buttonSqlPath_Click);
			// 
			// textboxSqlPath
			// 
			this.textboxSqlPath.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.textboxSqlPath.Location = new System.Drawing.Point(140, 112);
			this.textboxSqlPath.Name = "textboxSqlPath";
			this.textboxSqlPath.ReadOnly = true;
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
			this.buttonOpenXml.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.buttonOpenXls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOpenXls.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOpenXls.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenXls.Image")));
			this.buttonOpenXls.Location = new System.Drawing.Point(576, 12);
			this.buttonOpenXls.Name = "buttonOpenXls";
			this.buttonOpenXls.Size = new System.Drawing.Size(24, 23);
			this.buttonOpenXls.TabIndex = 10;
			this.buttonOpenXls.Click += new System.EventHandler(this.buttonOpenXls_Click);
			// 
			// comboboxXmlPath
			// 
			this.comboboxXmlPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboboxXmlPath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboboxXmlPath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboboxXmlPath.Location = new System.Drawing.Point(140, 80);
			this.comboboxXmlPath.Name = "comboboxXmlPath";
			this.comboboxXmlPath.Size = new System.Drawing.Size(432, 21);
			this.comboboxXmlPath.TabIndex = 12;
            // 
            // textboxXlsPath
            // 
            this.textboxXlsPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxXlsPath.Location = new System.Drawing.Point(140, 16);
            this.textboxXlsPath.Name = "textboxXlsPath";
            this.textboxXlsPath.Size = new System.Drawing.Size(432, 20);
            this.textboxXlsPath.TabIndex = 9;
            this.textboxXlsPath.TextChanged += new System.EventHandler(this.textboxXlsPath_TextChanged);
            // 
            // labelXmlPath
            // 
            this.labelXmlPath.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelXmlPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelXmlPath.Location = new System.Drawing.Point(8, 83);
            this.labelXmlPath.Name = "labelXmlPath";
            this.labelXmlPath.Size = new System.Drawing.Size(128, 16);
            this.labelXmlPath.TabIndex = 11;
            this.labelXmlPath.Text = ".XML Import Controller";
            this.labelXmlPath.Click += new System.EventHandler(this.labelXmlPath_Click);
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
            this.groupboxOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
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
			this.textboxOutput.AllowDrop = true;
			this.textboxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textboxOutput.Location = new System.Drawing.Point(3, 16);
			this.textboxOutput.Multiline = true;
			this.textboxOutput.Name = "textboxOutput";
			this.textboxOutput.ReadOnly = true;
			this.textboxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textboxOutput.Size = new System.Drawing.Size(862, 357);
			this.textboxOutput.TabIndex = 18;
			this.textboxOutput.Text = "Drag and drop a datafile here to import...\r\n";
			this.textboxOutput.DragDrop += new System.Windows.Forms.DragEventHandler(this.textboxOutput_DragDrop);
			this.textboxOutput.DragEnter += new System.Windows.Forms.DragEventHandler(this.textboxOutput_DragEnter);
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
			this.Name = "CEI_UI";
			this.Text = "Calmelix CSV Importer v2.0.2";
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
		/// The underlined label acts as a help link and opens a knowledge-base page through the
		/// shell's default handler.
		/// </summary>
		private void labelXmlPath_Click(object sender, System.EventArgs e)
		{
			Process.Start("http://support.vendor.example/knowledgebase.php?article=14");
		}

		/// <summary>
		/// Only file drops get an effect. Any other data keeps the default None, so the drop is
		/// refused.
		/// </summary>
		private void textboxOutput_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
			{
				string[] filePath = (string[])e.Data.GetData(DataFormats.FileDrop);

				// Only the first of several dropped files is named and later used.
				textboxOutput.Text = "Drop \"" + Path.GetFileName(filePath[0]) + "\" here to import...\r\n";

				// set to link, so that when you click/drag on the form, you get no "drop" effect
				e.Effect = DragDropEffects.Link;
			}
		}

		/// <summary>
		/// This fires only after DragEnter accepted a file drop, so the FileDrop data is present
		/// here.
		/// </summary>
		private void textboxOutput_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			string[] filePath = (string[])e.Data.GetData(DataFormats.FileDrop);

			// Setting this text fires textboxXlsPath_TextChanged, which replaces the log path.
			textboxXlsPath.Text = filePath[0];
			textboxOutput.Text = "Select \"Import Controller\" file, then click \"Start Import\"\r\n";
		}

		/// <summary>
		/// This runs on every edit, including each keystroke. For example, C:\in\a.csv becomes
		/// C:\in\a.csv_yyyyMMdd_HHmmss.log, which keeps the .csv extension.
		/// </summary>
		private void textboxXlsPath_TextChanged(object sender, System.EventArgs e)
		{
			textboxSqlPath.Text = textboxXlsPath.Text 
								+ "_" + DateTime.Now.ToString("yyyyMMdd") 
								+ "_" + DateTime.Now.ToString("HHmmss") + ".log";
		}
	}

}
