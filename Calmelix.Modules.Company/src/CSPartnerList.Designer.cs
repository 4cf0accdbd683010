using System;
using System.Windows.Forms;

namespace Calmelix.Modules.Company
{
    partial class CSPartnerList
    {
        #region Components
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.Panel panelControls;
        private Calmelix.Core.Controls.CSGridComboBox comboboxClientView;
        private Calmelix.Core.Controls.CSDataGrid theGridControl;
        public System.Windows.Forms.Button buttonNewReceivedInvoice;
        public System.Windows.Forms.Button buttonNewIssuedInvoice;
        public System.Windows.Forms.Button buttonUnpaidInvoices;
        public System.Windows.Forms.Button buttonAllInvoices;
        public Button buttonNewPartner;
        private ContextMenuStrip contextMenuStripPartnerList;
        private ToolStripMenuItem newPartnerToolStripMenuItem;
        private ToolStripMenuItem viedwToolStripMenuItem;
        private ToolStripMenuItem wToolStripMenuItem;
        private ToolStripMenuItem issueNewInvoiceToPartnerToolStripMenuItem;
        private ToolStripMenuItem enterNewReceivedInvoiceFromPartnerToolStripMenuItem;
        private ToolStripMenuItem listAllUnpaidInvoiceOfPartnerToolStripMenuItem;
        private ToolStripMenuItem openListForAllToolStripMenuItem;
        private Label labelClientView;
        #endregion Components

        #region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSPartnerList));
            this.panelGrid = new System.Windows.Forms.Panel();
            this.theGridControl = new Calmelix.Core.Controls.CSDataGrid();
            this.contextMenuStripPartnerList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newPartnerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viedwToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.issueNewInvoiceToPartnerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enterNewReceivedInvoiceFromPartnerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listAllUnpaidInvoiceOfPartnerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openListForAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelControls = new System.Windows.Forms.Panel();
            this.buttonAllInvoices = new System.Windows.Forms.Button();
            this.buttonUnpaidInvoices = new System.Windows.Forms.Button();
            this.buttonNewReceivedInvoice = new System.Windows.Forms.Button();
            this.buttonNewIssuedInvoice = new System.Windows.Forms.Button();
            this.buttonNewPartner = new System.Windows.Forms.Button();
            this.labelClientView = new System.Windows.Forms.Label();
            this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.theGridControl)).BeginInit();
            this.contextMenuStripPartnerList.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGrid
            // 
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.panelGrid.Controls.Add(this.theGridControl);
            this.panelGrid.Name = "panelGrid";
            // 
            // theGridControl
            // 
            this.theGridControl.AlwaysInvisible = false;
            this.theGridControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.theGridControl.ContextMenuStrip = this.contextMenuStripPartnerList;
            resources.ApplyResources(this.theGridControl, "theGridControl");
            this.theGridControl.HasGroupByRow = true;
            this.theGridControl.HasInsertionRow = true;
            this.theGridControl.HasSumRow = true;
            this.theGridControl.HasTitleRow = true;
            this.theGridControl.HideSelection = false;
            this.theGridControl.Name = "theGridControl";
            this.theGridControl.ReadOnly = false;
            this.theGridControl.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("theGridControl.RowSelectorPane.Font")));
            this.theGridControl.RowSelectorPane.Width = ((int)(resources.GetObject("theGridControl.RowSelectorPane.Width")));
            this.theGridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.theGridControl.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.theGridControl.RowSelector_DoubleClick += new System.EventHandler(this.theGridControl_RowSelector_DoubleClick);
            this.theGridControl.InsertionRowSelector_DoubleClick += new System.EventHandler(this.theGridControl_InsertionRowSelector_DoubleClick);
            this.theGridControl.CurrentRow_Changed += new System.EventHandler(this.theGridControl_CurrentRow_Changed);
            this.theGridControl.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.theGridControl_InitializingNewDataRow);
            // 
            // contextMenuStripPartnerList
            // 
            this.contextMenuStripPartnerList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newPartnerToolStripMenuItem,
            this.viedwToolStripMenuItem,
            this.wToolStripMenuItem,
            this.issueNewInvoiceToPartnerToolStripMenuItem,
            this.enterNewReceivedInvoiceFromPartnerToolStripMenuItem,
            this.listAllUnpaidInvoiceOfPartnerToolStripMenuItem,
            this.openListForAllToolStripMenuItem});
            this.contextMenuStripPartnerList.Name = "contextMenuStripPartnerList";
            resources.ApplyResources(this.contextMenuStripPartnerList, "contextMenuStripPartnerList");
            this.contextMenuStripPartnerList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPartnerList_Opening);
            // 
            // newPartnerToolStripMenuItem
            // 
            this.newPartnerToolStripMenuItem.Name = "newPartnerToolStripMenuItem";
            resources.ApplyResources(this.newPartnerToolStripMenuItem, "newPartnerToolStripMenuItem");
            this.newPartnerToolStripMenuItem.Click += new System.EventHandler(this.buttonNewPartner_Click);
            // 
            // viedwToolStripMenuItem
            // 
            this.viedwToolStripMenuItem.Name = "viedwToolStripMenuItem";
            resources.ApplyResources(this.viedwToolStripMenuItem, "viedwToolStripMenuItem");
            this.viedwToolStripMenuItem.Click += new System.EventHandler(this.theGridControl_RowSelector_DoubleClick);
            // 
            // wToolStripMenuItem
            // 
            this.wToolStripMenuItem.Name = "wToolStripMenuItem";
            resources.ApplyResources(this.wToolStripMenuItem, "wToolStripMenuItem");
            this.wToolStripMenuItem.Click += new System.EventHandler(this.OnDelete);
            // 
            // issueNewInvoiceToPartnerToolStripMenuItem
            // 
            this.issueNewInvoiceToPartnerToolStripMenuItem.Name = "issueNewInvoiceToPartnerToolStripMenuItem";
            resources.ApplyResources(this.issueNewInvoiceToPartnerToolStripMenuItem, "issueNewInvoiceToPartnerToolStripMenuItem");
            this.issueNewInvoiceToPartnerToolStripMenuItem.Click += new System.EventHandler(this.buttonNewIssuedInvoice_Click);
            // 
            // enterNewReceivedInvoiceFromPartnerToolStripMenuItem
            // 
            this.enterNewReceivedInvoiceFromPartnerToolStripMenuItem.Name = "enterNewReceivedInvoiceFromPartnerToolStripMenuItem";
            resources.ApplyResources(this.enterNewReceivedInvoiceFromPartnerToolStripMenuItem, "enterNewReceivedInvoiceFromPartnerToolStripMenuItem");
            this.enterNewReceivedInvoiceFromPartnerToolStripMenuItem.Click += new System.EventHandler(this.buttonNewReceivedInvoice_Click);
            // 
            // listAllUnpaidInvoiceOfPartnerToolStripMenuItem
            // 
            this.listAllUnpaidInvoiceOfPartnerToolStripMenuItem.Name = "listAllUnpaidInvoiceOfPartnerToolStripMenuItem";
            resources.ApplyResources(this.listAllUnpaidInvoiceOfPartnerToolStripMenuItem, "listAllUnpaidInvoiceOfPartnerToolStripMenuItem");
            this.listAllUnpaidInvoiceOfPartnerToolStripMenuItem.Click += new System.EventHandler(this.buttonUnpaidInvoices_Click);
            // 
            // openListForAllToolStripMenuItem
            // 
            this.openListForAllToolStripMenuItem.Name = "openListForAllToolStripMenuItem";
            resources.ApplyResources(this.openListForAllToolStripMenuItem, "openListForAllToolStripMenuItem");
            this.openListForAllToolStripMenuItem.Click += new System.EventHandler(this.buttonAllInvoices_Click);
            // 
            // panelControls
            // 
            resources.ApplyResources(this.panelControls, "panelControls");
            this.panelControls.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelControls.Controls.Add(this.buttonAllInvoices);
            this.panelControls.Controls.Add(this.buttonUnpaidInvoices);
            this.panelControls.Controls.Add(this.buttonNewReceivedInvoice);
            this.panelControls.Controls.Add(this.buttonNewIssuedInvoice);
            this.panelControls.Controls.Add(this.buttonNewPartner);
            this.panelControls.Controls.Add(this.labelClientView);
            this.panelControls.Controls.Add(this.comboboxClientView);
            this.panelControls.Name = "panelControls";
            // 
            // buttonAllInvoices
            // 
            this.buttonAllInvoices.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonAllInvoices, "buttonAllInvoices");
            this.buttonAllInvoices.Image = global::Calmelix.Modules.Company.Properties.Resources.list32;
            this.buttonAllInvoices.Name = "buttonAllInvoices";
            this.buttonAllInvoices.UseVisualStyleBackColor = true;
            this.buttonAllInvoices.Click += new System.EventHandler(this.buttonAllInvoices_Click);
            // 
            // buttonUnpaidInvoices
            // 
            this.buttonUnpaidInvoices.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonUnpaidInvoices, "buttonUnpaidInvoices");
            this.buttonUnpaidInvoices.Image = global::Calmelix.Modules.Company.Properties.Resources.list32;
            this.buttonUnpaidInvoices.Name = "buttonUnpaidInvoices";
            this.buttonUnpaidInvoices.UseVisualStyleBackColor = true;
            this.buttonUnpaidInvoices.Click += new System.EventHandler(this.buttonUnpaidInvoices_Click);
            // 
            // buttonNewReceivedInvoice
            // 
            this.buttonNewReceivedInvoice.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonNewReceivedInvoice, "buttonNewReceivedInvoice");
            this.buttonNewReceivedInvoice.Image = global::Calmelix.Modules.Company.Properties.Resources.invoice_icon32;
            this.buttonNewReceivedInvoice.Name = "buttonNewReceivedInvoice";
            this.buttonNewReceivedInvoice.UseVisualStyleBackColor = true;
            this.buttonNewReceivedInvoice.Click += new System.EventHandler(this.buttonNewReceivedInvoice_Click);
            // 
            // buttonNewIssuedInvoice
            // 
            this.buttonNewIssuedInvoice.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonNewIssuedInvoice, "buttonNewIssuedInvoice");
            this.buttonNewIssuedInvoice.Image = global::Calmelix.Modules.Company.Properties.Resources.invoice_icon32;
            this.buttonNewIssuedInvoice.Name = "buttonNewIssuedInvoice";
            this.buttonNewIssuedInvoice.UseVisualStyleBackColor = true;
            this.buttonNewIssuedInvoice.Click += new System.EventHandler(this.buttonNewIssuedInvoice_Click);
            // 
            // buttonNewPartner
            // 
            this.buttonNewPartner.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.buttonNewPartner, "buttonNewPartner");
            this.buttonNewPartner.Name = "buttonNewPartner";
            this.buttonNewPartner.UseVisualStyleBackColor = true;
            this.buttonNewPartner.Click += new System.EventHandler(this.buttonNewPartner_Click);
            // 
            // labelClientView
            // 
            resources.ApplyResources(this.labelClientView, "labelClientView");
            this.labelClientView.Name = "labelClientView";
            // 
            // comboboxClientView
            // 
            resources.ApplyResources(this.comboboxClientView, "comboboxClientView");
            this.comboboxClientView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboboxClientView.Name = "comboboxClientView";
            this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
            // 
            // CSPartnerList
            // 
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.panelGrid);
            this.Name = "CSPartnerList";
            resources.ApplyResources(this, "$this");
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.theGridControl)).EndInit();
            this.contextMenuStripPartnerList.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion InitializeComponent
    }
}
