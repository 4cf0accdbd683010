// Tests of the planning jobs (008 Calmelix.Modules.Planning) in the started program, each started as
// MainForm starts it, with BillSession's helpers (UI thread, modal windows acted on, dialogs answered).
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Core.Forms;
using Calmelix.Modules.Planning;
using Calmelix.Modules.Planning.Controls;
using Xunit;
using DataRow = System.Data.DataRow;

namespace Calmelix.Tests
{
	[Collection("Calmelix program")]
	public class PlanningFormTests : IDisposable
	{
		public PlanningFormTests(CalmelixProgram program)
		{
			BillSession.Start(program);
		}

		public void Dispose()
		{
			BillSession.Stop();
		}

		private static int VariableType(string name, string territory)
		{
			object id = DataLayer.Instance.InsertNaturalBillType(name, BillSession.Company, "pcs", territory);
			DataPool.Instance.RequeryVariableTypes();
			return Convert.ToInt32(id);
		}

		/// <summary>Fills the insertion row of a grid as the user types into it, and leaves it.</summary>
		private static void Insert(CSDataGrid grid, params object[] fieldValuePairs)
		{
			grid.InsertionRow.BeginEdit();
			for (int i = 0; i < fieldValuePairs.Length; i += 2)
				grid.InsertionRow.Cells[(string)fieldValuePairs[i]].Value = fieldValuePairs[i + 1];
			grid.InsertionRow.EndEdit();
		}

		// Job 42: Tervezés -> Változó Menedzser -> MainForm.StartVariableManager (VariableManager): a variable
		// typed into the list's new row is saved, and the folder's filter lists it again.
		[Fact]
		public void VariableManagerSavesANewVariableThatItsFilterFindsAgain()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int folder = BillSession.NewFolder("Variables " + tag);
				int type = VariableType("Headcount " + tag, "MONTH");
				Filter filter = Filter.New("NATURAL_BILL_FILTER", true);
				filter.FilterName = "Variables " + tag;
				filter.SetListCondition("PROJECT_ID", new ArrayList(new object[] { folder }), new ArrayList(new object[] { "Variables " + tag }), "N");
				filter.IsFavorite = filter.Temporary = true;
				filter.MatchLabels();
				Settings.Instance.SetCurrentFilterID(filter.FilterType, filter.FilterId);

				MainForm.Instance.StartVariableManager();
				VariableManager form = BillSession.Mdi<VariableManager>();
				BillSession.ShowList(form);
				CSDataGrid grid = BillSession.Field<CSDataGrid>(BillSession.Field<CSVariableList>(form, "variableList"), "gridControlOutgoing");
				Insert(grid, "PROJECT_ID", folder, "NATURAL_BILL_TYPE_ID", type, "BILL_DIRECTION", "OUTGOING", "NET_SUM", 12m,
					"FULFILLMENT_DATE", new DateTime(2024, 3, 1));
				form.SaveEvent(form, EventArgs.Empty);

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				DataTable saved = BillSession.Rows("SELECT * FROM V_SEC_NATURAL_BILLS WHERE PROJECT_ID = :1", folder);
				Assert.Single(saved.Rows);
				Assert.Equal(12m, saved.Rows[0]["NET_SUM"]);
				Assert.Equal(Convert.ToDecimal(type), saved.Rows[0]["NATURAL_BILL_TYPE_ID"]);
				BillSession.ShowList(form);
				Assert.Equal(new[] { Convert.ToDecimal(saved.Rows[0]["BILL_ID"]) },
					form.io.dataset.Tables["variables"].Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["BILL_ID"])));

				// Two new filters saved one after the other: the filter box shows the one just saved, also after a
				// Delete answered No.
				form.SelectTab("filter");
				CSFilter editor = BillSession.Field<CSFilter>(form, "variableFilter");
				CSComboBox box = BillSession.Field<CSComboBox>(form, "comboBoxFilter");
				for (int i = 0; i < 2; i++)
				{
					form.NewEvent(form, EventArgs.Empty);
					form.SaveEvent(form, EventArgs.Empty);
					Assert.Equal(editor.Filter.FilterId, Convert.ToInt32(box.SelectedItemID));
				}
				int last = editor.Filter.FilterId;
				BillSession.Answers.Enqueue(DialogResult.Cancel);
				form.DeleteEvent(form, EventArgs.Empty);
				Assert.Equal(new[] { last, last }, new[] { editor.Filter.FilterId, Convert.ToInt32(box.SelectedItemID) });
			});
		}

		/// <summary>The expression editor's text box, clicked at a position as the user clicks into it.</summary>
		private static RichTextBox ClickAt(Form editor, int position)
		{
			RichTextBox box = BillSession.Field<RichTextBox>(editor, "richTextBox_Expression");
			box.SelectionStart = position;
			box.SelectionLength = 0;
			BillSession.Call(editor, "richTextBox_Expression_MouseDown", box, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			return box;
		}

		/// <summary>Clicks behind the text and steps out of the item there (arrow right), then types.</summary>
		private static void TypeAtEnd(Form editor, string text)
		{
			RichTextBox box = ClickAt(editor, BillSession.Field<RichTextBox>(editor, "richTextBox_Expression").TextLength);
			BillSession.Call(editor, "richTextBox_Expression_KeyDown", box, new KeyEventArgs(Keys.Right));
			foreach (char c in text)
				BillSession.Call(editor, "richTextBox_Expression_KeyPress", box, new KeyPressEventArgs(c));
		}

		/// <summary>Double-clicks the item of one of the editor's lists (variables, ranges, ...).</summary>
		private static void Pick(Form editor, string list, string text)
		{
			foreach (ListViewItem item in BillSession.Field<ListView>(editor, list).Items)
				item.Selected = item.Text == text;
			BillSession.Call(editor, list + "_DoubleClick", editor, EventArgs.Empty);
		}

		// Jobs 43, 44, 45: Tervezés -> Összefüggés Menedzser -> MainForm.StartCoherencyManager (CoherencyManager).
		// A new expression is written in ExpressionEditorForm (variables picked from its list, evaluated there),
		// saved for the company, put on a sub-folder with its dates and a transaction to generate; the folder
		// tree's menu evaluates the folder (alone: nothing; with sub-folders: each month once, its transactions
		// made) and copies the folder's expressions with its sub-folders onto another folder.
		[Fact]
		public void CoherencyManagerEvaluatesAndCopiesAFoldersExpressions()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int folder = BillSession.NewFolder("Plan " + tag), sub = BillSession.NewFolder("Shop " + tag, "NORMAL", folder), target = BillSession.NewFolder("Copy " + tag);
				int account = BillSession.NewBankAccount("Bank " + tag, "EUR");
				int price = VariableType("Price " + tag, "PROJECT"), revenue = VariableType("Revenue " + tag, "MONTH");
				object priceId;
				DataLayer.Instance.InsertNaturalBill(out priceId, sub, price, "OUTGOING", DBNull.Value, 7m, new DateTime(2024, 1, 1), DBNull.Value);
				string evaluated = null;
				BillSession.WhenShown[typeof(ExpressionEditorForm)] = editor =>
				{
					ClickAt(editor, 0);
					Pick(editor, "lstv_NBT", "Revenue " + tag);
					ClickAt(editor, BillSession.Field<RichTextBox>(editor, "richTextBox_Expression").Text.IndexOf("\"[") + 4);
					Pick(editor, "lstv_TERREX", "YYYY:MM");
					ClickAt(editor, BillSession.Field<RichTextBox>(editor, "richTextBox_Expression").Text.IndexOf("]>="));
					ListBox statuses = BillSession.Field<ListBox>(editor, "lst_BillStatuses");
					statuses.SelectedItem = "DRAFT";
					BillSession.Call(editor, "lst_BillStatuses_DoubleClick", statuses, EventArgs.Empty);
					TypeAtEnd(editor, "");
					Pick(editor, "lstv_NBT", "Price " + tag);
					TypeAtEnd(editor, " * 3");
					BillSession.Field<TextBox>(editor, "textBoxCoherencyName").Text = "Revenue " + tag;
					BillSession.Field<Button>(editor, "buttonEvaluate").PerformClick();
					evaluated = BillSession.Field<TextBox>(editor, "textBoxResult").Text;
					BillSession.Field<Button>(editor, "buttonOK").PerformClick();
				};

				MainForm.Instance.StartCoherencyManager();
				CoherencyManager form = BillSession.Mdi<CoherencyManager>();
				CSProjectSelector tree = BillSession.Field<CSProjectSelector>(form, "projectSelector");
				tree.SelectedProjectId = sub;
				form.NewEvent(form, EventArgs.Empty);
				BillSession.Check();
				form.SaveEvent(form, EventArgs.Empty);
				Assert.Equal("21", evaluated);
				DataRow expression = BillSession.Rows("SELECT * FROM V_SEC_NATURAL_EXPRESSIONS WHERE NATURAL_EXPRESSION_NAME = :1", "Revenue " + tag).Rows[0];
				Assert.Equal("<\"" + revenue + "\"[][YYYY:MM][DRAFT]>=<\"" + price + "\"[][]> * 3", expression["THE_EXPRESSION"]);

				form.RequeryEvent(form, EventArgs.Empty);
				CSExpressionList onFolder = BillSession.Field<CSExpressionList>(form, "coherencyByProject");
				Insert(onFolder.GridControl, "NATURAL_EXPRESSION_ID", expression["NATURAL_EXPRESSION_ID"], "GF_GENERATE_FINANCIAL", "TRANSACTION",
					"GF_COUNTER_PROJECT_ID", account, "GF_BILL_DIRECTION", "INCOMING", "GF_BILL_STATUS", "OK");
				BillSession.Field<DateTimePicker>(form, "dateTimePickerStart").Value = new DateTime(2024, 1, 1);
				BillSession.Field<DateTimePicker>(form, "dateTimePickerEnd").Value = new DateTime(2024, 3, 31);
				BillSession.Field<Button>(form, "buttonSetDates").PerformClick();
				Assert.Equal(new DateTime(2024, 3, 31), BillSession.Scalar("SELECT END_DATE FROM PROJECTS_EXPRESSIONS WHERE PROJECT_ID = :1", sub));
				// put on the folder a second time, the expression is refused and stays unsaved; once the first
				// is deleted, setting the dates saves it
				Insert(onFolder.GridControl, "NATURAL_EXPRESSION_ID", expression["NATURAL_EXPRESSION_ID"], "GF_GENERATE_FINANCIAL", "TRANSACTION",
					"GF_COUNTER_PROJECT_ID", account, "GF_BILL_DIRECTION", "INCOMING", "GF_BILL_STATUS", "OK");
				form.SaveEvent(form, EventArgs.Empty);
				Assert.Single(BillSession.Dialogs);
				BillSession.Dialogs.Clear();
				onFolder.GridControl.DataTable.Rows[0].Delete();
				BillSession.Field<Button>(form, "buttonSetDates").PerformClick();
				Assert.Equal(new DateTime(2024, 3, 31), BillSession.Scalar("SELECT END_DATE FROM PROJECTS_EXPRESSIONS WHERE PROJECT_ID = :1", sub));

				tree.SelectedProjectId = folder;
				ContextMenu menu = tree.ContextMenu;
				menu.MenuItems[0].PerformClick();
				Assert.Equal(0L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM V_SEC_NATURAL_BILLS WHERE NATURAL_BILL_TYPE_ID = :1", revenue)));
				menu.MenuItems[1].PerformClick();
				menu.MenuItems[1].PerformClick();
				DataTable months = BillSession.Rows("SELECT NET_SUM, BILL_STATUS, PROJECT_ID FROM V_SEC_NATURAL_BILLS WHERE NATURAL_BILL_TYPE_ID = :1 ORDER BY FULFILLMENT_DATE", revenue);
				Assert.Equal(new[] { 21m, 21m, 21m }, months.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["NET_SUM"])));
				Assert.Equal("DRAFT", months.Rows[0]["BILL_STATUS"]);
				Assert.Equal(3L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM V_SEC_TRANSACTIONS WHERE BILL_TITLE = :1 AND PROJECT_ID = :2", "Revenue " + tag, sub)));

				menu.MenuItems[6].PerformClick();
				tree.SelectedProjectId = target;
				menu.MenuItems[6].PerformClick();
				Assert.Null(BillSession.Scalar("SELECT PROJECT_ID FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID = :1", target));
				tree.SelectedProjectId = folder;
				menu.MenuItems[7].PerformClick();
				tree.SelectedProjectId = target;
				menu.MenuItems[7].PerformClick();
				object copy = BillSession.Scalar("SELECT PROJECT_ID FROM V_SEC_PROJECTS WHERE PARENT_LINK_PROJECT_ID = :1", target);
				Assert.Equal(expression["NATURAL_EXPRESSION_ID"], BillSession.Scalar("SELECT NATURAL_EXPRESSION_ID FROM PROJECTS_EXPRESSIONS WHERE PROJECT_ID = :1", copy));
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
			});
		}

		// Jobs 45 and 44: an expression copied from the sub-folder onto its folder ("Összefüggések másolása") sits
		// on both; "Teljes Folder Kiértékelése Alfolderekkel" on the folder, twice, makes one transaction per folder.
		[Fact]
		public void EvaluatingAFolderAndItsSubFolderWithOneExpressionMakesATransactionEach()
		{
			BillSession.Run(() =>
			{
				string tag = BillSession.Tag();
				int folder = BillSession.NewFolder("Rents " + tag), sub = BillSession.NewFolder("Flat " + tag, "NORMAL", folder);
				object expression = "Rent " + tag;
				DataLayer.Instance.InsertNaturalExpression(ref expression, "<\"" + VariableType("Rent " + tag, "MONTH") + "\"[][][]>= 5", BillSession.Company, DBNull.Value, DBNull.Value);
				DataLayer.Instance.AddExpressionToProject(expression, sub, new DateTime(2024, 1, 1), DBNull.Value, 1, "TRANSACTION",
					BillSession.NewBankAccount("Bank " + tag, "EUR"), "OK", "INCOMING", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);

				MainForm.Instance.StartCoherencyManager();
				CSProjectSelector tree = BillSession.Field<CSProjectSelector>(BillSession.Mdi<CoherencyManager>(), "projectSelector");
				tree.SelectedProjectId = sub;
				tree.ContextMenu.MenuItems[6].PerformClick();
				tree.SelectedProjectId = folder;
				tree.ContextMenu.MenuItems[6].PerformClick();
				tree.ContextMenu.MenuItems[1].PerformClick();
				tree.ContextMenu.MenuItems[1].PerformClick();
				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				Assert.Equal(2L, Convert.ToInt64(BillSession.Scalar("SELECT COUNT(*) FROM V_SEC_TRANSACTIONS WHERE BILL_TITLE = :1", "Rent " + tag)));
			});
		}

		// Job 46: Tervezés -> Makró Menedzser -> MainForm.StartMacroManager (MacroManager): a new macro, its body
		// written in CSMacroEditor, is saved and compiled so expressions call it; a faulty body is refused with
		// its line selected in the editor.
		[Fact]
		public void MacroManagerSavesAMacroAndShowsTheFaultyLineOfABody()
		{
			BillSession.Run(() =>
			{
				string name = "Twice " + BillSession.Tag();
				MainForm.Instance.StartMacroManager();
				MacroManager form = BillSession.Mdi<MacroManager>();
				BillSession.ShowList(form);
				CSDataGrid grid = BillSession.Field<CSDataGrid>(form, "gridControlMacros");
				CSMacroEditor editor = BillSession.Field<CSMacroEditor>(form, "macroEditor");
				form.NewEvent(form, EventArgs.Empty);
				((Xceed.Grid.DataRow)grid.CurrentRow).Cells["USER_FUNCTION_NAME"].Value = name;
				editor.Text = "BEGIN\n\tRETURN 2 * x;\nEND";
				form.SaveEvent(form, EventArgs.Empty);

				Assert.True(BillSession.Dialogs.Count == 0, string.Join(" | ", BillSession.Dialogs));
				object id = BillSession.Scalar("SELECT FUNCTION_ID FROM NATURAL_FUNCTIONS WHERE USER_FUNCTION_NAME = :1", name);
				Assert.Equal(43m, Convert.ToDecimal(DataLayer.Instance.EvaluateExpression("$" + id + "$(21) + 1", DBNull.Value, DateTime.Today, DBNull.Value)));

				editor.Text = "BEGIN\n\tRETURN 2 * x;\n\tfoo bar;\nEND";
				form.SaveEvent(form, EventArgs.Empty);
				Assert.Contains(BillSession.Dialogs, d => d.Contains("line 3"));
				Assert.Equal("\tfoo bar;", editor.SelectedText);
				Assert.Equal("BEGIN\n\tRETURN 2 * x;\nEND", BillSession.Scalar("SELECT FUNCTION_BODY FROM NATURAL_FUNCTIONS WHERE FUNCTION_ID = :1", id));
			});
		}
	}
}
