// implementation with loose coupling

using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Task to display Voicemail clickable icon of the telephony window
    /// </summary>
    public class ShowVoicemailWindowTask : Task
    {
        // default number of attempts
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in init; the call in execute then throws and is
        /// reported as a failure.
        /// </summary>
        CallControlDelegate theDelegate;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary> 
        /// Constructor
        /// </summary>
        /// <param name="listener">to react on execution results</param>
        public ShowVoicemailWindowTask(TaskExecutionListener listener)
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
        public ShowVoicemailWindowTask(int attempts,
                                        TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// Shared by both constructors. The adapter is created whether or not the delegate was
        /// obtained.
        /// </summary>
        private void init()
        {
            // get delegate
            try
            {
                theDelegate = CallControlDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("CallControlDelegateFactory Error! {0}", e);
            }

            // set up callback adapter
            myCallbackAdapter = new MyCallbackAdapter(this);
        }

        // report failure to listener
        private void handleFailure(Exception e)
        {
            // Every failure is reported to the base class through this method.
            base.onExecutionFailed(e);
        }

        /// <summary>
        /// Returns after sending the request; the result arrives through myCallbackAdapter.
        /// </summary>
        protected override void execute()
        {
            // sent request to smd, response via callback
            try
            {
                // The context is null because the callbacks use their parent field instead.
                theDelegate.showVoiceMailAccessWindow(myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        // logger
        static LogDispatcher log = LogDispatcher.Instance;
        // callback handler
        private class MyCallbackAdapter : CallControlCallbackAdapter
        {
            /// <summary>
            /// parent object handling processing browser until success/failre
            /// </summary>
            private ShowVoicemailWindowTask parent;


            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="parent">handling processing browser until success/failure</param>
            public MyCallbackAdapter(ShowVoicemailWindowTask parent)
            {
                // Gives the callbacks access to the listener and to handleFailure.
                this.parent = parent;
            }

            /// <inheritdoc/>
            public override void onShowVoiceMailAccessWindow(ExecutionResult result, object context)
            {
                // successful or not?
                if (result.isSuccessful())
                {
                    // report success
                    try
                    {
                        // No value comes from opening the window, so null is always reported.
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
                // Faults during the request end the task as a failure.
                parent.handleFailure(e);
            }

        }

    }
}
