// Stands in for the Xceed grid library (outside code): the combo box cell editor.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
	public class GridComboBox : ComboBox, ICellEditor
	{
		private ContentAlignment imageAlign = ContentAlignment.MiddleLeft;

		public ContentAlignment ImageAlign
		{
			get { return imageAlign; }
			set { imageAlign = value; }
		}

		void ICellEditor.ActivateControl(Cell cell)
		{
		}

		void ICellEditor.SetControlValue(object value, IFormatProvider customFormatProvider)
		{
			SelectedValue = value;
		}

		object ICellEditor.GetControlValue()
		{
			return SelectedValue;
		}
	}
}
