// Drawing, layout, hit testing, printing and export of the Chart control. The axis labels come from
// the axis steppers of SysaVo.ChartFX.cs.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite;
using Basics = SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public partial class Chart
	{
		/// <summary>
		/// Fallback colours for series with no colour of their own. The series index wraps modulo
		/// the eight entries, so series index 8 gets RoyalBlue again, like index 0.
		/// </summary>
		private static readonly Color[] palette = { Color.RoyalBlue, Color.Firebrick, Color.ForestGreen, Color.DarkOrange, Color.Purple, Color.Teal, Color.Goldenrod, Color.SlateGray };

		// Layout of the last screen drawing: the plot area, and per series and point the drawn
		// position (NaN for gaps) and bar rectangle (empty unless a bar).
		private Rectangle plot;
		/// <summary>
		/// These start empty so HitTest finds nothing before the first screen paint. Only a screen
		/// drawing in Draw replaces them.
		/// </summary>
		private PointF[][] positions = new PointF[0][];
		private RectangleF[][] bars = new RectangleF[0][];

		/// <summary>
		/// Left empty because Draw fills its whole bounds with BackColor before drawing anything
		/// else.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The true flag makes Draw keep the plot rectangle and point layout of this drawing,
			// which HitTest uses.
			Draw(e.Graphics, ChartArea(), true);
		}

		// The client area below the tool bar.
		private Rectangle ChartArea()
		{
			Rectangle area = ClientRectangle;
			// When the tool bar strip is visible, the area is moved down and shortened by its
			// height. For example, a client height of 400 with a 25 px strip gives Y 25 and height
			// 375.
			if (this.toolBar.strip.Visible)
			{
				area.Y += this.toolBar.strip.Height;
				area.Height -= this.toolBar.strip.Height;
			}
			return area;
		}

		/// <summary>
		/// The order is: background colour, background image, border, margins, titles, then either
		/// the no-data message or the legend and plot. Bitmap and print drawings pass screen false,
		/// so they leave the layout used for hit testing untouched.
		/// </summary>
		internal void Draw(Graphics g, Rectangle bounds, bool screen)
		{
			ChartData data = this.core.boundData;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (SolidBrush back = new SolidBrush(BackColor))
				g.FillRectangle(back, bounds);
			if (BackgroundImage != null)
				g.DrawImage(BackgroundImage, bounds);
			Rectangle r = bounds;
			// A border object takes precedence over the emboss effect. Each border insets r by its
			// own width on every side.
			if (this.borderObject != null)
			{
				this.borderObject.Draw(g, r);
				r.Inflate(-SysaVo.ChartFX.Borders.ImageBorder.Width, -SysaVo.ChartFX.Borders.ImageBorder.Width);
			}
			else if (this.borderEffect == BorderEffect.Emboss)
			{
				ControlPaint.DrawBorder3D(g, r, Border3DStyle.Bump);
				r.Inflate(-2, -2);
			}
			// Each side is inset by its gap plus 4 px. For example, leftGap 10 moves the left edge
			// 14 px inwards.
			r = Rectangle.FromLTRB(r.Left + this.leftGap + 4, r.Top + this.topGap + 4, r.Right - this.rightGap - 4, r.Bottom - this.bottomGap - 4);
			r = DrawTitles(g, r);

			// These defaults stay in place when there is no data or the plot is too small. A
			// screen drawing then stores an empty layout, and HitTest returns None everywhere.
			Rectangle plotArea = Rectangle.Empty;
			PointF[][] positions = new PointF[0][];
			RectangleF[][] bars = new RectangleF[0][];
			// There is no data when there are no points or no series.
			if (data.values.points == 0 || data.values.values.Length == 0)
			{
				string message = GetMessageText("NoData");
				// A null message text means nothing is drawn at all.
				if (message != null)
					using (SolidBrush brush = new SolidBrush(ForeColor))
					using (StringFormat format = new StringFormat())
					{
						format.Alignment = format.LineAlignment = StringAlignment.Center;
						g.DrawString(message, Font, brush, r, format);
					}
			}
			else
			{
				// The legend takes its space out of r first, and the plot gets the rest.
				if (SerLegBox)
					r = DrawLegend(g, r, data.values.values.Length);
				plotArea = DrawPlot(g, r, data, out positions, out bars);
			}
			if (screen)
			{
				this.plot = plotArea;
				this.positions = positions;
				this.bars = bars;
			}
		}

		// Titles docked at the top are stacked downwards in index order, those at the bottom
		// upwards; each takes its text height plus its gap. Returns what is left.
		private Rectangle DrawTitles(Graphics g, Rectangle r)
		{
			// Titles are processed in list order. Each one shrinks r, so earlier titles sit nearer
			// the outer edge.
			for (int i = 0; i < this.titles.Count; i++)
			{
				TitleDockable title = this.titles[i];
				if (string.IsNullOrEmpty(title.Text))
					continue;
				Font font = title.Font ?? Font;
				// The height is measured with wrapping at r.Width and rounded up, so a 15.3 px
				// text takes 16 px.
				int height = (int)Math.Ceiling(g.MeasureString(title.Text, font, r.Width).Height);
				// Any DockArea other than Top is placed at the bottom.
				Rectangle box = new Rectangle(r.Left, title.DockArea == DockArea.Top ? r.Top : r.Bottom - height, r.Width, height);
				using (SolidBrush brush = new SolidBrush(ForeColor))
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = title.Alignment;
					g.DrawString(title.Text, font, brush, box, format);
				}
				// For example, r.Top 20, height 16 and Gap 4 leave a new top of 40.
				if (title.DockArea == DockArea.Top)
					r = Rectangle.FromLTRB(r.Left, r.Top + height + title.Gap, r.Right, r.Bottom);
				else
					r = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom - height - title.Gap);
			}
			return r;
		}

		// The legend box, at the near end of the left side (or of the right side unless docked
		// left): one line per series with its colour and name. Returns what is left.
		private Rectangle DrawLegend(Graphics g, Rectangle r, int count)
		{
			Font font = Font;
			// Each legend line is the font height plus 4 px of spacing.
			int lineHeight = (int)Math.Ceiling(font.GetHeight(g)) + 4;
			float width = 0;
			for (int s = 0; s < count; s++)
				width = Math.Max(width, g.MeasureString(SeriesName(s), font).Width);
			// The extra 34 px covers the 28 px symbol column in front of the names, plus padding.
			int boxWidth = (int)width + 34;
			// Docked is tested as flags: any Left bit puts the box on the left.
			bool left = (this.legendBox.Docked & Docked.Left) != 0;
			// The box is 3 px taller at the top and bottom than its lines. For example, 3 series
			// with 18 px lines give a height of 60.
			Rectangle box = new Rectangle(left ? r.Left : r.Right - boxWidth, r.Top, boxWidth, lineHeight * count + 6);
			g.FillRectangle(Brushes.White, box);
			g.DrawRectangle(Pens.Gray, box);
			for (int s = 0; s < count; s++)
			{
				SeriesAttributes a = this.series[s];
				Color color = SeriesColor(s);
				int y = box.Top + 3 + s * lineHeight;
				PointF middle = new PointF(box.Left + 14, y + lineHeight / 2f);
				// Bar and area series get a filled swatch. All other galleries get a short line in
				// the series pen plus their marker.
				if (a.Gallery == Gallery.Bar || a.Gallery == Gallery.Area || a.Gallery == Gallery.CurveArea)
					using (SolidBrush brush = new SolidBrush(color))
						g.FillRectangle(brush, middle.X - 6, middle.Y - 5, 12, 10);
				else
				{
					using (Pen pen = SeriesPen(a, color))
						g.DrawLine(pen, middle.X - 9, middle.Y, middle.X + 9, middle.Y);
					Markers.Draw(g, a.MarkerShape, middle, 3, color);
				}
				// Hidden series are still listed, with their names greyed.
				using (SolidBrush brush = new SolidBrush(a.Visible ? ForeColor : Color.Gray))
					g.DrawString(SeriesName(s), font, brush, box.Left + 28, y + 2);
			}
			// The rest of r excludes the box and a further 6 px gap on the side the box is on.
			return left ? Rectangle.FromLTRB(box.Right + 6, r.Top, r.Right, r.Bottom) : Rectangle.FromLTRB(r.Left, r.Top, box.Left - 6, r.Bottom);
		}

		private Color SeriesColor(int series)
		{
			Color color = this.series[series].Color;
			// An empty Color means the palette is used.
			return color.IsEmpty ? palette[series % palette.Length] : color;
		}

		private static Pen SeriesPen(SeriesAttributes a, Color color)
		{
			// LineWidth is raised to at least 1, so a zero width still draws a one-pixel line.
			Pen pen = new Pen(color, Math.Max((short)1, a.LineWidth));
			pen.DashStyle = a.LineStyle;
			return pen;
		}

		/// <summary>
		/// With smoothing on, Lines are drawn as Curve and Area as CurveArea. Both the value range
		/// and the drawing use this, so they agree on which series are filled.
		/// </summary>
		private Gallery DrawnGallery(SeriesAttributes a)
		{
			if (this.smooth && a.Gallery == Gallery.Lines)
				return Gallery.Curve;
			if (this.smooth && a.Gallery == Gallery.Area)
				return Gallery.CurveArea;
			return a.Gallery;
		}

		private Rectangle DrawPlot(Graphics g, Rectangle r, ChartData data, out PointF[][] positions, out RectangleF[][] bars)
		{
			int n = data.values.points;
			int count = data.values.values.Length;
			positions = new PointF[count][];
			bars = new RectangleF[count][];

			// Tops and bases of the drawn values: a stacked series starts on the top of the stacked
			// series before it, any other on zero.
			double[][] tops = new double[count][];
			double[][] bases = new double[count][];
			// stack keeps, per point, the top of the stacked series seen so far, in series order.
			// For example, stacked values 3 then 2 give the first series base 0 and top 3, and the
			// second base 3 and top 5.
			double[] stack = new double[n];
			double min = double.MaxValue;
			double max = double.MinValue;
			for (int s = 0; s < count; s++)
			{
				SeriesAttributes a = this.series[s];
				Gallery gallery = DrawnGallery(a);
				bool filled = gallery == Gallery.Bar || gallery == Gallery.Area || gallery == Gallery.CurveArea;
				tops[s] = new double[n];
				bases[s] = new double[n];
				for (int p = 0; p < n; p++)
				{
					double value = data.values[s, p];
					// NaN marks a gap or a hidden series. Such points are left out of the range,
					// bars, lines, markers, labels and hit testing.
					tops[s][p] = bases[s][p] = double.NaN;
					if (!a.Visible || double.IsNaN(value))
						continue;
					// A non-stacked series always rests on zero, even when other series are
					// stacked.
					double bottom = a.Stacked ? stack[p] : 0;
					tops[s][p] = bottom + value;
					bases[s][p] = bottom;
					if (a.Stacked)
						stack[p] = bottom + value;
					// Tops always count towards the range, but bases only count for filled or
					// stacked series. For example, line values 5..9 scale to 5..9, while bar
					// values 5..9 also take in 0.
					min = Math.Min(min, bottom + value);
					max = Math.Max(max, bottom + value);
					if (filled || a.Stacked)
					{
						min = Math.Min(min, bottom);
						max = Math.Max(max, bottom);
					}
				}
			}
			// If no visible value exists, min is still MaxValue, so the default range is 0..1.
			if (min > max)
			{
				min = 0;
				max = 1;
			}

			Font font = Font;
			int fontHeight = (int)Math.Ceiling(font.GetHeight(g));
			// Half a font height is kept at the top for the top Y label, which is centred on its
			// tick. Below, a font height plus 6 px is kept for the X labels drawn at plot.Bottom +
			// 5.
			Rectangle area = Rectangle.FromLTRB(r.Left, r.Top + fontHeight / 2, r.Right, r.Bottom - fontHeight - 6);
			// ScaleY has to run before measuring, because the widest Y label decides the left
			// margin.
			ScaleY(min, max, area.Height);
			float labelWidth = 0;
			foreach (KeyValuePair<double, string> label in this.axisY.labels)
				labelWidth = Math.Max(labelWidth, g.MeasureString(label.Value, font).Width);
			// X labels are centred on their points, so half the width of the last X label is kept
			// free on the right.
			float lastHalf = data.xValues.HasData ? g.MeasureString(this.axisX.LabelsFormat.FormatNumber(data.xValues[0, n - 1]), font).Width / 2 : 0;
			Rectangle plot = Rectangle.FromLTRB(area.Left + (int)labelWidth + 8, area.Top, area.Right - (int)lastHalf, area.Bottom);
			// A plot narrower or lower than 10 px draws nothing and returns an empty layout.
			if (plot.Width < 10 || plot.Height < 10)
			{
				positions = new PointF[0][];
				bars = new RectangleF[0][];
				return Rectangle.Empty;
			}
			// The pixel extents must be set before ScaleX and before any ValueToPixel call below.
			this.axisY.pixStart = plot.Top;
			this.axisY.pixLength = plot.Height;
			this.axisX.pixStart = plot.Left;
			this.axisX.pixLength = plot.Width;
			ScaleX(g, plot.Width);

			RenderContext context = new RenderContext(g, plot);
			if (this.insideColor.A > 0)
				using (SolidBrush brush = new SolidBrush(this.insideColor))
					g.FillRectangle(brush, plot);
			List<KeyValuePair<double, string>> yLabels = this.axisY.labels;
			// Stripes span label pairs 0–1, 2–3 and so on. An odd last label gets no stripe.
			if (this.axisY.Interlaced)
				for (int i = 0; i + 1 < yLabels.Count; i += 2)
				{
					Stripe stripe = new Stripe();
					stripe.Color = Color.FromArgb(40, Color.Gray);
					stripe.stripeAxis = this.axisY;
					stripe.Draw(context, yLabels[i].Key, yLabels[i + 1].Key, false);
				}
			DrawAxis(context, this.axisY, font, fontHeight);
			DrawAxis(context, this.axisX, font, fontHeight);

			// bar slots: each non-stacked bar series has its own, stacked bars share one
			int groups = 0;
			// For example, bars A, stacked B, stacked C and D get slots 0, 1, 1 and 2, so groups
			// is 3.
			int stackedGroup = -1;
			int[] group = new int[count];
			for (int s = 0; s < count; s++)
			{
				SeriesAttributes a = this.series[s];
				if (!a.Visible || DrawnGallery(a) != Gallery.Bar)
					continue;
				if (!a.Stacked)
					group[s] = groups++;
				else
				{
					if (stackedGroup < 0)
						stackedGroup = groups++;
					group[s] = stackedGroup;
				}
			}
			// Each point gets 80% of its share of the width. A 400 px plot with 10 points gives a
			// 32 px slot, so with 3 groups each bar is about 10.7 px wide.
			float slot = plot.Width / (float)n * 0.8f;
			// Zero is clamped into the view range. With a view of 5..10, non-stacked bars and
			// areas grow from 5.
			double zero = Math.Max(this.axisY.viewMin, Math.Min(this.axisY.viewMax, 0));

			// The clip is saved, widened 6 px beyond the plot so edge markers show, and restored
			// at the end.
			Region clip = g.Clip;
			g.SetClip(Rectangle.Inflate(plot, 6, 6));
			for (int s = 0; s < count; s++)
			{
				SeriesAttributes a = this.series[s];
				Gallery gallery = DrawnGallery(a);
				Color color = SeriesColor(s);
				// Positions are filled for every series, hidden ones included; theirs are all NaN.
				// Bars of non-bar or hidden series stay empty rectangles, which HitTest relies on.
				positions[s] = new PointF[n];
				bars[s] = new RectangleF[n];
				for (int p = 0; p < n; p++)
				{
					positions[s][p] = double.IsNaN(tops[s][p]) ? new PointF(float.NaN, float.NaN)
						: new PointF(this.axisX.ValueToPixel(p), this.axisY.ValueToPixel(tops[s][p]));
				}
				if (!a.Visible)
					continue;
				if (gallery == Gallery.Bar)
				{
					float width = slot / Math.Max(1, groups);
					using (SolidBrush brush = new SolidBrush(color))
					using (Pen pen = new Pen(ControlPaint.Dark(color)))
						for (int p = 0; p < n; p++)
						{
							if (double.IsNaN(tops[s][p]))
								continue;
							// The bar's left edge is the point centre minus half the slot, plus
							// its group offset.
							float left = this.axisX.ValueToPixel(p) - slot / 2 + group[s] * width;
							float top = this.axisY.ValueToPixel(tops[s][p]);
							float bottom = this.axisY.ValueToPixel(a.Stacked ? bases[s][p] : zero);
							// Min and Max keep the height positive for values below the base.
							bars[s][p] = RectangleF.FromLTRB(left, Math.Min(top, bottom), left + width, Math.Max(top, bottom));
							g.FillRectangle(brush, bars[s][p]);
							g.DrawRectangle(pen, bars[s][p].X, bars[s][p].Y, bars[s][p].Width, bars[s][p].Height);
						}
					continue;
				}
				// contiguous runs between gaps
				using (Pen pen = SeriesPen(a, color))
				using (SolidBrush fill = new SolidBrush(Color.FromArgb(170, color)))
					for (int start = 0; start < n; start++)
					{
						// For example, tops [1, NaN, 2, 3] give the runs {0} and {2,3}. Setting
						// start to end lets the loop increment step past the gap.
						if (double.IsNaN(tops[s][start]))
							continue;
						int end = start;
						while (end + 1 < n && !double.IsNaN(tops[s][end + 1]))
							end++;
						PointF[] run = new PointF[end - start + 1];
						Array.Copy(positions[s], start, run, 0, run.Length);
						// A single-point run has no line; only its marker, if any, shows it.
						if (run.Length > 1)
							DrawRun(g, gallery, pen, fill, run, a.Stacked ? bases[s] : null, start, zero);
						start = end;
					}
				if (a.MarkerShape != MarkerShape.None)
					for (int p = 0; p < n; p++)
						if (!double.IsNaN(tops[s][p]))
							Markers.Draw(g, a.MarkerShape, positions[s][p], 2 + a.LineWidth, color);
			}
			// The label shows the series' own value, not the stacked top, placed above the point.
			if (this.pointLabels)
				using (SolidBrush brush = new SolidBrush(ForeColor))
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					for (int s = 0; s < count; s++)
						for (int p = 0; p < n; p++)
							if (!double.IsNaN(tops[s][p]))
								g.DrawString(this.axisY.LabelsFormat.FormatNumber(data.values[s, p]), font, brush, positions[s][p].X, positions[s][p].Y - fontHeight - 4, format);
				}
			g.Clip = clip;
			return plot;
		}

		// One unbroken run of a line, curve, step or area series; areas fill down to zero or, when
		// stacked, to the series below.
		private void DrawRun(Graphics g, Gallery gallery, Pen pen, Brush fill, PointF[] run, double[] bases, int start, double zero)
		{
			// Step and line runs are stroked through line. Curves and area fills use run itself.
			PointF[] line = run;
			if (gallery == Gallery.Step)
			{
				// For 3 points this makes 5 vertices: p0, (x1,y0), p1, (x2,y1), p2. Each step is
				// horizontal first, then vertical.
				line = new PointF[run.Length * 2 - 1];
				for (int i = 0; i < run.Length; i++)
				{
					line[2 * i] = run[i];
					if (i + 1 < run.Length)
						line[2 * i + 1] = new PointF(run[i + 1].X, run[i].Y);
				}
			}
			bool curve = gallery == Gallery.Curve || gallery == Gallery.CurveArea;
			if (gallery == Gallery.Area || gallery == Gallery.CurveArea)
			{
				// The bottom edge is stored in reverse. The path goes along the top left to right,
				// then back along the bottom right to left, before closing.
				PointF[] bottom = new PointF[run.Length];
				for (int i = 0; i < run.Length; i++)
					bottom[run.Length - 1 - i] = new PointF(run[i].X, this.axisY.ValueToPixel(bases != null ? bases[start + i] : zero));
				using (GraphicsPath path = new GraphicsPath())
				{
					if (curve)
						path.AddCurve(run, 0.5f);
					else
						path.AddLines(run);
					// The bottom edge is only curved for a stacked curve area. The zero baseline
					// is always straight.
					if (curve && bases != null)
						path.AddCurve(bottom, 0.5f);
					else
						path.AddLines(bottom);
					path.CloseFigure();
					g.FillPath(fill, path);
				}
			}
			// The outline is drawn after the fill so it stays visible on top.
			if (curve)
				g.DrawCurve(pen, run, 0.5f);
			else
				g.DrawLines(pen, line);
		}

		// Gridlines, axis line, ticks and labels of one axis. X labels that would overlap the one
		// before are left out.
		private void DrawAxis(RenderContext context, Axis axis, Font font, int fontHeight)
		{
			Graphics g = context.m_gx.Graphics;
			Rectangle plot = context.plot;
			context.m_gx.CurrentObject = axis;
			using (Pen grid = context.CreatePen(axis.grid, Basics.ElementColor.Axis, -1, -1))
			using (Pen line = new Pen(Color.DimGray))
			using (SolidBrush text = new SolidBrush(axis.TextColor))
			using (StringFormat format = new StringFormat())
			{
				// lastRight is the right edge, plus 4 px, of the last drawn X label. For example,
				// a label at 100 that is 40 wide sets 124, so a 40 px label at 140 (left edge 120)
				// is skipped. Its gridline and tick are still drawn.
				float lastRight = float.MinValue;
				foreach (KeyValuePair<double, string> label in axis.labels)
				{
					float at = axis.ValueToPixel(label.Key);
					if (axis.vertical)
					{
						if (axis.Gridlines)
							g.DrawLine(grid, plot.Left, at, plot.Right, at);
						g.DrawLine(line, plot.Left - 4, at, plot.Left, at);
						format.Alignment = StringAlignment.Far;
						// Y labels are right-aligned in a box from x 0 to 6 px left of the plot,
						// centred on their tick.
						g.DrawString(label.Value, font, text, new RectangleF(0, at - fontHeight / 2f, plot.Left - 6, fontHeight + 2), format);
					}
					else
					{
						if (axis.Gridlines)
							g.DrawLine(grid, at, plot.Top, at, plot.Bottom);
						g.DrawLine(line, at, plot.Bottom, at, plot.Bottom + 4);
						float width = g.MeasureString(label.Value, font).Width;
						if (at - width / 2 < lastRight)
							continue;
						lastRight = at + width / 2 + 4;
						format.Alignment = StringAlignment.Center;
						g.DrawString(label.Value, font, text, at, plot.Bottom + 5, format);
					}
				}
				if (axis.vertical)
					g.DrawLine(line, plot.Left, plot.Top, plot.Left, plot.Bottom);
				else
					g.DrawLine(line, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
			}
		}

		// Y scale: nice bounds and step from the linear stepper, widened to whole steps; the
		// labels are the stepper's, one per step.
		internal void ScaleY(double min, double max, int height)
		{
			Axis axis = this.axisY;
			IAxisStepper stepper = AxisStepperFactory.CreateStepper(axis);
			stepper.AdjustBounds(ref min, ref max);
			// Flat data would give a zero range. For example, all values 5 become 5..6.
			if (max <= min)
				max = min + 1;
			// One step per 40 px, at least 2. For example, 300 px asks for 7 steps.
			int count = Math.Max(2, height / 40);
			axis.min = min;
			axis.max = max;
			double step = stepper.RoundToNiceStep((max - min) / count, max - min, count, height);
			axis.step = step;
			// The bounds are widened to whole steps: min 3, max 47 and step 10 give 0..50.
			axis.min = axis.viewMin = Math.Floor(min / step) * step;
			axis.max = axis.viewMax = Math.Ceiling(max / step) * step;
			axis.labels.Clear();
			bool labelsOnTicks = false;
			bool usesData;
			bool showLabel;
			double dataPosition = 0;
			double position = axis.min + stepper.BeginStepping(1, true, axis.min, 0, 0, ref labelsOnTicks);
			// The step/1000 tolerance keeps the last label when summed steps land just above max
			// through rounding.
			while (position <= axis.max + step / 1000)
			{
				double next = stepper.GetNextStep(position, axis.max, out usesData, out showLabel, ref dataPosition);
				if (showLabel)
					axis.labels.Add(new KeyValuePair<double, string>(position, stepper.FormatLabel(position, axis.LabelsFormat)));
				position += next;
			}
		}

		// X scale: points sit at 0..n-1. The date stepper walks the X dates in calendar steps
		// (days, weeks, half months, months, quarters, years) chosen so the labels fit the width;
		// each tick lands on the first point at or after its period's end and is labelled with that point's date.
		internal void ScaleX(Graphics g, int width)
		{
			Axis axis = this.axisX;
			ChartData data = this.core.boundData;
			int n = data.values.points;
			// Point p is centred in the unit slot p-0.5..p+0.5. For example, 10 points span
			// -0.5..9.5.
			axis.viewMin = -0.5;
			axis.viewMax = n - 0.5;
			axis.labels.Clear();
			// Without X values, the X axis gets no labels, only its line.
			if (!data.xValues.HasData)
				return;
			double first = data.xValues[0, 0];
			double last = data.xValues[0, n - 1];
			axis.min = first;
			axis.max = last;
			IAxisStepper stepper = AxisStepperFactory.CreateStepper(axis);
			// Every label is sized like the formatted last X value, plus 16 px spacing.
			int labelWidth = (int)g.MeasureString(axis.LabelsFormat.FormatNumber(last), Font).Width + 16;
			int count = Math.Max(1, width / labelWidth);
			double range = last - first;
			// A zero range, as with one point or equal dates, asks for a step of 1.
			axis.step = stepper.RoundToNiceStep(range > 0 ? range / count : 1, range, count, width);
			bool labelsOnTicks = false;
			bool usesData;
			bool showLabel;
			double dataPosition = first;
			// Positions are point indices, not X values. The loop ends at the last index, n - 1.
			double position = axis.viewMin + stepper.BeginStepping(1, true, first, first, 0, ref labelsOnTicks);
			while (position <= n - 1)
			{
				double step = stepper.GetNextStep(position, n - 1, out usesData, out showLabel, ref dataPosition);
				// Only positions on a point, whose date has not run past the last X value, get a
				// label.
				if (showLabel && position >= 0 && dataPosition <= last)
					axis.labels.Add(new KeyValuePair<double, string>(position, stepper.FormatLabel(data.xValues[0, (int)position], axis.LabelsFormat)));
				// A step that is zero or negative ends the walk.
				if (step <= 0)
					break;
				position += step;
			}
		}

		/// <summary>
		/// What lies at a pixel of the chart: a point (its marker, line vertex or bar) of a
		/// visible series, the plot area around the points, or nothing.
		/// </summary>
		public HitType HitTest(int x, int y, out int series, out int point, out object obj)
		{
			series = -1;
			point = -1;
			obj = null;
			// Series are searched last to first, so the series drawn on top wins. NaN positions
			// fail both comparisons, so gaps are never hit.
			for (int s = this.positions.Length - 1; s >= 0; s--)
			{
				if (!this.series[s].Visible)
					continue;
				// The hit zone is a square of half-width 4 + LineWidth around each point.
				float radius = 4 + this.series[s].LineWidth;
				for (int p = 0; p < this.positions[s].Length; p++)
				{
					PointF at = this.positions[s][p];
					// A point is hit either by its bar rectangle or by being within the radius on
					// both axes.
					if (this.bars[s][p].Contains(x, y) || Math.Abs(at.X - x) <= radius && Math.Abs(at.Y - y) <= radius)
					{
						series = s;
						point = p;
						obj = this.series[s];
						return HitType.Point;
					}
				}
			}
			// Inside means on the plot area but on no point.
			if (this.plot.Contains(x, y))
			{
				obj = this;
				return HitType.Inside;
			}
			return HitType.None;
		}

		internal Bitmap ToBitmap()
		{
			Rectangle area = ChartArea();
			// Each side is at least 1 px, because a Bitmap cannot have a zero size.
			Bitmap bitmap = new Bitmap(Math.Max(1, area.Width), Math.Max(1, area.Height));
			using (Graphics g = Graphics.FromImage(bitmap))
				Draw(g, new Rectangle(Point.Empty, bitmap.Size), false);
			return bitmap;
		}

		// The data as tab-separated text: a header line, then one line per point.
		internal string ToText()
		{
			ChartData data = this.core.boundData;
			StringBuilder text = new StringBuilder();
			for (int s = 0; s < data.values.values.Length; s++)
				text.Append('\t').Append(SeriesName(s));
			text.AppendLine();
			for (int p = 0; p < data.values.points; p++)
			{
				text.Append(PointLabel(p));
				for (int s = 0; s < data.values.values.Length; s++)
					text.Append('\t').Append(double.IsNaN(data.values[s, p]) ? string.Empty : data.values[s, p].ToString());
				text.AppendLine();
			}
			return text.ToString();
		}

		internal string ToXml()
		{
			StringWriter writer = new StringWriter();
			// Only a DataTable source is written. Any other source gives an empty string.
			DataTable table = this.dataSource as DataTable;
			if (table != null)
				table.WriteXml(writer);
			return writer.ToString();
		}

		// A document of one page holding the chart as drawn, scaled into the margins.
		internal PrintDocument CreatePrintDocument()
		{
			// The bitmap is taken once, when the document is created, and disposed on EndPrint.
			Bitmap image = ToBitmap();
			PrintDocument document = new PrintDocument();
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				Rectangle margins = e.MarginBounds;
				// The smaller ratio keeps the aspect. An 800x400 image in 650x900 margins scales
				// by 0.8125 to 650x325. Small images are enlarged the same way.
				float scale = Math.Min((float)margins.Width / image.Width, (float)margins.Height / image.Height);
				e.Graphics.DrawImage(image, margins.Left, margins.Top, image.Width * scale, image.Height * scale);
			};
			document.EndPrint += delegate { image.Dispose(); };
			return document;
		}

		private void Print()
		{
			using (PrintDialog dialog = new PrintDialog())
			{
				dialog.Document = CreatePrintDocument();
				// The document prints only if the dialog is confirmed with OK.
				if (dialog.ShowDialog(this) == DialogResult.OK)
					dialog.Document.Print();
			}
		}
	}
}
