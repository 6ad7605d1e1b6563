/*
 * Wraps the Communicator automation COM client as a lazily created singleton that signs in once
 * and then answers presence, status-text, phone-number and contact queries for a SIP URI or search
 * text. All COM handles and the connected flag are static, so every call shares the one client
 * that init sets up, and getInstance runs init before handing out the instance. Lookups follow a
 * fixed chain: a local GetContact, GetContact on the own service, display-name resolution, and a
 * scan of the own contact list. FindContact stops at the first usable hit and FindContacts keeps
 * every hit. getContact2 adds an SMTP resolution step and merges phone numbers from every hit into
 * one Contact. Most public methods catch and log exceptions, then fall back to a default such as
 * MISTATUS_UNKNOWN, an empty string or null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using CommunicatorAPI;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Names.Moc
{
    /// <summary>
    /// Wrapper MOC Automation communication service API
    /// </summary>
    public class MocAutomationWrapper
    {
        /// <summary>
        /// Shared logger. getInstance reassigns it before the first instance is built, and the
        /// catch there checks it for null before logging.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        // members
        private static MessengerClass _communicator;
        /// <summary>
        /// A second view of the same COM object as _communicator, obtained in init with 'as'. It is
        /// null if the object does not expose that interface, and the AutoSignin call on it then
        /// fails inside init's swallowed try.
        /// </summary>
        private static IMessengerAdvanced _communicatorAdv;
        /// <summary>
        /// Resolver view of _communicator, used to turn a SIP URI into a display name or an SMTP
        /// address. It is obtained with 'as' like _communicatorAdv, so when it is null the
        /// resolution steps end in their catch blocks.
        /// </summary>
        private static IMessengerContactResolution _resolver;
        /// <summary>
        /// Set true only by init, when the client is already online or AutoSignin succeeds. While
        /// it is false, most public lookups return their default without touching COM. Nothing
        /// shown resets it.
        /// </summary>
        private static bool _connected = false;
        /// <summary>
        /// Holds the UpAndRunning registry value that init reads; it is 1 when the value or its key
        /// path is missing.
        /// </summary>
        private static int _communicatorUpAndRunning = 1;

        private const string logSeparator = "\n";

        // singleton
        private static MocAutomationWrapper INSTANCE = null;

        /// <summary> Singleton getter method for MocAutomationWrapper.
        /// </summary>
        /// <returns> Returns instance of MocAutomationWrapper.
        /// </returns>
        public static MocAutomationWrapper getInstance()
        {
            // Any exception from construction or init lands in the catch below, so a caller gets
            // either a fully initialized instance or an exception.
            try
            {
                // Lazy creation: the first call builds and initializes the shared client. Later
                // calls return the same object without checking _connected again.
                if (INSTANCE == null)
                {
                    log = LogDispatcher.Instance;
                    log.info("create instance of MocAutomtionWrapper");
                    INSTANCE = new MocAutomationWrapper();
                    // init must run before the instance is handed out, because every public method
                    // reads the static COM fields that it assigns.
                    INSTANCE.init();
                    return INSTANCE;
                }
                else
                {
                    return INSTANCE;
                }
            }
            catch (Exception ex)
            {
                string cause = "Unable to initialize MOC Automation API" + ex;
                if (log != null)
                {
                    log.error(cause);
                }
                // Clearing INSTANCE lets the next getInstance call retry the whole creation,
                // instead of returning an object whose init failed.
                INSTANCE = null;
                // Callers see the failure as SDKRequestFailedException, carrying the message and
                // the original exception as the inner exception.
                throw new SDKRequestFailedException(cause, ex);
            }
        }

        /// <summary> Constructor of MocAutomationWrapper.
        /// <p>
        /// There is no instance creation outside of possible an internal
        /// singleton method.
        /// </p>
        /// </summary>
        private MocAutomationWrapper()
        {
            // Private, so instances come only from getInstance, which calls init right after this.
            log.info("Constructor finished");
        }

        #region MocAutomationWrapper private methods

        /// <summary>
        /// Creates the COM client, reads the UpAndRunning registry value and tries to bring the
        /// client online. If MyStatus is anything other than MISTATUS_OFFLINE, the client counts as
        /// connected at once. Otherwise AutoSignin is requested through both interfaces, and
        /// _connected is set only when neither call throws.
        /// </summary>
        private void init()
        {
            log.info("init MocAutomtionWrapper");
            _communicator = new MessengerClass();
            _communicatorAdv = _communicator as IMessengerAdvanced;
            _resolver = _communicator as IMessengerContactResolution;

            _communicatorUpAndRunning = 0;
            // UpAndRunning is read from the current user's registry and defaults to 1 when the
            // value is absent. OpenSubKey returns null for a missing key, so a missing Software\IM
            // Providers\Communicator key also yields the default of 1.
            _communicatorUpAndRunning = Convert.ToInt32(Registry.CurrentUser
                .OpenSubKey("Software")
                ?.OpenSubKey("IM Providers")
                ?.OpenSubKey("Communicator")
                ?.GetValue("UpAndRunning", 1) ?? 1
            );
            if (_communicator.MyStatus != MISTATUS.MISTATUS_OFFLINE)
            {
                _connected = true;
            }
            else
            {
                // Any failure here is swallowed and leaves _connected false. init therefore does
                // not throw for a sign-in problem, and later queries just return their defaults.
                try
                {
                    _communicator.AutoSignin();
                    _communicatorAdv.AutoSignin();
                    _connected = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Release COM Referenz
        /// </summary>
        private static void ReleaseComObject(Object comObject)
        {
            // Only runtime callable wrappers are released; null and plain managed objects are
            // ignored, so callers may pass whatever lookup result they hold. A wrapper must not be
            // used after it has been released here.
            if (comObject != null && System.Runtime.InteropServices.Marshal.IsComObject(comObject))
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
            }
        }

        /// <summary>
        /// Returns the first contact that passes isContactOk, trying four sources in order and
        /// stopping at the first hit. The GetContact and ResolveContact steps each catch and log
        /// their own exceptions, so a failure falls through to the next step. The closing scan of
        /// MyContacts has no try block, so an exception there propagates to the caller. Returns
        /// null when no source yields a usable contact.
        /// </summary>
        private static IMessengerContactAdvanced FindContact(string sipUri)
        {
            IMessengerContactAdvanced contact = null;

            try
            {
                // An empty service id is passed first and MyServiceId below, so the same URI is
                // asked for twice before any name resolution.
                contact = (IMessengerContactAdvanced)_communicator.GetContact(sipUri, "");
                if (isContactOk(contact))
                {
                    log.info("FindContact(): found contact via local GetContact(): " + getContactString(contact));
                    return contact;
                }
            }
            catch (Exception exi)
            {
                log.error("FindContact(): Exception during local GetContact():" + getExceptionString(exi));
            }

            try
            {
                contact = (IMessengerContactAdvanced)_communicator.GetContact(sipUri, _communicator.MyServiceId);
                if (isContactOk(contact))
                {
                    log.info("FindContact(): found contact via GetContact(): " + getContactString(contact));
                    return contact;
                }
            }
            catch (Exception exi)
            {
                log.error("FindContact(): Exception during GetContact():" + getExceptionString(exi));
            }

            try
            {
               // The resolved display name, not the original URI, is then fed into GetContact on
               // the own service.
               string displayName = _resolver.ResolveContact(ADDRESS_TYPE.ADDRESS_TYPE_DISPLAY_NAME, CONTACT_RESOLUTION_TYPE.CONTACT_RESOLUTION_FULL, sipUri);
                log.info("FindContact(): resolved name via ResolveContact(DisplayName) = " + displayName);

                contact = (IMessengerContactAdvanced)_communicator.GetContact(displayName, _communicator.MyServiceId);
                if (isContactOk(contact))
                {
                    log.info("FindContact(): found contact for resolved name via GetContact(): " + getContactString(contact));
                    return contact;
                }
            }
            catch (System.Runtime.InteropServices.COMException excom)
            {
                log.error("FindContact(): Exception while resolving display name:" + getComExceptionString(excom));
            }
            catch (Exception exi)
            {
                log.error("FindContact(): Exception while resolving display name:" + getExceptionString(exi));
            }

            // finally check contact list
            IMessengerContacts contacts = (IMessengerContacts)_communicator.MyContacts;
            // Each entry is compared literally with the input, first by FriendlyName and only then
            // by SigninName, so an entry matches at most one branch. The first usable match in
            // list order wins.
            for (int i = 0; i < contacts.Count; i++)
            {
                contact = (IMessengerContactAdvanced)contacts.Item(i);
                log.debug("FindContact(): checking contact from contactlist: " + getContactString(contact));
                if (contact.FriendlyName.Equals(sipUri))
                {
                    if (isContactOk(contact))
                    {
                        log.info("FindContact(): Found contact as FriendlyName via contact list search:" + getContactString(contact));
                        return contact;
                    }
                }
                else if (contact.SigninName.Equals(sipUri))
                {
                    if (isContactOk(contact))
                    {
                        log.info("FindContact(): Found contact as SigninName via contact list search:" + getContactString(contact));
                        return contact;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the same four lookups as FindContact but keeps every usable hit instead of
        /// returning the first. The same person can therefore appear more than once, once per
        /// source that finds them; getContacts removes such repeats by SigninName. Returns an empty
        /// list rather than null when nothing is found. The log lines reuse the FindContact prefix.
        /// </summary>
        private static List<IMessengerContactAdvanced> FindContacts(string sipUri)
        {
            List<IMessengerContactAdvanced> contactList = new List<IMessengerContactAdvanced>();

            IMessengerContactAdvanced contact = null;

            try
            {
                contact = (IMessengerContactAdvanced)_communicator.GetContact(sipUri, "");
                if (isContactOk(contact))
                {
                    log.info("FindContact(): found contact via local GetContact(): " + getContactString(contact));
                    contactList.Add(contact);
                }
            }
            catch (Exception exi)
            {
                log.error("FindContact(): Exception during local GetContact():" + getExceptionString(exi));
            }

            try
            {
                contact = (IMessengerContactAdvanced)_communicator.GetContact(sipUri, _communicator.MyServiceId);
                if (isContactOk(contact))
                {
                    log.info("FindContact(): found contact via GetContact(): " + getContactString(contact));
                    contactList.Add(contact);
                }
            }
            catch (Exception exi)
            {
                log.error("FindContact(): Exception during GetContact():" + getExceptionString(exi));
            }

            try
            {
                string displayName = _resolver.ResolveContact(ADDRESS_TYPE.ADDRESS_TYPE_DISPLAY_NAME, CONTACT_RESOLUTION_TYPE.CONTACT_RESOLUTION_FULL, sipUri);
                log.info("FindContact(): resolved name via ResolveContact(DisplayName) = " + displayName);

                contact = (IMessengerContactAdvanced)_communicator.GetContact(displayName, _communicator.MyServiceId);
                if (isContactOk(contact))
                {
                    log.info("FindContact(): found contact for resolved name via GetContact(): " + getContactString(contact));
                    contactList.Add(contact);
                }
            }
            catch (System.Runtime.InteropServices.COMException excom)
            {
                log.error("FindContact(): Exception while resolving display name:" + getComExceptionString(excom));
            }
            catch (Exception exi)
            {
                log.error("FindContact(): Exception while resolving display name:" + getExceptionString(exi));
            }

            // finally check contact list
            IMessengerContacts contacts = (IMessengerContacts)_communicator.MyContacts;
            // Every list entry whose FriendlyName or SigninName equals the input is added. As in
            // FindContact, this scan is not guarded, so its exceptions reach the caller.
            for (int i = 0; i < contacts.Count; i++)
            {
                contact = (IMessengerContactAdvanced)contacts.Item(i);
                log.debug("FindContact(): checking contact from contactlist: " + getContactString(contact));
                if (contact.FriendlyName.Equals(sipUri))
                {
                    if (isContactOk(contact))
                    {
                        log.info("FindContact(): Found contact as FriendlyName via contact list search:" + getContactString(contact));
                        contactList.Add(contact);
                    }
                }
                else if (contact.SigninName.Equals(sipUri))
                {
                    if (isContactOk(contact))
                    {
                        log.info("FindContact(): Found contact as SigninName via contact list search:" + getContactString(contact));
                        contactList.Add(contact);
                    }
                }
            }

            return contactList;
        }

        /// <summary>
        /// A contact is usable only if it is non-null and both FriendlyName and SigninName read as
        /// non-null. A COM exception while reading either property is logged and treated as not
        /// usable.
        /// </summary>
        private static bool isContactOk(IMessengerContactAdvanced contact)
        {
            bool isOK = false;
            try
            {
                if (contact != null && contact.FriendlyName != null && contact.SigninName != null)
                    isOK = true;
            }
            catch (Exception ex)
            {
                log.error("isContactOk() Exception:" + getExceptionString(ex));
            }
            return isOK;
        }

        /// <summary>
        /// Builds a one-line description for logging. The work number is read on its own, so a
        /// failure there puts the exception type name in place of the number instead of losing the
        /// whole line. Any failure while formatting the other properties is logged and yields null.
        /// </summary>
        private static string getContactString(IMessengerContactAdvanced contact)
        {
            string workPhone = "unknown";
            try
            { 
                workPhone = contact.get_PhoneNumber(MPHONE_TYPE.MPHONE_TYPE_WORK);
            }
            catch (Exception e)
            {
                workPhone = e.GetType().ToString();
            }
            string ret = null;
            try
            {
                ret = String.Format("FriendlyName={0} SigninName={1} PhoneNumberWork={2} Status={3} ServiceName={4} ServiceId={5} IsTagged={6} IsSelf={7} Blocked={8}",
                    contact.FriendlyName,
                    contact.SigninName,
                    workPhone,
                    contact.Status,
                    contact.ServiceName,
                    contact.ServiceId,
                    contact.IsTagged,
                    contact.IsSelf,
                    contact.Blocked
                    );
            }
            catch (Exception ex)
            {
                log.error("getContactString() Exception:  {0}", ex);
            }
            return ret;
        }

        /// <summary>
        /// ErrorCode is printed in lowercase hex with no prefix, for example an ErrorCode of -1
        /// prints as ffffffff. The general exception details follow on the next lines.
        /// </summary>
        private static string getComExceptionString(System.Runtime.InteropServices.COMException e)
        {
            // c.f. COM interop error codes https://msdn.microsoft.com/en-us/library/windows/desktop/ms693831(v=vs.85).aspx
            return String.Format("error code={0:x}", e.ErrorCode)+"\n"+getExceptionString(e);
        }

        /// <summary>
        /// Joins the exception's fields into one multi-line string. The null-conditional operators
        /// let an exception without an inner exception or target site still format, with those
        /// fields left empty.
        /// </summary>
        private static string getExceptionString(Exception e)
        {
            return "Data: " + e.Data.ToString()
                +"\nHelpLink: " + e.HelpLink
                +"\nInnerException: " + e.InnerException?.ToString()
                +"\nMessage: " + e.Message
                +"\nSource: " + e.Source
                +"\nTargetSite: " + e.TargetSite?.ToString()
                +"\nStackTrace: " + e.StackTrace;
        }
        #endregion

        #region MocAutomationWrapper public methods

        #region MOC Presence states

        /// <summary>
        /// Finds the contact and returns element 0 of its PresenceProperties array, cast to
        /// MISTATUS. Returns MISTATUS_UNKNOWN when the URI is null or empty, when the client is not
        /// connected, when no contact is found, or when any step throws. For example, 'as' gives
        /// null if PresenceProperties is not an object array, and indexing it then throws. The
        /// contact wrapper is released in finally on every path.
        /// </summary>
        public MISTATUS GetPresenceStatus(string sipUri)
        {
            log.info("GetPresenceStatus(sipUri=" + sipUri + ")");
            IMessengerContactAdvanced contact = null;
            try
            {
                if (!String.IsNullOrEmpty(sipUri) && _connected)
                {
                    contact = FindContact(sipUri);
                    if (contact != null)
                    {
                        // Element 0 holds the status, the same slot that SetMyStatus writes.
                        object[] presenceProperties = contact.PresenceProperties as object[];
                        return (MISTATUS)presenceProperties[0];
                    }
                }
            }
            catch (Exception e)
            {
                log.warning("GetPresenceStatus() exception {0}", e);
            }
            finally
            {
                ReleaseComObject(contact);
            }
            return MISTATUS.MISTATUS_UNKNOWN;
        }

        /// <summary>
        /// Uses the signed-in user's own sign-in name as the lookup key, so the own status goes
        /// through the same FindContact chain as any other contact.
        /// </summary>
        public MISTATUS GetMyPresenceStatus()
        {
            log.info("GetMyPresenceStatus()");
            return GetPresenceStatus(_communicator.MySigninName);
        }

        /// <summary>
        /// Same lookup and fallbacks as GetPresenceStatus, but returns element 3 of
        /// PresenceProperties as the status text, or an empty string on every failure path.
        /// </summary>
        public string GetStatusText(string sipUri)
        {
            log.info("GetStatusText(sipUri=" + sipUri + ")");
            IMessengerContactAdvanced contact = null;

            try
            {
                if (!String.IsNullOrEmpty(sipUri) && _connected)
                {
                    contact = FindContact(sipUri);
                    if (contact != null)
                    {
                        object[] presenceProperties = contact.PresenceProperties as object[];
                        // A non-string value in element 3 makes the cast throw, and the method
                        // then returns the empty-string fallback.
                        return (String)presenceProperties[3];
                    }
                }
            }
            catch (Exception e)
            {
                log.warning("GetStatusText(): exception {0}", e);
            }
            finally
            {
                ReleaseComObject(contact);
            }
            return string.Empty;
        }

        public string GetMyStatusText()
        {
            log.info("GetMyStatusText()");
            return GetStatusText(_communicator.MySigninName);
        }

        /// <summary>
        /// Writes presence by assigning a fresh eight-element array to the own contact's
        /// PresenceProperties. Only element 0, the status, is filled; the rest are null. The log
        /// line first calls GetMyPresenceStatus, so each call does one extra FindContact just to
        /// read the current status. All exceptions are logged as warnings and not rethrown.
        /// </summary>
        public void SetMyStatus(MISTATUS status)
        {
            try
            {
                log.info("SetMyStatus(" + status.ToString() + "): current status=" + GetMyPresenceStatus().ToString());

                if (!String.IsNullOrEmpty(_communicator.MySigninName) && _connected)
                {
                    IMessengerContactAdvanced myContact = FindContact(_communicator.MySigninName);
                    object[] presenceProperties = new object[8];
                    presenceProperties[0] = status;
                    myContact.PresenceProperties = presenceProperties;
                    ReleaseComObject(myContact);
                }
            }
            catch (Exception e)
            {
                // Still we have many errors, it is needed to handle them globally
                log.warning("SetMyStatus(" + status.ToString() + ") exception {0}", e);
            }
        }

        /// <summary>
        /// Like SetMyStatus, but fills element 1 with the availability value and element 0 with
        /// MISTATUS_UNKNOWN, leaving the other six elements null.
        /// </summary>
        public void SetMyAvailability(int availability)
        {
            try
            {
                log.info("SetMyAvailability(" + availability.ToString() + "): current status=" + GetMyPresenceStatus().ToString());
                if (!String.IsNullOrEmpty(_communicator.MySigninName) && _connected)
                {
                    IMessengerContactAdvanced myContact = FindContact(_communicator.MySigninName);
                    object[] presenceProperties = new object[8];
                    presenceProperties[1] = availability;
                    presenceProperties[0] = MISTATUS.MISTATUS_UNKNOWN;
                    myContact.PresenceProperties = presenceProperties;
                    ReleaseComObject(myContact);
                }
            }
            catch (Exception e)
            {
                // Still we have many errors, it is needed to handle them globally
                log.warning("SetMyAvailability(" + availability.ToString() + ") exception {0}", e);
            }
        }

        /// <summary>
        /// Sets five statuses one after another, each through its own SetMyStatus call with its own
        /// lookups. MISTATUS_ONLINE is applied last, so it is the status left in place when all
        /// calls succeed.
        /// </summary>
        public void setAllAvailbleStates()
        {
            SetMyStatus(MISTATUS.MISTATUS_AWAY);
            SetMyStatus(MISTATUS.MISTATUS_BE_RIGHT_BACK);
            SetMyStatus(MISTATUS.MISTATUS_BUSY);
            SetMyStatus(MISTATUS.MISTATUS_DO_NOT_DISTURB);
            SetMyStatus(MISTATUS.MISTATUS_ONLINE);
        }

        /// <summary>
        /// Thin logging front for SetMyStatus with MISTATUS_ONLINE.
        /// </summary>
        public void setMyStatusAvailable()
        {
            log.info("setMyStatusAvailable");
            SetMyStatus(MISTATUS.MISTATUS_ONLINE);
        }

        /// <summary>
        /// Thin logging front for SetMyStatus with MISTATUS_BUSY.
        /// </summary>
        public void setMyStatusBusy()
        {
            log.info("setMyStatusBusy");
            SetMyStatus(MISTATUS.MISTATUS_BUSY);
        }

        /// <summary>
        /// Goes through SetMyAvailability rather than SetMyStatus and passes the availability value
        /// unchanged.
        /// </summary>
        public void setMyStatusBusyInACall()
        {
            log.info("setMyStatusBusyInACall");
            SetMyAvailability(6500);
        }

        #endregion

        /**
         * getPhoneNumber tries to find the Contact for a given sip uri (potentially also
         * by checking addition information like DisplayName und logged in Name).
         * If the contact does exist its work phone number is returned.
         *
         * @param sipUri; sip URI like im:USERNAME
         * @return work phone number or null
         */
        public String getPhoneNumber(string sipUri)
        {
            log.info("getPhoneNumber for: " + sipUri);
            string result = null;

            IMessengerContactAdvanced contact = null;
            try
            {
                // Returns null without any COM call when the URI is null or empty or the client is
                // not connected. Exceptions from the lookup are logged and also yield null, and
                // the contact is released in finally.
                if (!String.IsNullOrEmpty(sipUri) && _connected)
                {
                    contact = FindContact(sipUri);
                    if (contact != null)
                    {
                        // Only the work number is read here. getContact2, by contrast, collects
                        // the work, mobile, home, custom and all numbers.
                        result = contact.get_PhoneNumber(MPHONE_TYPE.MPHONE_TYPE_WORK);
                        log.info("using contact phone number: " + result);
                    }
                    else
                    {
                        log.info("no contact found for: " + sipUri);
                    }
                }
            }
            catch (Exception e)
            {
                log.warning("GetPhoneNumber exception {0}", e);
            }
            finally
            {
                ReleaseComObject(contact);
            }
            return result;
        }

        /**
         * getContacts collects every Contact found for a given search text by the lookups of
         * FindContacts. A contact found by several lookups is returned once; contacts without
         * a phone number are left out.
         *
         * @param searchString; sip URI, display name or e-mail address
         * @return contacts, empty if none was found
         */
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContacts(string searchString)
        {
            log.info("getContacts(searchString=" + searchString + ")");
            List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact> result = new List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact>();
            // Sign-in names that have already been turned into a Contact. A hit whose SigninName
            // is already listed is skipped, which collapses the repeated hits that FindContacts
            // returns for one person.
            List<string> signinNames = new List<string>();

            if (_connected)
            {
                // No try block surrounds this loop, so an exception from the contact-list scan in
                // FindContacts, or from reading SigninName, reaches the caller.
                foreach (IMessengerContactAdvanced messengerContact in FindContacts(searchString))
                {
                    string signinName = messengerContact.SigninName;
                    if (!signinNames.Contains(signinName))
                    {
                        signinNames.Add(signinName);
                        // Each Contact starts from null and an empty phone list, so it is built
                        // from this one hit only. createEnhanceContactWithPhoneNumbers returns
                        // null when the hit has no phone number, and such hits are left out of the
                        // result.
                        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact = createEnhanceContactWithPhoneNumbers(
                            null, signinName, messengerContact, new List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress>());
                        if (contact != null)
                        {
                            result.Add(contact);
                        }
                    }
                    // Every wrapper is released after use, including the skipped duplicates.
                    ReleaseComObject(messengerContact);
                }
            }
            return result.ToArray();
        }

        /**
         * getContact tries to find the Contact for a given sip uri (potentially also
         * by checking addition information like DisplayName und logged in Name).
         * If the contact does exist all his information will be packed into the Contact class
         * and returned.
         *
         * @param sipUri; sip URI like im:USERNAME
         * @return contact
         */
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact getContact(string sipUri)
        {
            log.info("getContact(sipUri=" + sipUri + ")");
            string correctedSipUri = correctContactName(sipUri);
            log.info("getContact - correctContactName:" + correctedSipUri);
            // The lookup uses the input as given. If that finds nothing and the input lacks a
            // 'sip:' prefix, it is retried once with the prefix: 'abc' is tried as 'abc' and then
            // as 'sip:abc'.
            Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact = getContact2(sipUri);
            if (contact == null && !sipUri.StartsWith("sip:"))
            {
                contact = getContact2("sip:" + sipUri);
            }
            return contact;
        }

        /**
         * getContact tries to find the Contact for a given sip uri (potentially also
         * by checking addition information like DisplayName und logged in Name).
         * If the contact does exist all his information will be packed into the Contact class
         * and returned.
         *
         * @param sipUri; sip URI like im:USERNAME
         * @return contact
         */
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact getContact2(string sipUri)
        {
            log.info("getContact(sipUri=" + sipUri + ")");
            // Starts as null and is created by the first hit that yields at least one phone
            // number. Later hits pass it back into createEnhanceContactWithPhoneNumbers, which
            // fills in the e-mail and display name on the existing object instead of building a
            // new one.
            Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact = null;
            IMessengerContactAdvanced messengerContact = null;

            // One phone list is shared by all the lookups below, so numbers from every source that
            // finds the contact accumulate in it. addPhoneAddressToList drops repeated numbers.
            List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress> phoneAddressList = new List<PhoneAddress>();

            try
            {
                // Unlike FindContact, hits are not filtered by isContactOk, _connected is not
                // checked, and every lookup runs even after an earlier one succeeded. Each step
                // catches its own exceptions and logs them at info level.
                messengerContact = (IMessengerContactAdvanced)_communicator.GetContact(sipUri, "");
                if (messengerContact != null)
                {
                    log.info("getContact(): found contact via local GetContact(): " + getContactString(messengerContact));
                    contact = createEnhanceContactWithPhoneNumbers(contact, sipUri, messengerContact, phoneAddressList);
                    ReleaseComObject(messengerContact);
                }
            }
            catch (Exception exi)
            {
                log.info("getContact(): Exception during local GetContact():" + exi);
            }

            try
            {
                messengerContact = (IMessengerContactAdvanced)_communicator.GetContact(sipUri, _communicator.MyServiceId);
                if (messengerContact != null)
                {
                    log.info("getContact(): found contact via GetContact(): " + getContactString(messengerContact));
                    contact = createEnhanceContactWithPhoneNumbers(contact, sipUri, messengerContact, phoneAddressList);
                    ReleaseComObject(messengerContact);
                }
            }
            catch (Exception exi)
            {
                log.info("getContact(): Exception during GetContact():" + exi);
            }

            try
            {
                string displayName = _resolver.ResolveContact(ADDRESS_TYPE.ADDRESS_TYPE_DISPLAY_NAME, CONTACT_RESOLUTION_TYPE.CONTACT_RESOLUTION_FULL, sipUri);
                log.info("getContact(): resolved name via ResolveContact(DisplayName) = " + displayName);

                // The display name resolved from the input is looked up on the own service, and
                // any hit is merged like the direct hits above.
                messengerContact = (IMessengerContactAdvanced)_communicator.GetContact(displayName, _communicator.MyServiceId);
                if (messengerContact != null)
                {
                    log.info("getContact(): found contact via ResolveContact(DisplayName): " + getContactString(messengerContact));
                    contact = createEnhanceContactWithPhoneNumbers(contact, sipUri, messengerContact, phoneAddressList);
                    ReleaseComObject(messengerContact);
                }
            }
            catch (System.Runtime.InteropServices.COMException excom)
            {
                log.info("getContact(): Exception while resolving display name:" + excom);
            }
            catch (Exception exi)
            {
                log.info("getContact(): Exception while resolving display name:" + exi);
            }

            try
            {
                // A fourth step, which FindContact lacks, resolves the input as an SMTP address
                // and looks up the result, so an e-mail style search text can also reach the
                // contact.
                string resolvedCommunicatorName = _resolver.ResolveContact(ADDRESS_TYPE.ADDRESS_TYPE_SMTP, CONTACT_RESOLUTION_TYPE.CONTACT_RESOLUTION_FULL, sipUri);
                log.info("getContact(): resolved name via ResolveContact(SMTP) = " + resolvedCommunicatorName);

                messengerContact = (IMessengerContactAdvanced)_communicator.GetContact(resolvedCommunicatorName, _communicator.MyServiceId);
                if (messengerContact != null)
                {
                    log.info("getContact(): found contact via ResolveContact(SMTP): " + getContactString(messengerContact));
                    contact = createEnhanceContactWithPhoneNumbers(contact, sipUri, messengerContact, phoneAddressList);
                    ReleaseComObject(messengerContact);
                }
            }
            catch (System.Runtime.InteropServices.COMException excom)
            {
                log.info("getContact(): Exception while resolving SMTP name:" + excom);
            }
            catch (Exception exi)
            {
                log.info("getContact(): Exception while resolving SMTP name:" + exi);
            }

            // finally check contact list
            if (contact == null)
            {
                // The contact list is scanned only when none of the four lookups produced a
                // Contact. Each entry is matched against FriendlyName, then SigninName, then the
                // e-mail property. Every matching entry is merged into the result, not only the
                // first.
                try
                {
                    IMessengerContacts contacts = (IMessengerContacts)_communicator.MyContacts;
                    for (int i = 0; i < contacts.Count; i++)
                    {
                        messengerContact = (IMessengerContactAdvanced)contacts.Item(i);
                        log.debug("getContact(): checking contact from contactlist: " + getContactString(messengerContact));
                        if (messengerContact.FriendlyName.Equals(sipUri))
                        {
                            log.info("getContact(): found contact as FriendlyName via contact list search: " + getContactString(messengerContact));
                            contact = createEnhanceContactWithPhoneNumbers(contact, sipUri, messengerContact, phoneAddressList);
                            ReleaseComObject(messengerContact);
                        }
                        else if (messengerContact.SigninName.Equals(sipUri))
                        {
                            log.info("getContact(): found contact as SigninName via contact list search: " + getContactString(messengerContact));
                            contact = createEnhanceContactWithPhoneNumbers(contact, sipUri, messengerContact, phoneAddressList);
                            ReleaseComObject(messengerContact);
                        }
                        else
                        {
                            // The e-mail match uses object Equals with the input string, so it
                            // succeeds only when the property holds a string exactly equal to the
                            // input. A failure while reading the property skips only this entry.
                            object email = null;
                            try
                            {
                                email = messengerContact.get_Property(MCONTACTPROPERTY.MCONTACTPROP_EMAIL);
                                log.info("getContact(): check email " + (email != null ? email.ToString() : null) + " via contact list search: ");
                                if (email != null && email.Equals((object)sipUri))
                                {
                                    log.info("getContact(): found contact as email " + (email != null ? email.ToString() : null) + " via contact list search: " + getContactString(messengerContact));
                                    contact = createEnhanceContactWithPhoneNumbers(contact, sipUri, messengerContact, phoneAddressList);
                                    ReleaseComObject(messengerContact);
                                }
                            }
                            catch (Exception exi)
                            {
                                log.info("getContact() Exception while trying to get email from contact during contact list search {0}", exi);
                            }
                        }
                    }
                }
                catch (System.Runtime.InteropServices.COMException excom)
                {
                    log.info("getContact(): Exception while resolving display name:" + excom);
                }
                catch (Exception exi)
                {
                    log.info("getContact(): Exception while resolving display name:" + exi);
                }
            }

            // The log wording reflects that a Contact is created only once at least one phone
            // number has been collected.
            if (contact != null)
            {
                log.info("getContact(): found contact: " + contact);
            }
            else
            {
                log.info("getContact(): no phone numbers found");
            }
            return contact;
        }

        /**
         * createEnhanceContactWithPhoneNumbers ...
         * 
         * @param sipUri; sip URI like im:USERNAME
         * @return contact
         */
        private Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact createEnhanceContactWithPhoneNumbers(
                            Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact,
                            string sipUri,
                            IMessengerContactAdvanced messengerContact,
                            List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress> phoneAddressList)
        {
            // Collects the hit's phone numbers into the caller's list first. Nothing else happens
            // unless that list is non-empty afterwards, so a hit without numbers on an empty list
            // returns the passed contact unchanged, null included. Because the check is on the
            // shared list, a later hit without numbers of its own still merges its e-mail and
            // display name once earlier hits have filled the list. With a null contact a new
            // Contact keyed by sipUri is built; otherwise the existing one is updated.
            List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.EmailAddress> emailAddressList = new List<EmailAddress>();
            log.info("createEnhanceContactWithPhoneNumbers()");
            // first of all collect phone numbers of contact
            getPhoneNumbersForContact(messengerContact, phoneAddressList);
            if (phoneAddressList.Count > 0) // only, if phoneNumbers could be found
            {
                string displayName = "";
                try
                {
                    displayName = messengerContact.FriendlyName;
                }
                catch (Exception exi)
                {
                    log.info("createEnhanceContactWithPhoneNumbers() Exception while trying to get display name from contact {0}", exi);
                }
                // This starts as "" rather than null, so ToString below is safe if the property
                // read throws. A null returned by get_Property is also replaced by "".
                object email = "";
                try
                {
                    email = messengerContact.get_Property(MCONTACTPROPERTY.MCONTACTPROP_EMAIL) ?? "";
                }
                catch (Exception exi)
                {
                    log.info("createEnhanceContactWithPhoneNumbers() Exception while trying to get email from contact {0}", exi);
                }
                // The e-mail is added only when its string form is non-empty.
                if (!String.IsNullOrEmpty(email.ToString()))
                {
                    emailAddressList.Add(new EmailAddress(CommunicationAddress.AddressType.WORK, "Email", email.ToString()));
                }

                // The contact is null only for the first hit that yields numbers; every later hit
                // takes the merge branch below.
                if (contact == null)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress number in phoneAddressList)
                    {
                        sb.Append(number.getNumber()).Append(", ");
                    }
                    log.info("createEnhanceContactWithPhoneNumbers() create contact with phone numbers: " + sb);
                    // The caller's phoneAddressList object is handed to the new Contact, together
                    // with the e-mail list and a Person carrying the display name. The remaining
                    // fields stay empty or null.
                    contact = new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact(
                                new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.ContactId(sipUri, null),
                                "",
                                "",
                                "",
                                "",
                                null,
                                new Person(displayName),
                                null,
                                null,
                                emailAddressList,
                                phoneAddressList, null, null
                    );
                }
                else
                {
                    // emailAddress
                    if (!String.IsNullOrEmpty(email.ToString()) && String.IsNullOrEmpty(contact.getEmailAddress(0).getAddress()))
                    {
                        // Reached only when this hit has an e-mail and the existing contact's
                        // first e-mail address is empty; the hit's e-mail is then added through
                        // addEmailAddressList.
                        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.EmailAddress ea = new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.EmailAddress(
                                    Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.WORK, "Email", email.ToString());
                        emailAddressList.Add(ea);
                        contact.addEmailAddressList(emailAddressList);
                    }
                    // A non-empty display name from this hit replaces the existing person's
                    // display name, so the last merging hit decides the name. A Contact without a
                    // Person gets a new one.
                    if (!String.IsNullOrEmpty(displayName.ToString()))
                    {
                        if (contact.getPerson() != null)
                        {
                            contact.getPerson().setDisplayName(displayName);
                        }
                        else
                        {
                            contact.addPerson(new Person(displayName));
                        }
                    }
                }
            }
            return contact;
        }

        /// <summary>
        /// Reads five phone types in a fixed order: work, mobile, home, custom and all. They map to
        /// BUSINESS, MOBILE, PRIVATE, OTHER and WORK. Only null results are skipped, so an empty
        /// string returned by a read is still added. addPhoneAddressToList keeps the first entry
        /// per number, so the order decides the label: if work and all both return '123', only the
        /// Business entry is kept.
        /// </summary>
        private void getPhoneNumbersForContact(
                            IMessengerContactAdvanced messengerContact,
                            List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress> phoneAddressList)
        {
            string phoneNumber = null;
            phoneNumber = getContactPhoneNumber(messengerContact, MPHONE_TYPE.MPHONE_TYPE_WORK);
            if (phoneNumber != null)
            {
                addPhoneAddressToList(phoneAddressList, new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress(CommunicationAddress.AddressType.BUSINESS, "Business", phoneNumber));
            }
            phoneNumber = getContactPhoneNumber(messengerContact, MPHONE_TYPE.MPHONE_TYPE_MOBILE);
            if (phoneNumber != null)
            {
                addPhoneAddressToList(phoneAddressList, new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress(CommunicationAddress.AddressType.MOBILE, "Mobile", phoneNumber));
            }
            phoneNumber = getContactPhoneNumber(messengerContact, MPHONE_TYPE.MPHONE_TYPE_HOME);
            if (phoneNumber != null)
            {
                addPhoneAddressToList(phoneAddressList, new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress(CommunicationAddress.AddressType.PRIVATE, "Home", phoneNumber));
            }
            phoneNumber = getContactPhoneNumber(messengerContact, MPHONE_TYPE.MPHONE_TYPE_CUSTOM);
            if (phoneNumber != null)
            {
                addPhoneAddressToList(phoneAddressList, new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress(CommunicationAddress.AddressType.OTHER, "Custom", phoneNumber));
            }
            phoneNumber = getContactPhoneNumber(messengerContact, MPHONE_TYPE.MPHONE_TYPE_ALL);
            if (phoneNumber != null)
            {
                addPhoneAddressToList(phoneAddressList, new Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress(CommunicationAddress.AddressType.WORK, "All", phoneNumber));
            }
        }

        /// <summary>
        /// Returns null when the read throws, which the caller treats as no number of that type.
        /// The exception is logged at info level.
        /// </summary>
        private string getContactPhoneNumber(IMessengerContactAdvanced contact, MPHONE_TYPE phoneType )
        {
            string number = null;
            try
            {
                number = contact.get_PhoneNumber(phoneType);
                log.info("getContactPhoneNumber() retrieved phone number " + number + " of type " + phoneType);
            }
            catch (Exception exi)
            {
                log.info("getContactPhoneNumber() exception for type {0} on contact {1} => {2}", phoneType, contact, exi);
            }
            return number;
        }

        /// <summary>
        /// Adds the entry unless one with an equal number string is already present. The scan is
        /// linear, so the earliest entry for a number wins. The comparison is exact, so numbers
        /// that differ only in formatting, such as spaces, are both kept.
        /// </summary>
        private void addPhoneAddressToList(
                            List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress> phoneAddressList,
                            Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress phoneAddress)
        {
            bool foundDuplicate = false;
            foreach (Siemens.NorsaRio.Sdk.Osc.Delegates.Common.PhoneAddress existingPhoneAddress in phoneAddressList)
            {
                if (phoneAddress.getNumber().Equals(existingPhoneAddress.getNumber()))
                {
                    log.info("addPhoneAddressToList(): skip duplicate phone number : " + phoneAddress.getNumber());
                    foundDuplicate = true;
                    break;
                }
            }
            if (!foundDuplicate)
            {
                log.info("addPhoneAddressToList(): add phone number to list: " + phoneAddress.getNumber());
                phoneAddressList.Add(phoneAddress);
            }
        }

        /// <summary>
        /// Strips a 'sip:' prefix and enclosing angle brackets. The last 'sip:' occurrence is
        /// removed first, then a leading '&lt;' and the last '&gt;'. For example, '&lt;sip:abc&gt;'
        /// becomes '&lt;abc&gt;' after the first step and 'abc' after the second. If a leading
        /// '&lt;' has no closing '&gt;', LastIndexOf gives -1, Remove throws, and the catch returns
        /// the input unchanged. A null input also ends in the catch and returns null.
        /// </summary>
        private string correctContactName(string sipUri)
        {
            string correctedSipUri = sipUri;
            int length = 0;

            try
            {
                // delete sip:
                if (sipUri.Contains("sip:"))
                {
                    length = sipUri.LastIndexOf("sip:");
                    sipUri = sipUri.Remove(length, 4);
                }

                // delete <>
                if (sipUri.StartsWith("<"))
                {
                    sipUri = sipUri.Remove(0, 1);
                    length = sipUri.LastIndexOf(">");
                    if (length != 0)
                    {
                        sipUri = sipUri.Remove(length, 1);
                    }
                }

                correctedSipUri = sipUri;
                return correctedSipUri;
            }
            catch (Exception e)
            {
                log.info("correctContactName() Exception:" + e);
                return correctedSipUri;
            }
        }
    }
    #endregion
}
