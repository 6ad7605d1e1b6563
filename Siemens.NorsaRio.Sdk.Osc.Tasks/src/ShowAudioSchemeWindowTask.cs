/*
 * Asks the configuration delegate to show the audio scheme configuration window and turns the
 * reply into a task outcome. Both constructors call init, which fetches the delegate and builds
 * the callback adapter. execute sends the request, and the adapter's callback either tells the
 * execution listener with a null result or routes the cause to handleFailure and the base
 * onExecutionFailed. onFault and exceptions from the listener fail the task the same way.
 */
using System;
using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowAudioSchemeWindowTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private const int MAX_ATTEMPTS = 1;

        private ConfigurationDelegate configurationDelegate = null;

        private MyCallbackAdapter myCallbackAdapter;

        /// <summary>
        /// Delay 60 and a single attempt; the other constructor lets the caller choose the attempt
        /// count.
        /// </summary>
        public ShowAudioSchemeWindowTask(TaskExecutionListener listener) : base(60, 1, listener)
        {
            init();
        }
        public ShowAudioSchemeWindowTask(int attempts, TaskExecutionListener listener) : base(60, attempts, listener)
        {
            init();
        }

        /// <summary>
        /// A factory exception is only logged, leaving configurationDelegate null, so the request
        /// in execute throws and that exception fails the task.
        /// </summary>
        private void init()
        {
            try
            {
                configurationDelegate = ConfigurationDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("ConfigurationDelegateFactory Error for Audio Schema Window! {0}", e);
            }
            this.myCallbackAdapter = new MyCallbackAdapter(this);
        }

        private void handleFailure(Exception e)
        {
            base.onExecutionFailed(e);
        }

        protected override void execute()
        {
            try

            {
                // The null is the context passed back to the callbacks, which ignore it.
                // Exceptions caught here come only from sending; the window's outcome comes
                // through the adapter.
                configurationDelegate.showAudioSchemeConfigurationWindow(this.myCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #region Some inner classes for callback handling

        private class MyCallbackAdapter : ConfigurationCallbackAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private ShowAudioSchemeWindowTask parent;

            public MyCallbackAdapter(ShowAudioSchemeWindowTask parent) : base()
            {
                this.parent = parent;
            }

            public override void onShowAudioSchemeConfigurationWindow(ExecutionResult result, System.Object context)

            {
                // The listener receives null since this request has no result value. An exception
                // thrown by the listener is reported as a failure instead.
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
            /// Logs the exception, then fails the task like an unsuccessful result would.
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
