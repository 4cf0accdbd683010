/*
 * Lays out a horizontal scroll bar by mirroring the vertical layout along the x axis. Items 0 to 4
 * are the left button, the shaft left of the thumb, the thumb, the shaft right of it and the right
 * button, with an optional sixth item at the far right. Thumb size and offset come from comparing
 * the visible area with the width the scrolled collection needs. All parts are disabled when
 * everything already fits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Xceed.SmartUI.ScrollBars
{
	internal class HorizontalScrollBarLayout : VerticalScrollBarLayout
	{
		protected override void Layout()
		{
			// The system horizontal scroll bar height serves both as the bar height and as each
			// button's width.
			int scrollBarWidth = SystemInformation.HorizontalScrollBarHeight;
			
			int reducedWidth = 0;
			int thumbOffset = 0;
			int thumbWidth = 0;
			
			int x;

			if( this.SizeNeededForSmartItemCollection.Width > 0 )
			{
				// Example with container width 300, 17-pixel buttons and 1000 needed: the track is
				// 266, a visible width of 250 gives a thumb of 66, and a visible left of 400 gives
				// an offset of 106. reducedWidth is 0 here, so it drops out of each sum.
				if( this.ContainerSize.Width > 0 )
				{
					// thumb greater or equal than 8 pixels
					thumbWidth = Math.Max( 8, ( ( ( this.ContainerSize.Width - ( 2 * scrollBarWidth ) - reducedWidth ) * this.VisibleArea.Width ) / this.SizeNeededForSmartItemCollection.Width ) );
			
					thumbOffset = Math.Max( 0, ( ( ( this.ContainerSize.Width - ( 2 * scrollBarWidth ) - reducedWidth ) * this.VisibleArea.Left ) / this.SizeNeededForSmartItemCollection.Width ) );

					// Pins the thumb to the right end when it would overrun the track or when the
					// visible area already reaches the end of the content.
					if( ( this.ContainerSize.Width < ( reducedWidth + thumbOffset + thumbWidth + ( 2*scrollBarWidth ) ) )
						|| ( ( this.VisibleArea.Right ) >= this.SizeNeededForSmartItemCollection.Width ) )
					{
						// the thumb should be at the right end of the control
						thumbOffset = ( this.ContainerSize.Width - thumbWidth - ( 2 * scrollBarWidth ) - reducedWidth );
					}
				}
			}
            
			// note: thumb minimum width is 8 pixels
			if( this.VisibleArea.Width >= this.SizeNeededForSmartItemCollection.Width )
			{
				// A zero thumb and offset leave the right shaft filling the whole track below.
				thumbWidth = 0;
				thumbOffset = 0;
                
				// disable them
				foreach( SmartItem item in this.SmartItems )
					item.Enabled = false;
                
                
			}
			else
			{
				// enable them
				foreach( SmartItem item in this.SmartItems )
					item.Enabled = true;
			}
			
			if( this.SmartItems.Count >= 5 )
			{
				// The full layout needs room for both buttons plus the 8-pixel minimum thumb.
				// Otherwise the buttons split the width, and only the shaft between them remains,
				// if there is room.
				if( this.ContainerSize.Width > ( 2 * scrollBarWidth ) + 8 )
				{
					this.SetSmartItemBounds( 
						this.SmartItems[ 0 ], new Rectangle( 
						0, 0, scrollBarWidth, scrollBarWidth ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 1 ], new Rectangle(
						scrollBarWidth, 0, thumbOffset, scrollBarWidth ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 2 ], new Rectangle(
						scrollBarWidth + thumbOffset, 0, thumbWidth, scrollBarWidth ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 3 ], new Rectangle(
						scrollBarWidth + thumbOffset + thumbWidth, 0, ( this.ContainerSize.Width - ( 2 * scrollBarWidth ) - thumbWidth - thumbOffset - reducedWidth ), scrollBarWidth ) );
					this.SetSmartItemBounds( 
						this.SmartItems[ 4 ], new Rectangle(
						this.ContainerSize.Width - scrollBarWidth - reducedWidth, 0, scrollBarWidth, scrollBarWidth ) );
					if( this.SmartItems.Count > 5 )
					{
						this.SetSmartItemBounds( 
							this.SmartItems[ 5 ], new Rectangle(
							this.ContainerSize.Width - reducedWidth, 0, reducedWidth, scrollBarWidth ) );
					}
				}
				else
				{
					// Example: a width of 20 with 17-pixel buttons gives buttons 10 wide and no
					// shaft, since 20 is not more than 34.
					x = Math.Min( scrollBarWidth, this.ContainerSize.Width / 2 );

					this.SetSmartItemBounds( 
						this.SmartItems[ 0 ], new Rectangle(
						0, 0, x, scrollBarWidth ) );
					if( this.ContainerSize.Width > ( 2 * scrollBarWidth ) )
						this.SetSmartItemBounds( 
							this.SmartItems[ 1 ], new Rectangle(
							x, 0, this.ContainerSize.Width - ( 2 * x ), scrollBarWidth ) );
					else
						this.SetSmartItemBounds(
							this.SmartItems[ 1 ], Rectangle.Empty );
					this.SetSmartItemBounds( 
						this.SmartItems[ 2 ], Rectangle.Empty );
					this.SetSmartItemBounds( 
						this.SmartItems[ 3 ], Rectangle.Empty );
					this.SetSmartItemBounds( 
						this.SmartItems[ 4 ], new Rectangle(
						this.ContainerSize.Width - x, 0, x, scrollBarWidth ) );
					if( this.SmartItems.Count > 5 )
					{
						this.SetSmartItemBounds(
							this.SmartItems[ 5 ], Rectangle.Empty );
					}
				}
			}
		}
	}
}
