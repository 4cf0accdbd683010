/*
 * Maps an XML document, with a clientinfos root, a version attribute and repeated clientinfo
 * elements, onto one object, reading and writing it through one shared XmlSerializer. Because the
 * constructor assigns Instance, every object the serializer builds while loading replaces it, so
 * Instance returns the most recently created or loaded one.
 */
namespace Calmelix.Core
{
  using System;
  using System.IO;
  using System.Xml;
  using System.Xml.Serialization;

  [XmlRoot("clientinfos")]
  public class ClientInfos
  {
    static ClientInfos instance;
    static XmlSerializer serializer = new XmlSerializer(typeof(ClientInfos));
    /// <summary>
    /// Stays "0" when the loaded XML has no version attribute.
    /// </summary>
    string version = "0";
    ClientInfoCollection clientInfoCollection = new ClientInfoCollection();

    #region Constructors

    public ClientInfos()
    {
      instance = this;
    }

    #endregion

    #region Destructors

    ~ClientInfos()
    {
      // Nothing to do.
    }

    #endregion
	
	#region Static properties

    public static ClientInfos Instance
    {
      get
      {
        return instance;
      }
	  // Only null is accepted and any other value throws, so callers can reset Instance but must
	  // construct or load an object to set it.
	  set
	  {
	    if (value != null)
		{
		  throw new Exception();
		}
		else
		{
		  instance = null;
		}
	  }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Items appear as repeated clientinfo elements directly under the root with no wrapper, and
    /// loading fills the existing collection through this getter.
    /// </summary>
    [XmlElement("clientinfo", typeof(ClientInfo))]
    public ClientInfoCollection ClientInfoCollection
    {
      get
      {
        return this.clientInfoCollection;
      }
    }

    [XmlAttribute("version")]
    public string Version
    {
      get
      {
        return this.version;
      }
      set
      {
        this.version = value;
      }
    }

    #endregion

    #region Methods

    public static ClientInfos Load(string path)
    {
      using (FileStream stream = new FileStream(path, FileMode.Open))
      {
        XmlTextReader reader = new XmlTextReader(stream);
        // A null resolver leaves external references in the document unresolved.
        reader.XmlResolver = null;

        return (ClientInfos)ClientInfos.serializer.Deserialize(reader);
      }
    }

    public static ClientInfos Deserialize(XmlTextReader reader)
    {
      ClientInfos cfgInfo = (ClientInfos)ClientInfos.serializer.Deserialize(reader);
      
      return cfgInfo;
    }

    public void Save(string path)
    {
      XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
      writer.Formatting = Formatting.Indented;

      // The empty namespace set drops the xsi and xsd declarations from the root element.
      ClientInfos.serializer.Serialize(writer, this, new XmlSerializerNamespaces());
      writer.Flush();
      writer.Close();
    }

    public string ToString()
    {
      System.IO.StringWriter stringWriter = new System.IO.StringWriter();
      XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

      xmlWriter.Formatting = Formatting.None;
      ClientInfos.serializer.Serialize(xmlWriter, this, new XmlSerializerNamespaces());
      xmlWriter.Flush();
      xmlWriter.Close();

      return stringWriter.ToString();
    }
    
    #endregion
  }
}
