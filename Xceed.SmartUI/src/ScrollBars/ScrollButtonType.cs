// ScrollButtonType: which way a scroll bar part (Button, Shaft, Thumb) scrolls; its name also
// builds the theme part names ("Scroll" + Up + "Button").
namespace Xceed.SmartUI.ScrollBars
{
   internal enum ScrollButtonType
   {
      Up,
      Down,
      Left,
      Right
   }
}
