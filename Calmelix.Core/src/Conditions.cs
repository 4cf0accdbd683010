/*
 * Wraps an ArrayList of Condition objects so XmlSerializer can read and write them as repeated
 * TEXT_TY elements.
 */
namespace Calmelix.Core
{
	using System.Collections;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	public class Conditions
	{
		#region Declarations

		private System.Collections.ArrayList conditionsList = new System.Collections.ArrayList();
		#endregion

		#region Constructor

		public Conditions()
		{
			
		}

		~Conditions()
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Assigns and retrieves the TEXT_TY child elements.
		/// </summary>
		[XmlElement("TEXT_TY",typeof(Condition))]
		public System.Collections.ArrayList ConditionsList
		{
			get
			{
				return conditionsList;
			}
			set
			{				
				// Replaces the whole list; the old list is dropped, not merged.
				conditionsList = value;
			}
		}
		#endregion
	}
}
