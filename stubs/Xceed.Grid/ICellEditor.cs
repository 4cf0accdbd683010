// Stands in for the Xceed grid library (outside code): the cell editor contract.

using System;

namespace Xceed.Grid
{
	/// <summary>
	/// A control that the grid hosts over a cell while it is edited (and that can show a cell).
	/// </summary>
	public interface ICellEditor
	{
		void ActivateControl(Cell cell);
		void SetControlValue(object value, IFormatProvider customFormatProvider);
		object GetControlValue();
	}
}
