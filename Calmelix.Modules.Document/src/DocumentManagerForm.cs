using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Calmelix.Modules.Document.Controls;
using Calmelix.Core;
using System.Data;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Document
{
	/// <summary>
	/// Summary description for DocumentManagerForm.
	/// </summary>
	public class DocumentManagerForm : Calmelix.Core.TabBase
	{
		#region forms controls
		private System.Windows.Forms.Panel panelSeparator;
		#endregion
		protected Calmelix.Modules.Document.Controls.CSDocumentList documentList;
		protected Calmelix.Modules.Document.Controls.CSDocumentFilter2 documentFilter;

		private System.ComponentModel.IContainer components;

		public DocumentManagerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			try
			{
				InitializeComponent();

				io = new DocumentIO();

				documentList.parentTabBase = this;
				RemoveTab("view");
				SelectTab("filter");
 
				documentFilter.parentTabBase = this;
				this.ComboBoxFilter_Visible = true;

				// The "documents" table schema comes from the DOCUMENTS/CORE client view, and
				// LoadDataSet looks the table up by that name.
				clientViews[ (int)tabs["view"] ] = ClientViews.Instance.ClientViewCollection["DOCUMENTS","CORE"];
				io.dataset.Tables.Add(clientViews[ (int)tabs["view"] ].GenerateDataTableSchema("documents"));
                
				io.dataset.Tables[0].DefaultView.Sort = "DOCUMENT_ID";
				dataSources[ (int)tabs["list"] ] = io.dataset;
				dataSources[ (int)tabs["filter"] ] = DataPool.Instance.DocumentFilters;
				documentList.DataSet = (DataSet)dataSources[ (int)tabs["list"] ];
				// The list tab gets no binding manager, while the filter tab binds to the shared
				// DocumentFilters pool.
				bindingManagers[(int)tabs["list"]] = null;
				bindingManagers[(int)tabs["filter"]] = documentFilter.BindingContext[ DataPool.Instance.DocumentFilters ];

				AddMethod( (int)tabs["list"] ,new EventHandler(LoadDataSet), MethodType.Requery);
				AddMethod( (int)tabs["list"], new EventHandler(FilterChanged), MethodType.FilterChanged);
				AddMethod( (int)tabs["list"], new EventHandler(SaveDataSet), MethodType.Save);
				AddMethod( (int)tabs["list"], new EventHandler(documentList.OnDelete), MethodType.Delete);
			
				ConnectFilterControl (this.documentFilter,this.documentList, "DOCUMENT_FILTER");

				SetClientUIProperties("DocumentManagerForm", false);			

			}
			catch(Exception ex)
			{
				// Exceptions are swallowed here, so the form can be left half set up, and they are
				// logged only when the main form exists.
				if (MainForm.Instance != null)
					Log.Instance.HandleException(ex);
			}
			finally{
				if (MainForm.Instance != null)
					Log.Instance.EndJob();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
	
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentManagerForm));
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.documentList = new Calmelix.Modules.Document.Controls.CSDocumentList();
            this.documentFilter = new Calmelix.Modules.Document.Controls.CSDocumentFilter2();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Controls.Add(this.documentList);
            this.list.Size = new System.Drawing.Size(736, 492);
            this.list.Text = "Dokumentum lista";
            this.list.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Size = new System.Drawing.Size(736, 492);
            this.view.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.labelFilter.Text = "Az Ön dokumentum szűröi -->";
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
            // filter
            // 
            this.filter.Controls.Add(this.documentFilter);
            this.filter.Text = "Aktív dokumentum szűrő";
            this.filter.UseVisualStyleBackColor = true;
            // 
            // panelSeparator
            // 
            this.panelSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSeparator.Location = new System.Drawing.Point(0, 0);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(750, 1);
            this.panelSeparator.TabIndex = 5;
            // 
            // documentList
            // 
            this.documentList.DataSet = null;
            this.documentList.DataTable = null;
            this.documentList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentList.InsertNewProjectID = null;
            this.documentList.Location = new System.Drawing.Point(0, 0);
            this.documentList.Name = "documentList";
            this.documentList.ProjectId = -1;
            this.documentList.ReadOnly = false;
            this.documentList.SelectedClinetView = null;
            this.documentList.Size = new System.Drawing.Size(736, 492);
            this.documentList.TabIndex = 9;
            // 
            // documentFilter
            // 
            this.documentFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentFilter.Filter = null;
            this.documentFilter.Location = new System.Drawing.Point(0, 0);
            this.documentFilter.Name = "documentFilter";
            this.documentFilter.Size = new System.Drawing.Size(736, 492);
            this.documentFilter.SplitterEnabled = true;
            this.documentFilter.SplitterPosition = 290;
            this.documentFilter.TabIndex = 2;
            this.documentFilter.VisibleAndRemove = true;
            // 
            // DocumentManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Controls.Add(this.panelSeparator);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DocumentManagerForm";
            this.Text = "Dokumentum Menedzser";
            this.Controls.SetChildIndex(this.panelWindowsButtons, 0);
            this.Controls.SetChildIndex(this.panelSeparator, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		protected override void OnSelectedIndexChanged()
		{
			// Pending edits are committed before the current filter is read, so its state includes
			// what the user just typed.
			documentFilter.FinishEditing();
			documentList.FinishEditing();

			Filter currentFilter = GetCurrentFilter();
			if ((currentFilter != null)&&(tabControl.SelectedTab != filter))
			{
				// Requeries only if the filter changed after the last requery and requerying on
				// tab switch is enabled.
				if ((currentFilter.LastModified > io.dataSet_LastRequeried)&&(RequeryOnSelectedIndexChanged))
					this.LoadDataSet(this, new EventArgs() );
			}
			base.OnSelectedIndexChanged();				
		}

		protected override bool OnTabBaseLoad()
		{
			if (RequeryOnLoad)
				InvokeMethod(Tabs(tabControl.SelectedTab.Name),MethodType.Requery);
			return true;
		}

		protected override bool OnTabBaseClosing()
		{
			if (this.saveOnClosing)
				SaveDataSet(this, new EventArgs());
			// Temporary filters are dropped only when the save did not cancel the close.
			if (!this.TabBaseClosingCancel)
				DataPool.Instance.RemoveTemporaryFilters("DOCUMENT_FILTER");
			return true;
		}

		protected override void FinishEditing()
		{
			documentFilter.FinishEditing();
			documentList.FinishEditing();
		}

		protected override void BeginInit()
		{
			documentList.BeginInit();
		}

		protected override void EndInit()
		{
			documentList.EndInit();
		}

		# region InvokableMethods

		public override void SaveDataSet(object sender, System.EventArgs e)
		{
			try
			{
				this.FinishEditing();
				// The save result decides whether a pending close is cancelled.
				TabBaseClosingCancel = io.SaveDataSet( TabBaseClosing );
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex, this);
				Log.Instance.EndJob();
			}
		}


		public override void LoadDataSet(object sender, System.EventArgs e)
		{
			try
			{
				// ExtendedProperties is a Hashtable, so the old entry must be removed first or Add
				// throws on the duplicate key.
				io.dataset.Tables["documents"].ExtendedProperties.Remove("FILTER");
				io.dataset.Tables["documents"].ExtendedProperties.Add("FILTER",this.GetCurrentFilter());

				this.FinishEditing();
				this.BeginInit();		  
				try
				{
					io.LoadDataSet(sender, e);
				}
				finally
				{
					// This runs in finally, so the list always leaves init state, even when
					// loading fails.
					this.EndInit();
				}
				BubbleHelp.Show( this );			
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}


		# endregion

		
	}
}
