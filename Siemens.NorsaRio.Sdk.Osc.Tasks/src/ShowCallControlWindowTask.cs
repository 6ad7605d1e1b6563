/*
 * Asks the call control delegate to show the call control window and reports the outcome to the
 * scheduling base task. init, run by both constructors, fetches the delegate and creates the
 * callback adapter that execute passes with the request. On a successful reply the execution
 * listener receives null. An unsuccessful reply, onFault, or an exception from the listener ends
 * in handleFailure and the base onExecutionFailed.
 */
using System;
using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowCallControlWindowTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private const int MAX_ATTEMPTS = 1;

        private CallControlDelegate theDelegate = null;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary>
        /// Delay 60 and one attempt; the overload below only changes the attempt count.
        /// </summary>
        public ShowCallControlWindowTask(TaskExecutionListener listener) : base(60, 1, listener)
        {
            init();
        }
        public ShowCallControlWindowTask(int attempts, TaskExecutionListener listener) : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// If the factory throws, the error is logged and theDelegate stays null. The call in
        /// execute then throws, and the catch there fails the task.
        /// </summary>
        private void init()
        {
            try
            {
                theDelegate = CallControlDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("CallControlDelegateFactory Error! {0}", e);
            }
            this.myCallbackAdapter = new MyCallbackAdapter(this);
        }

        private void handleFailure(Exception e)
        {
            base.onExecutionFailed(e);
        }

        protected override void execute()
        {
            try

            {
                // Only a send-time exception is caught here; the window's outcome arrives in the
                // adapter. The null context is not used by the callbacks.
                theDelegate.showCallControlWindow(this.myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #region Some inner classes for callback handling

        private class MyCallbackAdapter : CallControlCallbackAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private ShowCallControlWindowTask parent;

            public MyCallbackAdapter(ShowCallControlWindowTask parent) : base()
            {
                this.parent = parent;
            }

            /// <summary>
            /// The window title, handle and process id reported with success are not passed on; the
            /// listener receives null. If the listener throws, the exception becomes a failure.
            /// </summary>
            public override void onShowCallControlWindow(ExecutionResult result, string windowTitle, long windowHandle, long processId, System.Object context)

            {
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
                    parent.handleFailure(result.getCause());
                }
            }

            /// <summary>
            /// Logs the exception and fails the task, just as an unsuccessful reply does.
            /// </summary>
            public override void onFault(Exception e, System.Object context)
            {
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }
        #endregion
    }
}
