/*
 * Holds one column's settings as plain strings that XmlSerializer reads and writes as upper-case
 * elements such as COLUMN_NAME and CLIENT_EDITOR_TYPE. Every field starts as an empty string, so a
 * new instance, or one read from XML that lacks an element, returns "" rather than null. Yes/no
 * settings such as visibility are kept as text too, and nothing here parses or checks any value.
 */
namespace Calmelix.Core
{
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	/// <summary>
	/// Summary description for ColumnDefinition.
	/// </summary>
	public class ColumnDefinition
	{
		#region Declarations
		
		/// <summary>
		/// The empty-string start values matter because XmlSerializer calls no setter for a missing
		/// element, so the default is what callers see.
		/// </summary>
		private string columnName=string.Empty;
		private string clientColumnName=string.Empty;
		private string clientColumnType=string.Empty;
		private string clientEditorType=string.Empty;
		private string dataSource=string.Empty;
		private string displayMember=string.Empty;
		private string valueMember=string.Empty;
		/// <summary>
		/// IsVisible and IsVirtual hold whatever text the XML gives; turning them into flags is
		/// left to the code that reads them.
		/// </summary>
		private string isVisible=string.Empty;
		private string isVirtual=string.Empty;

		#endregion

		#region Constructor

		public ColumnDefinition()
		{
			
		}

		~ColumnDefinition()
		{
		}

		#endregion

		#region Public Properties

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

		[XmlElement("CLIENT_COLUMN_NAME")]
		public string ClientColumnName
		{
			get
			{
				return clientColumnName;
			}
			set
			{
				clientColumnName = value;
			}
		}

		[XmlElement("CLIENT_COLUMN_TYPE")]
		public string ClientColumnType
		{
			get
			{
				return clientColumnType;
			}
			set
			{
				clientColumnType = value;
			}
		}


		[XmlElement("CLIENT_EDITOR_TYPE")]
		public string ClientEditorType
		{
			get
			{
				return clientEditorType;
			}
			set
			{
				clientEditorType = value;
			}
		}

		[XmlElement("DATASOURCE")]
		public string DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				dataSource = value;
			}
		}

		[XmlElement("DISPLAYMEMBER")]
		public string DisplayMember
		{
			get
			{
				return displayMember;
			}
			set
			{
				displayMember = value;
			}
		} 
		    
		[XmlElement("VALUEMEMBER")]
		public string ValueMember
		{
			get
			{
				return valueMember;
			}
			set
			{
				valueMember = value;
			}
		}


		[XmlElement("IS_VISIBLE")]
		public string IsVisible
		{
			get
			{
				return isVisible;
			}
			set
			{
				isVisible = value;
			}
		}
	
		[XmlElement("IS_VIRTUAL")]
		public string IsVirtual
		{
			get
			{
				return isVirtual;
			}
			set
			{
				isVirtual = value;
			}
		}

		#endregion
	}
}
