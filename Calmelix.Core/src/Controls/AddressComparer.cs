/*
 * Sorts values by the display text that a lookup table pairs with them, for example ordering
 * address ids by their address text.
 */
using System;
using System.Data;
using System.Collections;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Summary description for AddressComparer.
	/// </summary>
	public class AddressComparer : IComparer
	{
		private Hashtable hashTable;
	
		public AddressComparer(DataTable dataTable, string displayMember, string valueMember)
		{
			// The copy keeps the caller's table untouched. AcceptChanges drops rows marked
			// deleted, whose current values would throw when read.
			dataTable = dataTable.Copy();
			dataTable.AcceptChanges();
			hashTable = new Hashtable(dataTable.Rows.Count);
			foreach (DataRow row in dataTable.Rows)
			{
				try
				{
				// A duplicate value key makes Add throw. The catch skips it, so the first display
				// text wins.
				hashTable.Add(row[valueMember].ToString(), row[displayMember].ToString());	
				}
				catch{}
			}			
		}

		int IComparer.Compare( Object x, Object y )
		{
			try
			{
				// A value missing from the table yields null, and the resulting exception makes
				// the pair compare equal (0).
				return hashTable[x.ToString()].ToString().CompareTo(hashTable[y.ToString()].ToString());
			}
			catch 
			{
				return 0;
			}
		}
	}

}
