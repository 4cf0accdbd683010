/*
 * Stores client views in a NameObjectCollectionBase, keyed by translated name, a dot, and the raw
 * type code. For example, a view named "Accounts" with type ACCOUNT gets the key
 * "Accounts.ACCOUNT". Lookups rebuild the same key, either from a ClientViewType or from the raw
 * code.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Specialized;

namespace Calmelix.Core
{
	/// <summary>
	/// Summary description for ClientViewCollection.
	/// </summary>
	public class ClientViewCollection : NameObjectCollectionBase
	{
		public void Add(ClientView clientView)
		{
			// The key is fixed at add time. Changing Name or Type on a view after adding it means
			// Remove and the indexers no longer find it under its new values.
			BaseAdd(clientView.TranslatedName + "." + clientView.Type, clientView);
		}       

		public void Remove(ClientView clientView)
		{
			// Rebuilds the key from the view's current values. BaseRemove drops every entry stored
			// under that key.
			BaseRemove(clientView.TranslatedName + "." + clientView.Type);
		}

		public ClientView this[int index]
		{
                get 
                { 
					return (ClientView) BaseGet(index);
                }
        }

		public ClientView this[string translatedname, ClientViewType cvtype]
		{
			get 
			{
				// Only Account, BillItem, Core and BulkPaymentTransaction map to a key suffix.
				// Every other value, NotSet included, throws NotImplementedException. A key that
				// is not present returns null.
				switch (cvtype)
				{						
					case ClientViewType.NotSet:
						throw new NotImplementedException();
					case ClientViewType.Account:
						return (ClientView) BaseGet(translatedname + ".ACCOUNT");
					case ClientViewType.BillItem:
						return (ClientView) BaseGet(translatedname + ".BILL_ITEM");
					case ClientViewType.Document:
						throw new NotImplementedException();
					case ClientViewType.Financial:
						throw new NotImplementedException();
					case ClientViewType.Item:
						throw new NotImplementedException();
					case ClientViewType.Partner:
						throw new NotImplementedException();
					case ClientViewType.Schedule:
						throw new NotImplementedException();
					case ClientViewType.Translocation:
						throw new NotImplementedException();
					case ClientViewType.Variable:
						throw new NotImplementedException();
					case ClientViewType.Core:
						return (ClientView) BaseGet(translatedname + ".CORE");
					case ClientViewType.BulkPaymentTransaction:
						return (ClientView) BaseGet(translatedname + ".BULK_PAYMENT");
					default:
						throw new NotImplementedException();						
                }
            }
		}

		public ClientView this[string translatedname, string type]
		{
			get 
			{
					// The type is the raw code as written in XML, for example "PROJECT". This
					// reaches kinds the enum overload rejects.
					return (ClientView) BaseGet(translatedname + "." + type);
             }
		}

		public void Clear()
		{
			BaseClear();
		}


	}
}
