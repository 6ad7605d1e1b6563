using System;
using System.IO;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Data
{
    class Log4Net
    {
        #region "Logging Level" values
            public const string ERROR = "ERROR";
            public const string INFO = "INFO";
            public const string DEBUG = "DEBUG";
            public const string WARN = "WARN";
            public const string FATAL = "FATAL";
        #endregion "Logging Level" values

        #region "Logging path" values
            public const string LOGFILE = "<file value=";
            public const string LOGDEFAULTFILE = "<file default value=";
        #endregion "Logging path" values

        #region "Logging Level" Tag
            public const string LOGLEVEL = "Threshold";       //for reading the log file
        #endregion "Logging Level" Tag

        #region private fields
            string confFilePath;
            private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
            /// <summary>
            /// Both cached lines stay "?" until init finds a match, so a missing file or missing
            /// line makes getLoggingLevel and getLoggingPath return "?".
            /// </summary>
            String loggingFileLine = "?";
            String loggingLevelLine = "?";

         #endregion private fields

        #region public methods

            public Log4Net(string configFilePath)
            {
                confFilePath = configFilePath;
                if (checkConfigurationPath())
                {
                    init();
                }
            }

            /// <summary>
            /// reads the current log4net settings from log4net configuration file
            /// </summary>
            private void init()
            {
                try
                {
                    String fileLine = "";

                    var file = new StreamReader(confFilePath);
                    // Later matches overwrite earlier ones, so when several lines match, the last
                    // one is kept.
                    while ((fileLine = file.ReadLine()) != null)
                    {
                        if (fileLine.Contains(Log4Net.LOGLEVEL))
                        {
                            loggingLevelLine = fileLine;
                        }
                        if (fileLine.Contains(Log4Net.LOGFILE))
                        {
                            loggingFileLine = fileLine;
                        }
                    }
                    file.Close();
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("Exception... " + e);
                }
            }
            /// <summary>
            /// changes the current log4net loggingLevel in log4net configuration file (confFilePath)
            /// </summary>
            /// <param name="logLevel">new selected Logging Level</param>
            /// <returns></returns>
            public bool setLoggingLevel(String logLevel)
            {
                bool result = true;
                try
                {
                    var streamw = new FileStream((confFilePath + ".new"), FileMode.Create, FileAccess.Write);
                    var writer = new StreamWriter(streamw);
                    String fileLine = "";

                    var file = new StreamReader(confFilePath);
                    while ((fileLine = file.ReadLine()) != null)
                    {
                        // Only the first level name found is replaced, checked in the order ERROR,
                        // INFO, DEBUG, WARN, FATAL, and every occurrence of that name in the line
                        // changes. Matching is case-sensitive, so a lowercase "info" is left as it
                        // is.
                        if (fileLine.Contains(Log4Net.LOGLEVEL))
                        {
                            if (fileLine.Contains(Log4Net.ERROR))
                            { fileLine = fileLine.Replace(Log4Net.ERROR, logLevel); }
                            else
                                if (fileLine.Contains(Log4Net.INFO))
                                { fileLine = fileLine.Replace(Log4Net.INFO, logLevel); }
                                else
                                    if (fileLine.Contains(Log4Net.DEBUG))
                                    { fileLine = fileLine.Replace(Log4Net.DEBUG, logLevel); }
                                    else
                                        if (fileLine.Contains(Log4Net.WARN))
                                        { fileLine = fileLine.Replace(Log4Net.WARN, logLevel); }
                                        else
                                            if (fileLine.Contains(Log4Net.FATAL))
                                            { fileLine = fileLine.Replace(Log4Net.FATAL, logLevel); }
                        }
                        // Each line is also echoed to the console as it is copied.
                        Console.WriteLine(fileLine);
                        writer.WriteLine(fileLine);
                    }
                    file.Close();
                    writer.Close();
                    streamw.Close();
                }
                catch (Exception)
                {
                    try
                    {
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                    result = false;
                    System.Console.Write("Exception...");
                }
                // The original is replaced only if the whole copy finished. On failure result is
                // false, the original stays as it was, and a partly written ".new" file may be
                // left behind.
                if (result == true)
                {
                    try
                    {
                        bool overwrite = true;
                        File.Copy((confFilePath + ".new"), confFilePath, overwrite);
                        File.Delete((confFilePath + ".new"));
                        // Running init again refreshes the cached lines, so getLoggingLevel
                        // reports the new level at once.
                        init();
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
                return result;
            }
            /// <summary>
            /// returns the logging level from log4net configuration file, works on logging level text
            /// </summary>
            /// <returns>FATAL, WARN, DEBUG, INFO, ERRROR</returns>
            public String getLoggingLevel()
            {
                // Upper-casing makes this check case-insensitive, unlike setLoggingLevel. The
                // order decides when a line holds several names; for example, a line with both
                // "INFO" and "ERROR" reports ERROR.
                String path = loggingLevelLine.ToUpper();
                if (path.Contains(Log4Net.ERROR))
                {
                    return Log4Net.ERROR;
                }
                else
                    if (path.Contains(Log4Net.INFO))
                {
                    return Log4Net.INFO;
                }
                else
                        if (path.Contains(Log4Net.DEBUG))
                {
                    return Log4Net.DEBUG;
                }
                else
                            if (path.Contains(Log4Net.WARN))
                {
                    return Log4Net.WARN;
                }
                else
                                if (path.Contains(Log4Net.FATAL))
                {
                    return Log4Net.FATAL;
                }
                else return "?";
            }
            /// <summary>
            /// returns the logging path from log4net configuration file
            /// </summary>
            /// <returns>the path as string</returns>
            public String getLoggingPath()
            {
                String path = loggingFileLine.ToUpper();
                while (path.StartsWith(" ")) path = path.Remove(0, 1);
                return path;
            }
            /// <summary>
            /// save the new logging path in log4net configuration file
            /// </summary>
            /// <param name="path"></param>
            /// <returns></returns>
            public bool setLogFilePath(String path)
            {
                bool result = true;
                try
                {
                    var streamw = new FileStream((confFilePath + ".new"), FileMode.Create, FileAccess.Write);
                    var writer = new StreamWriter(streamw);
                    String fileLine = "";

                    var file = new StreamReader(confFilePath);
                    while ((fileLine = file.ReadLine()) != null)
                    {
                        if (fileLine.Contains(Log4Net.LOGFILE))       // 4 Log path in config file
                        {
                            // The whole matching line is replaced, losing its indentation and any
                            // other attributes on it. Every matching line gets the same new value.
                            fileLine = String.Concat("<file value=\"", path, "\" />");
                        }
                        Console.WriteLine(fileLine);
                        writer.WriteLine(fileLine);
                    }
                    writer.Close();
                    file.Close();
                    streamw.Close();
                }
                catch (Exception)
                {
                    try
                    {
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                    result = false;
                    System.Console.Write("Exception...");
                }
                if (result == true)
                {
                    try
                    {
                        bool overwrite = true;
                        File.Copy((confFilePath + ".new"), confFilePath, overwrite);
                        File.Delete((confFilePath + ".new"));
                        init();
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
                return result;
            }
        /// <summary>
        /// check log4net configuration for modification
        /// </summary>
        /// <returns></returns>
            public bool checkConfigurationPath()
            {
                // True only when the file exists. An exception during the check is printed to the
                // console and gives false.
                bool result = false;
                try
                {   
                    LOG.Info("checkFilePath: " + confFilePath);
                    if (File.Exists(confFilePath))
                    {
                        result = true;
                    }
                }
                catch (Exception e)
                {
                    System.Console.Write("Exception..." + e);
                }
                return result;
            }

        #endregion public methods
            }
}
