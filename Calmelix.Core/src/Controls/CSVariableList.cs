/*
 * A Windows Forms user control that shows a single grid titled "Positive", with a combo box above
 * it listing the client views of the Variable type. The constructor fills the combo box. Picking
 * an entry runs Initialize, which applies the chosen client view to the grid and binds its lookup
 * columns from shared data, then refreshes the control. Most data, printing, export and editing
 * members simply forward to the grid. Grid row events are raised again to subscribers with a copy
 * of the current data row, and the row-navigation members of the list interface throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Runtime;
using Xceed.Grid;

namespace Calmelix.Core.Controls
{

	public class CSVariableList : System.Windows.Forms.UserControl, CSIListControl
	{
		private IContainer components = null;
		private System.Windows.Forms.Panel panelGrid;
		private System.Windows.Forms.Panel panelControls;
		private CSGridComboBox comboboxClientView;
		private System.Windows.Forms.Label labelClientView;
		private CSDataGrid gridControlOutgoing;

		private ArrayList selectedIncomingBillIds = new ArrayList();
		/// <summary>
		/// Reused buffer: SelectedOutgoingBillIds clears and refills this same list on every read.
		/// </summary>
		private ArrayList selectedOutgoingBillIds = new ArrayList();

		/// <summary>
		/// Starts as NotSet so that the constructor's first assignment to ListClientViews counts as
		/// a change and fills the combo box.
		/// </summary>
		private ClientViewType clientViewType = ClientViewType.NotSet;
		public TabBase parentTabBase = null;

		public event EventHandler MoveBills;
		public event RowSelector_DoubleClickEventHandler Outgoing_RowSelector_DoubleClick;
		public event RowSelector_DoubleClickEventHandler Incoming_RowSelector_DoubleClick;
		public event RowSelector_DoubleClickEventHandler Outgoing_CurrentRowChanged;
		public event RowSelector_DoubleClickEventHandler Incoming_CurrentRowChanged;
	

		public enum Modes
		{
			NotSet = -1,
			Financial = 0,
			Variable = 1,
			AccountReport = 2
		}

		/// <summary>
		/// Reads return the control's visibility; assignments have no effect.
		/// </summary>
		public bool VisibleAndRemove
		{
			set {}
			get
			{
				return this.Visible;
			}
		}

		/// <summary>
		/// Data binding passes straight through to the grid, so the grid holds the only copy of the
		/// table.
		/// </summary>
		public DataTable DataTable
		{
			get
			{
				return this.gridControlOutgoing.DataTable;
			}
			set
			{
				this.gridControlOutgoing.DataTable = value;
			}
		}


		public DataSet DataSet
		{
			get
			{
				return this.gridControlOutgoing.DataSet;
			}
			set
			{
				this.gridControlOutgoing.DataSet = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this.gridControlOutgoing.ReadOnly;
			}
			set
			{
				this.gridControlOutgoing.ReadOnly = value;
			}
		}

		/// <summary>
		/// Always reports false, and assignments are ignored.
		/// </summary>
		public bool HasMoveButton
		{
			set
			{
			}
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns a row copy only while the grid has focus and a current cell; if focus is
		/// elsewhere, such as on the combo box, callers get null.
		/// </summary>
		public System.Data.DataRow CurrentRow
		{
			get
			{
				if ((this.gridControlOutgoing.ContainsFocus)&&
					(this.gridControlOutgoing.CurrentCell!=null))
				{
					return this.gridControlOutgoing.CurrentDataRowCopy();
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Reads the BILL_ID cell of each selected grid row, so an empty selection gives an empty
		/// list. Every read returns the same list instance, overwriting what earlier callers
		/// received.
		/// </summary>
		public ArrayList SelectedOutgoingBillIds
		{
			get
			{
				this.selectedOutgoingBillIds.Clear();
				foreach (Xceed.Grid.DataRow row in this.gridControlOutgoing.SelectedRows)
				{
					this.selectedOutgoingBillIds.Add(row.Cells["BILL_ID"].Value);
				}
				return this.selectedOutgoingBillIds;
			}
		}


		/// <summary>
		/// With nothing selected, SelectedItem is null, ToString throws, and the catch turns that
		/// into a null result.
		/// </summary>
		public string SelectedClinetView
		{
			get
			{
				try
				{
					return this.comboboxClientView.SelectedItem.ToString();
				}
				catch
				{
				}
				return null;
			}
			set
			{
				try
				{
					comboboxClientView.SelectedItem = value;

					// A non-null value that leaves nothing selected falls back to the first entry,
					// which in turn triggers Initialize through SelectedIndexChanged.
					if (value!=null && this.comboboxClientView.SelectedIndex == -1)
					{
						comboboxClientView.SelectedIndex = 0;
					}
				}
				catch (Exception e)
				{
					if (MainForm.Instance != null)
						Log.Instance.HandleException(e);
				}
			}
		}

		/// <summary>
		/// Rebuilds the combo box only when the type actually changes, listing the translated names
		/// of the matching client views. It then clears the selection, so the grid stays
		/// unconfigured until an entry is picked.
		/// </summary>
		private ClientViewType ListClientViews
		{
			set
			{
				if (this.clientViewType != value)
				{
					this.clientViewType = value;

					this.comboboxClientView.Items.Clear();
					if (ClientViews.Instance != null)
					{
						for (int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
						{
							if (ClientViews.Instance.ClientViewCollection[i].ClientViewType == this.clientViewType)
								this.comboboxClientView.Items.Add(ClientViews.Instance.ClientViewCollection[i].TranslatedName);
						}
					}
					this.comboboxClientView.SelectedIndex = -1;
				}
			}
			get
			{
				return this.clientViewType;
			}
		}

		/// <summary>
		/// Errors are logged only when MainForm.Instance exists; otherwise they are swallowed.
		/// </summary>
		public CSVariableList()
		{
			try
			{
				InitializeComponent();
				this.gridControlOutgoing.TitleRow.Text = "Positive";
				this.gridControlOutgoing.TitleRow.BackColor = Settings.Instance.OutgoingColor;
				this.gridControlOutgoing.TitleRow.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
				this.gridControlOutgoing.DataRowStlye1.BackColor = Settings.Instance.OutgoingColor;
				this.gridControlOutgoing.DataRowStlye2.BackColor = SystemColors.Window;
				ListClientViews = ClientViewType.Variable;
			}
			catch(Exception e)
			{
				if (MainForm.Instance != null)
					Log.Instance.HandleException(e);
			}
		}


		/// <summary>
		/// Forwards to the grid's batch initialization; call it together with EndInit.
		/// </summary>
		public void BeginInit()
		{
			this.gridControlOutgoing.BeginInit();
		}

		public void EndInit()
		{
			this.gridControlOutgoing.EndInit();
		}

		public void Export2Excel(string filterName)
		{
			string dt;
			string script;
			// The file name is the translated "Variable" text, the filter name, the translated
			// "Positive" text and a yyyyMMdd_HHmmss timestamp, all joined by underscores, and it
			// is passed to the grid's CSV export.
			dt = DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");
			script = Log.Instance.GetClientMessage("Variable") + "_" + filterName;
			this.gridControlOutgoing.ExportCSV(script + "_" + Log.Instance.GetClientMessage("Positive") + "_" + dt);
		}
    
		private void DisableEventing()
		{
		}

		private void EnableEventing()
		{
		}

		/// <summary>
		/// Needs an entry selected in the combo box, because the client view is looked up by that
		/// name together with the "NATURAL" key. Each binding maps an ID column to its display-name
		/// column from DataPool.
		/// </summary>
		private void Initialize()
		{ 
			DisableEventing();
					
			// Outgoing Grid
			this.gridControlOutgoing.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "NATURAL"];
			this.gridControlOutgoing.BindComboDatasource("NATURAL_BILL_TYPE_ID",DataPool.Instance.VariableTypes,"NATURAL_BILL_TYPE_NAME","NATURAL_BILL_TYPE_ID",string.Empty,false);
			this.gridControlOutgoing.BindComboDatasource("EMPLOYEE_STAMP",DataPool.Instance.Employees,"EMPLOYEE_NAME","EMPLOYEE_ID",string.Empty,false);
			this.gridControlOutgoing.BindComboDatasource("PROJECT_ID",DataPool.Instance.GetProjects("ALL_PROJECTS"),"PROJECT_NAME","PROJECT_ID",string.Empty,false);
			this.gridControlOutgoing.BindComboDatasource("BILL_STATUS",DataPool.Instance.BillStatii,"BILL_STATUS_NAME","BILL_STATUS",string.Empty,false);

			EnableEventing();
		}

		public void FinishEditing()
		{
			this.gridControlOutgoing.FinishEditing();
		}


		/// <summary>
		/// Deletes only while the grid itself has focus, so deletes aimed at other controls are
		/// ignored here.
		/// </summary>
		public void OnDelete(object sender, EventArgs e)
		{
			if (this.gridControlOutgoing.Focused)
				this.gridControlOutgoing.OnDelete();
		}


		/// <summary>
		/// Disposes the designer's component container before the base class cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Wraps the rebinding and repaint in a logged job, then shows bubble help for the new
		/// state.
		/// </summary>
		private void comboboxClientView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Log.Instance.BeginJob("Core-00117321");
			Initialize();
			this.Refresh();
			Log.Instance.EndJob();

			BubbleHelp.Show(this);
		}

		/// <summary>
		/// The name is normalized first; only the combo box is handled here, and every other point
		/// is resolved by the grid.
		/// </summary>
		public void GetScreenCoordinateOf(string pointName)
		{
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
			switch (pointName)
			{
				case "comboboxClientView" : BubbleHelp.AddPoint(MainForm.CenterOf(this.comboboxClientView)); break;
				default : this.gridControlOutgoing.GetScreenCoordinateOf(pointName); break;
			}
		}

		private void gridControlIncoming_InitializingNewDataRow(object sender, InitializingNewDataRowEventArgs e)
		{
			InitializeNewDataRow(e.DataRow);
		}

		private void gridControlOutgoing_InitializingNewDataRow(object sender, InitializingNewDataRowEventArgs e)
		{
			InitializeNewDataRow(e.DataRow);
		}

		/// <summary>
		/// New rows start with a zero net sum and read-write rights.
		/// </summary>
		private void InitializeNewDataRow(Xceed.Grid.DataRow dataRow)
		{
			dataRow.Cells["NET_SUM"].Value = 0;
			dataRow.Cells["RIGHT4BILL"].Value = "BILL_READ_WRITE";
		}

		public void SetCurrencyDigits()
		{
			this.gridControlOutgoing.SetCurrencyDigits();
		}

		public void Print()
		{
			this.gridControlOutgoing.Print();
		}
		public void PrintPreview()
		{
			this.gridControlOutgoing.PrintPreview();
		}

		/// <summary>
		/// Passes subscribers a copy of the current data row along with the grid it came from.
		/// </summary>
		private void gridControlOutgoing_RowSelector_DoubleClick(object sender, EventArgs e)
		{
			if (this.Outgoing_RowSelector_DoubleClick != null)
				this.Outgoing_RowSelector_DoubleClick(this,new RowSelector_DoubleClickEventArgs(gridControlOutgoing.CurrentDataRowCopy(),gridControlOutgoing));
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSVariableList));
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControlOutgoing = new CSDataGrid();
			this.panelControls = new System.Windows.Forms.Panel();
			this.labelClientView = new System.Windows.Forms.Label();
			this.comboboxClientView = new CSGridComboBox();
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).BeginInit();
			this.panelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGrid
			// 
			resources.ApplyResources(this.panelGrid, "panelGrid");
			this.panelGrid.Controls.Add(this.gridControlOutgoing);
			this.panelGrid.Name = "panelGrid";
			// 
			// gridControlOutgoing
			// 
			this.gridControlOutgoing.AlwaysInvisible = false;
			resources.ApplyResources(this.gridControlOutgoing, "gridControlOutgoing");
			this.gridControlOutgoing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControlOutgoing.ClientInfo = null;
			this.gridControlOutgoing.ClientView = null;
			this.gridControlOutgoing.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.gridControlOutgoing.HasGroupByRow = true;
			this.gridControlOutgoing.HasInsertionRow = true;
			this.gridControlOutgoing.HasSumRow = true;
			this.gridControlOutgoing.HasTitleRow = true;
			this.gridControlOutgoing.HideSelection = false;
			this.gridControlOutgoing.Name = "gridControlOutgoing";
			this.gridControlOutgoing.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlOutgoing.RowSelectorPane.Font")));
			this.gridControlOutgoing.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControlOutgoing.CurrentRow_Changed += new System.EventHandler(this.gridControlOutgoing_CurrentRowChanged);
			this.gridControlOutgoing.RowSelector_DoubleClick += new System.EventHandler(this.gridControlOutgoing_RowSelector_DoubleClick);
			this.gridControlOutgoing.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlOutgoing_InitializingNewDataRow);
			this.gridControlOutgoing.GroupAdded += new Xceed.Grid.GroupAddedEventHandler(this.gridControlOutgoing_GroupAdded);
			// 
			// panelControls
			// 
			resources.ApplyResources(this.panelControls, "panelControls");
			this.panelControls.Controls.Add(this.labelClientView);
			this.panelControls.Controls.Add(this.comboboxClientView);
			this.panelControls.Name = "panelControls";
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
			// CSVariableList
			// 
			this.Controls.Add(this.panelControls);
			this.Controls.Add(this.panelGrid);
			resources.ApplyResources(this, "$this");
			this.Name = "CSVariableList";
			this.Load += new System.EventHandler(this.CSBillsList_Load);
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlOutgoing)).EndInit();
			this.panelControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void CSBillsList_Load(object sender, System.EventArgs e)
		{}

		private void gridControlOutgoing_GroupAdded(object sender, Xceed.Grid.GroupAddedEventArgs e)
		{
		}

		/// <summary>
		/// Any exception from copying the row or from a subscriber is swallowed, so row navigation
		/// is never interrupted.
		/// </summary>
		private void gridControlOutgoing_CurrentRowChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.Outgoing_CurrentRowChanged != null)
					this.Outgoing_CurrentRowChanged(this, new RowSelector_DoubleClickEventArgs(gridControlOutgoing.CurrentDataRowCopy(), gridControlOutgoing));
			}
			catch
			{}
		}



		#region CSIListControl Members

		/// <summary>
		/// This control does not support the interface's navigation members, so callers must not
		/// use them on it.
		/// </summary>
		public void MoveToIDobj(object IDobj)
		{
			throw new NotSupportedException();
		}

		public Row CurrentGridRow
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public Row LastCurrentGridRow
		{
			get 
			{ 
				throw new NotSupportedException();
			}
		}

		public System.Data.DataRow LastCurrentRow
		{
			get 
			{ 
				throw new NotSupportedException();
			}
		}

		#endregion

    }
}
