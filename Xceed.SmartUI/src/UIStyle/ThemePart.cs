// ThemePart: the parts a Theme draws. ScrollBars.Button builds their names at run time
// (base part + "", "Disabled", "Down" or "Over") and parses them, so every combination is listed.
namespace Xceed.SmartUI.UIStyle
{
   public enum ThemePart
   {
      ScrollUpButton,
      ScrollUpButtonDisabled,
      ScrollUpButtonDown,
      ScrollUpButtonOver,
      ScrollDownButton,
      ScrollDownButtonDisabled,
      ScrollDownButtonDown,
      ScrollDownButtonOver,
      ScrollLeftButton,
      ScrollLeftButtonDisabled,
      ScrollLeftButtonDown,
      ScrollLeftButtonOver,
      ScrollRightButton,
      ScrollRightButtonDisabled,
      ScrollRightButtonDown,
      ScrollRightButtonOver,
      ScrollShaft,
      ScrollShaftDisabled,
      ScrollShaftDown,
      ScrollShaftOver,
      ScrollShaftVertical,
      ScrollShaftVerticalDisabled,
      ScrollShaftVerticalDown,
      ScrollShaftVerticalOver,
      ScrollThumb,
      ScrollThumbDisabled,
      ScrollThumbDown,
      ScrollThumbOver,
      ScrollThumbVertical,
      ScrollThumbVerticalDisabled,
      ScrollThumbVerticalDown,
      ScrollThumbVerticalOver,
      ScrollGripper,
      ScrollGripperDisabled,
      ScrollGripperDown,
      ScrollGripperOver,
      ScrollGripperVertical,
      ScrollGripperVerticalDisabled,
      ScrollGripperVerticalDown,
      ScrollGripperVerticalOver
   }
}
