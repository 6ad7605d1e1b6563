/*
 * Runs the task that shows the create ad hoc conference window for a set of participants, through
 * one shared instance reached by getInstance. Each request stops the task still held in
 * showCreateAdHocConferenceWindowTask before replacing it. The nested listener clears that field
 * under the same lock when the task fails, stops or succeeds. start registers the instance with
 * the lifecycle manager and stop removes it. The configuration is read at construction and read
 * again whenever a configuration change is reported.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
    using Siemens.NorsaRio.Sdk.Osc.Tasks;
    using System;

    public class AdHocConferenceProvider : IProvider, ConfigurationChangedListener, IPridaLorLifecycleEventListener
    {
        /// <summary>
        /// Created eagerly when the class is first used; the private constructor leaves getInstance
        /// as the only way to reach it.
        /// </summary>
        private static readonly AdHocConferenceProvider INSTANCE = new AdHocConferenceProvider();
        protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

        private PridaLorLifecycleManager lifecycleManager;
        private ShowCreateAdHocConferenceWindowTask showCreateAdHocConferenceWindowTask;
        private ShowCreateAdHocConferenceWindowTaskListener showCreateAdHocConferenceWindowTaskListener;
        /// <summary>
        /// Shared by showCreateAdHocConferenceWindow and every listener callback when they stop or
        /// clear the current task, so those steps do not interleave.
        /// </summary>
        private object showCreateAdHocConferenceWindowTaskLock = new object();
        protected IConfiguration theConfiguration;

        /// <summary>
        /// Receives the end of each window task. Whatever the outcome, it logs it and drops the
        /// finished task, so the next request has nothing left to stop.
        /// </summary>
        private class ShowCreateAdHocConferenceWindowTaskListener : Siemens.NorsaRio.Sdk.Osc.Common.Scheduling.TaskExecutionListener
        {
            private AdHocConferenceProvider parent;
            protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

            public ShowCreateAdHocConferenceWindowTaskListener(AdHocConferenceProvider parent)
            {
                this.parent = parent;
            }

            public void onExecutionFailed(Exception e)
            {
                lock (parent.showCreateAdHocConferenceWindowTaskLock)
                {
                    log.error("Execution has failed", Array.Empty<object>());
                    parent.showCreateAdHocConferenceWindowTask = null;
                }
            }

            public void onExecutionStopped(int attempts)
            {
                lock (parent.showCreateAdHocConferenceWindowTaskLock)
                {
                    log.warning("The task has been stopped after " + attempts.ToString() + " attempts", Array.Empty<object>());
                    parent.showCreateAdHocConferenceWindowTask = null;
                }
            }

            public void onExecutionSucceeded(object result)
            {
                lock (parent.showCreateAdHocConferenceWindowTaskLock)
                {
                    log.warning("The task has succeeded", Array.Empty<object>());
                    parent.showCreateAdHocConferenceWindowTask = null;
                }
            }
        }

        private AdHocConferenceProvider()
        {
            this.showCreateAdHocConferenceWindowTaskListener = new ShowCreateAdHocConferenceWindowTaskListener(this);
            this.theConfiguration = ConfigurationManager.readConfiguration();
        }

        public void start()
        {
            log.info("Start AdHoc Conference Provider", Array.Empty<object>());
            // The null check makes repeated start calls register only once; stop resets the field,
            // so a later start registers again.
            if (lifecycleManager == null)
            {
                lifecycleManager = PridaLorLifecycleManager.getInstance();
                lifecycleManager.addLifecycleEventListener(this);
            }
        }

        public void stop()
        {
            log.info("Stop AdHoc Conference Provider", Array.Empty<object>());

            // Acts only after a matching start. stopTasks writes a log line and does not touch
            // showCreateAdHocConferenceWindowTask.
            if (lifecycleManager != null)
            {
                lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;
                stopTasks();
            }
        }

        public void onConfigurationChanged()
        {
            this.theConfiguration = ConfigurationManager.readConfiguration();
        }

        public static AdHocConferenceProvider getInstance()
        {
            return INSTANCE;
        }

        private void stopTasks()
        {
            log.info("All running tasks will be stopped.", Array.Empty<object>());
        }

        /// <summary>
        /// tryWithoutDialog is copied onto the task's TryWithoutWindow before run is called. Any
        /// exception while stopping, creating or running the task is logged, not rethrown, and the
        /// field is cleared.
        /// </summary>
        public void showCreateAdHocConferenceWindow(AdHocConferenceParticipant[] participants, Boolean tryWithoutDialog)
        {
            log.info("Show Create Ad Hoc Conference Window", Array.Empty<object>());
            try
            {
                lock (showCreateAdHocConferenceWindowTaskLock)
                {
                    // An earlier request still held here is stopped first, so a new request
                    // replaces it rather than running beside it.
                    if (showCreateAdHocConferenceWindowTask != null)
                    {
                        showCreateAdHocConferenceWindowTask.stop();
                    }
                }
                // showCreateAdHocConferenceWindowTaskListener is assigned in the constructor, so
                // the task always receives the same listener.
                showCreateAdHocConferenceWindowTask = new ShowCreateAdHocConferenceWindowTask(showCreateAdHocConferenceWindowTaskListener, participants);
                showCreateAdHocConferenceWindowTask.TryWithoutWindow = tryWithoutDialog;
                showCreateAdHocConferenceWindowTask.run();
            }
            catch (Exception e)
            {
                log.error("Exception while showing the Create AdHoc Conference Window. {0}", new object[] { e});
                showCreateAdHocConferenceWindowTask = null;
            }
        }
        #region PridaLor Events
        public void onPridaLorAvailable()
        {
            log.debug("PridaLorAvailable for AdHocConferenceProvider", Array.Empty<object>());
        }

        public void onPridaLorUnavailable()
        {
            log.debug("PridaLorUnavailable for AdHocConferenceProvider", Array.Empty<object>());
        }

        public void onLimitedModeChangedStatus()
        {
        }
        #endregion
    }
}
