/*
 * Starts a web conference by running an AppShareTask and waiting for it to finish. execute
 * connects an AsyncFusionTask and branches on its status: LICENSED with web-conference permission
 * creates a listener, gives it a new AppShareTask for the command argument, runs it and blocks in
 * join until a callback completes. Other outcomes show a message box; exceptions are logged and
 * shown, and disconnect is called after the try/catch.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class WebConferenceTask : AbstractExecutionTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        private AsyncFusionTask fusionTask;
        public WebConferenceTask(String cmdArg, String locale, String custom, String mode)
            : base(cmdArg, locale, custom, mode)
        {
        }

        public override void execute()
        {
            log.info("cmdWebConferenceAsync()");
            try
            {
                fusionTask = new AsyncFusionTask();
                fusionTask.connect(false);

                // A status outside these three cases falls through with no message.
                switch(fusionTask.getStatus())
                {
                    case AsyncFusionTask.FusionStatus.LICENSED:
                        if (FusionClient.getLicenseProfile().isWebConferenceAllowed())
                        {
                            AppShareTaskExecutionListener listener= new AppShareTaskExecutionListener();
                            // A freshly created listener holds no task, so this check is true
                            // here.
                            if (listener.taskNotCreated())
                            {
                                listener.setTask(new Siemens.NorsaRio.Sdk.Osc.Tasks.AppShareTask(getCmdArg(), "TELEPHONE", listener));
                                listener.RunTask();
                                // Blocks this thread until the AppShareTask reports success,
                                // failure or stop through the listener.
                                listener.join();
                            }
                        }
                        else
                        {
                            log.info("No Permission to setup web conference, current Profile: " + FusionClient.getLicenseProfile() );
                            FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                        }
                        break;
                    case AsyncFusionTask.FusionStatus.CONNECTED:
                        // Connected but not licensed is reported as a missing license.
                        FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                        break;
                    case AsyncFusionTask.FusionStatus.DISCONNECTED:
                        FusionCommandExecutor.showMessageBox(Resources.ErrorSettingUpConnection);
                        break;
                }
            }
            catch (Exception exc)
            {
                log.error("Exception occured when executing web conference:  {0}", exc);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }

            fusionTask.disconnect();
        }
    }
}
