// MouseHook: while a drop-down is open, closes it when a mouse button is pressed outside the
// SmartControl and its drop-down forms (see DropDownHook).
using System;
using System.Windows.Forms;

namespace Xceed.SmartUI.Win32
{
   internal class MouseHook : DropDownHook
   {
      private const int WM_LBUTTONDOWN = 0x0201;
      private const int WM_RBUTTONDOWN = 0x0204;
      private const int WM_MBUTTONDOWN = 0x0207;
      private const int WM_NCLBUTTONDOWN = 0x00A1;
      private const int WM_NCRBUTTONDOWN = 0x00A4;
      private const int WM_NCMBUTTONDOWN = 0x00A7;

      public MouseHook( SmartControl smartControl )
         : base( smartControl )
      {
      }

      public override bool PreFilterMessage( ref Message m )
      {
         switch( m.Msg )
         {
            case WM_LBUTTONDOWN:
            case WM_RBUTTONDOWN:
            case WM_MBUTTONDOWN:
            case WM_NCLBUTTONDOWN:
            case WM_NCRBUTTONDOWN:
            case WM_NCMBUTTONDOWN:
               if( !this.IsInside( m.HWnd ) )
               {
                  this.CloseDropDown( );
               }
               break;
         }

         // The press itself is never swallowed.
         return false;
      }

      /// <summary>
      /// The SmartControl handles presses on itself; presses on its drop-downs (at any level) keep
      /// them open.
      /// </summary>
      private bool IsInside( IntPtr handle )
      {
         for( Control control = Control.FromChildHandle( handle ); control != null; control = control.Parent )
         {
            if( control == this.SmartControl || this.SmartControl.FindDropDownForm( control.Handle ) != null )
               return true;
         }

         return false;
      }
   }
}
