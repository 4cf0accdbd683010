/*
 * Loads and saves charts, series and the links between a chart and its series, all limited to the
 * impersonated employee. Each override switches on a table name. The "series" and "charts" tables
 * go through DataLayer wrapper calls. Rows of "series of the chart" run SQL text from the
 * SERIES4CHART client info, after the chart id is set as a view parameter. When a new series or
 * chart is inserted it receives a database id, which is copied into the matching link rows before
 * those rows are saved.
 */
using System;
using System.Data;

using Oracle.DataAccess.Client;

using Calmelix.Core;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
	public class ChartIO : CalmelixFormsIO
	{
		#region ClientInfos
		/// <summary>
		/// These are resolved once, when the type is initialized. They supply the select, source,
		/// insert, update and delete text for each entity.
		/// </summary>
		public static ClientInfo clientInfoSeries_ = ClientInfos.Instance.ClientInfoCollection["SERIES"];
		public static ClientInfo clientInfoCharts_ = ClientInfos.Instance.ClientInfoCollection["CHARTS"];
		public static ClientInfo clientInfoSeries4Chart_ = ClientInfos.Instance.ClientInfoCollection["SERIES4CHART"];
		#endregion

		#region Requeries stuff
		/// <summary>
		/// Returns true only for "series" and "charts", after refilling that table from the
		/// database, and returns false for any other name.
		/// </summary>
		protected override bool RequeryDataTable(string tableName, object currentFilter)
		{
			string selectPart;

			switch (tableName)
			{

				case "series":


					// The employee id is set as a view parameter before the select runs. The same
					// id then filters rows by creator or user, keeping only positive ids. Example:
					// id 42 gives (CREATOR_EMPLOYEE_ID = 42 OR USER_EMPLOYEE_ID = 42).
					DataLayer.Instance.SetViewParam("VP_EMPLOYEES_SERIES", "EMPLOYEE_ID", Settings.Instance.ImpersonatedEmployeeId);
					
					selectPart = clientInfoSeries_.Select + " " + clientInfoSeries_.DataSource +
						string.Format(" WHERE (SERIES_ID > 0) and (CREATOR_EMPLOYEE_ID = {0} OR  USER_EMPLOYEE_ID = {0})"
										, Settings.Instance.ImpersonatedEmployeeId);

					// Series are read through the ref-cursor call with the flag true, while charts
					// below use plain GetSQLResult.
					DataLayer.Instance.GetSQLResultAsRefCur(selectPart, dataset.Tables["series"], true);

					return true;


				case "charts":

					// Charts set two view parameters, for charts and for filters, and convert the
					// id to a string first.
					DataLayer.Instance.SetViewParam("VP_EMPLOYEES_CHARTS", "EMPLOYEE_ID", Convert.ToString(Settings.Instance.ImpersonatedEmployeeId));
					DataLayer.Instance.SetViewParam("VP_EMPLOYEES_FILTERS", "EMPLOYEE_ID", Convert.ToString(Settings.Instance.ImpersonatedEmployeeId));

					selectPart = clientInfoCharts_.Select + " " + clientInfoCharts_.DataSource +
						string.Format(" WHERE (CHART_ID > 0) and (CREATOR_EMPLOYEE_ID = {0} OR USER_EMPLOYEE_ID = {0})"
										, Settings.Instance.ImpersonatedEmployeeId);

					DataLayer.Instance.GetSQLResult(selectPart, dataset.Tables["charts"]);


					return true;

			}

			return false; // this dataTable was not found by the RequeryDataTable function.
		}

		#endregion


		/// <summary>
		/// Saves only the link rows of one chart that are added, deleted or changed, through the
		/// inherited SaveDataRows. Each saved row then gets AcceptChanges, so it no longer counts
		/// as pending; deleted rows are removed from the table at that point. If there are no such
		/// rows, nothing happens. Callers pass the chart's database id.
		/// </summary>
		protected void SaveSeries4Chart(object chartID)
		{	// saves the series for the actual chart
			try
			{

                // The filter is built from chartID.ToString(), so chart 17 gives "CHART_ID = 17".
                DataRow[] RowsToSave2 = dataset.Tables["series of the chart"].Select(
							 "CHART_ID = " + chartID.ToString(),
							 string.Empty,
							 DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);

                  if (RowsToSave2.Length > 0)
				{
					SaveDataRows(RowsToSave2, "series of the chart", false, false);	// not the same as saving charts!
                    foreach (DataRow r in RowsToSave2)
                    {
                        r.AcceptChanges();
                    }
                }
				
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}



		protected override void InsertDataRow(string tableName, DataRow Row)
		{
			object newRowIDa;

			switch (tableName)
			{
				case "series":
					try
					{

						// The dataset's own id is kept before InsertSeries overwrites it, so link
						// rows that still hold the old id can be found. Example: a row holding 7
						// that gets 305 moves every non-deleted link row with SERIES_ID 7 to 305.
						// Unlike a chart insert, no link rows are saved here.
						newRowIDa = Row["SERIES_ID"];

						Row["SERIES_ID"] = DataLayer.Instance.InsertSeries(
								Row["SERIES_NAME"],                          
								Row["FILTER_ID"],                            
								Row["CREATOR_EMPLOYEE_ID"],                  
								Row["SUM_DATA"],                             
								Row["SUM_DATE"],                             
								Row["TIME_SCALE"],                           
								Row["START_VALUE"],                          
								Row["SERIES_FACTOR"],                        
								Row["SERIES_GALLERY"],                       
								Row["SERIES_COLOR"],                         
								Row["SERIES_MARKER"],                        
								Row["SERIES_LINE_STYLE"],                    
								Row["SERIES_LINE_WIDTH"],
								Row["SERIES_ROLLUP"],
								Row["SERIES_CONNECT"]
							);

						// now we have to save the series of the actual chart
						foreach (DataRow chartRow in dataset.Tables["series of the chart"].Rows)
						{
							// Deleted rows are skipped because their current values cannot be
							// read. Convert.ToInt32 compares the ids by value, whatever their
							// boxed type.
							if (chartRow.RowState != DataRowState.Deleted && Convert.ToInt32(chartRow["SERIES_ID"]) == Convert.ToInt32(newRowIDa))
							{
								chartRow["SERIES_ID"] = Row["SERIES_ID"];	// the new id
							}
						}

					}
					catch (Exception ex)
					{
                        throw new Exception(Log.Instance.GetClientMessage("Core-10000009") + " '" + Row["SERIES_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}
					break;

				case "charts":
					try
					{
						// The id is kept in the same way as for series, so the chart's link rows
						// can be moved to the new CHART_ID.
						newRowIDa = Row["CHART_ID"];

						Row["CHART_ID"] = DataLayer.Instance.InsertChart(
								Row["CHART_NAME"],
								Row["FILTER_ID"],
								Row["FILTER_ID2"],
								Row["CREATOR_EMPLOYEE_ID"],
								Row["CHART_TITLE"],
								Row["CHART_BACKGROUND_IMAGE"],
								Row["CHART_BORDER"],
								Row["CHART_BACKGROUND_COLOR"],
								Row["CHART_INTERIOR_COLOR"],
								Row["CHART_GRIDLINE_X"],
								Row["CHART_GRIDLINE_Y"]
							);

						// now we have to save the series of the actual chart
						foreach (DataRow seriesRow in dataset.Tables["series of the chart"].Rows)
						{
							if (seriesRow.RowState != DataRowState.Deleted && Convert.ToInt32(seriesRow["CHART_ID"]) == Convert.ToInt32(newRowIDa))
							{
								seriesRow["CHART_ID"] = Row["CHART_ID"];	// the new id
							}
						}

						// This must run after the remapping above, because SaveSeries4Chart
						// selects link rows by the new CHART_ID.
						SaveSeries4Chart(Row["CHART_ID"]);
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000009") + " '" + Row["CHART_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}


					break;



				case "series of the chart":
					try
					{

						// The chart id is not among the format arguments below. It reaches the
						// database only as this view parameter, which must be set before the
						// command runs.
						DataLayer.Instance.SetViewParam("VP_CHARTS_SERIES_ID_LIST", "CHART_ID", Convert.ToInt32(Row["CHART_ID"]));

						// The values are placed into the Insert text as {0} to {4} using their
						// ToString forms. The shared DataLayer command is reused, so each row
						// overwrites its CommandText.
						DataLayer.Instance.Command.CommandText = string.Format(clientInfoSeries4Chart_.Insert,
							Row["SERIES_ID"],
							Row["VISIBLE"],
							Row["STACKED"],
							Row["MERGE"],
							Row["PRIORITY"]);

						DataLayer.Instance.Command.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000009") + " on series for the chart '" + Row["SERIES_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}

					break;
			}

		}

		/// <summary>
		/// Writes a changed row back to the database. A chart update also saves that chart's
		/// pending link rows. The series update passes no creator and the chart update passes no
		/// background image, which the inserts do pass.
		/// </summary>
		protected override void UpdateDataRow(string tableName, DataRow Row)
		{
			switch (tableName)
			{
				case "series":
					try
					{
						DataLayer.Instance.UpdateSeries(
								Row["SERIES_ID"],
								Row["SERIES_NAME"],
								Row["FILTER_ID"],
								Row["SUM_DATA"],
								Row["SUM_DATE"],
								Row["TIME_SCALE"],
								Row["START_VALUE"],
								Row["SERIES_FACTOR"],
								Row["SERIES_GALLERY"],
								Row["SERIES_COLOR"],
								Row["SERIES_MARKER"],
								Row["SERIES_LINE_STYLE"],
								Row["SERIES_LINE_WIDTH"],
								Row["SERIES_ROLLUP"],
								Row["SERIES_CONNECT"]
							);
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000011") + " '" + Row["SERIES_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}
					break;
				case "charts":
					try
					{
						DataLayer.Instance.UpdateChart(
								Row["CHART_ID"],
								Row["CHART_NAME"],
								Row["FILTER_ID"],
								Row["FILTER_ID2"],
								Row["CHART_TITLE"],
								Row["CHART_BORDER"],
								Row["CHART_BACKGROUND_COLOR"],
								Row["CHART_INTERIOR_COLOR"],
								Row["CHART_GRIDLINE_X"],
								Row["CHART_GRIDLINE_Y"]
							);

						SaveSeries4Chart(Row["CHART_ID"]);
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000011") + " '" + Row["CHART_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}

					break;


				case "series of the chart":
					try
					{
						DataLayer.Instance.SetViewParam("VP_CHARTS_SERIES_ID_LIST", "CHART_ID", Convert.ToInt32(Row["CHART_ID"]));

						// The Update text receives the original SERIES_ID as {5}. This lets a link
						// whose series was changed be found by its old series id, while {0}
						// carries the new one.
						DataLayer.Instance.Command.CommandText = string.Format(clientInfoSeries4Chart_.Update,
							Row["SERIES_ID"],
							Row["VISIBLE"],
							Row["STACKED"],
							Row["MERGE"],
							Row["PRIORITY"],
							Row["SERIES_ID", DataRowVersion.Original]);

						DataLayer.Instance.Command.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000009") + " on series for the chart '" + Row["SERIES_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}
					break;
			}
		}

		/// <summary>
		/// Deleted rows expose only their Original version, so ids and names here are read from it.
		/// </summary>
		protected override void DeleteDataRow(string tableName, DataRow Row)
		{
			switch (tableName)
			{
				case "series":
					try
					{
						DataLayer.Instance.DeleteSeries(Row["SERIES_ID", DataRowVersion.Original]);
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000010") + " '" + Row["SERIES_NAME", DataRowVersion.Original].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}
					break;
				case "charts":
					try
					{
						DataLayer.Instance.DeleteChart(Row["CHART_ID", DataRowVersion.Original]);
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000010") + " '" + Row["CHART_NAME", DataRowVersion.Original].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}
					break;

				case "series of the chart":
					try
					{
						// As with insert and update, the chart id goes in as a view parameter. The
						// Delete text receives only the original SERIES_ID, as {0}.
						DataLayer.Instance.SetViewParam("VP_CHARTS_SERIES_ID_LIST", "CHART_ID", Convert.ToInt32(Row["CHART_ID", DataRowVersion.Original]));

						DataLayer.Instance.Command.CommandText = string.Format(clientInfoSeries4Chart_.Delete, Row["SERIES_ID", DataRowVersion.Original]);
						DataLayer.Instance.Command.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						throw new Exception(Log.Instance.GetClientMessage("Core-10000010") + " on series for the chart '" + Row["SERIES_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
					}

					break;
			}
		}


	}

}
