/*
 * Pairs a project tree selector, docked on the left, with a property view, docked in a tab on the
 * right, and keeps the two in step. Tree events (select, rename, drag-drop, new, delete, copy,
 * status change) are turned into changes on the property view's current row or into data-layer
 * calls. Property view events (new, delete, last-name change) are pushed back into the tree. Save
 * and requery are not done here directly but through the property view's parent tab host, on its
 * "view" tab. Requery re-selects the previously current project by ID.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Calmelix.Core;

namespace Calmelix.Modules.Project
{
	///<summary>
	/// Ez a forms-os nezet
	/// - tartalmazza a Project tree-t...
	/// - tartalmazza a Project TabControl-Jának Property Tab-ját
	/// </summary>
    public partial class CSProjectView : UserControl
    {
        public CSProjectView()
        {
            InitializeComponent();
      }

        ///<summary>
        ///Szinkronizalja a ProjectSelector-t a PropertyView állapotával
        ///</summary>
        public void SyncProjectSelector()
        {
            // With no data view, the tree only loses its selection; otherwise it is rebound to the
            // view's underlying table and its selection follows the current row, or is cleared if
            // there is none.
            if (csProjectPropertyView1.DataView != null)
            {
                projectSelector.Projects = csProjectPropertyView1.DataView.Table;
                if (csProjectPropertyView1.CurrentRow != null)
                    projectSelector.SelectedProjectId = csProjectPropertyView1.CurrentRow["PROJECT_ID"];
                else
                    projectSelector.SelectedProjectId = null;
            }
            else
                projectSelector.SelectedProjectId = null;
        }
        ///<summary>
        /// Save projects
        ///</summary>
        private void SaveProjects()
        {
            csProjectPropertyView1.ParentTabBase.InvokeMethod(csProjectPropertyView1.ParentTabBase.Tabs("view"), TabBase.MethodType.Save);
        }
        ///<summary>
        /// Requery projects
        ///</summary>
        private void RequeryProjects()
        {
            // The ID is read before the requery so the same project can be found again by ID once
            // the rows have been reloaded.
            object id = null;
            if (csProjectPropertyView1.CurrentRow != null) id = csProjectPropertyView1.CurrentRow["PROJECT_ID"];

            csProjectPropertyView1.ParentTabBase.InvokeMethod(csProjectPropertyView1.ParentTabBase.Tabs("view"), TabBase.MethodType.Requery);
            // With no current row before the requery, no repositioning is attempted.
            if (id != null) csProjectPropertyView1.MoveToIDobj(id);
        }
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void projectSelector_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Skipped while the property view reports it is changing position, so a tree selection
            // does not move the view in the middle of a move.
            if (!csProjectPropertyView1.IsbeingPosition_Changing)
            {
                // Each tree node's Tag holds the project's DataRow, which the property view moves
                // to.
                var rowView = (DataRow)e.Node.Tag;
                csProjectPropertyView1.MoveToRow(rowView);
            }
        }
        public void projectSelector_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // WinForms passes a null label when the edit is cancelled or the text is
                // unchanged, so nothing is written.
                if (e.Label == null) return;
                csProjectPropertyView1.CurrentRow["PROJECT_LAST_NAME"] = e.Label;
                csProjectPropertyView1.CurrentRow["PROJECT_NAME"] = e.Label;

                // The node's own row gets only the last name, while the current row above gets
                // both name columns.
                DataRow relativeProject = (DataRow)e.Node.Tag;
                relativeProject["PROJECT_LAST_NAME"] = e.Label;
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        ///<summary>
        /// Ha drag-and-drop-pal áthelyezünk egy folder-t, akkor itt fut le
        ///</summary>
        private void projectSelector_AfterDragDrop(object sender, DragEventArgs e)
        {
            //Melyik node-ra húztuk rá
            TreeNode targetNode = projectSelector.SelectedNode;

            //Amelyik node-ot húztuk
            TreeNode sourceTreeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            //Elvégezte-e az áthelyezest?
            if (projectSelector.MoveProject(sourceTreeNode, targetNode))
                this.csProjectPropertyView1.CurrentRow["PARENT_LINK_PROJECT_ID"] = ((DataRow)targetNode.Tag)["PROJECT_ID"];
        }
        
        /// <summary>
        /// These public forwarders let outside code drive the private selector.
        /// </summary>
        public bool ProjectSelector_InsertProject(DataRow projectRow)
        {
            return projectSelector.InsertProject(projectRow);
        }
        public void ProjectSelector_Projects(DataTable projects)
        {
            projectSelector.Projects = projects;
        }
        public void ProjectSelector_RenameProject(int projectId, object projectLastName)
        {
            projectSelector.RenameProject(projectId, projectLastName);
        }
        public void ProjectSelector_SelectedProjectId(int projectId)
        {
            projectSelector.SelectedProjectId = projectId;
        }
    }
}
