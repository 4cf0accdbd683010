using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Calmelix.Modules.Document.Controls;
using Calmelix.Core;
using System.Data;
using System.Data.SqlClient;

namespace Calmelix.Modules.Document
{
	/// <summary>
	/// Summary description for DocumentList.
	/// </summary>
	public class DocumentList : DocumentManagerForm
	{
		private System.ComponentModel.IContainer components;

		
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
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.panel1.SuspendLayout();
			this.filter.SuspendLayout();
			this.SuspendLayout();
			// 
			// documentFilter
			// 
			this.documentFilter.VisibleAndRemove = true;
			// 
			// DocumentList
			// 
			this.panel2.Controls.SetChildIndex(this.tabControl, 0);
			this.panel2.Controls.SetChildIndex(this.comboBoxFilter, 0);
			this.panel2.Controls.SetChildIndex(this.labelFilter, 0);
			this.panel2.Controls.SetChildIndex(this.buttonFavoriteList, 0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Name = "DocumentList";
			this.Text = "Document List";
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.filter.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public DocumentList()
		{
			InitializeComponent();

			//VisConf 
			documentList.UploadFoldersMode = CSDocumentList.UploadFoldersModeEnum.VisConf;

			// Requery is switched off while tabs are selected and removed, so these steps don't
			// trigger a load; it is switched back on below.
			RequeryOnSelectedIndexChanged = false;

			//the first select must come first
			SelectTab("list");

			//remove not usefull tabs
			RemoveTab("filter");
			RemoveTab("view");

			RequeryOnSelectedIndexChanged = true;
									
			SetClientUIProperties( "DocumentList", false );
						
			SelectTab("list");

			CustomizeControls();
		}

		//to get/set the attached BILL
		public DataRow AttachedBILL
		{
			get
			{
				// io is always created as a DocumentIO in the base constructor.
				return ((DocumentIO)io).attachedBILL;
			}
			set
			{
				((DocumentIO)io).attachedBILL = value;
				// The value must not be null and must have a BILL_GENERATED_SERIAL_NUMBER column,
				// or this throws.
				documentList.TitleText = "attached to invoice " + value["BILL_GENERATED_SERIAL_NUMBER"].ToString();
			}

		}


	}  
}
