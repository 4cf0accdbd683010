/*
 * Holds the client's in-memory cache of lookup data, message texts and saved filters, loading each
 * set on first use or on request. Most lookup sets follow one pattern. A REQUERY entry in the
 * DataSet's ExtendedProperties, when missing or true, makes the getter reset the set, build a
 * query from a ClientInfos descriptor, fill it through the shared DataLayer adapter and set a
 * primary key. The Requery methods only set that flag back to true, so the reload waits for the
 * next read, and some sets also keep an SCN counter that rises on each reload. Client and bubble
 * messages come from an embedded resource, a zipped per-user cache file or the database, each
 * local source kept only if a version check accepts it. Filter lists load per type on first use
 * and are written back by SaveFilters, with or without a prompt.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Calmelix.Core
{
    #region DataPool
    /// <summary>
    /// The constructor stores each new object in the static field, so Instance returns the most
    /// recently constructed pool and is null before any has been built.
    /// </summary>
    public sealed class DataPool
    {
		#region Static
		private static DataPool instance = null;

		public static DataPool Instance
		{
            get
            {
                return instance;
            }
        }
		#endregion
		#region Private fields
		/// <summary>
		/// Scratch slot that every loader overwrites with the ClientInfos descriptor it is about to
		/// query; its value carries no meaning from one call to the next.
		/// </summary>
		private ClientInfo clientInfo;
		private DataSet chartAxisOptions = null;			//Filter-specific names of for chart axis
		private DataSet projectTypes = null;				//Types for projects
        private DataSet serviceTableViews = new DataSet();	//For service-related layouts
		private DataSet clientUIProperties = new DataSet();

		/// <summary>
		/// Each filter list stays null until its type is first loaded; the list properties near the
		/// end test for null to call LoadFilters, and RemoveTemporaryFilters skips a financial list
		/// that is still null.
		/// </summary>
		private ArrayList financialFilters = null;
		private ArrayList accountFilters = null;
		private ArrayList variableFilters = null;
        private ArrayList partnerFilters = null;
		private ArrayList projectFilters = null;
		private ArrayList itemFilters = null;
		private ArrayList documentFilters = null;
        private ArrayList servicesFilters = null;

        /// <summary>
        /// All four counters start at zero and rise only through their _Next methods, so the first
        /// _Next call returns 1; LoadFilters sets the filter-name counter back to zero on every
        /// load.
        /// </summary>
        private int CSeq_NewFilterNameNumber;
        private int CSeq_Bill_ID;
        private int CSeq_Project_ID;
        private int CSeq_Filter_ID;

		/// <summary>
		/// These sets start empty. Getters that check REQUERY treat the missing entry as a request
		/// to load, so the first read fills them, while plain getters such as Intervals or
		/// Territories return an empty set until the matching Load or Fill method has run.
		/// </summary>
		private DataSet companies = new DataSet();
        private DataSet employees=new DataSet();
        private DataSet employees4apa = new DataSet();
        private DataSet currencies = new DataSet();
		private DataSet billStatii = new DataSet(); //Invoice statuses
		private DataSet docStatii = new DataSet(); //Document statuses
        private DataSet bools = new DataSet();
		private DataSet filterTypes = new DataSet();
		private DataSet itemTypes = new DataSet();
		private DataSet projects = new DataSet();
        private DataSet partners = new DataSet();
        private DataSet items = new DataSet();
        private DataSet territories = new DataSet();
        private DataSet projectStatii = new DataSet();  //Folder statuses
        private DataSet taxPercents = new DataSet();
        private DataSet employeesServices=new DataSet();
        private DataSet servicesInterval=new DataSet();
        private DataSet employeesInterval=new DataSet();
        private DataSet bankAccounts = new DataSet();
		private DataSet datasetServices = new DataSet();
        private DataSet variableTypes = new DataSet();
        private DataSet coherencies = new DataSet();
        private DataSet intervals = new DataSet();
        private DataSet clientMessages = new DataSet();
        private DataSet bubbleMessages = new DataSet();

        private DataSet financialBillTitles = new DataSet();
        private DataSet projectAttributeValues = new DataSet();
        //Fo rthe FilterComboNew.Name
        private DataSet dataSetFinancialFilterIDNameList = new DataSet();

        /// <summary>
        /// Employee settings cached by setting name; a setting the server lacks is stored as
        /// DBNull.Value, so it is not queried again until RequeryEmployeeSettings empties the
        /// table.
        /// </summary>
        private Hashtable hashEmplyeeSettings = new Hashtable(500);

        /// <summary>
        /// Maps a filter type string to the number of open forms that use it;
        /// FormLoadedThatUseFilterType and FormClosedThatUseFilterType keep it, and
        /// RemoveTemporaryFilters reads it.
        /// </summary>
        private Hashtable hashFilterTypeCounters = new Hashtable(20);

        /// <summary>
        /// -1 means the setting has not been read yet; ShowInfoBoxes replaces it with 1 or 0 on its
        /// first read.
        /// </summary>
        private int showInfoBoxes = -1;
        #endregion

        #region Public Properties
        /// <summary>
        /// Used by CurrentCurrencyDataRow as the key into the CURRENCIES table; nothing here checks
        /// that the value exists there.
        /// </summary>
        private string currentCurrency="Saját";
		public string CurrentCurrency
		{
            get 
            {
                return currentCurrency; 
            }
            set
            {
                currentCurrency = value;
            }
		}

        //Preparing for XML culture problems
        private CultureInfo calmelixDBCulture = new CultureInfo("hu-HU", false);
        /// <summary>
        /// Based on hu-HU without user overrides; the constructor changes its short date pattern to
        /// a four-digit year, month and day joined by dots.
        /// </summary>
        public CultureInfo CalmelixDBCulture
        {
            get
            {
                return calmelixDBCulture;
            }
        }

        /// <summary>
        /// Returns the cached value, or asks DataLayer once per name and caches the answer. A null
        /// answer is stored as DBNull.Value, so a missing setting is served from the cache
        /// afterwards. Any exception, such as a null name reaching Hashtable.Contains, is swallowed
        /// and yields null; that null is not cached, so the next call asks again.
        /// </summary>
        public object GetEmployeeSetting(object setting_name)
        {
            object res=null;
            try
            {
                if (hashEmplyeeSettings.Contains(setting_name))
                {
                    res = hashEmplyeeSettings[setting_name];
                }
                else
                {
                    res = DataLayer.Instance.GetEmployeeSetting(setting_name);
                    // Storing DBNull.Value lets callers such as ShowInfoBoxes call ToString on the
                    // result without hitting a null; DBNull.Value gives an empty string.
                    if (res == null) res = DBNull.Value;
                    hashEmplyeeSettings.Add(setting_name, res);
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        public DataSet ServiceTableViews
        {
			get { return serviceTableViews; }
		}
        
        /// <summary>
        /// Reads SHOW_INFOBOXES once and keeps 1 for "Y" and 0 for anything else. A missing setting
        /// comes back as DBNull, whose text is empty, so the result is 0. A null from a failed
        /// lookup makes ToString throw; the catch maps that to "N", which is also 0. Setting the
        /// property to -1 makes the next read query again.
        /// </summary>
        public int ShowInfoBoxes
        {
            get
            {
                if (this.showInfoBoxes == -1)
                {
                    string res=string.Empty;
                    try
                    {
                        res = this.GetEmployeeSetting("SHOW_INFOBOXES").ToString();
                    }
                    catch
                    {
                        res = "N";
                    }
                    if (res.Equals("Y"))
                        this.showInfoBoxes = 1;
                    else
                        this.showInfoBoxes = 0;
                }
                return this.showInfoBoxes;
            }
            set
            {
                this.showInfoBoxes = value;
            }
        }

		public DataSet Companies
		{
			get
			{
                // Reloads when the REQUERY entry is missing (never loaded) or true (flagged by
                // RequeryCompanies or Requery); a false entry returns the cached set unchanged.
                if (!(companies.ExtendedProperties.ContainsKey("REQUERY")) || companies.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						// Each BeginJob here is paired with EndJob in the finally block, so the
						// job is closed even when the load throws.
						Log.Instance.BeginJob("Core-00618272");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["COMPANIES"];
                        // Reset drops the old COMPANIES table; without it, Tables.Add below would
                        // throw on the duplicate table name.
                        companies.Reset();
					
						// The columns are declared before the query, so COMPANY_ID has the type
						// decimal and the table exists even if the query fails.
						DataTable tbl = companies.Tables.Add("COMPANIES");
                        tbl.Columns.Add(new DataColumn("COMPANY_ID", typeof(decimal)));
                        tbl.Columns.Add(new DataColumn("COMPANY_NAME", typeof(string)));

                        DataLayer.Instance.GetSQLResultAsRefCur(clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy, tbl, false);

                        // The key lets Company and CurrentCompany find rows with Rows.Find;
                        // because it is set after loading, duplicate ids would make this
                        // assignment throw into the catch below.
                        companies.Tables["COMPANIES"].PrimaryKey = new DataColumn[]{companies.Tables["COMPANIES"].Columns["COMPANY_ID"]};

                        // ExtendedProperties.Add throws on an existing key, which is why Remove
                        // comes first. The flag is cleared only after a load that did not throw,
                        // so a failed load is retried on the next read.
                        companies.ExtendedProperties.Remove("REQUERY");
                        companies.ExtendedProperties.Add("REQUERY",false);
					}
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}
				}
					
				return companies;
			}
		}

        //-- kigyûjti a pénzügyi fõkönyvihez hozzá rendelhetô alklamazottait
        public DataSet Employees4APA
        {
            get
            {
                if (!(employees4apa.ExtendedProperties.ContainsKey("REQUERY")) || employees4apa.ExtendedProperties["REQUERY"].Equals(true))
                {
                    try
                    {
                        Log.Instance.BeginJob("Core-00620010");
                        // Unlike Companies, no columns are declared first: DataAdapter.Fill
                        // creates EMPLOYEES_APA from the shape of the result, so the query must
                        // return an EMPLOYEE_ID column or the key assignment below fails into the
                        // catch.
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_APA"];
                        employees4apa.Reset();
                        // Every loader in this class reuses the shared DataLayer adapter, so its
                        // command text has to be set immediately before each Fill.
                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(employees4apa, "EMPLOYEES_APA");

                        employees4apa.Tables["EMPLOYEES_APA"].PrimaryKey = new DataColumn[] { employees4apa.Tables["EMPLOYEES_APA"].Columns["EMPLOYEE_ID"] };

                        employees4apa.ExtendedProperties.Remove("REQUERY");
                        employees4apa.ExtendedProperties.Add("REQUERY", false);
                    }
                    catch (Exception ex)
                    {
                        Log.Instance.HandleException(ex);
                    }
                    finally
                    {
                        Log.Instance.EndJob();
                    }
                }

                return employees4apa;
            }
        }


            public DataSet Currencies
		{
			get
			{
                if (!(currencies.ExtendedProperties.ContainsKey("REQUERY")) || currencies.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00620740");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["CURRENCIES"];
                        currencies.Reset();
                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(currencies, "CURRENCIES");

                        // Keyed on the CURRENCY code, which CurrentCurrencyDataRow matches against
                        // CurrentCurrency.
                        currencies.Tables["CURRENCIES"].PrimaryKey = new DataColumn[]{currencies.Tables["CURRENCIES"].Columns["CURRENCY"]};

                        currencies.ExtendedProperties.Remove("REQUERY");
                        currencies.ExtendedProperties.Add("REQUERY",false);
					}
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}
				}
					
				return currencies;
			}
		}

		public DataSet BillStatii
		{
			get 
			{
                if (!(billStatii.ExtendedProperties.ContainsKey("REQUERY")) || billStatii.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00628459");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["BILL_STATII"];
                        billStatii.Reset();
                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(billStatii, "BILL_STATII");

                        billStatii.Tables["BILL_STATII"].PrimaryKey = new DataColumn[]{billStatii.Tables["BILL_STATII"].Columns["BILL_STATUS"]};

                        billStatii.ExtendedProperties.Remove("REQUERY");
                        billStatii.ExtendedProperties.Add("REQUERY",false);
					}
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}
					
					// The SCN is raised after the finally block, so it grows on every reload
					// attempt, including one whose load threw.
					DataPool.IncrementSCN(billStatii);
				}
					
				return billStatii;
			}
		}

        public DataSet FinancialBillTitles
        {
            get
            {
                if (!(financialBillTitles.ExtendedProperties.ContainsKey("REQUERY")) || financialBillTitles.ExtendedProperties["REQUERY"].Equals(true))
                {
                    LoadFinancialBillTitles();

                    // The flag is cleared even if LoadFinancialBillTitles logged a failure, so a
                    // failed load is not retried until Requery sets the flag to true again.
                    financialBillTitles.ExtendedProperties.Remove("REQUERY");
                    financialBillTitles.ExtendedProperties.Add("REQUERY", false);
                    
                }

                return financialBillTitles;
            }
        }

        public DataSet ProjectAttributeValues
        {
            get
            {
                if (!(projectAttributeValues.ExtendedProperties.ContainsKey("REQUERY")) || projectAttributeValues.ExtendedProperties["REQUERY"].Equals(true))
                {
                    LoadProjectAttributeValues();

                    // As with FinancialBillTitles, the flag is cleared whether or not
                    // LoadProjectAttributeValues succeeded.
                    projectAttributeValues.ExtendedProperties.Remove("REQUERY");
                    projectAttributeValues.ExtendedProperties.Add("REQUERY", false);
                }

                return projectAttributeValues;
            }
        }

		/// <summary>
		/// Returns the properties whose PROPERTY_IDENTIFIER_PATH starts with tableName, cached per
		/// name in clientUIProperties. The first call for a name runs the query and stores the
		/// table; later calls return the stored table without querying. If the query throws, the
		/// empty table is still returned but not stored, so the next call queries again.
		/// </summary>
		public DataTable ClientUIPropertiesTable(string tableName)
		{
			if (clientUIProperties.Tables[tableName]!=null)
				return clientUIProperties.Tables[tableName];

			DataTable tbl=new DataTable(tableName);
			tbl.Columns.Add(new DataColumn("PROPERTY_IDENTIFIER_PATH", typeof(string)));
			tbl.Columns.Add(new DataColumn("VALUE", typeof(string)));
			tbl.Columns.Add(new DataColumn("TYPE", typeof(string)));
			tbl.Columns.Add(new DataColumn("UPDATED", typeof(string)));
			try
			{
				Log.Instance.BeginJob("Core-00616577");
				// Doubling single quotes keeps a name such as ab'c inside the SQL string literal
				// as ab''c, ahead of the % wildcard that makes this a prefix match.
				string escapedTableName = tableName == null ? tableName : tableName.Replace("'", "''");
				DataLayer.Instance.GetSQLResultAsRefCur("select PROPERTY_IDENTIFIER_PATH, VALUE, TYPE, UPDATED from V_CLIENT_UI_PROPERTIES where PROPERTY_IDENTIFIER_PATH like '" + escapedTableName + "%'", tbl, false);
				clientUIProperties.Tables.Add(tbl);

				// The key is set after the table has been stored; duplicate paths would make it
				// throw into the catch, which leaves the table stored without a key.
				tbl.PrimaryKey=new DataColumn[]{tbl.Columns["PROPERTY_IDENTIFIER_PATH"]};
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}

			return tbl;
		}

		public DataSet DocStatii
		{
			get 
			{
                if (!(docStatii.ExtendedProperties.ContainsKey("REQUERY")) || docStatii.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00629017");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["DOC_STATII"];
                        docStatii.Reset();
						DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
						DataLayer.Instance.DataAdapter.Fill(docStatii,"DOC_STATII");
						
						// Tables[0] is DOC_STATII, because Reset emptied the set just before Fill.
						docStatii.Tables[0].PrimaryKey=new DataColumn[]{ docStatii.Tables[0].Columns["DOCUMENT_STATUS_ID"]};

                        docStatii.ExtendedProperties.Remove("REQUERY");
                        docStatii.ExtendedProperties.Add("REQUERY",false);
					}
					catch(Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}
				}
					
				return docStatii;
			}
				

		}

        /// <summary>
        /// Finds the id in the ALL_PROJECTS table, loading that table if needed. Returns null when
        /// no row matches, and also when GetProjects returns null, because Find on null then throws
        /// into the catch.
        /// </summary>
        public DataRow Project(object projectID)
        {
            try
            {
                return GetProjects("ALL_PROJECTS").Rows.Find(projectID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the id through Companies, which loads the set if needed; null when the row is
        /// absent or the lookup throws.
        /// </summary>
        public DataRow Company(object companyID)
        {
            try
            {
                return Companies.Tables[0].Rows.Find(companyID);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A set without an SCN entry reads as 0, so the first IncrementSCN stores 1.
        /// </summary>
        public static int GetSCN(DataSet ds)
        {
            int scn = 0;
            if (ds.ExtendedProperties.ContainsKey("SCN"))
                scn = Convert.ToInt32(ds.ExtendedProperties["SCN"]);
            return scn;
        }

        /// <summary>
        /// Remove comes before Add because ExtendedProperties rejects a duplicate key.
        /// </summary>
        public static void SetSCN(DataSet ds, int scn)
        {
            ds.ExtendedProperties.Remove("SCN");
            ds.ExtendedProperties.Add("SCN", scn);
        }

        /// <summary>
        /// Example: a set reloaded three times by a getter that calls this has SCN 3, so a caller
        /// that kept the value 2 can see that a newer load has happened.
        /// </summary>
        public static void IncrementSCN(DataSet ds)
        {
            int scn = DataPool.GetSCN(ds);
            DataPool.SetSCN(ds, scn+1);
        }

        /// <summary>
        /// Returns -1 when no table for these conditions is cached; otherwise returns the SCN of
        /// the whole projects set. All condition tables share that SCN, and it rises only on a full
        /// reload in GetProjects, not when another condition table is added.
        /// </summary>
        public int GetProjectsSCN(string tableName)
        {
            int res = -1;
            if (projects.Tables.Contains(tableName))
                res = DataPool.GetSCN(projects);
            return res;
        }

        /// <summary>
        /// Returns a copy in a new DataSet, so the caller can change it without touching the cached
        /// ALL_PROJECTS table; each read makes a fresh copy.
        /// </summary>
        public DataSet AllProjects
        {
            get
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(this.GetProjects("ALL_PROJECTS").Copy());
                return ds;
            }
        }

        /// <summary>
        /// Each distinct condition string gets its own cached table named after that string, and
        /// the empty string means ALL_PROJECTS. A pending REQUERY drops every cached condition
        /// table, loads only the requested one and raises the SCN; otherwise a missing table is
        /// loaded alone. If loading left no table, an empty table with the client view's schema is
        /// returned and not cached. Any exception yields null.
        /// </summary>
        public DataTable GetProjects(string projectConditions)
		{
			try
			{
                if (projectConditions==string.Empty)
                    projectConditions = "ALL_PROJECTS";

                if (!(projects.ExtendedProperties.ContainsKey("REQUERY")) || projects.ExtendedProperties["REQUERY"].Equals(true))
                {
                    // Clearing every table, not only the requested one, makes the other condition
                    // tables load again when they are next requested instead of returning old
                    // rows.
                    projects.Tables.Clear();
                    
                    this.LoadProjects(projectConditions);
                    
                    projects.ExtendedProperties.Remove("REQUERY");
                    projects.ExtendedProperties.Add("REQUERY", false);
                    
                    DataPool.IncrementSCN(projects);
                }
                else if (!projects.Tables.Contains(projectConditions))
                    this.LoadProjects(projectConditions);

                if (projects.Tables.Contains(projectConditions))
                    return projects.Tables[projectConditions];
                else
                    return ClientViews.Instance.ClientViewCollection["PROJECTS", "CORE"].GenerateDataTableSchema(projectConditions);
			}
			catch(Exception ex)
			{
                // Skipping the log while MainForm.Instance is null means a failure before the main
                // form exists shows only as the null result.
                if (MainForm.Instance != null) //Consequences: no project tree loaded - possible crash
				    Log.Instance.HandleException(ex);

				return null;
			}
		}


        /// <summary>
        /// Builds the table shape from the PROJECTS/CORE client view, named after the conditions,
        /// and lets DataLayer.GetProjects fill it, passing ALL_PROJECTS on as an empty condition.
        /// Exceptions are logged here, so GetProjects notices a failure only because the table is
        /// absent.
        /// </summary>
        private void LoadProjects(string projectConditions)
        {
            try
            {
                Log.Instance.BeginJob("Core-00621481");

                ClientView clientView = ClientViews.Instance.ClientViewCollection["PROJECTS", "CORE"];
                DataTable projectsTable = clientView.GenerateDataTableSchema(projectConditions);

                DataLayer.Instance.GetProjects(projectConditions == "ALL_PROJECTS" ? string.Empty : projectConditions, projectsTable);

                // The table is stored before its key is set; if the key assignment throws, the
                // table stays cached without a key and Project's Rows.Find then throws into its
                // catch.
                projects.Tables.Add(projectsTable);

                projectsTable.PrimaryKey = new DataColumn[] { projectsTable.Columns["PROJECT_ID"] };
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }

        public DataSet Partners
		{
			get 
			{
                if (!(partners.ExtendedProperties.ContainsKey("REQUERY")) || partners.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00627239");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["PARTNERS"];
                        partners.Reset();

                        // The table shape comes from the PARTNERS/CORE client view and the table
                        // is named SP_CUR_PARTNERS, not PARTNERS.
                        DataTable tbl = ClientViews.Instance.ClientViewCollection["PARTNERS", "CORE"].GenerateDataTableSchema("SP_CUR_PARTNERS");
                        partners.Tables.Add(tbl);

                        DataLayer.Instance.GetSQLResultAsRefCur(clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy, tbl, false);
                        tbl.PrimaryKey = new DataColumn[] { tbl.Columns["PARTNER_ID"] };

                        partners.ExtendedProperties.Remove("REQUERY");
                        partners.ExtendedProperties.Add("REQUERY",false);
                    }
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}

                    // As in BillStatii, the SCN rises even after a load that threw.
                    DataPool.IncrementSCN(partners); 
				}
					
				return partners;
			}
		}

        public DataSet Items
		{
			get 
			{
                if (!(items.ExtendedProperties.ContainsKey("REQUERY")) || items.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00627784");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["ITEM_TYPES"];
                        items.Reset();
                        
                        // The table is named catalog entries and takes its schema from the
                        // ITEM_TYPES/CORE client view, although it is filled with the ITEM_TYPES
                        // descriptor's query; ITEM_ID becomes the key.
                        DataTable tbl = ClientViews.Instance.ClientViewCollection["ITEM_TYPES", "CORE"].GenerateDataTableSchema("catalog entries");
                        items.Tables.Add(tbl);
                        DataLayer.Instance.GetSQLResultAsRefCur(clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy, tbl, false);

                        items.Tables["catalog entries"].PrimaryKey = new DataColumn[] { items.Tables["catalog entries"].Columns["ITEM_ID"] };

                        items.ExtendedProperties.Remove("REQUERY");
                        items.ExtendedProperties.Add("REQUERY", false);
                    }
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}

                    DataPool.IncrementSCN(items); 
				}
					
				return items;
			}
		}

        public DataSet Employees
		{
			get 
			{
                if (!(employees.ExtendedProperties.ContainsKey("REQUERY")) || employees.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00618955");
                        // Uses the EMPLOYEES_MAIN descriptor but names the table EMPLOYEES, which
                        // the key assignment below relies on.
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_MAIN"];
                        employees.Reset();
                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(employees, "EMPLOYEES");

                        employees.Tables["EMPLOYEES"].PrimaryKey = new DataColumn[] { employees.Tables["EMPLOYEES"].Columns["EMPLOYEE_ID"] };

                        employees.ExtendedProperties.Remove("REQUERY");
                        employees.ExtendedProperties.Add("REQUERY", false);   
					}
					catch(Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}

                    DataPool.IncrementSCN(employees); 
				}
					
				return employees;
			} 
		}

		/// <summary>
		/// Filled only by LoadIntervals, which Requery calls while the services module is active;
		/// otherwise this set stays empty.
		/// </summary>
		public DataSet Intervals
		{
			get {return intervals; }
		}

		/// <summary>
		/// Built once on first read and never rebuilt, so moduleSalaryActive is read only at that
		/// moment.
		/// </summary>
		public DataSet ProjectTypes
		{
			get
			{
				if(projectTypes == null)
					FillProjectTypes();

				return projectTypes;
			}
		}

		public DataSet ProjectStatii
		{
			get 
			{
                // Unlike most sets here, this one clears its flag after the try block, so a failed
                // load is not retried until RequeryProjectStatii or Requery sets the flag again.
                if (!(projectStatii.ExtendedProperties.ContainsKey("REQUERY")) || projectStatii.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00626498");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["PROJECT_STATII"];
                        projectStatii.Reset();
                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(projectStatii, "PROJECT_STATII");

                        projectStatii.Tables["PROJECT_STATII"].PrimaryKey = new DataColumn[] { projectStatii.Tables["PROJECT_STATII"].Columns["PROJECT_STATUS_ID"] };
                    }
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}

                    DataPool.IncrementSCN(projectStatii);

                    projectStatii.ExtendedProperties.Remove("REQUERY");
                    projectStatii.ExtendedProperties.Add("REQUERY", false);
                }

                return projectStatii;
            }
		}

		/// <summary>
		/// Empty until FillConstantTables has run.
		/// </summary>
		public DataSet Territories
		{
			get {return territories;}
		}

		/// <summary>
		/// Empty until FillConstantTables has run.
		/// </summary>
		public DataSet ItemTypes
		{
			get {return itemTypes; }
		}


		/// <summary>
		/// Built on first read by FillChartAxisOptions and kept afterwards; no requery exists, so
		/// the labels stay in the language that was active when they were first built.
		/// </summary>
		public DataSet ChartAxisOptions
		{
			get 
			{
				if(chartAxisOptions == null)
					FillChartAxisOptions();

				return chartAxisOptions;
			}
		}

		public DataSet TaxPercents
		{
			get 
			{
                // LoadTaxPercents reads the companies field directly, so Companies must have been
                // loaded before this getter runs; the flag is cleared even if that load logged a
                // failure.
                if (!(taxPercents.ExtendedProperties.ContainsKey("REQUERY")) || taxPercents.ExtendedProperties["REQUERY"].Equals(true))
				{
					LoadTaxPercents();

					taxPercents.ExtendedProperties.Remove("REQUERY");
                    taxPercents.ExtendedProperties.Add("REQUERY",false);
				}
					
				return taxPercents;
			}
		}

		/// <summary>
		/// This set and the next three are filled only by the Load methods that Requery calls while
		/// the services module is active.
		/// </summary>
		public DataSet EmployeesServices
		{
			get {return employeesServices; }
		}

		public DataSet ServicesInterval
		{
			get {return servicesInterval; }
		}

		public DataSet EmployeesInterval
		{
			get {return employeesInterval; }
		}

		public DataSet DatasetServices
		{
			get {return datasetServices; }
		}

        public DataSet BankAccounts
        {
			get 
			{
                if (!(bankAccounts.ExtendedProperties.ContainsKey("REQUERY")) || bankAccounts.ExtendedProperties["REQUERY"].Equals(true))
				{
					try
					{
						Log.Instance.BeginJob("Core-00632544");
                        clientInfo = ClientInfos.Instance.ClientInfoCollection["BANK_ACCOUNTS"];
                        bankAccounts.Reset();
                        // The table is named bank accounts and takes its schema from the
                        // APA_BANK_ACCOUNTS/CORE client view.
                        DataTable tbl = ClientViews.Instance.ClientViewCollection["APA_BANK_ACCOUNTS", "CORE"].GenerateDataTableSchema("bank accounts");
                        bankAccounts.Tables.Add(tbl);
                        DataLayer.Instance.GetSQLResultAsRefCur(clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy, tbl, false);

                        bankAccounts.Tables["bank accounts"].PrimaryKey = new DataColumn[] { bankAccounts.Tables["bank accounts"].Columns["BANK_ACCOUNT_ID"] };

                        bankAccounts.ExtendedProperties.Remove("REQUERY");
                        bankAccounts.ExtendedProperties.Add("REQUERY",false);
					}
					catch (Exception ex)
					{
						Log.Instance.HandleException(ex);
					}
					finally
					{
						Log.Instance.EndJob();
					}
					
					DataPool.IncrementSCN(bankAccounts);
				}
					
				return bankAccounts;
			}
        }

        public DataSet VariableTypes
        {
            get
            {
                if (!(variableTypes.ExtendedProperties.ContainsKey("REQUERY")) || variableTypes.ExtendedProperties["REQUERY"].Equals(true))
                {
                    LoadVariableTypes();

                    // The SCN rises before the flag is cleared, on every reload attempt, whether
                    // or not LoadVariableTypes logged a failure.
                    IncrementSCN(variableTypes);
                    variableTypes.ExtendedProperties.Remove("REQUERY");
                    variableTypes.ExtendedProperties.Add("REQUERY", false);
                }

                return variableTypes;
            }
        }

        public DataSet Coherencies
        {
            get
            {
                if (!(coherencies.ExtendedProperties.ContainsKey("REQUERY")) || coherencies.ExtendedProperties["REQUERY"].Equals(true))
                {
                    // LoadCoherencies logs its own failures, so the flag is cleared here even
                    // after a failed load.
                    LoadCoherencies();

                    coherencies.ExtendedProperties.Remove("REQUERY");
                    coherencies.ExtendedProperties.Add("REQUERY", false);
                }

                return coherencies;
            }

        }

        /// <summary>
        /// Empty until FillConstantTables runs; it then maps localized Yes/No labels to the server
        /// values Y and N.
        /// </summary>
        public DataSet Bools
        {
            get
            {
                return bools;
            }
        }

        /// <summary>
        /// Empty until FillConstantTables runs; SaveFilters reads the localized type names from it.
        /// </summary>
        public DataSet FilterTypes
		{
			get {return filterTypes; }
		}

		#endregion

		#region Constructor & Destructor
		/// <summary>
		/// Registers this object as the static Instance, replacing any earlier one, and changes the
		/// date format of the database culture; a CultureInfo created with new is writable, so
		/// these assignments succeed.
		/// </summary>
		public DataPool()
		{
            instance = this;        
            calmelixDBCulture.DateTimeFormat.DateSeparator = ".";
            calmelixDBCulture.DateTimeFormat.ShortDatePattern = "yyyy.MM.dd";
        }

		/// <summary>
		/// Builds the four fixed lookup sets; until it runs, Bools, Territories, ItemTypes and
		/// FilterTypes return empty DataSets. Calling it again rebuilds them, since each Fill
		/// method resets its set first.
		/// </summary>
		public void FillConstantTables()
		{
            FillBools();
            FillTerritories();
            FillItemTypes();
            FillFilterTypes();
		}

		~DataPool()
		{
		}
		#endregion
		#region Public methods

		/// <summary>
		/// Current project id sequence accessor
		/// </summary>
		public int CSeq_Project_ID_Next()
		{
			// Pre-increment: starting from 0, successive calls return 1, 2, 3, and the _Current
			// method returns the last value handed out without changing it.
			CSeq_Project_ID++;
			return CSeq_Project_ID;
		}

		/// <summary>
		/// Current project id sequence accessor
		/// </summary>
		public int CSeq_Project_ID_Current()
		{
			return CSeq_Project_ID;
		}

		/// <summary>
		/// Current invoice id sequence accessor
		/// </summary>
		public int CSeq_Bill_ID_Next()
		{
			// Same pattern as the project counter: the first call returns 1.
			CSeq_Bill_ID++;
			return CSeq_Bill_ID;
		}

		/// <summary>
		/// Current invoice id sequence accessor
		/// </summary>
		public int CSeq_Bill_ID_Current()
		{
			return CSeq_Bill_ID;
		}

		/// <summary>
		/// Current filter id sequence accessor
		/// </summary>
		public int CSeq_Filter_ID_Next()
		{
			// Same pattern as the project counter: the first call returns 1.
			CSeq_Filter_ID++;
			return CSeq_Filter_ID;
		}

		/// <summary>
		/// Current filter id sequence accessor
		/// </summary>
		public int CSeq_Filter_ID_Current()
		{
			return CSeq_Filter_ID;
		}
		/// <summary>
		/// Current filter name number to numbericize new name suggestions accessor
		/// </summary>
		public int CSeq_NewFilterNameNumber_Next()
		{
			// LoadFilters resets this counter to 0, so the numbering starts again at 1 after each
			// filter load.
			CSeq_NewFilterNameNumber++;
			return CSeq_NewFilterNameNumber;
		}
		/// <summary>
		/// Current filter name number to numbericize new name suggestions accessor
		/// </summary>
		public int CSeq_NewFilterNameNumber_Current()
		{
			return CSeq_NewFilterNameNumber;
		}

        /// <summary>
        /// Replaces backslash escapes with the characters they stand for: \n, \r, \t and \\ become
        /// newline, carriage return, tab and a single backslash. \s and any other following
        /// character are kept as written, backslash included. A backslash as the very last
        /// character is copied unchanged, and null or empty input is returned as is. Example:
        /// a\tb\\c, written with literal backslashes, becomes a, tab, b, backslash, c.
        /// </summary>
        public static string EscapeStringChars(string txt)
        {
            if (string.IsNullOrEmpty(txt)) return txt;
            StringBuilder sb = new StringBuilder(txt.Length);
            for (int ofs = 0; ofs < txt.Length; )
            {
                int bpos = txt.IndexOf('\\', ofs);
                // A final backslash has no character after it, so it is treated as plain text and
                // the rest of the string is copied.
                if (bpos < 0 || bpos == txt.Length - 1)
                    bpos = txt.Length;
                // Copies the plain run between the previous escape and this backslash in a single
                // Append.
                sb.Append(txt, ofs, bpos - ofs);
                if (bpos >= txt.Length)
                    break;
                switch (txt[bpos + 1])
                {
                    case 'n':
                        sb.Append('\n');
                        break;
                    case 'r':
                        sb.Append('\r');
                        break;
                    case 't':
                        sb.Append('\t');
                        break;
                    case '\\':
                        sb.Append('\\');
                        break;
                    case 's':
                    default:
                        sb.Append('\\').Append(txt[bpos + 1]);
                        break;
                }
                // Skips both the backslash and the character after it; for the input x\\y the
                // first pass copies x, writes one backslash and moves ofs onto the y.
                ofs = bpos + 2;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Finds msgID by ERROR_ID in the first table of clientMessages and returns its ERROR_TEXT.
        /// If the table or the row is missing, it calls LoadClientMessages and repeats the lookup;
        /// if that also fails, it returns the id itself. Literal backslash-r backslash-n pairs in
        /// the result become real line breaks.
        /// </summary>
        public string GetClientMessage(string msgID)
        {
			try
			{
				DataRow[] msgRows = clientMessages.Tables[0].Select("ERROR_ID = '" + msgID + "'");
				// msgRows[0] throws when no row matches, and that exception is what sends the call
				// into the reload path.
				msgID = msgRows[0]["ERROR_TEXT"].ToString();
            }
            catch
            {
                //try to load it. maybe the first load was wrong. two cases: core and local languages
                this.LoadClientMessages();

                //try it again
                try
                {
                    // LoadClientMessages does nothing once its REQUERY flag is false, so this
                    // second lookup can succeed only if no earlier load had completed.
                    DataRow[] msgRows = clientMessages.Tables[0].Select("ERROR_ID = '" + msgID + "'");
                    msgID = msgRows[0]["ERROR_TEXT"].ToString();

                }
                catch
                {
                    //no more luck...
                }
            }
            // Example: stored text Line1\r\nLine2, with literal backslashes, comes back as two
            // lines; the replacement also applies when the id itself is returned.
            return msgID.Replace("\\r\\n","\r\n");
        }

        /// <summary>
        /// Like the Requery methods that follow, this only sets REQUERY to true; the data reloads
        /// the next time the matching property is read, not here.
        /// </summary>
        public void RequeryVariableTypes()
        {
            this.variableTypes.ExtendedProperties.Remove("REQUERY");
            this.variableTypes.ExtendedProperties.Add("REQUERY", true);
        }

        public void RequeryProjects()
        {
            this.projects.ExtendedProperties.Remove("REQUERY");
            this.projects.ExtendedProperties.Add("REQUERY", true);
        }

        public void RequeryPartners()
        {
            this.partners.ExtendedProperties.Remove("REQUERY");
            this.partners.ExtendedProperties.Add("REQUERY", true);
        }

  		public void RequeryBankAccounts()
        {
            this.bankAccounts.ExtendedProperties.Remove("REQUERY");
            this.bankAccounts.ExtendedProperties.Add("REQUERY", true);
		}

  		public void RequeryCompanies()
        {
            this.companies.ExtendedProperties.Remove("REQUERY");
            this.companies.ExtendedProperties.Add("REQUERY", true);
		}

        //-- az Employees4APA requery-je
        public void RequeryEmployees4APA()
        {
            this.employees4apa.ExtendedProperties.Remove("REQUERY");
            this.employees4apa.ExtendedProperties.Add("REQUERY", true);
        }

        public void RequeryItems()
        {
            this.items.ExtendedProperties.Remove("REQUERY");
            this.items.ExtendedProperties.Add("REQUERY", true);
        }
        
        public void RequeryBillStatii()
        {
            this.billStatii.ExtendedProperties.Remove("REQUERY");
            this.billStatii.ExtendedProperties.Add("REQUERY", true);
        }

        public void RequeryProjectStatii()
        {
            this.projectStatii.ExtendedProperties.Remove("REQUERY");
            this.projectStatii.ExtendedProperties.Add("REQUERY", true);
        }

        public void Requery()
        {
            // The parameterless form passes "All" to the overload below.
            this.Requery("All");
        }

        /// <summary>
        /// Reloads the services-module sets immediately, flags the other cached lookup sets for a
        /// lazy reload, and then empties the employee-settings cache. Client messages, bubble
        /// messages, document statuses and the filter lists are not touched. An exception from any
        /// step, including the immediate services loads, skips the remaining steps and is logged,
        /// so the sets after that step keep their old flags.
        /// </summary>
        public void Requery(string except)
        {
            try
            {
                //-- All modules but not in AddOn stage any more
                if (Settings.Instance.moduleServicesActive)
                {
                    // These loads run before the company flag is reset below, so they use the
                    // company list already cached; Companies loads it first only if it was never
                    // loaded or was already flagged.
                    this.FillServiceTableViews();
                    this.LoadEmployeesServices();
                    this.LoadServicesInterval();
                    this.LoadEmployeesInterval();
                    this.LoadDatasetServices();
                    this.LoadIntervals();
                }

                this.RequeryCompanies();

                this.currencies.ExtendedProperties.Remove("REQUERY");
                this.currencies.ExtendedProperties.Add("REQUERY", true);

                this.taxPercents.ExtendedProperties.Remove("REQUERY");
                this.taxPercents.ExtendedProperties.Add("REQUERY", true);

                this.RequeryBankAccounts();
                this.RequeryBillStatii();
                this.RequeryProjectStatii();
                this.RequeryPartners();
                this.RequeryItems();

                this.employees.ExtendedProperties.Remove("REQUERY");
                this.employees.ExtendedProperties.Add("REQUERY", true);

                this.RequeryEmployees4APA();
                this.RequeryProjects();

                this.coherencies.ExtendedProperties.Remove("REQUERY");
                this.coherencies.ExtendedProperties.Add("REQUERY", true);

                this.RequeryVariableTypes();

                this.financialBillTitles.ExtendedProperties.Remove("REQUERY");
                this.financialBillTitles.ExtendedProperties.Add("REQUERY", true);

                this.projectAttributeValues.ExtendedProperties.Remove("REQUERY");
                this.projectAttributeValues.ExtendedProperties.Add("REQUERY", true);

                // Emptying the settings cache does not reset showInfoBoxes, which keeps the value
                // it read earlier.
                this.RequeryEmployeeSettings();
            }
            catch(Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
        }

        public void RequeryEmployeeSettings()
        {
            this.hashEmplyeeSettings.Clear();
        }

        /// <summary>
        /// Adds one title to the cached table. With the key on FINANCIAL_BILL_TITLE in place, a
        /// title that is already present raises a constraint error that is swallowed, so duplicates
        /// are ignored. If the set holds no table, Tables[0] fails and the call does nothing.
        /// </summary>
        public void AddFinancialBillTitle(string billTitle)
        {
            try
            {
                this.financialBillTitles.Tables[0].Rows.Add(new object[] { billTitle });
            }
            catch { }
        }
		
        public void LoadFinancialBillTitles()
        {
            try
            {
                Log.Instance.BeginJob("Core-00617695");
                financialBillTitles.Reset();

                // SETTING_VALUE is given the alias FINANCIAL_BILL_TITLE, so the column matches the
                // key below and the single-value rows that AddFinancialBillTitle adds.
                DataLayer.Instance.DataAdapter.SelectCommand.CommandText =
                "select SETTING_VALUE FINANCIAL_BILL_TITLE from V_SEC_EMPLOYEE_SETTINGS where SETTING_NAME like 'FINANCIAL_BILL_TITLE%' order by 1";

                DataLayer.Instance.DataAdapter.Fill(financialBillTitles, "FINANCIAL_BILL_TITLES");

                // If two settings hold the same title the key cannot be set; the error is
                // swallowed and the table remains without a key, so AddFinancialBillTitle then
                // accepts duplicates.
                try
                {
                    financialBillTitles.Tables["FINANCIAL_BILL_TITLES"].PrimaryKey =
                        new DataColumn[] { financialBillTitles.Tables["FINANCIAL_BILL_TITLES"].Columns["FINANCIAL_BILL_TITLE"] };
                }
                catch (Exception)
                {
                    
                }

            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }

        /// <summary>
        /// Tables exist only for attribute numbers 1 to 10; any other number finds no table, and
        /// that exception is swallowed, as is a duplicate value rejected by the key.
        /// </summary>
        public void AddProjectAttributeValue(int attributeNumber, string attributeValue)
        {
            try
            {
                string tableKey = "PROJECT_ATTRIBUTE_VALUES_" + attributeNumber.ToString();
                this.projectAttributeValues.Tables[tableKey].Rows.Add(new object[] { attributeValue });
            }
            catch { }
        }

        /// <summary>
        /// Loads every attribute value into ALL_ATTR_VALUES, then splits them into ten tables,
        /// PROJECT_ATTRIBUTE_VALUES_1 to _10, each with one ATTRIBUTE_VALUE column keyed on the
        /// value. Example: a row with ATTRIBUTE_ID 3 and the value Red ends up in
        /// PROJECT_ATTRIBUTE_VALUES_3.
        /// </summary>
        public void LoadProjectAttributeValues()
        {
            try
            {
                Log.Instance.BeginJob("Core-00617695");
                projectAttributeValues.Reset();

                projectAttributeValues.Tables.Add("ALL_ATTR_VALUES");
                projectAttributeValues.Tables["ALL_ATTR_VALUES"].Columns.Add("ATTRIBUTE_ID", typeof(decimal));
                projectAttributeValues.Tables["ALL_ATTR_VALUES"].Columns.Add("ATTRIBUTE_VALUE", typeof(string));

                DataLayer.Instance.GetAllAttributeValues(projectAttributeValues.Tables["ALL_ATTR_VALUES"]);

                // i runs from 1 to 10; values with ids outside that range stay only in
                // ALL_ATTR_VALUES.
                for (int i = 1; i < 11; i++)
                {
                    string tableKey = "PROJECT_ATTRIBUTE_VALUES_" + i.ToString();
                    projectAttributeValues.Tables.Add(tableKey);
                    projectAttributeValues.Tables[tableKey].Columns.Add("ATTRIBUTE_VALUE", typeof(string));

                    // ItemArray[1] is ATTRIBUTE_VALUE, the second column added above. No key
                    // exists yet, so LoadDataRow simply appends each row, and true marks it
                    // unchanged.
                    foreach (DataRow attrValueRow in projectAttributeValues.Tables["ALL_ATTR_VALUES"].Select("ATTRIBUTE_ID = " + i.ToString()))
                        projectAttributeValues.Tables[tableKey].LoadDataRow(new object[] { attrValueRow.ItemArray[1] }, true);

                    // Setting the key after filling requires the values of one attribute to be
                    // distinct; otherwise this throws, the loop ends in the outer catch, and the
                    // tables for later attribute numbers are never created.
                    projectAttributeValues.Tables[tableKey].PrimaryKey =
                        new DataColumn[] { projectAttributeValues.Tables[tableKey].Columns["ATTRIBUTE_VALUE"] };
                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }
            finally
            {
                Log.Instance.EndJob();
            }
        }
        #endregion

        #region Private functions
        /// <summary>
        /// No try block, no key and no REQUERY flag: an exception goes to the caller, which in
        /// Requery is logged there.
        /// </summary>
        private void LoadIntervals()
        {
            clientInfo = ClientInfos.Instance.ClientInfoCollection["INTERVALS"];
            intervals.Reset();
            DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
			DataLayer.Instance.DataAdapter.Fill(intervals,"INTERVALS");
        }

        private void FillBools()
        {

            // Each Fill method below resets its set first, so running it again replaces the rows
            // instead of adding a second table with the same name.
            bools.Reset();
            bools.Tables.Add(new DataTable("BOOLS"));
            bools.Tables["BOOLS"].Columns.Add("BOOL_CLIENT", typeof(string));
            bools.Tables["BOOLS"].Columns.Add("BOOL_SERVER", typeof(string));
            bools.Tables["BOOLS"].Rows.Add(new object[] { Log.Instance.GetClientMessage("Yes"), "Y" });
            bools.Tables["BOOLS"].Rows.Add(new object[] { Log.Instance.GetClientMessage("No"), "N" });
            // Accepting the rows before the key is set makes them count as unchanged; the key on
            // BOOL_SERVER lets a stored Y or N be looked up to find its localized label.
            bools.AcceptChanges();
            bools.Tables["BOOLS"].PrimaryKey = new DataColumn[] { bools.Tables["BOOLS"].Columns["BOOL_SERVER"] };
        }

		/// <summary>
		/// Seven filter types, each with a localized label; SaveFilters reads FILTER_TYPE_LANG from
		/// here for its prompt. SCHEDULE_FILTER has no row, so prompts for it use the generic
		/// Filter label.
		/// </summary>
		private void FillFilterTypes()
		{
			filterTypes.Reset();
			filterTypes.Tables.Add(new DataTable("FilterTypes"));
			filterTypes.Tables["FilterTypes"].Columns.Add("FILTER_TYPE", typeof(string));
			filterTypes.Tables["FilterTypes"].Columns.Add("FILTER_TYPE_LANG", typeof(string));

			filterTypes.Tables["FilterTypes"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", Log.Instance.GetClientMessage("Invoice Filter")});
			filterTypes.Tables["FilterTypes"].Rows.Add(new object[]{ "ACCOUNT_FILTER", Log.Instance.GetClientMessage("Transaction Filter")});
			filterTypes.Tables["FilterTypes"].Rows.Add(new object[]{ "PROJECT_FILTER", Log.Instance.GetClientMessage("Folder Filter")});
			filterTypes.Tables["FilterTypes"].Rows.Add(new object[]{ "PARTNER_FILTER", Log.Instance.GetClientMessage("Partner Filter")});
			filterTypes.Tables["FilterTypes"].Rows.Add(new object[]{ "ITEM_FILTER", Log.Instance.GetClientMessage("Inventory Filter")});
			filterTypes.Tables["FilterTypes"].Rows.Add(new object[]{ "DOCUMENT_FILTER", Log.Instance.GetClientMessage("Document Filter")});
            filterTypes.Tables["FilterTypes"].Rows.Add(new object[] { "NATURAL_BILL_FILTER", Log.Instance.GetClientMessage("Variable Filter") });
            filterTypes.AcceptChanges();
			filterTypes.Tables["FilterTypes"].PrimaryKey=new DataColumn[]{ filterTypes.Tables["FilterTypes"].Columns["FILTER_TYPE"] };
		}
        
		/// <summary>
		/// Builds YAxisOptions for value columns and XAxisOptions for date columns; each row links
		/// a filter type to a server column name with a long and a short localized label. No key is
		/// set, since each filter type has several rows.
		/// </summary>
		private void FillChartAxisOptions()
		{
			chartAxisOptions = new DataSet();
			
			//Y tengely opciói
			chartAxisOptions.Tables.Add(new DataTable("YAxisOptions"));
			chartAxisOptions.Tables["YAxisOptions"].Columns.Add("FILTER_TYPE",typeof(string));
            chartAxisOptions.Tables["YAxisOptions"].Columns.Add("SERVER_NAME", typeof(string));
			chartAxisOptions.Tables["YAxisOptions"].Columns.Add("CHART_NAME_LONG",typeof(string));
			chartAxisOptions.Tables["YAxisOptions"].Columns.Add("CHART_NAME",typeof(string));

            chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", "NET_SUM", Log.Instance.GetClientMessage("Nettó összeg"), Log.Instance.GetClientMessage("Net")});
            chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", "GROSS_SUM", Log.Instance.GetClientMessage("Bruttó összeg"), Log.Instance.GetClientMessage("Gross")});
            chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", "TAX_SUM", Log.Instance.GetClientMessage("Áfa összeg"), Log.Instance.GetClientMessage("TAX")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", "UNPAID_GROSS_SUM", Log.Instance.GetClientMessage("Unpaid"), Log.Instance.GetClientMessage("Unpaid")});
            
            chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ACCOUNT_FILTER", "GROSS_SUM", Log.Instance.GetClientMessage("Trans. Amount"), Log.Instance.GetClientMessage("Amount")});

			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "PURCHASING_NET_SUM", Log.Instance.GetClientMessage("Nettó beszerzési ár"), Log.Instance.GetClientMessage("Net Purchase")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "PURCHASING_GROSS_SUM", Log.Instance.GetClientMessage("Bruttó beszerzési ár"), Log.Instance.GetClientMessage("Gross Purchase")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "PURCHASING_TAX_SUM", Log.Instance.GetClientMessage("Áfa beszerzési ár"), Log.Instance.GetClientMessage("TAX on Purchase")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "NET_ITEM_SUM", Log.Instance.GetClientMessage("Nettó árrés kiadott cikken"), Log.Instance.GetClientMessage("Net Margin")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "GROSS_ITEM_SUM", Log.Instance.GetClientMessage("Bruttó árrés kiadott cikken"), Log.Instance.GetClientMessage("Gross Margin")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "TAX_ITEM_SUM", Log.Instance.GetClientMessage("Áfa árrés kiadott cikken"), Log.Instance.GetClientMessage("TAX of Margin")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "SELLING_NET_SUM", Log.Instance.GetClientMessage("Nettó tervezett eladási ár"), Log.Instance.GetClientMessage("Net Sell")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "SELLING_GROSS_SUM", Log.Instance.GetClientMessage("Bruttó tervezett eladási ár"), Log.Instance.GetClientMessage("Gross Sell")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "SELLING_TAX_SUM", Log.Instance.GetClientMessage("Áfa tervezett eladási ár"), Log.Instance.GetClientMessage("TAX on Sell")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "UNITS", Log.Instance.GetClientMessage("Mennyiség"), Log.Instance.GetClientMessage("Qty")});
			chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "REMAINING_UNITS", Log.Instance.GetClientMessage("Maradék raktárkészlet"), Log.Instance.GetClientMessage("Stock")});

            chartAxisOptions.Tables["YAxisOptions"].Rows.Add(new object[] { "NATURAL_BILL_FILTER", "SUM", Log.Instance.GetClientMessage("Érték"), Log.Instance.GetClientMessage("Value") });
			//-------------------------------------------------------------------------------------------------------
            
            chartAxisOptions.Tables.Add(new DataTable("XAxisOptions"));
			chartAxisOptions.Tables["XAxisOptions"].Columns.Add("FILTER_TYPE",typeof(string));
			chartAxisOptions.Tables["XAxisOptions"].Columns.Add("SERVER_NAME",typeof(string));
			chartAxisOptions.Tables["XAxisOptions"].Columns.Add("CHART_NAME_LONG",typeof(string));
			chartAxisOptions.Tables["XAxisOptions"].Columns.Add("CHART_NAME",typeof(string));
			
			chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", "ISSUE_DATE", Log.Instance.GetClientMessage("Számla kelte"), Log.Instance.GetClientMessage("Issue")});
			chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", "ACTUAL_PAY_DEADLINE_DATE", Log.Instance.GetClientMessage("Pénzügyi teljesítés dátuma"), Log.Instance.GetClientMessage("Pay")});
			chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[]{ "FINANCIAL_BILL_FILTER", "ORIGINAL_PAY_DEADLINE_DATE", Log.Instance.GetClientMessage("Fizetési határidő"), Log.Instance.GetClientMessage("Due")});
			
			chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[]{ "ACCOUNT_FILTER", "ISSUE_DATE", Log.Instance.GetClientMessage("Trans. Date"), Log.Instance.GetClientMessage("Date")});

			chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "ISSUE_DATE", Log.Instance.GetClientMessage("Számla kelte"), Log.Instance.GetClientMessage("Issue")});
			chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "ACTUAL_PAY_DEADLINE_DATE", Log.Instance.GetClientMessage("Pénzügyi teljesítés dátuma"), Log.Instance.GetClientMessage("Pay")});
			chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[]{ "ITEM_FILTER", "ORIGINAL_PAY_DEADLINE_DATE", Log.Instance.GetClientMessage("Fizetési határidő"), Log.Instance.GetClientMessage("Due")});

            chartAxisOptions.Tables["XAxisOptions"].Rows.Add(new object[] { "NATURAL_BILL_FILTER", "FULFILLMENT_DATE", Log.Instance.GetClientMessage("Teljesítés dátuma"), Log.Instance.GetClientMessage("Date") });

			chartAxisOptions.AcceptChanges();
		}

		/// <summary>
		/// MATERIAL and SERVICE keyed on ITEM_TYPE, with the label from GetClientMessage in the
		/// second column.
		/// </summary>
		private void FillItemTypes()
		{
			itemTypes.Reset();
			itemTypes.Tables.Add(new DataTable("ITEM_TYPES"));
			itemTypes.Tables["ITEM_TYPES"].Columns.Add("ITEM_TYPE",typeof(string));
			itemTypes.Tables["ITEM_TYPES"].Columns.Add("ITEM_TYPE_HUN",typeof(string));
			
			itemTypes.Tables["ITEM_TYPES"].Rows.Add(new object[]{"MATERIAL", Log.Instance.GetClientMessage("Product")});
			itemTypes.Tables["ITEM_TYPES"].Rows.Add(new object[]{"SERVICE", Log.Instance.GetClientMessage("Service")});
			itemTypes.AcceptChanges();
			itemTypes.Tables["ITEM_TYPES"].PrimaryKey=new DataColumn[]{ itemTypes.Tables["ITEM_TYPES"].Columns["ITEM_TYPE"]};
		}
        
        /// <summary>
        /// Unlike the other fixed sets, the display names here are literal strings and are not
        /// passed through GetClientMessage; TERRITORY holds the server value and is the key.
        /// </summary>
        private void FillTerritories()
		{
			territories.Reset();
			territories.Tables.Add(new DataTable("TERRITORIES"));
			territories.Tables["TERRITORIES"].Columns.Add("TERRITORY_NAME",typeof(string));
			territories.Tables["TERRITORIES"].Columns.Add("TERRITORY",typeof(string));
			
			territories.Tables["TERRITORIES"].Rows.Add(new object[]{"Folder", "PROJECT"});
			territories.Tables["TERRITORIES"].Rows.Add(new object[]{"Év", "YEAR"});
			territories.Tables["TERRITORIES"].Rows.Add(new object[]{"Hónap", "MONTH"});
			territories.Tables["TERRITORIES"].Rows.Add(new object[]{"Nap", "DAY"});
			
			territories.AcceptChanges();
			territories.Tables["TERRITORIES"].PrimaryKey=new DataColumn[]{ territories.Tables["TERRITORIES"].Columns["TERRITORY"]};
		}
        
        /// <summary>
        /// Works through the ServiceTableViews property, which returns the same field. It runs only
        /// from Requery while the services module is active, so otherwise the set stays empty; the
        /// labels are literal text.
        /// </summary>
        private void FillServiceTableViews()
		{
			this.ServiceTableViews.Reset();
			this.ServiceTableViews.Tables.Add(new DataTable("serviceTableViews"));
			this.ServiceTableViews.Tables["serviceTableViews"].Columns.Add("TABLE_VIEW_TYPE",typeof(string));
			this.ServiceTableViews.Tables["serviceTableViews"].Columns.Add("TABLE_VIEW_CLIENT_NAME",typeof(string));
			
			this.ServiceTableViews.Tables["serviceTableViews"].Rows.Add(new object[]{"DAY_EMPLOYEE", "Alkalmazott szerinti bontás"});
			this.ServiceTableViews.Tables["serviceTableViews"].Rows.Add(new object[]{"DAY_SERVICE", "Szolgáltatás szerinti bontás"});
			this.ServiceTableViews.Tables["serviceTableViews"].Rows.Add(new object[]{"WEEK", "Heti bontás"});
			this.ServiceTableViews.Tables["serviceTableViews"].Rows.Add(new object[]{"4_WEEKS", "Havi bontás"});
			
			this.ServiceTableViews.AcceptChanges();
			this.ServiceTableViews.Tables["serviceTableViews"].PrimaryKey=new DataColumn[]{ this.ServiceTableViews.Tables["serviceTableViews"].Columns["TABLE_VIEW_TYPE"]};
		}
        
		/// <summary>
		/// PROJECT_TYPE_ID repeats, with four rows sharing 4, so the key is placed on the
		/// PROJECT_TYPE string instead. PERSONAL_ACCOUNT, with id 3, is added only when the salary
		/// module is active at build time.
		/// </summary>
		private void FillProjectTypes()
		{
			projectTypes = new DataSet();
			projectTypes.Tables.Add(new DataTable("PROJECT_TYPES"));
			projectTypes.Tables["PROJECT_TYPES"].Columns.Add(new DataColumn("PROJECT_TYPE_ID", typeof(decimal)));
			projectTypes.Tables["PROJECT_TYPES"].Columns.Add(new DataColumn("PROJECT_TYPE", typeof(string)));
			projectTypes.Tables["PROJECT_TYPES"].Columns.Add(new DataColumn("PROJECT_TYPE_NAME", typeof(string)));

			projectTypes.Tables["PROJECT_TYPES"].Rows.Add(new object[]{1, "NORMAL", "Normal"});
			projectTypes.Tables["PROJECT_TYPES"].Rows.Add(new object[]{2, "NOT_COUNTERSIGNED", "Not Countersigned"});
			projectTypes.Tables["PROJECT_TYPES"].Rows.Add(new object[]{4, "BANK_ACCOUNT", "Bank Account"});
			projectTypes.Tables["PROJECT_TYPES"].Rows.Add(new object[]{4, "RECEIVABLE/PAYABLE", "Receivable/Payable"});
			projectTypes.Tables["PROJECT_TYPES"].Rows.Add(new object[]{4, "TAX", "TAX"});
			projectTypes.Tables["PROJECT_TYPES"].Rows.Add(new object[]{4, "FX", "Fx"});

            if (Settings.Instance.moduleSalaryActive)
                projectTypes.Tables["PROJECT_TYPES"].Rows.Add(new object[] { 3, "PERSONAL_ACCOUNT", "Personal Account" });

			projectTypes.AcceptChanges();
			projectTypes.Tables["PROJECT_TYPES"].PrimaryKey=new DataColumn[]{ projectTypes.Tables["PROJECT_TYPES"].Columns["PROJECT_TYPE"]};
		}
        #endregion
        
        #region Client UI messages
        /// <summary>
        /// Loads CLIENT_MESSAGES once, trying the embedded resource first, then the local cache
        /// file, then the database; the database path also rewrites the cache file. Nothing happens
        /// while ClientInfos.Instance is null, and the flag stays unset so a later call can try
        /// again. Errors go to the trace log rather than HandleException and leave the flag
        /// unchanged, so the next call retries.
        /// </summary>
        public void LoadClientMessages()
		{
			try
			{
                if (!(clientMessages.ExtendedProperties.ContainsKey("REQUERY")) || clientMessages.ExtendedProperties["REQUERY"].Equals(true))
				{
					if(ClientInfos.Instance != null)
                    {
						// The lock keeps two threads from resetting and filling the shared set and
						// adapter at the same time.
						lock (DataLayer.lockObject)
						{
                            clientInfo = ClientInfos.Instance.ClientInfoCollection["CLIENT_MESSAGES"];
                            clientMessages.Reset();

                            //not using cache for first exception message
                            if (!LoadCoreClientMessages() && !LoadCachedClientMessages())
                            {
                                // Reached only when neither local source was accepted; each one
                                // removes its table when it rejects its data, so Fill can create a
                                // fresh CLIENT_MESSAGES table.
                                DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource;
                                DataLayer.Instance.DataAdapter.Fill(clientMessages, "CLIENT_MESSAGES");
                                // Writing the database copy to the cache lets a later load use
                                // LoadCachedClientMessages instead of the database.
                                SaveCacheClientMessages();
                            }

                            clientMessages.ExtendedProperties.Remove("REQUERY");
                            clientMessages.ExtendedProperties.Add("REQUERY", false);
						}
					}
				}
				
			}
			catch(Exception ex)
			{
                try
                {
                    DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", "LoadClientMessages", ex.Message, "");
                }
                catch { }
			}
		}

        /// <summary>
        /// Parses the ClientMessages text resource as CSV with a header row and reads its version
        /// from the ERROR_TEXT of the CM.Version row, using 1 when that row is absent. The table is
        /// kept only if F_CAN_LOCAL_SETTING_FILE_USED answers Y for that version; otherwise the
        /// refusal is traced, the table removed and false returned.
        /// </summary>
        private bool LoadCoreClientMessages()
        {
			try
			{
				string clientMessageFile = ResourceForm.GetString("ClientMessages", ".txt");
				DataTable clientMessageTable = CsvParser.Parse(clientMessageFile, true);
                clientMessageTable.TableName = "CLIENT_MESSAGES";
				clientMessages.Tables.Add(clientMessageTable);

				string cmVersion = "1";
				try { cmVersion = clientMessages.Tables["CLIENT_MESSAGES"].Select("ERROR_ID = 'CM.Version'")[0]["ERROR_TEXT"].ToString(); }
				catch { }

                if(DataLayer.Instance.F_CAN_LOCAL_SETTING_FILE_USED("CLIENT_MESSAGE", cmVersion).ToString() == "Y")
                    return true;

                try
                {
                    DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", "ResourceForm CLIENT_MESSAGE cannot be used. CMVersion:" , cmVersion, "");
                }catch{}

                // Removing the rejected table leaves the name CLIENT_MESSAGES free for the next
                // source to add.
                clientMessages.Tables.Remove(clientMessageTable);
			}
			catch(Exception ex)
			{
                try
                {
                    DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", "ResourceForm LoadCoreClientMessages failed: " , ex.Message, "");
                }
                catch { }
			}

            return false;
        }

        /// <summary>
        /// Reads the per-user cache file named ClientMessages followed by employee id and language
        /// from the cache folder in MainForm, unzips it with DataLayer.UnZipByteArray, decodes the
        /// bytes as UTF-8 and parses the text as CSV. The same version check as for the resource
        /// decides whether it is kept. A missing file makes FileStream throw, which is traced and
        /// returns false. The language is ENG when the LANG setting cannot be read.
        /// </summary>
        private bool LoadCachedClientMessages()
        {
			try
			{
                string langID = "ENG";
                try { langID = DataLayer.Instance.GetEmployeeSetting("LANG").ToString(); }
                catch { }

				string fileName = MainForm.CalmelixCacheFolder + "ClientMessages" + DataLayer.Instance.EmployeeId + langID;
				BinaryReader br=new BinaryReader(new FileStream(fileName, FileMode.Open));
				byte[] bsCacheZipped=new byte[br.BaseStream.Length];
				// The whole file is read in one call sized to the stream length; the int cast
				// limits it to files under 2 GB.
				br.Read(bsCacheZipped,0,(int)br.BaseStream.Length);
				br.Close();
		
				string fileNameInZip;
				byte[] bsCacheUnzipped = DataLayer.UnZipByteArray(bsCacheZipped, out fileNameInZip);

                UTF8Encoding enc = new UTF8Encoding();
                string xmlData = enc.GetString(bsCacheUnzipped);


                DataTable clientMessageTable = CsvParser.Parse(xmlData, true);
                clientMessageTable.TableName = "CLIENT_MESSAGES";
                clientMessages.Tables.Add(clientMessageTable);

				string cmVersion = "1";
				try { cmVersion = clientMessages.Tables["CLIENT_MESSAGES"].Select("ERROR_ID = 'CM.Version'")[0]["ERROR_TEXT"].ToString(); }
				catch { }

                if (DataLayer.Instance.F_CAN_LOCAL_SETTING_FILE_USED("CLIENT_MESSAGE", cmVersion).ToString() == "Y")
                    return true;

                try
                {
                    DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", "local CLIENT_MESSAGE cannot be used. CMVersion:", cmVersion, "");
                }
                catch { }

                clientMessages.Tables.Remove(clientMessageTable);
			}
			catch(Exception ex)
			{
                try
                {
                    DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", "LoadCachedClientMessages", ex.Message, "");
                }
                catch { }
            }

            return false;
        }

        /// <summary>
        /// Takes the language from the LANG column of the first message row; with no rows or no
        /// such column the language is empty and nothing is written. The file name puts employee id
        /// before language, the same order LoadCachedClientMessages uses. CsvWriter.charDelimiter
        /// is static, so it is set to a comma before each write, and FileMode.Create replaces any
        /// older file.
        /// </summary>
        private void SaveCacheClientMessages()
        {
			try
			{
				string langID = string.Empty;
				try { langID = clientMessages.Tables["CLIENT_MESSAGES"].Rows[0]["LANG"].ToString(); }
				catch { }

				if(langID != string.Empty)
				{
					string fileName = MainForm.CalmelixCacheFolder + "ClientMessages" + DataLayer.Instance.EmployeeId + langID;
					CsvWriter.charDelimiter = ',';
					string csvData = CsvWriter.WriteToString(clientMessages.Tables["CLIENT_MESSAGES"], true, true);
					UTF8Encoding enc=new UTF8Encoding();		
					byte[] bsCacheUnzipped=enc.GetBytes(csvData);
					byte[] bsCacheZipped=DataLayer.ZipByteArray(bsCacheUnzipped, "ClientMessages.txt");
					BinaryWriter bw=new BinaryWriter(new FileStream(fileName, FileMode.Create));
					bw.Write(bsCacheZipped);
					bw.Close();
				}
			}
			catch(Exception ex)
			{
				try {DataLayer.Instance.P_INSERT_CLIENT_TRACELOG("I", "SaveCachedClientMessages", ex.Message , "");}catch{}
            }
        }
        #endregion

        /// <summary>
        /// Calls LoadBubbleMessages on every read; that method returns at once while its REQUERY
        /// flag is false.
        /// </summary>
        public DataSet BubbleMessages
        {
            get
            {
                this.LoadBubbleMessages();
                return this.bubbleMessages;
            }
        }
        
        /// <summary>
        /// Runs on the shared adapter with no try block, so database errors reach the caller; the
        /// result holds the NAME and VERSION rows of T_CLIENT_ASSEMBLIES.
        /// </summary>
        public DataTable GetServerVersionsOfAssemblies()
        {
            DataTable dtServerVersion = new DataTable("SERVER_VERSIONS");
            DataLayer.Instance.DataAdapter.SelectCommand.CommandText = "SELECT NAME, VERSION FROM T_CLIENT_ASSEMBLIES ";
            DataLayer.Instance.DataAdapter.Fill(dtServerVersion);
            return dtServerVersion;
        }

        /// <summary>
        /// Fills BUBBLE_MESSAGES from the local cache if its version is accepted. Otherwise it
        /// reads the database, taking the two text columns from the embedded resource when that
        /// resource is accepted, and then rewrites the cache. The flag is cleared and ERROR_ID made
        /// the key only if no step threw; errors go to the trace log and leave the flag set, so a
        /// later read retries.
        /// </summary>
        public void LoadBubbleMessages()
        {
            if (!(bubbleMessages.ExtendedProperties.ContainsKey("REQUERY")) || bubbleMessages.ExtendedProperties["REQUERY"].Equals(true))
            {
                try
                {
                    //DON'T BeginJob during login, otherwise there will be an error
                    if (DataLayer.Instance.ClientRecordingID <= 0) 
                        Log.Instance.BeginJob("Loading Bubble Help...");

                    clientInfo = ClientInfos.Instance.ClientInfoCollection["BUBBLE_MESSAGES"];
                    bubbleMessages.Reset();

                    if (!LoadCachedBubbleMessages())
                    {
                        DataTable dtCoreBubbleMessages = this.LoadCoreBubbleMessages();
                        
                        if (dtCoreBubbleMessages == null)
                        {
                            DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource;
                            DataLayer.Instance.DataAdapter.Fill(bubbleMessages, "BUBBLE_MESSAGES");
                            Log.Instance.INSERT_CLIENT_TRACELOG("LoadBubbleMessages: LOAD stats and bubblemessages", "", "");
                        }
                        else
                        {
                            // The string replacement turns each of the two column references into
                            // a null column under the same name, for example ", MsgTEXT," becomes
                            // ", null MsgTEXT,". Those columns therefore arrive empty from the
                            // database and are filled from the resource below. Every occurrence of
                            // either name in the select text is rewritten.
                            DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select.Replace("TriggerEventNameList", "null TriggerEventNameList").Replace("MsgTEXT", "null MsgTEXT") + clientInfo.DataSource;
                            DataLayer.Instance.DataAdapter.Fill(bubbleMessages, "BUBBLE_MESSAGES");

                            DataRow drCoreRow;
                            foreach(DataRow drDB in this.bubbleMessages.Tables["BUBBLE_MESSAGES"].Rows)
                            {
                                // Every ERROR_ID the database returns must have a row in the
                                // resource; otherwise Select gives an empty array, [0] throws, and
                                // the whole load ends in the catch without clearing the flag.
                                drCoreRow = dtCoreBubbleMessages.Select("ERROR_ID = '" + drDB["ERROR_ID"].ToString() + "'")[0];
                                drDB["TriggerEventNameList"] = drCoreRow["TriggerEventNameList"];
                                drDB["MsgTEXT"] = drCoreRow["MsgTEXT"];
                            }
                            // AcceptChanges marks the merged rows unchanged, so the copied values
                            // do not show up as pending edits.
                            this.bubbleMessages.Tables["BUBBLE_MESSAGES"].AcceptChanges();
                            Log.Instance.INSERT_CLIENT_TRACELOG("LoadBubbleMessages: MERGE DONE", "", "");
                        }

                        // Runs after both database paths, so a later load can take the cache path
                        // and skip the database.
                        this.SaveCacheBubbleMessages();
                    }
                    
                    bubbleMessages.ExtendedProperties.Remove("REQUERY");
                    bubbleMessages.ExtendedProperties.Add("REQUERY", false);

                    // The key is set last; on the cache path the table came from
                    // LoadCachedBubbleMessages, on the other paths from Fill.
                    this.bubbleMessages.Tables["BUBBLE_MESSAGES"].PrimaryKey = new DataColumn[]{this.bubbleMessages.Tables["BUBBLE_MESSAGES"].Columns["ERROR_ID"]};
                }
                catch (Exception ex)
                {
                    Log.Instance.INSERT_CLIENT_TRACELOG("Error in LoadBubbleMessages", ex.Message, "");
                }
				finally
				{
                    if (DataLayer.Instance.ClientRecordingID <= 0) 
                        Log.Instance.EndJob();
                }
            }
        }

        /// <summary>
        /// Parses the BubbleMessages resource into a table with a fixed schema and returns it only
        /// when F_CAN_LOCAL_SETTING_FILE_USED accepts its version. Otherwise, or on any error, it
        /// traces the reason and returns null. The table is never added to bubbleMessages; the
        /// caller copies two of its columns.
        /// </summary>
        private DataTable LoadCoreBubbleMessages()
        {
			try
			{
                string langID = "ENG";
                try { langID = DataLayer.Instance.GetEmployeeSetting("LANG").ToString(); }
                catch { }

				string bubbleMessageFile = ResourceForm.GetObject("BubbleMessages", ".txt").ToString();
                DataTable dtBubbleMessage = new DataTable("BUBBLE_MESSAGES");

                dtBubbleMessage.Columns.Add("ERROR_ID", typeof(string));
                dtBubbleMessage.Columns.Add("TriggerEventNameList", typeof(string));
                dtBubbleMessage.Columns.Add("LocationNameList", typeof(string));
                dtBubbleMessage.Columns.Add("MsgTEXT", typeof(string));
                dtBubbleMessage.Columns.Add("ResultEventName", typeof(string));
                dtBubbleMessage.Columns.Add("NormalReadSec", typeof(decimal));
                dtBubbleMessage.Columns.Add("DisplayCount", typeof(decimal));
                dtBubbleMessage.Columns.Add("TotalDisplaySec", typeof(decimal));
                dtBubbleMessage.Columns.Add("MaxDisplaySec", typeof(decimal));
                dtBubbleMessage.Columns.Add("ResultEventCount", typeof(decimal));
                dtBubbleMessage.Columns.Add("OrderValue", typeof(decimal));

                // The columns are declared before parsing, so the numeric fields get the decimal
                // type instead of whatever the parser would infer.
                CsvParser.Parse(dtBubbleMessage, bubbleMessageFile, true);

                string bubbleVersion = "1";
				try {
                    // The version is stored in the LocationNameList column of the Bubble-0000 row;
                    // the upper-case name still finds that column because DataTable falls back to
                    // a case-insensitive name match. Without the row the version stays 1.
                    bubbleVersion = dtBubbleMessage.Select("ERROR_ID = 'Bubble-0000'")[0]["LOCATIONNAMELIST"].ToString();
                }
				catch { }

                if (DataLayer.Instance.F_CAN_LOCAL_SETTING_FILE_USED("BUBBLE_MESSAGE", bubbleVersion).ToString() == "Y")
                    return dtBubbleMessage;
                
                Log.Instance.INSERT_CLIENT_TRACELOG("resource BUBBLE_MESSAGE cannot be used. bubbleVersion:" , bubbleVersion, "");
			}
			catch(Exception ex)
			{
                Log.Instance.INSERT_CLIENT_TRACELOG("LoadCoreBubbleMessages Error:", ex.Message, "");            
            }
            return null;
        }

        /// <summary>
        /// Same table layout and version check as LoadCoreBubbleMessages, but reads the file named
        /// BubbleMessages followed by language and employee id, the reverse order of the
        /// client-message cache. The table is added to bubbleMessages before parsing, so on
        /// acceptance it is already in place; on rejection it is removed and false returned.
        /// </summary>
        private bool LoadCachedBubbleMessages()
        {
			try
			{
                //load it locally in order to use it while being disconnected
                string langID = "ENG";
                try { langID = DataLayer.Instance.GetEmployeeSetting("LANG").ToString(); }
                catch { }

                string fileName = MainForm.CalmelixCacheFolder + "BubbleMessages" + langID + DataLayer.Instance.EmployeeId;
                BinaryReader br = new BinaryReader(new FileStream(fileName, FileMode.Open));
				byte[] bsCacheZipped=new byte[br.BaseStream.Length];
				br.Read(bsCacheZipped,0,(int)br.BaseStream.Length);
				br.Close();
		
				string fileNameInZip;
				byte[] bsCacheUnzipped = DataLayer.UnZipByteArray(bsCacheZipped, out fileNameInZip);

                UTF8Encoding enc = new UTF8Encoding();
                string xmlData = enc.GetString(bsCacheUnzipped);

                DataTable dtBubbleMessage = new DataTable("BUBBLE_MESSAGES");

                dtBubbleMessage.Columns.Add("ERROR_ID", typeof(string));
                dtBubbleMessage.Columns.Add("TriggerEventNameList", typeof(string));
                dtBubbleMessage.Columns.Add("LocationNameList", typeof(string));
                dtBubbleMessage.Columns.Add("MsgTEXT", typeof(string));
                dtBubbleMessage.Columns.Add("ResultEventName", typeof(string));
                dtBubbleMessage.Columns.Add("NormalReadSec", typeof(decimal));
                dtBubbleMessage.Columns.Add("DisplayCount", typeof(decimal));
                dtBubbleMessage.Columns.Add("TotalDisplaySec", typeof(decimal));
                dtBubbleMessage.Columns.Add("MaxDisplaySec", typeof(decimal));
                dtBubbleMessage.Columns.Add("ResultEventCount", typeof(decimal));
                dtBubbleMessage.Columns.Add("OrderValue", typeof(decimal));

                this.bubbleMessages.Tables.Add(dtBubbleMessage);
				CsvParser.Parse(dtBubbleMessage, xmlData, true);

                string bubbleVersion = "1";
				try {
                    bubbleVersion = this.bubbleMessages.Tables["BUBBLE_MESSAGES"].Select("ERROR_ID = 'Bubble-0000'")[0]["LOCATIONNAMELIST"].ToString();
                }
				catch { }

                if (DataLayer.Instance.F_CAN_LOCAL_SETTING_FILE_USED("BUBBLE_MESSAGE", bubbleVersion).ToString() == "Y")
                    return true;
                
                Log.Instance.INSERT_CLIENT_TRACELOG("local BUBBLE_MESSAGE cannot be used. bubbleVersion:" , bubbleVersion, "");
                this.bubbleMessages.Tables.Remove(dtBubbleMessage);
			}
			catch(Exception ex)
			{
                Log.Instance.INSERT_CLIENT_TRACELOG("LoadCachedBubbleMessages Error:", ex.Message, "");            
            }

            return false;
        }

        /// <summary>
        /// Writes BUBBLE_MESSAGES as comma-separated text, zips it under the entry name
        /// BubbleMessages.txt and overwrites the file that LoadCachedBubbleMessages reads. The
        /// language comes from the LANG setting, ENG if that cannot be read; errors are only
        /// traced.
        /// </summary>
        public void SaveCacheBubbleMessages()
        {
            try
            {
                string langID = "ENG";
                try { langID = DataLayer.Instance.GetEmployeeSetting("LANG").ToString(); }
                catch { }

                string fileName = MainForm.CalmelixCacheFolder + "BubbleMessages" + langID + DataLayer.Instance.EmployeeId;
                CsvWriter.charDelimiter = ',';
                string csvData = CsvWriter.WriteToString(this.bubbleMessages.Tables["BUBBLE_MESSAGES"], true, true);
                UTF8Encoding enc = new UTF8Encoding();
                byte[] bsCacheUnzipped = enc.GetBytes(csvData);
                byte[] bsCacheZipped = DataLayer.ZipByteArray(bsCacheUnzipped, "BubbleMessages.txt");
                BinaryWriter bw = new BinaryWriter(new FileStream(fileName, FileMode.Create));
                bw.Write(bsCacheZipped);
                bw.Close();
            }
            catch (Exception ex)
            {
                Log.Instance.INSERT_CLIENT_TRACELOG("SaveCachedBubbleMessages Error:", ex.Message, "");
            }
        }

        /// <summary>
        /// Runs the TAX_PERCENTS query once per company, setting the COMPANY_ID view parameter
        /// before each Fill, and collects all rows in one TAX_PERCENTS table. Example: with
        /// companies 1 and 2, the table holds company 1's rates followed by company 2's. It reads
        /// the companies field, not the Companies property, so if the company set has no COMPANIES
        /// table the lookup gives null and the exception is logged.
        /// </summary>
        public void LoadTaxPercents()
		{
			try
			{
				Log.Instance.BeginJob("Core-00629708");

				clientInfo = ClientInfos.Instance.ClientInfoCollection["TAX_PERCENTS"];
				taxPercents.Reset();

                // With no companies nothing is filled and the set stays empty after Reset.
                if (this.companies.Tables["COMPANIES"].Rows.Count != 0)
                {
                    foreach (DataRow compRow in this.companies.Tables["COMPANIES"].Rows)
                    {
                        // SetViewParam is called before the command text and Fill, so each query
                        // runs for the company of the current row.
                        DataLayer.Instance.SetViewParam("VP_COMPANYS_TAX_PERCENT", "COMPANY_ID", Convert.ToInt32(compRow["COMPANY_ID"]));

                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(taxPercents, "TAX_PERCENTS");
                    }
                }
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
        }

        /// <summary>
        /// Reads Companies first, which loads the company list if needed, then iterates the same
        /// field. There is no try block, so errors reach the caller, and the rows of all companies
        /// are appended into EMPLOYEES_SERVICES.
        /// </summary>
        public void LoadEmployeesServices()
		{
                clientInfo = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_SERVICES"];
				employeesServices.Reset();

                if (this.Companies.Tables["COMPANIES"].Rows.Count != 0)
                {
                    foreach (DataRow compRow in this.companies.Tables["COMPANIES"].Rows)
                    {
                        DataLayer.Instance.SetViewParam("VP_COMPANYS_EMPLOYEES_SERVICES", "COMPANY_ID", Convert.ToInt32(compRow["COMPANY_ID"]));

                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(employeesServices, "EMPLOYEES_SERVICES");
                    }
                }
		}

        public void LoadServicesInterval()
		{
                // Same per-company loop as LoadEmployeesServices, with its own view parameter and
                // table.
                clientInfo = ClientInfos.Instance.ClientInfoCollection["SERVICES_INTERVAL"];
				servicesInterval.Reset();

                if (this.Companies.Tables["COMPANIES"].Rows.Count != 0)
                {
                    foreach (DataRow compRow in this.companies.Tables["COMPANIES"].Rows)
                    {
                        DataLayer.Instance.SetViewParam("VP_COMPANYS_SER_OP_INTERVALLS", "COMPANY_ID", Convert.ToInt32(compRow["COMPANY_ID"]));

                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(servicesInterval, "SERVICES_INTERVAL");
                    }
                }
		}

        public void LoadEmployeesInterval()
		{
                // Same per-company loop as LoadEmployeesServices, with its own view parameter and
                // table.
                clientInfo = ClientInfos.Instance.ClientInfoCollection["EMPLOYEES_INTERVAL"];
				employeesInterval.Reset();

                if (this.Companies.Tables["COMPANIES"].Rows.Count != 0)
                {
                    foreach (DataRow compRow in this.companies.Tables["COMPANIES"].Rows)
                    {
                        DataLayer.Instance.SetViewParam("VP_COMPANYS_EMP_OP_INTERVALLS", "COMPANY_ID", Convert.ToInt32(compRow["COMPANY_ID"]));

                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(employeesInterval, "EMPLOYEES_INTERVAL");
                    }
                }
		}

        //Ez a service interval összecsomagolása, amelyrõl majd valahol kiderül, hogy minek is
        public void LoadDatasetServices()
		{
                // Same per-company loop. The key on SERVICE_ID is set after all companies have
                // been read, so a SERVICE_ID returned for two companies makes the assignment throw
                // to the caller; with no companies the SERVICES table is never created.
                clientInfo = ClientInfos.Instance.ClientInfoCollection["SERVICES"];
				datasetServices.Reset();

                if (this.Companies.Tables["COMPANIES"].Rows.Count != 0)
                {
                    foreach (DataRow compRow in this.companies.Tables["COMPANIES"].Rows)
                    {
                        DataLayer.Instance.SetViewParam("VP_COMPANYS_SERVICES", "COMPANY_ID", Convert.ToInt32(compRow["COMPANY_ID"]));

                        DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
                        DataLayer.Instance.DataAdapter.Fill(datasetServices, "SERVICES");
                    }

                    datasetServices.Tables["SERVICES"].PrimaryKey = new DataColumn[] { datasetServices.Tables["SERVICES"].Columns["SERVICE_ID"] };
                }
		}

        /// <summary>
        /// Called only from VariableTypes, which handles the REQUERY flag and the SCN.
        /// </summary>
        private void LoadVariableTypes()
        {
            try
			{
				Log.Instance.BeginJob("Core-00634353");

				clientInfo = ClientInfos.Instance.ClientInfoCollection["NATURAL_BILL_TYPES"];
				variableTypes.Reset();
				DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
				DataLayer.Instance.DataAdapter.Fill(variableTypes,"NATURAL_BILL_TYPES");

                variableTypes.Tables["NATURAL_BILL_TYPES"].PrimaryKey = new DataColumn[] { variableTypes.Tables["NATURAL_BILL_TYPES"].Columns["NATURAL_BILL_TYPE_ID"] };
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
        }

        /// <summary>
        /// Fills NATURAL_EXPRESSIONS keyed on NATURAL_EXPRESSION_ID; errors are logged here and
        /// Coherencies clears its flag regardless.
        /// </summary>
        private void LoadCoherencies()
        {
            try
			{
				Log.Instance.BeginJob("Core-00635109");

				clientInfo = ClientInfos.Instance.ClientInfoCollection["NATURAL_EXPRESSIONS"];
				coherencies.Reset();
				DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfo.Select + clientInfo.DataSource + clientInfo.OrderBy;
				DataLayer.Instance.DataAdapter.Fill(coherencies, "NATURAL_EXPRESSIONS");

                coherencies.Tables["NATURAL_EXPRESSIONS"].PrimaryKey = new DataColumn[] { coherencies.Tables["NATURAL_EXPRESSIONS"].Columns["NATURAL_EXPRESSION_ID"] };
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				Log.Instance.EndJob();
			}
        }

        //--------- filter cleaning ------------
        public void FormLoadedThatUseFilterType(string filterType)
        {
            // A null type is ignored; the first form for a type stores 1, and each later one adds
            // one.
            if (filterType != null)
            {
                if (hashFilterTypeCounters.Contains(filterType))
                {
                    hashFilterTypeCounters[filterType] = Convert.ToInt32(hashFilterTypeCounters[filterType]) + 1;
                }
                else
                    hashFilterTypeCounters.Add(filterType, 1);
            }
        }

        public void FormClosedThatUseFilterType(string filterType)
        {
            if (filterType != null)
            {
                // Only types already counted are decremented; a type never counted is ignored.
                if (hashFilterTypeCounters.Contains(filterType))
                {
                    hashFilterTypeCounters[filterType] = Convert.ToInt32(hashFilterTypeCounters[filterType]) - 1;
                }
            }
        }

        /// <summary>
        /// A type never counted reads as 0, the same as one whose forms have all closed; a null
        /// type makes Hashtable.Contains throw.
        /// </summary>
        public int HowManyFormUsingFilterType(string filterType)
        {
            if (hashFilterTypeCounters.Contains(filterType))
                return Convert.ToInt32(hashFilterTypeCounters[filterType]);
            else
                return 0;
        }

        /// <summary>
        /// Removes filters marked Temporary from the list of the given type, but only when no open
        /// form uses that type. The NATURAL_BILL_FILTER, SCHEDULE_FILTER and ITEM_FILTER branches
        /// are empty, so temporary filters of those types stay in their lists. Errors are logged.
        /// </summary>
        public void RemoveTemporaryFilters(string filterType)
        {
            try
            {
                if (this.HowManyFormUsingFilterType(filterType) == 0)
                {
                    // A financial list that was never loaded is skipped instead of being loaded
                    // only to be cleaned.
                    if (filterType.Equals("FINANCIAL_BILL_FILTER") && this.financialFilters!=null)
                    {
                        ArrayList tmpFilters = new ArrayList();
                        // Looping over a copy lets the body remove from the real list; removing
                        // from an ArrayList while a foreach walks that same list throws
                        // InvalidOperationException.
                        tmpFilters.AddRange(this.financialFilters.GetRange(0, this.financialFilters.Count));
                        foreach (FinancialFilter filter in tmpFilters)
                        {
                            if (filter.Temporary)
                                this.financialFilters.Remove(filter);
                        }
                    }

                    else if (filterType.Equals("ACCOUNT_FILTER"))
                    {
                        ArrayList tmpFilters = new ArrayList();
                        tmpFilters.AddRange(this.accountFilters.GetRange(0, this.accountFilters.Count));
                        foreach (AccountFilter filter in tmpFilters)
                        {
                            if (filter.Temporary)
                                this.accountFilters.Remove(filter);
                        }
                    }

                    else if (filterType.Equals("NATURAL_BILL_FILTER")) //Variable bills
                    {
                    }

                    else if (filterType.Equals("DOCUMENT_FILTER"))
                    {
                        ArrayList tmpFilters = new ArrayList();
                        tmpFilters.AddRange(this.documentFilters.GetRange(0, this.documentFilters.Count));
                        foreach (DocumentFilter filter in tmpFilters)
                        {
                            if (filter.Temporary)
                                this.documentFilters.Remove(filter);
                        }
                    }

                    else if (filterType.Equals("SCHEDULE_FILTER"))
                    {
                    }

                    else if (filterType.Equals("PROJECT_FILTER"))
                    {
                        ArrayList tmpFilters = new ArrayList();
                        tmpFilters.AddRange(this.projectFilters.GetRange(0, this.projectFilters.Count));
                        foreach (ProjectFilter filter in tmpFilters)
                        {
                            if (filter.Temporary)
                                this.projectFilters.Remove(filter);
                        }
                    }

                    else if (filterType.Equals("ITEM_FILTER"))
                    {
                    }

                    else if (filterType.Equals("PARTNER_FILTER"))
                    {
                        ArrayList tmpFilters = new ArrayList();
                        tmpFilters.AddRange(this.partnerFilters.GetRange(0, this.partnerFilters.Count));
                        foreach (PartnerFilter filter in tmpFilters)
                        {
                            if (filter.Temporary)
                                this.partnerFilters.Remove(filter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Instance.HandleException(ex);
            }

        }

        /// <summary>
        /// Removes every COLUMN_DEFINITION_LIST element, with its content, from the filter XML
        /// text. Singleline lets the content span lines, and the lazy group stops at the nearest
        /// closing tag, so each pair is matched separately. RightToLeft returns matches from the
        /// end, so removing a later one never shifts the index of an earlier one. Example:
        /// &lt;A/&gt;&lt;COLUMN_DEFINITION_LIST&gt;x&lt;/COLUMN_DEFINITION_LIST&gt;&lt;B/&gt;
        /// becomes &lt;A/&gt;&lt;B/&gt;.
        /// </summary>
        private string DeleteNode_COLUMN_DEFINITION_LIST(string filterXml)
        {
            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(filterXml, "<COLUMN_DEFINITION_LIST>(.*?)</COLUMN_DEFINITION_LIST>", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.RightToLeft);

            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                filterXml = filterXml.Remove(ma.Index, ma.Length);
            }

            return filterXml;
        }
        //---------------------------------------
        private void LoadFilters(string filterType)
        {
            // Loads the saved filters of one type from VX_SEC_LAZY_FILTERS, recreates that type's
            // list empty and passes each row to Filter.New. There is no catch at this level, so an
            // error before the row loop reaches the property getter that called this, which may
            // leave the list null. Errors on single rows are logged and the loop continues.
            try
            {
                //no filter form is needing the global id sequence to be reset to zero
                CSeq_NewFilterNameNumber = 0;

                string filterTypeForMessage = string.Empty;
                Log.Instance.BeginJob(Log.Instance.GetClientMessage("Core-00638382"));

                clientInfo = ClientInfos.Instance.ClientInfoCollection["FILTERS_NEW"];

                DataSet dsFilters = new DataSet();
                dsFilters.Reset();


                // The query text below has no WHERE clause; the type is passed only through this
                // view parameter, which must be set before Fill.
                DataLayer.Instance.SetViewParam("VX_SEC_FILTERS", "FILTER_TYPE", filterType);

                // The filter body is selected as NULL, so row["FILTER"].ToString() below passes an
                // empty string to Filter.New.
                DataLayer.Instance.DataAdapter.SelectCommand.CommandText = "SELECT FILTER_ID, FILTER_NAME, FILTER_TYPE, NULL FILTER, IS_CHART_BUILT_ON, FILTER_FAVORITE, FILTER_ONDASHBOARD FROM VX_SEC_LAZY_FILTERS ";
                DataLayer.Instance.DataAdapter.Fill(dsFilters, clientInfo.DataSource);


                //Initialize filter stacks
                //Initialinzing is needed for the filter ids and names after every F5 (Reloading the current language)
                //Fut is class initialized earlier than core, when we try to reload the filters it must be able to reload them into existing filter create them firsty

                if (filterType.Equals("FINANCIAL_BILL_FILTER"))
                {
                    // This first test is a separate if, not part of the else-if chain below; for
                    // FINANCIAL_BILL_FILTER the chain is still evaluated but matches nothing. An
                    // unknown type creates no list and leaves the label empty.
                    financialFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Core-10000015");
                }
                if (filterType.Equals("ACCOUNT_FILTER"))
                {
                    accountFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Transaction filters ...");
                }
                else if (filterType.Equals("NATURAL_BILL_FILTER"))
                {
                    variableFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Core-10000016");
                }
                else if (filterType.Equals("DOCUMENT_FILTER"))
                {
                    documentFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Core-10000017");
                }
                else if (filterType.Equals("SCHEDULE_FILTER"))
                {
                    servicesFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Core-10000018");
                }
                else if (filterType.Equals("PROJECT_FILTER"))
                {
                    projectFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Core-10000019");
                }
                else if (filterType.Equals("ITEM_FILTER"))
                {
                    itemFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Core-10000020");
                }
                else if (filterType.Equals("PARTNER_FILTER"))
                {
                    partnerFilters = new ArrayList();
                    filterTypeForMessage = Log.Instance.GetClientMessage("Core-10000021");
                }

                Log.Instance.SetStatusText(Log.Instance.GetClientMessage("Core-00638382") + filterTypeForMessage + " " + Log.Instance.GetClientMessage("Loaded"));

                // Starts at -1 so the first row appears as number 0 in the status text.
                int i = -1;

                foreach (DataRow row in dsFilters.Tables[clientInfo.DataSource].Rows)
                {
                    i++;
                    Log.Instance.SetStatusText(Log.Instance.GetClientMessage("Core-00638382") + filterTypeForMessage + " " + Log.Instance.GetClientMessage("Processing") + " " + i.ToString());
                    try
                    {
                        Filter.New(row["FILTER_ID"], row["FILTER_TYPE"].ToString(), row["FILTER"].ToString(), row["FILTER_NAME"].ToString(), row["IS_CHART_BUILT_ON"].ToString(), row["FILTER_FAVORITE"].ToString(), row["FILTER_ONDASHBOARD"].ToString(), true);
                    }
                    catch (Exception ex)
                    {
                        Log.Instance.HandleException(ex);
                    }
                }

            }
            finally
            {
                Log.Instance.EndJob();
            }
        }

        public void SaveFilters(string filterType)
        {
            this.SaveFilters(filterType, false);
        }

        /// <summary>
        /// Goes through the loaded filters of the given type, or of every type when filterType is
        /// empty, and saves those that are Modified and not Temporary. With savePermanentOnly it
        /// saves only filters whose id is above 0 and asks nothing; otherwise it asks the user
        /// about each filter and saves on Yes. A successful save clears Modified; a failed one is
        /// logged and leaves Modified set for a later attempt.
        /// </summary>
        public void SaveFilters(string filterType, bool savePermanentOnly)
        {
            // AllFilters(false) skips types whose lists were never loaded, so saving never
            // triggers a load.
            foreach (Filter filter in AllFilters(false))
            {
                if (filterType.Equals(filter.FilterType) || filterType.Equals(string.Empty))
                {
                    if (!savePermanentOnly || (savePermanentOnly && filter.FilterId > 0))
                    {
                        if (filter.Modified && !filter.Temporary)
                        {
                            string filterTypeForMessage = Log.Instance.GetClientMessage("Filter");
                            try
                            {
                                // Localized type name for the prompt; a type with no row in
                                // FilterTypes, such as SCHEDULE_FILTER, keeps the generic label.
                                filterTypeForMessage = FilterTypes.Tables[0].Select("FILTER_TYPE = '" + filter.FilterType + "'")[0]["FILTER_TYPE_LANG"].ToString();
                            }
                            catch
                            {
                            }
                            // string.Format fills the message with the filter name first and the
                            // type label second; with savePermanentOnly the prompt is skipped
                            // entirely.
                            if (savePermanentOnly || (Log.Instance.NotifyUser(string.Format(Log.Instance.GetClientMessage("Core-00641820"), filter.FilterName, filterTypeForMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.Yes)
                            {
                                try
                                {
                                    DataLayer.Instance.SaveFilter(filter.FilterType, filter.ToString(), filter.IsFavorite, filter.IsOnDashboard);
                                    filter.Modified = false;
                                }
                                catch (Exception ex)
                                {
                                    Log.Instance.HandleException(ex);
                                }
                            }
                        }
                    }
                }
            }
        }

		#region Get filters

		/// <summary>
		/// Returns an array list with all the filter objects
		/// </summary>
		public ArrayList AllFilters(bool loadIfNeeded)
		{
			
			// The order is financial, account, variable, project, partner, item, services,
			// document. With loadIfNeeded the properties load any missing type; without it, types
			// not yet loaded are skipped.
			ArrayList allFilters=new ArrayList();

			if(loadIfNeeded)
				allFilters.AddRange(FinancialFilters);
			else if(financialFilters != null)
				allFilters.AddRange(financialFilters);
			
			if(loadIfNeeded)
				allFilters.AddRange(AccountFilters);
			else if(accountFilters != null)
				allFilters.AddRange(accountFilters);

			if(loadIfNeeded)
				allFilters.AddRange(VariableFilters);
			else if(variableFilters != null)
				allFilters.AddRange(variableFilters);
            
			if(loadIfNeeded)
				allFilters.AddRange(ProjectFilters);
			else if(projectFilters != null)
				allFilters.AddRange(projectFilters);

			if(loadIfNeeded)
				allFilters.AddRange(PartnerFilters);
			else if(partnerFilters != null)
				allFilters.AddRange(partnerFilters);

			if(loadIfNeeded)
				allFilters.AddRange(ItemFilters);
			else if(itemFilters != null)
				allFilters.AddRange(itemFilters);

			if(loadIfNeeded)
				allFilters.AddRange(ServicesFilters);
			else if(servicesFilters != null)
				allFilters.AddRange(servicesFilters);

			if(loadIfNeeded)
				allFilters.AddRange(DocumentFilters);
			else if(documentFilters != null)
				allFilters.AddRange(documentFilters);
			
			return allFilters;
		}
        
		/// <summary>
		/// Searches the types in the same order as AllFilters and returns the first filter whose
		/// FilterId matches, or null. It reads through the properties, so every type not yet loaded
		/// is loaded first.
		/// </summary>
		public Filter GetFilter(int filterID)
		{
			foreach(Filter filter in FinancialFilters)
				if(filter.FilterId == filterID)
					return filter;
			foreach(Filter filter in AccountFilters)
				if(filter.FilterId == filterID)
					return filter;
			foreach(Filter filter in VariableFilters)
				if(filter.FilterId == filterID)
					return filter;
			foreach(Filter filter in ProjectFilters)
				if(filter.FilterId == filterID)
					return filter;
			foreach(Filter filter in PartnerFilters)
				if(filter.FilterId == filterID)
					return filter;
			foreach(Filter filter in ItemFilters)
				if(filter.FilterId == filterID)
					return filter;
			foreach(Filter filter in ServicesFilters)
				if(filter.FilterId == filterID)
					return filter;
			foreach(Filter filter in DocumentFilters)
				if(filter.FilterId == filterID)
					return filter;
			return null;
		}
        
		public ArrayList GetFilterArray(string filterType)
		{
			// Maps a filter type string to its list, loading the list on first use; an unknown or
			// null type falls to the default branch and returns null.
			switch(filterType)
			{
                case "FINANCIAL_BILL_FILTER" :
                    return FinancialFilters;
                case "ACCOUNT_FILTER" :
                    return AccountFilters;
                case "NATURAL_BILL_FILTER" :
                    return VariableFilters;
                case "PROJECT_FILTER" :
                    return ProjectFilters;
                case "PARTNER_FILTER" :
                    return PartnerFilters;
                case "ITEM_FILTER" :
                    return ItemFilters;
                case "SCHEDULE_FILTER" :
                    return ServicesFilters;
                case "DOCUMENT_FILTER" :
                    return DocumentFilters;
                default : 
                    return null;
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// This getter and the list getters below load their type through LoadFilters on first
		/// read; if that load throws, the exception reaches the caller.
		/// </summary>
		public ArrayList FinancialFilters
		{
			get
			{
				if(financialFilters == null)
					LoadFilters("FINANCIAL_BILL_FILTER");

				return financialFilters;
			}
		}

		public ArrayList AccountFilters
		{
			get
			{
				if(accountFilters == null)
					LoadFilters("ACCOUNT_FILTER");
			
				return accountFilters;
			}
		}

        /// <summary>
        /// Rebuilds the id/name list on every read inside the same DataSet object, listing only
        /// financial filters that are not Modified, keyed on FILTER_ID, with the display text from
        /// GetFilterName4Combo. Reading it loads the financial filters if needed.
        /// </summary>
        public DataSet DataSetFinancialFilterList
        {
            get
            {
                dataSetFinancialFilterIDNameList.Reset();

                dataSetFinancialFilterIDNameList.Tables.Add(new DataTable("FFILTER_ID_NAME_LIST"));
                dataSetFinancialFilterIDNameList.Tables["FFILTER_ID_NAME_LIST"].Columns.Add("FILTER_ID", typeof(int));
                dataSetFinancialFilterIDNameList.Tables["FFILTER_ID_NAME_LIST"].Columns.Add("FILTER_NAME", typeof(string));

                foreach (FinancialFilter filter in FinancialFilters)
                {
                    if(!filter.Modified)
                        dataSetFinancialFilterIDNameList.Tables["FFILTER_ID_NAME_LIST"].Rows.Add(new object[]{filter.FilterId, filter.GetFilterName4Combo()});
                }
                dataSetFinancialFilterIDNameList.AcceptChanges();

                dataSetFinancialFilterIDNameList.Tables["FFILTER_ID_NAME_LIST"].PrimaryKey=new DataColumn[]{dataSetFinancialFilterIDNameList.Tables["FFILTER_ID_NAME_LIST"].Columns["FILTER_ID"]};

                return dataSetFinancialFilterIDNameList;
            }
        }

		public ArrayList VariableFilters
		{
			get
			{
				if(variableFilters == null)
					LoadFilters("NATURAL_BILL_FILTER");
			
				return variableFilters;
			}
		}

        public ArrayList PartnerFilters
        {
            get
            {
                if (partnerFilters == null)
                    LoadFilters("PARTNER_FILTER");

                return partnerFilters;
            }
        }

		public ArrayList ProjectFilters
		{
			get
			{
				if(projectFilters == null)
					LoadFilters("PROJECT_FILTER");
			
				return projectFilters;
			}
		}

		public ArrayList ItemFilters
		{
			get
			{
				if(itemFilters == null)
					LoadFilters("ITEM_FILTER");
			
				return itemFilters;
			}
		}

		public ArrayList ServicesFilters
		{
			get
			{
				if(servicesFilters == null)
					LoadFilters("SCHEDULE_FILTER");
			
				return servicesFilters;
			}
		}

		public ArrayList DocumentFilters
		{
			get
			{
				if(documentFilters == null)
					LoadFilters("DOCUMENT_FILTER");

				return documentFilters;
			}
		}
		
		#endregion

        /// <summary>
        /// Finds the employee whose id is Settings.Instance.EmployeeId in Employees4APA; any
        /// failure, including a missing table, gives null.
        /// </summary>
        public DataRow CurrentEmployee { get { try { return this.Employees4APA.Tables["EMPLOYEES_APA"].Rows.Find(Settings.Instance.EmployeeId); } catch { return null; } } }

        /// <summary>
        /// Same pattern for the company whose id is Settings.Instance.CurrentCompanyId.
        /// </summary>
        public DataRow CurrentCompany { get { try { return this.Companies.Tables["COMPANIES"].Rows.Find(Settings.Instance.CurrentCompanyId); } catch { return null; } } }

        /// <summary>
        /// Finds CurrentCurrency in CURRENCIES through its CURRENCY key.
        /// </summary>
        public DataRow CurrentCurrencyDataRow { get { try { return this.Currencies.Tables["CURRENCIES"].Rows.Find(this.CurrentCurrency); } catch { return null; } } }

        /// <summary>
        /// These Query helpers return DBNull.Value for any failure, whether the row is null or the
        /// column unknown, so a missing row looks the same as a stored null.
        /// </summary>
        public object QueryProjectProperty(object projectID, string propertyName) { try { return this.Project(projectID)[propertyName]; } catch { return DBNull.Value; } }

        public object QueryCompanyProperty(object companyID, string propertyName) { try { return this.Company(companyID)[propertyName]; } catch { return DBNull.Value; } }
        
        public object QueryCurrentEmployeeProperty(string propertyName) { try { return this.CurrentEmployee[propertyName]; } catch { return DBNull.Value; } }

        public object QueryCurrentCompanyProperty(string propertyName) { try { return this.CurrentCompany[propertyName]; } catch { return DBNull.Value; } }

        public object QueryCurrentCurrencyProperty(string propertyName) { try { return this.CurrentCurrencyDataRow[propertyName]; } catch { return DBNull.Value; } }
    }
    #endregion
}
