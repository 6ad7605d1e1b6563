/*
 * Exposes COM-visible implementations of UCCollaborationLib interfaces that a host application
 * calls to look up contacts and start conversations, plus a .NET Remoting server that relays
 * messages to remote listeners. AutomationPridalor.getInstance lazily builds shared static
 * collaborators: an occaInterface connector, an extensionConnector and an address-book search.
 * StartConversation works out a mode and a destination, then hands them either to the connector on
 * a worker thread or to extensionConnector.PublishMessage, which fans them out to MessageArrived
 * subscribers. Presence events from the connector flow back through extensionConnector.SetPresence
 * into contacts held by the contact manager. GroupCollectionPridalor exposes the contact list as
 * one group, and AsyncPridalor delivers a lookup result through a delayed callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using UCCollaborationLib;
using System.Collections;
using System.Timers;
using System.Xml.Serialization;
using occaInterface;
using log4net;
using log4net.Config;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Group = UCCollaborationLib.Group;
using GroupCollection = UCCollaborationLib.GroupCollection;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using contactcard.remote;
using olkContactCardLibrary;

namespace fenlaVik
{
    /// <summary>
    /// Remoting server object: it marshals itself over TCP so remote clients can subscribe to
    /// MessageArrived, and it applies incoming presence changes to contacts in the shared contact
    /// manager.
    /// </summary>
    public class extensionConnector : MarshalByRefObject, IServerObject
    {
        private static readonly ILog log = LogManager.GetLogger("ExtensionConn");

        /// <summary>
        /// Used twice: as the TCP channel name and as the URI under which this instance is
        /// published by RemotingServices.Marshal.
        /// </summary>
        private static string serverURI = "contactcard.server.remote";
        private static string REMOTECONFIG_FILE_NAME = "remoteconfiguration.xml";
        /// <summary>
        /// Static, so the settings file is read at most once per process once a load or default
        /// creation succeeds, and every instance shares the result.
        /// </summary>
        private static XmlSerializer sdkSerializer = new XmlSerializer(typeof(settings));
        private static settings settings = null;
        /// <summary>
        /// Only PublishMessage changes this counter. It starts at 100 and wraps back to 101 as
        /// described there.
        /// </summary>
        private static int ReqId = 100;  // Sequential connection ID

        /// <summary>
        /// Set to true only at the end of a successful constructor. SafeInvokeMessageArrived
        /// returns early while it is false, so no listener is called if the channel could not be
        /// registered.
        /// </summary>
        bool serverActive = false;
        TcpServerChannel serverChannel;
        ObjRef internalRef;
        ContactManagerPridaLor _contactManager;

        // Delegate declaration.
        public event MessageArrivedEvent MessageArrived;
        
        /// <summary>
        /// Loads the static settings from remoteconfiguration.xml, preferring the application-data
        /// folder and falling back to the current directory. If the file is missing or unreadable,
        /// it writes defaults (localhost, port 8383) to that same path so later runs find a file.
        /// </summary>
        private void ReadRemoteSettings()
        {
            string path = null;
            FileStream fileStream = null;
            string contactFilePath = null;

            if (settings == null)
            {
                log.Debug("ReadRemoteSettings");

                // contactFilePath is assigned only when the application-data folder can be
                // resolved, so it stays null otherwise.
                if (ContactManagerPridaLor.GetAppdataPath(ref path))
                {
                    //Combine the path plus Pridalor...
                    contactFilePath = Path.Combine(path, REMOTECONFIG_FILE_NAME);
                }

                try
                {
                    // A bare file name resolves against the process's current directory.
                    if (string.IsNullOrEmpty(contactFilePath))
                    {
                        contactFilePath = REMOTECONFIG_FILE_NAME;
                    }

                    fileStream = new FileStream(contactFilePath, FileMode.Open, FileAccess.Read);
                    log.Info("Opened contact file: " + contactFilePath);
                    // The cast uses the typed serializer for settings, so a file whose root
                    // element does not match throws and ends up in the catch below.
                    settings = (settings)sdkSerializer.Deserialize(fileStream);
                }
                catch (Exception ex)
                {
                    // Every read or parse failure is only logged, which leaves settings null so
                    // the default block below runs.
                    log.Error("Error reading remote settings file : " + ex);
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }

            // contactFilePath is never null here: the try block assigns it before anything in it
            // can throw, so the defaults are written where the read was attempted.
            if (settings == null)
            {
                TextWriter tx = null;

                settings = new settings();
                settings.server = "localhost";
                settings.port = "8383";
                tx = new StreamWriter(contactFilePath);
                sdkSerializer.Serialize(tx, settings);
                tx.Close();
            }
        }

        // Delegate wrapper.
        private void SafeInvokeMessageArrived(string _message, string _contactID, string _mode, string _destination)
        {
            // Messages arriving before the remoting server is up are dropped, including any
            // setPresence request they carry.
            if (this.serverActive == false)
            {
                return;
            }

            if (this.MessageArrived != null)
            {
                MessageArrivedEvent l_ListenerToNotify = null;
                // Working on a snapshot of the invocation list means listeners removed with -=
                // during the loop do not change what is being iterated.
                Delegate[] delegates = MessageArrived.GetInvocationList();

                foreach(Delegate d in delegates)
                { 
                    try
                    {
                        l_ListenerToNotify = (MessageArrivedEvent)d;
                        l_ListenerToNotify(_message, _contactID, _mode, _destination);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Could not reach the destination: " + ex.Message);
                        // Any listener that throws, for example a remote client that has gone
                        // away, is unsubscribed so later messages skip it. The other listeners are
                        // still called.
                        MessageArrived -= l_ListenerToNotify;
                    }
                }

                // The local presence update runs only after listeners are notified, and only when
                // at least one listener was subscribed, because this check sits inside the
                // MessageArrived null check. _mode carries the presence mode string.
                if (_message.Contains("setPresence"))
                {
                    log.Debug("Set contact presence");
                    SetPresence(_contactID, _mode);
                }
            }
        }

        /// <summary>
        /// Searches all contacts, not only current ones, and sets no custom location.
        /// </summary>
        public void SetPresence(string strContact, string strMode)
        {
            SetPresenceAndLocation(strContact, strMode, null, false);
        }

        public void SetPresence(string strContact, string strMode, string strCustomLocation, bool bUseOnlyCurrentContacts = false)
        {
            SetPresenceAndLocation(strContact, strMode, strCustomLocation, bUseOnlyCurrentContacts);
        }

        /// <summary>
        /// Asks every group in the contact manager to force presence subscriptions again. It is
        /// called when the presence service reconnects after being disconnected.
        /// </summary>
        public void SetPresenceSubscriptionForAll()
        {
            log.Debug("SetPresenceSubscriptionForAll");
            foreach (GroupPridalor gr in _contactManager.Groups)
            {
                gr.ForcePresenceSubscriptionForAll(true);
            }
        }

        /// <summary>
        /// Finds the contact by URI, sets its availability, its note and optionally its custom
        /// location, then raises a change for exactly those fields. A contact that is not found is
        /// only logged.
        /// </summary>
        public void SetPresenceAndLocation(string contact, string presencemode, string customLocation, bool bUseOnlyCurrentContacts = false)
        {
            log.Debug("Try to set presence from: " + contact + " to: " + presencemode + " using only current contacts: " + bUseOnlyCurrentContacts);
            ContactPridaLor tmpOutContact = null;

            // bUseOnlyCurrentContacts is passed through to the contact manager, which decides how
            // far the search goes. A null out value means no match.
            _contactManager.GetContactByUriEx(contact, out tmpOutContact, bUseOnlyCurrentContacts);

            if (tmpOutContact != null)
            {
                ContactInformationChangedEventDataPridaLor changedTypes = new ContactInformationChangedEventDataPridaLor();
                // The text mode is converted to a ContactAvailability by the contact manager,
                // while the raw text is also kept as PresenceNote below.
                ContactAvailability _contactPresenceStatus = ContactManagerPridaLor.ConvertPresenceStatus(presencemode);

                // Availability and activity id are always reported as changed. The department type
                // is added only when a custom location is given, because the location is stored in
                // that field.
                changedTypes.Add(ContactInformationType.ucPresenceAvailability);
                changedTypes.Add(ContactInformationType.ucPresenceActivityId);

                if (!string.IsNullOrEmpty(customLocation))
                {
                    tmpOutContact.PresenceCustomLocation = customLocation;
                    changedTypes.Add(ContactInformationType.ucPresenceDepartment);
                }

                log.Debug("Try to set presence from: " + tmpOutContact.GetHashCode());
                // The status and note must be set before ChangePresence, which receives the
                // contact and the list of changed types.
                tmpOutContact.PresenceStatus = _contactPresenceStatus;
                tmpOutContact.PresenceNote = presencemode;
                tmpOutContact.ChangePresence(tmpOutContact, changedTypes);
            }
            else
            {
                log.Debug("user not found: " + contact);
            }
        }
    
        /// <summary>
        /// Gets the shared contact manager, loads the settings, then registers a TCP server channel
        /// and publishes this instance on it. Any failure is only logged, which leaves serverActive
        /// false.
        /// </summary>
        public extensionConnector()
        {
            log.Debug("Creating extension connector");
            this._contactManager = ContactManagerPridaLor.getInstance(fenlaVikOffice.olkversion);
            ReadRemoteSettings();

            try
            {
                // This config path is only written to the log. The channel settings come from the
                // Hashtable below.
                string s = System.IO.Directory.GetCurrentDirectory();
                s += "\\contactcardconnector.server.exe.config";

                log.Debug("Using server remote config file: " + s);

                // Create server channel to listen for incoming calls.

                // Pass the properties for the port setting and the server provider in order to change 
                // the port number.
                Hashtable tc = new Hashtable();
                // The port comes from the settings file, or is 8383 when defaults were created.
                tc["port"] = settings.port;
                tc["name"] = serverURI;     // To assign a channel name.
                tc["rejectRemoteRequests"] = true;  // Clients on this machine only: the full type filter below takes their event handlers.

                BinaryServerFormatterSinkProvider l_sinfo = new BinaryServerFormatterSinkProvider();
                l_sinfo.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;  // To solve MS security fix in .NET 4.0,

                // Create a server channel that listens on the port.
                //
                serverChannel = new TcpServerChannel(tc, l_sinfo);
                // The second argument disables channel security (no authentication or encryption).
                ChannelServices.RegisterChannel(serverChannel, false);

                // Publishes this existing instance under the channel name, so every client
                // connecting to that URI talks to this one object.
                internalRef = RemotingServices.Marshal(this, tc["name"].ToString());

                // Reached only if channel registration and marshaling both succeeded.
                serverActive = true;
            }
            catch (RemotingException ex)
            {
                log.Error("Could not start the server because of a remoting exception: " + ex.Message);
            }
            catch (Exception ex)
            {
                log.Error("Could not start the server because of a other exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Advances the request counter and then delivers the message to the subscribed listeners.
        /// </summary>
        public void PublishMessage(string _message, string _contactID, string _mode, string _destination)
        {
            ReqId++;

            // For example, after 65499 comes 65500, which meets the limit and is reset to 101, so
            // the counter stays between 101 and 65499 after the first wrap.
            if (ReqId >= 65500) //Reset each 65500 conversations
            {
                log.Debug("Reset Req ID to 101");
                ReqId = 101;
            }

            SafeInvokeMessageArrived(_message, _contactID, _mode, _destination);
        }
    }

    /// <summary>
    /// COM-visible group collection holding a single group built at construction. It supports
    /// Count, enumeration and indexing.
    /// </summary>
    [ComVisible(true)]
    public class GroupCollectionPridalor : GroupCollection, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint {
        private static readonly ILog log = LogManager.GetLogger("GroupCollection");

        private List<GroupPridalor> groupCollection = new List<GroupPridalor>();
        
        /// <summary>
        /// Builds one group ("GRP-OPEN") containing a ContactPridaLor for each entry in the contact
        /// manager's contact list, followed by a fixed self contact. An empty list still yields one
        /// group with just the self contact.
        /// </summary>
        public GroupCollectionPridalor(ContactManagerPridaLor contactMgn) {
            // Create a default Group
            GroupPridalor group = new GroupPridalor(contactMgn, "GRP-OPEN", "Group PridaLor");
            ContactPridaLor contact = null;

            ContactCardList l_contactlist = contactMgn.GetContactList();

            foreach (ContactCardType l_currentContact in l_contactlist.Contact)
            {
                contact = new ContactPridaLor(contactMgn, l_currentContact.primaryemail, l_currentContact.URI, l_currentContact.userID, l_currentContact.primaryemail, l_currentContact.presencestatus, l_currentContact.presencecustomlocation);
                group.AddContact(contact);
            }

            // This self entry is always added last, with availability "ucAvailabilityNone" and no
            // custom location.
            contact = new ContactPridaLor(contactMgn, "self@system", "SIP", "internalself@system", "internalself@system", "ucAvailabilityNone", "");
            group.AddContact(contact);

            this.groupCollection.Add(group);
        }

        /// <summary>
        /// Equals 1 for any instance, since the constructor adds exactly one group and nothing else
        /// adds more.
        /// </summary>
        public int Count {
            get {
                log.Debug("Group Collection Count property: " + groupCollection.Count);
                return this.groupCollection.Count;
            }
        }

        public IEnumerator GetEnumerator() {
            return groupCollection.GetEnumerator();
        }

        public GroupCollection GetGroupsByType(GroupType _groupType) {
            log.Debug("GetGroupsByType");
            throw new NotImplementedException();
        }

        public int IndexOf(Group _group) {
            log.Debug("IndexOf");
            throw new NotImplementedException();
        }

        public bool TryGetGroup(string _groupName, out Group _value) {
            log.Debug("TryGetGroup");
            throw new NotImplementedException();
        }

        /// <summary>
        /// An out-of-range index returns null instead of throwing, so COM callers must check the
        /// result. Valid indexes are 0 to Count - 1.
        /// </summary>
        public Group this[int _index]
        {
            get {
                if (_index >= 0 && _index < Count) {
                    GroupPridalor group = groupCollection.ElementAt<GroupPridalor>(_index);
                    return group;
                }

                return null;
            }
        }

        #region IConnectionPointContainer Members

        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IConnectionPoint Members

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// COM-visible asynchronous operation used for contact lookups. The constructor searches the
    /// groups for a contact and arms a one-shot timer whose handler passes the result to an
    /// _IContactsAndGroupsCallback.
    /// </summary>
    [ComVisible(true)]
    public class AsyncPridalor : AsynchronousOperation, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        // Private fields:
        private static int myCookie = 201;
        private static readonly ILog log = LogManager.GetLogger("AsyncPridalor");

        //From UCCORELIB_HELPFILE.CHM
        private enum HRESULT : long
        {
            S_FALSE = 0x0001,
            S_OK = 0x0000,
            // https://msdn.microsoft.com/en-us/library/8fwcswhf.aspx
            /// <summary> Win32 Error code: 'The parameter is incorrect.' in hex (0x80070057) </summary>
            E_INVALIDARG = 0x80070057,
            E_OUTOFMEMORY = 0x8007000E
        }

        /// <summary>
        /// These back the settable AsynchronousOperation properties. Nothing in this class changes
        /// them after construction.
        /// </summary>
        int _statuscode = 0;
        bool _isCompleted = false;
        bool _isSucceeded = false;

        object _callback;
        System.Timers.Timer exetutionTimer;
        ContactManagerPridaLor _contactManager;
        object _result;

        public AsyncPridalor()
        {
            log.Debug("AsyncPridalor");
        }

        /// <summary>
        /// Search and timer setup both happen here. The timer is armed only when a callback is
        /// given. The search runs whenever a contact manager is given, and _result stays null if no
        /// group knows lookupString.
        /// </summary>
        public AsyncPridalor(object _contactsAndGroupsCallback, ContactManagerPridaLor contactMgn, string lookupString)
        {
            log.Debug("AsyncPridalor with parameters");
            _callback = _contactsAndGroupsCallback;
            _contactManager = contactMgn;

            // exetutionTimer is always null in a fresh instance, so this depends only on whether a
            // callback was supplied.
            if (_callback != null && exetutionTimer == null)
            {
                // Fires once, 2000 ms later, on a thread-pool thread, since AutoReset is false.
                // The caller gets this operation object back before OnLookup runs.
                exetutionTimer = new System.Timers.Timer(2000); //Execute it 2s
                exetutionTimer.Elapsed += new ElapsedEventHandler(executionTimer_Elapsed);
                exetutionTimer.AutoReset = false;
                exetutionTimer.Enabled = true;
            }

            if (contactMgn != null)
            {
                Contact tmpOutContact = null;

                //Find the contact...
                foreach (GroupPridalor gr in _contactManager.Groups)
                {
                    // The search stops at the first group that finds the contact, so earlier
                    // groups win when several groups hold it.
                    if (gr.TryGetContact(lookupString, out tmpOutContact))
                    {
                        log.Debug("The contact was found");

                        break;
                    }
                }

                // _result is assigned only on a match, so OnLookup receives null when nothing was
                // found.
                if (tmpOutContact != null)
                {
                    _result = tmpOutContact;

                }
            }
        }

        /// <summary>
        /// Delivers the lookup to the callback as OnLookup(contact manager, result, this
        /// operation). Errors, including a callback that does not implement
        /// _IContactsAndGroupsCallback (the as-cast then gives null), are only logged.
        /// </summary>
        private void executionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            exetutionTimer.Enabled = false;

            try
            {
                // The as-cast is needed because the callback arrives as an untyped COM object.
                UCCollaborationLib._IContactsAndGroupsCallback l_onLookup_call = _callback as UCCollaborationLib._IContactsAndGroupsCallback;
                l_onLookup_call.OnLookup(_contactManager, _result, this);
                log.Debug("OnLookup: Execution done");
            }
            catch (Exception ex)
            {
                log.Debug("Error within timer elapsed method", ex);
            }            
        }

        #region AsynchronousOperation

        //
        // Summary:
        //     User data
        public object AsyncState
        {
            get
            {
                return 0;
            }
        }

        //
        // Summary:
        //     Cancel operation
        public void CancelOperation()
        {
            throw new NotImplementedException();
        }
        //
        // Summary:
        //     Diagnostic code associated with the Asynchronous Operation
        public int DiagnosticCode
        {
            get
            {
                return 0;
            }
        }
        //
        // Summary:
        //     Indicates if this AsynchronousOperation can be cancelled
        public bool IsCancelable
        {
            get
            {
                return true;
            }
        }
        //
        // Summary:
        //     Indicates if the asynchronous operation has completed.
        public bool IsCompleted
        {
            get
            {
                return _isCompleted;
            }

            set
            {
                _isCompleted = value;
            }

        }
        //
        // Summary:
        //     Indicates if the asynchronous operation succeeded
        public bool IsSucceeded
        {
            get
            {
                return _isSucceeded;
            }

            set
            {
                _isSucceeded = value;
            }

        }
        //
        // Summary:
        //     Return completion status code of operation
        public int StatusCode
        {
            get
            {
                log.Debug("StatusCode");
                return _statuscode;
            }
            set
            {
                _statuscode = value;
            }

        }
        #endregion

        public void CallbackMethod(IAsyncResult ar)
        {
            log.Debug("Call back");
        }

        #region IConnectionPointContainer Members

        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns this object for any requested interface id, so the caller always gets this
        /// instance as its connection point.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            ppCP = this;
        }

        #endregion

        #region IConnectionPoint Members

        /// <summary>
        /// Hands out cookies from a static counter starting at 201, shared by all instances. The
        /// sink itself is not stored.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// COM-visible automation entry point. It is used as a process-wide singleton that routes
    /// conversation requests and presence events between the host application, the occaInterface
    /// connector and the extensionConnector.
    /// </summary>
    [ComVisible(true)]
    public class AutomationPridalor : UCCollaborationLib.IAutomation, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        private static readonly ILog log = LogManager.GetLogger("Automation");
        
        /// <summary>
        /// These static collaborators are created lazily, and each one only once, in getInstance.
        /// The remaining methods check _connector and _extensionConnector for null before use.
        /// </summary>
        private static AutomationPridalor _automation = null;

        private static string _hostapplicationname = null;

        private static AddressBookSearch _exchangeServer = null;
        /// <summary>
        /// Reused scratch list for address-book results in the video fallback of StartConversation.
        /// It is cleared before each search.
        /// </summary>
        private List<occaInterface.ContactObject> _exchangeGlobalCollection = new List<occaInterface.ContactObject>();
        private List<ContactPridaLor> _exchangeCollection = new List<ContactPridaLor>();

        private static occaInterface.Connector _connector = null;
        private static extensionConnector _extensionConnector = null;

        private enum PresenceServiceStates
        {
            Connecting = -1,
            Disconnected = 0,
            Connected = 1
        }

        private System.Threading.Thread conversation_worker;
        /// <summary>
        /// Starts as Connecting, so a first Connected event is not treated as a reconnection after
        /// a disconnect.
        /// </summary>
        private AutomationPridalor.PresenceServiceStates currentPresenceServiceState = AutomationPridalor.PresenceServiceStates.Connecting;

        public AutomationPridalor()
        {
        }

        /// <summary>
        /// Singleton implementation for the class (only a shared instance is used)
        /// </summary>
        /// <returns></returns>
        public static AutomationPridalor getInstance()
        {
            //Lets create the need objects
            if (_automation == null)
            {
                //Create an new instance
                log.Debug("Create the automation");
                _automation = new AutomationPridalor();
            }

            // Each collaborator is checked and created on its own, so a later call retries any
            // that are still null, such as a connector whose getInstance returned null.
            if (_connector == null)
            {
                //Create an new instance
                log.Debug("Create the conector");
                _connector = occaInterface.Connector.getInstance();

                if (_connector != null) {
                    string tmpHostApplicationName = _connector.GetHostApplicationName();

                    // The registry helpers run only when the connector reports a non-empty host
                    // application name. They set the host name, make this the default IM provider
                    // and mark its status as starting.
                    if (!string.IsNullOrEmpty(tmpHostApplicationName))
                    {
                        log.Debug("Host application identified: " + tmpHostApplicationName);
                        registry.SetHostAppName(tmpHostApplicationName);
                        registry.SetDefaultIMProvider();
                        registry.SetIMProviderStatusStarting();
                    }
                } 
            }

            // Building the extensionConnector here starts its remoting server as well.
            if (_extensionConnector == null)
            {
                log.Debug("Create the extension conector");
                _extensionConnector = new extensionConnector();
            }

            if (_exchangeServer == null)
            {
                //Create the exchange server mechanism, if needed
                log.Debug("Create the exchange search mechanism");
                _exchangeServer = AddressBookSearch.getInstance();
            }

            // The hash code in this log line lets separate calls be checked for receiving the same
            // shared instance.
            log.Debug("Automation instance: " + _automation.GetHashCode());

            return _automation;
        }

        /// <summary>
        /// Does the same registry setup as getInstance, for a host name supplied from outside.
        /// </summary>
        public static void SetHostApplicationName(string host)
        {
            _hostapplicationname = host;
            registry.SetHostAppName(_hostapplicationname);
            registry.SetDefaultIMProvider();
            registry.SetIMProviderStatusStarting();
        }

        /// <summary>
        /// The parameter is ignored. The value returned is the one last stored by
        /// SetHostApplicationName, or null.
        /// </summary>
        public static string GetHostApplicationName(string host)
        {
            return _hostapplicationname;
        }

        #region IConversationManager

        //
        // Summary:
        //     Gets a ConversationWindow (TUIAutomationLib_Idl.ConversationWindow) or null for
        //     a conversation
        //
        // Parameters:
        //   _conversation:
        //     A UCCollaborationLib.Conversation
        public ConversationWindow GetConversationWindow(Conversation _conversation)
        {
            log.Debug("GetConversationWindow");
            throw new NotImplementedException();
        }

        //
        // Summary:
        //     Join a conference with the native client
        //
        // Parameters:
        //   _conferenceUrl:
        //     Join Conference URI
        public ConversationWindow JoinConference(string _conferenceUrl)
        {
            log.Debug("JoinConference");
            throw new NotImplementedException();
        }

        public AsynchronousOperation JoinConferenceEx(string _conferenceUrl, int _parentHWND = 0, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _callback = null, object _state = null)
        {
            log.Debug("JoinConferenceEx");
            throw new NotImplementedException();
        }

        //
        // Summary:
        //     Launch the <Add Contact Wizard>
        //
        // Parameters:
        //   _contactEmail:
        //     Email of the new contact
        public void LaunchAddContactWizard(string _contactEmail = "0")
        {
            log.Debug("LaunchAddContactWizard");
            throw new NotImplementedException();
        }

        //
        // Summary:
        //     Start a conversation with the Native contact/conversation window
        //
        // Parameters:
        //   _conversationModes:
        //     Conversation mode
        //
        //   _participantUris:
        //     Participant's Uri
        //
        //   _contextTypes:
        //     Context types parameters
        //
        //   _contextDatas:
        //     Context datas
        public ConversationWindow StartConversation(AutomationModalities _conversationModes, string[] _participantUris, AutomationModalitySettings[] _contextTypes, object[] _contextDatas)
        {
            log.Debug("StartConversation");
            throw new NotImplementedException();
        }

        //
        // Summary:
        //     Start a conversation, without using the native conversation window
        //
        // Parameters:
        //   _conversationModes:
        //     Conversation mode
        //
        //   _participantUris:
        //     Participant's Uri
        //
        //   _contextTypes:
        //     Context types parameters
        //
        //   _contextDatas:
        //     Context datas
        //
        //   _callback:
        //     Callback = IUnknown = IDispatch
        //
        //   _state:
        //     Cookie provided in callback
        public AsynchronousOperation StartConversationEx(AutomationModalities _conversationModes, string[] _participantUris, AutomationModalitySettings[] _contextTypes, object[] _contextDatas, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant]object _callback, [Optional]object _state)
        {
            log.Debug("StartConversationEx");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Chooses a mode and destination from the modality and the participant and context arrays,
        /// then starts the conversation through the connector on a worker thread, or through the
        /// extension connector when no connector exists. The returned window is a new
        /// ConversationWindowPridaLor for every call, even when no destination was found.
        /// </summary>
        public ConversationWindow StartConversation(AutomationModalities _conversationModes, System.Array _participantUris,
            System.Array _contextTypes, System.Array _contextDatas) {
            ConversationWindowPridaLor cwOutput = new ConversationWindowPridaLor();
            string tmpDebug = "";
            string tmpConatact = string.Empty;
            string tmpMode = "audio";
            string tmpDestination = "";
            string tmpOriginator = "";

            log.Debug("StartConversation: " + _conversationModes.ToString());

            // tmpOriginator becomes the first non-empty participant URI. The chosen contact later
            // in this method is element 0, which can differ when that element is empty.
            if (_participantUris != null && _participantUris.Length > 0)
            {
                tmpDebug = "";
                foreach(string s in _participantUris) {
                    if (string.IsNullOrEmpty(tmpOriginator))
                    {
                        tmpOriginator = s;
                    }

                    tmpDebug = tmpDebug + s + " ";
                }

                log.Debug("Participants: " + tmpDebug);
            }

            if (_contextTypes != null && _contextTypes.Length > 0)
            {
                tmpDebug = "";
                foreach(Object  o in _contextTypes){
                    tmpDebug = tmpDebug + o.ToString() + " ";
                }

                log.Debug("Context types: " + tmpDebug);
            }

            if (_contextDatas != null && _contextDatas.Length > 0)
            {
                tmpDebug = "";
                foreach (Object o in _contextDatas)
                {
                    tmpDebug = tmpDebug + o.ToString() + " ";
                }

                log.Debug("Context datas: " + tmpDebug);
            }

            tmpDebug = "";

            // For audio, the destination comes first from the context data at the same index as
            // the RemoteEndpointUri context type. For example, types [X, RemoteEndpointUri] with
            // data [a, b] give index 1 and destination b.
            if (_conversationModes == AutomationModalities.uiaConversationModeAudio)
            {
                log.Debug("Try to start an audio call");
                tmpMode = "audio";
                //Get the phone number
                tmpConatact = (string)_participantUris.GetValue(0);
                tmpDebug = "searching for the number";
                int i = -1;

                bool foundnumber = false;

                // _contextTypes must be non-null here, because it is enumerated without the null
                // check used above.
                foreach (Object o in _contextTypes)
                {
                    i++;
                    if (AutomationModalitySettings.uiaConversationContextRemoteEndpointUri == (AutomationModalitySettings)o)
                    {
                        foundnumber = true;
                        break;
                    }
                }

                // i is the position of the matching type, used as the index into the parallel
                // _contextDatas array.
                if (foundnumber)
                {
                    tmpDestination = (string)_contextDatas.GetValue(i); //Get the data...
                    tmpDebug = "Found valid number to call: " + tmpDestination;
                }

                // Fallbacks when no endpoint context exists: the first non-empty participant is
                // used if it looks like a phone number, otherwise if it parses as a mail address.
                // If neither matches, tmpDestination stays empty.
                if (foundnumber == false) //It could happen with OL2010
                {
                    log.Debug("no valid number found yet (probably it is OLK 2010) - try the first participant: " + tmpOriginator);

                    if (IsValidPhoneNumber(tmpOriginator))
                    {
                        tmpDestination = tmpOriginator;
                        tmpDebug = "Found valid number to call: " + tmpDestination;
                    }
                    else
                    {
                        //Try to see if it could be a Lync call ...
                        tmpDebug = "Try MS Lync call to: " + tmpOriginator;
                        log.Debug(tmpDebug);

                        //It could be a mail address
                        if (IsValidEmail(tmpOriginator))
                        {
                            log.Debug("It is probably a Lync number: " + tmpOriginator + " try the MS Lync call");
                            tmpDestination = tmpOriginator;
                            foundnumber = true;
                        }
                    }
                }
            }

            // For instant messages, every participant is joined with ';' into both contact and
            // destination, so participants a and b give "a;b".
            if (_conversationModes == AutomationModalities.uiaConversationModeInstantMessage)
            {
                if (_participantUris.Length > 0)
                {
                    tmpConatact = String.Join(";", (string[])_participantUris);
                    tmpDebug = "Start CHAT with: " + tmpConatact;
                    tmpDestination = tmpConatact;
                    tmpMode = "chat";
                }
                else
                {
                    log.Error("Could not find any participant for this Chat session");
                }
            }

            // For video, the first participant is looked up on the connector's server. Video is
            // used only when the match has a PrimaryNumber that is neither empty nor "0".
            // Otherwise the mode falls back to audio with a number taken from the address-book
            // search.
            if (_conversationModes == AutomationModalities.uiaConversationModeVideo)
            {
                log.Debug("Try to start Video");
                tmpConatact = (string)_participantUris.GetValue(0);
                occaInterface.ContactObject tmpOutContact = new occaInterface.ContactObject();
                bool foundInServer = false;

                //Try to find the user in the server - and so start the chat
                foundInServer = FindContact(tmpConatact.ToLower(), ref tmpOutContact);

                if (foundInServer && !string.IsNullOrEmpty(tmpOutContact.PrimaryNumber) && tmpOutContact.PrimaryNumber != "0")
                {
                    tmpDestination = tmpConatact;
                    tmpDebug = "Start Video with: " + tmpConatact;
                    tmpMode = "video";
                }
                else
                {
                    try
                    {
                        tmpMode = "audio";
                        log.Debug("Searching in the AD to start an audio call: " + tmpConatact.ToLower());

                        if (_exchangeServer.LoggedIn)
                        {

                            // Clearing first stops results from an earlier call leaking into this
                            // search.
                            _exchangeGlobalCollection.Clear();

                            if (_exchangeServer.Search(tmpConatact.ToLower(), ref _exchangeGlobalCollection))
                            {
                                log.Debug("Found valid contacts in the exchange server: " + _exchangeGlobalCollection.Count);

                                // Each contact with a non-empty PrimaryNumber overwrites the
                                // destination, so the last such contact in the result list is the
                                // one called.
                                foreach (occaInterface.ContactObject co in _exchangeGlobalCollection)
                                {
                                    if (!string.IsNullOrEmpty(co.PrimaryNumber))
                                    {
                                        tmpDestination = co.PrimaryNumber;
                                        tmpDebug = "Found valid number to call in the exchange server: " + tmpDestination;
                                    }
                                }

                                // When no result carried a number, the destination stays empty and
                                // only the log message records it.
                                if (string.IsNullOrEmpty(tmpDestination))
                                {
                                    tmpDebug = "Not found number to call in the exchange server: " + tmpConatact.ToLower();
                                }
                            }
                            else
                            {
                                tmpDebug = "Not found valid contacts in the exchange server: " + tmpConatact.ToLower();
                            }
                        }
                        else
                        {
                            tmpDebug = "Could not logged in MS exchange: " + tmpConatact.ToLower();
                        }
                    }
                    catch (Exception ex)
                    {
                        tmpDebug = "Searching in the AD, error: " + ex.Message;
                    }
                }
            }

            log.Debug(tmpDebug);
            tmpDebug = "Ansible conversation: " + tmpConatact + " mode:" + tmpMode;

            try
            {
                // A present connector takes priority. The extension path is used only when
                // occaInterface.Connector.getInstance returned null.
                if (_connector != null)
                {
                    log.Debug("ACCA and Fusion or 3rd party conversation");

                    // The job carries the chosen values to the worker thread. Originator holds the
                    // contact, while the connector call uses only Mode and Destination.
                    ConversationJob l_convJob = new ConversationJob();
                    l_convJob.Destination = tmpDestination;
                    l_convJob.Mode = tmpMode;
                    l_convJob.Originator = tmpConatact;
                    // The connector call runs on its own thread so StartConversation returns
                    // without waiting for it. The field keeps only the most recent worker.
                    this.conversation_worker = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.PerformConversation));
                    this.conversation_worker.Start(l_convJob);
                }
                else {
                    log.Debug("ACCA and Chrome extension conversation");
                    // Remote listeners receive "startconversation" with the contact, mode and
                    // destination, provided the extension server started.
                    _extensionConnector.PublishMessage("startconversation", tmpConatact, tmpMode, tmpDestination);
                }

            }
            catch (Exception ex)
            {
                log.Debug("Start conversation error: " + ex.Message);
            }

            // Errors raised while dispatching are only logged above, so the caller receives a
            // window object either way.
            return cwOutput;
        }


        private void PerformConversation()
        {
            if (_connector != null)
            {
                log.Debug("Start conversation");
            }
        }

        /// <summary>
        /// Worker thread entry point. It unpacks the ConversationJob and asks the connector to
        /// start the conversation with its mode and destination.
        /// </summary>
        private void PerformConversation(object data)
        {
            if (_connector != null)
            {
                ConversationJob l_convJob = (ConversationJob)data;
                
                log.Debug("Start conversation");
                _connector.StartConversation(l_convJob.Mode, l_convJob.Destination);
            }
        }

        /// <summary>
        /// Method used to load all personal contacts from the server
        /// </summary>
        /// <returns></returns>
        public bool LoadAllPersonalContacts(string address, ref List<occaInterface.ContactObject> _contactsCollection)
        {
            log.Debug("Load all private contacts from the server");
            // Uses a suffix search for address. stype is fixed here, so the UNDEFINED check below
            // never fails and only the connector's presence matters.
            occaInterface.searchType stype = occaInterface.searchType.SUFFIX;

            if (_connector != null && stype != occaInterface.searchType.UNDEFINED)
            {
                if (_connector.FindAllPersonalContacts(stype, address, ref _contactsCollection) == true)
                {
                    log.Debug("Server result: " + _contactsCollection.Count);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Classifies the address as a mail address, a phone number or a plain suffix, in that
        /// order, then asks the connector to fill contactInfo. It returns true only when the
        /// connector reports a match.
        /// </summary>
        public bool FindContact(string address, ref occaInterface.ContactObject contactInfo)
        {
            if (string.IsNullOrEmpty(address))
            {
                log.Error("Invalid parameters to search an user - search parameter is null or empty");
                return false;
            }

            log.Debug("FindContact in the server: " + address);
            occaInterface.searchType stype = occaInterface.searchType.UNDEFINED;

            // Trimming can leave an empty string. A whitespace-only input fails all three checks
            // below and remains UNDEFINED.
            address = address.Trim();

            // Order matters: a mail address is tried first, then a phone number, and anything else
            // non-empty becomes a suffix search. For example "12-34" is TELNUM and "smith" is
            // SUFFIX.
            if (IsValidEmail(address))
            {
                stype = occaInterface.searchType.MAIL;
            }
            else
            {
                if (IsValidPhoneNumber(address)) stype = occaInterface.searchType.TELNUM;
                else
                {
                    if (!string.IsNullOrEmpty(address)) stype = occaInterface.searchType.SUFFIX;
                }
            }

            // An UNDEFINED type is logged here and then skipped by the connector check below, so
            // the method returns false.
            if (stype == occaInterface.searchType.UNDEFINED)
                log.Error("Invalid parameters to search an user: " + address.ToString());

            // Without a connector the method returns false even for a well-formed address.
            if (_connector != null && stype != occaInterface.searchType.UNDEFINED)
            {
                if (_connector.FindContact(stype, address, ref contactInfo) == true)
                {
                    log.Debug("Server result: " + contactInfo.Name + " id (" + contactInfo.Id + ") status (" + contactInfo.PresenceStatus + ")");
                    return true;
                }
            }

            return false;
        }

        public void ForcePresenceSubscription(string address_id)
        {
            log.Debug("ForcePresenceSubscription");
            if (string.IsNullOrEmpty(address_id))
            {
                log.Error("Invalid parameters for presence subscription - user ID can not be null or empty");
                return;
            }

            if (_connector != null)
            {
                _connector.SubscribeForPresence(address_id);
            }
        }

        /// <summary>
        /// Wires connector presence and service-state events to the two handlers below. Calling it
        /// twice adds each handler twice.
        /// </summary>
        public void SubscriberForEvents()
        {
            if (_connector != null)
            {
                _connector.PresenceHasChanged += new occaInterface.Connector.PresenceHandler(_connector_PresenceHasChanged);
                _connector.PresenceServiceStateHasChanged += new occaInterface.Connector.PresenceServiceHandler(_connector_PresenceServiceStateHasChanged);
            }
        }

        /// <summary>
        /// Forwards a connector presence change to the extension connector. It searches only
        /// current contacts and passes the custom location. Any failure is logged, so the
        /// connector's event raising is not interrupted.
        /// </summary>
        public void _connector_PresenceHasChanged(object sender, occaInterface.PresenceData evt)
        {
            log.Debug("_connector_PresenceHasChanged");
            if (evt != null)
            {
                log.Debug("_connector_PresenceHasChanged: " + evt.UserId + " - " + evt.PresenceStatus);
                
                try
                {
                    if (_extensionConnector != null)
                    {
                        _extensionConnector.SetPresence(evt.UserId, evt.PresenceStatus, evt.PresenceCustomLocation, true);
                    }
                }
                catch (Exception ex)
                {
                    log.Debug("Failed to set presence: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Records the new service state and, when it changes from Disconnected to Connected,
        /// forces presence subscriptions for every group again. Nothing happens when no extension
        /// connector exists, and the state is then not recorded either.
        /// </summary>
        public void _connector_PresenceServiceStateHasChanged(object sender, int state)
        {
            log.Debug("_connector_PresenceServiceStateHasChanged");
            if (_extensionConnector != null) {
                AutomationPridalor.PresenceServiceStates lastState = this.currentPresenceServiceState;
                // The integer is cast without a range check: -1, 0 and 1 map to Connecting,
                // Disconnected and Connected, and other values are kept as unnamed enum values.
                this.currentPresenceServiceState = (AutomationPridalor.PresenceServiceStates)state;

                log.Debug("_connector_PresenceServiceStateHasChanged: state was changed from " + lastState.ToString() + " to " + this.currentPresenceServiceState.ToString());

                if (this.currentPresenceServiceState == AutomationPridalor.PresenceServiceStates.Connected)
                {
                    // Only a Disconnected to Connected change resubscribes. Connecting to
                    // Connected, including the first connection after startup, only logs.
                    if (lastState == AutomationPridalor.PresenceServiceStates.Disconnected)
                    {
                        _extensionConnector.SetPresenceSubscriptionForAll();
                    }
                    else
                    {
                        //Reset all subscription and publish info again
                        log.Debug("_connector_PresenceServiceStateHasChanged: Not implemented. Last state: " + lastState.ToString());
                    }
                }
            }
        }
        #endregion

        public AsynchronousOperation StartConversationEx(AutomationModalities _conversationModes, Array _participantUris, Array _contextTypes, Array _contextDatas, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant]object _callback, [Optional]object _state)
        {
            log.Debug("StartConversationEx");
            throw new NotImplementedException();
        }

        public AsynchronousOperation JoinConferenceEx(string _conferenceUrl, long _parentHWND = 0, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _callback = null, object _state = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns true when System.Net.Mail.MailAddress accepts the string. Null, empty or badly
        /// formed input makes the constructor throw, which yields false.
        /// </summary>
        private static bool IsValidEmail(string email) {
            try {
                var addr = new System.Net.Mail.MailAddress(email);
                return true;
            }
            catch {
                return false;
            }
        }

        //Try to validate well formated telephone numbers
        private static bool IsValidPhoneNumber(string phonenumber) {
            // Accepts an optional leading '+', an optional digit group, an optional parenthesized
            // group, then digits, hyphens, dots or spaces, ending in a digit. "+49 (0) 123-456"
            // and "12" match, while "5" and "smith" do not. Null input throws inside Trim and
            // returns false.
            try {
                return Regex.IsMatch(phonenumber.Trim(), (@"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$"), RegexOptions.IgnoreCase);
            }
            catch (Exception ex) {
                log.Debug("Phone is invalid: " + ex.Message);
                return false;
            }
        }

        #region IConnectionPointContainer Members

        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IConnectionPoint Members

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Parameter object passed from StartConversation to the worker thread.
        /// </summary>
        public class ConversationJob
        {
            public string Originator { get; set; }
            public string Destination { get; set; }
            public string Mode { get; set; }
        }
    }
}
