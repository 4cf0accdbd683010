namespace Calmelix.Modules.Bill.Controls
{
	partial class CSBulkPaymentView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSBulkPaymentView));
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.panelDirection = new System.Windows.Forms.Panel();
			this.radioButtonOutgoing = new System.Windows.Forms.RadioButton();
			this.radioButtonIncoming = new System.Windows.Forms.RadioButton();
			this.comboBoxPartner = new Calmelix.Core.Controls.CSComboBox();
			this.buttonPartnerManager = new System.Windows.Forms.Button();
			this.labelPartner = new System.Windows.Forms.Label();
			this.comboBoxStatus = new Calmelix.Core.Controls.CSComboBox();
			this.labelStatus = new System.Windows.Forms.Label();
			this.csComboProjectSelectorFromTo = new Calmelix.Core.Controls.CSComboProjectSelector();
			this.comboBoxInvoiceCurrency = new Calmelix.Core.Controls.CSComboBox();
			this.labelInvoiceCurrency = new System.Windows.Forms.Label();
			this.textBoxInvoiceGrossSum = new Calmelix.Core.Controls.CSTextBox();
			this.labelInvoiceSum = new System.Windows.Forms.Label();
			this.labelPaymentProjectSelector = new System.Windows.Forms.Label();
			this.dateTimePickerIssue = new Calmelix.Core.Controls.CSDateTimePicker();
			this.labelIssue = new System.Windows.Forms.Label();
			this.groupBoxHeader = new System.Windows.Forms.GroupBox();
			this.panelHeader = new System.Windows.Forms.Panel();
			this.comboBoxTitle = new Calmelix.Core.Controls.CSComboBox();
			this.textBoxSerialNumber = new Calmelix.Core.Controls.CSTextBox();
			this.textBoxGenSerialNumber = new Calmelix.Core.Controls.CSTextBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelGenSerialNumber = new System.Windows.Forms.Label();
			this.labelSerialNumber = new System.Windows.Forms.Label();
			this.csBillsListUnpaid = new Calmelix.Modules.Bill.Controls.CSBillsList();
			this.groupBoxFromTo = new System.Windows.Forms.GroupBox();
			this.groupBoxAmount = new System.Windows.Forms.GroupBox();
			this.labelPaymentCurrency = new System.Windows.Forms.Label();
			this.labelPaymentGross = new System.Windows.Forms.Label();
			this.comboBoxPaymentCurrency = new Calmelix.Core.Controls.CSComboBox();
			this.textBoxPaymentGrossSum = new Calmelix.Core.Controls.CSTextBox();
			this.buttonPayOldestFirst = new System.Windows.Forms.Button();
			this.panelGrid = new System.Windows.Forms.Panel();
			this.labelNotUsedGrossSum = new System.Windows.Forms.Label();
			this.textBoxNotUsedGrossSum = new System.Windows.Forms.TextBox();
			this.groupBoxListOptions = new System.Windows.Forms.GroupBox();
			this.radioButtonListUnpaid = new System.Windows.Forms.RadioButton();
			this.radioButtonListAll = new System.Windows.Forms.RadioButton();
			this.groupBoxDirection.SuspendLayout();
			this.panelDirection.SuspendLayout();
			this.groupBoxHeader.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxFromTo.SuspendLayout();
			this.groupBoxAmount.SuspendLayout();
			this.panelGrid.SuspendLayout();
			this.groupBoxListOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add(this.panelDirection);
			this.groupBoxDirection.Location = new System.Drawing.Point(2, 3);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(134, 69);
			this.groupBoxDirection.TabIndex = 18;
			this.groupBoxDirection.TabStop = false;
			// 
			// panelDirection
			// 
			this.panelDirection.Controls.Add(this.radioButtonOutgoing);
			this.panelDirection.Controls.Add(this.radioButtonIncoming);
			this.panelDirection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDirection.Location = new System.Drawing.Point(3, 16);
			this.panelDirection.Name = "panelDirection";
			this.panelDirection.Size = new System.Drawing.Size(128, 50);
			this.panelDirection.TabIndex = 0;
			// 
			// radioButtonOutgoing
			// 
			this.radioButtonOutgoing.Location = new System.Drawing.Point(7, 1);
			this.radioButtonOutgoing.Name = "radioButtonOutgoing";
			this.radioButtonOutgoing.Size = new System.Drawing.Size(142, 20);
			this.radioButtonOutgoing.TabIndex = 6;
			this.radioButtonOutgoing.Text = "Issued Payment";
			this.radioButtonOutgoing.CheckedChanged += new System.EventHandler(this.radioButtonDirection_CheckedChanged);
			// 
			// radioButtonIncoming
			// 
			this.radioButtonIncoming.Location = new System.Drawing.Point(7, 24);
			this.radioButtonIncoming.Name = "radioButtonIncoming";
			this.radioButtonIncoming.Size = new System.Drawing.Size(124, 18);
			this.radioButtonIncoming.TabIndex = 7;
			this.radioButtonIncoming.Text = "Received Payment";
			this.radioButtonIncoming.CheckedChanged += new System.EventHandler(this.radioButtonDirection_CheckedChanged);
			// 
			// comboBoxPartner
			// 
			this.comboBoxPartner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.comboBoxPartner.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboBoxPartner.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBoxPartner.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxPartner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPartner.ImageList = null;
			this.comboBoxPartner.Location = new System.Drawing.Point(153, 16);
			this.comboBoxPartner.Name = "comboBoxPartner";
			this.comboBoxPartner.NullText = "Select Supplier / Customer here from Partner Manager. ";
			this.comboBoxPartner.SelectedValue_TypeSafe = null;
			this.comboBoxPartner.SelectedValueType = null;
			this.comboBoxPartner.Size = new System.Drawing.Size(490, 21);
			this.comboBoxPartner.TabIndex = 20;
			this.comboBoxPartner.ValueMemberType = null;
			this.comboBoxPartner.SelectedValueChanged += new System.EventHandler(this.ManualBinding_ControlToData);
			this.comboBoxPartner.TextChanged += new System.EventHandler(this.ManualBinding_ControlToData);
			// 
			// buttonPartnerManager
			// 
			this.buttonPartnerManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPartnerManager.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.buttonPartnerManager.Image = ((System.Drawing.Image)(resources.GetObject("buttonPartnerManager.Image")));
			this.buttonPartnerManager.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonPartnerManager.Location = new System.Drawing.Point(555, 13);
			this.buttonPartnerManager.Name = "buttonPartnerManager";
			this.buttonPartnerManager.Size = new System.Drawing.Size(88, 10);
			this.buttonPartnerManager.TabIndex = 21;
			this.buttonPartnerManager.Text = "Add/Edit";
			this.buttonPartnerManager.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonPartnerManager.Visible = false;
			// 
			// labelPartner
			// 
			this.labelPartner.Location = new System.Drawing.Point(9, 16);
			this.labelPartner.Name = "labelPartner";
			this.labelPartner.Size = new System.Drawing.Size(138, 18);
			this.labelPartner.TabIndex = 22;
			this.labelPartner.Text = "Supplier / Customer";
			this.labelPartner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxStatus
			// 
			this.comboBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxStatus.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboBoxStatus.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBoxStatus.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStatus.ImageList = null;
			this.comboBoxStatus.Location = new System.Drawing.Point(623, 58);
			this.comboBoxStatus.Name = "comboBoxStatus";
			this.comboBoxStatus.NullText = "Select Status ...";
			this.comboBoxStatus.SelectedValue_TypeSafe = null;
			this.comboBoxStatus.SelectedValueType = null;
			this.comboBoxStatus.Size = new System.Drawing.Size(157, 21);
			this.comboBoxStatus.TabIndex = 24;
			this.comboBoxStatus.ValueMemberType = null;
			this.comboBoxStatus.SelectedIndexChanged += new System.EventHandler(this.comboBoxStatus_SelectedIndexChanged);
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelStatus.Location = new System.Drawing.Point(623, 26);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(155, 28);
			this.labelStatus.TabIndex = 25;
			this.labelStatus.Text = "Payment Status";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// csComboProjectSelectorFromTo
			// 
			this.csComboProjectSelectorFromTo.AddNull = true;
			this.csComboProjectSelectorFromTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.csComboProjectSelectorFromTo.DisplayedProjectTypes = "BANK_ACCOUNT";
			this.csComboProjectSelectorFromTo.HasProjectTypeSelector = true;
			this.csComboProjectSelectorFromTo.Location = new System.Drawing.Point(153, 41);
			this.csComboProjectSelectorFromTo.Name = "csComboProjectSelectorFromTo";
			this.csComboProjectSelectorFromTo.NullText = "Select bank account or pay folder for this payment ...";
			this.csComboProjectSelectorFromTo.SelectableProjectTypes = "BANK_ACCOUNT,NORMAL";
			this.csComboProjectSelectorFromTo.Size = new System.Drawing.Size(490, 21);
			this.csComboProjectSelectorFromTo.TabIndex = 26;
			this.csComboProjectSelectorFromTo.ProjectIDChanged += new System.EventHandler(this.csComboProjectSelectorFromTo_ProjectIDChanged);
			// 
			// comboBoxInvoiceCurrency
			// 
			this.comboBoxInvoiceCurrency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboBoxInvoiceCurrency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBoxInvoiceCurrency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxInvoiceCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxInvoiceCurrency.ImageList = null;
			this.comboBoxInvoiceCurrency.Location = new System.Drawing.Point(119, 58);
			this.comboBoxInvoiceCurrency.Name = "comboBoxInvoiceCurrency";
			this.comboBoxInvoiceCurrency.NullText = "Select Currency ...";
			this.comboBoxInvoiceCurrency.SelectedValue_TypeSafe = null;
			this.comboBoxInvoiceCurrency.SelectedValueType = null;
			this.comboBoxInvoiceCurrency.Size = new System.Drawing.Size(85, 21);
			this.comboBoxInvoiceCurrency.TabIndex = 29;
			this.comboBoxInvoiceCurrency.ValueMemberType = null;
			this.comboBoxInvoiceCurrency.SelectedIndexChanged += new System.EventHandler(this.comboBoxCurrency_SelectedIndexChanged);
			// 
			// labelInvoiceCurrency
			// 
			this.labelInvoiceCurrency.Location = new System.Drawing.Point(119, 13);
			this.labelInvoiceCurrency.Name = "labelInvoiceCurrency";
			this.labelInvoiceCurrency.Size = new System.Drawing.Size(85, 42);
			this.labelInvoiceCurrency.TabIndex = 28;
			this.labelInvoiceCurrency.Text = "Currency of Invoices to Pay";
			this.labelInvoiceCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBoxInvoiceGrossSum
			// 
			this.textBoxInvoiceGrossSum.Location = new System.Drawing.Point(10, 58);
			this.textBoxInvoiceGrossSum.Name = "textBoxInvoiceGrossSum";
			this.textBoxInvoiceGrossSum.NullText = "";
			this.textBoxInvoiceGrossSum.NullTextForeColor = System.Drawing.Color.LightGray;
			this.textBoxInvoiceGrossSum.Size = new System.Drawing.Size(103, 20);
			this.textBoxInvoiceGrossSum.TabIndex = 31;
			this.textBoxInvoiceGrossSum.TextChanged += new System.EventHandler(this.textBoxGrossSum_TextChanged);
			// 
			// labelInvoiceSum
			// 
			this.labelInvoiceSum.Location = new System.Drawing.Point(10, 13);
			this.labelInvoiceSum.Name = "labelInvoiceSum";
			this.labelInvoiceSum.Size = new System.Drawing.Size(103, 42);
			this.labelInvoiceSum.TabIndex = 30;
			this.labelInvoiceSum.Text = "Payment Amount in Currency of Invoices to Pay";
			this.labelInvoiceSum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelPaymentProjectSelector
			// 
			this.labelPaymentProjectSelector.Location = new System.Drawing.Point(9, 45);
			this.labelPaymentProjectSelector.Name = "labelPaymentProjectSelector";
			this.labelPaymentProjectSelector.Size = new System.Drawing.Size(138, 13);
			this.labelPaymentProjectSelector.TabIndex = 35;
			this.labelPaymentProjectSelector.Text = "Payment From / To";
			// 
			// dateTimePickerIssue
			// 
			this.dateTimePickerIssue.Checked = false;
			this.dateTimePickerIssue.DefaultDate = ((object)(new System.DateTime(2006, 4, 22, 0, 0, 0, 0)));
			this.dateTimePickerIssue.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerIssue.Location = new System.Drawing.Point(210, 58);
			this.dateTimePickerIssue.Name = "dateTimePickerIssue";
			this.dateTimePickerIssue.ShowCheckBox = true;
			this.dateTimePickerIssue.Size = new System.Drawing.Size(100, 20);
			this.dateTimePickerIssue.TabIndex = 36;
			this.dateTimePickerIssue.Value = resources.GetObject("dateTimePickerIssue.Value");
			this.dateTimePickerIssue.ValueChanged += new System.EventHandler(this.dateTimePickerIssue_ValueChanged);
			// 
			// labelIssue
			// 
			this.labelIssue.Location = new System.Drawing.Point(210, 24);
			this.labelIssue.Name = "labelIssue";
			this.labelIssue.Size = new System.Drawing.Size(100, 30);
			this.labelIssue.TabIndex = 37;
			this.labelIssue.Text = "Pay Date";
			this.labelIssue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBoxHeader
			// 
			this.groupBoxHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxHeader.Controls.Add(this.panelHeader);
			this.groupBoxHeader.Location = new System.Drawing.Point(2, 168);
			this.groupBoxHeader.Name = "groupBoxHeader";
			this.groupBoxHeader.Size = new System.Drawing.Size(786, 87);
			this.groupBoxHeader.TabIndex = 41;
			this.groupBoxHeader.TabStop = false;
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.comboBoxTitle);
			this.panelHeader.Controls.Add(this.textBoxSerialNumber);
			this.panelHeader.Controls.Add(this.textBoxGenSerialNumber);
			this.panelHeader.Controls.Add(this.labelTitle);
			this.panelHeader.Controls.Add(this.labelGenSerialNumber);
			this.panelHeader.Controls.Add(this.labelSerialNumber);
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelHeader.Location = new System.Drawing.Point(3, 16);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(780, 68);
			this.panelHeader.TabIndex = 0;
			// 
			// comboBoxTitle
			// 
			this.comboBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.comboBoxTitle.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboBoxTitle.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBoxTitle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxTitle.ImageList = null;
			this.comboBoxTitle.Location = new System.Drawing.Point(113, 43);
			this.comboBoxTitle.Name = "comboBoxTitle";
			this.comboBoxTitle.NullText = "Type or select Payment Title, a short description of this transaction ...";
			this.comboBoxTitle.SelectedValue_TypeSafe = null;
			this.comboBoxTitle.SelectedValueType = null;
			this.comboBoxTitle.Size = new System.Drawing.Size(662, 21);
			this.comboBoxTitle.TabIndex = 5;
			this.comboBoxTitle.ValueMemberType = null;
			this.comboBoxTitle.SelectedValueChanged += new System.EventHandler(this.ManualBinding_ControlToData);
			this.comboBoxTitle.TextChanged += new System.EventHandler(this.ManualBinding_ControlToData);
			// 
			// textBoxSerialNumber
			// 
			this.textBoxSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxSerialNumber.Location = new System.Drawing.Point(113, 22);
			this.textBoxSerialNumber.Name = "textBoxSerialNumber";
			this.textBoxSerialNumber.NullText = "Type Original Serial Number here for this payment transaction...(ie.: the serial " +
				"number of the bank transfer)";
			this.textBoxSerialNumber.NullTextForeColor = System.Drawing.Color.LightGray;
			this.textBoxSerialNumber.Size = new System.Drawing.Size(662, 20);
			this.textBoxSerialNumber.TabIndex = 2;
			// 
			// textBoxGenSerialNumber
			// 
			this.textBoxGenSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxGenSerialNumber.BackColor = System.Drawing.Color.Silver;
			this.textBoxGenSerialNumber.Location = new System.Drawing.Point(113, 1);
			this.textBoxGenSerialNumber.Name = "textBoxGenSerialNumber";
			this.textBoxGenSerialNumber.NullText = "Calmelix Serial Number (autogenerated)";
			this.textBoxGenSerialNumber.NullTextForeColor = System.Drawing.Color.Gainsboro;
			this.textBoxGenSerialNumber.ReadOnly = true;
			this.textBoxGenSerialNumber.Size = new System.Drawing.Size(662, 20);
			this.textBoxGenSerialNumber.TabIndex = 3;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(5, 46);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(104, 16);
			this.labelTitle.TabIndex = 10;
			this.labelTitle.Text = "Payment Title";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelGenSerialNumber
			// 
			this.labelGenSerialNumber.Location = new System.Drawing.Point(5, 4);
			this.labelGenSerialNumber.Name = "labelGenSerialNumber";
			this.labelGenSerialNumber.Size = new System.Drawing.Size(104, 16);
			this.labelGenSerialNumber.TabIndex = 9;
			this.labelGenSerialNumber.Text = "Calmelix Serial #";
			this.labelGenSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSerialNumber
			// 
			this.labelSerialNumber.Location = new System.Drawing.Point(5, 25);
			this.labelSerialNumber.Name = "labelSerialNumber";
			this.labelSerialNumber.Size = new System.Drawing.Size(104, 16);
			this.labelSerialNumber.TabIndex = 8;
			this.labelSerialNumber.Text = "Serial Number";
			this.labelSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// csBillsListUnpaid
			// 
			this.csBillsListUnpaid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.csBillsListUnpaid.ButtonNewInvoice_Enable = false;
			this.csBillsListUnpaid.CurrentGridRow = null;
			this.csBillsListUnpaid.HasClientViewCombo = false;
			this.csBillsListUnpaid.HasControlPanel = false;
			this.csBillsListUnpaid.HasDeleteButton = false;
			this.csBillsListUnpaid.HasIncomingGrid = false;
			this.csBillsListUnpaid.HasInsertionRow = false;
			this.csBillsListUnpaid.HasNewButton = false;
			this.csBillsListUnpaid.HasOutGoingGrid = false;
			this.csBillsListUnpaid.HasPaymentButton = false;
			this.csBillsListUnpaid.HasViewButton = false;
			this.csBillsListUnpaid.InsertNewProjectID = null;
			this.csBillsListUnpaid.Location = new System.Drawing.Point(0, 30);
			this.csBillsListUnpaid.Name = "csBillsListUnpaid";
			this.csBillsListUnpaid.ParentTabBase = null;
			this.csBillsListUnpaid.ReadOnly = false;
			this.csBillsListUnpaid.SelectedClinetView = null;
			this.csBillsListUnpaid.Size = new System.Drawing.Size(779, 312);
			this.csBillsListUnpaid.TabIndex = 45;
			this.csBillsListUnpaid.AnyCellValueChanged += new System.EventHandler(this.csBillsListUnpaid_AnyCellValueChanged);
			this.csBillsListUnpaid.ButtonPaymentsClicked += new System.EventHandler(this.csBillsListUnpaid_ButtonPaymentsClicked);
			this.csBillsListUnpaid.Leave += new System.EventHandler(this.csBillsListUnpaid_Leave);
			this.csBillsListUnpaid.Outgoing_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBillsListUnpaid_Outgoing_RowSelector_DoubleClick);
			this.csBillsListUnpaid.Incoming_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBillsListUnpaid_Incoming_RowSelector_DoubleClick);
			// 
			// groupBoxFromTo
			// 
			this.groupBoxFromTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxFromTo.Controls.Add(this.buttonPartnerManager);
			this.groupBoxFromTo.Controls.Add(this.comboBoxPartner);
			this.groupBoxFromTo.Controls.Add(this.csComboProjectSelectorFromTo);
			this.groupBoxFromTo.Controls.Add(this.labelPartner);
			this.groupBoxFromTo.Controls.Add(this.labelPaymentProjectSelector);
			this.groupBoxFromTo.Location = new System.Drawing.Point(139, 3);
			this.groupBoxFromTo.Name = "groupBoxFromTo";
			this.groupBoxFromTo.Size = new System.Drawing.Size(649, 69);
			this.groupBoxFromTo.TabIndex = 49;
			this.groupBoxFromTo.TabStop = false;
			// 
			// groupBoxAmount
			// 
			this.groupBoxAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxAmount.Controls.Add(this.labelPaymentCurrency);
			this.groupBoxAmount.Controls.Add(this.labelPaymentGross);
			this.groupBoxAmount.Controls.Add(this.labelInvoiceCurrency);
			this.groupBoxAmount.Controls.Add(this.labelInvoiceSum);
			this.groupBoxAmount.Controls.Add(this.labelIssue);
			this.groupBoxAmount.Controls.Add(this.comboBoxPaymentCurrency);
			this.groupBoxAmount.Controls.Add(this.textBoxPaymentGrossSum);
			this.groupBoxAmount.Controls.Add(this.labelStatus);
			this.groupBoxAmount.Controls.Add(this.textBoxInvoiceGrossSum);
			this.groupBoxAmount.Controls.Add(this.comboBoxStatus);
			this.groupBoxAmount.Controls.Add(this.dateTimePickerIssue);
			this.groupBoxAmount.Controls.Add(this.comboBoxInvoiceCurrency);
			this.groupBoxAmount.Location = new System.Drawing.Point(2, 72);
			this.groupBoxAmount.Name = "groupBoxAmount";
			this.groupBoxAmount.Size = new System.Drawing.Size(786, 92);
			this.groupBoxAmount.TabIndex = 50;
			this.groupBoxAmount.TabStop = false;
			// 
			// labelPaymentCurrency
			// 
			this.labelPaymentCurrency.Location = new System.Drawing.Point(427, 13);
			this.labelPaymentCurrency.Name = "labelPaymentCurrency";
			this.labelPaymentCurrency.Size = new System.Drawing.Size(85, 42);
			this.labelPaymentCurrency.TabIndex = 43;
			this.labelPaymentCurrency.Text = "Bank Account\'s Currency";
			this.labelPaymentCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelPaymentGross
			// 
			this.labelPaymentGross.Location = new System.Drawing.Point(318, 13);
			this.labelPaymentGross.Name = "labelPaymentGross";
			this.labelPaymentGross.Size = new System.Drawing.Size(103, 42);
			this.labelPaymentGross.TabIndex = 45;
			this.labelPaymentGross.Text = "Payment Amount in Bank Account\'s Currency";
			this.labelPaymentGross.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// comboBoxPaymentCurrency
			// 
			this.comboBoxPaymentCurrency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboBoxPaymentCurrency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBoxPaymentCurrency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxPaymentCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPaymentCurrency.ImageList = null;
			this.comboBoxPaymentCurrency.Location = new System.Drawing.Point(427, 58);
			this.comboBoxPaymentCurrency.Name = "comboBoxPaymentCurrency";
			this.comboBoxPaymentCurrency.NullText = "Select Currency ...";
			this.comboBoxPaymentCurrency.SelectedValue_TypeSafe = null;
			this.comboBoxPaymentCurrency.SelectedValueType = null;
			this.comboBoxPaymentCurrency.Size = new System.Drawing.Size(85, 21);
			this.comboBoxPaymentCurrency.TabIndex = 44;
			this.comboBoxPaymentCurrency.ValueMemberType = null;
			this.comboBoxPaymentCurrency.SelectedIndexChanged += new System.EventHandler(this.comboBoxPaymentCurrency_SelectedIndexChanged);
			// 
			// textBoxPaymentGrossSum
			// 
			this.textBoxPaymentGrossSum.Location = new System.Drawing.Point(318, 58);
			this.textBoxPaymentGrossSum.Name = "textBoxPaymentGrossSum";
			this.textBoxPaymentGrossSum.NullText = "";
			this.textBoxPaymentGrossSum.NullTextForeColor = System.Drawing.Color.LightGray;
			this.textBoxPaymentGrossSum.Size = new System.Drawing.Size(103, 20);
			this.textBoxPaymentGrossSum.TabIndex = 46;
			this.textBoxPaymentGrossSum.TextChanged += new System.EventHandler(this.textBoxPaymentGrossSum_TextChanged);
			// 
			// buttonPayOldestFirst
			// 
			this.buttonPayOldestFirst.Location = new System.Drawing.Point(287, 3);
			this.buttonPayOldestFirst.Name = "buttonPayOldestFirst";
			this.buttonPayOldestFirst.Size = new System.Drawing.Size(102, 25);
			this.buttonPayOldestFirst.TabIndex = 39;
			this.buttonPayOldestFirst.Text = "Pay Oldest First";
			this.buttonPayOldestFirst.UseVisualStyleBackColor = true;
			this.buttonPayOldestFirst.Click += new System.EventHandler(this.buttonPayOldestFirst_Click);
			// 
			// panelGrid
			// 
			this.panelGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelGrid.Controls.Add(this.labelNotUsedGrossSum);
			this.panelGrid.Controls.Add(this.textBoxNotUsedGrossSum);
			this.panelGrid.Controls.Add(this.groupBoxListOptions);
			this.panelGrid.Controls.Add(this.csBillsListUnpaid);
			this.panelGrid.Controls.Add(this.buttonPayOldestFirst);
			this.panelGrid.Location = new System.Drawing.Point(5, 255);
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.Size = new System.Drawing.Size(780, 342);
			this.panelGrid.TabIndex = 51;
			// 
			// labelNotUsedGrossSum
			// 
			this.labelNotUsedGrossSum.AutoSize = true;
			this.labelNotUsedGrossSum.Location = new System.Drawing.Point(444, 9);
			this.labelNotUsedGrossSum.Name = "labelNotUsedGrossSum";
			this.labelNotUsedGrossSum.Size = new System.Drawing.Size(199, 13);
			this.labelNotUsedGrossSum.TabIndex = 48;
			this.labelNotUsedGrossSum.Text = "Amount Not Allocated (Invoice Currency)";
			// 
			// textBoxNotUsedGrossSum
			// 
			this.textBoxNotUsedGrossSum.Enabled = false;
			this.textBoxNotUsedGrossSum.Location = new System.Drawing.Point(662, 6);
			this.textBoxNotUsedGrossSum.Name = "textBoxNotUsedGrossSum";
			this.textBoxNotUsedGrossSum.Size = new System.Drawing.Size(116, 20);
			this.textBoxNotUsedGrossSum.TabIndex = 47;
			// 
			// groupBoxListOptions
			// 
			this.groupBoxListOptions.Controls.Add(this.radioButtonListUnpaid);
			this.groupBoxListOptions.Controls.Add(this.radioButtonListAll);
			this.groupBoxListOptions.Location = new System.Drawing.Point(0, -3);
			this.groupBoxListOptions.Name = "groupBoxListOptions";
			this.groupBoxListOptions.Size = new System.Drawing.Size(281, 32);
			this.groupBoxListOptions.TabIndex = 46;
			this.groupBoxListOptions.TabStop = false;
			// 
			// radioButtonListUnpaid
			// 
			this.radioButtonListUnpaid.Location = new System.Drawing.Point(71, 10);
			this.radioButtonListUnpaid.Name = "radioButtonListUnpaid";
			this.radioButtonListUnpaid.Size = new System.Drawing.Size(150, 17);
			this.radioButtonListUnpaid.TabIndex = 1;
			this.radioButtonListUnpaid.Text = "List Unpaid";
			this.radioButtonListUnpaid.UseVisualStyleBackColor = true;
			this.radioButtonListUnpaid.CheckedChanged += new System.EventHandler(this.radioButtonList_CheckedChanged);
			// 
			// radioButtonListAll
			// 
			this.radioButtonListAll.AutoSize = true;
			this.radioButtonListAll.Checked = true;
			this.radioButtonListAll.Location = new System.Drawing.Point(10, 10);
			this.radioButtonListAll.Name = "radioButtonListAll";
			this.radioButtonListAll.Size = new System.Drawing.Size(55, 17);
			this.radioButtonListAll.TabIndex = 0;
			this.radioButtonListAll.TabStop = true;
			this.radioButtonListAll.Text = "List All";
			this.radioButtonListAll.UseVisualStyleBackColor = true;
			this.radioButtonListAll.CheckedChanged += new System.EventHandler(this.radioButtonList_CheckedChanged);
			// 
			// CSBulkPaymentView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.panelGrid);
			this.Controls.Add(this.groupBoxAmount);
			this.Controls.Add(this.groupBoxDirection);
			this.Controls.Add(this.groupBoxFromTo);
			this.Controls.Add(this.groupBoxHeader);
			this.Name = "CSBulkPaymentView";
			this.Size = new System.Drawing.Size(800, 600);
			this.groupBoxDirection.ResumeLayout(false);
			this.panelDirection.ResumeLayout(false);
			this.groupBoxHeader.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.panelHeader.PerformLayout();
			this.groupBoxFromTo.ResumeLayout(false);
			this.groupBoxAmount.ResumeLayout(false);
			this.groupBoxAmount.PerformLayout();
			this.panelGrid.ResumeLayout(false);
			this.panelGrid.PerformLayout();
			this.groupBoxListOptions.ResumeLayout(false);
			this.groupBoxListOptions.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		protected System.Windows.Forms.GroupBox groupBoxDirection;
		protected System.Windows.Forms.Panel panelDirection;
		protected System.Windows.Forms.RadioButton radioButtonOutgoing;
		protected System.Windows.Forms.RadioButton radioButtonIncoming;
		protected Core.Controls.CSComboBox comboBoxPartner;
		protected System.Windows.Forms.Button buttonPartnerManager;
		protected System.Windows.Forms.Label labelPartner;
		protected Core.Controls.CSComboBox comboBoxStatus;
		protected System.Windows.Forms.Label labelStatus;
		private Core.Controls.CSComboProjectSelector csComboProjectSelectorFromTo;
		protected Core.Controls.CSComboBox comboBoxInvoiceCurrency;
		protected System.Windows.Forms.Label labelInvoiceCurrency;
		protected Core.Controls.CSTextBox textBoxInvoiceGrossSum;
		protected System.Windows.Forms.Label labelInvoiceSum;
		private System.Windows.Forms.Label labelPaymentProjectSelector;
		protected Core.Controls.CSDateTimePicker dateTimePickerIssue;
		protected System.Windows.Forms.Label labelIssue;
		protected System.Windows.Forms.GroupBox groupBoxHeader;
		protected System.Windows.Forms.Panel panelHeader;
		protected Core.Controls.CSComboBox comboBoxTitle;
		protected Core.Controls.CSTextBox textBoxGenSerialNumber;
		protected Core.Controls.CSTextBox textBoxSerialNumber;
		protected System.Windows.Forms.Label labelTitle;
		protected System.Windows.Forms.Label labelGenSerialNumber;
		protected System.Windows.Forms.Label labelSerialNumber;
		private CSBillsList csBillsListUnpaid;
		private System.Windows.Forms.GroupBox groupBoxFromTo;
		private System.Windows.Forms.GroupBox groupBoxAmount;
		private System.Windows.Forms.Panel panelGrid;
		private System.Windows.Forms.GroupBox groupBoxListOptions;
		private System.Windows.Forms.RadioButton radioButtonListUnpaid;
		private System.Windows.Forms.RadioButton radioButtonListAll;
		private System.Windows.Forms.Button buttonPayOldestFirst;
		protected System.Windows.Forms.Label labelPaymentCurrency;
		protected System.Windows.Forms.Label labelPaymentGross;
		protected Core.Controls.CSComboBox comboBoxPaymentCurrency;
		protected Core.Controls.CSTextBox textBoxPaymentGrossSum;
		private System.Windows.Forms.Label labelNotUsedGrossSum;
		private System.Windows.Forms.TextBox textBoxNotUsedGrossSum;
	}
}
