/*
 * Command task that starts a chat with the command argument once the Fusion client is connected
 * and licensed for instant messaging. It waits for the background connection through getStatus and
 * runs a ChatTask on the current thread when the profile allows IM. Otherwise it shows a message
 * box that matches the connection state. The finally block disconnects whenever a connection task
 * was created, including after an exception.
 */
using System;

using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Executor;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

using Task = Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class CreateGroupChatTask : AbstractExecutionTask
    {
        private LogDispatcher log = LogDispatcher.Instance;

        private AsyncFusionTask fusionTask;

        public CreateGroupChatTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode)
        {

        }

        public override void execute()
        {
            try
            {
                fusionTask = new AsyncFusionTask();
                fusionTask.connect(false);

                // Blocks until the connect thread has finished, so the status is final.
                switch (fusionTask.getStatus())
                {
                    case AsyncFusionTask.FusionStatus.LICENSED:
                        if (FusionClient.getLicenseProfile().isIMAllowed())
                        {

                            ((Task)new ChatTask(this.getCmdArg(), null, null)).run();
                        }
                        else
                        {
                            log.info("No Permission to use chat, current Profile: " + FusionClient.getLicenseProfile());
                            FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                        }
                        break;
                    case AsyncFusionTask.FusionStatus.CONNECTED:
                        FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                        break;
                    case AsyncFusionTask.FusionStatus.DISCONNECTED:
                        FusionCommandExecutor.showMessageBox(Resources.ErrorSettingUpConnection);
                        break;
                }
            }
            catch (Exception exc)
            {
                log.error("Exception occured when executing CreateGroupChatTask:  {0}", exc);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
            finally
            {
                // Null only when creating the AsyncFusionTask failed.
                if (fusionTask != null)
                {
                    fusionTask.disconnect();
                }
            }
        }
    }
}
