// Enumerations of Xceed.SmartUI that 014's own files use (SmartItemCollection, SmartControl,
// SmartItem, SmartLayout), with the values they name.
namespace Xceed.SmartUI
{
   public enum SmartItemState
   {
      Any,
      Selectable,
      Visible
   }

   public enum SmartItemSection
   {
      Nowhere,
      Inside,
      DropDown
   }

   public enum ClickSource
   {
      Code,
      Mouse,
      Mnemonic,
      Shortcut
   }

   public enum MnemonicUsage
   {
      AltChar
   }

   public enum ScrollBarStyle
   {
      Standard
   }

   public enum ScrollBarVisibility
   {
      Hidden,
      Auto
   }
}
