/*
 * Builds the plain invoice list on BillManagerBase. A filter tab and a list tab are bound together
 * under the "invoices" table and FINANCIAL_BILL_FILTER, and the view tab is removed. Constructor
 * wires the list tab's commands (save, requery, digits, filter and currency changes, print,
 * export, delete) to handlers, the delete going to the list control's own OnDelete.
 * Double-clicking a row opens BillView2 as a modal dialog on this list's data set, so edits there
 * land in the list. Errors while building are logged only when MainForm.Instance exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Bill.Controls;

namespace Calmelix.Modules.Bill
{
    /// <summary>
    /// The plain invoice list: a filter tab and an invoice list tab. An invoice is opened in a
    /// BillView2 dialog on the list's own data.
    /// </summary>
    public class BillList2 : BillManagerBase
    {
        protected CSFinancialFilter2 financialFilter;
        protected CSBillsList financialList;

        private Container components = null;

        public BillList2()
        {
            try
            {
                InitializeComponent();
                // Runs after InitializeComponent because it uses the filter and list controls
                // created there.
                this.Constructor();
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex);
                }
            }
        }

        public void Constructor()
        {
            try
            {
                financialFilter.parentTabBase = this;
                financialList.ParentTabBase = this;

                RegisterBindControls(financialFilter, financialList, null, "invoices", "FINANCIAL_BILL_FILTER");
                // Invoices open in a BillView2 dialog instead, so the view tab is removed.
                RemoveTab(this.view);

                AddMethod(Tabs("list"), new EventHandler(this.SaveDataSet), MethodType.Save);
                AddMethod(Tabs("list"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                // MinusDigit and PlusDigit share one handler, SetCurrencyDigits.
                AddMethod(Tabs("list"), new EventHandler(this.SetCurrencyDigits), MethodType.MinusDigit);
                AddMethod(Tabs("list"), new EventHandler(this.SetCurrencyDigits), MethodType.PlusDigit);
                AddMethod(Tabs("list"), new EventHandler(this.FilterChanged), MethodType.FilterChanged);
                AddMethod(Tabs("list"), new EventHandler(this.CurrencyChanged), MethodType.CurrencyChanged);
                AddMethod(Tabs("list"), new EventHandler(this.Print), MethodType.Print);
                AddMethod(Tabs("list"), new EventHandler(this.PrintPreview), MethodType.PrintPreview);
                AddMethod(Tabs("list"), new EventHandler(this.ExportList), MethodType.Excel);
                AddMethod(Tabs("list"), new EventHandler(this.financialList.OnDelete), MethodType.Delete);

                ConnectFilterControl();

                SetClientUIProperties("BillList2", false);
                AddOnHover(this.Controls);
                OnSelectedIndexChanged();
            }
            catch (Exception ex)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(ex);
                }
            }
            finally
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.EndJob();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Opens the invoice in a modal BillView2 on this list's data set; changes made there show
        /// in the list.
        /// </summary>
        protected override void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            BillView2 dlg = null;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    Log.Instance.BeginJob("Opening View...");
                    // Editing in the list is finished before the dialog takes over the same data
                    // set.
                    FinishEditing();
                    dlg = (BillView2)MainForm.Instance.ManifestForm("Calmelix.Modules.Bill.BillView2", "Calmelix.Modules.Bill", false, true, null);
                    // The dialog's data belong to this list, so its own Requery command is
                    // removed.
                    dlg.RemoveMethod("view", TabBase.MethodType.Requery);
                    dlg.Text = this.Text;
                    dlg.financialView.panelButtonBottom.Visible = true;
                    // Tree folded as the explorer does: beside it the partner box has no width when the invoice comes.
                    dlg.financialView.splitter1.SplitPosition = 0;
                    // e.DataRow is the invoice to show; passing this list as the TabBase links the
                    // dialog back to it.
                    dlg.DisplayOuterDataset(io.dataset, "invoices", GetCurrentFilter(), e.DataRow, (TabBase)this);
                }
                finally
                {
                    Log.Instance.EndJob();
                }

                // Skips the dialog when ManifestForm returned none; exceptions thrown while
                // opening go to the outer catch.
                if (dlg != null)
                {
                    ShowDialog(dlg, true);
                    dlg.Close();
                    this.Invalidate();
                    BubbleHelp.Show(this);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                // Restores the cursor even when opening or showing the dialog failed.
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Outgoing and incoming row double-clicks both go to
        /// financialList_RowSelector_DoubleClick; each insertion row has its own handler per
        /// direction.
        /// </summary>
        private void InitializeComponent()
        {
            this.financialList = new CSBillsList();
            this.financialFilter = new CSFinancialFilter2();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();
            //
            // list
            //
            this.list.Controls.Add(this.financialList);
            this.list.Text = "Invoice List";
            //
            // labelFilter
            //
            this.labelFilter.Text = "Invoice Filters -->";
            //
            // filter
            //
            this.filter.Controls.Add(this.financialFilter);
            this.filter.Text = "Invoice Filter";
            // 
            // financialList
            // 
            this.financialList.ButtonNewInvoice_Enable = true;
            this.financialList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialList.HasMoveButton = false;
            this.financialList.InsertNewProjectID = null;
            this.financialList.Name = "financialList";
            this.financialList.ReadOnly = false;
            this.financialList.SelectedClinetView = null;
            this.financialList.TabIndex = 0;
            this.financialList.Incoming_InsertionRowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_InsertionRowSelector_Incoming_DoubleClick);
            this.financialList.Outgoing_RowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.financialList.Incoming_RowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.financialList.Outgoing_InsertionRowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_InsertionRowSelector_Outgoing_DoubleClick);
            // 
            // financialFilter
            // 
            this.financialFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialFilter.Filter = null;
            this.financialFilter.Name = "financialFilter";
            this.financialFilter.SplitterEnabled = true;
            this.financialFilter.SplitterPosition = 290;
            this.financialFilter.TabIndex = 1;
            this.financialFilter.VisibleAndRemove = true;
            // 
            // BillList2
            // 
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Name = "BillList2";
            this.Text = "Invoice List";
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
