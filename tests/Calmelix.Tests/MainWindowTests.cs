using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Forms;
using Oracle.DataAccess.Client;
using Xunit;

namespace Calmelix.Tests
{
	/// <summary>
	/// The jobs of the main window itself (menu, windows, help, password, exit, rights, macros) through
	/// MainForm's own handlers, in the running program logged in as the seed administrator.
	/// </summary>
	[Collection("Calmelix program")]
	public class MainWindowTests
	{
		private static readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
		private readonly CalmelixProgram program;

		public MainWindowTests(CalmelixProgram program)
		{
			this.program = program;
		}

		private static void Pump(int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
		}

		private static Control Find(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}

		private static void Click(Control parent, string name)
		{
			((Button)Find(parent, name)).PerformClick();
		}

		// The windows open in the main window, apart from the main menu and its slider.
		private static List<Form> Windows()
		{
			return MainForm.Instance.MdiChildren.Where(f => f.Visible && !(f is MainMenuForm) && !(f is MainMenuSliderForm)).ToList();
		}

		// Job 2: the old password and the new one twice; the new password then logs in.
		[Fact]
		public void ChangedOwnPasswordLogsIn()
		{
			string newPassword = "pw" + tag;
			program.Fill = delegate(Form form)
			{
				if (!(form is HireEmployeeForm))
					return;
				Find(form, "textboxUserName").Text = "admin123";
				Find(form, "textboxPassword1").Text = Find(form, "textboxPassword2").Text = newPassword;
				Click(form, "buttonOK");
			};
			Func<string, bool> logsIn = delegate(string password)
			{
				DataLayer d = DataLayer.Instance;
				OracleConnection c = new OracleConnection(String.Format("User Id=admin;Password={0};Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={1})(PORT={2}))(CONNECT_DATA=(SID={3})))", password, d.Host, d.Port, d.Datasource));
				try { c.Open(); c.Close(); return true; }
				catch (OracleException) { return false; }
			};
			try
			{
				program.Run(delegate { MainForm.Instance.ChangePassword(); });
				Assert.True(logsIn(newPassword));
			}
			finally
			{
				program.Fill = delegate { };
				program.Run(delegate { if (logsIn(newPassword)) DataLayer.Instance.ChangeOwnPassword(newPassword, "admin123"); });
			}
		}

		// Job 3: the main menu shows while no window is open, F12 brings it back over the windows, and
		// "Tools >" slides the shortcut bar out at the menu's right edge inside the main window.
		[Fact]
		public void MainMenuShowsWhenNoWindowIsOpenAndToolsSlidesTheShortcuts()
		{
			program.Run(delegate
			{
				MainForm main = MainForm.Instance;
				Assert.True(main.MainMenuForm.Visible);
				main.StartLogons();
				Pump(300);
				Form logons = Windows()[0];
				Assert.False(main.MainMenuForm != null && main.MainMenuForm.Visible);
				ProgramRobot.Call(main, "menuItemMainMenu_Click", null, null);
				Pump(300);
				Assert.True(logons.Height < 35, "not minimised: " + logons.Bounds);
				MainMenuForm menu = main.MainMenuForm;
				Assert.True(menu.Visible);
				MainMenuSliderForm slider = menu.shortCutSliderForm;
				for (int i = slider.IsExpanded ? 0 : 1; i < 3; i++)
				{
					ProgramRobot.Call(menu, "buttonShortcutSlider_Click", null, EventArgs.Empty);
					Pump(800);
					Assert.Equal(i == 1, slider.Visible && slider.IsExpanded);
				}
				Assert.Equal(menu.Right, slider.Left);
				logons.Close();
				Pump(300);
				Assert.True(main.MainMenuForm.Visible);
			});
		}

		// Job 10 from the main window: after Settings (modal) closes, one main menu is there, built anew.
		[Fact]
		public void SettingsCloseToOneMainMenu()
		{
			BillSession.Start(program);
			try
			{
				BillSession.WhenShown[typeof(SettingsForm)] = delegate { };
				program.Run(delegate
				{
					MainForm.Instance.ShowSettings();
					Pump(300);
					Assert.Single(MainForm.Instance.MdiChildren.OfType<MainMenuForm>());
				});
			}
			finally
			{
				BillSession.Stop();
			}
		}

		// Jobs 4 and 5: cascade and tile arrange the windows, the Back list and the Window Manager list
		// them, the manager closes the chosen one and "close all" the rest.
		[Fact]
		public void WindowsAreArrangedSwitchedAndClosed()
		{
			program.Run(delegate
			{
				MainForm main = MainForm.Instance;
				main.StartLogons();
				main.StartCurrencyRatios();
				Pump(300);
				List<Form> windows = Windows();
				Assert.Equal(2, windows.Count);
				ProgramRobot.Call(main, "menuItemCascade_Click", null, null);
				Pump(200);
				Assert.True(windows[1].Left != windows[0].Left && windows[1].Top - windows[0].Top == windows[1].Left - windows[0].Left);
				ProgramRobot.Call(main, "menuItemTileVertical_Click", null, null);
				Pump(200);
				Assert.Equal(windows[0].Top, windows[1].Top);
				Assert.True(windows[0].Right <= windows[1].Left || windows[1].Right <= windows[0].Left);
				TabBase first = (TabBase)windows[0];
				ProgramRobot.Call(first, "toolBack_OpeningDropDown", first.toolBack, EventArgs.Empty);
				Assert.Equal(windows[1].Text, first.toolBack.Items[0].Text);

				main.ShowWindowManager();
				Pump(300);
				Form manager = main.GetManifestedForm("Calmelix.Core.Forms.WindowManagerForm");
				ListBox list = (ListBox)Find(manager, "listBoxWindows");
				Assert.Equal(2, list.Items.Count);
				list.SelectedIndex = 0;
				string closed = list.SelectedItem.ToString();
				Click(manager, "buttonClose");
				Pump(300);
				Assert.Equal(1, list.Items.Count);
				Assert.DoesNotContain(Windows(), f => f.Text == closed);

				ProgramRobot.Call(main, "menuItemCloseAll_Click", null, null);
				Pump(300);
				Assert.Empty(Windows());
				Assert.True(main.MainMenuForm.Visible);
				Assert.False(main.MainMenuForm.shortCutSliderForm.IsDisposed);
			});
		}

		// Job 6: Exit asks Core-001221313; No keeps the window, Yes saves the session (OnClose). The
		// program then reconnects as DataLayer does after a lost connection, for the other tests.
		[Fact]
		public void ExitAsksAndSavesTheSessionOnClose()
		{
			int asked = program.Messages.Count;
			object logon = program.Run(() => BillSession.Scalar("SELECT F_GET_LOGON_ID() FROM DUAL"));
			System.ComponentModel.CancelEventArgs closing = new System.ComponentModel.CancelEventArgs();
			try
			{
				program.Answer = delegate { return DialogResult.No; };
				program.Run(delegate { ProgramRobot.Call(MainForm.Instance, "menuItemExit_Click", null, null); });
				Assert.Equal(asked + 1, program.Messages.Count);
				Assert.True(program.Run(() => MainForm.Instance.Visible));
				program.Answer = delegate { return DialogResult.Yes; };
				program.Run(delegate { ProgramRobot.Call(MainForm.Instance, "MainForm_Closing", MainForm.Instance, closing); });
				Assert.False(closing.Cancel);
				Assert.Equal(ConnectionState.Closed, DataLayer.Instance.Connection.State);
			}
			finally
			{
				program.Answer = delegate { return DialogResult.OK; };
				program.Run(delegate
				{
					if (DataLayer.Instance.Connection.State != ConnectionState.Open)
						DataLayer.Instance.Initialize();
					typeof(MainForm).GetField("Exiting", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
					MainForm.Instance.Visible = true;
				});
			}
			Assert.Equal(1m, program.Run(() => BillSession.Scalar("SELECT COUNT(*) FROM CLIENT_TRACELOG WHERE LOGON_ID = :1 AND ERROR_MESSAGE = 'Mainform Closing'", logon)));
			Assert.Equal(program.Run(() => Settings.Instance.ToString()), program.Run(() => BillSession.Scalar("SELECT CLIENT_SETTINGS FROM EMPLOYEES WHERE EMPLOYEE_ID = F_CURRENT_EMPLOYEE_ID()")));
		}

		// Job 11: the right chosen is granted to the employee on the folder checked in the tree.
		[Fact]
		public void SecuritySettingsGrantAFolderRight()
		{
			program.Run(delegate
			{
				object folder, company;
				object root = BillSession.Scalar("SELECT MIN(PROJECT_ID) FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID IS NULL AND COMPANY_ID = :1", Settings.Instance.CurrentCompanyId);
				DataLayer.Instance.InsertProject(out folder, root, "Rights " + tag, out company, "NORMAL", DBNull.Value, DBNull.Value, 1, DBNull.Value);
				DataPool.Instance.RequeryProjects();
				MainForm.Instance.ShowSecuritySettings();
				Pump(300);
				Form form = MainForm.Instance.GetManifestedForm("Calmelix.Core.Forms.SecuritySettings");
				try
				{
					Assert.Equal((decimal)DataLayer.Instance.EmployeeId, ((ComboBox)Find(form, "comboBoxEmployee")).SelectedValue);
					((Calmelix.Core.Controls.CSIxmelixBookingSelector)ProgramRobot.Get(form, "folderRights")).CheckedProjectIds = new System.Collections.ArrayList(new object[] { folder.ToString() });
					((ComboBox)Find(form, "comboBoxRight")).SelectedItem = "PLS_READ_WRITE";
					Click(form, "buttonGrant");
				}
				finally
				{
					Click(form, "buttonClose");
				}
				Assert.Equal("PLS_READ_WRITE", BillSession.Scalar("SELECT F_PLS_RIGHT(:1, :2) FROM DUAL", DataLayer.Instance.EmployeeId, folder));
			});
		}

		// Jobs 63, 66, 67: About opens; the invoicing overview, unticked, is not shown at start again;
		// Bubble Help on the slider and in the Help menu turns the bubbles on and off for the employee.
		[Fact]
		public void HelpMenuAboutOverviewAndBubbleHelp()
		{
			List<Form> shown = new List<Form>();
			program.Fill = delegate(Form form)
			{
				shown.Add(form);
				if (form is SplashScreen)
					((CheckBox)Find(form, "checkBoxShowAgain")).Checked = false;
				Click(form, "buttonOK");
			};
			Func<object> setting = () => BillSession.Scalar("SELECT F_GET_EMPLOYEE_SETTING(:1) FROM DUAL", "SHOW_INFOBOXES");
			try
			{
				program.Run(delegate
				{
					MainForm main = MainForm.Instance;
					main.ShowAboutBox();
					Assert.IsType<AboutForm>(Assert.Single(shown));
					main.ShowSplashScreen(true);
					Assert.IsType<SplashScreen>(shown[1]);
					Assert.Equal("N", BillSession.Scalar("SELECT F_GET_EMPLOYEE_SETTING(:1) FROM DUAL", "#SHOWTIP_OVERVIEW_INVOICING"));
					main.ShowSplashScreen(false);
					Assert.Equal(2, shown.Count);

					MainMenuSliderForm slider = main.MainMenuForm.shortCutSliderForm;
					Xceed.SmartUI.Controls.MenuBar.CheckMenuItem item = (Xceed.SmartUI.Controls.MenuBar.CheckMenuItem)ProgramRobot.Get(main, "checkMenuItemBubbleHelp");
					foreach (bool on in new bool[] { true, false })
					{
						ProgramRobot.Call(slider, "shortcutBubbleHelp_Click", null, null);
						Assert.Equal(on, BubbleHelp.Enabled);
						Assert.Equal(on ? "Y" : "N", setting());
					}
					foreach (bool on in new bool[] { true, false })
					{
						item.Checked = on;
						Assert.Equal(on ? "Y" : "N", setting());
					}
				});
			}
			finally
			{
				program.Fill = delegate { };
				program.Run(delegate { DataLayer.Instance.SetEmployeeSetting("#SHOWTIP_OVERVIEW_INVOICING", "Y"); });
			}
		}

		// Job 65: the user's guide, shipped in the program's help folder, opens with the desktop's viewer.
		[Fact]
		public void UsersGuideOpens()
		{
			Assert.True(System.IO.File.Exists(System.IO.Path.GetDirectoryName(typeof(MainForm).Assembly.Location) + "/help/Calmelix User's Guide.pdf"));
			BillSession.Start(program);
			try
			{
				program.Run(delegate { MainForm.Instance.StartUsersGuidepdf(); });
				Assert.Empty(BillSession.Dialogs);
				Func<bool> opened = () => BillSession.Opened().Any(f => f == Application.StartupPath + "/help/Calmelix User's Guide.pdf");
				for (int i = 0; i < 40 && !opened(); i++)
					Thread.Sleep(50);
				Assert.True(opened());
			}
			finally
			{
				BillSession.Stop();
			}
		}

		// Job 68: the comment typed under an error message reaches support with the error.
		[Fact]
		public void ErrorMessageCommentIsLoggedForSupport()
		{
			string error = "Test error " + tag, comment = "It happened while testing " + tag;
			program.Answer = delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form is ErrorForm && form.Visible)
					{
						Find(form, "textboxUserMessage").Text = comment;
						Click(form, "buttonOK");
						break;
					}
				return DialogResult.OK;
			};
			try
			{
				program.Run(delegate { Log.Instance.HandleException(new ApplicationException(error)); });
			}
			finally
			{
				program.Answer = delegate { return DialogResult.OK; };
			}
			Assert.Equal(comment, program.Run(() => BillSession.Scalar("SELECT USER_MESSAGE FROM CLIENT_TRACELOG WHERE ERROR_MESSAGE LIKE :1", error + "%")));
		}

		// Job 69: a recorded run keeps the mouse moves over the main window (Mono has no Windows hooks: the
		// message loop is watched); the next run plays the recording back and moves the mouse so.
		[Fact]
		public void ClientMacroRecordsAndPlaysBackMouseMovesAndClicks()
		{
			program.Run(delegate
			{
				DataLayer d = DataLayer.Instance;
				MainForm main = MainForm.Instance;
				try
				{
					d.SetEmployeeSetting("CLIENT_RECORDING_ID", "0");
					d.InitializeMacro();
					d.StartMacroRecorder();
					Point target = main.PointToScreen(new Point(300, 40));
					Cursor.Position = new Point(target.X - 50, target.Y);
					Pump(200);
					Cursor.Position = target;
					Pump(200);
					DataLayer.UnHookMacroRecorder();
					Assert.NotEmpty(d.macro.events);
					// and a click where the mouse stopped
					d.macro.events.Add(new MacroEvent(MacroEventType.MouseDown, d.macro.events.Last().EventArgs, 0));
					d.macro.events.Add(new MacroEvent(MacroEventType.MouseUp, d.macro.events.Last().EventArgs, 0));
					int recorded = d.macro.events.Count;
					d.SaveMacro();
					object id = BillSession.Scalar("SELECT MAX(RECORDING_ID) FROM MACRO_RECORDINGS WHERE LOGON_ID = F_GET_LOGON_ID()");

					d.SetEmployeeSetting("CLIENT_RECORDING_ID", id.ToString());
					d.macro = null;
					d.InitializeMacro();
					Assert.Equal(recorded, d.macro.events.Count);
					Cursor.Position = new Point(5, 5);
					d.StartPlayBackMacro();
					DateTime end = DateTime.Now.AddSeconds(10);
					while (d.playBackEventPosition < recorded && DateTime.Now < end)
						Pump(50);
					Assert.Equal(target, Cursor.Position);
				}
				finally
				{
					d.ShutdownPlayBackMacro();
					d.SetEmployeeSetting("CLIENT_RECORDING_ID", null);
					d.macro = null;
					d.InitializeMacro();
				}
			});
		}
	}
}
