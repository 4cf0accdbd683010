// Stands in for the Xceed grid library (outside code): layout and painting of the grid.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public partial class GridControl
	{
		private const int GroupMarginWidth = 14;

		private bool layoutDirty = true;
		private bool painting;
		private readonly List<Row> fixedTop = new List<Row>();
		private readonly List<Row> scrollRows = new List<Row>();
		private readonly List<Row> fixedBottom = new List<Row>();
		private readonly List<Row> laidOut = new List<Row>();
		private readonly Dictionary<Column, int> columnLeft = new Dictionary<Column, int>();
		private List<Column> shownColumns = new List<Column>();
		private int columnsWidth;
		private Rectangle inner;
		private Rectangle viewport;
		private int paneWidth;
		private int marginWidth;
		private int bodyLeft;
		private int topHeight;
		private int bottomHeight;
		private int contentHeight;
		private int scrollY;
		private int scrollX;
		private VScrollBar vScroll;
		private HScrollBar hScroll;
		private StringTrimming trimming = StringTrimming.EllipsisCharacter;

		private void InitializeView()
		{
			vScroll = new VScrollBar();
			hScroll = new HScrollBar();
			vScroll.Visible = false;
			hScroll.Visible = false;
			vScroll.TabStop = false;
			hScroll.TabStop = false;
			vScroll.ValueChanged += delegate { ScrollTo(scrollX, vScroll.Value); };
			hScroll.ValueChanged += delegate { ScrollTo(hScroll.Value, scrollY); };
			Controls.Add(vScroll);
			Controls.Add(hScroll);
		}

		/// <summary>How cell texts that do not fit are cut.</summary>
		public StringTrimming Trimming
		{
			get { return trimming; }
			set { trimming = value; Invalidate(); }
		}

		internal void InvalidateLayout()
		{
			layoutDirty = true;
			if (!painting)
				Invalidate();
		}

		internal void InvalidateGrid()
		{
			if (!painting)
				Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			InvalidateLayout();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			InvalidateLayout();
		}

		#region Layout

		private int BorderWidth
		{
			get
			{
				switch (borderStyle)
				{
					case BorderStyle.FixedSingle:
						return 1;
					case BorderStyle.Fixed3D:
						return 2;
				}
				return 0;
			}
		}

		internal int RowHeight(Row row)
		{
			if (row.Height > 0)
				return row.Height;
			Font font = row.OwnFont ?? Font;
			int height = font.Height + 5;
			if (row is GroupManagerRow || row is GroupByRow)
				height += 4;
			return Math.Max(height, 16);
		}

		private void EnsureLayout()
		{
			EnsureRows();
			if (!layoutDirty)
				return;
			layoutDirty = false;
			foreach (Row row in laidOut)
				row.layoutBounds = Rectangle.Empty;
			laidOut.Clear();
			fixedTop.Clear();
			scrollRows.Clear();
			fixedBottom.Clear();

			int border = BorderWidth;
			inner = new Rectangle(border, border, Math.Max(0, Width - 2 * border), Math.Max(0, Height - 2 * border));
			paneWidth = rowSelectorPane.Visible ? rowSelectorPane.Width : 0;
			marginWidth = groupItems.Count > 0 ? GroupMarginWidth : 0;
			bodyLeft = paneWidth + marginWidth;

			shownColumns = DisplayedColumns;
			columnLeft.Clear();
			columnsWidth = 0;
			foreach (Column column in shownColumns)
			{
				columnLeft[column] = columnsWidth;
				columnsWidth += column.Width;
			}

			foreach (Row row in fixedHeaderRows.items)
				Place(row, fixedTop, 0);
			foreach (Row row in headerRows.items)
				Place(row, scrollRows, 1);
			int index = 0;
			if (groupItems.Count > 0)
			{
				foreach (Group g in groupItems)
				{
					foreach (Row row in g.HeaderRows.items)
						Place(row, scrollRows, 1);
					if (g.Collapsed)
						continue;
					foreach (DataRow row in g.dataRows)
					{
						row.displayIndex = index++;
						Place(row, scrollRows, 1);
					}
					foreach (Row row in g.FooterRows.items)
						Place(row, scrollRows, 1);
				}
			}
			else
			{
				foreach (DataRow row in dataRowItems)
				{
					row.displayIndex = index++;
					Place(row, scrollRows, 1);
				}
			}
			foreach (Row row in footerRows.items)
				Place(row, scrollRows, 1);
			foreach (Row row in fixedFooterRows.items)
				Place(row, fixedBottom, 2);

			topHeight = Stack(fixedTop);
			contentHeight = Stack(scrollRows);
			bottomHeight = Stack(fixedBottom);

			int vWidth = SystemInformation.VerticalScrollBarWidth;
			int hHeight = SystemInformation.HorizontalScrollBarHeight;
			int availableHeight = Math.Max(0, inner.Height - topHeight - bottomHeight);
			int availableWidth = Math.Max(0, inner.Width - bodyLeft);
			bool needV = contentHeight > availableHeight;
			bool needH = columnsWidth > availableWidth - (needV ? vWidth : 0);
			if (needH && !needV)
				needV = contentHeight > availableHeight - hHeight;
			viewport = new Rectangle(inner.X, inner.Y + topHeight, Math.Max(0, inner.Width - (needV ? vWidth : 0)),
				Math.Max(0, availableHeight - (needH ? hHeight : 0)));

			scrollY = Math.Max(0, Math.Min(scrollY, contentHeight - viewport.Height));
			scrollX = Math.Max(0, Math.Min(scrollX, columnsWidth - (viewport.Width - bodyLeft)));
			vScroll.Visible = needV;
			if (needV)
			{
				vScroll.Bounds = new Rectangle(inner.Right - vWidth, inner.Y, vWidth, Math.Max(0, inner.Height - (needH ? hHeight : 0)));
				vScroll.Minimum = 0;
				vScroll.Maximum = Math.Max(0, contentHeight - 1);
				vScroll.LargeChange = Math.Max(1, viewport.Height);
				vScroll.SmallChange = Math.Max(1, Font.Height + 5);
				vScroll.Value = Math.Min(scrollY, Math.Max(0, vScroll.Maximum));
			}
			hScroll.Visible = needH;
			if (needH)
			{
				hScroll.Bounds = new Rectangle(inner.X, inner.Bottom - hHeight, Math.Max(0, inner.Width - (needV ? vWidth : 0)), hHeight);
				hScroll.Minimum = 0;
				hScroll.Maximum = Math.Max(0, columnsWidth - 1);
				hScroll.LargeChange = Math.Max(1, viewport.Width - bodyLeft);
				hScroll.SmallChange = 20;
				hScroll.Value = Math.Min(scrollX, Math.Max(0, hScroll.Maximum));
			}
			if (editedCell != null)
				PlaceEditor();
		}

		private void Place(Row row, List<Row> list, int zone)
		{
			if (!row.Visible)
				return;
			row.zone = zone;
			list.Add(row);
			laidOut.Add(row);
		}

		private int Stack(List<Row> list)
		{
			int y = 0;
			foreach (Row row in list)
			{
				int height = RowHeight(row);
				row.layoutBounds = new Rectangle(0, y, 1, height);
				y += height;
			}
			return y;
		}

		private Rectangle ZoneArea(int zone)
		{
			switch (zone)
			{
				case 0:
					return new Rectangle(inner.X, inner.Y, viewport.Width, topHeight);
				case 1:
					return viewport;
				default:
					return new Rectangle(inner.X, viewport.Bottom, viewport.Width, bottomHeight);
			}
		}

		/// <summary>The row's rectangle in client coordinates (not clipped); empty when the row is not laid out.</summary>
		private Rectangle RowRect(Row row)
		{
			if (row.layoutBounds.Height == 0 || row.grid != this)
				return Rectangle.Empty;
			int y;
			switch (row.zone)
			{
				case 0:
					y = inner.Y + row.layoutBounds.Y;
					break;
				case 1:
					y = viewport.Y + row.layoutBounds.Y - scrollY;
					break;
				default:
					y = viewport.Bottom + row.layoutBounds.Y;
					break;
			}
			return new Rectangle(inner.X, y, viewport.Width, row.layoutBounds.Height);
		}

		private Rectangle CellRect(Row row, Column column)
		{
			int left;
			Rectangle rect = RowRect(row);
			if (rect.IsEmpty || !columnLeft.TryGetValue(column, out left))
				return Rectangle.Empty;
			return new Rectangle(inner.X + bodyLeft + left - scrollX, rect.Y, column.Width, rect.Height);
		}

		private Rectangle Clip(Rectangle rect, int zone, bool body)
		{
			if (rect.IsEmpty)
				return Rectangle.Empty;
			Rectangle area = ZoneArea(zone);
			if (body)
				area = Rectangle.FromLTRB(Math.Min(area.Right, inner.X + bodyLeft), area.Top, area.Right, area.Bottom);
			rect.Intersect(area);
			return rect.Width > 0 && rect.Height > 0 ? rect : Rectangle.Empty;
		}

		internal Rectangle GetRowBounds(Row row)
		{
			EnsureLayout();
			return Clip(RowRect(row), row.zone, false);
		}

		internal Rectangle GetCellBounds(Cell cell)
		{
			EnsureLayout();
			if (cell.row == null || cell.column == null)
				return Rectangle.Empty;
			return Clip(CellRect(cell.row, cell.column), cell.row.zone, true);
		}

		internal Rectangle GetRowSelectorBounds(Row row)
		{
			EnsureLayout();
			Rectangle rect = RowRect(row);
			if (rect.IsEmpty || paneWidth == 0)
				return Rectangle.Empty;
			return Clip(new Rectangle(rect.X, rect.Y, paneWidth, rect.Height), row.zone, false);
		}

		internal Rectangle GetColumnHeaderBounds(Column column)
		{
			EnsureLayout();
			foreach (Row row in laidOut)
				if (row is ColumnManagerRow)
					return Clip(CellRect(row, column), row.zone, true);
			return Rectangle.Empty;
		}

		/// <summary>The shown rows from top to bottom.</summary>
		internal List<Row> ShownRows()
		{
			EnsureLayout();
			List<Row> list = new List<Row>(fixedTop.Count + scrollRows.Count + fixedBottom.Count);
			list.AddRange(fixedTop);
			list.AddRange(scrollRows);
			list.AddRange(fixedBottom);
			return list;
		}

		/// <summary>The shown rows that can be current, top to bottom.</summary>
		internal List<Row> NavigableRows()
		{
			List<Row> list = new List<Row>();
			foreach (Row row in ShownRows())
				if (row.CanBeCurrent)
					list.Add(row);
			return list;
		}

		#endregion

		#region Scrolling

		private void ScrollTo(int x, int y)
		{
			x = Math.Max(0, Math.Min(x, columnsWidth - (viewport.Width - bodyLeft)));
			y = Math.Max(0, Math.Min(y, contentHeight - viewport.Height));
			if (x == scrollX && y == scrollY)
				return;
			Column firstBefore = FirstVisibleColumn;
			scrollX = x;
			scrollY = y;
			if (vScroll.Visible && vScroll.Value != y && y <= vScroll.Maximum)
				vScroll.Value = y;
			if (hScroll.Visible && hScroll.Value != x && x <= hScroll.Maximum)
				hScroll.Value = x;
			if (editedCell != null)
				PlaceEditor();
			Invalidate();
			if (FirstVisibleColumn != firstBefore)
				OnFirstVisibleColumnChanged(EventArgs.Empty);
		}

		/// <summary>Scrolls the row (and the column, when given) into view.</summary>
		internal void EnsureVisible(Row row, Column column)
		{
			EnsureLayout();
			int x = scrollX;
			int y = scrollY;
			if (row != null && row.zone == 1 && row.layoutBounds.Height > 0)
			{
				if (row.layoutBounds.Y < y)
					y = row.layoutBounds.Y;
				else if (row.layoutBounds.Bottom > y + viewport.Height)
					y = row.layoutBounds.Bottom - viewport.Height;
			}
			int left;
			if (column != null && columnLeft.TryGetValue(column, out left))
			{
				int width = viewport.Width - bodyLeft;
				if (left < x)
					x = left;
				else if (left + column.Width > x + width)
					x = Math.Min(left, left + column.Width - width);
			}
			ScrollTo(x, y);
		}

		/// <summary>The leftmost column in view; setting it scrolls that column to the left edge.</summary>
		public Column FirstVisibleColumn
		{
			get
			{
				EnsureLayout();
				foreach (Column column in shownColumns)
					if (columnLeft[column] + column.Width > scrollX)
						return column;
				return null;
			}
			set
			{
				EnsureLayout();
				int left;
				if (value != null && columnLeft.TryGetValue(value, out left))
					ScrollTo(left, scrollY);
			}
		}

		/// <summary>Called when another column became the leftmost one in view.</summary>
		protected virtual void OnFirstVisibleColumnChanged(EventArgs e)
		{
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			EnsureLayout();
			ScrollTo(scrollX, scrollY - e.Delta / 120 * 3 * (Font.Height + 5));
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			EnsureLayout();
			painting = true;
			try
			{
				Graphics g = e.Graphics;
				using (SolidBrush back = new SolidBrush(BackColor))
					g.FillRectangle(back, ClientRectangle);
				PaintZone(g, fixedTop, 0, e.ClipRectangle);
				PaintZone(g, scrollRows, 1, e.ClipRectangle);
				PaintZone(g, fixedBottom, 2, e.ClipRectangle);
				if (vScroll.Visible && hScroll.Visible)
					g.FillRectangle(SystemBrushes.Control, hScroll.Right, vScroll.Bottom, vScroll.Width, hScroll.Height);
				switch (borderStyle)
				{
					case BorderStyle.FixedSingle:
						ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
						break;
					case BorderStyle.Fixed3D:
						ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
						break;
				}
			}
			finally
			{
				painting = false;
			}
			base.OnPaint(e);
		}

		private void PaintZone(Graphics g, List<Row> rows, int zone, Rectangle clip)
		{
			Rectangle area = ZoneArea(zone);
			area.Intersect(clip);
			if (area.Width <= 0 || area.Height <= 0)
				return;
			foreach (Row row in rows)
			{
				Rectangle rect = RowRect(row);
				if (rect.Bottom <= area.Top || rect.Top >= area.Bottom)
					continue;
				g.SetClip(area);
				PaintRow(g, row, rect, area);
			}
			g.ResetClip();
		}

		private void PaintRow(Graphics g, Row row, Rectangle rect, Rectangle area)
		{
			// Handlers of Row.Paint set this row's cell styles, so it is raised before drawing.
			GraphicsState state = g.Save();
			try
			{
				g.TranslateTransform(rect.X, rect.Y);
				row.RaisePaint(new GridPaintEventArgs(g, new Rectangle(0, 0, rect.Width, rect.Height)));
			}
			catch (Exception)
			{
			}
			finally
			{
				g.Restore(state);
			}
			g.SetClip(area);

			if (paneWidth > 0)
				PaintSelector(g, row, new Rectangle(rect.X, rect.Y, paneWidth, rect.Height), area);
			Rectangle band = Rectangle.FromLTRB(rect.X + paneWidth, rect.Y, rect.Right, rect.Bottom);
			if (marginWidth > 0 && !(row is GroupManagerRow))
			{
				Color margin = row.group != null && !row.group.Margin.BackColor.IsEmpty ? row.group.Margin.BackColor : SystemColors.ControlLight;
				using (SolidBrush brush = new SolidBrush(margin))
					g.FillRectangle(brush, rect.X + paneWidth, rect.Y, marginWidth, rect.Height);
			}
			Rectangle body = Rectangle.Intersect(area, Rectangle.FromLTRB(rect.X + bodyLeft, rect.Y, rect.Right, rect.Bottom));
			if (row is GroupManagerRow)
				PaintGroupManagerRow(g, (GroupManagerRow)row, band);
			else if (row is TextRow)
				PaintTextRow(g, (TextRow)row, band);
			else if (row is GroupByRow)
				PaintGroupByRow(g, (GroupByRow)row, band);
			else if (row is CellRow && body.Width > 0)
			{
				g.SetClip(body);
				if (row is ColumnManagerRow)
					PaintColumnHeaders(g, (ColumnManagerRow)row);
				else
					PaintCells(g, (CellRow)row);
				g.SetClip(area);
			}
		}

		private void PaintSelector(Graphics g, Row row, Rectangle rect, Rectangle area)
		{
			RowSelector selector = row.RowSelector;
			using (SolidBrush brush = new SolidBrush(selector.GetBackColorToPaint()))
				g.FillRectangle(brush, rect);
			g.DrawLine(SystemPens.ControlDark, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
			g.DrawLine(SystemPens.ControlDark, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);

			int imageIndex;
			string glyph = null;
			CellRow cellRow = row as CellRow;
			if (row is InsertionRow)
			{
				imageIndex = selector.InsertImageIndex >= 0 ? selector.InsertImageIndex : rowSelectorPane.InsertImageIndex;
				glyph = "*";
			}
			else if (row == currentRow && cellRow != null && cellRow.IsBeingEdited)
			{
				imageIndex = rowSelectorPane.EditImageIndex;
				glyph = "\u25BA";
			}
			else if (row == currentRow)
			{
				imageIndex = rowSelectorPane.CurrentImageIndex;
				glyph = "\u25BA";
			}
			else if (IsRowSelected(row))
				imageIndex = rowSelectorPane.SelectedImageIndex;
			else
				imageIndex = rowSelectorPane.DefaultImageIndex;
			ImageList images = rowSelectorPane.ImageList;
			if (images != null && imageIndex >= 0 && imageIndex < images.Images.Count)
			{
				Image image = images.Images[imageIndex];
				int size = Math.Min(Math.Min(rect.Width - 2, rect.Height - 2), Math.Max(image.Width, image.Height));
				if (size > 0)
					g.DrawImage(image, rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
			}
			else if (glyph != null)
			{
				using (StringFormat format = CenteredFormat())
				using (SolidBrush brush = new SolidBrush(selector.GetForeColorToPaint()))
					g.DrawString(glyph, selector.OwnFont ?? rowSelectorPane.OwnFont ?? Font, brush, rect, format);
			}

			GraphicsState state = g.Save();
			try
			{
				g.SetClip(Rectangle.Intersect(rect, area));
				g.TranslateTransform(rect.X, rect.Y);
				selector.RaisePaint(new GridPaintEventArgs(g, new Rectangle(0, 0, rect.Width, rect.Height)));
			}
			catch (Exception)
			{
			}
			finally
			{
				g.Restore(state);
			}
		}

		private void PaintGroupManagerRow(Graphics g, GroupManagerRow row, Rectangle rect)
		{
			Color back = row.BackColor.IsEmpty ? SystemColors.Control : row.BackColor;
			using (SolidBrush brush = new SolidBrush(back))
				g.FillRectangle(brush, rect);
			g.DrawLine(SystemPens.ControlDark, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
			Rectangle box = new Rectangle(rect.X + 3, rect.Y + (rect.Height - 9) / 2, 9, 9);
			g.FillRectangle(SystemBrushes.Window, box);
			g.DrawRectangle(SystemPens.ControlDarkDark, box);
			g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
			if (row.group != null && row.group.Collapsed)
				g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
			Rectangle text = Rectangle.FromLTRB(box.Right + 4, rect.Top, rect.Right, rect.Bottom);
			Font font = row.OwnFont ?? Font;
			using (StringFormat format = TextFormat(HorizontalAlignment.Left, VerticalAlignment.Center))
			using (SolidBrush brush = new SolidBrush(row.ForeColor.IsEmpty ? SystemColors.ControlText : row.ForeColor))
				g.DrawString(row.TitleText, font, brush, text, format);
		}

		private void PaintTextRow(Graphics g, TextRow row, Rectangle rect)
		{
			Color back = row.BackColor.IsEmpty ? SystemColors.Control : row.BackColor;
			using (SolidBrush brush = new SolidBrush(back))
				g.FillRectangle(brush, rect);
			g.DrawLine(SystemPens.ControlDark, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
			Rectangle text = Rectangle.FromLTRB(rect.Left + 3, rect.Top, rect.Right - 3, rect.Bottom);
			using (StringFormat format = TextFormat(row.HorizontalAlignment, row.VerticalAlignment))
			using (SolidBrush brush = new SolidBrush(row.ForeColor.IsEmpty ? SystemColors.ControlText : row.ForeColor))
				g.DrawString(row.Text, row.OwnFont ?? Font, brush, text, format);
		}

		private void PaintGroupByRow(Graphics g, GroupByRow row, Rectangle rect)
		{
			Color back = row.BackColor.IsEmpty ? SystemColors.ControlDark : row.BackColor;
			using (SolidBrush brush = new SolidBrush(back))
				g.FillRectangle(brush, rect);
			Font font = row.OwnFont ?? Font;
			Group template = ActiveGroupTemplate;
			using (StringFormat format = TextFormat(HorizontalAlignment.Left, VerticalAlignment.Center))
			{
				if (template == null)
				{
					using (SolidBrush brush = new SolidBrush(row.ForeColor.IsEmpty ? SystemColors.ControlLightLight : row.ForeColor))
						g.DrawString("Drag a column header here to group by that column.", font, brush,
							Rectangle.FromLTRB(rect.Left + 4, rect.Top, rect.Right, rect.Bottom), format);
					return;
				}
				Rectangle box = GroupByBox(rect, template, g);
				g.FillRectangle(SystemBrushes.Control, box);
				ControlPaint.DrawBorder3D(g, box, Border3DStyle.RaisedInner);
				g.DrawString(columns[template.GroupBy].Title, font, SystemBrushes.ControlText, box, format);
			}
		}

		private Rectangle GroupByBox(Rectangle band, Group template, Graphics g)
		{
			Font font = Font;
			string title = columns[template.GroupBy].Title;
			int width = (int)g.MeasureString(title, font).Width + 12;
			return new Rectangle(band.X + 4, band.Y + 2, Math.Max(40, width), Math.Max(1, band.Height - 5));
		}

		private void PaintColumnHeaders(Graphics g, ColumnManagerRow row)
		{
			Font font = row.OwnFont ?? Font;
			foreach (Column column in shownColumns)
			{
				Rectangle rect = CellRect(row, column);
				if (rect.IsEmpty || rect.Right < inner.X + bodyLeft || rect.Left > viewport.Right)
					continue;
				Color back = row.BackColor.IsEmpty ? SystemColors.Control : row.BackColor;
				using (SolidBrush brush = new SolidBrush(back))
					g.FillRectangle(brush, rect);
				ControlPaint.DrawBorder3D(g, rect, Border3DStyle.RaisedInner);
				Rectangle text = Rectangle.FromLTRB(rect.Left + 3, rect.Top, rect.Right - 3, rect.Bottom);
				if (sortedColumns.items.Contains(column))
				{
					text.Width = Math.Max(0, text.Width - 12);
					bool ascending = sortedColumns.IsAscending(column);
					int cx = rect.Right - 10;
					int cy = rect.Y + rect.Height / 2;
					Point[] arrow = ascending
						? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
						: new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
					g.FillPolygon(SystemBrushes.ControlDark, arrow);
				}
				using (StringFormat format = TextFormat(column.HorizontalAlignment, VerticalAlignment.Center))
				using (SolidBrush brush = new SolidBrush(row.ForeColor.IsEmpty ? SystemColors.ControlText : row.ForeColor))
					g.DrawString(column.Title, font, brush, text, format);
			}
		}

		/// <summary>The style for a data row by its position (null: none); for alternating row colours.</summary>
		protected virtual VisualGridElementStyle GetDataRowStyle(DataRow row, int index)
		{
			return null;
		}

		private void PaintCells(Graphics g, CellRow row)
		{
			DataRow dataRow = row as DataRow;
			VisualGridElementStyle style = dataRow != null ? GetDataRowStyle(dataRow, dataRow.displayIndex) : null;
			bool selected = IsRowSelected(row) && (!hideSelection || ContainsFocus);
			List<Cell> cells = row.EnsureCells();
			foreach (Cell cell in cells)
			{
				Column column = cell.column;
				if (!column.Visible)
					continue;
				Rectangle rect = CellRect(row, column);
				if (rect.IsEmpty || rect.Right < inner.X + bodyLeft || rect.Left > viewport.Right)
					continue;
				Color back = selected ? SystemColors.Highlight : CellBackColor(cell, style);
				using (SolidBrush brush = new SolidBrush(back))
					g.FillRectangle(brush, rect);
				if (cell != editedCell)
				{
					Color fore = selected ? SystemColors.HighlightText : CellForeColor(cell, style);
					Font font = cell.OwnFont ?? row.OwnFont ?? (style != null ? style.Font : null) ?? column.OwnFont ?? Font;
					PaintCellContent(g, cell, Rectangle.FromLTRB(rect.Left + 2, rect.Top, rect.Right - 2, rect.Bottom), fore, font);
				}
				g.DrawLine(SystemPens.ControlLight, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
				g.DrawLine(SystemPens.ControlLight, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
				if (row == currentRow && column == currentColumn && Focused)
					ControlPaint.DrawFocusRectangle(g, Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right - 1, rect.Bottom - 1));
			}
		}

		private Color CellBackColor(Cell cell, VisualGridElementStyle style)
		{
			if (!cell.BackColor.IsEmpty)
				return cell.BackColor;
			if (!cell.column.BackColor.IsEmpty)
				return cell.column.BackColor;
			if (!cell.row.BackColor.IsEmpty)
				return cell.row.BackColor;
			if (style != null && !style.BackColor.IsEmpty)
				return style.BackColor;
			return BackColor;
		}

		private Color CellForeColor(Cell cell, VisualGridElementStyle style)
		{
			if (!cell.ForeColor.IsEmpty)
				return cell.ForeColor;
			if (!cell.column.ForeColor.IsEmpty)
				return cell.column.ForeColor;
			if (!cell.row.ForeColor.IsEmpty)
				return cell.row.ForeColor;
			if (style != null && !style.ForeColor.IsEmpty)
				return style.ForeColor;
			return ForeColor;
		}

		private void PaintCellContent(Graphics g, Cell cell, Rectangle rect, Color fore, Font font)
		{
			if (cell.IsBlank || rect.Width <= 0)
				return;
			object value = cell.Value;
			Control viewer = cell.CellViewer;
			if (value == null || value == DBNull.Value)
			{
				string nullText = cell.NullText;
				if (!string.IsNullOrEmpty(nullText))
					using (StringFormat format = TextFormat(HorizontalAlignment.Left, VerticalAlignment.Center))
					using (SolidBrush brush = new SolidBrush(SystemColors.GrayText))
						g.DrawString(nullText, font, brush, rect, format);
				return;
			}
			CheckBox checkBox = viewer as CheckBox;
			if (checkBox != null || (viewer == null && value is bool))
			{
				bool isChecked = checkBox != null ? ViewerChecked(checkBox, value) : (bool)value;
				if (checkBox != null && checkBox.Appearance == Appearance.Button)
				{
					Rectangle button = Rectangle.Inflate(rect, 0, -1);
					ControlPaint.DrawButton(g, button, isChecked ? ButtonState.Pushed : ButtonState.Normal);
					using (StringFormat format = CenteredFormat())
					using (SolidBrush brush = new SolidBrush(SystemColors.ControlText))
						g.DrawString(checkBox.Text, font, brush, button, format);
					return;
				}
				int size = Math.Min(13, rect.Height - 2);
				if (size > 0)
					ControlPaint.DrawCheckBox(g, new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size),
						(isChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
				return;
			}
			string text;
			ComboBox comboBox = viewer as ComboBox;
			if (comboBox != null)
				text = LookupText(comboBox, value, cell.column);
			else if (viewer != null && !(viewer is TextBoxBase))
			{
				if (viewer.BackgroundImage != null)
				{
					Image image = viewer.BackgroundImage;
					int size = Math.Min(Math.Min(rect.Width, rect.Height - 2), Math.Max(image.Width, image.Height));
					if (size > 0)
						g.DrawImage(image, rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
					return;
				}
				text = FormatValue(value, cell.column);
			}
			else
				text = FormatValue(value, cell.column);
			HorizontalAlignment alignment = cell.HorizontalAlignment != HorizontalAlignment.Default ? cell.HorizontalAlignment : cell.column.HorizontalAlignment;
			if (alignment == HorizontalAlignment.Default && IsNumber(value) && comboBox == null)
				alignment = HorizontalAlignment.Right;
			using (StringFormat format = TextFormat(alignment, cell.VerticalAlignment))
			using (SolidBrush brush = new SolidBrush(fore))
				g.DrawString(text, font, brush, rect, format);
		}

		/// <summary>The text the cell shows (a combo box viewer's display text, a check box as "X" or empty).</summary>
		public string GetCellText(Cell cell)
		{
			if (cell == null || cell.IsBlank)
				return string.Empty;
			object value = cell.Value;
			if (value == null || value == DBNull.Value)
				return string.Empty;
			Control viewer = cell.CellViewer;
			if (viewer is ComboBox)
				return LookupText((ComboBox)viewer, value, cell.column);
			if (viewer is CheckBox)
				return ViewerChecked((CheckBox)viewer, value) ? "X" : string.Empty;
			if (value is bool)
				return (bool)value ? "X" : string.Empty;
			return FormatValue(value, cell.column);
		}

		/// <summary>Whether a check box viewer shows the value as checked (its own ICellEditor decides).</summary>
		private bool ViewerChecked(CheckBox checkBox, object value)
		{
			ICellEditor editor = checkBox as ICellEditor;
			if (editor == null || checkBox == editControl)
			{
				if (value is bool)
					return (bool)value;
				string text = Convert.ToString(value, CultureInfo.InvariantCulture);
				return text == "Y" || text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
			}
			bool before = checkBox.Checked;
			try
			{
				editor.SetControlValue(value, CultureInfo.CurrentCulture);
				return checkBox.Checked;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				checkBox.Checked = before;
			}
		}

		/// <summary>The text a combo box shows for a value (its DisplayMember for the matching ValueMember).</summary>
		internal static string LookupText(ComboBox comboBox, object value, Column column)
		{
			object source = comboBox.DataSource;
			IList list = source as IList;
			if (list == null && source is IListSource)
				list = ((IListSource)source).GetList();
			string displayMember = comboBox.DisplayMember;
			if (list != null)
			{
				int index = IndexOfValue(comboBox, value);
				if (index >= 0)
				{
					object item = list[index];
					object display = string.IsNullOrEmpty(displayMember) ? item : MemberValue(item, displayMember);
					return Convert.ToString(display, CultureInfo.CurrentCulture);
				}
			}
			else
			{
				foreach (object item in comboBox.Items)
					if (ValuesEqual(item, value))
						return comboBox.GetItemText(item);
			}
			return FormatValue(value, column);
		}

		/// <summary>The index of the combo box item whose ValueMember equals the value (-1: none).</summary>
		internal static int IndexOfValue(ComboBox comboBox, object value)
		{
			object source = comboBox.DataSource;
			IList list = source as IList;
			if (list == null && source is IListSource)
				list = ((IListSource)source).GetList();
			if (list == null)
				return comboBox.Items.IndexOf(value);
			for (int i = 0; i < list.Count; i++)
			{
				object itemValue = string.IsNullOrEmpty(comboBox.ValueMember) ? list[i] : MemberValue(list[i], comboBox.ValueMember);
				if (ValuesEqual(itemValue, value) || (itemValue != null && !(itemValue is DBNull)
					&& Convert.ToString(itemValue, CultureInfo.InvariantCulture) == Convert.ToString(value, CultureInfo.InvariantCulture)))
					return i;
			}
			return -1;
		}

		private static object MemberValue(object item, string member)
		{
			DataRowView rowView = item as DataRowView;
			if (rowView != null)
				return rowView.Row.Table.Columns.Contains(member) ? rowView[member] : null;
			System.Data.DataRow row = item as System.Data.DataRow;
			if (row != null)
				return row.Table.Columns.Contains(member) ? row[member] : null;
			PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(member, true);
			return property == null ? null : property.GetValue(item);
		}

		/// <summary>The text shown for a value: the column's FormatSpecifier, else dates as date (and time), else its string.</summary>
		internal static string FormatValue(object value, Column column)
		{
			if (value == null || value == DBNull.Value)
				return string.Empty;
			IFormattable formattable = value as IFormattable;
			if (column != null && column.FormatSpecifier.Length > 0 && formattable != null)
			{
				try
				{
					return formattable.ToString(column.FormatSpecifier, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
				}
			}
			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				return date.TimeOfDay == TimeSpan.Zero ? date.ToString("d", CultureInfo.CurrentCulture) : date.ToString("g", CultureInfo.CurrentCulture);
			}
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		private StringFormat TextFormat(HorizontalAlignment horizontal, VerticalAlignment vertical)
		{
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.Trimming = trimming;
			format.Alignment = horizontal == HorizontalAlignment.Center ? StringAlignment.Center
				: horizontal == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
			format.LineAlignment = vertical == VerticalAlignment.Top ? StringAlignment.Near
				: vertical == VerticalAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
			return format;
		}

		private static StringFormat CenteredFormat()
		{
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			return format;
		}

		#endregion
	}
}
