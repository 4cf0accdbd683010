/*
 * Keeps the client's per-user settings in one object that XmlSerializer writes to and reads from
 * XML, and applies stored UI property values to Windows Forms controls. Each construction,
 * including the one the serializer makes while loading, stores the new object as the static
 * Instance, so after LoadFromFile or Deserialize the loaded object is the one callers see. Colors
 * are kept as "R,G,B" strings for the XML and turned into Color values on read. Filter choices are
 * kept per filter type and reached by type name through GetCurrentFilterID and SetCurrentFilterID.
 * CustomizeControl walks a form's control tree and builds a dotted path for each control and
 * property. It looks each path up in that form's UI properties table from DataPool, then sets
 * values through reflection or inserts new rows through DataLayer.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Configuration;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Data;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.OfficeTaskPane;
using Calmelix.Log;


namespace Calmelix.Core
{
	/// <summary>
	/// Public read/write properties and public fields become XML elements. Members with only a
	/// getter, such as DateFormat, DefaultCurrency and the Color-typed ones, are skipped by
	/// XmlSerializer, which is why each color has a string twin with a setter.
	/// </summary>
	[Serializable]
	[XmlRoot("Settings")]
    public sealed class Settings
	{
		/// <summary>
		/// Gets the Singleton instance of this class.
		/// </summary>
		public static Settings Instance
		{
			get
			{
				return instance;
			}
		}
		/// <summary>
		/// Null until the first Settings is constructed; after that it holds the most recently
		/// constructed object.
		/// </summary>
		private static Settings instance;

		#region FIELDS

		/// <summary>
		/// -1 turns off CustomizeControl, 0 never inserts missing UI property rows and 2 always
		/// inserts them. Any other value inserts only when the form asked for it, as decided in
		/// ClientUIProperties_InsertNeeded.
		/// </summary>
		private int clientUIProperties_InsertMainSwitch;
		/// <summary>
		/// Both are set by CustomizeControl before a walk and read throughout it. The insert
		/// request matters only for switch values other than 0 and 2, and the form name picks the
		/// UI properties table that every path lookup uses.
		/// </summary>
		private bool clientUIProperties_FormInsertRequest;
		private string clientUIProperties_FormBeingCustomized;
		/// <summary>
		/// True only while ToString serializes; it keeps the CurrentServicesFilterIndex getter from
		/// rewriting the value from DataPool during that pass.
		/// </summary>
		private bool isSerializing;

		/// <summary>
		/// Filled from the app config in the constructor; the matching properties have empty
		/// setters, so values in a loaded XML file never replace them.
		/// </summary>
		private string datasource;
		private string user_id;
		private string password;
		private string host;
		private string port;

		private string xmlClipboard;
		private int employeeId;
		private int impersonatedEmployeeId;
		private int currentCompanyId;
		private string defaultCurrency;
		private string dateFormat;
		private string currencyFormat;
		private int currencyDigits;

		private string colorFore;
		private string colorBack;
		private string colorReadOnly;
		private string colorReadWrite;
		private string colorSum;
		private string colorInternal;
		private string colorIncoming;
		private string colorModified;
		private string colorOutgoing;
		private string colorCopy;
		private string colorFilterCondition;

		/// <summary>
		/// Public fields are serialized too. useTNSNAMES is first set from config by the
		/// constructor, then overwritten on load when the XML holds an element for it.
		/// </summary>
		public bool moduleServicesActive;
		public bool moduleSalaryActive;
		public bool moduleAccountingActive;
		public bool moduleQueryActive;
		public bool moduleItemActive;
		public bool moduleVariablesActive;
		public bool moduleInvoiceAdvanced;
		public bool moduleDocuments;
		public bool moduleEmployee;
		public bool moduleProjectsAdvanced;
		public bool IsLoadedFromServer;
		public bool useTNSNAMES;

		private float fontSize_ServicesForm = 12f;
		private float fontSize_ServicesForm_Grid = 12f;
		private float fontSize_ServicesForm_Filter = 12f;

		/// <summary>
		/// -1 means no filter chosen yet, which is also the value GetCurrentFilterID returns for an
		/// unknown type.
		/// </summary>
		private int currentFinancialFilterIndex = -1;
		private int currentAccountFilterIndex = -1;
		private int currentVariableFilterIndex = -1;
		private int currentProjectFilterIndex = -1;
		private int currentItemFilterIndex = -1;
		private int currentServicesFilterIndex = -1;
		private int currentPartnerFilterIndex = -1;
		private int currentDocumentFilterIndex = -1;

		/// <summary>
		/// The default sits at the lower end of the 4 to 40 range that the property setter
		/// enforces.
		/// </summary>
		private int minBubbleIntervallSec = 4;
		private int clientTraceLogLevel = 1;

		private ArrayList PS_ExpandedProjectIds = new ArrayList();

		/// <summary>
		/// The defaults cover the whole year current when the object is built, from 1 January to 31
		/// December.
		/// </summary>
		private DateTime reportStartDate = new DateTime(DateTime.Now.Year, 1, 1);
		private DateTime reportEndDate = new DateTime(DateTime.Now.Year, 12, 31);
		private int reportProjectID = -1;
		private int reportCompanyID = -1;

		#endregion

		#region CONSTRUCTION

		/// <summary>
		/// Runs for every new Settings, including the one XmlSerializer creates, so Instance and
		/// the config-based connection values are set before any XML values are applied.
		/// </summary>
		public Settings()
		{
			instance = this;

			user_id = ConfigurationSettings.AppSettings["userId"];
			password = ConfigurationSettings.AppSettings["password"];
			datasource = ConfigurationSettings.AppSettings["dataSource"];
			host = ConfigurationSettings.AppSettings["host"];
			port = ConfigurationSettings.AppSettings["port"];

			try
			{
				// Only the exact strings Y, true or yes switch TNS names on; a missing key (null),
				// "True" or "N" all give false, and a failing config read lands in the catch.
				string useTns = ConfigurationSettings.AppSettings["useTNS"];
				if (useTns == "Y" || useTns == "true" || useTns == "yes")
					useTNSNAMES = true;
				else
					useTNSNAMES = false;
			}
			catch
			{
				useTNSNAMES = false;
			}

			clientUIProperties_InsertMainSwitch = 0;
			employeeId = -1;
			impersonatedEmployeeId = -1;
			currentCompanyId = -1;
			// "d" and "N" are the .NET standard short-date and number format strings.
			dateFormat = "d";
			currencyFormat = "N";
			defaultCurrency = String.Empty;
			currencyDigits = 0;

			// Stored as R,G,B text, the shape GetStringFromColor produces; Color.Orange, for
			// example, becomes "255,165,0", and alpha is dropped.
			colorOutgoing = "210,230,255";
			colorIncoming = "255,240,215";
			colorModified = GetStringFromColor(Color.Orange);
			colorBack = GetStringFromColor(SystemColors.Control);
			colorFore = GetStringFromColor(Color.Black);
			colorSum = GetStringFromColor(Color.Red);
			colorCopy = GetStringFromColor(Color.Yellow);
			colorInternal = GetStringFromColor(Color.Thistle);
			colorReadOnly = GetStringFromColor(SystemColors.ControlLight);
			colorReadWrite = GetStringFromColor(Color.White);
			colorFilterCondition = "255,252,200";
		}

		~Settings()
		{
		}

		#endregion

		#region SERIALIZATION

		private static XmlSerializer serializer;
		/// <summary>
		/// Built on first use and then reused for every load and save, so the Settings type is
		/// analyzed only once.
		/// </summary>
		private static XmlSerializer Serializer
		{
			get
			{
				if(serializer == null)
				{
					serializer = new XmlSerializer( typeof(Settings) );
				}
				return serializer;
			}
		}

		[XmlElement("Calmelix.exe.config.Datasource")]
		public string Datasource
		{
			get
			{
				return datasource;
			}
			set {} // required for XML Serialization only
		}

		[XmlElement("Calmelix.exe.config.UserId")]
		public string UserId
		{
			get
			{
				return  user_id;
			}
			set {} // required for XML Serialization only
		}

		[XmlElement("Calmelix.exe.config.Password")]
		public string Password
		{
			get
			{
				return password;
			}
			set {} // required for XML Serialization only
		}

		[XmlElement("Calmelix.exe.config.Host")]
		public string Host
		{
			get
			{
				return host;
			}
			set {} // required for XML Serialization only
		}

		[XmlElement("Calmelix.exe.config.Port")]
		public string Port
		{
			get
			{
				return port;
			}
			set {} // required for XML Serialization only
		}


		[XmlElement("ClientUIProperties_InsertMainSwitch")]
		public int ClientUIProperties_InsertMainSwitch
		{
			get
			{
				return clientUIProperties_InsertMainSwitch;
			}
			set
			{
				clientUIProperties_InsertMainSwitch = value;
			}
		}

		[XmlElement("XmlClipboard")]
		public string XmlClipboard
		{
			get
			{
				return xmlClipboard;
			}
			set
			{
				xmlClipboard = value;
			}
		}

		/// <summary>
		/// This property has no XmlElement attribute, but as a public read/write property it is
		/// still serialized under its own name.
		/// </summary>
		public int EmployeeId
		{
			get
			{
				return employeeId;
			}
			set
			{
				employeeId = value;
			}
		}

		public int ImpersonatedEmployeeId
		{
			get
			{
				return impersonatedEmployeeId;
			}
			set
			{
				impersonatedEmployeeId = value;
			}
		}

		[XmlElement("CurrentCompanyId")]
		public int CurrentCompanyId
		{
			get
			{
				return currentCompanyId;
			}
			set
			{
				currentCompanyId = value;
			}
		}

		[XmlElement("CurrencyFormat")]
		public string CurrencyFormat
		{
			get
			{
				return currencyFormat;
			}
			set
			{
				currencyFormat = value;
			}
		}

		[XmlElement("CurrencyDigits")]
		public int CurrencyDigits
		{
			get
			{
				return currencyDigits;
			}
			set
			{
				currencyDigits = value;
			}
		}
		
		[XmlElement("FontSize_ServicesForm")]
		public float FontSize_ServicesForm
		{
			get
			{
				return fontSize_ServicesForm;
			}
			set
			{
				fontSize_ServicesForm = value;
			}
		}
		[XmlElement("FontSize_ServicesForm_Grid")]
		public float FontSize_ServicesForm_Grid
		{
			get
			{
				return fontSize_ServicesForm_Grid;
			}
			set
			{
				fontSize_ServicesForm_Grid = value;
			}
		}
		[XmlElement("FontSize_ServicesForm_Filter")]
		public float FontSize_ServicesForm_Filter
		{
			get
			{
				return fontSize_ServicesForm_Filter;
			}
			set
			{
				fontSize_ServicesForm_Filter = value;
			}
		}


		[XmlElement("CurrentFinancialFilterIndex")]
		public int CurrentFinancialFilterIndex
		{
			get
			{
				return currentFinancialFilterIndex;
			}
			set
			{
				currentFinancialFilterIndex = value;
			}
		}
		[XmlElement("CurrentAccountFilterIndex")]
		public int CurrentAccountFilterIndex
		{
			get
			{
				return currentAccountFilterIndex;
			}
			set
			{
				currentAccountFilterIndex = value;
			}
		}
		[XmlElement("CurrentVariableFilterIndex")]
		public int CurrentVariableFilterIndex
		{
			get
			{
				// The filter's ID (TabBase keeps it through SetCurrentFilterID), not its position: a
				// filter no longer loaded is replaced there by the first one.
				return currentVariableFilterIndex;
			}
			set
			{
				currentVariableFilterIndex = value;
			}
		}

		[XmlElement("CurrentProjectFilterIndex")]
		public int CurrentProjectFilterIndex
		{
			get
			{
				return currentProjectFilterIndex;
			}
			set
			{
				currentProjectFilterIndex = value;
			}
		}

		[XmlElement("CurrentItemFilterIndex")]
		public int CurrentItemFilterIndex
		{
			get
			{
				return currentItemFilterIndex;
			}
			set
			{
				currentItemFilterIndex = value;
			}
		}

		[XmlElement("CurrentServicesFilterIndex")]
		public int CurrentServicesFilterIndex
		{
			get
			{
				// A position in the services filters (ServicesForm): outside serialization, one at or
				// past the end becomes 0, or -1 with none loaded.
				if (!isSerializing && currentServicesFilterIndex >= DataPool.Instance.ServicesFilters.Count)
				{
					if (DataPool.Instance.ServicesFilters.Count == 0)
						currentServicesFilterIndex = -1;
					else
						currentServicesFilterIndex = 0;
				}
				return currentServicesFilterIndex;
			}
			set
			{
				currentServicesFilterIndex = value;
			}
		}

		[XmlElement("CurrentPartnerFilterIndex")]
		public int CurrentPartnerFilterIndex
		{
			get
			{
				return currentPartnerFilterIndex;
			}
			set
			{
				currentPartnerFilterIndex = value;
			}
		}

		[XmlElement("CurrentDocumentFilterIndex")]
		public int CurrentDocumentFilterIndex
		{
			get
			{
				return currentDocumentFilterIndex;
			}
			set
			{
				currentDocumentFilterIndex = value;
			}
		}
		[XmlElement("MinBubbleIntervallSec")]
		public int MinBubbleIntervallSec
		{
			get
			{
				return minBubbleIntervallSec;
			}
			set
			{
				// Clamps to 4..40: 2 is stored as 4, 60 as 40 and 10 as 10.
				if (value < 4)
					minBubbleIntervallSec = 4;
				else if (value > 40)
					minBubbleIntervallSec = 40;
				else 
					minBubbleIntervallSec = value;
			}
		}
		[XmlElement("ClientTraceLogLevel")]
		public int ClientTraceLogLevel
		{
			get
			{
				return clientTraceLogLevel;
			}
			set
			{
				clientTraceLogLevel = value;
			}
		}

		[XmlElement("DefaultCurrency")]
		public string DefaultCurrency
		{
			get
			{
				// Looked up lazily and cached, so once the value is non-empty it is not fetched
				// again. If the company lookup or the setting query throws, or the setting comes
				// back null so ToString throws, "EUR" is kept.
				if (defaultCurrency == String.Empty)
				{
					try
					{
						object company = DataPool.Instance.QueryCurrentCompanyProperty("COMPANY_ID");
						defaultCurrency = DataLayer.Instance.GetCompanySetting( Convert.ToInt32(company) , "COMPANY'S DEFAULT CURRENCY" ).ToString();
					}
					catch
					{
						defaultCurrency = "EUR";
					}
				}
				return defaultCurrency;
			}
		}

		[XmlElement("DateFormat")]
		public string DateFormat
		{
			get
			{
				return dateFormat;
			}
		}

		/// <summary>
		/// Parsed from the stored string on every read, so an invalid string stored through
		/// FilterConditionColorXml throws here rather than on load.
		/// </summary>
		public Color FilterConditionColor
		{
			get
			{
				return GetColorFromString(colorFilterCondition);
			}
		}
		[XmlElement("FilterConditionColor")]
		public string FilterConditionColorXml
		{
			get
			{
				return colorFilterCondition;
			}
			set
			{
				colorFilterCondition = value;
			}
		}
		public Color ForeColor
		{
			get
			{
				return GetColorFromString(colorFore);
			}
		}
		[XmlElement("ForeColor")]
		public string ForeColorXml
		{
			get
			{
				return colorFore;
			}
			set
			{
				colorFore = value;
			}
		}
		public Color BackColor
		{
			get
			{
				return GetColorFromString(colorBack);
			}
		}
		[XmlElement("BackColor")]
		public string BackColorXml
		{
			get
			{
				return colorBack;
			}
			set
			{
				colorBack = value;
			}
		}
		public Color ReadOnlyColor
		{
			get
			{
				return GetColorFromString(colorReadOnly);
			}
		}
		[XmlElement("ReadonlyColor")]
		public string ReadOnlyColorXml
		{
			get
			{
				return colorReadOnly;
			}
			set
			{
				colorReadOnly = value;
			}
		}
		public Color ReadWriteColor
		{
			get
			{
				return GetColorFromString(colorReadWrite);
			}
		}
		[XmlElement("ReadwriteColor")]
		public string ReadWriteColorXml
		{
			get
			{
				return colorReadWrite;
			}
			set
			{
				colorReadWrite = value;
			}
		}
		public Color SumColor
		{
			get
			{
				return GetColorFromString(colorSum);
			}
		}
		[XmlElement("SumColor")]
		public string SumColorXml
		{
			get
			{
				return colorSum;
			}
			set
			{
				colorSum = value;
			}
		}

		public Color InternalColor
		{
			get
			{
				return GetColorFromString(colorInternal);
			}
		}
		[XmlElement("InternalColor")]
		public string InternalColorXml
		{
			get
			{
				return colorInternal;
			}
			set
			{
				colorInternal = value;
			}
		}
		public Color IncomingColor
		{
			get
			{
				return GetColorFromString(colorIncoming);
			}
		}
		public Color ModifiedColor
		{
			get
			{
				return GetColorFromString(colorModified);
			}
		}
		[XmlElement("ModifiedColor")]
		public string ModifiedColorXml
		{
			get
			{
				return colorModified;
			}
			set
			{
				colorModified = value;
			}
		}
		[XmlElement("IncomingColor")]
		public string IncomingColorXml
		{
			get
			{
				return colorIncoming;
			}
			set
			{
				colorIncoming = value;
			}
		}
		public Color OutgoingColor
		{
			get
			{
				return GetColorFromString(colorOutgoing);
			}
		}
		[XmlElement("OutgoingColor")]
		public string OutgoingColorXml
		{
			get
			{
				return colorOutgoing;
			}
			set
			{
				colorOutgoing = value;
			}
		}
		public Color CopyColor
		{
			get
			{
				return GetColorFromString(colorCopy);
			}
		}
		[XmlElement("CopyColor")]
		public string CopyColorXml
		{
			get
			{
				return colorCopy;
			}
			set
			{
				colorCopy = value;
			}
		}

		[XmlElement("ProjectSelector_ExpandedProjectIds")]
		public ArrayList ExpandedProjectIds
		{
			// The list object itself is returned, so callers change the expanded IDs in place.
			get
			{
				return PS_ExpandedProjectIds;
			}
			set
			{
				PS_ExpandedProjectIds = value;
			}
		}

		[XmlElement("ReportStartDate")]
		public DateTime ReportStartDate
		{
			get
			{
				return reportStartDate;
			}
			set
			{
				reportStartDate = value;
			}
		}
		[XmlElement("ReportEndDate")]
		public DateTime ReportEndDate
		{
			get
			{
				return reportEndDate;
			}
			set
			{
				reportEndDate = value;
			}
		}
		[XmlElement("ReportProjectID")]
		public int ReportProjectID
		{
			get
			{
				return reportProjectID;
			}
			set
			{
				reportProjectID = value;
			}
		}
		[XmlElement("ReportCompanyID")]
		public int ReportCompanyID
		{
			get
			{
				return reportCompanyID;
			}
			set
			{
				reportCompanyID = value;
			}
		}

		#endregion

		#region AUTOMATIC GUI CUSTOMIZING

		public void CustomizeControl(Control ctl, bool insertRequested)
		{
			// -1 disables all customizing; this check comes before the fields below are set, so
			// they keep the values of the previous walk.
			if (ClientUIProperties_InsertMainSwitch == -1) return;

			clientUIProperties_FormInsertRequest = insertRequested;
			// Every table lookup during this walk uses this form name, so it must be set before
			// CustomizeObject runs.
			clientUIProperties_FormBeingCustomized = ctl.Name;

			// The form itself gets depth 0 and the path "FormName"; its children get depth 1 and
			// paths such as "FormName.panel1.btnOk".
			CustomizeObject(ctl.Name, ctl, 0);
			CustomizeControls(ctl.Name, ctl.Controls);
		}

		/// <summary>
		/// Items are keyed by their Index rather than a name, giving paths like
		/// "FormName.menuBar.0.2" for the third child of the first item. An exception stops the
		/// remaining items of this collection and is logged.
		/// </summary>
		private void CustomizeSmartItems(string identifierPath, SmartItemCollection parentSmartItems)
		{
			try{
				foreach(SmartItem si in parentSmartItems)
				{
					CustomizeObject( identifierPath + "." + si.Index.ToString(), si, 1);
					CustomizeSmartItems( identifierPath + "." + si.Index.ToString(), si.Items);
				}
			}
			catch(Exception ex){Log.Instance.HandleException(ex);}
		}
		
		private void CustomizeControls(string identifierPath, Control.ControlCollection parentControls)
		{
			try{
				foreach(Control c in parentControls)
				{
					// Unnamed controls are skipped together with everything below them.
					if (c != null && c.Name!="")
					{
						CustomizeObject( identifierPath + "." + c.Name, c, 1);
						
						// This is an exact type match. These Xceed controls hold their entries in
						// Items, so those are walked instead of Controls, and a subclass of one of
						// them falls to the else branch.
						if (typeof(SmartOfficeTaskPane) == c.GetType() ||
							typeof(SmartMenuBar) == c.GetType() ||
								typeof(SmartToolBar) == c.GetType())
						{
							CustomizeSmartItems(identifierPath + "." + c.Name, ((SmartControl)c).Items);
                        }
						else
						{
							CustomizeControls( identifierPath + "." + c.Name, c.Controls);
						}
					}
				}
			}
			catch(Exception ex){Log.Instance.HandleException(ex);}
		}

		/// <summary>
		/// Switch 0 gives false and 2 gives true; any other value defers to the insertRequested
		/// flag passed to CustomizeControl.
		/// </summary>
		private bool ClientUIProperties_InsertNeeded()
		{
			if (ClientUIProperties_InsertMainSwitch == 0) return false;
			if (ClientUIProperties_InsertMainSwitch == 2) return true;

			return clientUIProperties_FormInsertRequest;
		}

		private void SetObjectProperty(string identifierPath, object obj, PropertyInfo propertyInfo, object propertyValue)
		{
			// Quotes in the path are doubled for the DataTable filter syntax, so Form.lbl'A
			// becomes 'Form.lbl''A'. The lookup sits outside the try, so a failure here reaches
			// CustomizeObject's handler.
			DataRow[] rows = DataPool.Instance.ClientUIPropertiesTable(clientUIProperties_FormBeingCustomized).Select("PROPERTY_IDENTIFIER_PATH = '" + identifierPath.Replace("'", "''") + "'");
			try
			{
				switch(rows.Length)
				{
					// With no stored row, a new row is inserted only for string-typed properties
					// and only when inserts are enabled; the current value becomes its VALUE.
					case 0:
						if (ClientUIProperties_InsertNeeded()
							&& "System.String" == propertyInfo.PropertyType.ToString())
						{
							DataLayer.Instance.Insert_V_CLIENT_UI_PROPERTIES(identifierPath, propertyValue.ToString(), propertyInfo.PropertyType.ToString());
						}
						break;
					// Exactly one row is applied, and only when its UPDATED column is "Y"; two or
					// more matching rows change nothing.
					case 1:
						DataRow row = rows[0];
						if (row["UPDATED"].ToString() == "Y")
						{
							switch(propertyInfo.PropertyType.ToString())
							{
								case "System.Drawing.Color":
									Color stringColor = Color.Empty;
									// The value is first tried as "R,G,B". A value like "Red"
									// fails that parse and is tried as a known color name, with
									// Black used only if that also throws.
									try{stringColor = GetColorFromString( row["VALUE"].ToString());}
									catch{}
									if (stringColor.IsEmpty)
									{
										try
										{
											stringColor = Color.FromName( row["VALUE"].ToString() );
										}
										catch
										{
											stringColor = Color.Black;
										}
									}
									propertyInfo.SetValue( obj,  stringColor , null);
									break;
								case "System.Drawing.Font":
									// Reads the layout CustomizeObject writes: "Type=Arial;
									// Size=9; Style=Bold" splits into Type, Arial, " Size", 9, "
									// Style", Bold, so indexes 1, 3 and 5 hold the name, size and
									// style.
									string[] font_data = row["VALUE"].ToString().Split('=', ';');
									Font customFont = null;
									switch(font_data[5])
									{
										case "Bold": 
											customFont = new Font(font_data[1], Convert.ToSingle(font_data[3]), FontStyle.Bold); 
											break;
										case "Underline": 
                                            customFont = new Font(font_data[1], Convert.ToSingle(font_data[3]), FontStyle.Underline);
											break;
										case "Italic": 
											customFont = new Font(font_data[1], Convert.ToSingle(font_data[3]), FontStyle.Italic);
											break;
										case "Regular": 
											customFont = new Font(font_data[1], Convert.ToSingle(font_data[3]), FontStyle.Regular);
											break;
										case "Strikeout": 
                                            customFont = new Font(font_data[1], Convert.ToSingle(font_data[3]), FontStyle.Strikeout);
											break;
									}
									propertyInfo.SetValue( obj,  customFont , null);
									break;
								case "System.Drawing.Point":
									propertyInfo.SetValue( obj, ((Point)propertyValue), null);
									break;
								case "System.Boolean":
									// Convert.ToBoolean accepts "True" or "False" in any case; a
									// parse error falls to the empty catch and leaves the property
									// unchanged.
									propertyInfo.SetValue( obj, Convert.ToBoolean( row["VALUE"].ToString() ), null);
									break;
								case "System.Char":
									propertyInfo.SetValue( obj, Convert.ToChar( row["VALUE"].ToString() ), null);
									break;
								case "System.DateTime":
									propertyInfo.SetValue( obj, Convert.ToDateTime( row["VALUE"].ToString() ), null);
                                    break;
								case "System.Int32":
									propertyInfo.SetValue(obj, Convert.ToInt32(row["VALUE"].ToString()), null);
									break;
								case "System.String":
									propertyInfo.SetValue( obj, row["VALUE"].ToString(), null);
									break;
								case "System.Object":
									propertyInfo.SetValue( obj, row["VALUE"].ToString(), null);
									break;
								default: break;
							}
						}
						break;
				}
			}
			catch{}		
		}
		
		/// <summary>
		/// Visits the public properties of obj under identifierPath and hands the writable ones of
		/// known types to SetObjectProperty; other objects are walked recursively.
		/// </summary>
		private void CustomizeObject(string identifierPath, object obj, int propertyDepthLevel)
		{
			DataRow[] rows = DataPool.Instance.ClientUIPropertiesTable(clientUIProperties_FormBeingCustomized).Select("PROPERTY_IDENTIFIER_PATH = '" + identifierPath.Replace("'", "''") + "'");
			
			// Properties are visited only if a row exists for the object's own path or inserts are
			// enabled; rows for its properties alone are not enough.
			if (rows.Length > 0 || ClientUIProperties_InsertNeeded() )
			{
			
				Type type = null;
				PropertyInfo[] propertyInfos = null;
				object propertyValue = null;
				
				try
				{
					type = obj.GetType();
					propertyInfos = type.GetProperties();
					
					foreach(PropertyInfo propertyInfo in propertyInfos)
					{
						try
						{
							// A getter that throws counts as null, and null values are skipped
							// below.
							propertyValue = propertyInfo.GetValue(obj, null);
						}
						catch
						{
							propertyValue = null;
						}
					
						// The depth limit and the Parent check keep the walk from climbing back up
						// the tree. For example, a child control at level 1 recurses into an
						// object property at level 2, and the object properties of that object are
						// walked at level 3 without visiting anything.
						if (propertyValue != null
							&& propertyDepthLevel < 3
							&& propertyInfo.Name != "Parent") 
						{
							switch(propertyInfo.PropertyType.ToString())
							{
								case "System.Drawing.Color":
									if (!propertyInfo.CanWrite) break;
									SetObjectProperty(identifierPath + "." + propertyInfo.Name, obj, propertyInfo, GetStringFromColor((Color)propertyValue));
									break;
								case "System.Drawing.Font":
									if (!propertyInfo.CanWrite) break;
									Font tmpFont = (Font)propertyValue;
									// The Font is turned into text in the layout that
									// SetObjectProperty splits on "=" and ";".
									SetObjectProperty(identifierPath + "." + propertyInfo.Name, obj, propertyInfo,
										String.Format("Type={0}; Size={1}; Style={2}", tmpFont.Name, tmpFont.Size.ToString(), tmpFont.Style.ToString()));
									break;
								case "System.String":
								case "System.Byte":
								case "System.Int32":
								case "System.Single":
								case "System.Decimal":
								case "System.SByte":
								case "System.DateTime":
								case "System.Char":
								case "System.Boolean":
								case "SimpleType":
									if (!propertyInfo.CanWrite)break;
									SetObjectProperty(identifierPath + "." + propertyInfo.Name, obj, propertyInfo, propertyValue);
									break;
								default:
									// Walks into the object first, then offers the property itself
									// to SetObjectProperty, which acts only on the few object
									// types it handles.
									CustomizeObject(identifierPath + "." + propertyInfo.Name, propertyValue, propertyDepthLevel + 1);
									SetObjectProperty(identifierPath + "." + propertyInfo.Name, obj, propertyInfo, propertyValue);
									break;
							}
						}
					}
				}
					
				catch (Exception ex) 
				{
					// Logged, and the remaining properties of this object are skipped.
					Log.Instance.HandleException(ex);
				}
			}
		}
		#endregion

		#region COLOR

		public Color GetColorFromString(string color)
		{
			// Needs at least three comma-separated integers from 0 to 255, and alpha is always
			// 255. A missing part, a non-number or a null string throws.
			string[] RGB = color.Split(',');
			return Color.FromArgb(Convert.ToInt32(RGB[0]),Convert.ToInt32(RGB[1]),Convert.ToInt32(RGB[2]));
		}

		public string GetStringFromColor(Color color)
		{
			// Drops alpha; SystemColors.Control becomes its current R,G,B, not its name.
			return String.Format("{0},{1},{2}",color.R,color.G,color.B);
		}

		#endregion

		#region FILTERS

		/// <summary>
		/// Maps a filter type name to its stored value. Unknown types give -1, and SCHEDULE_FILTER
		/// goes through the clamping getter of CurrentServicesFilterIndex.
		/// </summary>
		public int GetCurrentFilterID(string filterType)
		{
			switch(filterType)
			{
				case "FINANCIAL_BILL_FILTER": return CurrentFinancialFilterIndex;
				case "ACCOUNT_FILTER": return CurrentAccountFilterIndex;
				case "NATURAL_BILL_FILTER": return CurrentVariableFilterIndex;
				case "PROJECT_FILTER": return CurrentProjectFilterIndex;
				case "PARTNER_FILTER": return CurrentPartnerFilterIndex;
				case "ITEM_FILTER": return CurrentItemFilterIndex;
				case "SCHEDULE_FILTER": return CurrentServicesFilterIndex;
				case "DOCUMENT_FILTER": return CurrentDocumentFilterIndex;
				default: return -1;
			}
		}

		/// <summary>
		/// Unknown filter types are ignored without error.
		/// </summary>
		public void SetCurrentFilterID(string filterType, int val)
		{
			switch(filterType)
			{
				case "FINANCIAL_BILL_FILTER": CurrentFinancialFilterIndex = val; break;
				case "ACCOUNT_FILTER": CurrentAccountFilterIndex = val; break;
				case "NATURAL_BILL_FILTER": CurrentVariableFilterIndex = val; break;
				case "PROJECT_FILTER": CurrentProjectFilterIndex = val; break;
				case "PARTNER_FILTER": CurrentPartnerFilterIndex = val; break;
				case "ITEM_FILTER": CurrentItemFilterIndex = val; break;
				case "SCHEDULE_FILTER": CurrentServicesFilterIndex = val; break;
				case "DOCUMENT_FILTER": CurrentDocumentFilterIndex = val; break;
			}
		}
		#endregion

		#region (DE)SERIALIZING
		/// <summary>
		/// Reading the file builds a new Settings through its constructor, which makes the result
		/// the new Instance; connection values still come from the config, not the file.
		/// </summary>
		public static Settings LoadFromFile(string path)
		{
			using (FileStream settingsStream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				XmlTextReader settingsReader = new XmlTextReader(settingsStream);
				// A null resolver keeps the reader from fetching external DTDs or entities named
				// in the file.
				settingsReader.XmlResolver = null;
				return (Settings)Serializer.Deserialize(settingsReader);
			}
		}

		public void SaveToFile(string path)
		{
			// Creates or overwrites the file at path. isSerializing stays false here, so the
			// CurrentServicesFilterIndex getter still clamps against DataPool while saving.
			XmlTextWriter textWriter = new XmlTextWriter(path, Encoding.UTF8);
			textWriter.Formatting = Formatting.Indented;
			Serializer.Serialize( textWriter, this, new XmlSerializerNamespaces() );
            textWriter.Flush();
            textWriter.Close();
		}

		/// <summary>
		/// Works like LoadFromFile but on a reader the caller owns, which is not closed here.
		/// </summary>
		public static Settings Deserialize(XmlTextReader reader)
		{
			if (reader != null)
				reader.XmlResolver = null;
			return (Settings)Serializer.Deserialize(reader);
		}

		/// <summary>
		/// Declared without override, so only calls through a Settings-typed reference reach it; it
		/// returns the object as unindented XML.
		/// </summary>
		public string ToString()
		{
			StringWriter writer = new StringWriter();
			XmlTextWriter textWriter = new XmlTextWriter(writer);
			textWriter.Formatting = Formatting.None;
			// Set around Serialize so that the services filter index is written as stored.
			isSerializing = true;
			Serializer.Serialize(textWriter, this, new XmlSerializerNamespaces() );
			isSerializing = false;
			textWriter.Flush();
            textWriter.Close();
			return writer.ToString();
		}


		#endregion
	}
}
