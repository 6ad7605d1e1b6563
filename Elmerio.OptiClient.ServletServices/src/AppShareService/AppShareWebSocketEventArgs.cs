/*
 * Carries one message from the screen-sharing WebSocket handler to its event subscribers: a
 * command name and, optionally, the raw JSON text that came with it.
 */
using System;
using Elmerio.OptiClient.ServletServices.Provider;
using WebSocketSharp;

namespace Elmerio.OptiClient.ServletServices.AppShareService {
public class AppShareWebSocketEventArgs : EventArgs
    {
        public string command;
        public string json;

        public AppShareWebSocketEventArgs(string command, string json="")
        {
            this.command = command;
            this.json = json;
        }
    }
}
