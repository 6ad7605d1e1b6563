/*
 * Creates the Explorer wrapper for a given Outlook Explorer; every call returns a new
 * ExplorerWrapper instance.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Wrapper
{
    class ExplorerWrapperFactory
    {

        public static AbstractExplorerWrapper getWrapper(Microsoft.Office.Interop.Outlook.Explorer explorer)
        {
            return new ExplorerWrapper(explorer);
        }
    }
}
