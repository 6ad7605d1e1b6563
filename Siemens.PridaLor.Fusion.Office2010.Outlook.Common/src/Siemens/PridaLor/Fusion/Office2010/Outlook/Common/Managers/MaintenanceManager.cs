/*
 * Opens the help file with the application the system associates with it and reports failures to
 * the user. A missing file and a launch failure both become exceptions with localized messages,
 * which are logged and shown in an error message box rather than propagating.
 */
using PridaLor.Logger;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers
{
    public class MaintenanceManager
    {

        private static LogDispatcher log = LogDispatcher.Instance;

        public static void showHelpFile()
        {
            String filePath = Util.HelpFilePath;

            try
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        // A launch failure is rewrapped with the PDF-reader message, keeping the
                        // original exception as the inner exception.
                        Process.Start(filePath);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(AddinResources.HelpFilePDFReaderNotFound, e);
                    }
                }
                else
                {
                    throw new Exception(AddinResources.HelpFileNotFound + ": " + filePath);
                }
            }
            catch (Exception exc)
            {
                log.error("Help Button click caused an error {0}", exc);
                MessageBox.Show(exc.Message, GlobalResources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
