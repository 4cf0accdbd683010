/*
 * Lists the current company's macros in a grid and keeps the editor below it on the FUNCTION_BODY
 * of the grid's current row. editedRow records which row the editor text belongs to. KeepBody
 * writes the text back before every move, New, Delete and Save, and ShowBody loads the next row.
 * Save sends each added, changed or deleted row to the DataLayer on its own. When a failure
 * message names a line, the editor jumps to that macro and marks the line.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Modules.Planning.Controls;

namespace Calmelix.Modules.Planning
{
	/// <summary>
	/// The macros of a company: the user functions that the expressions call ($id$ in the stored
	/// expression, the macro list of the expression editor). The list holds name, parameters and
	/// description; the editor under it holds the body of the current macro.
	/// </summary>
	public class MacroManager : TabBase
	{
		private Calmelix.Core.Controls.CSDataGrid gridControlMacros;
		private System.Windows.Forms.Splitter splitter;
		private Calmelix.Modules.Planning.Controls.CSMacroEditor macroEditor;
		private System.Windows.Forms.Label labelPosition;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Requery concatenates Select, DataSource and OrderBy into the query, and DataSource also
		/// names the result table.
		/// </summary>
		private ClientInfo clientInfo = ClientInfos.Instance.ClientInfoCollection["MACRO_MANAGER"];
		/// <summary>
		/// Replaced on every Requery and has no tables before the first one, so New and Save return
		/// early until then.
		/// </summary>
		private DataSet macros = new DataSet();
		/// <summary>
		/// The row whose body the editor shows.
		/// </summary>
		private DataRow editedRow;

		public MacroManager()
		{
			InitializeComponent();

			// Only the list tab is kept, and it takes the window's title.
			RemoveTab(filter);
			RemoveTab(view);
			list.Text = this.Text;

			SetComboBoxFilterCompany();

			AddMethod(Tabs("list"), new EventHandler(FilterChanged), MethodType.FilterChanged);
			AddMethod(Tabs("list"), new EventHandler(Requery), MethodType.Requery);
			AddMethod(Tabs("list"), new EventHandler(Save), MethodType.Save);
			AddMethod(Tabs("list"), new EventHandler(New), MethodType.New);
			AddMethod(Tabs("list"), new EventHandler(Delete), MethodType.Delete);

			SetClientUIProperties("MacroManager", false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// New, Delete and Save call this first, so a pending grid cell edit and the editor text
		/// are in the rows before rows are added, removed or sent.
		/// </summary>
		protected override void FinishEditing()
		{
			gridControlMacros.FinishEditing();
			KeepBody();
		}

		protected override bool OnTabBaseClosing()
		{
			// Unsaved changes are saved on close only when saveOnClosing is set, and closing is
			// never refused.
			if (saveOnClosing && macros.Tables.Count != 0 && DataLayer.IsDataTableChanged(macros.Tables[0]))
				Save(this, new EventArgs());
			return true;
		}

		/// <summary>
		/// The macros of the company chosen in the combo.
		/// </summary>
		private void Requery(object sender, EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Planning-00300100");
				// Cleared before the data set is replaced, so a KeepBody fired while the grid is
				// rebound cannot write the editor text into a row of the old set.
				editedRow = null;
				macroEditor.Text = string.Empty;

				// The COMPANY_ID view parameter is set to the current company before the select
				// runs.
				DataLayer.Instance.SetViewParam("VP_COMPANYS_NATURAL_FUNCTIONS", "COMPANY_ID", Settings.Instance.CurrentCompanyId);
				macros = new DataSet();
				DataTable table = macros.Tables.Add(clientInfo.DataSource);
				DataLayer.Instance.GetSQLResult(clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy, table);

				gridControlMacros.BeginInit();
				gridControlMacros.DataSet = macros;
				gridControlMacros.ClientView = ClientViews.Instance.ClientViewCollection["MACRO_MANAGER", "CORE"];
				gridControlMacros.EndInit();
				// Loads the body of whichever row the grid made current, or disables the editor
				// when there are no rows.
				ShowBody();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
		}

		private void New(object sender, EventArgs e)
		{
			if (macros.Tables.Count == 0)
				return;
			FinishEditing();
			DataRow row = macros.Tables[0].NewRow();
			// Defaults: a client-message name, a single parameter x, and a body that returns x.
			row["USER_FUNCTION_NAME"] = Log.Instance.GetClientMessage("Új makró");
			row["FUNCTION_PARAMETERS"] = "x";
			row["FUNCTION_BODY"] = "BEGIN\n\tRETURN x;\nEND";
			macros.Tables[0].Rows.Add(row);
			// The grid is moved to the new row by its name, and ShowBody then loads its default
			// body.
			gridControlMacros.MoveToIDobj(row["USER_FUNCTION_NAME"], "USER_FUNCTION_NAME");
			ShowBody();
		}

		private void Delete(object sender, EventArgs e)
		{
			FinishEditing();
			gridControlMacros.OnDelete();
			ShowBody();
		}

		/// <summary>
		/// Each changed macro is saved on its own; a body the database cannot compile is shown with
		/// its faulty line selected, and stays unsaved.
		/// </summary>
		private void Save(object sender, EventArgs e)
		{
			if (macros.Tables.Count == 0)
				return;
			FinishEditing();
			// The empty filter and sort, together with these states, yield only new, changed and
			// deleted rows. Deleted rows read FUNCTION_ID from the Original version because their
			// current values cannot be read.
			foreach (DataRow row in macros.Tables[0].Select(string.Empty, string.Empty, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted))
			{
				try
				{
					Log.Instance.BeginJob("Planning-00300200");
					if (row.RowState == DataRowState.Deleted)
						DataLayer.Instance.DeleteNaturalFunction(row["FUNCTION_ID", DataRowVersion.Original]);
					else if (row.RowState == DataRowState.Added)
						row["FUNCTION_ID"] = DataLayer.Instance.InsertNaturalFunction(Settings.Instance.CurrentCompanyId, row["USER_FUNCTION_NAME"],
							row["FUNCTION_PARAMETERS"], row["DESCRIPTION"], row["FUNCTION_BODY"]);
					else
						DataLayer.Instance.UpdateNaturalFunction(row["FUNCTION_ID"], row["USER_FUNCTION_NAME"], row["FUNCTION_PARAMETERS"],
							row["DESCRIPTION"], row["FUNCTION_BODY"]);
					// Rows are accepted one by one after their own call succeeds, so a failed row
					// keeps its state and is sent again on the next Save.
					row.AcceptChanges();
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);
					Match line = Regex.Match(ex.Message, @"line (\d+)");
					if (row.RowState != DataRowState.Deleted && line.Success)
					{
						gridControlMacros.MoveToIDobj(row["USER_FUNCTION_NAME"], "USER_FUNCTION_NAME");
						ShowBody();
						int lineNumber = Convert.ToInt32(line.Groups[1].Value);
						if (lineNumber >= 1 && lineNumber <= macroEditor.Lines.Length)
							macroEditor.ErrorLine(lineNumber);
					}
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}

		/// <summary>
		/// Writes the editor's text into the row it was shown for, when the user changed it.
		/// </summary>
		private void KeepBody()
		{
			// Deleted and detached rows are skipped because their fields cannot be written. The
			// text is compared first, so merely viewing a macro writes nothing to its row.
			if (editedRow != null && editedRow.RowState != DataRowState.Deleted && editedRow.RowState != DataRowState.Detached
				&& Convert.ToString(editedRow["FUNCTION_BODY"]) != macroEditor.Text)
			{
				editedRow["FUNCTION_BODY"] = macroEditor.Text;
			}
		}

		private void ShowBody()
		{
			// Null when the grid has no current row, and the editor is then disabled.
			editedRow = gridControlMacros.CurrentDataRow();
			macroEditor.Enabled = editedRow != null;
			macroEditor.Text = editedRow == null ? string.Empty : Convert.ToString(editedRow["FUNCTION_BODY"]);
		}

		private void gridControlMacros_CurrentRow_Changed(object sender, EventArgs e)
		{
			// KeepBody must run first, while editedRow still points to the row being left. In the
			// other order the edited text would be lost.
			KeepBody();
			ShowBody();
		}

		private void macroEditor_Leave(object sender, EventArgs e)
		{
			KeepBody();
		}

		private void macroEditor_SelectionChanged(object sender, EventArgs e)
		{
			// Skipped while the editor is being filled. The label shows line Y and column X.
			if (!macroEditor.Populating)
			{
				Point position = macroEditor.CursorPosition;
				labelPosition.Text = string.Format(Log.Instance.GetClientMessage("Sor: {0}  Oszlop: {1}"), position.Y, position.X);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroManager));
			this.gridControlMacros = new Calmelix.Core.Controls.CSDataGrid();
			this.splitter = new System.Windows.Forms.Splitter();
			this.macroEditor = new Calmelix.Modules.Planning.Controls.CSMacroEditor();
			this.labelPosition = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridControlMacros)).BeginInit();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.list.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelWindowsButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// list
			// 
			this.list.Controls.Add(this.macroEditor);
			this.list.Controls.Add(this.labelPosition);
			this.list.Controls.Add(this.splitter);
			this.list.Controls.Add(this.gridControlMacros);
			this.list.Size = new System.Drawing.Size(736, 492);
			this.list.Text = "Makró Menedzser";
			// 
			// comboBoxFilter
			// 
			this.comboBoxFilter.Text = "";
			// 
			// gridControlMacros
			// 
			this.gridControlMacros.Dock = System.Windows.Forms.DockStyle.Top;
			this.gridControlMacros.HasGroupByRow = false;
			this.gridControlMacros.HasInsertionRow = false;
			this.gridControlMacros.HasTitleRow = false;
			this.gridControlMacros.Location = new System.Drawing.Point(0, 0);
			this.gridControlMacros.Name = "gridControlMacros";
			this.gridControlMacros.Size = new System.Drawing.Size(736, 200);
			this.gridControlMacros.TabIndex = 0;
			this.gridControlMacros.CurrentRow_Changed += new System.EventHandler(this.gridControlMacros_CurrentRow_Changed);
			// 
			// splitter
			// 
			this.splitter.BackColor = System.Drawing.Color.Gold;
			this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter.Location = new System.Drawing.Point(0, 200);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(736, 4);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// macroEditor
			// 
			this.macroEditor.AcceptsTab = true;
			this.macroEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.macroEditor.Font = new System.Drawing.Font("Courier New", 9.75F);
			this.macroEditor.Location = new System.Drawing.Point(0, 204);
			this.macroEditor.Name = "macroEditor";
			this.macroEditor.Size = new System.Drawing.Size(736, 272);
			this.macroEditor.TabIndex = 2;
			this.macroEditor.WordWrap = false;
			this.macroEditor.Leave += new System.EventHandler(this.macroEditor_Leave);
			this.macroEditor.SelectionChanged += new System.EventHandler(this.macroEditor_SelectionChanged);
			// 
			// labelPosition
			// 
			this.labelPosition.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelPosition.Location = new System.Drawing.Point(0, 476);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.Size = new System.Drawing.Size(736, 16);
			this.labelPosition.TabIndex = 3;
			// 
			// MacroManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(750, 550);
			this.ComboBoxFilter_Visible = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "MacroManager";
			this.Text = "Makró Menedzser";
			((System.ComponentModel.ISupportInitialize)(this.gridControlMacros)).EndInit();
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.list.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panelWindowsButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
