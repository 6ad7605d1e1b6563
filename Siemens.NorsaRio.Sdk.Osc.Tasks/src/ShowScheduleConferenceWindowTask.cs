// implementation with loose coupling

using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Task to open conference window
    /// </summary>
    public class ShowScheduleConferenceWindowTask : Task
    {
        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in init; execute then throws on the call, and that
        /// failure is reported through handleFailure.
        /// </summary>
        ConferenceDelegate theDelegate;
        /// <summary>
        /// Passed unchanged to the delegate; the task neither copies nor checks the array.
        /// </summary>
        private string[] phoneNumbers;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="listener">to react on execution results</param>
        /// <param name="phoneNumbers">phone numbers</param>
        public ShowScheduleConferenceWindowTask(TaskExecutionListener listener,
                                                string[] phoneNumbers)
            : base(60, MAX_ATTEMPTS, listener)
        {
            // Stored before init so the task is fully set up before the base class can call
            // execute.
            this.phoneNumbers = phoneNumbers;
            init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attempts">max attempts before failure is reported</param>
        /// <param name="listener">to react on execution results</param>
        /// <param name="phoneNumbers">phone numbers</param>
        public ShowScheduleConferenceWindowTask(int attempts,
                                                TaskExecutionListener listener ,
                                                string[] phoneNumbers)
            : base(60, attempts, listener)
        {
            this.phoneNumbers = phoneNumbers;
            init();
        }

        /// <summary>
        /// Shared by both constructors. A factory error is only logged here so that the constructor
        /// never throws; the failure surfaces later, when execute runs.
        /// </summary>
        private void init()
        {
            // getting delegate, each time a new task is started to comply with
            // the new concept of stub application instance id
            try
            {
                theDelegate = ConferenceDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                // Construction goes on without a delegate.
                log.error("ConferenceDelegateFactory Error! {0}", e);
            }

            // set up callback adapter
            myCallbackAdapter = new MyCallbackAdapter(this);

        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            // Every failure path ends here, so the listener sees failures in one way only.
            base.onExecutionFailed(e);
        }

        /// <summary>
        /// Returns right after sending the request; success or failure arrives later through
        /// myCallbackAdapter.
        /// </summary>
        protected override void execute()
        {
            // sending request to smd, response via callback
            try
            {
                // The context argument is null because the callbacks ignore it and reach the task
                // through their parent reference.
                theDelegate.showScheduleConferenceWindow(phoneNumbers, myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        // logger
        static LogDispatcher log = LogDispatcher.Instance;
        // callback handler
        private class MyCallbackAdapter : ConferenceCallbackAdapter
        {
            /// <summary>
            /// parent object handling processing browser until success/failre
            /// </summary>
            private ShowScheduleConferenceWindowTask parent;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">handling processing browser until success/failure</param>
            public MyCallbackAdapter(ShowScheduleConferenceWindowTask parent)
            {
                // The parent reference gives the callbacks access to the task's listener and
                // failure path.
                this.parent = parent;
            }

            /// <inheritdoc/>
            public override void onShowScheduleConferenceWindow(ExecutionResult result, object context)
            {
                // successful or not?
                if (result.isSuccessful())
                {
                    // report success
                    try
                    {
                        // Opening a window yields no result value, so the listener always receives
                        // null.
                        Object value = null;
                        parent.executionListener.onExecutionSucceeded(value);
                    }
                    catch (Exception e)
                    {
                        // If the listener throws while handling success, that exception is
                        // reported as a failure of this task.
                        parent.handleFailure(e);
                    }
                }
                else
                {
                    // report failure
                    parent.handleFailure(result.getCause());
                }
            }

            /// <inheritdoc/>
            public override void onFault(Exception e, Object context)
            {
                log.error("Error during service request when opening the schedule conference window {0}",e);
                // A transport fault counts as a task failure, just like an unsuccessful result.
                parent.handleFailure(e);
            }

        }

    }
}
