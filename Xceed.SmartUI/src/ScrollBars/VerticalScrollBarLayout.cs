/*
 * Lays out a vertical scroll bar from five items in order: up button, shaft above the thumb,
 * thumb, shaft below the thumb and down button. VisibleArea and SizeNeededForSmartItemCollection
 * must be set before a layout pass. The thumb's length and offset are the visible fraction of the
 * needed height, scaled to the track between the buttons. The horizontal layout derives from this
 * class and reuses both properties.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Xceed.SmartUI.ScrollBars
{
	internal class VerticalScrollBarLayout : SmartLayout
	{
		public Rectangle VisibleArea
		{
			get
			{
				return m_visibleArea;
			}
			set
			{
				m_visibleArea = value;
			}
		}

		public Size SizeNeededForSmartItemCollection
		{
			get
			{
				return m_sizeNeededForSmartItemCollection;
			}
			set
			{
				m_sizeNeededForSmartItemCollection = value;
			}
		}


		protected override void Layout()
		{
			int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
			
			int thumbOffset = 0;
			int thumbHeight = 0;
			
			int x;

			if( this.SizeNeededForSmartItemCollection.Height > 0 )
			{
				if( this.ContainerSize.Height > 0 )
				{
					// thumb greater or equal than 8 pixels
					thumbHeight = Math.Max( 8, ( ( this.ContainerSize.Height - ( 2 * scrollBarWidth ) ) * m_visibleArea.Height ) / this.SizeNeededForSmartItemCollection.Height );
			
					// Example: a container of 200 with 17-pixel buttons gives a 166 track. A
					// visible height of 100 out of 400 needed gives a thumb of 41, and a visible
					// top of 200 gives an offset of 83.
					thumbOffset = Math.Max( 0, ( ( this.ContainerSize.Height - ( 2 * scrollBarWidth ) ) * m_visibleArea.Top ) / this.SizeNeededForSmartItemCollection.Height );

					// If the thumb would run past the down button, or the view already shows the
					// bottom, the offset becomes the track minus the thumb, pinning the thumb to
					// the end; with the numbers above that is 125.
					if( ( this.ContainerSize.Height < ( thumbOffset + thumbHeight + ( 2*scrollBarWidth ) ) )
						|| ( m_visibleArea.Bottom >= this.SizeNeededForSmartItemCollection.Height ) )
					{
						// the thumb should be at the bottom of the control
						thumbOffset = ( this.ContainerSize.Height - thumbHeight - ( 2 * scrollBarWidth ) );
					}
				}
			}

			// note: thumb minimum height is 8 pixels
			if( m_visibleArea.Height >= this.SizeNeededForSmartItemCollection.Height )
			{
				// When the whole content fits, the zero-sized thumb leaves the lower shaft filling
				// the track and every part is disabled.
				thumbHeight = 0;
				thumbOffset = 0;
				
				// disable them
				foreach( SmartItem item in this.SmartItems )
					item.Enabled = false;
                
				// The disabled case repaints the scroll-bar items, while the enabled case repaints
				// the whole control.
				this.SmartItems.Refresh();
			}
			else
			{
				// enable them
				foreach( SmartItem item in this.SmartItems )
					item.Enabled = true;
                
				this.SmartControl.Refresh();
			}
            
			if( this.SmartItems.Count >= 5 )
			{
				if( this.ContainerSize.Height > ( 2 * scrollBarWidth ) + 8 )
				{
					// the up and down buttons
					this.SetSmartItemBounds( 
						this.SmartItems[ 0 ], new Rectangle(
						0, 0, scrollBarWidth, scrollBarWidth ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 1 ], new Rectangle(
						0, scrollBarWidth, scrollBarWidth, thumbOffset ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 2 ], new Rectangle(
						0, scrollBarWidth + thumbOffset, scrollBarWidth, thumbHeight ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 3 ], new Rectangle(
						0, scrollBarWidth + thumbOffset + thumbHeight, scrollBarWidth, this.ContainerSize.Height - ( 2 * scrollBarWidth ) - thumbHeight - thumbOffset ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 4 ], new Rectangle(
						0, this.ContainerSize.Height - scrollBarWidth, scrollBarWidth, scrollBarWidth ) );
				}
				else
				{
					// When the control is no taller than both buttons plus the minimum thumb, each
					// button gets at most half the height and the thumb and lower shaft are
					// hidden.
					x = Math.Min( scrollBarWidth, this.ContainerSize.Height / 2 );

					this.SetSmartItemBounds( 
						this.SmartItems[ 0 ], new Rectangle(
						0, 0, scrollBarWidth, x ) );
					if( this.ContainerSize.Height > ( 2 * scrollBarWidth ) )
						this.SetSmartItemBounds( 
							this.SmartItems[ 1 ], new Rectangle(
							0, x, scrollBarWidth, this.ContainerSize.Height - ( 2 * x ) ) );
					else
						this.SetSmartItemBounds( 
							this.SmartItems[ 1 ], Rectangle.Empty );
					this.SetSmartItemBounds( 
						this.SmartItems[ 2 ], Rectangle.Empty );
					this.SetSmartItemBounds( 
						this.SmartItems[ 3 ], Rectangle.Empty );
					this.SetSmartItemBounds( 
						this.SmartItems[ 4 ], new Rectangle(
						0, this.ContainerSize.Height - x, scrollBarWidth, x ) );
				}
			}
		}
		Rectangle m_visibleArea = Rectangle.Empty;
		Size m_sizeNeededForSmartItemCollection = Size.Empty;
	}
}
