// Xceed.Utils.Drawing.XceedColor: colour arithmetic used by RaisedBorders.
using System;
using System.Drawing;

namespace Xceed.Utils.Drawing
{
   internal static class XceedColor
   {
      /// <summary>
      /// Moves each channel the given fraction (0 to 1) of the way towards black.
      /// </summary>
      public static Color Dark( Color color, float amount )
      {
         float factor = 1f - Math.Max( 0f, Math.Min( 1f, amount ) );

         return Color.FromArgb( color.A, (int)( color.R * factor ), (int)( color.G * factor ), (int)( color.B * factor ) );
      }
   }
}
