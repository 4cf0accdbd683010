/*
 * A WinForms control that shows and edits a grid of split percentages for one period, company and
 * salary type, set through the Year, Month, SalaryTypeId and CompanyId properties. LoadMatrix
 * first reads the list of projects that become columns, then builds a select naming one
 * SPLIT_PERCENT_<id> column per project and binds the result to the grid. InitializeMatrix then
 * formats those bound columns, so it must run after LoadMatrix. CalculateSums fills each row's SUM
 * cell and the totals footer, and the swallowCellValueChanged flag keeps those writes from
 * reaching the edit handler. An edit recalculates the sums and writes every split cell of the
 * edited row back through the data layer.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;
namespace Calmelix.Modules.Salary.Controls
{
	/// <summary>
	/// The grid is docked inside a docked panel, and all query input comes from the four period
	/// fields below.
	/// </summary>
	public class CSAccountMatrix : System.Windows.Forms.UserControl
	{
		#region forma elemei
		private System.Windows.Forms.Panel panelMain;
		private Xceed.Grid.ColumnManagerRow columnManagerRow;
		private Xceed.Grid.GridControl gridControlMatrix;
        private Xceed.Grid.ValueRow valueRowSum;
        /// <summary>
        /// This hidden footer row stores, under each SPLIT_PERCENT_ column, that column's
        /// PROJECT_ID, which the edit handler reads to map a cell to its project.
        /// </summary>
        private Xceed.Grid.ValueRow valueRowProjectId;
		private System.ComponentModel.Container components = null;
		#endregion
		#region forma proprietatilor
		/// <summary>
		/// The year and month fields are joined into the first day of the month, so the month must
		/// be 1 to 12 or the DateTime constructors throw.
		/// </summary>
		private int year;
		public int Year 
		{
			get { return year;  }
			set { year = value; }
		}
		private int month;
		public int Month 
		{
			get { return month;  }
			set { month = value; }
		}
		private int salaryTypeId;
		public int SalaryTypeId 
		{
			get { return salaryTypeId;  }
			set { salaryTypeId = value; }
		}
		private int companyId;
		public int CompanyId 
		{
			get { return companyId;  }
			set
            {
                companyId = value;
            }
		}
		#endregion

		#region constructii
		private Xceed.Grid.DataRow dataRowTemplate;
		/// <summary>
		/// The Paint and CellValueChanged handlers are attached to the template, so every data row
		/// the grid creates from it carries them.
		/// </summary>
		public CSAccountMatrix()
		{
			InitializeComponent();
			// initializarea sablonului de linii
			dataRowTemplate = new Xceed.Grid.DataRow(new Calmelix.Core.Controls.CSBoundRowSelector("PROJECT_OBVIOUS_NAME"));
			dataRowTemplate.Paint += new Xceed.Grid.GridPaintEventHandler(dataRowTemplate_Paint);
			dataRowTemplate.CellValueChanged += dataRowTemplate_CellValueChanged;
			// se atribuie sablonul de linii grid-ului
			gridControlMatrix.DataRowTemplate = dataRowTemplate;
			// se ascunde panoul de selectoare de linii
			gridControlMatrix.RowSelectorPane.Width = 150;
			gridControlMatrix.RowSelectorPane.Visible = false;
		}
		#endregion
		#region destroy
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
        #region initializarea matricei
        /// <summary>
        /// This does nothing when LoadMatrix found no accounts, and every column it addresses
        /// exists only after LoadMatrix has bound the matrix.
        /// </summary>
        public void InitializeMatrix()
        {
            if (accounts.Tables["ACCOUNTS"].Rows.Count != 0 ) 
            {
                // ascunde coloana nprojectid
                gridControlMatrix.Columns["N_PROJECT_ID"].Visible = false;
                // se face vizibila coloana cu denumirea
                gridControlMatrix.Columns["PROJECT_OBVIOUS_NAME"].Visible = true;
                // se face protectia ei
                gridControlMatrix.Columns["PROJECT_OBVIOUS_NAME"].ReadOnly = true;
                // se atribuie barva fundalului protejat
                gridControlMatrix.Columns["PROJECT_OBVIOUS_NAME"].BackColor = Calmelix.Core.Settings.Instance.ReadOnlyColor;
                // se atribuie titlul goal setarii de baza
                gridControlMatrix.Columns["PROJECT_OBVIOUS_NAME"].Title = String.Empty;
                // se parcurge lista conturilor
                string columnName;
                foreach (System.Data.DataRow row in accounts.Tables["ACCOUNTS"].Rows) 
                {
                    // For example, PROJECT_ID 7 gives SPLIT_PERCENT_7, the same name LoadMatrix
                    // put in the select, so the lookup finds the bound column.
                    columnName = String.Format("SPLIT_PERCENT_{0}", row["PROJECT_ID"]);
                    // setarea latimei coloanei
                    gridControlMatrix.Columns[columnName].Width = 125;
                    // setarea titlului coloanei
                    gridControlMatrix.Columns[columnName].Title = row["PROJECT_OBVIOUS_NAME"].ToString();
                    // setarea valorilor in randul de jos
                    valueRowProjectId.Cells[columnName].Value = row["PROJECT_ID"];
                }
                // setarea coloanei pentru total
                gridControlMatrix.Columns["SUM"].Width = 125;
                gridControlMatrix.Columns["SUM"].Title = "Total";
                // Using the column count as the index moves SUM after every other column.
                gridControlMatrix.Columns["SUM"].VisibleIndex = gridControlMatrix.Columns.Count;
                // redactarea barvei fundalului si textului randului sumar
                valueRowSum.ReadOnly = true;
                valueRowSum.BackColor = System.Drawing.SystemColors.Control;
                valueRowSum.ForeColor = Calmelix.Core.Settings.Instance.SumColor;
            }
        }
        #endregion
        #region incarcarea matricei
        /// <summary>
        /// The accounts set holds one ACCOUNTS row per matrix column, and the matrix set holds the
        /// MATRIX table the grid binds to.
        /// </summary>
        DataSet accounts = new DataSet();
        DataSet matrix = new DataSet();
        public void LoadMatrix()
        {
            try
            {
                Core.Log.Instance.BeginJob("Salary-00023607");
                // curatirea seturilor de date
                accounts.Clear();
                // Reset drops the MATRIX schema as well as its rows, because the set of
                // SPLIT_PERCENT columns can differ on each load, while accounts keeps its fixed
                // two-column schema and only loses rows.
                matrix.Reset();
                // curatirea grid-ului
                gridControlMatrix.Columns.Clear();
                // se specifica parametri
                Calmelix.Core.DataLayer.Instance.SetViewParam("VP_PA_LIST4PA_BILL_SPLIT", "YEAR.MONTH.__", String.Format("{0}.{1:d2}.01", year, month));
                // With {1:d2} the month is padded, so month 3 becomes 03 in the YEAR.MONTH.__
                // parameter.
                Calmelix.Core.DataLayer.Instance.SetViewParam("VP_PA_LIST4PA_BILL_SPLIT", "SALARY_TYPE_ID", salaryTypeId);
                Calmelix.Core.DataLayer.Instance.SetViewParam("VP_PA_LIST4PA_BILL_SPLIT", "COMPANY_ID", companyId);
                // se emite interogarea pentru trage conturile
                Calmelix.Core.DataLayer.Instance.DataAdapter.SelectCommand.CommandText = @"SELECT PROJECT_ID, PROJECT_OBVIOUS_NAME FROM VP_PA_LIST4PA_BILL_SPLIT ORDER BY PROJECT_ID";
                // se extrag conturile
                Calmelix.Core.DataLayer.Instance.DataAdapter.Fill(accounts, "ACCOUNTS");
                // With no accounts the grid keeps its cleared columns, and CalculateSums is not
                // reached, so swallowCellValueChanged keeps its previous value.
                if (accounts.Tables["ACCOUNTS"].Rows.Count != 0)
                {
                    // se obtine metadatele tabelului ale datelor despre matrice
                    Calmelix.Core.ClientInfo clientInfo = Calmelix.Core.ClientInfos.Instance.ClientInfoCollection["PA_MATRIX"];
                    // se actualizeaza tablica de matrice din ao
                    Calmelix.Core.DataLayer.Instance.RecreatePASplitMatrix(companyId, new DateTime(year, month, 1), salaryTypeId);
                    // se emite interogarea pentru obtinerea tabelului
                    string columns = "N_PROJECT_ID, PROJECT_OBVIOUS_NAME";
                    // For accounts 3 and 5 the list becomes "N_PROJECT_ID, PROJECT_OBVIOUS_NAME,
                    // SPLIT_PERCENT_3, SPLIT_PERCENT_5", which fills the {0} slot of
                    // clientInfo.Select, while the logon id fills the slot in
                    // clientInfo.DataSource.
                    foreach (System.Data.DataRow row in accounts.Tables["ACCOUNTS"].Rows)
                    {
                        columns += String.Format(", SPLIT_PERCENT_{0}", row["PROJECT_ID"]);
                    }
                    Calmelix.Core.DataLayer.Instance.DataAdapter.SelectCommand.CommandText = String.Format(clientInfo.Select, columns) + 
                        String.Format(clientInfo.DataSource, Calmelix.Core.DataLayer.Instance.GetLogonId());
                    Calmelix.Core.DataLayer.Instance.DataAdapter.Fill(matrix, "MATRIX");
                    // se atribuie matricea panoului
                    gridControlMatrix.DataSource = matrix;
                    gridControlMatrix.DataMember = "MATRIX";
                    // The flag starts as true, so this first CalculateSums is also what lets later
                    // edits reach the edit handler.
                    CalculateSums();
                }
            }
            catch(Exception e){Core.Log.Instance.HandleException(e);}
            finally{Core.Log.Instance.EndJob();}
        }
        #endregion
        #region calcularea totalurilor
        /// <summary>
        /// While true, CellValueChanged does nothing, which stops the sum writes from recursing
        /// into another recalculation and save.
        /// </summary>
        bool swallowCellValueChanged = true;
        private void CalculateSums()
        {
            swallowCellValueChanged = true;
            SumVertical();
            SumHorizontal();
            swallowCellValueChanged = false;
        }

        private void SumHorizontal()
        {
            foreach (Xceed.Grid.DataRow dataRow in gridControlMatrix.DataRows)
            {
                double total = 0.0;
                foreach (Cell cell in dataRow.Cells)
                {
                    if (cell.FieldName.IndexOf("SPLIT_PERCENT") != -1)
                    {
                        try
                        {
                            total += Convert.ToDouble(dataRow.Cells[cell.FieldName].Value);
                        }
                        catch { }
                    }
                    // The SUM cell is rewritten after each cell, and the value left after the last
                    // cell is the full row total.
                    dataRow.Cells["SUM"].Value = total;
                }
            }
        }

        /// <summary>
        /// Only SPLIT_PERCENT columns collect a total. The name column gets the label "Total", and
        /// every other column, SUM included, gets 0 in the footer.
        /// </summary>
        private void SumVertical()
        {
            foreach (Column column in gridControlMatrix.Columns)
            {
                double total = 0.0;
                foreach (Xceed.Grid.DataRow dataRow in gridControlMatrix.DataRows)
                {
                    if (column.FieldName.IndexOf("SPLIT_PERCENT") != -1)
                    {
                        try
                        {
                            total += Convert.ToDouble(dataRow.Cells[column.FieldName].Value);
                        }
                        catch { }
                    }
                }
                if (column.FieldName == "PROJECT_OBVIOUS_NAME")
                {
                    valueRowSum.Cells[column.FieldName].Value = "Total";
                }
                else
                {
                    valueRowSum.Cells[column.FieldName].Value = total;
                }
            }
        }

        #endregion
        #region evenimente elemente vizuale
        /// <summary>
        /// The SUM cell colours are set again on each paint of every data row, because they are
        /// styled per cell and not per column.
        /// </summary>
        private void dataRowTemplate_Paint(object sender, Xceed.Grid.GridPaintEventArgs e)
        {
            Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)sender;
            row.Cells["SUM"].BackColor = System.Drawing.SystemColors.Control;
            row.Cells["SUM"].ForeColor = Calmelix.Core.Settings.Instance.SumColor;
        }
        #endregion
        #region evenimente grid
        /// <summary>
        /// CalculateSums runs before the save, and because it sets the flag while it writes sums,
        /// those writes do not fire this handler again.
        /// </summary>
        private void dataRowTemplate_CellValueChanged(object sender, EventArgs e)
        {
            if (!swallowCellValueChanged)
            {
                Xceed.Grid.DataRow dataRow = (Xceed.Grid.DataRow)sender;
                CalculateSums();
                try
                {
                    Core.Log.Instance.BeginJob("Salary-00026898");
                    // se proceseaza linia
                    foreach (Cell cell in dataRow.Cells)
                    {
                        // Every split cell of the row is sent, not only the changed one. Each call
                        // passes the column's project id from the hidden footer row, the row's
                        // N_PROJECT_ID and the cell value, with DBNull sent as 0.
                        if (cell.FieldName.IndexOf("SPLIT_PERCENT") != -1)
                        {
                            // se actualizeaza ao
                            Calmelix.Core.DataLayer.Instance.UpdatePABillSplit(salaryTypeId, new DateTime(year, month, 1),
                                valueRowProjectId.Cells[cell.FieldName].Value,// interesant, merge 
                                dataRow.Cells["N_PROJECT_ID"].Value,          // in felul acest, 
                                (dataRow.Cells[cell.FieldName].Value != System.DBNull.Value ? dataRow.Cells[cell.FieldName].Value : 0));
                                                                              // cind valoarea = null
                        }
                    }
                }
                catch (Exception ex) { Core.Log.Instance.HandleException(ex); }
                finally { Core.Log.Instance.EndJob(); }
            }
        }
        #endregion

        /// <summary>
        /// The word "Total" is drawn into the selector cell of the sums row, using the selector's
        /// own font and paint colour.
        /// </summary>
        private void valueRowSum_RowSelector_Paint(object sender, Xceed.Grid.GridPaintEventArgs e)
        {
            Xceed.Grid.RowSelector rs = (Xceed.Grid.RowSelector)sender;
            using (System.Drawing.SolidBrush foreBrush = new System.Drawing.SolidBrush(rs.GetForeColorToPaint()))
            {
                e.Graphics.DrawString("Total", rs.Font, foreBrush, rs.ClientRectangle);
            }
        }

		/// <summary>
		/// The sums row is added to the footer before the hidden project id row, and the Paint hook
		/// on the sums row selector is attached here.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelMain = new System.Windows.Forms.Panel();
            this.gridControlMatrix = new Xceed.Grid.GridControl();
            this.columnManagerRow = new Xceed.Grid.ColumnManagerRow();
            this.valueRowSum = new Xceed.Grid.ValueRow();
            this.valueRowProjectId = new Xceed.Grid.ValueRow();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueRowSum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueRowProjectId)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.gridControlMatrix);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(640, 480);
            this.panelMain.TabIndex = 0;
            // 
            // gridControlMatrix
            // 
            this.gridControlMatrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlMatrix.FixedHeaderRows.Add(this.columnManagerRow);
            this.gridControlMatrix.FooterRows.Add(this.valueRowSum);
            this.gridControlMatrix.FooterRows.Add(this.valueRowProjectId);
            this.gridControlMatrix.Location = new System.Drawing.Point(0, 0);
            this.gridControlMatrix.Name = "gridControlMatrix";
            this.gridControlMatrix.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.gridControlMatrix.Size = new System.Drawing.Size(640, 480);
            this.gridControlMatrix.TabIndex = 0;
            this.valueRowSum.RowSelector.Paint += new Xceed.Grid.GridPaintEventHandler(this.valueRowSum_RowSelector_Paint);
            this.valueRowProjectId.Visible = false;
            // 
            // CSAccountMatrix
            // 
            this.Controls.Add(this.panelMain);
            this.Name = "CSAccountMatrix";
            this.Size = new System.Drawing.Size(640, 480);
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueRowSum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueRowProjectId)).EndInit();
            this.ResumeLayout(false);

		}

	}
}
