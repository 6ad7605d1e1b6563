/*
 * Wraps a ContactEndpointPridalor as a COM-visible Phone, so callers using the UCCollaborationLib
 * phone interfaces can reach that endpoint. The endpoint is fixed at construction and returned
 * unchanged by Endpoint, and Published is a plain flag held in the object.
 */
using System;
using UCCollaborationLib;

namespace fenlaVik
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class PhonePridalor : Phone, IPhone, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        private ContactEndpointPridalor _contactEndPointPridalor;
        /// <summary>
        /// Starts true. The setter only stores the value and notifies nothing, so a change shows up
        /// only in later reads of Published.
        /// </summary>
        private bool _published= true;
        /// <summary>
        /// The endpoint is stored as given with no null check, so passing null makes Endpoint
        /// return null.
        /// </summary>
        public PhonePridalor(ContactEndpointPridalor endpoint)
        {
            _contactEndPointPridalor = endpoint;
        }

        public ContactEndpoint Endpoint
        {
            get
            {
                return _contactEndPointPridalor;
            }
        }

        public bool Published
        {
            get
            {
                return _published;
            }
            set
            {
                _published = value;
            }
            
        }

        #region IConnectionPointContainer Members
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IConnectionPoint Members
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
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
