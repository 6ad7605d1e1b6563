/*
 * Keeps a COM-visible group of ContactPridaLor objects in an in-memory cache and answers lookups
 * by case-insensitive substring of name, identification or IM address. On a miss, TryGetContact
 * asks _imAutomation.FindContact and then either updates a cached contact or appends a new one,
 * while TryGetContactEx only reads the cache. TryGetAllContacts fills a SearchResultsPridalor from
 * the exchangeServer search. Only if that adds nothing does it fall back to personal contacts,
 * which a one-shot timer loads in the background. Registry flags read in the constructor switch
 * dumping, presence subscription and personal contacts on or off. The first lookup fetches
 * _imAutomation, before the timer that uses it can start.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UCCollaborationLib;
using System.Threading;
using System.Net.Sockets;


namespace fenlaVik
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GroupPridalor : Group, IGroup, IContactCollection, IEnumerable, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Group");

        // Parameters to override UC private contacts
        private bool DumpContacts { get; set; }

        /// <summary>
        /// Cleared at the end of every ForcePresenceSubscriptionForAll call, so the automatic
        /// subscriptions triggered by lookups run at most once per instance; later runs need
        /// _bForce.
        /// </summary>
        private bool SubscribePresence { get; set; }

        /// <summary>
        /// Gates both the background load of personal contacts and the second search stage of
        /// TryGetAllContacts.
        /// </summary>
        private bool UsePersonalContacts { get; set; }

        private bool DumpLdapProperties { get; set; }

        private string _groupId;
        private string _groupName;
        private ContactManagerPridaLor _contactManager;
        /// <summary>
        /// Fixed to ucDelegateGroup in the constructor and returned unchanged by Type.
        /// </summary>
        private GroupType _groupType;

        /// <summary>
        /// The lookup cache behind Count and GetEnumerator. AddContact and TryGetContact append to
        /// it, and TryGetContact also updates entries in place.
        /// </summary>
        private List<ContactPridaLor> _contactsCollection = new List<ContactPridaLor>();
        /// <summary>
        /// Raw personal contacts, filled by LoadAllPersonalContacts through ref. Cleared before
        /// each load attempt so a retry starts empty.
        /// </summary>
        private List<occaInterface.ContactObject> _private_UCcontactsCollection = new List<occaInterface.ContactObject>();
        /// <summary>
        /// Converted personal contacts, appended by the timer callback and searched only by
        /// TryGetAllContacts. It stays empty until a load succeeds.
        /// </summary>
        private List<ContactPridaLor> _searchCollection = new List<ContactPridaLor>();
        /// <summary>
        /// Raw hits of the most recent address book search, cleared before each search.
        /// </summary>
        private List<occaInterface.ContactObject> _exchangeGlobalCollection = new List<occaInterface.ContactObject>();
        /// <summary>
        /// Receives a ContactPridaLor for each valid address book hit; the results themselves go to
        /// the caller's SearchResultsPridalor.
        /// </summary>
        private List<ContactPridaLor> _exchangeCollection = new List<ContactPridaLor>();

        /// <summary>
        /// Stays null until TryGetContact, TryGetContactEx, TryGetAllContacts or
        /// ForcePresenceSubscriptionForAll fetches the shared instance and subscribes it to events.
        /// </summary>
        private AutomationPridalor _imAutomation = null;

        public GroupPridalor(ContactManagerPridaLor contactMgn, string id, string name)
        {
            log.Debug("GroupPridalor");

            _contactManager = contactMgn;
            _groupId = id;
            _groupName = name;
            _groupType = GroupType.ucDelegateGroup;

            // The registry getters return 0 when the value is missing or not a DWORD, so
            // Convert.ToBoolean yields false; any nonzero number, such as 1 or 2, yields true.
            DumpContacts = Convert.ToBoolean(registry.getDumpContacts());
            SubscribePresence = Convert.ToBoolean(registry.getPresenceSubscription());
            UsePersonalContacts = Convert.ToBoolean(registry.getPersonalUCContacts());
            DumpLdapProperties = Convert.ToBoolean(registry.getDumpLdapProperties());

            // TryGetAllContacts checks this instance's LoggedIn state before every search.
            exchangeServer = AddressBookSearch.getInstance();
        }

        /// <summary>
        /// Created once by StartLoadPersonalContactsProcess and reused for every retry. It stays
        /// stopped after a successful load.
        /// </summary>
        private System.Timers.Timer loadPrivateContactsTimer;
        /// <summary>
        /// Becomes true after the first successful load. TryGetContact checks it before starting
        /// the loader, and the error path checks it before retrying.
        /// </summary>
        private bool private_contacts_loaded = false;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this lock keeps two
        /// callbacks from filling the shared lists at once.
        /// </summary>
        private object loadPrivateContactsLock = new object();

        /// <summary>
        /// The delay counts from the StartLoadPersonalContactsProcess call, which happens on a
        /// cache miss in TryGetContact.
        /// </summary>
        private const int FIRST_TIMER_INTERVAL = (5 * 1000); // Starts 5 seconds after the pridalor ContactCard starts
        private const int TIMER_INTERVAL = (30 * 1000); // if not loaded - try again each 30 seconds 

        /// <summary>
        /// Does nothing unless UsePersonalContacts is set, and creates the timer only once, so
        /// repeated cache misses never start a second loader. Retries are re-armed by the callback
        /// itself.
        /// </summary>
        private void StartLoadPersonalContactsProcess()
        {
            if (UsePersonalContacts)
            {
                if (loadPrivateContactsTimer == null)
                {
                    log.Debug("Try to load personal contacts from server");

                    loadPrivateContactsTimer = new System.Timers.Timer(FIRST_TIMER_INTERVAL);
                    loadPrivateContactsTimer.Elapsed += new System.Timers.ElapsedEventHandler(loadPrivateContactsTimer_Elapsed);
                    // AutoReset false makes each arming a single shot, so the callback fires once
                    // per interval and decides itself whether to re-arm.
                    loadPrivateContactsTimer.AutoReset = false;
                    loadPrivateContactsTimer.Enabled = true;
                }
            }
        }
        public AddressBookSearch exchangeServer = null;

        /// <summary>
        /// Runs on a timer thread under loadPrivateContactsLock. A successful
        /// LoadAllPersonalContacts turns every entry with an id, email and name into a
        /// ContactPridaLor in _searchCollection. A false result re-arms the timer for 30 s, and an
        /// exception re-arms it only if no earlier load succeeded.
        /// </summary>
        private void loadPrivateContactsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (loadPrivateContactsLock)
            {
                try
                {
                    // Keeps the timer stopped during the load; only the failure paths below enable
                    // it again.
                    loadPrivateContactsTimer.Enabled = false;

                    bool loaded = false;
                    _private_UCcontactsCollection.Clear();

                    // _imAutomation is already set here, because the timer is started only from
                    // TryGetContact after that method has fetched it.
                    loaded = _imAutomation.LoadAllPersonalContacts(string.Empty, ref _private_UCcontactsCollection);

                    if (loaded)
                    {
                        private_contacts_loaded = true;

                        foreach (occaInterface.ContactObject contact in _private_UCcontactsCollection)
                        {
                            // Entries missing any of the three fields are logged and skipped, so
                            // they never reach _searchCollection.
                            if (!string.IsNullOrEmpty(contact.Id) && !string.IsNullOrEmpty(contact.PrimaryEmail) && !string.IsNullOrEmpty(contact.Name))
                            {
                                string imAddress;
                                // The IM address falls back to the primary email when the contact
                                // has none.
                                if (!string.IsNullOrEmpty(contact.PrimaryIMaddress))
                                    imAddress = contact.PrimaryIMaddress;
                                else
                                    imAddress = contact.PrimaryEmail;

                                string presenceStatus;
                                // A missing presence status is replaced by a fixed placeholder
                                // string, and a missing location below by an empty string.
                                if (!string.IsNullOrEmpty(contact.PresenceStatus))
                                    presenceStatus = contact.PresenceStatus;
                                else
                                    presenceStatus = "unknow";

                                string presenceCustomLocation;
                                if (!string.IsNullOrEmpty(contact.PresenceCustomLocation))
                                    presenceCustomLocation = contact.PresenceCustomLocation;
                                else
                                    presenceCustomLocation = string.Empty;

                                // The personal contact keeps its display name as Name, which is
                                // what TryGetAllContacts matches the query against.
                                ContactPridaLor tmpContact = new ContactPridaLor(_contactManager, contact.Name, "SIP", contact.Id, imAddress, presenceStatus, presenceCustomLocation);
                                _searchCollection.Add(tmpContact);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(contact.Name))
                                    log.Debug("ignore invalid UC contact (no id, no email or no name:" + contact.Name);
                                else
                                    log.Debug("ignore invalid UC contact (no name");
                            }
                        }
                    }
                    else
                    {
                        // On a failed load, the timer is re-armed as a single shot with the 30 s
                        // interval, and this repeats until a load succeeds.
                        loadPrivateContactsTimer.Enabled = true;
                        loadPrivateContactsTimer.Interval = TIMER_INTERVAL;
                        loadPrivateContactsTimer.AutoReset = false;
                    }
                }
                catch (Exception ex)
                {
                    log.Debug("Loading personal contacts, error: " + ex.Message);
                    // Retries only while nothing has loaded. If the exception comes after a
                    // success, for example during conversion, no retry follows and
                    // _searchCollection keeps the entries added so far.
                    if (!private_contacts_loaded)
                    {
                        loadPrivateContactsTimer.Interval = TIMER_INTERVAL;
                        loadPrivateContactsTimer.AutoReset = false;
                        loadPrivateContactsTimer.Enabled = true;
                    }
                }
            }
        }

 		/// <summary>
 		/// The cast uses "as", so a contact that is not a ContactPridaLor is stored as null. No
 		/// asynchronous operation is returned.
 		/// </summary>
 		public AsynchronousOperation AddContact(Contact _contact, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _groupCallback, [Optional] object _state)
		{
            log.Debug("AddContact");

            _contactsCollection.Add(_contact as ContactPridaLor);
            return null;
        }

		public bool CanInvoke(GroupAction _action, Contact _contact = null)
		{
			throw new NotImplementedException();
		}

		public ContactManager ContactManager
		{
			get
			{
				return _contactManager;
			}
		}

		/// <summary>
		/// Counts the cached contacts only, including null entries stored by AddContact.
		/// </summary>
		public int Count
		{
			get { return _contactsCollection.Count; }
		}

		/// <summary>
		/// Enumerates the live cache, so appending to it through TryGetContact while a caller is
		/// enumerating makes List throw InvalidOperationException on the next MoveNext.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
            return _contactsCollection.GetEnumerator();
        }

        public string Id
		{
			get { return _groupId; }
		}

        public string Name
		{
            get { return _groupName; }
        }

		public AsynchronousOperation RemoveContact(Contact pContact, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _groupCallback, [Optional] object _state)
		{
            log.Debug("RemoveContact");

            throw new NotImplementedException();
		}

        /// <summary>
        /// Fetches _imAutomation lazily like the lookup methods. It then asks it to subscribe
        /// presence for each cached contact with a non-empty Identification, but only when
        /// SubscribePresence is still set or _bForce is true.
        /// </summary>
        public void ForcePresenceSubscriptionForAll(bool _bForce = false)
        {
            log.Debug("ForcePresenceSubscriptionForAll");

            if (_imAutomation == null)
            {
                _imAutomation = AutomationPridalor.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            if (SubscribePresence || _bForce)
            {
                if (_bForce)
                    log.Debug("Perform the presence force subscription for all contacts");
                else
                    log.Debug("Perform the presence force subscription for all contacts just one time");
                foreach (ContactPridaLor contact in _contactsCollection)
                {
                    // Contacts without an Identification are skipped silently.
                    if (!string.IsNullOrEmpty(contact.Identification))
                    {
                        log.Debug("Force subscription for " + contact.Identification);
                        _imAutomation.ForcePresenceSubscription(contact.Identification);
                    }
                }
            }

            // Subscribe just one time - we do not normally subscribe without the registry state
            // changing - this is only for testing puposely
            SubscribePresence = false;
        }

        /// <summary>
        /// Skips both searches when _foundResults already holds entries; for example, a caller
        /// passing results with 2 entries gets true at once. Otherwise it searches the address book
        /// through exchangeServer and, only if that adds nothing, the loaded personal contacts.
        /// Errors from the address book stage are logged and swallowed, so the personal stage still
        /// runs.
        /// </summary>
        public bool TryGetAllContacts(string _uri, ref SearchResultsPridalor _foundResults)
        {
            log.Debug("TryGetAllContacts of the predicate: " + _uri);

            if (_imAutomation == null)
            {
                _imAutomation = AutomationPridalor.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            Contact contactInsert;

            Contact _value = null;

            if (_foundResults.GetCount() <= 0)
            {
                //********************
                // Search in the exchange server
                //********************

                try
                {
                    log.Debug("Searching in the AD: " + _uri.ToLower());

                    // Without a login the address book stage is skipped, and only the personal
                    // stage can produce results.
                    if (exchangeServer.LoggedIn)
                    {
                        _exchangeGlobalCollection.Clear();

                        if (exchangeServer.Search(_uri.ToLower(), ref _exchangeGlobalCollection))
                        {
                            log.Debug("Found valid contacts in the exchange server: " + _exchangeGlobalCollection.Count);

                            foreach (occaInterface.ContactObject contact in _exchangeGlobalCollection)
                            {
                                if (!string.IsNullOrEmpty(contact.Id) && !string.IsNullOrEmpty(contact.PrimaryEmail) && !string.IsNullOrEmpty(contact.Name))
                                {
                                    // IM address, presence and location are passed through
                                    // unchanged, without the fallbacks the personal-contact loader
                                    // applies.
                                    ContactPridaLor tmpContact = new ContactPridaLor(_contactManager, contact.Name, "SIP", contact.Id, contact.PrimaryIMaddress, contact.PresenceStatus, contact.PresenceCustomLocation);

                                    _exchangeCollection.Add(tmpContact);

                                    log.Debug("The contact was found in the AD server: " + contact.Name + " id: " + contact.PrimaryEmail);
                                    _value = tmpContact;
                                    // to avoid the duplicated value to appear twice or more
                                    if (TryGetInternalContactByID(contact.PrimaryEmail, out contactInsert))
                                    {
                                        log.Debug("Found same AD contact in the internal list, use it: " + contact.PrimaryIMaddress);
                                        _value = contactInsert;
                                    }
                                    // Each valid hit adds exactly one result: the cached contact
                                    // whose Name contains the hit's email, or otherwise the
                                    // freshly built contact.
                                    _foundResults.AddFoundContact(_value);
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(contact.Name))
                                        log.Debug("ignore invalid UC contact (no id, no email or no name:" + contact.Name);
                                    else
                                        log.Debug("ignore invalid UC contact (no name");
                                }
                            }

                            // Subscribes the whole cache, skipped for queries containing "self".
                            // ForcePresenceSubscriptionForAll clears the flag, so later searches
                            // do not repeat it.
                            if (SubscribePresence && !_uri.Contains("self")) ForcePresenceSubscriptionForAll();
                        }
                    }
                    else
                    {
                        log.Debug("Could not logged in MS exchange");
                    }
                }
                catch (Exception ex)
                {
                    log.Debug("Searching in the AD, error: " + ex.Message);
                }
            }

            // Runs only when the address book stage added nothing, including when it was skipped
            // or threw.
            if (_foundResults.GetCount() <= 0)
            {
                //********************
                // Search in the UC private contacts (empty before we load the client contacts)
                //********************
                if (UsePersonalContacts)
                {
                    log.Debug("Searching in the UC persolnal contacts: " + _uri.ToLower());
                    foreach (ContactPridaLor contact in _searchCollection)
                    {
                        // Case-insensitive substring match on the display name, excluding names
                        // that contain either fixed marker string. Every match is added, so the
                        // query "ann" adds both "Planning" and "Annual Review" when both are
                        // loaded.
                        if (contact.Name.ToLower().Contains(_uri.ToLower()) &&
                            !contact.Name.ToLower().Contains("contoso.net") && !contact.Name.ToLower().Contains("self@system"))
                        {
                            log.Debug("The contact was found in the personal UC contacts: " + _uri);
                            _value = contact;
                            _foundResults.AddFoundContact(_value);

                            // Only the first match can trigger the subscription, because the call
                            // clears SubscribePresence.
                            if (SubscribePresence && !_uri.Contains("self"))
                                ForcePresenceSubscriptionForAll();
                        }
                    }
                }
            }

            // The result reflects the total count, so entries present before the call also make
            // this true.
            if (_foundResults.GetCount() > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Matches the value as a case-insensitive substring of each cached contact's Name and
        /// returns the first hit. Contacts cached by TryGetContact carry their email as Name, so an
        /// email lookup finds them.
        /// </summary>
        public bool TryGetInternalContactByID(string _uri, out Contact _value)
        {
            _value = null;

            foreach (ContactPridaLor contact in _contactsCollection)
            {
                if (contact.Name.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The internal contact was found: " + _uri);
                    _value = contact;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches the cache in three passes: by Name, then Identification, then IM address. Each
        /// is a case-insensitive substring match where the first hit wins and earlier passes take
        /// priority. On a miss it starts the personal-contact loader if needed and asks
        /// _imAutomation.FindContact. A found contact either refreshes the cached contact whose
        /// Name contains its email, or is appended with the email as its Name.
        /// </summary>
        public bool TryGetContact(string _uri, out Contact _value)
        {
            if (_imAutomation == null)
            {
                _imAutomation = AutomationPridalor.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            if (DumpContacts)
                DumpCurrentContacts();

            _value = null;
            bool found = false;

            // search by the full name
            foreach (ContactPridaLor contact in _contactsCollection)
            {
                if (contact.Name.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found: " + _uri);
                    _value = contact;

                    // The "self" exclusion applies only to this pass; the Identification and IM
                    // address passes subscribe whenever SubscribePresence is set.
                    if (SubscribePresence && !_uri.Contains("self"))
                        ForcePresenceSubscriptionForAll();

                    return true;
                }
            }

            // search by the ID - if the ID was forced
            foreach (ContactPridaLor contact in _contactsCollection)
            {
                if (contact.Identification.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found (based in the ID): " + _uri);
                    _value = contact;

                    // Subscribe all presence - it will update it is presence - if the user is already present it will be ignored
                    if (SubscribePresence)
                        ForcePresenceSubscriptionForAll();

                    return true;
                }
            }

            // search by the IM address 
            foreach (ContactPridaLor contact in _contactsCollection)
            {
                // Contacts without an IM address are logged and skipped rather than failing the
                // pass.
                if (contact.IMaddress != null)
                {
                    if (contact.IMaddress.ToLower().Contains(_uri.ToLower()))
                    {
                        log.Debug("The contact was found (based in the ImAddress): " + _uri);
                        _value = contact;

                        if (SubscribePresence)
                            ForcePresenceSubscriptionForAll();

                        return true;
                    }
                }
                else
                {
                    log.Debug("Invalid IM address or null pointer acces");
                }
            }

            //***********
            // Search in the Exchange Server and personal UC contacts - if the client is connected to them
            //***********
            if (_value == null)
            {
                log.Debug("Contact not found in the current cache, asking the server by the contact: " + _uri.ToLower());

                // Empty object that FindContact fills through ref when it finds the contact.
                occaInterface.ContactObject contactObject = new occaInterface.ContactObject();

                // We try to load the personal contacts at this point - this improve the speed to when the
                // user really need of it, minimize the possibility to crash the UC server, etc
                if (!private_contacts_loaded)
                {
                    StartLoadPersonalContactsProcess();
                }

                // This will look for the contact if it is in the UC server or in MS Exchange Server
                found = _imAutomation.FindContact(_uri.ToLower(), ref contactObject);

                if (found)
                {
                    log.Debug("Found something");
                    bool newContact = false;

                    // maybe we already have it registered in the groupcollection (internally) - and we just have a new profile
                    foreach (ContactPridaLor contact in _contactsCollection)
                    {
                        // Both the cached name and the email are lowercased, and an empty email
                        // never matches.
                        if (!string.IsNullOrEmpty(contactObject.PrimaryEmail) && contact.Name.ToLower().Contains(contactObject.PrimaryEmail.ToLower()))
                        {
                            newContact = true;

                            // The server's id and IM address overwrite the cached values, so later
                            // Identification and IM address passes match the refreshed data.
                            contact.Identification = contactObject.Id;
                            contact.IMaddress = contactObject.PrimaryIMaddress;
                            log.Debug("Contact already in the group - updating data: " + _uri);

                            // Put the new presence status if it is new or different
                            ContactAvailability newAvailability = ContactManagerPridaLor.ConvertPresenceStatus(contactObject.PresenceStatus);

                            if (contact.PresenceStatus != newAvailability)
                            {
                                log.Debug("Current presence status has been changed");
                                if (!string.IsNullOrEmpty(contactObject.PrimaryEmail))
                                {
                                    _contactManager.ChangeUserPresence(contactObject.PrimaryEmail, contactObject.PresenceStatus);
                                }
                                else
                                {
                                    log.Error("Invalid user address");
                                }
                            }

                            // The custom location is compared as text and forwarded the same way
                            // when it differs.
                            if (contact.PresenceCustomLocation != contactObject.PresenceCustomLocation)
                            {
                                log.Debug("Current presence custom location has been changed");
                                if (!string.IsNullOrEmpty(contactObject.PrimaryEmail))
                                {
                                    _contactManager.ChangeUserPresenceCustomLocation(contactObject.PrimaryEmail, contactObject.PresenceCustomLocation);
                                }
                                else
                                {
                                    log.Error("Invalid user address");
                                }
                            }

                            _value = contact;

                            return true;
                        }
                    }

                    // There is a new one - we add the contact in the collection
                    if (!newContact)
                    {
                        log.Debug("The contact was found (adding to cache): " + _uri);

                        // The email becomes the contact's Name, so later Name passes and
                        // TryGetInternalContactByID find it by email.
                        ContactPridaLor tmpContact = new ContactPridaLor(_contactManager, contactObject.PrimaryEmail, "SIP", contactObject.Id, contactObject.PrimaryIMaddress, contactObject.PresenceStatus, contactObject.PresenceCustomLocation);

                        _contactsCollection.Add(tmpContact);

                        // Rescans so the cached instance is returned. If the query is not
                        // contained in the email, the newly cached contact is returned.
                        foreach (ContactPridaLor contact in _contactsCollection)
                        {
                            if (contact.Name.ToLower().Contains(_uri.ToLower()))
                            {
                                log.Debug("after added to the cache - the contact was found: " + _uri);
                                _value = contact;

                                return true;
                            }
                        }

                        _value = tmpContact;
                        return true;
                    }
                }
            }

            // Reached when FindContact reports nothing; _value is still null.
            log.Debug("Contact NOT found: " + _uri);
            return false;
        }

        /// <summary>
        /// Uses the same three cache passes and subscription rules as TryGetContact. A miss returns
        /// false without asking the server, starting the loader or changing the cache.
        /// </summary>
        public bool TryGetContactEx(string _uri, out Contact _value)
        {
            log.Debug("TryGetContactEx using only current contacts for: " + _uri);

            if (_imAutomation == null)
            {
                _imAutomation = AutomationPridalor.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            if (DumpContacts)
                DumpCurrentContacts();

            _value = null;

            // search by the full name
            foreach (ContactPridaLor contact in _contactsCollection)
            {
                if (contact.Name.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found: " + _uri);
                    _value = contact;

                    if (SubscribePresence && !_uri.Contains("self"))
                        ForcePresenceSubscriptionForAll();

                    return true;
                }
            }

            // search by the ID - if the ID was forced
            foreach (ContactPridaLor contact in _contactsCollection)
            {
                if (contact.Identification.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found (based in the ID): " + _uri);
                    _value = contact;

                    // Subscribe all presence - it will update it is presence - if the user is already present it will be ignored
                    if (SubscribePresence)
                        ForcePresenceSubscriptionForAll();

                    return true;
                }
            }

            // search by the IM address  
            foreach (ContactPridaLor contact in _contactsCollection)
            {
                if (contact.IMaddress != null)
                {
                    if (contact.IMaddress.ToLower().Contains(_uri.ToLower()))
                    {
                        log.Debug("The contact was found (based in the ImAddress): " + _uri);
                        _value = contact;

                        if (SubscribePresence)
                            ForcePresenceSubscriptionForAll();

                        return true;
                    }
                }
                else
                {
                    log.Debug("Invalid IM address or null pointer acces");
                }
            }

            log.Debug("Contact NOT found: " + _uri);
            return false;
        }

        public GroupType Type
        {
            get { return _groupType; }
        }

        /// <summary>
        /// Called only when DumpContacts is set. Logs each cached contact with a 1-based index and
        /// includes the first element of its _address in the line.
        /// </summary>
        private void DumpCurrentContacts()
        {
            log.Debug("Dump current contacts: (" + _contactsCollection.Count + ") >>>>>>>>>>>>>>>>>");

            int i = 1;
            foreach (ContactPridaLor contact in _contactsCollection)
            {
                log.Debug("Contact " + i);
                i++;

                log.Debug("Contact " + contact.Name + " - uri: " + contact.Uri + " -  id: " + contact.Identification + " (" + contact._address[0] + ") - status: " + contact.PresenceStatus + " - IM (" + contact.IMaddress + ") - hashcode " + contact.GetHashCode());
            }

            log.Debug("Dump current contacts ended    <<<<<<<<<<<<<<<<<<");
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
}
