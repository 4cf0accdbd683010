using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI
{
  /// <summary>
  /// A collection of SmartItem's.
  /// </summary>
  [ListBindable( false )]
  public sealed partial class SmartItemCollection : IList
  {
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the SmartItemCollection class.
    /// </summary>
    /// <param name="owner">The owner control.</param>
    internal SmartItemCollection( SmartControl owner )
    {
      m_smartControl = owner;

      DoInitialize();
    }
    /// <summary>
    /// Initializes a new instance of the SmartItemCollection class.
    /// </summary>
    /// <param name="parent">The parent smartitem.</param>
    internal SmartItemCollection( SmartItem parent )
    {
      // Only items with a drop-down form start a new first-level collection.
      m_isFirstLevelCollection = ( parent.DropDownFormType != null );
      m_isRootCollection = false;

      m_parentSmartItem = parent;

      DoInitialize();
    }

    /// <summary>
    /// Initializes a new instance of the SmartItemCollection class.
    /// </summary>
    /// <param name="parent">The parent SmartItem.</param>
    /// <param name="owner">The owner SmartControl.</param>
    /// <param name="layout">The layout.</param>
    internal SmartItemCollection( SmartItem parent, SmartControl owner, SmartLayout layout )
    {
      m_isRootCollection = false;
      m_isFirstLevelCollection = false;

      m_isInternalCollection = true;

      m_parentSmartItem = parent;
      m_smartControl = owner;

      this.Layout = layout;

      DoInitialize();
    }

    #endregion

    #region ICollection Members

    bool ICollection.IsSynchronized
    {
      get
      {
        return m_items.IsSynchronized;
      }
    }

    object ICollection.SyncRoot
    {
      get
      {
        return m_items.SyncRoot;
      }
    }

    /// <summary>
    /// Copies the collection to a target array, starting at a specified index.
    /// </summary>
    /// <param name="array">The target array.</param>
    /// <param name="startIndex">The index at which copying should start.</param>
    public void CopyTo( Array array, int startIndex )
    {
      m_items.CopyTo( array, startIndex );
    }

    /// <summary>
    /// Gets the number of items in the collection.
    /// </summary>
    public int Count
    {
      get
      {
        return m_items.Count;
      }
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// Returns an enumerator that can iterate through the collection.
    /// </summary>
    /// <returns>An IEnumerator values.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_items.GetEnumerator();
    }

    #endregion

    #region IList Members

    /// <summary>
    /// Returns false.
    /// </summary>
    public bool IsFixedSize
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Returns false.
    /// </summary>
    public bool IsReadOnly
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Determines if the specified value is contained in the collection (performs an IndexOf).
    /// </summary>
    /// <param name="value">The value to check for.</param>
    /// <returns>True if the parameter is contained in the collection; false otherwise.</returns>
    bool IList.Contains( object value )
    {
      return m_items.Contains( value );
    }

    public bool Contains( SmartItem item )
    {
      return m_items.Contains( item );
    }

    /// <summary>
    /// Gets the index of a specified object in the collection.
    /// </summary>
    /// <param name="value">A SmartItem object.</param>
    /// <returns>The index of the object, or -1 if it is not contained in the collection.</returns>
    int IList.IndexOf( object value )
    {
      return m_items.IndexOf( value );
    }

    /// <summary>
    /// Gets the index of a specified <see cref="SmartItem" /> in the collection.
    /// </summary>
    /// <param name="item">A SmartItem object.</param>
    /// <returns>The index of the SmartItem, or -1 if it is not contained in the collection.</returns>
    public int IndexOf( SmartItem item )
    {
      return m_items.IndexOf( item );
    }

    /// <summary>
    /// Gets the item at the specified index. Setting an item is not supported.
    /// </summary>
    /// <param name="index">Index of the item to get/set.</param>
    /// <returns>The item at the specified index.</returns>
    object IList.this[ int index ]
    {
      get
      {
        return this[ index ];
      }
      set
      {
        // Items may only be placed through Add or Insert, which keep indexes, keys and layout in
        // step.
        throw new NotSupportedException( "An attempt was made to insert a SmartItem to the collection. Only the Insert or Add methods can be used to insert items into the collection." );
      }
    }

    /// <summary>
    /// Gets the smart item at a specified key.
    /// </summary>
    public SmartItem this[ string key ]
    {
      get
      {
        // Returns null for a key that is not present; items with an empty key cannot be found this
        // way.
        return ( SmartItem )m_hashtable[ key ];
      }
    }

    /// <summary>
    /// Gets the smart item at a specified index.
    /// </summary>
    public SmartItem this[ int index ]
    {
      get
      {
        return ( SmartItem )m_items[ index ];
      }
    }

    /// <summary>
    /// Adds an item to the collection. 
    /// </summary>
    /// <param name="value">The SmartItem to add.</param>
    /// <returns>The index of the inserted item.</returns>
    int IList.Add( object value )
    {
      if( !( value is SmartItem ) )
      {
        throw new ArgumentException( "Only SmartItem types can be added to a SmartItemCollection.", "value" );
      }

      return this.Add( ( SmartItem )value );
    }

    /// <summary>
    /// Adds an item to the collection.
    /// </summary>
    /// <param name="item">The SmartItem to add.</param>
    /// <returns>The index of the inserted item.</returns>
    public int Add( SmartItem item )
    {
      int position = m_items.Count;
      Insert( position, item );

      return item.Index;
    }

    /// <summary>
    /// Adds an item to the collection. Created a default SmartItem whose Text is set to
    /// the value of the text parameter.
    /// </summary>
    /// <param name="text">The text for the newly created SmartItem.</param>
    /// <returns>The index of the inserted item.</returns>
    public int Add( string text )
    {
      var item = this.CreateDefaultItem();
      item.Text = text;
      return Add( item );
    }

    /// <summary>
    /// Adds an item to the collection. Created a default SmartItem whose Text is set to
    /// the value of the text parameter.
    /// </summary>
    /// <param name="text">The text for the newly created SmartItem.</param>
    /// <param name="imageIndex">The image index for the newly created SmartItem.</param>
    /// <returns>The index of the inserted item.</returns>
    public int Add( string text, int imageIndex )
    {
      var item = this.CreateDefaultItem();
      item.Text = text;
      item.ImageIndex = imageIndex;
      return Add( item );
    }

    /// <summary>
    /// Adds a number of SmartItem objects or objects of some other type (the ToString method
    /// is called and the result assigned to the text for the added SmartItem).
    /// </summary>
    /// <param name="items">An array of SmartItem objects to add(may also be objects of other types:
    /// the result of calling ToString() on them is used to create a SmartItem object
    /// whcih is then added).
    /// </param>
    public void AddRange( object[] items )
    {
      // Updates are locked while adding so layout runs once at unlock. Null entries are skipped
      // and non-item objects become items from ToString.
      if( this.SmartControl != null )
      {
        this.SmartControl.LockUpdate = true;
      }

      foreach( object item in items )
      {
        if( item != null )
        {
          if( item is SmartItem )
          {
            this.Add( ( SmartItem )item );
          }
          else
          {
            this.Add( item.ToString() );
          }
        }
      }

      if( this.SmartControl != null )
      {
        this.SmartControl.LockUpdate = false;
      }
    }

    /// <summary>
    /// Adds an array of SmartItem objects.
    /// </summary>
    /// <param name="items">An array of SmartItems.</param>
    public void AddRange( SmartItem[] items )
    {
      if( this.SmartControl != null )
      {
        this.SmartControl.LockUpdate = true;
      }

      foreach( SmartItem item in items )
      {
        if( item != null )
        {
          this.Add( item );
        }
      }

      if( this.SmartControl != null )
      {
        this.SmartControl.LockUpdate = false;
      }
    }

    /// <summary>
    /// Removes all items from the collection.
    /// </summary>
    public void Clear()
    {
      // Clearing an empty collection does nothing and triggers no refresh. Items removed here
      // raise no removal events and keep their stored Index.
      if( this.Count > 0 )
      {
        m_items.Clear();
        m_hashtable.Clear();

        if( m_smartLayout != null )
        {
          m_smartLayout.ClearAll();
        }

        // Only the root or a collection that has been laid out (non-empty bounds) needs a repaint.
        if( m_isRootCollection || !( m_bounds.IsEmpty ) )
        {
          if( RootSmartControl != null )
          {
            RootSmartControl.Refresh();
          }
        }
      }
    }

    /// <summary>
    /// Inserts an item at a specified position in the collection. If this operation will change the index
    /// of the selected SmartItem, then the SmartControl whill refresh itself.
    /// </summary>
    /// <param name="index">The index at which the item will be inserted.</param>
    /// <param name="value">The SmartItem to insert.</param>
    void IList.Insert( int index, object value )
    {
      if( !( value is SmartItem ) )
      {
        throw new ArgumentException( "Only SmartItem types can be added to a SmartItemCollection.", "value" );
      }

      this.Insert( index, ( SmartItem )value, m_sorted );
    }

    /// <summary>
    /// Inserts an item at a specified position in the collection. If this operation will change the index
    /// of the selected SmartItem, then the SmartControl whill refresh itself.
    /// </summary>
    /// <param name="index">The index at which the item will be inserted.</param>
    /// <param name="item">The SmartItem to insert.</param>
    public void Insert( int index, SmartItem item )
    {
      this.Insert( index, item, m_sorted );
    }

    /// <summary>
    /// Removes the item at a specified index if the index is valid.
    /// </summary>
    /// <param name="index">The index at which to remove the item.</param>
    public void RemoveAt( int index )
    {
      SmartItem removingSmartItem = this[ index ];
      // The key entry is dropped first so a later item may reuse the same key.
      if( removingSmartItem.Key != string.Empty )
      {
        this.RemoveKey( removingSmartItem.Key );
      }

      if( m_smartLayout != null )
      {
        m_smartLayout.SmartItemRemoving( removingSmartItem );
      }

      // Items after the removed one shift down by one; indexes are renumbered before the list
      // removal so Index matches the final position.
      for( int i = index + 1; i < m_items.Count; i++ )
      {
        this[ i ].SetIndex( i - 1 );
      }

      removingSmartItem.Invalidate();

      // removingSmartItem was already dereferenced above, so this check can never be false here.
      if( removingSmartItem != null )
      {
        removingSmartItem.InvokeRemovedFromCollection();
      }

      m_items.Remove( removingSmartItem );

      if( m_smartLayout != null )
      {
        m_smartLayout.SmartItemRemoved();
      }

      if( this.SmartControl != null )
      {
        this.SmartControl.InvokeItemRemoved( EventArgs.Empty );
      }
    }

    /// <summary>
    /// Removes an item if the specified object is a valid.
    /// </summary>
    /// <param name="value">An object to remove(must be a SmartItem).</param>
    void IList.Remove( object value )
    {
      int index = m_items.IndexOf( value );
      if( index != -1 )
      {
        this.RemoveAt( index );
      }
    }

    /// <summary>
    /// Removes a SmartItem when it exists in this collection.
    /// </summary>
    /// <param name="smartItem">SmartItem to remove.</param>
    public void Remove( SmartItem smartItem )
    {
      int index = m_items.IndexOf( smartItem );
      if( index != -1 )
      {
        this.RemoveAt( index );
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets a value indicating how mnemonics are treated on child items.
    /// </summary>
    public MnemonicUsage MnemonicUsage
    {
      get
      {
        return m_mnemonicUsage;
      }
      set
      {
        m_mnemonicUsage = value;
      }
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// Occurs when the collection is scrolled (used by the SmartItems who have a smartControl).
    /// </summary>
    internal event EventHandler ScrollChange = null;

    #endregion

    #region Public Methods

    public Size GetRequiredSize()
    {
      if( m_smartLayout == null )
      {
        throw new SmartUIException( "A layout must be associated to this collection in order to calculate the size. " );
      }

      // Size is the layout's needed size plus all margins. Example: needed 100x40 with margins of
      // 2 on every side gives 104x44.
      return new Size( m_smartLayout.SizeNeededForDrawingSmartItems.Width + this.Margins.Left + this.Margins.Right, m_smartLayout.SizeNeededForDrawingSmartItems.Height + this.Margins.Top + this.Margins.Bottom );
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets a SmartLayout object that defines the layout for the collection.
    /// </summary>
    public SmartLayout Layout
    {
      get
      {
        return m_smartLayout;
      }
      set
      {
        if( value == null )
        {
          throw new ArgumentNullException( "Layout" );
        }

        m_smartLayout = value;
        // The layout is bound to this collection and laid out immediately; null is rejected.
        m_smartLayout.SetSmartItems( this );
        m_smartLayout.InvokeLayout();
      }
    }

    /// <summary>
    /// Gets or sets the SmartBorders object used to define the appearance of the collection.
    /// </summary>
    public SmartBorders Borders
    {
      get
      {
        return m_smartBorders;
      }
      set
      {
        string toolTipText = String.Empty;

        if( m_isRootCollection )
        {
          toolTipText = SmartControl.Text;
        }

        if( m_smartBorders != null )
        {
          m_smartBorders.NeedRefresh -= new EventHandler( this.Borders_NeedRefresh );
        }

        m_smartBorders = value;

        if( m_smartBorders != null )
        {
          m_smartBorders.NeedRefresh += new EventHandler( this.Borders_NeedRefresh );
          // Border margins follow the borders, and a refresh is requested whenever the borders ask
          // for one; removing the borders sets the margins to zero.
          this.BorderMargins = m_smartBorders.GetMargins();
        }
        else
        {
          this.BorderMargins = Margins.Empty;
        }
      }
    }


    /// <summary>
    /// Gets the parent <see cref="SmartItem" />.
    /// </summary>
    public SmartItem ParentItem
    {
      get
      {
        return m_parentSmartItem;
      }
    }

    /// <summary>
    /// Gets or sets an object which implements the IComparer interface, which is used in sorting this collection.
    /// </summary>
    public IComparer Comparer
    {
      get
      {
        return m_comparer;
      }
      set
      {
        m_comparer = value;

        // A new comparer re-sorts only when Sorted is on.
        if( m_sorted )
        {
          this.Sort();
        }
      }
    }

    /// <summary>
    /// Gets the sum of OuterMargins, BorderMargins, InnerMargins and the scroll bars margins.
    /// </summary>
    public Margins Margins
    {
      get
      {
        // The total used for layout: inner + outer + border + scroll bar margins.
        Margins m = ( m_innerMargins + m_outerMargins + m_borderMargins + m_scrollbarsMargins );
        return m;
      }
    }

    /// <summary>
    /// Gets or sets the inner margins.
    /// </summary>
    public Margins InnerMargins
    {
      get
      {
        return m_innerMargins;
      }
      set
      {
        if( m_innerMargins != value )
        {
          m_innerMargins = value;
          VerifyMargins();

          this.Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the background color for the collection.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
    Browsable( false )]
    public Color BackColor
    {
      get
      {
        return m_backColor;
      }
      set
      {
        if( m_backColor != value )
        {
          m_backColor = value;
          this.Refresh();
        }
      }
    }

    /// <summary>
    /// Gets the Font for the collection.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
    Browsable( false )]
    public Font Font
    {
      get
      {
        return m_font;
      }
    }

    /// <summary>
    /// Gets or sets the OuterMargins of the collection (margins around the collection itself).
    /// </summary>
    public Margins OuterMargins
    {
      get
      {
        return m_outerMargins;
      }
      set
      {
        if( m_outerMargins != value )
        {
          m_outerMargins = value;
          VerifyMargins();

          this.Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets the color of the collections OuterMargins.
    /// </summary>
    [DefaultValue( typeof( Color ), "Control" ),
    Category( "Appearance" ),
    Description( "The color of the collection's OuterMargins." )]
    public Color OuterMarginsColor
    {
      get
      {
        return m_outerColor;
      }
      set
      {
        if( m_outerColor != value )
        {
          m_outerColor = value;
          this.Refresh();
        }
      }
    }

    #endregion

    #region Public SmartItem Selection Methods

    /// <summary>
    /// Selects the next selectable item (to the right) starting at the first item.
    /// </summary>
    /// <returns>True of a SmartItem could be found, false otherwise.</returns>
    public bool SelectFirstItem()
    {
      for( int i = 0; i < m_items.Count; i++ )
      {
        if( this[ i ].CanBeSelected == true )
        {
          this[ i ].Selected = true;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Selects the next selectable item (to the right) in the collection if there is one.
    /// </summary>
    /// <returns>True of a SmartItem could be found, false otherwise.</returns>
    public bool SelectNextItem()
    {
      int si = -1;
      // The current selection counts as a start point only if it belongs to this collection;
      // otherwise the search starts from the first item.
      if( RootSmartControl != null && RootSmartControl.SelectedItem != null && RootSmartControl.SelectedItem.ContainingCollection == this )
      {
        si = RootSmartControl.SelectedItem.Index;
      }

      for( int i = si + 1; i < m_items.Count; i++ )
      {
        if( this[ i ].CanBeSelected == true )
        {
          this[ i ].Selected = true;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Selects the next selectable item (to the left) in the collection if there is one.
    /// </summary>
    /// <returns>True of a SmartItem could be found, false otherwise.</returns>
    public bool SelectPreviousItem()
    {
      int si = m_items.Count;
      // Without a selection in this collection the search starts from the last item.
      if( RootSmartControl != null && RootSmartControl.SelectedItem != null && RootSmartControl.SelectedItem.ContainingCollection == this )
      {
        si = RootSmartControl.SelectedItem.Index;
      }

      for( int i = si - 1; i >= 0; i-- )
      {
        if( this[ i ].CanBeSelected == true )
        {
          this[ i ].Selected = true;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Selects the last selectable item in the collection if there is one.
    /// </summary>
    /// <returns>True of a SmartItem could be found, false otherwise.</returns>
    public bool SelectLastItem()
    {
      for( int i = m_items.Count - 1; i >= 0; i-- )
      {
        if( this[ i ].CanBeSelected == true )
        {
          this[ i ].Selected = true;
          return true;
        }
      }
      return false;
    }

    #endregion

    #region Public SmartItem Methods

    /// <summary>
    /// Gets or sets an object which corresponds to the first visible SmartItem.
    /// </summary>
    public SmartItem FirstVisibleItem
    {
      get
      {
        if( m_smartLayout != null )
        {
          return m_smartLayout.TopSmartItem( m_offsetScrollBars );
        }

        return null;
      }
      set
      {
        if( value == null )
        {
          throw new ArgumentNullException( "FirstVisibleItem" );
        }
        // Setting scrolls vertically so the item's top is at the top of the view, subject to the
        // offset clamp.
        if( !( this.Contains( value ) ) )
        {
          throw new ArgumentException( "The SmartItem is not part of the collection.", "FirstVisibleSmartItem" );
        }

        if( m_smartLayout != null && value != null )
        {
          this.OffsetScrollBars = new Point( this.OffsetScrollBars.X, value.Bounds.Top );
        }
      }
    }

    /// <summary>
    /// Gets the first item in the collection.
    /// </summary>
    /// <param name="state">An item in SmartItemState which specifies which SmartItem is needed.</param>
    /// <returns>Returns the first item in the collection, or null if none is found.</returns>
    public SmartItem GetFirstItem( SmartItemState state )
    {
      for( int i = 0; i < m_items.Count; i++ )
      {
        if( m_items[ i ] != null )
        {
          switch( state )
          {
            case SmartItemState.Any: return this[ i ];
            case SmartItemState.Selectable: if( this[ i ].CanBeSelected )
                return this[ i ];
              break;
            case SmartItemState.Visible: if( this[ i ].IsVisible )
                return this[ i ];
              break;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the last item in the collection.
    /// </summary>
    /// <param name="state">An item in SmartItemState which specifies which SmartItem is needed.</param>
    /// <returns>Returns the last item in the collection, or null if none is found.</returns>
    public SmartItem GetLastItem( SmartItemState state )
    {
      for( int i = m_items.Count - 1; i >= 0; i-- )
      {
        if( m_items[ i ] != null )
        {
          switch( state )
          {
            case SmartItemState.Any: return this[ i ];
            case SmartItemState.Selectable: if( this[ i ].CanBeSelected )
                return this[ i ];
              break;
            case SmartItemState.Visible: if( this[ i ].IsVisible )
                return this[ i ];
              break;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the next item in the collection based on the current SmartItem and the SmartItemState.
    /// </summary>
    /// <param name="item">The SmartItem that is before the one to get.</param>
    /// <param name="state">An item in SmartItemState which specifies which SmartItem is needed.</param>
    /// <returns>Returns the first SmartItem found, or null if nothing is found.</returns>
    public SmartItem GetNextItem( SmartItem item, SmartItemState state )
    {
      // A null item throws here before reaching the null check below.
      if( item.ContainingCollection != this )
      {
        throw new ArgumentException( item.ToString() + " is not a member of this collection." );
      }

      if( item != null )
        for( int i = item.Index + 1; i < m_items.Count; i++ )
        {
          if( m_items[ i ] != null )
          {
            switch( state )
            {
              case SmartItemState.Any: return this[ i ];
              case SmartItemState.Selectable: if( this[ i ].CanBeSelected )
                  return this[ i ];
                break;
              case SmartItemState.Visible: if( this[ i ].IsVisible )
                  return this[ i ];
                break;
            }
          }
        }
      return null;
    }

    /// <summary>
    /// Gets the previous item in the collection based on the current SmartItem and the SmartItemState.
    /// </summary>
    /// <param name="item">The SmartItem that is after the one to get.</param>
    /// <param name="state">An item in SmartItemState which specifies which SmartItem is needed.</param>
    /// <returns>Returns the first SmartItem found, or null if nothing is found.</returns>
    public SmartItem GetPreviousItem( SmartItem item, SmartItemState state )
    {
      if( item.ContainingCollection != this )
      {
        throw new ArgumentException( item.ToString() + " is not a member of this collection." );
      }

      if( item != null )
        for( int i = item.Index - 1; i >= 0; i-- )
        {
          if( m_items[ i ] != null )
          {
            switch( state )
            {
              case SmartItemState.Any: return this[ i ];
              case SmartItemState.Selectable: if( this[ i ].CanBeSelected )
                  return this[ i ];
                break;
              case SmartItemState.Visible: if( this[ i ].IsVisible )
                  return this[ i ];
                break;
            }
          }
        }
      return null;
    }

    internal bool InSetDroppedDownItem
    {
      get
      {
        return m_insideDroppedDownItem;
      }
    }

    /// <summary>
    /// If the value is not null, dropdown the SmartItem in the collection specified, otherwise collapse the currently dropdown SmartItem.
    /// </summary>
    public SmartItem DroppedDownItem
    {
      get
      {
        return m_droppedDownSmartItem;
      }
      // Opening a drop-down closes any previous one first, recursively closing its own nested
      // drop-down. m_insideDroppedDownItem rejects re-entrant calls made from the events raised
      // during this process.
      set
      {
        if( value != null && value.DropDownFormType == null )
        {
          throw new SmartUIException( "An attempt was made to dropdown a SmartItem which does not support being dropped down." );
        }
        if( value != null && ( !( value.IsEnabled ) && !( value.SmartDesignMode ) ) )
        {
          throw new InvalidOperationException( "An attempt was made to dropdown a SmartItem which is not enabled." );
        }
        if( m_insideDroppedDownItem )
        {
          throw new InvalidOperationException( "An attempt was made to dropdown a SmartItem while another SmartItem is in the process of being dropped." );
        }

        m_insideDroppedDownItem = true;
        try
        {
          SmartControl sc = this.SmartControl;

          if( sc == null )
          {
            throw new InvalidOperationException( "An attempt was made to dropdown a SmartItem while the collection is not associated with a SmartControl." );
          }

          if( m_droppedDownSmartItem != value )
          {
            SmartItem prevDropdownItem = m_droppedDownSmartItem;

            sc.LockUpdate = true;
            try
            {
              if( prevDropdownItem != null )
              {
                SmartItemCollection prevItems = prevDropdownItem.Items;

                // The nested drop-down of the previous item is collapsed first, so closing runs
                // from the deepest level outward.
                prevItems.DroppedDownItem = null;

                // Cleared before closing so handlers of the close events see no dropped item.
                m_droppedDownSmartItem = null;
                prevDropdownItem.ClearSubSmartControl();

                sc.CloseDropDown();
                prevDropdownItem.InvokeDropDownClosed();
              }

              if( value == null )
              {
                if( prevDropdownItem != null )
                {
                  prevDropdownItem.CalculateIdealSize();
                  prevDropdownItem.Refresh();
                }
                this.SmartControl.InvokeDropDownEnded();
              }
              else
              {
                m_droppedDownSmartItem = value;

                // DropDownBegun is raised only when going from no open drop-down to one; switching
                // between items does not raise it again.
                if( ( prevDropdownItem == null ) && ( sc.SmartDesignMode == false ) )
                {
                  sc.InvokeDropDownBegun();
                }

                value.InvokeOpeningDropDown();

                if( prevDropdownItem != null )
                {
                  prevDropdownItem.CalculateIdealSize();
                  prevDropdownItem.Refresh();
                }

                value.CalculateIdealSize();
                value.Refresh();

                if( value.CanBeSelected == true )
                {
                  this.RootSmartControl.SelectedItem = value;
                }

                sc.OpenDropDown( value );
              }//...else
            }//...try
            finally
            {
              // LockUpdate is always released even when an open or close handler throws.
              sc.LockUpdate = false;
            }//...finally

            if( m_smartDesignMode ) sc.Refresh( true );
          }
        }//...try
        finally
        {
          m_insideDroppedDownItem = false;
        }//...finally
      }
    }

    #endregion

    #region Public Sort Members

    /// <summary>
    /// Sorts the items in the collection. 
    /// </summary>
    public void Sort()
    {
      // On an empty collection this passes last = -1; DoSort skips empty collections.
      this.DoSort( 0, this.Count - 1 );
    }

    /// <summary>
    /// Gets or sets a value indicating whether the child items in the list are sorted.
    /// </summary>
    public bool Sorted
    {
      get
      {
        return m_sorted;
      }
      set
      {
        if( this.m_sorted != value )
        {
          this.m_sorted = value;
          if( this.m_sorted )
          {
            // Design mode is briefly turned off while sorting so that the design-time placeholder
            // item is removed before sorting and added back afterwards.
            if( this.SmartControl.SmartDesignMode )
            {
              this.SmartControl.SetSmartDesignMode( false );
              this.Sort();
              this.SmartControl.SetSmartDesignMode( true );
            }
            else
            {
              this.Sort();
            }
          }
        }
      }
    }

    #endregion

    #region Public Painting Methods

    /// <summary>
    /// Refreshes the collection and all of its child items (if any).
    /// </summary>
    public void Refresh()
    {
      if( this.SmartControl != null )
      {
        // First-level collections repaint the whole control, or only their bounds when internal;
        // nested ones invalidate their bounds shifted to the parent's coordinates.
        if( IsFirstLevelCollection )
        {
          if( m_isInternalCollection )
          {
            this.SmartControl.Invalidate( this.m_bounds );
          }
          else
          {
            this.SmartControl.Refresh();
          }
        }
        else
        {
          this.SmartControl.InvalidateRectangle( this.m_bounds, this.ParentOffset );
        }
      }
    }

    /// <summary>
    /// Refreshes the collection and its child items(if any).
    /// </summary>
    /// <param name="refreshChildren">If True, the collection's children will also be refreshed (recursivly).</param>
    public void Refresh( bool refreshChildren )
    {
      if( refreshChildren )
      {
        this.VerifyMargins();

        if( this.SmartControl != null )
        {
          this.SmartControl.LockUpdate = true;
        }

        // Children are refreshed depth-first before this collection's layout runs, so it lays out
        // with their ideal sizes already computed.
        foreach( SmartItem item in m_items )
        {
          if( item != null )
          {
            if( item.SubSmartControl != null )
            {
              item.SubSmartControl.Refresh( true );
            }
            else
            {
              item.Items.Refresh( true );
            }
            item.CalculateIdealSize();
            item.Refresh();
          }
        }

        if( m_smartLayout != null )
        {
          m_smartLayout.InvokeLayout();
        }

        if( this.SmartControl != null )
        {
          this.SmartControl.LockUpdate = false;
        }
      }
      else
      {
        this.Refresh();
      }
    }

    #endregion

    #region Public Scroll Bars Properties

    /// <summary>
    /// Gets or sets a value which affects the way the scrollbars are displayed (e.g. standard or flat).
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
    Browsable( false )]
    public ScrollBarStyle ScrollBarStyle
    {
      get
      {
        return m_scrollBarStyle;
      }
      set
      {
        if( m_scrollBarStyle != value )
        {
          m_scrollBarStyle = value;
          this.UpdateScrollBars();
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating when the vertical scrollbar is visible.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
    Browsable( false )]
    public ScrollBarVisibility VerticalScrollBarVisibility
    {
      get
      {
        return m_verticalScrollBarVisibility;
      }
      set
      {
        if( m_verticalScrollBarVisibility != value )
        {
          m_verticalScrollBarVisibility = value;
          this.UpdateScrollBars();
          this.Refresh();
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating when the horizontal scrollbar is visible.
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
    Browsable( false )]
    public ScrollBarVisibility HorizontalScrollBarVisibility
    {
      get
      {
        return m_horizontalScrollBarVisibility;
      }
      set
      {
        if( m_horizontalScrollBarVisibility != value )
        {
          m_horizontalScrollBarVisibility = value;
          this.UpdateScrollBars();
          this.Refresh();
        }
      }
    }

    #endregion

    #region Public Update Methods

    /// <summary>
    /// Un-locks the update on the collection, which will layout the collection if needed.
    /// </summary>
    internal void UnlockUpdate()
    {
      // A layout postponed while updates were locked runs once here, then unlocking moves on to
      // the scroll bars and every child collection.
      if( m_mustLayout )
      {
        m_mustLayout = false;

        if( m_smartLayout != null )
        {
          m_smartLayout.InvokeLayout();
        }
      }

      if( m_verticalScrollBarSmartItems != null )
      {
        m_verticalScrollBarSmartItems.UnlockUpdate();
      }

      if( m_horizontalScrollBarSmartItems != null )
      {
        m_horizontalScrollBarSmartItems.UnlockUpdate();
      }

      foreach( SmartItem item in m_items )
      {
        item.Items.UnlockUpdate();
      }
    }

    /// <summary>
    /// Sets the MustLayout flag.
    /// </summary>
    internal bool MustLayout
    {
      set
      {
        m_mustLayout = value;
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// checkPosition true means "place by sort order" and overrides the requested position;
    /// SwapItems passes false to keep the exact slot.
    /// </summary>
    private void Insert( int position, SmartItem item, bool checkPosition )
    {
      if( item == null )
      {
        throw new ArgumentNullException( "item" );
      }

      // Keys must be unique per collection; an empty key is never indexed.
      if( item.Key != string.Empty )
      {
        if( this.Contains( item.Key ) )
        {
          throw new ArgumentException( "A SmartItem with Key '" + item.Key + "' already exists in the collection.", "Key" );
        }
      }

      // Sorted insertion is skipped for the design-time placeholder item, so it stays at the
      // requested position (the end when added through Add).
      if( checkPosition && ( m_items.Count > 0 ) && ( m_nextItemIsClickHere == false ) )
      {
        // Fast path: an item that sorts after the current last item is appended without searching.
        if( this.CompareItems( item, this[ Count - 1 ] ) > 0 )
        {
          position = m_items.Count;
        }
        else
        {
          int itemLeft = 0;
          int itemLeftPos = 0;
          int itemRight = m_items.Count - 1;
          int itemRightPos = m_items.Count - 1;
          // Binary search for the insertion point in an already-sorted list. Loop stops once the
          // window between left and right spans at most one slot; an equal item found at the
          // midpoint ends it early and the new item goes before it.
          while( ( itemRight - itemLeft ) > 1 )
          {
            int itemMiddlePos = ( itemLeftPos + itemRightPos ) / 2;
            SmartItem itemMiddleItem = this[ itemMiddlePos ];

            if( this.CompareItems( itemMiddleItem, item ) < 0 )
            {
              itemLeft = itemMiddlePos;
              itemLeftPos = itemMiddlePos;
            }
            else if( this.CompareItems( itemMiddleItem, item ) == 0 )
            {
              position = itemMiddlePos;
              break;
            }
            else
            {
              itemRight = itemMiddlePos;
              itemRightPos = itemMiddlePos;
            }
          }

          // Final step when the window has narrowed: the new item goes before itemLeftPos if that
          // item is not smaller, otherwise just after it. Example with texts A, C, E and new item
          // D: the window narrows to left=1 (C) and right=2 (E), C < D, so position becomes 2.
          if( ( itemRight - itemLeft ) <= 1 )
          {
            if( this.CompareItems( this[ itemLeftPos ], item ) >= 0 )
            {
              position = itemLeftPos;
            }
            else
            {
              position = itemLeftPos + 1;
            }
          }
        }
      }

      // The item's owning collection is set before the layout and events are told about it, so
      // handlers already see the new ContainingCollection.
      item.SetItemsCollection( this );

      // The item marked by AddClickHereItem becomes the design-time placeholder with a generated
      // caption, and the flag is consumed.
      if( m_nextItemIsClickHere )
      {
        item.ClickHereItem = true;
        item.Text = "[New " + item.GetType().Name + "]";
        m_nextItemIsClickHere = false;
      }

      if( position >= m_items.Count )
      {
        item.SetIndex( m_items.Count );
        m_items.Add( item );
      }
      else
      {
        // Negative positions are clamped to the front; positions at or past Count append.
        if( position < 0 )
        {
          position = 0;
        }

        // Items at or after the insertion point shift up by one, so each stored Index must be
        // bumped before the list insert to keep Index equal to the list position.
        for( int i = position; i < m_items.Count; i++ )
        {
          this[ i ].SetIndex( i + 1 );
        }
        item.SetIndex( position );
        m_items.Insert( position, item );
      }

      item.CalculateIdealSize();

      if( item.Key != string.Empty )
      {
        this.AddKey( item.Key, item );
      }

      if( m_smartLayout != null )
      {
        m_smartLayout.AddSmartItem( item );
      }

      if( ( SmartControl != null ) && ( m_isInternalCollection == false ) )
      {
        SmartControl.InvokeItemAdded( item );
      }

      item.InvokeAddedToCollection();
    }

    internal void AddKey( string key, SmartItem item )
    {
      m_hashtable.Add( key, item );
    }

    internal void RemoveKey( string key )
    {
      m_hashtable.Remove( key );
    }

    /// <summary>
    /// The flag must be set before Add so Insert skips sorted placement and marks this item.
    /// </summary>
    internal void AddClickHereItem()
    {
      m_nextItemIsClickHere = true;

      var newItem = this.CreateDefaultItem();
      this.Add( newItem );
    }

    internal bool SmartDesignMode
    {
      set
      {
        m_smartDesignMode = value;

        // Placeholder items are skipped; their children are not put into design mode.
        foreach( SmartItem item in m_items )
        {
          if( ( item != null ) && ( item.ClickHereItem == false ) )
          {
            if( item.SubSmartControl != null )
            {
              item.SubSmartControl.SetSmartDesignMode( value );
            }
            else
            {
              item.Items.SmartDesignMode = value;
            }
          }
        }

        if( m_smartDesignMode )
        {
          // The placeholder item is only added when the collection has a layout and its parent
          // item, or one of its children, is selected at design time.
          bool designTimeSelected = ( m_smartLayout != null );

          if( designTimeSelected && ( m_parentSmartItem != null ) && ( m_parentSmartItem.DesignTimeSelected == false ) )
          {
            designTimeSelected = false;

            foreach( SmartItem child in this )
            {
              if( child.DesignTimeSelected == true )
              {
                designTimeSelected = true;
                break;
              }
            }
          }

          if( designTimeSelected )
          {
            bool containsClickHereItem = false;

            foreach( SmartItem item in m_items )
            {
              if( ( item != null ) && ( item.ClickHereItem == true ) )
              {
                containsClickHereItem = true;
                break;
              }
            }

            if( containsClickHereItem == false )
            {
              AddClickHereItem();

              if( this.Count > 0 )
              {
                // Scrolls to the placeholder, which is appended as the last item, so it is in
                // view.
                this.FirstVisibleItem = this[ this.Count - 1 ];
              }
            }
          }
        }
        else
        {
          if( ( this.SmartControl != null ) && ( this.SmartControl.DropDownForm != null ) && ( this.SmartControl.DesignModeInternal == true ) && ( this.DroppedDownItem != null ) )
          {
            SmartControl.CloseDropDown();
          }

          // Leaving design mode removes the placeholder, which is expected to be the last item.
          if( ( this.Count > 0 ) && ( this[ this.Count - 1 ].ClickHereItem == true ) )
          {
            RemoveAt( this.Count - 1 );
          }

          if( this.Count > 0 )
          {
            this.FirstVisibleItem = this[ 0 ];
          }
        }

        if( m_smartLayout != null )
        {
          m_smartLayout.InvokeLayout();
        }
      }
    }

    internal void DoMouseWheel( int delta )
    {
      // A negative MouseWheelScrollLines value is treated as page-at-a-time scrolling: each wheel
      // notch of 120 scrolls one visible height or width.
      int scrollLines = System.Windows.Forms.SystemInformation.MouseWheelScrollLines;

      if( scrollLines < 0 )
      {
        if( m_verticalScrollBarSmartItems != null )
        {
          int pagesScrolled = -delta / 120;
          int offset = pagesScrolled * this.SizeAvailableForDrawingItems.Height;
          this.DoVerticalScroll( offset );
        }
        else if( m_horizontalScrollBarSmartItems != null )
        {
          int pagesScrolled = -delta / 120;
          int offset = pagesScrolled * this.SizeAvailableForDrawingItems.Width;
          this.DoHorizontalScroll( offset );
        }
      }
      else
      {
        int firstItemHeight = 10;
        if( FirstVisibleItem != null )
        {
          firstItemHeight = FirstVisibleItem.IdealSize.Height;
        }

        // Line scrolling: notches times first visible item height times lines per notch. Example:
        // delta -120, height 20, 3 lines gives offset +60, i.e. down. The height falls back to 10
        // when there is no visible item.
        int offset = -delta / 120 * firstItemHeight * SystemInformation.MouseWheelScrollLines;
        if( m_verticalScrollBarSmartItems != null )
        {
          this.DoVerticalScroll( offset );
        }
        else if( m_horizontalScrollBarSmartItems != null )
        {
          this.DoHorizontalScroll( offset );
        }
      }
    }

    internal void DoVerticalScroll( int verticalOffset )
    {
      int offset = 0;

      //0x7FFFFFFF is returned when you click on scrollBar Up or Bottom.
      if( Math.Abs( verticalOffset ) == 0x7FFFFFFF )
      {
        // A magnitude of 0x7FFFFFFF means a page step: one visible height less 10, but at least
        // 10. Example: height 200 gives ±190.
        offset = Math.Sign( verticalOffset ) * Math.Max( 10, this.SizeAvailableForDrawingItems.Height - 10 );
      }
      else
      {
        offset = verticalOffset;
      }
      this.OffsetScrollBars = new Point( this.OffsetScrollBars.X, this.OffsetScrollBars.Y + offset );
    }

    internal void DoHorizontalScroll( int horizontalOffset )
    {
      int offset = 0;

      //0x7FFFFFFF is returned when you click on scrollBar Left or Right.
      if( Math.Abs( horizontalOffset ) == 0x7FFFFFFF )
      {
        // Same page step rule as vertical: visible width less 10, at least 10.
        offset = Math.Sign( horizontalOffset ) * Math.Max( 10, this.SizeAvailableForDrawingItems.Width - 10 );
      }
      else
      {
        offset = horizontalOffset;
      }
      this.OffsetScrollBars = new Point( this.OffsetScrollBars.X + offset, this.OffsetScrollBars.Y );
    }

    /// <summary>
    /// Updates are locked around the sort so the many remove/insert steps do not each trigger a
    /// repaint. It needs SmartControl to be non-null once the collection has items.
    /// </summary>
    internal void DoSort( int first, int last )
    {
      if( m_items.Count > 0 )
      {
        SmartControl.LockUpdate = true;
        QuickSort( first, last );
        SmartControl.LockUpdate = false;
      }
    }

    /// <summary>
    /// The parent item's default type takes precedence over the control's. The type needs a public
    /// parameterless constructor and must derive from SmartItem, otherwise this throws.
    /// </summary>
    internal SmartItem CreateDefaultItem()
    {
      Type type = null;

      if( m_parentSmartItem != null )
        type = m_parentSmartItem.DefaultSmartItemType;

      if( ( type == null ) && ( this.SmartControl != null ) )
        type = this.SmartControl.DefaultSmartItemType;


      if( type != null )
      {
        object item = Activator.CreateInstance( type, BindingFlags.Default, null,
          null, CultureInfo.InvariantCulture );

        if( item is SmartItem )
        {
          return ( SmartItem )item;
        }
      }

      throw new SmartUIException( "A valid default SmartItem must be defined (there must be at least one type returned by the PreferredSmartItemTypes method)." );
    }

    internal void OnItemMouseHover( SmartItemEventArgs e )
    {
      e.Item.InvokeMouseHover();
    }

    private void Borders_NeedRefresh( object sender, EventArgs e )
    {
      if( m_smartBorders != null )
      {
        this.Refresh();
      }
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// Gets the SmartControl associated with this collection.
    /// </summary>
    internal SmartControl ImmediateSmartControl
    {
      get
      {
        return m_smartControl;
      }
    }


    /// <summary>
    /// Nested collections without their own control borrow the parent item's control.
    /// </summary>
    internal SmartControl SmartControl
    {
      get
      {
        if( ( m_smartControl == null ) && ( m_parentSmartItem != null ) )
        {
          return m_parentSmartItem.ParentSmartControl;
        }
        else
        {
          return m_smartControl;
        }
      }
      set
      {
        m_smartControl = value;

        if( m_verticalScrollBarSmartItems != null )
        {
          m_verticalScrollBarSmartItems.SmartControl = value;
        }

        if( m_horizontalScrollBarSmartItems != null )
        {
          m_horizontalScrollBarSmartItems.SmartControl = value;
        }
      }
    }

    private Point ParentOffset
    {
      get
      {
        if( IsFirstLevelCollection == false && m_parentSmartItem != null && m_parentSmartItem.ContainingCollection != null )
        {
          return m_parentSmartItem.ContainingCollection.AbsoluteOffset;
        }
        return Point.Empty;
      }
    }

    /// <summary>
    /// Gets the absolute offset of the collection's items, taking the scroll bars into account.
    /// </summary>
    internal Point AbsoluteOffset
    {
      // Offsets accumulate up the parent chain until a first-level collection, then add this
      // collection's bounds and total margins, minus its own scroll offset.
      get
      {
        // The scroll offset is subtracted: scrolling down by 30 moves the items up by 30 pixels.
        Point m_offset = new Point( -m_offsetScrollBars.X, -m_offsetScrollBars.Y );
        if( IsFirstLevelCollection == false && m_parentSmartItem != null && m_parentSmartItem.ContainingCollection != null )
        {
          Point pt = m_parentSmartItem.ContainingCollection.AbsoluteOffset;
          m_offset.Offset( pt.X, pt.Y );
        }

        Margins itemMargins = this.Margins;
        m_offset.Offset( m_bounds.Left + itemMargins.Left, m_bounds.Top + itemMargins.Top );
        return m_offset;
      }
    }

    /// <summary>
    /// Gets or sets the offset of the scroll bars.
    /// </summary>
    internal Point OffsetScrollBars
    {
      get
      {
        return m_offsetScrollBars;
      }
      // The offset is clamped to [0, needed size − available size] on each axis; with no layout it
      // is pinned to 0,0.
      set
      {
        Point point = value;

        if( point.X < 0 )
        {
          point.X = 0;
        }
        if( point.Y < 0 )
        {
          point.Y = 0;
        }

        int maxScrollX = 0;
        int maxScrollY = 0;

        if( m_smartLayout != null )
        {
          maxScrollX = Math.Max( m_smartLayout.SizeNeededForDrawingSmartItems.Width - this.SizeAvailableForDrawingItems.Width, 0 );
          maxScrollY = Math.Max( m_smartLayout.SizeNeededForDrawingSmartItems.Height - this.SizeAvailableForDrawingItems.Height, 0 );
        }

        if( point.X > maxScrollX )
        {
          point.X = maxScrollX;
        }
        if( point.Y > maxScrollY )
        {
          point.Y = maxScrollY;
        }

        // Nothing is updated or raised when the clamped offset is unchanged or there is no
        // control; the stored offset is not changed at all without a SmartControl.
        if( ( m_offsetScrollBars.Equals( point ) == false ) && ( this.SmartControl != null ) )
        {
          m_offsetScrollBars = point;
          this.UpdateScrollBars();
          this.Refresh();

          // Raise the SmartControl.MouseMove method (from here) because when scrolling the
          // collection itself with the scroll wheel, the MouseMove is never raised... So we have to raise it.
          this.SmartControl.DoMouseMove();
          // Scroll change is pushed down into every child collection, because their absolute
          // offsets depend on this one.
          InvokeScrollChange( true );
        }
      }
    }

    /// <summary>
    /// Invokes the ScrollChange event recursively
    /// </summary>
    /// <param name="recurse">True to invoke on child items, false for only this one.</param>
    internal void InvokeScrollChange( bool recurse )
    {
      OnScrollChange( EventArgs.Empty );

      if( recurse == true )
      {
        foreach( SmartItem item in m_items )
        {
          SmartItemCollection items = item.Items;
          // Guards against an item that exposes this same collection as its Items, which would
          // recurse forever.
          if( ( items != null ) && ( items != this ) )
          {
            items.InvokeScrollChange( recurse );
          }
        }
      }
    }

    /// <summary>
    /// Raises the ScrollChange event.
    /// </summary>
    /// <param name="e">Event arguments associated with this event.</param>
    internal void OnScrollChange( EventArgs e )
    {
      if( ScrollChange != null )
      {
        ScrollChange( this, e );
      }
    }

    internal SmartItemCollection AssociatedCollection
    {
      get
      {
        if( m_isInternalCollection == true )
        {
          if( m_parentSmartItem != null )
          {
            return m_parentSmartItem.Items;
          }
          else
          {
            // An internal collection without a parent item belongs to the control's root items.
            return this.SmartControl.Items;
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Gets the SmartControl associated with the root collection.
    /// </summary>
    internal SmartControl RootSmartControl
    {
      get
      {
        if( m_parentSmartItem != null )
        {
          return m_parentSmartItem.RootSmartControl;
        }
        else
        {
          return m_smartControl;
        }
      }
    }

    #endregion

    #region Sort Members

    /// <summary>
    /// Uses the Comparer object to compare 2 items.
    /// </summary>
    /// <param name="item1">Item to compare.</param>
    /// <param name="item2">Item to compare.</param>
    /// <returns>0 if item1 and item2 are identical, otherwise an int grater
    /// of less than 0 depending on the comparison result.</returns>
    private int CompareItems( SmartItem item1, SmartItem item2 )
    {
      if( m_comparer != null )
      {
        return m_comparer.Compare( item1, item2 );
      }

      return string.Compare( item1.Text, item2.Text, false, System.Globalization.CultureInfo.CurrentCulture );
    }

    /// <summary>
    /// Swaps two items by removing and reinserting each with sorting off. Keys are dropped first
    /// because Insert re-adds them and would otherwise throw on a duplicate key.
    /// </summary>
    private void SwapItems( SmartItem item1, SmartItem item2 )
    {
      int pos1 = item1.Index;
      int pos2 = item2.Index;

      if( item2.Key != string.Empty )
      {
        this.RemoveKey( item2.Key );
      }
      if( item1.Key != string.Empty )
      {
        this.RemoveKey( item1.Key );
      }

      // pos2 is handled before pos1; QuickSort only calls this with x < y, so pos1 < pos2 and
      // removing at pos2 first leaves pos1 still pointing at item1.
      m_items.RemoveAt( pos2 );
      this.Insert( pos2, item1, false );
      m_items.RemoveAt( pos1 );
      this.Insert( pos1, item2, false );
    }

    /// <summary>
    /// Recursive quicksort over [first, last] with the middle item as pivot. Items that compare
    /// equal are not swapped, which avoids needless remove/insert work.
    /// </summary>
    private void QuickSort( int first, int last )
    {
      int x = first;
      int y = last;
      // The pivot is held as an item, not an index, because swaps move items while partitioning.
      SmartItem midItem = this[ ( first + last ) / 2 ];

      while( x <= y )
      {
        while( ( x < last ) && ( this.CompareItems( this[ x ], midItem ) < 0 ) )
        {
          ++x;
        }
        while( ( y > first ) && ( this.CompareItems( midItem, this[ y ] ) < 0 ) )
        {
          --y;
        }
        if( x <= y )
        {
          if( ( x < y ) && ( this.CompareItems( this[ x ], this[ y ] ) != 0 ) )
          {
            this.SwapItems( this[ x ], this[ y ] );
          }

          ++x;
          --y;
        }
      }
      if( first < y )
        this.QuickSort( first, y );
      if( x < last )
        this.QuickSort( x, last );
    }

    #endregion

    #region Miscellaneous

    /// <summary>
    /// Determines if the collection contains an item with the specified key.
    /// </summary>
    /// <param name="key">The key to search for.</param>
    /// <returns>True if the key is found, false otherwise.</returns>
    internal bool Contains( string key )
    {
      // A key that is not present returns null from the Hashtable, so it is reported as not
      // contained.
      SmartItem item = this[ key ];
      return ( item != null );
    }

    /// <summary>
    /// For internal use only. Changes the index of an existing SmartItem to a new one.
    /// </summary>
    /// <param name="previousIndex">Existing index.</param>
    /// <param name="newIndex">New index.</param>
    internal void ChangeItemIndex( int previousIndex, int newIndex )
    {
      // A newIndex outside [0, Count) is silently ignored. previousIndex is not range-checked, so
      // an invalid value throws from the indexer.
      if( ( newIndex >= 0 ) && ( newIndex < m_items.Count ) )
      {
        SmartItem item = this[ previousIndex ];
        if( item != null )
        {
          m_items.RemoveAt( previousIndex );
          m_items.Insert( newIndex, item );

          // Only the range between the old and new slot changes position, so only those indexes
          // are renumbered. Example: moving 5 to 2 renumbers 2..5.
          int minValue = Math.Min( previousIndex, newIndex );
          int maxValue = Math.Max( previousIndex, newIndex );

          for( int i = minValue; i <= maxValue; i++ )
          {
            this[ i ].SetIndex( i );
          }

          if( m_smartLayout != null )
          {
            m_smartLayout.InvokeLayout();
          }
        }
      }
    }

    /// <summary>
    /// The point is expected relative to the collection's bounds. Scroll bar items are tested even
    /// outside the item area; ordinary items only inside it.
    /// </summary>
    internal SmartItem GetSmartItemAtPoint( Point point )
    {
      //Verify if the point is outside the area available for drawing the items.
      Size availableSizeCollection = this.SizeAvailableForDrawingItems;
      Margins itemMargins = this.Margins;

      point.Offset( -itemMargins.Left, -itemMargins.Top );

      // True when the point, after subtracting the margins, falls outside the item area.
      bool isInRange2 =
        ( ( point.X < 0 ) ||
          ( point.Y < 0 ) ||
          ( point.X >= availableSizeCollection.Width ) ||
          ( point.Y >= availableSizeCollection.Height ) );

      // The scroll offset is added after the range test, since items are laid out in unscrolled
      // coordinates.
      point.Offset( this.OffsetScrollBars.X, this.OffsetScrollBars.Y );

      SmartItem item;
      if( !m_verticalScrollBarBounds.IsEmpty && m_verticalScrollBarSmartItems != null && m_verticalScrollBarSmartItems.Layout != null )
      {
        item = m_verticalScrollBarSmartItems.Layout.GetSmartItemAtPoint( new System.Drawing.Point( point.X - m_verticalScrollBarBounds.X, point.Y - m_verticalScrollBarBounds.Y ) );
        if( item != null )
        {
          return item;
        }
      }

      if( !m_horizontalScrollBarBounds.IsEmpty && m_horizontalScrollBarSmartItems != null && m_horizontalScrollBarSmartItems.Layout != null )
      {
        item = m_horizontalScrollBarSmartItems.Layout.GetSmartItemAtPoint( new System.Drawing.Point( point.X - m_horizontalScrollBarBounds.X, point.Y - m_horizontalScrollBarBounds.Y ) );
        if( item != null )
        {
          return item;
        }
      }

      if( !isInRange2 && m_smartLayout != null )
      {
        return m_smartLayout.GetSmartItemAtPoint( point );
      }

      return null;
    }

    internal Margins BorderMargins
    {
      get
      {
        return m_borderMargins;
      }
      set
      {
        if( !( m_borderMargins.Equals( value ) ) )
        {
          m_borderMargins = value;
          this.VerifyMargins();
          this.Refresh();
        }
      }
    }

    private Rectangle SmartItemsDrawingBounds
    {
      get
      {
        return m_smartItemsDrawingBounds;
      }
      set
      {
        if( m_smartItemsDrawingBounds != value )
        {
          m_smartItemsDrawingBounds = value;
          if( m_smartLayout != null )
          {
            m_smartLayout.Resize( m_smartItemsDrawingBounds.Size );
          }
        }
      }
    }

    /// <summary>
    /// Recomputes scroll bars first, because their margins are part of Margins used for the drawing
    /// bounds below.
    /// </summary>
    internal void VerifyMargins()
    {
      this.UpdateScrollBars();
      // Width and height are floored at 0 when the margins exceed the bounds.
      this.SmartItemsDrawingBounds = new Rectangle(
        m_bounds.Left + this.Margins.Left,
        m_bounds.Top + this.Margins.Top,
        Math.Max( m_bounds.Size.Width - this.Margins.Left - this.Margins.Right, 0 ),
        Math.Max( m_bounds.Size.Height - this.Margins.Top - this.Margins.Bottom, 0 ) );
    }

    internal Rectangle Bounds
    {
      get { return m_bounds; }
      set
      {
        if( m_bounds != value )
        {
          if( this.SmartControl != null )
          {
            // The old area is invalidated before and the new area after, so both the vacated and
            // the newly covered regions repaint.
            this.SmartControl.InvalidateRectangle( m_bounds, this.ParentOffset );
          }

          m_bounds = value;

          this.SmartItemsDrawingBounds = new Rectangle(
            m_bounds.Left + this.Margins.Left,
            m_bounds.Top + this.Margins.Top,
            Math.Max( m_bounds.Size.Width - this.Margins.Left - this.Margins.Right, 0 ),
            Math.Max( m_bounds.Size.Height - this.Margins.Top - this.Margins.Bottom, 0 ) );

          this.Refresh( true );

          if( this.SmartControl != null )
          {
            this.SmartControl.InvalidateRectangle( m_bounds, this.ParentOffset );
          }

          // Re-assigning the offset re-clamps it to the new available size.
          this.OffsetScrollBars = this.OffsetScrollBars;
          this.UpdateScrollBars();
        }
      }
    }

    /// <summary>
    /// Gets the size for the drawing of the SmartItems.
    /// </summary>
    internal Size SizeAvailableForDrawingItems
    {
      get
      {
        return new Size( Math.Max( 0, m_bounds.Width - this.Margins.Left - this.Margins.Right ), Math.Max( 0, m_bounds.Height - this.Margins.Top - this.Margins.Bottom ) );
      }
    }

    internal void PaintItemsBackground( SmartPaintEventArgs e )
    {
      if( !( m_outerMargins.IsEmpty ) )
      {
        if( ( m_outerColor != Color.Empty ) && ( m_outerColor != Color.Transparent ) )
        {
          if( m_outerMargins.Top > 0 )
          {
            // Each side of the outer margin is filled separately. Left and right span the full
            // height; top and bottom sit between them. Each strip is capped by the bounds so it
            // does not overflow.
            e.SmartPaint.FillRectangle( m_outerColor, new Rectangle( e.Bounds.Left + m_outerMargins.Left, e.Bounds.Top, e.Bounds.Width - m_outerMargins.Left - m_outerMargins.Right, Math.Min( m_outerMargins.Top, e.Bounds.Height ) ) );
          }

          if( m_outerMargins.Left > 0 )
          {
            e.SmartPaint.FillRectangle( m_outerColor, new Rectangle( e.Bounds.Left, e.Bounds.Top, Math.Min( m_outerMargins.Left, e.Bounds.Width ), e.Bounds.Height ) );
          }

          if( m_outerMargins.Right > 0 )
          {
            e.SmartPaint.FillRectangle( m_outerColor, new Rectangle( Math.Max( e.Bounds.Left + m_outerMargins.Left, e.Bounds.Right - m_outerMargins.Right ), e.Bounds.Top, Math.Min( m_outerMargins.Right, e.Bounds.Width - m_outerMargins.Left ), e.Bounds.Height ) );
          }

          if( m_outerMargins.Bottom > 0 )
          {
            e.SmartPaint.FillRectangle( m_outerColor, new Rectangle( e.Bounds.Left + m_outerMargins.Left, Math.Max( e.Bounds.Top + m_outerMargins.Top, e.Bounds.Bottom - m_outerMargins.Bottom ), e.Bounds.Width - m_outerMargins.Left - m_outerMargins.Right, Math.Min( e.Bounds.Height - m_outerMargins.Top, m_outerMargins.Bottom ) ) );
          }
        }
      }

      // The back color fills the item area grown by the inner margins, so it covers the inner
      // padding but not the border or outer margins.
      Rectangle r = new Rectangle(
        e.Bounds.Left + this.Margins.Left - m_innerMargins.Left,
        e.Bounds.Top + this.Margins.Top - m_innerMargins.Top,
        e.Bounds.Width - this.Margins.Left - this.Margins.Right + m_innerMargins.Left + m_innerMargins.Right,
        e.Bounds.Height - this.Margins.Top - this.Margins.Bottom + m_innerMargins.Top + m_innerMargins.Bottom );

      if( m_backColor != Color.Empty )
      {
        e.SmartPaint.FillRectangle( m_backColor, r );
      }
    }

    internal void DrawSmartItems( DrawSmartItemsEventArgs e )
    {
      int firstItemIndex = 0;
      int lastItemIndex = Math.Max( 0, m_items.Count - 1 );

      // Draw our borders.
      if( ( this.SmartControl != null ) && ( this.m_smartBorders != null ) && !this.m_borderMargins.IsEmpty )
      {
        // We might be painting "behing" our parent, so
        // make sure we don't draw behing it... We will be clipped here.
        Rectangle borderClip = new Rectangle( m_bounds.Left + m_outerMargins.Left, m_bounds.Top + m_outerMargins.Top, m_bounds.Width - m_outerMargins.Left - m_outerMargins.Right, m_bounds.Height - m_outerMargins.Top - m_outerMargins.Bottom );
        // Non-root borders are drawn in parent coordinates, so the clip rectangle is shifted by
        // the parent offset.
        if( !m_isRootCollection )
        {
          borderClip.Offset( ParentOffset );
        }

        if( ( borderClip.Width >= ( m_outerMargins.Left + m_outerMargins.Right ) ) &&
            ( borderClip.Height >= ( m_outerMargins.Top + m_outerMargins.Bottom ) ) )
        {
          SmartPaintEventArgs p = new SmartPaintEventArgs( e.Graphics, this.SmartControl );
          p.SetBounds( new Rectangle( Point.Empty, borderClip.Size ) );

          p.SmartPaint.Opacity = this.SmartControl.Opacity;

          Region oldClip = e.Graphics.Clip;
          Point topLeft = borderClip.Location;
          {
            e.Graphics.TranslateTransform( topLeft.X, topLeft.Y );

            if( IsFirstLevelCollection )
            {
              // First-level collections replace the clip; nested ones intersect it so they cannot
              // paint beyond their parent.
              e.Graphics.SetClip( new Rectangle( Point.Empty, borderClip.Size ) );
            }
            else
            {
              e.Graphics.SetClip( new Rectangle( Point.Empty, borderClip.Size ), CombineMode.Intersect );
            }
            // The inner area is excluded so the border drawing only touches the border band.
            e.Graphics.SetClip( new Rectangle( m_borderMargins.Left, m_borderMargins.Top, borderClip.Width - m_borderMargins.Left - m_borderMargins.Right, borderClip.Height - m_borderMargins.Top - m_borderMargins.Bottom ), CombineMode.Exclude );
            this.m_smartBorders.InvokeDraw( p );

            e.Graphics.TranslateTransform( -topLeft.X, -topLeft.Y );
            // The transform is undone and the clip restored so item painting below starts from the
            // caller's state.
            e.Graphics.Clip = oldClip;
          }
        }
      }

      if( ( m_verticalScrollBarBounds.IsEmpty == false ) || ( m_horizontalScrollBarBounds.IsEmpty == false ) )
      {
        // Paint smartItems in scrollBars
        if( !m_verticalScrollBarBounds.IsEmpty && m_verticalScrollBarSmartItems != null )
        {
          DrawSmartItemsEventArgs e2 = new DrawSmartItemsEventArgs( e.Graphics, e.ClipRectangle, this.SmartControl );

          m_verticalScrollBarSmartItems.DrawSmartItems( e2 );

          foreach( SmartItem item in m_verticalScrollBarSmartItems )
          {
            if( item.Visible == true )
            {
              // Each visible scroll bar item is excluded from the clip after it is drawn, so items
              // and background painted afterwards do not overwrite it.
              e.Graphics.SetClip( new Rectangle( this.AbsoluteOffset.X + m_verticalScrollBarBounds.Left + item.Bounds.Left, this.AbsoluteOffset.Y + m_verticalScrollBarBounds.Top + item.Bounds.Top, item.Bounds.Width, item.Bounds.Height ), CombineMode.Exclude );
            }
          }
        }

        // Paint ScrollBars of collection
        if( !m_horizontalScrollBarBounds.IsEmpty && m_horizontalScrollBarSmartItems != null )
        {
          DrawSmartItemsEventArgs e2 = new DrawSmartItemsEventArgs( e.Graphics, e.ClipRectangle, this.SmartControl );

          m_horizontalScrollBarSmartItems.DrawSmartItems( e2 );

          foreach( SmartItem item in m_horizontalScrollBarSmartItems )
          {
            if( item.Visible == true )
            {
              e.Graphics.SetClip( new Rectangle( this.AbsoluteOffset.X + m_horizontalScrollBarBounds.Left + item.Bounds.Left, this.AbsoluteOffset.Y + m_horizontalScrollBarBounds.Top + item.Bounds.Top, item.Bounds.Width, item.Bounds.Height ), CombineMode.Exclude );
            }
          }
        }
      }

      // Paint the items background
      if( ( this.SmartControl != null ) && ( m_isInternalCollection == false ) )
      {
        // The root collection clears the control's item area; nested collections delegate their
        // background to the parent item.
        if( m_isRootCollection || m_parentSmartItem == null )
        {
          // Clear background
          Rectangle r = this.SmartControl.Items.SmartItemsDrawingBounds;
          Margins margin = this.SmartControl.Items.InnerMargins;

          e.Graphics.SetClip( new Rectangle( r.Left - margin.Left, r.Top - margin.Top, r.Width + margin.Left + margin.Right, r.Height + margin.Top + margin.Bottom ), CombineMode.Intersect );

          SmartPaintEventArgs eBackground = new SmartPaintEventArgs( e.Graphics, this.SmartControl );
          eBackground.SetBounds( new Rectangle( m_bounds.Left, m_bounds.Top, m_bounds.Width, m_bounds.Height ) );

          this.SmartControl.InvokePaintItemsBackground( eBackground );
        }
        else
        {
          SmartPaintEventArgs eBackground = new SmartPaintEventArgs( e.Graphics, m_parentSmartItem.ParentSmartControl );
          eBackground.SetBounds( new Rectangle( this.AbsoluteOffset.X - this.Margins.Left + this.OffsetScrollBars.X, this.AbsoluteOffset.Y - this.Margins.Top + this.OffsetScrollBars.Y, m_bounds.Width, m_bounds.Height ) );
          m_parentSmartItem.InvokePaintItemsBackground( eBackground );
        }
      }

      //then paint our children
      if( m_items.Count > 0 )
      {
        Rectangle r = m_smartItemsDrawingBounds;
        r.Offset( this.ParentOffset );

        if( r.IntersectsWith( e.ClipRectangle ) )
        {
          Point l = this.AbsoluteOffset;
          Region oldClip = e.Graphics.Clip;

          // Items are clipped to this collection's drawing area; nested non-internal collections
          // are further clipped to the control's item area.
          e.Graphics.SetClip( r, CombineMode.Intersect );

          //we must clip us to our parent's client area
          if( ( this.IsFirstLevelCollection == false ) && ( m_isInternalCollection == false && ( this.SmartControl != null ) ) )
          {
            e.Graphics.SetClip( this.SmartControl.Items.SmartItemsDrawingBounds, CombineMode.Intersect );
          }

          int i;

          for( i = firstItemIndex; i <= lastItemIndex; i += 1 )
          {
            SmartItem item = ( SmartItem )m_items[ i ];

            if( ( item != null ) && ( item.IsVisible ) )
            {
              Rectangle itemRectangle = item.Bounds;
              itemRectangle.Offset( l );

              if( ( itemRectangle.Width > 0 ) && ( itemRectangle.Height > 0 ) &&
                  ( itemRectangle.IntersectsWith( e.ClipRectangle ) ) )
              {
                // Each item paints in its own coordinates; ResetTransform below undoes the
                // translation and any offset the item painting adds.
                e.Graphics.TranslateTransform( itemRectangle.Left, itemRectangle.Top );

                SmartItemPaintEventArgs pe = new SmartItemPaintEventArgs( e.Graphics, item );
                pe.SmartPaint.Opacity = e.SmartPaint.Opacity;
                if( m_font != null )
                {
                  pe.SmartPaint.Font = m_font;
                }

                // We have to draw the focus cues only when the parent collection has the focus.
                if( item.Selected && e.SmartPaint.ShowFocusCues )
                {
                  pe.SmartPaint.SetShowFocusCues();
                }

                if( m_smartDesignMode || e.ShowKeyboardCues )
                {
                  pe.SmartPaint.SetShowKeyboardCues();
                }

                if( m_smartDesignMode )
                {
                  // SmartDesignMode : restore the clip area to make sure that the
                  // adornments are properly drawn.
                  Region oldClip2 = e.Graphics.Clip;

                  item.DoPaint( pe );

                  // In design mode the item's paint offset is undone and the clip restored so
                  // adornments draw over the whole item unclipped.
                  e.Graphics.TranslateTransform( -pe.SmartPaint.OffsetTransform.X, -pe.SmartPaint.OffsetTransform.Y );
                  e.Graphics.Clip = oldClip2;
                  pe.SmartPaint.Bounds = new Rectangle( Point.Empty, item.Bounds.Size );
                  item.InvokeDrawAdornments( pe );
                }
                else
                {
                  item.DoPaint( pe );
                }

                e.Graphics.ResetTransform();
              }
            }
          }

          // Child collections are drawn after the clip is restored, because their bounds may
          // extend outside this collection's item area.
          e.Graphics.Clip = oldClip;

          //draw each SmartItem's child collection of SmartItem's
          for( i = firstItemIndex; i <= lastItemIndex; i += 1 )
          {
            SmartItem item = ( SmartItem )m_items[ i ];
            if( ( item != null ) && ( item.IsVisible ) )
            {
              // Items that own a drop-down form paint their children in the drop-down, not inline.
              if( ( item.Items.Bounds.IsEmpty == false ) && ( item.DropDownFormType == null ) )
              {
                if( item.Items.Bounds.IsEmpty == false )
                {
                  Rectangle itemsRectangle = new Rectangle( item.Items.Bounds.Left + l.X, item.Items.Bounds.Top + l.Y, item.Items.Bounds.Width, item.Items.Bounds.Height );
                  if( itemsRectangle.IntersectsWith( e.ClipRectangle ) )
                  {
                    item.Items.DrawSmartItems( e );
                  }
                }
              }
            }
          }
        }//...if( r.IntersectsWith( e.ClipRectangle ) )
      }//...if( m_items.Count > 0 )
    }

    /// <summary>
    /// Depth-first: an item is checked before its own children, and the first match wins. Disabled
    /// items and shortcut 0 never match.
    /// </summary>
    internal bool OnShortcut( Shortcut shortcut )
    {
      foreach( SmartItem item in m_items )
      {
        if( item is IShortcut && ( ( IShortcut )item ).Shortcut != 0 &&
            item.IsEnabled && ( ( IShortcut )item ).Shortcut == shortcut )
        {
          SmartControl.InvokeItemClick( item, ClickSource.Shortcut );
          return true;
        }

        if( item.Items.OnShortcut( shortcut ) )
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Indicates wether the SmartItemCollection represent the root collection.
    /// </summary>
    internal bool IsRootCollection
    {
      get
      {
        return m_isRootCollection;
      }
    }

    /// <summary>
    /// Indicates wether the SmartItemCollection represent the first level
    /// collection in a dropdown.
    /// </summary>
    internal bool IsFirstLevelCollection
    {
      get
      {
        // An internal collection reports the first-level flag of the parent item's item
        // collection.
        if( ( m_isInternalCollection ) && ( m_parentSmartItem != null ) )
        {
          return m_parentSmartItem.Items.IsFirstLevelCollection;
        }
        return m_isFirstLevelCollection;
      }
    }

    #endregion

    #region MISCELLANEOUS

    private void DoInitialize()
    {
    }

    #endregion

    #region Member Variables

    /// <summary>
    /// Mnemonic handling.
    /// </summary>
    private MnemonicUsage m_mnemonicUsage = MnemonicUsage.AltChar;

    private bool m_isInternalCollection = false;

    private ScrollBarStyle m_scrollBarStyle = ScrollBarStyle.Standard;

    private Rectangle m_verticalScrollBarBounds = Rectangle.Empty;
    private Rectangle m_horizontalScrollBarBounds = Rectangle.Empty;

    private ScrollBarVisibility m_horizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
    private ScrollBarVisibility m_verticalScrollBarVisibility = ScrollBarVisibility.Hidden;

    private SmartItemCollection m_verticalScrollBarSmartItems = null;
    private SmartItemCollection m_horizontalScrollBarSmartItems = null;

    private SmartBorders m_smartBorders = null;

    private Color m_outerColor = Color.Empty;
    private Color m_backColor = Color.Empty;
    private Font m_font = null;

    /// <summary>
    /// If true, then this collection is created at the root
    /// of SmartControl. Otherwise, there is only one collection
    /// per dropdowness in SmartControl.
    /// </summary>
    private bool m_isRootCollection = true;

    private bool m_isFirstLevelCollection = true;

    private Hashtable m_hashtable = new Hashtable();
    private ArrayList m_items = new ArrayList();

    private bool m_nextItemIsClickHere = false;

    private IComparer m_comparer = null;

    private SmartItem m_parentSmartItem = null;

    private bool m_mustLayout = false;
    private Point m_offsetScrollBars = Point.Empty;
    private Margins m_outerMargins = Margins.Empty;
    private Margins m_borderMargins = Margins.Empty;
    private Margins m_innerMargins = Margins.Empty;
    private Margins m_scrollbarsMargins = Margins.Empty;
    private Rectangle m_bounds = Rectangle.Empty;
    private Rectangle m_smartItemsDrawingBounds = Rectangle.Empty; // Size and location available to draw the SmartItems.
    private bool m_insideDroppedDownItem = false;
    private bool m_smartDesignMode = false;
    private SmartLayout m_smartLayout = null;
    private bool m_sorted = false;
    private SmartControl m_smartControl = null;
    private SmartItem m_droppedDownSmartItem = null;

    #endregion
  }
}
