using System;
using System.Windows.Forms;
using Xceed.Grid;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Combo editor of a filter condition's value (CSConditionList): the cell holds the label the
	/// combo shows, and the chosen item's value goes to the row's ID_VALUE cell.
	/// </summary>
	public class CSFilterComboBox : Xceed.Grid.Editors.GridComboBox, Xceed.Grid.ICellEditor
	{
		private Cell cell;

		void ICellEditor.ActivateControl(Cell cell)
		{
			this.cell = cell;
		}

		void ICellEditor.SetControlValue(object value, IFormatProvider customFormatProvider)
		{
			this.SelectedIndex = (value == null || value == DBNull.Value) ? -1 : this.FindStringExact(Convert.ToString(value, customFormatProvider));
		}

		object ICellEditor.GetControlValue()
		{
			if (this.SelectedIndex < 0)
				return DBNull.Value;
			if (this.cell != null && this.cell.ParentRow != null)
			{
				Cell idCell = this.cell.ParentRow.Cells["ID_VALUE"];
				if (idCell != null && idCell != this.cell)
					idCell.Value = Convert.ToString(this.SelectedValue);
			}
			return this.Text;
		}
	}
}
