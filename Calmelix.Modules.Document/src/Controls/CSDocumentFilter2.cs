/*
 * Edits a document filter on top of CSFilter and shows how many documents it matches. The
 * constructor fixes the filter type and loads the document filter list and document client views.
 * FilterChanged loads the selected filter's project-hierarchy method and PROJECT_ID condition into
 * the project selector. The method-change handler writes the chosen method back into the filter.
 * The result button queries the data layer and shows the document count.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Document.Controls
{
	public class CSDocumentFilter2 : CSFilter
	{
		private System.Windows.Forms.TextBox textBoxCount;
		private System.Windows.Forms.Label labelCount;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public CSDocumentFilter2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			filterType = "DOCUMENT_FILTER";

			// Any exception from either lookup is swallowed, so the control is still built, with
			// these fields left as they were.
			try
			{
				filters		= DataPool.Instance.DocumentFilters;
				clientViews	= ClientViews.Instance.GetClientViews(ClientViewType.Document);
			}
			catch
			{}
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


		#region PROTECTED OVERRIDES

		protected override void FilterChanged()
		{
			try
			{
				base.FilterChanged ();

				// workaround -- don't execute CSSelector events during editing of the filter properties
				projectSelector.ComboBoxProjectFilter_SelectedIndexChanged -= new EventHandler (base.projectSelector_ProjectFilter_SelectedIndexChanged);
				// The two handlers are attached again after the values are set, so later user
				// changes reach the filter once more.
				projectSelector.ComboBoxMethod_SelectedIndexChanged		   -= new EventHandler (projectSelector_Method_SelectedIndexChanged);

				// The cast assumes the current filter is a DocumentFilter; any other type throws
				// here and is sent to the log.
				projectSelector.ComboBoxMethod_SelectedValue = ((DocumentFilter)filter).ProjectHierarchyMethod;
				projectSelector.FilterCondition				 = filter.GetCondition("PROJECT_ID");	

				projectSelector.ComboBoxMethod_SelectedIndexChanged			+= new EventHandler (projectSelector_Method_SelectedIndexChanged);
				projectSelector.ComboBoxProjectFilter_SelectedIndexChanged  += new EventHandler (base.projectSelector_ProjectFilter_SelectedIndexChanged);
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
        protected override void projectSelector_Method_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The base handler runs first, then the selected value is stored as an int;
			// Convert.ToInt32 turns a null selection into 0.
			base.projectSelector_Method_SelectedIndexChanged (sender, e);
			((DocumentFilter)filter).ProjectHierarchyMethod = Convert.ToInt32(projectSelector.ComboBoxMethod_SelectedValue);
		}

		/// <summary>
		/// Shows the results of the current filter settings
		/// </summary>
		protected override void buttonResult_Click(object sender, EventArgs e)
		{
			base.buttonResult_Click (sender, e);

			// Only docCount is displayed; the size and per-project counts are fetched but not used
			// here.
			double docCount, attDocCount, docCountByProject, attDocSize;
			attDocCount = 0d;
			try
			{
				// EndJob in the finally block closes this job on every path, including a failed
				// query.
				Log.Instance.BeginJob("Document-00022651");
				
				DataLayer.Instance.GetFilterResult(filter.FilterType, filter.ToString(), out docCount, out attDocSize, out attDocCount, out docCountByProject);

				// "N00" gives grouped digits and no decimals, e.g. 12345.0 becomes "12,345" under
				// a culture that groups with commas.
				textBoxCount.Text = docCount.ToString("N00");
			}
			catch (Exception ex) 
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}

			// The bubble help is shown even when the query failed.
			BubbleHelp.Show (this);
		}
		#endregion



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxCount = new System.Windows.Forms.TextBox();
			this.labelCount = new System.Windows.Forms.Label();
			this.panelSelector.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.groupBoxBasicData.SuspendLayout();
			this.groupBoxResult.SuspendLayout();
			this.panelLockedFilterDesc.SuspendLayout();
			this.SuspendLayout();
			// 
			// projectSelector
			// 
			this.projectSelector.TreeView_Enabled = true;
			// 
			// groupBoxResult
			// 
			this.groupBoxResult.Controls.Add(this.textBoxCount);
			this.groupBoxResult.Controls.Add(this.labelCount);
			this.groupBoxResult.Controls.SetChildIndex(this.buttonResult, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelCount, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxCount, 0);
			// 
			// toolTipCSFilter
			// 
			this.toolTipCSFilter.SetToolTip(this.buttonFavorite, "Favorite?");
			this.toolTipCSFilter.SetToolTip(this.buttonToDashboard, "Display on the Dashboard?");
			// 
			// textBoxCount
			// 
			this.textBoxCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCount.Location = new System.Drawing.Point(80, 32);
			this.textBoxCount.Name = "textBoxCount";
			this.textBoxCount.ReadOnly = true;
			this.textBoxCount.Size = new System.Drawing.Size(100, 20);
			this.textBoxCount.TabIndex = 13;
			// 
			// labelCount
			// 
			this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCount.Location = new System.Drawing.Point(80, 16);
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(100, 16);
			this.labelCount.TabIndex = 9;
			this.labelCount.Text = "Dokumentumok";
			// 
			// CSDocumentFilter2
			// 
			this.Name = "CSDocumentFilter2";
			this.panelSelector.ResumeLayout(false);
			this.panelHeader.ResumeLayout(false);
			this.groupBoxBasicData.ResumeLayout(false);
			this.groupBoxBasicData.PerformLayout();
			this.groupBoxResult.ResumeLayout(false);
			this.groupBoxResult.PerformLayout();
			this.panelLockedFilterDesc.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
