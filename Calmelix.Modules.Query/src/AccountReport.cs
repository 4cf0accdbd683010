/*
 * Shows the transactions of the personal account selected in the tree, issued between the two
 * picked dates, in a read-only grid with title and sum rows. Selecting an account or changing
 * either date runs Requery. Requery rewrites one reused filter with the account and date range,
 * clears the table, refills it from that filter, and rebinds the grid. The table schema and grid
 * layout come from the first Account client view. Without such a view, Requery never queries.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Query
{
	/// <summary>
	/// Statement of a personal account ("Folyószámla Riport"): the transactions of the account
	/// chosen in the tree between the two dates, with their sums. The rows come from a temporary
	/// transaction filter on the account, shown in the first transaction layout.
	/// </summary>
	public class AccountReport : TabBase
	{
		private Calmelix.Core.Controls.CSProjectSelector projectSelector;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel panelReport;
		private System.Windows.Forms.Panel panelDates;
		private System.Windows.Forms.Label labelFrom;
		private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.DateTimePicker dateTimePickerTo;
		private Calmelix.Core.Controls.CSDataGrid gridControlTransactions;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created on the first Requery and reused, with its conditions overwritten each time.
		/// </summary>
		private Filter accountFilter;
		/// <summary>
		/// Gets its one table only when an Account layout exists, and Requery returns while it has
		/// none.
		/// </summary>
		private DataSet transactions = new DataSet();

		public AccountReport()
		{
			InitializeComponent();

			RemoveTab(filter);
			RemoveTab(view);
			list.Text = this.Text;
			ComboBoxFilter_Visible = false;

			// The default range runs from the start of the current year to today. ValueChanged is
			// hooked after these assignments, so setting them runs no query.
			dateTimePickerFrom.Value = new DateTime(DateTime.Today.Year, 1, 1);
			dateTimePickerTo.Value = DateTime.Today;
			dateTimePickerFrom.ValueChanged += new EventHandler(Requery);
			dateTimePickerTo.ValueChanged += new EventHandler(Requery);

			// The tree offers only the projects returned for "PERSONAL_ACCOUNT".
			projectSelector.Projects = DataPool.Instance.GetProjects("PERSONAL_ACCOUNT");

			ArrayList layouts = ClientViews.Instance.GetClientViews(ClientViewType.Account);
			if (layouts.Count != 0)
			{
				gridControlTransactions.ClientView = (ClientView)layouts[0];
				transactions.Tables.Add(((ClientView)layouts[0]).GenerateDataTableSchema("transactions"));
			}

			AddMethod(Tabs("list"), new EventHandler(Requery), MethodType.Requery);
			AddMethod(Tabs("list"), new EventHandler(Print), MethodType.Print);
			AddMethod(Tabs("list"), new EventHandler(PrintPreview), MethodType.PrintPreview);

			SetClientUIProperties("AccountReport", false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The transactions of the chosen account; nothing is asked while no account is chosen.
		/// </summary>
		private void Requery(object sender, EventArgs e)
		{
			if (projectSelector.SelectedProjectId == null || transactions.Tables.Count == 0)
				return;
			try
			{
				Log.Instance.BeginJob("Query-00500100");
				if (accountFilter == null)
					accountFilter = Filter.New("ACCOUNT_FILTER", false);
				DataRow account = projectSelector.SelectedProjectRow;
				// A list condition holding just the selected account's id and name.
				accountFilter.SetListCondition("PROJECT_ID", new ArrayList(new object[] { account["PROJECT_ID"] }),
					new ArrayList(new object[] { account["PROJECT_NAME"] }), "N");
				// Both dates are passed as text in yyyy.MM.dd form.
				accountFilter.SetRangeCondition("ISSUE_DATE", dateTimePickerFrom.Value.ToString("yyyy.MM.dd"),
					dateTimePickerTo.Value.ToString("yyyy.MM.dd"), "N");
				accountFilter.FilterName = account["PROJECT_NAME"].ToString();

				gridControlTransactions.BeginInit();
				// Old rows are cleared before the fill, and AcceptChanges leaves the loaded rows
				// Unchanged.
				transactions.Tables[0].Clear();
				DataLayer.Instance.GetFilterResult(accountFilter.FilterType, accountFilter.ToString(), transactions.Tables[0]);
				transactions.AcceptChanges();
				gridControlTransactions.DataSet = transactions;
				// Both project columns look names up in the full project list, since a counter
				// project need not be one of the accounts in the tree.
				gridControlTransactions.BindComboDatasource("PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
				gridControlTransactions.BindComboDatasource("COUNTER_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);
				// The title shows the account name and the date range in the short date format.
				gridControlTransactions.TitleRow.Text = accountFilter.FilterName + ": " + dateTimePickerFrom.Value.ToShortDateString()
					+ " - " + dateTimePickerTo.Value.ToShortDateString();
				gridControlTransactions.EndInit();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		private void Print(object sender, EventArgs e)
		{
			gridControlTransactions.Print();
		}

		private void PrintPreview(object sender, EventArgs e)
		{
			gridControlTransactions.PrintPreview();
		}

		private void projectSelector_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Every selection in the tree runs a new query.
			Requery(sender, e);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountReport));
			this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.splitter = new System.Windows.Forms.Splitter();
			this.panelReport = new System.Windows.Forms.Panel();
			this.panelDates = new System.Windows.Forms.Panel();
			this.labelFrom = new System.Windows.Forms.Label();
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.labelTo = new System.Windows.Forms.Label();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.gridControlTransactions = new Calmelix.Core.Controls.CSDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTransactions)).BeginInit();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.panelReport.SuspendLayout();
			this.panelDates.SuspendLayout();
			this.SuspendLayout();
			// 
			// list
			// 
			this.list.Controls.Add(this.panelReport);
			this.list.Controls.Add(this.splitter);
			this.list.Controls.Add(this.projectSelector);
			this.list.Size = new System.Drawing.Size(736, 492);
			this.list.Text = "Folyószámla Riport";
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			// 
			// projectSelector
			// 
			this.projectSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.projectSelector.Location = new System.Drawing.Point(0, 0);
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.Project;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.SelectedProjectId = null;
			this.projectSelector.Size = new System.Drawing.Size(235, 492);
			this.projectSelector.TabIndex = 0;
			this.projectSelector.Title = "Folyószámlák";
			this.projectSelector.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterSelect);
			// 
			// splitter
			// 
			this.splitter.BackColor = System.Drawing.Color.Gold;
			this.splitter.Location = new System.Drawing.Point(235, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(4, 492);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// panelReport
			// 
			this.panelReport.Controls.Add(this.gridControlTransactions);
			this.panelReport.Controls.Add(this.panelDates);
			this.panelReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelReport.Location = new System.Drawing.Point(239, 0);
			this.panelReport.Name = "panelReport";
			this.panelReport.Size = new System.Drawing.Size(497, 492);
			this.panelReport.TabIndex = 2;
			// 
			// panelDates
			// 
			this.panelDates.Controls.Add(this.labelFrom);
			this.panelDates.Controls.Add(this.dateTimePickerFrom);
			this.panelDates.Controls.Add(this.labelTo);
			this.panelDates.Controls.Add(this.dateTimePickerTo);
			this.panelDates.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDates.Location = new System.Drawing.Point(0, 0);
			this.panelDates.Name = "panelDates";
			this.panelDates.Size = new System.Drawing.Size(497, 32);
			this.panelDates.TabIndex = 0;
			// 
			// labelFrom
			// 
			this.labelFrom.Location = new System.Drawing.Point(4, 8);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(80, 16);
			this.labelFrom.TabIndex = 0;
			this.labelFrom.Text = "Kezdő Dátum";
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerFrom.Location = new System.Drawing.Point(88, 5);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.Size = new System.Drawing.Size(92, 20);
			this.dateTimePickerFrom.TabIndex = 1;
			// 
			// labelTo
			// 
			this.labelTo.Location = new System.Drawing.Point(196, 8);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(80, 16);
			this.labelTo.TabIndex = 2;
			this.labelTo.Text = "Utolsó Dátum";
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerTo.Location = new System.Drawing.Point(280, 5);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(92, 20);
			this.dateTimePickerTo.TabIndex = 3;
			// 
			// gridControlTransactions
			// 
			this.gridControlTransactions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControlTransactions.HasGroupByRow = false;
			this.gridControlTransactions.HasInsertionRow = false;
			this.gridControlTransactions.HasSumRow = true;
			this.gridControlTransactions.HasTitleRow = true;
			this.gridControlTransactions.Location = new System.Drawing.Point(0, 32);
			this.gridControlTransactions.Name = "gridControlTransactions";
			this.gridControlTransactions.ReadOnly = true;
			this.gridControlTransactions.Size = new System.Drawing.Size(497, 460);
			this.gridControlTransactions.TabIndex = 1;
			// 
			// AccountReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "AccountReport";
			this.Text = "Folyószámla Riport";
			((System.ComponentModel.ISupportInitialize)(this.gridControlTransactions)).EndInit();
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.list.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.panelReport.ResumeLayout(false);
			this.panelDates.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
