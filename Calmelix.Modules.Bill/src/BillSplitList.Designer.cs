namespace Calmelix.Modules.Bill
{
    partial class BillSplit
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private Calmelix.Modules.Bill.Controls.CSBillSplitList billSplitList;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillSplit));
            this.billSplitList = new Calmelix.Modules.Bill.Controls.CSBillSplitList();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Controls.Add(this.billSplitList);
            resources.ApplyResources(this.list, "list");
            // 
            // comboBoxFilter
            // 
            resources.ApplyResources(comboBoxFilter, "comboBoxFilter");
            resources.ApplyResources(view, "view");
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
            // billSplitList
            // 
            this.billSplitList.BillRow = null;
            this.billSplitList.BillRowProjectID = 0;
            resources.ApplyResources(this.billSplitList, "billSplitList");
            this.billSplitList.Name = "billSplitList";
            this.billSplitList.ReadOnly = false;
            this.billSplitList.SelectedClinetView = null;
            // 
            // BillSplit
            // 
            resources.ApplyResources(this, "$this");
            base.ComboBoxFilter_Visible = true;
            this.Name = "BillSplit";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
