/*
 * Hosts a list control where a bill's amount is divided among projects, and writes that division
 * back through the data layer. The constructor points the tab's io.dataset at the list control's
 * DataSet and registers Requery, Save and digit handlers on the one remaining list tab. BillRow
 * and BillRowProjectID must be set before Save, because Save reads BILL_ID from billRow and passes
 * the project ID for transactions. Save puts every non-deleted row into the data layer's split
 * parameter list, calls the split for the current mode, then accepts the changes and sets
 * HasBeenSaved.
 */
#region

using System;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;

#endregion

namespace Calmelix.Modules.Bill
{
    public partial class BillSplit : TabBase
    {
        /// <summary>
        /// Selects the split call in Save: "Invoice" calls SplitInvoice, and "Transaction" calls
        /// SplitTransaction with the project ID. Requery also passes it to the list control, and it
        /// prefixes the job-end message.
        /// </summary>
        private string mode = "Transaction";
        private ClientInfo clientInfo;
        /// <summary>
        /// Set only after a split finishes in Save; nothing in this class resets it.
        /// </summary>
        private bool hasBeenSaved;

        public bool HasBeenSaved
        {
            get { return hasBeenSaved; }
        }

        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        private DataRow billRow;
        public DataRow BillRow
        {
            get { return billRow; }
            set
            {
                billRow = value;
                // Held in two places: Save reads BILL_ID from this field, while the list control
                // gets the same row.
                billSplitList.BillRow = value;
            }
        }

        /// <summary>
        /// Has no backing field here; the value lives in the list control and is what
        /// SplitTransaction receives.
        /// </summary>
        public int BillRowProjectID
        {
            get { return billSplitList.BillRowProjectID; }
            set { billSplitList.BillRowProjectID = value; }
        }

        public BillSplit()
        {
            InitializeComponent();
            try
            {
                clientInfo = ClientInfos.Instance.ClientInfoCollection["BILL_SPLIT"];

                // Sharing the control's DataSet lets Save test HasChanges and call AcceptChanges
                // on the same rows the user edits.
                io.dataset = billSplitList.DataSet;
                RemoveTab(view);
                RemoveTab(filter);
                ComboBoxFilter_Visible = false;
                buttonFavoriteList.Visible = false;
                list.Text = this.Text;

                AddMethod((int)tabs["list"], new EventHandler(Requery), MethodType.Requery);
                AddMethod((int)tabs["list"], new EventHandler(Save), MethodType.Save);
                // Both Undo and PlusDigit only reapply the currency digits in the list.
                AddMethod((int)tabs["list"], new EventHandler(SetCurrencyDigits), MethodType.Undo);
                AddMethod((int)tabs["list"], new EventHandler(SetCurrencyDigits), MethodType.PlusDigit);

                CustomizeControls();

                SetClientUIProperties("BillSplit");
            }
            catch (Exception err)
            {
                // Errors are logged only when a main form exists.
                if (MainForm.Instance != null)
                    Log.Instance.HandleException(err);
            }
        }

        protected override void FinishEditing()
        {
            billSplitList.FinishEditing();
        }

        private void Requery(object sender, EventArgs e)
        {
            billSplitList.Requery(mode);

            io.dataSet_LastRequeried = DateTime.Now;
        }

        private void Save(object sender, EventArgs e)
        {
            DialogResult saveResult = DialogResult.None;

            int numberOfRowsDeleted = 0;

            // Commits any cell edit still in progress first, so that HasChanges sees the last
            // typed value.
            FinishEditing();

            try
            {
                if (io.dataset.HasChanges())
                {
                    // When the tab is not closing, changes are saved without asking. When it is
                    // closing, the user is asked only if the first table changed, and only OK
                    // saves; the answer is kept in saveResult so that Ignore can cancel the close
                    // at the end.
                    if (!TabBaseClosing || (DataLayer.IsDataTableChanged(io.dataset.Tables[0]) &&
                                            (saveResult = Log.Instance.NotifyUser("Bill-00211351",
                                                                                  "Bill-00211405", "Bill-00211413",
                                                                                  "Bill-00211420")) ==
                                            DialogResult.OK))
                    {
                        Log.Instance.BeginJob("Bill-00013471");

                        DataLayer.Instance.ClearSplitParamList();

                        foreach (DataRow row in io.dataset.Tables[clientInfo.DataSource].Rows)
                        {
                            if (row.RowState != DataRowState.Deleted)
                            {
                                DataLayer.Instance.AddToSplitParamList(row["PROJECT_ID"], row["NET_SUM"], row["REMARK"]);
                                // Counts the rows still present. For example, 3 remaining rows
                                // give 3 parameter sets and the "split" message, 1 row gives
                                // "moved", and 0 rows give "deleted".
                                numberOfRowsDeleted++;
                            }
                        }

                        // When no rows are left the user must confirm; Abort cancels closing and
                        // ends the job without splitting.
                        if (numberOfRowsDeleted == 0 && Log.Instance.NotifyUser("Bill-00013993", "Igen", "Nem") ==
                            DialogResult.Abort)
                        {
                            TabBaseClosingCancel = true;
                            Log.Instance.EndJob();
                            return;
                        }

                        switch (mode)
                        {
                            case "Invoice":
                                DataLayer.Instance.SplitInvoice(billRow["BILL_ID"]);
                                break;
                            case "Transaction":
                                DataLayer.Instance.SplitTransaction(billRow["BILL_ID"],
                                                                    BillRowProjectID);
                                break;
                        }

                        // Marks the grid as saved once the data layer call returns, so a second
                        // Save finds no changes.
                        this.io.dataset.AcceptChanges();

                        hasBeenSaved = true;

                        if (numberOfRowsDeleted == 0)
                            Log.Instance.EndJob(mode + " has been deleted.");
                        else if (numberOfRowsDeleted == 1)
                            Log.Instance.EndJob(mode + " has been moved.");
                        else
                            Log.Instance.EndJob(mode + " has been split.");
                    }
                }
            }
            catch (Exception err)
            {
                // A failure keeps the tab open with its unsaved rows.
                TabBaseClosingCancel = true;

                Log.Instance.HandleException(err);
                Log.Instance.EndJob();
            }

            // Keeps any cancel already set above, and also cancels when the closing prompt was
            // answered with Ignore.
            TabBaseClosingCancel = TabBaseClosingCancel || saveResult == DialogResult.Ignore;
        }

        private void SetCurrencyDigits(object sender, EventArgs e)
        {
            billSplitList.SetCurrencyDigits();
        }
    }
}
