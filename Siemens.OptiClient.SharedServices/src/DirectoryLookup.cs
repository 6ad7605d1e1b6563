/*
 * Finds the contact for the remote party of a connection when none is known. It follows
 * ConnectionManager: for each added connection it checks the current remote endpoint and then
 * listens for endpoint changes. For each endpoint with no contact or a negative Cnt it starts a
 * lowest-priority background thread. That thread runs SearchRemoteEndPointContact under a lock and
 * looks first in the address cache, then in the private contact list for cached misses, then for
 * new international tel or sip addresses in every connected and licensed directory. Directory
 * results arrive through SearchCompleted, which shares the search list, contact list and wait
 * handle with the waiting thread and signals it once every search is done.
 */
#region using

using System.Collections.Generic;
using System.Threading;
using Siemens.OptiClient.DirectoryService;
using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Runtime;
using Siemens.Diagnostics;
using Directory = Siemens.OptiClient.DirectoryService.Directory;
using Siemens.OptiClient.EventBroker;

#endregion


namespace Siemens.OptiClient.SharedServices
{
	/// <summary>
	/// Class for managing the directory lookup if the contact
	/// belonging to a remote-endpoint is unknown.
	/// </summary>
    internal class DirectoryLookup
    {
        /// <summary>
        /// Created for each directory lookup and waited on by the search thread; SearchCompleted
        /// sets it once every search has finished. It is nulled after the wait so that late
        /// completions no longer signal.
        /// </summary>
        private EventWaitHandle m_whThreadMain = null;

        /// <summary>
        /// Serializes the runs of SearchRemoteEndPointContact, each of which starts on its own
        /// thread; SearchCompleted does not take this lock.
        /// </summary>
        private object m_locker = new object();
        /// <summary>
        /// Holds one entry per searched directory for the current lookup and is cleared when each
        /// lookup starts.
        /// </summary>
        private List<SearchInformation> m_listSearches = new List<SearchInformation>();
        /// <summary>
        /// Contacts gathered from all completions of the current lookup, in the order they arrive.
        /// </summary>
        private List<Contact> m_listContacts = new List<Contact>();
        /// <summary>
        /// Cache from remote address to resolved contact, where a null value marks an address
        /// already tried without result. This class never removes entries.
        /// </summary>
        private Dictionary<string, Contact> m_dictionaryContacts = new Dictionary<string, Contact>();

        #region constructors

        /// <summary>
        /// DirectoryLookup constructor.
        /// </summary>
        public DirectoryLookup()
        {
            TWE("DirectoryLookup _ctor", "");
            // Both handlers go on static ConnectionManager events, and this class never detaches
            // them.
            ConnectionManager.ConnectionAdded += new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
            ConnectionManager.ConnectionRemoved += new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
            TWL("DirectoryLookup _ctor", null);
        }

        #endregion

        /// <summary>
        /// Collects the non-null contacts of every communication address matching the international
        /// id and format; returns an empty array when none match.
        /// </summary>
        private Contact[] GetContactsFromContactList(string format, string internationalId)
        {
            List<Contact> contactList = new List<Contact>();

            foreach (CommAddr commAddr in ContactManager.CommAddrs.GetItemsByInternationalId(internationalId, format))
            {
                if (commAddr.Contact != null)
                {
                    contactList.Add(commAddr.Contact);
                }
            }

            return contactList.ToArray();
        }

        /// <summary>
        /// Searches a contact using the remote-endpoint uri.
        /// </summary>
        private void SearchRemoteEndPointContact(object parameter)
        {
            try
            {
                TWE("SearchRemoteEndPointContact", null);
                // Taken inside the try so that the finally releases it on every path, including
                // each early return below.
                Monitor.Enter(m_locker);
                TW("SearchRemoteEndPointContact after Monitor.Enter");

                // The parameter is the connection's remote endpoint handed to Thread.Start;
                // anything else ends the lookup.
                ConnectionEndPoint endPoint = parameter as ConnectionEndPoint;
                if (endPoint == null)
                {
                    TWL("SearchRemoteEndPointContact", "Connection.EndPoint is null");
                    return;
                }

                Siemens.Runtime.Uri uri = endPoint.Uri;
                if (uri == null)
                {
                    TWL("SearchRemoteEndPointContact", "Connection.EndPoint.Uri is null");
                    return;
                }

                if (string.IsNullOrEmpty(uri.Address))
                {
                    TWL("SearchRemoteEndPointContact", "Connection.EndPoint.Uri.Address is null");
                    return;
                }

                TW("SearchRemoteEndPointContact - Uri.Address = '" + uri.Address + "'");
                TW("SearchRemoteEndPointContact - Contact = '" + endPoint.Contact + "'");

                // A cached contact is assigned directly, with no search.
                if (m_dictionaryContacts.ContainsKey(uri.Address))
                {
                    if (m_dictionaryContacts[uri.Address] != null)
                    {
                        endPoint.Contact = m_dictionaryContacts[uri.Address];
                        TWL("SearchRemoteEndPointContact", "Contact '" + endPoint.Contact + "' was found and assigned via Cache");
                        return;
                    }
                    //fallback: Kontakt und Contact sind null => könnte ein Teilnehmer mit anonymer Rufnummer sein
                    else
                    {
                        //try to find uri 
                        TW("SearchRemoteEndPointContact - Uri was found via Cache, but no contact was assigned");
                        TW("SearchRemoteEndPointContact - Try to find uri via Private Contact List");
                        // A cached null entry gets a second try against the private contact list
                        // by international id and uri format. A hit replaces the null in the
                        // cache; a miss leaves it, and no directory search is made.
                        Contact[] contacts = GetContactsFromContactList(uri.Format, uri.Address);
                        if (contacts != null && contacts.Length > 0)
                        {
                            endPoint.Contact = contacts[0];
                            m_dictionaryContacts[uri.Address] = endPoint.Contact;
                            TWL("SearchRemoteEndPointContact", "Contact '" + endPoint.Contact + "' was found and assigned via PrivateContactList");
                            return;
                        }
                        else
                        {
                            TWL("SearchRemoteEndPointContact", "No contact was assigned");
                            return;
                        }
                    }
                }
                else if ((uri.Format == "tel" && uri.Address.StartsWith("+")) || (uri.Format == "sip" && uri.Address.Contains("@")))
                {
                    // Wenn noch nicht in CacheDictionary, dann Kontakt im CacheDictionary mit (contact = null) anlegen,
                    // weil sonst zu viele Kontaktsuchen im Standaloneclient hervorgerufen werden (Assert in RadioyManagement)

                    SearchFilter searchFilter = new SearchFilter(Operation.OR);
                    // Only international tel addresses (starting with '+') and sip addresses
                    // containing '@' are searched, so 'tel' with '+1555' is searched but 'tel'
                    // with '0555' is not. Other addresses go straight to the null cache entry
                    // below. The filter holds one criterion: phone number equals the address.
                    SearchCriteria searchCriteria = new SearchCriteria(Operation.OR);
                    searchCriteria.Add(Criterions.crPhoneNr, uri.Address);
                    searchFilter.Add(searchCriteria);
                    // Search ids start at 1 and count up per directory, which leaves 0 free;
                    // SearchCompleted treats id 0 as a result for every entry.
                    int nSearchId = 1;

                    // Drops the results and bookkeeping of the previous lookup; the lock keeps
                    // lookups from overlapping here.
                    m_listSearches.Clear();
                    m_listContacts.Clear();

                    // Alle Verzeichnisdienste (auch externe Plugins) abfragen
                    List<DirectoryService.DirectoryService> directoryServices = new List<DirectoryService.DirectoryService>();
                    // Every directory service registered with the plugin manager is queried; those
                    // that are not connected or not licensed are only traced.
                    directoryServices.AddRange(PluginManager.GetServices<DirectoryService.DirectoryService>());

                    foreach (DirectoryService.DirectoryService directoryService in directoryServices)
                    {
                        if (directoryService.IsConnected && directoryService.IsLicensed)
                        {
                            foreach (Directory directory in directoryService.Directories)
                            {
                                // Each directory gets its own search entry and id, so completions
                                // are tracked per directory.
                                Directory[] directories1 = { directory };
                                m_listSearches.Add(new SearchInformation(directoryService, directories1, searchFilter, nSearchId++));
                            }
                        }
                        else
                        {
                            TW("DirectoryService '" + directoryService.Id + "' is not enabled");
                        }
                    }

                    // Starte das Suchen in allen Verzeichnisdienste und warte auf deren Ergebnis (siehe SearchInformation)
                    m_whThreadMain = new EventWaitHandle(false, EventResetMode.ManualReset);

                    // The wait handle exists before any search starts, so a completion arriving
                    // during this loop can signal it. Entries not yet started have no result and
                    // still count as active, so an early completion cannot end the wait before
                    // every search has been issued.
                    foreach (SearchInformation searchInformation in m_listSearches)
                    {
                        TW("Searching for '" + uri.Address + "' in '" + searchInformation.DirectoryService.Id + "' - Directory = " + searchInformation.Directories[0].Text);  // in LDAPDirectories ist 'Directories' immer ein Eintrag!
                        // Removing before adding keeps a service with several directories from
                        // being subscribed more than once.
                        searchInformation.DirectoryService.SearchCompleted -= new EventHandler<SearchResultEventArgs>(DirectoryService_SearchCompleted);
                        searchInformation.DirectoryService.SearchCompleted += new EventHandler<SearchResultEventArgs>(DirectoryService_SearchCompleted);
                        searchInformation.DirectoryService.Search(searchInformation.SearchFilter, searchInformation.Directories[0], searchInformation.SearchId);
                    }

                    // max warten 10 Sek...
                    if (!m_whThreadMain.WaitOne(10000, false))
                    {
                        // If not every search completes within 10000 ms, the lookup goes on with
                        // whatever contacts have arrived so far.
                        TW("SearchRemoteEndPointContact - WaitHandle Timeout for SearchQueue");
                    }
                    // Es darf kein SearchCompleted mehr auftreten, wenn abgearbeitet wird...
                    m_whThreadMain = null;
                    // The handle was nulled first, so a completion still arriving no longer
                    // signals; then the handler is detached from each service.
                    foreach (SearchInformation searchInformation in m_listSearches)
                    {
                        searchInformation.DirectoryService.SearchCompleted -= new EventHandler<SearchResultEventArgs>(DirectoryService_SearchCompleted);
                    }
                    TW(m_listContacts.Count + " Contacts found for '" + uri.Address);

                    // erster gefundener Kontakt wird genommen
                    if (m_listContacts.Count >= 1)
                    {
                        // The first contact received wins, so the result depends on which
                        // directory completes first.
                        endPoint.Contact = m_listContacts[0];
                        // The address was not cached on entry; the check keeps Add from throwing
                        // on a duplicate key.
                        if (!m_dictionaryContacts.ContainsKey(uri.Address))
                        {
                            m_dictionaryContacts.Add(uri.Address, endPoint.Contact);
                        }
                        TWL("SearchRemoteEndPointContact", "Contact '" + endPoint.Contact + "' was found and assigned via Search");
                        return;
                    }
                }
                // Contact was not found and no match was found in search... so add uri-address and null contact to Dictionary:
                if (!m_dictionaryContacts.ContainsKey(uri.Address))
                {
                    // Caching a null entry prevents the same unresolved address from starting
                    // a fresh directory search on every event.
                    m_dictionaryContacts.Add(uri.Address, null);
                    TW("SearchRemoteEndPointContact - Uri.Address = '" + uri.Address + "' was added to Cache with no Contact");
                }
                else if (!string.IsNullOrEmpty(uri.Address) && (string.IsNullOrEmpty(m_dictionaryContacts[uri.Address].FullName)) && !string.IsNullOrEmpty(endPoint.Contact.FullName))
                {
                    m_dictionaryContacts[uri.Address] = endPoint.Contact;
                    TWL("SearchRemoteEndPointContact", "Reassiged Contact '" + endPoint.Contact + "' to Uri.Address '" + uri.Address + "'");
                    return;
                }
                TWL("SearchRemoteEndPointContact", "No contact was assigned");
                return;
            }
            catch (ThreadAbortException) { TW("ThreadAbortException"); }
            catch (Exception ex) { Failure.DoException(ex); }
            finally
            {
                Monitor.Exit(m_locker);
            }
        }

        /// <summary>
        /// Runs for each completed directory search without taking the lock, while the search
        /// thread waits. It adds the contacts unless the result reports a thread abort, stores the
        /// result on the matching entry, and then counts the entries still active, meaning those
        /// with no result or a pending one. Example: with ids 1 to 3, a non-pending result for 2
        /// leaves 2 active; once 1 and 3 also complete the count is 0 and the handle is set.
        /// </summary>
        private void DirectoryService_SearchCompleted(object sender, SearchResultEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    DirectoryService.DirectoryService directoryService = sender as DirectoryService.DirectoryService;
                    // Stays attached until the waiting search has finished, so a service holding
                    // several directories reports every completion.

                    TW("DirectoryService_SearchCompleted - Directory Service = " + directoryService.Id + " - Results = " + e.Contacts.Length + " - SID(" + e.SearchId + ")");
                    if (!e.IsThreadAbort)
                    {
                        foreach (Contact contact in e.Contacts)
                        {
                            m_listContacts.Add(contact);
                        }
                    }

                    // Ergebnis in der Searchliste eintragen und auf alle Ergebnisse (alle Verzeichisdienste) aus der Searchliste warten
                    int nActiveSearches = m_listSearches.Count;
                    foreach (SearchInformation searchInformation in m_listSearches)
                    {
                        if (searchInformation.SearchId == e.SearchId || e.SearchId == 0)
                        {
                            searchInformation.SearchResultEventArgs = e;
                        }

                        if (searchInformation.SearchResultEventArgs != null)
                        {
                            if (!searchInformation.SearchResultEventArgs.IsPending)
                            {
                                nActiveSearches--;
                            }
                        }
                    }
                    // Does not signal once the handle is null, which is the case after the wait
                    // has ended.
                    if (nActiveSearches == 0 && m_whThreadMain != null)
                    {
                        m_whThreadMain.Set();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced; if one occurs before the result is recorded, that
                // entry stays active.
                TW("DirectoryService_SearchCompleted - " + ex.Message);
            }
        }

        /// <summary>
        /// Detaches the handler that ConnectionManager_ConnectionAdded attached.
        /// </summary>
        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            TWE("ConnectionManager_ConnectionRemoved", "");
            e.Connection.RemoteEndPointChanged -= new EventHandler(Connection_RemoteEndPointChanged);
            TWL("ConnectionManager_ConnectionRemoved", null);
        }

        private void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            TWE("ConnectionManager_ConnectionAdded", "");
            // The current remote endpoint is checked at once, and then later changes are followed.
            Connection_RemoteEndPointChanged(e.Connection, new EventArgs());
            e.Connection.RemoteEndPointChanged += new EventHandler(Connection_RemoteEndPointChanged);
            TWL("ConnectionManager_ConnectionAdded", null);
        }

        private void Connection_RemoteEndPointChanged(object sender, EventArgs e)
        {
            TWE("Connection_RemoteEndPointChanged", "");
            Connection connection = sender as Connection;
            if (connection == null || connection.Remote == null)
            {
                TWL("Connection_RemoteEndPointChanged", "connection or connection.Remote == null");
                return;
            }
            //
            // Kontakt unbekannt => Kontakt ermitteln
            //
            if (connection.Remote.Contact == null || (connection.Remote.Contact != null && connection.Remote.Contact.Cnt < 0))
            {
                // Runs when the remote contact is missing or has a negative Cnt. Each change
                // starts its own thread, which waits on the lock while another lookup runs;
                // IsBackground keeps these threads from holding the process open, and lowest
                // priority keeps them behind other work.
                Thread thread = new Thread(new ParameterizedThreadStart(SearchRemoteEndPointContact));
                // The name carries the remote address, or nothing when the uri is null.
                thread.Name = "SearchRemoteEndPointContact" + (connection.Remote.Uri != null ? connection.Remote.Uri.Address : null) + "; ManagedThreadId: " + thread.ManagedThreadId;
                thread.Priority = ThreadPriority.Lowest;
                thread.IsBackground = true;
                thread.Start(connection.Remote);
            }
            TWL("Connection_RemoteEndPointChanged", null);
        }


        #region trace
        private void TWE(string sName, string sParameters)
        {
            // Each trace helper returns early when tracing is off, so no message strings are
            // built; all of them write under the category 'SSDLU'.
            if (!Trace.Active) return;
            if (!string.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E) - " + sParameters);
            }
            else
            {
                TW(sName + " (E)");
            }
        }

        private void TWL(string sName, object oReturn)
        {
            if (!Trace.Active) return;
            if (oReturn != null)
            {
                TW(sName + " (L) - Return = " + oReturn.ToString());
            }
            else
            {
                TW(sName + " (L)");
            }
        }

        private void TW(string sText)
        {
            if (!Trace.Active) return;
            Trace.WriteLine(sText, "SSDLU");
        }
        #endregion
    }
}
