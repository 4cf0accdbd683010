/*
 * A Windows Forms control wraps one CSDataGrid that lists natural expressions, either the
 * expressions of a company or the expressions linked to a project. Mode picks which, and it also
 * turns the grid's insertion row on or off. LoadByCompany or LoadByProject fills the grid and sets
 * clientInfo_, whose DataSource names the table that New, SetDates and the two update methods
 * read, so one of the loads must run before them. Rows are created or edited through a modal
 * ExpressionEditorForm. UpdateOnCompany or UpdateOnProject then sends each added, modified or
 * deleted row to DataLayer one by one, and accepts each row after its call.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Forms;

namespace Calmelix.Modules.Planning.Controls
{
	/// <summary>
	/// Üzleti jelentések listája
	/// </summary>
	public class CSExpressionList : System.Windows.Forms.UserControl
	{
		#region Mode enum
		/// <summary>
		/// Companys has the value zero, so a new control starts in company mode until Mode is
		/// assigned.
		/// </summary>
		public enum Modes 
		{
			Companys = 0,
			Projects = 1
		};
		#endregion

		private Modes mode;
		private object companyId;
		private object projectId;
		/// <summary>
		/// Holds the template of the last load: NATURAL_EXPRESSIONS after LoadByCompany and
		/// PROJECTS_EXPRESSIONS after LoadByProject. Its DataSource is the table name the other
		/// methods look up in the grid's DataSet.
		/// </summary>
		private ClientInfo clientInfo_;
		private Calmelix.Core.Controls.CSDataGrid gridControl;
		
		public string Title
		{
			get
			{ 
				return this.gridControl.TitleRow.Text; 
			}
			set
			{ 
				// Each assignment also restyles the title row with an azure background and a new
				// 10-point bold font in the row's current font family.
				this.gridControl.TitleRow.Text = value; 
				this.gridControl.TitleRow.BackColor = Color.Azure;
				this.gridControl.TitleRow.Font = new Font(this.gridControl.TitleRow.Font.FontFamily.Name, 10, FontStyle.Bold);
			}
		}

		/// <summary>
		/// A megjelenítendő vállalkozás azonosító
		/// </summary>
		public object CompanyId
		{
			set {companyId = value;} 
			get {return companyId;}
		}

		/// <summary>
		/// A megjelenítendő projekt azonosító
		/// </summary>
		public object ProjectId
		{
			set {projectId = value;} 
			get {return projectId;}
		}

		/// <summary>
		/// A megjelenítési és szerkesztési mód beállítása
		/// </summary>
		public Modes Mode
		{
			set 
			{
				this.mode = value;
				// InitializeComponent turns the insertion row on, so it stays on until Mode is
				// assigned. Assigning Companys removes it, and only Projects keeps it.
				this.gridControl.HasInsertionRow = (value == Modes.Projects);
			} 
			get {return this.mode;}
		}

		/// <summary>
		/// A tábla rács referenciája
		/// </summary>
		public Calmelix.Core.Controls.CSDataGrid GridControl
		{
			get {return this.gridControl;}
		}

		/// <summary>
		/// Az osztály konstruktora
		/// </summary>
		public CSExpressionList()
		{
			try
			{
				InitializeComponent();
		
				// This overrides the designer's HasGroupByRow = true.
				this.gridControl.HasGroupByRow = false;
			}
			catch(Exception e)
			{
				// When no MainForm instance exists, the exception is swallowed without being
				// logged, and the control is left as far as initialisation got.
				if(MainForm.Instance != null)
					Log.Instance.HandleException(e);
			}
		}

		/// <summary>
		/// Az erőforrások felszabadítása
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		/// <summary>
		/// A vállalkozáshoz tartozó üzleti jelentések listájának kiolvasása
		/// </summary>
		public void LoadByCompany()
		{
			// A null or DBNull company id makes the call a silent no-op, and the grid keeps
			// whatever it showed before.
			if(companyId != null && companyId != DBNull.Value)
			{
				try
				{
					Log.Instance.BeginJob("Planning-00012080");

					clientInfo_ = ClientInfos.Instance.ClientInfoCollection["NATURAL_EXPRESSIONS"];
				
					// The grid loads its ClientInfo on the shared adapter, whose parameters DataLayer
					// clears first, so the company goes into the Where text as in LoadByProject.
					this.gridControl.FinishEditing();
					this.gridControl.BeginInit();
					// A copy of the template is built with the company id formatted into its Where
					// text. clientInfo_ keeps the unformatted template, so every later load
					// formats from the original text and never from an already filled-in one.
					this.gridControl.ClientInfo = new ClientInfo(clientInfo_.Name, clientInfo_.DataSource, clientInfo_.Select, clientInfo_.Insert,
						clientInfo_.Delete, clientInfo_.Update, string.Format(clientInfo_.Where, this.companyId), clientInfo_.OrderBy, clientInfo_.Export);
					this.gridControl.ClientView = ClientViews.Instance.ClientViewCollection["NATURAL_EXPRESSIONS", "CORE"];
					// Company ids in the grid are shown through a combo of company names taken
					// from DataPool.
					this.gridControl.BindComboDatasource("COMPANY_ID", DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", string.Empty, false);					
					// BeginInit/EndInit bracket the ClientInfo, view and combo changes so the grid
					// applies them together.
					this.gridControl.EndInit();
				}
				catch(Exception e)
				{
					Log.Instance.HandleException(e);
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}

		/// <summary>
		/// A projekthez tartozó üzleti jelentések listájának kiolvasása
		/// </summary>
		public void LoadByProject()
		{
			// Like LoadByCompany, this does nothing when the project id is null or DBNull.
			if(projectId != null && projectId != DBNull.Value)
			{
				try
				{
					Log.Instance.BeginJob("Planning-00013426");
				
					clientInfo_ = ClientInfos.Instance.ClientInfoCollection["NATURAL_EXPRESSIONS"];

					DataSet dataSetExpressions = new DataSet();

					// The company's expressions are read with the company Where, so CompanyId must
					// be set as well as ProjectId. The query text is the select, a space, the data
					// source and the formatted Where, run on the shared DataLayer adapter.
					DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo_.Select + " " + clientInfo_.DataSource + string.Format(clientInfo_.Where, this.companyId);
			
					// The rows go into a table named after the data source. At the grid this table
					// becomes the source for the NATURAL_EXPRESSION_ID combo.
					DataLayer.Instance.DataAdapter.Fill(dataSetExpressions, clientInfo_.DataSource);

					// From here clientInfo_ points at the project template, so New, SetDates and
					// UpdateOnProject use the project table's name.
					clientInfo_ = ClientInfos.Instance.ClientInfoCollection["PROJECTS_EXPRESSIONS"];
					DataSet dataSet = new DataSet();
					// The table gets its columns from the PROJECTS_EXPRESSIONS view before it is
					// filled, so its columns match what the grid's view expects.
					dataSet.Tables.Add(ClientViews.Instance.ClientViewCollection["PROJECTS_EXPRESSIONS", "CORE"].GenerateDataTableSchema(clientInfo_.DataSource));
					// The project id must convert to an int. If it does not, Convert throws, the
					// exception is logged, and the grid is left unchanged.
					DataLayer.Instance.SetViewParam("VP_SEC_PROJECTS_EXPRESSIONS", "PROJECT_ID", Convert.ToInt32(projectId));
					DataLayer.Instance.GetSQLResult(clientInfo_, dataSet.Tables[0]);

					// The text and value arrays are parallel: index 0 shows the "Received/Debit"
					// message for INCOMING and index 1 shows "Issued/Credit" for OUTGOING. Both
					// arrays must keep the same length and order.
					string[] gfBillDirectionColTextToDisplay = new string[2]{Log.Instance.GetClientMessage("Received/Debit"), Log.Instance.GetClientMessage("Issued/Credit")};
					string[] gfBillDirectionColValueToDisplay = new string[2]{"INCOMING", "OUTGOING"};

					// Same pairing for the financial generation column: No→NO,
					// Transaction→TRANSACTION, Invoice→INVOICE.
					string[] gfGenerateFinanscialColTextToDisplay = new string[3]{Log.Instance.GetClientMessage("No"), Log.Instance.GetClientMessage("Transaction"), Log.Instance.GetClientMessage("Invoice")};
					string[] gfGenerateFinanscialColValueToDisplay = new string[3]{"NO", "TRANSACTION", "INVOICE"};

					this.gridControl.FinishEditing();
					this.gridControl.BeginInit();
					this.gridControl.DataSet = dataSet;
					this.gridControl.ClientView = ClientViews.Instance.ClientViewCollection["PROJECTS_EXPRESSIONS", "CORE"];
					this.gridControl.BindComboDatasource("NATURAL_EXPRESSION_ID", dataSetExpressions, "NATURAL_EXPRESSION_NAME", "NATURAL_EXPRESSION_ID", string.Empty, false);
					this.gridControl.BindComboDatasource("GF_COUNTER_PROJECT_ID", DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, true);
					this.gridControl.BindComboDatasource("GF_BILL_STATUS", DataPool.Instance.BillStatii, "BILL_STATUS_NAME", "BILL_STATUS", string.Empty, true);
                    this.gridControl.FillComboDatasource("GF_BILL_DIRECTION", gfBillDirectionColTextToDisplay, gfBillDirectionColValueToDisplay, true);
                    this.gridControl.FillComboDatasource("GF_GENERATE_FINANCIAL", gfGenerateFinanscialColTextToDisplay, gfGenerateFinanscialColValueToDisplay, true);
					this.gridControl.EndInit();
				}
				catch(Exception e)
				{
					Log.Instance.HandleException(e);
				}
				finally
				{
					Log.Instance.EndJob();
				}
			}
		}


		/// <summary>
		/// Új üzleti jelentés rögzítése
		/// </summary>
		public void New()
		{
			try
			{
				// When nothing is loaded, the user gets a notice instead of a new row.
				if(gridControl.DataSet != null)
				{
					DataRow newRow = gridControl.DataSet.Tables[clientInfo_.DataSource].NewRow();
					// Zero fills the id column until the row is saved. UpdateOnCompany writes the
					// id it gets from the insert over it.
					newRow["NATURAL_EXPRESSION_ID"] = 0;
					newRow["NATURAL_EXPRESSION_NAME"] = DBNull.Value;

					ExpressionEditorForm expressionEditorForm = new ExpressionEditorForm();
					expressionEditorForm.CompanyId = this.CompanyId;
					expressionEditorForm.ProjectId = this.ProjectId;

					// The row is built but only attached on OK. A cancelled dialog leaves the
					// table untouched, and the detached row is dropped.
					if(expressionEditorForm.ShowDialog() == DialogResult.OK)
					{
						newRow["NATURAL_EXPRESSION_NAME"] = expressionEditorForm.ExpressionName;
						newRow["DESCRIPTION"] = expressionEditorForm.Description;
						newRow["THE_EXPRESSION"] = expressionEditorForm.ExpressionText;
						newRow["EXPRESSION_EDITOR_DATA"] = expressionEditorForm.ExpressionEditorData;
		
						gridControl.DataSet.Tables[clientInfo_.DataSource].Rows.Add(newRow);
					}
				}
				else
					Log.Instance.NotifyUser("Planning-00015993", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception e)
			{
				Log.Instance.HandleException(e);
			}
		}

		/// <summary>
		/// Üzleti jelentések rögzítése, módosítása, törlése az adatbázisban vállalkozás szintjén
		/// </summary>
		public void UpdateOnCompany()
		{
			try
			{
				this.gridControl.FinishEditing();
				if(this.gridControl.DataSet != null)
				{
					// GetChanges returns null when no row is added, modified or deleted, and then
					// the walk is skipped.
					DataSet dataSetChanged = this.gridControl.DataSet.GetChanges();
					if(dataSetChanged != null)
					{
						object naturalExpressionId;

						// Adatbázis frissítése
						// A copy of the rows is walked, since accepting a deleted row removes it from the
						// table.
						foreach(DataRow row in new System.Collections.ArrayList(this.gridControl.DataSet.Tables[clientInfo_.DataSource].Rows))
						{
							try
							{
								// Rögzítés
								if(row.RowState == DataRowState.Added)
								{
									Log.Instance.BeginJob("Planning-00016739");

									// The variable goes into the insert holding the expression
									// name, and whatever the call leaves in it through ref is
									// stored as the row's id.
									naturalExpressionId = row["NATURAL_EXPRESSION_NAME"];

									DataLayer.Instance.InsertNaturalExpression(
										ref naturalExpressionId,
										row["THE_EXPRESSION"],
										companyId,
										row["EXPRESSION_EDITOR_DATA"],
										row["DESCRIPTION"]);

									row["NATURAL_EXPRESSION_ID"] = naturalExpressionId;
								}
								// Törlés
								else if(row.RowState == DataRowState.Deleted)
								{
									Log.Instance.BeginJob("Planning-00017357");
									// A deleted row's current values cannot be read, so the id
									// comes from its Original version.
									DataLayer.Instance.DeleteNaturalExpression(row["NATURAL_EXPRESSION_ID", DataRowVersion.Original]);
								}
								// Módosítás
								else if(row.RowState == DataRowState.Modified)
								{
									Log.Instance.BeginJob("Planning-00017683");
									DataLayer.Instance.UpdateNaturalExpression(
										row["NATURAL_EXPRESSION_NAME"],
										row["NATURAL_EXPRESSION_ID"],
										row["THE_EXPRESSION"],
										row["EXPRESSION_EDITOR_DATA"],
										row["DESCRIPTION"]);
								}
								// Each row is accepted once its call went through; a row whose call
								// threw keeps its change, which the next save sends again.
								row.AcceptChanges();
							}
							catch(Exception e)
							{
								Log.Instance.HandleException(e);
							}
							finally
							{
								Log.Instance.EndJob();
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				Log.Instance.HandleException(e);
			}
		}

		/// <summary>
		/// Üzleti jelentések frissítését végző metódus projekt szinten
		/// </summary>
		public void UpdateOnProject()
		{
			try
			{
				this.gridControl.FinishEditing();
				if(this.gridControl.DataSet != null)
				{
					DataSet dataSetChanged = this.gridControl.DataSet.GetChanges();
					if(dataSetChanged != null)
					{
						// Adatbázis frissítése
						// A copy of the rows is walked, since accepting a deleted row removes it from the
						// table.
						foreach(DataRow row in new System.Collections.ArrayList(this.gridControl.DataSet.Tables[clientInfo_.DataSource].Rows))
						{
							try
							{
								// Rögzítés
								if(row.RowState == DataRowState.Added)
								{
									Log.Instance.BeginJob("Planning-00018788");
									// An added row only links an expression, by its id, to the
									// project with the dates, evaluation level and GF_ settings.
									// The expression itself is not inserted here.
									DataLayer.Instance.AddExpressionToProject(
										row["NATURAL_EXPRESSION_ID"],
										projectId,
										row["START_DATE"],
										row["END_DATE"],
										row["EVALUATION_LEVEL"],
										row["GF_GENERATE_FINANCIAL"],
										row["GF_COUNTER_PROJECT_ID"],
										row["GF_BILL_STATUS"], 
										row["GF_BILL_DIRECTION"], 
										row["GF_INVOICE_TAX_PERCENT"],
										row["GF_ISSUE_TRANS_DATE_EXPRESSION"],
										row["GF_DUE_DATE_EXPRESSION"], 
										row["GF_PAY_DATE_EXPRESSION"]);
								}
									// Módosítás
								else if(row.RowState == DataRowState.Modified)
								{
									Log.Instance.BeginJob("Planning-00017683");
									// A modified row updates the expression's own text and name
									// first, then its project link. If the second call throws, the
									// row is not accepted, and the next save repeats both calls.
									DataLayer.Instance.UpdateNaturalExpression(
										row["NATURAL_EXPRESSION_NAME"],
										row["NATURAL_EXPRESSION_ID", DataRowVersion.Current],
										row["THE_EXPRESSION"],
										row["EXPRESSION_EDITOR_DATA"],
										row["DESCRIPTION"]);
									// The link is looked up by the Original expression id and
									// given the Current id. A row whose expression was changed in
									// the combo is moved to the new expression rather than
									// duplicated.
									DataLayer.Instance.UpdateExpressionOnProject(
										row["NATURAL_EXPRESSION_ID", DataRowVersion.Original],
										projectId,
										row["START_DATE"],
										row["END_DATE"],
										row["EVALUATION_LEVEL"],
										row["NATURAL_EXPRESSION_ID", DataRowVersion.Current],
										row["GF_GENERATE_FINANCIAL"],
										row["GF_COUNTER_PROJECT_ID"],
										row["GF_BILL_STATUS"], 
										row["GF_BILL_DIRECTION"], 
										row["GF_INVOICE_TAX_PERCENT"],
										row["GF_ISSUE_TRANS_DATE_EXPRESSION"],
										row["GF_DUE_DATE_EXPRESSION"], 
										row["GF_PAY_DATE_EXPRESSION"]);
								}
									// Törlés
								else if(row.RowState == DataRowState.Deleted)
								{
									Log.Instance.BeginJob("Planning-00110126");
									DataLayer.Instance.RemoveExpressionFromProject(
										row["NATURAL_EXPRESSION_ID", DataRowVersion.Original],
										projectId);
								}
								// Each row is accepted once its call went through; a row whose call
								// threw keeps its change, which the next save sends again.
								row.AcceptChanges();
							}
							catch(Exception e)
							{
								Log.Instance.HandleException(e);
							}
							finally
							{
								Log.Instance.EndJob();
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				Log.Instance.HandleException(e);
			}
		}

		public void SetDates(DateTime start, DateTime end)
		{
			try
			{
				if(gridControl.DataSet != null)
				{
					// Every remaining row, added or loaded, gets the same start and end date. The
					// save right after this loop then writes them together with any other pending
					// edits.
					foreach(DataRow row in gridControl.DataSet.Tables[clientInfo_.DataSource].Rows)
					{
						// A deleted row keeps its deletion, which the save sends.
						if(row.RowState == DataRowState.Deleted)
							continue;
						row["START_DATE"] = start;
						row["END_DATE"] = end;
					}
					// The save runs only when a DataSet exists. Its per-row failures are logged
					// inside UpdateOnProject and do not reach this catch.
					this.UpdateOnProject();
				}
			}
			catch(Exception e)
			{
				Log.Instance.HandleException(e);
			}
		}

		public void OpenExpressionEditor()
		{
			try
			{
				ExpressionEditorForm expressionEditorForm = new ExpressionEditorForm();
				expressionEditorForm.CompanyId = this.CompanyId;
				expressionEditorForm.ProjectId = this.ProjectId;

				// Without a current cell the user only gets a notice, and the form built above is
				// not shown.
				if(gridControl.CurrentCell == null) 
					Log.Instance.NotifyUser("Planning-00111108", MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
				{
					// Three cases decide what the editor starts from: no id opens an empty editor
					// (id 0); an id without editor data passes the id; stored editor data is
					// passed as text, and in that case the id is not set.
					if(gridControl.CurrentCell.ParentRow.Cells["NATURAL_EXPRESSION_ID"].Value == DBNull.Value)
						expressionEditorForm.Natural_Expression_ID = 0;
					else if(this.gridControl.CurrentCell.ParentRow.Cells["EXPRESSION_EDITOR_DATA"].Value == DBNull.Value)
						expressionEditorForm.Natural_Expression_ID = Convert.ToInt32(gridControl.CurrentCell.ParentRow.Cells["NATURAL_EXPRESSION_ID"].Value);
					else
						expressionEditorForm.ExpressionEditorData = Convert.ToString(gridControl.CurrentCell.ParentRow.Cells["EXPRESSION_EDITOR_DATA"].Value);

					expressionEditorForm.Description = Convert.ToString(gridControl.CurrentCell.ParentRow.Cells["DESCRIPTION"].Value);
					expressionEditorForm.ExpressionName = Convert.ToString(gridControl.CurrentCell.ParentRow.Cells["NATURAL_EXPRESSION_NAME"].Value);
					
					if(expressionEditorForm.ShowDialog() == DialogResult.OK)
					{
						// Values are written back only if the form reports a change or its editor
						// data differs from the cell's. Convert.ToString turns DBNull into "", so
						// a DBNull cell and an empty result count as equal and nothing is written.
						if(expressionEditorForm.Modified || expressionEditorForm.ExpressionEditorData != Convert.ToString(gridControl.CurrentCell.ParentRow.Cells["EXPRESSION_EDITOR_DATA"].Value))
						{
							// BeginEdit/EndEdit make the four cell changes commit to the row as
							// one edit.
							gridControl.CurrentCell.ParentRow.BeginEdit();
							gridControl.CurrentCell.ParentRow.Cells["NATURAL_EXPRESSION_NAME"].Value = expressionEditorForm.ExpressionName;
							gridControl.CurrentCell.ParentRow.Cells["THE_EXPRESSION"].Value = expressionEditorForm.ExpressionText;
							gridControl.CurrentCell.ParentRow.Cells["EXPRESSION_EDITOR_DATA"].Value = expressionEditorForm.ExpressionEditorData;
							gridControl.CurrentCell.ParentRow.Cells["DESCRIPTION"].Value = expressionEditorForm.Description;
							
							gridControl.CurrentCell.ParentRow.EndEdit();
						}
					}
				}
			}
			catch(Exception e)
			{
				Log.Instance.HandleException(e);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridControl = new Calmelix.Core.Controls.CSDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl
			// 
			this.gridControl.AllowDrop = true;
			this.gridControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridControl.ClientInfo = null;
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.HasGroupByRow = true;
			this.gridControl.HasInsertionRow = true;
			this.gridControl.HasSumRow = true;
			this.gridControl.HasTitleRow = true;
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControl.Size = new System.Drawing.Size(752, 500);
			this.gridControl.TabIndex = 0;
			this.gridControl.RowSelector_DoubleClick += new System.EventHandler(this.gridControl_RowSelector_DoubleClick);
			this.gridControl.InitializingNewDataRow += new Xceed.Grid.InitializingNewDataRowEventHandler(this.gridControl_InitializingNewDataRow);
			// 
			// CSExpressionList
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.gridControl);
			this.Name = "CSExpressionList";
			this.Size = new System.Drawing.Size(752, 500);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Dupla bal gombos kattintásra üzleti jelentés szerkesztő behívása
		/// </summary>
		private void gridControl_RowSelector_DoubleClick(object sender, System.EventArgs e)
		{
			// A double click on a row selector opens the editor for the current row.
			this.OpenExpressionEditor();
		}

		private void gridControl_InitializingNewDataRow(object sender, Xceed.Grid.InitializingNewDataRowEventArgs e)
		{
			try
			{
				// Defaults are only set in project mode, where the insertion row exists. A new
				// link gets evaluation level 1 and runs from today to the same day one year later.
				if(this.mode == Modes.Projects)
				{
					e.DataRow.Cells["EVALUATION_LEVEL"].Value = 1;
					e.DataRow.Cells["START_DATE"].Value = DateTime.Today;
					e.DataRow.Cells["END_DATE"].Value = DateTime.Today.AddYears(1);
				
					// The creator column shows the current employee's name from DataPool. It is
					// for display only and is not passed by UpdateOnProject.
					e.DataRow.Cells["CREATOR_EMPLOYEE_NAME"].Value = DataPool.Instance.QueryCurrentEmployeeProperty("EMPLOYEE_NAME");
				}
			}
			catch(Exception exc)
			{
				Log.Instance.HandleException(exc);
			}
		}

}
}
