/*
 * Client-side IPC link contract: connect, disconnect, string read and write, state query, and
 * listener lists for parsed messages and state changes; PipeConnectionImpl implements it.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public interface Connection
    {
        void connect();
        void disconnect();

        String read();
        void write(String message);

        ConnectionState getConnectionState();

        void addMessageListener(MessageListener listener);
        void removeMessageListener(MessageListener listener);
        void addConnectionStateListener(ConnectionStateListener listener);
        void removeConnectionStateListener(ConnectionStateListener listener);
    }
}
