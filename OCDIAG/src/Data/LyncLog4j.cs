/*
 * Works on one configuration folder given to the constructor. It reads the level of the matched
 * logger and the folder in the FILE appender's File param from the log4j.xml there. It rewrites
 * either one by copying the file to log4j.xml.new, changing the relevant line and copying the
 * result back. Five level names are known: ERROR, WARN, INFO, DEBUG and FATAL. A successful write
 * calls init again, so getLoggingLevel and getLoggingPath follow the file; if the folder lacks
 * log4j.xml at construction, both stay "?".
 */
using Siemens.Diagnostics.Logging;
using System;
using System.IO;
using System.Linq;

namespace OCDIAG.Data
{
    /// <summary>
    /// Reads and rewrites the log4j.xml in a given Lync add-in config folder. The logger is matched
    /// by the prefix "com.siemens.norsario", so the first logger whose name starts with that
    /// prefix opens the block.
    /// </summary>
    class LyncLog4j : ILog4JConfiguration
    {
        public const String LOG4J = "log4j.xml";
        public const String ERROR = "ERROR";
        public const String WARN = "WARN";
        public const String INFO = "INFO";
        public const String DEBUG = "DEBUG";
        public const String FATAL = "FATAL";
        /// <summary>
        /// Name that init cuts off the end of the File value and that setLoggingPath appends after
        /// the folder.
        /// </summary>
        public const String LOGFILE = "ucs-plugin.log";

        private static Siemens.Diagnostics.Logging.ILogger LOG = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Folder with a trailing separator, set once by the constructor; the other two fields
        /// cache the last read.
        /// </summary>
        private string confPath;
        private String loggingPath = "?";
        private String loggingLevel = "?";

        /// <summary>
        /// The file is read only when the folder holds log4j.xml; otherwise both cached values stay
        /// "?".
        /// </summary>
        public LyncLog4j(string configPath)
        {
            setConfigurationPath(configPath);
             
            if (checkConfigurationPath())
            {
                init();
            }
        }

        /// <summary>
        /// Single pass with inLogger and inAppender flags; every line is also echoed to the
        /// console. An exception outside the File parsing, such as a missing file, is printed and
        /// ends the read.
        /// </summary>
        private void init()
        {
            try
            {
               string line = "";
                StreamReader sr = new StreamReader(confPath + LOG4J);

                bool inLogger = false;

                bool inAppender = false;

                while ((line = sr.ReadLine()) != null)
                {
                    Console.WriteLine("---: " + line);

                    // LOGLEVEL
                    if (line.Contains("<logger name=\"com.siemens.norsario"))
                    {
                        inLogger = true;
                    }
                    if (line.Contains("</logger>"))
                    {
                        if (inLogger)
                        {
                            inLogger = false;
                        }
                    }

                    // The level tests are independent ifs, not else-if, so on a line holding
                    // several names the last match in the order INFO, DEBUG, ERROR, WARN, FATAL
                    // wins; a line with both INFO and FATAL yields FATAL. Clearing inLogger keeps
                    // later lines in the block from changing the result.
                    if (inLogger)
                    {
                        if (line.Contains("level"))
                        {
                            if (line.Contains(LyncLog4j.INFO))
                            {
                                loggingLevel = LyncLog4j.INFO;
                                inLogger = false;
                            }
                            if (line.Contains(LyncLog4j.DEBUG))
                            {
                                loggingLevel = LyncLog4j.DEBUG;
                                inLogger = false;
                            }
                            if (line.Contains(LyncLog4j.ERROR))
                            {
                                loggingLevel = LyncLog4j.ERROR;
                                inLogger = false;
                            }
                            if (line.Contains(LyncLog4j.WARN))
                            {
                                loggingLevel = LyncLog4j.WARN;
                                inLogger = false;
                            }
                            if (line.Contains(LyncLog4j.FATAL))
                            {
                                loggingLevel = LyncLog4j.FATAL;
                                inLogger = false;
                            }
                        }
                    }

                    // LogPath
                    if (line.Contains("appender name=\"FILE\""))
                    {
                        System.Console.WriteLine("appender found");
                        inAppender = true;
                    }

                    if (line.Contains("</appender>"))
                    {
                        if (inAppender)
                        {
                            inAppender = false;
                            System.Console.WriteLine("appender found end");
                        }
                    }

                    if (inAppender)
                    {
                        if (line.Contains("param name=\"File\""))
                        {
                            try {
                                System.Console.WriteLine("File found");

                                //cut value property
                                String search = "value=\"";
                                // For value="C:/Logs/ucs-plugin.log" />, outStr becomes
                                // C:/Logs/ucs-plugin.log" />, fileIndex is 8, and lowercasing
                                // gives c:/logs/.
                                int startIndex = line.IndexOf(search);
                                int pos0 = startIndex + search.Length;
                                int pos1 = line.Length - pos0;
                                String outStr = line.Substring(pos0, pos1);

                                //cut filename
                                int fileIndex = outStr.IndexOf(LyncLog4j.LOGFILE);
                                pos0 = 0;
                                pos1 = fileIndex;
                                loggingPath = outStr.Substring(pos0, pos1);

                                loggingPath = loggingPath.ToLower();
                            }
                            catch (Exception)
                            {
                                loggingPath = "???"; 
                            }
                        }
                    }
                }
                sr.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception... " + e);
            }
        }

        /// <summary>
        /// Copies log4j.xml to log4j.xml.new, rewriting each line inside the matched logger block
        /// that contains "level". The else-if chain replaces only the first name present in the
        /// order INFO, DEBUG, ERROR, WARN, FATAL. Replace changes every occurrence of it in the
        /// line, so value="WARN" with logLevel ERROR becomes value="ERROR". isDone is true only if
        /// some such line held one of these names.
        /// </summary>
        public bool setLoggingLevel(String logLevel)
        {
            bool isDone = false;
            
            try
            {
                // FileMode.Create truncates any .new file left by an earlier call.
                FileStream fs = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);

                StreamWriter sw = new StreamWriter(fs);

                StreamReader sr = new StreamReader(confPath + LOG4J);
                
                bool startLog = false;
                string line = "";

                while ((line = sr.ReadLine()) != null)
                {
                    // locate log section <logger ... >
                    if (line.Contains("<logger name=\"com.siemens.norsario"))
                    {
                        Console.WriteLine("Logger found");
                        startLog = true;
                    }

                    if (line.Contains("</logger>"))
                    {
                        if (startLog)
                        {
                            startLog = false;
                            Console.WriteLine("Logger found end");
                        }
                    }

                    // in log section
                    if (startLog)
                    {
                        // --> locate level property
                        if (line.Contains("level"))
                        {
                            Console.WriteLine("Level found");

                            // --> replace in log4j
                            if (line.Contains(LyncLog4j.INFO))
                            {
                                line = line.Replace(LyncLog4j.INFO, logLevel);
                                isDone = true;
                            }
                            else
                            {
                                if (line.Contains(LyncLog4j.DEBUG))
                                {
                                    line = line.Replace(LyncLog4j.DEBUG, logLevel);
                                    isDone = true;
                                }
                                else
                                {
                                    if (line.Contains(LyncLog4j.ERROR))
                                    {
                                        line = line.Replace(LyncLog4j.ERROR, logLevel);
                                        isDone = true;
                                    }
                                    else
                                    {
                                        if (line.Contains(LyncLog4j.WARN))
                                        {
                                            line = line.Replace(LyncLog4j.WARN, logLevel);
                                            isDone = true;
                                        }
                                        else
                                        {
                                            if (line.Contains(LyncLog4j.FATAL))
                                            {
                                                line = line.Replace(LyncLog4j.FATAL, logLevel);
                                                isDone = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    Console.WriteLine(line);
                    // Every line is written, changed or not, so the .new file is a full copy.
                    sw.WriteLine(line);
                }
                sr.Close();
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
                // A read or write failure forces false, so the original file is kept.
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


            // Copy and Delete are outside a try here, so their exceptions reach the caller instead
            // of turning into false.
            if (isDone)
            {
                // overwrite old log4j && refresh configuration
                System.IO.File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, true);
                System.IO.File.Delete(confPath + "log4j.xml.new");

                init();
            }

            return isDone;
        }

        public String getConfigurationPath()
        {
            return confPath;
        }

        /// <summary>
        /// Adds a backslash unless the path already ends with // or a backslash; a single trailing
        /// slash still gets one, so C:/cfg/ becomes C:/cfg/\. A null path throws.
        /// </summary>
        private void setConfigurationPath(String path)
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

        public String getLoggingLevel()
        {
            return loggingLevel;
        }

        /// <summary>
        /// Creates logPath if needed and returns false if that fails. It then replaces the File
        /// param line of the FILE appender with a rebuilt one: two tabs, the normalized folder with
        /// a trailing slash, and LOGFILE. For example, C:\Logs gives &lt;param name="File"
        /// value="c:/logs/ucs-plugin.log" /&gt;. Any other attributes on the original line are
        /// dropped.
        /// </summary>
        public bool setLoggingPath(String logPath)
        {
            try
            {
                // Check whether log file exists
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }

            bool isDone = false;

            try
            {
                FileStream fs1 = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);

                StreamWriter sw = new StreamWriter(fs1);

                StreamReader sr = new StreamReader(confPath + LOG4J);

                bool startLog = false;
                string line = "";

                while ((line = sr.ReadLine()) != null)
                {
                    // locate log section <appender ... >
                    if (line.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("Appender found");
                        startLog = true;
                    }

                    if (line.Contains("</appender>"))
                    {
                        if (startLog)
                        {
                            startLog = false;
                            System.Console.WriteLine("Appender found end");
                        }
                    }

                    // in log section
                    if (startLog)
                    {
                        // --> locate file property
                        if (line.Contains("param name=\"File\""))
                        {
                            String first = "\t\t<param name=\"File\" value=\"";
                            String last = "\" />";
                            String path = normalizePath(logPath);
                            if (!path.EndsWith("/"))
                            {
                                path += "/";
                            }

                            line = first + path + LOGFILE + last;
                            isDone = true;
                        }
                    }

                    Console.WriteLine(line);
                    sw.WriteLine(line);
                }

                sr.Close();
                sw.Close();
                fs1.Close();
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

            // Copy and delete failures are swallowed; init still runs and true is returned.
            if (isDone)
            {
                try
                {
                    // overwrite old log4j && refresh configuration
                    System.IO.File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, true);
                    System.IO.File.Delete(confPath + "log4j.xml.new");
                }
                catch (Exception)
                {
                }
                init();
            }
            return isDone;
        }

        public String getLoggingPath()
        {
            return loggingPath;
        }

        /// <summary>
        /// True only when confPath is an existing folder holding a file named exactly log4j.xml,
        /// compared case-sensitively. Exceptions are printed and give false. The constructor uses
        /// the result to decide whether to read the file.
        /// </summary>
        public bool checkConfigurationPath()
        {
            bool isFileChecked = false;
            try
            {
                LOG.Info("checkFilePath: " + confPath);

                DirectoryInfo dir = new DirectoryInfo(confPath);

                if (dir.Exists)
                {
                    FileInfo[] files = dir.GetFiles();

                    foreach (FileInfo fname in files)
                    {
                        if (fname.Name.Equals(LOG4J))
                        {
                            isFileChecked = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("Exception..." + e);
            }
            return isFileChecked;
        }

        /// <summary>
        /// Replaces each backslash with a forward slash and lowercases with the current culture, so
        /// C:\Logs\App gives c:/logs/app. A null path throws NullReferenceException.
        /// </summary>
        private static String normalizePath(String path)
        {
            String normPath = "";

            // https://msdn.microsoft.com/en-us/library/system.string.tochararray(v=vs.110).aspx
            char[] charArr = path.ToCharArray(0, path.Length);

            // https://msdn.microsoft.com/en-us/library/ah19swz4.aspx
            foreach (var item in charArr)
            {
                if (item.CompareTo('\\') == 0)
                {
                    normPath += "/";
                }
                else
                {
                    normPath += item.ToString();
                }
            }

            normPath = normPath.ToLower();
            return normPath;
        }
    }
}
