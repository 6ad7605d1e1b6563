/*
 * Converts contact-service records into client Contact objects, one output per input and in the
 * same order. Each phone entry is copied field by field, and each directory property becomes a key
 * with a string value.
 */
using System;
using System.Collections.Generic;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Symphonia.Services.ContactWebService;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.ContactList
{
    /// <summary>
    /// Maps the contact service's contacts to the client's contacts: their numbers and their
    /// directory's properties.
    /// </summary>
    internal static class DataMapper
    {
        internal static Siemens.OptiClient.RemoteControlObjects.Contact[] mapODCContactsToClientContacts(BasicContactDTO[] contacts)
        {
            List<Siemens.OptiClient.RemoteControlObjects.Contact> result = new List<Siemens.OptiClient.RemoteControlObjects.Contact>();
            // A null contacts array throws on enumeration; an empty one gives an empty result.
            foreach (BasicContactDTO contact in contacts)
            {
                Siemens.OptiClient.RemoteControlObjects.Contact client = new Siemens.OptiClient.RemoteControlObjects.Contact();
                List<PhoneAddress> phones = new List<PhoneAddress>();
                // A null phone list is read as empty, so phoneList is always assigned, possibly to
                // a zero-length array.
                foreach (PhoneDTO phone in contact.phoneList ?? new PhoneDTO[0])
                    phones.Add(new PhoneAddress { name = phone.name, value = phone.value, normalizedValue = phone.normalizedValue });
                client.phoneList = phones.ToArray();
                // Without properties, decoratorProperties is left unassigned rather than set to an
                // empty array.
                if (contact.decoratorSpecificProperties != null)
                {
                    List<Siemens.OptiClient.RemoteControlObjects.Property> properties = new List<Siemens.OptiClient.RemoteControlObjects.Property>();
                    // Values are turned into text by Convert.ToString, so each client property
                    // holds a string.
                    foreach (Siemens.Symphonia.Services.ContactWebService.Property property in contact.decoratorSpecificProperties)
                        properties.Add(new Siemens.OptiClient.RemoteControlObjects.Property { key = property.key, value = Convert.ToString(property.value) });
                    client.decoratorProperties = properties.ToArray();
                }
                result.Add(client);
            }
            return result.ToArray();
        }
    }
}
