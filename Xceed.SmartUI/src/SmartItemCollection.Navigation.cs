// Second part of the partial class SmartItemCollection (SmartItemCollection.cs): the scroll bars it
// updates (UpdateScrollBars), the Keys form of OnShortcut that SmartControl calls, and the
// GetFirstItem/GetLastItem/GetNextItem overloads the Calmelix code calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.ScrollBars;

namespace Xceed.SmartUI
{
   public sealed partial class SmartItemCollection
   {
      #region Item Navigation

      public SmartItem GetFirstItem( )
      {
         return this.GetFirstItem( SmartItemState.Any );
      }

      public SmartItem GetLastItem( )
      {
         return this.GetLastItem( SmartItemState.Any );
      }

      public SmartItem GetNextItem( SmartItem item )
      {
         return this.GetNextItem( item, SmartItemState.Any );
      }

      #endregion Item Navigation

      #region Shortcuts

      /// <summary>
      /// The form's key data, e.g. Control | P, has the same value as the Shortcut it stands for
      /// (Shortcut.CtrlP).
      /// </summary>
      internal bool OnShortcut( Keys keyData )
      {
         return this.OnShortcut( (Shortcut)keyData );
      }

      #endregion Shortcuts

      #region Scroll Bars

      /// <summary>
      /// Shows a scroll bar (ScrollBarVisibility.Auto) on the side where the items need more room
      /// than the collection has, reserves its width as the scroll bar margins, and lays out its
      /// parts (arrow, shaft, thumb, shaft, arrow) for the current scroll position. Bar bounds are
      /// kept relative to the scrolled item origin (AbsoluteOffset), as hit-testing and drawing
      /// read them.
      /// </summary>
      internal void UpdateScrollBars( )
      {
         if( m_isInternalCollection || ( m_smartLayout == null ) || ( this.SmartControl == null ) )
            return;

         Size needed = m_smartLayout.SizeNeededForDrawingSmartItems;
         Margins others = m_innerMargins + m_outerMargins + m_borderMargins;
         int width = m_bounds.Width - others.Left - others.Right;
         int height = m_bounds.Height - others.Top - others.Bottom;
         int barWidth = SystemInformation.VerticalScrollBarWidth;
         int barHeight = SystemInformation.HorizontalScrollBarHeight;

         bool vertical = ( m_verticalScrollBarVisibility == ScrollBarVisibility.Auto ) && ( needed.Height > height );
         bool horizontal = ( m_horizontalScrollBarVisibility == ScrollBarVisibility.Auto ) && ( needed.Width > width - ( vertical ? barWidth : 0 ) );

         if( horizontal && !vertical )
         {
            vertical = ( m_verticalScrollBarVisibility == ScrollBarVisibility.Auto ) && ( needed.Height > height - barHeight );
         }

         Margins scrollbarsMargins = new Margins( 0, 0, vertical ? barWidth : 0, horizontal ? barHeight : 0 );

         if( scrollbarsMargins != m_scrollbarsMargins )
         {
            m_scrollbarsMargins = scrollbarsMargins;

            this.SmartItemsDrawingBounds = new Rectangle(
               m_bounds.Left + this.Margins.Left,
               m_bounds.Top + this.Margins.Top,
               Math.Max( m_bounds.Size.Width - this.Margins.Left - this.Margins.Right, 0 ),
               Math.Max( m_bounds.Size.Height - this.Margins.Top - this.Margins.Bottom, 0 ) );
         }

         Size available = this.SizeAvailableForDrawingItems;

         if( vertical )
         {
            if( m_verticalScrollBarSmartItems == null )
            {
               m_verticalScrollBarSmartItems = this.CreateScrollBarItems( new VerticalScrollBarLayout( ), ScrollButtonType.Up, ScrollButtonType.Down );
            }

            m_verticalScrollBarBounds = new Rectangle( available.Width + m_offsetScrollBars.X, m_offsetScrollBars.Y, barWidth, available.Height );
            this.LayoutScrollBar( m_verticalScrollBarSmartItems, m_verticalScrollBarBounds, needed, available );
         }
         else
         {
            m_verticalScrollBarBounds = Rectangle.Empty;
         }

         if( horizontal )
         {
            if( m_horizontalScrollBarSmartItems == null )
            {
               m_horizontalScrollBarSmartItems = this.CreateScrollBarItems( new HorizontalScrollBarLayout( ), ScrollButtonType.Left, ScrollButtonType.Right );
            }

            m_horizontalScrollBarBounds = new Rectangle( m_offsetScrollBars.X, available.Height + m_offsetScrollBars.Y, available.Width, barHeight );
            this.LayoutScrollBar( m_horizontalScrollBarSmartItems, m_horizontalScrollBarBounds, needed, available );
         }
         else
         {
            m_horizontalScrollBarBounds = Rectangle.Empty;
         }
      }

      /// <summary>
      /// An internal collection holding the bar's five parts; its associated collection is this one.
      /// </summary>
      private SmartItemCollection CreateScrollBarItems( VerticalScrollBarLayout layout, ScrollButtonType first, ScrollButtonType last )
      {
         SmartItemCollection items = new SmartItemCollection( m_parentSmartItem, this.SmartControl, layout );

         items.Add( new ScrollBars.Button( first ) );
         items.Add( new Shaft( first ) );
         items.Add( new Thumb( first ) );
         items.Add( new Shaft( last ) );
         items.Add( new ScrollBars.Button( last ) );

         return items;
      }

      /// <summary>
      /// The bar collection draws in the frame this collection's parent draws in, so its bounds are
      /// the bar bounds moved by this collection's item origin.
      /// </summary>
      private void LayoutScrollBar( SmartItemCollection items, Rectangle barBounds, Size needed, Size available )
      {
         VerticalScrollBarLayout layout = (VerticalScrollBarLayout)items.Layout;

         layout.VisibleArea = new Rectangle( m_offsetScrollBars, available );
         layout.SizeNeededForSmartItemCollection = needed;

         Point origin = this.AbsoluteOffset;
         Point parentOffset = this.ParentOffset;
         barBounds.Offset( origin.X - parentOffset.X, origin.Y - parentOffset.Y );

         items.Bounds = barBounds;
         layout.Refresh( );
      }

      #endregion Scroll Bars
   }
}
