// Task: a link-like entry of a task pane Group: its image, then its text, which a click runs.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.OfficeTaskPane
{
   public class Task : SmartItem
   {
      public Task( string text )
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

      /// <summary>
      /// The hand cursor is the default over a task.
      /// </summary>
      protected override Cursor DefaultCursor
      {
         get
         {
            return Cursors.Hand;
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         // Size and paint go through the static helpers below, which tree nodes also call, so both
         // kinds of item measure and draw alike.
         return ImageTextSize( this, graphics, font, format );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         PaintImageText( this, e );
      }

      /// <summary>
      /// Tasks and tree nodes share this look: image at the left, text after it.
      /// </summary>
      internal static Size ImageTextSize( SmartItem item, Graphics graphics, Font font, StringFormat format )
      {
         Size imageSize = ItemDrawing.GetImageSize( item );
         Size textSize = ItemDrawing.MeasureText( graphics, item.Text, font, format );

         // The width is image plus text plus 4 (2 px of inset on each side), and 6 more when there
         // is an image. A 16-wide image with 50-wide text gives 76; the same text alone gives 54.
         int width = imageSize.Width + textSize.Width + 4;

         if( imageSize.Width > 0 )
            width += 6;

         // The height is the taller of image and text plus 4.
         return new Size( width, Math.Max( imageSize.Height, textSize.Height ) + 4 );
      }

      internal static void PaintImageText( SmartItem item, SmartItemPaintEventArgs e )
      {
         Rectangle bounds = e.Bounds;
         // Drawing starts 2 px in, the left half of the 4 px that ImageTextSize adds.
         int x = 2;
         Image image = ItemDrawing.GetImage( item );

         if( image != null )
         {
            // The image is drawn at its own size, vertically centred, with the item's IsEnabled
            // passed along.
            e.SmartPaint.DrawImage( image, new Rectangle( x, ( bounds.Height - image.Height ) / 2, image.Width, image.Height ), item.IsEnabled );
            // The text moves past the image plus the same 6 px gap that ImageTextSize counts, so
            // measuring and painting agree.
            x += image.Width + 6;
         }

         using( StringFormat format = ItemDrawing.CreateFormat( item, StringAlignment.Near ) )
         {
            // The text takes the rest of the width, from x to the right edge.
            e.SmartPaint.DrawString( item.Text, ItemDrawing.GetFont( item ), ItemDrawing.GetTextColor( item, e.SmartPaint ), new Rectangle( x, 0, bounds.Width - x, bounds.Height ), format );
         }
      }
   }
}
