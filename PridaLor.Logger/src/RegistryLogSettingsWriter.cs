/*
 * Stores logging settings in the registry under keyPath for the current user or the whole machine,
 * and can copy the merged registry settings into an INI-style file. Write creates the key if
 * needed and stores the four tunable values with types the reader accepts. Both methods report
 * failure by returning false rather than throwing.
 */
using System;
using System.Reflection;
using Microsoft.Win32;

namespace PridaLor.Logger
{
    public static class RegistryLogSettingsWriter
    {
        /// <summary>
        /// For LocalMachine the caller's view is used, defaulting to the 32-bit view that
        /// RegistryLogSettings reads; for CurrentUser the view is forced to Default. Other scopes
        /// throw and return false, as does writing the machine hive without sufficient rights.
        /// </summary>
        public static bool Write(BaseLogSettings settings, string keyPath, SettingsScope scope = SettingsScope.CurrentUser, RegistryView wow = RegistryView.Registry32)
        {
            try
            {
                // open registry base key
                RegistryHive hive = RegistryHive.CurrentUser;
                if (scope == SettingsScope.LocalMachine)
                {
                    hive = RegistryHive.LocalMachine;
                }
                else if (scope == SettingsScope.CurrentUser)
                {
                    wow = RegistryView.Default;
                }
                else
                {
                    throw new Exception("cannot write to scope " + scope.ToString());
                }

                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, wow))
                {
                    if (baseKey != null)
                    {
                        // create key if it doesn't exist
                        using (RegistryKey settingsKey = baseKey.OpenSubKey(keyPath, true))
                        {
                            if (settingsKey == null)
                            {
                                using (RegistryKey newKey = baseKey.CreateSubKey(keyPath, true))
                                {
                                }
                            }
                        }

                        // open key now
                        using (RegistryKey settingsKey = baseKey.OpenSubKey(keyPath, true))
                        {
                            if (settingsKey != null)
                            {
                                // set values
                                var properties = typeof(BaseLogSettings).GetProperties();
                                foreach (var p in properties)
                                {
                                    if (p.Name.ToLower().EndsWith("scope") ||
                                        p.Name.ToLower() == "directory" ||
                                        p.Name.ToLower() == "filename" ||
                                        p.Name.ToLower() == "fullpath")
                                    {
                                        continue;
                                    }
                                    var val = p.GetValue(settings);
                                    if (val == null)
                                        continue;
                                    var type = p.PropertyType;
                                    var kind = RegistryValueKind.String;
                                    // Levels are stored as text from LevelToString so the reader's
                                    // StringToLevel parses them back.
                                    if (type == typeof(PridaLor.Logger.Level))
                                    {
                                        settingsKey.SetValue(p.Name, BaseLogSettings.LevelToString((Level)val), kind);
                                    }
                                    else
                                    {
                                        // bool and int become DWORDs, so true is stored as 1 and
                                        // read back by ParseBool as nonzero.
                                        if (type == typeof(bool) || type == typeof(int))
                                            kind = RegistryValueKind.DWord;
                                        settingsKey.SetValue(p.Name, val, kind);
                                    }
                                }

                                // remove obsolete entries
                                if (settingsKey.GetValue("level") != null)
                                {
                                    settingsKey.DeleteValue("level");
                                }
                            }
                        }
                    }
                }

                // done
                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Reads both registry hives merged, machine over user over defaults, and writes the result
        /// to the INI file of the given scope; the two name arguments only feed initPaths, whose
        /// paths the INI writer skips.
        /// </summary>
        public static bool MigrateSettingsToIniFile(string keyPath, string configFile, SettingsScope scope = SettingsScope.CurrentUser)
        {
            try
            {
                var settings = new RegistryLogSettings("bogus", "bogus", keyPath);
                // Returns the writer's own success flag; a failure while reading the registry
                // lands in the catch and returns false.
                return IniLogSettingsWriter.Write(settings, configFile, scope);
            }
            catch { }

            return false;
        }

    }
}
