/*
 * Implements the draggable scroll-bar thumb. Mouse down records the screen pointer position and
 * the collection's scroll offset. Each move during a drag, and the final mouse up, turn the
 * pointer's travel into a new OffsetScrollBars value on the associated collection, measured from
 * the recorded start so that errors do not accumulate. It replaces Button's press handling, so no
 * repeat timer or step scroll starts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.Attributes;
using Xceed.SmartUI.UIStyle;


namespace Xceed.SmartUI.ScrollBars
{
	internal class Thumb : Button
	{
		public Thumb( ScrollButtonType button )
			: base( button )
		{
		}

		private void CalcScroll()
		{
			int delta = 0;

			Point startOffsetScrollBars = Point.Empty;

			// An Up type marks a vertical thumb; any other type is handled as horizontal.
			if( base.ScrollButtonType == ScrollButtonType.Up )
			{
				// Straying sideways by eight thumb widths or more leaves delta at 0, which
				// restores the starting offset below.
				if( Math.Abs( Control.MousePosition.X - m_startPoint.X ) < 8 * this.Bounds.Width )
					delta = Control.MousePosition.Y - m_startPoint.Y;
				
				// Screen travel is scaled by the needed content height over the track length.
				// Example: a 20-pixel drag with 1000 pixels needed, 240 available and a metric of
				// 17 gives 20*1000/206 = 97. Math.Max keeps the divisor at least 1.
				startOffsetScrollBars = new Point( m_startOffsetScrollBars.X, m_startOffsetScrollBars.Y + ( ( delta * base.ContainingCollection.AssociatedCollection.Layout.SizeNeededForDrawingSmartItems.Height ) / Math.Max( base.ContainingCollection.AssociatedCollection.SizeAvailableForDrawingItems.Height - ( 2 * SystemInformation.HorizontalScrollBarThumbWidth ), 1 ) ) );
			}
			else
			{
				if( Math.Abs( Control.MousePosition.Y - m_startPoint.Y ) < 8 * this.Bounds.Height )
					delta = Control.MousePosition.X - m_startPoint.X;

				startOffsetScrollBars = new Point( m_startOffsetScrollBars.X + ( ( delta * base.ContainingCollection.AssociatedCollection.Layout.SizeNeededForDrawingSmartItems.Width ) / Math.Max( base.ContainingCollection.AssociatedCollection.SizeAvailableForDrawingItems.Width - ( 2 * SystemInformation.VerticalScrollBarWidth ), 1 ) ), m_startOffsetScrollBars.Y );
			}

			
			if( delta == 0 )
			{
				base.ContainingCollection.AssociatedCollection.OffsetScrollBars = m_startOffsetScrollBars;
			}
			else
			{
				base.ContainingCollection.AssociatedCollection.OffsetScrollBars = startOffsetScrollBars;
			}
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			m_scroll = true; 
			m_startPoint = Control.MousePosition;
			m_startOffsetScrollBars = base.ContainingCollection.AssociatedCollection.OffsetScrollBars;
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			if( m_scroll && this.HasMouseDown )
			{
				this.CalcScroll();
			}

			base.OnMouseMove( e );
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			if( m_scroll )
			{
				this.CalcScroll();
				m_scroll = false;
			}
		}
		
		protected override void PaintForeground( SmartItemPaintEventArgs e )
		{
			if( e.SmartPaint.UIStyle == UIStyle.UIStyle.Xceed || e.SmartPaint.UIStyle == UIStyle.UIStyle.Office2003 )
			{
				string themePart = "ScrollThumb";
				if( base.ScrollButtonType == ScrollButtonType.Up )
					themePart += "Vertical";

				DrawScrollBarPart( themePart, e.SmartPaint );

				themePart = string.Empty;
				// Gripper lines are drawn only when the thumb is longer along its axis than across
				// it.
				if( base.ScrollButtonType == ScrollButtonType.Up )
				{
					if( e.Bounds.Height > e.Bounds.Width )
						themePart = "ScrollGripperVertical";
				}
				else
				{
					if( e.Bounds.Width > e.Bounds.Height )
						themePart = "ScrollGripper";
				}

				if( themePart != string.Empty )
					DrawScrollBarPart( themePart, e.SmartPaint );

				return;
			}

			// Classic style draws two nested bevel borders, each inset by one pixel, then fills
			// the remaining face.
			Rectangle bounds = e.Bounds;
			e.SmartPaint.DrawBorder( SystemColors.ControlLight, SystemColors.ControlDarkDark, bounds );
			bounds.Inflate( -1, -1 );
			e.SmartPaint.DrawBorder( SystemColors.ControlLightLight, SystemColors.ControlDark, bounds );
			bounds.Inflate( -1, -1 );
			e.SmartPaint.FillRectangle( SystemColors.Control, bounds );
		}

		private Point m_startOffsetScrollBars = Point.Empty;
		private Point m_startPoint = Point.Empty;
		private bool m_scroll = false;
	}
}
