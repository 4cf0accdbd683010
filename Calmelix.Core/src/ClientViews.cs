/*
 * Keeps a process-wide list of client view entries that is loaded from XML with an XmlSerializer
 * and can be written back to XML. The constructor makes each new object the shared instance, so a
 * load replaces the current instance. While Deserialize runs, a static flag makes Instance,
 * GetClientViews and ToString poll every 100 ms until the load ends. If the load throws, the
 * previous instance is put back.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using Calmelix.Core;
using Calmelix.Log;

namespace Calmelix.Core {
    [XmlRoot("clientviews")]
    public class ClientViews {

        private ClientViewCollection clientViewCollection = new ClientViewCollection();
        private string version = "0";
        /// <summary>
        /// Set by the constructor and read through Instance.
        /// </summary>
        private static ClientViews instance;

        /// <summary>
        /// Static flag shared by all readers, which poll it before touching the data.
        /// </summary>
        private static bool isSerializing = false;

        private static System.Xml.XmlTextReader reader;

        private static System.Xml.Serialization.XmlSerializer serializer;

        public static ClientViews Instance {
            get {
                while (isSerializing) {
                    Thread.Sleep(100);
                }

                return instance;
            }

            set {
                // The setter accepts only null, which clears the instance; any other value throws.
                if (value != null)
                    throw new Exception();
                else
                    instance = null;
            }
        }


        /// <summary>
        /// With XmlElement on a collection, each entry is a clientview element directly under the
        /// root, with no wrapper element.
        /// </summary>
        [XmlElement("clientview", typeof(ClientView))]
        public ClientViewCollection ClientViewCollection {
            get {
                return this.clientViewCollection;
            }
        }

        [XmlAttribute("version")]
        public string Version {
            get {
                return this.version;
            }

            set {
                this.version = value;
            }
        }

        // create the Serializer
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if (serializer == null) {
                    // Built once on first use and reused, since building an XmlSerializer for a
                    // type is costly.
                    serializer = new XmlSerializer(typeof(ClientViews));
                }
                return serializer;
            }
        }

        public ClientViews() {
            // The XmlSerializer builds the root object through this constructor, so a successful
            // Deserialize leaves the new object in instance.
            instance = this;
        }

        ~ClientViews() {
        }

        public static void Deserialize(XmlTextReader _reader) {
            ClientViews.isSerializing = true;
            // Kept so that a failed read can restore it in the catch block.
            ClientViews previous = instance;
            try {
                ClientViews.reader = _reader;
                // Client messages are loaded before the XML is parsed.
                DataPool.Instance.LoadClientMessages();
                // The worker runs directly on the calling thread, so the method returns only after
                // parsing ends.
                serializerThread_DoWork(null, new DoWorkEventArgs(null));
            } catch {
                instance = previous;
                throw;
            } finally {
                ClientViews.isSerializing = false;
            }
        }

        private static void serializerThread_DoWork(object sender, DoWorkEventArgs e) {
            // The return value is not used; the new object is reached through instance, set by the
            // constructor.
            Serializer.Deserialize(ClientViews.reader);
            ClientViews.isSerializing = false;
        }

        public ArrayList GetClientViews(ClientViewType clientViewType) {
            while (isSerializing) {
                Thread.Sleep(100);
            }

            ArrayList views = new ArrayList();
            // Filters the current Instance rather than this object; if no entry matches, the list
            // is empty.
            for (int i = 0; i < ClientViews.Instance.ClientViewCollection.Count; i++)
                if (ClientViews.Instance.ClientViewCollection[i].ClientViewType == clientViewType)
                    views.Add(ClientViews.Instance.ClientViewCollection[i]);

            return views;
        }

        public string ToString() {
            while (isSerializing) {
                Thread.Sleep(100);
            }

            StringWriter strWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(strWriter);
            xmlWriter.Formatting = Formatting.None;
            // Empty namespaces leave out the xmlns declarations, and Formatting.None puts the
            // output on one line.
            Serializer.Serialize((XmlWriter)xmlWriter, this, new XmlSerializerNamespaces());
            xmlWriter.Flush();
            xmlWriter.Close();
            return strWriter.ToString();
        }
    }
}
