/*
 * Wraps one Outlook contact item and derives three facts from it on demand: its dialable phone
 * numbers, its full name, and whether it belongs to the current user. Each getter stores its
 * result in a field on first use, so later calls return the stored list, string or flag without
 * reading the contact again. Phone numbers come from thirteen fixed contact fields, read in a set
 * order, and each is kept only when PhoneNumber.isDialable accepts it. Ownership is decided once
 * per instance by comparing a caller-supplied user ID with the own user ID from the user delegate.
 */
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication;

using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;

using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class ContactItemAccessor
    {
        /// <summary>
        /// One logger instance shared by every accessor.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Result of the ownership check; stays false unless initMyOwn finds a match.
        /// </summary>
        private bool isMyOwnVar = false;

        /// <summary>
        /// Set once a non-empty ID has been checked, so initMyOwn runs at most once per instance
        /// whatever its outcome.
        /// </summary>
        private bool isMyOwnInit = false;

        private Outlook.ContactItem contactItem;

        /// <summary>
        /// Null until getPhoneNumbers runs with a contact present. After that the same list
        /// instance is returned on every call, so changes a caller makes to it are seen by later
        /// callers.
        /// </summary>
        private List<PhoneNumber> phoneNumbers;

        /// <summary>
        /// Cached full name; only a non-empty value counts as cached.
        /// </summary>
        private string name;

        public ContactItemAccessor(Outlook.ContactItem contactItem)
        {
            this.contactItem = contactItem;
        }

        /// <summary>
        /// Returns null when there is no contact, after logging. Otherwise the list is built once,
        /// even when it ends up empty, and returned unchanged on later calls.
        /// </summary>
        public List<PhoneNumber> getPhoneNumbers()
        {
            if (contactItem != null)
            {
                if (phoneNumbers == null)
                {
                    // The order of the checks below sets the list order, from business first to
                    // ISDN last. For example, a contact whose mobile and primary numbers are
                    // dialable yields [MOBILE, PRIMARY]. The 11 is only the starting capacity; the
                    // list grows if more numbers pass.
                    phoneNumbers = new List<PhoneNumber>(11);

                    string number = null;
                    // Each field is read through the _ContactItem interop interface and passed to
                    // checkNumber; a null or non-dialable value is skipped without logging.
                    number = (
                        contactItem as Microsoft.Office.Interop.Outlook._ContactItem
                    ).BusinessTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.BUSINESS, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Business2TelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.BUSINESS2, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).HomeTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.HOME, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Home2TelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.HOME2, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).MobileTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.MOBILE, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).CallbackTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.CALLBACK, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).CarTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.CAR, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).CompanyMainTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.COMPANY, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).OtherTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.OTHER, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).PrimaryTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.PRIMARY, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).PagerNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.PAGER, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).RadioTelephoneNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.RADIO, number));
                    }

                    number = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).ISDNNumber;
                    if (checkNumber(number))
                    {
                        phoneNumbers.Add(new PhoneNumber(PhoneNumber.Types.ISDN, number));
                    }
                }
            }
            else
            {
                // With no contact the cache is never filled, so this method returns null.
                log.info("No contactItem available.");
            }
            return phoneNumbers;
        }

        /// <summary>
        /// A null or empty ID skips the check and leaves the flag unset, so a later call with a
        /// real ID can still run it. Once a real ID has been checked, the stored answer is returned
        /// even if the ID passed later differs.
        /// </summary>
        public bool isMyOwn(string ownPridaLorUserId)
        {
            if (!string.IsNullOrEmpty(ownPridaLorUserId) && !isMyOwnInit)
            {
                initMyOwn(ownPridaLorUserId);
                isMyOwnInit = true;
            }
            return isMyOwnVar;
        }

        /// <summary>
        /// Leaves isMyOwnVar false when the lifecycle manager reports that the service is
        /// unavailable. Because isMyOwn marks the check done anyway, an unavailable service at
        /// first call makes the answer false for the life of this instance.
        /// </summary>
        private void initMyOwn(string ownPridaLorUserId)
        {
            if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
            {
                try
                {
                    UserDelegate userDelegate = UserDelegateFactory.getInstance();
                    // string.Equals is ordinal and case-sensitive, so the IDs must match exactly.
                    if (!string.IsNullOrEmpty(ownPridaLorUserId) && ownPridaLorUserId.Equals(userDelegate.getOwnUserId()))
                    {
                        isMyOwnVar = true;
                    }
                }
                catch (System.Exception e)
                {
                    // Any failure is logged and swallowed, leaving the result false.
                    log.error("Unexpected exception, when checking own address: " + e);
                }
            }
        }

        /// <summary>
        /// A null or empty FullName is not cached, so the contact is read again on every call until
        /// a non-empty name appears. Returns null when there is no contact.
        /// </summary>
        public string getName()
        {
            if (string.IsNullOrEmpty(name))
            {
                if (contactItem != null)
                {
                    name = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).FullName;
                }
            }

            return name;
        }

        /// <summary>
        /// Only tests that a contact reference was supplied; it does not check the item's contents.
        /// </summary>
        public bool isValid()
        {
            bool valid = false;

            if (contactItem != null)
            {
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// The filter getPhoneNumbers applies to every field.
        /// </summary>
        private bool checkNumber(string number)
        {
            return PhoneNumber.isDialable(number);
        }
    }
}
