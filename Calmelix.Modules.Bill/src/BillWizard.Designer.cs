namespace Calmelix.Modules.Bill
{
    public partial class BillWizard
    {

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillWizard));
            this.groupBoxFConditions = new System.Windows.Forms.GroupBox();
            this.panelWizardButtons = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.richTextBoxStep1 = new System.Windows.Forms.RichTextBox();
            this.pictureBoxWizard = new System.Windows.Forms.PictureBox();
            this.richTextBoxStep0 = new System.Windows.Forms.RichTextBox();
            this.financialView = new Calmelix.Modules.Bill.Controls.CSFinancialWizardView();
            this.financialFilter = new Calmelix.Modules.Bill.Controls.CSFinancialFilter2();
            ((System.ComponentModel.ISupportInitialize)(this.io.dataset)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.filter.SuspendLayout();
            this.groupBoxFConditions.SuspendLayout();
            this.panelWizardButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(892, 595);
            // 
            // tabControl
            // 
            this.tabControl.Size = new System.Drawing.Size(892, 595);
            // 
            // list
            // 
            this.list.Controls.Add(this.groupBoxFConditions);
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Location = new System.Drawing.Point(740, 0);
            this.comboBoxFilter.Size = new System.Drawing.Size(750, 21);
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Controls.Add(this.financialView);
            this.view.Size = new System.Drawing.Size(884, 569);
            this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
            this.view.Controls.SetChildIndex(this.financialView, 0);
            // 
            // labelFilter
            // 
            this.labelFilter.Location = new System.Drawing.Point(592, 4);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(892, 595);
            // 
            // buttonFavoriteList
            // 
            this.buttonFavoriteList.Location = new System.Drawing.Point(1264, 0);
            // 
            // labelNoDataInfo
            // 
            this.labelNoDataInfo.Size = new System.Drawing.Size(865, 309);
            // 
            // filter
            // 
            this.filter.Controls.Add(this.financialFilter);
            this.filter.Size = new System.Drawing.Size(884, 569);
            // 
            // groupBoxFConditions
            // 
            this.groupBoxFConditions.Controls.Add(this.panelWizardButtons);
            this.groupBoxFConditions.Controls.Add(this.richTextBoxStep1);
            this.groupBoxFConditions.Controls.Add(this.pictureBoxWizard);
            this.groupBoxFConditions.Controls.Add(this.richTextBoxStep0);
            this.groupBoxFConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFConditions.Location = new System.Drawing.Point(0, 0);
            this.groupBoxFConditions.Name = "groupBoxFConditions";
            this.groupBoxFConditions.Size = new System.Drawing.Size(784, 514);
            this.groupBoxFConditions.TabIndex = 20;
            this.groupBoxFConditions.TabStop = false;
            // 
            // panelWizardButtons
            // 
            this.panelWizardButtons.Controls.Add(this.button1);
            this.panelWizardButtons.Location = new System.Drawing.Point(256, 196);
            this.panelWizardButtons.Name = "panelWizardButtons";
            this.panelWizardButtons.Size = new System.Drawing.Size(480, 60);
            this.panelWizardButtons.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(96, 20);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            // 
            // richTextBoxStep1
            // 
            this.richTextBoxStep1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxStep1.Location = new System.Drawing.Point(128, 44);
            this.richTextBoxStep1.Name = "richTextBoxStep1";
            this.richTextBoxStep1.Size = new System.Drawing.Size(100, 65);
            this.richTextBoxStep1.TabIndex = 2;
            this.richTextBoxStep1.Text = "welcome";
            // 
            // pictureBoxWizard
            // 
            this.pictureBoxWizard.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxWizard.Image")));
            this.pictureBoxWizard.Location = new System.Drawing.Point(20, 152);
            this.pictureBoxWizard.Name = "pictureBoxWizard";
            this.pictureBoxWizard.Size = new System.Drawing.Size(92, 160);
            this.pictureBoxWizard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWizard.TabIndex = 1;
            this.pictureBoxWizard.TabStop = false;
            // 
            // richTextBoxStep0
            // 
            this.richTextBoxStep0.Location = new System.Drawing.Point(20, 48);
            this.richTextBoxStep0.Name = "richTextBoxStep0";
            this.richTextBoxStep0.Size = new System.Drawing.Size(100, 96);
            this.richTextBoxStep0.TabIndex = 0;
            this.richTextBoxStep0.Text = "welcome";
            // 
            // financialView
            // 
            this.financialView.CurrentRow = null;
            this.financialView.DataTable = null;
            this.financialView.DataView = null;
            this.financialView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialView.Location = new System.Drawing.Point(0, 0);
            this.financialView.Name = "financialView";
            this.financialView.Size = new System.Drawing.Size(884, 569);
            this.financialView.TabIndex = 3;
            // 
            // financialFilter
            // 
            this.financialFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialFilter.Filter = null;
            this.financialFilter.Location = new System.Drawing.Point(0, 0);
            this.financialFilter.Name = "financialFilter";
            this.financialFilter.Size = new System.Drawing.Size(884, 569);
            this.financialFilter.SplitterEnabled = true;
            this.financialFilter.SplitterPosition = 290;
            this.financialFilter.TabIndex = 2;
            this.financialFilter.VisibleAndRemove = false;
            // 
            // BillWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(892, 621);
            this.ComboBoxFilter_Visible = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(900, 650);
            this.Name = "BillWizard";
            this.Text = "Új számla varázsló";
            ((System.ComponentModel.ISupportInitialize)(this.io.dataset)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.groupBoxFConditions.ResumeLayout(false);
            this.panelWizardButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizard)).EndInit();
            this.ResumeLayout(false);
        }


        private System.ComponentModel.Container components = null;

        private System.Data.DataSet bills;
        private System.Windows.Forms.GroupBox groupBoxFConditions;
        private System.Windows.Forms.RichTextBox richTextBoxStep0;
        private System.Windows.Forms.PictureBox pictureBoxWizard;
        public Calmelix.Modules.Bill.Controls.CSFinancialWizardView financialView;
        private System.Windows.Forms.RichTextBox richTextBoxStep1;
        private System.Windows.Forms.Panel panelWizardButtons;
        private System.Windows.Forms.Button button1;
        protected Calmelix.Modules.Bill.Controls.CSFinancialFilter2 financialFilter;
    }
}
