/*
 * Abstract Windows Forms control that hosts a tree of SmartItems in a SmartItemCollection and
 * routes mouse, keyboard, focus, paint and drop-down work to them. A nested control built for an
 * item's children reaches the root control through its parent item, so the tree has one theme, one
 * UI style, one selection and one mouse-over item. Repaints go through a counting lock
 * (LockUpdate). Refresh and UpdateInvalidatedRegion only record pending work while the lock is
 * held, and the outermost unlock performs it once. Drop-downs are DropDownForm subclasses created
 * by reflection from the item's DropDownFormType, with keyboard and mouse hooks alive while one is
 * open. Item events are first forwarded to the item's RootSmartControl and then raised there, both
 * publicly and on the item.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Xceed.SmartUI.Forms;
using Xceed.SmartUI.Win32;
using Xceed.SmartUI.UIStyle;
using Xceed.SmartUI.UIStyle.SmartSkins;

namespace Xceed.SmartUI
{
   [DefaultEvent( "Click" )]
   [Description( "Represents any SmartControl and exposes properties and methods that allow their manipulation." )]
   [ToolboxItem( false )]
   [DefaultProperty( "UIStyle" )]
   [DesignerCategory( "" )]
   [Designer( "Xceed.SmartUI.Design.SmartControlDesigner, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" )]

   public abstract partial class SmartControl : Control
   {
      #region Private Members

      /// <summary>
      /// True when Font was last assigned the same object that DefaultFont returned (compared with
      /// ==). While true, the getter returns DefaultFont when it is non-null, and
      /// ShouldSerializeFont tells the designer not to persist the font.
      /// </summary>
      private bool m_fontIsSetToDefault;
      /// <summary>
      /// Set only by the Color.Empty path of the BackColor setter, which ResetBackColor and
      /// DoInitialize use. While true, the getter returns DefaultBackColor when that is non-empty,
      /// and the designer does not persist the color.
      /// </summary>
      private bool m_backColorIsSetToDefault;

      /// <summary>
      /// While true, the Cursor setter only stores the requested cursor in m_controlCursor. This
      /// keeps a temporary cursor from SetTempCursor visible until SetTempCursor(null) restores the
      /// stored one.
      /// </summary>
      private bool tempCursorActive;

      /// <summary>
      /// Backing delegates for the explicit event accessors below. Each one is invoked by its
      /// matching On... method, and only when it is non-null.
      /// </summary>
      private EventHandler GainFocusOnMouseDownChangedEvent;

      private EventHandler ItemsImageListChangedEvent;
      private EventHandler SelectedItemChangedEvent;
      private EventHandler UIStyleChangedEvent;
      private EventHandler UIStyleResourceAssemblyChangedEvent;

      private EventHandler DropDownEndedEvent;
      private EventHandler DropDownBegunEvent;

      private SmartItemEventHandler ItemAddedEvent;
      private SmartItemClickEventHandler ItemClickEvent;
      private SmartItemEventHandler ItemDoubleClickEvent;
      private SmartItemMouseEventHandler ItemMouseDownEvent;
      private SmartItemEventHandler ItemMouseHoverEvent;
      private SmartItemMouseEventHandler ItemMouseUpEvent;
      private EventHandler ItemRemovedEvent;

      #endregion Private Members

      #region Abstract Members

      /// <summary>
      /// Lets a derived control restrict which styles it accepts. The UIStyle setter calls this
      /// before its change check, so assigning an unsupported style throws NotSupportedException
      /// even when it equals the current one.
      /// </summary>
      protected abstract bool IsUIStyleSupported( UIStyle.UIStyle style );

      /// <summary>
      /// The first element becomes DefaultSmartItemType. A null or empty array means there is no
      /// default item type.
      /// </summary>
      protected abstract Type[] PreferredSmartItemTypes
      {
         get;
      }

      #endregion Abstract Members

      #region Constructors

      /// <summary>
      /// Chains to the parameterless constructor, then adds the control to the given designer
      /// container so it is disposed with that container; with a null container nothing is
      /// registered.
      /// </summary>
      protected SmartControl( System.ComponentModel.IContainer components )
         : this( )
      {
         if( components != null && this != null )
         {
            components.Add( this );
         }
      }

      #endregion Constructors

      #region Font Management

      /// <summary>
      /// When the default flag is set and DefaultFont is non-null, the getter returns DefaultFont
      /// in place of the stored font. Otherwise it returns whatever the base Control reports,
      /// including an inherited ambient font.
      /// </summary>
      public override Font Font
      {
         get
         {
            if( m_fontIsSetToDefault )
            {
               Font font = this.DefaultFont;

               if( font != null )
               {
                  return font;
               }
            }

            return base.Font;
         }
         set
         {
            // The flag must be computed before base.Font runs, because base.Font raises
            // OnFontChanged, which reads Font back through this getter.
            m_fontIsSetToDefault = ( value == this.DefaultFont );
            base.Font = value;
         }
      }

      /// <summary>
      /// Returns null here, so unless a derived class overrides it the getter always falls through
      /// to base.Font. ResetFont then assigns null, which hands the font back to the base control's
      /// default.
      /// </summary>
      protected virtual Font DefaultFont
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Found by name through the designer's ShouldSerialize/Reset pattern, together with
      /// ResetFont below.
      /// </summary>
      private bool ShouldSerializeFont( )
      {
         return ( m_fontIsSetToDefault == false );
      }

      private void ResetFont( )
      {
         this.Font = this.DefaultFont;
      }

      #endregion

      #region BackColor Management

      /// <summary>
      /// BackColor override that treats Color.Empty as "use the default" and skips repainting when
      /// the effective color does not change.
      /// </summary>
      public override Color BackColor
      {
         get
         {
            if( m_backColorIsSetToDefault && this.DefaultBackColor != Color.Empty )
               return this.DefaultBackColor;

            return base.BackColor;
         }
         set
         {
            bool needToRefresh = false;

            // Empty input resets to the default. needToRefresh is read from
            // ShouldSerializeBackColor before the flag changes, so a repaint happens only if a
            // custom color was set before; resetting twice repaints once.
            if( value.IsEmpty == true )
            {
               needToRefresh = this.ShouldSerializeBackColor( );

               base.BackColor = this.DefaultBackColor;
               m_backColorIsSetToDefault = true;
            }
            else
            {
               // Optimization in case value is the same color as before so we don't have to
               // refresh everything
               needToRefresh = ( m_backColorIsSetToDefault || ( base.BackColor != value ) );

               m_backColorIsSetToDefault = false;
               base.BackColor = value;
            }

            if( needToRefresh )
            {
               this.Refresh( );
            }
         }
      }

      /// <summary>
      /// True only while a custom color is in effect, that is after a non-empty value was last
      /// assigned.
      /// </summary>
      protected bool ShouldSerializeBackColor( )
      {
         return ( m_backColorIsSetToDefault == false );
      }

      /// <summary>
      /// Routes through the setter's Empty branch, so the flag, the base color and the conditional
      /// refresh all stay consistent.
      /// </summary>
      public override void ResetBackColor( )
      {
         this.BackColor = Color.Empty;
      }

      /// <summary>
      /// Empty here, so the getter's default branch falls through to base.BackColor unless a
      /// derived class supplies a color.
      /// </summary>
      protected virtual Color DefaultBackColor
      {
         get
         {
            return Color.Empty;
         }
      }

      #endregion

      #region Cursor Management

      /// <summary>
      /// The getter reports what is currently shown, which can be a temporary cursor. The setter
      /// always records the requested cursor so it can be restored later.
      /// </summary>
      public override Cursor Cursor
      {
         get
         {
            return base.Cursor;
         }
         set
         {
            m_controlCursor = value;

            if( !tempCursorActive )
            {
               base.Cursor = value;
            }
         }
      }

      /// <summary>
      /// Applies or clears a short-lived cursor. Passing null ends the temporary state and restores
      /// the last cursor assigned through Cursor. Calls are ignored in smart design mode, so the
      /// designer's cursor is left alone.
      /// </summary>
      private void SetTempCursor( Cursor tempCursor )
      {
         if( ! m_smartDesignMode )
         {
            if( tempCursor == null )
            {
               tempCursorActive = false;
               base.Cursor = m_controlCursor;
            }
            else
            {
               tempCursorActive = true;
               base.Cursor = tempCursor;
            }
         }
      }

      #endregion Cursor Management

      #region GainFocusOnMouseDown Property

      /// <summary>
      /// Explicit accessors marked Synchronized lock the instance while a handler is added or
      /// removed; every event in this class follows the same pattern.
      /// </summary>
      [
      Category( "Property Changed" ),
      Browsable( true ),
      Description( "Raised when the value of the GainFocusOnMouseDown property is changed." )
      ]
      public event EventHandler GainFocusOnMouseDownChanged
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            GainFocusOnMouseDownChangedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            GainFocusOnMouseDownChangedEvent -= value;
         }
      }

      [
      Category( "Behavior" ),
      Browsable( true ),
      MergableProperty( true ),
      Description( "Indicates if the SmartControl gains focus when the mouse button is pressed." ),
      Localizable( false )
      ]
      public bool GainFocusOnMouseDown
      {
         get
         {
            return m_gainFocusOnMouseDown;
         }
         set
         {
            if( value != m_gainFocusOnMouseDown )
            {
               m_gainFocusOnMouseDown = value;
               this.OnGainFocusOnMouseDownChanged( System.EventArgs.Empty );
            }
         }
      }

      public void ResetGainFocusOnMouseDown( )
      {
         this.GainFocusOnMouseDown = this.DefaultGainFocusOnMouseDown;
      }

      /// <summary>
      /// Default is true. DoInitialize copies it straight into the field, so no change event fires
      /// during construction.
      /// </summary>
      protected virtual bool DefaultGainFocusOnMouseDown
      {
         get
         {
            return true;
         }
      }

      /// <summary>
      /// Persisted by the designer only when the value differs from the default.
      /// </summary>
      private bool ShouldSerializeGainFocusOnMouseDown( )
      {
         return ( this.GainFocusOnMouseDown != this.DefaultGainFocusOnMouseDown );
      }

      protected virtual void OnGainFocusOnMouseDownChanged( EventArgs e )
      {
         if( GainFocusOnMouseDownChangedEvent != null )
            GainFocusOnMouseDownChangedEvent( this, e );
      }

      #endregion GainFocusOnMouseDown Property

      #region ItemsImageList Property

      [
      Category( "Property Changed" ),
      Browsable( true ),
      Description( "Raised when the value of the ItemsImageList property is changed." )
      ]
      public event EventHandler ItemsImageListChanged
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemsImageListChangedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemsImageListChangedEvent -= value;
         }
      }

      /// <summary>
      /// Sharing point for the image list. Changing it raises ItemsImageListChanged before
      /// Refresh(true) repaints the whole item tree.
      /// </summary>
      [
      Category( "Appearance" ),
      Browsable( true ),
      DefaultValue( null ),
      MergableProperty( false ),
      Description( "The list of images that will be used by the child items of the SmartControl." ),
      Localizable( true )
      ]
      public ImageList ItemsImageList
      {
         get
         {
            return m_imageList;
         }
         set
         {
            if( value != m_imageList )
            {
               m_imageList = value;

               // Only direct items of this control are visited, and a sub-control is updated only
               // if it already has a non-null list. Deeper levels are reached because each
               // sub-control's own setter runs this same loop over its items.
               foreach( SmartItem item in m_smartItems )
               {
                  if( item != null && item.SubSmartControl != null && item.SubSmartControl.ItemsImageList != null )
                     item.SubSmartControl.ItemsImageList = value;
               }

               OnItemsImageListChanged( System.EventArgs.Empty );

               this.Refresh( true );
            }
         }
      }

      protected virtual void OnItemsImageListChanged( System.EventArgs e )
      {
         if( ItemsImageListChangedEvent != null )
            ItemsImageListChangedEvent( this, e );
      }

      #endregion ItemsImageList Property

      #region Opacity Property

      /// <summary>
      /// Accepted range is 0 to 1 inclusive; anything outside throws before the state changes.
      /// Alpha turns it into a byte-range value, for example 0.5 gives (int)127.5 = 127. A change
      /// is pushed to the sub-controls of all direct items before repainting.
      /// </summary>
      [
      Category( "Appearance" ),
      Browsable( true ),
      MergableProperty( true ),
      Description( "The opacity level of the SmartControl." ),
      TypeConverter( typeof( OpacityConverter ) ),
      Localizable( false )
      ]
      internal double Opacity
      {
         get
         {
            return m_opacity;
         }
         set
         {
            if( ( value < 0d ) || ( value > 1d ) )
               throw new ArgumentOutOfRangeException( "Opacity", value, "The opacity of the SmartControl must be greater than or equal to zero or less than or equal to one." );

            if( m_opacity != value )
            {
               m_opacity = value;

               foreach( SmartItem item in Items )
               {
                  if( item != null && item.SubSmartControl != null )
                     item.SubSmartControl.Opacity = m_opacity;
               }

               this.Refresh( );
            }
         }
      }

      #endregion Opacity Property

      #region SelectedItem Property

      [
      Category( "Action" ),
      Description( "Raised when the value of the SelectedItem property is changed." )
      ]
      public event EventHandler SelectedItemChanged
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            SelectedItemChangedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            SelectedItemChangedEvent -= value;
         }
      }

      /// <summary>
      /// One selection exists per tree. A nested control's getter returns the root control's
      /// selection, and only a top-level control reads its own field.
      /// </summary>
      [
      Browsable( false ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
      DefaultValue( null )
      ]
      public SmartItem SelectedItem
      {
         get
         {
            if( m_parentSmartItem != null && m_parentSmartItem.RootSmartControl != null )
            {
               return m_parentSmartItem.RootSmartControl.SelectedItem;
            }
            else
            {
               return m_selectedSmartItem;
            }
         }
         set
         {
            // The item must report this control as its RootSmartControl and must allow selection.
            // Either failure throws ArgumentException before the state changes.
            if( value != null && value.RootSmartControl != this )
            {
               throw new ArgumentException( "An attempt was made to select a SmartItem that is not a child of the SmartControl", "SelectedItem" );
            }

            if( m_selectedSmartItem != value )
            {
               if( value != null )
               {
                  if( value.CanBeSelected == false )
                  {
                     throw new ArgumentException( "An attempt was made to select a SmartItem which cannot be selected.", "SelectedItem" );
                  }
               }

               // Order of notifications: the old item is resized, repainted and told it is
               // deselected; the new item is resized, scrolled into view, repainted, told it is
               // selected and entered; only then does the old item receive Leave, followed by
               // SelectedItemChanged. Both items are resized because selection can change an
               // item's ideal size.
               SmartItem oldSelectedSmartItem = m_selectedSmartItem;
               m_selectedSmartItem = value;

               if( oldSelectedSmartItem != null )
               {
                  oldSelectedSmartItem.CalculateIdealSize( );
                  oldSelectedSmartItem.Refresh( );

                  oldSelectedSmartItem.InvokeSelectedChanged( );
               }

               if( m_selectedSmartItem != null )
               {
                  m_selectedSmartItem.CalculateIdealSize( );

                  m_selectedSmartItem.EnsureVisible( );

                  if( m_selectedSmartItem != null )
                  {
                     m_selectedSmartItem.Refresh( );
                     m_selectedSmartItem.InvokeSelectedChanged( );
                  }

                  m_selectedSmartItem.InvokeEnter( );
               }

               if( oldSelectedSmartItem != null )
               {
                  oldSelectedSmartItem.InvokeLeave( );
               }

               this.OnSelectedItemChanged( EventArgs.Empty );
            }
         }
      }

      protected virtual void OnSelectedItemChanged( System.EventArgs e )
      {
         if( this.SelectedItemChangedEvent != null )
            this.SelectedItemChangedEvent( this, e );
      }

      #endregion SelectedItem Property

      #region Style Management

      /// <summary>
      /// Raised by OnUIStyleChanged after the new theme has been built and the control has
      /// repainted.
      /// </summary>
      [
      Category( "Property Changed" ),
      Browsable( true ),
      Description( "Raised when the value of the UIStyle property is changed." )
      ]
      public event EventHandler UIStyleChanged
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            UIStyleChangedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            UIStyleChangedEvent -= value;
         }
      }

      [
      Category( "Appearance" ),
      Browsable( true ),
      TypeConverter( "Xceed.SmartUI.Design.UIStyleConverter, Xceed.SmartUI.Design, Version=3.1.108.0, Culture=neutral, PublicKeyToken=ba83ff368b7563c6" ),
      Description( "The appearance of the SmartControl and its SmartItems." )
      ]
      public UIStyle.UIStyle UIStyle
      {
         // A nested control reports its parent control's style, which recurses up to the top-level
         // control's stored value.
         get
         {
            if( m_parentSmartItem != null && m_parentSmartItem.ParentSmartControl != null )
            {
               return m_parentSmartItem.ParentSmartControl.UIStyle;
            }
            else
            {
               return m_UIStyle;
            }
         }
         set
         {
            // Nested controls inherit their style, so assigning one on them throws
            // SmartUIException.
            if( m_parentSmartItem != null && m_parentSmartItem.RootSmartControl != null )
            {
               throw new SmartUIException( "You cannot set the UIStyle for this SmartControl as it inherits this property from its parent." );
            }

            // Check that the requested UIStyle is valid for this type of SmartControl.
            if( !this.IsUIStyleSupported( value ) )
            {
               throw new NotSupportedException( "This SmartControl (" + this.GetType( ).ToString( ) + ") does not support this UIStyle (" + value.ToString( ) + ")." );
            }

            if( m_UIStyle != value )
            {
               m_UIStyle = value;

               // The theme rebuild and repaint run inside the update lock so that all pending
               // invalidations are flushed once at the unlock, before UIStyleChanged is raised.
               this.LockUpdate = true;

               this.RefreshTheme( );
               this.Refresh( true );

               this.LockUpdate = false;

               this.OnUIStyleChanged( EventArgs.Empty );
            }
         }
      }

      /// <summary>
      /// The style a new control starts with and the one ResetUIStyle restores. DoInitialize stores
      /// it without calling the setter, so no validation or event happens at construction.
      /// </summary>
      protected virtual UIStyle.UIStyle DefaultUIStyle
      {
         get
         {
            return Xceed.SmartUI.UIStyle.UIStyle.Office2003;
         }
      }

      protected virtual void OnUIStyleChanged( EventArgs e )
      {
         if( UIStyleChangedEvent != null )
            UIStyleChangedEvent( this, e );
      }

      /// <summary>
      /// Compares the stored field, not the inherited getter value, so a nested control's own field
      /// decides whether it is persisted.
      /// </summary>
      private bool ShouldSerializeUIStyle( )
      {
         return this.m_UIStyle != this.DefaultUIStyle;
      }

      private void ResetUIStyle( )
      {
         this.UIStyle = this.DefaultUIStyle;
      }

      #endregion Style Management

      #region UIStyleResourceAssembly Property

      [
      Browsable( true ),
      Category( "Property Changed" ),
      Description( "Raised when the value of the UIStyleResourceAssembly property is changed." )
      ]
      public event EventHandler UIStyleResourceAssemblyChanged
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            UIStyleResourceAssemblyChangedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            UIStyleResourceAssemblyChangedEvent -= value;
         }
      }

      /// <summary>
      /// Optional assembly from which Theme loads style resources. Null is allowed and clears it. A
      /// non-null assembly must pass Theme.ValidateResourceAssembly or ArgumentException is thrown
      /// and nothing changes.
      /// </summary>
      [
      Browsable( false ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
      DefaultValue( null )
      ]
      public Assembly UIStyleResourceAssembly
      {
         get
         {
            return m_UIStyleResourceAssembly;
         }
         set
         {
            if( value != m_UIStyleResourceAssembly )
            {
               if( ( value != null ) && ( Theme.ValidateResourceAssembly( value ) == false ) )
               {
                  throw new ArgumentException( "An attempt was made to use an invalid UIStyle resource assembly.", "UIStyleResourceAssembly" );
               }

               m_UIStyleResourceAssembly = value;

               // Unlike UIStyle, the change event fires before the theme is rebuilt, so handlers
               // still see the old theme.
               this.OnUIStyleResourceAssemblyChanged( EventArgs.Empty );

               this.LockUpdate = true;

               this.RefreshTheme( );
               this.Refresh( true );

               this.LockUpdate = false;
            }
         }
      }

      protected virtual void OnUIStyleResourceAssemblyChanged( EventArgs e )
      {
         if( UIStyleResourceAssemblyChangedEvent != null )
            UIStyleResourceAssemblyChangedEvent( this, e );
      }

      #endregion UIStyleResourceAssembly Property

      #region Events

      #region SmartControl Events
      /// <summary>
      /// Raised by InvokeDropDownEnded after the hooks are disposed. DoDropDown calls it before
      /// opening a form, so it can also fire when no drop-down was open.
      /// </summary>
      [
      Category( "Action" ),
      Browsable( true ),
      Description( "Raised when the dropdown section of a SmartControl has dropped down." )
      ]
      public event EventHandler DropDownEnded
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            DropDownEndedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            DropDownEndedEvent -= value;
         }
      }
      /// <summary>
      /// Raised by InvokeDropDownBegun once both hooks exist, before the form is made visible.
      /// </summary>
      [
      Category( "Action" ),
      Browsable( true ),
      Description( "Raised when a SmartControl's dropdown operation begins." )
      ]
      public event EventHandler DropDownBegun
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            DropDownBegunEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            DropDownBegunEvent -= value;
         }
      }

      /// <summary>
      /// Raised through InvokeItemAdded.
      /// </summary>
      [
      Category( "Action" ),
      Browsable( true ),
      Description( "Raised when a SmartItem is added to the SmartItems collection." )
      ]
      public event SmartItemEventHandler ItemAdded
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemAddedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemAddedEvent -= value;
         }
      }
      /// <summary>
      /// OnItemClick filters out click-here placeholder items, so handlers see only real items.
      /// </summary>
      [
      Category( "Action" ),
      Browsable( true ),
      Description( "Raised when a SmartItem is clicked." )
      ]
      public event SmartItemClickEventHandler ItemClick
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemClickEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemClickEvent -= value;
         }
      }

      [
      Category( "Action" ),
      Browsable( true ),
      Description( "Raised when a SmartItem is double-clicked." )
      ]
      public event SmartItemEventHandler ItemDoubleClick
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemDoubleClickEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemDoubleClickEvent -= value;
         }
      }

      [
      Category( "Mouse" ),
      Browsable( true ),
      Description( "Raised when the mouse pointer is over a SmartItem and a mouse button is pressed." )
      ]
      public event SmartItemMouseEventHandler ItemMouseDown
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemMouseDownEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemMouseDownEvent -= value;
         }
      }

      [
      Category( "Mouse" ),
      Browsable( true ),
      Description( "Raised when the mouse pointer hovers over a SmartItem" )
      ]
      public event SmartItemEventHandler ItemMouseHover
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemMouseHoverEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemMouseHoverEvent -= value;
         }
      }

      [
      Category( "Mouse" ),
      Browsable( true ),
      Description( "Raised when the mouse pointer is over a SmartItem and a mouse button is released." )
      ]
      public event SmartItemMouseEventHandler ItemMouseUp
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemMouseUpEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemMouseUpEvent -= value;
         }
      }

      /// <summary>
      /// Raised through InvokeItemRemoved, always with EventArgs.Empty as the argument.
      /// </summary>
      [
      Category( "Action" ),
      Browsable( true ),
      Description( "Raised when a SmartItem is removed from the SmartItems collection." )
      ]
      public event EventHandler  ItemRemoved
      {
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         add
         {
            ItemRemovedEvent += value;
         }
         [ MethodImpl( MethodImplOptions.Synchronized ) ]
         remove
         {
            ItemRemovedEvent -= value;
         }
      }
      #endregion SmartControl Events

      #endregion Events

      #region Internal Members

      /// <summary>
      /// First entry of PreferredSmartItemTypes, or null when there is none. The abstract property
      /// is read up to three times, so an override should return a stable array.
      /// </summary>
      internal Type DefaultSmartItemType
      {
         get
         {
            if( this.PreferredSmartItemTypes != null && this.PreferredSmartItemTypes.Length > 0 )
            {
               return this.PreferredSmartItemTypes[ 0 ];
            }
            else
            {
               return null;
            }
         }
      }

      protected internal bool SmartDesignMode
      {
         get
         {
            return m_smartDesignMode;
         }
      }

      /// <summary>
      /// Only takes effect at design time or on a SubSmartControl. The mouse-over and pressed items
      /// are cleared so no hover or pressed look carries over between modes. The change is made
      /// under the update lock, and the whole tree is repainted afterward.
      /// </summary>
      internal void SetSmartDesignMode( bool smartDesignMode )
      {
         if( this.DesignMode || this is SubSmartControl )
         {
            this.LockUpdate = true;

            m_smartDesignMode = smartDesignMode;
            m_smartItems.SmartDesignMode = smartDesignMode;
            m_mouseOverSmartItemInternal = null;
            m_downSmartItemInternal = null;

            this.LockUpdate = false;
            this.Refresh( true );
         }
      }

      internal int Alpha
      {
         get
         {
            return (int)( 255d * m_opacity );
         }
      }

      /// <summary>
      /// Container created in DoInitialize. It owns the hover timer, the tooltip and nested
      /// controls registered through SetParentSmartItem or DoInitialize.
      /// </summary>
      internal IContainer Components
      {
         get
         {
            return m_components;
         }
      }

      /// <summary>
      /// Sparse bag of extra property values, created on first write.
      /// </summary>
      internal Hashtable Properties
      {
         get
         {
            return m_properties;
         }
      }

      /// <summary>
      /// Returns defaultValue when the bag does not exist, the key is missing or the stored value
      /// is null.
      /// </summary>
      protected object GetPropertyValue( object key, object defaultValue )
      {
         if( m_properties != null && m_properties.ContainsKey( key ) && m_properties[ key ] != null )
            return m_properties[ key ];

         return defaultValue;
      }

      /// <summary>
      /// Keeps only non-null values: writing null removes the key. Example: SetPropertyValue(k, 5)
      /// then SetPropertyValue(k, null) leaves no entry, so GetPropertyValue(k, 0) returns 0.
      /// </summary>
      protected void SetPropertyValue( object key, object value )
      {
         if( m_properties == null )
            m_properties = new Hashtable( );

         if( m_properties.ContainsKey( key ) )
         {
            if( value != null )
               m_properties[ key ] = value;
            else
               m_properties.Remove( key );
         }
         else if( value != null )
            m_properties.Add( key, value );
      }

      #endregion Internal Members

      [
      Browsable( false )
      ]
      public bool HasOpenDropDown
      {
         get
         {
            return m_hasOpenDropDown;
         }
      }

      #region Public Methods

      /// <summary>
      /// Hit-tests the item collection in client coordinates and returns null for internal items,
      /// so callers never receive the collection's internal helpers.
      /// </summary>
      public SmartItem GetItemAtPoint( Point point )
      {
         SmartItem smartItem = this.Items.GetSmartItemAtPoint( point );

         if( smartItem != null && smartItem.IsInternal == false )
         {
            return smartItem;
         }

         return null;
      }

      #endregion

      #region Internal Methods

      /// <summary>
      /// Designer hover tracking. It only changes the mouse-over item when the control is in
      /// DesignMode and the item actually differs.
      /// </summary>
      internal void SetDesignTimeOverSmartItem( SmartItem smartItem )
      {
         if( this.DesignMode )
         {
            if( smartItem != this.GetMouseOverSmartItem( ) )
            {
               SetMouseOverSmartItem( smartItem );
            }
         }
      }

      #endregion

      #region Update Management

      /// <summary>
      /// Nesting counter: each true increments m_lockUpdateIndex, each false decrements it, and the
      /// control counts as locked while it is above zero. Example: two SuspendUpdate calls then one
      /// ResumeUpdate leaves 1, still locked; the second resume reaches 0 and flushes. Setting true
      /// and false must therefore be paired.
      /// </summary>
      internal bool LockUpdate
      {
         get
         {
            return m_lockUpdate;
         }
         set
         {
            if( value )
            {
               m_lockUpdateIndex++;
            }
            else
            {
               m_lockUpdateIndex--;
            }

            m_lockUpdate = ( m_lockUpdateIndex > 0 );

            // When the count reaches zero, pending margin checks and the items-area resize are
            // applied first, then the collection is unlocked, so its layout is final before the
            // repaint below.
            if( m_lockUpdate == false )
            {
               if( m_mustCalcBorderMargins )
               {
                  m_mustCalcBorderMargins = false;
                  this.m_smartItems.VerifyMargins( );
               }

               if( m_mustSetItemsAreaSize )
               {
                  m_mustSetItemsAreaSize = false;
                  this.m_smartItems.Bounds = this.ClientRectangle;
               }

               this.m_smartItems.UnlockUpdate( );
            }

            if( m_lockUpdate == false )
            {
               // A deferred Refresh covers any deferred Update, so both flags are cleared and only
               // the full repaint runs.
               if( m_needRefresh )
               {
                  m_needRefresh = false;
                  m_needUpdate = false;

                  Refresh( );
               }
               else if( m_needUpdate )
               {
                  m_needUpdate = false;

                  Update( );
               }
            }
         }
      }

      /// <summary>
      /// Converts a rectangle given relative to an item into control coordinates by shifting it by
      /// offset, then invalidates it. Empty rectangles are ignored.
      /// </summary>
      internal void InvalidateRectangle( Rectangle rectangle, Point offset )
      {
         if( rectangle.IsEmpty == false )
         {
            rectangle.Offset( offset );
            Invalidate( rectangle );
         }
      }

      #endregion Update Management

      #region Event Raisers

      internal void InvokeItemAdded( SmartItem smartItem )
      {
         this.OnItemAdded( new SmartItemEventArgs( smartItem ) );
      }

      protected virtual void OnItemAdded( Xceed.SmartUI.SmartItemEventArgs e )
      {
         if( ItemAddedEvent != null )
            ItemAddedEvent( this, e );
      }

      /// <summary>
      /// After the base event, a double-click is also reported for the item under the mouse, if
      /// there is one.
      /// </summary>
      protected override void OnDoubleClick( EventArgs e )
      {
         base.OnDoubleClick( e );
         if( this.GetMouseOverSmartItem( ) != null )
         {
            this.InvokeItemDoubleClick( this.GetMouseOverSmartItem( ) );
         }
      }

      protected virtual void OnDropDownBegun( EventArgs e )
      {
         if( this.DropDownBegunEvent != null)
            this.DropDownBegunEvent( this, e);
      }

      protected virtual void OnDropDownEnded( EventArgs e )
      {
         if( this.DropDownEndedEvent != null )
            this.DropDownEndedEvent( this, e );
      }

      /// <summary>
      /// Creates fresh hooks bound to this control and then raises DropDownBegun. Any earlier hooks
      /// are expected to be gone already; DoDropDown calls InvokeDropDownEnded first.
      /// </summary>
      internal void InvokeDropDownBegun( )
      {
         // When a dropdown is up, we must check
         //  all key strokes to make sure that
         //  we close the dropdown when the alt
         //  key is pressed, or the function key
         //  F4. They are trapped in the KeyboardHook.
         m_keyboardHook = new KeyboardHook( this );

         // When a dropdown is up, we must check
         //  all mouse move to make sure that
         //  we close the dropdown when the mouse
         //  is moved away from the dropped-down
         //  SmartItem.
         m_mouseHook = new MouseHook( this );

         OnDropDownBegun( EventArgs.Empty );
      }

      /// <summary>
      /// Disposes whichever hooks exist and clears the fields, so calling it with no drop-down open
      /// only raises the event.
      /// </summary>
      internal void InvokeDropDownEnded( )
      {
         if( m_keyboardHook != null )
         {
            m_keyboardHook.Dispose( );
            m_keyboardHook = null;
         }

         if( m_mouseHook != null )
         {
            m_mouseHook.Dispose( );
            m_mouseHook = null;
         }

         OnDropDownEnded( EventArgs.Empty );
      }

      #endregion Event Raisers

      #region DropDownForm Section

      /// <summary>
      /// Replaces any open drop-down with a new form for item. First the type is checked (it must
      /// be set and derive from DropDownForm). Then any drop-down open inside the item's own
      /// children is closed, the current form is closed and the hooks are torn down. The new form
      /// gets the parent form and the item as constructor arguments, its anchor and bounds are set,
      /// the hooks are installed, and the form is shown.
      /// </summary>
      internal void DoDropDown( SmartItem item, Rectangle anchorRectangle )
      {
         Type dropDownFormType = item.DropDownFormType;

         if( dropDownFormType == null )
         {
            throw new SmartUIException( "DropDownAttribute is not defined for this SmartItem." );
         }

         if( !dropDownFormType.IsSubclassOf( typeof( DropDownForm ) ) )
         {
            throw new SmartUIException( "DropDownAttribute must be a sub class of DropDownForm." );
         }


         if( item != null )
         {
            item.Items.DroppedDownItem = null;
         }

         if( m_dropDownForm != null )
         {
            m_dropDownForm.Close( );
            m_dropDownForm = null;
         }

         InvokeDropDownEnded( );

         m_hasOpenDropDown = true;

         // The parent form is cached here. OpenDropDown reuses the cached value, ToolTipText
         // compares it with the active form, and OnParentChanged clears it.
         m_parentForm = FindForm( );

         // The DropDownForm subclass needs a constructor that accepts the parent form and the item
         // in that order.
         m_dropDownForm = (DropDownForm)System.Activator.CreateInstance( dropDownFormType, BindingFlags.Default, null, new object[ ] { m_parentForm, item }, System.Globalization.CultureInfo.InvariantCulture );

         m_dropDownForm.AnchorRectangle = anchorRectangle;

         m_dropDownForm.LockBounds( );

         InvokeDropDownBegun( );

         m_dropDownForm.DroppingDown( );

         m_dropDownForm.Visible = true;
      }

      /// <summary>
      /// Opens a drop-down only when none is open; a second call throws InvalidOperationException.
      /// Unlike DoDropDown, it reuses the cached parent form, takes the anchor from the item's
      /// display rectangle in screen coordinates, and neither installs hooks nor raises
      /// DropDownBegun.
      /// </summary>
      internal void OpenDropDown( SmartItem item )
      {
         if( item == null )
         {
            throw new ArgumentNullException( "item" );
         }

         if( m_hasOpenDropDown )
         {
            throw new InvalidOperationException( "An attempt was made to open a dropdown while one is already open for this collection." );
         }

         m_hasOpenDropDown = true;

         Type dropDownFormType = item.DropDownFormType;

         if( dropDownFormType == null )
         {
            throw new SmartUIException( "DropDownAttribute is not defined for this SmartItem." );
         }

         if( !dropDownFormType.IsSubclassOf( typeof( DropDownForm ) ) )
         {
            throw new SmartUIException( "DropDownAttribute must be a sub class of DropDownForm." );
         }

         m_dropDownForm = (DropDownForm)System.Activator.CreateInstance( dropDownFormType, BindingFlags.Default, null, new object[ ] { m_parentForm, item }, System.Globalization.CultureInfo.InvariantCulture );

         this.SetDropDownAnchorRectangle( item );

         m_dropDownForm.DroppingDown( );

         m_dropDownForm.Visible = true;
      }

      /// <summary>
      /// The field is cleared before Close runs, so any code that calls back into this control
      /// while the form is closing finds no form and does not close it again.
      /// </summary>
      internal void CloseDropDown( )
      {
         m_hasOpenDropDown = false;

         if( m_dropDownForm != null )
         {
            DropDownForm tempSmartDropDownForm = m_dropDownForm;
            m_dropDownForm = null;

            tempSmartDropDownForm.Close( );
         }
      }

      /// <summary>
      /// Only a first-level control stores the mouse-over item. A nested control asks its parent
      /// item's control, which can recurse up the tree.
      /// </summary>
      internal SmartItem GetMouseOverSmartItem( )
      {
         if( ! m_isFirstLevelSmartControl && m_parentSmartItem != null && m_parentSmartItem.ParentSmartControl != null )
         {
            return m_parentSmartItem.ParentSmartControl.GetMouseOverSmartItem( );
         }

         return m_mouseOverSmartItemInternal;
      }

      /// <summary>
      /// Records the item under a pressed button. The old and new items both recompute their ideal
      /// size, because the pressed look can change their size, and both layout updates happen under
      /// one update lock.
      /// </summary>
      internal void SetDownItem( SmartItem item )
      {
         if( m_downSmartItemInternal != item )
         {
            SmartItem oldDownItem = m_downSmartItemInternal;

            m_downSmartItemInternal = item;

            LockUpdate = true;

            if( oldDownItem != null )
            {
               oldDownItem.CalculateIdealSize( );
            }

            if( item != null )
            {
               item.CalculateIdealSize( );
            }

            LockUpdate = false;
         }
      }

      internal SmartItem DownSmartItemInternal
      {
         get
         {
            return m_downSmartItemInternal;
         }
      }

      #endregion DroppDownForm Section

      #region Control Overrides

      /// <summary>
      /// Inside one lock, each item whose child collection has no font of its own passes the new
      /// font to its sub-control, and every item is told the parent font changed. The tree repaints
      /// at the unlock, before base handlers see FontChanged.
      /// </summary>
      protected override void OnFontChanged( EventArgs e )
      {
         this.LockUpdate = true;

         foreach( SmartItem smartItem in m_smartItems )
         {
            if( smartItem != null && smartItem.Items.Font == null && smartItem.SubSmartControl != null )
            {
               smartItem.SubSmartControl.Font = this.Font;
            }

            smartItem.OnParentFontChanged( );
         }

         this.Refresh( true );
         this.LockUpdate = false;

         base.OnFontChanged( e );
      }

      /// <summary>
      /// Keeps an open drop-down lined up with its item when this control moves inside its parent.
      /// ParentForm_LocationChanged does the same when the whole form moves.
      /// </summary>
      protected override void OnLocationChanged( EventArgs e )
      {
         if( m_smartItems.DroppedDownItem != null )
         {
            this.SetDropDownAnchorRectangle( m_smartItems.DroppedDownItem );
         }

         base.OnLocationChanged( e );
      }

      /// <summary>
      /// Entering the control re-enters the selected item, which OnLeave left when focus went away.
      /// </summary>
      protected override void OnEnter( EventArgs e )
      {
         base.OnEnter( e );

         if( this.SelectedItem != null )
         {
            this.SelectedItem.InvokeEnter( );
         }

      }

      /// <summary>
      /// The selected item is repainted and rechecks its virtual-control need before the GotFocus
      /// event runs; OnLostFocus does the same after the base event, so the item's focus look
      /// follows the control.
      /// </summary>
      protected override void OnGotFocus( EventArgs e )
      {
         if( this.SelectedItem != null )
         {
            this.SelectedItem.Refresh( );
            this.SelectedItem.CheckVirtualControlNeed( );
         }

         base.OnGotFocus( e );
      }

      protected override void OnLostFocus( EventArgs e )
      {
         base.OnLostFocus( e );

         if( this.SelectedItem != null )
         {
            this.SelectedItem.Refresh( );
            this.SelectedItem.CheckVirtualControlNeed( );
         }
      }

      /// <summary>
      /// Checks only direct child controls and their own Focused flag; focus deeper inside a child
      /// is not detected.
      /// </summary>
      internal bool SubControlHasFocus
      {
         get
         {
            foreach( Control control in this.Controls )
            {
               if( control != null && control.Focused )
               {
                  return true;
               }
            }

            return false;
         }
      }

      /// <summary>
      /// True only while OnLeave is running, so item Leave handlers can tell that the control
      /// itself is losing focus.
      /// </summary>
      internal bool WhileLeaving
      {
         get
         {
            return m_whileLeaving;
         }
      }

      protected override void OnLeave( EventArgs e )
      {
         m_whileLeaving = true;

         if( this.SelectedItem != null )
         {
            this.SelectedItem.InvokeLeave( );
         }

         base.OnLeave( e );

         m_whileLeaving = false;
      }

      #endregion Controls Overrides

      #region Item Event Invokers

      /// <summary>
      /// Disabled items are ignored except in smart design mode. An event that reaches a control
      /// other than the item's root is forwarded to the root and handled there once. Internal items
      /// skip the public ItemMouseDown event but still receive their own mouse-down, with
      /// coordinates passed through unchanged.
      /// </summary>
      internal void InvokeItemMouseDown( SmartItemMouseEventArgs e )
      {
         if( ( e.Item.IsEnabled == true ) || ( this.SmartDesignMode == true ) )
         {
            // The event might not come from the item's RootSmartControl
            // that handles the event.
            if( e.Item.RootSmartControl != null && this != e.Item.RootSmartControl )
            {
               e.Item.RootSmartControl.InvokeItemMouseDown( e );
               return;
            }

            if( e.Item.IsInternal == false )
               this.OnItemMouseDown( e );

            e.Item.InvokeOnMouseDown( new MouseEventArgs( e.Button, e.Clicks, e.X, e.Y, e.Delta ) );
         }
      }

      internal void InvokeItemMouseUp( SmartItemMouseEventArgs e )
      {
         if( ( e.Item.IsEnabled == true ) || ( this.SmartDesignMode == true ) )
         {
            // The event might not come from the item's RootSmartControl
            // that handles the event.
            if( e.Item.RootSmartControl != null && this != e.Item.RootSmartControl )
            {
               e.Item.RootSmartControl.InvokeItemMouseUp( e );
               return;
            }

            if( e.Item.IsInternal == false )
               this.OnItemMouseUp( e );

            e.Item.InvokeOnMouseUp( new MouseEventArgs( e.Button, e.Clicks, e.X, e.Y, e.Delta ) );
         }
      }

      /// <summary>
      /// Null items are ignored and there is no enabled check here. Click-here placeholders are not
      /// forwarded to the root, so the control that received the click handles them. The public
      /// event runs before the item's own click.
      /// </summary>
      internal void InvokeItemClick( SmartItem item, ClickSource clickSource )
      {
         if( item == null )
            return;

         // The event might not come from the item's RootSmartControl
         // that handles the event.
         if( item.ClickHereItem == false && item.RootSmartControl != null && this != item.RootSmartControl )
         {
            item.RootSmartControl.InvokeItemClick( item, clickSource );
            return;
         }

         SmartItemClickEventArgs e = new SmartItemClickEventArgs( item, clickSource );

         if( e.Item.IsInternal == false )
            this.OnItemClick( e );

         e.Item.InvokeOnClick( e );
      }

      /// <summary>
      /// Same enabled check and forwarding as the mouse-down path. The item's own double-click runs
      /// after the public event.
      /// </summary>
      internal void InvokeItemDoubleClick( SmartItem item )
      {
         if( item.IsEnabled || this.SmartDesignMode )
         {
            // The event might not come from the item's RootSmartControl
            // that handles the event.
            if( item.RootSmartControl != null && this != item.RootSmartControl )
            {
               item.RootSmartControl.InvokeItemDoubleClick( item );
               return;
            }

            SmartItemEventArgs e = new SmartItemEventArgs( item );

            if( e.Item.IsInternal == false )
               this.OnItemDoubleClick( e );

            e.Item.InvokeOnDoubleClick( );
         }
      }

      /// <summary>
      /// Hover is not filtered by the enabled state. After the public event, the item collection is
      /// also told, even for internal items.
      /// </summary>
      internal void InvokeItemMouseHover( SmartItem item )
      {
         // The event might not come from the item's RootSmartControl
         // that handles the event.
         if( item.RootSmartControl != null && this != item.RootSmartControl )
         {
            item.RootSmartControl.InvokeItemMouseHover( item );
            return;
         }

         SmartItemEventArgs e = new SmartItemEventArgs( item );

         if( e.Item.IsInternal == false )
            this.OnItemMouseHover( e );

         this.m_smartItems.OnItemMouseHover( e );
      }

      #endregion Item Event Invokers

      #region Item Support Methods

      /// <summary>
      /// Measures the preferred height of a borderless TextBox in the given font. A TextBox is
      /// created and disposed on each call, which is why TextBoxHeight caches the result.
      /// </summary>
      internal static int CalcTextBoxHeight( Font font )
      {
         int height = 0;

         using( TextBox textBox = new TextBox( ) )
         {
            if( textBox != null )
            {
               textBox.BorderStyle = BorderStyle.None;
               textBox.Font = font;

               height = textBox.PreferredHeight;
            }
         }

         return height;
      }

      /// <summary>
      /// Caches heights per Font.ToString() value, so fonts with the same string form share one
      /// entry. The font must not be null, because ToString is called on it before anything else.
      /// </summary>
      internal int TextBoxHeight( Font font )
      {
         string key = font.ToString( );

         if( m_textBoxHeights == null )
         {
            m_textBoxHeights = new Hashtable( );
         }

         if( m_textBoxHeights.ContainsKey( key ) )
         {
            return (int)m_textBoxHeights[ key ];
         }
         else
         {
            int height = CalcTextBoxHeight( font );
            m_textBoxHeights[ key ] = height;
            return height;
         }
      }

      /// <summary>
      /// Only in DesignMode and with a designer host, the host creates the item so that it is sited
      /// and persisted like any component. An item with empty Text takes its site name. In every
      /// other case the method returns null.
      /// </summary>
      protected SmartItem CreateDesignTimeSmartItem( Type itemType )
      {
         if( this.DesignMode )
         {
            IDesignerHost designerHost = (IDesignerHost)this.GetService( typeof( IDesignerHost ) );

            if( designerHost != null && itemType != null )
            {
               IComponent newComponent = (IComponent)designerHost.CreateComponent( itemType );
               SmartItem smartItem = (SmartItem)newComponent;

               if( smartItem != null )
               {
                  if( smartItem.Text.Length == 0 )
                  {
                     smartItem.Text = newComponent.Site.Name;
                  }

                  return smartItem;
               }
            }
         }

         return null;
      }

      /// <summary>
      /// Replaces a click-here placeholder with a real item of itemType. The root control creates
      /// the item, so its DesignMode and designer host apply. The placeholder is removed, the new
      /// item is added and a fresh placeholder is added after it. An open drop-down around a
      /// sub-control is repositioned, and the new item becomes the designer selection.
      /// </summary>
      internal void AddDesignTimeSmartItem( SmartItem clickHereItem, Type itemType )
      {
         if( this.DesignMode || this is SubSmartControl )
         {
            SmartControl tempRootSmartControl = clickHereItem.RootSmartControl;
            SmartItem smartItem = tempRootSmartControl.CreateDesignTimeSmartItem( itemType );

            SmartItemCollection tempSmartItemCollection = clickHereItem.ContainingCollection;

            if( smartItem != null && tempSmartItemCollection.SmartControl != null )
            {
               SmartControl tempSmartControl = tempSmartItemCollection.SmartControl;
               tempSmartControl.LockUpdate = true;
               // The finally block releases the lock even if a collection call throws, so the
               // control cannot stay frozen.
               try
               {
                  tempSmartItemCollection.Remove( clickHereItem );
                  tempSmartItemCollection.Add( smartItem );
                  tempSmartItemCollection.AddClickHereItem( );

                  if( tempSmartControl is SubSmartControl
                     && tempRootSmartControl.DropDownForm != null )
                  {
                     tempRootSmartControl.DropDownForm.InvokeSetFormLocation( );
                  }
               }
               finally
               {
                  tempSmartControl.LockUpdate = false;
               }

               ISelectionService selectionService = (ISelectionService)clickHereItem.RootSmartControl.GetService( typeof( ISelectionService ) );

               if( selectionService != null )
               {
                  System.Collections.ArrayList selectedComponents = new System.Collections.ArrayList( );
                  selectedComponents.Add( smartItem );

                  selectionService.SetSelectedComponents( selectedComponents );
               }
            }
         }
      }

      /// <summary>
      /// Click-here items never reach ItemClick handlers.
      /// </summary>
      protected virtual void OnItemClick( SmartItemClickEventArgs e )
      {
         if( e.Item.ClickHereItem == false && this.ItemClickEvent != null )
            this.ItemClickEvent( this, e );
      }

      protected virtual void OnItemMouseDown( SmartItemMouseEventArgs e )
      {
         if( this.ItemMouseDownEvent != null )
            this.ItemMouseDownEvent( this, e );
      }

      protected virtual void OnItemMouseUp( SmartItemMouseEventArgs e )
      {
         if( this.ItemMouseUpEvent != null )
            this.ItemMouseUpEvent( this, e );
      }

      protected virtual void OnItemDoubleClick( SmartItemEventArgs e )
      {
         if( this.ItemDoubleClickEvent != null )
            this.ItemDoubleClickEvent( this, e );
      }

      protected virtual void OnItemMouseHover( SmartItemEventArgs e )
      {
         if( this.ItemMouseHoverEvent != null )
            this.ItemMouseHoverEvent( this, e );
      }

      #endregion Item Support Methods

      #region Mouse Methods

      /// <summary>
      /// Order of work: a press on empty space closes any open drop-down. A right press in smart
      /// design mode goes straight to the base handler with no item events. A left press on a
      /// usable item marks it pressed, selects and focuses it outside design mode, and opens, moves
      /// or toggles the drop-down. Any button on an item then raises the item mouse-down.
      /// </summary>
      protected override void OnMouseDown( MouseEventArgs e )
      {
         bool dropDown = false;
         SmartItem smartItem = Items.GetSmartItemAtPoint( new Point( e.X, e.Y ) );
         SmartItem oldDroppedDownItem = m_smartItems.DroppedDownItem;

         if( smartItem == null && oldDroppedDownItem != null )
         {
            // Hide dropdown
            m_smartItems.DroppedDownItem = null;
         }

         if( e.Button == MouseButtons.Right && m_smartDesignMode )
         {
            base.OnMouseDown( e );
            return;
         }

         if( e.Button == MouseButtons.Left )
         {
            if( smartItem != null )
            {
               if( smartItem.IsEnabled || m_smartDesignMode )
               {
                  if( ! smartItem.ClickHereItem )
                  {
                     Point itemMouseDownPoint = new Point( e.X, e.Y );
                     // Converts to item coordinates for the hit test. Example: a press at (50,30)
                     // on an item whose DisplayRectangle starts at (40,20) tests (10,10).
                     itemMouseDownPoint.Offset( -smartItem.DisplayRectangle.Left, -smartItem.DisplayRectangle.Top );

                     if( smartItem.HitTest( itemMouseDownPoint ) == SmartItemSection.DropDown )
                     {
                        dropDown = true;
                     }

                     this.SetDownItem( smartItem );

                     if( this.Enabled && smartItem.CanBeSelected && ! m_smartDesignMode )
                     {
                        if( this.CanSelect )
                        {
                           smartItem.Selected = true;
                        }

                        if( this.GainFocusOnMouseDown && this.CanFocus && ( this is SubSmartControl == false ) )
                        {
                           this.Focus( );
                        }
                     }
                  }
               }
            }

            if( dropDown && ( SmartDesignMode == false ) )
            {
               // Pressing the drop-down section of the item whose drop-down is already open closes
               // it only if the item allows that; pressing another item's section moves the
               // drop-down there.
               if( oldDroppedDownItem == smartItem )
               {
                  if( smartItem.CloseDropDownOnMouseDown )
                  {
                     m_smartItems.DroppedDownItem = null;
                  }
               }
               else
               {
                  m_smartItems.DroppedDownItem = smartItem;
               }
            }
         }

         if( smartItem != null )
         {
            InvokeItemMouseDown( new SmartItemMouseEventArgs( smartItem, e ) );
         }

         base.OnMouseDown( e );
      }

      /// <summary>
      /// Windows Forms raises MouseHover once until the mouse leaves, so the first hover also
      /// starts a 700 ms timer that keeps reporting hover as the item under the mouse changes. The
      /// timer belongs to m_components and is started only once; in smart design mode neither
      /// happens.
      /// </summary>
      protected override void OnMouseHover( EventArgs e )
      {
         if( m_smartItems != null && m_smartDesignMode == false )
         {
            if( GetMouseOverSmartItem( ) != null )
            {
               InvokeItemMouseHover( GetMouseOverSmartItem( ) );
            }

            if( m_hoverTimer == null )
            {
               // Timer that fires every 700 ms and checks if a new
               // SmartItem is under the mouse
               m_hoverTimer = new Timer( m_components );
               m_hoverTimer.Interval = 700;
               m_hoverTimer.Tick += new EventHandler( HoverTimer_Tick );
               m_hoverTimer.Enabled = true;

               m_previousHoveredSmartItem = GetMouseOverSmartItem( );
            }
         }

         base.OnMouseHover( e );
      }

      /// <summary>
      /// Compares the item under the mouse with the one last seen. On a change it remembers the new
      /// item and raises hover for it; moving onto empty space updates the record but raises
      /// nothing.
      /// </summary>
      private void HoverTimer_Tick( object sender, EventArgs e )
      {
         // Fire an event when a different item is over the mouse
         if( m_previousHoveredSmartItem != GetMouseOverSmartItem( ) )
         {
            m_previousHoveredSmartItem = GetMouseOverSmartItem( );

            if( m_previousHoveredSmartItem != null )
            {
               InvokeItemMouseHover( m_previousHoveredSmartItem );
            }
         }
      }

      /// <summary>
      /// Lets other classes feed key events into this control. Events already marked Handled are
      /// dropped.
      /// </summary>
      internal void InvokeKeyDown( KeyEventArgs e )
      {
         if( e.Handled == false )
         {
            this.OnKeyDown( e );
         }
      }

      internal void InvokeKeyUp( KeyEventArgs e )
      {
         if( e.Handled == false )
         {
            this.OnKeyUp( e );
         }
      }

      internal bool InvokeIsInputKey( Keys keyData )
      {
         return this.IsInputKey( keyData );
      }

      /// <summary>
      /// Re-runs mouse-move handling at the cursor's current position even when the mouse has not
      /// moved.
      /// </summary>
      internal void DoMouseMove( )
      {
         DoMouseMove( new MouseEventArgs( MouseButtons.None, 0, 0, 0, 0 ) );
      }

      /// <summary>
      /// The X and Y of e are replaced by the cursor position converted from screen to client
      /// coordinates; only button, clicks and delta are kept.
      /// </summary>
      internal void DoMouseMove( MouseEventArgs e )
      {
         Point mousePositionInControlCoordinates = this.PointToClient( Control.MousePosition );

         this.OnMouseMove( new MouseEventArgs( e.Button, e.Clicks, mousePositionInControlCoordinates.X, mousePositionInControlCoordinates.Y, e.Delta ) );
      }

      /// <summary>
      /// The item collection scrolls by the wheel delta before the MouseWheel event is raised.
      /// </summary>
      protected override void OnMouseWheel( MouseEventArgs e )
      {
         this.m_smartItems.DoMouseWheel( e.Delta );
         base.OnMouseWheel( e );
      }

      /// <summary>
      /// Converts control coordinates to item coordinates by removing the collection's scroll
      /// offset and the item's bounds origin. Example: X 100 with offset 10 and bounds X 60 gives
      /// 30.
      /// </summary>
      internal void InvokeSmartItemMouseMove( SmartItem item, MouseEventArgs e )
      {
         if( item != null )
         {
            item.InvokeMouseMove( new MouseEventArgs( e.Button, e.Clicks, e.X - m_smartItems.AbsoluteOffset.X - item.Bounds.X, e.Y - m_smartItems.AbsoluteOffset.Y - item.Bounds.Y, e.Delta ) );
         }
      }

      /// <summary>
      /// A click is raised only when the left button is released over the same item that was
      /// pressed. A release on the drop-down section does not click, because the press already
      /// handled the drop-down, except in smart design mode. The item mouse-up goes to the pressed
      /// item even if the mouse has left it.
      /// </summary>
      protected override void OnMouseUp( MouseEventArgs e )
      {
         SmartItem oldDownItem = m_downSmartItemInternal;
         SmartItem mouseOverSmartItemAtPoint = Items.GetSmartItemAtPoint( new Point( e.X, e.Y ) );

         if( e.Button == MouseButtons.Left )
         {
            if( m_smartDesignMode )
            {
               // In smart design mode the mouse-over item is recomputed from the cursor first, so
               // the comparison below uses the current position.
               SetMouseOverSmartItem( Items.GetSmartItemAtPoint( PointToClient( Cursor.Position ) ) );
            }

            if( ( m_downSmartItemInternal == GetMouseOverSmartItem( ) ) && ( m_downSmartItemInternal != null ) )
            {
               SmartItemSection itemSection = m_downSmartItemInternal.HitTest( new Point( e.X - m_downSmartItemInternal.DisplayRectangle.X, e.Y - m_downSmartItemInternal.DisplayRectangle.Y ) );
               if( itemSection == SmartItemSection.DropDown )
               {
                  if( m_smartDesignMode )
                  {
                     InvokeItemClick( m_downSmartItemInternal, ClickSource.Mouse );
                  }
               }
               else
               {
                  InvokeItemClick( m_downSmartItemInternal, ClickSource.Mouse );
               }
            }

            this.SetDownItem( null );
         }

         if( oldDownItem != null )
         {
            InvokeItemMouseUp( new SmartItemMouseEventArgs( oldDownItem, e ) );
         }

         base.OnMouseUp( e );
      }

      #endregion Mouse Methods

      #region Hierarchy Management

      [
      Browsable( false ),
      ]
      public SmartItem ParentItem
      {
         get
         {
            return m_parentSmartItem;
         }
      }

      /// <summary>
      /// Stores the parent item and adds this control to the parent control's container when both
      /// exist, so it is disposed with the parent.
      /// </summary>
      internal void SetParentSmartItem( SmartItem value )
      {
         m_parentSmartItem = value;

         if( m_parentSmartItem != null )
         {
            if( m_parentSmartItem.ParentSmartControl != null )
            {
               if( m_parentSmartItem.ParentSmartControl.Components != null )
               {
                  m_parentSmartItem.ParentSmartControl.Components.Add( this );
               }
            }
         }
      }

      #endregion Hierarchy Management

      #region ProcessMnemonic

      /// <summary>
      /// Handles mnemonics only when Alt is the only modifier held. The control's own Text is
      /// checked first; otherwise the first enabled item, in depth-first order, that uses mnemonics
      /// with AltChar usage and matches the character is activated. Example: an item with Text
      /// "&amp;File" responds to Alt+F. If nothing matches, the base handles the key.
      /// </summary>
      protected override bool ProcessMnemonic( char charCode )
      {
         if( CanSelect && ( ModifierKeys == Keys.Alt ) )
         {
            if( IsMnemonic( charCode, Text ) && CanSelect )
            {
               Select( );
               return true;
            }
            else
            {
               foreach( SmartItem smartItem in GetItemsFromType( typeof( SmartItem ), true ) )
               {
                  if( smartItem.IsEnabled && smartItem.UseMnemonic
                     && ( ( smartItem.ContainingCollection.MnemonicUsage == MnemonicUsage.AltChar )
                     && IsMnemonic( charCode, smartItem.Text ) ) )
                  {
                     smartItem.InvokeMnemonic( );
                     return true;
                  }
               }
            }
         }

         return base.ProcessMnemonic( charCode );
      }

      #endregion ProcessMnemonic

      #region Paint Management

      /// <summary>
      /// Fills the client area with BackColor and then tiles BackgroundImage over it at the
      /// control's opacity. The image is cast to Bitmap, so other Image types throw here.
      /// </summary>
      private void PaintBackground( SmartPaintEventArgs e )
      {
         // Creates the full client area for display
         Rectangle clientArea = new Rectangle( 0, 0, this.ClientSize.Width, this.ClientSize.Height );

         // Fills Background Color
         e.SmartPaint.FillRectangle( this.BackColor, clientArea );

         // Fills Background Image
         if( this.BackgroundImage != null )
         {
            SmartSkin skin = new TileImageSkin( (Bitmap)this.BackgroundImage, false );
            skin.DoDraw( e.Graphics, clientArea, m_opacity );
         }
      }

      /// <summary>
      /// Lets other classes trigger the virtual PaintItemsBackground, which a derived control may
      /// override; by default the item collection paints the backgrounds.
      /// </summary>
      internal void InvokePaintItemsBackground( SmartPaintEventArgs e )
      {
         this.PaintItemsBackground( e );
      }

      protected virtual void PaintItemsBackground( SmartPaintEventArgs e )
      {
         m_smartItems.PaintItemsBackground( e );
      }

      #endregion Paint Management

      #region Color Management

      /// <summary>
      /// Finds the drop-down form that owns a window handle. The handle may belong to the open form
      /// or to the control it hosts; otherwise the search recurses into drop-downs opened from that
      /// control. A missing or disposed form gives null.
      /// </summary>
      internal DropDownForm FindDropDownForm( IntPtr handle )
      {
         if( m_dropDownForm == null || m_dropDownForm.IsDisposed )
            return null;

         if( handle == m_dropDownForm.Handle || handle == m_dropDownForm.SmartControl.Handle )
            return m_dropDownForm;

         if( m_dropDownForm.SmartControl != null )
            return m_dropDownForm.SmartControl.FindDropDownForm( handle );

         return null;
      }

      /// <summary>
      /// Resolves a color by prefix. "Color.Red" uses Color.FromName("Red"). "SystemColors.Window"
      /// reads that static SystemColors property by reflection. "ThemeColor.X" parses X as a
      /// ThemeColor and asks the theme, giving SystemColors.Control when there is no theme. The
      /// substring offsets 6, 13 and 11 are the lengths of those prefixes. Any other prefix returns
      /// Color.Empty, and a null name throws.
      /// </summary>
      internal Color GetColorFromName( string colorName )
      {
         if( colorName == null )
         {
            throw new ArgumentNullException( "colorName" );
         }

         Color color = Color.Empty;

         if( colorName.StartsWith( "Color." ) )
         {
            color = Color.FromName( colorName.Substring( 6 ) );
         }
         else if( colorName.StartsWith( "SystemColors." ) )
         {
            Type type = typeof( SystemColors );

            object systemColors = System.Activator.CreateInstance( type, BindingFlags.Instance | BindingFlags.NonPublic, null, null, System.Globalization.CultureInfo.InvariantCulture );

            if( systemColors != null )
            {
               color = (Color)type.InvokeMember(
                  colorName.Substring( 13 ),
                  BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty,
                  null,
                  systemColors,
                  null,
                  System.Globalization.CultureInfo.InvariantCulture );
            }
         }
         else if( colorName.StartsWith( "ThemeColor." ) )
         {
            if( m_theme != null )
            {
               // Enum.Parse is case-sensitive here and throws for a name that is not a ThemeColor
               // member.
               color = m_theme.GetThemeColor( (ThemeColor)Enum.Parse( typeof( ThemeColor ), colorName.Substring( 11 ) ) );
            }
            else
            {
               color = SystemColors.Control;
            }
         }

         return color;
      }

      #endregion Color Management

      #region Parent Form Management

      /// <summary>
      /// Repaints when focus is inside so the active look returns. The tooltip is applied here
      /// because ToolTipText only applies it while the parent form is active.
      /// </summary>
      private void ParentForm_Activated( object sender, EventArgs e )
      {
         if( ContainsFocus )
         {
            Invalidate( );
         }

         if( m_toolTip != null && m_toolTipText.Length > 0 )
         {
            m_toolTip.SetToolTip( this, m_toolTipText );
         }

      }

      /// <summary>
      /// Repaints on deactivation so a focused item can draw its inactive look.
      /// </summary>
      private void ParentForm_Deactivate( object sender, EventArgs e )
      {
         if( ContainsFocus )
         {
            Invalidate( );
         }
      }

      private void ParentForm_LocationChanged( object sender, EventArgs e )
      {
         if( m_smartItems.DroppedDownItem != null )
         {
            this.SetDropDownAnchorRectangle( m_smartItems.DroppedDownItem );
         }
      }

      /// <summary>
      /// Lets the item collection treat the key as a shortcut and marks it Handled when an item
      /// takes it; keys already handled are ignored.
      /// </summary>
      private void ParentForm_KeyDown( object sender, KeyEventArgs e )
      {
         if( e.Handled == false && m_smartItems.OnShortcut( e.KeyData ) )
         {
            e.Handled = true;
         }
      }

      #endregion Parent Form Management

      #region Theme Management

      /// <summary>
      /// Builds a new theme and repaints the tree before the base handler raises
      /// SystemColorsChanged.
      /// </summary>
      protected override void OnSystemColorsChanged( EventArgs e )
      {
         this.RefreshTheme( );
         this.Refresh( true );

         base.OnSystemColorsChanged( e );
      }

      /// <summary>
      /// Builds a fresh Theme from the current UIStyle, which a nested control reads from its
      /// parent, and from the resource assembly.
      /// </summary>
      internal void RefreshTheme( )
      {
         // Try to remove unmanaged resources (GDI) as soon as possible.
         if( m_theme != null )
            m_theme.ClearSkins( );

         m_theme = new Theme( this.UIStyle, this.UIStyleResourceAssembly );
      }

      #endregion

      #region Item Management

      internal void InvokeItemRemoved( EventArgs e )
      {
         this.OnItemRemoved( e );
      }

      /// <summary>
      /// Raises ItemRemoved, always with EventArgs.Empty as the argument.
      /// </summary>
      protected virtual void OnItemRemoved( EventArgs e )
      {
         if( ItemRemovedEvent != null )
            ItemRemovedEvent( this, EventArgs.Empty );
      }

      #endregion Item Management

      #region Size Management

      /// <summary>
      /// The item area follows the client rectangle. A 0x0 client size is skipped so the layout is
      /// not collapsed to nothing.
      /// </summary>
      protected override void OnResize( EventArgs e )
      {
         base.OnResize( e );

         if( !this.ClientSize.IsEmpty )
         {
            m_smartItems.Bounds = this.ClientRectangle;
         }
      }

      #endregion Size Management

      #region Refreshing Management

      /// <summary>
      /// Detaches the Activated and Deactivate handlers from the cached parent form and forgets it.
      /// Removing a newly created delegate works because delegates compare by target and method.
      /// DoDropDown finds the form again later.
      /// </summary>
      protected override void OnParentChanged( EventArgs e )
      {
         if( m_parentForm != null )
         {
            m_parentForm.Activated -= new EventHandler( ParentForm_Activated );
            m_parentForm.Deactivate -= new EventHandler( ParentForm_Deactivate );
            m_parentForm = null;
         }

         base.OnParentChanged( e );
      }

      /// <summary>
      /// Repaints right away when unlocked. Under the lock it only sets m_needRefresh, and
      /// LockUpdate repaints once when the count reaches zero.
      /// </summary>
      public override void Refresh( )
      {
         if( m_lockUpdate == false )
         {
            Invalidate( );
            Update( );
         }
         else
         {
            m_needRefresh = true;
         }
      }

      /// <summary>
      /// With refreshChildren, the collection refresh and the invalidation happen under one lock,
      /// so nested Refresh calls collapse into a single repaint at the unlock. Without it, this
      /// behaves like Refresh().
      /// </summary>
      public void Refresh( bool refreshChildren )
      {
         if( refreshChildren )
         {
            this.LockUpdate = true;

            if( m_smartItems != null )
            {
               m_smartItems.Refresh( true );
            }

            Invalidate( );
            this.LockUpdate = false;
         }
         else
         {
            Refresh( );
         }

      }

      #endregion

      #region Mouse Over SmartItem

      /// <summary>
      /// On a real change the old item gets MouseLeave before the new one gets MouseEnter. While a
      /// drop-down is open, moving onto another enabled item of this collection that has a
      /// drop-down type, with neither item locked, moves the drop-down to it, as in a menu bar. A
      /// nested control then notifies its root.
      /// </summary>
      internal void InvokeMouseOverSmartItemChanged( SmartItem previousMouseOverSmartItem, SmartItem newMouseOverSmartItem )
      {
         if( previousMouseOverSmartItem != newMouseOverSmartItem )
         {
            if( previousMouseOverSmartItem != null )
            {
               previousMouseOverSmartItem.InvokeMouseLeave( );
            }

            if( newMouseOverSmartItem != null )
            {
               newMouseOverSmartItem.InvokeMouseEnter( );
            }

            if( ( m_smartDesignMode == false ) && ( m_hasOpenDropDown == true )
               && ( newMouseOverSmartItem != null ) && ( newMouseOverSmartItem.IsEnabled == true )
               && ( newMouseOverSmartItem.IsDropDownOpen == false ) && ( this.m_smartItems.Contains( newMouseOverSmartItem ) ) )
            {
               if( newMouseOverSmartItem.DropDownFormType != null
                  && ( newMouseOverSmartItem.LockDropDown == false )
                  && ( this.Items.DroppedDownItem != null )
                  && ( this.Items.DroppedDownItem.LockDropDown == false ) )
               {
                  this.Items.DroppedDownItem = newMouseOverSmartItem;
               }
            }

            if( m_parentSmartItem != null )
            {
               m_parentSmartItem.RootSmartControl.InvokeMouseOverSmartItemChanged( newMouseOverSmartItem, newMouseOverSmartItem );
            }
         }
      }

      /// <summary>
      /// Only a first-level control keeps the value; others forward it to their parent item's
      /// control. Clearing restores the cursor, resizes and invalidates the old item, notifies,
      /// clears the tooltip and paints. Switching restores the cursor, invalidates the old item,
      /// takes the new item's tooltip text and notifies.
      /// </summary>
      internal void SetMouseOverSmartItem( SmartItem item )
      {
         if( !m_isFirstLevelSmartControl )
         {
            if( ( m_parentSmartItem != null ) && ( m_parentSmartItem.ParentSmartControl != null ) )
            {
               m_parentSmartItem.ParentSmartControl.SetMouseOverSmartItem( item );
            }

            return;
         }

         bool rectangleToUpdate = false;
         SmartItem previousMouseOverSmartItem = GetMouseOverSmartItem( );

         if( item == null )
         {
            if( previousMouseOverSmartItem != null )
            {
               m_mouseOverSmartItemInternal = null;

               // The old item's ideal size is recomputed because the hover look can change its
               // size.
               previousMouseOverSmartItem.CalculateIdealSize( );
               previousMouseOverSmartItem.Invalidate( );

               this.SetTempCursor( null );
               InvokeMouseOverSmartItemChanged( previousMouseOverSmartItem, null );

               this.ToolTipText = "";
               UpdateInvalidatedRegion( );
            }
         }
         else
         {
            if( item != GetMouseOverSmartItem( ) )
            {
               this.SetTempCursor( null );
               if( m_mouseOverSmartItemInternal != null )
               {
                  GetMouseOverSmartItem( ).Invalidate( );
                  rectangleToUpdate = true;
               }

               if( item != null )
               {
                  m_mouseOverSmartItemInternal = item;

                  this.ToolTipText = item.ToolTipText;
               }
               else
               {
                  m_mouseOverSmartItemInternal = null;

                  this.ToolTipText = "";
               }

               if( rectangleToUpdate )
               {
                  UpdateInvalidatedRegion( );
               }

               InvokeMouseOverSmartItemChanged( previousMouseOverSmartItem, item );
            }
         }
      }

      #endregion Mouse Over SmartItem

      #region Items Management

      /// <summary>
      /// Null keeps whatever layout the item collection already has; DoInitialize assigns a
      /// non-null result to the collection.
      /// </summary>
      protected virtual SmartLayout CreateDefaultLayout( )
      {
         return null;
      }

      protected virtual Type[] ExcludedSmartItemTypes
      {
         get
         {
            return null;
         }
      }

      /// <summary>
      /// Returns a new list wrapper on each call, enumerating only visible items of the collection.
      /// </summary>
      [
      Browsable( false )
      ]
      public SmartItemList VisibleItems
      {
         get
         {
            return new SmartItemList( m_smartItems, SmartItemList.EnumeratorType.VisibleSmartItems );
         }
      }

      public SmartItemList GetItemsFromType( Type type )
      {
         return this.GetItemsFromType( type, false );
      }

      /// <summary>
      /// Wraps the collection in a list filtered by type with Inherit set. With recursive, child
      /// items are enumerated too. A new list is built on each call.
      /// </summary>
      public SmartItemList GetItemsFromType( Type type, bool recursive )
      {
         SmartItemList smartItems;

         if( recursive == false )
         {
            smartItems = new SmartItemList( m_smartItems, SmartItemList.EnumeratorType.SmartItemsFromType );
         }
         else
         {
            smartItems = new SmartItemList( m_smartItems, SmartItemList.EnumeratorType.SmartItemsFromTypeWithChildItems );
         }

         smartItems.Inherit = true;
         smartItems.Type = type;

         return smartItems;
      }

      /// <summary>
      /// Walks to the deepest last descendant. Example: with top-level A and B, where B has
      /// children B1 and B2, and B2 has B2a, GetLastChild(null) returns B2a. An empty collection
      /// with a null argument returns null.
      /// </summary>
      internal SmartItem GetLastChild( SmartItem item )
      {
         if( item == null )
         {
            if( m_smartItems.Count > 0 )
               return this.GetLastChild( m_smartItems[ m_smartItems.Count - 1 ] );
         }
         else
         {
            if( item.Items.Count > 0 )
               return this.GetLastChild( item.Items[ item.Items.Count - 1 ] );
         }

         return item;
      }

      /// <summary>
      /// Reverse pre-order walk: the previous sibling's deepest last descendant, else the parent
      /// item. Example: with order A, B, B1, B2, the item before B1 is B, and the item before B is
      /// A or A's last descendant.
      /// </summary>
      public SmartItem GetPreviousItem( SmartItem item )
      {
         if( item == null )
         {
            return this.GetLastChild( null );
         }

         if( item.Index > 0 )
            return this.GetLastChild( item.ContainingCollection[ item.Index - 1 ] );

         return item.ParentItem;
      }

      /// <summary>
      /// Walks backward from the selection, skipping items that cannot be selected. With nothing
      /// selected it starts from the last item in the tree. Returns false, changing nothing, when
      /// no selectable item is found.
      /// </summary>
      public bool SelectPreviousItem( )
      {
         SmartItem nextItem = GetPreviousItem( SelectedItem );

         while( nextItem != null && nextItem.CanBeSelected == false )
         {
            nextItem = GetPreviousItem( nextItem );
         }

         if( nextItem != null )
         {
            nextItem.Selected = true;

            return true;
         }

         return false;
      }

      /// <summary>
      /// Pre-order walk: the first child, else the next sibling, else the next sibling of the
      /// nearest ancestor that has one. Null gives the first top-level item. Example: the last
      /// child of the last top-level item returns null. Children are visited whether or not they
      /// are shown.
      /// </summary>
      public SmartItem GetNextItem( SmartItem item )
      {
         if( item == null )
         {
            if( m_smartItems.Count > 0 )
               return m_smartItems[ 0 ];
            else
               return null;
         }

         if( item.Items.Count > 0)
            return item.Items[ 0 ];

         if( item.Index < ( item.ContainingCollection.Count - 1 ) )
         {
            return item.ContainingCollection[ item.Index + 1 ];
         }

         SmartItem parentSmartItem = item.ParentItem;
         while( parentSmartItem != null )
         {
            if( parentSmartItem.Index < ( parentSmartItem.ContainingCollection.Count - 1 ) )
            {
               return parentSmartItem.ContainingCollection[ parentSmartItem.Index + 1 ];
            }

            parentSmartItem = parentSmartItem.ParentItem;
         }

         return null;
      }

      /// <summary>
      /// Same as SelectPreviousItem, walking forward; with nothing selected it starts at the first
      /// item.
      /// </summary>
      public bool SelectNextItem( )
      {
         SmartItem nextItem = GetNextItem( SelectedItem );

         while( nextItem != null && nextItem.CanBeSelected == false )
         {
            nextItem = GetNextItem( nextItem );
         }

         if( nextItem != null )
         {
            nextItem.Selected = true;

            return true;
         }

         return false;
      }

      /// <summary>
      /// Content serialization makes the designer persist the items inside this property instead of
      /// replacing the collection.
      /// </summary>
      [
      Browsable( false ),
      DesignerSerializationVisibility( DesignerSerializationVisibility.Content )
      ]
      public SmartItemCollection Items
      {
         get
         {
            return this.m_smartItems;
         }
      }

      #endregion Items Management

      #region Tab Management

      /// <summary>
      /// First item in depth-first order that accepts a forward tab stop relative to the current
      /// selection, or null.
      /// </summary>
      internal SmartItem FirstTabSmartItem
      {
         get
         {
            foreach( SmartItem item in GetItemsFromType( typeof( SmartItem ), true ) )
            {
               if( item.AllowTabStopInternal( this.SelectedItem, true ) )
               {
                  return item;
               }
            }

            return null;
         }
      }

      /// <summary>
      /// With no selection it falls back to LastTabSmartItem. Otherwise it walks backward from the
      /// selection to the first item that accepts a backward tab stop.
      /// </summary>
      internal SmartItem PreviousTabSmartItem
      {
         get
         {
            if( this.SelectedItem == null )
            {
               return this.LastTabSmartItem;
            }

            for( SmartItem smartItem = GetPreviousItem( SelectedItem ); smartItem != null; smartItem = GetPreviousItem( smartItem ) )
            {
               if( smartItem.AllowTabStopInternal( this.SelectedItem, false ) )
               {
                  return smartItem;
               }
            }

            return null;
         }
      }

      /// <summary>
      /// With no selection it falls back to FirstTabSmartItem. Otherwise it walks forward from the
      /// selection to the first item that accepts a forward tab stop.
      /// </summary>
      internal SmartItem NextTabSmartItem
      {
         get
         {
            if( this.SelectedItem == null )
            {
               return this.FirstTabSmartItem;
            }

            for( SmartItem smartItem = GetNextItem( SelectedItem ); smartItem != null; smartItem = GetNextItem( smartItem ) )
            {
               if( smartItem.AllowTabStopInternal( this.SelectedItem, true ) )
               {
                  return smartItem;
               }
            }

            return null;
         }
      }

      /// <summary>
      /// Walks backward from the deepest last item to find the last item that accepts a backward
      /// tab stop.
      /// </summary>
      internal SmartItem LastTabSmartItem
      {
         get
         {
            for( SmartItem smartItem = GetPreviousItem( null ); smartItem != null; smartItem = GetPreviousItem( smartItem ) )
            {
               if( smartItem.AllowTabStopInternal( this.SelectedItem, false ) )
               {
                  return smartItem;
               }
            }

            return null;
         }
      }

      /// <summary>
      /// Tab and Shift+Tab are claimed as input keys only when another item can take the focus, so
      /// OnKeyDown moves between items; at either end the form moves focus to the next control as
      /// usual.
      /// </summary>
      protected override bool IsInputKey( Keys keyData )
      {
         if( this.SmartDesignMode == false )
         {
            switch( keyData )
            {
               case Keys.Tab:
                  // Tab key needs to be handled by OnKeyDown if there is another item
                  // to be selected. If not, call the base implementation.
                  if( this.NextTabSmartItem != null )
                  {
                     return true;
                  }
                  break;

               case Keys.Tab | Keys.Shift:
                  // Tab key needs to be handled by OnKeyDown if there is another item
                  // to be selected. If not, call the base implementation.
                  if( this.PreviousTabSmartItem != null )
                  {
                     return true;
                  }
                  break;
            }
         }

         return base.IsInputKey( keyData );
      }

      internal bool FocusSetByCode
      {
         get
         {
            return m_focusSetByCode;
         }
      }

      /// <summary>
      /// Asks the form to move focus to the next or previous tab stop, including nested controls
      /// and wrapping around. FocusSetByCode is true only during the call, and the finally block
      /// resets it even if focus handlers throw.
      /// </summary>
      internal void SelectNextControl( bool forward )
      {
         m_focusSetByCode = true;
         try
         {
            Form form = this.FindForm( );
            if( form != null )
            {
               form.SelectNextControl( this, forward, true, true, true );
            }
         }
         finally
         {
            m_focusSetByCode = false;
         }
      }

      /// <summary>
      /// Tabbing in forward, or an undirected select, picks the first tab item; Shift+Tab in picks
      /// the last. If nothing ends up selected and no drop-down is open, the collection selects its
      /// first item. In smart design mode no item is selected.
      /// </summary>
      protected override void Select( bool directed, bool forward )
      {
         if( this.SmartDesignMode == false )
         {
            if( !directed || forward )
            {
               SmartItem smartItemToSelect = this.FirstTabSmartItem;
               if( smartItemToSelect != null )
               {
                  smartItemToSelect.Selected = true;
               }
            }
            else
            {
               SmartItem smartItemToSelect = this.LastTabSmartItem;
               if( smartItemToSelect != null )
               {
                  smartItemToSelect.Selected = true;
               }
            }

            if( this.SelectedItem == null && this.Items.DroppedDownItem == null )
            {
               this.Items.SelectFirstItem( );
            }
         }

         base.Select( directed, forward );
      }

      #endregion Tab Management

      #region Dispose

      /// <summary>
      /// When disposing, any open drop-down is closed unless the collection is already inside its
      /// DroppedDownItem setter; then the theme and license are disposed and their fields cleared
      /// before the base dispose.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if( m_smartItems != null )
            {
               if( m_smartItems.InSetDroppedDownItem == false )
               {
                  m_smartItems.DroppedDownItem = null;
               }
            }

            if( m_theme != null )
            {
               m_theme.Dispose( );
               m_theme = null;
            }

            if( m_license != null )
            {
               m_license.Dispose( );
               m_license = null;
            }
         }

         base.Dispose( disposing );
      }

      internal bool DesignModeInternal
      {
         get
         {
            return this.DesignMode;
         }
      }

      #endregion Dispose

      #region Initialization

      /// <summary>
      /// Runs once per instance. At design time with an empty license key a sample key is tried,
      /// and failures are rethrown as LicenseException with the original as the inner exception;
      /// the license check then runs in every mode. It sets user-painted, double-buffered painting
      /// and builds the container, the theme and the item collection.
      /// </summary>
      private void DoInitialize( )
      {
         if( m_initialized )
            return;

         //License
         if( LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Designtime && Licenser.LicenseKey == string.Empty )
         {
            try
            {
               Licenser.LicenseKey = Xceed.Utils.Licensing.XceedLicense.SampleApplicationKey;
            }
            catch( LicenseException ex )
            {
               throw new LicenseException( this.GetType( ), this, "This control is not licensed for design-time usage. Please make sure that you provide your trial or registered license key via the Xceed Component Licenser.", ex );

            }
            catch( ApplicationException ex )
            {
               throw new LicenseException( this.GetType( ), this, "The license found for design-time usage of this control is invalid. Please make sure that you provide your trial or registered license key via the Xceed Component Licenser.", ex );
            }
         }

         Licenser.CheckLicense( this, typeof( SmartControl ) );

         this.SetStyle( ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.CacheText, true );

         m_components = new System.ComponentModel.Container( );
         m_UIStyle = DefaultUIStyle;

         // A nested control shares its parent control's theme and the parent item's collection,
         // with the collection's control set to the parent control, and registers with the root
         // container. A top-level control builds its own theme and collection.
         if( this.m_parentSmartItem != null && this.m_parentSmartItem.ParentSmartControl != null )
         {
            SmartControl parentSmartControl = m_parentSmartItem.ParentSmartControl;

            m_theme = parentSmartControl.Theme;

            m_smartItems = m_parentSmartItem.Items;

            m_smartItems.SmartControl = parentSmartControl;

            if( m_parentSmartItem.RootSmartControl != null )
            {
               if( m_parentSmartItem.RootSmartControl.Components != null )
               {
                  m_parentSmartItem.RootSmartControl.Components.Add( this );
               }
            }
         }
         else
         {
            m_theme = new Theme( this.UIStyle, this.UIStyleResourceAssembly );
            m_smartItems = new SmartItemCollection( this );
         }

         SmartLayout smartLayout = CreateDefaultLayout( );

         if( smartLayout != null )
         {
            m_smartItems.Layout = smartLayout;
         }

         // The back color, focus default, margins and item bounds are set up only after the
         // collection exists, because each of them touches m_smartItems.
         this.ResetBackColor( );
         this.m_gainFocusOnMouseDown = this.DefaultGainFocusOnMouseDown;

         m_smartItems.VerifyMargins( );

         if( !this.ClientSize.IsEmpty )
         {
            m_smartItems.Bounds = this.ClientRectangle;
         }

         m_initialized = true;
      }

      #endregion Initialization

      #region Theme Management

      /// <summary>
      /// A nested control always returns the root control's theme, so the whole tree draws with one
      /// set of skins.
      /// </summary>
      internal Theme Theme
      {
         get
         {
            if( m_parentSmartItem != null && m_parentSmartItem.RootSmartControl != null )
            {
               return m_parentSmartItem.RootSmartControl.Theme;
            }
            else
            {
               return m_theme;
            }
         }
      }

      #endregion Theme Management

      /// <summary>
      /// Ignored in smart design mode. An empty string disposes the tooltip. Any other text creates
      /// the tooltip on demand, owned by m_components and always shown, but applies it only while
      /// the parent form is active; otherwise ParentForm_Activated applies it later.
      /// </summary>
      internal string ToolTipText
      {
         set
         {
            if( m_smartDesignMode )
            {
               return;
            }

            if( m_toolTipText != value )
            {
               m_toolTipText = value;

               if( m_toolTipText == "" )
               {
                  if( m_toolTip != null )
                  {
                     m_toolTip.Dispose( );
                     m_toolTip = null;
                  }
               }
               else
               {
                  if( m_toolTip == null )
                  {
                     m_toolTip = new System.Windows.Forms.ToolTip(this.m_components);
                     m_toolTip.ShowAlways = true;
                  }

                  if( Form.ActiveForm == m_parentForm )
                  {
                     m_toolTip.SetToolTip( this, m_toolTipText );
                  }
               }
            }
         }
      }

      /// <summary>
      /// Repaints after any text change, after TextChanged has been raised.
      /// </summary>
      protected override void OnTextChanged( EventArgs e )
      {
         base.OnTextChanged( e );
         Refresh( );
      }

      /// <summary>
      /// Public form of the update lock. Each SuspendUpdate needs a matching ResumeUpdate, and
      /// painting resumes only after the last one.
      /// </summary>
      public void SuspendUpdate( )
      {
         LockUpdate = true;
      }

      public void ResumeUpdate( )
      {
         LockUpdate = false;
      }

      /// <summary>
      /// Paints the already invalidated areas now, or under the lock records the need so LockUpdate
      /// calls Update at the unlock.
      /// </summary>
      internal void UpdateInvalidatedRegion( )
      {
         if( m_lockUpdate == false )
         {
            Update( );
            m_needUpdate = false;
         }
         else
         {
            m_needUpdate = true;
         }
      }

      #region KeyDown KeyUp Management

      /// <summary>
      /// The selected item sees the key first, then KeyDown handlers, then Tab handling, and
      /// finally the parent item if the key is still unhandled. Tab moves to the next tab item, or
      /// to the next control when there is none; Shift+Tab does the same backward. Either way the
      /// key is marked handled.
      /// </summary>
      protected override void OnKeyDown( KeyEventArgs e )
      {
         if( this.SelectedItem != null )
         {
            this.SelectedItem.InvokeKeyDown( e );
         }

         base.OnKeyDown( e );

         if( e.Handled == false )
         {
            switch( e.KeyData )
            {
               case Keys.Tab:
                  SmartItem itemToSelect = this.NextTabSmartItem;
                  if( itemToSelect != null )
                  {
                     itemToSelect.Select( );
                  }
                  else
                  {
                     this.SelectNextControl( true );
                  }
                  e.Handled = true;
                  break;

               case Keys.Tab | Keys.Shift:
                  itemToSelect = this.PreviousTabSmartItem;
                  if( itemToSelect != null )
                  {
                     itemToSelect.Select( );
                  }
                  else
                  {
                     this.SelectNextControl( false );
                  }
                  e.Handled = true;
                  break;
            }
         }

         if( e.Handled == false && m_parentSmartItem != null )
         {
            m_parentSmartItem.InvokeKeyDown( e );
         }
      }

      /// <summary>
      /// Same routing as OnKeyDown: the selected item, then handlers, then the parent item when the
      /// key is still unhandled.
      /// </summary>
      protected override void OnKeyPress( KeyPressEventArgs e )
      {
         if( this.SelectedItem != null )
         {
            this.SelectedItem.InvokeKeyPress( e );
         }

         base.OnKeyPress( e );

         if( e.Handled == false && m_parentSmartItem != null )
         {
            m_parentSmartItem.InvokeKeyPress( e );
         }
      }

      /// <summary>
      /// Same routing as OnKeyDown, without Tab handling.
      /// </summary>
      protected override void OnKeyUp( KeyEventArgs e )
      {
         if( this.SelectedItem != null )
         {
            this.SelectedItem.InvokeKeyUp( e );
         }

         base.OnKeyUp( e );

         if( e.Handled == false && m_parentSmartItem != null )
         {
            m_parentSmartItem.InvokeKeyUp( e );
         }
      }

      #endregion

      #region DropDown Methods

      internal DropDownForm DropDownForm
      {
         get
         {
            return m_dropDownForm;
         }
      }

      /// <summary>
      /// Converts the item's display rectangle to screen coordinates for the open form. Nothing
      /// happens without a form or an item.
      /// </summary>
      internal void SetDropDownAnchorRectangle( SmartItem item )
      {
         if( m_dropDownForm != null && item != null )
         {
            m_dropDownForm.AnchorRectangle = this.RectangleToScreen( item.DisplayRectangle );
         }
      }

      #endregion

      #region Private Members

      internal Theme m_theme;

      private bool m_initialized;
      /// <summary>
      /// Created by SetPropertyValue on the first write and read by GetPropertyValue; null until
      /// then.
      /// </summary>
      private Hashtable m_properties;

      private SmartItem m_selectedSmartItem;

      private System.Drawing.Point m_previousMouseMovePoint;

      private bool m_focusSetByCode;
      /// <summary>
      /// Only when true does this control keep its own mouse-over item; otherwise
      /// GetMouseOverSmartItem and SetMouseOverSmartItem go through the parent item's control.
      /// </summary>
      private bool m_isFirstLevelSmartControl;
      private bool m_whileLeaving;

      /// <summary>
      /// Cache for TextBoxHeight keyed by the font's string form, created on first use.
      /// </summary>
      private Hashtable m_textBoxHeights;
      private double m_opacity;

      private System.ComponentModel.IContainer m_components;

      private UIStyle.UIStyle m_UIStyle;
      private Assembly m_UIStyleResourceAssembly;

      /// <summary>
      /// Pending work flags that LockUpdate consumes and clears when the lock count returns to
      /// zero.
      /// </summary>
      private bool m_mustSetItemsAreaSize;
      private bool m_mustCalcBorderMargins;

      private SmartItem m_parentSmartItem;
      private ImageList m_imageList;
      private SmartItemCollection m_smartItems;

      private KeyboardHook m_keyboardHook;
      private MouseHook m_mouseHook;
      private License m_license;

      /// <summary>
      /// Mouse-over item of a first-level control; nested controls leave it unused and read the
      /// parent's.
      /// </summary>
      private SmartItem m_mouseOverSmartItemInternal;
      /// <summary>
      /// Item under a pressed left button, set on mouse down and cleared on left-button mouse up.
      /// </summary>
      private SmartItem m_downSmartItemInternal;

      private Timer m_hoverTimer;
      private SmartItem m_previousHoveredSmartItem;

      private ToolTip m_toolTip;

      private bool m_smartDesignMode;
      private bool m_gainFocusOnMouseDown;

      private SmartControl m_owner;

      private Size m_imagesSize;

      private Cursor m_controlCursor;

      private string m_toolTipText;

      private DropDownForm m_dropDownForm;
      /// <summary>
      /// True from DoDropDown or OpenDropDown until CloseDropDown.
      /// </summary>
      private bool m_hasOpenDropDown;

      private bool m_needUpdate;
      private bool m_needRefresh;
      private bool m_lockUpdate;
      /// <summary>
      /// Depth of the update lock; m_lockUpdate mirrors whether it is above zero.
      /// </summary>
      private int m_lockUpdateIndex;

      /// <summary>
      /// Parent form cached by DoDropDown, and cleared with its handlers removed in
      /// OnParentChanged.
      /// </summary>
      Form m_parentForm;

      #endregion
   }
}
