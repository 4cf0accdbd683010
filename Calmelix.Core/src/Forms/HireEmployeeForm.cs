/*
 * A modal dialog that collects either a new employee's name, login name and password and a user
 * type, or, in password-change mode, the current password and a new one. Setting Mode rewrites the
 * captions and shows or hides fields. The OK button's preset DialogResult closes the dialog unless
 * buttonOK_Click resets it to None after a failed check. Callers read EmployeeName, UserName,
 * Password and UserType once the dialog returns.
 */
namespace Calmelix.Core.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class HireEmployeeForm : System.Windows.Forms.Form
	{
		private MainForm					mainform;

		public enum							UserTypes {Unique, Common};
		public enum							Modes {NewEmployee, ChangePassword};

		private UserTypes					usertype = UserTypes.Unique;
		/// <summary>
		/// The Mode setter is not called by the constructor, so the designer captions stay in place
		/// until a caller assigns Mode.
		/// </summary>
		private Modes						mode = Modes.NewEmployee;

		public string EmployeeName
		{
			get
			{
				return this.textboxEmployeeName.Text;
			}
			set
			{
				this.textboxEmployeeName.Text = value;
			}
		}
		public string UserName
		{
			get
			{
				return this.textboxUserName.Text;
			}
			set
			{
				this.textboxUserName.Text = value;
			}
		}
		/// <summary>
		/// Only the first box is returned; buttonOK_Click makes sure it matches the confirmation
		/// box before the dialog can close with OK.
		/// </summary>
		public string Password
		{
			get
			{
				return this.textboxPassword1.Text;
			}
		}
		public UserTypes UserType
		{
			get
			{
				return this.usertype;
			}
			set
			{
				this.usertype = value;
			}
		}
		public Modes Mode
		{
			get
			{
				return this.mode;
			}
			set
			{
				this.mode = value;
				switch(this.mode)
				{
					case Modes.NewEmployee:
						this.Text = Log.Instance.GetClientMessage("Új alkalmazott felvétele");
						this.groupboxNewEmployee.Text = Log.Instance.GetClientMessage("Új alkalmazott");
						this.textboxEmployeeName.Enabled = true;
						this.textboxUserName.Enabled = true;
						this.radiobuttonCommon.Visible = true;
						this.radiobuttonUnique.Visible = true;
						break;
					// The login-name box is reused as the old-password box: it is masked, cleared
					// and widened, so UserName then returns the old password.
					case Modes.ChangePassword:
						this.Text = Log.Instance.GetClientMessage("Jelszó módosítása");
						this.groupboxNewEmployee.Text = Log.Instance.GetClientMessage("Új jelszó");
						this.labelUserName.Text = Log.Instance.GetClientMessage("Old Password");
						this.textboxUserName.Width = this.textboxPassword1.Width;
						this.textboxUserName.PasswordChar = '*';
						this.textboxUserName.Text = string.Empty;
						this.textboxEmployeeName.Visible = false;
						this.textboxUserName.Visible = true;
						this.labelEmployeeName.Visible = false;
						this.labelUserName.Visible = true;
						this.radiobuttonCommon.Visible = false;
						this.radiobuttonUnique.Visible = false;
						this.labelRightsINFO.Visible = false;
						break;
				}
			}
		}
		
		public HireEmployeeForm()
		{
			this.mainform = MainForm.Instance;

			InitializeComponent();

            // Checking Common raises its CheckedChanged handler, so usertype starts as Common
            // rather than the field's Unique default.
            this.radiobuttonCommon.Checked = true;

            // The user-type choice is hidden only when HasRole returns exactly 0.0. A later Mode =
            // NewEmployee makes the buttons visible again.
            if (DataLayer.Instance.HasRole("APO").Equals(0.0d))
			{
				this.radiobuttonUnique.Visible = false;
				this.radiobuttonCommon.Visible = false;
			}

			MainForm.Instance.CenterFormToMainForm(this);

            Settings.Instance.CustomizeControl(this, false);
		}
		
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region " Designer Generated Code "
		
		private System.Windows.Forms.GroupBox groupboxNewEmployee;
		private System.Windows.Forms.Label labelEmployeeName;
		private System.Windows.Forms.Label labelUserName;
		private System.Windows.Forms.Label labelPassword1;
		private System.Windows.Forms.Label labelPassword2;
		private System.Windows.Forms.TextBox textboxEmployeeName;
		private System.Windows.Forms.TextBox textboxUserName;
		private System.Windows.Forms.TextBox textboxPassword1;
		private System.Windows.Forms.TextBox textboxPassword2;
		private System.Windows.Forms.RadioButton radiobuttonUnique;
		private System.Windows.Forms.RadioButton radiobuttonCommon;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.PictureBox pictureboxUser;
		private System.Windows.Forms.Label labelRightsINFO;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HireEmployeeForm));
			this.labelEmployeeName = new System.Windows.Forms.Label();
			this.labelPassword1 = new System.Windows.Forms.Label();
			this.labelPassword2 = new System.Windows.Forms.Label();
			this.textboxEmployeeName = new System.Windows.Forms.TextBox();
			this.textboxPassword2 = new System.Windows.Forms.TextBox();
			this.groupboxNewEmployee = new System.Windows.Forms.GroupBox();
			this.labelUserName = new System.Windows.Forms.Label();
			this.textboxPassword1 = new System.Windows.Forms.TextBox();
			this.textboxUserName = new System.Windows.Forms.TextBox();
			this.pictureboxUser = new System.Windows.Forms.PictureBox();
			this.radiobuttonUnique = new System.Windows.Forms.RadioButton();
			this.radiobuttonCommon = new System.Windows.Forms.RadioButton();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelRightsINFO = new System.Windows.Forms.Label();
			this.groupboxNewEmployee.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxUser)).BeginInit();
			this.SuspendLayout();
			// 
			// labelEmployeeName
			// 
			this.labelEmployeeName.Location = new System.Drawing.Point(52, 20);
			this.labelEmployeeName.Name = "labelEmployeeName";
			this.labelEmployeeName.Size = new System.Drawing.Size(140, 16);
			this.labelEmployeeName.TabIndex = 2;
			this.labelEmployeeName.Text = "Alkalmazott Neve";
			// 
			// labelPassword1
			// 
			this.labelPassword1.Location = new System.Drawing.Point(52, 68);
			this.labelPassword1.Name = "labelPassword1";
			this.labelPassword1.Size = new System.Drawing.Size(140, 16);
			this.labelPassword1.TabIndex = 6;
			this.labelPassword1.Text = "Jelszó";
			// 
			// labelPassword2
			// 
			this.labelPassword2.Location = new System.Drawing.Point(52, 92);
			this.labelPassword2.Name = "labelPassword2";
			this.labelPassword2.Size = new System.Drawing.Size(140, 16);
			this.labelPassword2.TabIndex = 8;
			this.labelPassword2.Text = "Jelszó Megerősítése";
			// 
			// textboxEmployeeName
			// 
			this.textboxEmployeeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textboxEmployeeName.Location = new System.Drawing.Point(196, 16);
			this.textboxEmployeeName.Name = "textboxEmployeeName";
			this.textboxEmployeeName.Size = new System.Drawing.Size(250, 20);
			this.textboxEmployeeName.TabIndex = 3;
			// 
			// textboxPassword2
			// 
			this.textboxPassword2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textboxPassword2.Location = new System.Drawing.Point(196, 88);
			this.textboxPassword2.Name = "textboxPassword2";
			this.textboxPassword2.PasswordChar = '*';
			this.textboxPassword2.Size = new System.Drawing.Size(125, 20);
			this.textboxPassword2.TabIndex = 9;
			// 
			// groupboxNewEmployee
			// 
			this.groupboxNewEmployee.Controls.Add(this.textboxEmployeeName);
			this.groupboxNewEmployee.Controls.Add(this.labelPassword2);
			this.groupboxNewEmployee.Controls.Add(this.labelPassword1);
			this.groupboxNewEmployee.Controls.Add(this.labelUserName);
			this.groupboxNewEmployee.Controls.Add(this.labelEmployeeName);
			this.groupboxNewEmployee.Controls.Add(this.textboxPassword2);
			this.groupboxNewEmployee.Controls.Add(this.textboxPassword1);
			this.groupboxNewEmployee.Controls.Add(this.textboxUserName);
			this.groupboxNewEmployee.Controls.Add(this.pictureboxUser);
			this.groupboxNewEmployee.Controls.Add(this.radiobuttonUnique);
			this.groupboxNewEmployee.Controls.Add(this.radiobuttonCommon);
			this.groupboxNewEmployee.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupboxNewEmployee.Location = new System.Drawing.Point(8, 8);
			this.groupboxNewEmployee.Name = "groupboxNewEmployee";
			this.groupboxNewEmployee.Size = new System.Drawing.Size(460, 120);
			this.groupboxNewEmployee.TabIndex = 1;
			this.groupboxNewEmployee.TabStop = false;
			this.groupboxNewEmployee.Text = "Új Alkalmazott";
			// 
			// labelUserName
			// 
			this.labelUserName.Location = new System.Drawing.Point(52, 44);
			this.labelUserName.Name = "labelUserName";
			this.labelUserName.Size = new System.Drawing.Size(140, 16);
			this.labelUserName.TabIndex = 4;
			this.labelUserName.Text = "Felhasználó Neve";
			// 
			// textboxPassword1
			// 
			this.textboxPassword1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textboxPassword1.Location = new System.Drawing.Point(196, 64);
			this.textboxPassword1.Name = "textboxPassword1";
			this.textboxPassword1.PasswordChar = '*';
			this.textboxPassword1.Size = new System.Drawing.Size(125, 20);
			this.textboxPassword1.TabIndex = 7;
			// 
			// textboxUserName
			// 
			this.textboxUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textboxUserName.Location = new System.Drawing.Point(196, 40);
			this.textboxUserName.Name = "textboxUserName";
			this.textboxUserName.Size = new System.Drawing.Size(250, 20);
			this.textboxUserName.TabIndex = 5;
			// 
			// pictureboxUser
			// 
			this.pictureboxUser.BackColor = System.Drawing.Color.Transparent;
			this.pictureboxUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureboxUser.BackgroundImage")));
			this.pictureboxUser.Location = new System.Drawing.Point(8, 44);
			this.pictureboxUser.Name = "pictureboxUser";
			this.pictureboxUser.Size = new System.Drawing.Size(32, 32);
			this.pictureboxUser.TabIndex = 11;
			this.pictureboxUser.TabStop = false;
			// 
			// radiobuttonUnique
			// 
			this.radiobuttonUnique.Location = new System.Drawing.Point(352, 68);
			this.radiobuttonUnique.Name = "radiobuttonUnique";
			this.radiobuttonUnique.Size = new System.Drawing.Size(96, 20);
			this.radiobuttonUnique.TabIndex = 11;
			this.radiobuttonUnique.TabStop = true;
			this.radiobuttonUnique.Text = "Egyéni";
			this.radiobuttonUnique.CheckedChanged += new System.EventHandler(this.radiobuttonUnique_CheckedChanged);
			// 
			// radiobuttonCommon
			// 
			this.radiobuttonCommon.Location = new System.Drawing.Point(352, 92);
			this.radiobuttonCommon.Name = "radiobuttonCommon";
			this.radiobuttonCommon.Size = new System.Drawing.Size(96, 20);
			this.radiobuttonCommon.TabIndex = 12;
			this.radiobuttonCommon.TabStop = true;
			this.radiobuttonCommon.Text = "Közös";
			this.radiobuttonCommon.CheckedChanged += new System.EventHandler(this.radiobuttonCommon_CheckedChanged);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.Location = new System.Drawing.Point(476, 40);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(92, 24);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "&Mégse";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.Location = new System.Drawing.Point(476, 12);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(92, 24);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelRightsINFO
			// 
			this.labelRightsINFO.Location = new System.Drawing.Point(5, 131);
			this.labelRightsINFO.Name = "labelRightsINFO";
			this.labelRightsINFO.Size = new System.Drawing.Size(463, 43);
			this.labelRightsINFO.TabIndex = 15;
			this.labelRightsINFO.Text = "NOTE: After adding a new user, access privileges \r\nshould also be granted to her/him.\r\nTo do that: open Security Settings from Main Menu. ";
			this.labelRightsINFO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// HireEmployeeForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(578, 183);
			this.Controls.Add(this.labelRightsINFO);
			this.Controls.Add(this.groupboxNewEmployee);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HireEmployeeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Új Alkalmazott Felvétele";
			this.groupboxNewEmployee.ResumeLayout(false);
			this.groupboxNewEmployee.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureboxUser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// The handler ignores Checked, so it also runs when this button is being unchecked.
		/// </summary>
		private void radiobuttonUnique_CheckedChanged(object sender, System.EventArgs e)
		{
			this.usertype = UserTypes.Unique;
			this.textboxEmployeeName.Focus();
		}

		private void radiobuttonCommon_CheckedChanged(object sender, System.EventArgs e)
		{
			this.usertype = UserTypes.Common;
		}

		/// <summary>
		/// The checks are independent rather than chained, so one click can show several messages.
		/// Each failure sets DialogResult to None, which keeps the form open. For example, with
		/// both password boxes empty, the empty-password message appears, and the mismatch check
		/// passes because the two empty strings are equal.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if(this.textboxEmployeeName.Text.Length == 0 && this.Mode == Modes.NewEmployee)
			{
				Log.Instance.NotifyUser("Core-00813049",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.DialogResult = DialogResult.None;
			}

			// In ChangePassword mode this box holds the current password, hence the different
			// message.
			if(this.textboxUserName.Text.Length == 0) 
			{
				if(this.Mode == Modes.NewEmployee)
				{
					Log.Instance.NotifyUser("Please specify Login Name for the new employee!",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.DialogResult = DialogResult.None;
				}
				if (this.Mode == Modes.ChangePassword)
				{
					Log.Instance.NotifyUser("Please specify current password!",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					this.DialogResult = DialogResult.None;
				}
			}
			
			if(this.textboxPassword1.Text.Length == 0 || this.textboxPassword2.Text.Length == 0)
			{
				Log.Instance.NotifyUser("Core-00813306",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.DialogResult = DialogResult.None;
			}
			
			if(this.textboxPassword1.Text != this.textboxPassword2.Text)
			{
				Log.Instance.NotifyUser("Core-00813524",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.DialogResult = DialogResult.None;
			}
		}
	}
}
