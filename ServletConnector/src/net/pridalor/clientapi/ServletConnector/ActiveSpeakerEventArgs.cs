/*
 * Wraps one ActiveSpeaker message in an EventArgs, with the constructor filling its settable Event
 * property.
 */
using net.pridalor.clientapi.ServletConnector.proto;
using System;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    public class ActiveSpeakerEventArgs : EventArgs
    {
        public ActiveSpeaker Event { get; set; }
        public ActiveSpeakerEventArgs(ActiveSpeaker _event)
        {
            this.Event = _event;
        }
    }
}
