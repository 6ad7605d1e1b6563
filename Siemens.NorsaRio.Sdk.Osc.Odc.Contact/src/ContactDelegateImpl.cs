using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Odc.Contact.CallbackHandler;
using System;
using Connector = Siemens.NorsaRio.Sdk.Osc.Delegates.Contact.Connector;
using ConnectorType = Siemens.OptiClient.RemoteControlObjects.ConnectorType;
using ContactId = Siemens.NorsaRio.Sdk.Osc.Delegates.Common.ContactId;
using ContactGroup = Siemens.NorsaRio.Sdk.Osc.Delegates.Contact.ContactGroup;
using ExtendedContactGroup = Siemens.NorsaRio.Sdk.Osc.Delegates.Contact.ExtendedContactGroup;
using ModifiedElementList = Siemens.NorsaRio.Sdk.Osc.Delegates.Contact.ModifiedElementList;


namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    /// <summary>
    /// This implements the public contact API on top of request and reply messages. Each operation
    /// has a blocking form, a callback form and a private helper that validates the arguments and
    /// sends the request.
    /// </summary>
    public sealed class ContactDelegateImpl : AbstractDelegate, ContactDelegate, Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
    {
        /// <summary>
        /// A single logger instance is shared by every instance of this class.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Displays the contact list window.
        /// </summary>
        public void showContactListWindow()
        {
            // The window methods with no arguments pass a fresh RequestParams, whereas the other
            // parameterless overloads pass null through to sendRequest.
            showContactListWindow(new RequestParams());
        }

        /// <summary>
        /// Displays the contact list window.
        /// </summary>
        public void showContactListWindow(RequestParams reqParams)
        {
            // A null listener makes the request go out without a callback handler. awaitReply then
            // blocks until the reply arrives. The result is unused, but the cast still throws if a
            // reply of another type comes back.
            var response = (ShowContactListWindowReply)showContactListWindowAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        /// Display the contact list window.
        /// </summary>
        public void showContactListWindow(ContactCallbackListener listener, RequestParams reqParams)
        {
            // The returned handle is discarded. The outcome reaches the caller only through the
            // listener.
            showContactListWindowAsync(listener, reqParams);
        }

        private RequestHandle showContactListWindowAsync(ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new ShowContactListWindowRequest();

            RequestHandle result;
            // With a listener the reply is routed to a per-request handler that wraps it. Without
            // one the caller must await the returned handle itself. Every async helper in this
            // class follows this pattern.
            if (listener != null)
                result = sendRequest(request, new ShowContactListWindow(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Finds contacts based on the specified phone number. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="number">The phone number.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByNumber(string number, int maxResults, string[] directoryConnectors)
        {
            return findContactByNumber(number, maxResults, directoryConnectors, null);
        }

        /// <summary>
        /// Finds contacts based on the specified phone number. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="number">The phone number.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByNumber(string number, int maxResults, string[] directoryConnectors, RequestParams reqParams)
        {
            // The listener is passed as null so that no callback handler competes with awaitReply
            // for the reply.
            var response = (FindContactByNumberReply)findContactByNumberAsync(number, maxResults, directoryConnectors, null, reqParams).awaitReply();
            // The wire contacts are converted to public API objects by the shared mapper
            // singleton.
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        /// <summary>
        /// Finds contacts based on the specified phone number. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="number">The phone number.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public void findContactByNumber(string number, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            findContactByNumberAsync(number, maxResults, directoryConnectors, listener, reqParams);
        }

        private RequestHandle findContactByNumberAsync(string number, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            // Null and empty are reported apart: ArgumentNullException for null and
            // ArgumentException for an empty string. All of this runs before the request is sent.
            if (string.IsNullOrEmpty(number))
            {
                if (number == null)
                    throw new ArgumentNullException("Phone Number must not be null.");
                else
                    throw new ArgumentException("Phone Number must not be empty.");
            }

            // A null array is allowed and sent as null. Only its elements are checked, and the
            // first null or empty element throws with its index.
            if (directoryConnectors != null)
            {
                for (var index = 0; index < directoryConnectors.Length; index++)
                {
                    if (string.IsNullOrEmpty(directoryConnectors[index]))
                    {
                        if (directoryConnectors[index] == null)
                            throw new ArgumentNullException("Directory Connector Name[" + index + "] must not be null.");
                        else
                            throw new ArgumentException("Directory Connector Name[" + index + "] must not be empty.");
                    }
                }
            }

            // Values below 1 are rejected. The documented upper bound of 100 is not checked here.
            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            // The fields are assigned only after all checks pass, so no request object with
            // invalid data is ever sent.
            var request = new FindContactByNumberRequest();
            request.directoryConnectors = directoryConnectors;
            request.number = number;
            request.maxResults = maxResults;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new FindContactByNumber(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Finds contacts based on the specified name. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="givenName">The first name. Can be null.</param>
        /// <param name="middleName">The middle name. Can be null.</param>
        /// <param name="lastName">The last name. Can be null.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByName(string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors)
        {
            return findContactByName(givenName, middleName, lastName, maxResults, directoryConnectors, null);
        }

        /// <summary>
        /// Finds contacts based on the specified name. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="givenName">The first name. Can be null.</param>
        /// <param name="middleName">The middle name. Can be null.</param>
        /// <param name="lastName">The last name. Can be null.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByName(string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors, RequestParams reqParams)
        {
            var response = (FindContactByNameReply)findContactByNameAsync(givenName, middleName, lastName, maxResults, directoryConnectors, null, reqParams).awaitReply();
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        /// <summary>
        /// Finds contacts based on the specified name. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="givenName">The first name. Can be null.</param>
        /// <param name="middleName">The middle name. Can be null.</param>
        /// <param name="lastName">The last name. Can be null.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public void findContactByName(string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            findContactByNameAsync(givenName, middleName, lastName, maxResults, directoryConnectors, listener, reqParams);
        }

        private RequestHandle findContactByNameAsync(string givenName, string middleName, string lastName, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            // The request object is created before validation. Nothing is sent until every check
            // below has passed, so a throwing check leaves no request in flight.
            var request = new FindContactByNameRequest();

            if (directoryConnectors != null)
            {
                for (var index = 0; index < directoryConnectors.Length; index++)
                {
                    if (string.IsNullOrEmpty(directoryConnectors[index]))
                    {
                        if (directoryConnectors[index] == null)
                            throw new ArgumentNullException("Directory Connector Name[" + index + "] must not be null.");
                        else
                            throw new ArgumentException("Directory Connector Name[" + index + "] must not be empty.");
                    }
                }
            }

            // Only the case where all three parts are null is rejected. Any single non-null part,
            // even an empty string, passes. maxResults is copied as given and is not range-checked
            // in this method.
            if ((givenName == null) && (middleName == null) && (lastName == null))
                throw new ArgumentNullException("Given Name, Middle Name and LastName must not be null.");

            request.directoryConnectors = directoryConnectors;
            request.givenName = givenName;
            request.middleName = middleName;
            request.lastName = lastName;
            request.maxResults = maxResults;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new FindContactByName(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Finds contacts based on the specified email address. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="email">The email address.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByEmail(string email, int maxResults, string[] directoryConnectors)
        {
            return findContactByEmail(email, maxResults, directoryConnectors, null);
        }

        /// <summary>
        /// Finds contacts based on the specified email address. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="email">The email address.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByEmail(string email, int maxResults, string[] directoryConnectors, RequestParams reqParams)
        {
            var response = (FindContactByEmailReply)findContactByEmailAsync(email, maxResults, directoryConnectors, null, reqParams).awaitReply();
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        /// <summary>
        /// Finds contacts based on the specified email address. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="email">The email address.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public void findContactByEmail(string email, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            findContactByEmailAsync(email, maxResults, directoryConnectors, listener, reqParams);
        }

        private RequestHandle findContactByEmailAsync(string email, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            // An empty or null address is rejected first, before maxResults and the connector
            // names.
            if (string.IsNullOrEmpty(email))
            {
                if (email == null)
                    throw new ArgumentNullException("Email Address must not be null.");
                else
                    throw new ArgumentException("Email Address must not be empty.");
            }

            // This applies the same lower bound as the other searches, with no upper bound.
            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            if (directoryConnectors != null)
            {
                for (var index = 0; index < directoryConnectors.Length; index++)
                {
                    if (string.IsNullOrEmpty(directoryConnectors[index]))
                    {
                        if (directoryConnectors[index] == null)
                            throw new ArgumentNullException("Directory Connector Name[" + index + "] must not be null.");
                        else
                            throw new ArgumentException("Directory Connector Name[" + index + "] must not be empty.");
                    }
                }
            }

            // The connector array is passed through unchanged, including null.
            var request = new FindContactByEmailRequest();
            request.email = email;
            request.maxResults = maxResults;
            request.directoryConnectors = directoryConnectors;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new FindContactByEmail(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Returns the result contacts.
        /// </summary>
        /// <param name="userId">The id of the user related to a contact.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId)
        {
            return findContactByUserId(userId, null);
        }

        /// <summary>
        /// Returns the result contacts.
        /// </summary>
        /// <param name="userId">The id of the user related to a contact.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId, RequestParams reqParams)
        {
            // This overload uses the helper that fixes maxResults and sends an empty connector
            // array.
            var response = (FindContactByUserIdReply)findContactByUserIdAsync(userId, null, reqParams).awaitReply();
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        /// <summary>
        /// Method which handles an asynchronous search.
        /// </summary>
        /// <param name="userId">The id of the user related to a contact.</param>
        public void findContactByUserId(string userId, ContactCallbackListener listener, RequestParams reqParams)
        {
            findContactByUserIdAsync(userId, listener, reqParams);
        }

        private RequestHandle findContactByUserIdAsync(string userId, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(userId))
            {
                if (userId == null)
                    throw new ArgumentNullException("UserId must not be null.");
                else
                    throw new ArgumentException("UserId must not be empty.");
            }

            // Additionally the oscUserId has to contain '@'
            if (!userId.Contains("@"))
                throw new ArgumentException("UserId must contain '@'.");

            var request = new FindContactByUserIdRequest();
            request.userId = userId;
            // This overload takes no maxResults, so -1 is sent unchanged. It skips the "not less
            // than 1" check that the other findContactByUserIdAsync overload applies. Validation
            // added here must not reject this value.
            request.maxResults = -1;
            // An empty array is sent rather than null. Both forms are described as searching all
            // connectors.
            request.directoryConnectors = new string[0];

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new FindContactByUserId(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Finds contacts based on the specified user id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="userId">The id of the user related to a contact.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId, int maxResults, string[] directoryConnectors)
        {
            return findContactByUserId(userId, maxResults, directoryConnectors, null);
        }

        /// <summary>
        /// Finds contacts based on the specified user id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="userId">The id of the user related to a contact.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] findContactByUserId(string userId, int maxResults, string[] directoryConnectors, RequestParams reqParams)
        {
            // This overload routes to the helper that validates maxResults and the connector
            // names.
            var response = (FindContactByUserIdReply)findContactByUserIdAsync(userId, maxResults, directoryConnectors, null, reqParams).awaitReply();
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        /// <summary>
        /// Finds contacts based on the specified user id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="userId">The id of the user related to a contact.</param>
        /// <param name="maxResults">The maximum number of search results. Possible values are 1-100.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is null or empty all available connectors will be searched.</param>
        public void findContactByUserId(string userId, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            findContactByUserIdAsync(userId, maxResults, directoryConnectors, listener, reqParams);
        }

        private RequestHandle findContactByUserIdAsync(string userId, int maxResults, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(userId))
            {
                if (userId == null)
                    throw new ArgumentNullException("UserId must not be null.");
                else
                    throw new ArgumentException("UserId must not be empty.");
            }

            if (directoryConnectors != null)
            {
                for (var i = 0; i < directoryConnectors.Length; i++)
                {
                    if (string.IsNullOrEmpty(directoryConnectors[i]))
                    {
                        if (directoryConnectors[i] == null)
                            throw new ArgumentNullException("Directory Connector Name[" + i + "] must not be null.");
                        else
                            throw new ArgumentException("Directory Connector Name[" + i + "] must not be empty.");
                    }
                }
            }

            // Additionally the oscUserId has to contain '@'
            if (!userId.Contains("@"))
                throw new ArgumentException("UserId must contain '@'.");

            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            var request = new FindContactByUserIdRequest();
            request.userId = userId;
            request.maxResults = maxResults;
            request.directoryConnectors = directoryConnectors;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new FindContactByUserId(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Adds a contact to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contact">The contact to add.</param>
        public ContactId addContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact)
        {
            return addContact(contact, null);
        }

        /// <summary>
        /// Adds a contact to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contact">The contact to add.</param>
        public ContactId addContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, RequestParams reqParams)
        {
            var response = (AddContactReply)addContactAsync(contact, null, reqParams).awaitReply();
            // The id and connector name are copied from the reply without null checks, unlike
            // addSystemContact.
            return new ContactId(response.contactId.contactId, response.contactId.directoryConnector);
        }

        /// <summary>
        /// Adds a contact to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contact">The contact to add.</param>
        public void addContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, ContactCallbackListener listener, RequestParams reqParams)
        {
            addContactAsync(contact, listener, reqParams);
        }

        private RequestHandle addContactAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (contact == null)
                throw new ArgumentNullException("Contact must not be null.");

            if (contact.getPerson() == null)
                throw new ArgumentNullException("Person must not be null.");

            // A last name is the one person field required before mapping. Null and empty are told
            // apart by exception type.
            if (string.IsNullOrEmpty(contact.getPerson().getLastName()))
            {
                if (contact.getPerson().getLastName() == null)
                    throw new ArgumentNullException("Lastname must not be null.");
                else
                    throw new ArgumentException("Lastname must not be empty.");
            }

            // Mapping happens only after validation, so the mapper never receives a contact
            // without a person or a last name.
            var internalContact = ContactMapper.getInstance().mapToODCObject(contact);

            var request = new AddContactRequest();
            request.contact = internalContact;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new AddContact(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Adds a contact to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="systemId">The id of the user related to a contact.</param>
        public ContactId addSystemContact(string systemId)
        {
            return addSystemContact(systemId, null);
        }

        /// <summary>
        /// Adds a contact to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="systemId">The id of the user related to a contact.</param>
        public ContactId addSystemContact(string systemId, RequestParams reqParams)
        {
            var response = (AddContactReply)addSystemContactAsync(systemId, null, reqParams).awaitReply();

            // On the blocking path every missing piece of the reply is logged and turned into a
            // null return rather than an exception. Callers must check the returned ContactId for
            // null. addContact dereferences the same fields without these checks.
            if (response == null)
            {
                log.error("reply is null");
                return null;
            }

            if (response.contactId == null)
            {
                log.error("reply.contactId is null");
                return null;
            }

            if (response.contactId.contactId == null)
            {
                log.error("reply.contactId.contactId is null");
                return null;
            }

            if (response.contactId.directoryConnector == null)
            {
                log.error("reply.contactId.directoryConnector is null");
                return null;
            }

            return new ContactId(response.contactId.contactId, response.contactId.directoryConnector);
        }

        /// <summary>
        /// Adds a contact to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="systemId">The id of the user related to a contact.</param>
        public void addSystemContact(string systemId, ContactCallbackListener listener, RequestParams reqParams)
        {
            addSystemContactAsync(systemId, listener, reqParams);
        }

        private RequestHandle addSystemContactAsync(string systemId, ContactCallbackListener listener, RequestParams reqParams)
        {
            // Null and empty both raise ArgumentNullException here, unlike the other validators,
            // which raise ArgumentException for empty input.
            if (string.IsNullOrEmpty(systemId))
                throw new ArgumentNullException("systemId must not be null nor empty.");

            var request = new AddContactRequest();

            // Only the user id of the contact is filled in. Every other field of the contact is
            // left at its default and goes out that way.
            var internalContact = new Siemens.OptiClient.RemoteControlObjects.Contact();
            // systemId is sent as the contact's user id. Unlike findContactByUserId, no '@' check
            // is applied here.
            internalContact.oscUserIdOfContact = systemId;
            request.contact = internalContact;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new AddContact(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Modifies a contact. If the callback is not null the modify is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contact">The contact to modify.</param>
        public void modifyContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact)
        {
            modifyContact(contact, null);
        }

        /// <summary>
        /// Modifies a contact. If the callback is not null the modify is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contact">The contact to modify.</param>
        public void modifyContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, RequestParams reqParams)
        {
            var response = (ModifyContactReply)modifyContactAsync(contact, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Modifies a contact. If the callback is not null the modify is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contact">The contact to modify.</param>
        public void modifyContact(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, ContactCallbackListener listener, RequestParams reqParams)
        {
            modifyContactAsync(contact, listener, reqParams);
        }

        private RequestHandle modifyContactAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact contact, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (contact == null)
                throw new ArgumentNullException("Contact must not be null.");

            // An existing contact is addressed by id plus connector name. Both must be non-empty
            // before the contact is mapped and sent.
            if (contact.getContactId() == null)
                throw new ArgumentNullException("ContactId must not be null.");

            if (string.IsNullOrEmpty(contact.getContactId().getId()))
            {
                if (contact.getContactId().getId() == null)
                    throw new ArgumentNullException("Id must not be null.");
                else
                    throw new ArgumentException("Id must not be empty.");
            }

            if (string.IsNullOrEmpty(contact.getContactId().getDirectoryConnector()))
            {
                if (contact.getContactId().getDirectoryConnector() == null)
                    throw new ArgumentNullException("Connector Name must not be null.");
                else
                    throw new ArgumentException("Connector Name must not be empty.");
            }

            // Modification also requires a person with a last name, which is the same rule
            // addContact applies.
            if (contact.getPerson() == null)
                throw new ArgumentNullException("Person must not be null.");

            if (string.IsNullOrEmpty(contact.getPerson().getLastName()))
            {
                if (contact.getPerson().getLastName() == null)
                    throw new ArgumentNullException("Lastname must not be null.");
                else
                    throw new ArgumentException("Lastname must not be empty.");
            }

            // The whole contact is mapped and sent, not just the changed fields.
            var internalContact = ContactMapper.getInstance().mapToODCObject(contact);

            var request = new ModifyContactRequest();
            request.contact = internalContact;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new ModifyContact(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Deletes a contact from the database. If the callback is not null the deletion is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The id of the contact.</param>
        public void deleteContact(ContactId contactId)
        {
            deleteContact(contactId, null);
        }

        /// <summary>
        /// Deletes a contact from the database. If the callback is not null the deletion is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The id of the contact.</param>
        public void deleteContact(ContactId contactId, RequestParams reqParams)
        {
            var response = (DeleteContactReply)deleteContactAsync(contactId, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Deletes a contact from the database. If the callback is not null the deletion is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The id of the contact.</param>
        /// <param name="listener">The callback object which handles asynchronous calls.</param>
        public void deleteContact(ContactId contactId, ContactCallbackListener listener, RequestParams reqParams)
        {
            deleteContactAsync(contactId, listener, reqParams);
        }

        private RequestHandle deleteContactAsync(ContactId contactId, ContactCallbackListener listener, RequestParams reqParams)
        {
            // The id and the connector name together identify the contact, so each is checked for
            // null and empty separately.
            if (contactId == null)
                throw new ArgumentNullException("ContactId must not be null.");

            if (string.IsNullOrEmpty(contactId.getId()))
            {
                if (contactId.getId() == null)
                    throw new ArgumentNullException("Id must not be null.");
                else
                    throw new ArgumentException("Id must not be empty.");
            }

            if (string.IsNullOrEmpty(contactId.getDirectoryConnector()))
            {
                if (contactId.getDirectoryConnector() == null)
                    throw new ArgumentNullException("Connector Name must not be null.");
                else
                    throw new ArgumentException("Connector Name must not be empty.");
            }

            var request = new DeleteContactRequest();
            // The public ContactId is converted by the shared mapper. getContactAsync and
            // getGroupAsync build the wire id field by field instead.
            request.contactId = ContactIdMapper.getInstance().mapToODCObject(contactId);

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new DeleteContact(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Updates a contact with the newest data. If the callback is not null the update is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The ID of the contact to be updated.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact updateContact(ContactId contactId, string[] directoryConnectors)
        {
            return updateContact(contactId, directoryConnectors, null);
        }

        /// <summary>
        /// Updates a contact with the newest data. If the callback is not null the update is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The ID of the contact to be updated.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is empty all available connectors will be searched.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact updateContact(ContactId contactId, string[] directoryConnectors, RequestParams reqParams)
        {
            var response = (UpdateContactReply)updateContactAsync(contactId, directoryConnectors, null, reqParams).awaitReply();
            // This returns the single refreshed contact, not an array.
            return ContactMapper.getInstance().mapToAPIObject(response.contact);
        }

        /// <summary>
        /// Updates a contact with the newest data. If the callback is not null the update is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The ID of the contact to be updated.</param>
        /// <param name="directoryConnectors">An array of connector names indicating the connectors to search in. If the array is empty all available connectors will be searched.</param>
        public void updateContact(ContactId contactId, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            updateContactAsync(contactId, directoryConnectors, listener, reqParams);
        }

        private RequestHandle updateContactAsync(ContactId contactId, string[] directoryConnectors, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (contactId == null)
                throw new ArgumentNullException("ContactId must not be null.");

            if (string.IsNullOrEmpty(contactId.getId()))
            {
                if (contactId.getId() == null)
                    throw new ArgumentNullException("Id must not be null.");
                else
                    throw new ArgumentException("Id must not be empty.");
            }

            if (string.IsNullOrEmpty(contactId.getDirectoryConnector()))
            {
                if (contactId.getDirectoryConnector() == null)
                    throw new ArgumentNullException("Connector Name must not be null.");
                else
                    throw new ArgumentException("Connector Name must not be empty.");
            }

            // Unlike the find methods, updateContact rejects a null array. An empty array passes
            // and is sent as is.
            if (directoryConnectors == null)
                throw new ArgumentNullException("Directory Connectors array must not be null.");

            // The array is known to be non-null at this point. The loop rejects any null or empty
            // element and reports its index.
            if (directoryConnectors != null)
            {
                for (var index = 0; index < directoryConnectors.Length; index++)
                {
                    if (string.IsNullOrEmpty(directoryConnectors[index]))
                    {
                        if (directoryConnectors[index] == null)
                            throw new ArgumentNullException("Directory Connector Name[" + index + "] must not be null.");
                        else
                            throw new ArgumentException("Directory Connector Name[" + index + "] must not be empty.");
                    }
                }
            }

            var request = new UpdateContactRequest();
            request.directoryConnectors = directoryConnectors;
            request.contactId = ContactIdMapper.getInstance().mapToODCObject(contactId);

            // Exactly one contact id is being refreshed, so the result count is fixed at 1 and
            // callers cannot choose it.
            request.maxResults = 1;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new UpdateContact(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Adds a group to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="group">The group to add.</param>
        public ContactId addGroup(ContactGroup group)
        {
            return addGroup(group, null);
        }

        /// <summary>
        /// Adds a group to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="group">The group to add.</param>
        public ContactId addGroup(ContactGroup group, RequestParams reqParams)
        {
            var response = (AddGroupReply)addGroupAsync(group, null, reqParams).awaitReply();
            // The group id comes back in a ContactId and is converted by ContactIdMapper.
            return ContactIdMapper.getInstance().mapToAPIObject(response.contactId);
        }

        /// <summary>
        /// Adds a group to the database. If the callback is not null the add is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="group">The group to add.</param>
        public void addGroup(ContactGroup group, ContactCallbackListener listener, RequestParams reqParams)
        {
            addGroupAsync(group, listener, reqParams);
        }

        private RequestHandle addGroupAsync(ContactGroup group, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (group == null)
                throw new ArgumentNullException("Group must not be null.");

            // A group needs a non-empty name when added. modifyGroupAsync checks only that the
            // group itself is non-null.
            if (string.IsNullOrEmpty(group.getName()))
            {
                if (group.getName() == null)
                    throw new ArgumentNullException("Group Name must not be null.");
                else
                    throw new ArgumentException("Group Name must not be empty.");
            }

            var request = new AddGroupRequest();
            request.group = ContactGroupMapper.getInstance().mapToODCObject(group);

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new AddGroup(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Modifies a group. If the callback is not null the modify is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="group">The group to modify.</param>
        public void modifyGroup(ContactGroup group)
        {
            modifyGroup(group, null);
        }

        /// <summary>
        /// Modifies a group. If the callback is not null the modify is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="group">The group to modify.</param>
        public void modifyGroup(ContactGroup group, RequestParams reqParams)
        {
            var response = (ModifyGroupReply)modifyGroupAsync(group, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Modifies a group. If the callback is not null the modify is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="group">The group to modify.</param>
        public void modifyGroup(ContactGroup group, ContactCallbackListener listener, RequestParams reqParams)
        {
            modifyGroupAsync(group, listener, reqParams);
        }

        private RequestHandle modifyGroupAsync(ContactGroup group, ContactCallbackListener listener, RequestParams reqParams)
        {
            // Only a null group is rejected here. Its id and name go to the mapper unchecked.
            if (group == null)
                throw new ArgumentNullException("Group must not be null.");

            var request = new ModifyGroupRequest();
            request.group = ContactGroupMapper.getInstance().mapToODCObject(group);

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new ModifyGroup(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Deletes a group from the database. If the callback is not null the deletion is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="groupId">The id of the group.</param>
        public void deleteGroup(ContactId groupId)
        {
            deleteGroup(groupId, null);
        }

        /// <summary>
        /// Deletes a group from the database. If the callback is not null the deletion is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="groupId">The id of the group.</param>
        public void deleteGroup(ContactId groupId, RequestParams reqParams)
        {
            var response = (DeleteGroupReply)deleteGroupAsync(groupId, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Deletes a group from the database. If the callback is not null the deletion is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="groupId">The id of the group.</param>
        public void deleteGroup(ContactId groupId, ContactCallbackListener listener, RequestParams reqParams)
        {
            deleteGroupAsync(groupId, listener, reqParams);
        }

        private RequestHandle deleteGroupAsync(ContactId groupId, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (groupId == null)
                throw new ArgumentNullException("GroupId must not be null.");

            // A group id has the same two parts as a contact id: the id and the connector name,
            // both required.
            if (string.IsNullOrEmpty(groupId.getId()))
            {
                if (groupId.getId() == null)
                    throw new ArgumentNullException("Id must not be null.");
                else
                    throw new ArgumentException("Id must not be empty.");
            }

            if (string.IsNullOrEmpty(groupId.getDirectoryConnector()))
            {
                if (groupId.getDirectoryConnector() == null)
                    throw new ArgumentNullException("Connector must not be null.");
                else
                    throw new ArgumentException("Connector must not be empty.");
            }

            var request = new DeleteGroupRequest();
            request.groupId = ContactIdMapper.getInstance().mapToODCObject(groupId);

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new DeleteGroup(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Searches a contact by using the contact's id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The id of the contact to find.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContact(ContactId contactId)
        {
            return getContact(contactId, null);
        }

        /// <summary>
        /// Searches a contact by using the contact's id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The id of the contact to find.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContact(ContactId contactId, RequestParams reqParams)
        {
            var response = (GetContactReply)getContactAsync(contactId, null, reqParams).awaitReply();
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        /// <summary>
        /// Searches a contact by using the contact's id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="contactId">The id of the contact to find.</param>
        public void getContact(ContactId contactId, ContactCallbackListener listener, RequestParams reqParams)
        {
            getContactAsync(contactId, listener, reqParams);
        }

        private RequestHandle getContactAsync(ContactId contactId, ContactCallbackListener listener, RequestParams reqParams)
        {
            if (contactId == null)
                throw new ArgumentNullException("ConatctId must not be null.");

            if (string.IsNullOrEmpty(contactId.getId()))
            {
                if (contactId.getId() == null)
                    throw new ArgumentNullException("Id must not be null.");
                else
                    throw new ArgumentException("Id must not be empty.");
            }

            if (string.IsNullOrEmpty(contactId.getDirectoryConnector()))
            {
                if (contactId.getDirectoryConnector() == null)
                    throw new ArgumentNullException("Connector Name must not be null.");
                else
                    throw new ArgumentException("Connector Name must not be empty.");
            }

            var request = new GetContactRequest();
            // The wire id is built by hand from the two validated parts instead of through
            // ContactIdMapper.
            request.contactId = new Siemens.OptiClient.RemoteControlObjects.ContactId();
            request.contactId.contactId = contactId.getId();
            request.contactId.directoryConnector = contactId.getDirectoryConnector();

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetContact(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Returns the list of contacts from the connector given. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        /// <param name="directoryConnector">The name of the connector.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContacts(int maxResults, string directoryConnector)
        {
            return getContacts(maxResults, directoryConnector, null);
        }

        /// <summary>
        /// Returns the list of contacts from the connector given. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        /// <param name="directoryConnector">The name of the connector.</param>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getContacts(int maxResults, string directoryConnector, RequestParams reqParams)
        {
            // getContacts sends a FindContactByNameRequest, so its reply comes back as a
            // FindContactByNameReply and is cast to that type here. If getContactsAsync is
            // switched to another request type, this cast has to change with it, or it throws
            // InvalidCastException.
            var response = (FindContactByNameReply)getContactsAsync(maxResults, directoryConnector, null, reqParams).awaitReply();
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        /// <summary>
        /// Returns the list of contacts from the connector given. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        /// <param name="directoryConnector">The name of the connector.</param>
        public void getContacts(int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams)
        {
            getContactsAsync(maxResults, directoryConnector, listener, reqParams);
        }

        private RequestHandle getContactsAsync(int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new FindContactByNameRequest();

            // This method takes a single connector name, not an array. It must be non-empty and is
            // wrapped into a one-element array.
            if (string.IsNullOrEmpty(directoryConnector))
            {
                if (directoryConnector == null)
                    throw new ArgumentNullException("Directory Connector Name must not be null.");
                else
                    throw new ArgumentException("Directory Connector Name must not be empty.");
            }

            // At least one result must be requested. No upper bound is enforced in this method.
            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            // The single connector name becomes a one-element array, because the request carries
            // an array.
            request.directoryConnectors = new[] { directoryConnector };
            // The three name fields are set to empty strings rather than left null. This request
            // is built here directly and never passes through findContactByNameAsync, so that
            // method's all-null check is not applied. Only the single connector and maxResults
            // limit this request.
            request.givenName = "";
            request.middleName = "";
            request.lastName = "";
            request.maxResults = maxResults;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetContacts(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// This is the callback form. It returns at once, and results arrive through the listener's
        /// GetContacts path.
        /// </summary>
        public void getCachedContacts(bool privateOnly, ContactCallbackListener listener, RequestParams reqParams)
        {
            getCachedContactsAsync(privateOnly, listener, reqParams);
        }

        /// <summary>
        /// This is the blocking form. It waits for a GetCachedContactListReply.
        /// </summary>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getCachedContacts(bool privateOnly, RequestParams reqParams)
        {
            var response = (GetCachedContactListReply)getCachedContactsAsync(privateOnly, null, reqParams).awaitReply();
            // Cached contacts come back in the same contact array form as the searches.
            return ContactMapper.getInstance().mapToAPIObject(response.contacts);
        }

        private RequestHandle getCachedContactsAsync(bool privateOnly, ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new GetCachedContactListRequest();
            // The flag is passed through unchanged. No other argument is validated in this method.
            request.onlyPrivateContacts = privateOnly;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetContacts(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Returns the list of modified contacts from the connector given. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="timerange">The timerange in milliseconds. All the contacts modified after the now-timerange timestamp are returned. If the timerange is 0 all the contacts are returned.</param>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        /// <param name="directoryConnector">The name of the connector.</param>
        public ModifiedElementList getModifiedContacts(long timerange, int maxResults, string directoryConnector)
        {
            return getModifiedContacts(timerange, maxResults, directoryConnector, null);
        }

        /// <summary>
        /// Returns the list of modified contacts from the connector given. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="timerange">The timerange in milliseconds. All the contacts modified after the now-timerange timestamp are returned. If the timerange is 0 all the contacts are returned.</param>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        /// <param name="directoryConnector">The name of the connector.</param>
        public ModifiedElementList getModifiedContacts(long timerange, int maxResults, string directoryConnector, RequestParams reqParams)
        {
            var response = (GetModifiedContactsReply)getModifiedContactsAsync(timerange, maxResults, directoryConnector, null, reqParams).awaitReply();
            // The modified-element list is converted by its own mapper, not by ContactMapper.
            return ModifiedElementListMapper.getInstance().mapToAPIObject(response.modifiedElementList);
        }

        /// <summary>
        /// Returns the list of modified contacts from the connector given. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="timerange">The timerange in milliseconds. All the contacts modified after the now-timerange timestamp are returned. If the timerange is 0 all the contacts are returned.</param>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        /// <param name="directoryConnector">The name of the connector.</param>
        public void getModifiedContacts(long timerange, int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams)
        {
            getModifiedContactsAsync(timerange, maxResults, directoryConnector, listener, reqParams);
        }

        private RequestHandle getModifiedContactsAsync(long timerange, int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new GetModifiedContactsRequest();

            // The modified-contacts query runs against exactly one connector, which must be named.
            if (string.IsNullOrEmpty(directoryConnector))
            {
                if (directoryConnector == null)
                    throw new ArgumentNullException("Directory Connector Name must not be null.");
                else
                    throw new ArgumentException("Directory Connector Name must not be empty.");
            }

            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            request.directoryConnectors = new[] { directoryConnector };
            request.maxResults = maxResults;
            // timerange is copied unchecked. Per the summary, 0 asks for all contacts and any
            // other value is a window in milliseconds counted back from now.
            request.timerange = timerange;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetModifiedContacts(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Returns the list of groups. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        public ContactGroup[] getGroups(int maxResults)
        {
            return getGroups(maxResults, null);
        }

        /// <summary>
        /// Returns the list of groups. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        public ContactGroup[] getGroups(int maxResults, RequestParams reqParams)
        {
            var response = (GetGroupsReply)getGroupsAsync(maxResults, null, reqParams).awaitReply();
            // Groups are mapped as a plain array. getGroup returns the extended form instead.
            return ContactGroupMapper.getInstance().mapToAPIObject(response.groups);
        }

        /// <summary>
        /// Returns the list of groups. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        public void getGroups(int maxResults, ContactCallbackListener listener, RequestParams reqParams)
        {
            getGroupsAsync(maxResults, listener, reqParams);
        }

        private RequestHandle getGroupsAsync(int maxResults, ContactCallbackListener listener, RequestParams reqParams)
        {
            // getGroups has no connector argument. Only the result count is validated.
            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            var request = new GetGroupsRequest();
            request.maxResults = maxResults;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetGroups(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Returns the group with the given id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="groupId">Id object consists of the group id and the name of the connector</param>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        public ExtendedContactGroup getGroup(ContactId groupId, int maxResults)
        {
            return getGroup(groupId, maxResults, null);
        }

        /// <summary>
        /// Returns the group with the given id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="groupId">Id object consists of the group id and the name of the connector</param>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        public ExtendedContactGroup getGroup(ContactId groupId, int maxResults, RequestParams reqParams)
        {
            var response = (GetGroupReply)getGroupAsync(groupId, maxResults, null, reqParams).awaitReply();
            // A single group is returned in extended form through a separate mapper.
            return ExtendedContactGroupMapper.getInstance().mapToAPIObject(response.extendedGroup);
        }

        /// <summary>
        /// Returns the group with the given id. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="groupId">Id object consists of the group id and the name of the connector</param>
        /// <param name="maxResults">The maximum number of results to receive.</param>
        public void getGroup(ContactId groupId, int maxResults, ContactCallbackListener listener, RequestParams reqParams)
        {
            getGroupAsync(groupId, maxResults, listener, reqParams);
        }

        private RequestHandle getGroupAsync(ContactId groupId, int maxResults, ContactCallbackListener listener, RequestParams reqParams)
        {
            // The result count is checked before the group id, so a bad count is reported even
            // when the id is also bad.
            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            if (groupId == null)
                throw new ArgumentNullException("GroupId must not be null.");

            if (string.IsNullOrEmpty(groupId.getId()))
            {
                if (groupId.getId() == null)
                    throw new ArgumentNullException("Id must not be null.");
                else
                    throw new ArgumentException("Id must not be empty.");
            }

            if (string.IsNullOrEmpty(groupId.getDirectoryConnector()))
            {
                if (groupId.getDirectoryConnector() == null)
                    throw new ArgumentNullException("Connector Name must not be null.");
                else
                    throw new ArgumentException("Connector Name must not be empty.");
            }

            var request = new GetGroupRequest();
            // The group id is copied field by field into a new wire ContactId.
            request.groupId = new Siemens.OptiClient.RemoteControlObjects.ContactId();
            request.groupId.contactId = groupId.getId();
            request.groupId.directoryConnector = groupId.getDirectoryConnector();
            request.maxResults = maxResults;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetGroup(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// These methods mirror getModifiedContacts for groups, with the same single-connector and
        /// result-count rules.
        /// </summary>
        public ModifiedElementList getModifiedGroups(long timerange, int maxResults, string directoryConnector)
        {
            return getModifiedGroups(timerange, maxResults, directoryConnector, null);
        }

        public ModifiedElementList getModifiedGroups(long timerange, int maxResults, string directoryConnector, RequestParams reqParams)
        {
            var response = (GetModifiedGroupsReply)getModifiedGroupsAsync(timerange, maxResults, directoryConnector, null, reqParams).awaitReply();
            return ModifiedElementListMapper.getInstance().mapToAPIObject(response.modifiedElementList);
        }

        public void getModifiedGroups(long timerange, int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams)
        {
            getModifiedGroupsAsync(timerange, maxResults, directoryConnector, listener, reqParams);
        }

        private RequestHandle getModifiedGroupsAsync(long timerange, int maxResults, string directoryConnector, ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new GetModifiedGroupsRequest();

            // As with modified contacts, exactly one named connector is queried.
            if (string.IsNullOrEmpty(directoryConnector))
            {
                if (directoryConnector == null)
                    throw new ArgumentNullException("Directory Connector Name must not be null.");
                else
                    throw new ArgumentException("Directory Connector Name must not be empty.");
            }

            if (maxResults < 1)
                throw new ArgumentException("Max. results must not less than 1.");

            request.directoryConnectors = new[] { directoryConnector };
            request.maxResults = maxResults;
            // timerange is forwarded without validation.
            request.timerange = timerange;

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetModifiedGroups(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Returns all connectors for the given type. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="type">The type of the connectors to return.</param>
        public Connector[] getConnectors(Connector.ConnectorType type)
        {
            return getConnectors(type, null);
        }

        /// <summary>
        /// Returns all connectors for the given type. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="type">The type of the connectors to return.</param>
        public Connector[] getConnectors(Connector.ConnectorType type, RequestParams reqParams)
        {
            var response = (GetConnectorsReply)getConnectorsAsync(type, null, reqParams).awaitReply();
            // The connector list is mapped to public Connector objects.
            return ConnectorMapper.getInstance().mapToAPIObject(response.connectors);
        }

        /// <summary>
        /// Returns all connectors for the given type. If the callback is not null the search is performed asynchronous otherwise synchronous.
        /// </summary>
        /// <param name="type">The type of the connectors to return.</param>
        public void getConnectors(Connector.ConnectorType type, ContactCallbackListener listener, RequestParams reqParams)
        {
            getConnectorsAsync(type, listener, reqParams);
        }

        private RequestHandle getConnectorsAsync(Connector.ConnectorType type, ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new GetConnectorsRequest();

            // Only PERSONAL and SHARED map to a specific wire type. Any other value of the public
            // enum, including values added later, falls through to ConnectorType.all. A new enum
            // member needs its own case here if it must not widen the query.
            switch (type)
            {
                case Connector.ConnectorType.PERSONAL:
                    request.type = ConnectorType.personal;
                    break;
                case Connector.ConnectorType.SHARED:
                    request.type = ConnectorType.shared;
                    break;
                default:
                    request.type = ConnectorType.all;
                    break;
            }

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new GetConnectors(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Displays the team window where a logged in user can see the team states of its team members. Of course only available team members will be displayed.
        /// </summary>
        public void showTeamWindow()
        {
            // The team window opens through the same blocking path as the contact list window.
            showTeamWindow(new RequestParams());
        }

        /// <summary>
        /// Displays the team window where a logged in user can see the team states of its team members. Of course only available team members will be displayed.
        /// </summary>
        public void showTeamWindow(RequestParams reqParams)
        {
            var response = (ShowTeamWindowReply)showTeamWindowAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        /// Displays the team window where a logged in user can see the team states of its team members. Of course only available team members will be displayed.
        /// </summary>
        public void showTeamWindow(ContactCallbackListener listener, RequestParams reqParams)
        {
            showTeamWindowAsync(listener, reqParams);
        }

        private RequestHandle showTeamWindowAsync(ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new ShowTeamWindowRequest();

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new ShowTeamWindow(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Displays the team settings window where a logged in user can change its team settings.
        /// </summary>
        public void showTeamSettingsWindow()
        {
            // The team settings window follows the same pattern, with a fresh RequestParams.
            showTeamSettingsWindow(new RequestParams());
        }

        /// <summary>
        /// Displays the team settings window where a logged in user can change its team settings.
        /// </summary>
        public void showTeamSettingsWindow(RequestParams reqParams)
        {
            var response = (ShowTeamSettingsWindowReply)showTeamSettingsWindowAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        /// Displays the team settings window where a logged in user can change its team settings.
        /// </summary>
        public void showTeamSettingsWindow(ContactCallbackListener listener, RequestParams reqParams)
        {
            showTeamSettingsWindowAsync(listener, reqParams);
        }

        private RequestHandle showTeamSettingsWindowAsync(ContactCallbackListener listener, RequestParams reqParams)
        {
            var request = new ShowTeamSettingsWindowRequest();

            RequestHandle result;
            if (listener != null)
                result = sendRequest(request, new ShowTeamSettingsWindow(listener), reqParams);
            else
                result = sendRequest(request, reqParams);
            return result;
        }

        /// <summary>
        /// Events delivered to this delegate are accepted and ignored. Nothing in this class reacts
        /// to contact list events.
        /// </summary>
        public void handleEvent(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
        }

        /// <summary>
        /// This ties the delegate to the ContactListEvent group, so the base class can route that
        /// event group here.
        /// </summary>
        protected override System.Type getEventGroupType()
        {
            return typeof(ContactListEvent);
        }
    }
}
