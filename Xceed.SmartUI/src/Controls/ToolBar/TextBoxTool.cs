// TextBoxTool: a text box on the tool bar. Its VirtualTextBox shows a real TextBox over the tool.
using System;
using System.Drawing;
using Xceed.SmartUI.UIStyle;
using Xceed.SmartUI.VirtualControls;

namespace Xceed.SmartUI.Controls.ToolBar
{
   public class TextBoxTool : Tool
   {
      public TextBoxTool( )
      {
      }

      public VirtualTextBox VirtualTextBox
      {
         get
         {
            return (VirtualTextBox)this.VirtualControl;
         }
      }

      /// <summary>
      /// The width of the text box, in pixels.
      /// </summary>
      public int Width
      {
         get
         {
            return m_width;
         }
         set
         {
            if( m_width != value )
            {
               m_width = value;
               this.CalculateIdealSize( );
            }
         }
      }

      protected override VirtualControl CreateVirtualControl( )
      {
         return new VirtualTextBox( );
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         int height = ( this.ParentSmartControl != null ) ? this.ParentSmartControl.TextBoxHeight( font ) : SmartControl.CalcTextBoxHeight( font );

         return new Size( m_width, height + 6 );
      }

      /// <summary>
      /// The text box fills the tool inside a one-pixel frame and a two-pixel padding.
      /// </summary>
      protected override void OnBoundsChanged( EventArgs e )
      {
         this.SetVirtualControlBounds( new Rectangle( 3, 3, Math.Max( 0, this.Bounds.Width - 6 ), Math.Max( 0, this.Bounds.Height - 6 ) ) );
         base.OnBoundsChanged( e );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Rectangle frame = new Rectangle( 1, 1, e.Bounds.Width - 2, e.Bounds.Height - 2 );

         e.SmartPaint.FillRectangle( this.VirtualTextBox.BackColor, frame );
         e.SmartPaint.DrawRectangle( e.SmartPaint.GetThemeColor( ThemeColor.Separator ), frame );
      }

      private int m_width = 100;
   }
}
