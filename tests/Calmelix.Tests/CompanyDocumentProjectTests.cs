using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Forms;
using Xunit;

namespace Calmelix.Tests
{
	/// <summary>
	/// The program as users start it (new MainForm(): login, main window), with the SmartUI licence
	/// held by the test. The login form is filled with the seed administrator;
	/// messages the program shows are answered by Answer and kept in Messages.
	/// </summary>
	public class CalmelixProgram : IDisposable
	{
		private readonly ManualResetEvent ready = new ManualResetEvent(false);
		private readonly ManualResetEvent closed = new ManualResetEvent(false);
		public readonly List<string> Messages = new List<string>();
		public Func<string, DialogResult> Answer = delegate { return DialogResult.OK; };
		/// <summary>Fills a dialog the program opens (other than a message) as the user would.</summary>
		public Action<Form> Fill = delegate { };

		private SynchronizationContext previousContext;

		/// <summary>
		/// The program runs on ProgramRobot's thread (started by an empty run if need be): Mono's
		/// X11 driver is not safe with two threads showing windows at once.
		/// </summary>
		public CalmelixProgram()
		{
			Xceed.SmartUI.Licenser.LicenseHeld = true;
			ProgramRobot.Run(delegate { }, null);
			Control robot = (Control)typeof(ProgramRobot).GetField("invoker", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			robot.BeginInvoke((MethodInvoker)delegate
			{
				// Background work (the login's) reports to this thread: Mono's WinForms context posts
				// to the first thread that used WinForms, which may be another test's.
				previousContext = SynchronizationContext.Current;
				WindowsFormsSynchronizationContext.AutoInstall = false;
				SynchronizationContext.SetSynchronizationContext(new ThreadContext(robot));
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 100;
				timer.Tick += delegate { Watch(); };
				timer.Start();
				try
				{
					new MainForm();
				}
				finally
				{
					timer.Stop();
					SynchronizationContext.SetSynchronizationContext(previousContext);
					WindowsFormsSynchronizationContext.AutoInstall = true;
					closed.Set();
				}
			});
			Assert.True(ready.WaitOne(TimeSpan.FromSeconds(120)), "the main window did not open");
		}

		private void Watch()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form is LoginForm && form.Visible && form.Tag == null)
				{
					form.Tag = "filled";
					LoginForm login = (LoginForm)form;
					login.UserId = "admin";
					login.Password = "admin123";
					login.Datasource = "calmelix";
					((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
					return;
				}
				if (form is ErrorForm && form.Visible && form.Modal)
				{
					string text = form.Controls.Find("textboxErrorMessage", true)[0].Text;
					Messages.Add(text);
					form.DialogResult = Answer(text);
					return;
				}
				if (form.Visible && form.Modal && !(form is TabBase) && !(form is LoginForm) && form.GetType().Name != "LoginProgressForm")
				{
					if (form.Tag == null)
					{
						form.Tag = "filled";
						Fill(form);
						return;
					}
					Messages.Add(form.Text);
					form.DialogResult = Answer(form.Text);
					return;
				}
			}
			if (MainForm.Instance != null && MainForm.Instance.Visible)
				ready.Set();
		}

		/// <summary>Runs the action on the program's UI thread, as an event of its window would.</summary>
		public T Run<T>(Func<T> action)
		{
			return (T)MainForm.Instance.Invoke(action);
		}

		public void Run(Action action)
		{
			MainForm.Instance.Invoke(action);
		}

		/// <summary>Closes the main window (answering its question with Yes) and ends the program.</summary>
		public void Dispose()
		{
			Answer = delegate { return DialogResult.Yes; };
			MainForm.Instance.BeginInvoke(new MethodInvoker(MainForm.Instance.Close));
			closed.WaitOne(TimeSpan.FromSeconds(30));
			Xceed.SmartUI.Licenser.LicenseHeld = false;
		}
	}

	/// <summary>Posts to the thread of the given control.</summary>
	internal class ThreadContext : SynchronizationContext
	{
		private readonly Control control;

		public ThreadContext(Control control)
		{
			this.control = control;
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			control.BeginInvoke(d, state);
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			control.Invoke(d, state);
		}

		public override SynchronizationContext CreateCopy()
		{
			return this;
		}
	}

	[CollectionDefinition("Calmelix program", DisableParallelization = true)]
	public class CalmelixProgramCollection : ICollectionFixture<CalmelixProgram>
	{
	}

	[Collection("Calmelix program")]
	public class CompanyDocumentProjectTests
	{
		private readonly CalmelixProgram program;

		public CompanyDocumentProjectTests(CalmelixProgram program)
		{
			this.program = program;
		}

		/// <summary>One value the current user's session reads from the database.</summary>
		private object Scalar(string sql, params object[] values)
		{
			return program.Run(delegate
			{
				Oracle.DataAccess.Client.OracleCommand command = DataLayer.Instance.Command;
				command.CommandType = CommandType.Text;
				command.CommandText = sql;
				command.Parameters.Clear();
				for (int i = 0; i < values.Length; i++)
					command.Parameters.Add(new Oracle.DataAccess.Client.OracleParameter((i + 1).ToString(), values[i]));
				object value = command.ExecuteScalar();
				command.Parameters.Clear();
				return value;
			});
		}

		/// <summary>Types into the named text box of the control as a user would.</summary>
		private static void Type(Control parent, string name, string text)
		{
			Control box = parent.Controls.Find(name, true)[0];
			box.Focus();
			box.Text = text;
			// Tab to the next field: leaving the box hands its text to the bound row.
			box.Parent.SelectNextControl(box, true, true, true, true);
		}

		/// <summary>Types into a cell of the grid's insertion row as a user would.</summary>
		private static void TypeInNewRow(Control parent, string grid, string field, string text)
		{
			Calmelix.Core.Controls.CSDataGrid control = (Calmelix.Core.Controls.CSDataGrid)parent.Controls.Find(grid, true)[0];
			Xceed.Grid.Cell cell = control.InsertionRow.Cells[field];
			cell.EnterEdit();
			cell.CellEditor.Text = text;
			// Enter: the row is added to the grid's table.
			cell.LeaveEdit(true);
			control.InsertionRow.EndEdit();
		}

		private static void Click(Control parent, string name)
		{
			((Button)parent.Controls.Find(name, true)[0]).PerformClick();
		}

		private static void Close(TabBase form)
		{
			form.SaveOnClosing = false;
			form.Close();
		}

		// Job 14: partner manager; a new filter lists the partners, a partner with a contact is saved.
		[Fact]
		public void PartnerManagerSavesNewPartnerWithContact()
		{
			string name = "Partner " + Guid.NewGuid().ToString("N").Substring(0, 8);
			program.Run(delegate
			{
				Calmelix.Modules.Company.PartnerManager manager = (Calmelix.Modules.Company.PartnerManager)MainForm.Instance.StartPartnerManager();
				manager.SelectTab("filter");
				manager.NewEvent(manager, EventArgs.Empty);
				manager.SelectTab("view");
				manager.NewEvent(manager, EventArgs.Empty);
				Type(manager.theView, "textboxCompanyName", name);
				Type(manager.theView, "textboxNameOnBills", name + " Ltd.");
				Type(manager.theView, "textboxCity", "Szeged");
				Click(manager.theView, "buttonContactPersonNew");
				Type(manager.theView, "textboxContactPersonName", "Kovács Anna");
				manager.SaveEvent(manager, EventArgs.Empty);
				DataRow saved = manager.theView.CurrentRow;
				manager.NewEvent(manager, EventArgs.Empty);
				Type(manager.theView, "textboxCompanyName", name + " 2");
				Type(manager.theView, "textboxNameOnBills", name + " 2");
				Click(manager.theView, "buttonContactPersonNew");
				Type(manager.theView, "textboxContactPersonName", "Nagy Péter");
				manager.SaveEvent(manager, EventArgs.Empty);
				// Back on the first partner, its contact shows and takes what is typed.
				manager.theView.MoveToRow(saved);
				Assert.Equal("Kovács Anna", manager.theView.Controls.Find("textboxContactPersonName", true)[0].Text);
				Type(manager.theView, "textboxContactPersonPhone", "+36 62 123 456");
				manager.SaveEvent(manager, EventArgs.Empty);
				// A new partner is saved while the second partner's contact is deleted and not yet saved.
				manager.theView.MoveToRow(manager.theView.DataTable.Select("PARTNER_NAME = '" + name + " 2'")[0]);
				Click(manager.theView, "buttonContactPersonDelete");
				manager.NewEvent(manager, EventArgs.Empty);
				Type(manager.theView, "textboxCompanyName", name + " 3");
				Type(manager.theView, "textboxNameOnBills", name + " 3");
				manager.SaveEvent(manager, EventArgs.Empty);
				manager.SelectTab("list");
				Assert.Equal(1, manager.theList.DataTable.Select("PARTNER_NAME = '" + name + "'").Length);
				Close(manager);
			});
			Assert.Equal(1m, Scalar("SELECT COUNT(*) FROM V_SEC_PARTNERS WHERE PARTNER_NAME = :1", name + " 3"));
			Assert.Equal(0m, Scalar("SELECT COUNT(*) FROM V_SEC_CONTACTS WHERE CONTACT_NAME = 'Nagy Péter' AND PARTNER_ID = (SELECT PARTNER_ID FROM V_SEC_PARTNERS WHERE PARTNER_NAME = :1)", name + " 2"));
			object partnerId = Scalar("SELECT PARTNER_ID FROM V_SEC_PARTNERS WHERE PARTNER_NAME = :1", name);
			Assert.NotNull(partnerId);
			Assert.Equal("Szeged", Scalar("SELECT CITY FROM V_SEC_PARTNERS WHERE PARTNER_ID = :1", partnerId));
			Assert.Equal("+36 62 123 456", Scalar("SELECT PHONE FROM V_SEC_CONTACTS WHERE PARTNER_ID = :1 AND CONTACT_NAME = 'Kovács Anna'", partnerId));
		}

		// Job 13: new partner; the reduced partner screen opens on an empty partner and saves it.
		[Fact]
		public void NewPartnerScreenSavesThePartner()
		{
			string name = "New Partner " + Guid.NewGuid().ToString("N").Substring(0, 8);
			program.Run(delegate
			{
				Calmelix.Modules.Company.PartnerManager insert = (Calmelix.Modules.Company.PartnerManager)MainForm.Instance.StartPartnerInsert();
				Assert.Equal(1, insert.Controls.Find("tabControl", true)[0].Controls.Count);
				Type(insert.theView, "textboxCompanyName", name);
				Type(insert.theView, "textboxNameOnBills", name);
				Type(insert.theView, "textboxTaxNumber", "12345678-2-06");
				insert.SaveEvent(insert, EventArgs.Empty);
				Close(insert);
			});
			Assert.Equal("12345678-2-06", Scalar("SELECT TAX_NUMBER FROM V_SEC_PARTNERS WHERE PARTNER_NAME = :1", name));
		}

		// The screen opened with a partner's name edits that partner instead of making a new one.
		[Fact]
		public void PartnerScreenWithAKnownNameEditsThatPartner()
		{
			string name = "Known Partner " + Guid.NewGuid().ToString("N").Substring(0, 8);
			program.Run(delegate
			{
				DataLayer.Instance.F_INSERT_PARTNER(Settings.Instance.CurrentCompanyId, name, name, DBNull.Value, DBNull.Value, DBNull.Value,
					DBNull.Value, "Pécs", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
				DataPool.Instance.RequeryPartners();
				Calmelix.Modules.Company.PartnerManager insert = (Calmelix.Modules.Company.PartnerManager)MainForm.Instance.ManifestForm(
					"Calmelix.Modules.Company.PartnerInsert", "Calmelix.Modules.Company", true, true, new object[] { name });
				Assert.Equal("Pécs", insert.theView.CurrentRow["CITY"]);
				// The record toolbar's Undo (job 61) shows the stored city again at once.
				Type(insert.theView, "textboxCity", "Undo Village");
				insert.UndoEvent(insert, EventArgs.Empty);
				Assert.Equal("Pécs", insert.theView.Controls.Find("textboxCity", true)[0].Text);
				Type(insert.theView, "textboxCity", "Győr");
				insert.SaveEvent(insert, EventArgs.Empty);
				Close(insert);
			});
			Assert.Equal(1m, Scalar("SELECT COUNT(*) FROM V_SEC_PARTNERS WHERE PARTNER_NAME = :1", name));
			Assert.Equal("Győr", Scalar("SELECT CITY FROM V_SEC_PARTNERS WHERE PARTNER_NAME = :1", name));
		}

		// Job 12: employee manager; an employee is hired with a login of his own, his data, a qualification
		// and a skill; a second one is hired with a qualification of his own; all is saved at once (each
		// employee's rows for him, the skill too, still being typed when the toolbar moved from the first
		// to the second), then the second is discharged.
		[Fact]
		public void EmployeeManagerHiresAndDischargesAnEmployee()
		{
			string first = "emp" + Guid.NewGuid().ToString("N").Substring(0, 8), user = first;
			program.Fill = delegate (Form form)
			{
				if (form is HireEmployeeForm)
				{
					if (user == null)
						user = "emp" + Guid.NewGuid().ToString("N").Substring(0, 8);
					((RadioButton)form.Controls.Find("radiobuttonUnique", true)[0]).Checked = true;
					Type(form, "textboxEmployeeName", "Employee " + user);
					Type(form, "textboxUserName", user);
					Type(form, "textboxPassword1", "secret12");
					Type(form, "textboxPassword2", "secret12");
					Click(form, "buttonOK");
				}
			};
			program.Run(delegate
			{
				MainForm.Instance.StartEmployeeManager();
				TabBase manager = (TabBase)MainForm.Instance.GetManifestedForm("Calmelix.Modules.Company.EmployeeManagerForm");
				manager.NewEvent(manager, EventArgs.Empty);
				Type(manager, "textboxActivity", "Accountant");
				TypeInNewRow(manager, "gridControlQualifications", "QUALIFICATION", "Certified accountant");
				user = null;
				manager.NewEvent(manager, EventArgs.Empty);
				TypeInNewRow(manager, "gridControlQualifications", "QUALIFICATION", "Payroll");
				manager.MovePrevEvent(manager, EventArgs.Empty);
				Xceed.Grid.Cell skill = ((Calmelix.Core.Controls.CSDataGrid)manager.Controls.Find("gridControlSkills", true)[0]).InsertionRow.Cells["SKILL_NAME"];
				skill.EnterEdit();
				skill.CellEditor.Text = "Bookkeeping";
				manager.MoveNextEvent(manager, EventArgs.Empty);
				manager.SaveEvent(manager, EventArgs.Empty);
				// the qualifications and skills tab shows its grids (the current employee's rows), the details
				// tab its dates
				manager.SelectTab("view");
				Assert.True(manager.Controls.Find("gridControlQualifications", true)[0].Visible && manager.Controls.Find("gridControlSkills", true)[0].Visible);
				Assert.Equal(new[] { "Payroll" }, ((Calmelix.Core.Controls.CSDataGrid)manager.Controls.Find("gridControlQualifications", true)[0]).DataRows.Cast<Xceed.Grid.CellRow>().Select(r => r.Cells["QUALIFICATION"].Value));
				Assert.Empty(((Calmelix.Core.Controls.CSDataGrid)manager.Controls.Find("gridControlSkills", true)[0]).DataRows);
				manager.SelectTab("list");
				Assert.NotEqual("", manager.Controls.Find("datetimepickerHireDate", true)[0].Text);
			});
			object employeeId = Scalar("SELECT EMPLOYEE_ID FROM V_SEC_EMPLOYEES WHERE DB_USER = :1", first.ToUpper());
			Assert.NotNull(employeeId);
			Assert.Equal("Accountant", Scalar("SELECT ACTIVITY FROM V_SEC_EMPLOYEES WHERE EMPLOYEE_ID = :1", employeeId));
			Assert.Equal(DateTime.Today, Scalar("SELECT HIRE_DATE FROM V_SEC_EMPLOYEES WHERE EMPLOYEE_ID = :1", employeeId));
			Assert.Equal("Certified accountant", Scalar("SELECT STRING_AGG(QUALIFICATION, ',') FROM EMPLOYEE_QUALIFICATIONS WHERE EMPLOYEE_ID = :1", employeeId));
			Assert.Equal(1m, Scalar("SELECT COUNT(*) FROM EMPLOYEE_SKILLS WHERE EMPLOYEE_ID = :1 AND SKILL_NAME = 'Bookkeeping'", employeeId));
			employeeId = Scalar("SELECT EMPLOYEE_ID FROM V_SEC_EMPLOYEES WHERE DB_USER = :1", user.ToUpper());
			Assert.Equal("Payroll", Scalar("SELECT STRING_AGG(QUALIFICATION, ',') FROM EMPLOYEE_QUALIFICATIONS WHERE EMPLOYEE_ID = :1", employeeId));
			Assert.Equal(1m, Scalar("SELECT COUNT(*) FROM PG_ROLES WHERE ROLNAME = :1", user));
			program.Run(delegate
			{
				TabBase manager = (TabBase)MainForm.Instance.GetManifestedForm("Calmelix.Modules.Company.EmployeeManagerForm");
				manager.DeleteEvent(manager, EventArgs.Empty);
				Close(manager);
			});
			Assert.NotEqual(DBNull.Value, Scalar("SELECT FIRE_DATE FROM EMPLOYEES WHERE EMPLOYEE_ID = :1", employeeId));
			Assert.Equal(0m, Scalar("SELECT COUNT(*) FROM PG_ROLES WHERE ROLNAME = :1", user));
			// the employee shown when the manager opens has his qualifications shown too
			string shown = program.Run(delegate
			{
				MainForm.Instance.StartEmployeeManager();
				TabBase manager = (TabBase)MainForm.Instance.GetManifestedForm("Calmelix.Modules.Company.EmployeeManagerForm");
				string name = manager.Controls.Find("textboxName", true)[0].Text;
				Close(manager);
				return name;
			});
			string qualification = "Auditor " + Guid.NewGuid().ToString("N").Substring(0, 8);
			Scalar("INSERT INTO EMPLOYEE_QUALIFICATIONS (EMPLOYEE_ID, QUALIFICATION) SELECT EMPLOYEE_ID, :1 FROM V_SEC_EMPLOYEES WHERE EMPLOYEE_NAME = :2", qualification, shown);
			program.Run(delegate
			{
				MainForm.Instance.StartEmployeeManager();
				TabBase manager = (TabBase)MainForm.Instance.GetManifestedForm("Calmelix.Modules.Company.EmployeeManagerForm");
				Assert.Contains(qualification, ((Calmelix.Core.Controls.CSDataGrid)manager.Controls.Find("gridControlQualifications", true)[0]).DataRows.Cast<Xceed.Grid.CellRow>().Select(r => r.Cells["QUALIFICATION"].Value));
				Close(manager);
			});
		}

		/// <summary>A new folder under the current company's root folder (or the given one); returns its id.</summary>
		private object NewFolder(string name, object parentId = null)
		{
			if (parentId == null)
				parentId = Scalar("SELECT MIN(PROJECT_ID) FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID IS NULL AND COMPANY_ID = :1", Settings.Instance.CurrentCompanyId);
			return program.Run(delegate
			{
				object id, companyId;
				DataLayer.Instance.InsertProject(out id, parentId, name, out companyId, "NORMAL", DBNull.Value, DBNull.Value, 1, DBNull.Value);
				DataPool.Instance.RequeryProjects();
				return id;
			});
		}

		/// <summary>The folder tree of the folder view (the filter tab has a tree of its own).</summary>
		private static TreeView FolderTree(Control parent)
		{
			return (TreeView)parent.Controls.Find("treeView", true)[0];
		}

		private static void SelectFolder(TreeView tree, object projectId)
		{
			foreach (TreeNode node in All(tree.Nodes))
				if (Convert.ToDecimal(((System.Data.DataRow)node.Tag)["PROJECT_ID"]) == Convert.ToDecimal(projectId))
				{
					tree.SelectedNode = node;
					return;
				}
			throw new InvalidOperationException("no folder " + projectId + " in the tree");
		}

		internal static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in All(node.Nodes))
					yield return child;
			}
		}

		// Job 15 (advanced folders): the folder manager makes a new folder under the selected one.
		[Fact]
		public void FolderManagerMakesANewFolder()
		{
			object parentId = NewFolder("Parent " + Guid.NewGuid().ToString("N").Substring(0, 8));
			string name = "Folder " + Guid.NewGuid().ToString("N").Substring(0, 8);
			program.Run(delegate
			{
				Settings.Instance.moduleProjectsAdvanced = true;
				TabBase manager = (TabBase)MainForm.Instance.StartProjectManager();
				Assert.Equal("ProjectManager", manager.GetType().Name);
				manager.SelectTab("filter");
				manager.NewEvent(manager, EventArgs.Empty);
				manager.SelectTab("view");
				SelectFolder(FolderTree(manager.GetTabPage("view")), parentId);
				manager.NewEvent(manager, EventArgs.Empty);
				Type(manager, "textboxProjectLastName", name);
				manager.SaveEvent(manager, EventArgs.Empty);
				Close(manager);
			});
			Assert.Equal(Convert.ToDecimal(parentId), Scalar("SELECT PARENT_LINK_PROJECT_ID FROM V_SEC_PROJECTS WHERE PROJECT_LAST_NAME = :1", name));
		}

		// Job 15 (basic folders): the folder screen shows every folder; a renamed folder is saved.
		[Fact]
		public void FolderScreenRenamesAFolder()
		{
			object folderId = NewFolder("Old " + Guid.NewGuid().ToString("N").Substring(0, 8));
			string name = "Renamed " + Guid.NewGuid().ToString("N").Substring(0, 8);
			program.Run(delegate
			{
				Settings.Instance.moduleProjectsAdvanced = false;
				TabBase view = (TabBase)MainForm.Instance.StartProjectManager();
				Assert.Equal("ProjectView", view.GetType().Name);
				SelectFolder(FolderTree(view.GetTabPage("view")), folderId);
				Type(view, "textboxProjectLastName", name);
				Assert.Equal(name, FolderTree(view.GetTabPage("view")).SelectedNode.Text);
				view.SaveEvent(view, EventArgs.Empty);
				Close(view);
			});
			Assert.Equal(name, Scalar("SELECT PROJECT_LAST_NAME FROM V_SEC_PROJECTS WHERE PROJECT_ID = :1", folderId));
		}

		// Job 16: the folder tree's "copy folder structure" twice copies the subfolders of the first folder under the second.
		[Fact]
		public void FolderStructureIsCopied()
		{
			object sourceId = NewFolder("Template " + Guid.NewGuid().ToString("N").Substring(0, 8));
			NewFolder("Contracts", NewFolder("Invoices", sourceId));
			object destinationId = NewFolder("Client " + Guid.NewGuid().ToString("N").Substring(0, 8));
			program.Run(delegate
			{
				Settings.Instance.moduleProjectsAdvanced = false;
				TabBase view = (TabBase)MainForm.Instance.StartProjectManager();
				TreeView tree = FolderTree(view.GetTabPage("view"));
				SelectFolder(tree, sourceId);
				tree.ContextMenu.MenuItems[6].PerformClick();
				SelectFolder(tree, destinationId);
				tree.ContextMenu.MenuItems[6].PerformClick();
				Close(view);
			});
			object invoicesId = Scalar("SELECT PROJECT_ID FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID = :1 AND PROJECT_LAST_NAME = 'Invoices'", destinationId);
			Assert.NotNull(invoicesId);
			Assert.Equal(1m, Scalar("SELECT COUNT(*) FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID = :1 AND PROJECT_LAST_NAME = 'Contracts'", invoicesId));
		}


		/// <summary>A file to upload, in a folder of its own.</summary>
		private static string NewFile(string text)
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cdp-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			System.IO.Directory.CreateDirectory(folder);
			string path = System.IO.Path.Combine(folder, "note" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt");
			System.IO.File.WriteAllText(path, text);
			return path;
		}

		/// <summary>Picks the file in the open-file dialog the program shows, and the folder when it asks for one.</summary>
		private void PickFile(string path, object folderId)
		{
			program.Fill = delegate (Form form)
			{
				if (form is Calmelix.Core.Controls.PopupProjectSelector)
				{
					SelectFolder(FolderTree(form), folderId);
					Click(form, "buttonOK");
				}
				if (form.GetType().Name == "DialogForm")
				{
					foreach (Control c in form.Controls)
						if (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
							c.Text = path;
					foreach (Control c in form.Controls)
						if (c is Button && c.Text == "Open")
							((Button)c).PerformClick();
				}
			};
		}

		private static void MenuClick(Control grid, string item)
		{
			grid.ContextMenuStrip.Items[item].PerformClick();
		}

		// Job 51: document manager; a document is uploaded, checked out and in, and deleted.
		[Fact]
		public void DocumentManagerUploadsChecksAndDeletesADocument()
		{
			string path = NewFile("minutes of the meeting"), unwanted = NewFile("not wanted");
			string name = System.IO.Path.GetFileName(path);
			object folderId = NewFolder("Documents " + Guid.NewGuid().ToString("N").Substring(0, 8));
			TabBase manager = null;
			Control grid = null;
			program.Run(delegate
			{
				manager = (TabBase)MainForm.Instance.StartDocumentManager();
				manager.SelectTab("filter");
				manager.NewEvent(manager, EventArgs.Empty);
				manager.SelectTab("list");
				grid = manager.GetTabPage("list").Controls.Find("gridControl", true)[0];
				// a file whose folder question is cancelled is not uploaded
				PickFile(unwanted, folderId);
				Action<Form> pick = program.Fill;
				program.Fill = delegate (Form form)
				{
					if (form is Calmelix.Core.Controls.PopupProjectSelector)
						Click(form, "buttonCancel");
					else
						pick(form);
				};
				int rows = ((Calmelix.Core.Controls.CSDataGrid)grid).DataRows.Count;
				MenuClick(grid, "uploadDocumentToolStripMenuItem");
				Assert.Equal(rows, ((Calmelix.Core.Controls.CSDataGrid)grid).DataRows.Count);
				PickFile(path, folderId);
				MenuClick(grid, "uploadDocumentToolStripMenuItem");
				manager.SaveEvent(manager, EventArgs.Empty);
			});
			object documentId = Scalar("SELECT DOCUMENT_ID FROM V_SEC_DOCUMENTS WHERE DOCUMENT_NAME = :1", name);
			Assert.NotNull(documentId);
			Assert.Equal("txt", Scalar("SELECT FILE_TYPE FROM V_SEC_DOCUMENTS WHERE DOCUMENT_ID = :1", documentId));
			Assert.Equal(Convert.ToDecimal(folderId), Scalar("SELECT PROJECT_ID FROM V_SEC_DOCUMENTS WHERE DOCUMENT_ID = :1", documentId));
			Assert.Equal("minutes of the meeting", System.Text.Encoding.UTF8.GetString((byte[])program.Run(delegate { return DataLayer.Instance.GetDocument(documentId, 'N'); })));
			program.Run(delegate
			{
				Assert.True(((Calmelix.Core.Controls.CSDataGrid)grid).MoveToIDobj(documentId, "DOCUMENT_ID"));
				MenuClick(grid, "checkOUTToolStripMenuItem");
			});
			Assert.Equal(Convert.ToDecimal(DataLayer.Instance.EmployeeId), Scalar("SELECT CHECKED_OUT_BY_EMPLOYEE_ID FROM V_SEC_DOCUMENTS WHERE DOCUMENT_ID = :1", documentId));
			program.Run(delegate { MenuClick(grid, "checkINToolStripMenuItem"); });
			Assert.Equal(DBNull.Value, Scalar("SELECT CHECKED_OUT_BY_EMPLOYEE_ID FROM V_SEC_DOCUMENTS WHERE DOCUMENT_ID = :1", documentId));
			// an edit for which no editor starts (none does here) leaves the document checked in, with the error shown
			program.Messages.Clear();
			program.Run(delegate { MenuClick(grid, "editDocumentToolStripMenuItem"); });
			Assert.Equal(DBNull.Value, Scalar("SELECT CHECKED_OUT_BY_EMPLOYEE_ID FROM V_SEC_DOCUMENTS WHERE DOCUMENT_ID = :1", documentId));
			Assert.NotEmpty(program.Messages);
			program.Run(delegate
			{
				((Calmelix.Core.Controls.CSDataGrid)grid).MoveToIDobj(documentId, "DOCUMENT_ID");
				grid.Focus();
				MenuClick(grid, "deleteDocumentToolStripMenuItem");
				manager.SaveEvent(manager, EventArgs.Empty);
				Close(manager);
			});
			Assert.Equal(0m, Scalar("SELECT COUNT(*) FROM DOCUMENTS WHERE DOCUMENT_ID = :1", documentId));
		}

		// Job 51: View Document hands the fetched copy to the desktop's viewer (noted by BillSession).
		[Fact]
		public void DocumentManagerViewsADocument()
		{
			string name = "view " + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt";
			object older = NewDocument(name, NewFolder("Viewed " + name), DBNull.Value, name + ", an older and longer text");
			object documentId = NewDocument(name, NewFolder("Viewed again " + name), DBNull.Value);
			BillSession.Start(program);
			try
			{
				// The document of the same name viewed after a longer one: the file holds exactly it.
				foreach (object id in new[] { older, documentId })
					program.Run(delegate
					{
						TabBase manager = (TabBase)MainForm.Instance.StartDocumentManager();
						manager.SelectTab("filter");
						manager.NewEvent(manager, EventArgs.Empty);
						manager.SelectTab("list");
						Control grid = manager.GetTabPage("list").Controls.Find("gridControl", true)[0];
						Assert.True(((Calmelix.Core.Controls.CSDataGrid)grid).MoveToIDobj(id, "DOCUMENT_ID"));
						MenuClick(grid, "viewDocumentToolStripMenuItem");
					});
				Assert.True(SpinWait.SpinUntil(() => BillSession.Opened().Count(file => file.EndsWith("/" + name)) == 2, 3000), string.Join(" | ", BillSession.Opened()));
				Assert.Equal(name, System.IO.File.ReadAllText(BillSession.Opened().Last(file => file.EndsWith("/" + name))));
				Assert.Empty(BillSession.Dialogs);
			}
			finally
			{
				BillSession.Stop();
			}
		}

		private object NewDocument(string name, object folderId, object billId, string text = null)
		{
			return program.Run(delegate
			{
				return DataLayer.Instance.InsertDocument(name, "txt", folderId, "1.0.0.0", 1, DBNull.Value, System.Text.Encoding.UTF8.GetBytes(text ?? name),
					billId, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
			});
		}

		private static bool Lists(TabBase form, object documentId)
		{
			return form.io.dataset.Tables["documents"].Select("DOCUMENT_ID = " + documentId).Length == 1;
		}

		// Job 52: document explorer; choosing a folder lists its documents, with "sub-folders" also theirs.
		[Fact]
		public void DocumentExplorerListsTheDocumentsOfTheChosenFolder()
		{
			object folderId = NewFolder("Archive " + Guid.NewGuid().ToString("N").Substring(0, 8));
			object otherFolderId = NewFolder("Other " + Guid.NewGuid().ToString("N").Substring(0, 8));
			object subFolderId = NewFolder("Sub " + Guid.NewGuid().ToString("N").Substring(0, 8), folderId);
			object documentId = NewDocument("report.txt", folderId, DBNull.Value);
			object otherDocumentId = NewDocument("other.txt", otherFolderId, DBNull.Value);
			object subDocumentId = NewDocument("sub.txt", subFolderId, DBNull.Value);
			program.Run(delegate
			{
				TabBase explorer = (TabBase)MainForm.Instance.StartDocumentExplorer();
				SelectFolder(FolderTree(explorer), folderId);
				Assert.True(Lists(explorer, documentId));
				Assert.False(Lists(explorer, otherDocumentId));
				Assert.False(Lists(explorer, subDocumentId));
				((Calmelix.Core.Controls.CSProjectSelector)explorer.Controls.Find("csProjectSelectorExplorer", true)[0]).ComboBoxMethod_SelectedValue = 1;
				Assert.True(Lists(explorer, documentId));
				Assert.True(Lists(explorer, subDocumentId));
				Assert.False(Lists(explorer, otherDocumentId));
				Close(explorer);
			});
		}

		// Job 26: the documents attached to an invoice; an uploaded document is attached to it.
		[Fact]
		public void InvoiceDocumentListAttachesUploadedDocuments()
		{
			decimal billId = 900000000 + new Random().Next(1000000);
			object earlierId = NewDocument("contract.txt", DBNull.Value, billId);
			object unrelatedId = NewDocument("unrelated.txt", DBNull.Value, DBNull.Value);
			string path = NewFile("delivery note");
			PickFile(path, null);
			program.Run(delegate
			{
				DataTable bills = new DataTable();
				bills.Columns.Add("BILL_ID", typeof(decimal));
				bills.Columns.Add("BILL_GENERATED_SERIAL_NUMBER", typeof(string));
				bills.Columns.Add("BILL_TITLE", typeof(string));
				System.Data.DataRow bill = bills.Rows.Add(billId, "INV-" + billId, "Delivery");
				// as the invoice view's "Attached Documents" button opens it
				TabBase list = (TabBase)MainForm.Instance.ManifestForm("Calmelix.Modules.Document.DocumentList", "Calmelix.Modules.Document", false, true);
				list.ComboBoxFilter_Visible = false;
				((Calmelix.Modules.Document.DocumentList)list).AttachedBILL = bill;
				DocumentFilter filter = Filter.New("DOCUMENT_FILTER", true) as DocumentFilter;
				filter.FilterName = "Temp filter for attached documents of invoice titled: 'Delivery'";
				System.Collections.ArrayList billIds = new System.Collections.ArrayList();
				billIds.Add(billId);
				filter.SetListCondition("BILL_ID", billIds, billIds, "N");
				filter.IsFavorite = true;
				filter.Temporary = true;
				filter.MatchLabels();
				Settings.Instance.SetCurrentFilterID(filter.FilterType, filter.FilterId);
				list.RefreshFilters();
				list.SelectTab("view");
				list.DataSet_LastRequeried = new DateTime(2000, 1, 1);
				list.Show();
				Assert.True(Lists(list, earlierId));
				Assert.False(Lists(list, unrelatedId));
				MenuClick(list.GetTabPage("list").Controls.Find("gridControl", true)[0], "uploadDocumentToolStripMenuItem");
				list.SaveEvent(list, EventArgs.Empty);
				Close(list);
			});
			Assert.Equal(billId, Scalar("SELECT BILL_ID FROM V_SEC_DOCUMENTS WHERE DOCUMENT_NAME = :1", System.IO.Path.GetFileName(path)));
		}

		// A document another employee has checked out stays his: checking it in is refused with his name.
		[Fact]
		public void DocumentCheckedOutByAnotherEmployeeIsNotCheckedIn()
		{
			object folderId = NewFolder("Shared " + Guid.NewGuid().ToString("N").Substring(0, 8));
			object documentId = NewDocument("plan.txt", folderId, DBNull.Value);
			object otherId = program.Run(delegate
			{
				return DataLayer.Instance.CreateEmployee("Colleague", "col" + Guid.NewGuid().ToString("N").Substring(0, 8), "secret12", string.Empty, string.Empty, Settings.Instance.CurrentCompanyId);
			});
			Scalar("UPDATE DOCUMENTS SET CHECKED_OUT_BY_EMPLOYEE_ID = :1 WHERE DOCUMENT_ID = :2", otherId, documentId);
			program.Messages.Clear();
			program.Run(delegate
			{
				TabBase explorer = (TabBase)MainForm.Instance.StartDocumentExplorer();
				SelectFolder(FolderTree(explorer), folderId);
				Control grid = explorer.GetTabPage("list").Controls.Find("gridControl", true)[0];
				((Calmelix.Core.Controls.CSDataGrid)grid).MoveToIDobj(documentId, "DOCUMENT_ID");
				MenuClick(grid, "checkINToolStripMenuItem");
				Close(explorer);
			});
			Assert.Equal(Convert.ToDecimal(otherId), Scalar("SELECT CHECKED_OUT_BY_EMPLOYEE_ID FROM DOCUMENTS WHERE DOCUMENT_ID = :1", documentId));
		}

		// Job 15: "delete folder with its subfolders" in the folder tree removes the whole branch after the question.
		[Fact]
		public void FolderTreeDeletesAFolderWithItsSubfolders()
		{
			object folderId = NewFolder("Branch " + Guid.NewGuid().ToString("N").Substring(0, 8));
			object childId = NewFolder("Leaf", folderId);
			program.Answer = delegate { return DialogResult.Yes; };
			try
			{
				program.Run(delegate
				{
					Settings.Instance.moduleProjectsAdvanced = false;
					TabBase view = (TabBase)MainForm.Instance.StartProjectManager();
					TreeView tree = FolderTree(view.GetTabPage("view"));
					SelectFolder(tree, folderId);
					tree.ContextMenu.MenuItems[2].PerformClick();
					Close(view);
				});
			}
			finally
			{
				program.Answer = delegate { return DialogResult.OK; };
			}
			Assert.Equal(0m, Scalar("SELECT COUNT(*) FROM PROJECTS WHERE PROJECT_ID IN (:1, :2)", folderId, childId));
		}

		// A folder structure is not copied into itself: the error is shown and no folder is made.
		[Fact]
		public void FolderStructureIsNotCopiedIntoItself()
		{
			object sourceId = NewFolder("Loop " + Guid.NewGuid().ToString("N").Substring(0, 8));
			object childId = NewFolder("Inner", sourceId);
			program.Messages.Clear();
			program.Run(delegate
			{
				Settings.Instance.moduleProjectsAdvanced = false;
				TabBase view = (TabBase)MainForm.Instance.StartProjectManager();
				TreeView tree = FolderTree(view.GetTabPage("view"));
				SelectFolder(tree, sourceId);
				tree.ContextMenu.MenuItems[6].PerformClick();
				SelectFolder(tree, childId);
				tree.ContextMenu.MenuItems[6].PerformClick();
				Close(view);
			});
			Assert.Contains(program.Messages, m => m.Contains("can not be copied into itself"));
			Assert.Equal(0m, Scalar("SELECT COUNT(*) FROM PROJECTS WHERE PARENT_LINK_PROJECT_ID = :1", childId));
		}
	}
}
