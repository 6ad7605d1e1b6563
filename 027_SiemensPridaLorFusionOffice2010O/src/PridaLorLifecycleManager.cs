/*
 * Tracks whether PridaLor is connected and licensed, and relays SDK lifecycle events to three
 * local sets of listeners: lifecycle listeners, indicator listeners and IP address list listeners.
 * start() registers with the SDK lifecycle delegate and the configuration manager, begins license
 * retrieval if the connection is already available, and then starts the SDK lifecycle manager.
 * Connection status changes either start a license task or recall it. The task's success, failure
 * or stop callbacks update availability and the FeatureAccessor. Lifecycle listeners are notified
 * on background threads after a random delay. Component, indicator and IP data are cached so that
 * each newly added listener is immediately given the latest snapshot.
 */
using System;
using System.Collections.Generic;
using PridaLor.Logger;

using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Lifecycle;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// The overrides of LifecycleEventAdapter receive SDK events, the TaskExecutionListener methods
    /// receive the result of the license task, and onConfigurationChanged reacts to changes in the
    /// automatic startup setting.
    /// </summary>
    public class PridaLorLifecycleManager : LifecycleEventAdapter, TaskExecutionListener, ConfigurationChangedListener
    {

        #region FIELDS
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Passed as the first constructor argument of every LicenseInformationTask created by
        /// retrieveLicense.
        /// </summary>
        private static readonly int LICENSE_RETRIEVAL_DELAY = 30000;

        /// <summary>
        /// Holds the single instance that getInstance creates lazily.
        /// </summary>
        private static PridaLorLifecycleManager manager = null;
        /// <summary>
        /// Bounds for Random.Next. The maximum is exclusive, so the delay values drawn lie between
        /// 10 and 100 inclusive.
        /// </summary>
        private static readonly int NOTIFICATION_DELAY_TIME_MIN = 10;
        private static readonly int NOTIFICATION_DELAY_TIME_MAX = 101;

        private LifecycleDelegate lifecycle;
        private LifecycleManager lifecycleManager;

        /// <summary>
        /// Starts as STOPPED. startLifecycleObserver acts only from STOPPED and
        /// stopLifecycleObserver acts only from AVAILABLE, so any other status makes both of them
        /// do nothing.
        /// </summary>
        private ConnectionStatus connectionStatus = ConnectionStatus.STOPPED;
        /// <summary>
        /// Set to true only after a license other than NONE has been retrieved. It is cleared on
        /// disconnect and on stop.
        /// </summary>
        private bool pridaLorAvailable;
        public bool LimiteMode { get; set; }

        /// <summary>
        /// Cached setting that onConfigurationChanged compares against, so that the IPC endpoint is
        /// toggled only when the setting actually changes.
        /// </summary>
        private Boolean automaticOdcStart;

        private HashSet<IPridaLorLifecycleEventListener> pridaLorLifecycleEventListeners;
        private object pridaLorLifecycleEventListenerLock = new object();
        private HashSet<IIndicatorChangedEventListener> indicatorChangedEventListeners;
        private object indicatorChangedEventListenerLock = new object();
        private HashSet<IIpAddressListChangedEventListener> ipAddressChangedEventListeners;
        private object ipAddressChangedEventListenerLock = new object();
        /// <summary>
        /// Shared by start and stop so that their registration and teardown steps cannot
        /// interleave.
        /// </summary>
        private object syncPoint = new object();

        /// <summary>
        /// At most one license task exists at a time. Each callback of the task sets this back to
        /// null so that a later retrieveLicense can create a new one.
        /// </summary>
        private LicenseInformationTask licenseInfoTask = null;
        private object licenseInfoTaskLock = new object();
        /// <summary>
        /// Latest snapshots received from the SDK. They stay null until the first event arrives and
        /// are replayed to every listener added afterwards.
        /// </summary>
        private ComponentInfo[] componentInfo = null;
        private IndicatorInfo[] indicatorInfo = null;
        private string[] ipAddressList = null;
        private ThreadHelper threadHelper;
        private OfflineDetect offLineDetection = new OfflineDetect();
        private Random randomNotificationDelayTime = null;
        #endregion FIELDS

        #region CONSTRUCTORS
        /// <summary>
        /// Private, so the only way to get an instance is getInstance. Limited mode starts off.
        /// </summary>
        private PridaLorLifecycleManager()
        {
            log.info("Creating PridaLor Lifecycle Manager");

            threadHelper = ThreadHelper.getInstance();

            lifecycleManager = LifecycleManager.getInstance();
            lifecycle = LifecycleDelegateFactory.getInstance();

            pridaLorLifecycleEventListeners = new HashSet<IPridaLorLifecycleEventListener>();
            indicatorChangedEventListeners = new HashSet<IIndicatorChangedEventListener>();
            ipAddressChangedEventListeners = new HashSet<IIpAddressListChangedEventListener>();
            LimiteMode = false;
        }
        #endregion CONSTRUCTORS

        #region METHODES
        public static PridaLorLifecycleManager getInstance()
        {
            // The first call creates the instance and every later call returns that same object.
            if (manager == null)
            {
                manager = new PridaLorLifecycleManager();
            }

            return manager;
        }

        public bool addLifecycleEventListener(IPridaLorLifecycleEventListener listener)
        {
            bool added = false;

            if (listener != null)
            {
                try
                {
                    lock (pridaLorLifecycleEventListenerLock)
                    {
                        // The set ignores duplicates, but a repeated add still returns true and
                        // still schedules another replay for that listener.
                        pridaLorLifecycleEventListeners.Add(listener);
                        added = true;
                        log.info("Successfuly added an PridaLor Lifecycle event listener");
                        // Gives the new listener the current availability straight away, with no
                        // random delay, instead of waiting for the next status change.
                        threadHelper.runInBackground("PridaLorLifecycleManager.notifySinglePridaLorLifecycleEventListener", notifySinglePridaLorLifecycleEventListener, listener);
                    }
                }
                catch (Exception e)
                {
                    log.error("Caught an unexpected exception while adding an PridaLor Lifecycle event listener. {0}", e);
                }
            }
            else
            {
                log.error("Lifecyclemanager.addPridaLorLifecycleEventListener called with an invalid (null) listener.");
            }

            return added;
        }

        private void notifySinglePridaLorLifecycleEventListener(object listener)
        {
            // Any object that does not implement the interface is silently ignored.
            IPridaLorLifecycleEventListener lifestyleListener = listener as IPridaLorLifecycleEventListener;
            if (lifestyleListener != null)
            {
                try
                {
                    // The flag is read when the background task runs, not when it is scheduled, so
                    // a listener receives the value current at that moment. This may be newer than
                    // the value that triggered the notification.
                    if (pridaLorAvailable)
                    {
                        lifestyleListener.onPridaLorAvailable();
                    }
                    else
                    {
                        lifestyleListener.onPridaLorUnavailable();
                    }
                }
                catch (Exception ex)
                {
                    log.error(ex.Message);
                }
            }
        }
        private void notifySinglePridaLorLifecycleEventListenerAboutLimitedMode(object listener)
        {
            IPridaLorLifecycleEventListener lifestyleListener = listener as IPridaLorLifecycleEventListener;
            if (lifestyleListener != null)
            {
                try
                {
                    // The callback carries no value. onLimitedModeStatusChanged updates LimiteMode
                    // before it schedules this call, so the listener sees the new mode through
                    // IsLimitedMode.
                    lifestyleListener.onLimitedModeChangedStatus();
                }
                catch (Exception ex)
                {
                    log.error(ex.Message);
                }
            }
        }

        private void notifyPridaLorLifecycleEventListener()
        {
            // The lock is held only while the calls are scheduled. The listener callbacks
            // themselves run later on background threads, outside the lock.
            lock (pridaLorLifecycleEventListenerLock)
            {
                foreach (IPridaLorLifecycleEventListener listener in pridaLorLifecycleEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            // Each listener gets its own random delay, for example 10 for one
                            // listener and 100 for another, so that the notifications are spread
                            // out instead of all firing at once.
                            threadHelper.runInBackground("PridaLorLifecycleManager.notifyPridaLorLifecycleEventListener", notifySinglePridaLorLifecycleEventListener, listener, getRandomNotificationDelayTime());
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }
        private void notifyPridaLorLifecycleEventListenerAboutLimitedMode()
        {
            lock (pridaLorLifecycleEventListenerLock)
            {
                foreach (IPridaLorLifecycleEventListener listener in pridaLorLifecycleEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            // Scheduled with the same per-listener random delay as the
                            // availability notifications.
                            threadHelper.runInBackground("PridaLorLifecycleManager.notifySinglePridaLorLifecycleEventListenerAboutLimitedMode", notifySinglePridaLorLifecycleEventListenerAboutLimitedMode, listener, getRandomNotificationDelayTime());
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        public bool removeLifecycleEventListener(IPridaLorLifecycleEventListener listener)
        {
            bool removed = false;

            if (listener != null)
            {
                try
                {
                    lock (pridaLorLifecycleEventListenerLock)
                    {
                        // HashSet.Remove returns false when the listener is not present.
                        removed = pridaLorLifecycleEventListeners.Remove(listener);
                        removed = true;
                        log.info("Successfuly removed a Lifecycle EventListener");
                    }
                }
                catch (Exception e)
                {
                    log.error("Caught an unexpected exception while removing a Lifecycle event listener. {0}", e);
                }
            }
            else
            {
                log.error("Lifecyclemanager.removeLifecycleEventListener called with an invalid (null) listener.");
            }

            return removed;
        }

        public bool addIndicatorChangedEventListener(IIndicatorChangedEventListener listener)
        {
            bool added = false;
            if (listener != null)
            {
                try
                {
                    lock (indicatorChangedEventListenerLock)
                    {
                        indicatorChangedEventListeners.Add(listener);
                        added = true;
                        log.info("Successfuly added an Indicator Changed event listener");
                        // Replays the cached component and indicator snapshots to the new listener
                        // on a background thread.
                        threadHelper.runInBackground("PridaLorLifecycleManager.notifySingleIndicatorChangedEventListener", notifySingleIndicatorChangedEventListener, listener);
                    }
                }
                catch (Exception e)
                {
                    log.error("Caught an unexpected exception while adding a Indicator Changed event listener. {0}", e);
                }
            }
            else
            {
                log.error("Lifecyclemanager.addIndicatorChangedEventListener called with an invalid (null) listener.");
            }

            return added;
        }

        private void notifySingleIndicatorChangedEventListener(object listener)
        {
            IIndicatorChangedEventListener indicatorListener = listener as IIndicatorChangedEventListener;
            if (indicatorListener != null)
            {
                try
                {
                    // A null cache means that no event of that kind has arrived yet, so that
                    // callback is skipped. A listener added before any data arrives receives
                    // nothing until the first event.
                    if (componentInfo != null)
                    {
                        indicatorListener.onComponentInfoChanged(componentInfo);
                    }

                    if (indicatorInfo != null)
                    {
                        indicatorListener.onIndicatorChanged(indicatorInfo);
                    }
                }
                catch (Exception ex)
                {
                    log.error(ex.Message);
                }
            }
        }
        /// <summary>
        /// The parameters only select which callback fires: a null argument suppresses that
        /// callback. The values that are passed on come from the cached fields, which the two SDK
        /// handlers set just before calling this method.
        /// </summary>
        private void notifyIndicatorChangedEventListener(ComponentInfo[] componentInfo, IndicatorInfo[] indicatorInfo)
        {
            lock (indicatorChangedEventListenerLock)
            {
                // Unlike lifecycle notifications, these callbacks run synchronously on the SDK
                // event thread while the lock is held. A slow listener therefore delays the other
                // listeners, and a listener must not add or remove indicator listeners from inside
                // its callback, because changing the set during the foreach makes the enumerator
                // throw.
                foreach (IIndicatorChangedEventListener listener in indicatorChangedEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            if (componentInfo != null)
                            {
                                listener.onComponentInfoChanged(this.componentInfo);
                            }

                            if (indicatorInfo != null)
                            {
                                listener.onIndicatorChanged(this.indicatorInfo);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        public bool removeIndicatorChangedEventListener(IIndicatorChangedEventListener listener)
        {
            bool removed = false;

            if (listener != null)
            {
                try
                {
                    lock (indicatorChangedEventListenerLock)
                    {
                        removed = indicatorChangedEventListeners.Remove(listener);
                        log.info("Successfuly removed a Indicator Changed Event Listener");
                    }
                }
                catch (Exception e)
                {
                    log.error("Caught an unexpected exception while removing a Indicator Changed event listener. {0}", e);
                }
            }
            else
            {
                log.error("Lifecyclemanager.removeIndicatorChangedEventListener called with an invalid (null) listener.");
            }

            return removed;
        }

        public bool addIpAddressListChangedEventListener(IIpAddressListChangedEventListener listener)
        {
            bool added = false;
            if (listener != null)
            {
                try
                {
                    lock (ipAddressChangedEventListenerLock)
                    {
                        ipAddressChangedEventListeners.Add(listener);
                        added = true;
                        log.info("Successfuly added an IP Address List Changed event listener");
                        // Replays the cached IP address list to the new listener, if one has been
                        // received.
                        threadHelper.runInBackground("PridaLorLifecycleManager.notifySingleIpAddressListChangedEventListener", notifySingleIpAddressListChangedEventListener, listener);
                    }
                }
                catch (Exception e)
                {
                    log.error("Caught an unexpected exception while adding a IP Address List Changed event listener. {0}", e);
                }
            }
            else
            {
                log.error("Lifecyclemanager.addIpAddressListChangedEventListener called with an invalid (null) listener.");
            }

            return added;
        }

        private void notifySingleIpAddressListChangedEventListener(object listener)
        {
            IIpAddressListChangedEventListener ipAddressListChangedEventListenerListener = listener as IIpAddressListChangedEventListener;
            if (ipAddressListChangedEventListenerListener != null)
            {
                try
                {
                    if (ipAddressList != null)
                    {
                        ipAddressListChangedEventListenerListener.onIpAddressListChanged(ipAddressList);
                    }
                }
                catch (Exception ex)
                {
                    log.error(ex.Message);
                }
            }
        }
        private void notifyIpAddressListChangedEventListener(string[] ipAddressList)
        {
            lock (ipAddressChangedEventListenerLock)
            {
                // Runs synchronously under the lock, like the indicator notifications, and passes
                // the argument on directly rather than reading the cached field.
                foreach (IIpAddressListChangedEventListener listener in ipAddressChangedEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onIpAddressListChanged(ipAddressList);
                        }
                        catch (Exception ex)
                        {
                            log.error(ex.Message);
                        }
                    }
                }
            }
        }

        public bool removeIpAddressListChangedEventListener(IIpAddressListChangedEventListener listener)
        {
            bool removed = false;

            if (listener != null)
            {
                try
                {
                    lock (ipAddressChangedEventListenerLock)
                    {
                        removed = ipAddressChangedEventListeners.Remove(listener);
                        log.info("Successfuly removed a IP Address List Changed event listener");
                    }
                }
                catch (Exception e)
                {
                    log.error("Caught an unexpected exception while removing a IP Address List Changed event listener. {0}", e);
                }
            }
            else
            {
                log.error("Lifecyclemanager.removeIpAddressListChangedEventListener called with an invalid (null) listener.");
            }

            return removed;
        }


        public bool start()
        {
            bool started = false;

            log.info("Initializing PridaLor Lifecycle management");

            // After stop() both references are null, so calling start() again logs a fatal message
            // and returns false.
            if (lifecycleManager != null && lifecycle != null)
            {
                try
                {
                    log.info("Register myself as an event listener at the Fusion SDK Lifecycle delegate.");

                    // Registration happens before the status is checked below, so a connection
                    // change that arrives during start is still delivered through
                    // onConnectionStatusChanged.
                    lifecycle.addLifecycleEventListener(this);
                    ConfigurationManager.addListener(this);

                    lock (syncPoint)
                    {
                        // License retrieval starts at once only when the connection is already
                        // available. Otherwise it waits for onConnectionStatusChanged to report
                        // AVAILABLE.
                        if (lifecycle.getConnectionStatus() == ConnectionStatus.AVAILABLE)
                        {
                            connectionStatus = ConnectionStatus.AVAILABLE;

                           retrieveLicense(false);

                        }

                        // The setting read here is also reused later when
                        // onConnectionStatusChanged restarts the lifecycle manager.
                        automaticOdcStart = ConfigurationManager.readConfiguration().isAutomaticStartup();
                        log.info("Check if ODC should be started: " + automaticOdcStart);

                        lifecycleManager.start(automaticOdcStart);
                                                
                    }
                    // The method reports success once registration and startup complete, even when
                    // no connection is available yet.
                    started = true;
                }
                catch (Exception ex)
                {
                    log.error("Caught an unexpected exception during Lifecycle initialization. Unable to proceed, details: {0}", ex);
                    started = false;
                }
            }
            else
            {
                log.fatal("Unable to start the LifecycleManagement.");
            }

            return started;
        }

        public void stop(bool shutdown)
        {
            log.info("Stopping PridaLor Lifecycle management");

            // The offline timer is stopped before the lock is taken.
            offLineDetection.stopOffLineStatusTimer();

            if (shutdown)
            {
                log.info("Enable task skip to avoid deadlocks in early shutdown phase");
            }

            lock (syncPoint)
            {
                // Unregistering first means that no further connection events arrive from the
                // delegate to restart license retrieval while the teardown is in progress.
                if (lifecycle != null)
                {
                    lifecycle.removeLifecycleEventListener(this);
                    lifecycle = null;
                }

                try
                {
                    // A failure here is only logged, so the lifecycle manager below is still
                    // stopped and the availability flag is still cleared.
                    recallLicense(shutdown);
                }
                catch(Exception e)
                {
                    log.warning("Recall license failed {0}", e);
                }

                if (lifecycleManager != null)
                {
                    lifecycleManager.stop();
                    lifecycleManager = null;
                }

                // The listeners are not notified of this change.
                pridaLorAvailable = false;
            }

            if (shutdown)
            {
                log.info("Disable task skip to allow COM operation during the late shutdown phase");
            }
        }

        public bool IsLimitedMode()
        {
            return LimiteMode;
        }

        private void recallLicense(bool shutdown)
        {
            log.info("Recalling license");

            // Scheduling is stopped before the pending task is stopped and dropped.
            TaskScheduler.stopScheduling();

            lock (licenseInfoTaskLock)
            {
                if (licenseInfoTask != null)
                {
                    licenseInfoTask.stop();
                    licenseInfoTask = null;
                }

            }
        }

        private void retrieveLicense(bool delayLicenseRetrieval)
        {
            log.info("Start retrieving license");

            // Scheduling is restarted on every call, even when no new task is created below.
            TaskScheduler.startScheduling();

            if (connectionStatus == ConnectionStatus.AVAILABLE)
            {
                lock (licenseInfoTaskLock)
                {
                    // A task that is still pending makes a repeated call a no-op, so duplicate
                    // status events do not start parallel retrievals.
                    if (licenseInfoTask == null)
                    {
                        licenseInfoTask = new LicenseInformationTask(LICENSE_RETRIEVAL_DELAY, this);

                        // A delayed run is used when retrying after a failed initialization. Every
                        // other caller runs the task immediately.
                        if (delayLicenseRetrieval)
                        {
                            licenseInfoTask.runAfterDelay();
                        }
                        else
                        {
                            licenseInfoTask.run();
                        }
                    }

                }
            }

        }

        private int getRandomNotificationDelayTime()
        {
            if (randomNotificationDelayTime == null)
            {
                randomNotificationDelayTime = new Random();
            }

            // The Random instance is created lazily on first use and then reused.
            return randomNotificationDelayTime.Next(NOTIFICATION_DELAY_TIME_MIN, NOTIFICATION_DELAY_TIME_MAX);
        }

        public override void onConnectionStatusChanged(ConnectionStatus status)
        {
            log.info("PridaLor Lifecycle connection status has changed to " + status.ToString());
            connectionStatus = status;

            // AVAILABLE only starts license retrieval. Availability is set later, by
            // onExecutionSucceeded.
            if (status == ConnectionStatus.AVAILABLE)
            {
               retrieveLicense(false);
            }
            else
            {
                // Any other status clears availability, recalls the license, tells the
                // FeatureAccessor, notifies listeners (who then receive onPridaLorUnavailable) and
                // finally restarts the lifecycle manager with the cached startup setting.
                pridaLorAvailable = false;
                recallLicense(false);
                FeatureAccessor.onPridaLorDisconnected();
                notifyPridaLorLifecycleEventListener();

                if (lifecycleManager != null)
                {
                    lifecycleManager.start(automaticOdcStart);
                }
            }
        }

        public override void onComponentInfoChanged(ComponentInfo[] componentInfo)
        {
            // The field is cached before notifying, because the notification reads the cached
            // field and every listener added later receives this value.
            this.componentInfo = componentInfo;
            log.info("Component info has changed");
            notifyIndicatorChangedEventListener(componentInfo, null);
        }

        public override void onIndicatorChanged(IndicatorInfo[] indicatorInfo)
        {
            this.indicatorInfo = indicatorInfo;
            log.info("Indicator has changed");
            notifyIndicatorChangedEventListener(null, indicatorInfo);
        }

        public override void onIPAddressListChanged(String[] ipAddressList)
        {
            this.ipAddressList = ipAddressList;
            log.info("IPAddressList has changed");
            notifyIpAddressListChangedEventListener(ipAddressList);
        }

        public override void onLimitedModeStatusChanged(bool limitedMode)
        {
            // Each call creates a task only when none is pending, so the repeats act as retries.
            // Together with the sleeps, this blocks the calling thread for at least 3300 before
            // the new mode is stored and announced.
            retrieveLicense(false);
            Thread.Sleep(100);
            retrieveLicense(false);
            Thread.Sleep(100);
            retrieveLicense(false);
            Thread.Sleep(100);
            retrieveLicense(false);
            Thread.Sleep(3000);
            // The flag changes only after the retries and sleeps, so IsLimitedMode reports the old
            // mode until then.
            LimiteMode = limitedMode;
            log.info("Limited Mode status has changed. The limited mode is: " + limitedMode.ToString());
            notifyPridaLorLifecycleEventListenerAboutLimitedMode();
        }

        public void onExecutionFailed(Exception e)
        {
            log.error("License information retrieval has failed");

            // Clearing the task lets the next retrieveLicense create a new one. Availability and
            // the listeners are left unchanged.
            lock (licenseInfoTaskLock)
            {
                licenseInfoTask = null;
                log.error("Failed to retrieve license.");
            }
        }

        public void onExecutionStopped(int attempts)
        {
            log.warning("The license information retrieval task has been stopped after " + attempts + " attempts");

            lock (licenseInfoTaskLock)
            {
                licenseInfoTask = null;
            }

            // The FeatureAccessor is told about the disconnection, but pridaLorAvailable is not
            // changed and the listeners are not notified here.
            FeatureAccessor.onPridaLorDisconnected();
        }

        public void onExecutionSucceeded(object result)
        {
            log.info("License information successfully retrieved");

            lock (licenseInfoTaskLock)
            {
                try
                {
                    licenseInfoTask = null;
                    // An unexpected result type makes the cast throw, which leads to the delayed
                    // retry in the catch block.
                    LicenseInformationTaskData data = (LicenseInformationTaskData)result;

                    // With a NONE license, availability stays false and no listener is notified.
                    if (data.License == LicenseType.NONE)
                    {
                        log.info("No license retrieved, so stopping startup");
                        return;
                    }

                    FeatureAccessor.onPridaLorAvailable(data.License, data.Profile);
                    // The flag is set after the FeatureAccessor has been updated, so the listeners
                    // that are notified next read true.
                    pridaLorAvailable = true;
                    notifyPridaLorLifecycleEventListener();
                }
                catch (Exception ex)
                {
                    log.error("Initialization failed {0}", ex);
                    // The lock on licenseInfoTaskLock is reentrant for the same thread, so
                    // retrieveLicense can lock it again here. The task was already cleared above,
                    // so a new task is created, provided the connection is still AVAILABLE.
                    retrieveLicense(true);
                }
            }
        }

        public void onConfigurationChanged()
        {
            Boolean newAutomaticOdcStart = ConfigurationManager.readConfiguration().isAutomaticStartup();

            // Only an actual change of the setting toggles the IPC endpoint. Repeated events with
            // the same value do nothing.
            if (newAutomaticOdcStart != automaticOdcStart)
            {
                log.info("There are changes on the configuartion regarding the ODC startup behaviour when the exchange is connected.");
                automaticOdcStart = newAutomaticOdcStart;

                if (automaticOdcStart == true)
                {
                    log.info("Now start the ODC automaticaly after changes on the configuration.");
                    lifecycleManager.startIpcEndpoint();
                }
                else
                {
                    log.info("Don't start the ODC automaticaly.");
                    lifecycleManager.stopIpcEndpoint();
                }
            }
        }

        public Boolean isPridaLorAvailable()
        {
            return pridaLorAvailable;
        }

        public void startLifecycleObserver()
        {
            // Simulates an AVAILABLE event, which starts license retrieval through the normal
            // status path.
            if (connectionStatus == ConnectionStatus.STOPPED)
            {
                log.info("Enabling the GUI, because Exchange connection was detected");
                onConnectionStatusChanged(ConnectionStatus.AVAILABLE);
            }
        }
        public void stopLifecycleObserver()
        {
            // Simulates a STOPPED event. As with any status other than AVAILABLE, this clears
            // availability, recalls the license and restarts the lifecycle manager.
            if (connectionStatus == ConnectionStatus.AVAILABLE)
            {
                log.info("Do not close the Pipe... only disabling the GUI, because NO Exchange connection was detected");
                onConnectionStatusChanged(ConnectionStatus.STOPPED);
            }
        }
        #endregion METHODES
    }
}
