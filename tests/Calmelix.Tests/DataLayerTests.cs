/*
 * Integration tests that drive DataLayer against a live database. Login brings up the Settings,
 * Log and DataPool singletons, connects, loads the settings and waits for the partner client
 * views, and every test starts from it. CompanyId and InsertPartner read the lowest visible
 * company id and add partners under it, so tests can create their own rows. The tests check the
 * logon state and the server error number for a bad password. They also check a filter saved and
 * read back, the rows a filter selects, a view parameter and a tracelog line, reading results
 * through GetSQLResult or the DataLayer's own adapter.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using Calmelix.Core;
using Oracle.DataAccess.Client;
using Xunit;

namespace Calmelix.Tests
{
	/// <summary>
	/// DataLayer against the database db/setup.sh creates, logged in as the seed administrator.
	/// </summary>
	[Collection("Database")]
	public class DataLayerTests
	{
		/// <summary>
		/// What LoginForm and LoginProgressForm do before the main window opens: the connection,
		/// the ClientInfos and Settings, then the ClientViews.
		/// </summary>
		internal static DataLayer Login()
		{
			// Each singleton is constructed only while its Instance is null, so repeated Login
			// calls in one process do not build a second one.
			if (Settings.Instance == null)
				new Settings();
			if (Log.Instance == null)
				new Log();
			if (DataPool.Instance == null)
				new DataPool();
			// Initialize uses the connection properties set below, so all of them must be set
			// before it is called.
			DataLayer dataLayer = new DataLayer();
			dataLayer.UserId = "admin";
			dataLayer.Password = "admin123";
			dataLayer.Datasource = "calmelix";
			dataLayer.Host = "127.0.0.1";
			dataLayer.Port = "5432";
			dataLayer.Initialize();
			// A false result fails the test here, before any client view is requested.
			Assert.True(dataLayer.LoadSettingsFromDatabase());
			// The client views load asynchronously and live in the ClientViews singleton, so the
			// loader starts only when no partner view exists yet. The loop polls up to 100 times
			// at 100 ms, about 10 seconds, and returns even if none appear.
			if (!HasPartnerViews())
			{
				dataLayer.LoadAsyncClientViews();
				for (int i = 0; i < 100 && !HasPartnerViews(); i++)
					Thread.Sleep(100);
			}
			return dataLayer;
		}

		private static bool HasPartnerViews()
		{
			// True only when a ClientViews instance exists and holds at least one Partner view;
			// the null check covers the case where there is no instance yet.
			return ClientViews.Instance != null && ClientViews.Instance.GetClientViews(ClientViewType.Partner).Count > 0;
		}

		private static object InsertPartner(DataLayer dataLayer, string name, string city)
		{
			// Only the company, both name arguments, the country code and the city are filled, and
			// every other argument is DBNull. The caller compares the returned value with
			// PARTNER_ID through Convert.ToDecimal.
			return dataLayer.F_INSERT_PARTNER(CompanyId(dataLayer), name, name, DBNull.Value, DBNull.Value, DBNull.Value, "HU", city, DBNull.Value, DBNull.Value,
				DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
		}

		private static object CompanyId(DataLayer dataLayer)
		{
			DataTable companies = new DataTable();
			// MIN picks one company when the user sees several; with none visible, the single
			// aggregate row holds DBNull.
			dataLayer.GetSQLResult("SELECT MIN(COMPANY_ID) COMPANY_ID FROM V_SEC_COMPANIES", companies);
			return companies.Rows[0]["COMPANY_ID"];
		}

		[Fact]
		public void SeedAdministratorLogsInAndHasTheApoRole()
		{
			DataLayer dataLayer = Login();

			Assert.True(dataLayer.Initialized);
			Assert.Equal(ConnectionState.Open, dataLayer.Connection.State);
			Assert.True(dataLayer.EmployeeId > 0);
			Assert.Equal(dataLayer.EmployeeId, Settings.Instance.EmployeeId);
			// HasRole returns an object that is compared with the double 1, so the check passes
			// only when the boxed value is a double equal to 1.
			Assert.True(dataLayer.HasRole("APO").Equals(1d));
			Assert.NotNull(ClientInfos.Instance.ClientInfoCollection["COMPANIES"]);
		}

		[Fact]
		public void WrongPasswordFailsWithTheServersError()
		{
			DataLayer dataLayer = new DataLayer();
			dataLayer.UserId = "admin";
			dataLayer.Password = "wrong password";
			dataLayer.Datasource = "calmelix";
			dataLayer.Host = "127.0.0.1";
			dataLayer.Port = "5432";

			// The OracleException escapes Initialize, and Initialized stays false afterwards.
			OracleException e = Assert.Throws<OracleException>(() => dataLayer.Initialize());

			Assert.Equal(1017, e.Number);
			Assert.False(dataLayer.Initialized);
		}

		[Fact]
		public void SavedFilterIsReadBackEqualByFilterGet()
		{
			DataLayer dataLayer = Login();
			Filter filter = Filter.New("PARTNER_FILTER", false);
			filter.FilterName = "Partners in Debrecen";
			filter.SetListCondition("CITY", new ArrayList(new string[] { "Debrecen" }), new ArrayList(new string[] { "Debrecen" }), "N");
			filter.SetRangeCondition("ZIP_CODE", "4000", "4099", "Y");

			// SaveFilter takes the filter's type, its serialized text and two flags rather than
			// the Filter itself, and its result becomes FilterId. Filter.Get reloads by that id,
			// and equal ToString output shows that both conditions survived the round trip.
			filter.FilterId = Convert.ToInt32(dataLayer.SaveFilter(filter.FilterType, filter.ToString(), filter.IsFavorite, filter.IsOnDashboard));
			Filter readBack = Filter.Get(filter.FilterId, false);

			Assert.True(filter.FilterId > 0);
			Assert.IsType<PartnerFilter>(readBack);
			Assert.Equal(filter.ToString(), readBack.ToString());
		}

		[Fact]
		public void GetFilterResultReturnsTheRowsTheConditionsSelect()
		{
			DataLayer dataLayer = Login();
			// An eight-character random tag keeps the names and cities unique, so rows from
			// earlier runs never match the conditions.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			object inSzeged = InsertPartner(dataLayer, "Szeged " + tag, "Szeged " + tag);
			InsertPartner(dataLayer, "Pecs " + tag, "Pecs " + tag);
			Filter filter = Filter.New("PARTNER_FILTER", false);
			filter.SetListCondition("CITY", new ArrayList(new string[] { "Szeged " + tag }), new ArrayList(new string[] { "Szeged " + tag }), "N");
			DataTable partners = new DataTable("partners");

			// With flag "N" the CITY list condition keeps only partners in the listed city, so
			// exactly the Szeged partner is returned.
			Assert.True(dataLayer.GetFilterResult(filter.FilterType, filter.ToString(), partners));

			Assert.Equal(1, partners.Rows.Count);
			Assert.Equal(Convert.ToDecimal(inSzeged), Convert.ToDecimal(partners.Rows[0]["PARTNER_ID"]));

			// Setting CITY again replaces its condition: with "Y" the Szeged city is now excluded,
			// while the name list admits both partners, so only the Pecs row remains. The
			// single-row assertion relies on GetFilterResult replacing the rows from the first
			// call.
			filter.SetListCondition("CITY", new ArrayList(new string[] { "Szeged " + tag }), new ArrayList(new string[] { "Szeged " + tag }), "Y");
			filter.SetListCondition("PARTNER_NAME", new ArrayList(new string[] { "Szeged " + tag, "Pecs " + tag }), new ArrayList(new string[] { "a", "b" }), "N");
			dataLayer.GetFilterResult(filter.FilterType, filter.ToString(), partners);

			Assert.Equal(1, partners.Rows.Count);
			Assert.Equal("Pecs " + tag, partners.Rows[0]["PARTNER_NAME"]);
		}

		[Fact]
		public void SetViewParamChangesWhatAViewReturns()
		{
			DataLayer dataLayer = Login();
			int companyId = Convert.ToInt32(CompanyId(dataLayer));
			// The setting name contains an apostrophe, so the SQL literal below doubles it. The
			// last line resets the value to an empty string, but a failing assertion skips that
			// reset.
			dataLayer.SetCompanySetting(companyId, "COMPANY'S DEFAULT CURRENCY", "HUF");
			DataTable settings = new DataTable();
			string sql = "SELECT SETTING_NAME, SETTING_VALUE FROM VP_COMPANY_SETTINGS WHERE SETTING_NAME = 'COMPANY''S DEFAULT CURRENCY'";

			// SetViewParam sets the COMPANY_ID that VP_COMPANY_SETTINGS is read with; the SQL text
			// stays the same in both queries.
			dataLayer.SetViewParam("VP_COMPANY_SETTINGS", "COMPANY_ID", companyId);
			dataLayer.GetSQLResult(sql, settings, true);
			Assert.Equal(1, settings.Rows.Count);
			Assert.Equal("HUF", settings.Rows[0]["SETTING_VALUE"]);

			// With a COMPANY_ID the setting was never written for, the same query returns no rows,
			// so the parameter, not the SQL, selects the company.
			dataLayer.SetViewParam("VP_COMPANY_SETTINGS", "COMPANY_ID", companyId + 1000);
			dataLayer.GetSQLResult(sql, settings, true);
			Assert.Equal(0, settings.Rows.Count);

			dataLayer.SetCompanySetting(companyId, "COMPANY'S DEFAULT CURRENCY", string.Empty);
		}

		[Fact]
		public void TracelogLineCanBeReadBack()
		{
			DataLayer dataLayer = Login();
			// A GUID in the message makes the read-back match only this run's line.
			string message = "DataLayerTests " + Guid.NewGuid().ToString("N");

			dataLayer.P_INSERT_CLIENT_TRACELOG("I", message, "user message", "stack");

			DataTable log = new DataTable();
			// The DataLayer's shared SelectCommand is borrowed, so its parameters are cleared
			// before and after the query. The message binds to the positional :1 and is matched
			// against ERROR_MESSAGE, where the second argument of P_INSERT_CLIENT_TRACELOG lands.
			dataLayer.DataAdapter.SelectCommand.CommandText = "SELECT TRACE_TYPE, USER_MESSAGE FROM CLIENT_TRACELOG WHERE ERROR_MESSAGE = :1";
			dataLayer.DataAdapter.SelectCommand.Parameters.Clear();
			dataLayer.DataAdapter.SelectCommand.Parameters.Add(new OracleParameter("message", message));
			dataLayer.DataAdapter.Fill(log);
			dataLayer.DataAdapter.SelectCommand.Parameters.Clear();
			Assert.Equal(1, log.Rows.Count);
			Assert.Equal("user message", log.Rows[0]["USER_MESSAGE"]);
		}
	}
}
