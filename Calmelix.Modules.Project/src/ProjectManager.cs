/*
 * Lets the user browse and edit project records in a "folders" table through a filter, a list tab
 * and a single-record view tab, all bound to the dataset held by a ProjectIO. The constructor
 * builds the controls, creates and binds the table, and registers handlers per tab and method
 * type; InvokeMethod later looks these up, as load does for Requery. Save and load both flush
 * pending edits first. A save that changed rows requeries the shared project pool and reloads the
 * table. Closing drops the temporary "PROJECT_FILTER" filters unless the close was cancelled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Project.Controls;
using RTF = System.Windows.Forms.RichTextBox;

namespace Calmelix.Modules.Project
{
	/// <summary>
	///  Mappakezelő .
	/// </summary>
	public class ProjectManager : TabBase
	{
		#region Private consts

		#endregion

		#region Public fields

		/// <summary>
		/// index of seq ProjectId in dataset
		/// </summary>
		public int seqProjectId;
		
		public CSProjectView projectView;
		
		public CSProjectList projectList;
		private CSProjectFilter2 projectFilter;
		#endregion

		#region Private fields
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
		#region Constructor
		public ProjectManager()
		{
			try
			{
				InitializeComponent();

				io = new ProjectIO();
				// Back-references let the list, filter and property view reach this manager and
				// its shared state.
				projectList.projectManager = this;
				projectFilter.parentTabBase = this;
				projectView.csProjectPropertyView1.ParentTabBase = this;

				// The "folders" table, keyed by PROJECT_ID, must exist before the filter, list
				// and view are bound to it.
				GenerateTableSchema("folders", "PROJECT_ID", "PROJECTS");
				RegisterBindControls(projectFilter, projectList, projectView.csProjectPropertyView1, "folders", "PROJECT_FILTER");
				ConnectFilterControl(projectFilter, projectList, "PROJECT_FILTER");

				//view
				AddMethod(Tabs("view"), new EventHandler(LoadDataSet), MethodType.Requery);
				AddMethod(Tabs("view"), new EventHandler(SaveDataSet), MethodType.Save);
				AddMethod(Tabs("view"), new EventHandler(projectView.csProjectPropertyView1.New), MethodType.New);
				AddMethod(Tabs("view"), new EventHandler(projectView.csProjectPropertyView1.Delete), MethodType.Delete);
				AddMethod(Tabs("view"), new EventHandler(projectView.csProjectPropertyView1.Undo), MethodType.Undo);
				AddMethod(Tabs("view"), new EventHandler(MoveFirstProject), MethodType.MoveFirst);
				AddMethod(Tabs("view"), new EventHandler(MovePrevProject), MethodType.MovePrev);
				AddMethod(Tabs("view"), new EventHandler(MoveNextProject), MethodType.MoveNext);
				AddMethod(Tabs("view"), new EventHandler(MoveLastProject), MethodType.MoveLast);
				AddMethod(Tabs("view"), new EventHandler(FilterChanged), MethodType.FilterChanged);

				//list
				AddMethod(Tabs("list"), new EventHandler(LoadDataSet), MethodType.Requery);
				AddMethod(Tabs("list"), new EventHandler(SaveDataSet), MethodType.Save);
				AddMethod(Tabs("list"), new EventHandler(FilterChanged), MethodType.FilterChanged);
				AddMethod(Tabs("list"), new EventHandler(ExportList), MethodType.Excel);

				SetClientUIProperties("ProjectManager", false);
			}
			catch (Exception ex)
			{
				// Exceptions are logged only when a main form exists; otherwise they are dropped
				// and the tab stays partly set up.
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
		}
		#endregion
		#region BaseClass
		#endregion
		#region CLEANUP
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
		#endregion
		#region GUI FUNCTIONS
		private void ExportList(object sender, EventArgs e)
		{
			// Export runs only when a filter is selected, and it passes that filter's name.
			Filter f = GetCurrentFilter();

			if (f!=null)
				projectList.Export2Excel(f.FilterName);
		}
		#endregion
		#region Load

		protected override bool OnTabBaseLoad()
		{
			// Requeries through the handler registered for whichever tab is selected.
			if (RequeryOnLoad)
				InvokeMethod(Tabs(tabControl.SelectedTab.Name), MethodType.Requery);
	
			return true;
		}
		#endregion
		#region FINISH EDITING
		protected override void FinishEditing()
		{
			projectFilter.FinishEditing();
			projectList.FinishEditing();
			projectView.csProjectPropertyView1.FinishEditing();
		}
		#endregion
		#region BEGIN INIT
		protected override void BeginInit()
		{
			projectView.csProjectPropertyView1.BeginInit();
			projectList.BeginInit();
		}
		#endregion
		#region ON TABBASE CLOSING
		protected override bool OnTabBaseClosing()
		{
			if (saveOnClosing)
				SaveDataSet(this, new EventArgs());

			if (!TabBaseClosingCancel)
				DataPool.Instance.RemoveTemporaryFilters("PROJECT_FILTER");
			
			return true;
		}
		#endregion
		#region END INIT
		protected override void EndInit()
		{
			projectView.csProjectPropertyView1.EndInit();
			projectList.EndInit();
		}
		#endregion
		#region SAVE
		public override void SaveDataSet(object sender, EventArgs e)
		{
			try
			{
				FinishEditing();
				// The save result becomes the cancel flag, so during closing it decides whether
				// the tab stays open.
				TabBaseClosingCancel = io.SaveDataSet(TabBaseClosing);

				// A reload follows only if at least one row was inserted, updated or deleted. A
				// save with no changes leaves the grid as it is.
				if (io.inserted+io.updated+io.deleted>0)
				{
					DataPool.Instance.RequeryProjects();
					if(io.saveSuccess)
					{
						// Reloads unless the tab is really closing. For example, a close that was
						// cancelled keeps the tab open, so it is refreshed.
						if (!TabBaseClosing || (TabBaseClosing && TabBaseClosingCancel))
							LoadDataSet(this, EventArgs.Empty);
					}
				}
			}
			catch (System.Exception exc)
			{
				Log.Instance.HandleException(exc);
			}
		}




		#endregion
		#region LOAD
		public override void LoadDataSet(object sender, EventArgs e)
		{
			try
			{
				try
				{
					// Remove comes first because ExtendedProperties.Add throws on an existing key,
					// so each load replaces the stored filter.
					io.dataset.Tables["folders"].ExtendedProperties.Remove("FILTER");
					io.dataset.Tables["folders"].ExtendedProperties.Add("FILTER", GetCurrentFilter());

				
					FinishEditing();
					BeginInit();
					// The finally makes sure EndInit is paired with BeginInit even when loading
					// throws.
					try { io.LoadDataSet(sender, e); }
					finally { EndInit(); }
					
					if (io.requerySuccess)
					{
						projectView.SyncProjectSelector();
					}
						// Bubble help is shown whether or not the requery succeeded.
						BubbleHelp.Show(this);
				}


				catch (System.Exception exc)
				{
					Log.Instance.HandleException(exc);
				}
			}
			finally
			{
				// EndJob runs on every path, including after a logged exception.
				Log.Instance.EndJob();
			}
		}
		#endregion
		#region Popup menu
		private void MoveFirstProject(object sender, EventArgs e)
		{
			// Pending edits are committed before the current record moves, so they apply to the
			// row being left.
			FinishEditing();
			bindingManagers[(int)tabs["view"]].Position = 0;
		}

		private void MovePrevProject(object sender, EventArgs e)
		{
			FinishEditing();
			bindingManagers[(int)tabs["view"]].Position -= 1;
		}

		private void MoveNextProject(object sender, EventArgs e)
		{
			FinishEditing();
			bindingManagers[(int)tabs["view"]].Position += 1;
		}

		private void MoveLastProject(object sender, EventArgs e)
		{
			FinishEditing();
			// On an empty table Count-1 gives -1.
			bindingManagers[(int)tabs["view"]].Position = bindingManagers[(int)tabs["view"]].Count-1;
		}
		#endregion

		#region DataView changing
		
		private void ProjectList_CurrentRowChanged(object sender, RowSelector_DoubleClickEventArgs e)
		{
			// The view follows the list's current row only while the list tab is active.
			if (tabControl.SelectedTab.Name=="list")
				projectView.csProjectPropertyView1.MoveToRow(e.DataRow);			
		}
		#endregion
		#region COMPONENTS

		private void InitializeComponent()
		{
			this.projectList = new Calmelix.Modules.Project.CSProjectList();
			this.projectView = new Calmelix.Modules.Project.CSProjectView();
			this.projectFilter = new Calmelix.Modules.Project.Controls.CSProjectFilter2();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.filter.SuspendLayout();
			this.SuspendLayout();
			// 
			// list
			// 
			this.list.Controls.Add(this.projectList);
			this.list.Size = new System.Drawing.Size(736, 492);
			this.comboBoxFilter.Text = "[SELECT]";
			// 
			// view
			// 
			this.view.Controls.Add(this.projectView);
			this.view.Size = new System.Drawing.Size(736, 492);
			this.view.Controls.SetChildIndex(this.projectView, 0);
			this.buttonRestore.FlatAppearance.BorderSize = 0;
			this.buttonClose.FlatAppearance.BorderSize = 0;
			this.buttonMinimize.FlatAppearance.BorderSize = 0;
			this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
			// 
			// filter
			// 
			this.filter.Controls.Add(this.projectFilter);
			// 
			// projectList
			// 
			this.projectList.DataSet = null;
			this.projectList.DataTable = null;
			this.projectList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectList.Location = new System.Drawing.Point(0, 0);
			this.projectList.Name = "projectList";
			this.projectList.ReadOnly = false;
			this.projectList.SelectedClinetView = null;
			this.projectList.Size = new System.Drawing.Size(736, 492);
			this.projectList.TabIndex = 0;
			this.projectList.Project_CurrentRowChanged += new Calmelix.Core.Controls.RowSelector_DoubleClickEventHandler(this.ProjectList_CurrentRowChanged);
			// 
			// projectView
			// 
			this.projectView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectView.Location = new System.Drawing.Point(0, 0);
			this.projectView.Name = "projectView";
			this.projectView.Size = new System.Drawing.Size(736, 492);
			this.projectView.TabIndex = 0;
			// 
			// projectFilter
			// 
			this.projectFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectFilter.Filter = null;
			this.projectFilter.Location = new System.Drawing.Point(0, 0);
			this.projectFilter.Name = "projectFilter";
			this.projectFilter.Size = new System.Drawing.Size(736, 492);
			this.projectFilter.SplitterEnabled = true;
			this.projectFilter.SplitterPosition = 290;
			this.projectFilter.TabIndex = 0;
			this.projectFilter.VisibleAndRemove = true;
			// 
			// ProjectManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ProjectManager";
			this.Text = "Folder Menedzser";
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
	}
}
