using System;
using System.Data;
using Oracle.DataAccess.Client;

namespace Calmelix.Core
{
	/// <summary>
	/// The DataLayer members of the invoice module (Calmelix.Modules.Bill): splitting and moving
	/// bills, internal bills, periodical bills, bulk payment lists, invoice printing and the
	/// dashboard's filters.
	/// </summary>
	public partial class DataLayer
	{
		#region split and move

		/// <summary>
		/// The split lines are kept by the server for this connection until the next clear.
		/// </summary>
		public void ClearSplitParamList()
		{
			ExecuteProcedure("P_CLEAR_SPLIT_PARAM_LIST");
		}

		public void AddToSplitParamList(object projectId, object netSum, object remark)
		{
			ExecuteProcedure("P_ADD_TO_SPLIT_PARAM_LIST", projectId, netSum, remark);
		}

		/// <summary>
		/// Splits the invoice over the listed folders: no line deletes it, one line moves it, more
		/// lines split it.
		/// </summary>
		public void SplitInvoice(object billId)
		{
			ExecuteProcedure("P_SPLIT_INVOICE", billId);
		}

		/// <summary>
		/// The same for the side of a transaction in the given folder.
		/// </summary>
		public void SplitTransaction(object billId, int projectId)
		{
			ExecuteProcedure("P_SPLIT_TRANSACTION", billId, projectId);
		}

		public void ClearMoveParamList()
		{
			ExecuteProcedure("P_CLEAR_MOVE_PARAM_LIST");
		}

		public void AddToMoveParamList(int billId)
		{
			ExecuteProcedure("P_ADD_TO_MOVE_PARAM_LIST", billId);
		}

		/// <summary>
		/// Moves the listed bills into the folder.
		/// </summary>
		public void MoveBill(int targetProjectId)
		{
			ExecuteProcedure("P_MOVE_BILLS", targetProjectId);
		}

		#endregion

		#region internal bills

		/// <summary>
		/// Makes the pair of bills of an internal invoice, transfer or item translocation between
		/// two folders (left -, right +); returns the left bill's id.
		/// </summary>
		public object InsertInternalBill(object lProjectId, object rProjectId, object netSum, object grossSum, object taxSum, object taxPercent, object currency, object issueDate, object fulfillmentDate, object originalPayDeadlineDate, object actualPayDeadlineDate, object projectFulfillmentDate, object lBankAccountId, object rBankAccountId, object billStatus, out object billGeneratedSerialNumber, object billTitle, object remark, string internalMode)
		{
			OracleParameter serial = Out(OracleDbType.Varchar2);
			object billId = ExecuteFunction("F_INSERT_INTERNAL_BILL", OracleDbType.Decimal, lProjectId, rProjectId, netSum, grossSum, taxSum, taxPercent, currency, issueDate, fulfillmentDate, originalPayDeadlineDate, actualPayDeadlineDate, projectFulfillmentDate, lBankAccountId, rBankAccountId, billStatus, serial, billTitle, remark, internalMode);
			billGeneratedSerialNumber = serial.Value;
			return billId;
		}

		public void UpdateInternalBill(object lBillId, object lProjectId, object rProjectId, object netSum, object grossSum, object taxSum, object taxPercent, object currency, object issueDate, object fulfillmentDate, object originalPayDeadlineDate, object actualPayDeadlineDate, object projectFulfillmentDate, object lBankAccountId, object rBankAccountId, object billStatus, object billTitle, object remark)
		{
			ExecuteProcedure("P_UPDATE_INTERNAL_BILL", lBillId, lProjectId, rProjectId, netSum, grossSum, taxSum, taxPercent, currency, issueDate, fulfillmentDate, originalPayDeadlineDate, actualPayDeadlineDate, projectFulfillmentDate, lBankAccountId, rBankAccountId, billStatus, billTitle, remark);
		}

		public void DeleteInternalBill(object lBillId)
		{
			ExecuteProcedure("P_DELETE_INTERNAL_BILL", lBillId);
		}

		#endregion

		#region periodical bills

		/// <summary>
		/// Makes the invoices (mode INVOICE, with bank account) or transactions (mode TRANSACTION,
		/// with counter folder) of a period series named variableName; calcLogic comes back as the
		/// server used it.
		/// </summary>
		public void P_CREATE_PERIODICAL_BILLS(string variableName, string billStatus, decimal calcFix, string currency, string direction, ref object calcLogic, string period, int projectId, DateTime startDate, DateTime endDate, string mode, object bankAccountOrCounterProjectId, object taxPercent, object issueDateExpression, object dueDateExpression, object payDateExpression)
		{
			OracleParameter logic = InOut(OracleDbType.Varchar2, calcLogic);
			ExecuteProcedure("P_CREATE_PERIODICAL_BILLS", variableName, billStatus, calcFix, currency, direction, logic, period, projectId, startDate, endDate, mode, bankAccountOrCounterProjectId, taxPercent, issueDateExpression, dueDateExpression, payDateExpression);
			calcLogic = logic.Value;
		}

		/// <summary>
		/// Deletes the unchanged bills of the series in the folder.
		/// </summary>
		public void P_DELETE_PERIODICAL_BILLS(string variableName, int projectId)
		{
			ExecuteProcedure("P_DELETE_PERIODICAL_BILLS", variableName, projectId);
		}

		#endregion

		#region bulk payments

		/// <summary>
		/// The invoices the bulk payment pays, with the amounts paid; append false empties the
		/// table first.
		/// </summary>
		public void GetPaymentBillList4BulkPayment(object mainBillId, DataTable t, bool append)
		{
			FillFromProcedure("P_GET_PAYMENT_BILL_LIST", t, !append, mainBillId);
		}

		/// <summary>
		/// The partner's invoices a bulk payment may pay (unpaidOnly Y: those not fully paid).
		/// </summary>
		public void GetNewBillsList4BulkPayment(object companyId, object customerPartnerName, object billDirection, object billStatus, object currency, string unpaidOnly, object bulkPaymentBillId, DataTable t, bool append)
		{
			FillFromProcedure("P_GET_NEW_BILLS_LIST", t, !append, companyId, customerPartnerName, billDirection, billStatus, currency, unpaidOnly, bulkPaymentBillId);
		}

		#endregion

		#region invoice printing

		/// <summary>
		/// The issuer's data printed on the invoice.
		/// </summary>
		public void P_PRINT_BILL_GETDATA(object billId, out object name, out object street, out object postCode, out object city, out object country, out object taxNumber, out object bankAccount, out object telephone, out object mobile)
		{
			OracleParameter[] data = new OracleParameter[9];
			for (int i = 0; i < data.Length; i++)
				data[i] = Out(OracleDbType.Varchar2);
			ExecuteProcedure("P_PRINT_BILL_GETDATA", billId, data[0], data[1], data[2], data[3], data[4], data[5], data[6], data[7], data[8]);
			name = data[0].Value;
			street = data[1].Value;
			postCode = data[2].Value;
			city = data[3].Value;
			country = data[4].Value;
			taxNumber = data[5].Value;
			bankAccount = data[6].Value;
			telephone = data[7].Value;
			mobile = data[8].Value;
		}

		/// <summary>
		/// Records the start or the end of printing an invoice (PRINT_START, PRINT_FINISHED).
		/// </summary>
		public void F_PRINT_BILL_EVENT(object billId, string eventName)
		{
			ExecuteFunction("F_PRINT_BILL_EVENT", OracleDbType.Decimal, billId, eventName);
		}

		/// <summary>
		/// The printable invoice as an HTML page.
		/// </summary>
		public object GetHTMLInvoice(int billId, object template)
		{
			return ExecuteFunction("F_GET_HTML_INVOICE", OracleDbType.Varchar2, billId, template);
		}

		/// <summary>
		/// The issuing company's logo (null when it has none) and the file name the HTML page
		/// refers to it by.
		/// </summary>
		public object GetHTMLInvoiceLogo(int billId, out string signum)
		{
			OracleParameter fileName = Out(OracleDbType.Varchar2);
			object logo = ExecuteFunction("F_GET_HTML_INVOICE_LOGO", OracleDbType.Blob, billId, fileName);
			signum = fileName.Value == DBNull.Value ? null : fileName.Value.ToString();
			return logo == DBNull.Value ? null : logo;
		}

		#endregion

		#region dashboard

		/// <summary>
		/// Place (priority: odd left, even right) and axes of a filter's dashboard chart.
		/// </summary>
		public void SaveFilterOnDashboardPriority(object filterId, string priority, object xAxisOption, object yAxisOption)
		{
			ExecuteProcedure("P_SAVE_FILTER_ON_DASHBOARD_PRIORITY", filterId, priority, xAxisOption, yAxisOption);
		}

		#endregion
	}
}
