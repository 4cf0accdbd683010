// VirtualControl: a real Windows Forms control that an item shows over its own area (e.g. the text
// box of a TextBoxTool). SmartItem creates it, reports bounds, visibility and scrolling to it, and
// has it drawn "virtually" while the real control is not shown.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.VirtualControls
{
   public abstract class VirtualControl
   {
      protected VirtualControl( )
      {
      }

      /// <summary>
      /// Creates the real control; it is created once, the first time it is needed.
      /// </summary>
      protected abstract Control CreateControl( );

      /// <summary>
      /// Draws the control's look on the item while the real control is not shown.
      /// </summary>
      protected abstract void DrawVirtualControl( SmartItemPaintEventArgs e );

      protected SmartItem SmartItem
      {
         get
         {
            return m_smartItem;
         }
      }

      /// <summary>
      /// The real control, or null before it is first needed.
      /// </summary>
      protected Control Control
      {
         get
         {
            return m_control;
         }
      }

      internal void SetSmartItem( SmartItem smartItem )
      {
         m_smartItem = smartItem;
      }

      /// <summary>
      /// True while no real control is shown, so the item draws the control itself.
      /// </summary>
      internal bool IsVirtual
      {
         get
         {
            return ( m_control == null ) || !m_control.Visible;
         }
      }

      internal void InvokeDrawVirtualControl( SmartItemPaintEventArgs e )
      {
         this.DrawVirtualControl( e );
      }

      /// <summary>
      /// The control's area inside the item, in item coordinates.
      /// </summary>
      internal void SetBounds( Rectangle bounds )
      {
         m_bounds = bounds;
         this.UpdateControlLocation( );
      }

      internal Rectangle Bounds
      {
         get
         {
            return m_bounds;
         }
      }

      internal void OnSmartItemBoundsChanged( SmartItemEventArgs e )
      {
         this.CheckControlNeed( );
      }

      /// <summary>
      /// The real control is shown, on the item's SmartControl, while the item is visible and laid
      /// out; otherwise it is hidden. It follows the item's enabled state, font and colour.
      /// </summary>
      internal void CheckControlNeed( )
      {
         if( m_smartItem == null )
            return;

         SmartControl smartControl = m_smartItem.ParentSmartControl;

         bool need = ( smartControl != null ) && !smartControl.IsDisposed && m_smartItem.IsVisible
            && !m_smartItem.DisplayRectangle.IsEmpty && !m_bounds.IsEmpty;

         if( need )
         {
            if( m_control == null )
            {
               m_control = this.CreateControl( );
            }

            if( m_control.Parent != smartControl )
            {
               smartControl.Controls.Add( m_control );
            }

            m_control.Enabled = m_smartItem.IsEnabled;
            m_control.Font = m_smartItem.Font;
            m_control.ForeColor = m_smartItem.ForeColor;

            this.UpdateControlLocation( );
            m_control.Visible = true;
         }
         else if( m_control != null )
         {
            m_control.Visible = false;
         }
      }

      /// <summary>
      /// Places the real control over its area of the item, in SmartControl coordinates.
      /// </summary>
      internal void UpdateControlLocation( )
      {
         if( m_control == null || m_smartItem == null )
            return;

         Rectangle displayRectangle = m_smartItem.DisplayRectangle;
         Rectangle bounds = m_bounds;
         bounds.Offset( displayRectangle.Location );

         m_control.Bounds = bounds;
      }

      private SmartItem m_smartItem;
      private Control m_control;
      private Rectangle m_bounds;
   }
}
