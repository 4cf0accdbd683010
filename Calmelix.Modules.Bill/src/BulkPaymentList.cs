/*
 * Shows the "group payments" table of the shared io.dataset in a journal list control and opens a
 * modal BulkPaymentView for a row on double-click. The constructor binds the list, registers the
 * list tab's commands and removes the filter and view tabs. A double-click on an insertion row
 * first builds a new row, sets its direction from the grid that was clicked and adds it to the
 * table, then opens the view on it the same way as an existing row. The view gets this form's
 * dataset, table name, current filter and row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill {
    public partial class BulkPaymentList : BulkPaymentManagerBase {

        /// <summary>
        /// Setup errors are logged rather than thrown, so a failure here still returns a partly set
        /// up form.
        /// </summary>
        public BulkPaymentList() {
            try {
                InitializeComponent();

                // Only the list control is bound, with no filter or view control; "group payments"
                // is the table name that the double-click handlers also use.
                this.RegisterBindControls((CSFilter)null,
                                          (CSIListControl)this.csBulkTransactionList,
                                          (CSViewBase)null,
                                          "group payments",
                                          string.Empty);
                this.csBulkTransactionList.parentTabBase = this;
                this.csBulkTransactionList.SelectedClinetView = "Default";
                // The combo text is read once here, so the title keeps the partner selected at
                // construction and does not follow later changes.
                this.csBulkTransactionList.TitleText = "{1} {2} " + this.comboBoxFilter.Text;


                // methods for [list]

                base.AddMethod(Tabs("list"), new EventHandler(this.SaveDataSet), TabBase.MethodType.Save);
                base.AddMethod(Tabs("list"), new EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);

                // The plus and minus digit commands share one handler.
                base.AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), TabBase.MethodType.PlusDigit);

                base.AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), TabBase.MethodType.MinusDigit);

                base.AddMethod(Tabs("list"), new EventHandler(this.FilterChanged), TabBase.MethodType.FilterChanged);

                base.AddMethod(Tabs("list"), new EventHandler(PrintPreview), TabBase.MethodType.PrintPreview);
                base.AddMethod(Tabs("list"), new EventHandler(ExportList), TabBase.MethodType.Excel);
                base.AddMethod(Tabs("list"), new EventHandler(this.csBulkTransactionList.OnDelete), TabBase.MethodType.Delete);

                // The flag is off while the tab set is changed and on again afterwards, so only
                // later tab switches are affected by it.
                base.RequeryOnSelectedIndexChanged = false;
                base.SelectTab("list");
                base.RemoveTab("filter");
                base.RemoveTab("view");
                base.RequeryOnSelectedIndexChanged = true;

                this.csBulkTransactionList.HasChartButton = false;
                base.AddOnHover(this.Controls);
            }
            catch (Exception x) {
                // The log instance is checked because an exception may come before logging is
                // available.
                if (Core.Log.Instance != null)
                    Core.Log.Instance.HandleException(x);
            }
        }


        public override void OnTabBaseActivate() {
            base.SetComboBoxFilterPartner();
            base.OnTabBaseActivate();
        }

        #region event handling

        /// <summary>
        /// On a double click on a row we need to show the payment.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void bulkTransactionList_RowSelector_DoubleClick(
                object sender,
                RowSelector_DoubleClickEventArgs e) {
            try {
                BulkPaymentView view;
                try {
                    Core.Log.Instance.BeginJob("Opening View...");
                    FinishEditing();

                    // The form is created by type and assembly name; if something other than a
                    // BulkPaymentView comes back, the cast throws and the outer catch logs it.
                    view = (BulkPaymentView)Core.MainForm.Instance.ManifestForm(
                                "Calmelix.Modules.Bill.BulkPaymentView", "Calmelix.Modules.Bill", false, true, null);

                    view.Text = this.Text;

                    #region setup view

                    // The view tab loses requery, new, print preview and record navigation, so the
                    // dialog stays on the row passed in.
                    view.RemoveMethod("view", Core.TabBase.MethodType.Requery);
                    view.RemoveMethod("view", Core.TabBase.MethodType.New);
                    view.RemoveMethod("view", Core.TabBase.MethodType.PrintPreview);
                    view.RemoveMethod("view", Core.TabBase.MethodType.MoveNext);
                    view.RemoveMethod("view", Core.TabBase.MethodType.MovePrev);

                    view.ComboBoxFilter_Visible = false;
                    // The view does not save on closing; saving is left to this list's Save
                    // command.
                    view.SaveOnClosing = false;

                    view.DisplayOuterDataset(io.dataset, "group payments", GetCurrentFilter(), e.DataRow, this);

                    #endregion
                } finally {
                    // EndJob runs in finally so that it matches BeginJob even when setting up the
                    // view throws.
                    Core.Log.Instance.EndJob();
                }
                if (view != null) {
                    // The view is shown modally and closed after the dialog returns, then this
                    // form is repainted and its bubble help shown again.
                    ShowDialog(view, true);
                    view.Close();

                    this.Invalidate();
                    Core.BubbleHelp.Show(this);
                }
                
            } catch (Exception x) {
                Calmelix.Core.Log.Instance.HandleException(x);
            }
        }


        /// <summary>
        /// Add a row for a new incoming or outgoing payment.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void bulkTransactionList_InsertionRowSelector_DoubleClick(
                object sender,
                RowSelector_DoubleClickEventArgs e) {
            try {
                FinishEditing();

                // A null DataRow means the insertion row was clicked, so a new row is built.
                if (e.DataRow == null)
                {
                    DataRow row = io.dataset.Tables["group payments"].NewRow();
                    row["CUSTOMER_PARTNER_NAME"] = this.comboBoxFilter.Text; // use the current selected partner.
                    // For example, if the sequence returns 5, BILL_ID becomes 2147473652.
                    row["BILL_ID"] = 2147473647 + Core.DataPool.Instance.CSeq_Bill_ID_Next();

                    RowSelector_DoubleClickEventArgs e2;
                    if (e.GridControl.Name == "gridControlOutgoing")
                    {
                        row["BILL_DIRECTION"] = "OUTGOING";
                    }
                    else if (e.GridControl.Name == "gridControlIncoming")
                    {
                        row["BILL_DIRECTION"] = "INCOMING";
                    }
                    else
                    {
                        // For an unrecognized grid, the exception is caught below, and the row is
                        // never added because Add comes after this check.
                        throw new InvalidOperationException("Unknown grid control.");
                    }

                    // The row is added before the view opens, so the view finds it in the dataset
                    // it receives.
                    io.dataset.Tables["group payments"].Rows.Add(row);

                    e2 = new RowSelector_DoubleClickEventArgs(row, e.GridControl);


                    this.bulkTransactionList_RowSelector_DoubleClick(sender, e2);
                }
                else
                {
                    this.bulkTransactionList_RowSelector_DoubleClick(sender, e);
                }

            } catch (Exception x) {
                Calmelix.Core.Log.Instance.HandleException(x);
            } finally {
                // The cursor is reset even when opening the view fails.
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        /// <summary>
        /// Both insertion events go to the same handler, which tells the grids apart by
        /// e.GridControl.Name.
        /// </summary>
        private void csBulkTransactionList_Incoming_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e) {
            this.bulkTransactionList_InsertionRowSelector_DoubleClick(sender, e);
        }

        private void csBulkTransactionList_Outgoing_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e) {
            this.bulkTransactionList_InsertionRowSelector_DoubleClick(sender, e);
        }
    }
}
