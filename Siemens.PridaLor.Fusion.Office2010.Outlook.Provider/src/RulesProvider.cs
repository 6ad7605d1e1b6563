/*
 * Keeps the list of rule sets and the active rule set fetched through tasks, and passes changes to
 * registered rules listeners. start creates the task listeners and the rules event adapter and
 * registers with the lifecycle manager. onPridaLorAvailable launches a rules information task; its
 * listener fills allRuleSets and activeRuleSet, then registers the adapter with the rules delegate
 * the first time. Pushed events then flow through the adapter: a rule-set change triggers a fresh
 * fetch, and an active-set change is resolved against allRuleSets and broadcast. setActiveRuleSet
 * sends a choice through a separate task, and onPridaLorUnavailable stops both tasks and
 * unregisters the adapter.
 */
using System;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;

using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System.Collections.Generic;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    public class RulesProvider : IProvider, IPridaLorLifecycleEventListener
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// The only instance, created during type initialization; the constructor is private, so
        /// every caller of getInstance shares the same lists, tasks and listeners.
        /// </summary>
        private static readonly RulesProvider INSTANCE = new RulesProvider();

        /// <summary>
        /// Public and not readonly, so any code can reassign it.
        /// </summary>
        public static string DEFAULT_RULESET_NAME_STRING = "Default Rule Profile";
        
        private object rulesInfoTaskLock = new object();
        /// <summary>
        /// Taken by setActiveRuleSet when it stops the previous set task and by the set task
        /// listener when it clears the field.
        /// </summary>
        private object setRulesTaskLock = new object();
        /// <summary>
        /// Guards rulesEventListeners; add, remove and both broadcast methods take it, so another
        /// thread cannot change the list while it is being iterated.
        /// </summary>
        private object rulesEventListenerLock = new object();

        /// <summary>
        /// Non-null exactly while the provider is started; start and stop use it as their flag.
        /// </summary>
        private PridaLorLifecycleManager lifecycleManager;
        /// <summary>
        /// Set by onPridaLorAvailable and cleared by onPridaLorUnavailable, so each transition acts
        /// once even if the event repeats.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Non-null while the adapter is registered with it. It is set and registered on the first
        /// successful fetch, then unregistered and cleared when PridaLor becomes unavailable.
        /// </summary>
        private RulesDelegate rulesDelegate;

        /// <summary>
        /// Null until the first fetch, and also when the active-set event names an ID that
        /// allRuleSets lacks.
        /// </summary>
        private RuleSet activeRuleSet;
        /// <summary>
        /// Rule sets keyed by their ID and ordered by the default string comparer; null until the
        /// first successful fetch, then replaced whole on each later fetch.
        /// </summary>
        private SortedList<string, RuleSet> allRuleSets;

        /// <summary>
        /// Non-null while a fetch runs; updateRulesInfo, onPridaLorAvailable and the adapter's
        /// onRuleSetsChanged start a fetch only when this is null.
        /// </summary>
        private RulesInformationTask rulesInfoTask;
        private SetRulesTask setRulesTask;


        /// <summary>
        /// Array of task references, refilled from the current task fields just before stopping.
        /// </summary>
        private Task[] rulesTasks;

        private RulesInfoTaskListener rulesInfoTaskListener;
        private SetRulesTaskListener setRulesTaskListener;
        private MyRulesEventAdapter myRulesEventAdapter;
        private List<RulesEventListener> rulesEventListeners;

        private RulesProvider()
        {
            // Both task fields are still null at this point, so the array starts as two nulls
            // until stopRulesTasks rebuilds it.
            this.rulesTasks = new Task[] { rulesInfoTask, setRulesTask };
            this.rulesEventListeners = new List<RulesEventListener>();
        }

        public static RulesProvider getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        ///      Start Providing Rules Information
        /// </summary>
        public void start()
        {
            log.info("Start Rules Provider", new object[0]);
            // Only the first start after construction or after stop creates listeners and
            // registers. start must run before any task is created, because tasks receive these
            // listener fields, which are null until here.
            if (lifecycleManager == null)
            {
                rulesInfoTaskListener = new RulesInfoTaskListener(this);
                setRulesTaskListener = new SetRulesTaskListener(this);
                myRulesEventAdapter = new MyRulesEventAdapter(this);
                this.lifecycleManager = PridaLorLifecycleManager.getInstance();
                this.lifecycleManager.addLifecycleEventListener(this);
            }
        }

        /// <summary>
        ///      Stop Providing Rules Information
        /// </summary>
        public void stop()
        {
            log.info("Stop Rules Provider", new object[0]);
            // Unregisters and drops the listeners and adapter; running tasks, the delegate
            // registration and the initialized flag are left as they are.
            if (lifecycleManager != null)
            {
                this.lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;
                rulesInfoTaskListener = null;
                setRulesTaskListener = null;
                myRulesEventAdapter = null;
            }
        }

        /// <summary>
        ///     Update Rules Info
        /// </summary>
        public void updateRulesInfo()
        {
            log.info("Update Rules Info", new object[0]);
            try
            {
                // At most one fetch at a time: while a task is outstanding, further requests are
                // ignored until the task listener clears the field. Errors are logged, not
                // rethrown.
                if (rulesInfoTask == null)
                {
                    rulesInfoTask = new RulesInformationTask(rulesInfoTaskListener);
                    rulesInfoTask.run();
                }
            }
            catch (Exception e)
            {
                log.error("Error while starting tasks {0}", new object[] { e });
            }
        }

        /// <summary>
        ///     Set Active RuleSet
        /// </summary>
        /// <param name="ruleSet">RuleSet (null to deactivate)</param>
        public void setActiveRuleSet(RuleSet ruleSet)
        {
            if (ruleSet != null)
                log.info("Set Active Rule Set to '" + ruleSet.getDisplayName() + "'", new object[0]);
            else
                log.info("Deactivate active Rule Set", new object[0]);
            try
            {
                // A set task that is still running is stopped before a new one replaces it. The
                // lock matches the one the set task listener takes when it clears the field.
                lock (setRulesTaskLock)
                {
                    if (setRulesTask != null)
                        setRulesTask.stop();
                }
                // A null rule set passes a null ID to the task, which the log above records as
                // deactivation.
                string rulesSetID = null;
                if (ruleSet != null)
                {
                    rulesSetID = ruleSet.getID();
                }

                // activeRuleSet is not updated here; it changes only through a fetch or through
                // the adapter's active-set event.
                setRulesTask = new SetRulesTask(rulesSetID, setRulesTaskListener);
                setRulesTask.run();
            }
            catch (Exception e)
            {
                log.error("Exception while setting the rules set {0}", new object[] { e });
                // Clearing the field means the next call does not try to stop a task that failed
                // to run.
                setRulesTask = null;
            }
        }

        /// <summary>
        ///     Returns the active RuleSet.
        /// </summary>
        /// <returns>Returns the active RuleSet.</returns>
        public RuleSet getActiveRuleSet()
        {
            // Returns the cached value without fetching.
            return activeRuleSet;
        }

        /// <summary>
        ///     Returns all Rulesets.
        /// </summary>
        /// <returns>Returns all Rulesets.</returns>
        public SortedList<string, RuleSet> getAllRuleSets()
        {
            // Returns the provider's own list rather than a copy; each fetch replaces the
            // reference, so callers must call again to see newer data.
            return allRuleSets;
        }

        /// <summary>
        ///     Add a Rules Event Listener
        /// </summary>
        /// <param name="listener">Rules Event Listener</param>
        public void addRulesEventListener(RulesEventListener listener)
        {
            lock (rulesEventListenerLock)
            {
                // Nulls and listeners already in the list (by Equals) are ignored, so each
                // listener is stored once.
                if (listener != null && !rulesEventListeners.Contains(listener))
                {
                    log.info("Add Rules event listener: " + listener.ToString(), new object[0]);
                    rulesEventListeners.Add(listener);
                    // A listener added before any data has arrived is sent nothing now; it hears
                    // the first rule-set broadcast instead.
                    if (activeRuleSet != null || allRuleSets != null)
                    {
                        // The initial notification runs on a background thread, so the caller is
                        // not blocked by the listener's callbacks.
                        ThreadHelper.getInstance().runInBackground(
                            "RulesProvider.notifySingleRulesEventListener",
                            notifySingleRulesEventListener, listener);
                    }
                }
            }
        }

        /// <summary>
        ///     Notification of all RuleSets and the active RuleSet (in a separate thread).
        /// </summary>
        /// <param name="listener">Rules Event Listener</param>
        private void notifySingleRulesEventListener(object listener)
        {
            // Any object that is not a RulesEventListener is ignored; the fields are read when the
            // background thread runs, not when the listener was added.
            if (listener is RulesEventListener singleListener)
            {
                try
                {
                    // The sets are announced before the active set, so the listener can already
                    // read getAllRuleSets when it learns which set is active. Both calls share one
                    // try, so an exception from the first skips the second.
                    if (allRuleSets != null)
                    {
                        log.info("Notify single Rules event listener that all rule sets are available.", new object[0]);
                        singleListener.onRuleSetsChanged();
                    }

                    if (activeRuleSet != null)
                    {
                        log.info("Notify single Rules event listener about the active Rule Set: " + activeRuleSet.ToString(), new object[0]);
                        singleListener.onActiveRuleSetChanged(activeRuleSet);
                    }
                }
                catch (Exception e)
                {
                    log.error(e.Message, new object[0]);
                }
            }
        }

        /// <summary>
        ///     Remove a Rules Event Listener
        /// </summary>
        /// <param name="listener">Rules Event Listener</param>
        public void removeRulesEventListener(RulesEventListener listener)
        {
            lock (rulesEventListenerLock)
            {
                log.info("Remove Rules event listener: " + listener.ToString(), new object[0]);
                // Removing a listener that is not in the list leaves the list unchanged.
                rulesEventListeners.Remove(listener);
            }
        }

        /// <summary>
        ///     Notification on RuleSets changed
        /// </summary>
        private void notifyRulesEventListenerOnRuleSetsChanged()
        {
            // The lock is held for the whole loop, so add and remove calls from other threads wait
            // until every listener has been called.
            lock (rulesEventListenerLock)
            {
                log.info("Notify Rules event listeners about Rule Set changes", new object[0]);
                foreach (RulesEventListener listener in rulesEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            // Each listener is called in its own try, so one that throws does not
                            // keep the rest from being notified.
                            listener.onRuleSetsChanged();
                        }
                        catch (Exception exception)
                        {
                            log.error(exception.Message, new object[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Notification on active RuleSet changed
        /// </summary>
        private void notifyRulesEventListenerOnActiveRuleSetChanged(RuleSet activeRuleSet)
        {
            lock (rulesEventListenerLock)
            {
                // The log shows the stored field, while listeners receive the argument. Coming
                // from the adapter these can differ: the field holds the instance found in
                // allRuleSets, or null when the ID is not there, while the argument is the set the
                // event carried.
                log.info("Notify Rules event listeners about the changed active Rule Set: " + this.activeRuleSet?.ToString(), new object[0]);
                foreach (RulesEventListener listener in rulesEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onActiveRuleSetChanged(activeRuleSet);
                        }
                        catch (Exception exception)
                        {
                            log.error(exception.Message, new object[0]);
                        }
                    }
                }
            }
        }

        private void stopRulesTasks()
        {
            log.info("Stop Rule's tasks", new object[0]);
            // Rebuilt from the current fields, so the tasks stopped are the ones running now; null
            // entries are skipped.
            rulesTasks = new Task[] { rulesInfoTask, setRulesTask };
            foreach (Task task in rulesTasks)
            {
                if (task != null)
                {
                    task.stop();
                }
            }
        }

        /// <summary>
        ///     PridaLor is up and running.
        /// </summary>
        public void onPridaLorAvailable()
        {
            // Example: two availability events in a row start one fetch, because the second event
            // sees initialized already true. If creating or running the task throws, the flag and
            // the field are reset so the next event tries again.
            if (!initialized)
            {
                initialized = true;

                log.info("PridaLorAvailable", new object[0]);
                try
                {
                    // start only if not already started
                    if (rulesInfoTask == null)
                    {
                        rulesInfoTask = new RulesInformationTask(rulesInfoTaskListener);
                        rulesInfoTask.run();
                    }
                }
                catch (Exception e)
                {
                    initialized = false;
                    rulesInfoTask = null;
                    log.error("Error while starting tasks {0}", new object[] { e });
                }
            }
        }

        /// <summary>
        ///     PridaLor is not available or some error were caused by lower levels. It is mandatory to stop every work when
        ///     this event occurs.
        /// </summary>
        public void onPridaLorUnavailable()
        {
            if (initialized)
            {
                // The flag is cleared first, so a later availability event starts a new fetch. The
                // adapter is then unregistered and the delegate dropped, so the next successful
                // fetch obtains the delegate again and re-registers the adapter.
                initialized = false;
                log.info("PridaLorUnavailable", new object[0]);
                try
                {
                    stopRulesTasks();
                    if (rulesDelegate != null)
                    {
                        rulesDelegate.removeRulesEventListener(myRulesEventAdapter);
                        rulesDelegate = null;
                    }
                }
                catch (Exception e)
                {
                    initialized = false;
                    log.error("Error while exit task {0}", new object[] { e });
                }
            }
        }

        public void onLimitedModeChangedStatus()
        {
            // nothing to do here
        }

        /// <summary>
        /// Receives the outcome of a rules information task; every outcome clears
        /// parent.rulesInfoTask so that a new fetch can be started.
        /// </summary>
        private class RulesInfoTaskListener : TaskExecutionListener
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private RulesProvider parent;

            public RulesInfoTaskListener(RulesProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                log.error("Execution has failed", new object[0]);
                parent.rulesInfoTask = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.warning("The task has been stopped after " + attempts.ToString() + " attempts", new object[0]);
                parent.rulesInfoTask = null;
            }

            public void onExecutionSucceeded(object result)
            {
                try
                {
                    log.info("Rules information successfully retrieved", new object[0]);
                    // A result of another type throws InvalidCastException, which is caught below;
                    // a null result is skipped and leaves the cached sets untouched.
                    RulesInformationTaskData rulesInformation = (RulesInformationTaskData)result;
                    if (rulesInformation != null)
                    {
                        // The active set is taken from the task data as it is, not looked up in
                        // the new list.
                        parent.activeRuleSet = rulesInformation.getActiveRuleSet();
                        // Capacity is set to the number of sets returned. Because the loop assigns
                        // through the indexer, a repeated ID overwrites instead of throwing: IDs
                        // a, b, a give two entries, with a mapped to the third set.
                        parent.allRuleSets = new SortedList<string, RuleSet>(rulesInformation.getAllRuleSets().Length);
                        foreach (RuleSet set in rulesInformation.getAllRuleSets())
                        {
                            parent.allRuleSets[set.getID()] = set;
                        }

                        // Only the first successful fetch after construction or after
                        // unavailability registers the adapter, so pushed events start only once
                        // data is present.
                        if (parent.rulesDelegate == null)
                        {
                            parent.rulesDelegate = RulesDelegateFactory.getInstance();
                            parent.rulesDelegate.addRulesEventListener(parent.myRulesEventAdapter);
                        }
                        // Only the sets-changed broadcast is sent here; listeners read the active
                        // set through getActiveRuleSet or wait for an active-set event.
                        parent.notifyRulesEventListenerOnRuleSetsChanged();
                    }
                }
                catch (Exception exception)
                {
                    log.error("Exception after rules execution {0}", new object[] { exception });
                }
                // Placed outside the try so the task slot is freed even when handling the result
                // threw.
                parent.rulesInfoTask = null;
            }
        }

        /// <summary>
        /// Clears parent.setRulesTask under the lock that setActiveRuleSet uses, whatever the
        /// outcome.
        /// </summary>
        private class SetRulesTaskListener : TaskExecutionListener
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private RulesProvider parent;

            public SetRulesTaskListener(RulesProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                lock (parent.setRulesTaskLock)
                {
                    log.error("Execution has failed", new object[0]);
                    parent.setRulesTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.setRulesTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts.ToString() + " attempts", new object[0]);
                    parent.setRulesTask = null;
                }
            }

            public void onExecutionSucceeded(object result)
            {
                lock (parent.setRulesTaskLock)
                {
                    log.info("The task has succeeded", new object[0]);
                    parent.setRulesTask = null;
                }
            }
        }

        private class MyRulesEventAdapter : RulesEventAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private RulesProvider parent;

            public MyRulesEventAdapter(RulesProvider parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Resolves the pushed rule set to the provider's own instance with the same ID. A
            /// missing key throws KeyNotFoundException and a null allRuleSets throws
            /// NullReferenceException; both are swallowed, so the stored active set becomes null.
            /// Example: an event for ID x while allRuleSets holds only y stores null but still
            /// broadcasts the set for x.
            /// </summary>
            public override void onActiveRuleSetChanged(RuleSet activeRuleSet)
            {
                try
                {
                    RuleSet tempActiveRuleSet = null;
                    if (activeRuleSet != null)
                    {
                        try
                        {
                            tempActiveRuleSet = parent.allRuleSets[activeRuleSet.getID()];
                        }
                        catch (Exception)
                        {
                        }
                    }

                    parent.activeRuleSet = tempActiveRuleSet;
                    parent.notifyRulesEventListenerOnActiveRuleSetChanged(activeRuleSet);
                }
                catch (Exception exception)
                {
                    log.error("Unexpected exception {0}", new object[] { exception });
                }
            }

            /// <summary>
            /// The event carries no data, so the whole list is fetched again. If a fetch is already
            /// running, this event adds nothing; listeners are notified once the task listener
            /// rebuilds allRuleSets.
            /// </summary>
            public override void onRuleSetsChanged()
            {
                try
                {
                    if (parent.rulesInfoTask == null)
                    {
                        parent.rulesInfoTask = new RulesInformationTask(parent.rulesInfoTaskListener);
                        parent.rulesInfoTask.run();
                    }
                }
                catch (Exception exception)
                {
                    log.error("Unexpected exception {0}", new object[] { exception });
                }
            }
        }
    }
}
