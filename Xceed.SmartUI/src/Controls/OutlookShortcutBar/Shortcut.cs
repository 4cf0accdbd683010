// Shortcut: an entry of the SmartOutlookShortcutBar, its image centred above its text.
using System;
using System.Drawing;

namespace Xceed.SmartUI.Controls.OutlookShortcutBar
{
   public class Shortcut : SmartItem
   {
      public Shortcut( string text )
         : base( text )
      {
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
         Size imageSize = ItemDrawing.GetImageSize( this );
         Size textSize = ItemDrawing.MeasureText( graphics, this.Text, font, format );

         // Width is the wider of image and text plus 8. Height is image plus text plus 10. A 32×32
         // image with a 50×13 text gives 58×55.
         return new Size( Math.Max( imageSize.Width, textSize.Width ) + 8, imageSize.Height + textSize.Height + 10 );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Rectangle bounds = e.Bounds;

         ItemDrawing.DrawHighlight( this, e.SmartPaint, bounds );

         // The image starts 4 px from the top, centred across the width.
         int y = 4;
         Image image = ItemDrawing.GetImage( this );

         if( image != null )
         {
            e.SmartPaint.DrawImage( image, new Rectangle( ( bounds.Width - image.Width ) / 2, y, image.Width, image.Height ), this.IsEnabled );
            // The text starts 2 px under the image. Its rectangle stops 2 px above the bottom, so
            // the text is centred in whatever height is left.
            y += image.Height + 2;
         }

         using( StringFormat format = ItemDrawing.CreateFormat( this, StringAlignment.Center ) )
         {
            e.SmartPaint.DrawString( this.Text, ItemDrawing.GetFont( this ), ItemDrawing.GetTextColor( this, e.SmartPaint ), new Rectangle( 0, y, bounds.Width, bounds.Height - y - 2 ), format );
         }
      }
   }
}
