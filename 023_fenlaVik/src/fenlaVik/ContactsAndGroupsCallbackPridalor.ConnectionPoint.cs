using System;
using UCCollaborationLib;
using System.Runtime.InteropServices.ComTypes;

namespace fenlaVik
{
    public partial class ContactsAndGroupsCallbackPridalor
    {
        private static int myCookie = 300;
        public Object myCallback;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ContGroupsCallback");

        public void OnLookup(ContactManager _source, object _lookupResult, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnLookup");
        }

        public void OnSearch(ContactManager _source, SearchResults _searchResults, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnSearch");
        }

        #region IConnectionPointContainer Member

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }

        #endregion

        #region IConnectionPoint Member

        public void Advise(Object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
            myCallback = pUnkSink;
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
        }

        #endregion
    }
}
