/*
 * Opens the presence configuration window through the presence delegate and reports the result to
 * the execution listener. Each constructor sets the attempt count and calls init, which gets the
 * delegate and builds the callback adapter. execute sends the adapter to the delegate. The nested
 * adapter answers with onExecutionSucceeded on success, or handleFailure, which forwards to
 * onExecutionFailed, for failed results, faults and listener exceptions.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowPresenceConfigurationWindowTask : Common.Scheduling.Task
    {
        /// <summary>
        /// Attempt count used when no attempts argument is given.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private PresenceDelegate theDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowPresenceConfigurationWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowPresenceConfigurationWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        private void init()
        {
            try
            {
                // A factory exception is only logged; theDelegate then stays null, so execute's
                // call throws and its catch fails the task.
                theDelegate = PresenceDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("PresenceDelegateFactory Error! {0}", e);
            }
            // Created after the try, so it exists even when the lookup failed.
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
                // A null context is passed, and the adapter never reads the context it gets back.
                theDelegate.showPresenceConfigurationWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : PresenceCallbackAdapter
        {

            private ShowPresenceConfigurationWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowPresenceConfigurationWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowPresenceConfigurationWindow(ExecutionResult result, object context)
            {
                // Success passes null to the listener; if the listener throws, the exception is
                // reported as this task's failure.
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
                    // Forwards the unsuccessful result's cause as the failure.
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
