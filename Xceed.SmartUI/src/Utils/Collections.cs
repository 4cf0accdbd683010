// Xceed.Utils.Collections: imported by CSBillsList.cs and CSAccountMatrix.cs, which use no type from
// it. A namespace exists only through a type, so it holds this one internal marker.
namespace Xceed.Utils.Collections
{
   internal static class NamespaceMarker
   {
   }
}
