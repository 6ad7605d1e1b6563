/*
 * Finds contacts in the Exchange global address lists through Active Directory and turns each LDAP
 * result into a ContactObject. The constructor only starts a one-shot timer, and the login happens
 * later on a timer thread: the handler creates the connection and the address-list service under a
 * lock and sets LoggedIn. Search relies on exchangeservice, which only that handler assigns, so
 * the login has to have run first. LoggedIn is backed by a static field, so its value is shared by
 * every instance, including those built directly with the public constructor rather than through
 * getInstance.
 */
using occaInterface;
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.DirectoryServices;

using log4net;
using log4net.Config;
using System.Timers;

namespace fenlaVik
{
    public class AddressBookSearch
    {
        private static readonly ILog log = LogManager.GetLogger("AddrBookSearch");

        private static AddressBookSearch _addressbook = null;

        private System.Timers.Timer exchangeLoginTimer;
        /// <summary>
        /// The interval is in milliseconds, so 5 * 1000 delays the login attempt by five seconds.
        /// </summary>
        private const int EXCHANGE_TIMER = 5 * 1000;

        private bool DumpLdapProperties { get; set; }

        private static bool _loggedin = false;
        public bool LoggedIn
        {
            get { return _loggedin; }
            set { _loggedin = value; }
        }

        public static AddressBookSearch getInstance()
        {
            if (_addressbook == null)
            {
                _addressbook = new AddressBookSearch();
            }
            return _addressbook;
        }

        private object exchangeLoginLock = new object();
        private ExchangeAddressListService exchangeservice = null;
        private ActiveDirectoryConnection exchangeconnection = null;

        public AddressBookSearch()
        {
            log.Debug("Starting the Exchange address module");
            // Read once at construction; when true, Search writes every LDAP property of each
            // result to the console.
            DumpLdapProperties = Convert.ToBoolean(registry.getDumpLdapProperties());

            //Try to lgon automatically to Exchange server
            if (exchangeLoginTimer == null)
            {
                log.Debug("Try to load exchange connection");
                exchangeLoginTimer = new System.Timers.Timer(EXCHANGE_TIMER);
                exchangeLoginTimer.Elapsed += new ElapsedEventHandler(exchangeLoginTimer_Elapsed);
                // AutoReset false makes the timer fire a single time, so a failed login is not
                // retried by this timer.
                exchangeLoginTimer.AutoReset = false;
                exchangeLoginTimer.Enabled = true;
            }
        }

        private void exchangeLoginTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The lock keeps two handler runs from interleaving the assignment of the connection,
            // the service and LoggedIn.
            lock (exchangeLoginLock)
            {
                try
                {
                    log.Debug("Performing login in AD...");
                    exchangeconnection = new ActiveDirectoryConnection();
                    exchangeservice = new ExchangeAddressListService(exchangeconnection);
                    if (exchangeservice != null)
                    {
                        log.Debug("AD login successfully");
                        LoggedIn = true;
                    }
                    else
                    {
                        log.Debug("AD login failed");
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Could not log into exchange server: " + ex.Message);
                    // Any exception from building the connection or the service leaves LoggedIn
                    // false.
                    LoggedIn = false;
                }
            }
        }

        /// <summary>
        /// Appends matches to the caller's list without clearing it, and returns true when any LDAP
        /// result was found, even if every result was skipped. Example: 3 results where one has no
        /// displayname add 2 contacts and return true; 0 results return false.
        /// </summary>
        public bool Search(string strNameToSearch, ref List<ContactObject> _contactsCollection)
        {
            int counter = 0;
            //Search for every globaladdesss list for context entries
            foreach (AddressList addressList in exchangeservice.GetGlobalAddressLists())
            {
                log.Debug("Starting search...");
                foreach (SearchResult member in addressList.GetMembers(strNameToSearch))
                {
                    // Counts every result before validation, which is why the return value can be
                    // true with nothing added.
                    counter++;

                    if (DumpLdapProperties)
                    {
                        foreach (string PropertyKey in member.Properties.PropertyNames)
                        {
                            ResultPropertyValueCollection resultValueCollection = member.Properties[PropertyKey];

                            foreach (Object propertyValue in resultValueCollection)
                            {
                                Console.WriteLine("{0}:{1}", PropertyKey, propertyValue.ToString());
                            }
                        }
                    }


                    string firstname = string.Empty;
                    string lastName = string.Empty;
                    string primaryEmail = string.Empty;
                    string PrimaryIMaddress = string.Empty;
                    string presencestatus = "unknow";
                    string presenceLocation = string.Empty;
                    string PrimaryNumber = string.Empty;
                    string userPrincipalName = string.Empty;
                    string key = "name";

                    // Check the 'Name' property
                    try
                    {
                        // Indexing [0] on an empty property collection throws
                        // ArgumentOutOfRangeException, which each block catches, leaving the field
                        // empty. The "name" value is only used in the skip log messages.
                        firstname = member.Properties[key][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        log.Debug("The property contains no value at the specified index: " + key);
                    }


                    // Check the 'displayName' property
                    key = "displayname";
                    try
                    {
                        lastName = member.Properties[key][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        log.Debug("The property contains no value at the specified index: " + key);
                    }

                    // Check the 'userPrincipalName' property
                    key = "userPrincipalName";
                    try
                    {
                        userPrincipalName = member.Properties[key][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        log.Debug("The property contains no value at the specified index: " + key);
                    }

                    // Check the 'mail' property
                    key = "mail";
                    try
                    {
                        primaryEmail = member.Properties[key][0].ToString();
                        // The IM address is taken only from "mail", so it stays empty when the UPN
                        // fallback below supplies the e-mail.
                        PrimaryIMaddress = primaryEmail;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        log.Debug("The property contains no value at the specified index: " + key);
                    }


                    // Check the 'telephoneNumber' property
                    key = "telephonenumber";
                    try
                    {
                        PrimaryNumber = member.Properties[key][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        log.Debug("The property contains no value at the specified index: " + key);
                    }


                    //In case a user has no e-mail address, we use the UPN to enable the user, what is also a e-mail address.
                    if (string.IsNullOrEmpty(primaryEmail))
                    {
                        primaryEmail = userPrincipalName;
                    }

                    // A contact needs a display name and an e-mail (mail or UPN). Example:
                    // displayname "Ann Lee", no mail, UPN "ann@x" gives Name "Ann Lee",
                    // PrimaryEmail and Id "ann@x", and an empty IM address.
                    if (!string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(primaryEmail))
                    {
                        ContactObject currentCont = new ContactObject();
                        currentCont.Name = lastName;
                        currentCont.PrimaryEmail = primaryEmail;
                        currentCont.PrimaryIMaddress = PrimaryIMaddress;
                        // Presence is not read from AD: every contact gets the literal "unknow"
                        // status and an empty location.
                        currentCont.PresenceStatus = presencestatus;
                        currentCont.PresenceCustomLocation = presenceLocation;
                        // The e-mail doubles as the contact Id, so a contact without mail is keyed
                        // by its UPN.
                        currentCont.Id = primaryEmail;
                        currentCont.PrimaryNumber = PrimaryNumber;

                        _contactsCollection.Add(currentCont);
                    }

                    else
                    {
                        if (string.IsNullOrEmpty(lastName)) log.Debug("Ignore invalid exchange user(no name): " + firstname);
                        if (string.IsNullOrEmpty(primaryEmail)) log.Debug("Ignore invalid exchange user(no e-mail address): " + firstname);
                    }

                }
            }
            log.Debug("Search in AD done, search results: " + counter.ToString());
            if (counter > 0) return true;
            else return false;
        }
    }
}
