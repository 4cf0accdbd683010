/*
 * Shows in a grid the currency ratios valid on a date picked by the user. The constructor keeps
 * only the view tab and fills that tab's slots with a new DataSet, the client info and the client
 * view. It then hands Requery to the base class as the tab's requery method. Requery passes the
 * picked date to the data layer as a view parameter, rebuilds the select command, refills the same
 * DataSet and binds it to the grid. Every change of the date picker runs Requery again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Oracle.DataAccess.Client;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Query
{
	/// <summary>
	/// Shows the currency ratios valid on the selected date.
	/// </summary>
	public class CurrencyRatios : Calmelix.Core.TabBase
	{
		/// <summary>
		/// Gets its ClientInfo once in the constructor; its DataSet and ClientView are assigned
		/// again on each Requery.
		/// </summary>
		private Calmelix.Core.Controls.CSDataGrid gridControlCurrencyRatios;
		private System.Windows.Forms.GroupBox groupboxModes;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.DateTimePicker datetimepickerDate;
		private System.Windows.Forms.Panel panel3;
		private Xceed.Grid.TextRow textRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.TextRow textRow2;
		private Xceed.Grid.VisualGridElementStyle visualGridElementStyle1;
		private Xceed.Grid.VisualGridElementStyle visualGridElementStyle2;
		private Xceed.Grid.DataRow dataRow1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CurrencyRatios()
		{
			// Required for designer support.
			InitializeComponent();

			// Removing some tabs.
			base.RemoveTab(this.list);
			// Only the view tab remains, so every per-tab array below is indexed through
			// tabs["view"].
			base.RemoveTab(this.filter);

			// Copies the window caption set in InitializeComponent onto the only remaining tab.
			this.view.Text = this.Text;
			// Overrides the true value set in InitializeComponent, because the filter tab is gone.
			base.ComboBoxFilter_Visible = false;

			// Creating new Dataset and pushing it into the array of datasets.
			((object[])dataSources)[(int)tabs["view"]] = new DataSet();

			// Reading the client infos.
			clientInfos[(int)tabs["view"]] = ClientInfos.Instance.ClientInfoCollection["CURRENCY_RATIOS"];
			// Requery later casts this same slot to ClientView when binding the grid.
			clientViews[(int)tabs["view"]] = ClientViews.Instance.ClientViewCollection["CURRENCY_RATIOS", "CORE"];

			// The base class gets Requery as an EventHandler, so it can start the same query used
			// by the date picker.
			this.AddMethod((int)tabs["view"], new System.EventHandler(this.Requery), TabBase.MethodType.Requery);

			this.gridControlCurrencyRatios.ClientInfo = (ClientInfo)clientInfos[(int)tabs["view"]];
			this.gridControlCurrencyRatios.TitleRow.Text = "Valuta Árfolyamok";

			// Replaces the fixed designer date with today at midnight; the Short format shows only
			// the date part.
			this.datetimepickerDate.Value = DateTime.Today;
			// The handler is attached only after the date is set to today, so this assignment does
			// not trigger a query; the grid stays empty until the date changes or a refresh is
			// asked for.
			this.datetimepickerDate.ValueChanged += new EventHandler(datetimepickerDate_ValueChanged);

			this.SetClientUIProperties("CurrencyRatios", false);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only when called through Dispose(); the base cleanup runs on
			// both paths.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Has the EventHandler signature, so it can be registered with AddMethod and also called
		/// directly.
		/// </summary>
		private void Requery(Object sender, EventArgs e)
		{
			try 
			{
				// Paired with the EndJob call in the finally block.
				Log.Instance.BeginJob("Query-00052488");

				// Setting the parameters.
				DataLayer.Instance.SetViewParam("VP_CURRENCY_RATIOS", "DATE", (Object)this.datetimepickerDate.Value);

				// Resetting the dataset.
				((DataSet)((object[])dataSources)[(int)tabs["view"]]).Reset();
				// The command is rebuilt on each refresh from the client info's Select, DataSource
				// and OrderBy parts, joined with no separators, so each part must carry its own
				// spacing.
				DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfos[(int)tabs["view"]].Select +	clientInfos[(int)tabs["view"]].DataSource + clientInfos[(int)tabs["view"]].OrderBy;

				// Filling the dataset again.
				DataLayer.Instance.DataAdapter.Fill((DataSet)((object[])dataSources)[(int)tabs["view"]], clientInfos[(int)tabs["view"]].DataSource);

				// Binding the datagrid to the dataset.
				this.gridControlCurrencyRatios.DataSet = (DataSet)((object[])dataSources)[(int)tabs["view"]];
				// The grid gets the refilled DataSet first and then the view; the table was filled
				// under the DataSource name.
				this.gridControlCurrencyRatios.ClientView = (Calmelix.Core.ClientView)clientViews[(int)tabs["view"]];
			}
			catch(Exception ex) 
			{
				// Failures are only logged; the grid keeps its previous binding, and the dataset
				// may already be reset and only partly filled.
				Log.Instance.HandleException(ex);
			}
			finally
			{
				// EndJob runs on every path so each BeginJob is closed, even when the query fails.
				Log.Instance.EndJob();
			}
		}

		private void datetimepickerDate_ValueChanged(object sender, System.EventArgs e)
		{
			// Every value change starts a full query; the picker itself is not passed on as
			// sender.
			this.Requery(this, new EventArgs());
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrencyRatios));
			this.gridControlCurrencyRatios = new Calmelix.Core.Controls.CSDataGrid();
			this.groupboxModes = new System.Windows.Forms.GroupBox();
			this.labelDate = new System.Windows.Forms.Label();
			this.datetimepickerDate = new System.Windows.Forms.DateTimePicker();
			this.panel3 = new System.Windows.Forms.Panel();
			this.textRow1 = new Xceed.Grid.TextRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.textRow2 = new Xceed.Grid.TextRow();
			this.visualGridElementStyle1 = new Xceed.Grid.VisualGridElementStyle();
			this.visualGridElementStyle2 = new Xceed.Grid.VisualGridElementStyle();
			this.dataRow1 = new Xceed.Grid.DataRow();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlCurrencyRatios)).BeginInit();
			this.groupboxModes.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// list
			// 
			this.list.Size = new System.Drawing.Size(736, 492);
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			this.comboBoxFilter.Visible = false;
			// 
			// view
			// 
			this.view.Controls.Add(this.panel3);
			this.view.Size = new System.Drawing.Size(736, 492);
			this.view.Controls.SetChildIndex(this.panel3, 0);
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
			// gridControlCurrencyRatios
			// 
			this.gridControlCurrencyRatios.AlwaysInvisible = false;
			this.gridControlCurrencyRatios.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControlCurrencyRatios.ClientInfo = null;
			this.gridControlCurrencyRatios.ClientView = null;
			this.gridControlCurrencyRatios.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlCurrencyRatios.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlCurrencyRatios.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlCurrencyRatios.HasGroupByRow = false;
			this.gridControlCurrencyRatios.HasInsertionRow = false;
			this.gridControlCurrencyRatios.HasSumRow = true;
			this.gridControlCurrencyRatios.HasTitleRow = true;
			this.gridControlCurrencyRatios.Location = new System.Drawing.Point(0, 0);
			this.gridControlCurrencyRatios.Name = "gridControlCurrencyRatios";
			this.gridControlCurrencyRatios.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControlCurrencyRatios.RowSelectorPane.Width = 32;
			this.gridControlCurrencyRatios.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControlCurrencyRatios.Size = new System.Drawing.Size(736, 492);
			this.gridControlCurrencyRatios.TabIndex = 11;
			this.gridControlCurrencyRatios.Visible = false;
			// 
			// groupboxModes
			// 
			this.groupboxModes.Controls.Add(this.labelDate);
			this.groupboxModes.Controls.Add(this.datetimepickerDate);
			this.groupboxModes.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupboxModes.Location = new System.Drawing.Point(560, 0);
			this.groupboxModes.Name = "groupboxModes";
			this.groupboxModes.Size = new System.Drawing.Size(176, 492);
			this.groupboxModes.TabIndex = 9;
			this.groupboxModes.TabStop = false;
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(4, 16);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(148, 16);
			this.labelDate.TabIndex = 10;
			this.labelDate.Text = "Dátum";
			// 
			// datetimepickerDate
			// 
			this.datetimepickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.datetimepickerDate.Location = new System.Drawing.Point(4, 36);
			this.datetimepickerDate.Name = "datetimepickerDate";
			this.datetimepickerDate.Size = new System.Drawing.Size(96, 20);
			this.datetimepickerDate.TabIndex = 12;
			this.datetimepickerDate.Value = new System.DateTime(2004, 6, 17, 9, 29, 22, 562);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.groupboxModes);
			this.panel3.Controls.Add(this.gridControlCurrencyRatios);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(736, 492);
			this.panel3.TabIndex = 12;
			// 
			// textRow1
			// 
			this.textRow1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.textRow1.CanBeCurrent = true;
			this.textRow1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.textRow1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.textRow1.Height = 23;
			this.textRow1.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.textRow1.Text = "";
			this.textRow1.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.columnManagerRow1.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// textRow2
			// 
			this.textRow2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.textRow2.ReadOnly = true;
			this.textRow2.RowSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// visualGridElementStyle1
			// 
			this.visualGridElementStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// visualGridElementStyle2
			// 
			this.visualGridElementStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			// 
			// CurrencyRatios
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "CurrencyRatios";
			this.Text = "Valuta Árfolyamok";
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlCurrencyRatios)).EndInit();
			this.groupboxModes.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRow1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
