/*
 * Turns two appSettings entries into a log level and a log file path, which LoggerConfiguration
 * reads once to seed its static fields. Both readers go through Read, which maps a missing key or
 * an unreadable config file to null, so either case falls back to the defaults instead of
 * throwing.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Siemens.Diagnostics.Logging.Configuration
{
    /// <summary>
    /// Reads the logging settings from the application's config file (appSettings):
    /// "Siemens.Diagnostics.Logging.Level" (Debug, Info, Warn, Error, Fatal, Off; default Info) and
    /// "Siemens.Diagnostics.Logging.File" (environment variables expanded; default
    /// %TEMP%\Elmerio\&lt;entry assembly name&gt;.log).
    /// </summary>
    public static class LoggingSettings
    {
        public const string LevelKey = "Siemens.Diagnostics.Logging.Level";
        public const string FileKey = "Siemens.Diagnostics.Logging.File";

        public static LogLevel ReadLevel()
        {
            LogLevel level;
            string value = Read(LevelKey);
            // Parses case-insensitively: "warn" gives Warn, while "verbose" fails and falls back
            // to Info.
            if (value != null && Enum.TryParse(value, true, out level))
                return level;
            return LogLevel.Info;
        }

        public static string ReadLogFilePath()
        {
            string value = Read(FileKey);
            // An empty entry counts as unset and takes the default path.
            if (!string.IsNullOrEmpty(value))
                return Environment.ExpandEnvironmentVariables(value);
            string temp = Environment.GetEnvironmentVariable("TEMP");
            if (string.IsNullOrEmpty(temp))
                temp = Path.GetTempPath();
            Assembly entry = Assembly.GetEntryAssembly();
            // GetEntryAssembly is null when no managed entry point started the process. For
            // example, entry "Client" with TEMP C:\Temp gives C:\Temp\Elmerio\Client.log.
            string name = entry != null ? entry.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
            return Path.Combine(temp, "Elmerio", name + ".log");
        }

        private static string Read(string key)
        {
            try
            {
                return ConfigurationManager.AppSettings[key];
            }
            catch (ConfigurationErrorsException)
            {
                return null;
            }
        }
    }
}
