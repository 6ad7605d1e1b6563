using System;
using System.IO;

namespace CustomUtils.Log
{
    /// <summary>
    /// Helpers for finding log files in a trace folder.
    /// </summary>
    public static class LogFileUtils
    {
        /// <summary>
        /// The most recently written file directly in folder, or null when the folder is missing
        /// or empty.
        /// </summary>
        public static string getNewestLogFile(string folder)
        {
            try
            {
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                {
                    return null;
                }
                string newest = null;
                DateTime newestTime = DateTime.MinValue;
                foreach (string file in Directory.GetFiles(folder))
                {
                    DateTime time = File.GetLastWriteTime(file);
                    if (newest == null || time > newestTime)
                    {
                        newest = file;
                        newestTime = time;
                    }
                }
                return newest;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
