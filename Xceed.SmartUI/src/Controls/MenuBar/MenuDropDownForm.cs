// MenuDropDownForm: the drop-down of menu items (MainMenuItem, PopupMenuItem, and the tool bar's
// MenuTool and ComboBoxTool). It opens below its item (right-aligned for a combo box), or to the
// right of an item that is itself in a drop-down.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.Forms;

namespace Xceed.SmartUI.Controls.MenuBar
{
   internal class MenuDropDownForm : DropDownForm
   {
      public MenuDropDownForm( Form parentForm, SmartItem item )
         : base( parentForm, item )
      {
      }

      protected override Point GetFormLocation( Rectangle anchorRectangle, Size size )
      {
         if( this.SmartItem.ParentSmartControl is SubSmartControl )
            return new Point( anchorRectangle.Right, anchorRectangle.Top - 1 );

         // A combo box's list opens under its box, which ends the item.
         if( this.SmartItem is ToolBar.ComboBoxTool )
            return new Point( anchorRectangle.Right - size.Width, anchorRectangle.Bottom );

         return new Point( anchorRectangle.Left, anchorRectangle.Bottom );
      }
   }
}
