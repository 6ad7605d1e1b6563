/*
 * Configures log4net once, on the first LoggerFactory construction, and hands out loggers
 * afterwards. Setup creates a folder tree under the roaming application data and temp folders,
 * then points a size-rolling file appender at logDir/logFile on the root repository. getInstance()
 * returns one shared factory. getInstance(topic) makes sure that factory exists, so log4net is
 * configured, and then fetches the named log4net logger. The instance info, debug and error
 * methods write through the static log field, prefixing each message with the caller's type.
 * SetCurrentClassLogger changes the file name only if it runs before the first construction.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace renteRio.Logging
{
    public class LoggerFactory
    {

        private static LoggerFactory _instance = null;
        /// <summary>
        /// Shared by the instance info, debug and error methods; each getInstance(topic) call
        /// replaces it, so later instance messages go to the most recently requested topic.
        /// </summary>
        private static ILog log = LogManager.GetLogger("main");
        /// <summary>
        /// Ensures log4net is configured on the first constructor call only, even when the
        /// constructor is called directly rather than through getInstance.
        /// </summary>
        private static bool firstCall = true;
        private static string dataDir = "";
        private static string logDir = "";
        private static string logFile= "contactcard.log";
        private static string APPLICATION_NAME = "contactcardapplication";

        public static LoggerFactory getInstance()
        {
            if (_instance == null)
            {
                _instance = new LoggerFactory();
            }

            return _instance;
        }

        /// <summary>
        /// Creating the factory first guarantees the appender is configured before the named logger
        /// is fetched and stored in log.
        /// </summary>
        public static ILog getInstance(string _topic)
        {
            if (_instance == null)
            {
                _instance = LoggerFactory.getInstance();
            }
            log = LogManager.GetLogger(_topic);
            return log;
        }

        public LoggerFactory()
        {
            if (firstCall)
            {
                firstCall = false;
                InitLog4net();
            }
        }

        public void info(string message)
        {
            // Frame 1 is the caller of this method, so a call from class App.Main logging
            // "started" writes "App.Main :started".
            StackFrame frame = new StackFrame(1);
            Type classType = frame.GetMethod().DeclaringType;
            log.Info(classType.FullName + " :" +message);
        }

        public void debug(string message)
        {
            StackFrame frame = new StackFrame(1);
            Type classType = frame.GetMethod().DeclaringType;
            log.Debug(classType.FullName + " :" +message);
        }

        public void error(string message)
        {
            StackFrame frame = new StackFrame(1);
            Type classType = frame.GetMethod().DeclaringType;
            log.Error(classType.FullName + " :" +message);
        }

        public static void SetCurrentClassLogger(string _filename)
        {
            logFile = _filename;
        }


        private static void InitLog4net()
        {
            Install();

            if (string.IsNullOrEmpty(logDir))
            {
                logDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }

            // Output is day and time with milliseconds, fixed text, the last segment of the logger
            // name padded or cut to 16 characters, the first letter of the level, then the
            // message.
            var layout = new PatternLayout("%d{dd.HH:mm:ss.fff} accaconn         %-16.16c{1} %-1.1p %m%n");
            layout.ActivateOptions();
            var appender = new RollingFileAppender();
            appender.File = logDir + "/" + logFile;
            appender.Layout = layout;
            // The file rolls at 1 MiB with up to 16 backups, and the roll number goes before the
            // ".log" extension.
            appender.MaxFileSize = 1024 * 1024;
            appender.MaxSizeRollBackups = 16;
            appender.PreserveLogFileNameExtension = true;
            appender.StaticLogFileName = false;
            appender.ActivateOptions();
            // The appender is attached to the root, so every log4net logger, topic loggers
            // included, writes to this file.
            BasicConfigurator.Configure(appender);

            LoggerConfiguration.initLogger();
        }

        private static void InstallDirectories()
        {
            // Each folder is created if missing and then checked again; a failed creation throws
            // an Exception naming the path, and that Exception propagates out of the constructor.
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Fabrikam";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            if (!Directory.Exists(dir))
            {
                throw new Exception("Failed to create " + dir);
            }

            dataDir = dir + "/" + APPLICATION_NAME;
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            if (!Directory.Exists(dataDir))
            {
                throw new Exception("Failed to create " + dataDir);
            }


            String tempDir = System.IO.Path.GetTempPath() + "Fabrikam";
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }
            if (!Directory.Exists(tempDir))
            {
                throw new Exception("Failed to create " + tempDir);
            }

            // This replaces the earlier dataDir value, so after this method dataDir points under
            // the temp folder.
            dataDir = tempDir + @"\" + APPLICATION_NAME;
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            if (!Directory.Exists(dataDir))
            {
                throw new Exception("Failed to create " + dataDir);
            }

            // The folder the appender writes into is this log subfolder of the temp-based dataDir.
            logDir = dataDir + @"\log";
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }
            if (!Directory.Exists(logDir))
            {
                throw new Exception("Failed to create " + logDir);
            }
        }

        private static void Install()
        {
            InstallDirectories();
        }
    }
}
