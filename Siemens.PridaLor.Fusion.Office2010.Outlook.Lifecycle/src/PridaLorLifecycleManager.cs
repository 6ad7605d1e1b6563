/*
 * Keeps one shared object that links the Outlook add-in to the SDK lifecycle delegate, tracks
 * connection, licence and component state, and passes changes on to three sets of registered
 * listeners. start registers this object with the delegate and with ConfigurationManager, and if
 * the link is already up it fetches the licence at once; later CONNECTED events fetch it after a
 * delay through a LicenseInformationTask, whose outcome arrives in onExecutionSucceeded,
 * onExecutionFailed or onExecutionStopped. A result that carries a licence marks the platform
 * available, stores limited-mode and web client data, may arm a one-shot timer for the external
 * configuration, and notifies lifecycle listeners. Any other connection status clears availability
 * and recalls the licence. Component, indicator and IP address data are cached, so each newly
 * added listener is sent the current state in the background.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using WebClientAddressInfo = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.WebClientAddressInfo;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.NorsaRio.Sdk.Osc.Lifecycle;
using PridaLor.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// Manages the lifecyle and service access of the Fusion platform.
    /// </summary>

    public class PridaLorLifecycleManager : LifecycleEventAdapter, TaskExecutionListener, ConfigurationChangedListener
    {
        /// <summary>
        /// One logger shared by every instance and by the static getInstance path.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Created disabled in the constructor and armed only from onExecutionSucceeded, so it
        /// fires at most once per Change call and then waits again.
        /// </summary>
        private volatile System.Threading.Timer timer;
        private const String DEFAULT_PROGRAM_NAME = "Northwind.PridaLor.exe";
        /// <summary>
        /// 20 * 1000 = 20000, handed to every LicenseInformationTask this class creates.
        /// </summary>
        private static readonly int LICENSE_RETRIEVAL_DELAY_LYNC = (20 * 1000);
        /// <summary>
        /// Lower bound for Random.Next, which includes it; the upper bound below is excluded, so
        /// delays fall in 10..100.
        /// </summary>
        private static readonly int NOTIFICATION_DELAY_TIME_MIN = 10;
        private static readonly int NOTIFICATION_DELAY_TIME_MAX = 101;

        /// <summary>
        /// The single instance returned by getInstance; the constructor is private, so all callers
        /// share this object and its listener sets.
        /// </summary>
        private static PridaLorLifecycleManager manager = null;

        /// <summary>
        /// Both SDK references are fetched in the constructor and set to null by stop; start checks
        /// both for null, so a start after stop logs a fatal message and returns false.
        /// </summary>
        private LifecycleDelegate lifecycle;
        private LifecycleManager lifecycleManager;

        /// <summary>
        /// Only NOT_CONNECTED counts as disconnected in IsStatusConnected; any other value reads as
        /// connected.
        /// </summary>
        private ConnectionStatus connectionStatus = ConnectionStatus.NOT_CONNECTED;
        /// <summary>
        /// Set to true only in onExecutionSucceeded when a licence other than NONE arrives; cleared
        /// on any non-CONNECTED status and by stop.
        /// </summary>
        private bool pridaLorAvailable;
        /// <summary>
        /// Set from the licence result and from onLimitedModeStatusChanged; IsLimitedMode reads
        /// this property.
        /// </summary>
        public bool LimiteMode { get; set; }
        /// <summary>
        /// Read from the configuration in start and refreshed in onConfigurationChanged; it decides
        /// whether the lifecycle manager is started again after a disconnect.
        /// </summary>
        private Boolean automaticOdcStart = false;

        //status of PluginIntegration component
        private bool externalConfiguratorOK = false;
        //status of CommunicationProvider component
        private bool communicationProviderOK = false;
        //status of ServletServicesProvider component
        private bool servletServiceOK = false;
        //status of SipServiceProvider component
        private bool sipServiceOK = false;
        //status of WebClientAdapter component
        private bool webClientAdapterOK = false;
        //status of RemoteControlAdapter component
        private bool rcaOK = false;

        /// <summary>
        /// HashSets, so adding the same listener twice keeps one entry; each set is guarded by its
        /// own lock object below.
        /// </summary>
        private HashSet<IPridaLorLifecycleEventListener> pridaLorLifecycleEventListeners;
        private HashSet<IIndicatorChangedEventListener> indicatorChangedEventListeners;
        private HashSet<IIpAddressListChangedEventListener> ipAddressChangedEventListeners;
        private object pridaLorLifecycleEventListenerLock = new object();
        private object indicatorChangedEventListenerLock = new object();
        private object ipAddressChangedEventListenerLock = new object();
        /// <summary>
        /// Serialises start and stop so they never run their steps interleaved.
        /// </summary>
        private object syncPoint = new object();

        /// <summary>
        /// At most one licence task exists at a time; retrieveLicense only creates one while this
        /// is null, and each task callback clears it.
        /// </summary>
        private LicenseInformationTask licenseInfoTask;
        private object licenseInfoTaskLock = new object();

        /// <summary>
        /// Only its timer is stopped here, during stop.
        /// </summary>
        private OfflineDetect offLineDetection = new OfflineDetect();


        /// <summary>
        /// Latest arrays from the SDK callbacks, kept so a listener added later can be sent the
        /// current state at once; null until the first event.
        /// </summary>
        private ComponentInfo[] componentInfo;
        private IndicatorInfo[] indicatorInfo;
        private string[] ipAddressList;

        private ThreadHelper threadHelper;

        /// <summary>
        /// Created on first use in getRandomNotificationDelayTime.
        /// </summary>
        private Random randomNotificationDelayTime;

        #region WC ADDRESS
        private object webClientAddresskLock = new object();

        /// <summary>
        /// Filled from the licence result and from onAuthenticationAddressChanged.
        /// </summary>
        public string WCAddress { get; set; }
        public string WCToken { get; set; }
        /// <summary>
        /// Starts as an empty string so the first non-null token received is treated as new.
        /// </summary>
        public string WCPreviousToken { get; set; }

        #endregion

        #region CTOR
        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <exception cref="LifecycleException">The exception thrown when an error related to lifecycle management
        /// has occurred.</exception>
        private PridaLorLifecycleManager()
        {
            // Any failure is logged as fatal and rethrown, so getInstance propagates it and
            // manager stays null for the next call to try again.
            try
            {
                log.info("Creating PridaLor Lifecycle Manager");
                threadHelper = ThreadHelper.getInstance();


                log.debug("get sdk lifecycle manager");
                // Both SDK objects come from their own singletons, so this class does not own
                // their creation.
                lifecycleManager = LifecycleManager.getInstance();

                log.debug("get sdk lifecycle delegate");
                lifecycle = LifecycleDelegateFactory.getInstance();

                log.debug("creating collections");
                pridaLorLifecycleEventListeners = new HashSet<IPridaLorLifecycleEventListener>();
                indicatorChangedEventListeners = new HashSet<IIndicatorChangedEventListener>();
                ipAddressChangedEventListeners = new HashSet<IIpAddressListChangedEventListener>();

                LimiteMode = false;
                WCPreviousToken = "";

                log.debug("creating timer for StartExternalConfigurationManager");
                // Due time and period are both Timeout.Infinite, so the callback does not run
                // until onExecutionSucceeded calls Change; the timer state argument is ignored.
                timer = new System.Threading.Timer((o) => StartExternalConfigurationManager(null), null, Timeout.Infinite, Timeout.Infinite);

                log.info("PridaLor Lifecycle Manager created");
            }
            catch (Exception e)
            {
                log.fatal("exception in constructor\n{0}", e);
                throw;
            }
        }
        #endregion

        #region Lifecycle Management

        /**
		 * Status of connection to HcpServer.
		 *
		 * @return true when connected, else false.
		 */
        public Boolean IsStatusConnected()
        {
            // Any status other than NOT_CONNECTED yields true.
            if (connectionStatus == ConnectionStatus.NOT_CONNECTED)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        ///  Notify all kind of listeners
        /// </summary>
        public void notifyAllListeners()
        {
            // Only lifecycle listeners are reached here; indicator and IP address listeners are
            // not notified by this call.
            notifyPridaLorLifecycleEventListener();
        }

        /// <summary>
        /// Get an instance of this class. The instance will be constructed when first used.
        /// </summary>
        /// <returns> The singleton.</returns>
        public static PridaLorLifecycleManager getInstance()
        {
            // Created lazily on the first call; later calls return the same object.
            if (manager == null)
            {
                manager = new PridaLorLifecycleManager();
            }

            return manager;
        }

        /// <summary>
        /// Add an PridaLor Lifecycle event listener.
        /// </summary>
        /// <param name="listener">Listener to be added.</param>
        /// <returns>False if an error has occurred, else True.</returns>
        public Boolean addLifecycleEventListener(IPridaLorLifecycleEventListener listener)
        {
            bool listenerAdded = false;
            // A null listener is logged and the method returns false without touching the set.
            if (listener != null)
            {
                try
                {
                    lock (pridaLorLifecycleEventListenerLock)
                    {
                        // Adding a listener that is already present leaves the set unchanged, yet
                        // the method still returns true and replays the state to it.
                        pridaLorLifecycleEventListeners.Add(listener);
                        listenerAdded = true;

                        // The replay of the current availability runs in the background without
                        // the random delay used for broadcast notifications.
                        log.info("Successfuly added an PridaLor Lifecycle event listener");
                        // notify the newly added listener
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

            return listenerAdded;
        }

        /// <summary>
        /// Notifies a single listener about changes in PridaLor status.
        /// </summary>
        /// <param name="listener">The listener to be notified.</param>
        private void notifySinglePridaLorLifecycleEventListener(object listener)
        {
            // check the parameter - it needs to be derived from IPridaLorLifecycleEventListener
            IPridaLorLifecycleEventListener singlePridaLorLifecycleEventListener = listener as IPridaLorLifecycleEventListener;
            // The parameter is object because runInBackground passes it untyped; anything that is
            // not this listener type is ignored.
            if (singlePridaLorLifecycleEventListener != null)
            {
                try
                {
                    // Reads the flag at the moment the background task runs, so a change made
                    // after scheduling is what the listener sees.
                    if (pridaLorAvailable == true)
                    {
                        singlePridaLorLifecycleEventListener.onPridaLorAvailable();
                    }
                    else
                    {
                        singlePridaLorLifecycleEventListener.onPridaLorUnavailable();
                    }
                }
                catch (Exception exception)
                {
                    log.error("Caught an unexpected exception while notifying a single PridaLor Lifecycle event listener {0}", exception);
                }
            }
        }

        /// <summary>
        /// Background callback that tells one listener the limited-mode flag changed; the listener
        /// reads the new value itself, for example through IsLimitedMode.
        /// </summary>
        private void notifySinglePridaLorLifecycleEventListenerAboutLimitedMode(object listener)
        {
            // check the parameter - it needs to be derived from IPridaLorLifecycleEventListener
            IPridaLorLifecycleEventListener singlePridaLorLifecycleEventListener = listener as IPridaLorLifecycleEventListener;
            if (singlePridaLorLifecycleEventListener != null)
            {
                try
                {
                    singlePridaLorLifecycleEventListener.onLimitedModeChangedStatus();
                }
                catch (Exception exception)
                {
                    log.error("Caught an unexpected exception while notifying a single Limited Mode Lifecycle event listener {0}", exception);
                }
            }
        }

        /// <summary>
        /// Targets the extended interface only; a listener that implements just the base interface
        /// fails the cast and gets no call.
        /// </summary>
        private void notifySinglePridaLorLifecycleEventListenerAboutNewAuthentication(object listener)
        {
            // check the parameter - it needs to be derived from IPridaLorLifecycleEventListenerEx
            IPridaLorLifecycleEventListenerEx singlePridaLorLifecycleEventListener = listener as IPridaLorLifecycleEventListenerEx;
            if (singlePridaLorLifecycleEventListener != null)
            {
                try
                {
                    singlePridaLorLifecycleEventListener.onAutenthicationChanged();
                }
                catch (Exception exception)
                {
                    log.error("Caught an unexpected exception while notifying a single Authentication Address Lifecycle event listener {0}", exception);
                }
            }
        }

        /// <summary>
        /// Notify all PridaLor Lifecycle event listeners about changes in PridaLor status. 
        /// </summary>
        private void notifyPridaLorLifecycleEventListener()
        {
            // The lock is held only while tasks are scheduled, not while listeners run, so a slow
            // listener cannot block add or remove.
            lock (pridaLorLifecycleEventListenerLock)
            {
                foreach (IPridaLorLifecycleEventListener listener in pridaLorLifecycleEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            // Each listener is called on a background task after a short random
                            // delay, so this loop returns without waiting for any listener. A
                            // listener therefore reads pridaLorAvailable as it stands when its
                            // task runs, not when this method was called.
                            threadHelper.runInBackground("PridaLorLifecycleManager.notifyPridaLorLifecycleEventListener", notifySinglePridaLorLifecycleEventListener, listener, getRandomNotificationDelayTime());
                        }
                        catch (Exception exception)
                        {
                            // A failure to schedule one listener is logged and the loop goes on
                            // with the others.
                            log.error("Caught an unexpected exception while notifying all PridaLor Lifecycle event listener {0}", exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the availability broadcast: one delayed background task per listener,
        /// each with its own random delay.
        /// </summary>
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
                            threadHelper.runInBackground("PridaLorLifecycleManager.notifySinglePridaLorLifecycleEventListenerAboutLimitedMode", notifySinglePridaLorLifecycleEventListenerAboutLimitedMode, listener, getRandomNotificationDelayTime());
                        }
                        catch (Exception exception)
                        {
                            log.error("Caught an unexpected exception while notifying all PridaLor Lifecycle event listener about limited mode {0}", exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every lifecycle listener is scheduled, but only those implementing the extended
        /// interface react, because of the cast in the single-listener callback.
        /// </summary>
        private void notifyPridaLorLifecycleEventListenerAboutNewAuthentication()
        {
            lock (pridaLorLifecycleEventListenerLock)
            {
                foreach (IPridaLorLifecycleEventListener listener in pridaLorLifecycleEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            threadHelper.runInBackground("PridaLorLifecycleManager.notifySinglePridaLorLifecycleEventListenerAboutNewAuthentication", notifySinglePridaLorLifecycleEventListenerAboutNewAuthentication, listener, getRandomNotificationDelayTime());
                        }
                        catch (Exception exception)
                        {
                            log.error("Caught an unexpected exception while notifying all New authentication event listener {0}", exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove an PridaLor Lifecycle event listener.
        /// </summary>
        /// <param name="listener">Listener to be removed</param>
        /// <returns>False if an error has occurred, else True</returns>
        public Boolean removeLifecycleEventListener(IPridaLorLifecycleEventListener listener)
        {
            bool listenerRemoved = false;
            // A null listener is logged and false is returned.
            if (listener != null)
            {
                try
                {
                    // Removal takes the same lock as the broadcast loops, so it never changes the
                    // set while a loop is scheduling.
                    lock (pridaLorLifecycleEventListenerLock)
                    {
                        listenerRemoved = pridaLorLifecycleEventListeners.Remove(listener);
                        listenerRemoved = true;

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

            return listenerRemoved;
        }

        /// <summary>
        /// Add an Indicator Changed event listener.
        /// </summary>
        /// <param name="listener">Listener to be added.</param>
        /// <returns>False if an error has occurred, else True.</returns>
        public Boolean addIndicatorChangedEventListener(IIndicatorChangedEventListener listener)
        {
            // Mirrors addLifecycleEventListener for indicator listeners, including the background
            // replay of cached state.
            bool listenerAdded = false;
            if (listener != null)
            {
                try
                {
                    lock (indicatorChangedEventListenerLock)
                    {
                        // A duplicate add keeps one entry but still returns true and replays.
                        indicatorChangedEventListeners.Add(listener);
                        listenerAdded = true;

                        log.info("Successfuly added an Indicator Changed event listener");
                        // notify the newly added listener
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

            return listenerAdded;
        }

        /// <summary>
        /// Notifies a single listener about changes in PridaLor Indicator.
        /// </summary>
        /// <param name="listener">The listener to be notified.</param>
        private void notifySingleIndicatorChangedEventListener(object listener)
        {
            // check the parameter - it needs to be derived from IIndicatorChangedEventListener
            IIndicatorChangedEventListener singleIndicatorChangedEventListener = listener as IIndicatorChangedEventListener;
            // Each cached array is sent only if an event has already filled it; before the first
            // SDK event the listener gets no call.
            if (singleIndicatorChangedEventListener != null)
            {
                try
                {
                    if (componentInfo != null)
                    {
                        singleIndicatorChangedEventListener.onComponentInfoChanged(componentInfo);
                    }

                    if (indicatorInfo != null)
                    {
                        singleIndicatorChangedEventListener.onIndicatorChanged(indicatorInfo);
                    }
                }
                catch (Exception exception)
                {
                    log.error("Caught an unexpected exception while notifying a single Indicator Changed event listener {0}", exception);
                }
            }
        }

        /// <summary>
        /// Notify all PridaLor Lifecycle event listeners about changes in IndicatorChanged status. 
        /// </summary>
        private void notifyIndicatorChangedEventListener(ComponentInfo[] componentInfo, IndicatorInfo[] indicatorInfo)
        {
            // Unlike the lifecycle broadcast, listeners are called synchronously on the SDK
            // callback thread while the lock is held, so a listener that blocks delays the SDK
            // event and any add or remove.
            lock (indicatorChangedEventListenerLock)
            {
                foreach (IIndicatorChangedEventListener listener in indicatorChangedEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            // The parameters only choose which callback fires; the arrays sent are
                            // the fields, which the two SDK handlers store just before calling
                            // this.
                            if (componentInfo != null)
                            {
                                listener.onComponentInfoChanged(this.componentInfo);
                            }

                            if (indicatorInfo != null)
                            {
                                listener.onIndicatorChanged(this.indicatorInfo);
                            }
                        }
                        catch (Exception exception)
                        {
                            // An exception from one listener is logged and the remaining listeners
                            // are still called.
                            log.error("Caught an unexpected exception while notifying all Indicator Changed event listener {0}", exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Remove Indicator Changed event listener.
        /// </summary>
        /// <param name="listener">Listener to be removed.</param>
        /// <returns>False if an error has occurred, else True.</returns>
        public Boolean removeIndicatorChangedEventListener(IIndicatorChangedEventListener listener)
        {
            bool listenerRemoved = false;
            if (listener != null)
            {
                try
                {
                    lock (indicatorChangedEventListenerLock)
                    {
                        // Returns the result of HashSet.Remove, so removing a listener that is not
                        // registered yields false.
                        listenerRemoved = indicatorChangedEventListeners.Remove(listener);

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

            return listenerRemoved;
        }

        /// <summary>
        /// Add IpAddressChanged event listener.
        /// </summary>
        /// <param name="listener">Listener to be added.</param>
        /// <returns>False if an error has occurred, else True.</returns>

        public Boolean addIpAddressListChangedEventListener(IIpAddressListChangedEventListener listener)
        {
            // Mirrors the other add methods for IP address listeners, with a background replay of
            // the cached list.
            bool listenerAdded = false;
            if (listener != null)
            {
                try
                {
                    lock (ipAddressChangedEventListenerLock)
                    {
                        ipAddressChangedEventListeners.Add(listener);
                        listenerAdded = true;

                        log.info("Successfuly added an IP Address List Changed event listener");
                        // notify the newly added listener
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

            return listenerAdded;
        }

        /// <summary>
        /// Notifies a single listener about changes in PridaLor IpAdressChanged.
        /// </summary>
        /// <param name="listener">The listener to be notified.</param>
        private void notifySingleIpAddressListChangedEventListener(object listener)
        {
            // check the parameter - it needs to be derived from IIpAddressChangedEventListener
            IIpAddressListChangedEventListener singleIpAddressListChangedEventListener = listener as IIpAddressListChangedEventListener;
            if (singleIpAddressListChangedEventListener != null)
            {
                try
                {
                    // Nothing is sent until onIPAddressListChanged has stored a list.
                    if (ipAddressList != null)
                    {
                        singleIpAddressListChangedEventListener.onIpAddressListChanged(ipAddressList);
                    }
                }
                catch (Exception exception)
                {
                    log.error("Caught an unexpected exception while notifying a single IP Address List Changed event listener {0}", exception);
                }
            }
        }

        /// <summary>
        /// Notify all IP Address List Changed event listeners about changes in the IP address list. 
        /// </summary>
        private void notifyIpAddressListChangedEventListener(string[] ipAddressList)
        {
            // Listeners run synchronously under the lock on the caller's thread, and they receive
            // the parameter, which the SDK handler also stores in the field first.
            lock (ipAddressChangedEventListenerLock)
            {
                foreach (IIpAddressListChangedEventListener listener in ipAddressChangedEventListeners)
                {
                    if (listener != null)
                    {
                        try
                        {
                            listener.onIpAddressListChanged(ipAddressList);
                        }
                        catch (Exception exception)
                        {
                            log.error("Caught an unexpected exception while notifying all IP Address List Changed event listener {0}", exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Remove IpAddressListChangedEventListener.
        /// </summary>
        /// <param name="listener">Listener to be removed.</param>
        /// <returns>False if an error has occurred, else True.</returns>
        public Boolean removeIpAddressListChangedEventListener(IIpAddressListChangedEventListener listener)
        {
            bool listenerRemoved = false;
            if (listener != null)
            {
                try
                {
                    lock (ipAddressChangedEventListenerLock)
                    {
                        // False when the listener was not registered, as in the indicator variant.
                        listenerRemoved = ipAddressChangedEventListeners.Remove(listener);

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

            return listenerRemoved;
        }

        /// <summary>
        /// Starts lifecycle management.
        /// </summary>
        /// <returns>False if any error has occurred, else True.</returns>
        public Boolean start()
        {
            // Returns true only when registration, the optional immediate licence fetch and the
            // SDK lifecycle start all complete without an exception.
            log.info("Initializing PridaLor Lifecycle management");

            // Shares syncPoint with stop, so a stop waits until start has finished its steps.
            lock (syncPoint)
            {
                Boolean success = false;
                log.debug("Initializing PridaLor Lifecycle management (lock aquired)");

                if (lifecycleManager != null && lifecycle != null)
                {
                    try
                    {
                        log.info("Register myself as an event listener at the Fusion SDK Lifecycle delegate.");
                        // Registering first means a status change raised while the rest of start
                        // runs already reaches onConnectionStatusChanged.
                        lifecycle.addLifecycleEventListener(this);
                        // Makes onConfigurationChanged receive later configuration changes.
                        ConfigurationManager.addListener(this);

                        // If the SDK is already connected no CONNECTED event may follow, so the
                        // state is set here and the licence is fetched with no delay.
                        if (lifecycle.getConnectionStatus() == ConnectionStatus.CONNECTED)
                        {
                            connectionStatus = ConnectionStatus.CONNECTED;
                            retrieveLicense(delayLicenseRetrieval: false);
                            // Called directly on this thread here, while after a licence arrives
                            // it runs from the timer instead.
                            StartExternalConfigurationManager(null);
                        }

                        // Read before lifecycleManager.start, which receives this flag;
                        // onConnectionStatusChanged and onConfigurationChanged reuse it later.
                        automaticOdcStart = ConfigurationManager.readConfiguration().isAutomaticStartup();
                        log.info("Check if ODC should be started: " + automaticOdcStart);
                        
                        lifecycleManager.start(automaticOdcStart);

                        success = true;

                    }
                    catch (Exception e)
                    {
                        // Any exception leaves the listener registrations made above in place and
                        // makes start return false.
                        log.error("Caught an unexpected exception during Lifecycle initialization. Unable to proceed, details:  {0}", e);
                        success = false;
                    }
                }
                else
                {
                    log.fatal("Unable to start the LifecycleManagement.");
                }

                log.info("Completed PridaLor Lifecycle management initialization");

                return success;
            }
        }

        /// <summary>
        /// Stops PridaLor Lifecycle management.
        /// </summary>
        /// <param name="shutdown">Indicates whether a client shutdown is processed (thus skipping deinitialization)</param>
        public void stop(bool shutdown)
        {
            // The shutdown flag changes only the log messages; the same steps run either way.
            log.info("Stopping PridaLor Lifecycle management");
            lock (syncPoint)
            {
                log.debug("Stopping PridaLor Lifecycle management (lock aquired)");

                // Stops the offline detection timer first, before the SDK references are released.
                offLineDetection.stopOffLineStatusTimer();

                if (shutdown)
                {
                    log.info("Enable task skip to avoid deadlocks in early shutdown phase");
                }

                if (lifecycle != null)
                {
                    // The listener is removed before lifecycleManager.stop, so the terminate
                    // message that stop triggers is not handled here.
                    lifecycle.removeLifecycleEventListener(this);
                    lifecycle = null;
                }

                try
                {
                    // A failure while recalling the licence is logged as a warning and does not
                    // prevent the rest of stop.
                    recallLicense(shutdown);
                }
                catch (Exception e)
                {
                    log.warning("Recall license failed {0}", e);
                }

                // Stop the LifecycleManager
                // -> triggers an OnTerminate() IPC message to the client, but we've already removed
                // the event listener, so the message is just dropped.
                if (lifecycleManager != null)
                {
                    lifecycleManager.stop();

                    lifecycleManager = null;
                }

                // Availability is cleared without notifying listeners.
                pridaLorAvailable = false;

                if (shutdown)
                {
                    log.info("Disable task skip to allow COM operation during the late shutdown phase");
                }
            }

            log.info("PridaLor Lifecycle management stopped");
        }

        /// <summary>
        /// GET LimitedMode status
        /// </summary>
        /// <returns>Returns true or false, depend on limited mode flag. </returns>
        public Boolean IsLimitedMode() {
            // Returns the LimiteMode property, set from the licence result or from
            // onLimitedModeStatusChanged.
            return LimiteMode;
        }


        #endregion

        #region License Retrieval

        /// <summary>
        /// Recalls the current license by abortion all associated tasks.
        /// </summary>
        private void recallLicense(bool shutdown)
        {
            // Stops the task scheduler and any pending licence task; the shutdown argument is not
            // used in the body.
            log.info("Recalling license");

            // Scheduling is stopped before the task so no new task run is started while the
            // current one is torn down.
            TaskScheduler.stopScheduling();

            lock (licenseInfoTaskLock)
            {
                // Clearing the field lets the next retrieveLicense create a fresh task.
                if (licenseInfoTask != null)
                {
                    licenseInfoTask.stop();
                    licenseInfoTask = null;
                }
            }
        }

        /// <summary>
        /// Retrieves the license information asynchronously
        /// </summary>
        /// <param name="delayLicenseRetrieval">Flag to indicate with or without delay</param>
        private void retrieveLicense(bool delayLicenseRetrieval)
        {
            // Creates and runs a licence task only when connected and none is pending; the result
            // comes back through the TaskExecutionListener methods below.
            log.info("Start retrieving license");

            // Scheduling is restarted on every call, even when the status check below skips
            // creating a task.
            TaskScheduler.startScheduling();

            if (connectionStatus == ConnectionStatus.CONNECTED)
            {
                lock (licenseInfoTaskLock)
                {
                    // A call while a task is still pending does nothing more, so several CONNECTED
                    // events in a row lead to a single request.
                    if (licenseInfoTask == null)
                    {
                        // This object is passed as the listener, so the task reports to
                        // onExecutionSucceeded, onExecutionFailed or onExecutionStopped.
                        licenseInfoTask = new LicenseInformationTask(LICENSE_RETRIEVAL_DELAY_LYNC, this);

                        if (delayLicenseRetrieval)
                        {
                            // The delayed form is used for connection events and retries; start
                            // and limited-mode changes use the immediate run.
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
        #endregion

        /// <summary>
        /// Get a random number for the notification delay time (ms)
        /// </summary>
        private int getRandomNotificationDelayTime()
        {
            // Random is created lazily and reused, so delays from one broadcast are not all drawn
            // from one seed.
            if (randomNotificationDelayTime == null)
            {
                randomNotificationDelayTime = new Random();
            }
            // Random.Next excludes the upper bound, so with 10 and 101 the value is between 10 and
            // 100 inclusive.
            return randomNotificationDelayTime.Next(NOTIFICATION_DELAY_TIME_MIN, NOTIFICATION_DELAY_TIME_MAX);
        }


        #region Lifecycle event handling
        /// <summary>
        /// Called by the SDK delegate and by the two observer methods below; only CONNECTED starts
        /// a licence fetch, and every other status is handled as a disconnect.
        /// </summary>
        public override void onConnectionStatusChanged(ConnectionStatus status)
        {
            log.info("PridaLor Lifecycle connection status has changed to " + status);
            // Stored before any branch, so retrieveLicense, which checks this field, sees the new
            // status.
            connectionStatus = status;

            if (status == ConnectionStatus.CONNECTED)
            {
                // The delayed fetch gives a freshly connected link time before the request;
                // duplicate events are absorbed by the pending-task check.
                retrieveLicense(delayLicenseRetrieval: true);
            }
            else
            {
                log.info("this.pridaLorAvailable - " + pridaLorAvailable);

                // Cleared before the notification is scheduled, so the delayed listener tasks call
                // onPridaLorUnavailable.
                pridaLorAvailable = false;

                recallLicense(shutdown: false);
                // Features are switched off on the calling thread, while listeners are told
                // afterwards on background tasks.
                FeatureAccessor.onPridaLorDisconnected();
                notifyPridaLorLifecycleEventListener();

                if (lifecycleManager != null)
                {
                    log.info("this.lifecycleManager != NULL ");

                    // The SDK lifecycle is started again only when automatic start is configured
                    // and the Exchange check reports a connection; otherwise it stays as it is.
                    if (automaticOdcStart && ExchangeServerEx.isConnectedEx())
                    {
                        log.info("this.lifecycleManager.start(this.automaticOdcStart) =  " + automaticOdcStart);

                        lifecycleManager.start(automaticOdcStart);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the array, informs indicator listeners, then updates the per-component status
        /// flags.
        /// </summary>
        public override void onComponentInfoChanged(ComponentInfo[] componentInfo)
        {
            this.componentInfo = componentInfo;
            log.info("Component info has changed");

            // Passing null for indicators means only onComponentInfoChanged is called on each
            // listener.
            notifyIndicatorChangedEventListener(componentInfo, null);
            if (componentInfo != null)
            {
                foreach (ComponentInfo info in componentInfo)
                {
                    if (info != null)
                    {
                        String additionalInfo = info.getAdditionalInfo();
                        if (additionalInfo != null)
                        {
                            // Matching is by substring and the first matching branch wins, so an
                            // entry whose additional info contains both PluginIntegration and
                            // another name only sets externalConfiguratorOK.
                            if (additionalInfo.Contains("PluginIntegration"))
                            {
                                // The flag is true only for RUNNING; any other status, including a
                                // component that stopped, sets it false.
                                externalConfiguratorOK = info.getStatus() == ComponentInfo.ComponentStatus.RUNNING;
                            }
                            else if (additionalInfo.Contains("CommunicationProvider"))
                            {
                                communicationProviderOK = info.getStatus() == ComponentInfo.ComponentStatus.RUNNING;
                            }
                            else if (additionalInfo.Contains("ServletServicesProvider"))
                            {
                                servletServiceOK = info.getStatus() == ComponentInfo.ComponentStatus.RUNNING;
                            }
                            else if (additionalInfo.Contains("SipServiceProvider"))
                            {
                                sipServiceOK = info.getStatus() == ComponentInfo.ComponentStatus.RUNNING;
                            }
                            else if (additionalInfo.Contains("WebClientAdapter"))
                            {
                                webClientAdapterOK = info.getStatus() == ComponentInfo.ComponentStatus.RUNNING;
                            }
                            else if (additionalInfo.Contains("RemoteControlAdapter"))
                            {
                                rcaOK = info.getStatus() == ComponentInfo.ComponentStatus.RUNNING;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the array first, then informs listeners with a null component argument so only
        /// onIndicatorChanged fires.
        /// </summary>
        public override void onIndicatorChanged(IndicatorInfo[] indicatorInfo)
        {
            this.indicatorInfo = indicatorInfo;
            log.info("Indicator has changed");
            notifyIndicatorChangedEventListener(null, indicatorInfo);

        }

        /// <summary>
        /// Stores the list for replay to later listeners, then informs current listeners
        /// synchronously.
        /// </summary>
        public override void onIPAddressListChanged(string[] ipAddressList)
        {
            this.ipAddressList = ipAddressList;
            log.info("IPAddressList has changed");
            notifyIpAddressListChangedEventListener(ipAddressList);
        }


        /// <summary>
        /// A repeated true is ignored, but a repeated false is not: with LimiteMode false and
        /// limitedMode false the check fails, so the licence is fetched again and listeners are
        /// notified.
        /// </summary>
        public override void onLimitedModeStatusChanged(bool limitedMode)
        {
            if (limitedMode == true && LimiteMode == limitedMode)
            {
                log.debug("Limited Mode status thigged; however, the status is the same as before (limitedMode=true)");
                return;
            }

            // The licence is requested before the flag changes, and only if connected and no task
            // is pending; the request runs immediately, not delayed.
            retrieveLicense(delayLicenseRetrieval: false);
            LimiteMode = limitedMode;
            log.info("Limited Mode status has changed. The limited mode is: " + limitedMode);
            // Listeners are notified after the flag is set, so a listener reading IsLimitedMode
            // sees the new value.
            notifyPridaLorLifecycleEventListenerAboutLimitedMode();
        }


        /// <summary>
        /// Runs from the one-shot timer or directly from start; it starts the external
        /// configuration manager on first use and otherwise reloads the configuration, and the
        /// state argument is unused.
        /// </summary>
        private void StartExternalConfigurationManager( object state)
        {
            try {
                if (!ExternalConfigurationManager.Instance.Started)
                {
                    ExternalConfigurationManager.Instance.start();
                }
                else
                {
                    ExternalConfigurationManager.Instance.GetExternalConfiguration();
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, since this can run on a timer thread where
                // an exception would not reach a caller.
                log.error("Loading external configuration not possible");
                log.error("Exception while starting ExternalConfigurationManager " +
                          "or loading external configuration {0}", e);
            }          
        }

        /// <summary>
        /// Address and token are stored on every call, but listeners are notified only when the
        /// token is non-null and differs from the last one seen.
        /// </summary>
        public override void onAuthenticationAddressChanged(WebClientAddressInfo addressInfo)
        {
            WCAddress = addressInfo.getWCAddress();
            WCToken = addressInfo.getAuthenticationToken();

            // For example, if WCPreviousToken is empty and token A arrives, listeners are notified
            // and A is remembered; a second A is ignored, and a null token never notifies.
            if (WCToken != null && !WCToken.Equals(WCPreviousToken))
            {
                WCPreviousToken = WCToken;
                log.info("New authentication received");

                notifyPridaLorLifecycleEventListenerAboutNewAuthentication();
            }
            else
            {
                log.info("New authentication received; however, is the same one - do nothing");
            }
        }
        #endregion

        #region Task listener methods
        /// <summary>
        /// Called by SDK when an exception has occurred during task execution.
        /// </summary>
        /// <param name="e">Exception causing SDK internal communication problems.</param>
        public void onExecutionFailed(Exception e)
        {
            // Called by the SDK when the licence task throws; the task is dropped and no retry is
            // scheduled here.
            log.error("License information retrieval has failed {0}", e);

            lock (licenseInfoTaskLock)
            {
                // Clearing the field lets the next CONNECTED event or limited-mode change start a
                // new task.
                licenseInfoTask = null;
                log.error("Failed to retrieve license.");
            }
            // Only adds a log hint for this message text; the handling is the same either way.
            if (e.Message.Contains("Web Client address was not found"))
            {
                log.info("Probably there is no settings configured for Fusion Client");
            }
        }

        /// <summary>
        /// Called by SDK when the Provider was not available or communication was not possible after
        /// maximum number of attempts for SDK internal communication.
        /// </summary>
        /// <param name="attempts">Total number of attempts made by SDK internal communication</param>
        public void onExecutionStopped(int attempts)
        {
            // The SDK gave up after the given number of attempts; no further request is made until
            // another event calls retrieveLicense.
            log.warning("The license information retrieval task has been stopped after " + attempts + " attempts");

            lock (licenseInfoTaskLock)
            {
                // Cleared under the same lock retrieveLicense uses, so a new task can be created
                // afterwards.
                licenseInfoTask = null;
            }

            // Features are switched off as if the link had dropped, but connectionStatus and
            // pridaLorAvailable are left unchanged.
            FeatureAccessor.onPridaLorDisconnected();
        }

        /// <summary>
        /// Called by SDK when the task has been executed successfully.
        /// </summary>
        /// <param name="result">License information retrieved from the service.</param>
        public void onExecutionSucceeded(Object result)
        {
            // Handles the successful result of the licence task under licenseInfoTaskLock.
            log.info("License information successfully retrieved");

            lock (licenseInfoTaskLock)
            {
                try
                {
                    licenseInfoTask = null;
                    // If the result is not this type, or a member used below is null, the
                    // exception is caught below and a delayed retry follows.
                    LicenseInformationTaskData taskData = (LicenseInformationTaskData)result;

                    // With no licence the startup stops here. pridaLorAvailable stays as it was,
                    // the timer is not touched and listeners are not notified.
                    if (taskData.License == LicenseType.NONE)
                    {
                        // The method simply returns after this log message.
                        log.info("No license retrieved, so stopping startup");
                    }
                    else
                    {
                        // Features are enabled with the licence and profile before the flag and
                        // listeners are updated.
                        FeatureAccessor.onPridaLorAvailable(taskData.License, taskData.Profile);

                        // The flag is set before notifyPridaLorLifecycleEventListener runs, so
                        // the delayed listener callbacks see the platform as available.
                        pridaLorAvailable = true;
                        // Overwrites LimiteMode directly, without the limited-mode notification
                        // that onLimitedModeStatusChanged sends.
                        LimiteMode = taskData.LimitedModeActive;
                        WCAddress = taskData.WCAddressInfo.getWCAddress();
                        WCToken = taskData.WCAddressInfo.getAuthenticationToken();


                        // Uses the PluginIntegration status from the most recent component info;
                        // if no component info has arrived yet the flag is still false.
                        if (externalConfiguratorOK)
                        {
                            log.debug("PluginIntegration status ok -> reload external configuration");
                            // Fires the external configuration callback once after 1000 ms on a
                            // timer thread, so this lock is not held while it runs.
                            timer.Change(1000, Timeout.Infinite);
                        }
                        else
                        {
                            log.debug("PluginIntegration status NOT ok -> cancel reload of external configuration");
                            // Cancels a callback armed by an earlier result that has not fired
                            // yet.
                            timer.Change(Timeout.Infinite, Timeout.Infinite);
                        }

                        notifyPridaLorLifecycleEventListener();
                    }
                }
                catch (Exception e)
                {
                    log.error("Initialization failed {0}", e);

                    // retrieveLicense takes licenseInfoTaskLock again; C# locks are reentrant on
                    // the same thread, and since the field was cleared above a new delayed task is
                    // created if still connected.
                    retrieveLicense(true);
                }
            }
        }
        #endregion

        #region ConfigurationChanged

        /// <summary>
        /// Called when Outlook plug-in configuration was changed.
        /// If the automatic Startup flag was set to false before openning
        /// Outlook, the pipe is not created on that moment and maybe the
        /// pipe still not exist when plugin try to connect to it.
        /// For that reason we force here the creation of the pipe when 
        /// the automatic Startup is true
        /// </summary>
        public void onConfigurationChanged()
        {
            // Reacts only when the automatic start setting changed compared with the stored value.
            Boolean newODCStart = ConfigurationManager.readConfiguration().isAutomaticStartup();

            // For example, with the stored value false and the new value true, the flag is updated
            // and the IPC endpoint is started if Exchange reports a connection; an unchanged value
            // does nothing.
            if (newODCStart != automaticOdcStart)
            {
                log.info("There are changes on the configuartion regarding the ODC startup behaviour when the exchange is connected.");
                automaticOdcStart = newODCStart;

                if (automaticOdcStart)
                {
                    log.info("Now start the ODC automaticaly after changes on the configuration.");
                    // The endpoint is started only with a live Exchange connection; otherwise only
                    // the flag changes.
                    if(ExchangeServerEx.isConnectedEx())
                        lifecycleManager.startIpcEndpoint();
                }
                else
                {
                    log.info("Don't start the ODC automaticaly.");
                    // The endpoint is stopped whenever automatic start is switched off, whatever
                    // the Exchange state.
                    lifecycleManager.stopIpcEndpoint();
                }
            }
        }
#endregion
        /// <summary>
        /// Returns the availability flag, true only after a licence other than NONE has been
        /// received and until a disconnect or stop.
        /// </summary>
        public Boolean isPridaLorAvailable()
        {
            return pridaLorAvailable;
        }


        /// <summary>
        /// Acts only from NOT_CONNECTED, so a repeated call while connected does not trigger
        /// another licence fetch.
        /// </summary>
        public void startLifecycleObserver()
        {
            if (connectionStatus == ConnectionStatus.NOT_CONNECTED)
            {
                log.info("Enabling the GUI, because Exchange connection was detected");

                // Goes through the same handler as an SDK event, so the status, licence fetch and
                // listener behaviour are identical.
                onConnectionStatusChanged(ConnectionStatus.CONNECTED);
            }
        }



        /// <summary>
        /// Acts only from CONNECTED; any other non-NOT_CONNECTED status is left as it is.
        /// </summary>
        public void stopLifecycleObserver()
        {
            if (connectionStatus == ConnectionStatus.CONNECTED)
            {
                log.info("Do not close the Pipe... only disabling the GUI, because NO Exchange connection was detected");

                // Goes through the SDK event handler, so availability is cleared, the licence
                // recalled and listeners informed, and the lifecycle manager may be started again
                // if configured.
                onConnectionStatusChanged(ConnectionStatus.NOT_CONNECTED);
            }
        }
    }
}
