/*
 * Grants rights to an employee by switching Settings.Instance.ImpersonatedEmployeeId, which the
 * three selector controls read when they requery. The constructor remembers the id at opening.
 * RequeryRights switches the setting to the chosen employee and reloads all three pages. Grant
 * writes the chosen right for every checked item through DataLayer and then requeries. Closing the
 * form puts the remembered id back. The tab index picks both the row of the rights table and the
 * selector that is read, so the right list always matches the page shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core.Controls;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Security Settings (F6): the access rights of one employee. The rights selectors show the
	/// rights of the impersonated employee: folders (PLS), invoice statuses (BSLS) and the allowances
	/// of personal accounts (STS). The right chosen on a page is granted on the checked folders or
	/// statuses, or on the selected allowances of the selected accounts.
	/// </summary>
	public class SecuritySettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelEmployee;
		private Calmelix.Core.Controls.CSComboBox comboBoxEmployee;
		private System.Windows.Forms.TabControl tabControlRights;
		private System.Windows.Forms.TabPage tabPageFolders;
		private System.Windows.Forms.TabPage tabPageStatuses;
		private System.Windows.Forms.TabPage tabPageAllowances;
		private Calmelix.Core.Controls.CSIxmelixBookingSelector folderRights;
		private Calmelix.Core.Controls.CSStatusSelector statusRights;
		private Calmelix.Core.Controls.CSSalaryTypeSelector allowanceRights;
		private System.Windows.Forms.ComboBox comboBoxRight;
		private System.Windows.Forms.Button buttonGrant;
		private System.Windows.Forms.Button buttonClose;
		/// <summary>
		/// The impersonated id at opening; RequeryRights overwrites the setting with the chosen
		/// employee, and SecuritySettings_Closed restores this value.
		/// </summary>
		private int ownEmployeeId;

		/// <summary>
		/// One row per tab, in tab order: 0 folders, 1 statuses, 2 allowances. FillRights and
		/// buttonGrant_Click both index it by SelectedIndex, so tabs and rows must stay in step.
		/// </summary>
		private static readonly string[][] rights = new string[][] {
			new string[] { "PLS_NO_ACCESS", "PLS_READ_ONLY", "PLS_READOWN_WRITE", "PLS_READ_WRITE", "PLS_ADMIN" },
			new string[] { "BSLS_NO_ACCESS", "BSLS_READ_ONLY", "BSLS_READ_WRITE" },
			new string[] { "STS_NO_ACCESS", "STS_READ_ONLY", "STS_READ_WRITE" } };

		public SecuritySettings()
		{
			InitializeComponent();
			ownEmployeeId = Settings.Instance.ImpersonatedEmployeeId;
			folderRights.Mode = CSIxmelixBookingSelector.Modes.ProjectRights;
			folderRights.CheckBoxes = true;
			statusRights.CheckBoxes = true;
			comboBoxEmployee.BindComboDatasource(DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID");
			comboBoxEmployee.SelectedValue = (decimal)ownEmployeeId;
			FillRights();
		}

		private void FillRights()
		{
			comboBoxRight.Items.Clear();
			comboBoxRight.Items.AddRange(rights[tabControlRights.SelectedIndex]);
			comboBoxRight.SelectedIndex = 0;
		}

		/// <summary>
		/// Shows the rights of the chosen employee on every page.
		/// </summary>
		private void RequeryRights()
		{
			// With no employee selected, or a null value, nothing is reloaded and the impersonated
			// id stays as it is.
			if (comboBoxEmployee.SelectedValue == null || comboBoxEmployee.SelectedValue.Equals(DBNull.Value))
				return;
			try
			{
				Log.Instance.BeginJob("Security Settings");
				// The selectors read the impersonated id, so it has to be set before the three
				// requeries.
				Settings.Instance.ImpersonatedEmployeeId = Convert.ToInt32(comboBoxEmployee.SelectedValue);
				folderRights.RequeryPLSRights();
				statusRights.RequeryBSLSRights();
				allowanceRights.LoadAccounts();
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

		private void comboBoxEmployee_SelectionChangeCommitted(object sender, EventArgs e)
		{
			RequeryRights();
		}

		private void SecuritySettings_Load(object sender, EventArgs e)
		{
			RequeryRights();
		}

		private void tabControlRights_SelectedIndexChanged(object sender, EventArgs e)
		{
			FillRights();
		}

		private void buttonGrant_Click(object sender, EventArgs e)
		{
			// SelectedItem is set here because FillRights always selects index 0 after filling the
			// list.
			string right = comboBoxRight.SelectedItem.ToString();
			// Rights go to the employee the pages currently show, the last one RequeryRights
			// switched to.
			int employeeId = Settings.Instance.ImpersonatedEmployeeId;
			try
			{
				switch (tabControlRights.SelectedIndex)
				{
					case 0:
						foreach (object projectId in folderRights.CheckedProjectIds)
							DataLayer.Instance.SetPLSRight(employeeId, projectId, right);
						break;
					case 1:
						foreach (object billStatus in statusRights.CheckedStatusIds)
							DataLayer.Instance.SetBSLSRight(employeeId, billStatus, right);
						break;
					case 2:
						// Every checked account gets the right for every selected allowance: 2
						// accounts and 3 allowances make 6 SetSTSRight calls.
						foreach (object paProjectId in allowanceRights.ChekcedProjectIds)
							foreach (object salaryTypeId in allowanceRights.SelectedSalaryTypeIds)
								DataLayer.Instance.SetSTSRight(employeeId, paProjectId, salaryTypeId, right);
						break;
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			// Runs even after a failure, so the pages show what was actually stored.
			RequeryRights();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void SecuritySettings_Closed(object sender, EventArgs e)
		{
			// the other forms read the rights of the employee logged in
			Settings.Instance.ImpersonatedEmployeeId = ownEmployeeId;
		}

		private void InitializeComponent()
		{
			this.labelEmployee = new System.Windows.Forms.Label();
			this.comboBoxEmployee = new Calmelix.Core.Controls.CSComboBox();
			this.tabControlRights = new System.Windows.Forms.TabControl();
			this.tabPageFolders = new System.Windows.Forms.TabPage();
			this.tabPageStatuses = new System.Windows.Forms.TabPage();
			this.tabPageAllowances = new System.Windows.Forms.TabPage();
			this.folderRights = new Calmelix.Core.Controls.CSIxmelixBookingSelector();
			this.statusRights = new Calmelix.Core.Controls.CSStatusSelector();
			this.allowanceRights = new Calmelix.Core.Controls.CSSalaryTypeSelector();
			this.comboBoxRight = new System.Windows.Forms.ComboBox();
			this.buttonGrant = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.tabControlRights.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelEmployee
			// 
			this.labelEmployee.Location = new System.Drawing.Point(8, 11);
			this.labelEmployee.Name = "labelEmployee";
			this.labelEmployee.Size = new System.Drawing.Size(80, 20);
			this.labelEmployee.Text = "Employee:";
			// 
			// comboBoxEmployee
			// 
			this.comboBoxEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEmployee.Location = new System.Drawing.Point(92, 8);
			this.comboBoxEmployee.Name = "comboBoxEmployee";
			this.comboBoxEmployee.Size = new System.Drawing.Size(260, 21);
			this.comboBoxEmployee.SelectionChangeCommitted += new System.EventHandler(this.comboBoxEmployee_SelectionChangeCommitted);
			// 
			// tabControlRights
			// 
			this.tabControlRights.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControlRights.Controls.Add(this.tabPageFolders);
			this.tabControlRights.Controls.Add(this.tabPageStatuses);
			this.tabControlRights.Controls.Add(this.tabPageAllowances);
			this.tabControlRights.Location = new System.Drawing.Point(8, 38);
			this.tabControlRights.Name = "tabControlRights";
			this.tabControlRights.Size = new System.Drawing.Size(624, 400);
			this.tabControlRights.SelectedIndexChanged += new System.EventHandler(this.tabControlRights_SelectedIndexChanged);
			// 
			// pages
			// 
			this.tabPageFolders.Controls.Add(this.folderRights);
			this.tabPageFolders.Name = "tabPageFolders";
			this.tabPageFolders.Text = "Folders";
			this.tabPageStatuses.Controls.Add(this.statusRights);
			this.tabPageStatuses.Name = "tabPageStatuses";
			this.tabPageStatuses.Text = "Invoice Statuses";
			this.tabPageAllowances.Controls.Add(this.allowanceRights);
			this.tabPageAllowances.Name = "tabPageAllowances";
			this.tabPageAllowances.Text = "Allowances";
			this.folderRights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.folderRights.Name = "folderRights";
			this.statusRights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statusRights.Name = "statusRights";
			this.allowanceRights.Dock = System.Windows.Forms.DockStyle.Fill;
			this.allowanceRights.Name = "allowanceRights";
			// 
			// comboBoxRight
			// 
			this.comboBoxRight.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.comboBoxRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRight.Location = new System.Drawing.Point(8, 448);
			this.comboBoxRight.Name = "comboBoxRight";
			this.comboBoxRight.Size = new System.Drawing.Size(200, 21);
			// 
			// buttonGrant
			// 
			this.buttonGrant.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonGrant.Location = new System.Drawing.Point(216, 446);
			this.buttonGrant.Name = "buttonGrant";
			this.buttonGrant.Size = new System.Drawing.Size(90, 24);
			this.buttonGrant.Text = "Grant";
			this.buttonGrant.Click += new System.EventHandler(this.buttonGrant_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonClose.Location = new System.Drawing.Point(542, 446);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(90, 24);
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// SecuritySettings
			// 
			this.ClientSize = new System.Drawing.Size(640, 478);
			this.Controls.Add(this.labelEmployee);
			this.Controls.Add(this.comboBoxEmployee);
			this.Controls.Add(this.tabControlRights);
			this.Controls.Add(this.comboBoxRight);
			this.Controls.Add(this.buttonGrant);
			this.Controls.Add(this.buttonClose);
			// a tool window: MainForm.ManifestForm leaves it at its own size
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "SecuritySettings";
			this.ShowInTaskbar = false;
			this.Text = "Security Settings";
			this.Load += new System.EventHandler(this.SecuritySettings_Load);
			this.Closed += new System.EventHandler(this.SecuritySettings_Closed);
			this.tabControlRights.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
