// MenuTool: a tool that drops down a menu of its items (MenuBar.MenuItem and SeparatorMenuItem).
using System;
using System.Drawing;
using Xceed.SmartUI.Attributes;
using Xceed.SmartUI.Controls.MenuBar;

namespace Xceed.SmartUI.Controls.ToolBar
{
   [DropDown( typeof( MenuDropDownForm ) )]
   public class MenuTool : Tool
   {
      public MenuTool( )
      {
      }

      protected internal override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( MenuBar.MenuItem ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new VerticalItemsLayout( 0 );
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         Size size = base.CalculateSize( graphics, font, format );

         return new Size( size.Width + 10, size.Height );
      }

      /// <summary>
      /// The tool, with a small arrow at its right that shows it opens a menu.
      /// </summary>
      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         ItemDrawing.DrawHighlight( this, e.SmartPaint, e.Bounds );
         this.PaintImageAndText( e, new Rectangle( 0, 0, e.Bounds.Width - 10, e.Bounds.Height ) );

         int x = e.Bounds.Width - 9;
         int y = e.Bounds.Height / 2 - 1;

         using( SolidBrush brush = new SolidBrush( ItemDrawing.GetTextColor( this, e.SmartPaint ) ) )
         {
            e.Graphics.FillPolygon( brush, new Point[ ] { new Point( x, y ), new Point( x + 6, y ), new Point( x + 3, y + 3 ) } );
         }
      }
   }
}
