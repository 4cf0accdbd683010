using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Calmelix.Log
{
    /// <summary>
    /// Base of the Windows hooks (MouseHook): installs the hook of type _hookType on this thread with
    /// SetWindowsHookEx, hands each call to HookCallbackProcedure and removes it again in Stop.
    /// Where user32 has no hooks (mono on Linux), the mouse messages of this application's own
    /// windows are taken from the message loop instead and handed to the same callback.
    /// </summary>
    public abstract class GlobalHook : IDisposable
    {
        protected delegate int HookProc(int nCode, int wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MouseHookStruct
        {
            public POINT pt;
            public int hwnd;
            public int wHitTestCode;
            public int dwExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MouseHookStructEx
        {
            public MouseHookStruct mouseHookStruct;
            public int mouseData;
        }

        protected int _hookType;
        protected IntPtr _handleToHook = IntPtr.Zero;
        protected bool _isStarted;
        // kept in a field so the garbage collector does not take it while the hook is installed
        protected HookProc _hookCallback;
        private MessageLoopHook _loopHook;

        public bool IsStarted
        {
            get { return _isStarted; }
        }

        ~GlobalHook()
        {
            Stop();
        }

        public virtual void Start()
        {
            if (_isStarted || _hookType == 0)
                return;
            _hookCallback = new HookProc(HookCallbackProcedure);
            try
            {
                _handleToHook = SetWindowsHookEx(_hookType, _hookCallback, IntPtr.Zero, GetCurrentThreadId());
            }
            catch (Exception e)
            {
                if (!(e is DllNotFoundException || e is EntryPointNotFoundException))
                    throw;
                // no user32 hooks here: watch the message loop of this application
                _loopHook = new MessageLoopHook(this);
                Application.AddMessageFilter(_loopHook);
                _isStarted = true;
                return;
            }
            if (_handleToHook == IntPtr.Zero)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            _isStarted = true;
        }

        public virtual void Stop()
        {
            if (!_isStarted)
                return;
            if (_loopHook != null)
            {
                Application.RemoveMessageFilter(_loopHook);
                _loopHook = null;
            }
            if (_handleToHook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(_handleToHook);
                _handleToHook = IntPtr.Zero;
            }
            _isStarted = false;
        }

        public void Dispose()
        {
            Stop();
            GC.SuppressFinalize(this);
        }

        protected virtual int HookCallbackProcedure(int nCode, int wParam, IntPtr lParam)
        {
            return CallNextHookEx(_handleToHook, nCode, wParam, lParam);
        }

        // Passes the call on to the next hook; with no installed hook (message loop mode) there is none.
        protected static int CallNextHookEx(IntPtr hhk, int nCode, int wParam, IntPtr lParam)
        {
            if (hhk == IntPtr.Zero)
                return 0;
            return CallNextHookExNative(hhk, nCode, wParam, lParam);
        }

        [DllImport("user32", SetLastError = true)]
        protected static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32", SetLastError = true)]
        protected static extern int UnhookWindowsHookEx(IntPtr idHook);

        [DllImport("user32", EntryPoint = "CallNextHookEx")]
        private static extern int CallNextHookExNative(IntPtr idHook, int nCode, int wParam, IntPtr lParam);

        [DllImport("kernel32")]
        private static extern int GetCurrentThreadId();

        // Hands the mouse messages of the message loop to HookCallbackProcedure as a WH_MOUSE hook gets them.
        private class MessageLoopHook : IMessageFilter
        {
            private GlobalHook hook;

            public MessageLoopHook(GlobalHook hook)
            {
                this.hook = hook;
            }

            public bool PreFilterMessage(ref Message m)
            {
                int msg = m.Msg;
                if (!((msg >= 0x200 && msg <= 0x20A) || (msg >= 0xA0 && msg <= 0xA9)))
                    return false;
                MouseHookStructEx data = new MouseHookStructEx();
                data.mouseHookStruct.pt.x = Control.MousePosition.X;
                data.mouseHookStruct.pt.y = Control.MousePosition.Y;
                data.mouseHookStruct.hwnd = (int)m.HWnd.ToInt64();
                data.mouseData = (int)m.WParam.ToInt64();
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MouseHookStructEx)));
                try
                {
                    Marshal.StructureToPtr(data, lParam, false);
                    hook.HookCallbackProcedure(0, msg, lParam);
                }
                finally
                {
                    Marshal.FreeHGlobal(lParam);
                }
                return false;
            }
        }
    }
}
