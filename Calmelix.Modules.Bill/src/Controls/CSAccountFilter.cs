/*
 * Edits one account filter and shows its totals. The constructor loads the company tree, the
 * stored account filters and the account list views. FilterChanged copies the filter's COMPANY_ID,
 * project-hierarchy and BILL_DIRECTION conditions into the controls. The radio buttons, the
 * company tree and the method combo write those conditions back into the same inherited filter
 * object. buttonResult_Click sends the filter's type and string form to the data layer and formats
 * the returned count and sums. GetScreenCoordinateOf adds the direction group's centre to the
 * bubble-help points.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Calmelix.Core;
using Calmelix.Core.Controls;
using System.Drawing;
using Xceed.SmartUI.Controls.StepBrowser;
using Calmelix.Modules.Document;

namespace Calmelix.Modules.Bill.Controls
{
	/// <summary>
	/// The filter, filters, clientViews, filterType and projectSelector members used below come
	/// from CSFilter; this class only adds account-specific conditions and result fields.
	/// </summary>
	public class CSAccountFilter : CSFilter
	{
		private System.Windows.Forms.TextBox textBoxCOUNTER_GROSS_SUMSum;
		private System.Windows.Forms.TextBox textBoxGROSS_SUMSum;
		/// <summary>
		/// Stays hidden, and buttonResult_Click does not write to it.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxNetSum;
		private System.Windows.Forms.TextBox textBoxCount;
		private System.Windows.Forms.Label labelCOUNTER_GROSS_SUMSum;
		private System.Windows.Forms.Label labelGROSS_SUMSum;
		private System.Windows.Forms.Label labelNetSum;
		private System.Windows.Forms.Label labelCount;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBoxDirection;
		private System.Windows.Forms.RadioButton radioButtonBoth;
		private System.Windows.Forms.RadioButton radioButtonOutgoing;
		private System.Windows.Forms.RadioButton radioButtonIncoming;

		/// <summary>
		/// This multiselect tree is hidden by FilterChanged and by radioButtonType_Click, but any
		/// AfterCheck event it raises still rewrites the COMPANY_ID condition.
		/// </summary>
		private CSCompanySelector companySelector;

		public CSAccountFilter()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			groupBoxDirection.Text = "Számla iránya";
			// This is set before the try block, so the filter type is in place even if loading
			// companies or filters fails.
			filterType = "ACCOUNT_FILTER";

			// Any failure while loading companies, filters or views is swallowed, leaving the
			// control usable with whatever was loaded.
			try
			{
				FillCompanies();

				// FilterChanged casts filter to AccountFilter, so the filters taken from this list
				// are expected to be of that type.
				filters = DataPool.Instance.AccountFilters;
                clientViews = ClientViews.Instance.GetClientViews(ClientViewType.Account);
			}
			catch
			{
			}
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Supplies this filter's controls to the wizard: no properties panel, and the direction
		/// group on the extras panel.
		/// </summary>
		public override Control GetWizardElement(Panels hostPanel)
		{
			Control retval;

			// Specify default for each panel
			switch (hostPanel)
			{
				case Panels.Type:
					// Returning null offers no element for this panel; unlisted panels fall
					// through to the base implementation.
					retval = null;
					break;
				case Panels.Direction:
					retval = this.groupBoxDirection;
					break;
				default:
					retval = base.GetWizardElement (hostPanel);
					break;
			}			

			return retval;
		}

		private void FillCompanies()
		{
			// This only asks the selector to reload its companies; the constructor calls it before
			// the filters are read.
			companySelector.Requery();
		}

		protected override void FilterChanged()
		{
			try
			{
				// The base handling runs before the controls here are loaded from filter.
				base.FilterChanged ();

				FilterCondition fc = filter.GetCondition("COMPANY_ID");	
				if (fc != null)
				{
					// The company tree is only overwritten when the filter carries a COMPANY_ID
					// condition; otherwise its previous checks stay.
					companySelector.CheckedCompanyIds = filter.GetListCondition("COMPANY_ID");
				}

				// The handlers are detached while the selector is loaded from the filter, so
				// setting its method and condition here does not write back into the filter or
				// mark it changed; they are reattached afterwards.
				base.projectSelector.ComboBoxProjectFilter_SelectedIndexChanged -= new EventHandler(projectSelector_ProjectFilter_SelectedIndexChanged);
				base.projectSelector.ComboBoxMethod_SelectedIndexChanged -= new EventHandler(this.projectSelector_Method_SelectedIndexChanged);
				// If filter is not an AccountFilter this cast throws, and the catch below logs the
				// error, leaving the remaining controls as they were.
				base.projectSelector.ComboBoxMethod_SelectedValue = ((AccountFilter)filter).ProjectHierarchyMethod;
				base.projectSelector.FilterCondition = filter.GetCondition(projectSelectorBoundToFieldName);
				base.projectSelector.ComboBoxMethod_SelectedIndexChanged += new EventHandler(this.projectSelector_Method_SelectedIndexChanged);
				base.projectSelector.ComboBoxProjectFilter_SelectedIndexChanged += new EventHandler(projectSelector_ProjectFilter_SelectedIndexChanged);		

				// The company tree stays hidden; only the project selector is shown for this
				// filter.
				projectSelector.Visible = true;
				companySelector.Visible = false;

                // With no BILL_DIRECTION condition the filter covers both sides, so "both" is
                // checked; a condition with any other value leaves both single-side buttons
                // unchecked.
                FilterCondition billDirection = filter.GetCondition("BILL_DIRECTION");
                if (billDirection != null)
                {
                    // For example, an LValue of INCOMING unchecks Outgoing and checks Incoming.
                    radioButtonOutgoing.Checked = billDirection.LValue.Equals("OUTGOING");
                    radioButtonIncoming.Checked = billDirection.LValue.Equals("INCOMING");
                }
                else
                    radioButtonBoth.Checked = true;
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// This does the same as FilterChanged: it shows the project tree and hides the company
		/// tree.
		/// </summary>
		public void radioButtonType_Click(object sender, System.EventArgs e)
		{
			projectSelector.Visible = true;
			companySelector.Visible = false;
		}

        private void radioButtonDirection_Click(object sender, System.EventArgs e)
        {
            // Every click marks the filter modified, even when the same side is chosen again.
            filter.Modified = true;
            if (sender == radioButtonOutgoing)
            {
                // Passing the same value as both bounds makes the range match that single
                // direction.
                filter.SetRangeCondition("BILL_DIRECTION", "OUTGOING", "OUTGOING", "N");
            }
            else if (sender == radioButtonIncoming)
            {
                filter.SetRangeCondition("BILL_DIRECTION", "INCOMING", "INCOMING", "N");
            }
            else if (sender == radioButtonBoth)
            {
                // Removing the condition, rather than storing both values, is what FilterChanged
                // later reads as "both".
                filter.ColumnConditionList.FilterConditions.Remove("BILL_DIRECTION");
            }
        }


		#region Hierarchia selectbox methods

		/// <summary>
		/// Keeps the filter's hierarchy method in step with the combo after the base handling has
		/// run.
		/// </summary>
		protected override void projectSelector_Method_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The base handler runs first; if SelectedValue is null, Convert.ToInt32 stores 0 as
			// the method.
			base.projectSelector_Method_SelectedIndexChanged (sender, e);
			((AccountFilter)filter).ProjectHierarchyMethod = Convert.ToInt32(base.projectSelector.ComboBoxMethod_SelectedValue);
		}

		#endregion

		#region Company selector

		private void companySelector_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// The checked ids are passed as both bounds of the list condition.
			filter.SetListCondition("COMPANY_ID", companySelector.CheckedCompanyIds,
				companySelector.CheckedCompanyIds, "N");
		}

		#endregion

		protected override void buttonResult_Click(object sender, System.EventArgs e)
		{
			base.buttonResult_Click (sender, e);

			// All four values are filled through the out arguments of GetFilterResult.
			double recordCount;
			double amountSum;
			double amountNetSum;
			double amountCounterSum;

            // Pre-set so the counter sum has a value before the call; the out arguments overwrite
            // it on success.
            amountCounterSum = 0;
			try
			{
                // BeginJob is paired with the EndJob in the finally block, so the job closes even
                // when the query throws.
                Log.Instance.BeginJob("Bill-00026469");
				DataLayer.Instance.GetFilterResult(filter.FilterType, filter.ToString()
					, out recordCount, out amountSum, out amountCounterSum, out amountNetSum);

				// "N00" gives grouping and no decimals, e.g. 12345 shows as 12,345.
				textBoxCount.Text        = recordCount.ToString("N00");

                // The label is rebuilt on every run from a localized template, with the current
                // currency's message put in place of {0}.
                labelGROSS_SUMSum.Text   = string.Format(Log.Instance.GetClientMessage("Sum of Amounts in {0}"), Log.Instance.GetClientMessage(DataPool.Instance.CurrentCurrency));
                // Format is the currency format letter followed by the digit count, e.g. "N" and 2
                // give "N2", so 1234.5 shows as 1,234.50.
                textBoxGROSS_SUMSum.Text = amountSum.ToString(Settings.Instance.CurrencyFormat + Convert.ToString(Settings.Instance.CurrencyDigits));

				// The counter sum uses the same format string as the gross sum, so both show the
				// same number of decimal places.
				textBoxCOUNTER_GROSS_SUMSum.Text = amountCounterSum.
					ToString(Settings.Instance.CurrencyFormat + Convert.ToString(Settings.Instance.CurrencyDigits));
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
            // Shown after the job ends, whether or not the query succeeded.
            BubbleHelp.Show(this);
		}

        public override void GetScreenCoordinateOf(string pointName)
        {
            // The point name is normalised first so both the base class and the switch below match
            // the same form.
            pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);

            // The base class handles the point names it shares with other filters; the switch
            // below adds only this filter's direction group.
            base.GetScreenCoordinateOf(pointName);

            switch (pointName)
            {
                case "Filter.groupBoxDirection":
                    BubbleHelp.AddPoint(MainForm.CenterOf(groupBoxDirection));
                    break;
                // Names that are not matched add no point here.
                default:
                    break;
            }
        }

		/// <summary>
		/// The three radio buttons share one Click handler, which tells them apart by sender. The
		/// method-combo handler attached here is the one FilterChanged detaches and reattaches.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSAccountFilter));
            this.textBoxCOUNTER_GROSS_SUMSum = new System.Windows.Forms.TextBox();
            this.textBoxGROSS_SUMSum = new System.Windows.Forms.TextBox();
            this.textBoxNetSum = new System.Windows.Forms.TextBox();
            this.textBoxCount = new System.Windows.Forms.TextBox();
            this.labelCOUNTER_GROSS_SUMSum = new System.Windows.Forms.Label();
            this.labelGROSS_SUMSum = new System.Windows.Forms.Label();
            this.labelNetSum = new System.Windows.Forms.Label();
            this.labelCount = new System.Windows.Forms.Label();
            this.companySelector = new Calmelix.Core.Controls.CSCompanySelector();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.radioButtonBoth = new System.Windows.Forms.RadioButton();
            this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
            this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
            this.panelSelector.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.groupBoxBasicData.SuspendLayout();
            this.groupBoxResult.SuspendLayout();
            this.panelLockedFilterDesc.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSelector
            // 
            this.panelSelector.Controls.Add(this.companySelector);
            this.panelSelector.Controls.SetChildIndex(this.companySelector, 0);
            this.panelSelector.Controls.SetChildIndex(this.projectSelector, 0);
            // 
            // projectSelector
            // 
            this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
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
            this.groupBoxResult.Controls.Add(this.textBoxCOUNTER_GROSS_SUMSum);
            this.groupBoxResult.Controls.Add(this.textBoxGROSS_SUMSum);
            this.groupBoxResult.Controls.Add(this.textBoxNetSum);
            this.groupBoxResult.Controls.Add(this.textBoxCount);
            this.groupBoxResult.Controls.Add(this.labelCOUNTER_GROSS_SUMSum);
            this.groupBoxResult.Controls.Add(this.labelGROSS_SUMSum);
            this.groupBoxResult.Controls.Add(this.labelNetSum);
            this.groupBoxResult.Controls.Add(this.labelCount);
            this.groupBoxResult.Controls.SetChildIndex(this.buttonResult, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.labelCount, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.labelNetSum, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.labelGROSS_SUMSum, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.labelCOUNTER_GROSS_SUMSum, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.textBoxCount, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.textBoxNetSum, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.textBoxGROSS_SUMSum, 0);
            this.groupBoxResult.Controls.SetChildIndex(this.textBoxCOUNTER_GROSS_SUMSum, 0);
            // 
            // buttonResult
            // 
            this.buttonResult.Click += new System.EventHandler(this.buttonResult_Click);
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
            // textBoxCOUNTER_GROSS_SUMSum
            // 
            this.textBoxCOUNTER_GROSS_SUMSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxCOUNTER_GROSS_SUMSum.Location = new System.Drawing.Point(291, 32);
            this.textBoxCOUNTER_GROSS_SUMSum.Name = "textBoxCOUNTER_GROSS_SUMSum";
            this.textBoxCOUNTER_GROSS_SUMSum.ReadOnly = true;
            this.textBoxCOUNTER_GROSS_SUMSum.Size = new System.Drawing.Size(155, 20);
            this.textBoxCOUNTER_GROSS_SUMSum.TabIndex = 16;
            // 
            // textBoxGROSS_SUMSum
            // 
            this.textBoxGROSS_SUMSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxGROSS_SUMSum.Location = new System.Drawing.Point(156, 32);
            this.textBoxGROSS_SUMSum.Name = "textBoxGROSS_SUMSum";
            this.textBoxGROSS_SUMSum.ReadOnly = true;
            this.textBoxGROSS_SUMSum.Size = new System.Drawing.Size(129, 20);
            this.textBoxGROSS_SUMSum.TabIndex = 15;
            // 
            // textBoxNetSum
            // 
            this.textBoxNetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxNetSum.Location = new System.Drawing.Point(148, 32);
            this.textBoxNetSum.Name = "textBoxNetSum";
            this.textBoxNetSum.ReadOnly = true;
            this.textBoxNetSum.Size = new System.Drawing.Size(15, 20);
            this.textBoxNetSum.TabIndex = 14;
            this.textBoxNetSum.Visible = false;
            // 
            // textBoxCount
            // 
            this.textBoxCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxCount.Location = new System.Drawing.Point(44, 32);
            this.textBoxCount.Name = "textBoxCount";
            this.textBoxCount.ReadOnly = true;
            this.textBoxCount.Size = new System.Drawing.Size(100, 20);
            this.textBoxCount.TabIndex = 13;
            // 
            // labelCOUNTER_GROSS_SUMSum
            // 
            this.labelCOUNTER_GROSS_SUMSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCOUNTER_GROSS_SUMSum.Location = new System.Drawing.Point(291, 16);
            this.labelCOUNTER_GROSS_SUMSum.Name = "labelCOUNTER_GROSS_SUMSum";
            this.labelCOUNTER_GROSS_SUMSum.Size = new System.Drawing.Size(155, 23);
            this.labelCOUNTER_GROSS_SUMSum.TabIndex = 12;
            this.labelCOUNTER_GROSS_SUMSum.Text = "Sum in Company\'s Currency";
            // 
            // labelGROSS_SUMSum
            // 
            this.labelGROSS_SUMSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelGROSS_SUMSum.Location = new System.Drawing.Point(153, 16);
            this.labelGROSS_SUMSum.Name = "labelGROSS_SUMSum";
            this.labelGROSS_SUMSum.Size = new System.Drawing.Size(132, 23);
            this.labelGROSS_SUMSum.TabIndex = 11;
            this.labelGROSS_SUMSum.Text = "Sum of Amounts in {0}";
            // 
            // labelNetSum
            // 
            this.labelNetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelNetSum.Location = new System.Drawing.Point(148, 16);
            this.labelNetSum.Name = "labelNetSum";
            this.labelNetSum.Size = new System.Drawing.Size(15, 16);
            this.labelNetSum.TabIndex = 10;
            this.labelNetSum.Text = " Nettó összeg";
            this.labelNetSum.Visible = false;
            // 
            // labelCount
            // 
            this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCount.Location = new System.Drawing.Point(44, 16);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(100, 16);
            this.labelCount.TabIndex = 9;
            this.labelCount.Text = "Tranzakció db";
            // 
            // companySelector
            // 
            this.companySelector.CheckBoxes = true;
            this.companySelector.CheckedCompanyIds = ((System.Collections.ArrayList)(resources.GetObject("companySelector.CheckedCompanyIds")));
            this.companySelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.companySelector.Location = new System.Drawing.Point(0, 0);
            this.companySelector.Mode = Calmelix.Core.Controls.CSCompanySelector.Modes.Multiselect_CompaniesWithOwnerCompanyRoots;
            this.companySelector.Name = "companySelector";
            this.companySelector.Size = new System.Drawing.Size(290, 550);
            this.companySelector.TabIndex = 33;
            this.companySelector.Title = "Cégek";
            this.companySelector.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.companySelector_AfterCheck);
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
            this.radioButtonBoth.Size = new System.Drawing.Size(112, 44);
            this.radioButtonBoth.TabIndex = 2;
            this.radioButtonBoth.Text = "Tartozik és Követel";
            this.radioButtonBoth.Click += new System.EventHandler(this.radioButtonDirection_Click);
            // 
            // radioButtonOutgoing
            // 
            this.radioButtonOutgoing.Location = new System.Drawing.Point(4, 12);
            this.radioButtonOutgoing.Name = "radioButtonOutgoing";
            this.radioButtonOutgoing.Size = new System.Drawing.Size(112, 20);
            this.radioButtonOutgoing.TabIndex = 0;
            this.radioButtonOutgoing.Text = "Követel";
            this.radioButtonOutgoing.Click += new System.EventHandler(this.radioButtonDirection_Click);
            // 
            // radioButtonIncoming
            // 
            this.radioButtonIncoming.Location = new System.Drawing.Point(4, 40);
            this.radioButtonIncoming.Name = "radioButtonIncoming";
            this.radioButtonIncoming.Size = new System.Drawing.Size(112, 24);
            this.radioButtonIncoming.TabIndex = 1;
            this.radioButtonIncoming.Text = "Tartozik";
            this.radioButtonIncoming.Click += new System.EventHandler(this.radioButtonDirection_Click);
            // 
            // CSAccountFilter
            // 
            this.Name = "CSAccountFilter";
            this.panelSelector.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.groupBoxBasicData.ResumeLayout(false);
            this.groupBoxBasicData.PerformLayout();
            this.groupBoxResult.ResumeLayout(false);
            this.groupBoxResult.PerformLayout();
            this.panelLockedFilterDesc.ResumeLayout(false);
            this.groupBoxDirection.ResumeLayout(false);
            this.ResumeLayout(false);

        }
	}
}
