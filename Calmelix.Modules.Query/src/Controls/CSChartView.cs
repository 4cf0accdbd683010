/*
 * Edits one chart record at a time and the list of series that belong to it. The constructor binds
 * the header controls to columns of the current row. The DataTable setter attaches a "series of
 * the chart" table to the same DataSet, and DataTableSeries supplies the series names for the
 * grid's SERIES_ID combo. Each move to another row calls OnPosition_Changed, which syncs the
 * controls and loads that chart's series from the data layer if none are cached yet, then filters
 * the grid to that chart. The background-image and display buttons both save the DataSet through
 * ParentTabBase before acting on the current row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Calmelix.Modules.Query.Controls
{
	/// <summary>
	/// Summary description for CSChartView.
	/// </summary>
	public class CSChartView : Calmelix.Core.Controls.CSViewBase
	{
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Panel panelChart;
		private System.Windows.Forms.TextBox textBoxChartName;
		private System.Windows.Forms.Button button1;
		private Calmelix.Core.Controls.CSComboBox comboboxChartFilter2;
		private System.Windows.Forms.Button buttonChartsFavorites;
		private Calmelix.Core.Controls.CSComboBox comboboxChartBorder;
		private System.Windows.Forms.Label labelChartBorder;
		private Calmelix.Core.Controls.CSCheckBox checkBoxChartGridlineY;
		private Calmelix.Core.Controls.CSCheckBox checkBoxChartGridlineX;
		private Calmelix.Core.Controls.CSColorPickerComboBox comboboxChartBackColor;
		private System.Windows.Forms.Label labelChartInteriorColor;
		private System.Windows.Forms.Label labelChartBackColor;
		private System.Windows.Forms.Button buttonChartFilter;
		private System.Windows.Forms.Button buttonOpenChartBackground;
		private System.Windows.Forms.Label labelChartBackground;
		private System.Windows.Forms.Label labelChartOwner;
		private System.Windows.Forms.TextBox textboxChartOwner;
		private Calmelix.Core.Controls.CSComboBox comboboxChartFilter;
		private System.Windows.Forms.Label labelChartFilter;
		private System.Windows.Forms.Label labelChartName;
		private Calmelix.Core.Controls.CSColorPickerComboBox comboboxChartInteriorColor;
		private System.Windows.Forms.GroupBox groupboxChartSeries;
		private Calmelix.Core.Controls.CSDataGrid gridControlSeries4Chart;
		private System.Windows.Forms.Button buttonDisplayChart;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public DataTable tableFilters;
		private ArrayList filtersComboImageItemList;
	    private DataTable dataTableSeries;
		public CSChartView()
		{
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
                
                // Publishes the series client info through a static field of ChartIO;
                // OnPosition_Changed passes it to GetSQLResult when loading series rows.
                Calmelix.Core.ChartIO.clientInfoSeries4Chart_ = Calmelix.Core.ClientInfos.Instance.ClientInfoCollection["SERIES4CHART"];
                
                // Each BindingMap pairs a control property with a column of the current row, so
                // the header fields follow the row the binding context points at.
                this.bindings.Add(new Calmelix.Core.BindingMap(this.textBoxChartName, "Text", "CHART_NAME"));
                this.bindings.Add(new Calmelix.Core.BindingMap(this.textboxChartOwner, "Text", "CREATOR_EMPLOYEE_NAME"));
                this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxChartFilter, "SelectedValue_TypeSafe", "FILTER_ID"));
                this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxChartFilter2, "SelectedValue_TypeSafe", "FILTER_ID2"));

                // Fills the border combo with seven localized style names. CHART_BORDER stores the
                // name itself, and InitializeNewRow defaults it to the first name, so a new row
                // matches an item in the list.
                this.comboboxChartBorder.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Domborított"), Calmelix.Core.Log.Instance.GetClientMessage("Beágyazott"), Calmelix.Core.Log.Instance.GetClientMessage("Vonalak"), Calmelix.Core.Log.Instance.GetClientMessage("Koloniális"), Calmelix.Core.Log.Instance.GetClientMessage("Boltíves"), Calmelix.Core.Log.Instance.GetClientMessage("Csavarok"), Calmelix.Core.Log.Instance.GetClientMessage("Dia") },
                    string.Empty, string.Empty, false);  
                
                this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxChartBorder, "SelectedValue", "CHART_BORDER"));

                this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxChartInteriorColor, "SelectedColorName", "CHART_INTERIOR_COLOR"));
                this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxChartBackColor, "SelectedColorName", "CHART_BACKGROUND_COLOR"));

                this.bindings.Add(new Calmelix.Core.BindingMap(this.checkBoxChartGridlineX, "DbBoolenValue", "CHART_GRIDLINE_X"));
                this.bindings.Add(new Calmelix.Core.BindingMap(this.checkBoxChartGridlineY, "DbBoolenValue", "CHART_GRIDLINE_Y"));

                // Image indexes refer to the shared chart-manager image list on the main form: 0
                // for display and 6 for opening the background.
                this.buttonDisplayChart.ImageList = Calmelix.Core.MainForm.Instance.imageListChartManager;
                this.buttonDisplayChart.ImageIndex = 0;
				
                this.buttonOpenChartBackground.ImageList = Calmelix.Core.MainForm.Instance.imageListChartManager;
                this.buttonOpenChartBackground.ImageIndex = 6;
				
				this.comboboxChartFilter.ImageList = Calmelix.Core.MainForm.Instance.imageListFilter;
				this.comboboxChartFilter2.ImageList = Calmelix.Core.MainForm.Instance.imageListFilter;


			}
			catch (Exception error)
			{
				// If even logging the failure throws, the error is swallowed and the view stays as
				// far as initialization got.
				try
				{
					Calmelix.Core.Log.Instance.HandleException(error);
				}
				catch
				{
					//ha hibaüzenetet sem lehet kiiratni, akkor tényleg nem lehetséges az
					//inicializálás
				}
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelChart = new System.Windows.Forms.Panel();
            this.buttonDisplayChart = new System.Windows.Forms.Button();
            this.textBoxChartName = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.comboboxChartFilter2 = new Calmelix.Core.Controls.CSComboBox();
            this.buttonChartsFavorites = new System.Windows.Forms.Button();
            this.comboboxChartBorder = new Calmelix.Core.Controls.CSComboBox();
            this.labelChartBorder = new System.Windows.Forms.Label();
            this.checkBoxChartGridlineY = new Calmelix.Core.Controls.CSCheckBox();
            this.checkBoxChartGridlineX = new Calmelix.Core.Controls.CSCheckBox();
            this.comboboxChartBackColor = new Calmelix.Core.Controls.CSColorPickerComboBox();
            this.labelChartInteriorColor = new System.Windows.Forms.Label();
            this.labelChartBackColor = new System.Windows.Forms.Label();
            this.buttonChartFilter = new System.Windows.Forms.Button();
            this.buttonOpenChartBackground = new System.Windows.Forms.Button();
            this.labelChartBackground = new System.Windows.Forms.Label();
            this.labelChartOwner = new System.Windows.Forms.Label();
            this.textboxChartOwner = new System.Windows.Forms.TextBox();
            this.comboboxChartFilter = new Calmelix.Core.Controls.CSComboBox();
            this.labelChartFilter = new System.Windows.Forms.Label();
            this.labelChartName = new System.Windows.Forms.Label();
            this.comboboxChartInteriorColor = new Calmelix.Core.Controls.CSColorPickerComboBox();
            this.groupboxChartSeries = new System.Windows.Forms.GroupBox();
            this.gridControlSeries4Chart = new Calmelix.Core.Controls.CSDataGrid();
            this.panelMain.SuspendLayout();
            this.panelChart.SuspendLayout();
            this.groupboxChartSeries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSeries4Chart)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelChart);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(750, 550);
            this.panelMain.TabIndex = 0;
            // 
            // panelChart
            // 
            this.panelChart.Controls.Add(this.buttonDisplayChart);
            this.panelChart.Controls.Add(this.textBoxChartName);
            this.panelChart.Controls.Add(this.button1);
            this.panelChart.Controls.Add(this.comboboxChartFilter2);
            this.panelChart.Controls.Add(this.buttonChartsFavorites);
            this.panelChart.Controls.Add(this.comboboxChartBorder);
            this.panelChart.Controls.Add(this.labelChartBorder);
            this.panelChart.Controls.Add(this.checkBoxChartGridlineY);
            this.panelChart.Controls.Add(this.checkBoxChartGridlineX);
            this.panelChart.Controls.Add(this.comboboxChartBackColor);
            this.panelChart.Controls.Add(this.labelChartInteriorColor);
            this.panelChart.Controls.Add(this.labelChartBackColor);
            this.panelChart.Controls.Add(this.buttonChartFilter);
            this.panelChart.Controls.Add(this.buttonOpenChartBackground);
            this.panelChart.Controls.Add(this.labelChartBackground);
            this.panelChart.Controls.Add(this.labelChartOwner);
            this.panelChart.Controls.Add(this.textboxChartOwner);
            this.panelChart.Controls.Add(this.comboboxChartFilter);
            this.panelChart.Controls.Add(this.labelChartFilter);
            this.panelChart.Controls.Add(this.labelChartName);
            this.panelChart.Controls.Add(this.comboboxChartInteriorColor);
            this.panelChart.Controls.Add(this.groupboxChartSeries);
            this.panelChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChart.Location = new System.Drawing.Point(0, 0);
            this.panelChart.Name = "panelChart";
            this.panelChart.Size = new System.Drawing.Size(750, 550);
            this.panelChart.TabIndex = 0;
            // 
            // buttonDisplayChart
            // 
            this.buttonDisplayChart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDisplayChart.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonDisplayChart.ImageIndex = 0;
            this.buttonDisplayChart.Location = new System.Drawing.Point(400, 20);
            this.buttonDisplayChart.Name = "buttonDisplayChart";
            this.buttonDisplayChart.Size = new System.Drawing.Size(130, 50);
            this.buttonDisplayChart.TabIndex = 105;
            this.buttonDisplayChart.Text = "Ábrázol";
            this.buttonDisplayChart.Click += new System.EventHandler(this.buttonDisplayChart_Click);
            // 
            // textBoxChartName
            // 
            this.textBoxChartName.Location = new System.Drawing.Point(8, 24);
            this.textBoxChartName.Name = "textBoxChartName";
            this.textBoxChartName.Size = new System.Drawing.Size(328, 20);
            this.textBoxChartName.TabIndex = 104;
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.button1.ImageIndex = 1;
            this.button1.Location = new System.Drawing.Point(344, 136);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 103;
            this.button1.Visible = false;
            // 
            // comboboxChartFilter2
            // 
            this.comboboxChartFilter2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboboxChartFilter2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboboxChartFilter2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboboxChartFilter2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxChartFilter2.DropDownWidth = 330;
            this.comboboxChartFilter2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboboxChartFilter2.ImageList = null;
            this.comboboxChartFilter2.Location = new System.Drawing.Point(8, 144);
            this.comboboxChartFilter2.Name = "comboboxChartFilter2";
            this.comboboxChartFilter2.SelectedValue_TypeSafe = null;
            this.comboboxChartFilter2.SelectedValueType = null;
            this.comboboxChartFilter2.Size = new System.Drawing.Size(330, 21);
            this.comboboxChartFilter2.TabIndex = 102;
            this.comboboxChartFilter2.ValueMemberType = null;
            // 
            // buttonChartsFavorites
            // 
            this.buttonChartsFavorites.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonChartsFavorites.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonChartsFavorites.ImageIndex = 5;
            this.buttonChartsFavorites.Location = new System.Drawing.Point(344, 24);
            this.buttonChartsFavorites.Name = "buttonChartsFavorites";
            this.buttonChartsFavorites.Size = new System.Drawing.Size(28, 24);
            this.buttonChartsFavorites.TabIndex = 101;
            this.buttonChartsFavorites.Visible = false;
            // 
            // comboboxChartBorder
            // 
            this.comboboxChartBorder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboboxChartBorder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboboxChartBorder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboboxChartBorder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxChartBorder.DropDownWidth = 160;
            this.comboboxChartBorder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboboxChartBorder.ImageList = null;
            this.comboboxChartBorder.Location = new System.Drawing.Point(8, 232);
            this.comboboxChartBorder.Name = "comboboxChartBorder";
            this.comboboxChartBorder.SelectedValue_TypeSafe = null;
            this.comboboxChartBorder.SelectedValueType = null;
            this.comboboxChartBorder.Size = new System.Drawing.Size(160, 21);
            this.comboboxChartBorder.TabIndex = 99;
            this.comboboxChartBorder.ValueMemberType = null;
            // 
            // labelChartBorder
            // 
            this.labelChartBorder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartBorder.Location = new System.Drawing.Point(8, 216);
            this.labelChartBorder.Name = "labelChartBorder";
            this.labelChartBorder.Size = new System.Drawing.Size(144, 16);
            this.labelChartBorder.TabIndex = 98;
            this.labelChartBorder.Text = "Keret Stílusa";
            // 
            // checkBoxChartGridlineY
            // 
            this.checkBoxChartGridlineY.DbBoolenValue = "N";
            this.checkBoxChartGridlineY.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxChartGridlineY.Location = new System.Drawing.Point(184, 256);
            this.checkBoxChartGridlineY.Name = "checkBoxChartGridlineY";
            this.checkBoxChartGridlineY.Size = new System.Drawing.Size(160, 20);
            this.checkBoxChartGridlineY.TabIndex = 97;
            this.checkBoxChartGridlineY.Text = "Rácsvonal Y Tengely";
            // 
            // checkBoxChartGridlineX
            // 
            this.checkBoxChartGridlineX.DbBoolenValue = "N";
            this.checkBoxChartGridlineX.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxChartGridlineX.Location = new System.Drawing.Point(8, 256);
            this.checkBoxChartGridlineX.Name = "checkBoxChartGridlineX";
            this.checkBoxChartGridlineX.Size = new System.Drawing.Size(160, 20);
            this.checkBoxChartGridlineX.TabIndex = 96;
            this.checkBoxChartGridlineX.Text = "Rácsvonal X Tengely";
            // 
            // comboboxChartBackColor
            // 
            this.comboboxChartBackColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboboxChartBackColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxChartBackColor.ItemHeight = 15;
            this.comboboxChartBackColor.Items.AddRange(new object[] {
            System.Drawing.Color.White,
            System.Drawing.Color.LightGray,
            System.Drawing.Color.Silver,
            System.Drawing.Color.DarkGray,
            System.Drawing.Color.Gray,
            System.Drawing.Color.Black,
            System.Drawing.Color.PowderBlue,
            System.Drawing.Color.LightBlue,
            System.Drawing.Color.SkyBlue,
            System.Drawing.Color.SteelBlue,
            System.Drawing.Color.MediumBlue,
            System.Drawing.Color.Cyan,
            System.Drawing.Color.DarkCyan,
            System.Drawing.Color.RoyalBlue,
            System.Drawing.Color.Blue,
            System.Drawing.Color.Navy,
            System.Drawing.Color.DarkBlue,
            System.Drawing.Color.Indigo,
            System.Drawing.Color.Plum,
            System.Drawing.Color.BlueViolet,
            System.Drawing.Color.Purple,
            System.Drawing.Color.PeachPuff,
            System.Drawing.Color.BlanchedAlmond,
            System.Drawing.Color.Khaki,
            System.Drawing.Color.DarkKhaki,
            System.Drawing.Color.SandyBrown,
            System.Drawing.Color.Olive,
            System.Drawing.Color.Brown,
            System.Drawing.Color.LightGreen,
            System.Drawing.Color.SeaGreen,
            System.Drawing.Color.LawnGreen,
            System.Drawing.Color.Green,
            System.Drawing.Color.DarkGreen,
            System.Drawing.Color.Yellow,
            System.Drawing.Color.Gold,
            System.Drawing.Color.YellowGreen,
            System.Drawing.Color.Orange,
            System.Drawing.Color.DarkOrange,
            System.Drawing.Color.OrangeRed,
            System.Drawing.Color.LightPink,
            System.Drawing.Color.HotPink,
            System.Drawing.Color.Pink,
            System.Drawing.Color.Coral,
            System.Drawing.Color.Red,
            System.Drawing.Color.DarkRed,
            System.Drawing.Color.Firebrick});
            this.comboboxChartBackColor.Location = new System.Drawing.Point(8, 184);
            this.comboboxChartBackColor.MaxDropDownItems = 5;
            this.comboboxChartBackColor.Name = "comboboxChartBackColor";
            this.comboboxChartBackColor.SelectedColorName = "";
            this.comboboxChartBackColor.Size = new System.Drawing.Size(160, 21);
            this.comboboxChartBackColor.TabIndex = 94;
            // 
            // labelChartInteriorColor
            // 
            this.labelChartInteriorColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartInteriorColor.Location = new System.Drawing.Point(176, 168);
            this.labelChartInteriorColor.Name = "labelChartInteriorColor";
            this.labelChartInteriorColor.Size = new System.Drawing.Size(144, 16);
            this.labelChartInteriorColor.TabIndex = 93;
            this.labelChartInteriorColor.Text = "Grafikon Színe";
            // 
            // labelChartBackColor
            // 
            this.labelChartBackColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartBackColor.Location = new System.Drawing.Point(8, 168);
            this.labelChartBackColor.Name = "labelChartBackColor";
            this.labelChartBackColor.Size = new System.Drawing.Size(108, 16);
            this.labelChartBackColor.TabIndex = 92;
            this.labelChartBackColor.Text = "Háttér Színe";
            // 
            // buttonChartFilter
            // 
            this.buttonChartFilter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonChartFilter.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonChartFilter.ImageIndex = 1;
            this.buttonChartFilter.Location = new System.Drawing.Point(344, 112);
            this.buttonChartFilter.Name = "buttonChartFilter";
            this.buttonChartFilter.Size = new System.Drawing.Size(24, 24);
            this.buttonChartFilter.TabIndex = 91;
            this.buttonChartFilter.Visible = false;
            // 
            // buttonOpenChartBackground
            // 
            this.buttonOpenChartBackground.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOpenChartBackground.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonOpenChartBackground.ImageIndex = 6;
            this.buttonOpenChartBackground.Location = new System.Drawing.Point(176, 232);
            this.buttonOpenChartBackground.Name = "buttonOpenChartBackground";
            this.buttonOpenChartBackground.Size = new System.Drawing.Size(24, 24);
            this.buttonOpenChartBackground.TabIndex = 89;
            this.buttonOpenChartBackground.Click += new System.EventHandler(this.buttonOpenChartBackground_Click);
            // 
            // labelChartBackground
            // 
            this.labelChartBackground.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartBackground.Location = new System.Drawing.Point(176, 216);
            this.labelChartBackground.Name = "labelChartBackground";
            this.labelChartBackground.Size = new System.Drawing.Size(104, 16);
            this.labelChartBackground.TabIndex = 88;
            this.labelChartBackground.Text = "Háttérkép";
            // 
            // labelChartOwner
            // 
            this.labelChartOwner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartOwner.Location = new System.Drawing.Point(8, 56);
            this.labelChartOwner.Name = "labelChartOwner";
            this.labelChartOwner.Size = new System.Drawing.Size(104, 18);
            this.labelChartOwner.TabIndex = 87;
            this.labelChartOwner.Text = "Tulajdonosa";
            // 
            // textboxChartOwner
            // 
            this.textboxChartOwner.Enabled = false;
            this.textboxChartOwner.Location = new System.Drawing.Point(8, 72);
            this.textboxChartOwner.Name = "textboxChartOwner";
            this.textboxChartOwner.Size = new System.Drawing.Size(186, 20);
            this.textboxChartOwner.TabIndex = 86;
            // 
            // comboboxChartFilter
            // 
            this.comboboxChartFilter.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboboxChartFilter.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboboxChartFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboboxChartFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxChartFilter.DropDownWidth = 330;
            this.comboboxChartFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboboxChartFilter.ImageList = null;
            this.comboboxChartFilter.Location = new System.Drawing.Point(8, 112);
            this.comboboxChartFilter.Name = "comboboxChartFilter";
            this.comboboxChartFilter.SelectedValue_TypeSafe = null;
            this.comboboxChartFilter.SelectedValueType = null;
            this.comboboxChartFilter.Size = new System.Drawing.Size(330, 21);
            this.comboboxChartFilter.TabIndex = 85;
            this.comboboxChartFilter.ValueMemberType = null;
            // 
            // labelChartFilter
            // 
            this.labelChartFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartFilter.Location = new System.Drawing.Point(8, 96);
            this.labelChartFilter.Name = "labelChartFilter";
            this.labelChartFilter.Size = new System.Drawing.Size(104, 16);
            this.labelChartFilter.TabIndex = 84;
            this.labelChartFilter.Text = "Társított Szűrők";
            // 
            // labelChartName
            // 
            this.labelChartName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChartName.Location = new System.Drawing.Point(8, 8);
            this.labelChartName.Name = "labelChartName";
            this.labelChartName.Size = new System.Drawing.Size(104, 20);
            this.labelChartName.TabIndex = 83;
            this.labelChartName.Text = "Grafion neve";
            // 
            // comboboxChartInteriorColor
            // 
            this.comboboxChartInteriorColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboboxChartInteriorColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxChartInteriorColor.ItemHeight = 15;
            this.comboboxChartInteriorColor.Items.AddRange(new object[] {
            System.Drawing.Color.White,
            System.Drawing.Color.LightGray,
            System.Drawing.Color.Silver,
            System.Drawing.Color.DarkGray,
            System.Drawing.Color.Gray,
            System.Drawing.Color.Black,
            System.Drawing.Color.PowderBlue,
            System.Drawing.Color.LightBlue,
            System.Drawing.Color.SkyBlue,
            System.Drawing.Color.SteelBlue,
            System.Drawing.Color.MediumBlue,
            System.Drawing.Color.Cyan,
            System.Drawing.Color.DarkCyan,
            System.Drawing.Color.RoyalBlue,
            System.Drawing.Color.Blue,
            System.Drawing.Color.Navy,
            System.Drawing.Color.DarkBlue,
            System.Drawing.Color.Indigo,
            System.Drawing.Color.Plum,
            System.Drawing.Color.BlueViolet,
            System.Drawing.Color.Purple,
            System.Drawing.Color.PeachPuff,
            System.Drawing.Color.BlanchedAlmond,
            System.Drawing.Color.Khaki,
            System.Drawing.Color.DarkKhaki,
            System.Drawing.Color.SandyBrown,
            System.Drawing.Color.Olive,
            System.Drawing.Color.Brown,
            System.Drawing.Color.LightGreen,
            System.Drawing.Color.SeaGreen,
            System.Drawing.Color.LawnGreen,
            System.Drawing.Color.Green,
            System.Drawing.Color.DarkGreen,
            System.Drawing.Color.Yellow,
            System.Drawing.Color.Gold,
            System.Drawing.Color.YellowGreen,
            System.Drawing.Color.Orange,
            System.Drawing.Color.DarkOrange,
            System.Drawing.Color.OrangeRed,
            System.Drawing.Color.LightPink,
            System.Drawing.Color.HotPink,
            System.Drawing.Color.Pink,
            System.Drawing.Color.Coral,
            System.Drawing.Color.Red,
            System.Drawing.Color.DarkRed,
            System.Drawing.Color.Firebrick});
            this.comboboxChartInteriorColor.Location = new System.Drawing.Point(176, 184);
            this.comboboxChartInteriorColor.MaxDropDownItems = 5;
            this.comboboxChartInteriorColor.Name = "comboboxChartInteriorColor";
            this.comboboxChartInteriorColor.SelectedColorName = "";
            this.comboboxChartInteriorColor.Size = new System.Drawing.Size(160, 21);
            this.comboboxChartInteriorColor.TabIndex = 95;
            // 
            // groupboxChartSeries
            // 
            this.groupboxChartSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupboxChartSeries.Controls.Add(this.gridControlSeries4Chart);
            this.groupboxChartSeries.Location = new System.Drawing.Point(4, 276);
            this.groupboxChartSeries.Name = "groupboxChartSeries";
            this.groupboxChartSeries.Size = new System.Drawing.Size(746, 271);
            this.groupboxChartSeries.TabIndex = 63;
            this.groupboxChartSeries.TabStop = false;
            this.groupboxChartSeries.Text = "Görbék";
            // 
            // gridControlSeries4Chart
            // 
            this.gridControlSeries4Chart.AlwaysInvisible = false;
            this.gridControlSeries4Chart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridControlSeries4Chart.ClientInfo = null;
            this.gridControlSeries4Chart.ClientView = null;
            this.gridControlSeries4Chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlSeries4Chart.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.gridControlSeries4Chart.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.gridControlSeries4Chart.HasGroupByRow = false;
            this.gridControlSeries4Chart.HasInsertionRow = true;
            this.gridControlSeries4Chart.HasSumRow = true;
            this.gridControlSeries4Chart.HasTitleRow = true;
            this.gridControlSeries4Chart.Location = new System.Drawing.Point(3, 16);
            this.gridControlSeries4Chart.Name = "gridControlSeries4Chart";
            this.gridControlSeries4Chart.RowSelectorPane.Font = (System.Drawing.Font)(new System.Drawing.Font("Microsoft Sans Serif", 12F));
            this.gridControlSeries4Chart.RowSelectorPane.Width = 32;
            this.gridControlSeries4Chart.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlSeries4Chart.Size = new System.Drawing.Size(740, 252);
            this.gridControlSeries4Chart.TabIndex = 1;
            this.gridControlSeries4Chart.Visible = false;
            this.gridControlSeries4Chart.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlSeries4Chart_InitializingNewDataRow);
            // 
            // CSChartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelMain);
            this.Name = "CSChartView";
            this.Size = new System.Drawing.Size(750, 550);
            this.panelMain.ResumeLayout(false);
            this.panelChart.ResumeLayout(false);
            this.panelChart.PerformLayout();
            this.groupboxChartSeries.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSeries4Chart)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		#region Public Accessors

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public DataTable DataTableSeries
        {
            set
            {
                // Set-only. The table is kept so that the DataTable setter can bind the same list
                // later.
                this.dataTableSeries = value;
                gridControlSeries4Chart.BeginInit();
                
                // The "SERIES_ID >= 0" filter leaves negative IDs out of the combo's choices.
                gridControlSeries4Chart.BindComboDatasource("SERIES_ID", dataTableSeries, "SERIES_NAME", "SERIES_ID", "SERIES_ID >= 0", false);                    
                
                // Rebinding can reset the grid's view, so the current chart's filter is applied
                // again. For example, CHART_ID 12 gives "CHART_ID = 12".
                if (this.CurrentRow != null && gridControlSeries4Chart.DataView != null)
                {
                    gridControlSeries4Chart.DataView.RowFilter = "CHART_ID = " + Convert.ToInt32(this.CurrentRow["CHART_ID"]).ToString();
                }
                
                gridControlSeries4Chart.EndInit();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override DataTable DataTable
        {
            get
            {
                return base.DataTable;
            }
            set
            {
                base.DataTable = value;

                // A null table only clears the base binding. A non-null one must belong to a
                // DataSet, because the series table is looked up and added there.
                if(value != null)
                {
                    DataTable tableSeriesOfAChart = value.DataSet.Tables["series of the chart"];
                    // The series table is created once per DataSet and reused on later sets, so
                    // series rows that are already loaded survive a rebind.
                    if (tableSeriesOfAChart == null)
                    {
                        tableSeriesOfAChart = Calmelix.Core.ClientViews.Instance.ClientViewCollection["SERIES4CHART", "CORE"].GenerateDataTableSchema("series of the chart");
                        // The key on SERIES_ID and CHART_ID lets a series appear in many charts
                        // but only once in each chart.
                        tableSeriesOfAChart.PrimaryKey = new DataColumn[] { tableSeriesOfAChart.Columns["SERIES_ID"], tableSeriesOfAChart.Columns["CHART_ID"] };

                        value.DataSet.Tables.Add(tableSeriesOfAChart);
                        tableSeriesOfAChart.DefaultView.Sort = "PRIORITY";
                    }
    				
				
                    //Series of the chart
                    this.gridControlSeries4Chart.ClientView = Calmelix.Core.ClientViews.Instance.ClientViewCollection["SERIES4CHART", "CORE"];
                    // The grid shows every chart's series from the shared table. Only the
                    // RowFilter set on position change narrows it to one chart.
                    this.gridControlSeries4Chart.DataTable = tableSeriesOfAChart;
                    this.gridControlSeries4Chart.DataView.Sort = "PRIORITY";

                    // Uses whatever dataTableSeries holds at this moment. Setting DataTableSeries
                    // afterwards binds the combo again with the list.
                    gridControlSeries4Chart.BindComboDatasource("SERIES_ID", this.dataTableSeries, "SERIES_NAME", "SERIES_ID", "SERIES_ID >= 0", false);
                }

            }
        }

        public ArrayList FiltersComboImageItemList
        {
            get
            {
                return this.filtersComboImageItemList;
            }
            set
            {
                this.filtersComboImageItemList = value;
				
                if(this.filtersComboImageItemList != null)
                {
                    // Both filter combos get the same list with a leading blank item whose value
                    // is DBNull, so FILTER_ID and FILTER_ID2 can be left empty.
                    this.comboboxChartFilter.FillComboWithArrayList(
                        this.FiltersComboImageItemList, 
                        "Text", 
                        "ItemID", 
                        new Calmelix.Core.Controls.ComboBoxImageItem(DBNull.Value, string.Empty, -1, string.Empty));
                    this.comboboxChartFilter2.FillComboWithArrayList(
                        this.FiltersComboImageItemList, 
                        "Text", 
                        "ItemID", 
                        new Calmelix.Core.Controls.ComboBoxImageItem(DBNull.Value, string.Empty, -1, string.Empty));
                }
            }
        }
     
              
		#endregion

        #region Public Methods

        public override void FinishEditing()
        {
            base.FinishEditing();
            // The base class finishes its own edits first, then the grid commits any pending
            // series cell edit.
            this.gridControlSeries4Chart.FinishEditing();
        }
		/// <summary>
		/// Inicializálja a megérkező DataRow-t, kolos oszlopofkt beállítja stb.
		/// </summary>
		/// <param name="chartRow"></param>
		protected override void InitializeNewRow(DataRow chartRow)
		{
			// The name is the localized prefix followed by the ID, so chart 7 gets the prefix
			// followed by "7". CHART_ID must already be set when this runs.
			chartRow["CHART_NAME"] = Calmelix.Core.Log.Instance.GetClientMessage("Új grafikon ")+ chartRow["CHART_ID"].ToString();
			// Both the creator and the user are the impersonated employee, not necessarily the
			// logged-in one.
			chartRow["CREATOR_EMPLOYEE_ID"] = Calmelix.Core.Settings.Instance.ImpersonatedEmployeeId;
			chartRow["USER_EMPLOYEE_ID"] = Calmelix.Core.Settings.Instance.ImpersonatedEmployeeId;
			chartRow["CREATOR_EMPLOYEE_NAME"] = "";

			chartRow["CHART_TITLE"] = string.Empty;
			chartRow["CHART_BORDER"] = Calmelix.Core.Log.Instance.GetClientMessage("Domborított");
			// Colors are stored as names. Both defaults appear in the picker lists, so
			// Color.FromName in OnPosition_Changed finds a matching item.
			chartRow["CHART_BACKGROUND_COLOR"] = "BlanchedAlmond";
			chartRow["CHART_INTERIOR_COLOR"] = "White";
			// Gridline flags are "Y"/"N" strings, and only "Y" checks the box.
			chartRow["CHART_GRIDLINE_X"] = "N";
			chartRow["CHART_GRIDLINE_Y"] = "Y";
		}



        public override void Copy(object sender, System.EventArgs e)
        {
        }
     
        #endregion

		


		#region Events handling
		//override
		protected override void OnPosition_Changed(object sender, System.EventArgs e)
		{
			// With no rows, the whole view is disabled and none of the per-row syncing below runs.
			if(this.BindingContext[dataview].Count == 0)
			{
				this.Enabled = false;
			}
			else
			{
				this.Enabled = true;

				// Any value other than "Y", including DBNull, which Convert.ToString turns into an
				// empty string, leaves the box unchecked.
				this.checkBoxChartGridlineX.Checked =   Convert.ToString(this.CurrentRow["CHART_GRIDLINE_X"]) == "Y";
				this.checkBoxChartGridlineY.Checked =   Convert.ToString(this.CurrentRow["CHART_GRIDLINE_Y"]) == "Y";

				// The selection is made by Color value, so a stored name has to match one of the
				// listed colors for an item to be selected.
				this.comboboxChartBackColor.SelectedItem = Color.FromName(Convert.ToString(CurrentRow["CHART_BACKGROUND_COLOR"]));
				this.comboboxChartInteriorColor.SelectedItem = Color.FromName(Convert.ToString(CurrentRow["CHART_INTERIOR_COLOR"]));
				this.comboboxChartBorder.SelectedItem = Convert.ToString(CurrentRow["CHART_BORDER"]);


                // Checks the cached series rows for this chart. A chart with no series in the
                // cache, including a chart that really has none, is queried again on every visit.
                DataRow[] rowsSeriesOfTheChart = this.DataTable.DataSet.Tables["series of the chart"].Select("CHART_ID = " + Convert.ToInt32(CurrentRow["CHART_ID"]).ToString());
      
                this.gridControlSeries4Chart.BeginInit();

                if (rowsSeriesOfTheChart.Length == 0)
                {
                    // The view parameter must be set before GetSQLResult, which then loads this
                    // chart's series into the shared table.
                    Calmelix.Core.DataLayer.Instance.SetViewParam("VP_CHARTS_SERIES_ID_LIST", "CHART_ID", Convert.ToInt32(CurrentRow["CHART_ID"]));
                    Calmelix.Core.DataLayer.Instance.GetSQLResult(Calmelix.Core.ChartIO.clientInfoSeries4Chart_, this.DataTable.DataSet.Tables["series of the chart"], false);
                }

                // Filtering after the load lets newly fetched rows appear. BeginInit and EndInit
                // wrap the whole update.
                this.gridControlSeries4Chart.DataView.RowFilter = "CHART_ID = " + Convert.ToInt32(CurrentRow["CHART_ID"]).ToString();
      
                this.gridControlSeries4Chart.EndInit();
            }
		}
        
        private void gridControlSeries4Chart_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
        {
            // The priority default is written as the string "10". CHART_ID links the new series to
            // the chart being edited, which is needed for the composite key and the RowFilter.
            e.DataRow.Cells["PRIORITY"].Value = "10";
            e.DataRow.Cells["CHART_ID"].Value = this.CurrentRow["CHART_ID"];
        }
  
        private void buttonOpenChartBackground_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openBackgroundFileDialog = new OpenFileDialog();
            // The dialog title is a fixed literal, not a localized message.
            openBackgroundFileDialog.Title = "Fénykép Csatolása";
			
			// Pending edits are saved before the dialog opens. The image itself is written
			// separately through UpdateChartBackGroundImage.
			this.ParentTabBase.SaveDataSet(sender, e);
            if(this.CurrentRow != null)
            {
                
                DataRow chartRow = this.CurrentRow;
                // Cancelling the dialog clears the background image, both in the database and in
                // the row.
                if (openBackgroundFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // BeginJob is paired with EndJob in the finally block, so the job is
                        // closed on success and on error alike.
                        Calmelix.Core.Log.Instance.BeginJob("Query-00459337");
                        byte[] imageByte;
                        using (FileStream fileStreamBackground = new FileStream(openBackgroundFileDialog.FileName, FileMode.Open, FileAccess.Read))
                        {
                            // The whole file is read into memory, and its length is cast to int
                            // for the Read call.
                            imageByte = new byte[fileStreamBackground.Length];
                            fileStreamBackground.Read(imageByte, 0, (int)fileStreamBackground.Length);
                        }
                        // Decoding the bytes as an Image checks that the file is a readable
                        // picture. If it throws, neither the row nor the database has been changed
                        // yet.
                        Image image = Image.FromStream(new MemoryStream(imageByte));
                        chartRow["CHART_BACKGROUND_IMAGE"] = imageByte;
                        Calmelix.Core.DataLayer.Instance.UpdateChartBackGroundImage(chartRow["CHART_ID"], imageByte);
                    }
                    catch (Exception error)
                    {
                        // Failures raised by System.Drawing, such as an unrecognized image format,
                        // produce a user warning. Any other failure goes to the general exception
                        // handler.
                        if (error.Source == "System.Drawing")
                        {
                            Calmelix.Core.Log.Instance.NotifyUser("Query-00459922", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        else
                        {
                            Calmelix.Core.Log.Instance.HandleException(error);
                        }
                    }
                    finally
                    {
                        Calmelix.Core.Log.Instance.EndJob();
                    }
                }
                else
                {
                    Calmelix.Core.DataLayer.Instance.UpdateChartBackGroundImage(chartRow["CHART_ID"], DBNull.Value);
                    chartRow["CHART_BACKGROUND_IMAGE"] = DBNull.Value;
                }
            }
        }

        private void buttonDisplayChart_Click(object sender, System.EventArgs e)
        {
			
			// Saving first means series rows that were just entered are persisted before the chart
			// is drawn.
			this.ParentTabBase.SaveDataSet(sender, e);
			
            if(this.CurrentRow != null)
            {
                try
                {
                    int chartId = Convert.ToInt32(this.CurrentRow["CHART_ID"]);
                    // The chart is only displayed when the local table holds at least one series
                    // row for it. Otherwise the user gets a notice instead.
                    if(this.DataTable.DataSet.Tables["series of the chart"].Select("CHART_ID = "+chartId.ToString()).Length != 0)
                    {
                        ChartManager2.DisplayChart(chartId, false);
                    }
                    else
                    {
                        Calmelix.Core.Log.Instance.NotifyUser("Query-00455976", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                catch(Exception error)
                {
                    Calmelix.Core.Log.Instance.HandleException(error);  
                }
                finally
                {
                    Calmelix.Core.Log.Instance.EndJob();
                }
            }
        }
		#endregion

	}
}
