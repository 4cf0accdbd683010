/*
 * Sets up a form for entering new invoices. After the designer layout is built, Constructor routes
 * the view tab's commands to handlers, removes the filter and list tabs, and builds a temporary
 * FinancialFilter. It then opens one empty bill, optionally prefilled with a direction and a
 * partner name. GetCurrentFilter narrows that same filter, held in fF, to the bill IDs and company
 * IDs held in the InvoiceIO's inserted-ID collections. Constructor must run before
 * GetCurrentFilter, which dereferences fF.
 */
namespace Calmelix.Modules.Bill
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;

    using Calmelix.Core;

    using Calmelix.Core.Controls;
    using Calmelix.Modules.Bill.Controls;

    #endregion
    public class BillInsert2 : BillManagerBase
    {
        // containing instance variables
        private FinancialFilter fF;

        #region GUI Designer
        private System.ComponentModel.IContainer components;
        private Calmelix.Modules.Bill.Controls.CSFinancialView financialView;
        #endregion

        /// <summary>
        /// Optional prefills read by Constructor; String.Empty means the new bill's column is left
        /// as NewBill created it.
        /// </summary>
        private String newBillDirection = String.Empty;
        private String newPartner = String.Empty;

        /// <summary>
        /// The direction is stored before Constructor runs because Constructor reads
        /// newBillDirection when prefilling; a non-string argument makes the cast throw, and that
        /// exception is logged only when MainForm.Instance exists, otherwise it is dropped.
        /// </summary>
        public BillInsert2(object _newBillDirection)
        {
            try
            {
                this.newBillDirection = (string)_newBillDirection;
                InitializeComponent();
                Constructor();
            }
            catch (Exception exc)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(exc);
                }
            }
        }

        /// <summary>
        /// Same as the one-argument form, plus a partner name that Constructor writes into
        /// CUSTOMER_PARTNER_NAME.
        /// </summary>
        public BillInsert2(object _newBillDirection, object _newPartner)
        {
            try
            {
                this.newBillDirection = (string)_newBillDirection;
                this.newPartner = (string)_newPartner;
                InitializeComponent();
                Constructor();
            }
            catch (Exception exc)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(exc);
                }
            }
        }

        /// <summary>
        /// Leaves both prefills empty, so the new bill keeps the direction and partner it was
        /// created with.
        /// </summary>
        public BillInsert2()
        {
            try
            {
                InitializeComponent();
                Constructor();
            }
            catch (Exception exc)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(exc);
                }
            }
        }

        private void Constructor()
        {
            try
            {
                // Replaces the null that InitializeComponent assigns, which is why this must come
                // after the designer step.
                this.financialView.ParentTabBase = this;

                RegisterBindControls(null, null, this.financialView, "invoices", "");

                // Each command of the view tab is bound to one handler; for example the Save
                // command calls SaveDataSet and Requery calls LoadDataSet.
                AddMethod(Tabs("view"), new EventHandler(SaveDataSet), TabBase.MethodType.Save);
                AddMethod(Tabs("view"), new EventHandler(LoadDataSet), TabBase.MethodType.Requery);
                AddMethod(Tabs("view"), new EventHandler(NewBill), TabBase.MethodType.New);
                AddMethod(Tabs("view"), new EventHandler(UndoBill), TabBase.MethodType.Undo);
                AddMethod(Tabs("view"), new EventHandler(DeleteBill), TabBase.MethodType.Delete);
                AddMethod(Tabs("view"), new EventHandler(CopyBill), TabBase.MethodType.Copy);
                AddMethod(Tabs("view"), new EventHandler(MoveFirstBill), TabBase.MethodType.MoveFirst);
                AddMethod(Tabs("view"), new EventHandler(MovePrevBill), TabBase.MethodType.MovePrev);
                AddMethod(Tabs("view"), new EventHandler(MoveNextBill), TabBase.MethodType.MoveNext);
                AddMethod(Tabs("view"), new EventHandler(MoveLastBill), TabBase.MethodType.MoveLast);
                AddMethod(Tabs("view"), new EventHandler(FilterChanged), TabBase.MethodType.FilterChanged);
                AddMethod(Tabs("view"), new EventHandler(CurrencyChanged), TabBase.MethodType.CurrencyChanged);
                AddMethod(Tabs("view"), new EventHandler(PrintView), TabBase.MethodType.Print);

                // Automatic requeries are switched off and only the view tab is kept; the filter
                // combo is hidden because the filter comes from fF rather than from the user.
                this.RequeryOnSelectedIndexChanged = false;
                this.RequeryOnLoad = false;
                RemoveTab("filter");
                RemoveTab("list");
                this.ComboBoxFilter_Visible = false;
                DisableControl("view", Core.TabBase.MethodType.CurrencyChanged);
                DisableControl("list", Core.TabBase.MethodType.CurrencyChanged);

                this.Name = "BillManager";
                // Specifies label-behavior on the form
                this.AddOnHover(this.Controls);
                this.view.Text = Log.Instance.GetClientMessage("New Invoice");
                this.Text = Log.Instance.GetClientMessage("New Invoice");

                // Prepare a (temporary, unsaved) filter that shows ALL new bills ever inserted on this form
                this.fF = (FinancialFilter)Filter.New("FINANCIAL_BILL_FILTER", false);
                this.fF.Temporary = true;
                this.fF.FinancialFilterType = "COMPANY"; // Added, 20110704
                // Name the filter
                this.fF.FilterName = "Temporary filter for invoices on the 'New Invoice' form";
                // Create the filter condition and apply it
                ((InvoiceIO)this.io).insertedNewIDs4Company.Add(0);  // this is the only ID that none of the inserted new bills can ever have, so it is safe to rely on NO_RESULTS. 
                // The company list passed here is the io's own collection with 0 just added, and
                // GetCurrentFilter passes that same collection again, so the condition follows
                // whatever it holds at each call; every construction adds one more 0 to it.
                this.fF.SetListCondition("COMPANY_ID", ((InvoiceIO)this.io).insertedNewIDs4Company, ((InvoiceIO)this.io).insertedNewIDs4Company, "N");  // Added, 20110704
                // Match filter string
                this.fF.MatchLabels();
                // Create and show a new, empty Bill
                NewBill(this, EventArgs.Empty);
                // 20091007: Changed from "deprecated" to "not quite functional solution", as we have a test customer who needs to use this form.
                // In it's present state, the form is NOT meant to be used with external parties, only for internal reference.
                bool modified = false;
                // NewBill has already run, so CurrentRow is the fresh bill; for example a
                // direction with no partner sets only BILL_DIRECTION and still triggers
                // Position_Changed, while no prefills skip the refresh entirely.
                if (newBillDirection != String.Empty)
                {
                    this.financialView.CurrentRow["BILL_DIRECTION"] = newBillDirection;
                    modified = true;
                }
                if (newPartner != String.Empty)
                {
                    this.financialView.CurrentRow["CUSTOMER_PARTNER_NAME"] = newPartner;
                    modified = true;
                }
                if (modified)
                {
                    // Update the view based on values we just changed.
                    this.financialView.Position_Changed(this, EventArgs.Empty);
                }
                // Runs last so that fF and the new bill both exist before the selection handling
                // asks for a filter.
                OnSelectedIndexChanged();  // This triggers FilterChanged...
            }
            catch (Exception exc)
            {
                // A failure anywhere in setup is logged only when MainForm.Instance is set;
                // otherwise the form keeps whatever state was reached before the exception.
                if (MainForm.Instance != null) { Log.Instance.HandleException(exc); }
            }
        }

        // Bas-class abstract implementation
        public override Filter GetCurrentFilter()
        {
            // Always filter finanicalbills inserted by calls to Save*Data*Set()
            ArrayList t_idAL = DataLayer.GetHashTableValues(((InvoiceIO)this.io).insertedNewIDs);
            // The BILL_ID list is built from the insertedNewIDs table through
            // DataLayer.GetHashTableValues, and the same list is passed for both list arguments;
            // for example after two saves it holds two IDs, and with no saves it is empty.
            this.fF.SetListCondition("BILL_ID", t_idAL, t_idAL, "N");
            this.fF.SetListCondition("COMPANY_ID", ((InvoiceIO)this.io).insertedNewIDs4Company, ((InvoiceIO)this.io).insertedNewIDs4Company, "N");  // Added, 20110704
            this.fF.MatchLabels();
            return this.fF;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is freed only on an explicit dispose, and only if it exists;
            // the base class is then disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: financialView fills the view tab and is moved to the front of its
        /// controls with its Done button hidden, and its ParentTabBase stays null until Constructor
        /// sets it.
        /// </summary>
        private void InitializeComponent()
        {
            this.financialView = new Calmelix.Modules.Bill.Controls.CSFinancialView();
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
            // list
            // 
            this.list.Text = "Invoice List";
            this.list.UseVisualStyleBackColor = true;
            // 
            // view
            // 
            this.view.Controls.Add(this.financialView);
            this.view.Text = "Single Invoice View";
            this.view.UseVisualStyleBackColor = true;
            this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
            this.view.Controls.SetChildIndex(this.financialView, 0);
            // 
            // toolRequery
            // 
            this.toolRequery.ToolTipText = "Show Text Description of Current Filter";
            // 
            // toolSave
            // 
            this.toolSave.ToolTipText = "Save Current Invoice Filter";
            // 
            // toolNew
            // 
            this.toolNew.ToolTipText = "Create New Invoice Filter";
            // 
            // toolCopy
            // 
            this.toolCopy.ToolTipText = "Copy Current Invoice Filter";
            // 
            // toolDelete
            // 
            this.toolDelete.ToolTipText = "Delete Current Invoice Filter";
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
            // filter
            // 
            this.filter.UseVisualStyleBackColor = true;
            // 
            // financialView
            // 
            this.financialView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.financialView.DoneButtonVisible = false;
            this.financialView.Location = new System.Drawing.Point(0, 0);
            this.financialView.Name = "financialView";
            this.financialView.ParentTabBase = null;
            this.financialView.Size = new System.Drawing.Size(736, 492);
            this.financialView.TabIndex = 1;
            // 
            // BillInsert2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = false;
            this.Location = new Point(0, 0);
            this.Name = "BillInsert2";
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
