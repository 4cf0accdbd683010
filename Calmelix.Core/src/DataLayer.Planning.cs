using System;
using Oracle.DataAccess.Client;

namespace Calmelix.Core
{
	/// <summary>
	/// The DataLayer members of the planning module (Calmelix.Modules.Planning): expressions of
	/// the coherency manager and their folders, the evaluation of a folder, the copy of a
	/// folder's expressions and the macros (user functions) of the expressions.
	/// </summary>
	public partial class DataLayer
	{
		#region expressions

		/// <summary>
		/// naturalExpressionId brings the name of the new expression and takes back its id.
		/// </summary>
		public void InsertNaturalExpression(ref object naturalExpressionId, object theExpression, object companyId, object expressionEditorData, object description)
		{
			naturalExpressionId = ExecuteFunction("F_INSERT_NATURAL_EXPRESSION", OracleDbType.Decimal, naturalExpressionId, theExpression, companyId, expressionEditorData, description);
		}

		public void UpdateNaturalExpression(object naturalExpressionName, object naturalExpressionId, object theExpression, object expressionEditorData, object description)
		{
			ExecuteProcedure("P_UPDATE_NATURAL_EXPRESSION", naturalExpressionName, naturalExpressionId, theExpression, expressionEditorData, description);
		}

		public void DeleteNaturalExpression(object naturalExpressionId)
		{
			ExecuteProcedure("P_DELETE_NATURAL_EXPRESSION", naturalExpressionId);
		}

		public void AddExpressionToProject(object naturalExpressionId, object projectId, object startDate, object endDate, object evaluationLevel, object gfGenerateFinancial, object gfCounterProjectId, object gfBillStatus, object gfBillDirection, object gfInvoiceTaxPercent, object gfIssueTransDateExpression, object gfDueDateExpression, object gfPayDateExpression)
		{
			ExecuteProcedure("P_ADD_EXPRESSION_TO_PROJECT", naturalExpressionId, projectId, startDate, endDate, evaluationLevel, gfGenerateFinancial, gfCounterProjectId, gfBillStatus, gfBillDirection, gfInvoiceTaxPercent, gfIssueTransDateExpression, gfDueDateExpression, gfPayDateExpression);
		}

		/// <summary>
		/// The link of oldNaturalExpressionId to the folder now points at newNaturalExpressionId.
		/// </summary>
		public void UpdateExpressionOnProject(object oldNaturalExpressionId, object projectId, object startDate, object endDate, object evaluationLevel, object newNaturalExpressionId, object gfGenerateFinancial, object gfCounterProjectId, object gfBillStatus, object gfBillDirection, object gfInvoiceTaxPercent, object gfIssueTransDateExpression, object gfDueDateExpression, object gfPayDateExpression)
		{
			ExecuteProcedure("P_UPDATE_EXPRESSION_ON_PROJECT", oldNaturalExpressionId, projectId, startDate, endDate, evaluationLevel, newNaturalExpressionId, gfGenerateFinancial, gfCounterProjectId, gfBillStatus, gfBillDirection, gfInvoiceTaxPercent, gfIssueTransDateExpression, gfDueDateExpression, gfPayDateExpression);
		}

		public void RemoveExpressionFromProject(object naturalExpressionId, object projectId)
		{
			ExecuteProcedure("P_REMOVE_EXPRESSION_FROM_PROJECT", naturalExpressionId, projectId);
		}

		#endregion

		#region evaluation and copy of folders

		/// <summary>
		/// Computes the variables the folder's expressions define; recursive "Y" takes the
		/// sub-folders too.
		/// </summary>
		public void EvaluateFullProject(object projectId, string recursive)
		{
			ExecuteProcedure("P_EVALUATE_FULL_PROJECT", projectId, recursive);
		}

		/// <summary>
		/// Makes the financial bills that the generation options (GF_*) of the folder's expressions
		/// ask for from its variables.
		/// </summary>
		public void SyncronizeFinancialBills(object projectId, string recursive)
		{
			ExecuteProcedure("P_SYNCRONIZE_FINANCIAL_BILLS", projectId, recursive);
		}

		/// <summary>
		/// Copies the expressions of a folder onto another; recursive "Y" copies the sub-folders
		/// with theirs.
		/// </summary>
		public void CloneNaturalProject(object sourceProjectId, object destinationProjectId, string recursive)
		{
			ExecuteProcedure("P_CLONE_NATURAL_PROJECT", sourceProjectId, destinationProjectId, recursive);
		}

		#endregion

		#region macros

		/// <summary>
		/// A macro (user function) of the company; its body is compiled by the database, whose
		/// error tells the faulty line.
		/// </summary>
		public object InsertNaturalFunction(object companyId, object functionName, object functionParameters, object description, object functionBody)
		{
			return ExecuteFunction("F_INSERT_NATURAL_FUNCTION", OracleDbType.Decimal, companyId, functionName, functionParameters, description, functionBody);
		}

		public void UpdateNaturalFunction(object functionId, object functionName, object functionParameters, object description, object functionBody)
		{
			ExecuteProcedure("P_UPDATE_NATURAL_FUNCTION", functionId, functionName, functionParameters, description, functionBody);
		}

		public void DeleteNaturalFunction(object functionId)
		{
			ExecuteProcedure("P_DELETE_NATURAL_FUNCTION", functionId);
		}

		#endregion
	}
}
