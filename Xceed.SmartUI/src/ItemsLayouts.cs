// Layouts of the SmartUI controls in Controls/: items side by side (menu bar, tool bar, status bar)
// or stacked (drop-down menus, task pane, tree nodes, shortcut bar). Built on SmartLayout.
using System;
using System.Drawing;

namespace Xceed.SmartUI
{
   internal abstract class ItemsLayout : SmartLayout
   {
      /// <summary>
      /// Stores the size the items need; when it changes, the collection's scroll bars follow.
      /// </summary>
      protected void SetSizeNeeded( Size size )
      {
         bool changed = ( size != this.SizeNeededForDrawingSmartItems );

         this.SetSizeForDrawingSmartItems( size );

         if( changed && this.SmartItems != null )
         {
            this.SmartItems.UpdateScrollBars( );
         }
      }
   }

   /// <summary>
   /// Items from left to right at their ideal width, centred in the height; items with
   /// FitWidthToLayout share the width left over, items with FitHeightToLayout take the full height.
   /// </summary>
   internal class HorizontalItemsLayout : ItemsLayout
   {
      public HorizontalItemsLayout( int spacing )
      {
         m_spacing = spacing;
      }

      protected override void Layout( )
      {
         int fixedWidth = 0;
         int springs = 0;
         int count = 0;
         int maxHeight = 0;

         foreach( SmartItem item in this.VisibleSmartItems )
         {
            count++;
            maxHeight = Math.Max( maxHeight, item.IdealSize.Height );

            if( item.FitWidthToLayout )
               springs++;
            else
               fixedWidth += item.IdealSize.Width;
         }

         int free = Math.Max( 0, this.ContainerSize.Width - fixedWidth - Math.Max( 0, count - 1 ) * m_spacing );
         int height = Math.Max( maxHeight, this.ContainerSize.Height );
         int x = 0;
         int bottom = 0;

         foreach( SmartItem item in this.VisibleSmartItems )
         {
            Size idealSize = item.IdealSize;
            int width = idealSize.Width;

            if( item.FitWidthToLayout )
            {
               width = Math.Max( width, free / springs );
            }

            int itemHeight = item.FitHeightToLayout ? height : idealSize.Height;
            int y = ( height - itemHeight ) / 2;

            this.SetSmartItemBounds( item, new Rectangle( x, y, width, itemHeight ) );

            bottom = Math.Max( bottom, y + itemHeight );
            x += width + m_spacing;
         }

         this.SetSizeNeeded( new Size( Math.Max( 0, x - m_spacing ), bottom ) );
      }

      private int m_spacing;
   }

   /// <summary>
   /// Items from top to bottom at their ideal height, each followed by its own child items (laid
   /// out below it, unless it drops them down). Items with FitWidthToLayout take the full width.
   /// </summary>
   internal class VerticalItemsLayout : ItemsLayout
   {
      public VerticalItemsLayout( int spacing )
      {
         m_spacing = spacing;
      }

      protected override void Layout( )
      {
         int y = 0;
         int right = 0;
         bool first = true;

         foreach( SmartItem item in this.VisibleSmartItems )
         {
            if( !first )
               y += m_spacing;

            first = false;

            Size idealSize = item.IdealSize;
            int width = item.FitWidthToLayout ? Math.Max( idealSize.Width, this.ContainerSize.Width ) : idealSize.Width;

            this.SetSmartItemBounds( item, new Rectangle( 0, y, width, idealSize.Height ) );

            right = Math.Max( right, width );
            y += idealSize.Height;

            int subItemsHeight = this.LayoutVerticalSubItems( item, y, 0, 0 );

            if( subItemsHeight > 0 )
            {
               right = Math.Max( right, item.Items.Bounds.Right );
               y += subItemsHeight;
            }
         }

         this.SetSizeNeeded( new Size( right, y ) );
      }

      private int m_spacing;
   }
}
