// UIStyle: the appearance a SmartControl and its items are drawn in (SmartControl.UIStyle). The
// code names OfficeXP, Office2003 (the default) and Xceed; the value 1 set by TabBase is Xceed.
namespace Xceed.SmartUI.UIStyle
{
   public enum UIStyle
   {
      OfficeXP = 0,
      Xceed = 1,
      Office2003 = 2
   }
}
