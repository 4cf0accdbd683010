using System;
using System.Data;
using System.Windows.Forms;

using Calmelix.Core;

namespace Calmelix.Modules.Project
{
	partial class CSProjectView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TabControl tabcontrolProject;
		private System.Windows.Forms.TabPage tabpageProjectDetailData;
		private Calmelix.Core.Controls.CSProjectSelector projectSelector;
		private System.Windows.Forms.ToolTip toolTipProjectView;
		public Calmelix.Modules.Project.Controls.CSProjectPropertyView csProjectPropertyView1;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSProjectView));
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tabcontrolProject = new System.Windows.Forms.TabControl();
			this.tabpageProjectDetailData = new System.Windows.Forms.TabPage();
			this.toolTipProjectView = new System.Windows.Forms.ToolTip(this.components);
			this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.csProjectPropertyView1 = new Calmelix.Modules.Project.Controls.CSProjectPropertyView();
			this.tabcontrolProject.SuspendLayout();
			this.tabpageProjectDetailData.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.Gold;
			this.splitter1.Location = new System.Drawing.Point(240, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 584);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// tabcontrolProject
			// 
			this.tabcontrolProject.Controls.Add(this.tabpageProjectDetailData);
			this.tabcontrolProject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabcontrolProject.ItemSize = new System.Drawing.Size(102, 21);
			this.tabcontrolProject.Location = new System.Drawing.Point(244, 0);
			this.tabcontrolProject.Name = "tabcontrolProject";
			this.tabcontrolProject.SelectedIndex = 0;
			this.tabcontrolProject.Size = new System.Drawing.Size(706, 584);
			this.tabcontrolProject.TabIndex = 55;
			// 
			// tabpageProjectDetailData
			// 
			this.tabpageProjectDetailData.BackColor = System.Drawing.Color.Transparent;
			this.tabpageProjectDetailData.Controls.Add(this.csProjectPropertyView1);
			this.tabpageProjectDetailData.ImageIndex = 0;
			this.tabpageProjectDetailData.Location = new System.Drawing.Point(4, 25);
			this.tabpageProjectDetailData.Name = "tabpageProjectDetailData";
			this.tabpageProjectDetailData.Size = new System.Drawing.Size(698, 555);
			this.tabpageProjectDetailData.TabIndex = 0;
			this.tabpageProjectDetailData.Text = "Folder Properties";
			this.tabpageProjectDetailData.UseVisualStyleBackColor = true; // 
			// toolTipProjectView
			// 
			this.toolTipProjectView.IsBalloon = true;
			// 
			// projectSelector
			// 
			this.projectSelector.AllowDrop = true;
			this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
			this.projectSelector.ComboBoxMethod_SelectedValue = 0;
			this.projectSelector.ComboBoxProjectFilters_SelectedIndex = -1;
			this.projectSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.projectSelector.Location = new System.Drawing.Point(0, 0);
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.ProjectView;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.SelectedProjectId = null;
			this.projectSelector.Size = new System.Drawing.Size(240, 584);
			this.projectSelector.TabIndex = 0;
			this.projectSelector.Title = "Kilistázott folderek:";
			this.projectSelector.TreeView_BackColor = System.Drawing.Color.Empty;
			this.projectSelector.TreeView_Enabled = true;
			this.projectSelector.AfterNew += new System.EventHandler(this.projectSelector_AfterNew);
			this.projectSelector.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.projectSelector_AfterLabelEdit);
			this.projectSelector.DoChangeStatus += new System.EventHandler(this.projectSelector_DoChangeStatus);
			this.projectSelector.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterSelect);
			this.projectSelector.DoCopyStructure += new System.EventHandler(this.projectSelector_DoCopyStructure);
			this.projectSelector.BeforeDeleteSimple += new System.EventHandler(this.projectSelector_BeforeDeleteSimple);
			this.projectSelector.AfterDragDrop += new System.Windows.Forms.DragEventHandler(this.projectSelector_AfterDragDrop);
			this.projectSelector.DoDeleteHierarchy += new System.EventHandler(this.projectSelector_DoDeleteHierarchy);
			// 
			// csProjectPropertyView1
			// 
			this.csProjectPropertyView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.csProjectPropertyView1.Location = new System.Drawing.Point(0, 0);
			this.csProjectPropertyView1.Name = "csProjectPropertyView1";
			this.csProjectPropertyView1.ParentTabBase = null;
			this.csProjectPropertyView1.Size = new System.Drawing.Size(698, 555);
			this.csProjectPropertyView1.TabIndex = 0;
			this.csProjectPropertyView1.AfterDelete += new System.EventHandler(this.csProjectPropertyView1_AfterDelete);
			this.csProjectPropertyView1.AfterNew += new System.EventHandler(this.csProjectPropertyView1_AfterNew);
			this.csProjectPropertyView1.ProjectLastNameChanged += new System.EventHandler(this.csProjectPropertyView1_ProjectLastNameChanged);
			// 
			// CSProjectView
			// 
			this.Controls.Add(this.tabcontrolProject);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.projectSelector);
			this.Name = "CSProjectView";
			this.Size = new System.Drawing.Size(950, 584);
			this.tabcontrolProject.ResumeLayout(false);
			this.tabpageProjectDetailData.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void csProjectPropertyView1_AfterDelete(object sender, EventArgs e)
		{
			try
			{
				projectSelector.DeleteProject("N");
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
		private void csProjectPropertyView1_AfterNew(object sender, EventArgs e)
		{
			projectSelector.InsertProject(this.csProjectPropertyView1.CurrentRow);
		}

		///<summary>
		/// TreeView-ból kivalasztott Project-re kattintva, akkor történik (ContextMenu new project...)
		///</summary>
		private void projectSelector_AfterNew(object sender, EventArgs e)
		{
			try
			{
				DataRow csProject = this.csProjectPropertyView1.DataTable.NewRow();
				csProject.ItemArray = projectSelector.SelectedProjectRow.ItemArray;
				this.csProjectPropertyView1.DataTable.Rows.Add(csProject);
				this.csProjectPropertyView1.CurrentRow = csProject;
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		private void projectSelector_BeforeDeleteSimple(object sender, EventArgs e)
		{
			try
			{
				csProjectPropertyView1.Delete(sender, e);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		private void projectSelector_DoDeleteHierarchy(object sender, EventArgs e)
		{
			try
			{
				SaveProjects();
				if (csProjectPropertyView1.ParentTabBase.io.saveSuccess)
					if (Log.Instance.NotifyUser("Project-00312358", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						DataLayer.Instance.DeleteProject(projectSelector.SelectedProjectId, "Y");
						DataPool.Instance.RequeryProjects();
						RequeryProjects();
					}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		private void projectSelector_DoCopyStructure(object sender, EventArgs e)
		{
			try
			{
				SaveProjects();
				DataLayer.Instance.P_COPY_PROJECT_STRUCTURE(projectSelector.sourceProjectId, projectSelector.destinationProjectId);
				RequeryProjects();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}		
		private void projectSelector_DoChangeStatus(object sender, EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Project-00037187");
				foreach (DataRow row in DataPool.Instance.ProjectStatii.Tables["PROJECT_STATII"].Rows)
				{
					if (row["PROJECT_STATUS"].Equals(projectSelector.selectedStatus))
					{
						SaveProjects();
						DataLayer.Instance.UpdateProjectStatus(projectSelector.SelectedProjectId, Convert.ToInt64(row["PROJECT_STATUS_ID"]));
						RequeryProjects();
						break;
					}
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

		private void csProjectPropertyView1_ProjectLastNameChanged(object sender, EventArgs e)
		{
			try
			{
				projectSelector.RenameProject(Convert.ToInt32(csProjectPropertyView1.CurrentRow["PROJECT_ID"]), csProjectPropertyView1.CurrentRow["PROJECT_LAST_NAME"]);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
	
	}
}
