/*
 * Paints the track on either side of a scroll-bar thumb, while clicks go through Button, whose
 * DoScrollClick asks a shaft for the largest step. Up and Down types select the vertical theme
 * part. In classic style the track turns black while it is pressed under the pointer and otherwise
 * shows a 50% hatch of the window and control colors.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Xceed.SmartUI.Attributes;
using Xceed.SmartUI.UIStyle;


namespace Xceed.SmartUI.ScrollBars
{
	internal class Shaft : Button
	{
		public Shaft( ScrollButtonType button )
			: base( button )
		{
		}

		protected override void PaintForeground( SmartItemPaintEventArgs e )
		{
			if( e.SmartPaint.UIStyle == UIStyle.UIStyle.Xceed || e.SmartPaint.UIStyle == UIStyle.UIStyle.Office2003 )
			{
				string themePart = "ScrollShaft";
				if( base.ScrollButtonType == ScrollButtonType.Up || base.ScrollButtonType == ScrollButtonType.Down )
					themePart += "Vertical";

				DrawScrollBarPart( themePart, e.SmartPaint );
				return;
			}

			if( this.HasMouseDown && this.HasMouseOver )
			{
				e.SmartPaint.FillRectangle( System.Drawing.Color.Black, e.Bounds );
			}
			else
			{
				using( HatchBrush brush = new HatchBrush( HatchStyle.Percent50, SystemColors.Window, SystemColors.Control ) )
				{
					e.Graphics.FillRectangle( brush, e.Bounds );
				}
			}
		}
	}
}
