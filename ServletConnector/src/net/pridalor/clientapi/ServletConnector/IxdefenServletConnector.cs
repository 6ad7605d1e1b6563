using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// Entry point of the library. It owns one WebRequestHandler that all connectors share, and it
    /// re-raises every event from its internal IxdefenEventHandler through its own public events.
    /// </summary>
    public class IxdefenServletConnector
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IAuthenticationConnector _authConnector;
        private readonly ICallControlConnector _callControlConnector;
        private readonly IClientConnector _clientConnector;
        private readonly IContactConnector _contactConnector;
        private readonly IGeneralInfoConnector _generalInfoConnector;
        private readonly IInstantMessagingConnector _instantMessagingConnector;
        private readonly IJournalConnector _journalConnector;
        private readonly IRulesConnector _rulesConnector;
        private readonly ITeamConnector _teamConnector;
        private readonly ITellMeWhenConnector _tellMeWhenConnector;
        private readonly IUserConnector _userConnector;
        private readonly IVoicemailConnector _voicemailConnector;
        private readonly WebRequestHandler _reqHandler;
        /// <summary>
        /// NoEncryption is the default used by the parameterless constructor.
        /// </summary>
        public enum EncryptionType { NoEncryption, Ssl }

        /// <summary>
        /// Members reuse the SecurityProtocolType values, so a value can be cast straight to
        /// SecurityProtocolType. None is 0, which is the constructor default.
        /// </summary>
        public enum SslProtocolsType
        {
            None = 0,

            [Obsolete("This value is obsolete, use Tls11 or Tls12 instead.")]
            Tls = SecurityProtocolType.Tls,
            Tls11 = SecurityProtocolType.Tls11,
            Tls12 = SecurityProtocolType.Tls12
        }

        /// <summary>
        /// Built once in the constructor from the client name and version. It is not recomputed
        /// afterwards.
        /// </summary>
        public string UserAgent { get; private set; }
        public string ServerAddress { get; set; }    
        public EncryptionType Encryption { get; set; }
        public SslProtocolsType SslProtocols { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// Passes empty strings for user and server, so ServerAddress and UserId have to be set
        /// before any request is made.
        /// </summary>
        public IxdefenServletConnector()
            : this("", "", EncryptionType.NoEncryption)
        {
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this instance already exists when
        /// the subscriptions at the end of the constructor are added.
        /// </summary>
        private readonly IxdefenEventHandler _eventHandler = new IxdefenEventHandler();

        
        /// <summary>
        /// The properties are assigned before the request handler is created, because that handler
        /// receives this instance and may read them. Every connector shares that one request
        /// handler, so all of them use the same timeout and cookies.
        /// </summary>
        public IxdefenServletConnector(string userId, string serverAddress, EncryptionType encryptionType, string clientName = null, string clientVersion = null,  SslProtocolsType sslProtocols = SslProtocolsType.None, long timeout = 300)
        {
            Logger.Trace("----------------------------------------------------------------------------------------------------");
            Logger.Trace("ServletConnector version: <{0}>", VersionInfo.Version);
            Logger.Trace("User ID: <{0}> Server address: <{1}> Encryption: <{2}> Client name: <{3}> Client version: <{4}> SslProtocols: <{5}>", userId, serverAddress, encryptionType, clientName, clientVersion, sslProtocols);
            Logger.Trace("DefaultConnectionLimit: <{0}> DefaultNonPersistentConnectionLimit: <{1}> DefaultPersistentConnectionLimit: <{2}>", ServicePointManager.DefaultConnectionLimit, ServicePointManager.DefaultNonPersistentConnectionLimit, ServicePointManager.DefaultPersistentConnectionLimit);
            Logger.Trace("----------------------------------------------------------------------------------------------------");

            UserId = userId;
            ServerAddress = serverAddress;
            Encryption = encryptionType;
            SslProtocols = sslProtocols;
            UserAgent = getUserAgentString(clientName, clientVersion);

            // create request handler before other handlers...
            _reqHandler = new WebRequestHandler(this, timeout);

            // ...and all others afterwards
            _authConnector = new AuthenticationConnector(_reqHandler);
            // Each connector receives the shared handler, so _reqHandler must already be set here;
            // otherwise each connector would be built around null.
            _callControlConnector = new CallControlConnector(_reqHandler);
            _clientConnector = new ClientConnector(_reqHandler);
            _contactConnector = new ContactConnector(_reqHandler);
            _generalInfoConnector = new GeneralInfoConnector(_reqHandler);
            _instantMessagingConnector = new InstantMessagingConnector(_reqHandler);
            _journalConnector = new JournalConnector(_reqHandler);
            _rulesConnector = new RulesConnector(_reqHandler);
            _teamConnector = new TeamConnector(_reqHandler);
            _tellMeWhenConnector = new TellMeWhenConnector(_reqHandler);
            _userConnector = new UserConnector(_reqHandler);
            _voicemailConnector = new VoicemailConnector(_reqHandler);

            // Forwards every inner event to the matching public event below. They are subscribed
            // once per instance and never removed, so the inner handler lives exactly as long as
            // this connector.
            _eventHandler.ActiveSpeakerEventHandler += OnActiveSpeakerEvent;
            _eventHandler.CallInfoEventHandler += OnCallInfoEvent;
            _eventHandler.CallControlMessageEventHandler += OnCallControlMessageEvent;
            _eventHandler.CallControlMgmtInfoEventHandler += OnCallControlMgmtEvent;
            _eventHandler.ConferenceInfoEventHandler += OnConferenceInfoEvent;
            _eventHandler.ContactEventHandler += OnContactEvent;
            _eventHandler.DeviceInfoEventHandler += OnDeviceInfoEvent;
            _eventHandler.HttpProgressEventHandler += OnHttpProgressEvent;
            _eventHandler.InstantMessagingEventHandler += OnInstantMessagingEvent;
            _eventHandler.JournalEventHandler += OnJournalEvent;
            _eventHandler.RulesEventHandler += OnRulesEvent;
            _eventHandler.ScreenSharingEventHandler += OnScreenSharingEvent;
            _eventHandler.TeamEventHandler += OnTeamEvent;
            _eventHandler.TellMeWhenEventHandler += OnTellMeWhenEvent;
            _eventHandler.UserEventHandler += OnUserEvent;
            _eventHandler.VoicemailEventHandler += OnVoicemailEvent;
            _eventHandler.WebConferenceInfoEventHandler += OnWebConferenceInfoEvent;
            _eventHandler.WebSocketEventHandler += OnWebSocketEvent;
            
        }

        /// <summary>
        /// With a name and version "Desk" and "2.1", this returns "Desk/2.1 (PridaLorUCLib
        /// &lt;library version&gt;; C#; &lt;OS version&gt;)". When the name is null or empty the
        /// version is ignored and "Unknown" is used instead.
        /// </summary>
        private string getUserAgentString(string clientName, string clientVersion)
        {
            System.Text.StringBuilder builder = new StringBuilder();
            
            if (string.IsNullOrEmpty(clientName))
                builder.Append("Unknown");
            else
            {
                builder.Append(clientName);
                if (!string.IsNullOrEmpty(clientVersion))
                    builder.Append("/").Append(clientVersion);
            }

            // The library version and OS part is always appended, whatever the client passes in.
            builder.Append(" (PridaLorUCLib");
            builder.Append(" ").Append(VersionInfo.Version);
            builder.Append("; C#");
            builder.Append("; ").Append(System.Environment.OSVersion).Append(")");
            
            return builder.ToString();
        }

        /// <summary>
        /// This event is fired when an ActiveSpeaker event is received and published
        /// </summary>
        public event EventHandler<ActiveSpeakerEventArgs> ActiveSpeakerEventHandler;

        /// <summary>
        /// This event is fired when a call info event is received and published
        /// </summary>
        public event EventHandler<CallInfoEventArgs> CallInfoEventHandler;

        /// <summary>
        /// This event is fired when a call control message event is received and published
        /// </summary>
        public event EventHandler<CallControlMessageEventArgs> CallControlMessageEventHandler;

        /// <summary>
        /// This event is fired when a call control mgmt info event is received and published
        /// </summary>
        public event EventHandler<CallControlMgmtInfoEventArgs> CallControlMgmtEventHandler;

        /// <summary>
        /// This event is fired when a conference info event is received and published
        /// </summary>
        public event EventHandler<ConferenceInfoEventArgs> ConferenceInfoEventHandler;

        /// <summary>
        /// This event is fired when a contact event is received and published
        /// </summary>
        public event EventHandler<ContactEventArgs> ContactEventHandler;

        /// <summary>
        /// This event is fired when a device info event is received and published
        /// </summary>
        public event EventHandler<DeviceInfoEventArgs> DeviceInfoEventHandler;

        /// <summary>
        /// This event is fired when a http progress event is received and published
        /// </summary>
        public event EventHandler<HttpProgressEventArgs> HttpProgressEventHandler;

        /// <summary>
        /// This event is fired when an instant messaging event is received and published
        /// </summary>
        public event EventHandler<InstantMessagingEventArgs> InstantMessagingEventHandler;

        /// <summary>
        /// This event is fired when a journal event is received and published
        /// </summary>
        public event EventHandler<JournalEventArgs> JournalEventHandler;

        /// <summary>
        /// This event is fired when a rules event is received and published
        /// </summary>
        public event EventHandler<RulesEventArgs> RulesEventHandler;

        /// <summary>
        /// This event is fired when a screen sharing event is received and published
        /// </summary>
        public event EventHandler<ScreenSharingEventArgs> ScreenSharingEventHandler;

        /// <summary>
        /// This event is fired when a Team event is received and published
        /// </summary>
        public event EventHandler<TeamEventArgs> TeamEventHandler;

        /// <summary>
        /// This event is fired when a TellMeWhen event is received and published
        /// </summary>
        public event EventHandler<TellMeWhenEventArgs> TellMeWhenEventHandler;

        /// <summary>
        /// This event is fired when a User event is received and published
        /// </summary>
        public event EventHandler<UserEventArgs> UserEventHandler;

        /// <summary>
        /// This event is fired when a voicemail event is received and published
        /// </summary>
        public event EventHandler<VoicemailEventArgs> VoicemailEventHandler;

        /// <summary>
        /// This event is fired when a web conference info event is received and published
        /// </summary>
        public event EventHandler<WebConferenceInfoEventArgs> WebConferenceInfoEventHandler;
        /// <summary>
        /// This event is fired when a web socket event is received and published
        /// </summary>
        public event EventHandler<WebSocketEventArgs> WebSocketEventHandler;

        /// <summary>
        /// Gives assembly-internal code and subclasses the one inner handler, so they can feed
        /// payloads into it and have them reach this connector's subscribers.
        /// </summary>
        protected internal IxdefenEventHandler EventHandler
        {
            get { return _eventHandler; }
        }

        /// <summary>
        /// The connector getters return the instances created in the constructor. These never
        /// change, so repeated calls return the same object.
        /// </summary>
        public IAuthenticationConnector GetAuthenticationConnector()
        {
            return _authConnector;
        }

        public ICallControlConnector GetCallControlConnector()
        {
            return _callControlConnector;
        }

        public IClientConnector GetClientConnector()
        {
            return _clientConnector;
        }

        public IContactConnector GetContactConnector()
        {
            return _contactConnector;
        }

        public IGeneralInfoConnector GetGeneralInfoConnector()
        {
            return _generalInfoConnector;
        }

        public IInstantMessagingConnector GetInstantMessagingConnector()
        {
            return _instantMessagingConnector;
        }

        public IJournalConnector GetJournalConnector()
        {
            return _journalConnector;
        }

        public IRulesConnector GetRulesConnector()
        {
            return _rulesConnector;
        }

        public ITeamConnector GetTeamConnector()
        {
            return _teamConnector;
        }

        public ITellMeWhenConnector GetTellMeWhenConnector()
        {
            return _tellMeWhenConnector;
        }

        public IUserConnector GetUserConnector()
        {
            return _userConnector;
        }

        public IVoicemailConnector GetVoicemailConnector()
        {
            return _voicemailConnector;
        }

        /// <summary>
        /// Only delegates to the shared request handler. Events that arrive over the socket reach
        /// subscribers through the inner handler and the forwarding methods below.
        /// </summary>
        public void OpenWebSocket()
        {
            _reqHandler.OpenWebSocket();
        }

        public void CloseWebSocket()
        {
            _reqHandler.CloseWebSocket();
        }

        /// <summary>
        /// This methods return the current collection of IXDEFEN servlet cookies as a list
        /// of key/value pairs. This method must be used for persistence of the cookies,
        /// otherwise each PridaLor Web Client will be logged out immediately if the
        /// successor PridaLor Web Client has connected, because the servlets assume
        /// the sessions are taken over.
        /// </summary>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetIxdefenServletCookies()
        {
            // Delegates to the shared request handler, which holds the cookies for every
            // connector.
            return _reqHandler.GetIxdefenServletsCookies();
        }

        /// <summary>
        /// This methods must be used to restore the IXDEFEN servlet cookies from persistence.
        /// This method should be used before PridaLor Web Client is logged in, otherwise
        /// the cookie values will be replaced with server provided values.
        /// </summary>
        /// <returns></returns>
        public void AddIxdefenServletCookie(string name, string value)
        {
            // Goes into the same shared cookie store. Values added here are overwritten by
            // whatever the server sends back later, as described in the summary above.
            _reqHandler.AddIxdefenServletCookie(name, value);
        }

        /// <summary>
        /// The forwarding methods pass on the sender they receive, so subscribers of this connector
        /// get the inner IxdefenEventHandler as sender, not this connector. Each one calls the public
        /// event only when it has at least one subscriber.
        /// </summary>
        internal void OnActiveSpeakerEvent(object sender, ActiveSpeakerEventArgs e)
        {
            if (ActiveSpeakerEventHandler != null)
                ActiveSpeakerEventHandler(sender, e);
        }

        internal void OnCallInfoEvent(object sender, CallInfoEventArgs e)
        {
            if (CallInfoEventHandler != null)
                CallInfoEventHandler(sender, e);
        }

        internal void OnCallControlMessageEvent(object sender, CallControlMessageEventArgs e)
        {
            if (CallControlMessageEventHandler != null)
                CallControlMessageEventHandler(sender, e);
        }

        /// <summary>
        /// Bridges the inner event CallControlMgmtInfoEventHandler to the public event
        /// CallControlMgmtEventHandler. The two names differ, unlike the other pairs.
        /// </summary>
        internal void OnCallControlMgmtEvent(object sender, CallControlMgmtInfoEventArgs e)
        {
            if (CallControlMgmtEventHandler != null)
                CallControlMgmtEventHandler(sender, e);
        }

        internal void OnConferenceInfoEvent(object sender, ConferenceInfoEventArgs e)
        {
            if (ConferenceInfoEventHandler != null)
                ConferenceInfoEventHandler(sender, e);
        }

        internal void OnContactEvent(object sender, ContactEventArgs e)
        {
            if (ContactEventHandler != null)
                ContactEventHandler(sender, e);
        }

        internal void OnDeviceInfoEvent(object sender, DeviceInfoEventArgs e)
        {
            if (DeviceInfoEventHandler != null)
                DeviceInfoEventHandler(sender, e);
        }

        internal void OnHttpProgressEvent(object sender, HttpProgressEventArgs e)
        {
            if (HttpProgressEventHandler != null)
                HttpProgressEventHandler(sender, e);
        }

        internal void OnInstantMessagingEvent(object sender, InstantMessagingEventArgs e)
        {
            if (InstantMessagingEventHandler != null)
                InstantMessagingEventHandler(sender, e);
        }

        internal void OnJournalEvent(object sender, JournalEventArgs e)
        {
            if (JournalEventHandler != null)
                JournalEventHandler(sender, e);
        }

        internal void OnRulesEvent(object sender, RulesEventArgs e)
        {
            if (RulesEventHandler != null)
                RulesEventHandler(sender, e);
        }

        internal void OnScreenSharingEvent(object sender, ScreenSharingEventArgs e)
        {
            if (ScreenSharingEventHandler != null)
                ScreenSharingEventHandler(sender, e);
        }

        internal void OnTeamEvent(object sender, TeamEventArgs e)
        {
            if (TeamEventHandler != null)
                TeamEventHandler(sender, e);
        }

        internal void OnTellMeWhenEvent(object sender, TellMeWhenEventArgs e)
        {
            if (TellMeWhenEventHandler != null)
                TellMeWhenEventHandler(sender, e);
        }

        internal void OnUserEvent(object sender, UserEventArgs e)
        {
            if (UserEventHandler != null)
                UserEventHandler(sender, e);
        }

        internal void OnVoicemailEvent(object sender, VoicemailEventArgs e)
        {
            if (VoicemailEventHandler != null)
                VoicemailEventHandler(sender, e);
        }

        internal void OnWebConferenceInfoEvent(object sender, WebConferenceInfoEventArgs e)
        {
            if (WebConferenceInfoEventHandler != null)
                WebConferenceInfoEventHandler(sender, e);
        }

        /// <summary>
        /// WebSocket events travel the same path as the others, so the event raised here runs on
        /// whatever thread called ConvertAndPublish.
        /// </summary>
        internal void OnWebSocketEvent(object sender, WebSocketEventArgs e)
        {
            if (WebSocketEventHandler != null)
                WebSocketEventHandler(sender, e);
        }

    }
}
