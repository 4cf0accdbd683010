// Tests of the query, salary and booking jobs (010 Calmelix.Modules.Query, 011 Salary, 012 Services) in the
// started program (CalmelixProgram), each job started as MainForm starts it and worked through its form;
// the steps run on the program's UI thread and its dialogs are answered by BillSession.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Core.Forms;
using Calmelix.Modules.Query;
using Xunit;
using DataRow = System.Data.DataRow;

namespace Calmelix.Tests
{
	/// <summary>
	/// The collection fixture supplies the running program. The constructor starts a BillSession
	/// for each test and Dispose stops it, so sessions never overlap between tests.
	/// </summary>
	[Collection("Calmelix program")]
	public class QueryFormTests : IDisposable
	{
		public QueryFormTests(CalmelixProgram program)
		{
			BillSession.Start(program);
		}

		public void Dispose()
		{
			BillSession.Stop();
		}

		// Job 39: Napi Likvid -> MainForm.StartDailyLiquid -> DailyLiquid: the bank account's computed balance and
		// its difference to the actual one are shown; a new actual balance is saved; "Display Chart" draws its
		// movements, their running total ending at the computed balance.
		[Fact]
		public void DailyLiquidShowsTheBalancesAndSavesTheActualOne()
		{
			BillSession.Run(() =>
			{
				// A 300 OUTGOING transaction from the new folder into the new account gives the
				// account a computed balance of 300.
				int account = BillSession.NewBankAccount("Liquid " + BillSession.Tag(), "EUR");
				int folder = BillSession.NewFolder("Liquid " + BillSession.Tag());
				BillSession.NewTransaction(folder, account, "OUTGOING", "Deposit", 300m, DateTime.Today);

				MainForm.Instance.StartDailyLiquid();
				DailyLiquid form = BillSession.Mdi<DailyLiquid>();
				form.RequeryEvent(form, EventArgs.Empty);
				// Select by BANK_ACCOUNT_ID finds this test's account among all listed accounts;
				// [0] throws if it is missing.
				DataRow row = form.io.dataset.Tables["bank account balances"].Select("BANK_ACCOUNT_ID = " + account)[0];
				Assert.Equal(300m, Convert.ToDecimal(row["COMPUTED_BALANCE"]));
				// With no actual balance yet, the difference is taken against 0: 0 - 300 = -300.
				Assert.Equal(-300m, Convert.ToDecimal(row["DIFFERENCE"]));

				row["ACTUAL_BALANCE"] = 250m;
				// SaveEvent stores the typed ACTUAL_BALANCE and recomputes DIFFERENCE in the same
				// row: 250 - 300 = -50.
				form.SaveEvent(form, EventArgs.Empty);
				Assert.Equal(250m, BillSession.Scalar("SELECT ACTUAL_BALANCE FROM V_SEC_BANK_ACCOUNTS WHERE BANK_ACCOUNT_ID = :1", account));
				Assert.Equal(-50m, Convert.ToDecimal(row["DIFFERENCE"]));
				// In a display currency the balance is only shown: a typed one is refused. Back in "Saját" the rows
				// are reloaded in the account's own currency, so the refused row is not saved as a USD balance.
				try
				{
					form.ChangeCurrency("USD", true);
					// The row is looked up again because the currency change reloads the table;
					// 333 is typed as a balance in USD.
					form.io.dataset.Tables["bank account balances"].Select("BANK_ACCOUNT_ID = " + account)[0]["ACTUAL_BALANCE"] = 333m;
					form.SaveEvent(form, EventArgs.Empty);
					Assert.False(form.io.saveSuccess);
					Assert.Contains(BillSession.Dialogs, d => d.Contains("the balance is only shown"));
					// PROJECTS is read directly and still holds 250, so the refused save wrote
					// nothing.
					Assert.Equal(250m, BillSession.Scalar("SELECT ACTUAL_BALANCE FROM PROJECTS WHERE PROJECT_ID = :1", account));
					BillSession.Dialogs.Clear();
				}
				finally
				{
					// The finally block switches back to the localized own-currency entry even if
					// an assertion fails, so the steps below run in the account's currency.
					form.ChangeCurrency(Log.Instance.GetClientMessage("Saját"), true);
				}
				// This save follows the reload, so the stored balance stays 250 in EUR and not the
				// 333 typed while USD was shown.
				form.SaveEvent(form, EventArgs.Empty);
				Assert.Equal("250.00 EUR", BillSession.Scalar("SELECT ROUND(ACTUAL_BALANCE, 2) || ' ' || BANK_ACCOUNT_CURRENCY FROM PROJECTS WHERE PROJECT_ID = :1", account));
				// The row is fetched again after the reload rather than reusing the earlier
				// DataRow.
				row = form.io.dataset.Tables["bank account balances"].Select("BANK_ACCOUNT_ID = " + account)[0];

				CSDataGrid grid = BillSession.Field<CSDataGrid>(form, "gridControlDailyLiquid");
				// MoveToIDobj selects the account's row for buttonDraw_Click, and Pump lets the
				// new chart window open before it is read as the last MDI child.
				Assert.True(grid.MoveToIDobj(account, "BANK_ACCOUNT_ID"));
				BillSession.Call(form, "buttonDraw_Click", form, EventArgs.Empty);
				BillSession.Pump();
				ChartForm chart = Assert.IsType<ChartForm>(MainForm.Instance.MdiChildren.Last());
				DataTable points = BillSession.Field<DataSet>(chart, "datasetChartsData").Tables[0];
				// The last point's second column is the running total, compared with the
				// COMPUTED_BALANCE of the reloaded row.
				Assert.Equal(row["COMPUTED_BALANCE"], points.Rows[points.Rows.Count - 1][1]);
				// Any dialog that BillSession recorded fails the test, and the dialog texts become
				// the failure message.
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Job 48: Bérezés -> MainForm.StartAccountManager -> AccountManager: the split matrix of the month and
		// allowance has a column per personal account; a percent typed into a cell is saved and summed.
		[Fact]
		public void AccountManagerSavesASplitPercentTypedIntoTheMatrix()
		{
			BillSession.Run(() =>
			{
				int account = BillSession.NewFolder("PA " + BillSession.Tag(), "PERSONAL_ACCOUNT");
				int work = BillSession.NewFolder("Work " + BillSession.Tag());
				object salaryType = DataLayer.Instance.CreateSalaryType(BillSession.Company, "Allowance " + BillSession.Tag(), DBNull.Value, DBNull.Value);

				MainForm.Instance.StartAccountManager();
				TabBase form = BillSession.Mdi<Calmelix.Modules.Salary.AccountManager>();
				form.RequeryEvent(form, EventArgs.Empty);
				// The month and the salary type choose the matrix. SelectionChangeCommitted is
				// called by hand because setting SelectedValue from code does not raise it.
				BillSession.Field<DateTimePicker>(form, "dateTimePickerMonth").Value = new DateTime(2024, 5, 1);
				CSComboBox types = BillSession.Field<CSComboBox>(form, "comboBoxSalaryType");
				types.SelectedValue = Convert.ToDecimal(salaryType);
				BillSession.Call(form, "comboBoxSalaryType_SelectionChangeCommitted", types, EventArgs.Empty);

				// accountMatrix is a private control whose Xceed grid has one row per work folder
				// (N_PROJECT_ID) and a SPLIT_PERCENT_ column per personal account id.
				object matrix = BillSession.Field<object>(form, "accountMatrix");
				Xceed.Grid.GridControl grid = BillSession.Field<Xceed.Grid.GridControl>(matrix, "gridControlMatrix");
				Xceed.Grid.DataRow row = grid.DataRows.Cast<Xceed.Grid.DataRow>().Single(r => Convert.ToInt32(r.Cells["N_PROJECT_ID"].Value) == work);
				// Setting the cell is enough: no SaveEvent follows, yet the row's SUM shows 40 and
				// PA_BILL_SPLITS holds 40 for this type, account and folder.
				row.Cells["SPLIT_PERCENT_" + account].Value = 40m;
				Assert.Equal(40d, Convert.ToDouble(row.Cells["SUM"].Value));
				Assert.Equal(40m, BillSession.Scalar("SELECT SPLIT_PERCENT FROM PA_BILL_SPLITS WHERE SALARY_TYPE_ID = :1 AND PA_PROJECT_ID = :2 AND N_PROJECT_ID = :3",
					salaryType, account, work));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Job 49: Folyószámla Riport -> MainForm.StartAccountReport -> AccountReport: choosing a personal account
		// lists its transactions between the two dates.
		[Fact]
		public void AccountReportListsTheChosenAccountsTransactions()
		{
			BillSession.Run(() =>
			{
				int account = BillSession.NewFolder("PA report " + BillSession.Tag(), "PERSONAL_ACCOUNT");
				int work = BillSession.NewFolder("Paid from " + BillSession.Tag());
				// Today's transaction lies between the report's two dates, and the one two years
				// back does not, so the list must hold inRange alone.
				int inRange = BillSession.NewTransaction(account, work, "OUTGOING", "Salary", 75m, DateTime.Today);
				BillSession.NewTransaction(account, work, "OUTGOING", "Old salary", 10m, DateTime.Today.AddYears(-2));

				MainForm.Instance.StartAccountReport();
				TabBase form = BillSession.Mdi<AccountReport>();
				// Setting SelectedProjectId alone fills the transactions table, with no requery
				// call.
				BillSession.Field<CSProjectSelector>(form, "projectSelector").SelectedProjectId = account;
				DataTable listed = BillSession.Field<DataSet>(form, "transactions").Tables[0];
				Assert.Equal(new[] { inRange }, listed.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
				Assert.Equal(75m, Convert.ToDecimal(listed.Rows[0]["GROSS_SUM"]));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Job 50: Előjegyzés Napló -> MainForm.StartServices -> ServicesForm: a new filter on the service's folder
		// (checked in the filter's folder tree) lists the service's slots; a guest booked into a slot is saved.
		[Fact]
		public void BookingDiaryBooksAGuestIntoASlotOfTheFiltersService()
		{
			BillSession.Run(() =>
			{
				int folder = BillSession.NewFolder("Spa " + BillSession.Tag());
				// This service takes 2 where the one in PlanningQueryServicesTests takes 1, and
				// the timetable below shows 1/2 after one booking.
				object service = DataLayer.Instance.InsertService(BillSession.Company, "Sauna " + BillSession.Tag(), 10, 27, 0, DBNull.Value, 2, 30, "N", "N", DBNull.Value);
				// An hour of daily service in the new folder gives at least the 10:00 and 10:30
				// slots that the checks below rely on.
				DataLayer.Instance.InsertServicesInterval(folder, "SERVICE", service, 0, DateTime.Today, DBNull.Value, "10:00", "11:00", "DAILY");

				// the booking diary belongs to the services module, switched on in the settings
				Settings.Instance.moduleServicesActive = true;
				// The module flag is set in memory and the UI and client message pools are
				// requeried before the diary is started.
				DataPool.Instance.Requery("UI;ClientMsg;");
				MainForm.Instance.StartServices();
				TabBase form = BillSession.Mdi<Calmelix.Modules.Services.ServicesForm>();
				form.SelectTab("filter");
				form.NewEvent(form, EventArgs.Empty);
				// The folder tree is reached through the private fields variableFilter,
				// projectSelector and treeView; each node's Tag is a DataRow whose PROJECT_ID
				// identifies the folder.
				TreeView tree = BillSession.Field<TreeView>(BillSession.Field<CSProjectSelector>(BillSession.Field<Control>(form, "variableFilter"), "projectSelector"), "treeView");
				CompanyDocumentProjectTests.All(tree.Nodes).Single(n => Convert.ToInt32(((DataRow)n.Tag)["PROJECT_ID"]) == folder).Checked = true;
				form.SaveEvent(form, EventArgs.Empty);
				// The saved filter's id is kept so that its deletion can be checked at the end.
				object made = ((Calmelix.Modules.Services.ServicesForm)form).GetCurrentFilter().FilterId;
				form.SelectTab("list");
				form.RequeryEvent(form, EventArgs.Empty);

				CSScheduleList list = BillSession.Field<CSScheduleList>(form, "variableList");
				Assert.True(list.gridControlOutgoing.Columns["FIRST_DATETIME"].Visible);
				DataTable slots = list.DataSet.Tables[0];
				// Every listed slot must belong to this service, so the filter on the checked
				// folder selects nothing else.
				Assert.True(slots.Rows.Count >= 2 && slots.Rows.Cast<DataRow>().All(r => Convert.ToInt32(r["SERVICE_ID"]) == Convert.ToInt32(service)));
				// DataTable.Select takes a date literal between # signs in month/day/year form;
				// this picks the slot starting at 10:00 today.
				object slot = slots.Select("FIRST_DATETIME = #" + DateTime.Today.AddHours(10).ToString("MM/dd/yyyy HH:mm:ss") + "#")[0]["SERVICE_SCHEDULE_ID"];
				Assert.True(list.gridControlOutgoing.MoveToIDobj(slot, "SERVICE_SCHEDULE_ID"));
				// The guest is typed into the incoming grid's insertion row, committed by EndEdit
				// and stored by SaveEvent under the selected slot.
				Xceed.Grid.InsertionRow guest = list.gridControlIncoming.InsertionRow;
				guest.BeginEdit();
				guest.Cells["CUSTOMER_PARTNER_NAME"].Value = "Kiss Péter";
				guest.EndEdit();
				form.SaveEvent(form, EventArgs.Empty);

				Assert.Equal("10:00 - 10:30", BillSession.Scalar("SELECT FIRST_LAST_TIME FROM SCHEDULE_ENTRIES WHERE SERVICE_SCHEDULE_ID = :1 AND CUSTOMER_PARTNER_NAME = 'Kiss Péter'", slot));
				// BOOKED is read from the same slots table, so the save updates that row in place.
				Assert.Equal(1m, Convert.ToDecimal(slots.Select("SERVICE_SCHEDULE_ID = " + slot)[0]["BOOKED"]));
				// the View tab shows the slots and their bookings in its timetable
				form.SelectTab("view");
				form.RequeryEvent(form, EventArgs.Empty);
				Control view = BillSession.Field<Control>(form, "variableView");
				BillSession.OnScreen(BillSession.Field<Control>(form, "view"), form, "variableView");
				ListView table = BillSession.Field<ListView>(BillSession.Field<Control>(view, "csTableView1"), "listViewTable");
				// A timetable cell starts with the slot time and the service name and ends with
				// bookings over capacity, here 1/2.
				Assert.Contains(table.Items.Cast<ListViewItem>().SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>()), c => c.Text.StartsWith("10:00-10:30 Sauna") && c.Text.EndsWith(" 1/2"));
				// the diary's current (last) filter is deleted without an error
				form.SelectTab("filter");
				// DeleteEvent on the filter tab removes the filter saved above, so its FILTERS row
				// count must be 0.
				form.DeleteEvent(form, EventArgs.Empty);
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM FILTERS WHERE FILTER_ID = :1", made)));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Job 53: Riport -> MainForm.StartReport -> ReportManager: a new report takes its template from the file
		// picked; run with "evaluate now", the report filled with the company, date and expressions is written.
		[Fact]
		public void ReportManagerEvaluatesATemplateIntoAReportFile()
		{
			// started is set one second early, so the report's write time, compared below, is
			// later even with coarse file timestamps.
			DateTime started = DateTime.Now.AddSeconds(-1);
			string template = Path.GetTempFileName();
			// The template holds three placeholders: the company name, the first date, and an
			// expression whose 10/3 rounded to two places gives 3.33.
			File.WriteAllText(template, "<Row><Cell><Data>{COMPANY_NAME}</Data></Cell><Cell><Data>{DATE1}</Data></Cell><Cell><Data>{=ROUND(10/3, 2)}</Data></Cell></Row>");
			BillSession.Run(() =>
			{
				MainForm.Instance.StartReport();
				ReportManager form = BillSession.Mdi<ReportManager>();
				DataRow row = form.io.dataset.Tables["reports"].NewRow();
				row["EXCEL_REPORT_NAME"] = "Report " + BillSession.Tag();
				// The new report takes a company and a first date but no project and no second
				// date, matching the template's placeholders.
				row["PARAM_COMPANY"] = row["PARAM_DATE1"] = "Y";
				row["PARAM_PROJECT"] = row["PARAM_DATE2"] = "N";
				form.io.dataset.Tables["reports"].Rows.Add(row);
				// SaveEvent opens the file dialog, whose nonpublic DialogForm is found by
				// reflection. It is answered by typing the template path into the editable combo
				// box and pressing Open.
				BillSession.WhenShown[typeof(CommonDialog).GetNestedType("DialogForm", System.Reflection.BindingFlags.NonPublic)] = f =>
				{
					foreach (Control c in f.Controls)
						if (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
							c.Text = template;
					f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
				};
				form.SaveEvent(form, EventArgs.Empty);
				BillSession.Check();
				// After the save, the new row holds its EXCEL_REPORT_ID.
				int reportId = Convert.ToInt32(row["EXCEL_REPORT_ID"]);

				// The parameters are: evaluate now, this company, and the picked date, which the
				// report shows in {DATE1} as yyyy.MM.dd.
				BillSession.WhenShown[typeof(EvaluationParamsForm)] = f =>
				{
					BillSession.Field<RadioButton>(f, "radioButtonEvaluateNow").Checked = true;
					BillSession.Field<CSComboBox>(f, "comboboxCompany").SelectedValue = Convert.ToDecimal(BillSession.Company);
					BillSession.Field<DateTimePicker>(f, "datetimepickerTerritory").Value = new DateTime(2024, 5, 1);
					BillSession.Field<Button>(f, "buttonOK").PerformClick();
				};
				CSDataGrid grid = BillSession.Field<CSDataGrid>(BillSession.Field<Control>(form, "reportList"), "gridControlReports");
				Assert.True(grid.MoveToIDobj(reportId, "EXCEL_REPORT_ID"));
				// Double-clicking the row selector runs the report; the handler is called on
				// reportList with the grid as sender.
				BillSession.Call(BillSession.Field<Control>(form, "reportList"), "gridControlReports_RowSelector_DoubleClick", grid, EventArgs.Empty);
				BillSession.Check();

				// If there is no Riport_N<id>_*.xml in the Reports folder beside the program, the
				// test fails with the recorded dialogs and BillSession.Opened() as the message.
				if (!Directory.Exists(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Reports")) || Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Reports"), "Riport_N" + reportId + "_*.xml").Length == 0) Assert.True(false, string.Join(" | ", BillSession.Dialogs) + " O: " + string.Join(" | ", BillSession.Opened()));
				// Single among the files written after started picks this run's report, and throws
				// if two were written.
				string report = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Reports"), "Riport_N" + reportId + "_*.xml")
					.Single(f => File.GetLastWriteTime(f) > started);
				string text = File.ReadAllText(report);
				Assert.Contains("<Data>" + BillSession.Scalar("SELECT COMPANY_NAME FROM COMPANIES WHERE COMPANY_ID = :1", BillSession.Company) + "</Data>", text);
				Assert.Contains("<Data>2024.05.01</Data>", text);
				Assert.Contains("<Data>3.33</Data>", text);
			});
		}

		// Job 54: Grafikon -> MainForm.StartChartManager -> ChartManager2: a new series on an invoice filter is
		// saved, computed and drawn ("Ábrázol") in a chart window.
		[Fact]
		public void ChartManagerSavesAndDrawsASeriesOfAFilter()
		{
			BillSession.Run(() =>
			{
				// Two OUTGOING invoices of 100 and 20 go into a folder named after the new
				// partner, for the saved filter to select.
				string partner = BillSession.NewPartner("Series " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 0m);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 20m, 0m);
				Filter filter = BillSession.SavedFilter("Series " + partner, "Test " + partner);
				string name = "Invoiced " + partner;

				MainForm.Instance.StartChartManager();
				ChartManager2 form = BillSession.Mdi<ChartManager2>();
				form.SelectTab("filter");
				form.NewEvent(form, EventArgs.Empty);
				Control series = BillSession.Field<Control>(form, "seriesView");
				// BillSession.Set assigns properties by name. The filter combo's
				// SelectionChangeCommitted is called by hand after the choice, before the sum,
				// date and monthly scale are set.
				BillSession.Set(BillSession.Field<TextBox>(series, "textBoxSeriesName"), "Text", name);
				CSComboBox filters = BillSession.Field<CSComboBox>(series, "comboboxSeriesFilter");
				filters.SelectedItemID = filter.FilterId;
				BillSession.Call(series, "comboboxSeriesFilter_SelectionChangeCommitted", filters, EventArgs.Empty);
				BillSession.Set(BillSession.Field<CSComboBox>(series, "comboboxSeriesSumData"), "SelectedValue", "NET_SUM");
				BillSession.Set(BillSession.Field<CSComboBox>(series, "comboboxSeriesSumDate"), "SelectedValue", "ISSUE_DATE");
				BillSession.Set(BillSession.Field<CSComboBox>(series, "comboboxSeriesTimeScale"), "SelectedValue", "MM");
				// buttonDisplaySeries_Click both saves the series and draws it, and Pump lets the
				// chart window open.
				BillSession.Call(series, "buttonDisplaySeries_Click", series, EventArgs.Empty);
				BillSession.Pump();

				// The series row is looked up by its name and filter, so it must have been saved
				// by the click.
				object seriesId = BillSession.Scalar("SELECT SERIES_ID FROM SERIES WHERE SERIES_NAME = :1 AND FILTER_ID = :2", name, filter.FilterId);
				Assert.NotNull(seriesId);
				ChartForm chart = Assert.IsType<ChartForm>(MainForm.Instance.MdiChildren.Last());
				DataTable points = BillSession.Field<DataSet>(chart, "datasetSeriesData").Tables[0];
				// Whatever periods the points fall in, their sums together must be 100 + 20 = 120.
				Assert.Equal(120m, points.Rows.Cast<DataRow>().Sum(r => Convert.ToDecimal(r["THE_SUM"])));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Job 54: the "Grafikon" tab of ChartManager2: a series added in a new chart's series grid is drawn
		// ("Ábrázol") shown.
		[Fact]
		public void ANewChartShowsTheSeriesAddedToIt()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				// The series is inserted directly with its display options, so only the chart tab
				// is driven.
				object series = DataLayer.Instance.InsertSeries("Series " + tag, BillSession.SavedFilter("Chart " + tag, "Test " + tag).FilterId, DBNull.Value,
					"NET_SUM", "ISSUE_DATE", "MM", DBNull.Value, 1, "Görbe", "Blue", "Márvány", "Folytonos vonal", "1", "N", "N");
				MainForm.Instance.StartChartManager();
				ChartManager2 form = BillSession.Mdi<ChartManager2>();
				form.SelectTab("list");
				form.NewEvent(form, EventArgs.Empty);
				Control chartView = BillSession.Field<Control>(form, "chartView");
				CSDataGrid grid = BillSession.Field<CSDataGrid>(chartView, "gridControlSeries4Chart");
				// The series id typed into the new chart's insertion row adds it to the chart, and
				// the first chart series must be visible after drawing.
				grid.InsertionRow.BeginEdit();
				grid.InsertionRow.Cells["SERIES_ID"].Value = Convert.ToDecimal(series);
				grid.InsertionRow.EndEdit();
				BillSession.Call(chartView, "buttonDisplayChart_Click", chartView, EventArgs.Empty);
				BillSession.Pump();

				ChartForm chart = Assert.IsType<ChartForm>(MainForm.Instance.MdiChildren.Last());
				Assert.True(BillSession.Field<SysaVo.ChartFX.Chart>(chart, "chart").Series[0].Visible);
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Jobs 55 and 56: Valuta Árfolyamok -> MainForm.StartCurrencyRatios -> CurrencyRatios shows the ratios
		// valid on the date chosen; Bejelentkezések -> MainForm.StartLogons -> Logons lists this logon as logged in,
		// and in the diary of the employee.
		[Fact]
		public void CurrencyRatiosOfTheChosenDateAndTheLogonsAreListed()
		{
			BillSession.Run(() =>
			{
				BillSession.Scalar("DELETE FROM CURRENCY_RATIOS WHERE CURRENCY = 'USD'");
				// BillSession.Scalar also runs statements. USD is reset to exactly two ratios, 350
				// and then 360 from a later date.
				BillSession.Scalar("INSERT INTO CURRENCY_RATIOS (CURRENCY, RATIO_DATE, RATIO) VALUES ('USD', DATE '2024-01-01', 350), ('USD', DATE '2024-06-01', 360)");
				MainForm.Instance.StartCurrencyRatios();
				TabBase ratios = BillSession.Mdi<CurrencyRatios>();
				DateTimePicker date = BillSession.Field<DateTimePicker>(ratios, "datetimepickerDate");
				CSDataGrid grid = BillSession.Field<CSDataGrid>(ratios, "gridControlCurrencyRatios");
				Func<object> usd = () => grid.DataSet.Tables[0].Select("CURRENCY = 'USD'")[0]["RATIO"];
				// The grid is read right after Value is set, with no requery. The day before the
				// second date still shows 350 and that date shows 360, so the ratio shown is the
				// latest one not after the chosen date.
				date.Value = new DateTime(2024, 5, 31);
				Assert.Equal(350m, Convert.ToDecimal(usd()));
				date.Value = new DateTime(2024, 6, 1);
				Assert.Equal(360m, Convert.ToDecimal(usd()));

				MainForm.Instance.StartLogons();
				TabBase logons = BillSession.Mdi<Logons>();
				// radiobuttonLoggedIn_Click lists the open sessions, and this session's LOGON_ID
				// row must have no LOGOFF_TIME.
				BillSession.Call(logons, "radiobuttonLoggedIn_Click", logons, EventArgs.Empty);
				Func<DataRow[]> mine = () => BillSession.Field<CSDataGrid>(logons, "gridControlLogons").DataSet.Tables[0].Select("LOGON_ID = " + DataLayer.Instance.GetLogonId());
				Assert.Equal(DBNull.Value, mine().Single()["LOGOFF_TIME"]);
				// The diary is chosen by checking its radio button, picking this employee and
				// calling its click handler, and it must list this logon exactly once.
				BillSession.Field<RadioButton>(logons, "radiobuttonDiary").Checked = true;
				BillSession.Field<ComboBox>(logons, "comboBoxEmployees").SelectedValue = Convert.ToDecimal(DataLayer.Instance.EmployeeId);
				BillSession.Call(logons, "radiobuttonDiary_Click", logons, EventArgs.Empty);
				Assert.Single(mine());
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}
	
	}
}
