using System;
using System.Data;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Salary.Controls;

namespace Calmelix.Modules.Salary
{
	/// <summary>
	/// The split matrix of the personal accounts ("Folyószámla Menedzser"): for the company, month
	/// and allowance (salary type) chosen, how many percent of each personal account's allowance
	/// goes to each folder. A changed cell is saved at once by CSAccountMatrix.
	/// </summary>
	public class AccountManager : TabBase
	{
		private System.Windows.Forms.Panel panelSelection;
		private System.Windows.Forms.Label labelMonth;
		private System.Windows.Forms.DateTimePicker dateTimePickerMonth;
		private System.Windows.Forms.Label labelSalaryType;
		private Calmelix.Core.Controls.CSComboBox comboBoxSalaryType;
		private Calmelix.Modules.Salary.Controls.CSAccountMatrix accountMatrix;
		private System.ComponentModel.Container components = null;

		private DataSet salaryTypes = new DataSet();

		public AccountManager()
		{
			InitializeComponent();

			RemoveTab(filter);
			RemoveTab(view);
			list.Text = this.Text;

			dateTimePickerMonth.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			SetComboBoxFilterCompany();

			AddMethod(Tabs("list"), new EventHandler(FilterChanged), MethodType.FilterChanged);
			AddMethod(Tabs("list"), new EventHandler(Requery), MethodType.Requery);

			SetClientUIProperties("AccountManager", false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reloads the allowances of the company, keeping the chosen one, then the matrix.
		/// </summary>
		private void Requery(object sender, EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Salary-00030100");
				object salaryTypeId = comboBoxSalaryType.SelectedValue;
				ClientInfo clientInfo = ClientInfos.Instance.ClientInfoCollection["SALARY_TYPES_APA"];
				DataLayer.Instance.SetViewParam("VP_COMPANYS_SALARY_TYPES4APA", "COMPANY_ID", Settings.Instance.CurrentCompanyId);
				salaryTypes = new DataSet();
				DataLayer.Instance.GetSQLResult(clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy, salaryTypes.Tables.Add("salary types"));
				comboBoxSalaryType.BindComboDatasource(salaryTypes, "SALARY_TYPE_NAME", "SALARY_TYPE_ID", string.Empty, string.Empty, false);
				if (salaryTypeId != null)
					comboBoxSalaryType.SelectedValue = salaryTypeId;
				if (comboBoxSalaryType.SelectedIndex == -1 && comboBoxSalaryType.Items.Count != 0)
					comboBoxSalaryType.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
			LoadMatrix();
		}

		private void LoadMatrix()
		{
			if (comboBoxSalaryType.SelectedValue == null)
				return;
			accountMatrix.CompanyId = Settings.Instance.CurrentCompanyId;
			accountMatrix.Year = dateTimePickerMonth.Value.Year;
			accountMatrix.Month = dateTimePickerMonth.Value.Month;
			accountMatrix.SalaryTypeId = Convert.ToInt32(comboBoxSalaryType.SelectedValue);
			accountMatrix.LoadMatrix();
			accountMatrix.InitializeMatrix();
		}

		private void dateTimePickerMonth_ValueChanged(object sender, EventArgs e)
		{
			LoadMatrix();
		}

		private void comboBoxSalaryType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			LoadMatrix();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountManager));
			this.panelSelection = new System.Windows.Forms.Panel();
			this.labelMonth = new System.Windows.Forms.Label();
			this.dateTimePickerMonth = new System.Windows.Forms.DateTimePicker();
			this.labelSalaryType = new System.Windows.Forms.Label();
			this.comboBoxSalaryType = new Calmelix.Core.Controls.CSComboBox();
			this.accountMatrix = new Calmelix.Modules.Salary.Controls.CSAccountMatrix();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.panelSelection.SuspendLayout();
			this.SuspendLayout();
			// 
			// list
			// 
			this.list.Controls.Add(this.accountMatrix);
			this.list.Controls.Add(this.panelSelection);
			this.list.Size = new System.Drawing.Size(736, 492);
			this.list.Text = "Folyószámla Menedzser";
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			// 
			// panelSelection
			// 
			this.panelSelection.Controls.Add(this.labelMonth);
			this.panelSelection.Controls.Add(this.dateTimePickerMonth);
			this.panelSelection.Controls.Add(this.labelSalaryType);
			this.panelSelection.Controls.Add(this.comboBoxSalaryType);
			this.panelSelection.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSelection.Location = new System.Drawing.Point(0, 0);
			this.panelSelection.Name = "panelSelection";
			this.panelSelection.Size = new System.Drawing.Size(736, 32);
			this.panelSelection.TabIndex = 0;
			// 
			// labelMonth
			// 
			this.labelMonth.Location = new System.Drawing.Point(4, 8);
			this.labelMonth.Name = "labelMonth";
			this.labelMonth.Size = new System.Drawing.Size(60, 16);
			this.labelMonth.TabIndex = 0;
			this.labelMonth.Text = "Hónap";
			// 
			// dateTimePickerMonth
			// 
			this.dateTimePickerMonth.CustomFormat = "yyyy. MMMM";
			this.dateTimePickerMonth.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerMonth.Location = new System.Drawing.Point(68, 5);
			this.dateTimePickerMonth.Name = "dateTimePickerMonth";
			this.dateTimePickerMonth.ShowUpDown = true;
			this.dateTimePickerMonth.Size = new System.Drawing.Size(140, 20);
			this.dateTimePickerMonth.TabIndex = 1;
			this.dateTimePickerMonth.ValueChanged += new System.EventHandler(this.dateTimePickerMonth_ValueChanged);
			// 
			// labelSalaryType
			// 
			this.labelSalaryType.Location = new System.Drawing.Point(224, 8);
			this.labelSalaryType.Name = "labelSalaryType";
			this.labelSalaryType.Size = new System.Drawing.Size(70, 16);
			this.labelSalaryType.TabIndex = 2;
			this.labelSalaryType.Text = "Juttatás";
			// 
			// comboBoxSalaryType
			// 
			this.comboBoxSalaryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSalaryType.Location = new System.Drawing.Point(298, 5);
			this.comboBoxSalaryType.Name = "comboBoxSalaryType";
			this.comboBoxSalaryType.Size = new System.Drawing.Size(220, 21);
			this.comboBoxSalaryType.TabIndex = 3;
			this.comboBoxSalaryType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSalaryType_SelectionChangeCommitted);
			// 
			// accountMatrix
			// 
			this.accountMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
			this.accountMatrix.Location = new System.Drawing.Point(0, 32);
			this.accountMatrix.Name = "accountMatrix";
			this.accountMatrix.Size = new System.Drawing.Size(736, 460);
			this.accountMatrix.TabIndex = 1;
			// 
			// AccountManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "AccountManager";
			this.Text = "Folyószámla Menedzser";
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.list.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.panelSelection.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
