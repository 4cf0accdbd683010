using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Folder (project) tree built from a project table by PARENT_LINK_PROJECT_ID, with an optional
	/// hierarchy method combo and saved project filter combo below it. The Mode decides which parts
	/// are shown: check boxes for the filter modes, the combos for the filter and explorer modes,
	/// and the folder context menu, label edit and drag-drop for the project view.
	/// Every node's Tag is its project DataRow.
	/// </summary>
	public class CSProjectSelector : System.Windows.Forms.UserControl
	{
		#region Designer fields

		private System.Windows.Forms.GroupBox groupBoxProjects;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.Panel panelControls;
		private System.Windows.Forms.ComboBox comboBoxMethod;
		private System.Windows.Forms.ComboBox comboBoxProjectFilters;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private System.Windows.Forms.MenuItem menuItemDeleteHierarchy;
		private System.Windows.Forms.MenuItem menuItemSeparator1;
		private System.Windows.Forms.MenuItem menuItemProjectStatus;
		private System.Windows.Forms.MenuItem menuItemSeparator2;
		private System.Windows.Forms.MenuItem menuItemCopyStructure;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Events

		public event TreeViewEventHandler AfterSelect;
		public event TreeViewCancelEventHandler BeforeSelect;
		public event TreeViewEventHandler AfterCheck;
		public event NodeLabelEditEventHandler AfterLabelEdit;
		public event DragEventHandler AfterDragDrop;

		public event EventHandler SelectedProjectChanged;
		public event EventHandler ComboBoxMethod_SelectedIndexChanged;
		public event EventHandler ComboBoxProjectFilter_SelectedIndexChanged;

		// Raised by the folder context menu of the project view; the host does the work.
		public event EventHandler AfterNew;
		public event EventHandler BeforeDeleteSimple;
		public event EventHandler DoChangeStatus;
		public event EventHandler DoCopyStructure;
		public event EventHandler DoDeleteHierarchy;

		#endregion

		#region Public fields

		/// <summary>
		/// Folders of the last "copy folder structure": the first click stores the source, the
		/// second the destination, then DoCopyStructure is raised.
		/// </summary>
		public object sourceProjectId = DBNull.Value;
		public object destinationProjectId = DBNull.Value;

		/// <summary>
		/// PROJECT_STATUS text of the status chosen in the context menu, read by DoChangeStatus.
		/// </summary>
		public object selectedStatus = DBNull.Value;

		#endregion

		#region Private fields

		private Modes mode = Modes.Normal;
		private DataTable projects = null;
		private object selectedProjectId = null;
		private DataRow selectedProjectRow = null;
		private ArrayList checkedProjectIds = new ArrayList();
		private ArrayList expandedProjectIds = new ArrayList();
		private FilterCondition filterCondition = null;
		/// <summary>
		/// The Filter objects behind the items of comboBoxProjectFilters, in the same order.
		/// </summary>
		private ArrayList projectFilters = new ArrayList();
		/// <summary>
		/// True while the tree or the combos are changed by code; the tree and combo events are
		/// then not passed on.
		/// </summary>
		private bool populating = false;

		#endregion

		public CSProjectSelector()
		{
			InitializeComponent();

			// Index = value, in the order of ProjectHierarchyMethods.
			this.comboBoxMethod.Items.Add(GetMessage("Selected folders only"));
			this.comboBoxMethod.Items.Add(GetMessage("Folders with their sub-folders"));
			this.comboBoxMethod.Items.Add(GetMessage("Folder blocks"));
			this.comboBoxMethod.SelectedIndex = (int)ProjectHierarchyMethods.Checked;

			ApplyMode();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Public Properties

		public Modes Mode
		{
			get { return mode; }
			set
			{
				mode = value;
				ApplyMode();
			}
		}

		public string Title
		{
			get { return groupBoxProjects.Text; }
			set { groupBoxProjects.Text = value; }
		}

		/// <summary>
		/// The control's text is its title (the group box does not exist yet while the base class
		/// is built).
		/// </summary>
		[Browsable(true)]
		public override string Text
		{
			get { return groupBoxProjects == null ? base.Text : this.Title; }
			set
			{
				if (groupBoxProjects == null)
				{
					base.Text = value;
				}
				else
				{
					this.Title = value;
				}
			}
		}

		/// <summary>
		/// Setting a table rebuilds the tree. Checked, expanded and selected folders are kept for
		/// the new tree by their ids. Null empties the tree.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTable Projects
		{
			get { return projects; }
			set
			{
				// The state of the old tree is taken before it is cleared.
				if (this.treeView.Nodes.Count > 0)
				{
					this.checkedProjectIds = this.CheckedProjectIds;
					this.expandedProjectIds = this.ExpandedProjectIds;
				}
				projects = value;
				PopulateTree();
			}
		}

		/// <summary>
		/// Null when no folder is selected. Setting an id selects its node, which raises the
		/// BeforeSelect and AfterSelect events; an id not in the tree is kept, and selected once a
		/// tree that holds it is loaded.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedProjectId
		{
			get { return selectedProjectId; }
			set
			{
				if (value == null || value == DBNull.Value)
				{
					selectedProjectId = null;
					selectedProjectRow = null;
					treeView.SelectedNode = null;
					return;
				}

				TreeNode node = SearchNode(treeView.Nodes, value);
				if (node != null)
				{
					treeView.SelectedNode = node;
					node.EnsureVisible();
				}
				else
				{
					selectedProjectId = value;
					selectedProjectRow = null;
					treeView.SelectedNode = null;
				}
			}
		}

		/// <summary>
		/// The row of the selected folder; while AfterNew is raised, the new folder's row.
		/// </summary>
		[Browsable(false)]
		public DataRow SelectedProjectRow
		{
			get { return selectedProjectRow; }
		}

		/// <summary>
		/// COMPANY_ID of the selected folder, DBNull when none is selected.
		/// </summary>
		[Browsable(false)]
		public object SelectedCompanyId
		{
			get
			{
				if (selectedProjectRow != null && selectedProjectRow.Table.Columns.Contains("COMPANY_ID"))
				{
					return selectedProjectRow["COMPANY_ID"];
				}
				if (selectedProjectId == null || DataPool.Instance == null)
				{
					return DBNull.Value;
				}
				return DataPool.Instance.QueryProjectProperty(selectedProjectId, "COMPANY_ID");
			}
		}

		[Browsable(false)]
		public TreeNode SelectedNode
		{
			get { return treeView.SelectedNode; }
		}

		/// <summary>
		/// PROJECT_IDs (as text) of the ticked folders. Each read returns a new list; a set list is
		/// copied. Setting ticks exactly the listed folders and raises no AfterCheck.
		/// </summary>
		public ArrayList CheckedProjectIds
		{
			get
			{
				if (this.treeView.Nodes.Count == 0)
				{
					return new ArrayList(checkedProjectIds);
				}
				ArrayList ids = new ArrayList();
				GetCheckedProjectIds(treeView.Nodes, ids);
				return ids;
			}
			set
			{
				checkedProjectIds = new ArrayList();
				if (value != null)
				{
					foreach (object id in value)
					{
						checkedProjectIds.Add(Convert.ToString(id));
					}
				}
				bool oldPopulating = populating;
				populating = true;
				try
				{
					SetCheckedProjectIds(treeView.Nodes);
				}
				finally
				{
					populating = oldPopulating;
				}
			}
		}

		/// <summary>
		/// PROJECT_IDs (as text) of the expanded folders. Setting collapses the tree and expands
		/// each listed folder together with its ancestors, so the listed folders are shown.
		/// </summary>
		public ArrayList ExpandedProjectIds
		{
			get
			{
				if (this.treeView.Nodes.Count == 0)
				{
					return new ArrayList(expandedProjectIds);
				}
				ArrayList ids = new ArrayList();
				GetExpandedProjectIds(treeView.Nodes, ids);
				return ids;
			}
			set
			{
				expandedProjectIds = new ArrayList();
				if (value != null)
				{
					foreach (object id in value)
					{
						expandedProjectIds.Add(Convert.ToString(id));
					}
				}
				treeView.CollapseAll();
				ExpandNodes(treeView.Nodes);
			}
		}

		/// <summary>
		/// Reads as the folder condition the controls give: a FILTER condition with the FilterId
		/// of the chosen saved project filter, or else a LIST condition of the ticked folders.
		/// Setting a FILTER condition chooses its saved filter; a LIST condition ticks its
		/// folders; null clears both.
		/// </summary>
		[Browsable(false)]
		public FilterCondition FilterCondition
		{
			get
			{
				FilterCondition condition = new FilterCondition();
				condition.ColumnName = (filterCondition != null && filterCondition.ColumnName != null) ? filterCondition.ColumnName : "PROJECT_ID";
				condition.Exclude = "N";
				condition.LValue = string.Empty;
				condition.HValue = string.Empty;
				int index = comboBoxProjectFilters.SelectedIndex;
				if (index >= 0 && index < projectFilters.Count)
				{
					condition.ConditionType = "FILTER";
					condition.FilterId = ((Filter)projectFilters[index]).FilterId.ToString();
				}
				else
				{
					condition.ConditionType = "LIST";
					foreach (string id in this.CheckedProjectIds)
					{
						condition.GetConditionList().Add(new Condition(id, id));
					}
				}
				return condition;
			}
			set
			{
				filterCondition = value;
				if (value != null && value.ConditionType == "FILTER")
				{
					if (projectFilters.Count == 0)
					{
						FillProjectFilters();
					}
					this.ComboBoxProjectFilters_SelectedIndex = IndexOfProjectFilter(value.FilterId);
				}
				else
				{
					this.ComboBoxProjectFilters_SelectedIndex = -1;
					ArrayList ids = new ArrayList();
					if (value != null && value.ConditionType == "LIST" && value.GetConditionList() != null)
					{
						foreach (Condition condition in value.GetConditionList())
						{
							ids.Add(condition.Text);
						}
					}
					this.CheckedProjectIds = ids;
				}
			}
		}

		/// <summary>
		/// The hierarchy method (see ProjectHierarchyMethods): 0 = the folders themselves, 1 = with
		/// their sub-folders.
		/// </summary>
		public int ComboBoxMethod_SelectedValue
		{
			get { return comboBoxMethod.SelectedIndex < 0 ? 0 : comboBoxMethod.SelectedIndex; }
			set
			{
				if (value >= 0 && value < comboBoxMethod.Items.Count)
				{
					comboBoxMethod.SelectedIndex = value;
				}
			}
		}

		/// <summary>
		/// Index of the chosen saved project filter, -1 when none is chosen.
		/// </summary>
		public int ComboBoxProjectFilters_SelectedIndex
		{
			get { return comboBoxProjectFilters.SelectedIndex; }
			set
			{
				if (value >= 0 && projectFilters.Count == 0)
				{
					FillProjectFilters();
				}
				if (value < comboBoxProjectFilters.Items.Count)
				{
					comboBoxProjectFilters.SelectedIndex = value;
				}
			}
		}

		public Color TreeView_BackColor
		{
			get { return treeView.BackColor; }
			set { treeView.BackColor = value; }
		}

		public bool TreeView_Enabled
		{
			get { return treeView.Enabled; }
			set { treeView.Enabled = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Loads the projects of the given type conditions from the DataPool (as GetProjects takes
		/// them; an empty string gives all projects) and rebuilds the tree.
		/// </summary>
		public void Requery(string projectConditions)
		{
			this.Projects = DataPool.Instance.GetProjects(projectConditions);
		}

		/// <summary>
		/// Selects the first folder of the tree, loading all projects first if no table was given.
		/// </summary>
		public void SelectFirstNode()
		{
			EnsureProjects();
			if (treeView.Nodes.Count > 0)
			{
				treeView.SelectedNode = treeView.Nodes[0];
			}
		}

		/// <summary>
		/// Adds a node for the row under its parent folder's node (at the top when the parent is not
		/// in the tree) and selects it. False when the row is null or its folder is already in the
		/// tree.
		/// </summary>
		public bool InsertProject(DataRow projectRow)
		{
			if (projectRow == null || SearchNode(treeView.Nodes, projectRow["PROJECT_ID"]) != null)
			{
				return false;
			}

			TreeNode node = CreateNode(projectRow);
			TreeNode parentNode = null;
			if (projectRow["PARENT_LINK_PROJECT_ID"] != DBNull.Value)
			{
				parentNode = SearchNode(treeView.Nodes, projectRow["PARENT_LINK_PROJECT_ID"]);
			}
			if (parentNode != null)
			{
				parentNode.Nodes.Add(node);
			}
			else
			{
				treeView.Nodes.Add(node);
			}
			node.EnsureVisible();
			treeView.SelectedNode = node;
			return true;
		}

		public void RenameProject(int projectId, object projectLastName)
		{
			TreeNode node = SearchNode(treeView.Nodes, projectId);
			if (node != null)
			{
				node.Text = Convert.ToString(projectLastName);
			}
		}

		/// <summary>
		/// Moves the source node under the target node and selects it. Nothing is moved, and false
		/// returned, for a missing node, a drop on itself, on its own sub-folder or on its current
		/// parent. The data rows are left to the caller.
		/// </summary>
		public bool MoveProject(TreeNode sourceNode, TreeNode targetNode)
		{
			if (sourceNode == null || targetNode == null || sourceNode.Parent == targetNode)
			{
				return false;
			}
			for (TreeNode node = targetNode; node != null; node = node.Parent)
			{
				if (node == sourceNode)
				{
					return false;
				}
			}

			sourceNode.Remove();
			targetNode.Nodes.Add(sourceNode);
			sourceNode.EnsureVisible();
			treeView.SelectedNode = sourceNode;
			return true;
		}

		/// <summary>
		/// Removes the selected folder's node. "Y" removes its sub-folders with it; "N" removes the
		/// folder alone and moves its sub-folders up to its parent.
		/// </summary>
		public void DeleteProject(string recursive)
		{
			TreeNode node = treeView.SelectedNode;
			if (node == null)
			{
				return;
			}

			if (recursive != "Y")
			{
				TreeNodeCollection parentNodes = node.Parent != null ? node.Parent.Nodes : treeView.Nodes;
				int index = node.Index;
				while (node.Nodes.Count > 0)
				{
					TreeNode child = node.Nodes[node.Nodes.Count - 1];
					child.Remove();
					parentNodes.Insert(index + 1, child);
				}
			}
			node.Remove();

			// The tree may move the selection without raising AfterSelect.
			TreeNode selectedNode = treeView.SelectedNode;
			if (selectedNode == null || selectedNode == node)
			{
				selectedProjectId = null;
				selectedProjectRow = null;
			}
			else
			{
				selectedProjectRow = (DataRow)selectedNode.Tag;
				selectedProjectId = selectedProjectRow["PROJECT_ID"];
			}
		}

		public void GetScreenCoordinateOf(string pointName)
		{
			switch (pointName)
			{
				case "ProSelCenter":
					BubbleHelp.AddPoint(MainForm.CenterOf(this.treeView));
					break;

				case "ProSelMethod":
					BubbleHelp.AddPoint(MainForm.CenterOf(this.comboBoxMethod));
					break;

				case "ProSelFilter":
					BubbleHelp.AddPoint(MainForm.CenterOf(this.comboBoxProjectFilters));
					break;
			}
		}

		#endregion

		#region Tree building

		/// <summary>
		/// Without a table given by the caller, all projects are loaded, except in the project
		/// view, whose table always comes from its host. Only at run time (main form and data pool
		/// up).
		/// </summary>
		private void EnsureProjects()
		{
			if (projects == null && mode != Modes.ProjectView && MainForm.Instance != null && DataPool.Instance != null)
			{
				Requery(string.Empty);
			}
		}

		private void ApplyMode()
		{
			bool checkBoxes = (mode == Modes.CheckBox || mode == Modes.Costumer_MultiSelect || mode == Modes.Filter || mode == Modes.projects);
			bool method = (mode == Modes.Filter || mode == Modes.ProjectWithFilters || mode == Modes.Editable || mode == Modes.Explorer
				|| mode == Modes.JournalExplorer || mode == Modes.Costumer_MultiSelect || mode == Modes.SimpleDocument);
			bool projectFilter = (mode == Modes.Filter || mode == Modes.ProjectWithFilters);
			bool projectView = (mode == Modes.ProjectView);

			treeView.CheckBoxes = checkBoxes;
			treeView.LabelEdit = projectView;
			treeView.AllowDrop = projectView;
			treeView.ContextMenu = projectView ? this.contextMenu : this.ContextMenu;

			comboBoxMethod.Visible = method;
			comboBoxProjectFilters.Visible = projectFilter;
			panelControls.Visible = method || projectFilter;
			panelControls.Height = (method ? comboBoxMethod.Height + 4 : 0) + (projectFilter ? comboBoxProjectFilters.Height + 4 : 0);
		}

		private void PopulateTree()
		{
			bool oldPopulating = populating;
			populating = true;
			treeView.BeginUpdate();
			try
			{
				treeView.Nodes.Clear();
				selectedProjectRow = null;

				if (projects != null)
				{
					// Nodes are made first and then hung under their parents, so the rows may
					// come in any order. A folder whose parent is not in the table is shown at the
					// top.
					Hashtable nodes = new Hashtable();
					foreach (DataRow row in projects.Rows)
					{
						if (row.RowState != DataRowState.Deleted)
						{
							nodes[row["PROJECT_ID"].ToString()] = CreateNode(row);
						}
					}
					foreach (DataRow row in projects.Rows)
					{
						if (row.RowState == DataRowState.Deleted)
						{
							continue;
						}
						TreeNode node = (TreeNode)nodes[row["PROJECT_ID"].ToString()];
						TreeNode parentNode = null;
						if (row["PARENT_LINK_PROJECT_ID"] != DBNull.Value)
						{
							parentNode = (TreeNode)nodes[row["PARENT_LINK_PROJECT_ID"].ToString()];
						}
						if (parentNode != null && parentNode != node)
						{
							parentNode.Nodes.Add(node);
						}
						else
						{
							treeView.Nodes.Add(node);
						}
					}
				}

				SetCheckedProjectIds(treeView.Nodes);
				ExpandNodes(treeView.Nodes);

				if (selectedProjectId != null)
				{
					TreeNode selectedNode = SearchNode(treeView.Nodes, selectedProjectId);
					treeView.SelectedNode = selectedNode;
					if (selectedNode != null)
					{
						selectedProjectRow = (DataRow)selectedNode.Tag;
						selectedNode.EnsureVisible();
					}
				}
			}
			finally
			{
				treeView.EndUpdate();
				populating = oldPopulating;
			}
		}

		/// <summary>
		/// Folders the user may only read are drawn coral, administered ones blue and writable ones
		/// green, as in the booking selector.
		/// </summary>
		private TreeNode CreateNode(DataRow row)
		{
			TreeNode node = new TreeNode(row["PROJECT_LAST_NAME"].ToString());
			node.Tag = row;
			// The id stays readable when the host refills the table, which detaches the row.
			node.Name = row["PROJECT_ID"].ToString();

			if (row.Table.Columns.Contains("PLS_RIGHT"))
			{
				if (row["PLS_RIGHT"].Equals("PLS_READ_ONLY"))
				{
					node.ForeColor = Color.Coral;
				}
				if (row["PLS_RIGHT"].Equals("PLS_ADMIN"))
				{
					node.ForeColor = Color.Blue;
				}
				if (row["PLS_RIGHT"].Equals("PLS_READ_WRITE"))
				{
					node.ForeColor = Color.Green;
				}
			}
			return node;
		}

		/// <summary>
		/// Ids are compared as text, so a decimal id and the same int id match. Depth first, the
		/// first match wins.
		/// </summary>
		private TreeNode SearchNode(TreeNodeCollection nodes, object projectId)
		{
			string id = Convert.ToString(projectId);
			foreach (TreeNode node in nodes)
			{
				if (node.Name == id)
				{
					return node;
				}
				TreeNode found = SearchNode(node.Nodes, projectId);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private void GetCheckedProjectIds(TreeNodeCollection nodes, ArrayList ids)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Checked)
				{
					ids.Add(node.Name);
				}
				GetCheckedProjectIds(node.Nodes, ids);
			}
		}

		private void SetCheckedProjectIds(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				bool check = checkedProjectIds.Contains(node.Name);
				if (node.Checked != check)
				{
					node.Checked = check;
				}
				SetCheckedProjectIds(node.Nodes);
			}
		}

		/// <summary>
		/// Only expanded branches are entered, so a node inside a collapsed parent is not counted.
		/// </summary>
		private void GetExpandedProjectIds(TreeNodeCollection nodes, ArrayList ids)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.IsExpanded)
				{
					ids.Add(node.Name);
					GetExpandedProjectIds(node.Nodes, ids);
				}
			}
		}

		/// <summary>
		/// Expands every listed node and the ancestors of every listed node; returns true when
		/// something in these nodes was listed.
		/// </summary>
		private bool ExpandNodes(TreeNodeCollection nodes)
		{
			bool found = false;
			foreach (TreeNode node in nodes)
			{
				bool listed = expandedProjectIds.Contains(node.Name);
				if (ExpandNodes(node.Nodes) || listed)
				{
					node.Expand();
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// Fills the saved project filter combo from the DataPool, keeping the chosen filter. Only
		/// at run time; the combo's index change is not passed on.
		/// </summary>
		private void FillProjectFilters()
		{
			if (MainForm.Instance == null || DataPool.Instance == null)
			{
				return;
			}

			ArrayList filters = DataPool.Instance.ProjectFilters;
			string chosenFilterId = null;
			if (comboBoxProjectFilters.SelectedIndex >= 0)
			{
				chosenFilterId = ((Filter)projectFilters[comboBoxProjectFilters.SelectedIndex]).FilterId.ToString();
			}

			bool oldPopulating = populating;
			populating = true;
			try
			{
				comboBoxProjectFilters.Items.Clear();
				projectFilters.Clear();
				if (filters != null)
				{
					foreach (Filter filter in filters)
					{
						projectFilters.Add(filter);
						comboBoxProjectFilters.Items.Add(filter.GetFilterName4Combo());
					}
				}
				comboBoxProjectFilters.SelectedIndex = IndexOfProjectFilter(chosenFilterId);
			}
			finally
			{
				populating = oldPopulating;
			}
		}

		private int IndexOfProjectFilter(string filterId)
		{
			for (int i = 0; filterId != null && i < projectFilters.Count; i++)
			{
				if (((Filter)projectFilters[i]).FilterId.ToString() == filterId)
				{
					return i;
				}
			}
			return -1;
		}

		private static string GetMessage(string text)
		{
			try
			{
				if (Log.Instance != null)
				{
					return Log.Instance.GetClientMessage(text);
				}
			}
			catch
			{
			}
			return text;
		}

		#endregion

		#region Event handlers

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			EnsureProjects();
			if (comboBoxProjectFilters.Visible && projectFilters.Count == 0)
			{
				FillProjectFilters();
			}
		}

		/// <summary>
		/// A context menu given to the control (as the coherency manager does) is the tree's menu,
		/// except in the project view, which has its own.
		/// </summary>
		protected override void OnContextMenuChanged(EventArgs e)
		{
			base.OnContextMenuChanged(e);
			if (mode != Modes.ProjectView)
			{
				treeView.ContextMenu = this.ContextMenu;
			}
		}

		private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			if (!populating && BeforeSelect != null)
			{
				BeforeSelect(this, e);
			}
		}

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			object oldProjectId = selectedProjectId;
			selectedProjectRow = e.Node == null ? null : (DataRow)e.Node.Tag;
			selectedProjectId = selectedProjectRow == null ? null : selectedProjectRow["PROJECT_ID"];

			if (populating)
			{
				return;
			}
			if (AfterSelect != null)
			{
				AfterSelect(this, e);
			}
			if (SelectedProjectChanged != null && Convert.ToString(oldProjectId) != Convert.ToString(selectedProjectId))
			{
				SelectedProjectChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Ticking folders replaces a chosen saved project filter, so that choice is cleared,
		/// without raising its change event, before AfterCheck is passed on.
		/// </summary>
		private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (populating)
			{
				return;
			}
			if (comboBoxProjectFilters.SelectedIndex != -1)
			{
				populating = true;
				try
				{
					comboBoxProjectFilters.SelectedIndex = -1;
				}
				finally
				{
					populating = false;
				}
			}
			if (AfterCheck != null)
			{
				AfterCheck(this, e);
			}
		}

		/// <summary>
		/// A cancelled edit (null label) is not passed on.
		/// </summary>
		private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (e.Label != null && AfterLabelEdit != null)
			{
				AfterLabelEdit(this, e);
			}
		}

		private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		/// <summary>
		/// The node under the cursor is selected while dragging, so on the drop the selected node
		/// is the target.
		/// </summary>
		private void treeView_DragOver(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(TreeNode)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.Move;

			Point targetPoint = treeView.PointToClient(new Point(e.X, e.Y));
			TreeNode targetNode = treeView.GetNodeAt(targetPoint.X, targetPoint.Y);
			if (targetNode != null && targetNode != treeView.SelectedNode)
			{
				treeView.SelectedNode = targetNode;
			}
		}

		private void treeView_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TreeNode)) && AfterDragDrop != null)
			{
				AfterDragDrop(this, e);
			}
		}

		private void comboBoxMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!populating && ComboBoxMethod_SelectedIndexChanged != null)
			{
				ComboBoxMethod_SelectedIndexChanged(this, e);
			}
		}

		/// <summary>
		/// A chosen saved project filter replaces the ticked folders, so the ticks are cleared,
		/// without AfterCheck, before the change is passed on.
		/// </summary>
		private void comboBoxProjectFilters_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (populating)
			{
				return;
			}
			if (comboBoxProjectFilters.SelectedIndex != -1)
			{
				this.CheckedProjectIds = new ArrayList();
			}
			if (ComboBoxProjectFilter_SelectedIndexChanged != null)
			{
				ComboBoxProjectFilter_SelectedIndexChanged(this, e);
			}
		}

		/// <summary>
		/// New filters saved meanwhile show up in the list.
		/// </summary>
		private void comboBoxProjectFilters_DropDown(object sender, EventArgs e)
		{
			FillProjectFilters();
		}

		#endregion

		#region Context menu of the project view

		/// <summary>
		/// The status list is rebuilt each time the menu opens, and the copy item says whether it
		/// takes the source or pastes into the selected folder.
		/// </summary>
		private void contextMenu_Popup(object sender, EventArgs e)
		{
			bool hasNode = treeView.SelectedNode != null;
			menuItemDelete.Enabled = hasNode;
			menuItemDeleteHierarchy.Enabled = hasNode;
			menuItemProjectStatus.Enabled = hasNode;
			menuItemCopyStructure.Enabled = hasNode;

			menuItemProjectStatus.MenuItems.Clear();
			try
			{
				foreach (DataRow projectStatusRow in DataPool.Instance.ProjectStatii.Tables["PROJECT_STATII"].Rows)
				{
					menuItemProjectStatus.MenuItems.Add(new MenuItem(projectStatusRow["PROJECT_STATUS"].ToString(), new System.EventHandler(menuItemStatus_Click)));
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Makes a row for a new folder under the selected one, with a temporary negative id and a
		/// timestamped name, and raises AfterNew with it as SelectedProjectRow. The host adds the
		/// folder to its table; the node is then made for the row found in the table.
		/// </summary>
		private void menuItemNew_Click(object sender, EventArgs e)
		{
			try
			{
				if (projects == null)
				{
					return;
				}
				DataRow parentRow = treeView.SelectedNode == null ? null : (DataRow)treeView.SelectedNode.Tag;

				// The invariant timestamp format keeps the default name the same in every culture.
				string noname = GetMessage("Új Folder - ") + DateTime.Now.ToString("yyyy/MM/dd - HH:mm:ss", DateTimeFormatInfo.InvariantInfo);

				DataRow newRow = projects.NewRow();
				newRow["PROJECT_ID"] = -DataPool.Instance.CSeq_Project_ID_Next();
				newRow["PARENT_LINK_PROJECT_ID"] = parentRow == null ? DBNull.Value : parentRow["PROJECT_ID"];
				newRow["PROJECT_LAST_NAME"] = noname;
				SetColumn(newRow, "PROJECT_NAME", noname);
				SetColumn(newRow, "COMPANY_ID", parentRow == null ? DBNull.Value : parentRow["COMPANY_ID"]);
				SetColumn(newRow, "PROJECT_TYPE", "NORMAL");
				SetColumn(newRow, "PROJECT_STATUS_ID", 1);
				SetColumn(newRow, "CAN_CONTAIN_BILLS", "Y");
				SetColumn(newRow, "PLS_RIGHT", "PLS_ADMIN");

				selectedProjectRow = newRow;
				if (AfterNew != null)
				{
					AfterNew(this, EventArgs.Empty);
				}

				DataRow[] added = projects.Select("PROJECT_ID = " + newRow["PROJECT_ID"].ToString());
				InsertProject(added.Length > 0 ? added[0] : newRow);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		private static void SetColumn(DataRow row, string columnName, object value)
		{
			if (row.Table.Columns.Contains(columnName))
			{
				row[columnName] = value;
			}
		}

		private void menuItemDelete_Click(object sender, EventArgs e)
		{
			if (BeforeDeleteSimple != null)
			{
				BeforeDeleteSimple(this, EventArgs.Empty);
			}
		}

		private void menuItemDeleteHierarchy_Click(object sender, EventArgs e)
		{
			if (DoDeleteHierarchy != null)
			{
				DoDeleteHierarchy(this, EventArgs.Empty);
			}
		}

		private void menuItemStatus_Click(object sender, EventArgs e)
		{
			selectedStatus = ((MenuItem)sender).Text;
			if (DoChangeStatus != null)
			{
				DoChangeStatus(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// First click remembers the selected folder as the source; the second click, on any
		/// folder, takes it as the destination and raises DoCopyStructure.
		/// </summary>
		private void menuItemCopyStructure_Click(object sender, EventArgs e)
		{
			if (treeView.SelectedNode == null)
			{
				return;
			}
			object projectId = ((DataRow)treeView.SelectedNode.Tag)["PROJECT_ID"];
			if (sourceProjectId == DBNull.Value)
			{
				sourceProjectId = projectId;
				menuItemCopyStructure.Text = GetMessage("Paste folder structure");
			}
			else
			{
				destinationProjectId = projectId;
				try
				{
					if (DoCopyStructure != null)
					{
						DoCopyStructure(this, EventArgs.Empty);
					}
				}
				finally
				{
					sourceProjectId = DBNull.Value;
					menuItemCopyStructure.Text = GetMessage("Copy folder structure");
				}
			}
		}

		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBoxProjects = new System.Windows.Forms.GroupBox();
			this.treeView = new System.Windows.Forms.TreeView();
			this.panelControls = new System.Windows.Forms.Panel();
			this.comboBoxProjectFilters = new System.Windows.Forms.ComboBox();
			this.comboBoxMethod = new System.Windows.Forms.ComboBox();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItemDeleteHierarchy = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemProjectStatus = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuItemCopyStructure = new System.Windows.Forms.MenuItem();
			this.groupBoxProjects.SuspendLayout();
			this.panelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxProjects
			// 
			this.groupBoxProjects.Controls.Add(this.treeView);
			this.groupBoxProjects.Controls.Add(this.panelControls);
			this.groupBoxProjects.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxProjects.Location = new System.Drawing.Point(0, 0);
			this.groupBoxProjects.Name = "groupBoxProjects";
			this.groupBoxProjects.Size = new System.Drawing.Size(300, 500);
			this.groupBoxProjects.TabIndex = 0;
			this.groupBoxProjects.TabStop = false;
			this.groupBoxProjects.Text = "Folders";
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.Location = new System.Drawing.Point(3, 16);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(294, 427);
			this.treeView.TabIndex = 0;
			this.treeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeSelect);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
			this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
			this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
			this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
			this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
			// 
			// panelControls
			// 
			this.panelControls.Controls.Add(this.comboBoxProjectFilters);
			this.panelControls.Controls.Add(this.comboBoxMethod);
			this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControls.Location = new System.Drawing.Point(3, 443);
			this.panelControls.Name = "panelControls";
			this.panelControls.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.panelControls.Size = new System.Drawing.Size(294, 54);
			this.panelControls.TabIndex = 1;
			// 
			// comboBoxProjectFilters
			// 
			this.comboBoxProjectFilters.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBoxProjectFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxProjectFilters.Location = new System.Drawing.Point(0, 29);
			this.comboBoxProjectFilters.Name = "comboBoxProjectFilters";
			this.comboBoxProjectFilters.Size = new System.Drawing.Size(294, 21);
			this.comboBoxProjectFilters.TabIndex = 1;
			this.comboBoxProjectFilters.SelectedIndexChanged += new System.EventHandler(this.comboBoxProjectFilters_SelectedIndexChanged);
			this.comboBoxProjectFilters.DropDown += new System.EventHandler(this.comboBoxProjectFilters_DropDown);
			// 
			// comboBoxMethod
			// 
			this.comboBoxMethod.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBoxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMethod.Location = new System.Drawing.Point(0, 4);
			this.comboBoxMethod.Name = "comboBoxMethod";
			this.comboBoxMethod.Size = new System.Drawing.Size(294, 21);
			this.comboBoxMethod.TabIndex = 0;
			this.comboBoxMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxMethod_SelectedIndexChanged);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.menuItemNew,
			this.menuItemDelete,
			this.menuItemDeleteHierarchy,
			this.menuItemSeparator1,
			this.menuItemProjectStatus,
			this.menuItemSeparator2,
			this.menuItemCopyStructure});
			this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
			// 
			// menuItemNew
			// 
			this.menuItemNew.Index = 0;
			this.menuItemNew.Text = "New folder";
			this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 1;
			this.menuItemDelete.Text = "Delete folder";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// menuItemDeleteHierarchy
			// 
			this.menuItemDeleteHierarchy.Index = 2;
			this.menuItemDeleteHierarchy.Text = "Delete folder with its sub-folders";
			this.menuItemDeleteHierarchy.Click += new System.EventHandler(this.menuItemDeleteHierarchy_Click);
			// 
			// menuItemSeparator1
			// 
			this.menuItemSeparator1.Index = 3;
			this.menuItemSeparator1.Text = "-";
			// 
			// menuItemProjectStatus
			// 
			this.menuItemProjectStatus.Index = 4;
			this.menuItemProjectStatus.Text = "Folder status";
			// 
			// menuItemSeparator2
			// 
			this.menuItemSeparator2.Index = 5;
			this.menuItemSeparator2.Text = "-";
			// 
			// menuItemCopyStructure
			// 
			this.menuItemCopyStructure.Index = 6;
			this.menuItemCopyStructure.Text = "Copy folder structure";
			this.menuItemCopyStructure.Click += new System.EventHandler(this.menuItemCopyStructure_Click);
			// 
			// CSProjectSelector
			// 
			this.Controls.Add(this.groupBoxProjects);
			this.Name = "CSProjectSelector";
			this.Size = new System.Drawing.Size(300, 500);
			this.groupBoxProjects.ResumeLayout(false);
			this.panelControls.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public enum Modes
		{
			All,
			CheckBox,
			CompanyAndFolderAndProject,
			Costumer_MultiSelect,
			Editable,
			Explorer,
			Filter,
			HierarchyView,
			JournalExplorer,
			Normal,
			Project,
			ProjectView,
			ProjectWithFilters,
			SimpleDocument,
			View,
			projects
		}
	}
}
