/*
 * Connects the client's contact model to a servlet contact connector. Lookups by user id, email,
 * IM address, number and name go through ContactConnector, which is read from the
 * ServletConnectorService on every access. The servlet Contact records that come back are turned
 * into BasicContactDTO arrays, ContactEx objects or OccaContact objects. The service's Connected
 * and Disconnected events set the connection flag and the presence permission, and that permission
 * decides whether any presence data is written during conversion. Property masks, directory id
 * lists and email results are cached in fields after first use. Most lookups catch exceptions, log
 * them through Trace and return null or an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Symphonia.Services.ContactWebService;
using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using Siemens.Communication;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using Elmerio.OptiClient.ServletServices.Provider;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Elmerio.OptiClient.ServletServices.PresenceService;
using Contact = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact;

namespace Elmerio.OptiClient.ServletServices.ContactService
{
    /// <summary>
    /// Wraps one ServletConnectorService given to the constructor. Every cache below belongs to the
    /// instance, so results cached in one ContactManagement are not seen by another built over the
    /// same service.
    /// </summary>
    public class ContactManagement : IContactManagement
    {
        /// <summary>
        /// Every method checks Trace.Active before building a message, so the string.Format work is
        /// skipped while tracing is off.
        /// </summary>
        private Trace Trace = new Trace("SVLCM");
        /// <summary>
        /// Raw connection flag written by the constructor and the two event handlers; IsConnected
        /// combines it with the service's live state before reporting.
        /// </summary>
        private bool _connected = false;
        /// <summary>
        /// Stays false until a Connected event runs the profile lookup. While false, GetContactEx
        /// and the presence setters write no presence entries, and both GetOccaContact overloads
        /// leave PresenceState at the cast value -1.
        /// </summary>
        private bool _bPresencePermission = false;
        private ServletConnectorService _servletConnectorService = null;
        private List<string> _maskContactProperties = null;
        private List<string> _maskOccaContactProperties = null;
        /// <summary>
        /// Resolved lazily through the DirectoryService property; null until first accessed.
        /// </summary>
        private ContactDirectoryService _contactDirectoryService = null;

        /// <summary>
        /// Maps a user id to the first servlet Contact found for it. It is read and written only
        /// while _bSaveToCache is true, by FindBaseContactByUserId.
        /// </summary>
        private Dictionary<string, Contact> _dicFindContactByUserIdCache = new Dictionary<string, Contact>();
        /// <summary>
        /// Maps an email string, compared exactly and case-sensitively by the default comparer, to
        /// the DTO array found for it. Only non-empty results are stored, so an address with no
        /// match is sent to the connector again on every call. The key does not include the
        /// directories or the maximum, so a hit returns whatever the first stored search found.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, BasicContactDTO[]> _findContactByEmailCacheList = new System.Collections.Generic.Dictionary<string, BasicContactDTO[]>();
        /// <summary>
        /// Maps a user id to the full list FindServletContactsById received. Like the
        /// single-contact cache, it is used only while _bSaveToCache is true, and its key ignores
        /// the connector list and the maximum.
        /// </summary>
        private Dictionary<string, List<Contact>> _dictFindServletContactsByIdCache = new Dictionary<string, List<Contact>>();
        /// <summary>
        /// Gates both user-id caches; when false, every id lookup goes to the connector.
        /// </summary>
        private bool _bSaveToCache = false;
        /// <summary>
        /// Connector ids built once by GetStringListContactConnectors and reused as the default
        /// directory list for searches that get none from the caller.
        /// </summary>
        private List<string> _listStringContactConnectors = null;
        /// <summary>
        /// Connector objects from the servlet; GetListContactConnectors fetches again while this is
        /// null or empty.
        /// </summary>
        private List<ContactConnector> _listContactConnectors = null;

        /// <summary>
        /// The service must be non-null here: it is dereferenced at once to subscribe and to read
        /// its state.
        /// </summary>
        public ContactManagement(ServletConnectorService servletConnectorService)
        {
            _servletConnectorService = servletConnectorService;
            _servletConnectorService.Connected += new EventHandler(ServletConnectorService_Connected);
            _servletConnectorService.Disconnected += new EventHandler(ServletConnectorService_Disconnected);
            // Copies the service's current state into _connected. If the service is already
            // connected at this point, the Connected handler does not run, so _bPresencePermission
            // keeps false until a later Connected event.
            IsConnected = _servletConnectorService.IsConnected;
        }

        /// <summary>
        /// Runs on each (re)connection. It marks the instance connected and then asks the service
        /// whether the user profile holds "PERM-PRESENCE"; the answer replaces the previous
        /// permission, so a permission lost on the server takes effect after the next connect.
        /// </summary>
        private void ServletConnectorService_Connected(object sender, EventArgs e)
        {
            IsConnected = true;
            _bPresencePermission = _servletConnectorService.FindUserProfile("PERM-PRESENCE");
            if (Trace.Active) Trace.TW("Presence permission: " + _bPresencePermission.ToString());
        }

        /// <summary>
        /// Only the connection flag is cleared; _bPresencePermission keeps its last value until the
        /// next Connected event overwrites it.
        /// </summary>
        private void ServletConnectorService_Disconnected(object sender, EventArgs e)
        {
            IsConnected = false;
        }

        #region Private Properties

        /// <summary>
        /// Not cached: each access returns whatever connector the service holds at that moment.
        /// Every lookup below tests it for null before use and, when it is null, logs a line and
        /// returns its empty or null default.
        /// </summary>
        internal IContactConnector ContactConnector
        {
            get { if (_servletConnectorService != null) { return _servletConnectorService.ContactConnector; } else return null; }
        }

        internal IUserConnector UserConnector
        {
            get { if (_servletConnectorService != null) { return _servletConnectorService.UserConnector; } else return null; }
        }

        /// <summary>
        /// Property names sent with every search so the connector returns these fields. The list is
        /// built on first access and the same instance is handed to the connector each time, so any
        /// change made to it affects every later search.
        /// </summary>
        internal List<string> MaskContactProperties
        {
            get
            {
                if (_maskContactProperties == null)
                {
                    _maskContactProperties = new List<string>();
                    _maskContactProperties.Add("contactid");
                    _maskContactProperties.Add("contactType");
                    _maskContactProperties.Add("presenceState");
                    _maskContactProperties.Add("presenceuid");
                    _maskContactProperties.Add("building");
                    _maskContactProperties.Add("comment");
                    _maskContactProperties.Add("company");
                    _maskContactProperties.Add("department");
                    _maskContactProperties.Add("firstname");
                    _maskContactProperties.Add("groups");
                    _maskContactProperties.Add("surname");
                    _maskContactProperties.Add("locality");
                    _maskContactProperties.Add("notice");
                    _maskContactProperties.Add("postalcode");
                    _maskContactProperties.Add("room");
                    _maskContactProperties.Add("sourceURL");
                    _maskContactProperties.Add("url");
                    _maskContactProperties.Add("number");
                    _maskContactProperties.Add("number1");
                    _maskContactProperties.Add("number2");
                    _maskContactProperties.Add("number3");
                    _maskContactProperties.Add("video-phone");
                    _maskContactProperties.Add("mail");
                    _maskContactProperties.Add("mail2");
                    _maskContactProperties.Add("imaddress");
                    _maskContactProperties.Add("fax");
                    _maskContactProperties.Add("hasPicture");
                }
                return _maskContactProperties;
            }
        }
        /// <summary>
        /// Six-name mask built lazily in the same way as MaskContactProperties and kept for the
        /// life of the instance.
        /// </summary>
        internal List<string> MaskOccaContactProperties
        {
            get
            {
                if (_maskOccaContactProperties == null)
                {
                    _maskOccaContactProperties = new List<string>();
                    _maskOccaContactProperties.Add("number");
                    _maskOccaContactProperties.Add("mail");
                    _maskOccaContactProperties.Add("mail2");
                    _maskOccaContactProperties.Add("firstname");
                    _maskOccaContactProperties.Add("surname");
                    _maskOccaContactProperties.Add("presenceState");
                }
                return _maskOccaContactProperties;
            }
        }
        
        /// <summary>
        /// True only when the flag set by the events is true and the service itself reports
        /// connected; with no service, just the flag. The setter writes only the flag.
        /// </summary>
        public bool IsConnected
        {
            get { if (_servletConnectorService != null) { return _connected && _servletConnectorService.IsConnected; } else return _connected; }
            set { _connected = value; }
        }

        internal bool PresencePermission
        {
            get { return _bPresencePermission; }
        }

        /// <summary>
        /// Looks the service up through PluginManager on first use. If the lookup yields null or
        /// another type, the `as` cast leaves the field null and the lookup is repeated on the next
        /// access.
        /// </summary>
        private ContactDirectoryService DirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    _contactDirectoryService = PluginManager.GetService(typeof(ContactDirectoryService)) as ContactDirectoryService;
                }
                return _contactDirectoryService;
            }
        }
        #endregion

        #region Internal Methods / Functions
        #region Contact We Methods

        /// <summary>
        /// Returns the first contact found for the user id, converted with GetContactEx, or null
        /// when nothing is found, the connector is missing or an exception occurs. With the cache
        /// on, a hit converts the stored Contact again, so each call gets a new ContactEx.
        /// </summary>
        internal ContactEx FindBaseContactByUserId(string sUserId)
        {
            ContactEx baseContact = null;
            if (Trace.Active) Trace.TWE("FindBaseContactByUserId", sUserId);
            try
            {
                if (_bSaveToCache && _dicFindContactByUserIdCache.ContainsKey(sUserId))
                {
                    baseContact = GetContactEx(_dicFindContactByUserIdCache[sUserId]);
                }
                else
                {
                    if (ContactConnector != null)
                    {
                        // Passes 0 as the maximum and no connector list, so
                        // FindServletContactsById searches every known connector id. That method
                        // never returns null, which makes the Count test safe.
                        List<Contact> contacts = FindServletContactsById(sUserId, 0);
                        if (contacts.Count > 0)
                        {
                            baseContact = GetContactEx(contacts[0]);
                            // Only the first contact is kept, matching what is returned to the
                            // caller.
                            if (_bSaveToCache) _dicFindContactByUserIdCache.Add(sUserId, contacts[0]);
                        }
                    }
                    else
                    {
                        if (Trace.Active) Trace.TW("FindBaseContactByUserId: ServletConnector.ContactConnector is NULL");
                    }
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindBaseContactByUserId for UserId:'{0}' returned NO CONTENT", sUserId));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                // Runs on every path, including after a caught exception, so the trace shows the
                // exit line with "NULL" when no contact was produced.
                if (Trace.Active) Trace.TWL("FindBaseContactByUserId", string.Format("Userid:{0} - [{1}]", sUserId, (baseContact == null ? "NULL" : baseContact.DisplayName)));
            }

            return baseContact;
        }
        #endregion

        
        #region Public Functions
        /// <summary>
        /// Searches all connector ids known to this instance. The result stays null when the
        /// connector is missing or the call fails; an empty result from the connector becomes an
        /// empty array.
        /// </summary>
        public BasicContactDTO[] FindContactByImAddress(string imAddress, int iMaxResults, bool bPrivate11)
        {
            // GetStringListContactConnectors never returns null, so ToArray is safe here even
            // before any connector list was fetched.
            string[] sDirectoryList = this.GetStringListContactConnectors().ToArray();
            if (Trace.Active) Trace.TWE("FindContactByImAddress", string.Format("Value = [{0}], directories = [{1}]", imAddress, GetDirectoriesStringToTrace(sDirectoryList)));

            BasicContactDTO[] basicContactDTOs = null;
            List<Contact> contacts = null;
            try
            {
                if (ContactConnector != null)
                {
                    // The connector gets a new list copied from the array, separate from the
                    // cached id list.
                    List<string> sDirectories = new List<string>(sDirectoryList);
                    contacts = ContactConnector.FindContactsByImAddress(imAddress, sDirectories, MaskContactProperties, iMaxResults, false);
                    basicContactDTOs = GetBasicContactDTOs(contacts);
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByImAddress: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByImAddress", string.Format("{0} contacts for ImAddress:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), imAddress));
            }
            return basicContactDTOs;
        }

        /// <summary>
        /// Looks the email up in _findContactByEmailCacheList first, whatever directories are
        /// passed, and only on a miss asks the connector with the given directories. A null
        /// asDirectoryConnectors makes the List constructor throw; the general catch logs it and
        /// null is returned.
        /// </summary>
        public BasicContactDTO[] FindContactByEmail(string email, int iMaxResults, String[] asDirectoryConnectors, bool bPrivate11)
        {
            if (Trace.Active) Trace.TWE("FindContactByEmail", string.Format("Value = [{0}], directories = [{1}]", email, GetDirectoriesStringToTrace(asDirectoryConnectors)));

            BasicContactDTO[] basicContactDTOs = null;
            List<Contact> contacts = null;
            try
            {
                // A cache hit returns the same array instance that was stored, so a caller that
                // changes its elements changes what later callers receive.
                if (_findContactByEmailCacheList.ContainsKey(email))
                {
                    basicContactDTOs = _findContactByEmailCacheList[email];
                }
                else if (ContactConnector != null)
                {
                    List<string> sDirectories = new List<string>(asDirectoryConnectors);
                    contacts = ContactConnector.FindContactsByEmail(email, sDirectories, MaskContactProperties, iMaxResults, false);
                    basicContactDTOs = GetBasicContactDTOs(contacts);
                    // Empty results are not cached, so "no match" is asked again each time.
                    if (basicContactDTOs != null && basicContactDTOs.Length > 0)
                    {
                        _findContactByEmailCacheList.Add(email, basicContactDTOs);
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByEmail: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByEmail", string.Format("{0} contacts for Email:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), email));
            }
            return basicContactDTOs;
        }

        /// <summary>
        /// Searches every known connector id. This overload writes results into the shared email
        /// cache but never reads from it. If the email is already cached, Dictionary.Add throws;
        /// the catch logs it, but basicContactDTOs was assigned before the Add, so the fresh result
        /// is still returned.
        /// </summary>
        public BasicContactDTO[] FindContactByEmail(string email, int iMaxResults, bool bPrivate11)
        {
            string[] sDirectoryList = this.GetStringListContactConnectors().ToArray();
            if (Trace.Active) Trace.TWE("FindContactByEmail", string.Format("Value = [{0}], directories = [{1}]", email, GetDirectoriesStringToTrace(sDirectoryList)));

            BasicContactDTO[] basicContactDTOs = null;
            List<Contact> contacts = null;
            try
            {
                if (ContactConnector != null)
                {
                    List<string> sDirectories = new List<string>(sDirectoryList);
                    contacts = ContactConnector.FindContactsByEmail(email, sDirectories, MaskContactProperties, iMaxResults, false);
                    basicContactDTOs = GetBasicContactDTOs(contacts);
                    if (basicContactDTOs != null && basicContactDTOs.Length > 0)
                    {
                        _findContactByEmailCacheList.Add(email, basicContactDTOs);
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByEmail: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByEmail", string.Format("{0} contacts for Email:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), email));
            }
            return basicContactDTOs;
        }
        
        /// <summary>
        /// Forwards to FindContactByNumberAndConnector with every known connector id. That method
        /// catches its own exceptions, so its choice between null (failure) and an empty array (no
        /// content) reaches the caller unchanged.
        /// </summary>
        public BasicContactDTO[] FindContactByNumber(PhoneDTO dtoPhone)
        {
            if (Trace.Active) Trace.TWE("FindContactByNumber", string.Format("Value = [{0}:{1}]", (dtoPhone != null ? dtoPhone.name : "NULL"), (dtoPhone != null ? dtoPhone.value : "NULL")));

            BasicContactDTO[] basicContactDTOs = null;
            try
            {
                if (ContactConnector != null)
                {
                    List<string> sDirectoryList = GetStringListContactConnectors();
                    basicContactDTOs = FindContactByNumberAndConnector(dtoPhone, sDirectoryList);
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByNumber: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindContactByNumber for email:'{0}' returned NoContent", dtoPhone));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByNumber", string.Format("{0} contacts for Email:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), (dtoPhone != null ? dtoPhone.normalizedValue : "NULL")));
            }
            return basicContactDTOs;
        }

        /// <summary>
        /// Searches only by phoneNumber.normalizedValue, with the full property mask and 0 as the
        /// maximum. A NoContentException becomes an empty array, while any other exception leaves
        /// null, so callers can tell "nothing found" from "lookup failed".
        /// </summary>
        public BasicContactDTO[] FindContactByNumberAndConnector(PhoneDTO phoneNumber, List<string> sDirectoryConnectorList)
        {
            if (Trace.Active) Trace.TWE("FindContactByNumberAndConnector", String.Format("Value = [{0}], directories = [{1}]", phoneNumber.normalizedValue, GetDirectoriesStringToTrace(sDirectoryConnectorList)));

            BasicContactDTO[] basicContactDTOs = null;
            List<Contact> contacts = null;
            try
            {
                if (ContactConnector != null)
                {
                    contacts = ContactConnector.FindContactsByNumber(phoneNumber.normalizedValue, sDirectoryConnectorList, MaskContactProperties, 0, false);
                    basicContactDTOs = GetBasicContactDTOs(contacts);
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByNumberAndConnector: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindContactByNumberAndConnector for number:'{0}' returned NoContent", phoneNumber.normalizedValue));
                basicContactDTOs = new BasicContactDTO[0];
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByNumberAndConnector", string.Format("{0} contacts for PhoneNumber:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), phoneNumber.normalizedValue));
            }

            return basicContactDTOs;
        }

        /// <summary>
        /// Null is turned into an empty array so the array overload returns "".
        /// </summary>
        private string GetDirectoriesStringToTrace(List<string> sDirectoryConnectorList)
        {
            return GetDirectoriesStringToTrace(sDirectoryConnectorList == null ? new string[0] : sDirectoryConnectorList.ToArray());
        }
        /// <summary>
        /// Joins ids with ", ", adding the separator only once the text built so far is non-empty.
        /// Example: ["a", "b"] gives "a, b"; ["", "b"] gives "b" because the empty first id leaves
        /// nothing to separate; null or an empty array gives "".
        /// </summary>
        private string GetDirectoriesStringToTrace(String[] sDirectoryConnectorList)
        {
            string sDirectories = "";
            if (sDirectoryConnectorList != null && sDirectoryConnectorList.Length > 0)
            {
                foreach (string sDirectoryId in sDirectoryConnectorList)
                {
                    sDirectories += (!string.IsNullOrEmpty(sDirectories) ? ", " : "");
                    sDirectories += sDirectoryId;
                }
            }
            return sDirectories;
        }
        #endregion
        #endregion


        #region Servlet Contact Methods
        
        /// <summary>
        /// Asks the connector for all contacts with no directory filter or mask. It never returns
        /// null: a missing connector, NoContent or any other failure all yield an empty list.
        /// </summary>
        internal List<Contact> GetAllContacts()
        {
            if (Trace.Active) Trace.TWE("GetAllContacts");

            List<Contact> servletContacts = null;
            try
            {
                if (ContactConnector != null)
                {
                    servletContacts = ContactConnector.GetAllContacts();
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetAllContacts: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("GetAllContacts returned NoContent"));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetAllContacts");
            }
            return (servletContacts != null ? servletContacts : new List<Contact>());
        }

        /// <summary>
        /// Searches by user id over listConnectors, or over every known connector id when none is
        /// given. The result is never null: no connector, NoContent and other failures give an
        /// empty list. With the cache on, a hit ignores listConnectors and iMaxResults because the
        /// key is the id alone.
        /// </summary>
        internal List<Contact> FindServletContactsById(string sUserId, int iMaxResults = 0, List<string> listConnectors = null)
        {
            // Traced before the default list is filled in, so a call without listConnectors shows
            // an empty directory string.
            if (Trace.Active) Trace.TWE("FindServletContactsById", string.Format("Value = [{0}], directories = [{1}]", sUserId, GetDirectoriesStringToTrace(listConnectors)));

            List<Contact> servletContacts = null;
            try
            {
                if (ContactConnector != null)
                {
                    if (_bSaveToCache && _dictFindServletContactsByIdCache.ContainsKey(sUserId))
                    {
                        servletContacts = _dictFindServletContactsByIdCache[sUserId];
                    }
                    else
                    {
                        if (listConnectors == null) listConnectors = this.GetStringListContactConnectors();
                        servletContacts = ContactConnector.FindContactsByUserId(sUserId, listConnectors, MaskContactProperties, iMaxResults, false);
                        // Only non-null results are cached. The Add cannot collide because the key
                        // was just found absent.
                        if (_bSaveToCache && servletContacts != null)
                        {
                            _dictFindServletContactsByIdCache.Add(sUserId, servletContacts);
                        }
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindServletContactsById: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindServletContactsById for email:'{0}' returned NoContent", sUserId));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindServletContactsById", string.Format("{0} contacts for UserId:{1}", (servletContacts == null ? 0 : servletContacts.Count), sUserId));
            }
            return (servletContacts != null ? servletContacts : new List<Contact>());
        }

        /// <summary>
        /// Finds contacts by the given user id across every known connector id. Because
        /// FindServletContactsById returns an empty list rather than null, "nothing found" gives an
        /// empty array here; null means the connector was missing or the conversion threw.
        /// </summary>
        public BasicContactDTO[] FindContactBySymUser(string sSymUser, int iMaxResults)
        {
            if (Trace.Active) Trace.TWE("FindContactBySymUser", sSymUser);

            BasicContactDTO[] basicContactDTOs = null;
            try
            {
                if (ContactConnector != null)
                {
                    List<Contact> servletContacts = FindServletContactsById(sSymUser, iMaxResults);
                    basicContactDTOs = GetBasicContactDTOs(servletContacts);
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactBySymUser: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindContactBySymUser for email:'{0}' returned NoContent", sSymUser));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactBySymUser", string.Format("{0} contacts for SymUser:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), sSymUser));
            }

            return basicContactDTOs;
        }


        #endregion

        #region Contact Conversion
        /// <summary>
        /// Builds a ContactEx from a servlet Contact; contact must be non-null. Scalar fields are
        /// copied directly. Each phone, fax, email and IM value becomes a CommAddr whose Descr and
        /// Format strings ("Business"/"tel", "Email"/"mailto", "ImAddress"/"xmp" and so on) are
        /// what GetOccaContact and GetBasicContactDTO match on later, so changing them breaks those
        /// conversions.
        /// </summary>
        internal ContactEx GetContactEx(Contact contact)
        {
            ContactEx contactEx = new ContactEx();
            contactEx.ExternalId = contact.ContactId;
            // An explicit PictureId wins; otherwise HasPicture == true makes the ContactId serve
            // as picture id. Example: PictureId "", HasPicture true, ContactId "c7" gives
            // PictureId "c7"; HasPicture null or false leaves it unset.
            if (!string.IsNullOrEmpty(contact.PictureId))
            {
                contactEx.PictureId = contact.PictureId;
            }
            else if (contact.HasPicture != null && contact.HasPicture.HasValue && contact.HasPicture.Value)
            {
                contactEx.PictureId = contact.ContactId;
            }
            // Stored under "SymUserId", the key that the presence setters, both GetOccaContact
            // overloads and GetBasicContactDTO(ContactEx) read back. It must be set before step
            // 10, which checks it.
            if (!string.IsNullOrEmpty(contact.Presenceuid))
            {
                contactEx.CustomFields.Set("SymUserId", contact.Presenceuid);
            }
            contactEx.FirstName = contact.FirstName;
            contactEx.LastName = contact.LastName;
            contactEx.HomePage = contact.Url;
            contactEx.ExternalSource = contact.Sourceurl;
            contactEx.Company = contact.Company;
            contactEx.Department = contact.Department;
            contactEx.Notice = contact.Comment;
            contactEx.RoomNumber = contact.RoomNumber;
            contactEx.ZipCode = contact.PostalCode;

            //1.  Groups
            if (contact.Groups != null && contact.Groups.Length > 0)
            {
                foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup group in contact.Groups)
                {
                    // Only group ids are carried over; group names are not copied.
                    contactEx.AddGroupId(group.GroupId);
                }
            }

            //2. BusinessPhone
            string sBusinessPhone = contact.BusinessPhone;
            string sBusinessPhoneNormalized = contact.BusinessPhoneNormalized;
            // The contact's own pair is used unless either half is empty. Then the first merged
            // entry of type Business with both Value and NormalizedValue set replaces both halves.
            // Example: BusinessPhone "0891234" with empty normalized, and a merged Business entry
            // {"089 1234", "+49891234"}, gives that entry's pair. With no such entry, the partial
            // pair is kept and CreateCommAddr copies the present half into the missing one.
            if ((string.IsNullOrEmpty(sBusinessPhone) || string.IsNullOrEmpty(sBusinessPhoneNormalized)) && contact.MergedPhoneNumbers != null && contact.MergedPhoneNumbers.Length > 0)
            {
                foreach (PhoneProperty phoneProperty in contact.MergedPhoneNumbers)
                {
                    if (phoneProperty != null && phoneProperty.Type == PhoneProperty.PhonePropertyType.Business && !string.IsNullOrEmpty(phoneProperty.Value) && !string.IsNullOrEmpty(phoneProperty.NormalizedValue))
                    {
                        sBusinessPhone = phoneProperty.Value;
                        sBusinessPhoneNormalized = phoneProperty.NormalizedValue;
                        break;
                    }
                }
            }
            // Only a non-empty display value creates an entry. A contact with just
            // BusinessPhoneNormalized and no usable merged entry gets no Business CommAddr.
            if (!string.IsNullOrEmpty(sBusinessPhone))
            {
                // Both halves go through E164AdressTranslator.Reduce with the same flags before
                // CreateCommAddr fills any empty half from the other.
                contactEx.AddCommAddr(CreateCommAddr(E164AdressTranslator.Reduce(sBusinessPhone, true, true), E164AdressTranslator.Reduce(sBusinessPhoneNormalized, true, true), "Business", "tel"));
            }

            //3. BusinessPhone2
            string sBusinessPhone2 = contact.BusinessPhone2;
            string sBusinessPhone2Normalized = contact.BusinessPhone2Normalized;
            if ((string.IsNullOrEmpty(sBusinessPhone2) || string.IsNullOrEmpty(sBusinessPhone2Normalized)) && contact.MergedPhoneNumbers != null && contact.MergedPhoneNumbers.Length > 0)
            {
                foreach (PhoneProperty phoneProperty in contact.MergedPhoneNumbers)
                {
                    // The last two conditions compare the values already chosen for Business and
                    // Business2, not the merged entry itself, so they do not change inside the
                    // loop. When they hold, the first complete Business entry is taken, as in step
                    // 2.
                    if (phoneProperty != null && phoneProperty.Type == PhoneProperty.PhonePropertyType.Business && !string.IsNullOrEmpty(phoneProperty.Value) && !string.IsNullOrEmpty(phoneProperty.NormalizedValue) && sBusinessPhone != sBusinessPhone2 && sBusinessPhoneNormalized != sBusinessPhone2Normalized)
                    {
                        sBusinessPhone2 = phoneProperty.Value;
                        sBusinessPhone2Normalized = phoneProperty.NormalizedValue;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sBusinessPhone2))
            {
                contactEx.AddCommAddr(CreateCommAddr(E164AdressTranslator.Reduce(sBusinessPhone2, true, true), E164AdressTranslator.Reduce(sBusinessPhone2Normalized, true, true), "Business2", "tel"));
            }

            //4. HomePhone
            string sHomePhone = contact.HomePhone;
            string sHomePhoneNormalized = contact.HomePhoneNormalized;
            if ((string.IsNullOrEmpty(sHomePhone) || string.IsNullOrEmpty(sHomePhoneNormalized)) && contact.MergedPhoneNumbers != null && contact.MergedPhoneNumbers.Length > 0)
            {
                foreach (PhoneProperty phoneProperty in contact.MergedPhoneNumbers)
                {
                    // Home numbers come from merged entries of type Private.
                    if (phoneProperty != null && phoneProperty.Type == PhoneProperty.PhonePropertyType.Private && !string.IsNullOrEmpty(phoneProperty.Value) && !string.IsNullOrEmpty(phoneProperty.NormalizedValue))
                    {
                        sHomePhone = phoneProperty.Value;
                        sHomePhoneNormalized = phoneProperty.NormalizedValue;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sHomePhone))
            {
                contactEx.AddCommAddr(CreateCommAddr(E164AdressTranslator.Reduce(sHomePhone, true, true), E164AdressTranslator.Reduce(sHomePhoneNormalized, true, true), "Home", "tel"));
            }

            //5. MobilePhone
            string sMobilePhone = contact.MobilePhone;
            string sMobilePhoneNormalized = contact.MobilePhoneNormalized;
            if ((string.IsNullOrEmpty(sMobilePhone) || string.IsNullOrEmpty(sMobilePhoneNormalized)) && contact.MergedPhoneNumbers != null && contact.MergedPhoneNumbers.Length > 0)
            {
                foreach (PhoneProperty phoneProperty in contact.MergedPhoneNumbers)
                {
                    // Mobile uses the same fallback with type Mobile and is stored under Descr
                    // "Mobile", Format "tel".
                    if (phoneProperty != null && phoneProperty.Type == PhoneProperty.PhonePropertyType.Mobile && !string.IsNullOrEmpty(phoneProperty.Value) && !string.IsNullOrEmpty(phoneProperty.NormalizedValue))
                    {
                        sMobilePhone = phoneProperty.Value;
                        sMobilePhoneNormalized = phoneProperty.NormalizedValue;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sMobilePhone))
            {
                contactEx.AddCommAddr(CreateCommAddr(E164AdressTranslator.Reduce(sMobilePhone, true, true), E164AdressTranslator.Reduce(sMobilePhoneNormalized, true, true), "Mobile", "tel"));
            }

            //6. VideoPhone
            string sVideoPhone = contact.VideoPhone;
            string sVideoPhoneNormalized = contact.VideoPhoneNormalized;
            if ((string.IsNullOrEmpty(sVideoPhone) || string.IsNullOrEmpty(sVideoPhoneNormalized)) && contact.MergedPhoneNumbers != null && contact.MergedPhoneNumbers.Length > 0)
            {
                foreach (PhoneProperty phoneProperty in contact.MergedPhoneNumbers)
                {
                    // Video uses merged entries of type Video and passes its values through
                    // unreduced, with "Video" as both Descr and Format.
                    if (phoneProperty != null && phoneProperty.Type == PhoneProperty.PhonePropertyType.Video && !string.IsNullOrEmpty(phoneProperty.Value) && !string.IsNullOrEmpty(phoneProperty.NormalizedValue))
                    {
                        sVideoPhone = phoneProperty.Value;
                        sVideoPhoneNormalized = phoneProperty.NormalizedValue;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sVideoPhone)) // In this case, don't translate with E164AdressTranslator.Reduce
            {
                contactEx.AddCommAddr(CreateCommAddr(sVideoPhone, sVideoPhoneNormalized, "Video", "Video"));
            }

            //7. Fax
            if (!string.IsNullOrEmpty(contact.Fax))
            {
                // Fax has no merged fallback; the single Fax value is reduced twice and used for
                // both halves.
                contactEx.AddCommAddr(CreateCommAddr(E164AdressTranslator.Reduce(contact.Fax, true, true), E164AdressTranslator.Reduce(contact.Fax, true, true), "BusinessFax", "fax"));
            }

            //8. Email Email2
            string sEmail = contact.WorkEmail;
            // Falls back to the first non-empty merged email of type Business. The same string
            // becomes both the value and the normalized value.
            if (string.IsNullOrEmpty(sEmail) && contact.MergedEmail != null && contact.MergedEmail.Length > 0)
            {
                foreach (EmailProperty email in contact.MergedEmail)
                {
                    if (email != null && email.Type == EmailProperty.EmailPropertyType.Business && !string.IsNullOrEmpty(email.Value))
                    {
                        sEmail = email.Value;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sEmail))
            {
                contactEx.AddCommAddr(CreateCommAddr(sEmail, sEmail, "Email", "mailto"));
            }
            // Home email follows the same rule with type Home and is stored as "Email2", the Descr
            // the other conversions expect for the second address.
            string sEmail2 = contact.HomeEmail;
            if (string.IsNullOrEmpty(sEmail2) && contact.MergedEmail != null && contact.MergedEmail.Length > 0)
            {
                foreach (EmailProperty email in contact.MergedEmail)
                {
                    if (email != null && email.Type == EmailProperty.EmailPropertyType.Home && !string.IsNullOrEmpty(email.Value))
                    {
                        sEmail2 = email.Value;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sEmail2))
            {
                contactEx.AddCommAddr(CreateCommAddr(sEmail2, sEmail2, "Email2", "mailto"));
            }

            //9. ImAddress
            string sImAddress = contact.Imaddress;
            // Unlike phones and email, the merged IM fallback takes the first non-empty address of
            // any kind. Its "xmp" format is also where SetUserPresenceStateContactEx looks for an
            // id when "SymUserId" is missing.
            if (string.IsNullOrEmpty(sImAddress) && contact.MergedImAddresses != null && contact.MergedImAddresses.Length > 0)
            {
                foreach (string imAddress in contact.MergedImAddresses)
                {
                    if (!string.IsNullOrEmpty(imAddress))
                    {
                        sImAddress = imAddress;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(sImAddress))
            {
                contactEx.AddCommAddr(CreateCommAddr(sImAddress, sImAddress, "ImAddress", "xmp"));
            }
            
            //10. Presence
            if (_bPresencePermission)
            {
                // Combined presence wins over user presence, and IM presence is applied
                // separately, so a contact can get both a "presence" and an "impresence" entry.
                // With no PresenceState at all, a contact that has a "SymUserId" is marked
                // Unavailable rather than left without presence.
                if (contact.PresenceState != null)
                {
                    if (contact.PresenceState.CombinedPresence != null && contact.PresenceState.CombinedPresence.State != null && contact.PresenceState.CombinedPresence.State.HasValue)
                    {
                        SetUserPresenceStateContactEx(contactEx, contact.PresenceState.CombinedPresence.State.Value);
                    }
                    else if (contact.PresenceState.UserPresence != null && contact.PresenceState.UserPresence.State != null && contact.PresenceState.UserPresence.State.HasValue)
                    {
                        SetUserPresenceStateContactEx(contactEx, contact.PresenceState.UserPresence.State.Value);
                    }
                    if (contact.PresenceState.ImPresence != null && contact.PresenceState.ImPresence.HasValue)
                    {
                        SetImPresenceStateContactEx(contactEx, contact.PresenceState.ImPresence.Value);
                    }
                }
                else
                {
                    string symUserId = contactEx.CustomFields["SymUserId"];
                    if (!string.IsNullOrEmpty(symUserId))
                    {
                        SetUserPresenceStateContactEx(contactEx, UserPresenceState.PresenceState.Unavailable);
                    }
                }
            }
            
            return contactEx;
        }

        /// <summary>
        /// Null in gives null out; otherwise one ContactEx per input contact, in the same order.
        /// </summary>
        internal List<ContactEx> GetContactExList(List<Contact> servletContacts)
        {
            if (servletContacts == null)
            {
                return null;
            }
            else
            {
                List<ContactEx> listContactEx = new List<ContactEx>(servletContacts.Count);
                foreach (Contact servletContact in servletContacts)
                {
                    listContactEx.Add(GetContactEx(servletContact));
                }
                return listContactEx;
            }
        }

        /// <summary>
        /// Applies a later presence update to an existing ContactEx, using the same choice as step
        /// 10 of GetContactEx: combined before user presence, IM presence separately, and
        /// Unavailable for a null state when the contact has a "SymUserId". Nothing happens without
        /// the permission or with a null contactEx.
        /// </summary>
        internal void SetPresenceStateContactEx(ContactEx contactEx, PresenceState newState)
        {
            if (_bPresencePermission && contactEx != null)
            {
                if (newState != null)
                {
                    if (newState.CombinedPresence != null && newState.CombinedPresence.State != null && newState.CombinedPresence.State.HasValue)
                    {
                        SetUserPresenceStateContactEx(contactEx, newState.CombinedPresence.State.Value);
                    }
                    else if (newState.UserPresence != null && newState.UserPresence.State != null && newState.UserPresence.State.HasValue)
                    {
                        SetUserPresenceStateContactEx(contactEx, newState.UserPresence.State.Value);
                    }
                    if (newState.ImPresence != null && newState.ImPresence.HasValue)
                    {
                        SetImPresenceStateContactEx(contactEx, newState.ImPresence.Value);
                    }
                }
                else
                {
                    string symUserId = contactEx.CustomFields["SymUserId"];
                    if (!string.IsNullOrEmpty(symUserId))
                    {
                        SetUserPresenceStateContactEx(contactEx, UserPresenceState.PresenceState.Unavailable);
                    }
                }
            }
        }
        /// <summary>
        /// Updates the first existing "presence" CommAddr in place. Only when none exists does it
        /// add one, keyed by "SymUserId" or, failing that, by the first "xmp" address. The state is
        /// stored as its enum name via ToString, which GetOccaContact(ContactEx) turns back into a
        /// value with Enum.Parse.
        /// </summary>
        private void SetUserPresenceStateContactEx(ContactEx contactEx, UserPresenceState.PresenceState newState)
        {
            if (_bPresencePermission && contactEx != null)
            {
                bool bSet = false;
                foreach (CommAddr commAddr in contactEx.CommAddrs)
                {
                    if (commAddr.Format == "presence")
                    {
                        commAddr.UserValue = newState.ToString();
                        bSet = true;
                        break;
                    }
                }

                if (!bSet)
                {
                    // search for the sym2 userid
                    string sSymUserId = contactEx.CustomFields["SymUserId"];
                    // Falls back to the IM address when no "SymUserId" is set; a contact with
                    // neither is only traced and gets no presence entry.
                    if (string.IsNullOrEmpty(sSymUserId))
                    {
                        foreach (CommAddr commAddr in contactEx.CommAddrs)
                        {
                            if (commAddr.Format == "xmp")
                            {
                                sSymUserId = commAddr.UserValue;
                                break;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(sSymUserId))
                    {
                        // this must be an external...
                        if (Trace.Active) Trace.TW("The contact <" + contactEx.ExternalId + "> is external.");
                    }
                    else
                    {
                        // Unlike CreateCommAddr, which passes -1 as the first constructor
                        // argument, this passes the contact's Cnt. The id is used as both value
                        // and normalized value.
                        CommAddr commAddr = new CommAddr(contactEx.Cnt, "PridaLor-UserPresence", sSymUserId, sSymUserId, "presence");
                        commAddr.UserValue = newState.ToString();
                        contactEx.AddCommAddr(commAddr);
                    }
                }
            }
        }

        /// <summary>
        /// Same in-place update for the "impresence" entry. When adding a new one there is no
        /// IM-address fallback: without a "SymUserId" nothing is added.
        /// </summary>
        private void SetImPresenceStateContactEx(ContactEx contactEx, ImPresenceState newState)
        {
            if (_bPresencePermission && contactEx != null)
            {
                bool bSet = false;
                foreach (CommAddr commAddr in contactEx.CommAddrs)
                {
                    if (commAddr.Format == "impresence")
                    {
                        commAddr.UserValue = newState.ToString();
                        bSet = true;
                        break;
                    }
                }

                if (!bSet)
                {
                    // search for the sym2 userid
                    string sSymUserId = contactEx.CustomFields["SymUserId"];
                    if (!string.IsNullOrEmpty(sSymUserId))
                    {
                        CommAddr commAddr = new CommAddr(contactEx.Cnt, "PridaLor-ImPresence", sSymUserId, sSymUserId, "impresence");
                        commAddr.UserValue = newState.ToString();
                        contactEx.AddCommAddr(commAddr);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an OccaContact directly from a servlet Contact. The business phone prefers the
        /// normalized form, emails are lowercased invariantly, and UserId comes from Presenceuid.
        /// IM presence is not used here.
        /// </summary>
        internal OccaContact GetOccaContact(Contact contact)
        {
            OccaContact occaContact = new OccaContact();

            // Example: BusinessPhone "089 1234" with BusinessPhoneNormalized "+49891234" gives
            // "+49891234"; with an empty normalized value the raw "089 1234" is used.
            occaContact.BusinessPhone = string.IsNullOrEmpty(contact.BusinessPhoneNormalized) ? contact.BusinessPhone : contact.BusinessPhoneNormalized;
            occaContact.DisplayName = contact.DisplayName;
            occaContact.FirstName = contact.FirstName;
            occaContact.LastName = contact.LastName;
            occaContact.UserId = contact.Presenceuid;
            if (!string.IsNullOrEmpty(contact.WorkEmail))
            {
                occaContact.WorkEmail = contact.WorkEmail.ToLowerInvariant();
            }
            if (!string.IsNullOrEmpty(contact.HomeEmail))
            {
                occaContact.HomeEmail = contact.HomeEmail.ToLowerInvariant();
            }
            
            if (_bPresencePermission)
            {
                // Starts at Unavailable so a contact with no usable state still maps to a definite
                // status through PresenceHelper.GetStatusByPresenceState, while a missing
                // permission yields the cast value -1 instead.
                UserPresenceState.PresenceState presence = UserPresenceState.PresenceState.Unavailable;
                if(contact.PresenceState != null) 
		        {
                    if (contact.PresenceState.CombinedPresence != null && contact.PresenceState.CombinedPresence.State != null && contact.PresenceState.CombinedPresence.State.HasValue)
                    {
                        presence = contact.PresenceState.CombinedPresence.State.Value;
                    }
                    else if (contact.PresenceState.UserPresence != null && contact.PresenceState.UserPresence.State != null && contact.PresenceState.UserPresence.State.HasValue)
                    {
                        presence = contact.PresenceState.UserPresence.State.Value;
                    }
                }
                occaContact.PresenceState = PresenceHelper.GetStatusByPresenceState(presence);
            }
            else
            {
                occaContact.PresenceState = (UserStatus)(-1);
            }

            return occaContact;
        }

        /// <summary>
        /// Builds an OccaContact by reading back the CommAddrs that GetContactEx and the presence
        /// setters wrote. When several entries share a kind, the last one wins because each match
        /// overwrites the field.
        /// </summary>
        internal OccaContact GetOccaContact(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            OccaContact occaContact = new OccaContact();

            occaContact.DisplayName = contact.DisplayName;
            occaContact.FirstName = contact.FirstName;
            occaContact.LastName = contact.LastName;
            // The value -1 stays in place unless the permission is set and a "presence" entry is
            // found below.
            occaContact.PresenceState = (UserStatus)(-1);
            if (contact.CustomFields.ContainsKey("SymUserId"))
            {
                occaContact.UserId = contact.CustomFields.Get("SymUserId");
            }

            foreach (CommAddr commAddr in contact.CommAddrs)
            {
                if (commAddr.Format == "presence")
                {
                    if (_bPresencePermission)
                    {
                        UserPresenceState.PresenceState presence = UserPresenceState.PresenceState.Unavailable;
                        try
                        {
                            // The stored text is expected to be an enum name written by
                            // SetUserPresenceStateContactEx; a value that does not parse is logged
                            // through Failure.DoException and mapped as Unavailable.
                            presence = (UserPresenceState.PresenceState)Enum.Parse(typeof(UserPresenceState.PresenceState), commAddr.UserValue);
                        }
                        catch (Exception ex)
                        {
                            Siemens.Diagnostics.Failure.DoException(ex);
                        }
                        occaContact.PresenceState = PresenceHelper.GetStatusByPresenceState(presence);
                    }
                }
                else if (commAddr.Format == "mailto")
                {
                    if (commAddr.Descr == "Email")
                    {
                        occaContact.WorkEmail = commAddr.UserValue.ToLowerInvariant();
                    }
                    else if (commAddr.Descr == "Email2")
                    {
                        occaContact.HomeEmail = commAddr.UserValue.ToLowerInvariant();
                    }
                }
                else if (commAddr.Format == "tel")
                {
                    if (commAddr.Descr == "Business")
                    {
                        // Uses InternationalValue, so the business phone is the normalized form,
                        // as in the servlet overload.
                        occaContact.BusinessPhone = commAddr.InternationalValue;
                    }
                }
            }

            return occaContact;
        }

        #region public methods

        /// <summary>
        /// Searches one connector by putting it in a one-element list for FindServletContactsById.
        /// That method returns an empty list rather than null, so "nothing found" gives an empty
        /// array. With the id cache on, a hit ignores the connector.
        /// </summary>
        public BasicContactDTO[] FindContactByIdAndConnector(string sContactID, string sConnector)
        {
            if (Trace.Active) Trace.TWE("FindContactByIdAndConnector", string.Format("Value = [{0}], directory = [{1}]", sContactID, sConnector));

            BasicContactDTO[] basicContactDTOs = null;
            try
            {
                if (ContactConnector != null)
                {
                    List<string> sDirectoryList = new List<string>();
                    sDirectoryList.Add(sConnector);
                    List<Contact> servletContacts = FindServletContactsById(sContactID, 0, sDirectoryList);
                    basicContactDTOs = GetBasicContactDTOs(servletContacts);
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByIdAndConnector: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindContactByIdAndConnector for userId:'{0}' returned NoContent", sContactID));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByIdAndConnector", string.Format("{0} contacts for SymUser:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), sContactID));
            }
            return basicContactDTOs;
        }

        /// <summary>
        /// Forwards to the six-argument overload with bPrivate11 set to false.
        /// </summary>
        public BasicContactDTO[] FindContactByName(String givenName, String middleName,
            String lastName, int iMaxResults, String[] sDirectoryConnectors)
        {
            return this.FindContactByName(givenName, middleName, lastName, iMaxResults, sDirectoryConnectors, false);
        }

        /// <summary>
        /// With both given and last names empty, all contacts are fetched with no directory filter
        /// or mask. Otherwise the connector searches by given and last name over the listed
        /// directories. The connector receives 0 as the maximum, and middleName does not reach it.
        /// </summary>
        public BasicContactDTO[] FindContactByName(String givenName, String middleName,
            String lastName, int iMaxResults, String[] asDirectoryConnectors, bool bPrivate11)
        {
            if (Trace.Active) Trace.TWE("FindContactByName", string.Format("FirstName = [{0}], LastName = [{1}], directories = [{2}]", givenName, lastName, GetDirectoriesStringToTrace(asDirectoryConnectors)));

            BasicContactDTO[] basicContactDTOs = null;
            try
            {
                if (ContactConnector != null)
                {
                    // A null asDirectoryConnectors throws here; the general catch logs it and null
                    // is returned.
                    List<string> sDirectories = new List<string>(asDirectoryConnectors);
                    List<Contact> contacts = null;
                    if (string.IsNullOrEmpty(givenName) && string.IsNullOrEmpty(lastName))
                    {
                        contacts = ContactConnector.GetAllContacts();
                    }
                    else
                    {
                        contacts = ContactConnector.FindContactsByName(givenName, lastName, sDirectories, MaskContactProperties, 0, false);
                    }
                    basicContactDTOs = GetBasicContactDTOs(contacts);
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByIdAndConnector: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindContactByName for userId:'{0} {1}' returned NoContent", givenName, lastName));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByName", string.Format("{0} contacts for GivenName:{1}, LastName{2}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), givenName, lastName));
            }

            return basicContactDTOs;
        }

        /// <summary>
        /// Same flow as the name-pair overload with a single name string: an empty name fetches all
        /// contacts, and anything else is a name search over the listed directories with 0 as the
        /// maximum.
        /// </summary>
        public BasicContactDTO[] FindContactByName(String name,
            int iMaxResults, String[] asDirectoryConnectors, bool bPrivate11)
        {
            if (Trace.Active) Trace.TWE("FindContactByName", string.Format("Name = [{0}], directories = [{1}]", name, GetDirectoriesStringToTrace(asDirectoryConnectors)));

            BasicContactDTO[] basicContactDTOs = null;
            try
            {
                if (ContactConnector != null)
                {
                    List<string> sDirectories = new List<string>(asDirectoryConnectors);
                    List<Contact> contacts = null;
                    if (string.IsNullOrEmpty(name))
                    {
                        contacts = ContactConnector.GetAllContacts();
                    }
                    else
                    {
                        contacts = ContactConnector.FindContactsByName(name, sDirectories, MaskContactProperties, 0, false);
                    }
                    basicContactDTOs = GetBasicContactDTOs(contacts);
                }
                else
                {
                    if (Trace.Active) Trace.TW("FindContactByIdAndConnector: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW(string.Format("FindContactByName for userId:'{0}' returned NoContent", name));
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("FindContactByName", string.Format("{0} contacts for Name:{1}", (basicContactDTOs == null ? 0 : basicContactDTOs.Length), name));
            }

            return basicContactDTOs;
        }
        #endregion

        /// <summary>
        /// Returns the cached connector list, fetching it again while the cache is null or empty,
        /// so an empty answer is retried on the next call. NoContent or any other failure caches an
        /// empty list. With no connector and nothing fetched yet, null is returned.
        /// </summary>
        internal List<ContactConnector> GetListContactConnectors()
        {
            try
            {
                if (this.ContactConnector != null)
                {
                    if (_listContactConnectors == null || _listContactConnectors.Count == 0)
                    {
                        _listContactConnectors = ContactConnector.GetContactConnectors();
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetListContactConnectors: ServletConnector.ContactConnector is NULL");
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW("GetListContactConnectors returned NoContent");
                _listContactConnectors = new List<ContactConnector>();
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
                _listContactConnectors = new List<ContactConnector>();
            }
            return _listContactConnectors;
        }

        /// <summary>
        /// Builds the id list once from GetListContactConnectors. After it is assigned it is not
        /// rebuilt, even when empty, so the connector set seen at the first call is the default for
        /// every later search. If the connector list comes back null, the foreach throws, the
        /// general catch logs it and an empty id list is cached.
        /// </summary>
        internal List<string> GetStringListContactConnectors()
        {
            try
            {
                if (_listStringContactConnectors == null)
                {
                    // Assigned before filling, so a failure partway through still leaves a
                    // non-null list, which the catch blocks then replace with an empty one.
                    _listStringContactConnectors = new List<string>();
                    List<ContactConnector> listContactConnectors = this.GetListContactConnectors();
                    foreach (ContactConnector contactConnector in listContactConnectors)
                    {
                        _listStringContactConnectors.Add(contactConnector.ConnectorId);
                    }
                }
            }
            catch (global::ServletConnector.Exceptions.NoContentException)
            {
                if (Trace.Active) Trace.TW("GetListContactConnectors returned NoContent");
                _listStringContactConnectors = new List<string>();
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
                _listStringContactConnectors = new List<string>();
            }
            return _listStringContactConnectors;
        }

        #region Convert Lists

        /// <summary>
        /// One DTO per contact, in input order; contacts must be non-null.
        /// </summary>
        internal BasicContactDTO[] GetBasicContactDTOs(List<Contact> contacts)
        {
            List<BasicContactDTO> list = new List<BasicContactDTO>();
            foreach (Contact contact in contacts)
            {
                list.Add(GetBasicContactDTO(contact));
            }
            return list.ToArray();
        }
        /// <summary>
        /// Maps a servlet Contact to a BasicContactDTO. The owner identity comes from the service's
        /// MyOwnUserId and the contact identity from Presenceuid. Phones, faxes and emails use the
        /// contact's own fields only, without the merged fallbacks GetContactEx applies. Presence
        /// is attached as the PresenceState object itself, whereas the ContactEx overload stores
        /// the enum-name string.
        /// </summary>
        internal BasicContactDTO GetBasicContactDTO(Contact contact)
        {
            BasicContactDTO basicContactDTO = new BasicContactDTO();
            List<Property> extendedProperties = new List<Property>();

            //1. basic information
            basicContactDTO.id = new ContactId();
            basicContactDTO.id.contactId = contact.ContactId;
            basicContactDTO.displayName = contact.DisplayName;
            basicContactDTO.givenName = contact.FirstName;
            basicContactDTO.lastName = contact.LastName;
            basicContactDTO.description = contact.Comment;
            basicContactDTO.symIdentityOfOwner = _servletConnectorService.MyOwnUserId;
            basicContactDTO.symIdentityOfContact = contact.Presenceuid;
            basicContactDTO.sourceId = new ContactId();
            basicContactDTO.sourceId.contactId = contact.Sourceurl;

            basicContactDTO.postalAddress = GetPostalAddressDTO(contact);
            basicContactDTO.phoneList = GetPhoneList(contact);
            basicContactDTO.faxList = GetFaxList(contact);
            basicContactDTO.emailList = GetEmailList(contact);

            if (!string.IsNullOrEmpty(contact.Imaddress))
            {
                Property property = new Property();
                property.key = "ImAddress";
                property.value = contact.Imaddress;
                extendedProperties.Add(property);
            }
            if (contact.PresenceState != null)
            {
                Property property = new Property();
                property.key = "Presence";
                property.value = contact.PresenceState;
                extendedProperties.Add(property);
            }

            basicContactDTO.decoratorSpecificProperties = extendedProperties.ToArray();

            return basicContactDTO;
        }

        /// <summary>
        /// Work then home address, named "Email" and "Email2", the same names GetContactEx uses as
        /// Descr. Returns an empty array when neither is set.
        /// </summary>
        private EmailDTO[] GetEmailList(Contact contact)
        {
            List<EmailDTO> list = new List<EmailDTO>();

            if (!string.IsNullOrEmpty(contact.WorkEmail))
                list.Add(CreateEmailDTO(contact.WorkEmail, "Email"));

            if (!string.IsNullOrEmpty(contact.HomeEmail))
                list.Add(CreateEmailDTO(contact.HomeEmail, "Email2"));

            return list.ToArray();
        }

        /// <summary>
        /// Emails have no separate normalized form, so the value fills both fields.
        /// </summary>
        private EmailDTO CreateEmailDTO(string sValue, string sName)
        {
            EmailDTO emailDTO = new EmailDTO();
            emailDTO.value = sValue;
            emailDTO.normalizedValue = sValue;
            emailDTO.name = sName;
            return emailDTO;
        }

        /// <summary>
        /// Returns null, not an empty array, when there is no fax, unlike the phone and email
        /// lists.
        /// </summary>
        private FaxDTO[] GetFaxList(Contact contact)
        {
            if (string.IsNullOrEmpty(contact.Fax))
                return null;
            List<FaxDTO> list = new List<FaxDTO>();

            FaxDTO fax = new FaxDTO();
            fax.name = "BusinessFax";
            fax.value = contact.Fax;
            fax.normalizedValue = contact.Fax;
            list.Add(fax);

            return list.ToArray();
        }

        /// <summary>
        /// Entries come in the fixed order Business, Business2, Home, Mobile, Video, each added
        /// only when its display value is non-empty. The normalized value is taken as it stands and
        /// may be empty.
        /// </summary>
        private PhoneDTO[] GetPhoneList(Contact contact)
        {
            List<PhoneDTO> list = new List<PhoneDTO>();

            if (!string.IsNullOrEmpty(contact.BusinessPhone))
                list.Add(CreatePhoneDTO(contact.BusinessPhone, contact.BusinessPhoneNormalized, "Business"));
            if (!string.IsNullOrEmpty(contact.BusinessPhone2))
                list.Add(CreatePhoneDTO(contact.BusinessPhone2, contact.BusinessPhone2, "Business2"));
            if (!string.IsNullOrEmpty(contact.HomePhone))
                list.Add(CreatePhoneDTO(contact.HomePhone, contact.HomePhoneNormalized, "Home"));
            if (!string.IsNullOrEmpty(contact.MobilePhone))
                list.Add(CreatePhoneDTO(contact.MobilePhone, contact.MobilePhoneNormalized, "Mobile"));
            if (!string.IsNullOrEmpty(contact.VideoPhone))
                list.Add(CreatePhoneDTO(contact.VideoPhone, contact.VideoPhoneNormalized, "Video"));

            return list.ToArray();
        }

        private PhoneDTO CreatePhoneDTO(string sValue, string sNormalizedValue, string sName)
        {
            PhoneDTO phoneDTO = new PhoneDTO();
            phoneDTO.value = sValue;
            phoneDTO.normalizedValue = sNormalizedValue;
            phoneDTO.name = sName;
            return phoneDTO;
        }

        /// <summary>
        /// Fills building, company, department, URL, postal code and room; city and country are not
        /// set on this path, while the ContactEx overload sets them and leaves building unset.
        /// </summary>
        private PostalAddressDTO GetPostalAddressDTO(Contact contact)
        {
            PostalAddressDTO postalAddressDTO = new PostalAddressDTO();

            postalAddressDTO.building = contact.Building;
            postalAddressDTO.companyName = contact.Company;
            postalAddressDTO.department = contact.Department;
            postalAddressDTO.homeURL = contact.Url;
            postalAddressDTO.postalCode = contact.PostalCode;
            postalAddressDTO.room = contact.RoomNumber;

            return postalAddressDTO;
        }

        /// <summary>
        /// Rebuilds a BasicContactDTO from a ContactEx, mainly by walking its CommAddrs. Each
        /// matching entry adds one list element, so duplicates pass through. Entries whose Format
        /// or Descr match none of the branches, such as "impresence", are dropped. The identity of
        /// the contact is set only when a "SymUserId" custom field exists.
        /// </summary>
        internal BasicContactDTO GetBasicContactDTO(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            BasicContactDTO basicContactDTO = new BasicContactDTO();
            List<EmailDTO> listEmailDTO = new List<EmailDTO>();
            List<FaxDTO> listFaxDTO = new List<FaxDTO>();
            List<PhoneDTO> listPhoneDTO = new List<PhoneDTO>();
            List<Property>listProperty = new List<Property>();

            //1. basic information
            basicContactDTO.id = new ContactId();
            basicContactDTO.id.contactId = contact.ExternalId;
            basicContactDTO.displayName = contact.DisplayName;
            basicContactDTO.givenName = contact.FirstName;
            basicContactDTO.lastName = contact.LastName;
            basicContactDTO.description = contact.Notice;
            basicContactDTO.symIdentityOfOwner = _servletConnectorService.MyOwnUserId;
            if (contact.CustomFields.ContainsKey("SymUserId"))
            {
                basicContactDTO.symIdentityOfContact = contact.CustomFields.Get("SymUserId");
            }
            basicContactDTO.sourceId = new ContactId();
            basicContactDTO.sourceId.contactId = contact.ExternalSource;

            PostalAddressDTO postalAddressDTO = new PostalAddressDTO();
            postalAddressDTO.city = contact.City;
            postalAddressDTO.companyName = contact.Company;
            postalAddressDTO.countryCode = contact.Country;
            postalAddressDTO.department = contact.Department;
            postalAddressDTO.homeURL = contact.HomePage;
            postalAddressDTO.postalCode = contact.ZipCode;
            postalAddressDTO.room = contact.RoomNumber;
            basicContactDTO.postalAddress = postalAddressDTO;

            foreach (CommAddr commAddr in contact.CommAddrs)
            {
                if (commAddr.Format == "presence")
                {
                    Property property = new Property();
                    property.key = "Presence";
                    // Here the presence value is the enum-name string held in UserValue.
                    property.value = commAddr.UserValue;
                    listProperty.Add(property);
                }
                else if (commAddr.Format == "mailto")
                {
                    if (commAddr.Descr == "Email")
                    {
                        listEmailDTO.Add(CreateEmailDTO(commAddr.UserValue, "Email"));
                    }
                    else if (commAddr.Descr == "Email2")
                    {
                        listEmailDTO.Add(CreateEmailDTO(commAddr.UserValue, "Email2"));
                    }
                }
                else if (commAddr.Format == "fax")
                {
                    FaxDTO fax = new FaxDTO();
                    fax.name = "BusinessFax";
                    fax.value = commAddr.UserValue;
                    // InternationalValue carries the normalized form written through
                    // CreateCommAddr.
                    fax.normalizedValue = commAddr.InternationalValue;
                    listFaxDTO.Add(fax);
                }
                else if (commAddr.Format == "tel")
                {
                    if (commAddr.Descr == "Business")
                    {
                        listPhoneDTO.Add(CreatePhoneDTO(commAddr.UserValue, commAddr.InternationalValue, "Business"));
                    }
                    else if (commAddr.Descr == "Business2")
                    {
                        listPhoneDTO.Add(CreatePhoneDTO(commAddr.UserValue, commAddr.InternationalValue, "Business2"));
                    }
                    else if (commAddr.Descr == "Home")
                    {
                        listPhoneDTO.Add(CreatePhoneDTO(commAddr.UserValue, commAddr.InternationalValue, "Home"));
                    }
                    else if (commAddr.Descr == "Mobile")
                    {
                        listPhoneDTO.Add(CreatePhoneDTO(commAddr.UserValue, commAddr.InternationalValue, "Mobile"));
                    }
                    else if (commAddr.Descr == "Video")
                    {
                        listPhoneDTO.Add(CreatePhoneDTO(commAddr.UserValue, commAddr.InternationalValue, "Video"));
                    }
                }
                else if (commAddr.Format == "xmp")
                {
                    Property property = new Property();
                    property.key = "ImAddress";
                    property.value = commAddr.UserValue;
                    listProperty.Add(property);
                }
            }

            basicContactDTO.emailList = listEmailDTO.ToArray();
            basicContactDTO.faxList = listFaxDTO.ToArray();
            basicContactDTO.phoneList = listPhoneDTO.ToArray();
            basicContactDTO.decoratorSpecificProperties = listProperty.ToArray();

            return basicContactDTO;
        }

        /// <summary>
        /// Returns null when both values are empty; otherwise a missing half is filled from the
        /// other. Example: ("", "+49891234") gives both as "+49891234", and ("0891234", null) gives
        /// both as "0891234". The CommAddr gets -1 as its first constructor argument.
        /// </summary>
        private CommAddr CreateCommAddr(string sValue, string sNormalizedValue, string sName, string sFormat)
        {
            if (string.IsNullOrEmpty(sValue) && string.IsNullOrEmpty(sNormalizedValue))
            {
                return null;
            }
            if (string.IsNullOrEmpty(sValue))
            {
                sValue = sNormalizedValue;
            }
            if (string.IsNullOrEmpty(sNormalizedValue))
            {
                sNormalizedValue = sValue;
            }
            return new CommAddr(-1, sName, sValue, sNormalizedValue, sFormat);
        }
        
        #endregion
        #endregion

        #region Private Methods / Functions
        
        #endregion
    }
}
