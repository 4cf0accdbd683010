/*
 * Builds the borderless main menu window: three task panes of groups and items, a Tools button
 * that slides out a shortcut form, and a logo label. Clicking an item forwards to a Start or Show
 * method on the shared MainForm.Instance, which opens the chosen screen. Hovering an item shows a
 * rich-text tip. The static MenuItemInfo loads that tip from resources named after the item and
 * the employee's LANG setting, and GetTipTargetPoint places it beside the item. CustomizeMainMenu
 * hides or shows groups and items according to the module flags in Settings.Instance; it runs in
 * the constructor and again on Load. Closing the form clears MainForm.Instance.MainMenuForm.
 */
namespace Calmelix.Core.Forms
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Resources;

  /// <summary>
  /// Summary description for MainMenuForm.
  /// </summary>
  public class MainMenuForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Left-hand pane. InitializeComponent fills it with the Invoice, Accounting and Inventory
    /// groups.
    /// </summary>
    private Xceed.SmartUI.Controls.OfficeTaskPane.SmartOfficeTaskPane smartOfficeTaskPane1;
    /// <summary>
    /// Hidden when created. Its click opens ShowWindowManager.
    /// </summary>
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskWindowManager;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupSettings;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskSettings;
    /// <summary>
    /// Its visibility follows Settings.Instance.moduleEmployee, set in CustomizeMainMenu.
    /// </summary>
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskSecuritySettings;
    /// <summary>
    /// Right-hand pane, anchored top-right. It holds the Document, Settings and Misc groups.
    /// </summary>
    private Xceed.SmartUI.Controls.OfficeTaskPane.SmartOfficeTaskPane smartOfficeTaskPane3;
    /// <summary>
    /// Middle pane. It holds the Company, Salary, Analysis, Query and Services groups.
    /// </summary>
    private Xceed.SmartUI.Controls.OfficeTaskPane.SmartOfficeTaskPane smartOfficeTaskPane2;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskChart;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskDailyLiquid;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskAccountReport;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskLogons;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskReportList;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskCurrencyRatios;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupDocument;
    /// <summary>
    /// Its caption switches between "Folder Manager" and "Folders" depending on
    /// moduleProjectsAdvanced. The switch is made in CustomizeMainMenu.
    /// </summary>
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskProjectManager;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupPlanning;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupCompany;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskEmployeeManager;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskCoherencyManager;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskMacroManager;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskVariableManager;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupServices;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskServices;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskItemManager;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Top invoice node with eight child nodes. Clicking it calls StartBillInsert with null
    /// arguments, and hovering it shows the "NewBill" tip.
    /// </summary>
    private Xceed.SmartUI.Controls.TreeView.Node nodeBillMain;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill4;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill1;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill5;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill6;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill7;
    private Xceed.SmartUI.Controls.TreeView.Node nodeTransactionMain;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBillPeriodical;
    private Xceed.SmartUI.Controls.TreeView.Node nodeTransaction1;
    private Xceed.SmartUI.Controls.TreeView.Node nodePartnerMain;
    /// <summary>
    /// Shows the caption "Document Explorer". Its click runs nodeDocumentExplorer_Click, which
    /// calls StartDocumentExplorer.
    /// </summary>
    private Xceed.SmartUI.Controls.TreeView.Node nodeDocumentManager;
    /// <summary>
    /// Child of nodeDocumentManager with the caption "Document Manager". Its click runs
    /// taskDocumentManager_Click, and it is hidden unless moduleDocuments is set.
    /// </summary>
    private Xceed.SmartUI.Controls.TreeView.Node nodeDocumentExplorer;
    private Xceed.SmartUI.Controls.TreeView.Node nodeSalaryManager;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupInvoice;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupStock;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupQuery;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupSalary;
    /// <summary>
    /// ResourceManager built from ResourceForm's type, so it looks up resources stored under that
    /// type's full name in its assembly.
    /// </summary>
    private ResourceManager myResources = new ResourceManager(typeof(ResourceForm));
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupMisc;
    private Xceed.SmartUI.Controls.TreeView.Node nodeInternalItemTranslocation;
    private Xceed.SmartUI.Controls.TreeView.Node nodeNewInternalItemTranslocation;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill8;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Group groupAccounting;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskDashboard;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill3;
    private Xceed.SmartUI.Controls.TreeView.Node nodeBill2;
    private Xceed.SmartUI.Controls.OfficeTaskPane.Task taskPeriodicalTransactions;
    private Xceed.SmartUI.Controls.TreeView.Node nodePartnerNew;
    
    /// <summary>
    /// Xceed license keys are assigned before InitializeComponent, which is where every Xceed
    /// control and item on this form is created.
    /// </summary>
    public MainMenuForm()
    {
      Xceed.SmartUI.Licenser.LicenseKey = "XXXXX-XXXXX-XXXXX-XXXX";
      Xceed.Grid.Licenser.LicenseKey = "XXXXX-XXXXX-XXXXX-XXXX";
          
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // The shortcut slider is given this menu and 0.1 as its float argument. It is shown and
      // hidden by the Tools button through Slide().
      shortCutSliderForm = new MainMenuSliderForm( this, (float) 0.1);
      // Makes the slider an MDI child of the main window rather than of this menu.
      shortCutSliderForm.MdiParent = MainForm.Instance ;
      shortCutSliderForm.SlideDirection = Calmelix.Core.Forms.SlideDialog.SLIDE_DIRECTION.RIGHT;
      
      // Only this statement checks MainForm.Instance for null. The handlers below dereference it
      // directly, so they assume the main window already exists.
      if ( MainForm.Instance != null ) 
      {
        // Replaces the label's default caption with the main window's title.
        labelLogo.Text = MainForm.Instance.Text;
      }
      
      // Passing "Default" clears any tip: MenuItemInfo sends an empty point and empty text to
      // ShowMainMenuTip.
      MenuItemInfo( new Point(), "Default");
      // Also called again from the Load handler, so flags changed between construction and first
      // display still take effect.
      CustomizeMainMenu();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Managed components are released only on an explicit Dispose, not from the finalizer path.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Event Handlers
    private void MainMenuForm_Load(object sender, System.EventArgs e)
    {
      CustomizeMainMenu();
    }

    private void MainMenuForm_Closed(object sender, System.EventArgs e)
    {
      // Clears the main window's reference once this menu has closed.
      MainForm.Instance.MainMenuForm = null;
    }

    /// <summary>
    /// Sets item visibility and the folder caption from the module flags in Settings.Instance. It
    /// only reads settings and overwrites properties, so calling it repeatedly just re-applies the
    /// current flags.
    /// </summary>
    private void CustomizeMainMenu()
    {
      // Layout is suspended so the visibility changes below are applied as one batch instead of
      // relaying the panes after each one.
      SuspendLayout();
      #region Visibility of groups and items
      
      taskSecuritySettings.Visible = taskSecuritySettings.Visible ;
      

      // Each flag toggles a whole group. For example, moduleItemActive false hides the Inventory
      // group together with both of its items.
      groupServices         .Visible = Settings.Instance.moduleServicesActive;
      nodeSalaryManager     .Visible = Settings.Instance.moduleSalaryActive;
      groupStock            .Visible = Settings.Instance.moduleItemActive;
      groupPlanning         .Visible = Settings.Instance.moduleVariablesActive;
      groupAccounting       .Visible = Settings.Instance.moduleAccountingActive;
      groupQuery            .Visible = Settings.Instance.moduleQueryActive;

      taskEmployeeManager   .Visible = Settings.Instance.moduleEmployee;
      // This assignment decides the final visibility of the security item, which follows the same
      // employee flag as the employee manager.
      taskSecuritySettings  .Visible = Settings.Instance.moduleEmployee;
      
      // The caption comes from Log.Instance.GetClientMessage. The same flag selects the
      // "ProjectManager" or "Projects" tip in taskProjectManager_MouseEnter, so caption and tip
      // stay paired.
      if ( Settings.Instance.moduleProjectsAdvanced ) 
      {
        taskProjectManager .Text = Log.Instance.GetClientMessage("Folder Manager");     
      }
      else
      {
        taskProjectManager .Text = Log.Instance.GetClientMessage("Folders");           
      }
      
      // Hides the "Document Manager" child node when the documents module is off.
      nodeDocumentExplorer  .Visible = Settings.Instance.moduleDocuments;
      // Both the "Invoice Manager" node and "Periodical Invoices" depend on moduleInvoiceAdvanced.
      nodeBill1             .Visible = Settings.Instance.moduleInvoiceAdvanced;
      nodeBillPeriodical    .Visible = Settings.Instance.moduleInvoiceAdvanced;
      #endregion
      // Passing false resumes layout without forcing an immediate layout pass.
      ResumeLayout (false);
    }
    
    private void MainMenuForResize(object sender, System.EventArgs e)
    {
    
    }
    
    private void taskBillManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillManager();
    }

    private void taskBillMove_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillMove();
    }
    
    private void taskInternalBillManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartInternalBillManager();
    }
    
    private void taskVariableManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartVariableManager();
    }
    
    private void taskCoherencyManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartCoherencyManager();
    }
    
    private void taskMacroManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartMacroManager();
    }
    
    private void taskProjectManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartProjectManager();
    }
    
    /// <summary>
    /// Wired to the nodeDocumentExplorer item. With moduleDocuments set it opens the document
    /// manager; otherwise it falls back to the document explorer.
    /// </summary>
    private void taskDocumentManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      if ( Settings.Instance.moduleDocuments ) 
      {
        MainForm.Instance.StartDocumentManager();
      }
      else
      {
        MainForm.Instance.StartDocumentExplorer ();
      }            
    }

    /// <summary>
    /// Wired to nodeDocumentManager, the "Document Explorer" node. It opens the explorer with no
    /// module check.
    /// </summary>
    private void nodeDocumentExplorer_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
       MainForm.Instance.StartDocumentExplorer ();
    }
    
    private void taskAccountManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartAccountManager();
    }
    
    private void taskEmployeeManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartEmployeeManager();
    }
    
    
    /// <summary>
    /// Wired to "New Customer / Supplier", so it starts a partner insert. The child node "Partner
    /// Manager" opens the manager through nodePartnerNew_Click instead.
    /// </summary>
    private void nodePartnerManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartPartnerInsert();
    }
    
    private void taskReportList_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartReport();
    }
    
    private void taskChart_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartChartManager();
    }
    
    private void taskDailyLiquid_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartDailyLiquid();
    }

    private void taskCurrencyRatios_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartCurrencyRatios();
    }

    private void taskAccountReport_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartAccountReport();
    }
    
    private void taskLogons_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartLogons();
    }

    private void taskItemManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartItemManager();
    }
    
    private void taskSettings_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.ShowSettings();
    }

    private void taskSecuritySettings_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.ShowSecuritySettings();
    }

    private void taskWindowManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.ShowWindowManager();
    }
    
    private void taskServices_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartServices();
    }
    #endregion
    
    #region Bubblehelp
    #region Public Methods
    /// <summary>
    /// Static, so any caller can request a tip. fileName is either "Default", which clears the tip,
    /// or a key that becomes a resource name. For example, "Settings" with LANG "EN" looks up
    /// "Settings_Menu_EN.rtf".
    /// </summary>
    public static void MenuItemInfo( Point p, string fileName)
    {
      // The LANG setting is read and converted with ToString before the try block, so an exception
      // at this point reaches the caller.
      String lang = DataPool.Instance.GetEmployeeSetting("LANG").ToString();
      // Exact, case-sensitive match. Any other spelling of "Default" is treated as a resource key.
      if( fileName == "Default")
      {
        MainForm.Instance.ShowMainMenuTip( new Point(), string.Empty );
      }
      else
      {
      
        // Set before the tip is shown. The form's MouseEnter handler sets the same flag.
        BubbleHelp.UserControl = true;
        // ResourceManager.GetObject returns null for an unknown name, so ToString throws. The
        // empty catch swallows this and any other error, and ShowMainMenuTip is then not called
        // for that item.
        try
        {
          MainForm.Instance.ShowMainMenuTip( p , MainForm.Instance.myResources.GetObject(fileName + "_Menu_" + lang + ".rtf").ToString() );
        }
        catch 
        {}
      }
    }

    /// <summary>
    /// Returns the screen point where a tip should point for item sc. It also writes
    /// MainForm.Instance.tipSide. Because the call is an argument to MenuItemInfo, the side is
    /// always set before the tip is requested.
    /// </summary>
    public static Point GetTipTargetPoint( Xceed.SmartUI.SmartItem sc)
    {
      Xceed.SmartUI.SmartControl parent = sc.ParentSmartControl;
      // Measured in the parent control's client coordinates. That is why PointToScreen is called
      // on the parent, not on the item.
      int rightBorder = sc.ParentSmartControl.DisplayRectangle.Right;
      int yPaddingSide = 5;
      int topBorder = sc.DisplayRectangle.Top;
      int bottomBorder = sc.DisplayRectangle.Bottom;
      // Vertical midpoint plus 5 pixels, using integer division. Example: top 100 and bottom 141
      // give 5 + 241/2 = 125, with the parent's right edge as X.
      Point targetPoint = parent.PointToScreen(new Point( rightBorder, yPaddingSide + (topBorder + bottomBorder)/2  ));
      // Compares the screen X coordinate with half the main window's width. With a window 1000
      // wide, a point at screen X 300 gives Right and one at 700 gives Left.
      if ( targetPoint.X <= MainForm.Instance.Size.Width/2) 
      {
        MainForm.Instance.tipSide = MainForm.TipSide.Right;
        parent = sc.ParentSmartControl;
        rightBorder = sc.ParentSmartControl.DisplayRectangle.Right;
        yPaddingSide = 5;
        topBorder = sc.DisplayRectangle.Top;
        bottomBorder = sc.DisplayRectangle.Bottom;
        // Recomputes the same point as the first calculation, with the anchor kept at the parent's
        // right edge.
        targetPoint = parent.PointToScreen(new Point( rightBorder, yPaddingSide + (topBorder + bottomBorder)/2  ));
      }
      else
      {
        MainForm.Instance.tipSide = MainForm.TipSide.Left;
        parent = sc.ParentSmartControl;
        // On the left side, the anchor moves to the parent's left edge, so the tip can open toward
        // the left.
        rightBorder = sc.ParentSmartControl.DisplayRectangle.Left;
        yPaddingSide = 5;
        topBorder = sc.DisplayRectangle.Top;
        bottomBorder = sc.DisplayRectangle.Bottom;
        targetPoint = parent.PointToScreen(new Point( rightBorder, yPaddingSide + (topBorder + bottomBorder)/2  ));
      }
      return targetPoint; 
    }
    #endregion
    #region Event Handlers
    /// <summary>
    /// Wired to nodeBillMain, and it anchors the tip at that node.
    /// </summary>
    private void taskBillManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeBillMain ), "NewBill");      
    }

    /// <summary>
    /// Each MouseLeave handler in this region resets the tip through the "Default" path of
    /// MenuItemInfo.
    /// </summary>
    private void taskBillManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }
    
    private void nodeBillPeriodical_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeBillPeriodical ), "PeriodicalBill");      
    }

    private void nodeBillPeriodical_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }
    
    private void nodeInternalTransfer_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    /// <summary>
    /// Wired to nodeDocumentExplorer, the "Document Manager" node, and anchored at that node.
    /// </summary>
    private void nodeDocumentManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeDocumentExplorer ), "DocumentManager");      
    }

    private void nodeDocumentManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodeInternalItemTranslocation_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeInternalItemTranslocation ), "InternalTranslocation");      
    }

    private void nodeInternalItemTranslocation_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskBillMove_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskInternalBillManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeTransaction1 ), "TransactionManager");
    }

    private void taskInternalBillManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    /// <summary>
    /// Chooses the tip resource with the same flag CustomizeMainMenu uses for the caption.
    /// </summary>
    private void taskProjectManager_MouseEnter(object sender, System.EventArgs e)
    {
      if ( Settings.Instance.moduleProjectsAdvanced )
      {
        MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskProjectManager ), "ProjectManager");
      }
      else
      {
        MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskProjectManager ), "Projects");
      }
    }

    private void taskProjectManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskVariableManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskVariableManager ), "VariableManager");
    }

    private void taskVariableManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskCoherencyManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskCoherencyManager ), "CoherencyManager");
    }

    private void taskCoherencyManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskMacroManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskMacroManager ), "MacroManager");
    }

    private void taskMacroManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodePartnerManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodePartnerMain ), "NewPartner");
    }

    private void nodePartnerManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskEmployeeManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskEmployeeManager ), "EmployeeManager");
    }

    private void taskEmployeeManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    /// <summary>
    /// Wired to nodeSalaryManager and anchored there, using the "AccountManager" resource key.
    /// </summary>
    private void taskAccountManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeSalaryManager ), "AccountManager");
    }

    private void taskAccountManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskReportList_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskReportList ), "ReportList");
    }

    private void taskReportList_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskChart_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskChart ), "ChartManager");
    }

    private void taskChart_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskDailyLiquid_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskDailyLiquid ), "DailyLiquid");
    }

    private void taskDailyLiquid_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskCurrencyRatios_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskCurrencyRatios ), "CurrencyRatios");
    }

    private void taskCurrencyRatios_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskAccountReport_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskAccountReport ), "AccountReport");
    }

    private void taskAccountReport_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskLogons_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskLogons ), "Logons");
    }

    private void taskLogons_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskSettings_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskSettings ), "Settings");
    }

    private void taskSettings_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskSecuritySettings_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskSecuritySettings ), "SecuritySettings");
    }

    private void taskSecuritySettings_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskWindowManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskWindowManager ), "WindowManager");
    }

    private void taskWindowManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void taskItemManager_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskItemManager ), "ItemExplorer");
    }

    private void taskItemManager_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodeBillNewWizard_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeBill4 ), "NewBillWizard");
    }

    private void nodeBillNewWizard_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    /// <summary>
    /// Also wired to the hidden nodeBill2, yet the anchor is nodeBill1 whichever node fires it.
    /// </summary>
    private void nodeBillNew_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeBill1 ), "BillManager");
    }

    private void nodeBillNew_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodeBillExplorer_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeBill5 ), "BillExplorer");
    }

    private void nodeBillExplorer_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodeBillFilterWizard_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeBill6 ), "NewBillFilterWizard");
    }

    private void nodeBillFilterWizard_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodeBillList_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeBill7 ), "BillList");
    }

    private void nodeBillList_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodeTransactionExplorer_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeTransactionMain ), "TransactionExplorer");
    }

    private void nodeTransactionExplorer_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    /// <summary>
    /// Wired to nodeDocumentManager, the "Document Explorer" node, and anchored at that node.
    /// </summary>
    private void nodeDocumentExplorer_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodeDocumentManager ), "DocumentExplorer");
    }

    private void nodeDocumentExplorer_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }
    #endregion
    #endregion


    /// <summary>
    /// Hands the clicked link text to Process.Start, which opens it with the shell's default
    /// handler for that kind of link.
    /// </summary>
    private void richTextBoxMenuItemInfo_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
    {
      System.Diagnostics.Process.Start(e.LinkText);
    }

    /// <summary>
    /// Moves focus to the previous control in tab order, allowing nested controls and wrapping, so
    /// the rich text box does not keep focus.
    /// </summary>
    private void richTextBoxMenuItemInfo_Enter(object sender, System.EventArgs e)
    {
      SelectNextControl( (Control) sender, false, false, true, true);
    }
    
    /// <summary>
    /// Null arguments start a plain insert. The issued and received variants below each pass a
    /// one-element array instead.
    /// </summary>
    private void nodeBillManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {    
      MainForm.Instance.StartBillInsert(null);
    }

    private void nodeBillNewWizard_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillNewWizard();
    }

    private void nodeBillNew_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillManager();
    }

    private void nodeBillExplorer_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillExplorer();
    }

    private void nodeBillFilterWizard_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillFilterWizard();
    }

    private void nodeBillList_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillList();
    }

    private void nodeBillMove_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartBillMove();
    }

    private void nodeBillInternal_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartInternalBillManager();
    }
    
    private void nodeNewInternal_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartInternalBillInsert();
    }

    private void nodeBillPeriodical_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartPeriodicalBills();
    }
    
    private void nodeInternalTransfer_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartInternalTransferManager();
    }
    
    private void nodeNewInternalTransfer_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartInternalTransferInsert();
    }
    
    private void nodeInternalItemTranslocation_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartInternalItemTranslocationManager();
    }

    private void nodeNewInternalItemTranslocation_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
        MainForm.Instance.StartInternalItemTranslocationInsert();
    }

    private void nodeTransactionManager_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartTransationManager();
    }

    private void nodeTransactionExplorer_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartJournalExplorer();
    }

    private void taskDashboard_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartDashboard();
    }
    private void nodeNewBillOutgoing_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      // Wired to the hidden "New Issued Invoice" node. The single "OUTGOING" string is the only
      // argument passed.
      MainForm.Instance.StartBillInsert( new object[]{"OUTGOING"});
    }

    private void nodeNewBillIncoming_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      // Wired to the hidden received-invoice node, with "INCOMING" as its argument.
      MainForm.Instance.StartBillInsert( new object[]{"INCOMING"} );
    }

    private void taskPeriodicalTransactions_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartPeriodicalTransactions() ;
    }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenuForm));
          this.smartOfficeTaskPane1 = new Xceed.SmartUI.Controls.OfficeTaskPane.SmartOfficeTaskPane(this.components);
          this.groupInvoice = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Invoice");
          this.nodeBillMain = new Xceed.SmartUI.Controls.TreeView.Node("New Invoice");
          this.nodeBill7 = new Xceed.SmartUI.Controls.TreeView.Node("Invoice List");
          this.nodeBill5 = new Xceed.SmartUI.Controls.TreeView.Node("Invoice Explorer");
          this.nodeBill1 = new Xceed.SmartUI.Controls.TreeView.Node("Invoice Manager");
          this.nodeBill2 = new Xceed.SmartUI.Controls.TreeView.Node("New Issued Invoice");
          this.nodeBill3 = new Xceed.SmartUI.Controls.TreeView.Node("New Received Invocie");
          this.nodeBill4 = new Xceed.SmartUI.Controls.TreeView.Node("New Invoice Wizard");
          this.nodeBill6 = new Xceed.SmartUI.Controls.TreeView.Node("New Invoice Filter Wizard");
          this.nodeBill8 = new Xceed.SmartUI.Controls.TreeView.Node("Számlák Áthelyezése");
          this.nodeBillPeriodical = new Xceed.SmartUI.Controls.TreeView.Node("Periodical Invoices");
          this.nodePaymentMain = new Xceed.SmartUI.Controls.TreeView.Node("New Payment");
          this.nodePayment1 = new Xceed.SmartUI.Controls.TreeView.Node("Payment List");
          this.taskDailyLiquid = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Bank Account Balances");
          this.groupAccounting = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Accounting");
          this.nodeTransactionMain = new Xceed.SmartUI.Controls.TreeView.Node("Transaction Explorer");
          this.nodeTransaction1 = new Xceed.SmartUI.Controls.TreeView.Node("Transaction Manager");
          this.taskPeriodicalTransactions = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Periodical Transactions");
          this.nodeSalaryManager = new Xceed.SmartUI.Controls.TreeView.Node("Salary");
          this.groupStock = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Inventory");
          this.taskItemManager = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Inventory Explorer");
          this.nodeInternalItemTranslocation = new Xceed.SmartUI.Controls.TreeView.Node("Move Inventory");
          this.nodeNewInternalItemTranslocation = new Xceed.SmartUI.Controls.TreeView.Node("Új raktár átvezetés");
          this.groupCompany = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Company");
          this.nodePartnerMain = new Xceed.SmartUI.Controls.TreeView.Node("New Customer / Supplier");
          this.nodePartnerNew = new Xceed.SmartUI.Controls.TreeView.Node("Partner Manager");
          this.taskEmployeeManager = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Employee Manager");
          this.taskProjectManager = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Folder Manager");
          this.taskDashboard = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Dashboard");
          this.groupDocument = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Document");
          this.nodeDocumentManager = new Xceed.SmartUI.Controls.TreeView.Node("Document Explorer");
          this.nodeDocumentExplorer = new Xceed.SmartUI.Controls.TreeView.Node("Document Manager");
          this.groupPlanning = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Analysis");
          this.taskVariableManager = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Variable Manager");
          this.taskCoherencyManager = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Equation Manager");
          this.taskMacroManager = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Macro Manager");
          this.smartOfficeTaskPane3 = new Xceed.SmartUI.Controls.OfficeTaskPane.SmartOfficeTaskPane(this.components);
          this.groupSettings = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Settings");
          this.taskSettings = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Settings");
          this.taskSecuritySettings = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Security Settings");
          this.groupMisc = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Misc");
          this.taskCurrencyRatios = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Exchange Rates");
          this.taskLogons = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Logons");
          this.taskWindowManager = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Ablak Menedzser");
          this.groupSalary = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Salary");
          this.taskAccountReport = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Folyószámla Riport");
          this.smartOfficeTaskPane2 = new Xceed.SmartUI.Controls.OfficeTaskPane.SmartOfficeTaskPane(this.components);
          this.groupQuery = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Query");
          this.taskReportList = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Reports");
          this.taskChart = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Charts");
          this.groupServices = new Xceed.SmartUI.Controls.OfficeTaskPane.Group("Előjegyzés");
          this.taskServices = new Xceed.SmartUI.Controls.OfficeTaskPane.Task("Előjegyzés Napló");
          this.buttonShortcutSlider = new System.Windows.Forms.Button();
          this.labelLogo = new System.Windows.Forms.Label();
          this.SuspendLayout();
          // 
          // smartOfficeTaskPane1
          // 
          this.smartOfficeTaskPane1.BackColor = System.Drawing.Color.Black;
          this.smartOfficeTaskPane1.Cursor = System.Windows.Forms.Cursors.Default;
          this.smartOfficeTaskPane1.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.smartOfficeTaskPane1.ForeColor = System.Drawing.Color.White;
          this.smartOfficeTaskPane1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.groupInvoice,
            this.groupAccounting,
            this.groupStock});
          this.smartOfficeTaskPane1.Location = new System.Drawing.Point(0, 0);
          this.smartOfficeTaskPane1.Name = "smartOfficeTaskPane1";
          this.smartOfficeTaskPane1.Size = new System.Drawing.Size(240, 550);
          this.smartOfficeTaskPane1.TabIndex = 0;
          this.smartOfficeTaskPane1.Text = "Új számla varázslóval";
          // 
          // groupInvoice
          // 
          this.groupInvoice.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupInvoice.ForeColor = System.Drawing.Color.White;
          this.groupInvoice.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodeBillMain,
            this.nodeBillPeriodical,
            this.nodePaymentMain,
            this.taskDailyLiquid});
          this.groupInvoice.Text = "Invoice";
          this.groupInvoice.MouseLeave += new System.EventHandler(this.groupInvoice_MouseLeave);
          this.groupInvoice.MouseEnter += new System.EventHandler(this.groupInvoice_MouseEnter);
          // 
          // nodeBillMain
          // 
          this.nodeBillMain.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBillMain.ForeColor = System.Drawing.Color.GhostWhite;
          this.nodeBillMain.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Invoice32));
          this.nodeBillMain.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodeBill7,
            this.nodeBill5,
            this.nodeBill1,
            this.nodeBill2,
            this.nodeBill3,
            this.nodeBill4,
            this.nodeBill6,
            this.nodeBill8});
          this.nodeBillMain.OverForeColor = System.Drawing.Color.Red;
          this.nodeBillMain.Text = "New Invoice";
          this.nodeBillMain.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillManager_Click);
          this.nodeBillMain.MouseLeave += new System.EventHandler(this.taskBillManager_MouseLeave);
          this.nodeBillMain.MouseEnter += new System.EventHandler(this.taskBillManager_MouseEnter);
          // 
          // nodeBill7
          // 
          this.nodeBill7.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill7.ForeColor = System.Drawing.Color.Lavender;
          this.nodeBill7.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill7.Text = "Invoice List";
          this.nodeBill7.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillList_Click);
          this.nodeBill7.MouseLeave += new System.EventHandler(this.nodeBillList_MouseLeave);
          this.nodeBill7.MouseEnter += new System.EventHandler(this.nodeBillList_MouseEnter);
          // 
          // nodeBill5
          // 
          this.nodeBill5.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill5.ForeColor = System.Drawing.Color.Lavender;
          this.nodeBill5.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill5.Text = "Invoice Explorer";
          this.nodeBill5.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillExplorer_Click);
          this.nodeBill5.MouseLeave += new System.EventHandler(this.nodeBillExplorer_MouseLeave);
          this.nodeBill5.MouseEnter += new System.EventHandler(this.nodeBillExplorer_MouseEnter);
          // 
          // nodeBill1
          // 
          this.nodeBill1.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill1.ForeColor = System.Drawing.Color.Lavender;
          this.nodeBill1.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill1.Text = "Invoice Manager";
          this.nodeBill1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillNew_Click);
          this.nodeBill1.MouseLeave += new System.EventHandler(this.nodeBillNew_MouseLeave);
          this.nodeBill1.MouseEnter += new System.EventHandler(this.nodeBillNew_MouseEnter);
          // 
          // nodeBill2
          // 
          this.nodeBill2.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill2.ForeColor = System.Drawing.Color.Lavender;
          this.nodeBill2.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill2.Text = "New Issued Invoice";
          this.nodeBill2.Visible = false;
          this.nodeBill2.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeNewBillOutgoing_Click);
          this.nodeBill2.MouseLeave += new System.EventHandler(this.nodeBillNew_MouseLeave);
          this.nodeBill2.MouseEnter += new System.EventHandler(this.nodeBillNew_MouseEnter);
          // 
          // nodeBill3
          // 
          this.nodeBill3.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill3.ForeColor = System.Drawing.Color.Lavender;
          this.nodeBill3.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill3.Text = "New Received Invocie";
          this.nodeBill3.Visible = false;
          this.nodeBill3.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeNewBillIncoming_Click);
          // 
          // nodeBill4
          // 
          this.nodeBill4.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill4.ForeColor = System.Drawing.Color.Lavender;
          this.nodeBill4.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill4.Text = "New Invoice Wizard";
          this.nodeBill4.ToolTipText = "tp";
          this.nodeBill4.Visible = false;
          this.nodeBill4.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillNewWizard_Click);
          this.nodeBill4.MouseLeave += new System.EventHandler(this.nodeBillNewWizard_MouseLeave);
          this.nodeBill4.MouseEnter += new System.EventHandler(this.nodeBillNewWizard_MouseEnter);
          // 
          // nodeBill6
          // 
          this.nodeBill6.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill6.ForeColor = System.Drawing.Color.Lavender;
          this.nodeBill6.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill6.Text = "New Invoice Filter Wizard";
          this.nodeBill6.Visible = false;
          this.nodeBill6.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillFilterWizard_Click);
          this.nodeBill6.MouseLeave += new System.EventHandler(this.nodeBillFilterWizard_MouseLeave);
          this.nodeBill6.MouseEnter += new System.EventHandler(this.nodeBillFilterWizard_MouseEnter);
          // 
          // nodeBill8
          // 
          this.nodeBill8.Enabled = false;
          this.nodeBill8.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBill8.ForeColor = System.Drawing.Color.Navy;
          this.nodeBill8.OverForeColor = System.Drawing.Color.Red;
          this.nodeBill8.Text = "Számlák Áthelyezése";
          this.nodeBill8.Visible = false;
          this.nodeBill8.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillMove_Click);
          // 
          // nodeBillPeriodical
          // 
          this.nodeBillPeriodical.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeBillPeriodical.ForeColor = System.Drawing.Color.GhostWhite;
          this.nodeBillPeriodical.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.PeriodicalInvoice32));
          this.nodeBillPeriodical.OverForeColor = System.Drawing.Color.Red;
          this.nodeBillPeriodical.Text = "Periodical Invoices";
          this.nodeBillPeriodical.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeBillPeriodical_Click);
          this.nodeBillPeriodical.MouseLeave += new System.EventHandler(this.nodeBillPeriodical_MouseLeave);
          this.nodeBillPeriodical.MouseEnter += new System.EventHandler(this.nodeBillPeriodical_MouseEnter);
          // 
          // nodePaymentMain
          // 
          this.nodePaymentMain.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodePaymentMain.ForeColor = System.Drawing.Color.GhostWhite;
          this.nodePaymentMain.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.PR_32));
          this.nodePaymentMain.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodePayment1});
          this.nodePaymentMain.OverForeColor = System.Drawing.Color.Red;
          this.nodePaymentMain.Text = "New Payment";
          this.nodePaymentMain.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodePaymentMain_Click);
          this.nodePaymentMain.MouseLeave += new System.EventHandler(this.nodePaymentMain_MouseLeave);
          this.nodePaymentMain.MouseEnter += new System.EventHandler(this.nodePaymentMain_MouseEnter);
          // 
          // nodePayment1
          // 
          this.nodePayment1.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodePayment1.ForeColor = System.Drawing.Color.Lavender;
          this.nodePayment1.OverForeColor = System.Drawing.Color.Red;
          this.nodePayment1.Text = "Payment List";
          this.nodePayment1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodePayment1_Click);
          this.nodePayment1.MouseLeave += new System.EventHandler(this.nodePayment1_MouseLeave);
          this.nodePayment1.MouseEnter += new System.EventHandler(this.nodePayment1_MouseEnter);
          // 
          // taskDailyLiquid
          // 
          this.taskDailyLiquid.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskDailyLiquid.ForeColor = System.Drawing.Color.GhostWhite;
          this.taskDailyLiquid.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.BankAccounts32));
          this.taskDailyLiquid.OverForeColor = System.Drawing.Color.Red;
          this.taskDailyLiquid.Text = "Bank Account Balances";
          this.taskDailyLiquid.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskDailyLiquid_Click);
          this.taskDailyLiquid.MouseLeave += new System.EventHandler(this.taskDailyLiquid_MouseLeave);
          this.taskDailyLiquid.MouseEnter += new System.EventHandler(this.taskDailyLiquid_MouseEnter);
          // 
          // groupAccounting
          // 
          this.groupAccounting.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupAccounting.ForeColor = System.Drawing.Color.White;
          this.groupAccounting.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodeTransactionMain,
            this.taskPeriodicalTransactions,
            this.nodeSalaryManager});
          this.groupAccounting.Text = "Accounting";
          this.groupAccounting.MouseLeave += new System.EventHandler(this.groupAccounting_MouseLeave);
          this.groupAccounting.MouseEnter += new System.EventHandler(this.groupAccounting_MouseEnter);
          // 
          // nodeTransactionMain
          // 
          this.nodeTransactionMain.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeTransactionMain.ForeColor = System.Drawing.Color.GhostWhite;
          this.nodeTransactionMain.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Accounting32));
          this.nodeTransactionMain.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodeTransaction1});
          this.nodeTransactionMain.OverForeColor = System.Drawing.Color.Red;
          this.nodeTransactionMain.Text = "Transaction Explorer";
          this.nodeTransactionMain.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeTransactionExplorer_Click);
          this.nodeTransactionMain.MouseLeave += new System.EventHandler(this.nodeTransactionExplorer_MouseLeave);
          this.nodeTransactionMain.MouseEnter += new System.EventHandler(this.nodeTransactionExplorer_MouseEnter);
          // 
          // nodeTransaction1
          // 
          this.nodeTransaction1.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeTransaction1.ForeColor = System.Drawing.Color.Lavender;
          this.nodeTransaction1.OverForeColor = System.Drawing.Color.Red;
          this.nodeTransaction1.Text = "Transaction Manager";
          this.nodeTransaction1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeTransactionManager_Click);
          this.nodeTransaction1.MouseLeave += new System.EventHandler(this.taskInternalBillManager_MouseLeave);
          this.nodeTransaction1.MouseEnter += new System.EventHandler(this.taskInternalBillManager_MouseEnter);
          // 
          // taskPeriodicalTransactions
          // 
          this.taskPeriodicalTransactions.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskPeriodicalTransactions.ForeColor = System.Drawing.Color.GhostWhite;
          this.taskPeriodicalTransactions.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.emblem_library32x32));
          this.taskPeriodicalTransactions.OverForeColor = System.Drawing.Color.Red;
          this.taskPeriodicalTransactions.Text = "Periodical Transactions";
          this.taskPeriodicalTransactions.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskPeriodicalTransactions_Click);
          // 
          // nodeSalaryManager
          // 
          this.nodeSalaryManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeSalaryManager.ForeColor = System.Drawing.Color.White;
          this.nodeSalaryManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Salary32));
          this.nodeSalaryManager.OverForeColor = System.Drawing.Color.Red;
          this.nodeSalaryManager.Text = "Salary";
          this.nodeSalaryManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskAccountManager_Click);
          this.nodeSalaryManager.MouseLeave += new System.EventHandler(this.taskAccountManager_MouseLeave);
          this.nodeSalaryManager.MouseEnter += new System.EventHandler(this.taskAccountManager_MouseEnter);
          // 
          // groupStock
          // 
          this.groupStock.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupStock.ForeColor = System.Drawing.Color.White;
          this.groupStock.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.taskItemManager,
            this.nodeInternalItemTranslocation});
          this.groupStock.Text = "Inventory";
          // 
          // taskItemManager
          // 
          this.taskItemManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskItemManager.ForeColor = System.Drawing.Color.White;
          this.taskItemManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Inventory32));
          this.taskItemManager.OverForeColor = System.Drawing.Color.Red;
          this.taskItemManager.Text = "Inventory Explorer";
          this.taskItemManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskItemManager_Click);
          this.taskItemManager.MouseLeave += new System.EventHandler(this.taskItemManager_MouseLeave);
          this.taskItemManager.MouseEnter += new System.EventHandler(this.taskItemManager_MouseEnter);
          // 
          // nodeInternalItemTranslocation
          // 
          this.nodeInternalItemTranslocation.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeInternalItemTranslocation.ForeColor = System.Drawing.Color.White;
          this.nodeInternalItemTranslocation.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Translocation32));
          this.nodeInternalItemTranslocation.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodeNewInternalItemTranslocation});
          this.nodeInternalItemTranslocation.OverForeColor = System.Drawing.Color.Red;
          this.nodeInternalItemTranslocation.Text = "Move Inventory";
          this.nodeInternalItemTranslocation.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeInternalItemTranslocation_Click);
          this.nodeInternalItemTranslocation.MouseLeave += new System.EventHandler(this.nodeInternalItemTranslocation_MouseLeave);
          this.nodeInternalItemTranslocation.MouseEnter += new System.EventHandler(this.nodeInternalItemTranslocation_MouseEnter);
          // 
          // nodeNewInternalItemTranslocation
          // 
          this.nodeNewInternalItemTranslocation.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeNewInternalItemTranslocation.ForeColor = System.Drawing.Color.Navy;
          this.nodeNewInternalItemTranslocation.Text = "Új raktár átvezetés";
          this.nodeNewInternalItemTranslocation.Visible = false;
          this.nodeNewInternalItemTranslocation.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeNewInternalItemTranslocation_Click);
          // 
          // groupCompany
          // 
          this.groupCompany.Cursor = System.Windows.Forms.Cursors.Default;
          this.groupCompany.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupCompany.ForeColor = System.Drawing.Color.White;
          this.groupCompany.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodePartnerMain,
            this.taskEmployeeManager,
            this.taskProjectManager,
            this.taskDashboard});
          this.groupCompany.Text = "Company";
          // 
          // nodePartnerMain
          // 
          this.nodePartnerMain.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodePartnerMain.ForeColor = System.Drawing.Color.GhostWhite;
          this.nodePartnerMain.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Partner32));
          this.nodePartnerMain.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodePartnerNew});
          this.nodePartnerMain.OverForeColor = System.Drawing.Color.Red;
          this.nodePartnerMain.Text = "New Customer / Supplier";
          this.nodePartnerMain.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodePartnerManager_Click);
          this.nodePartnerMain.MouseLeave += new System.EventHandler(this.nodePartnerManager_MouseLeave);
          this.nodePartnerMain.MouseEnter += new System.EventHandler(this.nodePartnerManager_MouseEnter);
          // 
          // nodePartnerNew
          // 
          this.nodePartnerNew.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodePartnerNew.ForeColor = System.Drawing.Color.Lavender;
          this.nodePartnerNew.OverForeColor = System.Drawing.Color.Red;
          this.nodePartnerNew.Text = "Partner Manager";
          this.nodePartnerNew.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodePartnerNew_Click);
          this.nodePartnerNew.MouseLeave += new System.EventHandler(this.nodePartnerNew_MouseLeave);
          this.nodePartnerNew.MouseEnter += new System.EventHandler(this.nodePartnerNew_MouseEnter);
          // 
          // taskEmployeeManager
          // 
          this.taskEmployeeManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskEmployeeManager.ForeColor = System.Drawing.Color.GhostWhite;
          this.taskEmployeeManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Employee32));
          this.taskEmployeeManager.OverForeColor = System.Drawing.Color.Red;
          this.taskEmployeeManager.Text = "Employee Manager";
          this.taskEmployeeManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskEmployeeManager_Click);
          this.taskEmployeeManager.MouseLeave += new System.EventHandler(this.taskEmployeeManager_MouseLeave);
          this.taskEmployeeManager.MouseEnter += new System.EventHandler(this.taskEmployeeManager_MouseEnter);
          // 
          // taskProjectManager
          // 
          this.taskProjectManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskProjectManager.ForeColor = System.Drawing.Color.GhostWhite;
          this.taskProjectManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Project32));
          this.taskProjectManager.OverForeColor = System.Drawing.Color.Red;
          this.taskProjectManager.Text = "Folder Manager";
          this.taskProjectManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskProjectManager_Click);
          this.taskProjectManager.MouseLeave += new System.EventHandler(this.taskProjectManager_MouseLeave);
          this.taskProjectManager.MouseEnter += new System.EventHandler(this.taskProjectManager_MouseEnter);
          // 
          // taskDashboard
          // 
          this.taskDashboard.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskDashboard.ForeColor = System.Drawing.Color.GhostWhite;
          this.taskDashboard.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Dashboard));
          this.taskDashboard.OverForeColor = System.Drawing.Color.Red;
          this.taskDashboard.Text = "Dashboard";
          this.taskDashboard.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskDashboard_Click);
          this.taskDashboard.MouseLeave += new System.EventHandler(this.taskDashboard_MouseLeave);
          this.taskDashboard.MouseEnter += new System.EventHandler(this.taskDashboard_MouseEnter);
          // 
          // groupDocument
          // 
          this.groupDocument.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupDocument.ForeColor = System.Drawing.Color.White;
          this.groupDocument.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodeDocumentManager});
          this.groupDocument.Text = "Document";
          // 
          // nodeDocumentManager
          // 
          this.nodeDocumentManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeDocumentManager.ForeColor = System.Drawing.Color.White;
          this.nodeDocumentManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Document32));
          this.nodeDocumentManager.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.nodeDocumentExplorer});
          this.nodeDocumentManager.OverForeColor = System.Drawing.Color.Red;
          this.nodeDocumentManager.Text = "Document Explorer";
          this.nodeDocumentManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeDocumentExplorer_Click);
          this.nodeDocumentManager.MouseLeave += new System.EventHandler(this.nodeDocumentExplorer_MouseLeave);
          this.nodeDocumentManager.MouseEnter += new System.EventHandler(this.nodeDocumentExplorer_MouseEnter);
          // 
          // nodeDocumentExplorer
          // 
          this.nodeDocumentExplorer.Font = new System.Drawing.Font("Trebuchet MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.nodeDocumentExplorer.ForeColor = System.Drawing.Color.Lavender;
          this.nodeDocumentExplorer.OverForeColor = System.Drawing.Color.Red;
          this.nodeDocumentExplorer.Text = "Document Manager";
          this.nodeDocumentExplorer.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskDocumentManager_Click);
          this.nodeDocumentExplorer.MouseLeave += new System.EventHandler(this.nodeDocumentManager_MouseLeave);
          this.nodeDocumentExplorer.MouseEnter += new System.EventHandler(this.nodeDocumentManager_MouseEnter);
          // 
          // groupPlanning
          // 
          this.groupPlanning.Cursor = System.Windows.Forms.Cursors.Default;
          this.groupPlanning.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupPlanning.ForeColor = System.Drawing.Color.White;
          this.groupPlanning.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.taskVariableManager,
            this.taskCoherencyManager,
            this.taskMacroManager});
          this.groupPlanning.Text = "Analysis";
          this.groupPlanning.MouseLeave += new System.EventHandler(this.groupPlanning_MouseLeave);
          this.groupPlanning.MouseEnter += new System.EventHandler(this.groupPlanning_MouseEnter);
          // 
          // taskVariableManager
          // 
          this.taskVariableManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskVariableManager.ForeColor = System.Drawing.Color.White;
          this.taskVariableManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Variable32));
          this.taskVariableManager.OverForeColor = System.Drawing.Color.Red;
          this.taskVariableManager.Text = "Variable Manager";
          this.taskVariableManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskVariableManager_Click);
          this.taskVariableManager.MouseLeave += new System.EventHandler(this.taskVariableManager_MouseLeave);
          this.taskVariableManager.MouseEnter += new System.EventHandler(this.taskVariableManager_MouseEnter);
          // 
          // taskCoherencyManager
          // 
          this.taskCoherencyManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskCoherencyManager.ForeColor = System.Drawing.Color.White;
          this.taskCoherencyManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Equation32));
          this.taskCoherencyManager.OverForeColor = System.Drawing.Color.Red;
          this.taskCoherencyManager.Text = "Equation Manager";
          this.taskCoherencyManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskCoherencyManager_Click);
          this.taskCoherencyManager.MouseLeave += new System.EventHandler(this.taskCoherencyManager_MouseLeave);
          this.taskCoherencyManager.MouseEnter += new System.EventHandler(this.taskCoherencyManager_MouseEnter);
          // 
          // taskMacroManager
          // 
          this.taskMacroManager.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskMacroManager.ForeColor = System.Drawing.Color.White;
          this.taskMacroManager.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Macro32));
          this.taskMacroManager.OverForeColor = System.Drawing.Color.Red;
          this.taskMacroManager.Text = "Macro Manager";
          this.taskMacroManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskMacroManager_Click);
          this.taskMacroManager.MouseLeave += new System.EventHandler(this.taskMacroManager_MouseLeave);
          this.taskMacroManager.MouseEnter += new System.EventHandler(this.taskMacroManager_MouseEnter);
          // 
          // smartOfficeTaskPane3
          // 
          this.smartOfficeTaskPane3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.smartOfficeTaskPane3.BackColor = System.Drawing.Color.Black;
          this.smartOfficeTaskPane3.Cursor = System.Windows.Forms.Cursors.Default;
          this.smartOfficeTaskPane3.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.groupDocument,
            this.groupSettings,
            this.groupMisc});
          this.smartOfficeTaskPane3.Location = new System.Drawing.Point(540, 0);
          this.smartOfficeTaskPane3.Name = "smartOfficeTaskPane3";
          this.smartOfficeTaskPane3.Size = new System.Drawing.Size(200, 281);
          this.smartOfficeTaskPane3.TabIndex = 1;
          // 
          // groupSettings
          // 
          this.groupSettings.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupSettings.ForeColor = System.Drawing.Color.White;
          this.groupSettings.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.taskSettings,
            this.taskSecuritySettings});
          this.groupSettings.Text = "Settings";
          // 
          // taskSettings
          // 
          this.taskSettings.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskSettings.ForeColor = System.Drawing.Color.White;
          this.taskSettings.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Setiings32));
          this.taskSettings.OverForeColor = System.Drawing.Color.Red;
          this.taskSettings.Text = "Settings";
          this.taskSettings.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskSettings_Click);
          this.taskSettings.MouseLeave += new System.EventHandler(this.taskSettings_MouseLeave);
          this.taskSettings.MouseEnter += new System.EventHandler(this.taskSettings_MouseEnter);
          // 
          // taskSecuritySettings
          // 
          this.taskSecuritySettings.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskSecuritySettings.ForeColor = System.Drawing.Color.White;
          this.taskSecuritySettings.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.SecuritySettings32));
          this.taskSecuritySettings.OverForeColor = System.Drawing.Color.Red;
          this.taskSecuritySettings.Text = "Security Settings";
          this.taskSecuritySettings.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskSecuritySettings_Click);
          this.taskSecuritySettings.MouseLeave += new System.EventHandler(this.taskSecuritySettings_MouseLeave);
          this.taskSecuritySettings.MouseEnter += new System.EventHandler(this.taskSecuritySettings_MouseEnter);
          // 
          // groupMisc
          // 
          this.groupMisc.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupMisc.ForeColor = System.Drawing.Color.White;
          this.groupMisc.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.taskCurrencyRatios,
            this.taskLogons,
            this.taskWindowManager});
          this.groupMisc.Text = "Misc";
          // 
          // taskCurrencyRatios
          // 
          this.taskCurrencyRatios.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskCurrencyRatios.ForeColor = System.Drawing.Color.White;
          this.taskCurrencyRatios.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Exchange_Blue_32));
          this.taskCurrencyRatios.OverForeColor = System.Drawing.Color.Red;
          this.taskCurrencyRatios.Text = "Exchange Rates";
          this.taskCurrencyRatios.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskCurrencyRatios_Click);
          this.taskCurrencyRatios.MouseLeave += new System.EventHandler(this.taskCurrencyRatios_MouseLeave);
          this.taskCurrencyRatios.MouseEnter += new System.EventHandler(this.taskCurrencyRatios_MouseEnter);
          // 
          // taskLogons
          // 
          this.taskLogons.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskLogons.ForeColor = System.Drawing.Color.White;
          this.taskLogons.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Login32));
          this.taskLogons.OverForeColor = System.Drawing.Color.Red;
          this.taskLogons.Text = "Logons";
          this.taskLogons.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskLogons_Click);
          this.taskLogons.MouseLeave += new System.EventHandler(this.taskLogons_MouseLeave);
          this.taskLogons.MouseEnter += new System.EventHandler(this.taskLogons_MouseEnter);
          // 
          // taskWindowManager
          // 
          this.taskWindowManager.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskWindowManager.Image = ((System.Drawing.Image)(resources.GetObject("taskWindowManager.Image")));
          this.taskWindowManager.OverFont = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskWindowManager.OverForeColor = System.Drawing.Color.Red;
          this.taskWindowManager.Text = "Ablak Menedzser";
          this.taskWindowManager.Visible = false;
          this.taskWindowManager.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskWindowManager_Click);
          this.taskWindowManager.MouseLeave += new System.EventHandler(this.taskWindowManager_MouseLeave);
          this.taskWindowManager.MouseEnter += new System.EventHandler(this.taskWindowManager_MouseEnter);
          // 
          // groupSalary
          // 
          this.groupSalary.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupSalary.ForeColor = System.Drawing.Color.White;
          this.groupSalary.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.taskAccountReport});
          this.groupSalary.Text = "Salary";
          this.groupSalary.Visible = false;
          // 
          // taskAccountReport
          // 
          this.taskAccountReport.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskAccountReport.ForeColor = System.Drawing.Color.White;
          this.taskAccountReport.Image = ((System.Drawing.Image)(resources.GetObject("taskAccountReport.Image")));
          this.taskAccountReport.OverFont = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskAccountReport.OverForeColor = System.Drawing.Color.Red;
          this.taskAccountReport.Text = "Folyószámla Riport";
          this.taskAccountReport.Visible = false;
          this.taskAccountReport.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskAccountReport_Click);
          this.taskAccountReport.MouseLeave += new System.EventHandler(this.taskAccountReport_MouseLeave);
          this.taskAccountReport.MouseEnter += new System.EventHandler(this.taskAccountReport_MouseEnter);
          // 
          // smartOfficeTaskPane2
          // 
          this.smartOfficeTaskPane2.BackColor = System.Drawing.Color.Black;
          this.smartOfficeTaskPane2.Cursor = System.Windows.Forms.Cursors.Default;
          this.smartOfficeTaskPane2.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.groupCompany,
            this.groupSalary,
            this.groupPlanning,
            this.groupQuery,
            this.groupServices});
          this.smartOfficeTaskPane2.Location = new System.Drawing.Point(270, 0);
          this.smartOfficeTaskPane2.Name = "smartOfficeTaskPane2";
          this.smartOfficeTaskPane2.Size = new System.Drawing.Size(240, 588);
          this.smartOfficeTaskPane2.TabIndex = 2;
          // 
          // groupQuery
          // 
          this.groupQuery.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupQuery.ForeColor = System.Drawing.Color.White;
          this.groupQuery.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.taskReportList,
            this.taskChart});
          this.groupQuery.Text = "Query";
          // 
          // taskReportList
          // 
          this.taskReportList.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskReportList.ForeColor = System.Drawing.Color.White;
          this.taskReportList.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Reports32));
          this.taskReportList.OverForeColor = System.Drawing.Color.Red;
          this.taskReportList.Text = "Reports";
          this.taskReportList.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskReportList_Click);
          this.taskReportList.MouseLeave += new System.EventHandler(this.taskReportList_MouseLeave);
          this.taskReportList.MouseEnter += new System.EventHandler(this.taskReportList_MouseEnter);
          // 
          // taskChart
          // 
          this.taskChart.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskChart.ForeColor = System.Drawing.Color.White;
          this.taskChart.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Charts32));
          this.taskChart.OverForeColor = System.Drawing.Color.Red;
          this.taskChart.Text = "Charts";
          this.taskChart.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskChart_Click);
          this.taskChart.MouseLeave += new System.EventHandler(this.taskChart_MouseLeave);
          this.taskChart.MouseEnter += new System.EventHandler(this.taskChart_MouseEnter);
          // 
          // groupServices
          // 
          this.groupServices.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.groupServices.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.taskServices});
          this.groupServices.OverFont = new System.Drawing.Font("Trebuchet MS", 15.75F, System.Drawing.FontStyle.Bold);
          this.groupServices.Text = "Előjegyzés";
          this.groupServices.Visible = false;
          // 
          // taskServices
          // 
          this.taskServices.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.taskServices.Image = ((System.Drawing.Image)(Calmelix.Core.Properties.Resources.Schedule32));
          this.taskServices.OverFont = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Underline);
          this.taskServices.OverForeColor = System.Drawing.Color.Red;
          this.taskServices.Text = "Előjegyzés Napló";
          this.taskServices.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.taskServices_Click);
          // 
          // buttonShortcutSlider
          // 
          this.buttonShortcutSlider.BackColor = System.Drawing.Color.Black;
          this.buttonShortcutSlider.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
          this.buttonShortcutSlider.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.buttonShortcutSlider.ForeColor = System.Drawing.Color.White;
          this.buttonShortcutSlider.Location = new System.Drawing.Point(734, 0);
          this.buttonShortcutSlider.Name = "buttonShortcutSlider";
          this.buttonShortcutSlider.Size = new System.Drawing.Size(54, 23);
          this.buttonShortcutSlider.TabIndex = 5;
          this.buttonShortcutSlider.Text = "Tools >";
          this.buttonShortcutSlider.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.buttonShortcutSlider.UseVisualStyleBackColor = false;
          this.buttonShortcutSlider.Click += new System.EventHandler(this.buttonShortcutSlider_Click);
          // 
          // labelLogo
          // 
          this.labelLogo.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
          this.labelLogo.ForeColor = System.Drawing.Color.White;
          this.labelLogo.Location = new System.Drawing.Point(499, 506);
          this.labelLogo.Name = "labelLogo";
          this.labelLogo.Size = new System.Drawing.Size(289, 15);
          this.labelLogo.TabIndex = 7;
          this.labelLogo.Text = "Calmelix Business Management Suite";
          // 
          // MainMenuForm
          // 
          this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
          this.BackColor = System.Drawing.Color.Black;
          this.ClientSize = new System.Drawing.Size(790, 520);
          this.Controls.Add(this.labelLogo);
          this.Controls.Add(this.buttonShortcutSlider);
          this.Controls.Add(this.smartOfficeTaskPane2);
          this.Controls.Add(this.smartOfficeTaskPane3);
          this.Controls.Add(this.smartOfficeTaskPane1);
          this.DoubleBuffered = true;
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.KeyPreview = true;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "MainMenuForm";
          this.Opacity = 0;
          this.ShowInTaskbar = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = "Main Menu";
          this.Load += new System.EventHandler(this.MainMenuForm_Load);
          this.Closed += new System.EventHandler(this.MainMenuForm_Closed);
          this.MouseEnter += new System.EventHandler(this.MainMenuForm_MouseEnter);
          this.Resize += new System.EventHandler(this.MainMenuForResize);
          this.ResumeLayout(false);

        }
        #endregion
        
    #region Events
    /// <summary>
    /// Child of the "New Customer / Supplier" node. It opens the partner manager rather than an
    /// insert.
    /// </summary>
    private void nodePartnerNew_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartPartnerManager();
    }
    #endregion

    
    /// <summary>
    /// Each click calls Slide on the slider form created in the constructor.
    /// </summary>
    private void buttonShortcutSlider_Click(object sender, System.EventArgs e)
    {
      shortCutSliderForm.Slide();
    }

    /// <summary>
    /// Sets the same flag that MenuItemInfo sets before it shows a tip.
    /// </summary>
    private void MainMenuForm_MouseEnter(object sender, System.EventArgs e)
    {
      BubbleHelp.UserControl = true;
    }

    /// <summary>
    /// Wired to "New Payment". Its child "Payment List" opens StartPaymentList.
    /// </summary>
    private void nodePaymentMain_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartNewPayment();
    }

    private void nodePayment1_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
    {
      MainForm.Instance.StartPaymentList();
    }
    
    #region Quick tips
    /// <summary>
    /// Group headers get their own tips, anchored at the group rather than at one of its items.
    /// </summary>
    private void groupInvoice_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( groupInvoice ), "GroupInvoice");            
    }

    private void groupInvoice_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void groupAccounting_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( groupAccounting ), "GroupAccounting");            
    }
  
    private void groupAccounting_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }
    
    private void taskDashboard_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( taskDashboard ), "Dashboard");            
    }
    
    private void taskDashboard_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }
    
    private void groupPlanning_MouseEnter(object sender, System.EventArgs e)
    {
      // The resource key is used exactly as spelled. A resource must carry this name plus the
      // language suffix for the tip to appear.
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( groupPlanning ), "GroupAnalitcs");      
    }
    
    private void groupPlanning_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }
    #endregion
    private void nodePartnerNew_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodePartnerNew), "PartnerManager");
    }

    private void nodePartnerNew_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodePaymentMain_MouseEnter(object sender, System.EventArgs e)
    {
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodePaymentMain), "NewPayment");
    }

    private void nodePaymentMain_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    private void nodePayment1_MouseEnter(object sender, System.EventArgs e)
    {
      // The "Payment List" node uses the "NewList" resource key for its tip.
      MenuItemInfo( MainMenuForm.GetTipTargetPoint( nodePayment1), "NewList");
    }

    private void nodePayment1_MouseLeave(object sender, System.EventArgs e)
    {
      MenuItemInfo( new Point(), "Default");
    }

    #region Attributes
    /// <summary>
    /// Parent node for the payment items, and part of the Invoice group.
    /// </summary>
    private Xceed.SmartUI.Controls.TreeView.Node        nodePaymentMain;
    private Xceed.SmartUI.Controls.TreeView.Node        nodePayment1;
    /// <summary>
    /// Public and created in the constructor, so it exists before the Tools button can be clicked.
    /// </summary>
    public MainMenuSliderForm shortCutSliderForm;
    /// <summary>
    /// "Tools &gt;" button placed at the top right of the form. Its click runs
    /// buttonShortcutSlider_Click.
    /// </summary>
    private System.Windows.Forms.Button buttonShortcutSlider;
    /// <summary>
    /// After construction it shows the main window's title instead of its designer text.
    /// </summary>
    private System.Windows.Forms.Label labelLogo;
    #endregion
  }
}
