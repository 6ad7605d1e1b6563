/*
 * Opens the named device lists window through the target delegate and reports the outcome to the
 * execution listener. The constructors set the attempt count and call init, which gets the
 * delegate and builds the callback adapter. execute passes the adapter to the delegate, whose
 * answer arrives on the nested adapter. The adapter turns success into onExecutionSucceeded, and
 * turns failed results, faults and listener exceptions into onExecutionFailed through
 * handleFailure.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowNamedDeviceListsWindowTask : Common.Scheduling.Task
    {

        /// <summary>
        /// Attempt count for the listener-only constructor.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private TargetDelegate target;

        private MyTargetCallbackAdapter myTargetCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowNamedDeviceListsWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowNamedDeviceListsWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        private void init()
        {
            try
            {
                // If the factory throws, the error is logged and target stays null; the call in
                // execute then throws and is reported as the failure.
                target = TargetDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("Target Delegate Factory Error! {0}", e);
            }
            // Created outside the try, so the adapter exists even when no delegate was obtained.
            myTargetCallbackAdapter = new MyTargetCallbackAdapter(this);
        }


        private void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // The null argument is the context; the adapter's callbacks ignore it.
                target.showNamedDeviceListsWindow(myTargetCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyTargetCallbackAdapter : TargetCallbackAdapter
        {

            private ShowNamedDeviceListsWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyTargetCallbackAdapter(ShowNamedDeviceListsWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowNamedDeviceListsWindow(ExecutionResult result, object context)
            {
                // A successful result notifies the listener with null; a listener exception is
                // caught and turned into the task failure.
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
                // Logs the fault and then fails the task like an unsuccessful result.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
