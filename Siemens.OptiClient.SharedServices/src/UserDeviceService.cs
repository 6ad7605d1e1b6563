/*
 * Mirrors one user's devices and named device lists from a remote user service into two local hash
 * tables, pushes the user's edits back to that service and raises the base class's device events.
 * The event broker's Connected event starts the event worker and a start thread running
 * StartServiceTask, which connects with randomized back-off, checks the license, subscribes to
 * this user's userservice events and loads the initial device list. EventBroker__DeviceEvent
 * dispatches each notification by its DTO type into InsertEntry, DeleteEntry and
 * InsertOrUpdateNamedDeviceListEntry, which change the tables and queue the matching events on the
 * eventHandler worker thread. The preferred device is tracked in incomingOutgoingDeviceInfo. A
 * requested preferred change starts a ten second timer, and if no confirming notification stops
 * it, the whole list is reloaded from the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Data;

using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Diagnostics;

using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.UserService;
using Siemens.Symphonia.Services.UserWebService;
using NamedDeviceListDTO = Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO;
using UserIdentityDTO = Siemens.Symphonia.Services.UserWebService.UserIdentityDTO;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.ILookup;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Data;
using Siemens.OptiClient.Common;
using ComponentInfo = Siemens.OptiClient.Common.ComponentInfo;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;

using DeviceDTO = Siemens.Symphonia.Services.UserWebService.DeviceDTO;
using TargetDTO = Siemens.Symphonia.Services.UserWebService.TargetDTO;

namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// Summary description for UserDeviceService.
    /// </summary>
    public class UserDeviceService : Siemens.OptiClient.UserDeviceService.UserDeviceService
    {
        // used methods in SharedServicesProvider:
        // * For Connect/Disconnect des service
        // * for information about caller id name
        #region private members

        WorkerThread eventHandler = new WorkerThread("SSUDS");

        /// <summary>
        /// Status item shown through the provider. Start adds it and Stopp removes it;
        /// StartServiceTask and UserDeviceManagement_ConnectedChanged switch it between OK and
        /// ERROR with the disconnect texts.
        /// </summary>
        private ComponentInfo.InfoItem m_infoitem = new ComponentInfo.InfoItem("UserServiceService", ComponentInfo.ComponentStates.OK,"","");

        /// <summary>
        /// Created already in the ERROR state. CheckLicense hands it to the provider on each of its
        /// three failure paths. All static initializers run before instance initializers, so
        /// WARNING_NO_LICENSE, declared further down, is already loaded when this item is built.
        /// </summary>
        private ComponentInfo.InfoItem m_infoItemLicense = new ComponentInfo.InfoItem("UserDeviceService", ComponentInfo.ComponentStates.ERROR, "User Device Service License", WARNING_NO_LICENSE);

        /// <summary>
        /// Loaded once per type. These texts become the Message of the exceptions thrown by the
        /// create, delete, update and set-preferred methods, which replace the server's error with
        /// one of them.
        /// </summary>
        static readonly String l_sErrorDeviceCreate = Lng.GetString("UserDeviceService", "errorDeviceCreate.Text", "The device can not be created.");
        static readonly String l_sErrorDeviceDelete = Lng.GetString("UserDeviceService", "errorDeviceDelete.Text", "The device can not be deleted.");
        static readonly String l_sErrorDeviceUpdate = Lng.GetString("UserDeviceService", "errorDeviceUpdate.Text", "The device can not be updated.");
        static readonly String l_sErrorDeviceSetPreferred = Lng.GetString("UserDeviceService", "errorDeviceSetPreferred.Text", "The device can not be set as the preferred device.");

        static readonly String l_sErrorConvertLocalToGnf = Lng.GetString("UserDeviceService", "errorConvertLocalToGnf.Text", "The local number can not be converted to the Global Number Format.");

        /// <summary>
        /// AddNamedDeviceLists and UpdateNamedDeviceLists both report failure with the create text,
        /// because they make the same server call; DeleteNamedDeviceLists uses the delete text.
        /// </summary>
        static readonly String l_sErrorNamedDeviceListCreate = Lng.GetString("UserDeviceService", "errorNamedDeviceListCreate.Text", "The named device list can not be created.");
        static readonly String l_sErrorNamedDeviceListDelete = Lng.GetString("UserDeviceService", "errorNamedDeviceListDelete.Text", "The named device list can not be deleted.");

        /// <summary>
        /// Texts for ValidateDevice. The "Specified" variants take the device name through {0}, and
        /// the "Unspecified" ones are chosen when the device has no usable name to put in the
        /// message.
        /// </summary>
        static readonly String l_sErrorMissingName = Lng.GetString("UserDeviceService", "errorMissingName.Text", "A device is missing its name.");
        static readonly String l_sErrorMissingAddressSpecified = Lng.GetString("UserDeviceService", "errorMissingAddress.Text", "Device '{0}' is missing its address.");
        static readonly String l_sErrorInvalidAddressSpecified = Lng.GetString("UserDeviceService", "errorInvalidAddress.Text", "Device '{0}' has an invalid address.");
        static readonly String l_sErrorMissingAddressUnspecified = Lng.GetString("UserDeviceService", "errorMissingNameAddress.Text", "A device is missing its address.");
        static readonly String l_sErrorInvalidAddressUnspecified = Lng.GetString("UserDeviceService", "errorInvalidNameAddress.Text", "A device has an invalid address.");
        /// <summary>
        /// The range in these texts matches MIN_RNA and RNA_MAX_VALUE, which ValidateDevice checks.
        /// </summary>
        static readonly String l_sErrorInvalidRnaTimeoutSpecified = Lng.GetString("UserDeviceService", "errorInvalidRnaTimeoutSpecified255.Text", "Device '{0}' has an invalid ring no answer timeout value (it must be between -1 and 255).");
        static readonly String l_sErrorInvalidRnaTimeoutUnspecified = Lng.GetString("UserDeviceService", "errorInvalidRnaTimeoutUnspecified255.Text", "A device has an invalid ring no answer timeout value (it must be between -1 and 255).");

        // constants
        private const int TARGETDTO_TYPE_DEVICE = 0;

        /// <summary>
        /// Values of TargetDTO.type: 0 marks a single device as preferred target and 1 a named
        /// device list. The same values are stored in PreferredDeviceTypeForIncominCall and steer
        /// GetPreferredDevice.
        /// </summary>
        private const int TARGETDTO_TYPE_NAMED_DEVICE_LIST = 1;
        /// <summary>
        /// Inclusive bounds for the ring-no-answer timeout: -1 and 255 pass ValidateDevice, while
        /// -2 and 256 each add an error message.
        /// </summary>
        private const int MIN_RNA = -1;
        private const int RNA_MAX_VALUE = 255;

        #region Disconnect/Reconnect UserDeviceService strings
        /// <summary>
        /// Disconnect/Reconnect - text displayed, if UserdeviceService is disconnected from server
        /// </summary>
        private static readonly String l_sDisconnectText = Lng.GetString("UserDeviceService", "DisconnectText.Text", "UserService is not connected");
        /// <summary>
        /// Disconnect/Reconnect UserDeviceService - text displayed in field 'solution' to this problem, if UserdeviceService is disconnected from server
        /// </summary>
        private static readonly String l_sDisconnectSolutionText = Lng.GetString("UserDeviceService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        /// <summary>
        /// Disconnect/Reconnect UserDeviceService - text displayed, if server is offline
        /// </summary>
        private static readonly String l_sConnectionProblemText = Lng.GetString("UserDeviceService", "ConnectionProblemText.Text", "UserDeviceService service has lost the connection to the PridaLor server.");
        #endregion Disconnect/Reconnect UserDeviceService strings

        /// <summary>
        /// Formatted with the device address. AddDevice and AddDevices use it when the server's
        /// inner SOAP fault text contains "not convertible to normalized number".
        /// </summary>
        private static readonly String l_sErrorNumberCannotBeNormalized = Lng.GetString("UserDeviceService", "errorNumberCanNotBeNormalized.Text", "The number '{0}' can not be converted to a normalized number by server. Device can not be created.");

        /// <summary>
        /// Static but not readonly. The license item's description is taken from it when each
        /// instance is built.
        /// </summary>
        private static string WARNING_NO_LICENSE = Lng.GetString("UserDeviceService", "warningMessageNoLicense", "No license available.");

        /// <summary>
        /// Source of the Connected and Disconnected lifecycle events and of the userservice
        /// subscription that feeds EventBroker__DeviceEvent.
        /// </summary>
        private EventBrokerService m_eventBrokerService;

        /// <summary>
        /// UserDeviceService holds incomingOutgoingDeviceInfo object with all informations such as "lastness"
        /// about incoming and outgoing preferred device.
        /// </summary>
        private IncomingOutgoingDeviceInfo incomingOutgoingDeviceInfo;

        // Connections
        SharedServicesProvider m_provider = null;

        /// <summary>
        /// User Device Management service PridaLorService library used to connect User Device Management service
        /// </summary>
        UserServiceManagement m_UserDeviceManagement = null;

        /// <summary>
        /// Runs StartServiceTask off the caller's thread. Start starts it and Stopp stops it.
        /// </summary>
        StartDelegateThread m_StartDelegateThread = null;
        /// <summary>
        /// Built once in the constructor so that the same delegate instance is handed to Subscribe.
        /// </summary>
        EventHandler<EventBrokerEventArgs> m_eventBrokerEventHandler = null;
        /// <summary>
        /// One-shot guard for preferred-device changes. FirePreferredDeviceChangingEvent starts it
        /// and FirePreferredDeviceChangedEvent stops it; if it elapses first, the full device list
        /// is reloaded.
        /// </summary>
        System.Timers.Timer m_timerDeviceChanging = null;

        /// <summary>
        /// Cache of the user's devices keyed by device ID string. It is a synchronized Hashtable,
        /// so single calls are thread-safe, while the multi-step changes lock its SyncRoot.
        /// </summary>
        private Hashtable deviceTable;

        /// <summary>
        /// These triggers are bound to the base class On* methods in CreateEventDelegates. The
        /// Fire* methods wrap them in EventTriggerTask objects queued on eventHandler, so listeners
        /// run on that worker thread rather than on the thread that changed the tables.
        /// </summary>
        private EventTrigger<PreferredDeviceEventArgs> onPreferredDeviceChangedDelegate;

        private EventTrigger<PreferredDeviceEventArgs> onPreferredDeviceChangingDelegate;

        private EventTrigger<DeviceListEventArgs> onDeviceAddedDelegate;

        private EventTrigger<DeviceListEventArgs> onDeviceUpdatedDelegate;

        private EventTrigger<DeviceListEventArgs> onDeviceDeletedDelegate;

        private EventTrigger<NamedDeviceListsEventArgs> onNamedDeviceListAddedDelegate;

        private EventTrigger<NamedDeviceListsEventArgs> onNamedDeviceListUpdatedDelegate;

        private EventTrigger<NamedDeviceListsEventArgs> onNamedDeviceListDeletedDelegate;

        /// <summary>
        /// Cache of named device lists keyed by list ID. The members of each list are the same
        /// DeviceInfo objects that deviceTable holds, because
        /// ConvertNamedDeviceListDTOToNamedDeviceList resolves them through GetDevice.
        /// </summary>
        Hashtable namedDeviceTable;

        #endregion private members

        #region Ctor/Dispose
        /// <summary>
        /// Builds the delegates, tables and timer before the try block, so they exist even if the
        /// wiring below fails. Nothing connects here: work starts only when the event broker raises
        /// Connected.
        /// </summary>
        internal UserDeviceService(Provider provider, EventBrokerService eventBrokerService) :
            base(provider, string.Empty, string.Empty)
        {
            // Must come before any Fire* call, because those calls hand these delegates to the
            // worker.
            CreateEventDelegates();
            this.incomingOutgoingDeviceInfo = new IncomingOutgoingDeviceInfo();

            // The tables must exist before any handler is wired, because Stopp and the event
            // handlers use them without null checks.
            InitDevices();
            InitNamedDevices();
            InitializeChangingDeviceTimerSettings();

            if (TraceActive) TWE(@"UserDeviceService._ctor", null);
            
            try
            {
                // The as cast yields null for any other provider type, and StartServiceTask then
                // skips the whole connect sequence.
                m_provider = provider as SharedServicesProvider;
                m_eventBrokerService = eventBrokerService;

                m_eventBrokerEventHandler = new
                    EventHandler<EventBrokerEventArgs>(EventBroker__DeviceEvent);

                // StartServiceTask is passed as the thread's work delegate.
                m_StartDelegateThread = new Siemens.Runtime.Threading.StartDelegateThread(@"UserDeviceServiceStartDelegateThread", System.Threading.ThreadPriority.Normal, 500, new MethodDelegate(StartServiceTask), null);

                // If eventBrokerService is null, the NullReferenceException here is caught below
                // and reported, construction still completes, and the service never connects.
                m_eventBrokerService.Connected += new EventHandler(m_provider_Connected);
                m_eventBrokerService.Disconnected += new EventHandler(m_provider_Disconnected);
            }
            catch (Exception exc)
            {
                // Wiring failures are reported and swallowed, so the constructor does not throw
                // for them.
                Failure.DoException(exc);
            }

            if (TraceActive) TWL(@"UserDeviceService._ctor", null);
        }
        #endregion Ctor/Dispose

        /// <summary>
        /// Drops the connection state and empties both caches whenever the event broker
        /// disconnects.
        /// </summary>
        private void m_provider_Disconnected(object sender, EventArgs e)
        {
            // Set before Stopp so that callers checking IsConnected stop using the service before
            // the tables are cleared.
            IsConnected = false;
            Stopp();
        }

        /// <summary>
        /// Restarts the event worker and the connect thread on every event-broker reconnect.
        /// </summary>
        private void m_provider_Connected(object sender, EventArgs e)
        {
            // Started before the connect thread, so the worker is running when the initial load
            // queues its events.
            eventHandler.Start();
            Start();
        }

        /// <summary>
        /// Returns true unless the license service is missing, returns no license, or reports
        /// LicenseNotFound or LicenseInvalid; each false path also publishes the license info item.
        /// </summary>
        private bool CheckLicense()
        {
            // Looked up on each call through the platform's service registry; a null result means
            // no license service is registered.
            ILicenseService m_licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
            if (null == m_licenseService)
            {
                if (Trace.Active) TW("UserDeviceService - could't find license service");
                m_provider.AddInfoItem(m_infoItemLicense);
                return false;
            }

            Siemens.Platform.Licensing.License m_license = m_licenseService.RequestLicense("Siemens.OptiClient.SharedServices.UserDeviceService");
            if (null == m_license)
            {
                if (Trace.Active) TW("UserDeviceSevice - _license(Siemens.OptiClient.SharedServices.UserDeviceService) == null");
                m_provider.AddInfoItem(m_infoItemLicense);
                return false;
            }

            // Only these two states reject; any other LicenseState value counts as licensed.
            if (m_license.State == Siemens.Platform.Licensing.LicenseState.LicenseNotFound || m_license.State == Siemens.Platform.Licensing.LicenseState.LicenseInvalid)
            {
                m_provider.AddInfoItem(m_infoItemLicense);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Configures a single-shot timer of 10000 ms. AutoReset false means that one start gives
        /// at most one Elapsed call.
        /// </summary>
        private void InitializeChangingDeviceTimerSettings()
        {
            m_timerDeviceChanging = new System.Timers.Timer();
            m_timerDeviceChanging.AutoReset = false;
            m_timerDeviceChanging.Interval = 10000;
            m_timerDeviceChanging.Elapsed += new System.Timers.ElapsedEventHandler(TimerDeviceChanging_Elapsed);
        }

        /// <summary>
        /// Publishes the status item and starts the connect thread; exceptions are reported through
        /// Failure and not rethrown to the event broker.
        /// </summary>
        void Start()
        {
            TWE(@"Start", null);
            try
            {
                m_provider.AddInfoItem(m_infoitem);
                m_StartDelegateThread.Start();
            }
            catch (Exception exc)
            {
                Failure.DoException(exc);
            }
            TWL(@"Start", null);
        }

        /// <summary>
        /// Tears down in this order: status item, connect thread, caches, event worker.
        /// </summary>
        internal void Stopp()
        {
            m_provider.RemoveInfoItem(m_infoitem);
            m_StartDelegateThread.Stop();

            // Clearing the tables directly queues no delete events, unlike
            // ClearDeviceTableAndNamedDeviceListTable, which goes through DeleteEntry.
            deviceTable.Clear();
            namedDeviceTable.Clear();
            eventHandler.Shutdown();
        }

        /// <summary>
        /// Runs on the start thread. It loops until UserServiceManagement.Start succeeds or the
        /// provider does not want to stay connected. After success it checks the license, hooks
        /// connection changes, subscribes to this user's events, loads the cache and marks the
        /// service connected. Aborting the thread is swallowed, and any other failure is only
        /// traced, leaving IsConnected as it was.
        /// </summary>
        private void StartServiceTask()
        {
            if (TraceActive)
                TWE(@"StartServiceTask", null);
            try
            {
                if (null != m_provider)
                {
                    ServiceResultArgs connectRes;
                    // initFactor grows by one per failed attempt, and the delay is initFactor
                    // times minDelayInterval times a random fraction in [0,1), capped at
                    // maxDelayInterval.
                    int initFactor = 1;
                    int minDelayInterval = 3000;
                    int maxDelayInterval = 60000;
                    System.Random random = new Random();
                    do
                    {
                        // The old instance is unhooked and cleaned up before being replaced, so it
                        // can no longer raise ConnectedChanged into this service.
                        if (m_UserDeviceManagement != null)
                        {
                            m_UserDeviceManagement.ConnectedChanged -= new EventHandler(UserDeviceManagement_ConnectedChanged);
                            m_UserDeviceManagement.CleanUp();
                            m_UserDeviceManagement = null;
                        }

                        //Old object must be free so GC can delete object in memory
                        m_UserDeviceManagement = new UserServiceManagement();

                        // All connection settings come from the provider's parameters, and the
                        // password is read through PasswordDecrypt.
                        connectRes = m_UserDeviceManagement.Start(m_provider.Parameters.Connection.Server, m_provider.Parameters.Connection.Port,
                            m_provider.Parameters.Connection.Userid, m_provider.Parameters.Connection.PasswordDecrypt, m_provider.Parameters.Connection.UseHttps, m_provider.Parameters.Connection.UseStandardProxy, m_provider.Parameters.Connection.SingleSignOn);
                        if (!connectRes.Successful)
                        {
                            // With KeepConnected false, one failure ends the loop; Successful
                            // stays false, so the subscription block below is skipped.
                            if (m_provider.KeepConnected == false) break;

                            // Worked example: the first failure uses factor 1, so up to 2999 ms;
                            // the fifth uses factor 5, so up to 14999 ms. From the 21st attempt
                            // the product can pass 60000, which the cap below then enforces.
                            int ivDelayTimeMSec = (int)(initFactor++ * minDelayInterval * random.NextDouble());

                            if (ivDelayTimeMSec > maxDelayInterval)
                                ivDelayTimeMSec = maxDelayInterval;

                            m_infoitem.ChangeTo(ComponentInfo.ComponentStates.ERROR, l_sDisconnectText, l_sDisconnectSolutionText);
                            TW(@"delayTime for reconnect = " + ivDelayTimeMSec.ToString());
                            // A computed delay of 9000 ms therefore passes 900 ms to
                            // WaitingForReconnect.
                            int delayMilliSec = ivDelayTimeMSec / 10; // 1/10 because of 10 try (to connevct), for explanation see - Service facke
                            m_UserDeviceManagement.WaitingForReconnect(delayMilliSec);

                        }
                    } while (!connectRes.Successful);
                    if (connectRes.Successful)
                    {
                        // A missing license ends the task after a successful connect: no events
                        // are subscribed, nothing is loaded and IsConnected is not set.
                        if (CheckLicense() == false)
                        {
                            return;
                        }

                        // Hooked only after connect and license succeed, so earlier attempts'
                        // instances never report into this service.
                        m_UserDeviceManagement.ConnectedChanged += new EventHandler(UserDeviceManagement_ConnectedChanged);
                        // Limits events to this user's identity; a SymUserId of user1 gives the
                        // filter identity = 'user1'.
                        var deviceFilterString = @"identity = '" + m_provider.Parameters.Connection.SymUserId + @"'";
                        TW(@"Subscribe for userservice events, Filter: " + deviceFilterString);
                        // Notifications for this filter arrive in EventBroker__DeviceEvent through
                        // the handler built in the constructor.
                        m_eventBrokerService.Subscribe(@"userservice", deviceFilterString, m_eventBrokerEventHandler);
                        // Runs after subscribing, so notifications that arrive during the load go
                        // through the same InsertEntry and InsertOrUpdate paths as the load and
                        // merge by ID.
                        InitService();
                        m_infoitem.ChangeTo(ComponentInfo.ComponentStates.OK, string.Empty, string.Empty);
                        IsConnected = true;
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception exc)
            {
                // Failures here, including those rethrown from the initial load, end the task
                // without retry; they are only traced when tracing is on.
                if (TraceActive)
                {
                    TW(@"StartServiceTask:" + exc.Message);
                    Failure.DoStackTrace(exc);
                }
            }

            if (TraceActive)
            {
                // Memory usage is logged only when tracing is active.
                SystemInfo3.LogMemoryUsage(@"UserDeviceService started");
                TWL(@"StartServiceTask", null);
            }
        }

        /// <summary>
        /// Copies the management object's Connected flag into IsConnected and the status item; it
        /// does not start a reconnect.
        /// </summary>
        private void UserDeviceManagement_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_UserDeviceManagement.Connected)
            {
                IsConnected = true;
                m_infoitem.ChangeTo(ComponentInfo.ComponentStates.OK);
            }
            else
            {
                IsConnected = false;
                m_infoitem.ChangeTo(ComponentInfo.ComponentStates.ERROR, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

        #region User Device event handler
        /// <summary>
        /// Dispatches one event-broker notification by testing its DTO against each known event
        /// type with as. A DTO of any other type falls through every test and is ignored. Device
        /// DTOs are first converted to the user web service type, which the tables and converters
        /// work with. Exceptions are passed to Failure.DoDevelopmentRequest and are not rethrown to
        /// the broker.
        /// </summary>
        public void EventBroker__DeviceEvent(object sender, EventBrokerEventArgs e)
        {
            TWE("EventBroker__DeviceEvent", null);

            // Switch types of events: eventbroker suscribtion "userservice", only identity specific events, together with an subtype eventbroker filter: only device type create,update,delete events
            try
            {
                // The payload type alone decides the action; the sender is not used.
                Object objEventDto = e.EventDto;
                DeviceCreateEvent deviceCreateEvent = objEventDto as DeviceCreateEvent;
                DeviceDTO deviceDTO = null;

                // switch for device create
                if (deviceCreateEvent != null)
                {
                    // The event-broker and user web service DeviceDTO are distinct types with the
                    // same fields, hence the copy before the add handler.
                    deviceDTO = this.ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(deviceCreateEvent.deviceDTO);
                    this.EventBroker_UserDeviceAddedEvent(deviceDTO);
                }

                // switch for device delete       
                DeviceDeleteEvent deviceDeleteEvent = objEventDto as DeviceDeleteEvent;
                if (deviceDeleteEvent != null)
                {
                    deviceDTO = this.ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(deviceDeleteEvent.deviceDTO);
                    this.EventBroker_UserDeviceDeletedEvent(deviceDTO);
                }

                // Switch device updated
                DeviceUpdateEvent deviceUpdateEvent = objEventDto as DeviceUpdateEvent;
                if (deviceUpdateEvent != null)
                {
                    deviceDTO = this.ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(deviceUpdateEvent.deviceDTO);
                    this.EventBroker_UserDeviceUpdatedEvent(deviceDTO);
                }

                // Switch for NamedDeviceListCreateEvent
                NamedDeviceListCreateEvent nDevCreateEvent = objEventDto as NamedDeviceListCreateEvent;
                if (nDevCreateEvent != null)
                {
                    // Named-list notifications carry only the list ID, which the handlers use to
                    // fetch the current list from the server.
                    this.EventBroker_UserNamedDeviceListAddedEvent(nDevCreateEvent.namedDeviceList);
                }

                // Switch for NamedDeviceListDeleteEvent
                NamedDeviceListDeleteEvent nDevDeleteEvent = objEventDto as NamedDeviceListDeleteEvent;
                if (nDevDeleteEvent != null)
                {
                    this.EventBroker_UserNamedDeviceListDeletedEvent(nDevDeleteEvent.namedDeviceList);
                }

                // Switch for NamedDeviceListUpdateEvent
                NamedDeviceListUpdateEvent nDevUpdateEvent = objEventDto as NamedDeviceListUpdateEvent;
                if (nDevUpdateEvent != null)
                {
                    this.EventBroker_UserNamedDeviceListUpdatedEvent(nDevUpdateEvent.namedDeviceList);
                }

                // Switch for PreferredDeviceChangeEvent
                // NOTE: deviceDTO in PreferredDeviceChangeEvent can be Null and IS MEANING BY SYMPHONIA the device was deleted (, not because SetPreferredDevice was never set)
                PreferredDeviceChangeEvent preferredDeviceChangeEvent = objEventDto as PreferredDeviceChangeEvent;
                if (preferredDeviceChangeEvent != null)
                {
                    // Here a null device is passed on unchanged and results in a preferred-changed
                    // event with a null device.
                    if (preferredDeviceChangeEvent.deviceDTO != null)
                    {
                        deviceDTO = this.ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(preferredDeviceChangeEvent.deviceDTO);
                    }

                    // deviceDTO in Event can be Null and IS MEANING BY SYMPHONIA the device was deleted
                    this.EventBroker_UserPreferredDeviceChanged(deviceDTO);
                }

                // Switch for PreferredTargetChangeEvent
                PreferredTargetChangeEvent preferredTargetChangeEvent = objEventDto as PreferredTargetChangeEvent;
                // A notification without a preferred target is ignored.
                if (preferredTargetChangeEvent != null)
                {
                    Siemens.Symphonia.Services.UserWebService.TargetDTO userWebServiceTargetDTO = null;
                    if (preferredTargetChangeEvent.preferredTarget != null)
                    {
                        userWebServiceTargetDTO = this.ConvertEventBrokerTargetDTOToUserWebServiceTargetDTO(preferredTargetChangeEvent.preferredTarget);
                    }
                    if (userWebServiceTargetDTO != null)
                    {
                        this.EventBroker_UserPreferredTargetChanged(userWebServiceTargetDTO);
                    }
                }
            }
            catch (Exception exc)
            {
                Failure.DoDevelopmentRequest(exc);
            }

            TWL("EventBroker__DeviceEvent", null);
        }

        #endregion User Device event handler

        #region Initialize Internal DeviceInfo Table
        /// <summary>
        /// Initialize Service
        /// </summary>
        private void InitService()
        {
            if (TraceActive)
                TWE(@"InitService", null);

            // Get current device list from server to update internal storage
            // update internal store with latest devices from server
            GetInitialDevicesFromServerAndUpdateInternalStore();

            if (TraceActive)
                TWL(@"InitService", null);
        }
        #endregion Initialize Internal DeviceInfo Table

        #region Get Initial Device List from User Device Management Service
        /// <summary>
        /// Get Initial Device List From Server And Update Internal Store
        /// </summary>
        private void GetInitialDevicesFromServerAndUpdateInternalStore()
        {
            // update internal store with latest devices from server
            TWE("UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore", null);
            // Called at startup through InitService and again when the preferred-change timer
            // expires. It fetches the full list, caches devices and then named lists, and applies
            // the server's preferred target. For a named-list target it writes the preferable
            // member back to the server. Fetch failures are thrown to the caller.
            DeviceListDTO deviceListDTO = null;
            UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            try
            {
                // One round trip returns the devices, named lists and preferred target together.
                DeviceListDtoResultArgs deviceListDTOResultArgs = m_UserDeviceManagement.GetDeviceList(userDTO);
                if (deviceListDTOResultArgs.Successful)
                {
                    deviceListDTO = deviceListDTOResultArgs.DeviceListDto;
                }
                // An unsuccessful result rethrows the service's own exception when one is present;
                // otherwise it throws a generic one.
                if (!deviceListDTOResultArgs.Successful)
                {
                    if (deviceListDTOResultArgs.Exception != null)
                    {
                        throw deviceListDTOResultArgs.Exception;
                    }
                    else
                    {
                        throw new Exception(@"Can not get device list from server");
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW(@"UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore exception:" + exc.StackTrace);
                }
                throw exc;
            }

            // Merging never removes entries: devices that exist locally but not on the server stay
            // in deviceTable.
            if (deviceListDTO != null)
            {
                // Add all devices from server to internal store

                foreach (DeviceDTO devDTO in deviceListDTO.devList)
                {
                    // Devices are cached before the named lists, because converting a list
                    // resolves each member by ID in deviceTable and throws for any unknown member.
                    this.AddEntry(this.ConvertDeviceDTOtoDeviceInfo(devDTO));
                }

                // Add all named device lists from sever to internal store
                if (deviceListDTO.namedDeviceLists != null)
                {
                    foreach (NamedDeviceListDTO nDevDTO in deviceListDTO.namedDeviceLists)
                    {
                        // The converter returns null for a list without devices, and
                        // InsertOrUpdateNamedDeviceListEntry then skips it with a trace.
                        this.InsertOrUpdateNamedDeviceListEntry(this.ConvertNamedDeviceListDTOToNamedDeviceList(nDevDTO));
                    }
                }

                // Set preferred device
                Siemens.Symphonia.Services.UserWebService.TargetDTO preferredTargetDTO = deviceListDTO.preferredTarget;
                if (preferredTargetDTO != null)
                {
                    // For a device target the incoming and outgoing IDs are set equal, which is
                    // the case GetPreferredDevice reports as a plain device.
                    if (preferredTargetDTO.type == TARGETDTO_TYPE_DEVICE)
                    {

                        this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_DEVICE;
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = preferredTargetDTO.id;
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = preferredTargetDTO.id;

                        // GetDevice returns null when the target ID is not in deviceTable.
                        DeviceInfo theDevice = this.GetDevice(preferredTargetDTO.id);
                        if (TraceActive)
                        {
                            TW(@"UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore. preferred target is a device" + theDevice.ToString());
                        }
                        // Fired during the load as well, so listeners learn the initial preferred
                        // device; it also stops a pending change timer.
                        this.FirePreferredDeviceChangedEvent(theDevice);
                    }

                    // For a named-list target, only the incoming side points at the list; the
                    // outgoing side is chosen from its members below.
                    if (preferredTargetDTO.type == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
                    {
                        if (TraceActive)
                        {
                            TW(@"UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore. preferred target is a named device list::" + preferredTargetDTO.id);
                        }
                        this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = preferredTargetDTO.id;

                        // The list was cached just above from the same server response.
                        NamedDeviceList nDevList = this.GetNamedDeviceListByID(preferredTargetDTO.id);
                        // device on this list which is marked prefered in list
                        Siemens.OptiClient.UserDeviceService.DeviceInfo[] devArray = nDevList.List;
                        DeviceInfo pDevDTO = null;
                        // The first member flagged Preferable wins. For members A (not
                        // preferable), B and C (both preferable), B is chosen.
                        foreach (DeviceInfo curDevDTO in devArray)
                        {
                            if (curDevDTO.Preferable == true)
                            {
                                pDevDTO = curDevDTO;
                                break;
                            }
                        }
                        Siemens.Symphonia.Services.UserWebService.DeviceDTO newPrefDevDTO = null;
                        if (pDevDTO != null)
                        {
                            newPrefDevDTO = this.ConvertDeviceInfotoDeviceDTO(pDevDTO);
                            // The outgoing ID changes only when a preferable member exists;
                            // otherwise it keeps its earlier value.
                            this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = pDevDTO.ID;
                        }
                        // The target is rebuilt from the cached list so that it can be sent back
                        // to the server.
                        Siemens.Symphonia.Services.UserWebService.TargetDTO type2Target = new TargetDTO();
                        type2Target.id = nDevList.ID;
                        type2Target.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;

                        try
                        {
                            // With a preferable member, one combined call sets both target and
                            // device, and the changed event carries the named list.
                            if (newPrefDevDTO != null)
                            {
                                // the device on list which is preferable
                                ServiceResultArgs setPrefTargetAndDeviceResult = this.m_UserDeviceManagement.SetPreferredTargetAndDevice(userDTO, type2Target, newPrefDevDTO);
                                if (!setPrefTargetAndDeviceResult.Successful)
                                {
                                    throw new Exception(l_sErrorDeviceSetPreferred);
                                }
                                this.FirePreferredDeviceChangedEvent(nDevList);
                            }
                            // Without a preferable member, the preferred device is set to null
                            // first and the target second, and no changed event is fired.
                            if (newPrefDevDTO == null)
                            {
                                // no device on list is preferable
                                ServiceResultArgs setPrefDevResult = this.m_UserDeviceManagement.SetPreferredDevice(newPrefDevDTO, userDTO);
                                if (!setPrefDevResult.Successful)
                                {
                                    throw new Exception(l_sErrorDeviceSetPreferred);
                                }
                                setPrefDevResult = this.m_UserDeviceManagement.SetPreferredTarget(userDTO, type2Target);
                                if (!setPrefDevResult.Successful)
                                {
                                    throw new Exception(l_sErrorDeviceSetPreferred);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            if (TraceActive)
                            {
                                TW("UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore Exception " + exc.StackTrace);
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                        }
                    }
                }
            }

            TWL("GetInitialDevicesFromServerAndUpdateInternalStore", null);
        }
        #endregion Get Initial Device List from User Device Management Service

        #region Trace

        /// <summary>
        /// Derived classes can override it to turn on the traces guarded by TraceActive
        /// independently of Trace.Active.
        /// </summary>
        protected virtual bool TraceActive
        {
            get
            {
                return Trace.Active;
            }
        }
        #endregion Trace


        #region Convert DTO to DTO
        /// <summary>
        /// Convert EventTargetDTO to User WebService Target
        /// </summary>
        /// <param name="evtBrokerTargetDTO">evtBrokerTargetDTO</param>
        /// <returns>Siemens.Symphonia.Services.UserWebService.TargetDTO</returns>
        private TargetDTO ConvertEventBrokerTargetDTOToUserWebServiceTargetDTO(Siemens.Symphonia.Services.EventBrokerWebService.TargetDTO evtBrokerTargetDTO)
        {
            // Copies only id and type, the two fields the preferred-target handler reads.
            TargetDTO userWebServiceTargetDTO = new TargetDTO();
            userWebServiceTargetDTO.id = evtBrokerTargetDTO.id;
            userWebServiceTargetDTO.type = evtBrokerTargetDTO.type;
            return userWebServiceTargetDTO;
        }

        /// <summary>
        /// Convernt From EventDeviceDTO to UserDeviceDTO
        /// </summary>
        /// <param name="evtBrokerDevDTO">The EventDeviceDTO</param>
        /// <returns>The UserDeviceDTO</returns>
        private DeviceDTO ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(Siemens.Symphonia.Services.EventBrokerWebService.DeviceDTO evtBrokerDevDTO)
        {
            // A field-by-field copy with no null check. Only the preferred-device branch of
            // EventBroker__DeviceEvent tests for null before calling it.
            DeviceDTO userWebServiceDevDTO = new DeviceDTO();
            userWebServiceDevDTO.id = evtBrokerDevDTO.id;
            userWebServiceDevDTO.address = evtBrokerDevDTO.address;
            userWebServiceDevDTO.assigned = evtBrokerDevDTO.assigned;
            userWebServiceDevDTO.associated = evtBrokerDevDTO.associated;
            userWebServiceDevDTO.name = evtBrokerDevDTO.name;
            userWebServiceDevDTO.ons = evtBrokerDevDTO.ons;
            userWebServiceDevDTO.onsable = evtBrokerDevDTO.onsable;
            userWebServiceDevDTO.preferable = evtBrokerDevDTO.preferable;
            userWebServiceDevDTO.preferred = evtBrokerDevDTO.preferred;
            userWebServiceDevDTO.registered = evtBrokerDevDTO.registered;
            userWebServiceDevDTO.ringNoAnswerTimeout = evtBrokerDevDTO.ringNoAnswerTimeout;
            userWebServiceDevDTO.technicalResourceId = evtBrokerDevDTO.technicalResourceId;
            userWebServiceDevDTO.type = evtBrokerDevDTO.type;
            return userWebServiceDevDTO;
        }

        /// <summary>
        /// Convert UserDeviceService Web service DTO to DeviceInfo
        /// </summary>
        /// <param name="devDTO"></param>
        /// <returns></returns>
        private DeviceInfo ConvertDeviceDTOtoDeviceInfo(Siemens.Symphonia.Services.UserWebService.DeviceDTO devDTO)
        {
            if (TraceActive)
            {
                TWE(@"ConvertDeviceDTOtoDeviceInfo", "DeviceDTOName: " + devDTO.name + " DeviceID: " + devDTO.id);
            }

            // The numeric type is stored as a decimal string. ConvertDeviceInfotoDeviceDTO parses
            // it back with int.Parse, and device types are compared as "4" and "7", so type 4
            // becomes "4" and back 4.
            DeviceInfo devInfo = new DeviceInfo(devDTO.name, devDTO.id, devDTO.type.ToString(), devDTO.address, devDTO.technicalResourceId, devDTO.ons, devDTO.preferred, devDTO.registered);

            // These properties are not constructor parameters and are set afterwards.
            devInfo.AssociatedDevice = devDTO.associated;
            devInfo.Onsable = devDTO.onsable;
            devInfo.Preferable = devDTO.preferable;
            devInfo.RingNoAnswerTimeOut = devDTO.ringNoAnswerTimeout;
            devInfo.Assigned = devDTO.assigned;

            if (TraceActive)
            {
                TWL(@"ConvertDeviceDTOtoDeviceInfo", "DeviceInfo: " + devInfo.ToString());
            }

            return devInfo;
        }

        /// <summary>
        /// The reverse of ConvertDeviceDTOtoDeviceInfo, used whenever a cached or caller-supplied
        /// device is sent to the server.
        /// </summary>
        private Siemens.Symphonia.Services.UserWebService.DeviceDTO ConvertDeviceInfotoDeviceDTO(Siemens.OptiClient.UserDeviceService.DeviceInfo devInfo)
        {
            if (TraceActive)
            {
                TWE("ConvertDeviceDTOtoDeviceInfo", null);
            }

            Siemens.Symphonia.Services.UserWebService.DeviceDTO devDTO = new DeviceDTO();
            devDTO.address = devInfo.Address;
            devDTO.id = devInfo.ID;
            devDTO.name = devInfo.Name;
            devDTO.ons = devInfo.OneNumberService;
            devDTO.preferred = devInfo.PreferredDevice;
            devDTO.registered = devInfo.RegisteredDevice;
            devDTO.technicalResourceId = devInfo.TechnicalDevice;
            // int.Parse throws FormatException for a non-numeric Type and ArgumentNullException
            // for null, so a caller's DeviceInfo must carry a numeric Type string.
            devDTO.type = int.Parse(devInfo.Type);
            devDTO.associated = devInfo.AssociatedDevice;
            devDTO.onsable = devInfo.Onsable;
            devDTO.preferable = devInfo.Preferable;
            devDTO.ringNoAnswerTimeout = devInfo.RingNoAnswerTimeOut;
            devDTO.assigned = devInfo.Assigned;

            if (TraceActive)
            {
                TWL("ConvertDeviceDTOtoDeviceInfo", null);
            }

            return devDTO;
        }
        #endregion Convert DTO to DTO

        #region public methods

        /// <summary>
        /// Collects every problem instead of stopping at the first, and returns an empty array for
        /// a valid device. For example, Name "", Address "   " and timeout 300 give three messages:
        /// missing name, invalid address unspecified and invalid timeout unspecified.
        /// </summary>
        public override string[] ValidateDevice(Siemens.OptiClient.UserDeviceService.DeviceInfo device)
        {
            ArrayList errors = new ArrayList();

            // Also chooses between the named and unnamed variant of every later message.
            bool hasValidName = (device.Name != null && device.Name != string.Empty);
            if (!hasValidName)
                errors.Add(l_sErrorMissingName);

            // Null or empty counts as missing.
            if (device.Address == null || device.Address == string.Empty)
            {
                if (hasValidName)
                    errors.Add(string.Format(l_sErrorMissingAddressSpecified, device.Name));
                else
                    errors.Add(l_sErrorMissingAddressUnspecified);
            }
            else if (device.Address.Trim().Length == 0)
            {
                // Reached for an address made only of whitespace, such as "   ", which counts as
                // present but invalid.
                if (hasValidName)
                    errors.Add(string.Format(l_sErrorInvalidAddressSpecified, device.Name));
                else
                    errors.Add(l_sErrorInvalidAddressUnspecified);
            }

            //42563: RNA valid values are from -1 to 255, we add an error regardless of where
            // the number was entered
            if (device.RingNoAnswerTimeOut < MIN_RNA || device.RingNoAnswerTimeOut > RNA_MAX_VALUE)
            {
                // Reported whether or not the address checks already added a message for this
                // device.
                if (hasValidName)
                    errors.Add(string.Format(l_sErrorInvalidRnaTimeoutSpecified, device.Name));
                else
                    errors.Add(l_sErrorInvalidRnaTimeoutUnspecified);
            }

            // The result is a new array, empty when every check passed.
            return (errors.ToArray(typeof(string)) as string[]);
        }

        /// <summary>
        /// Every named device list is accepted; the result is always an empty array.
        /// </summary>
        public override string[] ValidateNamedDeviceList(Siemens.OptiClient.UserDeviceService.NamedDeviceList namedDeviceList)
        {
            ArrayList errors = new ArrayList();
            return (errors.ToArray(typeof(string)) as string[]);
        }

        /// <summary>
        /// Get VoiceMail Device From Device List
        /// Device type: 4
        /// </summary>
        /// <returns></returns>
        public override Siemens.OptiClient.UserDeviceService.DeviceInfo GetVoiceMailDevice()
        {
            if (TraceActive)
            {
                TWE(@"GetVoiceMailDevice", null);
            }

            DeviceInfo theDevice = null;
            // Returns the first cached device of type "4". Hashtable order is not defined, so with
            // several such devices, which one comes back is not fixed.
            foreach (DeviceInfo curDevice in deviceTable.Values)
            {
                if (curDevice.Type == @"4") //voice mail device
                {
                    theDevice = curDevice;
                    break;
                }
            }

            if (TraceActive)
            {
                if (theDevice == null)
                {
                    TWL(@"GetVoiceMailDevice", @"VoiceMail Device is null");
                }
                else
                {
                    TWL(@"GetVoiceMailDevice", @"VoiceMail Device.Address = '" + theDevice.Address + @"'");
                }

            }

            return theDevice;
        }

        #region device handling methods
        /// <summary>
        /// Adds a device.
        /// </summary>
        /// <param name="devInfo">the device to be added</param>
        public override void AddDevices(Siemens.OptiClient.UserDeviceService.DeviceInfo[] devInfoList)
        {
            // Converts every device before contacting the server, so a bad Type string fails
            // before any device is created. Devices are then created one by one. The first failure
            // throws, and devices created before it stay created on the server and in the cache.
            if (TraceActive)
            {
                TWE("AddDevices", null);
            }

            System.Collections.ArrayList devDTOList = new System.Collections.ArrayList();

            foreach (DeviceInfo curDevInfo in devInfoList)
            {
                Siemens.Symphonia.Services.UserWebService.DeviceDTO curDevDTO = this.ConvertDeviceInfotoDeviceDTO(curDevInfo);
                devDTOList.Add(curDevDTO);
            }
            if (TraceActive)
            {
                TW("AddDevices--> new device to be added. ");
            }


            // The devices are moved from the untyped ArrayList into a typed DeviceDTO array.
            Siemens.Symphonia.Services.UserWebService.DeviceDTO[] devDTOArray = (Siemens.Symphonia.Services.UserWebService.DeviceDTO[])devDTOList.ToArray(typeof(Siemens.Symphonia.Services.UserWebService.DeviceDTO));
            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            try
            {
                foreach (DeviceDTO curDevDTO in devDTOArray)
                {
                    Siemens.Symphonia.Services.UserWebService.DeviceDTO newDev = null;
                    // Each device is created as an associated device of the user named by
                    // SymUserId.
                    DeviceDtoResultArgs newDevResult = this.m_UserDeviceManagement.CreateAssociatedDevice(curDevDTO, userDTO);
                    if (newDevResult.Successful)
                    {
                        newDev = newDevResult.DeviceDto;
                    }
                    else
                    {
                        if (newDevResult.Exception != null)
                        {
                            // Only a SOAP fault as inner exception is inspected for the
                            // normalization text, matched in lower case; every other failure gets
                            // the generic create message.
                            if (newDevResult.Exception.InnerException != null && newDevResult.Exception.InnerException is System.Web.Services.Protocols.SoapException)
                            {
                                // get inner excption to see whats going wrong
                                if (newDevResult.Exception.InnerException.Message.ToLowerInvariant().Contains("not convertible to normalized number"))
                                {
                                    throw new Exception(string.Format(l_sErrorNumberCannotBeNormalized, curDevDTO.address));
                                }
                                else
                                {
                                    // throw excption will be converted to message
                                    throw new Exception(l_sErrorDeviceCreate);
                                }
                            }
                            else
                            {
                                // throw excption will be converted to message
                                throw new Exception(l_sErrorDeviceCreate);
                            }
                        }
                        else
                        {
                            // throw excption will be converted to message
                            throw new Exception(l_sErrorDeviceCreate);
                        }
                    }
                    // A successful result without a DeviceDto adds nothing and raises no error.
                    if (newDev != null)
                    {
                        if (TraceActive)
                        {
                            TW("Addind new device to internal store:" + newDev.name + "::ID::" + newDev.id);
                        }
                        // IN case of success: add entry to internal store and fire events
                        DeviceInfo newDevDTO = this.ConvertDeviceDTOtoDeviceInfo(newDev);
                        // The server's returned DTO, with its server-side ID, is cached and an
                        // added event fires. The broker's create notification for the same ID
                        // later lands in the update branch of InsertEntry.
                        this.InsertEntry(newDevDTO);
                    }
                }
            }
            catch (Exception exc)
            {
                TW("AddDevices Exception:" + exc.Message);
                // The mapped message is traced and rethrown to the caller unchanged.
                throw exc;
            }

            if (TraceActive)
            {
                TWL("AddDevices", null);
            }
        }

        /// <summary>
        /// Creates one device the same way AddDevices does, then makes it preferred if asked.
        /// </summary>
        public override void AddDevice(Siemens.OptiClient.UserDeviceService.DeviceInfo devInfo, bool bSetAsPreferred)
        {
            TWE(@"AddDevice", @"SetAsPreferred = " + bSetAsPreferred.ToString());

            try
            {
                Siemens.Symphonia.Services.UserWebService.DeviceDTO devDTO = this.ConvertDeviceInfotoDeviceDTO(devInfo);
                Siemens.Symphonia.Services.UserWebService.DeviceDTO createdDevDTO = null;
                Siemens.Symphonia.Services.UserWebService.UserIdentityDTO uidDTO = new UserIdentityDTO();
                uidDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
                // Server failures are mapped to the normalization message or the create message
                // below.
                DeviceDtoResultArgs devResult = this.m_UserDeviceManagement.CreateAssociatedDevice(devDTO, uidDTO);
                if (devResult.Successful)
                {
                    createdDevDTO = devResult.DeviceDto;
                }
                else
                {
                    if (devResult.Exception != null)
                    {
                        if (devResult.Exception.InnerException != null && devResult.Exception.InnerException is System.Web.Services.Protocols.SoapException)
                        {
                            // get inner excption to see whats going wrong
                            if (devResult.Exception.InnerException.Message.ToLowerInvariant().Contains("not convertible to normalized number"))
                            {
                                throw new Exception(string.Format(l_sErrorNumberCannotBeNormalized, devDTO.address));
                            }
                            else
                            {
                                // throw excption will be converted to message
                                throw new Exception(l_sErrorDeviceCreate);
                            }
                        }
                        else
                        {
                            // throw excption will be converted to message
                            throw new Exception(l_sErrorDeviceCreate);
                        }
                    }
                    else
                    {
                        // throw excption will be converted to message
                        throw new Exception(l_sErrorDeviceCreate);
                    }
                }
                if (createdDevDTO != null)
                {
                    if (TraceActive)
                    {
                        TW("Addind new device to internal store:" + createdDevDTO.name + "::ID::" + createdDevDTO.id);
                    }
                    // IN case of success: add entry to internal store and fire events
                    DeviceInfo newDevDTO = this.ConvertDeviceDTOtoDeviceInfo(createdDevDTO);
                    this.InsertEntry(newDevDTO);
                }
                // The preferred lookup runs even when the server returned no DeviceDto, in which
                // case the name may match an older cached device.
                if (bSetAsPreferred == true)
                {
                    // Matches by the caller's name, case-insensitively, against the whole cache.
                    // With duplicate names, the first match in Hashtable order is used.
                    DeviceInfo pDevDTO = this.GetDeviceByName(devInfo.Name);
                    if (pDevDTO != null)
                    {
                        // Goes through the server, queues a changing event and starts the change
                        // timer.
                        this.SetPreferredDevice(pDevDTO);
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }

            TWL("AddDevice", null);
        }

        /// <summary>
        /// Deletes the specified devices.
        /// </summary>
        /// <param name="devInfoList">a list of devices to be removed</param>
        public override void DeleteDevices(Siemens.OptiClient.UserDeviceService.DeviceInfo[] devInfoList)
        {
            // Deletes each listed device on the server and then from the cache, in the caller's
            // order.
            TWE(@"DeleteDevices", null);

            Hashtable assDevicesTable = new Hashtable();
            
            Hashtable deviceTable = (Hashtable)this.deviceTable.Clone();
            IDictionaryEnumerator iter = deviceTable.GetEnumerator();
            
            while (iter.MoveNext())
            {
                DeviceInfo dev = (DeviceInfo)iter.Value;
                Siemens.Symphonia.Services.UserWebService.DeviceDTO devDTO = this.ConvertDeviceInfotoDeviceDTO(dev);
                if (devDTO.associated == true)
                {
                    assDevicesTable.Add(devDTO.id, devDTO);
                }
            }
            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;

            Siemens.Symphonia.Services.UserWebService.DeviceDTO[] devDTOArray = new DeviceDTO[assDevicesTable.Count];
            assDevicesTable.Values.CopyTo(devDTOArray, 0);

            // Each device reaches DeleteAssociatedDevice through ConvertDeviceInfotoDeviceDTO, so
            // its Type must parse as an integer.
            foreach (DeviceInfo dev in devInfoList)
            {
                // Only the ID of the converted DTO drives the local removal.
                Siemens.Symphonia.Services.UserWebService.DeviceDTO curDevDTO = this.ConvertDeviceInfotoDeviceDTO(dev);
                assDevicesTable.Remove(curDevDTO.id);
                try
                {
                    // An unsuccessful result or a thrown exception stops the loop before the
                    // local entry is removed.
                    var deleteResult = this.m_UserDeviceManagement.DeleteAssociatedDevice(curDevDTO, userDTO);
                    if (!deleteResult.Successful)
                    {
                        throw new Exception(l_sErrorDeviceDelete);
                    }
                    // Removes the entry and queues a deleted event. The broker's delete
                    // notification for the same ID then finds nothing and fires no second event.
                    this.DeleteEntry(curDevDTO.id);

                }
                catch (Exception exc)
                {
                    TW("DeleteDeviceException:" + exc.Message);
                    // Any failure, including a server exception, is replaced by the generic delete
                    // message, and the remaining devices are not attempted.
                    throw new Exception(l_sErrorDeviceDelete);
                }
            }

            TWL(@"DeleteDevices", null);
        }

        /// <summary>
        /// Get all devices.
        /// </summary>
        /// <returns></returns>
        public override Siemens.OptiClient.UserDeviceService.DeviceInfo[] GetAllDevices()
        {
            // Returns a new snapshot array; the DeviceInfo objects in it are the cached instances.
            return GetDeviceList();
        }

        /// <summary>
        /// Gets the preferred device.
        /// </summary>
        /// <returns>the Preferred Device or null</returns>
        public override BaseDevice GetPreferredDevice()
        {
            // Derives the result from incomingOutgoingDeviceInfo alone and makes no server call. A
            // named-list incoming target returns the cached list with PreferredOutgoingDevice
            // filled in. Equal incoming and outgoing IDs return that device. A list target whose
            // list is missing returns null at once.
            TWE(@"GetPreferredDevice", null);

            BaseDevice preferredDevice = null;
            if (incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall != null &&
                incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall != string.Empty)
            {
                preferredDevice = null;
            }
            // UserLogic only asked for type 0 and type 1
            if (incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
            {
                // preferred device is set as a caller id group
                string id = incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall;
                NamedDeviceList nDevList = this.GetNamedDeviceListByID(id);
                // GetDevice turns a null or empty outgoing ID into null, so the list's
                // PreferredOutgoingDevice can be null.
                DeviceInfo pDev = this.GetDevice(incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall);
                if (nDevList == null)
                {
                    TWL(@"GetPreferredDevice : [prefNamedDeviceList] object is null.", nDevList);
                    return null;
                }
                else
                {
                    // Writes onto the cached list object, so other holders of that list see the
                    // new value.
                    nDevList.PreferredOutgoingDevice = pDev;
                    preferredDevice = nDevList;
                }
            }
            // Uses ordinal string equality. After a device target, both IDs hold the target ID, so
            // this branch replaces the result; for a list target with a different device ID, it
            // does not apply.
            if ((incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall != null) && (incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall != null) &&
                (incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall.Equals(incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall)))
            {
                // preferred device is a "normal" device
                DeviceInfo prefDevice = this.GetDevice(incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall);

                preferredDevice = prefDevice;

            }

            if (TraceActive)
            {
                if (preferredDevice != null)
                {
                    TWL(@"GetPreferredDevice", @"Id = '" + preferredDevice.ID + "' - Name = '" + preferredDevice.Name + "'");
                }
                else
                {
                    TWL(@"GetPreferredDevice", @"Preferred device is null or not assigned");
                }
            }

            return preferredDevice;
        }

        /// <summary>
        /// Get Preferred Device For Outgoing Call == Not supported on Web Client. Returns null
        /// </summary>
        /// <returns>Null</returns>
        public override BaseDevice GetPreferredDeviceForOutgoingCall()
        {
            TW(@"GetPreferredDeviceForOutgoingCall not supported on SharedServices User Device Service");
            return null;
        }

        /// <summary>
        /// Get Softpohone Device == Not supported on Web Client. Returns null
        /// </summary>
        /// <returns>Null</returns>
        public override Siemens.OptiClient.UserDeviceService.DeviceInfo GetSoftphoneDevice()
        {
            TW(@"Softphone Device not supported on SharedServices User Device Service");
            return null;
        }

        /// <summary>
        /// Is Softphone Inbound Preferered Device == Not supported on Web Client. Returns false
        /// </summary>
        /// <returns>false</returns>
        public override bool IsSoftphoneInboundPrefDevice()
        {
            TW(@"Softphone Device not supported on SharedServices User Device Service");
            return false;
        }

        /// <summary>
        /// Sets the preferred device for incoming and outgoing call.
        /// </summary>
        /// <param name="baseDev">The BaseDevice</param>
        public override void SetPreferredDevice(BaseDevice baseDev)
        {
            // Handles a DeviceInfo and a NamedDeviceList in two separate branches, each skipped
            // when the ID already matches GetPreferredDevice. The local preferred state for a
            // plain device is not updated here; it follows later from the broker's preferred
            // notifications. Every failure surfaces as the generic set-preferred message.
            TWE(@"SetPreferredDevice", null);
            
            // Update Web Client User Device Service
            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
            // The user identity goes with every server call in both branches.
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            // Nothing is changed when the ID is already the preferred one.
            if ((baseDev is DeviceInfo) && ((this.GetPreferredDevice() == null) || (baseDev.ID != this.GetPreferredDevice().ID)))
            {
                // ensure that there is need to change the preferred device
                Siemens.Symphonia.Services.UserWebService.DeviceDTO devDTO = this.ConvertDeviceInfotoDeviceDTO(baseDev as DeviceInfo);
                Siemens.Symphonia.Services.UserWebService.TargetDTO trgtDTO = new TargetDTO();
                trgtDTO.id = devDTO.id;
                trgtDTO.type = TARGETDTO_TYPE_DEVICE;
                try
                {
                    // set target to device and set also the respective device as preferred on user device manager side
                    ServiceResultArgs result = this.m_UserDeviceManagement.SetPreferredTargetAndDevice(userDTO, trgtDTO, devDTO);
                    // A failed call is turned into an exception, which the catch below replaces
                    // with the generic message.
                    if (result.Successful == false)
                    {
                        if (result.Exception != null)
                        {
                            // The service's own exception is still replaced by the catch below, so
                            // callers only ever see l_sErrorDeviceSetPreferred.
                            throw result.Exception;
                        }
                        else
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                    }
                    // Only a changing event is queued, and it starts the ten second timer. The
                    // changed event comes from the broker's notification, or the timer reloads
                    // everything.
                    FirePreferredDeviceChangingEvent(baseDev);
                }
                catch (Exception exc)
                {
                    // Failures are traced while tracing is active and always rethrown.
                    if (TraceActive)
                    {
                        TW("UserDeviceService:SetPreferredDevice Exception " + exc.StackTrace);
                    }
                    throw new Exception(l_sErrorDeviceSetPreferred);
                }
            }

            // if already preferred device is the baseDev, there is no need to call the SharedSerivesProvider for updating user device manager
            if ((baseDev is NamedDeviceList) && ((this.GetPreferredDevice() == null) || (baseDev.ID != this.GetPreferredDevice().ID)))
            {
                // 1st: set the named device list as preferred target
                Siemens.Symphonia.Services.UserWebService.TargetDTO trgtDTO = new TargetDTO();
                // A named-list target of type 1 that points at this list.
                trgtDTO.id = baseDev.ID;
                trgtDTO.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;

                // 2nd: set preferred device to that device in the named device list which is "isPreferable == true"
                NamedDeviceList localNDevList = (NamedDeviceList)baseDev;
                // The first member flagged Preferable becomes the outgoing device.
                Siemens.OptiClient.UserDeviceService.DeviceInfo[] devArray = localNDevList.List;
                DeviceInfo pDevDTO = null;
                foreach (DeviceInfo curDevDTO in devArray)
                {
                    if (curDevDTO.Preferable == true)
                    {
                        pDevDTO = curDevDTO;
                        break;
                    }
                }
                Siemens.Symphonia.Services.UserWebService.DeviceDTO newPrefDevDTO = null;
                if (pDevDTO != null)
                {
                    newPrefDevDTO = this.ConvertDeviceInfotoDeviceDTO(pDevDTO);
                    // The outgoing ID is written before the server call below.
                    this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = pDevDTO.ID;
                }
                try
                {
                    // With a preferable member, target and device are set in one call, and the
                    // changing event starts the timer as in the device branch.
                    if (newPrefDevDTO != null)
                    {
                        // first set preferred target to target (device or named device list) and then set associated device(device within named device list) to "preferred = true" on server side; so both can not work individual
                        ServiceResultArgs setPrefTargetAndDeviceResult = this.m_UserDeviceManagement.SetPreferredTargetAndDevice(userDTO, trgtDTO, newPrefDevDTO);
                        if (setPrefTargetAndDeviceResult.Successful == false)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        FirePreferredDeviceChangingEvent(baseDev);
                    }
                    // Without a preferable member, two separate calls are made, and neither a
                    // changing event nor the timer is started.
                    if (newPrefDevDTO == null)
                    {
                        // SetPreferredDevice = Media Device
                        ServiceResultArgs setPrefDevResult = this.m_UserDeviceManagement.SetPreferredDevice(newPrefDevDTO, userDTO);
                        if (setPrefDevResult.Successful == false)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        // SetPreferredTarget (Phone emulation)
                        setPrefDevResult = this.m_UserDeviceManagement.SetPreferredTarget(userDTO, trgtDTO);
                        if (setPrefDevResult.Successful == false)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (TraceActive)
                    {
                        TW("UserDeviceService:SetPreferredDevice Exception " + exc.StackTrace);
                    }
                    throw new Exception(l_sErrorDeviceSetPreferred);
                }
            }

            TWL(@"SetPreferredDevice", null);
        }

        /// <summary>
        /// Set Preferred Device For Incoming Call == Not supported on Web Client. Call SetPreferredDevice
        /// </summary>
        /// <param name="baseDev"></param>
        public override void SetPreferredDeviceForIncomingCall(BaseDevice baseDev)
        {
            // Only traces; the preferred state is unchanged.
            TW(@"SetPreferredDeviceForIncomingCall not supported on WebClient User Device Service");
        }

        /// <summary>
        /// Set Preferred Device For Outgoing Call == Not supported on Web Client. Call SetPreferredDevice
        /// </summary>
        /// <param name="baseDev"></param>
        public override void SetPreferredDeviceForOutgoingCall(BaseDevice baseDev)
        {
            TW(@"SetPreferredDeviceForOutgoingCall not supported on WebClient User Device Service");
        }

        /// <summary>
        /// Update One or more devices - not used
        /// </summary>
        /// <param name="devInfoList">List of devices</param>
        public override void UpdateDevices(Siemens.OptiClient.UserDeviceService.DeviceInfo[] devInfoList)
        {
            // Sends each update to the server only. The cache changes when the broker's update
            // notification reaches UpdateEntry. The first failure stops the loop with the generic
            // update message.
            TWE(@"UpdateDevices", null);

            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            foreach (DeviceInfo devInfo in devInfoList)
            {
                Siemens.Symphonia.Services.UserWebService.DeviceDTO curDevDTO = this.ConvertDeviceInfotoDeviceDTO(devInfo);
                try
                {
                    // Any exception or unsuccessful result becomes l_sErrorDeviceUpdate in the
                    // catch below.
                    ServiceResultArgs result = this.m_UserDeviceManagement.UpdateDevice(curDevDTO, userDTO);
                    if (result.Successful == false)
                    {
                        throw new Exception(l_sErrorDeviceUpdate);
                    }
                }
                catch (Exception exc)
                {
                    TW("UpdateDeviceException:" + exc.Message);
                    throw new Exception(l_sErrorDeviceUpdate);
                }
            }

            TWL(@"UpdateDevices", null);
        }
        #endregion device handling methods

        #region Named Device Methods

        /// <summary>
        /// Only traces; nothing is created on the server or in the cache.
        /// </summary>
        public override void AddNamedDeviceList(Siemens.OptiClient.UserDeviceService.NamedDeviceList namedDeviceList, bool setAsPreferred)
        {
            if (TraceActive)
            {
                TW("UserDeviceService:AddNamedDeviceLists(NamedDeviceList namedDeviceList, bool setAsPreferred)--> not implemented because there is no quick create of named device list.");
            }
        }

        /// <summary>
        /// AddNamedDeviceLists
        /// </summary>
        /// <param name="namedDeviceLists">Named Device List</param>
        public override void AddNamedDeviceLists(Siemens.OptiClient.UserDeviceService.NamedDeviceList[] namedDeviceLists)
        {
            // Creates the lists on the server only. The cache is filled when the broker's create
            // notification makes the handler fetch each list.
            TWE(@"AddNamedDeviceLists", null);
            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;

            foreach (NamedDeviceList nDevList in namedDeviceLists)
            {
                // Conversion runs outside the try, so a Type parse failure propagates as is rather
                // than as the create message.
                Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO nDevDTO = this.ConvertNamedDeviceListToNamedDeviceListDTO(nDevList);
                try
                {
                    // The same call serves both create and update; the server decides which by the
                    // DTO's ID.
                    ServiceResultArgs result = this.m_UserDeviceManagement.CreateOrUpdateNamedDeviceList(userDTO, nDevDTO);
                    if (result.Successful == false)
                    {
                        throw new Exception(l_sErrorNamedDeviceListCreate);
                    }
                }
                catch (Exception exc)
                {
                    TW("AddNamedDeviceLists Exception:" + exc.Message);
                    throw new Exception(l_sErrorNamedDeviceListCreate);
                }
            }
            TWL(@"AddNamedDeviceLists", null);
        }

        /// <summary>
        /// Convert NamedDeviceList to NamedDeviceListDTO
        /// </summary>
        /// <param name="namedDeviceList"></param>
        /// <returns></returns>
        private NamedDeviceListDTO ConvertNamedDeviceListToNamedDeviceListDTO(NamedDeviceList namedDeviceList)
        {
            // A null list gives a null DTO, which is then handed to the server call as is.
            if (namedDeviceList == null)
            {
                return null;
            }
            Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO nDevDTO = new NamedDeviceListDTO();

            nDevDTO.id = namedDeviceList.ID;
            nDevDTO.name = namedDeviceList.Name;

            System.Collections.ArrayList devDTOList = new System.Collections.ArrayList();

            foreach (DeviceInfo curDevInfo in namedDeviceList.List)
            {
                Siemens.Symphonia.Services.UserWebService.DeviceDTO curDevDTO = this.ConvertDeviceInfotoDeviceDTO(curDevInfo);
                devDTOList.Add(curDevDTO);
            }

            // Member order is kept from the list's List array.
            nDevDTO.devices = (Siemens.Symphonia.Services.UserWebService.DeviceDTO[])devDTOList.ToArray(typeof(Siemens.Symphonia.Services.UserWebService.DeviceDTO));

            return nDevDTO;
        }

        private NamedDeviceList ConvertNamedDeviceListDTOToNamedDeviceList(NamedDeviceListDTO namedDeviceListDTO)
        {
            // Rebuilds a list from a DTO using the cached DeviceInfo objects, so the members share
            // their objects with deviceTable. Because InsertEntry updates entries in place, the
            // members stay current. A null DTO or null devices array gives null.
            TWE(@"ConvertNamedDeviceListDTOToNamedDeviceList", string.Empty);
            if ((namedDeviceListDTO == null) || (namedDeviceListDTO.devices == null))
            {
                TWL(@"ConvertNamedDeviceListDTOToNamedDeviceList: [namedDeviceListDTO] or [namedDeviceListDTO.devices] object is null.", namedDeviceListDTO);
                return null;
            }

            Siemens.OptiClient.UserDeviceService.NamedDeviceList namedDevice = new NamedDeviceList();

            namedDevice.ID = namedDeviceListDTO.id;
            namedDevice.Name = namedDeviceListDTO.name;

            System.Collections.ArrayList devInfoList = new System.Collections.ArrayList();

            foreach (Siemens.Symphonia.Services.UserWebService.DeviceDTO curDevDTO in namedDeviceListDTO.devices)
            {
                TW(@"ConvertNamedDeviceListDTOToNamedDeviceList: [devDTO] = " + curDevDTO);
                // Null member slots are skipped; for members [A, null, B] the result holds A and
                // B.
                if (curDevDTO == null)
                {
                    TW(@"ConvertNamedDeviceListDTOToNamedDeviceList: [devDTO] object is null.");
                    continue;
                }

                // The member must already be cached; one unknown ID aborts the whole conversion
                // with an exception.
                DeviceInfo curDevInfo = this.GetDevice(curDevDTO.id);
                if (curDevInfo == null)
                {
                    // NamedDeviceList should not include unknown devices
                    throw new Exception(@"Error: Named Device List has a device not known to internal store.");
                }
                devInfoList.Add(curDevInfo);
            }

            // The member array replaces nothing in the cache here; callers decide whether to
            // insert.
            namedDevice.List = (DeviceInfo[])devInfoList.ToArray(typeof(DeviceInfo));

            TWL(@"ConvertNamedDeviceListDTOToNamedDeviceList", namedDevice);
            return namedDevice;
        }

        /// <summary>
        /// DeleteNamedDeviceLists
        /// </summary>
        /// <param name="namedDeviceLists">Named Device List</param>
        public override void DeleteNamedDeviceLists(Siemens.OptiClient.UserDeviceService.NamedDeviceList[] namedDeviceLists)
        {
            // Deletes on the server only. The cache drops each list when the broker's delete
            // notification arrives. The first failure stops with the generic delete message.
            TWE(@"DeleteNamedDeviceLists", null);

            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            foreach (NamedDeviceList nDevList in namedDeviceLists)
            {
                try
                {
                    // Only the list ID is sent.
                    ServiceResultArgs result = m_UserDeviceManagement.DeleteNamedDeviceList(userDTO, nDevList.ID);
                    if (result.Successful == false)
                    {
                        throw new Exception(l_sErrorNamedDeviceListDelete);
                    }

                }
                catch (Exception exc)
                {
                    TW("DeleteNamedDeviceLists Exception:" + exc.Message);
                    throw new Exception(l_sErrorNamedDeviceListDelete);
                }
            }
            TWL(@"DeleteNamedDeviceLists", null);
        }

        /// <summary>
        /// GetAllNamedDeviceLists
        /// </summary>
        public override NamedDeviceList[] GetAllNamedDeviceLists()
        {
            // A snapshot array; the list objects in it are shared with the cache.
            return this.GetNamedDeviceListFromInternalStore();
        }

        /// <summary>
        ///  UpdateNamedDeviceLists
        /// </summary>
        /// <param name="namedDeviceLists">Named Device List</param>
        public override void UpdateNamedDeviceLists(Siemens.OptiClient.UserDeviceService.NamedDeviceList[] namedDeviceLists)
        {
            // Same server call and error text as AddNamedDeviceLists; the cache is refreshed by
            // the broker's update notification.
            TWE(@"UpdateNamedDeviceLists", null);
            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            foreach (NamedDeviceList nDevList in namedDeviceLists)
            {
                Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO nDevDTO = this.ConvertNamedDeviceListToNamedDeviceListDTO(nDevList);

                try
                {
                    // An unsuccessful result and any exception both end up as the create message.
                    ServiceResultArgs result = this.m_UserDeviceManagement.CreateOrUpdateNamedDeviceList(userDTO, nDevDTO);
                    if (result.Successful == false)
                    {
                        throw new Exception(l_sErrorNamedDeviceListCreate);
                    }
                }
                catch (Exception exc)
                {
                    TW("UpdateNamedDeviceLists Exception:" + exc.Message);
                    throw new Exception(l_sErrorNamedDeviceListCreate);
                }
            }

            TWL(@"UpdateNamedDeviceLists", null);
        }

        /// <summary>
        /// Get Latest Device From Server By ID
        /// </summary>
        /// <param name="deviceID"></param>
        /// <returns></returns>
        private Siemens.Symphonia.Services.UserWebService.DeviceDTO GetLatestDeviceFromServerByID(string deviceID)
        {
            // Fetches the user's full device list and scans it for one ID, so every call costs a
            // full round trip. It returns null when the ID is absent and throws when the fetch
            // fails.
            Siemens.Symphonia.Services.UserWebService.DeviceDTO deviceDTO = null;
            if (TraceActive)
            {
                TW(@"UserDeviceService:GetLatestDeviceFromServerByID-->");
            }
            DeviceListDTO deviceListDTO = null;
            UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            try
            {
                // The same request that GetInitialDevicesFromServerAndUpdateInternalStore uses,
                // but nothing is cached here.
                DeviceListDtoResultArgs deviceListResultArgs = this.m_UserDeviceManagement.GetDeviceList(userDTO);

                if (deviceListResultArgs.Successful)
                {
                    deviceListDTO = deviceListResultArgs.DeviceListDto;
                }
                if (!deviceListResultArgs.Successful)
                {
                    if (deviceListResultArgs.Exception != null)
                    {
                        throw deviceListResultArgs.Exception;
                    }
                    else
                    {
                        throw new Exception(@"Can not get device list from server");
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW(@"UserDeviceService:GetLatestDeviceFromServerByID-->exception:" + exc.StackTrace);
                }
                throw exc;
            }
            if (deviceListDTO != null)
            {
                if (deviceListDTO.devList != null)
                {
                    foreach (DeviceDTO devList in deviceListDTO.devList)
                    {
                        // The ID comparison is ordinal and case-sensitive.
                        if (devList.id.Equals(deviceID))
                        {
                            deviceDTO = devList;
                            break;
                        }
                    }
                }
            }

            if (TraceActive)
            {
                TW(@"UserDeviceService:GetLatestDeviceFromServerByID--<");
            }
            return deviceDTO;
        }

        /// <summary>
        /// Get Latest Named Device Lists From Server By ID
        /// </summary>
        /// <param name="sNamedDeviceListId"></param>
        /// <returns></returns>
        private Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO GetLatestNamedDevListFromServerByID(string sNamedDeviceListId)
        {
            // The named-list counterpart of GetLatestDeviceFromServerByID; it returns null when
            // the ID is not among the server's lists and throws when the fetch fails.
            TWE(@"GetLatestNamedDevListFromServerByID", @"NamedDeviceListId = '" + sNamedDeviceListId + "'");

            Siemens.Symphonia.Services.UserWebService.NamedDeviceListDTO namedDevListDTO = null;
            DeviceListDTO deviceListDTO = null;
            UserIdentityDTO userDTO = new UserIdentityDTO();
            userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
            try
            {
                DeviceListDtoResultArgs deviceListResult = this.m_UserDeviceManagement.GetDeviceList(userDTO);
                if (deviceListResult.Successful)
                {
                    deviceListDTO = this.m_UserDeviceManagement.GetDeviceList(userDTO).DeviceListDto;
                }
                if (!deviceListResult.Successful)
                {
                    if (deviceListResult.Exception != null)
                    {
                        throw deviceListResult.Exception;
                    }
                    else
                    {
                        throw new Exception(@"Can not get device list from server");
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW(@"UserDeviceService:GetLatestNamedDevListFromServerByID-->exception:" + exc.StackTrace);
                }
                throw exc;
            }

            if (deviceListDTO != null)
            {
                if (deviceListDTO.namedDeviceLists != null)
                {
                    foreach (NamedDeviceListDTO curNamedDevList in deviceListDTO.namedDeviceLists)
                    {
                        // First list whose ID matches exactly wins.
                        if (curNamedDevList.id.Equals(sNamedDeviceListId))
                        {
                            namedDevListDTO = curNamedDevList;
                            break;
                        }
                    }
                }
            }

            TWL(@"GetLatestNamedDevListFromServerByID", null);
            return namedDevListDTO;
        }

        #endregion Named Device Methods

        #region User Device event handler actions
        #region Device Preferred Device event handler
        /// <summary>
        /// Event Broker user preferred device changed
        /// </summary>
        /// <param name="devDTO"></param>
        private void EventBroker_UserPreferredDeviceChanged(Siemens.Symphonia.Services.UserWebService.DeviceDTO devDTO)
        {
            // For a non-null device, caches it, records it as the outgoing device and fires a
            // changed event carrying the list or the device, depending on the incoming target
            // type. A null device fires a changed event with null. Each changed event also stops a
            // pending change timer.
            DeviceInfo devInfo = null;
            if (devDTO != null)
            {
                TWE(@"EventBroker_UserPreferredDeviceChanged", @"Device.Name = '" + devDTO.name + "' - Device.Id = '" + devDTO.id + "'");
                devInfo = this.ConvertDeviceDTOtoDeviceInfo(devDTO);

                // Caches the device first, so that GetDevice below finds a device that was not
                // known before; this can also queue an added or updated event.
                this.AddEntry(devInfo);
                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = devInfo.ID;

                // With a list target, listeners receive the list with its outgoing device set;
                // with neither type stored, no event fires.
                if (this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
                {
                    // preferred device is set as a caller id group
                    NamedDeviceList nDevList = this.GetNamedDeviceListByID(this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall);
                    nDevList.PreferredOutgoingDevice = this.GetDevice(devInfo.ID);
                    this.FirePreferredDeviceChangedEvent(nDevList);
                }
                if (this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall == TARGETDTO_TYPE_DEVICE)
                {
                    this.FirePreferredDeviceChangedEvent(this.GetDevice(devInfo.ID));
                }
            }
            else
            {
                TWE(@"EventBroker_UserPreferredDeviceChanged", "Null device it may mean that device has been deleted.");
                // Listeners must handle a null device in PreferredDeviceEventArgs.
                this.FirePreferredDeviceChangedEvent(null);
            }

            TWL(@"EventBroker_UserPreferredDeviceChanged", null);
        }

        /// <summary>
        /// Callback when a preferred target has been changed
        /// </summary>
        /// <param name="dtoTarget">the target notified</param>
        private void EventBroker_UserPreferredTargetChanged(Siemens.Symphonia.Services.UserWebService.TargetDTO dtoTarget)
        {
            // Applies a new preferred target reported by the broker. A device target sets all
            // three stored values and hands the server's current copy of that device to
            // EventBroker_UserPreferredDeviceChanged. A list target fetches and caches the list,
            // picks its first preferable member and writes the choice back to the server.
            TWE(@"EventBroker_UserPreferredTargetChanged", @"dtoTarget.Type = " + dtoTarget + " - Id = '" + dtoTarget.id + "'");

            // A device target means incoming and outgoing both point at the same ID, as in the
            // initial load.
            if (dtoTarget.type == TARGETDTO_TYPE_DEVICE)
            {
                // it must be Device
                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = dtoTarget.id;
                this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_DEVICE;
                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = dtoTarget.id;


                // A device missing on the server yields null, which leads to a changed event with
                // null.
                DeviceDTO latestDevDTOFromServer = this.GetLatestDeviceFromServerByID(dtoTarget.id);

                this.EventBroker_UserPreferredDeviceChanged(latestDevDTOFromServer);
            }
            // A named-list target takes the list path.
            if (dtoTarget.type == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
            {
                // it is NamedDeviceList
                NamedDeviceListDTO nDevlistDTOFromServer = GetLatestNamedDevListFromServerByID(dtoTarget.id);
                // Throws if the server's list names a device that has not reached deviceTable yet.
                NamedDeviceList localNDevList = this.ConvertNamedDeviceListDTOToNamedDeviceList(nDevlistDTOFromServer);
                // May queue an added or updated event for the list before the preferred event.
                this.InsertOrUpdateNamedDeviceListEntry(localNDevList);


                this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = dtoTarget.id;

                /* if device for named device list has been deleted we have to prefer an other device
                * if device for named ddevice list has not been deletetd do not change
                * because the user has to prefer the device*/
                Siemens.OptiClient.UserDeviceService.DeviceInfo[] devArray = localNDevList.List;
                DeviceInfo prefDevice = null;
                Siemens.Symphonia.Services.UserWebService.DeviceDTO prefDevDTO = null;
                // The first member flagged Preferable wins, as in SetPreferredDevice.
                foreach (DeviceInfo curDev in devArray)
                {
                    if (curDev.Preferable == true)
                    {
                        prefDevice = curDev;
                        break;
                    }
                }
                // Looked up again after the insert to get the cached instance, so the assignments
                // below change the object that GetPreferredDevice returns.
                NamedDeviceList nDevsList = this.GetNamedDeviceListByID(nDevlistDTOFromServer.id);
                Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userDTO = new UserIdentityDTO();
                userDTO.fullyQualifiedUserId = m_provider.Parameters.Connection.SymUserId;
                Siemens.Symphonia.Services.UserWebService.TargetDTO type2Target = new TargetDTO();
                type2Target.id = nDevsList.ID;
                type2Target.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                if (prefDevice != null)
                {
                    this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = prefDevice.ID;
                    nDevsList.PreferredOutgoingDevice = this.GetDevice(prefDevice.ID);
                    prefDevDTO = this.ConvertDeviceInfotoDeviceDTO(prefDevice);
                }
                // No preferable member clears the outgoing side both in the stored state and on
                // the list.
                if (prefDevice == null)
                {
                    // there is no preferred outgoing device on device list
                    this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = null;
                    nDevsList.PreferredOutgoingDevice = null;
                }
                try
                {
                    // Only this branch fires a changed event, carrying the cached list.
                    if (prefDevDTO != null)
                    {
                        // the device on list which is preferable
                        ServiceResultArgs setPrefTargetAndDeviceResult = this.m_UserDeviceManagement.SetPreferredTargetAndDevice(userDTO, type2Target, prefDevDTO);
                        if (setPrefTargetAndDeviceResult.Successful == false)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        FirePreferredDeviceChangedEvent(nDevsList);
                    }
                    // With no preferable member, the server's preferred device is cleared before
                    // the target is set again; no changed event fires.
                    if (prefDevDTO == null)
                    {
                        // no device on list is preferable
                        ServiceResultArgs setPrefDevResult = this.m_UserDeviceManagement.SetPreferredDevice(prefDevDTO, userDTO);
                        if (setPrefDevResult.Successful == false)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        setPrefDevResult = this.m_UserDeviceManagement.SetPreferredTarget(userDTO, type2Target);
                        if (setPrefDevResult.Successful == false)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                    }
                }
                catch (Exception exc)
                {
                    if (TraceActive)
                    {
                        TW("UserDeviceService:EventBroker_UserPreferredTargetChanged Exception " + exc.StackTrace);
                        throw new Exception(l_sErrorDeviceSetPreferred);
                    }
                }
            }

            TWL(@"EventBroker_UserPreferredTargetChanged", null);
        }
        #endregion Device Preferred Device event handler
        #region Device added/deleted/updated event handler
        /// <summary>
        /// Caches a device reported as created. If AddDevice already inserted it, InsertEntry
        /// updates it instead and fires an updated event.
        /// </summary>
        private void EventBroker_UserDeviceAddedEvent(Siemens.Symphonia.Services.UserWebService.DeviceDTO dtoDevice)
        {
            TWE(@"EventBroker_UserDeviceAddedEvent", @"dtoDevice.Name = '" + dtoDevice.name + @"' - dtoDevice.Id = '" + dtoDevice.id + @"'");

            DeviceInfo devInfo = this.ConvertDeviceDTOtoDeviceInfo(dtoDevice);
            // Queues the added or updated event on the worker.
            this.InsertEntry(devInfo);

            TWL(@"EventBroker_UserDeviceAddedEvent", null);
        }

        /// <summary>
        /// Shares InsertEntry with the add path, so an update for an unknown ID adds the device and
        /// fires an added event.
        /// </summary>
        private void EventBroker_UserDeviceUpdatedEvent(Siemens.Symphonia.Services.UserWebService.DeviceDTO dtoDevice)
        {
            TWE(@"EventBroker_UserDeviceUpdatedEvent", null);

            DeviceInfo devInfo = this.ConvertDeviceDTOtoDeviceInfo(dtoDevice);
            // Updates in place, so named lists holding this device see the new values.
            this.UpdateEntry(devInfo);

            TWL(@"EventBroker_UserDeviceUpdatedEvent", null);
        }

        /// <summary>
        /// Removes the reported device from the cache.
        /// </summary>
        private void EventBroker_UserDeviceDeletedEvent(Siemens.Symphonia.Services.UserWebService.DeviceDTO dtoDevice)
        {
            TWE(@"EventBroker_UserDeviceDeletedEvent", @"dtoDevice.Name = '" + dtoDevice.name + @"' - dtoDevice.Id = '" + dtoDevice.id + @"'");

            DeviceInfo devInfo = this.ConvertDeviceDTOtoDeviceInfo(dtoDevice);
            // Only the ID of the converted device is used, and an ID not in the table is ignored
            // without an event.
            this.DeleteEntry(devInfo.ID);

            TWL(@"EventBroker_UserDeviceDeletedEvent", null);
        }
        #endregion Device added/deleted/updated event handler

        #region NamedDevice added/deleted/updated event handler

        /// <summary>
        /// Event Broker user named device list added
        /// </summary>
        /// <param name="sNamedDeviceId">sNamedDeviceId</param>
        private void EventBroker_UserNamedDeviceListAddedEvent(String sNamedDeviceId)
        {
            // Fetches the list by ID and caches it. If the server no longer has it, the null DTO
            // converts to null and nothing is stored.
            TWE(@"EventBroker_UserNamedDeviceListAddedEvent", @"NamedDeviceId = '" + sNamedDeviceId + "'");

            NamedDeviceListDTO tempNamedDeviceListDTO = null;

            // get named device list from server
            tempNamedDeviceListDTO = this.GetLatestNamedDevListFromServerByID(sNamedDeviceId);

            // convert to NamedDEviceList and store in named device list table
            NamedDeviceList tempNamedDeviceList = this.ConvertNamedDeviceListDTOToNamedDeviceList(tempNamedDeviceListDTO);
            // Decides itself between an added and an updated event.
            this.InsertOrUpdateNamedDeviceListEntry(tempNamedDeviceList);

            TWL(@"EventBroker_UserNamedDeviceListAddedEvent", null);
        }

        /// <summary>
        /// EventBroker_UserNamedDeviceListDeletedEvent
        /// </summary>
        /// <param name="sNamedDeviceId">sNamedDeviceId</param>
        private void EventBroker_UserNamedDeviceListDeletedEvent(String sNamedDeviceId)
        {
            TWE(@"EventBroker_UserNamedDeviceListDeletedEvent", @"NamedDeviceId = '" + sNamedDeviceId + "'");

            // An unknown ID is ignored without an event.
            this.DeleteNamedDeviceListEntry(sNamedDeviceId);

            TWL(@"EventBroker_UserNamedDeviceListDeletedEvent", null);
        }

        /// <summary>
        /// Event Broker user named device list updated
        /// </summary>
        /// <param name="sNamedDeviceId">sNamedDeviceId</param>
        private void EventBroker_UserNamedDeviceListUpdatedEvent(String sNamedDeviceId)
        {
            // Uses the same fetch-and-store path as the add handler, so an update for an unknown
            // list adds it.
            TWE(@"EventBroker_UserNamedDeviceListUpdatedEvent", @"NameDeviceId = '" + sNamedDeviceId + "'");

            NamedDeviceListDTO tempNamedDeviceListDTO = null;

            // get named device list from server
            tempNamedDeviceListDTO = this.GetLatestNamedDevListFromServerByID(sNamedDeviceId);

            // convert to NamedDEviceList and store in named device list table
            NamedDeviceList tempNamedDeviceList = this.ConvertNamedDeviceListDTOToNamedDeviceList(tempNamedDeviceListDTO);
            this.InsertOrUpdateNamedDeviceListEntry(tempNamedDeviceList);

            TWL(@"EventBroker_UserNamedDeviceListUpdatedEvent", null);
        }
        #endregion NamedDevice added/deleted/updated event handler
        #endregion User Device Service event handler

        #region Internal Device Info Table
        #region Init and clear whole DAta
        /// <summary>
        /// Initialize Devices
        /// Creates a new Hashtables to store the received devices and datagroups
        /// </summary>
        private void InitDevices()
        {
            // The synchronized wrapper makes single calls thread-safe; compound steps still lock
            // SyncRoot.
            deviceTable = Hashtable.Synchronized(new Hashtable());
        }

        /// <summary>
        /// clears the devicetable
        /// </summary>
        private void Clear()
        {
            // Calls Clear on each device before emptying the table, and queues no events.
            if (deviceTable != null)
            {
                foreach (DeviceInfo dev in deviceTable.Values)
                {
                    dev.Clear();
                }
                deviceTable.Clear();
            }
        }

        /// <summary>
        /// clears the Device Table and Named Device List Table
        /// </summary>
        private void ClearDeviceTableAndNamedDeviceListTable()
        {
            //Clear Device Table - private Hashtable deviceTable;
            if (deviceTable != null)
            {
                // Copied first because DeleteEntry removes from the table, and changing a
                // Hashtable while enumerating it throws InvalidOperationException. Each removal
                // queues a deleted event.
                ArrayList tempList = new ArrayList(deviceTable.Values);

                foreach (DeviceInfo dvc in tempList)
                {
                    if (dvc != null)
                    {
                        this.DeleteEntry(dvc.ID);
                    }
                }
            }
            //Clear Named Device List Table - Hashtable namedDeviceTable;
            if (namedDeviceTable != null)
            {
                ArrayList tempList = new ArrayList(namedDeviceTable.Values);

                foreach (NamedDeviceList dvc in tempList)
                {
                    if (dvc != null)
                    {
                        this.DeleteNamedDeviceListEntry(dvc.ID);
                    }
                }
            }
        }
        #endregion Init and clear whole DAta

        #region Get special Devices
        /// <summary>
        /// returns a device known by its full name
        /// must be unique in list!
        /// </summary>
        /// <param name="nameOfDevice">DeviceDTO name:number</param>
        /// <returns></returns>
        private DeviceInfo GetDeviceByName(string nameOfDevice)
        {
            // Matches names case-insensitively across the whole table and returns the first hit in
            // Hashtable order, or null. A null name returns null.
            if (nameOfDevice == null)
            {
                return null;
            }
            DeviceInfo dev = null;
            foreach (DeviceInfo curDev in deviceTable.Values)
            {
                // ToLowerInvariant on both sides makes "Desk" and "DESK" equal regardless of
                // culture.
                if (curDev.Name.ToLowerInvariant() == nameOfDevice.ToLowerInvariant())
                {
                    dev = curDev;
                    break;
                }
            }
            return dev;
        }

        /// <summary>
        /// extracts the device from the table
        /// </summary>
        /// <param name="sDeviceId">The ID of the device</param>
        /// <returns>The DeviceInfo</returns>
        private DeviceInfo GetDevice(string sDeviceId)
        {
            // Hashtable throws ArgumentNullException for a null key, so null and empty IDs return
            // null first.
            if (string.IsNullOrEmpty(sDeviceId)) return null;

            if (!deviceTable.ContainsKey(sDeviceId)) return null;

            return (deviceTable[sDeviceId] as DeviceInfo);
        }

        /// <summary>
        /// returns an array of all current devices
        /// </summary>
        /// <returns></returns>
        private DeviceInfo[] GetDeviceList()
        {
            // Count and CopyTo run under one lock, so an add between them cannot leave the array
            // too short.
            lock (deviceTable.SyncRoot)
            {
                DeviceInfo[] result = new DeviceInfo[deviceTable.Count];
                deviceTable.Values.CopyTo(result, 0);
                return result;
            }
        }

        /// <summary>
        /// returns the device table
        /// </summary>
        /// <returns></returns>
        private Hashtable GetTable()
        {
            // Hands out the live synchronized table, not a copy.
            return deviceTable;
        }

        /// <summary>
        /// Check if device Table contains device
        /// </summary>
        /// <param name="devID"></param>
        /// <returns></returns>
        private bool Contains(String devID)
        {
            // Hashtable.Contains checks keys, that is device IDs.
            return deviceTable.Contains(devID);
        }
        #endregion Get special Devices

        #region Add/Update/Delete device from Internal table

        #region AddEntry

        /// <summary>
        /// Add Device to device Table
        /// </summary>
        /// <param name="dev"></param>
        private void AddEntry(DeviceInfo dev)
        {
            // Same as InsertEntry: adds a new ID or updates the existing entry.
            InsertEntry(dev);
        }
        /// <summary>
        /// Insert Device to device Table or update device InfoIfAvailable
        /// </summary>
        /// <param name="dev">Device Info</param>
        private void InsertEntry(DeviceInfo dev)
        {
            // Adds a device under its ID or copies its fields into the existing entry, and queues
            // an added or updated event under the table lock. Null devices or IDs throw. Other
            // failures are traced and replaced by a generic exception.
            if (dev == null || dev.ID == null)
            {
                Exception e = new Exception("Invalid data!  Cannot add/update device");
                throw e;
            }
            try
            {
                lock (deviceTable.SyncRoot)
                {
                    // Types are compared as the decimal strings made by
                    // ConvertDeviceDTOtoDeviceInfo; a device of type 7 arrives as "7".
                    if (dev.Type == @"4") //voice mail device
                    {
                        dev.IsNameEditable = false;
                    }

                    if (dev.Type == @"7") //OSV mailbox 
                    {
                        dev.IsNameEditable = false;
                    }

                    // One-number-service devices lose name editing whatever their type.
                    if (dev.OneNumberService)
                    {
                        dev.IsNameEditable = false; // 1nr device set not name editable
                    }

                    // The Hashtable indexer returns null for a missing key, which selects the add
                    // branch.
                    DeviceInfo tempDev = (DeviceInfo)deviceTable[dev.ID];

                    if (tempDev == null)
                    {
                        // A new ID stores the caller's object itself, and the added event carries
                        // it.
                        deviceTable.Add(dev.ID, dev);
                        this.FireDeviceAddedEvent(dev);
                    }
                    else
                    {
                        // The in-place update copies these fields. IsNameEditable keeps its
                        // stored value.
                        tempDev.Address = dev.Address;
                        tempDev.Name = dev.Name;
                        tempDev.OneNumberService = dev.OneNumberService;
                        tempDev.PreferredDevice = dev.PreferredDevice;
                        tempDev.RegisteredDevice = dev.RegisteredDevice;
                        tempDev.TechnicalDevice = dev.TechnicalDevice;
                        tempDev.RegisteredDevice = dev.RegisteredDevice;
                        tempDev.RingNoAnswerTimeOut = dev.RingNoAnswerTimeOut;
                        tempDev.Type = dev.Type;
                        tempDev.AssociatedDevice = dev.AssociatedDevice;
                        tempDev.Onsable = dev.Onsable;
                        tempDev.Preferable = dev.Preferable;
                        tempDev.Assigned = dev.Assigned;

                        deviceTable[dev.ID] = tempDev;
                        // The updated event carries the existing instance, the same object already
                        // referenced by named lists.
                        this.FireDeviceUpdatedEvent(tempDev);
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW(@"InsertEntry:" + exc.Message);
                }

                Exception e = new Exception("Cannot add/update device to internal store!");
                throw e;
            }
        }
        #endregion AddEntry

        #region DeleteEntry
        /// <summary>
        /// Remove entry and device by devId
        /// </summary>
        /// <param name="devID">Device ID</param>
        private void DeleteEntry(String devID)
        {
            // Removes a device and queues a deleted event when it exists; a missing ID does
            // nothing. A null ID throws, and any other failure is replaced by a generic exception.
            if (devID == null)
            {
                Exception e = new Exception("Invalid data!  Cannot delete device entry");
                throw e;
            }

            try
            {
                lock (deviceTable.SyncRoot)
                {
                    // Read and remove happen under one lock, so two deletes of the same ID fire
                    // only one event.
                    DeviceInfo devInfo = (DeviceInfo)deviceTable[devID];

                    if (devInfo != null)
                    {
                        deviceTable.Remove(devID);
                        this.FireDeviceDeletedEvent(devInfo);
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW(@"DeleteEntry:" + exc.Message);
                }

                Exception e = new Exception("Cannot delete entry from internal store!");
                throw e;
            }
        }
        #endregion DeleteEntry

        #region UpdateEntry
        /// <summary>
        /// Update Device in device Table
        /// </summary>
        /// <param name="dev"></param>
        private void UpdateEntry(DeviceInfo dev)
        {
            InsertEntry(dev);
        }
        #endregion UpdateEntry

        #endregion Add/Update/Delete device from Internal table
        #endregion Internal Device Info Table

        #region Fire Device Events
        /// <summary>
        /// Binds each trigger to the matching base-class On* method; called once from the
        /// constructor.
        /// </summary>
        private void CreateEventDelegates()
        {
            this.onPreferredDeviceChangedDelegate = new EventTrigger<PreferredDeviceEventArgs>(base.OnPreferredDeviceChanged);
            this.onPreferredDeviceChangingDelegate = new EventTrigger<PreferredDeviceEventArgs>(base.OnPreferredDeviceChanging);
            this.onDeviceAddedDelegate = new EventTrigger<DeviceListEventArgs>(base.OnDeviceAdded);
            this.onDeviceUpdatedDelegate = new EventTrigger<DeviceListEventArgs>(base.OnDeviceUpdated);
            this.onDeviceDeletedDelegate = new EventTrigger<DeviceListEventArgs>(base.OnDeviceDeleted);

            this.onNamedDeviceListAddedDelegate = new EventTrigger<NamedDeviceListsEventArgs>(base.OnNamedDeviceListAdded);
            this.onNamedDeviceListUpdatedDelegate = new EventTrigger<NamedDeviceListsEventArgs>(base.OnNamedDeviceListUpdated);
            this.onNamedDeviceListDeletedDelegate = new EventTrigger<NamedDeviceListsEventArgs>(base.OnNamedDeviceListDeleted);
        }

        /// <summary>
        /// Queues the changed event and stops the change timer, since a confirmed change makes the
        /// pending reload unnecessary. A null device is allowed.
        /// </summary>
        private void FirePreferredDeviceChangedEvent(BaseDevice dev)
        {
            TWE(@"FirePreferredDeviceChangedEvent", (dev == null) ? "Device = null" : "Device.Name = [ " + dev.Name + " ], Device.Id = [ " + dev.ID + " ].");

            EventTriggerTask<PreferredDeviceEventArgs> eventTask = new EventTriggerTask<PreferredDeviceEventArgs>(
                this.onPreferredDeviceChangedDelegate, new PreferredDeviceEventArgs(dev));

            eventHandler.Enqueue(eventTask);

            // The timer exists from construction, so this null check only guards calls made before
            // InitializeChangingDeviceTimerSettings.
            if (this.m_timerDeviceChanging != null)
                this.m_timerDeviceChanging.Stop();

            TWL("FirePreferredDeviceChangedEvent", eventTask);
        }

        /// <summary>
        /// Queues the changing event and starts the ten second timer that waits for the confirming
        /// changed event. The device must not be null, because its Name and ID are read for the
        /// trace.
        /// </summary>
        private void FirePreferredDeviceChangingEvent(BaseDevice dev)
        {
            TWE(@"FirePreferredDeviceChangingEvent", "Device.Name = [ " + dev.Name + " ], Device.Id = [ " + dev.ID + " ].");

            EventTriggerTask<PreferredDeviceEventArgs> eventTask = new EventTriggerTask<PreferredDeviceEventArgs>(
                this.onPreferredDeviceChangingDelegate, new PreferredDeviceEventArgs(dev));

            eventHandler.Enqueue(eventTask);

            // If no changed event stops it, TimerDeviceChanging_Elapsed reloads everything.
            if (this.m_timerDeviceChanging != null)
                this.m_timerDeviceChanging.Start();

            TWL("FirePreferredDeviceChangingEvent", eventTask);
        }

        /// <summary>
        /// Runs on a thread-pool thread and reloads the whole list. That re-fires added or updated
        /// events for every device, re-applies the preferred target and so fires a changed event
        /// for a device target.
        /// </summary>
        private void TimerDeviceChanging_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            TWE("TimerDeviceChanging_Elapsed", sender.ToString());

            // Each insert during the reload takes the table lock on its own, so broker handlers
            // can interleave with the reload between entries.
            this.GetInitialDevicesFromServerAndUpdateInternalStore();

            TWL("TimerDeviceChanging_Elapsed", sender);
        }

        /// <summary>
        /// Every Fire* method wraps its args in an EventTriggerTask and queues it, so listeners run
        /// later on the eventHandler thread.
        /// </summary>
        private void FireDeviceAddedEvent(DeviceInfo dev)
        {
            EventTriggerTask<DeviceListEventArgs> eventTask = new EventTriggerTask<DeviceListEventArgs>(
                this.onDeviceAddedDelegate, new DeviceListEventArgs(dev));

            eventHandler.Enqueue(eventTask);
        }

        private void FireDeviceUpdatedEvent(DeviceInfo dev)
        {
            EventTriggerTask<DeviceListEventArgs> eventTask = new EventTriggerTask<DeviceListEventArgs>(this.onDeviceUpdatedDelegate,
                new DeviceListEventArgs(dev));

            eventHandler.Enqueue(eventTask);
        }

        private void FireDeviceDeletedEvent(DeviceInfo dev)
        {
            EventTriggerTask<DeviceListEventArgs> eventTask = new EventTriggerTask<DeviceListEventArgs>(this.onDeviceDeletedDelegate,
                new DeviceListEventArgs(dev));

            eventHandler.Enqueue(eventTask);
        }

        private void FireNamedDeviceListAddedEvent(NamedDeviceList namedDevList)
        {
            EventTriggerTask<NamedDeviceListsEventArgs> eventTask = new EventTriggerTask<NamedDeviceListsEventArgs>(
                this.onNamedDeviceListAddedDelegate, new NamedDeviceListsEventArgs(namedDevList));

            eventHandler.Enqueue(eventTask);
        }

        private void FireNamedDeviceListUpdatedEvent(NamedDeviceList namedDevList)
        {
            EventTriggerTask<NamedDeviceListsEventArgs> eventTask = new EventTriggerTask<NamedDeviceListsEventArgs>(this.onNamedDeviceListUpdatedDelegate,
                new NamedDeviceListsEventArgs(namedDevList));

            eventHandler.Enqueue(eventTask);
        }

        private void FireNamedDeviceListDeletedEvent(NamedDeviceList namedDevList)
        {
            EventTriggerTask<NamedDeviceListsEventArgs> eventTask = new EventTriggerTask<NamedDeviceListsEventArgs>(
                this.onNamedDeviceListDeletedDelegate, new NamedDeviceListsEventArgs(namedDevList));

            eventHandler.Enqueue(eventTask);
        }
        #endregion Fire Device Events

        #region Internal Device Info Table
        /// <summary>
        /// Initialize Named Devices
        /// Creates a new Hashtables to store the received named devices
        /// </summary>
        private void InitNamedDevices()
        {
            // Same synchronized wrapper as deviceTable; compound steps lock this table's SyncRoot.
            namedDeviceTable = Hashtable.Synchronized(new Hashtable());
        }

        #region Get Named Device
        /// <summary>
        /// extracts the Named Device List from the table
        /// </summary>
        /// <param name="sDeviceId">The ID of the device</param>
        /// <returns>The NamedDeviceList</returns>
        private NamedDeviceList GetNamedDeviceListByID(string sDeviceId)
        {
            // Null and empty IDs return null before the Hashtable sees a null key.
            if (string.IsNullOrEmpty(sDeviceId)) return null;

            if (!namedDeviceTable.ContainsKey(sDeviceId)) return null;

            return (namedDeviceTable[sDeviceId] as NamedDeviceList);
        }

        /// <summary>
        /// Get Named Device List From InternalStore
        /// </summary>
        /// <returns></returns>
        private NamedDeviceList[] GetNamedDeviceListFromInternalStore()
        {
            lock (deviceTable.SyncRoot)
            {
                // Returns a new array, so callers can change it without touching the cache, though
                // the list objects are shared.
                NamedDeviceList[] result = new NamedDeviceList[namedDeviceTable.Count];
                namedDeviceTable.Values.CopyTo(result, 0);
                return result;
            }
        }

        /// <summary>
        /// returns the Named Device List table
        /// </summary>
        /// <returns></returns>
        private Hashtable GetNamedDeviceListTable()
        {
            return namedDeviceTable;
        }
        #endregion Get Named Device

        #region InsertOrUpdateNamedDeviceListEntry
        /// <summary>
        /// Insert Named Device in Named Device List Table
        /// </summary>
        /// <param name="nameddevlist">NamedDeviceList</param>
        private void InsertOrUpdateNamedDeviceListEntry(NamedDeviceList nameddevlist)
        {
            // A null list or ID is traced and ignored rather than thrown, unlike InsertEntry. New
            // IDs are stored and fire an added event. Existing lists are updated in place and fire
            // an updated event.
            if (nameddevlist == null || nameddevlist.ID == null)
            {
                TW("InsertOrUpdateNamedDeviceListEntry: named device list is null");
                return;
            }
            try
            {
                lock (namedDeviceTable.SyncRoot)
                {
                    // A null result from the indexer means the ID is new.
                    NamedDeviceList tempDev = (NamedDeviceList)namedDeviceTable[nameddevlist.ID];

                    if (tempDev == null)
                    {
                        namedDeviceTable.Add(nameddevlist.ID, nameddevlist);
                        this.FireNamedDeviceListAddedEvent(nameddevlist);
                        // send an event that it was added / Update
                    }
                    else
                    {
                        // Only List and Name are replaced, so PreferredOutgoingDevice and any
                        // other state on the cached object survive an update.
                        tempDev.List = nameddevlist.List;
                        tempDev.Name = nameddevlist.Name;
                        namedDeviceTable[nameddevlist.ID] = tempDev;
                        // send an event that it was updatd
                        this.FireNamedDeviceListUpdatedEvent(tempDev);
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW(@"InsertOrUpdateNamedDeviceListEntry:" + exc.Message);
                }

                Exception e = new Exception("Cannot add/update named device list to internal store!");
                throw e;
            }
        }
        #endregion InsertOrUpdateNamedDeviceListEntry

        #region DeleteNamedDeviceListEntry
        /// <summary>
        /// Remove entry and Named Device by namedDevID
        /// </summary>
        /// <param name="namedDevListID">namedDevListID</param>
        private void DeleteNamedDeviceListEntry(String namedDevListID)
        {
            // Removes a list and queues a deleted event when it exists; a missing ID does nothing
            // and a null ID throws.
            if (namedDevListID == null)
            {
                Exception e = new Exception("Invalid data!  Cannot delete named device list entry");
                throw e;
            }

            try
            {
                lock (namedDeviceTable.SyncRoot)
                {
                    NamedDeviceList ndList = (NamedDeviceList)namedDeviceTable[namedDevListID];

                    if (ndList != null)
                    {
                        namedDeviceTable.Remove(namedDevListID);
                        this.FireNamedDeviceListDeletedEvent(ndList);
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW(@"DeleteNamedDeviceListEntry:" + exc.Message);
                }

                Exception e = new Exception("Cannot delete named device list entry from internal store!");
                throw e;
            }
        }
        #endregion DeleteNamedDeviceListEntry
        #endregion Internal Device Info Table

        /// <summary>
        /// Formats an entry trace: TWE("Start", null) writes "Start (E)", and TWE("AddDevice", "x")
        /// writes "AddDevice (E) - x". The parameter string is built by the caller even when
        /// tracing is off.
        /// </summary>
        private void TWE(String sName, String sParameters)
        {
            if (string.IsNullOrEmpty(sParameters)) { TW(sName + " (E)"); return; }

            TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// Formats a leave trace with the ToString of the returned object, or just "(L)" when it is
        /// null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null) { TW(sName + " (L)"); return; }

            TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        /// <summary>
        /// The single sink for the trace helpers; nothing is written unless Trace.Active is set.
        /// </summary>
        private void TW(String sText)
        {
            if (!Trace.Active) return;
            // Every line is written with the category "SSDVS".
            Trace.WriteLine(sText, "SSDVS");
        }

        /// <summary>
        /// only used for unit test case
        /// </summary>
        /// <returns></returns>
        internal UserServiceManagement UserServiceManagement
        {
            // Returns the current management instance, which StartServiceTask replaces on every
            // connect attempt, so a held reference can go stale.
            get
            {
                return m_UserDeviceManagement;
            }
        }

        /// <summary>
        /// When called from code, shuts down the event worker and traces any failure so that
        /// Dispose does not throw; the base Dispose runs in every case.
        /// </summary>
        protected override void Dispose(bool bCalledFromCode)
        {
            if (bCalledFromCode)
            {
                try // ensure that disposing do not throw exception
                {
                    // Queued events that have not run yet may be dropped by the shutdown.
                    this.eventHandler.Shutdown();
                }
                catch (Exception exc)
                {
                    if (TraceActive)
                    {
                        this.TW("[UserDeviceService.Dispose] Failed disposing user device service with exception: " + exc.ToString());
                    }
                }
            }
            // Runs outside the try, so base disposal happens whether or not the worker shutdown
            // failed.
            base.Dispose(bCalledFromCode);
        }

        #endregion Private Methodes
    }
}
