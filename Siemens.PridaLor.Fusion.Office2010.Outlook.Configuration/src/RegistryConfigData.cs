/*
 * Holds registry values as an in-memory map of value names to strings, with each access guarded by
 * a lock and a dirty flag marking local changes. Load fills the map from a hive and key via
 * RegistryWrapper, Save writes every entry back as string values, and Merge overlays another map.
 * The typed getters parse the stored strings, and the array forms join and split on a separator
 * character.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration
{
    public class RegistryConfigData
    {
        /// <summary>
        /// Set by Merge, both set overloads and append; Load and Save leave it unchanged, and
        /// nothing in this class clears it.
        /// </summary>
        private volatile bool dirty = false;
        private Dictionary<string, string> data = new Dictionary<string, string>();
        private object locker = new object();

        public RegistryConfigData() { }

        public bool Dirty
        {
            get
            {
                lock (locker)
                {
                    return dirty;
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary itself, so callers using it bypass locker.
        /// </summary>
        public Dictionary<string, string> Data
        {
            get
            {
                return data;
            }
        }

        public void Merge(RegistryConfigData preferredData)
        {
            Merge(preferredData.data);
        }

        /// <summary>
        /// The preferred values win: existing keys are overwritten and new ones added, so {A=1,B=2}
        /// merged with {B=3} gives {A=1,B=3}. Dirty is set even when the overlay is empty.
        /// </summary>
        public void Merge(Dictionary<string, string> preferredData)
        {
            if (preferredData == null)
            {
                return;
            }
            lock (locker)
            {
                foreach (string key in preferredData.Keys)
                {
                    data[key] = preferredData[key];
                }
                dirty = true;
            }
        }

        /// <summary>
        /// If the key is missing or has no values, this returns before clearing, so existing
        /// entries survive. Registry values that read back as null are skipped; the others are
        /// stored through ToString.
        /// </summary>
        public void Load(RegistryHive hive, string key, RegistryView view = RegistryView.Default, bool clean = true)
        {
            string[] valueNames = RegistryWrapper.EnumerateValues(hive, key, view);
            if (valueNames == null || valueNames.Length == 0)
            {
                return;
            }
            if (clean)
            {
                lock (locker)
                {
                    data.Clear();
                }
            }
            foreach (string valueName in valueNames)
            {
                object val = RegistryWrapper.GetValue(hive, key, valueName, null, view);
                if (val != null)
                {
                    lock (locker)
                    {
                        data[valueName] = val.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Every entry is written as a string value, including entries that were loaded rather than
        /// changed.
        /// </summary>
        public void Save(RegistryHive hive, string key, RegistryView view)
        {
            lock (locker)
            {
                foreach (KeyValuePair<string, string> pair in data)
                {
                    RegistryWrapper.SetValue(hive, key, pair.Key, pair.Value.ToString(), view);
                }
            }
        }

        public string getString(string key)
        {
            lock (locker)
            {
                if (!data.ContainsKey(key))
                {
                    return null;
                }
                return data[key];
            }
        }

        /// <summary>
        /// Int32.Parse throws ArgumentNullException for a missing key and FormatException for
        /// non-numeric text.
        /// </summary>
        public int getInt(string key)
        {
            return Int32.Parse(getString(key));
        }

        /// <summary>
        /// bool.Parse accepts only "true"/"false" (any case); "1" throws FormatException.
        /// </summary>
        public bool getBool(string key)
        {
            return bool.Parse(getString(key));
        }

        /// <summary>
        /// Returns null for a missing key. Split keeps empty parts: "a;b;" gives ["a","b",""].
        /// </summary>
        public string[] getArray(string key, char separator = ';')
        {
            string val = getString(key);
            if (val == null)
            {
                return null;
            }
            return val.Split(separator);
        }

        /// <summary>
        /// A null array removes the key. Items are joined with the separator and the trailing one
        /// is cut off: ["a","b"] gives "a;b", and an empty array stores "".
        /// </summary>
        public void set(string key, string[] val, char separator = ';')
        {
            lock (locker)
            {
                if (val == null)
                {
                    data.Remove(key);
                    dirty = true;
                    return;
                }
                string combined = "";
                foreach (string v in val)
                {
                    combined += v + separator;
                }
                if (combined.Length > 0)
                {
                    combined = combined.Substring(0, combined.Length - 1);
                }
                data[key] = combined;
                dirty = true;
            }
        }

        /// <summary>
        /// A null value removes the key.
        /// </summary>
        public void set(string key, string val)
        {
            lock (locker)
            {
                if (val == null)
                {
                    data.Remove(key);
                    return;
                }
                data[key] = val;
                dirty = true;
            }
        }

        /// <summary>
        /// Calling getString inside the lock is allowed because Monitor locks are reentrant.
        /// Appending "b" to "a" gives "a;b"; appending to a missing or empty key gives just "b".
        /// </summary>
        public void append(string key, string val, char separator = ';')
        {
            lock (locker)
            {
                if (val == null)
                {
                    return;
                }
                string combined = getString(key) ?? "";
                if (combined.Length > 0)
                {
                    combined += separator;
                }
                combined += val;
                data[key] = combined;
                dirty = true;
            }
        }
    }
}
