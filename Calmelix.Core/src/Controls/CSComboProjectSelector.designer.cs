namespace Calmelix.Core.Controls
{
    partial class CSComboProjectSelector
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSComboProjectSelector));
            this.buttonOpenProjectTypeSelecor = new System.Windows.Forms.Button();
            this.buttonOpenTree = new System.Windows.Forms.Button();
            this.comboBoxProject = new Calmelix.Core.Controls.CSComboBox();
            this.SuspendLayout();
            // 
            // buttonOpenProjectTypeSelecor
            // 
            this.buttonOpenProjectTypeSelecor.BackColor = System.Drawing.Color.White;
            this.buttonOpenProjectTypeSelecor.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOpenProjectTypeSelecor.Location = new System.Drawing.Point(127, 0);
            this.buttonOpenProjectTypeSelecor.Name = "buttonOpenProjectTypeSelecor";
            this.buttonOpenProjectTypeSelecor.Size = new System.Drawing.Size(25, 21);
            this.buttonOpenProjectTypeSelecor.TabIndex = 3;
            this.buttonOpenProjectTypeSelecor.Text = "...";
            this.buttonOpenProjectTypeSelecor.UseVisualStyleBackColor = false;
            this.buttonOpenProjectTypeSelecor.Visible = false;
            this.buttonOpenProjectTypeSelecor.Click += new System.EventHandler(this.buttonOpenProjectTypeSelecor_Click);
            // 
            // buttonOpenTree
            // 
            this.buttonOpenTree.BackColor = System.Drawing.Color.White;
            this.buttonOpenTree.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOpenTree.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenTree.Image")));
            this.buttonOpenTree.Location = new System.Drawing.Point(102, 0);
            this.buttonOpenTree.Name = "buttonOpenTree";
            this.buttonOpenTree.Size = new System.Drawing.Size(25, 21);
            this.buttonOpenTree.TabIndex = 1;
            this.buttonOpenTree.UseVisualStyleBackColor = false;
            this.buttonOpenTree.Click += new System.EventHandler(this.buttonOpenTree_Click);
            // 
            // comboBoxProject
            // 
            this.comboBoxProject.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxProject.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxProject.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProject.FormattingEnabled = true;
            this.comboBoxProject.ImageList = null;
            this.comboBoxProject.Location = new System.Drawing.Point(0, 0);
            this.comboBoxProject.Name = "comboBoxProject";
            this.comboBoxProject.NullText = "";
            this.comboBoxProject.SelectedValue_TypeSafe = null;
            this.comboBoxProject.SelectedValueType = null;
            this.comboBoxProject.Size = new System.Drawing.Size(102, 21);
            this.comboBoxProject.TabIndex = 0;
            this.comboBoxProject.ValueMemberType = null;
            this.comboBoxProject.SelectedValueChanged += new System.EventHandler(this.comboBoxProject_SelectedValueChanged);
            // 
            // CSComboProjectSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxProject);
            this.Controls.Add(this.buttonOpenTree);
            this.Controls.Add(this.buttonOpenProjectTypeSelecor);
            this.Name = "CSComboProjectSelector";
            this.Size = new System.Drawing.Size(152, 21);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonOpenTree;
        private CSComboBox comboBoxProject;
        private System.Windows.Forms.Button buttonOpenProjectTypeSelecor;
    }
}
