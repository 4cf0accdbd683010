// Skins: images drawn over an area. SmartControl paints its BackgroundImage with a TileImageSkin.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Xceed.SmartUI.UIStyle.SmartSkins
{
   public abstract class SmartSkin
   {
      /// <summary>
      /// Draws the skin into bounds, with opacity from 0 (transparent) to 1 (opaque).
      /// </summary>
      public abstract void DoDraw( Graphics graphics, Rectangle bounds, double opacity );
   }

   /// <summary>
   /// Repeats the bitmap over the area from its top-left corner, or stretches it over the area.
   /// </summary>
   public class TileImageSkin : SmartSkin
   {
      public TileImageSkin( Bitmap bitmap, bool stretch )
      {
         m_bitmap = bitmap;
         m_stretch = stretch;
      }

      public override void DoDraw( Graphics graphics, Rectangle bounds, double opacity )
      {
         if( m_bitmap == null || bounds.Width <= 0 || bounds.Height <= 0 )
            return;

         ColorMatrix matrix = new ColorMatrix( );
         matrix.Matrix33 = (float)Math.Max( 0d, Math.Min( 1d, opacity ) );

         using( ImageAttributes attributes = new ImageAttributes( ) )
         {
            attributes.SetColorMatrix( matrix );

            if( m_stretch )
            {
               graphics.DrawImage( m_bitmap, bounds, 0, 0, m_bitmap.Width, m_bitmap.Height, GraphicsUnit.Pixel, attributes );
               return;
            }

            Region oldClip = graphics.Clip;
            graphics.SetClip( bounds, System.Drawing.Drawing2D.CombineMode.Intersect );

            for( int y = bounds.Top; y < bounds.Bottom; y += m_bitmap.Height )
            {
               for( int x = bounds.Left; x < bounds.Right; x += m_bitmap.Width )
               {
                  graphics.DrawImage( m_bitmap, new Rectangle( x, y, m_bitmap.Width, m_bitmap.Height ), 0, 0, m_bitmap.Width, m_bitmap.Height, GraphicsUnit.Pixel, attributes );
               }
            }

            graphics.Clip = oldClip;
         }
      }

      private Bitmap m_bitmap;
      private bool m_stretch;
   }
}
