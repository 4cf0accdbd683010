using System;
using Microsoft.Win32;

namespace Calmelix.Core
{
	/// <summary>
	/// Reads and writes single registry values (the login keeps its restart flag and credentials
	/// under HKCU\SOFTWARE\Calmelix). A missing key or value reads as null and deletes as a no-op.
	/// </summary>
	public class RegEdit
	{
		public RegEdit()
		{
		}

		public string GetStringValue(RegistryKey root, string subKey, string name)
		{
			object value = GetValue(root, subKey, name);
			return value == null ? null : Convert.ToString(value);
		}

		public byte[] GetBinaryValue(RegistryKey root, string subKey, string name)
		{
			return GetValue(root, subKey, name) as byte[];
		}

		public void SetStringValue(RegistryKey root, string subKey, string name, string value)
		{
			SetValue(root, subKey, name, value, RegistryValueKind.String);
		}

		public void SetBinaryValue(RegistryKey root, string subKey, string name, byte[] value)
		{
			SetValue(root, subKey, name, value, RegistryValueKind.Binary);
		}

		public void DeleteValue(RegistryKey root, string subKey, string name)
		{
			using (RegistryKey key = root.OpenSubKey(subKey, true))
			{
				if (key != null)
				{
					key.DeleteValue(name, false);
				}
			}
		}

		private object GetValue(RegistryKey root, string subKey, string name)
		{
			using (RegistryKey key = root.OpenSubKey(subKey, false))
			{
				return key == null ? null : key.GetValue(name);
			}
		}

		private void SetValue(RegistryKey root, string subKey, string name, object value, RegistryValueKind kind)
		{
			using (RegistryKey key = root.CreateSubKey(subKey))
			{
				key.SetValue(name, value, kind);
			}
		}
	}
}
