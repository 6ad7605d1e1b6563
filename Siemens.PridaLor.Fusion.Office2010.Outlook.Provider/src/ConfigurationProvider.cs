/*
 * Keeps one shared count of unheard voicemails, passes it to registered call-control listeners,
 * and runs a task that shows the audio scheme window. start creates the nested task listeners and
 * registers the provider with the lifecycle manager. From then on the lifecycle callbacks drive
 * the work: onPridaLorAvailable launches a voicemail information task and onPridaLorUnavailable
 * stops the outstanding tasks. When a task finishes, its nested listener stores the result in the
 * provider and clears the task field, so another task can be started. Listener registration,
 * removal and broadcasting all serialize on one lock, and each new listener is sent the current
 * count on a background thread.
 */
using System;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System.Collections.Generic;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    public class ConfigurationProvider : IProvider, IPridaLorLifecycleEventListener
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// The only instance, created during type initialization; the constructor is private, so
        /// every caller of getInstance shares the same listeners, tasks and count.
        /// </summary>
        private static readonly ConfigurationProvider INSTANCE = new ConfigurationProvider();

        private object voicemailInfoTaskLock = new object();
        /// <summary>
        /// Taken by showAudioSchemeWindow when it stops the previous window task and by the window
        /// task listener when it clears the field.
        /// </summary>
        private object showAudioSchemeWindowTaskLock = new object();
        /// <summary>
        /// Guards callControlEventListeners and the count written by the call-control adapter; add,
        /// remove and broadcast all take it, so another thread cannot change the list while it is
        /// being iterated.
        /// </summary>
        private object callControlEventListenerLock = new object();

        /// <summary>
        /// Non-null exactly while the provider is started; start and stop use it as their flag, so
        /// repeated calls to either do nothing.
        /// </summary>
        private PridaLorLifecycleManager lifecycleManager;
        /// <summary>
        /// Set by onPridaLorAvailable and cleared by onPridaLorUnavailable, so each transition acts
        /// once even if the same event repeats.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Obtained from its factory the first time voicemail information arrives, then kept.
        /// </summary>
        private ConfigurationDelegate configurationDelegate;

        /// <summary>
        /// Non-null while a voicemail fetch is outstanding; a fetch starts only when this is null,
        /// and the task listener resets it on success, failure or stop.
        /// </summary>
        private VoiceMailInformationTask voicemailInfoTask;
        private ShowAudioSchemeWindowTask showAudioSchemeWindowTask;

        /// <summary>
        /// Last known count; 0 until the first fetch succeeds or the adapter reports a value.
        /// </summary>
        private int numberOfUnheardVoicemails;
        /// <summary>
        /// Array of task references; it is refilled from the current task fields just before
        /// stopping.
        /// </summary>
        private Task[] configurationTasks;

        private VoicemailInfoTaskListener voicemailInfoTaskListener;
        private ShowAudioSchemeWindowTaskListener showAudioSchemeWindowTaskListener;
        private MyCallControlEventAdapter myCallControlEventAdapter;
        private List<CallControlEventListener> callControlEventListeners;

        private ConfigurationProvider()
        {
            // Both task fields are still null at this point, so the array starts as two nulls
            // until stopConfigurationTasks rebuilds it.
            this.configurationTasks = new Task[] { voicemailInfoTask, showAudioSchemeWindowTask };
            this.callControlEventListeners = new List<CallControlEventListener>();
        }

        public static ConfigurationProvider getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        ///      Start Providing Configuration Information
        /// </summary>
        public void start()
        {
            log.info("Start Configuration Provider", new object[0]);
            // Only the first start after construction or after stop creates listeners and
            // registers; a second start while running does nothing. start must run before any task
            // is created, because tasks receive these listener fields, which are null until here.
            if (lifecycleManager == null)
            {
                voicemailInfoTaskListener = new VoicemailInfoTaskListener(this);
                showAudioSchemeWindowTaskListener = new ShowAudioSchemeWindowTaskListener(this);
                myCallControlEventAdapter = new MyCallControlEventAdapter(this);
                this.lifecycleManager = PridaLorLifecycleManager.getInstance();
                this.lifecycleManager.addLifecycleEventListener(this);
            }
        }

        /// <summary>
        ///      Stop Providing Configuration Information
        /// </summary>
        public void stop()
        {
            log.info("Stop Voicemail Provider", new object[0]);
            // Unregisters and drops the listeners; running tasks and the initialized flag are left
            // as they are.
            if (lifecycleManager != null)
            {
                this.lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;
                voicemailInfoTaskListener = null;
                showAudioSchemeWindowTaskListener = null;
                myCallControlEventAdapter = null;
            }
        }

        /// <summary>
        ///     Update Voicemail Info
        /// </summary>
        public void updateVoicemailInfo()
        {
            log.info("Update Voicemail Info", new object[0]);
            try
            {
                // At most one fetch at a time: while a task is outstanding, further requests are
                // ignored until the task listener clears the field. Errors are logged and not
                // rethrown to the caller.
                if (voicemailInfoTask == null)
                {
                    voicemailInfoTask = new VoiceMailInformationTask(voicemailInfoTaskListener);
                    voicemailInfoTask.run();
                }
            }
            catch (Exception e)
            {
                log.error("Error while starting tasks {0}", new object[] { e });
            }
        }

        /// <summary>
        ///     Show Audio Scheme Window
        /// </summary>
        public void showAudioSchemeWindow()
        {
            log.info("Show Audio Scheme Window", new object[0]);
            try
            {
                // A window task that is still running is stopped before a new one replaces it. The
                // lock matches the one the task listener takes when it clears the field.
                lock (showAudioSchemeWindowTaskLock)
                {
                    if (showAudioSchemeWindowTask != null)
                        showAudioSchemeWindowTask.stop();
                }
                showAudioSchemeWindowTask = new ShowAudioSchemeWindowTask(showAudioSchemeWindowTaskListener);
                showAudioSchemeWindowTask.run();
            }
            catch (Exception e)
            {
                log.error("Exception while showing the voicemail window {0}", new object[] { e });
                // Clearing the field means the next call does not try to stop a task that failed
                // to run.
                showAudioSchemeWindowTask = null;
            }
        }

        /// <summary>
        ///     Returns the number of unheard Voicemail Messages.
        /// </summary>
        /// <returns>Returns the number of unheard Voicemail Messages.</returns>
        public int getNumberOfUnheardVoicemails()
        {
            // Returns the cached value without fetching; updateVoicemailInfo refreshes it.
            return numberOfUnheardVoicemails;
        }

        /// <summary>
        ///     Add a Call Control Event Listener
        /// </summary>
        /// <param name="listener">Call Control Event Listener</param>
        public void addCallControlEventListener(CallControlEventListener listener)
        {
            lock (callControlEventListenerLock)
            {
                // Nulls and listeners already in the list (by Equals) are ignored, so each
                // listener is stored once.
                if (listener != null && !callControlEventListeners.Contains(listener))
                {
                    log.info("Add Call Control event listener: " + listener.ToString(), new object[0]);
                    callControlEventListeners.Add(listener);
                    // The new listener gets the current count at once on a background thread, so
                    // it need not wait for the next change and the caller is not blocked by its
                    // callback.
                    ThreadHelper.getInstance().runInBackground(
                        "ConfigurationProvider.notifySingleVoicemailEventListener",
                        notifySingleCallControlEventListener, listener);
                }
            }
        }

        /// <summary>
        ///     Notification of the number of unheard Voicemails (in a separate thread).
        /// </summary>
        /// <param name="listener">Call Control Event Listener</param>
        private void notifySingleCallControlEventListener(object listener)
        {
            // Any object that is not a CallControlEventListener is ignored. The count read here is
            // the value current when the background thread runs, not when the listener was added.
            if (listener is CallControlEventListener singleListener)
            {
                log.info("Notify single Call Control event listener about the number of unheard voicemails: " + numberOfUnheardVoicemails.ToString(), new object[0]);
                try
                {
                    singleListener.onNumberOfUnhearedVoiceMailsChanged(numberOfUnheardVoicemails);
                }
                catch (Exception e)
                {
                    // A failing listener is only logged, so its exception does not escape the
                    // background thread.
                    log.error(e.Message, new object[0]);
                }
            }
        }

        /// <summary>
        ///     Remove a Call Control Event Listener
        /// </summary>
        /// <param name="listener">Call Control Event Listener</param>
        public void removeCallControlEventListener(CallControlEventListener listener)
        {
            if (listener != null)
            {
                lock (callControlEventListenerLock)
                {
                    log.info("Remove Call Control event listener: " + listener.ToString(), new object[0]);
                    // Removing a listener that is not in the list leaves the list unchanged.
                    callControlEventListeners.Remove(listener);
                }
            }
        }

        /// <summary>
        ///     Notification when number of unheard Voicemails changed
        /// </summary>
        private void notifyCallControlEventListener(int numberOfUnheardVoicemails)
        {
            // The lock is held for the whole loop, so add and remove calls from other threads wait
            // until every listener has been called, and a slow listener delays them.
            lock (callControlEventListenerLock)
            {
                // The log shows the field, while the listeners receive the argument; both callers
                // set the field to that value just before calling.
                log.info("Notify Call Control event listeners about number of unheard Voicemails: " + this.numberOfUnheardVoicemails.ToString(), new object[0]);
                foreach (CallControlEventListener listener in callControlEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            // Each listener is called in its own try, so one that throws does not
                            // keep the rest from being notified.
                            listener.onNumberOfUnhearedVoiceMailsChanged(numberOfUnheardVoicemails);
                        }
                        catch (Exception exception)
                        {
                            log.error(exception.Message, new object[0]);
                        }
                    }
                }
            }
        }

        private void stopConfigurationTasks()
        {
            log.info("Stop configuration tasks", new object[0]);
            // Rebuilt from the current fields, so the tasks stopped are the ones running now; null
            // entries are skipped.
            this.configurationTasks = new Task[] { voicemailInfoTask, showAudioSchemeWindowTask };
            foreach (Task task in this.configurationTasks)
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
            // the field are reset so the next availability event tries again.
            if (!initialized)
            {
                initialized = true;

                log.debug("PridaLorAvailable", new object[0]);
                try
                {
                    // start only if not already started
                    if (voicemailInfoTask == null)
                    {
                        voicemailInfoTask = new VoiceMailInformationTask(voicemailInfoTaskListener);
                        voicemailInfoTask.run();
                    }
                }
                catch (Exception e)
                {
                    initialized = false;
                    voicemailInfoTask = null;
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
            // The flag is cleared before stopping, so a later onPridaLorAvailable starts a new
            // fetch even if stopping throws.
            if (initialized)
            {
                initialized = false;
                log.info("PridaLorUnavailable", new object[0]);
                try
                {
                    stopConfigurationTasks();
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
        /// Receives the outcome of a voicemail information task; every outcome clears
        /// parent.voicemailInfoTask so that a new fetch can be started.
        /// </summary>
        private class VoicemailInfoTaskListener : TaskExecutionListener
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private ConfigurationProvider parent;

            public VoicemailInfoTaskListener(ConfigurationProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                log.error("Execution has failed", new object[0]);
                parent.voicemailInfoTask = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.warning("The task has been stopped after " + attempts.ToString() + " attempts", new object[0]);
                parent.voicemailInfoTask = null;
            }

            public void onExecutionSucceeded(object result)
            {
                try
                {
                    log.info("Configuration information successfully retrieved", new object[0]);
                    // A result of another type throws InvalidCastException, and a null result
                    // fails on the next call; both land in the catch below and leave the count
                    // unchanged.
                    VoiceMailInformationTaskData voicemailInformation = (VoiceMailInformationTaskData)result;
                    parent.numberOfUnheardVoicemails = voicemailInformation.getNumberOfUnheardVoiceMails();

                    if (parent.configurationDelegate == null)
                    {
                        parent.configurationDelegate = ConfigurationDelegateFactory.getInstance();
                    }
                    // Listeners receive the new count on the thread that delivers this callback.
                    parent.notifyCallControlEventListener(parent.numberOfUnheardVoicemails);
                }
                catch (Exception exception)
                {
                    log.error("Exception after voicemail info task execution {0}", new object[] { exception });
                }
                // Placed outside the try so the task slot is freed even when handling the result
                // threw.
                parent.voicemailInfoTask = null;
            }
        }

        /// <summary>
        /// Clears parent.showAudioSchemeWindowTask under the lock that showAudioSchemeWindow uses,
        /// whatever the outcome.
        /// </summary>
        private class ShowAudioSchemeWindowTaskListener : TaskExecutionListener
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private ConfigurationProvider parent;

            public ShowAudioSchemeWindowTaskListener(ConfigurationProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                lock (parent.showAudioSchemeWindowTaskLock)
                {
                    log.error("Execution has failed", new object[0]);
                    parent.showAudioSchemeWindowTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.showAudioSchemeWindowTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts.ToString() + " attempts", new object[0]);
                    parent.showAudioSchemeWindowTask = null;
                }
            }

            public void onExecutionSucceeded(object result)
            {
                lock (parent.showAudioSchemeWindowTaskLock)
                {
                    log.warning("The task has succeeded", new object[0]);
                    parent.showAudioSchemeWindowTask = null;
                }
            }
        }

        /// <summary>
        /// Handles pushed count changes: the count is written under the listener lock, the lock is
        /// released, and then the broadcast takes the lock again to pass the same value to every
        /// listener.
        /// </summary>
        private class MyCallControlEventAdapter : CallControlEventAdapter
        {
            private static readonly LogDispatcher log = LogDispatcher.Instance;
            private ConfigurationProvider parent;

            public MyCallControlEventAdapter(ConfigurationProvider parent)
            {
                this.parent = parent;
            }

            public override void onNumberOfUnhearedVoiceMailsChanged(int numberOfUnheardVoiceMails)
            {
                try
                {
                    lock (parent.callControlEventListenerLock)
                    {
                        parent.numberOfUnheardVoicemails = numberOfUnheardVoiceMails;
                    }
                    parent.notifyCallControlEventListener(numberOfUnheardVoiceMails);
                }
                catch (Exception exception)
                {
                    log.error("Unexpected exception {0}", new object[] { exception });
                }
            }
        }
    }
}
