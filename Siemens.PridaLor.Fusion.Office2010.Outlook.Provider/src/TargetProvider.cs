/*
 * Keeps a process-wide cache of available devices, device lists and the preferred target, and fans
 * out change events to registered listeners. Once the lifecycle manager reports availability, a
 * TargetInformationTask fetches the full target data. Its listener replaces both sorted
 * collections and registers MyTargetEventAdapter with the delegate, which then applies incremental
 * add, change and delete events to the same collections. Each collection is guarded by its own
 * lock, and the task fields are reset to null by their listeners so a new task can be started.
 * Listeners added after a preferred target is known get it replayed on a background thread.
 */
using System;
using System.Collections.Generic;

using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    /// <summary>
    /// Single shared instance that is both the provider callers query and the lifecycle listener
    /// that starts and stops the target tasks.
    /// </summary>
    public class TargetProvider : IProvider, IPridaLorLifecycleEventListener
    {
        /// <summary>
        /// Created eagerly when the class is first used; the private constructor means getInstance
        /// is the only way to obtain a provider.
        /// </summary>
        private static readonly TargetProvider INSTANCE = new TargetProvider();
        private static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

        private PridaLorLifecycleManager lifecycleManager;
        /// <summary>
        /// Set when onPridaLorAvailable starts the information task and cleared on unavailability
        /// or a failed start, so repeated availability events do not start a second fetch.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Non-null only while MyTargetEventAdapter is registered with it; cleared on
        /// unavailability so the next successful fetch registers the adapter again.
        /// </summary>
        private TargetDelegate targetDelegate;
        private object devicesLock = new object();
        /// <summary>
        /// Keyed by device name, not ID, so lookups by ID must scan the values; stays null until
        /// the first successful information fetch.
        /// </summary>
        private SortedList<String, Device> devices;
        private object deviceListsLock = new object();
        /// <summary>
        /// Same layout and null rule as devices, guarded by deviceListsLock.
        /// </summary>
        private SortedList<String, DeviceList> deviceLists;
        /// <summary>
        /// Last known preferred target, set only by a successful information fetch or a delegate
        /// PreferredTargetChanged event, not by setPreferredTarget.
        /// </summary>
        private PreferredTarget preferredTarget;
        private object targetInfoTaskLock = new object();
        /// <summary>
        /// Non-null while an information fetch is in flight; TargetInfoTaskListener resets it on
        /// every outcome.
        /// </summary>
        private TargetInformationTask targetInfoTask;
        private object setTargetTaskLock = new object();
        /// <summary>
        /// Non-null while a set-target request is in flight; reads and writes in the listener and
        /// the stop step are guarded by setTargetTaskLock.
        /// </summary>
        private SetTargetTask setTargetTask;

        /// <summary>
        /// Snapshot of the task references used to stop them together.
        /// </summary>
        private Task[] targetTasks;

        private TargetInfoTaskListener targetInfoTaskListener;
        private SetTargetTaskListener setTargetTaskListener;

        /// <summary>
        /// Receives incremental events from the delegate and updates devices and deviceLists.
        /// </summary>
        private MyTargetEventAdapter myTargetEventAdapter;

        private object targetEventListenerLock = new object();
        /// <summary>
        /// Guarded by targetEventListenerLock, which every notify method holds while iterating.
        /// </summary>
        private List<TargetEventListener> targetEventListeners;


        /// <summary>
        /// Both task fields are still null here, so the array holds two nulls; stopTargetTasks
        /// rebuilds it with the current task references before stopping them.
        /// </summary>
        private TargetProvider()
        {
            this.targetTasks = new Task[] {
                targetInfoTask,
                setTargetTask
            };

            this.targetEventListeners = new List<TargetEventListener>();
        }

        public static TargetProvider getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Can be called repeatedly: work is done only while lifecycleManager is null, and stop
        /// puts it back to null so a later start registers again.
        /// </summary>
        public void start()
        {
            log.info("Start Target Provider");

            if (lifecycleManager == null)
            {
                // The task listeners and the adapter must exist before the lifecycle listener is
                // added, because onPridaLorAvailable may fire as soon as registration happens and
                // passes targetInfoTaskListener to the task.
                targetInfoTaskListener = new TargetInfoTaskListener(this);
                setTargetTaskListener = new SetTargetTaskListener(this);

                myTargetEventAdapter = new MyTargetEventAdapter(this);

                // Registration is the last step so that any lifecycle callback it triggers sees
                // fully built listeners.
                lifecycleManager = PridaLorLifecycleManager.getInstance();
                lifecycleManager.addLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Removing this instance from the lifecycle manager before clearing the listeners stops
        /// further lifecycle callbacks from using them. Running tasks, the delegate registration
        /// and the cached collections are left as they are.
        /// </summary>
        public void stop()
        {
            log.info("Stop Target Provider");

            if (lifecycleManager != null)
            {
                lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;

                targetInfoTaskListener = null;
                setTargetTaskListener = null;

                myTargetEventAdapter = null;
            }
        }

        /// <summary>
        /// Starts a fresh information fetch only when none is running. The null check is what keeps
        /// fetches from overlapping, and it works because TargetInfoTaskListener resets the field
        /// on success, failure and stop. A start failure is logged.
        /// </summary>
        public void updateTargetInfo()
        {
            log.info("Update Presence Info");
            try
            {
                if (targetInfoTask == null)
                {
                    targetInfoTask = new TargetInformationTask(targetInfoTaskListener);
                    targetInfoTask.run();
                }
            }
            catch (Exception e)
            {
                log.error("Error while starting tasks {0}", e);
            }
        }

        /// <summary>
        /// A null argument is ignored. Any request in flight is stopped before a new SetTargetTask
        /// is created and run, so only the latest preference is pushed. The cached preferredTarget
        /// is not changed here; it follows the data reported back through the information fetch or
        /// the delegate.
        /// </summary>
        public void setPreferredTarget(PreferredTarget preferredTarget)
        {
            if (preferredTarget != null)
            {
                // getTargetName returns null for an unknown ID, and concatenating null yields an
                // empty string, so the log reads ''.
                log.info("Set Preferred Target to '" + getTargetName(preferredTarget.getOutgoingTargetID()) + "'");
                try
                {
                    // Holding setTargetTaskLock while stopping keeps the listener from clearing
                    // the field between the null check and the stop call.
                    lock (setTargetTaskLock)
                    {
                        if (setTargetTask != null)
                        {
                            setTargetTask.stop();
                        }
                    }

                    setTargetTask = new SetTargetTask(preferredTarget, setTargetTaskListener);
                    setTargetTask.run();
                }
                catch (Exception ex)
                {
                    log.error("Exception while setting preferred target {0}", ex);
                    // Clearing the field after a failed start lets the next call proceed without
                    // trying to stop a task that never ran.
                    setTargetTask = null;
                }
            }
        }

        /// <summary>
        /// Null until the first successful information fetch or PreferredTargetChanged event.
        /// </summary>
        public PreferredTarget getPreferredTarget()
        {
            return preferredTarget;
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate it while events modify the
        /// cache. Returns null when no fetch has succeeded yet, which callers must handle
        /// separately from an empty list.
        /// </summary>
        public SortedList<String, Device> getDevices()
        {
            SortedList<String, Device> result = null;

            if (devices != null)
            {
                lock (devicesLock)
                {
                    // The SortedList copy constructor copies the entries, so later adds or removes
                    // in the cache do not show up in the returned list.
                    result = new SortedList<String, Device>(devices);
                }
            }

            return result;
        }

        public SortedList<String, DeviceList> getDeviceLists()
        {
            SortedList<String, DeviceList> result = null;

            if (deviceLists != null)
            {
                lock (deviceListsLock)
                {
                    result = new SortedList<String, DeviceList>(deviceLists);
                }
            }

            return result;
        }

        /// <summary>
        /// Linear scan because the cache is keyed by name. Returns the first device with a matching
        /// ID, or null when nothing matches or the cache is not loaded.
        /// </summary>
        public Device getDevice(string deviceId)
        {
            Device result = null;

            if (devices != null)
            {
                lock (devicesLock)
                {
                    foreach (Device device in devices.Values)
                    {
                        // == on two string-typed operands compares content, not references.
                        if (device.getID() == deviceId)
                        {
                            result = device;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same ID scan as getDevice, over the device-list cache.
        /// </summary>
        public DeviceList getDeviceList(string deviceListId)
        {
            DeviceList result = null;

            if (deviceLists != null)
            {
                lock (deviceListsLock)
                {
                    foreach (DeviceList device in deviceLists.Values)
                    {
                        if (device.getID() == deviceListId)
                        {
                            result = device;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Becomes true after the first successful fetch and stays true after unavailability,
        /// because neither handler clears the collections.
        /// </summary>
        public bool isTargetInfoAvailable()
        {
            return (devices != null || deviceLists != null);
        }

        /// <summary>
        /// Devices are searched before device lists, so if an ID occurs in both, the device name
        /// wins; for example ID "7" on a device "Desk" and a list "Team" yields "Desk". Returns
        /// null if neither contains the ID.
        /// </summary>
        public string getTargetName(string targetId)
        {
            string result = null;

            if (devices != null)
            {
                lock (devicesLock)
                {
                    foreach (Device device in devices.Values)
                    {
                        if (device.getID() == targetId)
                        {
                            result = device.getName();
                            break;
                        }
                    }
                }
            }

            // The device-list lock is taken only after the device lock is released, so the two
            // locks are never held together here.
            if (result == null)
            {
                if (deviceLists != null)
                {
                    lock (deviceListsLock)
                    {
                        foreach (DeviceList device in deviceLists.Values)
                        {
                            if (device.getID() == targetId)
                            {
                                result = device.getName();
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reverse of getTargetName: exact, case-sensitive name match, devices first, then device
        /// lists, null when unknown.
        /// </summary>
        public string getTargetId(string targetName)
        {
            string result = null;

            if (devices != null)
            {
                lock (devicesLock)
                {
                    foreach (Device device in devices.Values)
                    {
                        if (device.getName().Equals(targetName))
                        {
                            result = device.getID();
                            break;
                        }
                    }
                }
            }

            if (result == null)
            {
                if (deviceLists != null)
                {
                    lock (deviceListsLock)
                    {
                        foreach (DeviceList device in deviceLists.Values)
                        {
                            if (device.getName().Equals(targetName))
                            {
                                result = device.getID();
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        public void addTargetEventListener(TargetEventListener listener)
        {
            lock (targetEventListenerLock)
            {
                // Null and duplicate registrations are ignored, so each listener is notified at
                // most once per event.
                if (listener != null && !this.targetEventListeners.Contains(listener))
                {
                    log.info("Add Target event listener: " + listener.ToString());
                    this.targetEventListeners.Add(listener);

                    // A listener added after a preferred target is known would otherwise miss it
                    // until the next change, so the current value is replayed to it alone.
                    if (preferredTarget != null)
                    {
                        // The replay runs on a background thread, so a slow listener does not
                        // block the caller that registers it.
                        ThreadHelper.getInstance().runInBackground("TargetProvider.notifySingleTargetEventListener",
                                                                   new System.Threading.ParameterizedThreadStart(notifySingleTargetEventListener), listener);
                    }
                }
            }

        }

        /// <summary>
        /// Runs on the background thread scheduled by addTargetEventListener and reads
        /// preferredTarget when it runs, not when it was scheduled, so it passes whatever value is
        /// current then.
        /// </summary>
        private void notifySingleTargetEventListener(Object listener)
        {
            // Checked again because the field can be replaced between scheduling and running.
            if (preferredTarget != null)
            {
                TargetEventListener targetEventListener = listener as TargetEventListener;
                if (targetEventListener != null)
                {
                    log.info("Notify single Target event listener about the Preferred Target: '" + getTargetName(preferredTarget.getOutgoingTargetID()) + "'");
                    try
                    {
                        targetEventListener.onPreferredTargetChanged(preferredTarget);
                    }
                    catch (Exception ex)
                    {
                        log.error(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Removing a listener that was never added leaves the list unchanged.
        /// </summary>
        public void removeTargetEventListener(TargetEventListener listener)
        {
            if (listener != null)
            {
                lock (targetEventListenerLock)
                {
                    log.info("Remove Target event listener: " + listener.ToString());
                    this.targetEventListeners.Remove(listener);
                }
            }
        }

        /// <summary>
        /// Called after a fetch and on delegate PreferredTargetChanged events; it calls every
        /// registered listener in registration order.
        /// </summary>
        private void notifyTargetEventListenerOnPreferredTargetChanged(PreferredTarget preferredTarget)
        {
            // Holding the lock while iterating stops add or remove calls from other threads from
            // changing the list during the foreach, which would make the enumerator throw. Those
            // calls wait until notification ends.
            lock (targetEventListenerLock)
            {
                log.info("Notify single Target event listener about the Preferred Target changes: '" + getTargetName(preferredTarget.getOutgoingTargetID()) + "'");

                foreach (TargetEventListener listener in targetEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            // Each listener's exception is logged and swallowed, so one failing
                            // listener does not keep the rest from being told.
                            listener.onPreferredTargetChanged(preferredTarget);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the preferred-target notification: iterate under the lock and isolate
        /// each listener's exceptions. It receives the whole array from the delegate event.
        /// </summary>
        private void notifyTargetEventListenerOnDeviceAdded(Device[] devices)
        {
            lock (targetEventListenerLock)
            {
                log.info("Notify Target event listeners about added devices");

                foreach (TargetEventListener listener in targetEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onDeviceAdded(devices);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Listeners get the array exactly as the delegate sent it, after the cache has already
        /// been updated.
        /// </summary>
        private void notifyTargetEventListenerOnDeviceChanged(Device[] changedDevices)
        {
            lock (targetEventListenerLock)
            {
                log.info("Notify Target event listeners about changed devices");

                foreach (TargetEventListener listener in targetEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onDeviceChanged(changedDevices);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called after the cache entries are removed, so a listener looking these devices up
        /// through the provider no longer finds them.
        /// </summary>
        private void notifyTargetEventListenerOnDeviceDeleted(Device[] deletedDevices)
        {
            lock (targetEventListenerLock)
            {
                log.info("Notify Target event listeners about deleted devices");

                foreach (TargetEventListener listener in targetEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onDeviceDeleted(deletedDevices);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Device-list counterpart of the device notifications, with the same locking and exception
        /// isolation.
        /// </summary>
        private void notifyTargetEventListenerOnDeviceListAdded(DeviceList[] deviceLists)
        {
            lock (targetEventListenerLock)
            {
                log.info("Notify Target event listeners about added device lists");

                foreach (TargetEventListener listener in targetEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onDeviceListAdded(deviceLists);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        private void notifyTargetEventListenerOnDeviceListChanged(DeviceList[] changedDeviceLists)
        {
            lock (targetEventListenerLock)
            {
                log.info("Notify Target event listeners about changed device lists");

                foreach (TargetEventListener listener in targetEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onDeviceListChanged(changedDeviceLists);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        private void notifyTargetEventListenerOnDeviceListDeleted(DeviceList[] deletedDeviceLists)
        {
            lock (targetEventListenerLock)
            {
                log.info("Notify Target event listeners about deleted device lists");

                foreach (TargetEventListener listener in targetEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onDeviceListDeleted(deletedDeviceLists);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops the information fetch and set-target tasks if they exist. The task fields are not
        /// cleared here; their listeners do that when the stop is reported.
        /// </summary>
        private void stopTargetTasks()
        {
            log.info("Stop Target tasks");
            // Rebuilt from the current fields on every call, because the array made in the
            // constructor holds only the nulls present at that time.
            targetTasks = new Task[] { targetInfoTask, setTargetTask };
            foreach (Task task in targetTasks)
            {
                if (task != null)
                {
                    task.stop();
                }
            }
        }

        /// <summary>
        /// Lifecycle entry point: starts the first information fetch, whose success handler loads
        /// the caches and attaches the event adapter.
        /// </summary>
        public void onPridaLorAvailable()
        {
            if (!initialized)
            {
                initialized = true;

                log.info("PridaLorAvailable");

                try
                {
                    if (targetInfoTask == null)
                    {
                        targetInfoTask = new TargetInformationTask(targetInfoTaskListener);
                        targetInfoTask.run();
                    }
                }
                catch (Exception e)
                {
                    // Undoing the flag and clearing the task lets a later availability event retry
                    // the start.
                    initialized = false;
                    targetInfoTask = null;
                    log.error("Error while starting tasks {0}", e);
                }
            }
        }

        /// <summary>
        /// Stops running tasks and detaches the adapter so no further delegate events reach the
        /// cache. The cached devices, lists and preferred target are kept.
        /// </summary>
        public void onPridaLorUnavailable()
        {
            if (initialized)
            {
                initialized = false;

                log.info("PridaLorUnavailable");

                try
                {
                    stopTargetTasks();
                    if (targetDelegate != null)
                    {
                        targetDelegate.removeTargetEventListener(myTargetEventAdapter);
                        // Clearing the reference makes the next successful fetch fetch a delegate
                        // again and re-register the adapter.
                        targetDelegate = null;
                    }
                }
                catch (Exception e)
                {
                    initialized = false;
                    log.error("Error while exit task {0}", e);
                }
            }
        }

        public void onLimitedModeChangedStatus()
        {
            //do nothing, as long as no functionality here
        }

        /// <summary>
        /// Receives the outcome of a TargetInformationTask. Every outcome ends by resetting
        /// parent.targetInfoTask, which is what allows updateTargetInfo or the next availability
        /// event to start another fetch.
        /// </summary>
        private class TargetInfoTaskListener : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.TaskExecutionListener
        {
            private static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            private TargetProvider parent;

            public TargetInfoTaskListener(TargetProvider parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// The exception is not logged, only the fact of failure; the caches keep their
            /// previous contents.
            /// </summary>
            public void onExecutionFailed(Exception e)
            {
                log.error("Execution has failed");
                parent.targetInfoTask = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.warning("The task has been stopped after " + attempts + " attempts");
                parent.targetInfoTask = null;
            }

            /// <summary>
            /// Replaces the preferred target and both caches wholesale, attaches the event adapter
            /// if needed and then notifies listeners of the preferred target.
            /// </summary>
            public void onExecutionSucceeded(Object result)
            {
                try
                {
                    log.info("Target information successfully retrieved");
                    TargetInformationTaskData data = (TargetInformationTaskData)result;

                    // Updated before the caches, so a listener notified below sees the new value.
                    parent.preferredTarget = data.getPreferredTarget();

                    lock (parent.devicesLock)
                    {
                        // A new list is built rather than clearing the old one, so copies handed
                        // out by getDevices stay untouched; capacity is the incoming count.
                        parent.devices = new SortedList<String, Device>(data.getTargets().getDevices().Length);
                        foreach (Device device in data.getTargets().getDevices())
                        {
                            // The indexer inserts or overwrites, so duplicate names do not throw:
                            // two devices both named "Desk" leave one entry, the one that comes
                            // later.
                            parent.devices[device.getName()] = device;
                            log.info(device.ToString());
                        }
                    }

                    lock (parent.deviceListsLock)
                    {
                        parent.deviceLists = new SortedList<String, DeviceList>(data.getTargets().getDeviceLists().Length);
                        foreach (DeviceList deviceList in data.getTargets().getDeviceLists())
                        {
                            parent.deviceLists[deviceList.getName()] = deviceList;
                            log.info(deviceList.ToString());
                        }
                    }

                    // Registered only once, and only after both caches are non-null, so the
                    // adapter's event handlers can rely on devices and deviceLists existing.
                    if (parent.targetDelegate == null)
                    {
                        parent.targetDelegate = TargetDelegateFactory.getInstance();
                        parent.targetDelegate.addTargetEventListener(parent.myTargetEventAdapter);
                    }

                    // Any exception in the steps above skips this notification, but the catch
                    // keeps it from reaching the task.
                    parent.notifyTargetEventListenerOnPreferredTargetChanged(parent.preferredTarget);
                }
                catch (Exception e)
                {
                    log.error("Exception after target execution {0}", e);
                }
                // Placed after the try/catch so the field is cleared even when processing the
                // result throws.
                parent.targetInfoTask = null;
            }
        }

        /// <summary>
        /// Receives the outcome of a SetTargetTask and only logs it and clears
        /// parent.setTargetTask. Each callback takes setTargetTaskLock, so it does not race with
        /// setPreferredTarget stopping the task.
        /// </summary>
        private class SetTargetTaskListener : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.TaskExecutionListener
        {
            private static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            private TargetProvider parent;

            public SetTargetTaskListener(TargetProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                lock (parent.setTargetTaskLock)
                {
                    log.error("Execution has failed");
                    parent.setTargetTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.setTargetTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts + " attempts");
                    parent.setTargetTask = null;
                }
            }

            /// <summary>
            /// The result is cast to PreferredTarget and logged; the cached preferredTarget is not
            /// updated from it.
            /// </summary>
            public void onExecutionSucceeded(Object result)
            {
                lock (parent.setTargetTaskLock)
                {
                    PreferredTarget target = (PreferredTarget)result;
                    log.info("The preferred target has been set to " + target.ToString());
                    parent.setTargetTask = null;
                }
            }
        }

        /// <summary>
        /// Applies incremental delegate events to the caches under the matching lock, then forwards
        /// the same arrays to the listeners. Each handler catches its own exceptions, so a failure
        /// in any item stops the rest of that batch and skips the listener notification.
        /// </summary>
        private class MyTargetEventAdapter : TargetEventAdapter
        {
            private static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            private TargetProvider parent;

            public MyTargetEventAdapter(TargetProvider parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Added devices are stored under their names, replacing any entry with the same name.
            /// </summary>
            public override void onDeviceAdded(Device[] devices)
            {
                log.info("DeviceAdded event received");

                try
                {
                    lock (parent.devicesLock)
                    {
                        foreach (Device device in devices)
                        {
                            parent.devices[device.getName()] = device;
                            log.info(device.ToString());
                        }
                    }

                    parent.notifyTargetEventListenerOnDeviceAdded(devices);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }

            /// <summary>
            /// Looks up the stored entry by ID because the name, which is the key, may have
            /// changed. For example, ID "7" renamed from "Desk" to "Office" removes key "Desk" and
            /// adds key "Office". A device whose ID is unknown is simply added.
            /// </summary>
            public override void onDeviceChanged(Device[] changedDevices)
            {
                log.info("DeviceChanged event received");

                try
                {
                    lock (parent.devicesLock)
                    {
                        foreach (Device changedDevice in changedDevices)
                        {
                            Device foundDevice = null;
                            foreach (Device device in parent.devices.Values)
                            {
                                if (device.getID() == changedDevice.getID())
                                {
                                    foundDevice = device;
                                    break;
                                }
                            }
                            if (foundDevice != null)
                            {
                                // Removing by the old name first keeps a renamed device from
                                // remaining in the list under both names.
                                parent.devices.Remove(foundDevice.getName());
                            }

                            parent.devices[changedDevice.getName()] = changedDevice;
                            log.info(changedDevice.ToString());
                        }
                    }

                    parent.notifyTargetEventListenerOnDeviceChanged(changedDevices);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }

            /// <summary>
            /// Removes each deleted device by name. When the event carries no name, the name is
            /// recovered from the cache by ID.
            /// </summary>
            public override void onDeviceDeleted(Device[] deletedDevices)
            {
                log.info("DeviceDeleted event received");

                try
                {
                    lock (parent.devicesLock)
                    {
                        foreach (Device deletedDevice in deletedDevices)
                        {
                            string deletedDeviceName = deletedDevice.getName();
                            if (string.IsNullOrEmpty(deletedDeviceName))
                            {
                                // getDevice takes devicesLock again on the same thread, which is
                                // allowed because C# lock is reentrant.
                                deletedDeviceName = parent.getDevice(deletedDevice.getID()).getName();
                            }

                            parent.devices.Remove(deletedDeviceName);
                            log.info(deletedDevice.ToString());
                        }
                    }

                    parent.notifyTargetEventListenerOnDeviceDeleted(deletedDevices);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }

            /// <summary>
            /// Device-list counterpart of onDeviceAdded: insert or overwrite by name under
            /// deviceListsLock.
            /// </summary>
            public override void onDeviceListAdded(DeviceList[] deviceLists)
            {
                log.info("DeviceListAdded event received");

                try
                {
                    lock (parent.deviceListsLock)
                    {
                        foreach (DeviceList deviceList in deviceLists)
                        {
                            parent.deviceLists[deviceList.getName()] = deviceList;
                            log.info(deviceList.ToString());
                        }
                    }

                    parent.notifyTargetEventListenerOnDeviceListAdded(deviceLists);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }

            /// <summary>
            /// Same ID-based rename handling as onDeviceChanged, applied to the device-list cache.
            /// </summary>
            public override void onDeviceListChanged(DeviceList[] changedDeviceLists)
            {
                log.info("DeviceListChanged event received");

                try
                {
                    lock (parent.deviceListsLock)
                    {
                        foreach (DeviceList changedDeviceList in changedDeviceLists)
                        {
                            DeviceList foundDeviceList = null;
                            foreach (DeviceList deviceList in parent.deviceLists.Values)
                            {
                                if (deviceList.getID() == changedDeviceList.getID())
                                {
                                    foundDeviceList = deviceList;
                                    break;
                                }
                            }
                            if (foundDeviceList != null)
                            {
                                parent.deviceLists.Remove(foundDeviceList.getName());
                            }

                            parent.deviceLists[changedDeviceList.getName()] = changedDeviceList;
                            log.info(changedDeviceList.ToString());
                        }
                    }

                    parent.notifyTargetEventListenerOnDeviceListChanged(changedDeviceLists);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }

            /// <summary>
            /// Same name recovery as onDeviceDeleted; getDeviceList re-enters deviceListsLock on
            /// this thread.
            /// </summary>
            public override void onDeviceListDeleted(DeviceList[] deletedDeviceLists)
            {
                log.info("DeviceListDeleted event received");

                try
                {
                    lock (parent.deviceListsLock)
                    {
                        foreach (DeviceList deletedDeviceList in deletedDeviceLists)
                        {
                            string deletedDeviceListName = deletedDeviceList.getName();
                            if (string.IsNullOrEmpty(deletedDeviceListName))
                            {
                                deletedDeviceListName = parent.getDeviceList(deletedDeviceList.getID()).getName();
                            }

                            parent.deviceLists.Remove(deletedDeviceListName);
                            log.info(deletedDeviceList.ToString());
                        }
                    }

                    parent.notifyTargetEventListenerOnDeviceListDeleted(deletedDeviceLists);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }

            /// <summary>
            /// Stores the new preferred target before notifying, so listeners and
            /// getPreferredTarget agree on the current value.
            /// </summary>
            public override void onPreferredTargetChanged(PreferredTarget preferredTarget)
            {
                log.info("PreferredTargetChanged event received");

                try
                {
                    parent.preferredTarget = preferredTarget;
                    parent.notifyTargetEventListenerOnPreferredTargetChanged(preferredTarget);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }
        }
    }
}
