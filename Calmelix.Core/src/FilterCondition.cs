/*
 * Describes one filter on a column: an exclude setting, a condition type, low and high values, a
 * filter id, and a nested list of Condition items under LIST_CONDITION. All are strings that
 * XmlSerializer fills, and unlike ColumnDefinition the string fields start as null.
 */
namespace Calmelix.Core
{
	using System.Collections;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	/// <summary>
	/// Summary description for FilterCondition.
	/// </summary>
	public class FilterCondition
	{
		#region Declarations

		private string exclude;
		private string columnName;
		private string conditionType;
		private string lvalue;
		private string hvalue;
		private string filterId;
		/// <summary>
		/// Starts with an empty Conditions, so GetConditionList returns a list even before any XML
		/// is read.
		/// </summary>
		private Conditions conditions=new Conditions();

		#endregion

		#region Constructor

		public FilterCondition()
		{
			
		}

		~FilterCondition()
		{
		}

		#endregion

		#region Public Properties

		[XmlElement("EXCLUDE")]
		public string Exclude
		{
			get
			{
				return exclude;
			}
			set
			{
				exclude = value;
			}
		}

		[XmlElement("COLUMN_NAME")]
		public string ColumnName
		{
			get
			{
				return columnName;
			}
			set
			{
				columnName = value;
			}
		}

		[XmlElement("CONDITION_TYPE")]
		public string ConditionType
		{
			get
			{
				return conditionType;
			}
			set
			{
				conditionType = value;
			}
		}


		[XmlElement("L_VALUE")]
		public string LValue
		{
			get
			{
				return lvalue;
			}
			set
			{
				lvalue = value;
			}
		}

		[XmlElement("H_VALUE")]
		public string HValue
		{
			get
			{
				return hvalue;
			}
			set
			{
				hvalue = value;
			}
		} 
		    
		
		[XmlElement("LIST_CONDITION",typeof(Conditions))]
		public Conditions Conditions
		{
			get
			{
				return conditions;
			}
			set
			{				
				conditions = value;
			}
		}
		
		[XmlElement("FILTER_ID")]
		public string FilterId
		{
			get
			{
				return filterId;
			}
			set
			{
				filterId = value;
			}
		}

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Returns the live ArrayList held by Conditions, so items added to it change this filter.
		/// If Conditions has been set to null, this throws a NullReferenceException.
		/// </summary>
		public ArrayList GetConditionList()
		{
			return this.Conditions.ConditionsList;
		}
		
		#endregion
	}
}
