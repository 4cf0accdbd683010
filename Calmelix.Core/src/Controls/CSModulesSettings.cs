/*
 * Builds the modules page of the settings as designer layout only: a header label and one check
 * box per module, all docked to the top. The boxes and panels are public, so the settings form
 * sets and reads the boxes and enables the panels directly. Every module after Accounting and
 * Query sits alone in its own panel, so that module can be enabled or disabled as a block.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// The modules page of the settings: one check box per module, read into and from the
	/// Settings.Instance module flags by the settings form. The modules that need a licence sit on
	/// their own panel, which the settings form enables or disables.
	/// </summary>
	public class CSModulesSettings : System.Windows.Forms.UserControl
	{
		#region Designer fields

		public System.Windows.Forms.CheckBox checkBoxAccounting;
		public System.Windows.Forms.CheckBox checkBoxQuery;
		public System.Windows.Forms.CheckBox checkBoxInvoiceAdvanced;
		public System.Windows.Forms.Panel panelInvoiceAdvanced;
		public System.Windows.Forms.CheckBox checkBoxProjectsAdvanced;
		public System.Windows.Forms.Panel panelProjectAdvanced;
		public System.Windows.Forms.CheckBox checkBoxAnalysis;
		public System.Windows.Forms.Panel panelAnalysis;
		public System.Windows.Forms.CheckBox checkBoxDocuments;
		public System.Windows.Forms.Panel panelDocuments;
		public System.Windows.Forms.CheckBox checkBoxStock;
		public System.Windows.Forms.Panel panelStock;
		public System.Windows.Forms.CheckBox checkBoxServices;
		public System.Windows.Forms.Panel panelServices;
		public System.Windows.Forms.CheckBox checkBoxSalary;
		public System.Windows.Forms.Panel panelSalary;
		public System.Windows.Forms.CheckBox checkBoxEmployee;
		public System.Windows.Forms.Panel panelMultiUser;
		/// <summary>
		/// Only the label is private; it is fixed text that no other code touches.
		/// </summary>
		private System.Windows.Forms.Label labelInfo;
		private System.ComponentModel.IContainer components = null;

		#endregion

		public CSModulesSettings()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Docking works from the last added control to the first, so adding panelMultiUser first
		/// and labelInfo last puts the label at the top, with Accounting right below it and the
		/// employee module at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelInfo = new System.Windows.Forms.Label();
			this.checkBoxAccounting = new System.Windows.Forms.CheckBox();
			this.checkBoxQuery = new System.Windows.Forms.CheckBox();
			this.checkBoxInvoiceAdvanced = new System.Windows.Forms.CheckBox();
			this.panelInvoiceAdvanced = new System.Windows.Forms.Panel();
			this.checkBoxProjectsAdvanced = new System.Windows.Forms.CheckBox();
			this.panelProjectAdvanced = new System.Windows.Forms.Panel();
			this.checkBoxAnalysis = new System.Windows.Forms.CheckBox();
			this.panelAnalysis = new System.Windows.Forms.Panel();
			this.checkBoxDocuments = new System.Windows.Forms.CheckBox();
			this.panelDocuments = new System.Windows.Forms.Panel();
			this.checkBoxStock = new System.Windows.Forms.CheckBox();
			this.panelStock = new System.Windows.Forms.Panel();
			this.checkBoxServices = new System.Windows.Forms.CheckBox();
			this.panelServices = new System.Windows.Forms.Panel();
			this.checkBoxSalary = new System.Windows.Forms.CheckBox();
			this.panelSalary = new System.Windows.Forms.Panel();
			this.checkBoxEmployee = new System.Windows.Forms.CheckBox();
			this.panelMultiUser = new System.Windows.Forms.Panel();
			this.panelInvoiceAdvanced.SuspendLayout();
			this.panelProjectAdvanced.SuspendLayout();
			this.panelAnalysis.SuspendLayout();
			this.panelDocuments.SuspendLayout();
			this.panelStock.SuspendLayout();
			this.panelServices.SuspendLayout();
			this.panelSalary.SuspendLayout();
			this.panelMultiUser.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelInfo
			// 
			this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Padding = new System.Windows.Forms.Padding(8, 8, 0, 0);
			this.labelInfo.Size = new System.Drawing.Size(600, 36);
			this.labelInfo.TabIndex = 0;
			this.labelInfo.Text = "Modules shown in the menus:";
			// 
			// checkBoxAccounting
			// 
			this.checkBoxAccounting.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkBoxAccounting.Name = "checkBoxAccounting";
			this.checkBoxAccounting.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxAccounting.Size = new System.Drawing.Size(600, 28);
			this.checkBoxAccounting.TabIndex = 0;
			this.checkBoxAccounting.Text = "Accounting: transactions, bank accounts and journals";
			// 
			// checkBoxQuery
			// 
			this.checkBoxQuery.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkBoxQuery.Name = "checkBoxQuery";
			this.checkBoxQuery.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxQuery.Size = new System.Drawing.Size(600, 28);
			this.checkBoxQuery.TabIndex = 1;
			this.checkBoxQuery.Text = "Queries: reports and charts";
			// 
			// panelInvoiceAdvanced
			// 
			this.panelInvoiceAdvanced.Controls.Add(this.checkBoxInvoiceAdvanced);
			this.panelInvoiceAdvanced.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelInvoiceAdvanced.Name = "panelInvoiceAdvanced";
			this.panelInvoiceAdvanced.Size = new System.Drawing.Size(600, 28);
			this.panelInvoiceAdvanced.TabIndex = 2;
			// 
			// checkBoxInvoiceAdvanced
			// 
			this.checkBoxInvoiceAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxInvoiceAdvanced.Name = "checkBoxInvoiceAdvanced";
			this.checkBoxInvoiceAdvanced.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxInvoiceAdvanced.TabIndex = 0;
			this.checkBoxInvoiceAdvanced.Text = "Advanced invoicing: periodical invoices";
			// 
			// panelProjectAdvanced
			// 
			this.panelProjectAdvanced.Controls.Add(this.checkBoxProjectsAdvanced);
			this.panelProjectAdvanced.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelProjectAdvanced.Name = "panelProjectAdvanced";
			this.panelProjectAdvanced.Size = new System.Drawing.Size(600, 28);
			this.panelProjectAdvanced.TabIndex = 3;
			// 
			// checkBoxProjectsAdvanced
			// 
			this.checkBoxProjectsAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxProjectsAdvanced.Name = "checkBoxProjectsAdvanced";
			this.checkBoxProjectsAdvanced.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxProjectsAdvanced.TabIndex = 0;
			this.checkBoxProjectsAdvanced.Text = "Advanced folders: folder filters and folder lists";
			// 
			// panelAnalysis
			// 
			this.panelAnalysis.Controls.Add(this.checkBoxAnalysis);
			this.panelAnalysis.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelAnalysis.Name = "panelAnalysis";
			this.panelAnalysis.Size = new System.Drawing.Size(600, 28);
			this.panelAnalysis.TabIndex = 4;
			// 
			// checkBoxAnalysis
			// 
			this.checkBoxAnalysis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxAnalysis.Name = "checkBoxAnalysis";
			this.checkBoxAnalysis.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxAnalysis.TabIndex = 0;
			this.checkBoxAnalysis.Text = "Analysis: planning variables and coherencies";
			// 
			// panelDocuments
			// 
			this.panelDocuments.Controls.Add(this.checkBoxDocuments);
			this.panelDocuments.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDocuments.Name = "panelDocuments";
			this.panelDocuments.Size = new System.Drawing.Size(600, 28);
			this.panelDocuments.TabIndex = 5;
			// 
			// checkBoxDocuments
			// 
			this.checkBoxDocuments.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxDocuments.Name = "checkBoxDocuments";
			this.checkBoxDocuments.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxDocuments.TabIndex = 0;
			this.checkBoxDocuments.Text = "Documents: document explorer";
			// 
			// panelStock
			// 
			this.panelStock.Controls.Add(this.checkBoxStock);
			this.panelStock.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelStock.Name = "panelStock";
			this.panelStock.Size = new System.Drawing.Size(600, 28);
			this.panelStock.TabIndex = 6;
			// 
			// checkBoxStock
			// 
			this.checkBoxStock.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxStock.Name = "checkBoxStock";
			this.checkBoxStock.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxStock.TabIndex = 0;
			this.checkBoxStock.Text = "Stock: items and translocations";
			// 
			// panelServices
			// 
			this.panelServices.Controls.Add(this.checkBoxServices);
			this.panelServices.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelServices.Name = "panelServices";
			this.panelServices.Size = new System.Drawing.Size(600, 28);
			this.panelServices.TabIndex = 7;
			// 
			// checkBoxServices
			// 
			this.checkBoxServices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxServices.Name = "checkBoxServices";
			this.checkBoxServices.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxServices.TabIndex = 0;
			this.checkBoxServices.Text = "Services: service schedules and timetables";
			// 
			// panelSalary
			// 
			this.panelSalary.Controls.Add(this.checkBoxSalary);
			this.panelSalary.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSalary.Name = "panelSalary";
			this.panelSalary.Size = new System.Drawing.Size(600, 28);
			this.panelSalary.TabIndex = 8;
			// 
			// checkBoxSalary
			// 
			this.checkBoxSalary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxSalary.Name = "checkBoxSalary";
			this.checkBoxSalary.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxSalary.TabIndex = 0;
			this.checkBoxSalary.Text = "Salary: personal accounts and allowances";
			// 
			// panelMultiUser
			// 
			this.panelMultiUser.Controls.Add(this.checkBoxEmployee);
			this.panelMultiUser.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMultiUser.Name = "panelMultiUser";
			this.panelMultiUser.Size = new System.Drawing.Size(600, 28);
			this.panelMultiUser.TabIndex = 9;
			// 
			// checkBoxEmployee
			// 
			this.checkBoxEmployee.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBoxEmployee.Name = "checkBoxEmployee";
			this.checkBoxEmployee.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.checkBoxEmployee.TabIndex = 0;
			this.checkBoxEmployee.Text = "Employees: employee manager and security settings";
			// 
			// CSModulesSettings
			// 
			this.Controls.Add(this.panelMultiUser);
			this.Controls.Add(this.panelSalary);
			this.Controls.Add(this.panelServices);
			this.Controls.Add(this.panelStock);
			this.Controls.Add(this.panelDocuments);
			this.Controls.Add(this.panelAnalysis);
			this.Controls.Add(this.panelProjectAdvanced);
			this.Controls.Add(this.panelInvoiceAdvanced);
			this.Controls.Add(this.checkBoxQuery);
			this.Controls.Add(this.checkBoxAccounting);
			this.Controls.Add(this.labelInfo);
			this.Name = "CSModulesSettings";
			this.Size = new System.Drawing.Size(600, 360);
			this.panelInvoiceAdvanced.ResumeLayout(false);
			this.panelProjectAdvanced.ResumeLayout(false);
			this.panelAnalysis.ResumeLayout(false);
			this.panelDocuments.ResumeLayout(false);
			this.panelStock.ResumeLayout(false);
			this.panelServices.ResumeLayout(false);
			this.panelSalary.ResumeLayout(false);
			this.panelMultiUser.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
