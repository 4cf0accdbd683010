// Stands in for the Xceed grid library (outside code): the combo box cell editor.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Grid.Editors
{
	/// <summary>
	/// A combo box that edits (and shows) a cell: the cell holds the ValueMember of the item, the
	/// item's DisplayMember is shown.
	/// </summary>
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
			if (value == null || value == DBNull.Value)
			{
				SelectedIndex = -1;
				return;
			}
			if (DataSource != null && !string.IsNullOrEmpty(ValueMember))
			{
				// The cell's value may be of another number type than the list's values.
				SelectedIndex = GridControl.IndexOfValue(this, value);
				return;
			}
			int index = Items.IndexOf(value);
			if (index < 0)
				index = FindStringExact(Convert.ToString(value, customFormatProvider));
			SelectedIndex = index;
			if (index < 0 && DropDownStyle != ComboBoxStyle.DropDownList)
				Text = Convert.ToString(value, customFormatProvider);
		}

		object ICellEditor.GetControlValue()
		{
			if (DataSource != null && !string.IsNullOrEmpty(ValueMember))
				return SelectedIndex < 0 ? DBNull.Value : (SelectedValue ?? DBNull.Value);
			if (SelectedItem != null)
				return SelectedItem;
			return DropDownStyle == ComboBoxStyle.DropDownList || Text.Length == 0 ? (object)DBNull.Value : Text;
		}
	}
}
