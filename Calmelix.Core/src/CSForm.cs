using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Calmelix.Core
{
	/// <summary>
	/// Base form of the Calmelix windows (TabBase). It has no system caption: the form draws its
	/// header text from HeaderStartX on, and minimises, maximises and restores itself inside the main
	/// window (WindowState2): minimised it shrinks to a header strip at the bottom of the main
	/// window, maximised it fills the main window's client area. It also carries the bubble-help
	/// chrome: the bubble text and the OK / Dismiss / Next / Disable links.
	/// </summary>
	public class CSForm : System.Windows.Forms.Form
	{
		private const int headerHeight = 27;
		private const int minimizedWidth = 360;

		private System.ComponentModel.IContainer csFormComponents;
		protected System.Windows.Forms.ToolTip toolTipCSForm;
		protected System.Windows.Forms.Panel panelBubble;
		protected System.Windows.Forms.Label labelBubbleText;
		protected System.Windows.Forms.LinkLabel linkLabelBubbleOK;
		protected System.Windows.Forms.LinkLabel linkLabelBubbleDismiss;
		protected System.Windows.Forms.LinkLabel linkLabelBubbleNext;
		protected System.Windows.Forms.LinkLabel linkLabelDisable;

		private FormWindowState windowState2 = FormWindowState.Normal;
		private FormWindowState stateBeforeMinimize = FormWindowState.Normal;
		private Rectangle normalBounds = Rectangle.Empty;
		private Size normalMinimumSize = Size.Empty;
		private int headerStartX = 4;
		private Point dragStart = Point.Empty;
		private Control fittedTo;
		private bool mappingState;

		public CSForm()
		{
			InitializeCSForm();
			this.FormBorderStyle = FormBorderStyle.None;
		}

		#region Window state

		/// <summary>
		/// The state the form keeps itself in; WindowState stays Normal.
		/// </summary>
		public FormWindowState WindowState2
		{
			get { return windowState2; }
		}

		/// <summary>
		/// Left edge of the header text, right of the tool bar the form shows in its header.
		/// </summary>
		public int HeaderStartX
		{
			get { return headerStartX; }
			set
			{
				headerStartX = value;
				Invalidate(new Rectangle(0, 0, Width, headerHeight));
			}
		}

		public virtual void Minimalize()
		{
			if (windowState2 == FormWindowState.Minimized)
				return;
			stateBeforeMinimize = windowState2;
			windowState2 = FormWindowState.Minimized;
			normalMinimumSize = MinimumSize;
			MinimumSize = Size.Empty;
			Rectangle area = ParentArea();
			int others = 0;
			if (MdiParent != null)
			{
				foreach (Form f in MdiParent.MdiChildren)
				{
					if (f != this && f is CSForm && ((CSForm)f).WindowState2 == FormWindowState.Minimized && f.Visible)
						others++;
				}
			}
			// strips fill the bottom row from the left, then the rows above it
			int columns = Math.Max(1, area.Width / minimizedWidth);
			Bounds = new Rectangle(area.Left + (others % columns) * minimizedWidth,
				area.Bottom - headerHeight * (1 + others / columns), minimizedWidth, headerHeight);
		}

		public virtual void Maximalize()
		{
			if (windowState2 == FormWindowState.Minimized)
				MinimumSize = normalMinimumSize;
			windowState2 = FormWindowState.Maximized;
			FitToParent();
		}

		/// <summary>
		/// From minimised back to the state before; from maximised to the normal bounds.
		/// </summary>
		public virtual void Restore()
		{
			if (windowState2 == FormWindowState.Minimized)
			{
				MinimumSize = normalMinimumSize;
				if (stateBeforeMinimize == FormWindowState.Maximized)
				{
					windowState2 = FormWindowState.Maximized;
					FitToParent();
				}
				else
				{
					windowState2 = FormWindowState.Normal;
					Bounds = normalBounds;
				}
			}
			else if (windowState2 == FormWindowState.Maximized)
			{
				windowState2 = FormWindowState.Normal;
				Bounds = normalBounds;
			}
			BringToFront();
		}

		/// <summary>
		/// The restore button of the header: a normal window is maximised, any other restored.
		/// </summary>
		protected void RestoreButtonClick()
		{
			if (windowState2 == FormWindowState.Normal)
				Maximalize();
			else
				Restore();
		}

		/// <summary>
		/// A minimise or maximise through WindowState (the main window minimises its windows so)
		/// goes the form's own way, once the window system has done its part.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			KeepNormalBounds();
			if (!mappingState && WindowState != FormWindowState.Normal && IsHandleCreated)
			{
				mappingState = true;
				BeginInvoke(new MethodInvoker(MapWindowState));
			}
		}

		protected override void OnMove(EventArgs e)
		{
			base.OnMove(e);
			KeepNormalBounds();
		}

		// the normal bounds are kept while the form is in its normal state
		private void KeepNormalBounds()
		{
			if (!mappingState && windowState2 == FormWindowState.Normal && WindowState == FormWindowState.Normal)
				normalBounds = Bounds;
		}

		private void MapWindowState()
		{
			FormWindowState wanted = WindowState;
			try
			{
				if (wanted == FormWindowState.Normal)
					return;
				WindowState = FormWindowState.Normal;
				if (wanted == FormWindowState.Minimized)
					Minimalize();
				else
					Maximalize();
			}
			finally
			{
				mappingState = false;
			}
		}

		private Rectangle ParentArea()
		{
			Control parent = this.Parent;
			if (parent != null)
				return parent.ClientRectangle;
			return Screen.FromControl(this).WorkingArea;
		}

		private void FitToParent()
		{
			Bounds = ParentArea();
			// an MDI child follows its main window while maximised
			if (Parent != null && fittedTo != Parent)
			{
				if (fittedTo != null)
					fittedTo.Resize -= new EventHandler(parent_Resize);
				fittedTo = Parent;
				fittedTo.Resize += new EventHandler(parent_Resize);
			}
		}

		private void parent_Resize(object sender, EventArgs e)
		{
			if (windowState2 == FormWindowState.Maximized && !IsDisposed)
				Bounds = ParentArea();
		}

		/// <summary>
		/// On Windows the main window gets MdiChildActivate with no active child when its last
		/// window closes, and shows the main menu again; Mono raises none then, so the main window is
		/// asked once this window has gone.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			MainForm main = MdiParent as MainForm;
			if (main != null && main.Visible && main.IsHandleCreated)
				main.BeginInvoke(new MethodInvoker(main.ShowMainMenuIfAllMinimalized));
		}

		#endregion

		#region Header

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int x = windowState2 == FormWindowState.Minimized || headerStartX > Width - 140 ? 4 : headerStartX;
			Rectangle r = new Rectangle(x, 0, Math.Max(0, Width - x - 135), headerHeight);
			using (Font font = new Font(Font, FontStyle.Bold))
			{
				TextRenderer.DrawText(e.Graphics, Text, font, r, ForeColor,
					TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate(new Rectangle(0, 0, Width, headerHeight));
		}

		// The header moves a normal window, as a caption would.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && e.Y < headerHeight)
				dragStart = e.Location;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left && !dragStart.IsEmpty && windowState2 == FormWindowState.Normal)
				Location = new Point(Left + e.X - dragStart.X, Top + e.Y - dragStart.Y);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragStart = Point.Empty;
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (PointToClient(Control.MousePosition).Y < headerHeight)
				RestoreButtonClick();
		}

		#endregion

		#region Bubble help

		/// <summary>
		/// Shows the bubble text of BubbleHelp with its links, next to the first point of the bubble.
		/// </summary>
		public void ShowButtonBubble()
		{
			labelBubbleText.Text = BubbleHelp.BubbleText.Replace("\\r\\n", "\r\n");
			Size text = labelBubbleText.GetPreferredSize(new Size(300, 0));
			labelBubbleText.Size = new Size(Math.Max(300, text.Width), text.Height);
			panelBubble.Size = new Size(labelBubbleText.Width + 12, labelBubbleText.Height + 34);
			Point p = new Point(20, headerHeight + 20);
			ArrayList points = BubbleHelp.GetBubblePoints();
			if (points.Count > 0 && points[0] is Point)
			{
				p = PointToClient((Point)points[0]);
				p.Offset(10, 10);
			}
			p.X = Math.Max(0, Math.Min(p.X, ClientSize.Width - panelBubble.Width));
			p.Y = Math.Max(0, Math.Min(p.Y, ClientSize.Height - panelBubble.Height));
			panelBubble.Location = p;
			panelBubble.Visible = true;
			panelBubble.BringToFront();
		}

		public void HideBubbleControls()
		{
			panelBubble.Visible = false;
		}

		private void linkLabelBubbleOK_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BubbleHelp.HideBubble(false);
		}

		private void linkLabelBubbleDismiss_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BubbleHelp.HideBubble(true);
		}

		/// <summary>
		/// BubbleHelp knows this handler by name: it then takes the next bubble of any trigger.
		/// </summary>
		private void linkLabelBubbleNext_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BubbleHelp.HideBubble(false);
			BubbleHelp.BeginForceNext();
			BubbleHelp.Show(this);
			BubbleHelp.EndForceNext();
		}

		private void linkLabelDisable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			BubbleHelp.HideBubble(false);
			BubbleHelp.Enabled = false;
			DataPool.Instance.ShowInfoBoxes = 0;
			DataLayer.Instance.SetEmployeeSetting("SHOW_INFOBOXES", "N");
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (fittedTo != null)
					fittedTo.Resize -= new EventHandler(parent_Resize);
				if (csFormComponents != null)
					csFormComponents.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeCSForm()
		{
			this.csFormComponents = new System.ComponentModel.Container();
			this.toolTipCSForm = new System.Windows.Forms.ToolTip(this.csFormComponents);
			this.panelBubble = new System.Windows.Forms.Panel();
			this.labelBubbleText = new System.Windows.Forms.Label();
			this.linkLabelBubbleOK = new System.Windows.Forms.LinkLabel();
			this.linkLabelBubbleDismiss = new System.Windows.Forms.LinkLabel();
			this.linkLabelBubbleNext = new System.Windows.Forms.LinkLabel();
			this.linkLabelDisable = new System.Windows.Forms.LinkLabel();
			this.panelBubble.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBubble
			// 
			this.panelBubble.BackColor = System.Drawing.SystemColors.Info;
			this.panelBubble.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelBubble.Controls.Add(this.labelBubbleText);
			this.panelBubble.Controls.Add(this.linkLabelBubbleOK);
			this.panelBubble.Controls.Add(this.linkLabelBubbleDismiss);
			this.panelBubble.Controls.Add(this.linkLabelBubbleNext);
			this.panelBubble.Controls.Add(this.linkLabelDisable);
			this.panelBubble.Name = "panelBubble";
			this.panelBubble.Size = new System.Drawing.Size(312, 80);
			this.panelBubble.Visible = false;
			// 
			// labelBubbleText
			// 
			this.labelBubbleText.ForeColor = System.Drawing.SystemColors.InfoText;
			this.labelBubbleText.Location = new System.Drawing.Point(5, 5);
			this.labelBubbleText.Name = "labelBubbleText";
			this.labelBubbleText.Size = new System.Drawing.Size(300, 40);
			// 
			// links at the bottom of the bubble
			// 
			InitializeLink(this.linkLabelBubbleOK, "linkLabelBubbleOK", "OK", 5, new LinkLabelLinkClickedEventHandler(this.linkLabelBubbleOK_LinkClicked));
			InitializeLink(this.linkLabelBubbleDismiss, "linkLabelBubbleDismiss", "Got it", 55, new LinkLabelLinkClickedEventHandler(this.linkLabelBubbleDismiss_LinkClicked));
			InitializeLink(this.linkLabelBubbleNext, "linkLabelBubbleNext", "More", 125, new LinkLabelLinkClickedEventHandler(this.linkLabelBubbleNext_LinkClicked));
			InitializeLink(this.linkLabelDisable, "linkLabelDisable", "Disable", 185, new LinkLabelLinkClickedEventHandler(this.linkLabelDisable_LinkClicked));
			// 
			// CSForm
			// 
			this.Controls.Add(this.panelBubble);
			this.panelBubble.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void InitializeLink(LinkLabel link, string name, string text, int x, LinkLabelLinkClickedEventHandler handler)
		{
			link.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			link.AutoSize = true;
			link.Location = new System.Drawing.Point(x, 56);
			link.Name = name;
			link.Text = text;
			link.LinkClicked += handler;
		}
	}
}
