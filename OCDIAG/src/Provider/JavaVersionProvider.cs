/*
 * Runs "java -version" through the command helper and writes its output, under a timestamp header,
 * to the file named by winFile, which becomes the only entry of the returned list. No exception is
 * caught here, so a failure to create the file or to run the command reaches the caller.
 */
using OCDIAG.Data;
using OCDIAG.Utils;

using Siemens.Diagnostics.Logging;

using System;
using System.Collections.Generic;
using System.IO;

namespace OCDIAG.Provider
{
    class JavaVersionProvider : AbstractDataProvider
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private DosCommandUtils dosCommandHandler = null;

        public JavaVersionProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
            : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
            dosCommandHandler = new DosCommandUtils();
        }

        public override IList<string> provideInfoToZip()
        {
            string filename = winFile.getFile();
            TextWriter textWriter = new StreamWriter(filename);

            textWriter.WriteLine("java version : " + DateTime.Now.ToString() + "\r\n");

            textWriter.WriteLine(provideInfoAsText());


            textWriter.Close();

            List<string> result = new List<string>();
            result.Add(filename);
            return result;
        }

        public override string provideInfoAsText()
        {
            string result = "";

            // java -version prints to standard error, so 2>&1 sends that text to standard output
            // along with anything else.
            result += dosCommandHandler.startDosCommand("java -version  2>&1");

            return result;
        }
    }
}
