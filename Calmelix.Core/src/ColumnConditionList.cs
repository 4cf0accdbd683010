using System.Xml.Serialization;
namespace Calmelix.Core
{
    /// <summary>
    ///  This class is used to hold a strongly type list of FilterCondition
    /// </summary>
    public class ColumnConditionList
    {
        private FilterConditions filterConditions = new FilterConditions();

        public ColumnConditionList()
        {
        }

        ~ColumnConditionList()
        {
        }

        /// <summary>
        /// Items are written as repeated FILTER_CONDITION_TY elements with no wrapper, and the name
        /// must match the database filter type.
        /// </summary>
        [XmlElement("FILTER_CONDITION_TY", typeof(FilterCondition))]
        public FilterConditions FilterConditions
        {
            get
            {
                return filterConditions;
            }
            set
            {
                filterConditions = value;
            }
        }
    }
}
