/*
 * Base tab for bill journals that keeps bills in the transactions table of io.dataset and
 * coordinates a filter editor, a list grid (csList4Filter) and a single-record view (csView).
 * Loads first stamp the current filter onto the transactions table and commit pending edits. They
 * then run the IO call between BeginInit and EndInit on the view and list, with EndInit in a
 * finally block. Toolbar and grid handlers mostly call FinishEditing and then forward to csView or
 * csList4Filter, doing nothing when that control is null. InitializeNewRow fills a new bill from
 * employee settings, and the insertion-row handler uses it to add a row and then opens that row in
 * the view tab.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill
{
	#region class JournalManagerBase
	public class JournalManagerBase : Calmelix.Core.TabBase
	{
		#region protected member variables
		protected object beforeRequeryBillID = null;
		protected object beforeRequeryBillIDList = null;
		protected bool changeRowFilterNeeded = false;
		#endregion

		#region IDE Generated code
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region public constructor
		/// <summary>
		/// Construction errors are swallowed and logged only when Log.Instance exists.
		/// </summary>
		public JournalManagerBase()
		{
			try
			{
				InitializeComponent();
				Constructor();
			}
			catch (Exception ex)
			{
				if (Log.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Replaces io with a JournalIO; logging the error and ending the current job both happen
		/// only when MainForm.Instance is set.
		/// </summary>
		public void Constructor()
		{
			try
			{
				io = new JournalIO();
			}
			catch (Exception ex)
			{
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
			finally
			{
				if (MainForm.Instance != null)
					Log.Instance.EndJob();
			}
		}
		#endregion

		#region public static void InitializeNewRow(DataRow newRow, DataRow prevCurrentRow)
		/// <summary>
		/// Fixed defaults are written first: zero gross sums, the default currency on both sides,
		/// SINGLE split and read-write rights. Each employee setting then picks a case by its
		/// ToString value: NULL clears the fields, PREVIOUS copies from prevCurrentRow or clears
		/// when it is null, and any other value is used directly. Example: a project setting of 42
		/// sets PROJECT_ID to 42 and COMPANY_ID to that project's COMPANY_ID property.
		/// </summary>
		public static void InitializeNewRow(System.Data.DataRow newRow, DataRow prevCurrentRow)
		{
			// (1) initialize all fields according to employee settings, if defined
			object insertDefaultProjectSetting = DataPool.Instance.GetEmployeeSetting("INSERT_BILL_DEFAULT_PROJECT_ID");
			object insertDefaultBillStatusSetting = DataPool.Instance.GetEmployeeSetting("INSERT_BILL_DEFAULT_BILL_STATUS");

			newRow["GROSS_SUM"] = 0;
			newRow["COUNTER_GROSS_SUM"] = 0;
			newRow["CURRENCY"] = Settings.Instance.DefaultCurrency;
			newRow["COUNTER_CURRENCY"] = Settings.Instance.DefaultCurrency;
			newRow["SPLIT_FLAG"] = "SINGLE";
			newRow["RIGHT4BILL"] = "BILL_READ_WRITE";

			// ToString is called on the setting, so GetEmployeeSetting must not return a C# null
			// here.
			switch (insertDefaultProjectSetting.ToString())
			{
				case "NULL":
				{
					newRow["PROJECT_ID"] = DBNull.Value;
					newRow["COMPANY_ID"] = DBNull.Value;
					break;
				}
				case "PREVIOUS":
				{
					if (prevCurrentRow != null)
					{
						newRow["PROJECT_ID"] = prevCurrentRow["PROJECT_ID"];
						// The company is looked up from the copied project rather than copied from
						// the previous row's COMPANY_ID, so the two fields stay consistent.
						newRow["COMPANY_ID"] = DataPool.Instance.QueryProjectProperty(prevCurrentRow["PROJECT_ID"],"COMPANY_ID");
					}
					else
					{
						newRow["PROJECT_ID"] = DBNull.Value;
						newRow["COMPANY_ID"] = DBNull.Value;
					}
					break;
				}
				default:
				{
					// A DBNull setting lands in this default branch and clears both fields instead
					// of querying a project.
					if (!insertDefaultProjectSetting.Equals(DBNull.Value))
					{
						newRow["PROJECT_ID"] = insertDefaultProjectSetting;
						newRow["COMPANY_ID"] = DataPool.Instance.QueryProjectProperty(insertDefaultProjectSetting,"COMPANY_ID");
					}
					else
					{
						newRow["PROJECT_ID"] = DBNull.Value;
						newRow["COMPANY_ID"] = DBNull.Value;
					}
					break;
				}
			}

			switch (insertDefaultBillStatusSetting.ToString())
			{
				case "NULL":
				{
					newRow["BILL_STATUS"] = DBNull.Value;
					break;
				}
				case "PREVIOUS":
				{
					if (prevCurrentRow != null)
						newRow["BILL_STATUS"] = prevCurrentRow["BILL_STATUS"];
					else
						newRow["BILL_STATUS"] = DBNull.Value;
					break;
				}
				default:
				{
					// Unlike the project case, a DBNull status setting is assigned as it is, which
					// also leaves BILL_STATUS null.
					newRow["BILL_STATUS"] = insertDefaultBillStatusSetting;
					break;
				}
			}
		}
		#endregion

		#region public int BillsRowsCount
		public int BillsRowsCount
		{
			// Counts the rows of the first table in io.dataset; DataTable.Rows.Count includes rows
			// marked as deleted.
			get { return io.dataset.Tables[0].Rows.Count; }
		}
		#endregion

		#region protected override void BindToOuterDataset(System.Data.DataSet datasetToUse, string tableName)
		/// <summary>
		/// Used when the journal shows another dataset. It turns off requery on tab change and
		/// removes the filter tab, combo and favourites button before the base binds the table.
		/// </summary>
		protected override void BindToOuterDataset(System.Data.DataSet datasetToUse, string tableName)
		{
			try
			{
				RequeryOnSelectedIndexChanged = false;
				RemoveTab("filter");
				ComboBoxFilter_Visible = false;
				buttonFavoriteList.Visible = false;
				base.BindToOuterDataset(datasetToUse, tableName);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
			// This runs after the try block, so the last-requeried time is stamped even when
			// binding failed.
			io.dataSet_LastRequeried = DateTime.Now;
		}
		#endregion
        
		#region public override void SaveMasterRow()
		/// <summary>
		/// A null argument falls back to csView's current row, and nothing is saved when both are
		/// null. After a successful save with autoRequery, the row is reloaded only if the tab is
		/// not closing (or the close was cancelled) and at least one row changed. For example,
		/// inserted 0, updated 1 and deleted 0 give 1 and reload; all zeros skip the reload.
		/// </summary>
		public override void SaveMasterRow(DataRow saveRow)
		{
			try
			{
				FinishEditing();
				if (saveRow == null && csView != null)
					saveRow = csView.CurrentRow;
				if (saveRow != null)
				{
					BeginInit();
					io.SaveCurrentRecord(saveRow, "BILL_ID");
					EndInit();
					if (io.autoRequery && io.saveSuccess)
					{
						// we need to check whether we just shut the window by pressing the save button
						if (!TabBaseClosing || TabBaseClosingCancel)
						{
							if (io.inserted + io.updated + io.deleted > 0)
							{
								LoadMasterRow(saveRow);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		#endregion

		#region public override void LoadDataSet(object sender, EventArgs e)
		public override void LoadDataSet(object sender, EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Loading transactions...");
				// Removing before adding replaces FILTER; Add alone would throw if the key already
				// exists.
				io.dataset.Tables["transactions"].ExtendedProperties.Remove("FILTER");
				io.dataset.Tables["transactions"].ExtendedProperties.Add("FILTER",this.GetCurrentFilter());
				FinishEditing();
				BeginInit();
				// The inner finally pairs EndInit with BeginInit even when the load throws; the
				// outer catch then logs the error and the outer finally ends the job.
				try
				{
					io.LoadDataSet(sender, e);
				}
				finally
				{
					EndInit();
				}
				BubbleHelp.Show(this);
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
		#endregion

		#region public override void LoadMasterRow(DataRow loadRow)
		/// <summary>
		/// Same steps as LoadDataSet, but only one record is reloaded by BILL_ID; a null row falls
		/// back to csView's current row and may still be null when passed on.
		/// </summary>
		public override void LoadMasterRow(DataRow loadRow)
		{
			try
			{
				if (loadRow == null && csView != null)
					loadRow = csView.CurrentRow;

				Log.Instance.BeginJob("Loading transactions...");
				io.dataset.Tables["transactions"].ExtendedProperties.Remove("FILTER");
				io.dataset.Tables["transactions"].ExtendedProperties.Add("FILTER",this.GetCurrentFilter());
				FinishEditing();
				BeginInit();
				try
				{
					io.LoadCurrentRecord(loadRow, "BILL_ID");
				}
				finally
				{
					EndInit();
				}
				BubbleHelp.Show(this);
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
		#endregion

		#region TabControl events
		/// <summary>
		/// On the view tab, Copy runs the view's registered method and refreshes the controls while
		/// the nav bar flashes; other tabs use the base behaviour.
		/// </summary>
		public override void CopyEvent(object sender, EventArgs e)
		{
			if (tabControl.SelectedTab.Name == "view")
			{
				FlashNavBar(true);
				InvokeMethod(Tabs(tabControl.SelectedTab.Name),TabBase.MethodType.Copy);
				CustomizeControls();
				FlashNavBar(false);
			}
			else 
			{
				base.CopyEvent(sender, e);
			}
		}

		/// <summary>
		/// Same pattern as CopyEvent, for the New method.
		/// </summary>
		public override void NewEvent(object sender, EventArgs e)
		{
			if (tabControl.SelectedTab.Name == "view")
			{
				FlashNavBar(true);
				InvokeMethod(Tabs(tabControl.SelectedTab.Name),TabBase.MethodType.New);
				CustomizeControls();
				FlashNavBar(false);
			}
			else
			{
				base.NewEvent(sender, e);
			}
		}

		/// <summary>
		/// Commits pending edits in the base and then in each filter, list and view control that
		/// exists.
		/// </summary>
		protected override void FinishEditing()
		{
			base.FinishEditing ();
			if (csFilter != null)
				csFilter.FinishEditing();
			if (csList4Filter != null)
				csList4Filter.FinishEditing();
			if (csView != null)
				csView.FinishEditing();
		}

		/// <summary>
		/// Only the view and list enter init mode; the filter control is left alone, and EndInit
		/// mirrors this pair.
		/// </summary>
		protected override void BeginInit()
		{
			if (csView != null)
				csView.BeginInit();
			if (csList4Filter != null)
				csList4Filter.BeginInit();
		}

		protected override void EndInit()
		{
			if (csView != null)
				csView.EndInit();
			if (csList4Filter != null)
				csList4Filter.EndInit();
		}
        #endregion

		#region protected override bool OnTabBaseClosing()
		/// <summary>
		/// Temporary FINANCIAL_BILL_FILTER filters are removed only when the close was not
		/// cancelled; the close itself is never refused.
		/// </summary>
		protected override bool OnTabBaseClosing()
		{
			if (saveOnClosing) 
			{
				SaveDataSet(this, new EventArgs());
			}
			if (!TabBaseClosingCancel)
			{
				DataPool.Instance.RemoveTemporaryFilters("FINANCIAL_BILL_FILTER");
			}
			return true;
		}
		#endregion

		#region protected override bool OnTabBaseLoad()
		/// <summary>
		/// Requeries the selected tab only when RequeryOnLoad is set; controls are customized
		/// either way.
		/// </summary>
		protected override bool OnTabBaseLoad()
		{
			if (RequeryOnLoad)
			{
				InvokeMethod(Tabs(tabControl.SelectedTab.Name),TabBase.MethodType.Requery);
			}
			CustomizeControls();
			return true;
		}
		#endregion

		#region public void PrintView
		public void PrintView(object sender, EventArgs e)
		{
			FinishEditing();
			csView.PrintView(this, EventArgs.Empty);
		}
		#endregion

		#region protected void NewBill
		protected void NewBill(object sender, EventArgs e)
		{
			FinishEditing();
			if (csView != null)
				csView.New(sender, e);
		}
		#endregion

		#region protected void CopyBill
		protected void CopyBill(object sender, EventArgs e)
		{
			FinishEditing();
			if (csView != null)
				csView.Copy(this, EventArgs.Empty);
		}
		#endregion

		#region protected void DeleteBill
		protected void DeleteBill(object sender, EventArgs e)
		{
			FinishEditing();
			if (csView != null)
            	csView.Delete(this, EventArgs.Empty);
		}
		#endregion

		#region protected void UndoBill
		protected void UndoBill(object sender, EventArgs e)
		{
			// The BubbleHelp state is saved and restored in finally, so it stays disabled only for
			// the undo, even when the undo throws.
			bool prevBB = BubbleHelp.Enabled ;
			BubbleHelp.Enabled = false;
			try
			{
				FinishEditing();
				if (csView != null)
					csView.Undo(this, EventArgs.Empty);
			}
			finally
			{
				BubbleHelp.Enabled = prevBB;
			}
		}
		#endregion

		#region protected void MoveFirstBill
		protected void MoveFirstBill(object sender, EventArgs e)
		{
			FinishEditing();
			if (csView != null)
				csView.MoveFirst(sender, e);
		}
		#endregion

		#region protected void MovePrevBill
		protected void MovePrevBill(object sender, EventArgs e)
		{
			FinishEditing();
			if (csView != null)
				csView.MovePrev(sender, e);
		}
		#endregion

		#region protected void MoveNextBill
		protected void MoveNextBill(object sender, EventArgs e)
		{
			FinishEditing();
			if (csView != null)
				csView.MoveNext(sender, e);
		}
		#endregion

		#region protected void MoveLastBill
		protected void MoveLastBill(object sender, EventArgs e)
		{
			FinishEditing();
			if (csView != null)
				csView.MoveLast(sender, e);
		}
		#endregion

		#region public void Print
		public void Print(object sender, EventArgs e)
		{
			// The filter tab prints nothing, and tab names other than filter, list and view are
			// ignored.
			switch (tabControl.SelectedTab.Name) 
			{
				case "filter":
				{
					break;
				}
				case "list":
				{
					if (csList4Filter != null)
						csList4Filter.Print();
					break;
				}
				case "view":
				{
					if (csView != null)
						csView.PrintView(sender, e);
					break;
				}
			}
		}
		#endregion

		#region PrintPreview
		public void PrintPreview(object sender, EventArgs e)
		{
			if (csList4Filter != null)
            	csList4Filter.PrintPreview();
		}
		#endregion

		#region protected void SetCurrencyDigits
		protected void SetCurrencyDigits(object sender, EventArgs e)
		{
			if (csList4Filter != null)
            	csList4Filter.SetCurrencyDigits();
		}
		#endregion

		#region protected void ExportList
		protected void ExportList(object sender, EventArgs e)
		{
			if (csList4Filter != null)
			{
				// Exports only when a current filter exists, passing its name to the export.
				Filter f = GetCurrentFilter();
				if (f != null)
					csList4Filter.Export2Excel(f.FilterName);
			}
		}
		#endregion

		#region protected virtual void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		/// <summary>
		/// Moves the view to the clicked row, syncs the list to that row's BILL_ID, then switches
		/// to the view tab.
		/// </summary>
		protected virtual void financialList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			try
			{
				csView.MoveToRow(e.DataRow);
				csList4Filter.MoveToIDobj(e.DataRow["BILL_ID"]);
				tabControl.SelectedTab = view;
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		#endregion
      
		#region protected virtual void financialList_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		protected virtual void financialList_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			try 
			{
				FinishEditing();
				if (e.DataRow == null) 
				{
					// A null DataRow means the insertion row was clicked. A new bill is built,
					// given a temporary BILL_ID and a direction, added to transactions, and then
					// opened as if its own row selector had been double-clicked. For example, a
					// next sequence value of 5 gives BILL_ID 2147473652. Only grids named
					// gridControlOutgoing or gridControlIncoming are accepted; any other grid
					// throws NotSupportedException before the row is added, and the catch logs it.
					DataRow row = io.dataset.Tables["transactions"].NewRow();
					// transfer the user settings
					InitializeNewRow(row,null);
					// give it a Primary Key -- Ultimately, Oracle assigns the Primary Key, so this is cosmetic (helps user to distinguish rows)
					row["BILL_ID"] = 2147473647 + DataPool.Instance.CSeq_Bill_ID_Next();  
					// set the bill direction depending on the grid the user was in
					if (((Control)e.GridControl).Name == "gridControlOutgoing")
						row["BILL_DIRECTION"] = "OUTGOING";
					else if (((Control)e.GridControl).Name == "gridControlIncoming")
						row["BILL_DIRECTION"] = "INCOMING";
					else throw new NotSupportedException();
					io.dataset.Tables["transactions"].Rows.Add(row);
					RowSelector_DoubleClickEventArgs dblClickEventArgs = new RowSelector_DoubleClickEventArgs(row,e.GridControl) ;
					this.financialList_RowSelector_DoubleClick(sender, dblClickEventArgs);
				}
				else 
				{
					this.financialList_RowSelector_DoubleClick(sender, e);
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				// The cursor is reset to the arrow in every case.
				this.Cursor = Cursors.Arrow;
			}
		}
		#endregion
      
		#region protected virtual void transactionList_Incoming_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		/// <summary>
		/// Both the incoming and outgoing handlers share one path; the bill direction comes from
		/// the grid's name, not from which handler fired.
		/// </summary>
		protected virtual void transactionList_Incoming_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			this.financialList_InsertionRowSelector_DoubleClick(sender, e);
		}
        #endregion

		#region protected virtual void transactionList_Outgoing_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		protected virtual void transactionList_Outgoing_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			this.financialList_InsertionRowSelector_DoubleClick(sender, e);
		}
		#endregion

		#region protected override void OnSelectedIndexChanged() 
		/// <summary>
		/// When switching to view, the view follows the list's last current row. The tooltips are
		/// then set per tab, and the list tab leaves the New and Copy tooltips as they were.
		/// </summary>
		protected override void OnSelectedIndexChanged ()
		{
			base.OnSelectedIndexChanged ();

			if (tabControl.SelectedTab != null)
			{
				if (tabControl.SelectedTab.Name=="view" && csList4Filter != null && csList4Filter.LastCurrentRow != null && csView != null )
				{
					// follow the current selection
					csView.MoveToRow(csList4Filter.LastCurrentRow);
				}

				switch (tabControl.SelectedTab.Name)
				{
					case "filter":
					{
						toolSave.ToolTipText = Log.Instance.GetClientMessage("Save Current Invoice Filter");
						toolRequery.ToolTipText = Log.Instance.GetClientMessage("Show Text Description of Current Filter");
						toolNew.ToolTipText = Log.Instance.GetClientMessage("Create New Invoice Filter");
						toolCopy.ToolTipText = Log.Instance.GetClientMessage("Copy Current Invoice Filter");
						toolDelete.ToolTipText = Log.Instance.GetClientMessage("Delete Current Invoice Filter");
						break;
					}
					case "list":
					{
                        toolSave.ToolTipText = Log.Instance.GetClientMessage("Save Invoices");
						toolRequery.ToolTipText = Log.Instance.GetClientMessage("Reload Invoices, Discard Unsaved Changes");
						toolDelete.ToolTipText = Log.Instance.GetClientMessage("Delete Selected Invoices");
						break;
					}
					case "view":
					{
						toolSave.ToolTipText = Log.Instance.GetClientMessage("Save Invoices");
						toolRequery.ToolTipText = Log.Instance.GetClientMessage("Reload Invoices, Discard Unsaved Changes");
						toolNew.ToolTipText = Log.Instance.GetClientMessage("Create New Invoice");
						toolCopy.ToolTipText = Log.Instance.GetClientMessage("Copy Invoice");
						toolDelete.ToolTipText = Log.Instance.GetClientMessage("Delete Invoice");
						break;
					}
				}
			}
		}
		#endregion

	}
	#endregion
}
