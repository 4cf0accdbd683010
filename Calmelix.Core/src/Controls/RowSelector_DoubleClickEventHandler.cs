/*
 * Declares the handler delegate for row-selector double-clicks, which receives
 * RowSelector_DoubleClickEventArgs.
 */
using Xceed.Grid;

namespace Calmelix.Core.Controls
{
  public delegate void RowSelector_DoubleClickEventHandler(object sender, RowSelector_DoubleClickEventArgs e);
}
