/*
 * Shows a small fixed dialog with one text box and exposes its text through CompanyName. OK and
 * Cancel carry preset DialogResult values and are also the form's AcceptButton and CancelButton,
 * so Enter, Escape and both buttons close it without any handler code.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Calmelix.Core.Forms
{
    public class CompanyForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelCompanyName;
        private System.Windows.Forms.TextBox textboxCompanyName;
        private System.Windows.Forms.GroupBox groupboxCompany;
        private System.Windows.Forms.PictureBox pictureboxCompany;
        private System.ComponentModel.Container components;

        /// <summary>
        /// StartPosition is Manual, so the placement from CenterFormToMainForm is kept. Both calls
        /// need the controls that InitializeComponent creates.
        /// </summary>
        public CompanyForm()
        {
            InitializeComponent();
            MainForm.Instance.CenterFormToMainForm(this);
            Settings.Instance.CustomizeControl(this, false);
        }

        /// <summary>
        /// This is returned as typed and may be empty. OK closes the dialog without checking it.
        /// </summary>
        public String CompanyName
        {
            get { return textboxCompanyName.Text; }
        }

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when called with disposing true; the base class
			// is disposed in both cases.
			if(disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Layout is suspended while the controls are created and placed, and the picture and the
		/// form icon are loaded from the form's resources.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompanyForm));
            this.labelCompanyName = new System.Windows.Forms.Label();
            this.textboxCompanyName = new System.Windows.Forms.TextBox();
            this.groupboxCompany = new System.Windows.Forms.GroupBox();
            this.pictureboxCompany = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupboxCompany.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.Location = new System.Drawing.Point(40, 24);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(104, 16);
            this.labelCompanyName.TabIndex = 2;
            this.labelCompanyName.Text = "Cég Neve";
            // 
            // textboxCompanyName
            // 
            this.textboxCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxCompanyName.Location = new System.Drawing.Point(148, 24);
            this.textboxCompanyName.Name = "textboxCompanyName";
            this.textboxCompanyName.Size = new System.Drawing.Size(236, 20);
            this.textboxCompanyName.TabIndex = 3;
            this.textboxCompanyName.Text = "";
            // 
            // groupboxCompany
            // 
            this.groupboxCompany.Controls.Add(this.textboxCompanyName);
            this.groupboxCompany.Controls.Add(this.labelCompanyName);
            this.groupboxCompany.Controls.Add(this.pictureboxCompany);
            this.groupboxCompany.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupboxCompany.Location = new System.Drawing.Point(8, 8);
            this.groupboxCompany.Name = "groupboxCompany";
            this.groupboxCompany.Size = new System.Drawing.Size(400, 56);
            this.groupboxCompany.TabIndex = 1;
            this.groupboxCompany.TabStop = false;
            this.groupboxCompany.Text = "Cég";
            // 
            // pictureboxCompany
            // 
            this.pictureboxCompany.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxCompany.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureboxCompany.BackgroundImage")));
            this.pictureboxCompany.Location = new System.Drawing.Point(8, 20);
            this.pictureboxCompany.Name = "pictureboxCompany";
            this.pictureboxCompany.Size = new System.Drawing.Size(32, 32);
            this.pictureboxCompany.TabIndex = 11;
            this.pictureboxCompany.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(416, 40);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(92, 24);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "&Mégse";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Location = new System.Drawing.Point(416, 12);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(92, 24);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "&OK";
            // 
            // CompanyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(518, 73);
            this.Controls.Add(this.groupboxCompany);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompanyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.groupboxCompany.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
