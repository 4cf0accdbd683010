/*
 * Shows a bills list and a financial-filter editor as tabs, and moves the bills selected in the
 * list into a project picked from a tree. The constructor builds the list's table from the BILLS
 * view's column definitions and registers handlers per tab index and action type with the TabBase
 * host. The tree's BeforeSelect refuses nodes without a data row or with one of two PLS_RIGHT
 * values. A move fills the data layer's shared parameter list with the selected bill ids, moves
 * them and reloads the list. Switching tabs also reloads it when the active filter changed after
 * the last requery.
 */
#region

using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;

#endregion

// ReSharper disable CheckNamespace
namespace Calmelix.Modules.Bill
{
	#region

	using Calmelix.Core;
	using Calmelix.Core.Controls;
	using Calmelix.Modules.Bill.Controls;

	#endregion

	/// <summary>
	/// Tab form for moving selected bills into another project.
	/// </summary>
	public class BillMove : TabBase
	{
		#region Ctor

		public BillMove()
		{
			InitializeComponent();

			// The view tab is dropped, so only the list and filter tabs remain for the index
			// lookups below.
			RemoveTab( this.view );

			this.labelFilter.Text = "Az Ön pénzügyi szűröi -->";

			this.ComboBoxFilter_Visible = true;

			this.filter.Text = "Aktív pénzügyi szűrő";
			this.list.Text = "Számla lista - Áthelyezés";

			this.tabControl.SelectedIndexChanged += new System.EventHandler( this.tabBase_SelectedIndexChanged );

			// The list tab's slot in clientInfos and clientViews must be filled first, because the
			// table name and the column set below are read from these two entries.
			this.clientInfos[( int )this.tabs[ "list" ]] = ClientInfos.Instance.ClientInfoCollection[ "BILLS" ];
			this.clientViews[( int )this.tabs[ "list" ]] = ClientViews.Instance.ClientViewCollection[ "BILLS", "CORE" ];
			this.io.dataset.Tables.Add( this.clientInfos[( int )this.tabs[ "list" ]].DataSource );
			// Adds one typed column per view column, with each type resolved by name from
			// DataType, so the table has the view's schema before it is handed to financialList.
			foreach ( string key in this.clientViews[( int )this.tabs[ "list" ]].ColumnInfoCollection.Keys )
			{
				io.dataset.Tables[clientInfos[(int)this.tabs["list"]].DataSource].Columns.Add(
					clientViews[(int)tabs["list"]].ColumnInfoCollection[key].FieldName,
					System.Type.GetType(this.clientViews[(int)this.tabs["list"]].ColumnInfoCollection[key].DataType));
			}
			this.dataSources[( int )this.tabs[ "list" ]] = this.io.dataset;
			// Only the filter tab gets a binding manager; the list tab's stays null.
			this.bindingManagers[( int )this.tabs[ "list" ]] = null;

			this.dataSources[( int )this.tabs[ "filter" ]] = DataPool.Instance.FinancialFilters;
			this.bindingManagers[( int )this.tabs[ "filter" ]] = this.financialFilter.BindingContext[DataPool.Instance.FinancialFilters];

			// Plus-digit and minus-digit both call the same handler, which lets the list recompute
			// its currency formatting.
			this.AddMethod( ( int )this.tabs[ "list" ], new EventHandler( this.SetCurrencyDigits ), MethodType.PlusDigit );
			this.AddMethod( ( int )this.tabs[ "list" ], new EventHandler( this.SetCurrencyDigits ), MethodType.MinusDigit );
			this.AddMethod( ( int )this.tabs[ "list" ], new System.EventHandler( this.LoadDataSet ), MethodType.Requery );
			this.AddMethod( ( int )this.tabs[ "list" ], new System.EventHandler( this.FilterChanged ), MethodType.FilterChanged );

			// The filter tab's Binding hook calls BindEvents, which registers LoadDataSet as the
			// list tab's Requery action.
			this.AddMethod( ( int )this.tabs[ "filter" ], new BindingHandler( this.BindEvents ), MethodType.Binding );
			this.AddMethod( ( int )this.tabs[ "filter" ], new System.EventHandler( this.RequeryFilter ), MethodType.Requery );
			this.AddMethod( ( int )this.tabs[ "filter" ], new System.EventHandler( this.SaveFilter ), MethodType.Save );
			this.AddMethod( ( int )this.tabs[ "filter" ], new System.EventHandler( this.NewFilter ), MethodType.New );
			this.AddMethod( ( int )this.tabs[ "filter" ], new System.EventHandler( this.CopyFilter ), MethodType.Copy );
			this.AddMethod( ( int )this.tabs[ "filter" ], new System.EventHandler( this.DeleteFilter ), MethodType.Delete );
			this.AddMethod( ( int )this.tabs[ "filter" ], new System.EventHandler( this.FilterChanged ), MethodType.FilterChanged );

			this.financialList.DataSet = ( DataSet )this.dataSources[( int )this.tabs[ "list" ]];

			this.projectSelector.Requery( string.Empty );

			this.ConnectFilterControl( financialFilter, this.financialList, "FINANCIAL_BILL_FILTER" );

			// The form opens on the filter tab.
			this.tabControl.SelectedTab = this.filter;

			this.SetClientUIProperties( "BillMove", false );
		}

		#endregion Ctor

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Dispose

		#region Methods

		protected override void OnSelectedIndexChanged()
		{
			base.OnSelectedIndexChanged();

			// Runs after the base class has handled the tab change, ending any edit still open in
			// the filter control.
			this.financialFilter.FinishEditing();
		}

		private void BindEvents()
		{
			this.AddMethod( ( int )this.tabs[ "list" ], new EventHandler( this.LoadDataSet ), TabBase.MethodType.Requery );
		}

		/// <summary>
		/// Rebuilds the combo from the filter pool. With zero filters the stored index is forced to
		/// -1, so SelectedIndex = -1 leaves the combo with no selection.
		/// </summary>
		private void BindFilter()
		{
			this.comboBoxFilter.DroppedDown = false;
			this.comboBoxFilter.Items.Clear();
			foreach ( FinancialFilter filter in DataPool.Instance.FinancialFilters )
			{
				comboBoxFilter.Items.Add( filter.GetFilterName4Combo() );
			}
			if ( DataPool.Instance.FinancialFilters.Count == 0 )
			{
				Settings.Instance.CurrentFinancialFilterIndex = -1;
			}
			comboBoxFilter.SelectedIndex = Settings.Instance.CurrentFinancialFilterIndex;
		}

		private void SetCurrencyDigits( object sender, System.EventArgs e )
		{
			this.financialList.SetCurrencyDigits();
		}

		#endregion Methods

		#region Event Handling

		/// <summary>
		/// A node whose Tag is not a DataRow-backed row is cancelled at once. For example,
		/// PLS_RIGHT = "PLS_READ_ONLY" also cancels, while any other value lets the selection
		/// stand.
		/// </summary>
		private void projectSelector_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			DataRow row = ( DataRow )e.Node.Tag;
			e.Cancel = ( row == null );
			if ( row == null )
			{
				return;
			}
			// The |= keeps a cancel once set, so either matching right blocks the node.
			e.Cancel |= ( row[ "PLS_RIGHT" ].Equals( "PLS_READ_ONLY" ) );
			e.Cancel |= ( row[ "PLS_RIGHT" ].Equals( "PLS_READOWN_WRITE" ) );
		}

		/// <summary>
		/// Warns and stops when no target project or no bill is selected. Otherwise it runs the
		/// move as a job and closes the job in finally, whether the move succeeds or fails.
		/// </summary>
		private void financialList_MoveBills(object sender, EventArgs e)
		{
			if ( this.projectSelector.SelectedNode == null )
			{
				Log.Instance.NotifyUser( "Bill-00310010", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			if ( ( this.financialList.SelectedIncomingBillIds.Count == 0 ) &&
				( this.financialList.SelectedOutgoingBillIds.Count == 0 ) )
			{
				Log.Instance.NotifyUser( "Bill-00310333", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			Log.Instance.BeginJob( "Bill-00310497" );
			try
			{
				// The move parameter list is shared on the data layer, so it is cleared before
				// this move's ids are added.
				DataLayer.Instance.ClearMoveParamList();
				foreach ( object o in this.financialList.SelectedIncomingBillIds )
				{
					DataLayer.Instance.AddToMoveParamList( System.Convert.ToInt32( o ) );
				}
				foreach ( object o in this.financialList.SelectedOutgoingBillIds )
				{
					DataLayer.Instance.AddToMoveParamList( System.Convert.ToInt32( o ) );
				}
				// Moves every id gathered above, incoming ids first and then outgoing ids, into
				// the project selected in the tree.
				DataLayer.Instance.MoveBill( System.Convert.ToInt32( this.projectSelector.SelectedProjectId ) );
				Log.Instance.NotifyUser( "Bill-00310974", MessageBoxButtons.OK, MessageBoxIcon.Information );
				// Reloads the list so the moved bills reflect their new project.
				LoadDataSet( this, new EventArgs() );
			}
			catch ( Exception exc )
			{
				Log.Instance.HandleException( exc );
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		#endregion Event Handling

		#region Designer

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Calmelix.Modules.Bill.Controls.CSBillsList financialList;

		private System.Windows.Forms.Panel panelAccountReport;

		private Calmelix.Core.Controls.CSProjectSelector projectSelector;
		private Calmelix.Modules.Bill.Controls.CSFinancialFilter2 financialFilter;
		private System.Windows.Forms.Splitter splitter;

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BillMove));
			this.financialFilter = new Calmelix.Modules.Bill.Controls.CSFinancialFilter2();
			this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.splitter = new System.Windows.Forms.Splitter();
			this.financialList = new Calmelix.Modules.Bill.Controls.CSBillsList();
			this.panelAccountReport = new System.Windows.Forms.Panel();
			this.panelAccountReport.SuspendLayout();
			this.list.SuspendLayout();
			this.filter.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Name = "panel1";
			// 
			// panel2
			// 
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(792, 569);
			// 
			// tabControl
			// 
			this.tabControl.Name = "tabControl";
			// 
			// panelAccountReport
			//
			this.panelAccountReport.Controls.Add(this.financialList);
			this.panelAccountReport.Controls.Add(this.splitter);
			this.panelAccountReport.Controls.Add(this.projectSelector);
			this.panelAccountReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAccountReport.Location = new System.Drawing.Point(0, 0);
			this.panelAccountReport.Name = "panelBillMoveList";
			this.panelAccountReport.Size = new System.Drawing.Size(782, 541);
			this.panelAccountReport.TabIndex = 5;

			// 
			// list
			// 			
			this.list.Controls.Add(this.panelAccountReport);
			this.list.Name = "list";
			this.list.Size = new System.Drawing.Size(784, 543);
			// 
			// comboBoxFilter
			//
			this.comboBoxFilter.Name = "comboBoxFilter";
			// 
			// view
			// 
			this.view.Name = "view";
			// 
			// filter
			//
			this.filter.Controls.Add(this.financialFilter);
			this.filter.Name = "filter";
			this.filter.Size = new System.Drawing.Size(784, 543);
			// 
			// financialFilter
			// 
			this.financialFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.financialFilter.Filter = null;
			this.financialFilter.Location = new System.Drawing.Point(0, 32);
			this.financialFilter.Name = "financialFilter";
			this.financialFilter.Size = new System.Drawing.Size(784, 511);
			this.financialFilter.TabIndex = 0;
			// 
			// projectSelector
			// 
			this.projectSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.projectSelector.Location = new System.Drawing.Point(0, 0);
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.All;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.SelectedProjectId = resources.GetObject("projectSelector.SelectedProjectId");
			this.projectSelector.Size = new System.Drawing.Size(235, 543);
			this.projectSelector.TabIndex = 1;
			this.projectSelector.Title = "Melyik projektbe kívánja a számlákat áthelyezni?";
			this.projectSelector.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.projectSelector_BeforeSelect);
			// 
			// splitter
			// 
			this.splitter.BackColor = System.Drawing.Color.Gold;
			this.splitter.Location = new System.Drawing.Point(235, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(4, 543);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// financialList
			// 
			this.financialList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.financialList.HasMoveButton = true;
			this.financialList.Location = new System.Drawing.Point(239, 32);
			this.financialList.Name = "financialList";
			this.financialList.ReadOnly = true;
			this.financialList.Size = new System.Drawing.Size(545, 511);
			this.financialList.TabIndex = 2;
			this.financialList.MoveBills += new EventHandler(this.financialList_MoveBills);			
			// 
			// BillMove
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 569);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "BillMove";
			this.Text = "Számla Áthelyezés";
			this.panelAccountReport.ResumeLayout(false);
			this.list.ResumeLayout(false);
			this.filter.ResumeLayout(false);

		}
		#endregion Designer

		/// <summary>
		/// Reloads only when a current filter exists, the filter tab is not the one shown, and that
		/// filter was modified after the last requery.
		/// </summary>
		private void tabBase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Filter filter = GetCurrentFilter();
			if( ( filter != null ) && ( tabControl.SelectedTab != this.filter ) && ( filter.LastModified > this.io.dataSet_LastRequeried ) )
			{
				LoadDataSet( sender, e );
			}
		}
	}
}
