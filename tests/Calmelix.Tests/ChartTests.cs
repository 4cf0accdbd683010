// Tests of the chart (SysaVo.ChartFX) as CSChart and ChartForm use it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using SysaVo.ChartFX;
using Xunit;

namespace Calmelix.Tests
{
	public class ChartTests
	{
		// A chart set up as CSChart does: month-end dates of 2024 and one series rising from 3 to
		// 87 with a DBNull in April, drawn into the bitmap.
		private static Chart DrawChart(Bitmap bitmap, params DateTime[] dates)
		{
			DataTable table = new DataTable("V#C_CHART_DATA");
			table.Columns.Add("THE_DATE", typeof(DateTime));
			table.Columns.Add("THE_SUM_1", typeof(decimal));
			for (int month = 1; month <= 12; month++)
				table.Rows.Add(dates.Length > 0 ? dates[month - 1] : new DateTime(2024, month, DateTime.DaysInMonth(2024, month)), month == 4 ? (object)DBNull.Value : 3 + (month - 1) * 84 / 11m);
			Chart chart = new Chart();
			chart.Size = bitmap.Size;
			chart.AxisX.LabelsFormat.Format = AxisFormat.Date;
			chart.AxisX.LabelsFormat.CustomFormat = "yyyy.MM.dd.";
			chart.AxisY.LabelsFormat.Format = AxisFormat.Currency;
			chart.AxisY.LabelsFormat.CustomFormat = "N0";
			chart.DataType[0] = SysaVo.ChartFX.DataType.DateTime;
			chart.DataType[1] = SysaVo.ChartFX.DataType.Double;
			chart.Series[0].Color = Color.Red;
			chart.Series[0].MarkerShape = MarkerShape.Rect;
			chart.DataSource = table;
			using (Graphics g = Graphics.FromImage(bitmap))
				chart.Draw(g, new Rectangle(Point.Empty, bitmap.Size), true);
			return chart;
		}

		[Fact]
		public void DateAxisIsLabelledAtEachMonthEnd()
		{
			Chart chart = DrawChart(new Bitmap(1400, 300));

			Assert.Equal(Enumerable.Range(0, 12).Select(i => (double)i), chart.AxisX.labels.Select(l => l.Key));
			Assert.Equal(Enumerable.Range(1, 12).Select(m => new DateTime(2024, m, DateTime.DaysInMonth(2024, m)).ToString("yyyy.MM.dd.")),
				chart.AxisX.labels.Select(l => l.Value));
		}

		// Jobs 29, 39, 54: a gap wider than a step does not end the labels; each month's first point after it gets its own.
		[Fact]
		public void DateAxisLabelsThePointsAfterAGap()
		{
			DateTime[] dates = new[] { 2, 3, 4, 7, 8, 9, 10, 11, 12, 13, 14, 15 }.Select(m => new DateTime(2024, 1, 1).AddMonths(m - 1)).ToArray();
			Chart chart = DrawChart(new Bitmap(1400, 300), dates);

			Assert.Equal(dates.Skip(1).Select(d => d.ToString("yyyy.MM.dd.")), chart.AxisX.labels.Select(l => l.Value));
		}

		[Fact]
		public void ValueAxisRunsFromZeroInNiceSteps()
		{
			Chart chart = DrawChart(new Bitmap(1400, 300));

			Assert.Equal(new[] { "0", "20", "40", "60", "80", "100" }, chart.AxisY.labels.Select(l => l.Value));
		}

		[Fact]
		public void PointHitAtItsDrawnPositionIsThatPoint()
		{
			Bitmap bitmap = new Bitmap(700, 300);
			Chart chart = DrawChart(bitmap);
			int x = (int)Math.Round(chart.AxisX.ValueToPixel(5));
			int y = (int)Math.Round(chart.AxisY.ValueToPixel(3 + 5 * 84 / 11.0));
			int series, point;
			object key;

			Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
			Assert.Equal(HitType.Point, chart.HitTest(x, y, out series, out point, out key));
			Assert.Equal(0, series);
			Assert.Equal(5, point);
			Assert.Equal(5, chart.AxisX.PixelToValue(x), 1);
			// the April gap has no point: the plot area is hit there
			Assert.Equal(HitType.Inside, chart.HitTest((int)chart.AxisX.ValueToPixel(3), y, out series, out point, out key));
			Assert.NotNull(key);
		}
	}
}
