/*
 * Edits the current row of a transaction view, in the record form CSViewBase provides. Most fields
 * are bound through the BindingMap list built in the constructor. Folder, counter folder,
 * direction, title and partner are synced by hand instead: OnManualBinding_DataToControl pushes
 * row values into those controls, and their change handlers write back. The write-back is guarded
 * by IsbeingPosition_Changing and OnManualBinding_DataToControl_Run, so that loading a row never
 * writes into it. OnPosition_Changed shows, hides and enables the panels according to the row's
 * rights and split flag, and shows whether the row is new or modified and unsaved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill.Controls
{
    /// <summary>
    /// The record view of one transaction (table "transactions", ClientView TRANSACTIONS): the
    /// folder, the counter folder or bank account, the direction, the header, the date and the
    /// amounts in the transaction's and the counter side's currency.
    /// </summary>
    public class CSJournalView : CSViewBase
    {
        /// <summary>
        /// Raised only by the Done button, which is hidden until DoneButtonVisible is set to true.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler ButtonDoneClicked;

        /// <summary>
        /// While true, moving a saved row to another folder asks the user first. An OK answer turns
        /// this off for the rest of this instance's life.
        /// </summary>
        public bool projectIdChangeWarning = true;

        public CSProjectSelector projectSelector;
        private Splitter splitter1;
        private Panel panelSelector;
        private Panel panel;
        private CSTransactionDirectionSelector transactionDirectionSelector;
        private GroupBox groupBoxCounter;
        private CSComboProjectSelector projectSelectorCounter;
        private GroupBox groupBoxHeader;
        private Panel panelHeader;
        private Label labelTitle;
        private CSComboBox comboBoxTitle;
        private Label labelSerialNumber;
        private CSTextBox textBoxSerialNumber;
        private Label labelGenSerialNumber;
        private CSTextBox textBoxGenSerialNumber;
        private Label labelPartner;
        private CSComboBox comboBoxPartner;
        private Label labelStatus;
        private CSComboBox comboBoxStatus;
        private GroupBox groupBoxDates;
        private Panel panelDates;
        private Label labelIssue;
        private CSDateTimePicker dateTimePickerIssue;
        private GroupBox groupBoxAmmounts;
        private Panel panelAmmounts;
        private Label labelGrossSum;
        private CSTextBox textBoxGrossSum;
        private CSComboBox comboBoxCurrency;
        private Label labelCounterGrossSum;
        private CSTextBox textBoxCounterGrossSum;
        private CSComboBox comboBoxCounterCurrency;
        private GroupBox groupBoxRemark;
        private CSTextBox textBoxRemark;
        private Panel panelButtonBottom;
        private Button buttonViewDone;
        private Label buttonInfo;
        private System.ComponentModel.Container components = null;

        public CSJournalView()
        {
            // This call sits outside the try, so a layout failure propagates to the caller, while
            // data-binding failures below are only logged.
            InitializeComponent();
            try
            {
                // The folder tree offers the same project types as the split parts grid.
                projectSelector.Projects = DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT");

                comboBoxTitle.BindComboDatasource(DataPool.Instance.FinancialBillTitles, "FINANCIAL_BILL_TITLE", "FINANCIAL_BILL_TITLE", String.Empty, String.Empty, false);
                comboBoxPartner.BindComboDatasource(DataPool.Instance.Partners, "PARTNER_NAME", "PARTNER_NAME", string.Empty, string.Empty, true);
                comboBoxStatus.BindComboDatasource(DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, string.Empty, false);
                comboBoxCurrency.BindComboDatasource(DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", String.Empty, String.Empty, false);
                comboBoxCounterCurrency.BindComboDatasource(DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", String.Empty, String.Empty, false);

                // Each map ties a control property to a column. Title and partner are left out
                // because they are written by ManualBinding_ControlToData.
                bindings.Add(new BindingMap(comboBoxStatus, "SelectedValue", "BILL_STATUS"));
                bindings.Add(new BindingMap(comboBoxCurrency, "SelectedValue", "CURRENCY"));
                bindings.Add(new BindingMap(comboBoxCounterCurrency, "SelectedValue", "COUNTER_CURRENCY"));
                bindings.Add(new BindingMap(textBoxSerialNumber, "Text", "BILL_ORIGINAL_SERIAL_NUMBER"));
                bindings.Add(new BindingMap(textBoxGenSerialNumber, "Text", "BILL_GENERATED_SERIAL_NUMBER"));
                bindings.Add(new BindingMap(textBoxGrossSum, "Text", "GROSS_SUM"));
                bindings.Add(new BindingMap(textBoxCounterGrossSum, "Text", "COUNTER_GROSS_SUM"));
                bindings.Add(new BindingMap(textBoxRemark, "Text", "REMARK"));
                bindings.Add(new BindingMap(dateTimePickerIssue, "Value", "ISSUE_DATE"));

                // Clears the preselected entries so no list item shows before a row is bound.
                comboBoxTitle.SelectedIndex = -1;
                comboBoxPartner.SelectedIndex = -1;
                comboBoxStatus.SelectedIndex = -1;
                dateTimePickerIssue.DefaultDate = DateTime.Now;

                AddLostFocus(this.Controls);
                EnableErrorControlColoring();
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                    Log.Instance.HandleException(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public bool DoneButtonVisible
        {
            get { return buttonViewDone.Visible; }
            set { buttonViewDone.Visible = value; }
        }

        protected override void InitializeNewRow(DataRow newRow)
        {
            // Journal defaults are taken from the row that was current before the add, and are
            // applied before the base initialisation.
            JournalManagerBase.InitializeNewRow(newRow, CurrentRow);
            base.InitializeNewRow(newRow);
        }

        protected override void InitializeCopyRow(DataRow copyRow)
        {
            // A copy is reset to SINGLE, so it stays editable under the split rule in
            // OnPosition_Changed, and it loses the generated serial number.
            copyRow["SPLIT_FLAG"] = "SINGLE";
            copyRow["BILL_GENERATED_SERIAL_NUMBER"] = string.Empty;
        }

        protected override void OnPosition_Changed(object sender, EventArgs e)
        {
            DataRow r = CurrentRow;
            // The record is editable only with BILL_READ_WRITE rights on a row that is not split.
            // For example, a SPLIT row with full rights is shown but disabled.
            bool rw = r != null && r["RIGHT4BILL"].Equals("BILL_READ_WRITE") && r["SPLIT_FLAG"].ToString() != "SPLIT";
            panel.Visible = r != null;
            panelSelector.Visible = r != null;
            if (visibleIfHasCurrentRow)
                Visible = r != null;
            panel.Enabled = rw;
            projectSelector.Enabled = rw;
            // With no row, only the visibility above is updated, and buttonInfo keeps its last
            // text.
            if (r == null)
                return;
            switch (DataLayer.GetDataRowState(r))
            {
                case DataRowState.Added:
                    buttonInfo.Text = Log.Instance.GetClientMessage("New") + " " + Log.Instance.GetClientMessage("Transaction") + "\r\n(unsaved)";
                    buttonInfo.BackColor = Settings.Instance.ModifiedColor;
                    break;
                case DataRowState.Modified:
                    buttonInfo.Text = Log.Instance.GetClientMessage("Modified") + " " + Log.Instance.GetClientMessage("Transaction") + "\r\n(unsaved)";
                    buttonInfo.BackColor = Settings.Instance.ModifiedColor;
                    break;
                default:
                    buttonInfo.Text = Log.Instance.GetClientMessage("Transaction");
                    buttonInfo.BackColor = SystemColors.Control;
                    break;
            }
        }

        protected override void OnManualBinding_DataToControl(object sender, EventArgs e)
        {
            DataRow r = CurrentRow;
            if (r != null)
            {
                // These controls are outside the BindingMap list, so they are loaded here by hand.
                projectSelector.SelectedProjectId = r["PROJECT_ID"];
                projectSelectorCounter.ProjectID = r["COUNTER_PROJECT_ID"];
                transactionDirectionSelector.Direction = r["BILL_DIRECTION"].ToString();
                comboBoxTitle.SetText(r["BILL_TITLE"].ToString());
                comboBoxPartner.SetText(r["CUSTOMER_PARTNER_NAME"].ToString());
                // The panel colour follows the direction, and any other value falls back to the
                // system colour.
                if (r["BILL_DIRECTION"].Equals("OUTGOING"))
                    panel.BackColor = Settings.Instance.OutgoingColor;
                else if (r["BILL_DIRECTION"].Equals("INCOMING"))
                    panel.BackColor = Settings.Instance.IncomingColor;
                else
                    panel.BackColor = SystemColors.Control;
            }
        }

        private void ManualBinding_ControlToData(object sender, EventArgs e)
        {
            DataRow r = CurrentRow;
            // Skipped while the position changes or while the row is being loaded into the
            // controls; otherwise the control events raised by loading would write back into the
            // row.
            if (r != null && !IsbeingPosition_Changing && !OnManualBinding_DataToControl_Run)
            {
                if (sender == comboBoxTitle)
                    r["BILL_TITLE"] = comboBoxTitle.Text;
                else if (sender == comboBoxPartner)
                    r["CUSTOMER_PARTNER_NAME"] = comboBoxPartner.Text;
            }
        }

        private void transactionDirectionSelector_DirectionChanged(object sender, EventArgs e)
        {
            DataRow r = CurrentRow;
            if (r != null && !IsbeingPosition_Changing && !OnManualBinding_DataToControl_Run)
            {
                r["BILL_DIRECTION"] = transactionDirectionSelector.Direction;
                // Rerunning the row-to-control sync recolours the panel for the new direction.
                OnManualBinding_DataToControl(sender, e);
            }
        }

        /// <summary>
        /// The counter side is a folder or a bank account; a bank account fixes the counter
        /// currency.
        /// </summary>
        private void projectSelectorCounter_ProjectIDChanged(object sender, EventArgs e)
        {
            DataRow r = CurrentRow;
            if (r != null && !IsbeingPosition_Changing && !OnManualBinding_DataToControl_Run)
            {
                r["COUNTER_PROJECT_ID"] = projectSelectorCounter.ProjectID;
                // Choosing a bank account overwrites COUNTER_CURRENCY with that account's
                // currency. A normal folder leaves the currency as it was.
                if (DataPool.Instance.QueryProjectProperty(r["COUNTER_PROJECT_ID"], "PROJECT_TYPE").ToString() == "BANK_ACCOUNT")
                {
                    r["COUNTER_CURRENCY"] = DataPool.Instance.QueryProjectProperty(r["COUNTER_PROJECT_ID"], "BANK_ACCOUNT_CURRENCY");
                }
            }
        }

        private void projectSelector_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DataRow r = CurrentRow;
            if (r != null && !IsbeingPosition_Changing)
            {
                // Pending bound edits are committed before the row's folder is compared and
                // changed.
                this.BindingContext[dataview].EndCurrentEdit();
                // A row with no folder yet always counts as a change.
                if (r["PROJECT_ID"].Equals(DBNull.Value) || Convert.ToInt32(r["PROJECT_ID"]) != Convert.ToInt32(projectSelector.SelectedProjectId))
                {
                    DialogResult dgrResult = DialogResult.Cancel;
                    // New rows and a disabled warning skip the prompt, and dgrResult stays Cancel,
                    // so the warning flag is untouched. Otherwise Ignore rejects the change and
                    // any other answer accepts it.
                    if (r.RowState == DataRowState.Added
                        || !projectIdChangeWarning
                        || (dgrResult = Log.Instance.NotifyUser("Bill-00322196", "Bill-00322251", "Bill-00322271", "Bill-00322279")) != DialogResult.Ignore)
                    {
                        if (dgrResult == DialogResult.OK)
                            projectIdChangeWarning = false;
                        r["PROJECT_ID"] = projectSelector.SelectedProjectId;
                        r["COMPANY_ID"] = projectSelector.SelectedCompanyId;
                    }
                    else
                    {
                        // On rejection the tree goes back to the row's existing folder.
                        projectSelector.SelectedProjectId = r["PROJECT_ID"];
                    }
                }
            }
        }

        private void buttonViewDone_Click(object sender, EventArgs e)
        {
            // The check avoids a call when there are no subscribers.
            if (ButtonDoneClicked != null)
                ButtonDoneClicked(sender, e);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.panelSelector = new System.Windows.Forms.Panel();
            this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel = new System.Windows.Forms.Panel();
            this.groupBoxRemark = new System.Windows.Forms.GroupBox();
            this.textBoxRemark = new Calmelix.Core.Controls.CSTextBox();
            this.groupBoxAmmounts = new System.Windows.Forms.GroupBox();
            this.panelAmmounts = new System.Windows.Forms.Panel();
            this.labelGrossSum = new System.Windows.Forms.Label();
            this.textBoxGrossSum = new Calmelix.Core.Controls.CSTextBox();
            this.comboBoxCurrency = new Calmelix.Core.Controls.CSComboBox();
            this.labelCounterGrossSum = new System.Windows.Forms.Label();
            this.textBoxCounterGrossSum = new Calmelix.Core.Controls.CSTextBox();
            this.comboBoxCounterCurrency = new Calmelix.Core.Controls.CSComboBox();
            this.groupBoxDates = new System.Windows.Forms.GroupBox();
            this.panelDates = new System.Windows.Forms.Panel();
            this.labelIssue = new System.Windows.Forms.Label();
            this.dateTimePickerIssue = new Calmelix.Core.Controls.CSDateTimePicker();
            this.groupBoxHeader = new System.Windows.Forms.GroupBox();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.comboBoxTitle = new Calmelix.Core.Controls.CSComboBox();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new Calmelix.Core.Controls.CSTextBox();
            this.labelGenSerialNumber = new System.Windows.Forms.Label();
            this.textBoxGenSerialNumber = new Calmelix.Core.Controls.CSTextBox();
            this.labelPartner = new System.Windows.Forms.Label();
            this.comboBoxPartner = new Calmelix.Core.Controls.CSComboBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.comboBoxStatus = new Calmelix.Core.Controls.CSComboBox();
            this.groupBoxCounter = new System.Windows.Forms.GroupBox();
            this.projectSelectorCounter = new Calmelix.Core.Controls.CSComboProjectSelector();
            this.transactionDirectionSelector = new Calmelix.Core.Controls.CSTransactionDirectionSelector();
            this.buttonInfo = new System.Windows.Forms.Label();
            this.panelButtonBottom = new System.Windows.Forms.Panel();
            this.buttonViewDone = new System.Windows.Forms.Button();
            this.panelSelector.SuspendLayout();
            this.panel.SuspendLayout();
            this.groupBoxRemark.SuspendLayout();
            this.groupBoxAmmounts.SuspendLayout();
            this.panelAmmounts.SuspendLayout();
            this.groupBoxDates.SuspendLayout();
            this.panelDates.SuspendLayout();
            this.groupBoxHeader.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.groupBoxCounter.SuspendLayout();
            this.panelButtonBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSelector
            // 
            this.panelSelector.Controls.Add(this.projectSelector);
            this.panelSelector.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSelector.Location = new System.Drawing.Point(0, 0);
            this.panelSelector.Name = "panelSelector";
            this.panelSelector.Size = new System.Drawing.Size(220, 462);
            this.panelSelector.TabIndex = 0;
            // 
            // projectSelector
            // 
            this.projectSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectSelector.Location = new System.Drawing.Point(0, 0);
            this.projectSelector.Name = "projectSelector";
            this.projectSelector.Size = new System.Drawing.Size(220, 462);
            this.projectSelector.TabIndex = 0;
            this.projectSelector.Title = "Folder";
            this.projectSelector.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(220, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 462);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.groupBoxRemark);
            this.panel.Controls.Add(this.groupBoxAmmounts);
            this.panel.Controls.Add(this.groupBoxDates);
            this.panel.Controls.Add(this.groupBoxHeader);
            this.panel.Controls.Add(this.groupBoxCounter);
            this.panel.Controls.Add(this.transactionDirectionSelector);
            this.panel.Controls.Add(this.buttonInfo);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(223, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(513, 462);
            this.panel.TabIndex = 2;
            // 
            // buttonInfo
            // 
            this.buttonInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonInfo.Location = new System.Drawing.Point(0, 0);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(513, 30);
            this.buttonInfo.TabIndex = 0;
            this.buttonInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // transactionDirectionSelector
            // 
            this.transactionDirectionSelector.Dock = System.Windows.Forms.DockStyle.Top;
            this.transactionDirectionSelector.Location = new System.Drawing.Point(0, 30);
            this.transactionDirectionSelector.Name = "transactionDirectionSelector";
            this.transactionDirectionSelector.Size = new System.Drawing.Size(513, 70);
            this.transactionDirectionSelector.TabIndex = 1;
            this.transactionDirectionSelector.DirectionChanged += new System.EventHandler(this.transactionDirectionSelector_DirectionChanged);
            // 
            // groupBoxCounter
            // 
            this.groupBoxCounter.Controls.Add(this.projectSelectorCounter);
            this.groupBoxCounter.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxCounter.Location = new System.Drawing.Point(0, 100);
            this.groupBoxCounter.Name = "groupBoxCounter";
            this.groupBoxCounter.Size = new System.Drawing.Size(513, 46);
            this.groupBoxCounter.TabIndex = 2;
            this.groupBoxCounter.TabStop = false;
            this.groupBoxCounter.Text = "Counter folder or bank account";
            // 
            // projectSelectorCounter
            // 
            this.projectSelectorCounter.AddNull = true;
            this.projectSelectorCounter.DisplayedProjectTypes = "BANK_ACCOUNT,NORMAL";
            this.projectSelectorCounter.HasProjectTypeSelector = true;
            this.projectSelectorCounter.Location = new System.Drawing.Point(8, 16);
            this.projectSelectorCounter.Name = "projectSelectorCounter";
            this.projectSelectorCounter.NullText = "Select the counter folder or bank account ...";
            this.projectSelectorCounter.SelectableProjectTypes = "BANK_ACCOUNT,NORMAL";
            this.projectSelectorCounter.Size = new System.Drawing.Size(490, 21);
            this.projectSelectorCounter.TabIndex = 0;
            this.projectSelectorCounter.ProjectIDChanged += new System.EventHandler(this.projectSelectorCounter_ProjectIDChanged);
            // 
            // groupBoxHeader
            // 
            this.groupBoxHeader.Controls.Add(this.panelHeader);
            this.groupBoxHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxHeader.Location = new System.Drawing.Point(0, 146);
            this.groupBoxHeader.Name = "groupBoxHeader";
            this.groupBoxHeader.Size = new System.Drawing.Size(513, 128);
            this.groupBoxHeader.TabIndex = 3;
            this.groupBoxHeader.TabStop = false;
            this.groupBoxHeader.Text = "Transaction";
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Controls.Add(this.comboBoxTitle);
            this.panelHeader.Controls.Add(this.labelPartner);
            this.panelHeader.Controls.Add(this.comboBoxPartner);
            this.panelHeader.Controls.Add(this.labelSerialNumber);
            this.panelHeader.Controls.Add(this.textBoxSerialNumber);
            this.panelHeader.Controls.Add(this.labelGenSerialNumber);
            this.panelHeader.Controls.Add(this.textBoxGenSerialNumber);
            this.panelHeader.Controls.Add(this.labelStatus);
            this.panelHeader.Controls.Add(this.comboBoxStatus);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeader.Location = new System.Drawing.Point(3, 16);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(507, 109);
            this.panelHeader.TabIndex = 0;
            // 
            // labelTitle
            // 
            this.labelTitle.Location = new System.Drawing.Point(4, 6);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(120, 16);
            this.labelTitle.Text = "Title";
            // 
            // comboBoxTitle
            // 
            this.comboBoxTitle.Location = new System.Drawing.Point(128, 3);
            this.comboBoxTitle.Name = "comboBoxTitle";
            this.comboBoxTitle.Size = new System.Drawing.Size(370, 21);
            this.comboBoxTitle.TabIndex = 1;
            this.comboBoxTitle.Leave += new System.EventHandler(this.ManualBinding_ControlToData);
            this.comboBoxTitle.TextChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            // 
            // labelPartner
            // 
            this.labelPartner.Location = new System.Drawing.Point(4, 32);
            this.labelPartner.Name = "labelPartner";
            this.labelPartner.Size = new System.Drawing.Size(120, 16);
            this.labelPartner.Text = "Partner";
            // 
            // comboBoxPartner
            // 
            this.comboBoxPartner.Location = new System.Drawing.Point(128, 29);
            this.comboBoxPartner.Name = "comboBoxPartner";
            this.comboBoxPartner.Size = new System.Drawing.Size(370, 21);
            this.comboBoxPartner.TabIndex = 2;
            this.comboBoxPartner.Leave += new System.EventHandler(this.ManualBinding_ControlToData);
            this.comboBoxPartner.SelectedIndexChanged += new System.EventHandler(this.ManualBinding_ControlToData);
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.Location = new System.Drawing.Point(4, 58);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(120, 16);
            this.labelSerialNumber.Text = "Serial Number";
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Location = new System.Drawing.Point(128, 55);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Size = new System.Drawing.Size(150, 20);
            this.textBoxSerialNumber.TabIndex = 3;
            // 
            // labelGenSerialNumber
            // 
            this.labelGenSerialNumber.Location = new System.Drawing.Point(284, 58);
            this.labelGenSerialNumber.Name = "labelGenSerialNumber";
            this.labelGenSerialNumber.Size = new System.Drawing.Size(70, 16);
            this.labelGenSerialNumber.Text = "Generated";
            // 
            // textBoxGenSerialNumber
            // 
            this.textBoxGenSerialNumber.Location = new System.Drawing.Point(358, 55);
            this.textBoxGenSerialNumber.Name = "textBoxGenSerialNumber";
            this.textBoxGenSerialNumber.ReadOnly = true;
            this.textBoxGenSerialNumber.Size = new System.Drawing.Size(140, 20);
            this.textBoxGenSerialNumber.TabIndex = 4;
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(4, 84);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(120, 16);
            this.labelStatus.Text = "Status";
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.Location = new System.Drawing.Point(128, 81);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Size = new System.Drawing.Size(150, 21);
            this.comboBoxStatus.TabIndex = 5;
            // 
            // groupBoxDates
            // 
            this.groupBoxDates.Controls.Add(this.panelDates);
            this.groupBoxDates.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxDates.Location = new System.Drawing.Point(0, 274);
            this.groupBoxDates.Name = "groupBoxDates";
            this.groupBoxDates.Size = new System.Drawing.Size(513, 46);
            this.groupBoxDates.TabIndex = 4;
            this.groupBoxDates.TabStop = false;
            this.groupBoxDates.Text = "Date";
            // 
            // panelDates
            // 
            this.panelDates.Controls.Add(this.labelIssue);
            this.panelDates.Controls.Add(this.dateTimePickerIssue);
            this.panelDates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDates.Name = "panelDates";
            this.panelDates.TabIndex = 0;
            // 
            // labelIssue
            // 
            this.labelIssue.Location = new System.Drawing.Point(4, 6);
            this.labelIssue.Name = "labelIssue";
            this.labelIssue.Size = new System.Drawing.Size(120, 16);
            this.labelIssue.Text = "Transaction Date";
            // 
            // dateTimePickerIssue
            // 
            this.dateTimePickerIssue.Location = new System.Drawing.Point(128, 3);
            this.dateTimePickerIssue.Name = "dateTimePickerIssue";
            this.dateTimePickerIssue.Size = new System.Drawing.Size(150, 20);
            this.dateTimePickerIssue.TabIndex = 0;
            // 
            // groupBoxAmmounts
            // 
            this.groupBoxAmmounts.Controls.Add(this.panelAmmounts);
            this.groupBoxAmmounts.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxAmmounts.Location = new System.Drawing.Point(0, 320);
            this.groupBoxAmmounts.Name = "groupBoxAmmounts";
            this.groupBoxAmmounts.Size = new System.Drawing.Size(513, 72);
            this.groupBoxAmmounts.TabIndex = 5;
            this.groupBoxAmmounts.TabStop = false;
            this.groupBoxAmmounts.Text = "Amounts";
            // 
            // panelAmmounts
            // 
            this.panelAmmounts.Controls.Add(this.labelGrossSum);
            this.panelAmmounts.Controls.Add(this.textBoxGrossSum);
            this.panelAmmounts.Controls.Add(this.comboBoxCurrency);
            this.panelAmmounts.Controls.Add(this.labelCounterGrossSum);
            this.panelAmmounts.Controls.Add(this.textBoxCounterGrossSum);
            this.panelAmmounts.Controls.Add(this.comboBoxCounterCurrency);
            this.panelAmmounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAmmounts.Name = "panelAmmounts";
            this.panelAmmounts.TabIndex = 0;
            // 
            // labelGrossSum
            // 
            this.labelGrossSum.Location = new System.Drawing.Point(4, 6);
            this.labelGrossSum.Name = "labelGrossSum";
            this.labelGrossSum.Size = new System.Drawing.Size(120, 16);
            this.labelGrossSum.Text = "Amount";
            // 
            // textBoxGrossSum
            // 
            this.textBoxGrossSum.Location = new System.Drawing.Point(128, 3);
            this.textBoxGrossSum.Name = "textBoxGrossSum";
            this.textBoxGrossSum.Size = new System.Drawing.Size(150, 20);
            this.textBoxGrossSum.TabIndex = 0;
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.Location = new System.Drawing.Point(284, 3);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(70, 21);
            this.comboBoxCurrency.TabIndex = 1;
            // 
            // labelCounterGrossSum
            // 
            this.labelCounterGrossSum.Location = new System.Drawing.Point(4, 32);
            this.labelCounterGrossSum.Name = "labelCounterGrossSum";
            this.labelCounterGrossSum.Size = new System.Drawing.Size(120, 16);
            this.labelCounterGrossSum.Text = "Counter Amount";
            // 
            // textBoxCounterGrossSum
            // 
            this.textBoxCounterGrossSum.Location = new System.Drawing.Point(128, 29);
            this.textBoxCounterGrossSum.Name = "textBoxCounterGrossSum";
            this.textBoxCounterGrossSum.Size = new System.Drawing.Size(150, 20);
            this.textBoxCounterGrossSum.TabIndex = 2;
            // 
            // comboBoxCounterCurrency
            // 
            this.comboBoxCounterCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCounterCurrency.Location = new System.Drawing.Point(284, 29);
            this.comboBoxCounterCurrency.Name = "comboBoxCounterCurrency";
            this.comboBoxCounterCurrency.Size = new System.Drawing.Size(70, 21);
            this.comboBoxCounterCurrency.TabIndex = 3;
            // 
            // groupBoxRemark
            // 
            this.groupBoxRemark.Controls.Add(this.textBoxRemark);
            this.groupBoxRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxRemark.Name = "groupBoxRemark";
            this.groupBoxRemark.TabIndex = 6;
            this.groupBoxRemark.TabStop = false;
            this.groupBoxRemark.Text = "Remark";
            // 
            // textBoxRemark
            // 
            this.textBoxRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRemark.Multiline = true;
            this.textBoxRemark.Name = "textBoxRemark";
            this.textBoxRemark.TabIndex = 0;
            // 
            // panelButtonBottom
            // 
            this.panelButtonBottom.Controls.Add(this.buttonViewDone);
            this.panelButtonBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtonBottom.Location = new System.Drawing.Point(0, 462);
            this.panelButtonBottom.Name = "panelButtonBottom";
            this.panelButtonBottom.Size = new System.Drawing.Size(736, 30);
            this.panelButtonBottom.TabIndex = 3;
            // 
            // buttonViewDone
            // 
            this.buttonViewDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonViewDone.Location = new System.Drawing.Point(648, 4);
            this.buttonViewDone.Name = "buttonViewDone";
            this.buttonViewDone.Size = new System.Drawing.Size(80, 23);
            this.buttonViewDone.TabIndex = 0;
            this.buttonViewDone.Text = "Done";
            this.buttonViewDone.Visible = false;
            this.buttonViewDone.Click += new System.EventHandler(this.buttonViewDone_Click);
            // 
            // CSJournalView
            // 
            this.Controls.Add(this.panel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelSelector);
            this.Controls.Add(this.panelButtonBottom);
            this.Name = "CSJournalView";
            this.Size = new System.Drawing.Size(736, 492);
            this.panelSelector.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            this.groupBoxRemark.ResumeLayout(false);
            this.groupBoxRemark.PerformLayout();
            this.groupBoxAmmounts.ResumeLayout(false);
            this.panelAmmounts.ResumeLayout(false);
            this.panelAmmounts.PerformLayout();
            this.groupBoxDates.ResumeLayout(false);
            this.panelDates.ResumeLayout(false);
            this.groupBoxHeader.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.groupBoxCounter.ResumeLayout(false);
            this.panelButtonBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
