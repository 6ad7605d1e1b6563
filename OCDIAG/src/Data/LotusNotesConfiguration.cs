/*
 * Answers questions about a local Lotus Notes installation through one shared instance. The
 * constructor decides once whether Notes is installed, based on whether LotusNotesRegistry has a
 * program-directory value, and getVersion and getPluginVersion return placeholders when it does
 * not. The notes.ini and data paths depend on isMultiUserInstallation: multi-user setups read the
 * current user's NotesIniPath value, others use directories from LotusNotesRegistry. Most failures
 * are caught and become "?", "" or false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OCDIAG.Utils;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Data
{
    class LotusNotesConfiguration
    {
        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
        /// <summary>
        /// Shared by every caller. The installed flag is worked out once and not refreshed if Notes
        /// is installed or removed later.
        /// </summary>
        private static LotusNotesConfiguration INSTANCE;

        public static LotusNotesConfiguration getInstance()
        {
            if (INSTANCE == null) {
                INSTANCE = new LotusNotesConfiguration();
            }
            return INSTANCE;
        }
        private bool _isInstalled = false;


        private LotusNotesConfiguration()  
        {    
            _isInstalled = isLNInstalled();
        }

        public bool isInstalled() { return _isInstalled; }

        private bool isLNInstalled()
        {
            bool bInstalled = false;
            try
            {
                string progDir = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_PROGDIR);
                // Only whether the value exists counts; an empty string still means installed.
                if (progDir != null)
                {
                    bInstalled = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
                bInstalled = false;
            }
            return bInstalled;
        }

        public string getVersion()
        {
            // "?" when Notes is not installed, the value is missing, or the lookup throws.
            // Otherwise the registry text is returned as it is.
            string retVal = "?";

            if (!isInstalled())
            {
                return retVal;
            }

            try
            {
                string path = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_NOTESVERSION);
                if (path != null)
                {
                    retVal = path; 
                }
            }
            catch (Exception e)
            {
                retVal = "?";
                System.Console.WriteLine(e);
            }
            System.Console.WriteLine("getVersion = " + retVal);
            return retVal;
        }

        public string getPluginVersion()
        {
            string retVal = "?";

           

            // "-" means Notes is absent, as distinct from "?" when the lookup fails.
            if (!isInstalled())
            {
                return "-";
            }
            List<FileInfo> fiList = new List<FileInfo>();

            try
            {
                string logPath = LotusNotesLog4j.getInstance().getConfigurationPath();

                if (logPath != null)
                {
                    System.IO.DirectoryInfo di = new DirectoryInfo(logPath);
                    if (di.Exists)
                    {
                        // The plugin version comes from log file names: the newest *.txt file by
                        // creation time, minus ".txt". For example, "3.1.0.txt" gives "3.1.0".
                        System.IO.FileInfo[] files = di.GetFiles("*.txt");//filter out only text files
                        DateTime[] times = new DateTime[files.Length];
                        for (int i = 0; i < files.Length; i++)
                            times[i] = files[i].CreationTime;

                        // Array.Sort(keys, items) sorts the files together with their times,
                        // oldest first, so the last element is the newest. With no .txt files the
                        // index is -1, the access throws and the catch returns "?".
                        Array.Sort(times, files);
                        
                        var lastFile = files[files.Length-1];
                        var logFilename = lastFile.Name;
                        // Replace removes every ".txt" in the name, not only the one at the end.
                        retVal = logFilename.Replace(".txt", "");
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
                retVal = "?";
            }
            return retVal;
        }

        public bool isMultiUserInstallation()
        {
            bool bMultiUser = false;

            try
            {
              
                string multiUser = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_MULTIUSER);
                // Only the exact string "1" means multi-user. A missing value or any other text
                // means single-user.
                if (multiUser != null)
                {
                    if (multiUser.Equals("1"))
                    {
                        bMultiUser = true;
                    }
                }
            }
            catch (Exception)
            {

                bMultiUser = false;
            }

            LOG.Info("isMultiUserInstallation = " + bMultiUser.ToString());
            return bMultiUser;
        }

        public string getNotesIniPath()
        {
            string sNotesIniPath = "";
            try
            {
                if (isMultiUserInstallation())
                {
                    RegistryUtils ru = new RegistryUtils("CurrentUser");
                    // The value holds the full notes.ini path, and removing "notes.ini" leaves its
                    // folder with the trailing separator. The match is case-sensitive, so
                    // "Notes.ini" is not removed, and a missing value returns null unchanged.
                    sNotesIniPath = ru.Read(@"Software\Lotus\Notes\8.0", "NotesIniPath");
                    if (sNotesIniPath != null)
                        sNotesIniPath = sNotesIniPath.Replace("notes.ini", "");
                }
                else
                {
                    sNotesIniPath = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_PROGDIR);
                    // Adds a trailing separator so callers can append file names. A missing
                    // program directory makes EndsWith throw, and the catch returns "".
                    if (!sNotesIniPath.EndsWith("\\")) sNotesIniPath += "\\";
                }
            
            }
            catch (Exception)
            {
                sNotesIniPath = "";
            }
            LOG.Info("getNotesIniPath = " + sNotesIniPath);
            return sNotesIniPath;
        }

        public string getNotesDataPath()
        {
            string sNotesDataPath = "";
            try
            {
                // For multi-user installs the data path is the notes.ini folder, the same result
                // as getNotesIniPath. Single-user installs use the separate data directory.
                if (isMultiUserInstallation())
                {
                    RegistryUtils ru = new RegistryUtils("CurrentUser");
                    sNotesDataPath = ru.Read(@"Software\Lotus\Notes\8.0", "NotesIniPath");
                    if (sNotesDataPath != null)
                        sNotesDataPath = sNotesDataPath.Replace("notes.ini", "");
                }
                else
                {
                    sNotesDataPath = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_DATADIR);
                    if (!sNotesDataPath.EndsWith("\\")) sNotesDataPath += "\\";
                }
            }
            catch (Exception)
            {
                sNotesDataPath = "";
            }
            LOG.Info("getNotesIniPath = " + sNotesDataPath);
            return sNotesDataPath;
        }

        /// <summary>
        /// Takes the version from the first folder named com.siemens.norsario.notes.feature*,
        /// using the text after the first "_". For example,
        /// "com.siemens.norsario.notes.feature_3.1.0" gives "3.1.0". With no "_", IndexOf is -1
        /// and the whole name is returned.
        /// </summary>
        private string getPluginVersion(string path)
        {
            string sVersion = "?";
            try
            {
                if (path != null)
                {
                    DirectoryInfo plugInDir = new DirectoryInfo(path);
                    if (plugInDir.Exists)
                    {
                        // Searches direct subfolders only. GetDirectories does not promise an
                        // order, so with several matching folders the one chosen is whichever is
                        // listed first.
                        DirectoryInfo[] folder = plugInDir.GetDirectories("com.siemens.norsario.notes.feature*", SearchOption.TopDirectoryOnly);
                        if (folder.Length > 0)
                        {
                            string fName = folder[0].Name;
                            int i = fName.IndexOf("_");
                            sVersion = fName.Substring(i + 1, (fName.Length - i - 1));   // get version                              
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LOG.Info("" + e);
                sVersion = "?";
            }
            LOG.Info("getPluginVersion from " + path + " = " + sVersion);
            return sVersion;
        }

    }
}
