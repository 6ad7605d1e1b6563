/*
 * Acts as a COM-visible contact manager that serves contacts to a collaboration client from a
 * local XML contact list and from its group collection. The first constructor run loads the
 * serialized list from a per-user application-data folder. If that fails, it writes a two-entry
 * default file and reads it back. The list lives in a static field shared by all instances.
 * Single-contact lookups walk Groups in order and stop at the first group that reports a match.
 * Lookup and Search do their walk on a background task and report through the caller's callback,
 * while presence updates resolve a contact by URI, convert the status text and hand the change to
 * the contact.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using UCCollaborationLib;
using log4net;
using log4net.Config;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using olkContactCardLibrary;
using occaInterface;


namespace fenlaVik
{
    /**
     * Contact Manager object needed to hold the possible different implementations
     * 
     * */
    [ComVisible(true)]
    public class ContactManagerPridaLor : UCCollaborationLib.ContactManager, IContactManager, _IContactManagerEvents_Event, IConnectionPointContainer, IConnectionPoint, _IContactManagerEvents
    {
        /// <summary>
        /// File name joined to the folder from GetAppdataPath; readContactList falls back to this
        /// bare name, resolved against the working directory, when no folder path is available.
        /// </summary>
        private static string CONTACT_FILE_NAME = "contactList.xml";
        private static string APPLICATION_PATH = "contactcardapplication";
        /// <summary>
        /// Starting value for cookies handed out by Advise; being static, the counter keeps rising
        /// across instances, e.g. three Advise calls return 200, 201 and 202.
        /// </summary>
        private static int myCookie = 200;
        private static readonly ILog log = LogManager.GetLogger("ContactManager");
        /// <summary>
        /// Static so the file is read at most once per process even if several instances are
        /// constructed; GetContactList returns this shared object.
        /// </summary>
        private static ContactCardList current_ContactList = null;
        /// <summary>
        /// One serializer serves both reading in readContactList and writing the default file in
        /// the constructor.
        /// </summary>
        private static XmlSerializer sdkSerializer = new XmlSerializer(typeof(ContactCardList));
        /// <summary>
        /// The instance handed out by getInstance; ChangeUserPresence and
        /// ChangeUserPresenceCustomLocation resolve contacts through it rather than through this.
        /// </summary>
        private static ContactManagerPridaLor _contactManager = null;

        GroupCollectionPridalor _groupCollection = null;
        AsyncPridalor _taskPridalor = null;
        ContactSubscriptionPridaLor _contactSubscription = null;

        /// <summary>
        /// A single result set reused by every Search; a search with a callback clears it and then
        /// the groups fill it, and the callback receives this same object.
        /// </summary>
        SearchResultsPridalor _searchResults = null;
        /// <summary>
        /// Makes the background bodies of overlapping Search calls run one at a time, so one
        /// search's clear-and-fill of _searchResults is not interleaved with another's.
        /// </summary>
        object searchLock = new object();


        /// <summary>
        /// Returns the shared instance kept in _contactManager, constructing it on the first call;
        /// later calls return the same object.
        /// </summary>
        public static ContactManagerPridaLor getInstance(string olkversion)
        {
            if (_contactManager == null)
            {
                _contactManager = new ContactManagerPridaLor();
            }
            return _contactManager;
        }

        /// <summary>
        /// Loads the contact list only if no earlier construction has done so, then creates this
        /// instance's group collection, subscription and search results on every construction.
        /// </summary>
        public ContactManagerPridaLor()
        {
            if (current_ContactList == null) // Only read the file if that was not done before.
            {
                current_ContactList = readContactList(CONTACT_FILE_NAME); // Read the contact list file.
                if (current_ContactList == null) // Check if the list could be read
                { // The list can not be read, create a dummy file
                    log.Debug("ContactManagerPridaLor");

                    String filePath = null;
                    string contactFilePath = null;

                    // contactFilePath is set only when the folder exists or could be created.
                    if (GetAppdataPath(ref filePath))
                    {
                        contactFilePath = System.IO.Path.Combine(filePath, CONTACT_FILE_NAME);
                    }

                    System.IO.TextWriter writer = null;
                    // Default list with two sample entries, written out so that the read-back
                    // below, and later runs, find a readable file.
                    ContactCardList myContactList = new ContactCardList();
                    myContactList.Contact = new ContactCardType[2];
                    myContactList.Contact[0] = new ContactCardType();
                    myContactList.Contact[1] = new ContactCardType();

                    myContactList.Contact[0].Name = "Contoso 1";
                    myContactList.Contact[0].primaryemail = "contoso1@contoso.net";
                    myContactList.Contact[0].URI = "SIP";
                    myContactList.Contact[0].userID = "contoso1@system";
                    myContactList.Contact[0].presencestatus = "unknow";

                    myContactList.Contact[1].Name = "Contoso 2";
                    myContactList.Contact[1].primaryemail = "contoso2@contoso.net";
                    myContactList.Contact[1].URI = "SIP";
                    myContactList.Contact[1].userID = "contoso2@system";
                    myContactList.Contact[1].presencestatus = "available";

 
                    // Creates or overwrites the contact file with the whole list serialized as
                    // XML.
                    writer = new System.IO.StreamWriter(contactFilePath);
                    sdkSerializer.Serialize(writer, myContactList);
                    writer.Close();

                    // Read it again
                    current_ContactList = readContactList(CONTACT_FILE_NAME); // Read the contact list file.


                }
            }
            // The group collection receives this manager; it is built after the static list has
            // been loaded or defaulted.
            _groupCollection = new GroupCollectionPridalor(this);
            _contactSubscription = new ContactSubscriptionPridaLor();
            _searchResults = new SearchResultsPridalor();
        }

        /// <summary>
        /// Returns null when the file is missing, cannot be opened or does not deserialize; the
        /// exception is logged rather than thrown, and that null is how the constructor knows to
        /// write a default file.
        /// </summary>
        private static ContactCardList readContactList(string contactFile)
        {
            ContactCardList contactCardList = null; // Object to hold the dictionary of contacts read from the contact file
            System.IO.FileStream contactFileStream = null;
            string contactFilePath = null;
            string filePath = null;

            log.Debug("readContactList");

            if (GetAppdataPath(ref filePath))
            {
                contactFilePath = System.IO.Path.Combine(filePath, CONTACT_FILE_NAME);
            }

            try
            {
                // When GetAppdataPath failed, the bare file name is tried instead, which resolves
                // against the current working directory.
                if (string.IsNullOrEmpty(contactFilePath))
                {
                    contactFilePath = CONTACT_FILE_NAME;
                }

                contactFileStream = new System.IO.FileStream(contactFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                log.Info("Opened contact file: " + contactFilePath);
                contactCardList = (ContactCardList)(sdkSerializer.Deserialize(contactFileStream));
            }
            catch (Exception ex)
            {
                log.Error("Error reading contact File : " + ex);
            }
            finally
            {
                // Runs on both success and failure, so the stream is released even after a
                // deserialization error.
                if (contactFileStream != null)
                {
                    contactFileStream.Close();
                }
            }
            return contactCardList;
        }

        // Method to get or create the own application folder for app data

        public static bool GetAppdataPath(ref string appdataPath)
        {
            // The ref argument is overwritten with this path up front; it is reset to null only if
            // directory access throws, so a false return without an exception leaves the path in
            // place.
            appdataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Examplesoft\" + APPLICATION_PATH;

            try
            {
                if (!System.IO.Directory.Exists(appdataPath))
                {
                    System.IO.Directory.CreateDirectory(appdataPath);
                }
                // Checks again after CreateDirectory so that true means the folder is actually
                // there.
                if (System.IO.Directory.Exists(appdataPath))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                appdataPath = null;
                log.Error("Error creating directories: " + ex);
            }
            return false;
        }



        // Returns a list of contacts used typically for a fall back contact stored in the computer
        public ContactCardList GetContactList()
        {
            log.Debug("GetContactList");
            // Returns the static list shared by all instances; it is null if both reads in the
            // constructor failed.
            return current_ContactList;
        }

        public AsynchronousOperation AddCustomGroup(string _customGroupName, [Optional, MarshalAs(UnmanagedType.IUnknown)] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            log.Debug("AddCustomGroup");
            throw new NotImplementedException();
        }

        public AsynchronousOperation AddDistributionGroup(DistributionGroup _distributionGroup, [Optional, MarshalAs(UnmanagedType.IUnknown)] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            log.Debug("AddDistributionGroup");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every call returns the one subscription object made in the constructor, not a new one.
        /// </summary>
        public ContactSubscription CreateSubscription()
        {
            log.Debug("CreateSubscription");
            return _contactSubscription;
        }

        public Contact GetContactByTel(string _telUri)
        {
            log.Debug("GetContactByTel");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Walks the groups in enumeration order and stops at the first whose TryGetContact reports
        /// success; the result is the out value of the last TryGetContact call made, which is the
        /// match when the loop breaks.
        /// </summary>
        public Contact GetContactByUri(string _contactUri)
        {
            
            log.Debug("GetContactByUri: " + _contactUri);
            Contact foundContact = null;

            foreach (GroupPridalor group in Groups)
            {
                if (group.TryGetContact(_contactUri, out foundContact))
                {
                    log.Debug("GetContactByUri - The contact was found in the list: " + _contactUri + " " + foundContact.GetHashCode().ToString());
                    break;
                }
            }

            return foundContact;
            

        }

        /// <summary>
        /// bUseOnlyCurrentContacts switches every group's test from TryGetContact to
        /// TryGetContactEx; otherwise this walks and stops like GetContactByUri.
        /// </summary>
        public void GetContactByUriEx(string _contactUri, out ContactPridaLor _contact, Boolean bUseOnlyCurrentContacts = false)
        {
            
            log.Debug("GetContactByUriEx: " + _contactUri + " using only current contacts: " + bUseOnlyCurrentContacts.ToString());
            Contact foundContact = null;

            foreach (GroupPridalor group in Groups)
            {
                if (!bUseOnlyCurrentContacts)
                {
                    if (group.TryGetContact(_contactUri, out foundContact))
                    {
                        log.Debug("The contact was found: " + _contactUri);
                        break;
                    }
                } else
                {
                    if (group.TryGetContactEx(_contactUri, out foundContact))
                    {
                        log.Debug("The contact was found: " + _contactUri);
                        break;
                    }
                }
            }

            log.Debug("GetContactByUriEx: " + _contactUri + " " + (foundContact != null ? foundContact.GetHashCode().ToString() : "null"));
            // A contact of any other type than ContactPridaLor comes back as null even when found.
            _contact = foundContact as ContactPridaLor;
        }

        public string GetExpertSearchQueryString(string _searchString)
        {
            log.Debug("GetExpertSearchQueryString");

            throw new System.NotImplementedException();
        }

        public SearchFields GetSearchFields()
        {
            log.Debug("GetSearchFields");
            throw new System.NotImplementedException();
        }

        public string GetSearchProviderID(SearchProviders _provider)
        {
            log.Debug("GetSearchProviderID");
            throw new System.NotImplementedException();
        }

        public SearchProviderStatusType GetSearchProviderStatus(SearchProviders _provider)
        {
            log.Debug("GetSearchProviderStatus");
            throw new System.NotImplementedException();
        }

        public Contact GetSelfContact()
        {
            log.Debug("GetSelfContact");
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Lookups and searches enumerate this collection with foreach over GroupPridalor, so each
        /// item is cast to that type as it is read.
        /// </summary>
        public GroupCollection Groups
        {
            get
            {
                return _groupCollection;
            }
        }

        /// <summary>
        /// Returns the operation object at once while a background task does the lookup. Its status
        /// fields are set only inside the task, so they are final once the callback fires. The
        /// callback is skipped when the argument does not implement _IContactsAndGroupsCallback.
        /// </summary>
        public AsynchronousOperation Lookup(string _lookupString, object _contactsAndGroupsCallback, object _state)
        {
            log.Debug("Enter _lookupResult = " + _lookupString);

            AsyncPridalor _asyncOperation = new AsyncPridalor();

            Action action = () =>
            {
                _IContactsAndGroupsCallback contactsAndGroup = _contactsAndGroupsCallback as _IContactsAndGroupsCallback;
                Contact oContact = null;
                Contact foundContact = null;

                AutoResetEvent autoEvent = new AutoResetEvent(false);

                foreach (GroupPridalor group in Groups)
                {
                    if (group.TryGetContact(_lookupString, out oContact))
                    {
                        log.Debug("The contact " + _lookupString + " was found " + oContact.GetHashCode().ToString());
                        break;
                    }
                }

                // A miss is still reported as a succeeded operation, with a null contact passed to
                // the callback.
                if (oContact == null)
                {
                    log.Error("Contact NOT found: " + _lookupString);
                }
                else
                {
                    foundContact = oContact;
                    log.Debug("Double check the contact: " + foundContact.GetHashCode().ToString());
                }

                // Status is filled in before the callback so the callback sees a completed,
                // succeeded operation.
                _asyncOperation.StatusCode = 0;
                _asyncOperation.IsCompleted = true;
                _asyncOperation.IsSucceeded = true;

                if (contactsAndGroup != null)
                {
                    log.Debug("Contact was found (from lookup method)");
                    contactsAndGroup.OnLookup(this, foundContact, _asyncOperation);
                }
            };

            // Constructing the task and calling Start runs the lookup on the thread pool, so
            // Lookup returns without waiting.
            Task task = new Task(action);
            task.Start();

            return _asyncOperation;
        }

        public void CallbackMethod(IAsyncResult ar)
        {
            log.Debug("Call back");
        }

        public AsynchronousOperation RemoveContactFromAllGroups(Contact _contact, [Optional, MarshalAs(UnmanagedType.IUnknown)] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            log.Debug("RemoveContactFromAllGroups");
            throw new NotImplementedException();
        }

        public AsynchronousOperation RemoveGroup(Group _group, [Optional, MarshalAs(UnmanagedType.IUnknown)] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            log.Debug("RemoveGroup");
            throw new NotImplementedException();
        }

        public void ResumeSubscriptions()
        {
            log.Debug("ResumeSubscriptions");
            throw new NotImplementedException();
        }

        public AsynchronousOperation Search(string _searchString,
                         SearchProviders _providers = SearchProviders.ucSearchProviderDefault,
                         SearchFields _searchFields = SearchFields.ucSearchAllFields,
                         SearchOptions _searchOptions = SearchOptions.ucSearchDefault,
                         uint _maxResults = 30, // Currently "maxResults" is not used
                         object _contactsAndGroupsCallback = null, object _state = null)

        {
            log.Debug("Search: " + _searchString);

            // These checks come before the length test, so with either flag set even a short
            // string throws instead of returning null.
            if (fenlaVikOffice.Olk2013Version)
            {
                log.Debug("Olk 2013 keep native search mechanism");
                throw new NotImplementedException(); // newer version of olk will have integrated UC/Exchange and Pridalor contacts
            }

            if (fenlaVikOffice.Olk2016Version)
            {
                log.Debug("Olk 2016 keep native search mechanism");
                throw new NotImplementedException(); // newer version of olk will have integrated UC/Exchange and Pridalor contacts
            }

            // Only search when have more than 2 chars, then ignore
            if (_searchString.Length <= 2)
            {
                log.Debug("to few characteres, ignore this search");
                // A null return means no operation object and no callback; e.g. "ab" (length 2)
                // ends here, while "abc" goes on to search.
                return null;
            }

            log.Debug("Searching in the UC/Exchange contacts (olk 2010 version): " + _searchString);

            string _lookupString = _searchString;
            AsyncPridalor _asyncOperation = new AsyncPridalor();

            // The search body runs on a background task; the caller gets _asyncOperation
            // immediately and results arrive only through OnSearch.
            Action action = () =>
            {
                log.Debug("DoLookup, new action for: " + _searchString);

                // - Better wait for the searchlock... 
                // OLK 2010 Scenario: Might happen fast searches with attaching do different characters at the end of the search string like "*", or "a" ... that needs to be avoided!

                lock (searchLock)
                {
                    log.Debug("DoLookup (enter), new action for: " + _searchString);

                    // Results are cleared only when a callback was given; without one, this
                    // search's matches are added to whatever the set already holds.
                    if (_contactsAndGroupsCallback != null)
                    {
                        log.Debug("Valid callback - current results will be cleared");

                        log.Debug("Clearing results");
                        _searchResults.ClearResutls();
                    } else
                    {
                        log.Debug("No Valid callback");

                    }

                    _IContactsAndGroupsCallback contactsAndGroup = _contactsAndGroupsCallback as _IContactsAndGroupsCallback;
                    Contact oContact = null;
                    Contact foundContact = null;
                    SearchResults results = null;

                    AutoResetEvent autoEvent = new AutoResetEvent(false);

                    foreach (GroupPridalor group in Groups)
                    {
                        // Every group is asked, not just the first that matches, so matches from
                        // all groups accumulate in the shared result set through the ref argument.
                        if (group.TryGetAllContacts(_lookupString, ref _searchResults))
                        {
                            log.Debug("We found " + _searchResults.GetCount().ToString() + " contacts for these search parameter: " + _lookupString);
                        }
                    }

                    if (_searchResults.GetCount() > 0)
                    {
                        log.Debug(_searchResults.GetCount().ToString() + " found");
                    }

                    // Status is set before the callback, as in Lookup, and an empty result is
                    // still reported as succeeded.
                    _asyncOperation.StatusCode = 0;
                    _asyncOperation.IsCompleted = true;
                    _asyncOperation.IsSucceeded = true;

                    if (contactsAndGroup != null)
                    {
                        log.Debug("Contact was found (from search)");
                        results = _searchResults;

                        if (results != null)
                        {
                            log.Debug("Sending valid interface result");
                            // Passes the shared result object itself; its contact arrays are built
                            // only when the client reads Contacts or AllContactsAndGroups.
                            contactsAndGroup.OnSearch(this, results, _asyncOperation); // Send the found results back to outlook UC
                        }

                    } else {
                        log.Debug("No valid contents to return");

                    }

                } // lock
            };

            // Started like Lookup's task; searches that overlap queue on searchLock inside their
            // tasks.
            Task task = new Task(action);
            task.Start();

            return _asyncOperation;
        }

        public void SuspendSubscriptions()
        {
            log.Debug("SuspendSubscriptions");
            throw new NotImplementedException();
        }

        // Converter to PresenceAvailabilityType (even for Presence V1)
        public static ContactAvailability ConvertPresenceStatus(string presenceStatus)
        {
            // Maps free text to an availability by substring tests in the order below, and the
            // first test that matches wins. For example, "unavailable" also contains "available"
            // but hits the first test and yields None, while "Away" reaches the second test and
            // yields Away. Text that matches no test stays None.
            log.Info("ConvertPresenceStatus: " + presenceStatus);

            ContactAvailability result = ContactAvailability.ucAvailabilityNone;
            // Null becomes empty and surrounding spaces are trimmed before any test; the
            // lower-case copy makes the short keywords case-insensitive, while the ucAvailability
            // names are matched case-sensitively on the trimmed text.
            presenceStatus = (presenceStatus ?? string.Empty).Trim();
            string lowcase = presenceStatus.ToLower();

            // - if it is nothing or none - probably a search
            if (string.IsNullOrEmpty(presenceStatus))
                return ContactAvailability.ucAvailabilityNone;

            if (presenceStatus.Contains("ucAvailabilityNone") || lowcase.Contains("none") || lowcase.Contains("unavailable"))
                result = ContactAvailability.ucAvailabilityNone;
            else if (presenceStatus.Contains("ucAvailabilityAway") || lowcase.Contains("away"))
                result = ContactAvailability.ucAvailabilityAway;
            else if (presenceStatus.Contains("ucAvailabilityFree") || lowcase.Contains("free") || lowcase.Contains("available"))
                result = ContactAvailability.ucAvailabilityFree;
            else if (presenceStatus.Contains("ucAvailabilityFreeIdle") || lowcase.Contains("freeidle"))
                result = ContactAvailability.ucAvailabilityFreeIdle;
            else if (presenceStatus.Contains("ucAvailabilityBusy") || lowcase.Contains("busy") || lowcase.Contains("in-a-meeting") || lowcase.Contains("in-a-call"))
                result = ContactAvailability.ucAvailabilityBusy;
            else if (presenceStatus.Contains("ucAvailabilityBusyIdle") || lowcase.Contains("busyidle"))
                result = ContactAvailability.ucAvailabilityBusyIdle;
            else if (presenceStatus.Contains("ucAvailabilityDoNotDisturb") || lowcase.Contains("donotdisturb"))
                result = ContactAvailability.ucAvailabilityDoNotDisturb;
            else if (presenceStatus.Contains("ucAvailabilityTemporarilyAway") || lowcase.Contains("temporarilyaway"))
                result = ContactAvailability.ucAvailabilityTemporarilyAway;
            else if (presenceStatus.Contains("ucAvailabilityOffline") || lowcase.Contains("offline"))
                result = ContactAvailability.ucAvailabilityOffline;

            log.Info("ConvertPresenceStatus result: " + result.ToString());
            return result;
        }

        /// <summary>
        /// Looks the contact up among all contacts, not only current ones, sets its availability
        /// from the converted text, and passes it to its own ChangePresence with a change set
        /// holding only ucPresenceAvailability.
        /// </summary>
        public void ChangeUserPresence(string contact, string presencemode)
        {
            log.Debug("Try to set presence from: " + contact + " to: " + presencemode);

            ContactPridaLor foundContact = null;
            // Goes through the static instance, so getInstance must have created it first; a match
            // that is not a ContactPridaLor comes back null and is logged as not found.
            _contactManager.GetContactByUriEx(contact, out foundContact, false);

            if (foundContact != null)
            {
                ContactInformationChangedEventDataPridaLor changes = new ContactInformationChangedEventDataPridaLor();

                ContactAvailability newPresence = ConvertPresenceStatus(presencemode);
                changes.Add(ContactInformationType.ucPresenceAvailability);

                log.Debug("Try to set presence from: " + foundContact.Name + " " + foundContact.GetHashCode().ToString());
                foundContact.PresenceStatus = newPresence;
                foundContact.ChangePresence(foundContact, changes);

            }
            else
            {
                log.Debug("user not found: " + contact);
            }
        }

        /// <summary>
        /// Does nothing when the location is unchanged, so repeating the same value raises no
        /// change. Otherwise it stores the new location and passes three change flags to
        /// ChangePresence.
        /// </summary>
        public void ChangeUserPresenceCustomLocation(string contact, string presencecustomlocation)
        {
            log.Debug("Try to set presence custom location from: " + contact + " to: " + presencecustomlocation);

            ContactPridaLor foundContact = null;
            _contactManager.GetContactByUriEx(contact, out foundContact, false);

            if (foundContact != null)
            {
                if (foundContact.PresenceCustomLocation != presencecustomlocation)
                {
                    ContactInformationChangedEventDataPridaLor changes = new ContactInformationChangedEventDataPridaLor();
                    changes.Add(ContactInformationType.ucPresenceAvailability);
                    changes.Add(ContactInformationType.ucPresenceDepartment);
                    changes.Add(ContactInformationType.ucPresenceActivityId);

                    log.Debug("Try to set presence custom location from: " + foundContact.Name + " " + foundContact.GetHashCode().ToString());
                    foundContact.PresenceCustomLocation = presencecustomlocation;
                    foundContact.ChangePresence(foundContact, changes);
                }
            }
            else
            {
                log.Debug("user not found: " + contact);
            }
        }
                
        public event _IContactManagerEvents_OnGroupAddedEventHandler OnGroupAdded;
        public event _IContactManagerEvents_OnGroupRemovedEventHandler OnGroupRemoved;
        public event _IContactManagerEvents_OnSearchProviderStateChangedEventHandler OnSearchProviderStateChanged;

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns this object for any interface id, so every connection-point request ends at this
        /// class's Advise.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }

        /// <summary>
        /// Each call returns the current counter value and then increments it, e.g. 200 first, then
        /// 201.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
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

        public void Unadvise(int dwCookie)
        {
            log.Debug("Should be implemented, Unadvise: " + dwCookie.ToString());
        }

        void _IContactManagerEvents.OnGroupAdded(ContactManager _eventSource, GroupCollectionChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactManagerEvents.OnGroupRemoved(ContactManager _eventSource, GroupCollectionChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactManagerEvents.OnSearchProviderStateChanged(ContactManager _eventSource, SearchProviderStateChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }
    }
}
