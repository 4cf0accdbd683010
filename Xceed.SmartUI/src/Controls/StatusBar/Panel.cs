// Panel: a sunken field of the SmartStatusBar showing an image and/or text, on its own back colour
// if one is set.
using System;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.StatusBar
{
   public class Panel : SmartItem
   {
      public Panel( )
      {
      }

      public Panel( string text )
         : base( text )
      {
      }

      /// <summary>
      /// The panel's fill colour; Color.Empty shows the status bar's colour.
      /// </summary>
      public Color BackColor
      {
         get
         {
            return m_backColor;
         }
         set
         {
            // A new colour only repaints, since it does not change the panel's size.
            if( m_backColor != value )
            {
               m_backColor = value;
               this.Refresh( );
            }
         }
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
         Size imageSize = ItemDrawing.GetImageSize( this );
         Size textSize = ItemDrawing.MeasureText( graphics, this.Text, font, format );

         // The width is 8 (4 px inset on each side) plus image and text, with a 4 px gap only when
         // both are present. A 16-wide image with 40-wide text gives 68; the text alone gives 48.
         int width = 8 + imageSize.Width + textSize.Width;

         if( imageSize.Width > 0 && textSize.Width > 0 )
            width += 4;

         // The height is the taller of image and text plus 4.
         return new Size( width, Math.Max( imageSize.Height, textSize.Height ) + 4 );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Rectangle bounds = e.Bounds;

         // The fill comes first, so the border drawn next stays visible over it.
         e.SmartPaint.FillRectangle( m_backColor, bounds );
         // The border uses the Separator and DropDownBackground theme colours around the full
         // bounds.
         e.SmartPaint.DrawBorder( e.SmartPaint.GetThemeColor( ThemeColor.Separator ), e.SmartPaint.GetThemeColor( ThemeColor.DropDownBackground ), bounds );

         // Content starts 4 px in, the left half of the 8 px counted in CalculateSize.
         int x = 4;
         Image image = ItemDrawing.GetImage( this );

         if( image != null )
         {
            e.SmartPaint.DrawImage( image, new Rectangle( x, ( bounds.Height - image.Height ) / 2, image.Width, image.Height ), this.IsEnabled );
            // The text moves past the image plus the same 4 px gap that CalculateSize adds when
            // both are shown.
            x += image.Width + 4;
         }

         using( StringFormat format = ItemDrawing.CreateFormat( this, StringAlignment.Near ) )
         {
            // The text runs from x to 2 px short of the right edge.
            e.SmartPaint.DrawString( this.Text, this.Font, ItemDrawing.GetTextColor( this, e.SmartPaint ), new Rectangle( x, 0, bounds.Width - x - 2, bounds.Height ), format );
         }
      }

      /// <summary>
      /// The panel starts with Color.Empty, the value the BackColor summary gives for showing the
      /// status bar's colour.
      /// </summary>
      private Color m_backColor = Color.Empty;
   }
}
