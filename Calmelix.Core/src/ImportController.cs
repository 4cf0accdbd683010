/*
 * Maps a "settings" XML document holding worksheet entries to and from this class with
 * XmlSerializer. Load reads from a file path, Deserialize reads from a caller's reader, Save
 * writes indented UTF-8 to a file, and ToString returns compact XML text.
 */
namespace Calmelix.Core
{
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    [XmlRoot("settings",Namespace="",IsNullable=false)]
    public class ImportController
    {
        /// <summary>
        /// Entries are written as "worksheet" elements inside a wrapper element named after the
        /// field.
        /// </summary>
        [XmlArrayItem("worksheet",IsNullable=false)]
        public Worksheet[] worksheets;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to build instances.
        /// </summary>
        public ImportController() { }
        ~ImportController() { }

        public static ImportController Load(string path)
        {
            XmlTextReader textReader = new XmlTextReader(new FileStream(path, FileMode.Open));
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            textReader.XmlResolver = null;
            XmlReader reader = textReader;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
                return (ImportController)serializer.Deserialize(reader);
            }
            finally
            {
                // Runs even when deserialization throws, so the opened file is released.
                reader.Close();
            }
        }

        public static ImportController Deserialize(XmlTextReader reader)
        {
            if (reader != null)
            {
                // A null reader skips this step and is passed on unchanged.
                reader.XmlResolver = null;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
            return (ImportController)serializer.Deserialize(reader);
        }

        public void Save(string path)
        {
            XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
            // Empty namespaces keep the xsi and xsd declarations off the root element.
            serializer.Serialize(writer, this, new XmlSerializerNamespaces());
            writer.Flush();
            writer.Close();
        }

        public string ToString()
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            writer.Formatting = Formatting.None;
            XmlSerializer serializer = new XmlSerializer(typeof(ImportController));
            serializer.Serialize(writer, this, new XmlSerializerNamespaces());
            writer.Flush();
            writer.Close();
            return sw.ToString();
        }
    }
}
