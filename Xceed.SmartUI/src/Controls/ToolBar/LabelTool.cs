// LabelTool: a text on the tool bar.
using System;
using System.Drawing;

namespace Xceed.SmartUI.Controls.ToolBar
{
   public class LabelTool : Tool
   {
      public LabelTool( string text )
         : base( text )
      {
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         this.PaintImageAndText( e, e.Bounds );
      }
   }
}
