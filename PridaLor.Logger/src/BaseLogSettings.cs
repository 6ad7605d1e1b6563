/*
 * Holds the four tunable logging values (WriteLog, Verbosity, MaxBackupCount, MaxFileSize) with
 * built-in defaults. Each value is paired with a nullable scope that records which settings source
 * supplied it. Derived readers fill temporary instances from one source each, and copyProperties
 * merges them into the live instance. It copies only values whose scope is set, so later merges
 * override earlier ones. initPaths must run before the file sink uses FileName, Directory or
 * FullPath, and static helpers translate levels to and from config text and parse loose boolean
 * input.
 */
using System;
using System.IO;

namespace PridaLor.Logger
{
    public class BaseLogSettings
    {
        public const string DefaultLevelString = "default";
        public const Level DefaultLevel = Level.D;

        public string FileName { get; protected set; }
        public string FullPath { get; protected set; }
        /// <summary>
        /// A null scope means the value is still the built-in default; readers set these through
        /// reflection by appending "Scope" to the value property's name, so each name pair must
        /// stay matched.
        /// </summary>
        public SettingsScope? WriteLogScope{ get; protected set; }
        public SettingsScope? VerbosityScope { get; protected set; }
        public SettingsScope? MaxBackupCountScope { get; protected set; }
        public SettingsScope? MaxFileSizeScope { get; protected set; }

        #region Properties
        /// <summary>
        /// Starts at the per-user temp log home; initPaths appends the folder name to whatever
        /// Directory holds, so calling it twice would nest the folder again.
        /// </summary>
        public string Directory { get; protected set; } = GetLogHomeForUser();
        public bool WriteLog { get; protected set; } = true;
        public Level Verbosity { get; protected set; } = DefaultLevel;
        public int MaxBackupCount { get; protected set; } = 4;
        /// <summary>
        /// 4 * 1024 * 1024 = 4194304 bytes, compared by the file sink against its running byte
        /// count.
        /// </summary>
        public int MaxFileSize { get; protected set; } = 4*1024*1024;
        #endregion

        /// <summary>
        /// A null scope renders as empty parentheses, since ToString on an empty nullable returns
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            s+="Full path: " + FullPath;
            s+="\nWriteLog: " + WriteLog.ToString() + " (" + WriteLogScope.ToString() + ")";
            s+="\nVerbosity: " + Verbosity.ToString() + " (" + VerbosityScope.ToString() + ")";
            s+="\nMaxBackupCount: " + MaxBackupCount.ToString() + " (" + MaxBackupCountScope.ToString() + ")";
            s+="\nMaxFileSize: " + MaxFileSize.ToString() + " (" + MaxFileSizeScope.ToString() + ")";
            return s;
        }

        /// <summary>
        /// Matches case-insensitively after trimming, so " Warning " yields Level.W; null, empty
        /// and unknown text, including "none", fall through to Level.N.
        /// </summary>
        public static Level StringToLevel(string s)
        {
            if (String.IsNullOrEmpty(s))
                return Level.N;
            s = s.Trim();
            s = s.ToLower();

            if (s == "fatal")
                return Level.F;
            if (s == "error")
                return Level.E;
            if (s == "warning")
                return Level.W;
            if (s == "info")
                return Level.I;
            if (s == "debug")
                return Level.D;
            if (s == "verbose")
                return Level.V;
            if (s == "prolix")
                return Level.P;
            if (s == "heroic")
                return Level.H;
            // The "default" string is accepted as an alias for the same level as DefaultLevel.
            if (s == DefaultLevelString)
                return Level.D;
            return Level.N;
        }
        /// <summary>
        /// Inverse of StringToLevel for every named level, so written settings read back unchanged;
        /// Level.N becomes "none", which StringToLevel maps back to Level.N through its fallback.
        /// </summary>
        public static string LevelToString(Level l)
        {
            switch (l)
            {
                case Level.F: return "fatal";
                case Level.E: return "error";
                case Level.W: return "warning";
                case Level.I: return "info";
                case Level.D: return "debug";
                case Level.V: return "verbose";
                case Level.P: return "prolix";
                case Level.H: return "heroic";
                case Level.N: return "none";
                // Any other enum value is written as "default", which reads back as Level.D.
                default: return DefaultLevelString;
            }
        }
        /// <summary>
        /// Accepts a boxed bool directly, then any integer text (nonzero is true, so a DWORD of 1
        /// is true), then "true"/"false" in any case, then "yes"; everything else, including null,
        /// is false.
        /// </summary>
        public static bool ParseBool(object o)
        {
            if (o == null)
                return false;
            if (o is bool)
                return (bool)o;
            int iv = 0;
            string s = o.ToString();
            if (int.TryParse(s, out iv))
                return (iv != 0);
            bool bv = false;
            if( bool.TryParse(s, out bv))
                return bv;
            s = s.Trim().ToLower();
            if (s == "yes")
                return true;
            return false;
        }

        /// <summary>
        /// Throws on a blank file name and appends ".log" to the trimmed name, so "app" and "svc"
        /// give &lt;log home&gt;\svc\app.log; logFolderName is trimmed without a null check, so it
        /// must not be null.
        /// </summary>
        protected void initPaths(string logFileName, string logFolderName)
        {
            if (string.IsNullOrWhiteSpace(logFileName))
            {
                throw new Exception("no file name specified in log config");
            }
            logFileName = logFileName.Trim();
            FileName = logFileName + ".log";

            logFolderName = logFolderName.Trim();
            Directory = Path.Combine(Directory, logFolderName);

            FullPath = Path.Combine(Directory, FileName);
        }

        /// <summary>
        /// Overwrites a value and its scope only when the other instance's scope is set, so a
        /// source lacking a key leaves earlier values in place; Directory, FileName and FullPath
        /// are never copied.
        /// </summary>
        protected void copyProperties(BaseLogSettings other)
        {
            if( other.WriteLogScope.HasValue)
            {
                WriteLog = other.WriteLog;
                WriteLogScope = other.WriteLogScope;
            }
            if( other.VerbosityScope.HasValue)
            {
                Verbosity = other.Verbosity;
                VerbosityScope = other.VerbosityScope;
            }
            if( other.MaxBackupCountScope.HasValue)
            {
                MaxBackupCount = other.MaxBackupCount;
                MaxBackupCountScope = other.MaxBackupCountScope;
            }
            if( other.MaxFileSizeScope.HasValue)
            {
                MaxFileSize = other.MaxFileSize;
                MaxFileSizeScope = other.MaxFileSizeScope;
            }
        }

        /// <summary>
        /// Current user's temp directory plus a fixed subfolder, used as the initial Directory
        /// value.
        /// </summary>
        protected static string GetLogHomeForUser()
        {
            return Path.Combine(Path.GetTempPath(), "contoso");
        }
    }
}
