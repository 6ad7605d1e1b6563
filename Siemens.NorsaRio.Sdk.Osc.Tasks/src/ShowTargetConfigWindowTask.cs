// implementation with loose coupling

using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Task to open window for target configuration
    /// </summary>
    public class ShowTargetConfigWindowTask : Task
    {
        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in init; the call in execute then throws and is
        /// reported as a failure.
        /// </summary>
        TargetDelegate target;

        private MyTargetCallbackAdapter myTargetCallbackAdapter;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="listener">to react on execution results</param>
        public ShowTargetConfigWindowTask(TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            // A factory error is only logged in init, so construction always succeeds.
            init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attempts">max attempts before failure id reported</param>
        /// <param name="listener">to react on execution results</param>
        public ShowTargetConfigWindowTask(int attempts,
                                        TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// Shared by both constructors. The adapter is created even without a delegate.
        /// </summary>
        private void init()
        {
            // getting delegate
            try
            {
                target = TargetDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("Target Delegate Factory Error! {0}", e);
            }

            // set up callback adapter
            myTargetCallbackAdapter = new MyTargetCallbackAdapter(this);
        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            // This is the only route by which the task reports failures to the base class.
            base.onExecutionFailed(e);
        }

        /// <summary>
        /// Returns as soon as the request is sent; the result arrives through
        /// myTargetCallbackAdapter.
        /// </summary>
        protected override void execute()
        {
            // send request to smd, response via callback
            try
            {
                // The context is null; the adapter uses its parent field instead.
                target.showTargetConfigWindow(myTargetCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        // logger
        static LogDispatcher log = LogDispatcher.Instance;
        // callback handler
        private class MyTargetCallbackAdapter : TargetCallbackAdapter
        {
            /// <summary>
            /// parent object handling processing browser until success/failre
            /// </summary>
            private ShowTargetConfigWindowTask parent;


            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">handling processing browser until success/failure</param>
            public MyTargetCallbackAdapter(ShowTargetConfigWindowTask parent)
            {
                // The parent gives the callbacks access to the listener and to handleFailure.
                this.parent = parent;
            }

            /// <inheritdoc/>
            public override void onShowTargetConfigWindow(ExecutionResult result, Object context)
            {
                // successful or not?
                if (result.isSuccessful())
                {
                    // report success
                    try
                    {
                        // There is no result value for opening a window, so null is always passed.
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
            public override void onFault(Exception e, Object context)
            {
                log.error("Error during service request {0}", e);
                // Service faults are reported in the same way as unsuccessful results.
                parent.handleFailure(e);
            }

        }

    }
}
