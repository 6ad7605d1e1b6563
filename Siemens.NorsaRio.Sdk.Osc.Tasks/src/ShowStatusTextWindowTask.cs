// implementation with loose coupling

using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Task to open window for status text edit
    /// </summary>
    public class ShowStatusTextWindowTask : Task
    {
        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in init; the call in execute then throws, and the catch
        /// reports that as a failure.
        /// </summary>
        PresenceDelegate theDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="listener">to react on execution results</param>
        public ShowStatusTextWindowTask(TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            // A factory error is only logged in init, so the constructor never throws.
            init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attempts">max attempts before failure id reported</param>
        /// <param name="listener">to react on execution results</param>
        public ShowStatusTextWindowTask(int attempts,
                                        TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// Shared by both constructors. The callback adapter is always created, even when getting
        /// the delegate fails.
        /// </summary>
        private void init()
        {
            // getting delegate
            try
            {
                theDelegate = PresenceDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("PresenceDelegateFactory Error! {0}", e);
            }

            // set up callback adapter
            myCallbackAdapter = new MyCallbackAdapter(this);
        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            // Every failure path, synchronous or from a callback, is reported through this method.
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
                // The context is null because the adapter reaches the task through its parent
                // field.
                theDelegate.showStatusTextWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        // logger
        static LogDispatcher log = LogDispatcher.Instance;
        // callback handler
        private class MyCallbackAdapter : PresenceCallbackAdapter
        {
            /// <summary>
            /// parent object handling processing browser until success/failre
            /// </summary>
            private ShowStatusTextWindowTask parent;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">handling processing browser until success/failure</param>
            public MyCallbackAdapter(ShowStatusTextWindowTask parent)
            {
                this.parent = parent;
            }

            /// <inheritdoc/>
            public override void onShowStatusTextWindow(ExecutionResult result, Object context)
            {
                // successful or not?
                if (result.isSuccessful())
                {
                    // report success
                    try
                    {
                        // Opening the window produces no value, so success always carries null.
                        Object value = null;
                        parent.executionListener.onExecutionSucceeded(value);
                    }
                    catch (Exception e)
                    {
                        // An exception thrown by the listener's success handler is turned into a
                        // reported failure.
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
                log.error("Error during service request {0}", e);
                // A fault during the service request counts as a failure of the task.
                parent.handleFailure(e);
            }

        }

    }
}
