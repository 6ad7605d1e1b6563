using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using NLog;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// Class to create requests against the ServletConnector interface of the PridaLor Web Client
    /// for Contact Service / PIM Connector related requests.
    /// </summary>
    internal class ContactConnector : IContactConnector
    {
        /// <summary>
        /// Every public method traces its entry with "&gt;&gt;&gt;" and its exit with
        /// "&lt;&lt;&lt;". The exit trace sits in a finally block, so it is written on both success
        /// and failure.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly WebRequestHandler _webHandler;

        /// <summary>
        /// Constructor of Contact Connector class.
        /// </summary>
        /// <param name="webHandler">Request handler.</param>
        public ContactConnector(WebRequestHandler webHandler)
        {
            // All requests go through this shared handler. It turns non-success HTTP statuses into
            // the typed exceptions caught below.
            _webHandler = webHandler;
        }

        /// <summary>
        /// The method is used to create a new Contact. This could be a Group contact or a Personal contact.
        /// A Group contact will be created in the Contact Cache, whereas an Personal contact will be created
        /// via the PIM Connector.
        /// </summary>
        /// <param name="contact">Contact the user wants
        /// to create. ID SHALL BE null and will be assigned to the new contact by the IXDEFEN.</param>
        /// <returns>Contact that was created, or null if contact could not be created.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public Contact CreateContact(Contact contact)
        {
            Logger.Trace(">>> CreateContact <{0}>", contact);
            // Initialised to empty so the catch and finally blocks can log it even when no
            // response was received.
            string responseJsonString = "";

            try
            {
                // The server answers a successful creation with 201 Created, which the handler
                // raises as a CreatedException. So a normal return from this call means the
                // contact was not created, and the method throws.
                _webHandler.TriggerPostRequestStringResponse("contacts/id", contact,
                    WebRequestHandler.ContentTypeJson);
                string warnMessage = "Contact could not be created";
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage);
            }
            catch (CreatedException ce)
            {
                // A body that cannot be parsed as a Contact is turned into an
                // IxdefenServletConnectorException. The JsonException itself never reaches the caller.
                try
                {
                    responseJsonString = ce.GetResponseBody();
                    return (Contact)JsonConvert.DeserializeObject(responseJsonString, typeof(Contact));
                }
                catch (JsonException ex)
                {
                    string warnMessage = string.Format("JsonException occured when trying to deserialize <{0}> to Contact: <{1}>",
                        responseJsonString, ex.Message);
                    Logger.Warn(warnMessage);
                    throw new IxdefenServletConnectorException(warnMessage, ex);
                }
            }
            finally
            {
                // If the call fails before the body is read, this exit trace logs an empty string
                // as the response.
                Logger.Trace("<<< CreateContact <{0}> -> <{1}>", contact, responseJsonString);
            }
        }

        /// <summary>
        /// The method is used to create a new ContactGroup. A new group is returned if the service was successfully created.
        /// </summary>
        /// <param name="group">Group the user wants to create. GroupId SHALL BE null and will be assigned to the new group by the IXDEFEN.</param>
        /// <returns>The group that was added on successful creation or null or if group could not be created.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public ContactGroup CreateGroup(ContactGroup group)
        {
            Logger.Trace(">>> CreateGroup <{0}>", group);
            string responseJsonString = "";

            try
            {
                // Same rule as CreateContact: only a CreatedException counts as success, and an
                // ordinary return falls through to the throw below.
                _webHandler.TriggerPostRequestStringResponse("contacts/groups", group, 
                    WebRequestHandler.ContentTypeJson);
                string warnMessage = "Group could not be created";
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage);
            }
            catch (CreatedException ce)
            {
                try
                {
                    responseJsonString = ce.GetResponseBody();
                    return (ContactGroup)JsonConvert.DeserializeObject(responseJsonString, typeof(ContactGroup));

                }
                catch (JsonException ex)
                {
                    string warnMessage = string.Format("JsonException occured when trying to deserialize <{0}> to ContactGroup: <{1}>",
                        responseJsonString, ex.Message);
                    Logger.Warn(warnMessage);
                    throw new IxdefenServletConnectorException(warnMessage, ex);
                }
            }
            finally
            {
                Logger.Trace("<<< CreateGroup <{0}> <{1}>", group, responseJsonString);
            }
        }

        /// <summary>
        /// The method is used to delete a contact identified by its Id. Related information
        /// like an image shall be also deleted from data base.
        /// </summary>
        /// <param name="contactId">identifier of the contact to delete.</param>
        /// <exception cref="IxdefenServletConnectorException" />
        public void DeleteContact(string contactId)
        {
            Logger.Trace(">>> DeleteContact <{0}>", contactId);
            // Server errors from the delete propagate unchanged from the handler. The try block
            // only exists so the exit trace is always written.
            try
            {
                // The contact identifier is appended to the path as it is, without encoding. An
                // empty identifier yields "contacts/id/".
                _webHandler.TriggerDeleteRequestStringResponse(
                    new StringBuilder("contacts/id/").Append(contactId).ToString());
            }
            finally
            {
                Logger.Trace("<<< DeleteContact <{0}>", contactId);
            }
        }

        /// <summary>
        /// The method is used to delete a contact group identified by its Id. If group has existing contacts and
        /// the deletion of group is performed, contacts must be kept and set to group null to indicate that group is
        /// missing.
        /// </summary>
        /// <param name="groupId">identifier of the group to delete.</param>
        /// <exception cref="IxdefenServletConnectorException" />
        public void DeleteGroup(string groupId)
        {
            Logger.Trace(">>> DeleteGroup <{0}>", groupId);
            try
            {
                // The group identifier is concatenated into the path. Contacts of the deleted
                // group are kept by the server, per the method documentation.
                _webHandler.TriggerDeleteRequestStringResponse("contacts/groups/" + groupId);
            }
            finally
            {
                Logger.Trace("<<< DeleteGroup <{0}>", groupId);
            }
        }

        /// <summary>
        /// The method is used to search for contacts by email.
        /// </summary>
        /// <param name="email">email to search contacts with.</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to l
        /// imit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no other properties. <see cref="Contact"/>.</param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts or empty list if none matched..</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> FindContactsByEmail(string email, List<string> connectorIds, List<string> propertyMask,
            int limit, bool lookup = false)
        {
            // The list strings are built once, before the try block, so the entry and exit traces
            // show the same text even though the lists are shared with the caller.
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByEmail <{0}> <{1}> <{2}> <{3}> <{4}>",
                email, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            // The list starts out empty. The exit trace, a No Content reply and an empty or null
            // JSON array therefore all give an empty list, never null.
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                SearchFilter sf = new SearchFilter
                {
                    Mail = email
                };
                // A limit of 0 or less leaves Limit unset, which means no limit. Limit is sent as
                // a string; for example, 25 becomes "25".
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                // A null or empty connector list leaves ConnectorIds unset, so every connector is
                // searched.
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                // Lookup is always sent, including when it is false.
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                // The property mask goes in the query string while the filter goes in the POST
                // body. Without a mask, the full contacts are returned.
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(
                    searchUrlBuilder.ToString(), sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                // A JSON "null" or "[]" keeps the initial empty list.
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }
                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace("<<< FindContactsByEmail <{0}> <{1}> <{2}> <{3}> <{4}> resultCount: <{5}>",
                    email, loggedConnectorIds, loggedPropertyMask, limit, lookup, resultContacts.Count);
            }
        }

        /// <summary>
        /// The method is used to find contacts with a given imAddress.
        /// </summary>
        /// <param name="imAddress">imAddress to find a contact for.</param>
        /// <param name="connectorIds">Limit the search to a certain amount of contact connector endpoints.</param>
        /// <returns>Contact result, matching the input param imAddress.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public Contact FindContactByImAddress(string imAddress, List<string> connectorIds = null)
        {
            string loggedConnectorIds = GetListLogString(connectorIds);
            Logger.Trace(">>> FindContactByImAddress <{0}> <{1}>",
                imAddress, loggedConnectorIds);
            string responseJsonString = "";

            try
            {
                // Unlike the list searches, this filter sends no limit and no lookup flag. It
                // posts to the dedicated IM endpoint, which answers with a single contact.
                SearchFilter sf = new SearchFilter
                {
                    ImAddress = imAddress
                };
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse("contacts/search/im",
                    sf, WebRequestHandler.ContentTypeJson);
                // A JSON "null" body also gives null.
                return (Contact)JsonConvert.DeserializeObject(responseJsonString, typeof(Contact));
            }
            catch (JsonException ex)
            {
                string warnMessage = string
                    .Format("JsonException occured when trying to deserialize <{0}> to Contact: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return null;
            }
            finally
            {
                Logger.Trace("<<< FindContactByImAddress <{0}> <{1}> -> <{2}>",
                    imAddress, loggedConnectorIds, responseJsonString);
            }

        }

        /// <summary>
        /// The method is used to search contacts by imAddress.
        /// </summary>
        /// <param name="imAddress">imAddress to search contacts with.</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to
        /// limit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no other properties. <see cref="Contact"/>.</param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> FindContactsByImAddress(string imAddress, List<string> connectorIds,
            List<string> propertyMask, int limit, bool lookup = false)
        {
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByImAddress <{0}> <{1}> <{2}> <{3}> <{4}>",
                imAddress, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                SearchFilter sf = new SearchFilter
                {
                    ImAddress = imAddress
                };
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                // Despite the IM address filter, this search posts to the general search endpoint,
                // not the "/im" endpoint used by FindContactByImAddress. As a result, it returns a
                // list.
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(searchUrlBuilder.ToString(),
                    sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }
                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace("<<< FindContactsByImAddress <{0}> <{1}> <{2}> <{3}> <{4}> resultCount: <{5}>",
                    imAddress, loggedConnectorIds, loggedPropertyMask, limit, lookup, resultContacts.Count);
            }
        }

        /// <summary>
        /// The method is used to search for contacts by name.
        /// </summary>
        /// <param name="name">Name to search contacts with</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to limit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no other properties. <see cref="Contact"/></param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> FindContactsByName(string name, List<string> connectorIds, List<string> propertyMask,
            int limit, bool lookup = false)
        {
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByName <{0}> <{1}> <{2}> <{3}> <{4}>",
                name, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                // The single name is wrapped in a one-element array because the filter's Name
                // field is an array. A null name is sent as [null].
                string[] names = new string[1];
                names[0] = name;
                SearchFilter sf = new SearchFilter
                {
                    Name = names
                };
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(
                    searchUrlBuilder.ToString(), sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }
                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace("<<< FindContactsByName <{0}> <{1}> <{2}> <{3}> <{4}> resultCount: <{5}>",
                    name, loggedConnectorIds, loggedPropertyMask, limit, lookup, resultContacts.Count);
            }
        }

        /// <summary>
        /// The method is used to search for contacts by name.
        /// </summary>
        /// <param name="names">Name (combination) to search contacts with</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to 
        /// limit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no 
        /// other properties. <see cref="Contact"/></param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> FindContactsByName(List<string> names, List<string> connectorIds, List<string> propertyMask,
            int limit, bool lookup = false)
        {
            // This method logs the names through GetListLogString, which tolerates null, so the
            // entry trace is written before any failure on a null list.
            string loggedNames = GetListLogString(names);
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByName <{0}> <{1}> <{2}> <{3}> <{4}>",
                loggedNames, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                // names must not be null, because ToArray is called on it. Each entry becomes one
                // element of the Name array.
                SearchFilter sf = new SearchFilter
                {
                    Name = names.ToArray()
                };
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(
                    searchUrlBuilder.ToString(), sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }
                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace(
                    "<<< FindContactsByName <{0}> <{1}> <{2}> <{3}> <{4}> resultCount: <{5}>",
                    loggedNames, loggedConnectorIds, loggedPropertyMask, limit, lookup, resultContacts.Count);
            }
        }

        /// <summary>
        /// The method is used to search for contacts by first and last name.
        /// </summary>
        /// <param name="firstName">First part of the name to search contacts with.</param>
        /// <param name="lastName">Last part of the name to search contacts with</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to 
        /// limit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no
        /// other properties. <see cref="Contact"/></param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> FindContactsByName(string firstName, string lastName, List<string> connectorIds,
            List<string> propertyMask, int limit, bool lookup = false)
        {
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByName <{0}> <{1}> <{2}> <{3}> <{4}> <{5}>",
                firstName, lastName, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                SearchFilter sf = new SearchFilter();
                // Null or empty names are left out of the filter, so passing only a last name
                // searches by last name alone. If both are empty, the filter carries only the
                // limit, connectors and lookup.
                if (!string.IsNullOrEmpty(firstName))
                {
                    sf.FirstName = firstName;
                }
                if (!string.IsNullOrEmpty(lastName))
                {
                    sf.LastName = lastName;
                }
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(
                    searchUrlBuilder.ToString(), sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }
                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace(
                    "<<< FindContactsByName <{0}> <{1}> <{2}> <{3}> <{4}> <{5}> resultCount: <{6}>",
                    firstName, lastName, loggedConnectorIds, loggedPropertyMask, limit, lookup,
                    resultContacts.Count);
            }
        }

        /// <summary>
        /// The method is used to search for contacts by number.
        /// </summary>
        /// <param name="number">number to search contacts with.</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to 
        /// limit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no 
        /// other properties. <see cref="Contact"/>.</param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> FindContactsByNumber(string number, List<string> connectorIds, List<string> propertyMask,
            int limit, bool lookup = false)
        {
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByNumber <{0}> <{1}> <{2}> <{3}> <{4}>",
                number, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                // The number is sent as given; no normalisation is done here.
                SearchFilter sf = new SearchFilter
                {
                    PhoneNumber = number
                };
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(
                    searchUrlBuilder.ToString(), sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }

                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace(
                    "<<< FindContactsByNumber <{0}> <{1}> <{2}> <{3}> <{4}> resultCount: <{5}>",
                    number, loggedConnectorIds, loggedPropertyMask, limit, lookup, resultContacts.Count);
            }
        }

        /// <summary>
        /// The method is used to search for contacts by userId.
        /// </summary>
        /// <param name="userId">userId to search contacts with.</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to 
        /// limit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no 
        /// other properties. <see cref="Contact"/>.</param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> FindContactsByUserId(string userId, List<string> connectorIds, List<string> propertyMask,
            int limit, bool lookup = false)
        {
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByUserId <{0}> <{1}> <{2}> <{3}> <{4}>",
                userId, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                SearchFilter sf = new SearchFilter
                {
                    UserId = userId
                };
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(
                    searchUrlBuilder.ToString(), sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }

                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace(
                    "<<< FindContactsByUserId <{0}> <{1}> <{2}> <{3}> <{4}> resultCount: <{5}>",
                    userId, loggedConnectorIds, loggedPropertyMask, limit, lookup, resultContacts.Count);
            }
        }

        /// <summary>
        /// The method is used to search for contacts by department.
        /// </summary>
        /// <param name="department">department to search contacts with.</param>
        /// <param name="connectorIds">String list of contact connector IDs or null, if the client does not want to 
        /// limit the search scope to certain contact connectors.</param>
        /// <param name="propertyMask">List of properties which should be contained in the returned contacts and no 
        /// other properties. <see cref="Contact"/>.</param>
        /// <param name="limit">Max amount of results, if less than 1 search results are unlimited.</param>
        /// <param name="lookup">Indicates whether the IXDEFEN shall query external systems.</param>
        /// <returns>Result list of contacts</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        /// <exception cref="RequestCanceledException" />
        /// <exception cref="UnauthorizedAccessException" />
        /// <exception cref="ForbiddenRequestException" />
        /// <exception cref="TimeoutException" />
        /// <exception cref="UnknownServerErrorException" />
        public List<Contact> FindContactsByDepartment(string department, List<string> connectorIds,
            List<string> propertyMask, int limit, bool lookup = false)
        {
            string loggedConnectorIds = GetListLogString(connectorIds);
            string loggedPropertyMask = GetListLogString(propertyMask);
            Logger.Trace(">>> FindContactsByDepartment <{0}> <{1}> <{2}> <{3}> <{4}>",
                department, loggedConnectorIds, loggedPropertyMask, limit, lookup);
            List<Contact> resultContacts = new List<Contact>();
            string responseJsonString = "";

            try
            {
                SearchFilter sf = new SearchFilter
                {
                    Department = department
                };
                if (limit > 0)
                {
                    sf.Limit = limit.ToString();
                }
                if (connectorIds != null && connectorIds.Count > 0)
                {
                    sf.ConnectorIds = connectorIds.ToArray();
                }
                sf.Lookup = lookup;
                StringBuilder searchUrlBuilder = new StringBuilder("contacts/search");
                if (propertyMask != null && propertyMask.Count > 0)
                {
                    searchUrlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(propertyMask));
                }
                responseJsonString = _webHandler.TriggerPostRequestStringResponse(
                    searchUrlBuilder.ToString(), sf, WebRequestHandler.ContentTypeJson);
                Contact[] result =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (result != null && result.Length > 0)
                {
                    resultContacts = new List<Contact>(result);
                }

                return resultContacts;
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format
                    ("JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return resultContacts;
            }
            finally
            {
                Logger.Trace(
                    "<<< FindContactsByDepartment <{0}> <{1}> <{2}> <{3}> <{4}> resultCount: <{5}>",
                    department, loggedConnectorIds, loggedPropertyMask, limit, lookup, resultContacts.Count);
            }
        }

        /// <summary>
        /// Builds the bracketed, comma-separated value for the propertyMask query parameter. Null
        /// and empty entries are skipped. Example: ["name", "", "mail"] gives "[name,mail]". A list
        /// holding only empty entries gives "[]". Entries are not URL-encoded.
        /// </summary>
        private string GeneratePropertyMask(List<string> properties)
        {
            StringBuilder propertyBuilder = new StringBuilder();
            // Returns null for a null or empty list. Every caller checks the list first, so this
            // branch is not reached from the methods shown.
            if (properties == null || properties.Count == 0)
            {
                return null;
            }
            propertyBuilder.Append("[");
            // The first flag makes sure the separator is only written between two kept entries, so
            // skipped entries never leave a leading or doubled comma.
            bool first = true;
            foreach (String entry in properties)
            {
                if (!string.IsNullOrEmpty(entry))
                {
                    if (first)
                    {
                        propertyBuilder.Append(entry);
                        first = false;
                    }
                    else
                    {
                        propertyBuilder.Append(",").Append(entry);
                    }
                }
            }
            propertyBuilder.Append("]");
            string propertyMask = propertyBuilder.ToString();
            Logger.Trace("GeneratePropertyMask <{0}>", propertyMask);
            return propertyMask;
        }

        /// <summary>
        /// The method is used to get all contacts in PIM, which does not return any internal properties.
        /// </summary>
        /// <returns>All contacts of the PIM account.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<Contact> GetAllContacts()
        {
            // An empty list means no property mask is added, so full contacts are returned.
            return GetAllContacts(new List<string>());
        }

        /// <summary>
        /// The method is used to get all contacts in PIM but result shall only contain inner element and ignore
        /// PropertyRestrictions.
        /// </summary>
        /// <param name="properties">Properties to match all contacts of a user. If null or empty no restrictions
        /// shall be applied. If string contains no valid content, property restrictions shall be applied.</param>
        /// <returns>All contacts of the PIM account filtered by the properties.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        /// <exception cref="RequestCanceledException" />
        /// <exception cref = "UnauthorizedAccessException" />
        /// <exception cref = "ForbiddenRequestException" />
        /// <exception cref="TimeoutException" />
        /// <exception cref="UnknownServerErrorException" />
        public List<Contact> GetAllContacts(List<string> properties)
        {
            Logger.Trace(">>> GetAllContacts");
            List<Contact> result = new List<Contact>();
            string responseJsonString = "";

            try
            {
                StringBuilder urlBuilder = new StringBuilder("contacts");
                // A null or empty list adds no propertyMask parameter.
                if (properties != null && properties.Count > 0)
                {
                    urlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(properties));
                }
                // The full collection is fetched with a GET and no filter body.
                responseJsonString = _webHandler.TriggerGetRequestStringResponse(urlBuilder.ToString());
                Contact[] contacts =
                    (Contact[])JsonConvert.DeserializeObject(responseJsonString, typeof(Contact[]));
                if (contacts != null && contacts.Length > 0)
                {
                    result = new List<Contact>(contacts);
                }

                return result;
            }
            catch (JsonException ex)
            {
                string warnMessage = string
                    .Format(
                        "JsonException occured when trying to deserialize <{0}> to Contact array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NoContentException)
            {
                return new List<Contact>();
            } 
            catch (NotModifiedException ex)
            {
                string warnMessage = string
                    .Format("NotModifiedException while trying to get all contacts: <{0}>", ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            finally
            {
                Logger.Trace("<<< GetAllContacts resultCount: <{0}>", result.Count);
            }
        }

        /// <summary>
        /// The method is used to get a Contact specified by its contactId but result shall only contain inner element
        /// and ignore PropertyRestrictions.
        /// </summary>
        /// <param name="contactId">Identifier of the contact to get.</param>
        /// <param name="properties">Properties identifier to match contacts. If null or empty no restrictions shall
        /// be applied. If list contains no valid content and property restrictions shall be applied. </param>
        /// <returns>Contact if found, otherwise null.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public Contact GetContactById(string contactId, List<string> properties)
        {
            Logger.Trace(">>> GetContactById <{0}>", contactId);
            string responseJsonString = "";

            try
            {
                StringBuilder urlBuilder = new StringBuilder("contacts/id/");
                // The identifier is appended without encoding. It becomes a path segment before
                // the optional query string.
                urlBuilder.Append(contactId);
                if (properties != null && properties.Count > 0)
                {
                    urlBuilder.Append("?propertyMask=").Append(GeneratePropertyMask(properties));
                }
                // A JSON "null" body gives null. Other HTTP errors propagate from the handler
                // unchanged.
                responseJsonString = _webHandler.TriggerGetRequestStringResponse(urlBuilder.ToString());
                return (Contact)JsonConvert.DeserializeObject(responseJsonString, typeof(Contact));
            }
            catch (JsonException ex)
            {
                string warnMessage = string
                    .Format("JsonException occured when trying to deserialize <{0}> to Contact: <{1}>"
                        , responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            catch (NotModifiedException ex)
            {
                string warnMessage = string
                    .Format("NotModifiedException while trying to get contact <{0}>: <{1}>", contactId,
                        ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            finally
            {
                Logger.Trace("<<< GetContactById <{0}> -> <{1}>", contactId, responseJsonString);
            }

        }

        /// <summary>
        /// The method is used to get a list of contact connectors, that are reachable by the
        /// PridaLor Web Client.
        /// </summary>
        /// <returns>List of contact connectors, that are known by the PridaLor Web Client
        /// and which are reachable.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<proto.ContactConnector> GetContactConnectors()
        {
            Logger.Trace(">>> GetContactConnectors");
            string responseJsonString = "";

            try
            {
                // No JsonException is caught here, so a malformed body reaches the caller as a
                // Newtonsoft exception and is not wrapped.
                responseJsonString = _webHandler.TriggerGetRequestStringResponse("contacts/connectors");
                // The List constructor throws ArgumentNullException if the body deserialises to
                // null, for example a JSON "null".
                return new List<proto.ContactConnector>((proto.ContactConnector[])
                    JsonConvert.DeserializeObject(responseJsonString, typeof(proto.ContactConnector[])));
            }
            finally
            {
                Logger.Trace("<<< GetContactConnectors -> <{0}>", responseJsonString);
            }
        }

        /// <summary>
        /// The method is used to get a contact image specified by its contactId.
        /// </summary>
        /// <param name="contactId">identifier of the contact image to retrieve.</param>
        /// <returns>image data in a byte array, or null if image is stored on
        /// external system or if no image is stored for the given contact.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public byte[] GetContactImage(string contactId)
        {
            Logger.Trace(">>> GetContactImage <{0}>", contactId);
            byte[] resultImage = null;
            try
            {
                // A temporary redirect is raised as an exception instead of being followed
                // automatically, so it is handled in the catch below.
                ByteArrayFile imageFile = _webHandler.TriggerGetRequestByteArrayResponse("contacts/img/" + contactId);
                // A null file leaves the result null. Callers treat null as no image being
                // available for the contact.
                if (imageFile != null)
                {
                    resultImage = imageFile.Data;
                }

                return resultImage;
            }
            catch (TemporaryRedirectException ex)
            {
                // The image is fetched once more from the redirect target. Only the path part of
                // the Location is passed on; its host and query string are not. A second redirect
                // from this call is not caught here and propagates to the caller.
                ByteArrayFile imageFile = _webHandler.TriggerGetRequestByteArrayResponse(ex.GetLocation().AbsolutePath);
                if (imageFile != null)
                {
                    resultImage = imageFile.Data;
                }

                return resultImage;
            }
            catch (NotAcceptableException)
            {
                string warnMessage = "Servlet does not provide the media type accepted by ServletConnector";
                Logger.Warn("GetContactImage <{0}> failed: <{1}>", contactId, warnMessage);
                throw new IxdefenServletConnectorException(warnMessage);
            }
            catch (NotModifiedException)
            {
                string warnMessage = "ETag issue";
                Logger.Warn("GetContactImage <{0}> failed: <{1}>", contactId, warnMessage);
                throw new IxdefenServletConnectorException(warnMessage);
            }
            finally
            {
                // The exit trace logs -1 when no image data was obtained, and the byte count
                // otherwise.
                Logger.Trace("<<< GetContactImage <{0}> -> <{1}>", contactId,
                    resultImage == null ? -1 : resultImage.Length);
            }
        }

        /// <summary>
        /// The method is used to get a list of all known contact groups.
        /// </summary>
        /// <returns>List of all known contact groups.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public List<ContactGroup> GetGroups()
        {
            Logger.Trace(">>> GetGroups");
            string responseJsonString = "";
            // GetGroups starts empty, so a null or empty array returns an empty list. No catch for
            // No Content exists here, so that reply propagates from the handler.
            List<ContactGroup> resultGroups = new List<ContactGroup>();
            try
            {
                responseJsonString = _webHandler.TriggerGetRequestStringResponse("contacts/groups");
                ContactGroup[] groups =
                    (ContactGroup[])JsonConvert.DeserializeObject(responseJsonString, typeof(ContactGroup[]));
                if (groups != null && groups.Length > 0)
                {
                    resultGroups = new List<ContactGroup>(groups);
                }
                return resultGroups;
            }
            catch (JsonException ex)
            {
                string warnMessage = string
                    .Format(
                        "JsonException occured when trying to deserialize <{0}> to ContactGroup array: <{1}>",
                        responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            finally
            {
                Logger.Trace("<<< GetGroups resultCount: <{0}>", resultGroups.Count);
            }
        }

        /// <summary>
        /// The method is used to set a contact image for a certain contact.
        /// </summary>
        /// <param name="contactId">Identifier of the contact.</param>
        /// <param name="imageData">Image data in a byte array.</param>
        /// <exception cref="IxdefenServletConnectorException" />
        public void SetContactImage(string contactId, byte[] imageData)
        {
            // Only the length of the image is logged, never its bytes; "null" is logged when no
            // array was given.
            string imageString = imageData == null ? "null" : imageData.Length.ToString();
            Logger.Trace(">>> SetContactImage <{0}> <{1}>", contactId, imageString);
            try
            {
                // The image bytes are posted with the PNG content type whatever their actual
                // format. A null array is passed straight to the handler.
                _webHandler.TriggerPostRequestStringResponse("contacts/img/" + contactId,
                    imageData, WebRequestHandler.ContentTypeImagePng);
            }
            catch (UnsupportedMediaTypeException)
            {
                string warnMessage = "Servlet does accept media type";
                Logger.Warn("SetContactImage <{0}> <{1}> failed: <{2}>", contactId, imageString, warnMessage);
                throw new IxdefenServletConnectorException(warnMessage);
            }
            finally
            {
                Logger.Trace(
                    "<<< SetContactImage <{0}> <{1}>", contactId, imageString);
            }
        }

        /// <summary>
        /// The method is used to synchronize contacts of given connectors
        /// This method shall:
        /// * execute sync on all connectors if given list is null
        /// * call getModifiedContacts on all connectors providing a SynchronizableContactConnector interface
        /// * return modified contacts in the result of the connectors
        /// * invoke updateContact for all modified contacts
        /// </summary>
        /// <param name="contactIds">List of contact IDs or null, if the client does not want to limit the search scope to certain contacts.</param>
        /// <exception cref="IxdefenServletConnectorException" />
        public void SynchronizeContacts(List<string> contactIds)
        {
            // The variable is named after connectors, but it holds the contact ID list that is
            // passed in.
            string loggedConnectorIds = GetListLogString(contactIds);
            Logger.Trace(">>> SynchronizeContacts <{0}>", loggedConnectorIds);
            try
            {
                // A null list is serialised as the JSON body "null", which the method
                // documentation treats as "synchronise all connectors". The call uses PUT and its
                // response body is ignored.
                _webHandler.TriggerPutRequestStringResponse("contacts/sync", contactIds,
                    WebRequestHandler.ContentTypeJson);
            }
            finally
            {
                Logger.Trace("<<< SynchronizeContacts <{0}>", loggedConnectorIds);
            }
        }

        /// <summary>
        /// The method is used to update a specific Personal contact, existing in PIM. This method
        /// is not allowed for Group contacts, which are only imported for search.
        /// </summary>
        /// <param name="contact">The new Contact information. Content of contact will replace the old content completely.</param>
        /// <returns>Updated Contact including assigned properties (timestamps + ID).
        /// May be null if sub-resource is not available.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public Contact UpdateContact(Contact contact)
        {
            Logger.Trace(">>> UpdateContact <{0}>", contact);
            // Stays empty when validation or the request fails, so the exit trace shows an empty
            // response.
            string responseJsonString = "";
            try
            {
                // This check is inside the try block, so the ArgumentException also passes through
                // finally and gets an exit trace. It is not wrapped, because only JsonException is
                // caught.
                if (contact == null || contact.ContactId == null
                                    || contact.ContactId.Length == 0)
                {
                    throw new ArgumentException("Given contact must not be null and contactId must be non-empty.");
                }
                // The contact's own identifier selects the resource. The whole contact is sent
                // with PUT and replaces the stored content.
                responseJsonString = _webHandler.TriggerPutRequestStringResponse("contacts/id/" + contact.ContactId, 
                    contact, WebRequestHandler.ContentTypeJson);
                // The server returns the updated contact, with timestamps and identifier assigned.
                // A JSON "null" body gives null.
                return (Contact)JsonConvert.DeserializeObject(responseJsonString, typeof(Contact));
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format("JsonException occured when trying to deserialize <{0}> to Contact: <{1}>",
                    responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            finally
            {
                Logger.Trace("<<< UpdateContact <{0}> -> <{1}>", contact, responseJsonString);
            }
        }

        /// <summary>
        /// The method is used to update a contact group. If the ContactGroup is replaced, old content must be deleted completely.
        /// </summary>
        /// <param name="group">The new Contact group information.</param>
        /// <returns>The updated ContactGroup including assigned properties (timestamps + ID).
        /// May be null if sub-resource is not available.</returns>
        /// <exception cref="IxdefenServletConnectorException" />
        public ContactGroup UpdateGroup(ContactGroup group)
        {
            Logger.Trace(">>> UpdateGroup <{0}>", group);
            string responseJsonString = "";
            try
            {
                // The group identifier is concatenated into the path. No check is made before the
                // request is built.
                responseJsonString = _webHandler.TriggerPutRequestStringResponse("contacts/groups/" + group.GroupId,
                    group, WebRequestHandler.ContentTypeJson);
                // A JSON "null" body gives null, which matches the documented case of an
                // unavailable sub-resource.
                return (ContactGroup)JsonConvert.DeserializeObject(responseJsonString, typeof(ContactGroup));
            }
            catch (JsonException ex)
            {
                string warnMessage = string.Format("JsonException occured when trying to deserialize <{0}> to ContactGroup: <{1}>",
                    responseJsonString, ex.Message);
                Logger.Warn(warnMessage);
                throw new IxdefenServletConnectorException(warnMessage, ex);
            }
            finally
            {
                Logger.Trace("<<< UpdateGroup <{0}> <{1}>", group, responseJsonString);
            }
        }

        /// <summary>
        /// Formats a list for trace output only. Example: ["a", "b"] gives "[a,b]", an empty list
        /// gives "[]", and null gives "null". Unlike GeneratePropertyMask, this method keeps empty
        /// and null entries, so [null, "x"] gives "[,x]".
        /// </summary>
        private static string GetListLogString(List<string> list)
        {
            if (list == null)
            {
                return "null";
            }
            StringBuilder loggedList = new StringBuilder("[");
            bool first = true;
            foreach (string str in list)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    loggedList.Append(',');
                }
                loggedList.Append(str);
            }
            loggedList.Append(']');
            return loggedList.ToString();
        }
    }
}
