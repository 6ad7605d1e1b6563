/*
 * Opens the journal window through the journal delegate and reports success or failure to the
 * execution listener. The constructors choose the attempt count and run init, which gets the
 * delegate and creates the callback adapter. execute gives the adapter to the delegate. The nested
 * adapter maps the delegate's answer to onExecutionSucceeded or, through handleFailure, to
 * onExecutionFailed.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowJournalWindowTask : Common.Scheduling.Task
    {

        /// <summary>
        /// Attempt count used when the caller gives none.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private JournalDelegate theDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowJournalWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowJournalWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }


        private void init()
        {
            try
            {
                // A factory exception is only logged, leaving theDelegate null; execute's call
                // then throws, and its catch fails the task.
                theDelegate = JournalDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("CallControlDelegateFactory Error! {0}", e);
            }
            // Built after the try, so it exists whether or not the delegate was obtained.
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
                // Passes a null context, which the adapter does not read.
                theDelegate.showJournalWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : JournalCallbackAdapter
        {

            private ShowJournalWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowJournalWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowJournalWindow(ExecutionResult result, object context)
            {
                // Success notifies the listener with null; if the listener throws, that exception
                // becomes the task failure.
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
                    // The result's cause is reported as the failure.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception e, object context)
            {
                // Logs the fault, then fails the task the same way as an unsuccessful result.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
