using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

namespace Brarira.Framework
{
    /// <summary>
    /// Static program-wide services: the main assembly, the settings store and the log file.
    /// </summary>
    public abstract class Program
    {
        private static Configuration settings;
        private static Assembly assembly;

        protected Program()
        {
        }

        /// <summary>
        /// Set the assembly that contains the program's Main() method.
        /// Executing this method is required.
        /// </summary>
        /// <param name="assembly">The program's executable assembly.</param>
        public static void SetAssembly(Assembly assembly)
        {
            Program.assembly = assembly;
        }

        /// <summary>
        /// The assembly that contains the program's Main() method.
        /// </summary>
        public static Assembly Assembly
        {
            get { return assembly; }
        }

        /// <summary>
        /// The path to the folder where the program's executable assembly
        /// exists.  This path does not have a trailing "\".
        /// </summary>
        public static string Location
        {
            get
            {
                // Location is the executable's path, so its directory is the program folder.
                return Path.GetDirectoryName(Assembly.Location);
            }
        }

        /// <summary>Configuration settings class used for reading
        /// application configuration files.
        /// </summary>
        public static Configuration Configuration
        {
            get 
            {
                // The settings object is created on first use and shared after that. This is not
                // guarded against access from several threads.
                if (settings == null)
                    settings = new Configuration();

                return settings;
            }
        }

        /// <summary>
        /// Read a program setting from memory.
        /// </summary>
        /// <param name="key">Name of the setting to retrieve.</param>
        /// <returns>Text matching the key.  
        /// Empty string if the key is not found.</returns>
        public static string GetSetting(string key)
        {
            return GetSetting(key, string.Empty);
        }

        /// <summary>
        /// Read a program setting from memory.
        /// </summary>
        /// <param name="key">Name of the setting to retrieve.</param>
        /// <param name="defaultValue">Default value to use if the key is not found.</param>
        /// <returns>Text matching the key.</returns>
        public static string GetSetting(string key, object defaultValue)
        {
            // The default is turned into text, so callers can pass numbers or booleans.
            return Configuration.GetAppSetting(key, defaultValue.ToString());
        }

        /// <summary>
        /// Create/Replace a program setting in memory.
        /// </summary>
        /// <param name="key">Name of the setting to add.</param>
        /// <param name="value">Value to paired with the key.</param>
        public static void SetSetting(string key, object value)
        {
            Configuration.SetAppSetting(key, value);
        }

        /// <summary>
        /// Delete a program setting from memory.
        /// </summary>
        /// <param name="key">Name of the setting to delete.</param>
        public static void DeleteSetting(string key)
        {
            Configuration.DeleteAppSetting(key);
        }

        /// <summary>
        /// Write program settings to disk.
        /// </summary>
        public static void SaveSettings()
        {
            Configuration.SaveSettings();
        }


        /// <summary>
        /// Append a message to the log.
        /// </summary>
        /// <param name="messageText">Message to write.  
        /// Messages are automatically dated.</param>
        public static void WriteLog(string messageText)
        {
            // Logging failures are swallowed so that writing the log can never throw to the
            // caller.
            try
            {
                // The log file lives next to the executable and takes its name; for example,
                // App.exe writes to App.Log.txt.
                using (StreamWriter errorFile = File.AppendText(Path.Combine(Location, 
                    Path.GetFileNameWithoutExtension(Assembly.GetName().CodeBase) + ".Log.txt")))
                {
                    // An empty message writes a blank line without a date stamp.
                    if (messageText != string.Empty)
                        messageText = System.DateTime.Now.ToShortDateString() + " " + 
                            System.DateTime.Now.ToShortTimeString() + ": " + messageText;
                    errorFile.WriteLine(messageText);
                }
            }
            catch
            {
            }
        }
    }
}
