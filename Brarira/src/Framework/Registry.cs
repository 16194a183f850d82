using System;
using System.Collections;

namespace Brarira.Framework
{
	/// <summary>Windows CE Registry API wrapper.
	/// </summary>
	public sealed class Registry
	{
		/// <summary>
		/// Each root key is one shared static instance; every caller of the properties below gets
		/// the same object.
		/// </summary>
		private static RegistryKey m_CurrentUser = new RegistryKey(0x80000001, "HKEY_CURRENT_USER");
		private static RegistryKey m_Users = new RegistryKey(0x80000003, "HKEY_USERS");
		private static RegistryKey m_LocalMachine = new RegistryKey(0x80000002, "HKEY_LOCAL_MACHINE");
		private static RegistryKey m_ClassesRoot = new RegistryKey(0x80000000, "HKEY_CLASSES_ROOT");

		public static RegistryKey CurrentUser
		{
			get {return m_CurrentUser;}
		}

		public static RegistryKey Users
		{
			get {return m_Users;}
		}

		public static RegistryKey LocalMachine
		{
			get {return m_LocalMachine;}
		}

		public static RegistryKey ClassesRoot
		{
			get {return m_ClassesRoot;}
		}

		/// <summary>Return a value from a String value in the registry.</summary>
		/// <param name="keyName">Full path of the key to retrive.</param>
		/// <param name="valueName">Value within the key to return.</param>
		/// <param name="regValue">The Current value of the key.</param>
		/// <returns>If the value is found, <b>True</b> is returned.</returns>
		public static bool GetRegistryString(RegistryKey rootKey, string keyName, string valueName, ref string regValue) 
		{
			// Returns false both when the key is missing and when the value is missing; regValue
			// is left untouched on false, so the caller's initial value serves as the default.
			RegistryKey key = rootKey.OpenSubKey(keyName);
			if (key != null)
			{
				object val = key.GetValue(valueName);
				// The value has already been read, so the key can be closed before it is
				// converted.
				key.Close();
				if (val != null)
				{
					regValue = val.ToString();
					return true;
				}
			}

			return false;
		}

		
		/// <summary>Return all values in a key.</summary>
		/// <param name="keyName">Full path of the key to retrive.</param>
		/// <param name="valueNames">The name of all the values within the key.</param>
		/// <param name="regValues">The Current values of the key.</param>
		/// <returns>If the >key is found, <b>True</b> is returned.</returns>
		public static bool GetRegistryStrings(RegistryKey rootKey, string keyName, ref string[] valueNames, ref string[] regValues) 
		{
			RegistryKey key = rootKey.OpenSubKey(keyName);
			if (key != null)
			{
				// On a missing key neither ref array is assigned, so the caller's arrays are kept.
				valueNames = key.GetValueNames();

				object val;
				ArrayList values = new ArrayList();
				for (int a = 0; a < valueNames.Length; a++)
				{
					val = key.GetValue(valueNames[a]);
					// A null value becomes an empty string rather than being skipped, so regValues
					// stays index-aligned with valueNames.
					string tv = "";
					if (val != null)
						tv = val.ToString();

					values.Add(tv);
				}

				regValues = (string[])values.ToArray(typeof(string));
				key.Close();
				return true;
			}

			return false;
		}
			

		/// <summary>Write a String value to a key in the registry.</summary>
		/// <param name="keyName">Full path of the key to create.</param>
		/// <param name="valueName">Value within the key to create.</param>
		/// <param name="regValue">The value to write to the registry</param>
		public static void SetRegistryString(RegistryKey rootKey, string keyName, string valueName, string regValue) 
		{
			RegistryKey key = rootKey.CreateSubKey(keyName);
			key.SetValue(valueName, regValue);
			key.Close();
		}


		/// <summary>Delete value in a key.</summary>
		/// <param name="keyName">Full path of the key to be deleted.</param>
		/// <param name="valueName">Value within the key to delete.</param>
		public static void DeleteRegistryValue(RegistryKey rootKey, string keyName, string valueName) 
		{
			RegistryKey key = rootKey.CreateSubKey(keyName);
			key.DeleteValue(valueName);
			key.Close();
		}
	}
}
