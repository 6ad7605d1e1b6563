/*
 * Adapts an Outlook contact item to the abstract communication address resolver. Name, phone
 * number and ownership queries go through a ContactItemAccessor built in the constructor, which
 * also stores the contact's entry ID in the inherited raw field. getAddressEntry resolves the
 * first non-null of the contact's three e-mail slots into an address entry. getPhoneNumbersAndName
 * reads five phone fields and the full name directly, without the dialable filter the accessor
 * applies. The e-mail address lookup and the conference flag are fixed to null and false.
 */
using System.Collections.Generic;

using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    using Outlook = Microsoft.Office.Interop.Outlook;

    public class ContactItemAddressResolver : AbstractCommunicationAddressResolver
    {
        private Outlook.ContactItem contactItem;

        /// <summary>
        /// Holds the contact's cached phone list, name and ownership flag for the overrides below.
        /// </summary>
        private ContactItemAccessor contactItemAccessor;

        public ContactItemAddressResolver(Outlook.ContactItem contactItem)
        {
            this.contactItem = contactItem;

            contactItemAccessor = new ContactItemAccessor(this.contactItem);

            // If reading EntryID throws, the exception is ignored and raw keeps its previous
            // value.
            try
            {
                raw = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).EntryID;
            }
            catch { }
        }

        /// <summary>
        /// Returns false when the accessor has no contact. Otherwise the address resolved by the
        /// base class is used as the user ID for the accessor's one-time ownership check.
        /// </summary>
        public override bool isMyOwnAddress()
        {
            bool isMyOwn = false;
            if (contactItemAccessor != null && contactItemAccessor.isValid())
            {
                isMyOwn = contactItemAccessor.isMyOwn(base.resolvePridaLorAddress());
            }
            return isMyOwn;
        }

        /// <summary>
        /// The find mode is not used. Returns the accessor's cached dialable list, which is null
        /// when there is no contact and may be empty.
        /// </summary>
        internal override List<PhoneNumber> resolvePhoneNumbers(PhoneNumber.FindMode find)
        {
            List<PhoneNumber> phoneNumbers = null;
            if (contactItemAccessor != null && contactItemAccessor.isValid())
            {
                phoneNumbers = contactItemAccessor.getPhoneNumbers();
            }
            return phoneNumbers;
        }

        /// <summary>
        /// Returns the accessor's cached full name, or null when there is no contact.
        /// </summary>
        internal override string resolveName()
        {
            string mapiName = null;
            if (contactItemAccessor != null && contactItemAccessor.isValid())
            {
                mapiName = contactItemAccessor.getName();
            }
            return mapiName;
        }

        /// <summary>
        /// Returns null when the contact, application or session is missing, when none of the three
        /// e-mail slots is set, or when the recipient does not resolve. Only null is skipped, so an
        /// empty Email1Address is still chosen over a filled Email2Address.
        /// </summary>
        protected override Outlook.AddressEntry getAddressEntry()
        {
            if (contactItem != null)
            {
                Outlook.Application application = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Application;
                if (application != null)
                {
                    Outlook.NameSpace nameSpace =
                        (application as Microsoft.Office.Interop.Outlook._Application).Session;
                    if (nameSpace != null)
                    {
                        Outlook.Recipient recipient = null;
                        if ((contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email1Address != null)
                        {
                            recipient = (nameSpace as Microsoft.Office.Interop.Outlook._NameSpace).CreateRecipient(
                                (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email1Address
                            );
                        }
                        else if ((contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email2Address != null)
                        {
                            recipient = (nameSpace as Microsoft.Office.Interop.Outlook._NameSpace).CreateRecipient(
                                (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email2Address
                            );
                        }
                        else if ((contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email3Address != null)
                        {
                            recipient = (nameSpace as Microsoft.Office.Interop.Outlook._NameSpace).CreateRecipient(
                                (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Email3Address
                            );
                        }

                        // Resolve returns false when Outlook cannot match the address, and the
                        // method then falls through to null.
                        if (recipient != null && recipient.Resolve())
                        {
                            return recipient.AddressEntry;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Fills five numbers in the order BUSINESS, BUSINESS2, MOBILE, HOME, HOME2, keeping any
        /// non-null value without checking that it is dialable. The name is assigned before the
        /// count check. For example, a contact with a full name but no numbers sets name and still
        /// returns null.
        /// </summary>
        protected override List<PhoneNumber> getPhoneNumbersAndName(out string name)
        {
            name = null;
            if (contactItem != null)
            {
                List<PhoneNumber> phoneNumbers = new List<PhoneNumber>();
                if ((contactItem as Microsoft.Office.Interop.Outlook._ContactItem).BusinessTelephoneNumber != null)
                {
                    PhoneNumber number = new PhoneNumber(PhoneNumber.Types.BUSINESS,
                        (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).BusinessTelephoneNumber
                    );
                    phoneNumbers.Add(number);
                }
                if (
                    (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Business2TelephoneNumber != null
                )
                {
                    PhoneNumber number = new PhoneNumber(
                        PhoneNumber.Types.BUSINESS2,
                        (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Business2TelephoneNumber
                    );
                    phoneNumbers.Add(number);
                }
                if ((contactItem as Microsoft.Office.Interop.Outlook._ContactItem).MobileTelephoneNumber != null)
                {
                    PhoneNumber number = new PhoneNumber(
                        PhoneNumber.Types.MOBILE,
                        (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).MobileTelephoneNumber
                    );
                    phoneNumbers.Add(number);
                }
                if ((contactItem as Microsoft.Office.Interop.Outlook._ContactItem).HomeTelephoneNumber != null)
                {
                    PhoneNumber number = new PhoneNumber(
                        PhoneNumber.Types.HOME,
                        (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).HomeTelephoneNumber
                    );
                    phoneNumbers.Add(number);
                }
                if (
                    (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Home2TelephoneNumber != null
                )
                {
                    PhoneNumber number = new PhoneNumber(
                        PhoneNumber.Types.HOME2,
                        (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).Home2TelephoneNumber
                    );
                    phoneNumbers.Add(number);
                }
                if ((contactItem as Microsoft.Office.Interop.Outlook._ContactItem).FullName != null)
                {
                    name = (contactItem as Microsoft.Office.Interop.Outlook._ContactItem).FullName;
                }
                // An empty list is turned into null, so callers see null whenever there are no
                // numbers.
                if (phoneNumbers.Count > 0)
                {
                    return phoneNumbers;
                }
            }
            return null;
        }

        /// <summary>
        /// No e-mail address is supplied from this source.
        /// </summary>
        protected override string getEmailAddress()
        {
            return null;
        }

        protected override bool isConferenceNotification()
        {
            return false;
        }
    }
}
