/*
 * Saves partners and their contacts through DataLayer wrapper calls and keeps the contacts of a
 * new partner tied to it by id. When a partner is inserted, its dataset PARTNER_ID is mapped to
 * the returned id in insertedNewIDs. The new id is copied into that partner's contact rows, and
 * those contacts are then saved. A contact inserted later looks up the same map. On any failure,
 * the first failing row is recorded and the row's RowError names a form control or holds the
 * message. A new Exception is then thrown with a client message and the formatted cause.
 */
using System;
using System.Data;

using Oracle.DataAccess.Client;

using Calmelix.Core;
using Calmelix.Core.Forms;

namespace Calmelix.Core
{
	public class PartnerIO : CalmelixFormsIO
	{
		public PartnerIO(): base()
		{
			// The "partners" schema is generated here, keyed on PARTNER_ID, with PARTNERS as the
			// third argument.
			GenerateTableSchema("partners", "PARTNER_ID", "PARTNERS");
		}

		/// <summary>
		/// Check the error messages and highlight the errors on the form if it is possible.
		/// This function is only for finding the control which should be highlighted.
		/// </summary>
		private string HighlightErrorControl(string errorMessage)
		{
			// Starts from the raw message, so RowError shows the error text when no rule matches.
			// Each check looks for ORA-01400 or ORA-01407, the Oracle errors for a NULL in a NOT
			// NULL column, together with a column name. The last matching check wins: a message
			// naming both PARTNER_NAME and CONTACT_NAME gives textboxContactPersonName.
			string fieldName = errorMessage;

			if ((errorMessage.Contains("ORA-01400") || errorMessage.Contains("ORA-01407")))
			{
				if (errorMessage.Contains("PARTNER_NAME"))
				{
					fieldName = "textboxCompanyName";
				}
			}
			if ((errorMessage.Contains("ORA-01400") || errorMessage.Contains("ORA-01407")))
			{
				if (errorMessage.Contains("NAME_ON_BILLS"))
				{
					fieldName = "textboxNameOnBills";
				}
			}
			if ((errorMessage.Contains("ORA-01400") || errorMessage.Contains("ORA-01407")))
			{
				if (errorMessage.Contains("CONTACT_NAME"))
				{
					fieldName = "textboxContactPersonName";
				}
			}

			return fieldName;
		}

		/// <summary>
		/// Passes one partner's added, deleted and changed contact rows to SaveDataRows. If there
		/// are none, nothing is saved.
		/// </summary>
		protected void SavePartnersContacts(object partnerID)
		{	// saves the contacts for the actual parter
			try
			{
				DataRow[] RowsToSave = DataLayer.SelectDataRows(dataset.Tables["contacts"],
									"PARTNER_ID = " + partnerID.ToString(),
									string.Empty, 
									DataRowState.Added | DataRowState.Deleted | DataRowState.Modified );

				if (RowsToSave.Length > 0)
				{
					SaveDataRows(RowsToSave, "contacts", true, false);
				}
				
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
 
		protected override void InsertDataRow(string tableName, DataRow Row)
		{
			object sqlID;

			try
			{
				switch (tableName)
				{
					case "partners":
						sqlID = Calmelix.Core.DataLayer.Instance.F_INSERT_PARTNER(
								Row["COMPANY_ID"],
								Row["PARTNER_NAME"],
								Row["NAME_ON_BILLS"],
								Row["NAME_PCB"],
								Row["TAX_NUMBER"],
								Row["BANK_ACCOUNT_NUMBER"],
								Row["COUNTRY"],
								Row["CITY"],
								Row["ADDRESS"],
								Row["ZIP_CODE"],
								Row["HOMEPAGE1"],
  								Row["HOMEPAGE2"],
   								Row["REMARK"],
								Row["RECEIVABLE_PROJECT_ID"],
								Row["PAYABLE_PROJECT_ID"]
							 );

						// The dataset PARTNER_ID is mapped to the new id, so the contacts case can
						// swap it later. The company of the new partner is recorded as well.
						this.insertedNewIDs.Add(Row["PARTNER_ID"], Convert.ToInt32(sqlID));

						insertedNewIDs4Company.Add(Convert.ToInt32(Row["COMPANY_ID"]));

						// now we have to save the contacts
						foreach (DataRow contactRow in dataset.Tables["contacts"].Rows)
						{
							// This runs before Row's own PARTNER_ID is replaced, because the
							// comparison reads the old value. Example: old id 3 and returned id
							// 812 move every non-deleted contact with PARTNER_ID 3 to 812.
							if (contactRow.RowState != DataRowState.Deleted && Convert.ToInt32(contactRow["PARTNER_ID"]) == Convert.ToInt32(Row["PARTNER_ID"]))
							{
								contactRow["PARTNER_ID"] = Convert.ToInt32(sqlID);	// the new partnerid
							}
						}

						Row["PARTNER_ID"] = sqlID;

						// Contacts are saved only after the partner exists, filtered by its new
						// id.
						SavePartnersContacts(Row["PARTNER_ID"]);
						
						break;

					case "contacts":
						
						// A contact whose partner was inserted in this save may still carry the
						// old id, and the map swaps in the database id.
						if (this.insertedNewIDs.ContainsKey(Convert.ToInt32(Row["PARTNER_ID"]))) 
						{
							Row["PARTNER_ID"] = this.insertedNewIDs[Convert.ToInt32(Row["PARTNER_ID"])];
						}
						

						sqlID = DataLayer.Instance.F_INSERT_CONTACT(
								Row["PARTNER_ID"],
								Row["CONTACT_NAME"],
								Row["PHONE"],
								Row["MOBILE"],
								Row["FAX"],
								Row["EMAIL"],
								Row["REMARK"]
							);
						// A null result means the contact was not inserted, so the inherited
						// inserted counter is lowered. Otherwise the returned id becomes
						// CONTACT_ID.
						if (sqlID == null)
						{	// not inserted
							inserted--;
						}
						else
						{
							Row["CONTACT_ID"] = sqlID;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				// Only the first failing row is kept. Later failures still get their RowError set.
				if (firstErrorRow == null)
					firstErrorRow = Row;
				
				Row.RowError = HighlightErrorControl(ex.Message);

				switch (tableName)
				{
					case "partners":
						throw new Exception(string.Format(Log.Instance.GetClientMessage("New Partner (with Ref. Name: '{0}') cannot be saved:"), Row["PARTNER_NAME"].ToString()) + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex, ClientViewType.Partner) + "\r\n");

					case "contacts":
						throw new Exception(string.Format(Log.Instance.GetClientMessage("New Contact (named: '{0}') cannot be saved:"), Row["CONTACT_NAME"].ToString()) + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
				}
			}
		
		}

		protected override void UpdateDataRow(string tableName, DataRow Row)
		{

			try
			{
				switch (tableName)
				{
					case "partners":
						DataLayer.Instance.P_UPDATE_PARTNER(
								Row["PARTNER_ID"],
								Row["PARTNER_NAME"],
								Row["NAME_ON_BILLS"],
								Row["NAME_PCB"],
								Row["TAX_NUMBER"],
								Row["BANK_ACCOUNT_NUMBER"],
								Row["COUNTRY"],
								Row["CITY"],
								Row["ADDRESS"],
								Row["ZIP_CODE"],
								Row["HOMEPAGE1"],
								Row["HOMEPAGE2"],
								Row["REMARK"],
								Row["RECEIVABLE_PROJECT_ID"],
								Row["PAYABLE_PROJECT_ID"]
							 );

						// Updating a partner also saves its pending contacts.
						SavePartnersContacts(Row["PARTNER_ID"]);

						break;

					case "contacts":
						DataLayer.Instance.P_UPDATE_CONTACT(
								Row["CONTACT_ID"],
								Row["CONTACT_NAME"],
								Row["PHONE"],
								Row["MOBILE"],
								Row["FAX"],
								Row["EMAIL"],
								Row["REMARK"]
							);
						break;
				}
			}
			catch (Exception ex)
			{
				if (firstErrorRow == null)
					firstErrorRow = Row;

				Row.RowError = HighlightErrorControl(ex.Message);

				switch (tableName)
				{
					case "partners":
						throw new Exception(string.Format(Log.Instance.GetClientMessage("Parter (with Ref.Name: '{0}') cannot be modified: "), Row["PARTNER_NAME"].ToString()) + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");


					case "contacts":
						throw new Exception(string.Format(Log.Instance.GetClientMessage("Contact (named: '{0}') cannot be modified: "), Row["CONTACT_NAME"].ToString()) + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");

				}
			}
		}

		protected override void DeleteDataRow(string tableName, DataRow Row)
		{
			try
			{
				switch (tableName)
				{
					case "partners":
						DataLayer.Instance.P_DELETE_PARTNER(Row["PARTNER_ID", DataRowVersion.Original]);
						break;
					case "contacts":
						// The contact id is read from the Original version and passed as a string.
						DataLayer.Instance.P_DELETE_CONTACT(Row["CONTACT_ID", DataRowVersion.Original].ToString());
						break;
				}
			}
			catch (Exception ex)
			{
				if (firstErrorRow == null)
					firstErrorRow = Row;

				Row.RowError = HighlightErrorControl(ex.Message);

				switch (tableName)
				{
					case "partners":
						throw new Exception(string.Format(Log.Instance.GetClientMessage("Parter (with Ref.Name: '{0}') cannot be deleted: "), Row["PARTNER_NAME", DataRowVersion.Original].ToString()) + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");


					case "contacts":
						throw new Exception(string.Format(Log.Instance.GetClientMessage("Contact (named: '{0}') cannot be deleted: "), Row["CONTACT_NAME", DataRowVersion.Original].ToString()) + Calmelix.Core.Forms.ErrorForm.FormatMessage(ex) + "\r\n");
				}
			}

		}
	}
}
