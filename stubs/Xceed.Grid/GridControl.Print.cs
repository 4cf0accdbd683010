// Stands in for the Xceed grid library (outside code): printing and print preview of the rows
// through System.Drawing.Printing.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Xceed.Grid
{
	public partial class GridControl
	{
		/// <summary>Prints the shown columns of all rows (collapsed groups included) on the default printer.</summary>
		public void Print()
		{
			using (PrintDocument document = CreatePrintDocument())
				document.Print();
		}

		/// <summary>Shows the printout in a print preview window.</summary>
		public void PrintPreview()
		{
			using (PrintDocument document = CreatePrintDocument())
			using (PrintPreviewDialog dialog = new PrintPreviewDialog())
			{
				dialog.Document = document;
				dialog.WindowState = FormWindowState.Maximized;
				dialog.ShowDialog(FindForm());
			}
		}

		/// <summary>The document that prints the grid: a caption line per page, then the rows.</summary>
		public PrintDocument CreatePrintDocument()
		{
			EndCellEdit(true);
			PrintDocument document = new PrintDocument();
			document.DocumentName = string.IsNullOrEmpty(Text) ? Name : Text;
			List<Row> rows = null;
			int next = 0;
			document.BeginPrint += delegate
			{
				rows = PrintedRows();
				next = 0;
			};
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				next = PrintPage(e, rows, next);
				e.HasMorePages = next < rows.Count;
			};
			return document;
		}

		private List<Row> PrintedRows()
		{
			EnsureRows();
			List<Row> rows = new List<Row>();
			foreach (Row row in fixedHeaderRows.items)
				if (row.Visible && row is TextRow)
					rows.Add(row);
			foreach (Row row in headerRows.items)
				if (row.Visible && !(row is InsertionRow) && !(row is ColumnManagerRow) && !(row is GroupByRow))
					rows.Add(row);
			if (groupItems.Count > 0)
			{
				foreach (Group g in groupItems)
				{
					foreach (Row row in g.HeaderRows.items)
						if (row.Visible)
							rows.Add(row);
					rows.AddRange(g.dataRows.ConvertAll(delegate(DataRow r) { return (Row)r; }));
					foreach (Row row in g.FooterRows.items)
						if (row.Visible && !(row is InsertionRow))
							rows.Add(row);
				}
			}
			else
				rows.AddRange(dataRowItems.ConvertAll(delegate(DataRow r) { return (Row)r; }));
			foreach (Row row in footerRows.items)
				if (row.Visible && !(row is InsertionRow))
					rows.Add(row);
			foreach (Row row in fixedFooterRows.items)
				if (row.Visible && !(row is InsertionRow) && !(row is ColumnManagerRow))
					rows.Add(row);
			return rows;
		}

		private int PrintPage(PrintPageEventArgs e, List<Row> rows, int next)
		{
			Graphics g = e.Graphics;
			Rectangle page = e.MarginBounds;
			List<Column> printed = DisplayedColumns;
			int total = 0;
			foreach (Column column in printed)
				total += column.Width;
			float scale = total > page.Width ? (float)page.Width / total : 1f;
			Font font = Font;
			int lineHeight = (int)Math.Ceiling(font.GetHeight(g)) + 4;
			int y = page.Top;

			using (StringFormat format = TextFormat(HorizontalAlignment.Left, VerticalAlignment.Center))
			using (Pen pen = new Pen(Color.Gray))
			{
				// The title rows come first on the first page, then the column captions on every page.
				while (next == 0 && rows.Count > 0 && rows[0] is TextRow && y + lineHeight <= page.Bottom)
				{
					TextRow title = (TextRow)rows[0];
					g.DrawString(title.Text, title.OwnFont ?? font, Brushes.Black, new RectangleF(page.Left, y, total * scale, lineHeight), format);
					y += lineHeight;
					rows.RemoveAt(0);
				}
				float x = page.Left;
				foreach (Column column in printed)
				{
					RectangleF cell = new RectangleF(x, y, column.Width * scale, lineHeight);
					g.FillRectangle(Brushes.Gainsboro, cell);
					g.DrawRectangle(pen, cell.X, cell.Y, cell.Width, cell.Height);
					g.DrawString(column.Title, font, Brushes.Black, cell, format);
					x += cell.Width;
				}
				y += lineHeight;

				while (next < rows.Count && y + lineHeight <= page.Bottom)
				{
					Row row = rows[next++];
					Font rowFont = row.OwnFont ?? font;
					if (row is TextRow || row is GroupManagerRow)
					{
						string text = row is TextRow ? ((TextRow)row).Text : ((GroupManagerRow)row).TitleText;
						RectangleF band = new RectangleF(page.Left, y, total * scale, lineHeight);
						g.DrawString(text, rowFont, Brushes.Black, band, format);
						g.DrawLine(pen, band.Left, band.Bottom, band.Right, band.Bottom);
						y += lineHeight;
						continue;
					}
					CellRow cellRow = row as CellRow;
					if (cellRow == null)
						continue;
					x = page.Left;
					foreach (Column column in printed)
					{
						RectangleF cell = new RectangleF(x, y, column.Width * scale, lineHeight);
						Cell c = FindCell(cellRow, column);
						string text = GetCellText(c);
						g.DrawRectangle(pen, cell.X, cell.Y, cell.Width, cell.Height);
						RectangleF inside = RectangleF.Inflate(cell, -2, 0);
						using (StringFormat cellFormat = TextFormat(c != null && IsNumber(c.Value) ? HorizontalAlignment.Right : HorizontalAlignment.Left, VerticalAlignment.Center))
							g.DrawString(text, rowFont, Brushes.Black, inside, cellFormat);
						x += cell.Width;
					}
					y += lineHeight;
				}
			}
			return next;
		}
	}
}
