/*
 * Event data carrying a single read-write flag for whether a connection is established.
 */
#region Using Directives

using System;

#endregion

namespace Siemens.Symphonia.Services
{
    public class ConnectedEventArgs : EventArgs
    {

        private bool m_Connected;

        public bool Connected
        {
            get { return m_Connected; }
            set { m_Connected = value; }
        }

    }
}
