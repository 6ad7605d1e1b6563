/*
 * Connects a contact card host to the client's calling, chat and presence services through one
 * shared Connector instance. The private constructor runs once for the static instance. It looks
 * up the plugin services, subscribes to their presence and connection events and prepares a
 * ten-second timer. Once the presence service connects, that timer keeps rewriting a per-user
 * registry value. FindContact stops the timer, subscribes the email for presence and records it,
 * and the presence handler forwards changes only for recorded addresses through
 * PresenceHasChanged. StartConversation sends a mode string to the Lync automation API, the
 * client's own call handling or a web chat window, depending on the address form and configuration
 * flags.
 */
using System;
using System.Net.Mail;
using System.Runtime.InteropServices;
using Siemens.OptiClient.RemoteControlAdapter.Service;
using Siemens.OptiClient.Base;
using MediaTypes = Siemens.OptiClient.Base.MediaTypes;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using System.Text.RegularExpressions;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.ProfessionalService;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Web;
using System.Web;
using Microsoft.Lync.Model;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Platform;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Target;
using System.Timers;
using Microsoft.Lync.Model.Extensibility;
using Siemens.OptiClient.RemoteControlAdapter.Utils.ContactList;
using System.Collections.Generic;
using System.Linq;
using Siemens.Symphonia.Services.ContactService;
using Microsoft.Win32;
using System.Threading;
using Siemens.OptiClient.Config;
using Siemens.Symphonia.Services.ContactWebService;
using System.Windows.Forms;
using Siemens.OptiClient.Whiteboard.Client;

namespace occaInterface
{
    /// <summary>
    /// interacts with PRIDALOR plugin
    /// </summary>
    public sealed class Connector : contactCard
    {

        #region Attributes

        #region Methods import
        /// <summary>
        /// Win32 lookup of a top-level window by exact class name and title; returns IntPtr.Zero
        /// when no window matches, which SendKeysToMSLync checks before acting.
        /// </summary>
        [DllImport("USER32.DLL", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

        /// <summary>
        /// Brings a window to the front. SendKeys types into whichever window is active, so
        /// SendKeysToMSLync calls this first; it is also used on the Lync conversation window once
        /// it opens.
        /// </summary>
        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        #endregion

        /// <summary>
        /// Sole instance, created when the type is first initialized. The constructor is private,
        /// so every caller goes through getInstance and shares the same services, timer and
        /// subscription set.
        /// </summary>
        private static readonly Connector _connector = new Connector();

        /// <summary>
        /// Registry subkey name appended to the contact card path in SetIMProviderStatus and
        /// returned by GetHostApplicationName.
        /// </summary>
        private readonly String hostApplication = "PridaLor.UCConnector";
        /// <summary>
        /// Executable file names appended to the Lync install folder by getLyncPath; the choice
        /// depends on whether the 2010 variant is detected.
        /// </summary>
        private readonly String MS_LYNC_2010 = "communicator.exe";
        private readonly String MS_LYNC_2013 = "lync.exe";
        /// <summary>
        /// Prefixes compared, after lowercasing, against the display name of the user's preferred
        /// outgoing device in IsMSLyncPreferredDevice.
        /// </summary>
        private readonly String PREFERRED_DEVICE_LYNC = "lync";
        private readonly String PREFERRED_DEVICE_SKYPE = "skype";
        /// <summary>
        /// Prefix stripped from a search value in FindContact when MailAddress does not accept that
        /// value.
        /// </summary>
        private readonly String UCMA_MAIL_TYPE = "sip:";
        /// <summary>
        /// Text shown in the error dialog when PerformCallviaFusionClient receives a null or empty
        /// destination.
        /// </summary>
        private readonly String ERROR_MESSAGE = "The contact number is null or Empty";

        /*
         * The management of contacts is used to:
         * - Find user by email
         */
		private IContactManagement contactManagement;

        /// <summary>
        /// Set in the constructor to the first plugin service implementing IOccaContacts. It stays
        /// null when none is registered at that moment, and FindContact then skips presence
        /// subscription.
        /// </summary>
        private IOccaContacts occaContactService;
        /// <summary>
        /// Service whose Id equals "pridaloruserpresence" ignoring case; its Connected event starts
        /// the registry refresh timer.
        /// </summary>
        private Siemens.OptiClient.Plugins.Services.Service presenceService;
        /// <summary>
        /// Fires every 10 seconds while enabled. It is enabled on presence connection and disabled
        /// by the first FindContact call, and its Elapsed handler runs on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer olk_startup_timer;

        /// <summary>
        /// Backing field for the lazily resolved userProfiles property.
        /// </summary>
        private IUserProfiles _userProfiles;
        private ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");

        /// <summary>
        /// Holds the lowercased email values passed to FindContact. Presence changes are forwarded
        /// only for addresses in this set, and adding an address that is already present has no
        /// effect.
        /// </summary>
        private readonly HashSet<string> subscriptionsSet = new HashSet<string>();

        #endregion Attributes

        #region Events
        public delegate void PresenceHandler(object sender, PresenceData evtargs);
        public delegate void PresenceServiceHandler(object sender, int state);
        public event PresenceServiceHandler PresenceServiceStateHasChanged;
        public enum PresenceServiceStates { Connecting = -1, Disconnected = 0, Connected = 1 }

        #endregion Events

        /// <summary>
        /// Resolves the user profile service on first access and caches it. If the plugin manager
        /// returns null, the lookup is repeated on the next access, and callers such as
        /// PerformCallviaFusionClient read PreferredWayOutgoingCall from whatever is returned.
        /// </summary>
        internal IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (IUserProfiles)Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(IUserProfiles));
                }
                return _userProfiles;
            }
        }

        #region Constructor
        /// <summary>
        /// Runs once when the static instance is created, so services registered with the plugin
        /// manager after that point are not picked up.
        /// </summary>
        private Connector()
        {
            log.Debug("Connector");
            if (occaContactService == null)
            {
                // Takes the first non-null service that implements IOccaContacts; its presence
                // changes then feed ContactDirectoryService_PresenceStateChanged.
                foreach (Siemens.OptiClient.Plugins.Services.Service s in Siemens.OptiClient.Plugins.PluginManager.GetServices<Siemens.OptiClient.Plugins.Services.Service>())
                {
                    if (s != null &&  s is IOccaContacts)
                    {
                        log.Debug("Connector - contactdirectoryservice service found");
                        occaContactService = (IOccaContacts)s;
                        break;
                    }
                }

                if(occaContactService != null)
                {
                    log.Debug("Connector - Registering ContactDirectoryService_PresenceStateChanged event");
                    occaContactService.PresenceStateChanged += new EventHandler<OccaContactEventArgs>(ContactDirectoryService_PresenceStateChanged);
                }
            }

            if (presenceService == null)
            {
                foreach (Siemens.OptiClient.Plugins.Services.Service s in Siemens.OptiClient.Plugins.PluginManager.GetServices<Siemens.OptiClient.Plugins.Services.Service>())
                {
                    if (s != null && s.Id.ToLower() == "pridaloruserpresence")
                    {
                        log.Debug("Connector - pridaloruserpresence service found");
                        presenceService = s;
                        break;
                    }
                }

                // The timer must exist before PresenceService_Connected can run, because that
                // handler enables it. It is created disabled so nothing fires until a connection
                // is seen.
                olk_startup_timer = new System.Timers.Timer(10000); // 10 seconds
                olk_startup_timer.Elapsed += new System.Timers.ElapsedEventHandler(OnOlkTimerElapsed);
                olk_startup_timer.AutoReset = true;
                olk_startup_timer.Enabled = false;

                if (presenceService != null)
                {
                    // If the service is already connected when the constructor runs, no Connected
                    // event will arrive for this instance, so the handler is invoked directly with
                    // null arguments before subscribing.
                    if (presenceService.IsConnected)
                    {
                        PresenceService_Connected(null, null);
                    }

                    log.Debug("Connector - Registering PresenceService_Connected and PresenceService_Disconnected events");
                    presenceService.Connected += new System.EventHandler(this.PresenceService_Connected);
                    presenceService.Disconnected += new System.EventHandler(this.PresenceService_Disconnected);
                }
            }
        }

        #endregion Constructor

        #region Presence Service

        /// <summary>
        /// Event fired when the plugin is connected
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        void PresenceService_Connected(object sender, EventArgs e)
        {
            // Marks the provider as running in the registry and then starts the periodic refresh.
            // This path is reached both from the Connected event and directly from the
            // constructor.
            log.Debug("PresenceService_Connected");

            SetIMProviderStatus(ApplicationState.APP_RUNNING);

            log.Debug("PresenceService_Connected - Starting timer to update Contact Card Registry");
            olk_startup_timer.Enabled = true;
        }

        /// <summary>
        /// Event fired when the plugin is disconnected
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        void PresenceService_Disconnected(object sender, EventArgs e)
        {
            // Only logs; the refresh timer keeps whatever state it had.
            log.Debug("PresenceService_Disconnected");
        }

        /// <summary>
        /// Upon time elapsed (10 sec), toggle the register status of the presence provider in order to update the available value in windows live contacts
        /// </summary>
        /// <param name="source">timer</param>
        /// <param name="e">event args</param>
        private void OnOlkTimerElapsed(Object source, ElapsedEventArgs e)
        {
            // Writes APP_STARTING, waits 100 ms and then writes APP_RUNNING, so each tick ends
            // with the registry value at APP_RUNNING.
            SetIMProviderStatus(ApplicationState.APP_STARTING);
            Thread.Sleep(100);
            SetIMProviderStatus(ApplicationState.APP_RUNNING);
        }

        #endregion Presence Service

        #region Public methods of the API

        #region Service dependencies

        /// <summary>
        /// Returns the shared instance built at type initialization; no lazy creation or locking is
        /// involved.
        /// </summary>
        public static Connector getInstance()
        {
            return _connector;
        }


        /// <summary>
        /// Use pridalor to start communication with target(s)
        /// </summary>
        /// <param name="_mode">audio, video, chat, or appshare</param>
        /// <param name="_destination">String </param>
        public void StartConversation(String _mode, String _destination)
        {
            // The mode is matched by substring, so one string can trigger several branches: "audio
            // chat" places a call and then opens a chat for the same destination. Any exception
            // from the steps below is logged and not rethrown.
            String errorMessage = "";
            MakeCallByNumberReply reply = new MakeCallByNumberReply();
            MediaTypes _mtype = MediaTypes.MEDIA_TYPE_AUDIO;
            reply.correlationId = 1;
            bool lyncAddressType = false;

            try
            {
                if (_mode.Contains("audio") || _mode.Contains("video")) // MODE = audio or video
                {
                    // Check if it's a normal call or a video call and define the mediatype to be used in pridalor
                    if (_mode.Contains("video"))
                    {
                        // Video is requested as the combined audio and video flags. The Lync
                        // branch below excludes video, so this combined value only reaches
                        // PerformCallviaFusionClient.
                        _mtype = MediaTypes.MEDIA_TYPE_AUDIO | MediaTypes.MEDIA_TYPE_VIDEO;
                        log.Debug("Try to start video call to: " + _destination);
                    }
                    else
                    {
						log.Debug("Try to start audio call to: " + _destination);
                    }

                    // A destination that MailAddress accepts is treated as a Lync/SIP address;
                    // anything else, such as a phone number, is not.
                    if (IsValidEmail(_destination))
                    {
                        lyncAddressType = true;
                        OdcHelper.areMSLyncCallsAllowed();
                    }

                    String lyncPath = "";


                    // Lync handling applies to email-form destinations, or to any destination when
                    // IsMSLyncPreferredDevice reports a Lync or Skype device as the preferred
                    // target.
                    if (lyncAddressType || IsMSLyncPreferredDevice())
                    {
                        // It's a lync call and the pridalor call provider is lync
                        if (UseMSLyncCall() && !_mode.Contains("video"))
                        {
                            // The Lync automation API is reached only for audio and only when the
                            // call provider flag allows it; the resolved executable path is only
                            // checked and logged here.
                            lyncPath = this.getLyncPath();

                            if (!String.IsNullOrEmpty(lyncPath))
                            {
                                String arguments = "";
                                log.Debug("using MS Lync to make the call: " + lyncPath);

                                if (lyncAddressType)
                                {
                                    arguments = "callto:sip:" + _destination;
                                }
                                else
                                {
                                    arguments = "callto:tel:" + _destination;
                                }

                                log.Debug("Start MS Lync " + lyncPath + " and arguments " + arguments);
                                log.Debug("using MS lync api for calling");

                                // Only the part before the first ';' is used, so "a;b" calls just
                                // "a" as a one-to-one call.
                                if (_destination.Contains(";"))
                                {
                                    _destination = _destination.Split(';')[0];
                                }

                                log.Debug("Start MS Lync call with: " + _destination);
                                FireMSLync(_mtype, _destination);
                            }
                            else
                            {
                                log.Debug("Invalid Lync path: " + lyncPath);
                            }
                        }
                        else
                        {
                            log.Debug("using PridaLor to perform the action:"+_mode);
                            log.Debug("It is a Lync address, then we should call the user ONS");
                            // Resolves the email to a phone number from the directory, preferring
                            // a Business entry. An empty result makes PerformCallviaFusionClient
                            // show the error dialog instead of calling.
                            String oNS = FindUserONSandCall(_destination);
                            PerformCallviaFusionClient(_mtype, oNS);

                        }

                    }
                    else
                    {
                        // Pridalor
                        PerformCallviaFusionClient(_mtype, _destination);

                    }
                }

                if (_mode.Contains("chat")) // MODE = chat
                {
					// Chat does not depend on the call branch above; StartChat decides between
					// Lync and the web chat window on its own.
					this.StartChat(_destination);
                }
                if (_mode.Contains("appshare")) // MODE = appshare
                {
                    // Screen sharing only goes through Lync, and only when the chat provider flag
                    // selects it; otherwise this mode does nothing. The destination is split on
                    // ';' so several participants can share.
                    log.Debug("try application share via MS Lync api with partner: " + _destination);
                    _mtype = MediaTypes.MEDIA_TYPE_SCREEN;
                    if (UseMSLyncChat())
                    {
                        log.Debug("using MS lync api for calling");
                        List<String> uri = new List<String>(_destination.Split(';'));
                        FireMSLync(_mtype, uri);
                    }
                }
            }
            catch(Exception ex)
            {
               // Exceptions from any mode end here; the caller gets no return value or rethrow to
               // detect the failure.
               errorMessage = "unexpected exception during handle MakeCallByNumberRequest";
               log.Error(errorMessage, ex);
            }

        }
        /// <summary>
        ///     Perform a call via Fusion Client
        /// </summary>
        /// <param name="_destiny">Lync address / User ONS</param>
        public void PerformCallviaFusionClient(MediaTypes mode,String _destiny)
        {

            // A null or empty destination shows a modal error dialog and returns without calling.
            // A failure while showing the dialog is only logged.
            log.Debug("Perform the call via Fusion Client");

            if (_destiny == null || _destiny == "")
            {
                log.Debug("Empty destiny number, show call control");
                try
                {

                    ErrorMessage objErrorMessage = new ErrorMessage("Error", ERROR_MESSAGE);
                    objErrorMessage.ShowDialog();
                }
                catch (Exception ex)
                {                    
                    String errMessage = "unexpected exception during handle ShowCallControlWindow";
                    log.Error(errMessage, ex);
                }
                return;
            }

            // Check my preferences about the Outgoing Dialog: CallDialog * or Call Control
            if (userProfiles.PreferredWayOutgoingCall == 2)
            {
                // A profile value of 2 opens the client's outgoing call dialog filled with the
                // destination; any other value starts the connection directly below.
                log.Debug("userProfiles.PreferredWayOutgoingCall == 2 " + _destiny);
                if (!String.IsNullOrEmpty(_destiny))
                {
                    // The view manager comes from the platform service manager. If it is not
                    // available, nothing happens and nothing is logged.
                    IViewManager viewManager = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                    if (viewManager != null)
                    {
                        viewManager.ShowMakeOutgoingCall(_destiny);
                    }
                }
            }
            else
            {
                String errMessage = "";
                // CanInitConnection is checked before InitConnection. Either a refusal or a failed
                // start is only logged, so the caller cannot tell that the call did not start.
                if (Siemens.OptiClient.Base.ConnectionServiceManager.CanInitConnection(mode,_destiny))
                {
                    if (!Siemens.OptiClient.Base.ConnectionServiceManager.InitConnection(mode, _destiny))
                    {
                        errMessage = "Unable to initialize a audio connection";
                    }
                }
                else
                {
                    errMessage = "Unable to initialize a connection (CanInitConnection=false)";
                }

                if (!String.IsNullOrEmpty(errMessage))
                    log.Error(errMessage);

            }
        }


        /// <summary>
        /// Send keys commands to the MS Lync client
        /// </summary>
        /// <param name="_lyncAddressType">True if its a Lync Address and False if it's a number</param>
        /// <param name="_destination">String</param>
        public void SendKeysToMSLync(bool _lyncAddressType,String _destination)
        {
            // Key simulation runs only when the configuration enables it, and the keys are only
            // sent for the 2010 client variant.
            if (OdcHelper.sendKeysToLync())
            {
                log.Debug("Send Keys to MS Lync");

                if (_lyncAddressType)
                {
                    // For an address, the conversation window title is taken as the part before
                    // '@': "name@host" gives the title "name".
                    String[] email = _destination.Split('@');

                    if (email.Count() > 0)
                    {
                        log.Debug("Find window: " + email[0].ToString());
                        IntPtr winHandle = FindWindow("IMWindowClass", email[0].ToString());

                        if (winHandle != IntPtr.Zero)
                        {
                            log.Debug("Window found: " + email[0].ToString());

                            if (OdcHelper.isLyncType2010())
                            {
                                // needed repair empty list
                                SetForegroundWindow(winHandle);
                                // The strokes go to the active window, which is why the window is
                                // brought to the front first.
                                SendKeys.SendWait("{TAB}");
                                SendKeys.SendWait("{BACKSPACE}");
                            }

                        }

                    }
                }
                else
                {
                    log.Debug("Send Keys to MS Lync - number window");
                    // For a number, the window title must equal the number exactly.
                    IntPtr winHandle = FindWindow("IMWindowClass", _destination);

                    if (winHandle != IntPtr.Zero)
                    {
                        log.Debug("Window found: " + _destination);

                        if (OdcHelper.isLyncType2010())
                        {
                            // needed repair empty list
                            SetForegroundWindow(winHandle);
                            // Ten TAB presses move focus before a single BACKSPACE is sent; the
                            // count is fixed, not derived from the window.
                            for (int i = 0; i < 10; i++)
                            {
                                SendKeys.SendWait("{TAB}");
                            }
                            
                            SendKeys.SendWait("{BACKSPACE}");
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Looks up the IM address of the contact with the given email
        /// </summary>
        /// <param name="strAddress">String</param>
        /// <returns>True if an IM address was found</returns>
        private bool FindUserIMAddress(String strAddress, ref String openFireAddress)
        {
            // Looks up the first directory contact with this email through the global contact list
            // decorator and returns its "ImAddress" decorator property. The ref argument is
            // changed only when a non-empty value is found, so a failed lookup leaves the caller's
            // value as it was.
            String imAddres = String.Empty;
            String[] decorators = new String[] { "svc-globalcontactlist" };

            // The factory instance is fetched again on every call and stored in the field.
            contactManagement = ContactManagementFactory.getInstance();
            if (contactManagement != null)
            {
                BasicContactDTO[] contacts = contactManagement.FindContactByEmail(strAddress, 1, decorators, false);
                if (contacts != null && contacts.Length != 0)
                {
                    Siemens.OptiClient.RemoteControlObjects.Contact[] clientContacts = DataMapper.mapODCContactsToClientContacts(contacts);
                    if (clientContacts[0].decoratorProperties != null)
                    {
                        foreach (Siemens.OptiClient.RemoteControlObjects.Property property in clientContacts[0].decoratorProperties)
                        {
                            // Key comparison is exact and case-sensitive, and the first matching
                            // property wins.
                            if (property.key.Equals("ImAddress"))
                            {
                                imAddres = property.value;
                                break;
                            }
                        }
                    }
                }
            }

            if (!String.IsNullOrEmpty(imAddres))
            {
                openFireAddress = imAddres;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Need to known the ONS to be used to call the destination person
        /// </summary>
        /// <param name="strAddress">String</param>
        /// <returns></returns>
        private String FindUserONSandCall(String strAddress)
        {
            // Picks a number from the first matching contact. The first phone entry is kept as a
            // fallback, and an entry named "Business" replaces it and ends the loop. Example:
            // Mobile 111 then Business 222 gives 222; Mobile 111 and Home 333 gives 111. No
            // contact or no phones gives an empty string.
            String pridalorAddress = String.Empty;
            String[] decorators = new String[] { "svc-globalcontactlist" };

            contactManagement = ContactManagementFactory.getInstance();
            if (contactManagement != null)
            {
                BasicContactDTO[] contacts = contactManagement.FindContactByEmail(strAddress, 1, decorators, false);
                if (contacts != null && contacts.Length != 0)
                {
                    Siemens.OptiClient.RemoteControlObjects.Contact[] clientContacts = DataMapper.mapODCContactsToClientContacts(contacts);
                    if (clientContacts[0] != null)
                    {
                        if (clientContacts[0].phoneList.Length != 0)
                        {
                            for (int i = 0; i < clientContacts[0].phoneList.Length; i++)
                            {
                                if (String.IsNullOrEmpty(pridalorAddress))
                                {
                                    pridalorAddress = clientContacts[0].phoneList[i].value;
                                }
                                if (clientContacts[0].phoneList[i].name == "Business")
                                {
                                    pridalorAddress = clientContacts[0].phoneList[i].value;
                                    log.Debug("Found valid Business number to call: " + pridalorAddress);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            log.Debug("No phone number (ONS) availble");
                        }
                    }
                }
            }

            return pridalorAddress;
        }

        /// <summary>
        /// Place holder for another SDK process SubscribeForPresence
        /// </summary>
        /// <param name="_contact">String </param>
        public void GetPresence(String _contact)
        {
            // Logs and throws, so callers must be ready for NotImplementedException.
            log.Error("GetPresence is not supported in this version");
            throw new NotImplementedException();
        }


        /// <summary>
        /// Check if MS Lync will be used to chat
        /// </summary>
        /// <returns>True if it's Lync, False if it's not</returns>
        public bool UseMSLyncChat()
        {
            // Returns the chat provider flag from OdcHelper; the debug line is written only when
            // the flag is set.
            System.Boolean IsMSLyncClient = false;

            if (OdcHelper.useMSLyncChatProvider())
            {
                log.Debug("Always use MS Lync to chat");
                IsMSLyncClient = true;
            }

            return IsMSLyncClient;

        }

        /// <summary>
        /// Check if the MS Lync is installed
        /// </summary>
        /// <returns>true or false</returns>
        public bool IsMSLyncInstalled()
        {
            return OdcHelper.isMSLyncInstalled();
        }


        /// <summary>
        /// Check if MS Lync will be used to make a call
        /// </summary>
        /// <returns>True if it's Lync, False if it's not</returns>
        public bool UseMSLyncCall()
        {
            // Same pattern as UseMSLyncChat, but for the call provider flag.
            System.Boolean IsMSLyncClient = false;
            if (OdcHelper.useMSLyncCallProvider())
            {
                log.Debug("use MS Lync to call");
                IsMSLyncClient = true;
            }

            return IsMSLyncClient;


        }

        /// <summary>
        ///	Gets the path to MS Lync
        /// </summary>
        /// <returns>String contains the folder path, including the "\" at the end</returns>
        private String getLyncPath()
        {
            // Builds the full executable path by appending communicator.exe (2010) or lync.exe
            // (otherwise) to the install folder, which is expected to end with a separator. The
            // 2010 check is made once and used for both the folder lookup and the file name.
            String strLyncPath = null;

            log.Debug("Using MS Lync");

            Boolean is2010 = OdcHelper.isLyncType2010();
            if (is2010)
            {
                log.Debug("Lync 2010 Identified");
            }
            else
            {
                log.Debug("Lync 2013 Identified");
            }

            strLyncPath = OdcHelper.getLyncInstallPath(is2010);
            if (is2010)
            {
                strLyncPath += this.MS_LYNC_2010;
            }
            else
            {
                strLyncPath += this.MS_LYNC_2013;
            }

            return strLyncPath;
        }

        /// <summary>
        /// Check if email is valid
        /// </summary>
        /// <param name="email">Email to be handle</param>
        /// <returns>true or false</returns>
        public Boolean IsValidEmail(String email)
        {
            // MailAddress throws for null, empty or malformed input, and every such exception
            // becomes false. Forms with a display name and an address in angle brackets are also
            // accepted.
            try
            {
                new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Boolean IsValidPhoneNumber(String phonenumber)
        {
            // After trimming, the value needs an optional '+', digits mixed with '-', '.' or
            // spaces, an optional parenthesized group, and a final digit, with at least two
            // characters in all. Example: "+1 (555) 010-0100" matches; any value with a letter,
            // '@' or ':' does not. A null argument throws on Trim and is reported as false.
            bool isPhone = false;

            try
            {
                isPhone = Regex.IsMatch(phonenumber.Trim(), @"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$", RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                 log.Debug("Phone is invalid: " + ex.Message);
            }

            return isPhone;
        }

        public Boolean IsMSLyncPreferredDevice()
        {
            // Returns true only when the user service is connected, the device list request
            // succeeds, the preferred target's lowercased display name starts with "lync" or
            // "skype", and OdcHelper.allowLyncPreferredDevice agrees. Example: "Lync Phone"
            // becomes "lync phone" and passes the prefix test. Every other path logs an error and
            // returns false.
            bool isMSLyncPreferredDevice = false;
            try
            {            
                ProfessionalService professionalService = OdcHelper.getOSCServiceWhiteboard();

                if (professionalService != null)
                {
                    Siemens.Symphonia.Services.UserService.IUserServiceManagement myUserDeviceManagement = professionalService.UserManagement;

                    if (myUserDeviceManagement != null)
                    {
                        if (myUserDeviceManagement.Connected)
                        {
                            Siemens.Symphonia.Services.UserWebService.UserIdentityDTO userIdentity = new Siemens.Symphonia.Services.UserWebService.UserIdentityDTO();
                            // The device list is requested for the current user's own id.
                            userIdentity.fullyQualifiedUserId = OdcHelper.getMyOwnSymphoniaId();

                            Siemens.Symphonia.Services.UserService.DeviceListDtoResultArgs deviceList = myUserDeviceManagement.GetDeviceList(userIdentity);

                            if (deviceList != null)
                            {
                                if (deviceList.Successful)
                                    {
                                        // Only the display name of the preferred outgoing target
                                        // is examined.
                                        String deviceDesc = TargetUtils2.getSymphonia2SDKOutgoingPreferedTargetDisplayName(deviceList.DeviceListDto);
                                        deviceDesc = deviceDesc.ToLower();

                                        if (deviceDesc.StartsWith(this.PREFERRED_DEVICE_LYNC) || deviceDesc.StartsWith(this.PREFERRED_DEVICE_SKYPE))
                                        {
                                            log.Debug("Lync identified as preferred device:" + deviceDesc.ToString());
                                            isMSLyncPreferredDevice = OdcHelper.allowLyncPreferredDevice();

                                        }

                                }
                                else
                                {
                                    // Problem, solution and exception texts are appended without
                                    // separators to form one log line.
                                    string error = "GetDeviceList result was not Successful";
                                    if (!String.IsNullOrEmpty(deviceList.ProblemText))
                                        error += deviceList.ProblemText;
                                    if (!String.IsNullOrEmpty(deviceList.SolutionText))
                                        error += deviceList.SolutionText;
                                    if (deviceList.Exception != null)
                                        error +=  deviceList.Exception.ToString();
                                    log.Error(error);
                                }
                            }

                            else
                            {
                                string error = "GetPreferredTarget result is null";
                                log.Error(error);
                            }
                        }
                        else
                        {
                            string error = "userDeviceManagement is not Connected";
                            log.Error(error);
                        }
                    }
                    else
                    {
                        string error = "userDeviceManagement is not available";
                        log.Error(error);
                    }
                }
                else
                {
                    String error = "ProfessionalService Whiteboard not available";
                    log.Error(error);
                }
            }
            catch (Exception ex)
            {
                string errMessage = "unexpected exception during handle IsMSLyncPreferredDevice";
                log.Error(errMessage, ex);
            }
            return isMSLyncPreferredDevice;
        }

        /// <summary>
        ///     Start chat with the user using the Fusion web based client continer
        /// </summary>
        /// <param name="param">,One uses the sip:xxx@xxxx , or comma separated list of softphone username</param>
        private void StartChat(String param)
        {
            try
            {
                // With Lync chat enabled, the whole parameter is handed to FireMSLync as a single
                // instant-message participant. Otherwise each ';'-separated participant is
                // resolved to its IM address and a web chat dialog is opened.
                String brandedUri = String.Empty;
                String userIMaddress = String.Empty;
                List<string> contactList = new List<string>();

                if (UseMSLyncChat())
                {
                    String lyncPath = this.getLyncPath();
                    if (!String.IsNullOrEmpty(lyncPath))
                    {
                        log.Debug("using MS Lync: " + lyncPath);
                        String arguments = "im:sip:" + param;
                        log.Debug("Start MS Lync " + lyncPath + " and arguments " + arguments);
                        FireMSLync(MediaTypes.MEDIA_TYPE_IM, param);
                    }
                    else
                    {
                        log.Debug("Invalid Lync path");
                    }
                }
                else
                {
                    InstantMessagingAdHocWebAddressBuilder webAddressBuilder = new InstantMessagingAdHocWebAddressBuilder();

                log.Debug(String.Format("searching openfire address for: {0}", param));

                    // Blank entries, such as one left by a trailing ';', are skipped.
                    string[] participantslist = param.Split(';');

                    foreach (string target in participantslist)
                    {
                        if (!String.IsNullOrWhiteSpace(target))
                        {
                            // userIMaddress is reused across iterations but only added after a
                            // successful lookup. An earlier participant's value is therefore never
                            // added again for a participant that fails.
                            if (FindUserIMAddress(target, ref userIMaddress))
                            {
                                contactList.Add(userIMaddress);
                            }
                            else
                            {
                                // That should be an error.
                                log.Warn(String.Format("openfire address not found for {0}", target));
                            }
                        }
                    }

                    // Only resolved addresses are joined. Example: "a;b" with only "a" resolving
                    // to "A" gives "A", and if neither resolves the result is empty.
                    param = String.Join(";", contactList.ToArray());

                    // A single participant that could not be resolved is passed on as typed, so a
                    // one-to-one chat still has a target.
                    if (participantslist.Length == 1 && contactList.Count == 0)
                    {
                        param = participantslist[0];
                    }

                    String webaddress = webAddressBuilder.getWebAddress();

                    if (param != null)
                    {
                        // The participant list is appended as it is, while the authentication
                        // token is URL-encoded and appended last.
                        webaddress = webaddress + "&ptp=" + param + "&var=fusionmode:on&symauthstmt=";
                        webaddress += HttpUtility.UrlEncode(Siemens.Symphonia.Services.Service.AuthenticationToken);
                    }

                    // The dialog uses the builder's key and caption together with the composed
                    // address.
                    WebAccessWrapper objWebAccess = new WebAccessWrapper(webAddressBuilder.getKey(), webAddressBuilder.getBrowserControlCaption(), webaddress);
                    objWebAccess.showWebDialog();
                }

            }
            catch(Exception ex)
            {
                // Any failure while resolving participants or opening the chat is logged and not
                // rethrown.
                String errMessage = "unexpected exception during handle StartChat";
                log.Error(errMessage, ex);
            }
        }

        /// <summary>
        /// Find on pridalor's address assignment database one ore more users with the passed string value in any
        /// of the address fields, including name, email, phone etc. This type of search is not server indexed and
        /// may take some time to complete.
        ///  The searchParameter may include the same leading trail minus character as
        /// the standard search with wild cards * and % can be used.
        /// </summary>
        /// <param name="mode">nameType | phoneType</param>
        /// <param name="searchParameter">includes the same unleading trail minus character as
        /// the standard search with wild cards * and % can be used.</param>
        /// <param name="contactRef">ContactObject</param>
        /// <returns>True if found and False if not</returns>
        public Boolean FindAllPersonalContacts(searchType mode, String searchParameter, ref List<ContactObject> contactRef)
        {
            // Logs and throws NotImplementedException; contactRef is never touched.
            log.Error("FindAllPersonalContacts is not supported in this version");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Find on address assigment database the address card for the given email,office or business, or home search parameter.
        /// </summary>
        /// <param name="mode">emailType, phoneType or nameType</param>
        /// <param name="searchParameter">String</param>
        /// <param name="contactRef">ContactObject</param>
        /// <returns>True if found and False if not</returns>
        public bool FindContact(searchType mode, string searchParameter, ref ContactObject contactRef)
        {
            // We don't need the timer anymore because only when the presence of a contact is requested, we want to retrieve it
            if (olk_startup_timer.Enabled)
            {
                // The first lookup ends the periodic registry refresh started on presence
                // connection; later calls find the timer already disabled.
                log.Debug("FindContact - Stoping timer to update Contact Card Registry");
                olk_startup_timer.Enabled = false;
            }

            log.Info("FindContact by "+ mode.ToString() +" and parameter value ("+ searchParameter +")");
            try
            {

                // Name and phone searches return false. Only emailType produces a contact, and any
                // other mode falls through to false as well.
                if (mode == searchType.nameType)
                {
                    log.Error("Find user by name is not supported in this version");
                    return false;
                }

                if (mode == searchType.phoneType)
                {
                    log.Error("Find user by number is not supported in this version");
                    return false;
                }

                if (mode == searchType.emailType)
                {
                    // only lower case will retrieve users

                    searchParameter = searchParameter.ToLower();

                    // The value is lowercased before validation. If MailAddress rejects it and it
                    // starts with "sip:", that prefix is removed and the rest is used without
                    // being checked again.
                    if (!IsValidEmail(searchParameter))
                    {
                        log.Error("Invalid e-mail address: " + searchParameter);
                        if (searchParameter.StartsWith(UCMA_MAIL_TYPE))
                        {
                            searchParameter = searchParameter.Substring(UCMA_MAIL_TYPE.Length);
                            log.Debug("E-mail address corrected to: " + searchParameter);
                        }
                    }

                    OccaContact occaContact = null;

                    // With the contact service present, the email is subscribed for presence and
                    // added to subscriptionsSet, so later presence events for it get forwarded.
                    if (occaContactService != null)
                    {

                        // Find the userId (Server knows what infomation in Directory to check against
                        // Always return a OccaContact with information filled in (Initial information).
                        occaContact = occaContactService.GetOccaContactByEmailAndSubscribePresence(searchParameter);
                        subscriptionsSet.Add(searchParameter);
                    }

                    // The result is filled from the search value rather than from directory data,
                    // so every email lookup returns true even when no service or contact exists.
                    contactRef.Name = searchParameter;
                    contactRef.PrimaryEmail = searchParameter;
                    contactRef.PrimaryIMaddress = searchParameter;
                    contactRef.PrimaryNumber = "0"; // Not supported - Plugin should always return a number - Dialog will check this to get IM address 
                    contactRef.Id = searchParameter;

                    if(occaContact != null)
                    {
                        log.Debug("User found: " + searchParameter);
                        // Presence is mapped from the directory contact when one is returned;
                        // otherwise the fixed string "unknow" is reported.
                        contactRef.PresenceStatus = DataMapperEx.mapToAPIState(occaContact.PresenceState);
                    }
                    else
                    {
                        log.Debug("Simulate the user: " + searchParameter);
                        contactRef.PresenceStatus = "unknow";
                    }

                    return true;
                   
                }

                

            }
            catch (Exception ex)
            {
                // A null contactRef or a failure in the service call ends here, and the method
                // returns false.
                String errMessage = "Unexpected exception during handle FindContactByNumber request.";
                log.Error(errMessage, ex);
            }
            return false;
        }

        /// <summary>
        /// Place holder for another SDK process SubscribeForPresence
        /// </summary>
        /// <param name="_contact">String</param>
        public void SetPresence(String _contact)
        {
            // Logs and throws NotImplementedException.
            log.Error("SetPresence is not supported in this version");
            throw new NotImplementedException();
        }

        public void SubscribeForPresence(String _userID)
        {
            // Logs and throws NotImplementedException; subscriptions are only made through
            // FindContact.
            log.Error("SubscribeForPresence is not supported in this version");
            throw new NotImplementedException();
        }

        #endregion Service dependencies


        #endregion Public methods of the API

        #region Event Handler methods
        /// <summary>
        /// Raised from ContactDirectoryService_PresenceStateChanged once for each subscribed work
        /// or home email of the changed contact.
        /// </summary>
        public event PresenceHandler PresenceHasChanged;

        /// <summary>
        /// Fired when the state of a contact have changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void ContactDirectoryService_PresenceStateChanged(object sender, OccaContactEventArgs e)
        {
            // Null event arguments or a null contact are logged as errors and otherwise ignored.
            if (e != null)
            {
                log.Debug("ContactDirectoryService_PresenceStateChanged");
                OccaContact occaContact = e.Contact;
                if (occaContact != null)
                {
                    log.Debug("ContactDirectoryService_PresenceStateChanged - user: (" + occaContact.UserId + ") status (" + occaContact.PresenceState.ToString() + ") ");


                    // No PresenceData is built unless at least one listener is attached.
                    if (this.PresenceHasChanged != null)
                    {
                        // Matching uses the set's default case-sensitive comparison against the
                        // lowercased values stored by FindContact. A contact whose work and home
                        // emails are both subscribed raises the event twice, once per address.
                        if (subscriptionsSet.Contains(occaContact.WorkEmail))
                        {
                            PresenceData obj = new PresenceData();
                            obj.PresenceStatus = DataMapperEx.mapToAPIState(occaContact.PresenceState);
                            obj.UserId = occaContact.WorkEmail;
                            log.Debug("ContactDirectoryService_PresenceStateChanged - Fire event to listerners - WorkEmail: " + occaContact.WorkEmail);
                            this.PresenceHasChanged(this, obj);
                        }

                        if (!String.IsNullOrEmpty(occaContact.HomeEmail) && subscriptionsSet.Contains(occaContact.HomeEmail))
                        {
                            PresenceData obj = new PresenceData();
                            obj.PresenceStatus = DataMapperEx.mapToAPIState(occaContact.PresenceState);
                            obj.UserId = occaContact.HomeEmail;
                            log.Debug("ContactDirectoryService_PresenceStateChanged - Fire event to listerners - HomeEmail: " + occaContact.HomeEmail);
                            this.PresenceHasChanged(this, obj);
                        }

                    }
                }
                else
                {
                    log.Error("ContactDirectoryService_PresenceStateChanged - OccaContact is null");
                    return;
                }
            }
            else
            {
                log.Error("ContactDirectoryService_PresenceStateChanged - OccaContactEventArgs is null");
                return;
            }


        }
        #endregion Event Handler methods

        #region Local methods

        /// <summary>
        /// Start a call with MS Lync using its API
        /// </summary>
        /// <param name="_mode">audio, video,chat, or appshare</param>
        /// <param name="_param">uri to be used by MS Lync to call the user</param>
        public void FireMSLync(MediaTypes _mode, String _param)
        {            
            // Wraps the single participant in a list for the list overload, which may still turn
            // it into a tel: or sip: URI.
            List<String> uri = new List<String>();
            uri.Add(_param);
            FireMSLync(_mode, uri);

            return;
        }

        /// <summary>
        /// Start a call with MS Lync using its API
        /// </summary>
        /// <param name="_mode">audio, video,chat, or appshare</param>
        /// <param name="_participantsUri">Uri to be used by MS Lync to call the user- Can be only 1. Means 1 to 1 call</param>
        private void FireMSLync(MediaTypes _mode, List<String> _participantsUri)
        {
            // A running client is needed before the automation API is used; without one the
            // request is dropped after logging.
            if (LyncClient.GetClient() == null)
            {
                log.Error("Lync seems not to be running");
                return;
            }

            #region Setup of MS Lync Parameters

            Dictionary<AutomationModalitySettings, Object> ClLyncAutomationModalitySettings = new Dictionary<AutomationModalitySettings, Object>();
            List<String> participantsURI = new List<String>();

            foreach (String strUri in _participantsUri)
            {
                String _participant;

                // A participant that matches IsValidPhoneNumber becomes "tel:" plus the value.
                // Otherwise, in audio, IM or screen mode, "sip:" is prefixed unless the value
                // already contains it. Example: "user@host" in IM mode becomes "sip:user@host". In
                // any other mode a non-phone participant is dropped.
                if(IsValidPhoneNumber(strUri))
                {
                    _participant = "tel:" + strUri;
                    participantsURI.Add(_participant);
                }
                else
                {
                    if (_mode == MediaTypes.MEDIA_TYPE_AUDIO || _mode == MediaTypes.MEDIA_TYPE_IM || _mode == MediaTypes.MEDIA_TYPE_SCREEN)
                    {
                        if (strUri.Contains("sip:"))
                        {
                            _participant = strUri;
                        }
                        else
                        {
                            _participant = "sip:" + strUri;
                        }
                        participantsURI.Add(_participant);
                    }
                }
            }

            // Starts as -1 cast to the enum and stays that way when the mode matches none of the
            // four single values below, such as a combined audio and video flag.
            AutomationModalities ClLyncFireMode = unchecked((AutomationModalities)(-1));

            if (_mode == MediaTypes.MEDIA_TYPE_AUDIO)
            {
                ClLyncFireMode = AutomationModalities.Audio;
            }
            if (_mode == MediaTypes.MEDIA_TYPE_IM)
            {
                ClLyncFireMode = AutomationModalities.InstantMessage;
            }
            if (_mode == MediaTypes.MEDIA_TYPE_VIDEO)
            {
                ClLyncFireMode = AutomationModalities.Video;
            }

            if (_mode == MediaTypes.MEDIA_TYPE_SCREEN)
            {
                ClLyncFireMode = AutomationModalities.SharedDesktop;
                // The SharedDesktop setting key is looked up by name at runtime and added with a
                // null value.
                AutomationModalitySettings sharedDesktop = (AutomationModalitySettings)System.Enum.Parse(typeof(AutomationModalitySettings), "SharedDesktop");
                ClLyncAutomationModalitySettings.Add(sharedDesktop, null);
            }

            #endregion

            // The conversation starts asynchronously. The callback runs when Lync completes it,
            // brings the conversation window to the front, and logs an OperationException instead
            // of throwing it.
            LyncClient.GetAutomation().BeginStartConversation(ClLyncFireMode, participantsURI, ClLyncAutomationModalitySettings, delegate (IAsyncResult result)
            {
                try
                {
                    IntPtr hWnd = LyncClient.GetAutomation().EndStartConversation(result).Handle;
                    SetForegroundWindow(hWnd);
                }
                catch (OperationException ex)
                {
                    log.Error("Error when starting Lync: " + ex.Message);
                }
            }, null);
        }


        /// <summary>
        ///		This method toggles the provider's register status for presence - AppStarting and AppRunning
        ///		This is used to update the presence for multiple people instead of just one user
        /// </summary>
        /// <param name="appState"></param>
        public void SetIMProviderStatus(ApplicationState appState)
        {
            // Open the key and get information about the application.
            RegistryKey myKey = Registry.CurrentUser;
            // Opens the host's contact card key under HKEY_CURRENT_USER for writing. If the key is
            // missing it is not created, and the method returns after logging.
            string thisKey = RegistryEntries.REGKEY_CONTACTCARD_PATH + hostApplication;
            RegistryKey rkAppAcl = myKey.OpenSubKey(thisKey, true);
            if (rkAppAcl == null)
            {
                log.Debug("Could not check the application status - error openning registry key: " + thisKey);
                return;
            }

            // Whatever the entry held before, the new ApplicationState is written below as a DWORD
            // under the same entry name, replacing it.
            Object currentValue = rkAppAcl.GetValue(RegistryEntries.REGKEY_CONTACTCARD_ENTRY);
            String strValue = null;

            if (currentValue != null)
            {
                strValue = Convert.ToString(currentValue);
            }

            // Update the value in the registry key.
            rkAppAcl.SetValue(RegistryEntries.REGKEY_CONTACTCARD_ENTRY, appState, RegistryValueKind.DWord);

            rkAppAcl.Close();
        }

        public string GetHostApplicationName()
        {
            // Same subkey name that SetIMProviderStatus appends to the registry path.
            return hostApplication;
        }

        #endregion Local methods

        #region Not supported (dummy methods)

        public void SetACLPresence(Boolean useACL)
        {
            // Logs and throws NotImplementedException; the flag is not stored or applied.
            log.Error("SetACLPresence is not supported in this version");            
            throw new NotImplementedException();
        }

        #endregion
    } // end of class Connector
}
