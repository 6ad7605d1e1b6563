/*
 * Keeps a cached array of Tell-Me-When observations up to date through one shared provider
 * instance and passes each fetched array to an optional callback. start registers with the
 * lifecycle manager and builds a one-shot 15-second timer. An availability event gets the
 * delegate, subscribes an adapter and starts a background loop that asks for observations every 60
 * seconds. An unavailability event stops that loop and unsubscribes. Every refresh request goes
 * through startGetObservations, which runs at most one fetch task per timer window; results land
 * in GetObservationsTaskListener.
 */
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    /// <summary>
    /// TellMeWhen provider acts as a gateway between the delegate and the PridaLor.* modules.
    /// This way TellMeWhen code components can communicate to the provider the delegate.
    /// </summary>
    public class TellMeWhenProviderEx : IProvider, IPridaLorLifecycleEventListener
    {
        /// <summary>
        /// Created eagerly when the class is first used; the private constructor means getInstance
        /// is the only way to reach the provider.
        /// </summary>
        private static readonly TellMeWhenProviderEx INSTANCE = new TellMeWhenProviderEx();

        private static readonly LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Guards the lifecycle handlers so a repeated availability or unavailability event does
        /// nothing. It is set back to false when initialization throws, so a later availability
        /// event can retry.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// When set, it receives each observation array from a successful fetch, right after the
        /// provider has stored it. Null means only the provider's own copy is updated.
        /// </summary>
        public ISimpleCallback simpleCallback = null;

        /// <summary>
        /// Filled only through addTellMeWhenEventListener, under syncLock, which skips nulls and
        /// duplicates.
        /// </summary>
        private List<TellMeWhenEventListener> tellMeWhenEventListeners;
        /// <summary>
        /// Last fetch result. It can be null before any fetch succeeds, or when a task result was
        /// not an Observation array.
        /// </summary>
        private Observation[] observations;
        private TellMeWhenDelegate tellMeWhenDelegate = null;
        private MyTellMeWhenEventAdapter myTellMeWhenEventAdapter = null;
        private PridaLorLifecycleManager lifecycleManager;

        private object syncLock = new object();
        /// <summary>
        /// Throttle flag. A fetch starts only while it is true; startGetObservations clears it and
        /// the timer sets it again 15 seconds later.
        /// </summary>
        private bool refreshTellMeWhenStatus = true;
        /// <summary>
        /// Pause between iterations of the background polling loop. At 60 seconds it is longer than
        /// the 15-second throttle window, so each iteration normally gets through the throttle.
        /// </summary>
        private const int TIME_FOR_WAIT = 60000; //milliseconds
        /// <summary>
        /// Polling loop runs only while this is true; together with the generation counter it
        /// decides when an old loop thread exits.
        /// </summary>
        private bool isGetObservationsActive;
        /// <summary>
        /// Raised on every stop so a loop thread that is still sleeping can tell, when it wakes,
        /// that it belongs to an earlier run.
        /// </summary>
        private int getObservationsGeneration;

        /// <summary>
        /// Created in start. startGetObservations enables it, so start must be called before any
        /// refresh is requested.
        /// </summary>
        private Timer tellmewhenRefreshTimer;

        /// <summary>
        /// Create TellMeWhen provider.
        /// </summary>
        private TellMeWhenProviderEx()
        {
            this.tellMeWhenEventListeners = new List<TellMeWhenEventListener>();
        }

        /// <summary>
        /// Initialize TellMeWhen provider and register for the lifecycle events
        /// that tell whether the interface of the OSC is available.
        /// </summary>
        public void start()
        {
            // Both blocks below are guarded by null checks, so calling start again does not
            // re-register the listener or create a second timer.
            log.info("Start TellMeWhen Provider");
            if (lifecycleManager == null)
            {
                // The adapter is created before registering for lifecycle events, because
                // onPridaLorAvailable subscribes this same adapter to the delegate.
                myTellMeWhenEventAdapter = new MyTellMeWhenEventAdapter(this);
                lifecycleManager = PridaLorLifecycleManager.getInstance();
                lifecycleManager.addLifecycleEventListener(this);
            }

            if (tellmewhenRefreshTimer == null)
            {
                // One-shot 15-second timer; with AutoReset false it fires once each time
                // startGetObservations enables it.
                tellmewhenRefreshTimer = new Timer(15000);
                tellmewhenRefreshTimer.Elapsed += tellmewhenTimer_Elapsed;
                tellmewhenRefreshTimer.AutoReset = false;
                tellmewhenRefreshTimer.Enabled = false;
            }

        }

        /// <summary>
        /// Ends the throttle window. Disabling the timer and raising the flag lets the next
        /// startGetObservations call run a fetch. For example, a call at 0 s fetches, calls at 5 s
        /// and 10 s are dropped rather than queued, and the first call after 15 s fetches again.
        /// </summary>
        private void tellmewhenTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                tellmewhenRefreshTimer.Enabled = false;
                refreshTellMeWhenStatus = true;
            }
            catch (Exception)
            {
            }
        }

        // Uninitiale the TellMeWhen provider and free the resource of TellMeWhen provider.
        public void stop()
        {
            log.info("Stop TellMeWhen Provider");

            // Unregisters first, so no lifecycle event can reinitialize the provider while it is
            // being shut down.
            if (lifecycleManager != null)
            {
                lifecycleManager.removeLifecycleEventListener(this);
                lifecycleManager = null;
            }

            // Reuses the unavailability path to stop polling and unsubscribe the adapter. The
            // adapter is nulled only afterwards, because that path needs the adapter reference to
            // unsubscribe it.
            onPridaLorUnavailable();
            myTellMeWhenEventAdapter = null;
        }

        /// <summary>
        /// Get TellMeWhen provider instance.
        /// </summary>
        /// <returns> TellMeWhen provider instance </returns>
        public static TellMeWhenProviderEx getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Add TellMeWhenEventListener.
        /// </summary>
        /// <param name="listener">TellMeWhenEventListener</param>
        public void addTellMeWhenEventListener(TellMeWhenEventListener listener)
        {
            // Lock protects the check-then-add, so two threads cannot add the same listener twice.
            lock (syncLock)
            {
                if (listener != null)
                {
                    // Contains relies on the listener's Equals, so an equal listener counts as a
                    // duplicate and is not added.
                    if (!this.tellMeWhenEventListeners.Contains(listener))
                    {
                        log.info("Add Tell-Me-When event listener: " + listener.ToString());
                        this.tellMeWhenEventListeners.Add(listener);
                    }
                }
            }
        }

        /// <summary>
        /// Called when observation has expired.
        /// </summary>
        /// <param name="observedUser">observed user</param>
        public void observationExpired(string observedUser)
        {
            log.debug("Observation expired for user: " + observedUser);

            // Refresh is throttled, so an expiry inside the current 15-second window does not
            // trigger a new fetch.
            startGetObservations();
        }

        /// <summary>
        /// Called when observation condition has been met.
        /// </summary>
        /// <param name="observationId">the id of the observation</param>
        /// <param name="observedUser">observed user</param>
        public void onObservationConditionMet(string observationId, string observedUser)
        {
            log.debug("Condition met for user: " + observedUser + " with observationId = " + observationId);

            startGetObservations();
        }

        /// <summary>
        /// Set observations.
        /// </summary>
        /// <param name="observations">observations</param>
        public void setObservations(Observation[] observations)
        {
            // Replaces the stored reference; the array is kept as given.
            this.observations = observations;
        }

        /// <summary>
        /// Get observations.
        /// </summary>
        /// <returns>observations</returns>
        public Observation[] getObservations()
        {
            if (this.observations != null)
            {
                log.debug("Number of existing observations: " + this.observations.Length.ToString());
            }
            else
            {
                log.debug("Number of existing observations: 0");

            }

            // Can return null. Callers must handle that, even though the log reports it as 0.
            return this.observations;
        }

        public void createObservation(string user, ICommunicationAddress communicationAddress)
        {
        }

        /// <summary>
        /// Start TellMeWhen to delete observations.
        /// </summary>
        /// <param name="observationIds">the observation ids</param>
        public void deleteObservations(string[] observationIds)
        {
            // Each id is handled on its own: a failure for one id is logged and the rest are still
            // processed. Each successful deletion requests a refresh, but because of the throttle,
            // deleting three ids at once usually causes only one fetch.
            foreach (string observationId in observationIds)
            {
                try
                {
                    tellMeWhenDelegate.deleteObservation(observationId);
                    startGetObservations();
                }
                catch (Exception e)
                {
                    log.debug("Exception, when deleting observation: " + observationId + " Exception = " + e);

                }
            }
        }

        private void createDialog(string user)
        {
        }

        private void startThreadForGettingAllObservations()
        {
            // Flag is set before the thread is queued so the new loop does not exit on its first
            // check.
            isGetObservationsActive = true;
            ThreadHelper.getInstance().runInBackground("GetAllObservations", new ThreadStart(getAllObservations), 12);
        }

        private void getAllObservations()
        {
            // Reads the generation when the thread starts running. If a stop happens meanwhile,
            // for example after a quick unavailable-then-available sequence, this thread and any
            // older sleeping thread see a mismatch and exit. For example, thread A reads 0; a stop
            // raises it to 1; thread B reads 1; A wakes, finds 0 is not 1, and exits while B
            // continues.
            int generation = getObservationsGeneration;
            while (isGetObservationsActive && generation == getObservationsGeneration)
            {
                log.debug("GetAllObservations thread starts the task");
                log.debug("Start the internal adderss entry acessor - this is to improve the first use of Fusion resolve names");
                startGetObservations();
                // The loop checks for a stop only after waking, so a stopped thread can linger for
                // up to 60 seconds before it exits.
                Thread.Sleep(TIME_FOR_WAIT);
            }
        }

        private void stopThreadForGettingAllObservations()
        {
            // Clearing the flag alone would let an old sleeping loop carry on if a new start set
            // the flag back to true; the generation increment prevents that.
            isGetObservationsActive = false;
            getObservationsGeneration++;
        }

        /// <summary>
        /// Start Observation.
        /// </summary>
        public void startGetObservations()
        {
            log.info("Getting user observations for tellMeWhen is to be started.");

            // Calls that arrive while the flag is false are dropped, not deferred; the next loop
            // iteration or event has to request the refresh again.
            if (refreshTellMeWhenStatus)
            {
                GetObservationsTaskListener resultListener = new GetObservationsTaskListener(this);
                GetTellMeWhenObservationsTask task = new GetTellMeWhenObservationsTask(resultListener);
                // The listener receives its task before the task runs, so it holds the reference
                // by the time a result callback arrives.
                resultListener.setTask(task);
                task.run();
                this.refreshTellMeWhenStatus = false;
                // Starts the 15-second window after which tellmewhenTimer_Elapsed allows the next
                // fetch.
                tellmewhenRefreshTimer.Enabled = true;
            }
            
        }

        /// <summary>
        /// Maps the chosen action to a Notification. Only the e-mail case carries text;
        /// unrecognized actions give an UNKNOWN notification.
        /// </summary>
        private Notification getNotification(FormTellMeWhenSettings.ActionType actionType, ICommunicationAddress communicationAddress, UserPresenceState userPresenceState)
        {
            Notification notification;
            if (actionType.Equals(FormTellMeWhenSettings.ActionType.POP_UP))
            {
                notification = new Notification(NotificationType.POPUP);

            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.SEND_EMAIL))
            {
                String emailSubject = AddinResources.TellMeWhenEmailNotification_Subject + communicationAddress.getName();
                // Localized state text is looked up by a key built from the state id; for example,
                // id 3 gives the key "PresenceState_3". If the key is missing, GetString returns
                // null and the concatenation leaves that part empty.
                String emailBody = communicationAddress.getName() + "'s" + AddinResources.TellMeWhenEmailNotification_UserPresenceBody + AddinResources.ResourceManager.GetString("PresenceState_" + userPresenceState.getID());
                notification = new Notification(NotificationType.EMAIL, emailSubject, emailBody);

            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.SEND_AN_IM))
            {
                notification = new Notification(NotificationType.IM);

            }
            else
            {
                notification = new Notification(NotificationType.UNKNOWN);

            }
            return notification;
        }

        /// <summary>
        /// Same mapping as the presence overload, but the e-mail body uses the voice-media text and
        /// the "VoiceMediaState_" key prefix.
        /// </summary>
        private Notification getNotification(FormTellMeWhenSettings.ActionType actionType, ICommunicationAddress communicationAddress, VoiceMediaState voiceMediaState)
        {
            Notification notification;
            if (actionType.Equals(FormTellMeWhenSettings.ActionType.POP_UP))
            {
                notification = new Notification(NotificationType.POPUP);

            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.SEND_EMAIL))
            {
                String emailSubject = AddinResources.TellMeWhenEmailNotification_Subject + communicationAddress.getName();
                String emailBody = communicationAddress.getName() + "'s" + AddinResources.TellMeWhenEmailNotification_VoiceMediaBody + AddinResources.ResourceManager.GetString("VoiceMediaState_" + voiceMediaState.getID());
                notification = new Notification(NotificationType.EMAIL, emailSubject, emailBody);

            }
            else if (actionType.Equals(FormTellMeWhenSettings.ActionType.SEND_AN_IM))
            {
                notification = new Notification(NotificationType.IM);

            }
            else
            {
                notification = new Notification(NotificationType.UNKNOWN);

            }
            return notification;
        }

        /************************************************************************
         * PridaLor lifecycle event listener.
         ************************************************************************/

        public void onPridaLorAvailable()
        {
            log.debug("TellMeWhenProviderEx.onPridaLorAvailable - received event.");
            if (!this.initialized)
            {
                // Set before the work rather than after, so an event arriving while initialization
                // is in progress is ignored.
                this.initialized = true;
                try
                {
                    if (tellMeWhenDelegate == null)
                    {
                        tellMeWhenDelegate = TellMeWhenDelegateFactory.getInstance();
                    }
                    // If the factory returns null, no adapter is subscribed, but polling still
                    // starts.
                    if (tellMeWhenDelegate != null)
                    {
                        tellMeWhenDelegate.addTellMeWhenEventListener(myTellMeWhenEventAdapter);
                    }
                    startThreadForGettingAllObservations();
                }
                catch (Exception e)
                {
                    // Reset so the next availability event tries the whole initialization again.
                    this.initialized = false;
                    log.error("Error while initializing TellMeWhen provider {0}", e);
                }
            }
        }

        public void onPridaLorUnavailable()
        {
            log.debug("TellMeWhenProviderEx.onPridaLorUnavailable - received event.");
            if (this.initialized)
            {
                // Cleared first, so a repeated unavailability event is ignored. Polling is stopped
                // before the delegate is released.
                this.initialized = false;
                stopThreadForGettingAllObservations();
                try
                {
                    if (tellMeWhenDelegate != null)
                    {
                        tellMeWhenDelegate.removeTellMeWhenEventListener(myTellMeWhenEventAdapter);
                        // Nulled so the next availability event fetches a fresh delegate from the
                        // factory.
                        tellMeWhenDelegate = null;
                    }
                }
                catch (Exception e)
                {
                    log.error("Error while unInitializing TellMeWhen provider {0}", e);
                }
            }
        }

        public void onLimitedModeChangedStatus()
        {
        }

        /// <summary>
        /// The event is triggered whe the form is closed.
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">the event arguments</param>
        protected void tellMeWhenPopupForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /************************************************************************
         * TellMeWhenEventAdapter Listeners.
         ************************************************************************/
        private class MyTellMeWhenEventAdapter : TellMeWhenEventAdapter
        {
            private TellMeWhenProviderEx parent;

            public MyTellMeWhenEventAdapter(TellMeWhenProviderEx parent)
            {
                this.parent = parent;
            }
            /// <summary>
            /// Only logs. The met condition is not passed to the provider here, so it does not
            /// trigger a refresh.
            /// </summary>
            public override void onObservationConditionMet(string observationId, string observedUser)
            {
                log.info("Condition for observation met for user: " + observedUser + " (observationId = " + observationId + ")");

                log.info("OLK Tell-me-when pop-up was removed. WC pop is used");
            }
            public override void onObservationExpired(string observationId, string observedUser)
            {
                log.info("Condition for observation expired for user: " + observedUser + " (observationId = " + observationId + ")");

                // Expiry goes to the provider, which requests a throttled refresh of the
                // observation list.
                parent.observationExpired(observedUser);
            }
        }

        /// <summary>
        /// TaskExecutionListener for the task: CreateObservationTask.
        /// </summary>
        private class CreateObservationTaskListener : TaskExecutionListener
        {
            private TellMeWhenProviderEx tellMeWhenProvider;
            private string userId;
            private CreateObservationTask task;

            /// <summary>
            /// Create TaskExecutionListener for the task: CreateObservationTask.
            /// </summary>
            /// <param name="tellMeWhenProvider">TellMeWhenProvider</param>
            /// <param name="userId">the user ID</param>
            public CreateObservationTaskListener(TellMeWhenProviderEx tellMeWhenProvider, string userId)
            {
                this.tellMeWhenProvider = tellMeWhenProvider;
                this.userId = userId;
                this.task = null;
            }

            /// <summary>
            /// Called when a task has been executed.
            /// </summary>
            /// <param name="result">the return of the delegate</param>
            public void onExecutionSucceeded(object result)
            {
                // Null if the result is not a string; the log then shows an empty id.
                string observationId = result as String;
                log.info("creation of observation successful, observationId = " + observationId);

                // Refreshes the list so the new observation shows up, subject to the 15-second
                // throttle.
                tellMeWhenProvider.startGetObservations();
                this.task = null;
            }
            /// <summary>
            /// Called when a task has failed after an execution.
            /// </summary>
            /// <param name="exception">the task's exception</param>
            public void onExecutionFailed(Exception exception)
            {
                log.debug("Execution has failed for user:" + userId, exception);
                this.task = null;
            }

            /// <summary>
            /// Called when a task has been stopped after an execution.
            /// </summary>
            /// <param name="attempts">number of attempts</param>
            public void onExecutionStopped(int attempts)
            {
                log.debug("The task has been stopped for user: " + this.userId + " after " + attempts.ToString() + " attempts");
                this.task = null;
            }

            /// <summary>
            /// Set the task instance.
            /// </summary>
            /// <param name="task">the task instance</param>
            public void setTask(CreateObservationTask task)
            {
                this.task = task;
            }
        }

        /// <summary>
        /// TaskExecutionResultListener for the task: GetTellMeWhenObservationsTask.
        /// </summary>
        private class GetObservationsTaskListener : TaskExecutionListener
        {
            private TellMeWhenProviderEx tellMeWhenProvider;
            private GetTellMeWhenObservationsTask task;

            /// <summary>
            /// Create TaskExecutionListener for the task: GetTellMeWhenObservationsTask.
            /// </summary>
            /// <param name="tellMeWhenProvider">TellMeWhenProvider</param>
            public GetObservationsTaskListener(TellMeWhenProviderEx tellMeWhenProvider)
            {
                this.tellMeWhenProvider = tellMeWhenProvider;
                this.task = null;

            }

            /// <summary>
            /// Called when a task has been executed.
            /// </summary>
            /// <param name="result">the return of the delegate</param>
            public void onExecutionSucceeded(object result)
            {
                log.info("getObservations successful.");

                // The as cast gives null for any other result type, and that null is stored and
                // forwarded as is.
                Observation[] observations = result as Observation[];
                tellMeWhenProvider.setObservations(observations);
                if (tellMeWhenProvider.simpleCallback != null)
                {
                    // The callback gets the same array reference the provider stores, after the
                    // provider's copy has been updated.
                    tellMeWhenProvider.simpleCallback.setObservations(observations);
                }

                // Each outcome callback drops the task reference, so the listener no longer keeps
                // the finished task alive.
                this.task = null;
            }

            /// <summary>
            /// Called when a task has failed after an execution.
            /// </summary>
            /// <param name="exception">the task's exception</param>
            public void onExecutionFailed(Exception exception)
            {
                log.error("Execution has failed {0}", exception);
                this.task = null;
            }

            /// <summary>
            /// Called when a task has been stopped after an execution.
            /// </summary>
            /// <param name="attempts">number of attempts</param>
            public void onExecutionStopped(int attempts)
            {
                log.debug("The task has been stopped after " + attempts.ToString() + " attempts");

                this.task = null;
            }

            /// <summary>
            /// Set the task instance.
            /// </summary>
            /// <param name="task">the task instance</param>
            public void setTask(GetTellMeWhenObservationsTask task)
            {
                this.task = task;
            }
        }

        /// <summary>
        /// Only logs each outcome and drops its task reference; the contact result is not used.
        /// </summary>
        private class FindContactByUserIdTaskListener : TaskExecutionListener
        {
            private TellMeWhenProviderEx tellMeWhenProvider;
            private string user;
            private FindContactByUserIdTask task;

            public FindContactByUserIdTaskListener(string user, TellMeWhenProviderEx tellMeWhenProvider)
            {
                this.tellMeWhenProvider = tellMeWhenProvider;
                this.user = user;
                this.task = null;
            }

            /// <summary>
            /// Set the task instance.
            /// </summary>
            /// <param name="task">the task instance</param>
            public void setTask(FindContactByUserIdTask task)
            {
                this.task = task;
            }

            /// <summary>
            /// Called when a task has failed after an execution.
            /// </summary>
            /// <param name="exception">the task's exception</param>
            public void onExecutionFailed(Exception exception)
            {
                log.error("FindContactByUserId has failed {0}", exception);
                this.task = null;
            }

            /// <summary>
            /// Called when a task has been stopped after an execution.
            /// </summary>
            /// <param name="attempts">number of attempts</param>
            public void onExecutionStopped(int attempts)
            {
                log.debug("FindContactByUserId has been stopped after " + attempts.ToString() + " attempts");

                this.task = null;
            }

            /// <summary>
            /// Called when a task has been executed.
            /// </summary>
            /// <param name="result">the return of the delegate</param>
            public void onExecutionSucceeded(object result)
            {
                log.info("FindContactByUserId successful.");

                this.task = null;
            }


        }

        /// <summary>
        /// Contract for simpleCallback: it is called with each observation array fetched
        /// successfully, which may be null.
        /// </summary>
        public interface ISimpleCallback
        {
            void setObservations(Observation[] observations);
        }
    }


}
