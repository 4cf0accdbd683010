/*
 * Models a saved, typed data filter: its column definitions and per-column conditions, a dirty
 * flag with a change event, and a cached formatted description. FromString builds filters from
 * XML. It picks a subclass from the type string, deserializes it, shares one column-definition
 * list among the filters of each subclass it deserializes, and maps the default view to its
 * translated name. A filter built from empty XML is only a shell; the first call to a lazy-aware
 * getter loads its XML through Get and copies the loaded fields in. The Set*Condition methods
 * replace a column's condition and set Modified, which stamps LastModified and so forces the next
 * description render to rebuild.
 */
using System;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls;
using Xceed.SmartUI.Controls.ImageBox;

using Calmelix.Core.Controls;

namespace Calmelix.Core
{
	/// <summary>
	/// Conditions keyed by their ColumnName. The base collection accepts a second entry under an
	/// existing key, and a string lookup returns the first one, so callers that replace a condition
	/// remove the column first.
	/// </summary>
	public class FilterConditions : System.Collections.Specialized.NameObjectCollectionBase
	{
		public FilterCondition this[int index] 
		{
			get { return (FilterCondition)BaseGet(index); }
			set { BaseSet(index, value); }
		}
    
		public FilterCondition this[string key] //(ColumnName)
		{
			get {return (FilterCondition)BaseGet(key); }
			// The setter ignores the key it is given and stores the value under the value's own
			// ColumnName; BaseSet adds a new entry when that name is absent.
			set {BaseSet(value.ColumnName, value);}
		}
    
		public void Add(FilterCondition filterCondition)
		{
			BaseAdd(filterCondition.ColumnName, filterCondition);
		}
    
		public void Remove(string columnName)
		{
			// Removes every entry under this column name; a name that is not present is not an
			// error.
			BaseRemove(columnName);
		}
	}

	/// <summary>
	/// Column definitions keyed by the translated client column name (see Add), so string lookups
	/// must pass that translated text, not the raw ClientColumnName.
	/// </summary>
	public class ColumnDefinitions : System.Collections.Specialized.NameObjectCollectionBase
	{
		public ColumnDefinition this[int index]
		{
			get { return (ColumnDefinition)BaseGet(index); }
		}

		public ColumnDefinition this[string key]//clientcolumnname
		{
			get {return (ColumnDefinition)BaseGet(key); }
		}

		/// <summary>
		/// Returns the values as an object array; MatchLabels casts each element back to
		/// ColumnDefinition.
		/// </summary>
		public object[] GetAllValues()
		{
			return base.BaseGetAllValues();
		}
    
		public void Add(ColumnDefinition columnDefinition)
		{
			BaseAdd(Log.Instance.GetClientMessage(columnDefinition.ClientColumnName), columnDefinition);
		}
	}


	public class Filter
	{
		protected int filterId = 0;
		protected int creatorEmployeeId = 0;
		protected string filterType = string.Empty;
		protected string filterName = string.Empty;
		protected string defaultClientView = string.Empty;
		private bool modified = false;
		private bool temporary = false;
		/// <summary>
		/// Starts later than lastDescriptionDateTime's initial value, so the first
		/// GetFilterDescription call always renders instead of restoring the empty cached RTF.
		/// </summary>
		private DateTime lastModified = new DateTime(2000,1,2);
		protected bool isChartBuiltOn=false;
		protected bool isFavorite = false;
		protected bool isOnDashboard = false;

		private DateTime lastDescriptionDateTime = new DateTime(1,1,1);
		/// <summary>
		/// -1 is below any descDetails of zero or more, so the first request at any detail level
		/// counts as needing more detail.
		/// </summary>
		private int lastDescDetails=-1;
		private string lastDescriptionRTF = string.Empty;

		protected ColumnDefinitionList columnDefinitionList = new ColumnDefinitionList();
		protected ColumnConditionList columnConditionList = new ColumnConditionList();
		/// <summary>
		/// True means the filter's content has not been loaded yet; InitializeIfLazy loads it on
		/// first use and clears this only when the loaded object is a plain Filter.
		/// </summary>
		protected bool isLazyInitialized = true;
		/// <summary>
		/// Set while InitializeIfLazy is loading, so calls reached on this instance during that
		/// load do not start another load.
		/// </summary>
		protected bool isLazyInitializing = false;

		/// <summary>
		/// Backing delegate for ModifiedChanged; the accessors lock on the instance while
		/// subscribing or unsubscribing.
		/// </summary>
		private event System.EventHandler ModifiedChangedEvent;
		public event System.EventHandler ModifiedChanged
		{
			add{lock(this){ModifiedChangedEvent += value;}}
			remove{lock(this){ModifiedChangedEvent -= value;}}
		}

		public Filter()
		{}

		[XmlElement("FILTER_ID")]
		public int FilterId
		{
			get{ return filterId; }
			set{ filterId = value; }
		}

		[XmlElement("FILTER_NAME")]
		public string FilterName
		{
			get{ return filterName; }
			// Only a rename of an already named filter marks it modified; the first assignment
			// over an empty name, as during deserialization, does not, and assigning the same name
			// again changes nothing.
			set{ if (filterName != string.Empty && filterName != value){Modified = true;} filterName = value;}
		}
    
		[XmlElement("FILTER_TYPE")]
		public string FilterType  
		{
			get{ return filterType; }
			set{ filterType = value; }
		}

		[XmlElement("DEFAULT_CLIENTVIEW")]
		public string DefaultClientView
		{
			get{ InitializeIfLazy(); return defaultClientView; }
			set{ defaultClientView = value; }
		}

		public bool Modified
		{
			get{ return modified; }
			set
			{ 
				modified = value;
				// A true value stamps LastModified, which makes the cached description stale;
				// clearing the flag also ends the Temporary state. The event below fires on every
				// assignment, even when the value does not change.
				if (modified) lastModified = System.DateTime.Now;
				else temporary = false;
				if (ModifiedChangedEvent != null) ModifiedChangedEvent(this, EventArgs.Empty);
			}
		}

		protected string LastDescriptionRTF
		{
			get{ return lastDescriptionRTF; }
			// Storing a rendered description also stamps the time it was made;
			// GetFilterDescription compares that time with LastModified.
			set{ lastDescriptionRTF = value; lastDescriptionDateTime = System.DateTime.Now;}
		}
		public System.DateTime LastDescriptionDateTime
		{
			get{ return lastDescriptionDateTime; }
		}
		public bool Temporary
		{
			get{ return temporary; }
			set{ temporary = value; }
		}

		public System.DateTime LastModified
		{
			get { return lastModified; }
			set {lastModified = value;}
		}

		public bool IsChartBuiltOn
		{
			get { return isChartBuiltOn; }
			set { isChartBuiltOn = value; }
		}
		public bool IsFavorite
		{
			get { return isFavorite; }
			set { isFavorite = value; }
		}
		public bool IsOnDashboard
		{
			get { return isOnDashboard; }
			set { isOnDashboard = value; }
		}

		/// <summary>
		/// True when the filter selects its rows by a list of folders (a LIST condition on
		/// PROJECT_ID); FavoriteProjectTreeIDs are those folders. Neither is part of the filter's XML
		/// (the serializer would read them while it loads a lazy filter, loading it again).
		/// </summary>
		[XmlIgnore]
		public bool IndexFilter
		{
			get { return GetCondition("PROJECT_ID") != null && GetCondition("PROJECT_ID").ConditionType == "LIST"; }
		}

		[XmlIgnore]
		public ArrayList FavoriteProjectTreeIDs
		{
			get
			{
				// Returns a new list on each call, empty unless PROJECT_ID holds a LIST condition;
				// each entry is a condition's Text.
				ArrayList ids = new ArrayList();
				if (IndexFilter)
					foreach (Condition condition in GetCondition("PROJECT_ID").GetConditionList())
						ids.Add(condition.Text);
				return ids;
			}
		}

		[XmlElement("COLUMN_DEFINITION_LIST", typeof(ColumnDefinitionList))]
		public ColumnDefinitionList ColumnDefinitionList 
		{
			get{ InitializeIfLazy(); return columnDefinitionList; }
			set{ columnDefinitionList = value; }
		}

		[XmlElement("COLUMN_CONDITION_LIST", typeof(ColumnConditionList))]
		public ColumnConditionList ColumnConditionList
		{
			get{ InitializeIfLazy(); return columnConditionList; }
			set{ columnConditionList = value; }
		}

		public virtual void GetFilterDescription(ref RichTextBoxEx description)
		{
			GetFilterDescription(ref description, false, 0);
		}

		/// <summary>
		/// Renders the description built by the data layer into the box, turns its inline tags into
		/// formatting, and caches the resulting RTF. A rebuild happens when the filter was modified
		/// after the last render or a higher detail level is asked for; otherwise the cached RTF is
		/// restored. With doRaise it then calls the data layer's raise procedure. Only an exception
		/// from that call is rethrown; any other goes to the log's handler.
		/// </summary>
		public virtual void GetFilterDescription(ref RichTextBoxEx description, bool doRaise, int descDetails)
		{
			// Records the stage reached, so the catch block can tell a failure of the raise call
			// (3) from one while building the text.
			int rType = 0;
			try
			{
				Log.Instance.BeginJob("Core-00910500");
				// Example: a render at detail 1 followed by a request for detail 0, with no change
				// since, reuses the cache; a request for detail 2 rebuilds.
				if ((LastDescriptionDateTime < LastModified) || lastDescDetails < descDetails)
				{
					// The box stays hidden while its text and selection change; the finally block
					// makes it visible again, even on failure.
					description.Visible = false;
					rType = 1;
					// The text comes from the data layer for this filter's type and the XML
					// returned by ToString.
					description.Text = DataLayer.Instance.GetFilterDescription(filterType, this.ToString(), descDetails);
					rType = 2;
					Log.Instance.BeginJob("Core-00936730");
					description.SelectAll();
					// Protection is lifted for the edits and set again for the whole text at the
					// end.
					description.SelectionProtected = false;
			
					// Each tag pass scans the current text right to left, so replacing a later
					// match with its shorter inner text never shifts the index of a match still to
					// come. The indent passes run before the whole-text font reset, which changes
					// only the font, so the indents survive it and the colour and size tags after
					// it restyle only their own spans.
					MatchCollection mc = Regex.Matches(description.Text, "<ind1>(.*?)</ind1>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionIndent = 30;
						description.SelectedText = m.Groups[1].ToString();
					}	
			
					mc = Regex.Matches(description.Text, "<ind2>(.*?)</ind2>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionIndent = 60;
						description.SelectedText = m.Groups[1].ToString();
					}		

					mc = Regex.Matches(description.Text, "<ind3>(.*?)</ind3>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionIndent = 90;
						description.SelectedText = m.Groups[1].ToString();
					}
          
			
					description.SelectAll();
					description.SelectionFont = new Font("Tahoma",10,FontStyle.Regular);
                
					mc = Regex.Matches(description.Text, "<fc>(.*?)</fc>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionColor = Color.Blue;
						description.SelectionFont = new Font("Tahoma",10,FontStyle.Regular);
						description.SelectedText = m.Groups[1].ToString();
					}			

					mc = Regex.Matches(description.Text, "<fd>(.*?)</fd>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionColor = Color.Red;
						description.SelectionFont = new Font("Tahoma",10,FontStyle.Bold);
						description.SelectedText = m.Groups[1].ToString();
					}			

					mc = Regex.Matches(description.Text, "<c>(.*?)</c>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionFont = new Font("Tahoma",8,FontStyle.Regular);
						description.SelectedText = m.Groups[1].ToString();
					}
          
					mc = Regex.Matches(description.Text, "<fn>(.*?)</fn>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionColor = Color.DarkGreen;
						description.SelectionFont = new Font("Tahoma",10,FontStyle.Bold);
						description.SelectedText = m.Groups[1].ToString();
					}			

					mc = Regex.Matches(description.Text, "<err>(.*?)</err>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectionColor = Color.Indigo;
						description.SelectionFont = new Font("Tahoma",12,FontStyle.Bold);
						description.SelectedText = m.Groups[1].ToString();
					}			

					// The tagged span is first replaced by its inner text. The new selection
					// subtracts 13, the combined length of "<link>" (6) and "</link>" (7), so only
					// that inner text is marked as a link; e.g. "<link>Open</link>" is 17
					// characters at index i, and the link covers i to i+4.
					mc = Regex.Matches(description.Text, "<link>(.*?)</link>", RegexOptions.Singleline | RegexOptions.RightToLeft);
					foreach(Match m in mc)
					{
						description.Select(m.Index, m.Length);
						description.SelectedText = m.Groups[1].ToString();
						description.Select(m.Index, m.Length-13);
						description.SetSelectionLink(true);
					}

					description.SelectAll();
					description.SelectionProtected = true;
			
					// Leaves a collapsed caret near the start instead of a full-text selection.
					description.Select(1,0);
      
					// The cache is tied to the detail level just rendered; the setter also stamps
					// LastDescriptionDateTime later than LastModified.
					LastDescriptionRTF = description.Rtf;
					lastDescDetails = descDetails;	
				}
				else
				{
					description.Rtf = LastDescriptionRTF;
				}

				if (doRaise)
				{
					rType = 3;
					DataLayer.Instance.P_RAISE_DESCRIPTION_ERROR();
					rType = 4;
				}
			}
			catch (Exception ex)
			{
				description.Visible = true;
				// rType is 3 only while the raise call runs, which happens only with doRaise set,
				// so just that exception reaches the caller.
				if (rType == 3)
				{
					if (doRaise)
					{
						throw;
					}
				}
				Log.Instance.HandleException(ex);
			}
			finally
			{
				description.Visible = true;
				Log.Instance.EndJob();
			}
		
		}

		/// <summary>
		/// Returns a plain string for SCHEDULE_FILTER and for unknown types, otherwise a
		/// ComboBoxImageItem with the id, name, a per-type image index and a style string. The
		/// style joins FontStyle names: Underline when a chart is built on the filter, then
		/// Strikeout if temporary, or else Italic if modified. A charted, modified filter gets
		/// "UnderlineItalic"; s collects the matching text markers for the plain-string form.
		/// </summary>
		public object GetFilterName4Combo()
		{
			if (filterType == "SCHEDULE_FILTER") return filterName;
			
			string s = string.Empty;
			string d = string.Empty;
			if (isChartBuiltOn) {s += "G"; d += "Underline";} else {s += "_ ";}
			if (Temporary) {s += "T"; d += "Strikeout";}
			else if (Modified) {s += "*"; d += "Italic";} else {s += " ";} 
			
			switch (filterType)
			{
				case "FINANCIAL_BILL_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, 6, d);
				case "ACCOUNT_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, 5, d);
				case "NATURAL_BILL_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, 9, d);
				case "PROJECT_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, 1, d);
				case "PARTNER_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, 2, d);
				case "ITEM_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, 15, d);
				case "SCHEDULE_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, -1, d);
				case "DOCUMENT_FILTER":
					return new ComboBoxImageItem(System.Convert.ToInt64(filterId), filterName, 3, d);
				default:
					// Example: an unmodified filter without a chart gives "_  )  Name", a modified
					// one "_ *)  Name", a temporary one "_ T)  Name".
					s = s + ")  " + filterName;
					return s;
			}

		}

		/// <summary>
		/// Loads the filter's content on first use. It runs only while the content is unloaded, no
		/// load is in progress and filterId is non-zero. It fetches a fresh filter by id without
		/// adding it to the data pool and copies its id, creator, type, name, default view and both
		/// lists into this instance. Returns the loaded filter, or null when nothing was loaded.
		/// </summary>
		public virtual Filter InitializeIfLazy()
		{
			if (!isLazyInitializing && isLazyInitialized && filterId != 0)
			{
				try
				{
					// Blocks nested loads on this instance; the finally block clears it even when
					// Get throws.
					isLazyInitializing = true;
					Filter lazyInitialized = Get(filterId, false);
					filterId = lazyInitialized.filterId;
					creatorEmployeeId = lazyInitialized.creatorEmployeeId;
					filterType = lazyInitialized.filterType;
					filterName = lazyInitialized.filterName;
					defaultClientView = lazyInitialized.defaultClientView;
					// The lists are taken over by reference, so this filter and the loaded one
					// share them afterwards.
					columnDefinitionList = lazyInitialized.columnDefinitionList;
					columnConditionList = lazyInitialized.columnConditionList;
					// Only a loaded object whose runtime type is exactly Filter clears the flag;
					// for any subclass the flag stays set here.
					if (lazyInitialized.GetType().Name == "Filter")
					{
						isLazyInitialized = false;
					}
					return lazyInitialized;
				}
				finally
				{
					isLazyInitializing = false;
				}
			}
			return null;
		}

		public ColumnDefinitions GetColumnDefinitions()
		{
			InitializeIfLazy();
			return columnDefinitionList.ColumnDefinitions;
		}

		public ColumnDefinition GetColumnDefinition(string key)
		{
			InitializeIfLazy();
			return columnDefinitionList.ColumnDefinitions[key];
		}

		/// <summary>
		/// Returns null when no condition exists for the column.
		/// </summary>
		public FilterCondition GetCondition(string key)
		{
			InitializeIfLazy();
			return columnConditionList.FilterConditions[key];
		}

		public FilterConditions GetConditions()
		{
			InitializeIfLazy();
			return columnConditionList.FilterConditions;
		}
		
		/// <summary>
		/// Replaces the column's condition with a RANGE between lValue and hValue. DateTime bounds
		/// are stored as short-date strings in the database culture; other values use ToString, so
		/// a null bound throws. The old condition is removed first because the collection would
		/// otherwise keep both.
		/// </summary>
		public void SetRangeCondition(string columnName, object lValue, object hValue, string exclude)
		{
			GetConditions().Remove(columnName);
			FilterCondition newCondition = new FilterCondition();
			newCondition.Exclude = exclude;
			newCondition.ColumnName = columnName;
			newCondition.ConditionType="RANGE";
			if (lValue is DateTime)
				newCondition.LValue		= ((DateTime)lValue).ToString("d",DataPool.Instance.CalmelixDBCulture);
			else
				newCondition.LValue		= lValue.ToString();
			if (hValue is DateTime)
				newCondition.HValue		= ((DateTime)hValue).ToString("d",DataPool.Instance.CalmelixDBCulture); 
			else
				newCondition.HValue = hValue.ToString();
			GetConditions().Add(newCondition);
			Modified = true;
		}

		/// <summary>
		/// Returns the Text of each entry in the column's condition list, or an empty list when the
		/// column has no condition.
		/// </summary>
		public ArrayList GetListCondition(string columnName)
		{
			InitializeIfLazy();
			ArrayList ret = new ArrayList();
			if (GetCondition(columnName) != null)
			{
				foreach(Condition con in GetCondition(columnName).GetConditionList())
				{                                                              
					ret.Add(con.Text);
				}
			}
			return ret;
		}

		/// <summary>
		/// Drops all conditions without setting Modified or triggering the lazy load.
		/// </summary>
		public void ClearConditions()
		{
			columnConditionList = new ColumnConditionList();
		}

		/// <summary>
		/// Builds a LIST condition from parallel lists: labels[i] pairs with conditions[i], so
		/// labels needs at least as many entries as conditions. Null, DBNull and empty-string
		/// values are skipped together with their labels; e.g. [5, DBNull, "", 7] keeps 5 and 7.
		/// The old condition is removed only after the new one is built.
		/// </summary>
		public void SetListCondition(string columnName, ArrayList conditions, ArrayList labels, string exclude = "N")
		{
			FilterCondition newCondition = new FilterCondition();
			newCondition.Exclude = exclude;
			newCondition.ColumnName = columnName;
			newCondition.ConditionType="LIST";
			newCondition.LValue = string.Empty;
			newCondition.HValue = string.Empty;
			for (int i = 0; i < conditions.Count; i++)
			{
				if (conditions[i] != null && (conditions[i] != System.DBNull.Value)
					&& (conditions[i].ToString() != string.Empty))
				{
					newCondition.GetConditionList().Add(new Condition(conditions[i].ToString(), labels[i].ToString()));}
			}
			GetConditions().Remove(columnName);
			GetConditions().Add(newCondition);
			Modified = true;
		}
		
		
		/// <summary>
		/// Makes the column's condition refer to another filter by id, stored as text, with empty
		/// LValue and HValue and Exclude "N".
		/// </summary>
		public void SetFilterCondition(string columnName, int filterId)
		{
			FilterCondition newCondition = new FilterCondition();
			newCondition.Exclude = "N";
			newCondition.ColumnName = columnName;
			newCondition.ConditionType="FILTER";
			newCondition.LValue = string.Empty;
			newCondition.HValue = string.Empty;
			newCondition.FilterId = filterId.ToString();
			GetConditions().Remove(columnName);
			GetConditions().Add(newCondition);
			Modified = true;
		}


		/// <summary>
		/// Refreshes condition labels for columns of type ID. For each such column that has a
		/// condition, the DataSet named by DataSource is read from DataPool by reflection, and each
		/// condition's Text is looked up by primary key in that set's first table.
		/// </summary>
		public void MatchLabels()
		{
			PropertyInfo pi;
			DataSet ds;
			FilterCondition testCondition;
			DataRow dr;
			foreach(ColumnDefinition cd in GetColumnDefinitions().GetAllValues())
			{
				if (cd.ClientColumnType.Equals("ID"))
				{
					// DataSource must name a public instance property of DataPool that returns a
					// DataSet; otherwise pi is null or the cast fails.
					pi = typeof(DataPool).GetProperty(cd.DataSource);
					ds = (DataSet)pi.GetValue(DataPool.Instance, null);
					testCondition = GetCondition(cd.ColumnName);
					if (testCondition != null)
					{
						foreach(Condition cond in testCondition.GetConditionList())
						{
							// Rows.Find requires the table to have a primary key.
							dr = ds.Tables[0].Rows.Find(cond.Text);
							if (dr == null)
							{
								// Unmatched values get a placeholder; e.g. column PARTNER_ID with
								// text 42 gives "PARTNER_ID: 42 ?".
								cond.Label = testCondition.ColumnName + ": " + cond.Text + " ?";
							}
							else
							{
								cond.Label = dr[cd.DisplayMember].ToString();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies by writing this filter to XML and reading it back without adding it to the data
		/// pool. This relies on the runtime type's ToString returning that XML, as the base version
		/// returns null. The copy's column-definition list is still the type's shared one.
		/// </summary>
		public Filter Clone()
		{
			InitializeIfLazy();
			Filter Result = FromString(this.ToString(), this.FilterType, false);
			return Result;
		}

		public virtual string ToString()
		{
			return null;
		}


		/// <summary>
		/// Makes a copy with a negative id taken from the filter-id sequence (a next value of 12
		/// gives -12). Its name is the original name, a translated suffix and the next new-name
		/// number. The copy starts with no chart and marked modified, and is appended to its type's
		/// pool list when requested.
		/// </summary>
		public static Filter Copy(Filter fToCopy, bool AddToDataPool)
		{
			Filter Result = fToCopy.Clone();
			
			Result.filterId = -1 * DataPool.Instance.CSeq_Filter_ID_Next();


			Result.FilterName = fToCopy.FilterName + Log.Instance.GetClientMessage(" - másolata ") 
					+ DataPool.Instance.CSeq_NewFilterNameNumber_Next().ToString();
			Result.IsChartBuiltOn = false;
			Result.Modified = true;
			if (AddToDataPool)
			{
				ArrayList filters = DataPool.Instance.GetFilterArray(Result.FilterType);
				filters.Add(Result);			
			}
			return Result;
		}

		protected static XmlTextReader CreateXmlReader(string xml)
		{
			XmlTextReader reader = new XmlTextReader(new StringReader(xml));
			// With no resolver, the reader resolves no external resources such as DTDs or external
			// entities.
			reader.XmlResolver = null;
			return reader;
		}

		/// <summary>
		/// Builds a filter of the subclass named by filterType, which must be one of the eight
		/// listed types; for any other type Result stays null and the default-view code below
		/// throws. Empty XML yields an unloaded shell with filterId 0. The first deserialization of
		/// a type stores its column-definition list in that subclass's static
		/// CommonColumnDefinitionList. Later ones strip that node from the XML and reuse the stored
		/// list, so those filters share one list instance and a change to it shows in all of them.
		/// </summary>
		protected static Filter FromString(string filter, string filterType, bool AddToDataPool)
		{
			Filter Result = null;
			ArrayList Views = null;
			// Used only while a type's shared column-definition list is still unset; the other
			// branch reads a new reader over the stripped XML.
			XmlTextReader xmlReader = CreateXmlReader(filter);
			switch (filterType)
			{
				case "FINANCIAL_BILL_FILTER":
					// Each case below follows this pattern with its own subclass and client view
					// type; the instance created first is replaced by the deserialized one.
					if (filter != string.Empty)
					{
						Result = new FinancialFilter();
						if (FinancialFilter.CommonColumnDefinitionList == null)
						{
							Result = FinancialFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							FinancialFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = FinancialFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = FinancialFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new FinancialFilter();
						Result.isLazyInitialized = true;
					}
					// The view list feeds the default-view mapping after the switch;
					// ACCOUNT_FILTER uses the Financial views as well.
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Financial);
					break;
				case "ACCOUNT_FILTER":
					if (filter != string.Empty)
					{
						Result = new AccountFilter();
						if (AccountFilter.CommonColumnDefinitionList == null)
						{
							Result = AccountFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							AccountFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = AccountFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = AccountFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new AccountFilter();
						Result.isLazyInitialized = true;
					}
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Financial);
					break;
				case "NATURAL_BILL_FILTER":
					if (filter != string.Empty)
					{
						Result = new VariableFilter();
						if (VariableFilter.CommonColumnDefinitionList == null)
						{
							Result = VariableFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							VariableFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = VariableFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = VariableFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new VariableFilter();
						Result.isLazyInitialized = true;
					}
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Variable);
					break;
				case "PROJECT_FILTER":
					if (filter != string.Empty)
					{
						Result = new ProjectFilter();
						if (ProjectFilter.CommonColumnDefinitionList == null)
						{
							Result = ProjectFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							ProjectFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = ProjectFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = ProjectFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new ProjectFilter();
						Result.isLazyInitialized = true;
					}
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Project);
					break;
				case "PARTNER_FILTER":
					if (filter != string.Empty)
					{
						Result = new PartnerFilter();
						if (PartnerFilter.CommonColumnDefinitionList == null)
						{
							Result = PartnerFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							PartnerFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = PartnerFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = PartnerFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new PartnerFilter();
						Result.isLazyInitialized = true;
					}
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Partner);
					break;
				case "ITEM_FILTER":
					if (filter != string.Empty)
					{
						Result = new ItemFilter();
						if (ItemFilter.CommonColumnDefinitionList == null)
						{
							Result = ItemFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							ItemFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = ItemFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = ItemFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new ItemFilter();
						Result.isLazyInitialized = true;
					}
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Item);
					break;
				case "SCHEDULE_FILTER":
					if (filter != string.Empty)
					{
						Result = new ServicesFilter();
						if (ServicesFilter.CommonColumnDefinitionList == null)
						{
							Result = ServicesFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							ServicesFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = ServicesFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = ServicesFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new ServicesFilter();
						Result.isLazyInitialized = true;
					}
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Schedule);
					break;
				case "DOCUMENT_FILTER":
					if (filter != string.Empty)
					{
						Result = new DocumentFilter();
						if (DocumentFilter.CommonColumnDefinitionList == null)
						{
							Result = DocumentFilter.Deserialize(xmlReader);
							Result.isLazyInitialized = false;
							DocumentFilter.CommonColumnDefinitionList = Result.ColumnDefinitionList;
						}
						else
						{
							string filterWithoutColumnNode = DeleteNodeFromString(filter, "COLUMN_DEFINITION_LIST");
							Result = DocumentFilter.Deserialize(CreateXmlReader(filterWithoutColumnNode));
							Result.isLazyInitialized = false;
							Result.ColumnDefinitionList = DocumentFilter.CommonColumnDefinitionList;
						}
					}
					else
					{
						Result = new DocumentFilter();
						Result.isLazyInitialized = true;
					}
					Views = ClientViews.Instance.GetClientViews(ClientViewType.Document);
					break;
			}
			// A shell, or XML without a default view, gets the first view's translated name, so
			// Views must not be empty. Reading DefaultClientView on a shell loads nothing because
			// its filterId is still 0.
			if (Result.DefaultClientView == string.Empty)
			{
				Result.DefaultClientView = ((ClientView)Views[0]).TranslatedName;
			}
			else
			{
				// A stored internal view name is switched to its translated name; a value already
				// equal to a translated name, or matching neither, is kept.
				foreach(ClientView cw in Views)
				{
					if (Result.DefaultClientView == cw.Name)
					{
						Result.DefaultClientView = cw.TranslatedName;
						break;
					}
					else if (Result.DefaultClientView == cw.TranslatedName)
					{
						break;
					}
				}
			}

			if (AddToDataPool)
			{
				ArrayList filters = DataPool.Instance.GetFilterArray(filterType);
				filters.Add(Result);
			}
					
			return Result;
		}

		/// <summary>
		/// Fetches the stored XML and its type for the id from the data layer, then builds the
		/// filter through FromString.
		/// </summary>
		public static Filter Get(object filterID, bool AddToDataPool)
		{
			object fType = string.Empty;
			string fXML  = DataLayer.Instance.F_GET_FILTER_XML(filterID, out fType);
			return FromString(fXML, fType.ToString(), AddToDataPool);
		}

		/// <summary>
		/// Builds a filter from the data layer's template for the type. ACCOUNT_FILTER and
		/// DOCUMENT_FILTER get a specific translated default view, overriding the one FromString
		/// chose. The filter then gets a negative id from the filter-id sequence and a generated
		/// translated name, and is marked modified. With AddToDataPool it is added in FromString,
		/// before the id and name are assigned.
		/// </summary>
		public static Filter New(string filterType, bool AddToDataPool)
		{
			string filter = DataLayer.Instance.CreateFilter(filterType);
			Filter Result = FromString(filter, filterType, AddToDataPool);
			switch (filterType)
			{
				case "FINANCIAL_BILL_FILTER":
					break;
				case "ACCOUNT_FILTER":
					Result.DefaultClientView = Log.Instance.GetClientMessage("Entry Simple");
					break;
				case "NATURAL_BILL_FILTER":
					break;
				case "PROJECT_FILTER":
					break;
				case "PARTNER_FILTER":
					break;
				case "ITEM_FILTER":
					break;
				case "SCHEDULE_FILTER":
					break;
				case "DOCUMENT_FILTER":
					Result.DefaultClientView = Log.Instance.GetClientMessage("Rövid");
					break;
				default:
					break;			
			}
			Result.filterId = -1 * DataPool.Instance.CSeq_Filter_ID_Next();
			Result.FilterName = Log.Instance.GetClientMessage("Új szűrő - ") + DataPool.Instance.CSeq_NewFilterNameNumber_Next().ToString();
			Result.Modified = true;
			return Result;
		}

		/// <summary>
		/// Builds a filter from stored column values. The fields are assigned directly, so the
		/// FilterName setter is bypassed and Modified stays as FromString left it. Each flag is
		/// true only for exactly "Y". With empty XML the result is a shell, and setting filterId
		/// here lets its first lazy-aware access load it.
		/// </summary>
		public static Filter New(object _filterID, string _filterType, string _filterXML, string FILTER_NAME, string IS_CHART_BUILT_ON, string FILTER_FAVORITE, string FILTER_ONDASHBOARD, bool AddToDataPool)
		{
			Filter Result = FromString(_filterXML, _filterType, AddToDataPool);
			Result.filterId = System.Convert.ToInt32(_filterID);
			Result.filterType = _filterType;
			Result.filterName = FILTER_NAME;
			Result.isChartBuiltOn = (IS_CHART_BUILT_ON == "Y"?true:false);
			Result.isFavorite = (FILTER_FAVORITE == "Y"?true:false);
			Result.isOnDashboard = (FILTER_ONDASHBOARD == "Y"?true:false);
			return Result;
		}

		/// <summary>
		/// Removes each COLUMN_DEFINITION_LIST element, tags and contents, from the XML text, so
		/// deserialization leaves ColumnDefinitionList at its default until the shared list is
		/// assigned.
		/// </summary>
		protected static string DeleteNodeFromString(string filterXml, string nodeName)
		{
			nodeName = "COLUMN_DEFINITION_LIST";
			string theStringToSearch = filterXml;
			MatchCollection mc = Regex.Matches(theStringToSearch, "<" + nodeName + ">(.*?)</" + nodeName + ">", RegexOptions.Singleline | RegexOptions.RightToLeft);
			foreach(Match m in mc)
			{
				// Matches come right to left, so each removal leaves the indexes of the earlier
				// matches valid; all matches were found in the unmodified copy.
				filterXml = filterXml.Remove(m.Index, m.Length);
			}
			return filterXml;
		}
	}
}
