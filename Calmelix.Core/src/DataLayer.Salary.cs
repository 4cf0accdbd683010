using System;
using Oracle.DataAccess.Client;

namespace Calmelix.Core
{
	/// <summary>
	/// The DataLayer members of the salary module (Calmelix.Modules.Salary): the split matrix of
	/// the personal accounts.
	/// </summary>
	public partial class DataLayer
	{
		/// <summary>
		/// Builds this logon's matrix of the salary type for the month (its first day): one row per
		/// folder, one SPLIT_PERCENT_&lt;id&gt; column per personal account.
		/// </summary>
		public void RecreatePASplitMatrix(int companyId, DateTime month, int salaryTypeId)
		{
			ExecuteProcedure("P_RECREATE_PA_SPLIT_MATRIX", companyId, month, salaryTypeId);
		}

		public void UpdatePABillSplit(int salaryTypeId, DateTime month, object paProjectId, object nProjectId, object splitValue)
		{
			ExecuteProcedure("P_UPDATE_PA_BILL_SPLIT", salaryTypeId, month, paProjectId, nProjectId, splitValue);
		}
	}
}
