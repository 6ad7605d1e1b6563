// Stands in for the desktop client ODC: the user's contact list and groups, searched and changed by the SDK's contact delegate.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// Two directory connectors: the user's own contact list "svc-contactlist" (personal,
    /// writable), where added contacts go, and the global contact list "svc-globalcontactlist"
    /// (shared, read-only, empty here). Searches go through the connectors asked for (all when
    /// none is named) and return at most maxResults contacts.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private const string PERSONAL_CONNECTOR = "svc-contactlist";
        private const string SHARED_CONNECTOR = "svc-globalcontactlist";

        private readonly object contactLock = new object();
        private readonly List<Contact> personalContacts = new List<Contact>();
        private readonly List<ContactGroup> contactGroups = new List<ContactGroup>();
        private int lastContactNumber = 0;

        #region Contacts

        /// <summary>
        /// Adds the contact to the own list under a new id. A contact given only by its system
        /// user id (addSystemContact) is shown with that id as its name, has it as its id and an empty postal address.
        /// </summary>
        private Reply Answer(AddContactRequest request)
        {
            Contact contact = request.contact;
            if (contact == null)
            {
                throw new ArgumentException("No contact given.");
            }
            lock (contactLock)
            {
                bool systemContact = contact.person == null;
                if (contact.person == null)
                {
                    if (string.IsNullOrEmpty(contact.oscUserIdOfContact))
                    {
                        throw new ArgumentException("A contact needs a person or a user id.");
                    }
                    foreach (Contact known in personalContacts)
                    {
                        if (string.Equals(known.oscUserIdOfContact, contact.oscUserIdOfContact, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new InvalidOperationException(contact.oscUserIdOfContact + " is already in the contact list.");
                        }
                    }
                    contact.person = new Person { displayName = contact.oscUserIdOfContact, lastName = contact.oscUserIdOfContact };
                    contact.postalAddress = new PostalAddress();
                }
                contact.id = new ContactId { contactId = systemContact ? contact.oscUserIdOfContact : "c-" + (++lastContactNumber), directoryConnector = PERSONAL_CONNECTOR };
                contact.oscUserIdOfOwner = state.OwnUserId;
                personalContacts.Add(contact);
                return new AddContactReply { contactId = new ContactId { contactId = contact.id.contactId, directoryConnector = PERSONAL_CONNECTOR } };
            }
        }

        private Reply Answer(ModifyContactRequest request)
        {
            lock (contactLock)
            {
                int index = personalContacts.IndexOf(KnownContact(request.contact == null ? null : request.contact.id));
                request.contact.oscUserIdOfOwner = state.OwnUserId;
                personalContacts[index] = request.contact;
            }
            return new ModifyContactReply();
        }

        private Reply Answer(DeleteContactRequest request)
        {
            lock (contactLock)
            {
                Contact contact = KnownContact(request.contactId);
                personalContacts.Remove(contact);
                foreach (ContactGroup group in contactGroups)
                {
                    group.memberIds = Array.FindAll(group.memberIds ?? new ContactId[0], id => !SameId(id, contact.id));
                }
            }
            return new DeleteContactReply();
        }

        private Reply Answer(GetContactRequest request)
        {
            lock (contactLock)
            {
                List<Contact> found = new List<Contact>();
                foreach (Contact contact in personalContacts)
                {
                    if (SameId(contact.id, request.contactId))
                    {
                        found.Add(contact);
                    }
                }
                return new GetContactReply { contacts = found.ToArray() };
            }
        }

        private Reply Answer(UpdateContactRequest request)
        {
            lock (contactLock)
            {
                return new UpdateContactReply { contact = KnownContact(request.contactId) };
            }
        }

        private Reply Answer(GetCachedContactListRequest request)
        {
            lock (contactLock)
            {
                return new GetCachedContactListReply { contacts = personalContacts.ToArray() };
            }
        }

        /// <summary>
        /// The number matches when both read the same with only digits (and a leading '+') kept.
        /// </summary>
        private Reply Answer(FindContactByNumberRequest request)
        {
            string number = DigitsOf(request.number);
            return new FindContactByNumberReply
            {
                contacts = FindContacts(request.directoryConnectors, request.maxResults, contact =>
                    Array.Exists(contact.phoneList ?? new PhoneAddress[0], a => DigitsOf(a.value) == number)
                    || Array.Exists(contact.faxList ?? new FaxAddress[0], a => DigitsOf(a.value) == number)
                    || Array.Exists(contact.sipList ?? new SipAddress[0], a => DigitsOf(a.value) == number))
            };
        }

        private Reply Answer(FindContactByEmailRequest request)
        {
            return new FindContactByEmailReply
            {
                contacts = FindContacts(request.directoryConnectors, request.maxResults, contact =>
                    Array.Exists(contact.emailList ?? new EmailAddress[0], a => string.Equals(a.value, request.email, StringComparison.OrdinalIgnoreCase)))
            };
        }

        /// <summary>
        /// Each name part given must begin the contact's part of the same kind, ignoring case;
        /// with no part given (getContacts) every contact matches.
        /// </summary>
        private Reply Answer(FindContactByNameRequest request)
        {
            return new FindContactByNameReply
            {
                contacts = FindContacts(request.directoryConnectors, request.maxResults, contact =>
                    NamePartMatches(contact.person.givenName, request.givenName)
                    && NamePartMatches(contact.person.middleName, request.middleName)
                    && NamePartMatches(contact.person.lastName, request.lastName))
            };
        }

        private Reply Answer(FindContactByUserIdRequest request)
        {
            return new FindContactByUserIdReply
            {
                contacts = FindContacts(request.directoryConnectors, request.maxResults, contact =>
                    string.Equals(contact.oscUserIdOfContact, request.userId, StringComparison.OrdinalIgnoreCase))
            };
        }

        private Reply Answer(GetConnectorsRequest request)
        {
            List<Connector> connectors = new List<Connector>();
            if (request.type != ConnectorType.shared)
            {
                connectors.Add(new Connector { id = PERSONAL_CONNECTOR, name = "Contact List", enabled = true, writable = true });
            }
            if (request.type != ConnectorType.personal)
            {
                connectors.Add(new Connector { id = SHARED_CONNECTOR, name = "Global Contact List", enabled = true, writable = false });
            }
            return new GetConnectorsReply { connectors = connectors.ToArray() };
        }

        private Reply Answer(ShowContactListWindowRequest request)
        {
            lock (contactLock)
            {
                return new ShowContactListWindowReply
                {
                    windowTitle = "Contacts (" + personalContacts.Count + ")",
                    windowHandle = System.Threading.Interlocked.Increment(ref lastWindowHandle),
                    windowProcessId = Process.GetCurrentProcess().Id
                };
            }
        }

        private Reply Answer(ShowTeamWindowRequest request)
        {
            return new ShowTeamWindowReply();
        }

        private Reply Answer(ShowTeamSettingsWindowRequest request)
        {
            return new ShowTeamSettingsWindowReply();
        }

        /// <summary>
        /// The contacts of the connectors asked for (only the own list holds any) that pass the
        /// test, at most maxResults of them.
        /// </summary>
        private Contact[] FindContacts(string[] directoryConnectors, int maxResults, Predicate<Contact> matches)
        {
            if (maxResults < 1)
            {
                throw new ArgumentException("Max. results must be at least 1.");
            }
            List<Contact> found = new List<Contact>();
            bool personal = directoryConnectors == null || directoryConnectors.Length == 0
                || Array.IndexOf(directoryConnectors, PERSONAL_CONNECTOR) >= 0;
            if (personal)
            {
                lock (contactLock)
                {
                    foreach (Contact contact in personalContacts)
                    {
                        if (found.Count < maxResults && matches(contact))
                        {
                            found.Add(contact);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The contact of the own list with that id; an unknown id fails the request. Call with
        /// contactLock held.
        /// </summary>
        private Contact KnownContact(ContactId id)
        {
            foreach (Contact contact in personalContacts)
            {
                if (SameId(contact.id, id))
                {
                    return contact;
                }
            }
            throw new ArgumentException("There is no contact " + (id == null ? null : id.contactId) + ".");
        }

        private static bool SameId(ContactId a, ContactId b)
        {
            return a != null && b != null && a.contactId == b.contactId && a.directoryConnector == b.directoryConnector;
        }

        private static bool NamePartMatches(string value, string wanted)
        {
            return string.IsNullOrEmpty(wanted)
                || (value != null && value.StartsWith(wanted, StringComparison.OrdinalIgnoreCase));
        }

        private static string DigitsOf(string number)
        {
            if (number == null)
            {
                return null;
            }
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in number)
            {
                if (char.IsDigit(c) || (c == '+' && digits.Length == 0))
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        #endregion

        #region Groups

        private Reply Answer(AddGroupRequest request)
        {
            if (request.group == null || string.IsNullOrEmpty(request.group.name))
            {
                throw new ArgumentException("A group needs a name.");
            }
            lock (contactLock)
            {
                request.group.groupId = new ContactId { contactId = "g-" + (++lastContactNumber), directoryConnector = PERSONAL_CONNECTOR };
                contactGroups.Add(request.group);
                return new AddGroupReply { contactId = new ContactId { contactId = request.group.groupId.contactId, directoryConnector = PERSONAL_CONNECTOR } };
            }
        }

        private Reply Answer(ModifyGroupRequest request)
        {
            lock (contactLock)
            {
                int index = contactGroups.IndexOf(KnownGroup(request.group == null ? null : request.group.groupId));
                contactGroups[index] = request.group;
            }
            return new ModifyGroupReply();
        }

        private Reply Answer(DeleteGroupRequest request)
        {
            lock (contactLock)
            {
                contactGroups.Remove(KnownGroup(request.groupId));
            }
            return new DeleteGroupReply();
        }

        private Reply Answer(GetGroupsRequest request)
        {
            lock (contactLock)
            {
                List<ContactGroup> groups = new List<ContactGroup>(contactGroups);
                if (groups.Count > request.maxResults)
                {
                    groups.RemoveRange(request.maxResults, groups.Count - request.maxResults);
                }
                return new GetGroupsReply { groups = groups.ToArray() };
            }
        }

        /// <summary>
        /// The group with its members as full contacts, at most maxResults of them.
        /// </summary>
        private Reply Answer(GetGroupRequest request)
        {
            lock (contactLock)
            {
                ContactGroup group = KnownGroup(request.groupId);
                List<Contact> members = new List<Contact>();
                foreach (ContactId memberId in group.memberIds ?? new ContactId[0])
                {
                    if (members.Count < request.maxResults)
                    {
                        members.Add(KnownContact(memberId));
                    }
                }
                return new GetGroupReply
                {
                    extendedGroup = new ExtendedContactGroup { groupId = group.groupId, name = group.name, description = group.description, memberContacts = members.ToArray() }
                };
            }
        }

        private ContactGroup KnownGroup(ContactId id)
        {
            foreach (ContactGroup group in contactGroups)
            {
                if (SameId(group.groupId, id))
                {
                    return group;
                }
            }
            throw new ArgumentException("There is no group " + (id == null ? null : id.contactId) + ".");
        }

        #endregion
    }
}
