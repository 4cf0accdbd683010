/*
 * Shows and edits one company's settings in grids spread over two outer tabs. The APA pages sit on
 * the inherited filter tab and the APO invoice status page on the list tab, and the form can be
 * narrowed to a single page by name. The constructor looks up a ClientInfo per grid, registers
 * SaveDataSet and FillDataSet with TabBase for save, requery and filter changes, binds the grids
 * and loads the module checkboxes. FillDataSet first settles which pages exist through
 * AddRemoveTabPages, using pageName and the module flags in Settings. It then loads only the grids
 * whose page is present, either by copying rows out of DataPool caches (mostly filtered to the
 * company with CopyWhere) or by running a ClientInfo query through the shared DataAdapter with a
 * COMPANY_ID view parameter. SaveDataSet writes each grid back, some through IO helper classes and
 * the booking grids row by row through DataLayer, then copies the checkbox states into Settings,
 * saves them and reloads.
 */
namespace Calmelix.Core
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Data.Common;
  using System.Data;


  using Xceed.Grid;
  using DataRow = System.Data.DataRow;
  /// <summary>
  /// Settings screen for one company at a time. The "filter" tab holds the APA settings pages and
  /// the "list" tab holds the APO settings pages. When a page name is given, the form shows only
  /// that single page.
  /// </summary>
  public class SettingsForm : TabBase
  {
    /// <summary>
    /// The constructor fills these from ClientInfos by key. The Load methods build the adapter's
    /// command text from their Select, DataSource and, for some, OrderBy parts, and the booking
    /// saves use DataSource as the name of the table they walk.
    /// </summary>
    private ClientInfo clientInfoSalaryTypes_;
    private ClientInfo clientInfoBankAccounts_;
    private ClientInfo clientInfoServices_;
    private ClientInfo clientInfoEmployeesServices_;
    private ClientInfo clientInfoServicesInterval_;
    private ClientInfo clientInfoEmployeesInterval_;
    private ClientInfo clientInfoProjectStatii_;
    private ClientInfo clientInfoTaxPercents_;
    private ClientInfo clientInfoBillStatii_;
    private ClientInfo clientInfoNaturalBillTypes_;
    private ClientInfo clientInfoCompanySettings_;
    private ClientInfo clientInfoItems_;

    /// <summary>
    /// The row-by-row saves keep the row they are working on in one of these fields. In the four
    /// booking saves the catch block rejects the changes of that row.
    /// </summary>
    private DataRow salaryTypeRow;
    private DataRow bankAccountRow;
    private DataRow servicesRow;
    private DataRow employeesservicesRow;
    private DataRow servicesintervalRow;
    private DataRow employeesintervalRow;
    private DataRow taxPercentRow;
    private DataRow billStatusRow;
    private DataRow projectStatusRow;
    private DataRow naturalBillTypeRow;
    private DataRow companySettingsRow;
    private DataRow itemRow;

    /// <summary>
    /// Designer controls. tabControlAPASettings is placed on the inherited filter page and
    /// tabControlAPOSettings on the list page. The four booking grids sit on pages of
    /// tabControlBookings, which is itself a page of the APA control.
    /// </summary>
    private System.Windows.Forms.TabControl tabControlAPASettings;
    private System.Windows.Forms.TabControl tabControlAPOSettings;
    private System.Windows.Forms.TabPage tabPageBankAccounts;
    private System.Windows.Forms.TabPage tabPageServices;
    private System.Windows.Forms.TabPage tabPageSalaryTypes;
    private System.Windows.Forms.TabPage tabPageNaturalBillTypes;
    private System.Windows.Forms.TabPage tabPageProjectStatii;
    private System.Windows.Forms.TabPage tabPageCompanySettings;
    private System.Windows.Forms.TabPage tabPageTaxPercents;
    private System.Windows.Forms.TabPage tabPageEmployeesServices;
    private System.Windows.Forms.ImageList imagelistSettings;
    private Calmelix.Core.Controls.CSDataGrid gridControlBankAccounts;
    private Calmelix.Core.Controls.CSDataGrid gridControlTaxPercents;
    private Calmelix.Core.Controls.CSDataGrid gridControlSalaryTypes;
    private Calmelix.Core.Controls.CSDataGrid gridControlNaturalBillTypes;
    private Calmelix.Core.Controls.CSDataGrid gridControlProjectStatii;
    private Calmelix.Core.Controls.CSDataGrid gridControlCompanySettings;
    private Calmelix.Core.Controls.CSDataGrid gridControlServices;
    private Calmelix.Core.Controls.CSDataGrid gridControlEmployeesServices;
    private TabPage tabPageServicesInterval;
    private TabPage tabPageEmployeesInterval;
    private Calmelix.Core.Controls.CSDataGrid gridControlServicesInterval;
    private Calmelix.Core.Controls.CSDataGrid gridControlEmployeesInterval;
    private TabPage tabPageItems;
    private TabPage tabPageBillStatii;
    private TabPage tabpageBookings;
    private TabControl tabControlBookings;
    private Calmelix.Core.Controls.CSDataGrid gridControlItems;
    private Calmelix.Core.Controls.CSDataGrid gridControlBillStatii;
    private TabPage tabPageModules;
    private Calmelix.Core.Controls.CSModulesSettings csModulesSettings1;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Empty means full mode. Any other value switches AddRemoveTabPages, SettingsForm_Load and
    /// SettingsForm_Closing to their single-page behaviour.
    /// </summary>
    private string pageName = string.Empty;

    /// <summary>
    /// Opens the form in single-page mode. The recognised names are "BankAccount", "ProjectStatus",
    /// "Item" and "BillStatus". Any other non-empty name still strips the form down to the pages
    /// that are always kept.
    /// </summary>
    public SettingsForm(string pagename)
    {
      // Set before Constructor runs, so every later check of pageName already sees the requested
      // page.
      pageName = pagename;
      Constructor();
    }

    /// <summary>
    /// Full mode: pageName stays empty, so the pages follow the module flags in Settings and the
    /// form maximizes when it loads.
    /// </summary>
    public SettingsForm()
    {
      Constructor();
    }
    /// <summary>
    /// Shared body of both constructors. An exception anywhere in it goes to Log when a Log
    /// instance exists, and the constructor still returns normally with whatever had been set up
    /// before the failure.
    /// </summary>
    private void Constructor()
    {
      try
      {
        InitializeComponent();
        // Without a main form instance nothing beyond the designer layout is set up. The
        // ClientInfo fields then stay null, and BindControls is never reached.
        if ((MainForm.Instance != null))
        {
          // Paired with the EndJob at the end of this block. An exception in between skips that
          // EndJob, and the catch only passes the exception on to Log.
          Log.Instance.BeginJob(Log.Instance.GetClientMessage("Opening settings ..."));
          // The keys must exist in the ClientInfoCollection. The objects fetched here are handed
          // to the grids in BindControls and supply the query parts in the Load methods, so the
          // lookups have to come first.
          clientInfoSalaryTypes_ = ClientInfos.Instance.ClientInfoCollection["SALARY_TYPES_APA"];
          clientInfoBankAccounts_ = ClientInfos.Instance.ClientInfoCollection["BANK_ACCOUNTS"];
          clientInfoProjectStatii_ = ClientInfos.Instance.ClientInfoCollection["PROJECT_STATII"];
          clientInfoCompanySettings_ = ClientInfos.Instance.ClientInfoCollection["COMPANY_SETTINGS"];
          clientInfoNaturalBillTypes_ = ClientInfos.Instance.ClientInfoCollection["NATURAL_BILL_TYPES"];
          clientInfoTaxPercents_ = ClientInfos.Instance.ClientInfoCollection["TAX_PERCENTS"];
          clientInfoItems_ = ClientInfos.Instance.ClientInfoCollection["ITEM_TYPES"];
          clientInfoServices_ = ClientInfos.Instance.ClientInfoCollection["SERVICES"];
          clientInfoEmployeesServices_ = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_SERVICES"];
          clientInfoServicesInterval_ = ClientInfos.Instance.ClientInfoCollection["SERVICES_INTERVAL"];
          clientInfoEmployeesInterval_ = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_INTERVAL"];
          clientInfoBillStatii_ = ClientInfos.Instance.ClientInfoCollection["BILL_STATII"];

          // Both outer tabs save through the same handler, so a save always writes every grid,
          // whichever tab is showing.
          this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.SaveDataSet), TabBase.MethodType.Save);
          this.AddMethod(this.Tabs("list"), new System.EventHandler(this.SaveDataSet), TabBase.MethodType.Save);
          // Requery and FilterChanged on both tabs go to FillDataSet. A non-null EventArgs from
          // those calls makes FillDataSet requery everything, while the internal calls in this
          // form pass null.
          this.AddMethod(this.Tabs("list"), new System.EventHandler(this.FillDataSet), TabBase.MethodType.Requery);
          this.AddMethod(this.Tabs("list"), new System.EventHandler(this.FillDataSet), TabBase.MethodType.FilterChanged);
          this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.FillDataSet), TabBase.MethodType.Requery);
          this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.FillDataSet), TabBase.MethodType.FilterChanged);

          // The label and combo come from TabBase. The combo lists the companies and is filled in
          // BindControls.
          labelFilter.Text = "Cégek -->";
          if ((MainForm.Instance != null))
          {
            this.comboBoxFilter.ImageList = MainForm.Instance.imageListFilter;
          }

          // Only the filter (APA) and list (APO) tabs of TabBase remain after this.
          this.RemoveTab("view");

          // HasRole returns a double, and 0 counts as not having the role. Without the APO role
          // the invoice status grid is hidden, also when its data comes, but it is still saved if it holds a DataSet.
          if (DataLayer.Instance.HasRole("APO").Equals(0d))
          {
            gridControlBillStatii.Visible = false;
            gridControlBillStatii.AlwaysInvisible = true;
          }

          this.SelectTab("filter");

          // The Modules page is selected first, so the first page that needs data is loaded only
          // when the user switches tabs.
          tabControlAPASettings.SelectedTab = tabPageModules;
          // Titles are set for every grid except the tax percent grid.
          gridControlItems.TitleRow.Text = "Cikkek";
          gridControlBillStatii.TitleRow.Text = "Számla Státuszok";
          gridControlEmployeesInterval.TitleRow.Text = "Alkalmazott jelenlét";
          gridControlServicesInterval.TitleRow.Text = "Működési intervallumok";
          gridControlServices.TitleRow.Text = "Szolgáltatások";
          gridControlSalaryTypes.TitleRow.Text = "Juttatás Típusok";
          gridControlBankAccounts.TitleRow.Text = "Bankszámlák";
          gridControlProjectStatii.TitleRow.Text = "Folder Státuszok";
          gridControlEmployeesServices.TitleRow.Text = "Alkalmazottak - Szolgáltatások";
          gridControlCompanySettings.TitleRow.Text = "Beállítások";
          gridControlNaturalBillTypes.TitleRow.Text = "Változótípusok";
          // Only these five grids get negative placeholder keys from this form when a new row
          // starts.
          gridControlItems.InitializingNewDataRow += new InitializingNewDataRowEventHandler(this.gridControlItems_InitializingNewDataRow);
          gridControlBillStatii.InitializingNewDataRow += new InitializingNewDataRowEventHandler(this.gridControlBillStatii_InitializingNewDataRow);
          gridControlBankAccounts.InitializingNewDataRow += new InitializingNewDataRowEventHandler(this.gridControlBankAccounts_InitializingNewDataRow);
          gridControlNaturalBillTypes.InitializingNewDataRow += new InitializingNewDataRowEventHandler(this.gridControlNaturalBillTypes_InitializingNewDataRow);
          gridControlProjectStatii.InitializingNewDataRow += new InitializingNewDataRowEventHandler(gridControlProjectStatii_InitializingNewDataRow);
          this.SetClientUIProperties("SettingsForm", false);

          tabPageModules.Text = "Modules";
          // Must follow the ClientInfo lookups, because BindControls hands those objects to the
          // grids and changes their Where text.
          this.BindControls();

          // Loads the module checkboxes from the current Settings after the controls are bound.
          // ModulesSettings_to_Settings later reads them back.
          Settings_to_ModulesSettings();
          Log.Instance.EndJob();
        }
      }
      catch (System.Exception e)
      {
        if ((Log.Instance != null))
        {
          Log.Instance.HandleException(e);
        }
      }
    }
    /// <summary>
    /// A new row gets a placeholder key: the next sequence value, negated. For example, if the
    /// sequence returns 57, the new row gets -57. This keeps keys unique inside the grid before the
    /// row has been saved.
    /// </summary>
    private void gridControlProjectStatii_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
    {
      ((Xceed.Grid.CellRow)e.DataRow).Cells["PROJECT_STATUS_ID"].Value = -1 * DataPool.Instance.CSeq_Bill_ID_Next();
    }
    /// <summary>
    /// Same negated-sequence placeholder as the folder status handler, written to
    /// NATURAL_BILL_TYPE_ID. All five handlers draw from CSeq_Bill_ID_Next, so the placeholders
    /// come from one sequence shared across the tables.
    /// </summary>
    private void gridControlNaturalBillTypes_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
    {
      ((Xceed.Grid.CellRow)e.DataRow).Cells["NATURAL_BILL_TYPE_ID"].Value = -1 * DataPool.Instance.CSeq_Bill_ID_Next();
    }
    /// <summary>
    /// Placeholder BANK_ACCOUNT_ID, for example -58 when the sequence returns 58.
    /// </summary>
    private void gridControlBankAccounts_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
    {
      ((Xceed.Grid.CellRow)e.DataRow).Cells["BANK_ACCOUNT_ID"].Value = -1 * DataPool.Instance.CSeq_Bill_ID_Next();
    }
    /// <summary>
    /// BILL_STATUS is a string column, so the negated sequence value is stored as text, for example
    /// "-57".
    /// </summary>
    private void gridControlBillStatii_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
    {
      ((Xceed.Grid.CellRow)e.DataRow).Cells["BILL_STATUS"].Value = (-1 * DataPool.Instance.CSeq_Bill_ID_Next()).ToString();
    }
    /// <summary>
    /// Placeholder ITEM_ID, built the same way as the other numeric keys.
    /// </summary>
    private void gridControlItems_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
    {
      ((Xceed.Grid.CellRow)e.DataRow).Cells["ITEM_ID"].Value = -1 * DataPool.Instance.CSeq_Bill_ID_Next();
    }

    /// <summary>
    /// Disposes the designer container and its components, then lets the base class release the
    /// rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region OnEvents
    /// <summary>
    /// Only the full settings form triggers this refresh. A single-page instance closes without
    /// reloading UI data or rebuilding the menu, because module flags can only change in full mode.
    /// </summary>
    private void SettingsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (pageName == string.Empty)
      {
        // Reloads the UI and client message data and sets ShowInfoBoxes to -1. It then rebuilds
        // the main menu before closing it and showing it again if all windows are minimized, so
        // module flags saved in this form show up in the menu.
        DataPool.Instance.Requery("UI;ClientMsg;");
        DataPool.Instance.ShowInfoBoxes = -1;
        MainForm.Instance.SetupMenu();
        MainForm.Instance.CloseMainMenu();
        MainForm.Instance.ShowMainMenuIfAllMinimalized();
      }
    }
    /// <summary>
    /// Only forwards to the base implementation.
    /// </summary>
    public override void OnTabBaseActivate()
    {
      base.OnTabBaseActivate();
    }
    /// <summary>
    /// Gathers tutorial pointer positions from the form and from each grid listed here. Grids not
    /// listed take no part.
    /// </summary>
    public override void GetScreenCoordinateOf(string pointName)
    {
      #region UI tutorial
      base.GetScreenCoordinateOf(pointName);
      gridControlBankAccounts.GetScreenCoordinateOf(pointName);
      gridControlBillStatii.GetScreenCoordinateOf(pointName);
      gridControlCompanySettings.GetScreenCoordinateOf(pointName);
      gridControlItems.GetScreenCoordinateOf(pointName);
      gridControlNaturalBillTypes.GetScreenCoordinateOf(pointName);
      gridControlProjectStatii.GetScreenCoordinateOf(pointName);
      gridControlSalaryTypes.GetScreenCoordinateOf(pointName);
      #endregion
    }
    #endregion OnEvents

    #region ReferencedEvent
    /// <summary>
    /// Fills the company filter and attaches each grid to its ClientInfo. For several grids the
    /// data is loaded later by the Load methods, not here.
    /// </summary>
    protected void BindControls()
    {
      // Closes the drop-down before clearing it. The list is then rebuilt from the first Companies
      // table, with each item carrying COMPANY_ID as its id, COMPANY_NAME as its text and image
      // index 4.
      comboBoxFilter.DroppedDown = false;
      comboBoxFilter.Items.Clear();
      foreach (DataRow dataRowCompany in DataPool.Instance.Companies.Tables[0].Rows)
      {
        comboBoxFilter.Items.Add(new Calmelix.Core.Controls.ComboBoxImageItem(Convert.ToInt32(dataRowCompany["COMPANY_ID"]), dataRowCompany["COMPANY_NAME"].ToString(), 4, string.Empty));
      }
      // Preselects the current company. FillDataSet later compares this selection with
      // CurrentCompanyId to detect a change of company.
      comboBoxFilter.SelectedItemID = Settings.Instance.CurrentCompanyId;
      // With a single company there is nothing to choose, so the filter combo is hidden.
      if (comboBoxFilter.Items.Count == 1)
      {
        ComboBoxFilter_Visible = false;
      }
      else
      {
        ComboBoxFilter_Visible = true;
        // With several companies the favourites button is hidden. With one company it is left as
        // it was.
        buttonFavoriteList.Visible = false;
      }
      // The condition matches no rows. The grid therefore picks up the ClientInfo structure
      // without fetching data, and the filter is cleared afterwards so later queries are not
      // limited by it.
      clientInfoBankAccounts_.Where = " where 1=2 ";
      gridControlBankAccounts.ClientInfo = clientInfoBankAccounts_;
      clientInfoBankAccounts_.Where = "";
      gridControlBankAccounts.HasGroupByRow = false;

      clientInfoSalaryTypes_.Where = " where 1=2 ";
      gridControlSalaryTypes.ClientInfo = clientInfoSalaryTypes_;
      // LoadSalaryTypes builds its command from Select, DataSource and OrderBy only, so the Where
      // left on this ClientInfo does not enter that query.
      clientInfoSalaryTypes_.Where = " where 1=2 ";

      gridControlSalaryTypes.HasGroupByRow = false;
      gridControlProjectStatii.HasGroupByRow = false;

      // The tax percent page is always taken out of the tab control. Its load and save methods are
      // not called from the load and save flow.
      tabControlAPASettings.TabPages.Remove(tabPageTaxPercents);

      // The booking grids are bound only while the services module is on. With the module off they
      // keep no ClientInfo.
      if (Settings.Instance.moduleServicesActive)
      {
        // The booking Load methods call Clear on the DataSet these grids already hold, so they
        // depend on that DataSet existing. A null one ends in their catch block.
        gridControlServices.ClientInfo = clientInfoServices_;
        gridControlServices.HasGroupByRow = false;

        gridControlEmployeesServices.ClientInfo = clientInfoEmployeesServices_;
        gridControlEmployeesServices.HasGroupByRow = false;

        gridControlServicesInterval.ClientInfo = clientInfoServicesInterval_;
        gridControlServicesInterval.HasGroupByRow = false;

        gridControlEmployeesInterval.ClientInfo = clientInfoEmployeesInterval_;
        gridControlEmployeesInterval.HasGroupByRow = false;
      }

      clientInfoCompanySettings_.Where = " where 1=2";
      gridControlCompanySettings.ClientInfo = clientInfoCompanySettings_;
      clientInfoCompanySettings_.Where = "";

      // Sorts the company settings by the second column, ascending. The grid also shows a group-by
      // row, and no insertion row, so no settings rows can be added here.
      gridControlCompanySettings.SortedColumns.Add(gridControlCompanySettings.Columns[1], true);
      gridControlCompanySettings.HasGroupByRow = true;
      gridControlCompanySettings.HasInsertionRow = false;

      // The item, folder status and variable type grids get no ClientInfo here. Their Load methods
      // set the DataSet and ClientView directly.
      gridControlNaturalBillTypes.HasGroupByRow = false;

      // Bound with the ClientInfo as it stands, without the no-rows Where step. The rows come
      // later from LoadBillStatii.
      gridControlBillStatii.ClientInfo = clientInfoBillStatii_;
      gridControlBillStatii.HasGroupByRow = false;

      // Items keep a group-by row and an insertion row, so new items can be entered. Each new item
      // gets a placeholder ITEM_ID from its new-row handler.
      gridControlItems.HasGroupByRow = true;
      gridControlItems.HasInsertionRow = true;
    }

    /// <summary>
    /// Decides which settings pages are shown. In single-page mode it keeps only the requested
    /// page. In full mode it follows the module flags in Settings.
    /// </summary>
    private void AddRemoveTabPages()
    {
      try
      {
        // The handler is detached while pages are added or removed. Each change can fire
        // SelectedIndexChanged, which would call FillDataSet, and that calls back into this
        // method. The finally block attaches the handler again even if an error occurs.
        this.tabControlAPASettings.SelectedIndexChanged -= new System.EventHandler(this.tabControlAPASettings_SelectedIndexChanged);
        this.tabControlAPASettings.SelectedIndexChanged -= new System.EventHandler(this.tabControlAPASettings_SelectedIndexChanged);
        // Single-page mode. The company settings, modules, salary, bookings and variable type
        // pages are always removed here.
        if (pageName != string.Empty)
        {
          // Worked example for "Item": bank accounts, company settings, folder statuses, modules,
          // salary, bookings and variable types are removed, only the item page stays on the APA
          // tab, and the list tab is removed.
          if (pageName != "BankAccount")
          {
            this.tabControlAPASettings.TabPages.Remove(this.tabPageBankAccounts);
          }

          this.tabControlAPASettings.TabPages.Remove(this.tabPageCompanySettings);
          if (pageName != "ProjectStatus")
          {
            this.tabControlAPASettings.TabPages.Remove(this.tabPageProjectStatii);
          }

          this.tabControlAPASettings.TabPages.Remove(this.tabPageModules);
          this.tabControlAPASettings.TabPages.Remove(this.tabPageSalaryTypes);

          this.tabControlAPASettings.TabPages.Remove(this.tabpageBookings);
          this.tabControlAPASettings.TabPages.Remove(this.tabPageNaturalBillTypes);

          if (pageName != "Item")
          {
            this.tabControlAPASettings.TabPages.Remove(this.tabPageItems);
          }
          // Only "BillStatus" keeps the APO (list) tab, and then the APA (filter) tab is removed.
          // Every other page name drops the list tab.
          if (pageName != "BillStatus")
          {
            // Removing the list tab also takes the invoice status grid out of view. FillDataSet
            // checks for this tab before it loads that grid.
            this.tabControl.TabPages.Remove(this.list);
          }
          else
          {
            this.tabControl.TabPages.Remove(this.filter);
          }
        }
        else
        {
          // Pages are added only when missing, because this runs on every load and a duplicate Add
          // would show the page twice.
          if (Settings.Instance.moduleSalaryActive)
          {
            if (!this.tabControlAPASettings.TabPages.Contains(this.tabPageSalaryTypes))
            {
              // Add appends, so a page that is switched back on appears at the end of the tab row
              // rather than in its designer position.
              this.tabControlAPASettings.TabPages.Add(this.tabPageSalaryTypes);
            }
          }
          else
          {
            // Remove is called on every load, even when the page is already gone. Removing a page
            // that is not in the collection leaves the collection unchanged.
            this.tabControlAPASettings.TabPages.Remove(this.tabPageSalaryTypes);
          }
          // Unlike the salary and variable type pages, the bookings page is never added back here,
          // so it reappears only in a new form instance.
          if (!Settings.Instance.moduleServicesActive)
          {
            this.tabControlAPASettings.TabPages.Remove(this.tabpageBookings);
          }
          if (Settings.Instance.moduleVariablesActive)
          {
            if (!this.tabControlAPASettings.TabPages.Contains(this.tabPageNaturalBillTypes))
            {
              this.tabControlAPASettings.TabPages.Add(this.tabPageNaturalBillTypes);
            }
          }
          else
          {
            this.tabControlAPASettings.TabPages.Remove(this.tabPageNaturalBillTypes);
          }

          // The item catalogue page is always shown in full mode, whatever the stock module flag
          // says.
          if (!this.tabControlAPASettings.TabPages.Contains(this.tabPageItems))
          {
            this.tabControlAPASettings.TabPages.Add(this.tabPageItems);
          }
        }
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        this.tabControlAPASettings.SelectedIndexChanged += new System.EventHandler(this.tabControlAPASettings_SelectedIndexChanged);
      }
    }
    /// <summary>
    /// Copies the checkbox states into Settings, but only in full mode, since only full mode keeps
    /// the company settings page. In single-page mode the module flags are never overwritten from
    /// the hidden checkboxes.
    /// </summary>
    private void ModulesSettings_to_Settings()
    {
      if (this.tabControlAPASettings.TabPages.Contains(this.tabPageCompanySettings))
      {
        // The pairing follows these lines, not the names: checkBoxAnalysis feeds
        // moduleVariablesActive and checkBoxStock feeds moduleItemActive.
        Settings.Instance.moduleVariablesActive = csModulesSettings1.checkBoxAnalysis.Checked;
        Settings.Instance.moduleSalaryActive = csModulesSettings1.checkBoxSalary.Checked;
        Settings.Instance.moduleServicesActive = csModulesSettings1.checkBoxServices.Checked;
        Settings.Instance.moduleItemActive = csModulesSettings1.checkBoxStock.Checked;
        Settings.Instance.moduleQueryActive = csModulesSettings1.checkBoxQuery.Checked;
        Settings.Instance.moduleAccountingActive = csModulesSettings1.checkBoxAccounting.Checked;
        Settings.Instance.moduleInvoiceAdvanced = csModulesSettings1.checkBoxInvoiceAdvanced.Checked;
        Settings.Instance.moduleDocuments = csModulesSettings1.checkBoxDocuments.Checked;
        Settings.Instance.moduleEmployee = csModulesSettings1.checkBoxEmployee.Checked;
        Settings.Instance.moduleProjectsAdvanced = csModulesSettings1.checkBoxProjectsAdvanced.Checked;
      }
    }
    /// <summary>
    /// Mirror of ModulesSettings_to_Settings. Both must list the same flag and checkbox pairs, or a
    /// flag would be lost on the round trip.
    /// </summary>
    private void Settings_to_ModulesSettings()
    {
      csModulesSettings1.checkBoxAnalysis.Checked = Settings.Instance.moduleVariablesActive;
      csModulesSettings1.checkBoxSalary.Checked = Settings.Instance.moduleSalaryActive;
      csModulesSettings1.checkBoxServices.Checked = Settings.Instance.moduleServicesActive;
      csModulesSettings1.checkBoxStock.Checked = Settings.Instance.moduleItemActive;
      csModulesSettings1.checkBoxQuery.Checked = Settings.Instance.moduleQueryActive;
      csModulesSettings1.checkBoxAccounting.Checked = Settings.Instance.moduleAccountingActive;
      csModulesSettings1.checkBoxInvoiceAdvanced.Checked = Settings.Instance.moduleInvoiceAdvanced;
      csModulesSettings1.checkBoxDocuments.Checked = Settings.Instance.moduleDocuments;
      csModulesSettings1.checkBoxEmployee.Checked = Settings.Instance.moduleEmployee;
      csModulesSettings1.checkBoxProjectsAdvanced.Checked = Settings.Instance.moduleProjectsAdvanced;
    }

    /// <summary>
    /// Returns a new table with the source schema holding only the rows that match the filter
    /// expression. An empty match gives an empty table with the same columns. The rows are
    /// imported, so editing the grid leaves the DataPool table untouched until it is saved and
    /// requeried.
    /// </summary>
    private DataTable CopyWhere(DataTable sourceDataTable, string whereCriteria)
    {
      // Clone copies the columns, constraints and table name but no rows.
      DataTable returnDataTable = sourceDataTable.Clone();
      // Select takes a DataColumn filter expression such as "COMPANY_ID = 3". An invalid
      // expression throws, and the callers' catch blocks log it.
      foreach (DataRow row in sourceDataTable.Select(whereCriteria))
      {
        // ImportRow carries over each row's values, original version and row state.
        returnDataTable.ImportRow(row);
      }
      return returnDataTable;
    }

    /// <summary>
    /// A change of company requeries the tab currently selected. FillDataSet then notices the new
    /// company id.
    /// </summary>
    protected override bool OnFilterChanged()
    {
      // Both outer tabs register FillDataSet as their Requery handler, so this reload runs
      // FillDataSet whichever tab is selected.
      this.InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), TabBase.MethodType.Requery);
      return true;
    }

    /// <summary>
    /// A null EventArgs marks an internal call, after a save or a tab switch. In that case the data
    /// is reloaded only if the company changed or a grid has never been given a view.
    /// </summary>
    protected void FillDataSet(object sender, System.EventArgs e)
    {
      // Example: a Requery from TabBase with non-null args reloads every present grid, while a tab
      // switch with the same company loads only the grids whose ClientView is still null.
      bool doReQuery = true;
      if ((e == null))
      {
        doReQuery = false;
      }
      Log.Instance.BeginJob(Log.Instance.GetClientMessage("Loading settings ..."));
      // The visible pages are fixed first, because every load below checks whether its page is
      // present.
      this.AddRemoveTabPages();
      // A change of company always forces a full requery, even on an internal call, so no grid
      // keeps rows of the previous company.
      if ((Settings.Instance.CurrentCompanyId != Convert.ToInt32(this.comboBoxFilter.SelectedItemID)))
      {
        // Example: if the combo moved from company 3 to company 5, even a tab switch with null
        // args stores 5 here and then reloads everything.
        Settings.Instance.CurrentCompanyId = Convert.ToInt32(this.comboBoxFilter.SelectedItemID);
        doReQuery = true;
      }
      if (doReQuery)
      {
        // Runs before the Load calls below, several of which copy their rows from DataPool tables
        // instead of querying the database themselves.
        DataPool.Instance.Requery();
        // After a requery the checkboxes are refreshed from the reloaded Settings.
        this.Settings_to_ModulesSettings();
      }
      if (((Settings.Instance.moduleSalaryActive) && (this.tabControlAPASettings.TabPages.Contains(this.tabPageSalaryTypes))))
      {
        // A null ClientView means the grid has never been loaded. This happens when a module is
        // switched on and its page appears for the first time.
        if ((doReQuery || (gridControlSalaryTypes.ClientView == null)))
        {
          this.LoadSalaryTypes();
        }
      }
      // Bank accounts and folder statuses are reloaded only on a requery. Until then they keep
      // their current rows and unsaved edits.
      if (doReQuery)
      {
        if (this.tabControlAPASettings.TabPages.Contains(this.tabPageBankAccounts))
        {
          this.LoadBankAccounts();
        }
        if (this.tabControlAPASettings.TabPages.Contains(this.tabPageProjectStatii))
        {
          this.LoadProjectStatii();
        }
      }
      if (Settings.Instance.moduleServicesActive)
      {
        if ((doReQuery || (gridControlServices.ClientView == null)))
        {
          // The four booking grids are loaded together, when the bookings page (which holds the
          // services page) is shown.
          if (this.tabControlAPASettings.TabPages.Contains(this.tabpageBookings))
          {
            this.LoadServices();
            this.LoadEmployeesServices();
            this.LoadServicesInterval();
            this.LoadEmployeesInterval();
          }
        }
      }
      // Company settings have no ClientView check, so an internal reload never fills this grid for
      // the first time.
      if (((doReQuery) && (this.tabControlAPASettings.TabPages.Contains(this.tabPageCompanySettings))))
      {
        this.LoadCompanySettings();
      }
      if ((Settings.Instance.moduleVariablesActive))
      {
        if ((doReQuery || (gridControlNaturalBillTypes.ClientView == null)))
        {
          if ((this.tabControlAPASettings.TabPages.Contains(this.tabPageNaturalBillTypes)))
          {
            LoadNaturalBillTypes();
          }
        }
      }
      // Invoice statuses load only when the APO tab is still present.
      if ((doReQuery && this.tabControl.TabPages.Contains(this.list) && this.tabControlAPOSettings.TabPages.Contains(this.tabPageBillStatii)))
        this.LoadBillStatii();

      // Items depend only on the page being present, not on a module flag.
      if ((doReQuery || gridControlItems.ClientView == null))
      {
        if ((this.tabControlAPASettings.TabPages.Contains(this.tabPageItems)))
        {
          this.LoadItems();
        }
      }

      // The module panels are enabled on every load, regardless of role or mode.
      this.csModulesSettings1.panelAnalysis.Enabled = true;
      this.csModulesSettings1.panelSalary.Enabled = true;
      this.csModulesSettings1.panelServices.Enabled = true;
      this.csModulesSettings1.panelStock.Enabled = true;
      this.csModulesSettings1.panelDocuments.Enabled = true;
      this.csModulesSettings1.panelMultiUser.Enabled = true;
      this.csModulesSettings1.panelInvoiceAdvanced.Enabled = true;
      this.csModulesSettings1.panelProjectAdvanced.Enabled = true;
      // "Settings Loaded." is reported only after a real requery. The other reloads end the job
      // quietly.
      if (doReQuery)
      {
        Log.Instance.EndJob("Settings Loaded.");
      }
      else
      {
        Log.Instance.EndJob();
      }
    }

    /// <summary>
    /// Saves every grid in turn. The ternary keeps saveSuccess false once any save returns false,
    /// but still lets all the later saves run. The booking saves report their own errors and do not
    /// affect the final message.
    /// </summary>
    public override void SaveDataSet(object sender, System.EventArgs e)
    {
      bool saveSuccess = true;
      // Salary and variable types are saved only while their module is on. Bank accounts, company
      // settings, folder statuses, invoice statuses and items are saved on every call.
      if (Settings.Instance.moduleSalaryActive)
      {
        saveSuccess = this.SaveSalaryTypes() ? saveSuccess : false;
      }
      saveSuccess = this.SaveBankAccounts() ? saveSuccess : false;
      saveSuccess = this.SaveCompanySettings() ? saveSuccess : false;
      if ((Settings.Instance.moduleVariablesActive))
      {
        saveSuccess = SaveNaturalBillTypes() ? saveSuccess : false;
      }

      if (Settings.Instance.moduleServicesActive)
      {
        SaveServices();
        SaveEmployeesServices();
        SaveServicesInterval();
        SaveEmployeesInterval();
      }
      saveSuccess = SaveProjectStatii() ? saveSuccess : false;
      saveSuccess = SaveBillStatii() ? saveSuccess : false;
      saveSuccess = this.SaveItems() ? saveSuccess : false;

      // The checkbox states are copied into Settings before they are persisted, so toggled modules
      // are stored in the same save.
      ModulesSettings_to_Settings();
      DataLayer.Instance.SaveSettings();

      // Reloads with a null EventArgs, so the grids are not requeried unless the company changed.
      // The visible pages follow any module flags that were just saved.
      this.FillDataSet(this, null);
      // Any exception from expanding the groups is swallowed, so a failure there cannot stop the
      // final save message.
      try
      {
        gridControlCompanySettings.ExpandAllGroups(gridControlCompanySettings.Groups);
      }
      catch { }
      if (saveSuccess)
      {
        Log.Instance.EndJob("Settings successfully saved.");
      }
      else
      {
        Log.Instance.EndJob("Settings saved with errors.");
      }

    }
    /// <summary>
    /// Loads the salary types from the database for the current company. The company id is passed
    /// as a view parameter, and the SELECT is built from the ClientInfo parts.
    /// </summary>
    private void LoadSalaryTypes()
    {
      try
      {
        Log.Instance.BeginJob("Core-001310357");

        // init salary types
        DataLayer.Instance.SetViewParam("VP_COMPANYS_SALARY_TYPES4APA", "COMPANY_ID", Settings.Instance.CurrentCompanyId);

        DataSet dataSet = new DataSet();

        ((System.Data.Common.DbCommand)this.DataAdapter.SelectCommand).CommandText = this.clientInfoSalaryTypes_.Select + this.clientInfoSalaryTypes_.DataSource + this.clientInfoSalaryTypes_.OrderBy;

        // A fresh DataSet each time. The grid drops its previous DataSet, together with any
        // unsaved edits, when it is given this one.
        this.DataAdapter.Fill(dataSet, "salary types");
        this.gridControlSalaryTypes.DataSet = dataSet;
        // Set after the DataSet. A non-null ClientView is what FillDataSet treats as the sign that
        // this grid has been loaded.
        this.gridControlSalaryTypes.ClientView = ClientViews.Instance.ClientViewCollection["APA_SALARY_TYPES", "CORE"];

        // SALARYS_CURRENCY_TYPE offers the CURRENCY values from DataPool.Currencies.
        this.gridControlSalaryTypes.BindComboDatasource("SALARYS_CURRENCY_TYPE", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);


      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    /// <summary>
    /// Bank accounts come from the DataPool cache, filtered to the current company, not from a new
    /// query.
    /// </summary>
    private void LoadBankAccounts()
    {
      try
      {
        DataSet dataSet = new System.Data.DataSet();
        // With CurrentCompanyId 3 the filter is "COMPANY_ID = 3", and the copy keeps the table
        // name "bank accounts". Unlike most loads here, this one opens no Log job.
        dataSet.Tables.Add(CopyWhere(DataPool.Instance.BankAccounts.Tables["bank accounts"], "COMPANY_ID = " + Settings.Instance.CurrentCompanyId.ToString()));
        // Constraints are switched off so rows can be edited and added in the grid without the
        // copied schema rejecting them before save.
        dataSet.EnforceConstraints = false;
        this.gridControlBankAccounts.DataSet = dataSet;
        this.gridControlBankAccounts.ClientView = ClientViews.Instance.ClientViewCollection["Settings", "BANK_ACCOUNT"];

        gridControlBankAccounts.BindComboDatasource("BANK_ACCOUNT_CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);

      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
    }
    private void LoadServices()
    {
      try
      {
        Log.Instance.BeginJob("Core-001312086");

        // init services
        DataLayer.Instance.SetViewParam("VP_COMPANYS_SERVICES", "COMPANY_ID", Settings.Instance.CurrentCompanyId);

        // The existing DataSet is cleared and refilled, so the grid keeps the same DataSet object
        // between reloads.
        gridControlServices.DataSet.Clear();
        ((System.Data.Common.DbCommand)this.DataAdapter.SelectCommand).CommandText = this.clientInfoServices_.Select + this.clientInfoServices_.DataSource + this.clientInfoServices_.OrderBy;

        // Fill writes into the table named after DataSource, the same table name SaveServices
        // reads back.
        this.DataAdapter.Fill(gridControlServices.DataSet, this.clientInfoServices_.DataSource);
        this.gridControlServices.ClientView = ClientViews.Instance.ClientViewCollection["APA_SERVICES", "CORE"];
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    /// <summary>
    /// Folder statuses come from the DataPool cache. The table is renamed after it is copied,
    /// because the grid shows the table name.
    /// </summary>
    private void LoadProjectStatii()
    {
      try
      {
        DataSet dataSet = new System.Data.DataSet();
        // Clone keeps the source table name, which is why the copy can be looked up as
        // PROJECT_STATII on the next line.
        dataSet.Tables.Add(CopyWhere(DataPool.Instance.ProjectStatii.Tables["PROJECT_STATII"], "COMPANY_ID = " + Settings.Instance.CurrentCompanyId.ToString()));
        dataSet.Tables["PROJECT_STATII"].TableName = "folder statuses";
        dataSet.EnforceConstraints = false;
        this.gridControlProjectStatii.DataSet = dataSet;
        this.gridControlProjectStatii.DataSet = dataSet;
        this.gridControlProjectStatii.ClientView = ClientViews.Instance.ClientViewCollection["PROJECT_STATII", "CORE"];
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
    }
    private void LoadTaxPercents()
    {
      try
      {
        Log.Instance.BeginJob("Core-001313765");
        // init tax percents
        DataLayer.Instance.SetViewParam("VP_COMPANYS_TAX_PERCENT", "COMPANY_ID", Settings.Instance.CurrentCompanyId);

        gridControlTaxPercents.DataSet.Clear();
        ((System.Data.Common.DbCommand)this.DataAdapter.SelectCommand).CommandText = this.clientInfoTaxPercents_.Select + this.clientInfoTaxPercents_.DataSource;

        this.DataAdapter.Fill(gridControlTaxPercents.DataSet, this.clientInfoTaxPercents_.DataSource);
        this.gridControlTaxPercents.ClientView = ClientViews.Instance.ClientViewCollection["TAX_PERCENTS", "CORE"];
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    private void LoadEmployeesServices()
    {
      try
      {
        Log.Instance.BeginJob("Core-001314502");
        // init employees services
        DataLayer.Instance.SetViewParam("VP_COMPANYS_EMPLOYEES_SERVICES", "COMPANY_ID", Settings.Instance.CurrentCompanyId);

        gridControlEmployeesServices.DataSet.Clear();
        ((System.Data.Common.DbCommand)this.DataAdapter.SelectCommand).CommandText = this.clientInfoEmployeesServices_.Select + this.clientInfoEmployeesServices_.DataSource;

        this.DataAdapter.Fill(gridControlEmployeesServices.DataSet, this.clientInfoEmployeesServices_.DataSource);
        this.gridControlEmployeesServices.ClientView = ClientViews.Instance.ClientViewCollection["EMPLOYEES_SERVICES", "CORE"];
        // The combos show names while the cells keep the ids: EMPLOYEE_ID from DataPool.Employees
        // and SERVICE_ID from DataPool.DatasetServices.
        this.gridControlEmployeesServices.BindComboDatasource("EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
        this.gridControlEmployeesServices.BindComboDatasource("SERVICE_ID", DataPool.Instance.DatasetServices, "SERVICE_NAME", "SERVICE_ID", string.Empty, false);

      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    private void LoadServicesInterval()
    {
      try
      {
        Log.Instance.BeginJob("Core-001315695");
        // init services interval
        DataLayer.Instance.SetViewParam("VP_COMPANYS_SER_OP_INTERVALLS", "COMPANY_ID", Settings.Instance.CurrentCompanyId);

        gridControlServicesInterval.DataSet.Clear();
        ((System.Data.Common.DbCommand)this.DataAdapter.SelectCommand).CommandText = this.clientInfoServicesInterval_.Select + this.clientInfoServicesInterval_.DataSource;

        this.DataAdapter.Fill(gridControlServicesInterval.DataSet, this.clientInfoServicesInterval_.DataSource);
        this.gridControlServicesInterval.ClientView = ClientViews.Instance.ClientViewCollection["SERVICES_INTERVAL", "CORE"];
        // PROJECT_ID choices come from GetProjects("ALL_PROJECTS"), and REPEAT_RULE offers the
        // rule texts from DataPool.Intervals, storing the text itself.
        this.gridControlServicesInterval.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
        this.gridControlServicesInterval.BindComboDatasource("SERVICE_ID", DataPool.Instance.DatasetServices, "SERVICE_NAME", "SERVICE_ID", string.Empty, false);
        this.gridControlServicesInterval.BindComboDatasource("REPEAT_RULE", DataPool.Instance.Intervals, "REPEAT_RULE", "REPEAT_RULE", string.Empty, false);

      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    private void LoadEmployeesInterval()
    {
      try
      {
        Log.Instance.BeginJob("Core-001317034");
        // Mirrors LoadServicesInterval with the employee view. The combos bind EMPLOYEE_ID instead
        // of SERVICE_ID.
        DataLayer.Instance.SetViewParam("VP_COMPANYS_EMP_OP_INTERVALLS", "COMPANY_ID", Settings.Instance.CurrentCompanyId);

        gridControlEmployeesInterval.DataSet.Clear();
        ((System.Data.Common.DbCommand)this.DataAdapter.SelectCommand).CommandText = this.clientInfoEmployeesInterval_.Select + this.clientInfoEmployeesInterval_.DataSource;

        this.DataAdapter.Fill(gridControlEmployeesInterval.DataSet, this.clientInfoEmployeesInterval_.DataSource);
        this.gridControlEmployeesInterval.ClientView = ClientViews.Instance.ClientViewCollection["EMPLOYEES_INTERVAL", "CORE"];
        this.gridControlEmployeesInterval.BindComboDatasource("EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
        this.gridControlEmployeesInterval.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
        this.gridControlEmployeesInterval.BindComboDatasource("REPEAT_RULE", DataPool.Instance.Intervals, "REPEAT_RULE", "REPEAT_RULE", string.Empty, false);
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    private void LoadCompanySettings()
    {
      try
      {
        Log.Instance.BeginJob("Core-001318361");
        DataLayer.Instance.SetViewParam("VP_COMPANY_SETTINGS", "COMPANY_ID", Settings.Instance.CurrentCompanyId);

        DataSet dataSet = new DataSet();
        ((System.Data.Common.DbCommand)this.DataAdapter.SelectCommand).CommandText = this.clientInfoCompanySettings_.Select + this.clientInfoCompanySettings_.DataSource + this.clientInfoCompanySettings_.OrderBy;
        // A fresh DataSet with a table named "company settings". SaveCompanySettings later hands
        // whatever DataSet the grid holds to CompanySettingsIO.
        this.DataAdapter.Fill(dataSet, "company settings");

        this.gridControlCompanySettings.DataSet = dataSet;
        this.gridControlCompanySettings.ClientView = ClientViews.Instance.ClientViewCollection["COMPANY_SETTINGS", "CORE"];
        // The groups are expanded again after each new DataSet. A failure there is ignored, so the
        // load still ends normally.
        try
        {
          gridControlCompanySettings.ExpandAllGroups(gridControlCompanySettings.Groups);
        }
        catch { }
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    /// <summary>
    /// debugStep records how far the load got. When an exception occurs, the step number is written
    /// to the client trace log along with the message.
    /// </summary>
    private void LoadNaturalBillTypes()
    {
      // Starts at 0, so an exception from BeginJob itself is logged as step 0.
      int debugStep = 0;
      try
      {
        Log.Instance.BeginJob("Core-001319399");
        debugStep = 1;
        DataSet dataSet = new DataSet();
        debugStep = 2;
        // Only the current company's rows, for example "COMPANY_ID = 3". The copy is named
        // NATURAL_BILL_TYPES until the rename below.
        dataSet.Tables.Add(CopyWhere(DataPool.Instance.VariableTypes.Tables["NATURAL_BILL_TYPES"],
             "COMPANY_ID = " + Settings.Instance.CurrentCompanyId.ToString()));
        dataSet.Tables["NATURAL_BILL_TYPES"].TableName = "variable types";
        debugStep = 3;
        dataSet.EnforceConstraints = false;
        debugStep = 4;
        this.gridControlNaturalBillTypes.DataSet = dataSet;
        debugStep = 5;
        this.gridControlNaturalBillTypes.ClientView = ClientViews.Instance.ClientViewCollection["NATURAL_BILL_TYPES", "CORE"];
        debugStep = 6;
        debugStep = 7;
        // The TERRITORY combo shows translated labels but stores the fixed codes PROJECT, YEAR,
        // MONTH and DAY. The two arrays are matched by position.
        this.gridControlNaturalBillTypes.FillComboDatasource("TERRITORY",
          new string[] { Log.Instance.GetClientMessage("Folder"), Log.Instance.GetClientMessage("Év"), 
                  Log.Instance.GetClientMessage("Hónap"), Log.Instance.GetClientMessage("Nap") },
          new string[] { "PROJECT", "YEAR", "MONTH", "DAY" }, false);
        debugStep = 8;
      }
      catch (System.Exception e)
      {
        // Example: if binding the TERRITORY combo throws, debugStep is 7 and the trace text reads
        // "Internal: step:7, ex: " followed by the message.
        DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("C", "Internal: step:" + debugStep.ToString() + ", ex: " + e.Message, string.Empty, e.StackTrace);
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }

    /// <summary>
    /// Invoice statuses are a copy of the whole DataPool set, with no company filter.
    /// </summary>
    private void LoadBillStatii()
    {
      try
      {
        // DataSet.Copy duplicates schema and rows, so edits in the grid do not reach
        // DataPool.BillStatii.
        System.Data.DataSet dataSet = DataPool.Instance.BillStatii.Copy();
        // Renames the first table, so the copied set must contain at least one table.
        dataSet.Tables[0].TableName = "invoice statuses";
        dataSet.EnforceConstraints = false;
        this.gridControlBillStatii.DataSet = dataSet;
        this.gridControlBillStatii.ClientView = ClientViews.Instance.ClientViewCollection["BILL_STATII", "CORE"];
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
    }
    private void LoadItems()
    {
      try
      {
        Log.Instance.BeginJob("Core-001321587");
        DataSet dataSet = new DataSet();
        // The cached item table is named "catalog entries". The copy keeps that name, and
        // ItemTypeIO receives it on save.
        dataSet.Tables.Add(CopyWhere(DataPool.Instance.Items.Tables["catalog entries"],
          "COMPANY_ID = " + Settings.Instance.CurrentCompanyId.ToString()));
        dataSet.EnforceConstraints = false;
        this.gridControlItems.DataSet = dataSet;
        this.gridControlItems.ClientView = ClientViews.Instance.ClientViewCollection["ITEM_TYPES", "CORE"];
        // Binds the company, item type and employee stamp columns to combo lists from the
        // DataPool.
        this.gridControlItems.BindComboDatasource("COMPANY_ID", DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", string.Empty, false);
        this.gridControlItems.BindComboDatasource("ITEM_TYPE", DataPool.Instance.ItemTypes, "ITEM_TYPE_HUN", "ITEM_TYPE", string.Empty, false);
        this.gridControlItems.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }

    /// <summary>
    /// A grid that has never been loaded has no DataSet, and that counts as a successful save. An
    /// exception leaves the result false.
    /// </summary>
    private bool SaveSalaryTypes()
    {
      bool retValue = false;
      try
      {
        if (this.gridControlSalaryTypes.DataSet != null)
        {
          Log.Instance.BeginJob("Core-001322735");
          // Ends any cell edit still in progress, so the value being typed is part of the DataSet
          // that gets saved.
          this.gridControlSalaryTypes.FinishEditing();
          SalaryTypeIO io = new SalaryTypeIO();
          io.dataset = this.gridControlSalaryTypes.DataSet;
          // SalaryTypeIO performs the writes. The result is read from its saveSuccess field after
          // SaveDataSet returns.
          io.SaveDataSet(false);
          retValue = io.saveSuccess;
        }
        else
        {
          retValue = true;
        }
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
      return retValue;
    }
    private bool SaveBankAccounts()
    {
      bool retValue = false;
      try
      {
        if (this.gridControlBankAccounts.DataSet != null)
        {
          Log.Instance.BeginJob("Core-001324711");
          this.gridControlBankAccounts.FinishEditing();
          BankAccountIO io = new BankAccountIO();
          io.dataset = this.gridControlBankAccounts.DataSet;
          io.SaveDataSet(false);
          retValue = io.saveSuccess;
        }
        else
        {
          retValue = true;
        }
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
      return retValue;
    }
    private bool SaveItems()
    {
      bool retValue = false;
      // Has no try block of its own, so an exception from ItemTypeIO leaves this method and also
      // SaveDataSet, and the saves after it do not run.
      if (this.gridControlItems.DataSet != null)
      {
        this.gridControlItems.FinishEditing();
        ItemTypeIO io = new ItemTypeIO();
        io.dataset = this.gridControlItems.DataSet;
        io.SaveDataSet(false);
        retValue = io.saveSuccess;
      }
      else
      {
        retValue = true;
      }
      return retValue;
    }
    /// <summary>
    /// Saves the services row by row. Each row gets its own error handling, so one failing row does
    /// not stop the others; a failing row is rolled back to its last accepted values.
    /// </summary>
    private void SaveServices()
    {
      if (this.gridControlServices.DataSet != null)
      {
        // save services
        this.gridControlServices.FinishEditing();
        // Rows.Count is read again on each pass, so the bound shrinks as accepted deletions remove
        // rows. Example with rows A, deleted B, C: at i=1 B is deleted and removed, C moves to
        // index 1, i drops to 0 and then rises to 1 again, so C is still handled.
        for (int i = 0; i < (this.gridControlServices.DataSet.Tables[this.clientInfoServices_.DataSource].Rows.Count); i++)
        {
          servicesRow = this.gridControlServices.DataSet.Tables[this.clientInfoServices_.DataSource].Rows[i];
          try
          {
            if ((servicesRow.RowState == DataRowState.Added))
            {
              Log.Instance.BeginJob("Core-001329020");
              // The insert returns the database id, which replaces the placeholder SERVICE_ID in
              // the row.
              servicesRow["SERVICE_ID"] = DataLayer.Instance.InsertService(Settings.Instance.CurrentCompanyId, servicesRow["SERVICE_NAME"], servicesRow["NET_PRICE"], servicesRow["TAX_PERCENT"], servicesRow["REQUIRED_EMPLOYEES"], servicesRow["MAX_HEADCOUNT_AT_EMPLOYEE"], servicesRow["MAX_HEADCOUNT_AT_SERVICE"], servicesRow["DEFAULT_TIME_LENGTH"], servicesRow["ALLOW_NONDEFAULT_TIME_LENGTH"], servicesRow["ALLOW_JOINING_OF_SERVICE"], servicesRow["MAX_TIME_BETWEEN_SERVICES"]);
            }
            else if ((servicesRow.RowState == DataRowState.Modified))
            {
              Log.Instance.BeginJob("Core-001329771");
              DataLayer.Instance.UpdateService(servicesRow["SERVICE_ID"], servicesRow["SERVICE_NAME"], servicesRow["NET_PRICE"], servicesRow["TAX_PERCENT"], servicesRow["REQUIRED_EMPLOYEES"], servicesRow["MAX_HEADCOUNT_AT_EMPLOYEE"], servicesRow["MAX_HEADCOUNT_AT_SERVICE"], servicesRow["DEFAULT_TIME_LENGTH"], servicesRow["ALLOW_NONDEFAULT_TIME_LENGTH"], servicesRow["ALLOW_JOINING_OF_SERVICE"], servicesRow["MAX_TIME_BETWEEN_SERVICES"]);
            }
            else if ((servicesRow.RowState == DataRowState.Deleted))
            {
              Log.Instance.BeginJob("Core-001330485");
              // A deleted row only holds its key in the Original version, so the key is read from
              // there.
              DataLayer.Instance.DeleteService(servicesRow["SERVICE_ID", DataRowVersion.Original]);
              // Accepting a deleted row removes it from the table, and the next row shifts into
              // position i. Stepping i back keeps that row from being skipped.
              i--;
            }
            // Marks the row as saved, so it is skipped on the next save. For a deleted row this
            // removes it from the table.
            servicesRow.AcceptChanges();
          }
          catch (System.Exception e)
          {
            Log.Instance.HandleException(e);
            servicesRow.RejectChanges();
          }
          finally
          {
            Log.Instance.EndJob();
          }
        }
      }
    }
    /// <summary>
    /// Unlike the other IO saves, this one has no null check on the grid's DataSet and always hands
    /// it to CompanySettingsIO.
    /// </summary>
    private bool SaveCompanySettings()
    {
      bool saveState = false;
      try
      {
        Log.Instance.BeginJob("Core-001331072");
        this.gridControlCompanySettings.FinishEditing();
        CompanySettingsIO io = new CompanySettingsIO();
        io.dataset = this.gridControlCompanySettings.DataSet;
        io.SaveDataSet(false);
        saveState = io.saveSuccess;
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
      return saveState;

    }
    private void SaveTaxPercents()
    {
      try
      {
        // save tax percents
        this.gridControlTaxPercents.FinishEditing();
        for (int i = 0; i < (this.gridControlTaxPercents.DataSet.Tables[this.clientInfoTaxPercents_.DataSource].Rows.Count); i++)
        {
          taxPercentRow = this.gridControlTaxPercents.DataSet.Tables[this.clientInfoTaxPercents_.DataSource].Rows[i];
          try
          {
            if ((taxPercentRow.RowState == DataRowState.Added))
            {
              Log.Instance.BeginJob("Core-001332696");
              DataLayer.Instance.InsertTaxPercent(Settings.Instance.CurrentCompanyId, taxPercentRow["TAX_PERCENT"]);
            }
            if ((taxPercentRow.RowState == DataRowState.Modified))
            {
              Log.Instance.BeginJob("Core-001333003");
              // The percent value serves as the key here. The update passes the original value to
              // find the stored entry and the current value to store.
              DataLayer.Instance.UpdateTaxPercent(Settings.Instance.CurrentCompanyId, taxPercentRow["TAX_PERCENT", DataRowVersion.Original], taxPercentRow["TAX_PERCENT", DataRowVersion.Current]);
            }
            if ((taxPercentRow.RowState == DataRowState.Deleted))
            {
              Log.Instance.BeginJob("Core-001333396");
              DataLayer.Instance.DeleteTaxPercent(Settings.Instance.CurrentCompanyId, taxPercentRow["TAX_PERCENT", DataRowVersion.Original]);
            }
            taxPercentRow.AcceptChanges();
          }
          catch (System.Exception e)
          {
            Log.Instance.HandleException(e);
          }
          finally
          {
            Log.Instance.EndJob();
          }
        }
      }
      catch (System.Exception e)
      {
        Log.Instance.HandleException(e);
      }
      finally
      {
        Log.Instance.EndJob();
      }
    }
    /// <summary>
    /// Employee and service links are saved inside one transaction. Any exception rolls back all of
    /// them.
    /// </summary>
    private void SaveEmployeesServices()
    {
      if (this.gridControlEmployeesServices.DataSet != null)
      {
        // employees services
        this.gridControlEmployeesServices.FinishEditing();
        // Opened before the try, so the try ends either in Commit or, through the catch, in
        // Rollback.
        DataLayer.Instance.BeginTransaction();
        try
        {
          long updatedRows = 0;
          for (int i = 0; i < (this.gridControlEmployeesServices.DataSet.Tables[this.clientInfoEmployeesServices_.DataSource].Rows.Count); i++)
          {
            employeesservicesRow = this.gridControlEmployeesServices.DataSet.Tables[this.clientInfoEmployeesServices_.DataSource].Rows[i];
            // Links are only inserted or deleted. A modified link row is not sent to the database
            // here.
            if ((employeesservicesRow.RowState == DataRowState.Added))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001334641");
              DataLayer.Instance.InsertEmployeesServices(employeesservicesRow["EMPLOYEE_ID"], employeesservicesRow["SERVICE_ID"]);
            }
            if ((employeesservicesRow.RowState == DataRowState.Deleted))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001335509");
              DataLayer.Instance.DeleteEmployeesServices(employeesservicesRow["EMPLOYEE_ID", DataRowVersion.Original], employeesservicesRow["SERVICE_ID", DataRowVersion.Original]);
            }

          }
          // updatedRows counts the insert and delete calls. At zero, the commit procedure is
          // skipped and only the transaction is committed.
          if (updatedRows > 0)
          {
            // The commit procedure returns error lines, which are shown to the user, before the
            // transaction is committed.
            string errorLines = (string)DataLayer.Instance.CommitServicesEmployeesChanges();
            Log.Instance.NotifyUser(errorLines);
            this.gridControlEmployeesServices.DataSet.Tables[this.clientInfoEmployeesServices_.DataSource].AcceptChanges();
          }
          DataLayer.Instance.Commit();
        }
        catch (System.Exception e)
        {
          Log.Instance.HandleException(e);
          employeesservicesRow.RejectChanges();
          DataLayer.Instance.Rollback();
        }
        finally
        {
          Log.Instance.EndJob();
        }
      }
    }
    private void SaveServicesInterval()
    {
      if (this.gridControlServicesInterval.DataSet != null)
      {
        // services interval
        this.gridControlServicesInterval.FinishEditing();
        DataLayer.Instance.BeginTransaction();
        // Stays 0 while every insert returns an id, so a normal save ends without reloading this
        // grid.
        int refreshAfterchanges = 0;
        try
        {
          long updatedRows = 0;
          for (int i = 0; i < (this.gridControlServicesInterval.DataSet.Tables[this.clientInfoServicesInterval_.DataSource].Rows.Count); i++)
          {
            servicesintervalRow = this.gridControlServicesInterval.DataSet.Tables[this.clientInfoServicesInterval_.DataSource].Rows[i];
            if ((servicesintervalRow.RowState == DataRowState.Added))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001336986");
              // Service and employee intervals share the same insert and update calls. The second
              // argument marks which kind of owner the interval belongs to.
              object retVal = DataLayer.Instance.InsertServicesInterval(servicesintervalRow["PROJECT_ID"], "SERVICE", servicesintervalRow["SERVICE_ID"], servicesintervalRow["DOMINANCE"], servicesintervalRow["FIRST_DATE"], servicesintervalRow["LAST_DATE"], servicesintervalRow["FIRST_TIME"], servicesintervalRow["LAST_TIME"], servicesintervalRow["REPEAT_RULE"]);
              // A null result means no id came back for the new row. The grid is then reloaded
              // after the commit, so the row picks up its stored id.
              if (retVal != null)
              {
                servicesintervalRow["SCHEDULE_OP_INERVALL_ID"] = retVal;
              }
              else
              {
                refreshAfterchanges = 1;
              }
            }
            if ((servicesintervalRow.RowState == DataRowState.Modified))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001337931");
              DataLayer.Instance.UpdateServicesInterval(servicesintervalRow["SCHEDULE_OP_INERVALL_ID"], servicesintervalRow["PROJECT_ID"], "SERVICE", servicesintervalRow["SERVICE_ID"], servicesintervalRow["DOMINANCE"], servicesintervalRow["FIRST_DATE"], servicesintervalRow["LAST_DATE"], servicesintervalRow["FIRST_TIME"], servicesintervalRow["LAST_TIME"], servicesintervalRow["REPEAT_RULE"]);
            }
            if ((servicesintervalRow.RowState == DataRowState.Deleted))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001338664");
              DataLayer.Instance.DeleteServicesInterval(servicesintervalRow["SCHEDULE_OP_INERVALL_ID", DataRowVersion.Original]);
            }
          }
          if (updatedRows > 0)
          {
            string errorLines = (string)DataLayer.Instance.CommitIntervalChanges();
            Log.Instance.NotifyUser(errorLines);
            this.gridControlServicesInterval.DataSet.Tables[this.clientInfoServicesInterval_.DataSource].AcceptChanges();
          }
          DataLayer.Instance.Commit();
          if (refreshAfterchanges == 1)
          {
            // The reload runs after the commit, so it reads the rows that were just written.
            LoadServicesInterval();
          }

        }
        catch (System.Exception e)
        {
          Log.Instance.HandleException(e);
          servicesintervalRow.RejectChanges();
          DataLayer.Instance.Rollback();
        }
        finally
        {
          Log.Instance.EndJob();
        }
      }
    }
    private void SaveEmployeesInterval()
    {
      if (this.gridControlEmployeesInterval.DataSet != null)
      {
        // employee interval
        this.gridControlEmployeesInterval.FinishEditing();
        DataLayer.Instance.BeginTransaction();
        int refreshAfterchanges = 0;
        try
        {
          long updatedRows = 0;
          for (int i = 0; i < (this.gridControlEmployeesInterval.DataSet.Tables[this.clientInfoEmployeesInterval_.DataSource].Rows.Count); i++)
          {
            employeesintervalRow = this.gridControlEmployeesInterval.DataSet.Tables[this.clientInfoEmployeesInterval_.DataSource].Rows[i];
            if ((employeesintervalRow.RowState == DataRowState.Added))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001340082");
              // Same flow as SaveServicesInterval, with EMPLOYEE_ID as the owner and "EMPLOYEE" as
              // the kind.
              object retVal = DataLayer.Instance.InsertServicesInterval(employeesintervalRow["PROJECT_ID"], "EMPLOYEE", employeesintervalRow["EMPLOYEE_ID"], employeesintervalRow["DOMINANCE"], employeesintervalRow["FIRST_DATE"], employeesintervalRow["LAST_DATE"], employeesintervalRow["FIRST_TIME"], employeesintervalRow["LAST_TIME"], employeesintervalRow["REPEAT_RULE"]);
              if (retVal != null)
              {
                employeesintervalRow["SCHEDULE_OP_INERVALL_ID"] = retVal;
              }
              else
              {
                refreshAfterchanges = 1;
              }
            }
            if ((employeesintervalRow.RowState == DataRowState.Modified))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001341042");
              DataLayer.Instance.UpdateServicesInterval(employeesintervalRow["SCHEDULE_OP_INERVALL_ID"], employeesintervalRow["PROJECT_ID"], "EMPLOYEE", employeesintervalRow["EMPLOYEE_ID"], employeesintervalRow["DOMINANCE"], employeesintervalRow["FIRST_DATE"], employeesintervalRow["LAST_DATE"], employeesintervalRow["FIRST_TIME"], employeesintervalRow["LAST_TIME"], employeesintervalRow["REPEAT_RULE"]);
            }
            if ((employeesintervalRow.RowState == DataRowState.Deleted))
            {
              updatedRows++;
              Log.Instance.BeginJob("Core-001341795");
              DataLayer.Instance.DeleteServicesInterval(employeesintervalRow["SCHEDULE_OP_INERVALL_ID", DataRowVersion.Original]);
            }
          }
          if (updatedRows > 0)
          {
            string errorLines = (string)DataLayer.Instance.CommitIntervalChanges();
            Log.Instance.NotifyUser(errorLines);
            this.gridControlEmployeesInterval.DataSet.Tables[this.clientInfoEmployeesInterval_.DataSource].AcceptChanges();
          }
          DataLayer.Instance.Commit();

          if (refreshAfterchanges == 1)
          {
            LoadEmployeesInterval();
          }

        }
        catch (System.Exception e)
        {
          Log.Instance.HandleException(e);
          employeesintervalRow.RejectChanges();
          DataLayer.Instance.Rollback();
        }
        finally
        {
          Log.Instance.EndJob();
        }
      }
    }
    /// <summary>
    /// Same pattern as SaveItems: a null DataSet counts as success, and there is no try block, so
    /// an exception from VariableTypeIO leaves SaveDataSet.
    /// </summary>
    private bool SaveNaturalBillTypes()
    {
      bool retValue = false;
      if ((this.gridControlNaturalBillTypes.DataSet != null))
      {
        this.gridControlNaturalBillTypes.FinishEditing();
        VariableTypeIO io = new VariableTypeIO();
        io.dataset = this.gridControlNaturalBillTypes.DataSet;
        io.SaveDataSet(false);
        retValue = io.saveSuccess;
      }
      else
      {
        retValue = true;
      }
      return retValue;
    }
    /// <summary>
    /// When invoice statuses were never loaded into this grid, the DataSet is null and this returns
    /// true without saving.
    /// </summary>
    private bool SaveBillStatii()
    {
      bool retValue = false;
      if (this.gridControlBillStatii.DataSet != null)
      {
        this.gridControlBillStatii.FinishEditing();
        BillStatusIO io = new BillStatusIO();
        io.dataset = this.gridControlBillStatii.DataSet;
        io.SaveDataSet(false);
        retValue = io.saveSuccess;
      }
      else
      {
        retValue = true;
      }
      return retValue;
    }
    private bool SaveProjectStatii()
    {
      bool retValue = false;
      if (this.gridControlProjectStatii.DataSet != null)
      {
        this.gridControlProjectStatii.FinishEditing();
        ProjectStatusIO io = new ProjectStatusIO();
        io.dataset = this.gridControlProjectStatii.DataSet;
        io.SaveDataSet(false);
        retValue = io.saveSuccess;
      }
      else
      {
        retValue = true;
      }
      return retValue;
    }

    /// <summary>
    /// Only the full settings form opens maximized. A single-page instance keeps its own size.
    /// </summary>
    private void SettingsForm_Load(object sender, System.EventArgs e)
    {
      if (pageName == string.Empty)
      {
        Maximalize();
      }
    }
    #endregion
    #region Windows Form Designer generated code
    /// <summary>
    /// Designer layout. All grids except the invoice status grid start with Visible set to false,
    /// and SelectedIndexChanged of the APA control, Load and Closing are wired here.
    /// tabPageServices holds gridControlEmployeesServices and tabPageEmployeesServices holds
    /// gridControlServices, so the page field names and the grid names are crossed.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
      this.imagelistSettings = new System.Windows.Forms.ImageList(this.components);
      this.tabControlAPOSettings = new System.Windows.Forms.TabControl();
      this.tabPageBillStatii = new System.Windows.Forms.TabPage();
      this.gridControlBillStatii = new Calmelix.Core.Controls.CSDataGrid();
      this.tabControlAPASettings = new System.Windows.Forms.TabControl();
      this.tabPageBankAccounts = new System.Windows.Forms.TabPage();
      this.gridControlBankAccounts = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageItems = new System.Windows.Forms.TabPage();
      this.gridControlItems = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageTaxPercents = new System.Windows.Forms.TabPage();
      this.gridControlTaxPercents = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageSalaryTypes = new System.Windows.Forms.TabPage();
      this.gridControlSalaryTypes = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageNaturalBillTypes = new System.Windows.Forms.TabPage();
      this.gridControlNaturalBillTypes = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageProjectStatii = new System.Windows.Forms.TabPage();
      this.gridControlProjectStatii = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageCompanySettings = new System.Windows.Forms.TabPage();
      this.gridControlCompanySettings = new Calmelix.Core.Controls.CSDataGrid();
      this.tabpageBookings = new System.Windows.Forms.TabPage();
      this.tabControlBookings = new System.Windows.Forms.TabControl();
      this.tabPageServices = new System.Windows.Forms.TabPage();
      this.gridControlEmployeesServices = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageEmployeesServices = new System.Windows.Forms.TabPage();
      this.gridControlServices = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageServicesInterval = new System.Windows.Forms.TabPage();
      this.gridControlServicesInterval = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageEmployeesInterval = new System.Windows.Forms.TabPage();
      this.gridControlEmployeesInterval = new Calmelix.Core.Controls.CSDataGrid();
      this.tabPageModules = new System.Windows.Forms.TabPage();
      this.csModulesSettings1 = new Calmelix.Core.Controls.CSModulesSettings();
      this.panel2.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.list.SuspendLayout();
      this.panel1.SuspendLayout();
      this.filter.SuspendLayout();
      this.tabControlAPOSettings.SuspendLayout();
      this.tabPageBillStatii.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlBillStatii)).BeginInit();
      this.tabControlAPASettings.SuspendLayout();
      this.tabPageBankAccounts.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlBankAccounts)).BeginInit();
      this.tabPageItems.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlItems)).BeginInit();
      this.tabPageTaxPercents.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlTaxPercents)).BeginInit();
      this.tabPageSalaryTypes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlSalaryTypes)).BeginInit();
      this.tabPageNaturalBillTypes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlNaturalBillTypes)).BeginInit();
      this.tabPageProjectStatii.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlProjectStatii)).BeginInit();
      this.tabPageCompanySettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlCompanySettings)).BeginInit();
      this.tabpageBookings.SuspendLayout();
      this.tabControlBookings.SuspendLayout();
      this.tabPageServices.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlEmployeesServices)).BeginInit();
      this.tabPageEmployeesServices.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlServices)).BeginInit();
      this.tabPageServicesInterval.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlServicesInterval)).BeginInit();
      this.tabPageEmployeesInterval.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlEmployeesInterval)).BeginInit();
      this.tabPageModules.SuspendLayout();
      this.SuspendLayout();

      // 
      // panel2
      // 
      this.panel2.Controls.SetChildIndex(this.tabControl, 0);
      this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
      this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
      this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);
      // 
      // tabControl
      // 
      this.tabControl.ImageList = this.imagelistSettings;
      // 
      // list
      // 
      this.list.Controls.Add(this.tabControlAPOSettings);
      this.list.ImageIndex = 1;
      this.list.Location = new System.Drawing.Point(4, 23);
      this.list.Size = new System.Drawing.Size(786, 541);
      this.list.Text = "APO Beállítások";
      // 
      // comboBoxFilter
      // 
      this.comboBoxFilter.Text = "";
      // 
      // view
      // 
      this.view.Location = new System.Drawing.Point(4, 23);
      this.view.Size = new System.Drawing.Size(786, 541);
      // 
      // filter
      // 
      this.filter.Controls.Add(this.tabControlAPASettings);
      this.filter.ImageIndex = 0;
      this.filter.Location = new System.Drawing.Point(4, 23);
      this.filter.Size = new System.Drawing.Size(786, 541);
      this.filter.Text = "APA Beállítások";
      // 
      // imagelistSettings
      // 
      this.imagelistSettings.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelistSettings.ImageStream")));
      this.imagelistSettings.TransparentColor = System.Drawing.Color.Transparent;
      this.imagelistSettings.Images.SetKeyName(0, "");
      this.imagelistSettings.Images.SetKeyName(1, "");
      // 
      // tabControlAPOSettings
      // 
      this.tabControlAPOSettings.Controls.Add(this.tabPageBillStatii);
      this.tabControlAPOSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlAPOSettings.Location = new System.Drawing.Point(0, 0);
      this.tabControlAPOSettings.Name = "tabControlAPOSettings";
      this.tabControlAPOSettings.SelectedIndex = 0;
      this.tabControlAPOSettings.Size = new System.Drawing.Size(786, 541);
      this.tabControlAPOSettings.TabIndex = 14;
      // 
      // tabPageBillStatii
      // 
      this.tabPageBillStatii.Controls.Add(this.gridControlBillStatii);
      this.tabPageBillStatii.Location = new System.Drawing.Point(4, 22);
      this.tabPageBillStatii.Name = "tabPageBillStatii";
      this.tabPageBillStatii.Size = new System.Drawing.Size(778, 515);
      this.tabPageBillStatii.TabIndex = 0;
      this.tabPageBillStatii.Text = "Számla státuszok";
      // 
      // gridControlBillStatii
      // 
      this.gridControlBillStatii.AlwaysInvisible = false;
      this.gridControlBillStatii.ClientInfo = null;
      this.gridControlBillStatii.ClientView = null;
      this.gridControlBillStatii.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlBillStatii.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlBillStatii.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlBillStatii.HasGroupByRow = false;
      this.gridControlBillStatii.HasInsertionRow = true;
      this.gridControlBillStatii.HasSumRow = true;
      this.gridControlBillStatii.HasTitleRow = true;
      this.gridControlBillStatii.Location = new System.Drawing.Point(0, 0);
      this.gridControlBillStatii.Name = "gridControlBillStatii";
      this.gridControlBillStatii.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlBillStatii.RowSelectorPane.Width = 32;
      this.gridControlBillStatii.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlBillStatii.Size = new System.Drawing.Size(778, 515);
      this.gridControlBillStatii.TabIndex = 0;
      // 
      // tabControlAPASettings
      // 
      this.tabControlAPASettings.Controls.Add(this.tabPageBankAccounts);
      this.tabControlAPASettings.Controls.Add(this.tabPageItems);
      this.tabControlAPASettings.Controls.Add(this.tabPageTaxPercents);
      this.tabControlAPASettings.Controls.Add(this.tabPageSalaryTypes);
      this.tabControlAPASettings.Controls.Add(this.tabPageNaturalBillTypes);
      this.tabControlAPASettings.Controls.Add(this.tabPageProjectStatii);
      this.tabControlAPASettings.Controls.Add(this.tabPageCompanySettings);
      this.tabControlAPASettings.Controls.Add(this.tabpageBookings);
      this.tabControlAPASettings.Controls.Add(this.tabPageModules);
      this.tabControlAPASettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlAPASettings.Location = new System.Drawing.Point(0, 0);
      this.tabControlAPASettings.Name = "tabControlAPASettings";
      this.tabControlAPASettings.SelectedIndex = 0;
      this.tabControlAPASettings.Size = new System.Drawing.Size(786, 541);
      this.tabControlAPASettings.TabIndex = 0;
      this.tabControlAPASettings.SelectedIndexChanged += new System.EventHandler(this.tabControlAPASettings_SelectedIndexChanged);
      // 
      // tabPageBankAccounts
      // 
      this.tabPageBankAccounts.Controls.Add(this.gridControlBankAccounts);
      this.tabPageBankAccounts.Location = new System.Drawing.Point(4, 22);
      this.tabPageBankAccounts.Name = "tabPageBankAccounts";
      this.tabPageBankAccounts.Size = new System.Drawing.Size(778, 515);
      this.tabPageBankAccounts.TabIndex = 0;
      this.tabPageBankAccounts.Text = "Bankszámlák";
      // 
      // gridControlBankAccounts
      // 
      this.gridControlBankAccounts.AlwaysInvisible = false;
      this.gridControlBankAccounts.ClientInfo = null;
      this.gridControlBankAccounts.ClientView = null;
      this.gridControlBankAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlBankAccounts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlBankAccounts.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlBankAccounts.HasGroupByRow = true;
      this.gridControlBankAccounts.HasInsertionRow = true;
      this.gridControlBankAccounts.HasSumRow = true;
      this.gridControlBankAccounts.HasTitleRow = true;
      this.gridControlBankAccounts.Location = new System.Drawing.Point(0, 0);
      this.gridControlBankAccounts.Name = "gridControlBankAccounts";
      this.gridControlBankAccounts.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlBankAccounts.RowSelectorPane.Width = 32;
      this.gridControlBankAccounts.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlBankAccounts.Size = new System.Drawing.Size(778, 515);
      this.gridControlBankAccounts.TabIndex = 0;
      this.gridControlBankAccounts.Visible = false;
      // 
      // tabPageItems
      // 
      this.tabPageItems.Controls.Add(this.gridControlItems);
      this.tabPageItems.Location = new System.Drawing.Point(4, 22);
      this.tabPageItems.Name = "tabPageItems";
      this.tabPageItems.Size = new System.Drawing.Size(778, 515);
      this.tabPageItems.TabIndex = 0;
      this.tabPageItems.Text = "Cikktörzs";
      // 
      // gridControlItems
      // 
      this.gridControlItems.AlwaysInvisible = false;
      this.gridControlItems.ClientInfo = null;
      this.gridControlItems.ClientView = null;
      this.gridControlItems.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlItems.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlItems.HasGroupByRow = true;
      this.gridControlItems.HasInsertionRow = true;
      this.gridControlItems.HasSumRow = true;
      this.gridControlItems.HasTitleRow = true;
      this.gridControlItems.Location = new System.Drawing.Point(0, 0);
      this.gridControlItems.Name = "gridControlItems";
      this.gridControlItems.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlItems.RowSelectorPane.Width = 32;
      this.gridControlItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlItems.Size = new System.Drawing.Size(778, 515);
      this.gridControlItems.TabIndex = 0;
      this.gridControlItems.Visible = false;
      // 
      // tabPageTaxPercents
      // 
      this.tabPageTaxPercents.Controls.Add(this.gridControlTaxPercents);
      this.tabPageTaxPercents.Location = new System.Drawing.Point(4, 22);
      this.tabPageTaxPercents.Name = "tabPageTaxPercents";
      this.tabPageTaxPercents.Size = new System.Drawing.Size(778, 515);
      this.tabPageTaxPercents.TabIndex = 5;
      this.tabPageTaxPercents.Text = "ÁFA kulcsok";
      // 
      // gridControlTaxPercents
      // 
      this.gridControlTaxPercents.AlwaysInvisible = false;
      this.gridControlTaxPercents.ClientInfo = null;
      this.gridControlTaxPercents.ClientView = null;
      this.gridControlTaxPercents.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlTaxPercents.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlTaxPercents.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlTaxPercents.HasGroupByRow = true;
      this.gridControlTaxPercents.HasInsertionRow = true;
      this.gridControlTaxPercents.HasSumRow = true;
      this.gridControlTaxPercents.HasTitleRow = true;
      this.gridControlTaxPercents.Location = new System.Drawing.Point(0, 0);
      this.gridControlTaxPercents.Name = "gridControlTaxPercents";
      this.gridControlTaxPercents.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlTaxPercents.RowSelectorPane.Width = 32;
      this.gridControlTaxPercents.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlTaxPercents.Size = new System.Drawing.Size(778, 515);
      this.gridControlTaxPercents.TabIndex = 0;
      this.gridControlTaxPercents.Visible = false;
      // 
      // tabPageSalaryTypes
      // 
      this.tabPageSalaryTypes.Controls.Add(this.gridControlSalaryTypes);
      this.tabPageSalaryTypes.Location = new System.Drawing.Point(4, 22);
      this.tabPageSalaryTypes.Name = "tabPageSalaryTypes";
      this.tabPageSalaryTypes.Size = new System.Drawing.Size(778, 515);
      this.tabPageSalaryTypes.TabIndex = 1;
      this.tabPageSalaryTypes.Text = "Juttatás Típusok";
      // 
      // gridControlSalaryTypes
      // 
      this.gridControlSalaryTypes.AlwaysInvisible = false;
      this.gridControlSalaryTypes.ClientInfo = null;
      this.gridControlSalaryTypes.ClientView = null;
      this.gridControlSalaryTypes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlSalaryTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlSalaryTypes.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlSalaryTypes.HasGroupByRow = true;
      this.gridControlSalaryTypes.HasInsertionRow = true;
      this.gridControlSalaryTypes.HasSumRow = true;
      this.gridControlSalaryTypes.HasTitleRow = true;
      this.gridControlSalaryTypes.Location = new System.Drawing.Point(0, 0);
      this.gridControlSalaryTypes.Name = "gridControlSalaryTypes";
      this.gridControlSalaryTypes.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlSalaryTypes.RowSelectorPane.Width = 32;
      this.gridControlSalaryTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlSalaryTypes.Size = new System.Drawing.Size(778, 515);
      this.gridControlSalaryTypes.TabIndex = 0;
      this.gridControlSalaryTypes.Visible = false;
      // 
      // tabPageNaturalBillTypes
      // 
      this.tabPageNaturalBillTypes.Controls.Add(this.gridControlNaturalBillTypes);
      this.tabPageNaturalBillTypes.Location = new System.Drawing.Point(4, 22);
      this.tabPageNaturalBillTypes.Name = "tabPageNaturalBillTypes";
      this.tabPageNaturalBillTypes.Size = new System.Drawing.Size(778, 515);
      this.tabPageNaturalBillTypes.TabIndex = 2;
      this.tabPageNaturalBillTypes.Text = "Változótípusok";
      // 
      // gridControlNaturalBillTypes
      // 
      this.gridControlNaturalBillTypes.AlwaysInvisible = false;
      this.gridControlNaturalBillTypes.ClientInfo = null;
      this.gridControlNaturalBillTypes.ClientView = null;
      this.gridControlNaturalBillTypes.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlNaturalBillTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlNaturalBillTypes.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlNaturalBillTypes.HasGroupByRow = true;
      this.gridControlNaturalBillTypes.HasInsertionRow = true;
      this.gridControlNaturalBillTypes.HasSumRow = true;
      this.gridControlNaturalBillTypes.HasTitleRow = true;
      this.gridControlNaturalBillTypes.Location = new System.Drawing.Point(0, 0);
      this.gridControlNaturalBillTypes.Name = "gridControlNaturalBillTypes";
      this.gridControlNaturalBillTypes.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlNaturalBillTypes.RowSelectorPane.Width = 32;
      this.gridControlNaturalBillTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlNaturalBillTypes.Size = new System.Drawing.Size(778, 515);
      this.gridControlNaturalBillTypes.TabIndex = 0;
      this.gridControlNaturalBillTypes.Visible = false;
      // 
      // tabPageProjectStatii
      // 
      this.tabPageProjectStatii.Controls.Add(this.gridControlProjectStatii);
      this.tabPageProjectStatii.Location = new System.Drawing.Point(4, 22);
      this.tabPageProjectStatii.Name = "tabPageProjectStatii";
      this.tabPageProjectStatii.Size = new System.Drawing.Size(778, 515);
      this.tabPageProjectStatii.TabIndex = 3;
      this.tabPageProjectStatii.Text = "Folder Státuszok";
      // 
      // gridControlProjectStatii
      // 
      this.gridControlProjectStatii.AlwaysInvisible = false;
      this.gridControlProjectStatii.ClientInfo = null;
      this.gridControlProjectStatii.ClientView = null;
      this.gridControlProjectStatii.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlProjectStatii.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlProjectStatii.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlProjectStatii.HasGroupByRow = true;
      this.gridControlProjectStatii.HasInsertionRow = true;
      this.gridControlProjectStatii.HasSumRow = true;
      this.gridControlProjectStatii.HasTitleRow = true;
      this.gridControlProjectStatii.Location = new System.Drawing.Point(0, 0);
      this.gridControlProjectStatii.Name = "gridControlProjectStatii";
      this.gridControlProjectStatii.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlProjectStatii.RowSelectorPane.Width = 32;
      this.gridControlProjectStatii.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlProjectStatii.Size = new System.Drawing.Size(778, 515);
      this.gridControlProjectStatii.TabIndex = 0;
      this.gridControlProjectStatii.Visible = false;
      // 
      // tabPageCompanySettings
      // 
      this.tabPageCompanySettings.Controls.Add(this.gridControlCompanySettings);
      this.tabPageCompanySettings.Location = new System.Drawing.Point(4, 22);
      this.tabPageCompanySettings.Name = "tabPageCompanySettings";
      this.tabPageCompanySettings.Size = new System.Drawing.Size(778, 515);
      this.tabPageCompanySettings.TabIndex = 4;
      this.tabPageCompanySettings.Text = "Beállítások";
      // 
      // gridControlCompanySettings
      // 
      this.gridControlCompanySettings.AlwaysInvisible = false;
      this.gridControlCompanySettings.ClientInfo = null;
      this.gridControlCompanySettings.ClientView = null;
      this.gridControlCompanySettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlCompanySettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlCompanySettings.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlCompanySettings.HasGroupByRow = true;
      this.gridControlCompanySettings.HasInsertionRow = true;
      this.gridControlCompanySettings.HasSumRow = true;
      this.gridControlCompanySettings.HasTitleRow = true;
      this.gridControlCompanySettings.Location = new System.Drawing.Point(0, 0);
      this.gridControlCompanySettings.Name = "gridControlCompanySettings";
      this.gridControlCompanySettings.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlCompanySettings.RowSelectorPane.Width = 32;
      this.gridControlCompanySettings.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlCompanySettings.Size = new System.Drawing.Size(778, 515);
      this.gridControlCompanySettings.TabIndex = 0;
      this.gridControlCompanySettings.Visible = false;
      // 
      // tabpageBookings
      // 
      this.tabpageBookings.Controls.Add(this.tabControlBookings);
      this.tabpageBookings.ImageIndex = 0;
      this.tabpageBookings.Location = new System.Drawing.Point(4, 22);
      this.tabpageBookings.Name = "tabpageBookings";
      this.tabpageBookings.Size = new System.Drawing.Size(778, 515);
      this.tabpageBookings.TabIndex = 3;
      this.tabpageBookings.Text = "Előjegyzés beállítások";
      // 
      // tabControlBookings
      // 
      this.tabControlBookings.Controls.Add(this.tabPageServices);
      this.tabControlBookings.Controls.Add(this.tabPageEmployeesServices);
      this.tabControlBookings.Controls.Add(this.tabPageServicesInterval);
      this.tabControlBookings.Controls.Add(this.tabPageEmployeesInterval);
      this.tabControlBookings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlBookings.Location = new System.Drawing.Point(0, 0);
      this.tabControlBookings.Name = "tabControlBookings";
      this.tabControlBookings.SelectedIndex = 0;
      this.tabControlBookings.Size = new System.Drawing.Size(778, 515);
      this.tabControlBookings.TabIndex = 0;
      // 
      // tabPageServices
      // 
      this.tabPageServices.Controls.Add(this.gridControlEmployeesServices);
      this.tabPageServices.Location = new System.Drawing.Point(4, 22);
      this.tabPageServices.Name = "tabPageServices";
      this.tabPageServices.Size = new System.Drawing.Size(770, 489);
      this.tabPageServices.TabIndex = 0;
      this.tabPageServices.Text = "Szolgáltatások";
      // 
      // gridControlEmployeesServices
      // 
      this.gridControlEmployeesServices.AlwaysInvisible = false;
      this.gridControlEmployeesServices.ClientInfo = null;
      this.gridControlEmployeesServices.ClientView = null;
      this.gridControlEmployeesServices.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlEmployeesServices.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlEmployeesServices.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlEmployeesServices.HasGroupByRow = true;
      this.gridControlEmployeesServices.HasInsertionRow = true;
      this.gridControlEmployeesServices.HasSumRow = true;
      this.gridControlEmployeesServices.HasTitleRow = true;
      this.gridControlEmployeesServices.Location = new System.Drawing.Point(0, 0);
      this.gridControlEmployeesServices.Name = "gridControlEmployeesServices";
      this.gridControlEmployeesServices.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlEmployeesServices.RowSelectorPane.Width = 32;
      this.gridControlEmployeesServices.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlEmployeesServices.Size = new System.Drawing.Size(770, 489);
      this.gridControlEmployeesServices.TabIndex = 0;
      this.gridControlEmployeesServices.Visible = false;
      // 
      // tabPageEmployeesServices
      // 
      this.tabPageEmployeesServices.Controls.Add(this.gridControlServices);
      this.tabPageEmployeesServices.Location = new System.Drawing.Point(4, 22);
      this.tabPageEmployeesServices.Name = "tabPageEmployeesServices";
      this.tabPageEmployeesServices.Size = new System.Drawing.Size(770, 489);
      this.tabPageEmployeesServices.TabIndex = 5;
      this.tabPageEmployeesServices.Text = "Alkalmazottak - Szolgáltatások";
      // 
      // gridControlServices
      // 
      this.gridControlServices.AlwaysInvisible = false;
      this.gridControlServices.ClientInfo = null;
      this.gridControlServices.ClientView = null;
      this.gridControlServices.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlServices.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlServices.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlServices.HasGroupByRow = true;
      this.gridControlServices.HasInsertionRow = true;
      this.gridControlServices.HasSumRow = true;
      this.gridControlServices.HasTitleRow = true;
      this.gridControlServices.Location = new System.Drawing.Point(0, 0);
      this.gridControlServices.Name = "gridControlServices";
      this.gridControlServices.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlServices.RowSelectorPane.Width = 32;
      this.gridControlServices.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlServices.Size = new System.Drawing.Size(770, 489);
      this.gridControlServices.TabIndex = 0;
      this.gridControlServices.Visible = false;
      // 
      // tabPageServicesInterval
      // 
      this.tabPageServicesInterval.Controls.Add(this.gridControlServicesInterval);
      this.tabPageServicesInterval.Location = new System.Drawing.Point(4, 22);
      this.tabPageServicesInterval.Name = "tabPageServicesInterval";
      this.tabPageServicesInterval.Size = new System.Drawing.Size(770, 489);
      this.tabPageServicesInterval.TabIndex = 5;
      this.tabPageServicesInterval.Text = "Működési intervallumok";
      // 
      // gridControlServicesInterval
      // 
      this.gridControlServicesInterval.AlwaysInvisible = false;
      this.gridControlServicesInterval.ClientInfo = null;
      this.gridControlServicesInterval.ClientView = null;
      this.gridControlServicesInterval.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlServicesInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlServicesInterval.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlServicesInterval.HasGroupByRow = true;
      this.gridControlServicesInterval.HasInsertionRow = true;
      this.gridControlServicesInterval.HasSumRow = true;
      this.gridControlServicesInterval.HasTitleRow = true;
      this.gridControlServicesInterval.Location = new System.Drawing.Point(0, 0);
      this.gridControlServicesInterval.Name = "gridControlServicesInterval";
      this.gridControlServicesInterval.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlServicesInterval.RowSelectorPane.Width = 32;
      this.gridControlServicesInterval.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlServicesInterval.Size = new System.Drawing.Size(770, 489);
      this.gridControlServicesInterval.TabIndex = 0;
      this.gridControlServicesInterval.Visible = false;
      // 
      // tabPageEmployeesInterval
      // 
      this.tabPageEmployeesInterval.Controls.Add(this.gridControlEmployeesInterval);
      this.tabPageEmployeesInterval.Location = new System.Drawing.Point(4, 22);
      this.tabPageEmployeesInterval.Name = "tabPageEmployeesInterval";
      this.tabPageEmployeesInterval.Size = new System.Drawing.Size(770, 489);
      this.tabPageEmployeesInterval.TabIndex = 5;
      this.tabPageEmployeesInterval.Text = "Alkalmazott jelenlét";
      // 
      // gridControlEmployeesInterval
      // 
      this.gridControlEmployeesInterval.AlwaysInvisible = false;
      this.gridControlEmployeesInterval.ClientInfo = null;
      this.gridControlEmployeesInterval.ClientView = null;
      this.gridControlEmployeesInterval.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlEmployeesInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlEmployeesInterval.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlEmployeesInterval.HasGroupByRow = true;
      this.gridControlEmployeesInterval.HasInsertionRow = true;
      this.gridControlEmployeesInterval.HasSumRow = true;
      this.gridControlEmployeesInterval.HasTitleRow = true;
      this.gridControlEmployeesInterval.Location = new System.Drawing.Point(0, 0);
      this.gridControlEmployeesInterval.Name = "gridControlEmployeesInterval";
      this.gridControlEmployeesInterval.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.gridControlEmployeesInterval.RowSelectorPane.Width = 32;
      this.gridControlEmployeesInterval.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlEmployeesInterval.Size = new System.Drawing.Size(770, 489);
      this.gridControlEmployeesInterval.TabIndex = 0;
      this.gridControlEmployeesInterval.Visible = false;
      // 
      // tabPageModules
      // 
      this.tabPageModules.Controls.Add(this.csModulesSettings1);
      this.tabPageModules.Location = new System.Drawing.Point(4, 22);
      this.tabPageModules.Name = "tabPageModules";
      this.tabPageModules.Size = new System.Drawing.Size(778, 515);
      this.tabPageModules.TabIndex = 6;
      this.tabPageModules.Text = "Modules";
      // 
      // csModulesSettings1
      // 
      this.csModulesSettings1.AutoScroll = true;
      this.csModulesSettings1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.csModulesSettings1.Location = new System.Drawing.Point(0, 0);
      this.csModulesSettings1.Name = "csModulesSettings1";
      this.csModulesSettings1.Size = new System.Drawing.Size(778, 515);
      this.csModulesSettings1.TabIndex = 0;
      // 
      // SettingsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(750, 550);
      this.ComboBoxFilter_Visible = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "SettingsForm";
      this.Text = "Beállítások";
      this.Load += new System.EventHandler(this.SettingsForm_Load);
      this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsForm_Closing);
      this.panel2.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.list.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.filter.ResumeLayout(false);
      this.tabControlAPOSettings.ResumeLayout(false);
      this.tabPageBillStatii.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlBillStatii)).EndInit();
      this.tabControlAPASettings.ResumeLayout(false);
      this.tabPageBankAccounts.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlBankAccounts)).EndInit();
      this.tabPageItems.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlItems)).EndInit();
      this.tabPageTaxPercents.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlTaxPercents)).EndInit();
      this.tabPageSalaryTypes.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlSalaryTypes)).EndInit();
      this.tabPageNaturalBillTypes.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlNaturalBillTypes)).EndInit();
      this.tabPageProjectStatii.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlProjectStatii)).EndInit();
      this.tabPageCompanySettings.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlCompanySettings)).EndInit();
      this.tabpageBookings.ResumeLayout(false);
      this.tabControlBookings.ResumeLayout(false);
      this.tabPageServices.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlEmployeesServices)).EndInit();
      this.tabPageEmployeesServices.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlServices)).EndInit();
      this.tabPageServicesInterval.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlServicesInterval)).EndInit();
      this.tabPageEmployeesInterval.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlEmployeesInterval)).EndInit();
      this.tabPageModules.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Stores the checkbox states before reloading, so a module toggled on the Modules page shows
    /// or hides its page as soon as the user switches tabs, even before saving.
    /// </summary>
    private void tabControlAPASettings_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      ModulesSettings_to_Settings();
      // With null args this reload queries nothing unless the company changed or a newly shown
      // page has a grid without a ClientView.
      FillDataSet(this, null);
    }
  }
}
