/*
 * Command task that turns do-not-disturb on or off according to the command argument. It reads the
 * current state from the third-party presence delegate and connects to Fusion to set the device
 * feature only when the requested state differs. "on", in any letter case, requests on, and any
 * other non-empty value requests off. An empty argument shows a message box and returns. The
 * finally block disconnects the Fusion client on every path, including that early return.
 */
using System;

using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ThirdPartyPresence;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class DndTask : AbstractExecutionTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private AsyncFusionTask fusionTask;

        public DndTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode)
        {

        }


        public override void execute()
        {
            log.info("cmdSetStatus()");

            try
            {
                bool currentDndState = false;

                ThirdPartyPresenceDelegate thirdPartyPresenceDelegate = ThirdPartyPresenceDelegateFactory.getInstance();

                if (!String.IsNullOrEmpty(getCmdArg()))
                {
                    // The current state is read before any Fusion connection is started.
                    currentDndState = thirdPartyPresenceDelegate.IsDdnStatus();
                }
                else
                {
                    log.info("Can't execute SetPresenceStatus, as there is no status information available.");
                    FusionCommandExecutor.showMessageBox(Properties.Resources.MissingStatusInformation);
                    return;
                }

                bool requestedDndState = false;

                if (getCmdArg().ToLower() == "on")
                {
                    requestedDndState = true;
                }


                // For example, the argument "OFF" while DND is already off leaves both values
                // false, so no connection is made and nothing is sent.
                if (currentDndState != requestedDndState)
                {
                    fusionTask = new AsyncFusionTask();
                    fusionTask.connect(false);
                    // Blocks until the connect attempt has ended, so the feature is set only
                    // afterwards.
                    fusionTask.waitConnect();


                    EndpointDelegate endpointDelegate = EndpointDelegateFactory.getInstance();

                    DeviceFeatureStatus deviceFeatureStatus = new DeviceFeatureStatus(DeviceFeature.ENABLE_DND, requestedDndState);

                    endpointDelegate.setDeviceFeature(deviceFeatureStatus);

                    fusionTask.disconnect();

                }

                thirdPartyPresenceDelegate = null;
            }
            catch (Exception exc)
            {
                log.error("Exception occured when execute set presence state:  {0}", exc);
                FusionCommandExecutor.showMessageBox(Properties.Resources.ErrorExecutingFeature);
            }
            finally
            {
                // Runs even when this task opened no connection, for example after the early
                // return.
                FusionClient.disconnect();
            }
        }
    }
}
