/*
 * Shows a sliding side menu built on an Xceed SmartUI Outlook-style shortcut bar.
 * InitializeComponent wires each shortcut to a click handler that passes the work to the MainForm,
 * DataLayer, DataPool or Log singletons. A local bubble-help flag is seeded from DataPool in the
 * constructor and flipped by the Bubble Help shortcut, which also stores the choice in the
 * employee settings and updates BubbleHelp.Enabled. ShowBubbleHelpBubble and GetScreenCoordinateOf
 * supply tips and screen positions to the bubble-help feature. The two company-wide data actions
 * ask for confirmation first and run inside a Log job.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Calmelix.Core.Forms;
using Calmelix.Core;
using Xceed.SmartUI.Controls.OutlookShortcutBar;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// A borderless SlideDialog that hosts the shortcut bar; IsExpanded and Slide come from the
	/// base class.
	/// </summary>
	public class MainMenuSliderForm : SlideDialog
	{
		/// <summary>
		/// Mirrors whether bubble help is on; it picks the shortcut icon and gates
		/// ShowBubbleHelpBubble.
		/// </summary>
		private bool shortcutBubbleHelpChecked = false;
		private System.ComponentModel.IContainer components;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.SmartOutlookShortcutBar smartOutlookShortcutBar1;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutImport;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutChangePassword;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutOverViewInvoicing;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutCalculator;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutHelp;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutBubbleHelp;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutLoadSampleData;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcutResetCompany;

		/// <summary>
		/// Chains to the main constructor with no owner and a zero step, both passed unchanged to
		/// SlideDialog.
		/// </summary>
		public MainMenuSliderForm() : this(null, 0f)
		{
		}
        /// <summary>
        /// True only while the constructor runs; the Bubble Help click handler checks it so that no
        /// tip is shown during construction.
        /// </summary>
        private bool Opening = true;

		public MainMenuSliderForm(Form poOwner, float pfStep) : base(poOwner, pfStep)
		{
            this.Opening = true;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Bubble help
            DataPool.Instance.ShowInfoBoxes = -1;
            // The flag is on only when ShowInfoBoxes reads back as 1; any other value, such as -1
            // or 0, leaves bubble help off.
            this.shortcutBubbleHelpChecked = DataPool.Instance.ShowInfoBoxes == 1;
            BubbleHelp.Enabled = this.shortcutBubbleHelpChecked;
            // A tick image marks bubble help as on and a delete image marks it off; the click
            // handler uses the same pair.
            if (this.shortcutBubbleHelpChecked)
            {
                this.shortcutBubbleHelp.Image = Calmelix.Core.Properties.Resources.tick_16;
            }
            else
            {
                this.shortcutBubbleHelp.Image = Calmelix.Core.Properties.Resources.delete_16;
            }
            this.Opening = false;
		}

        /// <summary>
        /// Normalises a bubble-help point name with CheckControlNameinPointName, then registers a
        /// screen point with BubbleHelp.AddPoint. Only checkedListBoxItemBubbleHelp is handled, so
        /// any other name adds nothing. Any exception is swallowed, and a failed lookup simply adds
        /// no point.
        /// </summary>
        public void GetScreenCoordinateOf(string pointName)
        {
            try
            {
                pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
                switch (pointName)
                {
                    case "checkedListBoxItemBubbleHelp":
                        // The point lies 60 pixels right of the shortcut's centre, so a centre of
                        // (50, 120) gives (110, 120).
                        Point buttonPoint = MainForm.CenterOfSmart(this.shortcutBubbleHelp) + new Size(60, 0);
                        BubbleHelp.AddPoint(buttonPoint);
                        break;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Does nothing while bubble help is off. Otherwise it slides a collapsed panel open, so
        /// the Reset Company shortcut is on screen before the tip is anchored to it.
        /// </summary>
        public void ShowBubbleHelpBubble()
        {
            if (this.shortcutBubbleHelpChecked)
            {
                if (this.IsExpanded == false)
                {
                    this.Slide();
                }
                MainMenuForm.MenuItemInfo(MainMenuForm.GetTipTargetPoint(shortcutResetCompany), "ResetCompany");
            }
        }

		private void shortcutImport_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			MainForm.Instance.StartCEI();
		}

		private void shortcutChangePassword_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			MainForm.Instance.ChangePassword();
		}

		private void shortcutCalculator_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				// Any failure to start the calculator is ignored.
				System.Diagnostics.Process.Start("calc.exe");
			}
			catch
			{
			}
		}

		private void shortcutOverViewInvoicing_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			MainForm.Instance.ShowSplashScreen(true);
		}

		private void smartOutlookShortcutBar1_MouseLeave(object sender, System.EventArgs e)
		{
			// The bar fills the whole client area, so its MouseLeave is forwarded to SlideDialog's
			// own handler.
			SlideDialog_MouseLeave(sender, e);
		}

		private void shortcutHelp_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			System.Diagnostics.Process.Start("http://support.vendor.example");
		}

		private void shortcutBubbleHelp_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
            // The icon, the stored setting, DataPool and BubbleHelp are all updated before the
            // settings are requeried. The tip comes last and is shown only when the flag is turned
            // on outside the constructor.
            this.shortcutBubbleHelpChecked = !this.shortcutBubbleHelpChecked;
            if (this.shortcutBubbleHelpChecked)
            {
                this.shortcutBubbleHelp.Image = Calmelix.Core.Properties.Resources.tick_16;
            }
            else
            {
                this.shortcutBubbleHelp.Image = Calmelix.Core.Properties.Resources.delete_16;
            }
           // The setting is stored as Y or N, while DataPool holds 1 or 0.
           DataLayer.Instance.SetEmployeeSetting("SHOW_INFOBOXES", this.shortcutBubbleHelpChecked ? "Y" : "N");
           DataPool.Instance.ShowInfoBoxes = this.shortcutBubbleHelpChecked ? 1 : 0;
		   BubbleHelp.Enabled = this.shortcutBubbleHelpChecked;
           DataPool.Instance.RequeryEmployeeSettings();
           if (this.shortcutBubbleHelpChecked == true && this.Opening == false)
           {
               this.ShowBubbleHelpBubble();
           }
		}

		private void shortcutLoadSampleData_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// The row is read once and used for the messages and the copy call, so it must contain
			// COMPANY_NAME and COMPANY_ID.
			System.Data.DataRow currentCompany = DataPool.Instance.CurrentCompany;
			DialogResult result = Log.Instance.NotifyUser("WARNING!\r\nYou are about to load sample data into company (named: '" + currentCompany["COMPANY_NAME"].ToString() + "')!\r\n\r\nThis operation cannot be undone!", "LOAD", "CANCEL");
			// Only an OK result runs the copy; any other result leaves the data untouched.
			if (result == DialogResult.OK)
			{
				try
				{
					// BeginJob opens a job that the finally block ends whether the copy succeeds
					// or throws.
					Log.Instance.BeginJob("Loading samlpe data into company (named: '" + currentCompany["COMPANY_NAME"].ToString() + "') ...\r\n\r\nPlease wait!", true);
					
					DataLayer.Instance.P_COPY_COMPANYS_DATA(18, currentCompany["COMPANY_ID"]);

					// ErrorForm is closed on both success and failure, before the user is notified
					// or the exception is handled.
					ErrorForm.CloseInstance();
					Log.Instance.NotifyUser("Sample data successfully loaded!", new TimeSpan(0, 0, 3));
				}

				catch (Exception ex)
				{
					ErrorForm.CloseInstance();
					Log.Instance.HandleException(ex);
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}

		private void shortcutResetCompany_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			System.Data.DataRow currentCompany = DataPool.Instance.CurrentCompany;
			// Follows the same confirm-then-job pattern as loading sample data, with a
			// Firebrick-coloured warning.
			DialogResult result = Log.Instance.NotifyUser("WARNING!\r\nYou are about to delete all data from company (named: '" + currentCompany["COMPANY_NAME"].ToString() + "')!\r\n\r\nClick RESET to restore the current company to zero-data state. This operation cannot be undone!\r\n\r\nOtherwise, click CANCEL.", "RESET", "Cancel", Color.Firebrick);

			
			if(result == DialogResult.OK)
			{
				try
				{
					Log.Instance.BeginJob("Restoring company (named: '" + currentCompany["COMPANY_NAME"].ToString() + "') to zero-data state ...\r\n\r\nPlease wait!", true);
					
					// The company id is read again from DataPool here instead of from the local
					// row.
					DataLayer.Instance.F_DELETE_COMPANYS_ALL_DATA(DataPool.Instance.CurrentCompany["COMPANY_ID"]);

					ErrorForm.CloseInstance();
					Log.Instance.NotifyUser("Restore successfully completed!", new TimeSpan(0, 0, 3));
				}

				catch(Exception ex)
				{
					ErrorForm.CloseInstance();
					Log.Instance.HandleException(ex);
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}

		/// <summary>
		/// Hovering shows the Reset Company tip at the shortcut, and leaving returns the info to
		/// Default with an empty point.
		/// </summary>
		private void shortcutResetCompany_MouseEnter(object sender, System.EventArgs e)
		{
			MainMenuForm.MenuItemInfo(MainMenuForm.GetTipTargetPoint(shortcutResetCompany), "ResetCompany");
		}

		private void shortcutResetCompany_MouseLeave(object sender, System.EventArgs e)
		{
			MainMenuForm.MenuItemInfo(Point.Empty, "Default");
		}

		/// <summary>
		/// Same hover pattern as Reset Company, using the LoadSampleData tip.
		/// </summary>
		private void shortcutLoadSampleData_MouseEnter(object sender, System.EventArgs e)
		{
			MainMenuForm.MenuItemInfo(MainMenuForm.GetTipTargetPoint(shortcutLoadSampleData), "LoadSampleData");
		}

		private void shortcutLoadSampleData_MouseLeave(object sender, System.EventArgs e)
		{
			MainMenuForm.MenuItemInfo(Point.Empty, "Default");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are disposed only when disposing is true, and the base class
			// is disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenuSliderForm));
			this.smartOutlookShortcutBar1 = new Xceed.SmartUI.Controls.OutlookShortcutBar.SmartOutlookShortcutBar(this.components);
			this.shortcutImport = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Import Data");
			this.shortcutCalculator = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Calculator");
			this.shortcutChangePassword = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Change Password");
			this.shortcutOverViewInvoicing = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Invoicing Summary");
			this.shortcutBubbleHelp = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Bubble Help");
			this.shortcutHelp = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Online Help");
			this.shortcutLoadSampleData = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Load Sample Data");
			this.shortcutResetCompany = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Reset Company");
			this.SuspendLayout();
			// 
			// smartOutlookShortcutBar1
			// 
			this.smartOutlookShortcutBar1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.smartOutlookShortcutBar1.BackColor = System.Drawing.Color.Black;
			this.smartOutlookShortcutBar1.Cursor = System.Windows.Forms.Cursors.Default;
			this.smartOutlookShortcutBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.smartOutlookShortcutBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																							this.shortcutImport,
																							this.shortcutCalculator,
																							this.shortcutChangePassword,
																							this.shortcutOverViewInvoicing,
																							this.shortcutBubbleHelp,
																							this.shortcutHelp,
																							this.shortcutLoadSampleData,
																							this.shortcutResetCompany});
			this.smartOutlookShortcutBar1.Location = new System.Drawing.Point(-1, -1);
			this.smartOutlookShortcutBar1.Name = "smartOutlookShortcutBar1";
			this.smartOutlookShortcutBar1.Size = new System.Drawing.Size(128, 219);
			this.smartOutlookShortcutBar1.TabIndex = 7;
			this.smartOutlookShortcutBar1.Text = "smartOutlookShortcutBar1";
			this.smartOutlookShortcutBar1.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.OfficeXP;
			// 
			// shortcutImport
			// 
			this.shortcutImport.ForeColor = System.Drawing.Color.White;
			this.shortcutImport.Image = global::Calmelix.Core.Properties.Resources.cei;
			this.shortcutImport.Text = "Import Data";
			this.shortcutImport.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutImport_Click);
			// 
			// shortcutCalculator
			// 
			this.shortcutCalculator.ForeColor = System.Drawing.Color.White;
			this.shortcutCalculator.Image = global::Calmelix.Core.Properties.Resources.Calculator;
			this.shortcutCalculator.Text = "Calculator";
			this.shortcutCalculator.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutCalculator_Click);
			// 
			// shortcutChangePassword
			// 
			this.shortcutChangePassword.ForeColor = System.Drawing.Color.White;
			this.shortcutChangePassword.Image = global::Calmelix.Core.Properties.Resources.Password16;
			this.shortcutChangePassword.Text = "Change Password";
			this.shortcutChangePassword.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutChangePassword_Click);
			// 
			// shortcutOverViewInvoicing
			// 
			this.shortcutOverViewInvoicing.ForeColor = System.Drawing.Color.White;
			this.shortcutOverViewInvoicing.Image = global::Calmelix.Core.Properties.Resources.invoice16;
			this.shortcutOverViewInvoicing.Text = "Invoicing Summary";
			this.shortcutOverViewInvoicing.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutOverViewInvoicing_Click);
			// 
			// shortcutBubbleHelp
			// 
			this.shortcutBubbleHelp.Image = ((System.Drawing.Image)(resources.GetObject("shortcutBubbleHelp.Image")));
			this.shortcutBubbleHelp.Text = "Bubble Help";
			this.shortcutBubbleHelp.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutBubbleHelp_Click);
			// 
			// shortcutHelp
			// 
			this.shortcutHelp.Image = global::Calmelix.Core.Properties.Resources.Help;
			this.shortcutHelp.Text = "Online Help";
			this.shortcutHelp.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutHelp_Click);
			// 
			// shortcutLoadSampleData
			// 
			this.shortcutLoadSampleData.Image = global::Calmelix.Core.Properties.Resources.load_data16;
			this.shortcutLoadSampleData.Text = "Load Sample Data";
			this.shortcutLoadSampleData.ToolTipText = "Load sample data for demo and trial.";
			this.shortcutLoadSampleData.MouseEnter += new System.EventHandler(this.shortcutLoadSampleData_MouseEnter);
			this.shortcutLoadSampleData.MouseLeave += new System.EventHandler(this.shortcutLoadSampleData_MouseLeave);
			this.shortcutLoadSampleData.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutLoadSampleData_Click);
			// 
			// shortcutResetCompany
			// 
			this.shortcutResetCompany.Image = global::Calmelix.Core.Properties.Resources.zero_reset;
			this.shortcutResetCompany.Text = "Reset Company";
			this.shortcutResetCompany.ToolTipText = "Use Reset Company tool to erase all data, and restore your company into the zero" +
				"-data state. ";
			this.shortcutResetCompany.MouseEnter += new System.EventHandler(this.shortcutResetCompany_MouseEnter);
			this.shortcutResetCompany.MouseLeave += new System.EventHandler(this.shortcutResetCompany_MouseLeave);
			this.shortcutResetCompany.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.shortcutResetCompany_Click);
			// 
			// MainMenuSliderForm
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(126, 217);
			this.Controls.Add(this.smartOutlookShortcutBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "MainMenuSliderForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
