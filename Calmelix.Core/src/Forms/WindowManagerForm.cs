/*
 * Lists the visible MDI siblings of this window and acts on the chosen ones. RefreshList rebuilds
 * the list on Load and on every Activated, so windows opened or closed meanwhile show up when the
 * user comes back. WindowItem keeps the form itself while the list shows its caption. CSForm
 * windows are minimised and restored through their own methods and WindowState2; other forms use
 * WindowState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Window Manager (F11): lists the open windows of the main window; the chosen ones are switched
	/// to, minimised or closed. The main menu, its slider and this window are not listed.
	/// </summary>
	public class WindowManagerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxWindows;
		private System.Windows.Forms.Button buttonActivate;
		private System.Windows.Forms.Button buttonMinimize;
		private System.Windows.Forms.Button buttonClose;

		public WindowManagerForm()
		{
			InitializeComponent();
		}

		// The list item: shows the window's caption.
		private class WindowItem
		{
			public Form Form;
			public WindowItem(Form form) { Form = form; }
			public override string ToString() { return Form.Text; }
		}

		private void RefreshList()
		{
			listBoxWindows.Items.Clear();
			// When this window is not an MDI child there are no siblings, so the list stays empty.
			if (MdiParent == null)
				return;
			foreach (Form f in MdiParent.MdiChildren)
			{
				if (f != this && f.Visible && !(f is MainMenuForm) && !(f is MainMenuSliderForm))
					listBoxWindows.Items.Add(new WindowItem(f));
			}
		}

		private void WindowManagerForm_Activated(object sender, EventArgs e)
		{
			RefreshList();
		}

		private void buttonActivate_Click(object sender, EventArgs e)
		{
			WindowItem item = listBoxWindows.SelectedItem as WindowItem;
			if (item == null)
				return;
			// CSForm tracks its minimised state in WindowState2, so its own Restore is used rather
			// than WindowState.
			if (item.Form is CSForm && ((CSForm)item.Form).WindowState2 == FormWindowState.Minimized)
				((CSForm)item.Form).Restore();
			else if (item.Form.WindowState == FormWindowState.Minimized)
				item.Form.WindowState = FormWindowState.Normal;
			item.Form.BringToFront();
			item.Form.Activate();
		}

		private void buttonMinimize_Click(object sender, EventArgs e)
		{
			foreach (WindowItem item in listBoxWindows.SelectedItems)
			{
				if (item.Form is CSForm)
					((CSForm)item.Form).Minimalize();
				else
					item.Form.WindowState = FormWindowState.Minimized;
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			foreach (WindowItem item in listBoxWindows.SelectedItems)
				item.Form.Close();
			// Rebuilding drops the closed windows; a window that cancels its close stays listed.
			RefreshList();
		}

		private void InitializeComponent()
		{
			this.listBoxWindows = new System.Windows.Forms.ListBox();
			this.buttonActivate = new System.Windows.Forms.Button();
			this.buttonMinimize = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxWindows
			// 
			this.listBoxWindows.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listBoxWindows.IntegralHeight = false;
			this.listBoxWindows.Location = new System.Drawing.Point(8, 8);
			this.listBoxWindows.Name = "listBoxWindows";
			this.listBoxWindows.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxWindows.Size = new System.Drawing.Size(264, 200);
			this.listBoxWindows.DoubleClick += new System.EventHandler(this.buttonActivate_Click);
			// 
			// buttonActivate
			// 
			this.buttonActivate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonActivate.Location = new System.Drawing.Point(8, 216);
			this.buttonActivate.Name = "buttonActivate";
			this.buttonActivate.Size = new System.Drawing.Size(84, 24);
			this.buttonActivate.Text = "Switch to";
			this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
			// 
			// buttonMinimize
			// 
			this.buttonMinimize.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonMinimize.Location = new System.Drawing.Point(98, 216);
			this.buttonMinimize.Name = "buttonMinimize";
			this.buttonMinimize.Size = new System.Drawing.Size(84, 24);
			this.buttonMinimize.Text = "Minimize";
			this.buttonMinimize.Click += new System.EventHandler(this.buttonMinimize_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.buttonClose.Location = new System.Drawing.Point(188, 216);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(84, 24);
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// WindowManagerForm
			// 
			this.ClientSize = new System.Drawing.Size(280, 248);
			this.Controls.Add(this.listBoxWindows);
			this.Controls.Add(this.buttonActivate);
			this.Controls.Add(this.buttonMinimize);
			this.Controls.Add(this.buttonClose);
			// a tool window: MainForm.ManifestForm leaves it at its own size
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "WindowManagerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Window Manager";
			this.Activated += new System.EventHandler(this.WindowManagerForm_Activated);
			this.Load += new System.EventHandler(this.WindowManagerForm_Activated);
			this.ResumeLayout(false);
		}
	}
}
