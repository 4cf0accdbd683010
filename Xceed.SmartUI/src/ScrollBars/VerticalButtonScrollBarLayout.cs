/*
 * Places just two items: an up button at the top and a down button at the bottom of a column one
 * system scroll-bar width wide. When the height cannot fit both at full size, each takes half, so
 * a height of 30 gives two 15-pixel buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Xceed.SmartUI.ScrollBars
{
	internal class VerticalButtonScrollBarLayout : VerticalScrollBarLayout
	{
		protected override void Layout()
		{
			if( this.SmartItems.Count < 2 )
				return;

			int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;

			if( this.ContainerSize.Height > 2 * scrollBarWidth )
			{
				// the up and down buttons
				this.SetSmartItemBounds( 
					this.SmartItems[ 0 ], new Rectangle(
					0, 0, scrollBarWidth, scrollBarWidth ) );
				this.SetSmartItemBounds( 
					this.SmartItems[ 1 ], new Rectangle(
					0, this.ContainerSize.Height - scrollBarWidth, scrollBarWidth, scrollBarWidth ) );
			}
			else
			{
				int bounds = this.ContainerSize.Height / 2;
				this.SetSmartItemBounds( 
					this.SmartItems[ 0 ], new Rectangle(
					0, 0, scrollBarWidth, bounds ) );
				this.SetSmartItemBounds( 
					this.SmartItems[ 1 ], new Rectangle(
					0, this.ContainerSize.Height - bounds, scrollBarWidth, bounds ) );
			}
		}
	}
}
