// SubSmartControl: the SmartControl that SmartItem.CreateSubSmartControl builds to show an item's
// child items in its drop-down. It shares the parent item's collection and the root's theme.
using System;
using System.Drawing;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI
{
   internal class SubSmartControl : SmartControl
   {
      public SubSmartControl( SmartItem parentSmartItem )
         : base( parentSmartItem )
      {
      }

      /// <summary>
      /// The style is always the parent's, so any style the parent has is accepted.
      /// </summary>
      protected override bool IsUIStyleSupported( UIStyle.UIStyle style )
      {
         return true;
      }

      protected override Type[] PreferredSmartItemTypes
      {
         get
         {
            return ( this.ParentItem != null ) ? this.ParentItem.PreferredSmartItemTypes : null;
         }
      }

      protected override Color DefaultBackColor
      {
         get
         {
            return ( this.Theme != null ) ? this.Theme.GetThemeColor( ThemeColor.DropDownBackground ) : SystemColors.Window;
         }
      }
   }
}
