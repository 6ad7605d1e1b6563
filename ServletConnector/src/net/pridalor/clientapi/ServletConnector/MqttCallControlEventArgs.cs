/*
 * Two EventArgs wrappers, each carrying one call-control message object in a settable Event
 * property that the constructor fills, so the objects can be passed to .NET event handlers.
 */
using net.pridalor.clientapi.ServletConnector.proto;
using System;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    public class CallControlMessageEventArgs : EventArgs
    {
        public CallControlMessage Event { get; set; }
        public CallControlMessageEventArgs(CallControlMessage _event)
        {
            this.Event = _event;
        }
    }

    public class CallControlMgmtInfoEventArgs : EventArgs
    {
        public CallControlMgmtInfo Event { get; set; }
        public CallControlMgmtInfoEventArgs(CallControlMgmtInfo _event)
        {
            this.Event = _event;
        }
    }
}
