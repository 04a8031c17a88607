/*
 * Gathers string settings from several sources into one static map, where each key holds its
 * values in the order they were added. Get returns the first value and GetAllLevels returns every
 * value, parsed. Init fills the map in priority order: command-line key=value tokens, an XML file
 * named by the AppConfigFile argument, a file named by the SystemAppConfigFile app setting, and
 * the application's own appSettings. The two-argument overload adds registry values last. Readers
 * call Init(null) themselves if the map has not been initialised yet.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Configuration;

using System.Linq;
using Microsoft.Win32;
using Utils.Text;

namespace Utils.Configuration
{
    public static class Config
    {
        /// <summary>
        /// Each key maps to its values from highest to lowest priority; the map is null until the
        /// first Init.
        /// </summary>
        private static Dictionary<string, List<string>> settings;

        public static void Init(string[] commandLineArgs)
        {
            // Every Init call replaces the map, so values from an earlier Init are dropped.
            settings = new Dictionary<string, List<string>>();
            if (commandLineArgs != null)
                ParseCommandLine(commandLineArgs);
            if (settings.ContainsKey("AppConfigFile"))
                ParseAppConfigFile(Config.Get("AppConfigFile"));
            if (ConfigurationManager.AppSettings.AllKeys.Contains("SystemAppConfigFile"))
                ParseAppConfigFile(ConfigurationManager.AppSettings.Get("SystemAppConfigFile"));
            ParseConfigFile();
        }

        private static void ParseAppConfigFile(string path)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, the XML loader fetches no external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);
                XmlNodeList configEntries = xmlDoc.SelectNodes("configuration/appSettings/add");

                foreach (XmlNode node in configEntries)
                {
                    // An add element without a key or value attribute throws here, and the catch
                    // below wraps that error with the file path.
                    string key = node.Attributes["key"].Value;
                    string value = node.Attributes["value"].Value;
                    AddValue(key, value);
                }
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Exception parsing specified AppConfig file: '{0}'", path), exc);
            }
        }

        public static void Init(string[] commandLineArgs, string registryBasePath)
        {
            Init(commandLineArgs);

            // The key is opened read-only under HKEY_LOCAL_MACHINE and must exist; otherwise Init
            // throws after the other sources are already loaded.
            RegistryKey config = Registry.LocalMachine.OpenSubKey(registryBasePath, false);
            if (config == null)
                throw new Exception("registry path: '" + registryBasePath + "' not found");

            try
            {
                foreach (string name in config.GetValueNames())
                {
                    // The cast means each value under the key must be of a string type.
                    string value = (string)config.GetValue(name);
                    AddValue(name, value);
                }
            }
            finally
            {
                config.Close();
            }
        }

        private static void ParseCommandLine(string[] commandLineArgs)
        {
            foreach (string token in commandLineArgs)
            {
                // Splitting on the first '=' only lets values contain '=': "a=b=c" gives key "a"
                // and value "b=c".
                string[] parts = token.Split(new char[] { '=' }, 2);
                if (parts.Length != 2)
                    throw new Exception("Command Line Parameter in illegal format.  Format is <key>=<value>");
                string key = parts[0].Trim();
                string value = parts[1].Trim();
                AddValue(key, value);
            }
        }

        private static void AddValue(string key, string value)
        {
            // Duplicate keys are kept, not replaced, so a later source only adds a lower-priority
            // level.
            if (!settings.ContainsKey(key))
                settings[key] = new List<string>();
            settings[key].Add(value);
        }

        private static void ParseConfigFile()
        {
            // load app.config file
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
                AddValue(key, ConfigurationManager.AppSettings[key]);
        }

        public static List<string> Keys
        {
            get
            {
                if (settings == null)
                    Init(null);
                return new List<string>(settings.Keys);
            }
        }

        public static bool HasValue(string key)
        {
            // This lazy Init lets Get and the typed getters, which reach here through CheckGet,
            // work before any explicit Init.
            if (settings == null)
                Init(null);
            return settings.ContainsKey(key) && settings[key].Count > 0;
        }

        private static void CheckGet(string key)
        {
            if (!HasValue(key))
                throw new Exception(string.Format("specified key '{0}' is not known as a configuration key", key));
        }

        public static string Get(string key)
        {
            CheckGet(key);
            return settings[key][0];
        }

        public static List<T> GetAllLevels<T>(string key)
        {
            CheckGet(key);
            // Every level is parsed with Parsing.Parse, so one unparsable level makes the whole
            // call throw.
            return new List<T>(from s in settings[key] select s.Parse<T>());
        }

        public static List<string> GetList(string key)
        {
            string stringValue = Config.Get(key);
            // Only the first value is split, and items are not trimmed: "a; b" gives "a" and " b",
            // unlike Get<List<string>>, which trims.
            string[] tokens = stringValue.Split(';');
            return new List<string>(tokens);
        }

        public static int GetInt32(string key)
        {
            return Get<int>(key);
        }

        public static char GetChar(string key)
        {
            return Get<char>(key);
        }

        public static bool GetBoolean(string key)
        {
            return Get<bool>(key);
        }

        public static DateTime GetDateTime(string key)
        {
            return Get<DateTime>(key);
        }

        public static T Get<T>(string key)
        {
            return Get(key).Parse<T>();
        }
    }
}
