// MainMenuItem: a menu title on the SmartMenuBar. Pressing it drops down its menu items.
using System;
using System.Drawing;
using Xceed.SmartUI.Attributes;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.MenuBar
{
   /// <summary>
   /// The DropDown attribute ties this item to MenuDropDownForm as its drop-down window.
   /// </summary>
   [DropDown( typeof( MenuDropDownForm ) )]
   public class MainMenuItem : SmartItem
   {
      public MainMenuItem( string text )
         : base( text )
      {
      }

      protected internal override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            // MenuItem is the only type listed for this item's children.
            return new Type[ ] { typeof( MenuItem ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         // The children are stacked by a VerticalItemsLayout built with 0. Group passes 2 to the
         // same layout and the shortcut bar passes 4.
         return new VerticalItemsLayout( 0 );
      }

      protected override bool DefaultFitHeightToLayout
      {
         get
         {
            return true;
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         Size textSize = ItemDrawing.MeasureText( graphics, this.Text, font, format );

         // The title is its text plus 14 px of width and 6 px of height; for example, a 30×13 text
         // gives a 44×19 title.
         return new Size( textSize.Width + 14, textSize.Height + 6 );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Rectangle bounds = e.Bounds;

         // While its drop-down is open, the title is filled and outlined in the drop-down colours
         // instead of the usual highlight. The text is then drawn centred on top in either case.
         if( this.IsDropDownOpen )
         {
            e.SmartPaint.FillRectangle( e.SmartPaint.GetThemeColor( ThemeColor.DropDownBackground ), bounds );
            e.SmartPaint.DrawRectangle( e.SmartPaint.GetThemeColor( ThemeColor.DropDownBorder ), bounds );
         }
         else
         {
            ItemDrawing.DrawHighlight( this, e.SmartPaint, bounds );
         }

         using( StringFormat format = ItemDrawing.CreateFormat( this, StringAlignment.Center ) )
         {
            e.SmartPaint.DrawString( this.Text, ItemDrawing.GetFont( this ), ItemDrawing.GetTextColor( this, e.SmartPaint ), bounds, format );
         }
      }
   }
}
