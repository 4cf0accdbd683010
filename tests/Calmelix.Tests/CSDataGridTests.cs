/*
 * Checks that a CSDataGrid given a DataSet and then a ClientView shows only the columns the view
 * lists, titled and ordered by it. It also checks that typing into one cell's editor and finishing
 * the edit changes just that row of the bound DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Xceed.Grid;
using Xunit;

namespace Calmelix.Tests
{
	public class CSDataGridTests
	{
		/// <summary>
		/// As the settings form loads its bank accounts: the grid gets a DataSet and a ClientView;
		/// the view's columns show with their captions in its order (a column it does not list is
		/// hidden), and a name typed into a row's cell editor reaches the DataSet.
		/// </summary>
		[Fact]
		public void GridShowsTheClientViewColumnsAndARowEditReachesTheDataSet()
		{
			// A new Log or DataPool is made only when its Instance is still null, so running this
			// test after others does not create a second one.
			if (Log.Instance == null)
				new Log();
			if (DataPool.Instance == null)
				new DataPool();
			DataSet dataSet = new DataSet();
			DataTable accounts = dataSet.Tables.Add("bank accounts");
			accounts.Columns.Add("BANK_ACCOUNT_ID", typeof(int));
			accounts.Columns.Add("BANK_ACCOUNT_NAME", typeof(string));
			accounts.Columns.Add("COMPANY_ID", typeof(int));
			accounts.Rows.Add(new object[] { 1, "Main account", 18 });
			accounts.Rows.Add(new object[] { 2, "Savings", 18 });
			// AcceptChanges leaves both rows Unchanged, so the RowState asserts at the end can
			// tell the edited row (Modified) from the untouched one.
			dataSet.AcceptChanges();

			ClientView view = new ClientView();
			view.Type = "CORE";
			view.Name = "Settings";
			// COMPANY_ID gets no ColumnInfo, so the asserts below expect it hidden, with an empty
			// ClientRectangle.
			view.ColumnInfoCollection.Add(new ColumnInfo("BANK_ACCOUNT_NAME", "", "Account", "System.String", 150, 0, 0, "", "", false, true, true, true, false));
			view.ColumnInfoCollection.Add(new ColumnInfo("BANK_ACCOUNT_ID", "", "Number", "System.Int32", 60, 0, 1, "", "", true, true, true, true, false));

			using (Form form = new Form())
			{
				CSDataGrid grid = new CSDataGrid();
				grid.Dock = DockStyle.Fill;
				form.Controls.Add(grid);
				grid.DataSet = dataSet;
				grid.ClientView = view;
				// Showing the form and pumping messages lets the grid lay out before the
				// ClientRectangle checks read it.
				form.Show();
				Application.DoEvents();

				List<string> shown = new List<string>();
				// Inserting at min(VisibleIndex, count) rebuilds the left-to-right order whatever
				// order Columns has. With table order ID (index 1), NAME (index 0), ID goes in at
				// min(1,0)=0, then NAME at 0, which gives NAME, ID.
				foreach (Column column in grid.Columns)
					if (column.Visible)
						shown.Insert(Math.Min(column.VisibleIndex, shown.Count), column.FieldName + "=" + column.Title);
				Assert.Equal(new string[] { "BANK_ACCOUNT_NAME=Account", "BANK_ACCOUNT_ID=Number" }, shown.ToArray());
				Assert.False(grid.Columns["BANK_ACCOUNT_NAME"].ClientRectangle.IsEmpty);
				Assert.True(grid.Columns["COMPANY_ID"].ClientRectangle.IsEmpty);

				// DataRows[1] is the "Savings" row, because nothing is sorted and the rows keep
				// their table order. The final asserts rely on this when they read
				// accounts.Rows[1].
				Xceed.Grid.DataRow row = grid.DataRows[1];
				grid.CurrentRow = row;
				Cell name = row.Cells["BANK_ACCOUNT_NAME"];
				name.EnterEdit();
				TextBox editor = (TextBox)name.CellEditor;
				Assert.Same(grid, editor.Parent);
				editor.Text = "Savings (EUR)";
				grid.FinishEditing();

				Assert.Equal("Savings (EUR)", accounts.Rows[1]["BANK_ACCOUNT_NAME"]);
				Assert.Equal(DataRowState.Modified, accounts.Rows[1].RowState);
				Assert.Equal(DataRowState.Unchanged, accounts.Rows[0].RowState);
			}
		}
	}
}
