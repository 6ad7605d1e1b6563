/*
 * Supplies a COM-visible contact endpoint that implements IContactEndpoint directly, together with
 * the connection point interfaces. Unlike the other classes in this namespace, it has no coclass
 * base class. Every member throws NotImplementedException, including CanStart, DisplayName, Type,
 * Uri and all the connection point methods. An instance can be handed out as an IContactEndpoint,
 * but the caller must not read any member.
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
    public class ContactSubscriptionEndPointePridaLor : IContactEndpoint, IConnectionPointContainer, IConnectionPoint
    {
        public bool CanStart(ModalityTypes _modalityTypes)
        {
            throw new NotImplementedException();
        }

        public string DisplayName
        {
            get { throw new NotImplementedException(); }
        }

        public ContactEndpointType Type
        {
            get { throw new NotImplementedException(); }
        }

        public string Uri
        {
            get { throw new NotImplementedException(); }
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
