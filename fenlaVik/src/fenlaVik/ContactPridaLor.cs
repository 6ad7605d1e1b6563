/*
 * Represents one contact to the client through COM. The constructor fixes the contact's name, URI,
 * IM address and starting presence, and GetContactInformation answers per-type queries from those
 * fields. The client calls FindConnectionPoint, which returns this object only for the
 * _IContactEvents interface, and then Advise, which stores the sink in myCallback and stops the
 * presence timer. ChangePresence delivers OnContactInformationChanged to that sink, and the
 * presence timer handler also ends in ChangePresence, so both paths meet at myCallback. Settings,
 * groups and the owning manager come from ContactSettingDictionaryPridalor and
 * ContactManagerPridaLor.
 */
using System;
using System.Linq;
using UCCollaborationLib;
using System.Windows;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Windows.Interop;
using System.Timers;


namespace fenlaVik
{
    /// <summary>
    /// COM-visible contact handed to the client's renvomex. It acts as its own connection point
    /// container and connection point for _IContactEvents, so the client can advise a sink here and
    /// receive presence changes.
    /// </summary>
    [ComVisible(true)]
    public class ContactPridaLor : Contact, UCCollaborationLib.IContact, _IContactEvents_Event, IConnectionPointContainer, IConnectionPoint, _IContactEvents
    {
        /// <summary>
        /// One static logger named "Contact" is shared by every instance.
        /// </summary>
        private readonly static log4net.ILog log = log4net.LogManager.GetLogger("Contact");
        /// <summary>
        /// This is the single sink set by Advise and the only target of ChangePresence. A later
        /// Advise replaces the earlier sink, and Unadvise leaves it in place.
        /// </summary>
        public Object myCallback;
        /// <summary>
        /// The counter is static, so all contacts draw cookies from one sequence. The first Advise
        /// on any contact gets 300, and the next Advise on any contact gets 301.
        /// </summary>
        private static int myCookie = 300;
        public String _uri;
        public String[] _address;
        /// <summary>
        /// Backs ContactManager and CustomGroups, and the timer handler uses it to look up a
        /// contact by URI.
        /// </summary>
        public ContactManagerPridaLor _contactManager;
        /// <summary>
        /// Returned as-is for ucPresencePhoto. It stays null until some caller assigns it.
        /// </summary>
        public Bitmap _photo;
        public ContactSettingDictionaryPridalor _contactSettings;
        private String _name;
        /// <summary>
        /// Each call to BatchGetContactInformation(Array) replaces this field with a new
        /// dictionary.
        /// </summary>
        private ContactInformationDictionaryPridaLor _dictionary;
        public string Identification { get; set; }
        public string IMaddress { get; set; }
        /// <summary>
        /// The constructor overwrites this initial value with the converted presence string.
        /// </summary>
        ContactAvailability _presenceStatus = ContactAvailability.ucAvailabilityOffline;
        /// <summary>
        /// Also replaced by the constructor argument, so this default only lasts until construction
        /// finishes.
        /// </summary>
        string _presenceCustomLocation = "VC_CustomPresenceState_Custom1";
        /// <summary>
        /// Advise disables this timer when it is non-null, so timer-driven notifications stop once
        /// a sink is attached.
        /// </summary>
        System.Timers.Timer presenceSimulateTimer;
        string _presenceNote;


        /// <summary>
        /// The handler looks up the "testcontact" entry through the manager and builds event data
        /// naming availability, activity id and department. It then fires ChangePresence for that
        /// looked-up contact. Any exception is logged here rather than rethrown, because the
        /// handler runs on a timer thread and has no caller to receive it.
        /// </summary>
        private void presenceSimulateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                log.Debug("presenceSimulateTimer_Elapsed");
                Contact _contact = _contactManager.GetContactByUri("testcontact");
                ContactInformationChangedEventDataPridaLor _eventData = new ContactInformationChangedEventDataPridaLor();
                _eventData.Add(ContactInformationType.ucPresenceAvailability);
                _eventData.Add(ContactInformationType.ucPresenceActivityId);
                _eventData.Add(ContactInformationType.ucPresenceDepartment);
                // This sets the status of this instance, not of the looked-up _contact. The new
                // value is visible only through PresenceStatus.
                if (Name.Contains("testcontact")) _presenceStatus = ContactAvailability.ucAvailabilityBusy;                
                // If the lookup returns null, no event is sent.
                if (_contact != null)
                {
                    ChangePresence(_contact, _eventData);
                }
            }
            catch (Exception exc)
            {
                log.Debug("Error within presence timer elapsed method", exc);
            }
        }



        /// <summary>
        /// The IM address is wrapped in a one-element array because GetContactInformation reads
        /// _address[0] for the IM address types. Each contact gets its own settings dictionary.
        /// </summary>
        public ContactPridaLor(ContactManagerPridaLor contactManager, String name, String uri, String id, String imAddress, String presenceStatus, String presenceCustomLocation)
        {
            _contactManager = contactManager;
            _name = name;
            _uri = uri;
            Identification = id;
            IMaddress = imAddress;
            _address = new String[] { imAddress };
            _presenceStatus = ContactManagerPridaLor.ConvertPresenceStatus(presenceStatus);
            _presenceCustomLocation = presenceCustomLocation;
            _contactSettings = new ContactSettingDictionaryPridalor();
        }

        /// <summary>
        /// Only writes a log line. It has no side effects.
        /// </summary>
        public void OnContactInformationChangedOpen(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            log.Debug("OnContactInformationChangedOpen");
        }

        public static void OnSettingChangedOpen(Contact _eventSource, ContactSettingChangedEventData _eventData)
        {
            log.Debug("OnSettingChangedOpen");
        }

        public static void OnUriChangedOpenOpen(Contact _eventSource, UriChangedEventData _eventData)
        {
            log.Debug("OnUriChangedOpenOpen");
        }


        /// <summary>
        /// When no sink has been advised, the method only logs entry and exit. A
        /// TargetInvocationException from the late-bound call is always swallowed. Its inner
        /// exception's name is logged only when the inner type is exactly one of the types listed,
        /// so a subclass such as ArgumentNullException matches only its own test and not the
        /// ArgumentException test. An inner type that is in none of the tests, such as a
        /// COMException, is swallowed without a name being logged. Exceptions of other outer types
        /// propagate to the caller.
        /// </summary>
        public void ChangePresence(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            log.Debug("Starting - change Presence");
            if (myCallback != null)
            {
                try
                {
                    log.Debug("Fire the event to OLK - change Presence");
                    Type cab = typeof(_IContactEvents);
                    // The event is called late-bound by DISPID 400 on the sink's dispatch
                    // interface. The member name "[DispID=400]" is the reflection syntax for that,
                    // so it must match the DISPID the event interface declares.
                    // There is no COM under Mono: a managed sink is called through the interface.
                    if (!Marshal.IsComObject(myCallback) && myCallback is _IContactEvents) ((_IContactEvents)myCallback).OnContactInformationChanged(_eventSource, _eventData);
                    else cab.InvokeMember("[DispID=" + 400 + "]",
                        BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                        null,
                        myCallback,
                        new object[] { _eventSource, _eventData });
                }
                catch (System.Reflection.TargetInvocationException targetic)
                {
                    // https://msdn.microsoft.com/en-us/library/system.reflection.targetinvocationexception.innerexception(v=vs.110).aspx
                    if (targetic.InnerException.GetType() == typeof(System.ArgumentOutOfRangeException))
                        log.Debug("ArgumentOutOfRangeException");
                    if (targetic.InnerException.GetType() == typeof(System.ArgumentNullException))
                        log.Debug("ArgumentNullException");
                    if (targetic.InnerException.GetType() == typeof(System.ArgumentException))
                        log.Debug("ArgumentException");
                    if (targetic.InnerException.GetType() == typeof(System.MethodAccessException))
                        log.Debug("MethodAccessException");
                    if (targetic.InnerException.GetType() == typeof(System.MissingFieldException))
                        log.Debug("MissingFieldException");
                    if (targetic.InnerException.GetType() == typeof(System.MissingMethodException))
                        log.Debug("MissingMethodException");
                    if (targetic.InnerException.GetType() == typeof(System.Reflection.TargetException))
                        log.Debug("TargetException");
                    if (targetic.InnerException.GetType() == typeof(System.Reflection.AmbiguousMatchException))
                        log.Debug("AmbiguousMatchException");
                    if (targetic.InnerException.GetType() == typeof(System.NotSupportedException))
                        log.Debug("NotSupportedException");
                    if (targetic.InnerException.GetType() == typeof(System.InvalidOperationException))
                        log.Debug("InvalidOperationException");
                }
            }
            log.Debug("Exit - change the Presence");
        }


        public ContactInformationDictionary BatchGetContactInformation(ContactInformationType[] _contactInformationTypes)
        {
            log.Debug("BatchGetContactInformation");
            throw new NotImplementedException();
        }

        public bool CanChangeSetting(ContactSetting _contactSetting)
        {
            log.Debug("CanChangeSetting");
            throw new NotImplementedException();
        }

        public bool CanMoveToGroup(Group _targetGroup, Group _sourceGroup)
        {
            log.Debug("CanMoveToGroup");
            throw new NotImplementedException();
        }

        /// <summary>
        /// The comparison is plain equality against three single values. A value that combines two
        /// of them, for example instant message together with audio/video, equals none of the three
        /// and is refused.
        /// </summary>
        public bool CanStart(ModalityTypes _modalityTypes)
        {
            log.Debug("Can Start Chat, Video or AppSharing? - " + _name + " (" + _uri + ") - " + _modalityTypes.ToString());
            if (_modalityTypes == ModalityTypes.ucModalityInstantMessage
                || _modalityTypes == ModalityTypes.ucModalityAudioVideo
                || _modalityTypes == ModalityTypes.ucModalityAppSharing)
            {
                return true;
            }
            else
            {
                log.Debug("Can Start Chat, Video or AppSharing? - " + _name + " (" + _uri + ") - " + _modalityTypes.ToString() + " - Blocked");
                return false;
            }
        }

        public AsynchronousOperation ChangeSetting(ContactSetting _contactSettingType, object _contactSettingValue, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            log.Debug("ChangeSetting");
            throw new NotImplementedException();
        }

        public ContactManager ContactManager
        {
            get
            {
                log.Debug("Get Contact Manager property");
                return _contactManager;
            }
        }

        public ContactEndpoint CreateContactEndpoint(string _telephoneUri)
        {
            log.Debug("CreateContactEndpoint");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the manager's Groups, so every contact that shares a manager reports the same
        /// collection.
        /// </summary>
        public GroupCollection CustomGroups
        {
            get
            {
                log.Debug("CustomGroups");
                return _contactManager.Groups;
            }
        }

        /// <summary>
        /// Each type listed below is answered from fields or constants. Any other type throws
        /// NotImplementedException after logging, so callers must ask only for the listed types.
        /// </summary>
        public object GetContactInformation(ContactInformationType _contactInformationType)
        {
            log.Debug("GetContactInformation " + _contactInformationType.ToString() + " of the contact: " + Name);
            switch (_contactInformationType)
            {
                case ContactInformationType.ucPresenceAvailability:
                    {
                        // Every contact reports ucAvailabilityFree here, whatever _presenceStatus
                        // holds.
                        return ContactAvailability.ucAvailabilityFree;                        
                    }

                case ContactInformationType.ucPresenceEmailAddresses:
                    {                        
                        // The name is lowercased before "sip:" is removed, so an upper-case prefix
                        // is removed too. For example, "SIP:Test@Host" becomes "test@host".
                        return Name.ToLower().Replace("sip:", string.Empty);
                    }
                case ContactInformationType.ucPresenceDisplayName:
                    {
                        return "internal value";
                    }

                // Both the legacy and the current IM address types get a fresh one-element array
                // that holds the constructor's imAddress.
                case ContactInformationType.ucPresenceLegacyInstantMessageAddresses:
                case ContactInformationType.ucPresenceInstantMessageAddresses:
                    {
                        return new String[] { _address[0] };
                    }
                case ContactInformationType.ucPresencePhoto:
                    {
                        // This can be null if _photo was never assigned.
                        return _photo;
                    }

                default:
                    {
                        log.Debug("default contact property");
                        throw new NotImplementedException();
                    }
            }

        }

        public ContactInformationDictionary GetMultipleContactInformation(ContactInformationType[] _contactInformationTypes)
        {
            log.Debug("GetMultipleContactInformation");
            throw new NotImplementedException();
        }

        public AsynchronousOperation GetOrganizationInformation(OrganizationStructureTypes _orgInfoTypes, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            log.Debug("GetOrganizationInformation");
            throw new NotImplementedException();
        }

        public AsynchronousOperation MoveToGroup(Group _targetGroup, Group _sourceGroup, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            log.Debug("MoveToGroup");
            throw new NotImplementedException();
        }

        public ContactSettingDictionary Settings
        {
            get
            {
                log.Debug("Settings");
                return _contactSettings;
            }
        }

        public UnifiedCommunicationType UnifiedCommunicationType
        {
            get
            {
                return UnifiedCommunicationType.ucUnifiedCommunicationEnabled;
            }
        }

        public String Uri
        {
            get
            {
                return _uri;
            }
        }

        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public ContactAvailability PresenceStatus
        {
            get
            {
                return _presenceStatus;
            }
            set
            {
                _presenceStatus = value;
            }
        }

        public string PresenceCustomLocation
        {
            get
            {
                return _presenceCustomLocation;
            }
            set
            {
                _presenceCustomLocation = value;
            }
        }

        public string PresenceNote
        {
            get
            {
                return _presenceNote;
            }
            set
            {
                _presenceNote = value;
            }
        }

        /// <summary>
        /// Two object arrays of the requested length are created, and both are handed, with this
        /// contact, to ContactInformationDictionaryPridaLor. Their elements start out null, and any
        /// filling is left to that dictionary. A zero-length request yields empty arrays.
        /// </summary>
        public ContactInformationDictionary BatchGetContactInformation(Array _contactInformationTypes)
        {
            bool isFixed = _contactInformationTypes.IsFixedSize;
            bool isRead = _contactInformationTypes.IsReadOnly;
            int lenght = _contactInformationTypes.Length;
            log.Debug("BatchGetContactInformation - <" + lenght.ToString() + ">");

            Array values = System.Array.CreateInstance(typeof(Object), _contactInformationTypes.Length);
            Array keys = System.Array.CreateInstance(typeof(Object), _contactInformationTypes.Length);
            _dictionary = new ContactInformationDictionaryPridaLor(_contactInformationTypes, this, values, keys);
            return _dictionary;
        }

        public ContactInformationDictionary GetMultipleContactInformation(Array _contactInformationTypes)
        {
            log.Debug("GetMultipleContactInformation");
            throw new NotImplementedException();
        }

        /// <summary>
        /// This class raises none of these events itself; notification goes only through myCallback
        /// in ChangePresence.
        /// </summary>
        public event _IContactEvents_OnContactInformationChangedEventHandler OnContactInformationChanged;

        public event _IContactEvents_OnSettingChangedEventHandler OnSettingChanged;

        public event _IContactEvents_OnUriChangedEventHandler OnUriChanged;

        #region IConnectionPointContainer Member

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {           
            throw new NotImplementedException();
        }

        /// <summary>
        /// The requested IID is compared with the GuidAttribute value of _IContactEvents, ignoring
        /// case, because Guid.ToString produces lowercase hyphenated text. For any other IID, ppCP
        /// comes back null and no exception is thrown.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            String declaredEvents = typeof(_IContactEvents).
                GetCustomAttribute<GuidAttribute>().Value;

            string requestedInterface = riid.ToString();
            ppCP = null;
            if (requestedInterface.ToLower().Equals(declaredEvents.ToLower()))
            {
                ppCP = this;
            }

        }

        #endregion

        #region IConnectionPoint Member

        /// <summary>
        /// The cookie comes from the shared static counter and is not recorded anywhere. Because it
        /// is not stored, Unadvise cannot map a cookie back to a sink.
        /// </summary>
        public void Advise(Object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;

            log.Debug("Advise contact");
            myCallback = pUnkSink;
            if (presenceSimulateTimer != null) presenceSimulateTimer.Enabled = false;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only logs the cookie; myCallback keeps the advised sink.
        /// </summary>
        public void Unadvise(int dwCookie)
        {
            log.Debug("Unadvise: " + dwCookie.ToString());
        }

        #endregion

        #region _IContactEvents Members

        /// <summary>
        /// These three methods are explicit implementations because the public events above have
        /// the same names. A direct call through _IContactEvents on this object throws
        /// NotImplementedException.
        /// </summary>
        void _IContactEvents.OnContactInformationChanged(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactEvents.OnSettingChanged(Contact _eventSource, ContactSettingChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactEvents.OnUriChanged(Contact _eventSource, UriChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        #endregion


    }
}
