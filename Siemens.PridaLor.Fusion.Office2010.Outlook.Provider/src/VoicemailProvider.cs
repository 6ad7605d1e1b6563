/*
 * Keeps a cached count of unheard voicemails and passes it on to registered call control
 * listeners, and opens the voicemail window on request. start subscribes the singleton to
 * lifecycle events and must run first, because it creates the task listeners and the adapter that
 * later steps hand out. On availability, a VoiceMailInformationTask fetches the count. Its first
 * success also registers the adapter with the call control delegate, which then pushes live count
 * changes. On unavailability, the running tasks are stopped and the adapter is detached. Each
 * task's listener clears that task's field when the task ends, so a new task can be started.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
	public class VoicemailProvider : IProvider, IPridaLorLifecycleEventListener
	{
		/// <summary>
		/// Built eagerly. The constructor is private, so getInstance always returns this one
		/// object.
		/// </summary>
		private static readonly VoicemailProvider INSTANCE = new VoicemailProvider();

        private static readonly LogDispatcher log = LogDispatcher.Instance;

        private PridaLorLifecycleManager lifecycleManager;

        /// <summary>
        /// Lets onPridaLorAvailable act only once per availability cycle. onPridaLorUnavailable
        /// resets it, and so does a failed start of the info task, so the next event can try again.
        /// </summary>
        private bool initialized;

        private object voicemailInfoTaskLock = new object();

        /// <summary>
        /// Guards showVoicemailWindowTask between showVoicemailWindow stopping the old task and the
        /// listener callbacks that clear the field.
        /// </summary>
        private object showVoicemailWindowTaskLock = new object();

        /// <summary>
        /// Guards callControlEventListeners. The adapter also takes it when it writes
        /// numberOfUnheardVoicemails.
        /// </summary>
        private object callControlEventListenerLock = new object();

        /// <summary>
        /// Null until the first successful info fetch, and null again after unavailability. While
        /// it is set, myCallControlEventAdapter is registered with it.
        /// </summary>
        private CallControlDelegate callControlDelegate;

        private VoiceMailInformationTask voicemailInfoTask;
        private ShowVoicemailWindowTask showVoicemailWindowTask;

        /// <summary>
        /// Stays 0 until the first successful fetch. After that it is updated by the info task
        /// listener and by live adapter events.
        /// </summary>
        private int numberOfUnheardVoicemails;

        private Task[] voicemailTasks;

        private VoicemailInfoTaskListener voicemailInfoTaskListener;
        private ShowVoicemailWindowTaskListener showVoicemailWindowTaskListener;
        private MyCallControlEventAdapter myCallControlEventAdapter;

        /// <summary>
        /// Holds no nulls and no duplicates, as addCallControlEventListener checks both.
        /// </summary>
        private List<CallControlEventListener> callControlEventListeners;

        private VoicemailProvider()
        {
            // Both task fields are still null here. stopVoicemailTasks rebuilds this array from
            // the current fields before it uses it.
            voicemailTasks = new Task[] { voicemailInfoTask, showVoicemailWindowTask };
            callControlEventListeners = new List<CallControlEventListener>();
        }

        public static VoicemailProvider getInstance()
        {
            return INSTANCE;
        }

        #region IProvider
        /// <summary>
        /// Start this provider.
        /// </summary>
        public void start()
        {
            log.info("Start Voicemail Provider");

            // A second start while already started does nothing, because lifecycleManager is then
            // non-null. After stop, start creates fresh listener objects.
            if (lifecycleManager == null)
            {
                // The listeners are created before subscribing to lifecycle events.
                // onPridaLorAvailable passes voicemailInfoTaskListener to the task and must never
                // see it as null.
                voicemailInfoTaskListener = new VoicemailInfoTaskListener(this);
                showVoicemailWindowTaskListener = new ShowVoicemailWindowTaskListener(this);
                myCallControlEventAdapter = new MyCallControlEventAdapter(this);

                lifecycleManager = PridaLorLifecycleManager.getInstance();
                lifecycleManager.addLifecycleEventListener(this);
            }
        }

        /// <summary>
        /// Stop this provider.
        /// </summary>
        public void stop()
        {
            log.info("Stop Voicemail Provider");

            // Only the lifecycle subscription and the listener objects are dropped here. Running
            // tasks and the adapter registration are handled in onPridaLorUnavailable.
            if (lifecycleManager != null)
            {
                lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;

                voicemailInfoTaskListener = null;
                showVoicemailWindowTaskListener = null;
                myCallControlEventAdapter = null;
            }
        }
        #endregion IProvider

        public void updateVoicemailInfo()
        {
            log.info("Update Voicemail Info");

            try
            {
                // No second fetch starts while one is running. The field becomes null again when
                // the task listener reports success, failure or stop.
                if (voicemailInfoTask == null)
                {
                    voicemailInfoTask = new VoiceMailInformationTask(voicemailInfoTaskListener);
                    voicemailInfoTask.run();
                }
            }
            catch (Exception e)
            {
                log.error("Error while starting tasks {0}", e);
            }
        }

        public void showVoicemailWindow()
        {
            log.info("Show Voicemail Window");

            try
            {
                // The previous window task is stopped, so only the newest request remains active.
                // Its listener callbacks take the same lock to clear the field.
                lock (showVoicemailWindowTaskLock)
                {
                    if (showVoicemailWindowTask != null)
                    {
                        showVoicemailWindowTask.stop();
                    }
                }

                showVoicemailWindowTask = new ShowVoicemailWindowTask(showVoicemailWindowTaskListener);
                showVoicemailWindowTask.run();
            }
            catch (Exception e)
            {
                log.error("Exception while showing the voicemail window {0}", e);

                // Clears the field, so the next call does not try to stop a task that failed to
                // start.
                showVoicemailWindowTask = null;
            }
        }

        /// <summary>
        /// Read without a lock. It returns 0 until a fetch has succeeded.
        /// </summary>
        public int getNumberOfUnheardVoicemails()
        {
            return numberOfUnheardVoicemails;
        }

        public void addCallControlEventListener(CallControlEventListener listener)
        {
            lock (callControlEventListenerLock)
            {
                // Null and already-registered listeners are ignored. Contains compares with the
                // listener's Equals.
                if (listener != null && !callControlEventListeners.Contains(listener))
                {
                    log.info("Add Call Control event listener: " + listener.ToString());
                    callControlEventListeners.Add(listener);

                    // Hands the new listener to ThreadHelper together with
                    // notifySingleCallControlEventListener as the start delegate, so the listener
                    // receives the current count without waiting for the next change.
                    ThreadHelper.getInstance().runInBackground("VoicemailProvider.notifySingleVoicemailEventListener", 
                                                                new ParameterizedThreadStart(notifySingleCallControlEventListener), listener);
                }
            }
        }

        private void notifySingleCallControlEventListener(object listener)
        {
            // The listener arrives as object because of ParameterizedThreadStart. Anything that is
            // not a CallControlEventListener is skipped.
            CallControlEventListener singleListener = listener as CallControlEventListener;
            if (singleListener != null)
            {
                log.info("Notify single Call Control event listener about the number of unheard voicemails: " + numberOfUnheardVoicemails);
                try
                {
                    singleListener.onNumberOfUnhearedVoiceMailsChanged(numberOfUnheardVoicemails);
                }
                catch (Exception e)
                {
                    log.error(e.Message);
                }
            }
        }

        /// <summary>
        /// Removing a listener that is not in the list is a no-op, because List.Remove just returns
        /// false.
        /// </summary>
        public void removeCallControlEventListener(CallControlEventListener listener)
        {
            if (listener != null)
            {
                lock (callControlEventListenerLock)
                {
                    log.info("Remove Call Control event listener: " + listener.ToString());
                    callControlEventListeners.Remove(listener);
                }
            }
        }

        /// <summary>
        /// The parameter shadows the field. The log line shows the field, while listeners receive
        /// the parameter. A listener that throws is logged, and the loop goes on to the rest.
        /// </summary>
        private void notifyCallControlEventListener(int numberOfUnheardVoicemails)
        {
            lock (callControlEventListenerLock)
            {
                log.info("Notify Call Control event listeners about number of unheard Voicemails: " + this.numberOfUnheardVoicemails);
                foreach (CallControlEventListener listener in callControlEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onNumberOfUnhearedVoiceMailsChanged(numberOfUnheardVoicemails);
                        }
                        catch (Exception e)
                        {
                            log.error(e.Message);
                        }
                    }
                }
            }
        }

        private void stopVoicemailTasks()
        {
            log.info("Stop Voicemail tasks");

            // Takes a fresh snapshot of both task fields, so tasks started since construction are
            // included. Null entries are skipped.
            voicemailTasks = new Task[] { voicemailInfoTask, showVoicemailWindowTask };
            foreach (Task task in voicemailTasks)
            {
                if (task != null)
                {
                    task.stop();
                }
            }
        }

        #region IPridaLorLifecycleEventListener
        public void onPridaLorAvailable()
        {
            // Example: the events available, available, unavailable, available start the info task
            // twice, once for each event that finds initialized false.
            if (!initialized)
            {
                initialized = true;
                log.debug("PridaLorAvailable");

                try
                {
                    if (voicemailInfoTask == null)
                    {
                        // Uses the listener created in start, which is why start must come before
                        // this event.
                        voicemailInfoTask = new VoiceMailInformationTask(voicemailInfoTaskListener);
                        voicemailInfoTask.run();
                    }
                }
                catch (Exception e)
                {
                    initialized = false;
                    voicemailInfoTask = null;
                    log.error("Error while starting tasks {0}", e);
                }
            }
        }

        public void onPridaLorUnavailable()
        {
            if (initialized)
            {
                initialized = false;
                log.info("PridaLorUnavailable");

                try
                {
                    stopVoicemailTasks();

                    // Detaching the adapter stops live count updates. Because the field becomes
                    // null, the next successful fetch registers the adapter again.
                    if (callControlDelegate != null)
                    {
                        callControlDelegate.removeCallControlEventListener(myCallControlEventAdapter);
                        callControlDelegate = null;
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
           // nop
        }
        #endregion IPridaLorLifecycleEventListener


        #region Internal classes
        /// <summary>
        /// Every outcome of the info task ends by clearing voicemailInfoTask, which allows the next
        /// fetch.
        /// </summary>
        private class VoicemailInfoTaskListener : TaskExecutionListener
        {
            private VoicemailProvider parent;

            public VoicemailInfoTaskListener(VoicemailProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                log.error("Execution has failed");

                // Clearing the field lets updateVoicemailInfo and onPridaLorAvailable start a new
                // fetch.
                parent.voicemailInfoTask = null;
            }

            public void onExecutionStopped(int attempts)
            {
                log.warning("The task has been stopped after " + attempts + " attempts");

                parent.voicemailInfoTask = null;
            }

            public void onExecutionSucceeded(object result)
            {
                try
                {
                    log.info("Voicemail information successfully retrieved");

                    // If result is not VoiceMailInformationTaskData, the cast throws, and the
                    // catch below logs it.
                    VoiceMailInformationTaskData data = (VoiceMailInformationTaskData)result;
                    parent.numberOfUnheardVoicemails = data.getNumberOfUnheardVoiceMails();

                    // Only the first success after a start or after unavailability registers the
                    // adapter for live updates. Later successes only refresh the count.
                    if (parent.callControlDelegate == null)
                    {
                        parent.callControlDelegate = CallControlDelegateFactory.getInstance();
                        parent.callControlDelegate.addCallControlEventListener(parent.myCallControlEventAdapter);
                    }

                    parent.notifyCallControlEventListener(parent.numberOfUnheardVoicemails);
                }
                catch (Exception e)
                {
                    log.error("Exception after voicemail info task execution {0}", e);
                }

                // Placed after the try/catch, so the field is cleared even when processing the
                // result throws.
                parent.voicemailInfoTask = null;
            }
        }

        /// <summary>
        /// Each outcome clears showVoicemailWindowTask under the shared lock, so
        /// showVoicemailWindow will not stop a task that has already finished.
        /// </summary>
        private class ShowVoicemailWindowTaskListener : TaskExecutionListener
        {
            private VoicemailProvider parent;

            public ShowVoicemailWindowTaskListener(VoicemailProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                lock (parent.showVoicemailWindowTaskLock)
                {
                    log.error("Execution has failed");

                    parent.showVoicemailWindowTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.showVoicemailWindowTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts + " attempts");

                    parent.showVoicemailWindowTask = null;
                }
            }

            public void onExecutionSucceeded(object result)
            {
                lock (parent.showVoicemailWindowTaskLock)
                {
                    log.warning("The task has succeeded");

                    parent.showVoicemailWindowTask = null;
                }
            }
        }

        /// <summary>
        /// Receives live count changes from the call control delegate once the first successful
        /// fetch has registered it.
        /// </summary>
        private class MyCallControlEventAdapter : CallControlEventAdapter
        {
            private VoicemailProvider parent;

            public MyCallControlEventAdapter(VoicemailProvider parent)
            {
                this.parent = parent;
            }

            public override void onNumberOfUnhearedVoiceMailsChanged(int numberOfUnheardVoiceMails)
            {
                try
                {
                    lock (parent.callControlEventListenerLock)
                    {
                        // The count is written under the listener lock. That lock is released
                        // before notifyCallControlEventListener takes it again to tell each
                        // listener the new value.
                        parent.numberOfUnheardVoicemails = numberOfUnheardVoiceMails;
                    }

                    parent.notifyCallControlEventListener(numberOfUnheardVoiceMails);
                }
                catch (Exception e)
                {
                    log.error("Unexpected exception {0}", e);
                }
            }

        }

        #endregion Internal classes

    }
}
