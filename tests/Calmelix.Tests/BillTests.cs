// Tests of the invoice module (005 Calmelix.Modules.Bill) in the started program (CalmelixProgram: login
// as the seed administrator, main window) against the database db/setup.sh creates: one test per job the
// module offers (started as MainForm starts it), then the rules the jobs rest on. Dialogs the code opens
// (ErrorForm, message boxes) are answered and noted in BillSession.Dialogs while they are open.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Bill;
using Calmelix.Modules.Bill.Controls;
using Calmelix.Modules.Bill.Forms;
using Xunit;
using DataRow = System.Data.DataRow;

namespace Calmelix.Tests
{
	/// <summary>
	/// What the bill tests do in the started program: their steps on its UI thread, windows acted on when
	/// they show (WhenShown), dialogs answered, and the data they start from.
	/// </summary>
	internal static class BillSession
	{
		/// <summary>The texts of the dialogs answered since the last Clear.</summary>
		public static readonly List<string> Dialogs = new List<string>();
		/// <summary>The answers to give, in order; OK when empty.</summary>
		public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
		private static System.Windows.Forms.Timer answerer, actor;
		/// <summary>Modal windows that are not dialogs to answer (handled by the test itself).</summary>
		public static readonly HashSet<Type> Acting = new HashSet<Type>();
		/// <summary>What to do with a modal window of the given type when it is shown (then it is closed).</summary>
		public static readonly Dictionary<Type, Action<Form>> WhenShown = new Dictionary<Type, Action<Form>>();
		/// <summary>Failures of the WhenShown actions, thrown again by Check.</summary>
		public static readonly List<Exception> Failures = new List<Exception>();

		/// <summary>The documents folder of the session (MainForm.CalmelixDocFolder).</summary>
		public static string DocFolder;

		/// <summary>The files the program opened with the desktop's viewer (xdg-open).</summary>
		public static string[] Opened()
		{
			string log = DocFolder + "opened.txt";
			for (int i = 0; i < 40 && !System.IO.File.Exists(log); i++)
				Thread.Sleep(50);
			return System.IO.File.Exists(log) ? System.IO.File.ReadAllLines(log) : new string[0];
		}

		/// <summary>The started program the tests run in (the "Calmelix program" collection's).</summary>
		public static CalmelixProgram Program;
		private static bool installed;
		/// <summary>While a bill test runs: the timers act on windows and answer dialogs only then.</summary>
		private static bool active;

		/// <summary>
		/// Joins the started program: the test's windows are acted on (WhenShown) and its dialogs answered
		/// and noted (Dialogs), by timers of the program's UI thread and by the program's own watcher.
		/// </summary>
		public static void Start(CalmelixProgram program)
		{
			Program = program;
			Dialogs.Clear();
			Answers.Clear();
			WhenShown.Clear();
			Failures.Clear();
			Acting.Clear();
			if (!installed)
			{
				installed = true;
				program.Run(Install);
			}
			program.Answer = AnswerText;
			program.Fill = delegate { };
			active = true;
		}

		/// <summary>Ends the test: its windows close and the program's watcher answers as before.</summary>
		public static void Stop()
		{
			Run(CloseForms);
			active = false;
			Program.Answer = delegate { return DialogResult.OK; };
			Program.Fill = delegate { };
		}

		/// <summary>Runs the test's steps on the program's UI thread, as its window's events run.</summary>
		public static void Run(Action steps)
		{
			Program.Run(steps);
		}

		private static void Install()
		{
			// Documents (printed invoices) go to a temporary folder, and what the program opens with
			// the desktop's viewer (xdg-open) is noted in Opened.
			string docs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "calmelix-bill-" + Tag()) + "/";
			System.IO.Directory.CreateDirectory(docs + "bin");
			typeof(MainForm).GetField("calmelixDocFolder", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, docs);
			System.IO.File.WriteAllText(docs + "bin/xdg-open", "#!/bin/sh\necho \"$1\" >> " + docs + "opened.txt\n");
			Environment.SetEnvironmentVariable("PATH", docs + "bin:" + Environment.GetEnvironmentVariable("PATH"));
			System.Diagnostics.ProcessStartInfo chmod = new System.Diagnostics.ProcessStartInfo("chmod", "+x " + docs + "bin/xdg-open");
			chmod.UseShellExecute = false;
			System.Diagnostics.Process.Start(chmod).WaitForExit();
			DocFolder = docs;
			// Two timers: Mono doesn't tick a timer again while its Tick runs, and a WhenShown action
			// (run by the first) can open dialogs the second one answers.
			actor = new System.Windows.Forms.Timer();
			actor.Interval = 50;
			actor.Tick += (s, e) => { if (active) ActOnWindows(); };
			actor.Start();
			answerer = new System.Windows.Forms.Timer();
			answerer.Interval = 50;
			answerer.Tick += (s, e) => { if (active) AnswerDialogs(); };
			answerer.Start();
		}

		/// <summary>
		/// The program's watcher meets a message (its text) or another modal window (its title): noted
		/// and answered, unless it is a window the test acts on or a message already answered here.
		/// </summary>
		private static DialogResult AnswerText(string text)
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (f.Visible && f.Modal && f.Text == text && (WhenShown.ContainsKey(f.GetType()) || Acting.Contains(f.GetType())))
					return DialogResult.None;
				if (f is Calmelix.Core.Forms.ErrorForm && f.DialogResult != DialogResult.None
					&& f.Controls.Find("textboxErrorMessage", true).Cast<Control>().Any(c => c.Text == text))
					return f.DialogResult;
			}
			Dialogs.Add(text);
			return Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
		}

		private static void ActOnWindows()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			{
				Action<Form> act;
				if (f.Modal && f.Visible && WhenShown.TryGetValue(f.GetType(), out act))
				{
					WhenShown.Remove(f.GetType());
					Acting.Add(f.GetType());
					try
					{
						act(f);
					}
					catch (Exception ex)
					{
						Failures.Add(ex);
					}
					Acting.Remove(f.GetType());
					if (f is TabBase)
						((TabBase)f).SaveOnClosing = false;
					f.Close();
					if (f.Visible && f is TabBase)
					{
						// A refused save keeps a window open; the test is done with it.
						typeof(TabBase).GetField("TabBaseClosingCancel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, false);
						f.Close();
					}
				}
			}
		}

		private static void AnswerDialogs()
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (f.Modal && f != MainForm.Instance && !(f is TabBase) && f.Visible && f.DialogResult == DialogResult.None && !WhenShown.ContainsKey(f.GetType()) && !Acting.Contains(f.GetType()))
				{
					// ErrorForm's stack trace, Mono's message box's text
					FieldInfo stack = f.GetType().GetField("stackTrace", BindingFlags.Instance | BindingFlags.NonPublic) ?? f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					Dialogs.Add(Texts(f) + (stack == null ? string.Empty : " " + stack.GetValue(f)));
					f.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
				}
			}
		}

		private static string Texts(Control c)
		{
			string s = c.Text;
			foreach (Control child in c.Controls)
				s += " " + Texts(child);
			return s;
		}

		/// <summary>The last error the client logged (also those only logged, "suppressed").</summary>
		public static long LastError()
		{
			return Convert.ToInt64(Scalar("SELECT COALESCE(MAX(TRACELOG_ID), 0) FROM CLIENT_TRACELOG WHERE TRACE_TYPE <> 'I'"));
		}

		/// <summary>The errors the client logged after the given one.</summary>
		public static string[] ErrorsSince(long last)
		{
			return Rows("SELECT ERROR_MESSAGE FROM CLIENT_TRACELOG WHERE TRACE_TYPE <> 'I' AND TRACELOG_ID > :1", last).Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
		}

		/// <summary>Throws what a WhenShown action failed with.</summary>
		public static void Check()
		{
			if (Failures.Count > 0)
				throw new Exception("In a dialog: " + Failures[0], Failures[0]);
		}

		/// <summary>Lets the forms lay out and paint.</summary>
		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
				Application.DoEvents();
		}

		public static void CloseForms()
		{
			foreach (Form f in MainForm.Instance.MdiChildren)
			{
				if (f is TabBase)
					((TabBase)f).SaveOnClosing = false;
				f.Close();
				f.Dispose();
			}
		}

		public static object Scalar(string sql, params object[] values)
		{
			DataLayer.Instance.Command.CommandText = sql;
			DataLayer.Instance.Command.Parameters.Clear();
			for (int i = 0; i < values.Length; i++)
				DataLayer.Instance.Command.Parameters.Add(new Oracle.DataAccess.Client.OracleParameter((i + 1).ToString(), values[i]));
			try
			{
				return DataLayer.Instance.Command.ExecuteScalar();
			}
			finally
			{
				DataLayer.Instance.Command.Parameters.Clear();
			}
		}

		public static DataTable Rows(string sql, params object[] values)
		{
			DataTable t = new DataTable();
			DataLayer.Instance.DataAdapter.SelectCommand.CommandText = sql;
			DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Clear();
			for (int i = 0; i < values.Length; i++)
				DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Add(new Oracle.DataAccess.Client.OracleParameter((i + 1).ToString(), values[i]));
			try
			{
				DataLayer.Instance.DataAdapter.Fill(t);
			}
			finally
			{
				DataLayer.Instance.DataAdapter.SelectCommand.Parameters.Clear();
			}
			return t;
		}

		public static int Company
		{
			get { return Settings.Instance.CurrentCompanyId; }
		}

		/// <summary>A new folder of the type (for bills by default) under the company's root folder, or under parent.</summary>
		public static int NewFolder(string name, string type = "NORMAL", object parent = null)
		{
			object id, company;
			if (parent == null)
				parent = Scalar("SELECT PROJECT_ID FROM PROJECTS WHERE COMPANY_ID = :1 AND PARENT_LINK_PROJECT_ID IS NULL", Company);
			DataLayer.Instance.InsertProject(out id, parent, name, out company, type, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
			DataPool.Instance.RequeryProjects();
			return Convert.ToInt32(id);
		}

		public static int NewBankAccount(string name, string currency)
		{
			object id = DataLayer.Instance.InsertBankAccount(Company, name, currency, 0);
			DataPool.Instance.RequeryProjects();
			DataPool.Instance.RequeryBankAccounts();
			return Convert.ToInt32(id);
		}

		public static int NewItem(string name, decimal price, decimal taxPercent)
		{
			object id = DataLayer.Instance.InsertItem(Company, "MATERIAL", DBNull.Value, DBNull.Value, name, "pcs", price, taxPercent, DBNull.Value);
			DataPool.Instance.RequeryItems();
			return Convert.ToInt32(id);
		}

		public static string NewPartner(string name)
		{
			DataLayer.Instance.F_INSERT_PARTNER(Company, name, name + " Ltd.", DBNull.Value, "11111111-2-33", DBNull.Value, "Hungary",
				"Budapest", "Fo utca 1.", "1011", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
			DataPool.Instance.RequeryPartners();
			return name;
		}

		/// <summary>An invoice saved through DataLayer, as InvoiceIO saves it; returns its id.</summary>
		public static int NewInvoice(int folder, string direction, string partner, decimal net, decimal taxPercent)
		{
			object serial;
			decimal tax = Math.Round(net * taxPercent / 100, 2);
			return Convert.ToInt32(DataLayer.Instance.InsertBill(folder, direction, "OK", partner, "ORIG-" + Tag(), out serial, "Test " + partner,
				DateTime.Today, DateTime.Today, DateTime.Today.AddDays(15), DBNull.Value, DateTime.Today, net, net + tax, taxPercent, tax,
				DBNull.Value, "EUR", DBNull.Value));
		}

		/// <summary>An item line on an invoice, the sums recomputed as BillItemsIO commits them.</summary>
		public static int AddItem(int bill, int folder, string name, decimal units, decimal price, decimal taxPercent)
		{
			object id = DBNull.Value;
			DataLayer.Instance.InsertBillItem(ref id, bill, folder, NewItem(name, price, taxPercent), name, units, price, taxPercent);
			DataLayer.Instance.CommitBillItemChanges(bill);
			return Convert.ToInt32(id);
		}

		/// <summary>Opens the invoice in the invoice manager's view, as a double click in its list does.</summary>
		public static BillManager OpenInManager(int bill, string title)
		{
			TitleFilter(title);
			BillManager form = (BillManager)MainForm.Instance.StartBillManager();
			ShowList(form);
			DataRow row = form.io.dataset.Tables["invoices"].Rows.Cast<DataRow>().First(r => Convert.ToInt32(r["BILL_ID"]) == bill);
			Call(form, "financialList_RowSelector_DoubleClick", form, new RowSelector_DoubleClickEventArgs(row, null));
			Pump();
			return form;
		}

		/// <summary>A temporary favourite filter of the invoices titled so, made current as the dashboard's drill-down does.</summary>
		public static FinancialFilter TitleFilter(string title)
		{
			return (FinancialFilter)TitleFilter("FINANCIAL_BILL_FILTER", title);
		}

		/// <summary>A temporary favourite filter of the given type on BILL_TITLE, made current.</summary>
		public static Filter TitleFilter(string filterType, string title)
		{
			Filter f = Filter.New(filterType, true);
			f.FilterName = title;
			f.SetListCondition("BILL_TITLE", new ArrayList(new object[] { title }), new ArrayList(new object[] { title }), "N");
			f.IsFavorite = true;
			f.Temporary = true;
			f.MatchLabels();
			Settings.Instance.SetCurrentFilterID(f.FilterType, f.FilterId);
			return f;
		}

		/// <summary>A saved (not temporary) filter of the invoices titled so, as the filter tab's Save makes it.</summary>
		public static FinancialFilter SavedFilter(string name, string title)
		{
			FinancialFilter f = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
			f.FilterName = name;
			f.SetListCondition("BILL_TITLE", new ArrayList(new object[] { title }), new ArrayList(new object[] { title }), "N");
			f.MatchLabels();
			f.FilterId = Convert.ToInt32(DataLayer.Instance.SaveFilter(f.FilterType, f.ToString(), f.IsFavorite, f.IsOnDashboard));
			f.Modified = false;
			return f;
		}

		/// <summary>A transaction between a folder and a bank account (or folder), as JournalIO saves it.</summary>
		public static int NewTransaction(int folder, int counter, string direction, string title, decimal amount, DateTime date)
		{
			object transaction, serial;
			return Convert.ToInt32(DataLayer.Instance.InsertTransaction(out transaction, folder, counter, direction, "OK", DBNull.Value, DBNull.Value,
				out serial, title, date, "EUR", "EUR", amount, amount, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value,
				DBNull.Value, DBNull.Value));
		}

		/// <summary>Shows the list of a filter window for the current filter, as the dashboard's drill-down does.</summary>
		public static void ShowList(TabBase form)
		{
			form.RefreshFilters();
			form.SelectTab("list");
			form.DataSet_LastRequeried = new DateTime(2000, 1, 1);
			form.RequeryEvent(form, EventArgs.Empty);
			Pump();
		}

		/// <summary>The list's controls are on screen: each visible, with a size inside the tab (or window), and seen in its middle.</summary>
		public static void OnScreen(Control tab, Control list, params string[] names)
		{
			foreach (string name in names)
			{
				Control grid = Field<Control>(list, name), seen = tab;
				System.Drawing.Rectangle r = tab.RectangleToClient(grid.RectangleToScreen(grid.ClientRectangle));
				System.Drawing.Point middle = grid.PointToScreen(new System.Drawing.Point(grid.Width / 2, grid.Height / 2));
				for (Control c = tab; c != null; c = c.GetChildAtPoint(c.PointToClient(middle), GetChildAtPointSkip.Invisible))
					seen = c;
				Assert.True(grid.Visible && !r.IsEmpty && tab.ClientRectangle.Contains(r) && (seen == grid || grid.Contains(seen)), name + " " + r + " " + seen.Name);
			}
		}

		/// <summary>The dark (text, as dark as pure blue or darker) pixels seen on the screen in the left half of the control, inside its border.</summary>
		public static int Ink(Control c)
		{
			System.Drawing.Rectangle r = c.RectangleToScreen(c.ClientRectangle);
			int ink = 0;
			using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(r.Width, r.Height))
			{
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(shot))
					g.CopyFromScreen(r.Location, System.Drawing.Point.Empty, r.Size);
				for (int x = 4; x < r.Width / 2; x++)
					for (int y = 4; y < r.Height - 4; y++)
						if (shot.GetPixel(x, y).GetBrightness() <= 0.5)
							ink++;
			}
			return ink;
		}

		public static T Mdi<T>() where T : Form
		{
			return MainForm.Instance.MdiChildren.OfType<T>().Last();
		}

		public static string Tag()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>A private field of a form or control (the designer's controls).</summary>
		public static T Field<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		/// <summary>Sets a property of a control and writes it to its data bindings, as leaving the control does.</summary>
		public static void Set(Control c, string property, object value)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null)
				{
					p.SetValue(c, value, null);
					break;
				}
			}
			foreach (Binding b in c.DataBindings)
				b.WriteValue();
		}

		public static object Call(object o, string method, params object[] args)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (m != null)
					return m.Invoke(o, args);
			}
			throw new MissingMethodException(o.GetType().Name, method);
		}
	}

	[Collection("Calmelix program")]
	public class BillTests : IDisposable
	{
		public BillTests(CalmelixProgram program)
		{
			BillSession.Start(program);
		}

		public void Dispose()
		{
			BillSession.Stop();
		}

		// Job 17: Számla Bevitel / "New Invoice" -> MainForm.StartBillInsert -> BillInsert2 with an empty
		// bill; the user fills it in and saves it.
		[Fact]
		public void NewInvoiceIsSavedWithGeneratedSerialNumber()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int folder = BillSession.NewFolder("Invoices " + tag);
				string partner = BillSession.NewPartner("Customer " + tag);
				BillInsert2 form = (BillInsert2)MainForm.Instance.StartBillInsert(new object[] { "OUTGOING" });
				BillSession.Pump();
				CSFinancialView view = BillSession.Field<CSFinancialView>(form, "financialView");
				DataRow row = view.CurrentRow;
				Assert.True(row != null, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal("OUTGOING", row["BILL_DIRECTION"]);

				row["PROJECT_ID"] = folder;
				row["COMPANY_ID"] = BillSession.Company;
				row["CUSTOMER_PARTNER_NAME"] = partner;
				row["BILL_TITLE"] = "Consulting " + tag;
				row["BILL_STATUS"] = "OK";
				row["ISSUE_DATE"] = DateTime.Today;
				row["FULFILLMENT_DATE"] = DateTime.Today;
				row["ORIGINAL_PAY_DEADLINE_DATE"] = DateTime.Today.AddDays(8);
				row["NET_SUM"] = 1000m;
				row["TAX_PERCENT"] = 27m;
				row["TAX_SUM"] = 0m;
				row["GROSS_SUM"] = 0m;
				// A catalogue item chosen in the item list's new row brings its name, price and tax.
				Xceed.Grid.InsertionRow newItem = BillSession.Field<CSDataGrid>(BillSession.Field<CSBillItemList>(view, "itemList"), "gridControlItems").InsertionRow;
				newItem.Cells["ITEM_ID"].Value = BillSession.NewItem("Hours " + tag, 1000m, 27m);
				newItem.EndEdit();
				form.SaveEvent(form, EventArgs.Empty);

				Assert.Empty(BillSession.Dialogs.Where(d => d.Contains("cannot")));
				DataRow saved = BillSession.Rows("SELECT * FROM V_SEC_BILLS WHERE BILL_TITLE = :1", "Consulting " + tag).Rows[0];
				Assert.Equal(1270m, saved["GROSS_SUM"]);
				Assert.Equal(270m, saved["TAX_SUM"]);
				Assert.StartsWith("OUT/", saved["BILL_GENERATED_SERIAL_NUMBER"].ToString());
				Assert.Equal(1270m, saved["UNPAID_GROSS_SUM"]);
				Assert.Equal(new object[] { "Hours " + tag, 1000m, 27m }, BillSession.Rows("SELECT ITEM_RENAME, NET_UNIT_PRICE, TAX_PERCENT FROM BILL_ITEMS WHERE BILL_ID = :1", saved["BILL_ID"]).Rows[0].ItemArray);
			});
		}
	
		// Job 18: Számla Bevitel Varázslóval -> MainForm.StartBillNewWizard (modal BillWizard): step by step
		// direction, partner, title, currency, amounts (calculator), status, dates, folder, serial number,
		// remark; the last step saves the invoice.
		[Fact]
		public void NewInvoiceWizardSavesTheInvoiceAtTheLastStep()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				string partner = BillSession.NewPartner("Wizard " + tag);
				int folder = BillSession.NewFolder(partner);
				var steps = new List<int>();
				BillSession.WhenShown[typeof(BillWizard)] = f =>
				{
					CSFinancialWizardView v = BillSession.Field<CSFinancialWizardView>(f, "financialView");
					Action next = () =>
					{
						BillSession.Call(v, "buttonNext_Click", v, EventArgs.Empty);
						BillSession.Pump();
						steps.Add(BillSession.Field<int>(v, "wizardStep"));
					};
					next();
					Assert.NotNull(v.CurrentRow);
					// Cancel answered No keeps the wizard and its new invoice: nothing more is asked (closing would ask to save it).
					int asked = BillSession.Dialogs.Count;
					BillSession.Answers.Enqueue(DialogResult.Abort);
					BillSession.Call(v, "buttonCancel_Click", v, EventArgs.Empty);
					Assert.Equal(asked + 1, BillSession.Dialogs.Count);
					BillSession.Set(BillSession.Field<RadioButton>(v, "radioButtonOutgoing"), "Checked", true);
					next();
					BillSession.Set(BillSession.Field<CSComboBox>(v, "comboBoxPartner"), "SelectedValue", partner);
					next();
					BillSession.Set(BillSession.Field<CSComboBox>(v, "comboBoxTitle"), "Text", "Wizard " + tag);
					next();
					BillSession.Set(BillSession.Field<CSComboBox>(v, "comboBoxCurrency"), "SelectedValue", "EUR");
					next();
					// An emptied net is refused: the wizard stays at the amounts; so is a net of 0.
					CSTextBox net = BillSession.Field<CSTextBox>(v, "textBoxNetSum");
					net.Focus();
					net.Text = "";
					BillSession.Field<Button>(v, "buttonNext").Focus();
					next();
					Assert.Equal(5, steps.Last());
					BillSession.Set(BillSession.Field<CSTextBox>(v, "textBoxNetSum"), "Text", "0");
					next();
					Assert.Equal(5, steps.Last());
					// A gross of 100 at 27 % gives a net with decimals (78.74...).
					BillSession.Set(BillSession.Field<CSTextBox>(v, "textBoxTaxPercent"), "Text", "27");
					BillSession.Set(BillSession.Field<CSTextBox>(v, "textBoxTaxSum"), "Text", "0");
					BillSession.Set(BillSession.Field<CSTextBox>(v, "textBoxGrossSum"), "Text", "100");
					BillSession.Call(v, "buttonCalculate_Click", v, EventArgs.Empty);
					next();
					// The user picks the first status (Draft) with the Down key: nothing lies over the combo (grey hint,
					// label, payments button), so the status picked is seen.
					CSComboBox status = BillSession.Field<CSComboBox>(v, "comboBoxStatus");
					status.Focus();
					BillSession.Call(status, "OnKeyDown", new KeyEventArgs(Keys.Down));
					Assert.Equal("Draft", status.Text);
					Assert.DoesNotContain(status.Parent.Controls.Cast<Control>().TakeWhile(c => c != status), c => c.Visible && c.Bounds.IntersectsWith(status.Bounds));
					BillSession.Set(status, "SelectedValue", "OK");
					BillSession.OnScreen(f, v, "labelStatus", "comboBoxStatus");
					next();
					BillSession.Set(BillSession.Field<CSDateTimePicker>(v, "dateTimePickerIssue"), "Value", DateTime.Today);
					BillSession.Set(BillSession.Field<CSDateTimePicker>(v, "dateTimePickerFulfillment"), "Value", DateTime.Today);
					BillSession.Set(BillSession.Field<CSDateTimePicker>(v, "dateTimePickerPayDeadline"), "Value", DateTime.Today.AddDays(8));
					BillSession.Set(BillSession.Field<CSDateTimePicker>(v, "dateTimePickerActualPayDeadline"), "Value", DateTime.Today.AddDays(5));
					next();
					if (BillSession.Field<int>(v, "wizardStep") == 8)
						next();
					v.projectSelector.SelectedProjectId = folder;
					next();
					BillSession.Set(BillSession.Field<CSTextBox>(v, "textBoxSerialNumber"), "Text", "W-" + tag);
					next();
					BillSession.Set(BillSession.Field<CSTextBox>(v, "textBoxRemark"), "Text", "made by the wizard");
					next();
				};
				MainForm.Instance.StartBillNewWizard();
				BillSession.Check();

				Assert.True(steps.Last() == 12, string.Join(",", steps) + " " + string.Join(" | ", BillSession.Dialogs));
				DataTable saved = BillSession.Rows("SELECT * FROM V_SEC_BILLS WHERE BILL_TITLE = :1", "Wizard " + tag);
				Assert.True(saved.Rows.Count == 1, string.Join(",", steps) + " " + string.Join(" | ", BillSession.Dialogs));
				DataRow r = saved.Rows[0];
				Assert.Equal("OUTGOING", r["BILL_DIRECTION"]);
				Assert.Equal(partner, r["CUSTOMER_PARTNER_NAME"]);
				Assert.Equal(folder, Convert.ToInt32(r["PROJECT_ID"]));
				Assert.Equal(78.74m, Math.Round((decimal)r["NET_SUM"], 2));
				Assert.Equal(100m, r["GROSS_SUM"]);
				Assert.Equal("W-" + tag, r["BILL_ORIGINAL_SERIAL_NUMBER"]);
				Assert.True("made by the wizard" == r["REMARK"].ToString(), string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(DateTime.Today.AddDays(5), r["ACTUAL_PAY_DEADLINE_DATE"]);
			});
		}

		// Job 22: Új pénzügyi szűrő varázsló -> MainForm.StartBillFilterWizard (modal BillFilterWizard): type
		// (company), the company, direction, further conditions, name; Finish saves the filter and opens the
		// invoice list on it.
		[Fact]
		public void InvoiceFilterWizardSavesTheFilterAndOpensTheListOnIt()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				string partner = BillSession.NewPartner("FilterWizard " + tag);
				int folder = BillSession.NewFolder(partner);
				int outgoing = BillSession.NewInvoice(folder, "OUTGOING", partner, 40m, 0m);
				BillSession.NewInvoice(folder, "INCOMING", partner, 50m, 0m);
				var steps = new List<string>();
				BillSession.WhenShown[typeof(BillFilterWizard)] = f =>
				{
					CSFinancialFilter2 ff = BillSession.Field<CSFinancialFilter2>(f, "financialFilter");
					Action next = () =>
					{
						BillSession.Call(f, "buttonNext_Click", f, EventArgs.Empty);
						BillSession.Pump();
						steps.Add(BillSession.Field<int>(f, "wizardStep") + ":" + BillSession.Field<TabPage>(f, "filter").Text);
					};
					next();
					ff.radioButtonCompany.Checked = true;
					BillSession.Call(f, "radioButtonTypeWizard_Click", ff.radioButtonCompany, EventArgs.Empty);
					next();
					TreeView companies = BillSession.Field<TreeView>(BillSession.Field<CSCompanySelector>(ff, "companySelector"), "treeView");
					foreach (TreeNode node in companies.Nodes)
						node.Checked = Convert.ToInt32(((DataRow)node.Tag)["COMPANY_ID"]) == BillSession.Company;
					next();
					RadioButton outgoingOnly = BillSession.Field<RadioButton>(ff, "radioButtonOutgoing");
					outgoingOnly.Checked = true;
					BillSession.Call(ff, "radioButtonDirection_Click", outgoingOnly, EventArgs.Empty);
					next();
					ff.Filter.SetListCondition("BILL_TITLE", new ArrayList(new object[] { "Test " + partner }), new ArrayList(new object[] { "Test " + partner }), "N");
					next();
					BillSession.Set(BillSession.Field<TextBox>(ff, "textBoxName"), "Text", "Outgoing of " + tag);
					next();
					BillSession.Field<RadioButton>(f, "radioButtonSave").Checked = true;
					BillSession.Field<CheckBox>(f, "checkBoxOpenList").Checked = true;
					next();
				};
				MainForm.Instance.StartBillFilterWizard();
				BillSession.Check();

				Assert.True(steps.Count == 7 && steps[6].StartsWith("7"), string.Join(" / ", steps) + " " + string.Join(" | ", BillSession.Dialogs));
				DataTable saved = BillSession.Rows("SELECT * FROM FILTERS WHERE FILTER_NAME = :1", "Outgoing of " + tag);
				Assert.Equal(1, saved.Rows.Count);
				Assert.Equal("FINANCIAL_BILL_FILTER", saved.Rows[0]["FILTER_TYPE"]);
				Assert.Equal("N", saved.Rows[0]["IS_TEMPORARY"]);

				BillList2 list = BillSession.Mdi<BillList2>();
				BillSession.ShowList(list);
				Assert.Equal(Convert.ToInt64(saved.Rows[0]["FILTER_ID"]), Convert.ToInt64(list.GetCurrentFilter().FilterId));
				Assert.Equal(new[] { "BILL_DIRECTION", "BILL_TITLE", "COMPANY_ID" }, list.GetCurrentFilter().GetConditions().Keys.Cast<string>().OrderBy(k => k));
				Assert.Equal(new[] { outgoing }, list.io.dataset.Tables["invoices"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
			});
		}

		// Job 23: invoice view "Print Invoice" -> CSFinancialView.PrintView: the invoice's HTML page is written to
		// the documents folder and opened (PDF when the converter is there), the print is recorded.
		[Fact]
		public void PrintingAnInvoiceWritesItsPageAndRecordsThePrint()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Print " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int bill = BillSession.NewInvoice(folder, "OUTGOING", partner, 0m, 27m);
				BillSession.AddItem(bill, folder, "Chair " + partner, 2m, 50m, 27m);
				BillManager form = BillSession.OpenInManager(bill, "Test " + partner);

				form.financialView.PrintView(form, EventArgs.Empty);

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { "PRINT_START", "PRINT_FINISHED" }, BillSession.Rows("SELECT EVENT_NAME FROM BILL_PRINT_EVENTS WHERE BILL_ID = :1 ORDER BY 1 DESC", bill).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
				string page = BillSession.Opened().Last();
				Assert.StartsWith(BillSession.DocFolder + "Invoice_", page);
				string html = System.IO.File.ReadAllText(page);
				string serial = BillSession.Scalar("SELECT BILL_GENERATED_SERIAL_NUMBER FROM BILLS WHERE BILL_ID = :1", bill).ToString();
				Assert.Contains("Invoice " + serial, html);
				Assert.Contains("Chair " + partner, html);
				Assert.Contains("Gross: 127", html);
			});
		}

		// Job 23, refused: an invoice without items is not printed (BILL-076) and its item list is marked.
		[Fact]
		public void AnInvoiceWithoutItemsIsNotPrinted()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("NoPrint " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int bill = BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 27m);
				BillManager form = BillSession.OpenInManager(bill, "Test " + partner);

				form.financialView.PrintView(form, EventArgs.Empty);

				Assert.Contains(BillSession.Dialogs, d => d.Contains("BILL-076"));
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM BILL_PRINT_EVENTS WHERE BILL_ID = :1 AND EVENT_NAME = 'PRINT_FINISHED'", bill)));
				Assert.Equal("groupBoxItemList", form.financialView.CurrentRow.RowError);
			});
		}

		/// <summary>
		/// Splits an invoice through its view's "Split Invoice" button: the split window's lines are
		/// replaced by the given folder/net pairs and saved.
		/// </summary>
		private static List<string> Split(int bill, string title, params object[] folderNetPairs)
		{
			var seen = new List<string>();
			BillSession.WhenShown[typeof(BillSplit)] = f =>
			{
				BillSplit split = (BillSplit)f;
				DataTable lines = split.io.dataset.Tables[0];
				seen.AddRange(lines.Rows.Cast<DataRow>().Select(r => r["PROJECT_ID"] + "=" + Convert.ToDecimal(r["NET_SUM"]).ToString("0.##")));
				foreach (DataRow r in lines.Rows.Cast<DataRow>().ToArray())
					r.Delete();
				for (int i = 0; i < folderNetPairs.Length; i += 2)
					lines.Rows.Add(new object[] { bill, folderNetPairs[i], folderNetPairs[i + 1], DBNull.Value });
				BillSession.Call(split, "Save", split, EventArgs.Empty);
				seen.Add("saved=" + split.HasBeenSaved);
			};
			BillManager form = BillSession.OpenInManager(bill, title);
			BillSession.Call(form.financialView, "buttonSplit_Click", form, EventArgs.Empty);
			BillSession.Check();
			return seen;
		}

		// Job 24: invoice view "Split Invoice into Multiple Parts..." -> BillSplit: several lines make the
		// invoice a MAIN invoice with a SPLIT part per folder; the parts' net sums add up to the invoice's.
		[Fact]
		public void SplittingAnInvoiceOverFoldersMakesAPartPerFolder()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Split " + BillSession.Tag());
				int a = BillSession.NewFolder(partner + " A"), b = BillSession.NewFolder(partner + " B");
				int bill = BillSession.NewInvoice(a, "OUTGOING", partner, 100m, 27m);

				List<string> seen = Split(bill, "Test " + partner, a, 60m, b, 40m);

				Assert.Equal(new[] { a + "=100", "saved=True" }, seen);
				Assert.Equal("MAIN", BillSession.Scalar("SELECT SPLIT_FLAG FROM BILLS WHERE BILL_ID = :1", bill));
				DataTable parts = BillSession.Rows("SELECT PROJECT_ID, NET_SUM, TAX_SUM, GROSS_SUM FROM BILLS WHERE MAIN_BILL_ID = :1 AND SPLIT_FLAG = 'SPLIT' ORDER BY NET_SUM DESC", bill);
				Assert.Equal(new[] { a, b }, parts.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["PROJECT_ID"])));
				Assert.Equal(new[] { 76.2m, 50.8m }, parts.Rows.Cast<DataRow>().Select(r => (decimal)r["GROSS_SUM"]));
				// The split window shows the parts the next time.
				Assert.Equal(new[] { a + "=60", b + "=40", "saved=False" }, Split(bill, "Test " + partner).Take(2).Concat(new[] { "saved=False" }));
			});
		}

		// Job 24, one line: the invoice moves to that folder whole (its parts join again).
		[Fact]
		public void SplittingAnInvoiceIntoOneLineMovesIt()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Split1 " + BillSession.Tag());
				int a = BillSession.NewFolder(partner + " A"), b = BillSession.NewFolder(partner + " B");
				int bill = BillSession.NewInvoice(a, "INCOMING", partner, 80m, 0m);
				Split(bill, "Test " + partner, a, 50m, b, 30m);

				Split(bill, "Test " + partner, b, 80m);

				Assert.Equal("SINGLE", BillSession.Scalar("SELECT SPLIT_FLAG FROM BILLS WHERE BILL_ID = :1", bill));
				Assert.Equal(b, Convert.ToInt32(BillSession.Scalar("SELECT PROJECT_ID FROM BILLS WHERE BILL_ID = :1", bill)));
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM BILLS WHERE MAIN_BILL_ID = :1 AND SPLIT_FLAG = 'SPLIT'", bill)));
			});
		}

		// Job 24, no line: after the user confirms, the invoice is deleted.
		[Fact]
		public void SplittingAnInvoiceIntoNoLinesDeletesItAfterConfirmation()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Split0 " + BillSession.Tag());
				int a = BillSession.NewFolder(partner);
				int bill = BillSession.NewInvoice(a, "OUTGOING", partner, 10m, 0m);

				Split(bill, "Test " + partner);

				// Two questions: "No rows are left, so the invoice will be deleted. Continue?" and whether to reload.
				Assert.Equal(2, BillSession.Dialogs.Count);
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM BILLS WHERE BILL_ID = :1", bill)));
			});
		}

		// Job 24, refused: parts that don't add up to the net sum are not saved (BILL-028).
		[Fact]
		public void PartsThatDoNotAddUpToTheNetSumAreRefused()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("SplitX " + BillSession.Tag());
				int a = BillSession.NewFolder(partner + " A"), b = BillSession.NewFolder(partner + " B");
				int bill = BillSession.NewInvoice(a, "OUTGOING", partner, 100m, 27m);

				List<string> seen = Split(bill, "Test " + partner, a, 60m, b, 30m);

				Assert.Equal("saved=False", seen.Last());
				Assert.Contains(BillSession.Dialogs, d => d.Contains("BILL-028") && d.Contains("90"));
				Assert.Equal("SINGLE", BillSession.Scalar("SELECT SPLIT_FLAG FROM BILLS WHERE BILL_ID = :1", bill));
			});
		}

		/// <summary>
		/// Pays an invoice through its view's "Payment" button: the payments window gets a line per
		/// (bank account, amount) pair, dated today, and is saved.
		/// </summary>
		private static List<string> Pay(int bill, string title, params object[] accountAmountPairs)
		{
			var seen = new List<string>();
			BillSession.WhenShown[typeof(BillPayment)] = f =>
			{
				BillPayment payment = (BillPayment)f;
				DataTable lines = payment.io.dataset.Tables["invoice payments"];
				seen.AddRange(lines.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["INVCURR_GROSS_SUM"]).ToString("0.##")));
				for (int i = 0; i < accountAmountPairs.Length; i += 2)
				{
					DataRow line = lines.NewRow();
					line["BANK_ACCOUNT_ID"] = accountAmountPairs[i];
					line["PAY_DATE"] = DateTime.Today;
					line["INVCURR_GROSS_SUM"] = accountAmountPairs[i + 1];
					line["PAYMENT_CURRENCY"] = "EUR";
					line["GROSS_SUM"] = accountAmountPairs[i + 1];
					lines.Rows.Add(line);
				}
				payment.SaveDataSet(payment, EventArgs.Empty);
				seen.Add("saved=" + payment.HasBeenSaved);
			};
			BillManager form = BillSession.OpenInManager(bill, title);
			BillSession.Call(form.financialView, "buttonPayments_Click", form, EventArgs.Empty);
			BillSession.Check();
			return seen;
		}

		// Job 25: invoice view "Payment" -> BillPayment: the payments lower the invoice's unpaid amount and
		// are booked on the bank account.
		[Fact]
		public void PaymentsLowerTheUnpaidAmountAndAreBookedOnTheBankAccount()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Pay " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int account = BillSession.NewBankAccount("Bank " + partner, "EUR");
				int bill = BillSession.NewInvoice(folder, "OUTGOING", partner, 1000m, 27m);

				Assert.Equal(new[] { "saved=True" }, Pay(bill, "Test " + partner, account, 400m));
				Assert.Equal(870m, BillSession.Scalar("SELECT UNPAID_GROSS_SUM FROM V_SEC_BILLS WHERE BILL_ID = :1", bill));

				Assert.Equal(new[] { "400", "saved=True" }, Pay(bill, "Test " + partner, account, 870m));
				Assert.Equal(0m, BillSession.Scalar("SELECT UNPAID_GROSS_SUM FROM V_SEC_BILLS WHERE BILL_ID = :1", bill));
				Assert.Equal(2m, BillSession.Scalar("SELECT PAYMENT_PARTS FROM V_SEC_BILLS WHERE BILL_ID = :1", bill));
				Assert.Equal(1270m, BillSession.Scalar("SELECT COMPUTED_INCOMINGS FROM V_SEC_BANK_ACCOUNTS WHERE BANK_ACCOUNT_ID = :1", account));
				Assert.StartsWith("PAY/", BillSession.Scalar("SELECT MIN(BILL_GENERATED_SERIAL_NUMBER) FROM BILLS WHERE MAIN_BILL_ID = :1 AND BILL_KIND = 'PAYMENT'", bill).ToString());
			});
		}

		// Job 25, refused: a payment without a bank account, or from an account in another currency, is not saved.
		[Fact]
		public void APaymentWithoutBankAccountOrInAnotherCurrencyIsRefused()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("PayX " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int huf = BillSession.NewBankAccount("HUF " + partner, "HUF");
				int bill = BillSession.NewInvoice(folder, "INCOMING", partner, 100m, 0m);

				Assert.Equal(new[] { "saved=False" }, Pay(bill, "Test " + partner, DBNull.Value, 50m));
				Assert.Contains(BillSession.Dialogs, d => d.Contains("BILL-077"));
				BillSession.Dialogs.Clear();
				Assert.Equal(new[] { "saved=False" }, Pay(bill, "Test " + partner, huf, 50m));
				Assert.Contains(BillSession.Dialogs, d => d.Contains("other currency"));
				Assert.Equal(100m, BillSession.Scalar("SELECT UNPAID_GROSS_SUM FROM V_SEC_BILLS WHERE BILL_ID = :1", bill));
			});
		}

		// Job 26: invoice view "Attached Documents" -> the Document module's DocumentList, modal, on a
		// temporary filter of the invoice's documents, new documents attached to the invoice.
		[Fact]
		public void AttachedDocumentsShowsTheInvoicesDocuments()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Docs " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int bill = BillSession.NewInvoice(folder, "INCOMING", partner, 10m, 0m);
				object attached = DataLayer.Instance.InsertDocument("contract.txt", "txt", DBNull.Value, "1.0.0.0", 1, DBNull.Value, System.Text.Encoding.UTF8.GetBytes("contract"),
					bill, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
				object other = DataLayer.Instance.InsertDocument("other.txt", "txt", DBNull.Value, "1.0.0.0", 1, DBNull.Value, System.Text.Encoding.UTF8.GetBytes("other"),
					DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
				var seen = new List<string>();
				BillSession.WhenShown[typeof(Calmelix.Modules.Document.DocumentList)] = f =>
				{
					var list = (Calmelix.Modules.Document.DocumentList)f;
					seen.Add("bill=" + list.AttachedBILL["BILL_ID"]);
					seen.Add("filter=" + string.Join(",", list.GetCurrentFilter().GetListCondition("BILL_ID").Cast<object>()));
					DataTable documents = list.io.dataset.Tables["documents"];
					seen.Add("attached=" + documents.Select("DOCUMENT_ID = " + attached).Length);
					seen.Add("other=" + documents.Select("DOCUMENT_ID = " + other).Length);
				};
				BillManager form = BillSession.OpenInManager(bill, "Test " + partner);
				BillSession.Call(form.financialView, "buttonAttachedDocuments_Click", form, EventArgs.Empty);
				BillSession.Check();

				Assert.Equal(new[] { "bill=" + bill, "filter=" + bill, "attached=1", "other=0" }, seen);
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		/// <summary>Selects the rows of the given bills in an invoice list's issued and received grids.</summary>
		private static void SelectBills(CSBillsList list, params int[] bills)
		{
			foreach (string name in new[] { "gridControlIncoming", "gridControlOutgoing" })
			{
				CSDataGrid grid = BillSession.Field<CSDataGrid>(list, name);
				foreach (Xceed.Grid.DataRow r in grid.DataRows)
					if (bills.Contains(Convert.ToInt32(r.Cells["BILL_ID"].Value)))
						grid.SelectedRows.Add(r);
			}
		}

		// Job 27: Számla Áthelyezés -> MainForm.StartBillMove (BillMove): the invoices selected in the list
		// (issued and received) move into the folder chosen in the tree.
		[Fact]
		public void MovingInvoicesPutsTheSelectedOnesIntoTheChosenFolder()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Move " + BillSession.Tag());
				int a = BillSession.NewFolder(partner + " A"), b = BillSession.NewFolder(partner + " B");
				int issued = BillSession.NewInvoice(a, "OUTGOING", partner, 10m, 0m);
				int received = BillSession.NewInvoice(a, "INCOMING", partner, 20m, 0m);
				int staying = BillSession.NewInvoice(a, "OUTGOING", partner, 30m, 0m);
				BillSession.TitleFilter("Test " + partner);

				MainForm.Instance.StartBillMove();
				BillMove form = BillSession.Mdi<BillMove>();
				BillSession.ShowList(form);
				CSBillsList list = BillSession.Field<CSBillsList>(form, "financialList");
				Assert.Equal(3, form.io.dataset.Tables[0].Rows.Count);
				BillSession.OnScreen(form, list, "gridControlIncoming", "gridControlOutgoing", "panelControls");

				// Nothing chosen yet: the user is told to choose a folder.
				SelectBills(list, issued, received);
				BillSession.Call(form, "financialList_MoveBills", list, EventArgs.Empty);
				Assert.Equal(a, Convert.ToInt32(BillSession.Scalar("SELECT PROJECT_ID FROM BILLS WHERE BILL_ID = :1", issued)));

				BillSession.Field<CSProjectSelector>(form, "projectSelector").SelectedProjectId = b;
				SelectBills(list, issued, received);
				BillSession.Call(form, "financialList_MoveBills", list, EventArgs.Empty);

				Assert.Equal(2, BillSession.Dialogs.Count);
				Assert.Equal(new[] { b, b, a }, new[] { issued, received, staying }.Select(id => Convert.ToInt32(BillSession.Scalar("SELECT PROJECT_ID FROM BILLS WHERE BILL_ID = :1", id))));
			});
		}

		/// <summary>
		/// Runs the periodical invoices wizard (MainForm.StartPeriodicalBills) to create a series in the
		/// folder: direction, status, amount and tax, payment term, folder, period and amount logic, dates.
		/// Returns the steps it went through; with view the wizard ends on "View" (the series' invoice list).
		/// </summary>
		private static List<int> CreatePeriodicalInvoices(string name, int folder, string period, string logic, decimal amount, DateTime start, DateTime end, bool view = false)
		{
			var steps = new List<int>();
			BillSession.WhenShown[typeof(BillPeriodical)] = f =>
			{
				Action next = () =>
				{
					BillSession.Call(f, "buttonNext_Click", f, EventArgs.Empty);
					steps.Add(BillSession.Field<int>(f, "wizardStep"));
				};
				next();
				Assert.True(BillSession.Field<RadioButton>(f, "radioButtonCreate").Checked);
				next();
				BillSession.Field<CSComboBox>(f, "comboBoxUserVariableName").Text = name;
				BillSession.Field<RadioButton>(f, "radioButtonOutgoing").Checked = true;
				next();
				Assert.Equal("TERV", BillSession.Field<CSComboBox>(f, "comboBoxStatus").SelectedValue);
				next();
				BillSession.Field<CSComboBox>(f, "comboBoxCurrency").SelectedValue = "EUR";
				BillSession.Field<TextBox>(f, "textBoxCalcFix").Text = amount.ToString();
				BillSession.Field<TextBox>(f, "textBoxTaxPercent").Text = "27";
				next();
				Assert.Equal("YYYY:MM:DD+15", BillSession.Field<CSComboBox>(f, "comboBoxDueDateExpression").SelectedValue);
				next();
				// No folder yet: the wizard stays at the folder page.
				next();
				BillSession.Field<CSProjectSelector>(f, "projectSelectorNew").SelectedProjectId = folder;
				next();
				BillSession.Field<CSComboBox>(f, "comboBoxPeriod").SelectedValue = period;
				BillSession.Field<CSComboBox>(f, "comboBoxCalcLogic").SelectedValue = logic;
				next();
				BillSession.Field<CSDateTimePicker>(f, "dateTimePickerStart").Value = start;
				BillSession.Field<CSDateTimePicker>(f, "dateTimePickerEnd").Value = end;
				next();
				BillSession.Field<RadioButton>(f, view ? "radioButtonViewList" : "radioButtonExit").Checked = true;
				next();
			};
			MainForm.Instance.StartPeriodicalBills();
			BillSession.Check();
			return steps;
		}

		// Job 28: Számla -> Ismétlődő Számlák -> MainForm.StartPeriodicalBills (BillPeriodical): an invoice per
		// period starting in the interval, titled by the period, net from the fixed amount, due 15 days later;
		// "View" lists them.
		[Fact]
		public void PeriodicalInvoicesAreMadeOnePerPeriod()
		{
			BillSession.Run(() =>
			{
				string name = "Rent " + BillSession.Tag();
				int folder = BillSession.NewFolder(name);

				List<int> steps = CreatePeriodicalInvoices(name, folder, "MONTH", "FIX", 100m, new DateTime(2026, 1, 1), new DateTime(2026, 3, 15), true);

				Assert.True(steps.SequenceEqual(new[] { 1, 2, 3, 4, 5, 6, 6, 7, 8, 9, 9 }), string.Join(",", steps) + " " + string.Join(" | ", BillSession.Dialogs));
				DataTable bills = BillSession.Rows("SELECT BILL_TITLE, ISSUE_DATE, ORIGINAL_PAY_DEADLINE_DATE, NET_SUM, GROSS_SUM, BILL_STATUS, BILL_DIRECTION FROM V_SEC_BILLS WHERE PROJECT_ID = :1 ORDER BY ISSUE_DATE", folder);
				Assert.Equal(new[] { name + " 2026.01", name + " 2026.02", name + " 2026.03" }, bills.Rows.Cast<DataRow>().Select(r => r["BILL_TITLE"].ToString()));
				Assert.Equal(new DateTime(2026, 2, 1), bills.Rows[1]["ISSUE_DATE"]);
				Assert.Equal(new DateTime(2026, 2, 16), bills.Rows[1]["ORIGINAL_PAY_DEADLINE_DATE"]);
				Assert.All(bills.Rows.Cast<DataRow>(), r => Assert.Equal(127m, r["GROSS_SUM"]));
				Assert.All(bills.Rows.Cast<DataRow>(), r => Assert.Equal("TERV", r["BILL_STATUS"]));
				// "View" lists the series' invoices ("name%" of the folder).
				BillList2 list = BillSession.Mdi<BillList2>();
				BillSession.ShowList(list);
				Assert.Equal(bills.Rows.Cast<DataRow>().Select(r => r["BILL_TITLE"].ToString()), list.io.dataset.Tables["invoices"].Rows.Cast<DataRow>().Select(r => r["BILL_TITLE"].ToString()).OrderBy(t => t));
				// The series is offered by name the next time.
				Assert.Equal(1L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM NATURAL_BILL_TYPES WHERE NATURAL_BILL_TYPE_NAME = :1", "Periodical Invoice: " + name)));

				// Saving an invoice synchronizes the series' variables (P_SYNCRONIZE_NATURAL_BILLS): one per invoice,
				// with the changed amount.
				BillManager form = BillSession.OpenInManager(Convert.ToInt32(BillSession.Scalar("SELECT BILL_ID FROM BILLS WHERE BILL_TITLE = :1", name + " 2026.02")), name + " 2026.02");
				DataRow row = form.financialView.CurrentRow;
				row["NET_SUM"] = 120m;
				row["TAX_SUM"] = 32.4m;
				row["GROSS_SUM"] = 152.4m;
				form.SaveEvent(form, EventArgs.Empty);
				Assert.True(form.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				DataTable variables = BillSession.Rows("SELECT NET_SUM FROM V_SEC_NATURAL_BILLS WHERE NATURAL_BILL_TYPE_NAME = :1 ORDER BY FULFILLMENT_DATE", "Periodical Invoice: " + name);
				Assert.Equal(new[] { 100m, 120m, 100m }, variables.Rows.Cast<DataRow>().Select(r => (decimal)r[0]));
			});
		}

		// Job 28, amounts: "previous period" continues the series with its last net amount (changed by the
		// user), and a second run makes only the periods that have no invoice yet; quarters are titled Qn.
		[Fact]
		public void PeriodicalInvoicesContinueFromThePreviousPeriodsAmount()
		{
			BillSession.Run(() =>
			{
				string name = "Service " + BillSession.Tag();
				int folder = BillSession.NewFolder(name);
				CreatePeriodicalInvoices(name, folder, "QUARTER_YEAR", "FIX", 200m, new DateTime(2026, 1, 1), new DateTime(2026, 4, 1));
				BillSession.Scalar("UPDATE BILLS SET NET_SUM = 250, TAX_SUM = 67.5, GROSS_SUM = 317.5, PERIODICAL_MODIFIED = 'Y' WHERE BILL_TITLE = :1", name + " 2026.Q2");

				CreatePeriodicalInvoices(name, folder, "QUARTER_YEAR", "PREVIOUS_PERIOD", 999m, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31));

				DataTable bills = BillSession.Rows("SELECT BILL_TITLE, NET_SUM FROM V_SEC_BILLS WHERE PROJECT_ID = :1 ORDER BY ISSUE_DATE", folder);
				Assert.Equal(new[] { name + " 2026.Q1=200", name + " 2026.Q2=250", name + " 2026.Q3=250", name + " 2026.Q4=250" },
					bills.Rows.Cast<DataRow>().Select(r => r["BILL_TITLE"] + "=" + Convert.ToDecimal(r["NET_SUM"]).ToString("0.##")));
			});
		}

		// Job 28, delete: the series' invoices nobody changed are deleted from the folder.
		[Fact]
		public void DeletingPeriodicalInvoicesKeepsTheChangedOnes()
		{
			BillSession.Run(() =>
			{
				string name = "Lease " + BillSession.Tag();
				int folder = BillSession.NewFolder(name);
				CreatePeriodicalInvoices(name, folder, "MONTH", "FIX", 10m, new DateTime(2026, 5, 1), new DateTime(2026, 7, 1));
				BillSession.Scalar("UPDATE BILLS SET PERIODICAL_MODIFIED = 'Y' WHERE BILL_TITLE = :1", name + " 2026.06");
				var steps = new List<int>();
				BillSession.WhenShown[typeof(BillPeriodical)] = f =>
				{
					Action next = () =>
					{
						BillSession.Call(f, "buttonNext_Click", f, EventArgs.Empty);
						steps.Add(BillSession.Field<int>(f, "wizardStep"));
					};
					next();
					BillSession.Field<RadioButton>(f, "radioButtonDelete").Checked = true;
					next();
					BillSession.Field<CSComboBox>(f, "comboBoxUserVariableName").Text = name;
					next();
					BillSession.Field<CSProjectSelector>(f, "projectSelectorNew").SelectedProjectId = folder;
					next();
					BillSession.Field<RadioButton>(f, "radioButtonExit").Checked = true;
					next();
				};
				MainForm.Instance.StartPeriodicalBills();
				BillSession.Check();

				Assert.True(steps.SequenceEqual(new[] { 1, 2, 3, 4, 4 }), string.Join(",", steps) + " " + string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { name + " 2026.06" }, BillSession.Rows("SELECT BILL_TITLE FROM BILLS WHERE PROJECT_ID = :1", folder).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
			});
		}

		// Job 29: Company -> Dashboard -> MainForm.StartDashboard (BillDashboard): on the "Selected Filters" tab
		// the selector (FilterDashboardSelector) puts a saved filter on the dashboard as a chart, left or right
		// by its order; a point of the chart drills down to the filter's invoices of that period.
		[Fact]
		public void DashboardDrawsTheChosenFilterAndDrillsDownToItsInvoices()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Dash " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int today = BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 0m);
				int older = BillSession.NewInvoice(folder, "OUTGOING", partner, 50m, 0m);
				BillSession.Scalar("UPDATE BILLS SET ISSUE_DATE = ISSUE_DATE - INTERVAL '40 days', ORIGINAL_PAY_DEADLINE_DATE = ORIGINAL_PAY_DEADLINE_DATE - INTERVAL '40 days' WHERE BILL_ID = :1", older);
				FinancialFilter saved = BillSession.SavedFilter("Dashboard " + partner, "Test " + partner);

				BillDashboard dashboard = (BillDashboard)MainForm.Instance.StartDashboard();
				BillSession.Field<TabControl>(dashboard, "tabControl").SelectedIndex = 1;
				BillSession.Pump();
				var offered = new List<string>();
				BillSession.WhenShown[typeof(FilterDashboardSelector)] = f =>
				{
					FilterDashboardSelector selector = (FilterDashboardSelector)f;
					DataTable filters = selector.io.dataset.Tables[0];
					offered.AddRange(filters.Rows.Cast<DataRow>().Select(r => r["FILTER_NAME"].ToString()));
					DataRow row = filters.Select("FILTER_ID = " + saved.FilterId)[0];
					row["IS_ONDASHBOARD"] = "Y";
					row["RIGHT_ORDER"] = 1;
					row["Y_AXIS_OPTION"] = "GROSS_SUM";
					row["X_AXIS_OPTION"] = "ISSUE_DATE";
					selector.SaveDataSet(selector, EventArgs.Empty);
				};
				BillSession.Call(dashboard, "StartDashboardSelector", dashboard, EventArgs.Empty);
				BillSession.Check();

				Assert.Contains("Dashboard " + partner, offered);
				DataRow props = BillSession.Rows("SELECT IS_ONDASHBOARD, PRIORITY, Y_AXIS_OPTION, X_AXIS_OPTION FROM V_SEC_FILTERS_EXTENDEDPROPS WHERE FILTER_ID = :1", saved.FilterId).Rows[0];
				Assert.Equal(new object[] { "Y", 2m, "GROSS_SUM", "ISSUE_DATE" }, props.ItemArray);
				CSFilterSystemChart chart = BillSession.Field<ArrayList>(dashboard, "chartListFilters").Cast<CSFilterSystemChart>().Single(c => c.SelectedFilterID == saved.FilterId.ToString());
				Assert.Same(BillSession.Field<Panel>(dashboard, "panelRightII"), chart.Parent);
				Assert.Equal("GROSS_SUM", chart.SelectedYAxisOption);

				Settings.Instance.moduleInvoiceAdvanced = true;
				BillSession.Call(dashboard, "chartN_DrillDown", chart, new CSChart.DrillDownEventArgs
				{
					Series = 1, ChartFXHitType = "Point", DateType = "ISSUE_DATE", DateTypeName = "Issue",
					XDate1 = DateTime.Today.AddDays(-7), XDate2 = DateTime.Today
				});
				BillManager manager = BillSession.Mdi<BillManager>();
				Assert.Equal(new[] { today }, manager.io.dataset.Tables["invoices"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
				Assert.StartsWith("Dashboard " + partner + " drilldown:Issue between", manager.GetCurrentFilter().FilterName);
				// The saved filter itself keeps no date condition.
				Assert.Null(DataPool.Instance.GetFilter(saved.FilterId).GetCondition("ISSUE_DATE"));
			});
		}

		/// <summary>Double-clicks a point of a chart as the mouse does, at the point's pixel on the chart control.</summary>
		private static void DoubleClickPoint(CSChart chart, int series, int point)
		{
			SysaVo.ChartFX.Chart control = BillSession.Field<SysaVo.ChartFX.Chart>(chart, "chart");
			BillSession.Pump();
			System.Drawing.Point at = Enumerable.Range(0, control.Width * control.Height).Select(i => new System.Drawing.Point(i % control.Width, i / control.Width))
				.First(q => { int s, p; object o; return control.HitTest(q.X, q.Y, out s, out p, out o) == SysaVo.ChartFX.HitType.Point && s == series && p == point; });
			BillSession.Call(control, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, at.X, at.Y, 0));
		}

		// Job 29, bank accounts: the "Bank Accounts" tab's selector (BankAccountDashboardSelector) puts an
		// account's balance chart on the dashboard; a point of it, double-clicked, lists the account's movements
		// of its period (a week, ending on Sunday) in the Transaction Manager: transactions, bulk payments and
		// transfers, summing to the week's change; the chart's X takes a filter chart off again.
		[Fact]
		public void DashboardShowsTheChosenBankAccountAndTakesAFilterChartOff()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int account = BillSession.NewBankAccount("Dash bank " + tag, "EUR"), other = BillSession.NewBankAccount("Dash other " + tag, "EUR");
				int folder = BillSession.NewFolder("Dash folder " + tag);
				int deposit = BillSession.NewTransaction(folder, account, "OUTGOING", "Deposit " + tag, 300m, DateTime.Today);
				int old = BillSession.NewTransaction(folder, account, "OUTGOING", "Old deposit " + tag, 50m, DateTime.Today.AddDays(-40));
				object bulk = DBNull.Value, serial;
				DataLayer.Instance.P_UPSERT_BULK_PAYMENT(ref bulk, BillSession.NewPartner("Dash payer " + tag), folder, account, "OUTGOING", 400m, "EUR", 400m, "EUR",
					DateTime.Today, "OK", DBNull.Value, DBNull.Value, out serial, "Bulk " + tag, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
				object transfer = DataLayer.Instance.InsertInternalBill(folder, folder, 300m, 300m, 0m, 0m, "EUR", DateTime.Today, DateTime.Today, DateTime.Today,
					DBNull.Value, DateTime.Today, account, other, "OK", out serial, "Transfer " + tag, DBNull.Value, "#INTERNAL_TRANSFER");
				FinancialFilter saved = BillSession.SavedFilter("Dashboard X " + tag, "nothing " + tag);
				DataLayer.Instance.SaveFilterOnDashboard(saved.FilterId, true);
				DataLayer.Instance.SaveFilterOnDashboardPriority(saved.FilterId, "1", "ISSUE_DATE", "NET_SUM");
				saved.IsOnDashboard = true;

				BillDashboard dashboard = (BillDashboard)MainForm.Instance.StartDashboard();
				BillSession.Field<TabControl>(dashboard, "tabControl").SelectedIndex = 0;
				BillSession.WhenShown[typeof(BankAccountDashboardSelector)] = f =>
				{
					DashboardSelector selector = (DashboardSelector)f;
					DataRow row = selector.io.dataset.Tables[0].Select("BANK_ACCOUNT_ID = " + account)[0];
					row["IS_ONDASHBOARD"] = "Y";
					row["LEFT_ORDER"] = 2;
					selector.SaveDataSet(selector, EventArgs.Empty);
				};
				BillSession.Call(dashboard, "StartDashboardSelector", dashboard, EventArgs.Empty);
				BillSession.Check();

				Assert.Equal(3m, BillSession.Scalar("SELECT DPRIORITY FROM V_BANK_ACCOUNTS_EXTENDEDPROPS WHERE BANK_ACCOUNT_ID = :1", account));
				CSBankAccountSystemChart accountChart = BillSession.Field<ArrayList>(dashboard, "chartListBAs").Cast<CSBankAccountSystemChart>().Single(c => c.BankAccountID == account.ToString());
				Assert.Same(BillSession.Field<Panel>(dashboard, "panelLeft"), accountChart.Parent);
				// The balance box lying on the chart is seen: its (blue) text is on the screen.
				BillSession.Pump();
				Assert.True(BillSession.Ink(BillSession.Field<Control>(accountChart, "richTextBoxExInfo1")) > 0, "no balance seen on the chart");
				// The rows the Transaction Manager lists, and their signed sum (what moved onto the account).
				Func<DataRow[]> listed = () => BillSession.Mdi<JournalManager>().io.dataset.Tables["transactions"].Rows.Cast<DataRow>().ToArray();
				Func<decimal> moved = () => listed().Sum(r => (r["BILL_DIRECTION"].Equals("OUTGOING") ? 1 : -1) * Convert.ToDecimal(r["COUNTER_GROSS_SUM"]));
				// The changes' points: the old deposit's week, then this week's.
				DoubleClickPoint(accountChart, 1, 0);
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { old }, listed().Select(r => Convert.ToInt32(r["BILL_ID"])));
				DoubleClickPoint(accountChart, 1, 1);
				Assert.Equal(new[] { deposit, Convert.ToInt32(bulk), Convert.ToInt32(transfer) }.OrderBy(id => id), listed().Select(r => Convert.ToInt32(r["BILL_ID"])).OrderBy(id => id));
				Assert.EndsWith(" - " + DateTime.Today.AddDays((7 - (int)DateTime.Today.DayOfWeek) % 7).ToShortDateString(), BillSession.Mdi<JournalManager>().GetCurrentFilter().FilterName);
				DataTable points = BillSession.Field<DataSet>(accountChart, "datasetChartsData").Tables[0];
				Assert.Equal(points.Rows[1][2], moved());
				// The changes are bars under the running total's line; each date under the X axis is its point's.
				SysaVo.ChartFX.Chart control = BillSession.Field<SysaVo.ChartFX.Chart>(accountChart, "chart");
				Assert.Equal(new[] { SysaVo.ChartFX.Gallery.Lines, SysaVo.ChartFX.Gallery.Bar }, new[] { control.Series[0].Gallery, control.Series[1].Gallery });
				Assert.NotEmpty(control.AxisX.labels);
				Assert.All(control.AxisX.labels, l => Assert.Equal(Convert.ToDateTime(points.Rows[(int)l.Key][0]).ToString(control.AxisX.LabelsFormat.CustomFormat), l.Value));
				// The running total's point (series 0) lists all up to its date.
				DoubleClickPoint(accountChart, 0, 1);
				Assert.Equal(points.Rows[1][1], moved());

				BillSession.Field<TabControl>(dashboard, "tabControl").SelectedIndex = 1;
				BillSession.Pump();
				CSChart filterChart = BillSession.Field<ArrayList>(dashboard, "chartListFilters").Cast<CSFilterSystemChart>().Single(c => c.SelectedFilterID == saved.FilterId.ToString());
				BillSession.Call(dashboard, "chartN_XClicked", filterChart);
				Assert.False(filterChart.Visible);
				Assert.Equal("N", BillSession.Scalar("SELECT IS_ONDASHBOARD FROM V_SEC_FILTERS_EXTENDEDPROPS WHERE FILTER_ID = :1", saved.FilterId));
			});
		}

		// Job 30: MainForm.StartSupplierForm (SupplierForm): a supplier's received invoices, all or the unpaid
		// ones; a new received invoice for the supplier is entered and saved from it.
		[Fact]
		public void SupplierFormListsTheSuppliersReceivedInvoicesAndTakesANewOne()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Supplier " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int account = BillSession.NewBankAccount("Bank " + partner, "EUR");
				int unpaid = BillSession.NewInvoice(folder, "INCOMING", partner, 100m, 0m);
				int paid = BillSession.NewInvoice(folder, "INCOMING", partner, 40m, 0m);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 70m, 0m);
				object ignored;
				DataLayer.Instance.F_INSERT_BILL_PAYMENT(paid, account, DBNull.Value, out ignored, DateTime.Today, 40m, "EUR", 40m, DBNull.Value);

				SupplierForm form = (SupplierForm)MainForm.Instance.StartSupplierForm();
				BillSession.Field<CSComboBox>(form, "comboBoxPartnerSelector").SelectedValue = BillSession.Scalar("SELECT PARTNER_ID FROM PARTNERS WHERE PARTNER_NAME = :1", partner);
				Func<int[]> listed = () => form.io.dataset.Tables["invoices"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])).OrderBy(id => id).ToArray();

				BillSession.Call(form, "buttonSHOW_Click", BillSession.Field<Button>(form, "buttonUnpaidInvoices"), EventArgs.Empty);
				Assert.Equal(new[] { unpaid }, listed());
				BillSession.Call(form, "buttonSHOW_Click", BillSession.Field<Button>(form, "buttonAllInvoices"), EventArgs.Empty);
				Assert.Equal(new[] { unpaid, paid }, listed());
				// Paid too, the unpaid list empties; the lists show no errors and New still makes a new invoice.
				DataLayer.Instance.F_INSERT_BILL_PAYMENT(unpaid, account, DBNull.Value, out ignored, DateTime.Today, 100m, "EUR", 100m, DBNull.Value);
				BillSession.Call(form, "buttonSHOW_Click", BillSession.Field<Button>(form, "buttonUnpaidInvoices"), EventArgs.Empty);
				Assert.Empty(listed());
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));

				BillSession.Call(form, "csBillsListSelected_ButtonNewInvoiceClicked", form, EventArgs.Empty);
				CSFinancialViewSupplier view = BillSession.Field<CSFinancialViewSupplier>(form, "csFinancialView");
				DataRow row = view.CurrentRow;
				Assert.Equal(new object[] { partner, "INCOMING", "OK" }, new[] { row["CUSTOMER_PARTNER_NAME"], row["BILL_DIRECTION"], row["BILL_STATUS"] });
				row["PROJECT_ID"] = folder;
				row["BILL_TITLE"] = "Delivery " + partner;
				row["BILL_ORIGINAL_SERIAL_NUMBER"] = "S-1";
				row["ISSUE_DATE"] = DateTime.Today;
				row["ORIGINAL_PAY_DEADLINE_DATE"] = DateTime.Today.AddDays(30);
				row["NET_SUM"] = 10m;
				row["TAX_PERCENT"] = 0m;
				row["TAX_SUM"] = 0m;
				row["GROSS_SUM"] = 10m;
				row["CURRENCY"] = "EUR";
				BillSession.Call(form, "csFinancialView_ButtonDoneClicked", form, EventArgs.Empty);

				Assert.True(form.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal("INCOMING", BillSession.Scalar("SELECT BILL_DIRECTION FROM V_SEC_BILLS WHERE BILL_TITLE = :1", "Delivery " + partner));
				Assert.True(BillSession.Field<Button>(form, "buttonNewInvoice").Enabled);
			});
		}

		// Job 31: the invoice list's "Draw" button -> ChartManager2.DisplaySystemChart: the list's filter as a
		// chart (changes by month and their running total) in a new chart window.
		[Fact]
		public void TheInvoiceListsDrawButtonChartsItsFilter()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Chart " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 27m);
				BillSession.NewInvoice(folder, "INCOMING", partner, 50m, 0m);
				BillSession.TitleFilter("Test " + partner);
				BillManager form = (BillManager)MainForm.Instance.StartBillManager();
				BillSession.ShowList(form);

				long last = BillSession.LastError();
				BillSession.Call(BillSession.Field<CSBillsList>(form, "financialList"), "buttonDraw_Click", form, EventArgs.Empty);
				BillSession.Pump();
				Assert.Empty(BillSession.ErrorsSince(last));

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.IsType<Calmelix.Modules.Query.ChartForm>(MainForm.Instance.MdiChildren.Last());
				DataTable series = BillSession.Rows("SELECT S.SERIES_NAME, S.SUM_DATA, (SELECT SUM(D.THE_SUM) FROM SERIES_DATA D WHERE D.SERIES_ID = S.SERIES_ID AND S.SERIES_NAME = 'Changes') AS TOTAL "
					+ "FROM SERIES S WHERE S.FILTER_ID = (SELECT MAX(FILTER_ID) FROM FILTERS WHERE FILTER_NAME = :1) ORDER BY 1", "Test " + partner);
				Assert.Equal(new[] { "Changes", "Rolled" }, series.Rows.Cast<DataRow>().Select(r => r["SERIES_NAME"].ToString()));
				Assert.Equal(177m, series.Rows[0]["TOTAL"]);
			});
		}

		/// <summary>
		/// Fills the "New Payment" window (MainForm.StartNewPayment, BulkPaymentInsert) for a customer's
		/// payment of the given amount to the bank account; the customer's unpaid invoices are listed.
		/// </summary>
		private static CSBulkPaymentView NewBulkPayment(string partner, int account, decimal amount, out BulkPaymentInsert form)
		{
			MainForm.Instance.StartNewPayment();
			form = BillSession.Mdi<BulkPaymentInsert>();
			CSBulkPaymentView view = BillSession.Field<CSBulkPaymentView>(form, "csBulkPaymentView");
			DataRow row = view.CurrentRow;
			Assert.True(row != null, string.Join(" | ", BillSession.Dialogs));
			row["CUSTOMER_PARTNER_NAME"] = partner;
			row["BILL_DIRECTION"] = "OUTGOING";
			row["BILL_TITLE"] = "Payment of " + partner;
			row["ISSUE_DATE"] = DateTime.Today;
			row["BILL_STATUS"] = "OK";
			row["GROSS_SUM"] = amount;
			row["CURRENCY"] = "EUR";
			row["COUNTER_CURRENCY"] = "EUR";
			BillSession.Field<CSComboProjectSelector>(view, "csComboProjectSelectorFromTo").ProjectID = account;
			BillSession.Field<CSTextBox>(view, "textBoxInvoiceGrossSum").Text = amount.ToString();
			BillSession.Call(view, "RefreshBillList", false);
			return view;
		}

		private static decimal Unpaid(int bill)
		{
			return (decimal)BillSession.Scalar("SELECT UNPAID_GROSS_SUM FROM V_SEC_BILLS WHERE BILL_ID = :1", bill);
		}

		// Jobs 32 and 33: "New Payment" (BulkPaymentInsert): one payment of a customer shared over its unpaid
		// invoices, "Pay oldest first" filling the oldest invoices first; the payment list (BulkPaymentList)
		// shows it with the invoices it paid.
		[Fact]
		public void ABulkPaymentPaysTheOldestInvoicesFirst()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Bulk " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int account = BillSession.NewBankAccount("Bank " + partner, "EUR");
				int oldest = BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 0m);
				int middle = BillSession.NewInvoice(folder, "OUTGOING", partner, 200m, 0m);
				int newest = BillSession.NewInvoice(folder, "OUTGOING", partner, 300m, 0m);
				BillSession.Scalar("UPDATE BILLS SET ISSUE_DATE = ISSUE_DATE - INTERVAL '20 days' WHERE BILL_ID = :1", oldest);
				BillSession.Scalar("UPDATE BILLS SET ISSUE_DATE = ISSUE_DATE - INTERVAL '10 days' WHERE BILL_ID = :1", middle);
				BulkPaymentInsert form;
				CSBulkPaymentView view = NewBulkPayment(partner, account, 250m, out form);
				DataTable listed = BillSession.Field<DataTable>(view, "t_UnpaindBills");
				Assert.Equal(new[] { oldest, middle, newest }, listed.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])).OrderBy(id => id));

				BillSession.Call(view, "buttonPayOldestFirst_Click", view, EventArgs.Empty);
				Assert.Equal(new object[] { 100m, 150m, DBNull.Value }, new[] { oldest, middle, newest }.Select(id => listed.Select("BILL_ID = " + id)[0]["PAID_INVOICE_GROSS_SUM"]));
				Assert.Equal(0m, view.CurrentRow["NOT_USED_GROSS_SUM"]);
				form.SaveDataSet(form, EventArgs.Empty);

				Assert.True(form.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { 0m, 50m, 300m }, new[] { oldest, middle, newest }.Select(Unpaid));
				Assert.Equal(250m, BillSession.Scalar("SELECT COMPUTED_INCOMINGS FROM V_SEC_BANK_ACCOUNTS WHERE BANK_ACCOUNT_ID = :1", account));
				int payment = Convert.ToInt32(view.CurrentRow["BILL_ID"]);

				// Job 33: the payment list of the customer shows the payment and, opened, the invoices it paid.
				MainForm.Instance.StartPaymentList();
				BulkPaymentList list = BillSession.Mdi<BulkPaymentList>();
				BillSession.Field<CSComboBox>(list, "comboBoxFilter").SelectedItemID = BillSession.Scalar("SELECT PARTNER_ID FROM PARTNERS WHERE PARTNER_NAME = :1", partner);
				BillSession.Call(list, "OnFilterChanged");
				BillSession.Pump();
				DataTable payments = list.io.dataset.Tables["group payments"];
				Assert.Equal(new[] { payment }, payments.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
				var paid = new List<string>();
				BillSession.WhenShown[typeof(BulkPaymentView)] = f =>
				{
					CSBulkPaymentView opened = BillSession.Field<CSBulkPaymentView>(f, "csBulkPaymentView");
					paid.Add(opened.CurrentRow["BILL_TITLE"].ToString());
					paid.AddRange(BillSession.Field<DataTable>(opened, "t_UnpaindBills").Rows.Cast<DataRow>()
						.Select(r => r["BILL_ID"] + "=" + Convert.ToDecimal(r["PAID_INVOICE_GROSS_SUM"]).ToString("0.##")));
				};
				BillSession.Call(list, "bulkTransactionList_RowSelector_DoubleClick", list, new RowSelector_DoubleClickEventArgs(payments.Rows[0], null));
				BillSession.Check();
				Assert.Equal(new[] { "Payment of " + partner, oldest + "=100", middle + "=150" }, paid);
			});
		}

		// Job 32, refused: invoices given more than the payment (BILL-078) leave the invoices unpaid.
		[Fact]
		public void ABulkPaymentCannotGiveTheInvoicesMoreThanItsAmount()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("BulkX " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int account = BillSession.NewBankAccount("Bank " + partner, "EUR");
				int a = BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 0m);
				int b = BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 0m);
				BulkPaymentInsert form;
				CSBulkPaymentView view = NewBulkPayment(partner, account, 150m, out form);
				DataTable listed = BillSession.Field<DataTable>(view, "t_UnpaindBills");
				listed.Select("BILL_ID = " + a)[0]["PAID_INVOICE_GROSS_SUM"] = 100m;
				listed.Select("BILL_ID = " + b)[0]["PAID_INVOICE_GROSS_SUM"] = 100m;
				BillSession.Call(view, "BillList_to_Data");
				BillSession.Call(view, "CalculateAmountNotUsed");
				Assert.Equal(-50m, view.CurrentRow["NOT_USED_GROSS_SUM"]);

				form.SaveDataSet(form, EventArgs.Empty);

				Assert.False(form.io.saveSuccess);
				Assert.Contains(BillSession.Dialogs, d => d.Contains("BILL-078"));
				Assert.Equal(new[] { 100m, 100m }, new[] { a, b }.Select(Unpaid));
			});
		}

		// Job 34: Számla -> Tranzakció Menedzser -> MainForm.StartTransationManager (JournalManager): a new
		// transaction entered in the view (CSJournalView) is saved, booked on the bank account and listed by the
		// filter; the list's chart button draws the filter.
		[Fact]
		public void TransactionManagerSavesANewTransactionAndListsIt()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int folder = BillSession.NewFolder("Costs " + tag);
				int account = BillSession.NewBankAccount("Bank " + tag, "EUR");
				BillSession.TitleFilter("ACCOUNT_FILTER", "Rent " + tag);
				JournalManager form = (JournalManager)MainForm.Instance.StartTransationManager();
				form.SelectTab("view");
				form.InvokeMethod(form.Tabs("view"), TabBase.MethodType.New);
				DataRow row = form.transactionView.CurrentRow;
				Assert.NotNull(row);
				row["PROJECT_ID"] = folder;
				row["COUNTER_PROJECT_ID"] = account;
				row["BILL_DIRECTION"] = "INCOMING";
				row["BILL_STATUS"] = "OK";
				row["BILL_TITLE"] = "Rent " + tag;
				row["ISSUE_DATE"] = DateTime.Today;
				row["CURRENCY"] = "EUR";
				row["COUNTER_CURRENCY"] = "EUR";
				row["GROSS_SUM"] = 500m;
				row["COUNTER_GROSS_SUM"] = 500m;
				form.SaveEvent(form, EventArgs.Empty);

				Assert.True(form.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				DataRow saved = BillSession.Rows("SELECT * FROM V_SEC_TRANSACTIONS WHERE BILL_TITLE = :1", "Rent " + tag).Rows[0];
				Assert.Equal(folder, Convert.ToInt32(saved["PROJECT_ID"]));
				Assert.Equal(500m, saved["GROSS_SUM"]);
				Assert.Equal(500m, BillSession.Scalar("SELECT COMPUTED_OUTGOINGS FROM V_SEC_BANK_ACCOUNTS WHERE BANK_ACCOUNT_ID = :1", account));

				BillSession.ShowList(form);
				Assert.Contains(form.io.dataset.Tables["transactions"].Rows.Cast<DataRow>(), r => r["BILL_TITLE"].Equals("Rent " + tag));
				long last = BillSession.LastError();
				BillSession.Call(form.transactionList, "buttonDrawChart_Click", form, EventArgs.Empty);
				Assert.Empty(BillSession.ErrorsSince(last));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.IsType<Calmelix.Modules.Query.ChartForm>(MainForm.Instance.MdiChildren.Last());
			});
		}

		// Job 34, refused: a transaction needs both ends (BILL folders); the row stays unsaved.
		[Fact]
		public void ATransactionWithoutItsCounterFolderIsRefused()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int folder = BillSession.NewFolder("Costs " + tag);
				BillSession.TitleFilter("ACCOUNT_FILTER", "Half " + tag);
				JournalManager form = (JournalManager)MainForm.Instance.StartTransationManager();
				form.SelectTab("view");
				form.InvokeMethod(form.Tabs("view"), TabBase.MethodType.New);
				DataRow row = form.transactionView.CurrentRow;
				row["PROJECT_ID"] = folder;
				row["BILL_DIRECTION"] = "INCOMING";
				row["BILL_STATUS"] = "OK";
				row["BILL_TITLE"] = "Half " + tag;
				row["ISSUE_DATE"] = DateTime.Today;
				row["CURRENCY"] = "EUR";
				row["COUNTER_CURRENCY"] = "EUR";
				row["GROSS_SUM"] = 5m;
				row["COUNTER_GROSS_SUM"] = 5m;
				form.SaveEvent(form, EventArgs.Empty);

				Assert.False(form.io.saveSuccess);
				Assert.Contains(BillSession.Dialogs, d => d.Contains("Folder has not been selected"));
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM V_SEC_TRANSACTIONS WHERE BILL_TITLE = :1", "Half " + tag)));

				// Undo drops the unsaved row: the next Save has nothing to refuse.
				form.UndoEvent(form, EventArgs.Empty);
				BillSession.Dialogs.Clear();
				form.SaveEvent(form, EventArgs.Empty);
				Assert.True(form.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				Assert.DoesNotContain(row, form.io.dataset.Tables["transactions"].Rows.Cast<DataRow>());
			});
		}

		// Job 34, the other movements the list shows (an invoice's payment): "View Invoice" opens the payment's
		// invoice and, for a transaction of its own, says it has none; a payment changed or deleted here is refused.
		[Fact]
		public void AListedPaymentOpensItsInvoiceAndIsChangedOnlyThere()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Listed " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int account = BillSession.NewBankAccount("Bank " + partner, "EUR");
				int bill = BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 0m);
				Assert.Equal(new[] { "saved=True" }, Pay(bill, "Test " + partner, account, 40m));
				BillSession.Dialogs.Clear();
				int own = BillSession.NewTransaction(folder, account, "INCOMING", "Test " + partner, 5m, DateTime.Today);
				BillSession.TitleFilter("ACCOUNT_FILTER", "Test " + partner);
				JournalManager form = (JournalManager)MainForm.Instance.StartTransationManager();
				BillSession.ShowList(form);
				DataRow payment = form.io.dataset.Tables["transactions"].Select("BILL_ID <> " + own).Single();
				var opened = new List<object>();
				BillSession.WhenShown[typeof(BillView2)] = f => opened.AddRange(((BillView2)f).io.dataset.Tables["invoices"].Rows.Cast<DataRow>().Select(r => r["BILL_ID"]));
				foreach (object id in new object[] { payment["BILL_ID"], own })
				{
					form.transactionList.MoveToIDobj(id);
					BillSession.Call(form.transactionList, "buttonViewInvoice_Click", form, EventArgs.Empty);
					BillSession.Check();
				}
				Assert.Equal(new[] { bill }, opened.Select(Convert.ToInt32));
				Assert.True(BillSession.Dialogs.Count == 1 && BillSession.Dialogs[0].Contains("does not belong to an Invoice"), string.Join(" | ", BillSession.Dialogs));

				payment["BILL_TITLE"] = "Renamed " + partner;
				form.SaveEvent(form, EventArgs.Empty);
				Assert.False(form.io.saveSuccess);
				form.UndoEvent(form, EventArgs.Empty);
				payment.Delete();
				form.SaveEvent(form, EventArgs.Empty);
				Assert.False(form.io.saveSuccess);
				Assert.Equal(2, BillSession.Dialogs.Count(d => d.Contains("BILL-082: A payment is changed or deleted in its invoice.")));
				Assert.Equal("Test " + partner, BillSession.Scalar("SELECT BILL_TITLE FROM BILLS WHERE MAIN_BILL_ID = :1 AND BILL_KIND = 'PAYMENT'", bill));
			});
		}

		// Job 35: MainForm.StartJournalExplorer (JournalExplorer): the transactions of the folder chosen in the tree.
		[Fact]
		public void TransactionExplorerShowsTheTransactionsOfTheChosenFolder()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int folder = BillSession.NewFolder("Explore " + tag), other = BillSession.NewFolder("Other " + tag);
				int account = BillSession.NewBankAccount("Bank " + tag, "EUR");
				int mine = BillSession.NewTransaction(folder, account, "INCOMING", "Mine " + tag, 10m, DateTime.Today);
				BillSession.NewTransaction(other, account, "INCOMING", "Other " + tag, 20m, DateTime.Today);

				MainForm.Instance.StartJournalExplorer();
				JournalExplorer form = BillSession.Mdi<JournalExplorer>();
				BillSession.Field<CSProjectSelector>(form, "csProjectSelectorExplorer").SelectedProjectId = folder;
				BillSession.Pump();

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { mine }, form.io.dataset.Tables["transactions"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
				BillSession.OnScreen(form.GetTabPage("list"), BillSession.Field<CSJournalList>(form, "transactionList"), "gridControlIncoming", "gridControlOutgoing");
			});
		}

		// Job 36: MMF "Periodical Transactions" -> MainForm.StartPeriodicalTransactions (JournalPeriodical): a
		// transaction per month between the folder and the bank account, titled by the period.
		[Fact]
		public void PeriodicalTransactionsAreMadeOnePerPeriod()
		{
			BillSession.Run(() =>
			{
				string name = "Salary " + BillSession.Tag();
				int folder = BillSession.NewFolder(name);
				int account = BillSession.NewBankAccount("Bank " + name, "EUR");
				var steps = new List<int>();
				BillSession.WhenShown[typeof(JournalPeriodical)] = f =>
				{
					BillSession.Field<CSComboBox>(f, "comboBoxUserVariableName").Text = name;
					BillSession.Field<CSComboBox>(f, "comboBoxStatus").SelectedValue = "OK";
					BillSession.Field<CSComboBox>(f, "comboBoxCurrency").SelectedValue = "EUR";
					BillSession.Field<TextBox>(f, "textBoxCalcFix").Text = "1500";
					BillSession.Field<CSComboBox>(f, "comboBoxCalcLogic").SelectedValue = "FIX";
					BillSession.Field<CSComboBox>(f, "comboBoxPeriod").SelectedValue = "MONTH";
					BillSession.Field<CSProjectSelector>(f, "projectSelectorNew").SelectedProjectId = folder;
					BillSession.Field<CSProjectSelector>(f, "projectSelectorRight").SelectedProjectId = account;
					BillSession.Field<CSTransactionDirectionSelector>(f, "transactionDirectionSelector").Direction = "INCOMING";
					BillSession.Field<CSDateTimePicker>(f, "dateTimePickerStart").Value = new DateTime(2026, 1, 1);
					BillSession.Field<CSDateTimePicker>(f, "dateTimePickerEnd").Value = new DateTime(2026, 2, 28);
					for (int i = 0; i < 12 && BillSession.Field<int>(f, "wizardStep") < 8; i++)
					{
						BillSession.Call(f, "buttonNext_Click", f, EventArgs.Empty);
						steps.Add(BillSession.Field<int>(f, "wizardStep"));
					}
					BillSession.Field<RadioButton>(f, "radioButtonViewList").Checked = true;
					BillSession.Call(f, "buttonNext_Click", f, EventArgs.Empty);
				};
				MainForm.Instance.StartPeriodicalTransactions();
				BillSession.Check();

				Assert.True(steps.Last() == 8, string.Join(",", steps) + " " + string.Join(" | ", BillSession.Dialogs));
				DataTable made = BillSession.Rows("SELECT BILL_TITLE, GROSS_SUM, COUNTER_PROJECT_ID, BILL_DIRECTION FROM V_SEC_TRANSACTIONS WHERE PROJECT_ID = :1 ORDER BY ISSUE_DATE", folder);
				Assert.Equal(new[] { name + " 2026.01", name + " 2026.02" }, made.Rows.Cast<DataRow>().Select(r => r["BILL_TITLE"].ToString()));
				Assert.All(made.Rows.Cast<DataRow>(), r => Assert.Equal(1500m, r["GROSS_SUM"]));
				Assert.All(made.Rows.Cast<DataRow>(), r => Assert.Equal(account, Convert.ToInt32(r["COUNTER_PROJECT_ID"])));
				// "View list" lists the series' transactions ("name%" of the folder).
				JournalManager list = BillSession.Mdi<JournalManager>();
				BillSession.ShowList(list);
				Assert.Equal(made.Rows.Cast<DataRow>().Select(r => r["BILL_TITLE"].ToString()), list.io.dataset.Tables["transactions"].Rows.Cast<DataRow>().Select(r => r["BILL_TITLE"].ToString()).OrderBy(t => t));
			});
		}

		/// <summary>
		/// Opens an internal bill manager (its MainForm start) and enters a new internal bill in its view: the
		/// folders (none for a transfer, whose view hides them), the accounts, net and tax percent typed, Calculate.
		/// </summary>
		private static InternalBillManager NewInternalBill(Action start, string title, object from, object to, object fromAccount, object toAccount, decimal net, decimal taxPercent)
		{
			start();
			InternalBillManager form = BillSession.Mdi<InternalBillManager>();
			form.InvokeMethod(form.Tabs("view"), TabBase.MethodType.Requery);
			form.NewEvent(form, EventArgs.Empty);
			CSInternalView view = BillSession.Field<CSInternalView>(form, "internalView");
			DataRow row = view.CurrentRow;
			if (from != null)
			{
				row["L_PROJECT_ID"] = from;
				row["R_PROJECT_ID"] = to;
			}
			row["L_BANK_ACCOUNT_ID"] = fromAccount;
			row["R_BANK_ACCOUNT_ID"] = toAccount;
			BillSession.Field<TextBox>(view, "textBoxNetSum").Text = net.ToString();
			BillSession.Field<TextBox>(view, "textBoxTaxPercent").Text = taxPercent.ToString();
			BillSession.Field<Button>(view, "buttonCalculate").PerformClick();
			row["CURRENCY"] = "EUR";
			row["ISSUE_DATE"] = DateTime.Today;
			row["BILL_STATUS"] = "OK";
			row["BILL_TITLE"] = title;
			form.InvokeMethod(form.Tabs("view"), TabBase.MethodType.Save);
			return form;
		}

		// Job 37: internal invoices (InternalBillManager, MainForm.StartInternalBillManager): an internal invoice
		// between two folders is a received invoice of the one and an issued invoice of the other; its items
		// (BillItems2, from the view's items button) make up its amounts.
		[Fact]
		public void AnInternalInvoiceIsAPairOfInvoicesWithItems()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int a = BillSession.NewFolder("Workshop " + tag), b = BillSession.NewFolder("Shop " + tag);
				InternalBillManager form = NewInternalBill(() => MainForm.Instance.StartInternalBillManager(), "Parts " + tag, a, b, DBNull.Value, DBNull.Value, 100m, 27m);
				form.SelectTab("view");
				BillSession.OnScreen(BillSession.Field<Control>(form, "view"), form, "internalView");
				BillSession.Pump();
				Assert.True(BillSession.Ink(BillSession.Field<Control>(BillSession.Field<Control>(form, "internalView"), "labelStatus")) > 0, "no status label seen");
				Assert.Equal(DateTime.Today.ToShortDateString(), BillSession.Field<Control>(BillSession.Field<Control>(form, "internalView"), "dateTimePickerIssue").Text);

				DataTable pair = BillSession.Rows("SELECT PROJECT_ID, BILL_DIRECTION, GROSS_SUM, INTERNAL_MODE FROM BILLS WHERE BILL_TITLE = :1 ORDER BY BILL_ID", "Parts " + tag);
				Assert.True(pair.Rows.Count == 2, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { a + " INCOMING", b + " OUTGOING" }, pair.Rows.Cast<DataRow>().Select(r => r["PROJECT_ID"] + " " + r["BILL_DIRECTION"]));
				Assert.All(pair.Rows.Cast<DataRow>(), r => Assert.Equal(new object[] { "#INTERNAL_INVOICE", 127m }, new[] { r["INTERNAL_MODE"], r["GROSS_SUM"] }));

				BillSession.NewItem("Screw " + tag, 2m, 27m);
				int nut = BillSession.NewItem("Nut " + tag, 3m, 27m);
				AddInternalItem(form, "Screw " + tag, 100m);

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(1L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM BILL_ITEMS I JOIN BILLS B ON B.BILL_ID = I.BILL_ID WHERE B.BILL_TITLE = :1", "Parts " + tag)));
				Assert.Equal(new[] { 254m, 254m }, BillSession.Rows("SELECT GROSS_SUM FROM BILLS WHERE BILL_TITLE = :1", "Parts " + tag).Rows.Cast<DataRow>().Select(r => (decimal)r[0]));
				// The stored line takes another item (it keeps its price).
				EnterInternalItems(form, grid => PickItem(grid.DataRows[0], "Nut " + tag));
				Assert.Equal(nut, Convert.ToInt32(BillSession.Scalar("SELECT MIN(I.ITEM_ID) FROM BILL_ITEMS I JOIN BILLS B ON B.BILL_ID = I.BILL_ID WHERE B.BILL_TITLE = :1", "Parts " + tag)));

				// One within a single folder is refused; Undo drops the unsaved row: the next Save has nothing to refuse.
				form = NewInternalBill(() => MainForm.Instance.StartInternalBillManager(), "Same " + tag, a, a, DBNull.Value, DBNull.Value, 10m, 0m);
				Assert.Contains(BillSession.Dialogs, d => d.Contains("BILL-049"));
				form.UndoEvent(form, EventArgs.Empty);
				BillSession.Dialogs.Clear();
				form.SaveEvent(form, EventArgs.Empty);
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Job 37, insert: MainForm.StartInternalBillInsert opens the manager on a new internal invoice.
		[Fact]
		public void AnInternalInvoiceIsEnteredFromTheInsertStart()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int a = BillSession.NewFolder("Lab " + tag), b = BillSession.NewFolder("Office " + tag);
				NewInternalBill(() => MainForm.Instance.StartInternalBillInsert(), "Service " + tag, a, b, DBNull.Value, DBNull.Value, 10m, 0m);

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { "#INTERNAL_INVOICE", "#INTERNAL_INVOICE" }, BillSession.Rows("SELECT INTERNAL_MODE FROM BILLS WHERE BILL_TITLE = :1", "Service " + tag).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
			});
		}

		// Job 38: internal transfers (InternalBillManager "#INTERNAL_TRANSFER", MainForm.StartInternalTransferManager):
		// money moved from one bank account to another is booked out of the one and into the other.
		[Fact]
		public void AnInternalTransferMovesMoneyBetweenBankAccounts()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int from = BillSession.NewBankAccount("From " + tag, "EUR"), to = BillSession.NewBankAccount("To " + tag, "EUR");
				NewInternalBill(() => MainForm.Instance.StartInternalTransferManager(), "Transfer " + tag, null, null, from, to, 300m, 0m);
				NewInternalBill(() => MainForm.Instance.StartInternalTransferInsert(), "Back " + tag, null, null, to, from, 100m, 0m);

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { 300m, 100m }, new[] { "COMPUTED_OUTGOINGS", "COMPUTED_INCOMINGS" }.Select(c => (decimal)BillSession.Scalar("SELECT " + c + " FROM V_SEC_BANK_ACCOUNTS WHERE BANK_ACCOUNT_ID = :1", from)));
				Assert.Equal(new[] { 100m, 300m }, new[] { "COMPUTED_OUTGOINGS", "COMPUTED_INCOMINGS" }.Select(c => (decimal)BillSession.Scalar("SELECT " + c + " FROM V_SEC_BANK_ACCOUNTS WHERE BANK_ACCOUNT_ID = :1", to)));
				// Kept under the two bank accounts (folders), not under a folder the view doesn't show.
				Assert.Equal(new[] { from, to }, BillSession.Rows("SELECT PROJECT_ID FROM BILLS WHERE BILL_TITLE = :1 ORDER BY BILL_ID", "Transfer " + tag).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
			});
		}

		// Job 38, refused: a transfer to the same bank account is not saved.
		[Fact]
		public void ATransferToTheSameBankAccountIsRefused()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int account = BillSession.NewBankAccount("Only " + tag, "EUR");
				NewInternalBill(() => MainForm.Instance.StartInternalTransferInsert(), "Loop " + tag, null, null, account, account, 10m, 0m);

				Assert.Contains(BillSession.Dialogs, d => d.Contains("BILL-077") && d.Contains("same"));
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM BILLS WHERE BILL_TITLE = :1", "Loop " + tag)));
			});
		}

		/// <summary>Opens the item lines of the internal view's bill (its "Tételek" button: BillItems2), enters them and saves.</summary>
		private static void EnterInternalItems(InternalBillManager form, Action<CSDataGrid> enter)
		{
			BillSession.WhenShown[typeof(BillItems2)] = f =>
			{
				enter(BillSession.Field<CSDataGrid>(BillSession.Field<Control>(f, "itemList"), "gridControlItems"));
				((BillItems2)f).SaveDataSet(f, EventArgs.Empty);
			};
			BillSession.Field<Button>(BillSession.Field<CSInternalView>(form, "internalView"), "buttonBilltems").PerformClick();
			BillSession.Check();
		}

		/// <summary>Picks the catalogue item from the list of the Item cell's editor, as the grid hands it to the user.</summary>
		private static void PickItem(Xceed.Grid.CellRow row, string name)
		{
			Xceed.Grid.Cell cell = row.Cells["ITEM_ID"];
			cell.EnterEdit();
			ComboBox editor = (ComboBox)cell.CellEditor;
			editor.SelectedIndex = editor.FindStringExact(name);
			cell.LeaveEdit(true);
		}

		/// <summary>A new item line: the item picked (its price and tax come from the catalogue), the units typed.</summary>
		private static void AddInternalItem(InternalBillManager form, string name, decimal units)
		{
			EnterInternalItems(form, grid =>
			{
				grid.InsertionRow.BeginEdit();
				PickItem(grid.InsertionRow, name);
				grid.InsertionRow.Cells["UNITS"].Value = units;
				grid.InsertionRow.EndEdit();
			});
		}

		/// <summary>Units of the item left in the folder, as the stock list (ITEM_FILTER's view) reads them.</summary>
		private static decimal Stock(int folder, int item)
		{
			object left = BillSession.Scalar("SELECT MAX(REMAINING_UNITS) FROM V_SEC_STOCK_ITEMS WHERE PROJECT_ID = :1 AND ITEM_ID = :2", folder, item);
			return left == DBNull.Value ? 0m : (decimal)left;
		}

		// Jobs 41 and 40: a stock movement (MainForm.StartInternalItemTranslocationInsert, InternalBillManager
		// "#INTERNAL_ITEM_TRANSLOCATION") takes items from one stock folder to another; "Move Inventory"
		// (TranslocationManager) lists and changes the movements; the inventory explorer (ItemExplorer) shows
		// the items of the folder chosen in its tree.
		[Fact]
		public void StockMovesBetweenFoldersAndTheInventoryExplorerShowsIt()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				string supplier = BillSession.NewPartner("Stock " + tag);
				int store = BillSession.NewFolder("Store " + tag), shop = BillSession.NewFolder("Shop " + tag), outlet = BillSession.NewFolder("Outlet " + tag);
				int chair = BillSession.NewItem("Chair " + tag, 5m, 27m);
				int bought = BillSession.NewInvoice(store, "INCOMING", supplier, 0m, 27m);
				object line = DBNull.Value;
				DataLayer.Instance.InsertBillItem(ref line, bought, store, chair, "Chair " + tag, 10m, 5m, 27m);
				DataLayer.Instance.CommitBillItemChanges(bought);
				Assert.Equal(10m, Stock(store, chair));

				InternalBillManager move = NewInternalBill(() => MainForm.Instance.StartInternalItemTranslocationInsert(), "Move " + tag, store, shop, DBNull.Value, DBNull.Value, 0m, 0m);
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				AddInternalItem(move, "Chair " + tag, 4m);
				Assert.Equal(new[] { 6m, 4m }, new[] { Stock(store, chair), Stock(shop, chair) });

				// Move Inventory: the movement is listed (from the store to the shop); sending it to the outlet instead
				// moves the stock there.
				MainForm.Instance.StartInternalItemTranslocationManager();
				TranslocationManager manager = BillSession.Mdi<TranslocationManager>();
				manager.InvokeMethod(manager.Tabs("list"), TabBase.MethodType.Requery);
				DataRow movement = manager.io.dataset.Tables[0].Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["ITEM_ID"]) == chair);
				Assert.Equal(new[] { store, shop }, new[] { Convert.ToInt32(movement["L_PROJECT_ID"]), Convert.ToInt32(movement["R_PROJECT_ID"]) });
				movement["R_PROJECT_ID"] = outlet;
				manager.SaveDataSet(manager, EventArgs.Empty);
				Assert.True(manager.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { 6m, 0m, 4m }, new[] { Stock(store, chair), Stock(shop, chair), Stock(outlet, chair) });

				// Inventory explorer: the outlet's items.
				MainForm.Instance.StartItemManager();
				ItemExplorer explorer = BillSession.Mdi<ItemExplorer>();
				BillSession.Field<CSProjectSelector>(explorer, "csProjectSelectorItemExplorer").SelectedProjectId = outlet;
				BillSession.Pump();
				DataTable listed = explorer.io.dataset.Tables["items"];
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(new[] { chair + "=4" }, listed.Rows.Cast<DataRow>().Select(r => r["ITEM_ID"] + "=" + Convert.ToDecimal(r["REMAINING_UNITS"]).ToString("0.##")));
			});
		}

		// Job 59: toolbar "Export to MS Excel (.csv)" on the invoice list (BillManager.ExportList ->
		// CSBillsList.Export2Excel): the received and the issued invoices each go to a .csv file named after
		// the filter, in the user's documents folder.
		[Fact]
		public void TheInvoiceListIsExportedToCsvFiles()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Csv " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				BillSession.NewInvoice(folder, "INCOMING", partner, 11m, 0m);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 22m, 0m);
				BillSession.TitleFilter("Test " + partner);
				BillManager form = (BillManager)MainForm.Instance.StartBillManager();
				BillSession.ShowList(form);
				// Mono reads the documents folder once ($HOME), so the files are found by the filter's name there.
				string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				form.ExcelEvent(form, EventArgs.Empty);

				string[] files = System.IO.Directory.GetFiles(documents, "*Test " + partner + "*.csv").OrderBy(f => f).ToArray();
				string[] texts = files.Select(System.IO.File.ReadAllText).ToArray();
				foreach (string file in files)
					System.IO.File.Delete(file);
				Assert.Equal(2, files.Length);
				Assert.Contains("Issued Invoices", files[0]);
				Assert.Contains("Received Invoices", files[1]);
				Assert.Contains("Test " + partner, texts[0]);
				Assert.Contains("22", texts[0]);
				Assert.Contains("11", texts[1]);
			});
		}

		// Job 60: toolbar "Print Preview" on the invoice list -> the grids' print preview of the invoices.
		[Fact]
		public void TheInvoiceListHasAPrintPreview()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Preview " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 10m, 0m);
				BillSession.TitleFilter("Test " + partner);
				BillManager form = (BillManager)MainForm.Instance.StartBillManager();
				BillSession.ShowList(form);
				var pages = new List<int>();
				var previews = new HashSet<Form>();
				Action<Form> drawPages = null;
				drawPages = f =>
				{
					// Both grids (received, issued) are previewed, one window each.
					BillSession.WhenShown[typeof(PrintPreviewDialog)] = drawPages;
					// A window still up on a later tick ("No printers are installed." holds it open) is counted once.
					if (!previews.Add(f))
						return;
					// No printer here: the document's pages are drawn on a bitmap as the preview draws them.
					System.Drawing.Printing.PrintDocument document = ((PrintPreviewDialog)f).Document;
					MethodInfo begin = typeof(System.Drawing.Printing.PrintDocument).GetMethod("OnBeginPrint", BindingFlags.Instance | BindingFlags.NonPublic);
					MethodInfo page = typeof(System.Drawing.Printing.PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
					begin.Invoke(document, new object[] { new System.Drawing.Printing.PrintEventArgs() });
					using (var bitmap = new System.Drawing.Bitmap(850, 1100))
					using (var g = System.Drawing.Graphics.FromImage(bitmap))
					{
						int n = 0;
						System.Drawing.Printing.PrintPageEventArgs args;
						do
						{
							args = new System.Drawing.Printing.PrintPageEventArgs(g, new System.Drawing.Rectangle(50, 50, 750, 1000), new System.Drawing.Rectangle(0, 0, 850, 1100), null);
							page.Invoke(document, new object[] { args });
							n++;
						}
						while (args.HasMorePages && n < 50);
						pages.Add(n);
					}
				};
				BillSession.WhenShown[typeof(PrintPreviewDialog)] = drawPages;
				form.PrintPreviewEvent(form, EventArgs.Empty);
				BillSession.Pump();
				BillSession.WhenShown.Remove(typeof(PrintPreviewDialog));
				// Where the preview draws before the window is done with, a machine without a printer answers
				// "No printers are installed." and Mono leaves its hidden "Printing" window open: closed here.
				foreach (Form printing in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "PrintingDialog").ToArray())
					printing.Dispose();
				BillSession.Check();

				Assert.All(BillSession.Dialogs, d => Assert.Contains("No printers are installed.", d));
				Assert.Equal(2, pages.Count);
				Assert.All(pages, n => Assert.True(n >= 1));
			});
		}

		// Job 61: the record toolbar on the invoice view (BillManager): navigation, copy, new + undo, delete,
		// save, and the precision buttons.
		[Fact]
		public void TheRecordToolbarWorksOnTheInvoiceView()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Toolbar " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int first = BillSession.NewInvoice(folder, "OUTGOING", partner, 10m, 0m);
				int second = BillSession.NewInvoice(folder, "OUTGOING", partner, 20m, 0m);
				int third = BillSession.NewInvoice(folder, "OUTGOING", partner, 30m, 0m);
				BillManager form = BillSession.OpenInManager(first, "Test " + partner);
				Func<int> current = () => Convert.ToInt32(form.financialView.CurrentRow["BILL_ID"]);
				form.MoveLastEvent(form, EventArgs.Empty);
				int last = current();
				form.MoveFirstEvent(form, EventArgs.Empty);
				int top = current();
				form.MoveNextEvent(form, EventArgs.Empty);
				int next = current();
				form.MovePrevEvent(form, EventArgs.Empty);
				Assert.Equal(new[] { first, second, third }, new[] { top, next, last }.OrderBy(id => id));
				Assert.Equal(top, current());

				// Copy: a new invoice like the current one, saved with its own serial number.
				form.CopyEvent(form, EventArgs.Empty);
				Assert.Equal(DataRowState.Added, form.financialView.CurrentRow.RowState);
				form.SaveEvent(form, EventArgs.Empty);
				Assert.True(form.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(4L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(DISTINCT BILL_GENERATED_SERIAL_NUMBER) FROM BILLS WHERE BILL_TITLE = :1", "Test " + partner)));

				// New adds an invoice row; Undo takes back a change of a stored invoice.
				int rows = form.io.dataset.Tables["invoices"].Rows.Count;
				form.NewEvent(form, EventArgs.Empty);
				Assert.Equal(rows + 1, form.io.dataset.Tables["invoices"].Rows.Count);
				form.DeleteEvent(form, EventArgs.Empty);
				Assert.Equal(rows, form.io.dataset.Tables["invoices"].Rows.Count);
				form.MoveFirstEvent(form, EventArgs.Empty);
				string title = form.financialView.CurrentRow["BILL_TITLE"].ToString();
				form.financialView.CurrentRow["BILL_TITLE"] = "changed";
				form.UndoEvent(form, EventArgs.Empty);
				Assert.Equal(title, form.financialView.CurrentRow["BILL_TITLE"]);

				// Delete the current invoice, then Save.
				form.MoveFirstEvent(form, EventArgs.Empty);
				int deleted = current();
				form.DeleteEvent(form, EventArgs.Empty);
				form.SaveEvent(form, EventArgs.Empty);
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM BILLS WHERE BILL_ID = :1", deleted)));

				// Precision of the amounts shown.
				int digits = Settings.Instance.CurrencyDigits;
				form.SelectTab("list");
				form.MinusDigitEvent(form, EventArgs.Empty);
				Assert.Equal(Math.Max(digits - 1, 0), Settings.Instance.CurrencyDigits);
				form.PlusDigitEvent(form, EventArgs.Empty);
				Assert.Equal(Math.Max(digits - 1, 0) + 1, Settings.Instance.CurrencyDigits);
				Settings.Instance.CurrencyDigits = digits;
			});
		}

		// Job 61, currency combo: USD lists the invoice in USD by the ratios valid on its issue date (GBP, without
		// a ratio then, no amount), "Saját" in its own currency again. Saving in USD keeps the stored amounts and
		// currencies (invoice, bank account, transaction) and stores the rest.
		[Fact]
		public void TheCurrencyComboShowsTheInvoicesInTheChosenCurrency()
		{
			BillSession.Run(() =>
			{
				BillSession.Scalar("DELETE FROM CURRENCY_RATIOS WHERE CURRENCY IN ('EUR', 'USD', 'GBP')");
				BillSession.Scalar("INSERT INTO CURRENCY_RATIOS (CURRENCY, RATIO_DATE, RATIO) VALUES ('EUR', DATE '2020-01-01', 400), "
					+ "('USD', DATE '2020-01-01', 320), ('USD', DATE '2999-01-01', 1), ('GBP', DATE '2999-01-01', 500)");
				string partner = BillSession.NewPartner("Currency " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner), other = BillSession.NewFolder("Other " + partner), account = BillSession.NewBankAccount(partner, "EUR");
				int bill = BillSession.NewInvoice(folder, "OUTGOING", partner, 100m, 0m);
				int transaction = BillSession.NewTransaction(folder, other, "OUTGOING", "Test " + partner, 50m, DateTime.Today);
				BillSession.TitleFilter("Test " + partner);
				BillManager form = (BillManager)MainForm.Instance.StartBillManager();
				BillSession.ShowList(form);
				var currencies = BillSession.Field<Xceed.SmartUI.Controls.ToolBar.ComboBoxTool>(form, "comboboxCurrencies");
				Func<string, object[]> choose = text =>
				{
					currencies.SelectedItem = currencies.Items.Cast<Xceed.SmartUI.SmartItem>().First(i => i.Text == text);
					DataRow row = form.io.dataset.Tables["invoices"].Rows[0];
					return new[] { row["GROSS_SUM"], row["CURRENCY"] };
				};
				Assert.Equal(new object[] { DBNull.Value, "GBP" }, choose("GBP"));
				Assert.Equal(new object[] { 125m, "USD" }, choose("USD"));
				form.io.dataset.Tables["invoices"].Rows[0]["REMARK"] = "typed";
				form.SaveEvent(form, EventArgs.Empty);
				Assert.True(form.io.saveSuccess, string.Join(" | ", BillSession.Dialogs));
				DataLayer.Instance.UpdateBankAccount(account, DBNull.Value, "USD", 0m);
				DataLayer.Instance.UpdateTransaction(transaction, folder, other, "OUTGOING", "OK", DBNull.Value, DBNull.Value, "Test " + partner, DateTime.Today, "USD", "USD", 62.5m, 62.5m, DBNull.Value, "typed",
					DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
				Assert.Equal("100.00 EUR typed|0.00 EUR|50.00 EUR 50.00 EUR typed", BillSession.Scalar("SELECT (SELECT ROUND(GROSS_SUM, 2) || ' ' || CURRENCY || ' ' || REMARK "
					+ "FROM BILLS WHERE BILL_ID = :1) || '|' || (SELECT ROUND(ACTUAL_BALANCE, 2) || ' ' || BANK_ACCOUNT_CURRENCY FROM PROJECTS WHERE PROJECT_ID = :2) || '|' || "
					+ "(SELECT ROUND(GROSS_SUM, 2) || ' ' || CURRENCY || ' ' || ROUND(COUNTER_GROSS_SUM, 2) || ' ' || COUNTER_CURRENCY || ' ' || REMARK FROM BILLS WHERE BILL_ID = :3)",
					bill, account, transaction));
				Assert.Equal(new object[] { 100m, "EUR" }, choose(Log.Instance.GetClientMessage("Saját")));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Job 62: saved filters on the invoice manager's filter tab: new, save, copy, delete.
		[Fact]
		public void InvoiceFiltersAreMadeSavedCopiedAndDeleted()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				BillManager form = (BillManager)MainForm.Instance.StartBillManager();
				form.SelectTab("filter");
				form.NewEvent(form, EventArgs.Empty);
				Filter made = form.GetCurrentFilter();
				made.FilterName = "Mine " + tag;
				CSFinancialFilter2 editor = BillSession.Field<CSFinancialFilter2>(form, "financialFilter");
				RadioButton incoming = BillSession.Field<RadioButton>(editor, "radioButtonIncoming");
				incoming.Checked = true;
				BillSession.Call(editor, "radioButtonDirection_Click", incoming, EventArgs.Empty);
				form.SaveEvent(form, EventArgs.Empty);
				Assert.True(made.FilterId > 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal("Mine " + tag, BillSession.Scalar("SELECT FILTER_NAME FROM FILTERS WHERE FILTER_ID = :1", made.FilterId));

				form.CopyEvent(form, EventArgs.Empty);
				Filter copy = form.GetCurrentFilter();
				Assert.NotSame(made, copy);
				copy.FilterName = "Copy " + tag;
				form.SaveEvent(form, EventArgs.Empty);
				Assert.NotEqual(made.FilterId, copy.FilterId);
				Assert.Contains("BILL_DIRECTION", BillSession.Scalar("SELECT F.FILTER AS X FROM FILTERS F WHERE F.FILTER_ID = :1", copy.FilterId).ToString());

				BillSession.Dialogs.Clear();
				form.DeleteEvent(form, EventArgs.Empty);
				Assert.True(BillSession.Dialogs.Count == 1 && BillSession.Dialogs[0].Contains("delete the current filter"), string.Join(" | ", BillSession.Dialogs));
				Assert.NotEqual("Copy " + tag, BillSession.Field<Control>(form, "comboBoxFilter").Text);
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM FILTERS WHERE FILTER_ID = :1", copy.FilterId)));
				Assert.Equal(1L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM FILTERS WHERE FILTER_ID = :1", made.FilterId)));
			});
		}

		// Filters: a hidden condition (the invoice ids a drill-down or the wizard sets) stays when a window's
		// filter editor takes the filter, and limits the list; so does an amount range.
		[Fact]
		public void HiddenConditionsSurviveTheFilterEditor()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Hidden " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int wanted = BillSession.NewInvoice(folder, "OUTGOING", partner, 1m, 0m);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 2m, 0m);
				FinancialFilter f = BillSession.TitleFilter("Test " + partner);
				f.SetListCondition("BILL_ID", new ArrayList(new object[] { wanted }), new ArrayList(new object[] { wanted }), "N");
				// An amount range keeps its bounds too, one that reads like a date as well.
				f.SetRangeCondition("NET_SUM", "0", "1.5", "N");
				f.SetListCondition("CURRENCY", new ArrayList(new object[] { "EUR" }), new ArrayList(new object[] { "EUR" }), "N");

				BillManager form = (BillManager)MainForm.Instance.StartBillManager();
				BillSession.ShowList(form);

				Assert.NotNull(form.GetCurrentFilter().GetCondition("BILL_ID"));
				Assert.Equal("1.5", form.GetCurrentFilter().GetCondition("NET_SUM").HValue);
				Assert.Equal(new[] { wanted }, form.io.dataset.Tables["invoices"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
				// A text condition visited after a combo one shows its text, not through the combo's lookup.
				Xceed.Grid.GridControl conditions = BillSession.Field<Xceed.Grid.GridControl>(BillSession.Field<CSConditionList>(BillSession.Field<CSFilter>(form, "csFilter"), "conditionList"), "gridControl");
				Func<string, Xceed.Grid.CellRow> row = column => conditions.DataRows.Cast<Xceed.Grid.CellRow>().First(r => column.Equals(r.ParentGroup.Key));
				conditions.CurrentRow = row("Currency");
				conditions.CurrentRow = row("Title");
				Assert.IsNotType<CSFilterComboBox>(row("Title").Cells["L_VALUE"].CellViewer);
			});
		}

		// Invoice amounts: gross = net + tax and tax = net x tax %; a saved invoice whose amounts disagree is
		// refused (BILL-028), and the view's calculator derives the missing amounts from any two.
		[Fact]
		public void InvoiceAmountsMustAgreeAndTheCalculatorDerivesThem()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Amounts " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				object serial;
				Exception refused = Record.Exception(() => DataLayer.Instance.InsertBill(folder, "OUTGOING", "OK", partner, "X-1", out serial, "Wrong " + partner,
					DateTime.Today, DateTime.Today, DateTime.Today.AddDays(8), DBNull.Value, DateTime.Today, 100m, 130m, 27m, 27m, DBNull.Value, "EUR", DBNull.Value));
				Assert.Contains("BILL-028", refused.Message);
				Exception early = Record.Exception(() => DataLayer.Instance.InsertBill(folder, "OUTGOING", "OK", partner, "X-2", out serial, "Early " + partner,
					DateTime.Today, DateTime.Today, DateTime.Today.AddDays(-1), DBNull.Value, DateTime.Today, 100m, 127m, 27m, 27m, DBNull.Value, "EUR", DBNull.Value));
				Assert.Contains("BILL-008", early.Message);

				var net = new TextBox { Text = "0" };
				var gross = new TextBox { Text = "127" };
				var tax = new TextBox { Text = "0" };
				var percent = new TextBox { Text = "27" };
				Assert.True(InvoiceIO.CalculateAmounts(net, gross, tax, percent, false));
				Assert.Equal(new[] { 100m, 27m }, new[] { Convert.ToDecimal(net.Text), Convert.ToDecimal(tax.Text) });
				net.Text = "200"; gross.Text = "0"; tax.Text = "54"; percent.Text = "0";
				Assert.True(InvoiceIO.CalculateAmounts(net, gross, tax, percent, false));
				Assert.Equal(new[] { 254m, 27m }, new[] { Convert.ToDecimal(gross.Text), Convert.ToDecimal(percent.Text) });
				net.Text = "0"; gross.Text = "0"; tax.Text = "0"; percent.Text = "0";
				Assert.False(InvoiceIO.CalculateAmounts(net, gross, tax, percent, false));
			});
		}

		// Job 19: Számla Menedzser -> MainForm.StartBillManager: filter, invoice list, one invoice in the view.
		[Fact]
		public void InvoiceManagerListsTheFiltersInvoicesAndOpensOneInTheView()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Manager " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int id = BillSession.NewInvoice(folder, "OUTGOING", partner, 200m, 27m);
				// The current filter is of the shape the periodical invoices wizard's "View" makes: folder and title pattern.
				FinancialFilter filter = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
				filter.IsFavorite = true;
				filter.SetListCondition("PROJECT_ID", new ArrayList { folder }, new ArrayList { folder }, "N");
				filter.SetListCondition("BILL_TITLE", new ArrayList { "Test Manager%" }, new ArrayList { "Test Manager%" }, "N");
				filter.FilterName = "Test Manager%";
				filter.MatchLabels();
				Settings.Instance.SetCurrentFilterID(filter.FilterType, filter.FilterId);

				BillManager form = (BillManager)MainForm.Instance.StartBillManager();
				BillSession.ShowList(form);
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				DataTable invoices = form.io.dataset.Tables["invoices"];
				Assert.Equal(1, invoices.Rows.Count);
				Assert.Equal(id, Convert.ToInt32(invoices.Rows[0]["BILL_ID"]));
				Assert.Equal(254m, invoices.Rows[0]["GROSS_SUM"]);

				BillSession.Call(form, "financialList_RowSelector_DoubleClick", form, new RowSelector_DoubleClickEventArgs(invoices.Rows[0], null));
				Assert.Equal("view", BillSession.Field<TabControl>(form, "tabControl").SelectedTab.Name);
				Assert.Equal(id, Convert.ToInt32(form.financialView.CurrentRow["BILL_ID"]));
			});
		}

		// Job 21: Számla Lista -> MainForm.StartBillList (BillList2): the plain list of the current filter.
		[Fact]
		public void InvoiceListShowsTheCurrentFiltersInvoices()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("List " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				BillSession.NewInvoice(folder, "INCOMING", partner, 10m, 0m);
				BillSession.NewInvoice(folder, "OUTGOING", partner, 20m, 0m);
				BillSession.TitleFilter("Test " + partner);

				BillList2 form = (BillList2)MainForm.Instance.StartBillList();
				BillSession.ShowList(form);

				DataTable invoices = form.io.dataset.Tables["invoices"];
				Assert.Equal(2, invoices.Rows.Count);
				Assert.Null(form.GetTabPage("view"));
				Assert.Equal(new[] { "INCOMING", "OUTGOING" }, invoices.Rows.Cast<DataRow>().Select(r => r["BILL_DIRECTION"].ToString()).OrderBy(d => d));
				BillSession.OnScreen(form.GetTabPage("list"), BillSession.Field<CSBillsList>(form, "financialList"), "gridControlIncoming", "gridControlOutgoing");

				// A double click opens the invoice in BillView2, its partner seen in the partner box.
				string shown = null;
				int ink = 0;
				BillSession.WhenShown[typeof(BillView2)] = f =>
				{
					BillSession.Pump();
					CSComboBox box = BillSession.Field<CSComboBox>(((BillView2)f).financialView, "comboBoxPartner");
					shown = box.Text;
					ink = BillSession.Ink(box);
				};
				BillSession.Call(form, "financialList_RowSelector_DoubleClick", form, new RowSelector_DoubleClickEventArgs(invoices.Rows[0], null));
				BillSession.Check();
				Assert.Equal(partner, shown);
				Assert.True(ink > 0, "no text seen in the partner box");
			});
		}

		// Job 20: Számla Explorer -> MainForm.StartBillExplorer: the invoices of the folder chosen in the tree.
		[Fact]
		public void InvoiceExplorerShowsTheInvoicesOfTheChosenFolder()
		{
			BillSession.Run(() =>
			{
				string partner = BillSession.NewPartner("Explorer " + BillSession.Tag());
				int folder = BillSession.NewFolder(partner);
				int id = BillSession.NewInvoice(folder, "OUTGOING", partner, 30m, 5m);

				MainForm.Instance.StartBillExplorer();
				BillExplorer2 form = BillSession.Mdi<BillExplorer2>();
				BillSession.Field<CSProjectSelector>(form, "csProjectSelectorExplorer").SelectedProjectId = folder;
				BillSession.Pump();

				DataTable invoices = form.io.dataset.Tables["invoices"];
				Assert.Equal(new[] { id }, invoices.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["BILL_ID"])));
				BillSession.OnScreen(form.GetTabPage("list"), BillSession.Field<CSBillsList>(form, "financialList"), "gridControlIncoming", "gridControlOutgoing");

				// A double click opens the invoice in BillView2 on the explorer's data; "Analytics" evaluates the folder.
				var opened = new List<object>();
				BillSession.WhenShown[typeof(BillView2)] = f => opened.Add(((BillView2)f).financialView.CurrentRow["BILL_ID"]);
				BillSession.Call(form, "financialList_RowSelector_DoubleClick", form, new RowSelector_DoubleClickEventArgs(invoices.Rows[0], null));
				BillSession.Check();
				Assert.Equal(new[] { id }, opened.Select(Convert.ToInt32));
				form.SelectTab("list");
				form.AnalyticsEvent(form, EventArgs.Empty);
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}
	
		// Every window of the module opens from its MainForm start without an error (ManifestForm only logs
		// a failing constructor, so the error log is read too).
		[Fact]
		public void EveryBillWindowOpensFromItsStart()
		{
			BillSession.Run(() =>
			{
				MainForm m = MainForm.Instance;
				var starts = new List<Tuple<string, Type, Action>>
				{
					Tuple.Create("StartBillInsert", typeof(BillInsert2), (Action)(() => m.StartBillInsert(new object[] { "INCOMING" }))),
					Tuple.Create("StartBillNewWizard", typeof(BillWizard), (Action)(() => m.StartBillNewWizard())),
					Tuple.Create("StartBillManager", typeof(BillManager), (Action)(() => m.StartBillManager())),
					Tuple.Create("StartBillExplorer", typeof(BillExplorer2), (Action)(() => m.StartBillExplorer())),
					Tuple.Create("StartBillList", typeof(BillList2), (Action)(() => m.StartBillList())),
					Tuple.Create("StartBillFilterWizard", typeof(BillFilterWizard), (Action)(() => m.StartBillFilterWizard())),
					Tuple.Create("StartBillMove", typeof(BillMove), (Action)(() => m.StartBillMove())),
					Tuple.Create("StartPeriodicalBills", typeof(BillPeriodical), (Action)(() => m.StartPeriodicalBills())),
					Tuple.Create("StartDashboard", typeof(BillDashboard), (Action)(() => m.StartDashboard())),
					Tuple.Create("StartSupplierForm", typeof(SupplierForm), (Action)(() => m.StartSupplierForm())),
					Tuple.Create("StartNewPayment", typeof(BulkPaymentInsert), (Action)(() => m.StartNewPayment())),
					Tuple.Create("StartPaymentList", typeof(BulkPaymentList), (Action)(() => m.StartPaymentList())),
					Tuple.Create("StartTransationManager", typeof(JournalManager), (Action)(() => m.StartTransationManager())),
					Tuple.Create("StartJournalExplorer", typeof(JournalExplorer), (Action)(() => m.StartJournalExplorer())),
					Tuple.Create("StartPeriodicalTransactions", typeof(JournalPeriodical), (Action)(() => m.StartPeriodicalTransactions())),
					Tuple.Create("StartInternalBillManager", typeof(InternalBillManager), (Action)(() => m.StartInternalBillManager())),
					Tuple.Create("StartInternalBillInsert", typeof(InternalBillManager), (Action)(() => m.StartInternalBillInsert())),
					Tuple.Create("StartInternalTransferManager", typeof(InternalBillManager), (Action)(() => m.StartInternalTransferManager())),
					Tuple.Create("StartInternalTransferInsert", typeof(InternalBillManager), (Action)(() => m.StartInternalTransferInsert())),
					Tuple.Create("StartItemManager", typeof(ItemExplorer), (Action)(() => m.StartItemManager())),
					Tuple.Create("StartInternalItemTranslocationManager", typeof(TranslocationManager), (Action)(() => m.StartInternalItemTranslocationManager())),
					Tuple.Create("StartInternalItemTranslocationInsert", typeof(InternalBillManager), (Action)(() => m.StartInternalItemTranslocationInsert())),
				};
				var failed = new List<string>();
				foreach (var start in starts)
				{
					BillSession.Dialogs.Clear();
					long lastError = Convert.ToInt64(BillSession.Scalar("SELECT COALESCE(MAX(TRACELOG_ID), 0) FROM CLIENT_TRACELOG WHERE TRACE_TYPE <> 'I'"));
					bool shown = false;
					BillSession.WhenShown[start.Item2] = f => shown = true;
					start.Item3();
					BillSession.Pump();
					shown |= MainForm.Instance.MdiChildren.Any(f => f.GetType() == start.Item2);
					BillSession.WhenShown.Remove(start.Item2);
					object error = BillSession.Scalar("SELECT MAX(ERROR_MESSAGE) FROM CLIENT_TRACELOG WHERE TRACE_TYPE <> 'I' AND TRACELOG_ID > :1", lastError);
					if (!shown || BillSession.Dialogs.Count > 0 || error != DBNull.Value)
						failed.Add(start.Item1 + (shown ? "" : " (no window)") + " " + string.Join(" | ", BillSession.Dialogs) + " " + error);
					BillSession.CloseForms();
				}
				BillSession.Check();
				Assert.True(failed.Count == 0, string.Join("\n", failed));
			});
		}
	}
}
