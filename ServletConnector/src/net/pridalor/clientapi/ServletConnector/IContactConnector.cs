/*
 * Declares the contact and group requests: create, update and delete, lookups by id, and searches.
 * The searches share a tail of connectorIds, propertyMask, limit and lookup, where lookup is false
 * unless a caller passes true. The searches return lists; FindContactByImAddress alone returns a
 * single Contact.
 */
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
    /// What ContactConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IContactConnector
    {
        Contact CreateContact(Contact contact);

        ContactGroup CreateGroup(ContactGroup group);

        void DeleteContact(string contactId);

        void DeleteGroup(string groupId);

        List<Contact> FindContactsByEmail(string email, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        /// <summary>
        /// connectorIds defaults to null here, unlike the list searches, where it must be given.
        /// </summary>
        Contact FindContactByImAddress(string imAddress, List<string> connectorIds = null);

        List<Contact> FindContactsByImAddress(string imAddress, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        List<Contact> FindContactsByName(string name, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        /// <summary>
        /// A name can be given as one string, as a list of strings, or as a first and last name.
        /// All three overloads keep the same search tail.
        /// </summary>
        List<Contact> FindContactsByName(List<string> names, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        List<Contact> FindContactsByName(string firstName, string lastName, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        List<Contact> FindContactsByNumber(string number, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        List<Contact> FindContactsByUserId(string userId, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        List<Contact> FindContactsByDepartment(string department, List<string> connectorIds, List<string> propertyMask, int limit, bool lookup = false);

        List<Contact> GetAllContacts();

        List<Contact> GetAllContacts(List<string> properties);

        Contact GetContactById(string contactId, List<string> properties);

        /// <summary>
        /// The proto prefix selects the ContactConnector type of the proto namespace for the list
        /// elements.
        /// </summary>
        List<proto.ContactConnector> GetContactConnectors();

        /// <summary>
        /// Images go in and out as raw bytes keyed by contactId.
        /// </summary>
        byte[] GetContactImage(string contactId);

        List<ContactGroup> GetGroups();

        void SetContactImage(string contactId, byte[] imageData);

        void SynchronizeContacts(List<string> contactIds);

        Contact UpdateContact(Contact contact);

        ContactGroup UpdateGroup(ContactGroup group);
    }
}
