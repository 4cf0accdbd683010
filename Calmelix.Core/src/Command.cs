/*
 * One SQL command with first and last row numbers stored as XML positive-integer attributes.
 */
using System.Xml.Serialization;

namespace Calmelix.Core
{
    public class Command
    {
        // Sql
        public string sql;

        [XmlAttribute(DataType = "positiveInteger")]
        public string firstrow;

        [XmlAttribute(DataType = "positiveInteger")]
        public string lastrow;
    }
}
