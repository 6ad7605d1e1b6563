/*
 * Contract for one end of an interprocess connection: a native handle, explicit connect and close,
 * reads and writes as strings or byte arrays, and its current state. The state enum names the
 * stages a connection can report, mostly as in-progress and finished pairs such as Writing then
 * WroteData, with NotSet and Error outside that sequence.
 */
using System;

namespace Siemens.Net.Ipc
{
    public enum InterProcessConnectionState
    {

        NotSet,

        Error,

        Creating,
        Created,

        WaitingForClient,
        ConnectedToClient,

        ConnectingToServer,
        ConnectedToServer,

        Reading,
        ReadData,

        Writing,
        WroteData,

        Flushing,
        FlushedData,

        Disconnecting,
        Disconnected,

        Closing,
        Closed
    };

    public interface IInterProcessConnection : IDisposable
    {
        int                      NativeHandle       { get; }

        void                     Connect            ();
        void                     Close              ();
        String                   Read               ();
        byte[]                   ReadBytes          ();
        void                     Write              (String text);
        void                     WriteBytes         (byte[] bytes);
        InterProcessConnectionState GetState        ();
    }
}
