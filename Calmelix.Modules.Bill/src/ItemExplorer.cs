/*
 * Turns the item manager into a stock-folder browser: a project selector tree is docked left of
 * the item list, and the filter and view tabs are removed. Selecting a tree node stores that
 * node's PROJECT_ID and PROJECT_LAST_NAME and requeries the list tab. GetCurrentFilter builds the
 * one shared ItemFilter from these fields and the selector's hierarchy method. The base class's
 * export calls GetCurrentFilter and uses the filter's name. projectID and projectName are written
 * only by the two selector event handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Bill
{
	/// <summary>
	/// Summary description for ItemExplorer.
	/// </summary>
	public class ItemExplorer : Calmelix.Modules.Bill.ItemManager
	{
		private System.ComponentModel.IContainer components;
		private Calmelix.Core.Controls.CSProjectSelector csProjectSelectorItemExplorer;
		private System.Windows.Forms.Splitter splitter1;
		private Calmelix.Core.ItemFilter currentFilter;
		/// <summary>
		/// Both stay null until the first BeforeSelect, and BeforeSelect always sets them together.
		/// </summary>
		private object projectID;
		private object projectName;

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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemExplorer));
			this.csProjectSelectorItemExplorer = new Calmelix.Core.Controls.CSProjectSelector();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // csProjectSelectorItemExplorer
            // 
            this.csProjectSelectorItemExplorer.AllowDrop = true;
            this.csProjectSelectorItemExplorer.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("csProjectSelectorItemExplorer.CheckedProjectIds")));
            this.csProjectSelectorItemExplorer.ComboBoxMethod_SelectedValue = 0;
            this.csProjectSelectorItemExplorer.ComboBoxProjectFilters_SelectedIndex = -1;
            this.csProjectSelectorItemExplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.csProjectSelectorItemExplorer.Location = new System.Drawing.Point(0, 0);
            this.csProjectSelectorItemExplorer.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.Costumer_MultiSelect;
            this.csProjectSelectorItemExplorer.Name = "csProjectSelectorItemExplorer";
            this.csProjectSelectorItemExplorer.SelectedProjectId = null;
            this.csProjectSelectorItemExplorer.Size = new System.Drawing.Size(264, 492);
            this.csProjectSelectorItemExplorer.TabIndex = 1;
            this.csProjectSelectorItemExplorer.Title = "Select stock folder";
            this.csProjectSelectorItemExplorer.TreeView_BackColor = System.Drawing.Color.Empty;
            this.csProjectSelectorItemExplorer.TreeView_Enabled = true;
            this.csProjectSelectorItemExplorer.ComboBoxMethod_SelectedIndexChanged += new System.EventHandler(this.csProjectSelectorItemExplorer_ComboBoxMethod_SelectedIndexChanged);
            this.csProjectSelectorItemExplorer.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.csProjectSelectorItemExplorer_BeforeSelect);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Gold;
            this.splitter1.Location = new System.Drawing.Point(264, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 492);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // ItemExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = false;
            this.Name = "ItemExplorer";
            this.theList.Location = new System.Drawing.Point(270, 0);
            this.theList.Size = new System.Drawing.Size(466, 492);

            this.panel2.Controls.SetChildIndex(this.tabControl, 0);
            this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
            this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
            this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);

            // 
            // list
            // 
            this.list.Controls.Add(this.splitter1);
            this.list.Controls.Add(this.csProjectSelectorItemExplorer);
            this.list.Size = new System.Drawing.Size(736, 492);

            this.list.Controls.SetChildIndex(this.csProjectSelectorItemExplorer, 0);
            this.list.Controls.SetChildIndex(this.splitter1, 0);
            this.list.Controls.SetChildIndex(this.theList, 0);

            this.comboBoxFilter.Visible = false;
            this.labelFilter.Visible = false;
            this.buttonFavoriteList.Visible = false;

            this.buttonRestore.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;

            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#region constructors

		public ItemExplorer()
		{
			try
			{
				InitializeComponent();
				// The three project statuses are passed to the data pool as one comma-separated
				// string.
				csProjectSelectorItemExplorer.Projects = DataPool.Instance.GetProjects("NORMAL,NOT_COUNTERSIGNED,PERSONAL_ACCOUNT");
				RemoveTab("filter");
				RemoveTab("view");
				// The Name is reset to ItemManager after InitializeComponent, while UI properties
				// are still read under "ItemExplorer".
				this.Name="ItemManager";
				SetClientUIProperties("ItemExplorer",false);
				list.Text = Calmelix.Core.Log.Instance.GetClientMessage("Inventory Explorer");
				this.Text = Calmelix.Core.Log.Instance.GetClientMessage("Inventory Explorer");
				// One filter object is created here and reused; each call to GetCurrentFilter
				// overwrites its conditions.
				currentFilter = (ItemFilter) Calmelix.Core.Filter.New("ITEM_FILTER",false);
				theList.SelectedClinetView = Calmelix.Core.Log.Instance.GetClientMessage("Explorer");
				buttonFavoriteList.Visible = false;
                // The list stays hidden until a stock folder is first selected.
                theList.Visible = false;
                csProjectSelectorItemExplorer.SelectFirstNode();
            }
			catch (System.Exception ex)
			{
				// When no main form exists the exception is dropped silently, so the constructor
				// never throws.
				if(Calmelix.Core.MainForm.Instance != null)
					Calmelix.Core.Log.Instance.HandleException(ex);
			}
		}

		#endregion constructors

		#region Public methods

		//on itemExplorer this method should not set the projectid in the strings
		public override Calmelix.Core.Filter GetCurrentFilter()
		{
			try
			{
				// projectID stays null until a folder is chosen; returning null then means export
				// does nothing.
				if(currentFilter != null && projectID != null)
				{
					// A DBNull or non-numeric id makes this throw; the catch below then returns
					// null.
					Int32 projectId = Convert.ToInt32(projectID);

					// projectName is not checked for null, because it is set in the same step as
					// projectID.
					currentFilter.FilterName = projectName.ToString();

					// The results are restricted to the one chosen folder id and to MATERIAL
					// items.
					currentFilter.SetListCondition("PROJECT_ID",new ArrayList(new Object[] {projectId}),new ArrayList(new Object[] {projectId}),"N");
					currentFilter.SetListCondition("ITEM_TYPE",new ArrayList(new Object[] {"MATERIAL"}),new ArrayList(new Object[] {"MATERIAL"}),"N");
					// The hierarchy method is read again on every call, so a change in the combo
					// box takes effect at the next requery.
					currentFilter.ProjectHierarchyMethod = Convert.ToInt32(csProjectSelectorItemExplorer.ComboBoxMethod_SelectedValue);
					
					// Method 1 includes sub-folders, so a folder named "Main" gives the filter
					// name "Main with sub-folders".
					if(currentFilter.ProjectHierarchyMethod == 1)
					{
						currentFilter.FilterName = currentFilter.FilterName + " with sub-folders";
					}
					currentFilter.DefaultClientView = theList.SelectedClinetView;
					
					return currentFilter;
				}
				else
					return null;
			}
			catch (System.Exception ex)
			{
				if(Calmelix.Core.MainForm.Instance != null)
					Calmelix.Core.Log.Instance.HandleException(ex);
				return null;
			}
		}

		#endregion Public methods
	
		#region EventHandlers

		private void csProjectSelectorItemExplorer_ComboBoxMethod_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the hierarchy method reloads the list for the currently selected folder.
			projectID = csProjectSelectorItemExplorer.SelectedProjectId;
			
			InvokeMethod(Tabs("list"),TabBase.MethodType.Requery);
		}

		private void csProjectSelectorItemExplorer_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			object previousProjectID = projectID;
			object previousProjectName = projectName;
			// Each node's Tag must be a DataRow with these columns; otherwise the cast throws, and
			// this handler has no catch.
			projectID = ((DataRow)e.Node.Tag)["PROJECT_ID"];
			projectName=((DataRow)e.Node.Tag)["PROJECT_LAST_NAME"];

			InvokeMethod(Tabs("list"),TabBase.MethodType.Requery);
			// A failed requery cancels the tree selection, and projectID and projectName go back to
			// the folder the list still shows.
			if(io.requerySuccess == false)
			{
				e.Cancel=true;
				projectID = previousProjectID;
				projectName = previousProjectName;
			}
            // The list is shown even when the requery failed and the selection was cancelled.
            theList.Visible = true;
        }
		#endregion
	}
}
