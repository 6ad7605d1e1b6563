/*
 * Saves the four tunable logging values of a settings object as "Name: value" lines in the
 * per-user or machine-wide config file, using the same folders and format that IniLogSettings
 * reads. Any failure, including an unsupported scope, returns false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace PridaLor.Logger
{
    public static class IniLogSettingsWriter
    {
        /// <summary>
        /// SystemDefaults and any scope other than the two handled throw inside the try and so
        /// return false; install-directory defaults cannot be written here.
        /// </summary>
        public static bool Write(BaseLogSettings settings, string configFile, SettingsScope scope = SettingsScope.CurrentUser)
        {
            try
            {
                // determine config file
                if (scope == SettingsScope.LocalMachine)
                {
                    configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"PridaLor\Logging", configFile);

                }
                else if( scope == SettingsScope.CurrentUser)
                {
                    configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"PridaLor\Logging", configFile);
                }
                else
                {
                    throw new Exception("cannot write to scope " + scope.ToString());
                }

                // build file content
                List<string> l = new List<string>();
                var properties = typeof(BaseLogSettings).GetProperties();
                foreach (var p in properties)
                {
                    // Skips the scope and path properties, leaving WriteLog, Verbosity,
                    // MaxBackupCount and MaxFileSize; all four are written, so reading the file
                    // back marks each with this scope.
                    if( p.Name.ToLower().EndsWith("scope") ||
                        p.Name.ToLower() == "directory" ||
                        p.Name.ToLower() == "filename" ||
                        p.Name.ToLower() == "fullpath")
                    {
                        continue;
                    }
                    var val = p.GetValue(settings);
                    if (val == null)
                        continue;
                    string s = null;
                    if (p.PropertyType == typeof(PridaLor.Logger.Level))
                    {
                        // Level text from LevelToString round-trips through StringToLevel; bools
                        // are written as True or False, which ParseBool accepts.
                        s = BaseLogSettings.LevelToString((Level)val);
                    }
                    else
                    {
                        s = val.ToString();
                    }
                    if (s != null)
                    {
                        l.Add(p.Name + ": " + s);
                    }
                }

                // ensure directory exists
                var fi = new FileInfo(configFile);
                if (!fi.Directory.Exists)
                {
                    Directory.CreateDirectory(fi.DirectoryName);
                }

                // write file
                File.WriteAllLines(configFile, l.ToArray());

                // done
                return true;
            }
            catch { }

            return false;
        }
    }
}
