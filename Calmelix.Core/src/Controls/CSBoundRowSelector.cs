/*
 * Paints, inside a grid row selector, the text of one named cell of the selector's row, then lets
 * the base selector paint. The field name is kept through the copy constructor, which
 * CreateInstance uses whenever the selector is cloned.
 */
using System;
using System.Drawing;
using Xceed.Grid;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// A row selector that shows the value of one field of its row (for example the project name
	/// left of its percentages).
	/// </summary>
	public class CSBoundRowSelector : RowSelector
	{
		private string fieldName;

		public CSBoundRowSelector(string fieldName)
		{
			this.fieldName = fieldName;
		}

		protected CSBoundRowSelector(CSBoundRowSelector template)
			: base(template)
		{
			// Without this copy each clone made by CreateInstance would lose the field to show.
			this.fieldName = template.fieldName;
		}

		public string FieldName
		{
			get { return this.fieldName; }
		}

		protected override RowSelector CreateInstance()
		{
			return new CSBoundRowSelector(this);
		}

		protected override void OnPaint(GridPaintEventArgs e)
		{
			CellRow row = this.Row as CellRow;
			// Rows that are not CellRows, or that lack the named cell, get no text; a DBNull value
			// draws nothing either.
			Cell cell = row == null ? null : row.Cells[this.fieldName];
			if (cell != null && cell.Value != DBNull.Value)
			{
				using (SolidBrush brush = new SolidBrush(GetForeColorToPaint()))
				using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				{
					// Text is centred vertically, kept on one line and cut with an ellipsis when
					// the selector is too narrow.
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					// The font falls back from the selector to its parent grid, then to the system
					// default.
					Font font = this.Font != null ? this.Font : (this.ParentGrid != null ? this.ParentGrid.Font : SystemFonts.DefaultFont);
					e.Graphics.DrawString(Convert.ToString(cell.Value), font, brush, this.ClientRectangle, format);
				}
			}
			base.OnPaint(e);
		}
	}
}
