/*
 * Provides a tabbed window, built on TabBase, that shows an item list and an editable item filter.
 * The constructor first attaches both controls to this tab and removes the view tab. It then
 * builds the "items" table schema and binds the filter and list to it. Finally it registers one
 * handler per tab and method type, so the base can dispatch requery, filter-change, print, digit,
 * export and filter save/new/copy/delete to the methods here or in the base. Requery on the list
 * tab ends in LoadDataSet, which wraps the base load in a logged job.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Modules.Bill.Controls;
using Calmelix.Core.Controls;


namespace Calmelix.Modules.Bill
{
	/// <summary>
	/// Summary description for ItemManager.
	/// </summary>
    
	public class ItemManager : Calmelix.Core.TabBase
	{
		public Calmelix.Modules.Bill.Controls.CSItemList2 theList;
        private CSItemFilter2 theFilter;
		private System.ComponentModel.Container components;

		/// <summary>
		/// InitializeComponent must run before Constructor, because Constructor dereferences
		/// theList and theFilter, which are created there. Any exception is handed to the log only
		/// when Log.Instance exists.
		/// </summary>
		public ItemManager()
		{
			try
			{
				InitializeComponent();
				Constructor();
			}
			catch (System.Exception ex)
			{
				if(Calmelix.Core.Log.Instance != null)
					Calmelix.Core.Log.Instance.HandleException(ex);
			}
		}

		
		public void Constructor()
		{
			try
			{
				theList.parentTabBase = this;
                theFilter.parentTabBase = this;

				// Requery-on-selection is switched off while the view tab is removed and then
				// switched back on. This keeps the removal from starting a requery through a tab
				// selection change.
				RequeryOnSelectedIndexChanged = false;
				RemoveTab(view);
				RequeryOnSelectedIndexChanged = true;
				
				// The schema for table "items", keyed by BILL_ITEM_ID, has to exist before
				// RegisterBindControls binds the filter and the list to that table.
				GenerateTableSchema("items","BILL_ITEM_ID","ITEMS");
                RegisterBindControls(theFilter, theList, null, "items", "ITEM_FILTER");

                // Handlers are keyed by tab index and method type. The list tab's index is looked
                // up both through tabs["list"] and through Tabs("list").
                AddMethod((Int32)tabs["list"], new EventHandler(LoadDataSet), Calmelix.Core.TabBase.MethodType.Requery);
                AddMethod((Int32)tabs["list"], new EventHandler(FilterChanged), Calmelix.Core.TabBase.MethodType.FilterChanged);
                AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), MethodType.PlusDigit);
                AddMethod(Tabs("list"), new EventHandler(SetCurrencyDigits), MethodType.MinusDigit);
                AddMethod(Tabs("list"), new EventHandler(Print), MethodType.Print);
                AddMethod(Tabs("list"), new EventHandler(PrintPreview), MethodType.PrintPreview);
                AddMethod(Tabs("list"), new EventHandler(ExportList), MethodType.Excel);

                AddMethod(Tabs("list"), new EventHandler(LoadDataSet), MethodType.Requery);

                // The filter tab gets its own set of handlers, covering requery, save, new, copy,
                // delete and filter change.
                AddMethod((Int32)tabs["filter"], new EventHandler(RequeryFilter), MethodType.Requery);
                AddMethod((Int32)tabs["filter"], new EventHandler(SaveFilter), MethodType.Save);
                AddMethod((Int32)tabs["filter"], new EventHandler(NewFilter), MethodType.New);
                AddMethod((Int32)tabs["filter"], new EventHandler(CopyFilter), MethodType.Copy);
                AddMethod((Int32)tabs["filter"], new EventHandler(DeleteFilter), MethodType.Delete);
                AddMethod((Int32)tabs["filter"], new EventHandler(FilterChanged), MethodType.FilterChanged);
				
				ConnectFilterControl();

				SetClientUIProperties(this.Name,false);
			}
			catch (System.Exception ex)
			{
				// Logging here is gated on MainForm.Instance rather than Log.Instance. The finally
				// block ends the job whether or not setup threw.
				if(Calmelix.Core.MainForm.Instance != null)
					Calmelix.Core.Log.Instance.HandleException(ex);
			}
			finally
			{
                if (Calmelix.Core.MainForm.Instance != null)
                    Calmelix.Core.Log.Instance.EndJob();
			}
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
        #region Public properties

		public int ItemsRowsCount
		{
            // Counts rows in the first table of io.dataset. If the dataset has no tables, indexing
            // Tables[0] throws.
            get { return io.dataset.Tables[0].Rows.Count; }
		}
        
        #endregion

		#region Events

		protected override void FinishEditing()
		{
            // The filter is committed before the list.
            theFilter.FinishEditing();
            theList.FinishEditing();
        }

		protected override void BeginInit()
		{
			theList.BeginInit();
		}

		
		protected override void EndInit()
		{
			theList.EndInit();
		}
		
		//intercepts the closing event ... 
		protected override bool OnTabBaseClosing()
		{
			// Returns true unconditionally, so this override adds no closing condition.
			return true;
		}

		//intercepts the re-opening of the form ... 
		protected override bool OnTabBaseLoad()
		{
			// Only the currently selected tab is requeried, and only when RequeryOnLoad is set.
			if(RequeryOnLoad)
				InvokeMethod(Tabs(tabControl.SelectedTab.Name),TabBase.MethodType.Requery);
			return true;
		}
		#endregion
		
		#region Misc functions

		public override void LoadDataSet(object sender, EventArgs e)
		{
			try
			{
				// The job opened here is always ended in finally. A load error goes to the log
				// instead of propagating to the caller.
				Calmelix.Core.Log.Instance.BeginJob("Loading items...");				
				base.LoadDataSet(sender, e);
                BubbleHelp.Show(this);
			}
			catch (System.Exception ex)
			{
				Calmelix.Core.Log.Instance.HandleException(ex);
			}
			finally
			{
				Calmelix.Core.Log.Instance.EndJob();
			}
		}

		/// <summary>
		/// Prints the control.
		/// </summary>
		public void Print(object sender, EventArgs e)
		{
			theList.Print();
		}
		/// <summary>
		/// Print preview of the control.
		/// </summary>
		public void PrintPreview(object sender, EventArgs e)
		{
			theList.PrintPreview();
		}

        private void SetCurrencyDigits(object sender, EventArgs e)
        {
            theList.SetCurrencyDigits();
        }

		private void ExportList(object sender, EventArgs e)
		{
			// Nothing is exported when there is no current filter. Otherwise the filter's name is
			// passed to Export2Excel.
			Calmelix.Core.Filter f = GetCurrentFilter();
			if(f!=null)
				theList.Export2Excel(f.FilterName);
		}

		#endregion

		#region Windows form designer section
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemManager));
            this.theList = new Calmelix.Modules.Bill.Controls.CSItemList2();
            this.theFilter = new Calmelix.Modules.Bill.Controls.CSItemFilter2();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();

            this.list.Controls.Add(this.theList);
            this.list.Size = new System.Drawing.Size(780, 536);
            //
            // list
            //
            this.list.Text = "Cikk Lista";
            this.list.UseVisualStyleBackColor = true;
            this.comboBoxFilter.Text = "";
            this.view.Size = new System.Drawing.Size(780, 536);
            this.view.UseVisualStyleBackColor = true;
            this.labelFilter.Text = "Az Ön Cikk Szűrői -->";
            this.buttonRestore.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
            this.filter.Controls.Add(this.theFilter);
            this.filter.Text = "Aktív Cikk Szűrő";
            this.filter.UseVisualStyleBackColor = true;

            this.theList.DataSet = null;
            this.theList.DataTable = null;
            this.theList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.theList.Location = new System.Drawing.Point(0, 0);
            this.theList.Name = "theList";
            this.theList.ReadOnly = false;
            this.theList.SelectedClinetView = null;
            this.theList.Size = new System.Drawing.Size(780, 536);
            this.theList.TabIndex = 0;
            this.theList.VisibleAndRemove = false;

            this.theFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.theFilter.Filter = null;
            this.theFilter.Location = new System.Drawing.Point(0, 0);
            this.theFilter.Name = "theFilter";
            this.theFilter.Size = new System.Drawing.Size(736, 492);
            this.theFilter.SplitterEnabled = true;
            this.theFilter.SplitterPosition = 290;
            this.theFilter.TabIndex = 0;
            this.theFilter.VisibleAndRemove = true;

            // 
            // ItemManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ItemManager";
            this.Text = "Raktár menedzser";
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
