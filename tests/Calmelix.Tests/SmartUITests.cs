// Tests of Xceed.SmartUI (014): a SmartControl lays out its items and clicks the one under the mouse;
// the licence check; the menu bar (mouse and shortcut key), check items and tool bar combo boxes.
// Every test that touches the licence flag is in the "SmartUI licence" collection, which runs alone.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using Xunit;
using MenuItem = Xceed.SmartUI.Controls.MenuBar.MenuItem;

namespace Calmelix.Tests
{
   [CollectionDefinition( "SmartUI licence", DisableParallelization = true )]
   public class SmartUILicenceCollection
   {
   }

   [Collection( "SmartUI licence" )]
   public class SmartUITests : IDisposable
   {
      private readonly bool m_licenseHeld;
      private readonly TestForm m_form = new TestForm( );

      public SmartUITests( )
      {
         m_licenseHeld = Licenser.LicenseHeld;
         Licenser.LicenseHeld = true;
      }

      public void Dispose( )
      {
         m_form.Dispose( );
         Licenser.LicenseHeld = m_licenseHeld;
      }

      [Fact]
      public void SmartControl_LaysOutItems_AndClicksTheItemUnderTheMouse( )
      {
         SmartToolBar toolBar = new SmartToolBar( null );
         Tool first = new Tool( "First" );
         Tool second = new Tool( "Second" );
         toolBar.Items.AddRange( new SmartItem[ ] { first, second } );
         toolBar.SetBounds( 0, 0, 300, 30 );
         SmartItem clicked = null, barClicked = null;
         first.Click += ( s, e ) => clicked = e.Item;
         second.Click += ( s, e ) => clicked = e.Item;
         toolBar.ItemClick += ( s, e ) => barClicked = e.Item;
         this.Show( toolBar );

         Assert.True( first.Bounds.Width > 0 && first.Bounds.Height > 0 );
         Assert.True( second.Bounds.Left >= first.Bounds.Right );

         Click( toolBar, second );

         Assert.Same( second, clicked );
         Assert.Same( second, barClicked );
      }

      [Fact]
      public void SmartControl_WithoutLicence_ThrowsLicenseException( )
      {
         Licenser.LicenseKey = "XXXXX-XXXXX-XXXXX-XXXX";
         Licenser.LicenseHeld = false;

         Assert.Throws<LicenseException>( ( ) => new SmartMenuBar( null ) );
      }

      [Fact]
      public void MenuBar_ItemClick_RunsWhenClickedAndOnItsShortcutKey( )
      {
         SmartMenuBar menuBar = new SmartMenuBar( null );
         MainMenuItem file = new MainMenuItem( "&File" );
         MenuItem mainMenu = new MenuItem( "Main menu" );
         mainMenu.Shortcut = Shortcut.F12;
         menuBar.Items.Add( file );
         file.Items.AddRange( new SmartItem[ ] { new MenuItem( "Print" ), mainMenu } );
         int clicks = 0;
         mainMenu.Click += ( s, e ) => clicks++;
         menuBar.SetBounds( 0, 0, 300, 26 );
         this.Show( menuBar );

         Click( menuBar, file );
         Assert.True( file.IsDropDownOpen );
         Click( (SmartControl)file.SubSmartControl, mainMenu );

         Assert.Equal( 1, clicks );
         Assert.False( file.IsDropDownOpen );

         m_form.PressKey( Keys.F12 );

         Assert.Equal( 2, clicks );
      }

      [Fact]
      public void CheckMenuItem_Click_TogglesAndRaisesCheckedChanged( )
      {
         SmartMenuBar menuBar = new SmartMenuBar( null );
         MainMenuItem chart = new MainMenuItem( "Chart" );
         CheckMenuItem toolBarItem = new CheckMenuItem( "Tool bar" );
         menuBar.Items.Add( chart );
         chart.Items.Add( toolBarItem );
         int changes = 0;
         toolBarItem.CheckedChanged += ( s, e ) => changes++;
         menuBar.SetBounds( 0, 0, 300, 26 );
         this.Show( menuBar );

         Click( menuBar, chart );
         Click( (SmartControl)chart.SubSmartControl, toolBarItem );

         Assert.True( toolBarItem.Checked );
         Assert.Equal( 1, changes );
      }

      [Fact]
      public void ComboBoxTool_ClickedListItem_BecomesSelectedAndFiresSelectedItemChanged( )
      {
         SmartToolBar toolBar = new SmartToolBar( null );
         ComboBoxTool currencies = new ComboBoxTool( "Currency" );
         toolBar.Items.Add( currencies );
         currencies.Items.Add( "Own" );
         currencies.Items.Add( "EUR" );
         int changes = 0;
         currencies.SelectedItemChanged += ( s, e ) => changes++;
         toolBar.SetBounds( 0, 0, 300, 30 );
         this.Show( toolBar );

         Click( toolBar, currencies );
         SmartItem euro = currencies.Items.GetNextItem( currencies.Items.GetFirstItem( ) );
         Click( (SmartControl)currencies.SubSmartControl, euro );

         Assert.Same( euro, currencies.SelectedItem );
         Assert.Equal( 1, changes );
      }

      private void Show( Control control )
      {
         m_form.Controls.Add( control );
         m_form.Show( );
         Application.DoEvents( );
      }

      /// <summary>
      /// Moves the mouse onto the item's centre, then presses and releases the left button there,
      /// as the control receives it from Windows Forms.
      /// </summary>
      private static void Click( SmartControl control, SmartItem item )
      {
         Rectangle r = item.DisplayRectangle;
         MouseEventArgs e = new MouseEventArgs( MouseButtons.Left, 1, r.Left + r.Width / 2, r.Top + r.Height / 2, 0 );

         foreach( string method in new string[ ] { "OnMouseMove", "OnMouseDown", "OnMouseUp" } )
         {
            typeof( Control ).GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( control, new object[ ] { e } );
         }

         Application.DoEvents( );
      }

      private class TestForm : Form
      {
         public void PressKey( Keys keyData )
         {
            this.OnKeyDown( new KeyEventArgs( keyData ) );
         }
      }
   }
}
