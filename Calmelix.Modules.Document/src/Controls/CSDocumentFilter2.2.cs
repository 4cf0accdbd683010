/*
 * Edits the document filter and shows how many documents it matches, building on the shared filter
 * control. The constructor sets the filter type and loads the filter list and the filter client
 * views from shared singletons. FilterChanged copies the current DocumentFilter's hierarchy method
 * and PROJECT_ID condition into the project selector. It detaches the selector's handlers while
 * doing so. The method handler writes a new selection back into the filter, and the result button
 * asks the data layer for counts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Document.Controls
{
	/// <summary>
	/// Summary description for CSDocumentFilter.
	/// </summary>
	public class CSDocumentFilter2 :  Calmelix.Core.Controls.CSFilter
	{

		private System.Windows.Forms.TextBox textBoxCount;
		private System.Windows.Forms.Label labelCount;
		private System.ComponentModel.IContainer components;

		public CSDocumentFilter2()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Sets the Filter Type.
			this.filterType = "DOCUMENT_FILTER";

			// Any exception from either shared source is swallowed, so the control is still built
			// when they are unavailable.
			try
			{
				// Sets the filter and client view source.
				this.filters = DataPool.Instance.DocumentFilters;
				this.clientViews = ClientViews.Instance.GetClientViews(ClientViewType.Filter); 
			}
			catch 
			{
				// Do nothing.
			}
		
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

		protected override void  FilterChanged()
		{
			try {
				base.FilterChanged ();

				// *** Reset the value of the projectSelector
				projectSelector.ComboBoxProjectFilter_SelectedIndexChanged -=  new System.EventHandler(base.projectSelector_ProjectFilter_SelectedIndexChanged);
				// Both selector handlers are detached before the selector is loaded so that
				// setting its values does not fire them and write the same values back into the
				// filter; they are reattached afterwards in reverse order.
				projectSelector.ComboBoxMethod_SelectedIndexChanged -=  new System.EventHandler(this.projectSelector_Method_SelectedIndexChanged);
				// The cast assumes the current filter is a DocumentFilter; an invalid cast is
				// caught below and logged like any other failure.
				this.projectSelector.ComboBoxMethod_SelectedValue = ((DocumentFilter)filter).ProjectHierarchyMethod; 
				this.projectSelector.FilterCondition = filter.GetCondition("PROJECT_ID");
				projectSelector.ComboBoxMethod_SelectedIndexChanged +=  new System.EventHandler(this.projectSelector_Method_SelectedIndexChanged);
				projectSelector.ComboBoxProjectFilter_SelectedIndexChanged +=  new System.EventHandler(base.projectSelector_ProjectFilter_SelectedIndexChanged);
			}
			catch (Exception ex){
				Log.Instance.HandleException(ex);
			}
		}

		#region Event handlers

		protected override void projectSelector_Method_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The base handler runs first, then the selected method value is converted to an int
			// and stored on the filter.
			base.projectSelector_Method_SelectedIndexChanged (sender, e);
			((DocumentFilter)filter).ProjectHierarchyMethod = System.Convert.ToInt32(this.projectSelector.ComboBoxMethod_SelectedValue ); 
		}

		// Gets a result count.
		protected override void buttonResult_Click(object sender, System.EventArgs e)
		{
			base.buttonResult_Click (sender, e);
			double documentsTableCount, fileLinkRowCount, totalFileLenght, projectsCount;
			totalFileLenght = 0;

			try
			{
				Log.Instance.BeginJob("Document-00022651");
				// The filter is sent as its type plus its string form; only the document count is
				// shown, and the file link, total length and project counts are dropped.
				DataLayer.Instance.GetFilterResult(filter.FilterType, filter.ToString(), out documentsTableCount, out fileLinkRowCount, out totalFileLenght, out projectsCount);
				// "N00" formats with group separators and no decimals, so 12345 shows as "12,345"
				// under an English culture.
				textBoxCount.Text = documentsTableCount.ToString("N00");
			}
			catch (Exception ex){
				Log.Instance.HandleException(ex);

			}
			finally
			{
				// EndJob sits in finally so every BeginJob is paired, even when the query throws.
				Log.Instance.EndJob();
			}

			// The bubble is shown whether or not the count succeeded.
			MainForm.Instance.ShowBubble(this);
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
			this.groupBoxResult.SuspendLayout();
			// 
			// panelSelector
			// 
			this.panelSelector.Name = "panelSelector";
			// 
			// projectSelector
			// 
			this.projectSelector.Name = "projectSelector";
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
			this.labelClientView.Location = new System.Drawing.Point(104, 76);
			this.labelClientView.Name = "labelClientView";
			this.labelClientView.Size = new System.Drawing.Size(72, 16);
			// 
			// comboBoxCreatorEmployee
			// 
			this.comboBoxCreatorEmployee.Location = new System.Drawing.Point(176, 45);
			this.comboBoxCreatorEmployee.Name = "comboBoxCreatorEmployee";
			this.comboBoxCreatorEmployee.Size = new System.Drawing.Size(200, 21);
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(176, 16);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(200, 20);
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(104, 16);
			this.labelName.Name = "labelName";
			// 
			// labelCreatorEmployee
			// 
			this.labelCreatorEmployee.Location = new System.Drawing.Point(104, 48);
			this.labelCreatorEmployee.Name = "labelCreatorEmployee";
			// 
			// comboBoxClientView
			// 
			this.comboBoxClientView.Location = new System.Drawing.Point(176, 75);
			this.comboBoxClientView.Name = "comboBoxClientView";
			this.comboBoxClientView.Size = new System.Drawing.Size(200, 21);
			// 
			// groupBoxResult
			// 
			this.groupBoxResult.Controls.Add(this.textBoxCount);
			this.groupBoxResult.Controls.Add(this.labelCount);
			this.groupBoxResult.Name = "groupBoxResult";
			this.groupBoxResult.Controls.SetChildIndex(this.buttonResult, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.labelCount, 0);
			this.groupBoxResult.Controls.SetChildIndex(this.textBoxCount, 0);
			// 
			// buttonResult
			// 
			this.buttonResult.Name = "buttonResult";
			// 
			// panelLockedFilter
			// 
			this.panelLockedFilter.Name = "panelLockedFilter";
			// 
			// richTextBoxFilterDescription
			// 
			this.richTextBoxFilterDescription.Name = "richTextBoxFilterDescription";
			// 
			// buttonUnLockFilter
			// 
			this.buttonUnLockFilter.Name = "buttonUnLockFilter";
			// 
			// conditionList
			// 
			this.conditionList.Name = "conditionList";
			// 
			// textBoxCount
			// 
			this.textBoxCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCount.Location = new System.Drawing.Point(80, 32);
			this.textBoxCount.Name = "textBoxCount";
			this.textBoxCount.ReadOnly = true;
			this.textBoxCount.TabIndex = 13;
			this.textBoxCount.Text = "";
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
			this.groupBoxResult.ResumeLayout(false);

		}
		#endregion
	}
}
