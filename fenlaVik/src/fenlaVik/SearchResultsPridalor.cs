/*
 * Holds the contacts found by a search and exposes them to the COM client as arrays. The manager
 * clears it, and matches are added one at a time through AddFoundContact. The Contacts and
 * AllContactsAndGroups getters copy the list into a fresh array on each read, in insertion order.
 * Connection-point requests resolve to the object itself, and Advise hands out cookies from a
 * static counter starting at 700.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Config;
using occaInterface;
using UCCollaborationLib;
using System.Runtime.InteropServices.ComTypes;

namespace fenlaVik
{
    [ComVisible(true)]
    public class SearchResultsPridalor: SearchResults, ISearchResults, IConnectionPointContainer, IConnectionPoint
    {
        private static readonly ILog log = LogManager.GetLogger("SearchResults");

        private List<Contact> contactsData = new List<Contact>();
        private Array contactList = null;
        private static int myCookie = 700;
        

        public int GetCount()
        {
            // Number of contacts currently held; zero right after ClearResutls.
            return contactsData.Count<Contact>();
        }

        public void ClearResutls()
        {
            
            contactsData.Clear();
            return;
        }

        public void AddFoundContact(Contact foundContact)
        {
            contactsData.Add(foundContact);
        }

        /// <summary>
        /// Returns the same contacts as Contacts, as a new array on each read; only contacts are
        /// ever stored here.
        /// </summary>
        public Array AllContactsAndGroups
        {
            get
            {
                log.Debug("AllContactsAndGroups");

                // This is what is returned to Outlook UC
                contactList =  contactsData.ToArray();
                return contactList;
            }
        }

        public Array AllResults
         {
            get
            {
                log.Debug("AllResults");
                throw new NotImplementedException();
            }
         }

        public Array Contacts
        {
            get
            {
                log.Debug("Contacts");
                // This is what is returned to Outlook UC
                contactList = contactsData.ToArray();
                return contactList;
            }
        }

        public Array Groups
        {
            get
            {
                log.Debug("Groups");
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Always false, so all matches are delivered in this one result object.
        /// </summary>
        public bool IsMoreAvailable
        {
            get
            {
                log.Debug("IsMoreAvailable - (no)");
                return false;
            }
        }
        

        /// <summary>
        /// Same cookie scheme as the manager but starting at 700, e.g. 700, then 701.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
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

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }   

        /// <summary>
        /// Answers every interface id with this object.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }
    }
}
