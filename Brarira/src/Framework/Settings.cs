using System;
using System.Collections;

namespace Brarira.Framework
{
	/// <summary>
	/// Settings store of Application: strings and tables of strings, read from the registry on
	/// first use and written back by Save. A string is a value of the program's key
	/// (Software\Company\Title), a table a subkey of it with one value per entry.
	/// </summary>
	public class Settings
	{
		private Hashtable _settings = new Hashtable();
		private string _keyName;

		public Settings()
		{
			_keyName = @"Software\" + Application.Company + @"\" + Application.Title.Replace(" ", "");
		}

		/// <summary>Get a setting, or null if it was never set.</summary>
		public object Get(string key)
		{
			if (!_settings.ContainsKey(key))
			{
				string value = null;
				string[] names = null;
				string[] values = null;
				if (Registry.GetRegistryString(Registry.CurrentUser, _keyName, key, ref value))
					_settings[key] = value;
				else if (Registry.GetRegistryStrings(Registry.CurrentUser, _keyName + @"\" + key, ref names, ref values))
				{
					Hashtable table = new Hashtable();
					for (int a = 0; a < names.Length; a++)
						table[names[a]] = values[a];

					_settings[key] = table;
				}
			}

			return _settings[key];
		}

		/// <summary>Get a setting, or the default value if it was never set.</summary>
		public object Get(string key, string defaultValue)
		{
			object value = Get(key);
			return (value == null ? defaultValue : value);
		}

		/// <summary>Set a string or a Hashtable of strings.</summary>
		public void Set(string key, object value)
		{
			_settings[key] = value;
		}

		/// <summary>Write every setting read or set to the registry.</summary>
		public void Save()
		{
			foreach (DictionaryEntry setting in _settings)
			{
				Hashtable table = setting.Value as Hashtable;
				if (table == null)
				{
					Registry.SetRegistryString(Registry.CurrentUser, _keyName, setting.Key.ToString(), setting.Value.ToString());
					continue;
				}

				// Entries removed from the table are removed from its key as well.
				string keyName = _keyName + @"\" + setting.Key;
				string[] names = null;
				string[] values = null;
				if (Registry.GetRegistryStrings(Registry.CurrentUser, keyName, ref names, ref values))
					for (int a = 0; a < names.Length; a++)
						if (!table.ContainsKey(names[a]))
							Registry.DeleteRegistryValue(Registry.CurrentUser, keyName, names[a]);

				foreach (DictionaryEntry entry in table)
					Registry.SetRegistryString(Registry.CurrentUser, keyName, entry.Key.ToString(), entry.Value.ToString());
			}
		}
	}
}
