// VirtualTextBox: the text box of a TextBoxTool. Its text and back colour are kept here and handed
// to the real TextBox, which is shown over the item.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.VirtualControls
{
   public class VirtualTextBox : VirtualControl
   {
      public VirtualTextBox( )
      {
      }

      public string Text
      {
         get
         {
            // While a real control exists its text is returned, so text the user typed into it is
            // seen; only without a control is the stored copy returned.
            return ( this.Control != null ) ? this.Control.Text : m_text;
         }
         set
         {
            // Null is stored as an empty string, so CreateControl and the painted text never
            // receive null.
            m_text = ( value == null ) ? string.Empty : value;

            if( this.Control != null )
            {
               this.Control.Text = m_text;
            }
            else if( this.SmartItem != null )
            {
               // With no control to update, the item is repainted so that DrawVirtualControl shows
               // the new value.
               this.SmartItem.Refresh( );
            }
         }
      }

      public Color BackColor
      {
         get
         {
            return m_backColor;
         }
         set
         {
            m_backColor = value;

            if( this.Control != null )
            {
               this.Control.BackColor = m_backColor;
            }
            else if( this.SmartItem != null )
            {
               this.SmartItem.Refresh( );
            }
         }
      }

      /// <summary>
      /// The new box is built from the stored text and back colour, so values set before the
      /// control exists carry over. It has no border, so it sits over the painted item.
      /// </summary>
      protected override Control CreateControl( )
      {
         TextBox textBox = new TextBox( );
         textBox.BorderStyle = BorderStyle.None;
         textBox.BackColor = m_backColor;
         textBox.Text = m_text;

         return textBox;
      }

      /// <summary>
      /// Paints the box when no real TextBox is shown. The back colour fills the bounds, then the
      /// text is drawn on one line, centred vertically, in the item's font and fore colour.
      /// </summary>
      protected override void DrawVirtualControl( SmartItemPaintEventArgs e )
      {
         Rectangle bounds = this.Bounds;

         e.SmartPaint.FillRectangle( m_backColor, bounds );

         using( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
         {
            format.LineAlignment = StringAlignment.Center;
            e.SmartPaint.DrawString( this.Text, this.SmartItem.Font, this.SmartItem.ForeColor, bounds, format );
         }
      }

      /// <summary>
      /// This field is kept even while a control exists. BackColor reads only this field, never the
      /// control's colour.
      /// </summary>
      private string m_text = string.Empty;
      private Color m_backColor = SystemColors.Window;
   }
}
