/*
 * A project-specific filter control built on CSFilter. The constructor points the inherited filter
 * machinery at the data pool's project filters and the project client views. FilterChanged copies
 * the current filter's hierarchy method and PROJECT_ID condition into the project selector, and
 * the method-change handler writes the selector's method back. Both directions cast the filter to
 * ProjectFilter, so it must hold that type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlTypes;
using Calmelix.Core;
using Calmelix.Core.Controls;
using RTF = System.Windows.Forms.RichTextBox;



namespace Calmelix.Modules.Project.Controls
{
	public class CSProjectFilter2 : CSFilter
	{

		#region Private variables

		
		private System.ComponentModel.IContainer components;

		#endregion
		#region Constructor - Destruktor
		public CSProjectFilter2()
		{
			InitializeComponent();
			// InitializeComponent runs outside the try block, so only failures in the pool and
			// client-view lookups are caught here.
			try
			{
				// The type key matches the one ProjectManager uses when it removes temporary
				// filters on closing.
				filterType = "PROJECT_FILTER";
				filters = Calmelix.Core.DataPool.Instance.ProjectFilters;
				clientViews = Calmelix.Core.ClientViews.Instance.GetClientViews(ClientViewType.Project);
			}
			catch (Exception e)
			{
				// Errors are handled only when a main form exists, for example not while the
				// control is being designed.
				if (MainForm.Instance!=null)
					Calmelix.Core.Log.Instance.HandleException(e);
			}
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
		#endregion

		#region FilterChanged
		protected override void FilterChanged()
		{
			base.FilterChanged();
			
			// Both handlers are detached while the selector is filled from the filter, so setting
			// these values does not raise the change events and write back into the filter.
			this.projectSelector.ComboBoxProjectFilter_SelectedIndexChanged -= new System.EventHandler(base.projectSelector_ProjectFilter_SelectedIndexChanged);
			this.projectSelector.ComboBoxMethod_SelectedIndexChanged -= new System.EventHandler(this.projectSelector_Method_SelectedIndexChanged);

			projectSelector.ComboBoxMethod_SelectedValue = ((ProjectFilter)filter).ProjectHierarchyMethod;
			projectSelector.FilterCondition = filter.GetCondition("PROJECT_ID");

			this.projectSelector.ComboBoxMethod_SelectedIndexChanged += new System.EventHandler(this.projectSelector_Method_SelectedIndexChanged);
			this.projectSelector.ComboBoxProjectFilter_SelectedIndexChanged += new System.EventHandler(base.projectSelector_ProjectFilter_SelectedIndexChanged);

		}
		#endregion


		#region ProjectSelector events

		protected override void projectSelector_Method_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The base handling runs first. Then the selected value, converted to int, becomes the
			// filter's ProjectHierarchyMethod, the reverse of what FilterChanged copies out.
			base.projectSelector_Method_SelectedIndexChanged (sender, e);
			((ProjectFilter)filter).ProjectHierarchyMethod = Convert.ToInt32(projectSelector.ComboBoxMethod_SelectedValue);
		}
		#endregion
	
		/// <summary>
		/// Only names and a few properties are set here, on controls the base class declares.
		/// ResumeLayout(false) resumes layout without forcing an immediate layout pass.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelSelector.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxBasicData.SuspendLayout();
			this.groupBoxResult.SuspendLayout();
			this.panelLockedFilterDesc.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSelector
			// 
			this.panelSelector.Name = "panelSelector";
			// 
			// projectSelector
			// 
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.Filter;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.TreeView_BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(252)))), ((int)(((byte)(200)))));
			this.projectSelector.TreeView_Enabled = true;
			// 
			// splitter
			// 
			this.splitter.Name = "splitter";
			// 
			// panelHeader
			// 
			this.panelHeader.Name = "panelHeader";
			// 
			// groupBoxBasicData
			// 
			this.groupBoxBasicData.Name = "groupBoxBasicData";
			// 
			// labelClientView
			// 
			this.labelClientView.Name = "labelClientView";
			// 
			// comboBoxCreatorEmployee
			// 
			this.comboBoxCreatorEmployee.Name = "comboBoxCreatorEmployee";
			// 
			// textBoxName
			// 
			this.textBoxName.Name = "textBoxName";
			// 
			// labelName
			// 
			this.labelName.Name = "labelName";
			// 
			// labelCreatorEmployee
			// 
			this.labelCreatorEmployee.Name = "labelCreatorEmployee";
			// 
			// comboBoxClientView
			// 
			this.comboBoxClientView.Name = "comboBoxClientView";
			this.comboBoxClientView.Size = new System.Drawing.Size(408, 21);
			// 
			// groupBoxResult
			// 
			this.groupBoxResult.Name = "groupBoxResult";
			this.groupBoxResult.Visible = false;
			// 
			// buttonResult
			// 
			this.buttonResult.Name = "buttonResult";
			// 
			// conditionList
			// 
			this.conditionList.Name = "conditionList";
			// 
			// panelLockedFilterDesc
			// 
			this.panelLockedFilterDesc.Name = "panelLockedFilter";
			// 
			// richTextBoxFilterDescription
			// 
			this.richTextBoxFilterDescription.Name = "richTextBoxFilterDescription";
			// 
			// buttonUnLockFilter
			// 
			this.buttonUnLockFilter.Name = "buttonUnLockFilter";
			// 
			// CSProjectFilter2
			// 
			this.Name = "CSProjectFilter2";
			this.panelSelector.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.groupBoxBasicData.ResumeLayout(false);
			this.groupBoxResult.ResumeLayout(false);
			this.panelLockedFilterDesc.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
