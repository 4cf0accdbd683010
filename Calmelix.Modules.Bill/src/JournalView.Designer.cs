namespace Calmelix.Modules.Bill
{
    partial class JournalView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Calmelix.Modules.Bill.Controls.CSJournalView transactionView;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.transactionView = new Calmelix.Modules.Bill.Controls.CSJournalView();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.SetChildIndex(this.tabControl, 0);
            this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
            this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
            this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);
            // 
            // view
            // 
            this.view.Controls.Add(this.transactionView);
            this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
            this.view.Controls.SetChildIndex(this.transactionView, 0);
            // 
            // toolRequery
            // 
            this.toolRequery.ToolTipText = "Reload Invoices, Discard Unsaved Changes";
            // 
            // toolSave
            // 
            this.toolSave.ToolTipText = "Save Invoices";
            // 
            // toolNew
            // 
            this.toolNew.ToolTipText = "Create New Invoice";
            // 
            // toolCopy
            // 
            this.toolCopy.ToolTipText = "Copy Invoice";
            // 
            // toolDelete
            // 
            this.toolDelete.ToolTipText = "Delete Invoice";
            // 
            // buttonRestore
            // 
            this.buttonRestore.FlatAppearance.BorderSize = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimizeMainform
            // 
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
            // 
            // toolTipCSForm
            // 
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleDismiss, "I understand what this bubble is about.\r\n\r\nDo not show this bubble again.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleOK, "Hide this bubble now.\r\nIt will show up again when it is relevant.");
            this.toolTipCSForm.SetToolTip(this.linkLabelBubbleNext, "Show me more bubble explaining this form.");
            this.toolTipCSForm.SetToolTip(this.linkLabelDisable, "Disable Bubble Help system.\r\n\r\nIt may be reenabled in Tools.");
            // 
            // transactionView
            // 
            this.transactionView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transactionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transactionView.DoneButtonVisible = true;
            this.transactionView.Location = new System.Drawing.Point(0, 0);
            this.transactionView.Name = "transactionView";
            this.transactionView.ParentTabBase = null;
            this.transactionView.Size = new System.Drawing.Size(736, 492);
            this.transactionView.TabIndex = 1;
            this.transactionView.ButtonDoneClicked += new System.EventHandler(this.transactionView_ButtonDoneClicked);
            // 
            // JournalView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "JournalView";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion


    }
}
