/*
 * Opens the presence location window through the presence delegate and reports the outcome to the
 * execution listener. The constructors pick the attempt count and run init, which gets the
 * delegate and creates the callback adapter. execute hands the adapter to the delegate. The nested
 * adapter turns the answer into onExecutionSucceeded or, through handleFailure, onExecutionFailed.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowPresenceLocationWindowTask : Common.Scheduling.Task
    {
        /// <summary>
        /// Attempt count for the constructor without an attempts argument.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private PresenceDelegate theDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowPresenceLocationWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowPresenceLocationWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        private void init()
        {
            try
            {
                // If this throws, the error is logged and theDelegate stays null; the call in
                // execute then throws and becomes the reported failure.
                theDelegate = PresenceDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("PresenceDelegateFactory Error! {0}", e);
            }
            // Built outside the try, so the adapter always exists before execute.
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
                // The trailing null is the context, which the callbacks ignore.
                theDelegate.showPresenceLocationWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : PresenceCallbackAdapter
        {

            private ShowPresenceLocationWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowPresenceLocationWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowPresenceLocationWindow(ExecutionResult result, object context)
            {
                // Success notifies the listener with null; an exception from the listener is
                // caught and becomes the task failure.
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
                    // The cause of the unsuccessful result is reported as the failure.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception e, object context)
            {
                // Logs the fault, then fails the task like an unsuccessful result.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
