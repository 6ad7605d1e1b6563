/*
 * Finds the folder holding the add-in's log4j.xml, reads the target logger's level and the FILE
 * appender's log folder from it, and rewrites either value on request. Each writer copies
 * log4j.xml line by line into log4j.xml.new and changes the matching line. Only when a change was
 * made does it copy the new file over the old one, delete it and call init again, so the cached
 * level and folder follow the file. _path is the folder that every read and write joins with a
 * file name; setConfigurationPath keeps it ending in a backslash.
 */
using Siemens.Diagnostics.Logging;
using System;
using System.IO;
using System.Linq;

namespace OCDIAG.Data
{
    /// <summary>
    /// Singleton that reads and rewrites the log4j.xml of the Notes add-in. It finds the log level
    /// in the logger for "com.siemens.norsario.notes" and the log folder in the File param of
    /// the appender named "FILE", by matching text line by line rather than by parsing XML.
    /// </summary>
    public class LotusNotesLog4j
    {
        public const String LOG4J = "log4j.xml";
        public const String INFO = "INFO";
        public const String DEBUG = "DEBUG";
        /// <summary>
        /// File name that init cuts off the end of the File value to get the folder, and that
        /// setLoggingPath appends after the folder.
        /// </summary>
        public const String LOGFILE = "ucs-sdk.log";

        private static Siemens.Diagnostics.Logging.ILogger LOG = LoggerFactory.GetCurrentClassLogger();

        private String _path;

        /// <summary>
        /// Created lazily, under the lock in getInstance.
        /// </summary>
        private static LotusNotesLog4j INSTANCE = null;

        /// <summary>
        /// Builds the instance on the first call and calls init on every call, so each caller gets
        /// level and folder re-read from the current file. The first call reads the file at least
        /// twice: once through setConfigurationPath inside the constructor, then here. The lock on
        /// the type object keeps creation and reading to one thread at a time.
        /// </summary>
        public static LotusNotesLog4j getInstance()
        {
            lock (typeof(LotusNotesLog4j))
            {
                if (INSTANCE == null)
                {
                    INSTANCE = new LotusNotesLog4j();
                }

                INSTANCE.init();

                return INSTANCE;
            }
        }

        /// <summary>
        /// Results of the last init; "?" until a read finds them. init never resets them, so a
        /// value found earlier stays when a later read finds nothing.
        /// </summary>
        private String _loggingPath = "?";
        private String _loggingLevel = "?";

        private LotusNotesLog4j()
        {
            // This local shadows the _path field. The field is only set inside
            // setConfigurationPath, which adds the separator and reads the file.
            String _path = LotusNotesConfiguration.getInstance().getNotesDataPath() + "SEN\\resources\\";

            // default
            setConfigurationPath(_path);

            // configured by UCD?
            IConfiguration ocConfig = ConfigurationFactory.getConfiguration();
            // A non-empty NotesTraceConfigurationRoot from the configuration replaces the default
            // folder; a null or empty one leaves the default in place.
            if (ocConfig != null)
            {
                _path = ocConfig.Common.NotesTraceConfigurationRoot; 
                if (_path != null) 
                {
                    if (_path.Length > 0)
                    {
                        setConfigurationPath(_path);
                    }
                }
            }
        }

        /// <summary>
        /// Scans log4j.xml once from top to bottom with two flags. inLogger is open from the target
        /// logger's opening tag until its closing tag or until a level is taken. inAppender is open
        /// from the FILE appender's opening tag to its closing tag. Any exception, such as a
        /// missing file or a File line without LOGFILE, is written to the console and ends the
        /// scan, keeping what was found so far.
        /// </summary>
        public void init()
        {                 
                    StreamReader sr = null;
                    try
                    {
                        string line = "";

                        sr = new StreamReader(_path + LOG4J);
                
                        bool inLogger = false;

                        bool inAppender = false;
                
                        while ((line = sr.ReadLine()) != null)
                        {
                            // LOGLEVEL
                            if (line.Contains("<logger name=\"com.siemens.norsario.notes\""))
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

                            // Inside the logger block, the first line that contains "level" and
                            // also INFO or DEBUG sets the level. INFO is tested first, and
                            // clearing inLogger stops later lines from overriding it. Any other
                            // level name leaves _loggingLevel as it was.
                            if (inLogger)
                            {
                                if (line.Contains("level"))
                                {
                                    if (line.Contains(LotusNotesLog4j.INFO))
                                    {
                                        _loggingLevel = INFO;
                                        inLogger = false;
                                    }
                                    else
                                    {
                                        if (line.Contains(LotusNotesLog4j.DEBUG))
                                        {
                                            _loggingLevel = DEBUG;
                                            inLogger = false;
                                        }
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
                                    System.Console.WriteLine("File found");

                                    //cut value property
                                    String search = "value=\"";
                                    // For the line <param name="File" value="C:/Logs/ucs-sdk.log"
                                    // />, pos0 lands just after value=" and pos1 is the length of
                                    // the rest, so outStr is C:/Logs/ucs-sdk.log" />.
                                    int startIndex = line.IndexOf(search);
                                    int pos0 = startIndex + search.Length;
                                    int pos1 = line.Length - pos0;
                                    String outStr = line.Substring(pos0, pos1);

                                    //cut filename
                                    int fileIndex = outStr.IndexOf(LotusNotesLog4j.LOGFILE);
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
                        System.Console.WriteLine("Exception... " + e.Message);
                    }
                    finally
                    {
                        // Closing an already closed StreamReader has no effect, and this also
                        // releases the reader when an exception ended the scan early.
                        if (sr != null)
                        {
                            sr.Close();
                        }
                    }
        }

        /// <summary>
        /// Copies log4j.xml into log4j.xml.new. On each line inside the target logger block that
        /// contains "level", it replaces every INFO, or else every DEBUG, with logLevel; for
        /// example value="INFO" with logLevel DEBUG becomes value="DEBUG". Only such a replacement
        /// sets isDone. If the current level is neither INFO nor DEBUG, nothing is replaced, false
        /// is returned, log4j.xml stays as it was and the .new copy remains.
        /// </summary>
        public bool setLoggingLevel(String logLevel)
        {
                    bool isDone = false;

                    try
                    {
                        // FileMode.Create truncates any .new file left by an earlier call.
                        FileStream fs = new FileStream(_path + "log4j.xml.new", FileMode.Create, FileAccess.Write);

                        StreamWriter sw = new StreamWriter(fs);

                        StreamReader sr = new StreamReader(_path + LOG4J);
                
                        bool startLog = false;
                        string line = "";

                        while ((line = sr.ReadLine()) != null)
                        {
                            // locate log section <logger ... >
                            if (line.Contains("<logger name=\"com.siemens.norsario.notes\""))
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
                                    if (line.Contains(INFO))
                                    {
                                        line = line.Replace(INFO, logLevel);
                                        isDone = true;
                                    }
                                    else
                                    {
                                        if (line.Contains(DEBUG))
                                        {
                                            line = line.Replace(DEBUG, logLevel);
                                            isDone = true;
                                        }
                                    }
                                }
                            }

                            // Every line, changed or not, is echoed to the console and written, so
                            // the .new file is a full copy of the original.
                            System.Console.WriteLine(line);
                            sw.WriteLine(line);
                        }
                        sr.Close();
                        sw.Close();
                        fs.Close();
                    }
                    catch (Exception)
                    {
                        // Any read or write failure forces isDone to false, so the original file
                        // is not replaced with a partial copy.
                        try
                        {
                            isDone = false;
                        }
                        catch (Exception)
                        {
                            isDone = false;
                        }
                        System.Console.Write("Exception...");
                    }
                

                    // Copy with overwrite set to true replaces log4j.xml, the temporary file is
                    // removed, and init refreshes the cached level. Neither call is inside a try,
                    // so their exceptions reach the caller.
                    if (isDone)
                    {
                        // overwrite old log4j && refresh configuration
                        System.IO.File.Copy(_path + "log4j.xml.new", _path + LOG4J, true);
                        System.IO.File.Delete(_path + "log4j.xml.new");

                        init();
                    }

                    return isDone;
        }

        public String getConfigurationPath()
        {
            return _path;
        }

        /// <summary>
        /// Ignores null or empty input and adds a trailing backslash, so C:\cfg becomes C:\cfg\.
        /// Only when that differs from the current _path does it store it, re-read the file and
        /// call refreshContent on the trace configuration informer; setting the same folder again
        /// does nothing.
        /// </summary>
        public void setConfigurationPath(String path)
        {
            if (path == null) return;
            if (path.Length < 1) return;

            LOG.Info("setConfigurationPath: " + path);

            String normalizedPath = path;
            if (!normalizedPath.EndsWith("\\"))
            {
                normalizedPath += "\\";
            }

            if (!normalizedPath.Equals(_path))
            {
                _path = normalizedPath;
                init();
                TraceConfigurationInformer.getInstance().refreshContent();
            }
        }

        public String getLoggingLevel()
        {
            return _loggingLevel;
        }

        /// <summary>
        /// Creates logPath if it is missing, then rewrites the File param of the "FILE" appender.
        /// That line is rebuilt from scratch with two tabs of indentation, the forward-slash
        /// lowercase form of logPath and LOGFILE, so any other attributes on it are dropped.
        /// A missing trailing separator is added, so the file name is not glued onto the folder name.
        /// </summary>
        public bool setLoggingPath(String logPath)
        {            
                    // If the folder cannot be created, false is returned before log4j.xml is
                    // touched.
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
                        FileStream fs1 = new FileStream(_path + "log4j.xml.new", FileMode.Create, FileAccess.Write);

                        StreamWriter sw = new StreamWriter(fs1);

                        StreamReader sr = new StreamReader(_path + LOG4J);
                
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
                                    // Example: logPath C:\Logs\App is normalized to c:/logs/app
                                    // and gets a trailing slash. The line then becomes two tabs
                                    // followed by <param name="File"
                                    // value="c:/logs/app/ucs-sdk.log" />.
                                    String first = "\t\t<param name=\"File\" value=\"";
                                    String last =  "\" />";
                                    String path = LotusNotesLog4j.normalizePath(logPath);
                                    if (!path.EndsWith("/"))
                                    {
                                        path += "/";
                                    }

                                    line = first + path + LOGFILE + last;
                                    isDone = true;
                                }
                            }

                            System.Console.WriteLine(line);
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
                            isDone = false;
                        }
                        catch (Exception)
                        {
                            isDone = false;
                        }
                        System.Console.Write("Exception...");
                    }
                
                    // A failed copy or delete is swallowed here; init still runs and the method
                    // still returns true.
                    if (isDone)
                    {
                        try
                        {
                            // overwrite old log4j && refresh configuration
                            System.IO.File.Copy(_path + "log4j.xml.new", _path + LOG4J, true);
                            System.IO.File.Delete(_path + "log4j.xml.new");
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
        /// True only when _path is an existing folder holding a file named exactly log4j.xml.
        /// Equals compares ordinally and case-sensitively, so Log4j.xml does not count. Any
        /// exception, including a null _path, is printed and yields false.
        /// </summary>
        public bool checkFilePath()
        {
            bool isFileChecked = false;
            try
            {
                LOG.Info("checkFilePath: " + _path);
                 
                DirectoryInfo dir = new DirectoryInfo(_path);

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
        /// Same test for any folder passed in, without logging and without touching _path.
        /// </summary>
        public bool checkFilePath(String path)
        {
            bool isFileChecked = false;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);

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
        /// Turns each backslash into a forward slash and lowercases the result with the current
        /// culture, so C:\Logs\App becomes c:/logs/app. A null path throws NullReferenceException.
        /// </summary>
        public static String normalizePath(String path)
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
