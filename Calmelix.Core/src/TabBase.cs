/*
 * Provides a base MDI form whose tab pages (filter, list and view from the designer) share one top
 * toolbar and a filter combo box. Each tab registers handlers per MethodType through AddMethod
 * into two parallel tables indexed by the tab's position. Toolbar clicks go through
 * smartToolBarTop_ItemClick to the *Event methods, which run the selected tab's handler and then
 * CustomizeControls, so only tools whose slot is enabled are shown. Loading and saving go through
 * the shared io object, wrapped in BeginInit/EndInit and forwarded up the outerTabBase chain when
 * the form displays another form's dataset. SetComboBoxFilter and FilterChanged keep the filter
 * combo, the filter binding manager and Settings' current filter id in step, while a timer and
 * hover handlers drive BubbleHelp.
 */
namespace Calmelix.Core
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using Xceed.SmartUI.Controls.Docking;
	using Xceed.SmartUI.Controls.ButtonBar;
	using Xceed.SmartUI.Controls.MenuBar;
	using Xceed.SmartUI.Controls.OutlookBar;
	using Xceed.SmartUI.Controls.ExplorerBar;
	using Xceed.SmartUI.Controls.ToolBar;
	using Xceed.SmartUI.Controls.Carousel;
	using Calmelix.Core.Forms;
	using Calmelix.Core.Controls;
	using Oracle.DataAccess.Client;


	/// <summary>
	/// Base form with filter, list and view tabs and a shared toolbar.
	/// </summary>
	public class TabBase : CSForm
	{

		#region Fields

		/// <summary>
		/// Number of handler slots per tab. It equals the 23 members of MethodType, whose integer
		/// values index the second dimension of boolArray and methodArray.
		/// </summary>
		private const int methods = 23;
		/// <summary>
		/// Rows in the per-tab arrays. Tab indexes from the tabs map must stay below 4, so a form
		/// with a fifth tab page would index past these arrays.
		/// </summary>
		private const int maxTabCount = 4;

		private System.Windows.Forms.FormWindowState prevState;
		/// <summary>
		/// Shared data access object: it holds the dataset, the save counters and the last requery
		/// time used by the load, save and tab-switch logic.
		/// </summary>
		public CalmelixFormsIO io;
		/// <summary>
		/// True while the form shows a dataset supplied by DisplayOuterDataset. Together with
		/// outerTabBase it makes DgrSave, DgrReload and GetCurrentFilter defer to the outer form.
		/// </summary>
		protected bool outerDataset;
		protected Filter outerFilter;
		protected TabBase outerTabBase;
		protected System.Windows.Forms.DialogResult dgrSave;
		protected System.Windows.Forms.DialogResult dgrReload;
		protected ComboFilterContent comboBoxFilterContent;
		/// <summary>
		/// Set by BeginInit and cleared by EndInit around loads and saves, and propagated the same
		/// way to outerTabBase.
		/// </summary>
		public bool IsBeingInitializing;
		/// <summary>
		/// Per-tab slots indexed by the tab's position from the tabs map. The bindingManagers entry
		/// supplies the position and count shown in the navigator for the selected tab.
		/// </summary>
		protected object[] dataSources;
		protected ClientInfo[] clientInfos;
		protected ClientView[] clientViews;
		protected System.Windows.Forms.BindingManagerBase[] bindingManagers;
		/// <summary>
		/// Enabled flag per tab and MethodType. A handler runs and its tool shows only when this
		/// flag is true and methodArray holds a delegate for the same slot.
		/// </summary>
		private bool[,] boolArray;
		/// <summary>
		/// Registered handler per tab and MethodType, filled by AddMethod and run through
		/// Control.Invoke in InvokeMethod.
		/// </summary>
		private System.Delegate[,] methodArray;
		protected CSFilter csFilter;
		protected CSIListControl csList4Filter;
		protected CSViewBase csView;
		/// <summary>
		/// Filter category of this form. Null disables the filter handlers; an empty string makes
		/// RegisterBindControls clear the filter tab's binding manager.
		/// </summary>
		protected string filterType;
		/// <summary>
		/// Filter list from DataPool for filterType. The combo items, the filter tab binding and
		/// GetCurrentFilter all read it.
		/// </summary>
		protected System.Collections.ArrayList arrayFilters;
		public bool cancelOpen;

		#endregion

		#region Constructor


		public TabBase()
		{
			try
			{
				Xceed.SmartUI.Licenser.LicenseKey = "<SMARTUI-LICENSE-KEY>";
				Xceed.Grid.Licenser.LicenseKey = "<GRID-LICENSE-KEY>";

				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				this.textBoxRecordCount.VirtualTextBox.BackColor = Color.YellowGreen;
				this.textBoxNavPosition.VirtualTextBox.BackColor = Color.YellowGreen;

				// io is created before any load call, because DataSet_LastRequeried and every load
				// and save path dereference it.
				io = new CalmelixFormsIO();

				// The designer creates the timer enabled. It is stopped here so that it starts
				// only when the pointer enters a control in c_MouseEnterandHover.
				timerForBubbleHelp.Stop();

				prevState = this.WindowState;
				
				// The original image list contained the needed images for the current application.
				// So, just pass its reference to the relevant controls.
				if (MainForm.Instance != null)
				{
					// The filter combo borrows the main form's image list instead of holding its
					// own; without a main form it keeps none.
					this.comboBoxFilter.ImageList = MainForm.Instance.imageListFilter;
				}


				// All four per-tab arrays share the maxTabCount length, so a tab's index from the
				// tabs map addresses the same row in each.
				dataSources = new object[maxTabCount];
				clientInfos = new ClientInfo[maxTabCount];
				clientViews = new ClientView[maxTabCount];
				bindingManagers = new BindingManagerBase[maxTabCount];
				
				boolArray = new bool[maxTabCount, methods];
				methodArray = new System.Delegate[maxTabCount, methods];

				// Builds the name-to-index map from the designer's pages. With filter, list and
				// view added in that order, the map is filter=0, list=1, view=2.
				InitializeTabsAfterAdd();

				PopulateCurrenciesCombo();


				if (MainForm.Instance != null)
				{
					this.buttonFavoriteList.ImageList = MainForm.Instance.imageListChartManager;
				}

				this.toolAbout.Visible = false;

				// Patching transparency issues im MDI, hopefully this is not the only place we should do this
				DoubleBuffered = true;

				// Resize is routed to the virtual OnTabBaseResize, which does nothing here, so
				// derived forms can re-layout.
				this.Resize += new EventHandler(this.TabBase_Resize);
			}
			catch (Exception ex)
			{
				// Exceptions are logged only when a main form exists; otherwise construction
				// continues silently with whatever was initialised before the failure.
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(ex);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Detaches the list and view controls from their tables before the components are
			// disposed. Each step is wrapped so that a null control does not stop disposal.
			try
			{
				csList4Filter.DataTable = null;
			}
			catch
			{
			}
			try
			{
				csView.DataTable = null;
			}
			catch
			{
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void TabBase_Resize(object sender, System.EventArgs e)
		{
			this.OnTabBaseResize();
		}

		public virtual void OnTabBaseResize()
		{
		}


		/// <summary>
		/// Adds screen points for a named bubble help target to BubbleHelp. Four stages run in
		/// order: the named cases here, the selected tab's child control, a dotted control path,
		/// and finally the last hovered control by reflection if nothing was added yet.
		/// </summary>
		public virtual void GetScreenCoordinateOf(string pointName)
		{
			// The name returned by BubbleHelp replaces the argument and is used by every stage
			// below.
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);     

			try
			{
				Point p;
				switch (pointName)
				{
					// Cases with a .View, .List or .Filter suffix add a point only while that tab
					// page is selected. Breaking early leaves the point list unchanged.
					case "lastHoveredCenter":       
						BubbleHelp.AddPoint(MainForm.CenterOf(this.lastHovered));
						break;
					case "lastHoveredCenter.View":     
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOf(this.lastHovered));
						break;
					case "lastHoveredCenter.List":     
						if (!this.tabControl.SelectedTab.Equals(list))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOf(this.lastHovered));
						break;
					case "lastHoveredCenter.Filter":     
						if (!this.tabControl.SelectedTab.Equals(filter))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOf(this.lastHovered));
						break;
					case "tabPage(filter)":    
						// GetTabRect needs the page index from the tabs map. If the name is
						// missing or the rectangle fails, the catch leaves the case without adding
						// a point.
						try { p = tabControl.PointToScreen(tabControl.GetTabRect(this.Tabs("filter")).Location); } catch { break; } 
						// Moves the point from the header's top-left corner 30 pixels right and 10
						// down, into the tab caption.
						p.Offset(30, 10);
						BubbleHelp.AddPoint(p);
						break;
					case "tabPage(list)":       
						try { p = tabControl.PointToScreen(tabControl.GetTabRect(this.Tabs("list")).Location); } catch { break; } 
						p.Offset(30, 10);
						BubbleHelp.AddPoint(p);
						break;
					case "tabPage(view)":          
						try { p = tabControl.PointToScreen(tabControl.GetTabRect(this.Tabs("view")).Location); } catch { break; } 
						p.Offset(30, 10);
						BubbleHelp.AddPoint(p);
						break;
					case "toolSave":        
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolSave));
						break;
					// Points at the save tool only when the filter tab is open and its filter has
					// unsaved changes.
					case "toolSave/Filter.IsModified":       
						if (!this.tabControl.SelectedTab.Equals(filter))
						{
							break;
						}
						if (!this.csFilter.Filter.Modified)
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolSave));
						break;
					case "comboBoxFilter":       
						BubbleHelp.AddPoint(MainForm.CenterOf(this.comboBoxFilter));
						break;
					case "comboBoxFilter/Filter.IsModified":     
						if (!this.tabControl.SelectedTab.Equals(filter))
						{
							break;
						}
						if (!this.csFilter.Filter.Modified)
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOf(this.comboBoxFilter));
						break;
					case "toolNew.Filter":     
						if (!this.tabControl.SelectedTab.Equals(filter))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolNew));
						break;
					case "toolCopy.Filter":     
						if (!this.tabControl.SelectedTab.Equals(filter))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolCopy));
						break;
					case "toolDelete.Filter":     
						if (!this.tabControl.SelectedTab.Equals(filter))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolDelete));
						break;
					case "toolRefresh.Filter":     
						if (!this.tabControl.SelectedTab.Equals(filter))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolRequery));
						break;
					case "toolNew.View":     
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolNew));
						break;
					case "toolCopy.View":     
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolCopy));
						break;
					case "toolDelete.View":     
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolDelete));
						break;
					case "toolRefresh.View":     
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolRequery));
						break;
					case "toolSave.View":     
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolSave));
						break;
					case "toolUndo.View":     
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.toolUndo));
						break;
					case "textBoxNavPosition.View":    
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.textBoxNavPosition));
						break;
					case "textBoxNavPosition.List":   
						if (!this.tabControl.SelectedTab.Equals(list))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.textBoxNavPosition));
						break;
					case "comboboxCurrencies.View":    
						if (!this.tabControl.SelectedTab.Equals(view))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.comboboxCurrencies));
						break;
					case "comboboxCurrencies.List":   
						if (!this.tabControl.SelectedTab.Equals(list))
						{
							break;
						}
						BubbleHelp.AddPoint(MainForm.CenterOfSmart(this.comboboxCurrencies));
						break;
						
					// The CSFilter control resolves these filter-editor targets itself. With the
					// filter tab selected, the second stage below passes the same name to it
					// again.
					case "Filter.textboxName":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "Filter.comboBoxClientView":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "Filter.DesignView":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "Filter.buttonResult":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "Filter.groupBoxDirection":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "Filter.ProSelCenter":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "Filter.ProSelMethod":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "Filter.ProSelFilter":        
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "conditionList.groupby+":
						if (this.tabControl.SelectedTab.Equals(filter))
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
						
				}
			}
			catch
			{
			}

			try
			{
				// Lets the control on the selected tab add its own points for the name; the view
				// control gets an extra false argument.
				switch (this.tabControl.SelectedTab.Name)
				{
					case "filter":			    
						if (this.csFilter != null)
						{
							this.csFilter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "list":				
						if (this.csList4Filter != null)
						{
							this.csList4Filter.GetScreenCoordinateOf(pointName);
						}
						break;
					case "view":				
						if (this.csView != null)
						{
							this.csView.GetScreenCoordinateOf(pointName, false);
						}
						break;
				}
			}
			catch
			{
			}

			// Treats the name as a path of control names. For "panel2.comboBoxFilter" it finds
			// panel2 anywhere under the form, then comboBoxFilter under panel2, and adds the
			// centre of the last one.
			try
			{
				string[] cs = pointName.Split(new char[] { '.' });

				Control[] c;
				Control C = this;
				for (int i = 0; i < cs.Length; i++)
				{
					if (C != null)
					{
						c = C.Controls.Find(cs[i], true);
						// An empty Find result throws here, and the catch ends this stage without
						// adding a point.
						C = c[0];
					}
				}

				if (C != null)
				{
					BubbleHelp.AddPoint(MainForm.CenterOf(C));
				}
			}
			catch
			{
			}

			// The fallback runs only when no stage above added a point. It calls a public
			// GetScreenCoordinateOf(string) on the hovered control if its type has one, and
			// ignores any failure.
			if (BubbleHelp.PointsCount == 0 && this.lastHovered != null)
			{
				try
				{
					lastHovered.GetType().InvokeMember("GetScreenCoordinateOf",
						System.Reflection.BindingFlags.InvokeMethod
						| System.Reflection.BindingFlags.Public
						| System.Reflection.BindingFlags.Instance,
						null, this.lastHovered, new object[] { pointName });
				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Shows a modal dialog while keeping the shared toolbar and the main form's active title
		/// consistent. With moveToolBar true, or for a dialog that is not a TabBase, this form's
		/// toolbar is hidden during the dialog and restored by OnTabBaseActivate afterwards.
		/// </summary>
		public DialogResult ShowDialog(Form dialog, bool moveToolBar)
		{
			// The bubble and its timer are stopped so that no help bubble for this form appears
			// over the dialog.
			BubbleHelp.HideBubble(false);
			timerForBubbleHelp.Stop();

			DialogResult DR; 

			if (dialog is TabBase)
			{
				// With moveToolBar false, the child TabBase hides its own toolbar and this form
				// keeps its toolbar visible, so neither the leave hook nor the activate hook runs.
				if (moveToolBar)
				{
					this.OnTabBaseLeave();
					// The active title names the dialog only while it is open, and it is cleared
					// when ShowDialog returns.
					MainForm.activeFormText = dialog.Text;
					DR = dialog.ShowDialog(this);
					MainForm.activeFormText = string.Empty;
					this.OnTabBaseActivate();
				}
				else
				{
					((TabBase)dialog).ShowToolBarTop = false;
					MainForm.activeFormText = dialog.Text;
					DR = dialog.ShowDialog(this);
					MainForm.activeFormText = string.Empty;
				}
			}
			else
			{
				this.OnTabBaseLeave();
				MainForm.activeFormText = dialog.Text;
				DR = dialog.ShowDialog(this);
				MainForm.activeFormText = string.Empty;
				this.OnTabBaseActivate();
			}


			return DR; 
		}
		#endregion

		#region Properties

		protected bool comboBoxFilterVisible = true;

		/// <summary>
		/// Currency last chosen in this form's combo, stored as the item text. OnTabBaseActivate
		/// compares it with DataPool's global currency to resync the form.
		/// </summary>
		protected string currentCurrency = "Saját";

		public OracleCommand Command
		{
			get
			{
				// The command and adapter are the data layer's shared instances, not per-form
				// objects.
				return DataLayer.Instance.Command;
			}
		}

		public OracleDataAdapter DataAdapter
		{
			get
			{
				return DataLayer.Instance.DataAdapter;
			}
		}

		protected string tableNameAcceptingChanges = string.Empty; 

		/// <summary>
		/// When true, the filter combo lists only favorite filters. SetComboBoxFilter turns it off
		/// if that leaves the list empty.
		/// </summary>
		protected bool favoriteList = true;

		protected bool requeryOnLoad = true;

		protected bool requeryOnSelectedIndexChanged = true;

		/// <summary>
		/// Controls whether TabBase_Closing runs the Save handler of every non-filter tab.
		/// </summary>
		protected bool saveOnClosing = true;

		private bool showToolBarTop = true;

		/// <summary>
		/// Maps each tab page name to its index in tabControl. Tabs() reads it, and
		/// InitializeTabsAfterAdd rebuilds it.
		/// </summary>
		protected System.Collections.Hashtable tabs = new System.Collections.Hashtable();

		/// <summary>
		/// When this form displays an outer form's dataset, the answer is read from and written to
		/// the outer form, so a prompt answered once applies to both. The local field is always
		/// written too.
		/// </summary>
		public DialogResult DgrSave
		{
			get
			{
				if (outerDataset && outerTabBase != null)
				{
					return this.outerTabBase.DgrSave;
				}
				return dgrSave;
			}

			set
			{
				if (outerDataset && outerTabBase != null)
				{
					this.outerTabBase.DgrSave = value;
				}
				dgrSave = value;
			}
		}

		public DialogResult DgrReload
		{
			get
			{
				if (outerDataset && outerTabBase != null)
				{
					return this.outerTabBase.DgrReload;
				}
				return dgrReload;
			}

			set
			{
				if (outerDataset && outerTabBase != null)
				{
					this.outerTabBase.DgrReload = value;
				}
				dgrReload = value;
			}
		}

		#endregion

		#region Generic methods

		/// <summary>
		/// Applies stored UI customisation only when sender equals the runtime type name, so a call
		/// made with an intermediate base class's name does nothing in a derived form. Bubble help
		/// is off during the call and its previous state is restored afterwards.
		/// </summary>
		protected void SetClientUIProperties(string sender, bool insertRequest = false)
		{
			bool be = BubbleHelp.Enabled;
			BubbleHelp.Enabled = false;

			try
			{
				if (sender == this.GetType().Name)
				{
					Settings.Instance.CustomizeControl(this, insertRequest);

					// Hover handlers are attached after customisation so that they cover the
					// control tree as it stands at that point.
					AddOnHover(this.Controls);
				}
			}
			finally
			{
				BubbleHelp.Enabled = be;
			}
		}

		/// <summary>
		/// Removing each handler twice before adding it once keeps repeated calls from stacking
		/// subscriptions. Removing a handler that is not attached does nothing.
		/// </summary>
		public void AddOnHover(Control c)
		{
			c.MouseEnter -= new System.EventHandler(this.c_MouseEnterandHover);
			c.MouseEnter -= new System.EventHandler(this.c_MouseEnterandHover);
			c.MouseEnter += new System.EventHandler(this.c_MouseEnterandHover);

			c.MouseHover -= new System.EventHandler(this.c_MouseEnterandHover);
			c.MouseHover -= new System.EventHandler(this.c_MouseEnterandHover);
			c.MouseHover += new System.EventHandler(this.c_MouseEnterandHover);

			c.MouseLeave -= new System.EventHandler(this.c_MouseLeave);
			c.MouseLeave -= new System.EventHandler(this.c_MouseLeave);
			c.MouseLeave += new System.EventHandler(this.c_MouseLeave);

			c.DoubleClick -= new System.EventHandler(this.c_DoubleClick);
			c.DoubleClick -= new System.EventHandler(this.c_DoubleClick);
			c.DoubleClick += new System.EventHandler(this.c_DoubleClick);
		}

		/// <summary>
		/// Walks the whole control tree: each control gets the handlers, and then its own children
		/// are processed recursively.
		/// </summary>
		public void AddOnHover(Control.ControlCollection cs)
		{
			foreach (Control c in cs)
			{
				AddOnHover(c);
				AddOnHover(c.Controls);
			}
		}

		/// <summary>
		/// The form takes on the hovered control's cursor, except that resize cursors fall back to
		/// the default one.
		/// </summary>
		private void c_MouseEnterandHover(object sender, System.EventArgs e)
		{
			try
			{
				Control c = (Control)sender;
				this.Cursor = c.Cursor;
				if (this.Cursor == Cursors.SizeNWSE 
					|| this.Cursor == Cursors.SizeNS 
					|| this.Cursor == Cursors.SizeNESW
					|| this.Cursor == Cursors.SizeWE
					|| this.Cursor == Cursors.SizeWE
					|| this.Cursor == Cursors.SizeNESW
					|| this.Cursor == Cursors.SizeNS
					|| this.Cursor == Cursors.SizeNWSE)
				{
					this.Cursor = Cursors.Default;
				}
			}
			catch
			{
				this.Cursor = Cursors.Default;
			}
			// Restarting the timer means the bubble appears only after the pointer has rested for
			// the designer's 2500 ms interval. Each new hover resets the wait.
			timerForBubbleHelp.Stop();
			timerForBubbleHelp.Start();

			// lastHovered is the target used by the bubble, by F1 in TabBase_KeyDown and by the
			// reflection fallback in GetScreenCoordinateOf.
			this.lastHovered = (Control)sender;
			BubbleHelp.UserControl = true;
		}

		/// <summary>
		/// Shows the bubble for the double-clicked control at once by running the timer handler
		/// directly between BeginForceNext and EndForceNext, instead of waiting for the tick.
		/// </summary>
		private void c_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				this.lastHovered = (Control)sender;
				BubbleHelp.BeginForceNext();
				timerForBubbleHelpTicked(sender, e);
				BubbleHelp.EndForceNext();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Leaving a control resets the cursor and cancels any pending bubble, but lastHovered
		/// keeps the last control.
		/// </summary>
		private void c_MouseLeave(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.Default;

				timerForBubbleHelp.Stop();

				BubbleHelp.UserControl = true;
			}
			catch
			{
			}
		}

		public System.Windows.Forms.Control lastHovered;

		/// <summary>
		/// Each tick shows at most one bubble. The timer is stopped first and restarted only when
		/// BubbleHelp.Show returns false, so a refused bubble is retried every interval.
		/// </summary>
		private void timerForBubbleHelpTicked(object sender, System.EventArgs e)
		{
			timerForBubbleHelp.Stop();
			if (this.lastHovered != null)
			{
				// No bubble is shown while the hovered combo box has its drop-down open, and the
				// timer then stays stopped until the next hover.
				if (!(this.lastHovered is ComboBox) || !((ComboBox)this.lastHovered).DroppedDown)
				{
					if (!BubbleHelp.Show(this))
					{
						timerForBubbleHelp.Start();
					}
				}
			}
		}

		#endregion

		#region Tab methods

		/// <summary>
		/// Unboxes the index stored for the page name. An unknown name gives null and the cast
		/// throws NullReferenceException, which callers must handle.
		/// </summary>
		public int Tabs(string tabName)
		{
			return (int)tabs[tabName];
		}

		/// <summary>
		/// Linear search over the pages by Name; returns null when no page matches.
		/// </summary>
		public TabPage GetTabPage(string tabName)
		{
			foreach (TabPage tp in this.tabControl.TabPages)
			{
				if (tp.Name == tabName)
				{
					return tp;
				}
			}
			return null;
		}

		/// <summary>
		/// Selects the first page with the given name and does nothing when none matches.
		/// </summary>
		public void SelectTab(string tabName)
		{
			try
			{
				foreach (TabPage tp in this.tabControl.TabPages)
				{
					if (tp.Name == tabName)
					{
						this.tabControl.SelectedTab = tp;
						return;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adding a page rebuilds the whole name-to-index map, so the indexes follow the pages'
		/// current order.
		/// </summary>
		protected void AddTab(TabPage tabPage)
		{
			this.tabControl.TabPages.Add(tabPage);
			this.InitializeTabsAfterAdd();
		}

		public void RemoveTab(string tabName)
		{
			TabPage tp = GetTabPage(tabName);
			if (tp != null)
			{
				RemoveTab(tp);
			}
		}

		/// <summary>
		/// The page is removed from the control and its child controls are hidden. Its index is
		/// looked up after removal, and any failure is logged.
		/// </summary>
		public void RemoveTab(TabPage tabPage)
		{
			try
			{
				tabControl.TabPages.Remove(tabPage);
				foreach (Control c in tabPage.Controls)
				{
					c.Visible = false;
				}
				this.InitializeTabsAfterRemove(Tabs(tabPage.Name));
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Clears and refills the map from the current page order. Hashtable.Add throws if two
		/// pages share a name.
		/// </summary>
		private void InitializeTabsAfterAdd()
		{
			tabs.Clear();

			for (int i=0; i < tabControl.TabCount; i++)
			{
				tabs.Add(tabControl.TabPages[i].Name, i);
			}
		}

		private void InitializeTabsAfterRemove(int removedTabIdx)
		{

		}


		/// <summary>
		/// Colours every control on the page except the one named richTextBoxFilterPageInfo.
		/// </summary>
		protected void SetBackColor(TabPage tabPage, Color color)
		{
			foreach (Control c in tabPage.Controls)
			{
				if (c.Name != "richTextBoxFilterPageInfo")
				{
					c.BackColor = color;
				}
			}
		}

		/// <summary>
		/// Shows or hides the favorite button, the label and the filter combo together, and
		/// remembers the value.
		/// </summary>
		public bool ComboBoxFilter_Visible
		{
			get
			{
				return comboBoxFilterVisible;
			}
			set
			{
				comboBoxFilterVisible = value;
				this.buttonFavoriteList.Visible = value;
				this.comboBoxFilter.Visible = !value;
				this.comboBoxFilter.Visible = value;
				this.labelFilter.Visible = value;
			}
		}

		public bool RequeryOnLoad
		{
			get
			{
				return requeryOnLoad;
			}
			set
			{
				requeryOnLoad = value;
			}
		}

		public bool SaveOnClosing
		{
			get
			{
				return saveOnClosing;
			}
			set
			{
				saveOnClosing = value;
			}
		}


		public bool RequeryOnSelectedIndexChanged
		{
			get
			{
				return requeryOnSelectedIndexChanged;
			}
			set
			{
				requeryOnSelectedIndexChanged = value;
			}
		}

		/// <summary>
		/// The last requery time lives in io. FilterChanged resets it to 2000-01-01 so that
		/// OnSelectedIndexChanged treats a filter modified after that date as newer and reloads.
		/// </summary>
		public DateTime DataSet_LastRequeried
		{
			get
			{
				return io.dataSet_LastRequeried;
			}
			set
			{
				io.dataSet_LastRequeried = value;
			}
		}

		public string TableNameAcceptingChanges
		{
			get
			{
				return tableNameAcceptingChanges;
			}
		}

		#endregion

		#region Dataset

		/// <summary>
		/// Each of these three hooks also calls the same method on outerTabBase, so editing is
		/// finished and the initializing flag is set along the whole chain of forms sharing one
		/// dataset.
		/// </summary>
		protected virtual void FinishEditing()
		{
			if (this.outerTabBase != null)
			{
				this.outerTabBase.FinishEditing();
			}
		}

		protected virtual void BeginInit()
		{
			IsBeingInitializing = true;
			if (this.outerTabBase != null)
			{
				this.outerTabBase.BeginInit();
			}
		}

		protected virtual void EndInit()
		{
			IsBeingInitializing = false;
			if (this.outerTabBase != null)
			{
				this.outerTabBase.EndInit();
			}
		}

		/// <summary>
		/// Saves one row, then reloads it when io requests automatic requery, the save succeeded,
		/// the form is not closing (or its close was cancelled) and at least one row changed. For
		/// example, inserted 0, updated 1 and deleted 0 sum to 1, so the row is reloaded.
		/// </summary>
		public virtual void SaveMasterRow(DataRow saveRow)
		{
			try
			{
				FinishEditing();

				if (saveRow != null)
				{
					BeginInit();
					// BeginInit and EndInit mark the form as initializing while io writes the row,
					// so handlers that check IsBeingInitializing can ignore the changes it causes.
					io.SaveCurrentRecord(saveRow, string.Empty);
					EndInit();

					if (io.autoRequery && io.saveSuccess)
					{
						if (!this.TabBaseClosing || TabBaseClosingCancel)
						{
							if (io.inserted + io.updated + io.deleted > 0)
							{
								this.LoadMasterRow(saveRow);
							}
						}
					}
				}

				BubbleHelp.Show(this);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				// EndJob runs on every path, including after an exception.
				Log.Instance.EndJob();
			}
		}

		/// <summary>
		/// Saves the whole dataset. io.SaveDataSet receives the closing flag, and its result
		/// becomes TabBaseClosingCancel, which TabBase_Closing copies into e.Cancel.
		/// </summary>
		public virtual void SaveDataSet(object sender, System.EventArgs e)
		{
			try
			{
				FinishEditing();

				BeginInit();
				TabBaseClosingCancel = io.SaveDataSet(TabBaseClosing);
				EndInit();

				if (io.autoRequery && io.saveSuccess)
				{
					if (!this.TabBaseClosing || TabBaseClosingCancel)
					{
						if (io.inserted + io.updated + io.deleted > 0)
						{
							this.LoadDataSet(sender, e);
						}
					}
				}

				// After a failed save, the view moves to the first row that carries an error.
				if (!io.saveSuccess && this.csView != null)
				{
					this.csView.MoveToFirstErrorRow();
				}

				this.tabControl.SelectedTab.Refresh();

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

		public virtual void LoadMasterRow(DataRow loadRow)
		{
			try
			{
				if (loadRow != null)
				{
					Log.Instance.BeginJob("Bill-00029612");

					// The current filter is stored under the FILTER key of the first table's
					// extended properties before each load. Remove comes first because the
					// underlying Hashtable's Add throws on an existing key, and removing a missing
					// key does nothing.
					io.dataset.Tables[0].ExtendedProperties.Remove("FILTER");
					io.dataset.Tables[0].ExtendedProperties.Add("FILTER", GetCurrentFilter());

					FinishEditing();
					BeginInit();
					try
					{
						io.LoadCurrentRecord(loadRow, string.Empty);
					}
					finally
					{
						// EndInit sits in a finally block so that the initializing flag is cleared
						// even when the load throws.
						EndInit();
					}

					BubbleHelp.Show(this);
				}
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
		/// Reloads the whole dataset with the same FILTER property handling and initializing guard
		/// as LoadMasterRow.
		/// </summary>
		public virtual void LoadDataSet(object sender, System.EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Bill-00029612");

				io.dataset.Tables[0].ExtendedProperties.Remove("FILTER");
				io.dataset.Tables[0].ExtendedProperties.Add("FILTER", GetCurrentFilter());

				FinishEditing();

				this.BeginInit();
				try
				{
					io.LoadDataSet(sender, e);
				}
				finally
				{
					this.EndInit();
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

		/// <summary>
		/// This form uses a dataset/filter/dataview set from outside.
		/// </summary>
		/// <param name="datasetToUse">Dataset</param>
		/// <param name="tableName">Table name within the Dataset</param>
		/// <param name="filterToUse">Filter</param>
		public virtual void DisplayOuterDataset(DataSet datasetToUse, string tableName, Filter filterToUse, DataRow rowFilter, TabBase outertabbase)
		{
			// A null dataset returns the form to its own empty dataset and drops the outer filter;
			// outerTabBase keeps its previous value.
			FinishEditing();

			if (datasetToUse == null)
			{
				this.outerDataset = false;
				io.dataset = new DataSet();
				this.outerFilter = null;
			}
			else
			{
				// In outer mode the controls are rebound to the given table and the view is
				// narrowed to the row's key, all inside BeginInit/EndInit.
				this.outerDataset = true;
				this.outerFilter = filterToUse;
				this.outerTabBase = outertabbase;
				this.BeginInit();
				BindToOuterDataset(datasetToUse, tableName);
				ApplyRowFilter(rowFilter);
				this.EndInit();
			}

		}

		/// <summary>
		/// Replaces io's dataset with the outer one and reruns RegisterBindControls with the
		/// controls already registered, so they bind to the named table of that dataset.
		/// </summary>
		protected virtual void BindToOuterDataset(DataSet datasetToUse, string tableName)
		{
			bool be = BubbleHelp.Enabled;
			BubbleHelp.Enabled = false;
			try
			{
				io.dataset = datasetToUse;
				RegisterBindControls(csFilter, csList4Filter, csView, tableName, filterType); 
			}
			finally
			{
				BubbleHelp.Enabled = be;
			}
		}


		/// <summary>
		/// Builds a RowFilter from the view's sort column and the row's value in that column: with
		/// Sort "PARTNER_ID" and a value of 42 it gives "PARTNER_ID = 42". This needs a
		/// single-column sort without a direction, a value that needs no quoting, such as a number,
		/// and a non-null row.
		/// </summary>
		protected virtual void ApplyRowFilter(DataRow rowFilter)
		{
			bool be = BubbleHelp.Enabled;
			BubbleHelp.Enabled = false;
			try
			{
				if (csView != null)
				{
					csView.DataView.RowFilter = csView.DataView.Sort + " = " + rowFilter[csView.DataView.Sort].ToString();
					csView.MoveToRow(rowFilter);
				}
			}
			finally
			{
				BubbleHelp.Enabled = be;
			}
		}

		#endregion

		#region Filter

		/// <summary>
		/// The filter handlers do nothing when filterType is null. RequeryFilter only rebuilds the
		/// combo from arrayFilters.
		/// </summary>
		protected virtual void RequeryFilter(object sender, System.EventArgs e)
		{
			if (filterType != null)
			{
				this.SetComboBoxFilter();
				BubbleHelp.Show(this);
			}
		}

		protected virtual void SaveFilter(object sender, System.EventArgs e)
		{
			if (filterType != null)
			{
				// EndCurrentEdit pushes pending edits from the filter editor into the bound Filter
				// before it is saved.
				bindingManagers[(int)this.Tabs("filter")].EndCurrentEdit();

				csFilter.Save();
				// The saved filter becomes the stored current filter for this type, so
				// SetComboBoxFilter selects it.
				Settings.Instance.SetCurrentFilterID(this.filterType, csFilter.Filter.FilterId);

				this.SetComboBoxFilter();

				this.SetBackColor(this.filter, SystemColors.Control);
				BubbleHelp.Show(this);
			}
		}

		protected virtual void NewFilter(object sender, System.EventArgs e)
		{
			if (filterType != null)
			{
				bindingManagers[(int)this.Tabs("filter")].EndCurrentEdit();

				this.csFilter.FinishEditing();

				// The new filter takes the current favorites mode, so it stays visible when only
				// favorites are listed. Its id is stored as current before the combo is rebuilt.
				Filter filter = Filter.New(this.filterType, true);
				filter.IsFavorite = this.favoriteList;
				Settings.Instance.SetCurrentFilterID(filterType, filter.FilterId);

				this.SetComboBoxFilter();
				this.FilterChanged(sender, e);
				this.SetBackColor(this.filter, SystemColors.Control);
				// The new filter is unlocked and its name field is focused for editing.
				this.csFilter.FocusFilterName();
				this.csFilter.Locked = false;
				BubbleHelp.Show(this);
			}
		}

		protected virtual void CopyFilter(object sender, System.EventArgs e)
		{
			// Copy needs a current filter; with none selected, the call does nothing.
			Filter filter = this.GetCurrentFilter();

			if (filterType != null && filter != null)
			{
				bindingManagers[(int)this.Tabs("filter")].EndCurrentEdit();

				this.csFilter.FinishEditing();

				Filter newFilter = Filter.Copy(filter, true);
				Settings.Instance.SetCurrentFilterID(filterType, newFilter.FilterId);

				this.SetComboBoxFilter();
				this.FilterChanged(sender, e);
				this.SetBackColor(this.filter, SystemColors.Control);
				this.csFilter.FocusFilterName();
				this.csFilter.Locked = false;
				BubbleHelp.Show(this);
			}
		}

		/// <summary>
		/// Called before the current row is removed from its list: on the last row the binding
		/// moves to the one before it, since Mono's CurrencyManager.Refresh keeps a position past
		/// the end of the shortened list.
		/// </summary>
		protected static void LeaveLastRow(BindingManagerBase rows)
		{
			// With 5 rows at position 4, the position becomes 3; positions 0 to 3 are left
			// unchanged.
			if (rows.Position == rows.Count - 1)
				rows.Position--;
		}

		protected virtual void DeleteFilter(object sender, System.EventArgs e)
		{
			Filter filter = this.GetCurrentFilter();

			if (filterType != null && filter != null)
			{
				try
				{
					bindingManagers[(int)this.Tabs("filter")].EndCurrentEdit();

					// Only an OK answer deletes; the refresh and combo rebuild below run either
					// way.
					if (Log.Instance.NotifyUser("Are you sure you would like to delete the current filter?", "Yes", "No") == DialogResult.OK)
					{
						Log.Instance.BeginJob("Core-000126687");

						DataLayer.Instance.DeleteFilter(filter.FilterId);
						// The position is moved before arrayFilters shrinks, and the
						// CurrencyManager refresh below then rereads the shorter list.
						LeaveLastRow(bindingManagers[(int)this.Tabs("filter")]);
						this.arrayFilters.Remove(filter);
					}

					((CurrencyManager)bindingManagers[(int)this.Tabs("filter")]).Refresh();

					this.SetComboBoxFilter();
					this.FilterChanged(sender, e);
					this.SetBackColor(this.filter, SystemColors.Control);
					BubbleHelp.Show(this);
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);
					BubbleHelp.Show(this);
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}

		/// <summary>
		/// Turns off favorites-only mode first, so a filter chosen from elsewhere appears in the
		/// combo even when it is not a favorite.
		/// </summary>
		public void SelectFilter(int filterID)
		{
			this.favoriteList = false;
			Settings.Instance.SetCurrentFilterID(this.filterType, filterID);
			this.SetComboBoxFilter();
			this.FilterChanged(this, System.EventArgs.Empty);
			this.SetBackColor(this.filter, SystemColors.Control);
			BubbleHelp.Show(this);
		}

		protected virtual void FilterChanged(object sender, System.EventArgs e)
		{
			// In company mode the combo selection sets the current company, and no filter logic
			// runs.
			if (this.comboBoxFilterContent == ComboFilterContent.Company)
			{
				Settings.Instance.CurrentCompanyId = Convert.ToInt32(comboBoxFilter.SelectedItemID);
				return;
			}

			if (this.comboBoxFilterContent == ComboFilterContent.Filter && filterType != null)
			{
				if (comboBoxFilter.SelectedItemID != null)
				{
					Settings.Instance.SetCurrentFilterID(this.filterType, Convert.ToInt32(comboBoxFilter.SelectedItemID));
					Filter filter = null;
					// p becomes the index of the matching filter. With a match at index 2, items 0
					// and 1 raise p to 1 and the match raises it to 2. Without a match, p ends at
					// the last index and filter stays null.
					int p = -1;
					foreach (Filter f in arrayFilters)
					{
						if (f.FilterId == (int)comboBoxFilter.SelectedItemID)
						{
							filter = f;
							p++;
							break;
						}
						p++;
					}

					if (this.csFilter != null)
					{
						// The binding position moves before csFilter.Filter is set, so the binding
						// and the filter editor show the same filter.
						bindingManagers[(int)this.Tabs("filter")].Position = p;
						((CurrencyManager)bindingManagers[(int)this.Tabs("filter")]).Refresh();
						this.csFilter.Filter = filter;
					}

					if (filter != null && this.csList4Filter != null)
					{
						this.csList4Filter.SelectedClinetView = filter.DefaultClientView;
					}

					// Resetting the requery time makes OnSelectedIndexChanged reload on the next
					// switch to a data tab for a filter modified after that date.
					this.io.dataSet_LastRequeried = new DateTime(2000, 1, 1);
				}
				else
				{
					// With no selection, the binding is cleared to position -1, and the editor
					// gets whatever GetCurrentFilter then returns.
					bindingManagers[(int)this.Tabs("filter")].Position = -1;
					((CurrencyManager)bindingManagers[(int)this.Tabs("filter")]).Refresh();
					this.csFilter.Filter = this.GetCurrentFilter();
				}
				BubbleHelp.Show(this);
			}
		}


		/// <summary>
		/// Fills the combo with one entry per company and selects the current company. With exactly
		/// one company, the combo, its label and the favorite button are hidden.
		/// </summary>
		protected void SetComboBoxFilterCompany()
		{
			comboBoxFilter.DroppedDown = false;
			comboBoxFilter.Items.Clear();

			foreach (DataRow dr in DataPool.Instance.Companies.Tables[0].Rows)
			{
				comboBoxFilter.Items.Add(new ComboBoxImageItem(Convert.ToInt32(dr["COMPANY_ID"]), dr["COMPANY_NAME"].ToString(), 4, string.Empty)); 
			}

			comboBoxFilter.SelectedItemID = Settings.Instance.CurrentCompanyId;

			if (comboBoxFilter.Items.Count == 1)
			{
				this.ComboBoxFilter_Visible = false;
			}
			else
			{
				this.ComboBoxFilter_Visible = true;
			}

			this.comboBoxFilterContent = ComboFilterContent.Company;
			labelFilter.Text = Log.Instance.GetClientMessage("Companies -->");
			// The favorite button applies only to filters, so it is hidden in company mode.
			this.buttonFavoriteList.Visible = false;
		}


		/// <summary>
		/// Fills the combo with partners and keeps the previous selection if there was one;
		/// otherwise it selects the first partner. An empty list hides the combo.
		/// </summary>
		protected void SetComboBoxFilterPartner()
		{
			object oPrevID = comboBoxFilter.SelectedItemID; 

			comboBoxFilter.DroppedDown = false;
			comboBoxFilter.Items.Clear();

			foreach (DataRow dr in DataPool.Instance.Partners.Tables[0].Rows)
			{
				comboBoxFilter.Items.Add(new ComboBoxImageItem(Convert.ToInt32(dr["PARTNER_ID"]), dr["PARTNER_NAME"].ToString(), 2, string.Empty)); 
			}

			if (comboBoxFilter.Items.Count > 0)
			{
				if (oPrevID == null || oPrevID.Equals(DBNull.Value))
				{
					comboBoxFilter.SelectedItemID = ((ComboBoxImageItem)comboBoxFilter.Items[0]).ItemID;
				}
				else
				{
					comboBoxFilter.SelectedItemID = oPrevID;
				}
				this.ComboBoxFilter_Visible = true;
			}
			else
			{
				this.ComboBoxFilter_Visible = false;
			}

			this.comboBoxFilterContent = ComboFilterContent.Partner;
			labelFilter.Text = Log.Instance.GetClientMessage("Customers / Suppliers -->");
			this.buttonFavoriteList.Visible = false;
		}



		protected int GenerateTableSchema(string tableName, string defaultViewSort, string coreClientView)
		{
			return io.GenerateTableSchema(tableName, defaultViewSort, coreClientView);
		}

		/// <summary>
		/// Records the filter editor, list and view controls and binds them to io's dataset. A
		/// binding is replaced only when the filter list reference or the table actually changed,
		/// so repeated calls keep current positions. A missing control clears that tab's binding
		/// manager.
		/// </summary>
		protected void RegisterBindControls(CSFilter f, CSIListControl l, CSViewBase v, string tableName, string fType)
		{
			filterType = fType;
			csFilter = f;
			csList4Filter = l;
			csView = v;

			if (filterType != string.Empty)
			{
				if (arrayFilters != DataPool.Instance.GetFilterArray(filterType))
				{
					arrayFilters = DataPool.Instance.GetFilterArray(filterType);

					if (csFilter != null)
					{
						// The filter tab's binding manager comes from the editor's BindingContext
						// for the filter list, which FilterChanged and GetCurrentFilter then
						// position and read.
						bindingManagers[(int)this.Tabs("filter")] = csFilter.BindingContext[arrayFilters];
						csFilter.parentTabBase = this;
					}
				}
			}
			else
			{
				bindingManagers[(int)this.Tabs("filter")] = null;
			}
			
			if (csList4Filter != null)
			{
				if (csList4Filter.DataTable != io.dataset.Tables[tableName])
				{
					csList4Filter.DataTable = io.dataset.Tables[tableName];
				}
			}
			else
			{
				// The list tab's binding manager is only cleared here; when a list control exists,
				// its entry is left as it was.
				bindingManagers[(int)this.Tabs("list")] = null;
			}

			if (csView != null)
			{
				if (csView.DataTable != io.dataset.Tables[tableName])
				{
					csView.DataTable = io.dataset.Tables[tableName];
					// The view's own binding manager becomes the view tab's entry, which
					// CustomizeControls reads for the position and count.
					bindingManagers[(int)this.Tabs("view")] = csView.BindingManager;
					csView.ParentTabBase = this;
				}
			}
			else
			{
				bindingManagers[(int)this.Tabs("view")] = null;
			}
		}

		/// <summary>
		/// Registers the six filter handlers on the filter tab. AddMethod ignores a slot that is
		/// already enabled, so a derived form that registered its own handler earlier keeps it. The
		/// combo is then filled and synchronised with the current filter.
		/// </summary>
		protected void ConnectFilterControl()
		{
			this.AddMethod(this.Tabs("filter"), new EventHandler(this.RequeryFilter), MethodType.Requery);
			this.AddMethod(this.Tabs("filter"), new EventHandler(this.SaveFilter), MethodType.Save);
			this.AddMethod(this.Tabs("filter"), new EventHandler(this.NewFilter), MethodType.New);
			this.AddMethod(this.Tabs("filter"), new EventHandler(this.CopyFilter), MethodType.Copy);
			this.AddMethod(this.Tabs("filter"), new EventHandler(this.DeleteFilter), MethodType.Delete);
			this.AddMethod(this.Tabs("filter"), new EventHandler(this.FilterChanged), MethodType.FilterChanged);

			this.buttonFavoriteList.Visible = true;

			this.SetComboBoxFilter();
			this.FilterChanged(this, new System.EventArgs());
		}

		/// <summary>
		/// Sets the filter controls and loads the filter list for the type before the handler
		/// registration and combo setup run.
		/// </summary>
		protected void ConnectFilterControl(CSFilter f, CSIListControl l, string fType)
		{
			filterType = fType;
			csFilter = f;
			csList4Filter = l;

			arrayFilters = DataPool.Instance.GetFilterArray(filterType);

			this.ConnectFilterControl();
		}

		/// <summary>
		/// Rebuilds the combo and then resynchronises the filter binding, in that order.
		/// </summary>
		public void RefreshFilters()
		{
			this.RequeryFilter(this, System.EventArgs.Empty);
			this.FilterChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// In outer mode, returns the outer form's filter. Otherwise, only in filter mode, it
		/// returns the filter at the binding position when an editor exists, or the filter whose id
		/// matches the combo selection when it does not. Any exception is logged and yields null.
		/// </summary>
		public virtual Filter GetCurrentFilter()
		{
			try
			{
				if (this.outerDataset && this.outerFilter != null)
				{
					return this.outerFilter;
				}

				Filter filter;

				if (this.comboBoxFilterContent == ComboFilterContent.Filter && filterType != null)
				{
					filter = null;
					if (this.csFilter != null)
					{
						if (bindingManagers[(int)this.Tabs("filter")].Position != -1)
						{
							filter = (Filter)bindingManagers[(int)this.Tabs("filter")].Current;
						}
					}
					else
					{
						if (comboBoxFilter.SelectedItemID != null && !comboBoxFilter.SelectedItemID.Equals(DBNull.Value))
						{
							foreach (Filter f in arrayFilters)
							{
								if (f.FilterId == (int)comboBoxFilter.SelectedItemID)
								{
									filter = f;
									break;
								}
							}
						}
					}
					return filter;
				}

				return null;
			}
			catch (Exception ex)
			{
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(ex);
				}
				return null;
			}
		}

		/// <summary>
		/// Rebuilds the combo from arrayFilters, listing either all filters or only the favorites.
		/// </summary>
		protected virtual void SetComboBoxFilter()
		{
			if (filterType != null)
			{
				comboBoxFilter.DroppedDown = false;
				comboBoxFilter.Items.Clear();

				foreach (Filter f in arrayFilters)
				{
					if (!this.favoriteList || f.IsFavorite)
					{
						comboBoxFilter.Items.Add(f.GetFilterName4Combo());
					}
				}

				// If favorites-only leaves the combo empty, the mode is switched off and the
				// method runs once more. That second pass has favoriteList false, so it cannot
				// recurse again.
				if (comboBoxFilter.Items.Count == 0 && this.favoriteList)
				{
					this.favoriteList = false;
					this.SetComboBoxFilter();
				}
				else
				{
					// The stored filter id is selected. When it matches no item and items exist,
					// the first item is taken and its id is stored as the current filter.
					comboBoxFilter.SelectedItemID = Settings.Instance.GetCurrentFilterID(filterType);

					if (comboBoxFilter.Items.Count != 0)
					{
						if (comboBoxFilter.SelectedItemID == null)
						{
							comboBoxFilter.SelectedIndex = 0;
							Settings.Instance.SetCurrentFilterID(this.filterType, (int)comboBoxFilter.SelectedItemID);
						}
					}
				}

				// Image 5 on the favorite button marks favorites-only mode; -1 shows no image.
				if (this.favoriteList)
				{
					buttonFavoriteList.ImageIndex = 5;
				}
				else
				{
					buttonFavoriteList.ImageIndex = -1;
				}
			}
		}

		/// <summary>
		/// Toggles favorites-only mode, then refreshes the combo and the filter binding.
		/// </summary>
		private void buttonFavoriteList_Click(object sender, System.EventArgs e)
		{
			this.favoriteList = !this.favoriteList;
			this.SetComboBoxFilter();
			this.FilterChanged(sender, e);
			this.SetBackColor(this.filter, SystemColors.Control);
			BubbleHelp.Show(this);
		}

		#endregion

		#region Toolbar Events

		/// <summary>
		/// Maps the clicked toolbar item to its event method; the help item opens the user guide
		/// directly.
		/// </summary>
		private void smartToolBarTop_ItemClick(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				if (toolNew == e.Item)
				{
					NewEvent(this, new EventArgs());
				}
				else if (toolAnalytics == e.Item)
				{
					AnalyticsEvent(this, new EventArgs());
				}
				else if (toolPrint == e.Item)
				{
					PrintEvent(this, new EventArgs());
				}
				else if (toolPrintPreview == e.Item)
				{
					PrintPreviewEvent(this, new EventArgs());
				}
				else if (toolCopy == e.Item)
				{
					CopyEvent(this, new EventArgs());
				}
				else if (toolDelete == e.Item)
				{
					DeleteEvent(this, new EventArgs());
				}
				else if (toolUndo == e.Item)
				{
					UndoEvent(this, new EventArgs());
				}
				else if (toolRequery == e.Item)
				{
					RequeryEvent(this, new EventArgs());
				}
				else if (toolSave == e.Item)
				{
					SaveEvent(this, new EventArgs());
				}
				else if (toolMoveFirst == e.Item)
				{
					MoveFirstEvent(this, new EventArgs());
				}
				else if (toolMovePrev == e.Item)
				{
					MovePrevEvent(this, new EventArgs());
				}
				else if (toolMoveNext == e.Item)
				{
					MoveNextEvent(this, new EventArgs());
				}
				else if (toolMoveLast == e.Item)
				{
					MoveLastEvent(this, new EventArgs());
				}
				else if (toolSort == e.Item)
				{
					SortEvent(this, new EventArgs());
				}
				else if (toolPlusDigit == e.Item)
				{
					PlusDigitEvent(this, new EventArgs());
				}
				else if (toolMinusDigit == e.Item)
				{
					MinusDigitEvent(this, new EventArgs());
				}
				else if (toolExcel == e.Item)
				{
					ExcelEvent(this, new EventArgs());
				}
				else if (toolAbout == e.Item)
				{
					MainForm.Instance.StartUsersGuidepdf();
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Both the localized and the raw "Saját" text select the same entry: the data layer gets a
		/// fixed code, DataPool stores the raw text and the combo selects the localized item. Other
		/// values are passed through unchanged.
		/// </summary>
		public void ChangeCurrency(string currency, bool triggerCurrencyChanged)
		{
			try
			{
				if (currency == Log.Instance.GetClientMessage("Saját") || currency == "Saját")
				{
					DataLayer.Instance.SetCurrency("XXX");
					DataPool.Instance.CurrentCurrency = "Saját";

					this.SelectSmartComboItem(comboboxCurrencies, Log.Instance.GetClientMessage("Saját"));
				}
				else
				{
					DataLayer.Instance.SetCurrency(currency);
					DataPool.Instance.CurrentCurrency = currency;

					this.SelectSmartComboItem(comboboxCurrencies, DataPool.Instance.CurrentCurrency);
				}

				// The selected tab's currency handler runs only when requested; OnTabBaseActivate
				// passes false to resync silently.
				if (triggerCurrencyChanged)
				{
					this.CurrencyChangedEvent(this, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// The selection-change and item-click events both call this. The item's text is remembered
		/// before the change is applied.
		/// </summary>
		private void comboboxCurrencies_CurrrencyChanged()
		{
			try
			{
				this.comboboxCurrencies.CloseDropDown();

				Xceed.SmartUI.SmartItem item = this.comboboxCurrencies.SelectedItem;

				currentCurrency = item.Text;

				this.ChangeCurrency(item.Text, true);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}

		}

		private void comboboxCurrencies_SelectedItemChanged(object sender ,EventArgs e )
		{
			this.comboboxCurrencies_CurrrencyChanged();
		}

		private void comboboxCurrencies_ItemClicked(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			this.comboboxCurrencies_CurrrencyChanged();
		}

		#endregion

		#region Methods in memory

		public delegate void BindingHandler();

		/// <summary>
		/// Registers a handler only when the slot's flag is false, so a second call for an enabled
		/// slot is ignored. A slot that was disabled or removed can be filled again.
		/// </summary>
		protected void AddMethod(int tabIndex, Delegate method, MethodType methodType)
		{
			if (!boolArray[tabIndex, (int)methodType])
			{
				boolArray[tabIndex, (int)methodType] = true;
				methodArray[tabIndex, (int)methodType] = method;
			}
		}

		/// <summary>
		/// Clears both the flag and the delegate, so EnableControl cannot bring the slot back.
		/// </summary>
		public void RemoveMethod(string tabName, MethodType methodType)
		{
			boolArray[this.Tabs(tabName), (int)methodType] = false;
			methodArray[this.Tabs(tabName), (int)methodType] = null;
		}

		private void ClearMethods()
		{
			boolArray = new bool[tabControl.TabCount, methods];
			methodArray = new System.Delegate[tabControl.TabCount, methods];
		}

		/// <summary>
		/// Turning a slot off keeps its delegate, so EnableControl can turn it back on.
		/// EnableControl does nothing for a slot that never had a handler.
		/// </summary>
		public void DisableControl(string tabName, MethodType m)
		{
			boolArray[this.Tabs(tabName), (int)m] = false;
		}

		public void EnableControl(string tabName, MethodType m)
		{
			if (methodArray[this.Tabs(tabName), (int)m] != null)
			{
				boolArray[this.Tabs(tabName), (int)m] = true;
			}
		}

		/// <summary>
		/// These overloads apply to every tab in the map, from index 0 to the number of mapped
		/// pages minus one.
		/// </summary>
		public void DisableControl(MethodType m)
		{
			for (int i = 0; i < tabs.Count; i++)
			{
				boolArray[i, (int)m] = false;
			}
		}

		public void EnableControl(MethodType m)
		{
			for (int i = 0; i < tabs.Count; i++)
			{
				if (methodArray[i, (int)m] != null)
				{
					boolArray[i, (int)m] = true;
				}
			}
		}

		/// <summary>
		/// Runs the slot's delegate through Control.Invoke on the form's thread only when it is
		/// registered and enabled, and returns its result or null.
		/// </summary>
		public object InvokeMethod(int index, MethodType methodType)
		{
			if (methodArray[index, (int)methodType] != null && boolArray[index, (int)methodType])
			{
				return this.Invoke(methodArray[index, (int)methodType]);
			}
			return null;
		}

		/// <summary>
		/// Runs each distinct delegate once across all tabs. Two EventHandler instances for the
		/// same method and target compare equal, so a handler registered on filter, list and view
		/// runs only for the first of them. A delegate seen first on a disabled tab is still marked
		/// as seen.
		/// </summary>
		private void InvokeMethods(MethodType methodType)
		{
			ArrayList al = new ArrayList();

			for (int i = 0; i < tabs.Count; i++)
			{
				if (!al.Contains(methodArray[i, (int)methodType]))
				{
					al.Add(methodArray[i, (int)methodType]);
					InvokeMethod(i, methodType);
				}
			}
		}

		/// <summary>
		/// Each toolbar event runs the selected tab's handler for its action, usually followed by
		/// its PositionChanged handler and CustomizeControls, so the navigator and tool states
		/// match the new position.
		/// </summary>
		public void RequeryEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Requery);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
		}

		public void SaveEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Save);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
		}

		public void PrintEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Print);
		}

		public void PrintPreviewEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PrintPreview);
		}

		public void AnalyticsEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Analytics);
		}

		public virtual void NewEvent(object sender, System.EventArgs e)
		{
			// The MoveLast handler runs after New and before PositionChanged.
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.New);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.MoveLast);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
		}

		public virtual void CopyEvent(object sender, System.EventArgs e)
		{
			// The navigator text boxes are enabled for the duration of the action and disabled
			// again at the end.
			FlashNavBar(true);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Copy);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.MoveLast);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
			FlashNavBar(false);
		}

		public void DeleteEvent(object sender, System.EventArgs e)
		{
			FlashNavBar(true);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Delete);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
			FlashNavBar(false);
		}

		public void UndoEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Undo);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
		}

		public void MoveFirstEvent(object sender, System.EventArgs e)
		{
			FlashNavBar(true);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.MoveFirst);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
			FlashNavBar(false);
		}

		public void MovePrevEvent(object sender, System.EventArgs e)
		{
			FlashNavBar(true);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.MovePrev);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
			FlashNavBar(false);
		}

		public void MoveNextEvent(object sender, System.EventArgs e)
		{
			FlashNavBar(true);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.MoveNext);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
			FlashNavBar(false);
		}

		public void MoveLastEvent(object sender, System.EventArgs e)
		{
			FlashNavBar(true);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.MoveLast);
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
			CustomizeControls();
			FlashNavBar(false);
		}

		public void SortEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Sort);
			CustomizeControls();
		}

		public void PlusDigitEvent(object sender, System.EventArgs e)
		{
			// The digit count is kept between 0 and 4. At either limit the setting stays
			// unchanged, but the tab handler still runs.
			if (Settings.Instance.CurrencyDigits < 4)
			{
				Settings.Instance.CurrencyDigits += 1;
			}
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PlusDigit);
		}

		public void MinusDigitEvent(object sender, System.EventArgs e)
		{
			if (Settings.Instance.CurrencyDigits > 0)
			{
				Settings.Instance.CurrencyDigits -= 1;
			}
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.MinusDigit);
		}

		public void ExcelEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Excel);
		}

		public void CurrencyChangedEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.CurrencyChanged);
		}

		public void EmployeeChangedEvent(object sender, System.EventArgs e)
		{
			InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.EmployeeChanged);
		}

		#endregion

		#region Protected virtual methods

		/// <summary>
		/// Hooks for derived forms: returning true from OnTabBaseLoad, OnTabBaseClosing or
		/// OnFilterChanged skips the default requery, save or filter handling in the matching
		/// event.
		/// </summary>
		protected virtual bool OnTabBaseLoad()
		{
			return false;
		}

		protected virtual bool OnTabBaseClosing()
		{
			return false;
		}

		protected virtual bool OnFilterChanged()
		{
			return false;
		}

		#endregion

		#region Events

		/// <summary>
		/// Load does nothing without a main form. Bubble help is off during the initial load, and
		/// its previous state is restored in finally.
		/// </summary>
		private void TabBase_Load(object sender, System.EventArgs e)
		{
			if (MainForm.Instance != null)
			{
				bool be = BubbleHelp.Enabled;
				BubbleHelp.Enabled = false;

				if (this.Modal)
				{
					toolBack.Visible = false;

					Size z = this.MinimumSize;
					// A modal form is sized to the main client area minus 300 by 100, but not
					// below MinimumSize (750 by 550 in the designer). With 1280 by 900 it becomes
					// 980 by 800; with 1000 by 600 it stays at 750 by 550.
					int mywidth = Math.Max(z.Width, MainForm.Instance.EffectiveClientSize.Width - 300);

					z = this.MinimumSize;
					int myheight = Math.Max(z.Height, MainForm.Instance.EffectiveClientSize.Height - 100);

					this.Width = mywidth;
					this.Height = myheight;
					MainForm.Instance.CenterFormToMainForm(this);

					// The window button panel shrinks by 21 pixels and moves right by the same
					// amount, so the hidden main-form minimize button leaves no gap.
					panelWindowsButtons.Size -= new Size(21, 0);
					panelWindowsButtons.Location += new Size(21, 0);
					buttonMinimizeMainform.Visible = false;
					buttonMinimize.Image = Properties.Resources.MinimizeButtonDouble;
				}


				try
				{
					DataPool.Instance.FormLoadedThatUseFilterType(filterType);

					if (!OnTabBaseLoad())
					{
						// The default load requeries the selected tab, then runs the Binding and
						// PositionChanged handlers across all tabs, each distinct delegate once.
						InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Requery);
						InvokeMethods(MethodType.Binding);
						InvokeMethods(MethodType.PositionChanged);
					}

					CustomizeControls();
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);
				}
				finally
				{
					BubbleHelp.Enabled = be;
				}

				try
				{
					// The trace log entry is best effort, and its failure is ignored.
					DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", this.Name + " Loaded", string.Empty, string.Empty);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Hides this form's toolbar and clears the active title when focus leaves;
		/// OnTabBaseActivate reverses both.
		/// </summary>
		public virtual void OnTabBaseLeave()
		{
			MainForm.Instance.ShowMainMenuIfAllMinimalized();
			smartToolBarTop.Visible = false;
			MainForm.activeFormText = string.Empty;
		}

		private void TabBase_Leave(object sender, System.EventArgs e)
		{
			this.OnTabBaseLeave();
		}

		public virtual void OnTabBaseActivate()
		{
			try
			{
				// When the global currency differs, the form's remembered currency is reapplied
				// without notifying the tab. The inner test skips the case where the pool holds
				// the raw "Saját" and this form holds the localized text, since both mean the same
				// entry.
				if (DataPool.Instance.CurrentCurrency != currentCurrency)
				{
					if (DataPool.Instance.CurrentCurrency != "Saját" || currentCurrency != Log.Instance.GetClientMessage("Saját"))
					{
						this.ChangeCurrency(currentCurrency, false);
					}
				}

				// The toolbar shows only if ShowToolBarTop allows it, so a child dialog opened
				// with moveToolBar false keeps it hidden.
				smartToolBarTop.Visible = showToolBarTop;

				this.CustomizeControls();
				MainForm.activeFormText = this.Text;
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		private void TabBase_Enter(object sender, System.EventArgs e)
		{
			MainForm.Instance.ShowMainMenuIfAllMinimalized();
			this.BringToFront();
		}


		private void TabBase_Activate(object sender, System.EventArgs e)
		{
			this.OnTabBaseActivate();
		}


		/// <summary>
		/// True only while TabBase_Closing runs its saves. SaveMasterRow and SaveDataSet use it to
		/// skip reloading a form that is closing.
		/// </summary>
		protected bool TabBaseClosing;

		/// <summary>
		/// Set by SaveDataSet from io's result and copied into e.Cancel when closing ends.
		/// </summary>
		protected bool TabBaseClosingCancel;

		private void TabBase_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (MainForm.Instance != null)
				{
					BubbleHelp.UserControl = false;
				}

				// TabBaseClosingCancel is reset before the saves, so only a save during this close
				// can cancel it.
				TabBaseClosing = true;
				TabBaseClosingCancel = false;
				FinishEditing();

				DataPool.Instance.FormClosedThatUseFilterType(filterType);
				if (!OnTabBaseClosing())
				{
					if (saveOnClosing)
					{
						// Every tab except the filter tab gets its Save handler run; with no
						// filter tab in the map, all tabs are saved.
						for (int i = 0; i < tabs.Count; i++)
						{
							if (tabs["filter"] == null || i != (int)tabs["filter"])
							{
								InvokeMethod(i, MethodType.Save);
							}
						}
					}
				}
				Log.Instance.EndJob();
				TabBaseClosing = false;
				e.Cancel = TabBaseClosingCancel;

				// A cancelled close re-registers this form's filter type with DataPool, undoing
				// the release made above.
				if (e.Cancel)
				{
					DataPool.Instance.FormLoadedThatUseFilterType(filterType);
				}
				else
				{
					// A non-modal form is hidden before the close completes, and then the main
					// form's menu check runs.
					if (!Modal)
					{
						Visible = false;
						MainForm.Instance.ShowMainMenuIfAllMinimalized();
					}
				
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// On a switch to a non-filter tab, the data reloads only when the current filter was
		/// modified after the last requery. The filter editor is locked after every switch.
		/// </summary>
		protected virtual void OnSelectedIndexChanged()
		{
			try
			{
				if (RequeryOnSelectedIndexChanged)
				{
					Filter filter = GetCurrentFilter();
					if (filter != null && !this.tabControl.SelectedTab.Equals(this.filter))
					{
						if (filter.LastModified > io.dataSet_LastRequeried)
						{
							LoadDataSet(this, new System.EventArgs());
						}
					}
				}
				CustomizeControls();

				if (this.csFilter != null)
				{
					this.csFilter.Locked = true;
				}

				BubbleHelp.Show(this);
			}
			catch (Exception ex)
			{
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(ex);
				}
			}
		}

		protected void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Pending edits are committed and any bubble is hidden before the switch logic
				// runs.
				this.FinishEditing();
				BubbleHelp.HideBubble(false);

				this.OnSelectedIndexChanged();
			}
			catch (Exception ex)
			{
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(ex);
				}
			}
		}


		/// <summary>
		/// A derived form can take over a combo selection by returning true from OnFilterChanged.
		/// Otherwise the selected tab runs its FilterChanged, Requery and PositionChanged handlers
		/// in that order.
		/// </summary>
		private void comboBoxFilter_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				if (!OnFilterChanged())
				{
					InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.FilterChanged);
					InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.Requery);
					InvokeMethod(this.Tabs(tabControl.SelectedTab.Name), MethodType.PositionChanged);
				}
				CustomizeControls();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		private void buttonRestore_Click(object sender, System.EventArgs e)
		{
			RestoreButtonClick();
		}
		private void buttonMinimize_Click(object sender, System.EventArgs e)
		{
			Minimalize();
		}
		private void buttonMinimizeMainform_Click(object sender, System.EventArgs e)
		{
			MainForm.Instance.WindowState = FormWindowState.Minimized;
		}
		#endregion

		#region Control & set Visible Navigation, Undo, Excel toolbar buttons 

		/// <summary>
		/// Shows or hides the record counter, its separator label and the four move tools together.
		/// </summary>
		private bool ShowRecordNavigator
		{
			get
			{
				return textBoxRecordCount.Visible;
			}

			set
			{
				textBoxRecordCount.Visible = value;
				textBoxNavPosition.Visible = value;
				labelTool1.Visible = value;
				toolMoveFirst.Visible = value;
				toolMoveLast.Visible = value;
				toolMoveNext.Visible = value;
				toolMovePrev.Visible = value;
			}
		}

		/// <summary>
		/// The position is shown one-based. Setting a value below 1 hides the navigator; a value
		/// above 0 shows it.
		/// </summary>
		private int RecordPosition
		{
			get
			{
				return Convert.ToInt32(textBoxNavPosition.VirtualTextBox.Text);
			}
			set
			{
				textBoxNavPosition.VirtualTextBox.Text = Convert.ToString(value);

				if (value < 1)
				{
					this.ShowRecordNavigator = false;
				}
				else
				{
					this.ShowRecordNavigator = true;
				}
			}
		}

		/// <summary>
		/// CustomizeControls sets RecordCount after RecordPosition, so the count decides whether
		/// ShowRecordNavigator ends up true.
		/// </summary>
		private int RecordCount
		{
			get
			{
				return Convert.ToInt32(textBoxRecordCount.VirtualTextBox.Text);
			}
			set
			{
				textBoxRecordCount.VirtualTextBox.Text = Convert.ToString(value);

				if (value < 1)
				{
					this.ShowRecordNavigator = false;
				}
				else
				{
					this.ShowRecordNavigator = true;
				}
			}
		}

		/// <summary>
		/// Stores the preference and applies it at once; OnTabBaseActivate reapplies it.
		/// </summary>
		public bool ShowToolBarTop
		{
			get
			{
				return this.showToolBarTop;
			}
			set
			{
				this.showToolBarTop = value;
				this.smartToolBarTop.Visible = value;
			}
		}

		public void FlashNavBar(bool onoff)
		{
			textBoxNavPosition.Enabled = onoff;
			textBoxRecordCount.Enabled = onoff;
		}

		/// <summary>
		/// Refreshes the toolbar and the main menu for the selected tab from its binding manager
		/// and its row of boolArray.
		/// </summary>
		public virtual void CustomizeControls()
		{
			if (MainForm.Instance != null)
			{
				if (tabControl.SelectedTab != null)
				{
					int iPos = -1;
					int iCount = 0;

					try
					{
						// A tab without a binding manager throws here. The catch then shows -1 for
						// both values, which hides the navigator.
						iPos = bindingManagers[this.Tabs(tabControl.SelectedTab.Name)].Position;
						iCount = bindingManagers[this.Tabs(tabControl.SelectedTab.Name)].Count;

						// The position is zero-based: position 0 of 5 rows shows 1 / 5, and
						// position -1 with no rows shows 0 / 0.
						this.RecordPosition = iPos + 1;
						this.RecordCount = iCount;
					}
					catch
					{
						this.RecordCount = -1;
						this.RecordPosition = -1;
					}
					
					// The literal indexes are MethodType values: 1 Requery, 2 Save, 3 Print, 4
					// PrintPreview, 5 New through 16 Excel, 18 CurrencyChanged and 22 Analytics.
					// Reordering MethodType would attach tools to the wrong slots.
					toolRequery.Visible      = boolArray[this.Tabs(tabControl.SelectedTab.Name),  1];
					toolSave.Visible         = boolArray[this.Tabs(tabControl.SelectedTab.Name),  2];

					toolPrint.Visible        = boolArray[this.Tabs(tabControl.SelectedTab.Name),  3];
					MainForm.Instance.menuItemPrint.Enabled     = boolArray[this.Tabs(tabControl.SelectedTab.Name),  3];

					toolPrintPreview.Visible = boolArray[this.Tabs(tabControl.SelectedTab.Name),  4];
					MainForm.Instance.menuItemPrintPreview.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name),  4];
					
					
					toolSort.Visible         = boolArray[this.Tabs(tabControl.SelectedTab.Name), 13];
					
					toolPlusDigit.Visible    = boolArray[this.Tabs(tabControl.SelectedTab.Name), 14];
					toolMinusDigit.Visible   = boolArray[this.Tabs(tabControl.SelectedTab.Name), 15];

					toolAnalytics.Visible    = boolArray[this.Tabs(tabControl.SelectedTab.Name), 22];

					toolExcel.Visible        = boolArray[this.Tabs(tabControl.SelectedTab.Name), 16];
					MainForm.Instance.menuItemExport2Excel.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name), 16];
					
					toolNew.Visible          = boolArray[this.Tabs(tabControl.SelectedTab.Name),  5];
					MainForm.Instance.menuItemRecordNew.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name),  5];

					// Copy and Undo also need at least one row.
					toolCopy.Visible         = boolArray[this.Tabs(tabControl.SelectedTab.Name),  6] && iCount > 0;
					MainForm.Instance.menuItemRecordCopy.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name),  6] && iCount > 0;
					
					toolDelete.Visible       = boolArray[this.Tabs(tabControl.SelectedTab.Name),  7];
					MainForm.Instance.menuItemRecordDelete.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name),  7];
					
					toolUndo.Visible         = boolArray[this.Tabs(tabControl.SelectedTab.Name),  8] && iCount > 0;
					MainForm.Instance.menuItemRecordUndo.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name),  8] && iCount > 0;
					
					toolMoveFirst.Visible    = boolArray[this.Tabs(tabControl.SelectedTab.Name),  9] && 0 < iCount;
					// The move tools show whenever rows exist, but the menu items follow the
					// position. With 5 rows at position 0, first and previous are disabled; at
					// position 4, next and last are disabled.
					MainForm.Instance.menuItemRecordMoveFirst.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name),  9] && iPos > 0;
					
					toolMovePrev.Visible     = boolArray[this.Tabs(tabControl.SelectedTab.Name), 10] && 0 < iCount;
					MainForm.Instance.menuItemRecordMovePrev.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name), 10] && iPos > 0;
					
					toolMoveNext.Visible     = boolArray[this.Tabs(tabControl.SelectedTab.Name), 11] && 0 < iCount;
					MainForm.Instance.menuItemRecordMoveNext.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name), 11] && iPos < iCount - 1;
					
					toolMoveLast.Visible     = boolArray[this.Tabs(tabControl.SelectedTab.Name), 12] && 0 < iCount;
					MainForm.Instance.menuItemRecordMoveLast.Enabled = boolArray[this.Tabs(tabControl.SelectedTab.Name), 12] && iPos < iCount - 1;

					// The counter boxes show only when there are rows and at least one move tool
					// is visible.
					bool pv = false;
					if (this.RecordCount > 0)
					{
						if(toolMoveFirst.Visible || toolMovePrev.Visible || toolMoveNext.Visible || toolMoveLast.Visible)
						{
							pv = true;
						}
					}
					if (textBoxNavPosition.Visible != pv)
					{
						textBoxNavPosition.Visible = pv;
						textBoxRecordCount.Visible = pv;
						labelTool1.Visible = pv;
					}


					comboboxCurrencies.Visible = boolArray[this.Tabs(tabControl.SelectedTab.Name), 18];

					// A separator stays visible only when the item just before it is a visible
					// tool, or when it is the first item. So after Print and PrintPreview are
					// hidden, the next separator hides too, and two separators never show in a
					// row.
					bool first = true;
					foreach (Xceed.SmartUI.SmartItem item in this.smartToolBarTop.Items)
					{
						if (item is Xceed.SmartUI.Controls.ToolBar.SeparatorTool)
						{
							item.Visible = first;
							first = false;
						}
						else
						{
							first = item.Visible;
						}
					}


					// The toolbar width is the largest right edge among visible items plus 300,
					// capped at 700: an edge of 250 gives 550, and an edge of 520 gives 700. The
					// header starts at the same x.
					int minwidth = 0;
					string s;
					foreach (Xceed.SmartUI.SmartItem item in this.smartToolBarTop.Items)
					{
						if (item.Visible)
						{
							s = item.ToolTipText;
							minwidth = System.Math.Max(minwidth, item.Bounds.X + item.Bounds.Width);
						}
						else
						{
							s = item.ToolTipText;
						}
					}
					minwidth = System.Math.Min(700, minwidth + 300);
					smartToolBarTop.Width = minwidth;
					this.HeaderStartX = minwidth;
				}
			}
		}

		/// <summary>
		/// Disables all record menu items and hides the navigator by setting both values to -1.
		/// </summary>
		private void DisableControls()
		{
			MainForm.Instance.menuItemRecordNew.Enabled = false;
			MainForm.Instance.menuItemRecordCopy.Enabled = false;
			MainForm.Instance.menuItemRecordDelete.Enabled = false;
			MainForm.Instance.menuItemRecordUndo.Enabled = false;
			MainForm.Instance.menuItemRecordMoveFirst.Enabled = false;
			MainForm.Instance.menuItemRecordMovePrev.Enabled = false;
			MainForm.Instance.menuItemRecordMoveNext.Enabled = false;
			MainForm.Instance.menuItemRecordMoveLast.Enabled = false;
			this.RecordPosition = -1;
			this.RecordCount = -1;
		}

		#endregion

		#region Currency combobox & Camper cb

		/// <summary>
		/// The combo starts with the localized "Saját" entry, then adds one item per CURRENCIES
		/// row, keeping the row in the item's Tag. The current currency is then selected.
		/// </summary>
		private void PopulateCurrenciesCombo()
		{
			comboboxCurrencies.Items.Clear();

			comboboxCurrencies.Items.Add(Log.Instance.GetClientMessage("Saját"));


			if (DataPool.Instance.Currencies.Tables["CURRENCIES"] != null)
			{
				foreach (DataRow row in DataPool.Instance.Currencies.Tables["CURRENCIES"].Rows)
				{
					comboboxCurrencies.Items.Add(Convert.ToString(row["CURRENCY"]));
					comboboxCurrencies.Items.GetLastItem().Tag = row;
				}
			}




			if (DataPool.Instance.CurrentCurrency == "Saját")
			{
				this.SelectSmartComboItem(comboboxCurrencies, Log.Instance.GetClientMessage("Saját"));
			}
			else
			{
				this.SelectSmartComboItem(comboboxCurrencies, DataPool.Instance.CurrentCurrency);
			}
		}

		/// <summary>
		/// Selects the first item whose text equals the value converted to a string; DBNull or no
		/// match leaves no selection.
		/// </summary>
		private void SelectSmartComboItem(Xceed.SmartUI.Controls.ToolBar.ComboBoxTool combobox, object text)
		{
			if (text != DBNull.Value)
			{
				for (Xceed.SmartUI.SmartItem item = combobox.Items.GetFirstItem(); item != null; item = combobox.Items.GetNextItem(item))
				{
					if (item.Text == Convert.ToString(text))
					{
						combobox.SelectedItem = item;
						return;
					}
				}
			}
			combobox.SelectedItem = null;
		}

		/// <summary>
		/// Matches the id field of the DataRow in each item's Tag. Equals compares the boxed
		/// values, so the id must be an Int32 to match.
		/// </summary>
		private void SelectSmartComboItem(Xceed.SmartUI.Controls.ToolBar.ComboBoxTool combobox, object id, string fieldName)
		{
			for (Xceed.SmartUI.SmartItem item = combobox.Items.GetFirstItem(); item != null; item = combobox.Items.GetNextItem(item))
			{
				if (Convert.ToInt32(((DataRow)item.Tag)[fieldName]).Equals(id))
				{
					combobox.SelectedItem = item;
					return;
				}
			}

			combobox.SelectedItem = null;
		}

		#endregion


		#region Tool tips

		/// <summary>
		/// The toolbar shows one tooltip at a time, taken from the tool under the pointer and
		/// cleared when the pointer leaves.
		/// </summary>
		private void tooltoolBarTop_MouseEnter(object sender, System.EventArgs e)
		{
			toolTipTopToolBar.SetToolTip(smartToolBarTop, ((Xceed.SmartUI.Controls.ToolBar.Tool)sender).ToolTipText);
		}

		private void tooltoolBarTop_MouseLeave(object sender, System.EventArgs e)
		{
			toolTipTopToolBar.SetToolTip(smartToolBarTop, "");
		}

		#endregion

		private void comboboxCurrencies_DropDownClosed(object sender, System.EventArgs e)
		{
			prevSelectedItem = 1;
		}

		private object prevSelectedItem;

		private void comboboxCurrencies_OpeningDropDown(object sender, System.EventArgs e)
		{
			prevSelectedItem = 0;
		}

		public override void Minimalize()
		{
			base.Minimalize ();
			MainForm.Instance.ShowMainMenuIfAllMinimalized();
		}

		/// <summary>
		/// Any key press cancels a pending bubble.
		/// </summary>
		private void TabBase_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			timerForBubbleHelp.Stop();

			if (MainForm.Instance != null)
			{
				string keyValue = e.KeyData.ToString();
				// F1 shows help for the last hovered control at once, like a double-click, and the
				// key press is swallowed.
				if (keyValue == Keys.F1.ToString())
				{
					sender = lastHovered;
					c_DoubleClick(sender, e);
					e.SuppressKeyPress = true;
				}
				#region LogMacro commands
				// The three Ctrl+Shift+Alt combinations with Down, Home and Up are compared by
				// their Keys flag text and drive the main form's macro commands.
				if (e.KeyData.ToString() == "Down, Shift, Control, Alt")
				{
					e.SuppressKeyPress = true;
					MainForm.Instance.MacroContinue();
				}
				if (e.KeyData.ToString() == "Home, Shift, Control, Alt")
				{
					e.SuppressKeyPress = true;
					MainForm.Instance.MacroRestart();
				}
				if (e.KeyData.ToString() == "Up, Shift, Control, Alt")
				{
					e.SuppressKeyPress = true;
					MainForm.Instance.MacroPauseRewind();
				}
				#endregion
			}
		}

		#region Back & olFilterBar

		/// <summary>
		/// Rebuilds the back menu each time it opens: one item per other MDI child, then, after a
		/// separator, the MainMenuForm if it is open. MainMenuSliderForm and this form are left
		/// out.
		/// </summary>
		private void toolBack_OpeningDropDown(object sender, System.EventArgs e)
		{
			toolBack.Items.Clear();

			Form dFrm = null;
			foreach (Form f in MainForm.Instance.MdiChildren)
			{
				if (f.GetType() != typeof(Calmelix.Core.Forms.MainMenuForm))
				{
					if (f != this && f.GetType() != typeof(Calmelix.Core.Forms.MainMenuSliderForm))
					{
						Xceed.SmartUI.Controls.MenuBar.MenuItem item = new Xceed.SmartUI.Controls.MenuBar.MenuItem(f.Text);
						item.Image = MainForm.ImageResize(f.Icon.ToBitmap(), 16, 16);
						item.Tag = f;
						item.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.x_Click);
						toolBack.Items.Add(item);
					}
				}
				else
				{
					dFrm = f;
				}
			}

			if (dFrm != null)
			{
				toolBack.Items.Add(new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem());

				Xceed.SmartUI.Controls.MenuBar.MenuItem item = new Xceed.SmartUI.Controls.MenuBar.MenuItem(dFrm.Text);
				item.Tag = dFrm;
				item.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.x_Click);
				toolBack.Items.Add(item);

			}
		}

		/// <summary>
		/// A minimized CSForm is restored through its own Restore. Choosing the main menu form
		/// minimizes every other child except the two menu forms, and a plain minimized form is set
		/// to Normal. The chosen form is then activated by name.
		/// </summary>
		private void x_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			Form f = (Form) e.Item.Tag;

			if (f is CSForm)
			{
				if (((CSForm)f).WindowState2 == FormWindowState.Minimized)
				{
					((CSForm)f).Restore();
				}
			}
			else if (f is MainMenuForm)
			{
				foreach (Form dFrm in MainForm.Instance.MdiChildren)
				{
					if (dFrm.GetType() != typeof(Calmelix.Core.Forms.MainMenuForm) && dFrm.GetType() != typeof(Calmelix.Core.Forms.MainMenuSliderForm))
					{
						if (dFrm is TabBase)
						{
							((TabBase)dFrm).Minimalize();
						}
						else
						{
							dFrm.WindowState = FormWindowState.Minimized;
						}
					}
				}
			}
			else if (f.WindowState == FormWindowState.Minimized)
			{
				f.WindowState = FormWindowState.Normal;
			}

			MainForm.Instance.ActivateForm(f.Name);
		}


		#endregion

		#region Windows Form Designer generated code

		protected System.Windows.Forms.Panel panel2;
		protected CSTabControl tabControl;
		protected System.Windows.Forms.TabPage list;
		protected Calmelix.Core.Controls.CSComboBox comboBoxFilter;
		protected System.Windows.Forms.TabPage view;
		protected System.Windows.Forms.Label labelFilter;
		public Xceed.SmartUI.Controls.ToolBar.MenuTool toolBack;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolRequery;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolSave;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool1;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolPrint;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolPrintPreview;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool2;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolNew;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolCopy;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool3;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolDelete;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolUndo;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool4;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolMoveFirst;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolMovePrev;
		private Xceed.SmartUI.Controls.ToolBar.TextBoxTool textBoxNavPosition;
		private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool1;
		private Xceed.SmartUI.Controls.ToolBar.TextBoxTool textBoxRecordCount;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolMoveNext;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolMoveLast;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool5;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolSort;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool6;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolPlusDigit;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolMinusDigit;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool7;
		public Xceed.SmartUI.Controls.ToolBar.Tool toolExcel;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool8;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolAbout;
		protected Xceed.SmartUI.Controls.ToolBar.ComboBoxTool comboboxCurrencies;
		private System.ComponentModel.IContainer components;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBarTop;
		protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Button buttonFavoriteList;
		private System.Windows.Forms.ToolTip toolTipTopToolBar;
		private System.Windows.Forms.Timer timerForBubbleHelp;
		protected System.Windows.Forms.Label labelNoDataInfo;
		protected System.Windows.Forms.Panel panelWindowsButtons;
		protected System.Windows.Forms.Button buttonRestore;
		protected System.Windows.Forms.Button buttonClose;
		protected System.Windows.Forms.Button buttonMinimize;
		protected System.Windows.Forms.Button buttonMinimizeMainform;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolAnalytics;
		protected System.Windows.Forms.TabPage filter;

		/// <summary>
		/// CustomizeControls relies on the toolbar's item order here when it hides separators next
		/// to hidden tools. The timer is created enabled, and the constructor stops it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabBase));
			this.panel2 = new System.Windows.Forms.Panel();
			this.buttonFavoriteList = new System.Windows.Forms.Button();
			this.labelFilter = new System.Windows.Forms.Label();
			this.comboBoxFilter = new Calmelix.Core.Controls.CSComboBox();
			this.tabControl = new CSTabControl();
			this.filter = new System.Windows.Forms.TabPage();
			this.list = new System.Windows.Forms.TabPage();
			this.view = new System.Windows.Forms.TabPage();
			this.labelNoDataInfo = new System.Windows.Forms.Label();
			this.smartToolBarTop = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.toolBack = new Xceed.SmartUI.Controls.ToolBar.MenuTool();
			this.toolRequery = new Xceed.SmartUI.Controls.ToolBar.Tool("Load");
			this.toolSave = new Xceed.SmartUI.Controls.ToolBar.Tool("Save");
			this.separatorTool1 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolPrint = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.toolPrintPreview = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.separatorTool2 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolNew = new Xceed.SmartUI.Controls.ToolBar.Tool("New");
			this.toolCopy = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.separatorTool3 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolDelete = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.toolUndo = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.separatorTool4 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolMoveFirst = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.toolMovePrev = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.textBoxNavPosition = new Xceed.SmartUI.Controls.ToolBar.TextBoxTool();
			this.labelTool1 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("/");
			this.textBoxRecordCount = new Xceed.SmartUI.Controls.ToolBar.TextBoxTool();
			this.toolMoveNext = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.toolMoveLast = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.separatorTool5 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolSort = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.separatorTool6 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolPlusDigit = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.toolMinusDigit = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.separatorTool7 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolExcel = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.toolAnalytics = new Xceed.SmartUI.Controls.ToolBar.Tool("Run");
			this.separatorTool8 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.toolAbout = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.comboboxCurrencies = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Currency");
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolTipTopToolBar = new System.Windows.Forms.ToolTip(this.components);
			this.buttonMinimizeMainform = new System.Windows.Forms.Button();
			this.buttonMinimize = new System.Windows.Forms.Button();
			this.buttonRestore = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.timerForBubbleHelp = new System.Windows.Forms.Timer(this.components);
			this.panelWindowsButtons = new System.Windows.Forms.Panel();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// linkLabelBubbleDismiss, linkLabelBubbleOK, linkLabelBubbleNext, linkLabelDisable
			// 
			this.toolTipCSForm.SetToolTip(this.linkLabelBubbleDismiss, "I understand what this bubble is about.\r\n\r\nDo not show this bubble again.");
			this.toolTipCSForm.SetToolTip(this.linkLabelBubbleOK, "Hide this bubble now.\r\nIt will show up again when it is relevant.");
			this.toolTipCSForm.SetToolTip(this.linkLabelBubbleNext, "Show me more bubble explaining this form.");
			this.toolTipCSForm.SetToolTip(this.linkLabelDisable, "Disable Bubble Help system.\r\n\r\nIt may be reenabled in Tools.");
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.panel2.Controls.Add(this.buttonFavoriteList);
			this.panel2.Controls.Add(this.labelFilter);
			this.panel2.Controls.Add(this.comboBoxFilter);
			this.panel2.Controls.Add(this.tabControl);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(744, 518);
			this.panel2.TabIndex = 76;
			// 
			// buttonFavoriteList
			// 
			this.buttonFavoriteList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonFavoriteList.Location = new System.Drawing.Point(716, 0);
			this.buttonFavoriteList.Name = "buttonFavoriteList";
			this.buttonFavoriteList.Size = new System.Drawing.Size(24, 23);
			this.buttonFavoriteList.TabIndex = 2;
			this.toolTipTopToolBar.SetToolTip(this.buttonFavoriteList, "Show all filters or favorite (starred) filters only in the 'Your Filters' list.");
			this.buttonFavoriteList.UseVisualStyleBackColor = true;
			this.buttonFavoriteList.Visible = false;
			this.buttonFavoriteList.Click += new System.EventHandler(this.buttonFavoriteList_Click);
			// 
			// labelFilter
			// 
			this.labelFilter.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.labelFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelFilter.Location = new System.Drawing.Point(384, 3);
			this.labelFilter.Name = "labelFilter";
			this.labelFilter.Size = new System.Drawing.Size(186, 16);
			this.labelFilter.TabIndex = 0;
			this.labelFilter.Text = "Filters -->";
			this.labelFilter.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.labelFilter.Visible = false;
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.comboBoxFilter.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboBoxFilter.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboBoxFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFilter.ForeColor = System.Drawing.Color.DarkGreen;
			this.comboBoxFilter.ImageList = null;
			this.comboBoxFilter.Location = new System.Drawing.Point(572, 0);
			this.comboBoxFilter.MaxDropDownItems = 20;
			this.comboBoxFilter.Name = "comboBoxFilter";
			this.comboBoxFilter.NullText = "";
			this.comboBoxFilter.SelectedValue_TypeSafe = null;
			this.comboBoxFilter.SelectedValueType = null;
			this.comboBoxFilter.Size = new System.Drawing.Size(145, 21);
			this.comboBoxFilter.TabIndex = 1;
			this.toolTipTopToolBar.SetToolTip(this.comboBoxFilter, "Select a filter here...\r\n\r\nRecords satisfying the conditions of the selected filter\r\nwill be loaded and displayed.");
			this.comboBoxFilter.ValueMemberType = null;
			this.comboBoxFilter.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFilter_SelectionChangeCommitted);
			// 
			// tabControl
			// 
			this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl.Controls.Add(this.filter);
			this.tabControl.Controls.Add(this.list);
			this.tabControl.Controls.Add(this.view);
			this.tabControl.HotTrack = true;
			this.tabControl.Location = new System.Drawing.Point(0, 4);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(744, 518);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// filter
			// 
			this.filter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.filter.Location = new System.Drawing.Point(4, 22);
			this.filter.Name = "filter";
			this.filter.Size = new System.Drawing.Size(736, 492);
			this.filter.TabIndex = 1;
			this.filter.Text = "Filter";
			// 
			// list
			// 
			this.list.Location = new System.Drawing.Point(4, 22);
			this.list.Name = "list";
			this.list.Size = new System.Drawing.Size(736, 492);
			this.list.TabIndex = 0;
			this.list.Text = "List";
			// 
			// view
			// 
			this.view.Controls.Add(this.labelNoDataInfo);
			this.view.Location = new System.Drawing.Point(4, 22);
			this.view.Name = "view";
			this.view.Size = new System.Drawing.Size(736, 492);
			this.view.TabIndex = 2;
			this.view.Text = "View";
			// 
			// labelNoDataInfo
			// 
			this.labelNoDataInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelNoDataInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelNoDataInfo.Location = new System.Drawing.Point(0, 0);
			this.labelNoDataInfo.Name = "labelNoDataInfo";
			this.labelNoDataInfo.Size = new System.Drawing.Size(736, 492);
			this.labelNoDataInfo.TabIndex = 0;
			this.labelNoDataInfo.Text = "There are no data to be displyed in this view according to the current filter conditions.\r\n\r\n\r\nClick the [Create New] button on the toolbar above to insert a new record.";
			this.labelNoDataInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// smartToolBarTop
			// 
			this.smartToolBarTop.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.smartToolBarTop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.smartToolBarTop.Dock = System.Windows.Forms.DockStyle.None;
			this.smartToolBarTop.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
				this.toolBack,
				this.toolRequery,
				this.toolSave,
				this.separatorTool1,
				this.toolPrint,
				this.toolPrintPreview,
				this.separatorTool2,
				this.toolNew,
				this.toolCopy,
				this.separatorTool3,
				this.toolDelete,
				this.toolUndo,
				this.separatorTool4,
				this.toolMoveFirst,
				this.toolMovePrev,
				this.textBoxNavPosition,
				this.labelTool1,
				this.textBoxRecordCount,
				this.toolMoveNext,
				this.toolMoveLast,
				this.separatorTool5,
				this.toolSort,
				this.separatorTool6,
				this.toolPlusDigit,
				this.toolMinusDigit,
				this.separatorTool7,
				this.toolExcel,
				this.toolAnalytics,
				this.separatorTool8,
				this.toolAbout,
				this.comboboxCurrencies});
			this.smartToolBarTop.Location = new System.Drawing.Point(3, 3);
			this.smartToolBarTop.Name = "smartToolBarTop";
			this.smartToolBarTop.Size = new System.Drawing.Size(600, 53);
			this.smartToolBarTop.TabIndex = 23;
			this.smartToolBarTop.UIStyle = (Xceed.SmartUI.UIStyle.UIStyle)1;
			this.smartToolBarTop.ItemClick += new Xceed.SmartUI.SmartItemClickEventHandler(this.smartToolBarTop_ItemClick);
			// 
			// toolBack
			// 
			this.toolBack.Image = Calmelix.Core.Properties.Resources.back16;
			this.toolBack.ToolTipText = "Go back to ...";
			this.toolBack.OpeningDropDown += new System.EventHandler(this.toolBack_OpeningDropDown);
			// 
			// toolRequery
			// 
			this.toolRequery.Image = ((System.Drawing.Image)(resources.GetObject("toolRequery.Image")));
			this.toolRequery.Text = "Load";
			this.toolRequery.ToolTipText = "Reload data from server";
			this.toolRequery.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolRequery.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolSave
			// 
			this.toolSave.Image = Calmelix.Core.Properties.Resources.save_all_16;
			this.toolSave.Text = "Save";
			this.toolSave.ToolTipText = "Save all changes to server";
			this.toolSave.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolSave.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolPrint
			// 
			this.toolPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolPrint.Image")));
			this.toolPrint.ToolTipText = "Print";
			this.toolPrint.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolPrint.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolPrintPreview
			// 
			this.toolPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("toolPrintPreview.Image")));
			this.toolPrintPreview.ToolTipText = "Print Preview";
			this.toolPrintPreview.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolPrintPreview.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolNew
			// 
			this.toolNew.Image = ((System.Drawing.Image)(resources.GetObject("toolNew.Image")));
			this.toolNew.Text = "New";
			this.toolNew.ToolTipText = "Add new record";
			this.toolNew.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolNew.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolCopy
			// 
			this.toolCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolCopy.Image")));
			this.toolCopy.ToolTipText = "Copy current record";
			this.toolCopy.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolCopy.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolDelete
			// 
			this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
			this.toolDelete.ToolTipText = "Delete current record";
			this.toolDelete.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolDelete.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolUndo
			// 
			this.toolUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolUndo.Image")));
			this.toolUndo.ToolTipText = "Undo changes done to the current record";
			this.toolUndo.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolUndo.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolMoveFirst
			// 
			this.toolMoveFirst.Image = ((System.Drawing.Image)(resources.GetObject("toolMoveFirst.Image")));
			this.toolMoveFirst.ToolTipText = "Go to first record";
			this.toolMoveFirst.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolMoveFirst.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolMovePrev
			// 
			this.toolMovePrev.Image = ((System.Drawing.Image)(resources.GetObject("toolMovePrev.Image")));
			this.toolMovePrev.ToolTipText = "Go to previous record";
			this.toolMovePrev.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolMovePrev.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// textBoxNavPosition
			// 
			this.textBoxNavPosition.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.textBoxNavPosition.Enabled = false;
			this.textBoxNavPosition.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.textBoxNavPosition.ForeColor = System.Drawing.Color.Black;
			this.textBoxNavPosition.ToolTipText = "Current record";
			this.textBoxNavPosition.Width = 50;
			this.textBoxNavPosition.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.textBoxNavPosition.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// labelTool1
			// 
			this.labelTool1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelTool1.Text = "/";
			// 
			// textBoxRecordCount
			// 
			this.textBoxRecordCount.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.textBoxRecordCount.Enabled = false;
			this.textBoxRecordCount.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.textBoxRecordCount.ForeColor = System.Drawing.Color.Black;
			this.textBoxRecordCount.ToolTipText = "Number of record loaded";
			this.textBoxRecordCount.Width = 50;
			this.textBoxRecordCount.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.textBoxRecordCount.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolMoveNext
			// 
			this.toolMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("toolMoveNext.Image")));
			this.toolMoveNext.ToolTipText = "Go to next record";
			this.toolMoveNext.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolMoveNext.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolMoveLast
			// 
			this.toolMoveLast.Image = ((System.Drawing.Image)(resources.GetObject("toolMoveLast.Image")));
			this.toolMoveLast.ToolTipText = "Go to last record";
			this.toolMoveLast.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolMoveLast.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolSort
			// 
			this.toolSort.Image = ((System.Drawing.Image)(resources.GetObject("toolSort.Image")));
			this.toolSort.Visible = false;
			this.toolSort.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolSort.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// separatorTool6
			// 
			this.separatorTool6.Visible = false;
			// 
			// toolPlusDigit
			// 
			this.toolPlusDigit.Image = ((System.Drawing.Image)(resources.GetObject("toolPlusDigit.Image")));
			this.toolPlusDigit.ToolTipText = "More precision";
			this.toolPlusDigit.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolPlusDigit.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolMinusDigit
			// 
			this.toolMinusDigit.Image = ((System.Drawing.Image)(resources.GetObject("toolMinusDigit.Image")));
			this.toolMinusDigit.ToolTipText = "Less precision";
			this.toolMinusDigit.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolMinusDigit.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolExcel
			// 
			this.toolExcel.Image = ((System.Drawing.Image)(resources.GetObject("toolExcel.Image")));
			this.toolExcel.ToolTipText = "Export to MS Excel (.csv)";
			this.toolExcel.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolExcel.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolAnalytics
			// 
			this.toolAnalytics.Image = ((System.Drawing.Image)(resources.GetObject("toolAnalytics.Image")));
			this.toolAnalytics.Text = "Run";
			this.toolAnalytics.ToolTipText = "Run analytics";
			this.toolAnalytics.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolAnalytics.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// toolAbout
			// 
			this.toolAbout.Image = ((System.Drawing.Image)(resources.GetObject("toolAbout.Image")));
			this.toolAbout.ToolTipText = "Help";
			this.toolAbout.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			this.toolAbout.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			// 
			// comboboxCurrencies
			// 
			this.comboboxCurrencies.Image = Calmelix.Core.Properties.Resources.Exchange16;
			this.comboboxCurrencies.Text = "Currency";
			this.comboboxCurrencies.Width = 130;
			this.comboboxCurrencies.SelectedItemChanged += new System.EventHandler(this.comboboxCurrencies_SelectedItemChanged);
			this.comboboxCurrencies.MouseLeave += new System.EventHandler(this.tooltoolBarTop_MouseLeave);
			this.comboboxCurrencies.MouseEnter += new System.EventHandler(this.tooltoolBarTop_MouseEnter);
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(3, 29);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(744, 518);
			this.panel1.TabIndex = 24;
			// 
			// buttonMinimizeMainform
			// 
			this.buttonMinimizeMainform.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonMinimizeMainform.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
			this.buttonMinimizeMainform.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonMinimizeMainform.Image = Calmelix.Core.Properties.Resources.MinimizeButtonDouble;
			this.buttonMinimizeMainform.Location = new System.Drawing.Point(0, 0);
			this.buttonMinimizeMainform.Name = "buttonMinimizeMainform";
			this.buttonMinimizeMainform.Size = new System.Drawing.Size(30, 21);
			this.buttonMinimizeMainform.TabIndex = 3;
			this.toolTipTopToolBar.SetToolTip(this.buttonMinimizeMainform, "Minimize Application");
			this.buttonMinimizeMainform.UseVisualStyleBackColor = true;
			this.buttonMinimizeMainform.Click += new System.EventHandler(this.buttonMinimizeMainform_Click);
			// 
			// buttonMinimize
			// 
			this.buttonMinimize.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonMinimize.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.buttonMinimize.FlatAppearance.BorderSize = 0;
			this.buttonMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonMinimize.Image = Calmelix.Core.Properties.Resources.MinimizeButtonPlain;
			this.buttonMinimize.Location = new System.Drawing.Point(27, 0);
			this.buttonMinimize.Name = "buttonMinimize";
			this.buttonMinimize.Size = new System.Drawing.Size(30, 21);
			this.buttonMinimize.TabIndex = 2;
			this.toolTipTopToolBar.SetToolTip(this.buttonMinimize, "Minimize Window");
			this.buttonMinimize.UseVisualStyleBackColor = true;
			this.buttonMinimize.Click += new System.EventHandler(this.buttonMinimize_Click);
			// 
			// buttonRestore
			// 
			this.buttonRestore.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonRestore.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.buttonRestore.FlatAppearance.BorderSize = 0;
			this.buttonRestore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRestore.Image = Calmelix.Core.Properties.Resources.RestoreButton;
			this.buttonRestore.Location = new System.Drawing.Point(55, 0);
			this.buttonRestore.Name = "buttonRestore";
			this.buttonRestore.Size = new System.Drawing.Size(28, 21);
			this.buttonRestore.TabIndex = 1;
			this.toolTipTopToolBar.SetToolTip(this.buttonRestore, "Restore Window");
			this.buttonRestore.UseVisualStyleBackColor = true;
			this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonClose.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.buttonClose.FlatAppearance.BorderSize = 0;
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonClose.Image = Calmelix.Core.Properties.Resources.CloseButton;
			this.buttonClose.Location = new System.Drawing.Point(81, 0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(50, 21);
			this.buttonClose.TabIndex = 0;
			this.toolTipTopToolBar.SetToolTip(this.buttonClose, "Close Window");
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// timerForBubbleHelp
			// 
			this.timerForBubbleHelp.Enabled = true;
			this.timerForBubbleHelp.Interval = 2500;
			this.timerForBubbleHelp.Tick += new System.EventHandler(this.timerForBubbleHelpTicked);
			// 
			// panelWindowsButtons
			// 
			this.panelWindowsButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.panelWindowsButtons.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.panelWindowsButtons.Controls.Add(this.buttonMinimizeMainform);
			this.panelWindowsButtons.Controls.Add(this.buttonMinimize);
			this.panelWindowsButtons.Controls.Add(this.buttonRestore);
			this.panelWindowsButtons.Controls.Add(this.buttonClose);
			this.panelWindowsButtons.Location = new System.Drawing.Point(616, 2);
			this.panelWindowsButtons.Name = "panelWindowsButtons";
			this.panelWindowsButtons.Size = new System.Drawing.Size(131, 21);
			this.panelWindowsButtons.TabIndex = 25;
			// 
			// TabBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.Controls.Add(this.panelWindowsButtons);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.smartToolBarTop);
			this.Location = new System.Drawing.Point(100, 70);
			this.MinimumSize = new System.Drawing.Size(750, 550);
			this.Name = "TabBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "TabBase";
			this.Load += new System.EventHandler(this.TabBase_Load);
			this.Activated += new System.EventHandler(this.TabBase_Activate);
			this.Enter += new System.EventHandler(this.TabBase_Enter);
			this.Leave += new System.EventHandler(this.TabBase_Leave);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TabBase_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabBase_KeyDown);
			this.Controls.SetChildIndex(this.smartToolBarTop, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.panelWindowsButtons, 0);
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Enum Class 'ComboFilterContent'

		/// <summary>
		/// Decides what the filter combo lists and how FilterChanged and GetCurrentFilter treat its
		/// selection. The field defaults to Filter until SetComboBoxFilterCompany or
		/// SetComboBoxFilterPartner switches it.
		/// </summary>
		public enum ComboFilterContent
		{
			Filter,
			Company,
			Partner,
			Employee
		} 

		#endregion 

		#region Enum Class 'MethodType'

		/// <summary>
		/// Each member's integer value is a column of boolArray and methodArray. The 23 members
		/// match the methods constant, and CustomizeControls uses the values as literal numbers, so
		/// members must keep their order.
		/// </summary>
		public enum MethodType
		{
			Binding,
			Requery,
			Save,
			Print,
			PrintPreview,
			New,
			Copy,
			Delete,
			Undo,
			MoveFirst,
			MovePrev,
			MoveNext,
			MoveLast,
			Sort,
			PlusDigit,
			MinusDigit,
			Excel,
			PositionChanged,
			CurrencyChanged,
			FilterChanged,
			CompanyChanged,
			EmployeeChanged,
			Analytics
		}

		#endregion

	}
}
