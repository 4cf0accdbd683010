/*
 * Shows a single-tab grid where the user picks which objects appear on the dashboard, with
 * subclasses for bank accounts and saved filters. The base constructor builds the grid, drops the
 * list and view tabs, and registers LoadDataSet and SaveDataSet as the filter tab's requery and
 * save methods. Each subclass then replaces io with its own IO object and assigns ClientView. That
 * setter adds a schema table to io.dataset, hands it to the grid and calls the virtual BindGrid,
 * so subclasses can attach combo sources. ClientInfo reads and writes through io cast to
 * DashboardSelectorIO, so that cast must hold for whatever io is at the time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Xceed.Grid;
using Xceed.SmartUI.Controls.ButtonBar;

namespace Calmelix.Modules.Bill.Forms
{
	#region class DashboardSelector
	public class DashboardSelector : Calmelix.Core.TabBase
	{
		#region public constructor
		public DashboardSelector()
		{
			try
			{
				InitializeComponent();
				io = new DashboardSelectorIO();
				io.dataset = io.dataset;

				// remove unneeded tabs
				this.RemoveTab("list");
				this.RemoveTab("view");
				
				// hide title row
				this.gridControl.TitleRow.Visible = false;
				// InitializeComponent sets ComboBoxFilter_Visible to true; this line runs after
				// it, so the filter combo ends up hidden.
				this.ComboBoxFilter_Visible = false;

			
				// set the colors
                gridControl.TitleRow.BackColor = Color.Lavender;
				gridControl.DataRowStlye1.BackColor = Color.Lavender;
				gridControl.DataRowStlye2.BackColor = SystemColors.Window;

				// With list and view removed, filter is the only remaining tab, so requery and
				// save on it go to LoadDataSet and SaveDataSet.
				base.AddMethod((int)tabs["filter"], new EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);
				base.AddMethod((int)tabs["filter"], new EventHandler(this.SaveDataSet), TabBase.MethodType.Save);
			}
			catch (Exception ex)
			{
				// Exceptions from construction are always swallowed; they are logged only when
				// MainForm.Instance is set.
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}
		#endregion

		#region control
		protected Calmelix.Core.Controls.CSDataGrid gridControl;
		#endregion

		#region IDE Generated code
		private System.ComponentModel.IContainer components;
		private Xceed.Grid.DataRow dataRowTemplate1;

		#endregion

		#region public override void GetScreenCoordinateOf(string pointName)
		/// <summary>
		/// Resolves the point on the tab itself and then on the grid.
		/// </summary>
		public override void GetScreenCoordinateOf(string pointName)
		{
			base.GetScreenCoordinateOf(pointName);
			gridControl.GetScreenCoordinateOf(pointName);
		}
		#endregion

		#region protected ClientView ClientView { set }
		protected ClientView ClientView 
		{
			set 
			{
				// Every assignment adds another table, but the grid always binds Tables[0], so
				// only the first view assigned to this instance's dataset reaches the grid.
				io.dataset.Tables.Add(value.GenerateDataTableSchema(value.TranslatedItem));
				gridControl.DataTable = io.dataset.Tables[0];
				gridControl.ClientView = value;
				BindGrid();
			}
		}
		#endregion

		#region protected Calmelix.Core.ClientInfo ClientInfo {get; set}
		protected Calmelix.Core.ClientInfo ClientInfo
		{
			get { return ((DashboardSelectorIO)io).clientInfo; }
			set { ((DashboardSelectorIO)io).clientInfo = value; }
		}
		#endregion

		#region protected virtual void BindGrid()
		/// <summary>
		/// Empty hook run at the end of the ClientView setter, after the grid already has its
		/// DataTable and ClientView, so overrides can bind combo columns on it.
		/// </summary>
		protected virtual void BindGrid()
		{
		}
		#endregion

		#region protected override bool OnTabBaseClosing()
		/// <summary>
		/// Saves only when saveOnClosing is set, and never blocks the close because it always
		/// returns true.
		/// </summary>
		protected override bool OnTabBaseClosing()
		{
			if (saveOnClosing) 
			{
				SaveDataSet(this, new EventArgs());
			}
			return true;
		}
		#endregion

		#region public override void LoadDataSet(object sender, EventArgs e)
		public override void LoadDataSet(object sender, EventArgs e)
		{
			// After the base reload, all groups are expanded so the grouped rows stay visible.
			base.LoadDataSet(sender, e);
			//Expand All
			gridControl.ExpandAllGroups( gridControl.Groups );
		}
		#endregion

		#region protected override void BeginInit()
		/// <summary>
		/// BeginInit, EndInit and FinishEditing all act on the single grid, which is the only data
		/// control on this tab.
		/// </summary>
		protected override void BeginInit()
		{
			gridControl.BeginInit();
		}
		#endregion

		#region protected override void EndInit()
		protected override void EndInit()
		{
			gridControl.EndInit();
		}
		#endregion

		#region protected override void FinishEditing()
		protected override void FinishEditing()
		{
			gridControl.FinishEditing();
		}
		#endregion

		#region protected override void Dispose(bool disposing)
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
		#endregion

		#region Designer Initialized Components
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.gridControl = new Calmelix.Core.Controls.CSDataGrid();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Size = new System.Drawing.Size(778, 508);
            this.list.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Size = new System.Drawing.Size(778, 508);
            this.view.UseVisualStyleBackColor = true;
            this.buttonRestore.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
            this.filter.Controls.Add(this.gridControl);
            this.filter.Text = "Select and Order Objects on Dashboard";
            this.filter.UseVisualStyleBackColor = true;
            // 
            // gridControl
            // 
            this.gridControl.AlwaysInvisible = false;
            this.gridControl.ClientInfo = null;
            this.gridControl.ClientView = null;
            this.gridControl.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControl.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControl.HasGroupByRow = true;
            this.gridControl.HasInsertionRow = false;
            this.gridControl.HasSumRow = true;
            this.gridControl.HasTitleRow = false;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.Name = "gridControl";
            this.gridControl.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControl.RowSelectorPane.Width = 32;
            this.gridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControl.Size = new System.Drawing.Size(736, 492);
            this.gridControl.TabIndex = 0;
            this.gridControl.Visible = false;
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.dataRowTemplate1.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // DashboardSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DashboardSelector";
            this.Text = "Customize Dashboard";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion

	#region class BankAccountDashboardSelector
	public class BankAccountDashboardSelector : DashboardSelector
	{
		#region Designer Initialized Components
		private System.ComponentModel.IContainer components;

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region public constructor
		public BankAccountDashboardSelector()
		{
			InitializeComponent();
			io = new BankAccountDashboardSelectorIO();
			// io is replaced before ClientView is set, so the schema table goes into the new IO's
			// dataset and the ClientInfo cast applies to that object, not to the one the base
			// constructor created.
			ClientView = ClientViews.Instance.ClientViewCollection["BANK_ACCOUNTS_ONDASHBOARD", "CORE"];
			ClientInfo = ClientInfos.Instance.ClientInfoCollection["V_BANK_ACCOUNTS_EXTENDEDPROPS"];
			CustomizeControls();
			this.Name = "BankAccountDashboardSelector";
			this.SetClientUIProperties("BankAccountDashboardSelector", false);
		}
		
		protected override void BindGrid()
		{
			base.BindGrid();
			gridControl.BindComboDatasource("COMPANY_ID", DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", string.Empty, false);
		}
		#endregion
    }
	#endregion

	#region class FilterDashboardSelector
	/// <summary>
	/// Dashboard selector for the saved filters, built on the FILTERS_ONDASHBOARD client view:
	/// which filters are drawn on the dashboard, in which column and order, and on which axes.
	/// </summary>
	public class FilterDashboardSelector : DashboardSelector
	{
		#region public constructor
		public FilterDashboardSelector()
		{
			// Same order as the bank account selector: new IO first, then view and info, then
			// control customization and UI properties under this class's name.
			io = new FilterDashboardSelectorIO();
			ClientView = ClientViews.Instance.ClientViewCollection["FILTERS_ONDASHBOARD", "CORE"];
			ClientInfo = ClientInfos.Instance.ClientInfoCollection["V_SEC_FILTERS_EXTENDEDPROPS"];
			CustomizeControls();
			this.Name = "FilterDashboardSelector";
			this.SetClientUIProperties("FilterDashboardSelector", false);
		}

		protected override void BindGrid()
		{
			base.BindGrid();
			// Both axis columns take their choices from separate tables of ChartAxisOptions, each
			// showing CHART_NAME_LONG with SERVER_NAME as the other bound field.
			gridControl.BindComboDatasource("Y_AXIS_OPTION", DataPool.Instance.ChartAxisOptions.Tables["YAxisOptions"], "CHART_NAME_LONG", "SERVER_NAME", string.Empty, true);
			gridControl.BindComboDatasource("X_AXIS_OPTION", DataPool.Instance.ChartAxisOptions.Tables["XAxisOptions"], "CHART_NAME_LONG", "SERVER_NAME", string.Empty, true);
		}
		#endregion
	}
	#endregion
}
