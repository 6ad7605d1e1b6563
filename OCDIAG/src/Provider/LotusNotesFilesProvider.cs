/*
 * Gathers client files from four places: notes.ini in the configured ini directory, and every file
 * in workspace\logs under the data directory. It also takes the ucs-sdk.log* files in the
 * directory named by the registry value "Path", and the *.txt files in the log4j configuration
 * directory. Each source has its own try block, so a missing directory or failed lookup only drops
 * that source's files. Directories and file names are joined by plain concatenation, so the
 * configured paths must end with a backslash.
 */
using OCDIAG.Data;

using Siemens.Diagnostics.Logging;

using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class LotusNotesFilesProvider : AbstractDataProvider
    {

        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();

        public LotusNotesFilesProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
                : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
        }

        public override IList<string> provideInfoToZip()
        {
            IList<string> result = new List<string>();

            try
            {
                string dirPath = LotusNotesConfiguration.getInstance().getNotesIniPath();
                FileInfo fileInfo = new FileInfo(dirPath + "notes.ini");
                if (fileInfo != null)
                {
                    if (fileInfo.Exists)
                    {
                        result.Add(fileInfo.FullName);
                    }
                }

            }
            catch (Exception) { }

            try
            {
                string dirPath = LotusNotesConfiguration.getInstance().getNotesDataPath();
                // GetFiles is not recursive, so only files directly inside workspace\logs are
                // added.
                dirPath += "workspace\\logs";

                IList<string> fileList = Directory.GetFiles(dirPath);
                foreach (String files in fileList)
                {
                    result.Add(files);
                }

            }
            catch (Exception) { }

            try
            {
                string dirPath = LotusNotesRegistry.getInstance().get("Path");


                // The pattern matches ucs-sdk.log itself and any name that continues after it,
                // such as ucs-sdk.log.1.
                IList<string> fileList = Directory.GetFiles(dirPath, ("ucs-sdk.log*"));
                foreach (String files in fileList)
                {
                    result.Add(files);
                }

            }
            catch (Exception) { }

            try
            {
                string dirPath = LotusNotesLog4j.getInstance().getConfigurationPath();
                // A null configuration path skips this source; an empty one is rejected by
                // GetFiles and lands in the catch.
                if (dirPath != null)
                {

                    IList<string> fileList = Directory.GetFiles(dirPath, ("*.txt"));
                    foreach (String files in fileList)
                    {
                        result.Add(files);
                    }
                }

            }
            catch (Exception) { }

            return result;
        }
    }
}
