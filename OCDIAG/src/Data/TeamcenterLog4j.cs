/*
 * Reads and edits a log4j.xml file in a given folder as plain text lines, in the same way as
 * SametimeLog4j but with a shorter logger-name prefix and the log file name ucs-plugin.log. The
 * constructor sets confPath, checks for the file and only then runs init, which fills loggingLevel
 * and loggingPath; otherwise both stay "?". The two setters write a full copy to log4j.xml.new
 * with the matching lines changed, copy it over log4j.xml, delete it and call init so the getters
 * reflect the file on disk.
 */
using System;
using OCDIAG.Properties;
using Siemens.Diagnostics.Logging;
using System.IO;

namespace OCDIAG.Data
{
    /*
     *  class for changing log4j settings for Teamcenter
     */
    internal class TeamcenterLog4j : ILog4JConfiguration
    {
        /// <summary>
        /// Exact file name searched for in confPath; the comparison in checkConfigurationPath is
        /// case-sensitive.
        /// </summary>
        public const string LOG4J = "log4j.xml";
        public const string ERROR = "ERROR";
        public const string WARN = "WARN";
        public const string INFO = "INFO";
        public const string DEBUG = "DEBUG";
        public const string FATAL = "FATAL";
        /// <summary>
        /// init takes the folder part of the File value up to this name, and setLoggingPath appends
        /// it after the new folder.
        /// </summary>
        public const string LOGFILE = "ucs-plugin.log";

        /// <summary>
        /// Ends in a separator after setConfigurationPath, so every file name is joined by plain
        /// concatenation.
        /// </summary>
        private string confPath;

        /// <summary>
        /// Stay "?" until init finds the logger level and the FILE appender's File parameter.
        /// </summary>
        private string loggingPath = "?";
        private string loggingLevel = "?";

        #region Logging
        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configPath">the dir that contains the Teamcenter log4j.xml file</param>
        public TeamcenterLog4j(string configPath)
        {
            // confPath has to be set before checkConfigurationPath and init run; a null configPath
            // throws from EndsWith.
            setConfigurationPath(configPath);

            // A missing log4j.xml still yields an object, whose getters then return "?".
            if (checkConfigurationPath())
            {
                init();
            }
        }

        /// <summary>
        /// reads the log4j xml file in order to initialize the log level 
        /// and the log file path
        /// </summary>
        private void init()
        {
            // Kept outside the try so the finally block can close the reader after a failed read.
            StreamReader sreader = null;
            try
            {
                String line = "";

                sreader = new StreamReader(confPath + LOG4J);

                // The flags mark the logger and the FILE appender sections; each is raised on its
                // opening line, so that same line is already checked.
                bool isLogger = false;
                bool isAppender = false;

                while ((line = sreader.ReadLine()) != null)
                {
                    Console.WriteLine("---: " + line);

                    // logger found
                    if (line.Contains("<logger name=\"com.siemens.norsario"))
                    {
                        isLogger = true;
                    }

                    // logger end
                    if (line.Contains("</logger>"))
                    {
                        if (isLogger == true)
                        {
                            isLogger = false;
                        }
                    }

                    if (isLogger == true)
                    {
                        // log level found
                        if (line.Contains("level"))
                        {
                            // Separate ifs, so the last token matched on a line wins, and every
                            // match clears isLogger; only the first level line of the logger is
                            // used.
                            if (line.Contains(INFO))
                            {
                                loggingLevel = INFO;
                                isLogger = false;
                            }

                            if (line.Contains(DEBUG))
                            {
                                loggingLevel = DEBUG;
                                isLogger = false;
                            }

                            if (line.Contains(ERROR))
                            {
                                loggingLevel = ERROR;
                                isLogger = false;
                            }

                            if (line.Contains(WARN))
                            {
                                loggingLevel = WARN;
                                isLogger = false;
                            }

                            if (line.Contains(FATAL))
                            {
                                loggingLevel = FATAL;
                                isLogger = false;
                            }
                        }
                    }

                    // appender found
                    if (line.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("appender found");
                        isAppender = true;
                    }

                    // appender end
                    if (line.Contains("</appender>"))
                    {
                        if (isAppender == true)
                        {
                            isAppender = false;
                            Console.WriteLine("appender found end");
                        }
                    }

                    if (isAppender == true)
                    {
                        // file found
                        if (line.Contains("param name=\"File\""))
                        {
                            Console.WriteLine("File found");

                            // For value="c:/tc/ucs-plugin.log" />, subString starts at c:/tc/,
                            // stop is 6 and loggingPath becomes c:/tc/.
                            String searchString = "value=\"";
                            int start = line.IndexOf(searchString);
                            int begin = start + searchString.Length;

                            int len = line.Length - begin;

                            String subString = line.Substring(begin, len);


                            // Without LOGFILE in the line, stop is -1, Substring throws and the
                            // catch ends the read with loggingPath unchanged.
                            int stop = subString.IndexOf(LOGFILE);
                            begin = 0;
                            len = stop - begin;

                            loggingPath = subString.Substring(begin, len);
                            // Lower case matches what setLoggingPath writes through normalizePath.
                            loggingPath = loggingPath.ToLower();
                        }
                    }
                }

                sreader.Close();
            }
            catch (Exception e)
            {
                // Errors are only printed; fields keep the values set before the error.
                Console.WriteLine("Exception... " + e);
            }
            finally
            {
                if (sreader != null)
                {
                    sreader.Close();
                }
            }
        }

        /// <summary>
        /// Copies log4j.xml to log4j.xml.new with the logger's level token replaced, swaps the
        /// files on success and re-reads them. false means no level token was found in the logger
        /// or an I/O error occurred.
        /// </summary>
        public bool setLoggingLevel(string logLevel)
        {
            bool success = false;
            try
            {

                // FileMode.Create empties a log4j.xml.new left over from an earlier call.
                FileStream fstream = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter sreamWriter = new StreamWriter(fstream);

                bool isLogger = false;
                String line = "";
                StreamReader sReader = new StreamReader(confPath + LOG4J);


                while ((line = sReader.ReadLine()) != null)
                {

                    // logger found
                    if (line.Contains("<logger name=\"com.siemens.norsario"))
                    {
                        Console.WriteLine("Logger found");
                        isLogger = true;
                    }

                    // logger end
                    if (line.Contains("</logger>"))
                    {
                        if (isLogger == true)
                        {
                            isLogger = false;
                            Console.WriteLine("Logger found end");
                        }
                    }

                    if (isLogger == true)
                    {
                        // log level found
                        if (line.Contains("level"))
                        {
                            Console.WriteLine("Level found");

                            // else-if chain: only the first token found is replaced, though
                            // Replace changes each of its occurrences in the line. With logLevel
                            // ERROR, <level value="DEBUG"/> becomes <level value="ERROR"/>.
                            // isLogger is not cleared, so later level lines of that logger are
                            // also rewritten.
                            if (line.Contains(INFO))
                            {
                                line = line.Replace(INFO, logLevel);
                                success = true;
                            }

                            else if (line.Contains(DEBUG))
                            {
                                line = line.Replace(DEBUG, logLevel);
                                success = true;
                            }

                            else if (line.Contains(ERROR))
                            {
                                line = line.Replace(ERROR, logLevel);
                                success = true;
                            }

                            else if (line.Contains(WARN))
                            {
                                line = line.Replace(WARN, logLevel);
                                success = true;
                            }

                            else if (line.Contains(FATAL))
                            {
                                line = line.Replace(FATAL, logLevel);
                                success = true;
                            }

                        }
                    }

                    Console.WriteLine(line);
                    // Each line is written whether or not it changed, so the new file is complete.
                    sreamWriter.WriteLine(line);
                }

                sReader.Close();
                // Closing the writer flushes it, which must happen before log4j.xml.new is copied
                // below.
                sreamWriter.Close();
                fstream.Close();

            }
            catch (Exception)
            {
                try
                {
                }
                catch (Exception)
                {
                    success = false;
                }
                success = false;
                Console.Write("Exception...");
            }

            // Without a match log4j.xml stays untouched and log4j.xml.new remains in the folder.
            if (success)
            {
                Boolean overwrite = true;
                // Not inside a try, so a failing copy or delete reaches the caller as an
                // exception.
                File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
                File.Delete(confPath + "log4j.xml.new");

                // Refreshes loggingLevel from the rewritten file.
                init();
            }

            return success;
        }

        public String getConfigurationPath()
        {
            return confPath;
        }

        /// <summary>
        /// Setter for the CONFIG-Path. Stores a '\' on the end.<br />
        /// If the given path ends with '//' or '\', no normalize will be done
        /// </summary>
        /// <param name="path">path to the config dir</param>
        private void setConfigurationPath(String path)
        {
            // C:\tc becomes C:\tc\; a path that already ends in \ or // is kept as given.
            if (path.EndsWith("//") || path.EndsWith(@"\"))
            {
                confPath = path;
            }
            else
            {
                confPath = path + @"\";
            }
        }

        /// <summary>
        /// Cached value from the last init, not a fresh read.
        /// </summary>
        public String getLoggingLevel()
        {
            return loggingLevel;
        }


        /// <summary>
        /// set the logging Path in the "c:/logging/.*.log" format.<br />
        /// A normalize will be done :
        /// <ul>
        /// <li> '\' will be replaced with '/'</li>
        /// <li> the path is written in lower case</li>
        /// </ul>
        /// </summary>
        /// <param name="logPath"> the new logging path</param>
        /// <returns>if the log path could been changed or not</returns>
        public bool setLoggingPath(String logPath)
        {

            try
            {
                // The folder must exist before the file is changed; if it cannot be created, false
                // is returned and log4j.xml is left alone.
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // The log-Dir could not been created, thats we don't have a valid log-path.
                return false;
            }

            bool success = false;

            try
            {

                // Same temporary-file pattern as setLoggingLevel.
                FileStream fs = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter bw = new StreamWriter(fs);


                bool isAppender = false;
                string line = "";
                StreamReader br = new StreamReader(confPath + LOG4J);

                while ((line = br.ReadLine()) != null)
                {
                    // appender found
                    if (line.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("Appender found");
                        isAppender = true;
                    }

                    // appender end
                    if (line.Contains("</appender>"))
                    {

                        if (isAppender == true)
                        {
                            isAppender = false;
                            Console.WriteLine("Appender found end");
                        }
                    }

                    if (isAppender == true)
                    {
                        // file found
                        if (line.Contains("param name=\"File\""))
                        {
                            // The entire line is rebuilt from head, path, LOGFILE and tail, so its
                            // indentation becomes two tabs and other attributes on it are lost.
                            String head = "\t\t<param name=\"File\" value=\"";
                            String tail = "\" />";

                            // the path is stored with '/' separators
                            String storePath = normalizePath(logPath);
                            // storePath is joined straight to the file name, so it gets a trailing
                            // separator when it has none.
                            if (!storePath.EndsWith("/"))
                            {
                                storePath += "/";
                            }
                            line = head + storePath + LOGFILE + tail;
                            // Set for every File parameter inside the FILE appender, each of which
                            // is rewritten.
                            success = true;
                        }
                    }

                    Console.WriteLine(line);
                    bw.WriteLine(line);
                }


                br.Close();
                bw.Close();
                fs.Close();

            }
            catch (Exception)
            {
                try
                {
                }
                catch (Exception)
                {
                    success = false;
                }
                success = false;
                Console.Write("Exception...");
            }

            // Copy and delete errors are swallowed here, so true may come back while log4j.xml
            // still holds the old path.
            if (success)
            {
                try
                {
                    Boolean overwrite = true;
                    File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
                    File.Delete(confPath + "log4j.xml.new");
                }
                catch (Exception)
                {
                }
                //re-read configuration
                init();
            }
            return success;
        }

        /// <summary>
        /// Cached folder part from init, lower case and ending before LOGFILE.
        /// </summary>
        public String getLoggingPath()
        {
            return loggingPath;
        }

        /// <summary>
        /// True only when confPath exists and holds a file named exactly log4j.xml; any exception
        /// is printed and gives false.
        /// </summary>
        public bool checkConfigurationPath()
        {
            bool isValid = false;
            try
            {
                LOG.Info("checkFilePath: " + confPath);

                DirectoryInfo dir = new DirectoryInfo(confPath);

                if (dir.Exists)
                {
                    // Scanning all names makes the comparison case-sensitive although Windows file
                    // names are not.
                    FileInfo[] fis = dir.GetFiles();

                    foreach (FileInfo fi in fis)
                    {
                        if (fi.Name.Equals(LOG4J))
                        {
                            isValid = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Console.Write("Exception..." + e);
            }
            return isValid;
        }

        /// <summary>
        /// normalizePath changes '\' to a '/' and this a lower case.
        /// </summary>
        /// <param name="path">the new path</param>
        /// <returns>normalized path</returns>
        private static String normalizePath(String path)
        {
            // Copies the path character by character, turning each backslash into a slash, then
            // lower-cases it; D:\Trace\TC gives d:/trace/tc.
            String np = "";

            char[] p = path.ToCharArray(0, path.Length);

            foreach (char c in p)
            {
                if (c.CompareTo('\\') == 0)
                {
                    np += "/";
                }
                else
                {
                    np += c.ToString();
                }
            }

            np = np.ToLower();

            return np;
        }
    }
}
