/*
 * Opens the system's default mail handler by starting a "mailto:" URI built from the command
 * argument. It needs no Fusion connection or license. An empty argument shows a missing-address
 * message, and any failure to start the process is logged and shown.
 */
using System;
using System.Diagnostics;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;


namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class SendEmailTask : AbstractExecutionTask
    {
        public SendEmailTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode) { }
        
        public override void execute()
        {
            log.info("cmdSendEmail()");
            try
            {
                if (!string.IsNullOrEmpty(getCmdArg()))
                {
                    Process.Start("mailto:" + getCmdArg());
                }
                else
                {
                    log.info("Can't execute Send Email, as there is no address information available.");
                    FusionCommandExecutor.showMessageBox(Resources.MissingAddress);
                }
            }
            catch (Exception e)
            {
                log.error("Exception occured when execute send email:  {0}", e);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
        }
        
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
