// DropDownForm: the borderless form that shows an item's child items when the item drops down.
// SmartControl creates the subclass named by the item's DropDownAttribute with (parent form, item);
// the form hosts the item's SubSmartControl and places itself next to the anchor rectangle.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Forms
{
   internal abstract class DropDownForm : Form
   {
      protected DropDownForm( Form parentForm, SmartItem item )
      {
         m_item = item;

         this.FormBorderStyle = FormBorderStyle.None;
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.Manual;
         this.Padding = new Padding( 1 );

         // An MDI child cannot own a top-level form; its MDI parent does.
         if( parentForm != null )
         {
            Form topLevelForm = parentForm.TopLevelControl as Form;
            this.Owner = ( topLevelForm != null ) ? topLevelForm : parentForm;
         }

         // The form starts empty, so the items are first laid out at their own width, which then
         // sizes the form.
         this.ClientSize = new Size( this.Padding.Horizontal, this.Padding.Vertical );

         m_smartControl = item.CreateSubSmartControl( );
         m_smartControl.Dock = DockStyle.Fill;

         Theme theme = m_smartControl.Theme;
         this.BackColor = ( theme != null ) ? theme.GetThemeColor( ThemeColor.DropDownBorder ) : SystemColors.ControlDark;

         this.Controls.Add( m_smartControl );
      }

      /// <summary>
      /// Where to put a form of the given size next to the anchor (screen coordinates).
      /// </summary>
      protected abstract Point GetFormLocation( Rectangle anchorRectangle, Size size );

      public SmartControl SmartControl
      {
         get
         {
            return m_smartControl;
         }
      }

      protected SmartItem SmartItem
      {
         get
         {
            return m_item;
         }
      }

      /// <summary>
      /// The screen rectangle the drop-down opens from (the item's area). The form follows it while
      /// shown, unless its bounds were locked.
      /// </summary>
      public Rectangle AnchorRectangle
      {
         get
         {
            return m_anchorRectangle;
         }
         set
         {
            m_anchorRectangle = value;

            if( !m_boundsLocked && this.Visible )
            {
               this.SetFormLocation( );
            }
         }
      }

      /// <summary>
      /// Places the form now and keeps it there: later anchor changes no longer move it.
      /// </summary>
      public void LockBounds( )
      {
         this.SetFormLocation( );
         m_boundsLocked = true;
      }

      /// <summary>
      /// Called just before the form is shown: sizes it to its items and places it.
      /// </summary>
      public void DroppingDown( )
      {
         this.SetFormLocation( );
      }

      public void InvokeSetFormLocation( )
      {
         this.SetFormLocation( );
      }

      protected override bool ShowWithoutActivation
      {
         get
         {
            return true;
         }
      }

      /// <summary>
      /// Once closed, the item's collection falls back to the control holding the item.
      /// </summary>
      protected override void OnClosed( EventArgs e )
      {
         if( m_item.Items.ImmediateSmartControl == m_smartControl )
         {
            m_item.Items.SmartControl = null;
         }

         base.OnClosed( e );
      }

      /// <summary>
      /// The size is the space the items need plus the one-pixel border, kept on the anchor's
      /// screen.
      /// </summary>
      private void SetFormLocation( )
      {
         Size size = m_smartControl.Items.GetRequiredSize( );
         size.Width += this.Padding.Horizontal;
         size.Height += this.Padding.Vertical;

         Point location = this.GetFormLocation( m_anchorRectangle, size );
         Rectangle workingArea = Screen.FromRectangle( m_anchorRectangle ).WorkingArea;

         location.X = Math.Max( workingArea.Left, Math.Min( location.X, workingArea.Right - size.Width ) );
         location.Y = Math.Max( workingArea.Top, Math.Min( location.Y, workingArea.Bottom - size.Height ) );

         this.Bounds = new Rectangle( location, size );
      }

      private SmartItem m_item;
      private SmartControl m_smartControl;
      private Rectangle m_anchorRectangle;
      private bool m_boundsLocked;
   }
}
