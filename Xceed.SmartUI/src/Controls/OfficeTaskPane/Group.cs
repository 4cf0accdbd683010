// Group: a titled group of the SmartOfficeTaskPane. Its title is drawn over a rule; its items
// (Tasks and tree Nodes) are laid out below it, indented.
using System;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.OfficeTaskPane
{
   public class Group : SmartItem
   {
      public Group( string text )
         : base( text )
      {
         // Margins are left, top, right, bottom, so the children sit 10 px in from the left and 4
         // px below the title.
         this.Items.InnerMargins = new Margins( 10, 4, 0, 0 );
      }

      protected internal override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            // Task is the preferred child type.
            return new Type[ ] { typeof( Task ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         // The children are stacked by a VerticalItemsLayout built with 2.
         return new VerticalItemsLayout( 2 );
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
         Size textSize = ItemDrawing.MeasureText( graphics, this.Text, font, format );

         // The text size plus 8 px of width and 6 px of height. The extra height includes the 2-px
         // rule drawn under the text.
         return new Size( textSize.Width + 8, textSize.Height + 6 );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Rectangle bounds = e.Bounds;
         Color textColor = ItemDrawing.GetTextColor( this, e.SmartPaint );

         using( StringFormat format = ItemDrawing.CreateFormat( this, StringAlignment.Near ) )
         {
            // The text is drawn 2 px in from the left, in the area above the bottom 2 px that the
            // rule uses.
            e.SmartPaint.DrawString( this.Text, ItemDrawing.GetFont( this ), textColor, new Rectangle( 2, 0, bounds.Width - 2, bounds.Height - 2 ), format );
         }

         // The bottom 2 px across the full width are filled by FillShadeRectangle, using the text
         // colour and the Separator colour.
         e.SmartPaint.FillShadeRectangle( new Rectangle( 0, bounds.Height - 2, bounds.Width, 2 ), textColor, e.SmartPaint.GetThemeColor( ThemeColor.Separator ) );
      }
   }
}
