/*
 * Supplies a COM-visible object of the ClientStateChangedEventData type that also declares itself
 * a connection point container and a connection point. The constructor takes a previous and a new
 * ClientState but stores neither of them. NewState, OldState and StatusCode throw
 * NotImplementedException when read, and so does every connection point method. The object can be
 * passed wherever the event data type is required, but any consumer that reads one of its members
 * gets that exception.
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
    public class ClientStateChangedEventDataPridalor : ClientStateChangedEventData, IClientStateChangedEventData, IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// Both arguments are ignored, so no getter can report the states passed in here.
        /// </summary>
        public ClientStateChangedEventDataPridalor(ClientState _previous, ClientState _new)
        {
        }

        public ClientState NewState
        {
            get { throw new NotImplementedException(); }
        }

        public ClientState OldState
        {
            get { throw new NotImplementedException(); }
        }

        public int StatusCode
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
