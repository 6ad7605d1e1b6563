/*
 * Sets the preferred target through the target delegate and turns the reply into a task outcome.
 * Every constructor calls init, which fetches the delegate and builds the callback adapter before
 * the task can run. execute sends one request with that adapter. The adapter's success callback
 * hands the preferred target to the task's execution listener. An unsuccessful result, onFault, or
 * an exception thrown by the listener all end in handleFailure and the base onExecutionFailed.
 */
using System;
using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class SetTargetTask : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        private const int MAX_ATTEMPTS = 1;

        private TargetDelegate target = null;
        private PreferredTarget preferredTarget;
        private string preferredTargetName;

        private MyTargetCallbackAdapter myTargetCallbackAdapter;

        /// <summary>
        /// Runs with a delay of 60 and one attempt. The constructors below show that the base
        /// arguments are delay, attempts and listener, in that order.
        /// </summary>
        public SetTargetTask(PreferredTarget preferredTarget, TaskExecutionListener listener) : base(60, 1, listener)
        {
            init(preferredTarget);
        }

        public SetTargetTask(PreferredTarget preferredTarget, int attempts, TaskExecutionListener listener) : base(60, attempts, listener)
        {
            init(preferredTarget);
        }


        public SetTargetTask(PreferredTarget preferredTarget, int delay, int attempts, TaskExecutionListener listener) : base(delay, attempts, listener)
        {
            init(preferredTarget);
        }

        /// <summary>
        /// Only this constructor fills preferredTargetName, so getPreferredTargetName returns null
        /// for tasks built with the other three.
        /// </summary>
        public SetTargetTask(PreferredTarget preferredTarget, string preferredTargetName, int delay, int attempts, TaskExecutionListener listener) : base(delay, attempts, listener)
        {
            this.preferredTargetName = preferredTargetName;
            init(preferredTarget);
        }

        /// <summary>
        /// A factory exception is only logged and leaves target null. The call in execute then
        /// throws, and that exception goes to handleFailure, so construction does not fail because
        /// of it.
        /// </summary>
        private void init(PreferredTarget preferredTarget)
        {
            try
            {
                target = TargetDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("Target Delegate Factory Error! {0}", e);
            }
            // The adapter holds this task as its parent so its callbacks can reach the listener
            // and handleFailure.
            this.myTargetCallbackAdapter = new MyTargetCallbackAdapter(this);
            this.preferredTarget = preferredTarget;
        }

        public PreferredTarget getPreferredTarget()
        {
            return preferredTarget;
        }

        public string getPreferredTargetName()
        {
            return this.preferredTargetName;
        }

        private void handleFailure(Exception e)
        {
            log.debug("Target not successfully set, handling error");
            base.onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // Only an exception thrown while sending is caught here; the result itself arrives
                // through the adapter. The null is the context, which the callbacks get back but
                // do not read.
                target.setPreferredTarget(preferredTarget, this.myTargetCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }
        #region Some inner classes for callback handling

        private class MyTargetCallbackAdapter : TargetCallbackAdapter
        {
            private static LogDispatcher log = LogDispatcher.Instance;

            private SetTargetTask parent;


            public MyTargetCallbackAdapter(SetTargetTask parent) : base()
            {
                this.parent = parent;
            }

            /// <summary>
            /// A successful result passes the preferred target to the listener. If the listener
            /// throws, that exception is reported as a failure, and an unsuccessful result reports
            /// its cause.
            /// </summary>
            public override void onSetPreferredTarget(ExecutionResult result, System.Object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        log.debug("Target successfully set, stopping the task");
                        parent.executionListener.onExecutionSucceeded(parent.preferredTarget);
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
            /// Logs the exception and fails the task in the same way as an unsuccessful result.
            /// </summary>
            public override void onFault(Exception exception, System.Object context)
            {
                log.error("Error during service request {0}", exception);
                parent.handleFailure(exception);
            }
        }
        #endregion
    }
}
