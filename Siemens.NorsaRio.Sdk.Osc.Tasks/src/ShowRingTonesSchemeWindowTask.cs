/*
 * Opens the ring tones configuration window through the configuration delegate and reports the
 * outcome to the execution listener. Each constructor sets the attempt count and calls init, which
 * gets the delegate and creates the callback adapter. execute passes the adapter to the delegate's
 * showRingTonesConfigurationWindow. The nested adapter maps the answer to onExecutionSucceeded or,
 * through handleFailure, to onExecutionFailed.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowRingTonesSchemeWindowTask : Common.Scheduling.Task
    {
        /// <summary>
        /// Attempt count used when the caller gives none.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private ConfigurationDelegate configurationDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowRingTonesSchemeWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowRingTonesSchemeWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }


        private void init()
        {
            try
            {
                // A factory exception is only logged, leaving configurationDelegate null;
                // execute's call then throws, and its catch fails the task.
                configurationDelegate = ConfigurationDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("ConfigurationDelegateFactory Error for Ring Tones Schema Window! {0}", e);
            }
            // Created outside the try, so it exists even when no delegate was obtained.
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
                // The null argument is the context object, which the adapter does not use.
                configurationDelegate.showRingTonesConfigurationWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : ConfigurationCallbackAdapter
        {

            private ShowRingTonesSchemeWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowRingTonesSchemeWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowRingTonesConfigurationWindow(ExecutionResult result, object context)
            {
                // A successful result notifies the listener with null; if the listener throws,
                // that exception is reported as the task failure instead of escaping the callback.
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
                    // The failed result's cause becomes the failure's exception.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception e, object context)
            {
                // Logs the fault and then fails the task the same way as an unsuccessful result.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
