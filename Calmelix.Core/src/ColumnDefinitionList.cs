using System.Xml.Serialization;
namespace Calmelix.Core
{
    /// <summary>
    ///  This class is used to hold a strongly type list of ColumnDefinition
    /// </summary>
    public class ColumnDefinitionList
    {
        private ColumnDefinitions columnDefinitions = new ColumnDefinitions();

        public ColumnDefinitionList()
        {
        }

        ~ColumnDefinitionList()
        {
        }

        /// <summary>
        /// Each item is written as a FILTER_COLUMN_DEFINITION_TY element directly inside this one,
        /// with no wrapper, so renaming it stops existing XML from reading back.
        /// </summary>
        [XmlElement("FILTER_COLUMN_DEFINITION_TY", typeof(ColumnDefinition))]
        public ColumnDefinitions ColumnDefinitions
        {
            get
            {
                return columnDefinitions;
            }
            set
            {
                columnDefinitions = value;
            }
        }
    }
}
