/*
 * Creates and locates the add-in's folders. It makes a solution folder under the roaming AppData
 * folder, and a solution\plugin\log chain and an attachments folder under the temp path. It looks
 * for the configuration file under AppData\solution\plugin. Failures to create a folder are logged
 * and returned as false or an empty string rather than thrown.
 */
using System;
using System.IO;
using PridaLor.Logger;

namespace Fusion4Office.Outlook.Common
{
    public class IOUtils
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public const string PLUGIN_FOLDER = "fusionplugin";
        public const string SOLUTION_FOLDER = "Brightmoor";
        public const string PLUGIN_ATTACHMENTS_FOLDER = "attachments";
        public static readonly string CONFIG_FILE = "Circuit4Outlook.Configuration.xml";

        /// <summary>
        /// Directory.CreateDirectory also succeeds when the folder already exists, so an existing
        /// folder returns true. Any exception, such as an invalid path or denied access, is logged
        /// and returns false.
        /// </summary>
        public static bool CreateFolder(string folderName)
        {
            try
            {
                if (Directory.CreateDirectory(folderName) == null)
                {
                    log.error("Failed to create folder: {0}", folderName);
                    return false;
                }
            }
            catch (Exception e)
            {
                log.error("Exception when creating folder {0}", e, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The folders are created in order and the method stops at the first failure, leaving
        /// later folders uncreated. logFolder is only written when source equals PLUGIN_FOLDER,
        /// otherwise the caller's value is left as it was. For example, source "fusionplugin" sets
        /// logFolder to the temp path followed by Brightmoor\fusionplugin\log.
        /// </summary>
        public static bool CreateAppFolders(string source, ref string logFolder)
        {
            // create the folder to stored the log files and more.            
            if (!CreateFolder(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                 "\\" + IOUtils.SOLUTION_FOLDER))
            {
                return false;
            }
            // Path.GetTempPath returns a path ending in a separator, so the folder name can be
            // appended directly.
            string SOLUTION_FOLDER_PATH = Path.GetTempPath() + IOUtils.SOLUTION_FOLDER;
            if (!IOUtils.CreateFolder(SOLUTION_FOLDER_PATH))
            {
                return false;
            }
            string PLUGIN_FOLDER_PATH = SOLUTION_FOLDER_PATH + "\\" + IOUtils.PLUGIN_FOLDER;
            if (!IOUtils.CreateFolder(PLUGIN_FOLDER_PATH))
            {
                return false;
            }
            string logFolderPath = PLUGIN_FOLDER_PATH + "\\" + "log";
            if (!IOUtils.CreateFolder(logFolderPath))
            {
                return false;
            }

            if (source == IOUtils.PLUGIN_FOLDER)
            {
                logFolder = logFolderPath;
            }

            return true;
        }

        // create attachments folders to store the file attached in a message                        
        public static string CreateTemporaryAttachmentsFolders()
        {
            // The literal path spells out SOLUTION_FOLDER, PLUGIN_FOLDER and
            // PLUGIN_ATTACHMENTS_FOLDER, and its trailing backslash lets callers append a file
            // name. An empty string signals that creation failed.
            string ATTACHMENTS_TEMP_FOLDER_PATH = Path.GetTempPath() + "Brightmoor\\fusionplugin\\attachments\\";

            if (!CreateFolder(ATTACHMENTS_TEMP_FOLDER_PATH))
            {
                return string.Empty;
            }
            return ATTACHMENTS_TEMP_FOLDER_PATH;
        }



        /// <summary>
        /// Gets the path to the plugin confiration file. If the file configuration does not exist, the function returns an empty string.
        /// </summary>
        /// <returns>Returns a string with the path to the configuration file or an empty string.</returns>
        public static string GetConfigurationPath()
        {
            string configFilePath = string.Empty;

            string solutionFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Brightmoor" + "\\fusionplugin" + "\\";
            // Nothing is created here, so a missing folder and a missing file both give an empty
            // string.
            if (Directory.Exists(solutionFolderPath))
            {
                configFilePath = solutionFolderPath + IOUtils.CONFIG_FILE;
                if (!File.Exists(configFilePath))
                {
                    // file configuration does not exist.
                    configFilePath = string.Empty;
                }
            }

            return configFilePath;
        }
    }
}
