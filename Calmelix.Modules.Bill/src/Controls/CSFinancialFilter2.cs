/*
 * Provides the filter panel for financial bills on top of CSFilter, where the user picks bills
 * either by project folders or by companies and by issued, received or both directions. The
 * constructor builds the controls, loads the projects, companies, saved filters and client views,
 * and then FilterChanged copies the active filter's conditions into the radio buttons and
 * selectors. The click and check handlers do the reverse, writing the user's choices back into the
 * shared filter as COMPANY_ID, PROJECT_ID and BILL_DIRECTION conditions. The result button sends
 * the filter to the data layer and shows the bill count and the net, tax and gross sums.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Bill.Controls;

#endregion

namespace Calmelix.Modules.Bill.Controls
{
	/// <summary>
	/// Represents a control of client views and filter conditions of CSFinancialFList, financial bill list filter
	/// </summary>
	public class CSFinancialFilter2 : CSFilter
	{
		#region Control

		/// <summary>
		/// Read-only result boxes, filled only by buttonResult_Click.
		/// </summary>
		private TextBox textBoxGrossSum;
		private TextBox textBoxTaxSum;
		private TextBox textBoxNetSum;
		private TextBox textBoxCount;
		private Label labelGrossSum;
		private Label labelTaxSum;
		private Label labelNetSum;
		private Label labelCount;
		private System.ComponentModel.IContainer components;

		private GroupBox groupBoxType;
		/// <summary>
		/// Public, unlike the other controls, so code outside this class can read or set the filter
		/// mode.
		/// </summary>
		public RadioButton radioButtonProject;
		public RadioButton radioButtonCompany;
		private GroupBox groupBoxDirection;
		private RadioButton radioButtonBoth;
		private RadioButton radioButtonOutgoing;
		private RadioButton radioButtonIncoming;
		/// <summary>
		/// Shares panelSelector and the same bounds with projectSelector; the mode handlers keep
		/// exactly one of the two visible.
		/// </summary>
		private CSCompanySelector companySelector;

		#endregion

		#region Constructors & Destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public CSFinancialFilter2()
		{
			// If construction fails, the exception is logged only when MainForm.Instance exists;
			// otherwise it is dropped.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// Only projects in the listed states are offered, passed as one comma-separated
				// string.
				this.projectSelector.Projects = DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT,BANK_ACCOUNT");

				this.filterType = "FINANCIAL_BILL_FILTER";

				// load companies
				try
				{
					// Any failure while loading companies, saved filters or client views is
					// swallowed here, so the control is still built but those lists stay unset.
					FillCompanies();
					filters = DataPool.Instance.FinancialFilters;
					clientViews = ClientViews.Instance.GetClientViews(ClientViewType.Financial);
				}
				catch
				{
				}
			}
			catch (Exception x)
			{
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(x);
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Getting Wizard Elements

		/// <summary>
		/// Overrides base method in CSFilter base class to get wizard elements
		/// </summary>
		/// <param name="hostPanel">The host panel of the wizard element</param>
		/// <returns>{{Control}}</returns>
		public override Control GetWizardElement(CSFilter.Panels hostPanel)
		{
			// The Type and Direction wizard panels take this class's group boxes; every other
			// panel is handled by the base class.
			switch (hostPanel)
			{
				case CSFilter.Panels.Type:
					return this.groupBoxType;
				case CSFilter.Panels.Direction:
					return this.groupBoxDirection;
				default:
					return base.GetWizardElement(hostPanel);
			}
		}

		#endregion

		#region Event handling

		private void FillCompanies()
		{
			this.companySelector.Requery();
		}

		/// <summary>
		/// Handles the base method of CSFilter base class by updating/refiltering financial bill tree gridview after the filter has changed
		/// </summary>
		protected override void FilterChanged()
		{
			try
			{
				base.FilterChanged();

				// When the filter has no COMPANY_ID condition, the company selector keeps whatever
				// was checked before.
				FilterCondition conditionCompany = this.filter.GetCondition("COMPANY_ID");
				if (conditionCompany != null)
				{
					this.companySelector.CheckedCompanyIds = this.filter.GetListCondition("COMPANY_ID");
				}

				// set project/company radiobuttons
				this.projectSelector.ComboBoxProjectFilter_SelectedIndexChanged -= new EventHandler(this.projectSelector_ProjectFilter_SelectedIndexChanged);
				this.projectSelector.ComboBoxMethod_SelectedIndexChanged -= new EventHandler(this.projectSelector_Method_SelectedIndexChanged);

				// The selector handlers were detached just above, so loading the method and the
				// project condition from the filter does not fire
				// projectSelector_Method_SelectedIndexChanged and write them straight back.
				this.projectSelector.ComboBoxMethod_SelectedValue = ((FinancialFilter)this.filter).ProjectHierarchyMethod;
				this.projectSelector.FilterCondition = this.filter.GetCondition("PROJECT_ID");

				this.projectSelector.ComboBoxMethod_SelectedIndexChanged += new EventHandler(this.projectSelector_Method_SelectedIndexChanged);
				this.projectSelector.ComboBoxProjectFilter_SelectedIndexChanged += new EventHandler(this.projectSelector_ProjectFilter_SelectedIndexChanged);

				// A filter type other than PROJECT or COMPANY leaves the mode buttons and selector
				// visibility unchanged.
				if (((FinancialFilter)this.filter).FinancialFilterType.Equals("PROJECT"))
				{
					this.radioButtonProject.Checked = true;
					this.projectSelector.Visible = true;
					this.companySelector.Visible = false;
				}
				else if (((FinancialFilter)this.filter).FinancialFilterType.Equals("COMPANY"))
				{
					this.radioButtonCompany.Checked = true;
					this.projectSelector.Visible = false;
					this.companySelector.Visible = true;
				}

				//radioButton direction
				FilterCondition conditionInOutDirection = this.filter.GetCondition("BILL_DIRECTION");
				if (conditionInOutDirection != null)
				{
					// Exact string comparison: an LValue of "OUTGOING" checks Issued and clears
					// Received, and any other value clears both without checking Both.
					this.radioButtonOutgoing.Checked = conditionInOutDirection.LValue.Equals("OUTGOING");
					this.radioButtonIncoming.Checked = conditionInOutDirection.LValue.Equals("INCOMING");

				}
				else
				{
					this.radioButtonBoth.Checked = true;
				}
			}
			catch  (Exception x)
			{
				Log.Instance.HandleException(x);
			}
		}

		/// <summary>
		/// Handles project/company RadioButton Click event and refreshes project/company tree-view
		/// </summary>
		/// <param name="sender">Associated object</param>
		/// <param name="e">Event parameters</param>
		public void radioButtonType_Click(object sender, EventArgs e)
		{
			if (sender == this.radioButtonProject)
			{
				// The selections are reset only when the mode actually changes. Both id conditions
				// are removed and an empty list condition is added for the new mode, so clicking
				// the current mode again keeps the checked items.
				if (((FinancialFilter)this.filter).FinancialFilterType != "PROJECT")
				{
					this.filter.GetConditions().Remove("COMPANY_ID");
					this.filter.GetConditions().Remove("PROJECT_ID");
					((FinancialFilter)this.filter).FinancialFilterType = "PROJECT";
					this.filter.SetListCondition("PROJECT_ID", new ArrayList(), new ArrayList(), "N");
					this.projectSelector.CheckedProjectIds = new ArrayList();

				}
			}
			else if (sender == this.radioButtonCompany)
			{
				if (((FinancialFilter)this.filter).FinancialFilterType != "COMPANY")
				{
					this.filter.GetConditions().Remove("COMPANY_ID");
					this.filter.GetConditions().Remove("PROJECT_ID");
					((FinancialFilter)this.filter).FinancialFilterType = "COMPANY";
					this.filter.SetListCondition("COMPANY_ID", new ArrayList(), new ArrayList(), "N");

					this.companySelector.CheckedCompanyIds = new ArrayList();
				}
			}

			// Visibility follows the Checked state rather than the sender, and the else branch
			// also applies when neither button is checked.
			if (this.radioButtonProject.Checked)
			{
				this.projectSelector.Visible = true;
				this.companySelector.Visible = false;
			}
			else  //radioButtonCompany.Checked
			{
				this.projectSelector.Visible = false;
				this.companySelector.Visible = true;
			}
		}

		private void radioButtonDirection_Click(object sender, System.EventArgs e)
		{
			// The filter is marked modified even when the clicked button already matched the
			// filter.
			this.filter.Modified = true;

			if (sender == radioButtonOutgoing)
			{
				// Passing the same low and high value makes the range match only that direction.
				this.filter.SetRangeCondition("BILL_DIRECTION", "OUTGOING", "OUTGOING", "N");
			}
			else if (sender == radioButtonIncoming)
			{
				this.filter.SetRangeCondition("BILL_DIRECTION", "INCOMING", "INCOMING", "N");
			}
			else if (sender == radioButtonBoth)
			{
				filter.ColumnConditionList.FilterConditions.Remove("BILL_DIRECTION");
			}
		}

		/// <summary>
		/// Refiltering top tree even if project hierarchy metod has changed
		/// </summary>
		/// <param name="sender">Associated object</param>
		/// <param name="e">Event parameters</param>
		protected override void projectSelector_Method_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The base handler runs first, then the chosen method is converted to an int and
			// stored on the FinancialFilter.
			base.projectSelector_Method_SelectedIndexChanged(sender, e);

			((FinancialFilter)this.filter).ProjectHierarchyMethod = Convert.ToInt32(this.projectSelector.ComboBoxMethod_SelectedValue);
		}

		private void companySelector_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Rebuilt from the selector's full checked list after every check, so the condition
			// always mirrors the tree.
			this.filter.SetListCondition("COMPANY_ID", this.companySelector.CheckedCompanyIds, this.companySelector.CheckedCompanyIds, "N");
		}

		/// <summary>
		/// Handles the Click event on the resulting Button
		/// </summary>
		/// <param name="sender">Button that generates event handling</param>
		/// <param name="e">Event parameters</param>
		protected override void buttonResult_Click(object sender, System.EventArgs e)
		{
			// The base handler runs before the totals are queried.
			base.buttonResult_Click(sender, e);

			//filter
			try
			{
				Log.Instance.BeginJob("Bill-00026469");

				//get filter's result
				double numCount, dbNetSum, dbGrossSum, dbTaxSum;
				// The filter is passed as its type and string form. The count uses "N00", so 1234
				// becomes "1,234" in an en-US culture. The sums join CurrencyFormat and
				// CurrencyDigits, so "C" and 2 give "C2".
				DataLayer.Instance.GetFilterResult(this.filter.FilterType, this.filter.ToString(),
					out numCount, out dbNetSum, out dbGrossSum, out dbTaxSum);

				//count
				this.textBoxCount.Text = numCount.ToString("N00");

				//net sum
				this.textBoxNetSum.Text = dbNetSum.ToString(Settings.Instance.CurrencyFormat + Convert.ToString(Settings.Instance.CurrencyDigits));

				//tax sum
				this.textBoxTaxSum.Text = dbTaxSum.ToString(Settings.Instance.CurrencyFormat + Convert.ToString(Settings.Instance.CurrencyDigits));

				//gross sum
				this.textBoxGrossSum.Text = dbGrossSum.ToString(Settings.Instance.CurrencyFormat + Convert.ToString(Settings.Instance.CurrencyDigits));
			}
			catch (Exception x)
			{
				Log.Instance.HandleException(x);
			}
			finally
			{
				// The job ends here even when the query throws, so BeginJob and EndJob always stay
				// paired.
				Log.Instance.EndJob();
			}

			// consider bubble help
			BubbleHelp.Show(this);
		}

		public override void GetScreenCoordinateOf(string pointName)
		{
			// The point name is normalized before the base adds its own points. This override adds
			// only the centre of groupBoxDirection.
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
			base.GetScreenCoordinateOf(pointName);
			switch (pointName)
			{
				case "Filter.groupBoxDirection":
					BubbleHelp.AddPoint(MainForm.CenterOf(this.groupBoxDirection));
					break;
			}
		}

		#endregion

		#region InitializeComponent

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSFinancialFilter2));
			this.textBoxGrossSum = new System.Windows.Forms.TextBox();
			this.textBoxTaxSum = new System.Windows.Forms.TextBox();
			this.textBoxNetSum = new System.Windows.Forms.TextBox();
			this.textBoxCount = new System.Windows.Forms.TextBox();
			this.labelGrossSum = new System.Windows.Forms.Label();
			this.labelTaxSum = new System.Windows.Forms.Label();
			this.labelNetSum = new System.Windows.Forms.Label();
			this.labelCount = new System.Windows.Forms.Label();
			this.companySelector = new Calmelix.Core.Controls.CSCompanySelector();
			this.groupBoxType = new System.Windows.Forms.GroupBox();
			this.radioButtonProject = new System.Windows.Forms.RadioButton();
			this.radioButtonCompany = new System.Windows.Forms.RadioButton();
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.radioButtonBoth = new System.Windows.Forms.RadioButton();
			this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
			this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
			this.panelSelector.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxBasicData.SuspendLayout();
			this.groupBoxResult.SuspendLayout();
			this.panelLockedFilterDesc.SuspendLayout();
			this.groupBoxType.SuspendLayout();
			this.groupBoxDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSelector
			// 
			this.panelSelector.Controls.Add(this.companySelector);
			this.panelSelector.Controls.Add(this.groupBoxType);
			this.panelSelector.Controls.SetChildIndex(this.groupBoxType, 0);
			this.panelSelector.Controls.SetChildIndex(this.companySelector, 0);
			this.panelSelector.Controls.SetChildIndex(this.projectSelector, 0);
			// 
			// projectSelector
			// 
			this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
			this.projectSelector.Location = new System.Drawing.Point(0, 37);
			this.projectSelector.Size = new System.Drawing.Size(290, 513);
			this.projectSelector.Title = "Select folders to list invoices in:";
			this.projectSelector.TreeView_Enabled = true;
			this.projectSelector.ComboBoxMethod_SelectedIndexChanged += new System.EventHandler(this.projectSelector_Method_SelectedIndexChanged);
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.groupBoxDirection);
			this.panelHeader.Controls.SetChildIndex(this.groupBoxBasicData, 0);
			this.panelHeader.Controls.SetChildIndex(this.groupBoxDirection, 0);
			// 
			// groupBoxBasicData
			// 
			this.groupBoxBasicData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxBasicData.Dock = System.Windows.Forms.DockStyle.None;
			this.groupBoxBasicData.Size = new System.Drawing.Size(330, 104);
			// 
			// labelClientView
			// 
			this.labelClientView.Size = new System.Drawing.Size(72, 16);
			this.labelClientView.Text = "List View";
			// 
			// comboBoxCreatorEmployee
			// 
			this.comboBoxCreatorEmployee.Size = new System.Drawing.Size(98, 21);
			// 
			// textBoxName
			// 
			this.textBoxName.Size = new System.Drawing.Size(169, 20);
			// 
			// comboBoxClientView
			// 
			this.comboBoxClientView.Size = new System.Drawing.Size(229, 21);
			// 
			// groupBoxResult
			// 
			this.groupBoxResult.Controls.Add(this.textBoxGrossSum);
			this.groupBoxResult.Controls.Add(this.textBoxTaxSum);
			this.groupBoxResult.Controls.Add(this.textBoxNetSum);
			this.groupBoxResult.Controls.Add(this.textBoxCount);
			this.groupBoxResult.Controls.Add(this.labelGrossSum);
			this.groupBoxResult.Controls.Add(this.labelTaxSum);
			this.groupBoxResult.Controls.Add(this.labelNetSum);
			this.groupBoxResult.Controls.Add(this.labelCount);
			this.groupBoxResult.Controls.SetChildIndex(this.buttonResult, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelCount, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelNetSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelTaxSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelGrossSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxCount, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxNetSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxTaxSum, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxGrossSum, 0);
			// 
			// buttonFavorite
			// 
			this.buttonFavorite.Location = new System.Drawing.Point(294, 48);
			this.toolTipCSFilter.SetToolTip(this.buttonFavorite, "Favorite?");
			// 
			// buttonToDashboard
			// 
			this.buttonToDashboard.Location = new System.Drawing.Point(264, 48);
			this.toolTipCSFilter.SetToolTip(this.buttonToDashboard, "Display on the Dashboard?");
			// 
			// textBoxGrossSum
			// 
			this.textBoxGrossSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.textBoxGrossSum.Location = new System.Drawing.Point(355, 32);
			this.textBoxGrossSum.Name = "textBoxGrossSum";
			this.textBoxGrossSum.ReadOnly = true;
			this.textBoxGrossSum.Size = new System.Drawing.Size(100, 20);
			this.textBoxGrossSum.TabIndex = 16;
			// 
			// textBoxTaxSum
			// 
			this.textBoxTaxSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.textBoxTaxSum.Location = new System.Drawing.Point(251, 32);
			this.textBoxTaxSum.Name = "textBoxTaxSum";
			this.textBoxTaxSum.ReadOnly = true;
			this.textBoxTaxSum.Size = new System.Drawing.Size(100, 20);
			this.textBoxTaxSum.TabIndex = 15;
			// 
			// textBoxNetSum
			// 
			this.textBoxNetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.textBoxNetSum.Location = new System.Drawing.Point(147, 32);
			this.textBoxNetSum.Name = "textBoxNetSum";
			this.textBoxNetSum.ReadOnly = true;
			this.textBoxNetSum.Size = new System.Drawing.Size(100, 20);
			this.textBoxNetSum.TabIndex = 14;
			// 
			// textBoxCount
			// 
			this.textBoxCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.textBoxCount.Location = new System.Drawing.Point(43, 32);
			this.textBoxCount.Name = "textBoxCount";
			this.textBoxCount.ReadOnly = true;
			this.textBoxCount.Size = new System.Drawing.Size(100, 20);
			this.textBoxCount.TabIndex = 13;
			// 
			// labelGrossSum
			// 
			this.labelGrossSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelGrossSum.Location = new System.Drawing.Point(355, 16);
			this.labelGrossSum.Name = "labelGrossSum";
			this.labelGrossSum.Size = new System.Drawing.Size(100, 16);
			this.labelGrossSum.TabIndex = 12;
			this.labelGrossSum.Text = "Gross Amount";
			// 
			// labelTaxSum
			// 
			this.labelTaxSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelTaxSum.Location = new System.Drawing.Point(251, 16);
			this.labelTaxSum.Name = "labelTaxSum";
			this.labelTaxSum.Size = new System.Drawing.Size(100, 16);
			this.labelTaxSum.TabIndex = 11;
			this.labelTaxSum.Text = "TAX Amount";
			// 
			// labelNetSum
			// 
			this.labelNetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelNetSum.Location = new System.Drawing.Point(147, 16);
			this.labelNetSum.Name = "labelNetSum";
			this.labelNetSum.Size = new System.Drawing.Size(100, 16);
			this.labelNetSum.TabIndex = 10;
			this.labelNetSum.Text = "Net Amount";
			// 
			// labelCount
			// 
			this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelCount.Location = new System.Drawing.Point(43, 16);
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(100, 16);
			this.labelCount.TabIndex = 9;
			this.labelCount.Text = "Invoice Count";
			// 
			// companySelector
			// 
			this.companySelector.CheckBoxes = true;
			this.companySelector.CheckedCompanyIds = ((System.Collections.ArrayList)(resources.GetObject("companySelector.CheckedCompanyIds")));
			this.companySelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.companySelector.Location = new System.Drawing.Point(0, 37);
			this.companySelector.Mode = Calmelix.Core.Controls.CSCompanySelector.Modes.RemoveFormerCompanies;
			this.companySelector.Name = "companySelector";
			this.companySelector.Size = new System.Drawing.Size(290, 513);
			this.companySelector.TabIndex = 33;
			this.companySelector.Title = "Select company(s) to list invoices in:";
			this.companySelector.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.companySelector_AfterCheck);
			// 
			// groupBoxType
			// 
			this.groupBoxType.Controls.Add(this.radioButtonProject);
			this.groupBoxType.Controls.Add(this.radioButtonCompany);
			this.groupBoxType.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxType.Location = new System.Drawing.Point(0, 0);
			this.groupBoxType.Name = "groupBoxType";
			this.groupBoxType.Size = new System.Drawing.Size(290, 37);
			this.groupBoxType.TabIndex = 21;
			this.groupBoxType.TabStop = false;
			this.groupBoxType.Text = "Filter Mode";
			// 
			// radioButtonProject
			// 
			this.radioButtonProject.Location = new System.Drawing.Point(135, 16);
			this.radioButtonProject.Name = "radioButtonProject";
			this.radioButtonProject.Size = new System.Drawing.Size(121, 18);
			this.radioButtonProject.TabIndex = 1;
			this.radioButtonProject.Text = "Invoices & Splits";
			this.radioButtonProject.UseMnemonic = false;
			this.radioButtonProject.Click += new System.EventHandler(this.radioButtonType_Click);
			// 
			// radioButtonCompany
			// 
			this.radioButtonCompany.Location = new System.Drawing.Point(45, 16);
			this.radioButtonCompany.Name = "radioButtonCompany";
			this.radioButtonCompany.Size = new System.Drawing.Size(84, 18);
			this.radioButtonCompany.TabIndex = 0;
			this.radioButtonCompany.Text = "Invoices";
			this.radioButtonCompany.Click += new System.EventHandler(this.radioButtonType_Click);
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add(this.radioButtonBoth);
			this.groupBoxDirection.Controls.Add(this.radioButtonOutgoing);
			this.groupBoxDirection.Controls.Add(this.radioButtonIncoming);
			this.groupBoxDirection.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBoxDirection.Location = new System.Drawing.Point(332, 0);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(124, 104);
			this.groupBoxDirection.TabIndex = 22;
			this.groupBoxDirection.TabStop = false;
			// 
			// radioButtonBoth
			// 
			this.radioButtonBoth.Location = new System.Drawing.Point(4, 60);
			this.radioButtonBoth.Name = "radioButtonBoth";
			this.radioButtonBoth.Size = new System.Drawing.Size(112, 36);
			this.radioButtonBoth.TabIndex = 2;
			this.radioButtonBoth.Text = "Issued and Received";
			this.radioButtonBoth.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// radioButtonOutgoing
			// 
			this.radioButtonOutgoing.Location = new System.Drawing.Point(4, 12);
			this.radioButtonOutgoing.Name = "radioButtonOutgoing";
			this.radioButtonOutgoing.Size = new System.Drawing.Size(112, 20);
			this.radioButtonOutgoing.TabIndex = 0;
			this.radioButtonOutgoing.Text = "Issued";
			this.radioButtonOutgoing.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// radioButtonIncoming
			// 
			this.radioButtonIncoming.Location = new System.Drawing.Point(4, 38);
			this.radioButtonIncoming.Name = "radioButtonIncoming";
			this.radioButtonIncoming.Size = new System.Drawing.Size(112, 24);
			this.radioButtonIncoming.TabIndex = 1;
			this.radioButtonIncoming.Text = "Received";
			this.radioButtonIncoming.Click += new System.EventHandler(this.radioButtonDirection_Click);
			// 
			// CSFinancialFilter2
			// 
			this.Name = "CSFinancialFilter2";
			this.ProjectSelectorText = "Select folders to list invoices in:";
			this.panelSelector.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.groupBoxBasicData.ResumeLayout(false);
			this.groupBoxBasicData.PerformLayout();
			this.groupBoxResult.ResumeLayout(false);
			this.groupBoxResult.PerformLayout();
			this.panelLockedFilterDesc.ResumeLayout(false);
			this.groupBoxType.ResumeLayout(false);
			this.groupBoxDirection.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
