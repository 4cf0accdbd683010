// SmartPaint: the drawing context handed to items, borders and skins in the paint event data. It
// draws with System.Drawing on the paint Graphics, in the control's theme, UIStyle and opacity.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI
{
   public class SmartPaint
   {
      internal SmartPaint( Graphics graphics, SmartControl smartControl )
      {
         m_graphics = graphics;
         m_opacity = 1d;

         if( smartControl != null )
         {
            m_opacity = smartControl.Opacity;
            m_font = smartControl.Font;
            m_uiStyle = smartControl.UIStyle;
            m_theme = smartControl.Theme;
         }
      }

      #region Properties

      public Rectangle Bounds
      {
         get
         {
            return m_bounds;
         }
         set
         {
            m_bounds = value;
         }
      }

      /// <summary>
      /// 0 (transparent) to 1 (opaque); every colour drawn is scaled by it.
      /// </summary>
      public double Opacity
      {
         get
         {
            return m_opacity;
         }
         set
         {
            m_opacity = value;
         }
      }

      public Font Font
      {
         get
         {
            return m_font;
         }
         set
         {
            m_font = value;
         }
      }

      public UIStyle.UIStyle UIStyle
      {
         get
         {
            return m_uiStyle;
         }
      }

      /// <summary>
      /// The translation this paint added to the Graphics. No drawing method here moves the origin,
      /// so it stays at (0, 0).
      /// </summary>
      public Point OffsetTransform
      {
         get
         {
            return Point.Empty;
         }
      }

      public bool ShowFocusCues
      {
         get
         {
            return m_showFocusCues;
         }
      }

      public void SetShowFocusCues( )
      {
         m_showFocusCues = true;
      }

      public void SetShowKeyboardCues( )
      {
         m_showKeyboardCues = true;
      }

      internal Graphics Graphics
      {
         get
         {
            return m_graphics;
         }
      }

      #endregion

      #region Drawing

      public void FillRectangle( Color color, Rectangle rectangle )
      {
         if( rectangle.Width <= 0 || rectangle.Height <= 0 || color.IsEmpty )
            return;

         using( SolidBrush brush = new SolidBrush( this.Fade( color ) ) )
         {
            m_graphics.FillRectangle( brush, rectangle );
         }
      }

      /// <summary>
      /// Fills with a gradient from color1 to color2, across the short side of the rectangle.
      /// </summary>
      public void FillShadeRectangle( Rectangle rectangle, Color color1, Color color2 )
      {
         if( rectangle.Width <= 0 || rectangle.Height <= 0 )
            return;

         float angle = ( rectangle.Width >= rectangle.Height ) ? 90f : 0f;

         using( LinearGradientBrush brush = new LinearGradientBrush( rectangle, this.Fade( color1 ), this.Fade( color2 ), angle ) )
         {
            m_graphics.FillRectangle( brush, rectangle );
         }
      }

      /// <summary>
      /// A one-pixel 3D frame: top and left edges in light, bottom and right edges in dark.
      /// </summary>
      public void DrawBorder( Color light, Color dark, Rectangle rectangle )
      {
         if( rectangle.Width <= 0 || rectangle.Height <= 0 )
            return;

         int right = rectangle.Right - 1;
         int bottom = rectangle.Bottom - 1;

         using( Pen lightPen = new Pen( this.Fade( light ) ) )
         {
            m_graphics.DrawLine( lightPen, rectangle.Left, rectangle.Top, right, rectangle.Top );
            m_graphics.DrawLine( lightPen, rectangle.Left, rectangle.Top, rectangle.Left, bottom );
         }

         using( Pen darkPen = new Pen( this.Fade( dark ) ) )
         {
            m_graphics.DrawLine( darkPen, rectangle.Left, bottom, right, bottom );
            m_graphics.DrawLine( darkPen, right, rectangle.Top, right, bottom );
         }
      }

      /// <summary>
      /// A one-pixel frame just inside the rectangle.
      /// </summary>
      public void DrawRectangle( Color color, Rectangle rectangle )
      {
         if( rectangle.Width <= 0 || rectangle.Height <= 0 )
            return;

         using( Pen pen = new Pen( this.Fade( color ) ) )
         {
            m_graphics.DrawRectangle( pen, rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1 );
         }
      }

      public void DrawBitmap( Bitmap bitmap, int x, int y )
      {
         this.DrawImage( bitmap, new Rectangle( x, y, bitmap.Width, bitmap.Height ), true );
      }

      public void DrawThemePart( ThemePart themePart, Rectangle rectangle )
      {
         if( m_theme != null )
         {
            m_theme.DrawThemePart( this, themePart, rectangle );
         }
      }

      /// <summary>
      /// Draws an image into the rectangle, greyed out when disabled and faded by the opacity.
      /// </summary>
      internal void DrawImage( Image image, Rectangle rectangle, bool enabled )
      {
         if( image == null || rectangle.Width <= 0 || rectangle.Height <= 0 )
            return;

         if( !enabled )
         {
            using( Bitmap bitmap = new Bitmap( image, rectangle.Size ) )
            {
               ControlPaint.DrawImageDisabled( m_graphics, bitmap, rectangle.X, rectangle.Y, Color.Transparent );
            }

            return;
         }

         if( m_opacity >= 1d )
         {
            m_graphics.DrawImage( image, rectangle );
            return;
         }

         ColorMatrix matrix = new ColorMatrix( );
         matrix.Matrix33 = (float)m_opacity;

         using( ImageAttributes attributes = new ImageAttributes( ) )
         {
            attributes.SetColorMatrix( matrix );
            m_graphics.DrawImage( image, rectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes );
         }
      }

      /// <summary>
      /// Draws text in the rectangle. Mnemonic underlines follow the format's HotkeyPrefix, and are
      /// hidden unless keyboard cues are shown.
      /// </summary>
      internal void DrawString( string text, Font font, Color color, Rectangle rectangle, StringFormat format )
      {
         if( string.IsNullOrEmpty( text ) || rectangle.Width <= 0 || rectangle.Height <= 0 )
            return;

         HotkeyPrefix prefix = format.HotkeyPrefix;

         if( prefix == HotkeyPrefix.Show && !m_showKeyboardCues )
         {
            format.HotkeyPrefix = HotkeyPrefix.Hide;
         }

         using( SolidBrush brush = new SolidBrush( this.Fade( color ) ) )
         {
            m_graphics.DrawString( text, font != null ? font : m_font, brush, rectangle, format );
         }

         format.HotkeyPrefix = prefix;
      }

      internal Color GetThemeColor( ThemeColor themeColor )
      {
         return ( m_theme != null ) ? m_theme.GetThemeColor( themeColor ) : SystemColors.Control;
      }

      private Color Fade( Color color )
      {
         if( m_opacity >= 1d )
            return color;

         return Color.FromArgb( (int)( color.A * Math.Max( 0d, m_opacity ) ), color );
      }

      #endregion

      private Graphics m_graphics;
      private Rectangle m_bounds;
      private double m_opacity;
      private Font m_font;
      private UIStyle.UIStyle m_uiStyle;
      private Theme m_theme;
      private bool m_showFocusCues;
      private bool m_showKeyboardCues;
   }
}
