/*
 * Runs a Windows Forms wizard that either generates a series of periodical invoices or deletes
 * them, for a chosen name and project. The integer wizardStep holds the current page: Next and
 * Back change it, and ShowWizardStep redraws the page for it. Which sequence is drawn depends on
 * the radio button chosen on step 1: create runs through steps 0–9 and delete through steps 0–4.
 * Arriving at the last step of either sequence calls P_CREATE_PERIODICAL_BILLS or
 * P_DELETE_PERIODICAL_BILLS, which pass the form's inputs to the data layer; on failure the step
 * is undone and the previous page is shown again. After a successful creation the user can start
 * over, leave, or open a bill list filtered to the new invoices.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data;
using System.Collections.Generic;
using System.Text;


using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill
{
	/// <summary>
	/// Wizard for creating and deleting periodical invoices.
	/// </summary>
	public class BillPeriodical : System.Windows.Forms.Form
	{
        /// <summary>
        /// Step 1 page holding the create/delete choice; the radio button checked here decides
        /// which branch ShowWizardStep and buttonNext_Click follow from then on.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton2;                
        /// <summary>
        /// panelNew1 to panelNew6 and panelBankPayment are the input pages; ShowWizardStep shows
        /// one at a time, docked to the top of panelMain.
        /// </summary>
        private System.Windows.Forms.Panel panelNew1;
        private CSComboBox comboBoxUserVariableName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelNew2;
        private CSComboBox comboBoxPeriod;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.Panel panelNew3;
        protected CSComboBox comboBoxStatus;
        private System.Windows.Forms.Label labelStatus;
        /// <summary>
        /// Left-hand panel holding both the project selector and the picture box; when the selector
        /// is hidden, the picture box docked behind it shows instead.
        /// </summary>
        private System.Windows.Forms.Panel panelNew4;
        private CSProjectSelector projectSelectorNew;
        private TextBox textBoxCalcFix;
        private System.Windows.Forms.Label labelFix;
        private CSComboBox comboBoxCalcLogic;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panelNew5;
        protected CSDateTimePicker dateTimePickerStart;
        protected CSDateTimePicker dateTimePickerEnd;
        protected Label labelStart;
        protected Label labelEnd;
        protected CSComboBox comboBoxCurrency;
        protected Label labelCurrency;
        protected GroupBox groupBoxDirection;
        protected Panel panelDirection;
        protected RadioButton radioButtonIncoming;
        protected RadioButton radioButtonOutgoing;
        private System.Windows.Forms.Button buttonShowDesc;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonBack;
        /// <summary>
        /// Designer component container, released in Dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Panel panelNew6;        
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.PictureBox pictureBox1;
        
        /// <summary>
        /// Right-hand area whose back colour follows the chosen direction; ShowWizardStep copies
        /// that colour onto richTextBox so the help text blends in.
        /// </summary>
        private System.Windows.Forms.Panel panelMain;
        /// <summary>
        /// Shows the RTF help text for the current step, loaded from resources by step number.
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBox;
        /// <summary>
        /// Final page with the "what next" choice (view list, start again, exit) that
        /// buttonNext_Click reads on the last step.
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBoxWhatNext;
        private System.Windows.Forms.RadioButton radioButtonRestart;
        private System.Windows.Forms.RadioButton radioButtonViewList;
        private System.Windows.Forms.RadioButton radioButtonExit;
        private System.Windows.Forms.RadioButton radioButtonDelete;
        private System.Windows.Forms.RadioButton radioButtonCreate;
        private Label labelTaxPercent;
        private TextBox textBoxTaxPercent;
        private Panel panelBankPayment;
        private Label labelDueDateExpression;
        private CSComboBox comboBoxDueDateExpression;
        protected Label labelBankAccount;
        protected CSComboBox comboBoxBankAccount;
        /// <summary>
        /// Masked amount box created hidden; the amount sent to the data layer is read from
        /// textBoxCalcFix.
        /// </summary>
        private MaskedTextBox textBoxCalcFixNEW;

        /// <summary>
        /// Current wizard page: 0–9 in the create sequence, 0–4 in the delete sequence. Changed by
        /// buttonNext_Click and buttonStep_Click, and stepped back by ShowWizardStep itself when a
        /// check or data-layer call fails.
        /// </summary>
        private int wizardStep;

		public BillPeriodical()
		{					
			// Any failure while binding data or building the pages is passed to the log handler,
			// so the form still opens, possibly only partly filled.
			try
			{
                InitializeComponent();
                
                // Starts with the incoming colour because radioButtonIncoming is checked by
                // default; radioButtonDirection_CheckedChanged changes it later.
                panelMain.BackColor = Settings.Instance.IncomingColor;
                    //
                comboBoxStatus.BindComboDatasource(DataPool.Instance.BillStatii,
                    "BILL_STATUS_NAME", "BILL_STATUS", "BILL_STATUS <> 'OK'", string.Empty, false);
                // The status filter above leaves out BILL_STATUS 'OK', so that status cannot be
                // picked for generated bills; "TERV" is the preselected value.
                comboBoxStatus.SelectedValue = "TERV";
                    //
                comboBoxCurrency.BindComboDatasource(DataPool.Instance.Currencies,
                    "CURRENCY", "CURRENCY", string.Empty, string.Empty, false);
                // Display and value members are both CURRENCY, so the combo's Text, which
                // P_CREATE_PERIODICAL_BILLS sends, equals its selected value.
                comboBoxCurrency.SelectedValue = Settings.Instance.DefaultCurrency;
                    //
                InitcomboBoxUserVariableName();
                    //
                // Initialize the Calc Logic combo
                DataSet dsCalcLogic = new DataSet();
                // Builds a two-column in-memory table: LogicID is the code passed to the data
                // layer, LogicName the localised label the user sees.
                dsCalcLogic.Tables.Add();
                dsCalcLogic.Tables[0].Columns.Add(new DataColumn("LogicID", typeof(System.String)));
                dsCalcLogic.Tables[0].Columns.Add(new DataColumn("LogicName", typeof(System.String)));
                dsCalcLogic.Tables[0].Rows.Add(new object[] {
                        "FIX",
                        Log.Instance.GetClientMessage("Fix összeg")});
                dsCalcLogic.Tables[0].Rows.Add(new object[] {
                        "PREVIOUS_PERIOD",
                        Log.Instance.GetClientMessage("Előző időszak")});
                dsCalcLogic.Tables[0].Rows.Add(new object[] {
                        "PREVIOUS_YEAR_SAME_PERIOD",
                        Log.Instance.GetClientMessage("Előző év azonos időszak")});
                comboBoxCalcLogic.BindComboDatasource(dsCalcLogic, "LogicName", "LogicID", null, null, false);
                // Preselects PREVIOUS_PERIOD; the amount from textBoxCalcFix is sent whichever
                // logic is chosen.
                comboBoxCalcLogic.SelectedValue = "PREVIOUS_PERIOD";

                // Initialize the Payment Term combo
                DataSet payTerms = new DataSet();
                // Payment terms pair a due-date expression (the stored value) with a label; the
                // expression is passed on unchanged as the due-date arguments of
                // P_CREATE_PERIODICAL_BILLS.
                payTerms.Tables.Add();
                payTerms.Tables[0].Columns.Add(new DataColumn("PayTermID", typeof(System.String)));
                payTerms.Tables[0].Columns.Add(new DataColumn("PayTermName", typeof(System.String)));
                payTerms.Tables[0].Rows.Add(new object[] {
                        "YYYY:MM:DD",
                        Log.Instance.GetClientMessage("NET 0")});
                payTerms.Tables[0].Rows.Add(new object[] {
                        "YYYY:MM:DD+15",
                        Log.Instance.GetClientMessage("NET 15")});
                payTerms.Tables[0].Rows.Add(new object[] {
                        "YYYY:MM:DD+30",
                        Log.Instance.GetClientMessage("NET 30")});
                comboBoxDueDateExpression.BindComboDatasource(payTerms, "PayTermName", "PayTermID", String.Empty, null, true);
                // Preselects the +15 day term.
                comboBoxDueDateExpression.SelectedValue = "YYYY:MM:DD+15";
               
                // Initialize the Period combo
                DataSet dsPeriod = new DataSet();
                // Period codes (DAY … YEAR) are the values sent to the data layer; the names are
                // localised through GetClientMessage.
                dsPeriod.Tables.Add();
                dsPeriod.Tables[0].Columns.Add(new DataColumn("PeriodID", typeof(System.String)));
                dsPeriod.Tables[0].Columns.Add(new DataColumn("PeriodName", typeof(System.String)));
                dsPeriod.Tables[0].Rows.Add(new object[] {
                        "DAY",
                        Log.Instance.GetClientMessage("Nap")});
                dsPeriod.Tables[0].Rows.Add(new object[] {
                        "MONTH",
                        Log.Instance.GetClientMessage("Hónap")});
                dsPeriod.Tables[0].Rows.Add(new object[] {
                        "QUARTER_YEAR",
                        Log.Instance.GetClientMessage("Negyed év")});
                dsPeriod.Tables[0].Rows.Add(new object[] {
                        "HALF_YEAR",
                        Log.Instance.GetClientMessage("Fél év")});
                dsPeriod.Tables[0].Rows.Add(new object[] {
                        "YEAR",
                        Log.Instance.GetClientMessage("Év")});                
                comboBoxPeriod.BindComboDatasource(dsPeriod, "PeriodName", "PeriodID", null, null, false);
                comboBoxPeriod.SelectedValue = "MONTH";
                //
                comboBoxBankAccount.BindComboDatasource(DataPool.Instance.BankAccounts,
                    "BANK_ACCOUNT_NAME", "BANK_ACCOUNT_ID", string.Empty, string.Empty, true);
                // The defaults are today and two years from today. Each picker's value is then set
                // to DBNull and its checkbox cleared and set again, so both end up checked.
                dateTimePickerStart.DefaultDate = DateTime.Now;
                dateTimePickerEnd.DefaultDate = DateTime.Now.AddYears(2);
                dateTimePickerStart.Value = DBNull.Value;
                dateTimePickerEnd.Value = DBNull.Value;
                dateTimePickerStart.Checked = false;
                dateTimePickerEnd.Checked = false;
                dateTimePickerStart.Checked = true;
                dateTimePickerEnd.Checked = true;
                //
                projectSelectorNew.Projects = DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT,-VAT");
                //
                wizardStep = 0;       
                // The designer gives the help box a small fixed size; Fill makes it take whatever
                // space the visible top-docked step panel leaves in panelMain.
                richTextBox.Dock = DockStyle.Fill;
                //             
                ShowWizardStep();
                //
				Settings.Instance.CustomizeControl(this, false);                
                //
			}
			catch(Exception E)
			{
                // Guards against the log singleton itself not being available during construction.
                if (Log.Instance != null)
                {
                    Log.Instance.HandleException(E);
                }                
			}			
		}

        /// <summary>
        /// Fills the invoice-name combo from the variable bill types. Every NATURAL_BILL_TYPE_NAME
        /// loses the text "Periodical Invoice:" wherever it occurs and any leading whitespace, e.g.
        /// "Periodical Invoice: Heating" becomes "Heating".
        /// </summary>
        private void InitcomboBoxUserVariableName()
        {            
            DataSet ds = new DataSet();
            ds.Tables.Add();
            ds.Tables[0].Columns.Add(new DataColumn("VarName", typeof(System.String)));
            // Requeries first so types created since the pool was last loaded also appear.
            DataPool.Instance.RequeryVariableTypes();
            foreach (DataRow r in DataPool.Instance.VariableTypes.Tables[0].Rows)
            {
                String varName = r["NATURAL_BILL_TYPE_NAME"].ToString();
                ds.Tables[0].Rows.Add(new object[] { varName.Replace("Periodical Invoice:", "").TrimStart() });
            }
            
            // Name is both display and value. The combo is not a drop-down list, so the user can
            // also type a new name; later steps read its Text, not its SelectedValue.
            comboBoxUserVariableName.BindComboDatasource(ds, "VarName", "VarName", null, null, false);           
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on an explicit Dispose are the designer components released; base.Dispose runs
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

        /// <summary>
        /// Redraws the wizard for wizardStep. Each case shows one page and hides the others, and
        /// some cases also set the Next caption. Steps 7 and 9 (create) and step 4 (delete) first
        /// run a check or the data-layer call; on failure they decrement wizardStep and call
        /// themselves again, so the previous page is drawn and the method returns early.
        /// </summary>
        private void ShowWizardStep()
        {
            if (radioButtonCreate.Checked)
            {
                switch (wizardStep)
                {
                    // Step 0 hides every input page and leaves only the help text.
                    case 0:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew1.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew6.Visible = false;
                        panelBankPayment.Visible = false;
                        break;
                    // Step 1 shows the create/delete choice.
                    case 1:
                        panel1.Visible = true;
                        panel1.Dock = DockStyle.Top;
                        panelNew1.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew6.Visible = false;
                        panelBankPayment.Visible = false;
                        break;
                    case 2:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew1.Visible = true;
                        panelNew1.Dock = DockStyle.Top;
                        // The direction group is shown only when creating; the delete branch hides
                        // it on the same page.
                        groupBoxDirection.Visible = true;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew6.Visible = false;
                        panelBankPayment.Visible = false;
                        break;
                    case 3:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew3.Visible = true;
                        panelNew3.Dock = DockStyle.Top;
                        panelNew2.Visible = false;
                        panelNew1.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew6.Visible = false;
                        panelBankPayment.Visible = false;
                        break;
                    case 4:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew6.Visible = true;
                        panelNew6.Dock = DockStyle.Top;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew1.Visible = false;
                        panelBankPayment.Visible = false;
                        break;
                    case 5:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        panelNew6.Visible = false;
                        panelNew5.Visible = false;
                        panelNew1.Visible = false;
                        panelBankPayment.Visible = true;
                        panelBankPayment.Dock = DockStyle.Top;
                        break;
                    // Hiding the other pages leaves the project selector in the left panel as the
                    // only input.
                    case 6:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        projectSelectorNew.Visible = true;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        panelNew6.Visible = false;
                        panelNew5.Visible = false;
                        panelNew1.Visible = false;
                        panelBankPayment.Visible = false;
                        break;
                    case 7:
                        // A folder must be picked before the period page; on failure wizardStep
                        // goes back to 6 so the selector is shown again.
                        if (projectSelectorNew.SelectedProjectId == null)
                        {
                            Log.Instance.NotifyUser("Válassza ki, hogy a legenerálandó számlák melyik folderbe kerüljenek!");
                            wizardStep--;
                            ShowWizardStep();
                            return;
                        }
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew2.Visible = true;
                        panelNew2.Dock = DockStyle.Top;
                        projectSelectorNew.Visible = false;
                        panelNew3.Visible = false;
                        panelNew6.Visible = false;
                        panelNew5.Visible = false;
                        panelNew1.Visible = false;
                        panelBankPayment.Visible = false;
                        // Resets the caption in case the user came back from step 8, which sets it
                        // to "Generate >".
                        buttonNext.Text = "Next >";
                        break;
                    case 8:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew5.Visible = true;
                        panelNew5.Dock = DockStyle.Top;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        panelNew6.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew1.Visible = false;
                        panelBankPayment.Visible = false;
                        buttonNext.Text = "Generate >";
                        break;
                    case 9:
                        // Generation runs on arrival at step 9, i.e. when Next is pressed on step
                        // 8; on failure the user is returned to the date page with the inputs
                        // intact.
                        if (!P_CREATE_PERIODICAL_BILLS())
                        {
                            Log.Instance.NotifyUser("A számlák legenerálása nem sikerült!\\r\\nLépjen vissza a varázslóban és javítsa ki a hibát, majd próbálja újra!");
                            wizardStep--;
                            ShowWizardStep();
                            return;
                        }
                        panel1.Visible = false;
                        panel2.Visible = true;
                        panel2.Dock = DockStyle.Top;
                        radioButtonViewList.Visible = true;
                        radioButtonViewList.Checked = true;
                        panelNew5.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        panelNew6.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew1.Visible = false;
                        panelBankPayment.Visible = false;
                        buttonNext.Text = "View >";
                        break;
                }

                // The help file is named from the step number, e.g. step 3 loads "Step3.rtf" from
                // the "PBill" resources.
                richTextBox.Rtf = ResourceForm.GetString("PBill", "Step" + wizardStep.ToString() + ".rtf");
                richTextBox.BackColor = panelMain.BackColor;
            }

            // Delete sequence: steps 0 and 1 share the create help texts ("PBill"), steps 2–4 load
            // theirs from "PBillD".
            if (radioButtonDelete.Checked)
            {
                switch (wizardStep)
                {
                    case 0:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew1.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew6.Visible = false;
                        richTextBox.Rtf = ResourceForm.GetString("PBill", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                    case 1:
                        panel1.Visible = true;
                        panel1.Dock = DockStyle.Top;
                        panelNew1.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew6.Visible = false;
                        richTextBox.Rtf = ResourceForm.GetString("PBill", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                    case 2:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        panelNew1.Visible = true;
                        panelNew1.Dock = DockStyle.Top;                        
                        // Direction is not asked for when deleting; the bills are identified by
                        // name and project alone.
                        groupBoxDirection.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew5.Visible = false;
                        panelNew6.Visible = false;
                        buttonNext.Text = "Next >";
                        richTextBox.Rtf = ResourceForm.GetString("PBillD", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                    case 3:
                        panel1.Visible = false;
                        panel2.Visible = false;
                        projectSelectorNew.Visible = true;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        panelNew6.Visible = false;
                        panelNew5.Visible = false;
                        panelNew1.Visible = false;
                        // The caption tells the user that the next click on this page runs the
                        // deletion.
                        buttonNext.Text = "Delete >";
                        richTextBox.Rtf = ResourceForm.GetString("PBillD", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                    case 4:
                        // The project check and the deletion both run on arrival at step 4; either
                        // failure returns to step 3.
                        if (projectSelectorNew.SelectedProjectId == null)
                        {
                            Log.Instance.NotifyUser("Válassza ki, hogy melyik folderen vannak a számlák, melyeket törölni szeretne!");
                            wizardStep--;
                            ShowWizardStep();
                            return;
                        }
                        if (!P_DELETE_PERIODICAL_BILLS())
                        {
                            Log.Instance.NotifyUser("A számlák törlése nem sikerült!\\r\\nLépjen vissza a varázslóban és javítsa ki a hibát, majd próbálja újra!");
                            wizardStep--;
                            ShowWizardStep();
                            return;
                        }
                        panel1.Visible = false;
                        panel2.Visible = true;
                        panel2.Dock = DockStyle.Top;
                        radioButtonViewList.Visible = false;
                        radioButtonRestart.Checked = true;
                        panelNew5.Visible = false;
                        panelNew2.Visible = false;
                        panelNew3.Visible = false;
                        panelNew6.Visible = false;
                        projectSelectorNew.Visible = false;
                        panelNew1.Visible = false;
                        buttonNext.Text = "Create/Delete >";
                        richTextBox.Rtf = ResourceForm.GetString("PBillD", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                }
                richTextBox.BackColor = panelMain.BackColor;
            }
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillPeriodical));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonDelete = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButtonCreate = new System.Windows.Forms.RadioButton();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonShowDesc = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.panelNew1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxUserVariableName = new Calmelix.Core.Controls.CSComboBox();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.panelDirection = new System.Windows.Forms.Panel();
            this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
            this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
            this.panelNew2 = new System.Windows.Forms.Panel();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.comboBoxPeriod = new Calmelix.Core.Controls.CSComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxCalcLogic = new Calmelix.Core.Controls.CSComboBox();
            this.panelNew3 = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.comboBoxStatus = new Calmelix.Core.Controls.CSComboBox();
            this.panelNew4 = new System.Windows.Forms.Panel();
            this.projectSelectorNew = new Calmelix.Core.Controls.CSProjectSelector();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelNew6 = new System.Windows.Forms.Panel();
            this.labelTaxPercent = new System.Windows.Forms.Label();
            this.textBoxTaxPercent = new System.Windows.Forms.TextBox();
            this.comboBoxCurrency = new Calmelix.Core.Controls.CSComboBox();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.labelFix = new System.Windows.Forms.Label();
            this.textBoxCalcFix = new System.Windows.Forms.TextBox();
            this.panelNew5 = new System.Windows.Forms.Panel();
            this.dateTimePickerStart = new Calmelix.Core.Controls.CSDateTimePicker();
            this.dateTimePickerEnd = new Calmelix.Core.Controls.CSDateTimePicker();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelEnd = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxWhatNext = new System.Windows.Forms.GroupBox();
            this.radioButtonExit = new System.Windows.Forms.RadioButton();
            this.radioButtonRestart = new System.Windows.Forms.RadioButton();
            this.radioButtonViewList = new System.Windows.Forms.RadioButton();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.panelBankPayment = new System.Windows.Forms.Panel();
            this.labelBankAccount = new System.Windows.Forms.Label();
            this.comboBoxBankAccount = new Calmelix.Core.Controls.CSComboBox();
            this.labelDueDateExpression = new System.Windows.Forms.Label();
            this.comboBoxDueDateExpression = new Calmelix.Core.Controls.CSComboBox();
            this.textBoxCalcFixNEW = new System.Windows.Forms.MaskedTextBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelNew1.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.panelDirection.SuspendLayout();
            this.panelNew2.SuspendLayout();
            this.panelNew3.SuspendLayout();
            this.panelNew4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelNew6.SuspendLayout();
            this.panelNew5.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxWhatNext.SuspendLayout();
            this.panelBankPayment.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(408, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(272, 184);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonDelete);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButtonCreate);
            this.groupBox1.Location = new System.Drawing.Point(24, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 136);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mit kíván tenni?";
            // 
            // radioButtonDelete
            // 
            this.radioButtonDelete.Location = new System.Drawing.Point(24, 96);
            this.radioButtonDelete.Name = "radioButtonDelete";
            this.radioButtonDelete.Size = new System.Drawing.Size(184, 24);
            this.radioButtonDelete.TabIndex = 2;
            this.radioButtonDelete.Text = "Ismétlődő számlák törlése";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(24, 64);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(184, 24);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Ismétlődő számlák módosítása";
            this.radioButton2.Visible = false;
            // 
            // radioButtonCreate
            // 
            this.radioButtonCreate.Checked = true;
            this.radioButtonCreate.Location = new System.Drawing.Point(24, 32);
            this.radioButtonCreate.Name = "radioButtonCreate";
            this.radioButtonCreate.Size = new System.Drawing.Size(184, 24);
            this.radioButtonCreate.TabIndex = 0;
            this.radioButtonCreate.TabStop = true;
            this.radioButtonCreate.Text = "Új ismétlődő számla megadása";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonShowDesc);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonBack);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 518);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(928, 48);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonShowDesc
            // 
            this.buttonShowDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowDesc.Location = new System.Drawing.Point(520, 16);
            this.buttonShowDesc.Name = "buttonShowDesc";
            this.buttonShowDesc.Size = new System.Drawing.Size(104, 24);
            this.buttonShowDesc.TabIndex = 11;
            this.buttonShowDesc.Text = "Show Description";
            this.buttonShowDesc.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(848, 16);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 24);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(744, 16);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(96, 24);
            this.buttonNext.TabIndex = 9;
            this.buttonNext.Text = "Next >";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(648, 16);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(88, 24);
            this.buttonBack.TabIndex = 8;
            this.buttonBack.Text = "< Back";
            this.buttonBack.Click += new System.EventHandler(this.buttonStep_Click);
            // 
            // panelNew1
            // 
            this.panelNew1.Controls.Add(this.label1);
            this.panelNew1.Controls.Add(this.comboBoxUserVariableName);
            this.panelNew1.Controls.Add(this.groupBoxDirection);
            this.panelNew1.Location = new System.Drawing.Point(48, 8);
            this.panelNew1.Name = "panelNew1";
            this.panelNew1.Size = new System.Drawing.Size(632, 88);
            this.panelNew1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Számla megnevezése";
            // 
            // comboBoxUserVariableName
            // 
            this.comboBoxUserVariableName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxUserVariableName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxUserVariableName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxUserVariableName.ImageList = null;
            this.comboBoxUserVariableName.Location = new System.Drawing.Point(144, 32);
            this.comboBoxUserVariableName.Name = "comboBoxUserVariableName";
            this.comboBoxUserVariableName.SelectedValue_TypeSafe = null;
            this.comboBoxUserVariableName.SelectedValueType = null;
            this.comboBoxUserVariableName.Size = new System.Drawing.Size(288, 21);
            this.comboBoxUserVariableName.TabIndex = 0;
            this.comboBoxUserVariableName.Text = "Heating";
            this.comboBoxUserVariableName.ValueMemberType = null;
            this.comboBoxUserVariableName.SelectedIndexChanged += new System.EventHandler(this.comboBoxUserVariableName_TextChanged);
            this.comboBoxUserVariableName.SelectedValueChanged += new System.EventHandler(this.comboBoxUserVariableName_TextChanged);
            this.comboBoxUserVariableName.TextChanged += new System.EventHandler(this.comboBoxUserVariableName_TextChanged);
            // 
            // groupBoxDirection
            // 
            this.groupBoxDirection.Controls.Add(this.panelDirection);
            this.groupBoxDirection.Location = new System.Drawing.Point(456, 8);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.Size = new System.Drawing.Size(200, 72);
            this.groupBoxDirection.TabIndex = 17;
            this.groupBoxDirection.TabStop = false;
            this.groupBoxDirection.Text = "Direction of Transaction";
            // 
            // panelDirection
            // 
            this.panelDirection.Controls.Add(this.radioButtonIncoming);
            this.panelDirection.Controls.Add(this.radioButtonOutgoing);
            this.panelDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDirection.Location = new System.Drawing.Point(3, 16);
            this.panelDirection.Name = "panelDirection";
            this.panelDirection.Size = new System.Drawing.Size(194, 53);
            this.panelDirection.TabIndex = 0;
            // 
            // radioButtonIncoming
            // 
            this.radioButtonIncoming.Checked = true;
            this.radioButtonIncoming.Location = new System.Drawing.Point(8, 28);
            this.radioButtonIncoming.Name = "radioButtonIncoming";
            this.radioButtonIncoming.Size = new System.Drawing.Size(181, 24);
            this.radioButtonIncoming.TabIndex = 7;
            this.radioButtonIncoming.TabStop = true;
            this.radioButtonIncoming.Text = "Kiadás";
            this.radioButtonIncoming.CheckedChanged += new System.EventHandler(this.radioButtonDirection_CheckedChanged);
            // 
            // radioButtonOutgoing
            // 
            this.radioButtonOutgoing.Location = new System.Drawing.Point(8, 4);
            this.radioButtonOutgoing.Name = "radioButtonOutgoing";
            this.radioButtonOutgoing.Size = new System.Drawing.Size(184, 24);
            this.radioButtonOutgoing.TabIndex = 6;
            this.radioButtonOutgoing.Text = "Bevétel";
            this.radioButtonOutgoing.CheckedChanged += new System.EventHandler(this.radioButtonDirection_CheckedChanged);
            // 
            // panelNew2
            // 
            this.panelNew2.Controls.Add(this.labelPeriod);
            this.panelNew2.Controls.Add(this.comboBoxPeriod);
            this.panelNew2.Controls.Add(this.label3);
            this.panelNew2.Controls.Add(this.comboBoxCalcLogic);
            this.panelNew2.Location = new System.Drawing.Point(48, 102);
            this.panelNew2.Name = "panelNew2";
            this.panelNew2.Size = new System.Drawing.Size(352, 88);
            this.panelNew2.TabIndex = 3;
            // 
            // labelPeriod
            // 
            this.labelPeriod.Location = new System.Drawing.Point(16, 20);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(128, 16);
            this.labelPeriod.TabIndex = 2;
            this.labelPeriod.Text = "Periódus";
            // 
            // comboBoxPeriod
            // 
            this.comboBoxPeriod.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxPeriod.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxPeriod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxPeriod.ImageList = null;
            this.comboBoxPeriod.Items.AddRange(new object[] {
            "Naponta",
            "Hetente",
            "Havonta",
            "Évente"});
            this.comboBoxPeriod.Location = new System.Drawing.Point(144, 16);
            this.comboBoxPeriod.Name = "comboBoxPeriod";
            this.comboBoxPeriod.SelectedValue_TypeSafe = null;
            this.comboBoxPeriod.SelectedValueType = null;
            this.comboBoxPeriod.Size = new System.Drawing.Size(192, 21);
            this.comboBoxPeriod.TabIndex = 0;
            this.comboBoxPeriod.Text = "comboBox1";
            this.comboBoxPeriod.ValueMemberType = null;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 23);
            this.label3.TabIndex = 3;
            this.label3.Text = "Számolása logika";
            // 
            // comboBoxCalcLogic
            // 
            this.comboBoxCalcLogic.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxCalcLogic.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCalcLogic.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCalcLogic.ImageList = null;
            this.comboBoxCalcLogic.Items.AddRange(new object[] {
            "Fix",
            "Előző periódus",
            "Előző év azonos időszaka"});
            this.comboBoxCalcLogic.Location = new System.Drawing.Point(144, 45);
            this.comboBoxCalcLogic.Name = "comboBoxCalcLogic";
            this.comboBoxCalcLogic.SelectedValue_TypeSafe = null;
            this.comboBoxCalcLogic.SelectedValueType = null;
            this.comboBoxCalcLogic.Size = new System.Drawing.Size(192, 21);
            this.comboBoxCalcLogic.TabIndex = 2;
            this.comboBoxCalcLogic.Text = "comboBox1";
            this.comboBoxCalcLogic.ValueMemberType = null;
            // 
            // panelNew3
            // 
            this.panelNew3.Controls.Add(this.labelStatus);
            this.panelNew3.Controls.Add(this.comboBoxStatus);
            this.panelNew3.Location = new System.Drawing.Point(50, 196);
            this.panelNew3.Name = "panelNew3";
            this.panelNew3.Size = new System.Drawing.Size(352, 56);
            this.panelNew3.TabIndex = 4;
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(16, 24);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(120, 23);
            this.labelStatus.TabIndex = 10;
            this.labelStatus.Text = "Számla Státusza";
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxStatus.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.ImageList = null;
            this.comboBoxStatus.Location = new System.Drawing.Point(145, 20);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.SelectedValue_TypeSafe = null;
            this.comboBoxStatus.SelectedValueType = null;
            this.comboBoxStatus.Size = new System.Drawing.Size(188, 21);
            this.comboBoxStatus.TabIndex = 9;
            this.comboBoxStatus.ValueMemberType = null;
            // 
            // panelNew4
            // 
            this.panelNew4.Controls.Add(this.projectSelectorNew);
            this.panelNew4.Controls.Add(this.pictureBox1);
            this.panelNew4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelNew4.Location = new System.Drawing.Point(0, 0);
            this.panelNew4.Name = "panelNew4";
            this.panelNew4.Size = new System.Drawing.Size(265, 518);
            this.panelNew4.TabIndex = 5;
            // 
            // projectSelectorNew
            // 
            this.projectSelectorNew.AllowDrop = true;
            this.projectSelectorNew.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelectorNew.CheckedProjectIds")));
            this.projectSelectorNew.ComboBoxMethod_SelectedValue = 0;
            this.projectSelectorNew.ComboBoxProjectFilters_SelectedIndex = -1;
            this.projectSelectorNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectSelectorNew.Location = new System.Drawing.Point(0, 0);
            this.projectSelectorNew.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.CheckBox;
            this.projectSelectorNew.Name = "projectSelectorNew";
            this.projectSelectorNew.SelectedProjectId = null;
            this.projectSelectorNew.Size = new System.Drawing.Size(265, 518);
            this.projectSelectorNew.TabIndex = 0;
            this.projectSelectorNew.Title = "Melyik folderbe kerülnek a számlák?";
            this.projectSelectorNew.TreeView_BackColor = System.Drawing.Color.Empty;
            this.projectSelectorNew.TreeView_Enabled = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::Calmelix.Modules.Bill.Properties.Resources.PeriodicalInv;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(265, 518);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // panelNew6
            // 
            this.panelNew6.Controls.Add(this.textBoxCalcFixNEW);
            this.panelNew6.Controls.Add(this.labelTaxPercent);
            this.panelNew6.Controls.Add(this.textBoxTaxPercent);
            this.panelNew6.Controls.Add(this.comboBoxCurrency);
            this.panelNew6.Controls.Add(this.labelCurrency);
            this.panelNew6.Controls.Add(this.labelFix);
            this.panelNew6.Controls.Add(this.textBoxCalcFix);
            this.panelNew6.Location = new System.Drawing.Point(50, 258);
            this.panelNew6.Name = "panelNew6";
            this.panelNew6.Size = new System.Drawing.Size(352, 88);
            this.panelNew6.TabIndex = 6;
            // 
            // labelTaxPercent
            // 
            this.labelTaxPercent.Location = new System.Drawing.Point(16, 60);
            this.labelTaxPercent.Name = "labelTaxPercent";
            this.labelTaxPercent.Size = new System.Drawing.Size(128, 16);
            this.labelTaxPercent.TabIndex = 18;
            this.labelTaxPercent.Text = "Tax Percent";
            // 
            // textBoxTaxPercent
            // 
            this.textBoxTaxPercent.Location = new System.Drawing.Point(152, 60);
            this.textBoxTaxPercent.Name = "textBoxTaxPercent";
            this.textBoxTaxPercent.Size = new System.Drawing.Size(100, 20);
            this.textBoxTaxPercent.TabIndex = 17;
            this.textBoxTaxPercent.Text = "0";
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxCurrency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCurrency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.ImageList = null;
            this.comboBoxCurrency.Location = new System.Drawing.Point(152, 10);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.SelectedValue_TypeSafe = null;
            this.comboBoxCurrency.SelectedValueType = null;
            this.comboBoxCurrency.Size = new System.Drawing.Size(100, 21);
            this.comboBoxCurrency.TabIndex = 16;
            this.comboBoxCurrency.ValueMemberType = null;
            // 
            // labelCurrency
            // 
            this.labelCurrency.Location = new System.Drawing.Point(16, 10);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Size = new System.Drawing.Size(104, 16);
            this.labelCurrency.TabIndex = 15;
            this.labelCurrency.Text = "Pénznem";
            // 
            // labelFix
            // 
            this.labelFix.Location = new System.Drawing.Point(16, 34);
            this.labelFix.Name = "labelFix";
            this.labelFix.Size = new System.Drawing.Size(128, 16);
            this.labelFix.TabIndex = 1;
            this.labelFix.Text = "Kezdő számla összeg";
            // 
            // textBoxCalcFix
            // 
            this.textBoxCalcFix.Location = new System.Drawing.Point(152, 34);
            this.textBoxCalcFix.Name = "textBoxCalcFix";
            this.textBoxCalcFix.Size = new System.Drawing.Size(100, 20);
            this.textBoxCalcFix.TabIndex = 0;
            this.textBoxCalcFix.Text = "0";
            this.textBoxCalcFix.Leave += new System.EventHandler(this.textBoxCalcFix_Leave);
            // 
            // panelNew5
            // 
            this.panelNew5.Controls.Add(this.dateTimePickerStart);
            this.panelNew5.Controls.Add(this.dateTimePickerEnd);
            this.panelNew5.Controls.Add(this.labelStart);
            this.panelNew5.Controls.Add(this.labelEnd);
            this.panelNew5.Location = new System.Drawing.Point(56, 432);
            this.panelNew5.Name = "panelNew5";
            this.panelNew5.Size = new System.Drawing.Size(288, 72);
            this.panelNew5.TabIndex = 7;
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Checked = false;
            this.dateTimePickerStart.DefaultDate = new System.DateTime(2006, 4, 22, 0, 0, 0, 0);
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new System.Drawing.Point(16, 32);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.ShowCheckBox = true;
            this.dateTimePickerStart.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerStart.TabIndex = 13;
            this.dateTimePickerStart.Value = ((object)(resources.GetObject("dateTimePickerStart.Value")));
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Checked = false;
            this.dateTimePickerEnd.DefaultDate = new System.DateTime(2006, 4, 22, 0, 0, 0, 0);
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(168, 32);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.ShowCheckBox = true;
            this.dateTimePickerEnd.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerEnd.TabIndex = 14;
            this.dateTimePickerEnd.Value = ((object)(resources.GetObject("dateTimePickerEnd.Value")));
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(16, 16);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(104, 16);
            this.labelStart.TabIndex = 16;
            this.labelStart.Text = "Kezdő dátum";
            // 
            // labelEnd
            // 
            this.labelEnd.Location = new System.Drawing.Point(168, 16);
            this.labelEnd.Name = "labelEnd";
            this.labelEnd.Size = new System.Drawing.Size(104, 16);
            this.labelEnd.TabIndex = 15;
            this.labelEnd.Text = "Utolsó dátum";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Gold;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(265, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(5, 518);
            this.splitter1.TabIndex = 10;
            this.splitter1.TabStop = false;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panel2);
            this.panelMain.Controls.Add(this.richTextBox);
            this.panelMain.Controls.Add(this.panelBankPayment);
            this.panelMain.Controls.Add(this.panelNew1);
            this.panelMain.Controls.Add(this.panelNew2);
            this.panelMain.Controls.Add(this.panelNew3);
            this.panelMain.Controls.Add(this.panelNew6);
            this.panelMain.Controls.Add(this.panelNew5);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(270, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(658, 518);
            this.panelMain.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBoxWhatNext);
            this.panel2.Location = new System.Drawing.Point(408, 312);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(272, 192);
            this.panel2.TabIndex = 11;
            // 
            // groupBoxWhatNext
            // 
            this.groupBoxWhatNext.Controls.Add(this.radioButtonExit);
            this.groupBoxWhatNext.Controls.Add(this.radioButtonRestart);
            this.groupBoxWhatNext.Controls.Add(this.radioButtonViewList);
            this.groupBoxWhatNext.Location = new System.Drawing.Point(16, 24);
            this.groupBoxWhatNext.Name = "groupBoxWhatNext";
            this.groupBoxWhatNext.Size = new System.Drawing.Size(248, 152);
            this.groupBoxWhatNext.TabIndex = 0;
            this.groupBoxWhatNext.TabStop = false;
            this.groupBoxWhatNext.Text = "Mit kíván tenni?";
            // 
            // radioButtonExit
            // 
            this.radioButtonExit.Location = new System.Drawing.Point(16, 80);
            this.radioButtonExit.Name = "radioButtonExit";
            this.radioButtonExit.Size = new System.Drawing.Size(104, 24);
            this.radioButtonExit.TabIndex = 2;
            this.radioButtonExit.Text = "Kilépés";
            this.radioButtonExit.CheckedChanged += new System.EventHandler(this.radioButtonRestart_CheckedChanged);
            // 
            // radioButtonRestart
            // 
            this.radioButtonRestart.Location = new System.Drawing.Point(16, 56);
            this.radioButtonRestart.Name = "radioButtonRestart";
            this.radioButtonRestart.Size = new System.Drawing.Size(216, 24);
            this.radioButtonRestart.TabIndex = 1;
            this.radioButtonRestart.Text = "További számlák létrehozása, törlése";
            this.radioButtonRestart.CheckedChanged += new System.EventHandler(this.radioButtonRestart_CheckedChanged);
            // 
            // radioButtonViewList
            // 
            this.radioButtonViewList.Checked = true;
            this.radioButtonViewList.Location = new System.Drawing.Point(16, 32);
            this.radioButtonViewList.Name = "radioButtonViewList";
            this.radioButtonViewList.Size = new System.Drawing.Size(216, 24);
            this.radioButtonViewList.TabIndex = 0;
            this.radioButtonViewList.TabStop = true;
            this.radioButtonViewList.Text = "Számlák megtekintése";
            this.radioButtonViewList.CheckedChanged += new System.EventHandler(this.radioButtonRestart_CheckedChanged);
            // 
            // richTextBox
            // 
            this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox.Location = new System.Drawing.Point(352, 440);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(48, 48);
            this.richTextBox.TabIndex = 10;
            this.richTextBox.Text = "richTextBox1";
            // 
            // panelBankPayment
            // 
            this.panelBankPayment.Controls.Add(this.labelBankAccount);
            this.panelBankPayment.Controls.Add(this.comboBoxBankAccount);
            this.panelBankPayment.Controls.Add(this.labelDueDateExpression);
            this.panelBankPayment.Controls.Add(this.comboBoxDueDateExpression);
            this.panelBankPayment.Location = new System.Drawing.Point(53, 356);
            this.panelBankPayment.Name = "panelBankPayment";
            this.panelBankPayment.Size = new System.Drawing.Size(346, 83);
            this.panelBankPayment.TabIndex = 12;
            // 
            // labelBankAccount
            // 
            this.labelBankAccount.Location = new System.Drawing.Point(13, 40);
            this.labelBankAccount.Name = "labelBankAccount";
            this.labelBankAccount.Size = new System.Drawing.Size(98, 16);
            this.labelBankAccount.TabIndex = 26;
            this.labelBankAccount.Text = "Bank Account";
            // 
            // comboBoxBankAccount
            // 
            this.comboBoxBankAccount.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxBankAccount.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxBankAccount.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxBankAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBankAccount.ImageList = null;
            this.comboBoxBankAccount.Location = new System.Drawing.Point(149, 37);
            this.comboBoxBankAccount.Name = "comboBoxBankAccount";
            this.comboBoxBankAccount.SelectedValue_TypeSafe = null;
            this.comboBoxBankAccount.SelectedValueType = null;
            this.comboBoxBankAccount.Size = new System.Drawing.Size(121, 21);
            this.comboBoxBankAccount.TabIndex = 27;
            this.comboBoxBankAccount.ValueMemberType = null;
            // 
            // labelDueDateExpression
            // 
            this.labelDueDateExpression.AutoSize = true;
            this.labelDueDateExpression.Location = new System.Drawing.Point(13, 13);
            this.labelDueDateExpression.Name = "labelDueDateExpression";
            this.labelDueDateExpression.Size = new System.Drawing.Size(75, 13);
            this.labelDueDateExpression.TabIndex = 1;
            this.labelDueDateExpression.Text = "Payment Term";
            // 
            // comboBoxDueDateExpression
            // 
            this.comboBoxDueDateExpression.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxDueDateExpression.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxDueDateExpression.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxDueDateExpression.FormattingEnabled = true;
            this.comboBoxDueDateExpression.ImageList = null;
            this.comboBoxDueDateExpression.Location = new System.Drawing.Point(149, 10);
            this.comboBoxDueDateExpression.Name = "comboBoxDueDateExpression";
            this.comboBoxDueDateExpression.SelectedValue_TypeSafe = null;
            this.comboBoxDueDateExpression.SelectedValueType = null;
            this.comboBoxDueDateExpression.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDueDateExpression.TabIndex = 0;
            this.comboBoxDueDateExpression.Text = "CSComboBox";
            this.comboBoxDueDateExpression.ValueMemberType = null;
            // 
            // textBoxCalcFixNEW
            // 
            this.textBoxCalcFixNEW.Location = new System.Drawing.Point(172, 34);
            this.textBoxCalcFixNEW.Mask = "000000000,00";
            this.textBoxCalcFixNEW.Name = "textBoxCalcFixNEW";
            this.textBoxCalcFixNEW.Size = new System.Drawing.Size(100, 20);
            this.textBoxCalcFixNEW.TabIndex = 19;
            this.textBoxCalcFixNEW.Visible = false;
            // 
            // BillPeriodical
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(928, 566);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelNew4);
            this.Controls.Add(this.panelButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(100, 70);
            this.Name = "BillPeriodical";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Ismétlődő számlák";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelNew1.ResumeLayout(false);
            this.groupBoxDirection.ResumeLayout(false);
            this.panelDirection.ResumeLayout(false);
            this.panelNew2.ResumeLayout(false);
            this.panelNew3.ResumeLayout(false);
            this.panelNew4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelNew6.ResumeLayout(false);
            this.panelNew6.PerformLayout();
            this.panelNew5.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBoxWhatNext.ResumeLayout(false);
            this.panelBankPayment.ResumeLayout(false);
            this.panelBankPayment.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Handles Next. Most steps just advance and redraw. On the final step of each sequence the
        /// "what next" choice is acted on instead.
        /// </summary>
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                switch (wizardStep)
                {
                    // Step 4 is the result page when deleting but only the amount page when
                    // creating, so the branch on radioButtonDelete decides which.
                    case 4:
                        if (radioButtonDelete.Checked)
                        {
                            // With neither Exit nor Restart checked nothing happens; View list is
                            // hidden on this page.
                            if (radioButtonExit.Checked)
                            {
                                this.Close();
                            }
                            if (radioButtonRestart.Checked)
                            {
                                wizardStep = 0;
                                ShowWizardStep();
                            }
                        }
                        else
                        {
                            wizardStep++;
                            ShowWizardStep();
                        }
                        break;
                    // Step 9 exists only in the create sequence.
                    case 9:
                        if (radioButtonCreate.Checked)
                        {
                            if (radioButtonExit.Checked)
                            {
                                this.Close();
                            }
                            if (radioButtonRestart.Checked)
                            {
                                wizardStep = 0;
                                ShowWizardStep();
                            }
                            if (radioButtonViewList.Checked)
                            {
                                // Builds a bill filter for the new invoices: project equal to the
                                // chosen folder, and title matching the invoice name followed by
                                // %, e.g. "Heating" gives "Heating%".
                                FinancialFilter filter = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", true);
                                filter.IsFavorite = true;
                                // Step 7 refused to advance without a selected project, so the id
                                // is set by this point.
                                Int32 projectId = Convert.ToInt32(projectSelectorNew.SelectedProjectId);
                                filter.SetListCondition("PROJECT_ID", new ArrayList(new Object[] { projectId }),
                                                      new ArrayList(new Object[] { projectId }), "N");
                                filter.SetListCondition("BILL_TITLE",
                                                      new ArrayList(new Object[] { comboBoxUserVariableName.Text + "%" }),
                                                      new ArrayList(new Object[] { comboBoxUserVariableName.Text + "%" }), "N");
                                // The filter is named by the same pattern string used for the
                                // title condition.
                                filter.FilterName = comboBoxUserVariableName.Text + "%";
                                filter.MatchLabels();

                                // current Filter Beállítása a FINANCIAL_BILL_FILTERre. 
                                Settings.Instance.SetCurrentFilterID("FINANCIAL_BILL_FILTER", filter.FilterId);
                                // Számla listázása futtatása
                                MainForm.Instance.StartBillList();
                                this.Close();
                            }
                        }
                        break;
                    // Every other step, including both result pages, reached only through the
                    // branches above, advances by one; bounds and checks are applied by
                    // ShowWizardStep.
                    default:
                        wizardStep++;
                        ShowWizardStep();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from closing the form or opening the list are logged and the wizard stays
                // on its page.
                Log.Instance.HandleException(ex);
            }        
        }

        /// <summary>
        /// Sends the wizard's inputs to DataLayer.P_CREATE_PERIODICAL_BILLS and returns true on
        /// success. Any exception, including a failed conversion or a null SelectedValue, is logged
        /// and turned into false, which makes ShowWizardStep step back.
        /// </summary>
        private Boolean P_CREATE_PERIODICAL_BILLS()
        {
            try
            {
                Log.Instance.BeginJob("Generating periodical invoices...");
                // Passed by ref, so the data layer may replace it; the value is not read again
                // here.
                Object calcLogic = comboBoxCalcLogic.SelectedValue.ToString();
                // Amount is parsed from text, e.g. "1500" gives 1500m. Direction becomes
                // "INCOMING" or "OUTGOING" from radioButtonIncoming. Tax percent is sent as raw
                // text. The chosen payment-term expression is sent twice, after a fixed
                // "YYYY:MM:DD" expression.
                DataLayer.Instance.P_CREATE_PERIODICAL_BILLS(
                    comboBoxUserVariableName.Text,
                    comboBoxStatus.SelectedValue.ToString(),
                    Convert.ToDecimal(textBoxCalcFix.Text),
                    comboBoxCurrency.Text,
                    radioButtonIncoming.Checked ? "INCOMING" : "OUTGOING",
                    ref calcLogic,
                    comboBoxPeriod.SelectedValue.ToString(),
                    Convert.ToInt32(projectSelectorNew.SelectedProjectId),
                    Convert.ToDateTime(dateTimePickerStart.Value),
                    Convert.ToDateTime(dateTimePickerEnd.Value),
                    "INVOICE",
                    comboBoxBankAccount.SelectedValue,
                    this.textBoxTaxPercent.Text, "YYYY:MM:DD",
                    comboBoxDueDateExpression.SelectedValue, comboBoxDueDateExpression.SelectedValue
                    );
              
                    // Ends the job started above only on the success path.
                    Log.Instance.EndJob("Az ismétlődő számlák elkészítése sikeresen befejeződött.");
                return true;
            }
            catch (Exception e)
            {
                Log.Instance.HandleException(e);
                return false;
            }
        }

        /// <summary>
        /// Asks the data layer to delete the periodical bills with the entered invoice name on the
        /// selected project; as with creation, an exception is logged and reported as false.
        /// </summary>
        private Boolean P_DELETE_PERIODICAL_BILLS()
        {
            try
            {
                Log.Instance.BeginJob("Deleting unchanged periodical invoices...");

                // The invoice name is the combo's Text, so a typed name is used as entered.
                DataLayer.Instance.P_DELETE_PERIODICAL_BILLS(
                    comboBoxUserVariableName.Text,
                    Convert.ToInt32(projectSelectorNew.SelectedProjectId)
                    );

                Log.Instance.EndJob("Az ismétlődő számlák törlése sikeresen befejeződött.");
                return true;
            }
            catch (Exception e)
            {
                Log.Instance.HandleException(e);
                return false;
            }        
        }

        /// <summary>
        /// Handles Back: steps back one and redraws. Stepping back onto step 7 re-runs its project
        /// check; stepping back onto step 9 or delete step 4 cannot happen, as Back always moves to
        /// a lower step.
        /// </summary>
        private void buttonStep_Click(object sender, System.EventArgs e)
        {
            wizardStep--;
            ShowWizardStep();
        }

        private void comboBoxUserVariableName_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Colours panelMain by direction while creating; in the delete sequence, or with neither
        /// direction checked, the system control colour is used.
        /// </summary>
        private void radioButtonDirection_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonCreate.Checked)
            {
                if (radioButtonOutgoing.Checked)
                {
                    panelMain.BackColor = Settings.Instance.OutgoingColor;
                }
                else if (radioButtonIncoming.Checked)
                {
                    panelMain.BackColor = Settings.Instance.IncomingColor;
                }
                else
                {
                    panelMain.BackColor = System.Drawing.SystemColors.Control;
                }
            }
            else
            {
                panelMain.BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// Closes only when the confirmation dialog returns OK; any other answer keeps the wizard
        /// open on its current step.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            if (Log.Instance.NotifyUser("Az új számlák még nincsenek kész. Biztos benne, hogy kilép?", "Igen", "Nem") == DialogResult.OK)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Sets the Next caption from the name of the radio button that raised the event. Checked
        /// is not read, so the caption follows whichever of the three buttons raised the last
        /// event, whether it was being checked or cleared.
        /// </summary>
        private void radioButtonRestart_CheckedChanged(object sender, System.EventArgs e)
        {
            switch (((RadioButton)sender).Name)
            {
                case "radioButtonRestart":
                    buttonNext.Text = Log.Instance.GetClientMessage("Új számlák >");
                    break;
                case "radioButtonViewList":
                    buttonNext.Text = Log.Instance.GetClientMessage("Számla Lista >");
                    break;
                // Reached by radioButtonExit.
                default:
                    buttonNext.Text = Log.Instance.GetClientMessage("Kilépés >");
                    break;
            }
        }

        /// <summary>
        /// Keeps focus in the amount box until its text converts to a decimal, so an empty box or
        /// text such as "abc" cannot be left.
        /// </summary>
        private void textBoxCalcFix_Leave(object sender, System.EventArgs e)
        {
            try
            {
                    // ellenorzom, hogy a begepelt string tenyleg szam
                Convert.ToDecimal(((TextBox)sender).Text);
            }
            catch
            {
                // ha nem akkor visszaallitom a focust
                ((TextBox)sender).Focus();
            }
        }
	}
}
