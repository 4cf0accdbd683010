/*
 * Reloads and saves the employee data set. RequeryDataTable fills the employees table for one
 * company and empties the qualification and skill tables. SaveDataSetCustomLogic writes edited
 * employee rows through a parameterised update, and passes qualification and skill tables to
 * UpdateQualifications and UpdateSkills. Those two walk each table's pending changes and run
 * insert, update or delete text built from the ClientInfo templates, after SetEmployeeOf has
 * pointed the view parameter at the row's employee. Every write goes through the one Command that
 * DataLayer holds, so its text and parameters are reset before each use.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;

namespace Calmelix.Core
{
	/// <summary>
	/// EmployeeIO implements the specialised methods for the Employee DataSet
	/// </summary>
	public class EmployeeIO : CalmelixFormsIO
	{
		/// <summary>
		/// Read once when the type initialises; they hold the Select, DataSource, Where, Insert,
		/// Update and Delete templates that the methods below format.
		/// </summary>
		public static ClientInfo clientInfoQualifications_ = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_QUALIFICATIONS"];
		public static ClientInfo clientInfoSkills_ = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_SKILLS"];
		public static ClientInfo clientInfoAttachedFiles_ = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_ATTACHED_FILES"];
		public static ClientInfo clientInfo = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_MAIN"];
        /// <summary>
        /// Both properties return whatever DataLayer.Instance holds at each call, so every command
        /// here shares one command object.
        /// </summary>
        public OracleCommand Command { get { return DataLayer.Instance.Command; } }
        public OracleDataAdapter DataAdapter { get { return DataLayer.Instance.DataAdapter; } }

		protected override bool RequeryDataTable(string tableName, object currentFilter) {
			string select;

			switch(tableName) {
				case "employees":
					// currentFilter carries the company ID; a value Convert.ToInt32 cannot parse
					// throws before any SQL is built.
					int companyID = Convert.ToInt32(currentFilter);
					// Only the "ME_READ_WRITE" right lists fired employees too; any other answer
					// appends FIRE_DATE IS NULL, so the Where template must end where an AND can
					// follow.
					if (DataLayer.Instance.MERight4Company(companyID).Equals("ME_READ_WRITE"))
						select = clientInfo.Select + " " + clientInfo.DataSource + clientInfo.Where;
					else
						select = clientInfo.Select + " " + clientInfo.DataSource + clientInfo.Where +" AND FIRE_DATE IS NULL ";
					// The company ID fills the {0} placeholder of the template, e.g. 42 turns
					// "COMPANY_ID = {0}" into "COMPANY_ID = 42".
					select = String.Format(select, companyID);

					return DataLayer.Instance.GetSQLResult(select, this.dataset.Tables[tableName], true);

				case "VP_CUR_SEC_EMPLOYEE_QUALIFICAT":
					// The qualification and skill tables are emptied rather than fetched, and true
					// reports the table as handled.
					dataset.Tables[tableName].Clear();
					return true;

				case "VP_CUR_SEC_EMPLOYEE_SKILLS":
					dataset.Tables[tableName].Clear();
					return true;

				default:
					// False tells the caller this class does not handle the table.
					return false;
			}
		}

		protected override bool SaveDataSetCustomLogic(string tableName) {
			switch(tableName) {
				case "employees":
					DataTable dataTable = dataset.Tables[tableName];
					// An empty employees table counts as saved at once.
					if (dataTable.Rows.Count == 0) {
						return true;
					}

					foreach (DataRow row in dataTable.Rows) {
						// Only Modified rows are written; Added and Deleted rows are passed over
						// by this loop.
						if (row.RowState != DataRowState.Modified) continue;

						// OracleCommand binds parameters by position unless BindByName is set, so
						// this order must match the placeholders in clientInfo.Update.
						Command.Parameters.Clear();
						Command.Parameters.Add("employee_name", OracleDbType.Varchar2, row["EMPLOYEE_NAME"], ParameterDirection.Input);
						Command.Parameters.Add("birth_place", OracleDbType.Varchar2, row["BIRTH_PLACE"], ParameterDirection.Input);
						Command.Parameters.Add("birth_date", OracleDbType.Date, row["BIRTH_DATE"], ParameterDirection.Input);
						Command.Parameters.Add("citizenship", OracleDbType.Varchar2, row["CITIZENSHIP"], ParameterDirection.Input);
						Command.Parameters.Add("mothers_name", OracleDbType.Varchar2, row["MOTHERS_NAME"], ParameterDirection.Input);
						Command.Parameters.Add("tax_number", OracleDbType.Decimal, row["TAX_NUMBER"], ParameterDirection.Input);
						Command.Parameters.Add("social_security_number", OracleDbType.Decimal, row["SOCIAL_SECURITY_NUMBER"], ParameterDirection.Input);
						Command.Parameters.Add("activity", OracleDbType.Varchar2, row["ACTIVITY"], ParameterDirection.Input);
						Command.Parameters.Add("home_country", OracleDbType.Varchar2, row["HOME_COUNTRY"], ParameterDirection.Input);
						Command.Parameters.Add("home_city", OracleDbType.Varchar2, row["HOME_CITY"], ParameterDirection.Input);
						Command.Parameters.Add("home_address", OracleDbType.Varchar2, row["HOME_ADDRESS"], ParameterDirection.Input);
						Command.Parameters.Add("home_zipcode", OracleDbType.Varchar2, row["HOME_ZIPCODE"], ParameterDirection.Input);
						Command.Parameters.Add("home_phone", OracleDbType.Varchar2, row["HOME_PHONE"], ParameterDirection.Input);
						Command.Parameters.Add("work_phone", OracleDbType.Varchar2, row["WORK_PHONE"], ParameterDirection.Input);
						Command.Parameters.Add("mobile_public", OracleDbType.Varchar2, row["MOBILE_PUBLIC"], ParameterDirection.Input);
						Command.Parameters.Add("mobile_private", OracleDbType.Varchar2, row["MOBILE_PRIVATE"], ParameterDirection.Input);
                        Command.Parameters.Add("work_site", OracleDbType.Varchar2, row["WORK_SITE"], ParameterDirection.Input);
                        Command.Parameters.Add("id_card_number", OracleDbType.Varchar2, row["ID_CARD_NUMBER"], ParameterDirection.Input);
						Command.Parameters.Add("id_card_expiry_date", OracleDbType.Date, row["ID_CARD_EXPIRY_DATE"], ParameterDirection.Input);
						Command.Parameters.Add("passport_expiry_date", OracleDbType.Date, row["PASSPORT_EXPIRY_DATE"], ParameterDirection.Input);
						Command.Parameters.Add("passport_number", OracleDbType.Varchar2, row["PASSPORT_NUMBER"], ParameterDirection.Input);
						Command.Parameters.Add("driving_license_expiry_date", OracleDbType.Date, row["DRIVING_LICENSE_EXPIRY_DATE"], ParameterDirection.Input);
						Command.Parameters.Add("driving_license_number", OracleDbType.Varchar2, row["DRIVING_LICENSE_NUMBER"], ParameterDirection.Input);
						Command.Parameters.Add("car_registration_expiry_date", OracleDbType.Date, row["CAR_REGISTRATION_EXPIRY_DATE"], ParameterDirection.Input);
						Command.Parameters.Add("car_registration_number", OracleDbType.Varchar2, row["CAR_REGISTRATION_NUMBER"], ParameterDirection.Input);
						Command.Parameters.Add("email", OracleDbType.Varchar2, row["EMAIL"], ParameterDirection.Input);
						Command.Parameters.Add("remark", OracleDbType.Varchar2, row["REMARK"], ParameterDirection.Input);
						Command.Parameters.Add("public_cv", OracleDbType.Varchar2, row["PUBLIC_CV"], ParameterDirection.Input);
						Command.Parameters.Add("hire_date", OracleDbType.Date, row["HIRE_DATE"], ParameterDirection.Input);
						Command.Parameters.Add("fire_date", OracleDbType.Date, row["FIRE_DATE"], ParameterDirection.Input);
						Command.Parameters.Add("foto_file", OracleDbType.Blob, row["FOTO_FILE"], ParameterDirection.Input);

						// EMPLOYEE_ID and COMPANY_ID go into the {0} and {1} slots of the update
						// text, not into parameters.
						Command.CommandText = string.Format(clientInfo.Update, row["EMPLOYEE_ID"], row["COMPANY_ID"]);
						Command.ExecuteNonQuery();

						// AcceptChanges marks the row Unchanged so a later save does not write it
						// again; updated counts the rows sent.
						row.AcceptChanges();
						updated++;
					}
					return true;

				case "VP_CUR_SEC_EMPLOYEE_QUALIFICAT":
					UpdateQualifications();
					return true;

				case "VP_CUR_SEC_EMPLOYEE_SKILLS":
					UpdateSkills();
					return true;

                default:
					return false;
			}
		}

		/// <summary>
		/// Doubles each single quote so a value fits inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(object value) {
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// The row is written for its own employee (the view parameter the writes read): the grids
		/// keep the rows of every employee shown, unsaved ones too.
		/// </summary>
		private static void SetEmployeeOf(DataRow row) {
			// A deleted row has no Current version and reading it would throw, so its Original
			// EMPLOYEE_ID is used instead.
			DataLayer.Instance.SetViewParam("VP_XXX_SEC_EMPLOYEE_QU_SK_AF", "EMPLOYEE_ID", row["EMPLOYEE_ID", row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current]);
		}

		private void UpdateQualifications() {
			// If the data set lacks the table there is nothing to write.
			if (dataset.Tables[clientInfoQualifications_.DataSource] == null) return;

			// GetChanges returns a copy holding only added, modified and deleted rows, each
			// keeping its RowState, or null when nothing changed.
			DataTable modifiedTable = dataset.Tables[clientInfoQualifications_.DataSource].GetChanges();
			if (modifiedTable == null) return;
			// Clears parameters left by the employee update so they do not travel with the text
			// commands.
			Command.Parameters.Clear();

			foreach(DataRow row in modifiedTable.Rows) {
				// Set before every row, since one batch can hold rows of several employees.
				SetEmployeeOf(row);
				if (row.RowState == DataRowState.Added) {
					Command.CommandText = string.Format(clientInfoQualifications_.Insert, SqlText(row["QUALIFICATION"]));
					Command.ExecuteNonQuery();
				}

				if (row.RowState == DataRowState.Modified) {
					// The new value comes first, then the original that finds the stored row, e.g.
					// renaming "Welder" to "Senior welder" passes "Senior welder", "Welder".
					Command.CommandText = string.Format(clientInfoQualifications_.Update, SqlText(row["QUALIFICATION"]), SqlText(row["QUALIFICATION", DataRowVersion.Original]));
					Command.ExecuteNonQuery();
				}

				if (row.RowState == DataRowState.Deleted) {
					// Deleted rows are found by their Original value, the only version they keep.
					Command.CommandText = string.Format(clientInfoQualifications_.Delete, SqlText(row["QUALIFICATION", DataRowVersion.Original]));
					Command.ExecuteNonQuery();
				}
			}
		}
		
		/// <summary>
		/// Works like UpdateQualifications, but a skill is identified by its name and grade
		/// together.
		/// </summary>
		private void UpdateSkills() {
			if (dataset.Tables[clientInfoSkills_.DataSource] == null) return;

			DataTable modifiedTable = dataset.Tables[clientInfoSkills_.DataSource].GetChanges();
			if (modifiedTable == null) return;
			Command.Parameters.Clear();

			foreach(DataRow row in modifiedTable.Rows) {
				SetEmployeeOf(row);
				if (row.RowState == DataRowState.Added) {
					Command.CommandText = string.Format(clientInfoSkills_.Insert, SqlText(row["SKILL_NAME"]), SqlText(row["SKILL_GRADE"]));
					Command.ExecuteNonQuery();
				}

				if (row.RowState == DataRowState.Modified) {
					// Four slots in order: new name, new grade, original name, original grade.
					Command.CommandText = string.Format(clientInfoSkills_.Update, SqlText(row["SKILL_NAME"]), SqlText(row["SKILL_GRADE"]), SqlText(row["SKILL_NAME", DataRowVersion.Original]), SqlText(row["SKILL_GRADE", DataRowVersion.Original]));
					Command.ExecuteNonQuery();
				}

				if (row.RowState == DataRowState.Deleted) {
					// Only the Original name and grade exist on a deleted row, so both pick the
					// row to remove.
					Command.CommandText = string.Format(clientInfoSkills_.Delete, SqlText(row["SKILL_NAME", DataRowVersion.Original]), SqlText(row["SKILL_GRADE", DataRowVersion.Original]));
					Command.ExecuteNonQuery();
				}
			}
		}
	}
}
