/*
 * Shows the extended view window through its delegate, optionally on a named tab and at a screen
 * position, and reports the result to the execution listener. Eight constructors cover every
 * combination of tab name, coordinate pair and attempt count. Each stores what it receives and
 * calls init, which gets the delegate and creates the callback adapter. execute always passes the
 * tab name and both coordinates, sending null and Int32.MinValue for any not supplied. The nested
 * adapter turns the delegate's answer into onExecutionSucceeded or, through handleFailure,
 * onExecutionFailed.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowExtendedViewWindowTask : Common.Scheduling.Task
    {

        /// <summary>
        /// Null when the constructor took no tab name; it is passed to the delegate as it stands.
        /// </summary>
        private string tabname;
        private const int MAX_ATTEMPTS = 1;

        private ExtendedViewDelegate theDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary>
        /// Both coordinates keep Int32.MinValue when no coordinates are given, and execute sends
        /// that value unchanged.
        /// </summary>
        private Int32 xCoord = Int32.MinValue;
        private Int32 yCoord = Int32.MinValue;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowExtendedViewWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        /// <summary>
        /// Uses the default single attempt. The coordinates are stored without a range check, so
        /// passing Int32.MinValue here reaches the delegate exactly as if no coordinates were
        /// given.
        /// </summary>
        public ShowExtendedViewWindowTask(Int32 xCoord, Int32 yCoord, Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            this.xCoord = xCoord;
            this.yCoord = yCoord;
            init();
        }

        public ShowExtendedViewWindowTask(string tabname, Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            this.tabname = tabname;
            init();
        }

        public ShowExtendedViewWindowTask(string tabname, Int32 xCoord, Int32 yCoord, Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            this.tabname = tabname;
            this.xCoord = xCoord;
            this.yCoord = yCoord;
            init();
        }

        /// <summary>
        /// Attempts is Int32, the same type as int, and goes straight to the base constructor.
        /// </summary>
        public ShowExtendedViewWindowTask(Int32 attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        public ShowExtendedViewWindowTask(Int32 xCoord, Int32 yCoord, Int32 attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            this.xCoord = xCoord;
            this.yCoord = yCoord;
            init();
        }

        public ShowExtendedViewWindowTask(string tabname, Int32 attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            this.tabname = tabname;
            init();
        }

        /// <summary>
        /// The most complete form; the three shorter attempt-taking constructors are this one with
        /// some values left at their defaults.
        /// </summary>
        public ShowExtendedViewWindowTask(string tabname, Int32 xCoord, Int32 yCoord, Int32 attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            this.tabname = tabname;
            this.xCoord = xCoord;
            this.yCoord = yCoord;
            init();
        }
        private void init()
        {
            try
            {
                // A factory exception is only logged. theDelegate then stays null, so the call in
                // execute throws into its catch and fails the task.
                theDelegate = ExtendedViewDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("Rules Delegate Factory Error! {0}", e);
            }
            // Created outside the try, so the adapter exists before execute even when the lookup
            // failed.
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
                // Example: a task built with only a listener sends (null, Int32.MinValue,
                // Int32.MinValue, adapter, null) to the delegate.
                theDelegate.showExtendedViewWindow(tabname, xCoord, yCoord, myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : ExtendedViewCallbackAdapter
        {

            private ShowExtendedViewWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowExtendedViewWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            /// <summary>
            /// The window title, handle and process id reported by the delegate are not used. Only
            /// the result decides the outcome, and success passes null to the listener.
            /// </summary>
            public override void onShowExtendedViewWindow(ExecutionResult result, string windowTitle, long windowHandle, long processId, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        parent.executionListener.onExecutionSucceeded(null);
                    }
                    catch (Exception e)
                    {
                        // An exception from the listener becomes a task failure instead of leaving
                        // the delegate's callback.
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    // The unsuccessful result's cause becomes the failure's exception.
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
