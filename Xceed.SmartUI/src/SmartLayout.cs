/*
 * Provides the base for layouts that position the items of one SmartItemCollection. A derived
 * Layout() stages bounds through SetSmartItemBounds. InvokeLayout wraps it between BeforeLayout,
 * which snapshots each item's stored rectangle, and AfterLayout, which copies back only changed
 * rectangles and raises each item's resize notification. A nesting counter lets only the outermost
 * pass snapshot and commit. When the owning control has LockUpdate set, passes are skipped and
 * MustLayout is set instead. The class also answers hit tests and measures nested child
 * collections.
 */
using System;
using System.Drawing;


namespace Xceed.SmartUI
{
	public abstract class SmartLayout
	{
		const int m_minWidth = 12;
		const int m_minHeight= 12;


		protected SmartLayout()
		{
			Licenser.CheckLicense( this, typeof( SmartLayout ) );
		}
		
		/// <summary>
		/// This entry point goes through the same lock check and snapshot-and-commit cycle as every
		/// other trigger.
		/// </summary>
		public void Refresh()
		{
			this.InvokeLayout();
		}

		#region Protected Methods

		protected SmartItemCollection SmartItems
		{
			get
			{
				return m_smartItems;
			}
		}

		protected SmartControl SmartControl
		{
			get
			{
				if( m_smartItems != null )
					return m_smartItems.SmartControl;
				return null;
			}
		}

		protected abstract void Layout();

		protected SmartItemList VisibleSmartItems
		{
			get
			{
				return new SmartItemList( m_smartItems, SmartItemList.EnumeratorType.VisibleSmartItems);
			}
		}

		protected virtual bool AutoHeight
		{
			get
			{
				return false;
			}
		}

		protected virtual bool AutoWidth
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// When true, AfterLayout returns before copying any rectangle back; BeforeLayout sets it
		/// when it finds updates locked.
		/// </summary>
		bool m_dontRunAfterLayout = false;

		/// <summary>
		/// Reading this property has a side effect: when updates are locked, it marks the
		/// collection with MustLayout so the skipped pass can run later.
		/// </summary>
		private bool UpdateIsLocked
		{
			get
			{
				if( m_smartItems == null )
					return false;
				
				SmartControl smartContainer = m_smartItems.SmartControl;
				if( smartContainer == null || ! smartContainer.LockUpdate )
					return false;
				
				m_smartItems.MustLayout = true;
				return true;
			}
		}
		private void BeforeLayout()
		{
			// Important : cette methode doit etre apellee a chaque fois que l'on a besoin
			//  des positions des smart items

			m_maxIdealSize = Size.Empty;

			// The counter rises before any early return, so every later AfterLayout decrement
			// stays balanced.
			m_layoutLevel++;

			// Only the outermost pass takes a snapshot; nested passes write into the same array.
			if( m_layoutLevel != 1 || m_smartItems == null )
				return;

			if( m_smartItems.SmartControl != null && m_smartItems.SmartControl.LockUpdate == true )
			{
				m_dontRunAfterLayout = true;
				m_smartItems.MustLayout = true;
				return;
			}
			

			SmartControl smartControl2 = m_smartItems.SmartControl;
			if( smartControl2 == null )
				return;

			// The staging array is indexed like the collection, and null slots stay
			// Rectangle.Empty.
			m_itemsRectangle = new Rectangle[ m_smartItems.Count ];
			
			SmartItem parentItem = m_smartItems.ParentItem;

			if( parentItem != null )
				m_previousSize = m_smartItems.GetRequiredSize();

			for( int i = 0; i < m_smartItems.Count; i++ )
			{
				if( m_smartItems[ i ] != null )
					m_itemsRectangle[ i ] = m_smartItems[ i ].InternalRectangleForStorage;
			}

			m_sizeForDrawingSmartItems = Size.Empty;
			
		}

		private void AfterLayout()
		{			
			// Important : cette methode doit etre apellee a chaque fois que l'on a besoin
			//  des positions des smart items


			m_layoutLevel--;

			// Nested passes end here; only the outermost one commits.
			if( m_layoutLevel != 0 )
				return;

			if( m_smartItems == null || m_itemsRectangle == null )
				return;
			
			m_maxIdealSize = Size.Empty;

			SmartControl smartControl = null;

			SmartItem parentItem = m_smartItems.ParentItem;

			// A nested collection checks the lock state on the control reached through its parent
			// item.
			if( parentItem != null )
				smartControl = parentItem.CheckOutSmartControl();
			else
				smartControl = m_smartItems.SmartControl;

			if( smartControl == null || ( smartControl.LockUpdate == true && m_smartItems.SmartControl != null ) )
				return;

			if( m_dontRunAfterLayout )
				return;


			
			for( int i=0; i < m_itemsRectangle.Length; i++)
			{
				SmartItem currentSmartItem = m_smartItems[ i ];
				if( currentSmartItem != null )
				{
					// An item is written only when its staged rectangle differs and it is not
					// flagged Updated, so unchanged items raise no resize notification.
					if( 
						m_itemsRectangle[ i ] != currentSmartItem.InternalRectangleForStorage
						&& !currentSmartItem.Updated
						)
					{
						currentSmartItem.InternalRectangleForStorage = m_itemsRectangle[ i ];
						currentSmartItem.OnSmartItemResized( EventArgs.Empty );
					}
				}
			}		
		}


		protected Size ContainerSize
		{
			get
			{
				return m_containerSize;
			}
		}

		/// <summary>
		/// Places the item at its ideal size; like SetSmartItemBounds, this only stages the value
		/// until AfterLayout.
		/// </summary>
		protected void SetSmartItemLocation( SmartItem item, Point location )
		{
			if( item != null )
				this.SetItemBoundsByIndex( item.Index, new Rectangle( location, item.IdealSize ) );
		}

		protected void SetSmartItemBounds( SmartItem item, Rectangle bounds )
		{
			if( item != null )
				this.SetItemBoundsByIndex( item.Index, bounds );
		}

		/// <summary>
		/// This size bounds the hit test in GetSmartItemAtPoint.
		/// </summary>
		protected void SetSizeForDrawingSmartItems( Size size )
		{
			m_sizeNeededForDrawingSmartItems = size;
		}

		/// <summary>
		/// Sets the child collection's bounds directly instead of through the staging array.
		/// </summary>
		protected void SetSmartItemsBounds( SmartItem item, Rectangle bounds )
		{
			if( item != null )
				item.Items.Bounds = bounds;
		}


		/// <summary>
		/// Writes made without a prepared snapshot, or with an index outside the array, are
		/// ignored.
		/// </summary>
		private void SetItemBoundsByIndex( int index, Rectangle bounds )
		{
			if( m_itemsRectangle == null )
				return;

			if( index < 0 || index >= m_itemsRectangle.Length )
				return;
			
			if( m_itemsRectangle[ index ] != bounds )
				m_itemsRectangle[ index ] = bounds;
		}
		
		#endregion Protected Methods

		#region Internal Methods

		internal void SetSmartItems( SmartItemCollection items )
		{
			m_smartItems = items;
		}

		internal void AddSmartItem( SmartItem item )
		{
			this.InvokeLayout();
		}
		
		internal void ClearAll()
		{
			if( this.UpdateIsLocked )
				return;

			this.BeforeLayout();
			m_sizeNeededForDrawingSmartItems = Size.Empty;
			this.AfterLayout();
		}

		internal void SmartItemResized( SmartItem item )
		{
			this.InvokeLayout();
		}

		internal void Resize( Size newSize )
		{
			if( this.UpdateIsLocked )
				return;

			if( ( m_containerSize.Width == newSize.Width ) && ( m_containerSize.Height == newSize.Height ) )
				return;

			this.BeforeLayout();
			try
			{
				m_containerSize = newSize;
				this.OnResize();
			}
			finally
			{
				this.AfterLayout();
			}
		}

		internal void SmartItemRemoving( SmartItem item )
		{
			if( this.UpdateIsLocked )
				return;

			this.BeforeLayout();
			this.AfterLayout();
		}

		internal void SmartItemRemoved()
		{
			this.InvokeLayout();
		}

		internal void SmartItemsSizeNeededChange()
		{
			this.InvokeLayout();
		}

		internal void HideSmartItem( SmartItem item )
		{
			this.InvokeLayout();
		}

		internal void ShowSmartItem( SmartItem item )
		{
			this.InvokeLayout();
		}

		internal void InvokeLayout()
		{
			if( this.UpdateIsLocked )
				return;

			this.BeforeLayout();
			try
			{
				this.Layout();
			}
			finally
			{
				this.AfterLayout();
			}

		}

		/// <summary>
		/// Returns the first item in collection order whose bottom edge lies below point.Y, or null
		/// when there is none.
		/// </summary>
		internal SmartItem TopSmartItem( Point point )
		{
			foreach( SmartItem smartItem in m_smartItems )
			{
				if( smartItem.Bounds.Bottom > point.Y )
					return smartItem;
			}

			return null;
		}
		
		internal SmartItem GetSmartItemAtPoint( Point point )
		{
			// Points outside the area set through SetSizeForDrawingSmartItems miss every item
			// without a scan.
			if( point.X > m_sizeNeededForDrawingSmartItems.Width || point.Y > m_sizeNeededForDrawingSmartItems.Height || point.X < 0 || point.Y < 0 )
				return null;

			return this.GetSmartItemAtPoint( 
				new SmartItemList( m_smartItems, SmartItemList.EnumeratorType.VisibleSmartItems ), 
				point 
				);
		}

		private SmartItem GetSmartItemAtPoint( SmartItemList visibleSmartItems, Point point )
		{
			foreach( SmartItem smartItem in visibleSmartItems )
			{
				// An item is hit when the point lies in its bounds and the item is a click-here
				// item, is selected at design time, or finds a section in its own hit test, which
				// gets item-relative coordinates.
				if( smartItem.Bounds.Contains( point ) && ( smartItem.ClickHereItem ||
					smartItem.DesignTimeSelected ||
					smartItem.HitTest( point - new Size( smartItem.Bounds.Location ) ) != SmartItemSection.Nowhere ) )
					return smartItem;

				if( smartItem.Items.Count > 0 )
				{
					if( !smartItem.Items.Bounds.IsEmpty )
					{
						// Children of an item with a drop-down form are not searched here.
						// Example: a point (50, 120) with child bounds at (20, 100) is passed down
						// as (30, 20).
						if( smartItem.Items.Bounds.Contains( point ) && smartItem.DropDownFormType == null )
						{
							SmartItem childItem = smartItem.Items.GetSmartItemAtPoint( 
								new Point( point.X - smartItem.Items.Bounds.X,
								point.Y - smartItem.Items.Bounds.Y ) );

							if( childItem != null )
							{
								return childItem;
							}
						}
					}
				}

			}

			return null;
		}
		
		internal Size SizeNeededForDrawingSmartItems
		{
			// The width and height needed for drawing the visible smart items
			get
			{
				return m_sizeNeededForDrawingSmartItems;
			}
		}

		protected Size MaxIdealSize
		{
			get
			{
				// The cache is cleared by BeforeLayout and by the outermost AfterLayout. Width and
				// height are maximized independently, so items of 80x20 and 50x30 give 80x30.
				if( m_maxIdealSize.IsEmpty )
				{
					Size itemIdealSize;
					foreach( SmartItem smartItem in m_smartItems )
					{
						if( smartItem != null )
						{
							if( smartItem.IsVisible )
							{
								itemIdealSize = smartItem.IdealSize;
								m_maxIdealSize.Height = Math.Max( m_maxIdealSize.Height, itemIdealSize.Height );
								m_maxIdealSize.Width = Math.Max( m_maxIdealSize.Width, itemIdealSize.Width );
							}
						}
					}
				}
				return m_maxIdealSize;
			}
		}

		internal Rectangle GetBoundsForSmartItem( int index )
		{
			// get the current rectangle
			if( m_smartItems[ index ] == null )
				return Rectangle.Empty;

			// Returns the committed rectangle, not one staged by a pass still in progress.
			return m_smartItems[ index ].InternalRectangleForStorage;
		}

		#endregion Internal Methods

		#region Protected LayoutVerticalSubItems Methods

		/// <summary>
		/// Returns the height taken by the item's child collection below topOffset, so callers can
		/// add it to a running offset. It is 0 when the item has no child layout, has a drop-down,
		/// or is a collapsed expandable item.
		/// </summary>
		protected int LayoutVerticalSubItems( 
			SmartItem item, 
			int topOffset,
			int leftMargin,
			int rightMargin )
		{
			if( item.Items == null || item.Items.Layout == null )
				return 0;

			if( item.HasDropDown )
				return 0;
				
			IExpandable expandable = item as IExpandable;
			
			// if this item is not a collapsed treeitem
			if( expandable == null || expandable.Expanded == true )
			{
				// The child layout is refreshed before its required size is read.
				item.Items.Layout.Refresh();
				
				Size sizeNeeded = item.Items.GetRequiredSize();
				
				// Example: a container width of 300 with margins of 10 and 10 gives 280. A needed
				// width of 200 widens to 280, while 350 stays 350 unless horizontal scrolling is
				// Hidden, which forces 280.
				if( this.SmartItems.HorizontalScrollBarVisibility == ScrollBarVisibility.Hidden )
				{
					// ScrollBarVisibility.Hidden
					sizeNeeded.Width = this.ContainerSize.Width - leftMargin - rightMargin;
				}
				else
				{
					if( sizeNeeded.Width < ( this.ContainerSize.Width - leftMargin - rightMargin ) )
						sizeNeeded.Width = this.ContainerSize.Width - leftMargin - rightMargin;
				}
				
				this.SetSmartItemsBounds( 
					item, 
					new Rectangle( 
					leftMargin, 
					topOffset, 
					sizeNeeded.Width, 
					sizeNeeded.Height ) );
				
				return sizeNeeded.Height;
			}
			else // if this item is a collapsed treeitem
			{
				// A collapsed item keeps full-width bounds with zero height.
				this.SetSmartItemsBounds( 
					item, 
					new Rectangle( 
					leftMargin, 
					topOffset,
					this.ContainerSize.Width - leftMargin - rightMargin, 
					0 ) );
				
				return 0;
			}
		}

		#endregion

		#region Private methods

		private void OnResize()
		{
			this.InvokeLayout();
		}

		#endregion Private methods

		#region Private Variables

		private SmartItemCollection m_smartItems = null;

		private Size m_sizeNeededForDrawingSmartItems = Size.Empty;
		private Size m_sizeForDrawingSmartItems = Size.Empty;
		private Size m_containerSize = Size.Empty;

		private Size m_previousSize = Size.Empty;
		private Size m_maxIdealSize = Size.Empty;
		
		private Rectangle[] m_itemsRectangle = null;
		private int m_layoutLevel = 0;
		
		#endregion Private Variables
	}
}
