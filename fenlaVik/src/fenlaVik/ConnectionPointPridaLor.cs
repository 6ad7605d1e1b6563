/*
 * Lets a derived object serve as its own connection point container: a lookup for any interface id
 * hands back the object itself. Advise keeps only the latest sink, replacing the one before.
 */
using System;
using System.Runtime.InteropServices.ComTypes;

namespace fenlaVik
{
    /// <summary>
    /// The connection point of the objects that hand themselves out as their own container and
    /// keep the one sink advised last.
    /// </summary>
    public abstract class ConnectionPointPridaLor : IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// Static, so every instance shares one counter: the first Advise anywhere returns 300, the
        /// next 301.
        /// </summary>
        private static int myCookie = 300;
        public Object myCallback;


        #region IConnectionPointContainer Member

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // The interface id is ignored.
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

        /// <summary>
        /// The cookie is ignored; the sink stays set until the next Advise replaces it.
        /// </summary>
        public void Unadvise(int dwCookie)
        {
        }

        #endregion
    }
}
