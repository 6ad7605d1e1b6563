// implementation with loose coupling

using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Task to open video scheme window of team window
    /// </summary>
    public class ShowVideoSchemeWindowTask : Task
    {

        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in init; the call in execute then throws and is
        /// reported as a failure.
        /// </summary>
        ConfigurationDelegate configurationDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="listener">to react on execution results</param>
        public ShowVideoSchemeWindowTask(TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            // A factory error is only logged in init, so construction always completes.
            init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attempts">max attempts before failure id reported</param>
        /// <param name="listener">to react on execution results</param>
        public ShowVideoSchemeWindowTask(int attempts, TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// Shared by both constructors. A new delegate is taken for each task; the adapter is
        /// created even if that fails.
        /// </summary>
        private void init()
        {
            // getting delegate, each time a new task is started to comply with
            // the new concept of stub application instance id
            try
            {
                configurationDelegate = ConfigurationDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("ConfigurationDelegateFactory Error for Video Schema Window! {0}", e);
            }

            // set up callback adapter
            myCallbackAdapter = new MyCallbackAdapter(this);
        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            // All failure paths report through this single method.
            base.onExecutionFailed(e);
        }

        /// <summary>
        /// Only sends the request; the outcome arrives asynchronously through myCallbackAdapter.
        /// </summary>
        protected override void execute()
        {
            // sent request to smd, response via callback
            try
            {
                // The context is null because the adapter reaches the task through its parent
                // field.
                configurationDelegate.showVideoSchemeConfigurationWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        // logger
        static LogDispatcher log = LogDispatcher.Instance;
        // callback handler
        private class MyCallbackAdapter : ConfigurationCallbackAdapter
        {
            /// <summary>
            /// parent object handling processing browser until success/failre
            /// </summary>
            private ShowVideoSchemeWindowTask parent;


            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">handling processing browser until success/failure</param>
            public MyCallbackAdapter(ShowVideoSchemeWindowTask parent)
            {
                // The parent reference gives the callbacks the listener and the failure path.
                this.parent = parent;
            }

            /// <inheritdoc/>
            public override void onShowVideoSchemeConfigurationWindow(ExecutionResult result, object context)
            {
                // successful or not?
                if (result.isSuccessful())
                {
                    // report success
                    try
                    {
                        // Opening the window has no result value, so success always carries null.
                        Object value = null;
                        parent.executionListener.onExecutionSucceeded(value);
                    }
                    catch (Exception e)
                    {
                        // An exception from the listener's success handler becomes a reported
                        // failure.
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
                // A service fault is treated like an unsuccessful result.
                parent.handleFailure(e);
            }

        }

    }
}
