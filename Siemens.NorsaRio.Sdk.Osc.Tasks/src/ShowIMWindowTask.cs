/*
 * Opens the instant messaging window through its delegate and reports the outcome to the execution
 * listener. Both constructors only choose the attempt count and call init, which gets the delegate
 * and builds the nested callback adapter. execute hands the adapter to the delegate. The adapter
 * then calls onExecutionSucceeded on success, or handleFailure, which forwards to
 * onExecutionFailed, for an unsuccessful result, a fault or a listener exception.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowIMWindowTask : Common.Scheduling.Task
    {
        /// <summary>
        /// Attempt count for the constructor that takes only a listener.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private InstantMessagingDelegate instantMessagingDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowIMWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowIMWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }



        private void init() {
            try
            {
                // If this throws, the error is logged and the field stays null; execute then
                // throws on the call and reports that as the failure.
                instantMessagingDelegate = InstantMessagingDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("InstantMessagingDelegateFactory Error! {0}", e);
            }
            // Created even when the lookup failed, so the adapter always exists before execute.
            myCallbackAdapter = new MyCallbackAdapter(this);
        }


        private void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // The second argument is a null context; the adapter ignores the context it
                // receives back.
                instantMessagingDelegate.showIMWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : InstantMessagingCallbackAdapter
        {

            private ShowIMWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowIMWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowIMWindow(ExecutionResult result, object context)
            {
                // Success passes null to the listener; an exception from the listener is caught
                // and reported as this task's failure.
                if (result.isSuccessful())
                {
                    try
                    {
                        parent.executionListener.onExecutionSucceeded(null);
                    }
                    catch (Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    // Forwards the cause of the unsuccessful result as the failure.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception e, object context)
            {
                // Logs the fault before failing the task.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
