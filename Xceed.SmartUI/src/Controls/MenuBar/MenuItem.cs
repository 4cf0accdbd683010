// MenuItem: a command in a drop-down menu, with an image column, its text and its shortcut. A click
// (mouse or shortcut key) closes the open menus and raises Click.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.MenuBar
{
   public class MenuItem : SmartItem, IShortcut
   {
      /// <summary>
      /// The width of the left column that holds the image or check mark. SeparatorMenuItem reuses
      /// it, and PaintCheck receives it as the column.
      /// </summary>
      internal const int ImageColumnWidth = 24;

      /// <summary>
      /// Used by Items.Add( string ) of the items that hold menu items.
      /// </summary>
      public MenuItem( )
      {
      }

      public MenuItem( string text )
         : base( text )
      {
      }

      public MenuItem( string text, int imageIndex )
         : base( text, imageIndex )
      {
      }

      /// <summary>
      /// The key that clicks the item when pressed on the parent form; Shortcut.None for none.
      /// </summary>
      public Shortcut Shortcut
      {
         get
         {
            return m_shortcut;
         }
         set
         {
            // A new shortcut changes ShortcutText and so the item's width. The ideal size is
            // therefore recalculated before the repaint; setting the same value skips both.
            if( m_shortcut != value )
            {
               m_shortcut = value;
               this.CalculateIdealSize( );
               this.Refresh( );
            }
         }
      }

      protected override bool DefaultFitWidthToLayout
      {
         get
         {
            return true;
         }
      }

      protected override void OnClick( SmartItemClickEventArgs e )
      {
         // The open menus are closed before Click is raised, so handlers run with no menu showing.
         this.CloseDropDown( true );
         base.OnClick( e );
      }

      internal string ShortcutText
      {
         get
         {
            // Shortcut.None gives an empty string instead of a converted key name.
            if( m_shortcut == Shortcut.None )
               return string.Empty;

            // Shortcut values are Keys combinations (modifiers OR key), so the cast lets
            // KeysConverter produce text such as "Ctrl+S".
            return new KeysConverter( ).ConvertToString( (Keys)m_shortcut );
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         Size textSize = ItemDrawing.MeasureText( graphics, this.Text, font, format );
         Size shortcutSize = ItemDrawing.MeasureText( graphics, this.ShortcutText, font, format );
         Size imageSize = ItemDrawing.GetImageSize( this );

         // The width is the image column, an 8 px gap, the text and 24 px of right padding. For
         // example, a 60-wide text gives 24 + 8 + 60 + 24 = 116.
         int width = ImageColumnWidth + 8 + textSize.Width + 24;

         // With a shortcut, its width plus a 16 px gap is added; a 40-wide shortcut text takes 116
         // to 172.
         if( shortcutSize.Width > 0 )
            width += shortcutSize.Width + 16;

         // The height is the taller of text and image plus 6, but never less than 22.
         return new Size( width, Math.Max( 22, Math.Max( textSize.Height, imageSize.Height ) + 6 ) );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Rectangle bounds = e.Bounds;

         // The image column is filled before the highlight. The highlight spans the whole bounds,
         // so it lies on top of the column.
         e.SmartPaint.FillRectangle( e.SmartPaint.GetThemeColor( ThemeColor.ImageMargin ), new Rectangle( 0, 0, ImageColumnWidth, bounds.Height ) );
         ItemDrawing.DrawHighlight( this, e.SmartPaint, bounds );

         // The check is drawn after the highlight and before the image. The base PaintCheck draws
         // nothing; CheckMenuItem overrides it.
         this.PaintCheck( e, new Rectangle( 0, 0, ImageColumnWidth, bounds.Height ) );

         Image image = ItemDrawing.GetImage( this );

         if( image != null )
         {
            // Each axis is clamped to 16 separately, so the image is not scaled in proportion. For
            // example, 32×24 is drawn at 16×16 and 20×10 at 16×10, centred in the column.
            Size size = new Size( Math.Min( image.Width, 16 ), Math.Min( image.Height, 16 ) );
            e.SmartPaint.DrawImage( image, new Rectangle( ( ImageColumnWidth - size.Width ) / 2, ( bounds.Height - size.Height ) / 2, size.Width, size.Height ), this.IsEnabled );
         }

         Color textColor = ItemDrawing.GetTextColor( this, e.SmartPaint );
         // The text area starts after the column and the 8 px gap and stops 16 px short of the
         // right edge. The text and the shortcut share this rectangle.
         Rectangle textBounds = new Rectangle( ImageColumnWidth + 8, 0, bounds.Width - ImageColumnWidth - 8 - 16, bounds.Height );

         using( StringFormat format = ItemDrawing.CreateFormat( this, StringAlignment.Near ) )
         {
            e.SmartPaint.DrawString( this.Text, this.Font, textColor, textBounds, format );

            // The same rectangle is reused with right alignment for the shortcut. Hotkey prefixes
            // are turned off, so an ampersand in the key text is drawn as-is rather than as a
            // mnemonic.
            format.Alignment = StringAlignment.Far;
            format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            e.SmartPaint.DrawString( this.ShortcutText, this.Font, textColor, textBounds, format );
         }
      }

      /// <summary>
      /// Check items draw their mark in the image column.
      /// </summary>
      internal virtual void PaintCheck( SmartItemPaintEventArgs e, Rectangle column )
      {
      }

      private Shortcut m_shortcut = Shortcut.None;
   }
}
