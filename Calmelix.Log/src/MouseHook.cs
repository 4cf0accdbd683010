using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Calmelix.Log
{
    /// <summary>
    /// Turns hooked mouse messages into Windows Forms style events. It keeps the last press or
    /// release so a duplicate grid combo box press can be withdrawn.
    /// </summary>
    public class MouseHook : GlobalHook
    {
        private enum MouseEventType
        {
            None,
            MouseDown,
            MouseUp,
            NonClientMouseDown,
            NonClientMouseUp,
            DoubleClick,
            MouseWheel,
            MouseMove
        }

        // Contructor
        public MouseHook()
        {
            // The lParam layout read as MouseHookStructEx in the callback depends on this hook
            // type.
            _hookType = 7; // WH_MOUSE
        }
        
        // Destructor.
        ~MouseHook()
        {
        }

        private string _controlType;
        private string _controlType_Prev;
        private MouseEventType _eventType;
        private MouseEventType _eventType_Prev;

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler NonClientMouseDown;
        public event MouseEventHandler NonClientMouseUp;
        public event MouseEventHandler MouseWheel;
        public event MouseEventHandler RemovePrev;
        public event EventHandler Click;
        public event EventHandler DoubleClick;

        private void log_Write(string text)
        {
        }

        public override void Start()
        {
            base.Start();
        }

        // Overrides the GlobalHook callback procedure
        protected override int HookCallbackProcedure(int nCode, int wParam, IntPtr lParam)
        {
            // Only code 0 means lParam describes a mouse message; other codes go straight to the
            // next hook.
            if (nCode == 0)
            {
                // With no MouseDown, MouseUp or MouseMove handler, nothing is raised, not even
                // Click, DoubleClick or MouseWheel.
                if (MouseDown != null || MouseUp != null || MouseMove != null)
                {
                    log_Write("\r\nnCode:" + nCode.ToString() + ", wParam:" + wParam.ToString() + ", lParam:" + lParam.ToString());
                    GlobalHook.MouseHookStructEx mouseHookStruct = (GlobalHook.MouseHookStructEx)Marshal.PtrToStructure(lParam, typeof(GlobalHook.MouseHookStructEx));
                    try
                    {
                        // For a window that is not a Windows Forms control, FromHandle gives null
                        // and GetType throws. The type name then holds the exception message,
                        // which never matches the control names compared below.
                        _controlType = System.Windows.Forms.Control.FromHandle(new IntPtr(mouseHookStruct.mouseHookStruct.hwnd)).GetType().Name;
                    }
                    catch (Exception ex)
                    {
                        _controlType = ex.Message;
                    }
                    log_Write(_controlType);
                    log_Write(" "+mouseHookStruct.ToString());

                    MouseButtons button = this.GetButton(wParam);
                    _eventType = GetEventType(wParam);
                    // Only wheel messages carry a delta, taken from the high word of mouseData as
                    // a signed value. For example, a high word of 0xFF88 becomes -120 after the
                    // short cast.
                    MouseEventArgs e = new MouseEventArgs(
                        button,
                        _eventType == MouseEventType.DoubleClick ? 2 : 1,
                        mouseHookStruct.mouseHookStruct.pt.x,
                        mouseHookStruct.mouseHookStruct.pt.y,
                        _eventType == MouseEventType.MouseWheel ? (short)((mouseHookStruct.mouseData >> 16) & 0xffff) : 0);
                    switch(_eventType)
                    {
                        case MouseEventType.MouseDown:
                            if (MouseDown != null)
                            {
                                log_Write("  MouseDown: Button:" + e.Button.ToString() + ", Clicks:" + e.Clicks.ToString());
                                // filter out possible duplicate events generated when someone clicks on a combobox
                                if (_eventType_Prev == MouseEventType.MouseDown && _controlType == "CSGridComboBox" && _controlType_Prev == "CSDataGrid")
                                {
                                    // A press on a CSGridComboBox right after a press on a
                                    // CSDataGrid counts as one click reported twice. RemovePrev is
                                    // raised before MouseDown so the recorder can drop the earlier
                                    // press, and the new press is still raised.
                                    if (RemovePrev != null)
                                    {
                                        RemovePrev(this, e);
                                    }
                                    log_Write(" REMOVE Prev Down");
                                }
                                MouseDown(this, e);
                                // The previous state is stored here only when a MouseDown handler
                                // exists. Double clicks, wheel turns and moves never update it, so
                                // a move between the two presses does not break the pairing above.
                                _controlType_Prev = _controlType;
                                _eventType_Prev = _eventType;
                            }
                            break;

                        case MouseEventType.NonClientMouseDown:
                            if (NonClientMouseDown != null)
                            {
                                log_Write("  NCMouseDown: Button:" + e.Button.ToString() + ", Clicks:" + e.Clicks.ToString());
                                NonClientMouseDown(this, e);
                            }
                            _controlType_Prev = _controlType;
                            _eventType_Prev = _eventType;
                            break;

                        case MouseEventType.MouseUp:
                            // Every release of any button raises Click, and Click is raised before
                            // MouseUp.
                            if (Click != null)
                            {
                                log_Write("  MouseUp->Click");
                                Click(this, new EventArgs());
                            }
                            if (MouseUp != null)
                            {
                                log_Write("  MouseUp: Button:" + e.Button.ToString() + ", Clicks:" + e.Clicks.ToString());
                                MouseUp(this, e);
                            }
                            _controlType_Prev = _controlType;
                            _eventType_Prev = _eventType;
                            break;

                        case MouseEventType.NonClientMouseUp:
                            if (NonClientMouseUp != null)
                            {
                                log_Write("  NCMouseUp: Button:" + e.Button.ToString() + ", Clicks:" + e.Clicks.ToString());
                                NonClientMouseUp(this, e);
                            }
                            _controlType_Prev = _controlType;
                            _eventType_Prev = _eventType;
                            break;

                        case MouseEventType.DoubleClick:
                            if (DoubleClick != null)
                            {
                                log_Write("  DoubleClick");
                                DoubleClick(this, new EventArgs());
                            }
                            break;

                        case MouseEventType.MouseWheel:
                            if (MouseWheel != null)
                            {
                                log_Write("  MouseWheel");
                                MouseWheel(this, e);
                            }
                            break;

                        case MouseEventType.MouseMove:
                            if (MouseMove != null)
                            {
                                log_Write("  MouseMove");
                                MouseMove(this, e);
                            }
                            break;
                    }
                }
            }
            // Always passed on, whatever nCode is, so later hooks in the chain still see every
            // message.
            return CallNextHookEx(this._handleToHook, nCode, wParam, lParam);
        }

        private MouseButtons GetButton(int wParam)
        {
            switch (wParam)
            {
                case 0x201:/*WM_LBUTTONDOWN*/
                case 0x202:/*WM_LBUTTONUP*/
                case 0x203:/*WM_LBUTTONDBLCLK*/
                    return MouseButtons.Left;
                case 0x204:/*WM_RBUTTONDOWN*/
                case 0x205:/*WM_RBUTTONUP*/
                case 0x206:/*WM_RBUTTONDBCLK*/
                    return MouseButtons.Right;
                case 0x207:/*WM_MBUTTONDOWN*/
                case 0x208:/*WM_MBUTTONUP*/
                case 0x209:/*WM_MBUTTONDBLCLK*/
                    return MouseButtons.Middle;
            }

            // Non-client, wheel and move messages have no button here.
            return MouseButtons.None;
        }
        private MouseEventType GetEventType(int wParam)
        {
            switch (wParam)
            {
                case 0x201:/*WM_LBUTTONDOWN*/
                case 0x204:/*WM_RBUTTONDOWN*/
                case 0x207:/*WM_MBUTTONDOWN*/
                    return MouseEventType.MouseDown;
                case 0x00A1:/*WM_NCLBUTTONDOWN*/
                case 0x00A4:/*WM_NCRBUTTONDOWN*/
                    return MouseEventType.NonClientMouseDown;
                case 0x202:/*WM_LBUTTONUP*/
                case 0x205:/*WM_RBUTTONUP*/
                case 0x208:/*WM_MBUTTONUP*/
                    return MouseEventType.MouseUp;
                case 0x00A2:/*WM_NCLBUTTONUP*/
                case 0x00A5:/*WM_NCRBUTTONUP*/
                    return MouseEventType.NonClientMouseUp;
                case 0x203:/*WM_LBUTTONDBLCLK*/
                case 0x206:/*WM_RBUTTONDBCLK*/
                case 0x209:/*WM_MBUTTONDBLCLK*/
                    return MouseEventType.DoubleClick;
                case 0x20A:/*WM_MOUSEWHEEL*/
                    return MouseEventType.MouseWheel;
                case 0x0200:/*WM_MOUSEMOVE*/
                case 0x00A0:/*WM_NCMOUSEMOVE*/
                    return MouseEventType.MouseMove;
            }

            // Unlisted messages, such as non-client middle button ones, give None and raise no
            // event.
            return MouseEventType.None;
        }
   }
}
