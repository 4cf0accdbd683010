/*
 * Shows and saves the payment split rows of one bill through a CSBillPaymentList grid. The
 * constructor points a PaymentIO at the grid's DataSet, hides the view and filter tabs, and
 * registers requery, save, currency-digit and delete handlers on the list tab. Setting BillRow
 * passes the row on to the grid. SaveDataSet reads that row's MAIN_BILL_ID, so BillRow must be set
 * before saving.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Xceed.Grid;
using Xceed.SmartUI.Controls.StepBrowser;
using Calmelix.Modules.Bill.Controls;
using DataRow = System.Data.DataRow;

namespace Calmelix.Modules.Bill
{
	public class BillPayment : TabBase
	{
        /// <summary>
        /// Set only by SaveDataSet and never cleared here, so it stays true once any save during
        /// the tab's life has changed rows.
        /// </summary>
        private bool hasBeenSaved = false;
        private DataRow billRow = null;

        public bool HasBeenSaved {
            get { return hasBeenSaved; }
        }

        public DataRow BillRow
        {
            get { return billRow; }
            set 
            {
                billRow = value;
                this.billSplitList.BillRow = value;
            }
        }

        private CSBillPaymentList billSplitList;

		public BillPayment()
		{
			InitializeComponent();
			io = new PaymentIO();
           
            RegisterBindControls(null,
                this.billSplitList, null,
                "invoice payments", string.Empty);
            
            #region methods

			try
			{
				// The IO object saves the same DataSet the grid edits, so the grid's changes are
				// what SaveDataSet writes.
				this.io.dataset = billSplitList.DataSet;

                this.RemoveTab(this.view);
                this.RemoveTab(this.filter);

                this.ComboBoxFilter_Visible = false;
                this.buttonFavoriteList.Visible = false;

                this.list.Text = this.Text;

                AddMethod((int)tabs["list"],
                    new EventHandler(Requery), MethodType.Requery);
                AddMethod((int)tabs["list"],
                    new EventHandler(SaveDataSet), MethodType.Save);
                AddMethod((int)tabs["list"],
                    new EventHandler(SetCurrencyDigits), MethodType.PlusDigit);
                AddMethod((int)tabs["list"],
                    new EventHandler(SetCurrencyDigits), MethodType.MinusDigit);

                AddMethod((int)tabs["list"], 
                    new EventHandler(this.billSplitList.OnDelete), MethodType.Delete);
            
                CustomizeControls();
                SetClientUIProperties("BillPayment", false);
            }
			catch (Exception exc)
			{
				// Exceptions are logged only while a main form instance exists; otherwise they are
				// dropped silently.
				if(MainForm.Instance != null) Log.Instance.HandleException(exc);
			}

            #endregion
 		}

		protected override void Dispose( bool disposing )
		{
            base.Dispose(disposing);
		}

		#region methods & events
		protected override void FinishEditing()
		{
            billSplitList.FinishEditing();
			return;
		}

        private void Requery(object sender, EventArgs e)
        {
            this.billSplitList.Requery();
            // Stamps the IO with the time of this reload.
            this.io.dataSet_LastRequeried = DateTime.Now;

            return;
        }

		public override void SaveDataSet(object sender, EventArgs e)
		{
			try
			{
				// Commits any edit still open in the grid so that it is part of the save.
				FinishEditing();
                
                (io as PaymentIO).MAIN_BILL_ID_of_SYSGEN4 = this.billRow["MAIN_BILL_ID"];

                this.billSplitList.BeginInit();
                TabBaseClosingCancel = io.SaveDataSet(TabBaseClosing);
                this.billSplitList.EndInit();

                // A successful save with 0 deleted, 2 updated and 0 inserted rows sums to 2 and
                // sets the flag; a successful save with no changes leaves the flag as it was.
                if (io.saveSuccess && (io.deleted + io.updated + io.inserted != 0))
                    hasBeenSaved = true;
			}
			catch (Exception exc)
			{
				Log.Instance.HandleException(exc, this);
                Log.Instance.EndJob();
			}
			return;
		}

        private void SetCurrencyDigits(object sender, EventArgs e)
        {
            billSplitList.SetCurrencyDigits();

            return;
        }
		#endregion

        #region Designer Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillPayment));
            this.billSplitList = new Calmelix.Modules.Bill.Controls.CSBillPaymentList();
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
            resources.ApplyResources(this.comboBoxFilter, "comboBoxFilter");
            // 
            // view
            // 
            resources.ApplyResources(this.view, "view");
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
            resources.ApplyResources(this.billSplitList, "billSplitList");
            this.billSplitList.Name = "billSplitList";
            this.billSplitList.ReadOnly = false;
            this.billSplitList.SelectedClinetView = null;
            // 
            // BillPayment
            // 
            resources.ApplyResources(this, "$this");
            this.ComboBoxFilter_Visible = true;
            this.Name = "BillPayment";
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
