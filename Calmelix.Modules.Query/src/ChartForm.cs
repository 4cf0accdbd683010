/*
 * Shows stored data as a chart on one tab and as a grid on another, in three ways: one series, one
 * saved chart made of several series, or a presentation that steps through a list of charts. Each
 * Display method fills DataSets through the inherited DataAdapter. InitializeChart and
 * FormatSeries then style the chart from the stored settings, and InitializeTitle,
 * InitializeLegend and InitializeFooter add the texts. The grid gets a copy of the same data the
 * chart is bound to. In presentation mode, mouse clicks on the chart or the grid move slidePos
 * through NextSlide and PrevSlide, and each move calls DisplayChart.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using DataRow = System.Data.DataRow;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using SysaVo.ChartFX;

namespace Calmelix.Modules.Query
{
/// <summary>
/// Tab form that hosts a single chart control and a single grid and reloads both each time a
/// Display method is called.
/// </summary>
public class ChartForm : TabBase
{
	#region Declarations
	#region Enums
	/// <summary>
	/// FormatSeries only tests for Chart; series and Presentation are styled the same way.
	/// </summary>
	public enum Modes {series, Chart, Presentation};
	#endregion
	#region Controls
	private System.Windows.Forms.MainMenu menuChart;
	private Calmelix.Core.Controls.CSDataGrid gridControl;
	private SysaVo.ChartFX.Chart chart;
	private System.ComponentModel.IContainer components;
	#endregion
	#region Labels
	public string Title
	{
		get { return this.Text; }
		set { this.Text = value; }
	}
	#endregion
	#region Clientes
	/// <summary>
	/// Looked up once per form instance from the shared collection by key; each Select and
	/// DataSource pair is joined into the queries below.
	/// </summary>
	private ClientInfo       clientInfoSeries_        = ClientInfos.Instance.ClientInfoCollection["SERIES"];
	private ClientInfo       clientInfoSeries4Grid_   = ClientInfos.Instance.ClientInfoCollection["GRID_FOR_SERIES"];
	private ClientInfo       clientInfoCharts_        = ClientInfos.Instance.ClientInfoCollection["CHARTS"];
	private ClientInfo       clientInfoCharts4Grid_   = ClientInfos.Instance.ClientInfoCollection["GRID_FOR_CHARTS"];
	private ClientInfo       clientInfoPresentations_ = ClientInfos.Instance.ClientInfoCollection["PRESENTATIONS"];
	private ClientInfo       clientInfoCharts4Presentation_ = ClientInfos.Instance.ClientInfoCollection["CHARTS4PRESENTATION"];
	/// <summary>
	/// Replaced on every DisplayChart call by a view whose columns follow the series of the loaded
	/// chart.
	/// </summary>
	private ClientView       clientViewCharts = new ClientView();

	/// <summary>
	/// Grid column layout used only for the single-series grid in InitializeGrid4Series.
	/// </summary>
	ClientView clientViewSeries4Grid_ = ClientViews.Instance.ClientViewCollection["SERIESDATA", "CORE"];

	#endregion
	#region Properties
	/// <summary>
	/// Read by InitializeFooter; clear it before calling a Display method to leave out the user,
	/// time and application lines.
	/// </summary>
	public bool hasFooter = true;
	#endregion
	#region MyRegion
	/// <summary>
	/// datasetSeries is shared by single-series and chart mode, and InitializeLegend reads its
	/// VP_EMPLOYEES_SERIES table in both.
	/// </summary>
	private DataSet	         datasetSeries                = new DataSet();
	private DataSet	         datasetSeriesData            = new DataSet();
	private DataSet	         datasetSeriesData4Grid       = new DataSet();
	private DataSet	         datasetCharts                = new DataSet();
	private DataSet	         datasetChartsData            = new DataSet();
	private DataSet	         datasetChartsData4Grid       = new DataSet();
	private DataSet          datasetPresentations         = new DataSet();
	private DataSet          datasetCharts4Presentation   = new DataSet();
	#endregion
	#region Arraylist
	private ArrayList series = new ArrayList();
	private ArrayList charts   = new ArrayList();

	/// <summary>
	/// Index of the next presentation row that NextSlide will show; it starts at 0.
	/// </summary>
	private int slidePos; 
	#endregion
	#endregion
	#region Windows Form

	#region public ChartForm()
	public ChartForm()
	{
		InitializeComponent();

		// Overrides the designer value set in InitializeComponent, so it must run after it.
		ComboBoxFilter_Visible = false;

		RemoveTab("view");

		gridControl.HasTitleRow = false;
		gridControl.HasGroupByRow = false;

		// Each RemoveAt shifts the later buttons left, so every index counts positions after the
		// removals above it; reordering these calls would remove different buttons.
		chart.ToolBarObj.RemoveAt(0);
		chart.ToolBarObj.RemoveAt(2);
		chart.ToolBarObj.RemoveAt(2);
		chart.ToolBarObj.RemoveAt(3);
		chart.ToolBarObj.RemoveAt(5);
		chart.ToolBarObj.RemoveAt(7);
		chart.ToolBarObj.RemoveAt(8);
		chart.ToolBarObj.RemoveAt(10);
		chart.ToolBarObj.RemoveAt(10);
		chart.ToolBarObj.RemoveAt(10);

		// Index 1 is removed twice, so the two sub-commands that start at position 1 go away.
		chart.Commands[29460].RemoveSubCommand(1);
		chart.Commands[29460].RemoveSubCommand(1);

		// Each caption is passed through GetClientMessage, so the text shown comes from the client
		// message lookup.
		chart.Commands[29460].Text = Log.Instance.GetClientMessage("Másolás a vágólapra");
		chart.Commands[29464].Text = Log.Instance.GetClientMessage(".bmp formátumban");
		chart.Commands[29443].Text = Log.Instance.GetClientMessage("Nyomtatás");
		chart.Commands[29520].Text = Log.Instance.GetClientMessage("Simítás be/ki");
		chart.Commands[29522].Text = Log.Instance.GetClientMessage("Forgatás az Y tengely körül");
		chart.Commands[29523].Text = Log.Instance.GetClientMessage("Forgatás az X tengely körül");
		chart.Commands[29469].Text = Log.Instance.GetClientMessage("Pont címkék be/ki");
		chart.Commands[29454].Text = Log.Instance.GetClientMessage("Felirat be/ki");

		SetClientUIProperties("ChartForm", false);
	}
	#endregion
	#region protected override void Dispose(bool disposing)
	protected override void Dispose(bool disposing)
	{
		if (disposing)
			if (components != null)
				components.Dispose();
		base.Dispose(disposing);
	}
	#endregion

	#endregion
	#region Methods
	#region public override void OnTabBaseActivate()
	public override void OnTabBaseActivate()
	{
		MainForm.Instance.mainMenuItemRecord.Visible = false;
		MainForm.Instance.mainMenuItemChart.Visible = true;

		// Paired with the -= in OnTabBaseLeave; delegates to the same method on the same instance
		// compare equal, so the leave call detaches this handler.
		MainForm.Instance.checkMenuItemToolBar.CheckedChanged += new EventHandler(this.checkMenuItemToolBar_CheckedChanged);

		base.OnTabBaseActivate();
	}
	#endregion
	#region public override void OnTabBaseLeave()
	public override void OnTabBaseLeave()
	{
		MainForm.Instance.mainMenuItemRecord.Visible = true;
		MainForm.Instance.mainMenuItemChart.Visible = false;

		MainForm.Instance.checkMenuItemToolBar.CheckedChanged -= new EventHandler(this.checkMenuItemToolBar_CheckedChanged);
		
		base.OnTabBaseLeave();
	}
	#endregion

	#region public void InitializeChart()
	/// <summary>
	/// Needs datasetCharts to already hold a VP_EMPLOYEES_CHARTS row; with no rows, Rows[0] throws,
	/// and DisplayChart's catch logs it.
	/// </summary>
	public void InitializeChart()
	{
		// Pár alapüzem alsó toolbarral.
		chart.ToolBarObj.Visible = MainForm.Instance.checkMenuItemToolBar.Checked;
		chart.MenuBarObj.Visible = false;
		chart.ContextMenus = false;
		chart.BackgroundImage = null;
		chart.DataEditorObj.Docked = Docked.Top| Docked.Bottom | Docked.Left | Docked.Right;
		chart.DataEditorObj.AutoSize = true;
		chart.DataEditor = false;
		DataRow chartRow = datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0];

		chart.AxisX.LabelsFormat.Format = AxisFormat.Date;
		chart.AxisX.LabelsFormat.CustomFormat = Settings.Instance.DateFormat;
		chart.AxisY.LabelsFormat.Format = AxisFormat.Number;
		// For example CurrencyDigits 2 gives "N2", a number with group separators and two
		// decimals.
		chart.AxisY.LabelsFormat.CustomFormat = "N" + Convert.ToString(Settings.Instance.CurrencyDigits);

		chart.AxisX.Gridlines = (Convert.ToString(chartRow["CHART_GRIDLINE_X"]) == "Y");
		chart.AxisY.Gridlines = (Convert.ToString(chartRow["CHART_GRIDLINE_Y"]) == "Y");
		// Color.FromName resolves the stored text, so the column is expected to hold a known color
		// name.
		chart.BackColor = Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"]));
		// An alpha of 100 out of 255 makes the plot interior partly transparent over the
		// background.
		chart.InsideColor = Color.FromArgb(100, Color.FromName(Convert.ToString(chartRow["CHART_INTERIOR_COLOR"])));
		// Set before the comparisons so that a CHART_BORDER value matching none of the labels
		// below still gets this border.
		chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.UpSlopeMedium, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		// Stored values are compared with the localized label text, so they must match what
		// GetClientMessage returns.
		if (Convert.ToString(chartRow["CHART_BORDER"]) == Log.Instance.GetClientMessage("Domborított"))
		{
			chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.UpSlopeMedium, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		}
		else if (Convert.ToString(chartRow["CHART_BORDER"]) == Log.Instance.GetClientMessage("Beágyazott"))
		{
			chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.DownSlopeMedium, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		}
		else if (Convert.ToString(chartRow["CHART_BORDER"]) == Log.Instance.GetClientMessage("Vonalak"))
		{
			chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.Bost, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		}
		else if (Convert.ToString(chartRow["CHART_BORDER"]) == Log.Instance.GetClientMessage("Koloniális"))
		{
			chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.Post, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		}
		else if (Convert.ToString(chartRow["CHART_BORDER"]) == Log.Instance.GetClientMessage("Boltíves"))
		{
			chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.DoubleLayerMedium, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		}
		else if (Convert.ToString(chartRow["CHART_BORDER"]) == Log.Instance.GetClientMessage("Csavarok"))
		{
			chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.Screw, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		}
		else if (Convert.ToString(chartRow["CHART_BORDER"]) == Log.Instance.GetClientMessage("Dia"))
		{
			chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(SysaVo.ChartFX.Borders.ImageBorderType.File, Color.FromName(Convert.ToString(chartRow["CHART_BACKGROUND_COLOR"])));
		}
	}
	#endregion
	#region private void InitializeGrid4Series()
	/// <summary>
	/// The grid gets a Copy of the data, so sorting or editing in the grid leaves the table bound
	/// to the chart unchanged.
	/// </summary>
	private void InitializeGrid4Series()
	{
		gridControl.DataSet = datasetSeriesData.Copy();
		gridControl.ClientInfo = clientInfoSeries4Grid_;
		gridControl.ClientView = clientViewSeries4Grid_;
		gridControl.AutoFitColumns();	
	}
	#endregion

	#region public void DisplaySeries(int series_id)
	public void DisplaySeries(int series_id)
	{
		try
		{
			chart.ClearData(ClearDataFlag.All);

			// Pár alapüzem alsó toolbarral.
			chart.ToolBarObj.Visible = MainForm.Instance.checkMenuItemToolBar.Checked;
			chart.MenuBarObj.Visible = false;
			chart.ContextMenus = false;
			chart.BackgroundImage = null;
			chart.DataEditorObj.Docked = Docked.Top| Docked.Bottom | Docked.Left | Docked.Right;
			chart.DataEditorObj.AutoSize = true;
			chart.DataEditor = false;


			// The placeholder is replaced by the integer's text on the next line.
			DataAdapter.SelectCommand.CommandText = clientInfoSeries_.Select + " "
				                                    + clientInfoSeries_.DataSource + " WHERE SERIES_ID = <series_id>";
			DataAdapter.SelectCommand.CommandText = DataAdapter.SelectCommand.CommandText.Replace("<series_id>", Convert.ToString(series_id)); 
			datasetSeries.Reset();
			// The table is later read as VP_EMPLOYEES_SERIES, so this relies on the DataSource
			// having that name.
			DataAdapter.Fill(datasetSeries, clientInfoSeries_.DataSource);

			InitializeTitle(Convert.ToString(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[0]["SERIES_NAME"]));
			// The view parameter is set before the SELECT on the same view, so this call must come
			// first.
			DataLayer.Instance.SetViewParam("VP_SERIES_DATA4CHART", "SERIES_ID", Convert.ToString(series_id));
			// Clear keeps the table schema while removing rows; datasetSeries above uses Reset,
			// which also drops its tables.
			datasetSeriesData.Clear();
			DataAdapter.SelectCommand.CommandText = "SELECT THE_DATE, THE_SUM FROM VP_SERIES_DATA4CHART";
			DataAdapter.Fill(datasetSeriesData, "VP_SERIES_DATA4CHART");
			// Runs after the fill and before the table is bound to the chart, so the chart sees
			// the corrected first date.
			CorrectSeriesData();

			chart.AxisX.LabelsFormat.Format = AxisFormat.Date;
			chart.AxisX.LabelsFormat.CustomFormat = "yyyy.MM.dd.";
			chart.AxisY.LabelsFormat.Format = AxisFormat.Number;
			chart.AxisY.LabelsFormat.CustomFormat = "N" + Convert.ToString(Settings.Instance.CurrencyDigits);
			// Indexes follow the select's column order: 0 is THE_DATE and 1 is THE_SUM.
			chart.DataType[0] = DataType.DateTime;
			chart.DataType[1] = DataType.Double;
			chart.DataSource = datasetSeriesData.Tables["VP_SERIES_DATA4CHART"];
			// Uses position 0 and Modes.series, so the VISIBLE and STACKED columns, which this
			// query does not return, are not read.
			FormatSeries(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[0], 0, Modes.series);


			InitializeGrid4Series();
			InitializeLegend();
			InitializeFooter();
		
		}
		catch(Exception e)
		{
			// Any failure is logged here, and the chart and grid keep whatever state they had
			// reached.
			Log.Instance.HandleException(e);
		}
	}
	#endregion
	#region public void DisplaySystemChart(object systemChartType, object param1, object param2, object param3)
	/// <summary>
	/// Converts the system chart lookup into a chart id, passing the three parameters and nulls for
	/// the rest. A null or non-numeric result makes Convert.ToInt32 throw, and the catch below logs
	/// it.
	/// </summary>
	public void DisplaySystemChart(object systemChartType, object param1, object param2, object param3)
	{
		try
		{
			int chart_id;
			chart_id = Convert.ToInt32(DataLayer.Instance.F_GET_SYSTEM_CHART(systemChartType, param1, param2, param3, null, null, null, null, null));

			DisplayChart(chart_id);
		}
		catch(Exception e)
		{
			Log.Instance.HandleException(e);
		}

	}
	#endregion
	#region public void DisplayChart(int chart_id)
	/// <summary>
	/// Loads one saved chart and all of its series, builds one data column per series, and binds
	/// that data to both the chart and the grid.
	/// </summary>
	public void DisplayChart(int chart_id)
	{
		try
		{
			chart.ClearData(ClearDataFlag.All);
			// Reset drops the tables left from the previous chart, including V#C_CHART_DATA;
			// otherwise the Tables.Add below would fail on a duplicate table name.
			datasetSeries.Reset();
			datasetCharts.Reset();
			datasetChartsData.Reset();

			DataAdapter.SelectCommand.CommandText = clientInfoCharts_.Select + " "
				                                      + clientInfoCharts_.DataSource + string.Format(" WHERE CHART_ID = {0}", chart_id);
			DataAdapter.Fill(datasetCharts, clientInfoCharts_.DataSource);

			DataLayer.Instance.SetViewParam("VP_CHARTS_SERIES_ID_LIST", "CHART_ID", Convert.ToString(chart_id));
			// ORDER BY SL.PRIORITY fixes the series index i that is used below for data columns,
			// DataType slots, FormatSeries positions and legend entries.
			DataAdapter.SelectCommand.CommandText = "SELECT S.SERIES_ID, S.SERIES_NAME, S.FILTER_ID, " +
				"S.CREATOR_EMPLOYEE_NAME, S.CREATOR_EMPLOYEE_ID, S.USER_EMPLOYEE_ID, S.ORIGINAL_SERIES_ID, S.SUM_DATA, " +
				"S.SUM_DATE, S.TIME_SCALE, S.START_VALUE, S.SERIES_FACTOR, S.SERIES_GALLERY, S.SERIES_COLOR, " +
				"S.SERIES_MARKER, S.SERIES_LINE_STYLE, S.SERIES_LINE_WIDTH, S.SERIES_ROLLUP, S.SERIES_CONNECT, " +
				"SL.VISIBLE, SL.STACKED " +
				"FROM VP_EMPLOYEES_SERIES S, VP_CHARTS_SERIES_ID_LIST SL " + 
				"WHERE S.SERIES_ID = SL.SERIES_ID " +
				"ORDER BY SL.PRIORITY";

			DataAdapter.Fill(datasetSeries, clientInfoSeries_.DataSource);


			// Called only after datasetCharts is filled, because it reads the chart row.
			InitializeChart();
			string title = Convert.ToString(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["CHART_NAME"]);
			#region Title explain SHARED report string reset
			// A DBNull filter id becomes -1, which marks that no filter is set.
			int filter_id;
			if (!Convert.ToBoolean(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID"].Equals(System.DBNull.Value)))
				filter_id = Convert.ToInt32(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID"]);
			else
				filter_id = -1;

			int filter_id2;
			if (!(Convert.ToBoolean(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID2"].Equals(System.DBNull.Value))))
				filter_id2 = Convert.ToInt32(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID2"]);
			else
				filter_id2 = -1;

			// All four filter pools are scanned, and every matching filter appends its name. For
			// example, chart "Sales" with FILTER_ID 5, no FILTER_ID2, and an account filter 5
			// named "North" gives "Sales - North".
			if (!(filter_id == -1 && filter_id2 == -1))
			{
				foreach(FinancialFilter ff in DataPool.Instance.FinancialFilters)
				{
					if (ff.FilterId == filter_id || ff.FilterId == filter_id2)
					{
						title += " - " + ff.FilterName;
					}
				}
				foreach(AccountFilter af in DataPool.Instance.AccountFilters)
				{
					if (af.FilterId == filter_id || af.FilterId == filter_id2)
					{
						title += " - " + af.FilterName;
					}
				}
				foreach(ItemFilter itf in DataPool.Instance.ItemFilters)
				{
					if (itf.FilterId == filter_id || itf.FilterId == filter_id2)
					{
						title += " - " + itf.FilterName;
					}
				}
				foreach(VariableFilter vf in DataPool.Instance.VariableFilters)
				{
					if (vf.FilterId == filter_id || vf.FilterId == filter_id2)
					{
						title += " - " + vf.FilterName;
					}
				}
			}
			#endregion
			InitializeTitle(title);
			LoadBackgroundImage(Convert.ToInt32(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["CHART_ID"])); 

			// The columns are THE_DATE followed by THE_SUM_<SERIES_ID> in priority order. For
			// example, series 7 and 9 give THE_DATE, THE_SUM_7 and THE_SUM_9.
			clientViewCharts = new ClientView();
			clientViewCharts.ColumnInfoCollection.Add(new ColumnInfo(string.Format("THE_DATE"), string.Empty, "Dátum", "System.DateTime", 150, 0, 0, "textbox", "yyyy.MM.dd", true, true, false, false, false));
			for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
				clientViewCharts.ColumnInfoCollection.Add(new ColumnInfo(string.Format("THE_SUM_{0}", datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_ID"]), string.Empty, datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_NAME"].ToString(), "System.Decimal", 150, 0, i, "currency", "N{0}", true, true, false, false, false));

			// The table is added to the dataset so that CorrectChartData and the chart binding can
			// find it by the name V#C_CHART_DATA.
			System.Data.DataTable dataTableChart = clientViewCharts.GenerateDataTableSchema("V#C_CHART_DATA");
			datasetChartsData.Tables.Add(dataTableChart);

			dataTableChart.DefaultView.Sort = "THE_DATE";
			io.requerySuccess = DataLayer.Instance.GetChartResult(chart_id, dataTableChart, false);
			// Runs after the result fill and before binding, so the first-date and gap fixes are
			// what the chart and grid show.
			CorrectChartData();
			chart.AxisX.LabelsFormat.Format = AxisFormat.Date;
			chart.AxisX.LabelsFormat.CustomFormat = "yyyy.MM.dd.";

			// Slot 0 is the date column and slot i + 1 is series i, which matches the column order
			// built above.
			chart.DataType[0] = DataType.DateTime;

			for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
			{
				chart.DataType[i + 1] = DataType.Double;
			}

			for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
			{
				// Modes.Chart applies VISIBLE and STACKED, which the query takes from the series
				// list.
				FormatSeries(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i], i, Modes.Chart);
			}

			// The table is bound after the series are formatted, and RecalcScale then fits the
			// axes to the new data.
			chart.DataSource = datasetChartsData.Tables["V#C_CHART_DATA"];
			chart.RecalcScale();

			gridControl.ClientView = clientViewCharts;
			gridControl.DataSet = datasetChartsData.Copy();
			gridControl.AutoFitColumns();

			InitializeLegend();
			InitializeFooter();
		
		}
		catch(Exception e)
		{
			Log.Instance.HandleException(e);
		}
	}
	#endregion
	#region public void DisplayPresentation(int presentation_id)
	/// <summary>
	/// Loads the ordered chart list for the presentation, attaches click handlers to the chart and
	/// the grid, and shows the first slide.
	/// </summary>
	public void DisplayPresentation(int presentation_id)
	{
		DataLayer.Instance.SetViewParam("VP_PRESENTATIONS_CHART_ID_LIST", "PRESENTATION_ID", Convert.ToString(presentation_id));
		DataAdapter.SelectCommand.CommandText = clientInfoCharts4Presentation_.Select + " "
			+ clientInfoCharts4Presentation_.DataSource;

		DataAdapter.Fill(datasetCharts4Presentation, clientInfoCharts4Presentation_.DataSource);

		chart.MouseUp += new MouseEventHandlerX(this.chart_MouseUp);
		gridControl.MouseUp += new MouseEventHandler(this.datagrid_MouseUp);

		// slidePos starts at 0, so this first call shows the first chart row.
		NextSlide();
	}
	#endregion
	#region public void FormatSeries(System.Data.DataRow seriesRow, int seriesPos, Modes mode)
	/// <summary>
	/// Maps the stored, localized gallery, marker and line-style labels onto the chart series at
	/// seriesPos. A value matching no label leaves that property as it was.
	/// </summary>
	public void FormatSeries(System.Data.DataRow seriesRow, int seriesPos, Modes mode)
	{
		if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Vonal"))
		{
			chart.Series[seriesPos].Gallery = Gallery.Lines;
		}
		else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Vonal + terület"))
		{
			chart.Series[seriesPos].Gallery = Gallery.Area;
		}
		else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Görbe"))
		{
			chart.Series[seriesPos].Gallery = Gallery.Curve;
		}
		else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Görbe + terület"))
		{
			chart.Series[seriesPos].Gallery = Gallery.CurveArea;
		}
		else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Henger"))
		{
			chart.Series[seriesPos].Gallery = Gallery.Bar;
		}
		else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Lépcső"))
		{
			chart.Series[seriesPos].Gallery = Gallery.Step;
		}								

		if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Nincs"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.None;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Kör"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.Circle;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Kereszt"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.Cross;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Gyémánt"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.Diamond;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Víszintes vonal"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.HorizontalLine;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Függőleges vonal"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.VerticalLine;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Háromszög"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.Triangle;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Fordított háromszög"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.InvertedTriangle;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Márvány"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.Marble;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Négyzet"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.Rect;
		}
		else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("X"))
		{
			chart.Series[seriesPos].MarkerShape = MarkerShape.X;
		}

		if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Folytonos vonal"))
		{
			chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
		}
		else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Szaggatott vonal"))
		{
			chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
		}
		else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Pont"))
		{
			chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
		}
		else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Pont vonal"))
		{
			chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
		}
		else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Pont pont vonal"))
		{
			chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
		}

		if (mode == Modes.Chart)
		{
			// VISIBLE and STACKED exist only in the DisplayChart query, so they are read only in
			// Chart mode.
			chart.Series[seriesPos].Visible = Convert.ToString(seriesRow["VISIBLE"]) == "Y";
			chart.Series[seriesPos].Stacked = Convert.ToString(seriesRow["STACKED"]) == "Y";
		}
		chart.Series[seriesPos].Color = Color.FromName(Convert.ToString(seriesRow["SERIES_COLOR"]));
		// The width goes through double and is cast to short, which truncates; for example, 2.7
		// becomes 2.
		chart.Series[seriesPos].LineWidth = (short)Convert.ToDouble(seriesRow["SERIES_LINE_WIDTH"]);			
	}
	#endregion
	/// <summary>
	/// Writes the heading into chart title slot 1 and copies it into the tab Title. Every currency
	/// other than "Saját" is appended in brackets, for example "Sales - [EUR]".
	/// </summary>
	private void InitializeTitle(string titleText)
	{
		TitleDockable title = chart.Titles[1];
		title.Gap = 10;
		if (DataPool.Instance.CurrentCurrency != "Saját")
		{
			title.Text = titleText + " - [" + DataPool.Instance.CurrentCurrency + "]";
		}
		else
		{
			title.Text = titleText;
		}
		title.Alignment = StringAlignment.Center;
		title.Font = new Font("Ariel", 14.25f, FontStyle.Regular);
		title.DockArea = DockArea.Top; 
		Title = title.Text;
	}

	/// <summary>
	/// Slot 2 holds user and time on the bottom right, and slot 3 holds the application name on the
	/// bottom left. The time is taken when the chart is displayed.
	/// </summary>
	private void InitializeFooter()
	{
		if (hasFooter)
		{
			TitleDockable header = chart.Titles[2];
			header.Gap = 10;
			header.Text = Log.Instance.GetClientMessage("Felhasználó: ") + DataLayer.Instance.UserId + 
				Log.Instance.GetClientMessage(" Idopont: ") + DateTime.Now.ToShortDateString() + 
				" " + DateTime.Now.ToLongTimeString();
			header.Alignment = StringAlignment.Far;
			header.Font = new Font("Ariel", 7f, FontStyle.Italic);
			header.DockArea = DockArea.Bottom;

			TitleDockable footer = chart.Titles[3];
			footer.Gap = 10;
			footer.Text = Log.Instance.GetClientMessage("Készítette az: ") + MainForm.Instance.AppName;
			footer.Alignment = StringAlignment.Near;
			footer.Font = new Font("Ariel", 7f, FontStyle.Italic);
			footer.DockArea = DockArea.Bottom;
		}
	}

	#region private void InitializeLegend()
	/// <summary>
	/// Legend entries are set in row order, so entry i names the series formatted at position i.
	/// </summary>
	private void InitializeLegend()
	{
		chart.SerLegBox = true;
		int i = 0;
		foreach (System.Data.DataRow row in datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows)
		{
			chart.SerLeg[i++] = Convert.ToString(row["SERIES_NAME"]);
		}
		chart.SerLegBoxObj.Docked = Docked.Left | Docked.Top;
		chart.SerLegBoxObj.Alignment = ToolAlignment.Near;
	}
	#endregion

	#region private void LoadBackgroundImage(int chart_id)
	/// <summary>
	/// Reads the chart's background BLOB through an anonymous PL/SQL block with an output
	/// parameter. A null BLOB leaves the background as InitializeChart left it, which is null.
	/// Errors are logged, and DisplayChart goes on.
	/// </summary>
	private void LoadBackgroundImage(int chart_id)
	{
		try
		{
			OracleBlob blob_value = new OracleBlob(DataLayer.Instance.Connection, false);
			Command.CommandText = "BEGIN SELECT CHART_BACKGROUND_IMAGE INTO :1 FROM VP_EMPLOYEES_CHARTS WHERE CHART_ID = :2; END;";
			Command.Parameters.Clear();
			// The parameters are added in the same order as :1 and :2 appear, because the block
			// binds them by position.
			Command.Parameters.Add(new OracleParameter("chart_background_blob", OracleDbType.Blob, blob_value, ParameterDirection.Output));
			Command.Parameters.Add(new OracleParameter("chart_id", OracleDbType.Decimal, chart_id, ParameterDirection.Input));

			Command.ExecuteNonQuery();
			if (!((OracleBlob) Command.Parameters["chart_background_blob"].Value).IsNull)
				chart.BackgroundImage = Image.FromStream(new System.IO.MemoryStream(((OracleBlob) Command.Parameters["chart_background_blob"].Value).Value));
		}
		catch(Exception ex)
		{
			Log.Instance.HandleException(ex);
		}
	} 
	#endregion

	/// <summary>
	/// Turns a first-row date of DateTime(1,1,1) into DBNull. An empty table or a DBNull date
	/// throws, and the empty catch ignores it.
	/// </summary>
	private void CorrectSeriesData()
	{
		try
		{
			if (Convert.ToDateTime(datasetSeriesData.Tables["VP_SERIES_DATA4CHART"].Rows[0]["THE_DATE"]) == new DateTime(1, 1, 1))
				datasetSeriesData.Tables["VP_SERIES_DATA4CHART"].Rows[0]["THE_DATE"] = System.DBNull.Value;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Applies the same first-date fix, then fills gaps for every series whose SERIES_CONNECT is
	/// 'Y' by copying a value into the next row when that row is null.
	/// </summary>
	private void CorrectChartData()
	{
		try
		{
			if (Convert.ToDateTime(datasetChartsData.Tables["V#C_CHART_DATA"].Rows[0]["THE_DATE"]) == new DateTime(1, 1, 1))
				datasetChartsData.Tables["V#C_CHART_DATA"].Rows[0]["THE_DATE"] = System.DBNull.Value;
		}
		catch
		{
		}

		// Because j rises, a copied value carries on through a whole run. For example, 10, null,
		// null, 12 becomes 10, 10, 10, 12. Rows are walked in stored order; the DefaultView sort
		// does not apply to Rows.
		for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
		{
			for (int j = 0; j < datasetChartsData.Tables["V#C_CHART_DATA"].Rows.Count - 1; j++)
			{
				for (int k = 0; k < datasetChartsData.Tables["V#C_CHART_DATA"].Columns.Count; k++)
				{
					string t = Convert.ToString("THE_SUM_" + datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_ID"]);
					// Convert.ToChar throws if SERIES_CONNECT is not exactly one character;
					// nothing here catches that, so DisplayChart's catch logs it.
					if (Convert.ToChar(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_CONNECT"]) == 'Y' && datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j][t] != System.DBNull.Value && datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j + 1][t] == System.DBNull.Value)
						datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j + 1][t] = datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j][t];
				}
			}
		}
	}

	#region	Navigation
	/// <summary>
	/// Shows the row at slidePos and advances, then clamps to the last index. With 3 rows,
	/// positions go 0, 1, 2, then 3, which is clamped to 2, so further clicks show the last chart
	/// again. With no rows, nothing is shown and slidePos stays 0.
	/// </summary>
	private void NextSlide()
	{
		Log.Instance.BeginJob("Query-00326107");
		if (slidePos <= (datasetCharts4Presentation.Tables[clientInfoCharts4Presentation_.DataSource].Rows.Count -1))
		{			
			DataRowCollection l = datasetCharts4Presentation.Tables[clientInfoCharts4Presentation_.DataSource].Rows;
			DisplayChart(Convert.ToInt32(l[slidePos++]["CHART_ID"]));
		}
		if (slidePos > (datasetCharts4Presentation.Tables[clientInfoCharts4Presentation_.DataSource].Rows.Count - 1))
		{
			slidePos = Math.Max(0, datasetCharts4Presentation.Tables[clientInfoCharts4Presentation_.DataSource].Rows.Count - 1); 
		}
		Log.Instance.EndJob();
	}
	/// <summary>
	/// Steps back one and shows that row, then keeps slidePos at least 1. For example, after
	/// NextSlide has shown row 1, slidePos is 2, so this shows row 1 and leaves slidePos at 1.
	/// </summary>
	private void PrevSlide()
	{
		Log.Instance.BeginJob("Query-00326719");
		if (slidePos >= 1 && slidePos <= datasetCharts4Presentation.Tables[clientInfoCharts4Presentation_.DataSource].Rows.Count)			
		{
			slidePos--;
			DisplayChart(Convert.ToInt32(datasetCharts4Presentation.Tables[clientInfoCharts4Presentation_.DataSource].Rows[slidePos]["CHART_ID"]));
		}
		if (slidePos < 1)
		{
			slidePos = 1;
		}
		Log.Instance.EndJob();
	}

	#endregion
	/// <summary>
	/// A left click moves forward and a right click moves back; other buttons do nothing.
	/// </summary>
	private void chart_MouseUp(object sender, MouseEventArgsX e)
	{
		if (e.Button == MouseButtons.Left)
		{
			NextSlide();
		}		
		else if (e.Button == MouseButtons.Right)
		{
			PrevSlide();
		}
	}

	/// <summary>
	/// Gives the grid the same slide navigation as the chart.
	/// </summary>
	private void datagrid_MouseUp(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			NextSlide();
		}		
		else if (e.Button == MouseButtons.Right)
		{
			PrevSlide();
		}
	}
	#endregion
	#region Event trigger


	/// <summary>
	/// Enables the two command ids that were given captions in the constructor again, and makes the
	/// chart toolbar follow the main menu toolbar check.
	/// </summary>
	private void checkMenuItemToolBar_CheckedChanged(object sender, EventArgs e)
	{
		chart.Commands[29522].Enabled = true;
		chart.Commands[29523].Enabled = true;

		chart.ToolBarObj.Visible = MainForm.Instance.checkMenuItemToolBar.Checked;
	}

	#endregion

	/// <summary>
	/// Puts the grid on the list tab and the chart on the filter tab. The constructor later
	/// overrides the grid's title and group-by rows and the filter combo visibility set here.
	/// </summary>
	private void InitializeComponent()
	{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
			this.menuChart = new System.Windows.Forms.MainMenu(this.components);
			this.gridControl = new Calmelix.Core.Controls.CSDataGrid();
			this.chart = new SysaVo.ChartFX.Chart();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.panel1.SuspendLayout();
			this.filter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			this.SuspendLayout();
			this.panel2.Controls.SetChildIndex(this.tabControl, 0);
			this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
			this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
			this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);
			// 
			// list
			// 
			this.list.Controls.Add(this.gridControl);
			this.list.Size = new System.Drawing.Size(778, 508);
			this.list.Text = "Adatrács";
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			// 
			// view
			// 
			this.view.Size = new System.Drawing.Size(778, 508);
			// 
			// filter
			// 
			this.filter.Controls.Add(this.chart);
			this.filter.Text = "Grafikon";
			// 
			// gridControl
			// 
			this.gridControl.AlwaysInvisible = false;
			this.gridControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControl.ClientInfo = null;
			this.gridControl.ClientView = null;
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControl.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControl.HasGroupByRow = true;
			this.gridControl.HasInsertionRow = true;
			this.gridControl.HasSumRow = true;
			this.gridControl.HasTitleRow = true;
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridControl.RowSelectorPane.Width = 32;
			this.gridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControl.Size = new System.Drawing.Size(778, 508);
			this.gridControl.TabIndex = 0;
			this.gridControl.Visible = false;
			// 
			// chart
			// 
			this.chart.AxisX.TextColor = System.Drawing.SystemColors.ControlText;
			this.chart.AxisY.TextColor = System.Drawing.SystemColors.ControlText;
			this.chart.AxisY2.TextColor = System.Drawing.SystemColors.ControlText;
			this.chart.BorderEffect = BorderEffect.Emboss;
			this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chart.Location = new System.Drawing.Point(0, 0);
			this.chart.Name = "chart";
			this.chart.NSeries = 3;
			this.chart.NValues = 3;
			this.chart.Size = new System.Drawing.Size(786, 542);
			this.chart.TabIndex = 0;
			// 
			// ChartForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.menuChart;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "ChartForm";
			this.Text = "ChartForm";
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.list.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.filter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			this.ResumeLayout(false);

	}
	}
}
