/*
 * Reads and edits a log4j.xml file in a given folder by scanning it as plain text lines, not as
 * parsed XML. The constructor normalizes the folder path, checks that the file exists and only
 * then calls init, which fills loggingLevel and loggingPath; until init finds them both stay "?".
 * setLoggingLevel and setLoggingPath each copy the file line by line into log4j.xml.new, change
 * the matching lines, copy the new file over log4j.xml, delete it and call init again so the
 * getters match the file on disk. Matching relies on exact substrings such as the logger name and
 * the FILE appender.
 */
using System;

using System.IO;

using OCDIAG.Properties;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Data
{

    internal class SametimeLog4j : ILog4JConfiguration 
    {

        /// <summary>
        /// File name looked up inside confPath; checkConfigurationPath compares it case-sensitively
        /// with the names found in the folder.
        /// </summary>
        public const string LOG4J = "log4j.xml";

        /// <summary>
        /// Level tokens are searched as plain substrings of the logger's level line; they are upper
        /// case, so a level written in lower case is not found.
        /// </summary>
        public const string ERROR = "ERROR";
        public const string WARN = "WARN";
        public const string INFO = "INFO";
        public const string DEBUG = "DEBUG";
        public const string FATAL = "FATAL";

        /// <summary>
        /// Log file name at the end of the File parameter: init cuts the folder part off at this
        /// name and setLoggingPath appends it.
        /// </summary>
        public const string LOGFILE = "ucs-st-sdk.log";

        /// <summary>
        /// Folder of log4j.xml, ending in a separator once setConfigurationPath has run, so file
        /// names are joined by plain concatenation.
        /// </summary>
        private string confPath;

        /// <summary>
        /// "?" means not read yet; these change only when init finds the matching lines.
        /// </summary>
        private string loggingPath = "?";
        private string loggingLevel = "?";

        #region Logging
        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
        #endregion

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="configPath">the dir that contains the Sametime log4j.xml file</param>
        public SametimeLog4j(String configPath)
        {
            // Must run first, since checkConfigurationPath and init both read confPath. A null
            // configPath throws here from EndsWith.
            setConfigurationPath(configPath);

            // When log4j.xml is missing the object is still built and both getters return "?".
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
            // Declared outside the try so the finally block can close it even when reading fails
            // part way.
            StreamReader sreader = null;
            try
            {

                String line = "";
                
                sreader = new StreamReader(confPath + LOG4J);
                

                // isLogger is true from the logger's opening line until its level line or closing
                // tag; isAppender is true inside the FILE appender. Both are set on the opening
                // line itself, so content on that same line is also examined.
                bool isLogger = false;
                bool isAppender = false;

                while ((line = sreader.ReadLine()) != null)
                {
                    Console.WriteLine("---: " + line);

                    // logger found
                    if (line.Contains("<logger name=\"com.siemens.norsario.sametime"))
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
                            // These are independent ifs, so on a line holding several tokens the
                            // last match wins: a line containing INFO and DEBUG ends as DEBUG.
                            // Each match clears isLogger, so only the first level line inside the
                            // logger counts.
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

                            // For value="c:/logs/ucs-st-sdk.log" />, begin points just past the
                            // opening quote, subString is c:/logs/ucs-st-sdk.log" />, stop is 8
                            // and loggingPath becomes c:/logs/.
                            String searchString = "value=\"";
                            int start = line.IndexOf(searchString);
                            int begin = start + searchString.Length;

                            int len = line.Length - begin;

                            String subString = line.Substring(begin, len);


	                        // If the line does not contain LOGFILE, stop is -1 and Substring
	                        // throws; the catch below ends the read and loggingPath keeps its
	                        // earlier value.
	                        int stop = subString.IndexOf(LOGFILE);
	                        begin = 0;
	                        len = stop - begin;

                            loggingPath = subString.Substring(begin, len);
                            // Lower-cased to match the form setLoggingPath writes, which
                            // normalizePath also lower-cases.
                            loggingPath = loggingPath.ToLower();
                        }
                    }
                }

                sreader.Close();
            }
            catch (Exception e)
            {
                // A read failure is only printed; fields keep whatever was set before it.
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
        /// Rewrites the level line of the logger into log4j.xml.new, replaces log4j.xml with it on
        /// success and re-reads it. Returns false when no level token was found inside that logger
        /// or when reading or writing throws.
        /// </summary>
        public bool setLoggingLevel(string logLevel)
        {

            bool success = false;
            
            try
            {
                // FileMode.Create truncates any log4j.xml.new left from an earlier attempt.
                FileStream fstream = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter sreamWriter = new StreamWriter(fstream);

                bool isLogger = false;
                String line = "";
                StreamReader sReader = new StreamReader(confPath + LOG4J);

                while ((line = sReader.ReadLine()) != null)
                {

                    // logger found
                    if (line.Contains("<logger name=\"com.siemens.norsario.sametime"))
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

                            // Unlike init this is an else-if chain: only the first token found is
                            // replaced, but Replace changes every occurrence of it in the line.
                            // With logLevel WARN, <level value="INFO"/> becomes <level
                            // value="WARN"/>. isLogger stays set, so further level lines in the
                            // same logger are rewritten too.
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
                    // Every line, changed or not, is written, so the new file is a full copy of
                    // the old one.
                    sreamWriter.WriteLine(line);
                }

                sReader.Close();
                // Closing the writer flushes it; this has to happen before the copy below,
                // otherwise log4j.xml.new could be incomplete.
                sreamWriter.Close();
                fstream.Close();

            }
            catch (Exception)
            {
                success = false;
                try
                {
                }
                catch (Exception)
                {
                    success = false;
                }
                Console.Write("Exception...");
            }

            // log4j.xml is replaced only after a pass that changed a line; when nothing matched it
            // is left as it was and log4j.xml.new stays on disk.
            if (success)
            {
                Boolean overwrite = true;
                // Copy and delete are outside any try, so a failure here propagates to the caller
                // instead of giving false.
                File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
                File.Delete(confPath + "log4j.xml.new");

                // Re-reads the file so getLoggingLevel reports the new value.
                init();
            }
            return success;
        }

        public String getConfigurationPath()
        {
            return confPath;
        }

        /// <summary>
        /// Setter for the CONFIG-Path. Stores a '\' on the end.<br/>
        /// If the given path ends with '//' or '\', no normalize will be done
        /// </summary>
        /// <param name="path">path to the config dir</param>
        private void setConfigurationPath(String path)
        {
            // C:\cfg becomes C:\cfg\, so confPath + LOG4J gives C:\cfg\log4j.xml; input already
            // ending in \ or // is kept unchanged.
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
        /// Returns the value cached by init, not a fresh read of the file.
        /// </summary>
        public String getLoggingLevel()
        {
            return loggingLevel;
        }

        
        /// <summary>
        /// set the logging Path in the "c:/logging/.*.log" format.<br/>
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
                // The folder is created before the file is touched; if that fails, log4j.xml stays
                // unchanged and false is returned.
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
                FileStream fs = new FileStream(confPath + @"log4j.xml.new", FileMode.Create,
                        FileAccess.Write);
                StreamWriter bw = new StreamWriter(fs);


                bool isAppender = false;
                String line = "";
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
                            // The whole matching line is replaced, not only its value, so its
                            // indentation becomes two tabs and any other attributes on that line
                            // are dropped.
                            String head = "\t\t<param name=\"File\" value=\"";
                            String tail = "\" />";

                            // the path is stored with '/' separators
                            String storePath = normalizePath(logPath);
                            if (!storePath.EndsWith("/"))
                            {
                                storePath += "/";
                            }
                            // For logPath C:\Logs\ the line becomes
                            // value="c:/logs/ucs-st-sdk.log"; a missing trailing separator
                            // is added so the folder and file name stay apart.
                            line = head + storePath + LOGFILE + tail;
                            // Set for each File parameter inside the FILE appender; every such
                            // line is rewritten.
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

            if (success)
            {
                // Unlike setLoggingLevel, copy and delete errors are swallowed here, so true can
                // be returned while log4j.xml still holds the old path.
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
        /// Gets the current logging file path, this value means 
        /// the location of the log file
        /// </summary>
        /// <returns>the current logging file path, "?" in a problem occurs</returns>
        public String getLoggingPath()
        {
            return loggingPath;
        }

        /// <summary>
        /// True only when confPath exists and contains a file named exactly log4j.xml; exceptions
        /// such as denied access are printed and give false.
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
                    // Compares every file name rather than testing one path, so the match is
                    // case-sensitive although Windows file names are not.
                    FileInfo [] fis = dir.GetFiles();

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
            // Builds the result one character at a time, turning each backslash into a slash, then
            // lower-cases the whole string with the current culture; C:\Logs\Trace gives
            // c:/logs/trace.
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
