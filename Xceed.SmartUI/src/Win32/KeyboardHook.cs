// KeyboardHook: while a drop-down is open, closes it when Alt or F4 is pressed (see DropDownHook).
using System;
using System.Windows.Forms;

namespace Xceed.SmartUI.Win32
{
   internal class KeyboardHook : DropDownHook
   {
      private const int WM_KEYDOWN = 0x0100;
      private const int WM_SYSKEYDOWN = 0x0104;

      public KeyboardHook( SmartControl smartControl )
         : base( smartControl )
      {
      }

      public override bool PreFilterMessage( ref Message m )
      {
         if( m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN )
         {
            Keys key = (Keys)( (int)m.WParam.ToInt64( ) & 0xFFFF );

            if( key == Keys.Menu || key == Keys.F4 )
            {
               this.CloseDropDown( );
            }
         }

         return false;
      }
   }
}
