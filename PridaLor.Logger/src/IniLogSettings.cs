/*
 * Builds logging settings from colon-separated text files read from up to three locations. Each
 * location is parsed into a temporary BaseLogSettings whose scope fields mark the keys it
 * contained. The constructor merges them in order: install-directory defaults, then the current
 * user's file, then the machine-wide file, so the machine value wins for any key present in
 * several. Keys are matched to BaseLogSettings property names through reflection, and values are
 * converted according to the property's type.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;

namespace PridaLor.Logger
{
    public class IniLogSettings : BaseLogSettings
    {

        /// <summary>
        /// initPaths runs first, so a blank file name throws before any file is read.
        /// </summary>
        public IniLogSettings(string logFileName, string logFolderName, string configFile, string installDir = null)
        {
            // calc full log directory path etc.
            initPaths(logFileName, logFolderName);

            // read config file
            BaseLogSettings userSettings = readFromFile(SettingsScope.CurrentUser, configFile);
            BaseLogSettings machineSettings = readFromFile(SettingsScope.LocalMachine, configFile);

            // read factory defaults if installDir is valid
            if ( !string.IsNullOrWhiteSpace(installDir))
            {
                BaseLogSettings factorySettings = readFromFile(SettingsScope.SystemDefaults, configFile, installDir);
                // Merged first so user and machine values can override these defaults, even though
                // the user and machine files were read earlier.
                copyProperties(factorySettings);
            }

            // set values
            copyProperties(userSettings);
            // Applied after the user file, so machine-wide values take precedence.
            copyProperties(machineSettings);
        }

        /// <summary>
        /// A missing file yields an instance with all scopes null, which copyProperties ignores;
        /// configFile is resolved against the scope's folder, and any other scope value leaves the
        /// name unchanged.
        /// </summary>
        protected static BaseLogSettings readFromFile(SettingsScope scope, string configFile, string installDir = null)
        {
            BaseLogSettings result = new BaseLogSettings();

            // find config file
            switch (scope)
            {
                case SettingsScope.CurrentUser:
                    configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"PridaLor\Logging", configFile);
                    break;
                case SettingsScope.LocalMachine:
                    configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PridaLor\Logging", configFile);
                    break;
                case SettingsScope.SystemDefaults:
                    // Factory defaults need the install directory, so this scope without one
                    // throws.
                    if ( string.IsNullOrWhiteSpace(installDir))
                    {
                        throw new Exception("missing installdir in function call");
                    }
                    configFile = Path.Combine(installDir, "logconfig", configFile);
                    break;
            }

            if (File.Exists(configFile))
            {
                var lines = File.ReadAllLines(configFile);
                var type = typeof(BaseLogSettings);
                var properties = type.GetProperties();
                foreach (var l in lines)
                {
                    // Lines starting with # after trimming are comments; lines without a colon are
                    // skipped below.
                    if (!String.IsNullOrWhiteSpace(l) && !l.Trim().StartsWith("#"))
                    {
                        var i = l.IndexOf(':');
                        if (i >= 0)
                        {
                            // read key
                            var key = l.Substring(0, i++).Trim().ToLower();

                            // read value
                            var val = l.Substring(i).Trim();

                            // set property
                            if (!String.IsNullOrWhiteSpace(val))
                            {
                                // Key comparison is case-insensitive against public property
                                // names; unknown keys are ignored.
                                var pi = properties.Where(p => p.Name.ToLower() == key).FirstOrDefault();
                                if (pi != null)
                                {
                                    // set property
                                    var propertyType = pi.PropertyType;
                                    if (propertyType == typeof(bool))
                                    {
                                        pi.SetValue(result, ParseBool(val));
                                    }
                                    else if (propertyType == typeof(int))
                                    {
                                        int iv = 0;
                                        // Non-numeric text leaves the int at its default, but the
                                        // matching scope is still set below, so that default is
                                        // merged with this file's scope.
                                        if (Int32.TryParse(val, out iv))
                                            pi.SetValue(result, iv);
                                    }
                                    else if( propertyType == typeof(Level))
                                    {
                                        // Unrecognised level text becomes Level.N rather than
                                        // keeping the default.
                                        pi.SetValue(result, StringToLevel(val.ToString()));
                                    }
                                    else
                                    {
                                        // Other property types get the raw string; Directory,
                                        // FileName and FullPath can be set this way on the
                                        // temporary object, but copyProperties never copies them.
                                        pi.SetValue(result, val);
                                    }

                                    // set scope if available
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
        /// <summary>
        /// Lists only the values, without path or scopes, each line starting with a newline.
        /// </summary>
        public string GetAsString()
        {
            string s = String.Empty;
            s += "\nWriteLog: " + WriteLog.ToString();
            s += "\nVerbosity: " + Verbosity.ToString();
            s += "\nMaxBackupCount: " + MaxBackupCount.ToString();
            s += "\nMaxFileSize: " + MaxFileSize.ToString();
            return s;
        }
    }
}
