/*
 * Opens a directory search window through the call control delegate, optionally seeded with a
 * search string, and reports the outcome to the execution listener. Each constructor runs init,
 * which gets the delegate and creates the callback adapter; the string constructor also stores the
 * criteria first. execute picks one of two delegate overloads by whether criteria were given. The
 * nested adapter maps the delegate's answer onto onExecutionSucceeded or, through handleFailure,
 * onExecutionFailed.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowDirectorySearchWindowTask : Common.Scheduling.Task
    {
        private const int MAX_ATTEMPTS = 1;

        private CallControlDelegate theDelegate;

        private MyCallbackAdapter myCallbackAdapter;
        /// <summary>
        /// Stays null unless the string constructor set it; execute treats null as "no criteria"
        /// when it picks the overload.
        /// </summary>
        private string search_criteria;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowDirectorySearchWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowDirectorySearchWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// Uses the default single attempt; no constructor takes both criteria and an attempt
        /// count.
        /// </summary>
        public ShowDirectorySearchWindowTask(string sch_criteria, Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            search_criteria = sch_criteria;
            init();
        }

        private void init()
        {
            try
            {
                // A factory exception is only logged. theDelegate then stays null, so the call in
                // execute throws and is reported as a failure.
                theDelegate = CallControlDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("CallControlDelegateFactory Error! {0}", e);
            }
            // Created outside the try, so the adapter exists even if the lookup failed.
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
                // An empty string is not null, so it still takes the criteria overload. For
                // example, a task built with "" calls showDirectorySearchWindow("", adapter,
                // null).
                if (search_criteria != null)
                {
                    theDelegate.showDirectorySearchWindow(search_criteria, myCallbackAdapter, null);
                }
                else
                {
                    // Without criteria, the boolean overload is called with true; the delegate
                    // decides what that flag selects.
                    theDelegate.showDirectorySearchWindow(true, myCallbackAdapter, null);
                }
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : CallControlCallbackAdapter
        {

            private ShowDirectorySearchWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowDirectorySearchWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowDirectorySearchWindow(ExecutionResult result, object context)
            {
                // Success notifies the listener with null; an exception thrown by the listener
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
                    // The cause carried by the unsuccessful result is forwarded as the failure.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception e, object context)
            {
                // Faults are logged and then failed the same way as unsuccessful results.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
