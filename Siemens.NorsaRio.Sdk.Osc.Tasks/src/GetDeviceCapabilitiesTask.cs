/*
 * Asks the endpoint for its device capabilities and reduces the answer to one flag: whether video
 * calling is enabled. The constructor gets the endpoint delegate and a callback adapter bound to
 * this task, and execute sends the request. The adapter's reply handler scans the returned list
 * and reports the flag to the listener. It reschedules the task when the list is null or empty,
 * and fails it when the result is missing or unsuccessful.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    //Summary:
    //              This class is used to request device capability informaion from the host
    //Description:
    //              GetDeviceCapabilitiesTask handles execution of getDeviceCapabilities request
    /// 
    public class GetDeviceCapabilitiesTask : Common.Scheduling.Task
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        private EndpointDelegate endpointDelegate;

        private MyEndpointCallbackAdapter endpointCallbackAdapter;

        /// <summary>
        /// Attempts count passed to the base Task when the caller gives none.
        /// </summary>
        private const int MAX_ATTEMPTS = 3;

        public GetDeviceCapabilitiesTask(Common.Scheduling.TaskExecutionListener listener) : this(MAX_ATTEMPTS, listener)
        {
        }

        /// <summary>
        /// The timeout comes from the delegate layer's default value. The delegate and the adapter
        /// are created in one try, so a factory failure leaves both null; execute then throws on
        /// the call and fails the task through handleFailure.
        /// </summary>
        public GetDeviceCapabilitiesTask(int attempts, Common.Scheduling.TaskExecutionListener listener) : base(Common.AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
        {
            try
            {
                endpointDelegate = EndpointDelegateFactory.getInstance();
                endpointCallbackAdapter = new MyEndpointCallbackAdapter(this);
            }
            catch (Exception e)
            {
                log.error("Failed to rtetrieve an endpoint delegate instance from EndpointDelegateFactory. {0}", e);
            }
        }

        /// <summary>
        /// Every error path ends here: a debug line is logged and the task fails.
        /// </summary>
        private void handleFailure(Exception e)
        {
            log.debug("Cannot get the Component Info, handling error");
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                endpointDelegate.getDeviceCapabilities(endpointCallbackAdapter, null);
            }
            catch (Exception exception)
            {
                handleFailure(exception);
            }
        }

        //Summary:
        //              Class to implement methods and to receive response form Endpoint delegate 
        //              callback methods.
        private class MyEndpointCallbackAdapter : EndpointCallbackAdapter
        {
            private GetDeviceCapabilitiesTask parent;

            public MyEndpointCallbackAdapter(GetDeviceCapabilitiesTask parent)
            {
                this.parent = parent;
            }

            //Summary:
            //              This method is to handle response from the getDeviceCapabilities request
            //Params:
            //              result:
            //                          the result of the execution.
            //              capabilities:
            //                          the device capabilities
            //              context:
            //                          the object provided by the application.
            public override void onGetDeviceCapabilities(ExecutionResult result, DeviceCapabilityStatus[] capabilities, object context)
            {
                // A null result counts as unsuccessful instead of throwing.
                if ((result != null) && result.isSuccessful())
                {
                    if ((capabilities != null) && capabilities.Length != 0)
                    {
                        // The flag stays false when the list has no VIDEO_CALL entry, so such a
                        // list reports video calling as disabled.
                        bool videoCallEnabled = false;
                        foreach (DeviceCapabilityStatus status in capabilities)
                        {
                            // Only the first VIDEO_CALL entry counts. With entries [other,
                            // VIDEO_CALL disabled, VIDEO_CALL enabled], the loop stops at the
                            // second entry and the result is false.
                            if (status.getCapability() == DeviceCapability.VIDEO_CALL)
                            {
                                if (status.isEnabled())
                                {
                                    videoCallEnabled = true;
                                }
                                else
                                {
                                    videoCallEnabled = false;
                                }
                                break;
                            }
                        }
                        log.debug("Got all information, stopping the task");
                        // The task result is the boolean, not the capability list. This call sits
                        // outside any try, so an exception from the listener goes to whoever
                        // invoked this callback instead of reaching handleFailure.
                        parent.executionListener.onExecutionSucceeded(videoCallEnabled);
                    }
                    else
                    {
                        log.warning("Retrieved invalid data, so reschedule task");
                        // A null or empty list neither succeeds nor fails the task; the task is
                        // rescheduled instead.
                        parent.rescheduleTask();
                    }
                }
                else
                {
                    // The result's own cause is not passed on; the failure carries a fixed
                    // message.
                    parent.handleFailure(new Exception("Device capabilities request was not successful"));
                }
            }

            //Summary:
            //              Called only the request fails for some reason.
            public override void onFault(Exception exception, object context)
            {
                // Transport-level errors are logged and then fail the task.
                log.error("Error during service request {0}", exception);
                parent.handleFailure(exception);
            }
        }
    }
}
