// Stands in for the Xceed grid library (outside code): the text box cell editor.

using System;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
	public class GridTextBox : TextBox, ICellEditor
	{
		public GridTextBox()
		{
			BorderStyle = BorderStyle.None;
		}

		void ICellEditor.ActivateControl(Cell cell)
		{
		}

		void ICellEditor.SetControlValue(object value, IFormatProvider customFormatProvider)
		{
			Text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, customFormatProvider);
		}

		object ICellEditor.GetControlValue()
		{
			return Text;
		}
	}
}
