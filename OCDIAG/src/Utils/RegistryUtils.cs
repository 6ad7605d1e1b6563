/*
 * Wraps one registry hive, chosen by name in the constructor, and offers reading, writing and
 * deleting of values, existence checks, and a recursive dump of a key into a flat path-to-value
 * dictionary. It also has helpers that set WinForms controls from stored values. Value names are
 * matched exactly first and then without regard to case, and Write reuses the spelling of an
 * existing name. getListForSubKey records the starting depth in deepOfSubKey before
 * getListForSubKeyInternal recurses, which stops five levels below that start. The static copy
 * methods and the two installation checks work on LocalMachine whatever hive the instance wraps.
 */
using Microsoft.Win32;

using OCDIAG.Forms;

using Siemens.Diagnostics.Logging;

using System;
using System.Windows.Forms;
using System.Collections.Generic;


namespace OCDIAG.Utils
{
    class RegistryUtils
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Null when the constructor got an unknown name; instance methods that open keys then fail
        /// on first use and take their error path, for example Read returns "" and Write returns
        /// false.
        /// </summary>
        private RegistryKey baseRegistryKey;

        /// <summary>
        /// Backslash count of the key passed to getListForSubKey; getListForSubKeyInternal compares
        /// each deeper key against it to bound the recursion.
        /// </summary>
        private int deepOfSubKey = 0;

        /// <summary>
        /// Creates an instance of RegistryUtils with given base and opens a sub key.
        /// </summary>
        /// <param name="rootRegistryKey">Base key to obtain a sub key.</param>
        internal RegistryUtils(string rootRegistryKey)
        {
            // Names are compared exactly and case-sensitively, so "localmachine" is rejected and
            // leaves the base key null.
            if (rootRegistryKey.Equals("ClassesRoot"))
            {
                baseRegistryKey = Registry.ClassesRoot;
            }
            else if (rootRegistryKey.Equals("CurrentConfig"))
            {
                baseRegistryKey = Registry.CurrentConfig;
            }
            else if (rootRegistryKey.Equals("CurrentUser"))
            {
                baseRegistryKey = Registry.CurrentUser;
            }
            else if (rootRegistryKey.Equals("LocalMachine"))
            {
                baseRegistryKey = Registry.LocalMachine;
            }
            else if (rootRegistryKey.Equals("PerformanceData"))
            {
                baseRegistryKey = Registry.PerformanceData;
            }
            else if (rootRegistryKey.Equals("Users"))
            {
                baseRegistryKey = Registry.Users;
            }
            else
            {
                log.Error("invalid base registry key");
                baseRegistryKey = null;
            }
        }

        /// <summary>
        /// Read a value from makes registry - HKLM.
        /// </summary>
        /// <param name="subKey">Registry path to read from.</param>
        /// <param name="KeyName">Read out value by given KeyName.</param>
        /// <returns> The value of the KeyName.</returns>
        public string Read(string subKey, string KeyName)
        {
            // Returns null when the sub key cannot be opened, "" when the value is missing or
            // reading fails, and otherwise the value converted to a string. Multi-string and
            // binary values therefore come back as type names such as "System.String[]".
            string resultValue = "";

            try
            {
                RegistryKey rk = baseRegistryKey;
                RegistryKey sk1 = rk.OpenSubKey(subKey);

                if (sk1 == null)
                {
                    return null;
                }

                object o = getValueIgnoreCase(sk1, KeyName);

                if (o != null)
                {
                    resultValue = Convert.ToString(o);
                }
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during Reading registry " + KeyName.ToUpper(), e);
            }
            log.Info("Read HLM/HKCU SubKey: " + subKey + ", KeyName: " + KeyName + " = " + resultValue);
            return resultValue;
        }

        public void testReadWrite()
        {
            try
            {
                string subKey = "SOFTWARE\\Siemens\\PridaLor\\Trace";
                // TypeOUC is checked first, so it decides the key when both flags are set.
                if (MainForm.TypeOUC)
                    subKey = "SOFTWARE\\Elmerio\\PridaLor\\Trace";
                else if (MainForm.TypeVDI)
                    subKey = "SOFTWARE\\Siemens\\Softphone\\Trace";
                string oldval = Read(subKey, "PathFile");

                // Saves PathFile, writes a marker, reads it back and restores the old value before
                // comparing, so the original is put back even when the check fails. A value that
                // did not exist before is restored as an empty string rather than removed.
                Write(subKey, "PathFile", "odcFilePath", true);
                string newVal = Read(subKey, "PathFile");

                if (oldval == null)
                {
                    oldval = "";
                }
                Write(subKey, "PathFile", oldval, true);

                // newVal is null when the key still cannot be opened after the write; Equals then
                // throws and the catch shows the message with its reason.
                if (!newVal.Equals("odcFilePath"))
                {
                    MessageBox.Show("Error during read/write registry operation!\n\nThe feature set of the application is restricted!",
                        "PridaLor Client Diagnosis",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error during read/write registry operation!\nThe feature set of the application is restricted!\n\nReason: " + e.Message,
                    "PridaLor Client Diagnosis",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Write a value to makes registry - HKLM.
        /// </summary>
        /// <param name="subKey">Registry path to write in.</param>
        /// <param name="KeyName">KeyName for the inserted value.</param>
        /// <param name="Value">The inserted value.</param>
        /// <returns> True, when the write operation was successfull, otherwise false.</returns>
        public bool Write(string subKey, string KeyName, object Value, bool Upper = true)
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                // CreateSubKey opens the key writable and creates any missing part of the path.
                RegistryKey sk1 = rk.CreateSubKey(subKey);

                // With Upper set, a new value gets the upper-cased name, but an existing value
                // matching without regard to case keeps its spelling. Writing "pathfile" over an
                // existing "PathFile" replaces "PathFile"; with no match, "PATHFILE" is created.
                if (Upper)
                    sk1.SetValue(getValueNameIgnoreCase(sk1, KeyName.ToUpper()), Value);
                else
                    sk1.SetValue(getValueNameIgnoreCase(sk1, KeyName), Value);
                log.Info("Write HKCU SubKey: " + subKey + ", KeyName: " + KeyName + " = " + Value);

                sk1.Close();
                return true;
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during Writing registry " + KeyName.ToUpper(), e);
                return false;
            }
        }

        /// <summary>
        /// Retrieves the name of each subKey entry.
        /// </summary>
        /// <param name="subKey">Registry path to read from.</param>
        /// <returns> A list of string values that contains all the subKeyNames.</returns>
        private IList<string> getListOfSubKeys(string subKey)
        {
            // Returns null when the key is missing but an empty list on an error;
            // getListForSubKeyInternal handles both.
            IList<string> resultValue = new List<string>();

            try
            {
                RegistryKey rk = baseRegistryKey;
                RegistryKey sk1 = rk.OpenSubKey(subKey);

                if (sk1 == null)
                {
                    return null;
                }

                resultValue = new List<string>(sk1.GetSubKeyNames());
                return resultValue;
            }
            catch (Exception e)
            {
                log.Error("unexpected exception during getListOfSubKeys", e);
                return resultValue;
            }
        }

        /// <summary>
        /// Retrieves an array of strings that contains all the value names associated with this key.
        /// </summary>
        /// <param name="subKey">Registry path to read from.</param>
        /// <returns> A string array that contains the value names for this key, or an empty array if no value names are found.</returns>
        private IList<string> getListOfKeys(string subKey)
        {
            // Unlike getListOfSubKeys, a missing key or an error gives an empty list, never null.
            IList<string> resultValue = new List<string>();

            try
            {
                RegistryKey rk = baseRegistryKey;
                RegistryKey sk1 = rk.OpenSubKey(subKey);

                if (sk1 != null)
                {
                    resultValue = new List<string>(sk1.GetValueNames());
                }
            }
            catch (Exception e)
            {
                log.Error("unexpected exception during getListOfSubKeys", e);
                return resultValue;
            }
            return resultValue;
        }

        /// <summary>
        /// Delete given subtree.
        /// </summary>
        /// <param name="subKey">Registry path to read from.</param>
        /// <returns>True, when the delete operation was successfull, otherwise false.</returns>
        public bool DeleteSubKeyTree(string subKey)
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                // DeleteSubKeyTree throws for a missing key, so existence is checked first; a key
                // that is already absent still counts as success.
                RegistryKey sk1 = rk.OpenSubKey(subKey);

                if (sk1 != null)
                    rk.DeleteSubKeyTree(subKey);
                return true;
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during DeleteSubKey " + subKey, e);
                return false;
            }
        }

        public bool DeleteKey(string subKey, string keyName)
        {
            try
            {
                RegistryKey rk = baseRegistryKey;
                // CreateSubKey opens the key writable but also creates it when absent, so a call
                // on a missing key leaves an empty key behind. DeleteValue throws for a value that
                // does not exist, which makes this return false.
                RegistryKey sk1 = rk.CreateSubKey(subKey);

                if (sk1 == null) return true;

                sk1.DeleteValue(keyName);
                log.Info("successful delete " + sk1.Name + "." + keyName);

                return true;
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during Deleting SubKey " + keyName, e);
                return false;
            }
        }

        /// <summary>
        /// Sets the checkbox to its corresponding checked or unchecked state by read out the entry from the registry.
        /// </summary>
        /// <param name="checkBox">CheckBox, which be set.</param>
        /// <param name="subkey">Registry path to read from.</param>
        /// <param name="key">Key, which entry determined the state of the checkbox.</param>
        /// <returns>Returns true if the checkbox is checked, otherwise false.</returns>
        public bool setCheckBoxViaRegistry(CheckBox checkBox, string subkey, string key)
        {
            bool res = false;

            string resultStr = Read(subkey, key);

            // Only the exact strings "0" and "1" are understood. Any other stored text, such as
            // "true" or "2", as well as a missing value, leaves the box unchecked. A null checkBox
            // still gets the result returned.
            if (!string.IsNullOrEmpty(resultStr))
            {
                if (resultStr.Equals(Convert.ToString(0)))
                {
                    res = false;
                }
                else if (resultStr.Equals(Convert.ToString(1)))
                {
                    res = true;
                }
            }
            else
            {
                res = false;
            }
            if (checkBox != null)
            {
                checkBox.Checked = res;
            }
            return res;
        }

        /// <summary>
        /// Sets the NumericUpDown value of corresponding key entry by read out the entry from the registry.
        /// </summary>
        /// <param name="numericUpDown">NumericUpDown to set.</param>
        /// <param name="subKey">Registry path to read from.</param>
        /// <param name="key">Key, which entry determined the state of the numericUpDown.</param>
        public void setnumericUpDown(NumericUpDown numericUpDown, string subKey, string key)
        {
            string resultStr = Read(subKey, key);

            if (!string.IsNullOrEmpty(resultStr))
            {
                // The control is enabled before conversion. A non-numeric value (FormatException)
                // or one outside the control's Minimum to Maximum range
                // (ArgumentOutOfRangeException) therefore leaves it enabled and propagates to the
                // caller.
                numericUpDown.Enabled = true;
                numericUpDown.Value = Convert.ToInt32(resultStr);
            }
            else
            {
                numericUpDown.Enabled = false;
            }
        }

        /// <summary>
        /// Sets the ComboBox text of corresponding key entry by read out the entry from the registry.
        /// </summary>
        /// <param name="comboBox">ComboBox to set.</param>
        /// <param name="subkey">Registry path to read from.</param>
        public void setLevelComboBox(ComboBox comboBox, string subkey)
        {
            string resultStr = Read(subkey, "level");

            if (!string.IsNullOrEmpty(resultStr))
            {
                resultStr = resultStr.ToUpper();

                bool found = false;
                comboBox.Enabled = true;
                // The foreach casts every item to string, so the combo box must hold only strings;
                // matching ignores case, and with several matches the last one stays selected.
                foreach (string item in comboBox.Items)
                {
                    if (item.ToUpper().Equals(resultStr))
                    {
                        comboBox.SelectedItem = item;
                        comboBox.Text = item;
                        found = true;
                    }
                }
                // A stored level without a matching item shows "Unknown" while the box stays
                // enabled; only a missing level disables it.
                if (!found)
                {
                    comboBox.Text = "Unknown";
                }
            }
            else
            {
                comboBox.Text = "--------";
                comboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Reads out the entry from the registry and splits the part with the trace file path.
        /// </summary>
        /// <returns>Part with the trace file path.<returns>
        private string readTraceRootFromRegistry(string rootRegKey)
        {
            string tracepath = null;
            string pathFile = Read(rootRegKey, "PathFile");
            if (!string.IsNullOrEmpty(pathFile))
            {
                // Strips the file name from PathFile and keeps its folder with a trailing
                // backslash: "C:\Trace\app.log" gives "C:\Trace\", and "C:\Trace\logs\" first
                // loses its final backslash and also gives "C:\Trace\". A value with no backslash
                // after its first character yields null.
                if (pathFile.EndsWith("\\"))
                {
                    pathFile = pathFile.Remove(pathFile.Length - 1);
                }
                int i = pathFile.LastIndexOf("\\");
                if (i > 0)
                {
                    tracepath = pathFile.Remove(i);
                }

                if (tracepath != null && !tracepath.EndsWith("\\"))
                {
                    tracepath += "\\";
                }
            }
            return tracepath;
        }

        internal IDictionary<string, string> getListForSubKey(string subKey)
        {
            IDictionary<string, string> result = null;

            // deepOfSubKey must be set before the first internal call; at that call the depth
            // difference is zero, so the top-level result is never null.
            deepOfSubKey = countOfSlash(subKey);

            log.Debug("start with subKey " + subKey + " with deepOfSubKey=" + deepOfSubKey);

            bool found = checkIfSubKeyExist(subKey);


            if (found)
            {
                result = getListForSubKeyInternal(subKey);

                if (result != null)
                {
                    log.Debug("result for subkey : " + subKey);
                    foreach (KeyValuePair<string, string> entry in result)
                    {
                        log.Debug(entry.Key + " : " + entry.Value);
                    }
                }
                else
                {
                    log.Warn("result for subkey " + subKey + " is null");
                }
            }
            else
            {
                log.Warn("subkey " + subKey + " does not exists");
                // A missing key yields one marker entry keyed by the sub key path, so every result
                // holds at least one entry. Callers that count entries must screen the marker out,
                // as checkDisabledItems and getCountOfAddins do.
                result = new Dictionary<string, string>();
                result.Add(subKey, "REGISTRY KEY DOES NOT EXISTS !!!!");
            }

            return result;
        }

        public bool checkIfSubKeyExist(string subKey, string KeyName)
        {
            // True only when the key exists and holds a value named KeyName, found with the same
            // case fallback as Read; any error gives false.
            try
            {
                RegistryKey rk = baseRegistryKey;
                RegistryKey sk1 = rk.OpenSubKey(subKey);

                if (sk1 == null)
                {
                    return false;
                }

                object o = getValueIgnoreCase(sk1, KeyName);

                if (o != null)
                {
                    return true;
                }

            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during Reading registry " + KeyName.ToUpper(), e);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Value names are case-insensitive in the Windows registry, and Write stores them
        /// upper-cased. Mono's file-backed registry matches names exactly, so a name that is not
        /// found as given is looked up without regard to case.
        /// </summary>
        private static object getValueIgnoreCase(RegistryKey key, string name)
        {
            // GetValue gives null for a missing name, so only then is a case-insensitive match
            // tried. If nothing matches, getValueNameIgnoreCase returns the same name and the
            // second lookup also yields null.
            object o = key.GetValue(name);
            if (o == null && name != null)
            {
                o = key.GetValue(getValueNameIgnoreCase(key, name));
            }
            return o;
        }

        /// <summary>
        /// The name of an existing value that matches name without regard to case, else name, so
        /// that a write replaces the value instead of adding a second one under Mono.
        /// </summary>
        private static string getValueNameIgnoreCase(RegistryKey key, string name)
        {
            // When several names differ only in case, the first one in GetValueNames order wins.
            foreach (string valueName in key.GetValueNames())
            {
                if (string.Equals(valueName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return valueName;
                }
            }
            return name;
        }

        public bool checkIfSubKeyExist(string subKey)
        {

            // A read error is also reported as a missing key.
            bool resultValue = false;

            try
            {
                RegistryKey rk = baseRegistryKey;
                RegistryKey sk1 = rk.OpenSubKey(subKey);

                if (sk1 == null)
                {
                    resultValue = false;
                    log.Debug("subkey " + subKey + " does not exists");
                }
                else
                {
                    resultValue = true;
                    log.Debug("subkey " + subKey + " exists");
                }
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during Reading registry in function checkIfSubKeyExist for subkey" + subKey, e);
            }

            return resultValue;
        }

        private int countOfSlash(string subKey)
        {
            // "Software\Microsoft\Office" gives 2; forward slashes are not counted.
            int counter = 0;
            char[] charArray = subKey.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                if (charArray[i] == '\\')
                {
                    counter++;
                }
            }
            return counter;
        }

        private IDictionary<string, string> getListForSubKeyInternal(string subKey)
        {
            log.Debug("getListForSubKeyInternal for subkey : " + subKey);

            // Depth is measured from the starting key. Starting from "A\B" (one backslash),
            // "A\B\1\2\3\4\5" (six) is still read with a difference of 5, but its children
            // (difference 6) return null and are left out.
            if ((countOfSlash(subKey) - deepOfSubKey) > 5)
            {
                log.Debug("break deeper search recursion");
                return null;
            }

            IDictionary<string, string> result = new Dictionary<string, string>();

            IList<string> keyList = getListOfKeys(subKey);

            if (keyList != null)
            {
                if (keyList.Count > 0)
                {
                    foreach (string key in keyList)
                    {
                        string value = Read(subKey, key);
                        // Entries are keyed by the key path plus value name; the default value,
                        // named "", gives a key ending in a backslash.
                        string pathKey = subKey + @"\" + key;

                        log.Debug("add key <" + key + "," + value + ">");
                        result.Add(new KeyValuePair<string, string>(pathKey, value));
                    }
                }
                else
                {
                    log.Debug("keyList.count = 0");
                }
            }
            else
            {
                log.Debug("keyList is null");
            }

            IList<string> subKeyList = getListOfSubKeys(subKey);

            if (subKeyList != null)
            {
                if (subKeyList.Count > 0)
                {
                    foreach (string subKeyStr in subKeyList)
                    {
                        string deepSubKey = subKey + @"\" + subKeyStr;
                        log.Debug("deepSubKey : " + deepSubKey);
                        IDictionary<string, string> deepList = getListForSubKeyInternal(deepSubKey);
                        if (deepList != null)
                        {
                            foreach (KeyValuePair<string, string> entry in deepList)
                            {
                                log.Debug("add key <" + entry.Key + "," + entry.Value + ">");
                                // result.Add throws on a duplicate path. That happens when a value
                                // and an empty child key of this key share a name, since both end
                                // up as this key's path plus that name.
                                result.Add(entry);
                            }
                        }
                        else
                        {
                            log.Debug("deepList = null");
                        }
                    }
                }
                else
                {
                    log.Debug("subKeyList.Count = 0");
                }
            }
            else
            {
                log.Debug("subKeyList = 0");
            }

            // A key with no values and no reachable content still appears, as one entry with an
            // empty value.
            if (result.Count == 0)
            {
                result.Add(subKey, "");
            }

            return result;
        }

        /// <summary>
        /// A missing key is checked separately, so its marker entry does not count as a disabled
        /// item.
        /// </summary>
        public bool checkDisabledItems()
        {
            bool retVal = false;
            try
            {
                IDictionary<string, string> res_DisabledItems_Outlook2003 = getListForSubKey("Software\\Microsoft\\Office\\11.0\\Outlook\\Resiliency\\DisabledItems");
                IDictionary<string, string> res_DisabledItems_Outlook2007 = getListForSubKey("Software\\Microsoft\\Office\\12.0\\Outlook\\Resiliency\\DisabledItems");
                // The existence check screens out the missing-key marker. An existing key with no
                // values still yields its own empty marker entry, so a count of 1 already sets
                // retVal.
                if (res_DisabledItems_Outlook2003 != null && checkIfSubKeyExist("Software\\Microsoft\\Office\\11.0\\Outlook\\Resiliency\\DisabledItems"))
                {
                    if (res_DisabledItems_Outlook2003.Count > 0)
                    {
                        retVal = true;
                    }
                }
                if (res_DisabledItems_Outlook2007 != null && checkIfSubKeyExist("Software\\Microsoft\\Office\\12.0\\Outlook\\Resiliency\\DisabledItems"))
                {
                    if (res_DisabledItems_Outlook2007.Count > 0)
                    {
                        retVal = true;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during checkDisabledItems", e);
            }
            return retVal;
        }

        public IList<string> getListOfFriendlyNames()
        {
            IList<string> retVal = null;
            try
            {
                IDictionary<string, string> res_keys = getListForSubKey("Software\\Microsoft\\Office\\Outlook\\Addins");
                IList<string> friendly_names = new List<string>();
                foreach (KeyValuePair<string, string> entry in res_keys)
                {
                    string key = entry.Key;
                    // Matches "FriendlyName" anywhere in the path, including sub key names, in
                    // this instance's hive. A missing Addins key gives only the marker and so an
                    // empty list; an error returns null.
                    if (key.Contains("FriendlyName"))
                    {
                        friendly_names.Add(entry.Value);
                    }
                }
                retVal = friendly_names;
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during getCountOfAddins", e);
            }
            return retVal;
        }

        public int getCountOfAddins()
        {
            int retVal = 0;
            try
            {
                IDictionary<string, string> res_keys = getListForSubKey("Software\\Microsoft\\Office\\Outlook\\Addins");
                IList<string> names = new List<string>();
                foreach (KeyValuePair<string, string> entry in res_keys)
                {
                    string key = entry.Key;
                    // Reduces each path to the add-in key name, e.g.
                    // "Software\...\Addins\Foo.Connect\LoadBehavior" becomes "Foo.Connect". A path
                    // with no further backslash is already the add-in key name; the marker entry
                    // of a missing key is skipped.
                    if (!key.StartsWith("Software\\Microsoft\\Office\\Outlook\\Addins\\"))
                        continue;
                    key = key.Replace("Software\\Microsoft\\Office\\Outlook\\Addins\\", "");
                    int slash_index = key.IndexOf('\\');
                    if (slash_index >= 0)
                        key = key.Remove(slash_index);
                    // Each add-in key is counted once however many values or sub keys it has, so
                    // two values under Foo.Connect add 1.
                    if (!names.Contains(key))
                    {
                        names.Add(key);
                    }
                }
                retVal = names.Count;
            }
            catch (Exception e)
            {
                log.Error("unexpected Exception during getCountOfAddins", e);
            }
            return retVal;
        }

        public bool isPridaLorFusionClientForOutlookInstalled()
        {
            bool retVal = false;
            // Reads LocalMachine whatever hive this instance wraps; only a non-empty WriteToFile
            // value counts as installed, while a missing key (null) or missing value ("") does
            // not.
            RegistryUtils registryUtils = new RegistryUtils("LocalMachine");
            // HLM\SOFTWARE\Siemens\OptiClient\Trace"
            string res = registryUtils.Read(@"SOFTWARE\Siemens\OptiClient\Trace", "WriteToFile");

            if (!string.IsNullOrEmpty(res))
            {
                retVal = true;
            }

            log.Error("isPridaLorFusionClientForOutlookInstalled() = " + retVal);
            return retVal;
        }


        public string readCurrentVersionAppPath(string executable)
        {
            // An empty value name reads the key's default value, which under App Paths holds the
            // full path registered for that executable, such as "app.exe"; null when the key is
            // absent.
            return Read("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + executable, "");
        }

        public string readODCDumpFolder()
        {
            // Reads the folder configured for local crash dumps of that executable; null when no
            // such key exists.
            return Read("SOFTWARE\\Microsoft\\Windows\\Windows Error Reporting\\LocalDumps\\Elmerio.PridaLor.Exe", "DumpFolder");
        }

        public bool isPridaLorFusionClientForOutlookInstalledII()
        {
            bool retVal = false;
            RegistryUtils registryUtils = new RegistryUtils("LocalMachine");

            // Copying into a SortedList orders the values by their paths; the marker of a missing
            // Addins key never contains the searched text, giving false.
            SortedList<string, string> addinEntries = new SortedList<string, string>(registryUtils.getListForSubKey("Software\\Microsoft\\Office\\Outlook\\Addins"));

            IList<string> entryValues = addinEntries.Values;

            if (entryValues.Count > 0)
            {
                IEnumerator<string> valueEnumerator = entryValues.GetEnumerator();
                valueEnumerator.MoveNext();
                // The loop ends once Current turns null, which is what it reads after MoveNext has
                // passed the last value.
                while (valueEnumerator.Current != null)
                {
                    string name = valueEnumerator.Current;
                    if (name.Contains("PridaLor Fusion"))
                    {
                        retVal = true;
                        break;
                    }
                    valueEnumerator.MoveNext();
                }
            }

            log.Error("isPridaLorFusionClientForOutlookInstalled() = " + retVal);
            return retVal;
        }

        /// <summary>
        /// Copies only the values of the key itself, not its sub keys, keeping each value's
        /// registry kind. Same-named values under CurrentUser are overwritten and others there are
        /// left alone; nothing happens when the LocalMachine key is missing.
        /// </summary>
        public static void CopyLocalMachineToCurrentUser(string subKey)
        {
            try
            {
                RegistryKey keyFromLocalMachine = Registry.LocalMachine.OpenSubKey(subKey);
                RegistryKey keyFromCurrentUser = Registry.CurrentUser.OpenSubKey(subKey, true);

                if (keyFromLocalMachine == null)
                    return;

                if (keyFromCurrentUser == null)
                {
                    keyFromCurrentUser = Registry.CurrentUser.CreateSubKey(subKey);
                }


                foreach (string valueName in keyFromLocalMachine.GetValueNames())
                {
                    object objValue = keyFromLocalMachine.GetValue(valueName);
                    RegistryValueKind valKind = keyFromLocalMachine.GetValueKind(valueName);
                    keyFromCurrentUser.SetValue(valueName, objValue, valKind);
                }
                keyFromCurrentUser.Close();
                keyFromLocalMachine.Close();
            }
            catch (Exception e)
            {
                log.Error("exception on CopyODCLocalMachineToCurrentUser() = " + e);
            }
        }

        /// <summary>
        /// Same copy as CopyLocalMachineToCurrentUser, fixed to the SoftOla trace key.
        /// </summary>
        public static void CopySoftOlaLocalMachineToCurrentUser()
        {
            try
            {
                string subKey = @"SOFTWARE\Siemens\SoftOla\Trace";
                RegistryKey keyFromLocalMachine = Registry.LocalMachine.OpenSubKey(subKey);
                // The CurrentUser key is opened writable so that values can also be copied into
                // an existing key.
                RegistryKey keyFromCurrentUser = Registry.CurrentUser.OpenSubKey(subKey, true);

                if (keyFromLocalMachine == null)
                    return;

                if (keyFromCurrentUser == null)
                {
                    keyFromCurrentUser = Registry.CurrentUser.CreateSubKey(subKey);
                }


                foreach (string valueName in keyFromLocalMachine.GetValueNames())
                {
                    object objValue = keyFromLocalMachine.GetValue(valueName);
                    RegistryValueKind valKind = keyFromLocalMachine.GetValueKind(valueName);
                    keyFromCurrentUser.SetValue(valueName, objValue, valKind);
                }
                keyFromCurrentUser.Close();
                keyFromLocalMachine.Close();
            }
            catch (Exception e)
            {
                log.Error("exception on CopyODCLocalMachineToCurrentUser() = " + e);
            }
        }

    }
}
