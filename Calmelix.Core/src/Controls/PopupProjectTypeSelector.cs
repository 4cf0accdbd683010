/*
 * Lets the user tick project types from a comma-separated list of codes. OnLoad splits
 * SelectableProjectTypes into list items, shows each by the name it has in the DataPool's
 * PROJECT_TYPES table, and ticks those found in SelectedProjectTypes. OK rebuilds
 * SelectedProjectTypes from the ticked items' ids, joined by commas. Cancel leaves the string as
 * it was. StartPosition is Manual, so the caller places the dialog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Small modal list of the selectable project types with a check box each. The types are
	/// comma separated codes ("BANK_ACCOUNT,NORMAL"); SelectedProjectTypes holds the ticked ones,
	/// in the order of SelectableProjectTypes, once the user confirms with OK.
	/// </summary>
	public class PopupProjectTypeSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox checkedListBoxTypes;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Both lists are never null; the setters turn null into an empty string.
		/// </summary>
		private string selectableProjectTypes = string.Empty;
		private string selectedProjectTypes = string.Empty;

		public PopupProjectTypeSelector()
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

		public string SelectableProjectTypes
		{
			get { return selectableProjectTypes; }
			set { selectableProjectTypes = value == null ? string.Empty : value; }
		}

		public string SelectedProjectTypes
		{
			get { return selectedProjectTypes; }
			set { selectedProjectTypes = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// One item per selectable type, shown by its PROJECT_TYPE_NAME from the DataPool where it
		/// has one, ticked when the type is among the selected ones.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Spaces are dropped and the list is wrapped in commas so the search matches whole
			// codes only. With 'BANK_ACCOUNT, NORMAL' selected, this gives
			// ',BANK_ACCOUNT,NORMAL,', which contains ',NORMAL,' but not ',NORM,'.
			string selected = "," + selectedProjectTypes.Replace(" ", string.Empty) + ",";

			// Cleared first, so showing the dialog again does not duplicate the items.
			checkedListBoxTypes.Items.Clear();
			foreach (string type in selectableProjectTypes.Split(','))
			{
				// Codes are trimmed and empty entries skipped, so 'A,,B ' yields the items A and
				// B.
				string projectType = type.Trim();
				if (projectType.Length == 0)
				{
					continue;
				}
				// The item keeps the code as its id, the value OK reads back, and shows the
				// looked-up name.
				checkedListBoxTypes.Items.Add(new ComboBoxImageItem(projectType, GetProjectTypeName(projectType), -1, string.Empty), selected.IndexOf("," + projectType + ",") >= 0);
			}
		}

		private static string GetProjectTypeName(string projectType)
		{
			try
			{
				// Rows.Find needs a primary key on PROJECT_TYPES. Any failure, such as a missing
				// pool or table, falls through to the code itself.
				DataRow row = DataPool.Instance.ProjectTypes.Tables["PROJECT_TYPES"].Rows.Find(projectType);
				if (row != null)
				{
					return row["PROJECT_TYPE_NAME"].ToString();
				}
			}
			catch
			{
			}
			// A type with no row in the table is shown by its code.
			return projectType;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			string types = string.Empty;
			foreach (ComboBoxImageItem item in checkedListBoxTypes.CheckedItems)
			{
				// CheckedItems keeps list order, so the result follows SelectableProjectTypes.
				// With A and C ticked out of A,B,C it is 'A,C'; with nothing ticked it is empty.
				types += (types.Length == 0 ? string.Empty : ",") + item.ItemID.ToString();
			}
			selectedProjectTypes = types;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.checkedListBoxTypes = new System.Windows.Forms.CheckedListBox();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkedListBoxTypes
			// 
			this.checkedListBoxTypes.CheckOnClick = true;
			this.checkedListBoxTypes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkedListBoxTypes.Location = new System.Drawing.Point(0, 0);
			this.checkedListBoxTypes.Name = "checkedListBoxTypes";
			this.checkedListBoxTypes.Size = new System.Drawing.Size(176, 124);
			this.checkedListBoxTypes.TabIndex = 0;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonOK);
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 124);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(176, 32);
			this.panelButtons.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(14, 5);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(95, 5);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// PopupProjectTypeSelector
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(176, 156);
			this.Controls.Add(this.checkedListBoxTypes);
			this.Controls.Add(this.panelButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PopupProjectTypeSelector";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Folder types";
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
