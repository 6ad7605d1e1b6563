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
    /// Task to open window of team based of instant contact delegate
    /// </summary>
    public class ShowTeamWindowTask : Task
    {
        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in init; the call in execute then throws and is
        /// reported as a failure.
        /// </summary>
        ContactDelegate teamDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="listener">to react on execution results</param>
        public ShowTeamWindowTask(TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            // A factory error is only logged in init, so the constructor does not throw.
            init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attempts">max attempts before failure id reported</param>
        /// <param name="listener">to react on execution results</param>
        public ShowTeamWindowTask(int attempts, TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// Shared by both constructors. The delegate is fetched again for each task; the adapter is
        /// always created.
        /// </summary>
        private void init()
        {
            // getting delegate, each time a new task is started to comply with
            // the new concept of stub application instance id
            try
            {
                teamDelegate = ContactDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("ContactDelegateFactory Error for Team Window! {0}", e);
            }

            // set up callback adapter
            myCallbackAdapter = new MyCallbackAdapter(this);
        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            // The single route by which failures reach the base class and the listener.
            base.onExecutionFailed(e);
        }

        /// <summary>
        /// Returns after sending the request; success or failure comes back through
        /// myCallbackAdapter.
        /// </summary>
        protected override void execute()
        {
            // send request to smd, response via callback
            try
            {
                // The context is null because the adapter keeps a parent reference instead.
                teamDelegate.showTeamWindow(myCallbackAdapter, null);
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
            private ShowTeamWindowTask parent;


            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">handling processing browser until success/failure</param>
            public MyCallbackAdapter(ShowTeamWindowTask parent)
            {
                // Gives the callbacks access to the listener and to handleFailure.
                this.parent = parent;
            }

            /// <inheritdoc/>
            public override void onShowTeamWindow(ExecutionResult result, object context)
            {
                // successful or not?
                if (result.isSuccessful())
                {
                    // report success
                    try
                    {
                        // There is no value to report for an opened window, so null is always
                        // passed.
                        Object value = null;
                        parent.executionListener.onExecutionSucceeded(value);
                    }
                    catch (Exception e)
                    {
                        // If the listener throws on success, the task reports that exception as
                        // its failure.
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
            public override void onFault(Exception e, object context)
            {
                log.error("Error during service request {0}", e);
                // Faults during the request are reported as task failures.
                parent.handleFailure(e);
            }

        }

    }
}
