// ItemDrawing: what the items in Controls/ share to measure and draw themselves: the image for the
// item's state, its text colour and font (normal, mouse-over, disabled) and the text format.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI
{
   internal static class ItemDrawing
   {
      /// <summary>
      /// The Image, or else the image list entry for the state: disabled, pressed, mouse-over, normal.
      /// </summary>
      public static Image GetImage( SmartItem item )
      {
         if( item.Image != null )
            return item.Image;

         ImageList imageList = item.ImageList;

         if( imageList == null )
            return null;

         int index = item.ImageIndex;

         if( !item.IsEnabled && item.DisabledImageIndex != -1 )
            index = item.DisabledImageIndex;
         else if( item.HasMouseDown && item.DownImageIndex != -1 )
            index = item.DownImageIndex;
         else if( item.HasMouseOver && item.OverImageIndex != -1 )
            index = item.OverImageIndex;

         if( index < 0 || index >= imageList.Images.Count )
            return null;

         return imageList.Images[ index ];
      }

      public static Size GetImageSize( SmartItem item )
      {
         Image image = GetImage( item );

         return ( image != null ) ? image.Size : Size.Empty;
      }

      public static Font GetFont( SmartItem item )
      {
         return item.HasMouseOver ? item.OverFont : item.Font;
      }

      public static Color GetTextColor( SmartItem item, SmartPaint paint )
      {
         if( !item.IsEnabled )
            return paint.GetThemeColor( ThemeColor.DisabledText );

         if( item.HasMouseOver && item.IsOverForeColorDefined )
            return item.OverForeColor;

         Color color = item.ForeColor;

         return color.IsEmpty ? paint.GetThemeColor( ThemeColor.Text ) : color;
      }

      /// <summary>
      /// One line, vertically centred, with '&amp;' as mnemonic prefix when the item uses mnemonics.
      /// </summary>
      public static StringFormat CreateFormat( SmartItem item, StringAlignment alignment )
      {
         StringFormat format = new StringFormat( StringFormatFlags.NoWrap );
         format.Alignment = alignment;
         format.LineAlignment = StringAlignment.Center;
         format.Trimming = StringTrimming.EllipsisCharacter;
         format.HotkeyPrefix = item.UseMnemonic ? HotkeyPrefix.Show : HotkeyPrefix.None;

         return format;
      }

      public static Size MeasureText( Graphics graphics, string text, Font font, StringFormat format )
      {
         if( string.IsNullOrEmpty( text ) )
            return Size.Empty;

         SizeF size = graphics.MeasureString( text, font, new PointF( 0, 0 ), format );

         return new Size( (int)Math.Ceiling( size.Width ), (int)Math.Ceiling( size.Height ) );
      }

      /// <summary>
      /// The hover or pressed highlight of a button-like item: a filled rectangle with a frame.
      /// </summary>
      public static void DrawHighlight( SmartItem item, SmartPaint paint, Rectangle bounds )
      {
         if( !item.IsEnabled )
            return;

         if( item.HasMouseDown || item.IsDropDownOpen )
         {
            paint.FillRectangle( paint.GetThemeColor( ThemeColor.ItemDown ), bounds );
            paint.DrawRectangle( paint.GetThemeColor( ThemeColor.ItemBorder ), bounds );
         }
         else if( item.HasMouseOver )
         {
            paint.FillRectangle( paint.GetThemeColor( ThemeColor.ItemOver ), bounds );
            paint.DrawRectangle( paint.GetThemeColor( ThemeColor.ItemBorder ), bounds );
         }
      }
   }
}
