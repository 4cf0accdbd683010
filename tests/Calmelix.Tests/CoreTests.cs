using System;
using System.Collections;
using Microsoft.Win32;
using Calmelix.Core;
using Xunit;

namespace Calmelix.Tests
{
	public class CoreTests
	{
		/// <summary>
		/// As the login keeps its restart flag and credentials: a string and a binary value come
		/// back as written; a deleted value, or one under a missing key, reads as nothing.
		/// </summary>
		[Fact]
		public void RegEditReadsBackWhatItWroteAndNothingForAMissingValue()
		{
			const string key = "SOFTWARE\\Calmelix.Tests";
			RegEdit regEdit = new RegEdit();
			try
			{
				regEdit.SetStringValue(Registry.CurrentUser, key, "ISCoreUpgraded", "true");
				regEdit.SetBinaryValue(Registry.CurrentUser, key, "a", new byte[] { 1, 2, 250 });

				Assert.Equal("true", regEdit.GetStringValue(Registry.CurrentUser, key, "ISCoreUpgraded"));
				Assert.Equal(new byte[] { 1, 2, 250 }, regEdit.GetBinaryValue(Registry.CurrentUser, key, "a"));

				regEdit.DeleteValue(Registry.CurrentUser, key, "ISCoreUpgraded");
				Assert.Null(regEdit.GetStringValue(Registry.CurrentUser, key, "ISCoreUpgraded"));
				Assert.False(Convert.ToBoolean(regEdit.GetStringValue(Registry.CurrentUser, key, "ISCoreUpgraded")));
				Assert.Null(regEdit.GetBinaryValue(Registry.CurrentUser, key + "\\Missing", "a"));
				regEdit.DeleteValue(Registry.CurrentUser, key + "\\Missing", "a");
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(key, false);
			}
		}

		/// <summary>
		/// Clone goes through the filter's XML text: the range and the list condition come back
		/// with their bounds, values and labels.
		/// </summary>
		[Fact]
		public void FilterKeepsRangeAndListConditionsThroughClone()
		{
			if (ClientViews.Instance == null)
				new ClientViews();
			FinancialFilter filter = new FinancialFilter();
			filter.FilterType = "FINANCIAL_BILL_FILTER";
			filter.DefaultClientView = "Invoices";
			filter.SetRangeCondition("GROSS_SUM", 1000, 5000, "N");
			filter.SetListCondition("PROJECT_ID", new ArrayList { 7, 9 }, new ArrayList { "Office", "Shop" });

			ColumnDefinitionList shared = FinancialFilter.CommonColumnDefinitionList;
			Filter clone = filter.Clone();
			// the clone's empty column list is not left as the one every later invoice filter shares
			FinancialFilter.CommonColumnDefinitionList = shared;

			Assert.IsType<FinancialFilter>(clone);
			FilterCondition range = clone.GetCondition("GROSS_SUM");
			Assert.Equal("RANGE", range.ConditionType);
			Assert.Equal("1000", range.LValue);
			Assert.Equal("5000", range.HValue);
			Assert.Equal(new ArrayList { "7", "9" }, clone.GetListCondition("PROJECT_ID"));
			ArrayList conditions = clone.GetCondition("PROJECT_ID").GetConditionList();
			Assert.Equal("Shop", ((Condition)conditions[1]).Label);
		}
	}
}
