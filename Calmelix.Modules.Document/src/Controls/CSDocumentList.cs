/*
 * A grid-based user control that lists a project's documents and lets the user view, edit, upload,
 * delete and check them in or out. Choosing a client view in the combo box runs Initialize, which
 * rebuilds the grid's layout, title and lookup combos. Row-selector double-clicks, toolbar tools
 * and context menu items all lead to ViewDocument or EditDocument, which pass a row to DocWatchDog
 * only after CheckRowSaved confirms it is stored. Uploads run through UploadNewDocuments and the
 * recursive UploadDirectories. These add rows with negative DOCUMENT_IDs to the first table of the
 * shared DataSet, or create projects through DataLayer, as UploadFoldersMode directs. The
 * DataTable or DataSet property must be set before an upload adds rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Core.Forms;
using Calmelix.Modules.Document.Properties;

using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;


namespace Calmelix.Modules.Document.Controls
{
	/// <summary>
	/// List control showing the documents of a project.
	/// </summary>
	public class CSDocumentList : System.Windows.Forms.UserControl, CSIListControl
	{
		#region Interface CSIListControl
		/// <summary>
		/// Raised from gridControl_RowSelector_DoubleClick with a copy of the current data row,
		/// before the user is asked whether to view or edit.
		/// </summary>
		public event RowSelector_DoubleClickEventHandler DocList_RowSelector_DoubleClick;
		public System.Data.DataRow CurrentRow { get { throw new NotSupportedException(); } }
		public void MoveToIDobj(object IDobj) { throw new NotSupportedException(); }
		#endregion Interface CSIListControl

		#region Public Properties
		/// <summary>
		/// Must be set before CheckRowSaved needs a save, because it invokes Save on this tab
		/// base's "list" tab.
		/// </summary>
		public TabBase parentTabBase = null;
		/// <summary>
		/// Remembers the answer to the save prompt across calls. Once it holds OK, CheckRowSaved
		/// saves without asking again, and an Ignore answer cancels the save.
		/// </summary>
		public DialogResult dgrSave = DialogResult.Cancel;
		#endregion

		#region Public DataProperties
		private int projectId = -1;
		public int DocumentId
		{
			get
			{
				// Needs a current cell and reads DOCUMENT_ID from that cell's row. Rows created in
				// this control carry the negative IDs set when the row was made.
				return Convert.ToInt32(this.gridControl.CurrentCell.ParentRow.Cells["DOCUMENT_ID"].Value);
			}
		}
		public int ProjectId
		{
			get
			{
				return this.projectId;
			}
			set
			{
				this.projectId = value;
			}
		}
		#endregion

		#region Constructor
		public CSDocumentList()
		{
			InitializeComponent();
			this.gridControl.ContextMenuStrip = this.contextMenuStripDocGrid;
			// clientViewType starts at -1, so this first assignment always differs and fills the
			// combo with the Document-type views.
			this.ListClientViews = ClientViewType.Document;
			// Each data row added to the grid gets a double-click handler on its DOCUMENT_NAME
			// cell, so double-clicking that cell opens the upload dialog for it.
			this.gridControl.AddingDataRow += new Xceed.Grid.AddingDataRowEventHandler(this.gridControl_AddingDataRow);
		}
		#endregion

		#region Public Properties
		public DataTable DataTable
		{
			get
			{
				return this.gridControl.DataTable;
			}
			set
			{
				this.gridControl.DataTable = value;

				// Keeping dataset in step with the table's DataSet lets UploadDirectories add rows
				// to Tables[0]. A table that belongs to no DataSet leaves dataset null.
				if (value != null) this.dataset = value.DataSet;
				else this.dataset = null;
			}
		}
		private DataSet dataset=new DataSet();
		public DataSet DataSet
		{
			get
			{
				return this.dataset;
			}
			set
			{
				this.dataset=value;
				this.gridControl.DataSet = value;
			}
		}
		public bool ReadOnly
		{
			get
			{
				return this.gridControl.ReadOnly;
			}
			set
			{
				this.gridControl.ReadOnly = value;
			}
		}

		private object insertNewProjectID;
		public object InsertNewProjectID
		{
			get
			{
				// An unset value is reported as DBNull.Value so it can be written straight into
				// PROJECT_ID cells. UploadDirectories treats DBNull as no known parent and shows
				// the project selector.
				if (this.insertNewProjectID == null) return DBNull.Value;
				return this.insertNewProjectID;
			}
			set
			{
				this.insertNewProjectID = value;
			}
		}

		public string TitleText
		{
			set
			{
				// Initialize later overwrites this title with the bare translated "Documents"
				// whenever the client view changes.
				this.gridControl.TitleRow.Text = Log.Instance.GetClientMessage("Documents")+" "+value;
			}
		}
		#endregion
		
		#region Public Methods
		public void BeginInit()
		{
			this.gridControl.BeginInit();
		}
		public void EndInit()
		{
			this.gridControl.EndInit();
		}
		public void GetScreenCoordinateOf(string pointName)
		{
			// The name is normalised by BubbleHelp first. Only the combo box point is resolved
			// here, and every other name is passed to the grid.
			pointName = BubbleHelp.CheckControlNameinPointName(pointName, this);

			switch (pointName)
			{
				#region
				case "comboboxClientView":
					BubbleHelp.AddPoint(MainForm.CenterOf(this.comboboxClientView));
					break;
				#endregion
				default:
					this.gridControl.GetScreenCoordinateOf(pointName);
					break;
			}
		}
		public void OnDelete(object sender, EventArgs e)
		{
			this.gridControl.OnDelete();
		}
		public void Print()
		{
			this.gridControl.Print();
		}
		public void PrintPreview()
		{
			this.gridControl.PrintPreview();
		}
		public void SetCurrencyDigits()
		{
			this.gridControl.SetCurrencyDigits();
		}

		public string SelectedClinetView
		{
			set
			{
				try
				{
					// An unknown name keeps the current view, as on .NET (Mono would clear it first).
					if (value == null || this.comboboxClientView.Items.Contains(value))
						this.comboboxClientView.SelectedItem = value;
					// A non-null value that leaves nothing selected falls back to the first view.
					// If the combo has no items, setting index 0 throws
					// ArgumentOutOfRangeException, which is logged except in design mode.
					if (value != null && this.comboboxClientView.SelectedIndex == -1) this.comboboxClientView.SelectedIndex = 0;
				}
				catch (Exception ex)
				{
					if(!this.DesignMode) Log.Instance.HandleException(ex);
				}
			}
			get
			{
				try
				{
					// With nothing selected, SelectedItem is null and the exception is caught, so
					// the getter returns null.
					return this.comboboxClientView.SelectedItem.ToString();
				}
				catch
				{
					return null;
				}
			}
		}
		private ClientViewType clientViewType = (ClientViewType)(-1);
		/// <summary>
		/// Acts only when the type changes. It lists the TranslatedName of each matching view in
		/// collection order and leaves no view chosen until a caller sets SelectedClinetView.
		/// </summary>
		private ClientViewType ListClientViews
		{
			set
			{
				if (this.clientViewType != value)
				{
					this.clientViewType = value;

					this.comboboxClientView.Items.Clear();
					if (ClientViews.Instance != null)
					{
						for (int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
						{
							if (ClientViews.Instance.ClientViewCollection[i].ClientViewType == this.clientViewType)
								this.comboboxClientView.Items.Add(ClientViews.Instance.ClientViewCollection[i].TranslatedName);
						}
					}
					
					this.comboboxClientView.SelectedIndex = -1;
				}
			}
			get
			{
				return this.clientViewType;
			}
		}
		#endregion

		#region Initialize from UserControlCore
		/// <summary>
		/// Initializes the UC and set up the graphic fittings.
		/// </summary>
		private void Initialize()
		{
			this.gridControl.TitleRow.Visible = true;
			this.gridControl.TitleRow.Text = Log.Instance.GetClientMessage("Documents");
			this.gridControl.TitleRow.BackColor = Settings.Instance.OutgoingColor;
			this.gridControl.TitleRow.ForeColor = SystemColors.ActiveCaptionText;
			this.gridControl.DataRowStlye1.BackColor = Settings.Instance.OutgoingColor;
			this.gridControl.DataRowStlye2.BackColor = SystemColors.Window;

			// Requires a selected view, because the grid's ClientView is looked up by the selected
			// translated name together with "DOCUMENT".
			this.gridControl.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "DOCUMENT"];

			// These bindings make the ID columns show project, status and employee names instead
			// of raw IDs.
			this.gridControl.BindComboDatasource(	"PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"),
													"PROJECT_NAME", "PROJECT_ID", "", false);			
			this.gridControl.BindComboDatasource(	"DOCUMENT_STATUS_ID", DataPool.Instance.DocStatii,
													"DOCUMENT_STATUS", "DOCUMENT_STATUS_ID", "", false);
			
			this.gridControl.BindComboDatasource("CREATOR_EMPLOYEE_ID", DataPool.Instance.Employees,
				"EMPLOYEE_NAME", "EMPLOYEE_ID", "", false);
			
			this.gridControl.BindComboDatasource("LAST_MODIFIED_BY_EMPLOYEE_ID", DataPool.Instance.Employees,
				"EMPLOYEE_NAME", "EMPLOYEE_ID", "", false);

			this.gridControl.BindComboDatasource("CHECKED_OUT_BY_EMPLOYEE_ID", DataPool.Instance.Employees,
				"EMPLOYEE_NAME", "EMPLOYEE_ID", "", false);
			
			this.gridControl.InsertionRow.Cells["DOCUMENT_NAME"].NullText = "Double-click here to add a document ...";
			this.gridControl.Columns["DOCUMENT_NAME"].NullText = "Double-click here to add a document ...";

			// The handler on the insertion row's DOCUMENT_NAME cell is removed and then added, so
			// repeated Initialize calls on view changes leave one subscription.
			this.gridControl.InsertionRow.Cells["PROJECT_ID"].NullText = "Select folder here";
			this.gridControl.Columns["PROJECT_ID"].NullText = "Select folder here";

			((VisualGridElement)this.gridControl.InsertionRow.Cells["DOCUMENT_NAME"]).DoubleClick -= new System.EventHandler(CSDocumentList_DoubleClick);
			((VisualGridElement)this.gridControl.InsertionRow.Cells["DOCUMENT_NAME"]).DoubleClick += new System.EventHandler(CSDocumentList_DoubleClick);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#endregion

		#region Designer Fields
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelGrid;
		private System.Windows.Forms.Panel panelControls;
		private Calmelix.Core.Controls.CSDataGrid gridControl;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolView;
		private System.Windows.Forms.ComboBox comboboxClientView;
		private System.Windows.Forms.Label labelComboboxView;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolUploadDirectories;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripDocGrid;
		private System.Windows.Forms.ToolStripMenuItem uploadDocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editDocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewDocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem uploadFoldersAndDocumentsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteDocumentToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkINToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkOUTToolStripMenuItem;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolEdit;
		#endregion

		/// <summary>
		/// Returns true only when DOCUMENT_ID is non-null and the grid reports the row Unchanged.
		/// Otherwise it may prompt, then saves through the parent tab and still returns false, so
		/// the user must repeat the view or edit after the save. Exceptions are logged and also
		/// give false.
		/// </summary>
		private bool CheckRowSaved(CellRow d)
		{
			bool b;
			try
			{
				// New rows carry negative IDs rather than null, so they are caught by the
				// row-state test, which sees them as not Unchanged.
				if (d.Cells["DOCUMENT_ID"].Value == null
						||
					d.Cells["DOCUMENT_ID"].Value.Equals(DBNull.Value)
						||
					this.gridControl.GetXceedDataRowState((Xceed.Grid.DataRow)d)!=System.Data.DataRowState.Unchanged )
				{
					if(this.dgrSave!=DialogResult.OK)
						if((this.dgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening this document?", "Save, don't ask", "Save", "Cancel")) == DialogResult.Ignore)
							return false;
					
					this.parentTabBase.InvokeMethod(this.parentTabBase.Tabs("list"), TabBase.MethodType.Save);
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
				b = false;
			}
			return b;
		}
		public void ViewDocument(CellRow d)
		{
			try
			{
				// Commits any cell being edited first, so the row state that CheckRowSaved reads
				// includes those changes.
				this.FinishEditing();
				if (CheckRowSaved(d))
				{
					Log.Instance.BeginJob("Document-00039574");
					DocWatchDog.Instance.StartDocumentView(d);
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
		public void EditDocument(CellRow d)
		{
			try
			{
				this.FinishEditing();
				// Same flow as ViewDocument, but the saved row is handed to DocWatchDog for
				// editing.
				if (CheckRowSaved(d))
				{
					Log.Instance.BeginJob("Document-00039887");
					DocWatchDog.Instance.StartDocumentEdit(d);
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
		/// Runs on every selection change, including ones set through SelectedClinetView, and
		/// rebuilds the grid for the chosen view before bubble help is shown.
		/// </summary>
		private void comboboxClientView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Log.Instance.BeginJob("Core-00117321");
			
			this.Initialize();
			this.Refresh();
			
			Log.Instance.EndJob();
			
			BubbleHelp.Show(this);
		}

		#region FinishEditing:
		public void FinishEditing()
		{
			this.gridControl.FinishEditing();
		}
		#endregion

		#region Enumerations
		/// <summary>
		/// Bit flags tested with &amp;. CreateProjectsAsFolders makes one project per folder,
		/// LoadIntoSingleProject puts all files under the parent, and DoNotAskForProject skips the
		/// project selector. VisConf is 2 | 4 = 6.
		/// </summary>
		public enum UploadFoldersModeEnum : byte
		{
			CreateProjectsAsFolders	= 1,
			LoadIntoSingleProject	= 2,
			DoNotAskForProject		= 4,
			// documents attached to one invoice: the files of folders go in flat, no folder is asked for
			VisConf					= LoadIntoSingleProject | DoNotAskForProject,
		}
		/// <summary>
		/// The default makes one project per uploaded folder and asks for a parent project when
		/// none is known.
		/// </summary>
		public UploadFoldersModeEnum UploadFoldersMode = UploadFoldersModeEnum.CreateProjectsAsFolders;

		#endregion

		private void gridControl_RowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			if (DocList_RowSelector_DoubleClick != null)
			{
				DocList_RowSelector_DoubleClick(this, new RowSelector_DoubleClickEventArgs(this.gridControl.CurrentDataRowCopy(), this.gridControl));
			}
			DialogResult d = Log.Instance.NotifyUser("Would you like to view or edit this document?", "View", "Edit", "Cancel");
			// Ignore cancels and OK views. Any other result, including Cancel, opens the row for
			// editing.
			if (d == DialogResult.Ignore) return;
			if (d == DialogResult.OK) this.ViewDocument(this.gridControl.CurrentCell.ParentRow);
			else this.EditDocument(this.gridControl.CurrentCell.ParentRow);
		}
	
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSDocumentList));
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControl = new Calmelix.Core.Controls.CSDataGrid();
			this.contextMenuStripDocGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.viewDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.uploadDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.uploadFoldersAndDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkINToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkOUTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panelControls = new System.Windows.Forms.Panel();
			this.labelComboboxView = new System.Windows.Forms.Label();
			this.comboboxClientView = new System.Windows.Forms.ComboBox();
			this.smartToolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.toolView = new Xceed.SmartUI.Controls.ToolBar.Tool("Megtekintés");
			this.toolEdit = new Xceed.SmartUI.Controls.ToolBar.Tool("Szerkesztés");
			this.toolUploadDirectories = new Xceed.SmartUI.Controls.ToolBar.Tool("Upload Folders");
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			this.contextMenuStripDocGrid.SuspendLayout();
			this.panelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGrid
			// 
			resources.ApplyResources(this.panelGrid, "panelGrid");
			this.panelGrid.Controls.Add(this.gridControl);
			this.panelGrid.Name = "panelGrid";
			// 
			// gridControl
			// 
			this.gridControl.AlwaysInvisible = false;
			this.gridControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControl.ClientInfo = null;
			this.gridControl.ClientView = null;
			this.gridControl.ContextMenuStrip = this.contextMenuStripDocGrid;
			resources.ApplyResources(this.gridControl, "gridControl");
			this.gridControl.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.gridControl.HasGroupByRow = true;
			this.gridControl.HasInsertionRow = true;
			this.gridControl.HasSumRow = true;
			this.gridControl.HasTitleRow = true;
			this.gridControl.HideSelection = false;
			this.gridControl.Name = "gridControl";
			this.gridControl.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControl.RowSelectorPane.Font")));
			this.gridControl.RowSelectorPane.Width = ((int)(resources.GetObject("gridControl.RowSelectorPane.Width")));
			this.gridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControl.RowSelector_DoubleClick += new System.EventHandler(this.gridControl_RowSelector_DoubleClick);
			this.gridControl.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControl_InitializingNewDataRow);
			// 
			// contextMenuStripDocGrid
			// 
			this.contextMenuStripDocGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewDocumentToolStripMenuItem,
            this.editDocumentToolStripMenuItem,
            this.deleteDocumentToolStripMenuItem,
            this.uploadDocumentToolStripMenuItem,
            this.uploadFoldersAndDocumentsToolStripMenuItem,
            this.checkINToolStripMenuItem,
            this.checkOUTToolStripMenuItem});
			this.contextMenuStripDocGrid.Name = "contextMenuStripDocGrid";
			resources.ApplyResources(this.contextMenuStripDocGrid, "contextMenuStripDocGrid");
			this.contextMenuStripDocGrid.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDocGrid_Opening);
			// 
			// viewDocumentToolStripMenuItem
			// 
			this.viewDocumentToolStripMenuItem.Image = global::Calmelix.Modules.Document.Properties.Resources.toolView;
			this.viewDocumentToolStripMenuItem.Name = "viewDocumentToolStripMenuItem";
			resources.ApplyResources(this.viewDocumentToolStripMenuItem, "viewDocumentToolStripMenuItem");
			this.viewDocumentToolStripMenuItem.Click += new System.EventHandler(this.viewDocumentToolStripMenuItem_Click);
			// 
			// editDocumentToolStripMenuItem
			// 
			this.editDocumentToolStripMenuItem.Image = global::Calmelix.Modules.Document.Properties.Resources.tooledit;
			this.editDocumentToolStripMenuItem.Name = "editDocumentToolStripMenuItem";
			resources.ApplyResources(this.editDocumentToolStripMenuItem, "editDocumentToolStripMenuItem");
			this.editDocumentToolStripMenuItem.Click += new System.EventHandler(this.editDocumentToolStripMenuItem_Click);
			// 
			// deleteDocumentToolStripMenuItem
			// 
			this.deleteDocumentToolStripMenuItem.Image = global::Calmelix.Modules.Document.Properties.Resources.toolDelete;
			this.deleteDocumentToolStripMenuItem.Name = "deleteDocumentToolStripMenuItem";
			resources.ApplyResources(this.deleteDocumentToolStripMenuItem, "deleteDocumentToolStripMenuItem");
			this.deleteDocumentToolStripMenuItem.Click += new System.EventHandler(this.deleteDocumentToolStripMenuItem_Click);
			// 
			// uploadDocumentToolStripMenuItem
			// 
			this.uploadDocumentToolStripMenuItem.Image = global::Calmelix.Modules.Document.Properties.Resources.post_it;
			this.uploadDocumentToolStripMenuItem.Name = "uploadDocumentToolStripMenuItem";
			resources.ApplyResources(this.uploadDocumentToolStripMenuItem, "uploadDocumentToolStripMenuItem");
			this.uploadDocumentToolStripMenuItem.Click += new System.EventHandler(this.uploadDocumentToolStripMenuItem_Click);
			// 
			// uploadFoldersAndDocumentsToolStripMenuItem
			// 
			this.uploadFoldersAndDocumentsToolStripMenuItem.Image = global::Calmelix.Modules.Document.Properties.Resources.add_folder;
			this.uploadFoldersAndDocumentsToolStripMenuItem.Name = "uploadFoldersAndDocumentsToolStripMenuItem";
			resources.ApplyResources(this.uploadFoldersAndDocumentsToolStripMenuItem, "uploadFoldersAndDocumentsToolStripMenuItem");
			this.uploadFoldersAndDocumentsToolStripMenuItem.Click += new System.EventHandler(this.uploadFoldersAndDocumentsToolStripMenuItem_Click);
			// 
			// checkINToolStripMenuItem
			// 
			this.checkINToolStripMenuItem.Image = global::Calmelix.Modules.Document.Properties.Resources._1310850097_upload_folder;
			this.checkINToolStripMenuItem.Name = "checkINToolStripMenuItem";
			resources.ApplyResources(this.checkINToolStripMenuItem, "checkINToolStripMenuItem");
			this.checkINToolStripMenuItem.Click += new System.EventHandler(this.checkINToolStripMenuItem_Click);
			// 
			// checkOUTToolStripMenuItem
			// 
			this.checkOUTToolStripMenuItem.Image = global::Calmelix.Modules.Document.Properties.Resources._1310850134_private_folder;
			this.checkOUTToolStripMenuItem.Name = "checkOUTToolStripMenuItem";
			resources.ApplyResources(this.checkOUTToolStripMenuItem, "checkOUTToolStripMenuItem");
			this.checkOUTToolStripMenuItem.Click += new System.EventHandler(this.checkOUTToolStripMenuItem_Click);
			// 
			// panelControls
			// 
			resources.ApplyResources(this.panelControls, "panelControls");
			this.panelControls.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panelControls.Controls.Add(this.labelComboboxView);
			this.panelControls.Controls.Add(this.comboboxClientView);
			this.panelControls.Controls.Add(this.smartToolBar);
			this.panelControls.Name = "panelControls";
			// 
			// labelComboboxView
			// 
			resources.ApplyResources(this.labelComboboxView, "labelComboboxView");
			this.labelComboboxView.Name = "labelComboboxView";
			// 
			// comboboxClientView
			// 
			resources.ApplyResources(this.comboboxClientView, "comboboxClientView");
			this.comboboxClientView.Name = "comboboxClientView";
			this.comboboxClientView.SelectedIndexChanged += new System.EventHandler(this.comboboxClientView_SelectedIndexChanged);
			// 
			// smartToolBar
			// 
			this.smartToolBar.BackColor = System.Drawing.SystemColors.ControlDark;
			resources.ApplyResources(this.smartToolBar, "smartToolBar");
			this.smartToolBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.toolView,
            this.toolEdit,
            this.toolUploadDirectories});
			this.smartToolBar.Name = "smartToolBar";
			this.smartToolBar.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2003;
			// 
			// toolView
			// 
			resources.ApplyResources(this.toolView, "toolView");
			this.toolView.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.toolView_Click);
			// 
			// toolEdit
			// 
			resources.ApplyResources(this.toolEdit, "toolEdit");
			this.toolEdit.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.toolEdit_Click);
			// 
			// toolUploadDirectories
			// 
			resources.ApplyResources(this.toolUploadDirectories, "toolUploadDirectories");
			this.toolUploadDirectories.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.toolUploadDirectories_Click);
			// 
			// CSDocumentList
			// 
			this.Controls.Add(this.panelControls);
			this.Controls.Add(this.panelGrid);
			this.Name = "CSDocumentList";
			resources.ApplyResources(this, "$this");
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			this.contextMenuStripDocGrid.ResumeLayout(false);
			this.panelControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region gridControl_InitializingNewDataRow
		private void gridControl_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
		{
			// These defaults match the values UploadDirectories writes, so rows added through the
			// insertion row and rows from uploads start alike.
			e.DataRow.Cells["VERSION"].Value = "1.0.0.0";
			e.DataRow.Cells["DOC_RIGHT"].Value = "DOC_READ_WRITE";
			// The sequence value is negated, so a next value of 57 gives DOCUMENT_ID -57.
			e.DataRow.Cells["DOCUMENT_ID"].Value = -DataPool.Instance.CSeq_Bill_ID_Next();
			e.DataRow.Cells["PROJECT_ID"].Value = this.InsertNewProjectID;
		}
		private void gridControl_AddingDataRow(object sender, Xceed.Grid.AddingDataRowEventArgs e)
		{
			((VisualGridElement)e.DataRow.Cells["DOCUMENT_NAME"]).DoubleClick += new System.EventHandler(CSDocumentList_DoubleClick);
		}
		#endregion NewDataRow

		#region UploadNewDocuments
		private void CSDocumentList_DoubleClick(object sender, System.EventArgs e)
		{
			// The sender is the clicked cell, because this handler is only attached to
			// DOCUMENT_NAME cells.
			Cell tmp = (Cell)sender;
			this.UploadNewDocuments(tmp);
		}
		/// <summary>
		/// One file with a target cell replaces that row's DOCUMENT_NAME with the chosen path;
		/// BeginEdit comes first so the change is made inside an edit of the row. One file without
		/// a cell, or several files, become new rows under InsertNewProjectID. Errors are shown to
		/// the user, and editing is finished and the grid refreshed even when the dialog is
		/// cancelled.
		/// </summary>
		private void UploadNewDocuments(Cell c)
		{
			OpenFileDialog dlgFileDialog = new OpenFileDialog();
			dlgFileDialog.Multiselect = true;
			dlgFileDialog.ValidateNames = true;
			dlgFileDialog.Title = Log.Instance.GetClientMessage("Dokumentum Feltöltése");
			if (dlgFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					switch (dlgFileDialog.FileNames.Length)
					{
						case 0:
							break;
						case 1:
							if (c != null)
							{
								c.ParentRow.BeginEdit();
								c.Value = dlgFileDialog.FileNames[0];
							}
							else
								UploadDirectories(dlgFileDialog.FileNames, InsertNewProjectID, UploadFoldersMode);
							break;
						default:
							UploadDirectories(dlgFileDialog.FileNames, InsertNewProjectID, UploadFoldersMode);
							break;
					}
				}
				catch (Exception ex)
				{
					Log.Instance.NotifyUser(ex.Message);
				}
			}
			FinishEditing();
			this.gridControl.Refresh();
		}
		/// <summary>
		/// Processes a list of paths and returns true only if at least one project was inserted
		/// here or in a recursive call. Adding document rows alone leaves the result false.
		/// </summary>
		private bool UploadDirectories(string[] FileNames, object parentProjectID, UploadFoldersModeEnum ufMode)
		{
			//Megcsinálja a feldolgozást a megadott fájllistára!
			//visszatérés: voltak-e módosítások?
			bool bModified = false;

			try
			{
				// The project selector appears only when DoNotAskForProject is clear and no parent
				// is known; cancelling it uploads nothing. Recursive calls pass the parent on, so
				// after the first level it is normally known.
				if ((ufMode & UploadFoldersModeEnum.DoNotAskForProject) == 0)
				{
					if (parentProjectID == null || parentProjectID.Equals(DBNull.Value))
					{
						PopupProjectSelector popupProjectSelector = new PopupProjectSelector();
						popupProjectSelector.Text = "Select the folder you would like to upload files and folders into";
						if (popupProjectSelector.ShowDialog() != DialogResult.OK)
							return bModified;
						parentProjectID = popupProjectSelector.SelectedProjectId;
					}
				}

				// A null list means the user picks one folder, which is then processed through the
				// recursive call. BeginInit and EndInit bracket that call so the grid takes the
				// added rows as one batch.
				if (FileNames == null)
				{
					FolderBrowserDialog dialog = new FolderBrowserDialog();
					dialog.Description = "Select the folder you would like to upload";
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						this.BeginInit();
						bModified |= UploadDirectories(new string[] { dialog.SelectedPath }, parentProjectID, ufMode);
						this.EndInit();
					}
					return bModified;
				}

				// Directories become projects or are flattened, and any other path becomes a new
				// document row.
				foreach (string fn in FileNames)
				{
					if (System.IO.Directory.Exists(fn))
					{
						//Megkeresi, hogy az utolsó \ jel után ne legyen p.szimbólum és visszaadja
						string s = System.IO.Path.GetFileName(fn);
						//P. jeleket a "\" jelekkel helyettesíti
						s = s.Replace(".", "\\").Replace("[", "{").Replace("]", "}").Replace("$", "_");

						// The folder name is changed before use: dots become backslashes, square
						// brackets become braces and dollar signs become underscores. For example,
						// "a.b[c]$" becomes "a\b{c}_".
						try
						{
							if ((ufMode & UploadFoldersModeEnum.CreateProjectsAsFolders) != 0)
							{
								object objProjectID, objCompanyID;
								// Inserts a project named after the folder under the current
								// parent. Its new ID then becomes the parent for the folder's
								// files and subfolders.
								DataLayer.Instance.InsertProject(out objProjectID, parentProjectID, s, out objCompanyID, "NORMAL", null, null, 1, DBNull.Value);
								bModified = true;

								//Tovább rekurziózik a fájllistában megadott almappákban!!!
								bModified |= UploadDirectories(System.IO.Directory.GetFiles(fn), objProjectID, ufMode);
								bModified |= UploadDirectories(System.IO.Directory.GetDirectories(fn), objProjectID, ufMode);
							}

							if ((ufMode & UploadFoldersModeEnum.LoadIntoSingleProject) != 0)
							{
								// Files and subfolders are processed with the unchanged parent, so
								// the folder's whole tree lands in one project.
								bModified |= UploadDirectories(System.IO.Directory.GetFiles(fn), parentProjectID, ufMode);
								bModified |= UploadDirectories(System.IO.Directory.GetDirectories(fn), parentProjectID, ufMode);
							}
						}
						catch (Exception ex)
						{
							// A failure inside one folder is logged, and the loop goes on with the
							// next entry.
							Log.Instance.HandleException(ex);
						}
						continue;
					}

					// Needs dataset with at least one table. DOCUMENT_NAME receives the full file
					// path, and DOCUMENT_STATUS_ID is set to "1" in addition to the insertion-row
					// defaults.
					System.Data.DataRow row = this.dataset.Tables[0].NewRow();
					if (parentProjectID == null)
						row["PROJECT_ID"] = DBNull.Value;
					else
						row["PROJECT_ID"] = parentProjectID;
					row["DOCUMENT_NAME"] = fn;
					row["VERSION"] = "1.0.0.0";
					row["DOCUMENT_STATUS_ID"] = "1";
					row["DOC_RIGHT"] = "DOC_READ_WRITE";
					row["DOCUMENT_ID"] = -DataPool.Instance.CSeq_Bill_ID_Next();

					dataset.Tables[0].Rows.Add(row);
				}
			}
			catch (Exception ex)
			{
				Log.Instance.NotifyUser(ex.Message);
			}

			return bModified;
		}

		public void ViewCurrentDocument()
		{
			// Does nothing when the grid has no current cell.
			if (this.gridControl.CurrentCell != null)
				this.ViewDocument(this.gridControl.CurrentCell.ParentRow);
		}
		public void EditCurrentDocument()
		{
			if (this.gridControl.CurrentCell != null)
				this.EditDocument(this.gridControl.CurrentCell.ParentRow);
		}
		public void UploadFolders()
		{
			try
			{
				// Starts from the folder browser by passing a null list. The shared project list
				// is requeried only when projects were created, so the PROJECT_ID combos can show
				// them.
				if (this.UploadDirectories(null, this.InsertNewProjectID, UploadFoldersMode))
					DataPool.Instance.RequeryProjects();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		#endregion UploadNewDocuments

		#region Event Handlers
		private void toolView_Click(object sender, SmartItemClickEventArgs e)
		{
			this.ViewCurrentDocument();
		}
		private void toolEdit_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			this.EditCurrentDocument();
		}
		private void toolUploadDirectories_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				this.UploadFolders();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		//Context menu implementation for documentgrid

		private void contextMenuStripDocGrid_Opening(object sender, CancelEventArgs e)
		{
			// BubbleHelp is switched off while the row under the pointer is selected, and its
			// previous state is restored in finally.
			bool tmp = BubbleHelp.Enabled;
			try
			{
				BubbleHelp.Enabled = false;
				Point pt = Control.MousePosition;
				this.gridControl.SelectRowAtScreenPosition(pt);
				if (this.gridControl.CurrentRow == null)
				{
					// No row under the pointer means the menu does not open.
					e.Cancel = true;
					return;
				}

				if (this.gridControl.CurrentRow is InsertionRow)
				{
					// On the insertion row only the upload items apply. On a data row the same
					// item replaces the file, because UploadNewDocuments writes the chosen path
					// into that row's cell.
					this.uploadDocumentToolStripMenuItem.Text = "Upload Document";
					this.editDocumentToolStripMenuItem.Visible = false;
					this.viewDocumentToolStripMenuItem.Visible = false;
					this.deleteDocumentToolStripMenuItem.Visible = false;
					this.checkINToolStripMenuItem.Visible = false;
					this.checkOUTToolStripMenuItem.Visible = false;
				}
				else
				{
					this.uploadDocumentToolStripMenuItem.Text = "Replace Document";
					this.editDocumentToolStripMenuItem.Visible = true;
					this.viewDocumentToolStripMenuItem.Visible = true;
					this.deleteDocumentToolStripMenuItem.Visible = true;
					this.checkINToolStripMenuItem.Visible = true;
					this.checkOUTToolStripMenuItem.Visible = true;
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				BubbleHelp.Enabled = tmp;
			}
		}

		private void uploadDocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{

				Cell cell=null;
				try
				{
					// If the current row is not a data row the cast throws, and cell stays null,
					// so the chosen files are added as new rows.
					cell = ((CellRow)(Xceed.Grid.DataRow)this.gridControl.CurrentRow).Cells["DOCUMENT_NAME"];
				}
				catch
				{
				}

				this.UploadNewDocuments(cell);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		private void editDocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				this.EditCurrentDocument();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		private void viewDocumentToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				this.ViewCurrentDocument();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		private void uploadFoldersAndDocumentsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				this.UploadFolders();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		
		private void deleteDocumentToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.OnDelete(sender, e);
		}

		/// <summary>
		/// Calls P_CHECK_DOCUMENT with the given flag for each selected data row, counting
		/// successes and collecting error messages. For example, with three rows selected and one
		/// failing, the result starts "2 document(s) processed successfully." followed by that
		/// row's error. Selected rows that are not data rows are skipped.
		/// </summary>
		private string checkSelectedDocuments(object check)
		{
			string result = string.Empty;
			int cnt = 0;
			foreach (Row selRow in this.gridControl.SelectedRows)
			{
				if (selRow is Xceed.Grid.DataRow)
				{
					try
					{
						DataLayer.Instance.P_CHECK_DOCUMENT(((CellRow)(Xceed.Grid.DataRow)selRow).Cells["DOCUMENT_ID"].Value, check);
						cnt++;
					}
					catch (Exception ex)
					{
						result = result + ex.Message + "\r\n";
					}
				}
			}
			result = cnt.ToString() + " document(s) processed successfully.\r\n\r\n" + result;
			return result;
		}

		private void checkINToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The summary is shown through NotifyUser together with a two-second TimeSpan.
			Log.Instance.NotifyUser(this.checkSelectedDocuments("IN"), new TimeSpan(0, 0,0,2));
		}

		private void checkOUTToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Log.Instance.NotifyUser(this.checkSelectedDocuments("OUT"), new TimeSpan(0, 0, 0, 2));
		}
		#endregion

		#region Interface CSIListControl
		public void Export2Excel(string filterName) { }
		public Row CurrentGridRow
		{
			get { throw new System.NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}
		public Row LastCurrentGridRow
		{
			get { throw new NotSupportedException(); }
		}
		public System.Data.DataRow LastCurrentRow
		{
			get { throw new NotSupportedException(); }
		}

		#endregion Interface IListControl
	}
}
