/*
 * Builds logging settings from registry values under keyPath in the current-user and local-machine
 * hives. Each hive is read into a temporary BaseLogSettings whose scope fields mark the values
 * found. The two are merged with copyProperties, user first and machine second, so machine values
 * win. Value names match BaseLogSettings property names, and a value named "level" fills Verbosity
 * when no Verbosity value exists.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace PridaLor.Logger
{
    public class RegistryLogSettings : BaseLogSettings
    {
        public RegistryLogSettings(string logFileName, string logFolderName, string keyPath)
        {
            initPaths(logFileName, logFolderName);
            BaseLogSettings userSettings = readFromRegKey(SettingsScope.CurrentUser, keyPath);
            BaseLogSettings machine = readFromRegKey(SettingsScope.LocalMachine, keyPath);
            // User values are merged first so the machine-wide values merged second override them;
            // there is no install-directory layer here.
            copyProperties(userSettings);
            copyProperties(machine);
        }

        /// <summary>
        /// Only CurrentUser and LocalMachine are accepted; the machine hive is opened in the 32-bit
        /// view, matching RegistryLogSettingsWriter's default, while the user hive uses the default
        /// view.
        /// </summary>
        protected static BaseLogSettings readFromRegKey(SettingsScope scope, string keyPath)
        {
            RegistryHive hive = RegistryHive.CurrentUser;
            RegistryView wow = RegistryView.Default;
            BaseLogSettings result = new BaseLogSettings();
            if (scope == SettingsScope.LocalMachine)
            {
                hive = RegistryHive.LocalMachine;
                wow = RegistryView.Registry32;
            }
            else if (scope != SettingsScope.CurrentUser)
            {
                throw new Exception("invalid scope for registry settings");
            }

            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, wow))
            {
                if (baseKey != null)
                {
                    // OpenSubKey opens read-only and returns null for a missing key, leaving all
                    // scopes null so the merge changes nothing.
                    using (RegistryKey settingsKey = baseKey.OpenSubKey(keyPath))
                    {
                        if (settingsKey != null)
                        {
                            var type = typeof(BaseLogSettings);
                            var properties = type.GetProperties();
                            foreach (var pi in properties)
                            {
                                // Scope and path properties are not read from the registry, only
                                // the four tunable values.
                                if (pi.Name.ToLower().EndsWith("scope") ||
                                    pi.Name.ToLower() == "directory" ||
                                    pi.Name.ToLower() == "filename" ||
                                    pi.Name.ToLower() == "fullpath")
                                {
                                    continue;
                                }

                                // set value from registry
                                var val = settingsKey.GetValue(pi.Name);
                                if (val != null)
                                {
                                    var pi_type = pi.PropertyType;
                                    if (pi_type == typeof(bool))
                                    {
                                        // A DWORD arrives as a boxed int, which ParseBool treats
                                        // as true when nonzero; a string such as "yes" also works.
                                        pi.SetValue(result, ParseBool(val));
                                    }
                                    else if (pi_type == typeof(int))
                                    {
                                        int iv = 0;
                                        // Accepts a DWORD or a numeric string; other text leaves
                                        // the default but still marks the scope below.
                                        if (Int32.TryParse(val.ToString(), out iv))
                                            pi.SetValue(result, iv);
                                    }
                                    else if (pi_type == typeof(PridaLor.Logger.Level))
                                    {
                                        pi.SetValue(result, BaseLogSettings.StringToLevel(val.ToString()));
                                    }
                                    else
                                    {
                                        pi.SetValue(result, val.ToString());
                                    }

                                    // set scope if available
                                    var scopeProperty = type.GetProperty(pi.Name + "Scope");
                                    if (scopeProperty != null)
                                    {
                                        scopeProperty.SetValue(result, scope);
                                    }
                                }
                            }

                            // A value named "level" sets Verbosity only if this hive had no
                            // Verbosity value.
                            if (!result.VerbosityScope.HasValue)
                            {
                                var val = settingsKey.GetValue("level");
                                if (val != null)
                                {
                                    var pi = type.GetProperty("Verbosity");
                                    pi.SetValue(result, BaseLogSettings.StringToLevel(val.ToString()));
                                    var scopeProperty = type.GetProperty(pi.Name + "Scope");
                                    if (scopeProperty != null)
                                    {
                                        scopeProperty.SetValue(result, scope);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
