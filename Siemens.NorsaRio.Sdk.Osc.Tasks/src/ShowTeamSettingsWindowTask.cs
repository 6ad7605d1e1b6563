// implementation with loose coupling

using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Task to open window of team settings base on Contact Delegate
    /// </summary>
    public class ShowTeamSettingsWindowTask : Task
    {
        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in init; the call in execute then throws and is
        /// reported as a failure.
        /// </summary>
        ContactDelegate teamSettingsDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="listener">to react on execution results</param>
        public ShowTeamSettingsWindowTask(TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            // A factory error is only logged in init, so construction does not throw.
            init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attempts">max attempts before failure id reported</param>
        /// <param name="listener">to react on execution results</param>
        public ShowTeamSettingsWindowTask(int attempts, TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// Shared by both constructors. A new delegate instance is taken for each task, and the
        /// adapter is always created.
        /// </summary>
        private void init()
        {
            // getting delegate, each time a new task is started to comply with
            // the new concept of stub application instance id
            try
            {
                teamSettingsDelegate = ContactDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("InstantContactDelegateFactory for Team Setttigs Error! {0}", e);
            }

            // set up callback adapter
            myCallbackAdapter = new MyCallbackAdapter(this);
        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            // Every failure, synchronous or from a callback, is reported here.
            base.onExecutionFailed(e);
        }

        /// <summary>
        /// Only sends the request; the outcome arrives later through myCallbackAdapter.
        /// </summary>
        protected override void execute()
        {
            // send request to smd, response via callback
            try
            {
                // The context is null because the callbacks find the task through their parent
                // field.
                teamSettingsDelegate.showTeamSettingsWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        // logger
        static LogDispatcher log = LogDispatcher.Instance;
        // callback handler
        private class MyCallbackAdapter : ContactCallbackAdapter
        {
            /// <summary>
            /// parent object handling processing browser until success/failure
            /// </summary>
            private ShowTeamSettingsWindowTask parent;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">handling processing browser until success/failure</param>
            public MyCallbackAdapter(ShowTeamSettingsWindowTask parent)
            {
                // The parent lets the callbacks reach the task's listener and failure reporting.
                this.parent = parent;
            }


            /// <inheritdoc/>
            public override void onShowTeamSettingsWindow(ExecutionResult result, object context)
            {
                // successful or not ?
                if (result.isSuccessful())
                {
                    // report success
                    try
                    {
                        // Opening the window carries no result, so the listener always gets null.
                        Object value = null;
                        parent.executionListener.onExecutionSucceeded(value);
                    }
                    catch (Exception e)
                    {
                        // An exception thrown by the listener while handling success is reported
                        // as a failure.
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
                log.error("Error during service request to show the 'Team Settings' window {0}", e);
                // Transport faults end the task as a failure.
                parent.handleFailure(e);
            }

        }

    }
}
