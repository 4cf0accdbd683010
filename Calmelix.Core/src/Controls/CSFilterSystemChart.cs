#region Using directives

using System;
using System.Data;

#endregion

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// The dashboard chart of one saved filter: the changes and the rolled sum of its rows by the
	/// chosen date ("Filter Rolled+Changes" system chart).
	/// </summary>
	public class CSFilterSystemChart : Calmelix.Core.Controls.CSChart
	{
		public CSFilterSystemChart()
		{
			SystemChartType = "Filter Rolled+Changes";
			SelectedXIntervall = "MM";
		}

		/// <summary>
		/// The filter shown; its type limits the axis options to those of the type.
		/// </summary>
		public string SelectedFilterID
		{
			get
			{return SystemChartparam1;}
			set
			{
				SystemChartparam1 = value;
				Filter filter = DataPool.Instance.GetFilter(Convert.ToInt32(value));
				if (filter != null)
				{
					string rowFilter = "FILTER_TYPE = '" + filter.FilterType + "'";
					YAxisOptions.DefaultView.RowFilter = rowFilter;
					XAxisOptions.DefaultView.RowFilter = rowFilter;
					if (YAxisOptions.DefaultView.Count > 0)
						SelectedYAxisOption = YAxisOptions.DefaultView[0]["SERVER_NAME"].ToString();
					if (XAxisOptions.DefaultView.Count > 0)
						SelectedXAxisOption = XAxisOptions.DefaultView[0]["SERVER_NAME"].ToString();
				}
			}
		}
	}
}
