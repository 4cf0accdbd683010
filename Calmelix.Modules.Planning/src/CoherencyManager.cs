/*
 * A tab that lets the user pick a folder in a project tree and edit coherency expressions in two
 * lists: one for the folder's company and one for the folder itself. Selecting a tree node pushes
 * the node's company and project ids into both lists and reloads them. The company list is
 * reloaded only when the company changes. The tree's context menu runs full evaluation, bill
 * synchronisation and a two-click copy-then-paste clone, with `sourceProjectId` holding the
 * pending copy between clicks. The base tab's Save, Requery and New actions are routed to the two
 * lists. The editor button acts on whichever list last received focus.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Planning
{
	public class CoherencyManager : Calmelix.Core.TabBase
	{
		/// <summary>
		/// Utolsoánként kattintott tábla
		/// </summary>
		private Calmelix.Modules.Planning.Controls.CSExpressionList lastActiveCSExpressionList;
		private ContextMenu contextmenuExpressions;
		private MenuItem menuItem3;
		private MenuItem menuItemEvalProject;
		private MenuItem menuItemEvalProjectHierarchy;
		private MenuItem menuItem4;
		private MenuItem menuItemSyncBills;
		private MenuItem menuItemSyncBillsHierarchy;
		private Splitter splitter1;
		private Calmelix.Core.Controls.CSProjectSelector projectSelector;
		private Calmelix.Modules.Planning.Controls.CSExpressionList coherencyByCompany;
		private Splitter splitter2;
		private Calmelix.Modules.Planning.Controls.CSExpressionList coherencyByProject;
		private Panel panelControls;
		private Panel panelCoherencyManagerList;
		private Button buttonSetDates;
		private Button buttonOpenExpressionEditor;
		private DateTimePicker dateTimePickerStart;
		private DateTimePicker dateTimePickerEnd;
		private Label labelStart;
		private Label labelEnd;
		private MenuItem menuItemCloneProject;
		private MenuItem menuItemCloneProjectHierarchy;
		private MenuItem menuItem1;
		/// <summary>
		/// Both ids stay DBNull until the first tree selection; `companyId` is compared against the
		/// company list's current id to decide whether that list needs reloading.
		/// </summary>
		private object companyId = System.DBNull.Value;
		private object projectId = System.DBNull.Value;
		/// <summary>
		/// DBNull means no copy is pending; any other value means the next click on a clone item
		/// pastes into the selected node instead of starting a new copy.
		/// </summary>
		private object sourceProjectId = System.DBNull.Value;
		/// <summary>
		/// Only assigned at paste time, just before `CloneNaturalProject` is called.
		/// </summary>
		private object destinationProjectId = System.DBNull.Value;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates every control the following lines
		/// configure.
		/// </summary>
		public CoherencyManager()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The start picker defaults to the first day of the current month, and the end picker
			// to that same day ten years later, so a day in March gives March 1st to March 1st ten
			// years on.
			this.dateTimePickerStart.Value = new DateTime(System.DateTime.Today.Year,
				System.DateTime.Today.Month, 1);
			this.dateTimePickerEnd.Value = new DateTime(System.DateTime.Today.Year,
				System.DateTime.Today.Month, 1).AddYears(10);
			// Only the list tab remains, so every registration below targets `tabs["list"]`.
			this.RemoveTab(filter);
			this.RemoveTab(view);
			this.list.Text = "Összefüggés Menedzser";
			this.ComboBoxFilter_Visible = false;
			this.clientInfos[(int)this.tabs["list"]] = ClientInfos.Instance.ClientInfoCollection["NATURAL_EXPRESSIONS"];
			// These registrations let the base tab's toolbar Save, Requery and New actions reach
			// the handlers defined further down.
			this.AddMethod((int)this.tabs["list"], new System.EventHandler(Save), TabBase.MethodType.Save);
			this.AddMethod((int)this.tabs["list"], new System.EventHandler(Requery), TabBase.MethodType.Requery);
			this.AddMethod((int)this.tabs["list"], new System.EventHandler(New), TabBase.MethodType.New);
			this.coherencyByCompany.Title = "A cég összefüggései";
			this.coherencyByCompany.Mode = Calmelix.Modules.Planning.Controls.CSExpressionList.Modes.Companys;
			this.coherencyByProject.Title = "A kiválasztott folder összefüggései";
			// The designer sets both lists to Companys mode, so the project list is switched to
			// Projects mode here, after InitializeComponent.
			this.coherencyByProject.Mode = Calmelix.Modules.Planning.Controls.CSExpressionList.Modes.Projects;
			//
			// set up the project selector
			//
			this.projectSelector.Projects = DataPool.Instance.GetProjects("ALL_PROJECTS");
			// The expanded-node state restored here is written back in `CoherencyManager_Closing`.
			this.projectSelector.ExpandedProjectIds = Settings.Instance.ExpandedProjectIds;
			// These texts replace the designer texts with client messages; the designer text of
			// the hierarchical evaluation item differs from the one set here.
			menuItemEvalProject.Text = Log.Instance.GetClientMessage("Teljes Folder Kiértékelése");
			menuItemEvalProjectHierarchy.Text = Log.Instance.GetClientMessage("Teljes Folder Kiértékelése Alfolderekkel");
			menuItemSyncBills.Text = Log.Instance.GetClientMessage("Pénzügyi Számlák Szinkronizálása");
			menuItemSyncBillsHierarchy.Text = Log.Instance.GetClientMessage("Pénzügyi Számlák Szinkronizálása Alfolderekkel");
			menuItemCloneProject.Text = Log.Instance.GetClientMessage("Összefüggések &másolása");
			menuItemCloneProjectHierarchy.Text = Log.Instance.GetClientMessage("Folder struktúra és összefüggések &másolása alfolderekkel");
			SetClientUIProperties("CoherencyManager", false);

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
			base.Dispose(disposing);
		}
	
		/// <summary>
		/// Saves the company list first, then the project list.
		/// </summary>
		private void Save(object sender, System.EventArgs e)
		{
			this.coherencyByCompany.UpdateOnCompany();
			this.coherencyByProject.UpdateOnProject();
		}

		private void Requery(object sender, System.EventArgs e)
		{
			this.coherencyByCompany.LoadByCompany();
			this.coherencyByProject.LoadByProject();
		}
	
		/// <summary>
		/// Only the company list gets a new entry; the project list has no New path here.
		/// </summary>
		private void New(object sender, System.EventArgs e)
		{
			this.coherencyByCompany.New();
		}
	
		/// <summary>
		/// Each tree node's Tag is a DataRow carrying COMPANY_ID and PROJECT_ID. Both lists receive
		/// the project id, but the company list reloads only when the company differs. Moving
		/// between two folders of the same company therefore reloads just the project list. The
		/// designer leaves CompanyId null, so the first selection always loads both lists.
		/// </summary>
		private void projectSelector_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.companyId = ((DataRow) this.projectSelector.SelectedNode.Tag)["COMPANY_ID"];
			this.projectId = ((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"];
			this.coherencyByCompany.ProjectId = this.projectId;
			this.coherencyByProject.ProjectId = this.projectId;
			if (!this.companyId.Equals(this.coherencyByCompany.CompanyId))
			{
				this.coherencyByCompany.CompanyId = this.companyId;
				this.coherencyByProject.CompanyId = this.companyId;
				this.coherencyByCompany.LoadByCompany();
			}
			this.coherencyByProject.LoadByProject();
		}

		/// <summary>
		/// Evaluates only the selected folder ("N"), synchronises its bills, then reloads both
		/// lists. The sync handler opens its own job and catches its own exceptions, so a sync
		/// failure does not stop the reload.
		/// </summary>
		private void menuItemEvalProject_Click(object sender, System.EventArgs e)
		{
			if (this.projectSelector.SelectedNode != null)
			{
				try
				{
					Log.Instance.BeginJob("Planning-00025155");
					DataLayer.Instance.EvaluateFullProject(((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"], "N");
					this.menuItemSyncBills_Click(sender, e);
					this.coherencyByCompany.LoadByCompany();
					this.coherencyByProject.LoadByProject();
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
		}
	
		/// <summary>
		/// Same as `menuItemEvalProject_Click` but passes "Y" and calls the hierarchical sync,
		/// covering subfolders.
		/// </summary>
		private void menuItemEvalProjectHierarchy_Click(object sender, System.EventArgs e)
		{
			if (this.projectSelector.SelectedNode != null)
			{
				try
				{
					Log.Instance.BeginJob("Planning-00025734");
					DataLayer.Instance.EvaluateFullProject(((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"], "Y");
					this.menuItemSyncBillsHierarchy_Click(sender, e);
					this.coherencyByCompany.LoadByCompany();
					this.coherencyByProject.LoadByProject();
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
		}
	
		/// <summary>
		/// The first click records the selected folder as the source, relabels this item as a paste
		/// action and hides the hierarchical item, so both steps use the same mode. The second
		/// click, on any node, copies into that node, clears the pending source, restores both
		/// items and shows the destination in the project list.
		/// </summary>
		private void menuItemCloneProject_Click(object sender, System.EventArgs e)
		{
			if (this.projectSelector.SelectedNode != null)
			{
				try
				{
					if (this.sourceProjectId == System.DBNull.Value)
					{
						this.sourceProjectId = ((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"];
						this.menuItemCloneProject.Text = Log.Instance.GetClientMessage("Összefüggések &beillesztése");
						this.menuItemCloneProjectHierarchy.Visible = false;
					}
					else
					{
						Log.Instance.BeginJob("Planning-00026603");
						this.destinationProjectId = ((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"];
						DataLayer.Instance.CloneNaturalProject(this.sourceProjectId, this.destinationProjectId, "N");
						this.sourceProjectId = System.DBNull.Value;
						this.menuItemCloneProjectHierarchy.Text = Log.Instance.GetClientMessage("Folder struktúra és összefüggések &másolása alfolderekkel");
						this.menuItemCloneProject.Text = Log.Instance.GetClientMessage("Összefüggések &másolása");
						this.menuItemCloneProjectHierarchy.Visible = true;
						this.menuItemCloneProject.Visible = true;
						this.coherencyByProject.ProjectId = this.destinationProjectId;
						this.coherencyByProject.LoadByProject();
					}
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);
					// If the paste fails, the pending copy is dropped and the menu returns to its
					// start state, so the next click begins a new copy.
					this.sourceProjectId = System.DBNull.Value;
					this.menuItemCloneProjectHierarchy.Text = Log.Instance.GetClientMessage("Folder struktúra és összefüggések &másolása alfolderekkel");
					this.menuItemCloneProject.Text = Log.Instance.GetClientMessage("Összefüggések &másolása");
					this.menuItemCloneProjectHierarchy.Visible = true;
					this.menuItemCloneProject.Visible = true;
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}
	
		/// <summary>
		/// Two-click flow like `menuItemCloneProject_Click`, but with "Y", and the non-hierarchical
		/// item is hidden while a copy is pending.
		/// </summary>
		private void menuItemCloneProjectHierarchy_Click(object sender, System.EventArgs e)
		{
			if (this.projectSelector.SelectedNode != null)
			{
				try
				{
					if (this.sourceProjectId == System.DBNull.Value)
					{
						this.sourceProjectId = ((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"];
						this.menuItemCloneProjectHierarchy.Text = Log.Instance.GetClientMessage("Folder struktúra és összefüggések &beillesztése alfolderekkel");
						this.menuItemCloneProject.Visible = false;
					}
					else
					{
						Log.Instance.BeginJob("Planning-00028258");
						this.destinationProjectId = ((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"];
						DataLayer.Instance.CloneNaturalProject(this.sourceProjectId, this.destinationProjectId, "Y");
						this.sourceProjectId = System.DBNull.Value;
						this.menuItemCloneProjectHierarchy.Text = Log.Instance.GetClientMessage("Folder struktúra és összefüggések &másolása alfolderekkel");
						this.menuItemCloneProject.Text = Log.Instance.GetClientMessage("Összefüggések &másolása");
						this.menuItemCloneProjectHierarchy.Visible = true;
						this.menuItemCloneProject.Visible = true;
						// The tree is reloaded because this copy also brings over folder
						// structure, which can add new nodes under the destination.
						this.projectSelector.Projects = DataPool.Instance.GetProjects("ALL_PROJECTS");
						this.coherencyByProject.ProjectId = this.destinationProjectId;
						this.coherencyByProject.LoadByProject();
					}
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);
					this.sourceProjectId = System.DBNull.Value;
					this.menuItemCloneProjectHierarchy.Text = Log.Instance.GetClientMessage("Folder struktúra és összefüggések &másolása alfolderekkel");
					this.menuItemCloneProject.Text = Log.Instance.GetClientMessage("Összefüggések &másolása");
					this.menuItemCloneProjectHierarchy.Visible = true;
					this.menuItemCloneProject.Visible = true;
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}
	
		/// <summary>
		/// The designer hides this item and its hierarchical counterpart, but both handlers are
		/// still called directly by the evaluation handlers.
		/// </summary>
		private void menuItemSyncBills_Click(object sender, System.EventArgs e)
		{
			if (this.projectSelector.SelectedNode != null)
			{
				try
				{
					Log.Instance.BeginJob("Planning-00029654");
					DataLayer.Instance.SyncronizeFinancialBills(((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"], "N");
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
		}

		private void menuItemSyncBillsHierarchy_Click(object sender, System.EventArgs e)
		{
			if (this.projectSelector.SelectedNode != null)
			{
				try
				{
					Log.Instance.BeginJob("Planning-00210245");
					DataLayer.Instance.SyncronizeFinancialBills(((DataRow) this.projectSelector.SelectedNode.Tag)["PROJECT_ID"], "Y");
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
		}

		/// <summary>
		/// `lastActiveCSExpressionList` stays null until one of the lists has received focus; until
		/// then the user only gets a notice.
		/// </summary>
		private void buttonOpenExpressionEditor_Click(object sender, System.EventArgs e)
		{
			if (this.lastActiveCSExpressionList != null)
				this.lastActiveCSExpressionList.OpenExpressionEditor();
			else
				Log.Instance.NotifyUser("Planning-00210753", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// The picked date range goes only to the project list; the company list is not affected.
		/// </summary>
		private void buttonSetDates_Click(object sender, System.EventArgs e)
		{
			this.coherencyByProject.SetDates(
				this.dateTimePickerStart.Value,
				this.dateTimePickerEnd.Value);
		}
	
		/// <summary>
		/// Keeps the upper list at about half the form height; for example, a height of 550 puts
		/// the splitter at 275.
		/// </summary>
		private void ExpressionManagerForm_SizeChanged(object sender, System.EventArgs e)
		{
			this.splitter2.SplitPosition = this.Height / 2;
		}

		/// <summary>
		/// Persists the tree's expanded nodes so the constructor can restore them next time.
		/// </summary>
		private void CoherencyManager_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Settings.Instance.ExpandedProjectIds = projectSelector.ExpandedProjectIds;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CoherencyManager));
			this.contextmenuExpressions = new System.Windows.Forms.ContextMenu();
			this.menuItemEvalProject = new System.Windows.Forms.MenuItem();
			this.menuItemEvalProjectHierarchy = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemSyncBills = new System.Windows.Forms.MenuItem();
			this.menuItemSyncBillsHierarchy = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemCloneProject = new System.Windows.Forms.MenuItem();
			this.menuItemCloneProjectHierarchy = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.coherencyByCompany = new Calmelix.Modules.Planning.Controls.CSExpressionList();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.coherencyByProject = new Calmelix.Modules.Planning.Controls.CSExpressionList();
			this.panelControls = new System.Windows.Forms.Panel();
			this.labelEnd = new System.Windows.Forms.Label();
			this.labelStart = new System.Windows.Forms.Label();
			this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
			this.buttonSetDates = new System.Windows.Forms.Button();
			this.buttonOpenExpressionEditor = new System.Windows.Forms.Button();
			this.panelCoherencyManagerList = new System.Windows.Forms.Panel();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.view.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.panelControls.SuspendLayout();
			this.panelCoherencyManagerList.SuspendLayout();
			this.SuspendLayout();
			// 
			// list
			// 
			this.list.Controls.Add(this.panelCoherencyManagerList);
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			// 
			// buttonRestore
			// 
			this.buttonRestore.FlatAppearance.BorderSize = 0;
			// 
			// buttonClose
			// 
			this.buttonClose.FlatAppearance.BorderSize = 0;
			// 
			// buttonMinimize
			// 
			this.buttonMinimize.FlatAppearance.BorderSize = 0;
			// 
			// buttonMinimizeMainform
			// 
			this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
			// 
			// contextmenuExpressions
			// 
			this.contextmenuExpressions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemEvalProject,
            this.menuItemEvalProjectHierarchy,
            this.menuItem1,
            this.menuItemSyncBills,
            this.menuItemSyncBillsHierarchy,
            this.menuItem3,
            this.menuItemCloneProject,
            this.menuItemCloneProjectHierarchy});
			// 
			// menuItemEvalProject
			// 
			this.menuItemEvalProject.Index = 0;
			this.menuItemEvalProject.Text = "Teljes Folder Kiértékelése";
			this.menuItemEvalProject.Click += new System.EventHandler(this.menuItemEvalProject_Click);
			// 
			// menuItemEvalProjectHierarchy
			// 
			this.menuItemEvalProjectHierarchy.Index = 1;
			this.menuItemEvalProjectHierarchy.Text = "Teljes Projekt Kiértékelése Alfolderekkel";
			this.menuItemEvalProjectHierarchy.Click += new System.EventHandler(this.menuItemEvalProjectHierarchy_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuItemSyncBills
			// 
			this.menuItemSyncBills.Index = 3;
			this.menuItemSyncBills.Text = "Pénzügyi Számlák Szinkronizálása";
            this.menuItemSyncBills.Visible = false;
			this.menuItemSyncBills.Click += new System.EventHandler(this.menuItemSyncBills_Click);
			// 
			// menuItemSyncBillsHierarchy
			// 
			this.menuItemSyncBillsHierarchy.Index = 4;
			this.menuItemSyncBillsHierarchy.Text = "Pénzügyi Számlák Szinkronizálása Alfolderekkel";
            this.menuItemSyncBillsHierarchy.Visible = false;
			this.menuItemSyncBillsHierarchy.Click += new System.EventHandler(this.menuItemSyncBillsHierarchy_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 5;
			this.menuItem3.Text = "-";
			this.menuItem3.Visible = false;
			// 
			// menuItemCloneProject
			// 
			this.menuItemCloneProject.Index = 6;
			this.menuItemCloneProject.Text = "Összefüggések &másolása";
			this.menuItemCloneProject.Click += new System.EventHandler(this.menuItemCloneProject_Click);
			// 
			// menuItemCloneProjectHierarchy
			// 
			this.menuItemCloneProjectHierarchy.Index = 7;
			this.menuItemCloneProjectHierarchy.Text = "Folder struktúra és összefüggések &másolása alfolderekkel";
			this.menuItemCloneProjectHierarchy.Click += new System.EventHandler(this.menuItemCloneProjectHierarchy_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = -1;
			this.menuItem4.Text = "";
			// 
			// projectSelector
			// 
			this.projectSelector.AllowDrop = true;
			this.projectSelector.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("projectSelector.CheckedProjectIds")));
			this.projectSelector.ComboBoxMethod_SelectedValue = 0;
			this.projectSelector.ComboBoxProjectFilters_SelectedIndex = -1;
			this.projectSelector.ContextMenu = this.contextmenuExpressions;
			this.projectSelector.Dock = System.Windows.Forms.DockStyle.Left;
			this.projectSelector.Location = new System.Drawing.Point(0, 0);
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.Project;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.SelectedProjectId = null;
			this.projectSelector.Size = new System.Drawing.Size(235, 492);
			this.projectSelector.TabIndex = 0;
			this.projectSelector.Title = "Select folder";
			this.projectSelector.TreeView_BackColor = System.Drawing.Color.Empty;
			this.projectSelector.TreeView_Enabled = true;
			this.projectSelector.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.projectSelector_AfterSelect);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.Gold;
			this.splitter1.Location = new System.Drawing.Point(235, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 492);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// coherencyByCompany
			// 
			this.coherencyByCompany.AllowDrop = true;
			this.coherencyByCompany.CompanyId = null;
			this.coherencyByCompany.Dock = System.Windows.Forms.DockStyle.Top;
			this.coherencyByCompany.Location = new System.Drawing.Point(239, 0);
			this.coherencyByCompany.Mode = Calmelix.Modules.Planning.Controls.CSExpressionList.Modes.Companys;
			this.coherencyByCompany.Name = "coherencyByCompany";
			this.coherencyByCompany.ProjectId = null;
			this.coherencyByCompany.Size = new System.Drawing.Size(497, 268);
			this.coherencyByCompany.TabIndex = 2;
			this.coherencyByCompany.Title = "";
			this.coherencyByCompany.Enter += new System.EventHandler(this.coherencyByCompany_Enter);
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.Color.Gold;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(239, 268);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(497, 4);
			this.splitter2.TabIndex = 3;
			this.splitter2.TabStop = false;
			// 
			// coherencyByProject
			// 
			this.coherencyByProject.AllowDrop = true;
			this.coherencyByProject.CompanyId = null;
			this.coherencyByProject.Dock = System.Windows.Forms.DockStyle.Fill;
			this.coherencyByProject.Location = new System.Drawing.Point(239, 272);
			this.coherencyByProject.Mode = Calmelix.Modules.Planning.Controls.CSExpressionList.Modes.Companys;
			this.coherencyByProject.Name = "coherencyByProject";
			this.coherencyByProject.ProjectId = null;
			this.coherencyByProject.Size = new System.Drawing.Size(497, 120);
			this.coherencyByProject.TabIndex = 4;
			this.coherencyByProject.Title = "";
			this.coherencyByProject.Enter += new System.EventHandler(this.coherencyByProject_Enter);
			// 
			// panelControls
			// 
			this.panelControls.Controls.Add(this.labelEnd);
			this.panelControls.Controls.Add(this.labelStart);
			this.panelControls.Controls.Add(this.dateTimePickerEnd);
			this.panelControls.Controls.Add(this.dateTimePickerStart);
			this.panelControls.Controls.Add(this.buttonSetDates);
			this.panelControls.Controls.Add(this.buttonOpenExpressionEditor);
			this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControls.Location = new System.Drawing.Point(239, 392);
			this.panelControls.Name = "panelControls";
			this.panelControls.Size = new System.Drawing.Size(497, 100);
			this.panelControls.TabIndex = 5;
			// 
			// labelEnd
			// 
			this.labelEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelEnd.Location = new System.Drawing.Point(404, 64);
			this.labelEnd.Name = "labelEnd";
			this.labelEnd.Size = new System.Drawing.Size(92, 16);
			this.labelEnd.TabIndex = 4;
			this.labelEnd.Text = "Utolsó Dátum";
			// 
			// labelStart
			// 
			this.labelStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelStart.Location = new System.Drawing.Point(304, 64);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(92, 16);
			this.labelStart.TabIndex = 3;
			this.labelStart.Text = "Kezdő Dátum";
			// 
			// dateTimePickerEnd
			// 
			this.dateTimePickerEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerEnd.Location = new System.Drawing.Point(404, 80);
			this.dateTimePickerEnd.Name = "dateTimePickerEnd";
			this.dateTimePickerEnd.Size = new System.Drawing.Size(92, 20);
			this.dateTimePickerEnd.TabIndex = 2;
			// 
			// dateTimePickerStart
			// 
			this.dateTimePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerStart.Location = new System.Drawing.Point(304, 80);
			this.dateTimePickerStart.Name = "dateTimePickerStart";
			this.dateTimePickerStart.Size = new System.Drawing.Size(92, 20);
			this.dateTimePickerStart.TabIndex = 1;
			// 
			// buttonSetDates
			// 
			this.buttonSetDates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetDates.Image = ((System.Drawing.Image)(resources.GetObject("buttonSetDates.Image")));
			this.buttonSetDates.Location = new System.Drawing.Point(276, 76);
			this.buttonSetDates.Name = "buttonSetDates";
			this.buttonSetDates.Size = new System.Drawing.Size(24, 23);
			this.buttonSetDates.TabIndex = 0;
			this.buttonSetDates.Click += new System.EventHandler(this.buttonSetDates_Click);
			// 
			// buttonOpenExpressionEditor
			// 
			this.buttonOpenExpressionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOpenExpressionEditor.Location = new System.Drawing.Point(4, 64);
			this.buttonOpenExpressionEditor.Name = "buttonOpenExpressionEditor";
			this.buttonOpenExpressionEditor.Size = new System.Drawing.Size(160, 35);
			this.buttonOpenExpressionEditor.TabIndex = 0;
			this.buttonOpenExpressionEditor.Text = "Összefüggés szerkesztése";
			this.buttonOpenExpressionEditor.Click += new System.EventHandler(this.buttonOpenExpressionEditor_Click);
			// 
			// panelCoherencyManagerList
			// 
			this.panelCoherencyManagerList.Controls.Add(this.coherencyByProject);
			this.panelCoherencyManagerList.Controls.Add(this.panelControls);
			this.panelCoherencyManagerList.Controls.Add(this.splitter2);
			this.panelCoherencyManagerList.Controls.Add(this.coherencyByCompany);
			this.panelCoherencyManagerList.Controls.Add(this.splitter1);
			this.panelCoherencyManagerList.Controls.Add(this.projectSelector);
			this.panelCoherencyManagerList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelCoherencyManagerList.Location = new System.Drawing.Point(0, 0);
			this.panelCoherencyManagerList.Name = "panelCoherencyManagerList";
			this.panelCoherencyManagerList.Size = new System.Drawing.Size(736, 492);
			this.panelCoherencyManagerList.TabIndex = 5;
			// 
			// CoherencyManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "CoherencyManager";
			this.Text = "Összefüggés Menedzser";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CoherencyManager_Closing);
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.list.ResumeLayout(false);
			this.view.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.panelControls.ResumeLayout(false);
			this.panelCoherencyManagerList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The Enter handlers track the last focused list, which the editor button then acts on.
		/// </summary>
		private void coherencyByCompany_Enter(object sender, System.EventArgs e)
		{
			this.lastActiveCSExpressionList = this.coherencyByCompany;
		}

		private void coherencyByProject_Enter(object sender, System.EventArgs e)
		{
			this.lastActiveCSExpressionList = this.coherencyByProject;
		}

	}
}
