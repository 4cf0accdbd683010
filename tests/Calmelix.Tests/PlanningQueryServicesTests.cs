/*
 * Integration tests for planning expressions, macros, charts, salary splits, bookings and the CSV
 * importer, each logging in through DataLayerTests.Login and creating its own uniquely named rows.
 * Scalar, CompanyId, Folder, VariableType and Variable build folders, variable types and their
 * values. Most tests then assert that a database call rejects bad input with a given
 * OracleException number. ImportFiles writes a CSV file and a controller XML to temporary files,
 * which three tests feed to the importer in three ways: through MainForm's importer form, through
 * CEI_Worker in a separate application domain, and through CEI.exe run under mono.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Calmelix.Core;
using Oracle.DataAccess.Client;
using Xunit;

namespace Calmelix.Tests
{
	/// <summary>
	/// Planning, queries, salary, booking diary and the CSV importer against the database db/setup.sh
	/// creates, logged in as the seed administrator. Every test makes its own folders and rows.
	/// </summary>
	[Collection("Database")]
	public class PlanningQueryServicesTests
	{
		/// <summary>The login as LoginForm and LoginProgressForm do it (DataLayerTests').</summary>
		private static DataLayer Login()
		{
			return DataLayerTests.Login();
		}

		private static object Scalar(DataLayer dataLayer, string sql)
		{
			DataTable t = new DataTable();
			dataLayer.GetSQLResult(sql, t);
			// Returns the first column of the first row, or null when the query gives no rows; an
			// aggregate with no matching rows still gives one row holding DBNull.
			return t.Rows.Count == 0 ? null : t.Rows[0][0];
		}

		private static int CompanyId(DataLayer dataLayer)
		{
			return Convert.ToInt32(Scalar(dataLayer, "SELECT MIN(COMPANY_ID) FROM V_SEC_COMPANIES"));
		}

		/// <summary>A new folder under the company's root folder (or under parent).</summary>
		private static object Folder(DataLayer dataLayer, string name, object parent, string type)
		{
			// With no parent, the folder goes under the lowest root project (the one with no
			// PARENT_LINK_PROJECT_ID) of the lowest company id, which is concatenated into the SQL
			// as an int.
			if (parent == null)
				parent = Scalar(dataLayer, "SELECT MIN(PROJECT_ID) FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID IS NULL AND COMPANY_ID = " + CompanyId(dataLayer));
			object projectId, companyId;
			// A six-character GUID suffix keeps folder names unique across runs; the company id
			// returned through the out parameter is not used.
			dataLayer.InsertProject(out projectId, parent, name + " " + Guid.NewGuid().ToString("N").Substring(0, 6), out companyId, type,
				DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
			return projectId;
		}

		private static object VariableType(DataLayer dataLayer, string name, string territory)
		{
			// Returns the new type's id, which the expression test embeds inside its quoted
			// variable references.
			return dataLayer.InsertNaturalBillType(name, CompanyId(dataLayer), "pcs", territory);
		}

		private static void Variable(DataLayer dataLayer, object folder, object type, decimal value, DateTime date)
		{
			object billId;
			// Each value is stored as an OUTGOING bill of the given type in the folder, dated
			// date; the new bill id is discarded.
			dataLayer.InsertNaturalBill(out billId, folder, type, "OUTGOING", DBNull.Value, value, date, DBNull.Value);
		}

		[Fact]
		public void ExpressionsAreEvaluatedInTheEditorsLanguage()
		{
			DataLayer dataLayer = Login();
			object folder = Folder(dataLayer, "Coherency", null, "NORMAL");
			object students = VariableType(dataLayer, "Students", "YEAR");
			object fee = VariableType(dataLayer, "Fee", "YEAR");
			// The students value and the 50 fee fall in the evaluation year, and the 40 fee falls
			// in the year before it.
			Variable(dataLayer, folder, students, 100, new DateTime(2024, 3, 1));
			Variable(dataLayer, folder, fee, 50, new DateTime(2024, 1, 1));
			Variable(dataLayer, folder, fee, 40, new DateTime(2023, 1, 1));

			// ExpressionEditorForm evaluates the right side: the previous year's fee (YYYY-1), numbers
			// divide as decimals, and an unknown variable counts as 0
			string lastYear = "<\"" + students + "\"[][YYYY]>*<\"" + fee + "\"[" + folder + "][YYYY-1]> / 8 + <\"" + fee + "\"[][YYYY+5]>";
			// Traced: 100 students times 40 (the fee a year before, not this year's 50) is 4000,
			// divided by 8 gives 500, and the fee five years on has no value and adds 0, for 500.
			Assert.Equal(500m, Convert.ToDecimal(dataLayer.EvaluateExpression(lastYear, folder, new DateTime(2024, 6, 1), CompanyId(dataLayer))));
			// A plain SQL CASE is evaluated too: 10/4 gives 2.5, not the integer 2, and the
			// company argument may be DBNull.
			Assert.Equal(2.5m, Convert.ToDecimal(dataLayer.EvaluateExpression("case when 10 > 4 then 10/4 else 0 end", folder, DateTime.Today, DBNull.Value)));
			// YYYY+Q is not a number offset, and the evaluator refuses it with 20043 instead of
			// counting it as an unknown variable.
			OracleException bad = Assert.Throws<OracleException>(() => dataLayer.EvaluateExpression("<\"" + fee + "\"[][YYYY+Q]>", folder, DateTime.Today, DBNull.Value));
			Assert.Equal(20043, bad.Number);
		}

		[Fact]
		public void AMacroWithABadParameterListIsRefusedAndADeletedOneIsNotCalled()
		{
			DataLayer dataLayer = Login();
			// A parameter list holding a semicolon and further text is rejected when the macro is
			// inserted.
			Assert.Throws<OracleException>(() => dataLayer.InsertNaturalFunction(CompanyId(dataLayer), "Bad", "x; DROP", null, "BEGIN RETURN 1; END"));
			object id = dataLayer.InsertNaturalFunction(CompanyId(dataLayer), "Once", "x", null, "BEGIN\n\tRETURN x;\nEND");
			dataLayer.DeleteNaturalFunction(id);
			// A deleted macro called by its id between dollar signs must throw, so the evaluator
			// never reaches the deleted body.
			Assert.Throws<OracleException>(() => dataLayer.EvaluateExpression("$" + id + "$(1)", DBNull.Value, DateTime.Today, DBNull.Value));
		}

		[Fact]
		public void ABankAccountChartOfAFolderIsRefused()
		{
			DataLayer dataLayer = Login();
			object folder = Folder(dataLayer, "Chart", null, "NORMAL");
			// A NORMAL folder has no bank account, so the BankAccount chart is refused with 20051;
			// the nulls leave the remaining chart arguments empty.
			OracleException noAccount = Assert.Throws<OracleException>(() => dataLayer.F_GET_SYSTEM_CHART("BankAccount Rolled+Changes", folder, null, null, null, null, null, null, null));
			Assert.Equal(20051, noAccount.Number);
		}

		[Fact]
		public void ASplitOverAHundredPercentOrOfAFolderIsRefused()
		{
			DataLayer dataLayer = Login();
			object account = Folder(dataLayer, "PA", null, "PERSONAL_ACCOUNT");
			object work = Folder(dataLayer, "Work", null, "NORMAL");
			int salaryType = Convert.ToInt32(dataLayer.CreateSalaryType(CompanyId(dataLayer), "Allowance " + Guid.NewGuid().ToString("N").Substring(0, 6), DBNull.Value, DBNull.Value));
			DateTime month = new DateTime(2024, 5, 1);
			// The arguments are the personal account and then the work folder. 140 is over one
			// hundred percent, and the swapped call below passes a NORMAL folder in the personal
			// account's place; both calls must throw.
			Assert.Throws<OracleException>(() => dataLayer.UpdatePABillSplit(salaryType, month, account, work, 140));
			Assert.Throws<OracleException>(() => dataLayer.UpdatePABillSplit(salaryType, month, work, account, 10));
		}

		[Fact]
		public void ABookingIsRefusedInAFullSlotAndOutsideTheServicesHours()
		{
			DataLayer dataLayer = Login();
			// The argument 1 before 30 is 2 in the booking diary test, whose timetable shows 1/2
			// after one booking, so here a single booking fills a slot.
			object service = dataLayer.InsertService(CompanyId(dataLayer), "Sauna " + Guid.NewGuid().ToString("N").Substring(0, 6), 10, 27, 0, DBNull.Value, 1, 30, "N", "N", DBNull.Value);
			// One daily interval from 10:00 to 11:00 starting today, with no folder.
			dataLayer.InsertServicesInterval(DBNull.Value, "SERVICE", service, 0, DateTime.Today, DBNull.Value, "10:00", "11:00", "DAILY");
			// The date goes in as a yyyy.MM.dd string and the slot as a from-to text.
			dataLayer.InsertScheduleEntry(DBNull.Value, DBNull.Value, service, "Guest", DateTime.Today.ToString("yyyy.MM.dd"), "10:00 - 10:30", DBNull.Value);
			// A second guest in the filled 10:00 slot gets 20063, and a slot after the interval's
			// 11:00 end gets 20061.
			OracleException full = Assert.Throws<OracleException>(() => dataLayer.InsertScheduleEntry(DBNull.Value, DBNull.Value, service, "Other", DateTime.Today.ToString("yyyy.MM.dd"), "10:00 - 10:30", DBNull.Value));
			Assert.Equal(20063, full.Number);
			OracleException closed = Assert.Throws<OracleException>(() => dataLayer.InsertScheduleEntry(DBNull.Value, DBNull.Value, service, "Other", DateTime.Today.ToString("yyyy.MM.dd"), "12:00 - 12:30", DBNull.Value));
			Assert.Equal(20061, closed.Number);
		}

		/// <summary>
		/// A controller whose SQL takes the CSV columns as {1}, {2}: CEI_Worker quotes them and
		/// doubles the quotes inside, on the client's own connection (job 57).
		/// </summary>
		private static string ImportFiles(string csv, out string controller)
		{
			// The controller's one worksheet reads up to column 3 from the first row on. Its SQL
			// inserts a ratio for every currency whose code or name equals column 1, so a row
			// naming no currency inserts nothing. Returns the data file's path.
			string data = Path.GetTempFileName();
			File.WriteAllText(data, csv);
			controller = Path.GetTempFileName();
			File.WriteAllText(controller, "<settings><worksheets><worksheet name=\"ratios\" lastcolumn=\"3\"><commands>"
				+ "<command firstrow=\"1\"><sql>INSERT INTO CURRENCY_RATIOS (CURRENCY, RATIO_DATE, RATIO) "
				+ "SELECT CURRENCY, TO_DATE({2}, 'YYYY.MM.DD'), {3}::numeric FROM CURRENCIES WHERE CURRENCY = {1} OR CURRENCY_NAME = {1}</sql></command>"
				+ "</commands></worksheet></worksheets></settings>");
			return data;
		}

		[Fact]
		public void TheClientsCsvImportRunsTheControllersSqlForEveryRow()
		{
			DataLayer dataLayer = Login();
			// Deleting these currencies first makes the count below exactly the rows this import
			// adds.
			dataLayer.Command.CommandText = "DELETE FROM CURRENCY_RATIOS WHERE CURRENCY IN ('GBP', 'CHF')";
			dataLayer.Command.ExecuteNonQuery();
			string controller;
			// A heading line and three rows. The quote in the middle row has to be doubled by the
			// importer to stay valid SQL, and because that row names no currency it adds nothing,
			// so two ratios are expected.
			string data = ImportFiles("Currency;Date;Ratio\nGBP;2024.02.01;450\nO'Brien;2024.02.01;1\nCHF;2024.02.02;410\n", out controller);
			// The controller bytes are stored as an Import Controller document, and its id selects
			// it in the importer form below.
			object stored = dataLayer.InsertDocument("ratios" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".xml", "xml", DBNull.Value, "1.0.0.0", 1,
				DBNull.Value, File.ReadAllBytes(controller), DBNull.Value, DBNull.Value, "Import Controller", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
			string output = null;
			// File > Import from Excel or .CSV (MainForm.StartCEI): the importer form offers the stored import
			// controllers; the one chosen is saved locally and run by its Import button.
			ProgramRobot.Run(delegate(MainForm main)
			{
				main.StartCEI();
				// The importer form is read from MainForm's private ui field, and
				// buttonImport_Click is invoked by name as a click would.
				CEI_UI ui = (CEI_UI)ProgramRobot.Get(main, "ui");
				ui.comboboxXmlPath.SelectedValue = Convert.ToDecimal(stored);
				ui.textboxXlsPath.Text = data;
				ui.textBoxDelimiter.Text = ";";
				ui.checkBoxHasColumnHeadings.Checked = true;
				ProgramRobot.Call(ui, "buttonImport_Click", ui, EventArgs.Empty);
				// The output text is copied into the outer variable because the assertions run
				// after Run returns.
				output = ui.textboxOutput.Text;
				ui.Close();
			}, null);

			// The whole output is passed as the failure message, so a failed connection shows the
			// importer's log.
			Assert.True(output.Contains("Connected to database"), output);
			Assert.Equal(2m, Convert.ToDecimal(Scalar(dataLayer, "SELECT COUNT(*) FROM CURRENCY_RATIOS WHERE CURRENCY IN ('GBP', 'CHF')")));
			// Row 2 is the GBP line, the second line of the file after the heading.
			Assert.Contains("Ok  : WorkSheet: ratios\t\tRow: 2", output);
			Assert.DoesNotContain("Error", output);
		}

		// Job 58: the importer's form runs one import after another, each on its own connection, as
		// CEI.exe does with a DataLayer of its own (here in an application domain of its own).
		[Fact]
		public void TheImportersSecondImportStoresItsRowsToo()
		{
			DataLayer dataLayer = Login();
			// Only CHF ratios with the early dates the two CSVs use are deleted and counted, so
			// rows from other tests are left alone.
			string before2000 = "FROM CURRENCY_RATIOS WHERE CURRENCY = 'CHF' AND RATIO_DATE < TO_DATE('2000.01.01', 'YYYY.MM.DD')";
			dataLayer.Command.CommandText = "DELETE " + before2000;
			dataLayer.Command.ExecuteNonQuery();
			// The new domain copies the current domain's setup so the importer's assemblies load
			// there. The file paths pass in through SetData because DoCallBack takes only a static
			// method with no arguments.
			AppDomain importer = AppDomain.CreateDomain("CEI", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				// Each pass gets fresh temporary files and a one-row CSV without a heading line,
				// split on |. Both rows must be stored, two in all.
				foreach (string csv in new string[] { "CHF|1999.04.01|150\n", "CHF|1999.04.02|151\n" })
				{
					string controller;
					importer.SetData("data", ImportFiles(csv, out controller));
					importer.SetData("controller", controller);
					importer.DoCallBack(Import);
				}
			}
			finally
			{
				// Unloading in finally removes the domain even when an import throws.
				AppDomain.Unload(importer);
			}
			Assert.Equal(2m, Convert.ToDecimal(Scalar(dataLayer, "SELECT COUNT(*) " + before2000)));
		}

		private static void Import()
		{
			// Runs inside the importer domain: the connection settings are set directly, and the
			// paths are read back from that domain's data.
			CEI_Worker cei = new CEI_Worker();
			cei.User = "admin";
			cei.Password = "admin123";
			cei.Sid = "calmelix";
			cei.Server = "127.0.0.1";
			cei.Port = "5432";
			cei.Xml = (string)AppDomain.CurrentDomain.GetData("controller");
			cei.Xls = (string)AppDomain.CurrentDomain.GetData("data");
			cei.Delimiter = '|';
			cei.Import();
		}

		[Fact]
		public void TheStandAloneImporterTakesItsConnectionAndFilesFromTheSwitches()
		{
			DataLayer dataLayer = Login();
			dataLayer.Command.CommandText = "DELETE FROM CURRENCY_RATIOS WHERE CURRENCY = 'HUF'";
			dataLayer.Command.ExecuteNonQuery();
			string controller;
			string data = ImportFiles("HUF|2024.03.01|2.5\n", out controller);
			string log = Path.GetTempFileName();
			// CEI.exe must sit beside the test assembly. It is started through mono with every
			// switch, and redirecting its output requires UseShellExecute to be false.
			string cei = Path.Combine(Path.GetDirectoryName(typeof(PlanningQueryServicesTests).Assembly.Location), "CEI.exe");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + cei + "\" -user admin -pw admin123 -sid calmelix -server 127.0.0.1 -port 5432 -controller \""
				+ controller + "\" -data \"" + data + "\" -delimiter | -hascolumnheadings N -log \"" + log + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process process = Process.Start(start);
			// Reading all output before WaitForExit keeps the child from blocking on a full pipe.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();

			Assert.Contains("Calmelix CSV Importer", output);
			Assert.True(output.Contains("Success."), output);
			Assert.Equal(2.5m, Convert.ToDecimal(Scalar(dataLayer, "SELECT RATIO FROM CURRENCY_RATIOS WHERE CURRENCY = 'HUF'")));
			Assert.Contains("Ok  : WorkSheet: ratios", File.ReadAllText(log));

			// The same start info is reused with only -help, which must print the usage and start
			// no import.
			start.Arguments = "\"" + cei + "\" -help";
			process = Process.Start(start);
			output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Contains("Usage:", output);
			Assert.DoesNotContain("Import started", output);
		}
	}
}
