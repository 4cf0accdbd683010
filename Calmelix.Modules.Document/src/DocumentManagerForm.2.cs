/*
 * Provides a tabbed document screen and its project-tree variant. DocumentManagerForm builds an
 * in-memory DataSet whose single table takes its columns from the DOCUMENTS client view. It then
 * registers list and filter tab sources, binding managers and requery, filter-change and save
 * methods with the TabBase. Row insert, update and delete overrides turn edits into DataLayer
 * calls, reading file bytes from disk when DOCUMENT_NAME holds a path. DocumentExplorer removes
 * the filter tab and builds its own filter from the project chosen in a tree. It requeries on each
 * tree selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

using Calmelix.Core;
using Calmelix.Modules.Document.Controls;

namespace  Calmelix.Modules.Document
{
	/*******************************************
	Inherited from TabBase 
	*******************************************/
	public class DocumentManagerForm : TabBase
	{
		
		
		protected Calmelix.Modules.Document.Controls.CSDocumentList documentList;
		protected Calmelix.Modules.Document.Controls.CSDocumentFilter2 documentFilter;
		/// <summary>
		/// Repository the list shows; its first table is also filled in place by RequeryDataSet
		/// through the shared dataset field.
		/// </summary>
		private DataSet documents;
		private Panel panelSeparator;
		
		private System.ComponentModel.IContainer components = null;
		public DocumentManagerForm()
		{
			// Created outside the try block, so the field is never null even if the rest of
			// construction fails.
			documents = new DataSet();
			try {
				InitializeComponent();

				// Set the parent TabBase of the CSIListControl.
				documentList.parentTabBase = this;

				// Erase Tab you don't want
				this.RemoveTab("view");

				// Initialize the document filter.
				this.SelectTab("filter");
				documentFilter.parentTabBase = this;

				labelFilter.Text = "Az Ön dokumentum szűröi -->"; 
				this.ComboBoxFilter_Visible = true;

				this.filter.Text = "Aktív dokument szűrő";
				this.list.Text = "Dokumentum lista";
				
				// Set Client View
				this.clientViews[(int)tabs["view"]] = ClientViews.Instance.ClientViewCollection["DOCUMENTS", "CORE"] ;
				
				// Set the first Repository table.
				documents.Tables.Add ("documents");	
				
				// Add the client view columns to the Repository table.
				
				foreach (string key in clientViews[(int)tabs["view"]].ColumnInfoCollection.Keys) {
					// One column per client-view entry, named by FieldName and typed by resolving
					// the DataType string with Type.GetType; the collection's key order decides
					// the column order.
					documents.Tables[0].Columns.Add(clientViews[(int)tabs["view"]].ColumnInfoCollection[key].FieldName, 
						Type.GetType(clientViews[(int)tabs["view"]].ColumnInfoCollection[key].DataType));
				}
				
				// Sort by the document id.
				documents.Tables[0].DefaultView.Sort = "DOCUMENT_ID";
				
				// The base dataset field and the list data source point at the same DataSet, so a
				// requery is immediately visible in the list.
				this.dataset = documents;
				this.dataSources[(int)tabs["list"]] = documents;
				this.dataSources[(int)tabs["filter"]] = DataPool.Instance.DocumentFilters;

				documentList.DataSet = (DataSet)this.dataSources[(int)tabs["list"]];

				// Set binding managers.
				this.bindingManagers[(int)tabs["list"]] 	= null;
				// The filter tab navigates with the filter control's own BindingContext over the
				// shared filter list, so tab position and filter control stay in step.
				this.bindingManagers[(int)tabs["filter"]] 	= documentFilter.BindingContext[DataPool.Instance.DocumentFilters];

				// Set methods for the document list
				this.AddMethod((int)tabs["list"], new System.EventHandler (this.LoadDataSet), MethodType.Requery);
				// These registrations are what InvokeMethod dispatches to; a Requery on the list
				// tab ends up in LoadDataSet.
				this.AddMethod((int)tabs["list"], new System.EventHandler (this.FilterChanged), MethodType.FilterChanged);
				this.AddMethod((int)tabs["list"], new System.EventHandler (this.SaveDataSet), MethodType.Save);

				this.ConnectFilterControl (documentFilter, documentList, "DOCUMENT_FILTER");

				this.SetClientUIProperties("DocumentManagerForm", false);
			}
			catch (Exception ex){
				// Exceptions are logged only when the main form exists; otherwise they are
				// swallowed silently.
				if ( MainForm.Instance != null )
				{
					Log.Instance.HandleException(ex);
				}
			}
			finally
			{
				// EndJob is guarded by the same check as the logging above.
				if ( MainForm.Instance != null ) Log.Instance.EndJob();
			}


		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// Both controls finish editing first so pending edits reach the filter before its
		/// LastModified is compared; a reload happens only when moving to a tab other than the
		/// filter tab, the filter changed after the last requery, and RequeryOnSelectedIndexChanged
		/// is set.
		/// </summary>
		protected override void OnSelectedIndexChanged() {

			// Check for changes and update the filter if required
			documentFilter.FinishEditing();
			documentList.FinishEditing();
		
			Filter filter = this.GetCurrentFilter();
			if ( filter != null )
			{
				if (this.tabControl.SelectedTab != this.filter) {
				
					if ( filter.LastModified > this.dataSet_LastRequeried && this.RequeryOnSelectedIndexChanged )
					{
						this.LoadDataSet(this, new EventArgs());  
					}
				}
			}

			
			base.OnSelectedIndexChanged();
		}
		protected override bool OnTabBaseLoad()
		{
			// Requeries whichever tab is selected at load when RequeryOnLoad is set; the result is
			// always true.
			if ( this.RequeryOnLoad ) InvokeMethod(Tabs(this.tabControl.SelectedTab.Name), MethodType.Requery);  
			return true;
		}

		/// <summary>
		/// FinishEditing - Closes any editing and applies the changes to the current filter if any 
		/// </summary>
		protected override void FinishEditing()
		{
			documentFilter.FinishEditing();
			documentList.FinishEditing();
		}

		/// <summary>
		/// BeginInit - allows refeshing of the UI
		/// </summary>
		protected override void BeginInit()
		{
			documentList.BeginInit();
		}

		/// <summary>
		/// EndInit - called after BeginInit when all UI items have been refreshed
		/// </summary>
		protected override void EndInit()
		{
			documentList.EndInit();
		}

		// Load File

		private byte[] LoadDocument(string fullPath, DataRow docRow)
		{
			//open file in file stream
			using (FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				//create a byte array of file stream length
				byte[] docBytes = new byte[fs.Length];

				//read block of bytes from stream into the byte array
				fs.Read(docBytes,0,System.Convert.ToInt32(fs.Length));

				// The whole file is read into one array sized to its length; FileShare.ReadWrite
				// lets the read proceed while another process has the file open for writing.
				return docBytes;
			}
	
		}

		// Physically insert a DataRow into the database (Insert)
		protected override void InsertDataRow(string tableName, DataRow docRow) 
		{
			try {

				MainForm.Instance.StatusText = Log.Instance.GetClientMessage("Document-00029372") + 
											  Log.Instance.GetClientMessage("Inserting: ") + docRow["DOCUMENT_NAME"].ToString();

				// On insert DOCUMENT_NAME holds the full path of the file to upload; after success
				// it is replaced by the bare name.
				string fullPath = docRow["DOCUMENT_NAME"].ToString();

				// LastIndexOf gives -1 when there is no backslash, so Substring(0) keeps the whole
				// string; "C:\docs\plan.v2.pdf" becomes "plan.v2.pdf".
				string documentName = fullPath.Substring(fullPath.LastIndexOf("\\") + 1);

				// Takes the text after the last dot, so "plan.v2.pdf" gives "pdf"; with no dot the
				// whole path becomes the file type.
				string fileType = fullPath.Substring(fullPath.LastIndexOf(".") + 1);

				byte[] doc = LoadDocument(fullPath, docRow);

				// Insert File

				docRow["DOCUMENT_ID"] = DataLayer.Instance.InsertDocument(
					documentName,
					fileType, 
					docRow["PROJECT_ID"], 
					docRow["VERSION"], 
					docRow["DOCUMENT_STATUS_ID"], 
					docRow["REMARK"],
					doc);

				// The new id is stored first, then name and type are rewritten so the row matches
				// what the database holds.
				docRow["DOCUMENT_NAME"] = documentName;

				docRow["FILE_TYPE"] = fileType;

			}
			catch (Exception ex){
				// Because the name is only rewritten after success, the error message still shows
				// the full path the user entered.
				throw new Exception(Log.Instance.GetClientMessage("Core-10000009") + " '" + docRow["DOCUMENT_NAME"].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
			}

		}

		// Physically update a DataRow into the database (Update)
		protected override void UpdateDataRow(string tableName, DataRow docRow) 
		{
			byte[] doc = null;

			try {

				string documentName;
				string fileType;

				// A changed DOCUMENT_NAME is treated as a new file path and re-uploaded; an
				// unchanged one means a metadata-only update with no file bytes and the stored
				// FILE_TYPE reused.
				if (!docRow["DOCUMENT_NAME", DataRowVersion.Original].Equals(docRow["DOCUMENT_NAME", DataRowVersion.Current]))   
				{
					MainForm.Instance.StatusText = Log.Instance.GetClientMessage("Document-00029372") + 
												Log.Instance.GetClientMessage("Updating: ") + docRow["DOCUMENT_NAME"].ToString();
				
					string fullPath = docRow["DOCUMENT_NAME"].ToString();

					documentName = fullPath.Substring(fullPath.LastIndexOf("\\") + 1);

					fileType = fullPath.Substring(fullPath.LastIndexOf(".") + 1);

					doc = LoadDocument(fullPath, docRow);
				} else {
					MainForm.Instance.StatusText = "Document-00029372 Módosítás:" + 
												docRow["DOCUMENT_NAME"].ToString();

					documentName = docRow["DOCUMENT_NAME"].ToString();

					fileType = docRow["FILE_TYPE"].ToString();

					doc = null;

				}

				DataLayer.Instance.UpdateDocument(
					docRow["DOCUMENT_ID"], 
					documentName,  
					docRow["DOCUMENT_STATUS_ID"], 
					fileType, 
					docRow["PROJECT_ID"], 
					docRow["VERSION"], 
					doc, 
					docRow["REMARK"], 
					"N");

				// For an unchanged name these assignments write back the same values.
				docRow["DOCUMENT_NAME"] = documentName;

				docRow["FILE_TYPE"] = fileType;

			}
			catch (Exception ex){
				// Wraps the failure with the row's current name so the caller sees which document
				// failed.
				throw new Exception(Log.Instance.GetClientMessage("Core-10000011") + " '" + docRow["DOCUMENT_NAME"].ToString() +  "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
			}
		}

		// Physically delete a DataRow from the database (Delete)
		protected override void DeleteDataRow(string tableName, DataRow docRow) 
		{

			try {
				MainForm.Instance.StatusText = Log.Instance.GetClientMessage("Document-00029372") + 
					Log.Instance.GetClientMessage("Deleting: ") + docRow["DOCUMENT_NAME", DataRowVersion.Original].ToString();
				
				// Original versions are read because a deleted DataRow throws when its current
				// values are accessed.
				DataLayer.Instance.DeleteDocument(docRow["DOCUMENT_ID", DataRowVersion.Original]);

			}
			catch (Exception ex){
				throw new Exception(Log.Instance.GetClientMessage("Core-10000010") + " '" + docRow["DOCUMENT_NAME", DataRowVersion.Original].ToString() + "': " + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
			}

		}

		// Create a new dataset based on the filter description.
		protected override bool RequeryDataSet()        
		{
			bool retVal = false;

			// The cast assumes the current filter is a DocumentFilter.
			DocumentFilter docFilter = (DocumentFilter)this.GetCurrentFilter();

			// Without a filter the user is warned and nothing is queried; the last-requery time
			// stays unchanged.
			if ( docFilter == null )
			{
				Log.Instance.NotifyUser("Document-00027354", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			

			Log.Instance.BeginJob("Document-00027495");

			// Fills the existing first table in place, so the list's bound DataSet need not be
			// replaced.
			retVal = DataLayer.Instance.GetFilterResult(docFilter.FilterType, docFilter.ToString(), this.dataset.Tables[0]);

			// Set even when the query reports failure; OnSelectedIndexChanged compares it with the
			// filter's LastModified.
			this.dataSet_LastRequeried = DateTime.Now;
			return retVal;

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocumentManagerForm));
			this.panelSeparator = new System.Windows.Forms.Panel();
			this.documentList = new Calmelix.Modules.Document.Controls.CSDocumentList();
			this.documentFilter = new Calmelix.Modules.Document.Controls.CSDocumentFilter2();
			this.list.SuspendLayout();
			this.filter.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(0, 1);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(792, 570);
			// 
			// panel2
			// 
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(792, 570);
			// 
			// tabControl
			// 
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new System.Drawing.Size(792, 570);
			// 
			// list
			// 
			this.list.Controls.Add(this.documentList);
			this.list.Name = "list";
			this.list.Controls.SetChildIndex(this.documentList, 0);
			// 
			// view
			// 
			this.view.Name = "view";
			// 
			// labelFilter
			// 
			this.labelFilter.Name = "labelFilter";
			// 
			// filter
			// 
			this.filter.Controls.Add(this.documentFilter);
			this.filter.Name = "filter";
			this.filter.Size = new System.Drawing.Size(784, 544);
			this.filter.Controls.SetChildIndex(this.documentFilter, 0);
			// 
			// panelSeparator
			// 
			this.panelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSeparator.Location = new System.Drawing.Point(0, 0);
			this.panelSeparator.Name = "panelSeparator";
			this.panelSeparator.Size = new System.Drawing.Size(792, 1);
			this.panelSeparator.TabIndex = 5;
			// 
			// documentList
			// 
			this.documentList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentList.Location = new System.Drawing.Point(0, 0);
			this.documentList.Name = "documentList";
			this.documentList.ProjectId = -1;
			this.documentList.ReadOnly = false;
			this.documentList.Size = new System.Drawing.Size(784, 545);
			this.documentList.TabIndex = 9;
			// 
			// documentFilter
			// 
			this.documentFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentFilter.Filter = null;
			this.documentFilter.Location = new System.Drawing.Point(0, 0);
			this.documentFilter.Name = "documentFilter";
			this.documentFilter.Size = new System.Drawing.Size(784, 544);
			this.documentFilter.TabIndex = 2;
			this.documentFilter.VisibleAndRemove = true;
			// 
			// DocumentManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 571);
			this.Controls.Add(this.panelSeparator);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "DocumentManagerForm";
			this.Text = "Dokumentum Menedzser";
			this.Controls.SetChildIndex(this.panelSeparator, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.list.ResumeLayout(false);
			this.filter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/*******************************************
	Inherited from  DocumentManagerForm
	*******************************************/
	public class DocumentExplorer : DocumentManagerForm
	{
		Calmelix.Core.Controls.CSProjectSelector csProjectSelector;
		private System.Windows.Forms.Splitter splitter1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// One filter object reused for every query; GetCurrentFilter rewrites its project
		/// condition on each call.
		/// </summary>
		private Calmelix.Core.DocumentFilter currentFilter = null;
		/// <summary>
		/// Null until a project is picked, so GetCurrentFilter returns null and a requery only
		/// warns the user.
		/// </summary>
		private object projectID = null;

		public DocumentExplorer()
		{
			try {
				InitializeComponent();
			
				// Do not help to requery for data
				this.RequeryOnLoad				 = false;
				// Both automatic requeries are off, so nothing loads until a project is chosen in
				// the tree.
				this.RequeryOnSelectedIndexChanged  = false;

				// Hide Filter List
				this.ComboBoxFilter_Visible = false;

				// Remove filter Tab
				this.RemoveTab("filter"); 

				// Create a new filter
				currentFilter = (DocumentFilter) Calmelix.Core.Filter.New("DOCUMENT_FILTER", false);

				// Turn off Toolbar settings
				documentList.SelectedClinetView = "Initialize";

				// Runs after the constructor's ComboBoxFilter_Visible = false, which overrides the
				// true set in InitializeComponent.
				this.SetClientUIProperties("DocumentExplorer", false);
		
			}
			catch (Exception ex) {
				// Logs only when the log singleton exists; otherwise the failure is swallowed.
				if ( Log.Instance != null ) Log.Instance.HandleException(ex);
			}
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// Docks the project tree on the left of the list tab with a splitter beside the document
		/// list, and hooks the tree's BeforeSelect to drive requeries.
		/// </summary>
		private void InitializeComponent()
		{
			this.csProjectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.splitter1 = new System.Windows.Forms.Splitter();
			((System.ComponentModel.ISupportInitialize)(this.dataset)).BeginInit();
			this.list.SuspendLayout();
			// 
			// documentList
			// 
			this.documentList.Location = new System.Drawing.Point(224, 0);
			this.documentList.Name = "documentList";
			this.documentList.Size = new System.Drawing.Size(560, 518);
			// 
			// documentFilter
			// 
			this.documentFilter.Name = "documentFilter";
			this.documentFilter.Size = new System.Drawing.Size(784, 518);
			// 
			// panel2
			// 
			this.panel2.Name = "panel2";
			// 
			// tabControl
			// 
			this.tabControl.Name = "tabControl";
			// 
			// list
			// 
			this.list.Controls.Add(this.splitter1);
			this.list.Controls.Add(this.csProjectSelector);
			this.list.Name = "list";
			this.list.Size = new System.Drawing.Size(784, 518);
			this.list.Controls.SetChildIndex(this.csProjectSelector, 0);
			this.list.Controls.SetChildIndex(this.splitter1, 0);
			this.list.Controls.SetChildIndex(this.documentList, 0);
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Name = "comboBoxFilter";
			this.comboBoxFilter.Size = new System.Drawing.Size(692, 21);
			this.comboBoxFilter.Text = "";
			// 
			// view
			// 
			this.view.Name = "view";
			// 
			// labelFilter
			// 
			this.labelFilter.Name = "labelFilter";
			// 
			// panel1
			// 
			this.panel1.Name = "panel1";
			// 
			// filter
			// 
			this.filter.Name = "filter";
			this.filter.Size = new System.Drawing.Size(784, 518);
			// 
			// csProjectSelector
			// 
			this.csProjectSelector.AllowDrop = true;
			this.csProjectSelector.ComboBoxMethod_SelectedValue = 0;
			this.csProjectSelector.ComboBoxProjectFilters_SelectedIndex = -1;
			this.csProjectSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.csProjectSelector.Location = new System.Drawing.Point(0, 0);
			this.csProjectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.SimpleDocument;
			this.csProjectSelector.Name = "csProjectSelector";
			this.csProjectSelector.SelectedProjectId = null;
			this.csProjectSelector.Size = new System.Drawing.Size(216, 518);
			this.csProjectSelector.TabIndex = 10;
			this.csProjectSelector.Title = "Select project";
			this.csProjectSelector.TreeView_BackColor = System.Drawing.Color.Empty;
			this.csProjectSelector.TreeView_Enabled = true;
			this.csProjectSelector.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.csProjectSelector_BeforeSelect);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.Yellow;
			this.splitter1.Location = new System.Drawing.Point(216, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(8, 518);
			this.splitter1.TabIndex = 11;
			this.splitter1.TabStop = false;
			// 
			// DocumentExplorer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 571);
			this.ComboBoxFilter_Visible = true;
			this.Name = "DocumentExplorer";
			((System.ComponentModel.ISupportInitialize)(this.dataset)).EndInit();
			this.list.ResumeLayout(false);
		
		}
		/// <summary>
		/// Adds nothing to the base behaviour.
		/// </summary>
		public override void LoadDataSet(object sender, EventArgs e) {
			base.LoadDataSet (sender, e);
		}

		public override Calmelix.Core.Filter GetCurrentFilter() {
			try {
				// A filter is produced only when both the reusable filter and a selected project
				// exist.
				if ( currentFilter != null && projectID != null ) {

					int projectIDint = System.Convert.ToInt32(projectID);
					// Narrows the condition to the single chosen project, so a project id of "42"
					// becomes the one-element list [42]; an id that cannot be converted throws and
					// ends in the catch below.
					currentFilter.SetListCondition("PROJECT_ID", new ArrayList(new object[] {projectIDint}),  new ArrayList(new object[] {projectIDint}), "N") ;
					// The hierarchy method and default client view are refreshed from the tree
					// control and list on every call.
					currentFilter.ProjectHierarchyMethod = System.Convert.ToInt32(csProjectSelector.ComboBoxMethod_SelectedValue);
					currentFilter.DefaultClientView = documentList.SelectedClinetView ;
		
					return (Calmelix.Core.Filter)currentFilter;
			
				} else
					return null;
			}
			catch (Exception ex){
				// On failure the caller receives null, which RequeryDataSet treats like a missing
				// filter.
				if ( MainForm.Instance != null ) Log.Instance.HandleException(ex);
				return null;
			}
		}


		private void csProjectSelector_BeforeSelect_ComboBoxMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Takes the id from the selector's current selection and requeries the list tab.
			projectID = csProjectSelector.SelectedProjectId;
			InvokeMethod(Tabs("list"), MethodType.Requery);

		}

		private void csProjectSelector_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
		
			// BeforeSelect fires before the tree's selection changes, so the id is read from the
			// target node's Tag, expected to be a DataRow with PROJECT_ID.
			projectID = ((DataRow)e.Node.Tag)["PROJECT_ID"];
			// Ez kell hivatkozni, s nem az eredetel a csProjectSelector.SelectedProjectId
			documentList.InsertNewProjectID = projectID;

			// Requeries synchronously so requerySuccess reflects this selection when checked
			// below.
			InvokeMethod(Tabs("list"), MethodType.Requery);  

			// On a failed requery the tree selection is cancelled, leaving the previous node
			// selected, though projectID and InsertNewProjectID already hold the new project.
			if ( requerySuccess == false )
			{
				e.Cancel = true;
			}

		}
	}
}
