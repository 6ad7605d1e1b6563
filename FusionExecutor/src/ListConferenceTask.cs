/*
 * Opens the client's conference window, but only under an ENTERPRISE license as judged by
 * executeWithFusion. Errors raised while opening the window are logged and shown here, so they
 * never reach the connection-error handler in the base class.
 */
using System;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class ListConferenceTask : AbstractExecutionTask
    {
        public ListConferenceTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode) 
        {
        }
        
        public override void execute()
        {
            log.info("Executing ListConferenceTask()");
            // false skips fetching the license profile during connect.
            executeWithFusion(LicenseType.ENTERPRISE, false);
        }
        
        /// <summary>
        /// Called by executeWithFusion only after the ENTERPRISE check has passed.
        /// </summary>
        protected override void fusionTaskCallback()
        {
            log.info("Executing fusionTaskCallback()");
            try
            {
                ConferenceDelegateFactory.getInstance().showConferenceWindow();
            }
            catch (Exception e)
            {
                log.error("Exception occured when execute list conferences:  {0}", e);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
