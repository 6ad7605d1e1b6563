/*
 * Asks dxdiag to write its text report (/t) to the path held by winFile, then waits for that file
 * to appear before listing it for the zip. The file is checked every five seconds; after the
 * thirteenth wait, about 65 seconds in all, the provider gives up and returns an empty list.
 */
using OCDIAG.Data;
using OCDIAG.Utils;

using Siemens.Diagnostics.Logging;

using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace OCDIAG.Provider
{
    class DxDiag : AbstractDataProvider
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private DosCommandUtils dosCommandHandler = null;

        public DxDiag(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
            dosCommandHandler = new DosCommandUtils();
        }

        public override IList<string> provideInfoToZip()
        {
            IList<string> result = new List<string>();

            string nfo = winFile.getFile();
            log.Debug("nfo=" + nfo);

            string category = "";

            getDxDiag(nfo, category);


            FileInfo fileInfo = new FileInfo(nfo);
            int timeoutCounter = 0;
            while (!fileInfo.Exists)
            {
                if (fileInfo.Exists)
                {
                    break;
                }

                log.Debug("File does not exist. Waiting!!!");

                Thread.Sleep(5000);
                // Refresh is needed because FileInfo caches its Exists state; without it the loop
                // would keep seeing the file as absent.
                fileInfo.Refresh();
                timeoutCounter++;
                if (timeoutCounter > 12)
                {
                    log.Debug("File DXDiag was not created. Continue!");
                    break;
                }
            }
            if (fileInfo.Exists)
                result.Add(nfo);
            return result;
        }

        private void getDxDiag(string nfo, string category)
        {
            string command = "dxdiag /t ";

            // Quoting keeps a report path that contains spaces as a single argument.
            command += "\"" + nfo + "\"";

            log.Debug("command=" + command);

            dosCommandHandler.startDosCommand(command);
        }
    }
}
