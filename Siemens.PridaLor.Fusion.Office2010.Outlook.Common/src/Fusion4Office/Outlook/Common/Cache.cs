namespace Fusion4Office.Outlook.Common
{
    using System;
    using System.Collections.Generic;
    using global::Fusion4Office.Outlook.Common.TaskScheduling;
    using global::Redemption;
    using Microsoft.Office.Interop.Outlook;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
    using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
    using Siemens.NorsaRio.Sdk.Osc.Communication;
    using Exception = System.Exception;
    using Trace = System.Diagnostics.Trace;

    /// <summary>
    /// Process-wide singleton that caches the Exchange mode, the current user's SMTP address and
    /// resolved contacts, and receives results from background contact lookups.
    /// </summary>
    public sealed class Cache : TaskExecutionListener
    {
        /// <summary>
        /// Volatile so the unlocked null check in Instance sees a fully constructed object.
        /// </summary>
        private static volatile Cache instance;
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// Static and created once by the first Cache constructed; every later caller shares this
        /// one session.
        /// </summary>
        private static RDOSession rdoSession = null;

        private static object syncRoot = new object();

        private Dictionary<int, ActionTask> _attachmentTaskList = new Dictionary<int, ActionTask>();
        private Dictionary<string, ContactInformation> _contactList = new Dictionary<string, ContactInformation>();

        private int delay = DEFAULT_DELAY;

        private static readonly int DEFAULT_DELAY = 100;

        private bool? cachedMode;

        private string currentSmtpUser;

        private static bool firstTime = true;

        private static DateTime previousInterval = DateTime.Now;

        private object syncLock = new object();

        /// <summary>
        /// Private so the only way to get a Cache is through Instance.
        /// </summary>
        private Cache()
        {
            if (rdoSession == null)
            {
                log.debug("Creating RDO Session: new_RDOSession() (10)");

                rdoSession = RedemptionLoader.new_RDOSession();

                // Binds the Redemption session to Outlook's own MAPI session, so it runs under the
                // same logon and profile rather than opening a second one.
                rdoSession.MAPIOBJECT = ((NameSpace)OutlookContext.getOutlookApplication().Session).MAPIOBJECT;
            }
        }

        public static Cache Instance
        {
            get
            {
                // Double-checked lock: the outer check skips locking once the instance exists, and
                // the inner check stops two threads that both saw null from each creating a Cache.
                if (instance == null)
                {
                    if (syncRoot == null)
                    {
                        syncRoot = new object();
                    }
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new Cache();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// checks whether there are exchange stores bound with our outlook profile.
        /// if true, then this is a hint that caching is enabled.
        /// polls outlook to determine, if provisioned cache is used (exchange).
        /// the exchange setting is collected using microsoft MAPI API
        /// </summary>
        public bool CachedMode
        {
            get
            {
                // The mode is worked out once and then cached; a later switch of connection mode
                // is not seen until the add-in is reloaded.
                if (cachedMode == null)
                {
                    try
                    {
                        var session = OutlookContext.getOutlookApplication().Session;
                        if (session != null)
                        {
                            log.debug("using outlook-session method to determine exchange cached mode");
                            // Any of the five cached connection states counts as cached mode;
                            // online and non-Exchange states count as not cached.
                            cachedMode = session.ExchangeConnectionMode == OlExchangeConnectionMode.olCachedConnectedDrizzle
                                      || session.ExchangeConnectionMode == OlExchangeConnectionMode.olCachedConnectedFull
                                      || session.ExchangeConnectionMode == OlExchangeConnectionMode.olCachedConnectedHeaders
                                      || session.ExchangeConnectionMode == OlExchangeConnectionMode.olCachedDisconnected
                                      || session.ExchangeConnectionMode == OlExchangeConnectionMode.olCachedOffline;
                            log.info("Cached Exchange Mode: {0} ({1})", cachedMode, session.ExchangeConnectionMode);
                        }
                        else
                        {
                            log.debug("using outlook-stores method to determine exchange cached mode");
                            // If no non-null store is found, the result stays true.
                            cachedMode = true; //optimistic approach: assume true until we find a store not using cached mode 

                            foreach (Store store in OutlookContext.getOutlookApplication().Session.Stores)
                            {
                                if (store != null)
                                {
                                    log.debug("Store: " + store.DisplayName + " ,File Path: " + store.FilePath + " ,Data File Store: " +
                                              store.IsDataFileStore + " ,Use Cached Exchange Mode: " + store.IsCachedExchange);
                                    // One cached Exchange store decides the result and ends the
                                    // loop. Otherwise the last store checked sets it, which gives
                                    // false when no store is cached.
                                    if (store.IsCachedExchange)
                                    {
                                        cachedMode = true;
                                        break;
                                    }
                                    else
                                    {
                                        cachedMode = false;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.warning("exception while determining cached mode: {0}", ex);
                        // Keeps a value that was already set before the exception; false is used
                        // only when nothing was decided yet.
                        if (!cachedMode.HasValue)
                            cachedMode = false; //something went wrong, so we are on the pessimistic side and assume false
                    }
                }
                // Safe to unwrap, because both the try and the catch paths leave a value here.
                return cachedMode.Value;
            }
        }

        /// <summary>
        /// Gets the current SMTP address of the user.
        /// </summary>
        public string CurrentSmtpUser
        {
            get
            {
                // Only a non-null value is cached. When the application, session or user is
                // missing, or the property read throws, this stays null and the lookup is tried
                // again on the next call.
                if (currentSmtpUser == null)
                {
                    var outlookApplication = OutlookContext.getOutlookApplication();
                    if (outlookApplication != null)
                    {
                        var session = outlookApplication.Session;
                        if (session != null)
                        {
                            var recipient = session.CurrentUser;
                            if (recipient != null)
                            {
                                try
                                {
                                    // A missing property becomes an empty string, which is cached
                                    // and not looked up again.
                                    currentSmtpUser = ((recipient.PropertyAccessor.GetProperty(MapiPropertyTags.PR_SMTP_ADDRESS) ??
                                                        "")).ToString();
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                return currentSmtpUser;
            }
        }

        /// <summary>
        /// Gets the SMTP address of the recipient.
        /// </summary>
        /// <param name="recipient">The recipient.</param>
        /// <returns>System.String.</returns>
        public string GetSmtpOfRecipient(Recipient recipient)
        {
            if (recipient == null)
            {
                return null;
            }

            try
            {
                // Uses the stored SMTP property first. Exchange recipients may otherwise give a
                // non-SMTP address.
                var address = recipient.PropertyAccessor.GetProperty(MapiPropertyTags.PR_SMTP_ADDRESS) as string;
                if (address != null)
                {
                    return address;
                }

                var entry = recipient.AddressEntry;
                if (entry != null)
                {
                    return GetSmtpOfAddressEntry(entry);
                }
            }
            catch (Exception x)
            {
                log.error("exception resolving smtp address from recipient: " + x.Message);
            }
            return null;
        }

        /// <summary>
        /// Gets the SMTP address of the address entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns>System.String.</returns>
        private string GetSmtpOfAddressEntry(AddressEntry entry)
        {
            // situation indicates that entry is resolved from a local address book and the presence of an exchange user object
            var exchangeUser = entry.GetExchangeUser();
            if (exchangeUser != null)
            {
                // Falls back to Address when the primary SMTP address is null.
                return exchangeUser.PrimarySmtpAddress ?? exchangeUser.Address;
            }

            // otherwise try contact object...
            var contact = entry.GetContact();
            if (contact == null)
            {
                return null;
            }
            // also, contact people may have multiple addresses. - just try what is possible now
            return contact.Email1Address ?? contact.Email2Address ?? contact.Email3Address;
        }

        /// <summary>
        /// Gets the sender address of the mail item.
        /// </summary>
        /// <param name="mailItem"></param>
        /// <returns></returns>
        public string GetSmtpOfSender(MailItem mailItem)
        {
            if (mailItem == null)
            {
                return null;
            }

            try
            {
                var address = mailItem.PropertyAccessor.GetProperty(MapiPropertyTags.PR_SENDER_SMTP_ADDRESS) as string;
                if (address != null)
                {
                    return address;
                }

                // SenderEmailAddress is not guaranteed to be SMTP, for example for Exchange
                // senders.
                return mailItem.SenderEmailAddress;
            }
            catch (Exception x)
            {
                log.error("exception resolving smtp address from sender: " + x.Message);
            }
            return null;
        }
        public string GetSmtpOfSender(MeetingItem meetingItem)
        {
            if (meetingItem == null)
            {
                return null;
            }

            try
            {
                var address = meetingItem.PropertyAccessor.GetProperty(MapiPropertyTags.PR_SENDER_SMTP_ADDRESS) as string;
                if (address != null)
                {
                    return address;
                }

                return meetingItem.SenderEmailAddress;
            }
            catch (Exception x)
            {
                log.error("exception resolving smtp address from sender: " + x.Message);
            }
            return null;
        }

        public string GetSmtpOfSender(AppointmentItem meetingItem)
        {
            if (meetingItem == null)
            {
                return null;
            }
            try
            {
                var address = meetingItem.PropertyAccessor.GetProperty(MapiPropertyTags.PR_SENDER_SMTP_ADDRESS) as string;
                if (address != null)
                {
                    return address;
                }

                // Appointments have no SenderEmailAddress, so the organizer's address is used
                // instead. A null organizer throws and ends in the catch, which returns null.
                return meetingItem.GetOrganizer().Address;
            }
            catch (Exception x)
            {
                log.error("exception resolving smtp address from sender: " + x.Message);
            }
            return null;
        }

        public static RDOSession GetRedemptionSession()
        {
            return rdoSession;
        }

        /// <summary>
        /// Gets the cached contact information.
        /// </summary>
        /// <param name="userAddress">The user address.</param>
        /// <returns>ContactInformation.</returns>
        public ContactInformation GetContactInformation(string userAddress)
        {
            ContactInformation contact = null;
            // Keys are stored lower-cased by AddContact, so the lookup ignores case. A null
            // address throws NullReferenceException.
            if (_contactList.TryGetValue(userAddress.ToLower(), out contact))
            {
                return contact;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the contact.
        /// </summary>
        /// <param name="smtpAddress">The SMTP address.</param>
        /// <returns>ContactInformation.</returns>
        public ContactInformation FindContact(string smtpAddress)
        {
            //try to get it...
            ContactInformation contact = GetContactInformation(smtpAddress);

            if (contact != null)
            {
                return contact;
            }

            DateTime now = DateTime.Now;
            // Throttle: at most one background lookup per DEFAULT_DELAY (100 ms) across all
            // callers. A contact not yet cached that is asked for within 100 ms of the previous
            // lookup gets null and no lookup.
            if (previousInterval.AddMilliseconds(DEFAULT_DELAY) <= now || firstTime)
            {
                firstTime = false;
                previousInterval = now;

                log.debug("Fire contact resolution on background");
                // The contact is not found on this call; the caller gets null now and can look the
                // address up again once the background task has added it.
                ActionTask task = new ActionTask(new FusionAction(FusionActionType.FindContact, smtpAddress), this, rdoSession);
                task.runAfterDelay();
                return null;
            }

            log.warning("Recurrence task, just ignore");
            return null;
        }

        /// <summary>
        /// Adds the new contact.
        /// </summary>
        /// <param name="contactID">The contact ID.</param>
        /// <param name="contactData">The contact data.</param>
        public void AddContact(string contactID, ContactInformation contactData)
        {
            // Later calls with the same ID replace the earlier entry. ContainsContact, however,
            // does not lower-case its argument.
            _contactList[contactID.ToLower()] = contactData;
        }

        /// <summary>
        /// Gets the better name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="email">The email.</param>
        /// <param name="item">The item.</param>
        /// <returns>System.String.</returns>
        public string GetBetterName(string name, string email, MailItem item)
        {
            string cityName = name;
            // Compares without regard to case. When the display name is just the email address, a
            // real name is taken from the mail's sender instead.
            if (String.Compare(name, email, true) == 0)
            {
                string senderName = item.SenderName;
                if (!String.IsNullOrEmpty(senderName))
                {
                    cityName = senderName;
                }
                else if (item.Sender != null && !String.IsNullOrEmpty(item.Sender.Name))
                {
                    cityName = item.Sender.Name;
                }
            }
            return cityName;
        }

        /// <summary>
        /// Updates the contact.
        /// </summary>
        /// <param name="contactSmtpAddress">The contact SMTP address.</param>
        /// <param name="contactData">The contact data.</param>
        public void UpdateContact(string contactSmtpAddress, ContactInformation contactData)
        {
            //Check if exists and update phone numbers...
            foreach (var key in _contactList)
            {
                // Fills only fields that are empty; values already cached are never overwritten. A
                // null EmailAddress on a cached entry throws here.
                if (key.Value.EmailAddress.ToLower() == contactSmtpAddress.ToLower())
                {
                    //Update current cache registry...
                    if (key.Value.UcPhoneNumbers != null && key.Value.UcPhoneNumbers.Count == 0)
                    {
                        key.Value.UcPhoneNumbers = contactData.UcPhoneNumbers;
                    }

                    if (key.Value.PhoneNumbers != null && key.Value.PhoneNumbers.Count == 0)
                    {
                        key.Value.PhoneNumbers = contactData.PhoneNumbers;
                    }

                    if (string.IsNullOrEmpty(key.Value.Name))
                    {
                        key.Value.Name = contactData.Name;
                    }
                    if (string.IsNullOrEmpty(key.Value.ChatAddress))
                    {
                        key.Value.ChatAddress = contactData.ChatAddress;
                    }

                    if (string.IsNullOrEmpty(key.Value.PridaLorAddress))
                    {
                        key.Value.PridaLorAddress = contactData.PridaLorAddress;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified contact ID contains contact.
        /// </summary>
        /// <param name="contactID">The contact ID.</param>
        /// <returns><c>true</c> if the specified contact ID contains contact; otherwise, <c>false</c>.</returns>
        public bool ContainsContact(string contactID)
        {
            // No lower-casing here, so a mixed-case ID will not match the lower-cased keys that
            // AddContact stores.
            return _contactList.ContainsKey(contactID);
        }

        /// <summary>
        /// Invoked whenever a task has failed to be succesfully executed.
        /// </summary>
        /// <param name="internalID">Internal identifier.</param>
        /// <param name="e">The e.</param>
        public void onTaskExecutionFailed(int internalID, Exception e)
        {
            log.warning("Contact NOT found");
        }

        /// <summary>
        /// Invoked whenever a task is succesfully executed.
        /// </summary>
        /// <param name="result">The result.</param>
        public void onTaskExecutionSucceeded(object result)
        {
            log.info("Contact found and added to the cache");
        }
    }
}
