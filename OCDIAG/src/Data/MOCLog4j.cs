/*
 * Reads and rewrites log4j.xml inside the folder passed to the constructor: the level of the
 * target logger and the folder in the FILE appender's File param. Writes go through log4j.xml.new,
 * which replaces the original only when a matching line was changed, and init then re-reads the
 * cached values. The folder string is used exactly as given, so it must end with a separator for
 * the file names appended to it to land inside it.
 */
using Siemens.Diagnostics.Logging;
using System;
using System.IO;
using System.Linq;

namespace OCDIAG.Data
{
    /// <summary>
    /// Reads and rewrites log4j.xml for the MOC add-in. The logger must be named exactly
    /// "com.siemens.norsario", since the closing quote is part of the match.
    /// </summary>
    internal class MOCLog4j : ILog4JConfiguration
    {

        public const String LOG4J = "log4j.xml";
        public const String ERROR = "ERROR";
        public const String WARN = "WARN";
        public const String FATAL = "FATAL";
        public const String INFO = "INFO";
        public const String DEBUG = "DEBUG";
        /// <summary>
        /// Name that init cuts off the end of the File value and that setLoggingPath appends after
        /// the folder.
        /// </summary>
        public const String LOGFILE = "ucs-sdk.log";

        private static Siemens.Diagnostics.Logging.ILogger LOG = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// _confPath is the folder prefix. The two cached values stay "?" until init finds them,
        /// and init does not reset them.
        /// </summary>
        private string _confPath;
        private String _loggingPath = "?";
        private String _loggingLevel = "?";

        /// <summary>
        /// init runs only when the folder holds log4j.xml.
        /// </summary>
        public MOCLog4j(string configPath)
        {
            setConfigurationPath(configPath);

            if (checkConfigurationPath())
            {
                init();
            }
        }

        /// <summary>
        /// Single pass with inLogger and inAppender flags. The reader is also closed in finally, so
        /// it is released even when an exception ends the read, such as a missing file or a File
        /// value without LOGFILE.
        /// </summary>
        private void init()
        {
            StreamReader sr = null;
            try
            {
                string line = "";

                sr = new StreamReader(_confPath + LOG4J);

                bool inLogger = false;

                bool inAppender = false;

                while ((line = sr.ReadLine()) != null)
                {
                    // LOGLEVEL
                    if (line.Contains("<logger name=\"com.siemens.norsario\""))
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

                    // Independent ifs: on a line with several names the last match in the order
                    // INFO, DEBUG, ERROR, WARN, FATAL wins. Clearing inLogger fixes the result for
                    // the rest of the block.
                    if (inLogger)
                    {
                        if (line.Contains("level"))
                        {
                            if (line.Contains(MOCLog4j.INFO))
                            {
                                _loggingLevel = INFO;
                                inLogger = false;
                            }
                            if (line.Contains(MOCLog4j.DEBUG))
                            {
                                _loggingLevel = DEBUG;
                                inLogger = false;
                            }
                            if (line.Contains(MOCLog4j.ERROR))
                            {
                                _loggingLevel = ERROR;
                                inLogger = false;
                            }
                            if (line.Contains(MOCLog4j.WARN))
                            {
                                _loggingLevel = WARN;
                                inLogger = false;
                            }
                            if (line.Contains(MOCLog4j.FATAL))
                            {
                                _loggingLevel = FATAL;
                                inLogger = false;
                            }
                        }
                    }

                    // LogPath
                    if (line.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("appender found");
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
                            System.Console.WriteLine("File found");

                            //cut value property
                            String search = "value=\"";
                            // For value="D:/Trace/ucs-sdk.log" />, outStr is D:/Trace/ucs-sdk.log"
                            // />, fileIndex is 9 and the lowercased folder is d:/trace/.
                            int startIndex = line.IndexOf(search);
                            int pos0 = startIndex + search.Length;
                            int pos1 = line.Length - pos0;
                            String outStr = line.Substring(pos0, pos1);

                            //cut filename
                            int fileIndex = outStr.IndexOf(MOCLog4j.LOGFILE);
                            pos0 = 0;
                            pos1 = fileIndex;
                            _loggingPath = outStr.Substring(pos0, pos1);

                            _loggingPath = _loggingPath.ToLower();
                        }
                    }
                }
                sr.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception... " + e);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }

        /// <summary>
        /// Copies log4j.xml to log4j.xml.new, rewriting each line in the logger block that contains
        /// "level". These ifs run in sequence on the already rewritten line. With logLevel DEBUG,
        /// value="INFO" becomes value="DEBUG", then the DEBUG test matches again and replaces DEBUG
        /// with DEBUG, so the result is the same. isDone is true only if a known name was present.
        /// </summary>
        public bool setLoggingLevel(String logLevel)
        {
            bool isDone = false;
            try
            {
                // FileMode.Create truncates any .new file left by an earlier call.
                FileStream fs = new FileStream(_confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);

                StreamWriter sw = new StreamWriter(fs);

                StreamReader sr = new StreamReader(_confPath + LOG4J);

                bool startLog = false;
                string line = "";

                while ((line = sr.ReadLine()) != null)
                {
                    // locate log section <logger ... >
                    if (line.Contains("<logger name=\"com.siemens.norsario\""))
                    {
                        System.Console.WriteLine("Logger found");
                        startLog = true;
                    }

                    if (line.Contains("</logger>"))
                    {
                        if (startLog)
                        {
                            startLog = false;
                            System.Console.WriteLine("Logger found end");
                        }
                    }

                    // in log section
                    if (startLog)
                    {
                        // --> locate level property
                        if (line.Contains("level"))
                        {
                            System.Console.WriteLine("Level found");

                            // --> replace in log4j
                            if (line.Contains(MOCLog4j.INFO))
                            {
                                line = line.Replace(MOCLog4j.INFO, logLevel);
                                isDone = true;
                            }
                            if (line.Contains(MOCLog4j.DEBUG))
                            {
                                line = line.Replace(MOCLog4j.DEBUG, logLevel);
                                isDone = true;
                            }
                            if (line.Contains(MOCLog4j.ERROR))
                            {
                                line = line.Replace(MOCLog4j.ERROR, logLevel);
                                isDone = true;
                            }
                            if (line.Contains(MOCLog4j.WARN))
                            {
                                line = line.Replace(MOCLog4j.WARN, logLevel);
                                isDone = true;
                            }
                            if (line.Contains(MOCLog4j.FATAL))
                            {
                                line = line.Replace(MOCLog4j.FATAL, logLevel);
                                isDone = true;
                            }
                        }
                    }

                    System.Console.WriteLine(line);
                    sw.WriteLine(line);
                }

                sr.Close();
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
                // On failure isDone is forced to false, so the original file stays.
                try
                {
                }
                catch (Exception)
                {
                    isDone = false;
                }
                isDone = false;
                System.Console.Write("Exception...");
            }

            // Copy and Delete are not in a try, so their exceptions reach the caller.
            if (isDone)
            {
                // overwrite old log4j && refresh configuration
                System.IO.File.Copy(_confPath + "log4j.xml.new", _confPath + LOG4J, true);
                System.IO.File.Delete(_confPath + "log4j.xml.new");

                init();
            }

            return isDone;
        }


        public String getConfigurationPath()
        {
            return _confPath;
        }

        /// <summary>
        /// Stores the path unchanged: C:\cfg would make the file path C:\cfglog4j.xml, while
        /// C:\cfg\ gives C:\cfg\log4j.xml.
        /// </summary>
        private void setConfigurationPath(String path)
        {
            _confPath = path;
        }

        public String getLoggingLevel()
        {
            return _loggingLevel;
        }

        /// <summary>
        /// Creates logPath if missing and returns false when that fails. It then rebuilds the File
        /// param line of the FILE appender: two tabs, the lowercased forward-slash folder with a
        /// trailing slash, and LOGFILE. For example, D:\Trace becomes &lt;param name="File"
        /// value="d:/trace/ucs-sdk.log" /&gt;. Other attributes on that line are dropped.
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
                FileStream fs1 = new FileStream(_confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);

                StreamWriter sw = new StreamWriter(fs1);

                StreamReader sr = new StreamReader(_confPath + LOG4J);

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

            // Copy and delete errors are swallowed; init still runs and true is returned.
            if (isDone)
            {
                try
                {
                    // overwrite old log4j && refresh configuration
                    System.IO.File.Copy(_confPath + "log4j.xml.new", _confPath + LOG4J, true);
                    System.IO.File.Delete(_confPath + "log4j.xml.new");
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
            return _loggingPath;
        }

        /// <summary>
        /// True only when _confPath names an existing folder containing a file called exactly
        /// log4j.xml; DirectoryInfo takes the folder with or without a trailing separator. Errors
        /// are printed and give false.
        /// </summary>
        public bool checkConfigurationPath()
        {
            bool isFileChecked = false;
            try
            {
                LOG.Info("checkFilePath: " + _confPath);

                DirectoryInfo dir = new DirectoryInfo(_confPath);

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
        /// D:\Trace\App gives d:/trace/app. A null path throws NullReferenceException.
        /// </summary>
        private static string normalizePath(String path)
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
