/*
 * Builds a Windows Forms tab for bills on top of BillManagerBase, combining a filter panel, a bill
 * list and a single-bill view. The constructor first creates the child controls, then links each
 * one back to this tab and registers all three as bound controls under fixed keys. It then maps
 * toolbar method types to handlers separately for the "view" and "list" tabs. Loading, saving and
 * navigation come from base handlers. The overrides here add small steps around them, such as
 * setting a project-change flag after a reload and storing expanded project ids on close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI;
using System.ComponentModel;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Bill.Controls;

namespace Calmelix.Modules.Bill
{
    public class BillManager : BillManagerBase
    {
        protected CSFinancialFilter2 financialFilter;
        public CSFinancialView financialView;
        protected CSBillsList financialList;

        private Container components = null;

        public BillManager()
        {
            try
            {
                // InitializeComponent must run first, because Constructor dereferences the
                // financialView, financialFilter and financialList fields that it creates.
                InitializeComponent();
                this.Constructor();
            }
            catch (Exception ex)
            {
                // Errors are logged only while MainForm.Instance exists; otherwise the exception
                // is swallowed and construction simply ends.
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
                // Each child control gets a reference to this tab before binding and handler
                // mapping run.
                financialView.ParentTabBase = this;

                financialFilter.parentTabBase = this;
                financialList.ParentTabBase = this;

                RegisterBindControls(financialFilter, financialList, financialView, "invoices", "FINANCIAL_BILL_FILTER");

                // Save is mapped on both tabs to the same SaveDataSet handler, just as Requery is
                // mapped on both to LoadDataSet.
                AddMethod(Tabs("view"), new EventHandler(this.SaveDataSet), MethodType.Save);
                AddMethod(Tabs("list"), new EventHandler(this.SaveDataSet), MethodType.Save);

                AddMethod(Tabs("view"), new EventHandler(this.LoadDataSet), MethodType.Requery);

                AddMethod(Tabs("view"), new EventHandler(this.NewBill), MethodType.New);
                AddMethod(Tabs("view"), new EventHandler(this.UndoBill), MethodType.Undo);
                AddMethod(Tabs("view"), new EventHandler(this.DeleteBill), MethodType.Delete);
                AddMethod(Tabs("view"), new EventHandler(this.CopyBill), MethodType.Copy);
                AddMethod(Tabs("view"), new EventHandler(this.MoveFirstBill), MethodType.MoveFirst);
                AddMethod(Tabs("view"), new EventHandler(this.MovePrevBill), MethodType.MovePrev);
                AddMethod(Tabs("view"), new EventHandler(this.MoveNextBill), MethodType.MoveNext);
                AddMethod(Tabs("view"), new EventHandler(this.MoveLastBill), MethodType.MoveLast);
                AddMethod(Tabs("view"), new EventHandler(this.FilterChanged), MethodType.FilterChanged);
                AddMethod(Tabs("view"), new EventHandler(this.CurrencyChanged), MethodType.CurrencyChanged);
                AddMethod(Tabs("view"), new EventHandler(PrintView), MethodType.Print);

                AddMethod(Tabs("list"), new EventHandler(this.LoadDataSet), MethodType.Requery);
                // MinusDigit and PlusDigit both go to the same SetCurrencyDigits handler.
                AddMethod(Tabs("list"), new EventHandler(this.SetCurrencyDigits), MethodType.MinusDigit);
                AddMethod(Tabs("list"), new EventHandler(this.SetCurrencyDigits), MethodType.PlusDigit);
                AddMethod(Tabs("list"), new EventHandler(this.FilterChanged), MethodType.FilterChanged);
                AddMethod(Tabs("list"), new EventHandler(this.CurrencyChanged), MethodType.CurrencyChanged);
                AddMethod(Tabs("list"), new EventHandler(this.Print), MethodType.Print);
                AddMethod(Tabs("list"), new EventHandler(PrintPreview), MethodType.PrintPreview);
                AddMethod(Tabs("list"), new EventHandler(this.ExportList), MethodType.Excel);
                // On the list tab, Delete goes to the list control's own OnDelete instead of a
                // method of this class.
                AddMethod(Tabs("list"), new EventHandler(this.financialList.OnDelete), MethodType.Delete);

                ConnectFilterControl();

                AddOnHover(this.Controls);

                // Runs the selected-tab handling once, after every method mapping has been
                // registered.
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
                    // EndJob sits in finally, so it runs after success and after failure alike,
                    // but only while the main form exists.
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

        protected override bool OnTabBaseClosing()
        {
            // The base result is discarded, so this override always lets the tab close.
            base.OnTabBaseClosing();

            // The expanded project ids of the view's project selector are copied into the shared
            // settings on close.
            Settings.Instance.ExpandedProjectIds = financialView.projectSelector.ExpandedProjectIds;
            return true;
        }

        public override void CustomizeControls()
        {
            // The new-invoice button is enabled only when the current currency equals this exact
            // literal; any other value disables it before the base customization runs.
            if (DataPool.Instance.CurrentCurrency == "Saját")
            {
                financialList.ButtonNewInvoice_Enable = true;
            }
            else
            {
                financialList.ButtonNewInvoice_Enable = false;
            }
            base.CustomizeControls();
        }

        public override void CurrencyChanged(object sender, EventArgs e)
        {
            base.CurrencyChanged(sender, e);
        }

        public override void LoadDataSet(object sender, EventArgs e)
        {
            try
            {
                base.LoadDataSet(sender, e);
                // The flag is set only when the base load returns normally. Unlike in the
                // constructor, errors here are logged without a MainForm check.
                financialView.projectIdChangeWarning = true;
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }


        protected override void financialList_InsertionRowSelector_Incoming_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            base.financialList_InsertionRowSelector_Incoming_DoubleClick(sender, e);
        }

        protected override void financialList_InsertionRowSelector_Outgoing_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            base.financialList_InsertionRowSelector_Outgoing_DoubleClick(sender, e);
        }

        protected override void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            base.financialList_RowSelector_DoubleClick(sender, e);
        }


        /// <summary>
        /// Incoming and outgoing plain row double-clicks share one handler, while each insertion
        /// row has its own handler.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(BillManager));
            this.financialList = new CSBillsList();
            this.financialView = new CSFinancialView();
            this.financialFilter = new CSFinancialFilter2();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();
            //
            // panel2
            //
            this.panel2.Controls.SetChildIndex(this.tabControl, 0);
            this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
            this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
            this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);

            //
            // list
            //
            this.list.Controls.Add(this.financialList);
            this.list.Size = new System.Drawing.Size(780, 536);
            this.list.Text = "Invoice List";
            //
            // comboBoxFilter
            //
            this.comboBoxFilter.Text = "";
            //
            // view
            //
            this.view.Controls.Add(this.financialView);
            this.view.Size = new System.Drawing.Size(780, 536);
            this.view.Text = "Single Invoice View";
            this.view.Controls.SetChildIndex(this.financialView, 0);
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
            this.financialList.Location = new System.Drawing.Point(0, 0);
            this.financialList.Name = "financialList";
            this.financialList.ReadOnly = false;
            this.financialList.SelectedClinetView = null;
            this.financialList.Size = new System.Drawing.Size(780, 536);
            this.financialList.TabIndex = 0;
            this.financialList.Incoming_InsertionRowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_InsertionRowSelector_Incoming_DoubleClick);
            this.financialList.Outgoing_RowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.financialList.Incoming_RowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.financialList.Outgoing_InsertionRowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_InsertionRowSelector_Outgoing_DoubleClick);
            // 
            // financialView
            // 
            this.financialView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialView.DoneButtonVisible = false;
            this.financialView.Location = new System.Drawing.Point(0, 0);
            this.financialView.Name = "financialView";
            this.financialView.ParentTabBase = null;
            this.financialView.Size = new System.Drawing.Size(780, 536);
            this.financialView.TabIndex = 0;
            // 
            // financialFilter
            // 
            this.financialFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialFilter.Filter = null;
            this.financialFilter.Location = new System.Drawing.Point(0, 0);
            this.financialFilter.Name = "financialFilter";
            this.financialFilter.Size = new System.Drawing.Size(786, 542);
            this.financialFilter.SplitterEnabled = true;
            this.financialFilter.SplitterPosition = 290;
            this.financialFilter.TabIndex = 1;
            this.financialFilter.VisibleAndRemove = true;
            // 
            // BillManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BillManager";
            this.Text = "Invoice Manager";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
