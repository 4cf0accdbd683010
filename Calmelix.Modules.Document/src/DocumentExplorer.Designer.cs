using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Document
{
	partial class DocumentExplorer
	{
		private CSProjectSelector csProjectSelectorExplorer;
		
		private System.Windows.Forms.Splitter splitter1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentExplorer));
            this.csProjectSelectorExplorer = new Calmelix.Core.Controls.CSProjectSelector();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // documentList
            // 
            this.documentList.Location = new System.Drawing.Point(220, 0);
            this.documentList.Size = new System.Drawing.Size(516, 492);
            // 
            // list
            // 
            this.list.Controls.Add(this.splitter1);
            this.list.Controls.Add(this.csProjectSelectorExplorer);
            this.list.Controls.SetChildIndex(this.csProjectSelectorExplorer, 0);
            this.list.Controls.SetChildIndex(this.splitter1, 0);
            this.list.Controls.SetChildIndex(this.documentList, 0);
            // 
            // buttonRestore
            // 
            this.buttonRestore.FlatAppearance.BorderSize = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimizeMainform
            // 
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
            // 
            // csProjectSelectorExplorer
            // 
            this.csProjectSelectorExplorer.AllowDrop = true;
            this.csProjectSelectorExplorer.CheckedProjectIds = ((System.Collections.ArrayList)(resources.GetObject("csProjectSelectorExplorer.CheckedProjectIds")));
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedValue = 0;
            this.csProjectSelectorExplorer.ComboBoxProjectFilters_SelectedIndex = -1;
            this.csProjectSelectorExplorer.Dock = System.Windows.Forms.DockStyle.Left;
            this.csProjectSelectorExplorer.Location = new System.Drawing.Point(0, 0);
            this.csProjectSelectorExplorer.Mode = Calmelix.Core.Controls.CSProjectSelector.Modes.Explorer;
            this.csProjectSelectorExplorer.Name = "csProjectSelectorExplorer";
            this.csProjectSelectorExplorer.SelectedProjectId = null;
            this.csProjectSelectorExplorer.Size = new System.Drawing.Size(216, 492);
            this.csProjectSelectorExplorer.TabIndex = 10;
            this.csProjectSelectorExplorer.Title = "Select folder";
            this.csProjectSelectorExplorer.TreeView_BackColor = System.Drawing.Color.Empty;
            this.csProjectSelectorExplorer.TreeView_Enabled = true;
            this.csProjectSelectorExplorer.ComboBoxMethod_SelectedIndexChanged += new System.EventHandler(this.csProjectSelector_BeforeSelect_ComboBoxMethod_SelectedIndexChanged);
            this.csProjectSelectorExplorer.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.csProjectSelector_BeforeSelect);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Gold;
            this.splitter1.Location = new System.Drawing.Point(216, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 492);
            this.splitter1.TabIndex = 11;
            this.splitter1.TabStop = false;
            // 
            // DocumentExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Name = "DocumentExplorer";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
