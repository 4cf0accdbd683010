using System;
using Oracle.DataAccess.Client;

namespace Calmelix.Core
{
	/// <summary>
	/// The DataLayer members of the query module (Calmelix.Modules.Query): series data, chart
	/// background images and the Excel reports.
	/// </summary>
	public partial class DataLayer
	{
		public void ComputeSeriesData(int seriesId)
		{
			ExecuteProcedure("P_COMPUTE_SERIES_DATA", seriesId);
		}

		/// <summary>
		/// image is the picture file's bytes, or DBNull to take the background away.
		/// </summary>
		public void UpdateChartBackGroundImage(object chartId, object image)
		{
			ExecuteProcedure("P_UPDATE_CHART_BACKGROUND_IMAGE", chartId, In(OracleDbType.Blob, image));
		}

		/// <summary>
		/// Fills the report's template with the data of the company, folder and dates.
		/// </summary>
		public void EvaluateExcelReport(int reportId, int projectId, DateTime date1, int companyId, DateTime date2)
		{
			ExecuteProcedure("P_EVALUATE_EXCEL_REPORT", reportId, projectId, date1, companyId, date2);
		}

		/// <summary>
		/// The evaluated report, or with returnTemplate "Y" its template (SpreadsheetML text).
		/// </summary>
		public object GetExcelReport(int reportId, string returnTemplate)
		{
			return ExecuteFunction("F_GET_EXCEL_REPORT", OracleDbType.Varchar2, reportId, returnTemplate);
		}

		public object GetInvoiceReport(int billId)
		{
			return ExecuteFunction("F_GET_INVOICE_REPORT", OracleDbType.Varchar2, billId);
		}
	}
}
