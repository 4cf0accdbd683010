// SpringPanel: a status bar panel that stretches over the width the other panels leave.
using System;

namespace Xceed.SmartUI.Controls.StatusBar
{
   public class SpringPanel : Panel
   {
      public SpringPanel( )
      {
      }

      public SpringPanel( string text )
         : base( text )
      {
      }

      protected override bool DefaultFitWidthToLayout
      {
         get
         {
            return true;
         }
      }
   }
}
