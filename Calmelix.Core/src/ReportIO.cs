/*
 * Loads and saves Excel report definitions for the "reports" table through DataLayer. A report's
 * template text is read from a local file named in REPORT_PATH. If no path is given when a report
 * is added, the user picks the file in a dialog. REPORT_PATH is cleared after each insert, and
 * after each update of a modified row. The next save then uploads a template only if a new path
 * has been set.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Xceed.Grid;
using DataRow = System.Data.DataRow;

using Calmelix.Core.Forms;

namespace Calmelix.Core
{
	/// <summary>
	/// Summary description for ReportIO.
	/// </summary>
	public class ReportIO : Calmelix.Core.CalmelixFormsIO
	{
		/// <summary>
		/// Returns the chosen file path, or an empty string on cancel or on an error. Errors go to
		/// Log.Instance.HandleException, and EndJob runs on every path.
		/// </summary>
		public static string getReportPath()
		{
			string sFileName = string.Empty;

			try
			{				
				OpenFileDialog dlgOpenFile = new OpenFileDialog();
				dlgOpenFile.Multiselect = false;
				dlgOpenFile.Title = Calmelix.Core.Log.Instance.GetClientMessage("Select Report Template");

				if (dlgOpenFile.ShowDialog() == DialogResult.OK)
				{
					sFileName = dlgOpenFile.FileName;
					return sFileName;
				}
			}
			catch (Exception ex)
			{
				Calmelix.Core.Log.Instance.HandleException(ex);
			}
			finally
			{
				Calmelix.Core.Log.Instance.EndJob();
			}

			return string.Empty;
		}
		
		protected override bool RequeryDataTable(string tableName, object currentFilter)
		{
			if (tableName == "reports")
			{
				// The query is the REPORTS client info's Select and DataSource concatenated. It
				// refills the dataset's "reports" table in place.
				ClientInfo ci = ClientInfos.Instance.ClientInfoCollection["REPORTS"];
				
				Log.Instance.BeginJob("Query-00081338");
				DataLayer.Instance.GetSQLResult(ci.Select + ci.DataSource, dataset.Tables[tableName]);
				return true;
			}
			// Returning false tells the caller this table was not handled here.
			return false;
		}

		
		protected override void InsertDataRow(string tableName, DataRow reportRow)
		{
			string template = string.Empty;

			if (reportRow["REPORT_PATH"].ToString() != string.Empty)
			{
				// Load the template from the selected file
				StreamReader sr = new StreamReader(reportRow["REPORT_PATH"].ToString());
				template = sr.ReadToEnd();
				sr.Close();
			}
			else
			{
				// New template; call the load dialog
				reportRow["REPORT_PATH"] = getReportPath();

				// A cancelled dialog leaves the path empty and aborts the insert with a translated
				// message.
				if (reportRow["REPORT_PATH"].ToString() == string.Empty)
				{
					throw new Exception(Log.Instance.GetClientMessage("Report template not specified!"));
                }

				StreamReader sr = new StreamReader(reportRow["REPORT_PATH"].ToString());
				template = sr.ReadToEnd();
				sr.Close();
			}

			// The new id from the database is written back into the row, so later updates and
			// deletes can address it.
			reportRow["EXCEL_REPORT_ID"] = DataLayer.Instance.InsertExcelReport(
				reportRow["EXCEL_REPORT_NAME"], template, reportRow["PARAM_COMPANY"],
				reportRow["PARAM_PROJECT"], reportRow["PARAM_DATE1"], reportRow["PARAM_DATE2"]);

			reportRow["REPORT_PATH"] = string.Empty;
		}

		protected override void UpdateDataRow(string tableName, DataRow reportRow)
		{
			if (reportRow.RowState == DataRowState.Modified)
			{
                DataLayer.Instance.UpdateExcelReport(
						reportRow["EXCEL_REPORT_ID"],
						reportRow["EXCEL_REPORT_NAME"],
						reportRow["PARAM_COMPANY"],
						reportRow["PARAM_PROJECT"],
						reportRow["PARAM_DATE1"],
						reportRow["PARAM_DATE2"]);				

				// The metadata is always saved. The template is uploaded again only when a new
				// file path was set on the row.
				if (reportRow["REPORT_PATH"].ToString() != string.Empty)
				{
					// Load the template from the selected file
					StreamReader sr = new StreamReader(reportRow["REPORT_PATH"].ToString());
					string template = sr.ReadToEnd();
					sr.Close();
					
					Log.Instance.BeginJob("Query-00016209");
					DataLayer.Instance.P_UPDATE_EXCEL_REPORT_TEMPLATE(reportRow["EXCEL_REPORT_ID"], template);
				}

				reportRow["REPORT_PATH"] = string.Empty;

			}
		}

		protected override void DeleteDataRow(string tableName, DataRow reportRow)
		{
			if (reportRow.RowState == DataRowState.Deleted)
			{
				// Deleted rows expose only Original values, so the id is read from that version.
				DataLayer.Instance.DeleteExcelReport(reportRow["EXCEL_REPORT_ID", DataRowVersion.Original]);
			}
		}
	}
}
