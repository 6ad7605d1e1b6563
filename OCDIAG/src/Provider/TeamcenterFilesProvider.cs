/*
 * Collects Teamcenter client logs by listing the files directly in %TEMP% and keeping those whose
 * path contains "TcRAC.log". If the listing fails, it logs the folder and returns whatever was
 * collected, which is an empty list.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    internal class TeamcenterFilesProvider : AbstractDataProvider
    {
        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();

        public TeamcenterFilesProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para) : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
        }

        public override IList<string> provideInfoToZip()
        {
            IList<string> files = new List<string>();
            String path = null;

            try
            {
                path = System.Environment.ExpandEnvironmentVariables("%TEMP%");
                IList<string> filesPath = System.IO.Directory.GetFiles(path);
                foreach (string filePath in filesPath)
                {
                    // This is a case-sensitive substring test on the whole path, so
                    // "C:\Temp\TcRAC.log.1" is kept and "tcrac.log" is not.
                    if(filePath.Contains("TcRAC.log"))
                    {
                        files.Add(filePath);
                    }
                }

            }
            catch (Exception)
            {
                LOG.Info("Can not collect: " + path);
            }

            return files;
        }

        

    }
}
