/*
 * Singleton that converts contacts between the client's remote-control Contact and the API Contact
 * in both directions. Id, person, postal address and decorator properties are delegated to
 * ContactIdMapper, PersonMapper, PostalAddressMapper and PropertyMapper, while the phone, fax, SIP
 * and email lists are copied here entry by entry. IM addresses have no list of their own on the
 * client side: they travel as decorator properties keyed "ImAddress", which mapToAPIObject picks
 * out and mapToODCObject writes back. The phone, fax, SIP and email lists are never left null in
 * either direction.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using System.Collections.Generic;
using OdcContact = Siemens.OptiClient.RemoteControlObjects.Contact;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    public sealed class ContactMapper
    {
        /* ============================== Constants ============================= */
        private static readonly ContactMapper INSTANCE = new ContactMapper();

        /// <summary>
        /// Compared ignoring case when reading and when stripping old entries, so keys such as
        /// "imaddress" also count as IM addresses; new entries are always written in this exact
        /// spelling.
        /// </summary>
        private static readonly string IMADDRESS_KEY = "ImAddress";

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private ContactMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static ContactMapper getInstance()
        {
            return INSTANCE;
        }

        public Delegates.Common.Contact mapToAPIObject(OdcContact odcContact)
        {
            if (odcContact != null)
            {
                // Each address list is built even when the client list is null, so the API contact
                // gets empty lists rather than nulls.
                List<PhoneAddress> apiPhoneAddressList = new List<PhoneAddress>();
                if (odcContact.phoneList != null)
                {
                    foreach (OptiClient.RemoteControlObjects.Communication odcPhoneAddress in odcContact.phoneList)
                    {
                        // The type is derived from the entry's name by
                        // CommunicationAddress.getType; the name, value and normalizedValue are
                        // then passed through unchanged.
                        apiPhoneAddressList.Add(new PhoneAddress(CommunicationAddress.getType(odcPhoneAddress.name), odcPhoneAddress.name, odcPhoneAddress.value, odcPhoneAddress.normalizedValue));
                    }
                }

                // Fax entries are converted exactly as phone entries, into their own separate
                // list.
                List<PhoneAddress> apiFaxAddressList = new List<PhoneAddress>();
                if (odcContact.faxList != null)
                {
                    foreach (OptiClient.RemoteControlObjects.Communication odcFaxAddress in odcContact.faxList)
                    {
                        apiFaxAddressList.Add(new PhoneAddress(CommunicationAddress.getType(odcFaxAddress.name), odcFaxAddress.name, odcFaxAddress.value, odcFaxAddress.normalizedValue));
                    }
                }

                // SIP entries are represented as PhoneAddress objects on the API side, built
                // exactly like phone and fax entries.
                List<PhoneAddress> apiSipAddressList = new List<PhoneAddress>();
                if (odcContact.sipList != null)
                {
                    foreach (OptiClient.RemoteControlObjects.Communication odcSipAddress in odcContact.sipList)
                    {
                        apiSipAddressList.Add(new PhoneAddress(CommunicationAddress.getType(odcSipAddress.name), odcSipAddress.name, odcSipAddress.value, odcSipAddress.normalizedValue));
                    }
                }

                List<EmailAddress> apiEmailAddressList = new List<EmailAddress>();
                if (odcContact.emailList != null)
                {
                    foreach (OptiClient.RemoteControlObjects.Communication odcEmailAddress in odcContact.emailList)
                    {
                        // Email entries have no normalized value, so only type, name and value are
                        // passed.
                        apiEmailAddressList.Add(new EmailAddress(CommunicationAddress.getType(odcEmailAddress.name), odcEmailAddress.name, odcEmailAddress.value));
                    }
                }

                List<IMAddress> apiIMAddressList = new List<IMAddress>();
                if (odcContact.decoratorProperties != null)
                {
                    foreach (OptiClient.RemoteControlObjects.Property odcProperty in odcContact.decoratorProperties)
                    {
                        // Only decorator properties whose key equals "ImAddress" ignoring case and
                        // whose value is non-null become IM addresses, with the value turned into
                        // text by ToString. A property keyed "ImAddress" with a null value is
                        // skipped here.
                        if (odcProperty.key.ToLower() == IMADDRESS_KEY.ToLower() && odcProperty.value != null)
                        {
                            apiIMAddressList.Add(new IMAddress(CommunicationAddress.getType(odcProperty.key), odcProperty.key, odcProperty.value.ToString()));
                        }
                    }
                }

                // The full decoratorProperties array, including any ImAddress entries, is also
                // handed to PropertyMapper, so IM addresses appear both among the properties and
                // in the IM list.
                return new Delegates.Common.Contact(
                    ContactIdMapper.getInstance().mapToAPIObject(odcContact.id),
                    odcContact.oscUserIdOfContact,
                    odcContact.oscUserIdOfOwner,
                    odcContact.description,
                    odcContact.decorator,
                    PropertyMapper.getInstance().mapToAPIObject(odcContact.decoratorProperties),
                    PersonMapper.getInstance().mapToAPIObject(odcContact.person),
                    PostalAddressMapper.getInstance().mapToAPIObject(odcContact.postalAddress),
                    apiIMAddressList,
                    apiEmailAddressList,
                    apiPhoneAddressList,
                    apiFaxAddressList,
                    apiSipAddressList);
            }
            return null;
        }

        /// <summary>
        /// Output keeps input length and order; null contacts map to null entries, and a null array
        /// returns null.
        /// </summary>
        public Delegates.Common.Contact[] mapToAPIObject(OdcContact[] odcContacts)
        {
            if (odcContacts != null)
            {
                Delegates.Common.Contact[] apiContacts = new Delegates.Common.Contact[odcContacts.Length];
                int i = 0;
                foreach (OdcContact odcContact in odcContacts)
                {
                    apiContacts[i] = this.mapToAPIObject(odcContact);
                    i++;
                }
                return apiContacts;
            }
            return null;
        }

        public OdcContact mapToODCObject(Delegates.Common.Contact apiContact)
        {
            if (apiContact != null)
            {
                OdcContact odcContact = new OdcContact();
                // A null API contact id maps to a null client id through ContactIdMapper.
                odcContact.id = ContactIdMapper.getInstance().mapToODCObject(apiContact.getContactId());
                odcContact.oscUserIdOfContact = apiContact.getOSCUserIdOfContact();
                odcContact.oscUserIdOfOwner = apiContact.getOSCUserIdOfOwner();
                odcContact.description = apiContact.getDescription();
                odcContact.decorator = apiContact.getDecorator();
                // decoratorProperties must be set here, before the IM block below, which reads and
                // then replaces it.
                odcContact.decoratorProperties = PropertyMapper.getInstance().mapToODCObject(apiContact.getDecoratorProperties());
                // PersonMapper.mapToODCObject and PostalAddressMapper.mapToODCObject use their
                // argument without a null check, so the API contact must carry a person and a
                // postal address.
                odcContact.person = PersonMapper.getInstance().mapToODCObject(apiContact.getPerson());
                odcContact.postalAddress = PostalAddressMapper.getInstance().mapToODCObject(apiContact.getPostalAddress());

                // Arrays are sized from the list's Count and filled in enumeration order; only
                // name, number and normalized number are copied, so the type the API PhoneAddress
                // got on reading is not written back.
                if (apiContact.getPhoneAddressList() != null)
                {
                    int length = apiContact.getPhoneAddressList().Count;
                    int i = 0;
                    OptiClient.RemoteControlObjects.PhoneAddress[] phoneList = new OptiClient.RemoteControlObjects.PhoneAddress[length];
                    foreach (PhoneAddress apiPhoneAddress in apiContact.getPhoneAddressList())
                    {
                        phoneList[i] = new OptiClient.RemoteControlObjects.PhoneAddress();
                        phoneList[i].name = apiPhoneAddress.getName();
                        phoneList[i].value = apiPhoneAddress.getNumber();
                        phoneList[i].normalizedValue = apiPhoneAddress.getNormalizedNumber();
                        i++;
                    }
                    odcContact.phoneList = phoneList;
                }
                else
                {
                    // A null list becomes an empty array, so the client contact never carries a
                    // null phone list.
                    odcContact.phoneList = new OptiClient.RemoteControlObjects.PhoneAddress[0];
                }

                // SIP entries are read as API PhoneAddress objects and written as client
                // SipAddress objects with the same three fields.
                if (apiContact.getSipAddressList() != null)
                {
                    int length = apiContact.getSipAddressList().Count;
                    int i = 0;
                    OptiClient.RemoteControlObjects.SipAddress[] sipList = new OptiClient.RemoteControlObjects.SipAddress[length];
                    foreach (PhoneAddress apiSipAddress in apiContact.getSipAddressList())
                    {
                        sipList[i] = new OptiClient.RemoteControlObjects.SipAddress();
                        sipList[i].name = apiSipAddress.getName();
                        sipList[i].value = apiSipAddress.getNumber();
                        sipList[i].normalizedValue = apiSipAddress.getNormalizedNumber();
                        i++;
                    }
                    odcContact.sipList = sipList;
                }
                else
                {
                    odcContact.sipList = new OptiClient.RemoteControlObjects.SipAddress[0];
                }

                // Fax follows the same pattern, into client FaxAddress objects.
                if (apiContact.getFaxAddressList() != null)
                {
                    int length = apiContact.getFaxAddressList().Count;
                    int i = 0;
                    OptiClient.RemoteControlObjects.FaxAddress[] faxList = new OptiClient.RemoteControlObjects.FaxAddress[length];
                    foreach (PhoneAddress apiFaxAddress in apiContact.getFaxAddressList())
                    {
                        faxList[i] = new OptiClient.RemoteControlObjects.FaxAddress();
                        faxList[i].name = apiFaxAddress.getName();
                        faxList[i].value = apiFaxAddress.getNumber();
                        faxList[i].normalizedValue = apiFaxAddress.getNormalizedNumber();
                        i++;
                    }
                    odcContact.faxList = faxList;
                }
                else
                {
                    odcContact.faxList = new OptiClient.RemoteControlObjects.FaxAddress[0];
                }

                // Email entries copy only name and address; the type is not carried over.
                if (apiContact.getEmailAddressList() != null)
                {
                    int length = apiContact.getEmailAddressList().Count;
                    int i = 0;
                    OptiClient.RemoteControlObjects.EmailAddress[] emailList = new OptiClient.RemoteControlObjects.EmailAddress[length];
                    foreach (EmailAddress apiEmailAddress in apiContact.getEmailAddressList())
                    {
                        emailList[i] = new OptiClient.RemoteControlObjects.EmailAddress();
                        emailList[i].name = apiEmailAddress.getName();
                        emailList[i].value = apiEmailAddress.getAddress();
                        i++;
                    }
                    odcContact.emailList = emailList;
                }
                else
                {
                    odcContact.emailList = new OptiClient.RemoteControlObjects.EmailAddress[0];
                }

                // IM addresses are appended after the other decorator properties as "ImAddress"
                // entries, replacing any "ImAddress" entries already among them. For example,
                // 2 other properties and 3 IM addresses give an array of 5, with
                // the IM entries at indices 2 to 4.
                if (apiContact.getIMAddressList() != null)
                {
                    // A null IM list skips this whole block, leaving decoratorProperties exactly
                    // as PropertyMapper produced it, including any ImAddress entries; an empty IM
                    // list still strips them.
                    int lengthIM = apiContact.getIMAddressList().Count;
                    List<OptiClient.RemoteControlObjects.Property> keptProps = new List<OptiClient.RemoteControlObjects.Property>();
                    // Existing entries are filtered first; a property with a null key is kept,
                    // since it cannot match the IM key.
                    foreach (OptiClient.RemoteControlObjects.Property odcProperty in odcContact.decoratorProperties)
                    {
                        if (odcProperty.key == null || odcProperty.key.ToLower() != IMADDRESS_KEY.ToLower())
                        {
                            keptProps.Add(odcProperty);
                        }
                    }
                    // With properties A, imaddress and B plus 2 IM addresses, keptProps holds A
                    // and B, so the new array has 2 + 2 = 4 slots.
                    int lengthDecoratorProps = keptProps.Count;
                    int i = 0;

                    OptiClient.RemoteControlObjects.Property[] odcProperties = new OptiClient.RemoteControlObjects.Property[lengthIM + lengthDecoratorProps];
                    // CopyTo is skipped when nothing was kept, leaving i at 0 so the IM entries
                    // start at the front.
                    if (lengthDecoratorProps > 0)
                    {
                        keptProps.CopyTo(odcProperties, 0);
                        i = lengthDecoratorProps;
                    }
                    foreach (IMAddress imAddress in apiContact.getIMAddressList())
                    {
                        odcProperties[i] = new OptiClient.RemoteControlObjects.Property();
                        odcProperties[i].key = IMADDRESS_KEY;
                        // The IM address string is stored as the property value under the fixed
                        // key spelling.
                        odcProperties[i].value = imAddress.getAddress();
                        i++;
                    }
                    odcContact.decoratorProperties = odcProperties;
                }
                return odcContact;
            }
            // A null API contact maps to null.
            return null;
        }
    }
}
