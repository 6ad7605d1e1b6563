/*
 * Asks the contact delegate to show the contact list window and reports the result to the
 * scheduling base task. init, called by both constructors, fetches the delegate and builds the
 * callback adapter that execute sends with the request. On success the execution listener gets a
 * null result. An unsuccessful reply, onFault, or an exception thrown by the listener goes through
 * handleFailure to the base onExecutionFailed.
 */
using System;
using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowContactListWindowTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private const int MAX_ATTEMPTS = 1;

        private MyContactsCallbackAdapter myContactsCallbackAdapter;

        private ContactDelegate theDelegate = null;

        /// <summary>
        /// Delay 60 and one attempt; the overload below lets the caller set the attempt count.
        /// </summary>
        public ShowContactListWindowTask(TaskExecutionListener listener) : base(60, 1, listener)
        {
            init();
        }

        public ShowContactListWindowTask(int attempts, TaskExecutionListener listener) : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// A factory exception is only logged and leaves theDelegate null, so the call in execute
        /// throws and is passed to handleFailure.
        /// </summary>
        private void init()
        {
            try
            {
                theDelegate = Siemens.NorsaRio.Sdk.Osc.Delegates.Contact.ContactDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("Rules Delegate Factory Error! {0}", e);
            }
            myContactsCallbackAdapter = new MyContactsCallbackAdapter(this);
        }

        private void handleFailure(Exception e)
        {
            base.onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // Only exceptions raised while sending are caught here; whether the window opened
                // is reported to the adapter. The null context is ignored by the callbacks.
                theDelegate.showContactListWindow(myContactsCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #region Some inner classes for callback handling

        private class MyContactsCallbackAdapter : ContactCallbackAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private ShowContactListWindowTask parent;

            public MyContactsCallbackAdapter(ShowContactListWindowTask parent) : base()
            {
                this.parent = parent;
            }

            /// <summary>
            /// The window title, handle and process id from the reply are dropped, and the listener
            /// receives null. An exception thrown by the listener is reported as a failure.
            /// </summary>
            public override void onShowContacListWindow(ExecutionResult result, string windowTitle, long windowHandle, long windowProcessId, System.Object context)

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
            /// Logs the exception and fails the task, as an unsuccessful reply would.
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
