using System;
using System.Data;
using System.IO;
using System.Text;

namespace Calmelix.Core
{
	/// <summary>
	/// The CSV "workbook" of the importer: the data file is read with CsvParser, and cells are read
	/// by row and column as in a worksheet, both counted from 1 (with column headings, row 1 is the
	/// first row after them). A cell outside the data reads as null.
	/// </summary>
	public class CEI_CSVHelper
	{
		private DataTable table = new DataTable();

		public CEI_CSVHelper()
		{
		}

		public void LoadWorkbook(string fileName, char delimiter, bool hasColumnHeadings)
		{
			CsvParser.charDelimiter = delimiter;
			using (StreamReader reader = new StreamReader(fileName, Encoding.Default, true))
			{
				table = CsvParser.Parse(reader, hasColumnHeadings);
			}
		}

		public int GetLastRow()
		{
			return table.Rows.Count;
		}

		public object ReadCell(int row, int column)
		{
			if (row < 1 || row > table.Rows.Count || column < 1 || column > table.Columns.Count)
			{
				return null;
			}
			return table.Rows[row - 1][column - 1];
		}
	}
}
