using System;
using System.IO;
using System.Threading;
using Siemens.Diagnostics.Logging.Configuration;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// Where and from which level the loggers write. Every line goes to the log file; with
    /// console output active it goes to the console as well. Level and file start from the
    /// application's settings (LoggingSettings).
    /// </summary>
    public static class LoggerConfiguration
    {
        private static readonly object sync = new object();
        private static LogLevel level = LoggingSettings.ReadLevel();
        private static string logFilePath = LoggingSettings.ReadLogFilePath();
        private static bool consoleOutputActive = false;

        /// <summary>
        /// Lowest level written.
        /// </summary>
        public static LogLevel Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// File the lines are appended to; its folder is created on the first write. Null or
        /// empty writes no file.
        /// </summary>
        public static string LogFilePath
        {
            get { return logFilePath; }
            set { logFilePath = value; }
        }

        public static bool ConsoleOutputActive
        {
            get { return consoleOutputActive; }
        }

        /// <summary>
        /// Turns the copy of every line to the console on or off.
        /// </summary>
        public static void setConsoleOutputActive(bool active)
        {
            consoleOutputActive = active;
        }

        internal static bool IsEnabled(LogLevel messageLevel)
        {
            return level != LogLevel.Off && messageLevel >= level;
        }

        internal static void Write(LogLevel messageLevel, string source, string message)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2,-5} {3} - {4}",
                DateTime.Now, Thread.CurrentThread.ManagedThreadId, messageLevel.ToString().ToUpperInvariant(), source, message);
            lock (sync)
            {
                if (consoleOutputActive)
                    Console.WriteLine(line);
                string path = logFilePath;
                if (string.IsNullOrEmpty(path))
                    return;
                try
                {
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                    File.AppendAllText(path, line + Environment.NewLine);
                }
                catch (Exception)
                {
                    // a log line that cannot be written must not stop the caller
                }
            }
        }
    }
}
