/*
 * Wraps one Outlook address entry and derives from it the phone numbers, e-mail address, name and
 * whether it belongs to the current user. Each value is computed on first request and kept in an
 * instance field. Phone numbers come from MAPI telephone properties for Exchange and SMTP entries,
 * and fall back to a lookup in the default Contacts folder through ContactItemAccessor. E-mail
 * lookups for those entry types go through the shared Cache, keyed by the raw entry address. The
 * current user's own entry, SMTP address and display name are read into static fields shared by
 * all instances, and the constructor triggers that read before comparing the wrapped entry against
 * it.
 */
using System;
using System.Collections.Generic;
using Fusion4Office.Outlook.Common;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    /// <summary>
    /// Class to access/convert Outlook address entries using UC property tags.
    /// </summary>
    public class AddressEntryAccessor
    {
        /// <summary>
        /// Markers searched, ignoring case, in the address of an entry of type "MRS"; the dialable
        /// characters after the first match become the entry's work number. VOICE is tried first,
        /// and PHONE only when VOICE is absent.
        /// </summary>
        private const string VOICE = "/VOICE/";

        private const string PHONE = "/PHONE/";

        protected static new LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// These three statics are shared by all instances and filled by
        /// GetCurrentUserAddressEntry; they stay null until it succeeds, and a property read that
        /// returns null is stored as an empty string.
        /// </summary>
        private static string mySmtpAddress = null;

        private static string myDisplayName = null;

        private static Microsoft.Office.Interop.Outlook.AddressEntry myAddressEntry = null;

        public static string MySmtpAddress
        {
            get
            {
                return mySmtpAddress;
            }
        }

        public static string MyDisplayName
        {
            get
            {
                return myDisplayName;
            }
        }

        public static Microsoft.Office.Interop.Outlook.AddressEntry MyAddressEntry
        {
            get
            {
                return myAddressEntry;
            }
        }

        /// <summary>
        /// True when the wrapped entry is the current user's own entry; it is set once by initMyOwn
        /// in the constructor, and it is also true when the constructor gets a null entry.
        /// </summary>
        private bool isMyOwnVar;

        // Needed ones for ui handling
        private Microsoft.Office.Interop.Outlook.AddressEntry addressEntry;

        /// <summary>
        /// Lazy caches for the getters below, where null means not computed yet. initMyOwn
        /// pre-fills phoneNumbers, emailAddress and name for entries of type "MRS", so those
        /// getters return the pre-filled values.
        /// </summary>
        private List<PhoneNumber> phoneNumbers;

        /// <summary>
        /// Shared by getEmailAddress and getSmtpEmailAddress, so whichever runs first on an
        /// instance decides the value both return afterwards.
        /// </summary>
        private string emailAddress;

        private string name;

        /// <summary>
        /// Ctor. getter
        /// </summary>
        public AddressEntryAccessor(Microsoft.Office.Interop.Outlook.AddressEntry addressEntry)
        {
            this.addressEntry = addressEntry;
            // Must run after the field is set, because it compares addressEntry with the current
            // user's entry and may pre-fill the caches.
            initMyOwn();
        }

        /// <summary>
        /// Gets the phone numbers of the addressEntry.
        /// </summary>
        /// <param name="find">Options reduce phone numbers count</param>
        /// <returns>List of phone numbers</returns>
        public List<PhoneNumber> getPhoneNumbers(PhoneNumber.FindMode find = PhoneNumber.FindMode.FIND_STANDARD)
        {
            // check if the phone numbers are already filled
            if (phoneNumbers == null)
            {
                // The list is built only while phoneNumbers is null. Once it is non-null it is
                // returned unchanged and find is ignored, so the mode of the first successful call
                // decides which types the list contains.
                if (addressEntry != null)
                {
                    // this is the standard way, e.g. for Outlook GAL, Exchange contacts or Exchange distribution lists.
                    bool potentialOscUser = isPotentialOscUser();
                    if (potentialOscUser)
                    {
                        phoneNumbers = getPhoneNumbersWithPropertyAccessor(find);
                    }

                    // The Contacts-folder lookup runs when the entry type is not a potential user
                    // or when none of the MAPI telephone properties held a dialable number. It
                    // replaces the list only if a valid matching contact is found, so for a
                    // non-OSC entry with no contact, phoneNumbers stays null.
                    if (!potentialOscUser || phoneNumbers.Count == 0)
                    {
                        if (!potentialOscUser)
                        {
                            log.debug("This is not a potential OSC user");
                        }
                        else
                        {
                            log.debug("Phones not found by usual way, perhaps this is a Conf Notification, lets try the alternative way to find them");
                        }

                        ContactItemAccessor contactAccessor = getContactItemAccessor();
                        if (contactAccessor != null && contactAccessor.isValid())
                        {
                            phoneNumbers = contactAccessor.getPhoneNumbers();
                        } // else - nothing to do here
                    }
                }
                else
                {
                    log.debug("No addressEntry available.");
                }

                // Second chance for Lync installs: only an Exchange user entry whose list is still
                // empty gets another Contacts-folder lookup, and a null list is left alone.
                if (PridaLor.Fusion.Office2010.Outlook.Common.Tools.Registry.IsLyncProduct())
                {
                    log.debug("Lync fallback case");
                    if (phoneNumbers != null && phoneNumbers.Count == 0 && addressEntry.AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry)
                    {
                        log.debug("Try the contact item accessor");
                        ContactItemAccessor contactAccessor = getContactItemAccessor();
                        if (contactAccessor != null && contactAccessor.isValid())
                        {
                            phoneNumbers = contactAccessor.getPhoneNumbers();
                        } // else - nothing to do here
                    } // else - nothing to do here
                } // else - nothing to do here
            }

            if (phoneNumbers != null)
            {
                log.debug(phoneNumbers.Count.ToString() + " phone numbers found");
            }

            // May return null when there is no entry or no source produced a list, and a null
            // result is recomputed on the next call.
            return phoneNumbers;
        }

        /// <summary>
        /// Gets smtp email address using addressEntry
        /// </summary>
        /// <param name="addressEntry">Function will return email address of this addressEntry</param>
        private string getSmtpAddressFromAdressEntry(AddressEntry addressEntry)
        {
            // Starts empty, so an SMTP entry with an invalid address, or an entry with neither an
            // Exchange user nor a contact, yields an empty string.
            string result = string.Empty;

            // Handle E-Mail address type (this kind of entry is not resolved by GetExchangeUser() (or is it?)
            if (addressEntry.AddressEntryUserType == OlAddressEntryUserType.olSmtpAddressEntry)
            {
                if (EmailUtils.IsValid(addressEntry.Address))
                {
                    result = addressEntry.Address;
                }
            }
            else // not an E-Mail address type
            {
                // Other types try the Exchange user's primary SMTP address first. After that they
                // try the linked contact's Email1, Email2 and Email3 addresses in order, each used
                // only while the previous one is blank.
                ExchangeUser exchangeUser = addressEntry.GetExchangeUser();

                if (exchangeUser != null)
                {
                    result = exchangeUser.PrimarySmtpAddress;
                }
                else
                {
                    ContactItem contactItem = addressEntry.GetContact();

                    if (contactItem != null)
                    {
                        result = contactItem.Email1Address;
                    }

                    // because in case Lync agent doesn't work with Default e-mail
                    if (contactItem != null && string.IsNullOrWhiteSpace(result))
                    {
                        result = contactItem.Email2Address;
                    }

                    // because in case Lync agent doesn't work with Default e-mail
                    if (contactItem != null && string.IsNullOrWhiteSpace(result))
                    {
                        result = contactItem.Email3Address;
                    }
                }
            }

            return result;
        }

        public string getEmailAddress()
        {
            // Computed once per instance; because the result is kept in emailAddress, an empty
            // string from the steps below is kept too and not recomputed.
            if (emailAddress == null)
            {
                log.debug("get e-mail address - enter");

                if (addressEntry != null)
                {
                    if (this.isPotentialOscUser())
                    {
                        // The shared Cache is keyed by the raw entry address; a hit supplies the
                        // e-mail address without asking Exchange or the contact.
                        ContactInformation oscContact = Cache.Instance.GetContactInformation(addressEntry.Address);

                        if (oscContact != null)
                        {
                            emailAddress = oscContact.EmailAddress;
                        }
                        else
                        {
                            ContactInformation contactInfo = new ContactInformation();
                            contactInfo.EmailAddress = getSmtpAddressFromAdressEntry(this.addressEntry);
                            emailAddress = contactInfo.EmailAddress;

                            // Only non-empty results are stored in the shared Cache, so an entry
                            // that resolved to nothing is looked up again by the next accessor.
                            if (!string.IsNullOrEmpty(emailAddress))
                            {
                                contactInfo.Name = addressEntry.Name;
                                Cache.Instance.AddContact(addressEntry.Address, contactInfo);
                            }
                        }

                        if (string.IsNullOrEmpty(emailAddress))
                        {
                            log.debug("Default method returned blank email, try to return directly...");

                            if (EmailUtils.IsValid(emailAddress))
                            {
                                emailAddress = addressEntry.Address;
                            }
                            else
                            {
                                log.warning("not valid entry, maybe it is a EX address");
                            }
                        }
                    }
                    else
                    {
                        // Entry types outside the potential-user set, such as local Outlook
                        // contacts, use their raw Address unchanged.
                        emailAddress = addressEntry.Address;
                    }
                }
            }

            log.debug("get e-mail address result: " + emailAddress);

            return emailAddress;
        }

        /// <summary>
        /// Gets the name of the addressEntry.
        /// </summary>
        /// <returns>Form of John (\"John Doe\")</returns>
        public string getName()
        {
            if (name == null)
            {
                if (addressEntry != null)
                {
                    name = addressEntry.Name;
                }
            }

            return name;
        }

        /// <summary>
        /// Gets smtp e-mail address.
        /// </summary>
        /// <returns>SMTP e-mail address</returns>
        public string getSmtpEmailAddress()
        {
            log.debug("getSmtpEmailAddress");

            // Skipped when emailAddress is already set, whether by getEmailAddress or initMyOwn,
            // so the value may come from those instead of the steps below.
            if (emailAddress == null)
            {
                if (addressEntry != null)
                {
                    if (this.isPotentialOscUser())
                    {
                        ExchangeUser exchangeUser = addressEntry.GetExchangeUser();
                        // For potential users the Exchange user's primary SMTP address wins. An
                        // SMTP entry falls back to its raw Address, and an Exchange entry without
                        // an Exchange user leaves emailAddress null.
                        if (exchangeUser != null)
                        {
                            log.debug("Exchange and Osc user");
                            emailAddress = exchangeUser.PrimarySmtpAddress;
                        }
                        else if (addressEntry.AddressEntryUserType == OlAddressEntryUserType.olSmtpAddressEntry)
                        {
                            emailAddress = addressEntry.Address;
                        }
                    }
                    else if (addressEntry.AddressEntryUserType == OlAddressEntryUserType.olOutlookContactAddressEntry)
                    {
                        var contactItem = addressEntry.GetContact();

                        log.debug("Local contact");

                        // A local contact whose Email1 address type is EX has its value read from
                        // the named property below instead of the entry's Address; any other
                        // contact uses Address.
                        if (contactItem != null && contactItem.Email1AddressType == "EX")
                        {
                            log.debug("Local contact - get property");
                            string pr_ENTRYID = contactItem.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/8084001F").ToString();
                            emailAddress = pr_ENTRYID;
                        }
                        else
                        {
                            emailAddress = addressEntry.Address;
                        }
                    }
                    else
                    {
                        //try to get the e-mail address anyway
                        log.debug("Get the e-mail address anyway");
                        emailAddress = addressEntry.Address;
                    }
                }
            }

            log.debug("e-mail address: " + emailAddress);

            return emailAddress;
        }

        private List<PhoneNumber> getPhoneNumbersWithPropertyAccessor(PhoneNumber.FindMode find = PhoneNumber.FindMode.FIND_STANDARD)
        {
            // WORK is always tried, and FIND_STANDARD stops there. FIND_CHANGE_ON_WAY adds MOBILE,
            // FIND_OTHER_THAN_DIALABLE adds MOBILE and HOME, and FIND_ALL adds nine more types, so
            // the list holds at most ten numbers. Because find has one value, no type is added
            // twice, and numbers that fail the dialable check are left out.
            List<PhoneNumber> thePhoneNumbers = new List<PhoneNumber>(11);
            addSpecificNumber(MapiPropertyTags.PR_BUSINESS_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.WORK, thePhoneNumbers);
            if (find == PhoneNumber.FindMode.FIND_CHANGE_ON_WAY)
            {
                addSpecificNumber(MapiPropertyTags.PR_MOBILE_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.MOBILE, thePhoneNumbers);
            }
            if (find == PhoneNumber.FindMode.FIND_OTHER_THAN_DIALABLE)
            {
                addSpecificNumber(MapiPropertyTags.PR_MOBILE_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.MOBILE, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_HOME_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.HOME, thePhoneNumbers);
            }
            else if (find == PhoneNumber.FindMode.FIND_ALL)
            {
                // not included
                //- PR_COMPANY_MAIN_PHONE_NUMBER - In Outlook 2007 UI, this is the "Company Phone" value.
                //- PR_ASSISTANT_TELEPHONE_NUMBER - In 2007 UI, this is the "Assistant's Phone" value.
                //- PR_ASSISTANT_TELEPHONE_NUMBER_2 - This contact field is not exposed in the UI.

                addSpecificNumber(MapiPropertyTags.PR_BUSINESS2_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.WORK2, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_MOBILE_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.MOBILE, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_HOME_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.HOME, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_HOME2_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.HOME2, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_CALLBACK_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.CALLBACK, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_CAR_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.CAR, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_OTHER_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.OTHER, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_PRIMARY_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.PRIMARY, thePhoneNumbers);
                addSpecificNumber(MapiPropertyTags.PR_RADIO_TELEPHONE_NUMBER, addressEntry, PhoneNumber.Types.RADIO, thePhoneNumbers);
            }

            return thePhoneNumbers;
        }

        /// <summary>
        /// check if entry is really an UC user
        /// </summary>
        public bool isPotentialOscUser()
        {
            // Exchange user, Exchange remote user and SMTP entries count as potential users; every
            // other type and a null entry give false.
            bool result = false;

            // if this is user type could be asosciated with UC user
            if (addressEntry != null)
            {
                AddressEntryAccessor.log.verbose("address entry type: {0}", addressEntry.AddressEntryUserType);

                switch (this.addressEntry.AddressEntryUserType)
                {
                    // if this is exchange user or remote exchange user
                    case OlAddressEntryUserType.olExchangeUserAddressEntry:
                    case OlAddressEntryUserType.olExchangeRemoteUserAddressEntry:
                    case OlAddressEntryUserType.olSmtpAddressEntry: // for smtp distribution list
                        result = true;
                        break;

                    default: // this is an user with an non-UC email address
                        result = false;
                        break;
                }
            }

            if (!result)
            {
                // With a null addressEntry, result stays false and the type is logged as "null".
                log.debug(string.Format("This is not a potential UC user: {0}", addressEntry != null ? addressEntry.AddressEntryUserType.ToString() : "null"));
            }
            return result;
        }

        public bool isOutlookContact()
        {
            // True only for a local Outlook contact entry; a null entry gives false.
            bool result = false;

            // if addressEntry is not empty
            if (addressEntry != null)
            {
                // if user is local Outlook contact
                if (addressEntry.AddressEntryUserType == OlAddressEntryUserType.olOutlookContactAddressEntry)
                {
                    result = true;
                }
            }

            // On the null path the type is logged as "null".
            log.debug("AddressEntry Type: " + (addressEntry != null ? addressEntry.AddressEntryUserType.ToString() : "null"));

            if (!result)
            {
                log.debug(string.Format("This is not an outlook contact!"));
            }
            return result;
        }

        public bool isValid()
        {
            bool result = false;

            // if there is an valid address entry
            if (addressEntry != null)
            {
                result = true;
            }

            return result;
        }

        public bool isMyOwn()
        {
            return this.isMyOwnVar;
        }

        private void initMyOwn()
        {
            // A null entry is treated as the user's own and skips both the comparison and the MRS
            // handling below.
            if ( addressEntry == null )
            {
                isMyOwnVar = true;
                return;
            }

            // Reads the current user's entry into the static fields if that is not done yet, so
            // MyAddressEntry below may still be null when Outlook or its session is unavailable.
            AddressEntryAccessor.GetCurrentUserAddressEntry();

            if ( AddressEntryAccessor.MyAddressEntry != null && addressEntry != null )
            {
                // Addresses are compared by exact, case-sensitive string equality when both are
                // non-empty; otherwise the two objects' hash codes are compared. When the current
                // user's entry is unavailable, isMyOwnVar keeps its default of false.
                if ( !string.IsNullOrEmpty( AddressEntryAccessor.MyAddressEntry.Address ) && !string.IsNullOrEmpty(addressEntry.Address) )
                {
                    isMyOwnVar = AddressEntryAccessor.MyAddressEntry.Address == addressEntry.Address;
                }
                else
                {
                    isMyOwnVar = AddressEntryAccessor.MyAddressEntry.GetHashCode() == addressEntry.GetHashCode();
                }
            }
            else
            {
                log.warning("CurrentUserAddressEntry is null");

            }

            // Entries of type MRS get their caches filled here: name and Address are copied, a
            // null Address becomes empty, and the phone list starts empty, so getPhoneNumbers will
            // not query MAPI or contacts for them.
            if (addressEntry.Type == "MRS")
            {
                name = addressEntry.Name;
                phoneNumbers = new List<PhoneNumber>();
                emailAddress = addressEntry.Address ?? string.Empty;
                
                // To extract the number:
                // 1. try extract a number after the last '/VOICE/' token (i.e. the "canonical" sip address format)
                // 2. if not present, try again with a '/PHONE/' token (i.e. a resource sip address)

                string usedMarker = VOICE;
                // IndexOf finds the first occurrence in the upper-cased address, so the match
                // ignores case. For example "a/voice/12 34x" gives position 1, the number text
                // starts at 1 + 7 = 8 as "12 34x", filtering keeps "12 34", and that becomes a
                // WORK number with "12 34x" as its raw text.
                int numberPos = emailAddress.ToUpper().IndexOf(VOICE);

                // A result of -1 means VOICE was absent, so PHONE is tried; if neither matches, no
                // number is added.
                if ((numberPos < 0) || (numberPos >= emailAddress.Length))
                {
                    usedMarker = PHONE;
                    numberPos = emailAddress.ToUpper().IndexOf(PHONE);
                }

                if ((numberPos >= 0) && (numberPos < emailAddress.Length))
                {
                    string rawNumber = emailAddress.Substring(numberPos + usedMarker.Length);
                    string number = string.Empty;
                    // filter out dialable chars
                    foreach (char c in rawNumber)
                    {
                        if ("01234567890+*#()- ".IndexOf(c) >= 0)
                        {
                            number = number + c.ToString();
                        }                        
                    }

                    number = number.Trim();
                    
                    // Added only when something dialable survives the filter and the trim, so an
                    // address with a marker but no digits leaves the list empty.
                    if (number.Length > 0 && checkNumber(number))
                    {
                        PhoneNumber phoneNumber = new PhoneNumber(PhoneNumber.Types.WORK, number, rawNumber);
                        phoneNumbers.Add(phoneNumber);
                    }                    
                }
            }
        }

        private void addSpecificNumber(string numberProperty, Microsoft.Office.Interop.Outlook.AddressEntry addressEntry,
                                       PhoneNumber.Types numberType, List<PhoneNumber> thePhoneNumbers)
        {
            string number = null;

            try
            {
                // Any exception from the read or the check is swallowed, so a failing type is just
                // left out; a non-string value becomes null through the as cast.
                number = addressEntry.PropertyAccessor.GetProperty(numberProperty) as string;
                if (checkNumber(number))
                {
                    thePhoneNumbers.Add(new PhoneNumber(numberType, number));
                }
            }
            catch (System.Exception)
            {
                // thrown if property not available => just suppress
            }
        }

        private bool checkNumber(string number)
        {
            // Delegates to PhoneNumber.isDialable and is used both for MAPI values and for numbers
            // parsed from MRS addresses.
            return PhoneNumber.isDialable(number);
        }

        private ContactItemAccessor getContactItemAccessor()
        {
            ContactItemAccessor result = null;
            ContactItem contactItem = null;
            try
            {
                // Searches only the default Contacts folder. getEmailAddress may fill the
                // emailAddress cache as a side effect, and when it gives nothing the raw Address
                // is used.
                Folder contactsFolder = (OutlookContext.getOutlookApplication().GetNamespace("MAPI")).GetDefaultFolder(OlDefaultFolders.olFolderContacts) as Folder;
                string addressEntryEMailAddress = this.getEmailAddress();
                if (string.IsNullOrWhiteSpace(addressEntryEMailAddress))
                {
                    addressEntryEMailAddress = addressEntry.Address;
                }

                if (!string.IsNullOrWhiteSpace(addressEntryEMailAddress))
                {
                    // Single quotes are doubled so the value stays inside the quoted Find filter;
                    // for example a'b becomes a''b.
                    string filterValue = addressEntryEMailAddress.Replace("'", "''");
                    // Email1, then Email2, then Email3 are matched exactly, and the first hit
                    // wins.
                    contactItem = contactsFolder.Items.Find(string.Format("[Email1Address]='{0}'", filterValue)) as ContactItem;
                    if (contactItem == null)
                    {
                        contactItem = contactsFolder.Items.Find(string.Format("[Email2Address]='{0}'", filterValue)) as ContactItem;
                    }
                    if (contactItem == null)
                    {
                        contactItem = contactsFolder.Items.Find(string.Format("[Email3Address]='{0}'", filterValue)) as ContactItem;
                    }
                    // An accessor is created even when no contact matched, so callers check
                    // isValid. Null is returned only when no address was available or an exception
                    // was caught.
                    result = new ContactItemAccessor(contactItem);
                }
            }
            catch (System.Exception e)
            {
                log.debug("Unexpected Exception when getting the ContactItemAccessor for an Outlook contact. " + e);
            }
            return result;
        }

        public static void GetCurrentUserAddressEntry()
        {
            // If result is already calculated don't do it again
            if (myAddressEntry != null)
            {
                // The lookup runs only while myAddressEntry is null, so a failure before that
                // field is set is retried on the next call.
                return;
            }

            var appObj = OutlookContext.getOutlookApplication();

            if (appObj != null)
            {
                var appObjSession = appObj.Session;

                if (appObjSession != null)
                {
                    var currentUser = appObjSession.CurrentUser;

                    if (currentUser != null)
                    {
                        try
                        {
                            // The entry is stored before the property reads. If one of those reads
                            // throws, myAddressEntry is already set and the call is not repeated,
                            // but mySmtpAddress or myDisplayName can stay null.
                            myAddressEntry = currentUser.AddressEntry;

                            mySmtpAddress = (currentUser.PropertyAccessor.GetProperty(MapiPropertyTags.PR_SMTP_ADDRESS) ?? "").ToString();
                            myDisplayName = (currentUser.PropertyAccessor.GetProperty(MapiPropertyTags.PR_DISPLAY_NAME) ?? "").ToString();
                        }
                        catch
                        {
                        }                        
                    }
                }
            }
            
            return;
        }
    } // AddressEntryAccessor
}
