// Interfaces that SmartItem, SmartLayout and SmartItemCollection test items against.
using System.Windows.Forms;

namespace Xceed.SmartUI
{
   /// <summary>
   /// An item whose child items are shown only while it is expanded.
   /// </summary>
   public interface IExpandable
   {
      bool Expanded
      {
         get;
      }
   }

   /// <summary>
   /// An item that is clicked when its shortcut key is pressed on the parent form.
   /// </summary>
   public interface IShortcut
   {
      Shortcut Shortcut
      {
         get;
      }
   }
}
