/*
 * Runs a step-by-step dialog that collects settings for recurring transactions and then asks the
 * data layer either to generate them between two folders or to delete them from one folder. Next
 * and Back only change wizardStep and call ShowWizardStep. ShowWizardStep hides and shows the
 * pages and, on entering certain steps, validates input or makes the database call, stepping back
 * by itself when that fails. The two P_ methods read the controls directly when they run, so the
 * controls are the shared state and keep their values across Back and restart. The constructor
 * binds every combo before the first ShowWizardStep. On the final page, the checked what-next
 * radio button decides whether Next closes the form, restarts at step 0 or opens a filtered
 * transaction list.
 */
namespace Calmelix.Modules.Bill
{
	using System;
	using System.Drawing;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;
	using Calmelix.Core;
    using Calmelix.Core.Controls;
	using Calmelix.Modules.Document;
	using Calmelix.Modules.Company;

	/// <summary>
	/// Wizard form that either creates recurring transactions between two folders or deletes them
	/// from one folder. Each step is a panel shown alone and docked to the top of panelMain, with
	/// the help text below it. ShowWizardStep switches the panels, and on entering the steps that
	/// need it also runs the checks and the database calls.
	/// </summary>
	public class JournalPeriodical : Form
	{
        /// <summary>
        /// Holds groupBox1 with the create/delete choice and is shown on step 1. The mode is read
        /// later from radioButtonCreate and radioButtonDelete, which share that group box.
        /// </summary>
        private Panel panel1;
        private Panel panelButtons;
        private GroupBox groupBox1;
        private RadioButton radioButton2;
        /// <summary>
        /// The panelNew numbers do not follow the step order: create step 2 shows panelNew1, step 3
        /// panelNew3, step 4 panelNew6, step 6 panelNew2 and step 7 panelNew5. panelNew4 is not a
        /// page but the left column that holds the first folder tree and the picture.
        /// </summary>
        private Panel panelNew1;
        private CSComboBox comboBoxUserVariableName;
        private Label label1;
        private Panel panelNew2;
        private CSComboBox comboBoxPeriod;
        private Label labelPeriod;
        private Panel panelNew3;
        protected CSComboBox comboBoxStatus;
        private Label labelStatus;
        private Panel panelNew4;
        /// <summary>
        /// This and pictureBox1 both fill panelNew4, and this selector was added first, so it lies
        /// in front; hiding it on the other steps uncovers the picture. Its selection is the first
        /// folder in create mode and the only folder in delete mode.
        /// </summary>
        private CSProjectSelector projectSelectorNew;
        /// <summary>
        /// The designer starts this at "0". Its text goes through Convert.ToDecimal only on
        /// entering step 8, so a bad amount typed on step 4 surfaces as a failed generation that
        /// returns the user to step 7, not to this page.
        /// </summary>
        private TextBox textBoxCalcFix;
        private Label labelFix;
        private CSComboBox comboBoxCalcLogic;
        private Label label3;
        private Panel panelNew5;
        protected CSDateTimePicker dateTimePickerStart;
        protected CSDateTimePicker dateTimePickerEnd;
        protected Label labelStart;
        protected Label labelEnd;
        protected CSComboBox comboBoxCurrency;
        protected Label labelCurrency; 
        private System.Windows.Forms.Button buttonShowDesc;
        private Button buttonCancel;
        private Button buttonNext;
        private Button buttonBack;
        
        private System.ComponentModel.Container components = null;
        private Panel panelNew6;
        private Splitter splitter1;
        private PictureBox pictureBox1;
        /// <summary>
        /// Fills the space left between the left column, any visible right column and the button
        /// strip. It holds every step page plus the help text, and its BackColor is copied to
        /// richTextBox after each step.
        /// </summary>
        private Panel panelMain;
        private RichTextBox richTextBox;
        private Panel panel2;
        /// <summary>
        /// Holds the result page choices. buttonNext_Click reads them only on step 4 in delete mode
        /// and on step 8 in create mode.
        /// </summary>
        private GroupBox groupBoxWhatNext;
        private RadioButton radioButtonRestart;
        private RadioButton radioButtonViewList;
        private RadioButton radioButtonExit;
        private RadioButton radioButtonDelete;
        private RadioButton radioButtonCreate;
        private Label labelDueDateExpression;
        private CSComboBox comboBoxIssueDateExpression;
        /// <summary>
        /// Docked right on the form next to splitter2 and holds the second folder tree. Create step
        /// 5 is the only step that sets it visible; while it is hidden, the Fill-docked panelMain
        /// widens into its space.
        /// </summary>
        private Panel panelSelectorRight;
        private CSProjectSelector projectSelectorRight;
        private Splitter splitter2;
        /// <summary>
        /// Its Direction string is passed unchanged to the data layer, and its DirectionChanged
        /// event recolours both folder trees to match the chosen direction.
        /// </summary>
        private CSTransactionDirectionSelector transactionDirectionSelector;
        /// <summary>
        /// Current page index. Create mode uses 0 to 8 and delete mode 0 to 4. Steps 0 and 1 (intro
        /// and the create/delete choice) are shared, and the choice made on step 1 decides which
        /// branch of ShowWizardStep runs after that.
        /// </summary>
        private int wizardStep;
       
		public JournalPeriodical()
		{
			// All setup sits in one try block. An exception stops it at that point, so later
			// bindings and the first ShowWizardStep are skipped, and the error is reported only
			// when Log.Instance exists.
			try
			{
				InitializeComponent();

                // Overrides the designer's client size of 884 x 662.
                if (Log.Instance != null)
                    this.Size = new Size(930, 600);
                 
                // ShowWizardStep gives the help text this same colour after every step, so the
                // page area and the help text always match.
                this.panelMain.BackColor = Settings.Instance.IncomingColor;
                                              
                // Status "OK" is left out of the list. The default "TERV" is set only after
                // binding, because SelectedValue has no effect before a data source and value
                // member exist.
                comboBoxStatus.BindComboDatasource(DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", "BILL_STATUS <> 'OK'", string.Empty);
                this.comboBoxStatus.SelectedValue = "TERV";
                         		
                //default Currency
                this.comboBoxCurrency.BindComboDatasource(DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, string.Empty);
				// Display and value members are both CURRENCY, so comboBoxCurrency.Text, which
				// generation sends, holds the same code as SelectedValue.
				this.comboBoxCurrency.SelectedValue = Settings.Instance.DefaultCurrency;

                // Runs after Status and Currency are bound. It requeries the variable types from
                // the database each time the form is built, so the name list reflects the current
                // data.
                InitcomboBoxUserVariableName();

                // The value member is the ID, so the data layer receives "FIX", "PREVIOUS_PERIOD"
                // or "PREVIOUS_YEAR_SAME_PERIOD", not the translated label.
                DataSet d = new DataSet();
                // Each of the three lists below is an in-memory table with an ID column and a
                // display column. The shown label is fetched through GetClientMessage, and the ID
                // is what the rest of the form reads.
                d.Tables.Add();
                d.Tables[0].Columns.Add(new DataColumn("LogicID", typeof(string)));
                d.Tables[0].Columns.Add(new DataColumn("LogicName", typeof(string)));
                d.Tables[0].Rows.Add(new object[] { "FIX", Log.Instance.GetClientMessage("Fix összeg")});
                d.Tables[0].Rows.Add(new object[] { "PREVIOUS_PERIOD", Log.Instance.GetClientMessage("Előző időszak")});
                d.Tables[0].Rows.Add(new object[] { "PREVIOUS_YEAR_SAME_PERIOD", Log.Instance.GetClientMessage("Előző év azonos időszak")});
                comboBoxCalcLogic.BindComboDatasource(d, "LogicName", "LogicID");
                comboBoxCalcLogic.SelectedValue = "PREVIOUS_PERIOD";
                
                DataSet dat = new DataSet();
                dat.Tables.Add();
                dat.Tables[0].Columns.Add(new DataColumn("PayTermID", typeof(string)));
                dat.Tables[0].Columns.Add(new DataColumn("PayTermName", typeof(string)));
                // This form never parses these expression IDs. It only passes the selected one on
                // in P_CREATE_PERIODICAL_BILLS, and only for monthly periods.
                dat.Tables[0].Rows.Add(new object[] { "YYYY:MM:DD", Log.Instance.GetClientMessage("As Time-Frame") });
                dat.Tables[0].Rows.Add(new object[] { "YYYY:MM:01", Log.Instance.GetClientMessage("First Day of Month") });
                dat.Tables[0].Rows.Add(new object[] { "YYYY:MM+1:01-1", Log.Instance.GetClientMessage("Last Day of Month") });
                comboBoxIssueDateExpression.BindComboDatasource(dat, "PayTermName", "PayTermID", string.Empty, null, true);
                // The default equals the literal that generation sends for non-monthly periods, so
                // with the defaults every period sends "YYYY:MM:DD".
                this.comboBoxIssueDateExpression.SelectedValue = "YYYY:MM:DD";


                DataSet d1 = new DataSet();
                d1.Tables.Add();
                d1.Tables[0].Columns.Add(new DataColumn("PeriodID", typeof(string)));
                d1.Tables[0].Columns.Add(new DataColumn("PeriodName", typeof(string)));
                d1.Tables[0].Rows.Add(new object[] { "DAY", Log.Instance.GetClientMessage("Nap") });
                d1.Tables[0].Rows.Add(new object[] { "MONTH", Log.Instance.GetClientMessage("Hónap") });
                d1.Tables[0].Rows.Add(new object[] { "QUARTER_YEAR", Log.Instance.GetClientMessage("Negyed év") });
                d1.Tables[0].Rows.Add(new object[] { "HALF_YEAR", Log.Instance.GetClientMessage("Fél év") });
                d1.Tables[0].Rows.Add(new object[] { "YEAR", Log.Instance.GetClientMessage("Év") });
                comboBoxPeriod.BindComboDatasource(d1, "PeriodName", "PeriodID");
                // "MONTH" is the ID that P_CREATE_PERIODICAL_BILLS compares against to decide
                // whether the chosen issue date expression is sent.
                comboBoxPeriod.SelectedValue = "MONTH";
                

                // AddYears keeps day and month, except that 29 February becomes 28 February when
                // the target year is not a leap year.
                this.dateTimePickerStart.DefaultDate = DateTime.Now;
				this.dateTimePickerEnd.DefaultDate = DateTime.Now.AddYears(2);
		
				// The Value loaded from resources by the designer is discarded. Both values are
				// cleared to DBNull before Checked is switched off and back on, which leaves both
				// pickers checked; generation reads Value, not DefaultDate.
				this.dateTimePickerStart.Value = DBNull.Value;
				this.dateTimePickerEnd.Value = DBNull.Value;

				this.dateTimePickerStart.Checked = false;
				this.dateTimePickerEnd.Checked = false;

				this.dateTimePickerStart.Checked = true;
				this.dateTimePickerEnd.Checked = true;

                // radioButtonCreate is checked by the designer, so the first ShowWizardStep takes
                // the create branch and shows the intro help text.
                this.wizardStep = 0;
                // Fill works because richTextBox was added to panelMain first and so sits in
                // front. WinForms docks front controls last, so the help text takes whatever space
                // the one Top-docked step panel leaves.
                this.richTextBox.Dock = DockStyle.Fill;
                this.ShowWizardStep();

				Settings.Instance.CustomizeControl(this, true);
			}
			catch(Exception e)
			{
				if (Log.Instance != null)
					Log.Instance.HandleException(e);
			}
		}

        /// <summary>
        /// Fills the name list from freshly requeried variable types. "Periodical Invoice:" is
        /// removed wherever it occurs and leading spaces are trimmed. So "Periodical Invoice:
        /// Heating" becomes "Heating", and "Rent Periodical Invoice:" becomes "Rent " with its
        /// trailing space kept. Each item's value is the same string as its text.
        /// </summary>
        private void InitcomboBoxUserVariableName()
        {
            // One column serves as both display and value member, so for a picked item Text and
            // SelectedValue are the same string.
            DataSet varCombo = new DataSet();
            varCombo.Tables.Add();
            varCombo.Tables[0].Columns.Add(new DataColumn("VarName", typeof(string)));

            // query variable types
            DataPool.Instance.RequeryVariableTypes();

            string name;
            foreach (DataRow dr in DataPool.Instance.VariableTypes.Tables[0].Rows)
            {
                // A DBNull name becomes an empty string through ToString and is still added. Two
                // type names that reduce to the same text give two identical items.
                name = dr["NATURAL_BILL_TYPE_NAME"].ToString();
                varCombo.Tables[0].Rows.Add(
                    new object[] { name.Replace("Periodical Invoice:", "").TrimStart() });
            }
            this.comboBoxUserVariableName.BindComboDatasource(varCombo, "VarName", "VarName");
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The InitializeComponent shown never assigns components, so it stays null here.
				// The child controls are released by base.Dispose.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Shows the page for wizardStep in the mode picked on step 1. It changes wizardStep only
        /// to step back by one when the check or database call on entering create step 6 or 8, or
        /// delete step 4, fails. It then redraws the earlier step through a recursive call, and
        /// that step has no check of its own, so the nesting is one level deep.
        /// </summary>
        private void ShowWizardStep()
        {
            // The two blocks are separate ifs, but the create and delete buttons share groupBox1,
            // so only one of them runs.
            if (this.radioButtonCreate.Checked)
            {
                // Create mode uses steps 0 to 8. The database call happens only in case 8, so
                // every earlier page can be revisited with Back without side effects.
                switch (this.wizardStep)
                {
                    // Step 0 hides every page and both folder trees, so only the help text and the
                    // picture in the left column remain.
                    case 0:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew1.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelSelectorRight.Visible = false;
                        // splitter2 belongs with panelSelectorRight. Both are hidden here and
                        // shown together again only on step 5.
                        this.splitter2.Visible = false;
                        this.transactionDirectionSelector.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew6.Visible = false;
                        break;
                    case 1:
                        this.panel1.Visible = true;
                        this.panel1.Dock = DockStyle.Top;
                        this.panelNew1.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelSelectorRight.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew6.Visible = false;
                        break;
                    case 2:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew1.Visible = true;
                        this.panelNew1.Dock = DockStyle.Top;
                        this.transactionDirectionSelector.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelSelectorRight.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew6.Visible = false;
                        break;
                    case 3:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew3.Visible = true;
                        this.panelNew3.Dock = DockStyle.Top;
                        this.panelNew2.Visible = false;
                        this.panelNew1.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew6.Visible = false;
                        break;
                    case 4:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew6.Visible = true;
                        this.panelNew6.Dock = DockStyle.Top;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelSelectorRight.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew1.Visible = false;
                        break;
                    // Step 5 is the only create step with two folder trees. The left selection
                    // becomes the first project id sent to the data layer and the right one the
                    // second, and the direction selector is docked above the help text between
                    // them.
                    case 5:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.projectSelectorNew.Visible = true;
                        this.splitter2.Visible = true;
                        this.panelSelectorRight.Visible = true;
                        this.transactionDirectionSelector.Visible = true;
                        this.transactionDirectionSelector.Dock = DockStyle.Top;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.panelNew6.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew1.Visible = false;
                        break;
                    case 6:
                        // Checks the choices made on step 5 before step 6 is shown. On failure it
                        // drops back to step 5, redraws it through a nested call, and returns so
                        // nothing of step 6 is shown.
                        if (this.projectSelectorNew.SelectedProjectId == null || this.projectSelectorRight.SelectedProjectId == null)
                        {
                            Log.Instance.NotifyUser("Válassza ki, hogy a legenerálandó tranzakciók melyik projekek között kerüljenek létrehozásra!");
                            wizardStep--;
                            ShowWizardStep();
                            return;
                        }
                        // The designer starts Direction as an empty string, so an empty value
                        // means no direction was picked on step 5.
                        if (this.transactionDirectionSelector.Direction == String.Empty)
                        {
                            Log.Instance.NotifyUser("Válassza meg a tranzakció irányát!");
                            this.wizardStep--;
                            this.ShowWizardStep();
                            return;
                        }
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew2.Visible = true;
                        this.panelNew2.Dock = DockStyle.Top;
                        this.projectSelectorNew.Visible = false;
                        this.panelSelectorRight.Visible = false;
                        this.splitter2.Visible = false;
                        this.transactionDirectionSelector.Visible = false;
                        this.panelNew3.Visible = false;
                        this.panelNew6.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew1.Visible = false;
                        // Resets the caption that step 7 changes to "Generate >", for when the
                        // user comes Back from it.
                        this.buttonNext.Text = "Next >";
                        break;
                    case 7:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew5.Visible = true;
                        this.panelNew5.Dock = DockStyle.Top;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.panelNew6.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelNew1.Visible = false;
                        // "Generate >" marks that Next from this page runs the generation on
                        // entering step 8. A failed generation drops back here through case 8,
                        // which sets this caption again.
                        this.buttonNext.Text = "Generate >";
                        break;
                    case 8:
                        // Generation runs on entering step 8. A false result sends the user back
                        // to the date page, step 7, with the entered values still in place.
                        bool ok = this.P_CREATE_PERIODICAL_BILLS();
                        if (!ok)
                        {
                            Log.Instance.NotifyUser("A tranzakciók legenerálása nem sikerült!\\r\\nLépjen vissza a varázslóban és javítsa ki a hibát, majd próbálja újra!");
                            this.wizardStep--;
                            this.ShowWizardStep();
                            return;
                        }
                        this.panel1.Visible = false;
                        this.panel2.Visible = true;
                        this.panel2.Dock = DockStyle.Top;
                        this.radioButtonViewList.Visible = false;
                        this.radioButtonViewList.Checked = false;
                        this.radioButtonExit.Checked = true;
                        this.radioButtonExit.Visible = true;
                        this.panelNew5.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.panelNew6.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelNew1.Visible = false;
                        // This is set after radioButtonExit.Checked above, whose CheckedChanged
                        // handler rewrites the button caption. Assigning it last keeps "View >" on
                        // the result page.
                        this.buttonNext.Text = "View >";
                        break;
                }
                // The early returns in cases 6 and 8 skip this, because the nested call for the
                // previous step has already loaded that step's help text. The resource is picked
                // by step number, so renumbering steps needs matching Step{n}.rtf entries.
                richTextBox.Rtf = ResourceForm.GetString("PTrans", "Step" + wizardStep.ToString() + ".rtf");
                this.richTextBox.BackColor = this.panelMain.BackColor;
            }
            // Delete mode loads the help text inside each case, not after the switch, because
            // steps 0 and 1 read PTrans while the later steps read PTransD.
            if (this.radioButtonDelete.Checked)
            {
                // Delete mode uses steps 0 to 4. Only case 4 calls the database, and only after
                // its folder check passes.
                switch (this.wizardStep)
                {
                    case 0:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew1.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew6.Visible = false;
                        richTextBox.Rtf = ResourceForm.GetString("PTrans", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                    case 1:
                        this.panel1.Visible = true;
                        this.panel1.Dock = DockStyle.Top;
                        this.panelNew1.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew6.Visible = false;
                        richTextBox.Rtf = ResourceForm.GetString("PTrans", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                    case 2:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelNew1.Visible = true;
                        this.panelNew1.Dock = DockStyle.Top;
                        this.transactionDirectionSelector.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.projectSelectorNew.Visible = false;
                        this.panelNew5.Visible = false;
                        this.panelNew6.Visible = false;
                        // Resets the "Delete >" caption set on step 3, for when the user comes
                        // Back to this page.
                        this.buttonNext.Text = "Next >";
                        // From step 2 on, delete mode takes its help text from the PTransD
                        // resource. Steps 0 and 1 use PTrans, like create mode.
                        richTextBox.Rtf = ResourceForm.GetString("PTransD", "Step" + wizardStep.ToString() + ".rtf"); 
                        break;
                    case 3:
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        // Deleting needs one folder, so only the left tree is made visible here.
                        this.projectSelectorNew.Visible = true;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.panelNew6.Visible = false;
                        this.panelNew5.Visible = false; 
                        this.panelNew1.Visible = false;
                        // "Delete >" marks that Next from this page runs the deletion on entering
                        // step 4.
                        this.buttonNext.Text = "Delete >";
                        richTextBox.Rtf = ResourceForm.GetString("PTransD", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                    case 4:
                        // Deleting needs only one folder. The data layer gets the name from step 2
                        // and this folder.
                        if (this.projectSelectorNew.SelectedProjectId == null)
                        {
                            Log.Instance.NotifyUser("Válassza ki, hogy melyik folderen vannak a tranzakciók, melyeket törölni szeretne!");
                            wizardStep--;
                            ShowWizardStep();
                            return;
                        }
                        // On success the result page follows. On failure the user is back on step
                        // 3, with the folder selection still in place.
                        bool ok1 = this.P_DELETE_PERIODICAL_BILLS();
                        if (!ok1)
                        {
                            Log.Instance.NotifyUser("A tranzakciók törlése nem sikerült!\\r\\nLépjen vissza a varázslóban és javítsa ki a hibát, majd próbálja újra!");
                            this.wizardStep--;
                            this.ShowWizardStep();
                            return;
                        }
                        this.panel1.Visible = false;
                        this.panel2.Visible = true;
                        this.panel2.Dock = DockStyle.Top;
                        this.radioButtonViewList.Visible = false;
                        // Delete mode preselects Restart, while create mode's result page
                        // preselects Exit.
                        this.radioButtonRestart.Checked = true;
                        this.panelNew5.Visible = false;
                        this.panelNew2.Visible = false;
                        this.panelNew3.Visible = false;
                        this.panelNew6.Visible = false;
                        this.projectSelectorNew.Visible = false;

                        this.panelNew1.Visible = false;
                        // This is assigned after radioButtonRestart.Checked, so it overrides the
                        // caption the CheckedChanged handler has just set.
                        this.buttonNext.Text = "Create/Delete >";
                        richTextBox.Rtf = ResourceForm.GetString("PTransD", "Step" + wizardStep.ToString() + ".rtf");
                        break;
                }

                this.richTextBox.BackColor = this.panelMain.BackColor;
            }
        }
       
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalPeriodical));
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
            this.comboBoxCurrency = new Calmelix.Core.Controls.CSComboBox();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.labelFix = new System.Windows.Forms.Label();
            this.textBoxCalcFix = new System.Windows.Forms.TextBox();
            this.panelNew5 = new System.Windows.Forms.Panel();
            this.labelDueDateExpression = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new Calmelix.Core.Controls.CSDateTimePicker();
            this.comboBoxIssueDateExpression = new Calmelix.Core.Controls.CSComboBox();
            this.dateTimePickerEnd = new Calmelix.Core.Controls.CSDateTimePicker();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelEnd = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panelMain = new System.Windows.Forms.Panel();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxWhatNext = new System.Windows.Forms.GroupBox();
            this.radioButtonExit = new System.Windows.Forms.RadioButton();
            this.radioButtonRestart = new System.Windows.Forms.RadioButton();
            this.radioButtonViewList = new System.Windows.Forms.RadioButton();
            this.transactionDirectionSelector = new Calmelix.Core.Controls.CSTransactionDirectionSelector();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panelSelectorRight = new System.Windows.Forms.Panel();
            this.projectSelectorRight = new Calmelix.Core.Controls.CSProjectSelector();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelNew1.SuspendLayout();
            this.panelNew2.SuspendLayout();
            this.panelNew3.SuspendLayout();
            this.panelNew4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelNew6.SuspendLayout();
            this.panelNew5.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxWhatNext.SuspendLayout();
            this.panelSelectorRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(408, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(319, 184);
            this.panel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonDelete);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButtonCreate);
            this.groupBox1.Location = new System.Drawing.Point(24, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(295, 136);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mit kíván tenni?";
            // 
            // radioButtonDelete
            // 
            this.radioButtonDelete.Location = new System.Drawing.Point(24, 96);
            this.radioButtonDelete.Name = "radioButtonDelete";
            this.radioButtonDelete.Size = new System.Drawing.Size(265, 24);
            this.radioButtonDelete.TabIndex = 2;
            this.radioButtonDelete.Text = "Ismétlődő tranzakciók törlése";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(24, 64);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(265, 24);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "Ismétlődő tranzakciók módosítása";
            this.radioButton2.Visible = false;
            // 
            // radioButtonCreate
            // 
            this.radioButtonCreate.Checked = true;
            this.radioButtonCreate.Location = new System.Drawing.Point(24, 32);
            this.radioButtonCreate.Name = "radioButtonCreate";
            this.radioButtonCreate.Size = new System.Drawing.Size(265, 24);
            this.radioButtonCreate.TabIndex = 0;
            this.radioButtonCreate.TabStop = true;
            this.radioButtonCreate.Text = "Új ismétlődő tranzakció megadása";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonShowDesc);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonBack);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 614);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(884, 48);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonShowDesc
            // 
            this.buttonShowDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowDesc.Location = new System.Drawing.Point(476, 16);
            this.buttonShowDesc.Name = "buttonShowDesc";
            this.buttonShowDesc.Size = new System.Drawing.Size(104, 24);
            this.buttonShowDesc.TabIndex = 11;
            this.buttonShowDesc.Text = "Show Description";
            this.buttonShowDesc.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(804, 16);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 24);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(700, 16);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(96, 24);
            this.buttonNext.TabIndex = 9;
            this.buttonNext.Text = "Next >";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(604, 16);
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
            this.panelNew1.Location = new System.Drawing.Point(48, 8);
            this.panelNew1.Name = "panelNew1";
            this.panelNew1.Size = new System.Drawing.Size(443, 88);
            this.panelNew1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Tranzakció megnevezése";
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
            this.labelStatus.Text = "Tranzakció Státusza";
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
            this.panelNew4.Size = new System.Drawing.Size(265, 614);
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
            this.projectSelectorNew.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.HierarchyView;
            this.projectSelectorNew.Name = "projectSelectorNew";
            this.projectSelectorNew.SelectedProjectId = null;
            this.projectSelectorNew.Size = new System.Drawing.Size(265, 614);
            this.projectSelectorNew.TabIndex = 0;
            this.projectSelectorNew.Title = "Melyik folderbe kerülnek a tranzakciók?";
            this.projectSelectorNew.TreeView_BackColor = System.Drawing.Color.Empty;
            this.projectSelectorNew.TreeView_Enabled = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::Calmelix.Modules.Bill.Properties.Resources.PeriodicalInv;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(265, 614);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // panelNew6
            // 
            this.panelNew6.Controls.Add(this.comboBoxCurrency);
            this.panelNew6.Controls.Add(this.labelCurrency);
            this.panelNew6.Controls.Add(this.labelFix);
            this.panelNew6.Controls.Add(this.textBoxCalcFix);
            this.panelNew6.Location = new System.Drawing.Point(50, 258);
            this.panelNew6.Name = "panelNew6";
            this.panelNew6.Size = new System.Drawing.Size(352, 88);
            this.panelNew6.TabIndex = 6;
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxCurrency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCurrency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.ImageList = null;
            this.comboBoxCurrency.Location = new System.Drawing.Point(194, 17);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.SelectedValue_TypeSafe = null;
            this.comboBoxCurrency.SelectedValueType = null;
            this.comboBoxCurrency.Size = new System.Drawing.Size(139, 21);
            this.comboBoxCurrency.TabIndex = 16;
            this.comboBoxCurrency.ValueMemberType = null;
            // 
            // labelCurrency
            // 
            this.labelCurrency.Location = new System.Drawing.Point(14, 20);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Size = new System.Drawing.Size(148, 16);
            this.labelCurrency.TabIndex = 15;
            this.labelCurrency.Text = "Pénznem";
            // 
            // labelFix
            // 
            this.labelFix.Location = new System.Drawing.Point(14, 44);
            this.labelFix.Name = "labelFix";
            this.labelFix.Size = new System.Drawing.Size(172, 16);
            this.labelFix.TabIndex = 1;
            this.labelFix.Text = "Kezdő Tranzakció Összeg";
            // 
            // textBoxCalcFix
            // 
            this.textBoxCalcFix.Location = new System.Drawing.Point(194, 41);
            this.textBoxCalcFix.Name = "textBoxCalcFix";
            this.textBoxCalcFix.Size = new System.Drawing.Size(139, 20);
            this.textBoxCalcFix.TabIndex = 0;
            this.textBoxCalcFix.Text = "0";
            // 
            // panelNew5
            // 
            this.panelNew5.Controls.Add(this.labelDueDateExpression);
            this.panelNew5.Controls.Add(this.dateTimePickerStart);
            this.panelNew5.Controls.Add(this.comboBoxIssueDateExpression);
            this.panelNew5.Controls.Add(this.dateTimePickerEnd);
            this.panelNew5.Controls.Add(this.labelStart);
            this.panelNew5.Controls.Add(this.labelEnd);
            this.panelNew5.Location = new System.Drawing.Point(50, 353);
            this.panelNew5.Name = "panelNew5";
            this.panelNew5.Size = new System.Drawing.Size(352, 135);
            this.panelNew5.TabIndex = 7;
            // 
            // labelDueDateExpression
            // 
            this.labelDueDateExpression.AutoSize = true;
            this.labelDueDateExpression.Location = new System.Drawing.Point(16, 89);
            this.labelDueDateExpression.Name = "labelDueDateExpression";
            this.labelDueDateExpression.Size = new System.Drawing.Size(98, 13);
            this.labelDueDateExpression.TabIndex = 1;
            this.labelDueDateExpression.Text = "Tranzakció dátuma";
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
            // comboBoxIssueDateExpression
            // 
            this.comboBoxIssueDateExpression.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxIssueDateExpression.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxIssueDateExpression.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxIssueDateExpression.FormattingEnabled = true;
            this.comboBoxIssueDateExpression.ImageList = null;
            this.comboBoxIssueDateExpression.Location = new System.Drawing.Point(168, 86);
            this.comboBoxIssueDateExpression.Name = "comboBoxIssueDateExpression";
            this.comboBoxIssueDateExpression.SelectedValue_TypeSafe = null;
            this.comboBoxIssueDateExpression.SelectedValueType = null;
            this.comboBoxIssueDateExpression.Size = new System.Drawing.Size(121, 21);
            this.comboBoxIssueDateExpression.TabIndex = 0;
            this.comboBoxIssueDateExpression.Text = "CSComboBox";
            this.comboBoxIssueDateExpression.ValueMemberType = null;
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
            this.splitter1.Size = new System.Drawing.Size(5, 614);
            this.splitter1.TabIndex = 10;
            this.splitter1.TabStop = false;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.richTextBox);
            this.panelMain.Controls.Add(this.panel2);
            this.panelMain.Controls.Add(this.panelNew1);
            this.panelMain.Controls.Add(this.panelNew2);
            this.panelMain.Controls.Add(this.panelNew3);
            this.panelMain.Controls.Add(this.panelNew6);
            this.panelMain.Controls.Add(this.panelNew5);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Controls.Add(this.transactionDirectionSelector);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(270, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(344, 614);
            this.panelMain.TabIndex = 11;
            // 
            // richTextBox
            // 
            this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox.Location = new System.Drawing.Point(244, 529);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(48, 48);
            this.richTextBox.TabIndex = 10;
            this.richTextBox.Text = "richTextBox1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBoxWhatNext);
            this.panel2.Location = new System.Drawing.Point(408, 312);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(319, 192);
            this.panel2.TabIndex = 11;
            // 
            // groupBoxWhatNext
            // 
            this.groupBoxWhatNext.Controls.Add(this.radioButtonExit);
            this.groupBoxWhatNext.Controls.Add(this.radioButtonRestart);
            this.groupBoxWhatNext.Controls.Add(this.radioButtonViewList);
            this.groupBoxWhatNext.Location = new System.Drawing.Point(16, 24);
            this.groupBoxWhatNext.Name = "groupBoxWhatNext";
            this.groupBoxWhatNext.Size = new System.Drawing.Size(303, 152);
            this.groupBoxWhatNext.TabIndex = 0;
            this.groupBoxWhatNext.TabStop = false;
            this.groupBoxWhatNext.Text = "Mit kíván tenni?";
            // 
            // radioButtonExit
            // 
            this.radioButtonExit.Checked = true;
            this.radioButtonExit.Location = new System.Drawing.Point(16, 80);
            this.radioButtonExit.Name = "radioButtonExit";
            this.radioButtonExit.Size = new System.Drawing.Size(169, 24);
            this.radioButtonExit.TabIndex = 2;
            this.radioButtonExit.TabStop = true;
            this.radioButtonExit.Text = "Kilépés";
            this.radioButtonExit.CheckedChanged += new System.EventHandler(this.radioButtonRestart_CheckedChanged);
            // 
            // radioButtonRestart
            // 
            this.radioButtonRestart.Location = new System.Drawing.Point(16, 56);
            this.radioButtonRestart.Name = "radioButtonRestart";
            this.radioButtonRestart.Size = new System.Drawing.Size(281, 24);
            this.radioButtonRestart.TabIndex = 1;
            this.radioButtonRestart.Text = "További tranzakciók létrehozása, törlése";
            this.radioButtonRestart.CheckedChanged += new System.EventHandler(this.radioButtonRestart_CheckedChanged);
            // 
            // radioButtonViewList
            // 
            this.radioButtonViewList.Location = new System.Drawing.Point(16, 32);
            this.radioButtonViewList.Name = "radioButtonViewList";
            this.radioButtonViewList.Size = new System.Drawing.Size(281, 24);
            this.radioButtonViewList.TabIndex = 0;
            this.radioButtonViewList.Text = "Tranzakciók megtekintése";
            this.radioButtonViewList.Visible = false;
            this.radioButtonViewList.CheckedChanged += new System.EventHandler(this.radioButtonRestart_CheckedChanged);
            // 
            // transactionDirectionSelector
            // 
            this.transactionDirectionSelector.Direction = "";
            this.transactionDirectionSelector.Location = new System.Drawing.Point(56, 525);
            this.transactionDirectionSelector.Name = "transactionDirectionSelector";
            this.transactionDirectionSelector.Size = new System.Drawing.Size(149, 52);
            this.transactionDirectionSelector.TabIndex = 15;
            this.transactionDirectionSelector.DirectionChanged += new System.EventHandler(this.transactionDirectionSelector_DirectionChanged);
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.Color.Gold;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(879, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(5, 614);
            this.splitter2.TabIndex = 14;
            this.splitter2.TabStop = false;
            // 
            // panelSelectorRight
            // 
            this.panelSelectorRight.Controls.Add(this.projectSelectorRight);
            this.panelSelectorRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSelectorRight.Location = new System.Drawing.Point(614, 0);
            this.panelSelectorRight.Name = "panelSelectorRight";
            this.panelSelectorRight.Size = new System.Drawing.Size(265, 614);
            this.panelSelectorRight.TabIndex = 13;
            // 
            // projectSelectorRight
            // 
            this.projectSelectorRight.AllowDrop = true;
            this.projectSelectorRight.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelectorRight.CheckedProjectIds")));
            this.projectSelectorRight.ComboBoxMethod_SelectedValue = 0;
            this.projectSelectorRight.ComboBoxProjectFilters_SelectedIndex = -1;
            this.projectSelectorRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectSelectorRight.Location = new System.Drawing.Point(0, 0);
            this.projectSelectorRight.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.HierarchyView;
            this.projectSelectorRight.Name = "projectSelectorRight";
            this.projectSelectorRight.SelectedProjectId = null;
            this.projectSelectorRight.Size = new System.Drawing.Size(265, 614);
            this.projectSelectorRight.TabIndex = 0;
            this.projectSelectorRight.Title = "Melyik folderbe kerülnek a tranzakciók?";
            this.projectSelectorRight.TreeView_BackColor = System.Drawing.Color.Empty;
            this.projectSelectorRight.TreeView_Enabled = true;
            // 
            // JournalPeriodical
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(884, 662);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelSelectorRight);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelNew4);
            this.Controls.Add(this.panelButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(100, 70);
            this.Name = "JournalPeriodical";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Ismétlődő tranzakciók";
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelNew1.ResumeLayout(false);
            this.panelNew2.ResumeLayout(false);
            this.panelNew3.ResumeLayout(false);
            this.panelNew4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelNew6.ResumeLayout(false);
            this.panelNew6.PerformLayout();
            this.panelNew5.ResumeLayout(false);
            this.panelNew5.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBoxWhatNext.ResumeLayout(false);
            this.panelSelectorRight.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion        
        
        /// <summary>
        /// Next moves forward one step on every page except the two result pages, where it acts on
        /// the what-next choice instead. Because moving forward only calls ShowWizardStep, this
        /// handler is what triggers the checks and database calls that run on entering a step.
        /// </summary>
        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Step 4 is the last step of delete mode and the currency page of create mode.
                // Step 8 is the last step of create mode, and every other step just moves forward.
                switch (this.wizardStep)
                {
                    
                    // In create mode this only advances, the same as the default branch.
                    case 4:
                        // In delete mode step 4 is the result page, reached only after a
                        // successful deletion.
                        if (this.radioButtonDelete.Checked)
                        {
                            if (this.radioButtonExit.Checked)
                            {
                                // Close does not leave this method. The Restart check below still
                                // runs, but it cannot also be true because both buttons share
                                // groupBoxWhatNext.
                                this.Close();
                            }
                            if (this.radioButtonRestart.Checked)
                            {
                                // Restart returns only the page to the intro. The mode choice,
                                // folder selections and every entered value are kept.
                                this.wizardStep = 0;
                                this.ShowWizardStep();
                            }
                        }
                        else
                        {
                            // In create mode step 4 is the currency and starting amount page, so
                            // Next moves on to the folder page, step 5.
                            this.wizardStep++;
                            this.ShowWizardStep();
                        }
                        break;
                    case 8:
                        // Only create mode can reach step 8, because delete mode's step 4 never
                        // increments wizardStep.
                        if (this.radioButtonCreate.Checked)
                        {
                            if (this.radioButtonExit.Checked)
                            {
                                this.Close();
                            }
                            if (this.radioButtonRestart.Checked)
                            {
                                this.wizardStep = 0;
                                this.ShowWizardStep();
                            }
                            if (this.radioButtonViewList.Checked)
                            {
                                // Builds a new favourite ACCOUNT_FILTER limited to the first
                                // folder and to the step 2 name followed by "%". It makes that
                                // filter the current account filter, opens the transaction manager
                                // and closes the wizard.
                                Filter ff = Filter.New("ACCOUNT_FILTER",true);
                                ff.IsFavorite = true;

                                // Step 6 does not let the wizard go on without a folder, so
                                // SelectedProjectId is set here. Convert.ToInt32 would turn null
                                // into 0.
                                int projectId = Convert.ToInt32(this.projectSelectorNew.SelectedProjectId);
                                ff.SetListCondition("PROJECT_ID", new ArrayList(new object[] { projectId }), new ArrayList(new object[] { projectId }), "N");

                                // The name from step 2 with a trailing "%" is used both as the
                                // title condition and as the filter's name.
                                ff.SetListCondition("BILL_TITLE", new ArrayList(new object[] { this.comboBoxUserVariableName.Text + "%" }), new ArrayList(new object[] { this.comboBoxUserVariableName.Text + "%" }), "N");

                                ff.FilterName = this.comboBoxUserVariableName.Text + "%";
                                ff.MatchLabels();

                                // The filter id is stored before StartTransationManager, which is
                                // called without any filter argument.
                                Settings.Instance.SetCurrentFilterID("ACCOUNT_FILTER", ff.FilterId);

                                MainForm.Instance.StartTransationManager();
                                this.Close();
                            }
                        }
                        
                        
                        break;
                    default:
                        // Covers create steps 0 to 3 and 5 to 7 and delete steps 0 to 3. Moving
                        // from 7 to 8 in create mode, or from 3 to 4 in delete mode, triggers the
                        // database call inside ShowWizardStep.
                        this.wizardStep++;
                        this.ShowWizardStep();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // If ShowWizardStep throws after the default branch, wizardStep has already been
                // incremented, even though the page may only be partly updated.
                Log.Instance.HandleException(ex);
            }

        }           
    
        /// <summary>
        /// Any exception is reported through HandleException and turned into false so the wizard
        /// can step back. This covers an empty combo selection, an unset date (Convert.ToDateTime
        /// throws on DBNull) and a starting amount that does not parse. Convert.ToDecimal uses the
        /// current culture, so "12,5" gives 12.5 only where the comma is the decimal separator.
        /// </summary>
        private bool P_CREATE_PERIODICAL_BILLS()
        {
            try
            {
                // Only the success path reaches EndJob. On any exception control goes straight to
                // HandleException, and the method returns false.
                Log.Instance.BeginJob("Generating periodical transactions...");

                // Held as object because the call below takes it by ref and may replace it.
                object calcLogicValue = this.comboBoxCalcLogic.SelectedValue.ToString();
                // This value is read once, so the same ID is sent as the period and compared with
                // "MONTH" for the issue date argument. For example, with QUARTER_YEAR and "First
                // Day of Month" picked, "YYYY:MM:DD" is sent, not "YYYY:MM:01".
                string currentPeriodValue = this.comboBoxPeriod.SelectedValue.ToString();

                // The name is taken from Text, not SelectedValue. The combo is editable, so this
                // can be a typed name that is not in the list.
                DataLayer.Instance.P_CREATE_PERIODICAL_BILLS(
                    this.comboBoxUserVariableName.Text,
                    this.comboBoxStatus.SelectedValue.ToString(),
                    Convert.ToDecimal(this.textBoxCalcFix.Text),
                    this.comboBoxCurrency.Text,
                    this.transactionDirectionSelector.Direction,
                    ref calcLogicValue,
                    currentPeriodValue,
                    Convert.ToInt32(this.projectSelectorNew.SelectedProjectId),
                    Convert.ToDateTime(this.dateTimePickerStart.Value),
                    Convert.ToDateTime(this.dateTimePickerEnd.Value),
                    "TRANSACTION",
                    Convert.ToInt32(this.projectSelectorRight.SelectedProjectId),
                    DBNull.Value,
                    // the issue date expression is only used for monthly periods
                    currentPeriodValue == "MONTH" ? this.comboBoxIssueDateExpression.SelectedValue : "YYYY:MM:DD",
                    DBNull.Value,
                    DBNull.Value
                );

                Log.Instance.EndJob("Az ismétlődő tranzakciók elkészítése sikeresen befejeződött.");

                // True only means the data layer call returned without throwing; nothing here
                // checks what it created.
                return true;
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
                return false;
            }
            
        }

        /// <summary>
        /// Deletes through the data layer by the step 2 name, read from Text, and the left folder
        /// only. As in generation, any exception is passed to HandleException and turned into
        /// false, and step 4 then falls back to step 3.
        /// </summary>
        private bool P_DELETE_PERIODICAL_BILLS()
        {
            try
            {
                Log.Instance.BeginJob("Deleting unchanged periodical transactions...");

                // A null folder id would become 0 here, but step 4 returns before this call when
                // no folder is picked.
                DataLayer.Instance.P_DELETE_PERIODICAL_BILLS(this.comboBoxUserVariableName.Text, Convert.ToInt32(this.projectSelectorNew.SelectedProjectId)                );

                Log.Instance.EndJob("Az ismétlődő tranzakciók törlése sikeresen befejeződött.");

                return true;

            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
                return false;
            }
        }
        

        /// <summary>
        /// Back moves one step, and does nothing on the intro page. Moving Back into step 6 of create mode reruns its
        /// folder and direction check.
        /// </summary>
        private void buttonStep_Click(object sender, System.EventArgs e)
        {
            // Back from a result page lands on the step before it. Pressing Next again then reruns
            // the generation (create step 8) or the deletion (delete step 4).
            if (this.wizardStep <= 0)
                return;
            this.wizardStep--;
            this.ShowWizardStep();
        }

        private void comboBoxUserVariableName_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Colours the two folder trees as a pair. For OUTGOING the left tree gets the outgoing
        /// colour and the right tree the incoming one, and INCOMING swaps them. An empty or unknown
        /// direction resets both to the system control colour.
        /// </summary>
        private void transactionDirectionSelector_DirectionChanged(object sender, System.EventArgs e)
        {
            // The cast requires DirectionChangedArgs. Any other EventArgs throws
            // InvalidCastException here, with no try block around it.
            switch (((DirectionChangedArgs)e).Direction)
            {
                case "OUTGOING":
                    this.projectSelectorNew.TreeView_BackColor = Settings.Instance.OutgoingColor;
                    this.projectSelectorRight.TreeView_BackColor = Settings.Instance.IncomingColor;
                    break;
                case "INCOMING":
                    this.projectSelectorNew.TreeView_BackColor = Settings.Instance.IncomingColor;
                    this.projectSelectorRight.TreeView_BackColor = Settings.Instance.OutgoingColor;
                    break;
                case "":
                    this.projectSelectorNew.TreeView_BackColor = System.Drawing.SystemColors.Control;
                    this.projectSelectorRight.TreeView_BackColor = System.Drawing.SystemColors.Control;
                    break;
                default:
                    this.projectSelectorNew.TreeView_BackColor = System.Drawing.SystemColors.Control;
                    this.projectSelectorRight.TreeView_BackColor = System.Drawing.SystemColors.Control;
                    break;
            }
        }

        /// <summary>
        /// Closes only when NotifyUser returns OK for the two-choice prompt; any other result keeps
        /// the wizard open.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The prompt appears on every step, including the result pages after generation or
            // deletion has already run.
            if (Log.Instance.NotifyUser("Az új tranzakciók még nincsenek kész. Biztos benne, hogy kilép?", "Igen", "Nem") == DialogResult.OK)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Shared by the three result-page radio buttons and keyed on the control's Name. Renaming
        /// one in the designer sends it to the Exit caption.
        /// </summary>
        private void radioButtonRestart_CheckedChanged(object sender, System.EventArgs e)
        {
            // The handler ignores Checked, so it runs for the button being unchecked as well as
            // for the one being checked, and the caption is whatever the last of those events set.
            // These captions go through GetClientMessage, while ShowWizardStep assigns its
            // captions as literals.
            switch (((RadioButton)sender).Name)
            {
                case "radioButtonRestart":
                    this.buttonNext.Text = Log.Instance.GetClientMessage("Új Tranzakciók >");
                    break;
                case "radioButtonViewList":
                    this.buttonNext.Text = Log.Instance.GetClientMessage("Tranzakció Lista >");
                    break;
                default:
                    this.buttonNext.Text = Log.Instance.GetClientMessage("Kilépés >");
                    break;
            }
        }
    }
}
