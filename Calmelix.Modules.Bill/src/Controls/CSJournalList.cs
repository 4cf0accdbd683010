/*
 * Shows bills in two CSDataGrid instances that share one DataTable and sit on either side of a
 * splitter. Initialize filters one grid to BILL_DIRECTION = 'OUTGOING' and the other to
 * 'INCOMING', above a panel holding action buttons and a client-view combo. Setters and methods
 * such as DataTable, ReadOnly, BeginInit/EndInit, Print and FinishEditing forward to both grids,
 * and column widths, first visible columns and client-view edits in one grid are copied into the
 * other. Enter, Leave and current-row-changed events on either grid record the last grid row and
 * its data row, and the view, invoice and new-transaction actions fall back to these once focus
 * has moved to a button. Choosing a client view reruns Initialize, which sets filters, views and
 * combo data sources, then returns to the previously current BILL_ID. Most actions go to the
 * parent as events; charting and invoice viewing call the parent TabBase through parentTabBase.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Calmelix;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ComboBox;

using DataRow = System.Data.DataRow;

namespace Calmelix.Modules.Bill.Controls
{
	/// <summary>
	/// CSJournalList displays the incoming and outgoing transactions in two linked grids
	/// together with a client view selector and the transaction action buttons.
	/// </summary>
	public class CSJournalList : System.Windows.Forms.UserControl, Calmelix.Core.Controls.CSIListControl
	{
        #region Fields, EventHandlers and Properties

        /// <summary>
        /// Used by buttonDrawChart_Click (GetCurrentFilter) and buttonViewInvoice_Click
        /// (ShowDialog, LoadMasterRow). It stays null until the host assigns it; if it is still
        /// null, those handlers catch the resulting exception and pass it to
        /// Log.Instance.HandleException.
        /// </summary>
        public TabBase parentTabBase = null;


        /// <summary>
        /// NotSet is pinned to -1, so the following members take 0 (Financial), 1 (Variable) and 2
        /// (AccountReport).
        /// </summary>
        public enum Modes { NotSet = -1, Financial, Variable, AccountReport }

		/// <summary>
		/// MoveBills triggers an event to give the parent form the oportunity to
		/// run the CSMoveBills form on the selected transactions
		/// </summary>
		public event System.EventHandler MoveBills;
		/// <summary>
		/// Outgoing_InsertionRowSelector_DoubleClick triggers an event to give the parent form the oportunity to
		/// open the the selected transactions in a Modal dialog box
		/// </summary>
		public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler
						Outgoing_InsertionRowSelector_DoubleClick;
		/// <summary>
		/// Incoming_InsertionRowSelector_DoubleClick triggers an event to give the parent form the oportunity to
		/// open the the selected transactions in a Modal dialog box
		/// </summary>
		public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler
						Incoming_InsertionRowSelector_DoubleClick;
		/// <summary>
		/// Outgoing_RowSelector_DoubleClick triggers an event to give the parent form the oportunity to
		/// open the the selected transactions in a Modal dialog box
		/// </summary>
		public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler
						Outgoing_RowSelector_DoubleClick;
		/// <summary>
		/// Incoming_RowSelector_DoubleClick triggers an event to give the parent form the oportunity to
		/// open the the selected transactions in a Modal dialog box
		/// </summary>
		public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler
			Incoming_RowSelector_DoubleClick;
		/// <summary>
		/// Outgoing_CurrentRowChanged triggers an event to notify the parent form
		/// that the current row of the outgoing grid has changed
		/// </summary>
		public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler
			Outgoing_CurrentRowChanged;
		/// <summary>
		/// Incoming_CurrentRowChanged triggers an event to notify the parent form
		/// that the current row of the incoming grid has changed
		/// </summary>
		public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler
			Incoming_CurrentRowChanged;

		/// <summary> 
		/// Raised when the New Transaction button is clicked; replaces the default handling.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[System.ComponentModel.Browsable(true)]
		public event System.EventHandler ButtonNewTransactionClicked;

		/// <summary> 
		/// Raised when the View Transaction button is clicked; replaces the default handling.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		[System.ComponentModel.Browsable(true)]
		public event System.EventHandler ButtonViewTransactionClicked;


		//CURRENT ROW HANDLING = to mimick datagrid behaviour

		object insertNewProjectID = null;
		
		/// <summary>
		/// ID for new transaction. This mandatory to FK relation, but this for automatic insertion
		/// if project is selecteed
		/// </summary>
		public object InsertNewProjectID
		{
			// InitializeNewDataRow reads this value for new rows in either grid: a value that is
			// neither null nor DBNull is written into PROJECT_ID, otherwise PROJECT_ID is set to
			// DBNull.
			get 
			{
				return this.insertNewProjectID;
			}
			set 
			{
				this.insertNewProjectID = value;
			}
		}


		/// <summary>
		/// Sets the current record to the transaction with the given BILL_ID
		/// </summary>
		public virtual void MoveToIDobj(object billId)
		{
			// try to find it in the OUTGOING grid
			if(this.gridControlOutgoing.MoveToIDobj(billId, "BILL_ID"))
			{
				// Focus is moved to the grid that found the row because CurrentGridRow and
				// CurrentRow pick their grid by focus; without it they could still report the
				// other grid or null.
				this.gridControlOutgoing.Focus();
			}
				// try to find it in the INCOMING grid
			else if(this.gridControlIncoming.MoveToIDobj(billId, "BILL_ID"))
			{
				// The incoming grid is searched only when the outgoing grid did not find the ID;
				// if neither finds it, focus stays where it was.
				this.gridControlIncoming.Focus();
			}
            // Runs whether or not the ID was found.
            BubbleHelp.Show(this);
		}

		/// <summary>
		/// CurrentGridRow returns currently selected row
		/// depending on which grid has focus is deliverData used as 
		/// OutgoingGrid or IncommingGrid
		/// </summary>
		public Xceed.Grid.Row CurrentGridRow
		{
            get
            {
                // The incoming grid is checked first. When focus is on a button or on anything
                // outside both grids, the result is null, which is why the click handlers also
                // consult the recorded last rows.
                if (this.gridControlIncoming.Focused || this.gridControlIncoming.ContainsFocus)
                {
                    return this.gridControlIncoming.CurrentRow;
                }
                if (this.gridControlOutgoing.Focused || this.gridControlOutgoing.ContainsFocus)
                {
                    return this.gridControlOutgoing.CurrentRow;
                }
                return null;
            }
			set 
			{
			}
		}

		/// <summary>
		/// Set together with lastCurrentRow by SetLastCurrentRowsIncoming/Outgoing on Enter, Leave
		/// and current-row change of either grid, so it always names the grid that was used most
		/// recently.
		/// </summary>
		Xceed.Grid.Row lastCurrentGridRow;
		public Xceed.Grid.Row LastCurrentGridRow
		{
			get 
			{
                // Filled lazily when no grid event has recorded a row yet. If no grid has focus,
                // CurrentGridRow is null, the field stays null, and the next read tries again.
                if (lastCurrentGridRow == null)
                {
                    lastCurrentGridRow = CurrentGridRow;
                }
				return lastCurrentGridRow;
			}
		}
		
		/// <summary>
		/// Holds the result of CurrentDataRowCopy from the grid that last raised Enter, Leave or
		/// current-row change; null until one of those events has fired.
		/// </summary>
		DataRow lastCurrentRow = null;
		public DataRow LastCurrentRow
		{
			get
			{
				return lastCurrentRow;
			}
		}

        public bool VisibleAndRemove
        {
            get
            {
                return Visible;
            }
            set
            {
            }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public System.Data.DataTable DataTable
        {
            // The getter reads only the incoming grid, while the setter gives the same table to
            // both grids; the RowFilters set in Initialize then split its rows by BILL_DIRECTION.
            get
            {
                return gridControlIncoming.DataTable;
            }
            set 
            {
                gridControlIncoming.DataTable = value;
                gridControlOutgoing.DataTable = value;
            }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public System.Data.DataSet DataSet 
        {
            get
            {
                return gridControlIncoming.DataSet;
            }
            set 
            {
                // A null DataSet clears both grids. Otherwise only Tables[0] is bound and any
                // further tables are ignored.
                if (value == null)
                {
                    DataTable = null;
                }
                else
                {
                    DataTable = value.Tables[0];
                }
            }
        }

        public bool ReadOnly 
        {
            get
            {
                // The getter reads only the incoming grid; the setter always changes both grids
                // together, so the two agree unless a grid is changed directly.
                return gridControlIncoming.ReadOnly;
            }
            set 
            {
                gridControlIncoming.ReadOnly = value;
                gridControlOutgoing.ReadOnly = value;
            }
        }

        public bool HasMoveButton
        {
            get
            {
                return this.buttonMoveBills.Visible;
            }
            set 
            {
                this.buttonMoveBills.Visible = value;
            }
        }
 
        [DefaultValue(false)]
        public bool HasChartButton
        {
            get { return buttonDrawChart.Visible; }
            set { buttonDrawChart.Visible = value; }
        }

        [DefaultValue(true)]
        public bool HasViewInvoiceButton
        {
            get { return buttonViewInvoice.Visible; }
            set { buttonViewInvoice.Visible = value; }
        }

        [DefaultValue(true)]
        public bool HasViewTransactionButton
        {
            get { return buttonViewTransaction.Visible; }
            set
            {
                // The context-menu entry is hidden or shown together with the button, so both
                // routes to buttonViewTransaction_Click follow this flag.
                buttonViewTransaction.Visible = value;
                viewEditTransactionToolStripMenuItem.Visible = value;
            }
        }

        [DefaultValue(true)]
        public bool HasInsertionRow
        {
            // Initialize later sets InsertionRow.Visible on each grid from the current currency,
            // independently of this flag.
            get
            {
                return gridControlIncoming.HasInsertionRow;
            }
            set 
            {
                gridControlIncoming.HasInsertionRow = value;
                gridControlOutgoing.HasInsertionRow = value;
            }
        }
        
        [DefaultValue(true)]
        public bool HasIncomingGrid
        {
            get
            {
                return this.gridControlIncoming.Visible;
            }
            set 
            {
                // Only the incoming grid is hidden; the splitter and the outgoing grid are not
                // touched.
                this.gridControlIncoming.Visible = value;
            }
        }

        [DefaultValue(true)]
        public bool HasOutGoingGrid
        {
            get
            {
                return gridControlOutgoing.Visible;
            }
            set 
            {
                gridControlOutgoing.Visible = value;
            }
        }

        [DefaultValue(true)]
        public bool HasClientViewCombo
        {
            get
            {
                return this.comboboxClientView.Visible;
            }
            set 
            {
                // The caption label is hidden and shown together with the combo.
                comboboxClientView.Visible = value;
                labelClientView.Visible = value;
            }
        }

        [DefaultValue(true)]
        public bool HasControlPanel
        {
            get
            {
                return this.panelControls.Visible;
            }
            set 
            {
                panelControls.Visible = value;
            }
        }

	    public DataRow CurrentRow
        {
	        get
	        {
	            // A grid only counts when focus is inside it and it has a current cell. Unlike
	            // CurrentGridRow, this returns a System.Data.DataRow taken from
	            // CurrentDataRowCopy, and it returns null when focus is elsewhere.
	            if (gridControlIncoming.ContainsFocus && gridControlIncoming.CurrentCell != null)
	            {
	                return gridControlIncoming.CurrentDataRowCopy();
	            }
	            if (gridControlOutgoing.ContainsFocus && gridControlOutgoing.CurrentCell != null)
	            {
	                return gridControlOutgoing.CurrentDataRowCopy();
	            }
	            return null;
	        }
	    }

		ArrayList selectedIncomingBillIds = new ArrayList();
		public ArrayList SelectedIncomingBillIds
		{
			get
			{
				// The same ArrayList instance is cleared and refilled on every read, so a list a
				// caller kept from an earlier read is overwritten by the next read.
				this.selectedIncomingBillIds.Clear();

				foreach(Xceed.Grid.DataRow dataRow in this.gridControlIncoming.SelectedRows)
				{
					// Only the BILL_ID cell of each selected data row is collected, and an empty
					// selection gives an empty list.
					this.selectedIncomingBillIds.Add(dataRow.Cells["BILL_ID"].Value);
				}

				return this.selectedIncomingBillIds;
			}
		}

		ArrayList selectedOutgoingBillIds = new ArrayList();
		public ArrayList SelectedOutgoingBillIds
		{
			get
			{
				this.selectedOutgoingBillIds.Clear();

				foreach(Xceed.Grid.DataRow dataRow in this.gridControlOutgoing.SelectedRows)
				{
					this.selectedOutgoingBillIds.Add(dataRow.Cells["BILL_ID"].Value);
				}

				return this.selectedOutgoingBillIds;
			}
		}
        
        public string TitleText
        {
            set
            {
                // The value is a format string with up to three placeholders. For example, "{0}:
                // {1} {2} partner" gives "Credit: Received Payments from partner" above the
                // outgoing grid and "Debit: Issued Payments to partner" above the incoming grid.
                this.gridControlOutgoing.TitleRow.Text = string.Format(value, "Credit", "Received Payments", "from");
                this.gridControlIncoming.TitleRow.Text = string.Format(value, "Debit", "Issued Payments", "to");
            }
        }

        public string SelectedClinetView
        {
            get
            {
                // When nothing is selected, SelectedItem is null, so ToString throws and the catch
                // returns null.
                try
                {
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
                    // Setting the item can raise SelectedIndexChanged, which reruns Initialize. If
                    // a non-null name is not among the items and the index reads -1, the first
                    // listed view is selected instead.
                    this.comboboxClientView.SelectedItem = value;
                    if (value != null && this.comboboxClientView.SelectedIndex == -1)
                    {
                        // On an empty item list this assignment throws, and the exception is
                        // handled by the catch below.
                        this.comboboxClientView.SelectedIndex = 0;
                    }
                }
                catch (Exception exc)
                {
                    // The exception is logged only when a MainForm instance exists; otherwise it
                    // is dropped.
                    if (MainForm.Instance != null) Log.Instance.HandleException(exc);
                }
            }
        }

        ClientViewType clientViewType = ClientViewType.NotSet;
        public ClientViewType ListClientViews
        {
            get
            {
                return clientViewType;
            }
            set
            {
                // Assigning the current type again does nothing, so the combo's items and
                // selection are kept.
                if (clientViewType != value)
                {
                    clientViewType = value;
                    this.comboboxClientView.Items.Clear();
                    if (ClientViews.Instance != null)
                    {
                        for (int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
                        {
                            // Only client views whose ClientViewType equals the new type are
                            // listed, by their translated name, in collection order.
                            if (ClientViews.Instance.ClientViewCollection[i].ClientViewType == clientViewType)
                            {
                                this.comboboxClientView.Items.Add(ClientViews.Instance.ClientViewCollection[i].TranslatedName);
                            }
                        }
                    }
                    // No view is left selected. Initialize reads SelectedItem, so a view has to be
                    // chosen, for example through SelectedClinetView, before the grids are set up.
                    this.comboboxClientView.SelectedIndex = -1;
                    // Only BulkPaymentTransaction changes the button and menu captions, replacing
                    // them with Payment wording from GetClientMessage; other types do not change
                    // any caption.
                    if (clientViewType == ClientViewType.BulkPaymentTransaction)
                    {
                        this.buttonViewTransaction.Text = Log.Instance.GetClientMessage("View / Edit Payment");
                        viewEditTransactionToolStripMenuItem.Text = Log.Instance.GetClientMessage("View / Edit Payment");

                        deleteTransactionToolStripMenuItem.Text = Log.Instance.GetClientMessage("Delete Payment");

                        this.newTransactionToolStripMenuItem.Text = Log.Instance.GetClientMessage("New Payment");
                        this.buttonNewTransaction.Text = Log.Instance.GetClientMessage("New Payment");
                    }
                }
            }
        }

		#endregion



		/// <summary>
		/// Styles both grids, fills the client-view combo with Transaction views and sets the chart
		/// tooltip. Any failure is logged only when a MainForm instance exists.
		/// </summary>
		public CSJournalList()
		{
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();

				this.gridControlOutgoing.TitleRow.Text = "Credit";
				this.gridControlOutgoing.TitleRow.BackColor = Settings.Instance.OutgoingColor;
				this.gridControlOutgoing.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
				// DataRowStlye1 gets the direction colour from Settings and DataRowStlye2 the
				// system window colour; the incoming grid below is styled the same way with its
				// own colour.
				this.gridControlOutgoing.DataRowStlye1.BackColor = Settings.Instance.OutgoingColor;
				this.gridControlOutgoing.DataRowStlye2.BackColor = System.Drawing.SystemColors.Window;

				this.gridControlIncoming.TitleRow.Text = "Debit";
				this.gridControlIncoming.TitleRow.BackColor = Settings.Instance.IncomingColor;
				this.gridControlIncoming.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
				this.gridControlIncoming.DataRowStlye1.BackColor = Settings.Instance.IncomingColor;
				this.gridControlIncoming.DataRowStlye2.BackColor = System.Drawing.SystemColors.Window;

				// clientViewType starts as NotSet, so this always fills the combo with Transaction
				// views.
				this.ListClientViews = ClientViewType.Transaction;

				// The tooltip text goes through GetClientMessage, like the other captions.
				this.toolTipJournalList.SetToolTip(this.buttonDrawChart, Log.Instance.GetClientMessage("Display transactions listed above on chart (Net Amount, Issue Date by weeks)"));

			}
			catch(Exception exc)
			{
				if (MainForm.Instance != null) Log.Instance.HandleException(exc);
			}
		}



		private void DataRowTemplate_CellValueChanged(object sender, System.EventArgs e)
		{
		}

		
		/// <summary>
		/// Call before changing the grids in bulk, and pair with EndInit.
		/// </summary>
		public void BeginInit()
		{
			this.gridControlIncoming.BeginInit();
			this.gridControlOutgoing.BeginInit();
		}


		/// <summary>
		/// Forces the grid to initialize itself.
		/// </summary>
		public void EndInit()
		{
			// Both grids finish initializing before the splitter is placed, because
			// SetSplitPosition counts the rows in their DataViews.
			this.gridControlIncoming.EndInit();
			this.gridControlOutgoing.EndInit();

			// For example, a panel 400 pixels high asks for 200; SetSplitPosition may change this
			// when a grid is empty.
			SetSplitPosition(this.panelGrid.Height /2);
		}

		/// <summary>
		/// Export data to Excel
		/// </summary>
		public void Export2Excel(string filterName)
		{
			string fileTime;
			string filePath;
			string fileName;

			// Gives a stamp such as 20240131_142505 (date, underscore, time). Both exported files
			// share this stamp.
			fileTime = System.DateTime.Now.ToString("yyyyMMdd") + "_" + System.DateTime.Now.ToString("HHmmss");
			// With filterName "Q1", each file name begins with the translated message followed by
			// "_Q1".
			fileName = Log.Instance.GetClientMessage("Számla") + "_" + filterName;

			// Each grid writes its own CSV. The names differ only by the translated direction word
			// inserted before the timestamp.
			this.gridControlIncoming.ExportCSV( fileName + "_" + Log.Instance.GetClientMessage("Tartozik") + "_" + fileTime);
			this.gridControlOutgoing.ExportCSV( fileName + "_" + Log.Instance.GetClientMessage("Követel") + "_" + fileTime);
		}



		private void DisableEventing()
		{
		}

		private void EnableEventing()
		{
		}
		

		private void Initialize()
		{
			this.DisableEventing();

			// Both grids share one table, so these RowFilters are what separate the outgoing and
			// incoming rows. The ClientView is looked up by the combo's selected name and
			// clientViewType, so this line throws if nothing is selected.
			this.gridControlOutgoing.DataView.RowFilter = "BILL_DIRECTION = 'OUTGOING'";
            this.gridControlOutgoing.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), clientViewType];

			this.gridControlIncoming.DataView.RowFilter = "BILL_DIRECTION = 'INCOMING'";	
			this.gridControlIncoming.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), clientViewType];

            // OUTGOING grid

            // bind project data source
			this.gridControlOutgoing.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
			// bind transaction status datasource
            this.gridControlOutgoing.BindComboDatasource("BILL_STATUS", DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, false);

            // bind project data source
			this.gridControlOutgoing.BindComboDatasource("COUNTER_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, true);
			this.gridControlOutgoing.BindComboDatasource("CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);

			// bind employee stamp datasource
			this.gridControlOutgoing.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);

			// Because of |=, GROSS_SUM is only made read-only, when CurrentCurrency differs from
			// the literal; a read-only flag that is already set is never cleared. The insertion
			// row is shown only when the two are equal.
			this.gridControlOutgoing.Columns["GROSS_SUM"].ReadOnly |= (DataPool.Instance.CurrentCurrency  != "Saját");
			this.gridControlOutgoing.InsertionRow.Visible = (DataPool.Instance.CurrentCurrency  == "Saját");
			this.gridControlOutgoing.BindComboDatasource("COUNTER_CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);


			// INCOMING grid

            // bind project data source
            this.gridControlIncoming.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
            // bind transaction status datasource
            this.gridControlIncoming.BindComboDatasource("BILL_STATUS", DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, false);

            // binf project data source
			this.gridControlIncoming.BindComboDatasource("COUNTER_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, true);
			this.gridControlIncoming.BindComboDatasource("CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);

			// bind employee stamp datasource
			this.gridControlIncoming.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);

			// Same rule as for the outgoing grid, so both grids react alike to the current
			// currency.
			this.gridControlIncoming.Columns["GROSS_SUM"].ReadOnly |= (DataPool.Instance.CurrentCurrency != "Saját");
			this.gridControlIncoming.InsertionRow.Visible = (DataPool.Instance.CurrentCurrency == "Saját");
			this.gridControlIncoming.BindComboDatasource("COUNTER_CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, false);

			this.EnableEventing();
		}



		public void FinishEditing()
		{
			// Ends any edit in progress in both grids; buttonViewInvoice_Click calls this before
			// opening its dialog.
			this.gridControlIncoming.FinishEditing();
			this.gridControlOutgoing.FinishEditing();
		}



		public void OnDelete(object sender, System.EventArgs e)
		{
			// Wired to the context menu's Delete item. contextMenuStripJournalList_Opening focuses
			// the grid under the mouse, so this Focused check targets that grid; if neither grid
			// is focused, nothing is deleted.
			if(this.gridControlIncoming.Focused)
			{
				this.gridControlIncoming.OnDelete();
			}
			if(this.gridControlOutgoing.Focused)
			{
				this.gridControlOutgoing.OnDelete();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonMoveBills;
		private System.Windows.Forms.Panel panelGrid;
        private Panel panelControls;
        private CSGridComboBox comboboxClientView;
        private Label labelClientView;
        private Splitter splitter;
        /// <summary>
        /// Shows the OUTGOING rows under the "Credit" title; gridControlIncoming shows the INCOMING
        /// rows under "Debit".
        /// </summary>
        private CSDataGrid gridControlOutgoing;
        private System.Windows.Forms.Button buttonDrawChart;
        private System.Windows.Forms.ToolTip toolTipJournalList;
        private System.Windows.Forms.Button buttonViewTransaction;
        private System.Windows.Forms.Button buttonNewTransaction;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripJournalList;
        private System.Windows.Forms.ToolStripMenuItem newTransactionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewEditTransactionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteTransactionToolStripMenuItem;
        private System.Windows.Forms.Button buttonViewInvoice;
        private CSDataGrid gridControlIncoming;


		/// <summary>
		/// Remembers the BILL_ID of the last used row, rebuilds both grids for the newly chosen
		/// view, and then moves back to that bill. BeginJob and EndJob wrap the whole step.
		/// </summary>
		private void comboboxClientView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Log.Instance.BeginJob("Core-00117321");
            Object id = null;
            try
            {
                // The cast fails when there is no last row or it is not a data row; the empty
                // catch then leaves id null.
                id = ((Xceed.Grid.DataRow)LastCurrentGridRow).Cells["BILL_ID"].Value;
            }
            catch
            {
            }
            Initialize();
            this.Refresh();
            try
            {
                // Errors from the search, including those caused by a null id, are dropped so that
                // EndJob and BubbleHelp still run.
                this.MoveToIDobj(id);
            }
            catch
            {
            }
            Log.Instance.EndJob();
            BubbleHelp.Show(this);
        }

        public void GetScreenCoordinateOf(string pointName)
        {
            // The name is first adjusted by BubbleHelp for this control. Only the client-view
            // combo is handled here; any other name is passed to both grids to resolve.
            pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
            switch (pointName)
            {
                case "comboboxClientView":
                    {
                        BubbleHelp.AddPoint(MainForm.CenterOf(this.comboboxClientView));
                        break;
                    }

                default:
                    {
                        this.gridControlIncoming.GetScreenCoordinateOf(pointName);
                        this.gridControlOutgoing.GetScreenCoordinateOf(pointName);
                        break;
                    }
            }
        }

        private void gridControlOutgoing_ColumnWidthChanged(object sender, CSDataGrid.ColumnWidthChangedEventArgs e)
        {
            // Widths are matched by field name, so a column keeps the same width in both grids;
            // the incoming handler below does the reverse.
            this.gridControlIncoming.SetColumnWidth(e.Column.FieldName, e.Column.Width); 
        }


        private void gridControlIncoming_ColumnWidthChanged(object sender, CSDataGrid.ColumnWidthChangedEventArgs e)
        {
            this.gridControlOutgoing.SetColumnWidth(e.Column.FieldName, e.Column.Width);
        }

		private void gridControlIncoming_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
		{
			InitializeNewDataRow(e.DataRow,"INCOMING");
		}

		private void gridControlOutgoing_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
		{
			InitializeNewDataRow(e.DataRow,"OUTGOING");
		}



		/// <summary>
		/// Fills every cell of a row that either grid's insertion row is creating; direction is
		/// "INCOMING" or "OUTGOING" from the calling handler.
		/// </summary>
		private void InitializeNewDataRow(Xceed.Grid.DataRow dataRow, string direction)
		{
			// For example, if CSeq_Bill_ID_Next returns 10, BILL_ID becomes 2147473647 + 10 =
			// 2147473657.
			dataRow.Cells["BILL_ID"].Value = 2147473647 + Calmelix.Core.DataPool.Instance.CSeq_Bill_ID_Next();
			dataRow.Cells["MAIN_BILL_ID"].Value = DBNull.Value;
			dataRow.Cells["COMPANY_ID"].Value = DBNull.Value;
			// Equals(DBNull.Value) is true when the stored project is DBNull, so both null and
			// DBNull fall through to DBNull below.
			if ((insertNewProjectID != null) && (!insertNewProjectID.Equals(DBNull.Value)) )
			{
				dataRow.Cells["PROJECT_ID"].Value = this.insertNewProjectID;
			}
			else 
			{
				dataRow.Cells["PROJECT_ID"].Value = DBNull.Value;
			}


			dataRow.Cells["SPLIT_FLAG"].Value = "SINGLE";
			dataRow.Cells["BILL_DIRECTION"].Value = DBNull.Value;
			dataRow.Cells["BILL_STATUS"].Value = DBNull.Value;
			dataRow.Cells["CUSTOMER_PARTNER_NAME"].Value = string.Empty;
			dataRow.Cells["BILL_ORIGINAL_SERIAL_NUMBER"].Value = string.Empty;
			dataRow.Cells["BILL_GENERATED_SERIAL_NUMBER"].Value = DBNull.Value;
			dataRow.Cells["BILL_TITLE"].Value = string.Empty;
			dataRow.Cells["ISSUE_DATE"].Value = DBNull.Value;
			dataRow.Cells["GROSS_SUM"].Value = 0;
			dataRow.Cells["COUNTER_GROSS_SUM"].Value = 0;
			dataRow.Cells["CURRENCY"].Value = Settings.Instance.DefaultCurrency;
			dataRow.Cells["COUNTER_CURRENCY"].Value = Settings.Instance.DefaultCurrency;
			dataRow.Cells["COUNTER_PROJECT_ID"].Value = DBNull.Value;
			dataRow.Cells["LEDGER_NUMBER"].Value = DBNull.Value;
			dataRow.Cells["REMARK"].Value = string.Empty;
			dataRow.Cells["EMPLOYEE_STAMP"].Value = DBNull.Value;
			// This later assignment replaces the DBNull set above, so the new row ends up with the
			// direction that matches its grid's RowFilter.
			dataRow.Cells["BILL_DIRECTION"].Value = direction;
			dataRow.Cells["RIGHT4BILL"].Value = "BILL_READ_WRITE";
            
        }

        /// <summary>
        /// Forwards to both grids.
        /// </summary>
        public void SetCurrencyDigits()
        {
            this.gridControlOutgoing.SetCurrencyDigits();
            this.gridControlIncoming.SetCurrencyDigits();
        }

		/// <summary>
		/// Prints both grids.
		/// </summary>
        public void Print()
        {
            // The incoming grid is printed first, then the outgoing grid, as separate jobs;
            // PrintPreview below follows the same order.
            this.gridControlIncoming.Print();
            this.gridControlOutgoing.Print();
        }

		/// <summary>
		/// Launch print preview.
		/// </summary>
        public void PrintPreview()
        {
            this.gridControlIncoming.PrintPreview();
            this.gridControlOutgoing.PrintPreview();
        }
		#endregion

		private void buttonMoveBills_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when the parent has not subscribed.
            if (MoveBills != null)
            {
                MoveBills(this, new EventArgs());
            }
        }

		private void splitter_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Double-clicks only: left collapses to MinSize, middle splits the panel in half,
			// right moves to the bottom minus MinExtra. For example, a 400-pixel panel with
			// MinExtra 25 gives 200 for middle and 375 for right.
			if(e.Clicks == 2 && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.splitter.SplitPosition = splitter.MinSize;
			}
			else if(e.Clicks == 2 && e.Button == System.Windows.Forms.MouseButtons.Middle)
			{
				this.splitter.SplitPosition = this.panelGrid.ClientRectangle.Height / 2;
			}
			else if(e.Clicks == 2 && e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				this.splitter.SplitPosition = this.panelGrid.ClientRectangle.Bottom - this.splitter.MinExtra;
			}
		}


		/// <summary>
		/// Shrinks a grid that has no rows. With panel height 400, MinSize 25 and MinExtra 25:
		/// empty outgoing gives 25, empty incoming gives 375, both empty gives 200, and otherwise
		/// the requested value is used. Both DataSources must be DataViews or the casts throw.
		/// </summary>
		private void SetSplitPosition(int splitPosition)
		{
			if(((DataView)this.gridControlOutgoing.DataSource).Count == 0)
			{
				splitPosition = splitter.MinSize;
			}
			if(((DataView)this.gridControlIncoming.DataSource).Count == 0)
			{
				Rectangle rectangle = panelGrid.ClientRectangle;
				splitPosition = rectangle.Bottom - splitter.MinExtra;
			}
			if(((DataView)this.gridControlOutgoing.DataSource).Count == 0	&&
				((DataView)this.gridControlIncoming.DataSource).Count == 0	)
			{
				splitPosition = panelGrid.ClientRectangle.Height / 2;
			}
			splitter.SplitPosition = splitPosition;
		}

		/// <summary>
		/// Passes the grid's current data row and the grid itself to the parent; the incoming
		/// handler below does the same for its grid.
		/// </summary>
		private void gridControlOutgoing_RowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.Outgoing_RowSelector_DoubleClick != null)
			{
				this.Outgoing_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(this.gridControlOutgoing.CurrentDataRowCopy(), this.gridControlOutgoing));
			}
		}

		private void gridControlIncoming_RowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.Incoming_RowSelector_DoubleClick != null)
			{
				this.Incoming_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(this.gridControlIncoming.CurrentDataRowCopy(), this.gridControlIncoming));
			}
		}

		/// <summary>
		/// Passes the insertion row's data instead of the current row, so the parent can open a new
		/// entry for this grid's direction.
		/// </summary>
		private void gridControlOutgoing_InsertionRowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			if(Outgoing_InsertionRowSelector_DoubleClick != null)
			{
				Outgoing_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(this.gridControlOutgoing.InsertionDataRow(), this.gridControlOutgoing));
			}
		}

		private void gridControlIncoming_InsertionRowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			if(Incoming_InsertionRowSelector_DoubleClick != null)
			{
				Incoming_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(this.gridControlIncoming.InsertionDataRow(), this.gridControlIncoming));
			}
		}

        /// <summary>
        /// A subscriber to ButtonViewTransactionClicked replaces the whole default behaviour. Also
        /// reached from the context menu's View/Edit item.
        /// </summary>
        private void buttonViewTransaction_Click(object sender, System.EventArgs e)
        {
            if (ButtonViewTransactionClicked != null)
            {
                ButtonViewTransactionClicked(sender, e);
            }
            else
            {
                // A button click moves focus out of the grids, so CurrentRow is usually null here
                // and the row recorded on Leave is used instead.
                DataRow dr = this.CurrentRow;

                if (dr == null) 
                    dr = this.LastCurrentRow;

                if (dr == null || dr["BILL_ID"] == DBNull.Value)
                {
                    Calmelix.Core.Log.Instance.NotifyUser("Click on the transaction you would like to open in Transaction View, then click this button.");
                }
                else
                {
                    // The outgoing event is raised whenever it has a subscriber, even for an
                    // incoming row; the incoming event is used only when the outgoing one has
                    // none. The row itself is passed either way.
                    if (Outgoing_RowSelector_DoubleClick != null)
                    {
                        Outgoing_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(dr, gridControlOutgoing));
                    }
                    else if (Incoming_RowSelector_DoubleClick != null)
                    {
                        Incoming_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(dr, gridControlIncoming));
                    }
                }
                // Runs on every default click, including the one that only shows the notice.
                SetSplitPosition(this.panelGrid.ClientRectangle.Height / 2);
            }
        }

        /// <summary>
        /// A subscriber to ButtonNewTransactionClicked replaces the default. Otherwise the
        /// insertion event for the last used grid is raised with a null row, and the incoming grid
        /// is used when no row is recorded yet.
        /// </summary>
        private void buttonNewTransaction_Click(object sender, System.EventArgs e)
		{
            if (ButtonNewTransactionClicked != null)
            {
                ButtonNewTransactionClicked(sender, e);
            }
            else
            {
                try
                {
                    if (this.LastCurrentGridRow == null || this.LastCurrentGridRow.ParentGrid == this.gridControlIncoming)
                    {
                        if (Incoming_InsertionRowSelector_DoubleClick != null)
                        {
                            Incoming_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(null, this.gridControlIncoming));
                        }
                    }
                    else
                    {
                        if (Outgoing_InsertionRowSelector_DoubleClick != null)
                        {
                            Outgoing_InsertionRowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(null, this.gridControlOutgoing));
                        }
                    }

                    SetSplitPosition(this.panelGrid.ClientRectangle.Height / 2);
                }
                catch (Exception exc)
                {
                    Log.Instance.HandleException(exc);
                }
            }
        }

        /// <summary>
        /// Designer layout. Both grids share one context menu whose New, View/Edit and Delete items
        /// reuse buttonNewTransaction_Click, buttonViewTransaction_Click and OnDelete. Each grid's
        /// Enter, Leave, row, column and client-view events are wired to the handlers in this
        /// class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSJournalList));
            this.panelGrid = new System.Windows.Forms.Panel();
            this.gridControlIncoming = new Calmelix.Core.Controls.CSDataGrid();
            this.contextMenuStripJournalList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newTransactionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewEditTransactionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteTransactionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter = new System.Windows.Forms.Splitter();
            this.gridControlOutgoing = new Calmelix.Core.Controls.CSDataGrid();
            this.panelControls = new System.Windows.Forms.Panel();
            this.buttonViewInvoice = new System.Windows.Forms.Button();
            this.buttonViewTransaction = new System.Windows.Forms.Button();
            this.buttonNewTransaction = new System.Windows.Forms.Button();
            this.buttonDrawChart = new System.Windows.Forms.Button();
            this.buttonMoveBills = new System.Windows.Forms.Button();
            this.labelClientView = new System.Windows.Forms.Label();
            this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
            this.toolTipJournalList = new System.Windows.Forms.ToolTip(this.components);
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).BeginInit();
            this.contextMenuStripJournalList.SuspendLayout();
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
            this.gridControlIncoming.ContextMenuStrip = this.contextMenuStripJournalList;
            resources.ApplyResources(this.gridControlIncoming, "gridControlIncoming");
            this.gridControlIncoming.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gridControlIncoming.HasGroupByRow = true;
            this.gridControlIncoming.HasInsertionRow = true;
            this.gridControlIncoming.HasSumRow = true;
            this.gridControlIncoming.HasTitleRow = true;
            this.gridControlIncoming.HideSelection = false;
            this.gridControlIncoming.Name = "gridControlIncoming";
            this.gridControlIncoming.ReadOnly = false;
            // 
            // 
            // 
            this.gridControlIncoming.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlIncoming.RowSelectorPane.Font")));
            this.gridControlIncoming.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlIncoming.RowSelectorPane.Width")));
            this.gridControlIncoming.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlIncoming.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.gridControlIncoming.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(gridControlIncoming_InitializingNewDataRow);
            this.gridControlIncoming.RowSelector_DoubleClick += new System.EventHandler(this.gridControlIncoming_RowSelector_DoubleClick);
            this.gridControlIncoming.FirstVisibleColumn_Changed += new System.EventHandler(gridControlIncoming_FirstVisibleColumnChanged);
            this.gridControlIncoming.InsertionRowSelector_DoubleClick += new System.EventHandler(this.gridControlIncoming_InsertionRowSelector_DoubleClick);
            this.gridControlIncoming.CurrentRow_Changed += new System.EventHandler(this.gridControlIncoming_CurrentRowChanged);
            this.gridControlIncoming.Leave += new System.EventHandler(this.gridControlIncoming_Leave);
            this.gridControlIncoming.ClientViewEdited += new System.EventHandler(gridControlIncoming_ClientViewEdited);
            this.gridControlIncoming.Enter += new System.EventHandler(this.gridControlIncoming_Enter);
            // 
            // contextMenuStripJournalList
            // 
            this.contextMenuStripJournalList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTransactionToolStripMenuItem,
            this.viewEditTransactionToolStripMenuItem,
            this.deleteTransactionToolStripMenuItem});
            this.contextMenuStripJournalList.Name = "contextMenuStripJournalList";
            resources.ApplyResources(this.contextMenuStripJournalList, "contextMenuStripJournalList");
            this.contextMenuStripJournalList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripJournalList_Opening);
            // 
            // newTransactionToolStripMenuItem
            // 
            this.newTransactionToolStripMenuItem.Name = "newTransactionToolStripMenuItem";
            resources.ApplyResources(this.newTransactionToolStripMenuItem, "newTransactionToolStripMenuItem");
            this.newTransactionToolStripMenuItem.Click += new System.EventHandler(this.buttonNewTransaction_Click);
            // 
            // viewEditTransactionToolStripMenuItem
            // 
            this.viewEditTransactionToolStripMenuItem.Name = "viewEditTransactionToolStripMenuItem";
            resources.ApplyResources(this.viewEditTransactionToolStripMenuItem, "viewEditTransactionToolStripMenuItem");
            this.viewEditTransactionToolStripMenuItem.Click += new System.EventHandler(this.buttonViewTransaction_Click);
            // 
            // deleteTransactionToolStripMenuItem
            // 
            this.deleteTransactionToolStripMenuItem.Name = "deleteTransactionToolStripMenuItem";
            resources.ApplyResources(this.deleteTransactionToolStripMenuItem, "deleteTransactionToolStripMenuItem");
            this.deleteTransactionToolStripMenuItem.Click += new System.EventHandler(this.OnDelete);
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
            this.gridControlOutgoing.ContextMenuStrip = this.contextMenuStripJournalList;
            resources.ApplyResources(this.gridControlOutgoing, "gridControlOutgoing");
            this.gridControlOutgoing.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gridControlOutgoing.HasGroupByRow = true;
            this.gridControlOutgoing.HasInsertionRow = true;
            this.gridControlOutgoing.HasSumRow = true;
            this.gridControlOutgoing.HasTitleRow = true;
            this.gridControlOutgoing.HideSelection = false;
            this.gridControlOutgoing.Name = "gridControlOutgoing";
            this.gridControlOutgoing.ReadOnly = false;
            // 
            // 
            // 
            this.gridControlOutgoing.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Font")));
            this.gridControlOutgoing.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Width")));
            this.gridControlOutgoing.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlOutgoing.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.gridControlOutgoing.GroupAdded += new Xceed.Grid.GroupAddedEventHandler(this.gridControlOutgoing_GroupAdded);
            this.gridControlOutgoing.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlOutgoing_InitializingNewDataRow);
            this.gridControlOutgoing.RowSelector_DoubleClick += new System.EventHandler(this.gridControlOutgoing_RowSelector_DoubleClick);
            this.gridControlOutgoing.FirstVisibleColumn_Changed += new System.EventHandler(gridControlOutgoing_FirstVisibleColumnChanged);
            this.gridControlOutgoing.InsertionRowSelector_DoubleClick += new System.EventHandler(this.gridControlOutgoing_InsertionRowSelector_DoubleClick);
            this.gridControlOutgoing.CurrentRow_Changed += new System.EventHandler(this.gridControlOutgoing_CurrentRowChanged);
            this.gridControlOutgoing.Leave += new System.EventHandler(this.gridControlOutgoing_Leave);
            this.gridControlOutgoing.ClientViewEdited += new System.EventHandler(gridControlOutgoing_ClientViewEdited);
            this.gridControlOutgoing.Enter += new System.EventHandler(this.gridControlOutgoing_Enter);
            // 
            // panelControls
            // 
            resources.ApplyResources(this.panelControls, "panelControls");
            this.panelControls.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelControls.Controls.Add(this.buttonViewInvoice);
            this.panelControls.Controls.Add(this.buttonViewTransaction);
            this.panelControls.Controls.Add(this.buttonNewTransaction);
            this.panelControls.Controls.Add(this.buttonDrawChart);
            this.panelControls.Controls.Add(this.buttonMoveBills);
            this.panelControls.Controls.Add(this.labelClientView);
            this.panelControls.Controls.Add(this.comboboxClientView);
            this.panelControls.Name = "panelControls";
            // 
            // buttonViewInvoice
            // 
            resources.ApplyResources(this.buttonViewInvoice, "buttonNewInvoice");
            this.buttonViewInvoice.Name = "buttonNewInvoice";
            this.buttonViewInvoice.UseVisualStyleBackColor = true;
            this.buttonViewInvoice.Click += new System.EventHandler(this.buttonViewInvoice_Click);
            // 
            // buttonViewTransaction
            // 
            resources.ApplyResources(this.buttonViewTransaction, "buttonViewTransaction");
            this.buttonViewTransaction.Name = "buttonViewTransaction";
            this.buttonViewTransaction.UseVisualStyleBackColor = true;
            this.buttonViewTransaction.Click += new System.EventHandler(this.buttonViewTransaction_Click);
            // 
            // buttonNewTransaction
            // 
            resources.ApplyResources(this.buttonNewTransaction, "buttonNewTransaction");
            this.buttonNewTransaction.Name = "buttonNewTransaction";
            this.buttonNewTransaction.UseVisualStyleBackColor = true;
            this.buttonNewTransaction.Click += new System.EventHandler(this.buttonNewTransaction_Click);
            // 
            // buttonDrawChart
            // 
            resources.ApplyResources(this.buttonDrawChart, "buttonDrawChart");
            this.buttonDrawChart.Image = global::Calmelix.Modules.Bill.Properties.Resources.bar_chart_16;
            this.buttonDrawChart.Name = "buttonDrawChart";
            this.buttonDrawChart.UseVisualStyleBackColor = true;
            this.buttonDrawChart.Click += new System.EventHandler(this.buttonDrawChart_Click);
            // 
            // buttonMoveBills
            // 
            resources.ApplyResources(this.buttonMoveBills, "buttonMoveBills");
            this.buttonMoveBills.Name = "buttonMoveBills";
            this.buttonMoveBills.Click += new System.EventHandler(this.buttonMoveBills_Click);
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
            // toolTipJournalList
            // 
            this.toolTipJournalList.IsBalloon = true;
            // 
            // CSJournalList
            // 
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelGrid);
            this.Name = "CSJournalList";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.CSJournalList_Load);
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIncoming)).EndInit();
            this.contextMenuStripJournalList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).EndInit();
            this.panelControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void gridControlIncoming_DataRowsChanged(object sender, EventArgs e)
        {
        }


        private void CSJournalList_Load(object sender, System.EventArgs e)
        {
        }

        private void gridControlOutgoing_GroupAdded(object sender, GroupAddedEventArgs e)
        {
        }

        #region CurrentRow handling actions

        /// <summary>
        /// Both recorded fields are overwritten from the same grid at once, so LastCurrentGridRow
        /// and LastCurrentRow always describe the same grid's row.
        /// </summary>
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
        /// Entering a grid records its row straight away, so a grid that is focused without any row
        /// change still becomes the last used grid.
        /// </summary>
        private void gridControlIncoming_Enter(object sender, EventArgs e)
        {
			SetLastCurrentRowsIncoming();
        }

        private void gridControlOutgoing_Enter(object sender, EventArgs e)
        {
			SetLastCurrentRowsOutgoing();
        }

        /// <summary>
        /// Records the row first, so subscribers that read LastCurrentRow or LastCurrentGridRow see
        /// the new row. Any exception, including one thrown by a subscriber, is dropped.
        /// </summary>
        private void gridControlOutgoing_CurrentRowChanged(object sender, EventArgs e)
        {
            try
            {
                SetLastCurrentRowsOutgoing();

                if (Outgoing_CurrentRowChanged != null)
                {
                    Outgoing_CurrentRowChanged(this, new RowSelector_DoubleClickEventArgs(LastCurrentRow, gridControlOutgoing));
                }
            }
            catch
            {
            }
        }

        private void gridControlIncoming_CurrentRowChanged(object sender, EventArgs e)
        {
            try
            {
                SetLastCurrentRowsIncoming();

                if (Incoming_CurrentRowChanged != null)
                {
                    Incoming_CurrentRowChanged(this, new RowSelector_DoubleClickEventArgs(LastCurrentRow, gridControlIncoming));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Records again when focus leaves for a button, capturing the row that was current at that
        /// moment.
        /// </summary>
        private void gridControlOutgoing_Leave(object sender, EventArgs e)
        {
            SetLastCurrentRowsOutgoing();
        }

        private void gridControlIncoming_Leave(object sender, EventArgs e)
        {
            SetLastCurrentRowsIncoming();
        }

        /// <summary>
        /// Needs parentTabBase. The current filter is stored as a temporary filter, its returned ID
        /// is converted to Int32 and assigned back to the filter, and the chart is drawn for that
        /// filter ID over GROSS_SUM. Errors are logged.
        /// </summary>
        private void buttonDrawChart_Click(object sender, EventArgs e)
        {
            try
            {
                Filter f = parentTabBase.GetCurrentFilter();
                f.FilterId = Convert.ToInt32(DataLayer.Instance.F_INSERT_TEMPORARY_FILTER(f.FilterType, f.ToString()));
                Calmelix.Modules.Query.ChartManager2.DisplaySystemChart("Filter Rolled+Changes", f.FilterId, null, "GROSS_SUM", null, null, null, null, null);

            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
        }

        #endregion

        /// <summary>
        /// Reapplies the client view on the outgoing grid after the incoming one is edited, except
        /// while either grid is initializing; any error is dropped.
        /// gridControlOutgoing_ClientViewEdited mirrors this the other way.
        /// </summary>
        private void gridControlIncoming_ClientViewEdited(object sender, EventArgs e)
        {
            try
            {
                if (!gridControlIncoming.Initializing && !gridControlOutgoing.Initializing)
                    gridControlOutgoing.ApplyClientView();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scrolls the outgoing grid to the same leading column, matched by field name, only when
        /// that column is visible there. Checks for columns and a non-null first column come first;
        /// any exception is dropped, leaving the outgoing grid unchanged.
        /// </summary>
        private void gridControlIncoming_FirstVisibleColumnChanged(object sender, EventArgs e)
        {
            try
            {
                if (!gridControlIncoming.Initializing && !gridControlOutgoing.Initializing )
                {
                    if (gridControlOutgoing.Columns != null
                        && gridControlOutgoing.Columns.Count != 0)
                    {
                        if (gridControlIncoming.FirstVisibleColumn != null
                            && gridControlIncoming.FirstVisibleColumn.FieldName != null
                            && gridControlOutgoing.Columns[gridControlIncoming.FirstVisibleColumn.FieldName].Visible)
                        {
                            gridControlOutgoing.FirstVisibleColumn = gridControlOutgoing.Columns[gridControlIncoming.FirstVisibleColumn.FieldName];
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirror of the incoming handler: the incoming grid follows the outgoing grid's first
        /// visible column under the same conditions.
        /// </summary>
        private void gridControlOutgoing_FirstVisibleColumnChanged(object sender, EventArgs e)
        {
            try
            {
                if (!gridControlIncoming.Initializing && !gridControlOutgoing.Initializing)
                {
                    if (gridControlIncoming.Columns != null
                        && gridControlIncoming.Columns.Count != 0)
                    {
                        if (gridControlOutgoing.FirstVisibleColumn != null
                            && gridControlOutgoing.FirstVisibleColumn.FieldName != null
                            && gridControlIncoming.Columns[gridControlOutgoing.FirstVisibleColumn.FieldName].Visible)
                        {
                            gridControlIncoming.FirstVisibleColumn = gridControlIncoming.Columns[gridControlOutgoing.FirstVisibleColumn.FieldName];
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void gridControlOutgoing_ClientViewEdited(object sender, EventArgs e)
        {
            try
            {
                if (!gridControlIncoming.Initializing && !gridControlOutgoing.Initializing)
                    gridControlIncoming.ApplyClientView();
            }
            catch (Exception)
            {
            }
        }

		private void contextMenuStripJournalList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
		    // The current BubbleHelp state is saved here and restored in the finally block, so
		    // disabling it for the row selection below does not last past this handler.
		    bool bBubbleHelpEnabled = BubbleHelp.Enabled;
			try
			{
				Point point = Control.MousePosition;
				Calmelix.Core.Controls.CSDataGrid dataGrid;
				// The grid is chosen by screen position: the incoming grid when the cursor is over
				// its client area, otherwise the outgoing grid.
				if(this.gridControlIncoming.RectangleToScreen(this.gridControlIncoming.ClientRectangle).Contains(point))
				{
					dataGrid = this.gridControlIncoming;
				}
				else
				{
					dataGrid = this.gridControlOutgoing;
				}
                // Focusing the grid makes OnDelete's Focused check and CurrentRow act on the grid
                // the menu was opened over.
                dataGrid.Focus();
                BubbleHelp.Enabled = false;
				dataGrid.SelectRowAtScreenPosition(point);
                	
				// When the click selected no row, the menu is not shown at all.
				if(dataGrid.CurrentRow == null)// no row is selected 
				{
					e.Cancel = true;
				}
			}
			catch(Exception exc)
			{
				Log.Instance.HandleException(exc);
			}
            finally
            {
                BubbleHelp.Enabled = bBubbleHelpEnabled;
            }
		}

        /// <summary>
        /// Uses CurrentRow, or LastCurrentRow when focus has left the grids. Rows without BILL_ID
        /// or TRANSACTION_ID only get a notice. Otherwise BillView2 is opened modally for that
        /// row's company and invoice, and afterwards the parent reloads the row.
        /// </summary>
        private void buttonViewInvoice_Click(object sender, EventArgs e)
        {

            try
            {

                DataRow dr = this.CurrentRow;

                if (dr == null)
                    dr = this.LastCurrentRow;

                if (dr == null || dr["BILL_ID"] == DBNull.Value)
                {
                    Log.Instance.NotifyUser("Click on the transaction you would like to open in Transaction View, then click this button.");
                }
                else if(dr["TRANSACTION_ID"] == DBNull.Value)
                {
                    Log.Instance.NotifyUser("This entry does not belong to an Invoice.\r\n\r\nClick \'View Transaction\' to display it in Single Transaction View.");
                }
                else
                {
                    BillView2 billView2;
                    try
                    {
                        Log.Instance.BeginJob("Opening View...");

                        // Ends any edit in progress in the grids before the dialog opens.
                        FinishEditing();

                        // ManifestForm creates the form by type name in the Bill module; the cast
                        // requires it to return a BillView2.
                        billView2 = (BillView2)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillView2", "Calmelix.Modules.Bill", false, true, null);
                        billView2.Text = this.Text;
                        billView2.financialView.panelButtonBottom.Visible = true;
                        billView2.RequeryOnSelectedIndexChanged = false;
                        billView2.SaveOnClosing = true;
                        billView2.RequeryOnLoad = true;

                        // With the filter tab removed and its combo hidden, the dialog's content
                        // depends on the CompanyID and InvoiceID assigned below.
                        billView2.RemoveTab("filter");
                        billView2.ComboBoxFilter_Visible = false;

						// Removes the New, Delete, PrintPreview, Print and Excel methods from the
						// dialog's "view" tab.
						billView2.RemoveMethod("view",TabBase.MethodType.New);
						billView2.RemoveMethod("view",TabBase.MethodType.New);
						billView2.RemoveMethod("view",TabBase.MethodType.Delete);

						billView2.RemoveMethod("view",TabBase.MethodType.PrintPreview);
						billView2.RemoveMethod("view",TabBase.MethodType.Print);
						billView2.RemoveMethod("view",TabBase.MethodType.Excel);

                        // Both values come straight from the chosen row's columns.
                        billView2.CompanyID = dr["COMPANY_ID"];
                        billView2.InvoiceID = dr["TRANSACTION_ID"];
                    }
                    finally
                    {
                        // EndJob runs even if setting up the dialog throws, so the job started
                        // above is always ended.
                        Log.Instance.EndJob();
                    }
                    if (billView2 != null)
                    {
						// Needs parentTabBase. The dialog is closed once ShowDialog returns, and
						// the parent then reloads its master row from dr.
						parentTabBase.ShowDialog(billView2, true);
                        billView2.Close();
                        this.Invalidate();
                        parentTabBase.LoadMasterRow(dr);
                        BubbleHelp.Show(this);
                    }
                }
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                // The cursor is reset to Arrow on every path, including after a notice or an
                // error.
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }
    }
}
