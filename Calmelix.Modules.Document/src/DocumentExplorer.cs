/*
 * Browses documents by folder: a project tree on the left drives a document list, with the filter
 * tab removed. Tree selections and method changes store the chosen project id and name in shared
 * fields and requery the list tab. GetCurrentFilter turns those fields into a single PROJECT_ID
 * condition on one reused DocumentFilter and names it after the folder. If a requery after a tree
 * selection fails, the selection is cancelled and the previous id and name are restored.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Document
{
	public partial class DocumentExplorer : DocumentManagerForm
	{
        public DocumentExplorer()
        {
            try
            {
                InitializeComponent();

                // With both flags off, the list does not query on load or on index change; only
                // the tree handlers below requery it.
                RequeryOnLoad = false;
                RequeryOnSelectedIndexChanged = false;

                ComboBoxFilter_Visible = false;

                RemoveTab("filter");

                currentFilter = (DocumentFilter)Filter.New("DOCUMENT_FILTER", false);
                documentList.SelectedClinetView = "Initialize";
               
                SetClientUIProperties("DocumentExplorer", false);

                list.Text                   = Log.Instance.GetClientMessage("Document Explorer");
                this.Text                   = Log.Instance.GetClientMessage("Document Explorer");
                csProjectSelectorExplorer.Title = string.Empty;

                // The list stays hidden until the first tree selection, which makes it visible.
                documentList.Visible        = false;
               
                // The first node is selected only after the filter and list are set up.
                csProjectSelectorExplorer.SelectFirstNode();
            }
            catch(Exception ex)
            {
                // Log.Instance is checked for null because the error may happen before logging is
                // available.
                if (Log.Instance != null)
                {
                    Log.Instance.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        public override void LoadDataSet(object sender, EventArgs e)
        {
            base.LoadDataSet (sender, e);
        }

        #region PRIVATE MEMBERS

        /// <summary>
        /// projectID stays null until a node is chosen, and GetCurrentFilter returns null until
        /// then.
        /// </summary>
        DocumentFilter  currentFilter = null;
        object          projectID     = null;
        object          projectName;

        #endregion PRIVATE MEMBERS

        #region PROTECTED OVERRIDES

        public override Filter GetCurrentFilter() 
        {
            int projectID;

            try
            {
                if (this.currentFilter == null || this.projectID == null) return null;

                projectID = Convert.ToInt32 (this.projectID);

                // The same one-element list is passed as both arguments, so the condition matches
                // exactly this project id.
                currentFilter.SetListCondition ("PROJECT_ID", new ArrayList (new object[]{projectID}), new ArrayList (new object[]{projectID}), "N");
                currentFilter.ProjectHierarchyMethod = Convert.ToInt32 (csProjectSelectorExplorer.ComboBoxMethod_SelectedValue);
                // Example: folder "Invoices" with method 1 gives "'Invoices' folder and its
                // sub-folders". A null projectName throws here, and the catch returns null.
                currentFilter.FilterName = "'" + projectName.ToString () + "' folder";
                
                if (currentFilter.ProjectHierarchyMethod == 1)
                    currentFilter.FilterName += " and its sub-folders"; 

                currentFilter.DefaultClientView = documentList.SelectedClinetView;

                return currentFilter;
            }
            catch(Exception ex) 
            {
                // Whether or not the error is logged, null is returned.
                if (MainForm.Instance != null)
                {
                    Log.Instance.HandleException (ex);
                }

                return null;
            }
        }
        #endregion PROTECTED OVERRIDES

        #region ECVENT HANDLING

        private void csProjectSelector_BeforeSelect_ComboBoxMethod_SelectedIndexChanged (object sender, EventArgs e)
        {
            // The id comes from the selector rather than a node tag, and projectName is kept, so
            // the filter name still uses the last selected folder.
            projectID = csProjectSelectorExplorer.SelectedProjectId;
            InvokeMethod (Tabs("list"), TabBase.MethodType.Requery);

            // The title uses currentFilter.FilterName and is updated only when the requery
            // succeeded.
            if (io.requerySuccess)
                documentList.TitleText = "in " + currentFilter.FilterName;
        }

        private void csProjectSelector_BeforeSelect (object sender, TreeViewCancelEventArgs e)
        {
            // Previous values are kept so that a failed requery can roll them back.
            object previousID   = projectID;
            object previousName = projectName;

            // Each node's Tag must be a DataRow with PROJECT_ID and PROJECT_LAST_NAME columns;
            // otherwise the cast or column lookup throws.
            projectID = ((DataRow) e.Node.Tag)["PROJECT_ID"];
            documentList.InsertNewProjectID = projectID;
           
            projectName = ((DataRow) e.Node.Tag)["PROJECT_LAST_NAME"];
            
            InvokeMethod (Tabs("list"), TabBase.MethodType.Requery);

            if (!io.requerySuccess)
            {
                // Cancelling keeps the old node selected, and id, name and InsertNewProjectID are
                // reset to match it.
                e.Cancel = true;
                projectID = previousID;
                projectName = previousName;
                documentList.InsertNewProjectID = previousID;
            }
			else
				documentList.TitleText = "in " + currentFilter.FilterName;

			// The list becomes visible after the first attempt, whether or not it succeeded.
			documentList.Visible = true;
        }
        #endregion ECVENT HANDLING

    } // DocumentExplorer class
} // Calmelix.Modules.Document namespace
