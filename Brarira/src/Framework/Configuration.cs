/*
 * Keeps program settings in an XML .config file next to the assembly, which the constructor loads
 * into a table of named sections, each a NameValueCollection. After each successful load the file
 * is copied to a .bak backup. On a failed load the file is deleted and the backup, if present, is
 * restored and loaded again; otherwise an ApplicationException is thrown. SaveSettings rewrites
 * the whole file from the table, one element per section holding setting elements with key and
 * value attributes.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Xml;

namespace Brarira.Framework
{
	public class Configuration
	{
		private Hashtable _configuration;

		public Configuration()
		{
			LoadConfiguration();
		}

		private NameValueCollection AppSettings
		{
			get { return GetSection("appSettings"); }
		}

		/// <summary>
		/// A missing section is added empty on first access, so it is written out on the next save
		/// even if it holds no settings.
		/// </summary>
		public NameValueCollection GetSection(string sectionName)
		{
			if (!_configuration.ContainsKey(sectionName)) _configuration.Add(sectionName, new NameValueCollection());
			return (NameValueCollection)_configuration[sectionName];
		}

		public string GetAppSetting(string key, string defaultValue)
		{
			try
			{
				string value = AppSettings[key];
				if (value == null) return defaultValue;
				return value;
			}
			catch { return defaultValue; }
		}

		public void SetAppSetting(string key, System.Object value)
		{
			AppSettings[key] = value.ToString();
		}

		public void DeleteAppSetting(string key)
		{
			AppSettings.Remove(key);
		}

		/// <summary>
		/// Overwrites the file in Unicode; sections come out in the order the Hashtable lists its
		/// keys.
		/// </summary>
		public void SaveSettings()
		{
			XmlTextWriter writer = new XmlTextWriter(GetFileName(), Encoding.Unicode);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("configuration");
			foreach (string parentNode in _configuration.Keys)
			{
				writer.WriteStartElement(parentNode);
				var childNodes = (NameValueCollection)_configuration[parentNode];
				foreach (string childNode in childNodes.AllKeys)
				{
					writer.WriteStartElement("setting");
					writer.WriteAttributeString("key", childNode);
					writer.WriteAttributeString("value", childNodes[childNode]);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Close();
		}

		private void LoadConfiguration()
		{
			string backupFileName = GetFileName() + ".bak";
			try
			{
				_configuration = new Hashtable();
				using (FileStream configurationXml = new FileStream(GetFileName(), FileMode.Open))
				{
					var configurationDocument = new XmlDocument();
					var configurationReader = new XmlTextReader(configurationXml);
					// With no resolver, the reader fetches no external resource the file refers
					// to.
					configurationReader.XmlResolver = null;
					configurationDocument.Load(configurationReader);
					configurationXml.Close();
					XmlNodeList parentNodes = configurationDocument.GetElementsByTagName("configuration");
					foreach (XmlNode parentNode in parentNodes[0].ChildNodes)
					{
						_configuration.Add(parentNode.Name, LoadSettings(parentNode.ChildNodes));
					}
				}
				try
				{
					File.Copy(GetFileName(), backupFileName, true);
				}
				catch { }
			}
			catch
			{
				//Load file failed, so copy backup if it exists otherwise error
				File.Delete(GetFileName());
				if (File.Exists(backupFileName))
				{
					File.Move(backupFileName, GetFileName());
					LoadConfiguration();
				}
				else throw new ApplicationException("A Configuration File Load Error has occurred");
			}
		}

		/// <summary>
		/// Comment nodes and elements without attributes are skipped, and a repeated key adds a
		/// second value under the same name.
		/// </summary>
		private NameValueCollection LoadSettings(XmlNodeList childNodesList)
		{
			NameValueCollection result = new NameValueCollection();
			foreach (XmlNode childNode in childNodesList)
			{
				if (!(childNode is XmlComment))
				{
					XmlAttributeCollection attributes = childNode.Attributes;
					if (attributes.Count > 0) result.Add(attributes["key"].Value, attributes["value"].Value);
				}
			}
			return result;
		}

		/// <summary>
		/// If no file exists, it creates one holding an empty configuration with an appSettings
		/// section, so a first load finds a valid file.
		/// </summary>
		private string GetFileName()
		{
			string result = Path.Combine(Program.Location, Path.GetFileName(Program.Assembly.GetName().CodeBase)) + ".config";
			if (!File.Exists(result))
			{
				string oldResult = result.Replace(".CE.Config", ".config");
				if (File.Exists(oldResult)) File.Move(oldResult, result);
				else
				{
					XmlTextWriter createConfigFile = new XmlTextWriter(result, Encoding.ASCII);
					createConfigFile.Formatting = Formatting.Indented;
					createConfigFile.WriteStartDocument();
					createConfigFile.WriteStartElement("configuration");
					createConfigFile.WriteStartElement("appSettings");
					createConfigFile.Close();
				}
			}
			return result;
		}
	}
}
