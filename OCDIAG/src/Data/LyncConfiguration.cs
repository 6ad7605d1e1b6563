/*
 * Caches two values on first access: the add-in's install path from the local machine registry,
 * and the log file path from logConfig.dat in the user's application data folder. isInstalled
 * reports whether the registry value was non-empty. setLoggingFile rewrites the log file line of
 * that file through a .new copy, then re-runs init so both cached values are read again.
 */
using OCDIAG.Utils;
using System;
using System.IO;
using System.Linq;

namespace OCDIAG.Data
{
    class LyncConfiguration
    {
        private static LyncConfiguration INSTANCE = null;
        private string appPath = null;

        private LyncConfiguration()
        {
            init();
        }

        /// <summary>
        /// Not locked; the first call builds the instance, which reads the registry and the file
        /// once.
        /// </summary>
        public static LyncConfiguration getInstance()
        {
            if (INSTANCE == null)
            {
                INSTANCE = new LyncConfiguration();
            }
            return INSTANCE;
        }

        private void init()
        {
            var registryUtils = new RegistryUtils("LocalMachine");

            appPath = registryUtils.Read("SOFTWARE\\\\Siemens\\\\NorsaRio\\\\AppIntegration\\\\Lync", "ApplicationPath");

            readLoggingFile();
        }

        public bool isInstalled()
        {
            if (string.IsNullOrEmpty(appPath))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public String getApplicationPath()
        {
            return appPath;
        }

        /// <summary>
        /// Null until a matching line is read; a missing or unreadable file leaves it as it was.
        /// </summary>
        private string loggingPath = null;

        public String getLoggingFile()
        {
            return loggingPath;
        }

        /// <summary>
        /// Reads every line and keeps the text after the last "file value=" found; 11 is the length
        /// of that marker, so file value=C:\logs\app.log yields C:\logs\app.log. Any read error is
        /// printed and ignored.
        /// </summary>
        private void readLoggingFile()
        {
            // possible that this doesnt work for services, if appdata is different
            try
            {
                // If the appdata variable is unset, GetEnvironmentVariable returns null and the
                // path starts with a backslash, naming a folder at the root of the current drive.
                String path = System.Environment.GetEnvironmentVariable("appdata") + "\\Siemens\\NorsaRio\\logConfig.dat";

                String line = "";
                StreamReader sr = new StreamReader(path);

                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("file value="))
                    {
                        int idx = line.IndexOf("file value=");
                        loggingPath = line.Substring(idx + 11);

                    }
                }
                sr.Close();
            }
            catch (Exception)
            {
                Console.Write("Exception...LyncConfiguration::GetLoggingFile");
            }
        }

        /// <summary>
        /// Replaces every "file value=" line with "file value=" followed by path, by way of a .new
        /// copy. isDone starts true and a failed read or write clears it, so the copy step is
        /// skipped and false is returned; a failed copy or delete also returns false.
        /// </summary>
        public bool setLoggingFile(String path)
        {
            bool isDone = true;

            String configPath = System.Environment.GetEnvironmentVariable("appdata") + "\\Siemens\\NorsaRio\\logConfig.dat";

            try
            {
                FileStream fs = new FileStream(configPath + ".new", FileMode.Create, FileAccess.Write);

                StreamWriter sw = new StreamWriter(fs);

                string line = "";
                StreamReader sr = new StreamReader(configPath);

                while ((line = sr.ReadLine()) != null)
                {
                    // The whole line is replaced, so any text before the marker, such as
                    // indentation, is dropped, and every matching line gets the same value.
                    if (line.Contains("file value=")) line = "file value=" + path;
                    sw.WriteLine(line);
                }

                sw.Close();
                sr.Close();
                fs.Close();
            }
            catch (Exception)
            {
                try
                {
                }
                catch (Exception)
                {
                    isDone = false;
                }
                isDone = false;
                Console.Write("Exception...");
            }

            // Only after a complete copy is the original overwritten; init then re-reads both the
            // registry value and the logging path.
            if (isDone)
            {
                // overwrite old and refresh configuration
                try
                {
                    System.IO.File.Copy(configPath + ".new", configPath, true);
                    System.IO.File.Delete(configPath + ".new");

                    // refresh content and loggingPath
                    init();
                }
                catch (Exception)
                {
                    isDone = false;
                }
            }


            return isDone;
        }
    }
}
