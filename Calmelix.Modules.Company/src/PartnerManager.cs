/*
 * Provides a partner manager window with filter, list and view tabs over the "partners" table. The
 * constructor creates a PartnerIO and binds the three controls to that table and to
 * "PARTNER_FILTER". It then registers a handler for each toolbar action on each tab and opens on
 * the list tab. LoadDataSet stores the current filter on the table before PartnerIO loads, then
 * moves back to the partner that was shown before. Saves requery the DataPool partner cache
 * whenever any row was inserted, updated or deleted. Closing removes temporary PARTNER_FILTER
 * filters from DataPool unless the close was cancelled.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Company.Controls;

namespace Calmelix.Modules.Company
{
	public class PartnerManager : TabBase
	{
		#region Fields

		/// <summary>
		/// Raised with a partner name after a successful save when the view's partner-to-bill
		/// button is used.
		/// </summary>
		public delegate void PartnerToBillEventHandler(string partnerName);
		public event PartnerToBillEventHandler ParnterToBillClicked;
		
		ClientInfo clientInfoContacts_;
		public CSPartnerView theView;
		public CSPartnerList theList;
		private CSPartnerFilter2 theFilter;
		private System.ComponentModel.Container components = null;

		#endregion
		#region Constructors
		/// <summary>
		/// Does nothing without subscribers. It saves first and closes and raises the event only if
		/// saveSuccess is true and error is 0. Exceptions from Close or from the handlers are
		/// caught and ignored.
		/// </summary>
		public void buttonPartnerToBill_Clicked (string partnerName)
		{
			if (ParnterToBillClicked != null)
			{
				SaveDataSet(this, new System.EventArgs());
				if (io.saveSuccess && io.error == 0)
				{
					try
					{
						this.Close();
						ParnterToBillClicked(partnerName);
					}
					catch (Exception)
					{
					}
				}
			}
		}
		public void CostumizeViewTopButtons(bool showPartnerToBill)
		{
			this.theView.buttonPartnerToBill.Visible = showPartnerToBill;
		}
		/// <summary>
		/// Any exception during setup is logged only when MainForm.Instance exists.
		/// </summary>
		public PartnerManager ()
		{ 
			try
			{
				#region initialize
				this.clientInfoContacts_ = ClientInfos.Instance.ClientInfoCollection["CONTACTS"];
				InitializeComponent();
				this.io = new PartnerIO();
				labelFilter.Text = "Az Ön partner szűröi -->";
				this.ComboBoxFilter_Visible = true;
				filter.Text = "Aktív partner szűrő";
				list.Text = "Partner lista";
				view.Text = "Partnerek egyesével";
				#endregion
				theView.ParentTabBase = this;
				theList.parentTabBase = this;
				theFilter.parentTabBase = this;
				// The view and list tabs both use the PARTNERS client info.
				clientInfos[(int)tabs["view"]] = ClientInfos.Instance.ClientInfoCollection["PARTNERS"];
				clientInfos[(int)tabs["list"]] = ClientInfos.Instance.ClientInfoCollection["PARTNERS"];

				#region control bindings
				RegisterBindControls(this.theFilter, this.theList, this.theView, "partners", "PARTNER_FILTER");
				ConnectFilterControl(this.theFilter, this.theList, "PARTNER_FILTER");
				// Keeps theView in step whenever the view tab's binding position changes.
				bindingManagers[(int)tabs["view"]].PositionChanged += new EventHandler(theView.Position_Changed);
				#endregion
				#region methods
				//view
				#region menuitems
				AddMethod((int)tabs["view"], new EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);
				AddMethod((int)tabs["view"], new EventHandler(this.SaveDataSet), TabBase.MethodType.Save);

				AddMethod((int)tabs["view"], new EventHandler(this.NewRecord), TabBase.MethodType.New);
				AddMethod((int)tabs["view"], new EventHandler(this.CopyRecord), TabBase.MethodType.Copy);
				AddMethod((int)tabs["view"], new EventHandler(this.UndoRecord), TabBase.MethodType.Undo);
				AddMethod((int)tabs["view"], new EventHandler(this.DeleteRecord), TabBase.MethodType.Delete);

				AddMethod((int)tabs["view"], new EventHandler(this.MoveFirstRecord), TabBase.MethodType.MoveFirst);
				AddMethod((int)tabs["view"], new EventHandler(this.MovePrevRecord), TabBase.MethodType.MovePrev);
				AddMethod((int)tabs["view"], new EventHandler(this.MoveNextRecord), TabBase.MethodType.MoveNext);
				AddMethod((int)tabs["view"], new EventHandler(this.MoveLastRecord), TabBase.MethodType.MoveLast);

				AddMethod((int)tabs["view"], new EventHandler(this.FilterChanged), TabBase.MethodType.FilterChanged);

				//list
				AddMethod((int)tabs["list"], new EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);
				AddMethod((int)tabs["list"], new EventHandler(this.SaveDataSet), TabBase.MethodType.Save);

				AddMethod((int)tabs["list"], new EventHandler(this.MoveFirstRecord), TabBase.MethodType.MoveFirst);
				AddMethod((int)tabs["list"], new EventHandler(this.MovePrevRecord), TabBase.MethodType.MovePrev);
				AddMethod((int)tabs["list"], new EventHandler(this.MoveNextRecord), TabBase.MethodType.MoveNext);
				AddMethod((int)tabs["list"], new EventHandler(this.MoveLastRecord), TabBase.MethodType.MoveLast);

				AddMethod((int)tabs["list"], new EventHandler(this.FilterChanged), TabBase.MethodType.FilterChanged);
				AddMethod((int)tabs["list"], new EventHandler(this.ExportList), TabBase.MethodType.Excel);

				// Delete on the list tab is handled by theList itself, while Delete on the view
				// tab goes through DeleteRecord.
				AddMethod((int)tabs["list"], new EventHandler(this.theList.OnDelete), TabBase.MethodType.Delete);
				#endregion
				#endregion
				ConnectFilterControl();
				SetClientUIProperties("PartnerManager", false);
				SelectTab("list");
			}
			catch (Exception e)
			{
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(e);
				}
				return;
			}
		}

		/// <summary>
		/// Exports only when a current filter exists and passes its name to the export.
		/// </summary>
		private void ExportList(object sender, System.EventArgs e)
		{
			Filter csf = this.GetCurrentFilter();
			if (csf != null)
			{
				this.theList.Export2Excel (csf.FilterName);
			}
		}
		#endregion

		#region Insert types
		/// <summary>
		/// PARTNER_ID is set only when it is missing, to 2147473647 plus the next value of
		/// CSeq_Bill_ID_Next; for example, a next value of 5 gives 2147473652. COMPANY_ID is always
		/// overwritten with the current company.
		/// </summary>
		public static void InitializeNewPartnerRow(DataRow newRow)
		{
			if ((newRow["PARTNER_ID"] == null) || (newRow["PARTNER_ID"].Equals(DBNull.Value)))
			{
				newRow["PARTNER_ID"] = 2147473647 + DataPool.Instance.CSeq_Bill_ID_Next();
			}
			newRow["COMPANY_ID"] = Settings.Instance.CurrentCompanyId;
		}
		#endregion

		#region protected overrided OnTabBaseLoad and OnTabBaseClosing methods
		/// <summary>
		/// Requeries only the selected tab, and only when RequeryOnLoad is set; this method always
		/// returns true.
		/// </summary>
		protected override bool OnTabBaseLoad()
		{
			if (RequeryOnLoad)
			{
				InvokeMethod(Tabs(tabControl.SelectedTab.Name), TabBase.MethodType.Requery);
			}
			return true;
		}

		/// <summary>
		/// Saves first when saveOnClosing is set. Temporary partner filters are removed only if
		/// closing was not cancelled.
		/// </summary>
		protected override bool OnTabBaseClosing()
		{
			if (saveOnClosing)
			{
				SaveDataSet(this, new System.EventArgs());
			}
			if (!TabBaseClosingCancel)
			{
				DataPool.Instance.RemoveTemporaryFilters("PARTNER_FILTER");
			}
			return true;
		}
		#endregion

		#region Overrided
		/// <summary>
		/// On switching to the view tab, the view moves to the row last selected in the list, if
		/// one is known.
		/// </summary>
		protected override void OnSelectedIndexChanged()
		{
			base.OnSelectedIndexChanged();
			if ((this.tabControl.SelectedTab != null) && 
				this.tabControl.SelectedTab.Name == "view" && 
				this.csList4Filter != null && 
				this.csList4Filter.LastCurrentRow != null && 
				csView != null)
			{
				csView.MoveToRow(csList4Filter.LastCurrentRow);
			}
		}
		/// <summary>
		/// Creates a filter through NewFilter and returns the one now held by theFilter.
		/// </summary>
		public Calmelix.Core.PartnerFilter GetNewFilter(object sender, System.EventArgs e)
		{
			this.NewFilter(sender, e);
			return (Calmelix.Core.PartnerFilter)theFilter.Filter;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Inherited methods

		protected override void FinishEditing()
		{
			theFilter.FinishEditing();
			theList.FinishEditing();
			theView.FinishEditing();
		}

		protected override void BeginInit()
		{
			theView.BeginInit();
			theList.BeginInit();
		}

		protected override void EndInit()
		{
			theView.EndInit();
			theList.EndInit();
		}
		public override void LoadMasterRow(DataRow loadRow)
		{
			base.LoadMasterRow (loadRow);

		}
		/// <summary>
		/// The current PARTNER_ID is read before loading so the same partner can be selected again
		/// afterward; if there is no current row, null is used.
		/// </summary>
		public override void LoadDataSet(object sender, System.EventArgs e)
		{
			object c2;
			try
			{
				c2 = theView.CurrentRow["PARTNER_ID"];
			}
			catch
			{
				c2 = null;
			}

			try
			{

				Log.Instance.BeginJob("Company-00311650");
				FinishEditing();
				BeginInit();
				Log.Instance.BeginJob("Loading partners...");

				try
				{
					// The old FILTER entry is removed first because the property collection
					// rejects Add on a key that is already present.
					io.dataset.Tables ["partners"].ExtendedProperties.Remove ("FILTER");
					io.dataset.Tables ["partners"].ExtendedProperties.Add ("FILTER", this.GetCurrentFilter ());
					io.LoadDataSet(sender, e);
				}
				finally
				{
					// EndInit runs even if the load throws, so the view and list always leave the
					// state set by BeginInit.
					EndInit();
				}

				theView.MoveToIDobj(c2);

				BubbleHelp.Show (this);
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

		/// <summary>
		/// The view's binding position is saved and restored around the save and cache requery.
		/// Position_Changed is then called directly so the view refreshes at that position.
		/// </summary>
		public override void SaveMasterRow(DataRow saveRow)
		{
			try
			{
				FinishEditing();
				
				int c = bindingManagers[Tabs("view")].Position;
				io.SaveCurrentRecord(saveRow, "PARTNER_ID");
				if ((io.updated + io.inserted + io.deleted) > 0)
				{
					DataPool.Instance.RequeryPartners();
				}
				bindingManagers[Tabs("view")].Position = c;
				theView.Position_Changed(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
	
		/// <summary>
		/// The DataPool partner cache is requeried only when the save changed at least one row.
		/// </summary>
		public override void SaveDataSet(object sender, System.EventArgs e)
		{
			try
			{
				base.SaveDataSet(sender, e);
				if ((io.updated + io.inserted + io.deleted) > 0)
				{
					DataPool.Instance.RequeryPartners();
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		/// <summary>
		/// Switching tabs triggers OnSelectedIndexChanged, which moves the view to the clicked row.
		/// </summary>
		private void theList_RowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			try
			{
				this.tabControl.SelectedTab = this.view;
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		#endregion

		#region Shortcut methods

		/// <summary>
		/// Pending edits are committed before the view adds a new record.
		/// </summary>
		protected void NewRecord(object sender, System.EventArgs e)
		{ 
			FinishEditing();
			this.theView.New(sender, e);
		}

		/// <summary>
		/// On the view tab this runs the registered New handler (NewRecord) between FlashNavBar
		/// calls; on any other tab it defers to the base method.
		/// </summary>
		public override void NewEvent(object sender, System.EventArgs e)
		{
			if (this.tabControl.SelectedTab.Name == "view")
			{
				FlashNavBar(true);
				InvokeMethod(Tabs(this.tabControl.SelectedTab.Name), TabBase.MethodType.New);
				CustomizeControls();
				FlashNavBar(false);
			}
			else
			{
				base.NewEvent(sender, e);
			}
		}

		private void CopyRecord(object sender, System.EventArgs e)
		{ 
			this.theView.Copy(sender, e);
		}

		private void DeleteRecord(object sender, System.EventArgs e)
		{ 
			this.theView.Delete(sender, e);
		}

		private void UndoRecord(object sender, System.EventArgs e)
		{ 
			this.theView.Undo(sender, e);
		}

		private void MoveFirstRecord(object sender, System.EventArgs e)
		{ 
			this.theView.MoveFirst(sender, e);
		}

		private void MovePrevRecord(object sender, System.EventArgs e)
		{ 
			this.theView.MovePrev(sender, e);
		}

		private void MoveNextRecord(object sender, System.EventArgs e)
		{ 
			this.theView.MoveNext(sender, e);
		}

		private void MoveLastRecord(object sender, System.EventArgs e)
		{ 
			this.theView.MoveLast(sender, e);
		}
		
		#endregion
	
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.theView = new CSPartnerView ();
			this.theList = new CSPartnerList ();
			this.theFilter = new CSPartnerFilter2 ();

			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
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
			list.Controls.Add(this.theList);

			// 
			// view
			// 
			this.view.Controls.Add(this.theView);
			this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
			this.view.Controls.SetChildIndex(this.theView, 0);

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
			this.filter.Controls.Add(this.theFilter);

			// 
			// theView
			// 
			this.theView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.theView.Location = new System.Drawing.Point(0, 0);
			this.theView.Name = "theView";
			this.theView.ParentTabBase = null;
			this.theView.Size = new System.Drawing.Size(736, 492);
			this.theView.TabIndex = 0;

			// 
			// theList
			// 
			this.theList.DataSet = null;
			this.theList.DataTable = null;
			this.theList.DataView = null;
			this.theList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.theList.Location = new System.Drawing.Point(0, 0);
			this.theList.Name = "theList";
			this.theList.SelectedClinetView = null;
			this.theList.Size = new System.Drawing.Size(736, 492);
			this.theList.TabIndex = 0;
			this.theList.RowSelector_DoubleClick += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.theList_RowSelector_DoubleClick);
			this.theList.InsertionRowSelector_DoubleClick += new RowSelector_DoubleClickEventHandler(this.theList_InsertionRowSelector_DoubleClick);

			// 
			// theFilter
			// 
			this.theFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.theFilter.Filter = null;
			this.theFilter.Location = new System.Drawing.Point(0, 0);
			this.theFilter.Name = "theFilter";
			this.theFilter.Size = new System.Drawing.Size(736, 492);
			this.theFilter.SplitterEnabled = true;
			this.theFilter.SplitterPosition = -1;
			this.theFilter.TabIndex = 0;
			this.theFilter.VisibleAndRemove = false;

			// 
			// PartnerManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "PartnerManager";
			this.Text = "Partner Menedzser";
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

		#region Insert details record for new records, to use inside partner manager

		/// <summary>
		/// Double-clicking the insertion row with no row attached creates a partner row,
		/// initializes it, adds it to the table and opens it in the view. An existing row is simply
		/// opened.
		/// </summary>
		private void theList_InsertionRowSelector_DoubleClick(object sender, RowSelector_DoubleClickEventArgs e)
		{
			try
			{
				FinishEditing();
				if (e.DataRow == null)
				{
					DataRow newRow = io.dataset.Tables["partners"].NewRow();
					PartnerManager.InitializeNewPartnerRow(newRow);

					io.dataset.Tables["partners"].Rows.Add(newRow);
					RowSelector_DoubleClickEventArgs selectorNewEvetArgs = new RowSelector_DoubleClickEventArgs(newRow, e.GridControl);
					theList_RowSelector_DoubleClick(sender, selectorNewEvetArgs);
				}
				else
				{
					theList_RowSelector_DoubleClick(sender, e);
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				// The cursor is reset to the arrow whether or not the insert succeeded.
				this.Cursor = System.Windows.Forms.Cursors.Arrow;
			}

		}

		#endregion
	}
}
