namespace Calmelix.Modules.Bill {
	partial class BulkPaymentList {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.csBulkTransactionList = new Calmelix.Modules.Bill.Controls.CSJournalList();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.SuspendLayout();

            #region architecture specific
            this.panel2.Controls.SetChildIndex(this.tabControl, 0);
            this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
            this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
            this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);

            this.list.Controls.Add(this.csBulkTransactionList);
            this.list.Text = "Payment List";
            this.list.UseVisualStyleBackColor = true;
            this.view.UseVisualStyleBackColor = true;
            this.buttonRestore.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
            this.filter.UseVisualStyleBackColor = true;
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleDismiss, "I understand what this bubble is about.\r\n\r\nDo not show this bubble again.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleOK, "Hide this bubble now.\r\nIt will show up again when it is relevant.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleNext, "Show me more bubble explaining this form.");
            this.toolTipCSForm.SetToolTip(this.linkLabelDisable, "Disable Bubble Help system.\r\n\r\nIt may be reenabled in Tools.");
            #endregion

            this.csBulkTransactionList.CurrentGridRow = null;
            this.csBulkTransactionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.csBulkTransactionList.HasClientViewCombo = false;
            this.csBulkTransactionList.HasIncomingGrid = false;
            this.csBulkTransactionList.HasInsertionRow = false;
            this.csBulkTransactionList.HasMoveButton = false;
            this.csBulkTransactionList.HasOutGoingGrid = false;
            this.csBulkTransactionList.HasViewInvoiceButton = false;
            this.csBulkTransactionList.InsertNewProjectID = null;
            this.csBulkTransactionList.ListClientViews = Calmelix.Core.ClientViewType.BulkPaymentTransaction;
            this.csBulkTransactionList.Location = new System.Drawing.Point(0, 0);
            this.csBulkTransactionList.Name = "csBulkTransactionList";
            this.csBulkTransactionList.ReadOnly = false;
            this.csBulkTransactionList.SelectedClinetView = null;
            this.csBulkTransactionList.Size = new System.Drawing.Size(736, 492);
            this.csBulkTransactionList.TabIndex = 0;
            this.csBulkTransactionList.VisibleAndRemove = true;
            this.csBulkTransactionList.Incoming_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBulkTransactionList_Incoming_InsertionRowSelector_DoubleClick);
            this.csBulkTransactionList.Outgoing_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.bulkTransactionList_RowSelector_DoubleClick);
            this.csBulkTransactionList.Incoming_RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.bulkTransactionList_RowSelector_DoubleClick);
            this.csBulkTransactionList.Outgoing_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.csBulkTransactionList_Outgoing_InsertionRowSelector_DoubleClick);
            
            #region architecture specifc
            // 
            // BulkPaymentList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BulkPaymentList";
            this.Text = "Payment List";

            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            #endregion
		}
		#endregion

        private Calmelix.Modules.Bill.Controls.CSJournalList csBulkTransactionList;
    }
}
