// SmartStatusBar: the status bar at the bottom of a window. Its panels sit side by side; spring
// panels share the width the others leave.
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.StatusBar
{
   public class SmartStatusBar : SmartControl
   {
      public SmartStatusBar( IContainer container )
         : base( container )
      {
         this.Items.InnerMargins = new Margins( 2, 2, 2, 2 );
         this.Dock = System.Windows.Forms.DockStyle.Bottom;
      }

      protected override bool IsUIStyleSupported( UIStyle.UIStyle style )
      {
         return true;
      }

      protected override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( Panel ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new HorizontalItemsLayout( 2 );
      }

      protected override Color DefaultBackColor
      {
         get
         {
            return this.GetDefaultThemeColor( ThemeColor.ControlBackground );
         }
      }

      protected override bool DefaultGainFocusOnMouseDown
      {
         get
         {
            return false;
         }
      }
   }
}
