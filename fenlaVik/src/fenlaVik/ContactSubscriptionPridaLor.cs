/*
 * Keeps the contacts that the client adds to a subscription. AddContact is the only member that
 * changes _subscribedContacts. RemoveContact, Subscribe(Array) and Subscribe with a typed array do
 * nothing to the list, and most of the other members throw NotImplementedException. The interface
 * members that take and return Array are implemented separately from the public Contact[] members
 * with the same names, so COM callers and managed callers reach different methods.
 */
using System;
using System.Collections.Generic;
using UCCollaborationLib;
using System.Windows;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Timers;


namespace fenlaVik
{
    [ComVisible(true)]
    public class ContactSubscriptionPridaLor : ContactSubscription, UCCollaborationLib.IContactSubscription, IConnectionPointContainer, IConnectionPoint
    {
        private readonly static log4net.ILog log = log4net.LogManager.GetLogger("ContSubscription");

        /// <summary>
        /// Duplicates are not checked, so adding the same contact twice stores it twice.
        /// </summary>
        List<ContactPridaLor> _subscribedContacts = new List<ContactPridaLor>();

        public ContactSubscriptionPridaLor()
        {
        }

        /// <summary>
        /// AddContact
        /// </summary>
        public void AddContact(Contact _contact)
        {
            log.Debug("AddContact: " + _contact.Uri);
            // A contact that is not a ContactPridaLor is added as null because of the "as" cast.
            // _contact itself must not be null, since Uri is read first.
            _subscribedContacts.Add(_contact as ContactPridaLor);
        }

        /// <summary>
        /// AddContactByUri
        /// </summary>
        public void AddContactByUri(string _contactUri)
        {
            log.Debug("AddContactByUri: " + _contactUri);
            throw new NotImplementedException();
        }

        /// <summary>
        /// AddContacts
        /// </summary>
        public void AddContacts(Contact[] _contacts)
        {
            log.Debug("AddContacts");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Contacts
        /// </summary>
        public Contact[] Contacts
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// LastSubscribedContactInformation
        /// </summary>
        public ContactInformationType[] LastSubscribedContactInformation
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// LastSubscribedRefreshRate
        /// </summary>
        public ContactSubscriptionRefreshRate LastSubscribedRefreshRate
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// RemoveContact
        /// </summary>
        public void RemoveContact(Contact _contact)
        {
             // Only logs; the contact stays in _subscribedContacts.
             log.Debug("RemoveContact: " + _contact.Uri);
        }

        /// <summary>
        /// Subscribe
        /// </summary>
        public void Subscribe(ContactSubscriptionRefreshRate _subscriptionFreshness, ContactInformationType[] _contactInformationTypes)
        {
            log.Debug("Subscribe");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unsubscribe
        /// </summary>
        public void Unsubscribe()
        {
            log.Debug("Unsubscribe");
            throw new NotImplementedException();
        }

        /// <summary>
        /// This Array overload is the one COM callers reach through the interface. It is separate
        /// from AddContacts(Contact[]).
        /// </summary>
        public void AddContacts(Array _contacts)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// These are explicit implementations because the public properties of the same names
        /// return typed arrays, while the interface requires Array.
        /// </summary>
        Array UCCollaborationLib.IContactSubscription.Contacts
        {
            get { throw new NotImplementedException(); }
        }
        Array UCCollaborationLib.IContactSubscription.LastSubscribedContactInformation
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Only logs. Array.ToString gives the array's type name rather than its contents, so the
        /// log shows the type and not the requested information types.
        /// </summary>
        public void Subscribe(ContactSubscriptionRefreshRate _subscriptionFreshness, Array _contactInformationTypes)
        {
            log.Debug("Subscribe " + _subscriptionFreshness.ToString() + " types: " + _contactInformationTypes.ToString());
        }

        #region IConnectionPointContainer Member

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IConnectionPoint Member

        public void Advise(Object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }

        #endregion

    }
}
