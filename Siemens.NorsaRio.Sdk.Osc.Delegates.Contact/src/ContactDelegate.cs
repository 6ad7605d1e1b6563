using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// Contacts, groups and directory connectors of the desktop client. Each operation comes in a
    /// blocking form (plain and with RequestParams) and a form with a listener plus RequestParams,
    /// which returns at once and reports through ContactCallbackListener.
    /// </summary>
    public interface ContactDelegate
    {
        /// <summary>
        /// Displays the contact list window.
        /// </summary>
        void showContactListWindow();
        void showContactListWindow(RequestParams reqParams);
        void showContactListWindow(ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Finds contacts by phone number. maxResults must be at least 1; a null or empty connector array
        /// searches all available connectors.
        /// </summary>
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByNumber(string number, int maxResults, string[] directoryConnectors);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByNumber(string number, int maxResults, string[] directoryConnectors, RequestParams reqParams);
        void findContactByNumber(string number, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Finds contacts by name. At least one of the three name parts must be given.
        /// </summary>
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByName(string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByName(string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors, RequestParams reqParams);
        void findContactByName(string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Finds contacts by e-mail address.
        /// </summary>
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByEmail(string email, int maxResults, string[] directoryConnectors);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByEmail(string email, int maxResults, string[] directoryConnectors, RequestParams reqParams);
        void findContactByEmail(string email, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Finds contacts by the user id of the communication system.
        /// </summary>
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId, RequestParams reqParams);
        void findContactByUserId(string userId, ContactCallbackListener listener, RequestParams reqParams);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId, int maxResults, string[] directoryConnectors);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId, int maxResults, string[] directoryConnectors, RequestParams reqParams);
        void findContactByUserId(string userId, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Adds a contact and returns the id it got. The contact needs a person with a last name.
        /// </summary>
        ContactId addContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact);
        ContactId addContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, RequestParams reqParams);
        void addContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Adds the system user with the given id as a contact and returns the id it got, or null when
        /// the reply carries none.
        /// </summary>
        ContactId addSystemContact(string systemId);
        ContactId addSystemContact(string systemId, RequestParams reqParams);
        void addSystemContact(string systemId, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Writes a changed contact back, addressed by its contact id.
        /// </summary>
        void modifyContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact);
        void modifyContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, RequestParams reqParams);
        void modifyContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Deletes the contact with the given id.
        /// </summary>
        void deleteContact(ContactId contactId);
        void deleteContact(ContactId contactId, RequestParams reqParams);
        void deleteContact(ContactId contactId, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Reads the contact with the given id again from the given connectors.
        /// </summary>
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact updateContact(ContactId contactId, string[] directoryConnectors);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact updateContact(ContactId contactId, string[] directoryConnectors, RequestParams reqParams);
        void updateContact(ContactId contactId, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Adds a group and returns its id. The group needs a name.
        /// </summary>
        ContactId addGroup(ContactGroup group);
        ContactId addGroup(ContactGroup group, RequestParams reqParams);
        void addGroup(ContactGroup group, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Writes a changed group back.
        /// </summary>
        void modifyGroup(ContactGroup group);
        void modifyGroup(ContactGroup group, RequestParams reqParams);
        void modifyGroup(ContactGroup group, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Deletes the group with the given id.
        /// </summary>
        void deleteGroup(ContactId groupId);
        void deleteGroup(ContactId groupId, RequestParams reqParams);
        void deleteGroup(ContactId groupId, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Returns the contact with the given id.
        /// </summary>
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContact(ContactId contactId);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContact(ContactId contactId, RequestParams reqParams);
        void getContact(ContactId contactId, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Returns the contacts of one connector.
        /// </summary>
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContacts(int maxResults, string directoryConnector);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContacts(int maxResults, string directoryConnector, RequestParams reqParams);
        void getContacts(int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Returns the contacts the desktop client holds in its cache, optionally only the private ones.
        /// </summary>
        void getCachedContacts(bool privateOnly, ContactCallbackListener listener, RequestParams reqParams);
        Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getCachedContacts(bool privateOnly, RequestParams reqParams);
        /// <summary>
        /// Returns the contacts of one connector changed within the time range.
        /// </summary>
        ModifiedElementList getModifiedContacts(long timerange, int maxResults, string directoryConnector);
        ModifiedElementList getModifiedContacts(long timerange, int maxResults, string directoryConnector, RequestParams reqParams);
        void getModifiedContacts(long timerange, int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Returns the list of groups.
        /// </summary>
        ContactGroup[] getGroups(int maxResults);
        ContactGroup[] getGroups(int maxResults, RequestParams reqParams);
        void getGroups(int maxResults, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Returns the group with the given id, with its members as full contacts.
        /// </summary>
        ExtendedContactGroup getGroup(ContactId groupId, int maxResults);
        ExtendedContactGroup getGroup(ContactId groupId, int maxResults, RequestParams reqParams);
        void getGroup(ContactId groupId, int maxResults, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Returns the groups of one connector changed within the time range.
        /// </summary>
        ModifiedElementList getModifiedGroups(long timerange, int maxResults, string directoryConnector);
        ModifiedElementList getModifiedGroups(long timerange, int maxResults, string directoryConnector, RequestParams reqParams);
        void getModifiedGroups(long timerange, int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Returns all connectors of the given type.
        /// </summary>
        Connector[] getConnectors(Connector.ConnectorType type);
        Connector[] getConnectors(Connector.ConnectorType type, RequestParams reqParams);
        void getConnectors(Connector.ConnectorType type, ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Displays the team window with the team states of the team members.
        /// </summary>
        void showTeamWindow();
        void showTeamWindow(RequestParams reqParams);
        void showTeamWindow(ContactCallbackListener listener, RequestParams reqParams);
        /// <summary>
        /// Displays the team settings window.
        /// </summary>
        void showTeamSettingsWindow();
        void showTeamSettingsWindow(RequestParams reqParams);
        void showTeamSettingsWindow(ContactCallbackListener listener, RequestParams reqParams);
    }
}
