/*
 * Hosts a document grid with a view picker and a toolbar for viewing, editing and bulk uploading
 * documents. Choosing an entry in the view combo box configures the grid's columns, colours and
 * lookup lists. Row-selector double-clicks and the View and Edit tools first run a check that the
 * row is saved. If it is not, they ask the parent tab to update its dataset instead of opening the
 * document; if it is, the row goes to DocWatchDog. Double-clicking a document-name cell opens a
 * file picker: one file puts its path into the cell. Several files, or a folder from the toolbar,
 * are walked recursively, with each folder becoming a project and each file a new row in the first
 * table of the dataset that the DataTable and DataSet setters keep.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Forms;
using Xceed.Grid;
using Calmelix.Core.Controls;
using System.IO;

namespace Calmelix.Modules.Document.Controls
{
	public class CSDocumentList : System.Windows.Forms.UserControl, CSIListControl
	{
		#region Designer generated code
		/// <summary>
		/// Starts at -1, which matches no real view type, so the constructor's first assignment to
		/// ListClientViews always counts as a change and fills the combo box.
		/// </summary>
		private ClientViewType clientViewType = (ClientViewType)(-1);
		private System.Windows.Forms.Panel panelGrid;
		private Calmelix.Core.Controls.CSDataGrid gridControl;
		private System.Windows.Forms.Panel panelControls;
		private System.Windows.Forms.Label labelComboboxView;
		private System.Windows.Forms.ComboBox comboboxClientView;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolView;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolUploadDirectories;
		private Xceed.SmartUI.Controls.ToolBar.Tool toolEdit;
        private int projectId = -1;
        private DataSet dataset = new DataSet();
        public TabBase parentTabBase;
		
		private System.ComponentModel.Container components = null;

		public event RowSelector_DoubleClickEventHandler DocList_RowSelector_DoubleClick;
		#endregion

		public CSDocumentList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Filling the combo box leaves nothing selected, so the grid is not configured until a
			// view is chosen, directly or through SelectedClinetView.
			this.ListClientViews = ClientViewType.ParentBaseView;
			// Each data row added later gets the document-name double-click handler here; the
			// insertion row gets it in Initialize instead.
			this.gridControl.AddingDataRow += new AddingDataRowEventHandler(gridControl_AddingDataRow);
		}

		#region Properties

		/// <summary>
		/// Reads DOCUMENT_ID from the row of the current cell, so a current cell must exist; a null
		/// cell value converts to 0.
		/// </summary>
		public int DocumentId
		{
			get
			{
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

		/// <summary>
		/// Setting a table also replaces the dataset field with that table's DataSet, or null.
		/// UploadDirectories writes into dataset.Tables[0], so this pairing decides where uploaded
		/// rows land.
		/// </summary>
		public DataTable DataTable
		{
			get
			{
				return this.gridControl.DataTable;
			}
			set
			{
				this.gridControl.DataTable = value;
				if (value != null)
					this.dataset = value.DataSet;
				else
					this.dataset = null;
			}
		}
		/// <summary>
		/// Unlike the DataTable setter, this one assigns the same DataSet to both the field and the
		/// grid.
		/// </summary>
		public DataSet DataSet
		{
			get
			{
				return this.dataset;
			}
			set
			{
				this.dataset = value;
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

		/// <summary>
		/// When not null or DBNull, this value becomes the PROJECT_ID of every new row started in
		/// the grid; see gridControl_InitializingNewDataRow.
		/// </summary>
		object insertNewProjectID = null;
		public object InsertNewProjectID
		{
			get
			{
				return this.insertNewProjectID;
			}
			set
			{
				this.insertNewProjectID = value;
			}
		}
		#endregion
		#region CSIListControl Members

		public void BeginInit()
		{
			this.gridControl.BeginInit();
		}

		public void EndInit()
		{
			this.gridControl.EndInit();
		}

		/// <summary>
		/// Only the combo box point is resolved here, by adding its centre to the main form's
		/// bubble points; every other name is passed to the grid.
		/// </summary>
		public void GetScreenCoordinateOf(string pointName)
		{
			switch (pointName)
			{
				case "comboboxClientView":
					MainForm.BubblePointsAdd(MainForm.CenterOf(this.comboboxClientView));
					break;
				default:
					this.gridControl.GetScreenCoordinateOf(pointName);
					break;
			}
		}

		public void OnDelete(object sender, EventArgs e)
		{
			gridControl.OnDelete();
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
		#endregion

		#region Local Properties
        /// <summary>
        /// Returns null when nothing is selected, because ToString on a null SelectedItem throws
        /// and the catch swallows it.
        /// </summary>
        public string SelectedClinetView
        {
            get
            {
                try
                {
                    return this.comboboxClientView.SelectedItem.ToString();
                }
                catch
                {
                    return null;
                }
            }
            // A non-null value that is not in the list leaves SelectedIndex at -1, so it falls
            // back to the first item. For example, with items "A" and "B", setting "C" selects
            // "A". Setting null leaves the list unselected.
            set
            {
                try
                {
                    this.comboboxClientView.SelectedItem = value;
                    if (value != null && this.comboboxClientView.SelectedIndex == -1)
                    {
                        this.comboboxClientView.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    if (!this.DesignMode)
                    {
                        Log.Instance.HandleException(ex);
                    }
                }
            }
        }
		/// <summary>
		/// Rebuilds the combo box only when the type actually changes, listing the translated names
		/// of the client views of that type in collection order.
		/// </summary>
		private ClientViewType ListClientViews
		{
			get
			{
				return this.clientViewType;
			}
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
                            ClientView theView = ClientViews.Instance.ClientViewCollection[i];
                            if (theView.ClientViewType == this.clientViewType)
                            {
                                this.comboboxClientView.Items.Add(theView.TranslatedName);
                            }
                        }
                    }
					this.comboboxClientView.SelectedIndex = -1;
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Needs a selected combo item, since SelectedItem.ToString is called without a check. Its
		/// only caller, the combo's SelectedIndexChanged handler, returns early when nothing is
		/// selected.
		/// </summary>
		private void Initialize()
		{
			gridControl.TitleRow.Visible = false;
			gridControl.TitleRow.Text = Log.Instance.GetClientMessage("Document");
			gridControl.TitleRow.BackColor = Settings.Instance.OutgoingColor;
			gridControl.TitleRow.ForeColor = SystemColors.ActiveCaptionText;
			gridControl.DataRowStlye1.BackColor = Settings.Instance.OutgoingColor;
			gridControl.DataRowStlye2.BackColor = SystemColors.Window;
            // Looks up the view by the selected translated name together with the "DOCUMENT" key.
            gridControl.ClientView = ClientViews.Instance.ClientViewCollection[this.comboboxClientView.SelectedItem.ToString(), "DOCUMENT"];
			gridControl.BindComboDatasource("PROJECT_ID", DataPool.Instance.Projects, "PROJECT_NAME", "PROJECT_ID", String.Empty, false);
			gridControl.BindComboDatasource("DOCUMENT_STATUS_ID", DataPool.Instance.DocStatii, "DOCUMENT_STATUS", "DOCUMENT_STATUS_ID", String.Empty, false);
			gridControl.BindComboDatasource("CREATOR_EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", String.Empty, false);
			gridControl.BindComboDatasource("LAST_MODIFIED_BY_EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", String.Empty, false);
			gridControl.BindComboDatasource("CHECKED_OUT_BY_EMPLOYEE_ID", DataPool.Instance.Employees, "EMPLOYEE_NAME", "EMPLOYEE_ID", String.Empty, false);
			this.gridControl.InsertionRow.Cells["DOCUMENT_NAME"].NullText = "Double-click here to add a document ...";
			this.gridControl.Columns["DOCUMENT_NAME"].NullText = "Double-click here to add a document ...";
			this.gridControl.InsertionRow.Cells["PROJECT_ID"].NullText = "Select project ... (Use RIGHT Double-click or drop-down)";
			this.gridControl.Columns["PROJECT_ID"].NullText = "Select project ... (Use RIGHT Double-click or drop-down)";
            // Initialize runs again on every view change, so removing the handler before adding it
            // keeps the insertion cell from opening the file dialog more than once per
            // double-click.
            this.gridControl.InsertionRow.Cells["DOCUMENT_NAME"].DoubleClick -= new EventHandler(CSDocumentList_DoubleClick);
			this.gridControl.InsertionRow.Cells["DOCUMENT_NAME"].DoubleClick += new EventHandler(CSDocumentList_DoubleClick);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		public void UpdateDocuments()
		{
			this.gridControl.FinishEditing();
			try
			{
				Log.Instance.BeginJob("Document-00037667");
			}
			catch(Exception e)
			{
				Log.Instance.HandleException(e);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		/// <summary>
		/// Reads the whole file into memory and inserts it through DataLayer together with the
		/// current row's project, version, status and remark. It then writes the returned id, name
		/// and extension back into that row.
		/// </summary>
		public void UploadDocument(string fullPath)
		{
			try
			{
				Log.Instance.BeginJob("Document-00038409");
				// For "C:\docs\plan.v2.pdf", the name is "plan.v2.pdf" and the type is "pdf". A
				// path with no backslash keeps the whole string as its name.
				string fileName = fullPath.Substring(fullPath.LastIndexOf("\\")+1);
				string fileType = fullPath.Substring(fullPath.LastIndexOf(".")+1);
				// The current row must be a data row; any other row type makes this cast throw,
				// and the catch logs it.
				Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)this.gridControl.CurrentRow;
				byte[] fileBytes;
				using (FileStream fs = new FileStream(fullPath,FileMode.Open,FileAccess.Read,FileShare.ReadWrite))
				{
					fileBytes = new byte[fs.Length];
					fs.Read(fileBytes,0,(int)fs.Length);
				}
				row.Cells["DOCUMENT_ID"].Value = DataLayer.Instance.InsertDocument(fileName, fileType, row.Cells["PROJECT_ID"].Value, row.Cells["VERSION"].Value, row.Cells["DOCUMENT_STATUS_ID"].Value, row.Cells["REMARK"].Value, fileBytes);
				row.Cells["DOCUMENT_NAME"].Value = fileName;
				row.Cells["FILE_TYPE"].Value = fileType;
			}
			catch(Exception e)
			{
				Log.Instance.HandleException(e);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		/// <summary>
		/// Keeps the last answer from the save prompt across calls. Once it is OK, later unsaved
		/// rows are saved without asking again.
		/// </summary>
		public System.Windows.Forms.DialogResult dgrSave;

		/// <summary>
		/// Treats a row as saved only when it has a DOCUMENT_ID and its state is Unchanged.
		/// </summary>
		private bool CheckRowSaved(CellRow row)
		{
			try 
			{
				// A new row (no id) or a modified row must be saved before opening. An Ignore
				// answer returns false with no save.
				if (row.Cells["DOCUMENT_ID"].Value == null || 
					row.Cells["DOCUMENT_ID"].Value.Equals(System.DBNull.Value) ||
					this.gridControl.GetXceedDataRowState((Xceed.Grid.DataRow)row) != System.Data.DataRowState.Unchanged) 
				{
                    if (dgrSave != System.Windows.Forms.DialogResult.OK )
                    {
                        dgrSave = Log.Instance.NotifyUser("Pending modifications must be saved before opening this document?", "Save, don't ask", "Save", "Cancel");
                        if (dgrSave == System.Windows.Forms.DialogResult.Ignore)
                        {
                            return false;
                        }
                    }
					// After asking the list tab to update its dataset, the method still returns
					// false, so the document opens only on a later attempt once the row reads as
					// Unchanged.
					parentTabBase.InvokeMethod( parentTabBase.Tabs("list"), TabBase.MethodType.UpdateDataSet );
					return false;
				}
				else
					return true;
			}
			catch (Exception e)
			{
				Log.Instance.HandleException(e);
				return false;
			}
		}

		public void ViewDocument(Xceed.Grid.CellRow row)
		{
			try
			{
				// Commits any pending cell edit first, so the saved-state check sees the row's
				// current values.
				this.FinishEditing();
				if (this.CheckRowSaved(row)) 
				{
					Log.Instance.BeginJob("Document-00039574");
					DocWatchDog.Instance.StartDocumentView(row);
				}
			}
			catch (Exception e)
			{
				Log.Instance.HandleException(e);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		public void EditDocument(Xceed.Grid.CellRow d)
		{
			try
			{
				this.FinishEditing();
				if (CheckRowSaved(d)) 
				{
					Log.Instance.BeginJob("Document-00039887");
					DocWatchDog.Instance.StartDocumentEdit(d);
				}
			}
			catch (Exception e)
			{
				Log.Instance.HandleException(e);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		#endregion
		#region Region: Event Handlers
		/// <summary>
		/// Fires on every selection change, including the reset to -1 when the list is rebuilt; a
		/// null item stops here before Initialize can fail on it.
		/// </summary>
		private void comboboxClientView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.comboboxClientView.SelectedItem == null)
				return;
			Log.Instance.BeginJob("Core-00117321");
			this.Initialize();
			this.Refresh();
			Log.Instance.EndJob();
			MainForm.Instance.ShowBubble(this);
		}

		public void FinishEditing()
		{
			this.gridControl.FinishEditing();
		}

		/// <summary>
		/// Subscribers to DocList_RowSelector_DoubleClick get the current data row before the user
		/// is asked anything.
		/// </summary>
		private void gridControl_RowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.DocList_RowSelector_DoubleClick != null)
				DocList_RowSelector_DoubleClick(this, new Calmelix.Core.Controls.RowSelector_DoubleClickEventArgs(gridControl.CurrentDataRow()));

			System.Windows.Forms.DialogResult dgrOpenOrEdit =
				Log.Instance.NotifyUser("Would you like to view or edit this document?",
									"View",
									"Edit",
									"Cancel");
			// Ignore does nothing and OK views; any other result, including the second button,
			// goes to edit.
			switch (dgrOpenOrEdit)
			{
				case System.Windows.Forms.DialogResult.Ignore:
					//Don't open or edit
					break;
				case System.Windows.Forms.DialogResult.OK:
					//Only open
					ViewDocument(this.gridControl.CurrentCell.ParentRow);
					break;
				default:
					//Open and edit
					EditDocument(this.gridControl.CurrentCell.ParentRow);
					break;
			}
		}
		#endregion

		#region Region: Designer
		/// <summary>
		/// Builds the child controls from resources and wires the grid's new-row and row-selector
		/// events, the combo's selection event and the three toolbar clicks.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSDocumentList));
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControl = new Calmelix.Core.Controls.CSDataGrid();
			this.panelControls = new System.Windows.Forms.Panel();
			this.labelComboboxView = new System.Windows.Forms.Label();
			this.comboboxClientView = new System.Windows.Forms.ComboBox();
			this.smartToolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.toolView = new Xceed.SmartUI.Controls.ToolBar.Tool("Megtekintés");
			this.toolEdit = new Xceed.SmartUI.Controls.ToolBar.Tool("Szerkesztés");
			this.toolUploadDirectories = new Xceed.SmartUI.Controls.ToolBar.Tool("Upload Folders");
			this.panelGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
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
            this.panelGrid.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.gridControl});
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
			// gridControl
			// 
			this.gridControl.AccessibleDescription = resources.GetString("gridControl.AccessibleDescription");
			this.gridControl.AccessibleName = resources.GetString("gridControl.AccessibleName");
            this.gridControl.AlwaysInvisible = false;
			this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl.Anchor")));
			this.gridControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl.BackgroundImage")));
            this.gridControl.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControl.BackgroundImageAlignment")));
			this.gridControl.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControl.BackgroundImageStyle")));
			this.gridControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControl.ClientInfo = null;
			this.gridControl.ClientView = null;
			this.gridControl.DataSet = null;
			this.gridControl.DataView = null;
			this.gridControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControl.Dock")));
			this.gridControl.Enabled = ((bool)(resources.GetObject("gridControl.Enabled")));
			this.gridControl.Font = ((System.Drawing.Font)(resources.GetObject("gridControl.Font")));
			this.gridControl.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.gridControl.HasGroupByRow = true;
            this.gridControl.HasInsertionRow = true;
            this.gridControl.HasSumRow = true;
            this.gridControl.HasTitleRow = true;
            this.gridControl.HideSelection = false;
			this.gridControl.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControl.HorizontalAlignment")));
			this.gridControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl.ImeMode")));
			this.gridControl.Location = ((System.Drawing.Point)(resources.GetObject("gridControl.Location")));
			this.gridControl.Name = "gridControl";
			this.gridControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControl.RightToLeft")));
			this.gridControl.RowSelectorPane.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl.RowSelectorPane.BackgroundImage")));
			this.gridControl.RowSelectorPane.BackgroundImageAlignment = ((System.Drawing.ContentAlignment)(resources.GetObject("gridControl.RowSelectorPane.BackgroundImageAlignment")));
			this.gridControl.RowSelectorPane.BackgroundImageStyle = ((Xceed.Grid.ImageStyle)(resources.GetObject("gridControl.RowSelectorPane.BackgroundImageStyle")));
			this.gridControl.RowSelectorPane.CurrentImageIndex = ((int)(resources.GetObject("gridControl.RowSelectorPane.CurrentImageIndex")));
			this.gridControl.RowSelectorPane.DefaultImageIndex = ((int)(resources.GetObject("gridControl.RowSelectorPane.DefaultImageIndex")));
			this.gridControl.RowSelectorPane.EditImageIndex = ((int)(resources.GetObject("gridControl.RowSelectorPane.EditImageIndex")));
			this.gridControl.RowSelectorPane.Font = ((System.Drawing.Font)(resources.GetObject("gridControl.RowSelectorPane.Font")));
			this.gridControl.RowSelectorPane.HorizontalAlignment = ((Xceed.Grid.HorizontalAlignment)(resources.GetObject("gridControl.RowSelectorPane.HorizontalAlignment")));
			this.gridControl.RowSelectorPane.InsertImageIndex = ((int)(resources.GetObject("gridControl.RowSelectorPane.InsertImageIndex")));
			this.gridControl.RowSelectorPane.SelectedImageIndex = ((int)(resources.GetObject("gridControl.RowSelectorPane.SelectedImageIndex")));
			this.gridControl.RowSelectorPane.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControl.RowSelectorPane.VerticalAlignment")));
            this.gridControl.RowSelectorPane.Width = ((int)(resources.GetObject("gridControl.RowSelectorPane.Width")));
			this.gridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControl.Size = ((System.Drawing.Size)(resources.GetObject("gridControl.Size")));
			this.gridControl.TabIndex = ((int)(resources.GetObject("gridControl.TabIndex")));
			this.gridControl.VerticalAlignment = ((Xceed.Grid.VerticalAlignment)(resources.GetObject("gridControl.VerticalAlignment")));
			this.gridControl.Visible = ((bool)(resources.GetObject("gridControl.Visible")));
			this.gridControl.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControl_InitializingNewDataRow);
			this.gridControl.RowSelector_DoubleClick += new System.EventHandler(this.gridControl_RowSelector_DoubleClick);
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
			this.panelControls.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.labelComboboxView,
																					   this.comboboxClientView,
																					   this.smartToolBar});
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
			// labelComboboxView
			// 
			this.labelComboboxView.AccessibleDescription = resources.GetString("labelComboboxView.AccessibleDescription");
			this.labelComboboxView.AccessibleName = resources.GetString("labelComboboxView.AccessibleName");
			this.labelComboboxView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelComboboxView.Anchor")));
			this.labelComboboxView.AutoSize = ((bool)(resources.GetObject("labelComboboxView.AutoSize")));
			this.labelComboboxView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelComboboxView.Dock")));
			this.labelComboboxView.Enabled = ((bool)(resources.GetObject("labelComboboxView.Enabled")));
			this.labelComboboxView.Font = ((System.Drawing.Font)(resources.GetObject("labelComboboxView.Font")));
			this.labelComboboxView.Image = ((System.Drawing.Image)(resources.GetObject("labelComboboxView.Image")));
			this.labelComboboxView.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelComboboxView.ImageAlign")));
			this.labelComboboxView.ImageIndex = ((int)(resources.GetObject("labelComboboxView.ImageIndex")));
			this.labelComboboxView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelComboboxView.ImeMode")));
			this.labelComboboxView.Location = ((System.Drawing.Point)(resources.GetObject("labelComboboxView.Location")));
			this.labelComboboxView.Name = "labelComboboxView";
			this.labelComboboxView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelComboboxView.RightToLeft")));
			this.labelComboboxView.Size = ((System.Drawing.Size)(resources.GetObject("labelComboboxView.Size")));
			this.labelComboboxView.TabIndex = ((int)(resources.GetObject("labelComboboxView.TabIndex")));
			this.labelComboboxView.Text = resources.GetString("labelComboboxView.Text");
			this.labelComboboxView.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelComboboxView.TextAlign")));
			this.labelComboboxView.Visible = ((bool)(resources.GetObject("labelComboboxView.Visible")));
			// 
			// comboboxClientView
			// 
			this.comboboxClientView.AccessibleDescription = resources.GetString("comboboxClientView.AccessibleDescription");
			this.comboboxClientView.AccessibleName = resources.GetString("comboboxClientView.AccessibleName");
			this.comboboxClientView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboboxClientView.Anchor")));
			this.comboboxClientView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboboxClientView.BackgroundImage")));
			this.comboboxClientView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboboxClientView.Dock")));
			this.comboboxClientView.Enabled = ((bool)(resources.GetObject("comboboxClientView.Enabled")));
			this.comboboxClientView.Font = ((System.Drawing.Font)(resources.GetObject("comboboxClientView.Font")));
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
			// smartToolBar
			// 
			this.smartToolBar.AccessibleDescription = resources.GetString("smartToolBar.AccessibleDescription");
			this.smartToolBar.AccessibleName = resources.GetString("smartToolBar.AccessibleName");
			this.smartToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("smartToolBar.Anchor")));
			this.smartToolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("smartToolBar.BackgroundImage")));
			this.smartToolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("smartToolBar.Dock")));
			this.smartToolBar.Enabled = ((bool)(resources.GetObject("smartToolBar.Enabled")));
			this.smartToolBar.Font = ((System.Drawing.Font)(resources.GetObject("smartToolBar.Font")));
			this.smartToolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("smartToolBar.ImeMode")));
            this.smartToolBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																			   this.toolView,
																			   this.toolEdit,
																			   this.toolUploadDirectories});
			this.smartToolBar.ItemsImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("smartToolBar.ItemsImageList")));
			this.smartToolBar.Location = ((System.Drawing.Point)(resources.GetObject("smartToolBar.Location")));
			this.smartToolBar.Name = "smartToolBar";
			this.smartToolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("smartToolBar.RightToLeft")));
			this.smartToolBar.Size = ((System.Drawing.Size)(resources.GetObject("smartToolBar.Size")));
			this.smartToolBar.TabIndex = ((int)(resources.GetObject("smartToolBar.TabIndex")));
			this.smartToolBar.Text = resources.GetString("smartToolBar.Text");
			this.smartToolBar.Visible = ((bool)(resources.GetObject("smartToolBar.Visible")));
			// 
			// toolView
			// 
			this.toolView.DisabledImageIndex = ((int)(resources.GetObject("toolView.DisabledImageIndex")));
			this.toolView.DownImageIndex = ((int)(resources.GetObject("toolView.DownImageIndex")));
			this.toolView.Font = ((System.Drawing.Font)(resources.GetObject("toolView.Font")));
			this.toolView.Image = ((System.Drawing.Image)(resources.GetObject("toolView.Image")));
			this.toolView.ImageIndex = ((int)(resources.GetObject("toolView.ImageIndex")));
			this.toolView.ItemsImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("toolView.ItemsImageList")));
			this.toolView.OverFont = ((System.Drawing.Font)(resources.GetObject("toolView.OverFont")));
			this.toolView.OverImageIndex = ((int)(resources.GetObject("toolView.OverImageIndex")));
			this.toolView.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("toolView.Shortcut")));
			this.toolView.ShortcutText = resources.GetString("toolView.ShortcutText");
			this.toolView.Text = resources.GetString("toolView.Text");
			this.toolView.ToolTipText = resources.GetString("toolView.ToolTipText");
            this.toolView.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.toolView_Click);
            // 
			// toolEdit
			// 
			this.toolEdit.DisabledImageIndex = ((int)(resources.GetObject("toolEdit.DisabledImageIndex")));
			this.toolEdit.DownImageIndex = ((int)(resources.GetObject("toolEdit.DownImageIndex")));
			this.toolEdit.Font = ((System.Drawing.Font)(resources.GetObject("toolEdit.Font")));
			this.toolEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolEdit.Image")));
			this.toolEdit.ImageIndex = ((int)(resources.GetObject("toolEdit.ImageIndex")));
			this.toolEdit.ItemsImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("toolEdit.ItemsImageList")));
			this.toolEdit.OverFont = ((System.Drawing.Font)(resources.GetObject("toolEdit.OverFont")));
			this.toolEdit.OverImageIndex = ((int)(resources.GetObject("toolEdit.OverImageIndex")));
			this.toolEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("toolEdit.Shortcut")));
			this.toolEdit.ShortcutText = resources.GetString("toolEdit.ShortcutText");
			this.toolEdit.Text = resources.GetString("toolEdit.Text");
			this.toolEdit.ToolTipText = resources.GetString("toolEdit.ToolTipText");
            this.toolEdit.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.toolEdit_Click);
            // 
			// toolUploadDirectories
			// 
			this.toolUploadDirectories.DisabledImageIndex = ((int)(resources.GetObject("toolUploadDirectories.DisabledImageIndex")));
			this.toolUploadDirectories.DownImageIndex = ((int)(resources.GetObject("toolUploadDirectories.DownImageIndex")));
			this.toolUploadDirectories.Font = ((System.Drawing.Font)(resources.GetObject("toolUploadDirectories.Font")));
			this.toolUploadDirectories.Image = ((System.Drawing.Image)(resources.GetObject("toolUploadDirectories.Image")));
			this.toolUploadDirectories.ImageIndex = ((int)(resources.GetObject("toolUploadDirectories.ImageIndex")));
			this.toolUploadDirectories.ItemsImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("toolUploadDirectories.ItemsImageList")));
			this.toolUploadDirectories.OverFont = ((System.Drawing.Font)(resources.GetObject("toolUploadDirectories.OverFont")));
			this.toolUploadDirectories.OverImageIndex = ((int)(resources.GetObject("toolUploadDirectories.OverImageIndex")));
			this.toolUploadDirectories.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("toolUploadDirectories.Shortcut")));
			this.toolUploadDirectories.ShortcutText = resources.GetString("toolUploadDirectories.ShortcutText");
			this.toolUploadDirectories.Text = resources.GetString("toolUploadDirectories.Text");
			this.toolUploadDirectories.ToolTipText = resources.GetString("toolUploadDirectories.ToolTipText");
            this.toolUploadDirectories.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.toolUploadDirectories_Click);
            // 
			// CSDocumentList
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panelControls,
																		  this.panelGrid});
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "CSDocumentList";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.panelGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			this.panelControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void gridControl_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
		{
			e.DataRow.Cells["VERSION"].Value="1.0.0.0";
			e.DataRow.Cells["DOC_RIGHT"].Value = "DOC_READ_WRITE";
			if (this.insertNewProjectID != null && !this.insertNewProjectID.Equals(System.DBNull.Value))
			{
				e.DataRow.Cells["PROJECT_ID"].Value = this.insertNewProjectID;
			}
			else
			{
				e.DataRow.Cells["PROJECT_ID"].Value = System.DBNull.Value;
			}
		}

		private void gridControl_AddingDataRow(object sender, AddingDataRowEventArgs e)
		{
			e.DataRow.Cells["DOCUMENT_NAME"].DoubleClick += new System.EventHandler(CSDocumentList_DoubleClick);
        }

		/// <summary>
		/// The sender is the document-name cell that was double-clicked, either in the insertion
		/// row or in a data row.
		/// </summary>
		private void CSDocumentList_DoubleClick(object sender, EventArgs e) 
		{
			Cell c = (Cell)sender;
			OpenFileDialog theDialog = new OpenFileDialog();
			theDialog.Multiselect = true;
			theDialog.ValidateNames = true;
			theDialog.Title = Log.Instance.GetClientMessage("Dokumentum Feltöltése");
			if (theDialog.ShowDialog() == DialogResult.OK) 
			{
				try 
				{
					// One file begins an edit on the row and stores the chosen full path in the
					// cell. Several files go to UploadDirectories with no project, so the user is
					// asked for one. The zero case does nothing.
					switch (theDialog.FileNames.Length) 
					{
                        case 1: c.ParentRow.BeginEdit();
                            c.Value = theDialog.FileNames[0]; break;
                        case 0: break;
                        default: this.UploadDirectories(theDialog.FileNames, null); break;
					}
				}
				catch (Exception e1) 
				{
					Log.Instance.NotifyUser(e1.Message);
				}
			}
			// Runs whether or not the dialog was confirmed.
			gridControl.Refresh();
		}

		/// <summary>
		/// This is a toggle-able method to handle the duplication of a directory structure and files
		/// contained within them
		/// </summary>
		/// <param name="FileNames">Either give it file names, and it will upload them, or not give 
		/// file names and it will have the user browse to the directory</param>
		/// <param name="parentProjectID">Since this is a recursive method, it will give new file paths with a parentProjectID
		/// contained within</param>
		private void UploadDirectories(string[] FileNames, object parentProjectID) 
		{
			try 
			{
				//Process methoding as Recursive
				if(parentProjectID == null) 
				{
					PopupProjectSelector popup = new PopupProjectSelector();
					popup.Text = "Select the project you would like to upload files and folders into";
					if (popup.ShowDialog() != DialogResult.OK)
						return;
					parentProjectID = popup.csProjectSelector.SelectedProjectId;
				}
				// A null list means the user picks a folder. The recursive call on it is wrapped
				// in BeginInit and EndInit so the grid takes the added rows as one batch.
				if(FileNames == null) 
				{
					FolderBrowserDialog theDialog = new FolderBrowserDialog();
					theDialog.Description = "Select the folder you would like to upload";

					if (theDialog.ShowDialog() == DialogResult.OK) 
					{
						this.BeginInit();
						this.UploadDirectories(new string[] {theDialog.SelectedPath}, parentProjectID);
						this.EndInit();
					}
					return;
				}
				// An empty directory yields empty arrays from GetFiles and GetDirectories, so
				// nothing is added below its new project.
				foreach (string s in FileNames) 
				{
					//If this is a directory...
					if(Directory.Exists(s)) 
					{
						// For a folder named "v1.2[a]$", the name becomes "v1\2{a}_": dots turn
						// into backslashes, square brackets into braces and dollar signs into
						// underscores.
						string newFolderName = s.Substring(s.LastIndexOf("\\")+1);
						//filter for dots and names that won't pass SQL
						newFolderName = newFolderName.Replace(".", "\\").Replace("[", "{").Replace("]", "}").Replace("$", "_");
						//Upload the file with a new parentProjectID
						try 
						{
							object newProjectID;
							object newProjectInfo;
							// The new folder becomes a child project of parentProjectID. Its files
							// are processed before its subfolders, all under the new project id.
							DataLayer.Instance.InsertProject(out newProjectID, parentProjectID, newFolderName, out newProjectInfo, "NORMAL", null, null, 1, System.DBNull.Value);
							this.UploadDirectories(Directory.GetFiles(s), newProjectID);
							//Rerun on sub directories
							this.UploadDirectories(Directory.GetDirectories(s), newProjectID);
						}
						catch(Exception e) 
						{
							// A failure in one folder is logged and the loop goes on with the
							// remaining entries.
							Log.Instance.HandleException(e);
						}
					}
						//Else, we're a file, and we should insert into the database
					else 
					{
						// A file is not read here; it becomes a new row in dataset.Tables[0] with
						// its full path in DOCUMENT_NAME and the same defaults as a grid-started
						// row, plus status "1".
						System.Data.DataRow insertNewRow = dataset.Tables[0].NewRow();
						insertNewRow["PROJECT_ID"] = parentProjectID;
						insertNewRow["DOCUMENT_NAME"] = s;
						insertNewRow["VERSION"] = "1.0.0.0";
						insertNewRow["DOCUMENT_STATUS_ID"] = "1";
						insertNewRow["DOC_RIGHT"] = "DOC_READ_WRITE";
						this.dataset.Tables[0].Rows.Add(insertNewRow);
					}
				}
			}
			catch (Exception e1) 
			{
				Log.Instance.NotifyUser(e1.Message);
			}
		}



		private void toolView_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if(this.gridControl.CurrentCell != null) 
			{
				this.ViewDocument(this.gridControl.CurrentCell.ParentRow);
			}
		}

		private void toolEdit_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if(this.gridControl.CurrentCell != null) 
			{
				this.EditDocument(this.gridControl.CurrentCell.ParentRow);
			}
		}

		/// <summary>
		/// Passing null for both arguments makes the user choose a target project and then a
		/// folder.
		/// </summary>
		private void toolUploadDirectories_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			this.UploadDirectories(null, null);
			// Runs even when a dialog was cancelled, so the project list, which feeds the
			// PROJECT_ID lookup bound in Initialize, includes any folder projects just created.
			DataPool.Instance.RequeryProjects();
		}
	}
}
