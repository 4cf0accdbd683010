/*
 * Edits one internal bill record at a time in a WinForms form. The caller supplies the DataView,
 * and the BindingContext's currency manager for it decides which row is current. Text boxes,
 * combos and date pickers are tied to the view's columns through recorded BindingMap entries,
 * which BeginInit drops and EndInit attaches. After any move the owner calls PositionChanged, so
 * the project trees, status combo and enabled panels follow the row. New, Copy, Delete, Undo and
 * FinishEditing all work through that same view and manager. The two project trees write
 * L_PROJECT_ID, R_PROJECT_ID and the shared COMPANY_ID straight into the current row, and
 * InternalMode hides groups of controls.
 */
namespace Calmelix.Modules.Bill.Controls
{
    using Calmelix.Core;
    using Calmelix.Core.Controls;
    using Calmelix.Modules.Bill.Forms;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The L controls form the source side and the R controls the target side. The selector titles
    /// end in (-) and (+) to match the source and destination bank account labels.
    /// </summary>
    public class CSInternalView : UserControl
    {
        /// <summary>
        /// Holds control, property and column triples recorded once in the constructor.
        /// BindControls walks this list to create or drop the real Binding objects, so a new bound
        /// field must be listed here to survive a BeginInit/EndInit cycle.
        /// </summary>
        private ArrayList bindings = new ArrayList();
        private Button buttonCalculate;
        private Button buttonBilltems;
        private ArrayList copiedPositions = new ArrayList();
        private Container components;
        private CSComboBox comboBoxBankAccountL;
        private CSComboBox comboBoxBankAccountR;
        private CSComboBox comboBoxCurrency;
        private CSComboBox comboBoxStatus;
        /// <summary>
        /// The hosting form. buttonBilltems_Click uses it to save the "view" tab and to show the
        /// item dialog, so it must be set before that button can be used.
        /// </summary>
        public TabBase callerBillManagerForm;
        /// <summary>
        /// Every binding and every move goes through BindingContext[dataview], so this must be
        /// assigned through DataView before EndInit runs.
        /// </summary>
        private DataView dataview;
        private CSDateTimePicker dateTimePickerActualPayDeadline;
        private CSDateTimePicker dateTimePickerFulfillment;
        private CSDateTimePicker dateTimePickerIssue;
        private CSDateTimePicker dateTimePickerPayDeadline;
        private CSDateTimePicker dateTimePickerProjectFulfillment;
        private string internalMode;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label labelActualPayDeadline;
        private Label labelCurrency;
        private Label labelDestinationBankAccount;
        private Label labelFulfillment;
        private Label labelGenSerialNumber;
        private Label labelGrossSum;
        private Label labelIssue;
        private Label labelNetSum;
        private Label labelPayDeadline;
        private Label labelProjectFulfillment;
        private Label labelSourceBankAccount;
        private Label labelStatus;
        private Label labelTaxPercent;
        private Label labelTaxSum;
        private Label labelTitle;
        private Panel panel;
        private Panel panel1;
        private Panel panel2;
        private Panel panelAmmounts;
        private Panel panelDates;
        private Panel panelHeader;
        private Panel panelRemark;
        /// <summary>
        /// Shared by both project selectors. Once the user answers OK to the change prompt on
        /// either side, neither side prompts again for this control's lifetime. Because it is
        /// public, the owner can turn it back on.
        /// </summary>
        public bool projectIdChangeWarning = true;
        private CSProjectSelector projectSelectorL;
        private CSProjectSelector projectSelectorR;
        private Splitter splitter1;
        private Splitter splitter3;
        private TextBox textBoxGenSerialNumber;
        private TextBox textBoxGrossSum;
        private TextBox textBoxNetSum;
        private TextBox textBoxRemark;
        private TextBox textBoxTaxPercent;
        private TextBox textBoxTaxSum;
        private TextBox textBoxTitle;

        /// <summary>
        /// Builds the controls, loads both project trees and the lookup combos, and records the
        /// bindings without attaching them. The view shows no data until DataView is set and
        /// EndInit runs.
        /// </summary>
        public CSInternalView()
        {
            try
            {
                this.InitializeComponent();
                this.projectSelectorL.Requery(string.Empty);
                this.projectSelectorR.Requery(string.Empty);
                this.projectSelectorL.Title = "Forrás Projekt (-)";
                this.projectSelectorR.Title = "Cél Projekt (+)";
                // Lookup lists come from the shared DataPool singleton, so both bank account
                // combos offer the same set of accounts.
                this.comboBoxCurrency.BindComboDatasource(DataPool.Instance.Currencies, "CURRENCY", "CURRENCY", string.Empty, string.Empty, false);
                this.comboBoxStatus.BindComboDatasource(DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, string.Empty, false);
                this.comboBoxBankAccountL.BindComboDatasource(DataPool.Instance.BankAccounts, "BANK_ACCOUNT_NAME", "BANK_ACCOUNT_ID", string.Empty, string.Empty, true);
                this.comboBoxBankAccountR.BindComboDatasource(DataPool.Instance.BankAccounts, "BANK_ACCOUNT_NAME", "BANK_ACCOUNT_ID", string.Empty, string.Empty, true);
                // Combos bind SelectedValue and pickers bind Value, which is an object. A null
                // date column can therefore reach the issue picker as DBNull, which
                // dateTimePickerIssue_ValueChanged checks for.
                this.bindings.Add(new BindingMap(this.textBoxGenSerialNumber, "Text", "BILL_GENERATED_SERIAL_NUMBER"));
                this.bindings.Add(new BindingMap(this.textBoxTitle, "Text", "BILL_TITLE"));
                this.bindings.Add(new BindingMap(this.textBoxNetSum, "Text", "NET_SUM"));
                this.bindings.Add(new BindingMap(this.textBoxGrossSum, "Text", "GROSS_SUM"));
                this.bindings.Add(new BindingMap(this.textBoxTaxSum, "Text", "TAX_SUM"));
                this.bindings.Add(new BindingMap(this.textBoxTaxPercent, "Text", "TAX_PERCENT"));
                this.bindings.Add(new BindingMap(this.comboBoxCurrency, "SelectedValue", "CURRENCY"));
                this.bindings.Add(new BindingMap(this.comboBoxStatus, "SelectedValue", "BILL_STATUS"));
                this.bindings.Add(new BindingMap(this.comboBoxBankAccountL, "SelectedValue", "L_BANK_ACCOUNT_ID"));
                this.bindings.Add(new BindingMap(this.comboBoxBankAccountR, "SelectedValue", "R_BANK_ACCOUNT_ID"));
                this.bindings.Add(new BindingMap(this.textBoxRemark, "Text", "REMARK"));
                this.bindings.Add(new BindingMap(this.dateTimePickerFulfillment, "Value", "FULFILLMENT_DATE"));
                this.bindings.Add(new BindingMap(this.dateTimePickerIssue, "Value", "ISSUE_DATE"));
                this.bindings.Add(new BindingMap(this.dateTimePickerPayDeadline, "Value", "ORIGINAL_PAY_DEADLINE_DATE"));
                this.bindings.Add(new BindingMap(this.dateTimePickerProjectFulfillment, "Value", "PROJECT_FULFILLMENT_DATE"));
                this.bindings.Add(new BindingMap(this.dateTimePickerActualPayDeadline, "Value", "ACTUAL_PAY_DEADLINE_DATE"));
                // Pickers start unchecked so an unset date is stored as null, not today.
                this.dateTimePickerFulfillment.Checked = false;
                this.dateTimePickerIssue.Checked = false;
                this.dateTimePickerPayDeadline.Checked = false;
                this.dateTimePickerProjectFulfillment.Checked = false;
                this.dateTimePickerActualPayDeadline.Checked = false;
                // Replaces the fixed DefaultDate set in InitializeComponent with the current
                // moment. The issue date handler later moves these defaults to follow the chosen
                // issue date.
                this.dateTimePickerActualPayDeadline.DefaultDate = DateTime.Now;
                this.dateTimePickerProjectFulfillment.DefaultDate = DateTime.Now;
                this.dateTimePickerPayDeadline.DefaultDate = DateTime.Now;
                this.dateTimePickerIssue.DefaultDate = DateTime.Now;
                this.dateTimePickerFulfillment.DefaultDate = DateTime.Now;
            }
            catch (Exception exception)
            {
                // Errors are logged only when the main form exists, so the designer can build the
                // control without it.
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Unbinds while the view is being filled; EndInit rebinds.
        /// </summary>
        public void BeginInit()
        {
            // Must be paired with EndInit. Until then no control shows or writes the view's
            // values.
            this.BindControls(false);
        }

        /// <summary>
        /// false removes every binding; true adds only bindings not yet present, so calling it
        /// twice never duplicates one.
        /// </summary>
        private void BindControls(bool bind)
        {
            // Clear removes every binding on a control, including any not listed here. It runs
            // once per entry, so a control listed twice is simply cleared twice.
            foreach (BindingMap map in this.bindings)
            {
                if (!bind)
                {
                    map.Control.DataBindings.Clear();
                }
                else if (map.Control.DataBindings[map.PropertyName] == null)
                {
                    // The Binding captures the dataview reference as it is at this moment. A view
                    // assigned later is not followed until the bindings are cleared and rebuilt
                    // through BeginInit and EndInit.
                    map.Control.DataBindings.Add(new Binding(map.PropertyName, this.dataview, map.DataMember));
                }
            }
        }

        /// <summary>
        /// Saves through the host, then opens the item form modally for the current row.
        /// </summary>
        private void buttonBilltems_Click(object sender, EventArgs e)
        {
            // The save is requested first so that the HasChanges check below sees the state that
            // save left. If any change is still pending, or the view is empty, the click ends
            // here.
            this.callerBillManagerForm.InvokeMethod(this.callerBillManagerForm.Tabs("view"), TabBase.MethodType.Save);
            // The bill-items form opens only when the view has rows and nothing is left unsaved,
            // so it works on stored data.
            if ((this.dataview.Count != 0) && !this.dataview.Table.DataSet.HasChanges())
            {
                BillItems2 child = null;
                try
                {
                    // The cast sits inside the try, so a form of the wrong type is treated like a
                    // failed creation. The user gets a message and the click ends.
                    child = (BillItems2) MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.Forms.BillItems2", "Calmelix.Modules.Bill", false);
                }
                catch
                {
                    Log.Instance.NotifyUser("Bill-00543018", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                child.BillRow = this.CurrentRow;
                this.callerBillManagerForm.ShowDialog(child, true);
            }
        }

        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            // InvoiceIO receives the text boxes themselves rather than column values. Any figures
            // it writes reach the row only through the boxes' Text bindings, for example on
            // FinishEditing.
            InvoiceIO.CalculateAmounts(this.textBoxNetSum, this.textBoxGrossSum, this.textBoxTaxSum, this.textBoxTaxPercent, true);
        }

        /// <summary>
        /// Copy does not set the position itself, so the source row stays current until the caller
        /// moves.
        /// </summary>
        public void Copy()
        {
            DataRow row = this.dataview.Table.NewRow();
            DataRow currentRow = this.CurrentRow;
            // ItemArray copies every column; L_BILL_ID then gets New's placeholder key, so Find
            // tells the copy from its source.
            row.ItemArray = currentRow.ItemArray;
            row["L_BILL_ID"] = 0x7fffffff;
            // The copy is always editable, whatever rights the source row had.
            row["RIGHT4BILL"] = "BILL_READ_WRITE";
            // The row is added to the table directly, so it is in Added state. Undo therefore
            // drops it, and the project change prompts are skipped for it.
            this.dataview.Table.Rows.Add(row);
            // The changed background marks that a copy was just made.
            this.BackColor = Settings.Instance.CopyColor;
        }

        /// <summary>
        /// Returns the DataRow behind the manager's current item. When that lookup throws, for
        /// example at position -1 after EndInit, the catch returns null instead.
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                try
                {
                    return ((DataRowView) this.BindingContext[this.dataview].Current).Row;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Bindings created earlier keep the old view, so a new value takes effect only after the
        /// next EndInit.
        /// </summary>
        public System.Data.DataView DataView
        {
            get
            {
                return this.dataview;
            }
            set
            {
                this.dataview = value;
            }
        }

        /// <summary>
        /// RemoveAt deletes the row behind the current item. A row added since the last
        /// AcceptChanges disappears from the table, while a saved row is marked Deleted for the
        /// next save. With no current row nothing happens.
        /// </summary>
        public void Delete()
        {
            if (this.CurrentRow != null)
            {
                this.BindingContext[this.dataview].RemoveAt(this.BindingContext[this.dataview].Position);
            }
        }

        private void dateTimePickerIssue_ValueChanged(object sender, EventArgs e)
        {
            // Issue date drives the defaults of the other pickers; the original pay deadline
            // defaults to ten days later, e.g. an issue on 1 March gives 11 March.
            if (!object.ReferenceEquals(this.dateTimePickerIssue.Value, DBNull.Value))
            {
                this.dateTimePickerFulfillment.DefaultDate = this.dateTimePickerIssue.Value;
                this.dateTimePickerProjectFulfillment.DefaultDate = this.dateTimePickerIssue.Value;
                this.dateTimePickerActualPayDeadline.DefaultDate = this.dateTimePickerIssue.Value;
                // Only the original pay deadline is offset. The actual pay deadline default starts
                // on the issue date itself.
                this.dateTimePickerPayDeadline.DefaultDate = ((DateTime) this.dateTimePickerIssue.Value).AddDays(10.0);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds against whatever view DataView holds at this moment, so DataView must be set
        /// first.
        /// </summary>
        public void EndInit()
        {
            this.BindControls(true);
            // Position -1 leaves no current record until the caller picks one.
            this.BindingContext[this.dataview].Position = -1;
        }

        /// <summary>
        /// Switches the six panels as whole groups. panel1 and panel2 hold the project trees and
        /// bank account combos, so a read-only row also locks project selection.
        /// </summary>
        private void EnableControl(bool enable)
        {
            this.panel1.Enabled = enable;
            this.panel2.Enabled = enable;
            this.panelHeader.Enabled = enable;
            this.panelDates.Enabled = enable;
            this.panelAmmounts.Enabled = enable;
            this.panelRemark.Enabled = enable;
        }

        /// <summary>
        /// Pushes pending control values into the current row. A value typed but not yet validated
        /// stays only in the control until this runs, so call it before saving or checking
        /// HasChanges.
        /// </summary>
        public void FinishEditing()
        {
            if (this.CurrentRow != null)
            {
                this.BindingContext[this.dataview].EndCurrentEdit();
            }
        }

        /// <summary>
        /// panel1 holds the source tree and account and docks left. panel2 holds the target tree
        /// and account and docks right. The middle column stacks the header, amounts and dates at
        /// the top, and the remark panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CSInternalView));
            FilterCondition condition = new FilterCondition();
            Conditions conditions = new Conditions();
            FilterCondition condition2 = new FilterCondition();
            Conditions conditions2 = new Conditions();
            this.panel = new Panel();
            this.panelRemark = new Panel();
            this.label6 = new Label();
            this.textBoxRemark = new TextBox();
            this.comboBoxStatus = new CSComboBox();
            this.labelStatus = new Label();
            this.panelDates = new Panel();
            this.label4 = new Label();
            this.dateTimePickerActualPayDeadline = new CSDateTimePicker();
            this.dateTimePickerProjectFulfillment = new CSDateTimePicker();
            this.dateTimePickerPayDeadline = new CSDateTimePicker();
            this.dateTimePickerIssue = new CSDateTimePicker();
            this.dateTimePickerFulfillment = new CSDateTimePicker();
            this.labelActualPayDeadline = new Label();
            this.labelProjectFulfillment = new Label();
            this.labelPayDeadline = new Label();
            this.labelIssue = new Label();
            this.panelAmmounts = new Panel();
            this.label3 = new Label();
            this.buttonCalculate = new Button();
            this.buttonBilltems = new Button();
            this.textBoxTaxPercent = new TextBox();
            this.comboBoxCurrency = new CSComboBox();
            this.textBoxGrossSum = new TextBox();
            this.textBoxTaxSum = new TextBox();
            this.textBoxNetSum = new TextBox();
            this.labelGrossSum = new Label();
            this.labelTaxSum = new Label();
            this.labelTaxPercent = new Label();
            this.labelNetSum = new Label();
            this.panelHeader = new Panel();
            this.label2 = new Label();
            this.textBoxTitle = new TextBox();
            this.textBoxGenSerialNumber = new TextBox();
            this.labelTitle = new Label();
            this.splitter3 = new Splitter();
            this.splitter1 = new Splitter();
            this.panel2 = new Panel();
            this.projectSelectorR = new CSProjectSelector();
            this.labelDestinationBankAccount = new Label();
            this.comboBoxBankAccountR = new CSComboBox();
            this.panel1 = new Panel();
            this.projectSelectorL = new CSProjectSelector();
            this.labelSourceBankAccount = new Label();
            this.comboBoxBankAccountL = new CSComboBox();
            this.label5 = new Label();
            this.labelFulfillment = new Label();
            this.labelCurrency = new Label();
            this.labelGenSerialNumber = new Label();
            this.panel.SuspendLayout();
            this.panelRemark.SuspendLayout();
            this.panelDates.SuspendLayout();
            this.panelAmmounts.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel.BackColor = Color.Thistle;
            this.panel.Controls.Add(this.panelRemark);
            this.panel.Controls.Add(this.panelDates);
            this.panel.Controls.Add(this.panelAmmounts);
            this.panel.Controls.Add(this.panelHeader);
            this.panel.Controls.Add(this.splitter3);
            this.panel.Controls.Add(this.splitter1);
            this.panel.Controls.Add(this.panel2);
            this.panel.Controls.Add(this.panel1);
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new Size(880, 600);
            this.panel.TabIndex = 0x25;
            this.panelRemark.BorderStyle = BorderStyle.FixedSingle;
            this.panelRemark.Controls.Add(this.label6);
            this.panelRemark.Controls.Add(this.textBoxRemark);
            this.panelRemark.Controls.Add(this.comboBoxStatus);
            this.panelRemark.Controls.Add(this.labelStatus);
            this.panelRemark.Controls.Add(this.buttonBilltems);
            this.panelRemark.Dock = DockStyle.Fill;
            this.panelRemark.Location = new Point(0x110, 330);
            this.panelRemark.Name = "panelRemark";
            this.panelRemark.Size = new Size(0x150, 270);
            this.panelRemark.TabIndex = 80;

            this.label6.Location = new Point(8, 0x23);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x98, 0x10);
            this.label6.TabIndex = 0x44;
            this.label6.Text = "Megjegyzés";

            this.textBoxRemark.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxRemark.Location = new Point(4, 0x38);
            this.textBoxRemark.Multiline = true;
            this.textBoxRemark.Name = "textBoxRemark";
            this.textBoxRemark.Size = new Size(0x142, 0xd0);
            this.textBoxRemark.TabIndex = 0x15;

            this.comboBoxStatus.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxStatus.ImageList = null;
            this.comboBoxStatus.Location = new Point(0x70, 1);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.SelectedItemID = null;
            this.comboBoxStatus.SelectedValue_TypeSafe = null;
            this.comboBoxStatus.SelectedValueType = null;
            this.comboBoxStatus.Size = new Size(0x90, 0x15);
            this.comboBoxStatus.TabIndex = 8;
            this.comboBoxStatus.ValueMemberType = null;

            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(4, 8);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(0x5c, 12);
            this.labelStatus.TabIndex = 9;
            this.labelStatus.Text = "Státusz";

            this.buttonBilltems.Location = new Point(0x108, 0);
            this.buttonBilltems.Name = "buttonBilltems";
            this.buttonBilltems.Size = new Size(0x44, 0x17);
            this.buttonBilltems.TabIndex = 10;
            this.buttonBilltems.Text = "Tételek";
            this.buttonBilltems.Click += new EventHandler(this.buttonBilltems_Click);

            this.panelDates.BorderStyle = BorderStyle.FixedSingle;
            this.panelDates.Controls.Add(this.label4);
            this.panelDates.Controls.Add(this.dateTimePickerActualPayDeadline);
            this.panelDates.Controls.Add(this.dateTimePickerProjectFulfillment);
            this.panelDates.Controls.Add(this.dateTimePickerPayDeadline);
            this.panelDates.Controls.Add(this.dateTimePickerIssue);
            this.panelDates.Controls.Add(this.dateTimePickerFulfillment);
            this.panelDates.Controls.Add(this.labelActualPayDeadline);
            this.panelDates.Controls.Add(this.labelProjectFulfillment);
            this.panelDates.Controls.Add(this.labelPayDeadline);
            this.panelDates.Controls.Add(this.labelIssue);
            this.panelDates.Dock = DockStyle.Top;
            this.panelDates.Location = new Point(0x110, 0xc1);
            this.panelDates.Name = "panelDates";
            this.panelDates.Size = new Size(0x150, 0x89);
            this.panelDates.TabIndex = 0x4f;

            this.label4.Location = new Point(4, 0x21);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x68, 0x10);
            this.label4.TabIndex = 0x10;
            this.label4.Text = "Teljesítés dátuma";

            this.dateTimePickerActualPayDeadline.Checked = false;
            this.dateTimePickerActualPayDeadline.DefaultDate = new DateTime(0x7d6, 4, 0x16, 0, 0, 0, 0);
            this.dateTimePickerActualPayDeadline.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerActualPayDeadline.Location = new Point(0x70, 0x70);
            this.dateTimePickerActualPayDeadline.Name = "dateTimePickerActualPayDeadline";
            this.dateTimePickerActualPayDeadline.ShowCheckBox = true;
            this.dateTimePickerActualPayDeadline.Size = new Size(100, 20);
            this.dateTimePickerActualPayDeadline.TabIndex = 13;
            this.dateTimePickerActualPayDeadline.Value = resources.GetObject("dateTimePickerActualPayDeadline.Value");

            this.dateTimePickerProjectFulfillment.Checked = false;
            this.dateTimePickerProjectFulfillment.DefaultDate = new DateTime(0x7d6, 4, 0x16, 0, 0, 0, 0);
            this.dateTimePickerProjectFulfillment.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerProjectFulfillment.Location = new Point(0x70, 0x54);
            this.dateTimePickerProjectFulfillment.Name = "dateTimePickerProjectFulfillment";
            this.dateTimePickerProjectFulfillment.ShowCheckBox = true;
            this.dateTimePickerProjectFulfillment.Size = new Size(100, 20);
            this.dateTimePickerProjectFulfillment.TabIndex = 12;
            this.dateTimePickerProjectFulfillment.Value = resources.GetObject("dateTimePickerProjectFulfillment.Value");

            this.dateTimePickerPayDeadline.Checked = false;
            this.dateTimePickerPayDeadline.DefaultDate = new DateTime(0x7d6, 4, 0x16, 0, 0, 0, 0);
            this.dateTimePickerPayDeadline.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerPayDeadline.Location = new Point(0x70, 0x38);
            this.dateTimePickerPayDeadline.Name = "dateTimePickerPayDeadline";
            this.dateTimePickerPayDeadline.ShowCheckBox = true;
            this.dateTimePickerPayDeadline.Size = new Size(100, 20);
            this.dateTimePickerPayDeadline.TabIndex = 11;
            this.dateTimePickerPayDeadline.Value = resources.GetObject("dateTimePickerPayDeadline.Value");

            this.dateTimePickerIssue.Checked = false;
            this.dateTimePickerIssue.DefaultDate = new DateTime(0x7d6, 4, 0x16, 0, 0, 0, 0);
            this.dateTimePickerIssue.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerIssue.Location = new Point(0x70, 4);
            this.dateTimePickerIssue.Name = "dateTimePickerIssue";
            this.dateTimePickerIssue.ShowCheckBox = true;
            this.dateTimePickerIssue.Size = new Size(100, 20);
            this.dateTimePickerIssue.TabIndex = 9;
            this.dateTimePickerIssue.Value = resources.GetObject("dateTimePickerIssue.Value");
            this.dateTimePickerIssue.ValueChanged += new EventHandler(this.dateTimePickerIssue_ValueChanged);

            this.dateTimePickerFulfillment.Checked = false;
            this.dateTimePickerFulfillment.DefaultDate = new DateTime(0x7d6, 4, 0x16, 0, 0, 0, 0);
            this.dateTimePickerFulfillment.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerFulfillment.Location = new Point(0x70, 0x1d);
            this.dateTimePickerFulfillment.Name = "dateTimePickerFulfillment";
            this.dateTimePickerFulfillment.ShowCheckBox = true;
            this.dateTimePickerFulfillment.Size = new Size(100, 20);
            this.dateTimePickerFulfillment.TabIndex = 10;
            this.dateTimePickerFulfillment.Value = resources.GetObject("dateTimePickerFulfillment.Value");

            this.labelActualPayDeadline.Location = new Point(4, 0x74);
            this.labelActualPayDeadline.Name = "labelActualPayDeadline";
            this.labelActualPayDeadline.Size = new Size(0x68, 0x10);
            this.labelActualPayDeadline.TabIndex = 15;
            this.labelActualPayDeadline.Text = "Pénzügyi Teljesítés";

            this.labelProjectFulfillment.Location = new Point(4, 0x58);
            this.labelProjectFulfillment.Name = "labelProjectFulfillment";
            this.labelProjectFulfillment.Size = new Size(0x68, 0x10);
            this.labelProjectFulfillment.TabIndex = 14;
            this.labelProjectFulfillment.Text = "Projekt Teljesítés";

            this.labelPayDeadline.Location = new Point(4, 60);
            this.labelPayDeadline.Name = "labelPayDeadline";
            this.labelPayDeadline.Size = new Size(0x68, 0x10);
            this.labelPayDeadline.TabIndex = 13;
            this.labelPayDeadline.Text = "Fizetési Határidő";

            this.labelIssue.Location = new Point(4, 8);
            this.labelIssue.Name = "labelIssue";
            this.labelIssue.Size = new Size(0x68, 0x12);
            this.labelIssue.TabIndex = 12;
            this.labelIssue.Text = "Kelte";

            this.panelAmmounts.BorderStyle = BorderStyle.FixedSingle;
            this.panelAmmounts.Controls.Add(this.label3);
            this.panelAmmounts.Controls.Add(this.buttonCalculate);
            this.panelAmmounts.Controls.Add(this.textBoxTaxPercent);
            this.panelAmmounts.Controls.Add(this.comboBoxCurrency);
            this.panelAmmounts.Controls.Add(this.textBoxGrossSum);
            this.panelAmmounts.Controls.Add(this.textBoxTaxSum);
            this.panelAmmounts.Controls.Add(this.textBoxNetSum);
            this.panelAmmounts.Controls.Add(this.labelGrossSum);
            this.panelAmmounts.Controls.Add(this.labelTaxSum);
            this.panelAmmounts.Controls.Add(this.labelTaxPercent);
            this.panelAmmounts.Controls.Add(this.labelNetSum);
            this.panelAmmounts.Dock = DockStyle.Top;
            this.panelAmmounts.Location = new Point(0x110, 0x3d);
            this.panelAmmounts.Name = "panelAmmounts";
            this.panelAmmounts.Size = new Size(0x150, 0x84);
            this.panelAmmounts.TabIndex = 0x4e;

            this.label3.Location = new Point(4, 8);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x68, 0x10);
            this.label3.TabIndex = 0x19;
            this.label3.Text = "Pénznem";

            this.buttonCalculate.BackColor = SystemColors.ControlDark;
            this.buttonCalculate.Image = (Image) resources.GetObject("buttonCalculate.Image");
            this.buttonCalculate.Location = new Point(0xd8, 0x20);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new Size(40, 0x5c);
            this.buttonCalculate.TabIndex = 0x18;
            this.buttonCalculate.UseVisualStyleBackColor = false;
            this.buttonCalculate.Click += new EventHandler(this.buttonCalculate_Click);

            this.textBoxTaxPercent.Location = new Point(0x70, 0x38);
            this.textBoxTaxPercent.Name = "textBoxTaxPercent";
            this.textBoxTaxPercent.Size = new Size(100, 20);
            this.textBoxTaxPercent.TabIndex = 0x11;

            this.comboBoxCurrency.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.ImageList = null;
            this.comboBoxCurrency.Location = new Point(0x70, 4);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.SelectedItemID = null;
            this.comboBoxCurrency.SelectedValue_TypeSafe = null;
            this.comboBoxCurrency.SelectedValueType = null;
            this.comboBoxCurrency.Size = new Size(100, 0x15);
            this.comboBoxCurrency.TabIndex = 14;
            this.comboBoxCurrency.ValueMemberType = null;

            this.textBoxGrossSum.Location = new Point(0x70, 0x68);
            this.textBoxGrossSum.Name = "textBoxGrossSum";
            this.textBoxGrossSum.Size = new Size(100, 20);
            this.textBoxGrossSum.TabIndex = 0x13;

            this.textBoxTaxSum.Location = new Point(0x70, 80);
            this.textBoxTaxSum.Name = "textBoxTaxSum";
            this.textBoxTaxSum.Size = new Size(100, 20);
            this.textBoxTaxSum.TabIndex = 0x12;

            this.textBoxNetSum.Location = new Point(0x70, 0x20);
            this.textBoxNetSum.Name = "textBoxNetSum";
            this.textBoxNetSum.Size = new Size(100, 20);
            this.textBoxNetSum.TabIndex = 15;

            this.labelGrossSum.Location = new Point(4, 0x68);
            this.labelGrossSum.Name = "labelGrossSum";
            this.labelGrossSum.Size = new Size(0x68, 0x10);
            this.labelGrossSum.TabIndex = 0x11;
            this.labelGrossSum.Text = "Bruttó Összeg";

            this.labelTaxSum.Location = new Point(4, 80);
            this.labelTaxSum.Name = "labelTaxSum";
            this.labelTaxSum.Size = new Size(0x68, 0x10);
            this.labelTaxSum.TabIndex = 0x10;
            this.labelTaxSum.Text = "ÁFA Összeg";

            this.labelTaxPercent.Location = new Point(4, 0x38);
            this.labelTaxPercent.Name = "labelTaxPercent";
            this.labelTaxPercent.Size = new Size(0x68, 0x10);
            this.labelTaxPercent.TabIndex = 15;
            this.labelTaxPercent.Text = "ÁFA (%)";

            this.labelNetSum.Location = new Point(4, 0x20);
            this.labelNetSum.Name = "labelNetSum";
            this.labelNetSum.Size = new Size(0x68, 0x10);
            this.labelNetSum.TabIndex = 14;
            this.labelNetSum.Text = "Nettó Összeg";

            this.panelHeader.BorderStyle = BorderStyle.FixedSingle;
            this.panelHeader.Controls.Add(this.label2);
            this.panelHeader.Controls.Add(this.textBoxTitle);
            this.panelHeader.Controls.Add(this.textBoxGenSerialNumber);
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Location = new Point(0x110, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new Size(0x150, 0x3d);
            this.panelHeader.TabIndex = 0x4d;

            this.label2.Anchor = AnchorStyles.Left;
            this.label2.Location = new Point(5, 8);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x68, 0x10);
            this.label2.TabIndex = 11;
            this.label2.Text = "Generált sorszám";

            this.textBoxTitle.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxTitle.Location = new Point(0x71, 0x1f);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new Size(0xd7, 20);
            this.textBoxTitle.TabIndex = 4;

            this.textBoxGenSerialNumber.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxGenSerialNumber.Location = new Point(0x71, 3);
            this.textBoxGenSerialNumber.Name = "textBoxGenSerialNumber";
            this.textBoxGenSerialNumber.Size = new Size(0xd7, 20);
            this.textBoxGenSerialNumber.TabIndex = 3;

            this.labelTitle.Anchor = AnchorStyles.Left;
            this.labelTitle.Location = new Point(5, 0x1f);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(0x68, 0x10);
            this.labelTitle.TabIndex = 10;
            this.labelTitle.Text = "Megnevezés";

            this.splitter3.BackColor = Color.FromArgb(0xff, 0x80, 0);
            this.splitter3.Dock = DockStyle.Right;
            this.splitter3.Location = new Point(0x260, 0);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new Size(4, 600);
            this.splitter3.TabIndex = 0x4c;
            this.splitter3.TabStop = false;

            this.splitter1.BackColor = Color.FromArgb(0xff, 0x80, 0);
            this.splitter1.Location = new Point(0x10c, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(4, 600);
            this.splitter1.TabIndex = 0x4b;
            this.splitter1.TabStop = false;

            this.panel2.BackColor = Color.Thistle;
            this.panel2.Controls.Add(this.projectSelectorR);
            this.panel2.Controls.Add(this.labelDestinationBankAccount);
            this.panel2.Controls.Add(this.comboBoxBankAccountR);
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Location = new Point(0x264, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x10c, 600);
            this.panel2.TabIndex = 0x4a;

            this.projectSelectorR.AllowDrop = true;
            this.projectSelectorR.CheckedProjectIds = (ArrayList)resources.GetObject("projectSelectorR.CheckedProjectIds");
            this.projectSelectorR.ComboBoxMethod_SelectedValue = 0;
            this.projectSelectorR.ComboBoxProjectFilters_SelectedIndex = -1;
            this.projectSelectorR.Dock = DockStyle.Fill;
            this.projectSelectorR.ExpandedProjectIds = (ArrayList)resources.GetObject("projectSelectorR.ExpandedProjectIds");
            condition.ColumnName = "PROJECT_ID";
            conditions.ConditionsList = (ArrayList)resources.GetObject("conditions1.ConditionsList");
            condition.Conditions = conditions;
            condition.ConditionType = "LIST";
            condition.Exclude = null;
            condition.FilterId = null;
            condition.HValue = null;
            condition.LValue = null;
            this.projectSelectorR.FilterCondition = condition;
            this.projectSelectorR.Location = new Point(0, 0);
            this.projectSelectorR.Mode = CSProjectSelector.Modes.Normal;
            this.projectSelectorR.Name = "projectSelectorR";
            this.projectSelectorR.SelectedProjectId = null;
            this.projectSelectorR.Size = new Size(0x10c, 600);
            this.projectSelectorR.TabIndex = 0x24;
            this.projectSelectorR.Title = "Projektek";
            this.projectSelectorR.TreeView_BackColor = Color.Empty;
            this.projectSelectorR.TreeView_Enabled = true;
            this.projectSelectorR.AfterSelect += new TreeViewEventHandler(this.projectSelectorR_AfterSelect);

            this.labelDestinationBankAccount.Location = new Point(4, 0x10a);
            this.labelDestinationBankAccount.Name = "labelDestinationBankAccount";
            this.labelDestinationBankAccount.Size = new Size(260, 12);
            this.labelDestinationBankAccount.TabIndex = 0x2e;
            this.labelDestinationBankAccount.Text = "Destination Bank Account (+)";

            this.comboBoxBankAccountR.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxBankAccountR.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBankAccountR.ImageList = null;
            this.comboBoxBankAccountR.Location = new Point(0, 280);
            this.comboBoxBankAccountR.Name = "comboBoxBankAccountR";
            this.comboBoxBankAccountR.SelectedItemID = null;
            this.comboBoxBankAccountR.SelectedValue_TypeSafe = null;
            this.comboBoxBankAccountR.SelectedValueType = null;
            this.comboBoxBankAccountR.Size = new Size(0x10c, 0x15);
            this.comboBoxBankAccountR.TabIndex = 0x2d;
            this.comboBoxBankAccountR.ValueMemberType = null;

            this.panel1.BackColor = Color.Thistle;
            this.panel1.Controls.Add(this.projectSelectorL);
            this.panel1.Controls.Add(this.labelSourceBankAccount);
            this.panel1.Controls.Add(this.comboBoxBankAccountL);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x10c, 600);
            this.panel1.TabIndex = 0x49;

            this.projectSelectorL.AllowDrop = true;
            this.projectSelectorL.BackColor = Color.Thistle;
            this.projectSelectorL.CheckedProjectIds = (ArrayList)resources.GetObject("projectSelectorL.CheckedProjectIds");
            this.projectSelectorL.ComboBoxMethod_SelectedValue = 0;
            this.projectSelectorL.ComboBoxProjectFilters_SelectedIndex = -1;
            this.projectSelectorL.Dock = DockStyle.Fill;
            this.projectSelectorL.ExpandedProjectIds = (ArrayList)resources.GetObject("projectSelectorL.ExpandedProjectIds");
            condition2.ColumnName = "PROJECT_ID";
            conditions2.ConditionsList = (ArrayList)resources.GetObject("conditions2.ConditionsList");
            condition2.Conditions = conditions2;
            condition2.ConditionType = "LIST";
            condition2.Exclude = null;
            condition2.FilterId = null;
            condition2.HValue = null;
            condition2.LValue = null;
            this.projectSelectorL.FilterCondition = condition2;
            this.projectSelectorL.Location = new Point(0, 0);
            this.projectSelectorL.Mode = CSProjectSelector.Modes.Normal;
            this.projectSelectorL.Name = "projectSelectorL";
            this.projectSelectorL.SelectedProjectId = null;
            this.projectSelectorL.Size = new Size(0x10c, 600);
            this.projectSelectorL.TabIndex = 0x26;
            this.projectSelectorL.Title = "Projektek";
            this.projectSelectorL.TreeView_BackColor = Color.Empty;
            this.projectSelectorL.TreeView_Enabled = true;
            this.projectSelectorL.AfterSelect += new TreeViewEventHandler(this.projectSelectorL_AfterSelect);

            this.labelSourceBankAccount.Location = new Point(4, 0x10a);
            this.labelSourceBankAccount.Name = "labelSourceBankAccount";
            this.labelSourceBankAccount.Size = new Size(260, 12);
            this.labelSourceBankAccount.TabIndex = 0x2d;
            this.labelSourceBankAccount.Text = "Source Bank Account (-)";

            this.comboBoxBankAccountL.DrawMode = DrawMode.OwnerDrawFixed;
            this.comboBoxBankAccountL.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBankAccountL.ImageList = null;
            this.comboBoxBankAccountL.Location = new Point(0, 280);
            this.comboBoxBankAccountL.Name = "comboBoxBankAccountL";
            this.comboBoxBankAccountL.SelectedItemID = null;
            this.comboBoxBankAccountL.SelectedValue_TypeSafe = null;
            this.comboBoxBankAccountL.SelectedValueType = null;
            this.comboBoxBankAccountL.Size = new Size(0x10c, 0x15);
            this.comboBoxBankAccountL.TabIndex = 0x2c;
            this.comboBoxBankAccountL.ValueMemberType = null;

            this.label5.Location = new Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(100, 0x17);
            this.label5.TabIndex = 0;

            this.labelFulfillment.Location = new Point(0, 0);
            this.labelFulfillment.Name = "labelFulfillment";
            this.labelFulfillment.Size = new Size(100, 0x17);
            this.labelFulfillment.TabIndex = 0;

            this.labelCurrency.Location = new Point(0, 0);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Size = new Size(100, 0x17);
            this.labelCurrency.TabIndex = 0;

            this.labelGenSerialNumber.Location = new Point(0, 0);
            this.labelGenSerialNumber.Name = "labelGenSerialNumber";
            this.labelGenSerialNumber.Size = new Size(100, 0x17);
            this.labelGenSerialNumber.TabIndex = 0;

            base.Controls.Add(this.panel);
            base.Name = "CSInternalView";
            base.Size = new Size(880, 600);
            this.panel.ResumeLayout(false);
            this.panelRemark.ResumeLayout(false);
            this.panelRemark.PerformLayout();
            this.panelDates.ResumeLayout(false);
            this.panelAmmounts.ResumeLayout(false);
            this.panelAmmounts.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Rows from New or Copy all carry int.MaxValue as their key. With several such rows
        /// unsaved, Find lands on one of them.
        /// </summary>
        public void MoveToBill(DataRow internalRow)
        {
            // Find searches on the view's sort key, so this assumes the view is sorted by
            // L_BILL_ID; Find returns -1 when nothing matches, which leaves no current record.
            this.BindingContext[this.dataview].Position = this.dataview.Find(internalRow["L_BILL_ID"]);
        }

        /// <summary>
        /// Table.Select searches the whole table and ignores the view's RowFilter. A row that
        /// exists but is filtered out of the view therefore yields Find -1, which leaves no current
        /// record. Null, DBNull or an unknown id leaves the position unchanged.
        /// </summary>
        public void MoveToBill(object billId)
        {
            if ((billId != null) && !object.ReferenceEquals(billId, DBNull.Value))
            {
                // The id is spliced into a filter expression, so it must be numeric; a string id
                // would need quoting. Only the first match is used.
                DataRow[] rowArray = this.dataview.Table.Select("L_BILL_ID = " + billId.ToString());
                if (rowArray.Length >= 1)
                {
                    this.MoveToBill(rowArray[0]);
                }
            }
        }

        /// <summary>
        /// Builds a blank bill from the two selectors' current projects and the default currency,
        /// appends it, and makes it current.
        /// </summary>
        public void New()
        {
            DataRow row = this.dataview.Table.NewRow();
            // New rows get int.MaxValue as a placeholder key so MoveToBill and Find can tell them
            // apart; keep it out of the range of saved ids.
            row["L_BILL_ID"] = 0x7fffffff;
            if (this.projectSelectorR.SelectedProjectId == null)
            {
                row["R_PROJECT_ID"] = DBNull.Value;
                row["COMPANY_ID"] = DBNull.Value;
            }
            else
            {
                row["R_PROJECT_ID"] = this.projectSelectorR.SelectedProjectId;
                row["COMPANY_ID"] = this.projectSelectorR.SelectedCompanyId;
            }
            // The source side is applied after the target side, so when both projects are chosen
            // COMPANY_ID ends up as the source project's company, and a missing source project
            // clears it even if a target was chosen.
            if (this.projectSelectorL.SelectedProjectId == null)
            {
                row["L_PROJECT_ID"] = DBNull.Value;
                row["COMPANY_ID"] = DBNull.Value;
            }
            else
            {
                row["L_PROJECT_ID"] = this.projectSelectorL.SelectedProjectId;
                row["COMPANY_ID"] = this.projectSelectorL.SelectedCompanyId;
            }
            // Amounts start at 0, while dates, status and serial number start as DBNull, so the
            // bound pickers and status combo begin with no value.
            row["CURRENCY"] = Settings.Instance.DefaultCurrency;
            row["NET_SUM"] = 0;
            row["GROSS_SUM"] = 0;
            row["TAX_SUM"] = 0;
            row["TAX_PERCENT"] = 0;
            row["ISSUE_DATE"] = DBNull.Value;
            row["FULFILLMENT_DATE"] = DBNull.Value;
            row["ORIGINAL_PAY_DEADLINE_DATE"] = DBNull.Value;
            row["ACTUAL_PAY_DEADLINE_DATE"] = DBNull.Value;
            row["PROJECT_FULFILLMENT_DATE"] = DBNull.Value;
            row["BILL_STATUS"] = DBNull.Value;
            row["BILL_GENERATED_SERIAL_NUMBER"] = DBNull.Value;
            // Marked writable so that PositionChanged enables the panels for the new row.
            row["RIGHT4BILL"] = "BILL_READ_WRITE";
            this.dataview.Table.Rows.Add(row);
            // The new row is appended last, so moving to Count - 1 makes it the current record.
            this.BindingContext[this.dataview].Position = this.BindingContext[this.dataview].Count - 1;
            // With BILL_STATUS null the combo could still show the previous selection; -1 clears
            // it.
            this.comboBoxStatus.SelectedIndex = -1;
        }

        /// <summary>
        /// Nothing in this control subscribes to position events, so the owner must call this after
        /// every move, including after New and Undo.
        /// </summary>
        public void PositionChanged()
        {
            bool enable = false;
            if (this.BindingContext[this.dataview].Count != 0)
            {
                DataRow currentRow = this.CurrentRow;
                // Only rows whose RIGHT4BILL is exactly BILL_READ_WRITE can be edited; an empty
                // view also leaves the panels disabled.
                enable = currentRow["RIGHT4BILL"].Equals("BILL_READ_WRITE");
                // The trees follow the row, so each selector shows the stored source or target
                // project of the current bill.
                this.projectSelectorL.SelectedProjectId = currentRow["L_PROJECT_ID"];
                this.projectSelectorR.SelectedProjectId = currentRow["R_PROJECT_ID"];
                // A null status does not clear the bound combo by itself, so the selection is
                // reset explicitly.
                if (currentRow["BILL_STATUS"].Equals(DBNull.Value))
                {
                    this.comboBoxStatus.SelectedIndex = -1;
                }
            }
            this.EnableControl(enable);
        }

        /// <summary>
        /// Runs when a node is picked in the source tree. With no current row the pick changes only
        /// the tree.
        /// </summary>
        private void projectSelectorL_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DataRow currentRow = this.CurrentRow;
            if (currentRow != null)
            {
                // Pending control edits are pushed into the row first, so the comparison below and
                // the later writes see the current values.
                this.BindingContext[this.dataview].EndCurrentEdit();
                // A null or DBNull project always counts as a change; otherwise ids are compared
                // as integers, so a boxed int and a boxed long with the same value are treated as
                // equal.
                if ((currentRow["L_PROJECT_ID"] == null) || currentRow["L_PROJECT_ID"].Equals(DBNull.Value) || (Convert.ToInt32(currentRow["L_PROJECT_ID"]) != Convert.ToInt32(this.projectSelectorL.SelectedProjectId)))
                {
                    DialogResult result = DialogResult.Cancel;
                    // A row added in this session, or a disabled warning, skips the dialog.
                    // Otherwise the user is asked; Ignore cancels the change, and OK applies it
                    // and turns the warning off for later changes. result stays Cancel when the
                    // dialog is skipped, so the flag is left alone.
                    if ((currentRow.RowState == DataRowState.Added) || !this.projectIdChangeWarning || ((result = Log.Instance.NotifyUser("Bill-00322196", "Bill-00322251", "Bill-00322271", "Bill-00322279")) != DialogResult.Ignore))
                    {
                        if (result == DialogResult.OK)
                        {
                            this.projectIdChangeWarning = false;
                        }
                        // No control is bound to the project columns, so the new id is written
                        // straight into the row.
                        currentRow["L_PROJECT_ID"] = this.projectSelectorL.SelectedProjectId;
                        // COMPANY_ID is shared by both sides, so picking a source project in
                        // another company overwrites the company taken from the target side.
                        if ((currentRow["COMPANY_ID"] == null) || currentRow["COMPANY_ID"].Equals(DBNull.Value) || (Convert.ToInt32(currentRow["COMPANY_ID"]) != Convert.ToInt32(this.projectSelectorL.SelectedCompanyId)))
                        {
                            currentRow["COMPANY_ID"] = this.projectSelectorL.SelectedCompanyId;
                        }
                    }
                    // On Ignore the row keeps its old project, so the selector is set back to it
                    // to keep tree and row in step.
                    if (result == DialogResult.Ignore)
                    {
                        this.projectSelectorL.SelectedProjectId = currentRow["L_PROJECT_ID"];
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the source-side handler for R_PROJECT_ID. Both sides write the single
        /// COMPANY_ID, so when the two projects belong to different companies, the side picked last
        /// decides it.
        /// </summary>
        private void projectSelectorR_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DataRow currentRow = this.CurrentRow;
            if (currentRow != null)
            {
                this.BindingContext[this.dataview].EndCurrentEdit();
                if ((currentRow["R_PROJECT_ID"] == null) || currentRow["R_PROJECT_ID"].Equals(DBNull.Value) || (Convert.ToInt32(currentRow["R_PROJECT_ID"]) != Convert.ToInt32(this.projectSelectorR.SelectedProjectId)))
                {
                    DialogResult result = DialogResult.Cancel;
                    // Same rule as the source side: no prompt for added rows or once the warning
                    // is off; Ignore keeps the old target project, OK applies and silences further
                    // warnings.
                    if ((currentRow.RowState == DataRowState.Added) || !this.projectIdChangeWarning || ((result = Log.Instance.NotifyUser("Bill-00322196", "Bill-00322251", "Bill-00322271", "Bill-00322279")) != DialogResult.Ignore))
                    {
                        if (result == DialogResult.OK)
                        {
                            this.projectIdChangeWarning = false;
                        }
                        currentRow["R_PROJECT_ID"] = this.projectSelectorR.SelectedProjectId;
                        // For example, COMPANY_ID 3 from the source side and a target project in
                        // company 4 leaves COMPANY_ID at 4.
                        if ((currentRow["COMPANY_ID"] == null) || currentRow["COMPANY_ID"].Equals(DBNull.Value) || (Convert.ToInt32(currentRow["COMPANY_ID"]) != Convert.ToInt32(this.projectSelectorR.SelectedCompanyId)))
                        {
                            currentRow["COMPANY_ID"] = this.projectSelectorR.SelectedCompanyId;
                        }
                    }
                    // Ignore restores the selector to the stored target project so the tree does
                    // not show a project the row does not have.
                    if (result == DialogResult.Ignore)
                    {
                        this.projectSelectorR.SelectedProjectId = currentRow["R_PROJECT_ID"];
                    }
                }
            }
        }

        /// <summary>
        /// Restores the current row to its values as of the last AcceptChanges.
        /// </summary>
        public void Undo()
        {
            // The caller must make sure a current row exists, since RowState is read directly.
            DataRow currentRow = this.CurrentRow;
            // A row added since the last AcceptChanges was never saved: it is dropped.
            if (currentRow.RowState == DataRowState.Added)
                currentRow.RejectChanges();
            else
            {
                foreach (DataColumn column in this.dataview.Table.Columns)
                {
                    // Each column is reset to its Original version.
                    currentRow[column.ColumnName] = currentRow[column.ColumnName, DataRowVersion.Original];
                }
            }
            // Mono's CurrencyManager pushes a changed row to the bound controls only while it is being edited; Refresh shows the restored values.
            ((CurrencyManager)this.BindingContext[this.dataview]).Refresh();
            // Refreshes project selectors, status and editability from the restored values.
            this.PositionChanged();
        }

        public string InternalMode
        {
            get
            {
                return this.internalMode;
            }
            set
            {
                this.internalMode = value;
                // Invoice hides bank accounts, transfer hides project trees, item relocation also
                // hides the amounts; other values change nothing, and controls hidden by an
                // earlier value are not shown again.
                switch (this.internalMode)
                {
                    // Values must match exactly, including the leading #.
                    case "#INTERNAL_INVOICE":
                        this.comboBoxBankAccountL.Visible = false;
                        this.comboBoxBankAccountR.Visible = false;
                        return;

                    case "#INTERNAL_TRANSFER":
                        this.projectSelectorL.Visible = false;
                        this.projectSelectorR.Visible = false;
                        return;

                    // Hides the bank accounts as the invoice mode does, and also hides the whole
                    // amounts panel, which contains the calculate button.
                    case "#INTERNAL_ITEM_TRANSLOCATION":
                        this.comboBoxBankAccountL.Visible = false;
                        this.comboBoxBankAccountR.Visible = false;
                        this.panelAmmounts.Visible = false;
                        return;
                }
            }
        }
    }
}
