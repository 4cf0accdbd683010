// Stands in for the Xceed grid library (outside code): the text box cell editor.

using System;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
	/// <summary>A text box that edits a cell: the value is shown as text and read back as text.</summary>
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
			if (value == null || value == DBNull.Value)
				Text = string.Empty;
			else if (value is DateTime && ((DateTime)value).TimeOfDay == TimeSpan.Zero)
				Text = ((DateTime)value).ToString("d", customFormatProvider);
			else
				Text = Convert.ToString(value, customFormatProvider);
		}

		object ICellEditor.GetControlValue()
		{
			return Text;
		}
	}
}
