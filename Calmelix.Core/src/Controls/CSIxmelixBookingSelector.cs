/*
 * Shows a project hierarchy loaded through DataLayer in a TreeView, under one root node that
 * stands for the data source, and lets the user select, check, rename, create, delete, move and
 * re-status projects. Requery or RequeryPLSRights fill the projects DataSet and call PopulateTree,
 * which turns the ordered flat rows into nodes whose Tag is their DataRow; the handlers read
 * PROJECT_ID and COMPANY_ID back from that Tag. Selection lives both in the tree and in
 * selectedProjectId/selectedCompanyId, which treeView_AfterSelect keeps in step. Bulk changes to
 * the tree run between DisableEventing and EnableEventing so they do not raise the forwarded
 * AfterSelect and AfterCheck events.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Core.Controls
{
    public class CSIxmelixBookingSelector : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Lookup of the "PROJECTS" entry: its Select, DataSource and OrderBy parts build the
        /// project query, and DataSource also names the table in projects that the tree is built
        /// from. It stays null when ClientInfos.Instance was null at construction, and Requery and
        /// PopulateTree need it set.
        /// </summary>
        private ClientInfo clientInfo;
        private ClientInfo clientInfoPLSRights;
        private CSIxmelixBookingSelector.Modes mode;
        private System.Windows.Forms.MenuItem menuitemNewTree;
        private System.Windows.Forms.MenuItem menuitemSpearator1;
        private System.Windows.Forms.MenuItem menuitemTreeDelete;
        private System.Windows.Forms.ImageList imagelistProjectSelector;
        private System.Windows.Forms.GroupBox groupBoxProjects;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Button buttonHierarchy;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemProjectStatus;
        private System.Windows.Forms.ContextMenu contextMenu;
        private System.ComponentModel.IContainer components;

        // event handling
        public event NodeLabelEditEventHandler AfterLabelEdit;
        public event TreeViewEventHandler AfterSelect;
        public event TreeViewEventHandler AfterCheck;

        /// <summary>
        /// Replaced on every PopulateTree; its Tag is a blank row of the projects table that is
        /// never added to the table, so code that casts a node's Tag to DataRow also works on the
        /// root.
        /// </summary>
        private TreeNode rootNode = new TreeNode();

        private DataSet projects = new DataSet();
        private DataSet plsRights = new DataSet();

        private Object sourceProjectId = DBNull.Value;
        private Object selectedCompanyId = DBNull.Value;
        /// <summary>
        /// Mirrors the tree's selection: treeView_AfterSelect writes it from the selected node's
        /// row, and menuitemNew_Click and the SelectedProjectId setter also set it directly.
        /// </summary>
        private Object selectedProjectId = DBNull.Value;
        private System.Collections.ArrayList checkedProjectIds = new ArrayList();
        /// <summary>
        /// Read only by ExpandNodes when restoring: when false, a listed node is not expanded
        /// itself, only its ancestors are, so it becomes visible but stays closed.
        /// </summary>
        private bool expandFinal = true;

        public Modes Mode
        {
            set { mode = value; }
            get { return mode; }
        }

        public string Title
        {
            set { groupBoxProjects.Text = value; }
            get { return groupBoxProjects.Text; }
        }

        public System.Object SelectedCompanyId
        {
            set { selectedCompanyId = value; }
            get { return selectedCompanyId; }
        }

        public System.Object SelectedProjectId
        {
            set
            {
                // Setting SelectedNode raises treeView_AfterSelect while eventing is enabled,
                // which then overwrites this field and selectedCompanyId with the found node's row
                // values.
                selectedProjectId = value;
                if (value == DBNull.Value)
                {
                    treeView.SelectedNode = null;
                }
                else
                {
                    treeView.SelectedNode = SearchNode(rootNode, value);
                }
            }
            get { return selectedProjectId; }
        }

        public System.Collections.ArrayList CheckedProjectIds
        {
            get
            {
                // The getter walks the whole tree and refills this same list instance, so a list
                // obtained earlier, or one passed to the setter, is cleared and refilled on every
                // read.
                checkedProjectIds.Clear();
                GetCheckedProjectIds(rootNode);
                return checkedProjectIds;
            }
            set
            {
                // Entries are compared with the string form of each node's PROJECT_ID, so the list
                // must hold strings: "42" matches a row whose PROJECT_ID is 42, but a boxed number
                // 42 does not. Eventing is off so clearing every check and re-checking the listed
                // nodes raises no forwarded AfterCheck.
                checkedProjectIds = value;

                DisableEventing();

                Check(rootNode, false);
                SetCheckedProjectIds(rootNode);

                EnableEventing();
            }
        }

        public bool CheckBoxes
        {
            set { treeView.CheckBoxes = value; }
            get { return treeView.CheckBoxes; }
        }

        public bool LabelEdit
        {
            set { treeView.LabelEdit = value; }
            get { return treeView.LabelEdit; }
        }

        public bool HasContextMenu
        {
            set
            {
                // Only true attaches the menu; false leaves the current ContextMenu as it is.
                if (value == true)
                {
                    this.ContextMenu = contextMenu;
                }
            }
            get { return this.ContextMenu == contextMenu; }
        }

        public bool CanMove
        {
            set { treeView.AllowDrop = value; }
            get { return treeView.AllowDrop; }
        }

        public bool ShowHiearchy
        {
            set { buttonHierarchy.Visible = value; }
            get { return buttonHierarchy.Visible; }
        }

        public TreeNode SelectedNode
        {
            get { return treeView.SelectedNode; }
        }

        public DataSet Projects
        {
            set { projects = value; }
            get { return projects; }
        }

        public bool ExpandFinal
        {
            set { expandFinal = value; }
            get { return expandFinal; }        
        }


        /// <summary>
        /// The getter collects expanded IDs (mode 2) and the setter collapses everything and
        /// re-expands the listed IDs (mode 1), so the pair can carry an expansion state across a
        /// PopulateTree.
        /// </summary>
        public System.Collections.ArrayList ExpandedProjectIds
        {
            get
            {
                ArrayList projectIds = new ArrayList();
                this.ExpandNodes(ref projectIds,rootNode,2);

                return projectIds;
            }
            set
            {
                treeView.CollapseAll();
                this.ExpandNodes(ref value, rootNode, 1);
            }
        }

        /// <summary>
        /// Mode 1 restores: it returns true when this node or any descendant is listed, and expands
        /// each ancestor of a match on the way back up, so a listed node deep in a collapsed branch
        /// becomes visible. Mode 2 collects: it adds the PROJECT_ID string of each expanded node
        /// and descends only into expanded nodes, so nodes under a collapsed parent are never
        /// listed. The root is expanded in both modes and never added.
        /// </summary>
        private bool ExpandNodes(ref ArrayList expandedProjectIds, TreeNode treeNode,int expandNodes_Mode)
        {
            bool expand = false;

            if (treeNode == rootNode)
            {
                treeNode.Expand();
            }
            else
            {
                DataRow rootProjectRow = (DataRow)treeNode.Tag;

                // Compared as a string, so a list given to the ExpandedProjectIds setter must hold
                // strings.
                string projectId = rootProjectRow["PROJECT_ID"].ToString();
                
                if (expandNodes_Mode == 1)
                {
                    if (expandedProjectIds.Contains(projectId))
                    {
                        if (expandFinal == true)
                        {
                            treeNode.Expand();
                        }
                        expand = true;
                    }
                }
                else
                {
                    if (treeNode.IsExpanded == true)
                    {
                        expandedProjectIds.Add(projectId);
                    }
                }
            }

            IEnumerator treeNodeEnumarator;

            treeNodeEnumarator = treeNode.Nodes.GetEnumerator();
            treeNodeEnumarator.Reset();
            while (treeNodeEnumarator.MoveNext() == true)
            {
                // In mode 1 every child is visited; in mode 2 the children of a collapsed node are
                // skipped.
                if (expandNodes_Mode == 1 || (expandNodes_Mode == 2 && treeNode.IsExpanded == true))
                {
                    if (this.ExpandNodes(ref expandedProjectIds, (TreeNode)treeNodeEnumarator.Current, expandNodes_Mode) == true)
                    {
                        if (expandNodes_Mode == 1)
                        {
                            treeNode.Expand();
                            expand = true;
                        }
                    }
                }
            }

            return expand;
        }



        public CSIxmelixBookingSelector()
        {
            InitializeComponent();

            // When ClientInfos.Instance is null both lookups are skipped and the two fields stay
            // null.
            if (ClientInfos.Instance != null)
            {
                clientInfo = ClientInfos.Instance.ClientInfoCollection["PROJECTS"];
                clientInfoPLSRights = ClientInfos.Instance.ClientInfoCollection["PLS_RIGHTS"];
            }
        }

        /// <summary>
        /// Only AfterCheck and AfterSelect are detached; the label-edit and drag handlers stay
        /// active.
        /// </summary>
        public void DisableEventing()
        {
            treeView.AfterCheck -= new TreeViewEventHandler(treeView_AfterCheck);
            treeView.AfterSelect -= new TreeViewEventHandler(treeView_AfterSelect);
        }

        /// <summary>
        /// Removing a delegate that is not subscribed does nothing, but adding it twice subscribes
        /// it twice, so each call here must follow a DisableEventing or every selection and check
        /// would be forwarded twice.
        /// </summary>
        public void EnableEventing()
        {
            treeView.AfterCheck += new TreeViewEventHandler(treeView_AfterCheck);
            treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
        }

        public void Requery(String typeFilter)
        {
            // Cleared first so the tree is built only from the new query result.
            projects.Clear();

            // The view parameters are set on the DataLayer before the select runs, so the query
            // sees the "FULL TREE" project list and the given type filter.
            DataLayer.Instance.SetViewParam("VP_XXX_SEC_PROJECTS", "PROJECT_ID_LIST", "FULL TREE");
            DataLayer.Instance.SetViewParam("VP_XXX_SEC_PROJECTS", "PROJECT_TYPE", typeFilter);

            // The command text is the ClientInfo's Select, DataSource and OrderBy concatenated,
            // and the rows go into a table named after DataSource, the table PopulateNode reads;
            // PopulateNode needs the rows in the order it nests them.
            DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
            DataLayer.Instance.DataAdapter.Fill(projects, clientInfo.DataSource);

            PopulateTree();
        }

        /// <summary>
        /// Loads every project type (empty type filter) and the rights of
        /// Settings.Instance.ImpersonatedEmployeeId, then builds the tree before PopulatePLSRights,
        /// since that step finds nodes by PROJECT_ID in the tree PopulateTree creates.
        /// </summary>
        public void RequeryPLSRights()
        {
            projects.Clear();
            plsRights.Clear();

            DataLayer.Instance.SetViewParam("VP_XXX_SEC_PROJECTS", "PROJECT_ID_LIST", "FULL TREE");
            DataLayer.Instance.SetViewParam("VP_XXX_SEC_PROJECTS", "PROJECT_TYPE", String.Empty);
            DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
            DataLayer.Instance.DataAdapter.Fill(projects, clientInfo.DataSource);

            DataLayer.Instance.SetViewParam("VP_SEC_EMPLOYEES_PLS_RIGHTS", "EMPLOYEE_ID", Settings.Instance.ImpersonatedEmployeeId);
            DataLayer.Instance.SetViewParam("VP_SEC_EMPLOYEES_PLS_RIGHTS", "PROJECT_TYPE", string.Empty);

            DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfoPLSRights.Select + clientInfoPLSRights.DataSource + clientInfoPLSRights.OrderBy;
            DataLayer.Instance.DataAdapter.Fill(plsRights, "VP_SEC_EMPLOYEES_PLS_RIGHTS");

            PopulateTree();
            PopulatePLSRights();
        }

        private void menuitemNew_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Needs a selected node; any failure, including no selection, goes to
                // Log.Instance.HandleException.
                DataRow parentRow = (DataRow)treeView.SelectedNode.Tag;

                int imageIndex = 2;
                // The new folder has no PROJECT_ID yet (DBNull) and no company; its row stays in
                // Added state, which menuitemDelete_Click checks to choose between Rollback and
                // DeleteProject.
                object projectId = DBNull.Value;
                object companyId = DBNull.Value;
                object parentProjectId = parentRow["PROJECT_ID"];

                DataRow newRow = projects.Tables[clientInfo.DataSource].NewRow();

                // The default name ends in an invariant yyyy/MM/dd - HH:mm:ss timestamp, e.g. a
                // folder made at 14:05:09 ends in "14:05:09", so names only repeat when two
                // folders are made within one second.
                string noname = Log.Instance.GetClientMessage("Új Folder - ") + DateTime.Now.ToString("yyyy/MM/dd - HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                newRow["PROJECT_LAST_NAME"] = noname;
                newRow["PROJECT_NAME"] = noname;
                newRow["PARENT_PROJECT_ID"] = parentProjectId;
                newRow["PROJECT_STATUS_ID"] = 1;	// OK - elvileg jo a DEFAULT
                newRow["COMPANY_ID"] = companyId;
                newRow["PLS_RIGHT"] = "PLS_ADMIN";
                // a canContainbillot y-ra kell kapcsolni, kulonben NULL parameter eving
                newRow["CAN_CONTAIN_BILLS"] = "Y";
                // meg kell engedni hogy NULL is lehessen. Amugy a default be kell rakni
                newRow["PROJECT_TYPE"] = null;

                newRow["PROJECT_ID"] = projectId;
                newRow["COMPANY_ID"] = companyId;

                // The node is also selected below; that raises treeView_AfterSelect, which writes
                // the same DBNull id and company again and rebuilds the status menu.
                selectedProjectId = projectId;

                TreeNode newNode = new TreeNode((Convert.ToString(newRow["PROJECT_NAME"])), imageIndex, imageIndex);
                newNode.Tag = newRow;
                newNode.ForeColor = Color.Blue;

                projects.Tables[clientInfo.DataSource].Rows.Add(newRow);

                treeView.SelectedNode.Nodes.Add(newNode);
                // The node was just appended, so LastNode is it, and selection moves from the
                // parent to the new folder.
                treeView.SelectedNode = treeView.SelectedNode.LastNode;

            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        private void menuitemDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                // BeginJob is matched by the EndJob in finally, also when the delete throws.
                Log.Instance.BeginJob("Core-000109623");

                // lekerdezzuk milyen allapotban van a sor
                if (((DataRow)treeView.SelectedNode.Tag).RowState == DataRowState.Added)
                {
                    // akkor meg nem volt commitolva a folder, csak ujnak hittuk
                    DataLayer.Instance.Rollback();
                }
                else
                {
                    // ne title hanem PROJECT_ID szerint legyen keresve
                    DataLayer.Instance.DeleteProject(((DataRow)treeView.SelectedNode.Tag)["PROJECT_ID"], "N");
                }

                // The row leaves its table before the node leaves the tree; AcceptChanges then
                // commits every pending change in projects, so other menu-created folders still in
                // Added state become Unchanged and a later delete of one of them calls
                // DeleteProject instead of Rollback.
                projects.Tables[clientInfo.DataSource].Rows.Remove((DataRow)treeView.SelectedNode.Tag);
                projects.AcceptChanges();

                treeView.Nodes.Remove(treeView.SelectedNode);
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSIxmelixBookingSelector));
            this.imagelistProjectSelector = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuitemNewTree = new System.Windows.Forms.MenuItem();
            this.menuitemSpearator1 = new System.Windows.Forms.MenuItem();
            this.menuitemTreeDelete = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemProjectStatus = new System.Windows.Forms.MenuItem();
            this.groupBoxProjects = new System.Windows.Forms.GroupBox();
            this.treeView = new System.Windows.Forms.TreeView();
            this.panelControls = new System.Windows.Forms.Panel();
            this.buttonHierarchy = new System.Windows.Forms.Button();
            this.groupBoxProjects.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // imagelistProjectSelector
            // 
            this.imagelistProjectSelector.ImageSize = new System.Drawing.Size(16, 16);
            this.imagelistProjectSelector.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelistProjectSelector.ImageStream")));
            this.imagelistProjectSelector.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuitemNewTree,
            this.menuitemSpearator1,
            this.menuitemTreeDelete,
            this.menuItem1,
            this.menuItemProjectStatus});
            // 
            // menuitemNewTree
            // 
            this.menuitemNewTree.Index = 0;
            this.menuitemNewTree.Text = "Új Projekt";
            this.menuitemNewTree.Click += new System.EventHandler(this.menuitemNew_Click);
            // 
            // menuitemSpearator1
            // 
            this.menuitemSpearator1.Index = 1;
            this.menuitemSpearator1.Text = "-";
            // 
            // menuitemTreeDelete
            // 
            this.menuitemTreeDelete.Index = 2;
            this.menuitemTreeDelete.Text = "Projekt Törlése";
            this.menuitemTreeDelete.Click += new System.EventHandler(this.menuitemDelete_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // menuItemProjectStatus
            // 
            this.menuItemProjectStatus.Index = 4;
            this.menuItemProjectStatus.Text = "Folder Státusz";
            // 
            // groupBoxProjects
            // 
            this.groupBoxProjects.Controls.Add(this.treeView);
            this.groupBoxProjects.Controls.Add(this.panelControls);
            this.groupBoxProjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxProjects.Location = new System.Drawing.Point(0, 0);
            this.groupBoxProjects.Name = "groupBoxProjects";
            this.groupBoxProjects.Size = new System.Drawing.Size(400, 500);
            this.groupBoxProjects.TabIndex = 0;
            this.groupBoxProjects.TabStop = false;
            this.groupBoxProjects.Text = "groupBox1";
            // 
            // treeView
            // 
            this.treeView.AllowDrop = true;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imagelistProjectSelector;
            this.treeView.Location = new System.Drawing.Point(3, 16);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(394, 445);
            this.treeView.TabIndex = 2;
            this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
            this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
            this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
            this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_BeforeLabelEdit);
            this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
            //
            // panelControls
            // 
            this.panelControls.Controls.Add(this.buttonHierarchy);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControls.Location = new System.Drawing.Point(3, 461);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(394, 36);
            this.panelControls.TabIndex = 3;
            // 
            // buttonHierarchy
            // 
            this.buttonHierarchy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHierarchy.Location = new System.Drawing.Point(364, 8);
            this.buttonHierarchy.Name = "buttonHierarchy";
            this.buttonHierarchy.Size = new System.Drawing.Size(24, 23);
            this.buttonHierarchy.TabIndex = 0;
            this.buttonHierarchy.Click += new System.EventHandler(this.buttonHierarchy_Click);
            // 
            // CSProjectSelector
            // 
            this.AllowDrop = true;
            this.Controls.Add(this.groupBoxProjects);
            this.Name = "CSProjectSelector";
            this.Size = new System.Drawing.Size(400, 500);
            this.Load += new System.EventHandler(this.CSProjectSelector_Load);
            this.groupBoxProjects.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void treeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The root stands for the data source and has no project row to rename.
            if (e.Node == rootNode)
            {
                e.CancelEdit = true;
            }
        }

        private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the user cancels the edit. Only the event is forwarded; the
            // node's DataRow is not changed here, so storing the new name is up to the
            // subscribers.
            if (e.Label != null)
            {
                if (AfterLabelEdit != null)
                {
                    AfterLabelEdit(sender, e);
                }
            }
        }

        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Keeping the root unselectable means treeView_AfterSelect never takes its ids from
            // the root's blank row.
            if (e.Node == rootNode)
            {
                e.Cancel = true;
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Raised by user clicks and also by code that sets SelectedNode, such as the
            // SelectedProjectId setter, menuitemNew_Click and treeView_DragOver.
            selectedProjectId = ((DataRow)e.Node.Tag)["PROJECT_ID"];
            selectedCompanyId = ((DataRow)e.Node.Tag)["COMPANY_ID"];

            // The status submenu is rebuilt on each selection from DataPool's current list;
            // subscribers get this control as sender, not the inner TreeView.
            PopulateContextMenu();

            if (AfterSelect != null)
            {
                AfterSelect(this, e);
            }
        }

        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The root's check box is not a project, so its changes are not forwarded.
            if (e.Node == rootNode)
            {
                return;
            }

            if (AfterCheck != null)
            {
                AfterCheck(this, e);
            }
        }

        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged TreeNode itself is the drag data, read back in treeView_DragDrop with
            // GetData(typeof(TreeNode)).
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Dragging changes the selection to the node under the cursor, which raises AfterSelect.
        /// DragDrop then treats the node under the cursor as the drop target.
        /// </summary>
        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;

            // e.X and e.Y are screen coordinates and must be converted to client coordinates
            // before hit-testing the tree.
            Point targetPoint = treeView.PointToClient(new Point(e.X, e.Y));

            // select the node at the mouse position 
            if (treeView.GetNodeAt(targetPoint.X, targetPoint.Y) != null)
            {
                treeView.SelectedNode = treeView.GetNodeAt(targetPoint.X, targetPoint.Y);
            }
        }

        /// <summary>
        /// Dropping a node onto itself or onto its own descendant is ignored.
        /// </summary>
        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            // The selected node is the fallback target when the drop point is over no node; after
            // treeView_DragOver that is the last node hovered.
            TreeNode destinationNode = treeView.SelectedNode;
            Point targetPoint = treeView.PointToClient(new Point(e.X, e.Y));
            if (treeView.GetNodeAt(targetPoint.X, targetPoint.Y) != null)
            {
                destinationNode = treeView.GetNodeAt(targetPoint.X, targetPoint.Y);
            }
            TreeNode sourceNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (sourceNode == null)
            {
                return;
            }
            for (TreeNode node = destinationNode; node != null; node = node.Parent)
            {
                if (node == sourceNode)
                {
                    return;
                }
            }

            // The tree is only changed after MoveProject returns, so a move that throws leaves the
            // nodes where they were.
            Object sourceId = ((DataRow)sourceNode.Tag)["PROJECT_ID"];
            Object destinationId = ((DataRow)destinationNode.Tag)["PROJECT_ID"];

            try
            {
                Log.Instance.BeginJob("Core-001019049");

                DataLayer.Instance.MoveProject(sourceId, destinationId);

                // The node is detached from its old parent before it is added under the
                // destination, since a TreeNode can belong to only one collection; EnsureVisible
                // expands the destination path and scrolls to the moved node.
                sourceNode.Parent.Nodes.Remove(sourceNode);
                destinationNode.Nodes.Add(sourceNode);
                sourceNode.EnsureVisible();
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

        private void buttonHierarchy_Click(object sender, EventArgs e)
        {
            // Checks the selected node and its whole branch; eventing stays on, so subscribers
            // hear of the checks through AfterCheck.
            if (treeView.SelectedNode != null)
            {
                Check(treeView.SelectedNode, true);
            }
        }

        private void menuItemStatus_Click(object sender, EventArgs e)
        {
            try
            {
                Log.Instance.BeginJob("Core-001019678");

                // The clicked item's text is matched against the PROJECT_STATUS names; the first
                // match gives the PROJECT_STATUS_ID stored for selectedProjectId. The tree and its
                // rows are not refreshed here.
                foreach (DataRow projectStatusRow in DataPool.Instance.ProjectStatii.Tables["PROJECT_STATII"].Rows)
                {
                    if (projectStatusRow["PROJECT_STATUS"].Equals(((MenuItem)sender).Text))
                    {
                        DataLayer.Instance.UpdateProjectStatus(selectedProjectId, Convert.ToInt64(projectStatusRow["PROJECT_STATUS_ID"]));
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

        /// <summary>
        /// Pre-order walk that collects the PROJECT_ID strings of checked nodes, skipping only the
        /// root; a checked node is listed even under an unchecked parent.
        /// </summary>
        private void GetCheckedProjectIds(TreeNode searchNode)
        {
            if (searchNode != rootNode)
            {
                if (searchNode.Checked == true)
                {
                    checkedProjectIds.Add(((DataRow)searchNode.Tag)["PROJECT_ID"].ToString());
                }
            }

            foreach (TreeNode childNode in searchNode.Nodes)
            {
                GetCheckedProjectIds(childNode);
            }
        }

        /// <summary>
        /// Only sets checks and never clears them, which is why the CheckedProjectIds setter first
        /// clears the whole tree with Check(rootNode, false).
        /// </summary>
        private void SetCheckedProjectIds(TreeNode searchNode)
        {
            if (searchNode != rootNode)
            {
                if (checkedProjectIds.Contains(((DataRow)searchNode.Tag)["PROJECT_ID"].ToString()) == true)
                {
                    searchNode.Checked = true;
                }
            }

            foreach (TreeNode childNode in searchNode.Nodes)
            {
                SetCheckedProjectIds(childNode);
            }
        }

        /// <summary>
        /// Depth-first, pre-order search returning the first node whose PROJECT_ID text equals
        /// projectId's text, or null when none matches; nodes without a Tag are skipped but their
        /// children are still searched. Comparing by ToString lets a numeric id match a string id
        /// with the same digits.
        /// </summary>
        private TreeNode SearchNode(TreeNode searchNode, object projectId)
        {
            if (searchNode.Tag != null)
            {
                if (((DataRow)searchNode.Tag)["PROJECT_ID"].ToString().Equals(projectId.ToString()))
                {
                    return searchNode;
                }
            }

            foreach (TreeNode currentNode in searchNode.Nodes)
            {
                TreeNode resultNode = SearchNode(currentNode, projectId);
                if (resultNode != null)
                {
                    return resultNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the flag on searchNode itself and every descendant.
        /// </summary>
        private void Check(TreeNode searchNode, bool check)
        {
            searchNode.Checked = check;

            foreach (TreeNode childNode in searchNode.Nodes)
            {
                Check(childNode, check);
            }
        }

        private void PopulateContextMenu()
        {
            // Cleared first so repeated selections do not stack duplicate status items.
            menuItemProjectStatus.MenuItems.Clear();

            foreach (DataRow projectStatusRow in DataPool.Instance.ProjectStatii.Tables["PROJECT_STATII"].Rows)
            {
                menuItemProjectStatus.MenuItems.Add(new MenuItem(projectStatusRow["PROJECT_STATUS"].ToString(), new System.EventHandler(menuItemStatus_Click)));
            }
        }

        /// <summary>
        /// Builds nodes from the flat project rows from index currentProjectRow_idx on, adding them
        /// under currentNode, and returns the index of the first row that does not belong there;
        /// rows must come in depth-first order. Example: A (no parent link), B (link A), C (no
        /// link) under the root: A is added, index 1; B links to A, the node just added, so the
        /// call recurses into A, adds B, sees C has no link while A has an id and returns 2; back
        /// at the root, C is added and the loop stops at 3 == total.
        /// </summary>
        private int PopulateNode(TreeNode currentNode, int currentProjectRow_idx)
        {
            DataRow currentProjectRow = projects.Tables[clientInfo.DataSource].Rows[currentProjectRow_idx];
            int total = projects.Tables[clientInfo.DataSource].Rows.Count;

            bool repeat = true;
            bool populateNode = true;

            TreeNode newNode = null;
            DataRow newNodeItemRow = null;

            DataRow currentNodeItemRow = ((DataRow)currentNode.Tag);

            while (repeat == true)
            {
                if (populateNode == true)
                {
                    // With populateNode true the current row becomes a new child here; with false
                    // it belongs under the node just added, so the else branch recurses into that
                    // node.
                    newNode = null;
                    // A PROJECT_TYPE other than these three (e.g. a bank account) gets the
                    // normal folder's image.
                    if (currentProjectRow["PROJECT_TYPE"].Equals("NORMAL"))
                    {
                        // The second index, 1, is the selected image and is shared by every
                        // project node; only the unselected image varies with PROJECT_TYPE.
                        newNode = new TreeNode(currentProjectRow["PROJECT_LAST_NAME"].ToString(), 2, 1);
                    }
                    else if (currentProjectRow["PROJECT_TYPE"].Equals("NOT_COUNTERSIGNED"))
                    {
                        newNode = new TreeNode(currentProjectRow["PROJECT_LAST_NAME"].ToString(), 3, 1);
                    }
                    else if (currentProjectRow["PROJECT_TYPE"].Equals("PERSONAL_ACCOUNT"))
                    {
                        newNode = new TreeNode(currentProjectRow["PROJECT_LAST_NAME"].ToString(), 4, 1);
                    }
                    else
                        newNode = new TreeNode(currentProjectRow["PROJECT_LAST_NAME"].ToString(), 2, 1);
                    newNode.Tag = currentProjectRow;
                    newNodeItemRow = currentProjectRow;

                    // Any other PLS_RIGHT value keeps the tree's default text colour.
                    if (currentProjectRow["PLS_RIGHT"].Equals("PLS_READ_ONLY"))
                    {
                        newNode.ForeColor = Color.Coral;
                    }
                    if (currentProjectRow["PLS_RIGHT"].Equals("PLS_ADMIN"))
                    {
                        newNode.ForeColor = Color.Blue;
                    }
                    if (currentProjectRow["PLS_RIGHT"].Equals("PLS_READ_WRITE"))
                    {
                        newNode.ForeColor = Color.Green;
                    }

                    currentNode.Nodes.Add(newNode);

                    // Only an added row advances the index here; in the recursive branch the
                    // callee returns the advanced index.
                    currentProjectRow_idx++;
                }
                else
                {
                    currentProjectRow_idx = PopulateNode(newNode, currentProjectRow_idx);
                }

                repeat = false;

                // After the last row the loop ends, since repeat stays false.
                if (currentProjectRow_idx != total)
                {
                    currentProjectRow = projects.Tables[clientInfo.DataSource].Rows[currentProjectRow_idx];

                    // A row with no parent link stays on this level only when this level's row has
                    // a DBNull PROJECT_ID, as the root's blank row has; under a real project it
                    // ends the level and is handed back to the caller.
                    if (currentProjectRow["PARENT_LINK_PROJECT_ID"] == DBNull.Value)
                    {
                        if (currentNodeItemRow["PROJECT_ID"] == DBNull.Value)
                        {
                            repeat = true;
                            populateNode = true;
                        }
                        else
                        {
                            repeat = false;
                        }
                    }
                    else
                    {
                        // A row linked to currentNode is another sibling; a row linked to the node
                        // just added is its child and triggers the recursive call. If neither
                        // matches, repeat stays false and the caller tests the row against its own
                        // node.
                        if (currentProjectRow["PARENT_LINK_PROJECT_ID"].ToString() == (String)currentNodeItemRow["PROJECT_ID"].ToString())
                        {
                            repeat = true;
                            populateNode = true;
                        }
                        if (currentProjectRow["PARENT_LINK_PROJECT_ID"].ToString() == (String)newNodeItemRow["PROJECT_ID"].ToString())
                        {
                            repeat = true;
                            populateNode = false;
                        }
                    }
                }
            }

            return currentProjectRow_idx;
        }

        public void PopulateTree()
        {
            // Eventing is off so clearing and rebuilding the nodes raises no forwarded AfterSelect
            // or AfterCheck; BeginUpdate and EndUpdate hold repainting until the tree is complete.
            DisableEventing();

            treeView.BeginUpdate();
            treeView.Nodes.Clear();

            // The root's text is DataLayer.Instance.Datasource and it uses image 0 both selected
            // and unselected.
            rootNode = new TreeNode(DataLayer.Instance.Datasource, 0, 0);
            rootNode.ImageIndex = 0;
            rootNode.SelectedImageIndex = 0;
            rootNode.ForeColor = Color.Black;
            rootNode.Tag = projects.Tables[clientInfo.DataSource].NewRow();

            treeView.Nodes.Add(rootNode);
            rootNode.Expand();

            // PopulateNode reads the row at the given index unconditionally, so an empty result
            // leaves just the root.
            if (projects.Tables[clientInfo.DataSource].Rows.Count > 0)
            {
                PopulateNode(rootNode, 0);
            }

            treeView.EndUpdate();
            rootNode.EnsureVisible();

            EnableEventing();
        }

        public void PopulatePLSRights()
        {
            DisableEventing();

            treeView.BeginUpdate();

            // Appends " - [right]" to the label of the node with the matching PROJECT_ID; a
            // project listed twice gets two suffixes, and only the text changes, not the row.
            foreach (DataRow plsRightRow in plsRights.Tables[clientInfoPLSRights.DataSource].Rows)
            {
                TreeNode currentNode = SearchNode(rootNode, plsRightRow["PROJECT_ID"]);
                currentNode.Text += string.Format(" - [{0}]", plsRightRow["PLS_RIGHT"]);
            }

            // Every node is expanded so the rights suffixes are visible, replacing any earlier
            // expansion state.
            treeView.ExpandAll();
            treeView.EndUpdate();
            rootNode.EnsureVisible();

            EnableEventing();
        }

        #region Events
        private void CSProjectSelector_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region Business Methods

        public enum Modes { Project, ProjectRights, Expression }

        #endregion

    }
}
