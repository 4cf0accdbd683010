// SmartMenuBar: the main window's menu bar. It shows its MainMenuItems side by side; pressing one
// drops its menu down, and the items' shortcuts are clicked from the parent form's keys.
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.MenuBar
{
   public class SmartMenuBar : SmartControl
   {
      public SmartMenuBar( IContainer container )
         : base( container )
      {
         this.Items.InnerMargins = new Margins( 2, 1, 2, 1 );
         this.Dock = System.Windows.Forms.DockStyle.Top;
      }

      protected override bool IsUIStyleSupported( UIStyle.UIStyle style )
      {
         return true;
      }

      protected override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( MainMenuItem ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new HorizontalItemsLayout( 0 );
      }

      protected override Color DefaultBackColor
      {
         get
         {
            return this.GetDefaultThemeColor( ThemeColor.ControlBackground );
         }
      }

      /// <summary>
      /// A menu bar leaves the focus where it is.
      /// </summary>
      protected override bool DefaultGainFocusOnMouseDown
      {
         get
         {
            return false;
         }
      }
   }
}
