// Stands in for the Xceed grid library (outside code): the check box cell editor.

using System;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
	public class GridCheckBox : CheckBox, ICellEditor
	{
		void ICellEditor.ActivateControl(Cell cell)
		{
		}

		void ICellEditor.SetControlValue(object value, IFormatProvider customFormatProvider)
		{
			Checked = value is bool && (bool)value;
		}

		object ICellEditor.GetControlValue()
		{
			return Checked;
		}
	}
}
