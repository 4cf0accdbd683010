// The chart engine types SysaVo.ChartFX.cs leans on (axis base, collections, point attributes,
// render context, stripes, persistence and data interfaces), written from that file's calls and
// used by the Chart control in Chart.cs.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.CompilerServices;
using Basics = SysaVo.ChartFX.Base;

[assembly: InternalsVisibleTo("Calmelix.Tests")]

namespace SysaVo.ChartFX.Design
{
}

namespace SysaVo.ChartFX.Base
{
	public interface IDisplayInfo
	{
	}

	public interface IRequiresDisplayInfo
	{
		void SetDisplayInfo(IDisplayInfo displayInfo);
	}

	internal enum ObjFlags
	{
		None = 0
	}

	internal interface IPersistBase
	{
		void Serialize(string name, ref double value, double defaultValue);
		void Serialize(string name, ref bool value, bool defaultValue);
		void Serialize(string name, ref int value, int defaultValue);
		void Serialize(string name, ref string value, string defaultValue);
		object Serialize(string name, object value, object defaultValue);
		object Serialize(string name, object value, string typeName, ObjFlags flags);
	}

	internal interface IPersistable
	{
		void Serialize(bool isSaving, IPersistBase persist);
	}

	[Flags]
	internal enum SetPropFlag
	{
		None = 0,
		OutdateActionPaint = 1,
		OutdateActionSort = 2,
		InvalidateEntireChart = 4
	}

	internal enum ElementColor
	{
		Axis
	}

	public enum DataElement
	{
		YValue,
		XValue,
		IniValue
	}

	/// <summary>
	/// Text drawing style: the brush labels are drawn with.
	/// </summary>
	internal class DrawText : IDisposable
	{
		internal readonly Color Color;
		internal readonly SolidBrush Brush;

		public DrawText(Color color)
		{
			this.Color = color;
			this.Brush = new SolidBrush(color);
		}

		public DrawText(DrawText source, Color color) : this(color)
		{
		}

		public void Dispose()
		{
			this.Brush.Dispose();
		}
	}

	internal interface IDataObj
	{
		int Points { get; }
	}

	internal interface IDataArrayEx
	{
		IDataObj DataObj { get; }
		bool HasData { get; }
		double this[int series, int point] { get; }
	}

	internal interface IData
	{
		IDataArrayEx Values { get; }
		IDataArrayEx XValues { get; }
		IDataArrayEx IniValues { get; }
	}

	internal interface IValueFormat
	{
		string FormatNumber(double value);
		CultureInfo Culture { get; }
		string CustomFormat { get; }
	}

	internal interface IAxisBase
	{
		double Min { get; }
		double Max { get; }
		SysaVo.ChartFX.AxisStyle Style { get; }
		double StepBase { get; }
		double MinorStep { get; }
		SysaVo.ChartFX.AxisFormat Format { get; }
		int Decimals { get; }
		double[] CustomSteps { get; }
		IValueFormat GetValueFormat(bool forLabels);
	}

	internal class ScaleInfoBase
	{
		public bool m_bUseXData;
	}
}

namespace SysaVo.ChartFX
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SfxDescriptionAttribute : DescriptionAttribute
	{
		public SfxDescriptionAttribute(string key) : base(key)
		{
		}
	}

	/// <summary>
	/// Label formats. Values below 5 are numeric (linear stepping), 5 and above dates and times.
	/// </summary>
	public enum AxisFormat
	{
		Number = 0,
		Currency = 1,
		Scientific = 2,
		Date = 5,
		Time = 6,
		TimeHHMM = 7,
		MonthNameYear = 8
	}

	/// <summary>
	/// Axis style bits read by the axis steppers.
	/// </summary>
	[Flags]
	internal enum AxisStyle
	{
		None = 0,
		// the minimum is pinned to zero when the data is not negative
		FromZero = 8192,
		// the first tick snaps to the step (linear) or to the calendar period (dates)
		AlignTicks = 4194304
	}

	internal enum TickMark
	{
		None = 0
	}

	/// <summary>
	/// A pen description: colour, width and dash style.
	/// </summary>
	internal class Line
	{
		public Color Color = Color.Empty;
		public int Width = 1;
		public DashStyle Style = DashStyle.Solid;
	}

	internal static class AxisMath
	{
		internal static double Ceiling(double value)
		{
			return Math.Ceiling(value);
		}

		internal static double Floor(double value)
		{
			return Math.Floor(value);
		}

		// Axis values of date axes are OLE Automation dates, in days.
		internal static DateTime FromOADate(double value)
		{
			return DateTime.FromOADate(value);
		}

		internal static double ToOADate(DateTime date)
		{
			return date.ToOADate();
		}
	}

	internal interface IAxisStepper
	{
		void AdjustBounds(ref double min, ref double max);
		double RoundToNiceStep(double step, double range, int steps, double size);
		double BeginStepping(int direction, bool major, double start, double origin, double factor, ref bool labelsOnTicks);
		double GetNextStep(double position, double end, out bool usesData, out bool showLabel, ref double dataPosition);
		string FormatLabel(double value, Basics.IValueFormat valueFormat);
	}

	internal interface IConditionOwner
	{
		void OnConditionChanged();
	}

	/// <summary>
	/// The display info handed to chart items: it names the chart core they belong to.
	/// </summary>
	internal class ChartDisplayInfo : Basics.IDisplayInfo
	{
		internal ChartCore chartCore;

		internal ChartDisplayInfo(ChartCore core)
		{
			this.chartCore = core;
		}
	}

	/// <summary>
	/// The chart's data and its link to the control: boundData holds the bound data, ownerChart is the chart that
	/// recalculates and repaints.
	/// </summary>
	internal class ChartCore
	{
		internal ChartData boundData = new ChartData();
		internal Chart ownerChart;

		internal ChartCore(Chart chart)
		{
			this.ownerChart = chart;
		}

		public bool IsDesignMode
		{
			get { return this.ownerChart.Site != null && this.ownerChart.Site.DesignMode; }
		}

		internal void Changed(Basics.SetPropFlag flags)
		{
			if ((flags & Basics.SetPropFlag.OutdateActionSort) != 0)
				this.ownerChart.Recalculate();
			else
				this.ownerChart.Invalidate();
		}
	}

	/// <summary>
	/// One array of values per series; NaN marks a missing value.
	/// </summary>
	internal class DataArray : Basics.IDataArrayEx, Basics.IDataObj
	{
		internal double[][] values = new double[0][];
		internal int points;

		public Basics.IDataObj DataObj { get { return this; } }
		public int Points { get { return this.points; } }
		public bool HasData { get { return this.values.Length > 0 && this.points > 0; } }
		public double this[int series, int point] { get { return this.values[series][point]; } }
	}

	/// <summary>
	/// Bound data: the Y values per series, and the dates of the label column as X values (xValues),
	/// missing dates filled from their neighbours so they keep rising.
	/// </summary>
	internal class ChartData : Basics.IData
	{
		internal DataArray values = new DataArray();
		internal DataArray xValues = new DataArray();
		internal DataArray ini = new DataArray();
		internal object[] labels = new object[0];
		internal string[] names = new string[0];

		public Basics.IDataArrayEx Values { get { return this.values; } }
		public Basics.IDataArrayEx XValues { get { return this.xValues; } }
		public Basics.IDataArrayEx IniValues { get { return this.ini; } }
	}

	internal class ScaleInfo : Basics.ScaleInfoBase
	{
		internal ChartCore chartCore;

		internal ScaleInfo(ChartCore core)
		{
			this.chartCore = core;
		}
	}

	/// <summary>
	/// The scale of one axis: its range, steps and style, its label format, and where it lies on the
	/// screen once the chart is laid out.
	/// </summary>
	public abstract class AxisBase : Basics.IAxisBase
	{
		// minor step; 0 or less: none
		internal double minorStep;
		// custom steps
		internal double[] customSteps;
		// set: linear stepping even with a date format
		internal object aeu;
		internal object afb;
		internal ScaleInfo axisScaleInfo;
		internal AxisStyle style;
		internal double min;
		internal double max;
		internal double step;
		internal int decimals;
		internal bool reversed;
		internal bool followsData;
		// layout: the axis runs from pixel pixStart over pixLength, showing viewMin..viewMax
		internal bool vertical;
		internal float pixStart;
		internal float pixLength;
		internal double viewMin;
		internal double viewMax;
		private LabelsFormat labelsFormat = new LabelsFormat();

		internal bool IsReversed()
		{
			return this.reversed;
		}

		internal bool FollowsData()
		{
			return this.followsData;
		}

		public LabelsFormat LabelsFormat
		{
			get { return this.labelsFormat; }
		}

		internal float ValueToPixel(double value)
		{
			double f = (this.viewMax == this.viewMin) ? 0 : (value - this.viewMin) / (this.viewMax - this.viewMin);
			if (this.vertical)
				f = 1 - f;
			return (float)(this.pixStart + f * this.pixLength);
		}

		internal double PixelToAxisValue(double pixel)
		{
			double f = (this.pixLength == 0) ? 0 : (pixel - this.pixStart) / this.pixLength;
			if (this.vertical)
				f = 1 - f;
			return this.viewMin + f * (this.viewMax - this.viewMin);
		}

		double Basics.IAxisBase.Min { get { return this.min; } }
		double Basics.IAxisBase.Max { get { return this.max; } }
		AxisStyle Basics.IAxisBase.Style { get { return this.style; } }
		double Basics.IAxisBase.StepBase { get { return this.step; } }
		double Basics.IAxisBase.MinorStep { get { return this.minorStep; } }
		AxisFormat Basics.IAxisBase.Format { get { return this.labelsFormat.Format; } }
		int Basics.IAxisBase.Decimals { get { return this.decimals; } }
		double[] Basics.IAxisBase.CustomSteps { get { return this.customSteps; } }

		Basics.IValueFormat Basics.IAxisBase.GetValueFormat(bool forLabels)
		{
			return this.labelsFormat;
		}
	}

	/// <summary>
	/// A value range of an axis drawn in its own style.
	/// </summary>
	public class AxisSection : Basics.IRequiresDisplayInfo
	{
		private double from = double.NegativeInfinity;
		private double to = double.PositiveInfinity;
		private Color backColor = Color.Empty;
		private Color textColor = Color.Empty;
		private FontStyle fontStyle = FontStyle.Regular;
		// grid flag, major and minor grid lines, major and minor tick marks, label colour
		internal bool showGrid;
		internal Line majorGridLine;
		internal Line minorGridLine;
		internal TickMark majorTickMark;
		internal TickMark minorTickMark;
		internal Color labelColor = Color.Empty;
		internal AxisBase sectionAxis;
		internal ChartCore core;

		public AxisSection()
		{
		}

		public double From { get { return this.from; } set { this.from = value; Changed(); } }
		public double To { get { return this.to; } set { this.to = value; Changed(); } }
		public Color BackColor { get { return this.backColor; } set { this.backColor = value; Changed(); } }
		public Color TextColor { get { return this.textColor; } set { this.textColor = value; Changed(); } }
		public FontStyle FontStyle { get { return this.fontStyle; } set { this.fontStyle = value; Changed(); } }

		private void Changed()
		{
			if (this.core != null)
				this.core.Changed(Basics.SetPropFlag.InvalidateEntireChart);
		}

		void Basics.IRequiresDisplayInfo.SetDisplayInfo(Basics.IDisplayInfo displayInfo)
		{
			this.core = ((ChartDisplayInfo)displayInfo).chartCore;
		}
	}

	/// <summary>
	/// A list of chart items; items added get the chart's display info.
	/// </summary>
	public abstract class DisplayBaseCollection
	{
		internal Basics.IDisplayInfo itemDisplayInfo;
		internal ArrayList itemList = new ArrayList();

		protected IList List
		{
			get { return this.itemList; }
		}

		protected abstract Basics.IRequiresDisplayInfo NewItem();

		public int Count
		{
			get { return this.itemList.Count; }
		}

		internal void CheckIndex(int index)
		{
			if (index < 0 || index >= this.itemList.Count)
				throw new ArgumentOutOfRangeException("index");
		}

		// Reading or writing past the end adds new items up to the index.
		internal void Grow(int index)
		{
			while (this.itemList.Count <= index)
				AddItems(new object[] { NewItem() });
		}

		protected void AddItems(Array items)
		{
			foreach (object item in items)
			{
				if (this.itemDisplayInfo != null)
					((Basics.IRequiresDisplayInfo)item).SetDisplayInfo(this.itemDisplayInfo);
				this.itemList.Add(item);
			}
		}

		public int IndexOf(object item)
		{
			return this.itemList.IndexOf(item);
		}
	}

	/// <summary>
	/// Drawing attributes of points: colour, marker, line style and width.
	/// </summary>
	public class PointAttributes
	{
		private Color color = Color.Empty;
		private MarkerShape markerShape = MarkerShape.Circle;
		private DashStyle lineStyle = DashStyle.Solid;
		private short lineWidth = 1;
		internal ChartCore core;

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; NotifyChanged(Basics.SetPropFlag.InvalidateEntireChart); }
		}

		public MarkerShape MarkerShape
		{
			get { return this.markerShape; }
			set { this.markerShape = value; NotifyChanged(Basics.SetPropFlag.InvalidateEntireChart); }
		}

		public DashStyle LineStyle
		{
			get { return this.lineStyle; }
			set { this.lineStyle = value; NotifyChanged(Basics.SetPropFlag.InvalidateEntireChart); }
		}

		public short LineWidth
		{
			get { return this.lineWidth; }
			set { this.lineWidth = value; NotifyChanged(Basics.SetPropFlag.InvalidateEntireChart); }
		}

		internal void SerializeAttributes(bool isSaving, Basics.IPersistBase persist)
		{
			int width = this.lineWidth;
			persist.Serialize("LineWidth", ref width, 1);
			this.lineWidth = (short)width;
			this.color = (Color)persist.Serialize("Color", this.color, Color.Empty);
			this.markerShape = (MarkerShape)persist.Serialize("MarkerShape", this.markerShape, MarkerShape.Circle);
			this.lineStyle = (DashStyle)persist.Serialize("LineStyle", this.lineStyle, DashStyle.Solid);
		}

		internal void SetCore(ChartDisplayInfo displayInfo)
		{
			this.core = displayInfo.chartCore;
		}

		internal void NotifyChanged(Basics.SetPropFlag flags)
		{
			if (this.core != null)
				this.core.Changed(flags);
		}
	}

	internal class GxContext
	{
		internal Graphics Graphics;
		// the chart object being drawn
		public object CurrentObject;
	}

	/// <summary>
	/// What one drawing pass needs: the graphics and the plot area.
	/// </summary>
	internal class RenderContext
	{
		internal GxContext m_gx = new GxContext();
		internal Rectangle plot;

		internal RenderContext(Graphics graphics, Rectangle plot)
		{
			this.m_gx.Graphics = graphics;
			this.plot = plot;
		}

		// A pen for the line; an empty line colour takes the element's colour, and a width or
		// dash style below zero keeps the line's own.
		internal Pen CreatePen(Line line, Basics.ElementColor element, int width, int style)
		{
			Color color = line.Color.IsEmpty ? Color.Gray : line.Color;
			Pen pen = new Pen(color, width < 0 ? line.Width : width);
			pen.DashStyle = style < 0 ? line.Style : (DashStyle)style;
			return pen;
		}
	}

	/// <summary>
	/// A band across the plot between two values of an axis.
	/// </summary>
	internal class Stripe
	{
		public Color Color;
		internal AxisBase stripeAxis;

		internal void Draw(RenderContext context, double from, double to, bool outline)
		{
			float a = this.stripeAxis.ValueToPixel(from);
			float b = this.stripeAxis.ValueToPixel(to);
			RectangleF band = this.stripeAxis.vertical
				? new RectangleF(context.plot.Left, Math.Min(a, b), context.plot.Width, Math.Abs(b - a))
				: new RectangleF(Math.Min(a, b), context.plot.Top, Math.Abs(b - a), context.plot.Height);
			band.Intersect(context.plot);
			using (SolidBrush brush = new SolidBrush(this.Color))
				context.m_gx.Graphics.FillRectangle(brush, band);
			if (outline)
				using (Pen pen = new Pen(this.Color))
					context.m_gx.Graphics.DrawRectangle(pen, band.X, band.Y, band.Width, band.Height);
		}
	}
}
