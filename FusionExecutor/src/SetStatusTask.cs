/*
 * Sets the user's presence status from the command argument through the third-party presence
 * delegate, and reports a missing argument or any thrown exception in a message box.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ThirdPartyPresence;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class SetStatusTask : AbstractExecutionTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public SetStatusTask(string cmdArg, string locale, string custom, string mode)
            : base(cmdArg, locale, custom, mode)
        {
        }

        public override void execute()
        {
            log.info("cmdSetStatus()");
            try
            {
                // The argument goes to setPresenceStatus unchanged; a null or empty one shows
                // MissingStatusInformation instead.
                if (!string.IsNullOrEmpty(getCmdArg()))
                {
                    ThirdPartyPresenceDelegateFactory.getInstance().setPresenceStatus(getCmdArg());
                }
                else
                {
                    log.info("Can't execute SetPresenceStatus, as there is no status information available.");
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.MissingStatusInformation);
                }
            }
            catch (Exception e)
            {
                log.error("Exception occured when execute set presence state:  {0}", e);
                FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorExecutingFeature);
            }
        }
    }
}
