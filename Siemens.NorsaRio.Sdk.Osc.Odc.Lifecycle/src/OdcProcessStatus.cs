using System;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.ProcessLauncher;
using Siemens.NorsaRio.Sdk.Osc.Windows;
using OSCLogger = PridaLor.Logger.LogDispatcher;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// Determines the Status of the ODC process
    /// </summary>
    public class OdcProcessStatus
    {
        /// <summary>
        /// The name of the SETUP process
        /// </summary>
        private static string SETUP_PROCESS_NAME = "setup.exe";

        /// <summary>
        /// OSC logger.
        /// </summary>
        private static OSCLogger log = OSCLogger.Instance;

        /// <summary>
        /// Returns the Status of the ODC process
        /// </summary>
        /// <returns> Status of the ODC process</returns>
        public static ProcessStatus getStatus()
        {
            try
            {
                // Any exception in this lookup or the process checks is logged and the status is
                // reported as STOPPED.
                var programName = ProcessLauncher.ProcessLauncher.getProgramName();
                log.debug("Check the status of the process " + programName);
                var accountName = Utils.getUserAccountName();
                var domainName = Utils.getUserDomainName();
                // The process check is limited to the current user's account and domain, so
                // another user's client process does not count as running.
                if ( Utils.isProcessRunning(programName, accountName, domainName) )
                {
                    log.debug("ODC Process Status is STARTED.");
                    return ProcessStatus.STARTED;
                }

                // A running setup process also reports STARTED, presumably so that callers do not
                // try to start the client while it is being installed; the extra true argument is
                // passed only for this check.
                if ( Utils.isProcessRunning(SETUP_PROCESS_NAME, accountName, domainName, true) )
                {
                    log.debug("ODC Process Status is STARTED, because a SETUP process is running.");
                    return ProcessStatus.STARTED;
                }
            }
            catch ( Exception e )
            {
                log.error("Error getting ODC Process Status {0}", e);
            }

            // Reached when neither process is found or when a check throws.
            log.debug("ODC Process Status is STOPPED.");
            return ProcessStatus.STOPPED;
        }
    }
}
