/*
 * Receives the contact manager's lookup and search completions and only logs, at debug level, that
 * each arrived; the results are not used.
 */
using UCCollaborationLib;

namespace fenlaVik
{
    public partial class ContactsAndGroupsCallbackPridalor : ConnectionPointPridaLor
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ContGroupsCallback");

        public void OnLookup(ContactManager _source, object _lookupResult, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnLookup");
        }

        public void OnSearch(ContactManager _source, SearchResults _searchResults, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnSearch");
        }
    }
}
