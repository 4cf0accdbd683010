/*
 * Draws a chart for one bank account, with a text box over it that reports the bank's balance and
 * the computed balance. The constructor sets the base chart's type, interval, axis options and
 * date window, and BankAccountID picks the account. RefreshBalances resets the text box to a
 * template, then sets four write-only properties that each replace one placeholder token. The link
 * labels and a click on the text box hand off to MainForm actions, and the toolbar link toggles
 * all three overlays.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Lite;
using Oracle.DataAccess.Client;

#endregion

namespace Calmelix.Core.Controls
{
	public class CSBankAccountSystemChart : Calmelix.Core.Controls.CSChart
	{
		private System.ComponentModel.IContainer components;
		private Calmelix.Core.Controls.RichTextBoxEx richTextBoxExInfo1;
        private LinkLabel linkLabelImport;
        private LinkLabel linkLabelAddInvoice;

		public CSBankAccountSystemChart()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			SystemChartType = "BankAccount Rolled+Changes";
			SelectedXIntervall = "WW";
			SelectedYAxisOption = "GROSS_SUM";  
            SelectedXAxisOption = "ISSUE_DATE";

            // The window runs from 300 days before to 60 days after the moment the control is
            // constructed.
            LowDateInterval = DateTime.Now.AddDays(-300);

            HighDateInterval = DateTime.Now.AddDays(60); 
		}

		/// <summary>
		/// Stored in the base chart's first parameter; while it is null, RefreshBalances leaves the
		/// text box untouched.
		/// </summary>
		public string BankAccountID
		{
			get
			{return SystemChartparam1;}
			set
			{SystemChartparam1 = value;}
		}

		protected override void  InitializeChart()
		{
			base.InitializeChart();
			// This runs after base.InitializeChart, so the overlays take the chart background as
			// the base set it.
			richTextBoxExInfo1.BackColor = chart.BackColor;
			linkLabelAddInvoice.BackColor = chart.BackColor;
			linkLabelImport.BackColor = chart.BackColor;
        }

        private void linkLabelImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainForm.Instance.StartCEI(); 
        }

		public void RefreshBalances()
		{
			if (BankAccountID != null)
			{
				try
				{
					// The template must be restored first, because each setter below consumes its
					// token and a second refresh would otherwise find nothing to fill.
					this.richTextBoxExInfo1.Text = "Balance at Bank:\t#BBon #BD\nCalmelix Balance: \t#CBon #CD";

					// If no row matches, indexing [0] throws and the outer catch hides the text
					// box.
					DataRow CurrentRow = DataPool.Instance.BankAccounts.Tables[0].Select("BANK_ACCOUNT_ID = " + BankAccountID)[0];

					try//Calmelix Balance is the Sum of all Incomings (NOT OLD) - all Outgoings of BankAccount
					{
						// Convert.ToInt32 turns each column into a whole number before
						// subtracting, so 1500 incomings minus 400 outgoings gives "1100".
						CalmelixBalance = Convert.ToString(Convert.ToInt32(CurrentRow["COMPUTED_INCOMINGS"]) - Convert.ToInt32(CurrentRow["COMPUTED_OUTGOINGS"]));
						CalmelixBalanceDate = Convert.ToDateTime(CurrentRow["LAST_COMPUTE_TIME"]).ToShortDateString();
					}
					catch
					{
						// A null or unconvertible column lands here, so the balance and its date
						// both show "?".
						CalmelixBalance ="?";
						CalmelixBalanceDate = "?";
					}

					try
					{
						BankAccountBalance = Convert.ToString(Convert.ToInt32(CurrentRow["ACTUAL_BALANCE"]));
						BankAccountBalanceDate = Convert.ToDateTime(CurrentRow["LAST_ACTUAL_TIME"]).ToShortDateString();
					}
					catch
					{
						BankAccountBalance = "?";
						BankAccountBalanceDate = "?";
					}
					this.richTextBoxExInfo1.Visible = true;

				}
				catch 
				{this.richTextBoxExInfo1.Visible = false;}
			}
		}

		public string BankAccountBalance
		{
			set
			{
				string strValue;
				strValue = value;
				// Values over seven characters get a trailing space and shorter ones get a tab, so
				// "12345678" becomes "12345678 " and "1100" becomes "1100\t".
				if (strValue.Length > 7)
				{strValue = strValue + " ";}
				else
				{strValue = strValue + "\t";}
				richTextBoxExInfo1.Text = richTextBoxExInfo1.Text.Replace("#BB",strValue);
			}
		}

		public string BankAccountBalanceDate
		{
			set
			{
				string strValue = value.Replace(" ","");
				richTextBoxExInfo1.Text = richTextBoxExInfo1.Text.Replace("#BD",strValue);
			}
		}

		public string CalmelixBalance
		{
			set
			{
				string strValue;
				strValue = value;
				if (strValue.Length > 7)
				{strValue = strValue + " ";}
				else
				{strValue = strValue + "\t";}
				richTextBoxExInfo1.Text = richTextBoxExInfo1.Text.Replace("#CB",strValue);
			}
		}

		public string CalmelixBalanceDate
		{
			set
			{
				string strValue = value.Replace(" ","");
				richTextBoxExInfo1.Text = richTextBoxExInfo1.Text.Replace("#CD",strValue);
			}
		}

		private void chart_Resize(object sender, System.EventArgs e)
		{
			// At 550 pixels or less the box is hidden, but a later RefreshBalances shows it again
			// whatever the width.
			if (this.chart.Width > 550)
			{ richTextBoxExInfo1.Visible = true; }
			else
			{ richTextBoxExInfo1.Visible = false; }
		}

		private void linkLabelAddInvoice_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			MainForm.Instance.StartBillInsert(null);
		}

		private void linkToolbar_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            // Each control is flipped separately, so after a resize hides only the text box, the
            // three no longer match.
            richTextBoxExInfo1.Visible = !richTextBoxExInfo1.Visible;
            linkLabelAddInvoice.Visible = !linkLabelAddInvoice.Visible;
            linkLabelImport.Visible = !linkLabelImport.Visible;
		}

		private void richTextBoxExInfo1_Click(object sender, System.EventArgs e)
		{
			MainForm.Instance.StartDailyLiquid();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.richTextBoxExInfo1 = new Calmelix.Core.Controls.RichTextBoxEx();
			this.linkLabelImport = new System.Windows.Forms.LinkLabel();
			this.linkLabelAddInvoice = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaiting)).BeginInit();
			this.SuspendLayout();
			// 
			// chart
			// 
			this.chart.AxisX.TextColor = System.Drawing.SystemColors.ControlText;
			this.chart.AxisY.TextColor = System.Drawing.SystemColors.ControlText;
			this.chart.AxisY2.TextColor = System.Drawing.SystemColors.ControlText;
			this.chart.DataEditorObj.Docked = SysaVo.ChartFX.Docked.Bottom;
			// 
			// linkToolbar
			// 
			this.linkToolbar.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkToolbar_LinkClicked);
			// 
			// linkLabelAxisYSum
			// 
			this.linkLabelAxisYSum.Enabled = false;
			// 
			// linkLabelAxisXDate
			// 
			this.linkLabelAxisXDate.Enabled = false;
			// 
			// richTextBoxExInfo1
			// 
			this.richTextBoxExInfo1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBoxExInfo1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBoxExInfo1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.richTextBoxExInfo1.ForeColor = System.Drawing.Color.Blue;
			this.richTextBoxExInfo1.Location = new System.Drawing.Point(419, 1);
			this.richTextBoxExInfo1.Name = "richTextBoxExInfo1";
			this.richTextBoxExInfo1.ReadOnly = true;
			this.richTextBoxExInfo1.Size = new System.Drawing.Size(238, 28);
			this.richTextBoxExInfo1.TabIndex = 1;
			this.richTextBoxExInfo1.Text = "Balance at Bank:\t#BBon #BD\nCalmelix Balance: \t#CBon #CD";
			this.richTextBoxExInfo1.Click += new System.EventHandler(this.richTextBoxExInfo1_Click);
			// 
			// linkLabelImport
			// 
			this.linkLabelImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelImport.AutoSize = true;
			this.linkLabelImport.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelImport.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabelImport.Location = new System.Drawing.Point(655, 1);
			this.linkLabelImport.Name = "linkLabelImport";
			this.linkLabelImport.Size = new System.Drawing.Size(87, 13);
			this.linkLabelImport.TabIndex = 2;
			this.linkLabelImport.TabStop = true;
			this.linkLabelImport.Text = "Import Statement";
			this.linkLabelImport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelImport_LinkClicked);
			// 
			// linkLabelAddInvoice
			// 
			this.linkLabelAddInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelAddInvoice.AutoSize = true;
			this.linkLabelAddInvoice.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelAddInvoice.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabelAddInvoice.Location = new System.Drawing.Point(663, 14);
			this.linkLabelAddInvoice.Name = "linkLabelAddInvoice";
			this.linkLabelAddInvoice.Size = new System.Drawing.Size(64, 13);
			this.linkLabelAddInvoice.TabIndex = 3;
			this.linkLabelAddInvoice.TabStop = true;
			this.linkLabelAddInvoice.Text = "Add Invoice";
			this.linkLabelAddInvoice.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddInvoice_LinkClicked);
			// 
			// CSBankAccountSystemChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.linkLabelImport);
			this.Controls.Add(this.linkLabelAddInvoice);
			this.Controls.Add(this.richTextBoxExInfo1);
			this.Name = "CSBankAccountSystemChart";
			this.Resize += new System.EventHandler(this.chart_Resize);
			this.Controls.SetChildIndex(this.pictureBoxWaiting, 0);
			this.Controls.SetChildIndex(this.chart, 0);
			this.Controls.SetChildIndex(this.comboBoxAxisYSum, 0);
			this.Controls.SetChildIndex(this.linkIntervallWW, 0);
			this.Controls.SetChildIndex(this.linkIntervallDDD, 0);
			this.Controls.SetChildIndex(this.linkIntervallMM, 0);
			this.Controls.SetChildIndex(this.linkIntervallQ, 0);
			this.Controls.SetChildIndex(this.linkIntervallYYYY, 0);
			this.Controls.SetChildIndex(this.linkToolbar, 0);
			this.Controls.SetChildIndex(this.linkLabelAxisYSum, 0);
			this.Controls.SetChildIndex(this.linkLabelAxisXDate, 0);
			this.Controls.SetChildIndex(this.comboBoxAxisXDate, 0);
			this.Controls.SetChildIndex(this.csIntervalSelector1, 0);
			this.Controls.SetChildIndex(this.richTextBoxExInfo1, 0);
			this.Controls.SetChildIndex(this.linkLabelAddInvoice, 0);
			this.Controls.SetChildIndex(this.linkLabelImport, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaiting)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
