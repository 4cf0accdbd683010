/*
 * Shows a fixed overview of invoicing and stores whether it should appear again. The constructor
 * checks the box when the employee setting is missing, null or "Y". If reading fails, the error is
 * ignored and the box stays unchecked. OK writes "Y" or "N" and closes the window even if saving
 * fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core
{
	/// <summary>
	/// The "Overview of Invoicing" tip window. Its check box keeps the employee setting
	/// #SHOWTIP_OVERVIEW_INVOICING (Y/N) that MainForm.ShowSplashScreen reads.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelOverview;
		private System.Windows.Forms.CheckBox checkBoxShowAgain;
		private System.Windows.Forms.Button buttonOK;

		public SplashScreen()
		{
			InitializeComponent();
			try
			{
				object show = DataLayer.Instance.GetEmployeeSetting("#SHOWTIP_OVERVIEW_INVOICING");
				checkBoxShowAgain.Checked = show == null || show.Equals(DBNull.Value) || show.Equals("Y");
			}
			catch
			{
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				DataLayer.Instance.SetEmployeeSetting("#SHOWTIP_OVERVIEW_INVOICING", checkBoxShowAgain.Checked ? "Y" : "N");
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			Close();
		}

		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelOverview = new System.Windows.Forms.Label();
			this.checkBoxShowAgain = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.labelTitle.Location = new System.Drawing.Point(16, 12);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(500, 28);
			this.labelTitle.Text = "Overview of Invoicing";
			// 
			// labelOverview
			// 
			this.labelOverview.Location = new System.Drawing.Point(16, 48);
			this.labelOverview.Name = "labelOverview";
			this.labelOverview.Size = new System.Drawing.Size(500, 210);
			this.labelOverview.Text =
				"1. Settings (F7): enter your bank accounts, invoice statuses and items.\r\n\r\n" +
				"2. Partner Manager: add your customers and suppliers.\r\n\r\n" +
				"3. New Invoice: choose the partner, the direction (issued or received), the folder, the dates " +
				"and the amounts. From any two of net sum, tax, tax % and gross sum the others are calculated.\r\n\r\n" +
				"4. Invoice Manager and Invoice List: find invoices with saved filters, view, print or split them.\r\n\r\n" +
				"5. Payments: pay an invoice from its view, or pay several invoices at once with New Payment.\r\n\r\n" +
				"6. Dashboard and Bank Account Balances: follow your accounts and filters on charts.";
			// 
			// checkBoxShowAgain
			// 
			this.checkBoxShowAgain.Location = new System.Drawing.Point(16, 270);
			this.checkBoxShowAgain.Name = "checkBoxShowAgain";
			this.checkBoxShowAgain.Size = new System.Drawing.Size(300, 24);
			this.checkBoxShowAgain.Text = "Show this overview at start";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(436, 268);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 26);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// SplashScreen
			// 
			this.AcceptButton = this.buttonOK;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(532, 308);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelOverview);
			this.Controls.Add(this.checkBoxShowAgain);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Calmelix";
			this.ResumeLayout(false);
		}
	}
}
