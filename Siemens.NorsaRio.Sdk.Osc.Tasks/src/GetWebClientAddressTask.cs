/*
 * Fetches the web client address from the lifecycle delegate as a scheduled task and hands the
 * returned address information to a listener. The constructor sets up the delegate and a callback
 * adapter through init. execute sends getWebClientAddress, and the adapter either reports the
 * address information as the result or fails the task through handleFailure.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    //Summary:
    //              This class is used to request for web client address 
    //Description:
    //              GetWebClientAddressTask handles execution of getWebClientAddress request
    /// 
    public class GetWebClientAddressTask : Common.Scheduling.Task
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        private LifecycleDelegate configurationDelegate;

        private WebClientAddressCallbackAdapter myWebClientAdressCallbackAdapter;

        /// <summary>
        /// Attempts count passed to the base Task when the caller gives none.
        /// </summary>
        private const int MAX_ATTEMPTS = 3;

        public GetWebClientAddressTask(Common.Scheduling.TaskExecutionListener listener) : this(MAX_ATTEMPTS, listener)
        {
        }

        /// <summary>
        /// The outer try sees only exceptions that escape init, because init already catches and
        /// logs factory errors.
        /// </summary>
        public GetWebClientAddressTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(Common.AbstractDelegate.getDefaultRequestTimeoutValue(), attempts, listener)
        {
            try
            {
                init();
            }
            catch (Exception e)
            {
                log.error("Lifecycle Delegate Factory Error! {0}", e);
            }
        }

        /// <summary>
        /// The adapter is created after the factory try, so it exists even when the delegate could
        /// not be obtained. configurationDelegate then stays null, and the call in execute throws
        /// and fails the task.
        /// </summary>
        private void init()
        {
            try
            {
                configurationDelegate = LifecycleDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("ConfigurationDelegateFactory Error for Web Client Address! {0}", e);
            }

            myWebClientAdressCallbackAdapter = new WebClientAddressCallbackAdapter(this);
        }

        /// <summary>
        /// Every error path ends here: a debug line is logged and the task fails.
        /// </summary>
        private void handleFailure(Exception e)
        {
            log.debug("Cannot get the Web Client address information, handling error");
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // The last argument is null. The address arrives only through the adapter.
                configurationDelegate.getWebClientAddress(myWebClientAdressCallbackAdapter, null);
            }
            catch (Exception exception)
            {
                handleFailure(exception);
            }
        }

        private class WebClientAddressCallbackAdapter : LifecycleCallbackAdapter
        {
            private GetWebClientAddressTask parent;

            public WebClientAddressCallbackAdapter(GetWebClientAddressTask parent)
            {
                this.parent = parent;
            }

            //Summary:
            //              This method is to handle response from the getWebClientAddress request
            //Params:
            //              result:
            //                          the result of the execution.
            //              wcaddressInfo:
            //                          the web client address
            //              context:
            //                          the object provided by the application.
            public override void onGetWebClientAddress(ExecutionResult result, WebClientAddressInfo wcaddressInfo, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        // The address information is passed on unchanged as the task result, with
                        // no null check. An exception thrown by the listener becomes a task
                        // failure.
                        parent.executionListener.onExecutionSucceeded(wcaddressInfo);
                    }
                    catch (Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    // An unsuccessful result fails the task with the cause the result carries.
                    parent.handleFailure(result.getCause());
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
