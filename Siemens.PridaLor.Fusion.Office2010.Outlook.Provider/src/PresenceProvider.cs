/*
 * Keeps the user's presence (state, location, status text and supported states) cached in one
 * shared instance and changes it through NorsaRio SDK tasks. updateUserPresenceInfo runs an
 * information task. Its listener fills the cache, saves the reported location into the
 * configuration and notifies registered PresenceEventListeners. On its first success it also
 * subscribes an adapter to the presence delegate, so later pushed changes take the same path. Each
 * setter stops its previous task and starts a new one, and the per-task listeners clear the task
 * field when it ends. start must run before any task is created because it builds the listeners;
 * lifecycle events start the information task, stop the tasks and unsubscribe the adapter.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
    using Siemens.NorsaRio.Sdk.Osc.Tasks;
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public class PresenceProvider : IProvider, IPridaLorLifecycleEventListener
    {
        private static readonly PresenceProvider INSTANCE = new PresenceProvider();
        protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// Non-null only between start and stop; it doubles as the flag that makes start and stop
        /// act once.
        /// </summary>
        private PridaLorLifecycleManager lifecycleManager;
        private PresenceDelegate presenceDelegate;
        private UserPresenceState[] supportedUserPresenceStates;
        private UserPresenceInfo userPresenceInfo;
        /// <summary>
        /// Public; set from the supported mode reported by a successful information task and left
        /// at its default until then.
        /// </summary>
        public DeploymentMode currentmode;
        private PresenceInformationTask presenceInfoTask;
        private SetPresenceStateTask setPresenceStateTask;
        private SetPresenceLocationTask setPresenceLocationTask;
        private SetPresenceStatusTextTask setPresenceStatusTextTask;
        /// <summary>
        /// Re-entry guard for onLimitedModeChangedStatus, checked both outside and inside
        /// limitedModeLocker.
        /// </summary>
        private bool handlingLimitedModeToggle = false;

        /// <summary>
        /// Holds only the task references that were current when the array was built, which is why
        /// stopPresenceTasks rebuilds it before stopping.
        /// </summary>
        private NorsaRio.Sdk.Osc.Common.Scheduling.Task[] presenceTasks;
        private PresenceInfoTaskListener presenceInfoTaskListener;
        private SetPresenceStateTaskListener setPresenceStateTaskListener;
        private SetPresenceLocationTaskListener setPresenceLocationTaskListener;
        private SetPresenceStatusTextTaskListener setPresenceStatusTextTaskListener;
        private MyPresenceEventAdapter myPresenceEventAdapter;

        /// <summary>
        /// Adds, removes and notification passes all take presenceEventListenerLock.
        /// </summary>
        private List<PresenceEventListener> presenceEventListeners;
        private object setPresenceStateTaskLock = new object();
        private object setPresenceLocationTaskLock = new object();
        private object setPresenceStatusTextTaskLock = new object();
        private object limitedModeLocker = new object();
        private object presenceEventListenerLock = new object();

        /// <summary>
        /// Unlike the setter listeners, it clears presenceInfoTask without taking a lock. Clearing
        /// the field on every outcome is what lets updateUserPresenceInfo start another information
        /// task.
        /// </summary>
        private class PresenceInfoTaskListener : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.TaskExecutionListener
        {
            private PresenceProvider parent;
            protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;
            
            public PresenceInfoTaskListener(PresenceProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception ex)
            {
                log.error("Execution has failed {0}", new object[] { ex });
                parent.presenceInfoTask = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.warning("The task has been stopped after " + attempts.ToString() + " attempts", Array.Empty<object>());
                parent.presenceInfoTask = null;
            }

            public void onExecutionSucceeded(object result)
            {
                try
                {
                    log.info("Presence information successfully retrieved", Array.Empty<object>());
                    // A null result skips the cache update but still reaches the delegate
                    // subscription below.
                    if (result != null)
                    {
                        PresenceInformationTaskData taskData = (PresenceInformationTaskData)result;
                        if (taskData != null)
                        {
                            SupportedUserPresenceStates supportedStates = taskData.getSupportedUserPresenceStates();
                            // When the task reports no supported states, those from an earlier
                            // retrieval are kept.
                            if(supportedStates != null)
                            {
                                parent.supportedUserPresenceStates = supportedStates.getSupportedPresenceStates();
                            }

                            parent.userPresenceInfo = taskData.getUserPresenceInfo();
                            parent.currentmode = taskData.getSupportedMode();
                            if (parent.userPresenceInfo != null)
                            {
                                string location = parent.userPresenceInfo.getLocation();
                                parent.saveLocation(location);
                                parent.notifyPresenceEventListenerOnPresenceInfoChanged(parent.userPresenceInfo);
                            }
                        }
                    }
                    // Subscribes myPresenceEventAdapter only while no delegate is held.
                    // onPridaLorUnavailable resets presenceDelegate to null, so the next
                    // successful retrieval subscribes again.
                    if (parent.presenceDelegate == null)
                    {
                        parent.presenceDelegate = PresenceDelegateFactory.getInstance();
                        parent.presenceDelegate.addPresenceEventListener(parent.myPresenceEventAdapter);
                    }
                }
                catch (Exception ex)
                {
                    log.error("Exception after presence execution {0}", new object[] { ex });
                }
                // Placed after the try/catch so the field is cleared even when processing the
                // result throws.
                parent.presenceInfoTask = null;
            }
        }

        /// <summary>
        /// Clears setPresenceStateTask on every outcome under setPresenceStateTaskLock, the same
        /// lock setUserPresenceState holds while stopping the previous task.
        /// </summary>
        private class SetPresenceStateTaskListener : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.TaskExecutionListener
        {
            private PresenceProvider parent;
            protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            public SetPresenceStateTaskListener(PresenceProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception ex)
            {
                lock (parent.setPresenceStateTaskLock)
                {
                    log.error("Execution has failed {0}", new object[] { ex });
                    parent.setPresenceStateTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.setPresenceStateTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts.ToString() + " attempts", Array.Empty<object>());
                    parent.setPresenceStateTask = null;
                }
            }

            public void onExecutionSucceeded(object result)
            {
                lock (parent.setPresenceStateTaskLock)
                {
                    UserPresenceState userPresenceState = (UserPresenceState)result;
                    log.info("The presence state has been set to " + userPresenceState.ToString(), Array.Empty<object>());
                    parent.setPresenceStateTask = null;
                }
            }
        }

        /// <summary>
        /// Same pattern as SetPresenceStateTaskListener, using setPresenceLocationTaskLock; a
        /// successful result is logged as the location string.
        /// </summary>
        private class SetPresenceLocationTaskListener : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.TaskExecutionListener
        {
            private PresenceProvider parent;
            protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            public SetPresenceLocationTaskListener(PresenceProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception ex)
            {
                lock (parent.setPresenceLocationTaskLock)
                {
                    log.error("Execution has failed {0}", new object[] { ex });
                    parent.setPresenceLocationTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.setPresenceLocationTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts.ToString() + " attempts", Array.Empty<object>());
                    parent.setPresenceLocationTask = null;
                }
            }

            public void onExecutionSucceeded(object result)
            {
                lock (parent.setPresenceLocationTaskLock)
                {
                    log.info("The location has been set to " + (string)result, Array.Empty<object>());
                    parent.setPresenceLocationTask = null;
                }
            }
        }

        /// <summary>
        /// Same pattern again for the status text task, using setPresenceStatusTextTaskLock.
        /// </summary>
        private class SetPresenceStatusTextTaskListener : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.TaskExecutionListener
        {
            private PresenceProvider parent;
            protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            public SetPresenceStatusTextTaskListener(PresenceProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception ex)
            {
                lock (parent.setPresenceStatusTextTaskLock)
                {
                    log.error("Execution has failed {0}", new object[] { ex });
                    parent.setPresenceStatusTextTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.setPresenceStatusTextTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts.ToString() + " attempts", Array.Empty<object>());
                    parent.setPresenceStatusTextTask = null;
                }
            }

            public void onExecutionSucceeded(object result)
            {
                lock (parent.setPresenceStatusTextTaskLock)
                {
                    log.info("The presence status text has been set to " + (string)result, Array.Empty<object>());
                    parent.setPresenceStatusTextTask = null;
                }
            }
        }

        /// <summary>
        /// Receives presence changes pushed by the presence delegate after subscription. It feeds
        /// them through the same cache, location save and notification steps as a successful
        /// information task, and logs exceptions instead of passing them back to the delegate.
        /// </summary>
        private class MyPresenceEventAdapter : PresenceEventAdapter
        {
            private PresenceProvider parent;
            protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            public MyPresenceEventAdapter(PresenceProvider parent)
            {
                this.parent = parent;
            }

            public override void onPresenceInfoChanged(UserPresenceInfo userPresenceInfo)
            {
                try
                {
                    parent.userPresenceInfo = userPresenceInfo;
                    // A null update still overwrites the cache, so the getters then return null,
                    // but nothing is saved or notified.
                    if (parent.userPresenceInfo != null)
                    {
                        string location = userPresenceInfo.getLocation();
                        parent.saveLocation(location);
                        parent.notifyPresenceEventListenerOnPresenceInfoChanged(userPresenceInfo);
                    }
                }
                catch (Exception ex)
                {
                    log.error("Caught an unexpected exception while changing Presence info {0}", new object[] { ex });
                }
            }
        }

        /// <summary>
        /// All task fields are still null here, so presenceTasks starts as four null entries.
        /// </summary>
        private PresenceProvider()
        {
            presenceTasks = new NorsaRio.Sdk.Osc.Common.Scheduling.Task[] {
                presenceInfoTask,
                setPresenceStateTask,
                setPresenceLocationTask,
                setPresenceStatusTextTask
                };
            presenceEventListeners = new List<PresenceEventListener>();
        }

        public static PresenceProvider getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// The listeners and the adapter exist only between start and stop, so tasks created
        /// outside that window receive a null listener. The lifecycleManager check makes repeated
        /// start calls do nothing.
        /// </summary>
        public void start()
        {
            log.info("Start Presence Provider", Array.Empty<object>());
            if (lifecycleManager == null)
            {
                presenceInfoTaskListener = new PresenceInfoTaskListener(this);
                setPresenceStateTaskListener = new SetPresenceStateTaskListener(this);
                setPresenceLocationTaskListener = new SetPresenceLocationTaskListener(this);
                setPresenceStatusTextTaskListener = new SetPresenceStatusTextTaskListener(this);
                myPresenceEventAdapter = new MyPresenceEventAdapter(this);

                lifecycleManager = PridaLorLifecycleManager.getInstance();
                lifecycleManager.addLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Only unregisters and drops the listeners; stopping tasks and unsubscribing the adapter
        /// are done in onPridaLorUnavailable.
        /// </summary>
        public void stop()
        {
            log.info("Stop Presence Provider", Array.Empty<object>());

            if (lifecycleManager != null)
            {
                lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;

                presenceInfoTaskListener = null;
                setPresenceStateTaskListener = null;
                setPresenceLocationTaskListener = null;
                setPresenceStatusTextTaskListener = null;
                myPresenceEventAdapter = null;
            }
        }

        public void updateUserPresenceInfo()
        {
            log.info("Update Presence Info", Array.Empty<object>());
            try
            {
                // Only one information task is held at a time. While one is pending, further calls
                // start nothing new, and its listener clears the field when it ends.
                if (presenceInfoTask == null)
                {
                    presenceInfoTask = new PresenceInformationTask(presenceInfoTaskListener);
                    presenceInfoTask.run();
                }
            }
            catch (Exception e)
            {
                log.error("Error while starting tasks {0}", new object[] { e});
            }
        }

        public void setUserPresenceState(UserPresenceState userPresenceState)
        {
            // A null state is ignored without logging.
            if (userPresenceState != null)
            {
                log.info("Set User Presence State to " + userPresenceState, Array.Empty<object>());
                try
                {
                    // The previous task is stopped under the lock its listener takes when clearing
                    // the field, so the stop and the clear do not interleave.
                    lock (setPresenceStateTaskLock)
                    {
                        if (setPresenceStateTask != null)
                        {
                            setPresenceStateTask.stop();
                        }
                    }
                    // The new task replaces the old one in the field, so a later call stops this
                    // one.
                    setPresenceStateTask = new SetPresenceStateTask(userPresenceState, setPresenceStateTaskListener);
                    setPresenceStateTask.run();
                }
                catch (Exception ex)
                {
                    log.error("Exception while setting presence state {0}", new object[] { ex});
                    setPresenceStateTask = null;
                }
            }
        }

        /// <summary>
        /// Unlike setUserPresenceState there is no null check, so the value, null included, goes
        /// straight into the task.
        /// </summary>
        public void setUserPresenceLocation(string userPresenceLocation)
        {
            log.info("Set User Presence Location to '" + userPresenceLocation + "'", Array.Empty<object>());
            try
            {
                lock (setPresenceLocationTaskLock)
                {
                    if (setPresenceLocationTask != null)
                    {
                        setPresenceLocationTask.stop();
                    }
                }
                setPresenceLocationTask = new SetPresenceLocationTask(userPresenceLocation, setPresenceLocationTaskListener);
                setPresenceLocationTask.run();
            }
            catch (Exception ex)
            {
                log.error("Exception while setting presence location {0}", new object[] { ex });
                setPresenceLocationTask = null;
            }
        }

        /// <summary>
        /// Same stop-then-replace sequence as setUserPresenceLocation, with its own lock and
        /// listener.
        /// </summary>
        public void setUserPresenceStatusText(string userPresenceStatusText)
        {
            log.info("Set User Presence Statustext to '" + userPresenceStatusText + "'", Array.Empty<object>());
            try
            {
                lock (setPresenceStatusTextTaskLock)
                {
                    if (setPresenceStatusTextTask != null)
                    {
                        setPresenceStatusTextTask.stop();
                    }
                }
                setPresenceStatusTextTask = new SetPresenceStatusTextTask(userPresenceStatusText, setPresenceStatusTextTaskListener);
                setPresenceStatusTextTask.run();
            }
            catch (Exception ex)
            {
                log.error("Exception while setting presence status text {0}", new object[] { ex });
                setPresenceStatusTextTask = null;
            }
        }

        /// <summary>
        /// Returns the cached info, which is null until the first retrieval or pushed change
        /// delivers one.
        /// </summary>
        public UserPresenceInfo getUserPresenceInfo()
        {
            return userPresenceInfo;
        }

        /// <summary>
        /// This getter and the location and status text getters below read from the cached info,
        /// and return null while it is absent.
        /// </summary>
        public UserPresenceState getUserPresenceState()
        {
            UserPresenceState userPresenceState = null;
            if (userPresenceInfo != null)
            {
                userPresenceState = getUserPresenceInfo().getUserPresenceStatus();
            }
            return userPresenceState;
        }

        /// <summary>
        /// Null until a retrieval reports supported states; also refreshed from the delegate when
        /// limited mode is off.
        /// </summary>
        public UserPresenceState[] getSupportedUserPresenceStates()
        {
            return supportedUserPresenceStates;
        }

        public string getUserPresenceLocation()
        {
            string location = null;
            if (userPresenceInfo != null)
            {
                location = userPresenceInfo.getLocation();
            }
            return location;
        }

        public string getUserPresenceStatusText()
        {
            string note = null;
            if (userPresenceInfo != null)
            {
                note = userPresenceInfo.getNote();
            }
            return note;
        }

        /// <summary>
        /// Null and already-registered listeners are ignored, with Contains relying on the
        /// listener's equality. When info is already cached, the new listener is passed as the
        /// ParameterizedThreadStart argument to ThreadHelper's runInBackground with
        /// notifySinglePresenceEventListener, so it receives the current state without waiting for
        /// the next change.
        /// </summary>
        public void addPresenceEventListener(PresenceEventListener listener)
        {
            lock (presenceEventListenerLock)
            {
                if (listener != null && !presenceEventListeners.Contains(listener))
                {
                    log.info("Add Presence event listener: " + listener.ToString(), Array.Empty<object>());
                    presenceEventListeners.Add(listener);
                    if (userPresenceInfo != null)
                    {
                        ThreadHelper.getInstance().runInBackground("PresenceProvider.notifySinglePresenceEventListener", new ParameterizedThreadStart(notifySinglePresenceEventListener), listener);
                    }
                }
            }
        }

        /// <summary>
        /// Reads userPresenceInfo again when the callback runs instead of relying on the earlier
        /// check, so the listener gets whatever is cached at that moment. A listener exception is
        /// logged by its message only.
        /// </summary>
        private void notifySinglePresenceEventListener(object listener)
        {
            if (userPresenceInfo != null)
            {
                PresenceEventListener presenceEventListener = listener as PresenceEventListener;
                if (presenceEventListener != null)
                {
                    log.info("Notify single Presence event listener about User Presence Info: " + userPresenceInfo.ToString(), Array.Empty<object>());
                    try
                    {
                        presenceEventListener.onPresenceInfoChanged(userPresenceInfo);
                    }
                    catch (Exception e)
                    {
                        log.error(e.Message, Array.Empty<object>());
                    }
                }
            }
        }

        /// <summary>
        /// Removing a listener that is not registered changes nothing; the log line is written
        /// either way.
        /// </summary>
        public void removePresenceEventListener(PresenceEventListener listener)
        {
            if (listener != null)
            {
                lock (presenceEventListenerLock)
                {
                    log.info("Remove Presence event listener: " + listener.ToString(), Array.Empty<object>());
                    presenceEventListeners.Remove(listener);
                }
            }
        }

        /// <summary>
        /// Holds presenceEventListenerLock for the whole pass, so adding or removing a listener
        /// waits until every listener has been called. Each listener's exception is caught so the
        /// rest are still notified. The log prints the field while listeners receive the parameter;
        /// both callers pass the value they have just stored in that field.
        /// </summary>
        private void notifyPresenceEventListenerOnPresenceInfoChanged(UserPresenceInfo userPresenceInfo)
        {
            lock (presenceEventListenerLock)
            {
                log.info("Notify Presence event listener about User Presence Info changes: " + this.userPresenceInfo.ToString(), Array.Empty<object>());
                foreach (PresenceEventListener presenceEventListener in presenceEventListeners)
                {
                    if (presenceEventListener != null)
                    {
                        try
                        {
                            presenceEventListener.onPresenceInfoChanged(userPresenceInfo);
                        }
                        catch (Exception e)
                        {
                            log.error("Caught an unexpected exception while notifying all presence event listeners about Presence Info changes {0}", new object[] { e});
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds presenceTasks from the current fields because the array keeps only the
        /// references present when it was built. Null entries, meaning no task in progress, are
        /// skipped.
        /// </summary>
        private void stopPresenceTasks()
        {
            log.info("Stop Presence tasks", Array.Empty<object>());
            presenceTasks = new NorsaRio.Sdk.Osc.Common.Scheduling.Task[] { presenceInfoTask, setPresenceStateTask, setPresenceLocationTask, setPresenceStatusTextTask };
            foreach (NorsaRio.Sdk.Osc.Common.Scheduling.Task task in presenceTasks)
            {
                if (task != null)
                {
                    task.stop();
                }
            }
        }

        /// <summary>
        /// Adds a newly seen location to the configured list, and writes the configuration back
        /// only when something was added. Null, empty and whitespace-only values are skipped, and
        /// trimming lets " Room A " match an existing "Room A".
        /// </summary>
        private void saveLocation(string location)
        {
            if (location != null)
            {
                location = location.Trim();
                if (!string.IsNullOrEmpty(location))
                {
                    IConfiguration configuration = ConfigurationManager.readConfiguration();
                    if (configuration != null)
                    {
                        List<string> locations = new List<string>(configuration.getLocations());
                        // BinarySearch needs sorted input. A negative result is the bitwise
                        // complement of the insertion point, so inserting at ~index keeps the list
                        // sorted. Example: with "Room A" and "Room C", searching for "Room B"
                        // returns -2, ~(-2) is 1, and the list becomes Room A, Room B, Room C.
                        locations.Sort();
                        int index = locations.BinarySearch(location);
                        if (index < 0)
                        {
                            locations.Insert(~index, location);
                            configuration.setLocations(locations.ToArray());
                            ConfigurationManager.writeConfiguration(configuration);
                        }
                    }
                }
            }
        }

        #region PridaLor Events
        /// <summary>
        /// Starts a fresh retrieval each time the lifecycle manager reports availability.
        /// </summary>
        public void onPridaLorAvailable()
        {
            log.debug("PridaLorAvailable", Array.Empty<object>());
            updateUserPresenceInfo();
        }

        /// <summary>
        /// Clearing presenceDelegate lets the next successful information task subscribe the
        /// adapter again.
        /// </summary>
        public void onPridaLorUnavailable()
        {
            log.debug("PridaLorUnavailable", Array.Empty<object>());
            try
            {
                stopPresenceTasks();
                if (presenceDelegate != null)
                {
                    presenceDelegate.removePresenceEventListener(myPresenceEventAdapter);
                    presenceDelegate = null;
                }
            }
            catch (Exception ex)
            {
                log.error("Error while exit task {0}", new object[] { ex });
            }
        }

        /// <summary>
        /// A call that sees handlingLimitedModeToggle set returns at once. The check is repeated
        /// inside limitedModeLocker because another call may have set the flag meanwhile. Since C#
        /// locks are re-entrant on the same thread, the inner check also turns away a nested call
        /// made while handling.
        /// </summary>
        public void onLimitedModeChangedStatus()
        {
            if (!handlingLimitedModeToggle)
            {
                lock (limitedModeLocker)
                {
                    if (!handlingLimitedModeToggle)
                    {
                        handlingLimitedModeToggle = true;
                        try
                        {
                            // Supported states are reloaded from the presence delegate only when
                            // limited mode is off; entering limited mode leaves the cached states
                            // as they are.
                            if (!lifecycleManager.IsLimitedMode())
                            {
                                if (presenceDelegate != null)
                                {
                                    supportedUserPresenceStates = presenceDelegate.getSupportedPresenceStates().getSupportedPresenceStates();
                                }
                                else
                                {
                                    log.warning("presence delegate is null", Array.Empty<object>());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            log.error("Caught an unexpected exception while changing Limited mode status {0}", new object[] { ex });
                        }
                        finally
                        {
                            // Reset in finally so that an exception cannot leave later calls
                            // permanently skipped.
                            handlingLimitedModeToggle = false;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
