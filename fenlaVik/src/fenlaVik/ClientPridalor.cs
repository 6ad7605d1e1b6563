/*
 * Presents a COM-visible client object to the host. It reports itself as signed in with instant
 * messaging capabilities, hands out a shared contact manager, a conversation manager and a self
 * object, and throws NotSupportedException for most other members. getInstance keeps one instance
 * per process in a static field; the constructor stores the version string, fetches the contact
 * manager for that version and builds SelfPridalor from it. SignIn moves the state to signed in
 * and passes the change to OnStateChanged, which records the old state. The class is also its own
 * connection point container and connection point, and it hands out cookies from a static counter.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Timers;
using UCCollaborationLib;
using System.Net.Sockets;

namespace fenlaVik
{
    /// <summary>
    ///  This class must be instantiated as COM object and implment the :
    ///  - ILyncClient please runregasm -verbose -tlb <DLL_NAME>
    /// </summary>
    /// 
    [ComVisible(true)]
    public class ClientPridalor : ILyncClient, IClient, _ILyncClientEvents, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        // Logger
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ClientPridalor");

        //variable documentation
        private ClientState _clientState;
        /// <summary>
        /// Only OnStateChanged writes this field, taking it from the event data's OldState; SignIn
        /// is what calls OnStateChanged.
        /// </summary>
        private ClientState _clientOldState;
        /// <summary>
        /// Created by the constructor and returned unchanged by Self.
        /// </summary>
        private SelfPridalor _self;
        /// <summary>
        /// A single AsyncPridalor built with three null arguments; Initialize and SignIn both
        /// return this same object on every call.
        /// </summary>
        private AsyncPridalor _asyncOperation = new AsyncPridalor(null, null, null);
        /// <summary>
        /// Set in the constructor, after _olkversion has been assigned from the constructor
        /// argument, so the contact manager gets that version.
        /// </summary>
        private ContactManagerPridaLor _contactManager;
        /// <summary>
        /// Built by the field initializer before the constructor body runs, and returned by
        /// ConversationManager.
        /// </summary>
        private ConversationManagerPridaLor _conversationManager = new ConversationManagerPridaLor();
        /// <summary>
        /// Static, so every ClientPridalor shares it; Advise returns the current value and then
        /// increments it, so cookies start at 100.
        /// </summary>
        private static int myCookie = 100;
        /// <summary>
        /// Holds the instance that getInstance creates; once set, it is never replaced.
        /// </summary>
        private static ClientPridalor _client = null;
        /// <summary>
        /// Static value that Uri returns unchanged; SignIn does not store the URI it is given.
        /// </summary>
        private static string _uri = "SIP:";
        /// <summary>
        /// Static, so each constructor call overwrites the value for the whole class.
        /// </summary>
        private static string _olkversion = string.Empty;

        /// <summary>
        /// The field initializers have already built _asyncOperation and _conversationManager. The
        /// version has to be stored before the contact manager is fetched, and the contact manager
        /// has to exist before SelfPridalor looks up its own contact in it.
        /// </summary>
        public ClientPridalor(string olkversion)
        {
            log.Debug("Create the IM Client");
            _olkversion = olkversion;
            _contactManager = ContactManagerPridaLor.getInstance(_olkversion);

            // _self has no initializer, so it is null on a new instance and the self object is
            // always created here.
            if (_self == null)
            {
                _self = new SelfPridalor(_contactManager, "self@system");
            }

        }

        /// <summary>
        /// Instantiate the unique instance of client
        /// </summary>
        /// <returns></returns>
        public static ClientPridalor getInstance(string olkversion)
        {
            if (_client == null)
            {
                _client = new ClientPridalor(olkversion);
            }
            return _client;
        }

        /// <summary>
        /// Handles the ClientType UC Member Properties
        /// </summary>
        public LyncClientCapabilityTypes Capabilities
        {
            get
            {
                log.Debug("Capabilities");
                // A fixed combination of two capability flags, returned whatever the client state
                // is.
                return LyncClientCapabilityTypes.ucCapabilityInstantMessagingAvailable | LyncClientCapabilityTypes.ucCapabilityInstantMessageOnTelephonyAvailable;
            }
        }

        public ConferenceScheduler ConferenceScheduler
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public ContactManager ContactManager
        {
            get
            {
                log.Debug("Reading ContactManager property");
                // Returns the instance that ContactManagerPridaLor.getInstance gave the
                // constructor.
                return _contactManager;
            }
        }

        public ConversationManager ConversationManager
        {
            get
            {
                log.Debug("Reading ConversationManager property");
                return _conversationManager;
            }
        }

        public ApplicationRegistration CreateApplicationRegistration(string _appGuid, string _appName)
        {
            log.Debug("CreateApplicationRegistration");
            throw new System.NotSupportedException();
        }

        public UCCollaborationLib.DelegatorClient[] DelegatorClients
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public DeviceManager DeviceManager
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public bool InSuppressedMode
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public AsynchronousOperation Initialize(string _clientName, string _version = "0", string _clientShortName = "0", string _clientNameAbbreviation = "0", string _clientLongName = "0", SupportedFeatures _supportedFeatures = SupportedFeatures.ucAllFeatures, object _CommunicatorClientCallback = null, object _state = null)
        {
            log.Debug("Initialize");

            // All arguments are ignored; the state is set to signed in without calling
            // OnStateChanged, unlike SignIn.
            _clientState = ClientState.ucClientStateSignedIn;
            return _asyncOperation;
        }

        public Self Self
        {
            get
            {
                log.Debug("Reading Self property");
                return _self;
            }
        }

        public AsynchronousOperation Shutdown([Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.IUnknown)] object _CommunicatorClientCallback, [Optional] object _state)
        {
            log.Debug("Shutdown");

            throw new System.NotSupportedException();
        }

        public AsynchronousOperation SignIn(string _userUri, string _domainAndUsername, string _password, [MarshalAs(UnmanagedType.IUnknown)] object _CommunicatorClientCallback = null, object _state = null)
        {
             log.Debug("AsynchronousOperation");

            // The credentials and callback are ignored. The previous state is captured before it
            // is overwritten, so the event data carries both old and new values. Before any
            // Initialize or State read, this gives Uninitialized (0) to SignedIn (3); after either
            // one, both values are SignedIn.
            ClientState oldState = _clientState;
            _clientState = ClientState.ucClientStateSignedIn;
            ClientStateChangedEventDataPridalor myEvent = new ClientStateChangedEventDataPridalor(oldState, _clientState);
            // OnStateChanged does not read its source argument, so only the event data affects
            // what it records.
            OnStateChanged(this as Client, myEvent);
    return _asyncOperation;
        }

        public SignInConfiguration SignInConfiguration
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public AsynchronousOperation SignOut([Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.IUnknown)] object _CommunicatorClientCallback, [Optional] object _state)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Reads state property
        /// </summary>
        public ClientState State
        {
            get
            {
                log.Debug("Reading State property");
                // Every read forces the stored state to signed in, so State returns
                // ucClientStateSignedIn whatever Initialize or SignIn did before.
                _clientState = ClientState.ucClientStateSignedIn;
                return _clientState;
            }
        }

        /// <summary>
        /// Reads Type property
        /// </summary>
        public ClientType Type
        {
            get
            {
                log.Debug("Reading Type property");
                // A constant; the client always reports the UC type.
                return ClientType.ucClientTypeUC;
            }
        }

        /// <summary>
        /// Reads Uri Type property
        /// </summary>
        public string Uri
        {
            get
            {
                log.Debug("Reading Uri property - value is: " + _uri);
                return _uri;
            }
        }

        public Utilities Utilities
        {
            get
            {
                log.Debug("Reading Utilities property");
                // The read is logged before the exception is thrown, so attempts still show up in
                // the log.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        ///  Implement the _ILyncClientEvents interface
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnCapabilitiesChanged(LyncClient _eventSource, PreferredCapabilitiesChangedEventData _eventData)
        {
            throw new System.NotSupportedException();
        }
        public void OnCredentialRequested(LyncClient _eventSource, CredentialRequestedEventData _eventData)
        {
            throw new System.NotSupportedException();
        }

        public void OnDelegatorClientAdded(LyncClient _eventSource, DelegatorClientCollectionEventData _eventData)
        {
            throw new System.NotSupportedException();
        }

        public void OnDelegatorClientRemoved(LyncClient _eventSource, DelegatorClientCollectionEventData _eventData)
        {
            throw new System.NotSupportedException();
        }

        public void OnNotificationReceived(LyncClient _eventSource, LyncClientNotificationReceivedEventData _eventData)
        {
            throw new System.NotSupportedException();
        }

        public void OnSignInDelayed(LyncClient _eventSource, SignInDelayedEventData _eventData)
        {
            throw new System.NotSupportedException();
        }

        public void OnStateChanged(Client _eventSource, ClientStateChangedEventData _eventData)
        {
            // Only OldState is kept; NewState and the source are not read.
            _clientOldState = _eventData.OldState;    
        }

        /// <summary>
        /// Explicit ILyncClient member: callers that go through that interface get this Array-typed
        /// property, which throws just like the typed DelegatorClients.
        /// </summary>
        System.Array ILyncClient.DelegatorClients
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }


        /// <summary>
        /// Implementation of IConnectionPointContainer interface
        /// </summary>
        /// <param name="ppEnum"></param>
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new System.NotSupportedException();
        }
        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            log.Debug("FindConnectionPoint");
            // Any interface id is accepted; the client returns itself as the single connection
            // point for every request.
            ppCP = this;
        }
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // Post-increment: the first Advise gets 100 and the next gets 101, counting across all
            // instances because the field is static.
            pdwCookie = myCookie;
            myCookie++;
        }
        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new System.NotSupportedException();
        }
        public void GetConnectionInterface(out Guid pIID)
        {
            throw new System.NotSupportedException();
        }
        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new System.NotSupportedException();
        }
        public void Unadvise(int dwCookie)
        {
            
            // Cookies issued by Advise cannot be released through this object, because this call
            // throws.
            throw new System.NotSupportedException();
        }
    }
}
