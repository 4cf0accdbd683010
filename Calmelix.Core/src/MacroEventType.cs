/*
 * Numbers the kinds of recorded input events, from mouse and keyboard events to balloon show and
 * hide, with Empty as zero.
 */
using System;

namespace Calmelix.Core
{
  [Serializable]
  public enum MacroEventType
  {
    Empty = 0,
    MouseMove = 1,
    MouseDown = 2,
    MouseUp = 3,
    DoubleClick = 4,
    NonClientMouseDown = 5,
    NonClientMouseUp = 6,
    MouseWheel = 7,
    KeyDown = 8,
    KeyUp = 9,
    BubbleShow = 10,
    BubbleHide = 11
  }
}
