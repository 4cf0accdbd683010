// Second part of the partial class SmartItem (SmartItem.cs): the members SmartLayout calls when it
// writes the laid-out rectangles back to the items.
using System;

namespace Xceed.SmartUI
{
   public abstract partial class SmartItem
   {
      /// <summary>
      /// The control that lays out this item's child items: the drop-down's SubSmartControl while
      /// the item is dropped down, otherwise the control holding the item.
      /// </summary>
      internal SmartControl CheckOutSmartControl( )
      {
         return ( m_subSmartControl != null ) ? m_subSmartControl : this.ParentSmartControl;
      }

      /// <summary>
      /// True while the item reports its new bounds; a layout pass started by that report leaves
      /// the item's rectangle alone.
      /// </summary>
      internal bool Updated
      {
         get
         {
            return m_updatingBounds;
         }
      }

      /// <summary>
      /// The layout moved or resized the item: the control is repainted (the area the item left
      /// included) and the item reports its new bounds.
      /// </summary>
      internal void OnSmartItemResized( EventArgs e )
      {
         if( this.ParentSmartControl != null )
         {
            this.ParentSmartControl.Invalidate( );
         }

         m_updatingBounds = true;

         try
         {
            this.InvokeBoundsChanged( );
         }
         finally
         {
            m_updatingBounds = false;
         }
      }

      private bool m_updatingBounds;
   }
}
