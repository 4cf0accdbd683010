// ComboBoxTool: a drop-down list on the tool bar. Its items drop down like a menu; the one clicked
// becomes the SelectedItem, shown in the box, and SelectedItemChanged is raised.
using System;
using System.Drawing;
using Xceed.SmartUI.Attributes;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.UIStyle;

namespace Xceed.SmartUI.Controls.ToolBar
{
   [DropDown( typeof( MenuDropDownForm ) )]
   public class ComboBoxTool : Tool
   {
      private const int ArrowWidth = 14;

      public ComboBoxTool( string text )
         : base( text )
      {
      }

      public event EventHandler SelectedItemChanged;

      /// <summary>
      /// The chosen item of the list (one of Items), or null.
      /// </summary>
      public SmartItem SelectedItem
      {
         get
         {
            return m_selectedItem;
         }
         set
         {
            if( m_selectedItem != value )
            {
               m_selectedItem = value;
               this.Refresh( );

               if( this.SelectedItemChanged != null )
                  this.SelectedItemChanged( this, EventArgs.Empty );
            }
         }
      }

      /// <summary>
      /// The width of the box that shows the selected item, in pixels.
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

      protected internal override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( MenuBar.MenuItem ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new VerticalItemsLayout( 0 );
      }

      /// <summary>
      /// The list is rebuilt freely while closed, so its items are listened to as it opens.
      /// </summary>
      protected override void OnOpeningDropDown( EventArgs e )
      {
         foreach( SmartItem item in this.Items )
         {
            item.Click -= new SmartItemClickEventHandler( this.ListItem_Click );
            item.Click += new SmartItemClickEventHandler( this.ListItem_Click );
         }

         base.OnOpeningDropDown( e );
      }

      private void ListItem_Click( object sender, SmartItemClickEventArgs e )
      {
         if( e.Item.ParentItem == this )
         {
            this.SelectedItem = e.Item;
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         Size size = base.CalculateSize( graphics, font, format );

         return new Size( size.Width + m_width + 4, size.Height );
      }

      /// <summary>
      /// The image and text as a caption, then the box with the selected item's text and an arrow.
      /// </summary>
      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Rectangle box = new Rectangle( e.Bounds.Width - m_width - 1, 1, m_width, e.Bounds.Height - 2 );

         this.PaintImageAndText( e, new Rectangle( 0, 0, box.Left, e.Bounds.Height ) );

         e.SmartPaint.FillRectangle( SystemColors.Window, box );
         ItemDrawing.DrawHighlight( this, e.SmartPaint, new Rectangle( box.Right - ArrowWidth, box.Top, ArrowWidth, box.Height ) );
         e.SmartPaint.DrawRectangle( e.SmartPaint.GetThemeColor( ThemeColor.Separator ), box );

         Color textColor = ItemDrawing.GetTextColor( this, e.SmartPaint );

         if( m_selectedItem != null )
         {
            using( StringFormat format = ItemDrawing.CreateFormat( m_selectedItem, StringAlignment.Near ) )
            {
               e.SmartPaint.DrawString( m_selectedItem.Text, this.Font, textColor, new Rectangle( box.Left + 3, box.Top, box.Width - ArrowWidth - 4, box.Height ), format );
            }
         }

         int x = box.Right - ArrowWidth / 2 - 3;
         int y = box.Top + box.Height / 2 - 1;

         using( SolidBrush brush = new SolidBrush( textColor ) )
         {
            e.Graphics.FillPolygon( brush, new Point[ ] { new Point( x, y ), new Point( x + 6, y ), new Point( x + 3, y + 3 ) } );
         }
      }

      private SmartItem m_selectedItem;
      private int m_width = 100;
   }
}
