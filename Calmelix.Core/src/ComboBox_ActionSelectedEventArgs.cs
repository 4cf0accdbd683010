/*
 * Declares the enums for project hierarchy methods and client view types, and the handler delegate
 * for combo-box action selection.
 */
using System.Data.SqlClient;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace Calmelix.Core
{
  public enum ProjectHierarchyMethods
  { 
    Checked,
    Hierarchy,
    Blocks
  }

  public enum ClientViewType
	{
    NotSet = -1,
    Core = 0,
    /// <summary>
    /// Financial and Invoice share value 2, and Account and Transaction share 9, so each pair
    /// compares equal and turning the value back into a name can give either name.
    /// </summary>
    Financial = 2,
    Variable = 1,
    Invoice = 2,
    Project = 3,
    Document = 4,
    Schedule = 5, 
    Partner = 6,
    Item = 7,
    Translocation = 8,
    Account = 9,
    Transaction = 9,
    BillItem = 10,
    BulkPaymentTransaction = 11
	}
}

namespace Calmelix.Core.Controls
{
  public delegate void ComboBox_ActionSelectedEventHandler(object sender, ComboBox_ActionSelectedEventArgs e);
}
