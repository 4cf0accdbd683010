// Theme: the colours of a UIStyle and the drawing of its theme parts (scroll bar buttons, shafts,
// thumbs, grippers). SmartControl builds one per UIStyle; everything is drawn with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace Xceed.SmartUI.UIStyle
{
   /// <summary>
   /// Colours a Theme gives; SmartControl.GetColorFromName also parses "ThemeColor.&lt;name&gt;".
   /// </summary>
   internal enum ThemeColor
   {
      ControlBackground,
      ControlBackgroundDark,
      ItemOver,
      ItemDown,
      ItemBorder,
      DropDownBackground,
      DropDownBorder,
      ImageMargin,
      Separator,
      /// <summary>
      /// Text and DisabledText have no case in the per-style tables, so they always come from
      /// CommonColor.
      /// </summary>
      Text,
      DisabledText,
      ScrollTrack,
      ScrollButton,
      ScrollArrow
   }

   internal class Theme : IDisposable
   {
      /// <summary>
      /// This theme draws everything with System.Drawing and reads no resources, so the resource
      /// assembly is not used.
      /// </summary>
      public Theme( UIStyle style, Assembly resourceAssembly )
      {
         // The style is the only state kept; it picks the colour table for every later call.
         m_style = style;
      }

      /// <summary>
      /// A resource assembly supplies theme resources, so one without any resources is refused.
      /// </summary>
      public static bool ValidateResourceAssembly( Assembly assembly )
      {
         // A null assembly gives false without any call on it. Otherwise the assembly must list at
         // least one manifest resource.
         return ( assembly != null ) && ( assembly.GetManifestResourceNames( ).Length > 0 );
      }

      public Color GetThemeColor( ThemeColor themeColor )
      {
         // Any style other than Office2003 and OfficeXP, including values added later, gets the
         // XceedStyle colours.
         switch( m_style )
         {
            case UIStyle.Office2003:
               return Office2003Color( themeColor );
            case UIStyle.OfficeXP:
               return OfficeXPColor( themeColor );
            default:
               return XceedStyleColor( themeColor );
         }
      }

      /// <summary>
      /// This theme draws with temporary pens and brushes and keeps no skins, so there is nothing to
      /// release here.
      /// </summary>
      public void ClearSkins( )
      {
      }

      public void Dispose( )
      {
         // Dispose only calls ClearSkins, which is empty, so disposing more than once has no
         // effect.
         this.ClearSkins( );
      }

      #region Colours

      private static Color Office2003Color( ThemeColor themeColor )
      {
         switch( themeColor )
         {
            // Fixed RGB values for this style. Any colour without a case here falls through to
            // CommonColor.
            case ThemeColor.ControlBackground: return Color.FromArgb( 221, 236, 254 );
            case ThemeColor.ControlBackgroundDark: return Color.FromArgb( 129, 169, 226 );
            case ThemeColor.ItemOver: return Color.FromArgb( 255, 238, 194 );
            case ThemeColor.ItemDown: return Color.FromArgb( 254, 145, 78 );
            case ThemeColor.ItemBorder: return Color.FromArgb( 0, 0, 128 );
            case ThemeColor.DropDownBackground: return Color.FromArgb( 246, 246, 246 );
            case ThemeColor.DropDownBorder: return Color.FromArgb( 0, 45, 150 );
            case ThemeColor.ImageMargin: return Color.FromArgb( 203, 225, 252 );
            case ThemeColor.Separator: return Color.FromArgb( 106, 140, 203 );
            case ThemeColor.ScrollTrack: return Color.FromArgb( 235, 241, 251 );
            case ThemeColor.ScrollButton: return Color.FromArgb( 196, 215, 245 );
            case ThemeColor.ScrollArrow: return Color.FromArgb( 77, 97, 133 );
         }

         return CommonColor( themeColor );
      }

      private static Color OfficeXPColor( ThemeColor themeColor )
      {
         switch( themeColor )
         {
            // OfficeXP's background and scroll colours come from SystemColors, so they follow the
            // Windows colour scheme. The other two styles use fixed RGB values.
            case ThemeColor.ControlBackground: return SystemColors.Control;
            case ThemeColor.ControlBackgroundDark: return SystemColors.ControlDark;
            case ThemeColor.ItemOver: return Color.FromArgb( 182, 189, 210 );
            case ThemeColor.ItemDown: return Color.FromArgb( 133, 146, 181 );
            case ThemeColor.ItemBorder: return Color.FromArgb( 10, 36, 106 );
            case ThemeColor.DropDownBackground: return Color.FromArgb( 252, 252, 249 );
            case ThemeColor.DropDownBorder: return Color.FromArgb( 102, 102, 102 );
            case ThemeColor.ImageMargin: return Color.FromArgb( 219, 216, 209 );
            case ThemeColor.Separator: return Color.FromArgb( 166, 166, 166 );
            case ThemeColor.ScrollTrack: return SystemColors.ControlLight;
            case ThemeColor.ScrollButton: return SystemColors.Control;
            case ThemeColor.ScrollArrow: return SystemColors.ControlText;
         }

         return CommonColor( themeColor );
      }

      private static Color XceedStyleColor( ThemeColor themeColor )
      {
         switch( themeColor )
         {
            case ThemeColor.ControlBackground: return Color.FromArgb( 240, 240, 238 );
            case ThemeColor.ControlBackgroundDark: return Color.FromArgb( 196, 200, 206 );
            case ThemeColor.ItemOver: return Color.FromArgb( 213, 233, 214 );
            case ThemeColor.ItemDown: return Color.FromArgb( 160, 204, 164 );
            case ThemeColor.ItemBorder: return Color.FromArgb( 70, 130, 80 );
            case ThemeColor.DropDownBackground: return Color.White;
            case ThemeColor.DropDownBorder: return Color.FromArgb( 110, 110, 110 );
            case ThemeColor.ImageMargin: return Color.FromArgb( 226, 230, 226 );
            case ThemeColor.Separator: return Color.FromArgb( 160, 165, 170 );
            case ThemeColor.ScrollTrack: return Color.FromArgb( 238, 238, 236 );
            case ThemeColor.ScrollButton: return Color.FromArgb( 218, 222, 226 );
            case ThemeColor.ScrollArrow: return Color.FromArgb( 70, 70, 70 );
         }

         return CommonColor( themeColor );
      }

      private static Color CommonColor( ThemeColor themeColor )
      {
         switch( themeColor )
         {
            case ThemeColor.DisabledText: return SystemColors.GrayText;
            // Every colour not handled above except DisabledText, in practice Text, gives
            // ControlText.
            default: return SystemColors.ControlText;
         }
      }

      #endregion

      #region Theme Parts

      /// <summary>
      /// Draws a scroll bar part. The part name is a base part followed by its state: "" (normal),
      /// "Disabled", "Down" or "Over".
      /// </summary>
      public void DrawThemePart( SmartPaint paint, ThemePart themePart, Rectangle rectangle )
      {
         // A rectangle with zero or negative width or height draws nothing.
         if( rectangle.Width <= 0 || rectangle.Height <= 0 )
            return;

         // The enum name is split into a base part and a state. A value named ScrollThumbDown
         // would give the name "ScrollThumb" and the state "Down". A name with none of the
         // suffixes keeps the empty, normal state.
         string name = themePart.ToString( );
         string state = string.Empty;

         // Only the first suffix that matches, in the order Disabled, Down, Over, is stripped.
         foreach( string suffix in new string[ ] { "Disabled", "Down", "Over" } )
         {
            if( name.EndsWith( suffix ) )
            {
               state = suffix;
               name = name.Substring( 0, name.Length - suffix.Length );
               break;
            }
         }

         // The button face is ScrollButton when normal or disabled, ItemOver when hot and ItemDown
         // when pressed.
         Color face = this.GetThemeColor( ThemeColor.ScrollButton );

         if( state == "Over" )
            face = this.GetThemeColor( ThemeColor.ItemOver );
         else if( state == "Down" )
            face = this.GetThemeColor( ThemeColor.ItemDown );

         // Disabled changes only the arrow or gripper colour, to DisabledText, and leaves the face
         // alone.
         Color arrow = ( state == "Disabled" ) ? this.GetThemeColor( ThemeColor.DisabledText ) : this.GetThemeColor( ThemeColor.ScrollArrow );

         // Horizontal and vertical variants share their drawing; only the gripper uses the
         // distinction.
         switch( name )
         {
            case "ScrollShaft":
            case "ScrollShaftVertical":
               // A pressed shaft shows the button colour; every other state, Over and Disabled
               // included, shows the plain track colour.
               paint.FillRectangle( ( state == "Down" ) ? this.GetThemeColor( ThemeColor.ScrollButton ) : this.GetThemeColor( ThemeColor.ScrollTrack ), rectangle );
               break;

            case "ScrollThumb":
            case "ScrollThumbVertical":
               // The thumb is filled with the state's face colour and outlined in Separator in
               // every state.
               paint.FillRectangle( face, rectangle );
               paint.DrawRectangle( this.GetThemeColor( ThemeColor.Separator ), rectangle );
               break;

            case "ScrollGripper":
            case "ScrollGripperVertical":
               DrawGripper( paint, rectangle, name == "ScrollGripperVertical", arrow );
               break;

            // Any other base name is drawn as an arrow button: face fill, a border only when hot
            // or pressed, then the arrow.
            default:
               paint.FillRectangle( face, rectangle );

               if( state == "Over" || state == "Down" )
                  paint.DrawRectangle( this.GetThemeColor( ThemeColor.ItemBorder ), rectangle );

               DrawArrow( paint, rectangle, name, arrow );
               break;
         }
      }

      /// <summary>
      /// Four short lines across the middle of the thumb.
      /// </summary>
      private static void DrawGripper( SmartPaint paint, Rectangle rectangle, bool vertical, Color color )
      {
         // Integer centre of the rectangle. For odd sizes it falls on the left or upper of the two
         // middle pixels.
         int centerX = rectangle.Left + rectangle.Width / 2;
         int centerY = rectangle.Top + rectangle.Height / 2;

         for( int i = -3; i <= 3; i += 2 )
         {
            if( vertical )
               paint.FillRectangle( color, new Rectangle( centerX - 3, centerY + i, 6, 1 ) );
            else
               paint.FillRectangle( color, new Rectangle( centerX + i, centerY - 3, 1, 6 ) );
         }
      }

      /// <summary>
      /// A small filled triangle pointing the way the button scrolls.
      /// </summary>
      private static void DrawArrow( SmartPaint paint, Rectangle rectangle, string name, Color color )
      {
         // The arrow size is a quarter of the shorter side, at least 2. A 16×16 button gives 4; a
         // 6×6 button gives 6 / 4 = 1, raised to 2.
         int size = Math.Max( 2, Math.Min( rectangle.Width, rectangle.Height ) / 4 );
         int cx = rectangle.Left + rectangle.Width / 2;
         int cy = rectangle.Top + rectangle.Height / 2;
         Point[ ] points;

         switch( name )
         {
            case "ScrollUpButton":
               // The base is at cy + size/2 and the tip at cy - size/2 - 1. With size 4 and centre
               // (8, 8), the points are (4, 10), (12, 10) and (8, 5).
               points = new Point[ ] { new Point( cx - size, cy + size / 2 ), new Point( cx + size, cy + size / 2 ), new Point( cx, cy - size / 2 - 1 ) };
               break;
            case "ScrollDownButton":
               points = new Point[ ] { new Point( cx - size, cy - size / 2 ), new Point( cx + size, cy - size / 2 ), new Point( cx, cy + size / 2 + 1 ) };
               break;
            case "ScrollLeftButton":
               points = new Point[ ] { new Point( cx + size / 2, cy - size ), new Point( cx + size / 2, cy + size ), new Point( cx - size / 2 - 1, cy ) };
               break;
            default:
               // Any name other than up, down or left, ScrollRightButton and unknown button names
               // included, gets a right-pointing arrow.
               points = new Point[ ] { new Point( cx - size / 2, cy - size ), new Point( cx - size / 2, cy + size ), new Point( cx + size / 2 + 1, cy ) };
               break;
         }

         using( SolidBrush brush = new SolidBrush( color ) )
         {
            // The polygon is filled directly on the SmartPaint's Graphics with a temporary brush,
            // which is disposed right after.
            paint.Graphics.FillPolygon( brush, points );
         }
      }

      #endregion

      private UIStyle m_style;
   }
}
