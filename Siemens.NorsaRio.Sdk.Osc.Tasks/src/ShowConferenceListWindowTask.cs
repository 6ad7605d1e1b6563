/*
 * Asks the conference delegate to show the conference window and turns its reply into a task
 * outcome. Both constructors run init, which fetches the delegate and builds the callback adapter
 * used by execute. A successful reply gives the execution listener a null result. An unsuccessful
 * reply, onFault, or an exception from the listener reaches handleFailure and the base
 * onExecutionFailed.
 */
using System;
using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowConferenceListWindowTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private const int MAX_ATTEMPTS = 1;

        private MyCallbackAdapter myCallbackAdapter;

        private ConferenceDelegate theDelegate = null;

        /// <summary>
        /// Delay 60 and a single attempt; the overload below takes the attempt count from the
        /// caller.
        /// </summary>
        public ShowConferenceListWindowTask(TaskExecutionListener listener) : base(60, 1, listener)
        {
            init();
        }

        public ShowConferenceListWindowTask(int attempts, TaskExecutionListener listener) : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// A factory exception is only logged and leaves theDelegate null. The request in execute
        /// then throws, and that exception is reported through handleFailure.
        /// </summary>
        private void init()
        {
            try
            {
                theDelegate = ConferenceDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("ConferenceDelegateFactory Error! {0}", e);
            }
            myCallbackAdapter = new MyCallbackAdapter(this);
        }

        private void handleFailure(Exception e)
        {
            base.onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // Exceptions thrown while sending are caught below; the window's outcome arrives
                // in the adapter instead. The null context is not read back.
                theDelegate.showConferenceWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #region Some inner classes for callback handling

        private class MyCallbackAdapter : ConferenceCallbackAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private ShowConferenceListWindowTask parent;

            public MyCallbackAdapter(ShowConferenceListWindowTask parent) : base()
            {
                this.parent = parent;
            }

            public override void onShowConferenceWindow(ExecutionResult result, System.Object context)

            {
                // There is no result value, so the listener gets null. An exception it throws is
                // reported as a failure, and an unsuccessful reply reports its cause.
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
            /// Logs the exception and fails the task, like an unsuccessful reply.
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
