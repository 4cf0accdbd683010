/*
 * Sets up one shared import worker from the application settings and then from command-line
 * switches. It then either runs the import straight away at the console or opens a form whose
 * import event copies the form fields into the same worker before importing. No arguments, or
 * -showUI, opens the form. Any other arguments import at the console unless -help is given. Worker
 * output, header and help text all pass through WriteLine, which picks the console or the form by
 * the static mode flag.
 */
using System;
using System.Configuration;
using Calmelix.Core;

namespace Calmelix.Tools.CEI
{
	/// <summary>
	/// CEI is a tool for Data upload to Calmelix, run from the command line or through its form.
	/// </summary> 
	internal class CEI
	{
		/// <summary>
		/// One worker serves both modes, so settings from one import stay for the next one started
		/// from the form.
		/// </summary>
		static Calmelix.Core.CEI_Worker cei = new Calmelix.Core.CEI_Worker();
		/// <summary>
		/// Stays false unless arguments are given, so an empty command line shows the form.
		/// </summary>
		static bool ConsoleMode = false;
		static CEI_UI ui;

		public CEI()
		{}

		~CEI()
		{}
		[STAThread]
		static void Main(string[] args)
		{
			var Help = false;

			// Subscribed before anything runs, so all worker output reaches WriteLine.
			cei.CEIOutput += new Calmelix.Core.CEI_Worker.CEIOutputHandler(WriteLine);
			// These settings are defaults; switches below override them, and the form starts with
			// them filled in.
			cei.User = ConfigurationSettings.AppSettings["userId"];
			cei.Password = ConfigurationSettings.AppSettings["password"];
			cei.Sid = ConfigurationSettings.AppSettings["dataSource"];
			cei.Server = ConfigurationSettings.AppSettings["host"];
			cei.Port = ConfigurationSettings.AppSettings["port"];
			
			if(args.Length > 0)
			{
				ConsoleMode = true;

				// Each switch reads the next argument as its value; tokens matching no case,
				// including those values, pass through untouched.
				for(var i=0; i<args.Length; i++)
				{
					switch(args[i])
					{
						case "-user":
							cei.User = args[i+1];
                            break;
						case "-pw":
							cei.Password = args[i+1];
                            break;
						case "-sid":
							cei.Sid = args[i+1];
                            break;
						case "-server":
							cei.Server = args[i+1];
                            break;
						case "-port":
							cei.Port = args[i+1];
                            break;
						case "-controller":
							cei.Xml = args[i+1];
                            break;
						case "-data":
							cei.Xls = args[i+1];
                            break;
						case "-delimiter":
							// Only the first character is kept, e.g. "-delimiter ;" gives ';'.
							cei.Delimiter = args[i+1][0];
                            break;
						case "-textqualifier":
							cei.TextQualifier = args[i+1][0];
                            break;
						case "-hascolumnheadings":
							// Only the exact strings Y, Yes and true turn headings on; any other
							// value, such as "yes", turns them off.
							if(args[i+1] == "Y" || args[i+1] == "Yes" || args[i+1] == "true")
								cei.HasColumnHeadings = true;
							else
								cei.HasColumnHeadings = false;
                            break;

						case "-log":
							cei.Sql = args[i+1];
                            break;
						case "-help":
							Help = true;
                            break;
						case "-showUI":
							// The other switches still set the worker, so the form opens with
							// their connection values.
							ConsoleMode = false;
                            break;
					}
				}
			}
                
			// The form is built before DisplayHeader, so WriteLine has a target in form mode.
			if(!ConsoleMode)
			{
				ui = new CEI_UI();
				ui.ImportStart += new EventHandler(ui_ImportStart);
				ui.textboxUser.Text = cei.User;
				ui.textboxPassword.Text = cei.Password;
				ui.textboxSid.Text = cei.Sid;
				ui.textBoxServerIP.Text = cei.Server;
				ui.textBoxServerPort.Text = cei.Port;
			}

			DisplayHeader();

			if(Help)
			{
				DisplayHelp();
			}

			if(!ConsoleMode)
			{
				System.Windows.Forms.Application.Run(ui);
			}
			else
			{
				// In console mode -help prints the usage and skips the import.
				if(!Help)
					cei.Import();
			}
		}

		/// <summary>
		/// Form fields overwrite whatever the switches set, and Import runs on the form's thread
		/// with the wait cursor shown until it returns.
		/// </summary>
		private static void ui_ImportStart(object sender, EventArgs e)
		{
			ui.textboxOutput.Text = string.Empty;
			ui.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			cei.User = ui.textboxUser.Text;
			cei.Password = ui.textboxPassword.Text;
			cei.Sid = ui.textboxSid.Text;
			cei.Server = ui.textBoxServerIP.Text;
			cei.Port = ui.textBoxServerPort.Text;
			cei.Xml = ui.comboboxXmlPath.Text;
			cei.Xls = ui.textboxXlsPath.Text;
			cei.Sql = ui.textboxSqlPath.Text;
			// A blank box here raises IndexOutOfRangeException before Import runs.
			cei.Delimiter = ui.textBoxDelimiter.Text[0];
			cei.TextQualifier = ui.textBoxTextQualifier.Text[0];
			cei.HasColumnHeadings = ui.checkBoxHasColumnHeadings.Checked;

			cei.Import();
			ui.Cursor = System.Windows.Forms.Cursors.Arrow;
		}

		public static void DisplayHeader()
		{
			WriteLine("Calmelix CSV Importer ");
			WriteLine("(C) Copyright 2009 Fabrikam Corporation");
		}

		public static void DisplayHelp()
		{
			WriteLine("Usage:");
			WriteLine("cei -user -pw -sid -server -port -controller -data -log [-help]");
			WriteLine("Parameters:");
			WriteLine(" -user : name of user with APO privileges");
			WriteLine(" -pw : password of user with APO privileges");
			WriteLine(" -sid : SID of Oracle instance");
			WriteLine(" -server : address of Calmelix server");
			WriteLine(" -port : port of Calmelix server");
			WriteLine(" -controller : path to .xml command file");
			WriteLine(" -data : path to .csv data file");
			WriteLine(" -delimiter : column delimiter of .csv data file");
			WriteLine(" -textqualifier : text qualifier of .csv data file");
			WriteLine(" -hascolumnheadings : ignore first row of .csv data file?");
			WriteLine(" -log : path to log dump file.");
			WriteLine(" -help : information on cei usage.");
			WriteLine("Example:");
			WriteLine("cei -user me129 -pw secret123 -sid CALMELIX -server calmelix.example -port 1541 -controller c:\\command.xml -data c:\\import.csv -delimiter ; -textqualifier \" -hascolumnheadings Y -log c:\\import.log");
		}

		private static void WriteLine(string line)
		{
			if(ConsoleMode)
			{
				Console.WriteLine(line);
			}
			else
			{
				ui.WriteLine(line);
			}
		}
	}
}
