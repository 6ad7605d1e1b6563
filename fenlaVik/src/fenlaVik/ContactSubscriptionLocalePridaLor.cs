/*
 * Wraps a locale id and a string as an ILocaleString for COM callers. The constructor stores both
 * values, and LocaleId and Value return them unchanged, without validation. The connection point
 * methods all throw NotImplementedException.
 */
using System;
using UCCollaborationLib;
using System.Windows;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Timers;


namespace fenlaVik
{
    [ComVisible(true)]
    public class ContactSubscriptionLocalePridaLor : ILocaleString, IConnectionPointContainer, IConnectionPoint
    {
        int _localeId;
        string _localeSite;
        /// <summary>
        /// No checks are made, so a null locSite comes back as null from Value.
        /// </summary>
        public ContactSubscriptionLocalePridaLor(int locId, string locSite)
        {
            _localeId = locId;
            _localeSite = locSite;
        }

        public int LocaleId
        {
            get {
                return _localeId;
            }
        }

        public string Value
        {
            get {
                return _localeSite; 
            }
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
