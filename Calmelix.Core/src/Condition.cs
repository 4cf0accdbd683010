/*
 * Pairs a text with a label, filled either through the two-argument constructor or by
 * XmlSerializer, which maps Text to a TEXT element.
 */
namespace Calmelix.Core
{
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	/// <summary>
	/// Summary description for Condition.
	/// </summary>
	public class Condition
	{
		#region Declarations

		private string text;
		private string label;

		#endregion

		#region Constructor

		public Condition()
		{
			
		}

		/// <summary>
		/// Stores both arguments as given, including null.
		/// </summary>
		public Condition(string text,string label)
		{
			this.text = text;
			this.label = label;

		}

		~Condition()
		{
		}

		#endregion

		#region Public Properties

		[XmlElement("TEXT")]
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}

		/// <summary>
		/// With no XmlElement attribute, XmlSerializer writes this property under the element name
		/// Label.
		/// </summary>
		public string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}

		#endregion

	}
}
