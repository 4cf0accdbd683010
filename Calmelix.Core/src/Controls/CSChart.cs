/*
 * Hosts a ChartFX chart inside a user control and fills it in one of two ways: with one stored
 * series (DisplaySeries), or with a stored chart definition and all its series (DisplayChart).
 * Definitions are read through the shared DataLayer adapter, and the chart is styled from row
 * values. DisplaySystemChart first resolves a chart id from the nine systemChart fields via
 * DataLayer.F_GET_SYSTEM_CHART and then calls DisplayChart. Those fields are the state that the
 * overlaid link labels, combo boxes and interval selector write into, so a UI choice changes the
 * next system chart request rather than the chart on screen, and each change is also raised as an
 * event for the host. Mouse handlers draw a rubber-band frame over the chart and turn it into a
 * new date interval, and a double click raises DrillDown with the dates around the clicked point.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX;

using System.Drawing.Drawing2D;
using System.Resources;

using Calmelix.Core.Forms;

using SysaVo.ChartFX.Borders;
using System.IO;


namespace Calmelix.Core.Controls
{
	/// <summary>
	/// A ChartFX diagramok generálására szolgáló control.
	/// </summary>
	public class CSChart : System.Windows.Forms.UserControl
	{
        #region Designer Stuff
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// ChartFX surface that both Display methods clear and rebind; every other child control is
		/// laid over it or beside it.
		/// </summary>
		protected SysaVo.ChartFX.Chart chart;
		protected System.Windows.Forms.PictureBox pictureBoxWaiting;
		protected System.Windows.Forms.LinkLabel linkIntervallDDD;
		protected System.Windows.Forms.LinkLabel linkIntervallQ;
		protected System.Windows.Forms.LinkLabel linkIntervallYYYY;
		protected System.Windows.Forms.LinkLabel linkIntervallWW;
		protected System.Windows.Forms.LinkLabel linkIntervallMM;
		protected System.Windows.Forms.LinkLabel linkToolbar;
		/// <summary>
		/// Hidden drop-down behind linkLabelAxisYSum, shown only while choosing; bound to
		/// YAxisOptions, and its selected value becomes systemChartparam3.
		/// </summary>
		protected System.Windows.Forms.ComboBox comboBoxAxisYSum;
		/// <summary>
		/// Hidden drop-down behind linkLabelAxisXDate, bound to XAxisOptions; its selected value
		/// becomes systemChartparam4.
		/// </summary>
		protected System.Windows.Forms.ComboBox comboBoxAxisXDate;
		private System.Windows.Forms.LinkLabel linkLabelX;
		protected System.Windows.Forms.LinkLabel linkLabelAxisYSum;
		protected System.Windows.Forms.LinkLabel linkLabelAxisXDate;
		/// <summary>
		/// Date range slider; its IntervalChanged writes param5 and param6, and the rubber-band
		/// selection in chart_MouseUp sets its low and high values.
		/// </summary>
		protected CSIntervalSelector csIntervalSelector1;

		/// <summary>
		/// Releases the component container only on explicit disposal (disposing true); the base
		/// call runs in both cases, so child controls are disposed with the control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        // Required by the UserControl designer
        private void InitializeComponent()
        {
            SysaVo.ChartFX.TitleDockable titleDockable1 = new SysaVo.ChartFX.TitleDockable();
            chart = new SysaVo.ChartFX.Chart();
            linkIntervallDDD = new System.Windows.Forms.LinkLabel();
            linkIntervallQ = new System.Windows.Forms.LinkLabel();
            linkIntervallYYYY = new System.Windows.Forms.LinkLabel();
            linkIntervallWW = new System.Windows.Forms.LinkLabel();
            linkIntervallMM = new System.Windows.Forms.LinkLabel();
            pictureBoxWaiting = new System.Windows.Forms.PictureBox();
            linkToolbar = new System.Windows.Forms.LinkLabel();
            comboBoxAxisYSum = new System.Windows.Forms.ComboBox();
            linkLabelAxisYSum = new System.Windows.Forms.LinkLabel();
            linkLabelAxisXDate = new System.Windows.Forms.LinkLabel();
            comboBoxAxisXDate = new System.Windows.Forms.ComboBox();
            linkLabelX = new System.Windows.Forms.LinkLabel();
            csIntervalSelector1 = new Calmelix.Core.Controls.CSIntervalSelector();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaiting)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chart.AxisX.TextColor = System.Drawing.SystemColors.ControlText;
            this.chart.AxisY.TextColor = System.Drawing.SystemColors.ControlText;
            this.chart.AxisY2.TextColor = System.Drawing.SystemColors.ControlText;
            this.chart.BorderEffect = SysaVo.ChartFX.BorderEffect.Emboss;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.NSeries = 3;
            this.chart.NValues = 3;
            this.chart.Size = new System.Drawing.Size(750, 527);
            this.chart.TabIndex = 0;
            this.chart.Titles.AddRange(new SysaVo.ChartFX.TitleDockable[] {
            titleDockable1});
            this.chart.DoubleClick += new SysaVo.ChartFX.MouseEventHandlerX(this.chart_DoubleClick);
            this.chart.MouseUp += new SysaVo.ChartFX.MouseEventHandlerX(this.chart_MouseUp);
            this.chart.MouseMove += new SysaVo.ChartFX.MouseEventHandlerX(this.chart_MouseMove);
            this.chart.MouseDown += new SysaVo.ChartFX.MouseEventHandlerX(this.chart_MouseDown);
            // 
            // linkIntervallDDD
            // 
            this.linkIntervallDDD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkIntervallDDD.AutoSize = true;
            this.linkIntervallDDD.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.linkIntervallDDD.Location = new System.Drawing.Point(2, 527);
            this.linkIntervallDDD.Name = "linkIntervallDDD";
            this.linkIntervallDDD.Size = new System.Drawing.Size(17, 16);
            this.linkIntervallDDD.TabIndex = 1;
            this.linkIntervallDDD.TabStop = true;
            this.linkIntervallDDD.Text = "D";
            this.linkIntervallDDD.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkIntervallDDD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkIntervallYYYY_LinkClicked);
            // 
            // linkIntervallQ
            // 
            this.linkIntervallQ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkIntervallQ.AutoSize = true;
            this.linkIntervallQ.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.linkIntervallQ.Location = new System.Drawing.Point(46, 527);
            this.linkIntervallQ.Name = "linkIntervallQ";
            this.linkIntervallQ.Size = new System.Drawing.Size(18, 16);
            this.linkIntervallQ.TabIndex = 3;
            this.linkIntervallQ.TabStop = true;
            this.linkIntervallQ.Text = "Q";
            this.linkIntervallQ.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkIntervallQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkIntervallYYYY_LinkClicked);
            // 
            // linkIntervallYYYY
            // 
            this.linkIntervallYYYY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkIntervallYYYY.AutoSize = true;
            this.linkIntervallYYYY.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.linkIntervallYYYY.Location = new System.Drawing.Point(59, 527);
            this.linkIntervallYYYY.Name = "linkIntervallYYYY";
            this.linkIntervallYYYY.Size = new System.Drawing.Size(17, 16);
            this.linkIntervallYYYY.TabIndex = 4;
            this.linkIntervallYYYY.TabStop = true;
            this.linkIntervallYYYY.Text = "Y";
            this.linkIntervallYYYY.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkIntervallYYYY.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkIntervallYYYY_LinkClicked);
            // 
            // linkIntervallWW
            // 
            this.linkIntervallWW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkIntervallWW.AutoSize = true;
            this.linkIntervallWW.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.linkIntervallWW.Location = new System.Drawing.Point(15, 527);
            this.linkIntervallWW.Name = "linkIntervallWW";
            this.linkIntervallWW.Size = new System.Drawing.Size(21, 16);
            this.linkIntervallWW.TabIndex = 1;
            this.linkIntervallWW.TabStop = true;
            this.linkIntervallWW.Text = "W";
            this.linkIntervallWW.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkIntervallWW.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkIntervallYYYY_LinkClicked);
            // 
            // linkIntervallMM
            // 
            this.linkIntervallMM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.linkIntervallMM.AutoSize = true;
            this.linkIntervallMM.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.linkIntervallMM.Location = new System.Drawing.Point(31, 527);
            this.linkIntervallMM.Name = "linkIntervallMM";
            this.linkIntervallMM.Size = new System.Drawing.Size(19, 16);
            this.linkIntervallMM.TabIndex = 2;
            this.linkIntervallMM.TabStop = true;
            this.linkIntervallMM.Text = "M";
            this.linkIntervallMM.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkIntervallMM.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkIntervallYYYY_LinkClicked);
            // 
            // pictureBoxWaiting
            // 
            this.pictureBoxWaiting.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxWaiting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxWaiting.Image = global::Calmelix.Core.Properties.Resources.waiting;
            this.pictureBoxWaiting.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxWaiting.Name = "pictureBoxWaiting";
            this.pictureBoxWaiting.Size = new System.Drawing.Size(750, 550);
            this.pictureBoxWaiting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxWaiting.TabIndex = 5;
            this.pictureBoxWaiting.TabStop = false;
            // 
            // linkToolbar
            // 
            this.linkToolbar.AutoSize = true;
            this.linkToolbar.Location = new System.Drawing.Point(2, 2);
            this.linkToolbar.Name = "linkToolbar";
            this.linkToolbar.Size = new System.Drawing.Size(33, 13);
            this.linkToolbar.TabIndex = 6;
            this.linkToolbar.TabStop = true;
            this.linkToolbar.Text = "Tools";
            this.linkToolbar.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkToolbar_LinkClicked);
            // 
            // comboBoxAxisYSum
            // 
            this.comboBoxAxisYSum.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxAxisYSum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisYSum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxAxisYSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.comboBoxAxisYSum.ForeColor = System.Drawing.Color.Blue;
            this.comboBoxAxisYSum.Items.AddRange(new object[] {
            "Net",
            "Gross",
            "TAX"});
            this.comboBoxAxisYSum.Location = new System.Drawing.Point(1, 12);
            this.comboBoxAxisYSum.Margin = new System.Windows.Forms.Padding(0);
            this.comboBoxAxisYSum.Name = "comboBoxAxisYSum";
            this.comboBoxAxisYSum.Size = new System.Drawing.Size(120, 21);
            this.comboBoxAxisYSum.TabIndex = 7;
            this.comboBoxAxisYSum.Visible = false;
            this.comboBoxAxisYSum.SelectedValueChanged += new System.EventHandler(this.comboBoxAxisYSum_SelectedValueChanged);
            this.comboBoxAxisYSum.DropDownClosed += new System.EventHandler(this.comboBoxAxisYSum_DropDownClosed);
            // 
            // linkLabelAxisYSum
            // 
            this.linkLabelAxisYSum.AutoSize = true;
            this.linkLabelAxisYSum.ForeColor = System.Drawing.Color.Blue;
            this.linkLabelAxisYSum.Location = new System.Drawing.Point(2, 15);
            this.linkLabelAxisYSum.Name = "linkLabelAxisYSum";
            this.linkLabelAxisYSum.Size = new System.Drawing.Size(34, 13);
            this.linkLabelAxisYSum.TabIndex = 8;
            this.linkLabelAxisYSum.TabStop = true;
            this.linkLabelAxisYSum.Text = "Gross";
            this.linkLabelAxisYSum.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkLabelAxisYSum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAxisYSum_LinkClicked);
            // 
            // linkLabelAxisXDate
            // 
            this.linkLabelAxisXDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelAxisXDate.AutoSize = true;
            this.linkLabelAxisXDate.ForeColor = System.Drawing.Color.Blue;
            this.linkLabelAxisXDate.Location = new System.Drawing.Point(715, 530);
            this.linkLabelAxisXDate.Name = "linkLabelAxisXDate";
            this.linkLabelAxisXDate.Size = new System.Drawing.Size(32, 13);
            this.linkLabelAxisXDate.TabIndex = 10;
            this.linkLabelAxisXDate.TabStop = true;
            this.linkLabelAxisXDate.Text = "Issue";
            this.linkLabelAxisXDate.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkLabelAxisXDate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAxisXDate_LinkClicked);
            // 
            // comboBoxAxisXDate
            // 
            this.comboBoxAxisXDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAxisXDate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxAxisXDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAxisXDate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxAxisXDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.comboBoxAxisXDate.ForeColor = System.Drawing.Color.Blue;
            this.comboBoxAxisXDate.Items.AddRange(new object[] {
            "Issue",
            "Due",
            "Pay"});
            this.comboBoxAxisXDate.Location = new System.Drawing.Point(680, 527);
            this.comboBoxAxisXDate.Margin = new System.Windows.Forms.Padding(0);
            this.comboBoxAxisXDate.Name = "comboBoxAxisXDate";
            this.comboBoxAxisXDate.Size = new System.Drawing.Size(72, 21);
            this.comboBoxAxisXDate.TabIndex = 9;
            this.comboBoxAxisXDate.Visible = false;
            this.comboBoxAxisXDate.SelectedValueChanged += new System.EventHandler(this.comboBoxAxisXDate_SelectedValueChanged);
            this.comboBoxAxisXDate.DropDownClosed += new System.EventHandler(this.comboBoxAxisXDate_DropDownClosed);
            // 
            // linkLabelX
            // 
            this.linkLabelX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelX.AutoSize = true;
            this.linkLabelX.BackColor = System.Drawing.SystemColors.Control;
            this.linkLabelX.ForeColor = System.Drawing.Color.Red;
            this.linkLabelX.LinkColor = System.Drawing.Color.Red;
            this.linkLabelX.Location = new System.Drawing.Point(735, 2);
            this.linkLabelX.Name = "linkLabelX";
            this.linkLabelX.Size = new System.Drawing.Size(14, 13);
            this.linkLabelX.TabIndex = 11;
            this.linkLabelX.TabStop = true;
            this.linkLabelX.Text = "X";
            this.linkLabelX.VisitedLinkColor = System.Drawing.Color.Red;
            this.linkLabelX.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelX_LinkClicked);
            // 
            // csIntervalSelector1
            // 
            this.csIntervalSelector1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.csIntervalSelector1.CurrentMaxValue = new System.DateTime(2013, 2, 18, 0, 0, 0, 0);
            this.csIntervalSelector1.CurrentMinValue = new System.DateTime(2011, 2, 18, 0, 0, 0, 0);
            this.csIntervalSelector1.HighValue = new System.DateTime(2012, 8, 18, 22, 35, 43, 736);
            this.csIntervalSelector1.Location = new System.Drawing.Point(82, 528);
            this.csIntervalSelector1.LowValue = new System.DateTime(2011, 8, 18, 22, 35, 43, 736);
            this.csIntervalSelector1.MaxValue = new System.DateTime(2023, 2, 18, 0, 0, 0, 0);
            this.csIntervalSelector1.MinMaxValueMinimumDifference = System.TimeSpan.Parse("7.00:00:00");
            this.csIntervalSelector1.MinValue = new System.DateTime(1992, 2, 18, 0, 0, 0, 0);
            this.csIntervalSelector1.Name = "csIntervalSelector1";
            this.csIntervalSelector1.Size = new System.Drawing.Size(613, 20);
            this.csIntervalSelector1.TabIndex = 12;
            this.csIntervalSelector1.ValueFormat = "yyyy.MM.dd.";
            this.csIntervalSelector1.IntervalChanged += new Calmelix.Core.Controls.CSIntervalSelector.IntervalChangedEventHandler(this.csIntervalSelector1_IntervalChanged);
            // 
            // CSChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.csIntervalSelector1);
            this.Controls.Add(this.linkLabelX);
            this.Controls.Add(this.linkLabelAxisXDate);
            this.Controls.Add(this.comboBoxAxisXDate);
            this.Controls.Add(this.linkLabelAxisYSum);
            this.Controls.Add(this.comboBoxAxisYSum);
            this.Controls.Add(this.linkToolbar);
            this.Controls.Add(this.linkIntervallYYYY);
            this.Controls.Add(this.linkIntervallQ);
            this.Controls.Add(this.linkIntervallMM);
            this.Controls.Add(this.linkIntervallDDD);
            this.Controls.Add(this.linkIntervallWW);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.pictureBoxWaiting);
            this.Name = "CSChart";
            this.Size = new System.Drawing.Size(750, 550);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaiting)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Accessors
        /// <summary>
        /// Alias for the control's Text; InitializeTitle writes the final title here, so hosts can
        /// read what the chart shows.
        /// </summary>
        [DefaultValue(""), Category("Appearance"), Description("Chart címe.")]
        public string Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Only InitializeFooter reads this, so a change shows at the next DisplaySeries or
        /// DisplayChart; when false, the footer title slots keep whatever text they already had.
        /// </summary>
        [DefaultValue(true), Category("Appearance"), Description("Meghatározza, hogy jelenjen-e láb a diagramban.")]
        public bool HasFooter
        {
            get
            {
                return hasFooter;
            }
            set
            {
                hasFooter = value;
            }
        }

        /// <summary>
        /// Read by InitializeLegend on the next display to switch the series legend box on or off.
        /// </summary>
        [DefaultValue(true), Category("Appearance"), Description("Meghatározza, hogy jelenjen-e a jelmagyarázat a diagramban.")]
        public bool HasLegend
        {
            get
            {
                return hasLegend;
            }
            set
            {
                hasLegend = value;
            }
        }

        /// <summary>
        /// Chart mode makes FormatSeries also apply the VISIBLE and STACKED columns, which the
        /// DisplayChart series query selects from the series list.
        /// </summary>
        public enum Modes { Series, Chart }

        #endregion

        #region Private Members
        /// <summary>
        /// Series definition rows, read back as table VP_EMPLOYEES_SERIES; DisplaySeries only
        /// clears it, while DisplayChart resets it.
        /// </summary>
        private System.Data.DataSet datasetSeries  = new System.Data.DataSet();
        /// <summary>
        /// Date and sum rows for a single-series display, bound directly as the chart's data
        /// source.
        /// </summary>
        private System.Data.DataSet datasetSeriesData = new System.Data.DataSet();
        /// <summary>
        /// Chart definition loaded by DisplayChart; only its first row is read.
        /// </summary>
        private System.Data.DataSet datasetCharts = new System.Data.DataSet();
        /// <summary>
        /// Holds the generated V#C_CHART_DATA table; reset before each DisplayChart so the table
        /// can be added again.
        /// </summary>
        private System.Data.DataSet datasetChartsData = new System.Data.DataSet();
        private System.Collections.ArrayList series  = new System.Collections.ArrayList();
        private System.Collections.ArrayList charts = new System.Collections.ArrayList();

        // Selection
        private System.Drawing.Point _StartPoint = System.Drawing.Point.Empty;
        /// <summary>
        /// Selection frame in screen coordinates, as ControlPaint.DrawReversibleFrame expects;
        /// width and height go negative when dragging left or up.
        /// </summary>
        private System.Drawing.Rectangle _FrameRect = System.Drawing.Rectangle.Empty;
        /// <summary>
        /// True only between a qualifying left-button press on the chart and the next mouse
        /// release.
        /// </summary>
        private bool _IsSelecting = false;

        // Form variables
        private ClientInfo clientInfoSeries;
        /// <summary>
        /// Select text and data source for chart definitions, fetched under the key CHARTS in the
        /// constructor.
        /// </summary>
        private ClientInfo clientInfoCharts;
        /// <summary>
        /// Column metadata rebuilt on each DisplayChart: one THE_DATE column plus one
        /// THE_SUM_&lt;SERIES_ID&gt; column per series.
        /// </summary>
        private ClientView clientViewCharts = new ClientView();

        private bool hasFooter = true;
        private bool hasLegend = true;

        /// <summary>
        /// The nine values passed, in this order, to F_GET_SYSTEM_CHART. Inside this control,
        /// param2 holds the interval code of the clicked link, param3 the Y option value and param4
        /// the X date option value. Param5 and param6 hold the interval bounds as short date
        /// strings.
        /// </summary>
        protected object systemChartType;
        protected string systemChartparam1;
        protected string systemChartparam2;
        protected string systemChartparam3;
        protected string systemChartparam4;
        protected object systemChartparam5;
        protected object systemChartparam6;
        protected object systemChartparam7;
        protected object systemChartparam8;
        #endregion     
  
        #region Constructor

        public CSChart()
		{
			// This call is required by the Windows.Forms Designer.
			try
			{
				InitializeComponent();

				// Items are removed from the highest index down, so each RemoveAt leaves the
				// positions of the remaining targets unchanged; reordering these calls would
				// remove different items.
				this.chart.ToolBarObj.RemoveAt(20);
                // Removal of the Titlebar...remove them
                this.chart.ToolBarObj.RemoveAt(19);
                this.chart.ToolBarObj.RemoveAt(18);

                //Removal of the Axisbar..Change
                this.chart.ToolBarObj.RemoveAt(14);
                this.chart.ToolBarObj.RemoveAt(13);
                this.chart.ToolBarObj.RemoveAt(12);
                this.chart.ToolBarObj.RemoveAt(11);
                this.chart.ToolBarObj.RemoveAt(10);

                //Removal of the pyramid bar...remove them
                this.chart.ToolBarObj.RemoveAt(9);
                this.chart.ToolBarObj.RemoveAt(7);
                this.chart.ToolBarObj.RemoveAt(6);
                this.chart.ToolBarObj.RemoveAt(5);
                this.chart.ToolBarObj.RemoveAt(4);
                this.chart.ToolBarObj.RemoveAt(3);
                this.chart.ToolBarObj.RemoveAt(0);


                //Removal of the chart's common items
                this.chart.Commands[29460].RemoveSubCommand(1);                
                // Index 1 again, because after the first removal the next sub-command has moved
                // into slot 1.
                this.chart.Commands[29460].RemoveSubCommand(1);
                // Captions are taken from Log.GetClientMessage, keyed by the literal text shown
                // here.
                this.chart.Commands[29460].Text = Log.Instance.GetClientMessage("Másolás a vágólapra"); 
                this.chart.Commands[29464].Text = Log.Instance.GetClientMessage(".bmp formátumban"); 
                this.chart.Commands[29443].Text = Log.Instance.GetClientMessage("Nyomtatás");
                this.chart.Commands[29520].Text = Log.Instance.GetClientMessage("Simítás be/ki");
                this.chart.Commands[29522].Text = Log.Instance.GetClientMessage("Forgatás az Y tengely körül");
                this.chart.Commands[29523].Text = Log.Instance.GetClientMessage("Forgatás az X tengely körül");
                this.chart.Commands[29469].Text = Log.Instance.GetClientMessage("Pont címkék be/ki");
                this.chart.Commands[29454].Text = Log.Instance.GetClientMessage("Felirat be/ki");

                // Toolbar, menu bar, context menus and data editor all start off; DisplaySeries
                // repeats this reset on every call.
                this.chart.ToolBarObj.Visible = false;
                this.chart.MenuBarObj.Visible = false;
                this.chart.ContextMenus = false;
                this.chart.BackgroundImage = null;
                this.chart.DataEditorObj.Docked = Docked.Bottom;
                this.chart.DataEditorObj.AutoSize = true;
                this.chart.DataEditor = false;

                // Query metadata for the two definition tables, looked up by key; DisplaySeries
                // and DisplayChart build their SELECT text from these.
                clientInfoSeries = ClientInfos.Instance.ClientInfoCollection["SERIES"];
                clientInfoCharts = ClientInfos.Instance.ClientInfoCollection["CHARTS"];
				this.chart.AxisY.Interlaced = true;
                // Copies are bound, so the combos do not share the pool's tables; assigning them
                // binds both combos, and the X setter also sets param4.
                XAxisOptions = DataPool.Instance.ChartAxisOptions.Tables["XAxisOptions"].Copy();
                YAxisOptions = DataPool.Instance.ChartAxisOptions.Tables["YAxisOptions"].Copy();
			}
            catch (Exception ex)
            {
                // Exceptions are logged only when a main form exists; otherwise they are dropped,
                // and the control keeps whatever setup finished before the failure.
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex);
                }
            }
		}
        #endregion

        #region Events

        /// <summary>
        /// Filled by chart_DoubleClick. Series and Point come from the hit, DateType from param4
        /// and DateTypeName from the X label text, and the two dates bound the point; a date that
        /// cannot be read is DateTime.MinValue.
        /// </summary>
        public class DrillDownEventArgs : EventArgs
        {
            public int Series;
            public int Point;
            public string DateType;
            public string DateTypeName;
            public DateTime XDate1;
            public DateTime XDate2;
            public string ChartFXHitType;
        }

        /// <summary>
        /// The string argument is the combo's SERVER_NAME value for DateChanged and AmountChanged,
        /// and the link code (DDD, WW, MM, Q, YYYY) for IntervallClicked.
        /// </summary>
        public delegate void DateChangedEventHandler(CSChart sender, String date);
        public delegate void AmountChangedEventHandler(CSChart sender, String amount);
        public delegate void DrillDownEventHandler(CSChart sender, DrillDownEventArgs d);
        public delegate void IntervallClickedEventHandler(CSChart sender, String intervall);
        public delegate void ChartClickedEventHandler(CSChart sender);

        public event IntervallClickedEventHandler IntervallClicked;
        public event DateChangedEventHandler DateChanged;
        public event AmountChangedEventHandler AmountChanged;
        public event DrillDownEventHandler DrillDown;
        public event ChartClickedEventHandler XClicked;
        public event ChartClickedEventHandler TitleClicked;
        /// <summary>
        /// Re-raised from the interval selector after param5 and param6 have been updated.
        /// </summary>
        public event CSIntervalSelector.IntervalChangedEventHandler IntervalChanged;
        #endregion

        #region Private Methods

        /// <summary>
        /// Shared command from DataLayer; LoadBackgroundImage overwrites its text and parameters,
        /// so any later user must set both again.
        /// </summary>
        public Oracle.DataAccess.Client.OracleCommand Command
        {
            get
            {
                return DataLayer.Instance.Command;
            }
        }

        /// <summary>
        /// Shared adapter; every query in this control replaces SelectCommand.CommandText before
        /// calling Fill.
        /// </summary>
        public Oracle.DataAccess.Client.OracleDataAdapter DataAdapter
        {
            get
            {
                return DataLayer.Instance.DataAdapter;
            }
        }

        /// <summary>
        /// Styles chart series seriesPos from one series row. Each stored gallery, marker and
        /// line-style label is compared with the client message for each known label; a value
        /// matching none leaves that property as the chart had it. Color is looked up by its stored
        /// name.
        /// </summary>
        private void FormatSeries(System.Data.DataRow seriesRow, int seriesPos, Modes mode)
        {
            if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Vonal"))
                chart.Series[seriesPos].Gallery = Gallery.Lines;
            else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Vonal + terület"))
                chart.Series[seriesPos].Gallery = Gallery.Area;
            else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Görbe"))
                chart.Series[seriesPos].Gallery = Gallery.Curve;
            else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Görbe + terület"))
                chart.Series[seriesPos].Gallery = Gallery.CurveArea;
            else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Henger"))
                chart.Series[seriesPos].Gallery = Gallery.Bar;
            else if (Convert.ToString(seriesRow["SERIES_GALLERY"]) == Log.Instance.GetClientMessage("Lépcső"))
                chart.Series[seriesPos].Gallery = Gallery.Step;

            if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Nincs"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.None;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Kör"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.Circle;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Kereszt"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.Cross;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Gyémánt"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.Diamond;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Víszintes vonal"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.HorizontalLine;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Függőleges vonal"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.VerticalLine;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Háromszög"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.Triangle;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Fordított háromszög"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.InvertedTriangle;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Márvány"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.Marble;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("Négyzet"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.Rect;
            else if (Convert.ToString(seriesRow["SERIES_MARKER"]) == Log.Instance.GetClientMessage("X"))
                chart.Series[seriesPos].MarkerShape = MarkerShape.X;

            if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Folytonos vonal"))
                chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Szaggatott vonal"))
                chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Pont"))
                chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Pont vonal"))
                chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            else if (Convert.ToString(seriesRow["SERIES_LINE_STYLE"]) == Log.Instance.GetClientMessage("Pont pont vonal"))
                chart.Series[seriesPos].LineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;

            // Visibility and stacking apply only to chart series; a single series keeps the
            // chart's defaults.
            if (mode == Modes.Chart)
            {
                chart.Series[seriesPos].Visible = Convert.ToString(seriesRow["VISIBLE"]) == "Y";
                chart.Series[seriesPos].Stacked = Convert.ToString(seriesRow["STACKED"]) == "Y";
            }
            chart.Series[seriesPos].Color = System.Drawing.Color.FromName(Convert.ToString(seriesRow["SERIES_COLOR"]));
            // The cast to short truncates, so a stored width of 2.7 gives 2.
            chart.Series[seriesPos].LineWidth = (short)Convert.ToDouble(seriesRow["SERIES_LINE_WIDTH"]);
        }

        /// <summary>
        /// Writes the title into chart title slot 1 and appends the current currency in brackets
        /// unless it is "Saját": title Sales with currency EUR becomes "Sales - [EUR]". The same
        /// text goes to Title and into the NoData message, which DisplayChart may later extend with
        /// an error.
        /// </summary>
        protected virtual void InitializeTitle(string titleText)
		{
            // Configure the volatile Title dockable on the top-left:
            TitleDockable title = chart.Titles[1];
            title.Gap = 10;

            if(DataPool.Instance.CurrentCurrency != "Saját")
                title.Text = titleText + " - ["+DataPool.Instance.CurrentCurrency+"]";
            else
                title.Text = titleText;
            
            title.Alignment = StringAlignment.Near;
            title.Font = new Font("Ariel", 11, FontStyle.Regular);
            title.DockArea = DockArea.Top;
            this.Title = title.Text;
            chart.SetMessageText("NoData", "No data to be displayed for \r\n"+title.Text);
        }

        /// <summary>
        /// Fills title slots 2 and 3 with the user id plus the current date and time, and with the
        /// application name; the time is taken at each call, so every redisplay restamps it.
        /// </summary>
        private void InitializeFooter()
        {
            if (hasFooter)
            {
                // Configure Footer title
                TitleDockable footerLeft = chart.Titles[2];
                footerLeft.Gap = 10;
                footerLeft.Text = Log.Instance.GetClientMessage("Felhasználó: ") + DataLayer.Instance.UserId + Log.Instance.GetClientMessage(" Idopont: ") + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString();
                footerLeft.Alignment = StringAlignment.Far;
                footerLeft.Font = new Font("Ariel", 7, FontStyle.Italic);
                footerLeft.DockArea = DockArea.Bottom;

                TitleDockable footerRight = chart.Titles[3];
                footerRight.Gap = 10;
                footerRight.Text = Log.Instance.GetClientMessage("Készítette az: ") + MainForm.Instance.AppName;
                footerRight.Alignment = StringAlignment.Near;
                footerRight.Font = new Font("Ariel", 7, FontStyle.Italic);
                footerRight.DockArea = DockArea.Bottom;
            }
        }

        /// <summary>
        /// Copies SERIES_NAME of each row, in row order, into legend slot i, so legend order
        /// matches the series positions that FormatSeries and the data columns use.
        /// </summary>
        private void InitializeLegend()
        {
            int i = 0;
            foreach (DataRow DR in datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows)
                chart.SerLeg[i++] = Convert.ToString(DR["SERIES_NAME"]);

            chart.SerLegBoxObj.Docked = Docked.Left;
            chart.SerLegBoxObj.Alignment = SysaVo.ChartFX.ToolAlignment.Near;
            if (hasLegend)
                chart.SerLegBox = true;
            else
                chart.SerLegBox = false;
        }

        /// <summary>
        /// Runs a PL/SQL block that selects the chart's stored image into an output BLOB parameter
        /// and, when the BLOB is not null, decodes its bytes into chart.BackgroundImage. A null
        /// BLOB leaves the background cleared. Any failure, such as no row for the id, goes to
        /// Log.HandleException and the chart continues without an image.
        /// </summary>
        private void LoadBackgroundImage(int chart_id)
        {
            try
            {
                Oracle.DataAccess.Types.OracleBlob backgroundImage = new Oracle.DataAccess.Types.OracleBlob(DataLayer.Instance.Connection, false);
                Command.CommandText = "BEGIN SELECT CHART_BACKGROUND_IMAGE INTO :1 FROM VP_EMPLOYEES_CHARTS WHERE CHART_ID = :2; END;";
                // Cleared first because the command object is shared, and earlier parameters would
                // otherwise remain bound.
                Command.Parameters.Clear();
                Command.Parameters.Add(new Oracle.DataAccess.Client.OracleParameter("chart_background_blob", Oracle.DataAccess.Client.OracleDbType.Blob, backgroundImage, System.Data.ParameterDirection.Output));
                Command.Parameters.Add(new Oracle.DataAccess.Client.OracleParameter("chart_id", Oracle.DataAccess.Client.OracleDbType.Decimal, chart_id, System.Data.ParameterDirection.Input));
                Command.ExecuteNonQuery();
                if (!((Oracle.DataAccess.Types.OracleBlob)Command.Parameters["chart_background_blob"].Value).IsNull)
                    chart.BackgroundImage = System.Drawing.Image.FromStream(new MemoryStream(((Oracle.DataAccess.Types.OracleBlob)Command.Parameters["chart_background_blob"].Value).Value));
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
        }

        /// <summary>
        /// Replaces a first-row date of 0001-01-01 with DBNull. Errors, including an empty table or
        /// a null date in row 0, are swallowed and the data binds unchanged.
        /// </summary>
        private void CorrectSeriesData()
        {
            try
            {
                if (Convert.ToDateTime(datasetSeriesData.Tables["VP_SERIES_DATA4CHART"].Rows[0]["THE_DATE"]) == new System.DateTime(1,1,1))
                    datasetSeriesData.Tables["VP_SERIES_DATA4CHART"].Rows[0]["THE_DATE"] = DBNull.Value;
            }
            catch { }
        }

        /// <summary>
        /// Applies the same first-row date correction to the chart table, then fills gaps for
        /// series whose SERIES_CONNECT is 'Y'.
        /// </summary>
        private void CorrectChartData()
        {
            try
            {
                if (Convert.ToDateTime(datasetChartsData.Tables["V#C_CHART_DATA"].Rows[0]["THE_DATE"]) == new System.DateTime(1, 1, 1))
                    datasetChartsData.Tables["V#C_CHART_DATA"].Rows[0]["THE_DATE"] = DBNull.Value;
            }
            catch { }

            // For a connected series, each null THE_SUM_<id> cell that follows a filled one takes
            // that value. Because row j+1 is filled before it is read as row j, a run of gaps
            // fills from the last value: 5, null, null, 7 becomes 5, 5, 5, 7. Leading nulls stay
            // null, and the bound of Count-1 keeps j+1 inside the table.
            for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
            {
                for (int j = 0; j < datasetChartsData.Tables["V#C_CHART_DATA"].Rows.Count-1; j++)
                {
                    for (int k = 0; k < datasetChartsData.Tables["V#C_CHART_DATA"].Columns.Count; k++)
                    {
                        //if SERIES_CONNECT: "Y": copy sum values of actual date to next date
                        string sum_columnName = "THE_SUM_" + Convert.ToString(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_ID"]);
                        if (Convert.ToChar(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_CONNECT"]) == 'Y' &&
                            datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j][sum_columnName] != DBNull.Value &&
                            datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j + 1][sum_columnName] == DBNull.Value)
                        {
                            datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j + 1][sum_columnName] = datasetChartsData.Tables["V#C_CHART_DATA"].Rows[j][sum_columnName];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the chart toolbar according to the main form's menu check, and enables two chart
        /// commands first.
        /// </summary>
        private void checkMenuItemToolBar_CheckedChanged(object sender, System.EventArgs e)
        {
            this.chart.Commands[29522].Enabled = true;
            this.chart.Commands[29523].Enabled = true;
            this.chart.ToolBarObj.Visible = MainForm.Instance.checkMenuItemToolBar.Checked;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Applies the first chart definition row: axis label formats, gridlines (on when the flag
        /// is Y), a named back color and a named interior color at alpha 100. Every overlaid link
        /// label and combo takes the chart's back color. A CHART_BORDER label that matches no
        /// client message keeps the current border.
        /// </summary>
        protected virtual void InitializeChart()
        {
            // The tooltip advertises the double click that chart_DoubleClick turns into a
            // DrillDown event.
            chart.TipMask = "%s: %l: %v\r\nDouble-click to drilldown";
            DataRow chart_spec_row = datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0];

            chart.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Date;
            // DisplayChart later overwrites this with the fixed format yyyy.MM.dd.
            chart.AxisX.LabelsFormat.CustomFormat = Settings.Instance.DateFormat;
            
            chart.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Currency;
            // Chart displays show whole amounts; DisplaySeries uses Settings.CurrencyDigits
            // instead.
            chart.AxisY.LabelsFormat.CustomFormat = "N0";

            chart.AxisX.Gridlines = (Convert.ToString(chart_spec_row["CHART_GRIDLINE_X"]) == "Y");
            chart.AxisY.Gridlines = (Convert.ToString(chart_spec_row["CHART_GRIDLINE_Y"]) == "Y");

            chart.BackColor = System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"]));
            // Alpha 100 of 255 makes the plot interior color partly transparent.
            chart.InsideColor = System.Drawing.Color.FromArgb(100, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_INTERIOR_COLOR"])));

            linkIntervallDDD.BackColor = chart.BackColor;
            linkIntervallMM.BackColor = chart.BackColor;
            linkIntervallQ.BackColor = chart.BackColor;
            linkIntervallWW.BackColor = chart.BackColor;
            linkIntervallYYYY.BackColor = chart.BackColor;
            linkToolbar.BackColor = chart.BackColor;
            linkLabelX.BackColor = chart.BackColor;
            linkLabelAxisYSum.BackColor = chart.BackColor;
            comboBoxAxisYSum.BackColor = chart.BackColor;
            linkLabelAxisXDate.BackColor = chart.BackColor;
            comboBoxAxisXDate.BackColor = chart.BackColor;
            BackColor = chart.BackColor;

            chart.TopGap = 36;
            chart.BottomGap = 0;
            chart.LeftGap = 0;
            chart.RightGap = 0;

            if (Convert.ToString(chart_spec_row["CHART_BORDER"]) == Log.Instance.GetClientMessage("Domborított"))
                chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(ImageBorderType.UpSlopeMedium, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"])));
            else if (Convert.ToString(chart_spec_row["CHART_BORDER"]) == Log.Instance.GetClientMessage("Beágyazott"))
                chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(ImageBorderType.DownSlopeMedium, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"])));
            else if (Convert.ToString(chart_spec_row["CHART_BORDER"]) == Log.Instance.GetClientMessage("Vonalak"))
                chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(ImageBorderType.Bost, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"])));
            else if (Convert.ToString(chart_spec_row["CHART_BORDER"]) == Log.Instance.GetClientMessage("Koloniális"))
                chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(ImageBorderType.Post, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"])));
            else if (Convert.ToString(chart_spec_row["CHART_BORDER"]) == Log.Instance.GetClientMessage("Boltíves"))
                chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(ImageBorderType.DoubleLayerMedium, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"])));
            else if (Convert.ToString(chart_spec_row["CHART_BORDER"]) == Log.Instance.GetClientMessage("Csavarok"))
                chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(ImageBorderType.Screw, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"])));
            else if (Convert.ToString(chart_spec_row["CHART_BORDER"]) == Log.Instance.GetClientMessage("Dia"))
                chart.BorderObject = new SysaVo.ChartFX.Borders.ImageBorder(ImageBorderType.File, System.Drawing.Color.FromName(Convert.ToString(chart_spec_row["CHART_BACKGROUND_COLOR"])));
        }

        /// <summary>
        /// Shows one stored series. It clears data, axes and series, resets the toolbar and editor
        /// state, loads the series row, sets the title, and sets the series id as a view parameter
        /// before reading VP_SERIES_DATA4CHART. It then cleans the data, binds it and styles series
        /// 0. Any failure, including no row for the id, is logged and leaves the chart partly
        /// built.
        /// </summary>
        public void DisplaySeries(int series_id)
        {
            try
            {
                chart.ClearData(SysaVo.ChartFX.ClearDataFlag.Data
                    | SysaVo.ChartFX.ClearDataFlag.Axes
                    | SysaVo.ChartFX.ClearDataFlag.Series);

                // Reset vars
                chart.ToolBarObj.Visible = MainForm.Instance.checkMenuItemToolBar.Checked;
                chart.MenuBarObj.Visible = false;
                chart.ContextMenus = false;
                chart.BackgroundImage = null;
                chart.DataEditorObj.Docked = Docked.Bottom;
                chart.DataEditorObj.AutoSize = true;
                chart.DataEditor = false;

                datasetSeries.Clear();
				// series_id is an int, so the placeholder is always replaced by a plain number.
				DataAdapter.SelectCommand.CommandText = clientInfoSeries.Select + " " + clientInfoSeries.DataSource + " WHERE SERIES_ID = <series_id>";
				DataAdapter.SelectCommand.CommandText = DataAdapter.SelectCommand.CommandText.Replace("<series_id>", Convert.ToString(series_id));
                DataAdapter.Fill(datasetSeries, clientInfoSeries.DataSource);

                InitializeTitle(Convert.ToString(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[0]["SERIES_NAME"]));

                // The SELECT below has no WHERE clause, so the series is chosen only through this
                // view parameter, which must be set first.
                DataLayer.Instance.SetViewParam("VP_SERIES_DATA4CHART","SERIES_ID",Convert.ToString(series_id));
                datasetSeriesData.Clear();
                DataAdapter.SelectCommand.CommandText = "SELECT THE_DATE, THE_SUM FROM VP_SERIES_DATA4CHART";  
                DataAdapter.Fill(datasetSeriesData, "VP_SERIES_DATA4CHART");

                CorrectSeriesData();

                chart.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Date;
                chart.AxisX.LabelsFormat.CustomFormat = "yyyy.MM.dd.";
                chart.AxisY.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Currency;
                // With 2 currency digits, for example, the format becomes N2.
                chart.AxisY.LabelsFormat.CustomFormat = "N"+Convert.ToString(Settings.Instance.CurrencyDigits);

                // Type slots follow the two selected columns: slot 0 is THE_DATE and slot 1 is
                // THE_SUM.
                chart.DataType[0] = SysaVo.ChartFX.DataType.DateTime;
                chart.DataType[1] = SysaVo.ChartFX.DataType.Double;
                chart.DataSource = datasetSeriesData.Tables["VP_SERIES_DATA4CHART"];
                FormatSeries(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[0], 0, Modes.Series);
                InitializeLegend();
                InitializeFooter();
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
        }
		
        /// <summary>
        /// Resolves a chart id from the current systemChart fields through F_GET_SYSTEM_CHART and
        /// shows it with DisplayChart, inside a BeginJob/EndJob pair. EndJob sits in finally, so
        /// the job closes even on failure. The chart is hidden meanwhile; if the lookup fails, it
        /// stays hidden.
        /// </summary>
        public void DisplaySystemChart()
        {
            try
            {
                Log.Instance.BeginJob("Preparing chart...");
                chart.Visible = false;
                this.Refresh();
                int chart_id = Convert.ToInt32(DataLayer.Instance.F_GET_SYSTEM_CHART(systemChartType, systemChartparam1, systemChartparam2, systemChartparam3, systemChartparam4, systemChartparam5, systemChartparam6, systemChartparam7, systemChartparam8));
                this.DisplayChart(chart_id);
                chart.Visible = true;
                this.Refresh();
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }
        /// <summary>
        /// Id of the last chart DisplayChart started, as text; it is set before loading, so it
        /// remains even when loading fails.
        /// </summary>
        protected string chartID;

        public object SystemChartType
        {
            get
            {
                return systemChartType;
            }
            set
            {
                systemChartType = value;
            }
        }
        
        public virtual string SystemChartparam1
        {
            get
            {
                return systemChartparam1;
            }
            set
            {
                systemChartparam1 = value;
            }
        }

        /// <summary>
        /// Backing tables for the two combo bindings; the constructor fills them with copies from
        /// the data pool.
        /// </summary>
        DataTable dataTableYAxisOptions;
        DataTable dataTableXAxisOptions;

        /// <summary>
        /// Stores the interval code as text in param2 and recolors the links; only DDD, WW, MM, Q
        /// and YYYY mark a link, and any other code leaves all of them blue.
        /// </summary>
        public object SelectedXIntervall
        {
            get
            {
                return systemChartparam2;
            }
            set
            {
                systemChartparam2 = value.ToString();
                highlightIntervalLink();
            }
        }

        /// <summary>
        /// Binds the Y combo so it shows CHART_NAME and returns SERVER_NAME, then selects the first
        /// row; param3 follows through comboBoxAxisYSum_SelectedValueChanged when that event is
        /// raised.
        /// </summary>
        public System.Data.DataTable YAxisOptions
        {
            get
            {
                return dataTableYAxisOptions;
            }
            set
            {
                dataTableYAxisOptions = value;
                comboBoxAxisYSum.DataSource = value;
                comboBoxAxisYSum.DisplayMember = "CHART_NAME";
                comboBoxAxisYSum.ValueMember = "SERVER_NAME";
                comboBoxAxisYSum.SelectedIndex = 0;
           }
        }

        /// <summary>
        /// Same binding for the X date combo; unlike the Y setter, it then calls the change handler
        /// itself so param4 is set.
        /// </summary>
        public System.Data.DataTable XAxisOptions
        {
            get
            {
                return dataTableXAxisOptions;
            }
            set
            {
                dataTableXAxisOptions = value;
                comboBoxAxisXDate.DataSource = value;
                comboBoxAxisXDate.DisplayMember = "CHART_NAME";
                comboBoxAxisXDate.ValueMember = "SERVER_NAME";
                comboBoxAxisXDate.SelectedIndex = 0;
                // Mono raises no SelectedValueChanged when ValueMember is set (.NET does), so the
                // first option ("ISSUE_DATE", the bank account chart's) would reach the parameter
                // only once another one is selected.
                comboBoxAxisXDate_SelectedValueChanged(this, EventArgs.Empty);
            }
        }

        public string ChartID
        {
            get { return chartID; }
        }

        /// <summary>
        /// The setter only selects the combo value; param3 changes only through
        /// comboBoxAxisYSum_SelectedValueChanged.
        /// </summary>
        public string SelectedYAxisOption
        {
            get { return systemChartparam3; }
            set { comboBoxAxisYSum.SelectedValue = value; }
        }

        /// <summary>
        /// The setter only selects the combo value; param4 changes only through
        /// comboBoxAxisXDate_SelectedValueChanged.
        /// </summary>
        public string SelectedXAxisOption
        {
            get { return systemChartparam4; }
            set { comboBoxAxisXDate.SelectedValue = value; }
        }

        /// <summary>
        /// Pass-through to the selector's low bound; chart_MouseUp sets both bounds and then calls
        /// InvokeIntervalChanged, so param5, param6 and listeners follow.
        /// </summary>
        public DateTime LowDateInterval
        {
            get
            {
                return this.csIntervalSelector1.LowValue;
            }
            set
            {
                this.csIntervalSelector1.LowValue = value;
            }

        }

        public DateTime HighDateInterval
        {
            get
            {
                return this.csIntervalSelector1.HighValue;
            }
            set
            {
                this.csIntervalSelector1.HighValue = value;
            }

        }

        public object SystemChartparam7
        {
            get
            {
                return systemChartparam7;
            }
            set
            {
                systemChartparam7 = value;
            }
        }

        public object SystemChartparam8
        {
            get
            {
                return systemChartparam8;
            }
            set
            {
                systemChartparam8 = value;
            }
        }
               
        /// <summary>
        /// Stores all nine values and redraws. The first four go through ToString, so a null among
        /// them throws; the exception is logged, fields assigned before it keep their new values,
        /// and no chart is requested. The last four are kept as the objects passed.
        /// </summary>
        public void DisplaySystemChart(object _systemChartType, object _param1, object _param2, object _param3, object _param4, object _param5, object _param6, object _param7, object _param8)
        {
            try
            {
                this.systemChartType = _systemChartType;
                this.systemChartparam1 = _param1.ToString();
                this.systemChartparam2 = _param2.ToString();
                this.systemChartparam3 = _param3.ToString();
                this.systemChartparam4 = _param4.ToString();
                this.systemChartparam5 = _param5;
                this.systemChartparam6 = _param6;
                this.systemChartparam7 = _param7;
                this.systemChartparam8 = _param8;
                DisplaySystemChart();
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
        }
		
        /// <summary>
        /// Builds a multi-series chart. It loads the chart row and its series ordered by
        /// SL.PRIORITY, then styles the chart. It builds the title from the name and filters and
        /// loads the background. It creates V#C_CHART_DATA with THE_DATE plus one
        /// THE_SUM_&lt;SERIES_ID&gt; column per series, fills it through GetChartResult, corrects
        /// it and binds it. Series position i, data type slot i+1 and legend slot i all follow that
        /// priority order.
        /// </summary>
        public void DisplayChart(int chart_id)
        {
            try
            {
                chartID = chart_id.ToString();
                chart.Visible = false;
                this.Refresh();
                //Reset data definitions
                chart.ClearData(SysaVo.ChartFX.ClearDataFlag.Data
                    | SysaVo.ChartFX.ClearDataFlag.Axes
                    | SysaVo.ChartFX.ClearDataFlag.Series);

                // Reset, unlike Clear, drops tables and schema; without it, adding V#C_CHART_DATA
                // again would fail with a duplicate table name.
                datasetSeries.Reset();
                datasetCharts.Reset();
                datasetChartsData.Reset();

				// chart_id is an int, so the formatted WHERE clause holds only a number.
				DataAdapter.SelectCommand.CommandText = clientInfoCharts.Select + " " + clientInfoCharts.DataSource + String.Format(" WHERE CHART_ID = {0}", chart_id);
				DataAdapter.Fill(datasetCharts, clientInfoCharts.DataSource);

                // The series list view is narrowed through this parameter, so it must be set
                // before the SELECT below.
                DataLayer.Instance.SetViewParam("VP_CHARTS_SERIES_ID_LIST", "CHART_ID", Convert.ToString(chart_id));
                DataAdapter.SelectCommand.CommandText = "SELECT S.SERIES_ID, S.SERIES_NAME, S.FILTER_ID, S.CREATOR_EMPLOYEE_NAME, S.CREATOR_EMPLOYEE_ID, S.USER_EMPLOYEE_ID, S.ORIGINAL_SERIES_ID, S.SUM_DATA, S.SUM_DATE, S.TIME_SCALE, S.START_VALUE, S.SERIES_FACTOR, S.SERIES_GALLERY, S.SERIES_COLOR, S.SERIES_MARKER, S.SERIES_LINE_STYLE, S.SERIES_LINE_WIDTH, S.SERIES_ROLLUP, S.SERIES_CONNECT, SL.VISIBLE, SL.STACKED FROM VP_EMPLOYEES_SERIES S, VP_CHARTS_SERIES_ID_LIST SL WHERE S.SERIES_ID = SL.SERIES_ID ORDER BY SL.PRIORITY";
                DataAdapter.Fill(datasetSeries, clientInfoSeries.DataSource);

                InitializeChart();

                string charTitle = Convert.ToString(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["CHART_NAME"]);

                //load charttitle fragments if there are filters set for the chart
                int filter1_ID;
                // A DBNull filter maps to -1, and the title block below runs only when at least
                // one id is not -1.
                if (datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID"].Equals(DBNull.Value))
                    filter1_ID = -1;
                else
                    filter1_ID = Convert.ToInt32(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID"]);
                int filter2_ID;
                if (datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID2"].Equals(DBNull.Value))
                    filter2_ID = -1;
                else
                    filter2_ID = Convert.ToInt32(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["FILTER_ID2"]);

                // Each filter in the four pool collections whose id equals either value appends "
                // - " and its name: chart "Revenue" with FILTER_ID 4 and a financial filter 4
                // named "North" gives "Revenue - North". Names follow collection order, not
                // FILTER_ID then FILTER_ID2.
                if (filter1_ID != -1 || filter2_ID != -1)
                {
                    foreach (FinancialFilter ff in DataPool.Instance.FinancialFilters)
                    {
                        if (ff.FilterId == filter1_ID || ff.FilterId == filter2_ID)
                            charTitle = charTitle + " - " + ff.FilterName;
                    }
                    foreach (AccountFilter af in DataPool.Instance.AccountFilters)
                    {
                        if (af.FilterId == filter1_ID || af.FilterId == filter2_ID)
                            charTitle = charTitle + " - " + af.FilterName;
                    }
                    foreach (ItemFilter iff in DataPool.Instance.ItemFilters)
                    {
                        if (iff.FilterId == filter1_ID || iff.FilterId == filter2_ID)
                            charTitle = charTitle + " - " + iff.FilterName;
                    }
                    foreach (VariableFilter vf in DataPool.Instance.VariableFilters)
                    {
                        if (vf.FilterId == filter1_ID || vf.FilterId == filter2_ID)
                            charTitle = charTitle + " - " + vf.FilterName;
                    }
                }
                InitializeTitle(charTitle);
                LoadBackgroundImage(Convert.ToInt32(datasetCharts.Tables["VP_EMPLOYEES_CHARTS"].Rows[0]["CHART_ID"]));

                //prepare view meta object for the chart's data table generating, using the series ID lists
                clientViewCharts = new ClientView();
                // The date column is added first, so it is column 0, which chart_DoubleClick and
                // chart_MouseUp read as a point's date.
                clientViewCharts.ColumnInfoCollection.Add(new ColumnInfo(String.Format("THE_DATE"), String.Empty, "Dátum", "System.DateTime", 150, 0, 0, "textbox", "yyyy.MM.dd", true, true, false, false, false));
                for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
                    clientViewCharts.ColumnInfoCollection.Add(new ColumnInfo(String.Format("THE_SUM_{0}", datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_ID"]), String.Empty, datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i]["SERIES_NAME"].ToString(), "System.Decimal", 150, 0, i, "currency", "N{0}", true, true, false, false, false));

                //generate and build datatable schema using meta object, then fill it with series cache query
                DataTable dataTableChartValues = clientViewCharts.GenerateDataTableSchema("V#C_CHART_DATA");
                datasetChartsData.Tables.Add(dataTableChartValues);
                dataTableChartValues.DefaultView.Sort = "THE_DATE";

                // A failing result query does not stop the display: its error text is appended to
                // the NoData message and the table binds with whatever rows it has.
                try
                {
                    DataLayer.Instance.GetChartResult(chart_id,dataTableChartValues,true);
                }
                catch (Exception exc2)
                {
                    chart.SetMessageText("NoData", chart.GetMessageText("NoData")+"\r\n due to error: \r\n" + ErrorForm.FormatMessage(exc2));
                }
                CorrectChartData();

                chart.AxisX.LabelsFormat.Format = SysaVo.ChartFX.AxisFormat.Date;
                chart.AxisX.LabelsFormat.CustomFormat = "yyyy.MM.dd.";

                // Slot 0 is the date column and slots 1 to n are the series sums, matching the
                // column order built above.
                chart.DataType[0] = SysaVo.ChartFX.DataType.DateTime;
                for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
                    chart.DataType[i + 1] = SysaVo.ChartFX.DataType.Double;
                for (int i = 0; i < datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows.Count; i++)
                    FormatSeries(datasetSeries.Tables["VP_EMPLOYEES_SERIES"].Rows[i], i, Modes.Chart);
                chart.DataSource = datasetChartsData.Tables["V#C_CHART_DATA"];
                // Rescaled after binding, so the axes fit the newly bound data.
                chart.RecalcScale();
                InitializeLegend();

                InitializeFooter();
                chart.Visible = true;
                this.Refresh();
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
        }
        #endregion

        #region Chart Events

        #region Designer Stuff
        /// <summary>
        /// Shared handler of all five interval links. The code is the sender's name minus
        /// "linkIntervall": linkIntervallQ gives Q, linkIntervallYYYY gives YYYY. Nothing happens
        /// unless IntervallClicked has a subscriber; when it has one, param2 is set before the
        /// event so handlers see the new code, and the links are recolored afterwards.
        /// </summary>
        private void linkIntervallYYYY_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (this.IntervallClicked != null)
            {
                systemChartparam2 = ((LinkLabel)sender).Name.Replace("linkIntervall", "");
                this.IntervallClicked(this, systemChartparam2);
                this.highlightIntervalLink();
            }
        }

        /// <summary>
        /// Resets every interval link to blue, then marks the one matching param2 red.
        /// </summary>
        private void highlightIntervalLink()
        {
            this.linkIntervallDDD.LinkColor = Color.Blue;
            this.linkIntervallWW.LinkColor = Color.Blue;
            this.linkIntervallMM.LinkColor = Color.Blue;
            this.linkIntervallQ.LinkColor = Color.Blue;
            this.linkIntervallYYYY.LinkColor = Color.Blue;
            switch (systemChartparam2)
            {
                case "DDD":
                    this.linkIntervallDDD.LinkColor = Color.Red;
                    break;
                case "WW":
                    this.linkIntervallWW.LinkColor = Color.Red;
                    break;
                case "MM":
                    this.linkIntervallMM.LinkColor = Color.Red;
                    break;
                case "Q":
                    this.linkIntervallQ.LinkColor = Color.Red;
                    break;
                case "YYYY":
                    this.linkIntervallYYYY.LinkColor = Color.Red;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Toggles the chart toolbar and moves three overlaid controls between two vertical
        /// positions. The Tools link uses 32 minus its Y (2 to 30 and back); the Y option combo and
        /// label use 58 minus their Y (12 to 46 and 15 to 43). Applying it twice restores each
        /// start position.
        /// </summary>
        private void linkToolbar_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.chart.ToolBarObj.Visible = !this.chart.ToolBarObj.Visible;
            linkToolbar.Location = new System.Drawing.Point(linkToolbar.Location.X, 32 - linkToolbar.Location.Y);
            comboBoxAxisYSum.Location = new System.Drawing.Point(comboBoxAxisYSum.Location.X, 58 - comboBoxAxisYSum.Location.Y);
            linkLabelAxisYSum.Location = new System.Drawing.Point(linkLabelAxisYSum.Location.X, 58 - linkLabelAxisYSum.Location.Y);
        }

        /// <summary>
        /// Swaps the label for its combo and opens the list; comboBoxAxisYSum_DropDownClosed swaps
        /// them back.
        /// </summary>
        private void linkLabelAxisYSum_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            linkLabelAxisYSum.Visible = false;
            comboBoxAxisYSum.Visible = true;
            comboBoxAxisYSum.DroppedDown = true;
        }

        /// <summary>
        /// Swaps the label for its combo and opens the list; comboBoxAxisXDate_DropDownClosed swaps
        /// them back.
        /// </summary>
        private void linkLabelAxisXDate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            linkLabelAxisXDate.Visible = false;
            comboBoxAxisXDate.Visible = true;
            comboBoxAxisXDate.DroppedDown = true;
        }

        /// <summary>
        /// Raises DrillDown for the clicked point when there is a listener. XDate2 is the clicked
        /// row's date, and XDate1 is the previous row's date plus one day: rows 2012.01.31 and
        /// 2012.02.29 with point 1 give 2012.02.01 to 2012.02.29. Any other error, such as a null
        /// param4, drops the event silently.
        /// </summary>
        private void chart_DoubleClick(object sender, SysaVo.ChartFX.MouseEventArgsX e)
        {
            try
            {
                if (DrillDown != null)
                {
                    DrillDownEventArgs ea = new DrillDownEventArgs();
                    ea.Series = e.Series;
                    ea.Point = e.Point;
                    ea.ChartFXHitType = e.HitType.ToString();
                    ea.DateType = systemChartparam4.ToString();
                    ea.DateTypeName = linkLabelAxisXDate.Text;

                    try
                    {
                        // The cast needs a DateTime cell; a DBNull date, as CorrectChartData
                        // leaves in row 0, throws and falls back to MinValue.
                        ea.XDate2 = (DateTime)this.datasetChartsData.Tables["V#C_CHART_DATA"].Rows[e.Point][0];
                    }
                    catch
                    {
                        ea.XDate2 = DateTime.MinValue;
                    }
                    try
                    {
                        // For point 0, row -1 does not exist, so XDate1 falls back to
                        // DateTime.MinValue.
                        ea.XDate1 = Convert.ToDateTime(this.datasetChartsData.Tables["V#C_CHART_DATA"].Rows[e.Point - 1][0]).AddDays(1);
                    }
                    catch
                    {
                        ea.XDate1 = DateTime.MinValue;
                    }
                    DrillDown(this, ea);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Only raises XClicked when there is a subscriber; the control takes no action of its own.
        /// </summary>
        private void linkLabelX_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (this.XClicked != null)
            {
                this.XClicked(this);
            }
        }

        /// <summary>
        /// The guard skips the states a data-bound combo passes through while binding: empty text,
        /// no selected value, or the row view's type name shown before DisplayMember applies.
        /// Otherwise the link shows the option name and param3 takes its SERVER_NAME value.
        /// </summary>
        protected void comboBoxAxisYSum_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (comboBoxAxisYSum.Text != String.Empty && comboBoxAxisYSum.SelectedValue != null && comboBoxAxisYSum.Text != "System.Data.DataRowView")
            {
                linkLabelAxisYSum.Text = comboBoxAxisYSum.Text;
                systemChartparam3 = comboBoxAxisYSum.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Same rule for the X date option and param4; the XAxisOptions setter and the drop-down
        /// close handler also call it directly.
        /// </summary>
        protected void comboBoxAxisXDate_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (comboBoxAxisXDate.Text != String.Empty && comboBoxAxisXDate.SelectedValue != null && comboBoxAxisXDate.Text != "System.Data.DataRowView") 
            {
                linkLabelAxisXDate.Text = comboBoxAxisXDate.Text;
                systemChartparam4 = comboBoxAxisXDate.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// Restores the label and re-runs the value handler, so label and param3 match the final
        /// choice even if no change event fired. It then reports the value through AmountChanged on
        /// every close, even when the selection did not change.
        /// </summary>
        private void comboBoxAxisYSum_DropDownClosed(object sender, System.EventArgs e)
        {
            linkLabelAxisYSum.Visible = true;
            comboBoxAxisYSum.Visible = false;
            this.comboBoxAxisYSum_SelectedValueChanged(sender, e);
            if (AmountChanged != null && comboBoxAxisYSum.SelectedValue != null)
                AmountChanged(this, comboBoxAxisYSum.SelectedValue.ToString());
        }

        /// <summary>
        /// Restores the label, syncs label and param4 through the value handler, then reports the
        /// value through DateChanged on every close, even when the selection did not change.
        /// </summary>
        private void comboBoxAxisXDate_DropDownClosed(object sender, System.EventArgs e)
        {
            linkLabelAxisXDate.Visible = true;
            comboBoxAxisXDate.Visible = false;
            this.comboBoxAxisXDate_SelectedValueChanged(sender, e);
            if (this.DateChanged != null && comboBoxAxisXDate.SelectedValue != null)
                this.DateChanged(this, comboBoxAxisXDate.SelectedValue.ToString());
        }

        /// <summary>
        /// Stores the new bounds as short date strings in the database culture, so
        /// F_GET_SYSTEM_CHART receives them as text in param5 and param6, then forwards the
        /// original arguments.
        /// </summary>
        private void csIntervalSelector1_IntervalChanged(object sender, CSIntervalSelector.IntervalChangedEventArgs e)
        {
            this.systemChartparam5 = e.LowValue.ToString("d", DataPool.Instance.CalmelixDBCulture);
            this.systemChartparam6 = e.HighValue.ToString("d", DataPool.Instance.CalmelixDBCulture);
            if (IntervalChanged != null)
            {
                IntervalChanged(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Left empty without calling base, so this control's own MouseDown event is not raised;
        /// selection runs on the chart's mouse events instead.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Empty and without a base call, so this control's MouseMove event is not raised.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Empty and without a base call, so this control's MouseUp event is not raised.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Starts a rubber-band selection on a left press that HitTest reports over a data item
        /// (non-null drill key) while the data editor is off. The start point stays in chart
        /// coordinates. The chart sits at this control's origin, so this control's PointToScreen
        /// gives the frame's screen position.
        /// </summary>
        private void chart_MouseDown(object sender, SysaVo.ChartFX.MouseEventArgsX e)
        {
            try
            {
                int series, point;
                object drillKey;
                chart.HitTest(e.Location.X, e.Location.Y, out series, out point, out drillKey);

                if ((e.Button == MouseButtons.Left) && (drillKey != null)
                    && (!chart.DataEditor))
                {
                    _IsSelecting = true;
                    _StartPoint = e.Location;
                    _FrameRect = new Rectangle(PointToScreen(_StartPoint), Size.Empty);
                }
            }
            catch (Exception)
            {
            }
        }

        private void chart_MouseMove(object sender, SysaVo.ChartFX.MouseEventArgsX e)
        {
            try
            {
                if (_IsSelecting)
                {
                    // DrawReversibleFrame inverts pixels, so drawing the old frame again erases it
                    // before the resized frame is drawn.
                    ControlPaint.DrawReversibleFrame(_FrameRect, Color.Black, FrameStyle.Dashed);
                    _FrameRect.Width = e.X - _StartPoint.X;
                    _FrameRect.Height = e.Y - _StartPoint.Y;
                    ControlPaint.DrawReversibleFrame(_FrameRect, Color.Black, FrameStyle.Dashed);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Erases the last frame and converts its two horizontal edges to axis values used as row
        /// indices into the bound table. The low value is floored and clamped to 0 through Count-1;
        /// the high value is ceiled and capped at Count-1. Values 2.3 and 5.7 take the dates of
        /// rows 2 and 6, and with ten rows a high value of 11.4 gives row 9.
        /// </summary>
        private void chart_MouseUp(object sender, SysaVo.ChartFX.MouseEventArgsX e)
        {
            try
            {
                if (_IsSelecting)
                {
                    ControlPaint.DrawReversibleFrame(_FrameRect, Color.Black, FrameStyle.Dashed);
                    _FrameRect.Width = e.X - _StartPoint.X;
                    _FrameRect.Height = e.Y - _StartPoint.Y;

                    // Both Display methods bind a DataTable, which this cast relies on.
                    DataTable chartTable = (DataTable)(this.chart.DataSource);
                    if (chartTable.Rows.Count > 0)
                    {
                        double startValue = this.chart.AxisX.PixelToValue(this.PointToClient(_FrameRect.Location).X);
                        double endValue = this.chart.AxisX.PixelToValue(this.PointToClient(new System.Drawing.Point(_FrameRect.Right, _FrameRect.Bottom)).X);
                        DateTime X_Date_1 = (DateTime)chartTable.Rows[Math.Min(chartTable.Rows.Count - 1, Math.Max(0, (int)Math.Floor(Math.Min(startValue, endValue))))][0];
                        DateTime X_Date_2 = (DateTime)chartTable.Rows[Math.Min(chartTable.Rows.Count - 1, (int)Math.Ceiling(Math.Max(startValue, endValue)))][0];

                        // Only drags wider than 20 pixels, in either direction, change the
                        // selector; InvokeIntervalChanged then raises IntervalChanged, which
                        // updates param5 and param6.
                        if (Math.Abs(this._FrameRect.Width) > 20)
                        {
                            this.LowDateInterval = X_Date_1;
                            this.HighDateInterval = X_Date_2;
                            this.csIntervalSelector1.InvokeIntervalChanged();
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // Always runs, so a failed or too-narrow selection still ends the selecting state.
                this._IsSelecting = false;
                this._FrameRect = Rectangle.Empty;
                this._StartPoint = System.Drawing.Point.Empty;
            }
        }
        #endregion
    }
}
