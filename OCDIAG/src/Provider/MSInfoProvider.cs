/*
 * Runs msinfo32 to save a system information file (/nfo) at the path held by winFile, limited to
 * the categories given in "categories" parameters. It lists that file for the zip only if it
 * exists afterwards. "start /wait" makes the shell wait until msinfo32 exits, so the existence
 * check runs after the report is written.
 */
using OCDIAG.Data;
using OCDIAG.Utils;

using Siemens.Diagnostics.Logging;

using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class MSInfoProvider : AbstractDataProvider
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private DosCommandUtils dosCommandHandler = null;

        public MSInfoProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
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

            // Every "categories" parameter is appended with a trailing space and null entries are
            // skipped: values "SystemSummary" and "Resources" give "SystemSummary Resources ".
            // With none, the command ends in "/categories " with nothing after it.
            foreach (ProviderPara para in parameters)
            {
                if (para != null)
                {
                    if (para.Key.Equals("categories"))
                    {
                        category += para.Value;
                        category += " ";
                    }
                }
            }

            getMSInfo(nfo, category);

            FileInfo f = new FileInfo(nfo);
            if (f.Exists)
            {
                result.Add(nfo);
            }
            return result;
        }

        private void getMSInfo(string nfo, string category)
        {
            string command = "start /wait msinfo32 /nfo ";

            command = command + "\"" + nfo + "\"";

            command += " /categories ";
            command += category;

            log.Debug("command=" + command);

            dosCommandHandler.startDosCommand(command);
        }
    }
}
