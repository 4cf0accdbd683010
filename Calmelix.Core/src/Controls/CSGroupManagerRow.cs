/*
 * Adds two template variables to the grid's group header rows. TotalSum gives the text of the
 * group's first footer row. DisplayMember gives the label of the grouped key, looked up through a
 * combo box column's data. Any name the base row already resolves keeps the base result.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Xceed.Grid;
using DataRow = System.Data.DataRow;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Summary description for CSGroupManagerRow.
	/// </summary>
	public class CSGroupManagerRow : GroupManagerRow
	{
		public CSGroupManagerRow()
			: base()
		{
			// Constructor
		}

		protected CSGroupManagerRow(CSGroupManagerRow template)
			: base(template)
		{
			// For cloning
		}

		public CSGroupManagerRow(RowSelector rowSelector)
			: base(rowSelector)
		{
			// Constructor
		}

		/// <summary>
		/// The grid clones rows through this override, so copies stay CSGroupManagerRow and keep
		/// the custom variables.
		/// </summary>
		protected override Row CreateInstance()
		{
			return new CSGroupManagerRow(this);
		}

		protected override string GetVariableText(string variableName)
		{
			//if the inherited version didn't resolve it...
			string resolved = base.GetVariableText(variableName);
			// Only an empty base result falls through; unknown names still yield an empty string.
			if (resolved == string.Empty)
			{
				switch (variableName)
				{
					case "TotalSum":
						// Assumes the first footer row is a TextRow that already holds the total
						// text.
						return ((TextRow) base.ParentGroup.FooterRows[0]).Text;
					case "DisplayMember":
						// This checks the exact type, so a subclass of CSGridComboBox falls
						// through to the group title.
						if (this.ParentGrid.Columns[base.ParentGroup.GroupBy].CellEditor.GetType() == typeof(CSGridComboBox))
						{
							CSGridComboBox cbo = (CSGridComboBox) this.ParentGrid.Columns[base.ParentGroup.GroupBy].CellEditor;
							string resolvedSimple = cbo.ValueMember + "=" + base.ParentGroup.Key.ToString();
							string resolvedComplex = cbo.ValueMember + "='" + base.ParentGroup.Key.ToString() + "'";
							try
							{
								DataRow[] dr;
								try
								{
									// The unquoted filter suits numeric keys, for example "ID=5".
									// For a text key such as ABC, "ID=ABC" fails to evaluate, so
									// the quoted form "ID='ABC'" is tried next.
									dr = cbo.dataSet.Tables[0].Select(resolvedSimple);
								}
								catch
								{
									dr = cbo.dataSet.Tables[0].Select(resolvedComplex);
								}
								// If no row matches, dr[0] throws, and the catch returns the
								// filter text (for example "ID=5") as the label.
								return Convert.ToString(dr[0][cbo.DisplayMember]);
							}
							catch
							{
								return resolvedSimple;
							}
						}
						return base.ParentGroup.Title;
				}
				return string.Empty;
			}
			return resolved;
		}		
	}
}
