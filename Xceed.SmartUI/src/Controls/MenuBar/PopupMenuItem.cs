// PopupMenuItem: a menu item that opens a sub-menu of its own items to its right.
using System;
using System.Drawing;
using Xceed.SmartUI.Attributes;

namespace Xceed.SmartUI.Controls.MenuBar
{
   [DropDown( typeof( MenuDropDownForm ) )]
   public class PopupMenuItem : MenuItem
   {
      public PopupMenuItem( string text )
         : base( text )
      {
      }

      public PopupMenuItem( string text, int imageIndex )
         : base( text, imageIndex )
      {
      }

      protected internal override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( MenuItem ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new VerticalItemsLayout( 0 );
      }

      /// <summary>
      /// The item draws as a menu item, with an arrow to the sub-menu at its right end.
      /// </summary>
      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         base.PaintForeground( e );

         int x = e.Bounds.Width - 12;
         int y = e.Bounds.Height / 2;

         using( SolidBrush brush = new SolidBrush( ItemDrawing.GetTextColor( this, e.SmartPaint ) ) )
         {
            e.Graphics.FillPolygon( brush, new Point[ ] { new Point( x, y - 4 ), new Point( x, y + 4 ), new Point( x + 4, y ) } );
         }
      }
   }
}
