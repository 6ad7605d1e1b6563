/*
 * Asks the presence delegate to show the access control list window and reports the outcome to the
 * scheduling base task. execute sends the request with a private callback adapter. A successful
 * callback tells the execution listener with a null result. An unsuccessful result, onFault, or an
 * exception thrown by the listener goes through handleFailure to the base onExecutionFailed.
 */
using System;
using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowAccessControlListWindowTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private const int MAX_ATTEMPTS = 1;

        private PresenceDelegate presence = null;

        private MyPresenceCallbackAdapter myPresenceCallbackAdapter;

        /// <summary>
        /// Uses a delay of 60 and one attempt; the second constructor changes only the attempt
        /// count.
        /// </summary>
        public ShowAccessControlListWindowTask(TaskExecutionListener listener) : base(60, 1, listener)
        {
            init();
        }
        public ShowAccessControlListWindowTask(int attempts, TaskExecutionListener listener) : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// A factory exception is only logged and leaves presence null, so the call in execute
        /// throws and is handed to handleFailure.
        /// </summary>
        private void init()
        {
            try
            {
                presence = PresenceDelegateFactory.getInstance();
            }
            catch (System.Exception e)
            {
                log.error("Presence Delegate Factory Error! {0}", e);
            }
            this.myPresenceCallbackAdapter = new MyPresenceCallbackAdapter(this);
        }

        private void handleFailure(System.Exception e)
        {
            base.onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                log.debug("Window not successfully opened, handling error");
                // Only an exception raised while sending is caught here; whether the window opened
                // is reported later to the adapter. The null context is not read by the callbacks.
                presence.showAccessControlListWindow(this.myPresenceCallbackAdapter, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }


        #region Some inner classes for callback handling

        private class MyPresenceCallbackAdapter : PresenceCallbackAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private ShowAccessControlListWindowTask parent;

            /// <summary>
            /// Keeps the task so callbacks can reach its listener and handleFailure.
            /// </summary>
            public MyPresenceCallbackAdapter(ShowAccessControlListWindowTask parent) : base()
            {
                this.parent = parent;
            }

            public override void onShowAccessControlListWindow(ExecutionResult result, System.Object context)

            {
                // Success carries no value, so the listener gets null. An exception from the
                // listener becomes a failure, and an unsuccessful result reports its cause.
                if (result.isSuccessful())
                {
                    try
                    {
                        log.debug("Window successfully opened, stopping the task");
                        parent.executionListener.onExecutionSucceeded(null);
                    }
                    catch (System.Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(System.Exception exception, System.Object context)
            {
                log.error("Error during service request {0}", exception);
                parent.handleFailure(exception);
            }
        }
        #endregion
    }
}
