/*
 * A journal form over the "transactions" data, built on JournalManagerBase with filter, list and
 * single-view tabs. The constructor runs InitializeComponent to create the three controls, then
 * Constructor links each control back to the form, registers them as the filter, list and view for
 * binding, and maps toolbar method types to handlers per tab. LoadDataSet wraps the base load and
 * re-arms the project-change warning on the view afterward. On closing, the expanded project IDs
 * are written to Settings, and double-clicks raised by the list are routed to base handlers.
 */
namespace Calmelix.Modules.Bill
{
    #region Using Directives

    using System;
    using Calmelix.Core;
    using Calmelix.Core.Controls;
    using Calmelix.Modules.Bill.Controls;

    #endregion Using Directives

    /// <summary>
    /// Summary description for JournalManager.
    /// </summary>
    public class JournalManager : Calmelix.Modules.Bill.JournalManagerBase
    {
        #region Controls
        /// <summary>
        /// Placed on the filter tab and registered for binding under the "ACCOUNT_FILTER" name.
        /// </summary>
        protected CSAccountFilter accountFilter;
        /// <summary>
        /// Shown on the view tab; its projectSelector supplies the expanded project IDs saved on
        /// closing.
        /// </summary>
        public CSJournalView transactionView;
        /// <summary>
        /// Shown on the list tab; its four double-click events are wired to this form in
        /// InitializeComponent.
        /// </summary>
        public CSJournalList transactionList; 
        #endregion
        
        #region Windows Form Designer Code

        private System.ComponentModel.Container components;
        #endregion

        /// <summary>
        /// If setup fails, the exception is logged only when Log.Instance exists, and the form
        /// still opens.
        /// </summary>
        public JournalManager()
        {
            try
            {
                // The order matters: Constructor dereferences the controls created here, so
                // running it first would throw a NullReferenceException.
                InitializeComponent();
                Constructor();
            }
            catch (Exception exc)
            {
                // Constructor catches its own exceptions, so this catch mostly sees failures from
                // InitializeComponent. It checks Log.Instance, not MainForm.Instance as
                // Constructor does.
                if (Log.Instance != null) { Log.Instance.HandleException(exc); }
            }
        }

        /// <summary>
        /// kontruktor, va.int. a Windows űrlap tervezőhöz
        /// </summary>
        public void Constructor()
        {
            try
            {
                // Each control gets a reference back to this form before binding is registered.
                // The view uses the ParentTabBase property, while the filter and list use
                // parentTabBase.
                this.transactionView.ParentTabBase = this;
                this.accountFilter.parentTabBase = this;
                this.transactionList.parentTabBase = this;

                // Hinting which controls are connected
                RegisterBindControls(accountFilter, transactionList, transactionView, "transactions", "ACCOUNT_FILTER");

                // Register view buttons
                AddMethod(Tabs("view"), new EventHandler(SaveDataSet), TabBase.MethodType.Save);
                // Both the view and list tabs save through the same SaveDataSet handler, so edits
                // made on either tab go through one save.
                AddMethod(Tabs("list"), new EventHandler(SaveDataSet), TabBase.MethodType.Save);

                AddMethod(Tabs("view"), new EventHandler(LoadDataSet), TabBase.MethodType.Requery);
                AddMethod(Tabs("view"), new EventHandler(NewBill), TabBase.MethodType.New);
                AddMethod(Tabs("view"), new EventHandler(UndoBill), TabBase.MethodType.Undo);
                AddMethod(Tabs("view"), new EventHandler(DeleteBill), TabBase.MethodType.Delete);
                AddMethod(Tabs("view"), new EventHandler(CopyBill), TabBase.MethodType.Copy);
                AddMethod(Tabs("view"), new EventHandler(MoveFirstBill), TabBase.MethodType.MoveFirst);
                AddMethod(Tabs("view"), new EventHandler(MovePrevBill), TabBase.MethodType.MovePrev);
                AddMethod(Tabs("view"), new EventHandler(MoveNextBill), TabBase.MethodType.MoveNext);
                AddMethod(Tabs("view"), new EventHandler(MoveLastBill), TabBase.MethodType.MoveLast);
                // FilterChanged is registered on both the view and the list tabs, so a filter
                // change reaches the handler whichever tab is active.
                AddMethod(Tabs("view"), new EventHandler(FilterChanged), TabBase.MethodType.FilterChanged);
                AddMethod(Tabs("view"), new EventHandler(LoadDataSet), TabBase.MethodType.Requery);

                // Register list buttons
                AddMethod(Tabs("list"), new EventHandler(LoadDataSet), TabBase.MethodType.Requery);
                // One handler serves both digit modes and tells them apart through the method type
                // or the sender.
                AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), TabBase.MethodType.MinusDigit);
                AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), TabBase.MethodType.PlusDigit);
                AddMethod(Tabs("list"), new EventHandler(FilterChanged), TabBase.MethodType.FilterChanged);
                AddMethod(Tabs("list"), new EventHandler(LoadDataSet), TabBase.MethodType.Requery);
                // Print, print preview and Excel export are registered only on the list tab, so
                // they are not mapped for the view tab.
                AddMethod(Tabs("list"), new EventHandler(Print), TabBase.MethodType.Print);
                AddMethod(Tabs("list"), new EventHandler(PrintPreview), TabBase.MethodType.PrintPreview);
                AddMethod(Tabs("list"), new EventHandler(ExportList), TabBase.MethodType.Excel);
                // Deleting on the list tab goes to the list control itself, not to DeleteBill as
                // on the view tab.
                AddMethod(Tabs("list"), new EventHandler(transactionList.OnDelete), TabBase.MethodType.Delete);

                // This runs after RegisterBindControls has named accountFilter as the filter
                // control and after every tab method is registered.
                ConnectFilterControl();

                // Client UI properties are applied last, under the "JournalManager" key, once all
                // controls and methods exist.
                SetClientUIProperties("JournalManager", false);
            }
            catch (Exception exc)
            {
                // When MainForm.Instance is null, the exception is dropped without logging and the
                // form is left partly set up.
                if (MainForm.Instance != null) { Log.Instance.HandleException(exc); }
            }
            finally
            {
                // EndJob runs in finally, so the busy state is always closed even if setup throws.
                // Like the other logging here, it runs only when MainForm.Instance exists.
                if (MainForm.Instance != null) { Log.Instance.EndJob(); }
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not when
            // finalizing, and only if it was created.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The base load runs first. The project-change warning is then switched back on after each
        /// reload.
        /// </summary>
        public override void LoadDataSet(object sender, EventArgs e)
        {
            try
            {
                base.LoadDataSet(sender, e);
                // This line is skipped if the base load throws, so the warning flag is re-armed
                // only after a load that succeeds.
                this.transactionView.projectIdChangeWarning = true;
            }
            catch (Exception exc)
            {
                Log.Instance.HandleException(exc);
            }
            finally
            {
                // Unlike in Constructor, Log.Instance is used here without a null check.
                Log.Instance.EndJob();
            }
        }

        /// <summary>
        /// The base result is ignored and closing is always allowed. Expanded projects are saved to
        /// settings so they can be restored later.
        /// </summary>
        protected override bool OnTabBaseClosing()
        {
            // The base method still runs for its side effects, but its return value does not
            // affect the result here.
            base.OnTabBaseClosing();

            // Store expanded projects
            Settings.Instance.ExpandedProjectIds = this.transactionView.projectSelector.ExpandedProjectIds;

            // Returning true means this form never cancels its own closing.
            return true;
        }

        protected override void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            // Both the Incoming and Outgoing RowSelector double-click events are wired to this
            // override, which only forwards to the base handler.
            base.financialList_RowSelector_DoubleClick(sender, e);
        }

        /// <summary>
        /// Incoming and outgoing insertion-row double-clicks both go to the same base handler.
        /// </summary>
        protected override void transactionList_Incoming_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            base.financialList_InsertionRowSelector_DoubleClick(sender, e);
        }

        /// <summary>
        /// Wired to the list's Outgoing_InsertionRowSelector_DoubleClick event in
        /// InitializeComponent.
        /// </summary>
        protected override void transactionList_Outgoing_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
            base.financialList_InsertionRowSelector_DoubleClick(sender, e);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// Do not change the contents of this method in the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalManager));
            this.transactionList = new Calmelix.Modules.Bill.Controls.CSJournalList();
            this.transactionView = new Calmelix.Modules.Bill.Controls.CSJournalView();
            this.accountFilter = new Calmelix.Modules.Bill.Controls.CSAccountFilter();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();
            //
            // list
            //
            this.list.Controls.Add(this.transactionList);
            this.list.Text = "Tranzakció lista";
            this.list.UseVisualStyleBackColor = true;
            //
            // comboBoxFilter
            //
            this.comboBoxFilter.Text = "";
            //
            // view
            //
            this.view.Controls.Add(this.transactionView);
            this.view.Text = "Tranzakciók egyesével";
            this.view.UseVisualStyleBackColor = true;
            this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
            this.view.Controls.SetChildIndex(this.transactionView, 0);
            // 
            // labelFilter
            // 
            this.labelFilter.Text = "Az Ön tranzakció szűröi -->";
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
            this.filter.Controls.Add(this.accountFilter);
            this.filter.Text = "Aktív tranzakció szűrő";
            this.filter.UseVisualStyleBackColor = true;
            // 
            // transactionList
            // 
            this.transactionList.DataSet = null;
            this.transactionList.DataTable = null;
            this.transactionList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transactionList.HasMoveButton = false;
            this.transactionList.Location = new System.Drawing.Point(0, 0);
            this.transactionList.Name = "transactionList";
            this.transactionList.ReadOnly = false;
            this.transactionList.SelectedClinetView = null;
            this.transactionList.Size = new System.Drawing.Size(736, 492);
            this.transactionList.TabIndex = 0;
            this.transactionList.VisibleAndRemove = true;
            this.transactionList.Incoming_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.transactionList_Incoming_InsertionRowSelector_DoubleClick);
            this.transactionList.Outgoing_RowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.transactionList.Incoming_RowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.financialList_RowSelector_DoubleClick);
            this.transactionList.Outgoing_InsertionRowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.transactionList_Outgoing_InsertionRowSelector_DoubleClick);
            // 
            // transactionView
            // 
            this.transactionView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transactionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transactionView.Location = new System.Drawing.Point(0, 0);
            this.transactionView.Name = "transactionView";
            this.transactionView.ParentTabBase = null;
            this.transactionView.Size = new System.Drawing.Size(736, 492);
            this.transactionView.TabIndex = 0;
            // 
            // accountFilter
            // 
            this.accountFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountFilter.Filter = null;
            this.accountFilter.Location = new System.Drawing.Point(0, 0);
            this.accountFilter.Name = "accountFilter";
            this.accountFilter.Size = new System.Drawing.Size(736, 492);
            this.accountFilter.SplitterEnabled = true;
            this.accountFilter.SplitterPosition = 290;
            this.accountFilter.TabIndex = 1;
            this.accountFilter.VisibleAndRemove = false;
            // 
            // JournalManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "JournalManager";
            this.Text = "Tranzakció Menedzser";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
