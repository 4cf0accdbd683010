/*
 * Lets a user build a formula by typing and by double-clicking entries in tabbed lists, and
 * evaluates it for a chosen company, folder and date. Keystrokes, clicks and list inserts go to
 * the ExpressionTextManager first. syncTextBoxToExpressionTextManager then repaints the
 * RichTextBox from the manager's text, items and caret. The folder, variable and macro lists
 * double as lookup tables: ReplaceIDs(true) swaps item names for the IDs held in the lists'
 * sub-items before text is read out or evaluated, and ReplaceIDs(false) swaps them back. CompanyId
 * must be set before ID-bearing text is loaded, because those lists are filled per company.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Calmelix.Log;

namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Dialog that edits one formula through an ExpressionTextManager, which owns the text, the
	/// typed items and the caret; the RichTextBox only mirrors it and is repainted by
	/// syncTextBoxToExpressionTextManager.
	/// </summary>
	public class ExpressionEditorForm : System.Windows.Forms.Form
	{
		#region Members
		private System.Windows.Forms.ColumnHeader colh_Bill_Direction;
		private System.Windows.Forms.ColumnHeader colh_Territory;
		private System.Windows.Forms.ColumnHeader colh_Natural_Bill_Type;
		private System.Windows.Forms.ListView lstv_NBT;
		private System.Windows.Forms.ColumnHeader colh_Measure_Unit;
		private System.Windows.Forms.TabPage tabp_NBT;
		private System.Windows.Forms.ColumnHeader colh_FunctionName;
		private System.Windows.Forms.ColumnHeader colh_Parameters;
		private System.Windows.Forms.ColumnHeader colh_Description;
		private System.Windows.Forms.TabPage tabp_BIF;
		private System.Windows.Forms.ListView lstv_BIF;
		private System.Windows.Forms.ListBox lst_BillStatuses;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView lstv_UDF;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.TabPage tabp_UDF;
		private System.Windows.Forms.TabPage tabp_PRO;
		private System.Windows.Forms.ListView lstv_PRO;
		private System.Windows.Forms.ColumnHeader colh_ProjectName;
		private System.Windows.Forms.TabPage tabp_TERREX;
		private System.Windows.Forms.TabPage tabp_CASE;
		private System.Windows.Forms.ListView lstv_TERREX;
		private System.Windows.Forms.ColumnHeader colh_TerritoryExpression;
		private System.Windows.Forms.ListView lstv_CASE;
		private System.Windows.Forms.ColumnHeader colh_CaseComponent;
		private System.Windows.Forms.ColumnHeader colh_TerritoryExpressionDescription;
		private System.Windows.Forms.TabControl tab_Items;
		private System.Windows.Forms.RichTextBox richTextBox_Expression;
		private System.Windows.Forms.TextBox txt_Description;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCnacel;
		private System.Windows.Forms.Button buttonEvaluate;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxResult;
		private CSGridComboBox	comboBoxCompany;
		private CSGridComboBox	comboBoxProject;
		private System.Windows.Forms.DateTimePicker dateTimePickerTerritory;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelResult;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemCopy;
		private System.Windows.Forms.MenuItem menuItemPaste;

		/// <summary>
		/// Null until the first CompanyId assignment; the setter relies on that null to force the
		/// first load.
		/// </summary>
		object  companyId;
		private System.Windows.Forms.TextBox textBoxCoherencyName;
		private System.Windows.Forms.Label labelCoherencyName;
		private System.Windows.Forms.Label labelCoherency;
		private System.Windows.Forms.Label labelDescription;

		private System.ComponentModel.Container components = null;

		#endregion

		#region Properties

		/// <summary>
		/// Setting a company reloads the folder, variable and macro lists, which ReplaceIDs(false)
		/// reads to turn stored IDs back into names, so it has to be set before any ID-bearing
		/// expression is loaded.
		/// </summary>
		public object CompanyId
		{
			get {
				return companyId;
			}
			set {
				// Reloads only when the value actually changes; the first assignment always loads.
				if (companyId == null || !companyId.Equals(value) ) {
					companyId = value;

					// These three lists are the lookup tables that ReplaceIDs scans, so reloading
					// them changes which stored IDs can be turned back into names.
					listFiller.LoadProjects(lstv_PRO, CompanyId);
					listFiller.LoadNaturalBillTypes(lstv_NBT, CompanyId);
					listFiller.LoadUDFs(lstv_UDF, CompanyId);
					// The combo filters are built with Convert.ToInt32, so a null company filters
					// on COMPANY_ID = 0.
					comboBoxCompany.BindComboDatasource(DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", "COMPANY_ID = " + Convert.ToInt32(CompanyId), false);
					comboBoxProject.BindComboDatasource(DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", "COMPANY_ID = " + Convert.ToInt32(CompanyId), false);
					// Selects the given company in the evaluation combo, whose value
					// buttonEvaluate_Click passes on.
					comboBoxCompany.SelectedValue = companyId;
					// Once a company is given, evaluation is locked to it.
					comboBoxCompany.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Write-only; preselects the folder that buttonEvaluate_Click passes to the evaluation.
		/// </summary>
		public object ProjectId
		{
			set {
				comboBoxProject.SelectedValue = value;
			}
		}

		/// <summary>
		/// Backs the getter; stays zero until a stored expression is assigned.
		/// </summary>
		int natural_Expression_ID = 0;
		public int Natural_Expression_ID
		{
			get { return natural_Expression_ID; }

			set {
				natural_Expression_ID = value;
				// Zero means no stored expression and leaves the editor untouched.
				if (value != 0) {
					ExpressionTextManager expressionTextManager2 = new ExpressionTextManager();
					string srcExpressionName		=	"";
					string srcExpressionDescription	=	"";
					string expressionEditorData		=	"";
					// This local hides the field of the same name, so the CompanyId assignment
					// below sets the loaded company through the property and its reload.
					object companyId;

					// Fills in the name, editor data, description and company of the stored
					// expression with the given ID.
					listFiller.LoadExpression(value, out srcExpressionName, out expressionEditorData, out srcExpressionDescription, out companyId);

					// Must run before ReplaceIDs below so the lists hold this company's items.
					CompanyId = companyId;
					txt_Description.Text = srcExpressionDescription;

					// Mode 2 parses plain formula text; mode 1 parses editor data, which carries
					// IDs that are then swapped back to names.
					if (expressionEditorData == "") {
						expressionTextManager = null;
						expressionTextManager = new ExpressionTextManager(srcExpressionName, 2);
					}
					else {
						expressionTextManager = null;
						expressionTextManager = new ExpressionTextManager(expressionEditorData, 1);
						ReplaceIDs(false);
					}

					syncTextBoxToExpressionTextManager();

					// Loading is not a user edit, so the change flag is cleared after the text is
					// rebuilt.
					richTextBox_Expression.Modified = false;
				}
			}
		}

		public string ExpressionName
		{
			get { return textBoxCoherencyName.Text; }
			set { textBoxCoherencyName.Text = value; }
		}

		/// <summary>
		/// True when either the description or the formula text has changed since its flag was last
		/// cleared.
		/// </summary>
		public bool Modified
		{
			get { return (txt_Description.Modified || richTextBox_Expression.Modified); }
		}

		/// <summary>
		/// Returns the formula with IDs in place of names, then restores the names for display;
		/// reading it also clears the text box's change flag.
		/// </summary>
		public string ExpressionText
		{
			get {
				string strTxtRepr = "";

				// Must stay paired with the ReplaceIDs(false) below, or the editor keeps showing
				// IDs.
				ReplaceIDs(true);

				// Read while the items hold IDs, so the returned text carries IDs, and macros as
				// $ID$.
				strTxtRepr = this.expressionTextManager.expressionText;

				ReplaceIDs(false);

				richTextBox_Expression.Modified = false;

				return strTxtRepr;
			}

			set {
				expressionTextManager = null;
				// Plain text is parsed in mode 2; ReplaceIDs(false) then turns any IDs it holds
				// back into names, using whatever the current company's lists contain.
				expressionTextManager = new ExpressionTextManager(value, 2);

				ReplaceIDs(false);

				syncTextBoxToExpressionTextManager();
			}
		}

		/// <summary>
		/// Same ID round trip as ExpressionText, but serialised as editor data, so item types and
		/// IDs survive a reload.
		/// </summary>
		public string ExpressionEditorData
		{
			get {
				string expressionEditorData;
				ReplaceIDs(true);

				// GetXML serialises the manager while the IDs are in place, which is the form that
				// mode 1 parses back in the setter.
				expressionEditorData = expressionTextManager.GetXML();

				ReplaceIDs(false);

				return expressionEditorData;
			}

			set {
				expressionTextManager = null;
				// Replacing the manager discards the old items, caret and selection along with the
				// text.
				expressionTextManager = new ExpressionTextManager(value, 1);

				ReplaceIDs(false);
				syncTextBoxToExpressionTextManager();
			}
		}

		public string Description
		{
			get { return txt_Description.Text; }

			set { txt_Description.Text = value; }
		}


		#endregion

		#region Members

		/// <summary>
		/// Replaced wholesale by the ExpressionText, ExpressionEditorData and Natural_Expression_ID
		/// setters, so handlers and ReplaceIDs must always go through this field rather than keep a
		/// reference.
		/// </summary>
		private ExpressionTextManager expressionTextManager = new ExpressionTextManager();
		private ListViewFillerHelper listFiller = new ListViewFillerHelper();

		#endregion


		#region Constructors

		public ExpressionEditorForm()
		{
			InitializeComponent();

			// The designer's sample statuses are replaced with the ones from the data pool.
			lst_BillStatuses.Items.Clear();
			// Statuses come from the first table of the pool's data set, one entry per row's
			// BILL_STATUS value.
			foreach (DataRow row in DataPool.Instance.BillStatii.Tables[0].Rows) {
				lst_BillStatuses.Items.Add(row["BILL_STATUS"].ToString());
			}

			// Built-in functions are not filtered by company, so they load once here rather than
			// in the CompanyId setter.
			listFiller.LoadBIFs(lstv_BIF);
			// Overwrites the designer placeholder text with the manager's empty expression.
			syncTextBoxToExpressionTextManager();

			// Unfiltered until CompanyId narrows the lists.
			comboBoxCompany.BindComboDatasource(DataPool.Instance.Companies, "COMPANY_NAME", "COMPANY_ID", string.Empty, false);
			comboBoxProject.BindComboDatasource(DataPool.Instance.GetProjects("ALL_PROJECTS"), "PROJECT_NAME", "PROJECT_ID", string.Empty, false);

			// The date passed to the evaluation; it defaults to today.
			dateTimePickerTerritory.Value = DateTime.Today;

			Settings.Instance.CustomizeControl(this, false);
			DoubleBuffered = true;
		}

		#endregion


		#region Cleanup

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion



		/// <summary>
		/// In the variable list only three columns are shown, yet each row carries a fourth
		/// sub-item that lstv_NBT_DoubleClick and ReplaceIDs read as its ID. Each condition row
		/// carries "1" or "2" in its second sub-item, which lstv_CASE_DoubleClick switches on. The
		/// first column of each range row is the text inserted for it. The expression box is capped
		/// at 4000 characters.
		/// </summary>
		private void InitializeComponent()
		{
            ListViewItem listViewItem294 = new ListViewItem(new string[] {
            "Bevételek",
            "HUF",
            "Év",
            "10"}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            ListViewItem listViewItem295 = new ListViewItem(new string[] {
            "Évfolyamlétszám",
            "Fo",
            "Év",
            "11"}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            ListViewItem listViewItem296 = new ListViewItem(new string[] {
            "Tandíj",
            "HUF / Fo",
            "Év",
            "12"}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            ListViewItem listViewItem297 = new ListViewItem(new string[] {
            "YYYY",
            "A bal oldali változó tartománydátum évének első változójára utal (ua. mint YYYY:01:01)"}, -1);
            ListViewItem listViewItem298 = new ListViewItem(new string[] {
            "YYYY+1",
            "A bal oldali változó tartománydátuma után egy évvel következő év első változójára utal " +
                "(ua. mint YYYY+1:01:01)"}, -1);
            ListViewItem listViewItem299 = new ListViewItem(new string[] {
            "YYYY-1",
            "Az aktuálisan számolt bal oldali változó tartománydátuma előtti év januárjának első" +
                " napján lévő változóra utal. (ua. mint YYYY-1:01:01)"}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            ListViewItem listViewItem300 = new ListViewItem(new string[] {
            "YYYY:MM",
            "A bal oldali változó tartománydátum évének és hónapjának első napi változójára utal" +
                ". (ua. mint YYYY:MM:01)"}, -1);
            ListViewItem listViewItem301 = new ListViewItem(new string[] {
            "YYYY:MM+1",
            "Az aktuálisan számolt bal oldali változó tartománydátumához képest egy hónappal kés" +
                "őbbi változóra utal."}, -1);
            ListViewItem listViewItem302 = new ListViewItem(new string[] {
            "YYYY:MM-1",
            "Az aktuálisan számolt bal oldali változó tartománydátumához képest egy hónappal kor" +
                "ábbi változóra utal."}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            ListViewItem listViewItem303 = new ListViewItem(new string[] {
            "YYYY:MM:DD",
            "Az aktuálisan számolt bal oldali változó tartománydátumának napján lévő változóra ut" +
                "al."}, -1);
            ListViewItem listViewItem304 = new ListViewItem(new string[] {
            "YYYY:MM:DD+1",
            "Az éppen aktuálisan számolt bal oldali változó dátumához képest a követő napi válto" +
                "zóra utal."}, -1);
            ListViewItem listViewItem305 = new ListViewItem(new string[] {
            "YYYY:MM:DD-1",
            "Az éppen aktuálisan számolt bal oldali változó dátumához képest az előző napi válto" +
                "zóra utal."}, -1);
            ListViewItem listViewItem306 = new ListViewItem(new string[] {
            "YYYY:12:01",
            "Az éppen aktuálisan számolt bal oldali változó dátuma által meghatározott év decem" +
                "berének első napjára utal."}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            ListViewItem listViewItem307 = new ListViewItem(new string[] {
            "case when then else end",
            "1"}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            ListViewItem listViewItem308 = new ListViewItem(new string[] {
            "when then",
            "2"}, -1, SystemColors.WindowText, SystemColors.Window, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))));
            this.tab_Items = new System.Windows.Forms.TabControl();
            this.tabp_NBT = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.lst_BillStatuses = new System.Windows.Forms.ListBox();
            this.lstv_NBT = new System.Windows.Forms.ListView();
            this.colh_Natural_Bill_Type = new System.Windows.Forms.ColumnHeader();
            this.colh_Measure_Unit = new System.Windows.Forms.ColumnHeader();
            this.colh_Territory = new System.Windows.Forms.ColumnHeader();
            this.colh_Bill_Direction = new System.Windows.Forms.ColumnHeader();
            this.tabp_TERREX = new System.Windows.Forms.TabPage();
            this.lstv_TERREX = new System.Windows.Forms.ListView();
            this.colh_TerritoryExpression = new System.Windows.Forms.ColumnHeader();
            this.colh_TerritoryExpressionDescription = new System.Windows.Forms.ColumnHeader();
            this.tabp_PRO = new System.Windows.Forms.TabPage();
            this.lstv_PRO = new System.Windows.Forms.ListView();
            this.colh_ProjectName = new System.Windows.Forms.ColumnHeader();
            this.tabp_UDF = new System.Windows.Forms.TabPage();
            this.lstv_UDF = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.tabp_CASE = new System.Windows.Forms.TabPage();
            this.lstv_CASE = new System.Windows.Forms.ListView();
            this.colh_CaseComponent = new System.Windows.Forms.ColumnHeader();
            this.tabp_BIF = new System.Windows.Forms.TabPage();
            this.lstv_BIF = new System.Windows.Forms.ListView();
            this.colh_FunctionName = new System.Windows.Forms.ColumnHeader();
            this.colh_Parameters = new System.Windows.Forms.ColumnHeader();
            this.colh_Description = new System.Windows.Forms.ColumnHeader();
            this.richTextBox_Expression = new System.Windows.Forms.RichTextBox();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemCopy = new System.Windows.Forms.MenuItem();
            this.menuItemPaste = new System.Windows.Forms.MenuItem();
            this.txt_Description = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCnacel = new System.Windows.Forms.Button();
            this.buttonEvaluate = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelResult = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelCompany = new System.Windows.Forms.Label();
            this.dateTimePickerTerritory = new System.Windows.Forms.DateTimePicker();
            this.comboBoxProject = new Calmelix.Core.Controls.CSGridComboBox();
            this.textBoxResult = new System.Windows.Forms.TextBox();
            this.comboBoxCompany = new Calmelix.Core.Controls.CSGridComboBox();
            this.textBoxCoherencyName = new System.Windows.Forms.TextBox();
            this.labelCoherencyName = new System.Windows.Forms.Label();
            this.labelCoherency = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.tab_Items.SuspendLayout();
            this.tabp_NBT.SuspendLayout();
            this.tabp_TERREX.SuspendLayout();
            this.tabp_PRO.SuspendLayout();
            this.tabp_UDF.SuspendLayout();
            this.tabp_CASE.SuspendLayout();
            this.tabp_BIF.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab_Items
            // 
            this.tab_Items.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.tab_Items.Controls.Add(this.tabp_NBT);
            this.tab_Items.Controls.Add(this.tabp_TERREX);
            this.tab_Items.Controls.Add(this.tabp_PRO);
            this.tab_Items.Controls.Add(this.tabp_UDF);
            this.tab_Items.Controls.Add(this.tabp_CASE);
            this.tab_Items.Controls.Add(this.tabp_BIF);
            this.tab_Items.Location = new System.Drawing.Point(4, 272);
            this.tab_Items.Name = "tab_Items";
            this.tab_Items.SelectedIndex = 0;
            this.tab_Items.Size = new System.Drawing.Size(856, 304);
            this.tab_Items.TabIndex = 8;
            // 
            // tabp_NBT
            // 
            this.tabp_NBT.Controls.Add(this.label1);
            this.tabp_NBT.Controls.Add(this.lst_BillStatuses);
            this.tabp_NBT.Controls.Add(this.lstv_NBT);
            this.tabp_NBT.Location = new System.Drawing.Point(4, 22);
            this.tabp_NBT.Name = "tabp_NBT";
            this.tabp_NBT.Size = new System.Drawing.Size(848, 278);
            this.tabp_NBT.TabIndex = 0;
            this.tabp_NBT.Text = "Változó";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(696, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "Változó Státuszok";
            // 
            // lst_BillStatuses
            // 
            this.lst_BillStatuses.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.lst_BillStatuses.Items.AddRange(new object[] {
            "OK",
            "SZLA",
            "TERV"});
            this.lst_BillStatuses.Location = new System.Drawing.Point(696, 32);
            this.lst_BillStatuses.Name = "lst_BillStatuses";
            this.lst_BillStatuses.Size = new System.Drawing.Size(144, 238);
            this.lst_BillStatuses.TabIndex = 8;
            this.lst_BillStatuses.DoubleClick += new System.EventHandler(this.lst_BillStatuses_DoubleClick);
            // 
            // lstv_NBT
            // 
            this.lstv_NBT.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.lstv_NBT.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colh_Natural_Bill_Type,
            this.colh_Measure_Unit,
            this.colh_Territory});
            this.lstv_NBT.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem294,
            listViewItem295,
            listViewItem296});
            this.lstv_NBT.Location = new System.Drawing.Point(0, 8);
            this.lstv_NBT.Name = "lstv_NBT";
            this.lstv_NBT.Size = new System.Drawing.Size(688, 264);
            this.lstv_NBT.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstv_NBT.TabIndex = 7;
            this.lstv_NBT.View = System.Windows.Forms.View.Details;
            this.lstv_NBT.DoubleClick += new System.EventHandler(this.lstv_NBT_DoubleClick);
            // 
            // colh_Natural_Bill_Type
            // 
            this.colh_Natural_Bill_Type.Text = "Variable Type";
            this.colh_Natural_Bill_Type.Width = 250;
            // 
            // colh_Measure_Unit
            // 
            this.colh_Measure_Unit.Text = "Measure Unit";
            this.colh_Measure_Unit.Width = 100;
            // 
            // colh_Territory
            // 
            this.colh_Territory.Text = "Teritorry";
            this.colh_Territory.Width = 100;
            // 
            // colh_Bill_Direction
            // 
            this.colh_Bill_Direction.Text = "Credit / Debit";
            this.colh_Bill_Direction.Width = 100;
            // 
            // tabp_TERREX
            // 
            this.tabp_TERREX.Controls.Add(this.lstv_TERREX);
            this.tabp_TERREX.Location = new System.Drawing.Point(4, 22);
            this.tabp_TERREX.Name = "tabp_TERREX";
            this.tabp_TERREX.Size = new System.Drawing.Size(848, 278);
            this.tabp_TERREX.TabIndex = 4;
            this.tabp_TERREX.Text = "Tartomány kifejezés";
            // 
            // lstv_TERREX
            // 
            this.lstv_TERREX.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.lstv_TERREX.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colh_TerritoryExpression,
            this.colh_TerritoryExpressionDescription});
            this.lstv_TERREX.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem297,
            listViewItem298,
            listViewItem299,
            listViewItem300,
            listViewItem301,
            listViewItem302,
            listViewItem303,
            listViewItem304,
            listViewItem305,
            listViewItem306});
            this.lstv_TERREX.Location = new System.Drawing.Point(8, 7);
            this.lstv_TERREX.Name = "lstv_TERREX";
            this.lstv_TERREX.Size = new System.Drawing.Size(832, 265);
            this.lstv_TERREX.TabIndex = 3;
            this.lstv_TERREX.View = System.Windows.Forms.View.Details;
            this.lstv_TERREX.DoubleClick += new System.EventHandler(this.lstv_TERREX_DoubleClick);
            // 
            // colh_TerritoryExpression
            // 
            this.colh_TerritoryExpression.Text = "Tartomány kifejezés";
            this.colh_TerritoryExpression.Width = 120;
            // 
            // colh_TerritoryExpressionDescription
            // 
            this.colh_TerritoryExpressionDescription.Text = "Leírás";
            this.colh_TerritoryExpressionDescription.Width = 607;
            // 
            // tabp_PRO
            // 
            this.tabp_PRO.Controls.Add(this.lstv_PRO);
            this.tabp_PRO.Location = new System.Drawing.Point(4, 22);
            this.tabp_PRO.Name = "tabp_PRO";
            this.tabp_PRO.Size = new System.Drawing.Size(848, 278);
            this.tabp_PRO.TabIndex = 3;
            this.tabp_PRO.Text = "Folder";
            // 
            // lstv_PRO
            // 
            this.lstv_PRO.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.lstv_PRO.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colh_ProjectName});
            this.lstv_PRO.Location = new System.Drawing.Point(8, 8);
            this.lstv_PRO.Name = "lstv_PRO";
            this.lstv_PRO.Size = new System.Drawing.Size(832, 264);
            this.lstv_PRO.TabIndex = 2;
            this.lstv_PRO.View = System.Windows.Forms.View.Details;
            this.lstv_PRO.DoubleClick += new System.EventHandler(this.lstv_PRO_DoubleClick);
            // 
            // colh_ProjectName
            // 
            this.colh_ProjectName.Text = "Folder";
            this.colh_ProjectName.Width = 723;
            // 
            // tabp_UDF
            // 
            this.tabp_UDF.Controls.Add(this.lstv_UDF);
            this.tabp_UDF.Location = new System.Drawing.Point(4, 22);
            this.tabp_UDF.Name = "tabp_UDF";
            this.tabp_UDF.Size = new System.Drawing.Size(848, 278);
            this.tabp_UDF.TabIndex = 2;
            this.tabp_UDF.Text = "Makró";
            // 
            // lstv_UDF
            // 
            this.lstv_UDF.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.lstv_UDF.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lstv_UDF.Location = new System.Drawing.Point(8, 7);
            this.lstv_UDF.Name = "lstv_UDF";
            this.lstv_UDF.Size = new System.Drawing.Size(832, 265);
            this.lstv_UDF.TabIndex = 1;
            this.lstv_UDF.View = System.Windows.Forms.View.Details;
            this.lstv_UDF.DoubleClick += new System.EventHandler(this.lstv_UDF_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Függvény Neve";
            this.columnHeader1.Width = 161;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Paraméterek";
            this.columnHeader2.Width = 240;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Leírás";
            this.columnHeader3.Width = 329;
            // 
            // tabp_CASE
            // 
            this.tabp_CASE.Controls.Add(this.lstv_CASE);
            this.tabp_CASE.Location = new System.Drawing.Point(4, 22);
            this.tabp_CASE.Name = "tabp_CASE";
            this.tabp_CASE.Size = new System.Drawing.Size(848, 278);
            this.tabp_CASE.TabIndex = 5;
            this.tabp_CASE.Text = "Feltétel";
            // 
            // lstv_CASE
            // 
            this.lstv_CASE.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.lstv_CASE.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colh_CaseComponent});
            this.lstv_CASE.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem307,
            listViewItem308});
            this.lstv_CASE.Location = new System.Drawing.Point(8, 7);
            this.lstv_CASE.Name = "lstv_CASE";
            this.lstv_CASE.Size = new System.Drawing.Size(832, 265);
            this.lstv_CASE.TabIndex = 3;
            this.lstv_CASE.View = System.Windows.Forms.View.Details;
            this.lstv_CASE.DoubleClick += new System.EventHandler(this.lstv_CASE_DoubleClick);
            // 
            // colh_CaseComponent
            // 
            this.colh_CaseComponent.Text = "Feltételes kifejezés komponensei";
            this.colh_CaseComponent.Width = 355;
            // 
            // tabp_BIF
            // 
            this.tabp_BIF.Controls.Add(this.lstv_BIF);
            this.tabp_BIF.Location = new System.Drawing.Point(4, 22);
            this.tabp_BIF.Name = "tabp_BIF";
            this.tabp_BIF.Size = new System.Drawing.Size(848, 278);
            this.tabp_BIF.TabIndex = 1;
            this.tabp_BIF.Text = "Beépített Függvény";
            // 
            // lstv_BIF
            // 
            this.lstv_BIF.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.lstv_BIF.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colh_FunctionName,
            this.colh_Parameters,
            this.colh_Description});
            this.lstv_BIF.Location = new System.Drawing.Point(8, 8);
            this.lstv_BIF.Name = "lstv_BIF";
            this.lstv_BIF.Size = new System.Drawing.Size(832, 264);
            this.lstv_BIF.TabIndex = 0;
            this.lstv_BIF.View = System.Windows.Forms.View.Details;
            this.lstv_BIF.DoubleClick += new System.EventHandler(this.lstv_BuiltInFunctions_DoubleClick);
            // 
            // colh_FunctionName
            // 
            this.colh_FunctionName.Text = "Függvény Neve";
            this.colh_FunctionName.Width = 66;
            // 
            // colh_Parameters
            // 
            this.colh_Parameters.Text = "Paraméterek";
            this.colh_Parameters.Width = 240;
            // 
            // colh_Description
            // 
            this.colh_Description.Text = "Leírás";
            this.colh_Description.Width = 200;
            // 
            // richTextBox_Expression
            // 
            this.richTextBox_Expression.AcceptsTab = true;
            this.richTextBox_Expression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_Expression.ContextMenu = this.contextMenu;
            this.richTextBox_Expression.Location = new System.Drawing.Point(4, 104);
            this.richTextBox_Expression.MaxLength = 4000;
            this.richTextBox_Expression.Name = "richTextBox_Expression";
            this.richTextBox_Expression.Size = new System.Drawing.Size(856, 160);
            this.richTextBox_Expression.TabIndex = 12;
            this.richTextBox_Expression.Text = "richTextBox1";
            this.richTextBox_Expression.WordWrap = false;
            this.richTextBox_Expression.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox_Expression_KeyDown);
            this.richTextBox_Expression.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBox_Expression_MouseDown);
            this.richTextBox_Expression.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.richTextBox_Expression_KeyPress);
            this.richTextBox_Expression.KeyUp += new System.Windows.Forms.KeyEventHandler(this.richTextBox_Expression_KeyUp);
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemCopy,
            this.menuItemPaste});
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Index = 0;
            this.menuItemCopy.Text = "Másolás";
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Index = 1;
            this.menuItemPaste.Text = "Beillesztés";
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // txt_Description
            // 
            this.txt_Description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Description.Location = new System.Drawing.Point(352, 20);
            this.txt_Description.Multiline = true;
            this.txt_Description.Name = "txt_Description";
            this.txt_Description.Size = new System.Drawing.Size(508, 80);
            this.txt_Description.TabIndex = 13;
            this.txt_Description.Text = "";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(700, 644);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 14;
            this.buttonOK.Text = "&OK";
            // 
            // buttonCnacel
            // 
            this.buttonCnacel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCnacel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCnacel.Location = new System.Drawing.Point(784, 644);
            this.buttonCnacel.Name = "buttonCnacel";
            this.buttonCnacel.TabIndex = 15;
            this.buttonCnacel.Text = "&Mégse";
            // 
            // buttonEvaluate
            // 
            this.buttonEvaluate.Location = new System.Drawing.Point(580, 25);
            this.buttonEvaluate.Name = "buttonEvaluate";
            this.buttonEvaluate.TabIndex = 16;
            this.buttonEvaluate.Text = "&Kiértékelés";
            this.buttonEvaluate.Click += new System.EventHandler(this.buttonEvaluate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.labelResult);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.labelCompany);
            this.groupBox1.Controls.Add(this.dateTimePickerTerritory);
            this.groupBox1.Controls.Add(this.comboBoxProject);
            this.groupBox1.Controls.Add(this.textBoxResult);
            this.groupBox1.Controls.Add(this.comboBoxCompany);
            this.groupBox1.Controls.Add(this.buttonEvaluate);
            this.groupBox1.Location = new System.Drawing.Point(4, 580);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(856, 56);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kiértékelés";
            // 
            // labelResult
            // 
            this.labelResult.Location = new System.Drawing.Point(732, 12);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(120, 16);
            this.labelResult.TabIndex = 24;
            this.labelResult.Text = "Eredmény";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(424, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 23;
            this.label3.Text = "Dátum";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(216, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 16);
            this.label2.TabIndex = 22;
            this.label2.Text = "Folder";
            // 
            // labelCompany
            // 
            this.labelCompany.Location = new System.Drawing.Point(8, 12);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(200, 16);
            this.labelCompany.TabIndex = 21;
            this.labelCompany.Text = "Cég";
            // 
            // dateTimePickerTerritory
            // 
            this.dateTimePickerTerritory.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTerritory.Location = new System.Drawing.Point(424, 28);
            this.dateTimePickerTerritory.Name = "dateTimePickerTerritory";
            this.dateTimePickerTerritory.Size = new System.Drawing.Size(88, 20);
            this.dateTimePickerTerritory.TabIndex = 20;
            // 
            // comboBoxProject
            // 
            this.comboBoxProject.DrawMode = DrawMode.OwnerDrawVariable;
            this.comboBoxProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProject.Location = new System.Drawing.Point(216, 28);
            this.comboBoxProject.Name = "comboBoxProject";
            this.comboBoxProject.Size = new System.Drawing.Size(200, 21);
            this.comboBoxProject.TabIndex = 19;
            // 
            // textBoxResult
            // 
            this.textBoxResult.Location = new System.Drawing.Point(732, 28);
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.Size = new System.Drawing.Size(120, 20);
            this.textBoxResult.TabIndex = 18;
            this.textBoxResult.Text = "";
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DrawMode = DrawMode.OwnerDrawVariable;
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.Location = new System.Drawing.Point(8, 28);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(200, 21);
            this.comboBoxCompany.TabIndex = 17;
            // 
            // textBoxCoherencyName
            // 
            this.textBoxCoherencyName.Location = new System.Drawing.Point(4, 20);
            this.textBoxCoherencyName.Name = "textBoxCoherencyName";
            this.textBoxCoherencyName.Size = new System.Drawing.Size(340, 20);
            this.textBoxCoherencyName.TabIndex = 18;
            this.textBoxCoherencyName.Text = "";
            // 
            // labelCoherencyName
            // 
            this.labelCoherencyName.Location = new System.Drawing.Point(3, 4);
            this.labelCoherencyName.Name = "labelCoherencyName";
            this.labelCoherencyName.Size = new System.Drawing.Size(108, 16);
            this.labelCoherencyName.TabIndex = 19;
            this.labelCoherencyName.Text = "Összefüggés Neve";
            // 
            // labelCoherency
            // 
            this.labelCoherency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCoherency.Location = new System.Drawing.Point(3, 91);
            this.labelCoherency.Name = "labelCoherency";
            this.labelCoherency.Size = new System.Drawing.Size(100, 13);
            this.labelCoherency.TabIndex = 20;
            this.labelCoherency.Text = "Összefüggés";
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(353, 4);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(100, 16);
            this.labelDescription.TabIndex = 21;
            this.labelDescription.Text = "Leírás";
            // 
            // ExpressionEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(862, 672);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelCoherency);
            this.Controls.Add(this.labelCoherencyName);
            this.Controls.Add(this.textBoxCoherencyName);
            this.Controls.Add(this.txt_Description);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCnacel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.richTextBox_Expression);
            this.Controls.Add(this.tab_Items);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ExpressionEditorForm";
            this.Text = "Összefüggés Szerkesztő";
            this.tab_Items.ResumeLayout(false);
            this.tabp_NBT.ResumeLayout(false);
            this.tabp_TERREX.ResumeLayout(false);
            this.tabp_PRO.ResumeLayout(false);
            this.tabp_UDF.ResumeLayout(false);
            this.tabp_CASE.ResumeLayout(false);
            this.tabp_BIF.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#region Entry point

		/// <summary>
		/// Lets the dialog run on its own, with an empty expression and no company set.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new ExpressionEditorForm());
		}

		#endregion


		/// <summary>
		/// Repaints the text box from the manager: colours by item type, bolds the current item,
		/// restores the caret or selection and shows the matching item tab.
		/// </summary>
		private void syncTextBoxToExpressionTextManager()
		{
			// Text is rewritten only when it differs, because replacing it drops all formatting.
			if (richTextBox_Expression.Text != expressionTextManager.expressionText) {
				// Forces the bold pass below to run again, since the new text lost the old bold.
				previousCurrentItem  = -1;

				// With HideSelection on and focus moved away, the temporary selections used for
				// colouring below are not drawn.
				richTextBox_Expression.SuspendLayout();
				richTextBox_Expression.HideSelection = true;

				txt_Description.Select();	// Set the focus somewhere else to elliminate the "Selection Insertion BUG" in RichTextBox

				richTextBox_Expression.Text = expressionTextManager.expressionText;

				// Everything is reset to black first, so item types without a case in the switch
				// below, such as function parameters, stay black.
				richTextBox_Expression.SelectionStart = 0;
				richTextBox_Expression.SelectionLength = richTextBox_Expression.Text.Length;
				richTextBox_Expression.SelectionColor = Color.Black;

				for (int i = 0 ; i != expressionTextManager.numberOfItems ; i++) {
					richTextBox_Expression.SelectionStart = expressionTextManager.expressionItems[i].itemStartPosition;
					richTextBox_Expression.SelectionLength = expressionTextManager.expressionItems[i].itemLength;

					switch (expressionTextManager.expressionItems[i].itemType) {
						case "BillStatus":
							richTextBox_Expression.SelectionColor = Color.Green;
							break;

						case "Territory":
							richTextBox_Expression.SelectionColor = Color.Red;
							break;

						case "Project":
							richTextBox_Expression.SelectionColor = Color.Blue;
							break;

						case "case..else..end":
							richTextBox_Expression.SelectionColor = Color.BlueViolet;
							break;

						case "when..then..":
							richTextBox_Expression.SelectionColor = Color.CadetBlue;
							break;

						case "NaturalBillType":
							richTextBox_Expression.SelectionColor = Color.Orange;
							break;
					}
				}
			}

			// Runs when the caret has entered another item or the text was rebuilt; e.g. moving
			// from item 2 to item 5 turns item 2 regular and item 5 bold.
			if (previousCurrentItem != expressionTextManager.currentItem) {
				richTextBox_Expression.SuspendLayout();
				richTextBox_Expression.HideSelection = true;

				txt_Description.Select();	// Set the focus somewhere else to elliminate the "Selection Insertion BUG" in RichTextBox

				// -1 means no item is bold, so there is nothing to reset.
				if (previousCurrentItem != -1) {
					richTextBox_Expression.SelectionStart = expressionTextManager.expressionItems[previousCurrentItem].itemStartPosition;
					richTextBox_Expression.SelectionLength = expressionTextManager.expressionItems[previousCurrentItem].itemLength;

					// The font is built from the box's own family and size, so only the style
					// changes.
					richTextBox_Expression.SelectionFont = new System.Drawing.Font(richTextBox_Expression.Font.FontFamily, richTextBox_Expression.Font.Size, FontStyle.Regular);
				}

				previousCurrentItem = expressionTextManager.currentItem;

				if (previousCurrentItem != -1) {
					richTextBox_Expression.SelectionStart = expressionTextManager.expressionItems[previousCurrentItem].itemStartPosition;
					richTextBox_Expression.SelectionLength = expressionTextManager.expressionItems[previousCurrentItem].itemLength;

					richTextBox_Expression.SelectionFont = new System.Drawing.Font(richTextBox_Expression.Font.FontFamily, richTextBox_Expression.Font.Size, FontStyle.Bold);

					// Items that start inside the current item's span are nested in it; they are
					// set back to regular so only the outer item shows bold.
					for (int i = previousCurrentItem + 1 ; i < expressionTextManager.numberOfItems ; i++) {
						// Example: with the current item starting at 10 with length 20, any later
						// item starting before 30 is turned back to regular.
						if (expressionTextManager.expressionItems[i].itemStartPosition < expressionTextManager.expressionItems[previousCurrentItem].itemStartPosition + expressionTextManager.expressionItems[previousCurrentItem].itemLength) {
							richTextBox_Expression.SelectionStart = expressionTextManager.expressionItems[i].itemStartPosition;
							richTextBox_Expression.SelectionLength = expressionTextManager.expressionItems[i].itemLength;
							richTextBox_Expression.SelectionFont = new System.Drawing.Font(richTextBox_Expression.Font.FontFamily, richTextBox_Expression.Font.Size, FontStyle.Regular);
						}
					}
				}
			}

			// With no selection the manager's caret is used; otherwise its selection is mirrored.
			if (expressionTextManager.selectionLength == 0) {
				// The caret is placed last, after all the temporary selections used for
				// formatting.
				richTextBox_Expression.SelectionStart = expressionTextManager.currentPosition;
				richTextBox_Expression.SelectionLength = 0;
			}
			else {
				richTextBox_Expression.SelectionStart = expressionTextManager.selectionStart;
				richTextBox_Expression.SelectionLength = expressionTextManager.selectionLength;
			}

			// The rule at the manager's caret decides both whether the lists show and which tab
			// opens.
			string currentEditRule = expressionTextManager.GetCurrentEditRule();
			// Item lists are hidden wherever nothing may be inserted.
			if (currentEditRule == "NoEdit" || currentEditRule == "FreeEditNoInsert" || (currentEditRule == "ReplaceSameItem" && expressionTextManager.GetItemTypeToReplace() == "")) {
				tab_Items.Visible = false;
			}
			else {
				tab_Items.Visible = true;
			}

			// Tab indexes follow the order the pages are added: variable 0, range 1, folder 2,
			// macro 3, condition 4, built-in 5.
			if (expressionTextManager.GetItemTypeToReplace() != "" && currentEditRule == "ReplaceSameItem") {
				// Any other type, such as a function parameter, leaves the selected tab as it was.
				switch (expressionTextManager.GetItemTypeToReplace()) {
					case "Project":
						tab_Items.SelectedIndex = 2;
						break;

					case "Territory":
						tab_Items.SelectedIndex = 1;
						break;

					case "NaturalBillType":
					case "LeftNaturalBillReference":
					case "RightNaturalBillReference":
					case "BillStatus":
						tab_Items.SelectedIndex = 0;
						break;

					case "UserDefinedFunction":
						tab_Items.SelectedIndex = 3;
						break;

					case "BuiltInFunction":
						tab_Items.SelectedIndex = 5;
						break;
				}
			}

			// Focus returns to the box here, undoing the move to txt_Description above, and
			// HideSelection is turned off so the caret or selection shows again.
			richTextBox_Expression.ResumeLayout();
			richTextBox_Expression.HideSelection = false;
			richTextBox_Expression.Select();
			richTextBox_Expression.Refresh();
		}


		/// <summary>
		/// Every typed character goes through the manager, which decides whether the edit is
		/// allowed.
		/// </summary>
		private void richTextBox_Expression_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The manager applies the character at its own caret; the sync that follows then
			// overwrites the box's text and caret.
			expressionTextManager.InsertChar(e.KeyChar);
			syncTextBoxToExpressionTextManager();

			// Codes 3 and 22 are Ctrl+C and Ctrl+V; they pass on to the text box, and everything
			// else is consumed so the box cannot edit its text on its own.
			if (Convert.ToInt32(e.KeyChar) != 3 && Convert.ToInt32(e.KeyChar) != 22) {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Only Right, Left and Delete are routed through the manager here; Up and Down are picked
		/// up on KeyUp.
		/// </summary>
		private void richTextBox_Expression_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Matched by key name; any other key is left to the text box or reaches KeyPress as a
			// character.
			switch (e.KeyCode.ToString()) {
				case "Right":
					expressionTextManager.MoveRight();
					syncTextBoxToExpressionTextManager();
					// Handled stops the box from moving its own caret, which would then drift from
					// the manager's.
					e.Handled = true;
					break;

				case "Left":
					expressionTextManager.MoveLeft();
					syncTextBoxToExpressionTextManager();
					e.Handled = true;
					break;

				case "Delete":
					expressionTextManager.DeleteChar();
					syncTextBoxToExpressionTextManager();
					e.Handled = true;
					break;
			}
		}

		private void lstv_NBT_DoubleClick(object sender, System.EventArgs e)
		{
			// Records which template was inserted, so the status slot is added only for a
			// left-hand reference.
			string itemType = "";

			// Inside an existing reference only the variable name is swapped; the fourth sub-item
			// holds its ID.
			if (expressionTextManager.GetCurrentEditRule() == "ReplaceSameItem") {
				// Replaces the item at the caret with the chosen variable; the returned handle is
				// not needed here.
				expressionTextManager.InsertItem(lstv_NBT.SelectedItems[0].Text, "NaturalBillType", Convert.ToInt32(lstv_NBT.SelectedItems[0].SubItems[3].Text), "NoEdit");
			}
			else {
				int leftNBT_Handle;

				// At position 0 a left-hand reference with an extra bracket for the status and a
				// trailing '=' is built; elsewhere a right-hand reference without a status.
				if (expressionTextManager.selectionStart == 0) {
					// Example: with "Tandíj" (6 letters) inserted at 0, the text becomes
					// <"Tandíj"[][][]>= and the moves below land at 2 for the name, 10 for the
					// folder, 12 for the range and 14 for the status.
					leftNBT_Handle = expressionTextManager.InsertItem("<\"\"[][][]>=", "LeftNaturalBillReference", 0, "FreeEdit");
					itemType = "LeftNaturalBillReference";
				}
				else {
					// Convert.ToInt32(null) is 0, so the template carries no ID and keeps its text
					// through ReplaceIDs.
					leftNBT_Handle = expressionTextManager.InsertItem("<\"\"[][]>", "RightNaturalBillReference", Convert.ToInt32(null), "FreeEdit");
					itemType = "RightNaturalBillReference";
				}

				// -1 means the manager refused the insert.
				if (leftNBT_Handle != -1) {
					// +2 steps over '<"' into the quotes.
					expressionTextManager.MoveTo(expressionTextManager.currentPosition + 2);
					expressionTextManager.InsertItem(lstv_NBT.SelectedItems[0].Text, "NaturalBillType", Convert.ToInt32(lstv_NBT.SelectedItems[0].SubItems[3].Text), "NoEdit");
					// Skips the name, its closing quote and the '[' to land in the folder slot.
					expressionTextManager.MoveTo(expressionTextManager.currentPosition + 2 + lstv_NBT.SelectedItems[0].Text.Length);

					// The folder and range slots start empty; these typed items give them
					// something to replace later.
					expressionTextManager.InsertItem("", "Project", Convert.ToInt32(null), "NoEdit");

					// +2 steps over '][' into the next bracket.
					expressionTextManager.MoveTo(expressionTextManager.currentPosition + 2);
					expressionTextManager.InsertItem("", "Territory", Convert.ToInt32(null), "FreeEditNoInsert");

					if (itemType == "LeftNaturalBillReference") {
						expressionTextManager.MoveTo(expressionTextManager.currentPosition + 2);
						expressionTextManager.InsertItem("", "BillStatus", Convert.ToInt32(null), "NoEdit");
					}

					// Later double-clicks on this reference only replace its parts instead of
					// nesting a new reference.
					expressionTextManager.SetItemsEditRule(leftNBT_Handle, "ReplaceSameItem");
				}
			}

			// Runs on both branches, and also when the manager refused the insert.
			syncTextBoxToExpressionTextManager();
		}


		/// <summary>
		/// Inserts the name, a parenthesised list and one editable placeholder per parameter; e.g.
		/// "x,y" gives two parameters, the list "(,)" and then "x" and "y" inside it.
		/// </summary>
		private void InsertFunction(string p_functionName, string p_parameterList, bool p_builtIn, bool p_variableParameterList, int p_Function_ID)
		{
			// Parameters are the commas plus one, so an empty list still yields one empty
			// parameter.
			int numberOfParameters = 1;
			string typeName = "BuiltInFunction";

			string tmpParameterList = "";

			// The copy keeps the parameter names for splitting, while tmpParameterList collects
			// only the commas for the placeholder list.
			string tmpParameterList_1 = string.Copy(p_parameterList);

			for (int i = 0 ; i != p_parameterList.Length ; i++) {
				char ch = p_parameterList[i];

				// Each comma counts even with nothing around it, so "x,,y" gives three parameters
				// with an empty middle one.
				if (ch == Convert.ToChar(",")) {
					numberOfParameters++;
					tmpParameterList += ",";
				}
			}

			// A trailing comma lets IndexOf find an end for the last parameter too.
			tmpParameterList_1 += ",";

			if (!p_builtIn) {
				typeName = "UserDefinedFunction";
			}

			// The name carries the function ID, so ReplaceIDs(true) saves a macro as $ID$, while a
			// built-in, given ID 0, keeps its name.
			expressionTextManager.InsertItem(p_functionName, typeName, p_Function_ID, "NoEdit");
			expressionTextManager.MoveTo(expressionTextManager.currentPosition + p_functionName.Length);

			if (numberOfParameters != 0) {
				expressionTextManager.InsertItem("(" + tmpParameterList + ")", "FunctionParameterList", 0, "FreeEdit");
			}
			// Steps over "(" into the list.
			expressionTextManager.MoveTo(expressionTextManager.currentPosition + 1);
			int startIndex = 0;

			for (int i = 0; i != numberOfParameters; i ++) {
				int iEnd;

				// Trace for "x,y": the split text is "x,y,", so the first pass takes 0 to 1,
				// giving "x", and moves on by 2; the second takes 2 to 3, giving "y".
				iEnd = tmpParameterList_1.IndexOf(",", startIndex);

				expressionTextManager.InsertItem(tmpParameterList_1.Substring(startIndex, iEnd - startIndex), "FunctionParameter", Convert.ToInt32(null), "FreeEdit");
				// Skips the parameter text and its comma.
				expressionTextManager.MoveTo(expressionTextManager.currentPosition + (iEnd - startIndex) + 1);

				startIndex = iEnd + 1;
			}
		}

		private void lstv_BuiltInFunctions_DoubleClick(object sender, System.EventArgs e)
		{
			this.InsertFunction(lstv_BIF.SelectedItems[0].Text, lstv_BIF.SelectedItems[0].SubItems[1].Text, true, true, 0);
			expressionTextManager.MoveRight();
			expressionTextManager.MoveRight();
			syncTextBoxToExpressionTextManager();
		}

		private void lstv_UDF_DoubleClick(object sender, System.EventArgs e)
		{
			//insert the function and parameter names
			this.InsertFunction(lstv_UDF.SelectedItems[0].Text, lstv_UDF.SelectedItems[0].SubItems[1].Text, false, true, Convert.ToInt32(lstv_UDF.SelectedItems[0].SubItems[3].Text));
			expressionTextManager.MoveRight();
			expressionTextManager.MoveRight();
			syncTextBoxToExpressionTextManager();
		}

		private void lstv_TERREX_DoubleClick(object sender, System.EventArgs e)
		{
			// In free text the range needs its own brackets; inside a reference slot they already
			// exist.
			if (expressionTextManager.GetCurrentEditRule() == "FreeEdit") {
				// Ranges carry ID 0, so text such as YYYY:MM-1 is saved exactly as inserted.
				expressionTextManager.InsertItem("[" + lstv_TERREX.SelectedItems[0].Text + "]", "Territory", Convert.ToInt32(null), "FreeEditNoInsert");
			}
			else {
				expressionTextManager.InsertItem(lstv_TERREX.SelectedItems[0].Text, "Territory", Convert.ToInt32(null), "FreeEditNoInsert");
			}

			syncTextBoxToExpressionTextManager();
		}

		private void lstv_PRO_DoubleClick(object sender, System.EventArgs e)
		{
			// Leading spaces are trimmed here and in ReplaceIDs so both produce the same name; the
			// second sub-item holds the ID.
			expressionTextManager.InsertItem(lstv_PRO.SelectedItems[0].Text.TrimStart(' '), "Project", Convert.ToInt32(lstv_PRO.SelectedItems[0].SubItems[1].Text), "NoEdit");
			syncTextBoxToExpressionTextManager();
		}

		private void lstv_CASE_DoubleClick(object sender, System.EventArgs e)
		{
			int handle = 0;

			// The second sub-item of the clicked row picks the template; any value other than "1"
			// or "2" inserts nothing but still resyncs.
			switch (lstv_CASE.SelectedItems[0].SubItems[1].Text) {
				case "1":
					//insert case
					expressionTextManager.InsertItem("case  else  end", "case..else..end", Convert.ToInt32(null), "FreeEdit");
					// handle is the start of "case  else  end"; after both inserts below the text
					// reads "case when feltétel then kifejezés else  end", so handle + 39 is just
					// after "else ".
					handle = expressionTextManager.currentPosition;

					// +5 moves past "case " into the gap before "else".
					expressionTextManager.MoveTo(expressionTextManager.currentPosition + 5);

					//insert 1st when..then..
					expressionTextManager.InsertItem("when  then ", "when..then..", Convert.ToInt32(null), "FreeEdit");

					// +5 moves past "when " into the double space before "then".
					expressionTextManager.MoveTo(expressionTextManager.currentPosition + 5);
					expressionTextManager.InsertItem("feltétel", "WhenCondition", Convert.ToInt32(null), "FreeEdit");

					// 8 letters of "feltétel" plus 6 for " then " land after "then ".
					expressionTextManager.MoveTo(expressionTextManager.currentPosition + 14);
					expressionTextManager.InsertItem("kifejezés", "ThenExpression", Convert.ToInt32(null), "FreeEdit");

					//insert 2nd when..then..
					expressionTextManager.MoveTo(handle + 39);
					expressionTextManager.InsertItem("kifejezés", "ThenExpression", Convert.ToInt32(null), "FreeEdit");
					break;

				case "2":
					//insert when..then..
					handle = expressionTextManager.InsertItem("when  then ", "when..then..", Convert.ToInt32(null), "FreeEdit");

					if (handle != -1) {
						expressionTextManager.MoveTo(expressionTextManager.currentPosition + 5);
						expressionTextManager.InsertItem("feltétel", "WhenCondition", Convert.ToInt32(null), "FreeEdit");

						expressionTextManager.MoveTo(expressionTextManager.currentPosition + 14);
						expressionTextManager.InsertItem("kifejezés", "ThenExpression", Convert.ToInt32(null), "FreeEdit");
					}
					break;
			}
			syncTextBoxToExpressionTextManager();
		}

		private void lst_BillStatuses_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on empty space leaves no selection, so nothing is inserted.
			if (lst_BillStatuses.SelectedItem == null) {
				return;
			}
			// Status names are saved as text, because the item ID is 0.
			expressionTextManager.InsertItem(lst_BillStatuses.SelectedItem.ToString(), "BillStatus", Convert.ToInt32(null), "NoEdit");
			syncTextBoxToExpressionTextManager();
		}

		private void richTextBox_Expression_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only single clicks resync the caret; the box has already placed it, and the manager
			// follows.
			if (e.Clicks == 1) {
				// Clearing both selections makes the sync take its caret branch, so a single click
				// always ends with no selection.
				expressionTextManager.selectionLength = 0;
				richTextBox_Expression.SelectionLength = 0;
				expressionTextManager.MoveTo(richTextBox_Expression.SelectionStart);
				syncTextBoxToExpressionTextManager();
			}
		}

		/// <summary>
		/// true writes each item's ID in place of its text, macros as $ID$; false puts the list
		/// names back for items whose ID is found in the loaded lists.
		/// </summary>
		public void ReplaceIDs(bool b_toID)
		{
			// Example: a folder item with ID 7 shown as "Budget" becomes "7", and a macro with ID
			// 42 becomes "$42$". On the way back each item is matched against the lists; the last
			// matching row wins, and an unmatched item keeps its ID text.
			if (b_toID) {
				for (int j = 0; j != expressionTextManager.numberOfItems; j ++) {
					// Items with ID 0, such as templates, ranges and parameters, keep their text
					// both ways.
					if (expressionTextManager.expressionItems[j].itemID != 0) {
						if (expressionTextManager.expressionItems[j].itemType == "UserDefinedFunction") {
							expressionTextManager.ChangeItemText(j, "$" + expressionTextManager.expressionItems[j].itemID + "$");
						}
						else {
							expressionTextManager.ChangeItemText(j, expressionTextManager.expressionItems[j].itemID.ToString());
						}
					}
				}
			}
			else {
				for (int j = 0; j != expressionTextManager.numberOfItems; j ++ ) {
					if (expressionTextManager.expressionItems[j].itemID != 0) {
						switch (expressionTextManager.expressionItems[j].itemType) {
							// Variables and macros match on the fourth sub-item and folders on the
							// second, the same columns that the double-click handlers read.
							case "NaturalBillType":
								for (int i = 0; i != lstv_NBT.Items.Count; i ++)
									if (Convert.ToInt32(lstv_NBT.Items[i].SubItems[3].Text) == expressionTextManager.expressionItems[j].itemID) {
										expressionTextManager.ChangeItemText(j, lstv_NBT.Items[i].SubItems[0].Text);
									}
								break;

							case "Project":
								for (int i = 0; i != lstv_PRO.Items.Count; i ++) {
									if (Convert.ToInt32(lstv_PRO.Items[i].SubItems[1].Text) == expressionTextManager.expressionItems[j].itemID) {
										expressionTextManager.ChangeItemText(j, lstv_PRO.Items[i].SubItems[0].Text.TrimStart(' '));
									}
								}
								break;

							case "UserDefinedFunction":
								for (int i = 0; i != lstv_UDF.Items.Count; i ++) {
									if (Convert.ToInt32(lstv_UDF.Items[i].SubItems[3].Text) == expressionTextManager.expressionItems[j].itemID) {
										expressionTextManager.ChangeItemText(j, lstv_UDF.Items[i].SubItems[0].Text.TrimStart(' '));
									}
								}
								break;
						}
					}
				}
			}
		}

		private void buttonEvaluate_Click(object sender, System.EventArgs e)
		{
			try {
				// Opens a logging job, which the finally block closes.
				Log.Instance.BeginJob("Core-00660542");

				string tmp;
				ReplaceIDs(true);

				// Only the part after the first '=' is evaluated, e.g. "<...>=a+1" gives "a+1";
				// with no '=' IndexOf is -1 and the whole text is used.
				tmp = expressionTextManager.expressionText.Substring(expressionTextManager.expressionText.IndexOf('=') + 1);

				// Names are restored before the evaluation call, so the editor shows names again
				// even if evaluation fails.
				ReplaceIDs(false);

				// Evaluated for the selected folder, date and company; a combo with nothing
				// selected passes a null SelectedValue.
				textBoxResult.Text = Convert.ToString(DataLayer.Instance.EvaluateExpression(tmp, comboBoxProject.SelectedValue, dateTimePickerTerritory.Value, comboBoxCompany.SelectedValue));

			}
			catch (Exception exp) {
				// On failure the exception goes to the log, and the result box keeps its previous
				// text.
				Log.Instance.HandleException(exp);
			}
			finally {
				// Closes the job opened above even when evaluation throws.
				Log.Instance.EndJob();
			}
		}

		private void menuItemCopy_Click(object sender, System.EventArgs e)
		{
			// Editor data keeps item types and IDs for a paste back into this editor; plain text
			// also goes to the system clipboard.
			Settings.Instance.XmlClipboard = ExpressionEditorData;

			// The caret is saved so that the whole-text copy does not leave everything selected.
			int tmpPosition = richTextBox_Expression.SelectionStart;

			richTextBox_Expression.SelectAll();
			richTextBox_Expression.Copy();
			richTextBox_Expression.SelectionLength = 0;
			richTextBox_Expression.SelectionStart = tmpPosition;
		}

		private void menuItemPaste_Click(object sender, System.EventArgs e)
		{
			// Editor data replaces the whole expression rather than inserting at the caret.
			if ( (Settings.Instance.XmlClipboard != null) && (Settings.Instance.XmlClipboard != string.Empty)) {
				// The setter rebuilds the manager, so the pasted expression is parsed in mode 1
				// and its names are restored from the current company's lists.
				ExpressionEditorData = Settings.Instance.XmlClipboard;
			}
			else {
				// Plain text arrives as one untyped free-edit item.
				expressionTextManager.InsertItem(Clipboard.GetText(TextDataFormat.Text), "", 0, "FreeEdit");
				syncTextBoxToExpressionTextManager();
			}

			// Editor data is used for one paste only; later pastes take the system clipboard text.
			Settings.Instance.XmlClipboard = string.Empty;
		}

		/// <summary>
		/// Up and Down move the caret in the box itself, so the manager is synced to it after the
		/// key is released.
		/// </summary>
		private void richTextBox_Expression_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode.ToString()) {
				case "Up":
				case "Down":
					// The same resync as a single mouse click.
					expressionTextManager.selectionLength = 0;
					richTextBox_Expression.SelectionLength = 0;
					expressionTextManager.MoveTo(richTextBox_Expression.SelectionStart);
					syncTextBoxToExpressionTextManager();
					break;
			}
		}

		/// <summary>
		/// Index of the item currently shown in bold; -1 when none.
		/// </summary>
		private int previousCurrentItem;
	}
}
