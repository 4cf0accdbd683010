// SmartOfficeTaskPane: a pane of Groups stacked from the top, each showing its tasks and tree nodes
// below its title. A vertical scroll bar appears when the groups need more height than the pane.
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.OfficeTaskPane
{
   public class SmartOfficeTaskPane : SmartControl
   {
      public SmartOfficeTaskPane( IContainer container )
         : base( container )
      {
         this.Items.InnerMargins = new Margins( 8, 8, 8, 8 );
         this.Items.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
      }

      protected override bool IsUIStyleSupported( UIStyle.UIStyle style )
      {
         return true;
      }

      protected override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( Group ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new VerticalItemsLayout( 12 );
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
