/*
 * Describes what a data-bound list control must offer: its DataTable and DataSet, the current and
 * last current row as both DataRow and grid Row, editing and deletion hooks, printing, navigation
 * to an id and export to Excel.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using DataRow = System.Data.DataRow;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Summary description for CSIListControl.
	/// </summary>
	public interface CSIListControl
	{
    /// <summary>
    /// Browsable(false) hides the property from the designer's property grid, and the Hidden
    /// serialization setting keeps it out of designer-generated code, so it is only set at run
    /// time.
    /// </summary>
    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    DataTable DataTable
		{
			get;
			set;
		}

    [Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    DataSet DataSet
    {
      get;
      set;
    }

		string SelectedClinetView
		{
			get;
			set;
		}

    void BeginInit();
    void EndInit();
    void FinishEditing();
    void OnDelete(object sender, EventArgs e);
    void GetScreenCoordinateOf(string pointName);
    
    /// <summary>
    /// CurrentRow is the data row behind the current item and has only a getter, while
    /// CurrentGridRow is the Xceed grid row and can also be set.
    /// </summary>
    DataRow CurrentRow 
		{
			get;
		}
    
    Row CurrentGridRow 
		{
			get;
			set;
		}
		
    /// <summary>
    /// The LastCurrent pair has only getters, so implementers decide when these values change.
    /// </summary>
    DataRow LastCurrentRow
		{
			get;
		}
		
    Row LastCurrentGridRow 
		{
			get;
		}

		void SetCurrencyDigits();
		void Print();
    void PrintPreview();
    void MoveToIDobj(object IDobj);
    void Export2Excel(string filterName);
  }
}
