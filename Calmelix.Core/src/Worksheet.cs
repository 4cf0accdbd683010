/*
 * A named worksheet for XmlSerializer: non-null command elements, with name and last column as
 * attributes.
 */
using System.Xml.Serialization;


namespace Calmelix.Core
{
    public class Worksheet
    {
        [XmlArrayItem("command", IsNullable = false)]
        public Command[] commands;

        [XmlAttribute()]
        public string name;

        [XmlAttribute(DataType = "positiveInteger")]
        public string lastcolumn;
    }
}
