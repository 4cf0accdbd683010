using System.Xml.Serialization;
using System.Collections.Specialized;

namespace Calmelix.Core
{
	#region class ClientInfo
	/// <summary>
	/// Représente l'information d'un client
	/// </summary>
	public class ClientInfo
	{
		#region constructeurs
		/// <summary>
		/// Constructeur
		/// </summary>
		public ClientInfo(){}

		/// <summary>
		/// Constructeur avec initialisation des paramètres.
		/// </summary>
		/// <param name="name"></param>Le nom du client
		/// <param name="datasource"></param>Le nom de la source de données
		/// <param name="select"></param>Définition pour select
		/// <param name="insert"></param>Définition pour insert
		/// <param name="delete"></param>Définition pour delete
		/// <param name="update"></param>Définition pour update
		/// <param name="where"></param>Définition pour le where
		/// <param name="orderby"></param>Définition pour le orderby
		/// <param name="export"></param>Définition de l'export
		public ClientInfo(string name, string datasource, string select,
			string insert, string delete, string update, string where, string orderby, string export)
		{
			this.name=name;
			this.datasource=datasource;
			this.select=select;
			this.insert=insert;
			this.delete=delete;
			this.update=update;
			this.where=where;
			this.orderby=orderby;
			this.export=export;
		}
		#endregion constructeurs

		#region déclarations
		/// <summary>
		/// Every field starts as an empty string, never null, for instances built with the
		/// parameterless constructor, such as by XmlSerializer.
		/// </summary>
		private string name=string.Empty;
		private string datasource=string.Empty;
		private string select=string.Empty;
		private string insert=string.Empty;
		private string delete=string.Empty;
		private string update=string.Empty;
		private string where=string.Empty;
		private string orderby=string.Empty;
		private string export=string.Empty;
		#endregion déclarations

		#region propriétés
		/// <summary>
		/// Each property maps to an XML attribute with a lowercase name. Renaming an attribute
		/// breaks existing XML files.
		/// </summary>
		[XmlAttribute("name")]
		public string Name
		{
			get {return this.name;}
			set {this.name=value;}
		}

		[XmlAttribute("datasource")]
		public string DataSource
		{
			get {return this.datasource;}
			set {this.datasource=value;}
		}

		[XmlAttribute("select")]
		public string Select
		{
			get {return this.select;}
			set {this.select=value;}
		}

		[XmlAttribute("insert")]
		public string Insert
		{
			get {return this.insert;}
			set {this.insert=value;}
		}

		[XmlAttribute("delete")]
		public string Delete
		{
			get {return this.delete;}
			set {this.delete=value;}
		}

		[XmlAttribute("update")]
		public string Update
		{
			get {return this.update;}
			set {this.update=value;}
		}

		[XmlAttribute("where")]
		public string Where
		{
			get {return this.where;}
			set {this.where=value;}
		}

		[XmlAttribute("orderby")]
		public string OrderBy
		{
			get {return this.orderby;}
			set {this.orderby=value;}
		}

		[XmlAttribute("export")]
		public string Export
		{
			get {return this.export;}
			set {this.export=value;}
		}
		#endregion
	}
	#endregion

	#region class ClientInfoCollection
	/// <summary>
	/// Représente une collection de ClientInfo.
	/// </summary>
	public class ClientInfoCollection : NameObjectCollectionBase
	{
		#region constructeurs
		/// <summary>
		/// Constructeur.
		/// </summary>
		public ClientInfoCollection(){}
		#endregion constructeurs

		#region méthodes d'accès
		/// <summary>
		/// Accesseur [index].
		/// </summary>
		public ClientInfo this[int index]
		{
			// A cast fails if a non-ClientInfo object is stored. An out-of-range index throws.
			get {return (ClientInfo)base.BaseGet(index);}
		}
		/// <summary>
		/// Accesseur [key].
		/// </summary>
		public ClientInfo this[string key]
		{
			// An unknown key returns null. NameObjectCollectionBase compares keys
			// case-insensitively by default.
			get {return (ClientInfo)base.BaseGet(key);}
		}
		#endregion méthodes d'accès

		/// <summary>
		/// Ajoute un ClientInfo à la collection.
		/// </summary>
		/// <param name="ClientInfo">Un ClientInfo.</param>
		public void Add(ClientInfo ClientInfo)
		{
			// Name is the key. A duplicate name adds a second entry, and the key indexer returns
			// only the first one. A null ClientInfo throws.
			base.BaseAdd(ClientInfo.Name, ClientInfo);
		}
	}
	#endregion
}
