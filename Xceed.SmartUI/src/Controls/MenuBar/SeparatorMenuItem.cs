// SeparatorMenuItem: a line between groups of menu items.
using System;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.MenuBar
{
   public class SeparatorMenuItem : SmartItem
   {
      public SeparatorMenuItem( )
      {
      }

      /// <summary>
      /// A separator takes no selection.
      /// </summary>
      public override bool CanBeSelected
      {
         get
         {
            return false;
         }
      }

      protected override bool DefaultFitWidthToLayout
      {
         get
         {
            return true;
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         // Only a minimum width is given, the image column plus 8, since the width fits the
         // layout. The height is a fixed 5 px.
         return new Size( MenuItem.ImageColumnWidth + 8, 5 );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         e.SmartPaint.FillRectangle( e.SmartPaint.GetThemeColor( ThemeColor.ImageMargin ), new Rectangle( 0, 0, MenuItem.ImageColumnWidth, e.Bounds.Height ) );
         // A 1-px line at half the height (y = 2 for the 5-px item), running from 6 px past the
         // image column to the right edge. The image column fill to its left continues the column
         // of the items around it.
         e.SmartPaint.FillRectangle( e.SmartPaint.GetThemeColor( ThemeColor.Separator ), new Rectangle( MenuItem.ImageColumnWidth + 6, e.Bounds.Height / 2, e.Bounds.Width - MenuItem.ImageColumnWidth - 6, 1 ) );
      }
   }
}
