/*
 * Gathers Sametime logs from %APPDATA%\Lotus\Sametime\logs and Notes workspace logs from the Notes
 * data path. Each source has its own try block, so a missing folder only skips that source. Every
 * collected path is stored in a static map together with an inner zip subfolder.
 * getInnerZipDirPath later reads that map, so provideInfoToZip must run before it.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    internal class SametimeFilesProvider : AbstractDataProvider
    {
        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
        /// <summary>
        /// The map is static, so it is shared by all instances, and each provideInfoToZip call
        /// replaces it.
        /// </summary>
        static SortedList<string, string> fileToPath;

        public SametimeFilesProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
        }
        
        public override IList<string> provideInfoToZip()
        {
            fileToPath = new SortedList<string, string>();
            IList<string> files = new List<string>();
            String path = null;

            try
            {
                path = System.Environment.ExpandEnvironmentVariables("%APPDATA%") + "\\Lotus\\Sametime\\logs";
                IList<string> filesPath = System.IO.Directory.GetFiles(path);
                foreach (string filePath in filesPath)
                {
                    files.Add(filePath);
                    // The map records the zip subfolder for this file, which getInnerZipDirPath
                    // returns later.
                    fileToPath.Add(filePath, "\\sametimeLogs");
                }

            }
            catch (Exception)
            {
                LOG.Info("Can not collect: " + path);
            }

            try
            {
                path = LotusNotesConfiguration.getInstance().getNotesDataPath();
                // The data path is joined without a separator, so it must already end with one;
                // for example, "C:\Notes\Data\" gives "C:\Notes\Data\workspace\logs".
                path = path + "workspace\\logs";
                IList<string> filesPath = System.IO.Directory.GetFiles(path);
                foreach (string filePath in filesPath)
                {
                    files.Add(filePath);
                    fileToPath.Add(filePath, "\\notesLogs");
                }

            }
            catch (Exception)
            {
                LOG.Info("Can not collect: " + path);
            }

            return files;
        }

        public override string getInnerZipDirPath(string fileName)
        {
            string path = "";
            // For a file not in the map, TryGetValue sets path to null, so null is returned rather
            // than "".
            fileToPath.TryGetValue(fileName, out path);
            return path;
        }

    }
}
