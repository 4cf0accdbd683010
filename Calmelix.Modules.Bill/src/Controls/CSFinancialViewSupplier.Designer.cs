namespace Calmelix.Modules.Bill.Controls
{
    partial class CSFinancialViewSupplier
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSFinancialViewSupplier));
            this.panel.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelSelector.SuspendLayout();
            this.panelUpper.SuspendLayout();
            this.groupBoxBankAccount.SuspendLayout();
            this.panelBankAccount.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.panelDirection.SuspendLayout();
            this.groupBoxHeader.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.groupBoxDates.SuspendLayout();
            this.panelDates.SuspendLayout();
            this.groupBoxPartner.SuspendLayout();
            this.panelPartner.SuspendLayout();
            this.panelLower.SuspendLayout();
            this.groupBoxAmmounts.SuspendLayout();
            this.panelAmmounts.SuspendLayout();
            this.groupBoxItemList.SuspendLayout();
            this.panelRemark.SuspendLayout();
            this.panelStatus2.SuspendLayout();
            this.panelButtonBottom.SuspendLayout();
            this.groupBoxPayment.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.Text = "";
            // 
            // groupBoxDirection
            // 
            this.groupBoxDirection.Visible = false;
            // 
            // panelAmmounts
            // 
            this.panelAmmounts.Controls.Add(this.labelMultiPaymentInfo);
            this.panelAmmounts.Controls.Add(this.textBoxUnpaidGross);
            this.panelAmmounts.Controls.Add(this.labelUnpaid);
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Image = ((System.Drawing.Image)(resources.GetObject("buttonCalculate.Image")));
            this.buttonCalculate.Location = new System.Drawing.Point(132, 36);
            this.buttonCalculate.Size = new System.Drawing.Size(44, 43);
            // 
            // textBoxTaxPercent
            // 
            this.textBoxTaxPercent.Location = new System.Drawing.Point(91, 103);
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.Text = "";
            // 
            // textBoxGrossSum
            // 
            this.textBoxGrossSum.Location = new System.Drawing.Point(91, 145);
            // 
            // textBoxTaxSum
            // 
            this.textBoxTaxSum.Location = new System.Drawing.Point(91, 124);
            // 
            // textBoxNetSum
            // 
            this.textBoxNetSum.Location = new System.Drawing.Point(91, 82);
            // 
            // comboBoxBankAccount
            // 
            this.comboBoxBankAccount.Text = "";
            // 
            // labelGrossSum
            // 
            this.labelGrossSum.Location = new System.Drawing.Point(4, 148);
            this.labelGrossSum.Size = new System.Drawing.Size(80, 16);
            // 
            // labelTaxSum
            // 
            this.labelTaxSum.Location = new System.Drawing.Point(4, 127);
            this.labelTaxSum.Size = new System.Drawing.Size(80, 16);
            // 
            // labelTaxPercent
            // 
            this.labelTaxPercent.Location = new System.Drawing.Point(4, 106);
            this.labelTaxPercent.Size = new System.Drawing.Size(80, 16);
            // 
            // labelNetSum
            // 
            this.labelNetSum.Location = new System.Drawing.Point(4, 85);
            this.labelNetSum.Size = new System.Drawing.Size(80, 16);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(351, 0);
            // 
            // panelRemark
            // 
            this.panelRemark.Size = new System.Drawing.Size(580, 78);
            // 
            // textBoxRemark
            // 
            this.textBoxRemark.Size = new System.Drawing.Size(580, 78);
            // 
            // buttonPayments
            // 
            this.buttonPayments.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPayments.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonPayments.Location = new System.Drawing.Point(741, 0);
            this.buttonPayments.Size = new System.Drawing.Size(139, 32);
            this.buttonPayments.Text = "Invoice Payments";
            // 
            // textBoxUnpaidGross
            // 
            this.textBoxUnpaidGross.Location = new System.Drawing.Point(94, 236);
            this.textBoxUnpaidGross.Size = new System.Drawing.Size(85, 20);
            // 
            // labelUnpaid
            // 
            this.labelUnpaid.Location = new System.Drawing.Point(4, 239);
            // 
            // panelButtonBottom
            // 
            this.panelButtonBottom.Controls.Add(this.buttonPayments);
            // 
            // buttonViewDone
            // 
            this.buttonViewDone.Location = new System.Drawing.Point(666, 0);
            // 
            // buttonAttachedDocuments
            // 
            this.buttonAttachedDocuments.Location = new System.Drawing.Point(451, 0);
            // 
            // labelMultiPaymentInfo
            // 
            this.labelMultiPaymentInfo.Location = new System.Drawing.Point(4, 168);
            this.labelMultiPaymentInfo.Size = new System.Drawing.Size(172, 65);
            this.labelMultiPaymentInfo.Text = "The amount below shows how much of Gross Amount is still outstanding.\r\n" +
                "Click \'Invoice Payments\' button for details.";
            this.labelMultiPaymentInfo.Visible = true;
            // 
            // groupBoxPayment
            // 
            this.groupBoxPayment.Visible = false;
            // 
            // labelInfoItemsCalcAmount
            // 
            this.labelInfoItemsCalcAmount.Location = new System.Drawing.Point(4, 25);
            this.labelInfoItemsCalcAmount.Size = new System.Drawing.Size(172, 54);
            // 
            // buttonViewCancel
            // 
            this.buttonViewCancel.Location = new System.Drawing.Point(591, 0);
            // 
            // CSFinancialViewSupplier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CSFinancialViewSupplier";
            this.panel.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelSelector.ResumeLayout(false);
            this.panelUpper.ResumeLayout(false);
            this.groupBoxBankAccount.ResumeLayout(false);
            this.panelBankAccount.ResumeLayout(false);
            this.groupBoxDirection.ResumeLayout(false);
            this.panelDirection.ResumeLayout(false);
            this.groupBoxHeader.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.groupBoxDates.ResumeLayout(false);
            this.panelDates.ResumeLayout(false);
            this.groupBoxPartner.ResumeLayout(false);
            this.panelPartner.ResumeLayout(false);
            this.panelPartner.PerformLayout();
            this.panelLower.ResumeLayout(false);
            this.groupBoxAmmounts.ResumeLayout(false);
            this.panelAmmounts.ResumeLayout(false);
            this.panelAmmounts.PerformLayout();
            this.groupBoxItemList.ResumeLayout(false);
            this.panelRemark.ResumeLayout(false);
            this.panelRemark.PerformLayout();
            this.panelStatus2.ResumeLayout(false);
            this.panelButtonBottom.ResumeLayout(false);
            this.groupBoxPayment.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
