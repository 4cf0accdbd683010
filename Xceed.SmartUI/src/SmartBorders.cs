// SmartBorders: base of RaisedBorders and SingleLineBorders. It holds the border widths that
// SmartItemCollection reserves as border margins, and paints through OnPaint.
using System;

namespace Xceed.SmartUI
{
   public abstract class SmartBorders
   {
      protected SmartBorders( int left, int top, int right, int bottom )
      {
         m_margins = new Margins( left, top, right, bottom );
      }

      /// <summary>
      /// Raised when the borders must be repainted, e.g. after a colour change.
      /// </summary>
      public event EventHandler NeedRefresh;

      protected virtual void OnPaint( SmartPaintEventArgs e )
      {
      }

      protected void Refresh( )
      {
         if( this.NeedRefresh != null )
            this.NeedRefresh( this, EventArgs.Empty );
      }

      internal Margins GetMargins( )
      {
         return m_margins;
      }

      internal void InvokeDraw( SmartPaintEventArgs e )
      {
         this.OnPaint( e );
      }

      private Margins m_margins;
   }
}
