/*
 * Manages the employees of the company picked in the selector. EmployeeIO (io) loads their rows
 * into a dataset, and the detail controls are bound to its "employees" table. Two grids list the
 * current employee's qualifications and skills. The constructor builds the table schemas, binds
 * the grids and controls, and hooks the same nine handlers onto the filter, list and view tabs.
 * The navigation handlers, LoadDataSet and OnDelete end in PositionChanged, which loads the grid
 * rows on demand, shows the photo, shades discharged employees and calls ApplySecurity to show,
 * hide or disable tabs according to the row's ME_RIGHT. Hiring and discharging go to the database
 * through DataLayer first, and the dataset is then brought in line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Calmelix.Core.Controls;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Calmelix.Core;
using Calmelix.Core.Forms;
using System.Collections.Generic; 
using DataRow = System.Data.DataRow;

namespace Calmelix.Modules.Company
{
	/// <summary>
	/// Inherits the tab control, the filter, list and view pages, comboBoxFilter, io and the
	/// AddMethod wiring, none of which is declared in this class.
	/// </summary>
	public class EmployeeManagerForm : Calmelix.Core.TabBase
	{
        /// <summary>
        /// Designer controls, created in InitializeComponent; the data-entry ones get their
        /// bindings in BindControls.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Shows FOTO_FILE of the current row, or the resource picture when there is none; a
        /// double-click loads a new file.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureboxEmployeePhoto;
        private System.Windows.Forms.GroupBox groupboxEmployeeBasicData;
        private System.Windows.Forms.GroupBox groupboxPublicCV;
        private System.Windows.Forms.Panel panelPublicCV;
        private System.Windows.Forms.TextBox textboxPhonePublic;
        private System.Windows.Forms.Label labelMobilePublic;
        private System.Windows.Forms.TextBox textboxEmail;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.TextBox textboxMobilePublic;
        private System.Windows.Forms.Label labelActivity;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textboxActivity;
        private System.Windows.Forms.Label labelWorkSite;
        private System.Windows.Forms.TextBox textboxWorkSite;
        private System.Windows.Forms.TextBox textboxName;
        private System.Windows.Forms.Label labelPhonePublic;
        private System.Windows.Forms.Button buttonEmail;
        private System.Windows.Forms.Panel panelBasicData;
        private System.Windows.Forms.GroupBox groupboxEmployeeDetailData;
        private System.Windows.Forms.Panel panelDetailData;
        /// <summary>
        /// Bound to FIRE_DATE; a value here is what marks an employee as discharged for OnDelete
        /// and for the beige background.
        /// </summary>
        private Calmelix.Core.Controls.CSDateTimePicker datetimepickerFireDate;
        private System.Windows.Forms.Label labelFireDate;
        private System.Windows.Forms.TextBox textboxPassportNumber;
        private System.Windows.Forms.Label labelEmployeePassport;
        private System.Windows.Forms.Label label1;
        private Calmelix.Core.Controls.CSDateTimePicker datetimepickerDrivingLicenseExpiry;
        private Calmelix.Core.Controls.CSDateTimePicker datetimepickerHireDate;
        private System.Windows.Forms.TextBox textboxIdCardNumber;
        private System.Windows.Forms.Label labelEmployeeHireDate;
        private Calmelix.Core.Controls.CSDateTimePicker datetimepickerPassportExpiry;
        private System.Windows.Forms.TextBox textboxDrivingLicenseNumber;
        private System.Windows.Forms.Label labelEmployeeIDCard;
        private System.Windows.Forms.Label labelEmployeeCarPermission;
        private System.Windows.Forms.Label labelEmployeeDrivingLicense;
        private System.Windows.Forms.TextBox textboxCarRegistrationNumber;
        private Calmelix.Core.Controls.CSDateTimePicker datetimepickerCarRegistrationExpiry;
        private Calmelix.Core.Controls.CSDateTimePicker datetimepickerIdCardExpiry;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textboxPhonePrivate;
        private System.Windows.Forms.TextBox textboxCity;
        private System.Windows.Forms.Label labelEmployeeZipCode;
        private System.Windows.Forms.TextBox textBoxCountry;
        private System.Windows.Forms.Label labelEmployeePhonePrivate;
        private System.Windows.Forms.TextBox textboxZipCode;
        private System.Windows.Forms.Label labelEmployeeCountry;
        private System.Windows.Forms.Label labelEmployeeMobilePrivate;
        private System.Windows.Forms.TextBox textboxAddress;
        private System.Windows.Forms.TextBox textboxPhoneMobile;
        private System.Windows.Forms.Label labelEmployeeCity;
        private System.Windows.Forms.Label labelEmployeeAddress;
        private System.Windows.Forms.TextBox textboxTaxNumber;
        private System.Windows.Forms.Label labelEmployeeBirthPlace;
        private Calmelix.Core.Controls.CSDateTimePicker datetimepickerBirthDate;
        private System.Windows.Forms.Label labelTaxNumber;
        private System.Windows.Forms.Label labelMothersName;
        private System.Windows.Forms.Label labelBirthDate;
        private System.Windows.Forms.TextBox textboxSocialSecurityNumber;
        private System.Windows.Forms.TextBox textboxCitizenship;
        private System.Windows.Forms.TextBox textboxMothersName;
        private System.Windows.Forms.TextBox textboxBirthPlace;
        private System.Windows.Forms.Label labelSocialSecurityNumber;
        private System.Windows.Forms.Label labelCitizenship;
        private System.Windows.Forms.GroupBox groupboxEmployeeRemark;
        private System.Windows.Forms.Panel panelRemark;
        private System.Windows.Forms.TextBox textboxRemark;
        /// <summary>
        /// Lists EMPLOYEES_SKILLS rows, narrowed to the current employee by the RowFilter that
        /// PositionChanged sets.
        /// </summary>
        private Calmelix.Core.Controls.CSDataGrid gridControlSkills;
        /// <summary>
        /// Lists EMPLOYEES_QUALIFICATIONS rows, narrowed to the current employee in the same way as
        /// the skills grid.
        /// </summary>
        private Calmelix.Core.Controls.CSDataGrid gridControlQualifications;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.TextBox textboxPublicCV;

		/// <summary>
		/// The order of steps matters: io and the employees schema must exist before the child
		/// tables get keys, the grids can only be bound to those tables afterwards, and
		/// BindControls needs the employees columns in io.dataset.
		/// </summary>
		public EmployeeManagerForm()
		{
			try
			{
				InitializeComponent();

				#region Top level initialisations

				// FillDataSetSchema works on io.dataset, so io has to be created before it.
				io = new EmployeeIO();
				FillDataSetSchema();

				// The primary key set below needs this table to exist in io.dataset with
				// EMPLOYEE_ID and QUALIFICATION columns once this call returns.
				this.GenerateTableSchema(EmployeeIO.clientInfoQualifications_.DataSource, String.Empty, "EMPLOYEES_QUALIFICATIONS");
				// Qualification rows are keyed by employee and qualification, so one employee
				// holds each qualification at most once.
				this.io.dataset.Tables[EmployeeIO.clientInfoQualifications_.DataSource].PrimaryKey = new DataColumn[2] {
					this.io.dataset.Tables[EmployeeIO.clientInfoQualifications_.DataSource].Columns["EMPLOYEE_ID"],
					this.io.dataset.Tables[EmployeeIO.clientInfoQualifications_.DataSource].Columns["QUALIFICATION"]
				};

				this.GenerateTableSchema(EmployeeIO.clientInfoSkills_.DataSource, String.Empty, "EMPLOYEES_SKILLS");
				// Skill rows are keyed by employee and skill name in the same way.
				this.io.dataset.Tables[EmployeeIO.clientInfoSkills_.DataSource].PrimaryKey = new DataColumn[2] {
					this.io.dataset.Tables[EmployeeIO.clientInfoSkills_.DataSource].Columns["EMPLOYEE_ID"],
					this.io.dataset.Tables[EmployeeIO.clientInfoSkills_.DataSource].Columns["SKILL_NAME"]
				};

				#endregion // Top level initialisations

				#region Grid initialisations

				#region Qualifications Grid initialisation

				gridControlQualifications.TitleRow.Text = "Végzettségek";
				gridControlQualifications.HasGroupByRow = false;
				// The grid shows the whole shared table; only the RowFilter set in PositionChanged
				// limits it to one employee.
				gridControlQualifications.DataTable = this.io.dataset.Tables[EmployeeIO.clientInfoQualifications_.DataSource];
				// The column layout comes from the named client view in the "CORE" set, looked up
				// by that pair of keys.
				gridControlQualifications.ClientView = Calmelix.Core.ClientViews.Instance.ClientViewCollection["EMPLOYEES_QUALIFICATIONS", "CORE"];
				gridControlQualifications.AutoFitColumns();

				#endregion // Qualifications Grid initialisation

				#region Skills Grid initialisation
				gridControlSkills.TitleRow.Text = "Képességek";
				gridControlSkills.HasGroupByRow = false;
				gridControlSkills.DataTable = this.io.dataset.Tables[EmployeeIO.clientInfoSkills_.DataSource];
				gridControlSkills.ClientView = Calmelix.Core.ClientViews.Instance.ClientViewCollection["EMPLOYEES_SKILLS", "CORE"];
				// Skill grades are limited to the whole numbers 0 through 10, with the same text
				// shown and stored.
				gridControlSkills.FillComboDatasource("SKILL_GRADE", new String[] { "0", "1", "2", "3", "4","5","6","7","8","9","10" }, new String[] { "0", "1", "2", "3", "4","5","6","7","8","9","10" }, false);
				gridControlSkills.AutoFitColumns();
				#endregion // Skills Grid initialisation

				#endregion // Grid initialisations

				#region Setting menu tab properties

				// Requery and EmployeeChanged both run LoadDataSet, so changing employee reloads
				// the whole employees table instead of moving within it.
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.SaveDataSet), TabBase.MethodType.Save);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.OnNew), TabBase.MethodType.New);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.OnDelete), TabBase.MethodType.Delete);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.LoadDataSet), TabBase.MethodType.EmployeeChanged);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MoveFirst), TabBase.MethodType.MoveFirst);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MovePrev), TabBase.MethodType.MovePrev);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MoveNext), TabBase.MethodType.MoveNext);
				this.AddMethod(this.Tabs("view"), new System.EventHandler(this.MoveLast), TabBase.MethodType.MoveLast);

				// The list tab gets the same handlers as the view tab, so each command behaves the
				// same whichever of the three tabs is active.
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.SaveDataSet), TabBase.MethodType.Save);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.OnNew), TabBase.MethodType.New);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.OnDelete), TabBase.MethodType.Delete);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.LoadDataSet), TabBase.MethodType.EmployeeChanged);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.MoveFirst), TabBase.MethodType.MoveFirst);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.MovePrev), TabBase.MethodType.MovePrev);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.MoveNext), TabBase.MethodType.MoveNext);
				this.AddMethod(this.Tabs("list"), new System.EventHandler(this.MoveLast), TabBase.MethodType.MoveLast);
				
				// The filter tab repeats the set once more.
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.SaveDataSet), TabBase.MethodType.Save);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.LoadDataSet), TabBase.MethodType.Requery);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.OnNew), TabBase.MethodType.New);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.OnDelete), TabBase.MethodType.Delete);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.LoadDataSet), TabBase.MethodType.EmployeeChanged);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.MoveFirst), TabBase.MethodType.MoveFirst);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.MovePrev), TabBase.MethodType.MovePrev);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.MoveNext), TabBase.MethodType.MoveNext);
				this.AddMethod(this.Tabs("filter"), new System.EventHandler(this.MoveLast), TabBase.MethodType.MoveLast);	

				#endregion // Setting menu tab properties

				#region Company Selector initialisation

				// The image list is set only when a main form instance exists; without one the
				// selector keeps its own image list.
				if (Calmelix.Core.MainForm.Instance != null)
				{
					this.comboBoxFilter.ImageList = Calmelix.Core.MainForm.Instance.imageListFilter;
				}

				#endregion // Company Selector initialisation

				// The controls bind through io.dataset with "employees.<column>" members, so they
				// follow the same CurrencyManager that BindingContext[io.dataset, "employees"]
				// returns everywhere in this class.
				BindControls();

				// All three tabs share the same binding manager for employees, so moving on one
				// tab moves the current row on every tab.
				bindingManagers[this.Tabs("view")] = BindingContext[io.dataset, "employees"];
				bindingManagers[this.Tabs("list")] = BindingContext[io.dataset, "employees"];
				bindingManagers[this.Tabs("filter")] = BindingContext[io.dataset, "employees"];

				Log.Instance.EndJob();
				SetClientUIProperties("EmployeeManagerForm", false);
				// The view tab is taken away at start; ApplySecurity adds it back once a row with
				// read rights is current.
				this.RemoveTab("view");
			}
			catch (Exception ex)
			{
				// A failure at any step is only logged, so the form can still open with the steps
				// after it left undone.
				Log.Instance.HandleException(ex);
			}
		}

		/// <summary>
		/// Fills the company selector from DataPool and binds each detail control to one column of
		/// the employees table. Bindings are added and never cleared, so a second call would make
		/// DataBindings.Add throw, since a control property can hold only one binding.
		/// </summary>
		protected void BindControls()
		{
			#region Company Selector initialisation

			// The list is closed before its items are cleared and rebuilt.
			this.comboBoxFilter.DroppedDown = false;
			this.comboBoxFilter.Items.Clear();
			// Each item carries COMPANY_ID as its ID and COMPANY_NAME as its text; LoadDataSet
			// later reads that id back through SelectedItemID.
			foreach (DataRow companyRow in DataPool.Instance.Companies.Tables[0].Rows)
			{
				this.comboBoxFilter.Items.Add(new ComboBoxImageItem(Convert.ToInt32(companyRow["COMPANY_ID"]), companyRow["COMPANY_NAME"].ToString(), 4, String.Empty));
			}
			// The selector starts on the application's current company.
			this.comboBoxFilter.SelectedItemID = Settings.Instance.CurrentCompanyId;

			// With only one company there is nothing to choose, so the selector is hidden.
			if (this.comboBoxFilter.Items.Count == 1)
			{
				this.ComboBoxFilter_Visible = false;
			}
			else
			{
				this.ComboBoxFilter_Visible = true;
			}

			#endregion // Company Selector initialisation

			// Level: View
			datetimepickerBirthDate.DataBindings.Add("Value", this.io.dataset, "employees.BIRTH_DATE");
			// Date pickers bind their Value property; the text boxes below bind Text.
			datetimepickerCarRegistrationExpiry.DataBindings.Add("Value", this.io.dataset, "employees.CAR_REGISTRATION_EXPIRY_DATE");
			datetimepickerIdCardExpiry.DataBindings.Add("Value", this.io.dataset, "employees.ID_CARD_EXPIRY_DATE");
			datetimepickerPassportExpiry.DataBindings.Add("Value", this.io.dataset, "employees.PASSPORT_EXPIRY_DATE");
			datetimepickerDrivingLicenseExpiry.DataBindings.Add("Value", this.io.dataset, "employees.DRIVING_LICENSE_EXPIRY_DATE");
			datetimepickerHireDate.DataBindings.Add("Value", this.io.dataset, "employees.HIRE_DATE");
			datetimepickerFireDate.DataBindings.Add("Value", this.io.dataset, "employees.FIRE_DATE");
			// With the default update mode a text box writes to the row when it validates;
			// FinishEditing then ends the row edit.
			this.textboxPassportNumber.DataBindings.Add("Text", this.io.dataset, "employees.PASSPORT_NUMBER");
			this.textboxIdCardNumber.DataBindings.Add("Text", this.io.dataset, "employees.ID_CARD_NUMBER");
			this.textboxDrivingLicenseNumber.DataBindings.Add("Text", this.io.dataset, "employees.DRIVING_LICENSE_NUMBER");
			this.textboxCarRegistrationNumber.DataBindings.Add("Text", this.io.dataset, "employees.CAR_REGISTRATION_NUMBER");
			this.textboxPhonePrivate.DataBindings.Add("Text", this.io.dataset, "employees.HOME_PHONE");
			this.textboxCity.DataBindings.Add("Text", this.io.dataset, "employees.HOME_CITY");
			this.textBoxCountry.DataBindings.Add("Text", this.io.dataset, "employees.HOME_COUNTRY");
			this.textboxZipCode.DataBindings.Add("Text", this.io.dataset, "employees.HOME_ZIPCODE");
			this.textboxAddress.DataBindings.Add("Text", this.io.dataset, "employees.HOME_ADDRESS");
			this.textboxPhoneMobile.DataBindings.Add("Text", this.io.dataset, "employees.MOBILE_PRIVATE");
			this.textboxTaxNumber.DataBindings.Add("Text", this.io.dataset, "employees.TAX_NUMBER");
			this.textboxSocialSecurityNumber.DataBindings.Add("Text", this.io.dataset, "employees.SOCIAL_SECURITY_NUMBER");
			this.textboxCitizenship.DataBindings.Add("Text", this.io.dataset, "employees.CITIZENSHIP");
			this.textboxMothersName.DataBindings.Add("Text", this.io.dataset, "employees.MOTHERS_NAME");
			this.textboxBirthPlace.DataBindings.Add("Text", this.io.dataset, "employees.BIRTH_PLACE");
			this.textboxRemark.DataBindings.Add("Text", this.io.dataset, "employees.REMARK");
			this.textboxPublicCV.DataBindings.Add("Text", this.io.dataset, "employees.PUBLIC_CV");
			this.textboxPhonePublic.DataBindings.Add("Text", this.io.dataset, "employees.WORK_PHONE");
			this.textboxEmail.DataBindings.Add("Text", this.io.dataset, "employees.EMAIL");
			this.textboxMobilePublic.DataBindings.Add("Text", this.io.dataset, "employees.MOBILE_PUBLIC");
			this.textboxActivity.DataBindings.Add("Text", this.io.dataset, "employees.ACTIVITY");
			this.textboxWorkSite.DataBindings.Add("Text", this.io.dataset, "employees.WORK_SITE");
			// The name field sits on the filter tab, like the work phone, e-mail, activity and
			// work site fields above it.
			this.textboxName.DataBindings.Add("Text", this.io.dataset, "employees.EMPLOYEE_NAME");
		}

		/// <summary>
		/// Reads from the same CurrencyManager the bindings use, so this is the row the controls
		/// are showing.
		/// </summary>
		private DataRow CurrentRow
		{
			get
			{
				try
				{
					// Returns null whenever there is no current row, for example on an empty
					// table, since any exception is swallowed.
					return ((System.Data.DataRowView)BindingContext[io.dataset, "employees"].Current).Row;
				}
				catch
				{
					return null;
				}
			}
		}
        
		/// <summary>
		/// Sets which of Save, New and Delete are enabled for the current company before the base
		/// activation runs. When neither check matches, the buttons keep whatever state they had.
		/// </summary>
		public override void OnTabBaseActivate()
		{
			// The two checks run in this order on purpose: a read-write right enables Save only,
			// and the APA flag checked next turns Save, New and Delete all on, so it wins over the
			// first branch. Both compare a boxed value with Equals, so the match holds only when
			// the returned value has the same type, a string here and a double below, not just the
			// same text or number.
			if (DataLayer.Instance.MERight4Company(Settings.Instance.CurrentCompanyId).Equals("ME_READ_WRITE"))
			{
				// A read-write right on the company allows editing existing employees but not
				// hiring or discharging.
				this.EnableControl(TabBase.MethodType.Save);
				this.DisableControl(TabBase.MethodType.New);
				this.DisableControl(TabBase.MethodType.Delete);
			}

			// 1.0 matches only a double result; an int 1 or a decimal 1 would not be equal under
			// object.Equals.
			if (DataLayer.Instance.IsAPA4Company(Settings.Instance.CurrentCompanyId).Equals(1.0))
			{
				this.EnableControl(TabBase.MethodType.New);
				this.EnableControl(TabBase.MethodType.Delete);
				this.EnableControl(TabBase.MethodType.Save);
			}
			base.OnTabBaseActivate();
		}

		/// <summary>
		/// Clears io.dataset and builds the employees table's columns and key from the database
		/// schema of the employees query, without loading any rows. The shared DataAdapter keeps
		/// this command text after the call, and EnforceConstraints is left false.
		/// </summary>
		protected void FillDataSetSchema()
		{
			// Clear removes the rows of every table in the dataset, not just those of employees.
			io.dataset.Clear();
			// Constraints are switched off before the schema is filled, so the key and type rules
			// from the database are not checked while rows are loaded.
			io.dataset.EnforceConstraints = false;
			// The select text and the data source are joined with a space to form the query used
			// only to read the employees schema.
			DataLayer.Instance.DataAdapter.SelectCommand.CommandText = EmployeeIO.clientInfo.Select + " " + EmployeeIO.clientInfo.DataSource;
			// SchemaType.Source keeps the column names as the database returns them, and the table
			// is created or matched under the name "employees".
			DataLayer.Instance.DataAdapter.FillSchema(io.dataset,System.Data.SchemaType.Source,"employees");
		}

		/// <summary>
		/// Reloads the employees for the company chosen in the selector. Edits are committed, the
		/// company id is stored under FILTER on the employees table, io.LoadDataSet fills the rows,
		/// and then the controls and current-row state are refreshed.
		/// </summary>
		public override void LoadDataSet(object sender, System.EventArgs e)
		{
			try
			{
				try
				{
					// Pending edits are committed before reloading, or they would be lost with the
					// old rows.
					FinishEditing();

					BeginInit();
					try
					{
						// The selected company becomes the current company for the whole
						// application, not just for this form.
						Settings.Instance.CurrentCompanyId = Convert.ToInt32(this.comboBoxFilter.SelectedItemID);
						// ExtendedProperties is a Hashtable, whose Add throws when the key exists,
						// so the old company filter is removed before the new one is added.
						// Removing a missing key does nothing, so the first load is fine too.
						io.dataset.Tables["employees"].ExtendedProperties.Remove("FILTER");
						io.dataset.Tables["employees"].ExtendedProperties.Add("FILTER", Convert.ToInt32(this.comboBoxFilter.SelectedItemID));
						// The sender and arguments are passed on unchanged to the io loader.
						io.LoadDataSet(sender, e);
					}
					finally
					{
						// EndInit sits in finally so the form leaves init mode even if the load
						// fails.
						EndInit();
					}

					// PositionChanged runs after the load so that the grids, the photo and tab
					// access match the new current row.
					CustomizeControls();
					PositionChanged();
					BubbleHelp.Show(this);
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);
				}
			}
			finally
			{
				// The outer finally ends the job even when loading failed and the exception has
				// already been logged.
				Log.Instance.EndJob();	// Employee_Manager_Form: open employee(s) table
			}
		}
        
		/// <summary>
		/// Hires an employee through HireEmployeeForm. The database record is created by
		/// DataLayer.CreateEmployee, a matching row is added to the employees table and marked
		/// unchanged, and the form then moves to it. Cancelling the dialog changes nothing.
		/// </summary>
		protected void OnNew(object sender, System.EventArgs e)
		{
            Calmelix.Core.Forms.HireEmployeeForm frm = new Calmelix.Core.Forms.HireEmployeeForm();
			try
			{
				try
				{
					if (frm.ShowDialog() == DialogResult.OK)
					{
						// The job starts only after the dialog is confirmed.
						Log.Instance.BeginJob("Company-00212562"); // Employee_Manager_Form: hire employee

						// NewRow takes the table's column defaults; every column not set below
						// stays at its default or DBNull.
						DataRow dataRow = io.dataset.Tables["employees"].NewRow();

						// A new user gets the dialog's user name and password as the login;
						// otherwise the common login is used and the dialog's credentials go into
						// the last two text arguments instead.
						if (frm.UserType == HireEmployeeForm.UserTypes.Unique)
						{
							// The id returned by CreateEmployee becomes the row's EMPLOYEE_ID.
							dataRow["EMPLOYEE_ID"] = DataLayer.Instance.CreateEmployee(frm.EmployeeName, frm.UserName, frm.Password, String.Empty, String.Empty, Settings.Instance.CurrentCompanyId);
						}
						else
						{
							dataRow["EMPLOYEE_ID"] = DataLayer.Instance.CreateEmployee(frm.EmployeeName, DataLayer.Instance.UserId_Common, DataLayer.Instance.Password_Common, frm.UserName, frm.Password, Settings.Instance.CurrentCompanyId);
						}

						dataRow["EMPLOYEE_NAME"] = frm.EmployeeName;
						dataRow["COMPANY_ID"] = Settings.Instance.CurrentCompanyId;
						// With ME_READ_WRITE, ApplySecurity shows and enables both the list and
						// view tabs for this row.
						dataRow["ME_RIGHT"] = "ME_READ_WRITE";
						// The hire date CreateEmployee stored (today), so that a save keeps it.
						dataRow["HIRE_DATE"] = DateTime.Today;

						// The row also gets COMPANY_ID from the current company, which LoadDataSet
						// took from the selector.
						io.dataset.Tables["employees"].Rows.Add(dataRow);
						// The employee has already been created in the database by CreateEmployee,
						// so the new row is marked Unchanged here; otherwise the next save would
						// try to insert it a second time.
						dataRow.AcceptChanges();

						// Jumps to the newly added row, which is last in the table.
						MoveLastEvent(sender, e);
						// The shared employee lists are requeried so other screens see the new
						// hire.
						DataPool.Instance.RequeryEmployees4APA();
					}
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);	
				}
			}
			finally
			{
				Log.Instance.EndJob();	// Employee_Manager_Form: hire employee
			}
		}

		/// <summary>
		/// Discharges the current employee after confirmation; the row stays in the table with a
		/// fire date.
		/// </summary>
		protected void OnDelete(object sender, System.EventArgs e)
		{
			// An empty table returns before anything is committed or shown.
			if (io.dataset.Tables["employees"].Rows.Count == 0)
				return;

			// Edits are committed first so the FIRE_DATE check sees a date just entered in the
			// picker.
			FinishEditing();
			DataRowView currentRow = (DataRowView)BindingContext[io.dataset, "employees"].Current;
			// Deleting never removes a row: it discharges the employee. A row that already has a
			// fire date is treated as discharged and only gets a warning.
			if (currentRow["FIRE_DATE"] != DBNull.Value)
			{
				Log.Instance.NotifyUser("Company-00214119",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// Only an OK answer from the Discharge/Cancel prompt goes on to the database.
			if (Log.Instance.NotifyUser("Company-00214288","Discharge","Cancel") == DialogResult.OK)
			{
				try
				{
					Log.Instance.BeginJob("Company-00214481"); // Employee_Manager_Form: DropEmployee

					// The database drop comes first, then the fire date is set, the screen
					// recolored by PositionChanged, and the row saved; if DropEmployee throws, the
					// row keeps no fire date.
					DataLayer.Instance.DropEmployee(currentRow["EMPLOYEE_ID"]);
					// DateTime.Now keeps the time of day, whereas OnNew stores HIRE_DATE as
					// DateTime.Today, midnight.
					currentRow["FIRE_DATE"] = DateTime.Now;
					PositionChanged();
					// SaveDataSet saves only when ClientRecordingID is zero or less; otherwise the
					// new fire date stays in the dataset unsaved, though DropEmployee has already
					// run.
					SaveDataSet(sender, e);

					Log.Instance.EndJob("Employee has been discharged successfully");	// Employee_Manager_Form: DropEmployee
				}
				catch (Exception ex)
				{
					Log.Instance.HandleException(ex);	
				}
			}
		}

		/// <summary>
		/// Commits pending edits of the employees binding and of both grids. The grids are finished
		/// even when io.dataset is null.
		/// </summary>
		protected override void FinishEditing()
		{
			if (io.dataset != null)
			{
				BindingContext[io.dataset, "employees"].EndCurrentEdit();
			}
			gridControlQualifications.FinishEditing();
			gridControlSkills.FinishEditing();
		}

		/// <summary>
		/// Commits open edits and saves through io, passing TabBaseClosing and storing the result
		/// in TabBaseClosingCancel.
		/// </summary>
		public override void SaveDataSet(object sender, System.EventArgs e)
		{
			try
			{
				// Saving happens only when ClientRecordingID is zero or less; any positive value
				// shows a short "Not Saved." notice instead.
				if (DataLayer.Instance.ClientRecordingID <= 0)
				{
					// Edits still open in the bound controls and both grids must be committed
					// first, or the save would miss them.
					FinishEditing();
					TabBaseClosingCancel = io.SaveDataSet(TabBaseClosing);
				}
				else
				{
					// The notice is shown for one second.
					Log.Instance.NotifyUser("Not Saved.", new TimeSpan(0, 0, 1));
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex, this);
				// In this method EndJob runs only on the failure path.
				Log.Instance.EndJob();
			}
		}

		/// <summary>
		/// Each Move handler logs a job, sets the shared CurrencyManager's Position and then
		/// refreshes the screen through PositionChanged.
		/// </summary>
		public void MoveFirst(object sender, System.EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Core-001013327"); // Move first

				// On an empty list the manager ignores the new position; PositionChanged then
				// finds no current row and disables the tab control.
				this.BindingContext[io.dataset, "employees"].Position = 0;

				PositionChanged();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();	// Move first
			}
		}

		public void MovePrev(object sender, System.EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Core-001013859"); // Move previous

				// At the first row this asks for -1, which the CurrencyManager clamps to 0, so
				// nothing moves but PositionChanged still runs.
				this.BindingContext[io.dataset, "employees"].Position = this.BindingContext[io.dataset, "employees"].Position - 1;
				PositionChanged();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();	// Move previous
			}
		}

		public void MoveNext(object sender, System.EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Core-001014457"); // Move next

				// Past the last row the value is clamped back; with 5 rows at position 4, 5
				// becomes 4.
				this.BindingContext[io.dataset, "employees"].Position = this.BindingContext[io.dataset, "employees"].Position + 1;
				PositionChanged();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();	// Move next
			}
		}

		public void MoveLast(object sender, System.EventArgs e)
		{
			try
			{
				Log.Instance.BeginJob("Core-001015054"); // Move last

				// MoveLast uses the table's row count, so it lands on the last row, including one
				// just added by OnNew.
				this.BindingContext[io.dataset, "employees"].Position = io.dataset.Tables["employees"].Rows.Count - 1;
				PositionChanged();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();	// Move last
			}
		}

		/// <summary>
		/// Brings every part of the screen in line with the current employee: tab access, the two
		/// grids, the photo and the background color. Errors are logged and can leave the screen
		/// partly updated.
		/// </summary>
		public void PositionChanged()
		{
			// The tab control is enabled first and then disabled again when there is no current
			// row, so an empty table always leaves it disabled.
			tabControl.Enabled = true;
			try
			{
				if (CurrentRow == null)
				{
					tabControl.Enabled = false;
				}
				else
				{
					// Qualifications and skills are fetched only while the view tab is shown, so the
					// current row's rights put it back (or take it away) first. The view parameter
					// must be set to the current employee before both queries run, since they read it.
					ApplySecurity();
					// The grids are filled only when ApplySecurity has left the view tab in place.
					if (this.tabControl.TabPages.Contains(view))
					{
						// A row still being typed into either grid is added first, for the employee it was typed for.
						gridControlQualifications.FinishEditing();
						gridControlSkills.FinishEditing();
						DataLayer.Instance.SetViewParam("VP_XXX_SEC_EMPLOYEE_QU_SK_AF","EMPLOYEE_ID", ((System.Data.DataRowView)BindingContext[io.dataset, "employees"].Current)["EMPLOYEE_ID"].ToString());
						// The two tables keep the rows of every employee shown so far, unsaved ones too: an
						// employee's rows are queried once, and the grids show the current employee's.
						string employee = "EMPLOYEE_ID = " + Convert.ToInt32(CurrentRow["EMPLOYEE_ID"]);
						// With EMPLOYEE_ID 42 the filter is "EMPLOYEE_ID = 42". Added, unchanged,
						// modified and deleted rows all count, and the query runs only when none
						// match, so an employee with no rows at all is queried again on every
						// visit.
						if (io.dataset.Tables[EmployeeIO.clientInfoQualifications_.DataSource].Select(employee, null, DataViewRowState.CurrentRows | DataViewRowState.Deleted).Length == 0)
							DataLayer.Instance.GetSQLResult(EmployeeIO.clientInfoQualifications_, io.dataset.Tables[EmployeeIO.clientInfoQualifications_.DataSource], false);
						if (io.dataset.Tables[EmployeeIO.clientInfoSkills_.DataSource].Select(employee, null, DataViewRowState.CurrentRows | DataViewRowState.Deleted).Length == 0)
							DataLayer.Instance.GetSQLResult(EmployeeIO.clientInfoSkills_, io.dataset.Tables[EmployeeIO.clientInfoSkills_.DataSource], false);
						// The chained assignment gives both grid views the same filter string.
						gridControlQualifications.DataView.RowFilter = gridControlSkills.DataView.RowFilter = employee;
						// A row typed into either grid belongs to this employee.
						io.dataset.Tables[EmployeeIO.clientInfoQualifications_.DataSource].Columns["EMPLOYEE_ID"].DefaultValue = CurrentRow["EMPLOYEE_ID"];
						io.dataset.Tables[EmployeeIO.clientInfoSkills_.DataSource].Columns["EMPLOYEE_ID"].DefaultValue = CurrentRow["EMPLOYEE_ID"];
					}

					try
					{
						// Any failure here, such as a null FOTO_FILE that cannot be cast to a byte
						// array or bytes that are not an image, falls back to the default picture
						// from the form's resources.
						this.pictureboxEmployeePhoto.Image = Image.FromStream(new MemoryStream((byte[])CurrentRow["FOTO_FILE"]));
					}
					catch
					{
						// Loads the same resource the designer used for the starting picture.
						this.pictureboxEmployeePhoto.Image = ((System.Drawing.Bitmap)(new System.Resources.ResourceManager(typeof(Calmelix.Modules.Company.EmployeeManagerForm)).GetObject("pictureboxEmployeePhoto.Image")));
					}
				}
				// A row that is not discharged goes back to the normal control color.
				Color filteredOutColor = SystemColors.Control;
				// Discharged employees, those with a fire date, are shown on a beige background on
				// all three tabs.
				if (CurrentRow != null && CurrentRow["FIRE_DATE"] != DBNull.Value)
					filteredOutColor = Color.Beige;

				// filter, list and view are the three tab pages, colored together.
				filter.BackColor = filteredOutColor;
				list.BackColor = filteredOutColor;
				view.BackColor = filteredOutColor;

				// Security is applied last so that its Enabled settings override the ones made
				// above.
				ApplySecurity();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);				
			}
		}
        
		/// <summary>
		/// Access follows ME_RIGHT of the current row. Any other value, and an empty table, leave
		/// the tabs as they are.
		/// </summary>
		protected void ApplySecurity()
		{
			if (this.io.dataset.Tables["employees"].Rows.Count != 0) 
			{
				// A DBNull ME_RIGHT turns into an empty string here and matches no case.
				switch (((System.Data.DataRowView)BindingContext[io.dataset, "employees"].Current)["ME_RIGHT"].ToString())
				{
					// No access removes the list and view tabs entirely rather than just disabling
					// them.
					case "ME_NO_ACCESS":
						// Removed pages can come back only through the read-only or read-write
						// cases on a later row.
						tabControl.TabPages.Remove(list);
						tabControl.TabPages.Remove(view);
						tabControl.Enabled = false;
						break;
					// Read-only puts both tabs back if an earlier row had removed them, but
					// disables their contents.
					case "ME_READ_ONLY":
						tabControl.Enabled = true;
						if (! tabControl.TabPages.Contains(list))
							tabControl.TabPages.Add(list);
						if (! tabControl.TabPages.Contains(view))
							tabControl.TabPages.Add(view);
						// Disabling a page disables all its child controls, so the bound fields
						// and grids can be seen but not edited.
						list.Enabled = false;
						view.Enabled = false;
						break;
					// Read-write is like read-only but leaves both pages enabled.
					case "ME_READ_WRITE":
						tabControl.Enabled = true;
						if (! tabControl.TabPages.Contains(list))
							tabControl.TabPages.Add(list);
						if (! tabControl.TabPages.Contains(view))
							tabControl.TabPages.Add(view);
						list.Enabled = true;
						view.Enabled = true;
						break;
				}
				// The grids were hidden with the view tab (RemoveTab) and come back with it.
				gridControlQualifications.Visible = gridControlSkills.Visible = true;
			}
		}
        
		/// <summary>
		/// Also fires when a binding changes the text on moving to another row, so the button
		/// follows each employee's address.
		/// </summary>
		private void textboxEmployeeEmail_TextChanged(object sender, EventArgs e)
		{
			// The mail button is usable only when an address has been typed.
			this.buttonEmail.Enabled = (this.textboxEmail.Text.Length != 0) ? true : false;
		}

		/// <summary>
		/// The address is used exactly as typed, with nothing checked first.
		/// </summary>
		private void buttonEmployeeEmail_Click(object sender, EventArgs e)
		{
			// Opens the default mail program through a mailto link with the typed address.
			System.Diagnostics.Process.Start("mailto:" + this.textboxEmail.Text);
		}

		/// <summary>
		/// Lets the user pick an image file, shows it at once and stores its bytes in the current
		/// row.
		/// </summary>
		private void pictureboxEmployeePhoto_DoubleClick(object sender, EventArgs e)
		{
			// Only a read-write row allows changing the photo, and only when the table has rows.
			if ((io.dataset.Tables["employees"].Rows.Count != 0) && (((System.Data.DataRowView)BindingContext[io.dataset, "employees"].Current)["ME_RIGHT"].ToString() == "ME_READ_WRITE"))
			{
				// No file filter is set, so any file can be chosen; a file that is not an image is
				// caught below.
				OpenFileDialog dialog = new OpenFileDialog();
				// The title is looked up through GetClientMessage rather than shown as written.
				dialog.Title = Log.Instance.GetClientMessage("Select Employee's Photo");
				dialog.Multiselect = false;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					try
					{
						Log.Instance.BeginJob("Company-00228109"); // Employee_Manager_Form: open image file

						using (FileStream fs = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read))
						{
							// The whole file is read into memory; the same bytes are shown and
							// stored in FOTO_FILE.
							Byte[] pic = new Byte[fs.Length];
							// The file length is cast to int for Read's count argument.
							fs.Read(pic, 0, (int)fs.Length);
							this.pictureboxEmployeePhoto.Image = Image.FromStream(new MemoryStream(pic));
							// Writing the column marks the employees row as modified in the
							// dataset, so the photo goes with the next save.
							CurrentRow["FOTO_FILE"] = pic;
						}
					}
					catch (Exception ex)
					{
						// An exception from System.Drawing means the file could not be read as an
						// image, which gets a warning instead of the general error handling.
						if (ex.Source == "System.Drawing")
						{
							Log.Instance.NotifyUser("Company-00228750", MessageBoxButtons.OK, MessageBoxIcon.Warning);								
						}
						else
						{
							Log.Instance.HandleException(ex);	
						}
					}
					finally
					{
						Log.Instance.EndJob();	// Employee_Manager_Form: open image file
					}
				}
			}
		}

		#region Designer generated code
        
		/// <summary>
		/// Designer layout. list holds the detail and remark groups, view holds the two grids,
		/// which start hidden until ApplySecurity shows them, and filter holds the public data, the
		/// photo and the CV text. The tab control, the pages, comboBoxFilter and the window buttons
		/// come from the base class and are only adjusted here. The hire and fire date pickers
		/// start disabled, and the photo double-click and the e-mail handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calmelix.Modules.Company.EmployeeManagerForm));
            this.groupboxPublicCV = new System.Windows.Forms.GroupBox();
            this.panelPublicCV = new System.Windows.Forms.Panel();
            this.textboxPublicCV = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureboxEmployeePhoto = new System.Windows.Forms.PictureBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.groupboxEmployeeBasicData = new System.Windows.Forms.GroupBox();
            this.panelBasicData = new System.Windows.Forms.Panel();
            this.textboxPhonePublic = new System.Windows.Forms.TextBox();
            this.buttonEmail = new System.Windows.Forms.Button();
            this.labelMobilePublic = new System.Windows.Forms.Label();
            this.textboxEmail = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textboxMobilePublic = new System.Windows.Forms.TextBox();
            this.labelActivity = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.textboxActivity = new System.Windows.Forms.TextBox();
            this.labelWorkSite = new System.Windows.Forms.Label();
            this.textboxWorkSite = new System.Windows.Forms.TextBox();
            this.textboxName = new System.Windows.Forms.TextBox();
            this.labelPhonePublic = new System.Windows.Forms.Label();
            this.groupboxEmployeeDetailData = new System.Windows.Forms.GroupBox();
            this.panelDetailData = new System.Windows.Forms.Panel();
            this.datetimepickerFireDate = new Calmelix.Core.Controls.CSDateTimePicker();
            this.labelFireDate = new System.Windows.Forms.Label();
            this.textboxPassportNumber = new System.Windows.Forms.TextBox();
            this.labelEmployeePassport = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.datetimepickerDrivingLicenseExpiry = new Calmelix.Core.Controls.CSDateTimePicker();
            this.datetimepickerHireDate = new Calmelix.Core.Controls.CSDateTimePicker();
            this.textboxIdCardNumber = new System.Windows.Forms.TextBox();
            this.labelEmployeeHireDate = new System.Windows.Forms.Label();
            this.datetimepickerPassportExpiry = new Calmelix.Core.Controls.CSDateTimePicker();
            this.textboxDrivingLicenseNumber = new System.Windows.Forms.TextBox();
            this.labelEmployeeIDCard = new System.Windows.Forms.Label();
            this.labelEmployeeCarPermission = new System.Windows.Forms.Label();
            this.labelEmployeeDrivingLicense = new System.Windows.Forms.Label();
            this.textboxCarRegistrationNumber = new System.Windows.Forms.TextBox();
            this.datetimepickerCarRegistrationExpiry = new Calmelix.Core.Controls.CSDateTimePicker();
            this.datetimepickerIdCardExpiry = new Calmelix.Core.Controls.CSDateTimePicker();
            this.label21 = new System.Windows.Forms.Label();
            this.textboxPhonePrivate = new System.Windows.Forms.TextBox();
            this.textboxCity = new System.Windows.Forms.TextBox();
            this.labelEmployeeZipCode = new System.Windows.Forms.Label();
            this.textBoxCountry = new System.Windows.Forms.TextBox();
            this.labelEmployeePhonePrivate = new System.Windows.Forms.Label();
            this.textboxZipCode = new System.Windows.Forms.TextBox();
            this.labelEmployeeCountry = new System.Windows.Forms.Label();
            this.labelEmployeeMobilePrivate = new System.Windows.Forms.Label();
            this.textboxAddress = new System.Windows.Forms.TextBox();
            this.textboxPhoneMobile = new System.Windows.Forms.TextBox();
            this.labelEmployeeCity = new System.Windows.Forms.Label();
            this.labelEmployeeAddress = new System.Windows.Forms.Label();
            this.textboxTaxNumber = new System.Windows.Forms.TextBox();
            this.labelEmployeeBirthPlace = new System.Windows.Forms.Label();
            this.datetimepickerBirthDate = new Calmelix.Core.Controls.CSDateTimePicker();
            this.labelTaxNumber = new System.Windows.Forms.Label();
            this.labelMothersName = new System.Windows.Forms.Label();
            this.labelBirthDate = new System.Windows.Forms.Label();
            this.textboxSocialSecurityNumber = new System.Windows.Forms.TextBox();
            this.textboxCitizenship = new System.Windows.Forms.TextBox();
            this.textboxMothersName = new System.Windows.Forms.TextBox();
            this.textboxBirthPlace = new System.Windows.Forms.TextBox();
            this.labelSocialSecurityNumber = new System.Windows.Forms.Label();
            this.labelCitizenship = new System.Windows.Forms.Label();
            this.groupboxEmployeeRemark = new System.Windows.Forms.GroupBox();
            this.panelRemark = new System.Windows.Forms.Panel();
            this.textboxRemark = new System.Windows.Forms.TextBox();
            this.gridControlSkills = new Calmelix.Core.Controls.CSDataGrid();
            this.gridControlQualifications = new Calmelix.Core.Controls.CSDataGrid();
            this.panel2.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.list.SuspendLayout();
            this.view.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelWindowsButtons.SuspendLayout();
            this.filter.SuspendLayout();
            this.groupboxPublicCV.SuspendLayout();
            this.panelPublicCV.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxEmployeePhoto)).BeginInit();
            this.groupboxEmployeeBasicData.SuspendLayout();
            this.panelBasicData.SuspendLayout();
            this.groupboxEmployeeDetailData.SuspendLayout();
            this.panelDetailData.SuspendLayout();
            this.groupboxEmployeeRemark.SuspendLayout();
            this.panelRemark.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSkills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlQualifications)).BeginInit();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Controls.Add(this.groupboxEmployeeDetailData);
            this.list.Controls.Add(this.groupboxEmployeeRemark);
            this.list.Text = "Részletes adatok";
            // 
            // comboBoxFilter
            // 
            this.comboBoxFilter.Text = "";
            // 
            // view
            // 
            this.view.Controls.Add(this.gridControlQualifications);
            this.view.Controls.Add(this.gridControlSkills);
            this.view.Text = "Képességek és végzettségek";
            this.view.Controls.SetChildIndex(this.labelNoDataInfo, 0);
            this.view.Controls.SetChildIndex(this.gridControlSkills, 0);
            this.view.Controls.SetChildIndex(this.gridControlQualifications, 0);
            // 
            // labelFilter
            // 
            this.labelFilter.Text = "Cégek -->";
            // 
            // labelNoDataInfo
            // 
            this.labelNoDataInfo.Visible = false;
            // 
            // buttonRestore
            // 
            this.buttonRestore.FlatAppearance.BorderSize = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.FlatAppearance.BorderSize = 0;
            // 
            // buttonMinimizeMainform
            // 
            this.buttonMinimizeMainform.FlatAppearance.BorderSize = 0;
            // 
            // filter
            // 
            this.filter.Controls.Add(this.groupboxPublicCV);
            this.filter.Controls.Add(this.groupBox1);
            this.filter.Controls.Add(this.groupboxEmployeeBasicData);
            this.filter.Text = "Alkalmazott publikus adatai";
            // 
            // groupboxPublicCV
            // 
            this.groupboxPublicCV.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupboxPublicCV.BackColor = System.Drawing.Color.Transparent;
            this.groupboxPublicCV.Controls.Add(this.panelPublicCV);
            this.groupboxPublicCV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.groupboxPublicCV.Location = new System.Drawing.Point(8, 296);
            this.groupboxPublicCV.Name = "groupboxPublicCV";
            this.groupboxPublicCV.Size = new System.Drawing.Size(1152, 208);
            this.groupboxPublicCV.TabIndex = 15;
            this.groupboxPublicCV.TabStop = false;
            this.groupboxPublicCV.Text = "Bemutatkozás";
            // 
            // panelPublicCV
            // 
            this.panelPublicCV.Controls.Add(this.textboxPublicCV);
            this.panelPublicCV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPublicCV.Location = new System.Drawing.Point(3, 16);
            this.panelPublicCV.Name = "panelPublicCV";
            this.panelPublicCV.Size = new System.Drawing.Size(1146, 189);
            this.panelPublicCV.TabIndex = 16;
            // 
            // textboxPublicCV
            // 
            this.textboxPublicCV.AcceptsReturn = true;
            this.textboxPublicCV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textboxPublicCV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.textboxPublicCV.Location = new System.Drawing.Point(0, 0);
            this.textboxPublicCV.MaxLength = 4000;
            this.textboxPublicCV.Multiline = true;
            this.textboxPublicCV.Name = "textboxPublicCV";
            this.textboxPublicCV.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textboxPublicCV.Size = new System.Drawing.Size(1146, 189);
            this.textboxPublicCV.TabIndex = 17;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.pictureboxEmployeePhoto);
            this.groupBox1.Controls.Add(this.labelInfo);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(214, 284);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alkalmazott Fényképe";
            // 
            // pictureboxEmployeePhoto
            // 
            this.pictureboxEmployeePhoto.BackColor = System.Drawing.SystemColors.Control;
            this.pictureboxEmployeePhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureboxEmployeePhoto.Image = ((System.Drawing.Image)(resources.GetObject("pictureboxEmployeePhoto.Image")));
            this.pictureboxEmployeePhoto.Location = new System.Drawing.Point(3, 16);
            this.pictureboxEmployeePhoto.Name = "pictureboxEmployeePhoto";
            this.pictureboxEmployeePhoto.Size = new System.Drawing.Size(208, 230);
            this.pictureboxEmployeePhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureboxEmployeePhoto.TabIndex = 0;
            this.pictureboxEmployeePhoto.TabStop = false;
            this.pictureboxEmployeePhoto.DoubleClick += new System.EventHandler(this.pictureboxEmployeePhoto_DoubleClick);
            // 
            // labelInfo
            // 
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelInfo.Location = new System.Drawing.Point(3, 246);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(208, 35);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "Double-click image to update employee's photo";
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupboxEmployeeBasicData
            // 
            this.groupboxEmployeeBasicData.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupboxEmployeeBasicData.BackColor = System.Drawing.Color.Transparent;
            this.groupboxEmployeeBasicData.Controls.Add(this.panelBasicData);
            this.groupboxEmployeeBasicData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.groupboxEmployeeBasicData.Location = new System.Drawing.Point(232, 8);
            this.groupboxEmployeeBasicData.Name = "groupboxEmployeeBasicData";
            this.groupboxEmployeeBasicData.Size = new System.Drawing.Size(928, 284);
            this.groupboxEmployeeBasicData.TabIndex = 1;
            this.groupboxEmployeeBasicData.TabStop = false;
            this.groupboxEmployeeBasicData.Text = "Alkalmazott Alap Adatai";
            // 
            // panelBasicData
            // 
            this.panelBasicData.Controls.Add(this.textboxPhonePublic);
            this.panelBasicData.Controls.Add(this.buttonEmail);
            this.panelBasicData.Controls.Add(this.labelMobilePublic);
            this.panelBasicData.Controls.Add(this.textboxEmail);
            this.panelBasicData.Controls.Add(this.labelEmail);
            this.panelBasicData.Controls.Add(this.textboxMobilePublic);
            this.panelBasicData.Controls.Add(this.labelActivity);
            this.panelBasicData.Controls.Add(this.labelName);
            this.panelBasicData.Controls.Add(this.textboxActivity);
            this.panelBasicData.Controls.Add(this.labelWorkSite);
            this.panelBasicData.Controls.Add(this.textboxWorkSite);
            this.panelBasicData.Controls.Add(this.textboxName);
            this.panelBasicData.Controls.Add(this.labelPhonePublic);
            this.panelBasicData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBasicData.Location = new System.Drawing.Point(3, 16);
            this.panelBasicData.Name = "panelBasicData";
            this.panelBasicData.Size = new System.Drawing.Size(922, 265);
            this.panelBasicData.TabIndex = 2;
            // 
            // textboxPhonePublic
            // 
            this.textboxPhonePublic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.textboxPhonePublic.Location = new System.Drawing.Point(8, 152);
            this.textboxPhonePublic.MaxLength = 30;
            this.textboxPhonePublic.Name = "textboxPhonePublic";
            this.textboxPhonePublic.Size = new System.Drawing.Size(100, 20);
            this.textboxPhonePublic.TabIndex = 9;
            // 
            // buttonEmail
            // 
            this.buttonEmail.BackColor = System.Drawing.SystemColors.Control;
            this.buttonEmail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonEmail.Image = ((System.Drawing.Image)(resources.GetObject("buttonEmail.Image")));
            this.buttonEmail.Location = new System.Drawing.Point(312, 236);
            this.buttonEmail.Name = "buttonEmail";
            this.buttonEmail.Size = new System.Drawing.Size(24, 24);
            this.buttonEmail.TabIndex = 14;
            this.buttonEmail.UseVisualStyleBackColor = true;
            this.buttonEmail.Click += new System.EventHandler(this.buttonEmployeeEmail_Click);
            // 
            // labelMobilePublic
            // 
            this.labelMobilePublic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelMobilePublic.Location = new System.Drawing.Point(8, 180);
            this.labelMobilePublic.Name = "labelMobilePublic";
            this.labelMobilePublic.Size = new System.Drawing.Size(100, 15);
            this.labelMobilePublic.TabIndex = 10;
            this.labelMobilePublic.Text = "Mobil Telefon";
            // 
            // textboxEmail
            // 
            this.textboxEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.textboxEmail.Location = new System.Drawing.Point(8, 240);
            this.textboxEmail.MaxLength = 60;
            this.textboxEmail.Name = "textboxEmail";
            this.textboxEmail.Size = new System.Drawing.Size(300, 20);
            this.textboxEmail.TabIndex = 13;
            this.textboxEmail.TextChanged += new System.EventHandler(this.textboxEmployeeEmail_TextChanged);
            // 
            // labelEmail
            // 
            this.labelEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelEmail.Location = new System.Drawing.Point(8, 224);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(36, 16);
            this.labelEmail.TabIndex = 12;
            this.labelEmail.Text = "E-Mail";
            // 
            // textboxMobilePublic
            // 
            this.textboxMobilePublic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.textboxMobilePublic.Location = new System.Drawing.Point(8, 196);
            this.textboxMobilePublic.MaxLength = 30;
            this.textboxMobilePublic.Name = "textboxMobilePublic";
            this.textboxMobilePublic.Size = new System.Drawing.Size(100, 20);
            this.textboxMobilePublic.TabIndex = 11;
            // 
            // labelActivity
            // 
            this.labelActivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelActivity.Location = new System.Drawing.Point(8, 48);
            this.labelActivity.Name = "labelActivity";
            this.labelActivity.Size = new System.Drawing.Size(188, 15);
            this.labelActivity.TabIndex = 4;
            this.labelActivity.Text = "Munkaköre";
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelName.Location = new System.Drawing.Point(8, 4);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(300, 16);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Neve";
            // 
            // textboxActivity
            // 
            this.textboxActivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.textboxActivity.Location = new System.Drawing.Point(8, 64);
            this.textboxActivity.MaxLength = 60;
            this.textboxActivity.Name = "textboxActivity";
            this.textboxActivity.Size = new System.Drawing.Size(188, 20);
            this.textboxActivity.TabIndex = 5;
            // 
            // labelWorkSite
            // 
            this.labelWorkSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelWorkSite.Location = new System.Drawing.Point(8, 92);
            this.labelWorkSite.Name = "labelWorkSite";
            this.labelWorkSite.Size = new System.Drawing.Size(188, 15);
            this.labelWorkSite.TabIndex = 6;
            this.labelWorkSite.Text = "Telephely";
            // 
            // textboxWorkSite
            // 
            this.textboxWorkSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.textboxWorkSite.Location = new System.Drawing.Point(8, 108);
            this.textboxWorkSite.MaxLength = 50;
            this.textboxWorkSite.Name = "textboxWorkSite";
            this.textboxWorkSite.Size = new System.Drawing.Size(188, 20);
            this.textboxWorkSite.TabIndex = 7;
            // 
            // textboxName
            // 
            this.textboxName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.textboxName.Location = new System.Drawing.Point(8, 20);
            this.textboxName.MaxLength = 100;
            this.textboxName.Name = "textboxName";
            this.textboxName.Size = new System.Drawing.Size(300, 20);
            this.textboxName.TabIndex = 3;
            // 
            // labelPhonePublic
            // 
            this.labelPhonePublic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelPhonePublic.Location = new System.Drawing.Point(8, 136);
            this.labelPhonePublic.Name = "labelPhonePublic";
            this.labelPhonePublic.Size = new System.Drawing.Size(100, 15);
            this.labelPhonePublic.TabIndex = 8;
            this.labelPhonePublic.Text = "Telefon";
            // 
            // groupboxEmployeeDetailData
            // 
            this.groupboxEmployeeDetailData.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupboxEmployeeDetailData.BackColor = System.Drawing.Color.Transparent;
            this.groupboxEmployeeDetailData.Controls.Add(this.panelDetailData);
            this.groupboxEmployeeDetailData.Location = new System.Drawing.Point(8, 8);
            this.groupboxEmployeeDetailData.Name = "groupboxEmployeeDetailData";
            this.groupboxEmployeeDetailData.Size = new System.Drawing.Size(1058, 324);
            this.groupboxEmployeeDetailData.TabIndex = 44;
            this.groupboxEmployeeDetailData.TabStop = false;
            // 
            // panelDetailData
            // 
            this.panelDetailData.Controls.Add(this.datetimepickerFireDate);
            this.panelDetailData.Controls.Add(this.labelFireDate);
            this.panelDetailData.Controls.Add(this.textboxPassportNumber);
            this.panelDetailData.Controls.Add(this.labelEmployeePassport);
            this.panelDetailData.Controls.Add(this.label1);
            this.panelDetailData.Controls.Add(this.datetimepickerDrivingLicenseExpiry);
            this.panelDetailData.Controls.Add(this.datetimepickerHireDate);
            this.panelDetailData.Controls.Add(this.textboxIdCardNumber);
            this.panelDetailData.Controls.Add(this.labelEmployeeHireDate);
            this.panelDetailData.Controls.Add(this.datetimepickerPassportExpiry);
            this.panelDetailData.Controls.Add(this.textboxDrivingLicenseNumber);
            this.panelDetailData.Controls.Add(this.labelEmployeeIDCard);
            this.panelDetailData.Controls.Add(this.labelEmployeeCarPermission);
            this.panelDetailData.Controls.Add(this.labelEmployeeDrivingLicense);
            this.panelDetailData.Controls.Add(this.textboxCarRegistrationNumber);
            this.panelDetailData.Controls.Add(this.datetimepickerCarRegistrationExpiry);
            this.panelDetailData.Controls.Add(this.datetimepickerIdCardExpiry);
            this.panelDetailData.Controls.Add(this.label21);
            this.panelDetailData.Controls.Add(this.textboxPhonePrivate);
            this.panelDetailData.Controls.Add(this.textboxCity);
            this.panelDetailData.Controls.Add(this.labelEmployeeZipCode);
            this.panelDetailData.Controls.Add(this.textBoxCountry);
            this.panelDetailData.Controls.Add(this.labelEmployeePhonePrivate);
            this.panelDetailData.Controls.Add(this.textboxZipCode);
            this.panelDetailData.Controls.Add(this.labelEmployeeCountry);
            this.panelDetailData.Controls.Add(this.labelEmployeeMobilePrivate);
            this.panelDetailData.Controls.Add(this.textboxAddress);
            this.panelDetailData.Controls.Add(this.textboxPhoneMobile);
            this.panelDetailData.Controls.Add(this.labelEmployeeCity);
            this.panelDetailData.Controls.Add(this.labelEmployeeAddress);
            this.panelDetailData.Controls.Add(this.textboxTaxNumber);
            this.panelDetailData.Controls.Add(this.labelEmployeeBirthPlace);
            this.panelDetailData.Controls.Add(this.datetimepickerBirthDate);
            this.panelDetailData.Controls.Add(this.labelTaxNumber);
            this.panelDetailData.Controls.Add(this.labelMothersName);
            this.panelDetailData.Controls.Add(this.labelBirthDate);
            this.panelDetailData.Controls.Add(this.textboxSocialSecurityNumber);
            this.panelDetailData.Controls.Add(this.textboxCitizenship);
            this.panelDetailData.Controls.Add(this.textboxMothersName);
            this.panelDetailData.Controls.Add(this.textboxBirthPlace);
            this.panelDetailData.Controls.Add(this.labelSocialSecurityNumber);
            this.panelDetailData.Controls.Add(this.labelCitizenship);
            this.panelDetailData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetailData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.panelDetailData.Location = new System.Drawing.Point(3, 16);
            this.panelDetailData.Name = "panelDetailData";
            this.panelDetailData.Size = new System.Drawing.Size(1052, 305);
            this.panelDetailData.TabIndex = 1;
            // 
            // datetimepickerFireDate
            // 
            this.datetimepickerFireDate.BackColor = System.Drawing.Color.Red;
            this.datetimepickerFireDate.CustomFormat = "";
            this.datetimepickerFireDate.DefaultDate = new System.DateTime(2009, 11, 17, 0, 0, 0, 0);
            this.datetimepickerFireDate.Enabled = false;
            this.datetimepickerFireDate.ForeColor = System.Drawing.Color.Red;
            this.datetimepickerFireDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimepickerFireDate.Location = new System.Drawing.Point(508, 140);
            this.datetimepickerFireDate.Name = "datetimepickerFireDate";
            this.datetimepickerFireDate.ShowCheckBox = true;
            this.datetimepickerFireDate.Size = new System.Drawing.Size(120, 20);
            this.datetimepickerFireDate.TabIndex = 44;
            this.datetimepickerFireDate.Value = new System.DateTime(2002, 4, 2, 22, 45, 23, 612);
            // 
            // labelFireDate
            // 
            this.labelFireDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelFireDate.Location = new System.Drawing.Point(424, 140);
            this.labelFireDate.Name = "labelFireDate";
            this.labelFireDate.Size = new System.Drawing.Size(84, 16);
            this.labelFireDate.TabIndex = 43;
            this.labelFireDate.Text = "Kilépés Ideje";
            // 
            // textboxPassportNumber
            // 
            this.textboxPassportNumber.Location = new System.Drawing.Point(508, 68);
            this.textboxPassportNumber.Name = "textboxPassportNumber";
            this.textboxPassportNumber.Size = new System.Drawing.Size(120, 20);
            this.textboxPassportNumber.TabIndex = 36;
            // 
            // labelEmployeePassport
            // 
            this.labelEmployeePassport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelEmployeePassport.Location = new System.Drawing.Point(424, 68);
            this.labelEmployeePassport.Name = "labelEmployeePassport";
            this.labelEmployeePassport.Size = new System.Drawing.Size(84, 16);
            this.labelEmployeePassport.TabIndex = 35;
            this.labelEmployeePassport.Text = "Útlevél";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(508, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 16);
            this.label1.TabIndex = 27;
            this.label1.Text = "Száma";
            // 
            // datetimepickerDrivingLicenseExpiry
            // 
            this.datetimepickerDrivingLicenseExpiry.BackColor = System.Drawing.Color.Red;
            this.datetimepickerDrivingLicenseExpiry.CustomFormat = "";
            this.datetimepickerDrivingLicenseExpiry.DefaultDate = new System.DateTime(2009, 11, 17, 0, 0, 0, 0);
            this.datetimepickerDrivingLicenseExpiry.ForeColor = System.Drawing.Color.Red;
            this.datetimepickerDrivingLicenseExpiry.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimepickerDrivingLicenseExpiry.Location = new System.Drawing.Point(632, 92);
            this.datetimepickerDrivingLicenseExpiry.Name = "datetimepickerDrivingLicenseExpiry";
            this.datetimepickerDrivingLicenseExpiry.ShowCheckBox = true;
            this.datetimepickerDrivingLicenseExpiry.Size = new System.Drawing.Size(120, 20);
            this.datetimepickerDrivingLicenseExpiry.TabIndex = 40;
            this.datetimepickerDrivingLicenseExpiry.Value = new System.DateTime(2002, 4, 2, 22, 45, 23, 612);
            // 
            // datetimepickerHireDate
            // 
            this.datetimepickerHireDate.BackColor = System.Drawing.Color.Red;
            this.datetimepickerHireDate.CustomFormat = "";
            this.datetimepickerHireDate.DefaultDate = new System.DateTime(2009, 11, 17, 0, 0, 0, 0);
            this.datetimepickerHireDate.Enabled = false;
            this.datetimepickerHireDate.ForeColor = System.Drawing.Color.Red;
            this.datetimepickerHireDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimepickerHireDate.Location = new System.Drawing.Point(508, 116);
            this.datetimepickerHireDate.Name = "datetimepickerHireDate";
            this.datetimepickerHireDate.ShowCheckBox = true;
            this.datetimepickerHireDate.Size = new System.Drawing.Size(120, 20);
            this.datetimepickerHireDate.TabIndex = 42;
            this.datetimepickerHireDate.Value = new System.DateTime(2002, 4, 2, 22, 45, 23, 612);
            // 
            // textboxIdCardNumber
            // 
            this.textboxIdCardNumber.Location = new System.Drawing.Point(508, 44);
            this.textboxIdCardNumber.Name = "textboxIdCardNumber";
            this.textboxIdCardNumber.Size = new System.Drawing.Size(120, 20);
            this.textboxIdCardNumber.TabIndex = 33;
            // 
            // labelEmployeeHireDate
            // 
            this.labelEmployeeHireDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelEmployeeHireDate.Location = new System.Drawing.Point(424, 116);
            this.labelEmployeeHireDate.Name = "labelEmployeeHireDate";
            this.labelEmployeeHireDate.Size = new System.Drawing.Size(84, 16);
            this.labelEmployeeHireDate.TabIndex = 41;
            this.labelEmployeeHireDate.Text = "Belépés Ideje";
            // 
            // datetimepickerPassportExpiry
            // 
            this.datetimepickerPassportExpiry.BackColor = System.Drawing.Color.Red;
            this.datetimepickerPassportExpiry.CustomFormat = "";
            this.datetimepickerPassportExpiry.DefaultDate = new System.DateTime(2009, 11, 17, 0, 0, 0, 0);
            this.datetimepickerPassportExpiry.ForeColor = System.Drawing.Color.Red;
            this.datetimepickerPassportExpiry.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimepickerPassportExpiry.Location = new System.Drawing.Point(632, 68);
            this.datetimepickerPassportExpiry.Name = "datetimepickerPassportExpiry";
            this.datetimepickerPassportExpiry.ShowCheckBox = true;
            this.datetimepickerPassportExpiry.Size = new System.Drawing.Size(120, 20);
            this.datetimepickerPassportExpiry.TabIndex = 37;
            this.datetimepickerPassportExpiry.Value = new System.DateTime(2002, 4, 2, 22, 45, 23, 612);
            // 
            // textboxDrivingLicenseNumber
            // 
            this.textboxDrivingLicenseNumber.Location = new System.Drawing.Point(508, 92);
            this.textboxDrivingLicenseNumber.Name = "textboxDrivingLicenseNumber";
            this.textboxDrivingLicenseNumber.Size = new System.Drawing.Size(120, 20);
            this.textboxDrivingLicenseNumber.TabIndex = 39;
            // 
            // labelEmployeeIDCard
            // 
            this.labelEmployeeIDCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelEmployeeIDCard.Location = new System.Drawing.Point(424, 44);
            this.labelEmployeeIDCard.Name = "labelEmployeeIDCard";
            this.labelEmployeeIDCard.Size = new System.Drawing.Size(84, 16);
            this.labelEmployeeIDCard.TabIndex = 32;
            this.labelEmployeeIDCard.Text = "Szémélyi Ig.";
            // 
            // labelEmployeeCarPermission
            // 
            this.labelEmployeeCarPermission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelEmployeeCarPermission.Location = new System.Drawing.Point(424, 20);
            this.labelEmployeeCarPermission.Name = "labelEmployeeCarPermission";
            this.labelEmployeeCarPermission.Size = new System.Drawing.Size(84, 16);
            this.labelEmployeeCarPermission.TabIndex = 26;
            this.labelEmployeeCarPermission.Text = "Forgalmi";
            // 
            // labelEmployeeDrivingLicense
            // 
            this.labelEmployeeDrivingLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.labelEmployeeDrivingLicense.Location = new System.Drawing.Point(424, 92);
            this.labelEmployeeDrivingLicense.Name = "labelEmployeeDrivingLicense";
            this.labelEmployeeDrivingLicense.Size = new System.Drawing.Size(84, 16);
            this.labelEmployeeDrivingLicense.TabIndex = 38;
            this.labelEmployeeDrivingLicense.Text = "Jogosítvány";
            // 
            // textboxCarRegistrationNumber
            // 
            this.textboxCarRegistrationNumber.Location = new System.Drawing.Point(508, 20);
            this.textboxCarRegistrationNumber.Name = "textboxCarRegistrationNumber";
            this.textboxCarRegistrationNumber.Size = new System.Drawing.Size(120, 20);
            this.textboxCarRegistrationNumber.TabIndex = 29;
            // 
            // datetimepickerCarRegistrationExpiry
            // 
            this.datetimepickerCarRegistrationExpiry.BackColor = System.Drawing.Color.Red;
            this.datetimepickerCarRegistrationExpiry.CustomFormat = "";
            this.datetimepickerCarRegistrationExpiry.DefaultDate = new System.DateTime(2009, 11, 17, 0, 0, 0, 0);
            this.datetimepickerCarRegistrationExpiry.ForeColor = System.Drawing.Color.Red;
            this.datetimepickerCarRegistrationExpiry.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimepickerCarRegistrationExpiry.Location = new System.Drawing.Point(632, 20);
            this.datetimepickerCarRegistrationExpiry.Name = "datetimepickerCarRegistrationExpiry";
            this.datetimepickerCarRegistrationExpiry.ShowCheckBox = true;
            this.datetimepickerCarRegistrationExpiry.Size = new System.Drawing.Size(120, 20);
            this.datetimepickerCarRegistrationExpiry.TabIndex = 31;
            this.datetimepickerCarRegistrationExpiry.Value = new System.DateTime(2002, 4, 2, 22, 45, 23, 612);
            // 
            // datetimepickerIdCardExpiry
            // 
            this.datetimepickerIdCardExpiry.BackColor = System.Drawing.Color.Red;
            this.datetimepickerIdCardExpiry.CustomFormat = "";
            this.datetimepickerIdCardExpiry.DefaultDate = new System.DateTime(2009, 11, 17, 0, 0, 0, 0);
            this.datetimepickerIdCardExpiry.ForeColor = System.Drawing.Color.Red;
            this.datetimepickerIdCardExpiry.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimepickerIdCardExpiry.Location = new System.Drawing.Point(632, 44);
            this.datetimepickerIdCardExpiry.Name = "datetimepickerIdCardExpiry";
            this.datetimepickerIdCardExpiry.ShowCheckBox = true;
            this.datetimepickerIdCardExpiry.Size = new System.Drawing.Size(120, 20);
            this.datetimepickerIdCardExpiry.TabIndex = 34;
            this.datetimepickerIdCardExpiry.Value = new System.DateTime(2002, 4, 2, 22, 45, 23, 612);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(632, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(68, 16);
            this.label21.TabIndex = 28;
            this.label21.Text = "Érvényes";
            // 
            // textboxPhonePrivate
            // 
            this.textboxPhonePrivate.Location = new System.Drawing.Point(112, 258);
            this.textboxPhonePrivate.MaxLength = 30;
            this.textboxPhonePrivate.Name = "textboxPhonePrivate";
            this.textboxPhonePrivate.Size = new System.Drawing.Size(120, 20);
            this.textboxPhonePrivate.TabIndex = 23;
            // 
            // textboxCity
            // 
            this.textboxCity.Location = new System.Drawing.Point(112, 186);
            this.textboxCity.MaxLength = 50;
            this.textboxCity.Name = "textboxCity";
            this.textboxCity.Size = new System.Drawing.Size(300, 20);
            this.textboxCity.TabIndex = 17;
            // 
            // labelEmployeeZipCode
            // 
            this.labelEmployeeZipCode.Location = new System.Drawing.Point(8, 234);
            this.labelEmployeeZipCode.Name = "labelEmployeeZipCode";
            this.labelEmployeeZipCode.Size = new System.Drawing.Size(104, 16);
            this.labelEmployeeZipCode.TabIndex = 20;
            this.labelEmployeeZipCode.Text = "Irányítószám";
            // 
            // textBoxCountry
            // 
            this.textBoxCountry.Location = new System.Drawing.Point(112, 162);
            this.textBoxCountry.MaxLength = 50;
            this.textBoxCountry.Name = "textBoxCountry";
            this.textBoxCountry.Size = new System.Drawing.Size(300, 20);
            this.textBoxCountry.TabIndex = 15;
            // 
            // labelEmployeePhonePrivate
            // 
            this.labelEmployeePhonePrivate.Location = new System.Drawing.Point(8, 258);
            this.labelEmployeePhonePrivate.Name = "labelEmployeePhonePrivate";
            this.labelEmployeePhonePrivate.Size = new System.Drawing.Size(104, 16);
            this.labelEmployeePhonePrivate.TabIndex = 22;
            this.labelEmployeePhonePrivate.Text = "Telefon";
            // 
            // textboxZipCode
            // 
            this.textboxZipCode.Location = new System.Drawing.Point(112, 234);
            this.textboxZipCode.MaxLength = 20;
            this.textboxZipCode.Name = "textboxZipCode";
            this.textboxZipCode.Size = new System.Drawing.Size(120, 20);
            this.textboxZipCode.TabIndex = 21;
            // 
            // labelEmployeeCountry
            // 
            this.labelEmployeeCountry.Location = new System.Drawing.Point(8, 162);
            this.labelEmployeeCountry.Name = "labelEmployeeCountry";
            this.labelEmployeeCountry.Size = new System.Drawing.Size(104, 16);
            this.labelEmployeeCountry.TabIndex = 14;
            this.labelEmployeeCountry.Text = "Ország";
            // 
            // labelEmployeeMobilePrivate
            // 
            this.labelEmployeeMobilePrivate.Location = new System.Drawing.Point(8, 282);
            this.labelEmployeeMobilePrivate.Name = "labelEmployeeMobilePrivate";
            this.labelEmployeeMobilePrivate.Size = new System.Drawing.Size(104, 18);
            this.labelEmployeeMobilePrivate.TabIndex = 24;
            this.labelEmployeeMobilePrivate.Text = "Mobil Telefon";
            // 
            // textboxAddress
            // 
            this.textboxAddress.Location = new System.Drawing.Point(112, 210);
            this.textboxAddress.MaxLength = 100;
            this.textboxAddress.Name = "textboxAddress";
            this.textboxAddress.Size = new System.Drawing.Size(300, 20);
            this.textboxAddress.TabIndex = 19;
            // 
            // textboxPhoneMobile
            // 
            this.textboxPhoneMobile.Location = new System.Drawing.Point(112, 282);
            this.textboxPhoneMobile.MaxLength = 30;
            this.textboxPhoneMobile.Name = "textboxPhoneMobile";
            this.textboxPhoneMobile.Size = new System.Drawing.Size(120, 20);
            this.textboxPhoneMobile.TabIndex = 25;
            // 
            // labelEmployeeCity
            // 
            this.labelEmployeeCity.Location = new System.Drawing.Point(8, 186);
            this.labelEmployeeCity.Name = "labelEmployeeCity";
            this.labelEmployeeCity.Size = new System.Drawing.Size(104, 16);
            this.labelEmployeeCity.TabIndex = 16;
            this.labelEmployeeCity.Text = "Város";
            // 
            // labelEmployeeAddress
            // 
            this.labelEmployeeAddress.Location = new System.Drawing.Point(8, 210);
            this.labelEmployeeAddress.Name = "labelEmployeeAddress";
            this.labelEmployeeAddress.Size = new System.Drawing.Size(108, 16);
            this.labelEmployeeAddress.TabIndex = 18;
            this.labelEmployeeAddress.Text = "Cím";
            // 
            // textboxTaxNumber
            // 
            this.textboxTaxNumber.Location = new System.Drawing.Point(112, 116);
            this.textboxTaxNumber.MaxLength = 15;
            this.textboxTaxNumber.Name = "textboxTaxNumber";
            this.textboxTaxNumber.Size = new System.Drawing.Size(120, 20);
            this.textboxTaxNumber.TabIndex = 11;
            // 
            // labelEmployeeBirthPlace
            // 
            this.labelEmployeeBirthPlace.Location = new System.Drawing.Point(8, 44);
            this.labelEmployeeBirthPlace.Name = "labelEmployeeBirthPlace";
            this.labelEmployeeBirthPlace.Size = new System.Drawing.Size(104, 16);
            this.labelEmployeeBirthPlace.TabIndex = 4;
            this.labelEmployeeBirthPlace.Text = "Születési Helye";
            // 
            // datetimepickerBirthDate
            // 
            this.datetimepickerBirthDate.BackColor = System.Drawing.Color.Red;
            this.datetimepickerBirthDate.CalendarForeColor = System.Drawing.SystemColors.ControlLight;
            this.datetimepickerBirthDate.CustomFormat = "";
            this.datetimepickerBirthDate.DefaultDate = new System.DateTime(2009, 11, 17, 0, 0, 0, 0);
            this.datetimepickerBirthDate.ForeColor = System.Drawing.Color.Red;
            this.datetimepickerBirthDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimepickerBirthDate.Location = new System.Drawing.Point(112, 68);
            this.datetimepickerBirthDate.Name = "datetimepickerBirthDate";
            this.datetimepickerBirthDate.ShowCheckBox = true;
            this.datetimepickerBirthDate.Size = new System.Drawing.Size(120, 20);
            this.datetimepickerBirthDate.TabIndex = 7;
            this.datetimepickerBirthDate.Value = new System.DateTime(2002, 4, 2, 22, 45, 23, 612);
            // 
            // labelTaxNumber
            // 
            this.labelTaxNumber.Location = new System.Drawing.Point(8, 116);
            this.labelTaxNumber.Name = "labelTaxNumber";
            this.labelTaxNumber.Size = new System.Drawing.Size(104, 16);
            this.labelTaxNumber.TabIndex = 10;
            this.labelTaxNumber.Text = "Adóazonosító Jele";
            // 
            // labelMothersName
            // 
            this.labelMothersName.Location = new System.Drawing.Point(8, 20);
            this.labelMothersName.Name = "labelMothersName";
            this.labelMothersName.Size = new System.Drawing.Size(104, 16);
            this.labelMothersName.TabIndex = 2;
            this.labelMothersName.Text = "Anyja Neve";
            // 
            // labelBirthDate
            // 
            this.labelBirthDate.Location = new System.Drawing.Point(8, 68);
            this.labelBirthDate.Name = "labelBirthDate";
            this.labelBirthDate.Size = new System.Drawing.Size(104, 16);
            this.labelBirthDate.TabIndex = 6;
            this.labelBirthDate.Text = "Születési Ideje";
            // 
            // textboxSocialSecurityNumber
            // 
            this.textboxSocialSecurityNumber.Location = new System.Drawing.Point(112, 140);
            this.textboxSocialSecurityNumber.MaxLength = 15;
            this.textboxSocialSecurityNumber.Name = "textboxSocialSecurityNumber";
            this.textboxSocialSecurityNumber.Size = new System.Drawing.Size(120, 20);
            this.textboxSocialSecurityNumber.TabIndex = 13;
            // 
            // textboxCitizenship
            // 
            this.textboxCitizenship.Location = new System.Drawing.Point(112, 92);
            this.textboxCitizenship.MaxLength = 60;
            this.textboxCitizenship.Name = "textboxCitizenship";
            this.textboxCitizenship.Size = new System.Drawing.Size(300, 20);
            this.textboxCitizenship.TabIndex = 9;
            // 
            // textboxMothersName
            // 
            this.textboxMothersName.Location = new System.Drawing.Point(112, 20);
            this.textboxMothersName.MaxLength = 100;
            this.textboxMothersName.Name = "textboxMothersName";
            this.textboxMothersName.Size = new System.Drawing.Size(300, 20);
            this.textboxMothersName.TabIndex = 3;
            // 
            // textboxBirthPlace
            // 
            this.textboxBirthPlace.Location = new System.Drawing.Point(112, 44);
            this.textboxBirthPlace.MaxLength = 60;
            this.textboxBirthPlace.Name = "textboxBirthPlace";
            this.textboxBirthPlace.Size = new System.Drawing.Size(300, 20);
            this.textboxBirthPlace.TabIndex = 5;
            // 
            // labelSocialSecurityNumber
            // 
            this.labelSocialSecurityNumber.Location = new System.Drawing.Point(8, 140);
            this.labelSocialSecurityNumber.Name = "labelSocialSecurityNumber";
            this.labelSocialSecurityNumber.Size = new System.Drawing.Size(104, 16);
            this.labelSocialSecurityNumber.TabIndex = 12;
            this.labelSocialSecurityNumber.Text = "TAJ Száma";
            // 
            // labelCitizenship
            // 
            this.labelCitizenship.Location = new System.Drawing.Point(8, 92);
            this.labelCitizenship.Name = "labelCitizenship";
            this.labelCitizenship.Size = new System.Drawing.Size(104, 16);
            this.labelCitizenship.TabIndex = 8;
            this.labelCitizenship.Text = "Állampolgársága";
            // 
            // groupboxEmployeeRemark
            // 
            this.groupboxEmployeeRemark.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupboxEmployeeRemark.BackColor = System.Drawing.Color.Transparent;
            this.groupboxEmployeeRemark.Controls.Add(this.panelRemark);
            this.groupboxEmployeeRemark.Location = new System.Drawing.Point(8, 336);
            this.groupboxEmployeeRemark.Name = "groupboxEmployeeRemark";
            this.groupboxEmployeeRemark.Size = new System.Drawing.Size(1058, 168);
            this.groupboxEmployeeRemark.TabIndex = 45;
            this.groupboxEmployeeRemark.TabStop = false;
            this.groupboxEmployeeRemark.Text = "Megjegyzés";
            // 
            // panelRemark
            // 
            this.panelRemark.Controls.Add(this.textboxRemark);
            this.panelRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRemark.Location = new System.Drawing.Point(3, 16);
            this.panelRemark.Name = "panelRemark";
            this.panelRemark.Size = new System.Drawing.Size(1052, 149);
            this.panelRemark.TabIndex = 41;
            // 
            // textboxRemark
            // 
            this.textboxRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textboxRemark.Location = new System.Drawing.Point(0, 0);
            this.textboxRemark.MaxLength = 4000;
            this.textboxRemark.Multiline = true;
            this.textboxRemark.Name = "textboxRemark";
            this.textboxRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textboxRemark.Size = new System.Drawing.Size(1052, 149);
            this.textboxRemark.TabIndex = 45;
            // 
            // gridControlSkills
            // 
            this.gridControlSkills.AlwaysInvisible = false;
            this.gridControlSkills.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gridControlSkills.ClientInfo = null;
            this.gridControlSkills.ClientView = null;
            this.gridControlSkills.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControlSkills.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControlSkills.HasGroupByRow = true;
            this.gridControlSkills.HasInsertionRow = true;
            this.gridControlSkills.HasSumRow = true;
            this.gridControlSkills.HasTitleRow = true;
            this.gridControlSkills.Location = new System.Drawing.Point(8, 261);
            this.gridControlSkills.Name = "gridControlSkills";
            this.gridControlSkills.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif",8F);
            this.gridControlSkills.RowSelectorPane.Width = 32;
            this.gridControlSkills.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlSkills.Size = new System.Drawing.Size(723, 222);
            this.gridControlSkills.TabIndex = 0;
            this.gridControlSkills.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.gridControlSkills.Visible = false;
            // 
            // gridControlQualifications
            // 
            this.gridControlQualifications.AlwaysInvisible = false;
            this.gridControlQualifications.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gridControlQualifications.ClientInfo = null;
            this.gridControlQualifications.ClientView = null;
            this.gridControlQualifications.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControlQualifications.Font_Grid = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.gridControlQualifications.HasGroupByRow = true;
            this.gridControlQualifications.HasInsertionRow = true;
            this.gridControlQualifications.HasSumRow = true;
            this.gridControlQualifications.HasTitleRow = true;
            this.gridControlQualifications.Location = new System.Drawing.Point(8, 8);
            this.gridControlQualifications.Name = "gridControlQualifications";
            this.gridControlQualifications.RowSelectorPane.Font = new System.Drawing.Font("Microsoft Sans Serif",8F);
            this.gridControlQualifications.RowSelectorPane.Width = 32;
            this.gridControlQualifications.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridControlQualifications.Size = new System.Drawing.Size(723, 250);
            this.gridControlQualifications.TabIndex = 0;
            this.gridControlQualifications.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.gridControlQualifications.Visible = false;
            // 
            // EmployeeManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(750, 550);
            this.ComboBoxFilter_Visible = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "EmployeeManagerForm";
            this.Text = "Alkalmazott Menedzser";
            this.panel2.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.list.ResumeLayout(false);
            this.view.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelWindowsButtons.ResumeLayout(false);
            this.filter.ResumeLayout(false);
            this.groupboxPublicCV.ResumeLayout(false);
            this.panelPublicCV.ResumeLayout(false);
            this.panelPublicCV.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxEmployeePhoto)).EndInit();
            this.groupboxEmployeeBasicData.ResumeLayout(false);
            this.panelBasicData.ResumeLayout(false);
            this.panelBasicData.PerformLayout();
            this.groupboxEmployeeDetailData.ResumeLayout(false);
            this.panelDetailData.ResumeLayout(false);
            this.panelDetailData.PerformLayout();
            this.groupboxEmployeeRemark.ResumeLayout(false);
            this.panelRemark.ResumeLayout(false);
            this.panelRemark.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSkills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlQualifications)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}	
}
