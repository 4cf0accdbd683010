/*
 * Wraps a single CSDataGrid listing Excel report definitions, with most members passing straight
 * through to that grid. Setting SelectedClinetView does two things, but only when a main form and
 * a DataSet exist. It applies the REPORTS client view and appends two image-button columns. The
 * upload button writes a path from ReportIO into the hidden REPORT_PATH cell. The report button
 * asks for parameters in a dialog, then shows the report through ReportManager. New rows get a
 * generated name, a creation time and "N" in four parameter cells, and a row-selector double-click
 * acts like the report button.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Calmelix.Core;
using Calmelix.Core.Forms;
using Calmelix.Core.Controls;

using Oracle.DataAccess.Client;
using Xceed.Grid;
using DataRow = System.Data.DataRow;

namespace Calmelix.Modules.Query.Controls {
	public class CSReportList : System.Windows.Forms.UserControl, Calmelix.Core.Controls.CSIListControl {
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel panelGrid;
		private System.Windows.Forms.Panel panelControls;
		private Calmelix.Core.Controls.CSDataGrid gridControlReports;


		public bool ReadOnly {
			get {
				return gridControlReports.ReadOnly;
			}
			set {
				gridControlReports.ReadOnly = value;
			}
		}
		public DataTable DataTable {
			get {
				return gridControlReports.DataTable;
			}
			set {
				gridControlReports.DataTable = value;		
			}
		}
		public DataSet DataSet {
			get {
				return gridControlReports.DataSet;
			}
			set {
				gridControlReports.DataSet  = value;
			}
		}

		public void BeginInit() {
			gridControlReports.BeginInit();
		}
		public void EndInit() {
			gridControlReports.EndInit();
		}
		public void FinishEditing() {
			gridControlReports.FinishEditing();
		}
		/// <summary>
		/// Deletes only when the grid has focus.
		/// </summary>
		public void OnDelete(object sender, EventArgs e) {
			if (gridControlReports.Focused)
				gridControlReports.OnDelete();	
		}
       	/// <summary>
       	/// The point name is checked against this control before the grid resolves it.
       	/// </summary>
       	public void GetScreenCoordinateOf(string pointName) {
            pointName = Calmelix.Core.BubbleHelp.CheckControlNameinPointName(pointName, this);
			gridControlReports.GetScreenCoordinateOf(pointName);
		}
        public void Print() {
            gridControlReports.Print();
        }
        public void PrintPreview() {
            gridControlReports.PrintPreview();
        }
        public void SetCurrencyDigits() {
            gridControlReports.SetCurrencyDigits();
        }
		/// <summary>
		/// DataSet must already be assigned, since REPORT_PATH is added to its first table here.
		/// Both row styles use the window color, so alternating rows look alike.
		/// </summary>
		public string SelectedClinetView {
			set {
				if ( MainForm.Instance != null && DataSet != null) {
					DataSet.Tables[0].Columns.Add("REPORT_PATH");
					gridControlReports.ClientView = ClientViews.Instance.ClientViewCollection["REPORTS", "CORE"];
					gridControlReports.DataRowStlye1.BackColor = SystemColors.Window;
					gridControlReports.DataRowStlye2.BackColor = SystemColors.Window;
					gridControlReports.HasTitleRow = false;
					gridControlReports.HasGroupByRow = false;
					uploadColumn.Width = 30;
					uploadColumn.ReadOnly = false;
					uploadColumn.Title = string.Empty;
					uploadColumn.CellViewer = uploadImageBox;
					uploadColumn.CellEditor = uploadImageBox;
					reportColumn.Width = 30; 
					reportColumn.ReadOnly = false;
					reportColumn.Title = string.Empty;
					reportColumn.CellViewer = reportImageBox;
					reportColumn.CellEditor = reportImageBox;
					// The columns are added before their Index is used on the insertion row below.
					gridControlReports.Columns.Add(uploadColumn);
					gridControlReports.Columns.Add(reportColumn);
					reportColumn.Visible = true;
					uploadColumn.Visible = true;
					gridControlReports.Columns["REPORT_PATH"].Width = 50;
					gridControlReports.Columns["REPORT_PATH"].ReadOnly = true;
					// REPORT_PATH stays hidden and read-only; only the upload button writes it.
					gridControlReports.Columns["REPORT_PATH"].Visible = false;
					gridControlReports.InsertionRow.Cells["DATE_CREATED"].ReadOnly = true;
					gridControlReports.InsertionRow.Cells[reportColumn.Index].ReadOnly = true;
					// On the insertion row the report button is read-only while the upload button
					// stays editable.
					gridControlReports.InsertionRow.Cells[uploadColumn.Index].ReadOnly = false;
				}
			}
			get {
				if(gridControlReports.ClientView != null)
					return gridControlReports.ClientView.TranslatedName;
				else return null;
			}
		}
		Column uploadColumn = new Column("UPLOAD");
		Column reportColumn = new Column("REPORT");
		CSGridImageBox uploadImageBox = new CSGridImageBox(0);
		CSGridImageBox reportImageBox = new CSGridImageBox(1);

		public CSReportList() {
			InitializeComponent();
			// The click handlers are hooked after InitializeComponent.
			EnableEventing();

		}
		private void EnableEventing() {
			uploadImageBox.Click += new EventHandler(this.uploadImageBox_Clicked);
			reportImageBox.Click += new EventHandler(this.reportImageBox_Clicked);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void gridControlReports_InitializingNewcellRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e) {
			// The name is the prefix plus the current time formatted as year/month/day - 24-hour
			// time. Invariant culture keeps "/" and ":" as separators.
			e.DataRow.Cells["EXCEL_REPORT_NAME"].Value = Log.Instance.GetClientMessage("Új Riport - ") + System.DateTime.Now.ToString("yyyy/MM/dd - HH:mm:ss",System.Globalization.DateTimeFormatInfo.InvariantInfo);
			e.DataRow.Cells["DATE_CREATED"].Value = System.DateTime.Now;
			e.DataRow.Cells["PARAM_COMPANY"].Value = "N";
			e.DataRow.Cells["PARAM_PROJECT"].Value = "N";
			e.DataRow.Cells["PARAM_DATE1"].Value = "N";
			e.DataRow.Cells["PARAM_DATE2"].Value = "N";
		}

		private void uploadImageBox_Clicked(object sender, System.EventArgs e) {
			// Writes to the row that holds the current cell.
			gridControlReports.CurrentCell.ParentRow.Cells["REPORT_PATH"].Value = ReportIO.getReportPath();
		}
		private void reportImageBox_Clicked(object sender, System.EventArgs e) {
			CellRow row =  gridControlReports.CurrentCell.ParentRow;
			// The four parameter cells are read as strings. New rows default them to "N".
			EvaluationParamsForm paramsForm = new EvaluationParamsForm (row.Cells["PARAM_COMPANY"].Value.ToString(),
																		row.Cells["PARAM_PROJECT"].Value.ToString(),
																		row.Cells["PARAM_DATE1"  ].Value.ToString(),
																		row.Cells["PARAM_DATE2"  ].Value.ToString());
			if (paramsForm.ShowDialog() == DialogResult.OK){
			try {
					Log.Instance.BeginJob("Query-00017862");
					// When ReturnTemplate is set, evaluation is passed as false and the last flag
					// as true. Otherwise the dialog's DoEvaluate is passed with false.
					if (paramsForm.ReturnTemplate) {
						ReportManager.DisplayExcelReport(System.Convert.ToInt32(row.Cells["EXCEL_REPORT_ID"].Value), paramsForm.ProjectId,paramsForm.CompanyId,paramsForm.TerritoryDate,paramsForm.TerritoryDate2, false, true);
						}
					else {
						ReportManager.DisplayExcelReport(System.Convert.ToInt32(row.Cells["EXCEL_REPORT_ID"].Value), paramsForm.ProjectId,paramsForm.CompanyId,paramsForm.TerritoryDate, paramsForm.TerritoryDate2, paramsForm.DoEvaluate, false);
					}
				}
				catch(Exception ex) {
					Log.Instance.HandleException(ex);
				}
				finally {
					Log.Instance.EndJob();
				}
			}
		}
 
		/// <summary>
		/// Same action as clicking the report button.
		/// </summary>
		private void gridControlReports_RowSelector_DoubleClick(object sender, System.EventArgs e) {
			this.reportImageBox_Clicked(sender, e);
		}

		#endregion
		#region CSIListControl Members
		public void Export2Excel(string filterName){
		}
		#endregion

		#region CSIListControl Members


		public DataRow CurrentRow{
			get {
				return null;
			}
		}

		public void MoveToIDobj(object IDobj){
		}

		public Xceed.Grid.Row CurrentGridRow{
			get {
				return null;
			}
			set {
			}
		}
		public Xceed.Grid.Row LastCurrentGridRow{
			get {
				return null;
			}
		}

		public DataRow LastCurrentRow{
			get {
				return null;
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSReportList));
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControlReports = new Calmelix.Core.Controls.CSDataGrid();
			this.panelControls = new System.Windows.Forms.Panel();
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlReports)).BeginInit();
			this.SuspendLayout();
			//
			// panelGrid
			//
			this.panelGrid.AccessibleDescription = resources.GetString("panelGrid.AccessibleDescription");
			this.panelGrid.AccessibleName = resources.GetString("panelGrid.AccessibleName");
			this.panelGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelGrid.Anchor")));
			this.panelGrid.AutoScroll = ((bool)(resources.GetObject("panelGrid.AutoScroll")));
			this.panelGrid.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelGrid.AutoScrollMargin")));
			this.panelGrid.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelGrid.AutoScrollMinSize")));
			this.panelGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelGrid.BackgroundImage")));
			this.panelGrid.Controls.Add(this.gridControlReports);
			this.panelGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelGrid.Dock")));
			this.panelGrid.Enabled = ((bool)(resources.GetObject("panelGrid.Enabled")));
			this.panelGrid.Font = ((System.Drawing.Font)(resources.GetObject("panelGrid.Font")));
			this.panelGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelGrid.ImeMode")));
			this.panelGrid.Location = ((System.Drawing.Point)(resources.GetObject("panelGrid.Location")));
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelGrid.RightToLeft")));
			this.panelGrid.Size = ((System.Drawing.Size)(resources.GetObject("panelGrid.Size")));
			this.panelGrid.TabIndex = ((int)(resources.GetObject("panelGrid.TabIndex")));
			this.panelGrid.Text = resources.GetString("panelGrid.Text");
			this.panelGrid.Visible = ((bool)(resources.GetObject("panelGrid.Visible")));
			//
			// gridControlReports
			//
			this.gridControlReports.AccessibleDescription = resources.GetString("gridControlReports.AccessibleDescription");
			this.gridControlReports.AccessibleName = resources.GetString("gridControlReports.AccessibleName");
			this.gridControlReports.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlReports.Anchor")));
			this.gridControlReports.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlReports.BackgroundImage")));
			this.gridControlReports.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlReports.BackgroundImageAlignment")));
			this.gridControlReports.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlReports.BackgroundImageStyle")));
			this.gridControlReports.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControlReports.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControlReports.Dock")));
			this.gridControlReports.Enabled = ((bool)(resources.GetObject("gridControlReports.Enabled")));
			this.gridControlReports.Font = ((System.Drawing.Font)(resources.GetObject("gridControlReports.Font")));
			this.gridControlReports.HasGroupByRow = true;
			this.gridControlReports.HasInsertionRow = true;
			this.gridControlReports.HasSumRow = true;
			this.gridControlReports.HasTitleRow = true;
			this.gridControlReports.HideSelection = false;
			this.gridControlReports.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlReports.HorizontalAlignment")));
			this.gridControlReports.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlReports.ImeMode")));
			this.gridControlReports.Location = ((System.Drawing.Point)(resources.GetObject("gridControlReports.Location")));
			this.gridControlReports.Name = "gridControlReports";
			this.gridControlReports.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControlReports.RightToLeft")));
			this.gridControlReports.RowSelector_DoubleClick += new System.EventHandler(this.gridControlReports_RowSelector_DoubleClick);
			this.gridControlReports.RowSelectorPane.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlReports.RowSelectorPane.BackgroundImage")));
			this.gridControlReports.RowSelectorPane.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlReports.RowSelectorPane.BackgroundImageAlignment")));
			this.gridControlReports.RowSelectorPane.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlReports.RowSelectorPane.BackgroundImageStyle")));
			this.gridControlReports.RowSelectorPane.CurrentImageIndex = ((int)(resources.GetObject("gridControlReports.RowSelectorPane.CurrentImageIndex")));
			this.gridControlReports.RowSelectorPane.DefaultImageIndex = ((int)(resources.GetObject("gridControlReports.RowSelectorPane.DefaultImageIndex")));
			this.gridControlReports.RowSelectorPane.EditImageIndex = ((int)(resources.GetObject("gridControlReports.RowSelectorPane.EditImageIndex")));
			this.gridControlReports.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlReports.RowSelectorPane.Font")));
			this.gridControlReports.RowSelectorPane.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlReports.RowSelectorPane.HorizontalAlignment")));
			this.gridControlReports.RowSelectorPane.InsertImageIndex = ((int)(resources.GetObject("gridControlReports.RowSelectorPane.InsertImageIndex")));
			this.gridControlReports.RowSelectorPane.SelectedImageIndex = ((int)(resources.GetObject("gridControlReports.RowSelectorPane.SelectedImageIndex")));
			this.gridControlReports.RowSelectorPane.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlReports.RowSelectorPane.VerticalAlignment")));
			this.gridControlReports.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlReports.RowSelectorPane.Width")));
			this.gridControlReports.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControlReports.Size = ((System.Drawing.Size)(resources.GetObject("gridControlReports.Size")));
			this.gridControlReports.TabIndex = ((int)(resources.GetObject("gridControlReports.TabIndex")));
			this.gridControlReports.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlReports.VerticalAlignment")));
			this.gridControlReports.Visible = ((bool)(resources.GetObject("gridControlReports.Visible")));
			this.gridControlReports.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlReports_InitializingNewcellRow);
			//
			// panelControls
			//
			this.panelControls.AccessibleDescription = resources.GetString("panelControls.AccessibleDescription");
			this.panelControls.AccessibleName = resources.GetString("panelControls.AccessibleName");
			this.panelControls.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelControls.Anchor")));
			this.panelControls.AutoScroll = ((bool)(resources.GetObject("panelControls.AutoScroll")));
			this.panelControls.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelControls.AutoScrollMargin")));
			this.panelControls.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelControls.AutoScrollMinSize")));
			this.panelControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelControls.BackgroundImage")));
			this.panelControls.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelControls.Dock")));
			this.panelControls.Enabled = ((bool)(resources.GetObject("panelControls.Enabled")));
			this.panelControls.Font = ((System.Drawing.Font)(resources.GetObject("panelControls.Font")));
			this.panelControls.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelControls.ImeMode")));
			this.panelControls.Location = ((System.Drawing.Point)(resources.GetObject("panelControls.Location")));
			this.panelControls.Name = "panelControls";
			this.panelControls.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelControls.RightToLeft")));
			this.panelControls.Size = ((System.Drawing.Size)(resources.GetObject("panelControls.Size")));
			this.panelControls.TabIndex = ((int)(resources.GetObject("panelControls.TabIndex")));
			this.panelControls.Text = resources.GetString("panelControls.Text");
			this.panelControls.Visible = ((bool)(resources.GetObject("panelControls.Visible")));
			//
			// CSReportList
			//
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.panelGrid);
			this.Controls.Add(this.panelControls);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CSReportList";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlReports)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
