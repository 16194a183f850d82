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

		public void SaveSettings()
		{
			XmlTextWriter xmlDoc = new XmlTextWriter(GetFileName(), Encoding.Unicode);
			xmlDoc.Formatting = Formatting.Indented;
			xmlDoc.WriteStartDocument();
			xmlDoc.WriteStartElement("configuration");
			foreach (string parentNode in _configuration.Keys)
			{
				xmlDoc.WriteStartElement(parentNode);
				var childNodes = (NameValueCollection)_configuration[parentNode];
				foreach (string childNode in childNodes.AllKeys)
				{
					xmlDoc.WriteStartElement("setting");
					xmlDoc.WriteAttributeString("key", childNode);
					xmlDoc.WriteAttributeString("value", childNodes[childNode]);
					xmlDoc.WriteEndElement();
				}
				xmlDoc.WriteEndElement();
			}
			xmlDoc.WriteEndElement();
			xmlDoc.Close();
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

		private NameValueCollection LoadSettings(XmlNodeList childNodesList)
		{
			NameValueCollection result = new NameValueCollection();
			foreach (XmlNode childNodes in childNodesList)
			{
				if (!(childNodes is XmlComment))
				{
					XmlAttributeCollection childNodeList = childNodes.Attributes;
					if (childNodeList.Count > 0) result.Add(childNodeList["key"].Value, childNodeList["value"].Value);
				}
			}
			return result;
		}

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
