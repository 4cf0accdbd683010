using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.StatusBar;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Calmelix.Tests
{
	/// <summary>
	/// The start as Program.Main makes it: new MainForm(), whose constructor shows the login dialogs
	/// and runs the main window itself. A timer on the start's own thread plays the user.
	/// </summary>
	[Collection("SmartUI licence")]
	public class StartTests : IDisposable
	{
		private const int TimeLimitSeconds = 90;
		private readonly bool licenseHeld;

		public StartTests()
		{
			licenseHeld = Licenser.LicenseHeld;
		}

		public void Dispose()
		{
			Licenser.LicenseHeld = licenseHeld;
		}

		[Fact]
		public void SeedAdministratorReachesTheMainWindowWithTheMainMenuAndTheUserInTheStatusBar()
		{
			Licenser.LicenseHeld = true;
			bool loggedIn = false, closing = false, mainMenuShown = false, overviewShown = false;
			string progress = null, currentUser = null;
			DataRow company = null;

			Start(form =>
			{
				LoginForm login = form as LoginForm;
				if (login != null && !loggedIn)
				{
					loggedIn = true;
					login.UserId = "admin";
					login.Password = "admin123";
					login.Datasource = "calmelix";
					Press(login, "buttonOK");
				}
				// The progress form closes itself when the login succeeds; its button shows only
				// when the login stops (Cancel) or wants a restart.
				if (form is LoginProgressForm && Find(form, "buttonRight").Visible && progress == null)
				{
					progress = Find(form, "textBox1").Text;
					Press(form, "buttonRight");
				}
				// The invoicing overview shows at start (until the user unticks it).
				if (form is SplashScreen && !overviewShown)
				{
					overviewShown = true;
					Press(form, "buttonOK");
				}
				MainForm main = form as MainForm;
				if (main != null && main.Visible && overviewShown && !closing)
				{
					closing = true;
					foreach (Form child in main.MdiChildren)
						mainMenuShown |= child is MainMenuForm && child.Visible;
					currentUser = main.CurrentUser;
					company = DataPool.Instance.CurrentCompany;
					main.BeginInvoke(new MethodInvoker(main.Close));
				}
				// MainForm asks before it closes.
				if (closing)
					Answer(form, "Yes");
			});

			Assert.True(progress == null, "The login stopped in LoginProgressForm:\n" + progress);
			Assert.True(closing, "The main window was not shown.");
			Assert.True(mainMenuShown);
			Assert.Equal("admin", currentUser, true);
			Assert.NotNull(company);
		}

		[Fact]
		public void WrongPasswordKeepsTheLoginDialogOpenWithTheServersError()
		{
			Licenser.LicenseHeld = true;
			bool pressed = false;
			string error = null;
			List<string> shown = new List<string>();

			Start(form =>
			{
				if (!shown.Contains(form.GetType().Name))
					shown.Add(form.GetType().Name);
				LoginForm login = form as LoginForm;
				if (login == null)
					return;
				if (!pressed)
				{
					pressed = true;
					login.UserId = "admin";
					login.Password = "wrong password";
					login.Datasource = "calmelix";
					Press(login, "buttonOK");
				}
				else if (error == null && login.Visible && Find(login, "buttonOK").Enabled)
				{
					// The status bar shows the outcome once the controls are enabled again.
					error = ((SmartStatusBar)Find(login, "smartStatusBar")).Items[0].Text;
					if (error.Length == 0)
						error = null;
					else
						Press(login, "buttonCancel");
				}
			});

			Assert.Equal("ORA-01017: invalid username/password; logon denied", error);
			Assert.Equal(new string[] { "LoginForm" }, shown.ToArray());
		}

		[Fact]
		public void WithoutALicenceTheStartEndsAtTheLicenceCheckWithMainFormsMessage()
		{
			Licenser.LicenseHeld = false;
			string message = null;
			List<string> shown = new List<string>();
			MainForm started = null;

			Start(form =>
			{
				if (shown.Contains(form.GetType().Name))
					return;
				shown.Add(form.GetType().Name);
				// Mono's message box keeps its text in this field.
				message = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Answer(form, "OK");
			}, main => started = main);

			Assert.Equal("Please restart the application manually!", message);
			Assert.Equal(new string[] { "MessageBoxForm" }, shown.ToArray());
			// MainForm keeps itself as the instance right after InitializeComponent.
			Assert.NotSame(started, MainForm.Instance);
		}

		/// <summary>
		/// Runs new MainForm() on a thread of its own. Every 200 ms a timer on that thread hands each
		/// open form to the user, also while a dialog or the main window runs; past the time limit
		/// it closes them instead, and the test fails if the start has not ended by then.
		/// </summary>
		private static void Start(Action<Form> user, Action<MainForm> started = null)
		{
			Exception failure = null;
			string left = string.Empty;
			bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
			Thread thread = new Thread(() =>
			{
				WindowsFormsSynchronizationContext.AutoInstall = false;
				ThreadContext context = new ThreadContext();
				SynchronizationContext.SetSynchronizationContext(context);
				DateTime limit = DateTime.Now.AddSeconds(TimeLimitSeconds);
				Timer timer = new Timer();
				timer.Interval = 200;
				timer.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						try
						{
							if (DateTime.Now < limit)
								user(form);
							else
							{
								left += " " + form.GetType().Name;
								if (form.Modal)
									form.DialogResult = DialogResult.Cancel;
								else
									form.Close();
							}
						}
						catch (Exception e)
						{
							failure = failure ?? e;
							limit = DateTime.MinValue;
						}
					}
				};
				timer.Start();
				try
				{
					MainForm main = new MainForm();
					if (started != null)
						started(main);
				}
				catch (Exception e)
				{
					failure = failure ?? e;
				}
				timer.Dispose();
				context.Dispose();
				if (DateTime.Now >= limit && failure == null)
					failure = new TimeoutException("The start was closed after " + TimeLimitSeconds + " s; open:" + left);
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			bool ended = thread.Join(TimeSpan.FromSeconds(TimeLimitSeconds + 30));
			WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
			Assert.True(ended, "The start did not end.");
			if (failure != null)
				throw new Exception("The start failed: " + failure.Message, failure);
		}

		/// <summary>
		/// Mono's WindowsFormsSynchronizationContext posts to the one thread that first made it in the
		/// process; this one posts to the start's own thread, where the login's BackgroundWorker
		/// reports its progress.
		/// </summary>
		private class ThreadContext : SynchronizationContext
		{
			private readonly Control control = new Control();

			public ThreadContext()
			{
				control.CreateControl();
			}

			public override void Post(SendOrPostCallback d, object state)
			{
				control.BeginInvoke(d, new object[] { state });
			}

			public override void Send(SendOrPostCallback d, object state)
			{
				control.Invoke(d, new object[] { state });
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}

			public void Dispose()
			{
				control.Dispose();
			}
		}

		private static Control Find(Form form, string name)
		{
			return form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Clicks the button after the timer's turn, as a click comes from the message loop.
		/// </summary>
		private static void Press(Form form, string buttonName)
		{
			Button button = (Button)Find(form, buttonName);
			form.BeginInvoke(new MethodInvoker(button.PerformClick));
		}

		/// <summary>
		/// Clicks a message box's button by its text.
		/// </summary>
		private static void Answer(Form form, string buttonText)
		{
			foreach (Control control in form.Controls)
				if (control is Button && control.Text.Replace("&", "") == buttonText)
					form.BeginInvoke(new MethodInvoker(((Button)control).PerformClick));
		}
	}
}
