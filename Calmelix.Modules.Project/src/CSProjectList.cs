/*
 * A user control that lists projects, called folders in its texts, in a grid, with a combo box
 * above it for choosing the client view that shapes the grid. The constructor lays out the child
 * controls and then sets ListClientViews, which fills the combo box with the view names of the
 * project type and leaves nothing selected. A later selection, made by the user or through
 * SelectedClinetView, raises SelectedIndexChanged, and that handler calls Initialize to apply the
 * chosen view and bind the lookup columns. Many public members forward to the grid. New rows get
 * negative temporary IDs from the shared projectManager counter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xceed.Grid;
using Xceed.Grid.Editors;
using System.Text;
using System.Drawing.Drawing2D;
using Calmelix.Core;

namespace Calmelix.Modules.Project
{
	/// <summary>
	/// Summary description for CSProjectList.
	/// </summary>
	public class CSProjectList : System.Windows.Forms.UserControl, Calmelix.Core.Controls.CSIListControl
	{
		/// <summary>
		/// Stays null unless something assigns it; Dispose checks for null before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panelGrid;
		private System.Windows.Forms.Panel panelControls;
		private Calmelix.Core.Controls.CSGridComboBox comboboxClientView;
		private Calmelix.Core.Controls.CSDataGrid gridControlProjects;
		private System.Windows.Forms.Label labelClientView;

		/// <summary>
		/// Holds the view type whose names are currently listed in the combo box.
		/// </summary>
		private ClientViewType clientViewType = (ClientViewType) (-1);

		#region CSIListControl Members

		/// <summary>
		/// Raised by gridControlProjects_CurrentRowChanged each time the grid's current row
		/// changes; the arguments carry a copy of the data row and the grid itself.
		/// </summary>
		public event Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler Project_CurrentRowChanged;

		/// <summary>
		/// Forwards to the grid, so this control keeps no read-only state of its own.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				this.gridControlProjects.ReadOnly  = value;
			}
			get
			{
				return gridControlProjects.ReadOnly;
			}
		}

		/// <summary>
		/// The table and the data set are held by the grid; this control keeps no copy of either.
		/// </summary>
		public System.Data.DataTable DataTable 
		{
            set {

                gridControlProjects.DataTable = value;
            }
            get {
                return gridControlProjects.DataTable;
            }
        
        }
		public System.Data.DataSet DataSet 
		{
			set 
			{
				gridControlProjects.DataSet = value;
			}
			get 
			{
				return gridControlProjects.DataSet;
			}
        
        }
		/// <summary>
		/// Assigning a listed name that differs from the current one changes SelectedIndex, which
		/// fires the handler that rebuilds the grid.
		/// </summary>
		public string SelectedClinetView 
		{
			set 
			{
                try
                {
                    // An unknown name keeps the current view, as on .NET (Mono would clear it first).
                    if (value == null || this.comboboxClientView.Items.Contains(value))
                        this.comboboxClientView.SelectedItem = value;
                    // When the requested view name is not in the list, the first view is used so
                    // the grid still gets a view; a null value leaves the selection empty.
                    if (value != null && this.comboboxClientView.SelectedIndex == -1)
                    {
                        this.comboboxClientView.SelectedIndex = 0;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged only at run time, not while the control is open in the
                    // designer.
                    if (!DesignMode)
                    {
                        Log.Instance.HandleException(e);
                    }
                }
			}

            get {

                try
                {
                    // Null when nothing is selected, because SelectedItem is then null and the
                    // exception is swallowed.
                    return (comboboxClientView.SelectedItem.ToString());
                }
                catch {
                    return null;
                }
            }
        
        }
		/// <summary>
		/// The new-row handler reads PROJECT_ID from this row to pick the parent; if that read
		/// fails, the parent becomes DBNull.
		/// </summary>
		public System.Data.DataRow CurrentRow 
		{
			get 
			{
				// A copy is returned, so changes to it do not reach the grid row.
				return this.gridControlProjects.CurrentDataRowCopy();
			}
		}

        /// <summary>
        /// Nothing in this control assigns it; the new-row handler reads and decrements its
        /// seqProjectId on every inserted row.
        /// </summary>
        public ProjectManager projectManager;
		#endregion

		#region CSIListControl Members

		/// <summary>
		/// Finish current editing operation. It makes the changes permanent.
		/// </summary>
		public void FinishEditing()
		{
			this.gridControlProjects.FinishEditing();
		}

		/// <summary>
		/// Forwards to the grid; callers pair it with EndInit.
		/// </summary>
		public void BeginInit()
		{
			this.gridControlProjects.BeginInit();
		}


		public void EndInit()
		{
			this.gridControlProjects.EndInit();
		}

		public void GetScreenCoordinateOf(string pointName)
		{
			// The branch below uses the name as returned by CheckControlNameinPointName, not the
			// name that was passed in.
			pointName = Calmelix.Core.BubbleHelp.CheckControlNameinPointName(pointName, this);

			// Only the combo box is located here; any other point name is looked up in the grid.
			switch (pointName)
			{
				case "comboboxClientView":
					BubbleHelp.AddPoint(Calmelix.Core.MainForm.CenterOf(this.comboboxClientView));
					break;
				default :
					this.gridControlProjects.GetScreenCoordinateOf(pointName);
					break;
			}
		}

		public void Print()
		{
			this.gridControlProjects.Print();
		}

		public void PrintPreview()
		{
			this.gridControlProjects.PrintPreview();
		}

		/// <summary>
		/// Although named for Excel, the export goes through the grid's ExportCSV.
		/// </summary>
		public void Export2Excel(string filterName)
		{
            string postFix;
            string firstPart;
            // The file name ends in a timestamp such as 20141125_093005, so repeated exports do
            // not overwrite each other.
            postFix = ((DateTime)(DateTime.Now)).ToString("yyyyMMdd") + "_" + DateTime.Now.ToString("HHmmss");
            // The name is the client message for "Folder", then the filter name, then the date and
            // then the time, joined by underscores.
            firstPart = Log.Instance.GetClientMessage("Folder") + "_" + filterName;
            this.gridControlProjects.ExportCSV (firstPart + "_" + postFix);
		}

		public void SetCurrencyDigits()
		{
			this.gridControlProjects.SetCurrencyDigits();
		}

		
		public void OnDelete(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Sets the value of the <see cref="ListClientViews"/> property.
		/// </summary>
		/// <remarks>
		///   Fills the <see cref="comboboxClientView"/> 
		///   with the translated name of each client view of the given type 
		///   from the available <see cref="ClientViews.Instance"/>.
		/// </remarks>
		private ClientViewType ListClientViews 
		{
			get
			{
				return this.clientViewType;
			}
			set
			{
				// The list is rebuilt only when the type actually changes. The field starts at -1,
				// a value outside the enum, so the first assignment from the constructor always
				// fills the list.
				if ( this.clientViewType != value )
				{
					this.clientViewType = value;
					this.comboboxClientView.Items.Clear();		
					// When ClientViews.Instance is null, the combo box stays empty, and a later
					// SelectedClinetView assignment has no item to select.
					if (ClientViews.Instance != null) 
					{
						for ( int count = 0; count < ClientViews.Instance.ClientViewCollection.Count; count++)
						{
							// Only views of the current type are listed, in the order of the
							// collection.
							if ( ClientViews.Instance.ClientViewCollection[count].ClientViewType == this.clientViewType )
							{
								this.comboboxClientView.Items.Add( 
									ClientViews.Instance.ClientViewCollection[count].TranslatedName );
							}
						}
					}
					// Clearing the selection forces the next assignment to raise
					// SelectedIndexChanged, which is what loads the grid.
					this.comboboxClientView.SelectedIndex = -1;
				}
			}
		}

		#endregion


		public System.Data.DataRow LastCurrentRow
		{
			// The same as CurrentRow; this list does not track a separate previous row.
			get { return CurrentRow; }
		}

		public void MoveToIDobj(object IDobj)
		{
		}

		#region CSIListControl Members

		public Xceed.Grid.Row CurrentGridRow
		{
			get
			{
				return this.gridControlProjects.CurrentRow;
			}
			// Setting this property has no effect; the current row is owned by the grid.
			set
			{
			}
		}

		/// <summary>
		/// Like LastCurrentRow, this returns the grid's current row.
		/// </summary>
		public Row LastCurrentGridRow
		{
			get
			{
				return CurrentGridRow;
			}
		}

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public CSProjectList()
		{
			// Must run before ListClientViews is set, because that setter fills
			// comboboxClientView, which is created here.
			InitializeComponent();

			// Initialize ClientView
			ListClientViews = ClientViewType.Project;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed cleanup happens when disposing is true; the base call runs in both
			// cases.
			if( disposing )
			{
				if ( components != null  ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void comboboxClientView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Initialize and Refresh run inside a logged job so the view switch is timed and
			// reported as one unit.
			Log.Instance.BeginJob("Project-00025958");
			// Initialize runs before Refresh, so the repaint already shows the new view and its
			// lookup columns.
			Initialize();
			this.Refresh();
			Log.Instance.EndJob();
			// Bubble help is shown after the job ends, so its timing is not part of the view
			// switch.
			BubbleHelp.Show(this);
		}

		/// <summary>
		/// Initialize the <see cref="gridControlProjects"/> with all 
		/// settings on visual behaviour, client view and datasources.
		/// </summary>
		private void Initialize()
		{
            // The title text is set as it stands, while the new-row name is passed through
            // GetClientMessage.
            this.gridControlProjects.TitleRow.Text = "Folder Lista";
			this.gridControlProjects.TitleRow.BackColor = Color.Lavender;
			this.gridControlProjects.TitleRow.ForeColor = SystemColors.ActiveCaptionText;
			// The two row styles get different background colours, Lavender and the window colour.
			this.gridControlProjects.DataRowStlye1.BackColor = Color.Lavender;
			this.gridControlProjects.DataRowStlye2.BackColor = SystemColors.Window;


            // Throws if nothing is selected in the combo box; this only runs from the
            // selection-changed handler, after the list has been filled.
            gridControlProjects.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "PROJECT"];

			// Combo columns are bound after the client view is set, so they apply to the columns
			// that view defines.
			this.gridControlProjects.BindComboDatasource( 
				"PARENT_LINK_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID",string.Empty,false );
			// The fifth argument is empty for most columns. PROJECT_TYPE and PROJECT_STATUS_ID
			// pass an expression that leaves out entries whose ID is -1. The project and employee
			// lookups each serve two columns.
			this.gridControlProjects.BindComboDatasource( 
				"COMPANY_ID", DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID",string.Empty,false );
			this.gridControlProjects.BindComboDatasource( 
				"PROJECT_TYPE", DataPool.Instance.ProjectTypes, "PROJECT_TYPE_NAME", 
                "PROJECT_TYPE", "PROJECT_TYPE_ID <> -1",false );
			this.gridControlProjects.BindComboDatasource( 
				"PROJECT_STATUS_ID", DataPool.Instance.ProjectStatii, "PROJECT_STATUS", 
				"PROJECT_STATUS_ID", "PROJECT_STATUS_ID <> -1",false );
			this.gridControlProjects.BindComboDatasource( 
				"CREATOR_EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID",string.Empty,false );
			this.gridControlProjects.BindComboDatasource( 
				"PA_OWNER_EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID",string.Empty,false );
			this.gridControlProjects.BindComboDatasource( 
				"PA_DEFAULT_PAY_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID",string.Empty,false );
			this.gridControlProjects.BindComboDatasource( 
				"BANK_ACCOUNT_CURRENCY", DataPool.Instance.Currencies, "CURRENCY", "CURRENCY",string.Empty , false);
		}	



		private void gridControlProjects_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
		{
			// Each new folder takes the next negative temporary ID, shared through projectManager,
			// so unsaved rows never collide with each other. For example, starting from 0 the
			// first two new rows get -1 and -2 and are named with suffixes 1 and 2. projectManager
			// must be assigned before a row is inserted.
			projectManager.seqProjectId = projectManager.seqProjectId - 1;
			// Read after the decrement, so the row gets the new value, for example -3 when the
			// counter was -2.
			object project_id = projectManager.seqProjectId;
			object company_id = DBNull.Value;
			object parent_project_id;
			try
			{
				// The parent is the row that is current when the insertion starts, so a new folder
				// is placed beneath the selected one.
				parent_project_id = this.CurrentRow["PROJECT_ID"];
			}
			catch
			{
				// Used when there is no current row, or when reading PROJECT_ID from it throws, so
				// the new row becomes a top-level folder.
				parent_project_id = DBNull.Value;
			}
			// The suffix is the negated sequence, so it matches the temporary PROJECT_ID of this
			// row.
			string project_name = 
				Calmelix.Core.Log.Instance.GetClientMessage("Új Folder - ")
				+ Convert.ToString(-projectManager.seqProjectId);
			// The same generated text fills both name columns, so the two start out equal.
			e.DataRow.Cells[ "PROJECT_NAME"              	].Value = project_name;
			e.DataRow.Cells[ "PROJECT_LAST_NAME"         	].Value = project_name;
			e.DataRow.Cells[ "PARENT_LINK_PROJECT_ID" 	 	].Value = parent_project_id;
			// Default values for a new folder: status 1, no company, admin rights, bills allowed,
			// normal type.
			e.DataRow.Cells[ "PROJECT_STATUS_ID"            ].Value = 1;
			e.DataRow.Cells[ "COMPANY_ID"			     	].Value = company_id;
			e.DataRow.Cells[ "PLS_RIGHT"                    ].Value = "PLS_ADMIN";
			e.DataRow.Cells[ "CAN_CONTAIN_BILLS"            ].Value = "Y";
			e.DataRow.Cells[ "PROJECT_TYPE"                 ].Value = "NORMAL";
			e.DataRow.Cells[ "PROJECT_ID"                   ].Value = project_id;
		}


		private void gridControlProjects_CurrentRowChanged(object sender, EventArgs e) 
		{
			// Any error while notifying listeners is ignored so that moving between rows in the
			// grid never fails.
			try
			{
				// No argument object is built when nothing is subscribed.
				if ( Project_CurrentRowChanged != null)
					Project_CurrentRowChanged( this,
												new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs( this.gridControlProjects.CurrentDataRowCopy(), this.gridControlProjects ) );
			}
			catch
			{
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSProjectList));
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControlProjects = new Calmelix.Core.Controls.CSDataGrid();
			this.panelControls = new System.Windows.Forms.Panel();
			this.labelClientView = new System.Windows.Forms.Label();
			this.comboboxClientView = new Calmelix.Core.Controls.CSGridComboBox();
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlProjects)).BeginInit();
			this.panelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGrid
			// 
			this.panelGrid.AccessibleDescription = resources.GetString("panelGrid.AccessibleDescription");
			this.panelGrid.AccessibleName = resources.GetString("panelGrid.AccessibleName");
			this.panelGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelGrid.Anchor")));
			this.panelGrid.AutoScroll = ((bool)(resources.GetObject("panelGrid.AutoScroll")));
			this.panelGrid.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelGrid.AutoScrollMargin")));
			this.panelGrid.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelGrid.AutoScrollMinSize")));
			this.panelGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelGrid.BackgroundImage")));
			this.panelGrid.Controls.Add(this.gridControlProjects);
			this.panelGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelGrid.Dock")));
			this.panelGrid.Enabled = ((bool)(resources.GetObject("panelGrid.Enabled")));
			this.panelGrid.Font = ((System.Drawing.Font)(resources.GetObject("panelGrid.Font")));
			this.panelGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelGrid.ImeMode")));
			this.panelGrid.Location = ((System.Drawing.Point)(resources.GetObject("panelGrid.Location")));
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelGrid.RightToLeft")));
			this.panelGrid.Size = ((System.Drawing.Size)(resources.GetObject("panelGrid.Size")));
			this.panelGrid.TabIndex = ((int)(resources.GetObject("panelGrid.TabIndex")));
			this.panelGrid.Text = resources.GetString("panelGrid.Text");
			this.panelGrid.Visible = ((bool)(resources.GetObject("panelGrid.Visible")));
			// 
			// gridControlProjects
			// 
			this.gridControlProjects.AccessibleDescription = resources.GetString("gridControlProjects.AccessibleDescription");
			this.gridControlProjects.AccessibleName = resources.GetString("gridControlProjects.AccessibleName");
			this.gridControlProjects.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlProjects.Anchor")));
			this.gridControlProjects.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlProjects.BackgroundImage")));
			this.gridControlProjects.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlProjects.BackgroundImageAlignment")));
			this.gridControlProjects.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlProjects.BackgroundImageStyle")));
			this.gridControlProjects.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControlProjects.ClientInfo = null;
			this.gridControlProjects.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControlProjects.Dock")));
			this.gridControlProjects.Enabled = ((bool)(resources.GetObject("gridControlProjects.Enabled")));
			this.gridControlProjects.Font = ((System.Drawing.Font)(resources.GetObject("gridControlProjects.Font")));
			this.gridControlProjects.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.gridControlProjects.HasGroupByRow = true;
			this.gridControlProjects.HasInsertionRow = true;
			this.gridControlProjects.HasSumRow = true;
			this.gridControlProjects.HasTitleRow = true;
			this.gridControlProjects.HideSelection = false;
			this.gridControlProjects.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlProjects.HorizontalAlignment")));
			this.gridControlProjects.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlProjects.ImeMode")));
			this.gridControlProjects.Location = ((System.Drawing.Point)(resources.GetObject("gridControlProjects.Location")));
			this.gridControlProjects.Name = "gridControlProjects";
			this.gridControlProjects.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControlProjects.RightToLeft")));
			// 
			// gridControlProjects.RowSelectorPane
			// 
			this.gridControlProjects.RowSelectorPane.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlProjects.RowSelectorPane.BackgroundImage")));
			this.gridControlProjects.RowSelectorPane.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControlProjects.RowSelectorPane.BackgroundImageAlignment")));
			this.gridControlProjects.RowSelectorPane.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControlProjects.RowSelectorPane.BackgroundImageStyle")));
			this.gridControlProjects.RowSelectorPane.CurrentImageIndex = ((int)(resources.GetObject("gridControlProjects.RowSelectorPane.CurrentImageIndex")));
			this.gridControlProjects.RowSelectorPane.DefaultImageIndex = ((int)(resources.GetObject("gridControlProjects.RowSelectorPane.DefaultImageIndex")));
			this.gridControlProjects.RowSelectorPane.EditImageIndex = ((int)(resources.GetObject("gridControlProjects.RowSelectorPane.EditImageIndex")));
			this.gridControlProjects.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControlProjects.RowSelectorPane.Font")));
			this.gridControlProjects.RowSelectorPane.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControlProjects.RowSelectorPane.HorizontalAlignment")));
			this.gridControlProjects.RowSelectorPane.InsertImageIndex = ((int)(resources.GetObject("gridControlProjects.RowSelectorPane.InsertImageIndex")));
			this.gridControlProjects.RowSelectorPane.SelectedImageIndex = ((int)(resources.GetObject("gridControlProjects.RowSelectorPane.SelectedImageIndex")));
			this.gridControlProjects.RowSelectorPane.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlProjects.RowSelectorPane.VerticalAlignment")));
			this.gridControlProjects.RowSelectorPane.Width = ((int)(resources.GetObject("gridControlProjects.RowSelectorPane.Width")));
			this.gridControlProjects.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControlProjects.Size = ((System.Drawing.Size)(resources.GetObject("gridControlProjects.Size")));
			this.gridControlProjects.TabIndex = ((int)(resources.GetObject("gridControlProjects.TabIndex")));
			this.gridControlProjects.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControlProjects.VerticalAlignment")));
			this.gridControlProjects.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControlProjects_InitializingNewDataRow);
			this.gridControlProjects.CurrentRow_Changed += new System.EventHandler(this.gridControlProjects_CurrentRowChanged);
			// 
			// panelControls
			// 
			this.panelControls.AccessibleDescription = resources.GetString("panelControls.AccessibleDescription");
			this.panelControls.AccessibleName = resources.GetString("panelControls.AccessibleName");
			this.panelControls.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelControls.Anchor")));
			this.panelControls.AutoScroll = ((bool)(resources.GetObject("panelControls.AutoScroll")));
			this.panelControls.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelControls.AutoScrollMargin")));
			this.panelControls.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelControls.AutoScrollMinSize")));
			this.panelControls.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelControls.BackgroundImage")));
			this.panelControls.Controls.Add(this.labelClientView);
			this.panelControls.Controls.Add(this.comboboxClientView);
			this.panelControls.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelControls.Dock")));
			this.panelControls.Enabled = ((bool)(resources.GetObject("panelControls.Enabled")));
			this.panelControls.Font = ((System.Drawing.Font)(resources.GetObject("panelControls.Font")));
			this.panelControls.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelControls.ImeMode")));
			this.panelControls.Location = ((System.Drawing.Point)(resources.GetObject("panelControls.Location")));
			this.panelControls.Name = "panelControls";
			this.panelControls.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelControls.RightToLeft")));
			this.panelControls.Size = ((System.Drawing.Size)(resources.GetObject("panelControls.Size")));
			this.panelControls.TabIndex = ((int)(resources.GetObject("panelControls.TabIndex")));
			this.panelControls.Text = resources.GetString("panelControls.Text");
			this.panelControls.Visible = ((bool)(resources.GetObject("panelControls.Visible")));
			// 
			// labelClientView
			// 
			this.labelClientView.AccessibleDescription = resources.GetString("labelClientView.AccessibleDescription");
			this.labelClientView.AccessibleName = resources.GetString("labelClientView.AccessibleName");
			this.labelClientView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelClientView.Anchor")));
			this.labelClientView.AutoSize = ((bool)(resources.GetObject("labelClientView.AutoSize")));
			this.labelClientView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClientView.Dock")));
			this.labelClientView.Enabled = ((bool)(resources.GetObject("labelClientView.Enabled")));
			this.labelClientView.Font = ((System.Drawing.Font)(resources.GetObject("labelClientView.Font")));
			this.labelClientView.Image = ((System.Drawing.Image)(resources.GetObject("labelClientView.Image")));
			this.labelClientView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClientView.ImageAlign")));
			this.labelClientView.ImageIndex = ((int)(resources.GetObject("labelClientView.ImageIndex")));
			this.labelClientView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelClientView.ImeMode")));
			this.labelClientView.Location = ((System.Drawing.Point)(resources.GetObject("labelClientView.Location")));
			this.labelClientView.Name = "labelClientView";
			this.labelClientView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelClientView.RightToLeft")));
			this.labelClientView.Size = ((System.Drawing.Size)(resources.GetObject("labelClientView.Size")));
			this.labelClientView.TabIndex = ((int)(resources.GetObject("labelClientView.TabIndex")));
			this.labelClientView.Text = resources.GetString("labelClientView.Text");
			this.labelClientView.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClientView.TextAlign")));
			this.labelClientView.Visible = ((bool)(resources.GetObject("labelClientView.Visible")));
			// 
			// comboboxClientView
			// 
			this.comboboxClientView.AccessibleDescription = resources.GetString("comboboxClientView.AccessibleDescription");
			this.comboboxClientView.AccessibleName = resources.GetString("comboboxClientView.AccessibleName");
			this.comboboxClientView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboboxClientView.Anchor")));
			this.comboboxClientView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboboxClientView.BackgroundImage")));
			this.comboboxClientView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboboxClientView.Dock")));
			this.comboboxClientView.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.comboboxClientView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxClientView.Enabled = ((bool)(resources.GetObject("comboboxClientView.Enabled")));
			this.comboboxClientView.Font = ((System.Drawing.Font)(resources.GetObject("comboboxClientView.Font")));
			this.comboboxClientView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("comboboxClientView.ImageAlign")));
			this.comboboxClientView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboboxClientView.ImeMode")));
			this.comboboxClientView.IntegralHeight = ((bool)(resources.GetObject("comboboxClientView.IntegralHeight")));
			this.comboboxClientView.ItemHeight = ((int)(resources.GetObject("comboboxClientView.ItemHeight")));
			this.comboboxClientView.Location = ((System.Drawing.Point)(resources.GetObject("comboboxClientView.Location")));
			this.comboboxClientView.MaxDropDownItems = ((int)(resources.GetObject("comboboxClientView.MaxDropDownItems")));
			this.comboboxClientView.MaxLength = ((int)(resources.GetObject("comboboxClientView.MaxLength")));
			this.comboboxClientView.Name = "comboboxClientView";
			this.comboboxClientView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboboxClientView.RightToLeft")));
			this.comboboxClientView.Size = ((System.Drawing.Size)(resources.GetObject("comboboxClientView.Size")));
			this.comboboxClientView.TabIndex = ((int)(resources.GetObject("comboboxClientView.TabIndex")));
			this.comboboxClientView.Text = resources.GetString("comboboxClientView.Text");
			this.comboboxClientView.Visible = ((bool)(resources.GetObject("comboboxClientView.Visible")));
			this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
			// 
			// CSProjectList
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.panelControls);
			this.Controls.Add(this.panelGrid);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CSProjectList";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlProjects)).EndInit();
			this.panelControls.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
