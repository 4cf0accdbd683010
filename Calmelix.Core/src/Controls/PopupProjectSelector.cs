/*
 * Wraps a CSProjectSelector in a modal dialog. Before showing it, the caller sets
 * ProjectFilterDatapoolTableName and SelectedProjectId. OnLoad fills the tree with that filter and
 * selects the given id. OK copies the tree's selection back into selectedProjectId, which the
 * caller reads once ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Modal folder picker: a project tree of the projects DataPool gives for
	/// ProjectFilterDatapoolTableName (all projects when empty). SelectedProjectId is changed only
	/// when the user confirms with OK; Cancel leaves the id it was given.
	/// </summary>
	public class PopupProjectSelector : System.Windows.Forms.Form
	{
		private CSProjectSelector projectSelector;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Never null: the setter turns null into an empty string, which the summary says means all
		/// projects.
		/// </summary>
		private string projectFilterDatapoolTableName = string.Empty;
		/// <summary>
		/// Null until the caller sets it; passed to the tree on load and replaced only by OK.
		/// </summary>
		private object selectedProjectId = null;

		public PopupProjectSelector()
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

		/// <summary>
		/// The project type conditions passed to DataPool.GetProjects, e.g. "BANK_ACCOUNT,NORMAL".
		/// </summary>
		public string ProjectFilterDatapoolTableName
		{
			get { return projectFilterDatapoolTableName; }
			set { projectFilterDatapoolTableName = value == null ? string.Empty : value; }
		}

		public object SelectedProjectId
		{
			get { return selectedProjectId; }
			set { selectedProjectId = value; }
		}

		/// <summary>
		/// The tree is filled when the dialog opens, with the given folder selected.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				// The tree is filled first and the id is set afterwards, so the selection applies
				// to the folders just loaded.
				this.projectSelector.Requery(this.projectFilterDatapoolTableName);
				this.projectSelector.SelectedProjectId = this.selectedProjectId;
			}
			catch (Exception ex)
			{
				// A failure is logged and the dialog still opens, with whatever the tree holds.
				Log.Instance.HandleException(ex);
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Copied before the dialog closes, so the caller can read the tree's choice from
			// SelectedProjectId after ShowDialog returns.
			this.selectedProjectId = this.projectSelector.SelectedProjectId;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// AcceptButton and CancelButton map Enter and Escape to the two handlers; buttonCancel
		/// also carries DialogResult.Cancel itself.
		/// </summary>
		private void InitializeComponent()
		{
			this.projectSelector = new Calmelix.Core.Controls.CSProjectSelector();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// projectSelector
			// 
			this.projectSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectSelector.Location = new System.Drawing.Point(0, 0);
			this.projectSelector.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.Normal;
			this.projectSelector.Name = "projectSelector";
			this.projectSelector.Size = new System.Drawing.Size(312, 409);
			this.projectSelector.TabIndex = 0;
			this.projectSelector.Title = "Folders";
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonOK);
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 409);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(312, 36);
			this.panelButtons.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.Location = new System.Drawing.Point(148, 6);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(229, 6);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// PopupProjectSelector
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(312, 445);
			this.Controls.Add(this.projectSelector);
			this.Controls.Add(this.panelButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PopupProjectSelector";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select folder";
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
