/*
 * Asks the conference delegate to show the window for creating an ad hoc conference for a given
 * participant array, and reports the outcome to the task's execution listener. The constructors
 * store the participants and call init, which gets the delegate from its factory and builds the
 * callback adapter. execute later hands both to the delegate. The delegate answers on the nested
 * adapter, which turns a successful result into onExecutionSucceeded on the listener. Every failed
 * result, fault or listener exception becomes onExecutionFailed through handleFailure.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowCreateAdHocConferenceWindowTask : Common.Scheduling.Task
    {
        /// <summary>
        /// Attempt count used by the constructor that takes no attempts argument; the other
        /// constructor passes its own value to the base class.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private ConferenceDelegate theDelegate;
        private AdHocConferenceParticipant[] participants;

        private MyCallbackAdapter myCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowCreateAdHocConferenceWindowTask(Common.Scheduling.TaskExecutionListener listener, AdHocConferenceParticipant[] participants)
            : base(60, MAX_ATTEMPTS, listener)
        {
            this.participants = participants;
            init();
        }

        public ShowCreateAdHocConferenceWindowTask(int attempts, Common.Scheduling.TaskExecutionListener listener, AdHocConferenceParticipant[] participants)
            : base(60, attempts, listener)
        {
            this.participants = participants;
            init();
        }

        /// <summary>
        /// Passed unchanged to the delegate on each execute. init sets it to false during
        /// construction, so it is false unless a caller sets it after construction and before
        /// execute runs.
        /// </summary>
        public bool TryWithoutWindow { get; set; }

        private void init()
        {
            try
            {
                this.TryWithoutWindow = false;
                // If the factory throws, the error is only logged and theDelegate stays null; the
                // call in execute then throws, and its catch reports the failure.
                theDelegate = ConferenceDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("ConferenceDelegateFactory Error! {0}", e);
            }
            // Built outside the try, so the adapter exists even when the delegate lookup failed.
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
                // The last argument is the context object, passed as null; the adapter's callbacks
                // never read the context they get back.
                theDelegate.showCreateAdHocConferenceWindow(participants, TryWithoutWindow, myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyCallbackAdapter : ConferenceCallbackAdapter
        {

            private ShowCreateAdHocConferenceWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyCallbackAdapter(ShowCreateAdHocConferenceWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowCreateAdHocConferenceWindow(ExecutionResult result, object context)
            {
                // A successful result notifies the listener with null. If the listener throws, the
                // catch turns that exception into the task failure instead of letting it leave the
                // callback.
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
                    // The result's cause becomes the exception of the failure.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception e, object context)
            {
                // Logs the exception, then fails the task the same way as an unsuccessful result.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
