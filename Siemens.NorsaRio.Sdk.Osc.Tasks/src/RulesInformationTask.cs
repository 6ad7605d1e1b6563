using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    /// <summary>
    /// Fetches all rule sets and then the active rule set in two chained asynchronous calls. A
    /// rules change during the fetch makes the task reschedule.
    /// </summary>
    public class RulesInformationTask : Task
    {

        private static LogDispatcher log = LogDispatcher.Instance;	
		private object syncLock = new object();
        private RulesInformationTaskData rulesInfoTaskData;
        private RulesDelegate rules;
        /// <summary>
        /// Set by either rules event. It is checked by both callbacks, under syncLock.
        /// </summary>
        private bool rulesChanged;
        private MyRulesCallbackAdapter myRulesCallbackAdapter;
        private MyRulesEventAdapter myRulesEventAdapter;


        // Constructors
        // ------------

        public RulesInformationTask(TaskExecutionListener listener) :this(0, listener) 
        {
           //nop 
        }

        public RulesInformationTask(int attempts, TaskExecutionListener listener) : base(AbstractDelegate.getDefaultRequestTimeoutValue(),attempts, listener) 
        {
            log.debug("Creating task", new object[0]);
			myRulesCallbackAdapter = new MyRulesCallbackAdapter(this);
            myRulesEventAdapter = new MyRulesEventAdapter(this);
            rulesInfoTaskData = new RulesInformationTaskData();
            try
            {
                // If the factory throws, rules stays null, and the first execute fails through
                // handleFailure.
                rules = RulesDelegateFactory.getInstance();
                rules.addRulesEventListener(myRulesEventAdapter);
            }
            catch (Exception e)
            {
                log.error("Rules Delegate Factory Error! {0}", e);
            }
        }

        // Finalizer
        // ---------

        ~RulesInformationTask() 
        { 
            try
            {
                removeDelegateLinks();
            }
            catch (Exception e)
            {
                log.error("Error removing rules event listener {0}", e);
            }
        }


        // Overridden methods
        // -------------------

        protected override void  execute() 
        {
            try
            {
				lock (syncLock) {
					log.debug("Retrieving all rule sets", new object[0]);
					// Clears the result of any earlier attempt before a rescheduled run starts.
					rulesInfoTaskData.setActiveRuleSet(null);
                    rulesInfoTaskData.setActiveRuleSet(null);
					// Reset before the request goes out, so only events during this attempt count.
					rulesChanged = false;
					// The call is made inside the lock so that a fast callback sees the reset
					// state.
					rules.getAllRuleSets(myRulesCallbackAdapter, null);
				}
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        public override void stop()
        {
			lock (syncLock) {
				log.debug("Stopping task", new object[0]);
                // Setting rules to null signals onGetAllRuleSets to drop late responses.
                removeDelegateLinks();
				base.stop();
			}
        }


        // Private methods
        // ---------------

        private void handleFailure(Exception e)
        {
			lock (syncLock) {
				// No need to remove delegate links here as this will be handled 
				// by the base class via a call to stop() since we are not rescheduling
				base.onExecutionFailed(e);
			}
        }

        private void handleSuccess()
        {
			lock (syncLock) {
				removeDelegateLinks();
				base.onExecutionSucceeded(rulesInfoTaskData);
			}
        }

        /// <summary>
        /// Does nothing after the first call, so stop, success and the finalizer can all call it.
        /// </summary>
        private void removeDelegateLinks()
        {
            if (rules != null)
            {
                rules.removeRulesEventListener(myRulesEventAdapter);
                rules = null;
            }
        }


        // Inner classes
        // -------------

        // Adapter to to handle the call back if a rules event occurs
        class MyRulesEventAdapter : RulesEventAdapter
        {
            private RulesInformationTask parent;

            public MyRulesEventAdapter(RulesInformationTask parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Any change to the active set or to the set list invalidates the data being
            /// collected, so both events set the same flag.
            /// </summary>
            public override void onActiveRuleSetChanged(RuleSet activeRuleSet)
            {
				// After the execution of this method has returned the execution test will check 
				// for the flag rulesChanged and retry the task in case it is set (compare method Task.executionFailed(..))
                log.debug("Active Rule Set has changed", new object[0]);
				lock (parent.syncLock) {
					parent.rulesChanged = true;
				}
            }

            public override void onRuleSetsChanged()
            {
				// After the execution of this method has returned the execution test will check 
				// for the flag rulesChanged and retry the task in case it is set (compare method Task.executionFailed(..))
                log.debug("Rule Set has changed", new object[0]);
				lock (parent.syncLock) {
					parent.rulesChanged = true;
				}
            }
        }

        class MyRulesCallbackAdapter : RulesCallbackAdapter
        {
            private RulesInformationTask parent;

            public MyRulesCallbackAdapter(RulesInformationTask parent)
            {
                this.parent = parent;
            }

            public override void onFault(Exception e, object context)
            {
                parent.handleFailure(e);
            }

            public override void onGetActiveRuleSet(Common.Exception.ExecutionResult result, RuleSet activeRuleSet, object context) 
			{
				if (result.isSuccessful())
                {
                    try
                    {
					    // Unlike onGetAllRuleSets, this does not check whether rules is null. A
					    // response that arrives after stop still runs the success or retry path.
					    lock (parent.syncLock) {
						    //Check if StateInformation are still valid
						    if (parent.rulesChanged || (parent.rulesInfoTaskData.getAllRuleSets() == null))
						    {
							    //Rules have changed during execution e.g. get invalid data, so reschedule task
							    log.warning(": Retrieved invalid data, so reschedule task", new object[0]);
							    parent.rescheduleTask();
						    }
						    else
						    {
							    log.debug("Got all information, stopping the task", new object[0]);
							    parent.rulesInfoTaskData.setActiveRuleSet(activeRuleSet);
							    parent.handleSuccess();
						    }
					    }
                    }
                    catch(Exception e)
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


			public override void onGetAllRuleSets(Common.Exception.ExecutionResult result, RuleSet[] ruleSets, object context) 

			{
                if (result.isSuccessful())
                {
                    try
                    {
					    lock (parent.syncLock) {
						    // Rules is null after stop or success. The response is then ignored.
						    if (parent.rules != null)  // Do not execute this section if delegate has already been removed, because then the task was stopped 
						    {
							    //Check if Rules are still valid
							    if (parent.rulesChanged || (ruleSets == null))
							    {
								    //Rules have changed during execution e.g. get invalid data, so reschedule task
								    log.warning("Retrieved invalid data, so reschedule task", new object[0]);
								    parent.rescheduleTask();
							    }
							    else
							    {
								    //Now get the active
								    log.debug("Retrieving all rule sets", new object[0]);
								    parent.rulesInfoTaskData.setAllRuleSets(ruleSets);
								    // Second step. Its result arrives in onGetActiveRuleSet on
								    // this same adapter.
								    parent.rules.getActiveRuleSet(this, null);
							    }
						    }
						    else
						    {
							    log.debug("No delegate available, task seems to be stopped", new object[0]);
						    }
					    }
                    }
                    catch(Exception e)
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
