using System;
using System.Collections;
using System.Threading;
using System.Timers;

using Elmerio.OptiClient.ServletServices.ServletConnector;

using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.UserService;
using Siemens.Symphonia.Services.UserWebService;
using SD = Siemens.OptiClient.SharedServices;

using Siemens.OptiClient.UserDeviceService;
using Siemens.Runtime;

using Siemens.OptiClient.Common.ComponentInfo;
using static ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.PhoneControls;
using Elmerio.OptiClient.ServletServices.Provider;
using Elmerio.OptiClient.ServletServices.EventBrokerService;
using Siemens.OptiClient.Plugins.Providers;

namespace Elmerio.OptiClient.ServletServices.UserService
{
    /// <summary>
    /// Keeps a local copy of the user's devices and named device lists, kept current by server
    /// events and full reloads, and sends user changes to the server.
    /// </summary>
    class UserDeviceService : Siemens.OptiClient.UserDeviceService.UserDeviceService
    {
        #region types

        /// <summary>
        /// Holds the current preference: the incoming target's ID and type (device or named list),
        /// plus the outgoing device ID. It is only set from server data or after successful
        /// requests.
        /// </summary>
        class IncomingOutgoingDeviceInfo
        {
            private string preferredDeviceIDForOutgoingCallvar = null;
            private int preferredDeviceTypeForIncomingCallIDvar = 0;
            private string preferredDeviceIDforIncomingCallvar = null;

            public string PreferredDeviceIDForOutGoingCall { get { return preferredDeviceIDForOutgoingCallvar; } set { preferredDeviceIDForOutgoingCallvar = value; } }
            public int PreferredDeviceTypeForIncominCall { get { return preferredDeviceTypeForIncomingCallIDvar; } set { preferredDeviceTypeForIncomingCallIDvar = value; } }
            public string PreferredDeviceIDForIncominCall { get { return preferredDeviceIDforIncomingCallvar; } set { preferredDeviceIDforIncomingCallvar = value; } }
        }

        #endregion
        /// <summary>
        /// These values must match the server's target type codes: 0 means a device, 1 means a
        /// named device list.
        /// </summary>
        private const int TARGETDTO_TYPE_DEVICE = 0;
        private const int TARGETDTO_TYPE_NAMED_DEVICE_LIST = 1;
        /// <summary>
        /// -1 is the lowest ring-no-answer value ValidateDevice accepts. The messages state the
        /// same range of -1 to 255.
        /// </summary>
        private const int MIN_RNA = -1;
        private const int RNA_MAX_VALUE = 255;

        static readonly string l_sErrorDeviceCreate = Lng.GetString("UserDeviceService", "errorDeviceCreate.Text", "The device can not be created.");
        static readonly string l_sErrorDeviceDelete = Lng.GetString("UserDeviceService", "errorDeviceDelete.Text", "The device can not be deleted.");
        static readonly string l_sErrorDeviceUpdate = Lng.GetString("UserDeviceService", "errorDeviceUpdate.Text", "The device can not be updated.");
        static readonly string l_sErrorDeviceSetPreferred = Lng.GetString("UserDeviceService", "errorDeviceSetPreferred.Text", "The device can not be set as the preferred device.");
        static readonly string l_sErrorConvertLocalToGnf = Lng.GetString("UserDeviceService", "errorConvertLocalToGnf.Text", "The local number can not be converted to the Global Number Format.");
        static readonly string l_sErrorNamedDeviceListCreate = Lng.GetString("UserDeviceService", "errorNamedDeviceListCreate.Text", "The named device list can not be created.");
        static readonly string l_sErrorNamedDeviceListDelete = Lng.GetString("UserDeviceService", "errorNamedDeviceListDelete.Text", "The named device list can not be deleted.");
        static readonly string l_sErrorMissingName = Lng.GetString("UserDeviceService", "errorMissingName.Text", "A device is missing its name.");
        static readonly string l_sErrorMissingAddressSpecified = Lng.GetString("UserDeviceService", "errorMissingAddress.Text", "Device '{0}' is missing its address.");
        static readonly string l_sErrorInvalidAddressSpecified = Lng.GetString("UserDeviceService", "errorInvalidAddress.Text", "Device '{0}' has an invalid address.");
        static readonly string l_sErrorMissingAddressUnspecified = Lng.GetString("UserDeviceService", "errorMissingNameAddress.Text", "A device is missing its address.");
        static readonly string l_sErrorInvalidAddressUnspecified = Lng.GetString("UserDeviceService", "errorInvalidNameAddress.Text", "A device has an invalid address.");
        static readonly string l_sErrorInvalidRnaTimeoutSpecified = Lng.GetString("UserDeviceService", "errorInvalidRnaTimeoutSpecified255.Text", "Device '{0}' has an invalid ring no answer timeout value (it must be between -1 and 255).");
        static readonly string l_sErrorInvalidRnaTimeoutUnspecified = Lng.GetString("UserDeviceService", "errorInvalidRnaTimeoutUnspecified255.Text", "A device has an invalid ring no answer timeout value (it must be between -1 and 255).");

        static readonly string l_sDisconnectText = Lng.GetString("UserDeviceService", "DisconnectText.Text", "UserService is not connected");
        static readonly string l_sDisconnectSolutionText = Lng.GetString("UserDeviceService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        static readonly string l_sConnectionProblemText = Lng.GetString("UserDeviceService", "ConnectionProblemText.Text", "UserDeviceService service has lost the connection to the PridaLor server.");
        static readonly string l_sErrorNumberCannotBeNormalized = Lng.GetString("UserDeviceService", "errorNumberCanNotBeNormalized.Text", "The number '{0}' can not be converted to a normalized number by server. Device can not be created.");
        static string WARNING_NO_LICENSE = Lng.GetString("UserDeviceService", "warningMessageNoLicense", "No license available.");
        private Trace Trace = new Trace("UDSVC");

        ServletConnectorService _servletConnectorService = null;
        EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs> m_eventBrokerEventHandler = null;

        Siemens.Symphonia.Services.UserService.IUserServiceManagement m_managementUser;
        private EventBrokerService.EventBrokerService _eventBrokerService;

        private Siemens.Runtime.Threading.StartDelegateThread m_StartDelegateThread = null;
        private Siemens.Runtime.Threading.StartDelegateThread m_InitServiceDelegateThread = null;
        IncomingOutgoingDeviceInfo incomingOutgoingDeviceInfo = null;
        InfoItem m_infoitem = new InfoItem("UserServiceService", ComponentStates.ComponentStateConnected, "", "");
        InfoItem m_infoItemLicense = new InfoItem("UserDeviceService", ComponentStates.ComponentStateNotConnected, "User Device Service License", WARNING_NO_LICENSE);

        private SD.WorkerThread eventHandler = new SD.WorkerThread("SSUDS");


        SD.EventTrigger<PreferredDeviceEventArgs> onPreferredDeviceChangedDelegate;
        SD.EventTrigger<PreferredDeviceEventArgs> onPreferredDeviceChangingDelegate;
        SD.EventTrigger<DeviceListEventArgs> onDeviceAddedDelegate;
        SD.EventTrigger<DeviceListEventArgs> onDeviceUpdatedDelegate;
        SD.EventTrigger<DeviceListEventArgs> onDeviceDeletedDelegate;

        SD.EventTrigger<NamedDeviceListsEventArgs> onNamedDeviceListAddedDelegate;
        SD.EventTrigger<NamedDeviceListsEventArgs> onNamedDeviceListUpdatedDelegate;
        SD.EventTrigger<NamedDeviceListsEventArgs> onNamedDeviceListDeletedDelegate;

        System.Timers.Timer m_timerDeviceChanging = null;

        DeviceInfo _softphoneDevice = null;
        ServletServicesProvider m_provider = null;


        private Hashtable deviceTable = null;
        private Hashtable namedDeviceTable = null;

        internal UserDeviceService(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnectorService servletConnectorService, EventBrokerService.EventBrokerService eventBrokerService)
            : base(provider, "", "")
        {

            if (Trace.Active) Trace.TWE("UserDeviceService._ctor");
            _servletConnectorService = servletConnectorService;
            m_managementUser = new UserServiceManagement(servletConnectorService);
            CreateEventDelegates();
            incomingOutgoingDeviceInfo = new IncomingOutgoingDeviceInfo();

            // The tables are created before the broker handlers are attached, so an early event
            // never finds them null.
            InitDevices();
            InitNamedDevices();
            InitializeChangingDeviceTimerSettings();
            try
            {
                m_provider = provider as ServletServicesProvider;
                _eventBrokerService = eventBrokerService;
                m_eventBrokerEventHandler = new EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs>(EventBroker__DeviceEvent);
                m_StartDelegateThread = new Siemens.Runtime.Threading.StartDelegateThread("UserDeviceServiceStartDelegateThread", System.Threading.ThreadPriority.Normal, 500, new Siemens.Runtime.Threading.MethodDelegate(StartServiceTask));
                m_InitServiceDelegateThread = new Siemens.Runtime.Threading.StartDelegateThread("UserDeviceServiceInitServiceDelegateThread", System.Threading.ThreadPriority.Normal, 500, new Siemens.Runtime.Threading.MethodDelegate(InitService));
                // Startup is driven by the broker's Connected event, not by the constructor. Until
                // then the tables exist but stay empty.
                _eventBrokerService.Connected += new EventHandler(m_provider_Connected);
                _eventBrokerService.Disconnected += new EventHandler(m_provider_Disconnected);
            }
            catch (Exception exc)
            {
                Siemens.Diagnostics.Failure.DoException(exc);
            }

            if (Trace.Active) Trace.TWL("UserDeviceService._ctor");
        }

        void Start()
        {
            if (Trace.Active) Trace.TWE("Start");
            try
            {
                m_provider.AddInfoItem(m_infoitem);
                m_StartDelegateThread.Start();
            }
            catch (Exception exc)
            {
                Siemens.Diagnostics.Failure.DoException(exc);
            }
            if (Trace.Active) Trace.TWL("Start");
        }


        internal void Stopp()
        {
            m_provider.RemoveInfoItem(m_infoitem);
            m_StartDelegateThread.Stop();
            deviceTable.Clear();
            namedDeviceTable.Clear();
            eventHandler.Shutdown();
        }

        private void InitService()
        {
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWE("InitService");
            }
            GetInitialDevicesFromServerAndUpdateInternalStore();

            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWL("InitService");
            }
        }
        private void InitializeChangingDeviceTimerSettings()
        {
            m_timerDeviceChanging = new System.Timers.Timer();

            // The timer fires once per Start call. A new preferred-device request restarts the
            // 10-second wait instead of queuing more refreshes.
            m_timerDeviceChanging.AutoReset = false;
            m_timerDeviceChanging.Interval = 10000;

            m_timerDeviceChanging.Elapsed += new ElapsedEventHandler(TimerDeviceChanging_Elapsed);
        }

        /// <summary>
        /// ThreadDelegate to start all data to work with
        /// </summary>
        private void StartServiceTask()
        {
            if (Trace.Active) Trace.TWE("StartServiceTask");
            try
            {
                if (m_provider != null)
                {
                    Random r = new Random();

                    // Without a license the service never subscribes to events, so it stays
                    // disconnected and its store stays empty.
                    if (!CheckLicense())
                    {
                        return;
                    }

                    //- subscribe for incoming userservice events
                    //Subscribe only for the "My profile" UserEvents
                    string filter = "identity = '" + _servletConnectorService.MyOwnUserId + "'";
                    if (Trace.Active) Trace.TW("Subscribe for userservice events, Filter: " + filter);
                    _eventBrokerService.Subscribe("userservice", filter, m_eventBrokerEventHandler);

                    m_infoitem.ChangeTo(ComponentStates.ComponentStateConnected, "", "");
                    // Connected is reported before the initial fetch finishes. Early readers may
                    // see an empty store.
                    base.IsConnected = true;

                    if (m_managementUser != null) m_managementUser.Connected = true;

                    // The initial load runs on its own thread so the subscription and the
                    // connected state are not held up by the server round trip.
                    m_InitServiceDelegateThread.Start();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception e)
            {
                if (Trace.Active)
                {
                    if (Trace.Active) Trace.TW("StartServiceTask:" + e.Message);
                    Siemens.Diagnostics.Failure.DoStackTrace(e);
                }
            }
            if (Trace.Active)
            {
                Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("UserDeviceService started");
                if (Trace.Active) Trace.TWL("StartServiceTask");
            }
        }


        void UserDeviceManagement_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_managementUser.Connected)
            {
                base.IsConnected = true;
                m_infoitem.ChangeTo(ComponentStates.ComponentStateConnected);
            }
            else
            {
                base.IsConnected = false;
                m_infoitem.ChangeTo(ComponentStates.ComponentStateNotConnected, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

        internal Siemens.Symphonia.Services.UserService.IUserServiceManagement UserServiceManagement
        {
            get { return m_managementUser; }
        }

        /// <summary>
        /// Quick creation of a named list is not supported, so this only traces and does nothing
        /// else.
        /// </summary>
        public override void AddNamedDeviceList(NamedDeviceList namedDeviceList, bool setAsPreferred)
        {
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TW("UserDeviceService:AddNamedDeviceLists(NamedDeviceList namedDeviceList, bool setAsPreferred)--> not implemented because there is no quick create of named device list.");
            }
        }

        /// <summary>
        /// Stops at the first list that fails. Lists before it are already saved on the server, and
        /// the local store changes only through the server's events.
        /// </summary>
        public override void AddNamedDeviceLists(NamedDeviceList[] namedDeviceLists)
        {
            if (Trace.Active) Trace.TWE("AddNamedDeviceLists");

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

            foreach (NamedDeviceList namedDeviceList in namedDeviceLists)
            {
                NamedDeviceListDTO namedDevListDto = ConvertNamedDeviceListToNamedDeviceListDTO(namedDeviceList);

                try
                {
                    ServiceResultArgs resultArgs = m_managementUser.CreateOrUpdateNamedDeviceList(userIdentityDTO, namedDevListDto);

                    if (!resultArgs.Successful)
                    {
                        throw new Exception(l_sErrorNamedDeviceListCreate);
                    }
                }
                catch (Exception e)
                {
                    if (Trace.Active) Trace.TW("AddNamedDeviceLists Exception:" + e.Message);
                    throw new Exception(l_sErrorNamedDeviceListCreate);
                }
            }
            if (Trace.Active) Trace.TWL("AddNamedDeviceLists");
        }

        public override void DeleteNamedDeviceLists(NamedDeviceList[] namedDeviceLists)
        {
            if (Trace.Active) Trace.TWE("DeleteNamedDeviceLists");

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

            foreach (NamedDeviceList namedDeviceList in namedDeviceLists)
            {
                try
                {
                    ServiceResultArgs resultArgs = m_managementUser.DeleteNamedDeviceList(userIdentityDTO, namedDeviceList.ID);

                    if (!resultArgs.Successful)
                    {
                        throw new Exception(l_sErrorNamedDeviceListDelete);
                    }
                }
                catch (Exception e)
                {
                    if (Trace.Active) Trace.TW("DeleteNamedDeviceLists Exception:" + e.Message);
                    throw new Exception(l_sErrorNamedDeviceListDelete);
                }
            }
            if (Trace.Active) Trace.TWL("DeleteNamedDeviceLists");
        }

        public override DeviceInfo[] GetAllDevices()
        {
            return GetDeviceList();
        }

        public override NamedDeviceList[] GetAllNamedDeviceLists()
        {
            return GetNamedDeviceListFromInternalStore();
        }

        public override BaseDevice GetPreferredDeviceForOutgoingCall()
        {

            if (Trace.Active) Trace.TWE("GetPreferredDevice");

            DeviceInfo baseDev = null;

            baseDev = GetDevice(this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall);

            return baseDev;
        }
        public override BaseDevice GetPreferredDevice()
        {

            if (Trace.Active) Trace.TWE("GetPreferredDevice");

            BaseDevice baseDev = null;
            DeviceInfo devInfo = null;

            if (this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall != null)
            {
                baseDev = null;
            }

            // For a named-list preference the list object is returned, not a device. If the list
            // is unknown locally, the result is null.
            if (this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
            {
                string defDeviceId = this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall;
                NamedDeviceList prefNamedDeviceList = GetNamedDeviceListByID(defDeviceId);
                devInfo = GetDevice(this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall);

                if (prefNamedDeviceList == null)
                {
                    if (Trace.Active) Trace.TWL("GetPreferredDevice : [prefNamedDeviceList] object is null.", prefNamedDeviceList);

                    return null;
                }
                baseDev = prefNamedDeviceList;
            }

            if (this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall != TARGETDTO_TYPE_NAMED_DEVICE_LIST)
            {
                if (this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall != null)
                {

                    devInfo = GetDevice(this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall);

                    if (devInfo != null)
                    {
                        baseDev = devInfo;
                    }
                }
            }


            if (baseDev != null)
            {
                if (Trace.Active) Trace.TWL("GetPreferredDevice", "Id = '" + baseDev.ID + "' - Name = '" + baseDev.Name + "'");
                return baseDev;
            }
            if (Trace.Active) Trace.TWL("GetPreferredDevice", "Preferred device is null or not assigned");
            return devInfo;
        }

        public override DeviceInfo GetSoftphoneDevice()
        {
            // The result is cached only once found. While no match exists, every call searches the
            // device list again.
            if(_softphoneDevice == null)
            {
                string softphoneNumber = Siemens.OptiClient.PhoneControls.Utils.getInstance().GetSoftphoneNumber();

                if (!String.IsNullOrEmpty(softphoneNumber))
                {
                    //try getting from local lists 
                    DeviceInfo[] devList = GetAllDevices();

                    if( devList != null)
                    {
                        foreach( DeviceInfo d in devList)
                        {
                            // The softphone is matched on the end of the address, so a full number
                            // ending in the configured softphone number counts as a match.
                            if(d.Address.EndsWith(softphoneNumber))
                            {
                                _softphoneDevice = d;
                                break;
                            }
                        }
                    }
                }
            }

            return _softphoneDevice;
        }

        public override bool IsSoftphoneInboundPrefDevice()
        {
            DeviceInfo softphone = GetSoftphoneDevice();


            if (softphone != null)
            {
                var vPrefDevice = GetPreferredDevice();

                if (vPrefDevice != null)
                {
                    // Devices are compared by ID. A named list is never the softphone, since its
                    // ID is that of a list.
                    if (vPrefDevice.ID == softphone.ID)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void SetPreferredDeviceForIncomingCall(BaseDevice baseDev)
        {
            if (Trace.Active) Trace.TWE("SetPreferredDevice");

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;


            if (baseDev is DeviceInfo)
            {
                // The request is sent only if a preference already exists and differs from the new
                // one. When nothing is preferred yet, this branch makes no server call.
                if (GetPreferredDevice() != null && baseDev.ID != GetPreferredDevice().ID)
                {
                    DeviceDTO incomingDeviceDTO = ConvertDeviceInfotoDeviceDTO(baseDev as DeviceInfo);

                    TargetDTO incomingTargetDTO = new TargetDTO();
                    incomingTargetDTO.id = incomingDeviceDTO.id;
                    incomingTargetDTO.type = TARGETDTO_TYPE_DEVICE;


                    try
                    {
                        ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDeviceForIncomingCall(userIdentityDTO, incomingTargetDTO, incomingDeviceDTO);

                        if (!resultArgs.Successful)
                        {
                            if (resultArgs.Exception != null)
                            {
                                throw resultArgs.Exception;
                            }
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        // The Changing event means the request was accepted, not confirmed. The
                        // Changed event comes later from the server event, or a resync runs after
                        // 10 seconds.
                        FirePreferredDeviceChangingEvent(baseDev);
                    }
                    catch (Exception e)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:SetPreferredDevice Exception " + e.StackTrace);
                        }
                        throw new Exception(l_sErrorDeviceSetPreferred);
                    }
                }
            }

            if (baseDev is NamedDeviceList)
            {
                if (GetPreferredDevice() != null && baseDev.ID != GetPreferredDevice().ID)
                {
                    TargetDTO incomingTargetDTO = new TargetDTO();
                    incomingTargetDTO.id = baseDev.ID;
                    incomingTargetDTO.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;

                    NamedDeviceList namedDeviceList = (baseDev as NamedDeviceList);
                    DeviceInfo[] devInfoList = namedDeviceList.List;
                    DeviceInfo preferredDevice = null;
                    DeviceDTO preferredDeviceDTO = null;

                    // The first member flagged Preferable becomes the list's active device, and
                    // its ID becomes the outgoing preference before the server call.
                    foreach (DeviceInfo device in devInfoList)
                    {
                        if (device.Preferable == true)
                        {
                            preferredDevice = device;
                            break;
                        }
                    }
                    if (preferredDevice != null)
                    {
                        preferredDeviceDTO = ConvertDeviceInfotoDeviceDTO(preferredDevice);
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = preferredDevice.ID;
                    }
                    try
                    {
                        if (preferredDeviceDTO != null)
                        {
                            ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDeviceForIncomingCall(userIdentityDTO, incomingTargetDTO, preferredDeviceDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                            FirePreferredDeviceChangingEvent(baseDev);
                        }
                        // Without a preferable member, a null device is sent first to clear the
                        // device preference, and then the list target is set in a second call.
                        if (preferredDeviceDTO == null)
                        {
                            ServiceResultArgs resultArgs = m_managementUser.SetPreferredDevice(preferredDeviceDTO, userIdentityDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                            resultArgs = m_managementUser.SetPreferredTarget(userIdentityDTO, incomingTargetDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:SetPreferredDevice Exception " + e.StackTrace);
                        }
                        throw new Exception(l_sErrorDeviceSetPreferred);
                    }

                }
            }
            if (Trace.Active) Trace.TWL("SetPreferredDevice");
        }

        public override void SetPreferredDeviceForOutgoingCall(BaseDevice baseDev)
        {
            if (Trace.Active) Trace.TWE("SetPreferredDevice");

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;


            if (baseDev is DeviceInfo)
            {
                if (GetPreferredDeviceForOutgoingCall() != null && baseDev.ID != GetPreferredDeviceForOutgoingCall().ID)
                {
                    DeviceDTO incomingDeviceDTO = ConvertDeviceInfotoDeviceDTO(baseDev as DeviceInfo);

                    TargetDTO incomingTargetDTO = new TargetDTO();
                    incomingTargetDTO.id = incomingDeviceDTO.id;
                    incomingTargetDTO.type = TARGETDTO_TYPE_DEVICE;


                    try
                    {
                        ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDeviceForOutgoingCall(userIdentityDTO, incomingTargetDTO, incomingDeviceDTO);

                        if (!resultArgs.Successful)
                        {
                            if (resultArgs.Exception != null)
                            {
                                throw resultArgs.Exception;
                            }
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        FirePreferredDeviceChangingEvent(baseDev);
                    }
                    catch (Exception e)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:SetPreferredDevice Exception " + e.StackTrace);
                        }
                        throw new Exception(l_sErrorDeviceSetPreferred);
                    }
                }
            }

            if (baseDev is NamedDeviceList)
            {
                // For a list target, the check uses the incoming preference, not the outgoing one.
                if (GetPreferredDevice() != null && baseDev.ID != GetPreferredDevice().ID)
                {
                    TargetDTO incomingTargetDTO = new TargetDTO();
                    incomingTargetDTO.id = baseDev.ID;
                    incomingTargetDTO.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;

                    NamedDeviceList namedDeviceList = (baseDev as NamedDeviceList);
                    DeviceInfo[] devInfoList = namedDeviceList.List;
                    DeviceInfo preferredDevice = null;
                    DeviceDTO preferredDeviceDTO = null;

                    foreach (DeviceInfo device in devInfoList)
                    {
                        if (device.Preferable == true)
                        {
                            preferredDevice = device;
                            break;
                        }
                    }
                    if (preferredDevice != null)
                    {
                        preferredDeviceDTO = ConvertDeviceInfotoDeviceDTO(preferredDevice);
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = preferredDevice.ID;
                    }
                    try
                    {
                        if (preferredDeviceDTO != null)
                        {
                            ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDeviceForOutgoingCall(userIdentityDTO, incomingTargetDTO, preferredDeviceDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                            FirePreferredDeviceChangingEvent(baseDev);
                        }
                        if (preferredDeviceDTO == null)
                        {
                            ServiceResultArgs resultArgs = m_managementUser.SetPreferredDevice(preferredDeviceDTO, userIdentityDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                            resultArgs = m_managementUser.SetPreferredTarget(userIdentityDTO, incomingTargetDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:SetPreferredDevice Exception " + e.StackTrace);
                        }
                        throw new Exception(l_sErrorDeviceSetPreferred);
                    }

                }
            }
            if (Trace.Active) Trace.TWL("SetPreferredDevice");
        }

        public override void SetPreferredDevice(BaseDevice baseDev)
        {
            if (Trace.Active) Trace.TWE("SetPreferredDevice");

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;


            if (baseDev is DeviceInfo)
            {
                if (GetPreferredDevice() != null && baseDev.ID != GetPreferredDevice().ID)
                {
                    DeviceDTO deviceDTO = ConvertDeviceInfotoDeviceDTO(baseDev as DeviceInfo);

                    TargetDTO targetDTO = new TargetDTO();
                    targetDTO.id = deviceDTO.id;
                    targetDTO.type = TARGETDTO_TYPE_DEVICE;

                    try
                    {
                        ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDevice(userIdentityDTO, targetDTO, deviceDTO);

                        if (!resultArgs.Successful)
                        {
                            if (resultArgs.Exception != null)
                            {
                                throw resultArgs.Exception;
                            }
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        FirePreferredDeviceChangingEvent(baseDev);
                    }
                    catch (Exception e)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:SetPreferredDevice Exception " + e.StackTrace);
                        }
                        throw new Exception(l_sErrorDeviceSetPreferred);
                    }
                }
            }

            if (baseDev is NamedDeviceList)
            {
                if (GetPreferredDevice() != null && baseDev.ID != GetPreferredDevice().ID)
                {
                    TargetDTO targetDTO = new TargetDTO();
                    targetDTO.id = baseDev.ID;
                    targetDTO.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;

                    NamedDeviceList namedDeviceList = (baseDev as NamedDeviceList);
                    DeviceInfo[] devInfoList = namedDeviceList.List;
                    DeviceInfo preferredDevice = null;
                    DeviceDTO preferredDeviceDTO = null;

                    foreach (DeviceInfo device in devInfoList)
                    {
                        if (device.Preferable == true)
                        {
                            preferredDevice = device;
                            break;
                        }
                    }
                    if (preferredDevice != null)
                    {
                        preferredDeviceDTO = ConvertDeviceInfotoDeviceDTO(preferredDevice);
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = preferredDevice.ID;
                    }
                    try
                    {
                        if (preferredDeviceDTO != null)
                        {
                            ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDevice(userIdentityDTO, targetDTO, preferredDeviceDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                            FirePreferredDeviceChangingEvent(baseDev);
                        }
                        if (preferredDeviceDTO == null)
                        {
                            ServiceResultArgs resultArgs = m_managementUser.SetPreferredDevice(preferredDeviceDTO, userIdentityDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                            resultArgs = m_managementUser.SetPreferredTarget(userIdentityDTO, targetDTO);

                            if (!resultArgs.Successful)
                            {
                                throw new Exception(l_sErrorDeviceSetPreferred);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:SetPreferredDevice Exception " + e.StackTrace);
                        }
                        throw new Exception(l_sErrorDeviceSetPreferred);
                    }

                }
            }
            if (Trace.Active) Trace.TWL("SetPreferredDevice");
        }

        /// <summary>
        /// Sends updates one device at a time. The first failure stops the loop with a generic
        /// message, and the original cause goes only to the trace.
        /// </summary>
        public override void UpdateDevices(DeviceInfo[] devInfoList)
        {
            if (Trace.Active) Trace.TWE("UpdateDevices");

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

            foreach (DeviceInfo device in devInfoList)
            {
                DeviceDTO deviceDTO = ConvertDeviceInfotoDeviceDTO(device);

                try
                {
                    ServiceResultArgs resultArgs = m_managementUser.UpdateDevice(deviceDTO, userIdentityDTO);

                    if (!resultArgs.Successful)
                    {
                        throw new Exception(l_sErrorDeviceUpdate);
                    }
                }
                catch (Exception e)
                {
                    if (Trace.Active) Trace.TW("UpdateDeviceException:" + e.Message);
                    throw new Exception(l_sErrorDeviceUpdate);
                }
            }
            if (Trace.Active) Trace.TWL("UpdateDevices");
        }

        public override void UpdateNamedDeviceLists(NamedDeviceList[] namedDeviceLists)
        {
            if (Trace.Active) Trace.TWE("UpdateNamedDeviceLists");

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

            foreach (NamedDeviceList namedDeviceList in namedDeviceLists)
            {
                NamedDeviceListDTO namedDevListDto = ConvertNamedDeviceListToNamedDeviceListDTO(namedDeviceList);

                try
                {
                    ServiceResultArgs resultArgs = m_managementUser.CreateOrUpdateNamedDeviceList(userIdentityDTO, namedDevListDto);

                    if (!resultArgs.Successful)
                    {
                        throw new Exception(l_sErrorNamedDeviceListCreate);
                    }
                }
                catch (Exception e)
                {
                    if (Trace.Active) Trace.TW("UpdateNamedDeviceLists Exception:" + e.Message);
                    throw new Exception(l_sErrorNamedDeviceListCreate);
                }
            }
            if (Trace.Active) Trace.TWL("UpdateNamedDeviceLists");
        }

        #region Device Functions

        /// <summary>
        /// Init Device Table in UserDeviceService
        /// </summary>
        private void InitDevices()
        {
            // A synchronized wrapper is used. Enumeration still needs an explicit lock on
            // SyncRoot, which the callers below take.
            deviceTable = Hashtable.Synchronized(new Hashtable());
        }
        /// <summary>
        /// Clear Device Table in UserDeviceService
        /// </summary>
        private void Clear()
        {
            lock (deviceTable.SyncRoot)
            {
                if (deviceTable != null)
                {
                    foreach (DeviceInfo dev in deviceTable.Values)
                    {
                        if (dev != null)
                        {
                            dev.Clear();
                        }
                    }
                    deviceTable.Clear();
                }
            }
        }
        /// <summary>
        /// Clear Device Table and Named Device list Hashtable in UserDeviceService
        /// </summary>
        private void ClearDeviceTableAndNamedDeviceListTable()
        {
            lock (deviceTable.SyncRoot)
            {
                if (deviceTable != null)
                {
                    // The values are copied first because DeleteEntry removes entries from
                    // deviceTable. Removing while enumerating the live collection would throw.
                    System.Collections.ArrayList arrayList = new System.Collections.ArrayList(deviceTable.Values);
                    foreach (DeviceInfo dev in arrayList)
                    {
                        if (dev != null)
                        {
                            DeleteEntry(dev.ID);
                        }
                    }
                }
            }
            if (namedDeviceTable != null)
            {
                System.Collections.ArrayList arrayL = new System.Collections.ArrayList(namedDeviceTable.Values);
                foreach (NamedDeviceList namedDev in arrayL)
                {
                    if (namedDev != null)
                    {
                        DeleteNamedDeviceListEntry(namedDev.ID);
                    }
                }
            }
        }

        private DeviceInfo GetDeviceByName(string nameOfDevice)
        {
            if (nameOfDevice == null)
            {
                return null;
            }

            DeviceInfo returnDevInfo = null;

            lock (deviceTable.SyncRoot)
            {
                foreach (DeviceInfo dev in deviceTable.Values)
                {
                    if (dev.Name.ToLowerInvariant() == nameOfDevice.ToLowerInvariant())
                    {
                        returnDevInfo = dev;
                        break;
                    }
                }
            }
            return returnDevInfo;
        }

        private DeviceInfo GetDevice(string sDeviceId)
        {
            if (String.IsNullOrEmpty(sDeviceId))
            {
                return null;
            }

            lock (deviceTable.SyncRoot)
            {
                return (deviceTable[sDeviceId] as DeviceInfo);
            }
        }

        private DeviceInfo[] GetDeviceList()
        {
            lock (deviceTable.SyncRoot)
            {
                DeviceInfo[] devList = new DeviceInfo[deviceTable.Count];
                deviceTable.Values.CopyTo(devList, 0);
                return devList;
            }
        }

        private bool Contains(string devID)
        {
            lock (deviceTable.SyncRoot)
            {
                return deviceTable.Contains(devID);
            }
        }

        /// <summary>
        /// Same as InsertEntry. A known ID updates the entry and an unknown ID adds it.
        /// </summary>
        private void AddEntry(DeviceInfo dev)
        {
            InsertEntry(dev);
        }

        private void InsertEntry(DeviceInfo dev)
        {
            if (dev == null || dev.ID == null)
            {
                Exception err = new Exception("Invalid data!  Cannot add/update device");
                throw err;
            }

            try
            {
                lock (deviceTable.SyncRoot)
                {
                    // Device types "4" and "7" and ONS devices get names that cannot be edited.
                    // This is reapplied on every insert or update because the incoming DeviceInfo
                    // carries no such flag.
                    if (dev.Type == "4")
                    {
                        dev.IsNameEditable = false;
                    }
                    if (dev.Type == "7")
                    {
                        dev.IsNameEditable = false;
                    }
                    if (dev.OneNumberService)
                    {
                        dev.IsNameEditable = false;
                    }
                    DeviceInfo devinfo = null;

                    // A device without an ID is matched to an existing entry by address, ignoring
                    // case. If several entries match, the last one found in the table wins. Such a
                    // device is never added as a new entry, because adding needs a non-empty ID as
                    // the key.
                    if (String.IsNullOrEmpty(dev.ID) && String.IsNullOrEmpty(dev.Address) == false)
                    {
                        foreach (DeviceInfo d in deviceTable.Values)
                        {
                            if (string.Compare(d.Address, dev.Address, true) == 0)
                            {
                                devinfo = d;
                            }
                        }
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(dev.ID) == false)
                            devinfo = deviceTable[dev.ID] as DeviceInfo;
                    }

                    if (devinfo == null && String.IsNullOrEmpty(dev.ID)==false)
                    {
                        deviceTable.Add(dev.ID, dev);
                        FireDeviceAddedEvent(dev);
                    }
                    else if (devinfo != null && devinfo.OneNumberService == false)
                    {
                        devinfo.Address = dev.Address;
                        devinfo.Name = dev.Name;
                        devinfo.OneNumberService = dev.OneNumberService;
                        devinfo.PreferredDevice = dev.PreferredDevice;
                        devinfo.RegisteredDevice = dev.RegisteredDevice;
                        devinfo.TechnicalDevice = dev.TechnicalDevice;
                        devinfo.RegisteredDevice = dev.RegisteredDevice;
                        devinfo.RingNoAnswerTimeOut = dev.RingNoAnswerTimeOut;
                        devinfo.Preferable = dev.Preferable;
                        devinfo.Assigned = dev.Assigned;
                        devinfo.AssociatedDevice = dev.AssociatedDevice;
                        devinfo.Onsable = dev.Onsable;
                        devinfo.Type = dev.Type;

                        if (String.IsNullOrEmpty(dev.ID) == false)
                            deviceTable[dev.ID] = devinfo;
                        FireDeviceUpdatedEvent(devinfo);
                    }
                }
            }
            catch (Exception e)
            {
                if (Trace.Active)
                {
                    if (Trace.Active) Trace.TW("InsertEntry:" + e.Message);
                }
                Exception err = new Exception("Cannot add/update device to internal store!");
                throw err;
            }
        }

        /// <summary>
        /// Deleting an unknown ID does nothing and raises no event. Only a null ID throws.
        /// </summary>
        private void DeleteEntry(string devID)
        {
            if (devID == null)
            {
                Exception err = new Exception("Invalid data!  Cannot delete device entry");
                throw err;
            }

            try
            {
                lock (deviceTable.SyncRoot)
                {
                    DeviceInfo deviceinfo = deviceTable[devID] as DeviceInfo;
                    if (deviceinfo != null)
                    {
                        // Remove comes before the event is queued. Listeners run on the worker
                        // thread and already see the table without the device.
                        deviceTable.Remove(devID);
                        FireDeviceDeletedEvent(deviceinfo);
                    }
                }
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.TW("DeleteEntry:" + e.Message);
                Exception err = new Exception("Cannot delete entry from internal store!");
                throw err;
            }
        }

        /// <summary>
        /// Updates go through the same path as inserts, so an update for an unknown ID adds the
        /// device and raises Added instead of Updated.
        /// </summary>
        private void UpdateEntry(DeviceInfo dev)
        {
            InsertEntry(dev);
        }


        #endregion

        #region EventGeneration

        private void CreateEventDelegates()
        {
            onPreferredDeviceChangedDelegate = new SD.EventTrigger<PreferredDeviceEventArgs>(OnPreferredDeviceChanged);
            onPreferredDeviceChangingDelegate = new SD.EventTrigger<PreferredDeviceEventArgs>(OnPreferredDeviceChanging);
            onDeviceAddedDelegate = new SD.EventTrigger<DeviceListEventArgs>(OnDeviceAdded);
            onDeviceUpdatedDelegate = new SD.EventTrigger<DeviceListEventArgs>(OnDeviceUpdated);
            onDeviceDeletedDelegate = new SD.EventTrigger<DeviceListEventArgs>(OnDeviceDeleted);

            onNamedDeviceListAddedDelegate = new SD.EventTrigger<NamedDeviceListsEventArgs>(OnNamedDeviceListAdded);
            onNamedDeviceListUpdatedDelegate = new SD.EventTrigger<NamedDeviceListsEventArgs>(OnNamedDeviceListUpdated);
            onNamedDeviceListDeletedDelegate = new SD.EventTrigger<NamedDeviceListsEventArgs>(OnNamedDeviceListDeleted);
        }

        #region Device Event Triggers
        private void FirePreferredDeviceChangedEvent(BaseDevice dev)
        {
            if (Trace.Active)
                Trace.TWE("FirePreferredDeviceChangedEvent", "Device.Name = [ " + (dev != null ? dev.Name : null) + " ], Device.Id = [ " + (dev != null ? dev.ID : null) + " ].");

            SD.EventTriggerTask<PreferredDeviceEventArgs> pref = new SD.EventTriggerTask<PreferredDeviceEventArgs>(onPreferredDeviceChangedDelegate, new PreferredDeviceEventArgs(dev));
            // Every event goes through the single worker queue, so listeners get events in the
            // order they were raised and never on the caller's thread.
            eventHandler.Enqueue(pref);
            if (m_timerDeviceChanging != null)
            {
                // A confirmed change ends the pending "changing" state, so this cancels the
                // fallback resync started by FirePreferredDeviceChangingEvent.
                m_timerDeviceChanging.Stop();
            }

            if (Trace.Active)
                Trace.TWL("FirePreferredDeviceChangedEvent", pref);
        }
        private void FirePreferredDeviceChangingEvent(BaseDevice dev)
        {
            if (Trace.Active)
                Trace.TWE("FirePreferredDeviceChangingEvent", "Device.Name = [ " + dev.Name + " ], Device.Id = [ " + dev.ID + " ].");

            SD.EventTriggerTask<PreferredDeviceEventArgs> pref = new SD.EventTriggerTask<PreferredDeviceEventArgs>(onPreferredDeviceChangingDelegate, new PreferredDeviceEventArgs(dev));
            eventHandler.Enqueue(pref);
            if (m_timerDeviceChanging != null)
            {
                // Starts the 10-second fallback window. If a preferred-device change is confirmed
                // before it ends, FirePreferredDeviceChangedEvent stops the timer and the full
                // resync never runs.
                m_timerDeviceChanging.Start();
            }

            if (Trace.Active)
                Trace.TWL("FirePreferredDeviceChangingEvent", pref);
        }

        void TimerDeviceChanging_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Trace.Active)
                Trace.TWE("TimerDeviceChanging_Elapsed", sender.ToString());

            // Called when no confirming event arrived within the 10-second window after a
            // preferred-device request. This pulls the full device list again so the local store
            // catches up with whatever the server actually applied.
            GetInitialDevicesFromServerAndUpdateInternalStore();

            if (Trace.Active)
                Trace.TWL("TimerDeviceChanging_Elapsed", sender);
        }

        private void FireDeviceAddedEvent(DeviceInfo dev)
        {
            SD.EventTriggerTask<DeviceListEventArgs> added = new SD.EventTriggerTask<DeviceListEventArgs>(onDeviceAddedDelegate, new DeviceListEventArgs(dev));
            eventHandler.Enqueue(added);
        }

        private void FireDeviceUpdatedEvent(DeviceInfo dev)
        {
            SD.EventTriggerTask<DeviceListEventArgs> updated = new SD.EventTriggerTask<DeviceListEventArgs>(onDeviceUpdatedDelegate, new DeviceListEventArgs(dev));
            eventHandler.Enqueue(updated);
        }

        private void FireDeviceDeletedEvent(DeviceInfo dev)
        {
            SD.EventTriggerTask<DeviceListEventArgs> deleted = new SD.EventTriggerTask<DeviceListEventArgs>(onDeviceDeletedDelegate, new DeviceListEventArgs(dev));
            eventHandler.Enqueue(deleted);
        }

        #endregion


        #region NamedDeviceList Event Triggers
        private void FireNamedDeviceListAddedEvent(NamedDeviceList namedDevList)
        {
            SD.EventTriggerTask<NamedDeviceListsEventArgs> added = new SD.EventTriggerTask<NamedDeviceListsEventArgs>(onNamedDeviceListAddedDelegate, new NamedDeviceListsEventArgs(namedDevList));
            eventHandler.Enqueue(added);
        }

        private void FireNamedDeviceListUpdatedEvent(NamedDeviceList namedDevList)
        {
            SD.EventTriggerTask<NamedDeviceListsEventArgs> updated = new SD.EventTriggerTask<NamedDeviceListsEventArgs>(onNamedDeviceListUpdatedDelegate, new NamedDeviceListsEventArgs(namedDevList));
            eventHandler.Enqueue(updated);
        }

        private void FireNamedDeviceListDeletedEvent(NamedDeviceList namedDevList)
        {
            SD.EventTriggerTask<NamedDeviceListsEventArgs> deleted = new SD.EventTriggerTask<NamedDeviceListsEventArgs>(onNamedDeviceListDeletedDelegate, new NamedDeviceListsEventArgs(namedDevList));
            eventHandler.Enqueue(deleted);
        }

        #endregion
        #endregion

        #region Named Device List Functions

        /// <summary>
        /// Init NamedDeviceList Table in UserDeviceService
        /// </summary>
        private void InitNamedDevices()
        {
            namedDeviceTable = Hashtable.Synchronized(new Hashtable());
        }
       
        /// <summary>
        /// Returns null for a null, empty or unknown ID, so callers can probe without catching
        /// exceptions.
        /// </summary>
        private NamedDeviceList GetNamedDeviceListByID(string sDeviceId)
        {
            if (String.IsNullOrEmpty(sDeviceId))
            {
                return null;
            }
            else if (!namedDeviceTable.ContainsKey(sDeviceId))
            {
                return null;
            }
            return (namedDeviceTable[sDeviceId] as NamedDeviceList);
        }


        private NamedDeviceList[] GetNamedDeviceListFromInternalStore()
        {
            // This locks the device table's SyncRoot, not the named-list table's. Code that
            // touches namedDeviceTable under its own root does not block this copy.
            lock (deviceTable.SyncRoot)
            {
                NamedDeviceList[] namedDevList = new NamedDeviceList[namedDeviceTable.Count];
                namedDeviceTable.Values.CopyTo(namedDevList, 0);
                return namedDevList;
            }
        }

        private Hashtable GetNamedDeviceListTable()
        {
            return namedDeviceTable;
        }

        private void InsertOrUpdateNamedDeviceListEntry(NamedDeviceList nameddevlist)
        {
            // Null lists are ignored with only a trace, unlike device inserts, which throw. This
            // lets event handlers pass unresolved lookups straight through.
            if (nameddevlist == null || nameddevlist.ID == null)
            {
                if (Trace.Active) Trace.TW("InsertOrUpdateNamedDeviceListEntry: named device list is null");
                return;
            }

            try
            {
                lock (namedDeviceTable.SyncRoot)
                {
                    NamedDeviceList nddev = (NamedDeviceList)namedDeviceTable[nameddevlist.ID];
                    if (nddev == null)
                    {
                        namedDeviceTable.Add(nameddevlist.ID, nameddevlist);
                        FireNamedDeviceListAddedEvent(nameddevlist);
                    }
                    else
                    {
                        // Only the members and the name are copied onto the existing instance.
                        // Other properties, such as PreferredOutgoingDevice, are kept.
                        nddev.List = nameddevlist.List;
                        nddev.Name = nameddevlist.Name;
                        namedDeviceTable[nameddevlist.ID] = nddev;
                        FireNamedDeviceListUpdatedEvent(nddev);
                    }
                }
            }
            catch (Exception e)
            {
                if (Trace.Active)
                {
                    if (Trace.Active) Trace.TW("InsertOrUpdateNamedDeviceListEntry:" + e.Message);
                }
                Exception err = new Exception("Cannot add/update named device list to internal store!");
                throw err;
            }
        }

        private void DeleteNamedDeviceListEntry(string namedDevListID)
        {
            if (namedDevListID == null)
            {
                Exception err = new Exception("Invalid data!  Cannot delete named device list entry");
                throw err;
            }

            try
            {
                lock (namedDeviceTable.SyncRoot)
                {
                    NamedDeviceList nddev = (NamedDeviceList)namedDeviceTable[namedDevListID];
                    if (nddev != null)
                    {
                        namedDeviceTable.Remove(namedDevListID);
                        FireNamedDeviceListDeletedEvent(nddev);
                    }
                }
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.TW("DeleteNamedDeviceListEntry:" + e.Message);
                Exception err = new Exception("Cannot delete named device list entry from internal store!");
                throw err;
            }
        }

        #endregion


        #region Pull from Server Functions

        private void GetInitialDevicesFromServerAndUpdateInternalStore()
        {
            if (Trace.Active) Trace.TWE("UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore");

            DeviceListDTO deviceListDto = null;
            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;
            try
            {
                DeviceListDtoResultArgs resultArgs = m_managementUser.GetDeviceList(userIdentityDTO);

                if (resultArgs.Successful)
                {
                    deviceListDto = resultArgs.DeviceListDto;
                }
                if (!resultArgs.Successful)
                {
                    if (resultArgs.Exception != null)
                    {
                        throw resultArgs.Exception;
                    }
                    throw new Exception("Can not get device list from server");
                }
            }
            catch (Exception e)
            {
                // A failed fetch is only traced. deviceListDto stays null, and the store and
                // preferences remain unchanged.
                if (Trace.Active) Trace.DoException(e);
            }

            if (deviceListDto != null)
            {
                // Devices are merged through AddEntry, not cleared first, so devices missing from
                // the server response stay in the local store.
                foreach (DeviceDTO devDto in deviceListDto.devList)
                {
                    AddEntry(ConvertDeviceDTOtoDeviceInfo(devDto, false));
                }

                // The named-list table is rebuilt only when the server sends a list collection. A
                // null collection leaves the current entries as they are.
                if (deviceListDto.namedDeviceLists != null)
                {
                    // Clearing first means lists removed on the server disappear locally. Every
                    // list sent is then re-added, which raises an Added event for each one rather
                    // than an Updated event.
                    namedDeviceTable.Clear();
                    foreach (NamedDeviceListDTO namedDeviceListDTO in deviceListDto.namedDeviceLists)
                    {
                        InsertOrUpdateNamedDeviceListEntry(ConvertNamedDeviceListDTOToNamedDeviceList(namedDeviceListDTO));
                    }
                }
                TargetDTO prefTargetDTO = deviceListDto.preferredTarget;
                TargetDTO prefOutgoingTargetDTO = deviceListDto.preferredOutgoingTarget;

                // If the server sends no preferredTarget but names a preferred list, that list is
                // treated as a type-1 target.
                if (prefTargetDTO == null)
                {
                    if (deviceListDto.preferredNamedDeviceListId != null)
                    {
                        prefTargetDTO = new TargetDTO();
                        prefTargetDTO.id = deviceListDto.preferredNamedDeviceListId;
                        prefTargetDTO.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                    }
                }
                if (prefTargetDTO != null)
                {
                    if (prefTargetDTO.type == TARGETDTO_TYPE_DEVICE)
                    {
                        this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_DEVICE;
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = prefTargetDTO.id;
                        // An incoming preference of type 0 also replaces the outgoing preference
                        // ID from the server's preferredOutgoingTarget.
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = prefOutgoingTargetDTO != null ? prefOutgoingTargetDTO.id : null;
                        DeviceInfo devPref = GetDevice(prefTargetDTO.id);

                        if (Trace.Active) Trace.TW("UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore. preferred target is a device" + devPref.ToString());
                        FirePreferredDeviceChangedEvent(devPref);
                    }

                    if (prefTargetDTO.type == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore. preferred target is a named device list::" + prefTargetDTO.id);
                        }

                        this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = prefTargetDTO.id;
                        this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = prefOutgoingTargetDTO != null ? prefOutgoingTargetDTO.id : null;

                        NamedDeviceList namedDeviceList = GetNamedDeviceListByID(prefTargetDTO.id);
                        if (namedDeviceList == null)
                        {
                            if (Trace.Active) Trace.TWL("GetInitialDevicesFromServerAndUpdateInternalStore", "preferred named device list not found");
                            return;
                        }
                        DeviceInfo[] devInfoList = namedDeviceList.List;
                        DeviceInfo preferredDevice = null;
                        DeviceDTO preferredDeviceDTO = null;

                        // Only the first device in the list flagged Preferable is used. If none is
                        // flagged, the target is set without a device.
                        foreach (DeviceInfo device in devInfoList)
                        {
                            if (device.Preferable == true)
                            {
                                preferredDevice = device;
                                break;
                            }
                        }
                        if (preferredDevice != null)
                        {
                            preferredDeviceDTO = ConvertDeviceInfotoDeviceDTO(preferredDevice);
                            this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = prefOutgoingTargetDTO != null ? prefOutgoingTargetDTO.id : null;
                        }

                        TargetDTO targetnamedDeviceListDTO = new TargetDTO();
                        targetnamedDeviceListDTO.id = namedDeviceList.ID;
                        targetnamedDeviceListDTO.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                        try
                        {
                            if (preferredDeviceDTO != null)
                            {
                                ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDevice(userIdentityDTO, targetnamedDeviceListDTO, preferredDeviceDTO);

                                if (!resultArgs.Successful)
                                {
                                    throw new Exception(l_sErrorDeviceSetPreferred);
                                }
                                FirePreferredDeviceChangedEvent(namedDeviceList);
                            }
                            // With no preferable device, the device and the target are set in two
                            // separate server calls, and their results are not checked here.
                            if (preferredDeviceDTO == null)
                            {
                                ServiceResultArgs resultArgs = m_managementUser.SetPreferredDevice(preferredDeviceDTO, userIdentityDTO);
                                resultArgs = m_managementUser.SetPreferredTarget(userIdentityDTO, targetnamedDeviceListDTO);
                            }


                        }
                        catch (Exception e)
                        {
                            if (Trace.Active) Trace.TW("UserDeviceService:GetInitialDevicesFromServerAndUpdateInternalStore Exception " + e.StackTrace);
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                    }
                }
            }
            if (Trace.Active) Trace.TWL("GetInitialDevicesFromServerAndUpdateInternalStore");
        }

        #endregion


        #region DTO/ DeviceInfo Conversion Functions

        private TargetDTO ConvertEventBrokerTargetDTOToUserWebServiceTargetDTO(Siemens.Symphonia.Services.EventBrokerWebService.TargetDTO evtBrokerTargetDTO)
        {
            TargetDTO targetDTO = new TargetDTO();
            targetDTO.id = evtBrokerTargetDTO.id;
            targetDTO.type = evtBrokerTargetDTO.type;
            return targetDTO;
        }

        private DeviceDTO ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(Siemens.Symphonia.Services.EventBrokerWebService.DeviceDTO evtBrokerDevDTO)
        {
            DeviceDTO devDto = new DeviceDTO();

            devDto.id = evtBrokerDevDTO.id;
            devDto.address = evtBrokerDevDTO.address;
            devDto.assigned = evtBrokerDevDTO.assigned;
            devDto.associated = evtBrokerDevDTO.associated;
            devDto.name = evtBrokerDevDTO.name;
            devDto.ons = evtBrokerDevDTO.ons;
            devDto.onsable = evtBrokerDevDTO.onsable;
            devDto.preferable = evtBrokerDevDTO.preferable;
            devDto.preferred = evtBrokerDevDTO.preferred;
            devDto.registered = evtBrokerDevDTO.registered;
            devDto.ringNoAnswerTimeout = evtBrokerDevDTO.ringNoAnswerTimeout;
            devDto.technicalResourceId = evtBrokerDevDTO.technicalResourceId;
            devDto.type = evtBrokerDevDTO.type;

            return devDto;
        }

        private DeviceInfo ConvertDeviceDTOtoDeviceInfo(DeviceDTO devDTO, bool isNamedDevice = false)
        {
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWE("ConvertDeviceDTOtoDeviceInfo", "DeviceDTOName: " + devDTO.name + " DeviceID: " + (isNamedDevice ? devDTO.address : devDTO.id));
            }
            // For named-list members (isNamedDevice true) the address is used as the ID. For
            // ordinary devices the server ID is used. Such an object therefore never matches a
            // deviceTable key unless the two happen to be equal.
            DeviceInfo devInfo = new DeviceInfo(devDTO.name, isNamedDevice ? devDTO.address : devDTO.id, devDTO.type.ToString(), devDTO.address, devDTO.technicalResourceId, devDTO.ons, devDTO.preferred, devDTO.registered);

            devInfo.AssociatedDevice = devDTO.associated;
            devInfo.Onsable = devDTO.onsable;
            devInfo.Preferable = devDTO.preferable;
            devInfo.PreferredDeviceForOutgoingCallField = devDTO.preferredOutgoing;
            devInfo.RingNoAnswerTimeOut = devDTO.ringNoAnswerTimeout;
            devInfo.Assigned = devDTO.assigned;
            devInfo.SubType = devDTO.subType.ToString();

            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWL("ConvertDeviceDTOtoDeviceInfo", "DeviceInfo: " + devInfo.ToString());
            }
            return devInfo;
        }

        private DeviceDTO ConvertDeviceInfotoDeviceDTO(DeviceInfo devInfo)
        {
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWE("ConvertDeviceDTOtoDeviceInfo");
            }
            DeviceDTO deviceDTO = new DeviceDTO();

            deviceDTO.address = devInfo.Address;
            deviceDTO.id = devInfo.ID;
            deviceDTO.name = devInfo.Name;
            deviceDTO.ons = devInfo.OneNumberService;
            deviceDTO.preferred = devInfo.PreferredDevice;
            deviceDTO.registered = devInfo.RegisteredDevice;
            deviceDTO.technicalResourceId = devInfo.TechnicalDevice;
            // Type must hold an integer string, since int.Parse throws on anything else, null
            // included. Values built by ConvertDeviceDTOtoDeviceInfo always satisfy this.
            deviceDTO.type = int.Parse(devInfo.Type);
            deviceDTO.associated = devInfo.AssociatedDevice;
            deviceDTO.onsable = devInfo.Onsable;
            deviceDTO.preferable = devInfo.Preferable;
            deviceDTO.ringNoAnswerTimeout = devInfo.RingNoAnswerTimeOut;
            deviceDTO.assigned = devInfo.Assigned;

            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWL("ConvertDeviceDTOtoDeviceInfo");
            }
            return deviceDTO;
        }

        #endregion


        /// <summary>
        /// Returns all problems found, not just the first. An empty array means the device passed
        /// these checks.
        /// </summary>
        public override string[] ValidateDevice(DeviceInfo device)
        {
            ArrayList arrayList = new ArrayList();

            // Name presence decides which message form is used. When the name is missing, every
            // other message uses the variant that does not name the device.
            bool bThereWasAName = (device.Name != null) && (device.Name != "");

            if (bThereWasAName == false)
            {
                arrayList.Add(l_sErrorMissingName);
            }

            if (device.Address == null || device.Address == "")
            {
                if (bThereWasAName)
                {
                    arrayList.Add(string.Format(l_sErrorMissingAddressSpecified, device.Name));
                }
                else
                {
                    arrayList.Add(l_sErrorMissingAddressUnspecified);
                }
            }
            else
            {
                // An address made only of whitespace is invalid rather than missing.
                if (device.Address.Trim().Length == 0)
                {
                    if (bThereWasAName)
                    {
                        arrayList.Add(string.Format(l_sErrorInvalidAddressSpecified, device.Name));
                    }
                    else
                    {
                        arrayList.Add(l_sErrorInvalidAddressUnspecified);
                    }
                }
            }
            // The allowed range is -1 to 255 inclusive. For example, 0 and 255 pass, while 256 and
            // -2 fail.
            if (device.RingNoAnswerTimeOut < MIN_RNA || device.RingNoAnswerTimeOut > RNA_MAX_VALUE)
            {
                if (bThereWasAName)
                {
                    arrayList.Add(string.Format(l_sErrorInvalidRnaTimeoutSpecified, device.Name));
                }
                else
                {
                    arrayList.Add(l_sErrorInvalidRnaTimeoutUnspecified);
                }
            }
            return arrayList.ToArray(typeof(string)) as string[];
        }

        public override string[] ValidateNamedDeviceList(NamedDeviceList namedDeviceList)
        {
            ArrayList arrayList = new ArrayList();

            // No rules are applied, so every list is reported as valid.
            return arrayList.ToArray(typeof(string)) as string[];
        }

        public override DeviceInfo GetVoiceMailDevice()
        {
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWE("GetVoiceMailDevice");
            }

            DeviceInfo voiceMail = null;

            lock (deviceTable.SyncRoot)
            {

                foreach (DeviceInfo dev in deviceTable.Values)
                {
                    if (dev.Type == "4")
                    {
                        voiceMail = dev;
                        break;
                    }
                }
            }

            if (Trace.Active)
            {
                if (voiceMail == null)
                {
                    if (Trace.Active) Trace.TWL("GetVoiceMailDevice", "VoiceMail Device is null");
                }
                else
                {
                    if (Trace.Active) Trace.TWL("GetVoiceMailDevice", "VoiceMail Device.Address = '" + voiceMail.Address + "'");
                }
            }
            return voiceMail;
        }

        public override void AddDevices(DeviceInfo[] devInfoList)
        {
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWE("AddDevices");
            }

            ArrayList arrDevDto = new ArrayList();

            // All devices are converted before any server call, so a bad Type fails before
            // anything is created. Devices created before a later server failure stay created.
            foreach (DeviceInfo devInfo in devInfoList)
            {
                DeviceDTO devDto = ConvertDeviceInfotoDeviceDTO(devInfo);
                arrDevDto.Add(devDto);
            }
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TW("AddDevices--> new device to be added. ");
            }

            DeviceDTO[] deviceToBeAdded = (DeviceDTO[])arrDevDto.ToArray(typeof(DeviceDTO));

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

            try
            {
                foreach (DeviceDTO devDtoAlone in deviceToBeAdded)
                {
                    DeviceDTO returndevDtoToBeAdded = null;
                    DeviceDtoResultArgs resultArgs = m_managementUser.CreateAssociatedDevice(devDtoAlone, userIdentityDTO);

                    if (resultArgs.Successful)
                    {
                        returndevDtoToBeAdded = resultArgs.DeviceDto;
                    }
                    else
                    {
                        if (resultArgs.Exception != null)
                        {
                            if (resultArgs.Exception.InnerException != null)
                            {
                                if (resultArgs.Exception.InnerException is System.Web.Services.Protocols.SoapException)
                                {
                                    // The server reports a number that cannot be normalized only
                                    // through the text of the SOAP fault. This text match turns it
                                    // into the specific user message that names the address.
                                    if (resultArgs.Exception.InnerException.Message.ToLowerInvariant().Contains("not convertible to normalized number"))
                                    {
                                        throw new Exception(String.Format(l_sErrorNumberCannotBeNormalized, devDtoAlone.address));
                                    }
                                    else
                                    {
                                        throw new Exception(l_sErrorDeviceCreate);
                                    }
                                }
                                else
                                {
                                    throw new Exception(l_sErrorDeviceCreate);
                                }
                            }
                            else
                            {
                                throw new Exception(l_sErrorDeviceCreate);
                            }
                        }
                    }

                    if (returndevDtoToBeAdded != null)
                    {
                        if (Trace.Active)
                        {
                            if (Trace.Active) Trace.TW("Addind new device to internal store:" + returndevDtoToBeAdded.name + "::ID::" + returndevDtoToBeAdded.id);
                        }
                        DeviceInfo devInfoToBeput = ConvertDeviceDTOtoDeviceInfo(returndevDtoToBeAdded);
                        // The device is stored from the server's reply, which carries the
                        // server-assigned ID, so later events with that ID update this entry.
                        InsertEntry(devInfoToBeput);
                    }
                }
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.TW("AddDevices Exception:" + e.Message);
                throw e;
            }
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWL("AddDevices");
            }
        }

        public override void AddDevice(DeviceInfo devInfo, bool bSetAsPreferred)
        {
            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWE("AddDevice", "SetAsPreferred = " + bSetAsPreferred.ToString());
            }
            try
            {
                DeviceDTO deviceToBeAdded = ConvertDeviceInfotoDeviceDTO(devInfo);
                DeviceDTO returndevDtoToBeAdded = null;
                UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
                userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

                DeviceDtoResultArgs resultArgs = m_managementUser.CreateAssociatedDevice(deviceToBeAdded, userIdentityDTO);

                if (resultArgs.Successful)
                {
                    returndevDtoToBeAdded = resultArgs.DeviceDto;
                }
                else
                {
                    if (resultArgs.Exception != null)
                    {
                        if (resultArgs.Exception.InnerException != null)
                        {
                            if (resultArgs.Exception.InnerException is System.Web.Services.Protocols.SoapException)
                            {
                                if (resultArgs.Exception.InnerException.Message.ToLowerInvariant().Contains("not convertible to normalized number"))
                                {
                                    throw new Exception(String.Format(l_sErrorNumberCannotBeNormalized, deviceToBeAdded.address));
                                }
                                else
                                {
                                    throw new Exception(l_sErrorDeviceCreate);
                                }
                            }
                            else
                            {
                                throw new Exception(l_sErrorDeviceCreate);
                            }
                        }
                        else
                        {
                            throw new Exception(l_sErrorDeviceCreate);
                        }
                    }
                    throw new Exception(l_sErrorDeviceCreate);
                }

                if (returndevDtoToBeAdded != null)
                {
                    if (Trace.Active)
                    {
                        if (Trace.Active) Trace.TW("Addind new device to internal store:" + returndevDtoToBeAdded.name + "::ID::" + returndevDtoToBeAdded.id);
                    }
                    DeviceInfo devInfoToBeput = ConvertDeviceDTOtoDeviceInfo(returndevDtoToBeAdded);
                    InsertEntry(devInfoToBeput);
                }
                if (bSetAsPreferred)
                {
                    // The new device is found again by name, ignoring case, because the caller's
                    // DeviceInfo has no server ID. With duplicate names, the first match in the
                    // table is used.
                    DeviceInfo devInfoNew = GetDeviceByName(devInfo.Name);
                    if (devInfoNew != null)
                    {
                        SetPreferredDevice(devInfoNew);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            if (Trace.Active)
            {
                if (Trace.Active) Trace.TWL("AddDevice");
            }
        }

        public override void DeleteDevices(DeviceInfo[] devInfoList)
        {
            if (Trace.Active) Trace.TWE("DeleteDevices");

            Hashtable deviceToBeDeletedTable = new Hashtable();
            // The associated devices gathered into deviceToBeDeletedTable are not sent to the
            // server. Only the devices passed in are deleted.
            Hashtable currentDevQueue = (Hashtable)deviceTable.Clone();
            IDictionaryEnumerator enumerator = currentDevQueue.GetEnumerator();

            while (enumerator.MoveNext())
            {
                DeviceInfo devInfoToBeDelete = (DeviceInfo)enumerator.Value;
                DeviceDTO deviceDtoToBeDeleted = ConvertDeviceInfotoDeviceDTO(devInfoToBeDelete);

                if (deviceDtoToBeDeleted.associated == true)
                {
                    deviceToBeDeletedTable.Add(deviceDtoToBeDeleted.id, deviceDtoToBeDeleted);

                }

            }
            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

            DeviceDTO[] deviceDtoToBeDeletedList = new DeviceDTO[deviceToBeDeletedTable.Count];

            deviceToBeDeletedTable.Values.CopyTo(deviceDtoToBeDeletedList, 0);

            foreach (DeviceInfo devInfo in devInfoList)
            {
                DeviceDTO deviceDto = ConvertDeviceInfotoDeviceDTO(devInfo);
                deviceToBeDeletedTable.Remove(deviceDto.id);
                try
                {
                    // A server failure throws before the local entry is removed. Otherwise it is
                    // removed right away instead of waiting for the delete event.
                    m_managementUser.DeleteAssociatedDevice(deviceDto, userIdentityDTO);
                    // A later server delete event for this ID finds no entry and raises no second
                    // Deleted event.
                    DeleteEntry(deviceDto.id);
                }
                catch (Exception e)
                {
                    if (Trace.Active) Trace.TW("DeleteDeviceException:" + e.Message);
                    throw new Exception(l_sErrorDeviceDelete);
                }
            }
            if (Trace.Active) Trace.TWL("DeleteDevices");
        }

        #region Conversions


        private NamedDeviceList ConvertNamedDeviceListDTOToNamedDeviceList(NamedDeviceListDTO namedDeviceListDTO)
        {
            if (Trace.Active) Trace.TWE("ConvertNamedDeviceListDTOToNamedDeviceList", String.Empty);

            // A list with a null device array gives null, and InsertOrUpdateNamedDeviceListEntry
            // then ignores it.
            if (namedDeviceListDTO == null || namedDeviceListDTO.devices == null)
            {
                if (Trace.Active) Trace.TWL("ConvertNamedDeviceListDTOToNamedDeviceList: [namedDeviceListDTO] or [namedDeviceListDTO.devices] object is null.", namedDeviceListDTO);

                return (null);
            }

            NamedDeviceList namedDeviceList = new NamedDeviceList();
            namedDeviceList.ID = namedDeviceListDTO.id;
            namedDeviceList.Name = namedDeviceListDTO.name;

            ArrayList alNamedDeviceList = new ArrayList();

            foreach (DeviceDTO devDTO in namedDeviceListDTO.devices)
            {
                if (Trace.Active)
                    Trace.TW("ConvertNamedDeviceListDTOToNamedDeviceList: [devDTO] = " + devDTO);

                // Null members are skipped, so the list may come out shorter than the DTO's device
                // array.
                if (devDTO == null)
                {
                    if (Trace.Active)
                        Trace.TW("ConvertNamedDeviceListDTOToNamedDeviceList: [devDTO] object is null.");

                    continue;
                }
                // A member is taken from the local store when known, so the list shares those
                // instances. Otherwise a standalone DeviceInfo is built from the DTO.
                DeviceInfo devInfo = GetDevice(devDTO.id);
                if (devInfo == null)
                {
                    if (Trace.Active)
                        Trace.TWL("ConvertNamedDeviceListDTOToNamedDeviceList created based on DeviceDTO");
                    devInfo = ConvertDeviceDTOtoDeviceInfo(devDTO);
                }
                if (devInfo == null)
                {
                    throw new Exception("Error: Named Device List has a device not known to internal store.");
                }
                alNamedDeviceList.Add(devInfo);

            }
            namedDeviceList.List = (DeviceInfo[])alNamedDeviceList.ToArray(typeof(DeviceInfo));

            if (Trace.Active)
                Trace.TWL("ConvertNamedDeviceListDTOToNamedDeviceList", namedDeviceList);

            return (namedDeviceList);
        }

        private NamedDeviceListDTO ConvertNamedDeviceListToNamedDeviceListDTO(NamedDeviceList namedDeviceList)
        {
            if (namedDeviceList == null)
            {
                return (null);
            }

            NamedDeviceListDTO namedDevDTO = new NamedDeviceListDTO();
            namedDevDTO.id = namedDeviceList.ID;
            namedDevDTO.name = namedDeviceList.Name;

            ArrayList alDevDTOList = new ArrayList();

            foreach (DeviceInfo dev in namedDeviceList.List)
            {
                DeviceDTO iDevDTO = ConvertDeviceInfotoDeviceDTO(dev);
                alDevDTOList.Add(iDevDTO);
            }
            namedDevDTO.devices = (DeviceDTO[])alDevDTOList.ToArray(typeof(DeviceDTO));

            return namedDevDTO;
        }
        #endregion

        /// <summary>
        /// Handles all "userservice" events for this user. Each type is checked separately, so one
        /// payload could run more than one handler.
        /// </summary>
        public void EventBroker__DeviceEvent(object sender, Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs e)
        {
            if (Trace.Active)
                Trace.TWE("EventBroker__DeviceEvent");

            try
            {
                // One broker payload is checked against every known event type in turn. EventDto
                // holds the web-service event forms, while Event holds the protobuf
                // PreferredDeviceChangedEvent.
                object dtoEvent = e.EventDto;
                object event_ = e.Event;

                Siemens.Symphonia.Services.EventBrokerWebService.DeviceCreateEvent deviceCreateEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.DeviceCreateEvent;
                DeviceDTO devDTO = null;

                if (deviceCreateEvent != null)
                {
                    devDTO = ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(deviceCreateEvent.deviceDTO);
                    EventBroker_UserDeviceAddedEvent(devDTO);
                }

                Siemens.Symphonia.Services.EventBrokerWebService.DeviceDeleteEvent deviceDeleteEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.DeviceDeleteEvent;

                if (deviceDeleteEvent != null)
                {
                    devDTO = ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(deviceDeleteEvent.deviceDTO);
                    EventBroker_UserDeviceDeletedEvent(devDTO);
                }

                Siemens.Symphonia.Services.EventBrokerWebService.DeviceUpdateEvent deviceUpdateEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.DeviceUpdateEvent;

                if (deviceUpdateEvent != null)
                {
                    devDTO = ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(deviceUpdateEvent.deviceDTO);
                    EventBroker_UserDeviceUpdatedEvent(devDTO);
                }

                Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListCreateEvent namedDevListCreateEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListCreateEvent;

                if (namedDevListCreateEvent != null)
                {
                    EventBroker_UserNamedDeviceListAddedEvent(namedDevListCreateEvent.namedDeviceList);
                }

                Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListDeleteEvent namedDevListDeleteEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListDeleteEvent;

                if (namedDevListDeleteEvent != null)
                {
                    EventBroker_UserNamedDeviceListDeletedEvent(namedDevListDeleteEvent.namedDeviceList);
                }

                Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListUpdateEvent namedDevListUpdateEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListUpdateEvent;

                if (namedDevListUpdateEvent != null)
                {
                    if (namedDevListUpdateEvent.namedDeviceList != null)
                    {
                        EventBroker_UserNamedDeviceListUpdatedEvent(namedDevListUpdateEvent.namedDeviceList);
                    }
                    else
                        GetInitialDevicesFromServerAndUpdateInternalStore();
                }
                Siemens.Symphonia.Services.EventBrokerWebService.PreferredDeviceChangeEvent preferredDeviceChangeEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.PreferredDeviceChangeEvent;

                if (preferredDeviceChangeEvent != null)
                {
                    if (preferredDeviceChangeEvent.deviceDTO != null)
                    {
                        devDTO = ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(preferredDeviceChangeEvent.deviceDTO);
                    }
                    EventBroker_UserPreferredDeviceChanged(devDTO);
                }

                Siemens.Symphonia.Services.EventBrokerWebService.PreferredTargetChangeEvent preferredTargetChangeEvent = dtoEvent as Siemens.Symphonia.Services.EventBrokerWebService.PreferredTargetChangeEvent;

                if (preferredTargetChangeEvent != null)
                {
                    TargetDTO targetDTO = null;
                    if (preferredTargetChangeEvent.preferredTarget != null)
                    {
                        targetDTO = ConvertEventBrokerTargetDTOToUserWebServiceTargetDTO(preferredTargetChangeEvent.preferredTarget);
                    }
                    if (targetDTO != null)
                    {
                        EventBroker_UserPreferredTargetChanged(targetDTO);
                    }
                }

                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.PreferredDeviceChangedEvent prefStateDeviceChangeArgs = event_ as global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.PreferredDeviceChangedEvent;

                if (prefStateDeviceChangeArgs != null)
                {
                    //Device preferences changed
                    if (prefStateDeviceChangeArgs.PreferredDeviceSettings.InBoundPreferredDevice != null)
                    {
                        Siemens.Symphonia.Services.EventBrokerWebService.PreferredDeviceChangeEvent dtoPreferredDeviceChangedEvent = new Siemens.Symphonia.Services.EventBrokerWebService.PreferredDeviceChangeEvent();

                        // The protobuf device is turned into the event-broker DTO shape first, so
                        // the same conversion and handler as the web-service event can be reused.
                        dtoPreferredDeviceChangedEvent.deviceDTO = PridaLorWebService.CreateEventBrokerDeviceDTO(prefStateDeviceChangeArgs.PreferredDeviceSettings.InBoundPreferredDevice);

                        if (dtoPreferredDeviceChangedEvent.deviceDTO != null)
                        {
                            devDTO = ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(dtoPreferredDeviceChangedEvent.deviceDTO);
                        }
                        EventBroker_UserPreferredDeviceChanged(devDTO);
                    }
                    if (prefStateDeviceChangeArgs.PreferredDeviceSettings.OutBoundPreferredDevice != null)
                    {
                        Siemens.Symphonia.Services.EventBrokerWebService.PreferredDeviceChangeEvent dtoPreferredDeviceChangedEventForOutgoingCall = new Siemens.Symphonia.Services.EventBrokerWebService.PreferredDeviceChangeEvent();

                        dtoPreferredDeviceChangedEventForOutgoingCall.deviceDTO = PridaLorWebService.CreateEventBrokerDeviceDTO(prefStateDeviceChangeArgs.PreferredDeviceSettings.OutBoundPreferredDevice);

                        if (dtoPreferredDeviceChangedEventForOutgoingCall.deviceDTO != null)
                        {
                            devDTO = ConvertEventBrokerWebServiceDeviceDTOToUserWebServiceDeviceDTO(dtoPreferredDeviceChangedEventForOutgoingCall.deviceDTO);
                        }
                        // devDTO may still hold the inbound device from the block above if the
                        // outbound conversion returned null.
                        EventBroker_UserPreferredDeviceChangedForOutgoingCall(devDTO);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure while handling an event is reported here and not rethrown, so one
                // bad event does not stop the broker's delivery to this handler.
                Siemens.Diagnostics.Failure.DoDevelopmentRequest(exc);
            }

            Trace.TWL("EventBroker__DeviceEvent");
        }
        void m_provider_Disconnected(object sender, EventArgs e)
        {
            base.IsConnected = false;
            // Disconnecting stops the start thread, empties both tables without Deleted events,
            // and shuts down the worker queue.
            Stopp();
        }

        void m_provider_Connected(object sender, EventArgs e)
        {
            // The worker queue must run before Start, because the store load raises events through
            // it.
            eventHandler.Start();
            Start();
        }

        void EventBroker_UserDeviceAddedEvent(DeviceDTO dtoDevice)
        {
            Trace.TWE("EventBroker_UserDeviceAddedEvent", "dtoDevice.Name = '" + dtoDevice.name + "' - dtoDevice.Id = '" + dtoDevice.id + "'");

            DeviceInfo devInfo = ConvertDeviceDTOtoDeviceInfo(dtoDevice);

            InsertEntry(devInfo);




            if (Trace.Active) Trace.TWL("EventBroker_UserDeviceAddedEvent");
        }

        private void EventBroker_UserDeviceUpdatedEvent(DeviceDTO dtoDevice)
        {
            if (Trace.Active) Trace.TWE("EventBroker_UserDeviceUpdatedEvent");

            DeviceInfo UpdatedDevInfo = ConvertDeviceDTOtoDeviceInfo(dtoDevice);
            UpdateEntry(UpdatedDevInfo);


            if (Trace.Active) Trace.TWL("EventBroker_UserDeviceUpdatedEvent");
        }

        void EventBroker_UserDeviceDeletedEvent(DeviceDTO dtoDevice)
        {
            if (Trace.Active) Trace.TWE("EventBroker_UserDeviceDeletedEvent", "dtoDevice.Name = '" + dtoDevice.name + "' - dtoDevice.Id = '" + dtoDevice.id + "'");
            DeviceInfo devinfo = ConvertDeviceDTOtoDeviceInfo(dtoDevice);
            DeleteEntry(devinfo.ID);

            if (Trace.Active) Trace.TWL("EventBroker_UserDeviceDeletedEvent");

        }

        void EventBroker_UserNamedDeviceListAddedEvent(string sNamedDeviceId)
        {
            if (Trace.Active) Trace.TWE("EventBroker_UserNamedDeviceListAddedEvent", "NamedDeviceId = '" + sNamedDeviceId + "'");


            NamedDeviceListDTO namedDevListDto = null;

            namedDevListDto = GetLatestNamedDevListFromServerByID(sNamedDeviceId);

            NamedDeviceList namedDevList = ConvertNamedDeviceListDTOToNamedDeviceList(namedDevListDto);

            InsertOrUpdateNamedDeviceListEntry(namedDevList);

            if (Trace.Active) Trace.TWL("EventBroker_UserNamedDeviceListAddedEvent");
        }

        void EventBroker_UserNamedDeviceListDeletedEvent(string sNamedDeviceId)
        {
            if (Trace.Active) Trace.TWE("EventBroker_UserNamedDeviceListDeletedEvent", "NamedDeviceId = '" + sNamedDeviceId + "'");

            DeleteNamedDeviceListEntry(sNamedDeviceId);
            if (Trace.Active) Trace.TWL("EventBroker_UserNamedDeviceListDeletedEvent");
        }

        void EventBroker_UserNamedDeviceListUpdatedEvent(string sNamedDeviceId)
        {
            if (Trace.Active) Trace.TWE("EventBroker_UserNamedDeviceListUpdatedEvent", "NameDeviceId = '" + sNamedDeviceId + "'");


            NamedDeviceListDTO namedDevListDto = null;
            namedDevListDto = GetLatestNamedDevListFromServerByID(sNamedDeviceId);

            NamedDeviceList namedDevList = ConvertNamedDeviceListDTOToNamedDeviceList(namedDevListDto);

            InsertOrUpdateNamedDeviceListEntry(namedDevList);

            if (Trace.Active) Trace.TWL("EventBroker_UserNamedDeviceListUpdatedEvent");
        }

        private void EventBroker_UserPreferredDeviceChanged(DeviceDTO devDTO)
        {
            if (devDTO != null)
            {
                if (Trace.Active)
                    Trace.TWE("EventBroker_UserPreferredDeviceChanged", "Device.Name = '" + devDTO.name + "' - Device.Address = '" + devDTO.address + "'");

                DeviceInfo deviceInfoForPrefDev = null;

                this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_DEVICE;

                // An empty address in a preferred-device event is taken to mean the One Number
                // Service device. The first ONS entry in the table is chosen.
                if (String.IsNullOrEmpty(devDTO.address))
                {
                    lock (deviceTable.SyncRoot)
                    {
                        foreach (BaseDevice dev in deviceTable.Values)
                        {
                            deviceInfoForPrefDev = dev as DeviceInfo;
                            if (deviceInfoForPrefDev != null)
                            {
                                if (deviceInfoForPrefDev.OneNumberService)
                                {
                                    break;
                                }
                            }
                            // The loop variable is reset at the end of every pass that does not
                            // break, so after the loop it is non-null only if a match was found.
                            deviceInfoForPrefDev = null;
                        }
                    }

                }
                else
                {
                    lock (deviceTable.SyncRoot)
                    {
                        foreach (BaseDevice dev in deviceTable.Values)
                        {
                            deviceInfoForPrefDev = dev as DeviceInfo;
                            if (deviceInfoForPrefDev != null)
                            {
                                // A device only counts as matching when both the address and the
                                // name are equal, case-sensitively. When it matches, the DTO takes
                                // the local ID so later lookups go by the stored key.
                                if (deviceInfoForPrefDev.Address == devDTO.address && deviceInfoForPrefDev.Name == devDTO.name)
                                {
                                    devDTO.id = deviceInfoForPrefDev.ID;
                                    break;
                                }
                            }
                            deviceInfoForPrefDev = null;
                        }
                    }
                }
                // If no local device matches, the preferred target is treated as a named device
                // list. The DeviceInfo built here uses the address as its ID, and that ID is then
                // looked up in namedDeviceTable.
                if (deviceInfoForPrefDev == null)
                {
                    deviceInfoForPrefDev = ConvertDeviceDTOtoDeviceInfo(devDTO, true);

                    if (deviceInfoForPrefDev != null)
                    {
                        // Reaching this point switches the incoming type to named device list.
                        // Only the later block that matches the final type fires its event.
                        this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                        if (Trace.Active) Trace.TW("EventBroker_UserPreferredDeviceChanged - DeviceInfo created based on DeviceDTO");
                    }
                    else
                    {
                        if (Trace.Active)
                            Trace.TWL("EventBroker_UserPreferredDeviceChanged", "DeviceInfo not found in the internal table --> Returning.");
                        return;
                    }
                }

                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = deviceInfoForPrefDev.ID;
                if (this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
                {
                    NamedDeviceList newDevInfo = GetNamedDeviceListByID(this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall);
                    if (newDevInfo != null)
                    {
                        newDevInfo.PreferredOutgoingDevice = GetDevice(deviceInfoForPrefDev.ID);
                        FirePreferredDeviceChangedEvent(newDevInfo);
                    }
                }
                if (this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall == TARGETDTO_TYPE_DEVICE)
                {
                    FirePreferredDeviceChangedEvent(GetDevice(deviceInfoForPrefDev.ID));
                }
            }
            else
            {
                if (Trace.Active)
                    Trace.TWE("EventBroker_UserPreferredDeviceChanged", "Null device it may mean that device has been deleted.");

                // A null device still raises PreferredDeviceChanged with a null argument, so
                // listeners must accept null.
                FirePreferredDeviceChangedEvent(null);
            }

            if (Trace.Active)
                Trace.TWL("EventBroker_UserPreferredDeviceChanged");
        }

        void EventBroker_UserPreferredDeviceChangedForOutgoingCall(DeviceDTO devDTO)
        {
            if (devDTO != null)
            {
                if (Trace.Active)
                    Trace.TWE("EventBroker_UserPreferredDeviceChanged", "Device.Name = '" + devDTO.name + "' - Device.Address = '" + devDTO.address + "'");

                DeviceInfo devInfoForPrefDev = null;

                if (String.IsNullOrEmpty(devDTO.address))
                {
                    lock (deviceTable.SyncRoot)
                    {
                        foreach (BaseDevice dev in deviceTable.Values)
                        {
                            devInfoForPrefDev = dev as DeviceInfo;
                            if (devInfoForPrefDev != null)
                            {
                                if (devInfoForPrefDev.OneNumberService)
                                {
                                    break;
                                }
                            }
                            devInfoForPrefDev = null;
                        }
                    }

                }
                else
                {
                    lock (deviceTable.SyncRoot)
                    {
                        foreach (BaseDevice dev in deviceTable.Values)
                        {
                            devInfoForPrefDev = dev as DeviceInfo;
                            if (devInfoForPrefDev != null)
                            {
                                if (devInfoForPrefDev.Address == devDTO.address && devInfoForPrefDev.Name == devDTO.name)
                                {
                                    devDTO.id = devInfoForPrefDev.ID;
                                    break;
                                }
                            }
                            devInfoForPrefDev = null;
                        }
                    }
                }
                // For outgoing calls nothing is synthesized. If no local device matches, the
                // outgoing preference and the events stay unchanged.
                if (devInfoForPrefDev != null)
                {
                    this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = devInfoForPrefDev.ID;

                    FirePreferredDeviceChangedEvent(GetDevice(devInfoForPrefDev.ID));
                }
            }
            else
            {
                if (Trace.Active)
                    Trace.TWE("EventBroker_UserPreferredDeviceChanged", "Null device it may mean that device has been deleted.");

                FirePreferredDeviceChangedEvent(null);
            }

            if (Trace.Active)
                Trace.TWL("EventBroker_UserPreferredDeviceChanged");
        }

        private void EventBroker_UserPreferredTargetChanged(TargetDTO dtoTarget)
        {
            if (Trace.Active) Trace.TWE("EventBroker_UserPreferredTargetChanged", "dtoTarget.Type = " + dtoTarget.ToString() + " - Id = '" + dtoTarget.id + "'");

            // For a device target, the incoming and outgoing preference IDs are both set to the
            // same device before the device is fetched fresh from the server.
            if (dtoTarget.type == TARGETDTO_TYPE_DEVICE)
            {
                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = dtoTarget.id;
                this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_DEVICE;
                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = dtoTarget.id;

                // Returns null if the server list no longer holds this ID. The handler then fires
                // PreferredDeviceChanged with null.
                DeviceDTO devPref = GetLatestDeviceFromServerByID(dtoTarget.id);
                EventBroker_UserPreferredDeviceChanged(devPref);
            }


            if (dtoTarget.type == TARGETDTO_TYPE_NAMED_DEVICE_LIST)
            {
                // The target list is fetched fresh and stored first, so the Preferable flags read
                // below reflect the server's current state.
                NamedDeviceListDTO namedDevListDto = GetLatestNamedDevListFromServerByID(dtoTarget.id);
                NamedDeviceList namedDevList = ConvertNamedDeviceListDTOToNamedDeviceList(namedDevListDto);
                InsertOrUpdateNamedDeviceListEntry(namedDevList);

                this.incomingOutgoingDeviceInfo.PreferredDeviceTypeForIncominCall = TARGETDTO_TYPE_NAMED_DEVICE_LIST;
                this.incomingOutgoingDeviceInfo.PreferredDeviceIDForIncominCall = dtoTarget.id;

                DeviceInfo[] devInfoList = namedDevList.List;
                DeviceInfo preferredDevice = null;
                DeviceDTO preferredDeviceDTO = null;

                foreach (DeviceInfo device in devInfoList)
                {
                    if (device.Preferable == true)
                    {
                        preferredDevice = device;
                        break;
                    }
                }

                NamedDeviceList namedDeviceList = GetNamedDeviceListByID(namedDevListDto.id);

                UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
                userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;

                TargetDTO targetnamedDeviceListDTO = new TargetDTO();
                targetnamedDeviceListDTO.id = namedDeviceList.ID;
                targetnamedDeviceListDTO.type = TARGETDTO_TYPE_NAMED_DEVICE_LIST;

                if (preferredDevice != null)
                {
                    this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = preferredDevice.ID;
                    namedDeviceList.PreferredOutgoingDevice = GetDevice(preferredDevice.ID);
                    preferredDeviceDTO = ConvertDeviceInfotoDeviceDTO(preferredDevice);
                }
                // With no preferable member, the outgoing preference is cleared both in the local
                // state and on the stored list.
                if (preferredDevice == null)
                {
                    this.incomingOutgoingDeviceInfo.PreferredDeviceIDForOutGoingCall = null;
                    namedDeviceList.PreferredOutgoingDevice = null;
                }

                try
                {

                    // The selection is written back to the server. This may in turn produce
                    // another preferred-target event.
                    if (preferredDeviceDTO != null)
                    {
                        ServiceResultArgs resultArgs = m_managementUser.SetPreferredTargetAndDevice(userIdentityDTO, targetnamedDeviceListDTO, preferredDeviceDTO);

                        if (!resultArgs.Successful)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        FirePreferredDeviceChangedEvent(namedDeviceList);
                    }
                    if (preferredDeviceDTO == null)
                    {
                        ServiceResultArgs resultArgs = m_managementUser.SetPreferredDevice(preferredDeviceDTO, userIdentityDTO);

                        if (!resultArgs.Successful)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                        resultArgs = m_managementUser.SetPreferredTarget(userIdentityDTO, targetnamedDeviceListDTO);

                        if (!resultArgs.Successful)
                        {
                            throw new Exception(l_sErrorDeviceSetPreferred);
                        }
                    }


                }
                catch (Exception e)
                {
                    if (Trace.Active) Trace.TW("UserDeviceService:EventBroker_UserPreferredTargetChanged Exception " + e.StackTrace);
                    throw new Exception(l_sErrorDeviceSetPreferred);
                }
            }

            if (Trace.Active) Trace.TWL("EventBroker_UserPreferredTargetChanged");
        }

        private DeviceDTO GetLatestDeviceFromServerByID(String deviceID)
        {
            DeviceDTO devDTO = null;

            if (Trace.Active)
            {
                if (Trace.Active) Trace.TW("UserDeviceService:GetLatestDeviceFromServerByID-->");
            }
            DeviceListDTO deviceListDto = null;
            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;
            try
            {
                DeviceListDtoResultArgs resultArgs = m_managementUser.GetDeviceList(userIdentityDTO);
                if (resultArgs.Successful)
                {
                    deviceListDto = resultArgs.DeviceListDto;
                }
                if (!resultArgs.Successful)
                {
                    if (resultArgs.Exception != null)
                        throw resultArgs.Exception;
                    throw new Exception("Can not get device list from server");
                }
            }
            catch (Exception e)
            {
                if (Trace.Active)
                {
                    if (Trace.Active) Trace.TW("UserDeviceService:GetLatestDeviceFromServerByID-->exception:" + e.StackTrace);
                }
                throw e;
            }

            if (deviceListDto != null)
            {
                if (deviceListDto.devList != null)
                {
                    foreach (DeviceDTO dto in deviceListDto.devList)
                    {
                        // Returns null when the ID is not in the server's list. Exceptions from
                        // the fetch are rethrown to the caller.
                        if (dto.id.Equals(deviceID))
                        {
                            devDTO = dto;
                            break;
                        }
                    }
                }
            }

            if (Trace.Active)
            {
                if (Trace.Active) Trace.TW("UserDeviceService:GetLatestDeviceFromServerByID--<");
            }
            return devDTO;
        }



        private NamedDeviceListDTO GetLatestNamedDevListFromServerByID(String sNamedDeviceListId)
        {
            if (Trace.Active) Trace.TWE("GetLatestNamedDevListFromServerByID", "NamedDeviceListId = '" + sNamedDeviceListId + "'");

            NamedDeviceListDTO namedDevListDto = null;
            DeviceListDTO devListDTO = null;

            UserIdentityDTO userIdentityDTO = new UserIdentityDTO();
            userIdentityDTO.fullyQualifiedUserId = this._servletConnectorService.MyOwnUserId;
            try
            {
                DeviceListDtoResultArgs resultArgs = m_managementUser.GetDeviceList(userIdentityDTO);
                if (resultArgs.Successful)
                {
                    // Here GetDeviceList is called a second time. The returned data comes from
                    // that second call, not from the result checked above.
                    devListDTO = m_managementUser.GetDeviceList(userIdentityDTO).DeviceListDto;
                }
                if (!resultArgs.Successful)
                {
                    if (resultArgs.Exception != null)
                        throw resultArgs.Exception;
                    throw new Exception("Can not get device list from server");
                }
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.TW("UserDeviceService:GetLatestNamedDevListFromServerByID-->exception:" + e.StackTrace);
                throw e;
            }

            if (devListDTO != null)
            {
                if (devListDTO.namedDeviceLists != null)
                {
                    foreach (NamedDeviceListDTO namedDevListDto2 in devListDTO.namedDeviceLists)
                    {
                        // IDs are compared exactly, ignoring case neither way. Null is returned
                        // when no list has this ID.
                        if (namedDevListDto2.id.Equals(sNamedDeviceListId))
                        {
                            namedDevListDto = namedDevListDto2;
                            break;
                        }
                    }
                }
            }

            if (Trace.Active) Trace.TWL("GetLatestNamedDevListFromServerByID");
            return namedDevListDto;
        }

        /// <summary>
        /// Any of these three outcomes leaves the license info item visible and stops startup: no
        /// license service, no license, or a license that is invalid or not installed.
        /// </summary>
        private bool CheckLicense()
        {
            Siemens.Platform.Licensing.ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(Siemens.Platform.Licensing.ILicenseService)) as Siemens.Platform.Licensing.ILicenseService;

            if (licenseService == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    if (Trace.Active) Trace.TW("UserDeviceService - could't find license service");
                }
                m_provider.AddInfoItem(m_infoItemLicense);
                return false;
            }

            Siemens.Platform.Licensing.License license = licenseService.RequestLicense("Siemens.OptiClient.SharedServices.UserDeviceService");

            if (license == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    if (Trace.Active) Trace.TW("UserDeviceSevice - _license(Siemens.OptiClient.SharedServices.UserDeviceService) == null");
                }
                m_provider.AddInfoItem(m_infoItemLicense);
                return false;
            }
            else if (license.State == Siemens.Platform.Licensing.LicenseState.Invalid
                || license.State == Siemens.Platform.Licensing.LicenseState.NotInstalled)
            {
                m_provider.AddInfoItem(m_infoItemLicense);
                return false;
            }

            return true;
        }

    }
}
