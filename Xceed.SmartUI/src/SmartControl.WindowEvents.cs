// Second part of the partial class SmartControl (SmartControl.cs): the constructors that run
// DoInitialize, painting (background and items), mouse tracking over items, and the wiring of the
// parent form's KeyDown, LocationChanged, Activated and Deactivate events to SmartControl.cs's
// handlers.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.SmartUI
{
   public abstract partial class SmartControl
   {
      /// <summary>
      /// A theme colour for the controls' DefaultBackColor; the control's default colour once the
      /// theme is gone (Dispose clears it before the base Dispose reads BackColor).
      /// </summary>
      internal Color GetDefaultThemeColor( UIStyle.ThemeColor color )
      {
         return this.Theme == null ? Control.DefaultBackColor : this.Theme.GetThemeColor( color );
      }

      #region Constructors

      protected SmartControl( )
      {
         m_opacity = 1d;
         m_isFirstLevelSmartControl = true;

         this.DoInitialize( );
         this.WireEvents( );
      }

      /// <summary>
      /// A control hosted under a parent item (a SubSmartControl): it shares the parent item's
      /// collection and hands the mouse-over item up to the first-level control.
      /// </summary>
      internal SmartControl( SmartItem parentSmartItem )
      {
         m_opacity = 1d;
         m_parentSmartItem = parentSmartItem;

         this.DoInitialize( );
         this.WireEvents( );
      }

      private void WireEvents( )
      {
         this.ParentChanged += new EventHandler( this.SmartControl_FormChanged );
         this.Disposed += new EventHandler( this.SmartControl_FormChanged );
      }

      #endregion Constructors

      #region Parent Form Wiring

      protected override void OnCreateControl( )
      {
         base.OnCreateControl( );
         this.AttachParentForm( );
      }

      private void SmartControl_FormChanged( object sender, EventArgs e )
      {
         this.AttachParentForm( );
      }

      /// <summary>
      /// The form holding the control gets the four handlers; a previous form loses them. A
      /// disposed control is detached from any form.
      /// </summary>
      private void AttachParentForm( )
      {
         Form form = this.IsDisposed ? null : this.FindForm( );

         if( m_wiredForm != null )
         {
            m_wiredForm.KeyDown -= new KeyEventHandler( this.ParentForm_KeyDown );
            m_wiredForm.LocationChanged -= new EventHandler( this.ParentForm_LocationChanged );
            m_wiredForm.Activated -= new EventHandler( this.ParentForm_Activated );
            m_wiredForm.Deactivate -= new EventHandler( this.ParentForm_Deactivate );
         }

         m_wiredForm = form;
         m_parentForm = form;

         if( form != null )
         {
            form.KeyDown += new KeyEventHandler( this.ParentForm_KeyDown );
            form.LocationChanged += new EventHandler( this.ParentForm_LocationChanged );
            form.Activated += new EventHandler( this.ParentForm_Activated );
            form.Deactivate += new EventHandler( this.ParentForm_Deactivate );
         }
      }

      #endregion Parent Form Wiring

      #region Painting

      /// <summary>
      /// Paints the control's background, then its items (with borders and scroll bars).
      /// </summary>
      protected override void OnPaint( PaintEventArgs e )
      {
         if( m_smartItems != null )
         {
            GraphicsState state = e.Graphics.Save( );

            this.PaintBackground( new SmartPaintEventArgs( e.Graphics, this ) );
            m_smartItems.DrawSmartItems( new DrawSmartItemsEventArgs( e.Graphics, e.ClipRectangle, this ) );

            e.Graphics.Restore( state );
         }

         base.OnPaint( e );
      }

      internal bool PaintFocusCues
      {
         get
         {
            return this.Focused && this.ShowFocusCues;
         }
      }

      internal bool PaintKeyboardCues
      {
         get
         {
            return this.ShowKeyboardCues;
         }
      }

      #endregion Painting

      #region Mouse Tracking

      /// <summary>
      /// The item under the mouse becomes the mouse-over item and shows its cursor; the items that
      /// gain or lose the mouse are measured again (they may use OverFont) and repainted. The item
      /// being pressed, if any, otherwise the item under the mouse, gets the move.
      /// </summary>
      protected override void OnMouseMove( MouseEventArgs e )
      {
         Point point = new Point( e.X, e.Y );
         SmartItem smartItem = m_smartItems.GetSmartItemAtPoint( point );
         SmartItem previousSmartItem = this.GetMouseOverSmartItem( );

         this.SetMouseOverSmartItem( smartItem );
         this.SetTempCursor( ( smartItem != null ) ? smartItem.Cursor : null );

         if( smartItem != previousSmartItem )
         {
            foreach( SmartItem changedSmartItem in new SmartItem[ ] { previousSmartItem, smartItem } )
            {
               if( changedSmartItem != null )
               {
                  changedSmartItem.CalculateIdealSize( );
                  changedSmartItem.Refresh( );
               }
            }
         }

         if( point != m_previousMouseMovePoint )
         {
            m_previousMouseMovePoint = point;
            this.InvokeSmartItemMouseMove( ( m_downSmartItemInternal != null ) ? m_downSmartItemInternal : smartItem, e );
         }

         base.OnMouseMove( e );
      }

      private const int WM_LBUTTONDOWN = 0x0201;

      /// <summary>
      /// Windows Forms under Mono selects a control (Select( true, true )) when the left button goes
      /// down on it, before OnMouseDown; on Windows the control itself decides, in OnMouseDown
      /// (GainFocusOnMouseDown). That Select would select the first item and scroll it into view,
      /// moving other items under the mouse. So the control is not selectable while the press is
      /// handled, and the pressed item is selected afterwards, as OnMouseDown does on Windows.
      /// </summary>
      protected override void WndProc( ref Message m )
      {
         if( m.Msg != WM_LBUTTONDOWN || !this.GetStyle( ControlStyles.Selectable ) )
         {
            base.WndProc( ref m );
            return;
         }

         this.SetStyle( ControlStyles.Selectable, false );

         try
         {
            base.WndProc( ref m );
         }
         finally
         {
            this.SetStyle( ControlStyles.Selectable, true );
         }

         SmartItem downSmartItem = m_downSmartItemInternal;

         if( downSmartItem != null && this.Enabled && downSmartItem.CanBeSelected && !m_smartDesignMode && this.CanSelect )
         {
            downSmartItem.Selected = true;
         }
      }

      protected override void OnMouseLeave( EventArgs e )
      {
         this.SetMouseOverSmartItem( null );
         this.SetTempCursor( null );

         base.OnMouseLeave( e );
      }

      #endregion Mouse Tracking

      private Form m_wiredForm;
   }
}
