/*
 * Shows one editable grid of bank account balances and keeps a computed difference column on each
 * row. The constructor builds the dataset table from the DAILY_LIQUID client view, binds the grid
 * and its combo columns, and registers load, save, Excel, currency and filter handlers on the
 * filter tab. Loading and saving first commit pending grid edits, then run the io call between the
 * grid's BeginInit and EndInit, then recompute the differences. The chart button and a
 * double-click on the row selector open a chart for each chosen bank account id.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Calmelix.Core;

namespace Calmelix.Modules.Query
{
	public class DailyLiquid : Calmelix.Core.TabBase
	{
		private Calmelix.Core.Controls.CSDataGrid	gridControlDailyLiquid;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Button buttonDraw;
		private System.Windows.Forms.ToolTip toolTipDailyLiquid;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem importBankAccountStatementToolStripMenuItem;
			
		public DailyLiquid()
		{
			try
			{
				InitializeComponent();
					
				// io must exist before the table is added, since every later step reaches the data
				// through io.dataset.
				io = new BankAccountIO();

				// Only the filter tab remains, so every method below is registered on it.
				RemoveTab("view"); RemoveTab("list");
				ComboBoxFilter_Visible = false;

				// Restructures the Dataset
				this.io.dataset.Tables.Add(ClientViews.Instance.ClientViewCollection["DAILY_LIQUID", "CORE"].GenerateDataTableSchema(
					"bank account balances"));
				io.dataset.Tables[0].DefaultView.Sort = "BANK_ACCOUNT_ID";				

				// Binds grids to the dataset tables
				gridControlDailyLiquid.DataSet = io.dataset;
				gridControlDailyLiquid.ClientView = ClientViews.Instance.ClientViewCollection["DAILY_LIQUID", "CORE"] ;
				// The combo columns show company names and currencies while the cells keep the key
				// values.
				gridControlDailyLiquid.BindComboDatasource("COMPANY_ID", DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID",string.Empty,false);
				gridControlDailyLiquid.BindComboDatasource("BANK_ACCOUNT_CURRENCY", DataPool.Instance.Currencies, 
										"CURRENCY", "CURRENCY", string.Empty, false);				

				// programs the DailyLiquid dataset buttons
				AddMethod(this.Tabs("filter"), new EventHandler(LoadDataSet), MethodType.Requery);
				AddMethod(this.Tabs("filter"), new EventHandler(SaveDataSet), MethodType.Save);
				AddMethod(this.Tabs("filter"), new EventHandler(OnExcelClicked), MethodType.Excel);
				AddMethod(this.Tabs("filter"), new EventHandler(CurrencyChanged), MethodType.CurrencyChanged);
				AddMethod(this.Tabs("filter"), new EventHandler(SetCurrencyDigits), MethodType.FilterChanged);

				toolTipDailyLiquid.SetToolTip(buttonDraw, "Display OK transactions of the current year of this bank account (Gross Amount, Pay Date by weeks)");
			
				SetClientUIProperties("DailyLiquid", false);
				// Sets the digits once at start, so they are right before any currency or filter
				// change fires.
				this.SetCurrencyDigits(this, new System.EventArgs());
			}
			catch(Exception x)
			{
				// When there is no main form instance, the exception is swallowed without logging
				// and no job is ended.
				if(MainForm.Instance != null)
					Log.Instance.HandleException(x);
			}
			finally
			{
				if(MainForm.Instance != null)
				{
					Log.Instance.EndJob();		
				}
			}
		}

		#region Overrides

		public override void GetScreenCoordinateOf(string pointName)
		{
			base.GetScreenCoordinateOf(pointName);
			gridControlDailyLiquid.GetScreenCoordinateOf(pointName);
		}

		protected override bool OnTabBaseClosing()
		{
			// Returning true lets closing go on whatever the save's outcome.
			if(saveOnClosing)
				this.SaveDataSet(this, new System.EventArgs());
			return true;
		}

		protected override bool OnTabBaseLoad()
		{
			if(RequeryOnLoad)
				this.LoadDataSet(this, new System.EventArgs());

			return true;
		}

		protected void OnExcelClicked(object sender, System.EventArgs  e)
		{
			string date, filename;
			// At 14:05:09 the export name is "BankAccountBalances_<yyyyMMdd>_140509".
			date = DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");
			filename = "BankAccountBalances_" + date;
			this.gridControlDailyLiquid.ExportGrid2Excel(filename);
		}

		private void SetCurrencyDigits(object sender, EventArgs e)
		{
			this.gridControlDailyLiquid.SetCurrencyDigits();
		}

		/// <summary>
		/// The rows are reloaded in the new currency, so a row shown in one currency is not saved
		/// as another's.
		/// </summary>
		private void CurrencyChanged(object sender, EventArgs e)
		{
			this.LoadDataSet(sender, e);
			this.SetCurrencyDigits(sender, e);
		}

		protected override void BeginInit()
		{
			this.gridControlDailyLiquid.BeginInit();
		}

		protected override void EndInit()
		{
			this.gridControlDailyLiquid.EndInit();
		}

		protected override void FinishEditing() {
			this.gridControlDailyLiquid.FinishEditing();
		}
		#endregion Overrides

		#region Methods POV

		public override void LoadDataSet(object sender, System.EventArgs e)
		{
			try
			{
				// Pending cell edits are committed before the reload replaces the rows.
				FinishEditing();
				BeginInit();
			    try
				{
					(this.io).LoadDataSet(sender, e);
					// Sums are computed inside the inner try, so EndInit runs after the new
					// DIFFERENCE values are written.
					this.CalculateSums();
				}
				finally
				{
					EndInit();
				}
			}
			catch (Exception x)
			{
				Log.Instance.HandleException(x);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		public override void SaveDataSet(object sender, System.EventArgs e)
		{
			try
			{
				FinishEditing();
				BeginInit();
				
				try
				{
				// The io result is stored in TabBaseClosingCancel.
				TabBaseClosingCancel = io.SaveDataSet(TabBaseClosing);
				
				// Differences are recomputed only when the save succeeded.
				if(((BankAccountIO)io).saveSuccess)
					this.CalculateSums();

				// The shared bank account pool is requeried whether or not the save succeeded.
				DataPool.Instance.RequeryBankAccounts();

				}
				finally
				{
					// As in LoadDataSet, EndInit runs even when the save throws.
					EndInit();
				}
			}
			catch (Exception x)
			{
				Log.Instance.HandleException(x);
			}
		}

		#endregion Methods POV

		#region Methods

		/// <summary>
		/// For each row, DIFFERENCE = ACTUAL_BALANCE − COMPUTED_BALANCE, with a null counted as 0,
		/// and LAST_COMPUTE_TIME is set to now; for example actual 1200 and computed 1000 give 200,
		/// while a null actual and computed 50 give -50.
		/// </summary>
		private void CalculateSums()
		{
			System.Data.DataRow dr;
			DataRowState drs;
			double theActual, theComputed;
			DataTable dt = this.io.dataset.Tables["bank account balances"];

			foreach (System.Data.DataRow thisRow in dt.Rows)
			{
			   theComputed = 0; 
			   theActual = 0;
			   // The state is read before the writes below, which mark the row Modified.
			   drs = thisRow.RowState;
			   
			   dr = thisRow;
			   if (dr["COMPUTED_BALANCE"] != System.DBNull.Value) {theComputed += Convert.ToDouble(dr["COMPUTED_BALANCE"]);}
			   if (dr["ACTUAL_BALANCE"] != System.DBNull.Value) {theActual += Convert.ToDouble(dr["ACTUAL_BALANCE"]);}
			   
			   dr["LAST_COMPUTE_TIME"] = System.DateTime.Now;
			   dr["DIFFERENCE"] = theActual - theComputed;
			
			   // Unchanged rows accept the computed values so they are not sent on the next save;
			   // Added and Modified rows keep their state so their edits are still saved.
			   if (drs == DataRowState.Unchanged)		// Keep DataRowState.
				dr.AcceptChanges();
			}
		}

		#endregion Methods

		/// <summary>
		/// components owns the tooltip and the context menu.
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

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DailyLiquid));
			this.gridControlDailyLiquid = new Calmelix.Core.Controls.CSDataGrid();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.buttonDraw = new System.Windows.Forms.Button();
			this.toolTipDailyLiquid = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.importBankAccountStatementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.filter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlDailyLiquid)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			// 
			// buttonRestore
			// 
			this.buttonRestore.FlatAppearance.BorderSize = 0;
			// 
			// buttonClose
			// 
			this.buttonClose.FlatAppearance.BorderSize = 0;
			// 
			// buttonMinimize
			// 
			this.buttonMinimize.FlatAppearance.BorderSize = 0;
			// 
			// buttonMinimizeMainform
			// 
			this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
			// 
			// filter
			// 
			this.filter.Controls.Add(this.gridControlDailyLiquid);
			this.filter.Controls.Add(this.panelBottom);
			this.filter.Text = "Napi Liquid";
			// 
			// gridControlDailyLiquid
			// 
			this.gridControlDailyLiquid.AlwaysInvisible = false;
			this.gridControlDailyLiquid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControlDailyLiquid.ClientInfo = null;
			this.gridControlDailyLiquid.ClientView = null;
			this.gridControlDailyLiquid.ContextMenuStrip = this.contextMenuStrip1;
			this.gridControlDailyLiquid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlDailyLiquid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlDailyLiquid.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlDailyLiquid.HasGroupByRow = true;
			this.gridControlDailyLiquid.HasInsertionRow = true;
			this.gridControlDailyLiquid.HasSumRow = true;
			this.gridControlDailyLiquid.HasTitleRow = false;
			this.gridControlDailyLiquid.Location = new System.Drawing.Point(0, 0);
			this.gridControlDailyLiquid.Name = "gridControlDailyLiquid";
			this.gridControlDailyLiquid.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlDailyLiquid.RowSelectorPane.Width = 32;
			this.gridControlDailyLiquid.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControlDailyLiquid.Size = new System.Drawing.Size(736, 460);
			this.gridControlDailyLiquid.TabIndex = 5;
			this.gridControlDailyLiquid.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.gridControlDailyLiquid.Visible = false;
			this.gridControlDailyLiquid.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlDailyLiquid_InitializingNewDataRow);
			this.gridControlDailyLiquid.RowSelector_DoubleClick += new System.EventHandler(this.gridControlDailyLiquid_RowSelector_DoubleClick);
			// 
			// panelBottom
			// 
			this.panelBottom.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panelBottom.Controls.Add(this.buttonDraw);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 460);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(736, 32);
			this.panelBottom.TabIndex = 6;
			// 
			// buttonDraw
			// 
			this.buttonDraw.Image = global::Calmelix.Modules.Query.Properties.Resources.bar_chart_icon_32;
			this.buttonDraw.Location = new System.Drawing.Point(0, 0);
			this.buttonDraw.Name = "buttonDraw";
			this.buttonDraw.Size = new System.Drawing.Size(120, 32);
			this.buttonDraw.TabIndex = 0;
			this.buttonDraw.Text = "Display Chart";
			this.buttonDraw.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonDraw.UseVisualStyleBackColor = true;
			this.buttonDraw.Click += new System.EventHandler(this.buttonDraw_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importBankAccountStatementToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(239, 26);
			// 
			// importBankAccountStatementToolStripMenuItem
			// 
			this.importBankAccountStatementToolStripMenuItem.Name = "importBankAccountStatementToolStripMenuItem";
			this.importBankAccountStatementToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
			this.importBankAccountStatementToolStripMenuItem.Text = "Import Bank Account Statement";
			this.importBankAccountStatementToolStripMenuItem.Click += new System.EventHandler(this.importBankAccountStatementToolStripMenuItem_Click);
			// 
			// DailyLiquid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "DailyLiquid";
			this.Text = "Napi Likvid";
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.panelWindowsButtons, 0);
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.filter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlDailyLiquid)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private void buttonDraw_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no selection the user is told how to pick rows instead of getting an empty
				// chart request.
				if(this.gridControlDailyLiquid.SelectedRows.Count==0)
				{
					Log.Instance.NotifyUser("Select one or more rows on the bank account list above, then click Draw Chart.\\r\\nAlternatively, double-click the gray rowselector area at the beginning a row.");
				}
				else
				{

					// One chart is opened per selected row, keyed by its bank account id.
					foreach(Xceed.Grid.DataRow dr in this.gridControlDailyLiquid.SelectedRows)
					{
						ChartManager2.DisplaySystemChart("BankAccount Rolled+Changes", dr.Cells["BANK_ACCOUNT_ID"].Value, null, null, null, null, null, null, null);
					}
				}

			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		private void gridControlDailyLiquid_RowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				// Only data rows carry a BANK_ACCOUNT_ID cell; any other kind of current row is
				// ignored.
				if(this.gridControlDailyLiquid.CurrentRow!=null && 
					this.gridControlDailyLiquid.CurrentRow is Xceed.Grid.DataRow )
					ChartManager2.DisplaySystemChart("BankAccount Rolled+Changes", ((Xceed.Grid.DataRow)this.gridControlDailyLiquid.CurrentRow).Cells["BANK_ACCOUNT_ID"].Value, null, null, null, null, null, null, null);

			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		#region Non-POV Event Handlers

        private void gridControlDailyLiquid_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
		{
			// A new row gets the negated next sequence value as its id, e.g. next value 57 gives
			// -57, and the current company as owner.
			e.DataRow.Cells["BANK_ACCOUNT_ID"].Value = -DataPool.Instance.CSeq_Project_ID_Next();
			e.DataRow.Cells["COMPANY_ID"].Value = Settings.Instance.CurrentCompanyId;
		}

		private void importBankAccountStatementToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MainForm.Instance.StartCEI();
		}

		#endregion

	}
}
