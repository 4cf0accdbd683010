/*
 * Lays out a fixed, taskbar-less tool window centred on the screen, with a wait text above a
 * progress bar; it has no logic beyond this layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Small progress window of the main form (MainForm.ProgressForm): a line of text over a bar.
	/// </summary>
	public class ProgressForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelText;
		private System.Windows.Forms.ProgressBar progressBar;

		public ProgressForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelText = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// labelText
			// 
			this.labelText.Location = new System.Drawing.Point(12, 9);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(360, 20);
			this.labelText.Text = "Please wait...";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 34);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(360, 20);
			// 
			// ProgressForm
			// 
			this.ClientSize = new System.Drawing.Size(384, 66);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Calmelix";
			this.ResumeLayout(false);
		}
	}
}
