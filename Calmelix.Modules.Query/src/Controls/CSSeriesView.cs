/*
 * Edits one chart series row of the inherited data view. Most controls follow the base class's
 * bindings list, and the constructor fills the fixed choice lists that those bindings select from.
 * Each time the position changes, the two check boxes are set from the row's Y/N flags and
 * CustomizeSeries rebuilds the sum-data and sum-date lists. Which lists it builds depends on the
 * kind of the row's filter, looked up in tableFilters. The filter combo is handled outside the
 * bindings: a user choice writes FILTER_ID, and the manual binding step reads it back. The display
 * button saves the data set, computes the series data for the row's id and opens a chart form for
 * it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Query.Controls
{
	/// <summary>
	/// Editor panel for one chart series row. It binds most fields through the inherited bindings
	/// list, but handles the filter combo, the two check boxes and the filter-dependent sum lists
	/// by hand.
	/// </summary>
	public class CSSeriesView : CSViewBase
	{
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Panel panelSeries;
		private System.Windows.Forms.Label labelSeriesOwner;
		private Calmelix.Core.Controls.CSColorPickerComboBox comboboxSeriesColor;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesLineWidth;
		private System.Windows.Forms.Label labelSeriesLineWidth;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesLineStyle;
		private System.Windows.Forms.Label labelSeriesLineStyle;
		private Calmelix.Core.Controls.CSMaskedTextBox textboxSeriesFactor;
		private System.Windows.Forms.Label labelSeriesFactor;
		private Calmelix.Core.Controls.CSMaskedTextBox textboxSeriesStartValue;
		private System.Windows.Forms.Label labelSerieStartValue;
		private System.Windows.Forms.Label labelSeriesSumDate;
		private System.Windows.Forms.Label labelSeriesTimeScale;
		private System.Windows.Forms.Label labelSeriesSumData;
		private System.Windows.Forms.Label labelFilter;
		private System.Windows.Forms.Label labelSeriesName;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesMarkerShape;
		private System.Windows.Forms.Label labelSeriesMarkerShape;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesGallery;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesFilter;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesSumData;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesTimeScale;
		private Calmelix.Core.Controls.CSComboBox comboboxSeriesSumDate;
		private System.Windows.Forms.Label labelSeriesGallery;
		private System.Windows.Forms.Label labelSeriesColor;
		private Calmelix.Core.Controls.CSCheckBox checkBoxSeriesRollup;
		private Calmelix.Core.Controls.CSCheckBox checkBoxSeriesConnect;
		private Calmelix.Core.Controls.CSCheckBox checkBoxSeriesFavorite;
		private System.Windows.Forms.TextBox textboxSeriesOwner;
		private System.Windows.Forms.Button buttonSeriesFavorites;
		private System.Windows.Forms.Panel panelSeriesRight;
		/// <summary>
		/// Lives inside panelSeriesRight, which InitializeComponent creates hidden.
		/// </summary>
		private Calmelix.Core.Controls.CSEmployeeSelector employeeSelectorSeriesLends;
		private System.Windows.Forms.Button buttonDisplaySeries;

		private System.Windows.Forms.TextBox textBoxSeriesName;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Must hold a FILTER_ID column and the filter kind at column index 2. InitializeNewRow
		/// reads its first row, and CustomizeSeries selects from it by the current row's FILTER_ID.
		/// </summary>
		public System.Data.DataTable tableFilters = null;
		/// <summary>
		/// Holds the list last given to FiltersComboImageItemList, including a null one.
		/// </summary>
		private System.Collections.ArrayList filtersComboImageItemList;

		public CSSeriesView()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// The filter combo draws its item images from the main form's shared filter image
				// list.
				comboboxSeriesFilter.ImageList = Calmelix.Core.MainForm.Instance.imageListFilter;

				// ********************************************************
				// Series
				// ********************************************************
				this.bindings.Add(new Calmelix.Core.BindingMap(this.textBoxSeriesName, "Text", "SERIES_NAME"));
				this.bindings.Add(new Calmelix.Core.BindingMap(this.textboxSeriesOwner, "Text", "CREATOR_EMPLOYEE_NAME"));
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesSumData, "SelectedValue", "SUM_DATA"));
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesSumDate, "SelectedValue", "SUM_DATE"));
				// The first array holds the translated display texts and the second the codes
				// stored in TIME_SCALE. For example, the fourth entry shows the translated quarter
				// text and stores "Q", the default InitializeNewRow gives.
				this.comboboxSeriesTimeScale.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Nap"), Calmelix.Core.Log.Instance.GetClientMessage("Hét"), Calmelix.Core.Log.Instance.GetClientMessage("Hó"),	
																				Calmelix.Core.Log.Instance.GetClientMessage("Negyed év"), Calmelix.Core.Log.Instance.GetClientMessage("Év") },	
																new object[] { "DDD", "WW", "MM", "Q", "YYYY" });
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesTimeScale, "SelectedValue", "TIME_SCALE"));
				// Unlike the time scale, only one array of translated texts is passed here. The
				// SERIES_GALLERY default in InitializeNewRow is one of these same message keys
				// before translation.
				this.comboboxSeriesGallery.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Vonal"), Calmelix.Core.Log.Instance.GetClientMessage("Vonal + terület"), Calmelix.Core.Log.Instance.GetClientMessage("Görbe"),	
																			  Calmelix.Core.Log.Instance.GetClientMessage("Görbe + terület"), Calmelix.Core.Log.Instance.GetClientMessage("Henger"), Calmelix.Core.Log.Instance.GetClientMessage("Lépcső") });	
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesGallery, "SelectedValue", "SERIES_GALLERY"));
				// The SERIES_MARKER default in InitializeNewRow, like the gallery default, is one
				// of these untranslated keys.
				this.comboboxSeriesMarkerShape.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Nincs"), Calmelix.Core.Log.Instance.GetClientMessage("Kör"), Calmelix.Core.Log.Instance.GetClientMessage("Kereszt"),	
																				  Calmelix.Core.Log.Instance.GetClientMessage("Gyémánt"), Calmelix.Core.Log.Instance.GetClientMessage("Víszintes vonal"), Calmelix.Core.Log.Instance.GetClientMessage("Függőleges vonal"),
																				  Calmelix.Core.Log.Instance.GetClientMessage("Háromszög"), Calmelix.Core.Log.Instance.GetClientMessage("Fordított háromszög"), Calmelix.Core.Log.Instance.GetClientMessage("Márvány"),
																				  Calmelix.Core.Log.Instance.GetClientMessage("Négyzet"), Calmelix.Core.Log.Instance.GetClientMessage("X") });	
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesMarkerShape, "SelectedValue", "SERIES_MARKER"));
				// The default SERIES_LINE_STYLE in InitializeNewRow is the first key of this list.
				this.comboboxSeriesLineStyle.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Folytonos vonal"), Calmelix.Core.Log.Instance.GetClientMessage("Szaggatott vonal"), Calmelix.Core.Log.Instance.GetClientMessage("Pont"),	
													Calmelix.Core.Log.Instance.GetClientMessage("Pont vonal"), Calmelix.Core.Log.Instance.GetClientMessage("Pont pont vonal")});	
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesLineStyle, "SelectedValue", "SERIES_LINE_STYLE"));
				// Line widths are limited to the values 1 through 9.
				this.comboboxSeriesLineWidth.FillComboDatasource(new object[] { 1, 2, 3, 4, 5, 6, 7, 8, 9});
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesLineWidth, "SelectedValue", "SERIES_LINE_WIDTH"));
				this.bindings.Add(new Calmelix.Core.BindingMap(this.textboxSeriesStartValue, "Text", "START_VALUE"));
				this.bindings.Add(new Calmelix.Core.BindingMap(this.textboxSeriesFactor, "Text", "SERIES_FACTOR"));
				// The color picker is bound by color name, so SERIES_COLOR holds names such as the
				// "Blue" default.
				this.bindings.Add(new Calmelix.Core.BindingMap(this.comboboxSeriesColor, "SelectedColorName", "SERIES_COLOR"));
				// Both check boxes are bound through DbBoolenValue, which the designer starts at
				// "N". OnPosition_Changed also sets their Checked state directly from the row.
				this.bindings.Add(new Calmelix.Core.BindingMap(this.checkBoxSeriesConnect, "DbBoolenValue", "SERIES_CONNECT"));
				this.bindings.Add(new Calmelix.Core.BindingMap(this.checkBoxSeriesRollup, "DbBoolenValue", "SERIES_ROLLUP"));
				// The handler is attached here rather than in InitializeComponent. It keeps the
				// start value box in step with user clicks, while OnPosition_Changed covers row
				// changes.
				this.checkBoxSeriesRollup.CheckedChanged += new System.EventHandler(this.checkBoxSeriesRollup_CheckedChanged);
				this.buttonDisplaySeries.ImageList = Calmelix.Core.MainForm.Instance.imageListChartManager;
				// This index refers to the chart manager image list assigned above, not to any
				// list set in InitializeComponent.
				this.buttonDisplaySeries.ImageIndex = 2;
			}
			catch (Exception ex)
			{
				// Errors are logged, and a failure in logging itself is swallowed, so the control
				// is still created even if setup or logging fails.
				try
				{
					Calmelix.Core.Log.Instance.HandleException(ex);
				}
				catch
				{
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here; the base class handles its own cleanup
			// afterwards.
			if( disposing )
				if( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Public Properties

		/// <summary>
		/// The setter fills the filter combo with Text as the display member and ItemID as the id.
		/// That ItemID is what comboboxSeriesFilter_SelectionChangeCommitted writes to FILTER_ID
		/// and what OnManualBinding_DataToControl selects by. The list therefore has to be set
		/// before rows are shown, so that the selection can find its item.
		/// </summary>
		public System.Collections.ArrayList FiltersComboImageItemList { 
			get 
			{
				return filtersComboImageItemList;
			}
			set 
			{
				filtersComboImageItemList = value;
				// A null list is stored but leaves the combo's current items untouched.
				if (filtersComboImageItemList != null)
				{
					this.comboboxSeriesFilter.FillComboWithArrayList(filtersComboImageItemList, "Text", "ItemID", null);
				}
			}
		}

		#endregion

		#region CSViewBase overides

		/// <summary>
		/// Fills every column of a freshly added series row with a usable default. For example, a
		/// row with SERIES_ID 7 gets the translated new-series text followed by "7" as its name.
		/// </summary>
		protected override void InitializeNewRow(System.Data.DataRow seriesRow)
		{
			// The series id is appended so that new rows get distinct default names.
			seriesRow["SERIES_NAME"]  = Calmelix.Core.Log.Instance.GetClientMessage("Új görbe ") + seriesRow["SERIES_ID"].ToString();
			// A new row defaults to the first loaded filter, so tableFilters must be set and
			// non-empty before a row is added.
			seriesRow["FILTER_ID"]  = this.tableFilters.Rows[0]["FILTER_ID"];
			// Both the creator and the user are the impersonated employee. The creator name stays
			// empty because the owner box only displays CREATOR_EMPLOYEE_NAME.
			seriesRow["CREATOR_EMPLOYEE_ID"]  = Calmelix.Core.Settings.Instance.ImpersonatedEmployeeId;
			seriesRow["USER_EMPLOYEE_ID"]  = Calmelix.Core.Settings.Instance.ImpersonatedEmployeeId;
			seriesRow["CREATOR_EMPLOYEE_NAME"]  = "";
			// The defaults here must be values the bound combos can show. "Q", for example, must
			// be one of the codes given to the time scale list.
			seriesRow["TIME_SCALE"]  = "Q";
			// NET_SUM and ISSUE_DATE are codes of the financial bill lists in CustomizeSeries. For
			// other filter kinds, CustomizeSeries falls back to the first entry when a code is
			// missing.
			seriesRow["SUM_DATA"]  = "NET_SUM";
			seriesRow["SUM_DATE"]  = "ISSUE_DATE";
			// The start value starts empty because rollup starts as "N", which leaves the start
			// value box disabled.
			seriesRow["START_VALUE"]  = DBNull.Value;
			// A factor of 1 is the starting value of the series' multiplier box.
			seriesRow["SERIES_FACTOR"]  = 1;
			seriesRow["SERIES_GALLERY"]  = "Görbe";
			seriesRow["SERIES_COLOR"]  = "Blue";
			seriesRow["SERIES_MARKER"]  = "Márvány";
			seriesRow["SERIES_LINE_STYLE"]  = "Folytonos vonal";
			seriesRow["SERIES_LINE_WIDTH"]  = "1";
			seriesRow["SERIES_ROLLUP"]  = "N";
			seriesRow["SERIES_CONNECT"]  = "N";
		}

		#region Edit commands

		/// <summary>
		/// Copy is overridden with an empty body, so the command does nothing in this view.
		/// </summary>
		public override void Copy(Object sender, EventArgs e)
		{
		} // Copy

		/// <summary>
		/// Position -1 means the view has no current row; in that case nothing is removed and no
		/// refresh runs.
		/// </summary>
		public override void Delete(Object sender, EventArgs e)
		{
			if (this.BindingContext[dataview].Position != -1)
			{
				// The position handler is detached while the row is removed so it does not react
				// to the intermediate position. It is then reattached and called once explicitly
				// for the final position.
				this.BindingContext[dataview].PositionChanged -= new System.EventHandler(base.Position_Changed);
				this.BindingContext[dataview].RemoveAt(this.BindingContext[dataview].Position);
				this.BindingContext[dataview].PositionChanged += new System.EventHandler(base.Position_Changed);
				Position_Changed(this.BindingContext[dataview], new System.EventArgs());
			}
		} // Delete

		public override void Undo(object sender, System.EventArgs e)
		{
			// Bubble help is switched off while the columns are rewritten. The finally block
			// restores it even if a column assignment throws.
			bool originalBubbleHelpState = BubbleHelp.Enabled;
			BubbleHelp.Enabled = false;

			try
			{
				// FinishEditing runs first, so the row holds the latest control values before its
				// columns are restored.
				this.FinishEditing();
				if (this.CurrentRow != null && this.CurrentRow.RowState != DataRowState.Added)
				{
					foreach (System.Data.DataColumn column in dataview.Table.Columns)
					{
						// Every column gets its Original version back, which undoes unsaved edits
						// in place. Added rows have no Original version and reading it throws, so
						// the check above skips them.
						this.CurrentRow[column.ColumnName] = this.CurrentRow[column.ColumnName, DataRowVersion.Original];
					}

					// The explicit call refreshes the controls, check boxes and sum lists from the
					// restored values, since assigning columns does not move the position.
					Position_Changed(this.BindingContext[dataview], new System.EventArgs());

				}
			}
			finally
			{
				BubbleHelp.Enabled = originalBubbleHelpState;
			}
		} // Undo


		#endregion

		/// <summary>
		/// Hook run on every position change of the view, including after Delete and Undo call
		/// Position_Changed directly.
		/// </summary>
		protected override void OnPosition_Changed(Object sender, EventArgs e)
		{
			// An empty view disables the whole panel, so no control can edit a missing row.
			if (this.BindingContext[dataview].Count != 0)
			{
				this.Enabled = true;

				DataRow series = this.CurrentRow;

				// Rollup and connect are stored as "Y"/"N" flags. Any other value shows as
				// unchecked. The start value is only editable while rollup is on.
				checkBoxSeriesRollup.Checked = series["SERIES_ROLLUP"].Equals("Y");
				checkBoxSeriesConnect.Checked = series["SERIES_CONNECT"].Equals("Y");
				// The same rule is kept for user clicks by checkBoxSeriesRollup_CheckedChanged.
				textboxSeriesStartValue.Enabled = checkBoxSeriesRollup.Checked;
			}
			else
			{
				this.Enabled = false;
			}

			// This runs even when there is no row, and CustomizeSeries then does nothing because
			// CurrentRow is null.
			this.CustomizeSeries();
		}

		/// <summary>
		/// Rebuilds the sum-data and sum-date choices for the current row's filter kind and keeps
		/// the row's stored codes selected where the new lists contain them. Errors are logged
		/// through HandleException and not rethrown, so a failed rebuild leaves the panel usable.
		/// </summary>
		private void CustomizeSeries()
		{
			try
			{

				if (this.CurrentRow != null)
				{
					// The expression is built from the raw id, for example "FILTER_ID = 12" for id
					// 12.
					DataRow[] rows = this.tableFilters.Select("FILTER_ID = " + CurrentRow["FILTER_ID"].ToString());
					// The lists are rebuilt only when exactly one filter matches. With zero or
					// several matches the combos keep their previous contents.
					if (rows.Length == 1)
					{
						// SUM_DATA is read before the sum list is rebuilt, so the stored choice
						// can be selected again in the new list. If the read fails, the value is
						// null and the first entry is used instead.
						object oldSelectedValueSumDate = CurrentRow["SUM_DATE"].ToString();
						object oldSelectedValueSumData;
						try
						{
							oldSelectedValueSumData = CurrentRow["SUM_DATA"].ToString();
						}
						catch
						{
							oldSelectedValueSumData = null;
						}

						// Column 2 of the filter row holds the filter kind. A natural bill filter
						// has a single fixed amount and date, so those pickers and their labels
						// are hidden rather than offered.
						if (rows[0][2].ToString() == "NATURAL_BILL_FILTER")
						{
							comboboxSeriesSumData.Visible = false;
							comboboxSeriesSumDate.Visible = false;
							labelSeriesSumData.Visible = false;
							labelSeriesSumDate.Visible = false;
						}
						else
						{
							// Every kind other than a natural bill filter shows the pickers again.
							// This includes kinds the switch below does not list, which then keep
							// their previous list contents.
							comboboxSeriesSumData.Visible = true;
							comboboxSeriesSumDate.Visible = true;
							labelSeriesSumData.Visible = true;
							labelSeriesSumDate.Visible = true;
						}

						// The codes in each value array are what gets stored in SUM_DATA and
						// SUM_DATE. Only the display texts are translated.
						switch (rows[0][2].ToString())
						{
							// The financial bill kind offers four amounts and four dates.
							case "FINANCIAL_BILL_FILTER":
								this.comboboxSeriesSumData.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Nettó összeg"), Calmelix.Core.Log.Instance.GetClientMessage("Bruttó összeg"),
																							Calmelix.Core.Log.Instance.GetClientMessage("Áfa összeg"), Calmelix.Core.Log.Instance.GetClientMessage("Unpaid Gross") },
																				new object[] { "NET_SUM", "GROSS_SUM", "TAX_SUM", "UNPAID_GROSS_SUM" });
								this.comboboxSeriesSumDate.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Számla kelte"), Calmelix.Core.Log.Instance.GetClientMessage("Teljesítés dátuma"),
																						Calmelix.Core.Log.Instance.GetClientMessage("Pénzügyi teljesítés dátuma"), Calmelix.Core.Log.Instance.GetClientMessage("Fizetési határidő") },
																				new object[] { "ISSUE_DATE", "FULFILLMENT_DATE", "ACTUAL_PAY_DEADLINE_DATE", "ORIGINAL_PAY_DEADLINE_DATE" });
								break;
							// The account kind has a single amount and a single date code, so the
							// pickers always end on GROSS_SUM and ISSUE_DATE.
							case "ACCOUNT_FILTER":
								this.comboboxSeriesSumData.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Transaction Amount") },
																				new object[] { "GROSS_SUM" });
								this.comboboxSeriesSumDate.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Transaction Date") },
																				new object[] { "ISSUE_DATE" });
								break;
							// The item kind offers eleven amount codes but only one date code.
							case "ITEM_FILTER":
								this.comboboxSeriesSumData.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Nettó beszerzési ár"), Calmelix.Core.Log.Instance.GetClientMessage("Bruttó beszerzési ár"), Calmelix.Core.Log.Instance.GetClientMessage("Áfa beszerzési ár"),
																							  Calmelix.Core.Log.Instance.GetClientMessage("Nettó árrés kiadott cikken"), Calmelix.Core.Log.Instance.GetClientMessage("Bruttó árrés kiadott cikken"), Calmelix.Core.Log.Instance.GetClientMessage("Áfa árrés kiadott cikken"),
																							  Calmelix.Core.Log.Instance.GetClientMessage("Nettó tervezett eladási ár"), Calmelix.Core.Log.Instance.GetClientMessage("Bruttó tervezett eladási ár"), Calmelix.Core.Log.Instance.GetClientMessage("Áfa tervezett eladási ár"),
																							  Calmelix.Core.Log.Instance.GetClientMessage("Mennyiség"), Calmelix.Core.Log.Instance.GetClientMessage("Maradék raktárkészlet") },
																				 new object[] { "PURCHASING_NET_SUM", "PURCHASING_GROSS_SUM", "PURCHASING_TAX_SUM",
																							  "NET_ITEM_SUM", "GROSS_ITEM_SUM",  "TAX_ITEM_SUM", 	
																							  "SELLING_NET_SUM", "SELLING_GROSS_SUM", "SELLING_TAX_SUM", 
																							  "UNITS", "REMAINING_UNITS"});
								this.comboboxSeriesSumDate.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Számla kelte") },
																				 new object[] { "ISSUE_DATE" });
								break;
							// These lists are filled even though the pickers were hidden above, so
							// the row still gets valid SUM and ISSUE_DATE codes.
							case "NATURAL_BILL_FILTER":
								this.comboboxSeriesSumData.FillComboDatasource(new object[] { "Érték" },
																				new object[] { "SUM" });
								this.comboboxSeriesSumDate.FillComboDatasource(new object[] { Calmelix.Core.Log.Instance.GetClientMessage("Date") },
																				new object[] { "ISSUE_DATE" });
								break;
						}

						// oldSelectedValueSumData is null only when reading SUM_DATA threw.
						if (oldSelectedValueSumData == null)
						{
							this.comboboxSeriesSumData.SelectedIndex = 0;
						}
						else
						{
							this.comboboxSeriesSumData.SelectedValue = oldSelectedValueSumData;
						}

						// If the stored value is not among the new codes, for example a GROSS_SUM
						// choice after switching to a natural bill filter, nothing is selected. In
						// that case the first entry is forced.
						if (this.comboboxSeriesSumData.SelectedIndex == -1)
						{
							this.comboboxSeriesSumData.SelectedIndex = 0;
						}

						// Example: a row with FULFILLMENT_DATE whose filter changes to an item
						// filter finds no match in the one-entry list. SelectedIndex is then -1,
						// and the first entry, ISSUE_DATE, is forced.
						this.comboboxSeriesSumDate.SelectedValue = oldSelectedValueSumDate;
						if (this.comboboxSeriesSumDate.SelectedIndex == -1)
						{
							this.comboboxSeriesSumDate.SelectedIndex = 0;
						}
					}
				}
			}
			catch (Exception exc)
			{
				Calmelix.Core.Log.Instance.HandleException(exc);
			}
		}

		/// <summary>
		/// Saves the data set, then computes and charts the current series in a new form.
		/// </summary>
		private void buttonDisplaySeries_Click(object sender, System.EventArgs e)
		{
			// The data set is saved first so that the series row and its id exist in storage
			// before its data is computed from them.
			this.ParentTabBase.SaveDataSet(sender, e);

			if (CurrentRow != null)
			{
				try
				{
					// The id is converted inside the try block, so a value that cannot be
					// converted is logged like any other failure, and EndJob still runs.
					int seriesId = Convert.ToInt32(CurrentRow["SERIES_ID"]);
					// BeginJob is paired with the EndJob in the finally block, so the job is
					// closed even when computing or opening the chart fails.
					Calmelix.Core.Log.Instance.BeginJob("Query-00454933");
					// The data is computed before the form is built, so DisplaySeries works with
					// the freshly computed values for this id.
					Calmelix.Core.DataLayer.Instance.ComputeSeriesData(seriesId);
					ChartForm form = new ChartForm();
					form.DisplaySeries(seriesId);
					// The form is registered with the main form before it is activated and shown.
					Calmelix.Core.MainForm.Instance.CreateForm(form);
					form.OnTabBaseActivate();
					form.Show();
				}
				catch (Exception exc)
				{
					Calmelix.Core.Log.Instance.HandleException(exc);
				}
				finally
				{
					Calmelix.Core.Log.Instance.EndJob();
				}
			}
		}

		/// <summary>
		/// This handler is wired in InitializeComponent to the filter combo's committed selection.
		/// </summary>
		private void comboboxSeriesFilter_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// SelectionChangeCommitted fires only on a user choice, not on programmatic selection.
			// The new filter is therefore written to the row before the dependent lists are
			// rebuilt for it.
			this.CurrentRow["FILTER_ID"] = this.comboboxSeriesFilter.SelectedItemID;
			this.CustomizeSeries();
		}

		/// <summary>
		/// Runs on any change of Checked, including the assignment OnPosition_Changed makes from
		/// SERIES_ROLLUP.
		/// </summary>
		private void checkBoxSeriesRollup_CheckedChanged(object sender, System.EventArgs e)
		{
			textboxSeriesStartValue.Enabled = checkBoxSeriesRollup.Checked;
		}

		/// <summary>
		/// The base call refreshes the controls in the bindings list; the filter combo is synced
		/// only afterwards.
		/// </summary>
		protected override void OnManualBinding_DataToControl(object sender, System.EventArgs e)
		{
			base.OnManualBinding_DataToControl (sender, e);
			if (this.CurrentRow != null)
			{
				// The filter combo is not in the bindings list, so it is synced from FILTER_ID
				// here after the bound controls are refreshed.
				this.comboboxSeriesFilter.SelectedItemID = this.CurrentRow["FILTER_ID"];
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelMain = new System.Windows.Forms.Panel();
			this.panelSeriesRight = new System.Windows.Forms.Panel();
			this.employeeSelectorSeriesLends = new Calmelix.Core.Controls.CSEmployeeSelector();
			this.panelSeries = new System.Windows.Forms.Panel();
			this.textBoxSeriesName = new System.Windows.Forms.TextBox();
			this.labelSeriesOwner = new System.Windows.Forms.Label();
			this.comboboxSeriesColor = new Calmelix.Core.Controls.CSColorPickerComboBox();
			this.comboboxSeriesLineWidth = new Calmelix.Core.Controls.CSComboBox();
			this.labelSeriesLineWidth = new System.Windows.Forms.Label();
			this.comboboxSeriesLineStyle = new Calmelix.Core.Controls.CSComboBox();
			this.labelSeriesLineStyle = new System.Windows.Forms.Label();
			this.textboxSeriesFactor = new Calmelix.Core.Controls.CSMaskedTextBox();
			this.labelSeriesFactor = new System.Windows.Forms.Label();
			this.textboxSeriesStartValue = new Calmelix.Core.Controls.CSMaskedTextBox();
			this.labelSerieStartValue = new System.Windows.Forms.Label();
			this.labelSeriesSumDate = new System.Windows.Forms.Label();
			this.labelSeriesTimeScale = new System.Windows.Forms.Label();
			this.labelSeriesSumData = new System.Windows.Forms.Label();
			this.labelFilter = new System.Windows.Forms.Label();
			this.labelSeriesName = new System.Windows.Forms.Label();
			this.comboboxSeriesMarkerShape = new Calmelix.Core.Controls.CSComboBox();
			this.labelSeriesMarkerShape = new System.Windows.Forms.Label();
			this.comboboxSeriesGallery = new Calmelix.Core.Controls.CSComboBox();
			this.comboboxSeriesFilter = new Calmelix.Core.Controls.CSComboBox();
			this.comboboxSeriesSumData = new Calmelix.Core.Controls.CSComboBox();
			this.comboboxSeriesTimeScale = new Calmelix.Core.Controls.CSComboBox();
			this.comboboxSeriesSumDate = new Calmelix.Core.Controls.CSComboBox();
			this.labelSeriesGallery = new System.Windows.Forms.Label();
			this.labelSeriesColor = new System.Windows.Forms.Label();
			this.checkBoxSeriesRollup = new Calmelix.Core.Controls.CSCheckBox();
			this.checkBoxSeriesConnect = new Calmelix.Core.Controls.CSCheckBox();
			this.checkBoxSeriesFavorite = new Calmelix.Core.Controls.CSCheckBox();
			this.textboxSeriesOwner = new System.Windows.Forms.TextBox();
			this.buttonSeriesFavorites = new System.Windows.Forms.Button();
			this.buttonDisplaySeries = new System.Windows.Forms.Button();
			this.panelMain.SuspendLayout();
			this.panelSeriesRight.SuspendLayout();
			this.panelSeries.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.panelSeriesRight);
			this.panelMain.Controls.Add(this.panelSeries);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(750, 550);
			this.panelMain.TabIndex = 0;
			// 
			// panelSeriesRight
			// 
			this.panelSeriesRight.Controls.Add(this.employeeSelectorSeriesLends);
			this.panelSeriesRight.Location = new System.Drawing.Point(560, 8);
			this.panelSeriesRight.Name = "panelSeriesRight";
			this.panelSeriesRight.Size = new System.Drawing.Size(236, 528);
			this.panelSeriesRight.TabIndex = 61;
			this.panelSeriesRight.Visible = false;
			// 
			// employeeSelectorSeriesLends
			// 
			this.employeeSelectorSeriesLends.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.employeeSelectorSeriesLends.BackColor = System.Drawing.SystemColors.Control;
			this.employeeSelectorSeriesLends.CheckBoxes = false;
			this.employeeSelectorSeriesLends.Location = new System.Drawing.Point(0, 0);
			this.employeeSelectorSeriesLends.Mode = Calmelix.Core.Controls.CSEmployeeSelector.Modes.EmployeeSingleSelect;
			this.employeeSelectorSeriesLends.Name = "employeeSelectorSeriesLends";
			this.employeeSelectorSeriesLends.Size = new System.Drawing.Size(236, 496);
			this.employeeSelectorSeriesLends.TabIndex = 61;
			this.employeeSelectorSeriesLends.Title = "Alkalmazottak";
			// 
			// panelSeries
			// 
			this.panelSeries.Controls.Add(this.textBoxSeriesName);
			this.panelSeries.Controls.Add(this.labelSeriesOwner);
			this.panelSeries.Controls.Add(this.comboboxSeriesColor);
			this.panelSeries.Controls.Add(this.comboboxSeriesLineWidth);
			this.panelSeries.Controls.Add(this.labelSeriesLineWidth);
			this.panelSeries.Controls.Add(this.comboboxSeriesLineStyle);
			this.panelSeries.Controls.Add(this.labelSeriesLineStyle);
			this.panelSeries.Controls.Add(this.textboxSeriesFactor);
			this.panelSeries.Controls.Add(this.labelSeriesFactor);
			this.panelSeries.Controls.Add(this.textboxSeriesStartValue);
			this.panelSeries.Controls.Add(this.labelSerieStartValue);
			this.panelSeries.Controls.Add(this.labelSeriesSumDate);
			this.panelSeries.Controls.Add(this.labelSeriesTimeScale);
			this.panelSeries.Controls.Add(this.labelSeriesSumData);
			this.panelSeries.Controls.Add(this.labelFilter);
			this.panelSeries.Controls.Add(this.labelSeriesName);
			this.panelSeries.Controls.Add(this.comboboxSeriesMarkerShape);
			this.panelSeries.Controls.Add(this.labelSeriesMarkerShape);
			this.panelSeries.Controls.Add(this.comboboxSeriesGallery);
			this.panelSeries.Controls.Add(this.comboboxSeriesFilter);
			this.panelSeries.Controls.Add(this.comboboxSeriesSumData);
			this.panelSeries.Controls.Add(this.comboboxSeriesTimeScale);
			this.panelSeries.Controls.Add(this.comboboxSeriesSumDate);
			this.panelSeries.Controls.Add(this.labelSeriesGallery);
			this.panelSeries.Controls.Add(this.labelSeriesColor);
			this.panelSeries.Controls.Add(this.checkBoxSeriesRollup);
			this.panelSeries.Controls.Add(this.checkBoxSeriesConnect);
			this.panelSeries.Controls.Add(this.checkBoxSeriesFavorite);
			this.panelSeries.Controls.Add(this.textboxSeriesOwner);
			this.panelSeries.Controls.Add(this.buttonSeriesFavorites);
			this.panelSeries.Controls.Add(this.buttonDisplaySeries);
			this.panelSeries.Location = new System.Drawing.Point(8, 8);
			this.panelSeries.Name = "panelSeries";
			this.panelSeries.Size = new System.Drawing.Size(542, 525);
			this.panelSeries.TabIndex = 1;
			// 
			// textBoxSeriesName
			// 
			this.textBoxSeriesName.Location = new System.Drawing.Point(8, 24);
			this.textBoxSeriesName.Name = "textBoxSeriesName";
			this.textBoxSeriesName.Size = new System.Drawing.Size(328, 20);
			this.textBoxSeriesName.TabIndex = 63;
			this.textBoxSeriesName.Text = "";
			// 
			// labelSeriesOwner
			// 
			this.labelSeriesOwner.Enabled = false;
			this.labelSeriesOwner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesOwner.Location = new System.Drawing.Point(4, 50);
			this.labelSeriesOwner.Name = "labelSeriesOwner";
			this.labelSeriesOwner.Size = new System.Drawing.Size(104, 18);
			this.labelSeriesOwner.TabIndex = 56;
			this.labelSeriesOwner.Text = "Tulajdonosa";
			// 
			// comboboxSeriesColor
			// 
			this.comboboxSeriesColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesColor.ItemHeight = 15;
			this.comboboxSeriesColor.Items.AddRange(new object[] {
																	 System.Drawing.Color.White,
																	 System.Drawing.Color.LightGray,
																	 System.Drawing.Color.Silver,
																	 System.Drawing.Color.DarkGray,
																	 System.Drawing.Color.Gray,
																	 System.Drawing.Color.Black,
																	 System.Drawing.Color.PowderBlue,
																	 System.Drawing.Color.LightBlue,
																	 System.Drawing.Color.SkyBlue,
																	 System.Drawing.Color.SteelBlue,
																	 System.Drawing.Color.MediumBlue,
																	 System.Drawing.Color.Cyan,
																	 System.Drawing.Color.DarkCyan,
																	 System.Drawing.Color.RoyalBlue,
																	 System.Drawing.Color.Blue,
																	 System.Drawing.Color.Navy,
																	 System.Drawing.Color.DarkBlue,
																	 System.Drawing.Color.Indigo,
																	 System.Drawing.Color.Plum,
																	 System.Drawing.Color.BlueViolet,
																	 System.Drawing.Color.Purple,
																	 System.Drawing.Color.PeachPuff,
																	 System.Drawing.Color.BlanchedAlmond,
																	 System.Drawing.Color.Khaki,
																	 System.Drawing.Color.DarkKhaki,
																	 System.Drawing.Color.SandyBrown,
																	 System.Drawing.Color.Olive,
																	 System.Drawing.Color.Brown,
																	 System.Drawing.Color.LightGreen,
																	 System.Drawing.Color.SeaGreen,
																	 System.Drawing.Color.LawnGreen,
																	 System.Drawing.Color.Green,
																	 System.Drawing.Color.DarkGreen,
																	 System.Drawing.Color.Yellow,
																	 System.Drawing.Color.Gold,
																	 System.Drawing.Color.YellowGreen,
																	 System.Drawing.Color.Orange,
																	 System.Drawing.Color.DarkOrange,
																	 System.Drawing.Color.OrangeRed,
																	 System.Drawing.Color.LightPink,
																	 System.Drawing.Color.HotPink,
																	 System.Drawing.Color.Pink,
																	 System.Drawing.Color.Coral,
																	 System.Drawing.Color.Red,
																	 System.Drawing.Color.DarkRed,
																	 System.Drawing.Color.Firebrick});
			this.comboboxSeriesColor.Location = new System.Drawing.Point(4, 410);
			this.comboboxSeriesColor.MaxDropDownItems = 5;
			this.comboboxSeriesColor.Name = "comboboxSeriesColor";
			this.comboboxSeriesColor.SelectedColorName = "";
			this.comboboxSeriesColor.Size = new System.Drawing.Size(186, 21);
			this.comboboxSeriesColor.TabIndex = 28;
			// 
			// comboboxSeriesLineWidth
			// 
			this.comboboxSeriesLineWidth.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesLineWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesLineWidth.DropDownWidth = 56;
			this.comboboxSeriesLineWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboboxSeriesLineWidth.ImageList = null;
			this.comboboxSeriesLineWidth.Location = new System.Drawing.Point(132, 496);
			this.comboboxSeriesLineWidth.Name = "comboboxSeriesLineWidth";
			this.comboboxSeriesLineWidth.SelectedItemID = null;
			this.comboboxSeriesLineWidth.SelectedValue_TypeSafe = null;
			this.comboboxSeriesLineWidth.SelectedValueType = null;
			this.comboboxSeriesLineWidth.Size = new System.Drawing.Size(56, 21);
			this.comboboxSeriesLineWidth.TabIndex = 55;
			this.comboboxSeriesLineWidth.ValueMemberType = null;
			// 
			// labelSeriesLineWidth
			// 
			this.labelSeriesLineWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesLineWidth.Location = new System.Drawing.Point(132, 480);
			this.labelSeriesLineWidth.Name = "labelSeriesLineWidth";
			this.labelSeriesLineWidth.Size = new System.Drawing.Size(60, 16);
			this.labelSeriesLineWidth.TabIndex = 54;
			this.labelSeriesLineWidth.Text = "Vastagság";
			// 
			// comboboxSeriesLineStyle
			// 
			this.comboboxSeriesLineStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesLineStyle.DropDownWidth = 186;
			this.comboboxSeriesLineStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboboxSeriesLineStyle.ImageList = null;
			this.comboboxSeriesLineStyle.Location = new System.Drawing.Point(4, 496);
			this.comboboxSeriesLineStyle.Name = "comboboxSeriesLineStyle";
			this.comboboxSeriesLineStyle.SelectedItemID = null;
			this.comboboxSeriesLineStyle.SelectedValue_TypeSafe = null;
			this.comboboxSeriesLineStyle.SelectedValueType = null;
			this.comboboxSeriesLineStyle.Size = new System.Drawing.Size(124, 21);
			this.comboboxSeriesLineStyle.TabIndex = 53;
			this.comboboxSeriesLineStyle.ValueMemberType = null;
			// 
			// labelSeriesLineStyle
			// 
			this.labelSeriesLineStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesLineStyle.Location = new System.Drawing.Point(4, 480);
			this.labelSeriesLineStyle.Name = "labelSeriesLineStyle";
			this.labelSeriesLineStyle.Size = new System.Drawing.Size(124, 16);
			this.labelSeriesLineStyle.TabIndex = 52;
			this.labelSeriesLineStyle.Text = "Vonal stílus";
			// 
			// textboxSeriesFactor
			// 
			this.textboxSeriesFactor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textboxSeriesFactor.Location = new System.Drawing.Point(4, 326);
			this.textboxSeriesFactor.Name = "textboxSeriesFactor";
			this.textboxSeriesFactor.Size = new System.Drawing.Size(186, 20);
			this.textboxSeriesFactor.TabIndex = 51;
			this.textboxSeriesFactor.Text = "";
			// 
			// labelSeriesFactor
			// 
			this.labelSeriesFactor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesFactor.Location = new System.Drawing.Point(4, 310);
			this.labelSeriesFactor.Name = "labelSeriesFactor";
			this.labelSeriesFactor.Size = new System.Drawing.Size(104, 16);
			this.labelSeriesFactor.TabIndex = 50;
			this.labelSeriesFactor.Text = "Szorzó";
			// 
			// textboxSeriesStartValue
			// 
			this.textboxSeriesStartValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textboxSeriesStartValue.Location = new System.Drawing.Point(4, 286);
			this.textboxSeriesStartValue.Name = "textboxSeriesStartValue";
			this.textboxSeriesStartValue.Size = new System.Drawing.Size(186, 20);
			this.textboxSeriesStartValue.TabIndex = 49;
			this.textboxSeriesStartValue.Text = "";
			// 
			// labelSerieStartValue
			// 
			this.labelSerieStartValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSerieStartValue.Location = new System.Drawing.Point(4, 268);
			this.labelSerieStartValue.Name = "labelSerieStartValue";
			this.labelSerieStartValue.Size = new System.Drawing.Size(104, 18);
			this.labelSerieStartValue.TabIndex = 48;
			this.labelSerieStartValue.Text = "Kezdő Érték";
			// 
			// labelSeriesSumDate
			// 
			this.labelSeriesSumDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesSumDate.Location = new System.Drawing.Point(4, 180);
			this.labelSeriesSumDate.Name = "labelSeriesSumDate";
			this.labelSeriesSumDate.Size = new System.Drawing.Size(104, 18);
			this.labelSeriesSumDate.TabIndex = 47;
			this.labelSeriesSumDate.Text = "Összegzés";
			// 
			// labelSeriesTimeScale
			// 
			this.labelSeriesTimeScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesTimeScale.Location = new System.Drawing.Point(4, 224);
			this.labelSeriesTimeScale.Name = "labelSeriesTimeScale";
			this.labelSeriesTimeScale.Size = new System.Drawing.Size(104, 18);
			this.labelSeriesTimeScale.TabIndex = 46;
			this.labelSeriesTimeScale.Text = "Időosztás";
			// 
			// labelSeriesSumData
			// 
			this.labelSeriesSumData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesSumData.Location = new System.Drawing.Point(4, 136);
			this.labelSeriesSumData.Name = "labelSeriesSumData";
			this.labelSeriesSumData.Size = new System.Drawing.Size(104, 18);
			this.labelSeriesSumData.TabIndex = 45;
			this.labelSeriesSumData.Text = "Adat";
			// 
			// labelFilter
			// 
			this.labelFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelFilter.Location = new System.Drawing.Point(4, 92);
			this.labelFilter.Name = "labelFilter";
			this.labelFilter.Size = new System.Drawing.Size(104, 18);
			this.labelFilter.TabIndex = 44;
			this.labelFilter.Text = "Görbe szűrője";
			// 
			// labelSeriesName
			// 
			this.labelSeriesName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesName.Location = new System.Drawing.Point(4, 4);
			this.labelSeriesName.Name = "labelSeriesName";
			this.labelSeriesName.Size = new System.Drawing.Size(104, 20);
			this.labelSeriesName.TabIndex = 42;
			this.labelSeriesName.Text = "Görbe neve";
			// 
			// comboboxSeriesMarkerShape
			// 
			this.comboboxSeriesMarkerShape.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesMarkerShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesMarkerShape.DropDownWidth = 186;
			this.comboboxSeriesMarkerShape.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboboxSeriesMarkerShape.ImageList = null;
			this.comboboxSeriesMarkerShape.Location = new System.Drawing.Point(4, 452);
			this.comboboxSeriesMarkerShape.Name = "comboboxSeriesMarkerShape";
			this.comboboxSeriesMarkerShape.SelectedItemID = null;
			this.comboboxSeriesMarkerShape.SelectedValue_TypeSafe = null;
			this.comboboxSeriesMarkerShape.SelectedValueType = null;
			this.comboboxSeriesMarkerShape.Size = new System.Drawing.Size(186, 21);
			this.comboboxSeriesMarkerShape.TabIndex = 41;
			this.comboboxSeriesMarkerShape.ValueMemberType = null;
			// 
			// labelSeriesMarkerShape
			// 
			this.labelSeriesMarkerShape.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesMarkerShape.Location = new System.Drawing.Point(4, 436);
			this.labelSeriesMarkerShape.Name = "labelSeriesMarkerShape";
			this.labelSeriesMarkerShape.Size = new System.Drawing.Size(188, 16);
			this.labelSeriesMarkerShape.TabIndex = 40;
			this.labelSeriesMarkerShape.Text = "Jelölő";
			// 
			// comboboxSeriesGallery
			// 
			this.comboboxSeriesGallery.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesGallery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesGallery.DropDownWidth = 186;
			this.comboboxSeriesGallery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboboxSeriesGallery.ImageList = null;
			this.comboboxSeriesGallery.Location = new System.Drawing.Point(4, 368);
			this.comboboxSeriesGallery.Name = "comboboxSeriesGallery";
			this.comboboxSeriesGallery.SelectedItemID = null;
			this.comboboxSeriesGallery.SelectedValue_TypeSafe = null;
			this.comboboxSeriesGallery.SelectedValueType = null;
			this.comboboxSeriesGallery.Size = new System.Drawing.Size(186, 21);
			this.comboboxSeriesGallery.TabIndex = 39;
			this.comboboxSeriesGallery.ValueMemberType = null;
			// 
			// comboboxSeriesFilter
			// 
			this.comboboxSeriesFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesFilter.DropDownWidth = 330;
			this.comboboxSeriesFilter.ImageList = null;
			this.comboboxSeriesFilter.Location = new System.Drawing.Point(4, 110);
			this.comboboxSeriesFilter.Name = "comboboxSeriesFilter";
			this.comboboxSeriesFilter.SelectedItemID = null;
			this.comboboxSeriesFilter.SelectedValue_TypeSafe = null;
			this.comboboxSeriesFilter.SelectedValueType = null;
			this.comboboxSeriesFilter.Size = new System.Drawing.Size(330, 21);
			this.comboboxSeriesFilter.TabIndex = 31;
			this.comboboxSeriesFilter.ValueMemberType = null;
			this.comboboxSeriesFilter.SelectionChangeCommitted += new System.EventHandler(this.comboboxSeriesFilter_SelectionChangeCommitted);
			// 
			// comboboxSeriesSumData
			// 
			this.comboboxSeriesSumData.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesSumData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesSumData.DropDownWidth = 186;
			this.comboboxSeriesSumData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboboxSeriesSumData.ImageList = null;
			this.comboboxSeriesSumData.Location = new System.Drawing.Point(4, 154);
			this.comboboxSeriesSumData.Name = "comboboxSeriesSumData";
			this.comboboxSeriesSumData.SelectedItemID = null;
			this.comboboxSeriesSumData.SelectedValue_TypeSafe = null;
			this.comboboxSeriesSumData.SelectedValueType = null;
			this.comboboxSeriesSumData.Size = new System.Drawing.Size(186, 21);
			this.comboboxSeriesSumData.TabIndex = 33;
			this.comboboxSeriesSumData.ValueMemberType = null;
			// 
			// comboboxSeriesTimeScale
			// 
			this.comboboxSeriesTimeScale.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesTimeScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesTimeScale.DropDownWidth = 186;
			this.comboboxSeriesTimeScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboboxSeriesTimeScale.ImageList = null;
			this.comboboxSeriesTimeScale.Location = new System.Drawing.Point(4, 242);
			this.comboboxSeriesTimeScale.Name = "comboboxSeriesTimeScale";
			this.comboboxSeriesTimeScale.SelectedItemID = null;
			this.comboboxSeriesTimeScale.SelectedValue_TypeSafe = null;
			this.comboboxSeriesTimeScale.SelectedValueType = null;
			this.comboboxSeriesTimeScale.Size = new System.Drawing.Size(186, 21);
			this.comboboxSeriesTimeScale.TabIndex = 34;
			this.comboboxSeriesTimeScale.ValueMemberType = null;
			// 
			// comboboxSeriesSumDate
			// 
			this.comboboxSeriesSumDate.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboboxSeriesSumDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboboxSeriesSumDate.DropDownWidth = 186;
			this.comboboxSeriesSumDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboboxSeriesSumDate.ImageList = null;
			this.comboboxSeriesSumDate.Location = new System.Drawing.Point(4, 198);
			this.comboboxSeriesSumDate.Name = "comboboxSeriesSumDate";
			this.comboboxSeriesSumDate.SelectedItemID = null;
			this.comboboxSeriesSumDate.SelectedValue_TypeSafe = null;
			this.comboboxSeriesSumDate.SelectedValueType = null;
			this.comboboxSeriesSumDate.Size = new System.Drawing.Size(186, 21);
			this.comboboxSeriesSumDate.TabIndex = 32;
			this.comboboxSeriesSumDate.ValueMemberType = null;
			// 
			// labelSeriesGallery
			// 
			this.labelSeriesGallery.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesGallery.Location = new System.Drawing.Point(4, 350);
			this.labelSeriesGallery.Name = "labelSeriesGallery";
			this.labelSeriesGallery.Size = new System.Drawing.Size(188, 18);
			this.labelSeriesGallery.TabIndex = 29;
			this.labelSeriesGallery.Text = "Görbe megjelenítése";
			// 
			// labelSeriesColor
			// 
			this.labelSeriesColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSeriesColor.Location = new System.Drawing.Point(4, 394);
			this.labelSeriesColor.Name = "labelSeriesColor";
			this.labelSeriesColor.Size = new System.Drawing.Size(188, 16);
			this.labelSeriesColor.TabIndex = 30;
			this.labelSeriesColor.Text = "Görbe színe";
			// 
			// checkBoxSeriesRollup
			// 
			this.checkBoxSeriesRollup.DbBoolenValue = "N";
			this.checkBoxSeriesRollup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxSeriesRollup.Location = new System.Drawing.Point(196, 280);
			this.checkBoxSeriesRollup.Name = "checkBoxSeriesRollup";
			this.checkBoxSeriesRollup.Size = new System.Drawing.Size(120, 24);
			this.checkBoxSeriesRollup.TabIndex = 37;
			this.checkBoxSeriesRollup.Text = "Görgetés";
			// 
			// checkBoxSeriesConnect
			// 
			this.checkBoxSeriesConnect.DbBoolenValue = "N";
			this.checkBoxSeriesConnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxSeriesConnect.Location = new System.Drawing.Point(196, 304);
			this.checkBoxSeriesConnect.Name = "checkBoxSeriesConnect";
			this.checkBoxSeriesConnect.Size = new System.Drawing.Size(120, 22);
			this.checkBoxSeriesConnect.TabIndex = 36;
			this.checkBoxSeriesConnect.Text = "Összekapcsolás";
			// 
			// checkBoxSeriesFavorite
			// 
			this.checkBoxSeriesFavorite.DbBoolenValue = "N";
			this.checkBoxSeriesFavorite.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.checkBoxSeriesFavorite.Location = new System.Drawing.Point(196, 328);
			this.checkBoxSeriesFavorite.Name = "checkBoxSeriesFavorite";
			this.checkBoxSeriesFavorite.Size = new System.Drawing.Size(120, 20);
			this.checkBoxSeriesFavorite.TabIndex = 35;
			this.checkBoxSeriesFavorite.Text = "Kedvenc";
			this.checkBoxSeriesFavorite.Visible = false;
			// 
			// textboxSeriesOwner
			// 
			this.textboxSeriesOwner.Enabled = false;
			this.textboxSeriesOwner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textboxSeriesOwner.Location = new System.Drawing.Point(4, 68);
			this.textboxSeriesOwner.Name = "textboxSeriesOwner";
			this.textboxSeriesOwner.Size = new System.Drawing.Size(186, 20);
			this.textboxSeriesOwner.TabIndex = 0;
			this.textboxSeriesOwner.Text = "";
			// 
			// buttonSeriesFavorites
			// 
			this.buttonSeriesFavorites.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSeriesFavorites.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonSeriesFavorites.ImageIndex = 5;
			this.buttonSeriesFavorites.Location = new System.Drawing.Point(340, 22);
			this.buttonSeriesFavorites.Name = "buttonSeriesFavorites";
			this.buttonSeriesFavorites.Size = new System.Drawing.Size(28, 24);
			this.buttonSeriesFavorites.TabIndex = 62;
			// 
			// buttonDisplaySeries
			// 
			this.buttonDisplaySeries.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDisplaySeries.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.buttonDisplaySeries.ImageIndex = 2;
			this.buttonDisplaySeries.Location = new System.Drawing.Point(400, 20);
			this.buttonDisplaySeries.Name = "buttonDisplaySeries";
			this.buttonDisplaySeries.Size = new System.Drawing.Size(130, 50);
			this.buttonDisplaySeries.TabIndex = 59;
			this.buttonDisplaySeries.Text = "Ábrázol";
			this.buttonDisplaySeries.Click += new System.EventHandler(this.buttonDisplaySeries_Click);
			// 
			// CSSeriesView
			// 
			this.Controls.Add(this.panelMain);
			this.Name = "CSSeriesView";
			this.Size = new System.Drawing.Size(750, 550);
			this.panelMain.ResumeLayout(false);
			this.panelSeriesRight.ResumeLayout(false);
			this.panelSeries.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
