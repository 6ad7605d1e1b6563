/*
 * Makes the rule set with a given id the active one through the rules delegate and reports the
 * outcome through the scheduling Task base. The constructor fetches the shared delegate and
 * creates the nested CallbackAdapter. execute sends setActiveRuleSet asynchronously, and
 * onSetActiveRuleSet passes the id to the listener on success. Unsuccessful results, faults and
 * exceptions all end in handleFailure.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class SetRulesTask : Task
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        private CallbackAdapter adapter;
        private RulesDelegate rules;
        private string ruleId;
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Chains to the three-argument constructor with an attempt count of MAX_ATTEMPTS.
        /// </summary>
        public SetRulesTask(string ruleId, TaskExecutionListener listener)
            : this(ruleId, MAX_ATTEMPTS, listener)
        {
            //nop
        }

        public SetRulesTask(string ruleId, int attempts, TaskExecutionListener listener)
            : base(60, attempts, listener)
        {
            adapter = new SetRulesTask.CallbackAdapter(this);
            try
            {
                // If this throws, only the log records it; rules stays null and execute then
                // throws into handleFailure.
                rules = RulesDelegateFactory.getInstance();

            }
            catch (Exception e)
            {
                log.error("Rules Delegate Factory Error! {0}", e);
            }
            this.ruleId = ruleId;
        }

        private void handleFailure(Exception e)
        {
            // Unlike onFault, this path logs nothing before calling the base class's
            // onExecutionFailed.
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                rules.setActiveRuleSet(ruleId, adapter, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }
        class CallbackAdapter : RulesCallbackAdapter
        {
            private SetRulesTask parent;

            public CallbackAdapter(SetRulesTask parent)
            {
                this.parent = parent;
            }

            public override void onFault(Exception e, object context)
            {
                log.error("Error during service request {0}", e);
                // need to handle this as failure here too, because otherwise no notification will be sent to UI and it will not recover
                parent.handleFailure(e);
            }

            public override void onSetActiveRuleSet(Common.Exception.ExecutionResult result, object context)
            {
                if (result.isSuccessful())
                {
                    try
                    {
                        // The id given to the constructor is the result; a throwing listener is
                        // caught below and reported as a failure.
                        parent.executionListener.onExecutionSucceeded(parent.ruleId);
                    }
                    catch (Exception e)
                    {
                        parent.handleFailure(e);
                    }
                }
                // Failure case
                else
                {
                    parent.handleFailure(result.getCause());
                }
            }
        }
    }
}
