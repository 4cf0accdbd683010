// SmartToolBar: a module form's tool bar. It shows its tools side by side; a click on a tool raises
// the tool's Click and the bar's ItemClick.
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.ToolBar
{
   public class SmartToolBar : SmartControl
   {
      public SmartToolBar( IContainer container )
         : base( container )
      {
         this.Items.InnerMargins = new Margins( 3, 2, 3, 2 );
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
            return new Type[ ] { typeof( Tool ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new HorizontalItemsLayout( 1 );
      }

      protected override Color DefaultBackColor
      {
         get
         {
            return this.GetDefaultThemeColor( ThemeColor.ControlBackground );
         }
      }

      /// <summary>
      /// Pressing a tool leaves the focus where it is.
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
