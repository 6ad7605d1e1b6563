/*
 * Switches the local video feature on or off according to the command argument. execute rejects an
 * empty argument with a message box and otherwise hands off to executeWithFusion with the
 * voice-or-video license type. fusionTaskCallback performs the change through the endpoint
 * delegate.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class VideoTask : AbstractExecutionTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public VideoTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode)
        {
        }

        public override void execute()
        {
            log.info("cmdVideo()");

            if (String.IsNullOrEmpty(getCmdArg()))
            {
                log.info("Can't execute video on/off, as there is no status information available.");
                FusionCommandExecutor.showMessageBox(Resources.MissingStatusInformation);
                return;
            }
            executeWithFusion(LicenseType.VOICE_OR_VIDEO, false);
        }

        protected override void fusionTaskCallback()
        {
            log.info("Executing fusionTaskCallback()");

            try
            {
                EndpointDelegate endpointDelegate = EndpointDelegateFactory.getInstance();

                // The argument is checked again here; the comparison is case-insensitive through
                // ToLower, so "On" and "OFF" both match.
                if (!System.String.IsNullOrEmpty(getCmdArg()))
                {
                    if (getCmdArg().ToLower().Equals("on"))
                    {
                        endpointDelegate.setDeviceFeature(new DeviceFeatureStatus(DeviceFeature.VIDEO, true));
                        // Returning here skips the invalid-status message below, which only any
                        // other value, such as "yes", reaches.
                        return;
                    }
                    else if (getCmdArg().ToLower().Equals("off"))
                    {
                        endpointDelegate.setDeviceFeature(new DeviceFeatureStatus(DeviceFeature.VIDEO, false));
                        return;
                    }
                }

                log.info("Can't execute Video, as there is no valid status information available.");
                FusionCommandExecutor.showMessageBox(Resources.InvalidStatusInformation);
            }
            catch (Exception exc)
            {
                log.error("Exception occured when execute video on/off:  {0}", exc);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
        }
    }
}
