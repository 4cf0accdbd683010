using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Timetable of the service schedules a services filter gives: one row per hour, one column
	/// per day of a week or, for a single day, per employee or per service. The layout codes are
	/// the TABLE_VIEW_TYPE values of DataPool.ServiceTableViews: "DAY_EMPLOYEE", "DAY_SERVICE",
	/// "WEEK", and "WEEK 1".."WEEK 3" for the weeks after it. The period starts on the day of the
	/// earliest schedule the filter returns (today when it returns none); a week starts on Monday.
	/// Each schedule shows its time, names and bookings out of its places ("1/2").
	/// </summary>
	public class CSTableView : System.Windows.Forms.UserControl
	{
		#region Designer fields

		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.ListView listViewTable;
		private System.Windows.Forms.Label labelPeriod;
		private System.ComponentModel.IContainer components = null;

		#endregion

		private ServicesFilter displayedFilter = null;
		private string displayedTableView = "WEEK";

		public CSTableView()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Public Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ServicesFilter DisplayedFilter
		{
			get { return displayedFilter; }
			set { displayedFilter = value; }
		}

		public string DisplayedTableView
		{
			get { return displayedTableView; }
			set { displayedTableView = value; }
		}

		#endregion

		/// <summary>
		/// Loads the schedules of the displayed filter and rebuilds the timetable. Without a filter
		/// the table is left empty.
		/// </summary>
		public void PanelMainRequery()
		{
			listViewTable.BeginUpdate();
			try
			{
				listViewTable.Items.Clear();
				listViewTable.Columns.Clear();
				labelPeriod.Text = string.Empty;
				if (displayedFilter == null)
				{
					return;
				}

				DataTable schedules = ClientViews.Instance.ClientViewCollection["SCHEDULES", "CORE"].GenerateDataTableSchema("SCHEDULES");
				DataLayer.Instance.GetFilterResult(displayedFilter.FilterType, displayedFilter.ToString(), schedules);

				DateTime firstDay = DateTime.Today;
				DataRow[] rows = schedules.Select("FIRST_DATETIME IS NOT NULL", "FIRST_DATETIME");
				if (rows.Length > 0)
				{
					firstDay = Convert.ToDateTime(rows[0]["FIRST_DATETIME"]).Date;
				}

				// Column keys (date, employee id or service id as text) and their headers.
				ArrayList keys = new ArrayList();
				ArrayList headers = new ArrayList();
				DateTime lastDay;
				if (displayedTableView == "DAY_EMPLOYEE" || displayedTableView == "DAY_SERVICE")
				{
					lastDay = firstDay;
					string keyColumn = displayedTableView == "DAY_EMPLOYEE" ? "EMPLOYEE_ID" : "SERVICE_ID";
					foreach (DataRow row in rows)
					{
						if (Convert.ToDateTime(row["FIRST_DATETIME"]).Date == firstDay && !keys.Contains(row[keyColumn].ToString()))
						{
							keys.Add(row[keyColumn].ToString());
							headers.Add(displayedTableView == "DAY_EMPLOYEE" ? EmployeeName(row[keyColumn]) : ServiceName(row[keyColumn]));
						}
					}
					labelPeriod.Text = firstDay.ToString("D");
				}
				else
				{
					// "WEEK n" is the n-th week after the first one.
					int week = 0;
					if (displayedTableView.StartsWith("WEEK "))
					{
						week = Convert.ToInt32(displayedTableView.Substring(5));
					}
					DateTime monday = firstDay.AddDays(-(((int)firstDay.DayOfWeek + 6) % 7)).AddDays(7 * week);
					for (int i = 0; i < 7; i++)
					{
						keys.Add(monday.AddDays(i).ToString("yyyy-MM-dd"));
						headers.Add(monday.AddDays(i).ToString("ddd dd.MM."));
					}
					firstDay = monday;
					lastDay = monday.AddDays(6);
					labelPeriod.Text = firstDay.ToString("d") + " - " + lastDay.ToString("d");
				}

				// One row per hour from the earliest to the latest starting hour; 8 to 17 when
				// nothing is scheduled in the period.
				int firstHour = 24;
				int lastHour = -1;
				foreach (DataRow row in rows)
				{
					DateTime start = Convert.ToDateTime(row["FIRST_DATETIME"]);
					if (start.Date >= firstDay && start.Date <= lastDay)
					{
						firstHour = Math.Min(firstHour, start.Hour);
						lastHour = Math.Max(lastHour, start.Hour);
					}
				}
				if (lastHour < 0)
				{
					firstHour = 8;
					lastHour = 17;
				}

				int width = keys.Count == 0 ? 100 : Math.Max(100, (listViewTable.ClientSize.Width - 64 - SystemInformation.VerticalScrollBarWidth) / keys.Count);
				listViewTable.Columns.Add(string.Empty, 60, HorizontalAlignment.Left);
				foreach (string header in headers)
				{
					listViewTable.Columns.Add(header, width, HorizontalAlignment.Left);
				}

				// Schedules starting in the same hour and column get a line each: the hour's first
				// line shows the hour, the lines below it stay blank in the hour column.
				for (int hour = firstHour; hour <= lastHour; hour++)
				{
					ArrayList[] entries = new ArrayList[keys.Count];
					int lines = 1;
					for (int i = 0; i < keys.Count; i++)
					{
						entries[i] = new ArrayList();
					}
					foreach (DataRow row in rows)
					{
						DateTime start = Convert.ToDateTime(row["FIRST_DATETIME"]);
						if (start.Date < firstDay || start.Date > lastDay || start.Hour != hour)
						{
							continue;
						}
						string key;
						string text;
						if (displayedTableView == "DAY_EMPLOYEE")
						{
							key = row["EMPLOYEE_ID"].ToString();
							text = ServiceName(row["SERVICE_ID"]);
						}
						else if (displayedTableView == "DAY_SERVICE")
						{
							key = row["SERVICE_ID"].ToString();
							text = EmployeeName(row["EMPLOYEE_ID"]);
						}
						else
						{
							key = start.ToString("yyyy-MM-dd");
							text = ServiceName(row["SERVICE_ID"]) + " (" + EmployeeName(row["EMPLOYEE_ID"]) + ")";
						}
						int column = keys.IndexOf(key);
						if (column >= 0)
						{
							entries[column].Add(TimeText(row) + " " + text + " " + row["BOOKED"] + "/" + row["MAX_HEADCOUNT"]);
							lines = Math.Max(lines, entries[column].Count);
						}
					}

					for (int line = 0; line < lines; line++)
					{
						string[] cells = new string[keys.Count + 1];
						cells[0] = line == 0 ? hour.ToString("00") + ":00" : string.Empty;
						for (int i = 0; i < keys.Count; i++)
						{
							cells[i + 1] = line < entries[i].Count ? (string)entries[i][line] : string.Empty;
						}
						listViewTable.Items.Add(new ListViewItem(cells));
					}
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				listViewTable.EndUpdate();
			}
		}

		/// <summary>
		/// "09:30-10:15": the start and the end after DEFAULT_TIME_LENGTH minutes.
		/// </summary>
		private static string TimeText(DataRow row)
		{
			DateTime start = Convert.ToDateTime(row["FIRST_DATETIME"]);
			string text = start.ToString("HH:mm", CultureInfo.InvariantCulture);
			if (row["DEFAULT_TIME_LENGTH"] != DBNull.Value)
			{
				text += "-" + start.AddMinutes(Convert.ToDouble(row["DEFAULT_TIME_LENGTH"])).ToString("HH:mm", CultureInfo.InvariantCulture);
			}
			return text;
		}

		private static string ServiceName(object serviceId)
		{
			return LookupName(DataPool.Instance.DatasetServices, "SERVICES", serviceId, "SERVICE_NAME");
		}

		private static string EmployeeName(object employeeId)
		{
			return LookupName(DataPool.Instance.Employees, "EMPLOYEES", employeeId, "EMPLOYEE_NAME");
		}

		/// <summary>
		/// The id itself stands for a row that is not found.
		/// </summary>
		private static string LookupName(DataSet dataSet, string tableName, object id, string nameColumn)
		{
			try
			{
				DataRow row = dataSet.Tables[tableName].Rows.Find(id);
				if (row != null)
				{
					return row[nameColumn].ToString();
				}
			}
			catch
			{
			}
			return Convert.ToString(id);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panelMain = new System.Windows.Forms.Panel();
			this.listViewTable = new System.Windows.Forms.ListView();
			this.labelPeriod = new System.Windows.Forms.Label();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.listViewTable);
			this.panelMain.Controls.Add(this.labelPeriod);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(736, 544);
			this.panelMain.TabIndex = 0;
			// 
			// listViewTable
			// 
			this.listViewTable.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewTable.FullRowSelect = true;
			this.listViewTable.GridLines = true;
			this.listViewTable.Location = new System.Drawing.Point(0, 20);
			this.listViewTable.Name = "listViewTable";
			this.listViewTable.Size = new System.Drawing.Size(736, 524);
			this.listViewTable.TabIndex = 1;
			this.listViewTable.View = System.Windows.Forms.View.Details;
			// 
			// labelPeriod
			// 
			this.labelPeriod.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelPeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelPeriod.Location = new System.Drawing.Point(0, 0);
			this.labelPeriod.Name = "labelPeriod";
			this.labelPeriod.Size = new System.Drawing.Size(736, 20);
			this.labelPeriod.TabIndex = 0;
			this.labelPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// CSTableView
			// 
			this.Controls.Add(this.panelMain);
			this.Name = "CSTableView";
			this.Size = new System.Drawing.Size(736, 544);
			this.panelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
