/*
 * Connects the client to the UC server through an IxdefenServletConnector and logs the user in by
 * single sign-on, a startup cookie, stored credentials or a credentials dialog. It keeps that
 * connection alive with a randomized, growing reconnect delay. Start runs ConnectAndTestUser,
 * which rebuilds the connector and calls LoginAndGetUser until the same user id has been
 * confirmed. FinishLoginAndOpenWebSocket then caches the User, opens the web socket and applies
 * server-wide and per-user configuration to the settings exposed as read-only properties.
 * Connector callbacks are queued on _taskQueue, and FireServletEvent unpacks them into the
 * internal events other services subscribe to. Connection failures all go through OnWebSocketError
 * to Reconnect, with _dialogCredentialsStatus carrying credential state between attempts and _lock
 * guarding the cached user.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Timers;
using Siemens.Diagnostics;
using Siemens.OptiClient;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.LimitedModeService;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Windows.Forms;
using Elmerio.OptiClient.ServletServices.Forms;
using Convert = Siemens.Runtime.Convert;
using Path = Siemens.OptiClient.Runtime.Path;
using Registry = Siemens.OptiClient.Runtime.Registry;
using Application = Siemens.OptiClient.Runtime.Application;
using Trace = Elmerio.OptiClient.ServletServices.Provider.Trace;
using System.Windows.Forms;
using System.Collections.Generic;
using CallInfoEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.CallInfoEventArgs;
using ActiveSpeakerEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.ActiveSpeakerEventArgs;
using IxdefenServletConnectorException = ServletConnector.Exceptions.IxdefenServletConnectorException;
using ScreenSharingEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.ScreenSharingEventArgs;
using TeamEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.TeamEventArgs;
using WebConferenceInfoEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.WebConferenceInfoEventArgs;
using ConferenceInfoEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.ConferenceInfoEventArgs;
using InstantMessagingEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.InstantMessagingEventArgs;
using CallControlMessageEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.CallControlMessageEventArgs;
using IxdefenServletConnector = ServletConnector.net.pridalor.clientapi.ServletConnector.IxdefenServletConnector;
using AuthorizationException = ServletConnector.Exceptions.AuthorizationException;
using WebException = System.Net.WebException;
using ForbiddenException = ServletConnector.Exceptions.ForbiddenException;
using HttpWebResponse = System.Net.HttpWebResponse;
using Exception = System.Exception;
using ContactEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.ContactEventArgs;
using DeviceInfoEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.DeviceInfoEventArgs;
using HttpProgressEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.HttpProgressEventArgs;
using JournalEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.JournalEventArgs;
using RulesEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.RulesEventArgs;
using TellMeWhenEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.TellMeWhenEventArgs;
using UserEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.UserEventArgs;
using VoicemailEventArgs = ServletConnector.net.pridalor.clientapi.ServletConnector.VoicemailEventArgs;
using ServletConnector;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using DeviceListChangeEvent = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserEvent.DeviceListChangedEvent;
using ContactGroupChangedEvent = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactEvent.ContactGroupChangedEvent;
using ContactListChangedEvent = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactEvent.ContactListChangedEvent;
using PresenceChangedEvent = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactEvent.PresenceChangedEvent;
using Elmerio.OptiClient.ServletServices.MSGraphConnector;
using ErrorCode = ServletConnector.net.pridalor.clientapi.ServletConnector.ErrorCode;

namespace Elmerio.OptiClient.ServletServices.ServletConnector
{
    public class ServletConnectorService : Siemens.OptiClient.Plugins.Services.Service, IUserProfiles
    {
        /// <summary>
        /// Localized texts for the info item that LoginAndGetUser and InternalGetUser switch to
        /// Error on failure. Each Lng.GetString call passes the section, the resource key and the
        /// English text as its third argument, and all are read once when the class is first used.
        /// </summary>
        private static readonly string l_sDisconnectSolutionText = Lng.GetString("ServletConnectorService", "DisconnectSolutionText.Text", "Reconnect for this service is started.");
        private static readonly string l_sUserIdOrPasswordWrongText = Lng.GetString("ServletConnectorService", "UserIdOrPasswordWrong.Text", "Please contact your system administrator - User Or Password is wrong.");
        private static readonly string l_sPasswordMustBeChanged = Lng.GetString("ServletConnectorService", "PasswordMustBeChanged.Text", "Password has expired and must be changed");
        private static readonly string l_sAccountLocked = Lng.GetString("ServletConnectorService", "AccountLocked.Text", "Please contact your system administrator - account is locked");
        private static readonly string l_sConnectionProblemText = Lng.GetString("ServletConnectorService", "ConnectionProblemText.Text", "ServletConnectorService service has lost the connection to the PridaLor server.");
        private static readonly string l_sLogonProblemText = Lng.GetString("ServletConnectorService", "LogonProblemText.Text", "Logon to the PridaLor server failed.");
        private static readonly string l_sNoLicenseOrProfileText = Lng.GetString("ServletConnectorService", "NoLicenseOrProfileText.Text", "No license or profile found for this user.");
        private static readonly string l_sNoLicenseOrProfileSolution = Lng.GetString("ServletConnectorService", "NoLicenseOrProfileText.Solution", "Check the server license and profile configuration for this user.");

        /// <summary>
        /// Shown instead of l_sAccountLocked when the server reports a locked account and
        /// _bAllowResetPassword is true. That case also sets AccountLockedResetPassword, so the
        /// next login attempt shows the credentials dialog again.
        /// </summary>
        private static readonly string l_sAccountLockedResetPassword = Lng.GetString("ServletConnectorService",
            "AccountDisabled.Text",
            "Your account was locked out. To unlock your account you must reset your password.");


        /// <summary>
        /// Fixed part of every Reconnect wait, in milliseconds. A random share of nextDelayTime is
        /// added to it, so within Reconnect no retry follows a failed attempt in less than 10
        /// seconds.
        /// </summary>
        private static readonly int RECONNECTION_INITIAL_DELAY = 10000;
        /// <summary>
        /// File name under Path.DataPath. After a credentials dialog is confirmed, it receives the
        /// user id and the password protected by ProtectedData for the current user.
        /// DeleteExtensionsDataFile removes it, but only under single sign-on.
        /// </summary>
        private const string EXTENSIONS_DATA_FILE = "ExtensionsData";

        /// <summary>
        /// Connected and Disconnected are raised by OnIsConnectedChanged when IsConnected actually
        /// changes. The other events, apart from ProfilesLoadedEvent, are raised from
        /// FireServletEvent after a connector callback has passed through _taskQueue.
        /// </summary>
        internal event EventHandler Connected;
        internal event EventHandler Disconnected;
        internal event EventHandler<ContactChangedEventArgs> ContactListChanged;
        internal event EventHandler<GroupChangedEventArgs> ContactGroupChanged;
        internal event EventHandler<PresenceChangedEventArgs> PresenceChanged;
        internal event EventHandler<UserPresenceChangedEventArgs> UserPresenceChanged;
        internal event EventHandler<DeviceListChangedEventArgs> DeviceListChanged;
        internal event EventHandler<PreferredDeviceChangedEventArgs> PreferredDeviceChanged;
        internal event EventHandler<PresencePromptRequestsEventArgs> PresencePromptRequests;
        internal event EventHandler<JournalAddedEventArgs> JournalAdded;
        internal event EventHandler<JournalDeletedEventArgs> JournalDeleted;
        internal event EventHandler<JournalUpdatedEventArgs> JournalUpdated;
        internal event EventHandler<TellMeWhenObservationSetEventArgs> TellMeWhenObservationSet;
        internal event EventHandler<TellMeWhenObservationRemovedEventArgs> TellMeWhenObservationRemoved;
        internal event EventHandler<TellMeWhenObservationNotificationEventArgs> TellMeWhenObservationNotification;
        internal event EventHandler<TellMeWhenObservationErrorEventArgs> TellMeWhenObservationError;
        internal event EventHandler<VoiceMailEventArgs> VoiceMailChanged;
        internal event EventHandler<VoiceMailEventArgs> VoiceMailNew;
        internal event EventHandler<CallInfoEventArgs> CallInfo;
        internal event EventHandler<ActiveSpeakerEventArgs> ActiveSpeaker;
        internal event EventHandler<EventArgs> RulesEventArrived;
        internal event EventHandler<ScreenSharingEventArgs> ScreenSharing;
        internal event EventHandler<TeamEventArgs> TeamCallInfo;
        internal event EventHandler<TeamUpdateEventArgs> TeamUpdated;
        internal event EventHandler<TeamMemberEventArgs> TeamMember;
        internal event EventHandler<WebConferenceInfoEventArgs> WebConferenceInfo;
        internal event EventHandler<ConferenceInfoEventArgs> ConferenceInfo;
        internal event EventHandler<InstantMessagingEventArgs> InstantMessaging;
        internal event EventHandler<CallControlMessageEventArgs> CallControlMessage;
        internal event EventHandler<HttpProgressEventArgs> HttpProgress;
        internal event EventHandler ProfilesLoadedEvent;

        /// <summary>
        /// Explicit IUserProfiles event that forwards add and remove to the internal
        /// ProfilesLoadedEvent, so subscribers through the interface and through the class share
        /// one invocation list.
        /// </summary>
        event EventHandler IUserProfiles.ProfilesLoadedEvent
        {
            add
            {
                ProfilesLoadedEvent += value;
            }
            remove
            {
                ProfilesLoadedEvent -= value;
            }
        }

        /// <summary>
        /// Tags each queued connector callback so FireServletEvent knows which EventArgs type to
        /// cast to. DeviceInfoEvent is only traced, and HttpProgressEvent is forwarded like the
        /// others.
        /// </summary>
        private enum ServletEventType
        {
            ActiveSpeakerEvent,
            CallControlMessageEvent,
            CallInfoEvent,
            ConferenceInfoEvent,
            ContactEvent,
            DeviceInfoEvent,
            HttpProgressEvent,
            InstantMessagingEvent,
            JournalEvent,
            RulesEvent,
            ScreenSharingEvent,
            TeamEvent,
            TellMeWhenEvent,
            UserEvent,
            VoicemailEvent,
            WebConferenceInfoEvent,
        }

        /// <summary>
        /// Current connection to the server. RegisterConnectorEvents creates it lazily, while
        /// ConnectAndTestUser, the HTTPS fallback in LoginAndGetUser and Stop drop it. That is why
        /// every accessor below checks it for null on each call.
        /// </summary>
        private IxdefenServletConnector _connector = null;
		/// <summary>
		/// Created once by Start after the first connection attempt and returned by the
		/// MSGraphConnector property.
		/// </summary>
		private MSGraphConnector.MSGraphConnector _mMSGraphConnector = null;

        /// <summary>
        /// User cached after a confirmed login, guarded by _lock. ConnectAndTestUser clears it, and
        /// so does Reconnect under SSO, so the next login fetches the user from the server instead
        /// of reusing it.
        /// </summary>
        private User _user = null;
        /// <summary>
        /// The credentials dialog currently on screen, null when none is shown. Because it is kept
        /// in a field, OnCredentialsDialogTimeout can close it from the timer's thread.
        /// </summary>
        private UCCredentialsDialog _dialogCredentialsDialog = null;
		/// <summary>
		/// Id of the last confirmed user, empty until FinishLoginAndOpenWebSocket sets it.
		/// </summary>
		private String _myOwnUserId = String.Empty;
        /// <summary>
        /// Profile names of the logged-in User, searched by substring in FindUserProfile. Null
        /// until a login finishes, and cleared again at the start of every ConnectAndTestUser.
        /// </summary>
        private String[] _profiles = null;

		/// <summary>
		/// Version text from the general information connector, set in SetWebClientVersion and
		/// returned by GetWebClientVersion.
		/// </summary>
		private String _webClientVersion = "";

        /// <summary>
        /// Profile markers that RegisterImAndWebConfEvents searches for with FindUserProfile before
        /// it subscribes to chat and web conference events.
        /// </summary>
        private const string INSTANT_MESSAGING = "PERM-INSTANT_MESSAGING";
        private const string WEB_CONFERENCE = "PERM-WEB_CONFERENCE";

        /// <summary>
        /// Configuration keys, all in lower case. RetrieveIxdefenConfiguration and
        /// ProcessExtendedConfiguration lower-case each incoming key before the switch, so a server
        /// key written as "DisplayName.Order" still matches.
        /// </summary>
        private const string DISPLAY_NAME = "displayname";
        private const string DISPLAY_NAME_ORDER = "displayname.order";
        private const string TEAM_SHALL_TAKE_MY_CALLS_DEFAULT = "teamshalltakemycallsdefault";
        private const string SORT_BY_DISPLAY_NAME = "sortbydisplayname";
        private const string FIRST_LAST = "firstlast";
        private const string FIRST_NAME = "firstname";
        private const string USE_PRESENCE_UNKNOWN = "usepresenceunknown";
        private const string ENABLE_SIP_URI_DIALING = "searchordial.enablesipuridialing";
        private const string SURVEY_ENABLED = "survey.enabled";
        /// <summary>
        /// Toaster switches as named in the server-wide configuration. The NOTIFICATIONS_ keys
        /// further down carry the same switches in the per-user extended configuration, and a later
        /// pass overwrites an earlier one.
        /// </summary>
        private const string NOTIFICATION_CALL = "notification.incomingcall";
        private const string NOTIFICATION_CHAT = "notification.im";
        private const string NOTIFICATION_TEAMCALL = "notification.callpickup";
        private const string NOTIFICATION_TEAMPROMPT = "notification.teamprompt";
        private const string NOTIFICATION_TMW = "notification.tellmewhen";
        private const string NOTIFICATION_WEBCOLLAB = "notification.webcollaboration";
        private const string NOTIFICATION_PRESENCEPROMPT = "notification.presenceprompt";
        private const string NOTIFICATION_VOICEMAIL = "notification.voicemail";
        /// <summary>
        /// Extended-configuration keys whose values are kept unparsed and exposed through
        /// ForwardOnBusy, ForwardAfterTime and ForwardUnconditionally.
        /// </summary>
        private const string CALL_FORWARDING_FORWARDONBUSY = "forwardonbusy";
        private const string CALL_FORWARDING_FORWARDAFTERTIME = "forwardaftertime";
        private const string CALL_FORWARDING_FORWARDUNCONDITIONALLY = "forwardunconditionally";
        /// <summary>
        /// Video conference keys, accepted from both configuration passes. Their string values
        /// replace the NOTCONFIGURED defaults of the matching _sCode fields.
        /// </summary>
        private const string TILE_BASED_LAYOUT = "videoconference.tilebasedlayout";
        private const string ACTIVE_SPEAKER_LAYOUT = "videoconference.activespeakerlayout";
        private const string SINGLE_LAYOUT = "videoconference.singlelayout";
        private const string PRESENTATION_LAYOUT = "videoconference.presentationlayout";
        private const string SELF_VIEW = "videoconference.selfview";
        private const string VIDEO_RECORDING = "videoconference.videorecording";
        private const string VIDEO_INFO = "videoconference.videoinfo";
        private const string FORCE_VIDEO = "videoconference.forcevideo";
        /// <summary>
        /// The handy contacts list and its per-language titles. Titles are read only from the
        /// server-wide configuration and are stored through SetHandyContactsTitle.
        /// </summary>
        private const string HANDY_CONTACTS = "handycontacts";
        private const string HANDY_CONTACTS_TITLE_DEFAULT = "handycontactstitle.default";
        private const string HANDY_CONTACTS_TITLE_EN = "handycontactstitle.en";
        private const string HANDY_CONTACTS_TITLE_EN_GB = "handycontactstitle.en-gb";
        private const string HANDY_CONTACTS_TITLE_DE = "handycontactstitle.de";
        private const string HANDY_CONTACTS_TITLE_FR = "handycontactstitle.fr";
        private const string HANDY_CONTACTS_TITLE_ES = "handycontactstitle.es";
        private const string HANDY_CONTACTS_TITLE_IT = "handycontactstitle.it";
        private const string HANDY_CONTACTS_TITLE_PT = "handycontactstitle.pt";
        private const string HANDY_CONTACTS_TITLE_PT_BR = "handycontactstitle.pt-br";
        private const string HANDY_CONTACTS_TITLE_RU = "handycontactstitle.ru";
        private const string HANDY_CONTACTS_TITLE_ZH = "handycontactstitle.zh";
        private const string HANDY_CONTACTS_TITLE_CS = "handycontactstitle.cs";
        private const string HANDY_CONTACTS_NL_BE = "handycontactstitle.nl-be";
        private const string HANDY_CONTACTS_TITLE_CA = "handycontactstitle.ca";

        /// <summary>
        /// Per-user variants of the NOTIFICATION_ keys, read only in ProcessExtendedConfiguration.
        /// </summary>
        private const string NOTIFICATIONS_CALL = "notificationscall";
        private const string NOTIFICATIONS_CHAT = "notificationschat";
        private const string NOTIFICATIONS_TEAMCALL = "notificationsteamcall";
        private const string NOTIFICATIONS_TEAMPROMPT = "notificationsteamprompt";
        private const string NOTIFICATIONS_TMW = "notificationstmw";
        private const string NOTIFICATIONS_WEBCOLLAB = "notificationswebcollab";
        private const string NOTIFICATIONS_PRESENCEPROMPT = "notificationspresenceprompt";
        private const string NOTIFICATIONS_VOICEMAIL = "notificationsvoicemail";

        /// <summary>
        /// Accepted by both configuration passes but ignored, so _bEnableAccessibility keeps the
        /// EnableKeyBoardNavigation registry value read in the constructor.
        /// </summary>
        private const string ENABLE_ACCESSIBILITY = "accessibility";
        private const string ENABLE_HIGHCONTRAST = "highcontrast";
        private const string DISABLE_ENTER_KEY = "disableenterkey";
        /// <summary>
        /// Preview size limit in bytes. Only values above zero replace the 1048576 default of
        /// _iChatAttachmentPreviewMaxSize.
        /// </summary>
        private const string CHAT_ATTACHMENT_PREVIEW_MAX_SIZE = "chat.attachmentpreviewmaxsize";
        private const string CHAT_ALLOW_ATTACHMENT_TAB_VIEW = "chat.allowattachmenttabview";
        private const string CHAT_DELETEMESSAGE = "chat.deletemessage";
        private const string CHAT_ALLOWCHATVIEW = "allowchatview";

        /// <summary>
        /// WebRTC and conference permission keys, accepted from both configuration passes. The
        /// per-user value wins because it is applied second.
        /// </summary>
        private const string WEBRTC_ENABLESCREENSHARING = "webrtc.enablescreensharing";
        private const string WEBRTC_ALLOWSCREENSHAREMAIL = "webrtc.allowscreensharemail";
        private const string WEBRTC_ALLOWSTARTSCREENSHAREONLYASMODERATOR = "webrtc.allowstartscreenshareonlyasmoderator";
        private const string WEBRTC_ALLOWSTARTVIDEOONLYASMODERATOR = "webrtc.allowstartvideoonlyasmoderator";
        private const string ALLOWCONFERENCERECORDING = "allowconferencerecording";
        private const string ALLOWCONVERTPBXCONFTOMSCONF = "allowconvertpbxconftomsconf";
        private const string HANDOVERWARNING = "handoverwarning";
        private const string PERSONALVIDEOLAYOUT = "temp.personalvideolayout";
        /// <summary>
        /// Recording format keys, read only from the server-wide configuration.
        /// </summary>
        private const string RECORD_IN_STEREO = "recordinstereo";
        private const string TARGET_SAMPLE_RATE = "targetsamplerate";


        // pridalor keys
        private const string PRIDALOR_APPID = "pridalorappid";
        /// <summary>
        /// Tenant id key. Its value, like the app id key above it, is stored as received, without
        /// parsing.
        /// </summary>
        private const string PRIDALOR_TENANTID = "pridalorapptenantid";
        /// <summary>
        /// Office integration keys. Both configuration passes store them as raw strings, read by
        /// other components through the matching properties.
        /// </summary>
        private const string OFFICEINTEGRATION_PROCESSLOGIN = "officeintegration.processlogin";
        private const string OFFICEINTEGRATION_LOGINSTATUS = "officeintegration.loginstatus";


        /// <summary>
        /// Master switch for the calling options. Unless the server-wide configuration sets it to
        /// true, the simultaneous ring flag is forced to false and the preferred outgoing call
        /// value is not changed by either pass.
        /// </summary>
        private const string ENABLE_EXTENDED_OPTIONS_TO_MAKE_AND_RECEIVE_CALLS = "enableextendedoptionstomakeandreceivecalls";
        private const string DEFAULT_SIMULTANEOUS_RINGING_OPTION = "defaultsimultaneousringingoption";
        private const string SIMULTANEOUS_RING = "simultaneousring";
        private const string AUTO_ANSWER_CONFERENCE_CALL = "autoanswerconferencecall";
        private const string DEFAULT_PREFERRED_WAY_OUTGOING_CALL = "defaultpreferredwaytomakeoutgoingcalls";
        private const string PREFERRED_WAY_OUTGOING_CALL = "preferredwaytomakeoutgoingcalls";
        private const string CONFERENCE_INVITEHTMLMODE = "conference.invitehtmlmode";
        private const string CONFERENCE_COLOREDAVATAR = "conference.coloredavatar";

		/// <summary>
		/// Read from both configuration passes. It is passed to every UCCredentialsDialog and
		/// decides which locked-account text LoginAndGetUser shows.
		/// </summary>
		private const string ALLOW_RESET_PASSWORD = "allowresetpassword";

        /// <summary>
        /// Call forwarding values taken as received from the extended configuration; they stay
        /// empty until a user entry arrives.
        /// </summary>
        private string _sForwardOnBusy = "";
        private string _sForwardAfterTime = "";
        private string _sForwardUnconditionally = "";
        /// <summary>
        /// Guards _user in GetUser, InternalGetUser and Reconnect. InternalGetUser holds it across
        /// the whole attempt, including modal dialogs and a nested LoginAndGetUser call. The C#
        /// lock is reentrant for the same thread, so that nested call does not block.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Delay thread that runs Reconnect. StartReconnectDelayThread creates a new one only when
        /// this is null, abandoned or succeeded, so a reconnect that is still waiting or running is
        /// not duplicated.
        /// </summary>
        private DelayThread _ReconnectDelayThread;
        /// <summary>
        /// Queue that every connector callback except web socket and call control management is
        /// handed to. Created and started in the constructor, before any connector exists.
        /// </summary>
        private TaskQueue _taskQueue;

        /// <summary>
        /// Backing field of IsConnected. It is written only through the property, so Connected and
        /// Disconnected fire exactly on changes.
        /// </summary>
        private bool _bIsConnected = false;
        private ServletServicesProvider _provider;
        /// <summary>
        /// Status item shown to the user for this component. Login and connection paths switch it
        /// between Ok and Error together with explanatory texts.
        /// </summary>
        private InfoItem m_infoitemServletConnectorService = new InfoItem("SVLCS", ComponentStates.Ok, "", "");
        /// <summary>
        /// Fetched lazily in Start. Once it is present, entering limited mode and a NOT_REGISTERED
        /// call control state both lead to OnWebSocketError.
        /// </summary>
        private ILimitedModeService _limitedModeService = null;
        /// <summary>
        /// True after RegisterImAndWebConfEvents has run for the current connector. It keeps that
        /// method from adding handlers twice until UnregisterImAndWebConfEvents resets it.
        /// </summary>
        private bool _bRegisteredImAndWebConfEvents = false;
        /// <summary>
        /// When true, Reconnect returns at once, and ConnectAndTestUser and the limited mode
        /// handler do not schedule a reconnect.
        /// </summary>
        private bool _bUserIdOrPasswordWrong = false;
        /// <summary>
        /// Set by the NetworkChange callbacks on any address change, or when a network becomes
        /// available. Reconnect clears it and shortens its current wait.
        /// </summary>
        private bool _bNetworkChanged = false;
        /// <summary>
        /// Backing field of ProfilesLoaded.
        /// </summary>
        private bool _bProfilesLoaded = false;

        /// <summary>
        /// Sentinel for video codes the server never sent; the _sCode fields below start with this
        /// same text.
        /// </summary>
        private string NOTCONFIGURED = "NOTCONFIGURED";
        private string _sCodeTileBasedLayout = "NOTCONFIGURED";
        private string _sCodeActiveSpeakerLayout = "NOTCONFIGURED";
        private string _sCodeSingleLayout = "NOTCONFIGURED";
        private string _sCodePresentationLayout = "NOTCONFIGURED";
        private string _sCodeSelfView = "NOTCONFIGURED";
        private string _sCodeVideoRecording = "NOTCONFIGURED";
        private string _sCodeVideoInfo = "NOTCONFIGURED";
        private string _sHandyContacts = "";
        /// <summary>
        /// Feature switches filled by the configuration passes. The initial values apply until a
        /// pass assigns them, and they are also kept when an entry's value cannot be converted.
        /// </summary>
        private bool _bUsePresenceUnknown = false;
        private bool _bEnableSipUriDialing = false;

        private bool _bEnableWebRTCScreenSharing = false;
        private bool _bAllowScreenShareMail = false;
        private bool _bAllowStartScreenShareOnlyAsModerator = false;
        private bool _bAllowStartVideoOnlyAsModerator = false;
        private bool _bAllowHandoverWarning = false;
        private bool _bAllowPersonalvideolayout = false;
        private bool _bAllowConferenceRecording = true;
        private bool _bAllowConvertPBXConfToMSConf = false;
		private bool _bAllowResetPassword = false;
        private bool _bEnableForceVideo = false;

        private bool _bChatDeleteMessage = false;
        private bool _bAllowChatView = false;
        private bool _bAllowAttachmentTabView = true;

        /// <summary>
        /// _sHandyContactsTitle is the title for the current UI language. The per-language fields
        /// hold what the server sent for each key until SetHandyContactsTitle picks one.
        /// </summary>
        private String _sHandyContactsTitle = "";
        private String _sHandyContactsTitleDefault = "";
        private String _sHandyContactsTitleEN = "";
        private String _sHandyContactsTitleEN_GB = "";
        private String _sHandyContactsTitleDE = "";
        private String _sHandyContactsTitleFR = "";
        private String _sHandyContactsTitleES = "";
        private String _sHandyContactsTitleIT = "";
        private String _sHandyContactsTitlePT = "";
        private String _sHandyContactsTitlePT_BR = "";
        private String _sHandyContactsTitleRU = "";
        private String _sHandyContactsTitleZH = "";
        private String _sHandyContactsTitleCS = "";
        private String _sHandyContactsTitleNL_BE = "";
        private String _sHandyContactsTitleCA = "";
        /// <summary>
        /// Toaster switches default to on. _bEnableGroupPickupToaster is always copied from
        /// _bEnableTeamToaster rather than read from its own key.
        /// </summary>
        private bool _bEnableAlertCallToaster = true;
        private bool _bEnableChatToaster = true;
        private bool _bEnableTeamToaster = true;
        private bool _bEnableTeamInvitationToaster = true;
        private bool _bEnableTellMeWhenToaster = true;
        private bool _bEnableWebCollabToaster = true;
        private bool _bEnableMissedCallToaster = true;
        private bool _bEnablePresenceRequestToaster = true;
        private bool _bEnableVoiceMailToaster = true;
        private bool _bEnableGroupPickupToaster = true;
        private bool _bEnableAccessibility = false;
        private bool _bEnableHighContrast = false;
        private bool _bDisableEnterKey = false;

        /// <summary>
        /// Identifiers for the tenant integration; they stay empty until a configuration pass
        /// supplies them.
        /// </summary>
        private string _sPridaLorAppId = "";
        private string _sPridaLorTenantId = "";

        private string _sOfficeIntegrationProcessLogin = "";
        private string _sOfficeIntegrationLoginStatus = "";
        /// <summary>
        /// 1048576 bytes, that is 1 MiB, until a configuration value above zero replaces it.
        /// </summary>
        private long _iChatAttachmentPreviewMaxSize = 1048576;

        private bool _bRecordInStereo = false;
        /// <summary>
        /// Zero until the target sample rate key arrives from the server-wide configuration.
        /// </summary>
        private int _iTargetSampleRate = 0;
        private bool _bEnableExtendedOptionsToMakeAndReceiveCalls = false;
        private bool _bDefaultSimultaneousRingingOption = false;
        private bool _bSimultaneousRing = false;
        /// <summary>
        /// _iDefaultPreferredWayOutgoingCall is the server default. _iPreferredWayOutgoingCall is
        /// the effective value: seeded from the default and overridable per user, both only while
        /// extended calling options are enabled.
        /// </summary>
        private int _iDefaultPreferredWayOutgoingCall = 0;
        private int _iPreferredWayOutgoingCall = 0;
        private bool _bConferenceInviteHTMLMode = false;
        private bool _bAutoAnswerConferenceCall = false;
        private bool _bConferenceColoredAvatar = false;
        private bool _bSurveyEnabled = false;

        /// <summary>
        /// Effective single sign-on flag. It starts true if either the startup parameter or the
        /// logon parameters ask for SSO, and InternalGetUser turns it off once the user types
        /// credentials into the fallback dialog.
        /// </summary>
        private bool _bSingleSignOn;
        /// <summary>
        /// Credential state carried from one login attempt to the next. LoginAndGetUser reads it to
        /// choose between SSO, a dialog and a password login, and its error handlers set the
        /// failure states. Reconnect stops retrying once it is DoNotPromptUCCredentials.
        /// </summary>
        private enum UCCredentialsStatus
        {
            None,
            ManualCredentials,
            WrongCredentials,
            NeedCredentials,
            UserMustChangePassword,
            UserCancelled,
            WindowsAccountExpired,
            DoNotPromptUCCredentials,
			AccountLockedResetPassword
        }
        /// <summary>
        /// Both credential fields start empty. _dialogCredentialsPassword holds Base64 of the
        /// StringCipher-encrypted password, never the typed text, and is decrypted only when it is
        /// passed to AuthenticateByPassword.
        /// </summary>
        private UCCredentialsStatus _dialogCredentialsStatus = UCCredentialsStatus.None;
        private string _dialogCredentialsUserId = null;
        private string _dialogCredentialsPassword = null;

        /// <summary>
        /// Fixed in the constructor from registry values and logon parameters, and then passed to
        /// or traced for every new connector.
        /// </summary>
        private readonly IxdefenServletConnector.SslProtocolsType _sslProtocolsType;
        private readonly IxdefenServletConnector.EncryptionType _encryptionType;
        private readonly string _sServerAddress;
        /// <summary>
        /// Timeout passed to each new IxdefenServletConnector. The constructor ensures it is never
        /// below 300.
        /// </summary>
        private readonly long _lServletConnectorTimeout;

        /// <summary>
        /// Date of the last completed add-ins update check. MinValue.Date guarantees that the first
        /// check after start runs.
        /// </summary>
        private DateTime _lastAddInsUpdateCheckDate = DateTime.MinValue.Date;

        /// <summary>
        /// Tracer for this component, using the same SVLCS tag as the info item.
        /// </summary>
        private Trace Trace = new Trace("SVLCS");
        /// <summary>
        /// Server, port, protocol and stored credentials for the login. LoginAndGetUser,
        /// InternalGetUser and the HTTPS fallback change UseHttps, SymUserId and Password on this
        /// object in place.
        /// </summary>
        private Siemens.Symphonia.Services.LogonParameters _logonParameters = null;

        
        /// <summary>
        /// Reads registry switches and logon parameters into the read-only connection settings,
        /// subscribes to network and shutdown notifications and starts the event queue. No
        /// connection is made here; Start does that later.
        /// </summary>
        internal ServletConnectorService(Siemens.OptiClient.Plugins.Providers.Provider provider, LogonParameters logonParameters)
            : base(provider, "ServletConnectorService", "ServletConnectorService")
        {
            _provider = provider as ServletServicesProvider;
            _logonParameters = logonParameters;

            // Network changes only set _bNetworkChanged, which Reconnect checks while it waits in
            // order to shorten the wait.
            NetworkChange.NetworkAddressChanged += NetworkChange_NetworkAddressChanged;
            NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
            // Lets the credentials file be removed as soon as the application enters shutdown.
            Application.ShutingDownStateChanged += Application_ShutingDownStateChanged;

            // The queue must be running before any connector exists, because every queued
            // connector callback is handed to it.
            _taskQueue = new TaskQueue("ServletConnectorServiceEventQueue", System.Threading.ThreadPriority.Normal);
            _taskQueue.Start();

            // Keyboard navigation comes only from the registry; the configuration keys for
            // accessibility are ignored.
            _bEnableAccessibility = Registry.ReadInt32("EnableKeyBoardNavigation", 0) == 1;

            // TLS 1.2 is the only protocol unless EnableTls11AndTls10 is exactly 1, which adds TLS
            // 1.1 and TLS 1.0 as additional flags.
            if (Registry.ReadInt32("EnableTls11AndTls10", 0) == 1)
            {
                _sslProtocolsType =
                    IxdefenServletConnector.SslProtocolsType.Tls12 |
                    IxdefenServletConnector.SslProtocolsType.Tls11 |
                    IxdefenServletConnector.SslProtocolsType.Tls;
            }
            else
            {
                _sslProtocolsType =
                    IxdefenServletConnector.SslProtocolsType.Tls12;
            }

            //default ServletConnectorTimeout 300 seconds
            long iServletConnectorTimeout = Registry.ReadInt32("ServletConnectorTimeout", 300);
            // Values below 300 are raised to 300: a registry value of 120 yields 300, while 600 is
            // kept as is.
            if (iServletConnectorTimeout < 300)
            {
                if (Trace.Active)
                {
                    Trace.TW("Invalid ServletConnectorTimeout, set default to 300");
                }
                _lServletConnectorTimeout = 300;
            }
            else
            {
                if (Trace.Active)
                {
                    Trace.TW("ServletConnectorTimeout: " + iServletConnectorTimeout);
                }
                _lServletConnectorTimeout = iServletConnectorTimeout;
            }

            // Either source can switch SSO on. InternalGetUser can switch it off later, once
            // manual credentials replace it.
            _bSingleSignOn = (StartupParameter.SingleSignOn || _logonParameters.SingleSignOn);
            // Address passed to every connector, for example a server "host" with port 8443 gives
            // "host:8443".
            _sServerAddress = _logonParameters.Server + ":" + _logonParameters.Port;
            // Stored only for tracing in Start; RegisterConnectorEvents derives the encryption
            // from UseHttps again when it builds each connector.
            _encryptionType = _logonParameters.UseHttps ? IxdefenServletConnector.EncryptionType.Ssl : IxdefenServletConnector.EncryptionType.NoEncryption;
        }

        /// <summary>
        /// Only a network becoming available counts as a change; losing the network leaves the flag
        /// alone.
        /// </summary>
        void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
            {
                _bNetworkChanged = true;
            }
        }

        void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // Any address change counts, whether an address was gained or lost.
            _bNetworkChanged = true;
        }

        /// <summary>
        /// On shutdown the credentials file is removed, which DeleteExtensionsDataFile does only
        /// while SSO is on.
        /// </summary>
        private void Application_ShutingDownStateChanged(object sender, EventArgs e)
        {
            if (Application.ShutingDown)
            {
                DeleteExtensionsDataFile();
            }
        }

        /// <summary>
        /// Creates the connector if there is none and attaches every callback except instant
        /// messaging and web conference. RegisterImAndWebConfEvents adds those two after login,
        /// depending on the user's profiles.
        /// </summary>
        private void RegisterConnectorEvents()
        {
            if (_connector == null)
            {
                // When the logon parameters ask for SSO, the connector gets an empty user id. The
                // address, encryption from UseHttps, edition text, add-ins version, TLS set and
                // timeout are passed as well.
                _connector = new IxdefenServletConnector(_logonParameters.SingleSignOn ? "" : _logonParameters.UserId, _sServerAddress, _logonParameters.UseHttps ? IxdefenServletConnector.EncryptionType.Ssl : IxdefenServletConnector.EncryptionType.NoEncryption, Application.CurrentEditionText, Application.AddInsProductVersion.ToString(), _sslProtocolsType, _lServletConnectorTimeout);
            }

            // Most callbacks below only queue the event for FireServletEvent. The web socket and
            // call control management handlers act at once on the connector's thread.
            _connector.ContactEventHandler += IxdefenServletConnector_ContactEventHandler;
            _connector.DeviceInfoEventHandler += IxdeFenServletConnector_DeviceInfoEventHandler;
            _connector.CallInfoEventHandler += IxdefenServletConnector_CallInfoEventHandler;
            _connector.JournalEventHandler += IxdefenServletConnector_JournalEventHandler;
            _connector.RulesEventHandler += IxdefenServletConnector_RulesEventHandler;
            _connector.ScreenSharingEventHandler += IxdefenServletConnector_ScreenSharingEventHandler;
            _connector.TeamEventHandler += IxdefenServletConnector_TeamEventHandler;
            _connector.TellMeWhenEventHandler += IxdefenServletConnector_TellMeWhenEventHandler;
            _connector.UserEventHandler += IxdefenServletConnector_UserEventHandler;
            _connector.VoicemailEventHandler += IxdefenServletConnector_VoicemailEventHandler;
            _connector.WebSocketEventHandler += IxdefenServletConnector_WebSocketEventHandler;
            _connector.ConferenceInfoEventHandler += IxdefenServletConnector_ConferenceInfoEventHandler;
            _connector.CallControlMgmtEventHandler += IxdefenServletConnector_CallControlMgmtEventHandler;
            _connector.CallControlMessageEventHandler += IxdefenServletConnector_CallControlMessageEventHandler;
            _connector.ActiveSpeakerEventHandler += IxdefenServletConnector_ActiveSpeakerEventHandler;
            _connector.HttpProgressEventHandler += IxdefenServletConnector_HttpProgressEventHandler;
        }

        /// <summary>
        /// Detaches the callbacks from RegisterConnectorEvents but leaves the connector and its
        /// socket alone; callers close the socket and clear the field themselves.
        /// </summary>
        private void UnregisterConnectorEvents()
        {
            if (_connector != null)
            {
                try
                {
                    _connector.ContactEventHandler -= IxdefenServletConnector_ContactEventHandler; ;
                    _connector.DeviceInfoEventHandler -= IxdeFenServletConnector_DeviceInfoEventHandler;
                    _connector.CallInfoEventHandler -= IxdefenServletConnector_CallInfoEventHandler; ;
                    _connector.JournalEventHandler -= IxdefenServletConnector_JournalEventHandler; ;
                    _connector.RulesEventHandler -= IxdefenServletConnector_RulesEventHandler; ;
                    _connector.ScreenSharingEventHandler -= IxdefenServletConnector_ScreenSharingEventHandler; ;
                    _connector.TeamEventHandler -= IxdefenServletConnector_TeamEventHandler; ;
                    _connector.TellMeWhenEventHandler -= IxdefenServletConnector_TellMeWhenEventHandler; ;
                    _connector.UserEventHandler -= IxdefenServletConnector_UserEventHandler; ;
                    _connector.VoicemailEventHandler -= IxdefenServletConnector_VoicemailEventHandler; ;
                    _connector.WebSocketEventHandler -= IxdefenServletConnector_WebSocketEventHandler;
                    _connector.ConferenceInfoEventHandler -= IxdefenServletConnector_ConferenceInfoEventHandler;
                    _connector.CallControlMgmtEventHandler -= IxdefenServletConnector_CallControlMgmtEventHandler;
                    _connector.CallControlMessageEventHandler -= IxdefenServletConnector_CallControlMessageEventHandler;
                    _connector.ActiveSpeakerEventHandler -= IxdefenServletConnector_ActiveSpeakerEventHandler;
                    _connector.HttpProgressEventHandler -= IxdefenServletConnector_HttpProgressEventHandler;
                }
                catch (Exception e)
                {
                    // Exceptions while detaching are reported and swallowed, so callers go on to
                    // close the socket.
                    Failure.DoException(e);
                }
            }
        }

		/// <summary>
		/// User id of the last confirmed login. It is empty before any login and keeps the old
		/// value while a reconnect is running.
		/// </summary>
		public string MyOwnUserId
		{
			get
			{
				return _myOwnUserId;
			}
		}

        /// <summary>
        /// Connection state. The private setter raises Connected or Disconnected only when the
        /// value changes, so setting false twice raises Disconnected once.
        /// </summary>
        internal bool IsConnected
        {
            get
            {
                return _bIsConnected;
            }
            private set
            {
                if (_bIsConnected != value)
                {
                    _bIsConnected = value;

                    OnIsConnectedChanged();
                }
            }
        }

        /// <summary>
        /// Raises the event that matches the new value of IsConnected, on the thread that set it.
        /// </summary>
        protected virtual void OnIsConnectedChanged()
        {
            if (IsConnected)
            {
                if (Connected != null)
                {
                    Connected(this, EventArgs.Empty);
                }
            }
            else
            {
                if (Disconnected != null)
                {
                    Disconnected(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Like the accessors below, this asks the current connector for a sub-connector on every
        /// call and returns null while no connector exists, so each caller must check for null.
        /// </summary>
        internal IUserConnector UserConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetUserConnector();
                }
                return null;
            }
        }

        internal IInstantMessagingConnector InstantMessagingConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetInstantMessagingConnector();
                }
                return null;
            }
        }

        internal IRulesConnector RulesConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetRulesConnector();
                }
                return null;
            }
        }

        internal IContactConnector ContactConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetContactConnector();
                }
                return null;
            }
        }

        internal ICallControlConnector CallControlConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetCallControlConnector();
                }
                return null;
            }
        }

        internal ITeamConnector TeamConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetTeamConnector();
                }
                return null;
            }
        }

        internal ITellMeWhenConnector TellMeWhenConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetTellMeWhenConnector();
                }
                return null;
            }
        }

        internal IVoicemailConnector VoicemailConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetVoicemailConnector();
                }
                return null;
            }
        }

        internal IJournalConnector JournalConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetJournalConnector();
                }
                return null;
            }
        }

        internal IGeneralInfoConnector GeneralInfoConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetGeneralInfoConnector();
                }
                return null;
            }
        }

        internal IClientConnector ClientConnector
        {
            get
            {
                if (_connector != null)
                {
                    return _connector.GetClientConnector();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the field as it is: null until Start has created the graph connector.
        /// </summary>
        public MSGraphConnector.MSGraphConnector MSGraphConnector
        {
            get
            {
                if (_mMSGraphConnector != null)
                {
                    return _mMSGraphConnector;
                }
                return null;
            }
        }

        public bool UsePresenceUnknown
        {
            get
            {
                return _bUsePresenceUnknown;
            }
        }

        public bool EnableSipUriDialing
        {
            get
            {
                return _bEnableSipUriDialing;
            }
        }

        public string ForwardOnBusy
        {
            get
            {
                return _sForwardOnBusy;
            }
        }

        public string ForwardAfterTime
        {
            get
            {
                return _sForwardAfterTime;
            }
        }

        public string ForwardUnconditionally
        {
            get
            {
                return _sForwardUnconditionally;
            }
        }

        /// <summary>
        /// NOTCONFIGURED unless one of the configuration passes supplied a code; the other _sCode
        /// properties follow the same rule.
        /// </summary>
        public string CodeTileBasedLayout
        {
            get
            {
                return _sCodeTileBasedLayout;
            }
        }

        public string CodeActiveSpeakerLayout
        {
            get
            {
                return _sCodeActiveSpeakerLayout;
            }
        }

        public string CodeSingleLayout
        {
            get
            {
                return _sCodeSingleLayout;
            }
        }

        public string CodePresentationLayout
        {
            get
            {
                return _sCodePresentationLayout;
            }
        }

        public string CodeSelfView
        {
            get
            {
                return _sCodeSelfView;
            }
        }

        public string CodeVideoRecording
        {
            get
            {
                return _sCodeVideoRecording;
            }
        }

        public string CodeVideoInfo
        {
            get
            {
                return _sCodeVideoInfo;
            }
        }

        public string HandyContacts
        {
            get
            {
                return _sHandyContacts;
            }
        }

        /// <summary>
        /// Title for the UI language that was active when the last title key was processed, or the
        /// default title when that language had none.
        /// </summary>
        public string HandyContactsTitle
        {
            get
            {
                return _sHandyContactsTitle;
            }
        }

        public bool EnableAlertCallToaster
        {
            get
            {
                return _bEnableAlertCallToaster;
            }
        }

        public bool EnableChatToaster
        {
            get
            {
                return _bEnableChatToaster;
            }
        }

        public bool EnableTeamToaster
        {
            get
            {
                return _bEnableTeamToaster;
            }
        }

        public bool EnableTeamInvitationToaster
        {
            get
            {
                return _bEnableTeamInvitationToaster;
            }
        }

        /// <summary>
        /// Reflects only the EnableKeyBoardNavigation registry value read in the constructor.
        /// </summary>
        public bool EnableAccessibility
        {
            get
            {
                return _bEnableAccessibility;
            }
        }

        public string PridaLorAppId
        {
            get
            {
                return _sPridaLorAppId;
            }
        }
        public string PridaLorTenantId
        {
            get
            {
                return _sPridaLorTenantId;
            }
        }

        public string OfficeIntegrationProcessLogin
        {
            get
            {
                return _sOfficeIntegrationProcessLogin;
            }
        }

        public string OfficeIntegrationLoginStatus
        {
            get
            {
                return _sOfficeIntegrationLoginStatus;
            }
        }

        public bool EnableHighContrast
        {
            get
            {
                return _bEnableHighContrast;
            }
        }

        public bool DisableEnterKey
        {
            get
            {
                return _bDisableEnterKey;
            }
        }

        /// <summary>
        /// Always above zero, since both passes ignore values of zero or less.
        /// </summary>
        public long ChatAttachmentPreviewMaxSize
        {
            get
            {
                return _iChatAttachmentPreviewMaxSize;
            }
        }

        public bool EnableWebRTCScreenSharing
        {
            get
            {
                return _bEnableWebRTCScreenSharing;
            }
        }

        public bool AllowScreenShareMail
        {
            get
            {
                return _bAllowScreenShareMail;
            }
        }

        public bool AllowStartScreenShareOnlyAsModerator
        {
            get
            {
                return _bAllowStartScreenShareOnlyAsModerator;
            }
        }

        public bool AllowStartVideoOnlyAsModerator
        {
            get
            {
                return _bAllowStartVideoOnlyAsModerator;
            }
        }

        public bool AllowHandoverWarning
        {
            get
            {
                return _bAllowHandoverWarning;
            }
        }

        public bool AllowPersonalvideolayout
        {
            get
            {
                return _bAllowPersonalvideolayout;
            }
        }

        public bool AllowConferenceRecording
        {
            get
            {
                return _bAllowConferenceRecording;
            }
        }

        public bool AllowConvertPBXConfToMSConf
        {
            get
            {
                return _bAllowConvertPBXConfToMSConf;
            }
        }

        public bool AllowResetPassword
        {
            get
            {
                return _bAllowResetPassword;
            }
        }

        public bool EnableForceVideo
        {
            get
            {
                return _bEnableForceVideo;
            }
        }


        public bool EnableWebCollabToaster
        {
            get
            {
                return _bEnableWebCollabToaster;
            }
        }

        public bool EnableTellMeWhenToaster
        {
            get
            {
                return _bEnableTellMeWhenToaster;
            }
        }

        public bool EnablePresenceRequestToaster
        {
            get
            {
                return _bEnablePresenceRequestToaster;
            }
        }

        public bool EnableVoiceMailToaster
        {
            get
            {
                return _bEnableVoiceMailToaster;
            }
        }

        public bool EnableGroupPickupToaster
        {
            get
            {
                return _bEnableGroupPickupToaster;
            }
        }

        public bool RecordInStereo
        {
            get
            {
                return _bRecordInStereo;
            }
        }

        public int TargetSampleRate
        {
            get
            {
                return _iTargetSampleRate;
            }
        }

        public bool ChatDeleteMessage
        {
            get
            {
                return _bChatDeleteMessage;
            }
        }

        public bool AllowChatView
        {
            get
            {
                return _bAllowChatView;
            }
        }

        public bool AllowAttachmentTabView
        {
            get
            {
                return _bAllowAttachmentTabView;
            }
        }

        /// <summary>
        /// True only when extended calling options are enabled and either the server default or the
        /// user's simultaneousring entry turns it on.
        /// </summary>
        public bool IsSimultaneousRingEnabled
        {
            get
            {
                return _bSimultaneousRing;
            }
        }

        /// <summary>
        /// Zero unless extended calling options are enabled and the server default or the user's
        /// entry supplies a value.
        /// </summary>
        public int PreferredWayOutgoingCall
        {
            get
            {
                return _iPreferredWayOutgoingCall;
            }
        }

        public bool ConferenceInviteHTMLMode
        {
            get
            {
                return _bConferenceInviteHTMLMode;
            }
        }

        public bool IsAutoAnswerConferenceCallEnabled
        {
            get
            {
                return _bAutoAnswerConferenceCall;
            }
        }

        public bool IsConferenceColoredAvatarEnabled
        {
            get
            {
                return _bConferenceColoredAvatar;
            }
        }

        public bool IsSurveyEnabled
        {
            get
            {
                return _bSurveyEnabled;
            }
        }

        /// <summary>
        /// Returns the cached user without contacting the server. It is null before the first
        /// login, and under SSO also between Reconnect clearing it and the next confirmed login.
        /// </summary>
        public User GetUser()
        {
            lock (_lock)
            {
                return _user;
            }
        }

        /// <summary>
        /// Returns the cached user or asks the server for it, but does not store the result;
        /// FinishLoginAndOpenWebSocket does that. On failure it decides whether the error means
        /// unauthorized, may begin closing the application on a 403, and under SSO may try stored
        /// credentials or a dialog before returning null.
        /// </summary>
        private User InternalGetUser()
        {
            lock (_lock)
            {
                if (_user != null)
                {
                    return _user;
                }

                // UserConnector is null when there is no connector, and the method then returns
                // null without an error.
                if (UserConnector != null)
                {
                    try
                    {
                        User user = UserConnector.GetUser();
                        // A successful fetch resets any earlier credential state, so a later
                        // failure can prompt again.
                        _dialogCredentialsStatus = UCCredentialsStatus.None;
                        return user;
                    }
                    catch (Exception e)
                    {
                        // Set when the failure should count as a rejected login, which is the only
                        // case in which the SSO fallback below can run.
                        bool unauthorized = false;

                        AuthorizationException authorizationException = e as AuthorizationException;
                        ForbiddenException forbiddenException = e as ForbiddenException;
                        // An AuthorizationException with an empty error code list counts as
                        // unauthorized. One with codes, or with a null list, falls through to the
                        // inner-exception search below.
                        if ((authorizationException != null) && (authorizationException.ErrorCodes != null) && (authorizationException.ErrorCodes.Count == 0))
                        {
                            Trace.TW("received an AuthorizationException, not looking for WebException error codes: " + authorizationException.ErrorCodes.Count);
                            unauthorized = true;
                        }
                        else if ((forbiddenException != null) && (forbiddenException.ErrorCodes != null) && (forbiddenException.ErrorCodes.Count == 0))
                        {
						    // A ForbiddenException without codes begins closing the application,
						    // unless the registry switch blocks that. In that case it is treated
						    // as unauthorized instead.
						    if (!BeginCloseApplication())
	                        {
	                            Trace.TW("received a forbiddenException, not looking for WebException error codes: " + forbiddenException.ErrorCodes.Count);
	                            unauthorized = true;
	                        }
						} 
                        else
                        {
                            if (Trace.Active)
                            {
                                Trace.TW("didn't receive an AuthorizationException, looking for WebException error codes");
                            }

                            // Walks the inner-exception chain for the first WebException that
                            // carries an HTTP 401 or 403 response. WebExceptions without an HTTP
                            // response or with another status are skipped, and the search goes on.
                            Exception innerException = e;
                            while (!unauthorized && innerException.InnerException != null)
                            {
                                innerException = innerException.InnerException;

                                var webEx = innerException as WebException;
                                if (webEx is null)
                                {
                                    continue; // is something other than webEx, check next inner exception
                                }

                                if (Siemens.Diagnostics.Trace.Active)
                                {
                                    Trace.TW("evaluating " + innerException.GetType() + ": " + innerException.Message);
                                }
                                    

                                var webExResponse = webEx.Response as HttpWebResponse;
                                // Because && binds tighter than ||, this skips when there is no
                                // HTTP response, or when the status is neither 401 nor 403.
                                if (webExResponse is null || webExResponse.StatusCode != HttpStatusCode.Unauthorized &&
                                    webExResponse.StatusCode != HttpStatusCode.Forbidden)
                                {
                                    if (Siemens.Diagnostics.Trace.Active)
                                    {
                                        Trace.TW("continuing to the next one");
                                    }
                                    continue;
                                }

                                if (Siemens.Diagnostics.Trace.Active)
                                {
                                    Trace.TW("WebException with status of unauthorized was located: " + innerException.GetType() + "||" + innerException.Message + "||" + webExResponse.StatusCode);
                                }

                                // 401 marks the failure as unauthorized directly. 403 does so only
                                // when BeginCloseApplication declines to close the application.
                                unauthorized = webExResponse.StatusCode == HttpStatusCode.Unauthorized;
                                if (webExResponse.StatusCode == HttpStatusCode.Forbidden)
                                {
	                                if (!BeginCloseApplication())
	                                {
	                                    unauthorized = true;
	                                }
								}
                                
                                Trace.TW("finished evaluating exceptions");
                                // Only the first matching WebException is evaluated.
                                break;
                            }
                            innerException = null;
                        }

                        
                        

                        if (Siemens.Diagnostics.Trace.Active)
                            {
                                Trace.TW("Unauthorized: " + unauthorized);
                                Trace.TW("SingleSign-On: " + _bSingleSignOn);
                                Trace.TW("ManualLoginAllowed: " + _logonParameters.AllowedToShowCredentialsDialog);
                                Trace.TW("CacheAllowed: " + _logonParameters.AllowedToSaveCredentials);
                                Trace.TW("CredentialsStatus: " + _dialogCredentialsStatus);
                            }

                            // The SSO fallback runs only after an unauthorized answer, while SSO
                            // is on and the logon parameters allow the dialog, and only if the
                            // status is None or WrongCredentials. Example: a cancelled dialog sets
                            // UserCancelled, so later 401 answers skip this block.
                            if (unauthorized &&
                                _bSingleSignOn &&
                                _logonParameters.AllowedToShowCredentialsDialog &&
                                ((_dialogCredentialsStatus == UCCredentialsStatus.None) ||
                                 (_dialogCredentialsStatus == UCCredentialsStatus.WrongCredentials)))
                            {
                                bool needDialog = true;
                                // Stored credentials are tried first when saving is allowed and
                                // both SymUserId and the encrypted password exist. Any exception
                                // from decrypting or testing them counts as failure.
                                if (_logonParameters.AllowedToSaveCredentials &&
                                    !String.IsNullOrEmpty(_logonParameters.Password) &&
                                    !String.IsNullOrEmpty(_logonParameters.SymUserId))
                                {
                                    try
                                    {
                                        string password = StringCipher.Decrypt(Convert.FromBase64(_logonParameters.Password));
                                        
                                        if (Siemens.Diagnostics.Trace.Active)
                                        {
                                                Siemens.Diagnostics.Trace.WriteLine("Username: " + _logonParameters.SymUserId, "SSOLOGIN");
                                        }

                                        _provider.TestUCCredentials(_logonParameters.SymUserId, password);
                                        // On success the stored pair becomes the manual
                                        // credentials, and the encrypted password is kept as it
                                        // is. This call still returns null; the next attempt, with
                                        // status ManualCredentials, makes LoginAndGetUser
                                        // authenticate by password.
                                        _dialogCredentialsStatus = UCCredentialsStatus.ManualCredentials;
                                        _dialogCredentialsUserId = _logonParameters.SymUserId;
                                        _dialogCredentialsPassword = _logonParameters.Password; // keep the encrypted one

                                        if (Siemens.Diagnostics.Trace.Active)
                                        {
                                            Siemens.Diagnostics.Trace.WriteLine("Found stored credentials, tried to use them: Success", "SSOLOGIN");
                                        }
                                        needDialog = false;
                                    }
                                    catch (Exception ex)
                                    {
                                        Failure.DoException(ex);
                                        if (Siemens.Diagnostics.Trace.Active)
                                        {
                                            Siemens.Diagnostics.Trace.WriteLine("Found stored credentials, tried to use them: Failed", "SSOLOGIN");
                                        }

                                        _logonParameters.SymUserId = _logonParameters.SymUserId;
                                        // Clearing the stored password keeps the next attempt from
                                        // testing the failing pair again and sends it straight to
                                        // the dialog.
                                        _logonParameters.Password = string.Empty;
                                    }
                                }

                                if (Siemens.Diagnostics.Trace.Active)
                                {
                                    Trace.TW("NeedDialog: " + needDialog);
                                }

                                if (needDialog)
                                {
                                    // A previous rejection is passed to the dialog as
                                    // wrongCredentials.
                                    bool wrongCredentials = (_dialogCredentialsStatus == UCCredentialsStatus.WrongCredentials);
                                    _dialogCredentialsDialog = new UCCredentialsDialog(wrongCredentials, false, true, _logonParameters, _bAllowResetPassword, _provider);
                                    
                                    // Suggests a login name, preferring the last typed id, then
                                    // the connector's id, then the stored SymUserId.
                                    if (!String.IsNullOrEmpty(_dialogCredentialsUserId))
                                    {
                                        _dialogCredentialsDialog.AddLoginSuggestion(_dialogCredentialsUserId);
                                        Trace.TW("adding login suggestion: " + _dialogCredentialsUserId);
                                    }
                                    else if (!String.IsNullOrEmpty(_connector.UserId))
                                    {
                                        _dialogCredentialsDialog.AddLoginSuggestion(_connector.UserId);
                                        Trace.TW("adding login suggestion: " + _connector.UserId);
                                    }
                                    else if (!String.IsNullOrEmpty(_logonParameters.SymUserId))
                                    {
                                        _dialogCredentialsDialog.AddLoginSuggestion(_logonParameters.SymUserId);
                                        Trace.TW("adding login suggestion: " + _logonParameters.SymUserId);
                                    }

                                    // One-shot five-minute timer: if the dialog is still open,
                                    // OnCredentialsDialogTimeout ends it with Retry. The timer
                                    // reaches the dialog through _dialogCredentialsDialog.
                                    System.Timers.Timer aTimer = new System.Timers.Timer();
                                    aTimer.Elapsed += OnCredentialsDialogTimeout;
                                    aTimer.Interval = 300000; //5 minutes
                                    aTimer.Enabled = true;
                                    aTimer.AutoReset = false;
                                    // Blocks this thread, which still holds _lock, until the user
                                    // answers or the timer closes the dialog.
                                    DialogResult res = _dialogCredentialsDialog.ShowDialog();
                                    if (res == DialogResult.OK)
                                    {
                                        // Accepted credentials replace SSO for the rest of the
                                        // session. The password is kept encrypted in memory,
                                        // written protected to the data file and optionally saved
                                        // through the provider, and then SSO is switched off
                                        // before logging in again.
                                        _dialogCredentialsStatus = UCCredentialsStatus.ManualCredentials;
                                        _dialogCredentialsUserId = _dialogCredentialsDialog.UserId;
                                        _dialogCredentialsPassword = Convert.ToBase64(StringCipher.Encrypt(_dialogCredentialsDialog.Password));
                                        
                                        Siemens.Diagnostics.Trace.WriteLine("Username: " + _dialogCredentialsUserId, "SSOLOGIN");


                                        // Overwrites any previous file. The first line is the user
                                        // id, and the second is Base64 of the password's UTF-8
                                        // bytes protected with DataProtectionScope.CurrentUser.
                                        TextWriter tw = new StreamWriter(Path.DataPath + "\\" + EXTENSIONS_DATA_FILE);
                                        tw.WriteLine(_dialogCredentialsDialog.UserId);
                                        tw.WriteLine(System.Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(_dialogCredentialsDialog.Password), null, DataProtectionScope.CurrentUser)));
                                        tw.Close();

                                        // Saving through the provider is tied to the provider's
                                        // connection settings, and the dialog's SaveCredentials
                                        // choice is passed along with the credentials.
                                        if (_provider.Parameters.Connection.AllowedToSaveCredentials)
                                        {
                                            _provider.UpdateUCCredentials(_dialogCredentialsUserId, _dialogCredentialsPassword, _dialogCredentialsDialog.SaveCredentials);
                                        }

                                        if (_bSingleSignOn)
                                        {
                                            Trace.TW("Internally disabling SSO because user credentials were provided.");
                                            _bSingleSignOn = false;
                                        }

                                        // With SSO now off and status ManualCredentials, this
                                        // nested call authenticates by password and enters this
                                        // method again under the same lock.
                                        return LoginAndGetUser();
                                    }
                                    else if (res == DialogResult.Retry)
                                    {
                                        // Retry comes from the timeout. The status is left as it
                                        // was, so the dialog may appear again after the next
                                        // unauthorized answer.
                                        DeleteExtensionsDataFile();
                                    }
                                    else
                                    {
                                        // Cancel records UserCancelled, which keeps this fallback
                                        // from ever showing the dialog again in this session.
                                        _dialogCredentialsStatus = UCCredentialsStatus.UserCancelled;
                                        DeleteExtensionsDataFile();
                                    }
                                    // The dialog is released, so a late timer tick finds no dialog
                                    // to close.
                                    _dialogCredentialsDialog = null;
                                }
                            }
                            
                            if (Siemens.Diagnostics.Trace.Active)
                            {
                                Trace.TW("Something unexpected happened");
                            }
                            // Every path that reaches this point reports the original exception
                            // and then returns null, including the successful stored-credential
                            // test.
                            Failure.DoException(e);
                        
                    }
                }
                return null;
            }
        }

        /*
         * This webclient version setting is temporarily.
         * Once the UC server's WebApi supports version control, 
         * we should use UC version to control some of AddIn functions rather than Web Client.
         */
        private void SetWebClientVersion()
        {
            // Reads the web client version and turns video activation support on for 10.3 and
            // later. Example: "V10.3-7" splits on dots and dashes into V10, 3 and 7, loses the V
            // and gives 10.3, which enables it; "9.8.1" disables it. A single part such as "10"
            // leaves the setting as it was.
            if (GeneralInfoConnector != null)
            {
                // This server call sits outside the try, so its exceptions reach the caller; only
                // parsing errors are reported and swallowed here.
                _webClientVersion = GeneralInfoConnector.GetGeneralInformation().Version;
                try
                {
                    if (!String.IsNullOrEmpty(_webClientVersion))
                    {
                        string[] webclientMainVersion = _webClientVersion.Split('.','-');
                        if (webclientMainVersion.Length > 1)
                        {
                            string prefix = webclientMainVersion[0];
                            if (prefix.StartsWith("V", StringComparison.OrdinalIgnoreCase))
                            {
                                prefix = prefix.Substring(1);
                            }
                            // int.Parse throws on anything that is not numeric after the optional
                            // V, and the catch below only reports that.
                            int majorVersion = int.Parse(prefix);
                            int minorVersion = int.Parse(webclientMainVersion[1]);
                            // 10.x with a minor version of 3 or more, or any major version above
                            // 10, qualifies: 11.0 qualifies, while 10.2 does not.
                            if ((majorVersion > 10 || (majorVersion == 10 && minorVersion >= 3)))
                            {
                                CommandsUtils.getInstance().EnableVideoActivationSupport(true);
                            }
                            else
                            {
                                CommandsUtils.getInstance().EnableVideoActivationSupport(false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Removes the credentials file, but only while SSO is on. A missing file is skipped, and
        /// I/O errors are reported and swallowed.
        /// </summary>
        private void DeleteExtensionsDataFile()
        {
            try
            {
                if (_bSingleSignOn)
                {
                    string filePath = Path.DataPath + "\\" + EXTENSIONS_DATA_FILE;
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
        }

        /// <summary>
        /// Returns the connector's snapshot of current calls, or null when there is no connector or
        /// the request throws.
        /// </summary>
        public global::net.pridalor.clientapi.ServletConnector.proto.CallInfo SnapshotCallInfo()
        {
            try
            {
                if (CallControlConnector != null)
                {
                    return CallControlConnector.SnapshotCallInfo();
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
            return null;
        }

        /// <summary>
        /// Runs the first connection. It registers the info item, hooks limited mode once, logs in
        /// through ConnectAndTestUser and creates the graph connector. IsConnected is set from the
        /// result, so a confirmed login raises Connected even before the web socket reports open.
        /// ConnectAndTestUser also returns true during shutdown.
        /// </summary>
        internal bool Start()
        {
            if (Trace.Active) Trace.TWE("Start");
            bool res = false;
            try
            {
                // The info item is added on every Start, before any check, so the status is
                // visible even when the parameters are invalid.
                _provider.AddInfoItem(m_infoitemServletConnectorService);

                // Returns false without touching IsConnected, because the early return skips the
                // assignment at the end.
                if (_logonParameters == null ||
                    string.IsNullOrEmpty(_sServerAddress))
                {
                    if (Trace.Active) Trace.TWL("Logon Parameters doesn't contain valid information.");
                    return res;
                }

                if (Trace.Active) Trace.TW("Creating IxdefenServletConnector - Server address: {0}, Encryption: {1}, SSO: {2}.", _sServerAddress, _encryptionType, _bSingleSignOn);

                // Subscribes only once, even though Start may run again later.
                if (_limitedModeService == null)
                {
                    _limitedModeService = PluginManager.GetService(typeof(ILimitedModeService)) as ILimitedModeService;
                    if (_limitedModeService != null)
                    {
                        _limitedModeService.LimitedModeChanged += LimitedModeService_LimitedModeChanged;
                    }
                }

                // On failure ConnectAndTestUser has already scheduled a reconnect itself, unless
                // credentials are flagged wrong.
                res = ConnectAndTestUser();

				// The graph connector is created after the login attempt whatever its result,
				// unless an exception skipped this line.
				if (_mMSGraphConnector == null)
                {
                    _mMSGraphConnector = new MSGraphConnector.MSGraphConnector();
                }
            }
            catch (IxdefenServletConnectorException e)
            {
                if (Trace.Active)
                {
                    Failure.DoException(e);
                }
                // Only connector exceptions schedule a reconnect here; other exceptions just make
                // Start return false.
                OnWebSocketError();
                res = false;
            }
            catch (Exception e)
            {
                if (Trace.Active)
                {
                    Failure.DoException(e);
                }
                res = false;
            }
            finally
            {
                if (Trace.Active) Trace.TWL("Start");
            }

            // Reached after the catch blocks as well, so an exception always leaves IsConnected
            // false.
            IsConnected = res;
            return res;
        }

        /// <summary>
        /// Logs in repeatedly until the same user id has been seen twice in a row, or once if it
        /// matches the id remembered from the last session. Example: remembered "u1" and the server
        /// returns "u1", so it is confirmed at once. Remembered "u1" but the server returns "u2":
        /// the mismatch is reported, then two more "u2" logins, 5 s apart, are needed. A null user
        /// ends the loop and, unless credentials are flagged wrong, schedules a reconnect.
        /// </summary>
        private bool ConnectAndTestUser()
        {
            if (Trace.Active) Trace.TWE("ConnectAndTestUser");
            bool result = false;
            User user = null;
            int count = 0;
            String userId = null;
            // Id confirmed in an earlier session. When present it already counts as one sighting,
            // so a matching first login is enough.
            string userIdFromConfig = _provider.Parameters.Connection.TestedUserId;
            // Clearing the cache makes InternalGetUser fetch a fresh user, and keeps the
            // configuration call below from reapplying the previous user's extended configuration.
            _user = null;
            _profiles = null;
            if (!String.IsNullOrEmpty(userIdFromConfig))
            {
                userId = userIdFromConfig;
                count++;
            }


            /*
             * retrieve configuration in GetIxdefenConfiguration to avoid dead lock issue between event and GetIxdefenConfiguration,
             * we should request config before user connector event registration.
             */
            RetrieveIxdefenConfiguration();

            while (true)
            {
                // Each pass drops the previous connector with its handlers and socket, so every
                // login attempt runs on a new connector, with the handlers attached again.
                if (_connector != null)
                {
                    UnregisterConnectorEvents();
                    UnregisterImAndWebConfEvents();

                    _connector.CloseWebSocket();
                    _connector = null;
                }

                // Checked after the old connector is closed, so a shutdown returns true without
                // building a new one. That lets callers such as Reconnect end their loops.
                if (Application.ShutingDown)
                {
                    if (Trace.Active) Trace.TWL("ConnectAndTestUser", "Shuting down");
                    return true;
                }

                RegisterConnectorEvents();

                // Under SSO this may block on a credentials dialog. A null result means the login
                // failed, was declined, or the application is shutting down.
                user = LoginAndGetUser();
                if (user != null)
                {
                    // First sighting without a remembered id: store it and log in once more to
                    // confirm.
                    if (String.IsNullOrEmpty(userId))
                    {
                        userId = user.UserId;
                        count++;
                    }
                    else
                    {
                        if (userId == user.UserId)
                        {
                            // count counts sightings of userId. From 1 on, a matching login
                            // confirms the user; from 0 it first counts up, so a user seen right
                            // after a mismatch needs one more login.
                            if (count >= 1)
                            {
                                break;
                            }
                            else
                            {
                                count++;
                            }
                        }
                        else
                        {
                            // After a mismatch, the remembered id came back; that counts as one
                            // more sighting of it.
                            if (userIdFromConfig == user.UserId)
                            {
                                userId = user.UserId;
                                count++;
                            }
                            else
                            {
                                // A different user than before is reported to the server at error
                                // level, and counting restarts with the new id.
                                string description = "User mismatch was detected. The previous userId was <" + userId + "> and now it is <" + user.UserId + ">.";
                                if (Trace.Active) Trace.TW("ConnectAndTestUser - " + description);
                                userId = user.UserId;
                                count = 0;
                                try
                                {
                                    _connector.GetClientConnector().Report(description, global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Level.Error);
                                }
                                catch (Exception e)
                                {
                                    Failure.DoException(e);
                                }
                            }
                        }
                    }
                    // Waits 5 seconds between confirming logins; the break above skips the wait.
                    Thread.Sleep(5000);
                }
				else
                {
                    if (Trace.Active) Trace.TW("ConnectAndTestUser - LoginAndGetUser returned null");
                    break;
                }
            }

            if (user != null)
            {
                if (Trace.Active) Trace.TW("ConnectAndTestUser - Login" + (_bSingleSignOn ? " SSO " : " ") + "successfully performed.");

                // The socket and configuration are handled only after the user is confirmed. The
                // confirmed id is then stored as TestedUserId for the next session's first check.
                FinishLoginAndOpenWebSocket(user);

                _provider.Parameters.Connection.TestedUserId = user.UserId;
                // A confirmed login resets the info item that earlier failures may have switched
                // to Error.
                m_infoitemServletConnectorService.ChangeTo(ComponentStates.Ok);
                result = true;
            }
            else
            {
                if (!_bUserIdOrPasswordWrong)
                {
                    // Error handling
                    OnWebSocketError();
                }
            }
            if (Trace.Active) Trace.TWL("ConnectAndTestUser", result);

            return result;
        }

        private delegate void ShowMSGraphTestDelegate(MSGraphTest test);

        

        /// <summary>
        /// Shows the dialog on the main form's thread, re-invoking itself there through Invoke when
        /// called from another thread.
        /// </summary>
        private void ShowMSGraphTest(MSGraphTest test)
        {
            if (WindowManager.MainForm.InvokeRequired)
            {
                WindowManager.MainForm.Invoke(new ShowMSGraphTestDelegate(ShowMSGraphTest), test);
            }
            else
                test.ShowDialog();
        }

        /// <summary>
        /// Entering limited mode forces a reconnect unless credentials are flagged wrong; leaving
        /// limited mode does nothing here.
        /// </summary>
        private void LimitedModeService_LimitedModeChanged(object sender, EventArgs e)
        {
            if (Trace.Active) Trace.TWE("LimitedModeService_LimitedModeChanged");
            if (_limitedModeService.LimitedMode && !_bUserIdOrPasswordWrong)
            {
                // Error handling
                OnWebSocketError();
            }
            if (Trace.Active) Trace.TWL("LimitedModeService_LimitedModeChanged");
        }

        /// <summary>
        /// Schedules Reconnect after 5 s, or after 15 s while the provider is suspended. A
        /// reconnect that is still waiting or running is left alone, so repeated errors do not pile
        /// up threads.
        /// </summary>
        private void StartReconnectDelayThread()
        {
            if (Trace.Active) Trace.TWE("StartReconnectDelayThread");

            int delayTime = _provider.IsSuspended ? 15000 : 5000;
            if (_ReconnectDelayThread == null || _ReconnectDelayThread.State == DelayThread.DelayThreadState.Abandoned || _ReconnectDelayThread.State == DelayThread.DelayThreadState.Succeeded)
            {
                _ReconnectDelayThread = new DelayThread("ServletConnectorReconnectDelayThread", delayTime, ThreadPriority.BelowNormal, new MethodDelegate(Reconnect), null);

                // IsConnected goes false, raising Disconnected, only when a new reconnect thread
                // is created.
                IsConnected = false;

                _ReconnectDelayThread.Start();
            }

            if (Trace.Active) Trace.TWL("StartReconnectDelayThread");
        }

        /// <summary>
        /// Hands the connector's cookies to CredentialsService as "key:value;" pairs, skipping
        /// pairs whose value has already appeared. Example: A=1, B=2 and C=1 give "A:1;B:2;". Does
        /// nothing when the service is not available.
        /// </summary>
        private void SetCookies()
        {
            if (Trace.Active) Trace.TWE("SetCookies");

            CredentialsService.CredentialsService credService = PluginManager.GetService(typeof(CredentialsService.CredentialsService)) as CredentialsService.CredentialsService;
            if (credService != null)
            {
                System.Collections.Generic.List<KeyValuePair<string, string>> origCookies = _connector.GetIxdefenServletCookies();
                System.Collections.Generic.List<string> check = new System.Collections.Generic.List<string>();
                string cookies = string.Empty;
                foreach (KeyValuePair<string, string> pair in origCookies)
                {
                    if (!check.Contains(pair.Value))
                    {
                        check.Add(pair.Value);
                        cookies += pair.Key + ":" + pair.Value + ";";
                    }
                }

                if (Trace.Active) Trace.TW("Cookies: " + check.Count);
                credService.SetCookies(cookies);
            }

            if (Trace.Active) Trace.TWL("SetCookies");
        }


        /// <summary>
        /// Adds the chat and web conference handlers once for each connector, when the application
        /// flag checked first allows it. Chat needs the CircuitIntegration registry value 0 and a
        /// profile containing PERM-INSTANT_MESSAGING. Web conferences need a profile containing
        /// PERM-WEB_CONFERENCE. This relies on _profiles, so it must run after
        /// FinishLoginAndOpenWebSocket has stored them.
        /// </summary>
        private void RegisterImAndWebConfEvents()
        {
            if (!_bRegisteredImAndWebConfEvents && !Application.UseLyncForChat)
            {
                if (Trace.Active) Trace.TW("RegisterImAndWebConfEvents - Registering events");

                if (_connector != null)
                {
                    if (Registry.ReadInt32("CircuitIntegration", 0) == 0 && FindUserProfile(INSTANT_MESSAGING))
                    {
                        _connector.InstantMessagingEventHandler += IxdefenServletConnector_InstantMessagingEventHandler;
                    }

                    if (FindUserProfile(WEB_CONFERENCE))
                    {
                        _connector.WebConferenceInfoEventHandler += IxdefenServletConnector_WebConferenceInfoEventHandler;
                    }
                }
                // Set even when no handler was added, so a second call for the same connector does
                // nothing.
                _bRegisteredImAndWebConfEvents = true;
            }
        }

        /// <summary>
        /// Removes both handlers when registration has run, and clears the flag so the next
        /// connector registers again.
        /// </summary>
        private void UnregisterImAndWebConfEvents()
        {
            if (_bRegisteredImAndWebConfEvents)
            {
                if (Trace.Active) Trace.TW("UnregisterImAndWebConfEvents - Unregistering events");
                if (_connector != null)
                {
                    _connector.InstantMessagingEventHandler -= IxdefenServletConnector_InstantMessagingEventHandler;
                    _connector.WebConferenceInfoEventHandler -= IxdefenServletConnector_WebConferenceInfoEventHandler;
                }
                _bRegisteredImAndWebConfEvents = false;
            }
        }

        /// <summary>
        /// Applies the server-wide configuration entries to the settings fields, derives the
        /// simultaneous ring and preferred call values, and then applies the cached user's extended
        /// configuration on top, so per-user values win for keys both passes know. Unknown keys are
        /// ignored. A value that System.Convert cannot convert throws; the remaining entries and
        /// steps are skipped, and earlier assignments stay in place.
        /// </summary>
        private void RetrieveIxdefenConfiguration()
        {
            if (Trace.Active) Trace.TWE("RetrieveIxdefenConfiguration");
            try
            {
                // Without a connector, ClientConnector is null and only the user pass at the end
                // can run.
                IClientConnector clientConnector = ClientConnector;
                if (clientConnector != null)
                {
                    ConfigurationData configuration = clientConnector.GetConfiguration();
                    // When the entry list is missing or empty, the derived values below are not
                    // recomputed either.
                    if (configuration != null && configuration.ConfigEntries != null && configuration.ConfigEntries.Length > 0)
                    {
                        // The trace buffer exists only while tracing is active, and each entry is
                        // added to it for one summary line.
                        StringBuilder sb = null;
                        if (Trace.Active)
                        {
                            sb = new StringBuilder();
                        }
                        foreach (ConfigurationData.ConfigEntry configEntry in configuration.ConfigEntries)
                        {
                            if (Trace.Active)
                            {
                                sb.Append("Key: ");
                                sb.Append(configEntry.Key);
                                sb.Append(", Value: ");
                                sb.Append(configEntry.Value);
                                sb.Append("\n");
                            }

                            // Keys are compared in lower case. All key constants are
                            // lower case, so they match the lowered key.
                            String key = configEntry.Key.ToLower();
                            switch (key)
                            {
                                case DISPLAY_NAME_ORDER:
                                    // A true value selects first-last order. The per-user
                                    // displayname key sets the same setting from a text value
                                    // instead of a boolean.
                                    if (System.Convert.ToBoolean(configEntry.Value))
                                    {
                                        ContactManager.DisplayNameOrderSetting = ContactManager.DisplayNameOrder.FirstLast;
                                    }
                                    else
                                    {
                                        ContactManager.DisplayNameOrderSetting = ContactManager.DisplayNameOrder.LastFirst;
                                    }
                                    break;

                                case TEAM_SHALL_TAKE_MY_CALLS_DEFAULT:
                                    ContactManager.TeamShallTakeMyCallsDefault = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case USE_PRESENCE_UNKNOWN:
                                    _bUsePresenceUnknown = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case ENABLE_SIP_URI_DIALING:
                                    _bEnableSipUriDialing = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case NOTIFICATION_CALL:
                                    _bEnableAlertCallToaster = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case NOTIFICATION_CHAT:
                                    _bEnableChatToaster = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                // Group pickup toasters always follow the team call switch.
                                case NOTIFICATION_TEAMCALL:
                                    _bEnableTeamToaster = System.Convert.ToBoolean(configEntry.Value);
                                    _bEnableGroupPickupToaster = _bEnableTeamToaster;
                                    break;

                                case NOTIFICATION_TEAMPROMPT:
                                    _bEnableTeamInvitationToaster = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case NOTIFICATION_TMW:
                                    _bEnableTellMeWhenToaster = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case NOTIFICATION_WEBCOLLAB:
                                    _bEnableWebCollabToaster = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case NOTIFICATION_PRESENCEPROMPT:
                                    _bEnablePresenceRequestToaster = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case NOTIFICATION_VOICEMAIL:
                                    _bEnableVoiceMailToaster = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                // Ignored on purpose here, as in the extended pass; keyboard
                                // navigation stays as the registry set it.
                                case ENABLE_ACCESSIBILITY:
                                    break;

                                // Stored as received, like the tenant and office integration
                                // values below.
                                case PRIDALOR_APPID:
                                    _sPridaLorAppId = configEntry.Value;
                                    break;

                                case PRIDALOR_TENANTID:
                                    _sPridaLorTenantId = configEntry.Value;
                                    break;

                                case OFFICEINTEGRATION_PROCESSLOGIN:
                                    _sOfficeIntegrationProcessLogin = configEntry.Value;
                                    break;

                                case OFFICEINTEGRATION_LOGINSTATUS:
                                    _sOfficeIntegrationLoginStatus = configEntry.Value;
                                    break;

                                case ENABLE_HIGHCONTRAST:
                                    _bEnableHighContrast = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case DISABLE_ENTER_KEY:
                                    _bDisableEnterKey = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                // Values of zero or less are ignored: 0 keeps 1048576, while
                                // 2097152 replaces it.
                                case CHAT_ATTACHMENT_PREVIEW_MAX_SIZE:
                                    long tempConf = System.Convert.ToInt64(configEntry.Value);
                                    if(tempConf > 0)
                                        _iChatAttachmentPreviewMaxSize = tempConf;
                                    break;

                                case WEBRTC_ENABLESCREENSHARING:
                                    _bEnableWebRTCScreenSharing = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case WEBRTC_ALLOWSCREENSHAREMAIL:
                                    _bAllowScreenShareMail = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case WEBRTC_ALLOWSTARTSCREENSHAREONLYASMODERATOR:
                                    _bAllowStartScreenShareOnlyAsModerator = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case WEBRTC_ALLOWSTARTVIDEOONLYASMODERATOR:
                                    _bAllowStartVideoOnlyAsModerator = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case HANDOVERWARNING:
                                    _bAllowHandoverWarning = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case PERSONALVIDEOLAYOUT:
                                    _bAllowPersonalvideolayout = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case ALLOWCONFERENCERECORDING:
                                    _bAllowConferenceRecording = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case ALLOWCONVERTPBXCONFTOMSCONF:
                                    _bAllowConvertPBXConfToMSConf = System.Convert.ToBoolean(configEntry.Value);
                                    break;

								case ALLOW_RESET_PASSWORD:
									_bAllowResetPassword = System.Convert.ToBoolean(configEntry.Value);
									break;

                                case CHAT_DELETEMESSAGE:
                                    _bChatDeleteMessage = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case CHAT_ALLOWCHATVIEW:
                                    _bAllowChatView = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case CHAT_ALLOW_ATTACHMENT_TAB_VIEW:
                                    _bAllowAttachmentTabView = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case FORCE_VIDEO:
                                    _bEnableForceVideo = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case RECORD_IN_STEREO:
                                    _bRecordInStereo = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case TARGET_SAMPLE_RATE:
                                    // Throws for text that is not a 32-bit integer, which ends the
                                    // pass as described above.
                                    _iTargetSampleRate = System.Convert.ToInt32(configEntry.Value);
                                    break;


                                // The layout and video codes are taken as they are; a missing key
                                // leaves NOTCONFIGURED.
                                case TILE_BASED_LAYOUT:
                                    _sCodeTileBasedLayout = configEntry.Value;
                                    break;

                                case ACTIVE_SPEAKER_LAYOUT:
                                    _sCodeActiveSpeakerLayout = configEntry.Value;
                                    break;

                                case SINGLE_LAYOUT:
                                    _sCodeSingleLayout = configEntry.Value;
                                    break;

                                case PRESENTATION_LAYOUT:
                                    _sCodePresentationLayout = configEntry.Value;
                                    break;

                                case SELF_VIEW:
                                    _sCodeSelfView = configEntry.Value;
                                    break;

                                case VIDEO_RECORDING:
                                    _sCodeVideoRecording = configEntry.Value;
                                    break;

                                case VIDEO_INFO:
                                    _sCodeVideoInfo = configEntry.Value;
                                    break;

                                case HANDY_CONTACTS:
                                    _sHandyContacts = configEntry.Value;
                                    break;

                                // Every title key goes to SetHandyContactsTitle, which recomputes
                                // the active title after each one, so the order of entries does
                                // not matter.
                                case HANDY_CONTACTS_TITLE_DEFAULT:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_EN:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_EN_GB:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_DE:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_FR:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_ES:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_IT:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_PT:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_PT_BR:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_RU:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_ZH:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                case HANDY_CONTACTS_TITLE_CS:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;

                                case HANDY_CONTACTS_NL_BE:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                    
                                case HANDY_CONTACTS_TITLE_CA:
                                    SetHandyContactsTitle(key, configEntry.Value);
                                    break;
                                    
                                // Needed by the derived values after the loop and by the per-user
                                // overrides in ProcessExtendedConfiguration.
                                case ENABLE_EXTENDED_OPTIONS_TO_MAKE_AND_RECEIVE_CALLS:
                                    _bEnableExtendedOptionsToMakeAndReceiveCalls = System.Convert.ToBoolean(configEntry.Value);
                                    break;
                                    
                                case DEFAULT_SIMULTANEOUS_RINGING_OPTION:
                                    _bDefaultSimultaneousRingingOption = System.Convert.ToBoolean(configEntry.Value);
                                    break;
                                    
                                case DEFAULT_PREFERRED_WAY_OUTGOING_CALL:
                                    _iDefaultPreferredWayOutgoingCall = System.Convert.ToInt32(configEntry.Value);
                                    break;

                                case CONFERENCE_INVITEHTMLMODE:
                                    _bConferenceInviteHTMLMode = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case AUTO_ANSWER_CONFERENCE_CALL:
                                    _bAutoAnswerConferenceCall = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case CONFERENCE_COLOREDAVATAR:
                                    _bConferenceColoredAvatar = System.Convert.ToBoolean(configEntry.Value);
                                    break;

                                case SURVEY_ENABLED:
                                    _bSurveyEnabled = System.Convert.ToBoolean(configEntry.Value);
                                    break;
                                
                            }
                        }

                        // Derived after the loop so entry order does not matter: simultaneous ring
                        // is on only when both extended options and the default are true. For
                        // example, true and false give false.
                        _bSimultaneousRing = _bEnableExtendedOptionsToMakeAndReceiveCalls && _bDefaultSimultaneousRingingOption;
                        
                        // The server default for outgoing calls takes effect only with extended
                        // options; otherwise the effective value keeps what it already held.
                        if (_bEnableExtendedOptionsToMakeAndReceiveCalls)
                        {
                            _iPreferredWayOutgoingCall = _iDefaultPreferredWayOutgoingCall;
                        }

                        if (Trace.Active) Trace.TW("Available ConfigurationData:\n" + sb.ToString());
                    }
                }

                // The cached user is null during the early call in ConnectAndTestUser and set
                // during the call from FinishLoginAndOpenWebSocket, so only the latter applies
                // extended configuration.
                User user = GetUser();
                if (user != null)
                {
                    ProcessExtendedConfiguration(user.ExtendedConfig);
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }

            if (Trace.Active) Trace.TWL("RetrieveIxdefenConfiguration");
        }
        /// <summary>
        /// Stores a title under its language key, then recomputes the active title for Lng.LngId.
        /// It falls back to the default title when that language has no text. Example: with LngId
        /// "D" and only the default set, the default is used; once the de title arrives, it takes
        /// over.
        /// </summary>
        private void SetHandyContactsTitle(String language, String titleName)
        {
            switch (language)
            {
                case HANDY_CONTACTS_TITLE_DEFAULT:
                    _sHandyContactsTitleDefault = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_EN:
                    _sHandyContactsTitleEN = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_EN_GB:
                    _sHandyContactsTitleEN_GB = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_DE:
                    _sHandyContactsTitleDE = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_FR:
                    _sHandyContactsTitleFR = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_ES:
                    _sHandyContactsTitleES = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_IT:
                    _sHandyContactsTitleIT = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_PT:
                    _sHandyContactsTitlePT = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_PT_BR:
                    _sHandyContactsTitlePT_BR = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_RU:
                    _sHandyContactsTitleRU = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_ZH:
                    _sHandyContactsTitleZH = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_CS:
                    _sHandyContactsTitleCS = titleName;
                    break;
                case HANDY_CONTACTS_NL_BE:
                    _sHandyContactsTitleNL_BE = titleName;
                    break;
                case HANDY_CONTACTS_TITLE_CA:
                    _sHandyContactsTitleCA = titleName;
                    break;
            }
            // Recomputes from all stored fields, not just the one written above.
            SetHandyContactsTitle();      
            // This fallback exists only in this overload, so calling the other overload alone can
            // leave the title empty.
            if (String.IsNullOrEmpty(_sHandyContactsTitle))
            {
                _sHandyContactsTitle = _sHandyContactsTitleDefault;
            }
        }

        /// <summary>
        /// Maps the UI language id to its stored title. For example, "D" selects the German field,
        /// "BR" the Brazilian Portuguese one and "CH" the Chinese one; ids not listed use the
        /// default title.
        /// </summary>
        private void SetHandyContactsTitle()
        {
            switch (Siemens.Runtime.Lng.LngId)
            {
                case "EN":
                    _sHandyContactsTitle = _sHandyContactsTitleEN;
                    break;
                case "D":
                    _sHandyContactsTitle = _sHandyContactsTitleDE;
                    break;
                case "F":
                    _sHandyContactsTitle = _sHandyContactsTitleFR;
                    break;
                case "E":
                    _sHandyContactsTitle = _sHandyContactsTitleES;
                    break;
                case "I":
                    _sHandyContactsTitle = _sHandyContactsTitleIT;
                    break;
                case "P":
                    _sHandyContactsTitle = _sHandyContactsTitlePT;
                    break;
                case "BR":
                    _sHandyContactsTitle = _sHandyContactsTitlePT_BR;
                    break;
                case "NL":
                    _sHandyContactsTitle = _sHandyContactsTitleNL_BE;
                    break;
                case "RU":
                    _sHandyContactsTitle = _sHandyContactsTitleRU;
                    break;
                case "CH":
                    _sHandyContactsTitle = _sHandyContactsTitleZH;
                    break;
                case "CS":
                    _sHandyContactsTitle = _sHandyContactsTitleCS;
                    break;
                case "CA":
                    _sHandyContactsTitle = _sHandyContactsTitleCA;
                    break;
                default:
                    _sHandyContactsTitle = _sHandyContactsTitleDefault;
                    break;
            }
        }
        
        /// <summary>
        /// Applies per-user extended configuration, from the logged-in user or from a
        /// SynchronizeClients event, with keys lower-cased first. It shares most keys with the
        /// server pass and adds display name and sort order as text, call forwarding, and the
        /// simultaneous ring and preferred call overrides. A conversion error skips the remaining
        /// entries and is reported.
        /// </summary>
        private void ProcessExtendedConfiguration(ExtendedConfiguration extendedConfiguration)
        {
            if (Trace.Active) Trace.TWE("ProcessExtendedConfiguration");
            try
            {
                // A null or empty configuration changes nothing.
                if (extendedConfiguration != null && extendedConfiguration.ConfigEntries != null && extendedConfiguration.ConfigEntries.Length > 0)
                {
                    StringBuilder sb = null;
                    if (Trace.Active)
                    {
                        sb = new StringBuilder();
                    }
                    foreach (ExtendedConfiguration.ConfigEntry configEntry in extendedConfiguration.ConfigEntries)
                    {
                        if (Trace.Active)
                        {
                            sb.Append("Key: ");
                            sb.Append(configEntry.Key);
                            sb.Append(", Value: ");
                            sb.Append(configEntry.Value);
                            sb.Append("\n");
                        }

                        String key = configEntry.Key.ToLower();
                        switch (key)
                        {
                            case DISPLAY_NAME:
                                // The value is lower-cased and compared with firstlast; any other
                                // text gives last-first order.
                                if (configEntry.Value.ToLower() == FIRST_LAST)
                                {
                                    ContactManager.DisplayNameOrderSetting = ContactManager.DisplayNameOrder.FirstLast;
                                }
                                else
                                {
                                    ContactManager.DisplayNameOrderSetting = ContactManager.DisplayNameOrder.LastFirst;
                                }
                                break;

                            case SORT_BY_DISPLAY_NAME:
                                // firstname sorts by first name, and any other text sorts by last
                                // name.
                                if (configEntry.Value.ToLower() == FIRST_NAME)
                                {
                                    ContactManager.SortOrderSetting = ContactManager.SortOrder.FirstName;
                                }
                                else
                                {
                                    ContactManager.SortOrderSetting = ContactManager.SortOrder.LastName;
                                }
                                break;

                            case USE_PRESENCE_UNKNOWN:
                                _bUsePresenceUnknown = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case ENABLE_SIP_URI_DIALING:
                                _bEnableSipUriDialing = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case CALL_FORWARDING_FORWARDONBUSY:
                                _sForwardOnBusy = configEntry.Value;
                                break;

                            case CALL_FORWARDING_FORWARDAFTERTIME:
                                _sForwardAfterTime = configEntry.Value;
                                break;

                            case CALL_FORWARDING_FORWARDUNCONDITIONALLY:
                                _sForwardUnconditionally = configEntry.Value;
                                break;

                            case TILE_BASED_LAYOUT:
                                _sCodeTileBasedLayout = configEntry.Value;
                                break;

                            case ACTIVE_SPEAKER_LAYOUT:
                                _sCodeActiveSpeakerLayout = configEntry.Value;
                                break;

                            case SINGLE_LAYOUT:
                                _sCodeSingleLayout = configEntry.Value;
                                break;

                            case PRESENTATION_LAYOUT:
                                _sCodePresentationLayout = configEntry.Value;
                                break;

                            case SELF_VIEW:
                                _sCodeSelfView = configEntry.Value;
                                break;

                            case VIDEO_RECORDING:
                                _sCodeVideoRecording = configEntry.Value;
                                break;

                            case VIDEO_INFO:
                                _sCodeVideoInfo = configEntry.Value;
                                break;

                            case HANDY_CONTACTS:
                                _sHandyContacts = configEntry.Value;
                                break;

                            case NOTIFICATIONS_CALL:
                                _bEnableAlertCallToaster = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case NOTIFICATIONS_CHAT:
                                _bEnableChatToaster = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case NOTIFICATIONS_TEAMCALL:
                                _bEnableTeamToaster = System.Convert.ToBoolean(configEntry.Value);
                                _bEnableGroupPickupToaster = _bEnableTeamToaster;
                                break;

                            case NOTIFICATIONS_TEAMPROMPT:
                                _bEnableTeamInvitationToaster = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case ENABLE_ACCESSIBILITY:
                                break;

                            case PRIDALOR_APPID:
                                _sPridaLorAppId = configEntry.Value;
                                break;

                            case PRIDALOR_TENANTID:
                                _sPridaLorTenantId = configEntry.Value;
                                break;

                            case OFFICEINTEGRATION_PROCESSLOGIN:
                                _sOfficeIntegrationProcessLogin = configEntry.Value;
                                break;

                            case OFFICEINTEGRATION_LOGINSTATUS:
                                _sOfficeIntegrationLoginStatus = configEntry.Value;
                                break;

                            case ENABLE_HIGHCONTRAST:
                                _bEnableHighContrast = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case DISABLE_ENTER_KEY:
                                _bDisableEnterKey = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            // Same rule as in the server pass: only values above zero replace the
                            // current size.
                            case CHAT_ATTACHMENT_PREVIEW_MAX_SIZE:
                                long tempUC = System.Convert.ToInt64(configEntry.Value);
                                if(tempUC > 0) 
                                    _iChatAttachmentPreviewMaxSize = tempUC;
                                break;

                            case WEBRTC_ENABLESCREENSHARING:
                                _bEnableWebRTCScreenSharing = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case WEBRTC_ALLOWSCREENSHAREMAIL:
                                _bAllowScreenShareMail = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case WEBRTC_ALLOWSTARTSCREENSHAREONLYASMODERATOR:
                                _bAllowStartScreenShareOnlyAsModerator = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case WEBRTC_ALLOWSTARTVIDEOONLYASMODERATOR:
                                _bAllowStartVideoOnlyAsModerator = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case ALLOWCONFERENCERECORDING:
                                _bAllowConferenceRecording = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case ALLOWCONVERTPBXCONFTOMSCONF:
                                _bAllowConvertPBXConfToMSConf = System.Convert.ToBoolean(configEntry.Value);
                                break;

							case ALLOW_RESET_PASSWORD:
								_bAllowResetPassword = System.Convert.ToBoolean(configEntry.Value);
								break;

                            case HANDOVERWARNING:
                                _bAllowHandoverWarning = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case PERSONALVIDEOLAYOUT:
                                _bAllowPersonalvideolayout = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case CHAT_DELETEMESSAGE:
                                _bChatDeleteMessage = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case CHAT_ALLOWCHATVIEW:
                                _bAllowChatView = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case CHAT_ALLOW_ATTACHMENT_TAB_VIEW:
                                _bAllowAttachmentTabView = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case FORCE_VIDEO:
                                _bEnableForceVideo = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case NOTIFICATIONS_TMW:
                                _bEnableTellMeWhenToaster = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case NOTIFICATIONS_WEBCOLLAB:
                                _bEnableWebCollabToaster = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case NOTIFICATIONS_PRESENCEPROMPT:
                                _bEnablePresenceRequestToaster = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case NOTIFICATIONS_VOICEMAIL:
                                _bEnableVoiceMailToaster = System.Convert.ToBoolean(configEntry.Value);
                                break;
                                
                            // The user setting counts only while extended options are enabled from
                            // the server pass; otherwise simultaneous ring is forced to false.
                            case SIMULTANEOUS_RING:
                                _bSimultaneousRing = _bEnableExtendedOptionsToMakeAndReceiveCalls && System.Convert.ToBoolean(configEntry.Value);
                                break;
                                
                            // Ignored, not reset, while extended options are off.
                            case PREFERRED_WAY_OUTGOING_CALL:
                                if (_bEnableExtendedOptionsToMakeAndReceiveCalls)
                                {
                                    _iPreferredWayOutgoingCall = System.Convert.ToInt32(configEntry.Value);
                                }
                                break;

                            case CONFERENCE_COLOREDAVATAR:
                                _bConferenceColoredAvatar = System.Convert.ToBoolean(configEntry.Value);
                                break;

                            case SURVEY_ENABLED:
                                _bSurveyEnabled = System.Convert.ToBoolean(configEntry.Value);
                                break;

                        }
                    }

                    // Summarizes every entry seen, in one trace line.
                    if (Trace.Active) Trace.TW("Available ExtendedConfiguration:\n" + sb.ToString());
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }

            if (Trace.Active) Trace.TWL("ProcessExtendedConfiguration");
        }

        /// <summary>
        /// Only traces the type and text of a generic user message; nothing else acts on it here.
        /// </summary>
        private void ProcessUserGenericMessage(GenericMessage genericMessage)
        {
            if (Trace.Active) Trace.TWE("ProcessUserGenericMessage");
            try
            {
                if ((genericMessage != null) && (genericMessage.Type != null) && (genericMessage.Message != null))
                {
                    if (Trace.Active) Trace.TW("UserGenericMessage type:" + genericMessage.Type + " message: " + genericMessage.Message);
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }

            if (Trace.Active) Trace.TWL("ProcessUserGenericMessage");
        }

        private delegate void CloseApplicationDelegate();

        /// <summary>
        /// Closes the main form on its own thread, re-invoking itself through Invoke when called
        /// from the timer's thread.
        /// </summary>
        private void CloseApplication()
        {
            if (WindowManager.MainForm.InvokeRequired)
            {
                WindowManager.MainForm.Invoke(new CloseApplicationDelegate(CloseApplication));
            }
            else
                WindowManager.MainForm.Close();
        }

		/// <summary>
		/// Begins shutting the application down after an HTTP 403. It returns false when the
		/// registry value DoNotShutdownOnUCError403 is 1, and callers then treat the 403 as
		/// unauthorized. Otherwise it clears both auto-start flags, saves the configuration and
		/// starts a timer that closes the main form after one minute, then returns true.
		/// </summary>
		private bool BeginCloseApplication()
        {
			int iDoNotShutdown = Registry.ReadInt32("DoNotShutdownOnUCError403", 0);
			if (iDoNotShutdown == 1)
		        return false;
			
	        Siemens.OptiClient.OptiClient.AutoStartOutlookRunning = false;
	        Siemens.OptiClient.OptiClient.AutoStartWithOutlook = false;
	        // Saving right after clearing the auto-start flags writes them before the form closes.
	        _provider.SaveConfig();
	
	        // The timer's Elapsed handler calls CloseApplication, which moves the close to the
	        // main form's thread.
	        System.Timers.Timer aTimer = new System.Timers.Timer();
	        aTimer.Elapsed += OnCloseApplicationTimeout;
	        aTimer.Interval = 60000;    //1 minutes
	        aTimer.Start();
	        return true;
		}

		    /// <summary>
		    /// Authenticates the current connector and returns the user. The path depends on state:
		    /// a startup cookie first, then SSO, then a credentials dialog, otherwise a password
		    /// login with typed or stored credentials. It returns null when shutting down, without
		    /// a connector or logon parameters, when the dialog is declined, and after any failure.
		    /// Failures update the info item and _dialogCredentialsStatus so the next attempt takes
		    /// the right path.
		    /// </summary>
		    private User LoginAndGetUser()
        {
            if (Trace.Active) Trace.TWE("LoginAndGetUser");
            if (Application.ShutingDown)
            {
                if (Trace.Active) Trace.TWL("LoginAndGetUser", "Shuting down");
                return null;
            }

            try
            {
                if (_connector != null && _logonParameters != null)
                {
                    // Do we have a cookie and need to provide it to the connector?
                    if (!String.IsNullOrEmpty(StartupParameter.UcCookie))
                    {
                        // The cookie must look like "name:value" with a non-empty name. Only the
                        // first colon splits it, so "S:a:b" gives the name S and the value a:b. A
                        // cookie without a usable colon falls through to the normal login.
                        string cookieContent = StartupParameter.UcCookie;
                        int index = cookieContent.IndexOf(':');
                        if (index > 0)
                        {
                            string key = cookieContent.Substring(0, index);
                            string value = cookieContent.Substring(index + 1);
                            _connector.AddIxdefenServletCookie(key, value);

                            if (Trace.Active) 
                                Trace.TW("GetUser: first request user for login via UC cookie");
                            return InternalGetUser();
                        }
                    }

                    // check if credentials dialog is needed
                    if (!_bSingleSignOn &&
                        ((String.IsNullOrEmpty(_logonParameters.UserId) && String.IsNullOrEmpty(_dialogCredentialsUserId)) ||
                        (String.IsNullOrEmpty(_logonParameters.Password) && String.IsNullOrEmpty(_dialogCredentialsPassword))))
                    {
                        // Without SSO, a missing user id, or a missing password, in both the logon
                        // parameters and the dialog fields forces the dialog path. Example: a user
                        // id set but no password anywhere gives NeedCredentials.
                        if (Trace.Active) 
                            Trace.TW("UC credentials are not set, prompt user");
                        _dialogCredentialsStatus = UCCredentialsStatus.NeedCredentials;
                    }

                    // do we have a SSO or no password
                    if (_bSingleSignOn &&
                        (UserConnector != null) &&
                        (_dialogCredentialsStatus != UCCredentialsStatus.ManualCredentials))
                    {
                        // SSO logs in through InternalGetUser alone. Once manual credentials
                        // exist, the password path at the end is used even under SSO.
                        if (Trace.Active) 
                            Trace.TW("GetUser: first request user for SSO login");
                        return InternalGetUser();
                    }
                    // do we need a dialog?
                    else if (!_bSingleSignOn &&
                             ((_dialogCredentialsStatus == UCCredentialsStatus.WrongCredentials) ||
                              (_dialogCredentialsStatus == UCCredentialsStatus.NeedCredentials) ||
                              (_dialogCredentialsStatus == UCCredentialsStatus.UserMustChangePassword) ||
                              (_dialogCredentialsStatus == UCCredentialsStatus.AccountLockedResetPassword)) &&
                             (_dialogCredentialsStatus != UCCredentialsStatus.ManualCredentials))
                    {
                        if (_dialogCredentialsStatus == UCCredentialsStatus.DoNotPromptUCCredentials)
                        {
                            if (Trace.Active) 
                                Trace.TW("UC credentials didn't work and previous dialog was cancelled, don't prompt user again");
                            return null;
                        }
                        else
                        {
                            if (_dialogCredentialsStatus == UCCredentialsStatus.WindowsAccountExpired)
                            {
                                if (Trace.Active) 
                                    Trace.TW("windows account is expired and user didn't provide local UC credentials, don't prompt user");
                                return null;
                            }

                            // Dialog path, taken after wrong or missing credentials, a required
                            // password change, or a locked account that may reset its password.
                            if (Trace.Active) 
                                Trace.TW("GetUser: prompt user for login");
                            bool wrongCredentials = (_dialogCredentialsStatus == UCCredentialsStatus.WrongCredentials);
                            bool userMustChangePassword = (_dialogCredentialsStatus == UCCredentialsStatus.UserMustChangePassword);
                            // The third argument is false here and true for the dialog
                            // InternalGetUser shows under SSO.
                            _dialogCredentialsDialog = new UCCredentialsDialog(wrongCredentials, userMustChangePassword, false, _logonParameters, _bAllowResetPassword, _provider);
                            // Prefills the last typed id, otherwise the connector's id.
                            if (!String.IsNullOrEmpty(_dialogCredentialsUserId))
                            {
                                _dialogCredentialsDialog.UserId = _dialogCredentialsUserId;
                            }
                            else if (!String.IsNullOrEmpty(_connector.UserId))
                            {
                                _dialogCredentialsDialog.UserId = _connector.UserId;
                            }

                            DialogResult res = _dialogCredentialsDialog.ShowDialog();
                            if (res == DialogResult.OK)
                            {
                                // Same handling as the SSO fallback dialog, except that SSO is
                                // already off here. The typed password is passed directly to
                                // AuthenticateByPassword.
                                _dialogCredentialsStatus = UCCredentialsStatus.ManualCredentials;
                                _dialogCredentialsUserId = _dialogCredentialsDialog.UserId;
                                _dialogCredentialsPassword = Convert.ToBase64(StringCipher.Encrypt(_dialogCredentialsDialog.Password));

                                // Overwrites any earlier file with the user id and the password
                                // protected for the current user.
                                TextWriter tw = new StreamWriter(Path.DataPath + "\\" + EXTENSIONS_DATA_FILE, false);
                                tw.WriteLine(_dialogCredentialsDialog.UserId);
                                tw.WriteLine(System.Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(_dialogCredentialsDialog.Password), null, DataProtectionScope.CurrentUser)));
                                tw.Close();

                                if (_provider.Parameters.Connection.AllowedToSaveCredentials)
                                {
                                    _provider.UpdateUCCredentials(_dialogCredentialsUserId, _dialogCredentialsPassword,
                                                                  _dialogCredentialsDialog.SaveCredentials);
                                }

                                // Authentication errors raised here go to the catch blocks below,
                                // which set the status for the next attempt.
                                _connector.GetAuthenticationConnector().AuthenticateByPassword(_dialogCredentialsUserId, _dialogCredentialsDialog.Password);
                                _dialogCredentialsDialog = null;

                                // With the session authenticated, InternalGetUser fetches the
                                // user, since _user was cleared before this attempt.
                                return InternalGetUser();
                            }
                            else
                            {
                                // user cancelled...
                                if (_dialogCredentialsDialog.WindowsAccountExpired)
                                {
                                    // An expired Windows account, reported by the dialog, shows
                                    // the password-change text.
                                    _dialogCredentialsStatus = UCCredentialsStatus.WindowsAccountExpired;
                                    m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sLogonProblemText, l_sPasswordMustBeChanged);
                                }
                                else
                                {
                                    // Any other refusal sets DoNotPromptUCCredentials. This ends
                                    // the Reconnect loop, and without SSO makes Reconnect return
                                    // at once.
                                    _dialogCredentialsStatus = UCCredentialsStatus.DoNotPromptUCCredentials;
                                }
                                _dialogCredentialsDialog = null;


                                string additionalInfo =
                                        ServletServicesProvider.l_sErrorParamUserId + ", " + ServletServicesProvider.l_sErrorParamPassword;
                                    string text = ServletServicesProvider.l_sErrorParamText + System.Environment.NewLine +
                                        additionalInfo;

                                // Points the user at the user id and password parameters as the
                                // values to check.
                                m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, text, ServletServicesProvider.l_sErrorParamSolution);

                                return null;
                            }
                        }
                    }
                    else
                    {
                        // Password login: typed credentials take precedence over the stored ones.
                        // Both passwords are stored encrypted and are decrypted only for this
                        // call.
                        if (_dialogCredentialsStatus == UCCredentialsStatus.ManualCredentials)
                        {
                            _connector.GetAuthenticationConnector().AuthenticateByPassword(_dialogCredentialsUserId, StringCipher.Decrypt(Convert.FromBase64(_dialogCredentialsPassword)));
                        }
                        else
                        {
                            _connector.GetAuthenticationConnector().AuthenticateByPassword(_logonParameters.UserId, StringCipher.Decrypt(Convert.FromBase64(_logonParameters.Password)));
                        }
                        return InternalGetUser();
                    }
                }
            }
            catch (AuthorizationException e)
            {
                // Only the first error code is evaluated.
                if ((e.ErrorCodes != null) && (e.ErrorCodes.Count > 0))
                {
                    ErrorCode errorCode = e.ErrorCodes[0];

                    if (Trace.Active) Trace.TW("Login was not authorized: " + errorCode);
                    switch (errorCode)
                    {
                        // A missing license leaves the status unchanged, so later attempts repeat
                        // the same login.
                        case ErrorCode.NO_LICENSE:
                            m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error,
                                                                       l_sNoLicenseOrProfileText, l_sNoLicenseOrProfileSolution);
                            break;

                        // A wrong password sends the next attempt to the dialog with the
                        // wrong-credentials hint.
                        case ErrorCode.LOGIN_AUTH_PASSWORD_WRONG:
                            _dialogCredentialsStatus = UCCredentialsStatus.WrongCredentials;
                            m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sLogonProblemText, l_sUserIdOrPasswordWrongText);
                            break;

                        case ErrorCode.LOGIN_AUTH_PASSWORD_CHANGE_REQUIRED:
                        case ErrorCode.LOGIN_AUTH_PASSWORD_EXPIRED:
                            string userId = (!String.IsNullOrEmpty(_dialogCredentialsUserId) ? _dialogCredentialsUserId : _logonParameters.UserId);
                            if ((userId.IndexOf('@') == -1 ||
                                userId.EndsWith("@system")) &&
                                userId.IndexOf('\\') == -1
                                )
                            {
                                _dialogCredentialsStatus = UCCredentialsStatus.UserMustChangePassword;
                            }
                            else
                            {
                                _dialogCredentialsStatus = UCCredentialsStatus.NeedCredentials;
                            }
                            break;

                        case ErrorCode.LOGIN_AUTH_ACCOUNT_LOCKED:

                            // With reset allowed, the next attempt shows the dialog again.
                            // Otherwise the status stays as it was and only the info text changes.
                            if (_bAllowResetPassword)
                            {
                                _dialogCredentialsStatus = UCCredentialsStatus.AccountLockedResetPassword;
                                m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sLogonProblemText, l_sAccountLockedResetPassword);   
                            }
                            else
                            {
                                m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sLogonProblemText, l_sAccountLocked);   
                            }
                            break;

                        // Other codes leave the status as it was.
                        default:
                            m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sLogonProblemText, l_sDisconnectSolutionText);
                            break;
                    }
                }
                else
                {
                    Failure.DoException(e);

                    // Without error codes, the message text decides: a rejection naming the login
                    // request counts as wrong credentials.
                    if (e.Message.Contains("was unauthorized.") && e.Message.Contains("<login>"))
                    {
                        _dialogCredentialsStatus = UCCredentialsStatus.WrongCredentials;
                        m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sLogonProblemText, l_sUserIdOrPasswordWrongText);
                    }
                    else
                    {
                        m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sLogonProblemText, l_sDisconnectSolutionText);
                    }
                }
            }
            catch (IxdefenServletConnectorException e)
            {
                // Looks for the first WebException in the chain. A protocol violation over plain
                // HTTP switches the provider and the logon parameters to HTTPS and rebuilds the
                // connector, so the next attempt uses TLS. Over HTTPS nothing is changed, and the
                // exception is only traced.
                Exception innerException = e;
                while (innerException.InnerException != null)
                {
                    innerException = innerException.InnerException;
                    var webEx = innerException as WebException;
                    if (webEx is null)
                    {
                        continue; // is something other  webEx, check next inner exception
                    }

                    if (!webEx.Status.Equals(WebExceptionStatus.ServerProtocolViolation))
                    {
                        // Any other web error status stops the search without changing the
                        // connection.
                        break;
                    }

                    if (!_logonParameters.UseHttps)
                    {
                        Trace.TW("protocol violation while connecting to UC, perhaps connection should be using SSL -> recreating connector with SSL enabled");
                        // The provider and the logon parameters must both switch, since
                        // RegisterConnectorEvents reads UseHttps when it builds the new connector.
                        _provider.EnableSSL();
                        _logonParameters.UseHttps = true;
                        UnregisterConnectorEvents();
                        _connector.CloseWebSocket();
                        _connector = null;
                        RegisterConnectorEvents();
                    }
                    else
                    {
                        Trace.TW("protocol violation connecting to UC, but it is a security risk to auto disable SSL -> please review the configuration");
                    }
                    break;
                }
                innerException = null;
                
                if (Trace.Active) Failure.DoException(e);
                // The attempt itself still fails and returns null, so the caller schedules a
                // reconnect that uses the new connector.
                m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
            catch (Exception e)
            {
                if (Trace.Active) Failure.DoException(e);
                m_infoitemServletConnectorService.ChangeTo(ComponentStates.Error, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("LoginAndGetUser");
            }
            // Reached after every catch, and when there is no connector or no logon parameters.
            return null;
        }

        /// <summary>
        /// Stores the confirmed user, id and profiles, then reads the web client version, syncs
        /// presence states, opens the web socket and registers the chat and conference handlers. It
        /// then reloads configuration now that the user is cached, saves the provider configuration
        /// and checks for an add-ins update.
        /// </summary>
        private void FinishLoginAndOpenWebSocket(User user)
        {
            if (Trace.Active) Trace.TWE("FinishLoginAndOpenWebSocket");

            _user = user;
			_myOwnUserId = user.UserId;
            _profiles = user.Profiles;

            SetWebClientVersion();

            
            // Only a PresenceManagement31 instance syncs its available presence states from the
            // server; any other management type is left alone.
            if (_provider.UserPresenceService != null)
            {
                Elmerio.OptiClient.ServletServices.PresenceService.PresenceManagement31 presenceManagement31Ref =
                    _provider.UserPresenceService.PresenceManagement as Elmerio.OptiClient.ServletServices.PresenceService.PresenceManagement31;
                if (presenceManagement31Ref != null)
                {
                    presenceManagement31Ref.SyncAvailablePresenceStatesFromUC();
                }
            }
            

            // The opened event arrives later in IxdefenServletConnector_WebSocketEventHandler and
            // sets IsConnected there.
            _connector.OpenWebSocket();

            // Register events for Im and Web Conferencing?
            RegisterImAndWebConfEvents();

            // At this point _user is set, so RetrieveIxdefenConfiguration also applies
            // user.ExtendedConfig, which the earlier call could not.
            RetrieveIxdefenConfiguration();
            
            // Persists settings changed during login, such as updated credentials or the HTTPS
            // switch.
            _provider.SaveConfig();

            CheckForAddInsUpdate();

            if (Trace.Active) Trace.TWL("FinishLoginAndOpenWebSocket");
        }

        /// <summary>
        /// Compares the server's add-ins version with the installed one at most once per calendar
        /// day. When the server's is newer, it asks the web client to show an update warning. The
        /// day is recorded only after a comparison, so an empty or invalid version is tried again
        /// on the next login.
        /// </summary>
        private void CheckForAddInsUpdate()
        {
            if (Trace.Active) Trace.TWE("CheckForAddInsUpdate");

            try
            {
                DateTime CurrentDate = DateTime.Now.Date;
                if (CurrentDate == _lastAddInsUpdateCheckDate)
                {
                    if (Trace.Active) Trace.TWL("CheckForAddInsUpdate - A checking was already performed today.");
                    return;
                }

                String addInsVersion = ClientConnector.GetAddInsVersion();
                if (String.IsNullOrEmpty(addInsVersion))
                {
                    if (Trace.Active) Trace.TWL("CheckForAddInsUpdate - The server Add-ins version is empty.");
                    return;
                }

                if (Trace.Active) Trace.TWE("CheckForAddInsUpdate - Server Add-ins version: " + addInsVersion);

                System.Version serverVersion;
                try
                {
                    // System.Version needs two to four numeric parts; anything else throws and
                    // ends the check for now.
                    serverVersion = new System.Version(addInsVersion);
                }
                catch (Exception)
                {
                    if (Trace.Active) Trace.TWL("CheckForAddInsUpdate - The server Add-ins version is invalid.");
                    return;
                }

                // System.Version compares part by part, so 11.2.4.1503 is newer than 11.2.4.1499.
                if (serverVersion > Application.AddInsProductVersion)
                {
                    if (Trace.Active) Trace.TW("CheckForAddInsUpdate - An update is available.");

                    //Request the client to show an update warning
                    if (UserConnector != null)
                    {
                        if (Trace.Active) Trace.TW("CheckForAddInsUpdate - Request the WebClient to show an update warning.");

                        var genericMessage = new GenericMessage();
                        genericMessage.Type = "showAddInsUpdateWarning";
                        // Formats the version for display: 11.2.4.1503 becomes "V11R2.4.3 (Build
                        // 15)". The revision is split into its last two digits and the rest as
                        // build number.
                        genericMessage.Message = "V"
                            + serverVersion.Major + "R" + serverVersion.Minor + "." + serverVersion.Build + "." + (serverVersion.Revision % 100) + " (Build " + serverVersion.Revision/100 + ")";
                        UserConnector.sendUserGenericMessage(genericMessage);
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("CheckForAddInsUpdate - No update is available.");
                }

                _lastAddInsUpdateCheckDate = CurrentDate;
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }

            if (Trace.Active) Trace.TWL("CheckForAddInsUpdate");
        }

        /// <summary>
        /// A web socket event with a type other than WebSocketOpened is treated as an error and
        /// schedules a reconnect. An opened socket sets IsConnected, which raises Connected on the
        /// change.
        /// </summary>
        private void IxdefenServletConnector_WebSocketEventHandler(object sender, WebSocketEventArgs e)
        {
            if (Trace.Active) Trace.TWE("IxdefenServletConnector_WebSocketEventHandler", e.Event.Type);
            if (e.Event != null && e.Event.Type.HasValue)
            {
                if (e.Event.Type.Value == WebSocketEvent.EventType.WebSocketOpened)
                {
                    IsConnected = true;
                }
                else
                {
                    OnWebSocketError();
                }
            }
            if (Trace.Active) Trace.TWL("IxdefenServletConnector_WebSocketEventHandler", IsConnected);
        }

        /// <summary>
        /// Common entry point for connection failures; during shutdown nothing is scheduled.
        /// </summary>
        private void OnWebSocketError()
        {
            if (Trace.Active) Trace.TWE("OnWebSocketError");
            if (!Application.ShutingDown)
            {
                StartReconnectDelayThread();
            }
            if (Trace.Active) Trace.TWL("OnWebSocketError");
        }

        /// <summary>
        /// Runs on the delay thread and retries ConnectAndTestUser until a login succeeds and the
        /// web socket opens within 5 seconds, the application shuts down, or the status becomes
        /// DoNotPromptUCCredentials. Attempts are skipped while the provider is suspended or no
        /// network is available. Between tries it waits a random, growing delay in 100 ms steps.
        /// </summary>
        private void Reconnect()
        {
            if (_bUserIdOrPasswordWrong)
            {
                return;
            }

            // Under SSO the cached user is dropped so the next login fetches it again. Without
            // SSO, a previously refused dialog ends reconnecting before it starts.
            if (_bSingleSignOn)
            {
                lock (_lock)
                {
                    if (_user != null)
                    {
                        if (Trace.Active) Trace.TW("Reconnect - Setting _user to null");
                        _user = null;
                    }
                }
            }
            else if (_dialogCredentialsStatus == UCCredentialsStatus.DoNotPromptUCCredentials)
            {
                return;
            }

            bool bConnected = false;
            // Upper bound of the random part of the wait; it grows by 10 s after each failure, up
            // to 50 s.
            double nextDelayTime = 10000.0;

            Random rnd = new Random();
            do
            {
                if (!_provider.IsSuspended)
                {
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        // Closes the old socket first; ConnectAndTestUser then replaces the
                        // connector itself.
                        if (_connector != null)
                        {
                            _connector.CloseWebSocket();
                        }

                        bConnected = ConnectAndTestUser();

                        if (bConnected)
                        {
                            bool executed = false;
                            // ConnectAndTestUser returns before the socket opens, so success also
                            // needs IsConnected, or shutdown, within 50 polls of 100 ms. Otherwise
                            // the pass counts as failed and the loop waits and tries again.
                            for (int i = 0; i < 50; i++) /* equals a waiting time of max. 5 sec. */
                            {
                                Thread.Sleep(100);

                                if (Application.ShutingDown ||
                                    IsConnected)
                                {
                                    executed = true;
                                    break;
                                }
                            }
                            
                            bConnected = executed;
                        }
                    }
                    else
                    {
                        if (Trace.Active) Trace.TW("Reconnect - Ignoring because there is no network available.");
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("Reconnect - Ignoring because the provider is still suspended.");
                }

                // No connection yet
                if (!bConnected)
                {
                    // Wait is 10 s plus a random share of nextDelayTime: 10 to 20 s after the
                    // first failure, then up to 30, 40, 50, and from then on up to 60 s. Example:
                    // nextDelayTime 20000 and NextDouble 0.5 give 20000 ms.
                    int delayTime = RECONNECTION_INITIAL_DELAY + (int)(nextDelayTime * rnd.NextDouble());

                    if (nextDelayTime < 50000.0)
                    {
                        nextDelayTime += 10000.0;
                    }

                    if (Trace.Active) Trace.TW("Reconnect - delayTime (ms) = " + delayTime);

                    // Loop while waiting delayTime to allow termination and have 100ms resolution while waiting.
                    int numOfLoops = delayTime / 100;
                    // Shutdown ends the wait and the loop by setting bConnected. A network change
                    // moves the end to 50 steps, about 5 s, past the current step. For example, at
                    // step 40 of 150 the wait now ends at step 90.
                    for (int i = 0; i < numOfLoops; ++i)
                    {
                        Thread.Sleep(100);
                        if (Application.ShutingDown)
                        {
                            bConnected = true;
                            break;
                        }

                        if (_bNetworkChanged)
                        {
                            if (Trace.Active) Trace.TW("Reconnect - There was a network change.");
                            _bNetworkChanged = false;
                            numOfLoops = i + 50;
                        }
                    }
                }
            } while (!bConnected && _dialogCredentialsStatus != UCCredentialsStatus.DoNotPromptUCCredentials);
        }

        /// <summary>
        /// Signature under which FireServletEvent is queued on _taskQueue.
        /// </summary>
        private delegate void FireServletEventDelegate(ServletEventType eventType, EventArgs eventArgs);

        /// <summary>
        /// Runs from _taskQueue and unpacks one connector event into the internal events. Each
        /// branch checks the cast and the payload before raising. A missing Type is traced, except
        /// for user events, where each sub-event present is raised. Exceptions from subscribers are
        /// reported and not passed on to the queue.
        /// </summary>
        private void FireServletEvent(ServletEventType eventType, EventArgs eventArgs)
        {
            if (Trace.Active) Trace.TWE("FireServletEvent - Event: " + eventType);

            try
            {
                switch (eventType)
                {
                    case ServletEventType.ActiveSpeakerEvent:
                        ActiveSpeakerEventArgs activeSpeakerEventArgs = eventArgs as ActiveSpeakerEventArgs;
                        if ((activeSpeakerEventArgs != null) && (activeSpeakerEventArgs.Event != null))
                        {
                            OnActiveSpeaker(activeSpeakerEventArgs);
                        }
                        break;

                    case ServletEventType.CallControlMessageEvent:
                        CallControlMessageEventArgs callControlMessageEventArgs = eventArgs as CallControlMessageEventArgs;
                        if ((callControlMessageEventArgs != null) && (callControlMessageEventArgs.Event != null))
                        {
                            OnCallControlMessage(callControlMessageEventArgs);
                        }
                        break;

                    case ServletEventType.CallInfoEvent:
                        CallInfoEventArgs callInfoEventArgs = eventArgs as CallInfoEventArgs;
                        if ((callInfoEventArgs != null) && (callInfoEventArgs.Event != null))
                        {
                            OnCallInfo(callInfoEventArgs);
                        }
                        break;

                    case ServletEventType.ConferenceInfoEvent:
                        ConferenceInfoEventArgs conferenceInfoEventArgs = eventArgs as ConferenceInfoEventArgs;
                        if ((conferenceInfoEventArgs != null) && (conferenceInfoEventArgs.Event != null))
                        {
                            OnConferenceInfo(conferenceInfoEventArgs);
                        }
                        break;

                    case ServletEventType.ContactEvent:
                        ContactEventArgs contactEventArgs = eventArgs as ContactEventArgs;
                        if (contactEventArgs != null)
                        {
                            if (contactEventArgs.Event.Type.HasValue)
                            {
                                switch (contactEventArgs.Event.Type.Value)
                                {
                                    case ContactEvent.EventType.ContactPresenceChange:
                                        OnPresenceChanged(contactEventArgs.Event.PresenceChangeEvent);
                                        break;

                                    case ContactEvent.EventType.ContactListChanged:
                                        OnContactListChanged(contactEventArgs.Event.ContactListChangeEvent);
                                        break;

                                    case ContactEvent.EventType.ContactGroupChanged:
                                        OnContactGroupChanged(contactEventArgs.Event.ContactGroupChangeEvent);
                                        break;

                                    default:
                                        if (Trace.Active) Trace.TW("ContactEvent - Unkown Event Type for event {0}", contactEventArgs.Event);
                                        break;
                                }
                            }
                            else
                            {
                                if (Trace.Active) Trace.TW("ContactEvent - Event {0} without Type", contactEventArgs.Event);
                            }
                        }
                        break;

                    case ServletEventType.DeviceInfoEvent:
                        DeviceInfoEventArgs deviceInfoEventArgs = eventArgs as DeviceInfoEventArgs;
                        if (deviceInfoEventArgs != null)
                        {
                            if (Trace.Active) Trace.TW("DeviceInfoEvent - " + deviceInfoEventArgs.Event);
                        }
                        break;

                    case ServletEventType.InstantMessagingEvent:
                        InstantMessagingEventArgs instantMessagingEventArgs = eventArgs as InstantMessagingEventArgs;
                        if ((instantMessagingEventArgs != null) && (instantMessagingEventArgs.Event != null) && instantMessagingEventArgs.Event.Type.HasValue)
                        {
                            if (Trace.Active) Trace.TW("InstantMessagingEvent - Event type: " + instantMessagingEventArgs.Event.Type);
                            // After forwarding, a DEAUTHENTICATED or FORCED_DEAUTHENTICATED chat
                            // status triggers a fresh chat login, unless the application is
                            // shutting down.
                            OnInstantMessaging(instantMessagingEventArgs);
                            if (!Application.ShutingDown &&
                                (InstantMessagingConnector != null) &&
                                (instantMessagingEventArgs.Event.ConnectionStatus != null) &&
                                (instantMessagingEventArgs.Event.ConnectionStatus.Status.HasValue))
                            {
                                switch (instantMessagingEventArgs.Event.ConnectionStatus.Status)
                                {
                                    case InstantMessagingEvent.ConnectionStatusEvent.ConnectionStatusType.DEAUTHENTICATED:
                                    case InstantMessagingEvent.ConnectionStatusEvent.ConnectionStatusType.FORCED_DEAUTHENTICATED:
                                        LoginToInstantMessage();
                                        break;
                                }
                            }
                        }
                        break;

                    case ServletEventType.HttpProgressEvent:
                        HttpProgressEventArgs httpProgressEventArgs = eventArgs as HttpProgressEventArgs;
                        if ((httpProgressEventArgs != null) && (httpProgressEventArgs.Event != null) && httpProgressEventArgs.Event.Type.HasValue)
                        {
                            if (Trace.Active) Trace.TW("HttpProgressEvent - Event type: " + httpProgressEventArgs.Event.Type);
                            OnHttpProgress(httpProgressEventArgs);
                        }
                        break;

                    case ServletEventType.JournalEvent:
                        JournalEventArgs journalEventArgs = eventArgs as JournalEventArgs;
                        if (journalEventArgs != null)
                        {
                            if (journalEventArgs.Event.Type.HasValue)
                            {
                                switch (journalEventArgs.Event.Type.Value)
                                {
                                    case JournalEvent.EventType.Added:
                                        OnJournalAdded(journalEventArgs.Event.AddedEvent);
                                        break;

                                    case JournalEvent.EventType.Deleted:
                                        OnJournalDeleted(journalEventArgs.Event.DeletedEvent);
                                        break;

                                    case JournalEvent.EventType.Updated:
                                        OnJournalUpdated(journalEventArgs.Event.UpdatedEvent);
                                        break;

                                    default:
                                        if (Trace.Active) Trace.TW("JournalEvent - Unkown Event Type for event {0}", journalEventArgs.Event.Type);
                                        break;
                                }
                            }
                            else
                            {
                                if (Trace.Active) Trace.TW("JournalEvent - Event {0} without Type", journalEventArgs.Event);
                            }
                        }
                        break;

                    case ServletEventType.RulesEvent:
                        RulesEventArgs rulesEventArgs = eventArgs as RulesEventArgs;
                        if ((rulesEventArgs != null) && (rulesEventArgs.Event != null))
                        {
                            if (rulesEventArgs.Event.Type.HasValue)
                            {
                                switch (rulesEventArgs.Event.Type.Value)
                                {
                                    // Create, update and delete all raise the same
                                    // RulesEventArrived; other types and events without a type are
                                    // dropped.
                                    case RulesEvent.EventType.UPDATE:
                                    case RulesEvent.EventType.DELETE:
                                    case RulesEvent.EventType.CREATE:
                                        OnRulesEventArrived(rulesEventArgs);
                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                        break;

                    case ServletEventType.ScreenSharingEvent:
                        ScreenSharingEventArgs screenSharingEventArgs = eventArgs as ScreenSharingEventArgs;
                        if ((screenSharingEventArgs != null) && (screenSharingEventArgs.Event != null))
                        {
                            OnScreenSharing(screenSharingEventArgs);
                        }
                        break;

                    case ServletEventType.TeamEvent:
                        TeamEventArgs teamEventArgs = eventArgs as TeamEventArgs;
                        if ((teamEventArgs != null) && (teamEventArgs.Event != null) && teamEventArgs.Event.Type.HasValue)
                        {
                            switch (teamEventArgs.Event.Type.Value)
                            {
                                case TeamEvent.EventType.TeamCallInfo:
                                    OnTeamCallInfo(teamEventArgs);
                                    break;

                                case TeamEvent.EventType.TeamUpdate:
                                    OnTeamUpdated(teamEventArgs.Event.TeamUpdateEvent);
                                    break;

                                case TeamEvent.EventType.Member:
                                    OnTeamMember(teamEventArgs.Event.MemberChangeEvent);
                                    break;
                            }
                        }
                        break;

                    case ServletEventType.TellMeWhenEvent:
                        TellMeWhenEventArgs tellMeWhenEventArgs = eventArgs as TellMeWhenEventArgs;
                        if (tellMeWhenEventArgs != null)
                        {
                            // Each of the four parts raises its own event when present, in the
                            // order error, notification, removed, set.
                            if (tellMeWhenEventArgs.Event.ObservationError != null) OnTellMeWhenObservationError(tellMeWhenEventArgs.Event.ObservationError);
                            if (tellMeWhenEventArgs.Event.ObservationNotification != null) OnTellMeWhenObservationNotification(tellMeWhenEventArgs.Event.ObservationNotification);
                            if (tellMeWhenEventArgs.Event.ObservationRemoved != null) OnTellMeWhenObservationRemoved(tellMeWhenEventArgs.Event.ObservationRemoved);
                            if (tellMeWhenEventArgs.Event.ObservationSet != null) OnTellMeWhenObservationSet(tellMeWhenEventArgs.Event.ObservationSet);
                        }
                        break;

                    case ServletEventType.UserEvent:
                        UserEventArgs userEventArgs = eventArgs as UserEventArgs;
                        if (userEventArgs != null)
                        {
                            if (userEventArgs.Event.Type.HasValue)
                            {
                                switch (userEventArgs.Event.Type.Value)
                                {
                                    case UserEvent.EventType.PresencePromptRequests:
                                        OnPresencePromptRequests(userEventArgs.Event.PresencePromptingRequests);
                                        break;

                                    case UserEvent.EventType.UserPresenceChange:
                                        OnUserPresenceChanged(userEventArgs.Event.PresenceChangeEvent);
                                        break;

                                    case UserEvent.EventType.PreferredDeviceChanged:
                                        OnPreferredDeviceChanged(userEventArgs.Event.PreferredDeviceChangeEvent);
                                        break;

                                    case UserEvent.EventType.DeviceListChanged:
                                        OnDeviceListChanged(userEventArgs.Event.DeviceListChangeEvent);
                                        break;

                                    case UserEvent.EventType.NamedDeviceListEvent:
                                        // A named device list event is converted to a device list
                                        // change by the second OnDeviceListChanged.
                                        OnDeviceListChanged(userEventArgs.Event.NamedDeviceListsEvent);
                                        break;

                                    case UserEvent.EventType.SynchronizeClients:
                                        OnSynchronizeClients(userEventArgs.Event.SynchronizeClients);
                                        break;

                                    default:
                                        if (Trace.Active) Trace.TW("UserEvent - Unkown Event Type for event {0}", userEventArgs.Event);
                                        break;
                                }
                            }
                            else
                            {
                                // Without a type, each sub-event present is raised; synchronize
                                // and named list events are not handled on this path.
                                if (userEventArgs.Event.PresencePromptingRequests != null) OnPresencePromptRequests(userEventArgs.Event.PresencePromptingRequests);
                                if (userEventArgs.Event.PresenceChangeEvent != null) OnUserPresenceChanged(userEventArgs.Event.PresenceChangeEvent);
                                if (userEventArgs.Event.PreferredDeviceChangeEvent != null) OnPreferredDeviceChanged(userEventArgs.Event.PreferredDeviceChangeEvent);
                                if (userEventArgs.Event.DeviceListChangeEvent != null) OnDeviceListChanged(userEventArgs.Event.DeviceListChangeEvent);
                                if (Trace.Active) Trace.TW("UserEvent - Event {0} without Type", userEventArgs.Event);
                            }
                        }
                        break;

                    case ServletEventType.VoicemailEvent:
                        VoicemailEventArgs voicemailEventArgs = eventArgs as VoicemailEventArgs;
                        if ((voicemailEventArgs != null) && voicemailEventArgs.Event.Type.HasValue)
                        {
                            // Only mailbox changes and new messages raise events; other types are
                            // dropped.
                            switch (voicemailEventArgs.Event.Type.Value)
                            {
                                case VoicemailEvent.EventType.Mailboxchanged:
                                    OnVoiceMailChanged(voicemailEventArgs.Event);
                                    break;

                                case VoicemailEvent.EventType.New:
                                    OnVoiceMailNew(voicemailEventArgs.Event);
                                    break;
                            }
                        }
                        break;

                    case ServletEventType.WebConferenceInfoEvent:
                        WebConferenceInfoEventArgs webConferenceInfoEventArgs = eventArgs as WebConferenceInfoEventArgs;
                        if ((webConferenceInfoEventArgs != null) && (webConferenceInfoEventArgs.Event != null))
                        {
                            OnWebConferenceInfo(webConferenceInfoEventArgs);
                        }
                        break;

                    default:
                        if (Trace.Active) Trace.TW("FireServletEvent - Unknown event type: " + eventType);
                        break;
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }

            if (Trace.Active) Trace.TWL("FireServletEvent - Event: " + eventType);
        }

        private void OnCloseApplicationTimeout(object source, ElapsedEventArgs e)
        {
            // Timer callback from BeginCloseApplication.
            CloseApplication();
        }

        /// <summary>
        /// Timer callback that ends an open credentials dialog with Retry, which InternalGetUser
        /// handles as a timeout.
        /// </summary>
        private void OnCredentialsDialogTimeout(object source, ElapsedEventArgs e)
        {
            if (_dialogCredentialsDialog != null)
            {
                _dialogCredentialsDialog.CloseDialog(DialogResult.Retry);
            }
        }

        private void IxdefenServletConnector_CallControlMessageEventHandler(object sender, CallControlMessageEventArgs e)
        {
            // Each connector callback below queues its arguments with a ServletEventType tag, so
            // FireServletEvent runs from the queue and not on the connector's thread.
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.CallControlMessageEvent, e);
        }

        private void IxdefenServletConnector_VoicemailEventHandler(object sender, VoicemailEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.VoicemailEvent, e);
        }

        private void IxdefenServletConnector_UserEventHandler(object sender, UserEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.UserEvent, e);
        }

        private void IxdefenServletConnector_TellMeWhenEventHandler(object sender, TellMeWhenEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.TellMeWhenEvent, e);
        }

        private void IxdefenServletConnector_TeamEventHandler(object sender, TeamEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.TeamEvent, e);
        }

        private void IxdefenServletConnector_RulesEventHandler(object sender, RulesEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.RulesEvent, e);
        }

        private void IxdefenServletConnector_ScreenSharingEventHandler(object sender, ScreenSharingEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.ScreenSharingEvent, e);
        }

        private void IxdefenServletConnector_JournalEventHandler(object sender, JournalEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.JournalEvent, e);
        }

        private void IxdefenServletConnector_CallInfoEventHandler(object sender, CallInfoEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.CallInfoEvent, e);
        }

        private void IxdefenServletConnector_WebConferenceInfoEventHandler(object sender, WebConferenceInfoEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.WebConferenceInfoEvent, e);
        }

        private void IxdefenServletConnector_ConferenceInfoEventHandler(object sender, ConferenceInfoEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.ConferenceInfoEvent, e);
        }

        private void IxdefenServletConnector_InstantMessagingEventHandler(object sender, InstantMessagingEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.InstantMessagingEvent, e);
        }

        private void IxdeFenServletConnector_DeviceInfoEventHandler(object sender, DeviceInfoEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.DeviceInfoEvent, e);
        }

        private void IxdefenServletConnector_ContactEventHandler(object sender, ContactEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.ContactEvent, e);
        }

        private void IxdefenServletConnector_ActiveSpeakerEventHandler(object sender, ActiveSpeakerEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.ActiveSpeakerEvent, e);
        }

        private void IxdefenServletConnector_HttpProgressEventHandler(object sender, HttpProgressEventArgs e)
        {
            _taskQueue.Invoke(new FireServletEventDelegate(FireServletEvent), ServletEventType.HttpProgressEvent, e);
        }

        /// <summary>
        /// Runs on the connector's thread. When call control management reports NOT_REGISTERED
        /// outside limited mode, a reconnect is scheduled; without a limited mode service nothing
        /// happens.
        /// </summary>
        private void IxdefenServletConnector_CallControlMgmtEventHandler(object sender, CallControlMgmtInfoEventArgs e)
        {
            if (Trace.Active) Trace.TWE("IxdefenServletConnector_CallControlMgmtEventHandler", e.Event);

            if ((_limitedModeService != null) && (!_limitedModeService.LimitedMode) && (e.Event.status == global::net.pridalor.clientapi.ServletConnector.proto.CallControlMgmtInfo.Status.NOT_REGISTERED))
            {
                /* Re-register in case the token has expired. */
                OnWebSocketError();
            }

            if (Trace.Active) Trace.TWL("IxdefenServletConnector_CallControlMgmtEventHandler", e.Event);
        }

        /// <summary>
        /// The On methods from here on raise the matching internal event only when it has
        /// subscribers, wrapping the proto payload in its EventArgs type where the event needs one.
        /// </summary>
        private void OnVoiceMailChanged(VoicemailEvent voicemailEvent)
        {
            if (VoiceMailChanged != null)
            {
                VoiceMailChanged(this, new VoiceMailEventArgs(voicemailEvent));
            }
        }

        private void OnVoiceMailNew(VoicemailEvent voicemailEvent)
        {
            if (VoiceMailNew != null)
            {
                VoiceMailNew(this, new VoiceMailEventArgs(voicemailEvent));
            }
        }

        private void OnTeamCallInfo(TeamEventArgs e)
        {
            if (TeamCallInfo != null)
            {
                TeamCallInfo(this, e);
            }
        }

        private void OnTeamUpdated(TeamEvent.TeamUpdate teamUpdate)
        {
            if (TeamUpdated != null)
            {
                TeamUpdated(this, new TeamUpdateEventArgs(teamUpdate));
            }
        }

        private void OnTeamMember(TeamEvent.MemberEvent teamMember)
        {
            if (TeamMember != null)
            {
                TeamMember(this, new TeamMemberEventArgs(teamMember));
            }
        }

        private void OnRulesEventArrived(RulesEventArgs e)
        {
            if (Trace.Active) Trace.TWE("IxdefenServletConnector OnRulesEventArrived", "RulesEvent Arrived");
            if (RulesEventArrived != null)
            {
                RulesEventArrived(this, e);
            }
            if (Trace.Active) Trace.TWL("IxdefenServletConnector OnRulesEventArrived", "RulesEvent Arrived");
        }

        private void OnScreenSharing(ScreenSharingEventArgs e)
        {
            if (ScreenSharing != null)
            {
                ScreenSharing(this, e);
            }
        }

        private void OnCallInfo(CallInfoEventArgs e)
        {
            if (CallInfo != null)
            {
                CallInfo(this, e);
            }
        }

        private void OnWebConferenceInfo(WebConferenceInfoEventArgs e)
        {
            if (WebConferenceInfo != null)
            {
                WebConferenceInfo(this, e);
            }
        }

        private void OnConferenceInfo(ConferenceInfoEventArgs e)
        {
            if (ConferenceInfo != null)
            {
                ConferenceInfo(this, e);
            }
        }

        private void OnCallControlMessage(CallControlMessageEventArgs e)
        {
            if (CallControlMessage != null)
            {
                CallControlMessage(this, e);
            }
        }

        /// <summary>
        /// Logs chat in again after the server deauthenticated it. Any failure is only traced, and
        /// the next deauthentication event tries again.
        /// </summary>
        private void LoginToInstantMessage()
        {
            if (Trace.Active) Trace.TWE("LoginToInstantMessage");
            try
            {
                if (InstantMessagingConnector != null)
                {
                    InstantMessagingConnector.Login();
                }
            }
            catch (IxdefenServletConnectorException e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            if (Trace.Active) Trace.TWL("LoginToInstantMessage");
        }

        private void OnInstantMessaging(InstantMessagingEventArgs e)
        {
            if (InstantMessaging != null)
            {
                InstantMessaging(this, e);
            }
        }

        private void OnContactListChanged(ContactListChangedEvent contactListChangedEvent)
        {
            if (ContactListChanged != null)
            {
                ContactListChanged(this, new ContactChangedEventArgs(contactListChangedEvent));
            }
        }

        private void OnContactGroupChanged(ContactGroupChangedEvent contactGroupChangedEvent)
        {
            if (ContactGroupChanged != null)
            {
                ContactGroupChanged(this, new GroupChangedEventArgs(contactGroupChangedEvent));
            }
        }

        /// <summary>
        /// Updates the cached user's own state before notifying, so GetUser reflects the new
        /// presence while subscribers run. Events for other users, or without a new state, leave
        /// the cache alone.
        /// </summary>
        private void OnPresenceChanged(PresenceChangedEvent presenceChangedEvent)
        {
            if (_user != null && _user.UserId == presenceChangedEvent.Presenceuid && presenceChangedEvent.NewState != null)
            {
                _user.State = presenceChangedEvent.NewState;
            }

            if (PresenceChanged != null)
            {
                PresenceChanged(this, new PresenceChangedEventArgs(presenceChangedEvent));
            }
        }

        private void OnUserPresenceChanged(UserEvent.PresenceChangedEvent presenceChangedEvent)
        {
            if (UserPresenceChanged != null)
            {
                UserPresenceChanged(this, new UserPresenceChangedEventArgs(presenceChangedEvent));
            }
        }

        private void OnDeviceListChanged(DeviceListChangeEvent deviceListChangedEvent)
        {
            if (DeviceListChanged != null)
            {
                DeviceListChanged(this, new DeviceListChangedEventArgs(deviceListChangedEvent));
            }
        }

        /// <summary>
        /// Builds a DeviceListChangeEvent whose device id is the named list and whose type is
        /// copied, so subscribers handle a single event type.
        /// </summary>
        private void OnDeviceListChanged(UserEvent.NamedDeviceListEvent nameDeviceListChangedEvent)
        {
            if (DeviceListChanged != null)
            {
                var deviceListChangedEvent = new DeviceListChangeEvent();
				deviceListChangedEvent.Device = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Device();
                deviceListChangedEvent.Device.Id = nameDeviceListChangedEvent.NamedDeviceList;
                deviceListChangedEvent.Type = nameDeviceListChangedEvent.Type;
                DeviceListChanged(this, new DeviceListChangedEventArgs(deviceListChangedEvent));
            }
        }

        private void OnPreferredDeviceChanged(UserEvent.PreferredDeviceChangedEvent preferredDeviceChangedEvent)
        {
            if (PreferredDeviceChanged != null)
            {
                PreferredDeviceChanged(this, new PreferredDeviceChangedEventArgs(preferredDeviceChangedEvent));
            }
        }

        private void OnPresencePromptRequests(UserEvent.PresencePromptRequests presencePromptRequests)
        {
            if (PresencePromptRequests != null)
            {
                PresencePromptRequests(this, new PresencePromptRequestsEventArgs(presencePromptRequests));
            }
        }

        private void OnJournalAdded(JournalEvent.JournalAdded journalAddedEvent)
        {
            if (JournalAdded != null)
            {
                JournalAdded(this, new JournalAddedEventArgs(journalAddedEvent));
            }
        }

        private void OnJournalDeleted(JournalEvent.JournalDeleted journalDeletedEvent)
        {
            if (JournalDeleted != null)
            {
                JournalDeleted(this, new JournalDeletedEventArgs(journalDeletedEvent));
            }
        }

        private void OnJournalUpdated(JournalEvent.JournalUpdated journalUpdatedEvent)
        {
            if (JournalUpdated != null)
            {
                JournalUpdated(this, new JournalUpdatedEventArgs(journalUpdatedEvent));
            }
        }

        private void OnTellMeWhenObservationSet(TellMeWhenEvent.ObservationSetEvent observationSetEvent)
        {
            if (TellMeWhenObservationSet != null)
            {
                TellMeWhenObservationSet(this, new TellMeWhenObservationSetEventArgs(observationSetEvent));
            }
        }

        private void OnTellMeWhenObservationRemoved(TellMeWhenEvent.ObservationRemovedEvent observationRemovedEvent)
        {
            if (TellMeWhenObservationRemoved != null)
            {
                TellMeWhenObservationRemoved(this, new TellMeWhenObservationRemovedEventArgs(observationRemovedEvent));
            }
        }

        private void OnTellMeWhenObservationNotification(TellMeWhenEvent.ObservationNotificationEvent observationNotificationEvent)
        {
            if (TellMeWhenObservationNotification != null)
            {
                TellMeWhenObservationNotification(this, new TellMeWhenObservationNotificationEventArgs(observationNotificationEvent));
            }
        }

        private void OnTellMeWhenObservationError(TellMeWhenEvent.ObservationErrorEvent observationErrorEvent)
        {
            if (TellMeWhenObservationError != null)
            {
                TellMeWhenObservationError(this, new TellMeWhenObservationErrorEventArgs(observationErrorEvent));
            }
        }

        /// <summary>
        /// A generic user message is only traced. Every other action type is treated as extended
        /// configuration and applied through ProcessExtendedConfiguration.
        /// </summary>
        private void OnSynchronizeClients(UserEvent.SynchronizeClientsEvent synchronizeClientsEvent)
        {
            if (synchronizeClientsEvent.ActionType == UserEvent.SynchronizeClientsEvent.SynchronizeType.UserGenericMessage)
                ProcessUserGenericMessage(synchronizeClientsEvent.UserGenericMessage);
            else
                ProcessExtendedConfiguration(synchronizeClientsEvent.ExtendedConfigAction);
        }

        private void OnActiveSpeaker(ActiveSpeakerEventArgs e)
        {
            if (ActiveSpeaker != null)
            {
                ActiveSpeaker(this, e);
            }
        }

        private void OnHttpProgress(HttpProgressEventArgs e)
        {
            if (HttpProgress != null)
            {
                HttpProgress(this, e);
            }
        }

        /// <summary>
        /// Removes the info item and tears down the connector: the handlers are detached, chat is
        /// logged off, the socket is closed and the field is cleared.
        /// </summary>
        internal void Stop()
        {
            if (Trace.Active) Trace.TWE("Stop");

            _provider.RemoveInfoItem(m_infoitemServletConnectorService);
            if (_connector != null)
            {
                UnregisterConnectorEvents();
                UnregisterImAndWebConfEvents();

                // Logs chat off while the connector still exists, since the accessor returns null
                // once the field is cleared.
                if (InstantMessagingConnector != null)
                {
                    InstantMessagingConnector.Logoff();
                }
                _connector.CloseWebSocket();
                _connector = null;
            }

            if (Trace.Active) Trace.TWL("Stop");
        }

        #region IUserProfiles implementation

        /// <summary>
        /// Raises ProfilesLoadedEvent only on a change to true: setting true twice raises it once,
        /// and setting false raises nothing.
        /// </summary>
        public bool ProfilesLoaded
        {
            get
            {
                return _bProfilesLoaded;
            }
            internal set
            {
                if (_bProfilesLoaded != value)
                {
                    _bProfilesLoaded = value;

                    if (_bProfilesLoaded)
                    {
                        OnProfilesLoaded();
                    }
                }
            }
        }
        /// <summary>
        /// Subscriber exceptions are reported here instead of reaching the setter.
        /// </summary>
        private void OnProfilesLoaded()
        {
            if (ProfilesLoadedEvent != null && _bProfilesLoaded)
            {
                try
                {
                    ProfilesLoadedEvent(this, System.EventArgs.Empty);
                }
                catch (Exception e)
                {
                    Failure.DoException(e);
                }
            }
        }

        /// <summary>
        /// Empty until SetWebClientVersion has run after a login.
        /// </summary>
        public string GetWebClientVersion()
        {
            if (Trace.Active) Trace.TW("GetWebClientVersion, WebClientVersion {0}", _webClientVersion == null ? "null" : _webClientVersion);
            return _webClientVersion;
        }

        /// <summary>
        /// Returns the profile array itself, null before the first login and between reconnect
        /// attempts.
        /// </summary>
        public string[] GetUserProfiles()
        {
            if(Trace.Active) Trace.TW("GetUserProfiles, profiles {0}", _profiles == null ? "null" : _profiles.Length.ToString());
            return _profiles;
        }

        /// <summary>
        /// Substring match: PERM-WEB_CONFERENCE also matches a profile named
        /// PERM-WEB_CONFERENCE_EXT. Returns false while no profiles are loaded.
        /// </summary>
        public bool FindUserProfile(string profile)
        {
            if (_profiles != null)
            {
                foreach (string compProfile in _profiles)
                {
                    if (compProfile.Contains(profile))
                    {
                        if (Trace.Active) Trace.TW("FindUserProfile, user profile: {0} is allowed", profile);
                        return true;
                    }
                }
                if (Trace.Active)
                {
                    Trace.TW("FindUserProfile, User doesn't have user profile: {0}", profile);
                }
            }
            else
            {
                if (Trace.Active) Trace.TW("FindUserProfile, profiles are null");
            }
            return false;
        }

        /// <summary>
        /// True only when the cached user reports HasVoiceMail as true; a null value or a missing
        /// user gives false.
        /// </summary>
        public bool UserHasVoicemail()
        {
            if (_user != null)
            {
                if (_user.HasVoiceMail.GetValueOrDefault() == true)
                {
                    if (Trace.Active)
                    {
                        Trace.TW("UserHasVoicemail, user has voice mail: {0} is allowed", _user.HasVoiceMail);
                    }
                    return true;
                }

                if (Trace.Active)
                {
                    Trace.TW("UserHasVoicemail, User doesn't have voicemail permission: {0}", _user.HasVoiceMail);
                }
            }
            else
            {
                if (Trace.Active) Trace.TW("UserHasVoicemail, user is null");
            }
            return false;
        }

        /// <summary>
        /// Allows call-outs unless the cached user explicitly sets CalloutAllowed to false; a null
        /// value or a missing user both allow them.
        /// </summary>
        public bool UserCallOutAllowed()
        {
            if (_user != null)
            {
                if (_user.CalloutAllowed!=null && _user.CalloutAllowed == false)
                {
                    if (Trace.Active)
                    {
                        Trace.TW("UserCallOutAllowed, User doesn't have call out permission: {0}", _user.CalloutAllowed);
                    }
                    return false;
                }

                if (Trace.Active)
                {
                    Trace.TW("UserCallOutAllowed, user has call out: '{0}' is allowed", _user.CalloutAllowed == null ? "null" : _user.CalloutAllowed.ToString());
                }
            }
            else
            {
                if (Trace.Active) Trace.TW("UserCallOutAllowed, user is null");
            }
            return true;
        }
        
        #endregion
    }
}
