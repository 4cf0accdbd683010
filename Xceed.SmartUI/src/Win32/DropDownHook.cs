// DropDownHook: base of KeyboardHook and MouseHook. Windows hooks do not exist under Mono, so a hook
// is a Windows Forms message filter that lives while the SmartControl's drop-down is open
// (SmartControl.InvokeDropDownBegun creates it, InvokeDropDownEnded disposes it).
using System;
using System.Windows.Forms;

namespace Xceed.SmartUI.Win32
{
   internal abstract class DropDownHook : IMessageFilter, IDisposable
   {
      protected DropDownHook( SmartControl smartControl )
      {
         m_smartControl = smartControl;
         Application.AddMessageFilter( this );
      }

      public abstract bool PreFilterMessage( ref Message m );

      public void Dispose( )
      {
         if( !m_disposed )
         {
            m_disposed = true;
            Application.RemoveMessageFilter( this );
         }
      }

      protected SmartControl SmartControl
      {
         get
         {
            return m_smartControl;
         }
      }

      /// <summary>
      /// Closes the drop-down after the current message has been handled, so the hook is not
      /// removed from inside the filter that runs it. Nothing happens if the drop-down this hook
      /// watched has closed meanwhile.
      /// </summary>
      protected void CloseDropDown( )
      {
         if( m_smartControl.IsDisposed || !m_smartControl.IsHandleCreated )
            return;

         m_smartControl.BeginInvoke( new MethodInvoker( delegate
         {
            if( !m_disposed && !m_smartControl.IsDisposed && m_smartControl.Items.DroppedDownItem != null )
            {
               m_smartControl.Items.DroppedDownItem = null;
            }
         } ) );
      }

      private SmartControl m_smartControl;
      private bool m_disposed;
   }
}
