/*
 * Shows planning variables in a grid and lets the user edit the filter that selects them, each on
 * its own tab. The constructor builds a VariableIO, adds a "variables" table shaped by the
 * VARIABLES/CORE client view to its dataset and binds the list to it. It then registers handlers
 * per tab with AddMethod, so the base class can route Save, Requery, Print and filter commands to
 * them. Loading stores the current filter on the table before calling io.LoadDataSet, bracketed by
 * the list's BeginInit and EndInit. Saving, loading and navigation first finish pending edits in
 * both controls.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Planning.Controls; 

namespace Calmelix.Modules.Planning
{
	/// <summary>
	/// Summary description for VariableManager.
	/// </summary>
	public class VariableManager : TabBase
	{
		/// <summary>
		/// Grid bound to io.dataset; it also receives this window as its parent tab base.
		/// </summary>
		protected CSVariableList variableList;
		/// <summary>
		/// Filter editor whose position is tracked through the binding manager kept for the filter
		/// tab.
		/// </summary>
		private CSVariableFilter2 variableFilter;
		private Container components;

        #region Constructors and finalizer

        public VariableManager()
		{
			//
			// Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must run after InitializeComponent, because it uses variableList and variableFilter,
            // which are created there.
            Constructor();
		}

        /// <summary>
        /// Any exception during setup is logged only when MainForm.Instance exists; otherwise it is
        /// swallowed, and setup stops at the failing step.
        /// </summary>
        public void Constructor()
        {
            try
            {
                io = new VariableIO();
                io.saveDataSetAcceptChangesByRow = false;

                variableList.parentTabBase = this;

                // a tabok kiépítése
                // NEM LEHET BUBBLE A BIND ELŐTT!!
                clientViews[Tabs("view")] = ClientViews.Instance.ClientViewCollection["VARIABLES", "CORE"];
                // The table is named "variables" because LoadDataSet later finds it by that name
                // to attach the filter.
                io.dataset.Tables.Add(clientViews[Tabs("view")].GenerateDataTableSchema("variables"));
                // The BILL_ID column must come from the generated schema, or setting the sort
                // throws and the rest of the setup is skipped.
                io.dataset.Tables[0].DefaultView.Sort = "BILL_ID";
                variableList.DataSet = io.dataset;
                // No binding manager is kept for the list tab; only the filter tab gets one here.
                bindingManagers[Tabs("list")] = null;
                bindingManagers[Tabs("filter")] = variableFilter.BindingContext[DataPool.Instance.VariableFilters];

                // a funkciók kiépítése
                AddMethod((int)tabs["list"], new EventHandler(SetCurrencyDigits), MethodType.PlusDigit);
                // PlusDigit and MinusDigit both map to SetCurrencyDigits, which ignores its
                // arguments, so the list control itself decides how the digits change.
                AddMethod((int)tabs["list"], new EventHandler(SetCurrencyDigits), MethodType.MinusDigit);
                AddMethod((int)tabs["list"], new EventHandler(SaveDataSet), MethodType.Save);
                AddMethod((int)tabs["list"], new EventHandler(FilterChanged), MethodType.FilterChanged);
                AddMethod((int)tabs["list"], new EventHandler(Print), MethodType.Print);
                AddMethod((int)tabs["list"], new EventHandler(PrintPreview), MethodType.PrintPreview);

                AddMethod((int)tabs["filter"], new EventHandler(RequeryFilter), MethodType.Requery);
                AddMethod((int)tabs["filter"], new EventHandler(SaveFilter), MethodType.Save);
                AddMethod((int)tabs["filter"], new EventHandler(NewFilter), MethodType.New);
                AddMethod((int)tabs["filter"], new EventHandler(CopyFilter), MethodType.Copy);
                AddMethod((int)tabs["filter"], new EventHandler(DeleteFilter), MethodType.Delete);
                AddMethod((int)tabs["filter"], new EventHandler(FilterChanged), MethodType.FilterChanged);

                // Requery on either tab reloads the whole dataset through LoadDataSet.
                AddMethod((int)tabs["view"], new EventHandler(LoadDataSet), MethodType.Requery);
                AddMethod((int)tabs["list"], new EventHandler(LoadDataSet), MethodType.Requery);

                // all tabs
                AddMethod((int)tabs["view"], new EventHandler(SaveDataSet), MethodType.Save);
                AddMethod((int)tabs["list"], new EventHandler(SaveDataSet), MethodType.Save);

                // connecting the control filter to the list control
                base.ConnectFilterControl(variableFilter, variableList, "NATURAL_BILL_FILTER");
                
                // Client UI properties
                // form type must be written in the PropertyStorage.xml file
                SetClientUIProperties("VariableManager", false);

                // view tab eltávolítása
                RemoveTab("view");
            }
            catch (Exception Error)
            {
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException(Error);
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
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion


        public override void CopyEvent(object sender, EventArgs e)
        {
            // On the view tab, Copy is routed through the handlers registered with AddMethod, and
            // the controls are then refreshed; other tabs use the base behaviour.
            if (tabControl.SelectedTab.Name == "view")
            {
                this.InvokeMethod(Tabs(tabControl.SelectedTab.Name), MethodType.Copy);
                CustomizeControls();
            }
            else
            {
                base.CopyEvent(sender, e);
            }
        }

        public override void NewEvent(object sender, EventArgs e)
        {
            // Same routing as CopyEvent, for the New command.
            if (tabControl.SelectedTab.Name == "view")
            {
                this.InvokeMethod(Tabs(tabControl.SelectedTab.Name), MethodType.New);
                CustomizeControls();
            }
            else
            {
                base.NewEvent(sender, e);
            }
        }

        #region Public and Protected methods
        /// <summary>
        /// Commits pending edits in the filter control first, then the list, so loads and saves see
        /// the latest values.
        /// </summary>
        protected override void FinishEditing()
        {
            variableFilter.FinishEditing();
            variableList.FinishEditing();
        }

        /// <summary>
        /// Forwarded to the list so that LoadDataSet can pause it while the dataset is refilled.
        /// </summary>
        protected override void BeginInit()
        {
            variableList.BeginInit();
        }

        protected override void EndInit()
        {
            variableList.EndInit();
        }

        /// <summary>
        /// Saves only when saveOnClosing is set, then stores the filter's expanded project ids in
        /// Settings; it always returns true, so closing is never blocked here.
        /// </summary>
        protected override bool OnTabBaseClosing()
        {
            if (saveOnClosing)
            {
                SaveDataSet(this, new EventArgs()); 
            }
            // Kinyitott projektek tárolása
            Settings.Instance.ExpandedProjectIds = variableFilter.projectSelector.ExpandedProjectIds;
            return true;
        }

        /// <summary>
        /// Requeries whichever tab is selected at load time, only when RequeryOnLoad is set.
        /// </summary>
        protected override bool OnTabBaseLoad()
        {
            if (this.RequeryOnLoad)
            {
                this.InvokeMethod(Tabs(tabControl.SelectedTab.Name), MethodType.Requery);
            }
            return true;
        }

        public override void GetScreenCoordinateOf(string pointName)
        {
            // The point name is normalised first; on the list tab the grid is also asked for its
            // coordinate.
            pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);
            base.GetScreenCoordinateOf(pointName);

            switch (tabControl.SelectedTab.Name)
            {
                case "list":
                    variableList.GetScreenCoordinateOf(pointName);
                    break;
            }
        }

        public override void LoadDataSet(object sender, EventArgs e)
        {
            try
            {
                // Paired with the EndJob in the finally block, so the job closes even when loading
                // fails.
                Log.Instance.BeginJob("Planning-00048379"); //Planning.VariableManager.LoadDataSet.TotalTime.RunTime01

                // Default filter megjelölése, hogy az adatbázisban értelmezni tudja
                io.dataset.Tables["variables"].ExtendedProperties.Remove("FILTER");
                // The old value is removed before Add, because Add on ExtendedProperties throws on
                // a duplicate key, while Remove on a missing key does nothing.
                io.dataset.Tables["variables"].ExtendedProperties.Add("FILTER", GetCurrentFilter());

                this.FinishEditing();
                this.BeginInit();
                // The inner finally makes sure EndInit runs even if the load throws; the exception
                // still reaches the outer catch and is logged.
                try
                {
                    io.LoadDataSet(sender, e);
                }
                finally
                {
                    this.EndInit();
                }
                // Bubble help is shown only after a load that did not throw.
                BubbleHelp.Show(this);
            }
            catch (Exception Error)
            {
                Log.Instance.HandleException(Error);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }

        public override void SaveDataSet(object sender, EventArgs e)
        {
            try
            {
                FinishEditing();
                // The result of io.SaveDataSet, given the TabBaseClosing flag, sets
                // TabBaseClosingCancel.
                TabBaseClosingCancel = io.SaveDataSet(TabBaseClosing);
            }
            catch (Exception Error)
            {
                Log.Instance.HandleException(Error, this);
                Log.Instance.EndJob();
            }
        }

        public void PrintView(object sender, EventArgs e)
        {
        }
		#endregion


		#region Events for the view tab
        protected void NewBill(object sender, EventArgs e)
        {
            FinishEditing();
        }

        private void CopyBill(object sender, EventArgs e)
        {
            FinishEditing();
        }

        private void DeleteBill(object sender, EventArgs e)
        {
            FinishEditing();
        }

        private void UndoBill(object sender, EventArgs e)
        {
            // The current BubbleHelp state is kept and restored in finally, so help stays off only
            // while edits are finished, even if FinishEditing throws.
            bool saveEnabled = BubbleHelp.Enabled;
            BubbleHelp.Enabled = false;
            try
            {
                FinishEditing();
            }
            finally
            {
                BubbleHelp.Enabled = saveEnabled;
            }
        }

        private void MoveFirstBill(object sender, EventArgs e)
        {
            FinishEditing();
            // Each move finishes edits first, so the current record is committed before the
            // position changes.
            bindingManagers[Tabs("view")].Position = 0;
        }

        private void MovePrevBill(object sender, EventArgs e)
        {
            FinishEditing();
            bindingManagers[Tabs("view")].Position--;
        }

        private void MoveNextBill(object sender, EventArgs e)
        {
            FinishEditing();
            bindingManagers[Tabs("view")].Position++;
        }
        private void MoveLastBill(object sender, EventArgs e)
        {
            FinishEditing();
            // The last index is Count - 1; for example, 10 rows give position 9.
            bindingManagers[Tabs("view")].Position = bindingManagers[Tabs("view")].Count - 1;
        }
		#endregion


        #region Events for the list tab
        public void Print(object sender, EventArgs e)
        {
            variableList.Print();
        }

        public void PrintPreview(object sender, EventArgs e)
        {
            variableList.PrintPreview();
        }

        private void SetCurrencyDigits(object sender, EventArgs e)
        {
            // The list control changes the number of displayed currency digits itself.
            this.variableList.SetCurrencyDigits();
        }

        private void ExportList(object sender, System.EventArgs e)
        {
            // Export happens only when a current filter exists, and its FilterName is passed to
            // the Excel export; a null filter does nothing.
            Filter filter = GetCurrentFilter();
            if (filter != null)
            {
                variableList.Export2Excel(filter.FilterName);
            }

        }
        #endregion


        #region Infó layer

        protected virtual void variableList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
        {
        }

        private void financialList_CurrentRowChanged(object sender, RowSelector_DoubleClickEventArgs e)
        {
            if (tabControl.SelectedTab.Name == "list")
            {
            }
        }

        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariableManager));
            this.variableList = new Calmelix.Core.Controls.CSVariableList();
            this.variableFilter = new Calmelix.Modules.Planning.Controls.CSVariableFilter2();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Controls.Add(this.variableList);
            this.list.Size = new System.Drawing.Size(736, 492);
            this.list.Text = "Változó lista";
            this.list.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Size = new System.Drawing.Size(736, 492);
            this.view.Text = "Változók egyesével";
            this.view.UseVisualStyleBackColor = true;
            // 
            // labelFilter
            // 
            this.labelFilter.Text = "Az Ön változó szűröi -->";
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
            this.filter.Controls.Add(this.variableFilter);
            this.filter.Text = "Aktív változó szűrő";
            this.filter.UseVisualStyleBackColor = true;
            // 
            // variableList
            // 
            this.variableList.DataSet = null;
            this.variableList.DataTable = null;
            this.variableList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variableList.HasMoveButton = false;
            this.variableList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.variableList.Location = new System.Drawing.Point(0, 0);
            this.variableList.Name = "variableList";
            this.variableList.ReadOnly = false;
            this.variableList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.variableList.SelectedClinetView = null;
            this.variableList.Size = new System.Drawing.Size(736, 492);
            this.variableList.TabIndex = 1;
            this.variableList.VisibleAndRemove = false;
            // 
            // variableFilter
            // 
            this.variableFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variableFilter.Filter = null;
            this.variableFilter.Location = new System.Drawing.Point(0, 0);
            this.variableFilter.Name = "variableFilter";
            this.variableFilter.Size = new System.Drawing.Size(736, 492);
            this.variableFilter.SplitterEnabled = true;
            this.variableFilter.SplitterPosition = 290;
            this.variableFilter.TabIndex = 0;
            this.variableFilter.VisibleAndRemove = false;
            // 
            // VariableManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "VariableManager";
            this.Text = "Változó Menedzser";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
