using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// A dialog that slides out of one edge of its owner form and back in. Slide() expands or
	/// collapses it in steps of the given share of its full size; collapsed it is hidden. Leaving it
	/// with the mouse while expanded slides it back.
	/// </summary>
	public class SlideDialog : System.Windows.Forms.Form
	{
		public enum SLIDE_DIRECTION
		{
			LEFT,
			RIGHT,
			TOP,
			BOTTOM
		}

		private Form owner;
		private float step;
		private SLIDE_DIRECTION slideDirection = SLIDE_DIRECTION.RIGHT;
		private bool isExpanded = false;
		private bool expanding = false;
		private Size fullSize = Size.Empty;
		private int current;
		private Timer timer;

		public SlideDialog(Form poOwner, float pfStep)
		{
			owner = poOwner;
			// a missing or out of range step slides in one move
			step = pfStep > 0f && pfStep <= 1f ? pfStep : 1f;
			timer = new Timer();
			timer.Interval = 15;
			timer.Tick += new EventHandler(timer_Tick);
			ShowInTaskbar = false;
		}

		public SLIDE_DIRECTION SlideDirection
		{
			get { return slideDirection; }
			set { slideDirection = value; }
		}

		public bool IsExpanded
		{
			get { return isExpanded; }
		}

		private bool Horizontal
		{
			get { return slideDirection == SLIDE_DIRECTION.LEFT || slideDirection == SLIDE_DIRECTION.RIGHT; }
		}

		/// <summary>
		/// Expands a collapsed dialog and collapses an expanded one.
		/// </summary>
		public void Slide()
		{
			if (fullSize.IsEmpty)
				fullSize = Size;
			expanding = !isExpanded;
			isExpanded = expanding;
			if (expanding)
			{
				current = 0;
				Place();
				Show();
				BringToFront();
			}
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			int full = Horizontal ? fullSize.Width : fullSize.Height;
			int delta = Math.Max(1, (int)(full * step));
			current = expanding ? Math.Min(full, current + delta) : Math.Max(0, current - delta);
			Place();
			if (expanding ? current >= full : current <= 0)
			{
				timer.Stop();
				if (!expanding)
				{
					Hide();
					Size = fullSize;
				}
			}
		}

		// Sets the bounds for the shown part (current pixels) at the owner's edge.
		private void Place()
		{
			if (owner == null)
				return;
			Rectangle o = owner.Bounds;
			switch (slideDirection)
			{
				case SLIDE_DIRECTION.RIGHT:
					Bounds = new Rectangle(o.Right, o.Top, current, fullSize.Height);
					break;
				case SLIDE_DIRECTION.LEFT:
					Bounds = new Rectangle(o.Left - current, o.Top, current, fullSize.Height);
					break;
				case SLIDE_DIRECTION.BOTTOM:
					Bounds = new Rectangle(o.Left, o.Bottom, fullSize.Width, current);
					break;
				case SLIDE_DIRECTION.TOP:
					Bounds = new Rectangle(o.Left, o.Top - current, fullSize.Width, current);
					break;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// shown again while expanded (after the owner moved): sit at the owner's edge
			if (Visible && isExpanded && !timer.Enabled && !fullSize.IsEmpty)
			{
				current = Horizontal ? fullSize.Width : fullSize.Height;
				Place();
			}
		}

		protected void SlideDialog_MouseLeave(object sender, EventArgs e)
		{
			if (isExpanded && !timer.Enabled && !RectangleToScreen(ClientRectangle).Contains(Control.MousePosition))
				Slide();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			SlideDialog_MouseLeave(this, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
