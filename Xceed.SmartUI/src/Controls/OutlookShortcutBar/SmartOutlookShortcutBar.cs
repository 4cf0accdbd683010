// SmartOutlookShortcutBar: a column of Shortcuts (large image over its text), as in Outlook's bar.
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.OutlookShortcutBar
{
   public class SmartOutlookShortcutBar : SmartControl
   {
      public SmartOutlookShortcutBar( IContainer container )
         : base( container )
      {
         // Margins are left, top, right, bottom: 4 px at the sides and 6 px above and below the
         // column of shortcuts.
         this.Items.InnerMargins = new Margins( 4, 6, 4, 6 );
      }

      protected override bool IsUIStyleSupported( UIStyle.UIStyle style )
      {
         // Every UIStyle is accepted.
         return true;
      }

      protected override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( Shortcut ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         // The shortcuts are stacked by a VerticalItemsLayout built with 4.
         return new VerticalItemsLayout( 4 );
      }

      protected override Color DefaultBackColor
      {
         get
         {
            // The default background is the theme's ControlBackgroundDark colour.
            return this.GetDefaultThemeColor( ThemeColor.ControlBackgroundDark );
         }
      }

      protected override bool DefaultGainFocusOnMouseDown
      {
         get
         {
            // A mouse press on the bar does not take focus by default.
            return false;
         }
      }
   }
}
