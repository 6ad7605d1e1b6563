/*
 * Provides no files: provideInfoToZip always returns an empty list, so this provider adds nothing
 * to the zip whatever parameters it is given.
 */
using OCDIAG.Data;

using Siemens.Diagnostics.Logging;

using System.Collections.Generic;
using System.Resources;

namespace OCDIAG.Provider
{
    class LyncFilesProvider : AbstractDataProvider
    {

        private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();

        public LyncFilesProvider(WinFile wFile, string innerDir, string label, bool deleteAfter, string targetCollection, ProviderPara[] para)
                : base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
        }

        public override IList<string> provideInfoToZip()
        {
            IList<string> result = new List<string>();

            return result;
        }
    }
}
