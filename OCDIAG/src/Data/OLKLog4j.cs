/*
 * Reads and edits a log4j.xml file in a configuration folder, tracking one logger's level and the
 * log folder named by the FILE appender. The constructor normalizes the folder path and checks
 * that the file exists there. Only then does it parse the file with init, so both cached values
 * stay "?" when the file is absent. setLoggingLevel and setLoggingPath each stream the file line
 * by line into log4j.xml.new and rewrite the matching line. When something changed they copy the
 * new file over the original and call init again, so the getters reflect what is on disk. Matching
 * is plain substring tests on single lines, so each element of interest must sit on its own line.
 */
using System;
using System.IO;
using System.Linq;
using Siemens.Diagnostics.Logging;
using Siemens.Diagnostics.Logging.Configuration;

namespace OCDIAG.Data
{
    /// <summary>
    /// State is per instance: confPath is fixed at construction, and loggingPath and loggingLevel
    /// are caches refreshed only by init.
    /// </summary>
    class OLKLog4j : ILog4JConfiguration
    {
        public const string LOG4J = "log4j.xml";
        /// <summary>
        /// Level tokens are matched as case-sensitive substrings of a line, so lower-case level
        /// values in the file are not recognised.
        /// </summary>
        public const string ERROR = "ERROR";
        public const string WARN = "WARN";
        public const string INFO = "INFO";
        public const string DEBUG = "DEBUG";
        public const string FATAL = "FATAL";
        /// <summary>
        /// LOGFILE marks where the folder part ends when the File value is parsed, and is appended
        /// back when a new folder is written.
        /// </summary>
        public const string LOGFILE = "ucs-plugin.log";

        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();

        private string confPath;

        /// <summary>
        /// Stays "?" until init finds a File param; "???" means the line was found but its value
        /// could not be split around LOGFILE.
        /// </summary>
        private string loggingPath = "?";

        /// <summary>
        /// Stays "?" until init finds a level line inside the target logger that holds one of the
        /// known tokens.
        /// </summary>
        private string loggingLevel = "?";


        public OLKLog4j(string configPath)
        {
            // Must run before checkConfigurationPath and init, which both build file paths by
            // concatenating names onto confPath.
            setConfigurationPath(configPath);

            if (checkConfigurationPath())
            {
                init();
            }
        }


        /// <summary>
        /// Makes one pass over log4j.xml. It takes the level from the first line containing "level"
        /// inside the com.siemens.norsario logger, and the path from the File param inside the
        /// FILE appender.
        /// </summary>
        private void init()
        {
            try
            {
                string s = "";
                StreamReader f = new StreamReader(confPath + LOG4J);
                // logger and appender record whether the current line lies inside the target
                // logger or the FILE appender; each is set on the opening line and cleared on the
                // closing tag.
                bool logger = false;

                bool appender = false;
                while ((s = f.ReadLine()) != null)
                {
                    Console.WriteLine("---: " + s);
                    if (s.Contains("<logger name=\"com.siemens.norsario"))
                    {
                        logger = true;
                    }

                    if (s.Contains("</logger>"))
                    {
                        if (logger)
                        {
                            logger = false;
                        }
                    }

                    if (logger)
                    {
                        if (s.Contains("level"))
                        {
                            // These checks are not chained, so if one line holds several tokens
                            // the last matching check wins; clearing logger stops later lines in
                            // the block from overriding the first level line found.
                            if (s.Contains(INFO))
                            {
                                loggingLevel = INFO;
                                logger = false;
                            }

                            if (s.Contains(DEBUG))
                            {
                                loggingLevel = DEBUG;
                                logger = false;
                            }

                            if (s.Contains(ERROR))
                            {
                                loggingLevel = ERROR;
                                logger = false;
                            }

                            if (s.Contains(WARN))
                            {
                                loggingLevel = WARN;
                                logger = false;
                            }

                            if (s.Contains(FATAL))
                            {
                                loggingLevel = FATAL;
                                logger = false;
                            }
                        }
                    }

                    if (s.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("appender found");
                        appender = true;
                    }


                    if (s.Contains("</appender>"))
                    {
                        if (appender)
                        {
                            appender = false;
                            Console.WriteLine("appender found end");
                        }
                    }

                    if (appender)
                    {
                        if (s.Contains("param name=\"File\""))
                        {
                            try
                            {
                                Console.WriteLine("File found");
                                // Example: for value="C:/Logs/ucs-plugin.log" />, sub1 is
                                // C:/Logs/ucs-plugin.log" /> and pos2 is 8, giving "c:/logs/". If
                                // LOGFILE is absent, pos2 is -1 and Substring throws, which lands
                                // in the catch below.
                                string text1 = "value=\"";
                                int pos1 = s.IndexOf(text1);
                                pos1 = pos1 + text1.Length;
                                int arrayLenght = s.Length - pos1;
                                string sub1 = s.Substring(pos1, arrayLenght);
                                int pos2 = sub1.IndexOf(LOGFILE);

                                pos1 = 0;
                                arrayLenght = pos2;

                                loggingPath = sub1.Substring(pos1, arrayLenght);
                                loggingPath = loggingPath.ToLower();                                
                            }
                            catch (Exception ex)
                            {
                                loggingPath = "???";
                            }
                        }
                    }
                }
                f.Close();
            }
            catch (Exception ex)
            {
                // A read failure is only printed; the cached values keep whatever the pass had set
                // before the failure.
                Console.WriteLine("Exception... " + ex);
            }
        }

        /// <summary>
        /// Returns true only if a level line inside the target logger held a known token and the
        /// whole file was written without an exception; only then is log4j.xml replaced and
        /// reparsed.
        /// </summary>
        public bool setLoggingLevel(string logLevel)
        {
            bool successful = false;

            try
            {
                // The rewrite goes to a sibling file, so the original stays untouched until the
                // copy below.
                FileStream file = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(file);

                bool logger = false;

                string s = "";
                StreamReader f = new StreamReader(confPath + LOG4J);

                while ((s = f.ReadLine()) != null)
                {
                    if (s.Contains("<logger name=\"com.siemens.norsario"))
                    {
                        Console.WriteLine("Logger found");
                        logger = true;
                    }

                    if (s.Contains("</logger>"))
                    {
                        if (logger)
                        {
                            logger = false;
                            Console.WriteLine("Logger found end");
                        }
                    }

                    if (logger)
                    {
                        if (s.Contains("level"))
                        {
                            Console.WriteLine("Level found");

                            // These checks are chained, so only the first token found in INFO,
                            // DEBUG, ERROR, WARN, FATAL order is replaced, at every place it
                            // occurs on that line; e.g. level value="WARN" with "DEBUG" becomes
                            // level value="DEBUG". logger stays set, so any further level lines in
                            // the same block are rewritten too.
                            if (s.Contains(INFO))
                            {
                                s = s.Replace(INFO, logLevel);
                                successful = true;
                            }
                            else if (s.Contains(DEBUG))
                            {
                                s = s.Replace(DEBUG, logLevel);
                                successful = true;
                            }
                            else if (s.Contains(ERROR))
                            {
                                s = s.Replace(ERROR, logLevel);
                                successful = true;
                            }
                            else if (s.Contains(WARN))
                            {
                                s = s.Replace(WARN, logLevel);
                                successful = true;
                            }
                            else if (s.Contains(FATAL))
                            {
                                s = s.Replace(FATAL, logLevel);
                                successful = true;
                            }
                        }
                    }
                    Console.WriteLine(s);
                    // Every line, changed or not, is written, so the new file is a full
                    // replacement for the original.
                    writer.WriteLine(s);
                }
                f.Close();
                writer.Close();
                file.Close();
            }
            catch (Exception ex)
            {
                try
                {
                }
                catch (Exception ex1)
                {
                    successful = false;
                }
                // Forcing false keeps a partly written file from being copied over the original.
                successful = false;
                Console.Write("Exception...");
            }

            if (successful)
            {
                bool overwrite = true;
                File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
                File.Delete(confPath + "log4j.xml.new");

                // Reparsing refreshes loggingLevel from the file just written.
                init();
            }

            return successful;
        }

        public string getConfigurationPath()
        {
            return confPath;
        }

        /// <summary>
        /// Only a trailing backslash or the pair "//" counts as already terminated; anything else
        /// gets a backslash, e.g. "C:\conf" becomes "C:\conf\".
        /// </summary>
        private void setConfigurationPath(string path)
        {
            if (path.EndsWith("//") || path.EndsWith("\\"))
            {
                confPath = path;
            }
            else
            {
                confPath = path + "\\";
            }
        }

        public string getLoggingLevel()
        {
            return loggingLevel;
        }

        /// <summary>
        /// Creates logPath if needed, then replaces the whole File param line in the FILE appender.
        /// The new line has a fixed two-tab indent, so any other attributes on that line are lost.
        /// A missing trailing separator is added, so ucs-plugin.log is not joined onto the last
        /// folder name. Example: "C:\Logs\" becomes value="c:/logs/ucs-plugin.log".
        /// </summary>
        public bool setLoggingPath(string logPath)
        {
            try
            {
                
                // If the folder cannot be created, the method returns false before the
                // configuration file is touched.
                if (!Directory.Exists(logPath))
                {
                    // Directory does not exist ---> create directory
                    Directory.CreateDirectory(logPath);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
            
            bool successful = false;

            try
            {
                FileStream file = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter writer = new StreamWriter(file);

                bool appender = false;

                string s = "";
                StreamReader f = new StreamReader(confPath + LOG4J);

                while ((s = f.ReadLine()) != null)
                {
                    if (s.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("Appender found");
                        appender = true;
                    }

                    if (s.Contains("</appender>"))
                    {
                        if (appender)
                        {
                            appender = false;
                            Console.WriteLine("Appender found end");
                        }
                    }

                    if (appender)
                    {
                        if (s.Contains("param name=\"File\""))
                        {
                            string first = "\t\t<param name=\"File\" value=\"";
                            string ends = "\" />";

                            // normalizePath lowers the case and turns backslashes into slashes
                            // before the separator check, so "D:\Trace" and "D:\Trace\" both end
                            // as "d:/trace/".
                            string path = normalizePath(logPath);
                            if (!path.EndsWith("/"))
                            {
                                path += "/";
                            }
                            
                            s = first + path + LOGFILE + ends;
                            // successful turns true at the first match and no later line clears
                            // it, so it only reports that some File param line was rewritten.
                            successful = true;
                        }
                    }
                    Console.WriteLine(s);
                    writer.WriteLine(s);
                }
                f.Close();
                writer.Close();
                file.Close();
            }
            catch (Exception ex)
            {
                try
                {
                }
                catch (Exception ex1)
                {
                    successful = false;
                }
                successful = false;
                Console.Write("Exception...");
            }

            if (successful)
            {
                // Copy or delete failures do not change the return value; init then rereads
                // whatever log4j.xml is on disk.
                try
                {
                    bool overwrite = true;
                    File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
                    File.Delete(confPath + "log4j.xml.new");
                }
                catch (Exception ex)
                {
                    
                }
                init();
            }

            return successful;
        }

        public string getLoggingPath()
        {
            return loggingPath;
        }

        /// <summary>
        /// Lists the folder and compares each file name to LOG4J with string Equals, which is
        /// ordinal and case-sensitive; a missing folder or any exception yields false.
        /// </summary>
        public bool checkConfigurationPath()
        {
            bool fileExists = false;

            try
            {
                LOG.Info("checkFilePath: " + confPath);
                DirectoryInfo ofp = new DirectoryInfo(confPath);
                if (ofp.Exists)
                {

                    FileInfo[] files = ofp.GetFiles();


                    foreach (FileInfo file in files)
                    {
                        if (file.Name.Equals(LOG4J))
                        {
                            fileExists = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Write("Exception..." + ex);
            }

            return fileExists;
        }

        /// <summary>
        /// Builds the result one character at a time, replacing each backslash with a slash, then
        /// lowers the whole string; e.g. "D:\Trace\Logs" gives "d:/trace/logs".
        /// </summary>
        private static string normalizePath(string path)
        {
            string rc = "";
            char[] charactersArray = path.ToCharArray(0, path.Length);
            foreach (char character in charactersArray)
            {
                if (character.CompareTo('\\') == 0)
                {
                    rc += "/";
                }
                else
                {
                    rc += character.ToString();
                }
            }

            rc = rc.ToLower();

            return rc;
        }

    }

}
