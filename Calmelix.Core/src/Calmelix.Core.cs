/*
 * MainForm is the application's MDI shell and also drives the whole session from its constructor.
 * The constructor sets library licences, checks the processor architecture, creates the working
 * folders, logs in, records macro geometry and then blocks in Application.Run; its finally block
 * shuts down the document watcher and the macro hooks. Static fields hold process-wide helpers
 * (log, settings, data layer, data pool, document watcher) that the properties hand out. Every
 * module window is created by reflection in ManifestForm from a type name and an assembly name.
 * The Start* methods and menu handlers are thin wrappers around it, while MdiChildActivate shows
 * the main menu form whenever no real child window is up. Macro sessions (ClientRecordingID: -1
 * off, 0 recording, above 0 playback) pin the window's size and position and block moving it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using System.Data;
using Calmelix.Core.Forms;
using System.Threading;
using System.Reflection;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI.Controls.MenuBar;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Xceed.Grid;
using System.Security;
using System.Xml;
using System.Management;

namespace Calmelix.Core
{
	
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Tells ManifestForm how to present a form it creates or finds; BySettings currently takes
		/// the same branch as Show.
		/// </summary>
		public enum ShowMode 
		{
			/// <summary>
			/// The form is created but neither parented nor shown, so the caller must display it.
			/// </summary>
			Hide,
			Show,
			/// <summary>
			/// The form is shown with ShowDialog, outside the MDI client, and ManifestForm only
			/// returns after it closes.
			/// </summary>
			Modal,
			BySettings
		}
		// the old bubble window (TransparentForm) hides its bubble when it loses the focus
		public static bool BubblesAutoHide = true;

		#region Window Scroll Windows Features
		
		/// <summary>
		/// Used by GetActiveForm to find which window currently has the foreground.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Reads the thumb position of one scroll bar of a window; nBar selects the horizontal or
		/// vertical bar.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int GetScrollPos(IntPtr hWnd,int nBar);

		/// <summary>
		/// Bar selectors passed as nBar to GetScrollPos and SetScrollPos.
		/// </summary>
		private const int SB_HORZ=0x0;
		private const int SB_VERT=0x1;

		/// <summary>
		/// Sets a scroll bar's thumb position and, with bRedraw true, repaints the bar; it sends no
		/// scroll message to the window itself.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int SetScrollPos(IntPtr hWnd,int nBar,int nPos,
			bool bRedraw);

		#endregion

		#region Minden más Instananceok

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		// Itt vannak a globális singleton változók
		private static MainForm instance = null;
		/// <summary>
		/// Empty until the constructor fills it from the executing assembly's location; the other
		/// three folders hold a root default until then and afterwards always end with one
		/// backslash.
		/// </summary>
		static String calmelixBinFolder = String.Empty;
		static String calmelixDocFolder = "C:\\";
		static String calmelixCacheFolder = "C:\\";
		static String calmelixReportFolder = "C:\\";
		/// <summary>
		/// These static initializers run before the first MainForm is built, so the helpers exist
		/// even while the constructor is still on its early steps.
		/// </summary>
		static Log log = new Log();
		static Settings settings = new Settings();
		static DataLayer datalayer = new DataLayer();
		static DataPool datapool = new DataPool();
		/// <summary>
		/// Shut down in the constructor's finally block once Application.Run returns or the session
		/// is abandoned.
		/// </summary>
		static DocWatchDog fileWatchDog=new DocWatchDog();

		/// <summary>
		/// Captured in the constructor before login, so it records the thread that later runs the
		/// message loop.
		/// </summary>
		static Thread mainThread=null;

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private static bool Exiting=false;

		/// <summary>
		/// Created lazily by SetupMainMenu and reset to null by CloseMainMenu, so the next
		/// SetupMainMenu builds a fresh one.
		/// </summary>
		static private Calmelix.Core.Forms.MainMenuForm		mainMenuForm		 = null;
		/// <summary>
		/// Created eagerly with the class; its parameter list is shared through ProgressFormParams.
		/// </summary>
		static private Calmelix.Core.Forms.ProgressForm		progressForm		 = new ProgressForm();
		static private ArrayList progressFormParams		 = new ArrayList();

		public static string activeFormText = string.Empty;

		#endregion

		#region Window's Controlok
		//------------------------------------------------------------------- 
		//------------------------------------------------------------------- 
		private System.Windows.Forms.MenuItem Instanceon;

		/// <summary>
		/// Owns the designer-created components (status bar, menu bar, image lists) and is disposed
		/// in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;


		//------------------------------------------------------------------- 
		//------------------------------------------------------------------- 
		private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar smartStatusBar;
		/// <summary>
		/// Status bar panels; panelCurrentUser is filled after login through CurrentUser.
		/// </summary>
		private	Xceed.SmartUI.Controls.StatusBar.Panel			panelCurrentUser;
		/// <summary>
		/// Its text is written only through SetStatusText, which also decides its background
		/// colour.
		/// </summary>
		private	Xceed.SmartUI.Controls.StatusBar.SpringPanel	panelStatus;
		private	Xceed.SmartUI.Controls.StatusBar.DateTimePanel	panelDateTime;


		//------------------------------------------------------------------- 
		//------------------------------------------------------------------- 
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem		mainMenuItemFile;
		   /// <summary>
		   /// Starts disabled in InitializeComponent; its click handler forwards to the active
		   /// TabBase child, if any.
		   /// </summary>
		   public Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemExport2Excel;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem	separatorMenuItem1;
		   public Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemPrintPreview;
		   public Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemPrint;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemMainMenu;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem		mainMenuItemBills;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemBillsMove;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem		mainMenuItemServices;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem			menuItemServices;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem		mainMenuItemQuery;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem		popupMenuItemCompany;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemReport;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemChart;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemDailyLiquid;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemLogons;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem	separatorMenuItem7;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemSettings;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemSecuritySettings;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem	separatorMenuItem9;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem10;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem		mainMenuItemHelp;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemOpenUserGuide;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemAbout;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemCascade;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemTileHorizontal;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemTileVertical;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemClose;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemCloseAll;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemWindowManager;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemArrangeIcons;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem		mainMenuItemCompany;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem				menuItemEmployeeManager;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem	separatorMenuItem11;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem	separatorMenuItem12;
		/// <summary>
		/// All record navigation items share menuItemRecord_Click, which tells them apart by
		/// comparing e.Item with these fields.
		/// </summary>
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordNew;
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordCopy;
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordUndo;
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordMoveFirst;
		/// <summary>
		/// Created hidden in InitializeComponent.
		/// </summary>
		public Xceed.SmartUI.Controls.MenuBar.SmartMenuBar smartMenuBar;
		public Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemRecord;
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordMovePrev;
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordMoveNext;
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordMoveLast;
		public	Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemRecordDelete;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemSettings;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemWindow;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemExit;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemCurrencyRatios;
		public Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemChart;
		public Xceed.SmartUI.Controls.MenuBar.CheckMenuItem checkMenuItemToolBar;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemCompanyCreate;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem		menuItemCompanyDelete;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem13;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemCompanyRename;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem2;
		/// <summary>
		/// Made visible together with popupMenuItemCompany when the user holds the APO role.
		/// </summary>
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItemCompany;

		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItemCompany5;

		// dokumentum
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemDocument;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemDocumentManager;
		//

		// tervezés
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemPlanning;
		//

		// teljesítés
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemSalary;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemAccountManager;
		//

		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemVariableManager;

		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemCoherencyManager;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemMacroManager;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemCalculator;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemChangePassword;

		// számla
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem popupMenuItemBillManager;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemBillsManager;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem popupMenuItemProjectManager;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem popupMenuItemPartnerManager;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemProjectManager_NewProject;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemProjectManager_NewFilter;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemPartnerManager_NewPartner;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemPartnerManager_NewFilter;
		/// <summary>
		/// The ImageIndex values given to the menu items index into this list, so its image order
		/// must stay as loaded.
		/// </summary>
		public System.Windows.Forms.ImageList imageListFilter;
		public System.Windows.Forms.ImageList imageListChartManager;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemAccountReport;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemNewBillWizard;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemNewFilterWizard;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemNewBill;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemBillExplorer;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemBillList;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemDocumentExplorer;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItemMisc;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemPeriodicalBills;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItemCompany1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemTransactionManager;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemOverviewInvoicing;
		/// <summary>
		/// Items added after this separator for open child windows carry the child form in Tag;
		/// mainMenuItemWindow_OpeningDropDown removes and rebuilds them on every opening.
		/// </summary>
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorBeforeWindowsList;

		/// <summary>
		/// Opens the CSV importer through StartCEI.
		/// </summary>
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemImportCSV;

		//------------------------------------------------------------------- 
		//------------------------------------------------------------------- 
		//------------------------------------------------------------------- 
		public enum TipSide 
		{
			/// <summary>
			/// With Left the bubble lies left of its target point and the arrow sits on its right
			/// edge; Right mirrors this.
			/// </summary>
			Left,
			Right
		}
		/// <summary>
		/// Read by panel1_Paint on every repaint, so changing it takes effect on the next
		/// ShowMainMenuTip.
		/// </summary>
		public TipSide tipSide					 = TipSide.Left;
		/// <summary>
		/// Set by ShowMainMenuTip; an empty text or an empty point hides the tip panel.
		/// </summary>
		Point tipTarget							 = new Point();
		string tipText							 = string.Empty;

		/// <summary>
		/// Cached copy of the panel text after line breaks were flattened; the StatusText getter
		/// returns it without touching the control.
		/// </summary>
		string statusText = string.Empty;
		/// <summary>
		/// Created by StartCEI and read again by StartCEI_Import when its import button fires.
		/// </summary>
		CEI_UI ui;

		/// <summary>
		/// Progress marker written at each step of the constructor, MainForm_Load and
		/// SetupMainMenu, and logged when the constructor fails. SetupMainMenu overwrites it with
		/// 1000-3004 and swallows its own errors, so a later failure may report those values.
		/// </summary>
		int stepper;

		/// <summary>
		/// Reentry guard: showing, hiding or minimizing children raises MdiChildActivate, which can
		/// call back into ShowMainMenuIfAllMinimalized.
		/// </summary>
		private bool ShowingMainMenuIfAllMinimized = false;

		/// <summary>
		/// Reentry guard for ManifestForm; while it is true every further ManifestForm call returns
		/// null.
		/// </summary>
		public bool manifesting=false;

		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuMacro;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemContinue;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemMacroRestart;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemMacroStop;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemMacroPause;
		/// <summary>
		/// Checked by default in InitializeComponent.
		/// </summary>
		public Xceed.SmartUI.Controls.MenuBar.CheckMenuItem checkMenuItemMacroPauseOnClick;
		/// <summary>
		/// Its CheckedChanged handler stores the choice as the employee setting SHOW_INFOBOXES.
		/// </summary>
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem checkMenuItemBubbleHelp;

		//------------------------------------------------------------------- 
		//------------------------------------------------------------------- 
		//------------------------------------------------------------------- 
		//
		public	System.Resources.ResourceManager	myResources=new System.Resources.ResourceManager(typeof(ResourceForm));
		//
		protected System.Windows.Forms.Panel panelWindowsButtons;
		/// <summary>
		/// These buttons sit in panelWindowsButtons, which is visible only while the main menu form
		/// is shown.
		/// </summary>
		private System.Windows.Forms.Button buttonMinimize;
		private System.Windows.Forms.Button buttonRestore;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Holds the tip text inside panel1; panel1_Paint fills, colours and sizes it.
		/// </summary>
		private System.Windows.Forms.RichTextBox richTextBox1;
		/// <summary>
		/// Its ToolTipText doubles as the current network state that SetNetworkState compares
		/// against.
		/// </summary>
		private Xceed.SmartUI.Controls.StatusBar.Panel panelNetwork;
		public bool DebugMode;
		#endregion
		
		#region Public Trivial Property
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		// Ezzel adjuk vissza az instanceot,mivel ez így singleton...
		public static String CalmelixBinFolder {
			get{ return calmelixBinFolder; }
		}
		public static String CalmelixCacheFolder {
			get{ return calmelixCacheFolder; }
		}
		public static String CalmelixDocFolder {
			get{ return calmelixDocFolder; }
		}
		public static String CalmelixReportFolder {
			get{ return calmelixReportFolder; }
		}
		/// <summary>
		/// Null until the constructor assigns it after InitializeComponent.
		/// </summary>
		public static MainForm Instance{
			get {return instance;}
		}
		public System.Threading.Thread MainThread {
			get {return mainThread;}
		}
		public	Calmelix.Core.Forms.ProgressForm	ProgressForm {
			get {return progressForm;}
		}
		public ArrayList ProgressFormParams {
			get {return progressFormParams;}
		}
		/// <summary>
		/// The setter lets other code replace or clear the menu form that SetupMainMenu otherwise
		/// creates.
		/// </summary>
		public	Calmelix.Core.Forms.MainMenuForm	MainMenuForm {
			get {return mainMenuForm;}
			set {mainMenuForm = value;}
		}

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public Size EffectiveClientSize
		{
			// Returns the live client size when no macro session runs (ID -1) or no macro data
			// exists; during recording or playback it returns the size stored in the macro, so
			// layouts match the recorded screen.
			get {
				if ((DataLayer.Instance.ClientRecordingID == -1)||(DataLayer.Instance==null)||(DataLayer.Instance.macro==null))
				return this.ClientSize; 
				return DataLayer.Instance.macro.MainFormClientSize;
			}
		} 
		public String AppName{
			get {return this.Text;}
			set {this.Text=value;}
		}
		/// <summary>
		/// Must run on the UI thread; the StatusText setter marshals calls from other threads to
		/// it.
		/// </summary>
		public void SetStatusText(string newText)
		{
			// CRLF becomes a space so a multi-line message fits the single-line panel, e.g.
			// "Saving\r\ndone" shows as "Saving done".
			panelStatus.Text = newText.Replace("\r\n"," ");
			statusText = panelStatus.Text;
			// A text that starts with "X!" turns the panel red; any other text restores the status
			// bar's own background colour.
			if (panelStatus.Text.StartsWith("X!")) 
				panelStatus.BackColor = Color.Red;
			else panelStatus.BackColor = Instance.smartStatusBar.BackColor;
			// Forces an immediate repaint so the text shows even while the UI thread stays busy
			// with synchronous work.
			panelStatus.Refresh();
		}
		/// <summary>
		/// Delegate type Invoke needs to call SetStatusText on the UI thread.
		/// </summary>
		private delegate void StatusTextThreadCallback(string newText);
		public	String	StatusText
		{
			get {  
				return statusText; 
			}
			set {
				// Invoke blocks the calling thread until the UI thread has applied the text.
				if (this.InvokeRequired) 
				{
					StatusTextThreadCallback getStatusText = new StatusTextThreadCallback(SetStatusText);
					this.Invoke(getStatusText, new object[]{value});
				}
				else SetStatusText(value);
			}
		}
		public	String	CurrentUser
		{
			// Set from the data layer's user id once login has finished.
			get {return panelCurrentUser.Text;}
			set {panelCurrentUser.Text = value;}
		}
		public	DataLayer DataLayer{
			get { return datalayer; }
		}
		public	Settings Settings{
			get { return settings; }
		}
		public	Log Log{
			get { return log; }
		}

		#endregion

		#region Constructor, Destructor, Dispose, Virtual Constructors etc
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			stepper=0;
			// The outer finally runs whether the session ends normally, is cancelled at login,
			// stops on an architecture mismatch or fails, because Application.Run below keeps the
			// constructor running for the whole session.
			try
			{
				try
				{
					// Both licence keys are set before InitializeComponent, which is the first
					// code to create the library's controls.
					Xceed.SmartUI.Licenser.LicenseKey = "<SMARTUI-LICENSE-KEY>";
					Xceed.Grid.Licenser.LicenseKey    ="<GRID-LICENSE-KEY>";
					stepper=1;
					InitializeComponent();

					// From here on Instance is usable; code run during InitializeComponent still
					// sees null.
					instance=this;

					// A mismatch is exactly one side being "x86": machine "AMD64" with client
					// "x86" stops start-up, "x86" with "x86" passes, and an empty or missing
					// client setting skips the check.
					string arch = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
					string clientArch = ConfigurationSettings.AppSettings["ProcessorArchitecture"];
					if (clientArch!=string.Empty && clientArch!=null)
						if ((arch=="x86" && clientArch!="x86")||(arch!="x86" && clientArch=="x86"))
					{
						// From the switch below, the four dialog buttons come back as OK, Abort,
						// Ignore and Cancel; OK starts the installer download matching the
						// machine's architecture, Abort and Ignore open web pages, Cancel does
						// nothing.
						DialogResult dr = ErrorForm.Show(ResourceForm.GetString("VersionMismatch",".rtf"),Color.LightGreen,700,300,"Download","Homepage","Support","Cancel",false);
						switch(dr)
						{
							case DialogResult.OK:
								System.Windows.Forms.MessageBox.Show("Your browser is going to pop up now.\r\nClick SAVE or RUN in your browser for the Calmelix Instant Client download.");
								if (arch!="x86")
									System.Diagnostics.Process.Start("http://www.product-site.example/i/CalmelixInstantClientSetup_x64.exe");
								else
									System.Diagnostics.Process.Start("http://www.product-site.example/i/CalmelixInstantClientSetup.exe");
								break;
							case DialogResult.Abort:
								System.Diagnostics.Process.Start("http://www.product-site.example");
								break;
							case DialogResult.Ignore:
								System.Diagnostics.Process.Start("http://support.product-site.example/");
								break;
						}
						// Leaves the constructor before Application.Run, so the form never runs;
						// only the finally cleanup follows.
						return;
					}

					stepper=2;
					BubbleHelp bh=new BubbleHelp();
			
					#region Meghatározzuk a könyvtárakat
					// Ez a jelenlegi executable könyvtárával tér vissza!
					calmelixBinFolder=System.IO.Path.GetDirectoryName(new Uri((Assembly.GetExecutingAssembly()).GetName().CodeBase).LocalPath);
					//Átvesszük a dokumentum gyűjtő path-ját
					calmelixDocFolder=calmelixBinFolder+@"\"+ConfigurationSettings.AppSettings["watchDogHome"];
					// Trimming then appending forces exactly one trailing backslash: a setting
					// "Docs\" and a setting "Docs" both give bin + "\Docs\"; a missing setting
					// gives the bin folder itself.
					calmelixDocFolder=calmelixDocFolder.TrimEnd('\\')+@"\";
					// Creates the folder on first start so later saves into it do not fail.
					if (!System.IO.Directory.Exists(calmelixDocFolder)) System.IO.Directory.CreateDirectory(calmelixDocFolder);
					//Átvesszük a jelentés gyűjtő path-ját
					calmelixReportFolder=calmelixBinFolder+@"\"+"Reports";
					// Same normalisation for the fixed Reports subfolder.
					calmelixReportFolder=calmelixReportFolder.TrimEnd('\\')+@"\";
					if (!System.IO.Directory.Exists(calmelixReportFolder)) System.IO.Directory.CreateDirectory(calmelixReportFolder);
					//Átvesszük a cache gyűjtő path-ját
					calmelixCacheFolder=calmelixBinFolder+@"\"+"help";
					// Same normalisation for the fixed help subfolder.
					calmelixCacheFolder=calmelixCacheFolder.TrimEnd('\\')+@"\";
					if (!System.IO.Directory.Exists(calmelixCacheFolder)) 
						System.IO.Directory.CreateDirectory(calmelixCacheFolder);
					#endregion

					//
					stepper=3;
					mainThread = Thread.CurrentThread;
					stepper=4;
					// Runs after the folders exist and before login.
					DocWatchDog.Instance.Initialize();
					#region Belépés csak érvényes felhasználóval lehetséges...
					stepper=5;
					LoginForm lf=new LoginForm();
					// On a fresh start the login dialog is prefilled from stored settings; on a
					// restart whatever the form already holds is kept.
					if (!lf.Restart)
					{
						lf.UserId = Settings.Instance.UserId;
						lf.Password = Settings.Instance.Password;
						lf.Datasource = Settings.Instance.Datasource;
					}
					stepper=6;
					// Cancel ends the session here; the finally block still runs.
					if (DialogResult.Cancel==lf.ShowDialog()) 
					{
						return;
					}
					#endregion

					try
					{
						// Builds one line such as "OSVersion: ..., CLRVersion: ...,
						// ODP.NETVersion: ..., PAMachine: AMD64, PAClient: x86" for the trace log.
						String machineInfo = string.Empty;
						machineInfo += String.Format("OSVersion: {0}",Environment.OSVersion.ToString());
						machineInfo += String.Format(", CLRVersion: {0}",Environment.Version);
						try
						{
							// The data-access library's file version is read from the start-up
							// folder; a missing file only puts "Error" into that field.
							String odpDLLPath = String.Format("{0}\\Oracle.DataAccess.dll",System.Windows.Forms.Application.StartupPath);
							machineInfo += String.Format(", ODP.NETVersion: {0}",System.Diagnostics.FileVersionInfo.GetVersionInfo(odpDLLPath).FileVersion);
						}
						catch(Exception) 
						{
							machineInfo += String.Format(", ODP.NETVersion: Error",new object[0]);
						}
						machineInfo += String.Format(", PAMachine: {0}",arch);
						machineInfo += String.Format(", PAClient: {0}",clientArch);
						DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I","MachineInfo",machineInfo,String.Empty);
					}
					catch 
					{
						// Any other failure still leaves one trace line so the session start is
						// recorded.
						DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I","MachineInfo","failed to get",String.Empty);
					}
					// Azt kell tudnunk, hogy hol vagyunk ahhoz, hogy a playBack ráférjen a képernyőre!
					stepper=7;
					// A fresh MacroData records where the client area lies on screen and how big
					// it is; MainForm_Load refreshes or replays these values.
					DataLayer.macro=new MacroData();
					Rectangle MainFormClientRectangle=Instance.RectangleToScreen(Instance.ClientRectangle);
					DataLayer.macro.MainFormUpperLeftPointOnScreen=new Point(MainFormClientRectangle.Left,MainFormClientRectangle.Top);
					DataLayer.macro.MainFormClientSize=new Size(MainFormClientRectangle.Width,MainFormClientRectangle.Height);

					LoginProgressForm lpf=new LoginProgressForm();
					// Retry ends the session quietly; Cancel also removes the ISCoreUpgraded value
					// under the current user's software key before ending.
					DialogResult dres=lpf.ShowDialog();

					if (DialogResult.Retry==dres)
					{
						return ;
					}
					if (DialogResult.Cancel==dres)
					{
						RegEdit reg=new RegEdit();
						reg.DeleteValue(Microsoft.Win32.Registry.CurrentUser,@"SOFTWARE\Calmelix","ISCoreUpgraded");
						return ;
					}
					AppName=this.Text;
					CurrentUser=DataLayer.Instance.UserId;
					// Creates and shows the main menu form before the message loop starts, so it
					// already exists when Load and Shown use it.
					Instance.SetupMainMenu();
					// Starts loading the client views before the window appears.
					DataLayer.Instance.LoadAsyncClientViews();

					BubbleHelpMessageFilter messageFilter=new BubbleHelpMessageFilter();
					// The filter stays installed for the rest of the application's message loop.
					Application.AddMessageFilter(messageFilter);

					// Blocks until the main form closes; everything else in the session runs from
					// event handlers.
					Application.Run(this);
				}
				catch (Exception exp)
				{
					try
					{
						// Logs the failure with the last stepper value and stack trace; a failure
						// while logging is ignored so the restart message still appears.
						DataLayer.P_INSERT_CLIENT_TRACELOG("C","QUIT:"+exp.Message,"stepper: "+stepper.ToString(),exp.StackTrace);
					}
					catch {}
					System.Windows.Forms.MessageBox.Show("Please restart the application manually!");
				}
			}
			finally
			{
				try
				{
					// Runs after the message loop ends or after any early return, so the watcher
					// and playback are stopped in every case.
					fileWatchDog.ShutDown();
					DataLayer.ShutdownPlayBackMacro();
				}
				catch (Exception) {}
				try
				{
					// The recorder hook is released only when a macro session was active.
					if (DataLayer.Instance.ClientRecordingID != -1)
						DataLayer.UnHookMacroRecorder();
				}
				catch (Exception) {}
			}
		}
		/// <summary>
		/// Shuts the document watcher before the designer components are disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			DocWatchDog.Instance.ShutDown();
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Setup of GUI's Methods - For example the Menu or the Buttons
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void SetupMenu()
		{
			
			try 
			{ 
				#region Company menu

				// APO jogosultság kell a többi menüpont eléréséhez
				if (DataLayer.HasRole("APO").Equals(1d))
				{
					popupMenuItemCompany.Visible = true;
					separatorMenuItemCompany.Visible = true;
				}
				else
				{
					menuItemCompanyCreate.Visible = false;
					menuItemCompanyDelete.Visible= false;
					menuItemAccountReport.Visible=false;
					menuItemOpenUserGuide.Visible = false;
				}
				#endregion

				#region Macro menu

				// The macro menu appears only during playback (ID above 0); recording (0) and
				// normal use (-1) hide it.
				if (DataLayer.Instance.ClientRecordingID>0)
					mainMenuMacro.Visible=true;
				else
					mainMenuMacro.Visible=false;
				#endregion

				#region Dokumentum Menü
				// The Document and Record menus are always hidden here, whatever the settings say.
				mainMenuItemDocument.Visible=false;
				#endregion
				#region Rekord Menü
				mainMenuItemRecord.Visible=false;
				#endregion

				#region Szolgáltatások
				// Each module flag in Settings switches its whole top-level menu on or off.
				mainMenuItemServices.Visible = Settings.Instance.moduleServicesActive;
				#endregion

				#region Teljesítés
				mainMenuItemSalary.Visible = Settings.Instance.moduleSalaryActive;

				#endregion

				#region Lekérdezések
				mainMenuItemQuery.Visible = Settings.Instance.moduleQueryActive;

				#endregion

				#region Egyebek
				// Csak akkor jelenjenek meg,ha tényleg elérhetőek
				if (!Instance.Settings.moduleAccountingActive)
				{
					// Without the accounting module its separator, transaction manager and daily
					// liquidity items are hidden.
					separatorMenuItemCompany1.Visible=false;
					menuItemTransactionManager.Visible=false;
					menuItemDailyLiquid.Visible=false;
				}
				#endregion

				#region Cég menü
				// Csak akkor jelenjenek meg,ha tényleg elérhetőek
				menuItemProjectManager_NewFilter.Visible = Settings.Instance.moduleProjectsAdvanced;
				#endregion

				#region Beállítások
				menuItemEmployeeManager.Visible= Settings.Instance.moduleEmployee;
				// Csak akkor jelenjenek meg,ha tényleg elérhetőek
				menuItemSecuritySettings.Visible=Settings.Instance.moduleEmployee;
				#endregion

				#region Számla menü
				// Csak akkor jelenjenek meg,ha tényleg elérhetőek
				menuItemPeriodicalBills.Visible = Settings.Instance.moduleInvoiceAdvanced;
				#endregion

				#region Tervezés
				mainMenuItemPlanning.Visible= Settings.Instance.moduleVariablesActive;
				#endregion

				#region Tipp az ablak választóhoz
				// Default
				DataPool.Instance.ShowInfoBoxes=-1;
				// ShowInfoBoxes was just set to -1, so the check ends up false; if it was true,
				// CheckedChanged fires and stores "N".
				checkMenuItemBubbleHelp.Checked = DataPool.Instance.ShowInfoBoxes==1;
				#endregion
			}
			catch (System.Exception exp) { Calmelix.Core.Log.Instance.HandleException(exp);}
		}
		
		/// <summary>
		/// Closes and disposes both the slider and the menu form and clears the field, so the next
		/// SetupMainMenu builds a new pair.
		/// </summary>
		public void CloseMainMenu()
		{
			if (mainMenuForm!=null)
			{
				mainMenuForm.shortCutSliderForm.Close();
				mainMenuForm.Close();
				// Mono ignores a Close while a modal dialog (Settings) runs: the menu goes all the same.
				mainMenuForm.shortCutSliderForm.Dispose();
				mainMenuForm.Dispose();
				mainMenuForm=null;
			}
		}

		/// <summary>
		/// The tip shows when forced from the Help menu, or when the employee setting is unset
		/// (DBNull) or "Y".
		/// </summary>
		public void ShowSplashScreen(bool force)
		{
			object showSplash=DataLayer.Instance.GetEmployeeSetting("#SHOWTIP_OVERVIEW_INVOICING");
			if (force || showSplash.Equals(DBNull.Value) || showSplash.Equals("Y"))
			{
				SplashScreen ss = new SplashScreen();
				ss.ShowDialog();
			}
		}

		/// <summary>
		/// Centres frm in the effective client area: the local named left holds the height and top
		/// holds the width. Example: area 994x746, form 400x300 gives Left (994-400)/2 = 297 and
		/// Top (746-300)/2 = 223 minus the caption height plus the recorded client top.
		/// </summary>
		public void CenterFormToMainForm(Form frm)
		{
			int width = frm.Width;
			int height = frm.Height;
			int left = Instance.EffectiveClientSize.Height; 
			int top = Instance.EffectiveClientSize.Width;
			frm.Left = (top - width) / 2;
			// The macro's client top is added only when macro data exists, shifting the form into
			// the area's screen position.
			frm.Top = (left - height) / 2 - SystemInformation.CaptionHeight + (DataLayer.Instance.macro==null?0:DataLayer.macro.MainFormUpperLeftPointOnScreen.Y);
		}
		
		/// <summary>
		/// Creates the menu form once, and on every call re-centres it, shows it, restores it from
		/// minimized and brings it to the front; all errors are swallowed, leaving only the stepper
		/// value behind.
		/// </summary>
		public void SetupMainMenu()
		{
			try 
			{
				stepper=1000;
				if (mainMenuForm == null)
				{
					stepper=2000;
					mainMenuForm=new MainMenuForm();
					stepper=2001;
					mainMenuForm.StartPosition = FormStartPosition.Manual;
					stepper=2002;
					// Set before the first Show so the menu opens inside the MDI client area.
					mainMenuForm.MdiParent=this;
					stepper=2003;
				}
				stepper=3000;
				CenterFormToMainForm(mainMenuForm);
				stepper=3001;
				// The slider is shown first and only when expanded; the menu form is shown and
				// raised after it.
				if (mainMenuForm.shortCutSliderForm.IsExpanded)
					mainMenuForm.shortCutSliderForm.Show();
				mainMenuForm.Show();
				stepper=3002;
				mainMenuForm.WindowState=FormWindowState.Normal;
				stepper=3003;
				mainMenuForm.BringToFront();
				stepper=3004;
				// The custom window buttons are visible exactly while the main menu is shown;
				// HideMainMenu hides them again.
				panelWindowsButtons.Visible=true;
			}
			catch (System.Exception) 
			{
			}
		}
		/// <summary>
		/// Hides rather than closes, so the same menu form and slider come back on the next
		/// SetupMainMenu.
		/// </summary>
		public void HideMainMenu()
		{
			if (mainMenuForm!=null) 
			{
				mainMenuForm.Hide();
				MainMenuForm.shortCutSliderForm.Hide();
			}
			panelWindowsButtons.Visible=false;
		}
		
		public void MinimalizeMainMenu()
		{
			if (mainMenuForm!=null) mainMenuForm.WindowState=FormWindowState.Minimized;
		}
		
		public void NormalizeMainMenu()
		{
			if (mainMenuForm!=null) mainMenuForm.WindowState=FormWindowState.Normal;
		}
		
		public void GetScreenCoordinateOf(String pointName)
		{
		}
		
		private void smartToolbarBottoItemClick(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
		}
		#endregion

		#region Eventek
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Exit asks Yes/No; No cancels the close, Yes runs OnClose to save state while the
			// connection is still open.
			if (!Exit()) 
			{
				e.Cancel=true;
				return;
			}
			OnClose();
		}

		public void CreateForm(Form form)
		{
			// Only sets the MDI parent; showing the form is left to the caller.
			form.MdiParent = this;
		}
		
		public bool ActivateForm(String formName)
		{
			// Matches by Name and activates the first match; returns false when no child has that
			// name.
			foreach(Form child in this.MdiChildren) 
				if (formName==child.Name) 
			{
				child.Activate(); 
				return true;
			}
			return false;
		}

		private bool Exit()
		{
			// Returns true only for a Yes answer to the exit question.
			if (log.NotifyUser("Core-001221313", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)	return false;
			return true;
		}
		#endregion

		#region HasFrames


		/// <summary>
		/// Control.FromHandle finds only windows that belong to this process's controls, so a
		/// foreign foreground window gives null.
		/// </summary>
		public static System.Windows.Forms.Form GetActiveForm()
		{
			IntPtr ip = IntPtr.Zero;
			ip = GetForegroundWindow();

			Control ctl = Control.FromHandle(ip);

			// nem a Calmelix van előtérben - pl. valami végigfut a háttérben
			if(ctl==null || ctl.FindForm()==Instance) return Instance.ActiveMdiChild;

			return ctl.FindForm();

		}		
		#endregion

		#region Form Scroll Handler


		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		public static Point GetControlScrollPos(Control c)
		{
			// Any failure, including one while creating the handle, returns Point.Empty instead of
			// throwing.
			try		{return new Point(GetScrollPos(c.Handle,SB_HORZ),GetScrollPos(c.Handle,SB_VERT));}
			catch		{return Point.Empty;}
		}

		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		public static void SetControlScrollPos(Control c,Point scrollPosition)
		{
			try		
			{
				// A Point.Empty position, which is also a real 0,0 position, is treated as nothing
				// to restore.
				if (!scrollPosition.IsEmpty)
				{
					SetScrollPos(c.Handle,SB_HORZ,scrollPosition.X,true);
					SetScrollPos(c.Handle,SB_VERT,scrollPosition.Y,true);
				}
			}
			catch {}
		}
		#endregion

		#region Crypto

		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		public static Byte[] Encrypt(String str)
		{
			// Create a new MD5 Crypto Service Provider
			MD5CryptoServiceProvider encoder = new MD5CryptoServiceProvider();   
			// The same UTF-8 converter encodes the plaintext here and the key string below.
			UTF8Encoding byteConverter = new UTF8Encoding();
			Byte[] dataToEncrypt = byteConverter.GetBytes(str);
			String aux=byteConverter.GetString(dataToEncrypt);

			// Create a stream to write the encrypted result to...
			MemoryStream ms = new MemoryStream();

			// Initialize the key and initialization vector for the encryptor...
			RijndaelManaged manager = new RijndaelManaged();
			// The key string is today's short date string repeated twelve times, so text can only
			// be decrypted with the same short date string, on the same day under the same
			// culture. A 10-character date gives 120 bytes.
			string keyStr=DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString();
			Byte[] keyData=new Byte[32];
			Byte[] IVData =new Byte[16];
			// The date string needs at least 3 UTF-8 bytes so twelve copies reach the 32 bytes
			// copied below; otherwise Array.Copy throws.
			Byte[] keyRaw= byteConverter.GetBytes(keyStr);
			// IV and key both come from the start of the same bytes, so the IV equals the first 16
			// bytes of the key.
			System.Array.Copy(keyRaw,IVData,16);
			System.Array.Copy(keyRaw,keyData,32);

			// Create the output stream for the encrypted data.
			manager.Key = keyData;
			manager.IV = IVData;
			// Closing the CryptoStream writes the final padded block; ToArray still works on the
			// closed MemoryStream.
			CryptoStream outputStream = new CryptoStream(ms, manager.CreateEncryptor(), CryptoStreamMode.Write);

			// Place the encrypted string into the memory stream
			outputStream.Write(dataToEncrypt, 0, dataToEncrypt.Length);

			// Close the streams, then return the encrypted bytes.
			outputStream.Close();
			ms.Close();
			return ms.ToArray();
		}
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		//-----------------------------------------------------------------------
		public static String Decrypt(Byte[] d)
		{
			// Create a new MD5 Crypto Service Provider
			MD5CryptoServiceProvider encoder = new MD5CryptoServiceProvider();

			// Create a buffer to write the decrypted result to...
			UTF8Encoding byteConverter = new UTF8Encoding(); 
			// The buffer is one byte shorter than the ciphertext; with the default PKCS7 padding
			// the plaintext is always at least one byte shorter, so it fits. An empty input array
			// fails at this allocation.
			MemoryStream ms = new MemoryStream(d,0,d.Length);
			Byte[] outBytes = new byte[d.Length-1];

			// Initialize the key and initialization vector for the decryptor...
			RijndaelManaged manager = new RijndaelManaged();
			// Same derivation as Encrypt, so both must see the same short date string.
			String keyStr=DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString()+DateTime.Now.ToShortDateString();
			Byte[] keyData=new Byte[32];
			Byte[] IVData =new Byte[16];
			Byte[] keyRaw= byteConverter.GetBytes(keyStr);
			System.Array.Copy(keyRaw,IVData,16);
			System.Array.Copy(keyRaw,keyData,32);
			manager.Key = keyData;
			manager.IV = IVData;

			// Create the decoding stream for the encrypted data.
			CryptoStream outputStream = new CryptoStream(ms, manager.CreateDecryptor(), CryptoStreamMode.Read);

			// Read the decoded bytes into the buffer
			outputStream.Read(outBytes, 0, d.Length-1);
			outputStream.Close();
			ms.Close();
			// Convert the byte array into a standard string.
			return byteConverter.GetString(outBytes).TrimEnd('\0');
		}
		#endregion

		/// <summary>
		/// Runs the converter from the bin folder's wkhtmltopdf subfolder and writes into the
		/// document folder under the HTML file's name with a .pdf extension.
		/// </summary>
		public static String HTMLtoPDF(String HTMLpath)
		{
			Int32 convertTimeout = 5000;

			String converter = CalmelixBinFolder + @"\" +  "wkhtmltopdf";
			// Example: "C:\in\report.html" gives the target CalmelixDocFolder + "report.pdf".
			String PDFfile = Path.GetFileNameWithoutExtension(HTMLpath) + ".pdf";
			String target = Calmelix.Core.MainForm.CalmelixDocFolder + PDFfile;

			System.Diagnostics.ProcessStartInfo prosStartInfo = new System.Diagnostics.ProcessStartInfo();
			prosStartInfo.UseShellExecute = false;
			prosStartInfo.CreateNoWindow = true;
			prosStartInfo.FileName = converter + @"\" + "wkhtmltopdf" + @".exe";
			// Both paths are quoted so names with spaces reach the converter as single arguments.
			prosStartInfo.Arguments = (@"""" + HTMLpath + @""" """ + target + @"""");

			try
			{
				System.Diagnostics.Process prosConvertHTML = System.Diagnostics.Process.Start(prosStartInfo);
				// Waits at most 5000 ms; a converter still running after that is closed or killed
				// and the method returns an empty string.
				prosConvertHTML.WaitForExit(convertTimeout);
				if (!prosConvertHTML.HasExited)
				{
					// A responding process gets a close request for its main window; a hung one is
					// killed.
					if (prosConvertHTML.Responding)
						prosConvertHTML.CloseMainWindow();
					else prosConvertHTML.Kill();
					return String.Empty;
				}
				else return target;
			}
			catch (Exception) 
			{
				// A failure to start the converter also yields an empty string, so callers test
				// only for empty.
				return String.Empty;
			}
		}

		/// <summary>
		/// Paints the MDI client background to match the form, then sizes the window either for
		/// normal use and recording or to match a recorded playback.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			//
			foreach(Control c in this.Controls)
			{
				try
				{
					// Only the MdiClient control survives the cast; every other control raises
					// InvalidCastException, which is ignored.
					MdiClient mc = (MdiClient) c;
					mc.BackColor = this.BackColor;
				}
				catch (InvalidCastException) {}
			}
			//
			if (DataLayer.Instance.ClientRecordingID <= 0)
			{
				// Normal use and recording (ID 0 or below) fill the primary working area, one
				// pixel short in height, and store the resulting client geometry into the macro
				// data.
				stepper=100;
				this.Size=Screen.PrimaryScreen.WorkingArea.Size-new Size(0,1);
				Location=Screen.PrimaryScreen.WorkingArea.Location;
				stepper=101;
				// The macro data is created here too if the constructor did not make it.
				if (DataLayer.macro==null) DataLayer.macro=new MacroData();
				stepper=102;
				Rectangle MainFormClientRectangle=Instance.RectangleToScreen(Instance.ClientRectangle);
				DataLayer.macro.MainFormUpperLeftPointOnScreen=new Point(MainFormClientRectangle.Left,MainFormClientRectangle.Top);
				DataLayer.macro.MainFormClientSize=new Size(MainFormClientRectangle.Width,MainFormClientRectangle.Height);
				stepper=103;
			} else
			{
				// Playback moves the window so its client area lands exactly where it was when the
				// macro was recorded.
				stepper=200;
				Location=new Point(0,0);
				WindowState=FormWindowState.Normal;
				// The window size is first set to the recorded client size, then measured, because
				// borders and caption make the live client area smaller.
				Size=DataLayer.macro.MainFormClientSize;
				Rectangle FromWindowRec=this.RectangleToScreen(this.ClientRectangle);
				Size WindowClientSize=new Size(FromWindowRec.Width,FromWindowRec.Height);
				// Grows the window by the shortfall: recorded 1000x700, measured client 1000x674
				// adds 0x26 so the client area becomes 1000x700.
				Size=Size+(DataLayer.macro.MainFormClientSize-WindowClientSize);
				FromWindowRec=this.RectangleToScreen(this.ClientRectangle);
				WindowClientSize=new Size(FromWindowRec.Width,FromWindowRec.Height);
				Point FormUpperLeftPoint=new Point(FromWindowRec.Left,FromWindowRec.Top);
				// Offset from the current client origin to the recorded one; the window is then
				// moved by it.
				DataLayer.mouseReplayOffset=new Point(DataLayer.macro.MainFormUpperLeftPointOnScreen.X-FormUpperLeftPoint.X,DataLayer.macro.MainFormUpperLeftPointOnScreen.Y-FormUpperLeftPoint.Y);
				Location=new Point(Location.X+DataLayer.mouseReplayOffset.X,Location.Y+DataLayer.mouseReplayOffset.Y);
				FromWindowRec=Instance.RectangleToScreen(Instance.ClientRectangle);
				WindowClientSize=new Size(FromWindowRec.Width,FromWindowRec.Height);
				FormUpperLeftPoint=new Point(FromWindowRec.Left,FromWindowRec.Top);
				// Measured again after the move; what is left over, normally 0,0 unless the screen
				// clamps the window, stays in mouseReplayOffset.
				DataLayer.mouseReplayOffset=new Point(DataLayer.macro.MainFormUpperLeftPointOnScreen.X-FormUpperLeftPoint.X,DataLayer.macro.MainFormUpperLeftPointOnScreen.Y-FormUpperLeftPoint.Y);
				// The message box holds Load until it is dismissed, so playback starts only
				// afterwards.
				MessageBox.Show("MainForm's ClientArea's upper-left corner offset: "+DataLayer.mouseReplayOffset.ToString()+"\r\n"+"mainForm_Macro_ClientSize   : "+DataLayer.macro.MainFormClientSize.ToString()+"\r\n"+"mainForm_Current_ClientSize : "+ClientSize.ToString());
			}
			stepper=250;
			// mainMenuForm was created by SetupMainMenu in the constructor, so it exists here.
			CenterFormToMainForm(mainMenuForm);
			stepper=251;
			// visszajátszás és rögzítés
			if (DataLayer.Instance.ClientRecordingID!=-1)
			{
				stepper=300;
				// Equal minimum and maximum sizes pin the window size for the whole macro session;
				// WndProc blocks moving it.
				this.MinimumSize=this.Size;
				this.MaximumSize=this.Size;
				stepper=301;
				// ID 0 starts recording; any positive ID replays that recording.
				if (DataLayer.Instance.ClientRecordingID==0) 
				{
					stepper=400;
					DataLayer.Instance.StartMacroRecorder();
				}
				else
				{
					stepper=500;
					DataLayer.Instance.StartPlayBackMacro();
				}
				stepper=550;
			}
			stepper=600;
			try 
			{
				// Logging failures are ignored so Load always completes.
				DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I","MainForm Loaded",string.Empty,String.Empty);
			} catch {}
		}
		private void MainForm_LocationChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// During a macro session the Move command is dropped so recorded screen positions stay
		/// valid; all other messages pass on.
		/// </summary>
		protected override void WndProc(ref  Message message)
		{
			if (DataLayer.Instance.ClientRecordingID != -1)
			{
				int Msg = message.Msg;
				if(Msg == 0x112) //WM_SYSCOMMAND
				{
					int word;
					// The low four bits of the system command's wParam are reserved by Windows, so
					// they are masked off before comparing with the Move command.
					word = message.WParam.ToInt32() & 0xFFF0;
					if(word == 0xF010)//SC_MOVE
						return;
				}
			}

			base.WndProc(ref message);
		}

		/// <summary>
		/// Hides the menu as soon as one real child is visible; only when none is does it show the
		/// menu form. A child under 35 pixels high, such as one collapsed to its title bar, counts
		/// as not shown.
		/// </summary>
		public void ShowMainMenuIfAllMinimalized()
		{
			if (ShowingMainMenuIfAllMinimized) return;
			try
			{
				// Set before any window change, because those changes raise events that could call
				// this method again.
				ShowingMainMenuIfAllMinimized=true;
				foreach (Form f in MdiChildren)
				{
					if (f.Visible && f.Height>=35 && !(f is MainMenuForm) && !(f is MainMenuSliderForm))
					{
						HideMainMenu();
						return ;
					}
				}
				SetupMainMenu();
				foreach (Form f in MdiChildren)
				{
					if (f.Visible && f.Height>=35 && !(f is MainMenuForm) && !(f is MainMenuSliderForm))
					{
						f.WindowState=FormWindowState.Minimized;
					}
				}
			}
			finally
			{
				// Cleared in finally so the guard never stays set after an early return or an
				// error.
				ShowingMainMenuIfAllMinimized=false;
			}
		}

		private void MainForm_MdiChildActivate(object sender, System.EventArgs e) 
		{
			// Exiting is set by OnClose, so windows closing during shutdown no longer bring the
			// menu back.
			if (!Exiting)
			{
				// With no active child the main menu appears; activating a real visible child 35
				// pixels or taller hides it.
				if (ActiveMdiChild==null)
				{
					SetupMainMenu();
				}
				else
				{
					if (!(ActiveMdiChild is MainMenuForm) && !(ActiveMdiChild is MainMenuSliderForm))
					{
						if (ActiveMdiChild.Visible && ActiveMdiChild.Height>=35)
						{
							HideMainMenu();
						}
					}	
				}
			}
		}

		#region On Close Method - closing and save of StartForm methods
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void OnClose()
		{
			// Set first so MdiChildActivate ignores the child windows that close while the
			// application shuts down.
			Exiting=true;
			// Nothing is saved when the connection is already closed.
			if (DataLayer.Connection.State == ConnectionState.Open) 
			{
				try
				{
				    DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", "Mainform Closing", string.Empty, string.Empty);
				    DataPool.Instance.SaveFilters(string.Empty);
					DataLayer.Instance.SaveAllSettingsToDatabase();
					// The window is hidden after filters and settings are saved and before the
					// remaining saves, so the user no longer sees it during them.
					Visible=false;
					DataLayer.Instance.SaveBubbleMessageStats();
					try
					{
						// A failed macro save is ignored so the connection still gets closed.
						if (DataLayer.Instance.ClientRecordingID!=-1) DataLayer.Instance.SaveMacro();
					}
					catch (Exception){}
					DataLayer.Connection.Close();
				}
				catch (Exception exp)
				{
					// Any other failure is logged; the steps after it, including closing the
					// connection, are skipped.
					log.HandleException(exp);
				}
			}
		}
		#endregion

		#region Component Designer generated code
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.Instanceon = new System.Windows.Forms.MenuItem();
			this.smartStatusBar = new Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
			this.panelStatus = new Xceed.SmartUI.Controls.StatusBar.SpringPanel("Kész");
			this.panelDateTime = new Xceed.SmartUI.Controls.StatusBar.DateTimePanel();
			this.smartMenuBar = new Xceed.SmartUI.Controls.MenuBar.SmartMenuBar(this.components);
			this.mainMenuItemFile = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Fájl");
			this.menuItemImportCSV = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Import from Excel or .CSV");
			this.separatorMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.menuItemMainMenu = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Főmenü");
			this.separatorMenuItem2 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.separatorMenuItemCompany5 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.mainMenuItemCompany = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Cég");
			this.popupMenuItemProjectManager = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Folder Menedzser", 1);
			this.imageListFilter = new System.Windows.Forms.ImageList(this.components);
			this.separatorMenuItemCompany = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.menuItemEmployeeManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Alkalmazott Menedzser", 8);
			this.popupMenuItemPartnerManager = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Partner Menedzser", 2);
			this.mainMenuItemBills = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Számla");
			this.popupMenuItemBillManager = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Számla Menedzser", 6);
			this.menuItemNewBillWizard = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Számla Bevitel Varázslóval");
			this.menuItemNewBill = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Számla Bevitel");
			this.menuItemBillExplorer = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Számla Explorer");
			this.menuItemNewFilterWizard = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Új pénzügyi szűrő varázsló");
			this.menuItemBillList = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Számla Lista");
			this.menuItemPeriodicalBills = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Ismétlődő Számlák", 0);
			this.menuItemBillsMove = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Számla Áthelyezés");
			this.separatorMenuItemCompany1 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.menuItemTransactionManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Tranzakció Menedzser", 5);
			this.menuItemDailyLiquid = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Napi Likvid", 7);
			this.mainMenuItemPlanning = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("Tervezés");
			this.menuItemVariableManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Változó Menedzser", 9);
			this.menuItemCoherencyManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Összefüggés Menedzser", 13);
			this.menuItemMacroManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Makró Menedzser", 12);
			this.mainMenuItemSalary = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("Bérezés");
			this.menuItemAccountManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Folyószámla Menedzser", 14);
			this.mainMenuItemServices = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Előjegyzés");
			this.mainMenuItemDocument = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("Dokumentum");
			this.menuItemDocumentManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Dokumentum Menedzser", 3);
			this.menuItemDocumentExplorer = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Dokumentum Explorer");
			this.mainMenuItemQuery = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Lekérdezések");
			this.menuItemReport = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Riport", 11);
			this.menuItemChart = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Grafikon", 10);
			this.separatorMenuItem7 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.mainMenuItemRecord = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Rekord");
			this.separatorMenuItem11 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.separatorMenuItem12 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.mainMenuItemChart = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Grafikon");
			this.checkMenuItemToolBar = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem("&Eszközsor");
			this.mainMenuItemSettings = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Beállítások");
			this.menuItemSettings = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Beállítások", 18);
			this.menuItemSecuritySettings = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Biztonsági Beállítások", 19);
			this.menuItemChangePassword = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Jelszó módosítása", 23);
			this.mainMenuItemMisc = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("Egyebek");
			this.menuItemCurrencyRatios = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Valuta Árfolyamok", 22);
			this.menuItemLogons = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Bejelentkezések", 21);
			this.mainMenuItemWindow = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Ablak");
			this.separatorMenuItem10 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.menuItemCascade = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Lépcsőzetesen");
			this.menuItemTileHorizontal = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Egymás &Alatt");
			this.menuItemTileVertical = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Egymás &Mellett");
			this.menuItemArrangeIcons = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Ikonok Rendezése");
			this.separatorMenuItem9 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.menuItemClose = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Bezár");
			this.menuItemCloseAll = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Mindet Bezár");
			this.separatorBeforeWindowsList = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.mainMenuItemHelp = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Súgó");
			this.menuItemCalculator = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Calculator", 24);
			this.menuItemOpenUserGuide = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Felhasználói dokumentáció");
			this.menuItemOverviewInvoicing = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Overview of Invoicing");
			this.checkMenuItemBubbleHelp = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem("Bubble Help");
			this.mainMenuMacro = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("Client Macro");
			this.menuItemMacroPause = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Pause");
			this.menuItemContinue = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Continue");
			this.checkMenuItemMacroPauseOnClick = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem("Pause on Click");
			this.menuItemMacroRestart = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Restart");
			this.menuItemMacroStop = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Stop");
			this.imageListChartManager = new System.Windows.Forms.ImageList(this.components);
			this.panelWindowsButtons = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.panelNetwork = new Xceed.SmartUI.Controls.StatusBar.Panel();
			this.buttonMinimize = new System.Windows.Forms.Button();
			this.buttonRestore = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.menuItemExport2Excel = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Exportálás Excelbe");
			this.menuItemPrintPreview = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Nyomtatási &Kép");
			this.menuItemPrint = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Nyomtatás");
			this.menuItemExit = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Kilépés");
			this.popupMenuItemCompany = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Cég");
			this.menuItemCompanyCreate = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Létrehozás");
			this.menuItemCompanyDelete = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Törlés");
			this.separatorMenuItem13 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.menuItemCompanyRename = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Átnevezés");
			this.menuItemProjectManager_NewProject = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Új folder");
			this.menuItemProjectManager_NewFilter = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Új folder szűrő");
			this.menuItemPartnerManager_NewPartner = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Új partner");
			this.menuItemPartnerManager_NewFilter = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Új partner szűrő");
			this.menuItemAccountReport = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Folyószámla Riport");
			this.menuItemServices = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Előjegyzés Napló");
			this.menuItemRecordNew = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Új Rekord");
			this.menuItemRecordCopy = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Rekord Másolása");
			this.menuItemRecordDelete = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Rekord Törlése");
			this.menuItemRecordUndo = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Módosítások Visszavonása");
			this.menuItemRecordMoveFirst = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Elso Rekord");
			this.menuItemRecordMovePrev = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Elozo Rekord");
			this.menuItemRecordMoveNext = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Következo Rekord");
			this.menuItemRecordMoveLast = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Utolsó Rekord");
			this.menuItemWindowManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Ablak &Menedzser");
			this.menuItemAbout = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Névjegy");
			this.panelCurrentUser = new Xceed.SmartUI.Controls.StatusBar.Panel();
			this.menuItemBillsManager = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Számla Menedzser");
			this.panelWindowsButtons.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Instanceon
			// 
			this.Instanceon.Index = -1;
			this.Instanceon.Text = "";
			// 
			// smartStatusBar
			// 
			this.smartStatusBar.BackColor = System.Drawing.Color.Black;
			this.smartStatusBar.ForeColor = System.Drawing.Color.White;
			this.smartStatusBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				 this.panelStatus,
																				 this.panelCurrentUser,
																				 this.panelNetwork,
																				 this.panelDateTime});
			this.smartStatusBar.Location = new System.Drawing.Point(0, 723);
			this.smartStatusBar.Name = "smartStatusBar";
			this.smartStatusBar.Size = new System.Drawing.Size(994, 23);
			this.smartStatusBar.TabIndex = 11;
			// 
			// panelStatus
			// 
			this.panelStatus.Text = "Kész";
			// 
			// panelDateTime
			// 
			this.panelDateTime.Format = "F";
			// 
			// smartMenuBar
			// 
			this.smartMenuBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																			   this.mainMenuItemFile,
																			   this.mainMenuItemCompany,
																			   this.mainMenuItemBills,
																			   this.mainMenuItemPlanning,
																			   this.mainMenuItemSalary,
																			   this.mainMenuItemServices,
																			   this.mainMenuItemDocument,
																			   this.mainMenuItemQuery,
																			   this.mainMenuItemRecord,
																			   this.mainMenuItemChart,
																			   this.mainMenuItemSettings,
																			   this.mainMenuItemMisc,
																			   this.mainMenuItemWindow,
																			   this.mainMenuItemHelp,
																			   this.mainMenuMacro});
			this.smartMenuBar.Location = new System.Drawing.Point(0, 0);
			this.smartMenuBar.Name = "smartMenuBar";
			this.smartMenuBar.Size = new System.Drawing.Size(994, 26);
			this.smartMenuBar.TabIndex = 21;
			this.smartMenuBar.Visible = false;
			// 
			// mainMenuItemFile
			// 
			this.mainMenuItemFile.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				   this.menuItemExport2Excel,
																				   this.menuItemImportCSV,
																				   this.separatorMenuItem1,
																				   this.menuItemMainMenu,
																				   this.separatorMenuItem2,
																				   this.menuItemPrintPreview,
																				   this.menuItemPrint,
																				   this.separatorMenuItemCompany5,
																				   this.menuItemExit});
			this.mainMenuItemFile.Text = "&Fájl";
			// 
			// menuItemImportCSV
			// 
			this.menuItemImportCSV.Text = "Import from Excel or .CSV";
			this.menuItemImportCSV.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemImportCSV_Click);
			// 
			// menuItemMainMenu
			// 
			this.menuItemMainMenu.Shortcut = System.Windows.Forms.Shortcut.F12;
			this.menuItemMainMenu.Text = "Főmenü";
			this.menuItemMainMenu.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemMainMenu_Click);
			// 
			// mainMenuItemCompany
			// 
			this.mainMenuItemCompany.ItemsImageList = this.imageListFilter;
			this.mainMenuItemCompany.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					  this.popupMenuItemCompany,
																					  this.popupMenuItemProjectManager,
																					  this.separatorMenuItemCompany,
																					  this.menuItemEmployeeManager,
																					  this.popupMenuItemPartnerManager});
			this.mainMenuItemCompany.Text = "&Cég";
			// 
			// popupMenuItemProjectManager
			// 
			this.popupMenuItemProjectManager.ImageIndex = 1;
			this.popupMenuItemProjectManager.ItemsImageList = this.imageListFilter;
			this.popupMenuItemProjectManager.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																							  this.menuItemProjectManager_NewProject,
																							  this.menuItemProjectManager_NewFilter});
			this.popupMenuItemProjectManager.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.popupMenuItemProjectManager.Text = "Folder Menedzser";
			this.popupMenuItemProjectManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemProjectManager_Click);
			// 
			// imageListFilter
			// 
			this.imageListFilter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFilter.ImageStream")));
			this.imageListFilter.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListFilter.Images.SetKeyName(0, "PeriodicalInvoice16.png");
			this.imageListFilter.Images.SetKeyName(1, "FolderOpen16.bmp");
			this.imageListFilter.Images.SetKeyName(2, "Partner16.png");
			this.imageListFilter.Images.SetKeyName(3, "Document16.png");
			this.imageListFilter.Images.SetKeyName(4, "");
			this.imageListFilter.Images.SetKeyName(5, "Accountig16.png");
			this.imageListFilter.Images.SetKeyName(6, "Invoice16.png");
			this.imageListFilter.Images.SetKeyName(7, "BankAccounts16.png");
			this.imageListFilter.Images.SetKeyName(8, "Employee16.png");
			this.imageListFilter.Images.SetKeyName(9, "Variable16.png");
			this.imageListFilter.Images.SetKeyName(10, "Chart16.png");
			this.imageListFilter.Images.SetKeyName(11, "Report16.png");
			this.imageListFilter.Images.SetKeyName(12, "Macro16.png");
			this.imageListFilter.Images.SetKeyName(13, "Equation16.png");
			this.imageListFilter.Images.SetKeyName(14, "Salary32.png");
			this.imageListFilter.Images.SetKeyName(15, "Inventory16.png");
			this.imageListFilter.Images.SetKeyName(16, "ItemTranslocation32.png");
			this.imageListFilter.Images.SetKeyName(17, "Settings128.png");
			this.imageListFilter.Images.SetKeyName(18, "Settings16.png");
			this.imageListFilter.Images.SetKeyName(19, "SecuritySettings16.png");
			this.imageListFilter.Images.SetKeyName(20, "PartnerCard48.png");
			this.imageListFilter.Images.SetKeyName(21, "Login32.png");
			this.imageListFilter.Images.SetKeyName(22, "ExchangeRates32.png");
			this.imageListFilter.Images.SetKeyName(23, "Password32.bmp");
			this.imageListFilter.Images.SetKeyName(24, "calc4.bmp");
			// 
			// menuItemEmployeeManager
			// 
			this.menuItemEmployeeManager.ImageIndex = 8;
			this.menuItemEmployeeManager.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.menuItemEmployeeManager.Text = "&Alkalmazott Menedzser";
			this.menuItemEmployeeManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemEmployeeManager_Click);
			// 
			// popupMenuItemPartnerManager
			// 
			this.popupMenuItemPartnerManager.ImageIndex = 2;
			this.popupMenuItemPartnerManager.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																							  this.menuItemPartnerManager_NewPartner,
																							  this.menuItemPartnerManager_NewFilter});
			this.popupMenuItemPartnerManager.Text = "Partner Menedzser";
			this.popupMenuItemPartnerManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemPartnerManager_Click);
			// 
			// mainMenuItemBills
			// 
			this.mainMenuItemBills.ItemsImageList = this.imageListFilter;
			this.mainMenuItemBills.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					this.popupMenuItemBillManager,
																					this.menuItemPeriodicalBills,
																					this.menuItemBillsMove,
																					this.separatorMenuItemCompany1,
																					this.menuItemTransactionManager,
																					this.menuItemDailyLiquid});
			this.mainMenuItemBills.Text = "&Számla";
			// 
			// popupMenuItemBillManager
			// 
			this.popupMenuItemBillManager.ImageIndex = 6;
			this.popupMenuItemBillManager.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																						   this.menuItemNewBillWizard,
																						   this.menuItemNewBill,
																						   this.menuItemBillExplorer,
																						   this.menuItemNewFilterWizard,
																						   this.menuItemBillList});
			this.popupMenuItemBillManager.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.popupMenuItemBillManager.Text = "Számla Menedzser";
			this.popupMenuItemBillManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemBillManager_Click);
			// 
			// menuItemNewBillWizard
			// 
			this.menuItemNewBillWizard.Text = "Számla Bevitel Varázslóval";
			this.menuItemNewBillWizard.Visible = false;
			this.menuItemNewBillWizard.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemBillManager_New_Click);
			// 
			// menuItemNewBill
			// 
			this.menuItemNewBill.Text = "Számla Bevitel";
			this.menuItemNewBill.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemNewBill_Click);
			// 
			// menuItemBillExplorer
			// 
			this.menuItemBillExplorer.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftI;
			this.menuItemBillExplorer.Text = "Számla Explorer";
			this.menuItemBillExplorer.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemBillExplorer_Click);
			// 
			// menuItemNewFilterWizard
			// 
			this.menuItemNewFilterWizard.Text = "Új pénzügyi szűrő varázsló";
			this.menuItemNewFilterWizard.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemBillManager_NewFilter_Click);
			// 
			// menuItemBillList
			// 
			this.menuItemBillList.Text = "Számla Lista";
			this.menuItemBillList.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemBillList_Click);
			// 
			// menuItemPeriodicalBills
			// 
			this.menuItemPeriodicalBills.ImageIndex = 0;
			this.menuItemPeriodicalBills.Text = "Ismétlődő Számlák";
			this.menuItemPeriodicalBills.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemPeriodicalBills_Click);
			// 
			// menuItemBillsMove
			// 
			this.menuItemBillsMove.Enabled = false;
			this.menuItemBillsMove.Text = "Számla Áthelyezés";
			this.menuItemBillsMove.Visible = false;
			this.menuItemBillsMove.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemBillMove_Click);
			// 
			// menuItemTransactionManager
			// 
			this.menuItemTransactionManager.ImageIndex = 5;
			this.menuItemTransactionManager.Text = "Tranzakció Menedzser";
			this.menuItemTransactionManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemTransactionManager_Click);
			// 
			// menuItemDailyLiquid
			// 
			this.menuItemDailyLiquid.ImageIndex = 7;
			this.menuItemDailyLiquid.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.menuItemDailyLiquid.Text = "Napi Likvid";
			this.menuItemDailyLiquid.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemDailyLiquid_Click);
			// 
			// mainMenuItemPlanning
			// 
			this.mainMenuItemPlanning.ItemsImageList = this.imageListFilter;
			this.mainMenuItemPlanning.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					   this.menuItemVariableManager,
																					   this.menuItemCoherencyManager,
																					   this.menuItemMacroManager});
			this.mainMenuItemPlanning.Text = "Tervezés";
			// 
			// menuItemVariableManager
			// 
			this.menuItemVariableManager.ImageIndex = 9;
			this.menuItemVariableManager.Text = "Változó Menedzser";
			this.menuItemVariableManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemVariableManager_Click);
			// 
			// menuItemCoherencyManager
			// 
			this.menuItemCoherencyManager.ImageIndex = 13;
			this.menuItemCoherencyManager.Text = "Összefüggés Menedzser";
			this.menuItemCoherencyManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCoherencyManager_Click);
			// 
			// menuItemMacroManager
			// 
			this.menuItemMacroManager.ImageIndex = 12;
			this.menuItemMacroManager.Text = "Makró Menedzser";
			this.menuItemMacroManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemMacroManager_Click);
			// 
			// mainMenuItemSalary
			// 
			this.mainMenuItemSalary.ItemsImageList = this.imageListFilter;
			this.mainMenuItemSalary.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					 this.menuItemAccountManager,
																					 this.menuItemAccountReport});
			this.mainMenuItemSalary.Text = "Bérezés";
			this.mainMenuItemSalary.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemAccountManager_Click);
			// 
			// menuItemAccountManager
			// 
			this.menuItemAccountManager.ImageIndex = 14;
			this.menuItemAccountManager.Text = "Folyószámla Menedzser";
			this.menuItemAccountManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemAccountManager_Click);
			// 
			// mainMenuItemServices
			// 
			this.mainMenuItemServices.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					   this.menuItemServices});
			this.mainMenuItemServices.Text = "&Előjegyzés";
			// 
			// mainMenuItemDocument
			// 
			this.mainMenuItemDocument.ItemsImageList = this.imageListFilter;
			this.mainMenuItemDocument.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					   this.menuItemDocumentManager,
																					   this.menuItemDocumentExplorer});
			this.mainMenuItemDocument.Text = "Dokumentum";
			// 
			// menuItemDocumentManager
			// 
			this.menuItemDocumentManager.ImageIndex = 3;
			this.menuItemDocumentManager.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.menuItemDocumentManager.Text = "Dokumentum Menedzser";
			this.menuItemDocumentManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemDocumentManager_Click);
			// 
			// menuItemDocumentExplorer
			// 
			this.menuItemDocumentExplorer.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftD;
			this.menuItemDocumentExplorer.Text = "Dokumentum Explorer";
			this.menuItemDocumentExplorer.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemDocumentExplorer_Click);
			// 
			// mainMenuItemQuery
			// 
			this.mainMenuItemQuery.ItemsImageList = this.imageListFilter;
			this.mainMenuItemQuery.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					this.menuItemReport,
																					this.menuItemChart,
																					this.separatorMenuItem7});
			this.mainMenuItemQuery.Text = "&Lekérdezések";
			// 
			// menuItemReport
			// 
			this.menuItemReport.ImageIndex = 11;
			this.menuItemReport.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.menuItemReport.Text = "Riport";
			this.menuItemReport.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemReport_Click);
			// 
			// menuItemChart
			// 
			this.menuItemChart.ImageIndex = 10;
			this.menuItemChart.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.menuItemChart.Text = "Grafikon";
			this.menuItemChart.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemChart_Click);
			// 
			// mainMenuItemRecord
			// 
			this.mainMenuItemRecord.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					 this.menuItemRecordNew,
																					 this.menuItemRecordCopy,
																					 this.separatorMenuItem11,
																					 this.menuItemRecordDelete,
																					 this.menuItemRecordUndo,
																					 this.separatorMenuItem12,
																					 this.menuItemRecordMoveFirst,
																					 this.menuItemRecordMovePrev,
																					 this.menuItemRecordMoveNext,
																					 this.menuItemRecordMoveLast});
			this.mainMenuItemRecord.Text = "&Rekord";
			this.mainMenuItemRecord.Visible = false;
			// 
			// mainMenuItemChart
			// 
			this.mainMenuItemChart.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					this.checkMenuItemToolBar});
			this.mainMenuItemChart.Text = "&Grafikon";
			this.mainMenuItemChart.Visible = false;
			// 
			// checkMenuItemToolBar
			// 
			this.checkMenuItemToolBar.Text = "&Eszközsor";
			// 
			// mainMenuItemSettings
			// 
			this.mainMenuItemSettings.ItemsImageList = this.imageListFilter;
			this.mainMenuItemSettings.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					   this.menuItemSettings,
																					   this.menuItemSecuritySettings,
																					   this.menuItemChangePassword});
			this.mainMenuItemSettings.Text = "&Beállítások";
			// 
			// menuItemSettings
			// 
			this.menuItemSettings.ImageIndex = 18;
			this.menuItemSettings.Shortcut = System.Windows.Forms.Shortcut.F7;
			this.menuItemSettings.Text = "Beállítások";
			this.menuItemSettings.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemSettings_Click);
			// 
			// menuItemSecuritySettings
			// 
			this.menuItemSecuritySettings.ImageIndex = 19;
			this.menuItemSecuritySettings.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.menuItemSecuritySettings.Text = "Biztonsági Beállítások";
			this.menuItemSecuritySettings.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemSecuritySettings_Click);
			// 
			// menuItemChangePassword
			// 
			this.menuItemChangePassword.ImageIndex = 23;
			this.menuItemChangePassword.Text = "Jelszó módosítása";
			this.menuItemChangePassword.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemChangePassword_Click);
			// 
			// mainMenuItemMisc
			// 
			this.mainMenuItemMisc.ItemsImageList = this.imageListFilter;
			this.mainMenuItemMisc.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				   this.menuItemCurrencyRatios,
																				   this.menuItemLogons});
			this.mainMenuItemMisc.Text = "Egyebek";
			// 
			// menuItemCurrencyRatios
			// 
			this.menuItemCurrencyRatios.ImageIndex = 22;
			this.menuItemCurrencyRatios.Shortcut = System.Windows.Forms.Shortcut.F8;
			this.menuItemCurrencyRatios.Text = "Valuta Árfolyamok";
			this.menuItemCurrencyRatios.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCurrencyRatios_Click);
			// 
			// menuItemLogons
			// 
			this.menuItemLogons.ImageIndex = 21;
			this.menuItemLogons.Shortcut = System.Windows.Forms.Shortcut.F10;
			this.menuItemLogons.Text = "Bejelentkezések";
			this.menuItemLogons.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemLogons_Click);
			// 
			// mainMenuItemWindow
			// 
			this.mainMenuItemWindow.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					 this.menuItemWindowManager,
																					 this.separatorMenuItem10,
																					 this.menuItemCascade,
																					 this.menuItemTileHorizontal,
																					 this.menuItemTileVertical,
																					 this.menuItemArrangeIcons,
																					 this.separatorMenuItem9,
																					 this.menuItemClose,
																					 this.menuItemCloseAll,
																					 this.separatorBeforeWindowsList});
			this.mainMenuItemWindow.Text = "&Ablak";
			this.mainMenuItemWindow.OpeningDropDown += new System.EventHandler(this.mainMenuItemWindow_OpeningDropDown);
			// 
			// menuItemCascade
			// 
			this.menuItemCascade.Text = "&Lépcsőzetesen";
			this.menuItemCascade.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCascade_Click);
			// 
			// menuItemTileHorizontal
			// 
			this.menuItemTileHorizontal.Text = "Egymás &Alatt";
			this.menuItemTileHorizontal.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemTileHorizontal_Click);
			// 
			// menuItemTileVertical
			// 
			this.menuItemTileVertical.Text = "Egymás &Mellett";
			this.menuItemTileVertical.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemTileVertical_Click);
			// 
			// menuItemArrangeIcons
			// 
			this.menuItemArrangeIcons.Text = "&Ikonok Rendezése";
			this.menuItemArrangeIcons.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemArrangeIcons_Click);
			// 
			// menuItemClose
			// 
			this.menuItemClose.Text = "&Bezár";
			this.menuItemClose.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemClose_Click);
			// 
			// menuItemCloseAll
			// 
			this.menuItemCloseAll.Text = "&Mindet Bezár";
			this.menuItemCloseAll.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCloseAll_Click);
			// 
			// mainMenuItemHelp
			// 
			this.mainMenuItemHelp.ItemsImageList = this.imageListFilter;
			this.mainMenuItemHelp.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				   this.menuItemAbout,
																				   this.menuItemCalculator,
																				   this.menuItemOpenUserGuide,
																				   this.menuItemOverviewInvoicing,
																				   this.checkMenuItemBubbleHelp});
			this.mainMenuItemHelp.Text = "&Súgó";
			// 
			// menuItemCalculator
			// 
			this.menuItemCalculator.ImageIndex = 24;
			this.menuItemCalculator.Text = "Calculator";
			this.menuItemCalculator.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCalculator_Click);
			// 
			// menuItemOpenUserGuide
			// 
			this.menuItemOpenUserGuide.Text = "Felhasználói dokumentáció";
			this.menuItemOpenUserGuide.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemOpenUserGuide_Click);
			// 
			// menuItemOverviewInvoicing
			// 
			this.menuItemOverviewInvoicing.Text = "Overview of Invoicing";
			this.menuItemOverviewInvoicing.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemOverviewInvoicing_Click);
			// 
			// checkMenuItemBubbleHelp
			// 
			this.checkMenuItemBubbleHelp.Text = "Bubble Help";
			this.checkMenuItemBubbleHelp.ToolTipText = "Turns Bubble Helps on/off ";
			this.checkMenuItemBubbleHelp.CheckedChanged += new System.EventHandler(this.checkMenuItemBubbleHelp_CheckedChanged);
			// 
			// mainMenuMacro
			// 
			this.mainMenuMacro.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				this.menuItemMacroPause,
																				this.menuItemContinue,
																				this.checkMenuItemMacroPauseOnClick,
																				this.menuItemMacroRestart,
																				this.menuItemMacroStop});
			this.mainMenuMacro.Text = "Client Macro";
			// 
			// menuItemMacroPause
			// 
			this.menuItemMacroPause.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
			this.menuItemMacroPause.Text = "Pause";
			// 
			// menuItemContinue
			// 
			this.menuItemContinue.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			this.menuItemContinue.Text = "Continue";
			// 
			// checkMenuItemMacroPauseOnClick
			// 
			this.checkMenuItemMacroPauseOnClick.Checked = true;
			this.checkMenuItemMacroPauseOnClick.Text = "Pause on Click";
			// 
			// menuItemMacroRestart
			// 
			this.menuItemMacroRestart.Text = "Restart";
			// 
			// menuItemMacroStop
			// 
			this.menuItemMacroStop.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
			this.menuItemMacroStop.Text = "Stop";
			// 
			// imageListChartManager
			// 
			this.imageListChartManager.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListChartManager.ImageStream")));
			this.imageListChartManager.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListChartManager.Images.SetKeyName(0, "volume_manager.ico");
			this.imageListChartManager.Images.SetKeyName(1, "Magnifier16");
			this.imageListChartManager.Images.SetKeyName(2, "Series16");
			this.imageListChartManager.Images.SetKeyName(3, "some16");
			this.imageListChartManager.Images.SetKeyName(4, "Password16");
			this.imageListChartManager.Images.SetKeyName(5, "Star16");
			this.imageListChartManager.Images.SetKeyName(6, "BasicFolder16");
			this.imageListChartManager.Images.SetKeyName(7, "bar_chart 16.png");
			// 
			// panelWindowsButtons
			// 
			this.panelWindowsButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panelWindowsButtons.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.panelWindowsButtons.Controls.Add(this.buttonMinimize);
			this.panelWindowsButtons.Controls.Add(this.buttonRestore);
			this.panelWindowsButtons.Controls.Add(this.buttonClose);
			this.panelWindowsButtons.Location = new System.Drawing.Point(890, 2);
			this.panelWindowsButtons.Name = "panelWindowsButtons";
			this.panelWindowsButtons.Size = new System.Drawing.Size(102, 19);
			this.panelWindowsButtons.TabIndex = 26;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.richTextBox1);
			this.panel1.Location = new System.Drawing.Point(520, 350);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(314, 214);
			this.panel1.TabIndex = 28;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// richTextBox1
			// 
			this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBox1.BackColor = System.Drawing.Color.Black;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.richTextBox1.ForeColor = System.Drawing.Color.White;
			this.richTextBox1.Location = new System.Drawing.Point(15, 10);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.richTextBox1.Size = new System.Drawing.Size(284, 194);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "some tect";
			// 
			// panelNetwork
			// 
			this.panelNetwork.Image = global::Calmelix.Core.Properties.Resources.network_status_offline;
			this.panelNetwork.ToolTipText = "Offline";
			// 
			// buttonMinimize
			// 
			this.buttonMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMinimize.FlatAppearance.BorderSize = 0;
			this.buttonMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonMinimize.Image = global::Calmelix.Core.Properties.Resources.BlackMinWButton;
			this.buttonMinimize.Location = new System.Drawing.Point(-3, 0);
			this.buttonMinimize.Name = "buttonMinimize";
			this.buttonMinimize.Size = new System.Drawing.Size(30, 21);
			this.buttonMinimize.TabIndex = 2;
			this.buttonMinimize.UseVisualStyleBackColor = true;
			this.buttonMinimize.Click += new System.EventHandler(this.buttonMinimize_Click);
			// 
			// buttonRestore
			// 
			this.buttonRestore.FlatAppearance.BorderSize = 0;
			this.buttonRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRestore.Image = global::Calmelix.Core.Properties.Resources.BlackResWButton;
			this.buttonRestore.Location = new System.Drawing.Point(27, 0);
			this.buttonRestore.Name = "buttonRestore";
			this.buttonRestore.Size = new System.Drawing.Size(28, 21);
			this.buttonRestore.TabIndex = 1;
			this.buttonRestore.UseVisualStyleBackColor = true;
			// 
			// buttonClose
			// 
			this.buttonClose.FlatAppearance.BorderSize = 0;
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonClose.Image = global::Calmelix.Core.Properties.Resources.BlackExitWButton;
			this.buttonClose.Location = new System.Drawing.Point(53, 0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(50, 21);
			this.buttonClose.TabIndex = 0;
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// menuItemExport2Excel
			// 
			this.menuItemExport2Excel.Enabled = false;
			this.menuItemExport2Excel.Image = ((System.Drawing.Image)(resources.GetObject("menuItemExport2Excel.Image")));
			this.menuItemExport2Excel.Text = "&Exportálás Excelbe";
			this.menuItemExport2Excel.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemExport2Excel_Click);
			// 
			// menuItemPrintPreview
			// 
			this.menuItemPrintPreview.Enabled = false;
			this.menuItemPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("menuItemPrintPreview.Image")));
			this.menuItemPrintPreview.Text = "Nyomtatási &Kép";
			this.menuItemPrintPreview.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemPrintPreview_Click);
			// 
			// menuItemPrint
			// 
			this.menuItemPrint.Enabled = false;
			this.menuItemPrint.Image = ((System.Drawing.Image)(resources.GetObject("menuItemPrint.Image")));
			this.menuItemPrint.Text = "Nyomtatás";
			this.menuItemPrint.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemPrint_Click);
			// 
			// menuItemExit
			// 
			this.menuItemExit.Image = ((System.Drawing.Image)(resources.GetObject("menuItemExit.Image")));
			this.menuItemExit.Text = "Kilépés";
			this.menuItemExit.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemExit_Click);
			// 
			// popupMenuItemCompany
			// 
			this.popupMenuItemCompany.Image = ((System.Drawing.Image)(resources.GetObject("popupMenuItemCompany.Image")));
			this.popupMenuItemCompany.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																					   this.menuItemCompanyCreate,
																					   this.menuItemCompanyDelete,
																					   this.separatorMenuItem13,
																					   this.menuItemCompanyRename});
			this.popupMenuItemCompany.Text = "Cég";
			// 
			// menuItemCompanyCreate
			// 
			this.menuItemCompanyCreate.Image = ((System.Drawing.Image)(resources.GetObject("menuItemCompanyCreate.Image")));
			this.menuItemCompanyCreate.Text = "Létrehozás";
			this.menuItemCompanyCreate.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCompanyCreate_Click);
			// 
			// menuItemCompanyDelete
			// 
			this.menuItemCompanyDelete.Image = ((System.Drawing.Image)(resources.GetObject("menuItemCompanyDelete.Image")));
			this.menuItemCompanyDelete.Text = "Törlés";
			this.menuItemCompanyDelete.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCompanyDelete_Click);
			// 
			// menuItemCompanyRename
			// 
			this.menuItemCompanyRename.Text = "Átnevezés";
			this.menuItemCompanyRename.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCompanyRename_Click);
			// 
			// menuItemProjectManager_NewProject
			// 
			this.menuItemProjectManager_NewProject.Image = ((System.Drawing.Image)(resources.GetObject("menuItemProjectManager_NewProject.Image")));
			this.menuItemProjectManager_NewProject.Text = "Új folder";
			this.menuItemProjectManager_NewProject.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemProjectManager_NewProject_Click);
			// 
			// menuItemProjectManager_NewFilter
			// 
			this.menuItemProjectManager_NewFilter.Image = ((System.Drawing.Image)(resources.GetObject("menuItemProjectManager_NewFilter.Image")));
			this.menuItemProjectManager_NewFilter.Text = "Új folder szűrő";
			this.menuItemProjectManager_NewFilter.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemProjectManager_NewFilter_Click);
			// 
			// menuItemPartnerManager_NewPartner
			// 
			this.menuItemPartnerManager_NewPartner.Image = ((System.Drawing.Image)(resources.GetObject("menuItemPartnerManager_NewPartner.Image")));
			this.menuItemPartnerManager_NewPartner.Text = "Új partner";
			this.menuItemPartnerManager_NewPartner.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemPartnerManager_NewPartner_Click);
			// 
			// menuItemPartnerManager_NewFilter
			// 
			this.menuItemPartnerManager_NewFilter.Image = ((System.Drawing.Image)(resources.GetObject("menuItemPartnerManager_NewFilter.Image")));
			this.menuItemPartnerManager_NewFilter.Text = "Új partner szűrő";
			this.menuItemPartnerManager_NewFilter.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemPartnerManager_NewFilter_Click);
			// 
			// menuItemAccountReport
			// 
			this.menuItemAccountReport.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAccountReport.Image")));
			this.menuItemAccountReport.Text = "Folyószámla Riport";
			// 
			// menuItemServices
			// 
			this.menuItemServices.Image = ((System.Drawing.Image)(resources.GetObject("menuItemServices.Image")));
			this.menuItemServices.Text = "Előjegyzés Napló";
			this.menuItemServices.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemServices_Click);
			// 
			// menuItemRecordNew
			// 
			this.menuItemRecordNew.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordNew.Image")));
			this.menuItemRecordNew.Text = "Új Rekord";
			this.menuItemRecordNew.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemRecordCopy
			// 
			this.menuItemRecordCopy.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordCopy.Image")));
			this.menuItemRecordCopy.Text = "Rekord Másolása";
			this.menuItemRecordCopy.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemRecordDelete
			// 
			this.menuItemRecordDelete.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordDelete.Image")));
			this.menuItemRecordDelete.Text = "Rekord Törlése";
			this.menuItemRecordDelete.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemRecordUndo
			// 
			this.menuItemRecordUndo.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordUndo.Image")));
			this.menuItemRecordUndo.Text = "Módosítások Visszavonása";
			this.menuItemRecordUndo.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemRecordMoveFirst
			// 
			this.menuItemRecordMoveFirst.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordMoveFirst.Image")));
			this.menuItemRecordMoveFirst.Text = "Elso Rekord";
			this.menuItemRecordMoveFirst.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemRecordMovePrev
			// 
			this.menuItemRecordMovePrev.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordMovePrev.Image")));
			this.menuItemRecordMovePrev.Text = "Elozo Rekord";
			this.menuItemRecordMovePrev.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemRecordMoveNext
			// 
			this.menuItemRecordMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordMoveNext.Image")));
			this.menuItemRecordMoveNext.Text = "Következo Rekord";
			this.menuItemRecordMoveNext.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemRecordMoveLast
			// 
			this.menuItemRecordMoveLast.Image = ((System.Drawing.Image)(resources.GetObject("menuItemRecordMoveLast.Image")));
			this.menuItemRecordMoveLast.Text = "Utolsó Rekord";
			this.menuItemRecordMoveLast.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRecord_Click);
			// 
			// menuItemWindowManager
			// 
			this.menuItemWindowManager.Image = ((System.Drawing.Image)(resources.GetObject("menuItemWindowManager.Image")));
			this.menuItemWindowManager.Shortcut = System.Windows.Forms.Shortcut.F11;
			this.menuItemWindowManager.Text = "Ablak &Menedzser";
			this.menuItemWindowManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemWindowManager_Click);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Image = ((System.Drawing.Image)(resources.GetObject("menuItemAbout.Image")));
			this.menuItemAbout.Text = "&Névjegy";
			this.menuItemAbout.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemAbout_Click);
			// 
			// panelCurrentUser
			// 
			this.panelCurrentUser.Image = ((System.Drawing.Image)(resources.GetObject("panelCurrentUser.Image")));
			// 
			// menuItemBillsManager
			// 
			this.menuItemBillsManager.Image = ((System.Drawing.Image)(resources.GetObject("menuItemBillsManager.Image")));
			this.menuItemBillsManager.Text = "Számla Menedzser";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(994, 746);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panelWindowsButtons);
			this.Controls.Add(this.smartMenuBar);
			this.Controls.Add(this.smartStatusBar);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Calmelix Business Management Suite v2.0.2";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.panelWindowsButtons.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion	

		#region FormFabriques: GetAssembly, GetManifestForm, ManifestForm
		/////////////////////////////////////////
		/////////////////////////////////////////
		/////////////////////////////////////////
		public Assembly GetAssembly(String assemblyName)
		{
			// Returns null on any failure; ManifestForm then fails on the null assembly, logs it
			// and returns null.
			try
			{
				return DataLayer.Instance.GetAssembly(assemblyName,null);
			}
			catch (Exception) 
			{
				return null;
			}
		}

		public Form GetManifestedForm(String formType)
		{
			// Compares the full type name and returns the first open child of that type, or null.
			for (int i=0;i<MdiChildren.Length;i++)
				if (MdiChildren[i].GetType().FullName==formType) return MdiChildren[i];
			return null;
		}

		public object ManifestForm(String formType, String assemblyName, bool show)
		{
			// Shortcut with no constructor arguments and a single shared instance.
			return ManifestForm(formType,assemblyName,show,(Object[])null);
		}

		public object ManifestForm(String formType, String assemblyName, bool show, Object[] args)
		{
			// Shortcut that reuses an open instance of the type instead of creating another.
			return ManifestForm(formType,assemblyName,show,false,args);
		}

		public object ManifestForm(String formType, String assemblyName)
		{
			// Always creates a new hidden instance (openMore true, not shown), leaving display to
			// the caller.
			return ManifestForm(formType,assemblyName,false,true,null);
		}

		public object ManifestForm(String formType, String assemblyName, bool show, bool openMore, Object[] args = null)
		{
			// Maps the flag to ShowMode.Show or ShowMode.Hide.
			if (show)
				return ManifestForm(formType,assemblyName,ShowMode.Show,openMore,args);
			else
				return this.ManifestForm(formType,assemblyName,ShowMode.Hide,openMore,args);

		}
		
		public object ManifestForm(String formType, String assemblyName, ShowMode show, bool openMore, Object[] args)
		{
			// A call made while another is running, for example from the new form's constructor or
			// from Show, returns null at once.
			if (!manifesting)
			{
				manifesting=true;
				// Bubble help state is saved and switched off while the form is built; UserControl
				// is switched off only once Instance exists.
				bool bhUserControl=BubbleHelp.UserControl;
				if (Instance!=null) BubbleHelp.UserControl=false;
				bool bhEnabled=BubbleHelp.Enabled;
				BubbleHelp.Enabled=false;
				try
				{
					DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I","MainfestForm: "+formType,assemblyName,String.Empty);
				}
				catch (Exception) {}
				try
				{
					Assembly assembly = GetAssembly(assemblyName);
					Form form = null;
					// Unless openMore is set, an open instance of the same type is reused: it is
					// raised, maximized when it is a TabBase, shown and returned, and args are
					// ignored.
					if (!openMore)
						form = GetManifestedForm(formType);
					if (form != null)
					{
						form.BringToFront();
						if (form is TabBase)
						{
							((TabBase)form).Maximalize();
						}
						
						form.Show();
						manifesting=false;
						BubbleHelp.Enabled=bhEnabled;
						return form;
					}
					// The constructor is picked from args by their runtime types; a type missing
					// from the assembly fails here and ends up in the catch below.
					if (args == null) form = (Form)Activator.CreateInstance(assembly.GetType(formType));
					else form = (Form)Activator.CreateInstance(assembly.GetType(formType), args);
					TabBase tab=null;
					// Forms that are not TabBase fail the cast and leave tab null.
					try {tab=(TabBase)form;}
					catch { tab= null;}
					// A TabBase can refuse to open by setting cancelOpen in its constructor; null
					// is returned and the form is not shown.
					if(tab!=null && tab.cancelOpen ) 
					{
						manifesting=false;
						BubbleHelp.Enabled=bhEnabled;
						return null;
					}
					
					switch (show)
					{
						case ShowMode.Show:
						case ShowMode.BySettings:
							// Show and BySettings make the form an MDI child and show it; every
							// border style except a sizable tool window is maximized.
							form.MdiParent = this;
							form.BringToFront();
							form.Show();
							if (form.FormBorderStyle != FormBorderStyle.SizableToolWindow)
							{
								BubbleHelp.Enabled=bhEnabled;
								try
								{
									((TabBase)form).Maximalize();
									((TabBase)form).OnTabBaseResize();
								}
								catch{form.WindowState = FormWindowState.Maximized;}
							}
							break;
						case ShowMode.Modal:
							// The guard is cleared before ShowDialog so the dialog can itself open
							// further forms; the form returned has already closed.
							manifesting=false;
							BubbleHelp.Enabled=bhEnabled;
							form.ShowDialog();
							break;
						// The form is only constructed; it has no MDI parent and is not visible.
						case ShowMode.Hide:
							break;
					}
					manifesting=false;
					BubbleHelp.Enabled=bhEnabled;
					return form;
				}
				catch (System.Exception exp) {Calmelix.Core.Log.Instance.HandleException(exp);manifesting=false;}
				finally
				{
					// Runs on every path, including the early returns, so bubble help always gets
					// its previous state back.
					BubbleHelp.ClearShowData();
					BubbleHelp.UserControl=bhUserControl;
					BubbleHelp.Enabled=bhEnabled;
				}
				// Reached only after an exception was logged.
				return null;
			}
			else return null;
		}
		/////////////////////////////////////////
		/////////////////////////////////////////
		/////////////////////////////////////////
		#endregion
		#region Form Start Functions
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		private void MainForm_SizeChanged(object sender, System.EventArgs e)
		{
		}
		public object StartProjectManager()
		{
			// The advanced projects module opens the full manager; otherwise a simpler view form
			// of the same assembly opens.
			if (Calmelix.Core.Settings.Instance.moduleProjectsAdvanced)
				return ManifestForm("Calmelix.Modules.Project.ProjectManager","Calmelix.Modules.Project",true);
			else
				return ManifestForm("Calmelix.Modules.Project.ProjectView","Calmelix.Modules.Project",true);
		}

		public object StartDocumentManager()
		{
			return ManifestForm("Calmelix.Modules.Document.DocumentManagerForm","Calmelix.Modules.Document",true);
		}

		public object StartDocumentExplorer()
		{
			return ManifestForm("Calmelix.Modules.Document.DocumentExplorer","Calmelix.Modules.Document",true);
		}

		public object StartPartnerManager()
		{
			return ManifestForm("Calmelix.Modules.Company.PartnerManager","Calmelix.Modules.Company",true);
		}
		public object StartPartnerInsert()
		{
			return ManifestForm("Calmelix.Modules.Company.PartnerInsert","Calmelix.Modules.Company",true);
		}

		public void StartEmployeeManager()
		{
			ManifestForm("Calmelix.Modules.Company.EmployeeManagerForm","Calmelix.Modules.Company",true);
		}
		/// <summary>
		/// True only when c could really be seen or clicked: every TabPage above it is attached and
		/// selected, the control is visible and larger than 3x3 pixels, and its form is active,
		/// focused, capturing, modal or the main form.
		/// </summary>
		public static bool IsControlOnScreen(Control c,bool ignoreInvisible)
		{
			Form f=c.FindForm();
			for(Control p=c;p!=null;p=p.Parent)
				if (p is TabPage)
				{
					if (((TabPage)p).Parent==null) return false;
					// The selected page is matched by Name, not by reference.
					if (((TabControl)((TabPage)p).Parent).SelectedTab.Name!=((TabPage)p).Name) return false;
					if (!((TabPage)p).Visible && !ignoreInvisible) return false;
				}
			// ignoreInvisible skips the visibility tests and the form-activity test, but the size
			// test still applies.
			if (c.Visible || ignoreInvisible)
				if (c.ClientRectangle.Height > 3)
					if (c.ClientRectangle.Width > 3)
						if (ignoreInvisible || f==null || f.Capture || f.Focused || f.Modal || MainForm.ActiveForm==f || Instance.ActiveMdiChild==f || f is MainForm) 
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the screen centre, e.g. a client rectangle spanning 100,200 to 300,260 gives
		/// 200,230; returns Point.Empty when the control is not on screen.
		/// </summary>
		public static Point CenterOf(Control c)
		{
			if (IsControlOnScreen(c,false))
			{
				Rectangle r = c.RectangleToScreen(c.ClientRectangle);
				return new Point((r.Left+r.Right)/2,(r.Top+r.Bottom)/2);
			}
			else return Point.Empty;
		}

		/// <summary>
		/// Checks the item, its control and up to two levels of parent items for visibility; Bounds
		/// are relative to the parent control's client area and are moved into screen coordinates.
		/// </summary>
		public static Point CenterOfSmart(SmartItem c)
		{
			if (c.Visible && c.ParentSmartControl.Visible)
				if (c.ParentItem==null || c.ParentItem.Visible)
					if (c.ParentItem==null || c.ParentItem.ParentItem==null || c.ParentItem.ParentItem.Visible)
			{
				Rectangle r=c.Bounds;
				Rectangle s=c.ParentSmartControl.RectangleToScreen(c.ParentSmartControl.ClientRectangle);
				r.Offset(s.X,s.Y);
				return new Point((r.Left+r.Right)/2,(r.Top+r.Bottom)/2);
			}
			return Point.Empty;
		}
		/// <summary>
		/// Every control from the grid up to the top must pass IsControlOnScreen before the
		/// element's centre is converted to screen coordinates.
		/// </summary>
		public static Point CenterOfGrid(VisualGridElement ve)
		{
			Control c=ve.ParentGrid;
			while (c!=null)
			{
				if (!MainForm.IsControlOnScreen(c,false)) return Point.Empty;
				c=c.Parent;
			}
			// The sum is positive when at least one dimension is positive.
			if (ve.ClientRectangle.Height+ve.ClientRectangle.Width>0)
			{
				return ve.PointToScreen(new Point((ve.ClientRectangle.Left+ve.ClientRectangle.Right)/2,(ve.ClientRectangle.Top+ve.ClientRectangle.Bottom)/2));
			} else return Point.Empty;
		}
		//------------------------------------------------------------------
		//BubbleHelp-Features-----------------------------------------------
		//------------------------------------------------------------------
		public static bool StackFrameIncludes(String MethodName)
		{
			// Matches by method name only, across every frame including its own, so class and
			// overloads are not told apart.
			System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();         
			System.Diagnostics.StackFrame sf = st.GetFrame(1);
			for (int i=0;i<st.FrameCount;i++)
			{
				sf = st.GetFrame(i);
				if (sf.GetMethod().Name==MethodName) return true;
			}    

			return false;
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartChartManager()
		{
			this.ManifestForm("Calmelix.Modules.Query.ChartManager2","Calmelix.Modules.Query",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public object StartTransationManager()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			return ManifestForm("Calmelix.Modules.Bill.JournalManager","Calmelix.Modules.Bill",true);
		}

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public object StartBillManager()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			return ManifestForm("Calmelix.Modules.Bill.BillManager","Calmelix.Modules.Bill",true);
		}
		public object StartSupplierForm()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			return ManifestForm("Calmelix.Modules.Bill.Forms.SupplierForm","Calmelix.Modules.Bill",true);
		}
		public object StartBillInsert(Object[] args)
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			// The args reach the constructor only when no BillInsert2 is already open, because an
			// open one is reused.
			object returnValue = ManifestForm("Calmelix.Modules.Bill.BillInsert2","Calmelix.Modules.Bill",true,false,args);
			return returnValue;
		}
		public object StartBillNewWizard()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			// Modal, so the wizard has already closed when its form object is returned.
			object returnValue = ManifestForm("Calmelix.Modules.Bill.BillWizard","Calmelix.Modules.Bill",ShowMode.Modal,false,null);
			return returnValue;
		}
		public object StartDashboard()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			object returnValue=ManifestForm("Calmelix.Modules.Bill.BillDashboard","Calmelix.Modules.Bill",true);
			return returnValue;
		}

		public object StartBillFilterWizard()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			object returnValue = ManifestForm("Calmelix.Modules.Bill.BillFilterWizard","Calmelix.Modules.Bill",ShowMode.Modal,false,null);
			return returnValue;
		}

		public object StartBillList()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			object returnValue=ManifestForm("Calmelix.Modules.Bill.BillList2","Calmelix.Modules.Bill",true);
			return returnValue;
		}

		public void StartBillExplorer()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			ManifestForm("Calmelix.Modules.Bill.BillExplorer2","Calmelix.Modules.Bill",true);
		}

		public void StartJournalExplorer()
		{
			// Ez azért kell,hogy elindítsa a most még kézzel indítandó DLL-eket
			Assembly assemblyQuery=GetAssembly("Calmelix.Modules.Query");
			Assembly assemblyCompany=GetAssembly("Calmelix.Modules.Company");
			ManifestForm("Calmelix.Modules.Bill.JournalExplorer","Calmelix.Modules.Bill",true);
		}

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public object StartPeriodicalBills()
		{
			// Opened modally; the returned form has already closed.
			object form = ManifestForm("Calmelix.Modules.Bill.BillPeriodical","Calmelix.Modules.Bill",ShowMode.Modal,false,null);
			return form;
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public object StartPeriodicalTransactions()
		{
			object form = ManifestForm("Calmelix.Modules.Bill.JournalPeriodical","Calmelix.Modules.Bill",ShowMode.Modal,false,null);
			return form;
		}


		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartBillMove()
		{
			ManifestForm("Calmelix.Modules.Bill.BillMove","Calmelix.Modules.Bill",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartInternalBillManager()
		{
			ManifestForm("Calmelix.Modules.Bill.InternalBillManager","Calmelix.Modules.Bill",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartInternalBillInsert()
		{
			// Because an open InternalBillManager is reused and args are then ignored, these
			// variants pick their mode only when no manager is open yet.
			ManifestForm("Calmelix.Modules.Bill.InternalBillManager","Calmelix.Modules.Bill",true,new Object[]{-1});
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartInternalTransferManager()
		{
			ManifestForm("Calmelix.Modules.Bill.InternalBillManager","Calmelix.Modules.Bill",true,new Object[]{"#INTERNAL_TRANSFER"});
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartInternalTransferInsert()
		{
			ManifestForm("Calmelix.Modules.Bill.InternalBillManager","Calmelix.Modules.Bill",true,new Object[]{-1,"#INTERNAL_TRANSFER"});
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		// Árucikk áthelyezési menedzser
		//------------------------------------------------------------------
		public void StartInternalItemTranslocationManager()
		{
			ManifestForm("Calmelix.Modules.Bill.TranslocationManager","Calmelix.Modules.Bill",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartInternalItemTranslocationInsert()
		{
			ManifestForm("Calmelix.Modules.Bill.InternalBillManager","Calmelix.Modules.Bill",true,new Object[]{-1,"#INTERNAL_ITEM_TRANSLOCATION"});
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		// Termek menedzser
		//------------------------------------------------------------------
		public void StartItemManager()
		{
			ManifestForm("Calmelix.Modules.Bill.ItemExplorer","Calmelix.Modules.Bill",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartServices()
		{
			ManifestForm("Calmelix.Modules.Services.ServicesForm","Calmelix.Modules.Services",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartVariableManager()
		{
			ManifestForm("Calmelix.Modules.Planning.VariableManager","Calmelix.Modules.Planning",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartCoherencyManager()
		{
			ManifestForm("Calmelix.Modules.Planning.CoherencyManager","Calmelix.Modules.Planning",true);
		}

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartMacroManager()
		{
			ManifestForm("Calmelix.Modules.Planning.MacroManager","Calmelix.Modules.Planning",true);
		}
		//------------------------------------------------------------------

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartReport()
		{
			ManifestForm("Calmelix.Modules.Query.ReportManager","Calmelix.Modules.Query",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartNewPayment()
		{
			ManifestForm("Calmelix.Modules.Bill.BulkPaymentInsert","Calmelix.Modules.Bill",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartPaymentList()
		{
			ManifestForm("Calmelix.Modules.Bill.BulkPaymentList","Calmelix.Modules.Bill",true);
		}


		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartDailyLiquid()
		{
			ManifestForm("Calmelix.Modules.Query.DailyLiquid","Calmelix.Modules.Query",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartAccountReport()
		{
			ManifestForm("Calmelix.Modules.Query.AccountReport","Calmelix.Modules.Query",true);
		}

		public void StartCurrencyRatios()
		{
			ManifestForm("Calmelix.Modules.Query.CurrencyRatios","Calmelix.Modules.Query",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartLogons()
		{
			ManifestForm("Calmelix.Modules.Query.Logons","Calmelix.Modules.Query",true);
		}
		/// <summary>
		/// Builds the CSV importer window prefilled with the user, host and port, its database
		/// group disabled, and shows it non-modally, owned by the main form; any failure tells the
		/// user to start the importer by hand.
		/// </summary>
		public void StartCEI()
		{
			try
			{
				ui = new CEI_UI();
				ui.ImportStart += new EventHandler(StartCEI_Import);
				ui.groupboxDatabase.Enabled = false;
				ui.textboxUser.Text = DataLayer.Instance.UserId;
				ui.textBoxServerIP.Text = DataLayer.Instance.Host;
				ui.textBoxServerPort.Text = DataLayer.Instance.Port;

				ArrayList impControllers = new ArrayList();
				// Lists the documents whose DOC_ATTR_1 is "Import Controller" into a table built
				// from the DOCUMENTS client view schema.
				DocumentFilter docFilter = (DocumentFilter)Filter.New("DOCUMENT_FILTER",false);
				impControllers.Add("Import Controller");
				docFilter.SetListCondition("DOC_ATTR_1", impControllers, impControllers,"N");
				DataTable dt = ClientViews.Instance.ClientViewCollection[@"DOCUMENTS","CORE"].GenerateDataTableSchema("import controllers");
				DataLayer.Instance.GetFilterResult(docFilter.FilterType, docFilter.ToString(), dt);
				ui.comboboxXmlPath.DataSource = dt;
				ui.comboboxXmlPath.ValueMember = "DOCUMENT_ID";
				ui.comboboxXmlPath.DisplayMember = "DOCUMENT_NAME"; 
				// Nothing is preselected, so the import uses whatever path is typed into the box
				// unless a listed document is picked.
				ui.comboboxXmlPath.SelectedIndex = -1;

				CenterFormToMainForm(ui);
				ui.Show(this);

			}
			catch
			{
				Log.Instance.NotifyUser("Please start Calmelix CSV Importer (CEI.exe) from the Calmelix folder manually.");
			}
		}

		/// <summary>
		/// Runs the import synchronously on the UI thread; the worker's output lines go straight to
		/// the window through ui.WriteLine.
		/// </summary>
		private void StartCEI_Import(object sender, EventArgs e)
		{
			if (ui.comboboxXmlPath.SelectedIndex != -1)
			{
				object controllerDocId = ui.comboboxXmlPath.SelectedValue;
				String controllerDocName = ui.comboboxXmlPath.Text;
				// A picked controller document is first saved to disk, and the combo box then
				// shows the saved file name, which becomes the Xml path below.
				String docName=DocWatchDog.Instance.SaveDocument(controllerDocId,controllerDocName);
				// Selection is cleared before Text is set, so the box keeps the saved name instead
				// of the list item's display text.
				ui.comboboxXmlPath.SelectedValue = System.DBNull.Value;
				ui.comboboxXmlPath.SelectedIndex = -1;
				ui.comboboxXmlPath.Text = docName;
			}
			ui.textboxOutput.Text = string.Empty;
			ui.Cursor = Cursors.WaitCursor;

			// Object Layer
			CEI_Worker MyCEI = new CEI_Worker();

			// Event Subscription
			MyCEI.CEIOutput += new CEI_Worker.CEIOutputHandler(ui.WriteLine);

			MyCEI.Xml = ui.comboboxXmlPath.Text;
			MyCEI.Xls = ui.textboxXlsPath.Text;
			MyCEI.Sql = ui.textboxSqlPath.Text;

			// Only the first character of each box is used; an empty delimiter or qualifier box
			// throws here.
			MyCEI.Delimiter = ui.textBoxDelimiter.Text[0];
			MyCEI.TextQualifier = ui.textBoxTextQualifier.Text[0];
			MyCEI.HasColumnHeadings = ui.checkBoxHasColumnHeadings.Checked;

			MyCEI.Import();

			ui.Cursor = Cursors.Arrow;
		}

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void StartAccountManager()
		{
			ManifestForm("Calmelix.Modules.Salary.AccountManager","Calmelix.Modules.Salary",true);
		}

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowWindowManager()
		{
			ManifestForm("Calmelix.Core.Forms.WindowManagerForm","Calmelix.Core",true);
		}

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowSettings()
		{
			// Settings open only when no other child window exists; otherwise the first such
			// window is shown, raised and moved into view, and the user is told to close it.
			foreach (Form form in MdiChildren)
				if (form.GetType()!=typeof(Calmelix.Core.Forms.MainMenuForm)
					&& form.GetType()!=typeof(SettingsForm)
					&& form.GetType()!=typeof(MainMenuSliderForm))
			{
				if (!form.Visible) form.Visible=true;
				form.BringToFront();
				// A window whose top-left corner lies outside the client area is moved to 0,0 so
				// the user can see it.
				if (!ClientRectangle.Contains(form.Location)) form.Location=new Point(0,0);
				Log.Instance.NotifyUser("Csukjon be minden űrlapot a Beállítások megnyitása előtt!");
				return;
			}
			ManifestForm("Calmelix.Core.SettingsForm","Calmelix.Core",ShowMode.Modal,false,null);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowSettingsItems()
		{
			// Opens the settings dialog on a given page; once it has closed, the matching data in
			// the pool is reloaded.
			SettingsForm settingsForm = (SettingsForm)ManifestForm("Calmelix.Core.SettingsForm","Calmelix.Core",ShowMode.Modal,false,new Object[]{"Item"});
			DataPool.Instance.RequeryItems();
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowSettingsInvoiceStatus()
		{
			SettingsForm settingsForm = (SettingsForm)ManifestForm("Calmelix.Core.SettingsForm","Calmelix.Core",ShowMode.Modal,false,new Object[]{"BillStatus"});
			DataPool.Instance.RequeryBillStatii();
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowSettingsProjectStatus()
		{
			SettingsForm settingsForm = (SettingsForm)ManifestForm("Calmelix.Core.SettingsForm","Calmelix.Core",ShowMode.Modal,false,new Object[]{"ProjectStatus"});
			DataPool.Instance.RequeryProjectStatii();
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowSettingsBankAccounts()
		{
			SettingsForm settingsForm = (SettingsForm)ManifestForm("Calmelix.Core.SettingsForm","Calmelix.Core",ShowMode.Modal,false,new Object[]{"BankAccount"});
			// Projects are reloaded too after the bank account page closes.
			DataPool.Instance.RequeryBankAccounts();
			DataPool.Instance.RequeryProjects();
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowSecuritySettings()
		{
			ManifestForm("Calmelix.Core.Forms.SecuritySettings","Calmelix.Core",true);
		}
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public void ShowAboutBox()
		{
			AboutForm aboutForm = new AboutForm();
			aboutForm.ShowDialog();
		}

		private void menuItemMainMenu_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Minimizes every visible child 35 pixels or taller except the menu form itself.
			foreach (Form f in MdiChildren)
			{
				if (f.Visible && f.Height>=35 && !(f is MainMenuForm)) f.WindowState=FormWindowState.Minimized;
			}
		}

		private void menuItemExit_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Closes only after a Yes answer.
			if (Exit()) Close();
		}

		/// <summary>
		/// Creates a company from the dialog's name, makes its new id the current company and
		/// reloads the company list between BeginJob and EndJob.
		/// </summary>
		private void menuItemCompanyCreate_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			mainMenuItemFile.CloseDropDown();
			CompanyForm form = new CompanyForm();
			form.Text=Instance.Log.GetClientMessage("Új Cég Létrehozása");
			if(form.ShowDialog() == DialogResult.OK)
			{
				try
				{
					Log.Instance.BeginJob("Core-001281805");
					Settings.Instance.CurrentCompanyId=Convert.ToInt32(DataLayer.Instance.InsertCompany(form.CompanyName));
					DataPool.Instance.RequeryCompanies();
				}
				catch (System.Exception exp){this.Log.HandleException(exp);}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}

		private void menuItemCompanyDelete_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				mainMenuItemFile.CloseDropDown();
				DataPool.Instance.RequeryCompanies();
				DataTable dtCompanies=DataPool.Instance.Companies.Tables["COMPANIES"];
				// Looks up the current company's name for the confirmation; a current id with no
				// row throws here and the exception is logged.
				String CompanyName=dtCompanies.Select("COMPANY_ID = "+Settings.Instance.CurrentCompanyId)[0]["COMPANY_NAME"].ToString();
				if (Log.NotifyUser(Log.Instance.GetClientMessage("Core-001282322")+"\r\n"+CompanyName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Log.Instance.BeginJob("Core-001282498");
					DataLayer.Instance.DeleteCompany(Settings.Instance.CurrentCompanyId);
					DataPool.Instance.RequeryCompanies();
					dtCompanies=DataPool.Instance.Companies.Tables["COMPANIES"];
					// After deletion the current company becomes the first remaining row, or -1
					// when none is left.
					if (dtCompanies.Rows.Count==0) 
					{
						Settings.Instance.CurrentCompanyId=-1;
					} 
					else
					{
						Settings.Instance.CurrentCompanyId=Convert.ToInt32(dtCompanies.Rows[0]["COMPANY_ID"]);
					}
				}
			}
			catch (System.Exception exp){this.Log.HandleException(exp);}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		/// <summary>
		/// Renames the current company from the dialog and reloads the company list.
		/// </summary>
		private void menuItemCompanyRename_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			mainMenuItemFile.CloseDropDown();
			CompanyForm form = new CompanyForm();
			form.Text=Instance.Log.GetClientMessage("Rename Company");
			if(form.ShowDialog() == DialogResult.OK)
			{
				try
				{
					Log.Instance.BeginJob("Core-001283496");
					DataLayer.Instance.RenameCompany(Settings.Instance.CurrentCompanyId,form.CompanyName);
					DataPool.Instance.RequeryCompanies();
				}
				catch (System.Exception exp){this.Log.HandleException(exp);}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}

		private void menuItemProjectManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartProjectManager();
		}

		private void menuItemBillManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartBillManager();
		}
		private void menuItemBillMove_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartBillMove();
		}
		private void menuItemInternalBillManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartInternalBillManager();
		}
		private void menuItemServices_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartServices();
		}

		private void menuItemAccountManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartAccountManager();
		}

		private void menuItemVariableManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartVariableManager();
		}

		private void menuItemCoherencyManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartCoherencyManager();
		}

		private void menuItemMacroManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartMacroManager();
		}

		private void menuItemPartnerManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartPartnerManager();
		}

		private void menuItemEmployeeManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartEmployeeManager();
		}

		private void menuItemReport_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartReport();
		}

		private void menuItemChart_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartChartManager();
		}

		private void menuItemCurrencyRatios_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartCurrencyRatios();
		}

		private void menuItemDailyLiquid_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartDailyLiquid();
		}

		private void menuItemAccountReport_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartAccountReport();
		}

		private void menuItemLogons_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartLogons();
		}

		/// <summary>
		/// Forwards the chosen record command to the active child when it is a TabBase; for other
		/// children it does nothing.
		/// </summary>
		private void menuItemRecord_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				mainMenuItemRecord.CloseDropDown();
				if (ActiveMdiChild!=null && ActiveMdiChild is TabBase)
				{
					TabBase form=(TabBase)ActiveMdiChild;
					if (menuItemRecordNew==e.Item)			form.NewEvent(this,new EventArgs());
					else if (menuItemRecordCopy==e.Item)	form.CopyEvent(this,new EventArgs());
					else if (menuItemRecordDelete==e.Item)	form.DeleteEvent(this,new EventArgs());
					else if (menuItemRecordUndo==e.Item)	form.UndoEvent(this,new EventArgs());
					else if (menuItemRecordMoveFirst==e.Item)	form.MoveFirstEvent(this,new EventArgs());
					else if (menuItemRecordMovePrev==e.Item)	form.MovePrevEvent(this,new EventArgs());
					else if (menuItemRecordMoveNext==e.Item)	form.MoveNextEvent(this,new EventArgs());
					else if (menuItemRecordMoveLast==e.Item)	form.MoveLastEvent(this,new EventArgs());
				}
			}
			catch (System.Exception exp){Log.Instance.HandleException(exp);}
		}

		private void menuItemCascade_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Arranges the open MDI children; the remaining arrange handlers differ only in the
			// layout used.
			LayoutMdi(MdiLayout.Cascade);
		}

		private void menuItemTileHorizontal_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void menuItemTileVertical_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			LayoutMdi(MdiLayout.TileVertical);
		}

		private void menuItemArrangeIcons_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			LayoutMdi(MdiLayout.ArrangeIcons);
		}

		private void menuItemClose_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Closes only the active child; the child may still cancel.
			if (ActiveMdiChild!=null) ActiveMdiChild.Close();
		}

		private void menuItemCloseAll_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// MdiChildren returns an array copy, so closing children inside the loop does not
			// disturb it; the menu form and slider are kept.
			foreach (Form child in MdiChildren)
				if (child.GetType()!=typeof(Calmelix.Core.Forms.MainMenuForm) && child.GetType()!=typeof(MainMenuSliderForm)) 
					child.Close();
		}

		private void menuItemWindowManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ShowWindowManager();
		}

		private void menuItemAbout_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ShowAboutBox();
		}

		private void menuItemCalculator_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				// A failure to start the calculator is ignored.
				System.Diagnostics.Process.Start( "calc.exe" );
			}
			catch{}
		}
		
		/// <summary>
		/// Opens the employee dialog in password mode for the logged-in user and stores the new
		/// password only after OK.
		/// </summary>
		public void ChangePassword()
		{
			HireEmployeeForm form=new HireEmployeeForm();
			form.Mode=HireEmployeeForm.Modes.ChangePassword;
			form.EmployeeName=Settings.Instance.UserId;
			try
			{
				if (form.ShowDialog()==DialogResult.OK)
				{
					Log.Instance.BeginJob("Core-001289845");
					DataLayer.ChangeOwnPassword(form.UserName,form.Password);
					Log.NotifyUser("Core-001289932",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
			catch (System.Exception exp) {Log.Instance.HandleException(exp);}
			finally
			{
				Log.Instance.EndJob();
			}
		}
		private void menuItemChangePassword_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ChangePassword();
		}

		private void menuItemSettings_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ShowSettings();
		}

		private void menuItemSecuritySettings_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ShowSecuritySettings();
		}

		public static void ExportDataTable2Excel(System.Data.DataTable dataTable)
		{

		}
		
		
		/// <summary>
		/// Opens a document with the desktop's viewer. Mono doesn't hand a document that is not a
		/// program to the viewer (Process.Start fails with 'Access denied'), so there xdg-open is
		/// started with it (its path with '/' separators, which only the program's own file access maps).
		/// </summary>
		public static void OpenDocument(string file)
		{
			try
			{
				System.Diagnostics.Process.Start(file);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// On Windows the exception is passed on, so callers such as StartUsersGuidepdf
				// report it.
				if (Environment.OSVersion.Platform != PlatformID.Unix)
					throw;
				// The path is quoted so names with spaces reach the viewer as one argument.
				System.Diagnostics.ProcessStartInfo open = new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + file.Replace('\\', '/') + "\"");
				open.UseShellExecute = false;
				System.Diagnostics.Process.Start(open);
			}
		}

		public void StartUsersGuidepdf()
		{
			// Built with backslashes; on Unix OpenDocument's fallback turns them into slashes.
			String users_guide = System.Windows.Forms.Application.StartupPath+@"\help\Calmelix User's Guide.pdf";
			try
			{
				OpenDocument( users_guide);
			}
			catch (Exception exp)
			{
				// The message keys are joined with the exception text and the guide's path.
				Log.Instance.NotifyUser("Core-001290808"+exp.Message+"Core-001290881"+users_guide,MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void menuItemOpenUserGuide_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartUsersGuidepdf();
		}

		private void menuItemPrint_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if (ActiveMdiChild!=null && ActiveMdiChild is TabBase) ((TabBase)ActiveMdiChild).PrintEvent(this,new System.EventArgs());
		}
		private void menuItemPrintPreview_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if (ActiveMdiChild!=null && ActiveMdiChild is TabBase) ((TabBase)ActiveMdiChild).PrintPreviewEvent(this,new System.EventArgs());
		}
		private void menuItemExport2Excel_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if (ActiveMdiChild!=null && ActiveMdiChild is TabBase) ((TabBase)ActiveMdiChild).ExcelEvent(this,new EventArgs());
		}

		private void menuItemPartnerManager_NewPartner_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartPartnerInsert();
		}
		private void menuItemPartnerManager_NewFilter_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Opens or reuses the partner manager, switches to its filter tab and starts a new
			// entry there.
			TabBase tabbase=(TabBase)StartPartnerManager();
			tabbase.SelectTab("filter");
			tabbase.NewEvent(this,new EventArgs());
		}
		private void menuItemProjectManager_NewProject_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Before starting a new project, the view tab is selected and requery-on-tab-change is
			// on, with the last requery time set to now.
			TabBase tabbase=(TabBase)StartProjectManager();
			tabbase.SelectTab("view");
			tabbase.RequeryOnSelectedIndexChanged=true;
			tabbase.DataSet_LastRequeried=DateTime.Now;
			tabbase.NewEvent(this,new EventArgs());

		}
		private void menuItemProjectManager_NewFilter_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			TabBase tabbase=(TabBase)StartProjectManager();
			tabbase.SelectTab("filter");
			tabbase.NewEvent(this,new EventArgs());
		}

		private void menuItemDocumentExplorer_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartDocumentExplorer();
		}

		private void menuItemDocumentManager_Click(object sender,Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartDocumentManager();
		}

		private void menuItemBillManager_New_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartBillNewWizard();
		}
		private void menuItemBillManager_NewFilter_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartBillFilterWizard();
			
		}
		private void menuItemNewBill_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartBillInsert(null);
		}
		private void menuItemBillExplorer_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartBillExplorer();
		}
		private void menuItemBillList_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartBillList();
		}
		
		private void menuItemPeriodicalBills_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartPeriodicalBills();
		}

		private void menuItemTransactionManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartTransationManager();
		}

		private void menuItemOverviewInvoicing_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ShowSplashScreen(true);
		}
		
		/// <summary>
		/// GetThumbnailImage requires an abort callback; this one always returns true.
		/// </summary>
		private static bool NeverUsed()
		{
			return true;
		}
		/// <summary>
		/// Returns a new image of exactly x by y pixels without keeping the aspect ratio: 200x100
		/// to 50x50 squashes it.
		/// </summary>
		public static Image ImageResize(Image i, int x, int y)
		{
			Image.GetThumbnailImageAbort myCallBack = new Image.GetThumbnailImageAbort(NeverUsed);
			return i.GetThumbnailImage(x,y,myCallBack,IntPtr.Zero);
		}

		/// <summary>
		/// Items tagged with a form are removed from the end backwards so removals do not shift the
		/// indexes still to visit; then one item per child except the menu form is added.
		/// </summary>
		private void mainMenuItemWindow_OpeningDropDown(object sender, System.EventArgs e)
		{
			Int32 i;
			for (i=mainMenuItemWindow.Items.Count-1;i>=0;i--)
				if (mainMenuItemWindow.Items[i].Tag!=null)
					mainMenuItemWindow.Items.RemoveAt(i);
			foreach(Form childForm in Instance.MdiChildren)
			{
				if (childForm.GetType()!=typeof(MainMenuForm))
				{
					Xceed.SmartUI.Controls.MenuBar.MenuItem childMenuItem=new Xceed.SmartUI.Controls.MenuBar.MenuItem(childForm.Text);
					childMenuItem.Tag=childForm;
					childMenuItem.Click+=new Xceed.SmartUI.SmartItemClickEventHandler(this.x_Click);
					mainMenuItemWindow.Items.Add(childMenuItem);
				}
			}
		}

		private void x_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Activates by Name, so two children sharing a Name both lead to the first one.
			Instance.ActivateForm(((Form)e.Item.Tag).Name);
		}

		private void menuItemImportCSV_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			instance.StartCEI();
		}

		//--------------------------------------------------------------
		//--------------------------------------------------------------
		//--------------------------------------------------------------
		
		public void MacroContinue()
		{
			// Only during playback: bumps the continue counter, clears both pause flags and shows
			// progress, e.g. "Continue... 3,    12/40".
			if (DataLayer.Instance.ClientRecordingID>0)
			{
				DataLayer.Instance.playBackContinue++;
				DataLayer.Instance.playBackPause=false;
				DataLayer.Instance.playBackPauseUser=false;
				StatusText="Continue... "+DataLayer.Instance.playBackContinue.ToString()+",    "+DataLayer.Instance.playBackEventCurrent.ToString()+"/"+DataLayer.Instance.playBackEventsCount.ToString();
			}
		}
		/// <summary>
		/// Restarts playback from the beginning and pauses at once so the user can step from there.
		/// </summary>
		public void MacroRestart()
		{
			if (DataLayer.Instance.ClientRecordingID>0)
			{
				DataLayer.Instance.ShutdownPlayBackMacro();
				DataLayer.Instance.StartPlayBackMacro();
				MacroPause();
				StatusText="Restarted, Paused... ";
			}
		}
		/// <summary>
		/// The first press pauses. Once both pause flags are set and playback is sleeping, each
		/// press steps back 5 events: position 12 becomes 7, while 5 or less stays put.
		/// </summary>
		public void MacroPauseRewind()
		{
			if (DataLayer.Instance.ClientRecordingID>0)
			{
				if (DataLayer.Instance.playBackPause==false || DataLayer.Instance.playBackPauseUser==false)
				{
					MacroPause();
					return;
				}
				if (DataLayer.Instance.playBackIsSleeping)
				{
					if (DataLayer.Instance.playBackEventPosition>5)
						DataLayer.Instance.playBackEventPosition=DataLayer.Instance.playBackEventPosition-5;
					StatusText="Rewind... "+DataLayer.Instance.playBackEventPosition.ToString()+"/"+DataLayer.Instance.playBackEventsCount.ToString();
				}
			}
		}
		public void MacroPause()
		{
			if (DataLayer.Instance.ClientRecordingID>0)
			{
				// Both flags are set, because MacroPauseRewind rewinds only when both are true.
				DataLayer.Instance.playBackPause=true;
				DataLayer.Instance.playBackPauseUser=true;
				StatusText="Paused... ";
			}
		}

		private void checkMenuItemBubbleHelp_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stores the check state as "Y" or "N" and reloads employee settings so the change
			// takes effect.
			DataLayer.Instance.SetEmployeeSetting("SHOW_INFOBOXES",checkMenuItemBubbleHelp.Checked?"Y":"N");
			DataPool.Instance.RequeryEmployeeSettings();
		}

		private void MainForm_Activated(object sender, System.EventArgs e)
		{
		}


		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Goes through the normal Closing handler, so the exit question is asked.
			Instance.Close();
		}

		private void buttonMinimize_Click(object sender, System.EventArgs e)
		{
			WindowState=FormWindowState.Minimized;
		}

		/// <summary>
		/// KeyPreview lets the form see these keys before any child; Ctrl+Shift+Alt with Down
		/// continues, with Home restarts and with Up pauses or rewinds the macro.
		/// </summary>
		private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (Instance!=null)
			{
				if (e.KeyData.ToString()=="Down, Shift, Control, Alt")
				{
					e.SuppressKeyPress=true;
					Instance.MacroContinue();
				}
				if (e.KeyData.ToString()=="Home, Shift, Control, Alt")
				{
					e.SuppressKeyPress=true;
					Instance.MacroRestart();
				}
				if (e.KeyData.ToString()=="Up, Shift, Control, Alt")
				{
					e.SuppressKeyPress=true;
					Instance.MacroPauseRewind();
				}
				// During playback the form repaints after every key.
				if (DataLayer.Instance.ClientRecordingID > 0)
					Instance.Refresh();
			}
		}

		private void MainForm_Shown(object sender, System.EventArgs e)
		{
			// mainMenuForm was created in the constructor before the form was shown.
			mainMenuForm.shortCutSliderForm.ShowBubbleHelpBubble();
			ShowSplashScreen(false);
		}

		/// <summary>
		/// Stores the tip and repaints at once so panel1_Paint lays out the bubble; an empty text
		/// or point hides it.
		/// </summary>
		public void ShowMainMenuTip(Point target,String text)
		{
			tipTarget=target;
			tipText=text;
			if (tipText==string.Empty || tipTarget.IsEmpty) 
			{
				panel1.Visible=false;
				return;
			}
			panel1.Visible=true;
			panel1.Refresh();
		}

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (tipText==string.Empty || tipTarget.IsEmpty) 
			{
				panel1.Visible=false;
				return;
			}
			// Text starting with '{' is loaded as RTF; otherwise literal backslash-r-backslash-n
			// sequences in the text become real line breaks.
			if (tipText[0]!='{')
			{
				richTextBox1.Rtf=string.Empty; 
				richTextBox1.Text=tipText.Replace(@"\r\n","\r\n");
			} else  
				richTextBox1.Rtf=tipText; 
			richTextBox1.ReadOnly=true;
			if (richTextBox1.SelectionLength!=0) richTextBox1.SelectionLength=0;
			// top is the arrow's distance from the panel's top edge; it is adjusted below to keep
			// the bubble inside the main form.
			Int32 top=40;
			SizeF sizef=SizeF.Empty;
			// The measured text gets extra padding lines, and the width is capped at 400 pixels or
			// the room beside the target less 40.
			if (tipSide==TipSide.Right) sizef=e.Graphics.MeasureString(richTextBox1.Text + "0123456789ExpText.Substring(1,30)\r\n\r\n\r\n", richTextBox1.Font,Math.Min(400,Instance.Size.Width-tipTarget.X-40));
			 else sizef=e.Graphics.MeasureString(richTextBox1.Text + "0123456789ExpText.Substring(1,30)\r\n\r\n\r\n", richTextBox1.Font, Math.Min(400,tipTarget.X-40));
			Size sizes=richTextBox1.GetPreferredSize(sizef.ToSize());
			// Pushes the bubble up when it would run off the bottom: target Y 700, height 100,
			// form 746 gives 780 > 746, so top becomes 40 + 44 = 84 and the panel starts at 616.
			if (tipTarget.Y-top+sizes.Height+20>Instance.Size.Height)
				top+=tipTarget.Y-top+sizes.Height+20-Instance.Size.Height+10;
			// Pulls the bubble down to the form's top: target Y 20 makes top 20, so the panel
			// starts at 0 and the arrow stays at Y 20.
			if (tipTarget.Y-top<0)
				top+=tipTarget.Y-top;
			// Adds 30 pixels of width and 20 of height around the text for the arrow and margins.
			panel1.Size=new Size(sizes.Width+30,sizes.Height+20);
			Point[] arrpoints;
			Point[] arrpoints2;
			if (tipSide==TipSide.Right)
			{
				// On the right side the panel starts at the target and the arrow tip is its left
				// edge, 10 pixels deep.
				panel1.Location=new Point(tipTarget.X,tipTarget.Y-top);
				arrpoints=new Point[]{new Point(0,top),
										 new Point(10,top-10),
										 new Point(10,0),
										 new Point(sizes.Width+30,0),
										 new Point(sizes.Width+30,sizes.Height+20),
										 new Point(10,sizes.Height+20),
										 new Point(10,top+10)};
				arrpoints2=new Point[]{new Point(1,top),
										  new Point(11,top-10),
										  new Point(11,1),
										  new Point(sizes.Width+28,1),
										  new Point(sizes.Width+28,sizes.Height+18),
										  new Point(11,sizes.Height+18),
										  new Point(11,top+10)};
			} else
			{
				// On the left side the panel ends at the target and the arrow tip is its right
				// edge.
				panel1.Location=new Point(tipTarget.X-panel1.Width,tipTarget.Y-top);
				arrpoints=new Point[]{new Point(panel1.Width,top),
										 new Point(panel1.Width-10,top-10),
										 new Point(panel1.Width-10,0),
										 new Point(0,0),
										 new Point(0,sizes.Height+20),
										 new Point(panel1.Width-10,sizes.Height+20),
										 new Point(panel1.Width-10,top+10)};
				arrpoints2=new Point[]{new Point(panel1.Width-1,top),
										  new Point(panel1.Width-11,top-10),
										  new Point(panel1.Width-11,1),
										  new Point(2,1),
										  new Point(2,sizes.Height+18),
										  new Point(panel1.Width-11,sizes.Height+18),
										  new Point(panel1.Width-11,top+10)};
			}
			System.Drawing.Drawing2D.GraphicsPath graphicsPath1=new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath1.AddPolygon(arrpoints);
			// The same region fills the black background and, set below, clips the panel to the
			// bubble's shape; the red outline is drawn slightly inside it.
			System.Drawing.Region reg=new Region(graphicsPath1);
			e.Graphics.FillRegion(new SolidBrush(Color.Black), reg);
			e.Graphics.DrawPolygon(new Pen(new SolidBrush(Color.Red),2.0f), arrpoints2);
			// Recolours all text white, since RTF content may bring its own colours.
			richTextBox1.SelectAll();
			richTextBox1.SelectionColor=Color.White;
            richTextBox1.BackColor=Color.Black;
			panel1.Region=reg;
		}

		/// <summary>
		/// Acts only on the UI thread; calls from other threads are ignored without marshalling.
		/// Unknown states change nothing, and errors are swallowed.
		/// </summary>
		public void SetNetworkState(String state)
		{
			try
			{
				if (!this.InvokeRequired)
				{
					switch (state)
					{
						case "Wait":
						{
							// Once the tooltip says ERROR, the Wait and busy states leave it; only
							// ReconnOK clears it.
							if (panelNetwork.ToolTipText!="Network: ERROR")
							{
								panelNetwork.Image=global::Calmelix.Core.Properties.Resources.network_status_ok;
								panelNetwork.ToolTipText="Network: OK";
							}
							break;
						}
						case "ReconnOK":
						{
							panelNetwork.Image=global::Calmelix.Core.Properties.Resources.network_status_ok;
							panelNetwork.ToolTipText="Network: OK";
							break;
						}
						case "Filter":
						case "NonQ":
						case "PLSQL":
						case "Read":
						case "Scal":
						{
							if (panelNetwork.ToolTipText!="Network: ERROR")
							{
								panelNetwork.Image=global::Calmelix.Core.Properties.Resources.network_status_busy;
								panelNetwork.ToolTipText="Network: BUSY";
							}
							break;
						}
						case "ReconnERROR":
						case "Reconn":
						{
							panelNetwork.Image=global::Calmelix.Core.Properties.Resources.network_status_error;
							panelNetwork.ToolTipText="Network: ERROR";
							break;
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		#endregion

	}

}
