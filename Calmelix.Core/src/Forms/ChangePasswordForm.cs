/*
 * Shows a modal dialog where the user types a new password twice. Both boxes mask input with
 * asterisks and force upper case. The OK button's click handler keeps the dialog open, after a
 * warning, until both boxes are filled and identical. Once the dialog returns OK, the caller reads
 * the result through Password.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Summary description for ChangePasswordForm.
	/// </summary>
	public class ChangePasswordForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelPassword1;
		private System.Windows.Forms.Label labelPassword2;
		private System.Windows.Forms.TextBox textboxPassword2;
		private System.Windows.Forms.TextBox textboxPassword1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.PictureBox picturebox;

		/// <summary>
		/// Returns the first box only, because the OK handler has already required it to equal the
		/// second. The text is upper case because of CharacterCasing.Upper.
		/// </summary>
		public string Password
		{
			get { return textboxPassword1.Text; }
		}

		public ChangePasswordForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These calls run after InitializeComponent because they work on controls that must
			// already exist. StartPosition is Manual, so the position set here is kept.
			MainForm.Instance.CenterFormToMainForm(this);
			Settings.Instance.CustomizeControl(this, false);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordForm));
			this.labelPassword1 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelPassword2 = new System.Windows.Forms.Label();
			this.textboxPassword2 = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textboxPassword1 = new System.Windows.Forms.TextBox();
			this.picturebox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picturebox)).BeginInit();
			this.SuspendLayout();
			// 
			// labelPassword1
			// 
			this.labelPassword1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelPassword1.Location = new System.Drawing.Point(68, 16);
			this.labelPassword1.Name = "labelPassword1";
			this.labelPassword1.Size = new System.Drawing.Size(48, 20);
			this.labelPassword1.TabIndex = 0;
			this.labelPassword1.Text = "Jelszó";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.buttonOK.Location = new System.Drawing.Point(212, 88);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 28);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// labelPassword2
			// 
			this.labelPassword2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelPassword2.Location = new System.Drawing.Point(68, 48);
			this.labelPassword2.Name = "labelPassword2";
			this.labelPassword2.Size = new System.Drawing.Size(136, 20);
			this.labelPassword2.TabIndex = 2;
			this.labelPassword2.Text = "Jelszó Megerősítése";
			// 
			// textboxPassword2
			// 
			this.textboxPassword2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textboxPassword2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxPassword2.Location = new System.Drawing.Point(212, 48);
			this.textboxPassword2.Name = "textboxPassword2";
			this.textboxPassword2.PasswordChar = '*';
			this.textboxPassword2.Size = new System.Drawing.Size(168, 22);
			this.textboxPassword2.TabIndex = 3;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.buttonCancel.Location = new System.Drawing.Point(300, 88);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 28);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "&Mégse";
			// 
			// textboxPassword1
			// 
			this.textboxPassword1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textboxPassword1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxPassword1.Location = new System.Drawing.Point(212, 16);
			this.textboxPassword1.Name = "textboxPassword1";
			this.textboxPassword1.PasswordChar = '*';
			this.textboxPassword1.Size = new System.Drawing.Size(168, 22);
			this.textboxPassword1.TabIndex = 1;
			// 
			// picturebox
			// 
			this.picturebox.Image = ((System.Drawing.Image)(resources.GetObject("picturebox.Image")));
			this.picturebox.Location = new System.Drawing.Point(8, 16);
			this.picturebox.Name = "picturebox";
			this.picturebox.Size = new System.Drawing.Size(54, 63);
			this.picturebox.TabIndex = 5;
			this.picturebox.TabStop = false;
			// 
			// ChangePasswordForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(386, 123);
			this.Controls.Add(this.picturebox);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textboxPassword2);
			this.Controls.Add(this.textboxPassword1);
			this.Controls.Add(this.labelPassword2);
			this.Controls.Add(this.labelPassword1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangePasswordForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Jelszó Megváltoztatása";
			((System.ComponentModel.ISupportInitialize)(this.picturebox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The empty check comes first, so two blank boxes are never accepted as a matching
			// pair.
			if (textboxPassword1.Text.Length == 0 || textboxPassword2.Text.Length == 0)
			{
				Log.Instance.NotifyUser("Core-00027173", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Setting None cancels the close that buttonOK's DialogResult.OK would trigger, so
				// the dialog stays open for correction.
				DialogResult = DialogResult.None;
			}
			else
			{
				// This is an exact string comparison, but both boxes force upper case, so typing
				// "abc" and "ABC" counts as a match.
				if (textboxPassword1.Text != textboxPassword2.Text)
				{
					Log.Instance.NotifyUser("Core-00027390", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					DialogResult = DialogResult.None;
				}
			}
		}
	}
}
