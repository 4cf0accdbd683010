// CheckMenuItem: a menu item with a check mark that each click toggles, raising CheckedChanged.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.MenuBar
{
   public class CheckMenuItem : MenuItem
   {
      public CheckMenuItem( string text )
         : base( text )
      {
      }

      public event EventHandler CheckedChanged;

      public bool Checked
      {
         get
         {
            return m_checked;
         }
         set
         {
            // Assigning the value it already has does nothing: no repaint and no CheckedChanged
            // event. Otherwise the field changes first, so both the repaint and any handler see
            // the new state.
            if( m_checked != value )
            {
               m_checked = value;
               this.Refresh( );

               if( this.CheckedChanged != null )
                  this.CheckedChanged( this, EventArgs.Empty );
            }
         }
      }

      protected override void OnClick( SmartItemClickEventArgs e )
      {
         // The toggle runs before base.OnClick, which closes the open menus and raises Click, so
         // Click handlers already read the new Checked value.
         this.Checked = !m_checked;
         base.OnClick( e );
      }

      internal override void PaintCheck( SmartItemPaintEventArgs e, Rectangle column )
      {
         if( !m_checked )
            return;

         // A 16×16 box centred in the column. For the 24-wide image column that MenuItem passes
         // and a 22-high item, the box sits at (4, 3).
         Rectangle box = new Rectangle( column.Left + ( column.Width - 16 ) / 2, column.Top + ( column.Height - 16 ) / 2, 16, 16 );

         e.SmartPaint.FillRectangle( e.SmartPaint.GetThemeColor( ThemeColor.ItemOver ), box );
         e.SmartPaint.DrawRectangle( e.SmartPaint.GetThemeColor( ThemeColor.ItemBorder ), box );

         using( Pen pen = new Pen( ItemDrawing.GetTextColor( this, e.SmartPaint ), 2f ) )
         {
            // A two-segment tick inside the box, from (4, 8) down to (7, 11) and up to (12, 5),
            // drawn with a 2-px pen in the item's text colour.
            e.Graphics.DrawLines( pen, new Point[ ] { new Point( box.Left + 4, box.Top + 8 ), new Point( box.Left + 7, box.Top + 11 ), new Point( box.Left + 12, box.Top + 5 ) } );
         }
      }

      private bool m_checked;
   }
}
