/*
 * Fills a tree view with one flat node per row of the DataPool's EMPLOYEES table when the control
 * loads. Each node shows EMPLOYEE_NAME and keeps its DataRow in Tag, so callers read the selected
 * employee from the node. Title and CheckBoxes pass straight through to the group box and the
 * tree; Mode is only kept in a field here.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Lists the employees of the DataPool (EMPLOYEES), one node per employee with its row in Tag.
	/// The list is loaded when the control is first shown at run time.
	/// </summary>
	public class CSEmployeeSelector : System.Windows.Forms.UserControl
	{
		#region Designer fields

		private System.Windows.Forms.GroupBox groupBoxEmployees;
		private System.Windows.Forms.TreeView treeView;
		private System.ComponentModel.IContainer components = null;

		#endregion

		private Modes mode = Modes.EmployeeSingleSelect;

		public CSEmployeeSelector()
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

		public Modes Mode
		{
			get { return mode; }
			set { mode = value; }
		}

		public string Title
		{
			get { return groupBoxEmployees.Text; }
			set { groupBoxEmployees.Text = value; }
		}

		public bool CheckBoxes
		{
			get { return treeView.CheckBoxes; }
			set { treeView.CheckBoxes = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Without a MainForm or DataPool instance, as in the designer, the tree is left as it
			// is.
			if (MainForm.Instance == null || DataPool.Instance == null)
			{
				return;
			}
			try
			{
				// BeginUpdate holds repainting while nodes are added; EndUpdate in finally resumes
				// it even when the load fails.
				treeView.BeginUpdate();
				// Clearing first keeps a repeated load from duplicating the employees.
				treeView.Nodes.Clear();
				foreach (DataRow row in DataPool.Instance.Employees.Tables["EMPLOYEES"].Rows)
				{
					TreeNode node = new TreeNode(row["EMPLOYEE_NAME"].ToString());
					node.Tag = row;
					treeView.Nodes.Add(node);
				}
			}
			catch (Exception ex)
			{
				// A failure is logged, and the nodes added before it stay in the tree.
				Log.Instance.HandleException(ex);
			}
			finally
			{
				treeView.EndUpdate();
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.groupBoxEmployees = new System.Windows.Forms.GroupBox();
			this.treeView = new System.Windows.Forms.TreeView();
			this.groupBoxEmployees.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxEmployees
			// 
			this.groupBoxEmployees.Controls.Add(this.treeView);
			this.groupBoxEmployees.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxEmployees.Location = new System.Drawing.Point(0, 0);
			this.groupBoxEmployees.Name = "groupBoxEmployees";
			this.groupBoxEmployees.Size = new System.Drawing.Size(236, 496);
			this.groupBoxEmployees.TabIndex = 0;
			this.groupBoxEmployees.TabStop = false;
			this.groupBoxEmployees.Text = "Employees";
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.Location = new System.Drawing.Point(3, 16);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(230, 477);
			this.treeView.TabIndex = 0;
			// 
			// CSEmployeeSelector
			// 
			this.Controls.Add(this.groupBoxEmployees);
			this.Name = "CSEmployeeSelector";
			this.Size = new System.Drawing.Size(236, 496);
			this.groupBoxEmployees.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public enum Modes
		{
			EmployeeSingleSelect
		}
	}
}
