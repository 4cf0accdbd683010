/*
 * Describes one grid column as read from XML attributes. It holds the data field it binds to, its
 * title, and its data type name. It also holds layout values: width, group level, visible index,
 * and control type with a format specifier. Behaviour flags cover visibility, read-only, sorting,
 * grouping and summing. Setting Title also stores a translated copy, looked up with
 * Log.Instance.GetClientMessage. ClientView.GenerateDataTableSchema reads FieldName and DataType
 * to build typed DataTable columns.
 */
using System.Xml.Serialization;

namespace Calmelix.Core
{
	/// <summary>
	/// Summary description for ColumnInfo.
	/// </summary>
	public class ColumnInfo
	{		
		private string fieldName = string.Empty;
		private string associatedFieldName = string.Empty;		
		private string title = string.Empty;
		/// <summary>
		/// Has no setter. It changes only through the Title setter, including when the full
		/// constructor sets Title.
		/// </summary>
		private string translatedtitle = string.Empty;
		/// <summary>
		/// A type name resolved later with Type.GetType, for example "System.Int32".
		/// </summary>
		private string dataType = string.Empty;
		private int width = 0;
		private int groupByLevel = 0;
		private int visibleIndex = 0;
		private string controlType = string.Empty;
		private string formatSpecifier = string.Empty;		
		/// <summary>
		/// Columns start visible; every other flag starts false.
		/// </summary>
		private bool visible = true;
		private bool readOnly = false;
		private bool canBeSorted = false;
		private bool canBeGrouped = false;
		private bool canBeSummed = false;

		public ColumnInfo()
		{
		}

		/// <summary>
		/// Note the parameter order: readOnly comes before visible, unlike the field order.
		/// Positional callers must match this signature.
		/// </summary>
		public ColumnInfo(string fieldName, string associatedFieldName, string title, string dataType, int width, int groupByLevel, int visibleIndex, string controlType, string formatSpecifier, bool readOnly, bool visible, bool canBeSorted, bool canBeGrouped, bool canBeSummed)
		{
			this.fieldName = fieldName;
			this.associatedFieldName = associatedFieldName;
			// Assigned through the property rather than the field, so the translated title is
			// filled in at construction too.
			this.Title = title;
			this.dataType = dataType;
			this.width = width;
			this.groupByLevel = groupByLevel;
			this.visibleIndex = visibleIndex;
			this.controlType = controlType;
			this.formatSpecifier = formatSpecifier;			
			this.visible = visible;
			this.readOnly = readOnly;
			this.canBeSorted = canBeSorted;
			this.canBeGrouped = canBeGrouped;
			this.canBeSummed = canBeSummed;
		}


		// FieldName
		[XmlAttribute("fieldname")]
		public string FieldName
		{
			get { return fieldName; }
			set { fieldName = value; }
		}

		// AssociatedFieldName
		[XmlAttribute("associatedfieldname")]
		public string AssociatedFieldName
		{
			get { return associatedFieldName; }
			set { associatedFieldName = value; }
		}

		// TranslatedTitle
		public string TranslatedTitle
		{
			get { return translatedtitle;}			
		}

		// Title
		[XmlAttribute("title")]
		public string Title
		{
			get { return title; }
			set 
			{ 
				title = value;
				translatedtitle = Calmelix.Core.Log.Instance.GetClientMessage(title);
			}
		}

		// DataType
		[XmlAttribute("datatype")]
		public string DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}

		// VisibleIndex
		[XmlAttribute("visibleindex")]
		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = value; }
		}

		// GroupByLevel
		[XmlAttribute("groupbylevel")]
		public int GroupByLevel
		{
			get { return groupByLevel; }
			set { groupByLevel = value; }
		}

		// Width
		[XmlAttribute("width")]
		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		// ControlType
		[XmlAttribute("controltype")]
		public string ControlType
		{
			get { return controlType; }
			set { controlType = value; }
		}

		// FormatSpecifier
		[XmlAttribute("formatspecifier")]
		public string FormatSpecifier
		{
			get { return formatSpecifier; }
			set { formatSpecifier = value; }
		}

		// Visible
		[XmlAttribute("visible")]
		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		// ReadOnly
		[XmlAttribute("readonly")]
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		// CanBeSorted
		[XmlAttribute("canbesorted")]
		public bool CanBeSorted
		{
			get { return canBeSorted; }
			set { canBeSorted = value; }
		}

		// CanBeGrouped
		[XmlAttribute("canbegrouped")]
		public bool CanBeGrouped
		{
			get { return canBeGrouped; }
			set { canBeGrouped = value; }
		}

		// CanBeSummed
		[XmlAttribute("canbesummed")]
		public bool CanBeSummed
		{
			get { return canBeSummed; }
			set { canBeSummed = value; }
		}
	}
}
