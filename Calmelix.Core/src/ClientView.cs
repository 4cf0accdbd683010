/*
 * Holds one client view definition read from XML attributes, along with the column definitions
 * nested under it. Setting Name or Item also stores a translated copy, looked up with
 * Log.Instance.GetClientMessage. Setting Type maps the string code to a ClientViewType value. A
 * CORE type keeps the raw name as the translated name, whichever attribute is set first.
 * GenerateDataTableSchema turns the column definitions into an empty DataTable, with one typed
 * column per entry.
 */
using System;
using System.Data;
using System.Xml.Serialization;

namespace Calmelix.Core
{
	/// <summary>
	/// Summary description for ClientView.
	/// </summary>
	public class ClientView
	{
		private string name = string.Empty;
		/// <summary>
		/// Only the Name and Type setters write this; it has no setter of its own.
		/// </summary>
		private string translatedname = string.Empty;
		private string type = string.Empty;		
		private string item = string.Empty;		
		private string translateditem = string.Empty;		
		private bool readOnly = false;		
		private ClientViewType clientViewType = ClientViewType.NotSet;
		private ColumnInfoCollection columnInfoCollection = new ColumnInfoCollection();				

		public ClientView()
		{
		}

		[XmlAttribute("name")]			
		public string Name
		{
			get { return name; }
			set { 
				name = value;

				// Type is empty until it is set, so a Name set before Type is always translated.
				// The Type setter then undoes that for CORE.
				if(this.type == "CORE")
				{
					translatedname = name;
				}
				else
				{
					translatedname = Calmelix.Core.Log.Instance.GetClientMessage(name);
				}


            }
		}

		public string TranslatedName
		{
			get { return translatedname; }
		}		

		[XmlAttribute("item")]
		public string Item
		{
			get { return item; }
			set { 
				item = value;
				translateditem = Calmelix.Core.Log.Instance.GetClientMessage(item);			
				}
		}

		public string TranslatedItem
		{
			get { return translateditem; }			
		}

		[XmlAttribute("readonly")]	
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		[XmlAttribute("type")]			
		public string Type
		{
			get { return type; }
			set { 
				type = value;

				// CORE copies the current name back over any translation made when Name was set,
				// and returns without touching clientViewType. So a CORE view keeps NotSet unless
				// the type was set to another code earlier. Each other recognized code sets
				// clientViewType and returns. An unrecognized code only stores the string.
				if (value == "CORE")
				{
					translatedname = name;
					return;
				}

				if (value == "NATURAL")
				{
					clientViewType = ClientViewType.Variable;
					return;
				}
				
				if (value == "FINANCIAL")
				{
					clientViewType = ClientViewType.Financial;
					return;
				}
				
				if (value == "PROJECT")
				{
					clientViewType = ClientViewType.Project;
					return;
				}
				
				if (value == "DOCUMENT")
				{
					clientViewType = ClientViewType.Document;
					return;
				}
				
				if (value == "SCHEDULES")
				{
					clientViewType = ClientViewType.Schedule;
					return;
				}
				
				if (value == "PARTNER")
				{
					clientViewType = ClientViewType.Partner;
					return;
				}
				
				if (value == "ITEM")
				{
					clientViewType = ClientViewType.Item;
					return;
				}
			
				if (value == "TRANSLOCATION")
				{
					clientViewType = ClientViewType.Translocation;
					return;
				}
				
				if (value == "ACCOUNT")
				{
					clientViewType = ClientViewType.Account;
					return;
				}
				
				if (value == "BILL_ITEM")
				{
					clientViewType = ClientViewType.BillItem;
					return;
				}
				
				if (value == "BULK_PAYMENT")
				{
					clientViewType = ClientViewType.BulkPaymentTransaction;
					return;
				}

			}
		}

		public ClientViewType ClientViewType
		{
			get { return clientViewType; }
		}	

		[XmlElement("column", typeof(ColumnInfo))]
		public ColumnInfoCollection ColumnInfoCollection
		{
			get { return columnInfoCollection; }
			set { columnInfoCollection = value; }
		}

		public DataTable GenerateDataTableSchema(string tableName)
		{
			DataTable dataTable = new DataTable(tableName);
			foreach (string key in this.ColumnInfoCollection.Keys)
			{
				// DataType must be a name that Type.GetType can resolve, such as "System.String".
				// Columns are added in the order the collection enumerates its keys.
				dataTable.Columns.Add(this.ColumnInfoCollection[key].FieldName, System.Type.GetType(this.ColumnInfoCollection[key].DataType));
           }
			return dataTable;
        }
	}


	}
