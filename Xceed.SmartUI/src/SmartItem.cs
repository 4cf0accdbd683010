using System;
using System.Globalization;
using System.Collections;
using System.Resources;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using Xceed.SmartUI.Attributes;
using Xceed.SmartUI;
using Xceed.SmartUI.UIStyle;
using Xceed.SmartUI.VirtualControls;
using System.Windows.Forms;

namespace Xceed.SmartUI
{
  /// <summary>
  /// Represents any SmartItem and exposes properties and methods that allow their manipulation.
  /// </summary>
  [Designer( "Xceed.SmartUI.Design.SmartItemDesigner, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]
  [DesignTimeVisible( false )]
  [ToolboxItem( false )]
  [DefaultProperty( "Text" )]
  [DefaultEvent( "Click" )]
  [Description( "Represents any SmartItem and exposes properties and methods that allow their manipulation." )]
  [TypeConverter( "Xceed.SmartUI.Design.SmartItemTypeConverter, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]
  [DesignerCategory( "" )]
  public abstract partial class SmartItem : Component
  {
    #region Internal event handlers declarations

    private object m_tag = null;

    #endregion

    #region Constructors

    protected SmartItem()
    {
      // DefaultText is virtual and is read here during base construction. A derived override
      // therefore runs before the derived constructor has set its fields.
      if( this.DefaultText != null )
        m_text = this.DefaultText;

      this.DoInitialize();
    }

    protected SmartItem( string text )
    {
      m_text = text;
      this.DoInitialize();
    }

    protected SmartItem( string text, int imageIndex )
    {
      m_imageIndex = imageIndex;
      m_text = text;
      this.DoInitialize();
    }

    protected SmartItem( int imageIndex )
    {
      if( this.DefaultText != null )
        m_text = this.DefaultText;

      m_imageIndex = imageIndex;
      this.DoInitialize();
    }

    private void DoInitialize()
    {
      // The license is checked before any state is built, so a failed check leaves no
      // half-initialised collection.
      Licenser.CheckLicense( this, typeof( SmartItem ) );

      m_smartItems = new SmartItemCollection( this );
      // The virtual control and layout factories are virtual methods called from the base
      // constructor, so derived fields are not yet initialised when they run.
      m_virtualControl = this.CreateVirtualControl();

      // The virtual control gets its back-reference right away, before the default layout is
      // attached.
      if( m_virtualControl != null )
        m_virtualControl.SetSmartItem( this );

      SmartLayout layout = this.CreateDefaultLayout();

      // A null layout leaves the child collection's existing layout unchanged.
      if( layout != null )
        m_smartItems.Layout = layout;

      // The fit flags start from the virtual defaults, so ShouldSerialize compares against the
      // same values the item started with.
      m_fitHeightToLayout = this.DefaultFitHeightToLayout;
      m_fitWidthToLayout = this.DefaultFitWidthToLayout;
    }

    #endregion

    #region Public events

    /// <summary>
    /// Occurs one or more items are added to a <see cref="SmartItemCollection"/>.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when a new child SmartItem is added to the SmartItem's Items collection." )]
    [Category( "Action" )]
    public event EventHandler AddedToCollection;

    /// <summary>
    /// Occurs when the bounds of a <see cref="SmartItem"/> have changed.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Bounds property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler BoundsChanged;

    /// <summary>
    /// Occurs when a SmartItem is clicked.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the SmartItem is clicked." )]
    [Category( "Action" )]
    public event SmartItemClickEventHandler Click;

    /// <summary>
    /// Occurs when the SmartItem is double-clicked.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the SmartItem is double-clicked." )]
    [Category( "Action" )]
    public event EventHandler DoubleClick;

    /// <summary>
    /// Occurs when a SmartItem's dropdown is opened.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when a SmartItem's dropdown is opened." )]
    [Category( "Action" )]
    public event EventHandler OpeningDropDown;

    /// <summary>
    /// Occurs when a SmartItem's dropdown is closed.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when a SmartItem's dropdown is closed." )]
    [Category( "Action" )]
    public event EventHandler DropDownClosed;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.Index"/> property has changed.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Index property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler IndexChanged;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.Key"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Key property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler KeyChanged;

    /// <summary>
    /// Occurs when a key is pressed while the <see cref="SmartItem"/> has the focus.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when a key is pressed while the SmartItem has focus." )]
    [Category( "Key" )]
    public event KeyEventHandler KeyDown;

    /// <summary>
    /// Occurs when a key is pressed while the <see cref="SmartItem"/> has the focus.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when a key is pressed while the SmartItem has focus." )]
    [Category( "Key" )]
    public event KeyPressEventHandler KeyPress;

    /// <summary>
    /// Occurs when a key is released while the <see cref="SmartItem"/> has the focus.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when a key is released while the SmartItem has focus." )]
    [Category( "Key" )]
    public event KeyEventHandler KeyUp;

    /// <summary>
    /// Occurs when the mouse pointer is over the <see cref="SmartItem"/> and a mouse button is pressed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the mouse pointer is over the SmartItem and a mouse button is pressed." )]
    [Category( "Mouse" )]
    public event MouseEventHandler MouseDown;

    /// <summary>
    /// Occurs when the mouse pointer enters the <see cref="SmartItem"/>.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the mouse pointer enters the SmartItem." )]
    [Category( "Mouse" )]
    public event EventHandler MouseEnter;

    /// <summary>
    /// Occurs when the mouse pointer hovers over the <see cref="SmartItem"/>.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the mouse pointer hovers over the SmartItem." )]
    [Category( "Mouse" )]
    public event EventHandler MouseHover;

    /// <summary>
    /// Occurs when the mouse pointer leaves the <see cref="SmartItem"/>.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the mouse pointer leaves the SmartItem." )]
    [Category( "Mouse" )]
    public event EventHandler MouseLeave;

    /// <summary>
    /// Occurs when the mouse pointer is moved over the <see cref="SmartItem"/>.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the mouse pointer is moved over the SmartItem." )]
    [Category( "Mouse" )]
    public event MouseEventHandler MouseMove;

    /// <summary>
    /// Occurs when the mouse pointer is over the <see cref="SmartItem"/> and a mouse button is released.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the mouse pointer is over the SmartItem and a mouse button is released." )]
    [Category( "Mouse" )]
    public event MouseEventHandler MouseUp;

    ///<summary>
    /// Occurs when the <see cref="SmartItem"/> is painted.	
    ///</summary>
    [Browsable( true )]
    [Description( "Raised when the SmartItem is painted." )]
    [Category( "Appearance" )]
    public event SmartItemPaintEventHandler Paint;

    /// <summary>
    /// Occurs when the <see cref="SmartItem.Selected"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Selected property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler SelectedChanged;

    /// <summary>
    /// Occurs when the <see cref="SmartItem.Tag"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Tag property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler TagChanged;

    #endregion

    #region Private variables

    private static readonly object ItemsImageListPropertyKey = new object();
    private static readonly object CursorPropertyKey = new object();

    private VirtualControl m_virtualControl = null;
    private Hashtable m_properties = null;
    private SmartItemCollection m_smartItems = null;
    private SmartControl m_subSmartControl = null;
    private SmartItemCollection m_containingCollection = null;
    private bool m_isDesignTimeSelected = false;
    private Rectangle m_itemRectangle = Rectangle.Empty;

    #endregion

    #region Internal properties

    internal bool ActiveInDesigner
    {
      get
      {
        // The ActiveInDesigner, IsInternal and drop-down properties read a class-level attribute
        // on every access. When the attribute is missing, each returns its own default.
        ActiveInDesignerAttribute attrib =
          ( ActiveInDesignerAttribute )Attribute.GetCustomAttribute( this.GetType(), typeof( ActiveInDesignerAttribute ) );

        if( attrib == null )
          return false;
        else
          return attrib.ActiveInDesigner;
      }
    }

    internal bool IsInternal
    {
      get
      {
        InternalSmartItemAttribute attrib =
          ( InternalSmartItemAttribute )Attribute.GetCustomAttribute( this.GetType(), typeof( InternalSmartItemAttribute ) );

        if( attrib == null )
          return false;
        else
          return attrib.IsInternal;
      }
    }

    internal Type DefaultSmartItemType
    {
      get
      {
        // This returns the first preferred type, which is the one with top priority, or null when
        // there are none.
        if( this.PreferredSmartItemTypes != null && this.PreferredSmartItemTypes.Length > 0 )
        {
          foreach( Type smartItemType in this.PreferredSmartItemTypes )
          {
            return smartItemType;
          }
        }

        return null;
      }
    }

    internal Type DropDownFormType
    {
      get
      {
        DropDownAttribute attrib =
          ( DropDownAttribute )Attribute.GetCustomAttribute( this.GetType(), typeof( DropDownAttribute ) );

        if( attrib == null )
          return null;
        else
          return attrib.Type;
      }
    }

    internal bool CloseDropDownOnMouseDown
    {
      get
      {
        DropDownAttribute attrib =
          ( DropDownAttribute )Attribute.GetCustomAttribute( this.GetType(), typeof( DropDownAttribute ) );

        // A type without DropDownAttribute closes its drop-down when the parent receives a
        // mouse-down.
        if( attrib == null )
          return true;
        else
          return attrib.CloseDropDownOnParentMouseDown;
      }
    }

    internal bool LockDropDown
    {
      get
      {
        DropDownAttribute attrib =
          ( DropDownAttribute )Attribute.GetCustomAttribute( this.GetType(), typeof( DropDownAttribute ) );

        if( attrib == null )
          return false;
        else
          return attrib.LockDropDown;
      }
    }

    #endregion

    #region Public properties


    private bool m_fitHeightToLayout = false;


    /// <summary>
    /// Indicates if item has a drop-down (requires derived class to override
    /// the <see cref="DropDownFormType"/> property).
    /// </summary>
    [Browsable( false )]
    public bool HasDropDown
    {
      get
      {
        return this.DropDownFormType != null;
      }
    }

    private Size m_idealSize = System.Drawing.Size.Empty;

    /// <summary>
    /// Gets the <see cref="SmartItem"/>'s ideal size (the smallest size which would contain the SmartItem correctly).
    /// </summary>
    [Browsable( false )]
    public Size IdealSize
    {
      get
      {
        // The designer enforces a minimum of 15x10. This keeps empty "ClickHere" or selected items
        // visible and clickable.
        if( m_clickHereItem || m_isDesignTimeSelected )
        {
          return new Size(
            System.Math.Max( m_idealSize.Width, 15 ),
            System.Math.Max( m_idealSize.Height, 10 ) );
        }

        return m_idealSize;
      }
    }

    internal bool IsDesignTimeSelected
    {
      get
      {
        // Check if this item or one of its child items is selected.
        bool isSelected = m_isDesignTimeSelected;

        // This checks the whole subtree, so an ancestor reports selected when any descendant is
        // selected in the designer.
        if( !isSelected )
        {
          foreach( SmartItem item in this.Items )
          {
            isSelected = item.IsDesignTimeSelected;

            if( isSelected )
              break;
          }
        }

        return isSelected;
      }
    }

    internal bool DesignTimeSelected
    {
      get
      {
        return m_isDesignTimeSelected;
      }
      set
      {
        if( m_isDesignTimeSelected != value )
        {
          m_isDesignTimeSelected = value;

          // Selecting an item in the designer scrolls it into view. EnsureVisible throws when the
          // item has no parent control.
          if( m_isDesignTimeSelected )
            EnsureVisible();

          // The children's collection stays in smart design mode while this item or any of its
          // children is selected.
          if( m_isDesignTimeSelected )
          {
            this.Items.SmartDesignMode = true;
          }
          else
          {
            // Check if other SmartItem are selected.
            bool smartDesignMode = false;

            foreach( SmartItem item in this.Items )
            {
              if( item.DesignTimeSelected )
              {
                smartDesignMode = true;
                break;
              }
            }

            this.Items.SmartDesignMode = smartDesignMode;
          }

          // Need to check if parent SmartItem is not also selected.
          if( this.ParentItem != null )
          {
            if( this.ParentItem.DesignTimeSelected )
            {
              this.ContainingCollection.SmartDesignMode = true;
            }
            else
            {
              bool smartDesignMode = false;

              foreach( SmartItem item in this.ContainingCollection )
              {
                if( item.DesignTimeSelected )
                {
                  smartDesignMode = true;
                  break;
                }
              }

              this.ContainingCollection.SmartDesignMode = smartDesignMode;
            }
          }

          this.Refresh();
        }
      }
    }

    /// <summary>
    /// Gets the mouse-over state for this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( false )]
    public bool HasMouseOver
    {
      get
      {
        SmartControl smartControl = this.RootSmartControl;

        // Mouse-over needs an enabled item inside a collection, with the root control tracking it
        // as the item under the mouse. In design mode this only applies to item types marked
        // ActiveInDesigner.
        return
          ( this.IsEnabled
          && ( smartControl != null )
          && ( m_containingCollection != null )
          && ( smartControl.GetMouseOverSmartItem() == this )
          && ( !smartControl.DesignModeInternal || this.ActiveInDesigner ) );
      }
    }

    /// <summary>
    /// Gets the drop down state for this <see cref="SmartItem"/>.
    /// </summary>
    protected internal bool IsDropDownOpen
    {
      get
      {
        return ( m_containingCollection != null )
            && ( m_containingCollection.DroppedDownItem == this );
      }
    }

    /// <summary>
    /// Gets the mouse-down state for this <see cref="SmartItem"/>.
    /// </summary>
    protected internal bool HasMouseDown
    {
      get
      {
        // The pressed state is read from the parent control, which tracks the item under a held
        // button, while design mode is read from the root.
        return this.IsEnabled &&
          ( ( this.RootSmartControl != null )
          && ( m_containingCollection != null )
          && ( this.ParentSmartControl != null )
          && ( this.ParentSmartControl.DownSmartItemInternal == this )
          && ( !this.RootSmartControl.DesignModeInternal || this.ActiveInDesigner ) );
      }
    }

    /// <summary>
    /// Returns where a given point is with regard to the <see cref="SmartItem"/>.
    /// </summary>
    /// <param name="point">The point to analyze.</param>
    /// <returns>The SmartItemSection indicating where the point is with regard to the item.</returns>
    public virtual SmartItemSection HitTest( Point point )
    {
      // Any type that opens a drop-down counts every point as the drop-down section. The point
      // itself is not examined here.
      if( this.DropDownFormType != null )
      {
        return SmartItemSection.DropDown;
      }
      else
      {
        return SmartItemSection.Inside;
      }
    }

    /// <summary>
    /// Returns the types of SmartItem preferred to be added to this <see cref="SmartItem"/>'s
    /// Items collection. This array is ordered by priority, so the 
    /// <see cref="SmartItemCollection"/> will try to add items of the first type first,
    /// then items of the second item if the first type is not available... This allows,
    /// for example, an item to add a <see cref="ButtonItem"/> when called, but to add a <see cref="TextItem"/>
    /// if there are no buttons available.
    /// </summary>
    protected internal virtual Type[] PreferredSmartItemTypes
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Returns the types of SmartItem that are excluded from being added to 
    /// this <see cref="SmartItem"/>'s Items collection.
    /// </summary>
    protected virtual Type[] ExcludedSmartItemTypes
    {
      get
      {
        return null;
      }
    }

    #endregion

    #region Internal properties

    /// <summary>
    /// Gets this <see cref="SmartItem"/>'s properties list.
    /// </summary>
    internal Hashtable Properties
    {
      get
      {
        return m_properties;
      }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns where a given point is with regard to the SmartItem.	
    /// </summary>
    /// <returns>The SmartItemSection indicating where the point is with regard to the item.</returns>
    public SmartItemSection HitTest()
    {
      // Throws InvalidOperationException for a detached item, because the cursor position cannot
      // be mapped to control coordinates.
      if( this.ParentSmartControl == null )
        throw new InvalidOperationException( "An attempt was made to perform a hit test on a SmartItem that does not have a parent SmartControl." );

      return this.HitTest( this.ParentSmartControl.PointToClient( Cursor.Position ) );
    }

    #endregion

    #region Virtual methods

    /// <summary>
    /// Raises the <see cref="SmartItem.IndexChanged"/> event.
    /// </summary>
    /// <param name="e">The System.EventArgs instance containing the event data.</param>
    protected virtual void OnIndexChanged( EventArgs e )
    {
      if( this.IndexChanged != null )
        this.IndexChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.KeyChanged"/> event.
    /// </summary>
    /// <param name="e">The System.EventArgs instance containing the event data.</param>
    protected virtual void OnKeyChanged( EventArgs e )
    {
      if( this.KeyChanged != null )
        this.KeyChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.SelectedChanged"/> event.
    /// </summary>
    /// <param name="e">The System.EventArgs instance containing the event data.</param>
    protected virtual void OnSelectedChanged( EventArgs e )
    {
      if( this.SelectedChanged != null )
        this.SelectedChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.TagChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs containing event data.</param>
    protected virtual void OnTagChanged( EventArgs e )
    {
      if( this.TagChanged != null )
        this.TagChanged( this, e );
    }

    protected virtual void OnAddedToCollection( EventArgs e )
    {
      if( this.AddedToCollection != null )
        this.AddedToCollection( this, e );
    }

    internal void InvokeOnMouseDown( MouseEventArgs e )
    {
      this.OnMouseDown( e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.MouseDown"/> event.
    /// </summary>
    /// <param name="e">The System.Windows.Forms.MouseEventArgs instance containing the event data.</param>		
    protected virtual void OnMouseDown( MouseEventArgs e )
    {
      if( this.MouseDown != null )
        this.MouseDown( this, e );
    }

    internal void InvokeOnMouseUp( MouseEventArgs e )
    {
      this.OnMouseUp( e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.MouseUp"/> event.
    /// </summary>
    /// <param name="e">The System.Windows.Forms.MouseEventArgs instance containing the event data.</param>		
    protected virtual void OnMouseUp( MouseEventArgs e )
    {
      if( this.MouseUp != null )
        this.MouseUp( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.MouseMove"/> event.
    /// </summary>
    /// <param name="e">The System.Windows.Forms.MouseEventArgs instance containing the event data.</param>		
    protected virtual void OnMouseMove( MouseEventArgs e )
    {
      if( this.MouseMove != null )
        this.MouseMove( this, e );
    }

    internal void InvokeOnClick( SmartItemClickEventArgs e )
    {
      // Disabled items still react in the smart designer, so they can be selected and edited. The
      // same rule holds for the other Invoke methods below.
      if( this.IsEnabled || this.SmartDesignMode )
        this.OnClick( e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.Click"/> event.
    /// </summary>
    /// <param name="e">The <see cref="SmartItemClickEventArgs"/> instance containing the event data.</param>
    protected virtual void OnClick( SmartItemClickEventArgs e )
    {
      if( this.Click != null )
        this.Click( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.OpeningDropDown"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs containing event data.</param>
    protected virtual void OnOpeningDropDown( EventArgs e )
    {
      if( this.OpeningDropDown != null )
        this.OpeningDropDown( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.DropDownClosed"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs containing event data.</param>
    protected virtual void OnDropDownClosed( EventArgs e )
    {
      if( this.DropDownClosed != null )
        this.DropDownClosed( this, e );
    }

    internal void InvokeOnDoubleClick()
    {
      this.OnDoubleClick( EventArgs.Empty );
    }
    /// <summary>
    /// Raises the <see cref="SmartItem.DoubleClick"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs containing event data.</param>
    protected virtual void OnDoubleClick( EventArgs e )
    {
      if( this.DoubleClick != null )
        this.DoubleClick( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.MouseHover"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs containing event data.</param>
    protected virtual void OnMouseHover( EventArgs e )
    {
      if( this.MouseHover != null )
        this.MouseHover( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.MouseEnter"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs containing event data.</param>
    protected virtual void OnMouseEnter( EventArgs e )
    {
      if( this.MouseEnter != null )
        this.MouseEnter( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.MouseLeave"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs containing event data.</param>
    protected virtual void OnMouseLeave( EventArgs e )
    {
      if( this.MouseLeave != null )
        this.MouseLeave( this, e );
    }
    #endregion

    #region Public properties (continued)

    /// <summary>
    /// Gets the parent <see cref="SmartControl"/>	this item is attached to. If null, the item is not attached to any <see cref="SmartControl"/>.	
    /// </summary>
    [Browsable( false )]
    public SmartControl ParentSmartControl
    {
      get
      {
        if( m_containingCollection != null )
        {
          return m_containingCollection.SmartControl;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Gets the root <see cref="SmartControl"/> this item is attached to. If null, the item is not attached to any <see cref="SmartControl"/>.	
    /// </summary>
    [Browsable( false )]
    public SmartControl RootSmartControl
    {
      get
      {
        // The root is reached through the parent chain. A top-level item's root is its own parent
        // control.
        if( this.ParentItem != null && this.ParentItem.RootSmartControl != null )
        {
          return this.ParentItem.RootSmartControl;
        }
        else
        {
          return this.ParentSmartControl;
        }
      }
    }

    #endregion

    #region Internal methods

    internal SmartControl CreateSubSmartControl()
    {
      // Throws SmartUIInternalException if Items is null, because the sub control is built from
      // this item's children.
      if( m_smartItems == null )
        throw new SmartUIInternalException( "Cannot create a sub SmartControl if Items is null." );

      m_subSmartControl = new SubSmartControl( this );
      // Updates are locked while the sub control is filled and pruned. The lock is released after
      // the list is final.
      m_subSmartControl.LockUpdate = true;
      m_subSmartControl.Items.SmartControl = m_subSmartControl;
      // The sub control takes its image list, opacity and font from the parent and root controls,
      // so child items look like the rest of the control.
      m_subSmartControl.ItemsImageList = ( this.ParentSmartControl != null ) ? this.ParentSmartControl.ItemsImageList : null;

      if( this.RootSmartControl != null )
      {
        m_subSmartControl.Opacity = this.RootSmartControl.Opacity;
        m_subSmartControl.Font = this.RootSmartControl.Font;

        // DesignMode: Keep only selected elements in the SubControl
        // so that the user can see scoll.
        if( ( this.RootSmartControl.SmartDesignMode ) && ( !m_clickHereItem ) )
        {
          m_subSmartControl.SetSmartDesignMode( true );

          // The loop walks backwards, so that RemoveAt does not shift the items not yet visited.
          for( int i = ( m_subSmartControl.Items.Count - 1 ); i >= 0; --i )
          {
            SmartItem item = m_subSmartControl.Items[ i ];

            // Items that are not sited, meaning not placed by the designer, are dropped, except
            // the "ClickHere" item. The design-time drop-down then shows only designer-created
            // items.
            if( !item.ClickHereItem && ( item.Site == null ) )
            {
              m_subSmartControl.Items.RemoveAt( i );
            }
          }
        }
      }

      m_subSmartControl.LockUpdate = false;

      return m_subSmartControl;
    }

    /// <summary>
    /// Calculates the ideal size (using the <see cref="IdealSize"/> property).
    /// </summary>
    public void CalculateIdealSize()
    {
      // This uses a 1x1 bitmap only to get a Graphics object for text measurement. Both objects
      // are disposed when the calculation finishes.
      using( Bitmap dummyBitmap = new Bitmap( 1, 1 ) )
      {
        using( Graphics g = Graphics.FromImage( dummyBitmap ) )
        {
          this.CalcNewSize( g );
        }
      }
    }

    internal void CalcNewSize( Graphics g )
    {
      Font font = null;

      // The measurement uses OverFont while the mouse is over the item. The ideal size can
      // therefore change on hover when OverFont differs from Font.
      if( this.HasMouseOver )
      {
        font = this.OverFont;
      }
      else
      {
        font = this.Font;
      }

      // An item outside a collection, or one without a font, keeps its previous ideal size.
      if( ( m_containingCollection != null ) && ( font != null ) )
      {
        Size newIdealSize = Size.Empty;

        using( StringFormat format = new StringFormat() )
        {
          // HotkeyPrefix.Show treats '&' as a mnemonic marker and does not count it as a visible
          // character. None measures the '&' literally.
          if( this.UseMnemonic )
          {
            format.HotkeyPrefix = HotkeyPrefix.Show;
          }
          else
          {
            format.HotkeyPrefix = HotkeyPrefix.None;
          }

          newIdealSize = this.CalculateSize( g, font, format );
        }

        // The 13 extra pixels make room for the drop-down arrow area drawn by
        // InvokeDrawAdornments. ContainerSize removes the same 13 pixels from the space it
        // reports, so the two stay consistent.
        if( m_clickHereItem || m_isDesignTimeSelected )
        {
          newIdealSize.Width += 13;

          if( newIdealSize.Height < 10 )
          {
            newIdealSize.Height = 10;
          }
        }

        // The layout is notified only when the size actually changes. This avoids a relayout on
        // every repaint that recalculates the size.
        if( m_idealSize != newIdealSize )
        {
          m_idealSize = newIdealSize;

          if( m_containingCollection.Layout != null )
          {
            m_containingCollection.Layout.SmartItemResized( this );
          }
        }
      }
    }

    internal void OpenDropDown( Control control, Point point )
    {
      this.OpenDropDown( control, new Rectangle( point, Size.Empty ) );
    }

    internal void OpenDropDown( Control control, Rectangle dropdownBounds )
    {
      Point screenPoint = dropdownBounds.Location;

      // With no control given, the location is taken to be in screen coordinates already.
      if( control != null )
      {
        screenPoint = control.PointToScreen( screenPoint );
      }

      // A detached item cannot open a drop-down, and the call is ignored.
      if( this.ParentSmartControl != null )
      {
        this.ParentSmartControl.DoDropDown(
          this,
          new Rectangle( screenPoint, dropdownBounds.Size ) );
      }
    }

    /// <summary>
    /// Opens the SmartItem's drop-down (displays its child items).
    /// </summary>
    public void OpenDropDown()
    {
      if( this.ParentSmartControl != null )
      {
        this.ParentSmartControl.Items.DroppedDownItem = this;
      }
    }

    /// <summary>
    /// Closes the <see cref="SmartItem"/>'s drop-down (hides its child items).	
    /// </summary>
    public void CloseDropDown( bool allLevels )
    {
      SmartControl rootSmartControl = this.RootSmartControl;

      // A detached item has no drop-down to close.
      if( ( rootSmartControl == null ) || ( m_containingCollection == null ) )
        return;

      // With allLevels set, the root's drop-down is closed. Otherwise only this item's own
      // drop-down is closed, and only if it is the one open.
      if( allLevels )
      {
        if( rootSmartControl.Items.DroppedDownItem != null )
        {
          rootSmartControl.Items.DroppedDownItem = null;
        }
      }
      else
      {
        if( ( this.ParentSmartControl != null )
          && ( this.ParentSmartControl.Items.DroppedDownItem == this ) )
        {
          this.ParentSmartControl.Items.DroppedDownItem = null;
        }

      }
    }

    public void CloseDropDown()
    {
      this.CloseDropDown( false );
    }

    internal void InvokeDropDownClosed()
    {
      this.OnDropDownClosed( EventArgs.Empty );
    }

    internal void InvokeOpeningDropDown()
    {
      this.OnOpeningDropDown( EventArgs.Empty );
    }

    internal void DoPaint( SmartItemPaintEventArgs e )
    {
      // Call SmartItem's "native" paint (for the background and border).
      this.PaintForeground( e );

      if( m_virtualControl != null )
      {
        // A virtual control is drawn here only while it is virtual, meaning no real control is
        // shown.
        if( m_virtualControl.IsVirtual )
        {
          m_virtualControl.InvokeDrawVirtualControl( e );
        }
      }

      if( this.Paint != null )
      {
        this.Paint( this, e );
      }
    }

    internal void InvokePaintItemsBackground( SmartPaintEventArgs e )
    {
      this.PaintItemsBackground( e );
    }

    internal void InvokeDrawAdornments( SmartItemPaintEventArgs e )
    {
      // Fade hidden items.
      if( !this.Visible )
      {
        // Opacity is scaled for one translucent white wash and then divided back. This leaves the
        // paint context's opacity as it was for later drawing.
        e.SmartPaint.Opacity *= 0.7;
        e.SmartPaint.FillRectangle( Color.White, e.Bounds );
        e.SmartPaint.Opacity /= 0.7;
      }

      Color frameColor = Color.Empty;

      // Red marks an item selected in the designer and yellow marks the "ClickHere" item. When
      // both apply, red wins.
      if( m_isDesignTimeSelected )
      {
        frameColor = Color.Red;
      }
      else if( m_clickHereItem )
      {
        frameColor = Color.Yellow;
      }

      if( frameColor != Color.Empty )
      {
        int width = e.Bounds.Width;
        int height = e.Bounds.Height;

        e.SmartPaint.FillShadeRectangle( new Rectangle( 0, 0, width, 2 ), Color.Black, frameColor );
        // The frame is 2 pixels thick on each edge. The bottom and right bars start at height % 2
        // and width % 2, so odd sizes shift their start by one pixel.
        e.SmartPaint.FillShadeRectangle( new Rectangle( height % 2, height - 2, width - height % 2, 2 ), Color.Black, frameColor );
        e.SmartPaint.FillShadeRectangle( new Rectangle( 0, 2, 2, height - 2 ), Color.Black, frameColor );
        e.SmartPaint.FillShadeRectangle( new Rectangle( width - 2, width % 2, 2, height - width % 2 ), Color.Black, frameColor );
        // This extra vertical bar sits 15 pixels from the right edge. It separates the 13-pixel
        // area where the drop-down arrow is drawn at width - 10.
        e.SmartPaint.FillShadeRectangle( new Rectangle( width - 15, width % 2 + 1, 2, height - width % 2 - 1 ), Color.Black, frameColor );

        // The arrow is loaded from an embedded resource on each paint and disposed right
        // afterwards.
        using( Bitmap arrow = new Bitmap( typeof( SmartControl ), "DropDownArrow.ico" ) )
        {
          if( arrow != null )
          {
            e.SmartPaint.DrawBitmap( arrow, width - 10, height / 2 - 1 );
          }
        }
      }

      if( m_clickHereItem )
      {
        // The "ClickHere" item gets a stronger wash (0.35) after the frame is drawn, so the frame
        // is dimmed too.
        e.SmartPaint.Opacity *= 0.35;
        e.SmartPaint.FillRectangle( Color.White, e.Bounds );
        e.SmartPaint.Opacity /= 0.35;
      }
    }

    #endregion

    #region Internal virtual methods
    /// <summary>
    /// Override this method in order to paint the background when the 
    /// SmartItem is rendered.
    /// </summary>
    /// <param name="e">The System.Windows.Forms.PaintEventArgs describing the paint context.</param>	
    protected abstract void PaintForeground( SmartItemPaintEventArgs e );

    /// <summary>
    /// Override this method in order to paint the background when the 
    /// SmartItem is rendered.
    ///</summary>
    ///<param name="e">The System.Windows.Forms.PaintEventArgs describing the paint context.</param>
    protected virtual void PaintItemsBackground( SmartPaintEventArgs e )
    {
      this.Items.PaintItemsBackground( e );
    }

    /// <summary>
    /// Calculates the ideal size of the item.
    /// </summary>
    protected abstract Size CalculateSize(
      Graphics graphics,
      Font font,
      StringFormat format );

    #endregion

    #region Protected properties methods

    /// <summary>
    /// Gets a value from this <see cref="SmartItem"/> properties list.
    /// </summary>
    /// <param name="key">Key under which the requested property is stored.</param>
    /// <param name="defaultValue">Value to return if no property exists for the key.</param>
    /// <returns>The value of the property stored under the given key.</returns>
    protected object GetPropertyValue( object key, object defaultValue )
    {
      if( ( m_properties != null ) && ( m_properties.ContainsKey( key ) ) )
      {
        object obj = m_properties[ key ];

        // A stored null is treated like a missing key. In practice SetPropertyValue never stores
        // null.
        if( obj != null )
        {
          // Return the stored value if it is not null.
          return obj;
        }
        else
        {
          return defaultValue;
        }
      }
      else
      {
        return defaultValue;
      }
    }

    /// <summary>
    /// Sets the value of a property of this <see cref="SmartItem"/> to a new value.
    /// </summary>
    /// <param name="key">Key under which the property is already stored, or will be set in the list.</param>
    /// <param name="value">Value to assign to the property.</param>
    protected void SetPropertyValue( object key, object value )
    {
      // Create a property list if necessary.
      if( m_properties == null )
      {
        // The table is created lazily on the first assignment, so items without overrides do not
        // allocate one.
        m_properties = new Hashtable();
      }

      // Check if the key already exist.
      if( m_properties.ContainsKey( key ) )
      {
        // Setting null removes the entry, so the table holds only non-null overrides.
        if( value != null )
        {
          m_properties[ key ] = value;
        }
        else
        {
          m_properties.Remove( key );
        }
      }
      else
      {
        if( value != null )
        {
          m_properties.Add( key, value );
        }
      }
    }

    #endregion

    #region SubItems support

    private bool ShouldSerializeItems()
    {
      return ( m_smartItems != null );
    }

    /// <summary>
    /// Gets the collection of child SmartItem.	
    /// </summary>
    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
    [Description( "Gets the collection of child SmartItems." )]
    [Category( "Data" )]
    public SmartItemCollection Items
    {
      get
      {
        return m_smartItems;
      }
    }

    internal SmartControl SubSmartControl
    {
      get
      {
        return m_subSmartControl;
      }
    }

    internal void ClearSubSmartControl()
    {
      m_subSmartControl = null;
    }

    #endregion

    #region Visible items support

    /// <summary>
    /// Gets a list of the visible child SmartItems.		
    /// </summary>
    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Description( "Gets a list of the visible child SmartItems." )]
    public SmartItemList VisibleItems
    {
      get
      {
        if( m_smartItems != null )
          return new SmartItemList( m_smartItems, SmartItemList.EnumeratorType.VisibleSmartItems );
        else
          return new SmartItemList();
      }
    }

    #endregion

    #region Tag support

    /// <summary>
    /// Gets or sets the object that contains data about the SmartItem.	
    /// </summary>
    [Browsable( false )]
    public object Tag
    {
      get
      {
        return m_tag;
      }
      set
      {
        if( m_tag != value )
        {
          m_tag = value;
          this.OnTagChanged( EventArgs.Empty );
          this.PropertyChanged( "Tag" );
        }
      }
    }

    #endregion

    #region ClickHere item support

    private bool m_clickHereItem = false;

    internal bool ClickHereItem
    {
      get
      {
        return m_clickHereItem;
      }
      set
      {
        if( m_clickHereItem != value )
        {
          m_clickHereItem = value;

          // Only root-level "ClickHere" items are scrolled into view when set. Nested items are
          // shown through their drop-down.
          if( m_clickHereItem
            && ( m_containingCollection != null )
            && ( m_containingCollection.IsRootCollection ) )
          {
            this.EnsureVisible();
          }

          // Switching the "ClickHere" state changes the designer size rules, so the parent
          // control's layout is run again.
          if( ( m_smartItems != null ) && ( this.ParentSmartControl != null ) )
          {
            this.ParentSmartControl.Items.Layout.InvokeLayout();
          }
        }
      }
    }

    protected Size ContainerSize
    {
      get
      {
        if( ( this.ParentSmartControl != null ) && ( m_containingCollection != null ) )
        {
          Size size = m_containingCollection.SizeAvailableForDrawingItems;

          if( m_clickHereItem || m_isDesignTimeSelected )
          {
            // Math.Max keeps the width from going negative when the available space is narrower
            // than the 13-pixel arrow area.
            size.Width = System.Math.Max( 0, size.Width - 13 );
          }

          return size;
        }
        else
        {
          return Size.Empty;
        }
      }
    }

    #endregion

    #region Bounds

    internal void InvokeBoundsChanged()
    {
      this.OnBoundsChanged( EventArgs.Empty );

      // Items with a hosted control also repaint at once and move that control to the new bounds.
      if( m_virtualControl != null )
      {
        Invalidate();

        if( this.ParentSmartControl != null )
          this.ParentSmartControl.UpdateInvalidatedRegion();

        m_virtualControl.OnSmartItemBoundsChanged( new SmartItemEventArgs( this ) );
      }
    }

    protected virtual void OnBoundsChanged( EventArgs e )
    {
      if( this.BoundsChanged != null )
        this.BoundsChanged( this, e );
    }

    #endregion

    #region Click support
    public void DoClick()
    {
      this.DoClick( ClickSource.Code );
    }

    protected void DoClick( ClickSource action )
    {
      if( this.ParentSmartControl != null )
        this.ParentSmartControl.InvokeItemClick( this, action );
    }

    #endregion

    #region Virtual Controls Support
    internal void CheckVirtualControlNeed()
    {
      if( m_virtualControl != null )
      {
        m_virtualControl.CheckControlNeed();
      }
    }

    internal void InvokeMouseHover()
    {
      if( this.IsEnabled || this.SmartDesignMode )
        this.OnMouseHover( EventArgs.Empty );
    }

    internal void InvokeMouseEnter()
    {
      if( this.IsEnabled || this.SmartDesignMode )
      {
        this.CheckVirtualControlNeed();
        this.OnMouseEnter( EventArgs.Empty );
      }

    }

    internal void InvokeMouseLeave()
    {
      if( this.IsEnabled || this.SmartDesignMode )
      {
        this.CheckVirtualControlNeed();
        this.OnMouseLeave( EventArgs.Empty );
      }
    }

    internal void InvokeAddedToCollection()
    {
      this.CheckVirtualControlNeed();
      this.OnAddedToCollection( EventArgs.Empty );
    }

    internal void InvokeRemovedFromCollection()
    {
      this.CheckVirtualControlNeed();
    }

    #endregion


    internal void InvokeMouseMove( MouseEventArgs e )
    {
      if( this.IsEnabled || this.SmartDesignMode )
        this.OnMouseMove( e );
    }

    internal void InvokeKeyDown( KeyEventArgs e )
    {
      if( this.IsEnabled || this.SmartDesignMode )
        this.OnKeyDown( e );
    }

    protected virtual void OnKeyDown( KeyEventArgs e )
    {
      if( this.KeyDown != null )
        this.KeyDown( this, e );
    }

    internal void InvokeKeyPress( KeyPressEventArgs e )
    {
      if( this.IsEnabled || this.SmartDesignMode )
        this.OnKeyPress( e );
    }

    protected virtual void OnKeyPress( KeyPressEventArgs e )
    {
      if( this.KeyPress != null )
        this.KeyPress( this, e );
    }

    internal void InvokeKeyUp( KeyEventArgs e )
    {
      if( this.IsEnabled || this.SmartDesignMode )
        this.OnKeyUp( e );
    }

    protected virtual void OnKeyUp( KeyEventArgs e )
    {
      if( this.KeyUp != null )
        this.KeyUp( this, e );
    }

    internal void InvokeMnemonic()
    {
      this.ProcessMnemonic();
    }

    /// <summary>
    /// Gets the bounding rectangle of the <see cref="SmartItem"/> in its <see cref="SmartItemCollection"/>,	
    /// in absolute coordinates (i.e. ignoring any scrolling in the SmartControl).
    /// </summary>
    [Browsable( false )]
    public Rectangle Bounds
    {
      get
      {
        // Bounds come from the layout by index. An item without a collection or layout, or whose
        // index is outside 0..Count-1, returns Rectangle.Empty.
        if( ( ( m_containingCollection != null ) && ( m_index >= 0 ) &&
          ( m_containingCollection.Layout != null ) ) && ( m_index < m_containingCollection.Count ) )
          return m_containingCollection.Layout.GetBoundsForSmartItem( m_index );
        else
          return Rectangle.Empty;
      }
    }

    /// <summary>
    /// Gets the bounding rectangle of the <see cref="SmartItem"/> in its <see cref="SmartItemCollection"/>,	
    /// in the coordinate system of the SmartControl.
    /// </summary>
    [Browsable( false )]
    public Rectangle DisplayRectangle
    {
      get
      {
        if( this.IsVisible )
        {
          Rectangle rectangle = this.Bounds;

          // Bounds are absolute within the collection. Adding the collection's offset converts
          // them to control coordinates.
          rectangle.Offset( m_containingCollection.AbsoluteOffset );

          return rectangle;
        }
        else
        {
          return Rectangle.Empty;
        }
      }
    }

    internal Rectangle InternalRectangleForStorage
    {
      get
      {
        return m_itemRectangle;
      }
      set
      {
        m_itemRectangle = value;
      }
    }

    /// <summary>
    /// Gets the parent <see cref="SmartItem"/> this SmartItem is attached to. If null, the 
    /// SmartItem has no parent item.
    /// </summary>
    [Browsable( false )]
    public SmartItem ParentItem
    {
      get
      {
        if( m_containingCollection != null )
          return m_containingCollection.ParentItem;
        else return null;
      }
    }

    #region FitHeightToLayout support

    /// <summary>
    /// Occurs when this <see cref="SmartItem"/>'s <see cref="FitHeightToLayout"/>
    /// property changes.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the FitHeightToLayout property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler FitHeightToLayoutChanged;

    /// <summary>
    /// Raises the <see cref="FitHeightToLayoutChanged"/> event.
    /// </summary>
    /// <param name="e">A EventArgs that contains the event data.</param>
    protected virtual void OnFitHeightToLayoutChanged( EventArgs e )
    {
      if( this.FitHeightToLayoutChanged != null )
        this.FitHeightToLayoutChanged( this, e );
    }

    /// <summary>
    /// Gets or sets a value indicating if the height of this <see cref="SmartItem"/>
    /// will be adjusted to the height of its containing <see cref="SmartLayout"/>.
    /// </summary>
    [Browsable( true )]
    [Description( "Determines if height of the item should be adjusted to the height of its layout." )]
    [Category( "Appearance" )]
    [Localizable( false )]
    [MergableProperty( true )]
    public bool FitHeightToLayout
    {
      get
      {
        return m_fitHeightToLayout;
      }
      set
      {
        if( m_fitHeightToLayout != value )
        {
          m_fitHeightToLayout = value;

          // Relayout happens before the event is raised, so handlers see the updated bounds. The
          // same holds for FitWidthToLayout.
          if( this.ContainingCollection != null )
            this.ContainingCollection.Layout.Refresh();

          this.OnFitHeightToLayoutChanged( EventArgs.Empty );
          this.PropertyChanged( "FitHeightToLayout" );
        }
      }
    }

    public void ResetFitHeightToLayout()
    {
      this.FitHeightToLayout = this.DefaultFitHeightToLayout;
    }

    protected virtual bool DefaultFitHeightToLayout
    {
      get
      {
        return false;
      }
    }

    protected internal bool ShouldSerializeFitHeightToLayout()
    {
      return ( this.FitHeightToLayout != this.DefaultFitHeightToLayout );
    }

    #endregion

    private bool m_fitWidthToLayout = false;

    /// <summary>
    /// Occurs when this <see cref="SmartItem"/>'s <see cref="FitWidthToLayout"/>
    /// property changes.
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the FitWidthToLayout property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler FitWidthToLayoutChanged;

    /// <summary>
    /// Raises the <see cref="FitWidthToLayoutChanged"/> event.
    /// </summary>
    /// <param name="e">A EventArgs that contains the event data.</param>
    protected virtual void OnFitWidthToLayoutChanged( EventArgs e )
    {
      if( this.FitWidthToLayoutChanged != null )
        this.FitWidthToLayoutChanged( this, e );
    }

    /// <summary>
    /// Gets or sets a value indicating if the width of this <see cref="SmartItem"/>
    /// will be adjusted to the width of its containing <see cref="SmartLayout"/>.
    /// </summary>
    [Browsable( true )]
    [Description( "Determines if width of the item should be adjusted to the width of its layout." )]
    [Category( "Appearance" )]
    [Localizable( false )]
    [MergableProperty( true )]
    public bool FitWidthToLayout
    {
      get
      {
        return m_fitWidthToLayout;
      }
      set
      {
        if( m_fitWidthToLayout != value )
        {
          m_fitWidthToLayout = value;

          if( this.ContainingCollection != null )
            this.ContainingCollection.Layout.Refresh();

          this.OnFitWidthToLayoutChanged( EventArgs.Empty );
          this.PropertyChanged( "FitWidthToLayout" );
        }
      }
    }

    public void ResetFitWidthToLayout()
    {
      this.FitWidthToLayout = this.DefaultFitWidthToLayout;
    }

    protected virtual bool DefaultFitWidthToLayout
    {
      get
      {
        return false;
      }
    }

    protected internal bool ShouldSerializeFitWidthToLayout()
    {
      return ( this.FitWidthToLayout != this.DefaultFitWidthToLayout );
    }

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.Cursor"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Cursor property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler CursorChanged;

    /// <summary>
    /// Gets or sets the cursor displayed when the mouse pointer is over this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [Description( "The cursor that is displayed when the mouse pointer is over the SmartItem." )]
    [Category( "Appearance" )]
    [Localizable( false )]
    [MergableProperty( true )]
    public Cursor Cursor
    {
      get
      {
        // A stored cursor takes priority. Next is DefaultCursor, and when both are null the root
        // control's cursor is used.
        Cursor cursor = ( Cursor )this.GetPropertyValue( CursorPropertyKey, this.DefaultCursor );

        if( ( cursor == null ) && ( this.RootSmartControl != null ) )
          return this.RootSmartControl.Cursor;
        else
          return cursor;
      }
      set
      {
        // Assigning null means "reset". The override is removed and the inherited cursor is used
        // again.
        if( value == null )
        {
          this.ResetCursor();
          return;
        }

        // The comparison uses the effective cursor. Setting the cursor that is already inherited
        // stores nothing and raises no event.
        if( value != this.Cursor )
        {
          this.SetPropertyValue( CursorPropertyKey, value );
          this.OnCursorChanged( EventArgs.Empty );
        }
      }
    }

    public void ResetCursor()
    {
      // The cursor event is raised only when an override was actually removed.
      if( ( this.Properties != null ) && ( this.Properties.Contains( CursorPropertyKey ) ) )
      {
        this.Properties.Remove( CursorPropertyKey );
        this.OnCursorChanged( EventArgs.Empty );
      }
    }

    /// <summary>
    /// Raises the <see cref="CursorChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnCursorChanged( EventArgs e )
    {
      if( this.CursorChanged != null )
        this.CursorChanged( this, e );
    }

    /// <summary>
    /// Gets the default <see cref="Cursor"/> for this SmartItem.
    /// </summary>
    protected virtual Cursor DefaultCursor
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Indicates if this <see cref="Cursor"/> should be serialized.
    /// The values are: The value of the <see cref="Cursor"/> is not
    /// the same as the default value. 
    /// </summary>
    /// <returns>True to serialize the value; otherwise false to ignore the value.</returns>
    protected internal bool ShouldSerializeCursor()
    {
      // Only an explicitly stored cursor is serialized, never a default or inherited one.
      if( this.GetPropertyValue( CursorPropertyKey, null ) != null )
        return true;
      else
        return false;
    }

    /// <summary>
    /// The value -1 means no image in all image index fields.
    /// </summary>
    private int m_disabledImageIndex = -1;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.DisabledImageIndex"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the DisableImageIndex property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler DisabledImageIndexChanged;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.DownImageIndex"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the DownImageIndex property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler DownImageIndexChanged;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.OverImageIndex"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the OverImageIndex property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler OverImageIndexChanged;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.ImageIndex"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the ImageIndex property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler ImageIndexChanged;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.Image"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Image property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler ImageChanged;

    /// <summary>
    /// Raises the <see cref="DisabledImageIndexChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnDisabledImageIndexChanged( EventArgs e )
    {
      if( this.DisabledImageIndexChanged != null )
        this.DisabledImageIndexChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="DownImageIndexChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnDownImageIndexChanged( EventArgs e )
    {
      if( this.DownImageIndexChanged != null )
        this.DownImageIndexChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="OverImageIndexChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnOverImageIndexChanged( EventArgs e )
    {
      if( this.OverImageIndexChanged != null )
        this.OverImageIndexChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="ImageIndexChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnImageIndexChanged( EventArgs e )
    {
      if( this.ImageIndexChanged != null )
        this.ImageIndexChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="ImageChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>		
    protected virtual void OnImageChanged( EventArgs e )
    {
      if( this.ImageChanged != null )
        this.ImageChanged( this, e );
    }

    /// <summary>
    /// Gets or sets the index of the image retrieved from the <see cref="SmartControl.ItemsImageList"/>, displayed the <see cref="SmartItem"/> is disabled.
    /// </summary> 
    [Browsable( true )]
    [Localizable( true )]
    [DefaultValue( -1 )]
    [MergableProperty( true )]
    [Description( "Gets or sets the index of the image retrieved from the ImageList, displayed when the SmartItem is disabled." )]
    [Category( "Appearance" )]
    [TypeConverter( "Xceed.SmartUI.Design.OtherImageIndexConverter, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]
    [Editor( "Xceed.SmartUI.Design.ImageIndexDesigner, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6", typeof( System.Drawing.Design.UITypeEditor ) )]
    public int DisabledImageIndex
    {
      get
      {
        return m_disabledImageIndex;
      }
      set
      {
        // The value -1 means "no image". Anything below that is rejected before the field is
        // changed.
        if( value < -1 )
        {
          throw new ArgumentOutOfRangeException(
            "DisabledImageIndex",
            value,
            "The disabled image index must be greater than or equal to -1." );
        }

        if( m_disabledImageIndex != value )
        {
          m_disabledImageIndex = value;

          // The disabled image is only drawn while the item is disabled, so no repaint is needed
          // otherwise.
          if( !this.IsEnabled )
          {
            this.Refresh();
          }

          this.OnDisabledImageIndexChanged( EventArgs.Empty );
        }
      }
    }

    private int m_downImageIndex = -1;

    /// <summary>
    /// Gets or sets the index within the <see cref="SmartControl.ItemsImageList"/> of the image to display when the mouse is pressed over this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [Localizable( true )]
    [DefaultValue( -1 )]
    [MergableProperty( true )]
    [Description( "The index of the image retrieved from the ImageList, displayed when the mouse button is pressed over the SmartItem." )]
    [Category( "Appearance" )]
    [TypeConverter( "Xceed.SmartUI.Design.OtherImageIndexConverter, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]
    [Editor( "Xceed.SmartUI.Design.ImageIndexDesigner, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6", typeof( System.Drawing.Design.UITypeEditor ) )]
    public int DownImageIndex
    {
      get
      {
        return m_downImageIndex;
      }
      set
      {
        if( value < -1 )
        {
          throw new ArgumentOutOfRangeException(
            "DownImageIndex",
            value,
            "The down image index must be greater than or equal to -1." );
        }

        if( m_downImageIndex != value )
        {
          m_downImageIndex = value;

          // Repaint only when the down image could currently be shown. That is the case when the
          // item is disabled or pressed.
          if( !this.IsEnabled || this.HasMouseDown )
          {
            this.Refresh();
          }

          this.OnDownImageIndexChanged( EventArgs.Empty );
        }
      }
    }

    private int m_overImageIndex = -1;

    /// <summary>
    /// Gets or sets the index within the <see cref="SmartControl.ItemsImageList"/> of the image to display when the mouse passes over this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [Localizable( true )]
    [DefaultValue( -1 )]
    [MergableProperty( true )]
    [Description( "The index of the image retrieved from the ImageList, displayed the mouse passes over the SmartItem." )]
    [Category( "Appearance" )]
    [TypeConverter( "Xceed.SmartUI.Design.OtherImageIndexConverter, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]
    [Editor( "Xceed.SmartUI.Design.ImageIndexDesigner, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6", typeof( System.Drawing.Design.UITypeEditor ) )]
    public int OverImageIndex
    {
      get
      {
        return m_overImageIndex;
      }
      set
      {
        if( value < -1 )
        {
          throw new ArgumentOutOfRangeException( "OverImageIndex", value,
            "The over image index must be greater than or equal to -1." );
        }

        if( m_overImageIndex != value )
        {
          m_overImageIndex = value;

          // Repaint only when the over image could currently be shown. That is the case when the
          // item is disabled or hovered.
          if( !this.IsEnabled || this.HasMouseOver )
          {
            this.Refresh();
          }

          this.OnOverImageIndexChanged( EventArgs.Empty );
        }
      }
    }

    protected bool HasImage
    {
      get
      {
        // An image list index counts only when an ImageList can be resolved. DisabledImageIndex is
        // not part of this test.
        return ( ( this.Image != null )
          || ( ( this.ImageList != null )
          && ( ( m_imageIndex != -1 )
          || ( m_downImageIndex != -1 )
          || ( m_overImageIndex != -1 ) ) ) );
      }
    }

    private Image m_image = null;

    /// <summary>
    /// Gets or sets the image associated with this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [Localizable( true )]
    [DefaultValue( null )]
    [MergableProperty( true )]
    [Description( "The image associated with the SmartItem." )]
    [Category( "Appearance" )]
    public Image Image
    {
      get
      {
        return m_image;
      }
      set
      {
        if( m_image != value )
        {
          m_image = value;

          this.CalculateIdealSize();
          this.Refresh();

          this.OnImageChanged( EventArgs.Empty );
          this.PropertyChanged( "Image" );
        }
      }
    }

    private int m_imageIndex = -1;

    /// <summary>
    /// Gets or sets the index of the image retrieved from the <see cref="SmartControl.ItemsImageList"/>.
    /// </summary>
    [Browsable( true )]
    [Localizable( true )]
    [DefaultValue( -1 )]
    [MergableProperty( true )]
    [TypeConverter( typeof( ImageIndexConverter ) )]
    [Description( "The index of the image retrieved from the ImageList." )]
    [Category( "Appearance" )]
    [Editor( "Xceed.SmartUI.Design.ImageIndexDesigner, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6", typeof( System.Drawing.Design.UITypeEditor ) )]
    public int ImageIndex
    {
      get
      {
        return m_imageIndex;
      }
      set
      {
        if( value < -1 )
        {
          throw new ArgumentOutOfRangeException(
            "ImageIndex",
            value,
            "The image index must be greater than or equal to -1." );
        }

        if( m_imageIndex != value )
        {
          // Check if calculation of the ideal size does not change.
          bool result = ( ( m_imageIndex < 0 ) || ( value < 0 ) );

          m_imageIndex = value;

          if( result )
          {
            // This call start calculation of best size if necessary only.
            this.CalculateIdealSize();
          }

          this.Refresh();
          this.OnImageIndexChanged( EventArgs.Empty );
          this.PropertyChanged( "ImageIndex" );
        }
      }
    }

    #region ToolTipText

    private string m_toolTipText = string.Empty;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.ToolTipText"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the ToolTipText property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler ToolTipTextChanged;

    /// <summary>
    /// Raises the <see cref="ToolTipTextChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>			
    protected virtual void OnToolTipTextChanged( EventArgs e )
    {
      if( this.ToolTipTextChanged != null )
        this.ToolTipTextChanged( this, e );
    }

    /// <summary>
    /// Gets or sets the ToolTip text associated with this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [Localizable( true )]
    [DefaultValue( "" )]
    [MergableProperty( true )]
    [Description( "The ToolTip text associated with the SmartItem." )]
    [Category( "Appearance" )]
    public string ToolTipText
    {
      get
      {
        return m_toolTipText;
      }
      set
      {
        if( m_toolTipText != value )
        {
          m_toolTipText = value;
          this.OnToolTipTextChanged( EventArgs.Empty );
          this.PropertyChanged( "ToolTipText" );
        }
      }
    }

    #endregion

    #region Visible
    private bool m_visible = true;

    protected virtual void OnVisibleChanged( EventArgs e )
    {
      if( this.VisibleChanged != null )
        this.VisibleChanged( this, e );
    }

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.Visible"/> property has changed.	
    /// </summary>	
    [Browsable( true )]
    [Description( "Raised when the value of the Visible property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler VisibleChanged;

    /// <summary>
    /// Shows the <see cref="SmartItem"/> to the user.	
    /// </summary>
    public void Show()
    {
      this.Visible = true;
    }

    /// <summary>
    /// Hides the <see cref="SmartItem"/> from the user.
    /// </summary>
    public void Hide()
    {
      this.Visible = false;
    }

    private void SetVisibleCore( bool value )
    {
      m_visible = value;

      this.CheckVirtualControlNeed();

      // The layout is told to show or hide the item, so the space it uses is added or removed.
      if( ( m_containingCollection != null ) && ( m_containingCollection.Layout != null ) )
      {
        if( m_visible )
        {
          m_containingCollection.Layout.ShowSmartItem( this );
        }
        else
        {
          m_containingCollection.Layout.HideSmartItem( this );
        }
      }

      this.OnVisibleChanged( EventArgs.Empty );
      this.PropertyChanged( "Visible" );

      // Design-time changes repaint immediately, because the designer fades hidden items instead
      // of removing them.
      if( base.DesignMode )
        this.Refresh();
    }

    /// <summary>
    /// Gets or sets a value indicating whether the <see cref="SmartItem"/> is visible.
    /// </summary>
    [Browsable( true )]
    [Description( "Indicates if the SmartItem is visible" )]
    [Category( "Behavior" )]
    [DefaultValue( true )]
    [Localizable( false )]
    [MergableProperty( true )]
    public bool Visible
    {
      get
      {
        return m_visible;
      }
      set
      {
        // At design time this setter does nothing. Visibility there is changed by calling
        // SetVisibleCore directly.
        if( ( m_visible != value ) && ( !base.DesignMode ) )
        {
          this.SetVisibleCore( value );
        }
      }
    }
    #endregion

    #region ForeColor
    private Color m_foreColor = Color.Empty;

    /// <summary>
    /// Occurs when the value of the <see cref="Control.ForeColor"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the ForeColor property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler ForeColorChanged;

    /// <summary>
    /// Raises the <see cref="SmartItem.ForeColorChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnForeColorChanged( EventArgs e )
    {
      if( this.ForeColorChanged != null )
        this.ForeColorChanged( this, e );
    }

    /// <summary>
    /// Gets or sets the foreground color (used to draw text) of the <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [MergableProperty( true )]
    [Localizable( false )]
    [Description( "The foreground color of the SmartItem." )]
    [Category( "Appearance" )]
    [TypeConverter( "Xceed.SmartUI.Design.ForeColorConverter, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]
    public Color ForeColor
    {
      get
      {
        if( m_foreColor.IsEmpty )
          return this.DefaultForeColor;
        else
          return m_foreColor;
      }
      set
      {
        if( value != m_foreColor )
        {
          m_foreColor = value;

          this.Refresh();
          this.OnForeColorChanged( EventArgs.Empty );
        }
      }
    }

    /// <summary>
    /// Resets the <see cref="ForeColor"/> property to its default value.
    /// </summary>
    public void ResetForeColor()
    {
      this.ForeColor = Color.Empty;
    }

    internal bool IsForeColorDefined()
    {
      return ( m_foreColor != Color.Empty );
    }

    /// <summary>
    /// With no parent control the default is Color.Empty. Then ForeColor returns Empty as well.
    /// </summary>
    protected virtual Color DefaultForeColor
    {
      get
      {
        if( this.ParentSmartControl == null )
          return Color.Empty;
        else
          return this.ParentSmartControl.ForeColor;
      }
    }

    /// <summary>
    /// Indicates if this <see cref="ForeColor"/> should be serialized.
    /// The values are: The value of the <see cref="ForeColor"/> is not
    /// the same as the default value. 
    /// </summary>
    /// <returns>True to serialize the value; otherwise false to ignore the value.</returns>
    protected internal bool ShouldSerializeForeColor()
    {
      return m_foreColor != Color.Empty;
    }

    #endregion

    #region OverForeColor
    private Color m_overForeColor = Color.Empty;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.OverForeColor"/> property has changed.	
    /// </summary>	
    [Browsable( true )]
    [Description( "Raised when the value of the OverForeColor property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler OverForeColorChanged;

    /// <summary>
    /// Raises the <see cref="SmartItem.OverForeColorChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>				
    protected virtual void OnOverForeColorChanged( EventArgs e )
    {
      if( this.OverForeColorChanged != null )
        this.OverForeColorChanged( this, e );
    }

    /// <summary>
    /// Gets or sets the foreground color (used to draw text) of the  <see cref="SmartItem"/> when the mouse passes over it.
    /// </summary>
    [Browsable( true )]
    [MergableProperty( true )]
    [Localizable( false )]
    [DefaultValue( typeof( Color ), "" )]
    [Description( "The foreground color of the SmartItem when the mouse passes over it." )]
    [Category( "Appearance" )]
    [TypeConverter( "Xceed.SmartUI.Design.OtherColorConverter, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]
    public Color OverForeColor
    {
      get
      {
        return m_overForeColor;
      }
      set
      {
        if( value != m_overForeColor )
        {
          m_overForeColor = value;

          // A changed over colour is only visible during hover, so the repaint is skipped
          // otherwise. The same holds for OverFont.
          if( this.HasMouseOver )
            this.Refresh();

          this.OnOverForeColorChanged( EventArgs.Empty );
        }
      }
    }

    internal bool IsOverForeColorDefined
    {
      get
      {
        return ( m_overForeColor != Color.Empty );
      }
    }

    #endregion

    #region Enabled

    private bool m_enabled = true;

    protected virtual void OnEnabledChanged( EventArgs e )
    {
      if( this.EnabledChanged != null )
        this.EnabledChanged( this, e );
    }

    /// <summary>
    /// Occurs when the value of the <see cref="Control.Enabled"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Enabled property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler EnabledChanged;

    /// <summary>
    /// Gets or sets a value indicating whether the <see cref="SmartItem"/> is enabled for user interaction.
    /// </summary>
    [Browsable( true )]
    [MergableProperty( true )]
    [Localizable( false )]
    [DefaultValue( true )]
    [Description( "Indicates whether the SmartItem can respond to user interaction." )]
    [Category( "Behavior" )]
    public bool Enabled
    {
      get
      {
        return m_enabled;
      }
      set
      {
        if( m_enabled != value )
        {
          m_enabled = value;

          this.CheckVirtualControlNeed();
          this.Refresh();
          // Child items derive IsEnabled from this item, so they are repainted too.
          this.Items.Refresh();

          this.OnEnabledChanged( EventArgs.Empty );
          this.PropertyChanged( "Enabled" );
        }
      }
    }

    #endregion

    #region UseMnemonic 

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.UseMnemonic"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the UseMnemonic property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler UseMnemonicChanged;

    /// <summary>
    /// Raises the <see cref="SmartItem.UseMnemonicChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>				
    protected virtual void OnUseMnemonicChanged( EventArgs e )
    {
      if( this.UseMnemonicChanged != null )
        this.UseMnemonicChanged( this, e );
    }

    /// <summary>
    /// Process the mnemonic which was pressed by having focus on
    /// another <see cref="SmartItem"/>.
    /// </summary>
    protected virtual void ProcessMnemonic()
    {
      // A mnemonic selects the item when it can be selected. The click is still raised when it
      // cannot, as long as the item has a parent control.
      if( this.CanBeSelected )
        this.Select();

      if( this.ParentSmartControl != null )
        this.ParentSmartControl.InvokeItemClick( this, ClickSource.Mnemonic );
    }


    private bool m_useMnemonic = true;

    /// <summary>
    /// Gets or sets a value indicating if the <see cref="SmartItem"/> interprets 
    /// an ampersand character (&amp;) in its Text property to be an access key prefix character.
    /// </summary>
    [Browsable( true )]
    [MergableProperty( true )]
    [Localizable( false )]
    [DefaultValue( true )]
    [Description( "Indicates if the SmartItem interprets an ampersand character (&) in its Text property to be an access key prefix character." )]
    [Category( "Behavior" )]
    public bool UseMnemonic
    {
      get
      {
        return m_useMnemonic;
      }
      set
      {
        if( m_useMnemonic != value )
        {
          m_useMnemonic = value;

          this.Refresh();
        }
      }
    }

    #endregion


    #region FontChanged/OverFontChanged/Font/OverFont

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.Font"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Font property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler FontChanged;

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.OverFont"/> property has changed.	
    /// </summary>	
    [Browsable( true )]
    [Description( "Raised when the value of the OverFont property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler OverFontChanged;

    /// <summary>
    /// Raises the <see cref="SmartItem.FontChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnFontChanged( EventArgs e )
    {
      if( this.FontChanged != null )
        this.FontChanged( this, e );
    }

    /// <summary>
    /// Raises the <see cref="SmartItem.OverFontChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected virtual void OnOverFontChanged( EventArgs e )
    {
      if( this.OverFontChanged != null )
        this.OverFontChanged( this, e );
    }

    private Font m_font = null;

    private bool ShouldSerializeFont()
    {
      return ( m_font != null );
    }

    /// <summary>
    /// Resets the <see cref="Font"/> property to its default value.
    /// </summary>
    public void ResetFont()
    {
      this.Font = null;
    }

    /// <summary>
    /// Gets or sets the font of the <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [MergableProperty( true )]
    [Localizable( true )]
    [Description( "The font of the SmartItem." )]
    [Category( "Appearance" )]
    public Font Font
    {
      get
      {
        // Font resolves in this order: own font, then the parent control's font, then the Windows
        // Forms default.
        if( m_font != null )
        {
          return m_font;
        }
        else if( this.ParentSmartControl != null )
        {
          return this.ParentSmartControl.Font;
        }
        else
        {
          return Control.DefaultFont;
        }
      }
      set
      {
        if( m_font != value )
        {
          m_font = value;

          this.Refresh();
          this.OnFontChanged( EventArgs.Empty );
        }
      }
    }

    private Font m_overFont = null;

    private bool ShouldSerializeOverFont()
    {
      return ( m_overFont != null );
    }

    /// <summary>
    /// Resets the <see cref="OverFont"/> property to its default value.
    /// </summary>
    public void ResetOverFont()
    {
      this.OverFont = null;
    }

    /// <summary>
    /// Gets or sets the font of the <see cref="SmartItem"/> when the mouse pass over it.
    /// </summary>
    [Browsable( true )]
    [MergableProperty( true )]
    [Localizable( true )]
    [Description( "The font of the SmartItem when the mouse passes over it." )]
    [Category( "Appearance" )]
    public Font OverFont
    {
      get
      {
        if( m_overFont != null )
        {
          return m_overFont;
        }
        else
        {
          return this.Font;
        }
      }
      set
      {
        if( m_overFont != value )
        {
          m_overFont = value;

          if( this.HasMouseOver )
            this.Refresh();

          this.OnOverFontChanged( EventArgs.Empty );
        }
      }
    }

    internal void OnParentFontChanged()
    {
      // Only items without their own font inherit the parent's font, so only they need to repaint.
      if( m_font == null )
      {
        this.Refresh();
        this.OnFontChanged( EventArgs.Empty );
      }
    }

    #endregion

    internal void ShowItems()
    {
      if( this.DropDownFormType != null )
        this.OpenDropDown();
    }


    #region Text/Font

    /// <summary>
    /// Occurs when the value of the <see cref="SmartItem.Text"/> property has changed.	
    /// </summary>
    [Browsable( true )]
    [Description( "Raised when the value of the Text property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler TextChanged;

    private string m_text = string.Empty;

    /// <summary>
    /// Gets or sets the Text associated with this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [Localizable( true )]
    [MergableProperty( false )]
    [Description( "Gets or sets the text associated with this SmartItem." )]
    [Category( "Appearance" )]
    public string Text
    {
      get
      {
        if( m_text == null )
          m_text = String.Empty;

        return m_text;
      }
      set
      {
        // Null is stored as String.Empty, so the getter and ShouldSerializeText never see null
        // after a set.
        if( m_text != value )
        {
          m_text = value;

          if( m_text == null )
            m_text = String.Empty;

          this.CalculateIdealSize();
          this.Refresh();

          this.OnTextChanged( EventArgs.Empty );
          this.PropertyChanged( "Text" );

          // Sort items if necessary.
          if( ( m_containingCollection != null ) && ( m_containingCollection.Sorted ) )
            m_containingCollection.Sort();
        }
      }
    }

    public void ResetText()
    {
      // ResetText falls back to an empty string when the class defines no default text.
      if( this.DefaultText == null )
        this.Text = string.Empty;
      else
        this.Text = this.DefaultText;
    }

    protected virtual string DefaultText
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Raises the <see cref="TextChanged"/> event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>		
    protected virtual void OnTextChanged( EventArgs e )
    {
      if( this.TextChanged != null )
        this.TextChanged( this, e );
    }

    private bool ShouldSerializeText()
    {
      // Without a DefaultText only non-empty text is serialized. With one, any difference from it
      // is serialized, including empty text.
      if( this.DefaultText == null )
      {
        return ( m_text != null ) && ( m_text.Length > 0 );
      }
      else
      {
        return m_text != this.DefaultText;
      }
    }

    #endregion

    protected VirtualControl VirtualControl
    {
      get
      {
        return m_virtualControl;
      }
    }

    protected void SetVirtualControlBounds(
      Rectangle bounds )
    {
      if( m_virtualControl != null )
      {
        m_virtualControl.SetBounds( bounds );
      }
    }

    internal bool IsDesignMode
    {
      get
      {
        if( m_clickHereItem )
        {
          return true;
        }
        else
        {
          return base.DesignMode;
        }
      }
    }

    public virtual void EnsureVisible()
    {
      // This throws InvalidOperationException when the item has no containing collection or parent
      // control. In that case there is no view to scroll.
      if( ( m_containingCollection == null )
        || ( this.ParentSmartControl == null ) )
      {
        throw new InvalidOperationException(
          "An attempt was made to bring into view a SmartItem that does not have a parent." );
      }

      SmartItem current = this.ParentItem;

      // Every ancestor is made visible first. Otherwise the item could still be hidden by a
      // collapsed or hidden parent, even after scrolling.
      while( current != null )
      {
        current.MakeVisible();
        current = current.ParentItem;
      }

      // The item itself is made visible after its ancestors, before its bounds are read.
      this.Visible = true;
      // LockUpdate holds back repainting while the scroll offset changes. The finally block always
      // releases the lock, even if a step throws.
      this.ParentSmartControl.LockUpdate = true;

      try
      {
        Rectangle thisBounds = this.DisplayRectangle;
        Margins margins = this.ParentSmartControl.Items.Margins;

        // The display rectangle is moved into the same scrolled space as visibleArea. After that,
        // both rectangles can be compared directly.
        thisBounds.Offset( this.ParentSmartControl.Items.OffsetScrollBars );

        Rectangle visibleArea = new Rectangle(
          this.ParentSmartControl.Items.OffsetScrollBars.X + margins.Left,
          this.ParentSmartControl.Items.OffsetScrollBars.Y + margins.Top,
          this.ParentSmartControl.Items.SizeAvailableForDrawingItems.Width,
          this.ParentSmartControl.Items.SizeAvailableForDrawingItems.Height );

        Point scrollOffset = Point.Empty;

        // The view scrolls down only when the item sticks out below and its top is still below the
        // visible top. If the item is taller than the area, the scroll aligns its top instead of
        // its bottom, so the start of the item stays on screen.
        if( thisBounds.Bottom > visibleArea.Bottom && thisBounds.Top > visibleArea.Top )
        {
          if( thisBounds.Height < visibleArea.Height )
            scrollOffset.Offset( 0, thisBounds.Bottom - visibleArea.Bottom );
          else
            scrollOffset.Offset( 0, thisBounds.Top - visibleArea.Top );
        }
        else if( thisBounds.Top < visibleArea.Top && thisBounds.Bottom < visibleArea.Bottom )
        {
          if( thisBounds.Height < visibleArea.Height )
            scrollOffset.Offset( 0, thisBounds.Top - visibleArea.Top );
          else
            scrollOffset.Offset( 0, thisBounds.Bottom - visibleArea.Bottom );
        }

        // The horizontal adjustment follows the same rules as the vertical one, using Left and
        // Right.
        if( thisBounds.Right > visibleArea.Right && thisBounds.Left > visibleArea.Left )
        {
          if( thisBounds.Width < visibleArea.Width )
            scrollOffset.Offset( thisBounds.Right - visibleArea.Right, 0 );
          else
            scrollOffset.Offset( thisBounds.Left - visibleArea.Left, 0 );
        }
        else if( thisBounds.Left < visibleArea.Left && thisBounds.Right < visibleArea.Right )
        {
          if( thisBounds.Width < visibleArea.Width )
            scrollOffset.Offset( thisBounds.Left - visibleArea.Left, 0 );
          else
            scrollOffset.Offset( thisBounds.Right - visibleArea.Right, 0 );
        }

        // The deltas computed above are relative to the current scroll position. They are added to
        // OffsetScrollBars to get the new absolute offset.
        if( !( scrollOffset.IsEmpty ) )
        {
          scrollOffset.Offset( this.ParentSmartControl.Items.OffsetScrollBars.X, this.ParentSmartControl.Items.OffsetScrollBars.Y );
          this.ParentSmartControl.Items.OffsetScrollBars = scrollOffset;
        }
      }
      finally
      {
        this.ParentSmartControl.LockUpdate = false;
      }
    }

    protected virtual void MakeVisible()
    {
      this.Visible = true;
    }

    internal void SetIndex( int newIndex )
    {
      if( m_index != newIndex )
      {
        m_index = newIndex;
        this.OnIndexChanged( EventArgs.Empty );
      }
    }

    /// <summary>
    /// Gets the <see cref="ImageList"/> containing the images used by this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( false )]
    public virtual ImageList ImageList
    {
      get
      {
        // A parent item's own image list overrides the control's list for its children.
        if( this.ParentItem != null && this.ParentItem.ItemsImageList != null )
          return this.ParentItem.ItemsImageList;

        if( this.ParentSmartControl != null )
          return this.ParentSmartControl.ItemsImageList;
        else
          return null;

      }
    }

    /// <summary>
    /// Occurs when the value of the ItemsImageList property has changed.	
    /// </summary>	
    [Browsable( true )]
    [Description( "Raised when the value of the ItemsImageList property is changed." )]
    [Category( "Property Changed" )]
    public event EventHandler ItemsImageListChanged;


    /// <summary>
    /// Gets or sets the <see cref="ImageList"/> containing the images used by the child items of this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( true )]
    [DefaultValue( null )]
    [Localizable( true )]
    [MergableProperty( false )]
    [Description( "The list of images that will be used by the child items of the SmartItem." )]
    [Category( "Appearance" )]
    public ImageList ItemsImageList
    {
      get
      {
        // Stored in the sparse property table, because most items have no own list.
        return ( ImageList )this.GetPropertyValue( ItemsImageListPropertyKey, null );
      }
      set
      {
        if( value != this.ItemsImageList )
        {
          this.SetPropertyValue( ItemsImageListPropertyKey, value );
          this.OnItemsImageListChanged( EventArgs.Empty );
          // Children resolve their images through this list, so they are refreshed and resized.
          this.Items.Refresh( true );
        }
      }
    }

    /// <summary>
    /// Raises the ItemsImageListChanged event.
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    private void OnItemsImageListChanged( EventArgs e )
    {
      if( this.ItemsImageListChanged != null )
        this.ItemsImageListChanged( this, e );
    }

    /// <summary>
    /// Gets the size of any image associated with this <see cref="SmartItem"/>.
    /// </summary>
    [Browsable( false )]
    public Size ImageSize
    {
      get
      {
        // An explicit Image takes priority. Otherwise every index shares the list's single image
        // size.
        if( this.Image != null )
        {
          return this.Image.Size;
        }

        ImageList imageList = this.ImageList;

        if( imageList != null )
        {
          return imageList.ImageSize;
        }
        else
        {
          return Size.Empty;
        }
      }
    }
    #region Index/Key support

    private bool ShouldSerializeIndex()
    {
      return false;
    }

    private int m_index = 0;

    /// <summary>
    /// Gets or sets the zero-based index of the <see cref="SmartItem"/> within its <see cref="SmartItemCollection"/>.	
    /// </summary>
    [Browsable( true )]
    [Localizable( false )]
    [MergableProperty( false )]
    [Description( "The zero-based index of the SmartItem within its ContainingCollection." )]
    [Category( "Appearance" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public int Index
    {
      get
      {
        return m_index;
      }
      set
      {
        // When the item is not in a collection, the setter does nothing at all. The index is only
        // changed through SetIndex by the collection.
        if( m_containingCollection != null )
        {
          // A sorted collection orders its items itself, so a manual position would be
          // overwritten. For that reason it is refused outright.
          if( m_containingCollection.Sorted )
          {
            throw new InvalidOperationException( "An attempt was made to set the Index property of a SmartItem which is part of a sorted SmartItemCollection." );
          }

          if( value < 0 )
          {
            throw new ArgumentOutOfRangeException( "Index", value,
              "Index must be greater or equal to zero." );
          }

          // Values past the end are clamped instead of rejected. With 5 items, setting 7 moves the
          // item to index 4.
          if( value >= m_containingCollection.Count )
          {
            value = m_containingCollection.Count - 1;
          }

          // At design time, make sure the "ClickHere" item stay separate.
          bool designMode = base.DesignMode;

          // At design time the index is capped at Count - 2, so the last slot stays with the
          // "ClickHere" item. For example, with 5 items, a request for 9 is first clamped to 4 and
          // then to 3.
          if( designMode && value > m_containingCollection.Count - 2 )
          {
            value = m_containingCollection.Count - 2;
          }

          // The value >= 0 test matters when the collection holds a single item at design time.
          // Then Count - 2 is -1, and the move is skipped instead of being passed on.
          if( ( m_index != value ) && ( value >= 0 ) )
          {
            m_containingCollection.ChangeItemIndex( m_index, value );
          }
        }
      }
    }

    private string m_key = string.Empty;

    /// <summary>
    /// Gets or sets the string key which identifies this <see cref="SmartItem"/> in its <see cref="SmartItemCollection"/>.	
    /// </summary>
    [Browsable( true )]
    [DefaultValue( "" )]
    [Localizable( false )]
    [MergableProperty( false )]
    [Description( "A unique string which identifies the SmartItem in its ContainingCollection." )]
    [Category( "Data" )]
    public string Key
    {
      get
      {
        return m_key;
      }
      set
      {
        if( m_key != value )
        {
          // The keys are registered in the containing collection to ease
          // the SmartItem search.
          if( m_containingCollection != null )
          {
            // Only try to remove a key if there is one currently.
            if( m_key != string.Empty )
            {
              if( m_containingCollection.Contains( value ) )
              {
                throw new ArgumentException(
                  "A SmartItem with Key '" + value + "' already exists in the collection.",
                  "Key" );
              }

              m_containingCollection.RemoveKey( m_key );
            }

            // Only try to add a key if the new key is not empty.
            if( value != string.Empty )
            {
              m_containingCollection.AddKey( value, this );
            }
          }

          // The field is updated even when the item has no collection. In that case no index is
          // updated.
          m_key = value;

          this.OnKeyChanged( EventArgs.Empty );
        }
      }
    }

    #endregion

    #region Item Collection Support

    internal void SetItemsCollection( SmartItemCollection collection )
    {
      // The ScrollChange handler is only attached for items that own a virtual control. It is
      // moved from the old collection to the new one, so scrolling keeps the hosted control in
      // place.
      if( ( m_virtualControl != null ) && ( m_containingCollection != null ) )
      {
        m_containingCollection.ScrollChange -= new EventHandler( ContainingCollection_ScrollChange );
      }

      m_containingCollection = collection;

      if( ( m_virtualControl != null ) && ( m_containingCollection != null ) )
      {
        m_containingCollection.ScrollChange += new EventHandler( ContainingCollection_ScrollChange );
      }
    }

    private void ContainingCollection_ScrollChange( object sender, EventArgs e )
    {
      // The handler is only subscribed when a virtual control exists, so the field is expected to
      // be non-null here.
      System.Diagnostics.Trace.Assert( m_virtualControl != null );
      m_virtualControl.UpdateControlLocation();
    }

    /// <summary>
    /// Gets the <see cref="SmartItemCollection"/> this item is attached to. If null, the 
    /// <see cref="SmartItem"/> is not attached to any collection.
    /// </summary>
    [Browsable( false )]
    public SmartItemCollection ContainingCollection
    {
      get
      {
        return m_containingCollection;
      }
    }

    #endregion

    #region Property Changed Methods and Properties

    internal void PropertyChanged( string propertyName )
    {
      // Property changes repaint the whole parent control only at design time.
      if( base.DesignMode && ( this.ParentSmartControl != null ) )
      {
        this.ParentSmartControl.Refresh();
      }
    }

    #endregion

    #region Refresh/Invalidate

    /// <summary>
    /// Invalidates this <see cref="SmartItem"/> and causes it to be repainted.	
    /// </summary>
    public void Refresh()
    {
      if( this.ParentSmartControl != null )
      {
        this.Invalidate();

        // In design mode a property change can alter the size. The item is therefore invalidated
        // again after the ideal size is recalculated, so both the old and new areas are repainted.
        if( this.DesignMode )
        {
          // Recalculate size if necessary.
          this.CalculateIdealSize();

          // As size may have changed, we invalidate again
          this.Invalidate();
        }

        // The invalidated area is flushed right away instead of waiting for the next paint cycle.
        this.ParentSmartControl.UpdateInvalidatedRegion();
      }
    }

    internal void Invalidate()
    {
      if( this.ParentSmartControl != null )
      {
        Rectangle displayRect = this.DisplayRectangle;

        // Hidden items and items that were never laid out have an empty display rectangle, so they
        // invalidate nothing.
        if( ( displayRect.Width > 0 )
          && ( displayRect.Height > 0 ) )
        {
          this.ParentSmartControl.Invalidate( displayRect );
        }
      }
    }

    #endregion

    #region IsEnabled

    /// <summary>
    /// Gets a value indicating if this item is enabled, taking into account
    /// the parent item and control Enabled state.
    /// </summary>
    [Browsable( false )]
    public bool IsEnabled
    {
      get
      {
        // A disabled root control disables every item. Otherwise the item's own flag is combined
        // with its ancestors' state.
        if( ( this.RootSmartControl != null ) && ( !this.RootSmartControl.Enabled ) )
          return false;

        if( this.ParentItem != null )
          return ( m_enabled && this.ParentItem.IsEnabled );

        return m_enabled;
      }
    }

    #endregion

    [Browsable( false )]
    public bool IsSelected
    {
      get
      {
        // Check the Selected state first.
        if( this.Selected )
        {
          return true;
        }

        // Then check the child items.
        foreach( SmartItem item in this.Items )
        {
          if( item.IsSelected )
            return true;
        }

        return false;
      }
    }

    protected internal bool SmartDesignMode
    {
      get
      {
        return ( ( this.ParentSmartControl != null ) && ( this.ParentSmartControl.SmartDesignMode ) );
      }
    }

    /// <summary>
    /// Gets a value indicating if item is visible, taking into account
    /// the parent item visibility state.
    /// </summary>
    [Browsable( false )]
    public virtual bool IsVisible
    {
      get
      {
        // In the smart designer every item reports visible, so it can still be selected and edited
        // there.
        if( this.SmartDesignMode ) //always visible in designer
          return true;

        if( m_containingCollection == null )
          return false;

        // First-level items and top-level items depend only on their own flag. Deeper items also
        // need a visible parent, and an expanded parent when the parent implements IExpandable.
        if( ( this.ParentItem == null ) || ( m_containingCollection.IsFirstLevelCollection ) )
        {
          return m_visible;
        }
        else
        {
          bool visible = ( m_visible && this.ParentItem.IsVisible );

          if( visible )
          {
            // Check if parent container is expanded.
            IExpandable expandable = this.ParentItem as IExpandable;

            if( expandable != null )
              visible = expandable.Expanded;
          }

          return visible;
        }
      }
    }

    internal bool AllowTabStopInternal( SmartItem selectedSmartItem, bool forward )
    {
      return ( ( this.CanBeSelected ) && ( this.AllowTabStop( selectedSmartItem, forward ) ) );
    }

    protected virtual bool AllowTabStop( SmartItem selectedSmartItem, bool forward )
    {
      return false;
    }

    public bool IsMnemonic( Keys key )
    {
      // Convert.ToChar throws OverflowException for Keys values above char.MaxValue, for example
      // values that include modifier flags.
      return Control.IsMnemonic( Convert.ToChar( key, CultureInfo.InvariantCulture ), m_text );
    }

    [Browsable( false )]
    public virtual bool CanBeSelected
    {
      get
      {
        // The && binds tighter than the ||. The result is (visible and enabled) or design mode, so
        // design mode makes any item selectable even when hidden or disabled.
        bool canBeSelected = ( ( this.IsVisible ) && ( this.IsEnabled ) || ( this.SmartDesignMode ) );

        return canBeSelected;
      }
    }

    public void Select()
    {
      if( this.CanBeSelected )
      {
        // Focus is taken only when the parent control can take it, is not in smart design mode,
        // and neither it nor its sub control already has focus.
        if( ( this.ParentSmartControl != null ) && ( this.ParentSmartControl.CanSelect )
          && ( this.ParentSmartControl.CanFocus ) && ( !this.ParentSmartControl.SmartDesignMode )
          && ( ( !this.ParentSmartControl.Focused ) && ( !this.ParentSmartControl.SubControlHasFocus ) ) )
        {
          this.ParentSmartControl.Focus();
        }
        this.Selected = true;
      }
    }

    [Browsable( false )]
    public bool Focused
    {
      get
      {
        if( this.Selected )
        {
          if( ( this.ParentSmartControl != null ) || ( this.RootSmartControl != null ) )
          {
            bool parentWhileLeaving = ( this.ParentSmartControl != null ) ? this.ParentSmartControl.WhileLeaving : false;
            bool parentFocused = ( this.ParentSmartControl != null ) ? this.ParentSmartControl.Focused : false;
            bool parentSubControlHasFocus = ( this.ParentSmartControl != null ) ? this.ParentSmartControl.SubControlHasFocus : false;
            bool rootWhileLeaving = ( this.RootSmartControl != null ) ? this.RootSmartControl.WhileLeaving : false;
            bool rootFocused = ( this.RootSmartControl != null ) ? this.RootSmartControl.Focused : false;
            bool rootSubControlHasFocus = ( this.RootSmartControl != null ) ? this.RootSmartControl.SubControlHasFocus : false;

            // While either control is losing focus, the item reports unfocused, even if a focused
            // flag is still set.
            if( ( !parentWhileLeaving ) && ( !rootWhileLeaving ) )
            {
              return
                ( ( parentFocused )
                || ( parentSubControlHasFocus )
                || ( rootFocused )
                || ( rootSubControlHasFocus ) );
            }
          }
        }
        return false;
      }
    }

    [Browsable( false )]
    [DefaultValue( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public bool Selected
    {
      get
      {
        // Just in case this item is re-parented...
        return
          ( this.RootSmartControl != null )
          && ( this.RootSmartControl.SelectedItem == this );
      }
      set
      {
        // Just in case this item is re-parented...
        if( this.RootSmartControl != null )
        {
          if( value )
          {
            this.RootSmartControl.SelectedItem = this;
            // Becoming selected may require the hosted control to be created or shown.
            this.CheckVirtualControlNeed();
          }
          else
          {
            // Clearing selection affects the root only if this item is the selected one. Another
            // item's selection is left alone.
            if( this.RootSmartControl.SelectedItem == this )
              this.RootSmartControl.SelectedItem = null;
          }
        }
      }
    }

    protected virtual SmartLayout CreateDefaultLayout()
    {
      return null;
    }

    protected virtual VirtualControl CreateVirtualControl()
    {
      return null;
    }

    internal void InvokeSelectedChanged()
    {
      this.OnSelectedChanged( EventArgs.Empty );
      this.PropertyChanged( "SelectedSmartItem" );
    }

    internal void InvokeEnter()
    {
      this.CheckVirtualControlNeed();
      this.Refresh();
    }


    internal void InvokeLeave()
    {
      this.CheckVirtualControlNeed();
      this.Refresh();
    }
  }
}
