/*
 * Shows a modal dialog that collects report parameters. The user chooses how to get results
 * (evaluate now, last evaluation or report template) and, for evaluate now, a company, a folder
 * and one or two dates. The constructor fills the combos from DataPool, restores the last-used
 * values from Settings and hides each field whose caller flag is "N". The parameter panel starts
 * disabled and is enabled only while "evaluate now" is checked. When the form closes, the dates
 * and selected ids are written back to Settings, and callers read the choices through the
 * properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Core.Controls;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Summary description for EvaluationParamsForm.
	/// </summary>
	public class EvaluationParamsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTerritoryDate;
		private System.Windows.Forms.GroupBox groupboxParameters;
		private System.Windows.Forms.Label labelProject;
		private System.Windows.Forms.Label labelCompany;
		private Calmelix.Core.Controls.CSComboBox comboboxProject;
		private Calmelix.Core.Controls.CSComboBox comboboxCompany;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.DateTimePicker datetimepickerTerritory;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxEvaluate;
		private System.Windows.Forms.RadioButton radioButtonEvaluateNow;
		private System.Windows.Forms.RadioButton radioButtonLastEvaluated;
		private System.Windows.Forms.RadioButton radioButtonReportTemplate;
		private System.Windows.Forms.Panel panelParameters;
		private System.Windows.Forms.Label labelTerritoryDate2;
		private System.Windows.Forms.DateTimePicker datetimepickerTerritory2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This is true only for "evaluate now". If neither DoEvaluate nor ReturnTemplate is true,
		/// the default "last evaluation" option was chosen.
		/// </summary>
		public bool DoEvaluate 
		{
			get {
				return radioButtonEvaluateNow.Checked;
			}
		}

		public bool ReturnTemplate
		{
			get { return radioButtonReportTemplate.Checked; }
		}
        /// <summary>
        /// Convert.ToInt32 turns a null SelectedValue into 0. A hidden combo still returns the id
        /// restored from Settings.
        /// </summary>
        public int ProjectId
        {
            get { return Convert.ToInt32(comboboxProject.SelectedValue); }
        }
        public int CompanyId
        {
            get { return Convert.ToInt32(comboboxCompany.SelectedValue); }
        }
        /// <summary>
        /// The value is returned even when the picker is hidden, in which case it is the date
        /// restored from Settings.
        /// </summary>
        public DateTime TerritoryDate
        {
            get { return datetimepickerTerritory.Value; }
        }
        public DateTime TerritoryDate2
        {
            get { return datetimepickerTerritory2.Value; }
        }
        
        // ****************************************************************************
        // Method			: EvaluationParamsForm(string PARAM_COMPANY, string PARAM_PROJECT, string PARAM_DATE1, string PARAM_DATE2)
        // Description		: Konstruktor
        // Return type		: 
        // Argument         : string PARAM_COMPANY - cég paraméter (előző űrlapon kapott paraméter)
        // Argument         : string PARAM_PROJECT - folder paraméter (előző űrlapon kapott paraméter)
        // Argument         : string PARAM_DATE1 - dátum1 paraméter (előző űrlapon kapott paraméter)
        // Argument         : string PARAM_DATE2 - dátum2 paraméter (előző űrlapon kapott paraméter)
        // ****************************************************************************
        public EvaluationParamsForm(string PARAM_COMPANY, string PARAM_PROJECT, string PARAM_DATE1, string PARAM_DATE2)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//populating combos
			comboboxCompany.BindComboDatasource(DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", string.Empty, string.Empty, false);
			// Binding must come before SelectedValue is assigned below, because a value can only
			// match an item once the data source exists.
			comboboxProject.BindComboDatasource(DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, string.Empty, false);

			MainForm.Instance.CenterFormToMainForm(this);
			Settings.Instance.CustomizeControl(this, false);

			// Restoring the values saved by the closing handler makes the dialog reopen with the
			// user's previous choices.
			datetimepickerTerritory.Value = Settings.Instance.ReportStartDate;
			datetimepickerTerritory2.Value = Settings.Instance.ReportEndDate;

			comboboxCompany.SelectedValue = Settings.Instance.ReportCompanyID;
			comboboxProject.SelectedValue = Settings.Instance.ReportProjectID;

            // Only the exact string "N" hides a field; any other value, including null, leaves it
            // shown. Hiding changes visibility only, and the property still returns a value.
            if (PARAM_COMPANY == "N")
            {
                labelCompany.Visible = false;
                comboboxCompany.Visible = false;
            }

            if (PARAM_PROJECT == "N")
            {
                labelProject.Visible = false;
                comboboxProject.Visible = false;
            }

            if (PARAM_DATE1 == "N")
                {
                    labelTerritoryDate.Visible = false;
                    datetimepickerTerritory.Visible = false;
                }

            // With a single date the first label keeps its designer text. With two dates it is
            // relabeled through GetClientMessage as the start date.
            if (PARAM_DATE2 == "N")
            {
                labelTerritoryDate2.Visible = false;
                datetimepickerTerritory2.Visible = false;
            }
            else
            {
                labelTerritoryDate.Text = Log.Instance.GetClientMessage("Kezdő Dátum");
            }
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

		private void checkBoxEvaluate_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EvaluationParamsForm));
			this.labelTerritoryDate = new System.Windows.Forms.Label();
			this.groupboxParameters = new System.Windows.Forms.GroupBox();
			this.panelParameters = new System.Windows.Forms.Panel();
			this.labelTerritoryDate2 = new System.Windows.Forms.Label();
			this.datetimepickerTerritory2 = new System.Windows.Forms.DateTimePicker();
			this.labelCompany = new System.Windows.Forms.Label();
			this.labelProject = new System.Windows.Forms.Label();
			this.datetimepickerTerritory = new System.Windows.Forms.DateTimePicker();
			this.groupBoxEvaluate = new System.Windows.Forms.GroupBox();
			this.radioButtonReportTemplate = new System.Windows.Forms.RadioButton();
			this.radioButtonLastEvaluated = new System.Windows.Forms.RadioButton();
			this.radioButtonEvaluateNow = new System.Windows.Forms.RadioButton();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.comboboxProject = new Calmelix.Core.Controls.CSComboBox();
			this.comboboxCompany = new Calmelix.Core.Controls.CSComboBox();
			this.groupboxParameters.SuspendLayout();
			this.panelParameters.SuspendLayout();
			this.groupBoxEvaluate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// labelTerritoryDate
			// 
			this.labelTerritoryDate.Location = new System.Drawing.Point(12, 68);
			this.labelTerritoryDate.Name = "labelTerritoryDate";
			this.labelTerritoryDate.Size = new System.Drawing.Size(96, 16);
			this.labelTerritoryDate.TabIndex = 2;
			this.labelTerritoryDate.Text = "Dátum";
			// 
			// groupboxParameters
			// 
			this.groupboxParameters.Controls.Add(this.panelParameters);
			this.groupboxParameters.Controls.Add(this.groupBoxEvaluate);
			this.groupboxParameters.Controls.Add(this.pictureBox);
			this.groupboxParameters.Location = new System.Drawing.Point(8, 8);
			this.groupboxParameters.Name = "groupboxParameters";
			this.groupboxParameters.Size = new System.Drawing.Size(416, 232);
			this.groupboxParameters.TabIndex = 1;
			this.groupboxParameters.TabStop = false;
			this.groupboxParameters.Text = "Paraméterek";
			// 
			// panelParameters
			// 
			this.panelParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelParameters.Controls.Add(this.labelTerritoryDate2);
			this.panelParameters.Controls.Add(this.datetimepickerTerritory2);
			this.panelParameters.Controls.Add(this.labelTerritoryDate);
			this.panelParameters.Controls.Add(this.labelCompany);
			this.panelParameters.Controls.Add(this.labelProject);
			this.panelParameters.Controls.Add(this.datetimepickerTerritory);
			this.panelParameters.Controls.Add(this.comboboxProject);
			this.panelParameters.Controls.Add(this.comboboxCompany);
			this.panelParameters.Enabled = false;
			this.panelParameters.Location = new System.Drawing.Point(8, 104);
			this.panelParameters.Name = "panelParameters";
			this.panelParameters.Size = new System.Drawing.Size(392, 120);
			this.panelParameters.TabIndex = 14;
			// 
			// labelTerritoryDate2
			// 
			this.labelTerritoryDate2.Location = new System.Drawing.Point(116, 68);
			this.labelTerritoryDate2.Name = "labelTerritoryDate2";
			this.labelTerritoryDate2.Size = new System.Drawing.Size(96, 16);
			this.labelTerritoryDate2.TabIndex = 11;
			this.labelTerritoryDate2.Text = "Befejező Dátum";
			// 
			// datetimepickerTerritory2
			// 
			this.datetimepickerTerritory2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.datetimepickerTerritory2.Location = new System.Drawing.Point(116, 88);
			this.datetimepickerTerritory2.Name = "datetimepickerTerritory2";
			this.datetimepickerTerritory2.Size = new System.Drawing.Size(96, 20);
			this.datetimepickerTerritory2.TabIndex = 12;
			// 
			// labelCompany
			// 
			this.labelCompany.Location = new System.Drawing.Point(12, 12);
			this.labelCompany.Name = "labelCompany";
			this.labelCompany.Size = new System.Drawing.Size(96, 16);
			this.labelCompany.TabIndex = 8;
			this.labelCompany.Text = "Cég";
			// 
			// labelProject
			// 
			this.labelProject.Location = new System.Drawing.Point(12, 40);
			this.labelProject.Name = "labelProject";
			this.labelProject.Size = new System.Drawing.Size(96, 16);
			this.labelProject.TabIndex = 7;
			this.labelProject.Text = "Folder";
			// 
			// datetimepickerTerritory
			// 
			this.datetimepickerTerritory.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.datetimepickerTerritory.Location = new System.Drawing.Point(12, 88);
			this.datetimepickerTerritory.Name = "datetimepickerTerritory";
			this.datetimepickerTerritory.Size = new System.Drawing.Size(96, 20);
			this.datetimepickerTerritory.TabIndex = 5;
			// 
			// groupBoxEvaluate
			// 
			this.groupBoxEvaluate.Controls.Add(this.radioButtonReportTemplate);
			this.groupBoxEvaluate.Controls.Add(this.radioButtonLastEvaluated);
			this.groupBoxEvaluate.Controls.Add(this.radioButtonEvaluateNow);
			this.groupBoxEvaluate.Location = new System.Drawing.Point(64, 20);
			this.groupBoxEvaluate.Name = "groupBoxEvaluate";
			this.groupBoxEvaluate.Size = new System.Drawing.Size(336, 76);
			this.groupBoxEvaluate.TabIndex = 13;
			this.groupBoxEvaluate.TabStop = false;
			this.groupBoxEvaluate.Text = "Kiértékelés";
			// 
			// radioButtonReportTemplate
			// 
			this.radioButtonReportTemplate.Location = new System.Drawing.Point(204, 20);
			this.radioButtonReportTemplate.Name = "radioButtonReportTemplate";
			this.radioButtonReportTemplate.Size = new System.Drawing.Size(124, 24);
			this.radioButtonReportTemplate.TabIndex = 2;
			this.radioButtonReportTemplate.Text = "Riport sablon";
			// 
			// radioButtonLastEvaluated
			// 
			this.radioButtonLastEvaluated.Checked = true;
			this.radioButtonLastEvaluated.Location = new System.Drawing.Point(16, 48);
			this.radioButtonLastEvaluated.Name = "radioButtonLastEvaluated";
			this.radioButtonLastEvaluated.Size = new System.Drawing.Size(120, 24);
			this.radioButtonLastEvaluated.TabIndex = 1;
			this.radioButtonLastEvaluated.TabStop = true;
			this.radioButtonLastEvaluated.Text = "Utolsó kiértékelés";
			// 
			// radioButtonEvaluateNow
			// 
			this.radioButtonEvaluateNow.Location = new System.Drawing.Point(16, 20);
			this.radioButtonEvaluateNow.Name = "radioButtonEvaluateNow";
			this.radioButtonEvaluateNow.Size = new System.Drawing.Size(116, 24);
			this.radioButtonEvaluateNow.TabIndex = 0;
			this.radioButtonEvaluateNow.Text = "Kiértékelés most";
			this.radioButtonEvaluateNow.CheckedChanged += new System.EventHandler(this.radioButtonEvaluateNow_CheckedChanged);
			// 
			// pictureBox
			// 
			this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
			this.pictureBox.Location = new System.Drawing.Point(16, 38);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(32, 32);
			this.pictureBox.TabIndex = 11;
			this.pictureBox.TabStop = false;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.Location = new System.Drawing.Point(428, 12);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "&OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.Location = new System.Drawing.Point(428, 40);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 17;
			this.buttonCancel.Text = "&Mégse";
			// 
			// comboboxProject
			// 
			this.comboboxProject.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboboxProject.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboboxProject.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxProject.ImageList = null;
			this.comboboxProject.Location = new System.Drawing.Point(116, 36);
			this.comboboxProject.Name = "comboboxProject";
			this.comboboxProject.SelectedValue_TypeSafe = null;
			this.comboboxProject.SelectedValueType = null;
			this.comboboxProject.Size = new System.Drawing.Size(268, 21);
			this.comboboxProject.TabIndex = 9;
			this.comboboxProject.ValueMemberType = null;
			// 
			// comboboxCompany
			// 
			this.comboboxCompany.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.comboboxCompany.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboboxCompany.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxCompany.ImageList = null;
			this.comboboxCompany.Location = new System.Drawing.Point(116, 8);
			this.comboboxCompany.Name = "comboboxCompany";
			this.comboboxCompany.SelectedValue_TypeSafe = null;
			this.comboboxCompany.SelectedValueType = null;
			this.comboboxCompany.Size = new System.Drawing.Size(268, 21);
			this.comboboxCompany.TabIndex = 10;
			this.comboboxCompany.ValueMemberType = null;
			// 
			// EvaluationParamsForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(518, 248);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupboxParameters);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EvaluationParamsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Riport Paraméterei";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EvaluationParamsForm_FormClosing);
			this.groupboxParameters.ResumeLayout(false);
			this.panelParameters.ResumeLayout(false);
			this.groupBoxEvaluate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void checkBoxReportTemplate_CheckedChanged(object sender, EventArgs e)
		{
		
		}

		private void radioButtonEvaluateNow_CheckedChanged(object sender, EventArgs e)
		{
			// The designer starts the panel disabled with "last evaluation" checked, so the fields
			// become editable only after the user selects "evaluate now".
			panelParameters.Enabled = radioButtonEvaluateNow.Checked;
		}

		/// <summary>
		/// Runs on every close, including Cancel and the window's close box, so the last-shown
		/// values are stored whatever the outcome.
		/// </summary>
		private void EvaluationParamsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any exception while storing is caught and ignored, so the form still closes.
			try
			{
				Settings.Instance.ReportStartDate	= datetimepickerTerritory.Value;
				Settings.Instance.ReportEndDate		= datetimepickerTerritory2.Value;

				// A combo with no selection is skipped, so the stored id is not replaced with 0.
				if (comboboxCompany.SelectedValue != null)
				{
					Settings.Instance.ReportCompanyID	= Convert.ToInt32(comboboxCompany.SelectedValue);
				}
				if (comboboxProject.SelectedValue != null)
				{
					Settings.Instance.ReportProjectID	= Convert.ToInt32(comboboxProject.SelectedValue);
				}
			}
			catch
			{}
		}
	}
}
