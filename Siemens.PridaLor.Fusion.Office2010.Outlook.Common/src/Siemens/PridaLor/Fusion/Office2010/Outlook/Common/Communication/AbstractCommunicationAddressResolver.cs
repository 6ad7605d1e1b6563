/*
 * Turns an Outlook address entry, or an e-mail address when no usable entry exists, into a
 * CommunicationAddress. The address combines Outlook phone numbers, UC contact data (chat address,
 * UC user id, UC phone numbers) and a display name. Subclasses supply the entry, the e-mail and a
 * fallback for numbers and name through the abstract methods. resolve picks a lookup path from
 * what they return, fills the instance fields, stores the result in the shared Cache keyed by
 * e-mail, and builds the address from those fields. The resolve* helpers read the
 * AddressEntryAccessor that resolve creates, so they give null or false until resolve has run, and
 * one static Redemption session serves every instance for address book lookups.
 */
using Fusion4Office.Outlook.Common;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
using Redemption;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System;
using System.Collections.Generic;
using static Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber;
using ICommunicationAddress = Siemens.NorsaRio.Sdk.Osc.Communication.ICommunicationAddress;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    /// <summary>
    /// Implements the SDK resolver interface. Concrete subclasses only decide where the address
    /// entry, e-mail, numbers and name come from; the lookup order lives here.
    /// </summary>
    public abstract class AbstractCommunicationAddressResolver : Siemens.NorsaRio.Sdk.Osc.Communication.ICommunicationAddressResolver
    {
        protected static LogDispatcher log = LogDispatcher.Instance;

        protected AddressEntryAccessor addressEntryAccessor;

        /// <summary>
        /// Shared by all instances and created lazily by the first constructor call. It is not
        /// reset here, so it stays bound to the Outlook MAPI session that existed when the first
        /// resolver was built.
        /// </summary>
        private static RDOSession rdoSession = null;
        /// <summary>
        /// Result fields are filled by resolve and its helpers and keep their values across calls
        /// on the same instance. phoneNumbers holds Outlook or Redemption numbers, while
        /// ucPhoneNumbers holds numbers taken from the UC contact.
        /// </summary>
        private List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> phoneNumbers;
        private List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> ucPhoneNumbers;
        private string emailAddress;
        private string chatAddress;
        private string pridaLorAddress;
        private Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact;
        /// <summary>
        /// Flag for subclasses, set through setRightClick.
        /// </summary>
        protected bool rightclick = false;
        /// <summary>
        /// When non-empty, it is set as the raw address on the address that resolve builds, on both
        /// of its return paths.
        /// </summary>
        protected string raw = null;

        private string name;

        /// <summary>
        /// resolve wraps this entry in an AddressEntryAccessor in normal mode. A null or invalid
        /// entry sends resolve down the e-mail fallback.
        /// </summary>
        protected abstract AddressEntry getAddressEntry();

        /// <summary>
        /// Fallback used when the entry is an Outlook contact that is not a potential UC user, or
        /// when there is neither a valid entry nor an e-mail. It returns the numbers and sets the
        /// display name through the out parameter.
        /// </summary>
        protected abstract List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> getPhoneNumbersAndName(out string name);
        /// <summary>
        /// Read by the UC-first path and by the invalid-entry path. A null or empty result on the
        /// invalid-entry path leads to getPhoneNumbersAndName.
        /// </summary>
        protected abstract String getEmailAddress();

        protected abstract bool isConferenceNotification();

        // constructor
        public AbstractCommunicationAddressResolver()
        {
            // Only the first resolver creates the session; every later one reuses the static
            // field.
            if (rdoSession == null)
            {
                log.debug("Creating RDO Session: new_RDOSession() (9)");
                rdoSession = Redemption.RedemptionLoader.new_RDOSession();
                // Handing Outlook's own MAPI object to Redemption makes it work on the profile
                // Outlook is already logged on to, rather than opening a new logon.
                rdoSession.MAPIOBJECT = OutlookContext.getOutlookApplication().Session.MAPIOBJECT;
                log.debug("RDO session created");
            }
        }
        public void setRightClick(bool rc)
        {
            rightclick = rc;
        }
        /// <summary>
        /// Returns null if any step outside the guarded Redemption lookup throws, because the outer
        /// catch only logs. With find = Full, mobile numbers found through Redemption are added as
        /// well. With searchUcContactByEmail set, the UC directory is tried first, and the Outlook
        /// entry is skipped entirely when a UC contact is found.
        /// </summary>
        public ICommunicationAddress resolve(FindMode find = FindMode.Normal, bool searchUcContactByEmail = false)
        {
            Siemens.NorsaRio.Sdk.Osc.Communication.CommunicationAddress addr = null;
            try
            {
                // The UC-first path runs only when the cache is not in cached mode and the caller
                // asked for it. If no UC contact matches, control falls through to normal mode
                // with emailAddress already set.
                if (!Cache.Instance.CachedMode && searchUcContactByEmail)
                {
                    emailAddress = getEmailAddress();

                    getUCContactByMail();

                    if (contact != null)
                    {
                        // A contact without a person record keeps whatever name this instance held
                        // from an earlier call.
                        if (contact.getPerson() != null)
                        {
                            name = contact.getPerson().getDisplayName();
                            // Name fallback: with an empty display name, last name L and given
                            // name G give "L, G"; with no given name the result is just "L".
                            if (string.IsNullOrWhiteSpace(name))
                            {
                                name = contact.getPerson().getLastName();
                                if (!string.IsNullOrWhiteSpace(contact.getPerson().getGivenName()))
                                {
                                    name += ", " + contact.getPerson().getGivenName();
                                }
                            }

                            if (string.IsNullOrWhiteSpace(name))
                            {
                                log.warning("Communication address is still empty.");
                            }
                        }

                        // When no numbers have been gathered on this instance yet, the UC numbers
                        // serve as the phone numbers too; those may themselves still be null.
                        if (phoneNumbers == null)
                        {
                            phoneNumbers = new List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber>();

                            phoneNumbers = ucPhoneNumbers;
                        }

                        ContactInformation ucInfo = new ContactInformation();
                        ucInfo.EmailAddress = emailAddress;
                        ucInfo.Name = name;
                        ucInfo.ChatAddress = chatAddress;
                        ucInfo.PridaLorAddress = pridaLorAddress;
                        ucInfo.PhoneNumbers = phoneNumbers;
                        ucInfo.UcPhoneNumbers = ucPhoneNumbers;
                        // The result is cached under emailAddress before the early return, just as
                        // the normal path does further down.
                        Fusion4Office.Outlook.Common.Cache.Instance.UpdateContact(emailAddress, ucInfo);


                        addr = new Siemens.NorsaRio.Sdk.Osc.Communication.CommunicationAddress(phoneNumbers, ucPhoneNumbers, emailAddress, chatAddress, pridaLorAddress, name);
                        return addr;
                    }
                }

                log.debug("Resolve address by normal mode");

                // A new accessor is built on every call, replacing the one that isMyOwnAddress and
                // the resolve* helpers read.
                addressEntryAccessor = new AddressEntryAccessor(getAddressEntry());
                if (addressEntryAccessor.isValid())
                {
                    log.debug("Resolve name: " + addressEntryAccessor.getName() + " and address (" + resolveEmailAddress() + ")");
                    if (addressEntryAccessor.isPotentialOscUser())
                    {
                        log.debug("Look for the potential UC user");

                        // find is passed through unchanged to the accessor.
                        phoneNumbers = resolvePhoneNumbers(find);

                        emailAddress = resolveEmailAddress();

                        // The address book is searched through Redemption only when the entry
                        // yields no numbers and an e-mail is known.
                        if (phoneNumbers == null || phoneNumbers.Count == 0)
                        {
                            if (!string.IsNullOrEmpty(emailAddress))
                            {
                                log.debug("email received with no phone number found for this contact, try checkNames using email (redemption call).");

                                try
                                {
                                    var user = rdoSession.AddressBook.ResolveName(emailAddress, false);
                                    if (user != null)
                                    {
                                        log.debug("redemption call completed.");

                                        // resolvePhoneNumbers may return null or an empty list;
                                        // either way a list exists here before numbers are added.
                                        if (phoneNumbers == null)
                                            phoneNumbers = new List<PhoneNumber>();

                                        if (!string.IsNullOrEmpty(user.BusinessTelephoneNumber))
                                            phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.Work, user.BusinessTelephoneNumber));

                                        // Mobile numbers are added only in Full mode, while
                                        // business numbers are added in either mode. When both are
                                        // present, Work comes before Mobile.
                                        if (!string.IsNullOrEmpty(user.MobileTelephoneNumber)
                                            && find == FindMode.Full)
                                            phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.Mobile, user.MobileTelephoneNumber));
                                    }
                                    else
                                    {
                                        log.debug("redemption call completed. user is null");
                                    }
                                }
                                catch (System.Exception)
                                {
                                    // A failed lookup is logged and ignored, so resolution goes on
                                    // with whatever numbers were found.
                                    log.debug("CheckNames failed");
                                }


                            }
                        }

                        name = resolveName();

                        // Fills the contact, UC user id, chat address and UC numbers from the UC
                        // directory, using the e-mail found above.
                        getUCContactByMail();
                    }
                    else if (addressEntryAccessor.isOutlookContact())
                    {
                        log.debug("An address entry in an Outlook Contacts folder, address entry is valid but it is not a PotentialOscUser");

                        // For an Outlook contact that is not a potential UC user, the subclass
                        // supplies both numbers and name, and no UC lookup is made.
                        phoneNumbers = getPhoneNumbersAndName(out name);
                        if (phoneNumbers != null)
                            log.debug("Number of phone entries: " + phoneNumbers.Count);
                        else
                            log.debug("No phone entries");
                    }
                }
                else
                {
                    log.debug("not a valid addressentry accessor");

                    // With no valid entry, resolve falls back to the subclass's e-mail. This
                    // Redemption call is not wrapped in its own try, so a failure lands in the
                    // outer catch and resolve returns null.
                    string addr1 = getEmailAddress();
                    if (!string.IsNullOrEmpty(addr1))
                    {
                        emailAddress = addr1;

                        log.debug("before redemption call");

                        var user = rdoSession.AddressBook.ResolveName(addr1, false);
                        if (user != null)
                        {
                            log.debug("redemption call completed");

                            if (!string.IsNullOrEmpty(user.BusinessTelephoneNumber))
                            {
                                if (phoneNumbers == null)
                                    phoneNumbers = new List<PhoneNumber>();

                                phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.Work, user.BusinessTelephoneNumber));
                            }


                            // The address book name replaces any name held from an earlier call.
                            name = user.Name;

                            // Unlike getUCContactByMail, this path takes the UC user id and chat
                            // address but not the UC phone numbers.
                            contact = resolveContact();
                            if (contact != null)
                            {
                                pridaLorAddress = contact.getOSCUserIdOfContact();
                                chatAddress = resolveChatAddress(contact.getIMAddressList());
                            }
                        }
                        else
                        {
                            log.debug("redemption call completed. user is null.");
                        }
                    }
                    else
                    {
                        log.debug("address entry is invalid");

                        // Neither a valid entry nor an e-mail exists here, so the subclass
                        // fallback is the only source of numbers and name.
                        phoneNumbers = getPhoneNumbersAndName(out name);
                        if (phoneNumbers != null)
                            log.debug("Number of phone entries: " + phoneNumbers.Count);
                        else
                            log.debug("No phone entries");
                    }
                }

                ContactInformation ret = new ContactInformation();
                ret.EmailAddress = emailAddress;
                ret.Name = name;
                ret.ChatAddress = chatAddress;
                ret.PridaLorAddress = pridaLorAddress;
                ret.PhoneNumbers = phoneNumbers;
                ret.UcPhoneNumbers = ucPhoneNumbers;
                // Without an e-mail there is no cache key, so the result is returned but not
                // cached.
                if (!string.IsNullOrEmpty(emailAddress))
                {
                    Fusion4Office.Outlook.Common.Cache.Instance.UpdateContact(emailAddress, ret);
                }

                addr = new Siemens.NorsaRio.Sdk.Osc.Communication.CommunicationAddress(phoneNumbers, ucPhoneNumbers, emailAddress, chatAddress, pridaLorAddress, name);
            }
            catch (System.Exception e)
            {
                // Any exception leaves addr null, so the caller gets null rather than a partly
                // built address.
                log.error("Caught an unexpected Exception during address resolution. {0}", e);
            }
            finally
            {
                // Runs after both the early UC-first return and the normal return, so the raw
                // address is attached whichever path built the address.
                if (addr != null && !string.IsNullOrEmpty(raw))
                    addr.setRawAddress(raw);
            }
            return addr;
        }

        /// <summary>
        /// Looks up the UC contact (memoized in contact) and copies its UC user id and first chat
        /// address. The UC phone numbers are appended to whatever list ucPhoneNumbers already
        /// holds.
        /// </summary>
        private void getUCContactByMail()
        {
            contact = resolveContact();
            if (contact != null)
            {
                pridaLorAddress = contact.getOSCUserIdOfContact();
                chatAddress = resolveChatAddress(contact.getIMAddressList());

                // Phone numbers are copied only outside cached mode and only when the contact has
                // at least one.
                if (!Cache.Instance.CachedMode && contact.getPhoneAddressCount() > 0)
                {
                    if (ucPhoneNumbers == null)
                    {
                        ucPhoneNumbers = new List<PhoneNumber>();
                    }

                    foreach (var phone in contact.getPhoneAddressList())
                    {
                        ucPhoneNumbers.Add(new PhoneNumber(ConvertUCPhoneTypeToOlkType.GetOlkPhoneType(phone.getAddressType()), phone.getNumber()));
                    }
                }
            }
        }

        /// <summary>
        /// Maps UC address types onto Outlook phone types. For example, Pager becomes Company,
        /// VoicemailPhone becomes Mobile, UnifiedInbox becomes Assistant, and any type not listed
        /// becomes Other.
        /// </summary>
        public class ConvertUCPhoneTypeToOlkType
        {
            public static PhoneNumber.Types GetOlkPhoneType(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType ucPhoneType)
            {
                if (ucPhoneType == Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.WorkPhone)
                    return PhoneNumber.Types.Work;
                else if (ucPhoneType == Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.Fax)
                    return PhoneNumber.Types.Fax;
                else if (ucPhoneType == Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.Pager)
                    return PhoneNumber.Types.Company;
                else if (ucPhoneType == Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.HomePhone)
                    return PhoneNumber.Types.Home;
                else if (ucPhoneType == Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.MobilePhone)
                    return PhoneNumber.Types.Mobile;
                else if (ucPhoneType == Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.VoicemailPhone)
                    return PhoneNumber.Types.Mobile;
                else if (ucPhoneType == Siemens.NorsaRio.Sdk.Osc.Delegates.Common.CommunicationAddress.AddressType.UnifiedInbox)
                    return PhoneNumber.Types.Assistant;
                else
                    return PhoneNumber.Types.Other;
            }
        }

        /// <summary>
        /// Returns false until resolve has created a valid accessor; after that it reflects the
        /// entry of the latest resolve call.
        /// </summary>
        public virtual bool isMyOwnAddress()
        {
            bool own = false;
            if (addressEntryAccessor != null && addressEntryAccessor.isValid())
            {
                own = addressEntryAccessor.isMyOwn();
            }

            return own;
        }

        /// <summary>
        /// Like resolvePhoneNumbers and resolveName, this reads the accessor from the latest
        /// resolve call. It returns null before that call or when the entry is invalid.
        /// </summary>
        internal virtual string resolveEmailAddress()
        {

            String address = null;
            if (addressEntryAccessor != null && addressEntryAccessor.isValid())
            {
                address = addressEntryAccessor.getEmailAddress();
            }

            return address;
        }

        internal virtual List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> resolvePhoneNumbers(FindMode find = FindMode.Normal)
        {
            List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> ret = null;
            if (addressEntryAccessor != null && addressEntryAccessor.isValid())
            {
                ret = addressEntryAccessor.getPhoneNumbers(find);
            }

            return ret;
        }

        /// <summary>
        /// Returns the first non-null address and skips null entries. For example, [null, entry
        /// with null address, entry with "a"] gives "a". A null list, or a list with no address,
        /// gives null.
        /// </summary>
        internal virtual String resolveChatAddress(List<Siemens.NorsaRio.Sdk.Osc.Delegates.Common.IMAddress> imAddressList)
        {
            if (imAddressList != null)
            {
                foreach (var ima in imAddressList)
                {
                    if (ima != null)
                    {
                        var address = ima.getAddress();
                        if (address != null)
                        {
                            return address;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The result is memoized in pridaLorAddress, and a null or empty result is looked up
        /// again on the next call.
        /// </summary>
        internal virtual string resolvePridaLorAddress()
        {
            if (string.IsNullOrEmpty(pridaLorAddress))
            {
                pridaLorAddress = resolvePridaLorAddressViaEmail();
            }

            return pridaLorAddress;
        }

        /// <summary>
        /// Memoized: once a contact is found, later calls return it without a new lookup, while a
        /// null result is looked up again on the next call.
        /// </summary>
        internal virtual Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact resolveContact()
        {
            if (contact == null)
            {
                contact = resolveContactViaEmail();
            }

            return contact;
        }

        internal virtual string resolveName()
        {
            String name = null;
            if (addressEntryAccessor != null && addressEntryAccessor.isValid())
            {
                name = addressEntryAccessor.getName();
            }

            return name;
        }

        /// <summary>
        /// Walks every entry of the address list named "Global Address List". It returns a one-item
        /// list holding the Work number of the first Exchange user whose primary SMTP address
        /// equals email exactly, case included. getAddressEntry must return a non-null entry, since
        /// its Application is used to reach the session. An exception on one entry is logged and
        /// the scan continues, and null means no match.
        /// </summary>
        internal virtual List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> getPhoneNumbersViaGALSearch(string email)
        {
            List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> phones = null;

            Microsoft.Office.Interop.Outlook.Application mApplication = OutlookContext.getOutlookApplication();
            Microsoft.Office.Interop.Outlook.NameSpace mNameSpace = mApplication.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook.ExchangeUser mCurrentUser = getAddressEntry().Application.Session.CurrentUser.AddressEntry.GetExchangeUser();
            Microsoft.Office.Interop.Outlook.AddressLists mAddressLists = getAddressEntry().Application.Session.AddressLists;
            foreach (Microsoft.Office.Interop.Outlook.AddressList mList in mAddressLists)
            {
                if (mList.Name == "Global Address List")
                {
                    foreach (Microsoft.Office.Interop.Outlook.AddressEntry globalAddress in mList.AddressEntries)
                    {
                        Microsoft.Office.Interop.Outlook.ExchangeUser exchUser = globalAddress.GetExchangeUser();
                        if (exchUser != null)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(exchUser.PrimarySmtpAddress)
                                    && exchUser.PrimarySmtpAddress.Equals(email))
                                {
                                    PhoneNumber ph = new PhoneNumber(PhoneNumber.Types.Work, exchUser.BusinessTelephoneNumber);

                                    phones = new List<PhoneNumber>();
                                    phones.Add(ph);

                                    log.debug("Number found on GAL");
                                    return phones;
                                }
                            }
                            catch (System.Exception e)
                            {
                                log.warning("Exception getting numbers via GAL: " + e.Message);
                            }
                        }
                    }
                }
            }

            log.warning("Number not found on GAL");

            return phones;
        }

        /// <summary>
        /// Prefers the stored emailAddress and falls back to the accessor's address. The UC
        /// translation is tried only while the UC service is available and not in LimiteMode;
        /// otherwise the method logs a warning and returns null.
        /// </summary>
        private Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact resolveContactViaEmail()
        {
            string email = string.IsNullOrEmpty(emailAddress) ? resolveEmailAddress() : emailAddress;
            Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact ret = null;

            log.debug($"Start resolveUcContactViaEmail - {email}");
            if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable() &&
                    !PridaLorLifecycleManager.getInstance().LimiteMode && email != null)
            {
                ret = Siemens.NorsaRio.Sdk.Osc.AddressTranslator.Email2Contact.translate(email);
            }

            if (ret != null)
            {
                log.debug($"UC Contact found Via Email - {email}");
            }
            else
            {
                log.warning($"Could not resolve Contact in UC by Email - {email}");
            }

            return ret;
        }

        /// <summary>
        /// Uses the same e-mail choice and availability checks as resolveContactViaEmail, but
        /// translates to a UC user id and logs nothing.
        /// </summary>
        private string resolvePridaLorAddressViaEmail()
        {
            string email = String.IsNullOrEmpty(emailAddress) ? resolveEmailAddress() : emailAddress;
            string ret = null;

            if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable() &&
                    !PridaLorLifecycleManager.getInstance().LimiteMode && email != null)
            {
                ret = Siemens.NorsaRio.Sdk.Osc.AddressTranslator.Email2PridaLorUser.translate(email);
            }

            return ret;
        }

        /// <summary>
        /// Returns the dialable form of the first Work number, or null for a null list or a list
        /// without a Work entry.
        /// </summary>
        internal String getBusinessNumber(List<Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber> list)
        {
            String ret = null;
            if (list != null)
            {
                foreach (Siemens.NorsaRio.Sdk.Osc.Communication.PhoneNumber number in list)
                {
                    if (number.Type.Equals(PhoneNumber.Types.Work))
                    {
                        ret = number.DialableNumber;
                        break;
                    }
                }
            }

            return ret;
        }
    }
}
