using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Lists the companies the user sees (DataPool COMPANIES), one node per company with its row in
	/// Tag, and reports which ones are ticked. Both modes list the same companies: the COMPANIES
	/// rows carry no owner or former-company mark to tell them apart.
	/// </summary>
	public class CSCompanySelector : System.Windows.Forms.UserControl
	{
		#region Designer fields

		private System.Windows.Forms.GroupBox groupBoxCompanies;
		private System.Windows.Forms.TreeView treeView;
		private System.ComponentModel.IContainer components = null;

		#endregion

		public event TreeViewEventHandler AfterCheck;

		private Modes mode = Modes.Multiselect_CompaniesWithOwnerCompanyRoots;
		private ArrayList checkedCompanyIds = new ArrayList();
		/// <summary>
		/// True while the ticks are set by code; AfterCheck is then not passed on.
		/// </summary>
		private bool populating = false;

		public CSCompanySelector()
		{
			InitializeComponent();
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
			set { mode = value; }
		}

		public string Title
		{
			get { return groupBoxCompanies.Text; }
			set { groupBoxCompanies.Text = value; }
		}

		public bool CheckBoxes
		{
			get { return treeView.CheckBoxes; }
			set { treeView.CheckBoxes = value; }
		}

		/// <summary>
		/// COMPANY_IDs (as text) of the ticked companies; each read returns a new list. Setting
		/// ticks exactly the listed companies, without AfterCheck; before Requery the list is kept
		/// and applied when the companies are loaded.
		/// </summary>
		public ArrayList CheckedCompanyIds
		{
			get
			{
				if (treeView.Nodes.Count == 0)
				{
					return new ArrayList(checkedCompanyIds);
				}
				ArrayList ids = new ArrayList();
				foreach (TreeNode node in treeView.Nodes)
				{
					if (node.Checked)
					{
						ids.Add(((DataRow)node.Tag)["COMPANY_ID"].ToString());
					}
				}
				return ids;
			}
			set
			{
				checkedCompanyIds = new ArrayList();
				if (value != null)
				{
					foreach (object id in value)
					{
						checkedCompanyIds.Add(Convert.ToString(id));
					}
				}
				SetCheckedCompanyIds();
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Reloads the list from the DataPool. The ticks are kept by company id.
		/// </summary>
		public void Requery()
		{
			try
			{
				if (treeView.Nodes.Count > 0)
				{
					checkedCompanyIds = this.CheckedCompanyIds;
				}

				treeView.BeginUpdate();
				try
				{
					treeView.Nodes.Clear();
					foreach (DataRow row in DataPool.Instance.Companies.Tables["COMPANIES"].Rows)
					{
						TreeNode node = new TreeNode(row["COMPANY_NAME"].ToString());
						node.Tag = row;
						treeView.Nodes.Add(node);
					}
				}
				finally
				{
					treeView.EndUpdate();
				}

				SetCheckedCompanyIds();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		#endregion

		private void SetCheckedCompanyIds()
		{
			populating = true;
			try
			{
				foreach (TreeNode node in treeView.Nodes)
				{
					bool check = checkedCompanyIds.Contains(((DataRow)node.Tag)["COMPANY_ID"].ToString());
					if (node.Checked != check)
					{
						node.Checked = check;
					}
				}
			}
			finally
			{
				populating = false;
			}
		}

		private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (!populating && AfterCheck != null)
			{
				AfterCheck(this, e);
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.groupBoxCompanies = new System.Windows.Forms.GroupBox();
			this.treeView = new System.Windows.Forms.TreeView();
			this.groupBoxCompanies.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxCompanies
			// 
			this.groupBoxCompanies.Controls.Add(this.treeView);
			this.groupBoxCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxCompanies.Location = new System.Drawing.Point(0, 0);
			this.groupBoxCompanies.Name = "groupBoxCompanies";
			this.groupBoxCompanies.Size = new System.Drawing.Size(300, 500);
			this.groupBoxCompanies.TabIndex = 0;
			this.groupBoxCompanies.TabStop = false;
			this.groupBoxCompanies.Text = "Companies";
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.Location = new System.Drawing.Point(3, 16);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(294, 481);
			this.treeView.TabIndex = 0;
			this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
			// 
			// CSCompanySelector
			// 
			this.Controls.Add(this.groupBoxCompanies);
			this.Name = "CSCompanySelector";
			this.Size = new System.Drawing.Size(300, 500);
			this.groupBoxCompanies.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public enum Modes
		{
			Multiselect_CompaniesWithOwnerCompanyRoots,
			RemoveFormerCompanies
		}
	}
}
