using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Core.Forms;
using Xunit;

namespace Calmelix.Tests
{
	/// <summary>
	/// The jobs of the settings and company menus through the program's own forms and handlers, on
	/// the database db/setup.sh creates, logged in as the seed administrator.
	/// </summary>
	[Collection("Database")]
	public class SettingsTests
	{
		private static readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

		private static object Scalar(string sql)
		{
			DataTable t = new DataTable();
			DataLayer.Instance.GetSQLResult(sql, t);
			return t.Rows.Count == 0 ? null : t.Rows[0][0];
		}

		private static int SeedCompanyId()
		{
			return Convert.ToInt32(Scalar("SELECT MIN(COMPANY_ID) FROM V_SEC_COMPANIES"));
		}

		private static DataTable Grid(SettingsForm form, string grid)
		{
			return ((CSDataGrid)ProgramRobot.Get(form, grid)).DataTable;
		}

		/// <summary>A new company, current, for a job that changes a company's data.</summary>
		private static int NewCurrentCompany(string name)
		{
			int id = Convert.ToInt32(DataLayer.Instance.InsertCompany(name));
			Settings.Instance.CurrentCompanyId = id;
			DataPool.Instance.RequeryCompanies();
			return id;
		}

		// job 10: Settings (F7): new entries on the catalogue and folder status pages are saved by the
		// form's save and shown when the settings are opened again; new rows on the booking pages are
		// saved once, however many there are.
		[Fact]
		public void SettingsPagesSaveNewEntriesThatTheFormShowsAgain()
		{
			string item = "Stapler " + tag, status = "Waiting " + tag;
			ProgramRobot.Run(delegate(MainForm main)
			{
				Settings.Instance.CurrentCompanyId = SeedCompanyId();
				Settings.Instance.moduleServicesActive = true;
				object massage = DataLayer.Instance.InsertService(SeedCompanyId(), "Massage " + tag, 10, 27, 0, DBNull.Value, 1, 30, "N", "N", DBNull.Value);
				object sauna = DataLayer.Instance.InsertService(SeedCompanyId(), "Sauna " + tag, 10, 27, 0, DBNull.Value, 1, 30, "N", "N", DBNull.Value);
				decimal dominance = DateTime.Now.Ticks % 1000000 + 10;
				SettingsForm form = new SettingsForm();
				ProgramRobot.Call(form, "FillDataSet", form, EventArgs.Empty);
				DataTable links = Grid(form, "gridControlEmployeesServices");
				foreach (object service in new[] { massage, sauna })
					links.Rows.Add(DataLayer.Instance.EmployeeId, service);
				foreach (string page in new[] { "gridControlServicesInterval", "gridControlEmployeesInterval" })
					foreach (string first in new[] { "08:00", "10:00" })
					{
						DataRow interval = Grid(form, page).NewRow();
						interval[page == "gridControlServicesInterval" ? "SERVICE_ID" : "EMPLOYEE_ID"] = page == "gridControlServicesInterval" ? massage : DataLayer.Instance.EmployeeId;
						interval["DOMINANCE"] = dominance;
						interval["FIRST_DATE"] = DateTime.Today;
						interval["FIRST_TIME"] = first;
						interval["LAST_TIME"] = first.Replace(":00", ":30");
						interval["REPEAT_RULE"] = "DAILY";
						Grid(form, page).Rows.Add(interval);
					}
				DataTable items = Grid(form, "gridControlItems");
				DataRow row = items.NewRow();
				row["ITEM_ID"] = -1;
				row["ITEM_TYPE"] = "MATERIAL";
				row["ITEM_NAME"] = item;
				row["DEFAULT_NET_UNIT_PRICE"] = 1200m;
				items.Rows.Add(row);
				DataTable statuses = Grid(form, "gridControlProjectStatii");
				row = statuses.NewRow();
				row["PROJECT_STATUS_ID"] = -2;
				row["PROJECT_STATUS"] = status;
				statuses.Rows.Add(row);
				form.SaveDataSet(null, null);
				Assert.Null(links.GetChanges());
				form.SaveDataSet(null, null);
				form.Dispose();
				Assert.Equal(2m, Scalar("SELECT COUNT(*) FROM SCHEDULE_OP_INTERVALLS WHERE OWNER_TYPE = 'SERVICE' AND DOMINANCE = " + dominance));
				Assert.Equal(2m, Scalar("SELECT COUNT(*) FROM SCHEDULE_OP_INTERVALLS WHERE OWNER_TYPE = 'EMPLOYEE' AND DOMINANCE = " + dominance));

				SettingsForm again = new SettingsForm();
				ProgramRobot.Call(again, "FillDataSet", again, EventArgs.Empty);
				DataRow[] saved = Grid(again, "gridControlItems").Select("ITEM_NAME = '" + item + "'");
				Assert.Single(saved);
				Assert.Equal(1200m, saved[0]["DEFAULT_NET_UNIT_PRICE"]);
				Assert.Equal((decimal)DataLayer.Instance.EmployeeId, saved[0]["EMPLOYEE_STAMP"]);
				CSDataGrid catalogue = (CSDataGrid)ProgramRobot.Get(again, "gridControlItems");
				Assert.Equal(Scalar("SELECT COMPANY_NAME FROM V_SEC_COMPANIES WHERE COMPANY_ID = " + SeedCompanyId()), catalogue.GetCellText(catalogue.GetDataRow(saved[0]).Cells["COMPANY_ID"]));
				Assert.Single(Grid(again, "gridControlProjectStatii").Select("PROJECT_STATUS = '" + status + "'"));
				again.Dispose();
			}, null);
		}

		// job 7: Company > Create / Rename / Delete (APO): a new company starts with its root folder,
		// which follows the company's name.
		[Fact]
		public void CompanyIsCreatedRenamedAndDeletedFromTheMenu()
		{
			string name = "Company " + tag, renamed = "Renamed " + tag;
			string typed = name;
			ProgramRobot.Run(delegate(MainForm main)
			{
				ProgramRobot.Call(main, "menuItemCompanyCreate_Click", null, null);
				int id = Settings.Instance.CurrentCompanyId;
				Assert.Equal(name, DataPool.Instance.CurrentCompany["COMPANY_NAME"]);
				Assert.Equal(name, Scalar("SELECT PROJECT_FULL_NAME FROM V_SEC_PROJECTS WHERE COMPANY_ID = " + id));

				typed = renamed;
				ProgramRobot.Call(main, "menuItemCompanyRename_Click", null, null);
				Assert.Equal(renamed, DataPool.Instance.CurrentCompany["COMPANY_NAME"]);
				Assert.Equal(renamed, Scalar("SELECT PROJECT_FULL_NAME FROM V_SEC_PROJECTS WHERE COMPANY_ID = " + id));

				ProgramRobot.Call(main, "menuItemCompanyDelete_Click", null, null);
				Assert.Equal(0m, Scalar("SELECT COUNT(*) FROM V_SEC_COMPANIES WHERE COMPANY_ID = " + id));
				Assert.NotEqual(id, Settings.Instance.CurrentCompanyId);
			}, delegate(Form form)
			{
				if (form is CompanyForm)
				{
					((TextBox)ProgramRobot.Get(form, "textboxCompanyName")).Text = typed;
					ProgramRobot.Click(form, "buttonOK");
					return true;
				}
				return ProgramRobot.ClickButton(form, DialogResult.Yes);
			});
		}

		// job 8: Tools > Load Sample Data copies the sample company's folders, bank accounts,
		// catalogue and partners into the current company.
		[Fact]
		public void SampleDataIsLoadedIntoTheCurrentCompany()
		{
			ProgramRobot.Run(delegate(MainForm main)
			{
				int id = NewCurrentCompany("Sample target " + tag);
				ProgramRobot.Call(new MainMenuSliderForm(), "shortcutLoadSampleData_Click", null, null);
				DataPool.Instance.Requery();

				Assert.Single(DataPool.Instance.GetProjects("ALL_PROJECTS").Select("COMPANY_ID = " + id + " AND PROJECT_LAST_NAME = 'Website relaunch'"));
				Assert.Equal(2, DataPool.Instance.BankAccounts.Tables["bank accounts"].Select("COMPANY_ID = " + id).Length);
				Assert.Equal(3, DataPool.Instance.Items.Tables["catalog entries"].Select("COMPANY_ID = " + id).Length);
				Assert.Equal(3, DataPool.Instance.Partners.Tables[0].Select("COMPANY_ID = " + id).Length);

				DataLayer.Instance.F_DELETE_COMPANYS_ALL_DATA(id);
				DataLayer.Instance.DeleteCompany(id);
			}, null);
		}

		// job 9: Tools > Reset Company erases the company's data; the company keeps its root folder.
		[Fact]
		public void ResetCompanyLeavesOnlyTheRootFolder()
		{
			ProgramRobot.Run(delegate(MainForm main)
			{
				int id = NewCurrentCompany("Reset target " + tag);
				DataLayer.Instance.P_COPY_COMPANYS_DATA(18, id);
				ProgramRobot.Call(new MainMenuSliderForm(), "shortcutResetCompany_Click", null, null);
				DataPool.Instance.Requery();

				DataRow[] folders = DataPool.Instance.GetProjects("ALL_PROJECTS").Select("COMPANY_ID = " + id);
				Assert.Single(folders);
				Assert.Equal(DBNull.Value, folders[0]["PARENT_LINK_PROJECT_ID"]);
				Assert.Empty(DataPool.Instance.Items.Tables["catalog entries"].Select("COMPANY_ID = " + id));
				Assert.Empty(DataPool.Instance.Partners.Tables[0].Select("COMPANY_ID = " + id));

				DataLayer.Instance.DeleteCompany(id);
			}, null);
		}

		// ProjectIO deletes a folder only without subfolders: the error is reported and both stay.
		[Fact]
		public void FolderWithSubfoldersIsNotDeleted()
		{
			ProgramRobot.Run(delegate(MainForm main)
			{
				int company = SeedCompanyId();
				object root = Scalar("SELECT PROJECT_ID FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID IS NULL AND COMPANY_ID = " + company);
				object parentId, childId, companyId;
				DataLayer.Instance.InsertProject(out parentId, root, "Parent " + tag, out companyId, "NORMAL", DBNull.Value, DBNull.Value, 1, DBNull.Value);
				DataLayer.Instance.InsertProject(out childId, parentId, "Child " + tag, out companyId, "NORMAL", DBNull.Value, DBNull.Value, 1, DBNull.Value);
				Assert.Equal((decimal)company, companyId);

				ProjectIO io = new ProjectIO();
				DataPool.Instance.RequeryProjects();
				DataTable folders = DataPool.Instance.GetProjects("ALL_PROJECTS").Copy();
				io.dataset.Tables.Add(folders);
				folders.Rows.Find(parentId).Delete();
				io.SaveDataSet(false);

				Assert.False(io.saveSuccess);
				Assert.Contains("The folder has subfolders.", io.errorMessage);
				Assert.Equal(2m, Scalar("SELECT COUNT(*) FROM V_SEC_PROJECTS WHERE PROJECT_ID IN (" + parentId + ", " + childId + ")"));
			}, null);
		}
	}

	/// <summary>
	/// Plays the user of the program's own windows on one thread (STA, with a message loop) kept for
	/// the test run. Each run holds the licence, makes the main window as the program makes it (new
	/// MainForm()) and leaves its login dialog with Cancel, so the constructor returns with
	/// MainForm.Instance set; then it opens the session as LoginForm and LoginProgressForm open it
	/// (DataLayer.Initialize, the ClientInfos and Settings, the current company, the ClientViews) as the
	/// seed administrator and runs the steps. While a run lasts, a timer answers the dialogs of this
	/// thread (the test's answer function, else ErrorForm or a message box by its first button). What
	/// a step throws is thrown again on the test's thread.
	/// </summary>
	internal static class ProgramRobot
	{
		private static Control invoker;
		private static Func<Form, bool> answer;
		private static bool running;
		private static readonly HashSet<Form> answered = new HashSet<Form>();

		public static void Run(Action<MainForm> steps, Func<Form, bool> answerDialog)
		{
			Start();
			Exception failure = null;
			ManualResetEvent done = new ManualResetEvent(false);
			invoker.BeginInvoke((MethodInvoker)delegate
			{
				bool held = Xceed.SmartUI.Licenser.LicenseHeld;
				Xceed.SmartUI.Licenser.LicenseHeld = true;
				answer = answerDialog;
				running = true;
				try
				{
					new MainForm();
					Login();
					steps(MainForm.Instance);
				}
				catch (Exception ex)
				{
					failure = ex;
				}
				finally
				{
					running = false;
					answer = null;
					Xceed.SmartUI.Licenser.LicenseHeld = held;
					done.Set();
				}
			});
			if (!done.WaitOne(TimeSpan.FromMinutes(3)))
				throw new TimeoutException("The steps did not end.");
			if (failure != null)
				throw new Exception(failure.GetType().Name + ": " + failure.Message, failure);
		}

		private static void Start()
		{
			lock (answered)
			{
				if (invoker != null)
					return;
				ManualResetEvent started = new ManualResetEvent(false);
				Thread thread = new Thread(delegate()
				{
					invoker = new Control();
					invoker.CreateControl();
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Interval = 100;
					timer.Tick += delegate { AnswerDialogs(); };
					timer.Start();
					started.Set();
					Application.Run();
				});
				thread.SetApartmentState(ApartmentState.STA);
				thread.IsBackground = true;
				thread.Start();
				started.WaitOne();
			}
		}

		private static void AnswerDialogs()
		{
			if (!running)
				return;
			foreach (Form form in new List<Form>(OpenForms()))
			{
				if (!form.Visible || answered.Contains(form) || form is MainForm || form.InvokeRequired)
					continue;
				answered.Add(form);
				if (form is LoginForm)
					Click(form, "buttonCancel");
				else if (answer != null && answer(form))
				{
				}
				else if (form is ErrorForm)
					Click(form, "buttonOK");
				else
				{
					foreach (Control c in form.Controls)
						if (c is Button) { ((Button)c).PerformClick(); break; }
				}
			}
			answered.RemoveWhere(delegate(Form f) { return !f.Visible; });
		}

		/// <summary>What LoginForm and LoginProgressForm do for the seed administrator.</summary>
		private static void Login()
		{
			DataLayer dataLayer = DataLayer.Instance;
			dataLayer.UserId = "admin";
			dataLayer.Password = "admin123";
			dataLayer.Datasource = "calmelix";
			dataLayer.Host = "127.0.0.1";
			dataLayer.Port = "5432";
			dataLayer.Initialize();
			Assert(dataLayer.LoadSettingsFromDatabase(), "The settings did not load.");
			if (DataPool.Instance.CurrentCompany == null)
				Settings.Instance.CurrentCompanyId = Convert.ToInt32(DataPool.Instance.Companies.Tables["COMPANIES"].Rows[0]["COMPANY_ID"]);
			dataLayer.LoadAsyncClientViews();
		}

		private static void Assert(bool condition, string message)
		{
			if (!condition)
				throw new Exception(message);
		}

		private static IEnumerable<Form> OpenForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}

		private static FieldInfo Field(Type type, string name)
		{
			FieldInfo field = null;
			for (Type t = type; field == null && t != null; t = t.BaseType)
				field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			return field;
		}

		/// <summary>Clicks the form's button held in the named field.</summary>
		public static void Click(Form form, string buttonField)
		{
			((Button)Field(form.GetType(), buttonField).GetValue(form)).PerformClick();
		}

		/// <summary>The value of an object's (private) field, e.g. a grid of a form.</summary>
		public static object Get(object target, string field)
		{
			return Field(target.GetType(), field).GetValue(target);
		}

		/// <summary>Clicks the button (of a message box) that gives the dialog result.</summary>
		public static bool ClickButton(Control parent, DialogResult result)
		{
			foreach (Control c in parent.Controls)
			{
				Button button = c as Button;
				if (button != null && button.DialogResult == result)
				{
					button.PerformClick();
					return true;
				}
				if (ClickButton(c, result))
					return true;
			}
			return false;
		}

		/// <summary>Calls an object's (private) method, e.g. a menu item's click handler.</summary>
		public static object Call(object target, string method, params object[] args)
		{
			MethodInfo m = null;
			for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
				m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			return m.Invoke(target, args);
		}
	}
}
