/*
 * A Windows Forms control that shows translocation rows in a CSDataGrid, with a combo box below
 * the grid for picking a client view. The constructor styles the grid and fills the combo with
 * client views of type Translocation. Selecting the first entry fires the combo's change handler,
 * which loads the matching client view into the grid. Data, read-only state, printing, export and
 * init calls go straight to the grid. The grid's double-click and current-row events are raised
 * again with this control as sender, and the listed CSIListControl members throw
 * NotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill.Controls
{
	public class TranslocationList : System.Windows.Forms.UserControl, CSIListControl
	{
		public TabBase parentTabBase;
		private		Calmelix.Core.Controls.CSDataGrid gridControlTranslocationItems;
		public		event RowSelector_DoubleClickEventHandler RowSelector_DoubleClick;
		public		event RowSelector_DoubleClickEventHandler CurrentRowChanged;
		private		System.Windows.Forms.Panel panelGrid;
		private		System.Windows.Forms.Panel panelControls;
		private		System.Windows.Forms.Label labelClientView;
		private		Calmelix.Core.Controls.CSGridComboBox comboboxClientView;
		private		System.ComponentModel.Container components = null;
		/// <summary>
		/// Starts at NotSet so that the constructor's assignment of Translocation counts as a
		/// change and fills the combo box.
		/// </summary>
		private		ClientViewType	clientViewType = ClientViewType.NotSet;
		
		public TranslocationList()
		{
			// This call is required by the Windows.Forms Designer.
			try
			{
				InitializeComponent();

				// set title and colors
				gridControlTranslocationItems.TitleRow.Text		= "Translocations";
				gridControlTranslocationItems.TitleRow.BackColor	= Calmelix.Core.Settings.Instance.OutgoingColor;
				gridControlTranslocationItems.TitleRow.ForeColor	= System.Drawing.SystemColors.ActiveCaptionText;
				gridControlTranslocationItems.DataRowStlye1.BackColor	= Calmelix.Core.Settings.Instance.OutgoingColor;
				gridControlTranslocationItems.DataRowStlye2.BackColor	= System.Drawing.SystemColors.Window;

				// Fills the combo and selects index 0 when any view matches, which raises
				// SelectedIndexChanged and sets the grid's ClientView.
				ListClientViews		= ClientViewType.Translocation;
			}
			catch (Exception ex)
			{
				// Failures are logged only when the main form instance exists; otherwise they are
				// dropped and setup stops at the failing step.
				if (Calmelix.Core.MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's component container only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		public DataTable DataTable
		{
			get
			{
				return this.gridControlTranslocationItems.DataTable;
			}
			set
			{
				this.gridControlTranslocationItems.DataTable		= value;
			}
		}

		public DataSet DataSet
		{
			get
			{
				return this.gridControlTranslocationItems.DataSet;
			}
			set
			{
				this.gridControlTranslocationItems.DataSet = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return this.gridControlTranslocationItems.ReadOnly;
			}
			set
			{
				this.gridControlTranslocationItems.ReadOnly = value;
			}
		}

		public DataRow CurrentRow
		{
			get
			{
				if (gridControlTranslocationItems.CurrentCell != null)
				{
					// Returns whatever CurrentDataRowCopy gives; with no current cell the result
					// is null.
					return gridControlTranslocationItems.CurrentDataRowCopy();
					
				}
				else
					return null;
			}
		}

		public string SelectedClinetView
		{
			get
			{
				try
				{
					string	str;
					// With no selection SelectedItem is null, so ToString throws and the catch
					// returns null.
					str		= comboboxClientView.SelectedItem.ToString();
					return str;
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
					// A null value leaves the selection as it was.
					if (value != null)
					{
						comboboxClientView.SelectedItem = value;
					}
					// However the value was applied, an empty selection falls back to the first
					// item whenever the combo has items.
					if ((comboboxClientView.SelectedIndex == -1) && (comboboxClientView.Items.Count > 0))
					{
						comboboxClientView.SelectedIndex = 0;
					}
				}
				catch (Exception ex)
				{
					if (!DesignMode)
						Log.Instance.HandleException(ex);
				}
			}
		}

		private ClientViewType	ListClientViews
		{
			get
			{
				return clientViewType;
			}
			set
			{
				// The list is rebuilt only when the type changes, so assigning the same type twice
				// keeps the user's current selection.
				if (clientViewType != value)
				{
					// we need to change the list
					clientViewType	= value;
					comboboxClientView.Items.Clear();
					// Without a ClientViews instance the combo stays empty and the selection is
					// set to -1 below. Otherwise each collection entry of the matching type adds
					// its TranslatedName. For example, three entries of which two are
					// Translocation give a two-item list with the first selected.
					if (ClientViews.Instance != null)
						for (int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
						{
							if (ClientViews.Instance.ClientViewCollection[i].ClientViewType == clientViewType)
							{
								// fill with the correct items
								comboboxClientView.Items.Add(ClientViews.Instance.ClientViewCollection[i].TranslatedName);
							}
						}
					if (comboboxClientView.Items.Count > 0)
					{
						comboboxClientView.SelectedIndex = 0;
					}
					else
					{
						comboboxClientView.SelectedIndex = -1;
					}
				}
			}
		}
		#region common
		public void BeginInit()
		{
			gridControlTranslocationItems.BeginInit();
		}

		public void EndInit()
		{
			gridControlTranslocationItems.EndInit();
		}

		public void Export2Excel(string filterName)
		{
			string	dateString;
			string	fileName;
			// The stamp has the form yyyyMMdd_HHmmss. Date and time come from two separate reads
			// of the clock.
			dateString	= System.DateTime.Now.ToString("yyyyMMdd") + "_" + System.DateTime.Now.ToString("HHmmss");
			fileName	= Log.Instance.GetClientMessage("Translocation") + "_" + filterName;
			// The grid writes CSV under the name message_filterName_stamp. For a filterName of
			// Open the result is message_Open_yyyyMMdd_HHmmss.
			gridControlTranslocationItems.ExportCSV(fileName + "_" + dateString);
		}
        private void gridControlTranslocationItems_OnInitialize(object sender, EventArgs e)
        {
            // Each call maps an ID column to a lookup table, giving the display column and then
            // the value column. Both project columns use the same ALL_PROJECTS list.
            gridControlTranslocationItems.BindComboDatasource("L_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
            gridControlTranslocationItems.BindComboDatasource("R_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
            gridControlTranslocationItems.BindComboDatasource("COMPANY_ID", DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", string.Empty, false);
            gridControlTranslocationItems.BindComboDatasource("ITEM_ID", DataPool.Instance.Items, "ITEM_NAME", "ITEM_ID", string.Empty, false);
            gridControlTranslocationItems.BindComboDatasource("BILL_ITEM_STATUS", DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, false);
            gridControlTranslocationItems.BindComboDatasource("EMPLOYEE_STAMP", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", string.Empty, false);
		}

		public void FinishEditing()
		{
			gridControlTranslocationItems.FinishEditing();
		}

		public void OnDelete(object sender, EventArgs e)
		{
			// A delete request acts only while the grid has focus; with focus on the combo box it
			// does nothing.
			if (gridControlTranslocationItems.Focused)
				gridControlTranslocationItems.OnDelete();
		}

		#endregion
		private void comboboxClientView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The client view is looked up by the selected display text together with the
			// TRANSLOCATION key, wrapped in a log job.
			Log.Instance.BeginJob("Core-00117321");
			gridControlTranslocationItems.ClientView = ClientViews.Instance.ClientViewCollection[comboboxClientView.SelectedItem.ToString(), "TRANSLOCATION"];
			Refresh();
			Log.Instance.EndJob();

			//Bubble help
			BubbleHelp.Show(this);
		}
		/// <summary>
		/// returns the screen coordinate of a control identified by pointName.
		/// </summary>
		/// <param name="pointName">A string identifying a Control.</param>
		public void GetScreenCoordinateOf(string pointName)
		{
			// The name is first normalised by BubbleHelp. The combo box is resolved here, and any
			// other name is passed on to the grid.
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);

			switch (pointName)
			{
				case "comboboxClientView":
					//add clientView comboBox
					BubbleHelp.AddPoint(MainForm.CenterOf(comboboxClientView));
					break;
				default:
					gridControlTranslocationItems.GetScreenCoordinateOf(pointName);
					break;
			}
		}

	private void gridControlTranslocationItems_ColumnWidthChanged(object sender, Calmelix.Core.Controls.CSDataGrid.ColumnWidthChangedEventArgs e)
	{
		// Writes the new width back to the grid under the column's field name.
		this.gridControlTranslocationItems.SetColumnWidth(e.Column.FieldName, e.Column.Width);
	}

	private void gridControlTranslocationItems_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
	{

	}
	public void SetCurrencyDigits()
	{
		this.gridControlTranslocationItems.SetCurrencyDigits();	
	}
	public void Print()
	{
		this.gridControlTranslocationItems.Print();
	}
	public void PrintPreview()
	{
		this.gridControlTranslocationItems.PrintPreview();
	}
	private void gridControlTranslocationItems_RowSelector_DoubleClick(object sender, System.EventArgs e)
	{
		// The event is raised again with this control as sender, carrying the current row copy and
		// the grid.
		if (RowSelector_DoubleClick != null)
			RowSelector_DoubleClick(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(gridControlTranslocationItems.CurrentDataRowCopy(), gridControlTranslocationItems));
	}

	private void gridControlTranslocationItems_CurrentRowChanged(object sender, System.EventArgs e)
	{
		try
		{
			// Uses the same argument type as the double-click. Any exception from the row copy or
			// from subscribers is caught and ignored.
			if (CurrentRowChanged != null)
				CurrentRowChanged(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(gridControlTranslocationItems.CurrentDataRowCopy(), gridControlTranslocationItems));
		}
		catch
		{}
	}

		#region CSIListControl Members

		/// <summary>
		/// These CSIListControl members throw NotSupportedException, so callers must not rely on
		/// them for this control.
		/// </summary>
		public void MoveToIDobj(object IDobj)
		{
			throw new NotSupportedException();
		}

		public Xceed.Grid.Row CurrentGridRow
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

		public Xceed.Grid.Row LastCurrentGridRow
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public DataRow LastCurrentRow
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControlTranslocationItems = new Calmelix.Core.Controls.CSDataGrid();
			this.panelControls = new System.Windows.Forms.Panel();
			this.labelClientView = new System.Windows.Forms.Label();
			this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTranslocationItems)).BeginInit();
			this.panelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGrid
			// 
			this.panelGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelGrid.Controls.Add(this.gridControlTranslocationItems);
			this.panelGrid.Location = new System.Drawing.Point(0, 0);
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.Size = new System.Drawing.Size(640, 452);
			this.panelGrid.TabIndex = 0;
			// 
			// gridControlTranslocationItems
			// 
			this.gridControlTranslocationItems.AlwaysInvisible = false;
			this.gridControlTranslocationItems.ClientInfo = null;
			this.gridControlTranslocationItems.ClientView = null;
			this.gridControlTranslocationItems.DataSet = null;
			this.gridControlTranslocationItems.DataView = null;
			this.gridControlTranslocationItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlTranslocationItems.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlTranslocationItems.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlTranslocationItems.HasGroupByRow = true;
			this.gridControlTranslocationItems.HasInsertionRow = true;
			this.gridControlTranslocationItems.HasSumRow = true;
			this.gridControlTranslocationItems.HasTitleRow = true;
			this.gridControlTranslocationItems.Location = new System.Drawing.Point(0, 0);
			this.gridControlTranslocationItems.Name = "gridControlTranslocationItems";
			// 
			// gridControlTranslocationItems.RowSelectorPane
			// 
			this.gridControlTranslocationItems.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlTranslocationItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControlTranslocationItems.Size = new System.Drawing.Size(640, 452);
			this.gridControlTranslocationItems.TabIndex = 0;
			this.gridControlTranslocationItems.Visible = false;
			this.gridControlTranslocationItems.OnInitialize += new System.EventHandler(this.gridControlTranslocationItems_OnInitialize);
			this.gridControlTranslocationItems.RowSelector_DoubleClick += new System.EventHandler(this.gridControlTranslocationItems_RowSelector_DoubleClick);
			this.gridControlTranslocationItems.CurrentRowChanged += new System.EventHandler(this.gridControlTranslocationItems_CurrentRowChanged);
			// 
			// panelControls
			// 
			this.panelControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelControls.Controls.Add(this.labelClientView);
			this.panelControls.Controls.Add(this.comboboxClientView);
			this.panelControls.Location = new System.Drawing.Point(0, 452);
			this.panelControls.Name = "panelControls";
			this.panelControls.Size = new System.Drawing.Size(640, 28);
			this.panelControls.TabIndex = 1;
			// 
			// labelClientView
			// 
			this.labelClientView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelClientView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelClientView.Location = new System.Drawing.Point(384, 8);
			this.labelClientView.Name = "labelClientView";
			this.labelClientView.Size = new System.Drawing.Size(84, 16);
			this.labelClientView.TabIndex = 3;
			this.labelClientView.Text = "Nézet";
			this.labelClientView.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboboxClientView
			// 
			this.comboboxClientView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.comboboxClientView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxClientView.ItemHeight = 13;
			this.comboboxClientView.Location = new System.Drawing.Point(472, 6);
			this.comboboxClientView.Name = "comboboxClientView";
			this.comboboxClientView.Size = new System.Drawing.Size(168, 19);
			this.comboboxClientView.TabIndex = 2;
			this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
			// 
			// TranslocationList
			// 
			this.Controls.Add(this.panelControls);
			this.Controls.Add(this.panelGrid);
			this.Name = "TranslocationList";
			this.Size = new System.Drawing.Size(640, 480);
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlTranslocationItems)).EndInit();
			this.panelControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
