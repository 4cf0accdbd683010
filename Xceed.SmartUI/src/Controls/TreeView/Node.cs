// Node: a tree entry (image and text) whose child nodes are laid out below it, indented. The
// Calmelix code puts nodes in task pane Groups.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI.Controls.OfficeTaskPane;

namespace Xceed.SmartUI.Controls.TreeView
{
   public class Node : SmartItem
   {
      public Node( string text )
         : base( text )
      {
         this.Items.InnerMargins = new Margins( 20, 0, 0, 0 );
      }

      protected internal override Type[ ] PreferredSmartItemTypes
      {
         get
         {
            return new Type[ ] { typeof( Node ) };
         }
      }

      protected override SmartLayout CreateDefaultLayout( )
      {
         return new VerticalItemsLayout( 0 );
      }

      protected override bool DefaultFitWidthToLayout
      {
         get
         {
            return true;
         }
      }

      protected override Cursor DefaultCursor
      {
         get
         {
            return Cursors.Hand;
         }
      }

      protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
      {
         return Task.ImageTextSize( this, graphics, font, format );
      }

      protected override void PaintForeground( SmartItemPaintEventArgs e )
      {
         Task.PaintImageText( this, e );
      }
   }
}
