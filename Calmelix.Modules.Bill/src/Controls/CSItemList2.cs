using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using Xceed.Grid;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill.Controls
{
  /// <summary>
  /// Summary description for CSItemList2
  /// </summary>
  public class CSItemList2 : System.Windows.Forms.UserControl, CSIListControl
  {
    /// <summary>
    /// Holds the tab that shows the invoice dialog; it must be set before the view/edit button is
    /// clicked, or the click ends in the logged exception path.
    /// </summary>
    public TabBase parentTabBase;

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Copy of the data row that was current when a grid last gained or lost focus or changed its
    /// current row, so that it is still known after focus moves elsewhere.
    /// </summary>
    private System.Data.DataRow lastCurrentRow;
    private Xceed.Grid.Row lastCurrentGridRow;
    private System.Windows.Forms.Panel panelGrid;
    private System.Windows.Forms.Panel panelControls;
    private Calmelix.Core.Controls.CSGridComboBox comboboxClientView;
    private System.Windows.Forms.Label labelClientView;
    private System.Windows.Forms.Splitter splitter;
    private Calmelix.Core.Controls.CSDataGrid gridControlOutgoing;
    private System.Windows.Forms.Button buttonViewEditInvoice;
    private Calmelix.Core.Controls.CSDataGrid gridControlIncoming;

    /// <summary>
    /// Reused by the SelectedIncomingIds getter: each read clears and refills this same list, so a
    /// list returned earlier changes on the next read.
    /// </summary>
    private readonly System.Collections.ArrayList selectedIncomingIds = new ArrayList();
    private readonly System.Collections.ArrayList selectedOutgoingIds = new ArrayList();

    /// <summary>
    /// Starts outside the real enum values so that the first assignment to ListClientViews always
    /// differs and loads the combobox.
    /// </summary>
    private ClientViewType clientViewType = (ClientViewType)(-1);

    #region Event handlers
    /// <summary>
    /// Adds, or removes an event handler for the RowSelector_DoubleClick event on the Outgoing Grid
    /// </summary>
    public event RowSelector_DoubleClickEventHandler Outgoing_RowSelector_DoubleClick;
    /// <summary>
    /// Adds, or removes an event handler for the RowSelector_DoubleClick event on the Incomming Grid
    /// </summary>
    public event RowSelector_DoubleClickEventHandler Incoming_RowSelector_DoubleClick;
    /// <summary>
    /// Adds, or removes an event handler for the CurrentRowChanged event on the Outgoing Grid
    /// </summary>
    public event RowSelector_DoubleClickEventHandler Outgoing_CurrentRowChanged;
    /// <summary>
    /// Adds, or removes an event handler for the CurrentRowChanged event on the Incomming Grid
    /// </summary>
    public event RowSelector_DoubleClickEventHandler Incoming_CurrentRowChanged;
    #endregion

    #region Properties
    /// <summary>
    /// Implements the interface property until we've finished with all usages. Do not use.
    /// </summary>
    public bool VisibleAndRemove
    {
      get
      {
        // The setter ignores the value; only the getter has an effect.
        return Visible;
      }
      set
      {
      }
    }
    /// <summary>
    /// Gets/sets the DataTable bound to the dataGrid.
    /// </summary>
    public DataTable DataTable
    {
      get
      {
        // Both grids share one table and split its rows with their own RowFilter, so reading from
        // the incoming grid alone is enough.
        return this.gridControlIncoming.DataTable;
      }
      set
      {
        this.gridControlIncoming.DataTable = value;
        this.gridControlOutgoing.DataTable = value;
      }
    }

    /// <summary>
    /// Gets/sets the DataSet bound to the dataGrid.
    /// </summary>
    public DataSet DataSet
    {
      get
      {
        return this.gridControlIncoming.DataSet;
      }
      set
      {
        this.gridControlIncoming.DataSet = value;
        this.gridControlOutgoing.DataSet = value;
      }
    }

    /// <summary>
    /// Gets/sets the ReadOnly property.
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        return this.gridControlIncoming.ReadOnly;
      }
      set
      {
        this.gridControlIncoming.ReadOnly = value;
        this.gridControlOutgoing.ReadOnly = value;
      }
    }
    /// <summary>
    /// The currently selected datarow in the data grid
    /// </summary>
    public System.Data.DataRow CurrentRow
    {
      get
      {
        // Only a grid holding focus counts. Otherwise the result is null, as it is after a click
        // on the view/edit button moves focus off the grids.
        if (this.gridControlIncoming.Focused || this.gridControlIncoming.ContainsFocus)
        {
          if (this.gridControlIncoming.CurrentCell != null)
          {
            // Returns a copy, so changes to the result do not reach the grid's data.
            return this.gridControlIncoming.CurrentDataRowCopy();
          }
        }
        if (this.gridControlOutgoing.Focused || this.gridControlOutgoing.ContainsFocus)
        {
          if (this.gridControlOutgoing.CurrentCell != null)
          {
            return this.gridControlOutgoing.CurrentDataRowCopy();
          }
        }
        return null;
      }
    }

    /// <summary>
    /// The last currently selected datarow in the data grid
    /// </summary>
    public System.Data.DataRow LastCurrentRow
    {
      get
      {
        // Falls back to the focused grid's row only while nothing has been recorded yet; the value
        // found is then kept.
        if (lastCurrentRow == null)
        {
          lastCurrentRow = this.CurrentRow;
        }
        return lastCurrentRow;
      }
    }
    private void SetLastCurrentRowsIncoming()
    {
      lastCurrentGridRow = this.gridControlIncoming.CurrentRow;
      lastCurrentRow = this.gridControlIncoming.CurrentDataRowCopy();
    }

    private void SetLastCurrentRowsOutgoing()
    {
      lastCurrentGridRow = this.gridControlOutgoing.CurrentRow;
      lastCurrentRow = this.gridControlOutgoing.CurrentDataRowCopy();
    }

    /// <summary>
    /// Returns the ID-s corresponding to the selected rows in the incoming grid as a simple array.
    /// </summary>
    public System.Collections.ArrayList SelectedIncomingIds
    {
      get
      {
        selectedIncomingIds.Clear();
        foreach (Xceed.Grid.DataRow dr in this.gridControlIncoming.SelectedRows)
        {
          // Each selected row must have a BILL_ITEM_ID cell; the list can hold DBNull for rows
          // without an ID.
          selectedIncomingIds.Add(((Xceed.Grid.CellRow)dr).Cells["BILL_ITEM_ID"].Value);
        }
        return selectedIncomingIds;
      }
    }

    /// <summary>
    /// Returns the ID-s corresponding to the selected rows in the outgoing grid as a simple array.
    /// </summary>
    public System.Collections.ArrayList SelectedOutgoingIds
    {
      get
      {
        selectedOutgoingIds.Clear();
        foreach (Xceed.Grid.DataRow dr in this.gridControlOutgoing.SelectedRows)
        {
          selectedOutgoingIds.Add(((Xceed.Grid.CellRow)dr).Cells["BILL_ITEM_ID"].Value);
        }
        return selectedOutgoingIds;
      }
    }

    /// <summary>
    /// Gets/sets the currently selected Client View 
    /// </summary>
    public string SelectedClinetView
    {
      get
      {
        try
        {
          // Returns null when nothing is selected, because SelectedItem is then null and the
          // exception is caught.
          return this.comboboxClientView.SelectedItem.ToString();
        }
        catch
        {
          return null;
        }
      }
      set
      {
        try
        {
          this.comboboxClientView.SelectedItem = value;
          // if the requested Client View is not available, then select the first one in the list
          if (value != null && this.comboboxClientView.SelectedIndex == -1)
          {
            this.comboboxClientView.SelectedIndex = 0;
          }
        }
        catch (Exception ex)
        {
          if (!this.DesignMode)
          {
            Log.Instance.HandleException(ex);
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets which type of Client Views are to be listed in the combobox.
    /// </summary>
    private ClientViewType ListClientViews
    {
      get
      {
        return this.clientViewType;
      }
      set
      {
        // do not waste time clearing the combobox and reloading if
        // asked to load the same list
        if (this.clientViewType != value)
        {
          this.clientViewType = value;
          this.comboboxClientView.Items.Clear();
          if (ClientViews.Instance != null)
          {
            for (int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
            {
              // Only views of the requested type are listed, under their translated names;
              // Initialize later looks the view up by that same text.
              if (ClientViews.Instance.ClientViewCollection[i].ClientViewType == this.clientViewType)
              {
                this.comboboxClientView.Items.Add(ClientViews.Instance.ClientViewCollection[i].TranslatedName);
              }
            }
          }
          // select the "No View" View, which has an index of -1
          this.comboboxClientView.SelectedIndex = -1;
        }
      }
    }

    public Xceed.Grid.Row CurrentGridRow
    {
      get
      {
        throw new NotImplementedException();
      }
      set
      {
        throw new NotImplementedException();
      }
    }

    public Row LastCurrentGridRow
    {
      get
      {
        throw new NotImplementedException();
      }
    }
    #endregion
    #region Constructor and Initialization methods
    /// <summary>
    /// The class constructor.
    /// </summary>
    public CSItemList2()
    {
      try
      {
        InitializeComponent();
        // The outgoing grid is titled "Raktár Bevét" and, in Initialize, shows the rows whose
        // BILL_DIRECTION is 'INCOMING'; the incoming grid shows the reverse.
        this.gridControlOutgoing.TitleRow.Text = "Raktár Bevét";
        this.gridControlOutgoing.TitleRow.BackColor = Settings.Instance.OutgoingColor;
        this.gridControlOutgoing.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
        this.gridControlOutgoing.DataRowStlye1.BackColor = Settings.Instance.OutgoingColor;
        this.gridControlOutgoing.DataRowStlye2.BackColor = System.Drawing.SystemColors.Window;
        this.gridControlOutgoing.HasInsertionRow = false;

        this.gridControlIncoming.TitleRow.Text = "Raktár Kiadás";
        this.gridControlIncoming.TitleRow.BackColor = Settings.Instance.IncomingColor;
        this.gridControlIncoming.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
        this.gridControlIncoming.DataRowStlye1.BackColor = Settings.Instance.IncomingColor;
        this.gridControlIncoming.DataRowStlye2.BackColor = System.Drawing.SystemColors.Window;
        this.gridControlIncoming.HasInsertionRow = false;

        // Runs after the grid setup so that loading the combobox never touches grids that are not
        // yet built.
        this.ListClientViews = ClientViewType.Item;
      }
      catch (Exception ex)
      {
        // Without a MainForm instance an exception here is swallowed and the control is left
        // partly set up.
        if (MainForm.Instance != null)
        {
          Log.Instance.HandleException(ex);
        }
      }
    }

    /// <summary>
    /// Call BeginInit() to let the control know that you have some other code that will be 
    /// initializing the control (such as setting the DataTable). The control will end up 
    /// skipping its own initialization of the control until the EndInit() method is called.
    /// </summary>
    public void BeginInit()
    {
      this.gridControlIncoming.BeginInit();
      this.gridControlOutgoing.BeginInit();
    }

    /// <summary>
    /// After a BeginInit() call, you call EndInit() to tell the control to finish loading.
    /// Initialize the data grid control after the DataTable is assigned.
    /// </summary>
    public void EndInit()
    {
      this.gridControlIncoming.EndInit();
      this.gridControlOutgoing.EndInit();

      // Must come after both EndInit calls: SetSplitPosition reads the row counts of both grids'
      // DataViews.
      SetSplitPosition(this.panelGrid.Height / 2);
    }

    /// <summary>
    /// Exports the data grid content to a file.
    /// </summary>
    /// <param name="filterName"></param>
    public void Export2Excel(string filterName)
    {
      // Both files get the same timestamp, in the form yyyyMMdd_HHmmss, so the two exports of one
      // run can be paired.
      string outputDate = System.DateTime.Now.ToString("yyyyMMdd") + "_" + System.DateTime.Now.ToString("HHmmss");
      string outputObject = Log.Instance.GetClientMessage("Számla") + "_" + filterName;
      this.gridControlIncoming.ExportCSV(outputObject + "_" + Log.Instance.GetClientMessage("Raktár Kiadás") + "_" + outputDate);
      this.gridControlOutgoing.ExportCSV(outputObject + "_" + Log.Instance.GetClientMessage("Raktár Bevét") + "_" + outputDate);
    }

    private void DisableEventing()
    {
    }

    private void EnableEventing()
    {
    }

    /// <summary>
    /// Initializes the data grid control.
    /// According to the actual ClientView and Locale setting final initializing of the Column object's
    /// is performed. Rebinds the Group combo boxes.
    /// </summary>
    private void Initialize()
    {
      DisableEventing();

      // Each grid gets its own filter on the shared table, so every row appears in exactly one
      // grid only when its BILL_DIRECTION is one of these two values.
      gridControlOutgoing.DataView.RowFilter = "BILL_DIRECTION = 'INCOMING'";
      // The client view is found by the combobox text plus "ITEM"; both grids always use the same
      // view, which keeps their columns alike for width and scroll syncing.
      gridControlOutgoing.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "ITEM"];

      gridControlIncoming.DataView.RowFilter = "BILL_DIRECTION = 'OUTGOING'";
      gridControlIncoming.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "ITEM"];

      this.gridControlOutgoing.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
      this.gridControlOutgoing.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
      this.gridControlOutgoing.BindComboDatasource("ITEM_ID", DataPool.Instance.Items, "ITEM_NAME", "ITEM_ID", string.Empty, false);

      this.gridControlIncoming.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
      this.gridControlIncoming.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
      this.gridControlIncoming.BindComboDatasource("ITEM_ID", DataPool.Instance.Items, "ITEM_NAME", "ITEM_ID", string.Empty, false);

      // Called after the client view is assigned, so read-only state is set for the columns of the
      // new view.
      gridControlIncoming.ResetReadOnly();
      gridControlOutgoing.ResetReadOnly();

      EnableEventing();
    }

    public void FinishEditing()
    {
      gridControlIncoming.FinishEditing();
      gridControlOutgoing.FinishEditing();
    }

    /// <summary>
    /// Called on an event "Delete" is received. It checks for the current control if 
    /// command is applicable or not.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The event arguments.</param>
    public void OnDelete(object sender, System.EventArgs e)
    {
      // Only a grid that itself has focus deletes. If focus is on a child control inside a grid,
      // neither grid acts.
      if (this.gridControlIncoming.Focused)
      {
        this.gridControlIncoming.OnDelete();
      }
      if (this.gridControlOutgoing.Focused)
      {
        this.gridControlOutgoing.OnDelete();
      }
    }


    /// <summary>
    /// Clean up any resources being used.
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
    #endregion
    #region UI Element state modifier methods.
    /// <summary>
    /// Called on an event "SelectedIndexChanged" is received. Reinitializes the grid
    /// according to the actual selected item and dataTable.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The event arguments.</param>
    private void comboboxClientView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Reassigning the view rebuilds both grids, so the repaint follows it within the same job.
      Log.Instance.BeginJob("Core-00117321");
      Initialize();
      this.Refresh();
      Log.Instance.EndJob();
      BubbleHelp.Show(this);
    }

    #endregion
    #region FriendTabInconsistence

    /// <summary>
    /// Returns the screen coordinates of the pointNames.
    /// </summary>
    /// <param name="pointName">The name of the point whose coordinates are requested.</param>
    public void GetScreenCoordinateOf(string pointName)
    {
      pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
      switch (pointName)
      {
        // Only the combobox is resolved here; any other point name goes to both grids, and each
        // handles the names it knows.
        case "comboboxClientView":
          BubbleHelp.AddPoint(MainForm.CenterOf(this.comboboxClientView));
          return;
      }
      gridControlIncoming.GetScreenCoordinateOf(pointName);
      gridControlOutgoing.GetScreenCoordinateOf(pointName);
    }


    #endregion

    #region Column Width Sync
    private void gridControlOutgoing_ColumnWidthChanged(object sender, CSDataGrid.ColumnWidthChangedEventArgs e)
    {
      // Widths are matched by field name, which keeps the two grids' columns aligned one above the
      // other.
      gridControlIncoming.SetColumnWidth(e.Column.FieldName, e.Column.Width);
    }

    private void gridControlIncoming_ColumnWidthChanged(object sender, CSDataGrid.ColumnWidthChangedEventArgs e)
    {
      gridControlOutgoing.SetColumnWidth(e.Column.FieldName, e.Column.Width);
    }
    #endregion

    /// <summary>
    /// Sets the number of report's currency digit.
    /// </summary>
    public void SetCurrencyDigits()
    {
      gridControlOutgoing.SetCurrencyDigits();
      gridControlIncoming.SetCurrencyDigits();
    }

    /// <summary>
    /// Sends the actual report to the default Printer.
    /// </summary>
    public void Print()
    {
      gridControlIncoming.Print();
      gridControlOutgoing.Print();
    }

    /// <summary>
    /// Shows a dialog with the actual report's print preview.
    /// </summary>
    public void PrintPreview()
    {
      gridControlIncoming.PrintPreview();
      gridControlOutgoing.PrintPreview();
    }

    private void splitter_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // Only double clicks count. Left collapses to MinSize, middle splits the panel in half,
      // right pushes the split to the bottom less MinExtra.
      if (e.Clicks == 2 && e.Button == MouseButtons.Left)
      {
        splitter.SplitPosition = splitter.MinSize;
        return;
      }
      else
        if (e.Clicks == 2 && e.Button == MouseButtons.Middle)
        {
          splitter.SplitPosition = panelGrid.ClientRectangle.Height / 2;
          return;
        }
        else
          if (e.Clicks == 2 && e.Button == MouseButtons.Right)
          {
            splitter.SplitPosition = panelGrid.ClientRectangle.Bottom - splitter.MinExtra;
          }

    }


    /// <summary>
    /// Collapses or expands the incoming and outgoing panels, 
    /// such that both fit on the screen.
    /// </summary>
    /// <param name="splitPosition"></param>
    private void SetSplitPosition(int splitPosition)
    {
      //no outgoing transitions - incoming should fill the pane
      if (((DataView)this.gridControlOutgoing.DataSource).Count == 0)
      {
        splitPosition = splitter.MinSize;
      }
      //no incoming transitions - outgoing should fill the pane
      if (((DataView)this.gridControlIncoming.DataSource).Count == 0)
      {
        Rectangle rect = panelGrid.ClientRectangle;
        // Leaves MinExtra pixels for the other side, the least the splitter allows.
        splitPosition = rect.Bottom - splitter.MinExtra;
      }
      if (((DataView)this.gridControlOutgoing.DataSource).Count == 0 &&
        ((DataView)this.gridControlIncoming.DataSource).Count == 0)
      {
        splitPosition = panelGrid.ClientRectangle.Height / 2;
      }

      splitter.SplitPosition = splitPosition;
    }
    private void gridControlIncoming_Enter(object sender, EventArgs e)
    {
      // Recorded on both enter and leave so LastCurrentRow follows whichever grid the user used
      // last.
      SetLastCurrentRowsIncoming();
    }
    private void gridControlOutgoing_Enter(object sender, EventArgs e)
    {
      SetLastCurrentRowsOutgoing();
    }
    private void gridControlOutgoing_Leave(object sender, EventArgs e)
    {
      SetLastCurrentRowsOutgoing();
    }
    private void gridControlIncoming_Leave(object sender, EventArgs e)
    {
      SetLastCurrentRowsIncoming();
    }
    private void gridControlOutgoing_RowSelector_DoubleClick(object sender, EventArgs e)
    {
      if (Outgoing_RowSelector_DoubleClick != null)
      {
        // Subscribers get a copy of the current data row together with the grid it came from.
        this.Outgoing_RowSelector_DoubleClick(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(gridControlOutgoing.CurrentDataRowCopy(), gridControlOutgoing));
      }
    }
    private void gridControlIncoming_RowSelector_DoubleClick(object sender, EventArgs e)
    {
      if (Incoming_RowSelector_DoubleClick != null)
      {
        this.Incoming_RowSelector_DoubleClick(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(gridControlIncoming.CurrentDataRowCopy(), gridControlIncoming));
      }
    }
    private void gridControlOutgoing_CurrentRowChanged(object sender, EventArgs e)
    {
      // Exceptions are swallowed so that a failing subscriber or row copy cannot interrupt row
      // navigation.
      try
      {
        SetLastCurrentRowsOutgoing();
        if (Outgoing_CurrentRowChanged != null)
        {
          this.Outgoing_CurrentRowChanged(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(gridControlOutgoing.CurrentDataRowCopy(), gridControlOutgoing));
        }
      }
      catch (Exception)
      {
        //do nothing...
      }
    }
    private void gridControlIncoming_CurrentRowChanged(object sender, EventArgs e)
    {
      try
      {
        SetLastCurrentRowsIncoming();
        if (Incoming_CurrentRowChanged != null)
        {
          this.Incoming_CurrentRowChanged(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(gridControlIncoming.CurrentDataRowCopy(), gridControlIncoming));
        }
      }
      catch (Exception)
      {
        //do nothing...
      }
    }
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSItemList2));
      this.panelGrid = new System.Windows.Forms.Panel();
      this.gridControlIncoming = new Calmelix.Core.Controls.CSDataGrid();
      this.splitter = new System.Windows.Forms.Splitter();
      this.gridControlOutgoing = new Calmelix.Core.Controls.CSDataGrid();
      this.panelControls = new System.Windows.Forms.Panel();
      this.buttonViewEditInvoice = new System.Windows.Forms.Button();
      this.labelClientView = new System.Windows.Forms.Label();
      this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
      this.panelGrid.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).BeginInit();
      this.panelControls.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelGrid
      // 
      resources.ApplyResources(this.panelGrid, "panelGrid");
      this.panelGrid.Controls.Add(this.gridControlIncoming);
      this.panelGrid.Controls.Add(this.splitter);
      this.panelGrid.Controls.Add(this.gridControlOutgoing);
      this.panelGrid.Name = "panelGrid";
      // 
      // gridControlIncoming
      // 
      this.gridControlIncoming.AlwaysInvisible = false;
      this.gridControlIncoming.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.gridControlIncoming.ClientInfo = null;
      this.gridControlIncoming.ClientView = null;
      resources.ApplyResources(this.gridControlIncoming, "gridControlIncoming");
      this.gridControlIncoming.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gridControlIncoming.HasGroupByRow = true;
      this.gridControlIncoming.HasInsertionRow = true;
      this.gridControlIncoming.HasSumRow = true;
      this.gridControlIncoming.HasTitleRow = true;
      this.gridControlIncoming.HideSelection = false;
      this.gridControlIncoming.Name = "gridControlIncoming";
      this.gridControlIncoming.ReadOnly = false;
      this.gridControlIncoming.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlIncoming.RowSelectorPane.Font")));
      this.gridControlIncoming.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.Width")));
      this.gridControlIncoming.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlIncoming.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.gridControlIncoming.FirstVisibleColumn_Changed += new System.EventHandler(this.gridControlIncoming_FirstVisibleColumn_Changed);
      this.gridControlIncoming.ColumnWidthChanged += new Calmelix.Core.Controls.CSDataGrid.ColumnWidthChangedEventHandler(this.gridControlIncoming_ColumnWidthChanged);
      this.gridControlIncoming.CurrentRow_Changed += new System.EventHandler(this.gridControlIncoming_CurrentRowChanged);
      this.gridControlIncoming.Leave += new System.EventHandler(this.gridControlIncoming_Leave);
      this.gridControlIncoming.ClientViewEdited += new System.EventHandler(this.gridControlIncoming_ClientViewEdited);
      this.gridControlIncoming.Enter += new System.EventHandler(this.gridControlIncoming_Enter);
      // 
      // splitter
      // 
      this.splitter.BackColor = System.Drawing.Color.Gold;
      resources.ApplyResources(this.splitter, "splitter");
      this.splitter.Name = "splitter";
      this.splitter.TabStop = false;
      this.splitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitter_MouseDown);
      // 
      // gridControlOutgoing
      // 
      this.gridControlOutgoing.AlwaysInvisible = false;
      this.gridControlOutgoing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.gridControlOutgoing.ClientInfo = null;
      this.gridControlOutgoing.ClientView = null;
      resources.ApplyResources(this.gridControlOutgoing, "gridControlOutgoing");
      this.gridControlOutgoing.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.gridControlOutgoing.HasGroupByRow = true;
      this.gridControlOutgoing.HasInsertionRow = true;
      this.gridControlOutgoing.HasSumRow = true;
      this.gridControlOutgoing.HasTitleRow = true;
      this.gridControlOutgoing.HideSelection = false;
      this.gridControlOutgoing.Name = "gridControlOutgoing";
      this.gridControlOutgoing.ReadOnly = false;
      this.gridControlOutgoing.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Font")));
      this.gridControlOutgoing.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Width")));
      this.gridControlOutgoing.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridControlOutgoing.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
      this.gridControlOutgoing.FirstVisibleColumn_Changed += new System.EventHandler(this.gridControlOutgoing_FirstVisibleColumn_Changed);
      this.gridControlOutgoing.ColumnWidthChanged += new Calmelix.Core.Controls.CSDataGrid.ColumnWidthChangedEventHandler(this.gridControlOutgoing_ColumnWidthChanged);
      this.gridControlOutgoing.CurrentRow_Changed += new System.EventHandler(this.gridControlOutgoing_CurrentRowChanged);
      this.gridControlOutgoing.Leave += new System.EventHandler(this.gridControlOutgoing_Leave);
      this.gridControlOutgoing.ClientViewEdited += new System.EventHandler(this.gridControlOutgoing_ClientViewEdited);
      this.gridControlOutgoing.Enter += new System.EventHandler(this.gridControlOutgoing_Enter);
      // 
      // panelControls
      // 
      resources.ApplyResources(this.panelControls, "panelControls");
      this.panelControls.Controls.Add(this.buttonViewEditInvoice);
      this.panelControls.Controls.Add(this.labelClientView);
      this.panelControls.Controls.Add(this.comboboxClientView);
      this.panelControls.Name = "panelControls";
      // 
      // buttonViewEditInvoice
      // 
      resources.ApplyResources(this.buttonViewEditInvoice, "buttonViewEditInvoice");
      this.buttonViewEditInvoice.Name = "buttonViewEditInvoice";
      this.buttonViewEditInvoice.UseVisualStyleBackColor = true;
      this.buttonViewEditInvoice.Click += new System.EventHandler(this.buttonViewEditInvoice_Click);
      // 
      // labelClientView
      // 
      resources.ApplyResources(this.labelClientView, "labelClientView");
      this.labelClientView.Name = "labelClientView";
      // 
      // comboboxClientView
      // 
      resources.ApplyResources(this.comboboxClientView, "comboboxClientView");
      this.comboboxClientView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboboxClientView.Name = "comboboxClientView";
      this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
      // 
      // CSItemList2
      // 
      this.Controls.Add(this.panelControls);
      this.Controls.Add(this.panelGrid);
      this.Name = "CSItemList2";
      resources.ApplyResources(this, "$this");
      this.panelGrid.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).EndInit();
      this.panelControls.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Requests that all the items in the client view be resized 
    /// and repositioned according to the new client view.
    /// </summary>
    /// <param name="sender">The object that generated the event</param>
    /// <param name="e">An empty EventArgs object</param>
    private void gridControlOutgoing_ClientViewEdited(object sender, System.EventArgs e)
    {
      try
      {
        // The check stops views from being pushed across while either grid is still being set up,
        // for example during BeginInit or EndInit.
        if (!this.gridControlIncoming.Initializing && !this.gridControlOutgoing.Initializing)
        {
          this.gridControlIncoming.ApplyClientView();
        }
      }
      catch (Exception)
      {
        // Hide it from the user, data grid wants to show its own exception dialog.
        // this code would end up in a vicious exception loop.
      }
    }

    // Keeps the first visible column of the incoming grid in line with the outgoing grid.
    private void gridControlOutgoing_FirstVisibleColumn_Changed(object sender, System.EventArgs e)
    {
      try
      {
        // Every link is checked because during view changes either grid may have no columns or no
        // first visible column yet. The lookup is by field name, so a field that is missing from
        // the incoming grid is assigned as whatever the indexer returns.
        if (!this.gridControlIncoming.Initializing
          && !this.gridControlOutgoing.Initializing
          && this.gridControlIncoming.Columns != null
          && this.gridControlIncoming.Columns.Count != 0
          && this.gridControlOutgoing.FirstVisibleColumn != null
          && this.gridControlOutgoing.FirstVisibleColumn.FieldName != null)
        {
          this.gridControlIncoming.FirstVisibleColumn = this.gridControlIncoming.Columns[this.gridControlOutgoing.FirstVisibleColumn.FieldName];
        }
      }
      catch (Exception)
      {
        // Hide it from the user, data grid wants to show its own exception dialog.
        // this code would end up in a vicious exception loop.
      }
    }

    /// <summary>
    /// Requests that all the items in the client view be resized 
    /// and repositioned according to the new client view.
    /// </summary>
    /// <param name="sender">The object that generated the event</param>
    /// <param name="e">An empty EventArgs object</param>
    private void gridControlIncoming_ClientViewEdited(object sender, System.EventArgs e)
    {
      try
      {
        // The check stops views from being pushed across while either grid is still being set up.
        if (!this.gridControlIncoming.Initializing && !this.gridControlOutgoing.Initializing)
        {
          this.gridControlOutgoing.ApplyClientView();
        }
      }
      catch (Exception)
      {
        // Hide it from the user, data grid wants to show its own exception dialog.
        // this code would end up in a vicious exception loop.
      }
    }

    // Keeps the first visible column of the outgoing grid in line with the incoming grid.
    private void gridControlIncoming_FirstVisibleColumn_Changed(object sender, System.EventArgs e)
    {
      try
      {
        // The checks mirror the outgoing handler, so that scrolling either grid keeps the other's
        // first visible column the same.
        if (!this.gridControlIncoming.Initializing
          && !this.gridControlOutgoing.Initializing
          && this.gridControlOutgoing.Columns != null
          && this.gridControlOutgoing.Columns.Count != 0
          && this.gridControlIncoming.FirstVisibleColumn != null
          && this.gridControlIncoming.FirstVisibleColumn.FieldName != null)
        {
          this.gridControlOutgoing.FirstVisibleColumn = this.gridControlOutgoing.Columns[this.gridControlIncoming.FirstVisibleColumn.FieldName];
        }
      }
      catch (Exception)
      {
        // Hide it from the user, data grid wants to show its own exception dialog.
        // this code would end up in a vicious exception loop.
      }
    }


    #region For view editing
    private void buttonViewEditInvoice_Click(object sender, System.EventArgs e)
    {
      try
      {
        // The button normally has focus at this point, so the row recorded on the grid's Leave is
        // the usual source.
        System.Data.DataRow cacheCurrentRow = this.CurrentRow;
        if (cacheCurrentRow == null)
        {
          cacheCurrentRow = this.LastCurrentRow;
        }

        // A row without a BILL_ID has no invoice to open.
        if (cacheCurrentRow == null
          || cacheCurrentRow["BILL_ID"].Equals(System.DBNull.Value))
        {
          Log.Instance.NotifyUser("Click on the item you would like to open the Invoice of, then click this button.");
        }
        else
        {
          // A TRANSLOCATION row only shows a notice. Types other than TRANSLOCATION and INVOICE do
          // nothing.
          if (cacheCurrentRow["BILL_ITEM_TYPE"].ToString() == "TRANSLOCATION")
          {
            Log.Instance.NotifyUser("This entry belongs to an item translocation from another folder.\r\n\r\nOpen 'Move Items' from the Main Menu to view and edit movements of products between folders.");
          }

          if (cacheCurrentRow["BILL_ITEM_TYPE"].ToString() == "INVOICE")
          {
            Bill.BillView2 view = null;

            try
            {
              Log.Instance.BeginJob("Opening View...");
              // Pending cell edits are committed first, so the invoice view opens against the
              // current data.
              FinishEditing();

              // The invoice view is opened as a dialog limited to this one bill: the filter tab is
              // removed and approve, cancel, modify, open, submit and refuse are taken away. It
              // saves when closed and reloads on load.
              view = (Bill.BillView2)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillView2",
                "Calmelix.Modules.Bill", false, true, null);
              view.Text = this.Text;
              view.financialView.panelButtonBottom.Visible = true;
              view.SaveOnClosing = true;
              view.RequeryOnSelectedIndexChanged = false;
              view.RequeryOnLoad = true;
              view.RemoveTab("filter");
              view.ComboBoxFilter_Visible = false;
              view.CompanyID = cacheCurrentRow["COMPANY_ID"];
              view.BillID = cacheCurrentRow["BILL_ID"];
            }
            finally
            {
              // Ends the job even if building the view fails. In that case view may still be null
              // and the dialog is skipped.
              Log.Instance.EndJob();
            }
            if (view != null)
            {
              this.parentTabBase.ShowDialog(view, true);
              // The view is closed once the modal dialog returns, and this control is repainted to
              // show any edits.
              view.Close();

              this.Invalidate();

              BubbleHelp.Show(this);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Log.Instance.HandleException(ex);
      }
      finally
      {
        // Always resets the cursor, including after a logged exception.
        this.Cursor = Cursors.Arrow;
      }
    }

    #endregion

    public void MoveToIDobj(object IDobj)
    {
      throw new NotImplementedException();
    }
  }
}
