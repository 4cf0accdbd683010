// Stands in for the Xceed grid library (outside code): the check box cell editor.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
	/// <summary>A check box that edits a bool cell: checked is true.</summary>
	public class GridCheckBox : CheckBox, ICellEditor
	{
		public GridCheckBox()
		{
			CheckAlign = ContentAlignment.MiddleCenter;
			BackColor = SystemColors.Window;
		}

		void ICellEditor.ActivateControl(Cell cell)
		{
		}

		void ICellEditor.SetControlValue(object value, IFormatProvider customFormatProvider)
		{
			bool isChecked = false;
			if (value is bool)
				isChecked = (bool)value;
			else if (value != null && value != DBNull.Value)
			{
				string text = Convert.ToString(value, customFormatProvider);
				isChecked = text == "1" || text == "Y" || string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase);
			}
			Checked = isChecked;
		}

		object ICellEditor.GetControlValue()
		{
			return Checked;
		}
	}
}
