/*
 * Adapts the financial invoice view for supplier invoices. It relabels the done button "Save",
 * shows the cancel button and reorders the payments button. It limits the project list only when
 * the instance is exactly this type. After each position change, it resets the payments button's
 * text.
 */
using System;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill.Controls
{
    public partial class CSFinancialViewSupplier : Calmelix.Modules.Bill.Controls.CSFinancialView
    {
        public CSFinancialViewSupplier()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            buttonViewDone.Text = "Save";
            buttonViewCancel.Visible = true;
            panelButtonBottom.Controls.SetChildIndex(buttonPayments, 0);

            // Compares the exact runtime type, so derived types skip this project list assignment.
            if (this.GetType().Name == "CSFinancialViewSupplier")
            {
                projectSelector.Projects = DataPool.Instance.GetProjects("-NotExpense,NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT");
            }
        }

        protected override void OnPosition_Changed(object sender, EventArgs e)
        {
            base.OnPosition_Changed(sender, e);

            // This runs after the base handler, so this text replaces whatever the base set during
            // the position change.
            buttonPayments.Text = "Invoice Payments";
        }
    }
}
