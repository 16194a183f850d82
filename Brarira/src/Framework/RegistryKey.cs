// The registry key that Registry wraps. It sits on Microsoft.Win32.RegistryKey, which Mono keeps
// in files.
using System;

namespace Brarira.Framework
{
	/// <summary>A registry key. CE key paths may start with "\", which is dropped so that the path
	/// stays under the hive.
	/// </summary>
	public sealed class RegistryKey
	{
		private Microsoft.Win32.RegistryKey key;

		public RegistryKey(uint hive, string name)
		{
			switch (hive)
			{
				case 0x80000000: key = Microsoft.Win32.Registry.ClassesRoot; break;
				case 0x80000001: key = Microsoft.Win32.Registry.CurrentUser; break;
				case 0x80000002: key = Microsoft.Win32.Registry.LocalMachine; break;
				case 0x80000003: key = Microsoft.Win32.Registry.Users; break;
				default: throw new ArgumentException("Unknown registry hive " + name);
			}
		}

		private RegistryKey(Microsoft.Win32.RegistryKey key)
		{
			this.key = key;
		}

		public RegistryKey OpenSubKey(string name)
		{
			Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(name.TrimStart('\\'));
			return subKey == null ? null : new RegistryKey(subKey);
		}

		public RegistryKey CreateSubKey(string name)
		{
			return new RegistryKey(key.CreateSubKey(name.TrimStart('\\')));
		}

		public object GetValue(string name)
		{
			return key.GetValue(name);
		}

		public string[] GetValueNames()
		{
			return key.GetValueNames();
		}

		public void SetValue(string name, object value)
		{
			key.SetValue(name, value);
		}

		public void DeleteValue(string name)
		{
			key.DeleteValue(name);
		}

		public void Close()
		{
			key.Close();
		}
	}
}
