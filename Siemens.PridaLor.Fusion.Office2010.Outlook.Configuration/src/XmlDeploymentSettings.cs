/*
 * Collects three helpers for settings storage. RegistryConfigManager is a singleton holding user
 * and system RegistryConfigData sets. Each load builds a fresh set and only then replaces the held
 * one, and saves write the held set to CurrentUser or LocalMachine. RegistryWrapper opens the base
 * key anew on each call and turns every exception into a default value, false or null.
 * DeploymentXmlReader is a singleton that reads a deployment XML file from the common application
 * data folder once, when its Instance is first created, into a flat name-to-text map. Its typed
 * getters return null or a caller default for missing or unparsable entries.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    public class RegistryConfigManager
    {
        /// <summary>
        /// Created eagerly during type initialization.
        /// </summary>
        private static RegistryConfigManager instance = new RegistryConfigManager();

        private RegistryConfigData userdata;
        private RegistryConfigData systemdata;

        public static RegistryConfigManager Instance
        {
            get
            {
                return instance;
            }
        }

        private RegistryConfigManager()
        {
            userdata    = new RegistryConfigData();
            systemdata  = new RegistryConfigData();
        }

        public RegistryConfigData UserData
        {
            get
            {
                return userdata;
            }
        }

        public RegistryConfigData SystemData
        {
            get
            {
                return systemdata;
            }
        }
        
        //We go with kisss at this level, becuase registry access may fail down the road
        //  and so as to be able to maintain the correct state of the new returned object
        //  we go with disposable objects, that will discard their values if lower level
        //  fails.
        public RegistryConfigData loadUserData(string key, RegistryView view = RegistryView.Default)
        {
            //Process machine configuration first
            RegistryConfigData newdata = new RegistryConfigData();
            // Machine values load first, and the current-user values are merged over them. With
            // machine {A=1,B=2} and user {B=3}, the result is {A=1,B=3}, and Merge marks it dirty.
            newdata.Load(RegistryHive.LocalMachine, key, view);

            //Process user configuration second. User configuration may be null for Software policies.
            RegistryConfigData userSettings = new RegistryConfigData();
            userSettings.Load(RegistryHive.CurrentUser, key, view);

            //overwrite the system data with whatever is found in the current user hive
            newdata.Merge(userSettings);
            // The field is replaced only after both loads finish, so UserData keeps returning the
            // previous set until then.
            return userdata = newdata;
        }

        /// <summary>
        /// Reads only LocalMachine; the result replaces SystemData.
        /// </summary>
        public RegistryConfigData loadSystemData(string key, RegistryView view = RegistryView.Default)
        {
            RegistryConfigData newdata = new RegistryConfigData();
            newdata.Load(RegistryHive.LocalMachine, key, view);
            return systemdata = newdata;
        }

        /// <summary>
        /// Writes the whole user set to CurrentUser, including any values that loadUserData took
        /// from LocalMachine.
        /// </summary>
        public void saveUser(string key, RegistryView view = RegistryView.Default)
        {
            userdata.Save(RegistryHive.CurrentUser, key, view);
        }

        public void saveSystem(string key, RegistryView view = RegistryView.Default)
        {
            // Writes the system data to LocalMachine.
            systemdata.Save(RegistryHive.LocalMachine, key, view);
        }
    }

    public class RegistryWrapper
    {
        public static object GetValue(RegistryHive hive, string key, string value, int defaultValue)
        {
            return GetValue(hive, key, value, defaultValue, RegistryView.Default);
        }

        public static object GetValue(RegistryHive hive, string key, string value, object defaultValue)
        {
            return GetValue(hive, key, value, defaultValue, RegistryView.Default);
        }

        public static object GetValue(RegistryHive hive, string key, string value, RegistryView view)
        {
            return GetValue(hive, key, value, null, view);
        }

        /// <summary>
        /// Returns defaultValue when the subkey or the value is missing, and also when opening or
        /// reading throws. Both keys are disposed on every path.
        /// </summary>
        public static object GetValue(RegistryHive hive, string key, string value, object defaultValue = null, RegistryView view = RegistryView.Default)
        {
            try
            {
                using (RegistryKey hiveRoot = RegistryKey.OpenBaseKey(hive, view))
                {
                    using (RegistryKey subKey = hiveRoot.OpenSubKey(key))
                    {
                        if (subKey == null) {
                            return defaultValue;
                        }
                        return subKey.GetValue(value, defaultValue);
                    }
                }
            }
            catch { }
            return defaultValue;
        }

        /// <summary>
        /// Converts data with ToString and always stores it as a string value.
        /// </summary>
        public static bool SetValue(RegistryHive hive, string key, string valuename, object data, RegistryView view)
        {
            return SetValue(hive, key, valuename, data.ToString(), RegistryValueKind.String, view);
        }

        /// <summary>
        /// CreateSubKey creates any missing part of the key path. Returns true after the write and
        /// false if any step throws.
        /// </summary>
        public static bool SetValue(RegistryHive hive, string key, string valuename, object data, RegistryValueKind kind = RegistryValueKind.String, RegistryView view = RegistryView.Default)
        {
            try
            {

                using (RegistryKey hiveRoot = RegistryKey.OpenBaseKey(hive, view))
                {
                    using (RegistryKey subKey = hiveRoot.CreateSubKey(key))
                    {
                        subKey.SetValue(valuename, data, kind);
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Returns null when the key is missing or cannot be opened, and an empty array when the
        /// key has no values.
        /// </summary>
        public static string[] EnumerateValues(RegistryHive hive, string key, RegistryView view = RegistryView.Default)
        {
            try
            {

                using (RegistryKey hiveRoot = RegistryKey.OpenBaseKey(hive, view))
                {
                    using (RegistryKey subKey = hiveRoot.OpenSubKey(key))
                    {
                        if (subKey == null)
                        {
                            return null;
                        }

                        return subKey.GetValueNames();
                    }
                }
            }
            catch { }
            return null;
        }
    }

    public class DeploymentXmlReader
    {
        /// <summary>
        /// Maps each child element name to its inner text; for a repeated name, the last element
        /// wins.
        /// </summary>
        private Dictionary<string, string> data = new Dictionary<string, string>();
        /// <summary>
        /// Loading happens once at construction, so later changes to the file are not seen through
        /// Instance.
        /// </summary>
        private DeploymentXmlReader()
        {
            load();
        }

        private void load()
        {
            // The relative path is appended to the machine-wide CommonApplicationData folder.
            string deploymentfile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            deploymentfile = Path.Combine(deploymentfile, @"elmerio\fusion\deployment.xml");
            if (File.Exists(deploymentfile))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver set, external resources referenced by the document are not
                // fetched.
                doc.XmlResolver = null;
                // Malformed XML throws here without being caught; because this runs during static
                // initialization of Instance, callers see a TypeInitializationException.
                doc.Load(deploymentfile);
                XmlElement deploymentNode = doc.DocumentElement;
                // Only a root named "Deployment" is read, and only its direct child elements.
                // <A><B>x</B></A> stores A as "x", because InnerText concatenates nested text.
                if (deploymentNode != null && deploymentNode.Name == "Deployment" && deploymentNode.ChildNodes != null)
                {
                    foreach (var cn in deploymentNode.ChildNodes)
                    {
                        XmlElement el = cn as XmlElement;
                        if (el != null)
                        {
                            data[el.Name] = el.InnerText;
                        }
                    }
                }
            }
        }

        public string getString(string key)
        {
            if (!data.ContainsKey(key))
            {
                return null;
            }
            return data[key];
        }

        /// <summary>
        /// Returns null for a missing or unparsable entry; bool.TryParse accepts "true"/"False" but
        /// not "1".
        /// </summary>
        public bool? getBool(string key)
        {
            if (!data.ContainsKey(key))
            {
                return null;
            }
            bool b = false;
            if (!bool.TryParse(data[key], out b))
            {
                return null;
            }
            return b;
        }

        /// <summary>
        /// Same parsing, with def returned in place of null.
        /// </summary>
        public bool getBoolOrDefault(string key, bool def = false)
        {
            if (!data.ContainsKey(key))
            {
                return def;
            }
            bool b = false;
            if (!bool.TryParse(data[key], out b))
            {
                return def;
            }
            return b;
        }

        /// <summary>
        /// Returns null for a missing or non-integer entry.
        /// </summary>
        public int? getInt(string key)
        {
            if (!data.ContainsKey(key))
            {
                return null;
            }
            int i = 0;
            if (!int.TryParse(data[key], out i))
            {
                return null;
            }
            return i;
        }

        /// <summary>
        /// Returns def when the entry is missing or fails int.TryParse.
        /// </summary>
        public int getIntOrDefault(string key, int def = 0)
        {
            if (!data.ContainsKey(key))
            {
                return def;
            }
            int i = 0;
            if (!int.TryParse(data[key], out i))
            {
                return def;
            }
            return i;
        }

        /// <summary>
        /// Created during type initialization, which triggers the file read.
        /// </summary>
        public static DeploymentXmlReader Instance
        {
            get;
        } = new DeploymentXmlReader();
    }
}
