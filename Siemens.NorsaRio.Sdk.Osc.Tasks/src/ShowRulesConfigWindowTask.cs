/*
 * Opens the rules configuration window through the rules delegate and reports the result to the
 * execution listener. The constructors choose the attempt count and call init, which gets the
 * delegate and builds the callback adapter. execute gives the adapter to the delegate. The nested
 * adapter answers with onExecutionSucceeded on success, or with handleFailure, which forwards to
 * onExecutionFailed, for failed results, faults and listener exceptions.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class ShowRulesConfigWindowTask : Common.Scheduling.Task
    {
        /// <summary>
        /// Attempt count for the listener-only constructor.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        private RulesDelegate rules;

        private MyRulesCallbackAdapter myRulesCallbackAdapter;

        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowRulesConfigWindowTask(Common.Scheduling.TaskExecutionListener listener)
            : base(60, MAX_ATTEMPTS, listener)
        {
            init();
        }

        public ShowRulesConfigWindowTask(Int32 attempts, Common.Scheduling.TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            init();
        }

        private void init()
        {
            try
            {
                // If the factory throws, the error is logged and rules stays null; execute's call
                // then throws and its catch reports the failure.
                rules = RulesDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.error("Rules Delegate Factory Error! {0}", e);
            }
            // Built outside the try, so the adapter exists even when the lookup failed.
            myRulesCallbackAdapter = new MyRulesCallbackAdapter(this);
        }


        private void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // Passes a null context, which the callbacks ignore.
                rules.showRulesConfigurationWindow(myRulesCallbackAdapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private class MyRulesCallbackAdapter : RulesCallbackAdapter
        {

            private ShowRulesConfigWindowTask parent;

            private static LogDispatcher log = LogDispatcher.Instance;

            public MyRulesCallbackAdapter(ShowRulesConfigWindowTask parent)
                : base()
            {
                this.parent = parent;
            }

            public override void onShowRulesConfiguration(ExecutionResult result, object context)
            {
                // Success notifies the listener with null; a listener exception is caught and
                // turned into the task failure.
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
                    // Forwards the unsuccessful result's cause as the failure.
                    parent.handleFailure(result.getCause());
                }
            }

            public override void onFault(Exception e, object context)
            {
                // Logs the fault before failing the task like an unsuccessful result.
                log.error("Error during service request {0}", e);
                parent.handleFailure(e);
            }
        }

    }
}
