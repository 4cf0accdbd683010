// Tests of the query, salary and booking jobs (010 Calmelix.Modules.Query, 011 Salary, 012 Services) in the
// started program (CalmelixProgram), each job started as MainForm starts it and worked through its form;
// the steps run on the program's UI thread and its dialogs are answered by BillSession.
using System;
using System.Collections;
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

		private static int NewFolder(string name, string type)
		{
			object id, company;
			object root = BillSession.Scalar("SELECT PROJECT_ID FROM PROJECTS WHERE COMPANY_ID = :1 AND PARENT_LINK_PROJECT_ID IS NULL", BillSession.Company);
			DataLayer.Instance.InsertProject(out id, root, name + " " + BillSession.Tag(), out company, type, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
			DataPool.Instance.RequeryProjects();
			return Convert.ToInt32(id);
		}

		// Job 39: Napi Likvid -> MainForm.StartDailyLiquid -> DailyLiquid: the bank account's computed balance and
		// its difference to the actual one are shown; a new actual balance is saved; "Display Chart" draws it.
		[Fact]
		public void DailyLiquidShowsTheBalancesAndSavesTheActualOne()
		{
			BillSession.Run(() =>
			{
				int account = BillSession.NewBankAccount("Liquid " + BillSession.Tag(), "EUR");
				int folder = BillSession.NewFolder("Liquid " + BillSession.Tag());
				BillSession.NewTransaction(folder, account, "OUTGOING", "Deposit", 300m, DateTime.Today);

				MainForm.Instance.StartDailyLiquid();
				DailyLiquid form = BillSession.Mdi<DailyLiquid>();
				form.RequeryEvent(form, EventArgs.Empty);
				DataRow row = form.io.dataset.Tables["bank account balances"].Select("BANK_ACCOUNT_ID = " + account)[0];
				Assert.Equal(300m, Convert.ToDecimal(row["COMPUTED_BALANCE"]));
				Assert.Equal(-300m, Convert.ToDecimal(row["DIFFERENCE"]));

				row["ACTUAL_BALANCE"] = 250m;
				form.SaveEvent(form, EventArgs.Empty);
				Assert.Equal(250m, BillSession.Scalar("SELECT ACTUAL_BALANCE FROM V_SEC_BANK_ACCOUNTS WHERE BANK_ACCOUNT_ID = :1", account));
				Assert.Equal(-50m, Convert.ToDecimal(row["DIFFERENCE"]));

				CSDataGrid grid = BillSession.Field<CSDataGrid>(form, "gridControlDailyLiquid");
				Assert.True(grid.MoveToIDobj(account, "BANK_ACCOUNT_ID"));
				BillSession.Call(form, "buttonDraw_Click", form, EventArgs.Empty);
				BillSession.Pump();
				Assert.IsType<ChartForm>(MainForm.Instance.MdiChildren.Last());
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
				int account = NewFolder("PA", "PERSONAL_ACCOUNT");
				int work = NewFolder("Work", "NORMAL");
				object salaryType = DataLayer.Instance.CreateSalaryType(BillSession.Company, "Allowance " + BillSession.Tag(), DBNull.Value, DBNull.Value);

				MainForm.Instance.StartAccountManager();
				TabBase form = BillSession.Mdi<Calmelix.Modules.Salary.AccountManager>();
				form.RequeryEvent(form, EventArgs.Empty);
				BillSession.Field<DateTimePicker>(form, "dateTimePickerMonth").Value = new DateTime(2024, 5, 1);
				CSComboBox types = BillSession.Field<CSComboBox>(form, "comboBoxSalaryType");
				types.SelectedValue = salaryType;
				BillSession.Call(form, "comboBoxSalaryType_SelectionChangeCommitted", types, EventArgs.Empty);

				object matrix = BillSession.Field<object>(form, "accountMatrix");
				Xceed.Grid.GridControl grid = BillSession.Field<Xceed.Grid.GridControl>(matrix, "gridControlMatrix");
				Xceed.Grid.DataRow row = grid.DataRows.Cast<Xceed.Grid.DataRow>().Single(r => Convert.ToInt32(r.Cells["N_PROJECT_ID"].Value) == work);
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
				int account = NewFolder("PA report", "PERSONAL_ACCOUNT");
				int work = NewFolder("Paid from", "NORMAL");
				int inRange = BillSession.NewTransaction(account, work, "OUTGOING", "Salary May", 75m, DateTime.Today);
				BillSession.NewTransaction(account, work, "OUTGOING", "Salary long ago", 10m, DateTime.Today.AddYears(-2));

				MainForm.Instance.StartAccountReport();
				TabBase form = BillSession.Mdi<AccountReport>();
				BillSession.Field<CSProjectSelector>(form, "projectSelector").SelectedProjectId = account;
				DataTable listed = BillSession.Field<DataSet>(form, "transactions").Tables[0];
				Assert.Equal(new[] { inRange }, listed.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
				Assert.Equal(75m, Convert.ToDecimal(listed.Rows[0]["GROSS_SUM"]));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}
	}
}
