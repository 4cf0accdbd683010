/*
 * Shows each bill status with its BSLS right for the impersonated employee as a flat, optionally
 * checkable list of tree nodes inside a group box. RequeryBSLSRights sets the employee view
 * parameter, runs the "BSLS_RIGHTS" client-info query through the shared data adapter and rebuilds
 * the nodes. CheckedStatusIds reads the BILL_STATUS values of the checked nodes each time it is
 * read, so RequeryBSLSRights must run first for it to return anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Calmelix.Core;

namespace Calmelix.Core.Controls {
	public class CSStatusSelector : System.Windows.Forms.UserControl {
		#region Designer Sugerem

		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.GroupBox groupbox;
		private System.Windows.Forms.TreeView treeView;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Public Properties - Controls
		public bool CheckBoxes {
			get { return this.treeView.CheckBoxes; }
			set { this.treeView.CheckBoxes = value; }
		}
		#endregion
		#region Public Properties - Data

		ClientInfo clientInfo;

		DataSet datasetStatii = new DataSet();

		/// <summary>
		/// Reading CheckedStatusIds clears and refills this same list instance, so a reference kept
		/// from an earlier read changes too.
		/// </summary>
		ArrayList checkedStatusIds = new ArrayList();

		public ArrayList CheckedStatusIds {
			get {
				GetCheckedStatusIds();
				return checkedStatusIds;
			}
		}
		#endregion

		#region Constructor & Data Initialize
		public CSStatusSelector() {
			InitializeComponent();
		}

		public void RequeryBSLSRights() {
			try {
				clientInfo = ClientInfos.Instance.ClientInfoCollection["BSLS_RIGHTS"];

				DataLayer.Instance.SetViewParam("VP_EMPLOYEE_ALL_BSLS_RIGHTS", "EMPLOYEE_ID", Settings.Instance.ImpersonatedEmployeeId);

				DataSet fetched = new DataSet();

				// The query text joins the select, data-source and order-by parts, and the filled
				// table is named after the data source so PopulateBSLSRights can find it.
				DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
				DataLayer.Instance.DataAdapter.Fill(fetched, clientInfo.DataSource);
				// The data is replaced only after Fill succeeds, so on failure the previous rows
				// and nodes stay in place and Log reports the exception.
				datasetStatii = fetched;

				PopulateBSLSRights();
			}
			catch ( Exception ex ) {
				Log.Instance.HandleException(ex);
			}
		}

		private void PopulateBSLSRights() {
			this.treeView.BeginUpdate();
			this.treeView.Nodes.Clear();

			TreeNode treeNode;
			foreach ( DataRow row in datasetStatii.Tables[clientInfo.DataSource].Rows ) {
				// The node text is the status name followed by the right in brackets, with image 0
				// in both states. The row is stored in Tag so GetCheckedStatusIds can read
				// BILL_STATUS back from it.
				treeNode = new TreeNode(string.Format("{0} - [{1}]", row["BILL_STATUS_NAME"], row["BSLS_RIGHT"]), 0, 0);
				treeNode.Tag = row;

				this.treeView.Nodes.Add(treeNode);
			}

			this.treeView.EndUpdate();
		}

		private void GetCheckedStatusIds() {
			checkedStatusIds.Clear();

			foreach ( TreeNode node in this.treeView.Nodes ) {
				if ( node.Checked )
					checkedStatusIds.Add(((DataRow)node.Tag)["BILL_STATUS"]);
			}
		}
		#endregion

		#region Designer
		private void InitializeComponent() {

			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CSStatusSelector));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.groupbox = new System.Windows.Forms.GroupBox();
			this.treeView = new System.Windows.Forms.TreeView();
			this.groupbox.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// groupbox
			//         
			this.groupbox.BackColor = System.Drawing.Color.Transparent;
			this.groupbox.Controls.Add(this.treeView);
			this.groupbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupbox.Location = new System.Drawing.Point(0, 0);
			this.groupbox.Name = "groupbox";
			this.groupbox.Size = new System.Drawing.Size(300, 300);
			this.groupbox.TabIndex = 0;
			this.groupbox.TabStop = false;
			this.groupbox.Text = "Státusz";
			// 
			// treeView
			//         
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(3, 16);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(294, 281);
			this.treeView.TabIndex = 0;
			// 
			// CSStatusSelector
			//         
			this.Controls.Add(this.groupbox);
			this.Name = "CSStatusSelector";
			this.Size = new System.Drawing.Size(300, 300);
			this.groupbox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
