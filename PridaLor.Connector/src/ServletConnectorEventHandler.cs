/*
 * Tracks whether the servlet connection's web socket is open by listening to the connector's
 * events. The constructor subscribes OnWebSocketEventHandler, which sets bLogged on an open event
 * and clears it on a close or error event; IsLogged reports that flag.
 */
using ServletConnector.net.pridalor.clientapi.ServletConnector;
using PridaLor.Logger;
using System;

namespace PridaLor.Connector
{
    class ServletConnectorEventHandler
    {
        /// <summary>
        /// False until the first open event arrives; event types other than open, close and error
        /// leave it unchanged.
        /// </summary>
        private bool bLogged = false;
        private LogDispatcher log = LogDispatcher.Instance;
    
        public ServletConnectorEventHandler(IxdefenServletConnector connector)
        {
            log.debug("ServletConnectorEventHandler - Registering IxdefenServletConnector event", new object[] { });
            // Because the subscription happens here, events raised before this object is
            // constructed are not seen.
            connector.WebSocketEventHandler += new EventHandler<WebSocketEventArgs>(OnWebSocketEventHandler);
        }

        private void OnWebSocketEventHandler(object sender, WebSocketEventArgs args)
        {
            log.debug("OnWebSocketEventHandler event received", new object[] { });
            switch (args.Event.Type)
            {
                case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.WebSocketEvent.EventType.WebSocketOpened:
                    log.debug("OnWebSocketEventHandler - WebSocketOpened event received", new object[] { });
                    bLogged = true;
                    break;
                case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.WebSocketEvent.EventType.WebSocketClosed: 
                    log.debug("OnWebSocketEventHandler - WebSocketClosed event received", new object[] { });
                    bLogged = false;
                    break;
                case global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.WebSocketEvent.EventType.WebSocketError:
                    log.debug("OnWebSocketEventHandler - WebSocketError event received", new object[] { });
                    bLogged = false;
                    break;
                default:
                    log.debug("OnWebSocketEventHandler - event not supported, event type: " + args.Event.Type.ToString(), new object[] { });
                    break;
            }
        }

        public Boolean IsLogged()
        {
            return bLogged;
        }
    }
}
