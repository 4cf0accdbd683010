// Event data and handler delegates of SmartControl and SmartItem events (item click, mouse, paint),
// as SmartControl.cs, SmartItem.cs and SmartItemCollection.cs raise them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI
{
   /// <summary>
   /// Each delegate pairs with the event data class of the same name below.
   /// </summary>
   public delegate void SmartItemEventHandler( object sender, SmartItemEventArgs e );
   public delegate void SmartItemClickEventHandler( object sender, SmartItemClickEventArgs e );
   public delegate void SmartItemMouseEventHandler( object sender, SmartItemMouseEventArgs e );
   public delegate void SmartItemPaintEventHandler( object sender, SmartItemPaintEventArgs e );

   public class SmartItemEventArgs : EventArgs
   {
      public SmartItemEventArgs( SmartItem item )
      {
         m_item = item;
      }

      public SmartItem Item
      {
         get
         {
            return m_item;
         }
      }

      private SmartItem m_item;
   }

   public class SmartItemClickEventArgs : SmartItemEventArgs
   {
      /// <summary>
      /// The ClickSource is stored as the raiser passes it, next to the clicked item.
      /// </summary>
      public SmartItemClickEventArgs( SmartItem item, ClickSource clickSource )
         : base( item )
      {
         m_clickSource = clickSource;
      }

      public ClickSource ClickSource
      {
         get
         {
            return m_clickSource;
         }
      }

      private ClickSource m_clickSource;
   }

   public class SmartItemMouseEventArgs : SmartItemEventArgs
   {
      public SmartItemMouseEventArgs( SmartItem item, MouseEventArgs e )
         : base( item )
      {
         // The MouseEventArgs is kept, and the properties below read through it. A null argument
         // is accepted here and only throws when a property is first read.
         m_mouseEventArgs = e;
      }

      public MouseButtons Button
      {
         get
         {
            return m_mouseEventArgs.Button;
         }
      }

      public int Clicks
      {
         get
         {
            return m_mouseEventArgs.Clicks;
         }
      }

      /// <summary>
      /// X and Y are returned as the wrapped MouseEventArgs holds them; no conversion to item
      /// coordinates happens here.
      /// </summary>
      public int X
      {
         get
         {
            return m_mouseEventArgs.X;
         }
      }

      public int Y
      {
         get
         {
            return m_mouseEventArgs.Y;
         }
      }

      /// <summary>
      /// The wheel rotation as reported by the wrapped args; it is zero for non-wheel events.
      /// </summary>
      public int Delta
      {
         get
         {
            return m_mouseEventArgs.Delta;
         }
      }

      private MouseEventArgs m_mouseEventArgs;
   }

   /// <summary>
   /// Paint data for a SmartControl, or for the part of it given by Bounds.
   /// </summary>
   public class SmartPaintEventArgs : EventArgs
   {
      public SmartPaintEventArgs( Graphics graphics, SmartControl smartControl )
      {
         m_graphics = graphics;
         // A new SmartPaint is always created, even when smartControl is null.
         m_smartPaint = new SmartPaint( graphics, smartControl );

         // With no control, Bounds stays Rectangle.Empty and the SmartPaint bounds are not set
         // until SetBounds is called.
         if( smartControl != null )
         {
            this.SetBounds( smartControl.ClientRectangle );
         }
      }

      public Graphics Graphics
      {
         get
         {
            return m_graphics;
         }
      }

      public Rectangle Bounds
      {
         get
         {
            return m_bounds;
         }
      }

      public SmartPaint SmartPaint
      {
         get
         {
            return m_smartPaint;
         }
      }

      /// <summary>
      /// This is the one place that keeps Bounds and SmartPaint.Bounds equal, so both change
      /// together.
      /// </summary>
      internal void SetBounds( Rectangle bounds )
      {
         m_bounds = bounds;
         m_smartPaint.Bounds = bounds;
      }

      private Graphics m_graphics;
      private Rectangle m_bounds;
      private SmartPaint m_smartPaint;
   }

   /// <summary>
   /// Paint data for one item. The graphics origin is the item's top-left corner, so Bounds starts
   /// at (0, 0) and has the item's size.
   /// </summary>
   public class SmartItemPaintEventArgs : SmartPaintEventArgs
   {
      /// <summary>
      /// The base constructor first sets the bounds to the control's client rectangle, and this
      /// constructor then replaces them. An item at (40, 10) sized 80×22 gets Bounds (0, 0, 80,
      /// 22). A null item throws on reading ParentSmartControl.
      /// </summary>
      public SmartItemPaintEventArgs( Graphics graphics, SmartItem item )
         : base( graphics, item.ParentSmartControl )
      {
         this.SetBounds( new Rectangle( Point.Empty, item.Bounds.Size ) );
         // The SmartPaint also takes the item's own Font.
         this.SmartPaint.Font = item.Font;
      }
   }

   /// <summary>
   /// Data for SmartItemCollection.DrawSmartItems: the area to repaint and the control's paint state.
   /// </summary>
   internal class DrawSmartItemsEventArgs
   {
      public DrawSmartItemsEventArgs( Graphics graphics, Rectangle clipRectangle, SmartControl smartControl )
      {
         m_graphics = graphics;
         m_clipRectangle = clipRectangle;
         // A SmartPaint of its own is built, separate from any SmartPaintEventArgs.
         m_smartPaint = new SmartPaint( graphics, smartControl );

         if( smartControl != null )
         {
            // Focus cues are switched on only when the control asks for them. With a null control,
            // SetShowFocusCues is never called and ShowKeyboardCues stays false.
            if( smartControl.PaintFocusCues )
            {
               m_smartPaint.SetShowFocusCues( );
            }

            m_showKeyboardCues = smartControl.PaintKeyboardCues;
         }
      }

      public Graphics Graphics
      {
         get
         {
            return m_graphics;
         }
      }

      /// <summary>
      /// The area to repaint, as given to the constructor, unchanged.
      /// </summary>
      public Rectangle ClipRectangle
      {
         get
         {
            return m_clipRectangle;
         }
      }

      public SmartPaint SmartPaint
      {
         get
         {
            return m_smartPaint;
         }
      }

      public bool ShowKeyboardCues
      {
         get
         {
            return m_showKeyboardCues;
         }
      }

      private Graphics m_graphics;
      private Rectangle m_clipRectangle;
      private SmartPaint m_smartPaint;
      private bool m_showKeyboardCues;
   }
}
