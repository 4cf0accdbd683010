using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Inherits <see cref="System.Windows.Forms.Form"/>
	/// This class contains information about application and current computer.
	/// </summary>
	public class AboutForm : Form
	{
		private Button buttonOK;
		private PictureBox pictureBox1;
		private GroupBox groupBoxProduct;
		private Label labelProductName;
		private Label labelManufacturer;
		private GroupBox groupBoxLicense;
		private GroupBox groupBoxSystemInfo;
		private GroupBox groupBoxLegalNotice;
		private Label labelLegalNotice;
		private Label labelLicense;
		private Label labelLicensedTo;
		private Label labelLicenseCode;
		private Label labelSystemInfo;
		private Label labelProcessorInfo;
		private Label labelMemoryInfo;
		private Label labelOSInfo;
		private Label labelSerialNumber;
		private Label labelProcessorDescription;
		private Label labelSPInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Constructor of <see cref="Calmelix.Core.Forms.AboutForm"/> class.
		/// It initialize the form location and the controls customization.
		/// </summary>
		public AboutForm()
		{
			// Any exception from building, logging, centering or customizing lands in the outer
			// catch, and the steps after the failing one are skipped.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				// The inner catch swallows every query failure, so this BeginJob is still paired
				// with the EndJob below.
				Log.Instance.BeginJob("Core-00011700");
				// Labels are filled in order. If a query throws, labels already set keep their
				// text and the rest stay empty.
				try
				{
					// Processor information
					// Capacity information
					// Operation system information
					// Service pack information
					this.labelProcessorInfo.Text = String.Format("{0} ~{1} MHZ",
						SystemInfo.GetCPUInfo("Name"),
						SystemInfo.GetCPUInfo("CurrentClockSpeed"));

					this.labelProcessorDescription.Text = String.Format("{0}",
						SystemInfo.GetCPUInfo("Description"));

					// Dividing by 1024 twice turns 4294967296 into 4096.
					this.labelMemoryInfo.Text = String.Format("{0} MB",
						SystemInfo.GetMemoryCapacity() / 1024 / 1024);

					this.labelOSInfo.Text = String.Format("{0}",
						SystemInfo.GetOSInfo("Caption"));

					this.labelSPInfo.Text = String.Format("Service Pack {0} Build {1}",
						SystemInfo.GetOSInfo("ServicePackMajorVersion"),
						SystemInfo.GetOSInfo("Version"));
				}
				catch
				{
				}
				Log.Instance.EndJob();
				// This call places the form, because StartPosition is Manual.
				MainForm.Instance.CenterFormToMainForm(this);
				Settings.Instance.CustomizeControl(this, false);
			}
			catch (Exception ex)
			{
				// Hibatörténet kiírása a log-ba.
				if (MainForm.Instance != null)
				{
					// The exception is logged only when a main form exists; otherwise nothing
					// records it.
					Log.Instance.HandleException(ex);
				}
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
			this.buttonOK = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBoxProduct = new System.Windows.Forms.GroupBox();
			this.labelManufacturer = new System.Windows.Forms.Label();
			this.labelProductName = new System.Windows.Forms.Label();
			this.groupBoxLicense = new System.Windows.Forms.GroupBox();
			this.labelSerialNumber = new System.Windows.Forms.Label();
			this.labelLicenseCode = new System.Windows.Forms.Label();
			this.labelLicensedTo = new System.Windows.Forms.Label();
			this.labelLicense = new System.Windows.Forms.Label();
			this.groupBoxSystemInfo = new System.Windows.Forms.GroupBox();
			this.labelSPInfo = new System.Windows.Forms.Label();
			this.labelOSInfo = new System.Windows.Forms.Label();
			this.labelMemoryInfo = new System.Windows.Forms.Label();
			this.labelProcessorDescription = new System.Windows.Forms.Label();
			this.labelProcessorInfo = new System.Windows.Forms.Label();
			this.labelSystemInfo = new System.Windows.Forms.Label();
			this.groupBoxLegalNotice = new System.Windows.Forms.GroupBox();
			this.labelLegalNotice = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.groupBoxProduct.SuspendLayout();
			this.groupBoxLicense.SuspendLayout();
			this.groupBoxSystemInfo.SuspendLayout();
			this.groupBoxLegalNotice.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(534, 372);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "&OK";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(260, 388);
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// groupBoxProduct
			// 
			this.groupBoxProduct.Controls.Add(this.labelManufacturer);
			this.groupBoxProduct.Controls.Add(this.labelProductName);
			this.groupBoxProduct.Location = new System.Drawing.Point(272, 2);
			this.groupBoxProduct.Name = "groupBoxProduct";
			this.groupBoxProduct.Size = new System.Drawing.Size(344, 54);
			this.groupBoxProduct.TabIndex = 5;
			this.groupBoxProduct.TabStop = false;
			// 
			// labelManufacturer
			// 
			this.labelManufacturer.Location = new System.Drawing.Point(8, 32);
			this.labelManufacturer.Name = "labelManufacturer";
			this.labelManufacturer.Size = new System.Drawing.Size(332, 16);
			this.labelManufacturer.TabIndex = 1;
			this.labelManufacturer.Text = "Copyright © 2005-2009 Calmelix Business Solutions";
			// 
			// labelProductName
			// 
			this.labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelProductName.Location = new System.Drawing.Point(8, 12);
			this.labelProductName.Name = "labelProductName";
			this.labelProductName.Size = new System.Drawing.Size(332, 16);
			this.labelProductName.TabIndex = 0;
      this.labelProductName.Text = "Calmelix Integrált Vállalatirányítási Rendszer (1.7)";
			// 
			// groupBoxLicense
			// 
			this.groupBoxLicense.Controls.Add(this.labelSerialNumber);
			this.groupBoxLicense.Controls.Add(this.labelLicenseCode);
			this.groupBoxLicense.Controls.Add(this.labelLicensedTo);
			this.groupBoxLicense.Controls.Add(this.labelLicense);
			this.groupBoxLicense.Location = new System.Drawing.Point(272, 56);
			this.groupBoxLicense.Name = "groupBoxLicense";
			this.groupBoxLicense.Size = new System.Drawing.Size(344, 96);
			this.groupBoxLicense.TabIndex = 6;
			this.groupBoxLicense.TabStop = false;
			this.groupBoxLicense.Visible = false;
			// 
			// labelSerialNumber
			// 
			this.labelSerialNumber.Location = new System.Drawing.Point(8, 72);
			this.labelSerialNumber.Name = "labelSerialNumber";
			this.labelSerialNumber.Size = new System.Drawing.Size(332, 16);
			this.labelSerialNumber.TabIndex = 3;
			this.labelSerialNumber.Text = "SN2003-00001";
			// 
			// labelLicenseCode
			// 
			this.labelLicenseCode.Location = new System.Drawing.Point(8, 52);
			this.labelLicenseCode.Name = "labelLicenseCode";
			this.labelLicenseCode.Size = new System.Drawing.Size(332, 16);
			this.labelLicenseCode.TabIndex = 2;
			this.labelLicenseCode.Text = "xxxxx - xxxxx - xxxxx";
			// 
			// labelLicensedTo
			// 
			this.labelLicensedTo.Location = new System.Drawing.Point(8, 32);
			this.labelLicensedTo.Name = "labelLicensedTo";
			this.labelLicensedTo.Size = new System.Drawing.Size(332, 16);
			this.labelLicensedTo.TabIndex = 1;
			this.labelLicensedTo.Text = "xxxxx - xxxxx - xxxxx";
			// 
			// labelLicense
			// 
			this.labelLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelLicense.Location = new System.Drawing.Point(8, 12);
			this.labelLicense.Name = "labelLicense";
			this.labelLicense.Size = new System.Drawing.Size(332, 16);
			this.labelLicense.TabIndex = 0;
			this.labelLicense.Text = "A termék jogos felhasználója";
			// 
			// groupBoxSystemInfo
			// 
			this.groupBoxSystemInfo.Controls.Add(this.labelSPInfo);
			this.groupBoxSystemInfo.Controls.Add(this.labelOSInfo);
			this.groupBoxSystemInfo.Controls.Add(this.labelMemoryInfo);
			this.groupBoxSystemInfo.Controls.Add(this.labelProcessorDescription);
			this.groupBoxSystemInfo.Controls.Add(this.labelProcessorInfo);
			this.groupBoxSystemInfo.Controls.Add(this.labelSystemInfo);
			this.groupBoxSystemInfo.Location = new System.Drawing.Point(272, 62);
			this.groupBoxSystemInfo.Name = "groupBoxSystemInfo";
			this.groupBoxSystemInfo.Size = new System.Drawing.Size(344, 161);
			this.groupBoxSystemInfo.TabIndex = 7;
			this.groupBoxSystemInfo.TabStop = false;
			// 
			// labelSPInfo
			// 
			this.labelSPInfo.Location = new System.Drawing.Point(5, 112);
			this.labelSPInfo.Name = "labelSPInfo";
			this.labelSPInfo.Size = new System.Drawing.Size(334, 16);
			this.labelSPInfo.TabIndex = 6;
			// 
			// labelOSInfo
			// 
			this.labelOSInfo.Location = new System.Drawing.Point(6, 92);
			this.labelOSInfo.Name = "labelOSInfo";
			this.labelOSInfo.Size = new System.Drawing.Size(334, 16);
			this.labelOSInfo.TabIndex = 5;
			// 
			// labelMemoryInfo
			// 
			this.labelMemoryInfo.Location = new System.Drawing.Point(6, 72);
			this.labelMemoryInfo.Name = "labelMemoryInfo";
			this.labelMemoryInfo.Size = new System.Drawing.Size(334, 16);
			this.labelMemoryInfo.TabIndex = 4;
			// 
			// labelProcessorDescription
			// 
			this.labelProcessorDescription.Location = new System.Drawing.Point(6, 52);
			this.labelProcessorDescription.Name = "labelProcessorDescription";
			this.labelProcessorDescription.Size = new System.Drawing.Size(334, 16);
			this.labelProcessorDescription.TabIndex = 3;
			// 
			// labelProcessorInfo
			// 
			this.labelProcessorInfo.Location = new System.Drawing.Point(6, 32);
			this.labelProcessorInfo.Name = "labelProcessorInfo";
			this.labelProcessorInfo.Size = new System.Drawing.Size(334, 16);
			this.labelProcessorInfo.TabIndex = 2;
			// 
			// labelSystemInfo
			// 
			this.labelSystemInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelSystemInfo.Location = new System.Drawing.Point(6, 12);
			this.labelSystemInfo.Name = "labelSystemInfo";
			this.labelSystemInfo.Size = new System.Drawing.Size(334, 16);
			this.labelSystemInfo.TabIndex = 1;
			this.labelSystemInfo.Text = "Rendszerinformáció";
			// 
			// groupBoxLegalNotice
			// 
			this.groupBoxLegalNotice.Controls.Add(this.labelLegalNotice);
			this.groupBoxLegalNotice.Location = new System.Drawing.Point(272, 229);
			this.groupBoxLegalNotice.Name = "groupBoxLegalNotice";
			this.groupBoxLegalNotice.Size = new System.Drawing.Size(344, 131);
			this.groupBoxLegalNotice.TabIndex = 8;
			this.groupBoxLegalNotice.TabStop = false;
			// 
			// labelLegalNotice
			// 
			this.labelLegalNotice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelLegalNotice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelLegalNotice.Location = new System.Drawing.Point(3, 16);
			this.labelLegalNotice.Name = "labelLegalNotice";
			this.labelLegalNotice.Size = new System.Drawing.Size(338, 112);
			this.labelLegalNotice.TabIndex = 1;
			this.labelLegalNotice.Text = resources.GetString("labelLegalNotice.Text");
			this.labelLegalNotice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AboutForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(622, 400);
			this.Controls.Add(this.groupBoxSystemInfo);
			this.Controls.Add(this.groupBoxLicense);
			this.Controls.Add(this.groupBoxProduct);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBoxLegalNotice);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Névjegy";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.groupBoxProduct.ResumeLayout(false);
			this.groupBoxLicense.ResumeLayout(false);
			this.groupBoxSystemInfo.ResumeLayout(false);
			this.groupBoxLegalNotice.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
