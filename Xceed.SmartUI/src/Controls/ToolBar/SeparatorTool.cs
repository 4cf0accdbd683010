// SeparatorTool: a vertical line between groups of tools.
using System;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.ToolBar
{
   public class SeparatorTool : SmartItem
   {
      public SeparatorTool( )
      {
      }

      public override bool CanBeSelected
      {
         get
         {
            return false;
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         // A fixed 6×20 size, independent of font and text.
         return new Size( 6, 20 );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         // A 1-px line at half the width (x = 3 for the 6-wide tool), inset 2 px at top and
         // bottom; 16 px long at the default height.
         e.SmartPaint.FillRectangle( e.SmartPaint.GetThemeColor( ThemeColor.Separator ), new Rectangle( e.Bounds.Width / 2, 2, 1, e.Bounds.Height - 4 ) );
      }
   }
}
