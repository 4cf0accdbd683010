/*
 * Binds one folder row to its controls through the BindingMap list, which the base view uses to
 * move values between row and controls. CAN_CONTAIN_BILLS holds "Y"/"N" text, so the checkbox is
 * synchronised by hand in both directions. Editing the name copies it into PROJECT_NAME and raises
 * ProjectLastNameChanged. New rows get defaults and are placed under the current folder. The type
 * and status combos are filled the first time a view is set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Project.Controls
{
	/// <summary>
	/// The property sheet of one folder (a row of the folder manager's "folders" table): name,
	/// type, status, whether it may hold invoices, theme, remark and the ten attributes.
	/// </summary>
	public class CSProjectPropertyView : CSViewBase
	{
		/// <summary>
		/// Raised after the folder's name was edited here, so the tree can rename its node.
		/// </summary>
		public event EventHandler ProjectLastNameChanged;

		private System.ComponentModel.IContainer components = null;
		private GroupBox groupboxProject;
		private Label labelProjectLastName;
		private TextBox textboxProjectLastName;
		private Label labelProjectType;
		private ComboBox comboboxProjectType;
		private Label labelProjectStatus;
		private ComboBox comboboxProjectStatus;
		private CheckBox checkboxCanContainBills;
		private Label labelTheme;
		private TextBox textboxTheme;
		private Label labelRemark;
		private TextBox textboxRemark;
		private GroupBox groupboxAttributes;
		/// <summary>
		/// Created in InitializeComponent. Box i is bound to PROJECT_ATTR_(i+1), so index 0 holds
		/// PROJECT_ATTR_1 and index 9 holds PROJECT_ATTR_10.
		/// </summary>
		private TextBox[] textboxAttributes = new TextBox[10];

		public CSProjectPropertyView()
		{
			try
			{
				InitializeComponent();

				// The checkbox has no map here because its column holds "Y"/"N" text, not a bool.
				bindings.Add(new BindingMap(textboxProjectLastName, "Text", "PROJECT_LAST_NAME"));
				bindings.Add(new BindingMap(comboboxProjectType, "SelectedValue", "PROJECT_TYPE"));
				bindings.Add(new BindingMap(comboboxProjectStatus, "SelectedValue", "PROJECT_STATUS_ID"));
				bindings.Add(new BindingMap(textboxTheme, "Text", "THEME"));
				bindings.Add(new BindingMap(textboxRemark, "Text", "REMARK"));
				for (int i = 0; i < textboxAttributes.Length; i++)
					bindings.Add(new BindingMap(textboxAttributes[i], "Text", "PROJECT_ATTR_" + (i + 1)));
			}
			catch (Exception e)
			{
				// Exceptions are reported only when MainForm.Instance exists, and are otherwise
				// ignored.
				if (MainForm.Instance != null)
					Log.Instance.HandleException(e);
			}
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
		/// The lists of the two combos are filled before the controls are bound to the view.
		/// </summary>
		public override DataView DataView
		{
			get { return dataview; }
			set
			{
				// A null DataSource on the status combo marks the first call, so the lists are
				// filled once. A null view skips the filling but is still passed to the base.
				if (value != null && comboboxProjectStatus.DataSource == null)
				{
					comboboxProjectType.DataSource = DataPool.Instance.ProjectTypes.Tables["PROJECT_TYPES"];
					comboboxProjectType.DisplayMember = "PROJECT_TYPE_NAME";
					comboboxProjectType.ValueMember = "PROJECT_TYPE";
					comboboxProjectStatus.DataSource = DataPool.Instance.ProjectStatii.Tables["PROJECT_STATII"];
					comboboxProjectStatus.DisplayMember = "PROJECT_STATUS";
					comboboxProjectStatus.ValueMember = "PROJECT_STATUS_ID";
				}
				// Set after the combos have their lists, so the SelectedValue bindings can find
				// their values.
				base.DataView = value;
			}
		}

		/// <summary>
		/// A new folder goes under the current one, with the defaults of the folder list's new rows.
		/// </summary>
		protected override void InitializeNewRow(DataRow newRow)
		{
			// The folder current at the time of New becomes the parent.
			DataRow parentRow = CurrentRow;
			// The invariant format keeps the slashes and colons of the timestamp regardless of the
			// user's culture.
			string projectName = Log.Instance.GetClientMessage("Új Folder - ") + DateTime.Now.ToString("yyyy/MM/dd - HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
			newRow["PROJECT_LAST_NAME"] = projectName;
			newRow["PROJECT_NAME"] = projectName;
			// Without a current folder, the new folder is top level in the current company.
			// Otherwise it inherits the parent's company.
			newRow["PARENT_LINK_PROJECT_ID"] = parentRow == null ? DBNull.Value : parentRow["PROJECT_ID"];
			newRow["COMPANY_ID"] = parentRow == null ? (object)Settings.Instance.CurrentCompanyId : parentRow["COMPANY_ID"];
			newRow["PROJECT_STATUS_ID"] = 1;
			newRow["PLS_RIGHT"] = "PLS_ADMIN";
			newRow["CAN_CONTAIN_BILLS"] = "Y";
			newRow["PROJECT_TYPE"] = "NORMAL";
			base.InitializeNewRow(newRow);
		}

		protected override void OnPosition_Changed(object sender, EventArgs e)
		{
			// Without a folder there is nothing to edit.
			Visible = dataview != null && dataview.Count != 0;
		}

		protected override void OnManualBinding_DataToControl(object sender, EventArgs e)
		{
			// The base fills the bound controls first. Any value other than "Y", DBNull included,
			// shows the checkbox unchecked.
			base.OnManualBinding_DataToControl(sender, e);
			DataRow row = CurrentRow;
			if (row != null)
			{
				checkboxCanContainBills.Checked = row["CAN_CONTAIN_BILLS"].ToString() == "Y";
				// The type is given when the folder is made; afterwards it stays.
				comboboxProjectType.Enabled = row.RowState == DataRowState.Added || row.RowState == DataRowState.Detached;
			}
		}

		private void checkboxCanContainBills_CheckedChanged(object sender, EventArgs e)
		{
			DataRow row = CurrentRow;
			// Skipped while the view loads data into the controls, so only user changes write "Y"
			// or "N".
			if (!OnManualBinding_DataToControl_Run && row != null)
			{
				row["CAN_CONTAIN_BILLS"] = checkboxCanContainBills.Checked ? "Y" : "N";
			}
		}

		private void textboxProjectLastName_Validated(object sender, EventArgs e)
		{
			DataRow row = CurrentRow;
			// Skipped while IsbeingPosition_Changing is set.
			if (row != null && !IsbeingPosition_Changing)
			{
				// Pushes the textbox value into PROJECT_LAST_NAME before it is copied. Without
				// this, PROJECT_NAME would get the old name.
				BindingManager.EndCurrentEdit();
				// The full name shown in lists follows the new last name.
				row["PROJECT_NAME"] = row["PROJECT_LAST_NAME"];
				if (ProjectLastNameChanged != null)
					ProjectLastNameChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The attribute boxes form two columns of five: i / 5 picks the column, 340 px apart, and
		/// i % 5 picks the row, 28 px apart. For example, i = 7 puts its label in column 1, row 2,
		/// at (348, 80).
		/// </summary>
		private void InitializeComponent()
		{
			this.groupboxProject = new System.Windows.Forms.GroupBox();
			this.labelProjectLastName = new System.Windows.Forms.Label();
			this.textboxProjectLastName = new System.Windows.Forms.TextBox();
			this.labelProjectType = new System.Windows.Forms.Label();
			this.comboboxProjectType = new System.Windows.Forms.ComboBox();
			this.labelProjectStatus = new System.Windows.Forms.Label();
			this.comboboxProjectStatus = new System.Windows.Forms.ComboBox();
			this.checkboxCanContainBills = new System.Windows.Forms.CheckBox();
			this.labelTheme = new System.Windows.Forms.Label();
			this.textboxTheme = new System.Windows.Forms.TextBox();
			this.labelRemark = new System.Windows.Forms.Label();
			this.textboxRemark = new System.Windows.Forms.TextBox();
			this.groupboxAttributes = new System.Windows.Forms.GroupBox();
			this.groupboxProject.SuspendLayout();
			this.groupboxAttributes.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupboxProject
			// 
			this.groupboxProject.Controls.Add(this.labelProjectLastName);
			this.groupboxProject.Controls.Add(this.textboxProjectLastName);
			this.groupboxProject.Controls.Add(this.labelProjectType);
			this.groupboxProject.Controls.Add(this.comboboxProjectType);
			this.groupboxProject.Controls.Add(this.labelProjectStatus);
			this.groupboxProject.Controls.Add(this.comboboxProjectStatus);
			this.groupboxProject.Controls.Add(this.checkboxCanContainBills);
			this.groupboxProject.Controls.Add(this.labelTheme);
			this.groupboxProject.Controls.Add(this.textboxTheme);
			this.groupboxProject.Controls.Add(this.labelRemark);
			this.groupboxProject.Controls.Add(this.textboxRemark);
			this.groupboxProject.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupboxProject.Location = new System.Drawing.Point(0, 0);
			this.groupboxProject.Name = "groupboxProject";
			this.groupboxProject.Size = new System.Drawing.Size(698, 232);
			this.groupboxProject.TabIndex = 0;
			this.groupboxProject.TabStop = false;
			this.groupboxProject.Text = "Folder";
			// 
			// labelProjectLastName
			// 
			this.labelProjectLastName.Location = new System.Drawing.Point(8, 24);
			this.labelProjectLastName.Name = "labelProjectLastName";
			this.labelProjectLastName.Size = new System.Drawing.Size(120, 16);
			this.labelProjectLastName.Text = "Folder neve";
			// 
			// textboxProjectLastName
			// 
			this.textboxProjectLastName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textboxProjectLastName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.textboxProjectLastName.Location = new System.Drawing.Point(136, 21);
			this.textboxProjectLastName.Name = "textboxProjectLastName";
			this.textboxProjectLastName.Size = new System.Drawing.Size(550, 20);
			this.textboxProjectLastName.TabIndex = 1;
			this.textboxProjectLastName.Validated += new System.EventHandler(this.textboxProjectLastName_Validated);
			// 
			// labelProjectType
			// 
			this.labelProjectType.Location = new System.Drawing.Point(8, 52);
			this.labelProjectType.Name = "labelProjectType";
			this.labelProjectType.Size = new System.Drawing.Size(120, 16);
			this.labelProjectType.Text = "Típus";
			// 
			// comboboxProjectType
			// 
			this.comboboxProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxProjectType.Location = new System.Drawing.Point(136, 49);
			this.comboboxProjectType.Name = "comboboxProjectType";
			this.comboboxProjectType.Size = new System.Drawing.Size(220, 21);
			this.comboboxProjectType.TabIndex = 2;
			// 
			// labelProjectStatus
			// 
			this.labelProjectStatus.Location = new System.Drawing.Point(8, 80);
			this.labelProjectStatus.Name = "labelProjectStatus";
			this.labelProjectStatus.Size = new System.Drawing.Size(120, 16);
			this.labelProjectStatus.Text = "Státusz";
			// 
			// comboboxProjectStatus
			// 
			this.comboboxProjectStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxProjectStatus.Location = new System.Drawing.Point(136, 77);
			this.comboboxProjectStatus.Name = "comboboxProjectStatus";
			this.comboboxProjectStatus.Size = new System.Drawing.Size(220, 21);
			this.comboboxProjectStatus.TabIndex = 3;
			// 
			// checkboxCanContainBills
			// 
			this.checkboxCanContainBills.Location = new System.Drawing.Point(136, 104);
			this.checkboxCanContainBills.Name = "checkboxCanContainBills";
			this.checkboxCanContainBills.Size = new System.Drawing.Size(300, 20);
			this.checkboxCanContainBills.TabIndex = 4;
			this.checkboxCanContainBills.Text = "Számlákat tartalmazhat";
			this.checkboxCanContainBills.CheckedChanged += new System.EventHandler(this.checkboxCanContainBills_CheckedChanged);
			// 
			// labelTheme
			// 
			this.labelTheme.Location = new System.Drawing.Point(8, 133);
			this.labelTheme.Name = "labelTheme";
			this.labelTheme.Size = new System.Drawing.Size(120, 16);
			this.labelTheme.Text = "Téma";
			// 
			// textboxTheme
			// 
			this.textboxTheme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textboxTheme.Location = new System.Drawing.Point(136, 130);
			this.textboxTheme.Name = "textboxTheme";
			this.textboxTheme.Size = new System.Drawing.Size(550, 20);
			this.textboxTheme.TabIndex = 5;
			// 
			// labelRemark
			// 
			this.labelRemark.Location = new System.Drawing.Point(8, 161);
			this.labelRemark.Name = "labelRemark";
			this.labelRemark.Size = new System.Drawing.Size(120, 16);
			this.labelRemark.Text = "Megjegyzés";
			// 
			// textboxRemark
			// 
			this.textboxRemark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textboxRemark.Location = new System.Drawing.Point(136, 158);
			this.textboxRemark.Multiline = true;
			this.textboxRemark.Name = "textboxRemark";
			this.textboxRemark.Size = new System.Drawing.Size(550, 64);
			this.textboxRemark.TabIndex = 6;
			// 
			// groupboxAttributes
			// 
			this.groupboxAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupboxAttributes.Location = new System.Drawing.Point(0, 232);
			this.groupboxAttributes.Name = "groupboxAttributes";
			this.groupboxAttributes.Size = new System.Drawing.Size(698, 323);
			this.groupboxAttributes.TabIndex = 1;
			this.groupboxAttributes.TabStop = false;
			this.groupboxAttributes.Text = "Attribútumok";
			for (int i = 0; i < this.textboxAttributes.Length; i++)
			{
				Label labelAttribute = new System.Windows.Forms.Label();
				labelAttribute.Location = new System.Drawing.Point(8 + (i / 5) * 340, 24 + (i % 5) * 28);
				labelAttribute.Name = "labelAttribute" + (i + 1);
				labelAttribute.Size = new System.Drawing.Size(80, 16);
				labelAttribute.Text = "Attribútum " + (i + 1);
				this.textboxAttributes[i] = new System.Windows.Forms.TextBox();
				this.textboxAttributes[i].Location = new System.Drawing.Point(92 + (i / 5) * 340, 21 + (i % 5) * 28);
				this.textboxAttributes[i].Name = "textboxAttribute" + (i + 1);
				this.textboxAttributes[i].Size = new System.Drawing.Size(240, 20);
				this.textboxAttributes[i].TabIndex = 10 + i;
				this.groupboxAttributes.Controls.Add(labelAttribute);
				this.groupboxAttributes.Controls.Add(this.textboxAttributes[i]);
			}
			// 
			// CSProjectPropertyView
			// 
			this.Controls.Add(this.groupboxAttributes);
			this.Controls.Add(this.groupboxProject);
			this.Name = "CSProjectPropertyView";
			this.Size = new System.Drawing.Size(698, 555);
			this.groupboxProject.ResumeLayout(false);
			this.groupboxProject.PerformLayout();
			this.groupboxAttributes.ResumeLayout(false);
			this.groupboxAttributes.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
