// Stands in for the Xceed grid library (outside code): mouse and keyboard handling and the
// cell editors (ordinary controls implementing ICellEditor, hosted as children of the grid).

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
	public partial class GridControl
	{
		private enum HitArea
		{
			None,
			Selector,
			Cell,
			Margin,
			GroupToggle,
			GroupHeader,
			ColumnHeader,
			ColumnEdge,
			GroupByBox,
			GroupByRow,
			TextRow
		}

		private struct Hit
		{
			public Row Row;
			public Column Column;
			public HitArea Area;
		}

		private Cell editedCell;
		private Control editControl;
		private GridTextBox defaultTextEditor;
		private GridCheckBox defaultCheckEditor;
		private int editStartTick;
		private Column resizingColumn;
		private int resizeStartX;
		private int resizeStartWidth;
		private Column pressedHeader;
		private bool pressedGroupBox;
		private Point pressPoint;
		private bool dragging;

		/// <summary>The cell whose editor is shown (null when none is).</summary>
		internal Cell EditedCell
		{
			get { return editedCell; }
		}

		#region Hit testing

		private Hit HitTest(Point point)
		{
			EnsureLayout();
			Hit hit = new Hit();
			List<Row> rows = null;
			for (int zone = 0; zone < 3 && rows == null; zone++)
				if (ZoneArea(zone).Contains(point))
					rows = zone == 0 ? fixedTop : zone == 1 ? scrollRows : fixedBottom;
			if (rows == null)
				return hit;
			foreach (Row row in rows)
			{
				Rectangle rect = RowRect(row);
				if (point.Y >= rect.Top && point.Y < rect.Bottom)
				{
					hit.Row = row;
					break;
				}
			}
			Row found = hit.Row;
			if (found == null)
				return hit;
			if (point.X < inner.X + paneWidth)
			{
				hit.Area = HitArea.Selector;
				return hit;
			}
			if (found is GroupManagerRow)
			{
				hit.Area = point.X < inner.X + paneWidth + 16 ? HitArea.GroupToggle : HitArea.GroupHeader;
				return hit;
			}
			if (found is GroupByRow)
			{
				hit.Area = HitArea.GroupByRow;
				Group template = ActiveGroupTemplate;
				if (template != null)
				{
					using (Graphics g = CreateGraphics())
						if (GroupByBox(Rectangle.FromLTRB(RowRect(found).X + paneWidth, RowRect(found).Y, RowRect(found).Right, RowRect(found).Bottom), template, g).Contains(point))
							hit.Area = HitArea.GroupByBox;
				}
				return hit;
			}
			if (found is TextRow)
			{
				hit.Area = HitArea.TextRow;
				return hit;
			}
			if (point.X < inner.X + bodyLeft)
			{
				hit.Area = HitArea.Margin;
				return hit;
			}
			foreach (Column column in shownColumns)
			{
				Rectangle rect = CellRect(found, column);
				if (found is ColumnManagerRow && Math.Abs(point.X - rect.Right) <= 3)
				{
					hit.Column = column;
					hit.Area = HitArea.ColumnEdge;
					return hit;
				}
				if (point.X >= rect.Left && point.X < rect.Right)
				{
					hit.Column = column;
					hit.Area = found is ColumnManagerRow ? HitArea.ColumnHeader : HitArea.Cell;
					return hit;
				}
			}
			hit.Area = HitArea.None;
			return hit;
		}

		private static Cell FindCell(Row row, Column column)
		{
			CellRow cellRow = row as CellRow;
			if (cellRow == null || column == null)
				return null;
			foreach (Cell cell in cellRow.EnsureCells())
				if (cell.column == column)
					return cell;
			return null;
		}

		#endregion

		#region Mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!ContainsFocus && CanFocus)
				Focus();
			Hit hit = HitTest(e.Location);
			switch (hit.Area)
			{
				case HitArea.ColumnEdge:
					if (e.Button == MouseButtons.Left)
					{
						EndCellEdit(true);
						resizingColumn = hit.Column;
						resizeStartX = e.X;
						resizeStartWidth = hit.Column.Width;
						Capture = true;
					}
					return;
				case HitArea.ColumnHeader:
					if (e.Button == MouseButtons.Left)
					{
						pressedHeader = hit.Column;
						pressPoint = e.Location;
						dragging = false;
					}
					return;
				case HitArea.GroupByBox:
					if (e.Button == MouseButtons.Left)
					{
						pressedGroupBox = true;
						pressPoint = e.Location;
					}
					return;
				case HitArea.GroupToggle:
					EndCellEdit(true);
					if (hit.Row.group != null)
						hit.Row.group.Collapsed = !hit.Row.group.Collapsed;
					return;
				case HitArea.None:
				case HitArea.GroupByRow:
					EndCellEdit(true);
					return;
			}
			Row row = hit.Row;
			if (row == null)
				return;
			Cell cell = hit.Area == HitArea.Cell ? FindCell(row, hit.Column) : null;
			if (editedCell != null && editedCell != cell)
				EndCellEdit(true);
			bool wasCurrentCell = row == currentRow && hit.Column != null && hit.Column == currentColumn;
			if (row.CanBeCurrent)
				SetCurrent(row, hit.Column ?? currentColumn);
			if (e.Button == MouseButtons.Left || !IsRowSelected(row))
				SelectByUser(row, ModifierKeys);
			if (cell != null && e.Button == MouseButtons.Left && e.Clicks == 1 && ModifierKeys == Keys.None && row == currentRow)
			{
				Control editor = EditorFor(cell);
				bool textEditor = editor is TextBoxBase || editor is ComboBox;
				if ((wasCurrentCell || !textEditor) && BeginCellEdit(cell))
				{
					editStartTick = Environment.TickCount;
					if (!textEditor)
						ForwardClick(editControl);
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (resizingColumn != null)
			{
				resizingColumn.Width = Math.Max(8, resizeStartWidth + e.X - resizeStartX);
				return;
			}
			if ((pressedHeader != null || pressedGroupBox) && !dragging
				&& (Math.Abs(e.X - pressPoint.X) > 4 || Math.Abs(e.Y - pressPoint.Y) > 4))
			{
				dragging = true;
				Cursor = Cursors.Hand;
				return;
			}
			if (dragging)
				return;
			Cursor = HitTest(e.Location).Area == HitArea.ColumnEdge ? Cursors.VSplit : Cursors.Default;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			try
			{
				if (resizingColumn != null)
				{
					resizingColumn = null;
					Capture = false;
				}
				else if (pressedHeader != null)
				{
					if (dragging)
					{
						if (HitTest(e.Location).Row is GroupByRow)
							GroupBy(pressedHeader.FieldName);
					}
					else
						SortBy(pressedHeader);
				}
				else if (pressedGroupBox && dragging && !(HitTest(e.Location).Row is GroupByRow))
					GroupBy(null);
			}
			finally
			{
				pressedHeader = null;
				pressedGroupBox = false;
				if (dragging)
					Cursor = Cursors.Default;
				dragging = false;
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			Hit hit = HitTest(e.Location);
			if (hit.Row == null)
				return;
			switch (hit.Area)
			{
				case HitArea.Cell:
					Cell cell = FindCell(hit.Row, hit.Column);
					if (cell != null)
						cell.RaiseDoubleClick();
					break;
				case HitArea.Selector:
					hit.Row.RowSelector.RaiseDoubleClick();
					break;
				case HitArea.GroupHeader:
					if (hit.Row.group != null)
						hit.Row.group.Collapsed = !hit.Row.group.Collapsed;
					break;
			}
			hit.Row.RaiseDoubleClick();
		}

		/// <summary>Hands the click that opened a button-like editor on to it (a check box toggles).</summary>
		private static void ForwardClick(Control editor)
		{
			if (editor == null || !editor.Enabled)
				return;
			MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
			onClick.Invoke(editor, new object[] { EventArgs.Empty });
		}

		#endregion

		#region Keyboard

		protected override bool IsInputKey(Keys keyData)
		{
			if ((keyData & Keys.Alt) == 0)
			{
				switch (keyData & Keys.KeyCode)
				{
					case Keys.Up:
					case Keys.Down:
					case Keys.Left:
					case Keys.Right:
					case Keys.PageUp:
					case Keys.PageDown:
					case Keys.Home:
					case Keys.End:
					case Keys.Enter:
					case Keys.Escape:
						return true;
				}
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			EnsureLayout();
			int page = Math.Max(1, viewport.Height / Math.Max(1, Font.Height + 5));
			switch (e.KeyCode)
			{
				case Keys.Up:
					MoveCurrent(-1, e.Shift);
					break;
				case Keys.Down:
					MoveCurrent(1, e.Shift);
					break;
				case Keys.PageUp:
					MoveCurrent(-page, e.Shift);
					break;
				case Keys.PageDown:
					MoveCurrent(page, e.Shift);
					break;
				case Keys.Home:
					if (e.Control)
						MoveCurrent(int.MinValue / 2, e.Shift);
					else
						MoveColumn(int.MinValue / 2);
					break;
				case Keys.End:
					if (e.Control)
						MoveCurrent(int.MaxValue / 2, e.Shift);
					else
						MoveColumn(int.MaxValue / 2);
					break;
				case Keys.Left:
					MoveColumn(-1);
					break;
				case Keys.Right:
					MoveColumn(1);
					break;
				case Keys.F2:
					if (CurrentCell != null)
						BeginCellEdit(CurrentCell);
					break;
				case Keys.Enter:
					CellRow row = currentRow as CellRow;
					if (row != null && row.IsBeingEdited)
						CommitRow(row);
					else if (CurrentCell != null)
						BeginCellEdit(CurrentCell);
					break;
				case Keys.Escape:
					CellRow edited = currentRow as CellRow;
					if (edited != null && edited.IsBeingEdited)
						edited.CancelEdit();
					break;
				default:
					return;
			}
			e.Handled = true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar) || editedCell != null)
				return;
			Cell cell = CurrentCell;
			if (cell == null || !BeginCellEdit(cell))
				return;
			TextBoxBase textBox = editControl as TextBoxBase;
			if (textBox != null)
			{
				textBox.Text = e.KeyChar.ToString();
				textBox.SelectionStart = textBox.Text.Length;
			}
			e.Handled = true;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (editedCell != null && (keyData & Keys.Alt) == 0)
			{
				switch (keyData & Keys.KeyCode)
				{
					case Keys.Enter:
						CellRow row = editedCell.row;
						EndCellEdit(true);
						CommitRow(row);
						return true;
					case Keys.Escape:
						EndCellEdit(false);
						return true;
					case Keys.Tab:
						MoveEditor((keyData & Keys.Shift) != 0 ? -1 : 1);
						return true;
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		private void CommitRow(CellRow row)
		{
			if (row == null || !row.IsBeingEdited)
				return;
			try
			{
				row.EndEdit();
			}
			catch (Exception ex)
			{
				ShowError(ex);
			}
			if (CanFocus)
				Focus();
			InvalidateLayout();
		}

		private void MoveCurrent(int delta, bool extend)
		{
			List<Row> rows = NavigableRows();
			if (rows.Count == 0)
				return;
			int index = rows.IndexOf(currentRow);
			int target = index < 0 ? (delta < 0 ? rows.Count - 1 : 0) : (int)Math.Max(0, Math.Min((long)rows.Count - 1, (long)index + delta));
			SetCurrent(rows[target], currentColumn);
			SelectByUser(rows[target], extend ? Keys.Shift : Keys.None);
		}

		private void MoveColumn(int delta)
		{
			EnsureLayout();
			if (shownColumns.Count == 0)
				return;
			int index = currentColumn == null ? -1 : shownColumns.IndexOf(currentColumn);
			int target = (int)Math.Max(0, Math.Min((long)shownColumns.Count - 1, (long)Math.Max(0, index) + delta));
			SetCurrent(currentRow, shownColumns[target]);
		}

		/// <summary>Tab in an editor: commits it and edits the next (or previous) editable cell of the row.</summary>
		private void MoveEditor(int direction)
		{
			Cell cell = editedCell;
			EndCellEdit(true);
			if (cell == null)
				return;
			int index = shownColumns.IndexOf(cell.column);
			for (int i = index + direction; i >= 0 && i < shownColumns.Count; i += direction)
			{
				Cell next = FindCell(cell.row, shownColumns[i]);
				if (next != null && BeginCellEdit(next))
					return;
			}
			if (CanFocus)
				Focus();
		}

		#endregion

		#region Focus

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if (currentRow == null)
			{
				EnsureLayout();
				foreach (Row row in scrollRows)
					if (row is DataRow && row.CanBeCurrent)
					{
						SetCurrent(row, null);
						break;
					}
			}
			Invalidate();
		}

		protected override void OnLeave(EventArgs e)
		{
			EndCellEdit(true);
			CommitRow(currentRow as CellRow);
			Invalidate();
			base.OnLeave(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion

		#region Cell editors

		/// <summary>The control that edits the cell: its own or its column's.</summary>
		private Control EditorFor(Cell cell)
		{
			return cell.CellEditor;
		}

		/// <summary>The editor of a column that has none of its own: a text box (a check box for bool columns).</summary>
		internal Control DefaultEditor(Column column)
		{
			if (column.DataType == typeof(bool))
			{
				if (defaultCheckEditor == null)
					defaultCheckEditor = new GridCheckBox();
				return defaultCheckEditor;
			}
			if (defaultTextEditor == null)
				defaultTextEditor = new GridTextBox();
			return defaultTextEditor;
		}

		/// <summary>
		/// Shows the cell's editor over it as a child of the grid: ActivateControl, then
		/// SetControlValue with the cell's value. Returns false when the cell cannot be edited.
		/// </summary>
		internal bool BeginCellEdit(Cell cell)
		{
			if (cell == null || cell.row == null || cell.row.grid != this || cell.column == null || cell.column.grid != this)
				return false;
			if (editedCell == cell)
				return true;
			CellRow row = cell.row;
			if (row is ColumnManagerRow || !cell.column.Visible)
				return false;
			if (editedCell != null)
				EndCellEdit(true);
			if (currentRow != row)
			{
				if (!row.CanBeCurrent)
					return false;
				SetCurrent(row, cell.column);
				if (currentRow != row)
					return false;
			}
			else if (currentColumn != cell.column)
				SetCurrent(row, cell.column);
			EnsureVisible(row, cell.column);
			ApplyRowStyles(row);
			if (cell.IsReadOnly || cell.IsBlank && !cell.HasOwnEditor)
				return false;
			Control editor = EditorFor(cell);
			if (editor == null)
				return false;
			Rectangle bounds = GetCellBounds(cell);
			if (bounds.IsEmpty)
				return false;
			try
			{
				row.BeginEdit();
			}
			catch (Exception ex)
			{
				ShowError(ex);
				return false;
			}
			if (editor.Parent != this)
				Controls.Add(editor);
			editedCell = cell;
			editControl = editor;
			Font font = cell.OwnFont ?? row.OwnFont ?? cell.column.OwnFont ?? Font;
			editor.Font = font;
			editor.Bounds = bounds;
			try
			{
				ICellEditor cellEditor = editor as ICellEditor;
				if (cellEditor != null)
				{
					cellEditor.ActivateControl(cell);
					cellEditor.SetControlValue(cell.Value, CultureInfo.CurrentCulture);
				}
				else
					editor.Text = FormatValue(cell.Value, cell.column);
			}
			catch (Exception)
			{
			}
			editor.KeyDown += EditorKeyDown;
			editor.MouseDown += EditorMouseDown;
			editor.Visible = true;
			editor.BringToFront();
			editor.Focus();
			TextBoxBase textBox = editor as TextBoxBase;
			if (textBox != null)
				textBox.SelectAll();
			Invalidate();
			return true;
		}

		/// <summary>Hides the editor; with commit its value (GetControlValue) is written to the cell.</summary>
		internal void EndCellEdit(bool commit)
		{
			if (editedCell == null)
				return;
			Cell cell = editedCell;
			Control editor = editControl;
			editedCell = null;
			editControl = null;
			editor.KeyDown -= EditorKeyDown;
			editor.MouseDown -= EditorMouseDown;
			if (commit)
			{
				try
				{
					ICellEditor cellEditor = editor as ICellEditor;
					object value = cellEditor != null ? cellEditor.GetControlValue() : editor.Text;
					if (value == null)
						value = DBNull.Value;
					if (!SameEditValue(value, cell.Value))
						cell.Value = value;
				}
				catch (Exception ex)
				{
					ShowError(ex);
				}
			}
			bool hadFocus = editor.ContainsFocus;
			editor.Visible = false;
			if (hadFocus && CanFocus)
				Focus();
			Invalidate();
		}

		private static bool SameEditValue(object a, object b)
		{
			if (ValuesEqual(a, b))
				return true;
			bool aEmpty = a == null || a == DBNull.Value || (a is string && ((string)a).Length == 0);
			bool bEmpty = b == null || b == DBNull.Value || (b is string && ((string)b).Length == 0);
			if (aEmpty || bEmpty)
				return aEmpty && bEmpty;
			return a is string && !(b is string) && (string)a == FormatValue(b, null);
		}

		private void PlaceEditor()
		{
			if (editedCell == null)
				return;
			Rectangle bounds = GetCellBounds(editedCell);
			if (bounds.IsEmpty)
				EndCellEdit(true);
			else
				editControl.Bounds = bounds;
		}

		/// <summary>Runs the row's Paint handlers, which set its cell styles (read-only cells), before editing.</summary>
		private void ApplyRowStyles(Row row)
		{
			try
			{
				Rectangle rect = RowRect(row);
				using (Graphics g = CreateGraphics())
					row.RaisePaint(new GridPaintEventArgs(g, new Rectangle(Point.Empty, rect.Size)));
			}
			catch (Exception)
			{
			}
		}

		private void EditorKeyDown(object sender, KeyEventArgs e)
		{
			TextBoxBase textBox = sender as TextBoxBase;
			if (textBox == null || textBox.Multiline || editedCell == null)
				return;
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				EndCellEdit(true);
				if (CanFocus)
					Focus();
				MoveCurrent(e.KeyCode == Keys.Up ? -1 : 1, false);
				e.Handled = true;
			}
		}

		private void EditorMouseDown(object sender, MouseEventArgs e)
		{
			// The second click of a double-click that opened the editor lands on the editor.
			if (editedCell != null && unchecked(Environment.TickCount - editStartTick) <= SystemInformation.DoubleClickTime)
			{
				editStartTick -= SystemInformation.DoubleClickTime + 1;
				editedCell.RaiseDoubleClick();
			}
		}

		private void ShowError(Exception ex)
		{
			MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		#endregion
	}
}
