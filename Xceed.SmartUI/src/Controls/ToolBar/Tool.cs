// Tool: a button of the SmartToolBar, with an image and/or text. Its shortcut key, pressed on the
// parent form, clicks it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.ToolBar
{
   public class Tool : SmartItem, IShortcut
   {
      public Tool( )
      {
      }

      public Tool( string text )
         : base( text )
      {
      }

      public Shortcut Shortcut
      {
         get
         {
            return m_shortcut;
         }
         set
         {
            m_shortcut = value;
         }
      }

      /// <summary>
      /// The text that names the shortcut to the user.
      /// </summary>
      public string ShortcutText
      {
         get
         {
            return m_shortcutText;
         }
         set
         {
            m_shortcutText = ( value == null ) ? string.Empty : value;
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         Size imageSize = ItemDrawing.GetImageSize( this );
         Size textSize = ItemDrawing.MeasureText( graphics, this.Text, font, format );

         int width = 6 + imageSize.Width + textSize.Width;

         if( imageSize.Width > 0 && textSize.Width > 0 )
            width += 4;

         return new Size( Math.Max( width, 22 ), Math.Max( 22, Math.Max( imageSize.Height, textSize.Height ) + 6 ) );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         ItemDrawing.DrawHighlight( this, e.SmartPaint, e.Bounds );
         this.PaintImageAndText( e, e.Bounds );
      }

      /// <summary>
      /// The image at the left, vertically centred, and the text after it.
      /// </summary>
      internal void PaintImageAndText( SmartItemPaintEventArgs e, Rectangle bounds )
      {
         int x = bounds.Left + 3;
         Image image = ItemDrawing.GetImage( this );

         if( image != null )
         {
            e.SmartPaint.DrawImage( image, new Rectangle( x, bounds.Top + ( bounds.Height - image.Height ) / 2, image.Width, image.Height ), this.IsEnabled );
            x += image.Width + 4;
         }

         using( StringFormat format = ItemDrawing.CreateFormat( this, StringAlignment.Near ) )
         {
            e.SmartPaint.DrawString( this.Text, ItemDrawing.GetFont( this ), ItemDrawing.GetTextColor( this, e.SmartPaint ), new Rectangle( x, bounds.Top, bounds.Right - x, bounds.Height ), format );
         }
      }

      private Shortcut m_shortcut = Shortcut.None;
      private string m_shortcutText = string.Empty;
   }
}
