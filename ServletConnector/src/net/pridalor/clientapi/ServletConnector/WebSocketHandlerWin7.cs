/*
 * Keeps one WebSocket4Net connection to the server's /ws endpoint and turns its traffic into
 * events published through _reqHandler.EventHandler. OpenWebSocket builds the URL from the
 * encryption type, server address and topic list, and attaches cookies, SSL protocols and user
 * headers. It then wires the four socket callbacks, opens the socket and starts a background
 * thread that sends a client heartbeat every 30 seconds. Opening, closing and replacing the socket
 * are serialized by _webSocketLock. The heartbeat thread is started and stopped under
 * _heartbeatSenderLock, but it reads the volatile fields without any lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using WebSocket4Net;
using SuperSocket.ClientEngine;
using Newtonsoft.Json;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using NLog;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// Callbacks run on WebSocket4Net's threads and the heartbeat runs on its own thread, so all
    /// shared state is either volatile or changed under one of the two locks.
    /// </summary>
    internal class WebSocketHandlerWin7 : global::net.pridalor.clientapi.ServletConnector.IWebSocketHandler
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Replaced only when it is null or has already exited, so at most one heartbeat loop is
        /// started from here at a time.
        /// </summary>
        private volatile Thread _heartbeatSender;
        /// <summary>
        /// Set true before each new heartbeat thread starts and false by StopSendingHeartbeat. The
        /// loop checks it again after every sleep or interrupt.
        /// </summary>
        private volatile bool _keepSendingHeartbeat = true;
        private readonly object _heartbeatSenderLock = new object();

        /// <summary>
        /// Volatile because SendHeartbeat reads it without taking _webSocketLock. OpenWebSocket
        /// swaps in a new instance under that lock.
        /// </summary>
        private volatile WebSocket _webSocket;
        private readonly object _webSocketLock = new object();

        /// <summary>
        /// Used only when serializing the WebSocketEvent notifications. Null members are left out
        /// of that JSON.
        /// </summary>
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings();

        /// <summary>
        /// Server heartbeat payload, compared after the Atmosphere length prefix has been removed.
        /// </summary>
        private const string AtmosphereHeartbeat = "X";
        /// <summary>
        /// Payload the heartbeat thread sends. It is distinct from the server's heartbeat text.
        /// </summary>
        private const string AtmosphereClientHeartbeat = "Y";

        private readonly IxdefenServletConnector _connector;
        private readonly WebRequestHandler _reqHandler;
        private readonly List<EventTopic> _eventTopics;

        /// <summary>
        /// Keeps a reference to the topics list rather than a copy, and ConstructWsUrl reads it on
        /// every OpenWebSocket. Changes the caller makes to the list therefore affect the next
        /// connection.
        /// </summary>
        internal WebSocketHandlerWin7(IxdefenServletConnector connector, WebRequestHandler reqHandler, List<EventTopic> topics)
        {
            _connector = connector;
            _reqHandler = reqHandler;
            _eventTopics = topics;

            _settings.NullValueHandling = NullValueHandling.Ignore;
            _settings.DefaultValueHandling = DefaultValueHandling.Include;
        }

        /// <summary>
        /// Each member name is appended to the URL unchanged as a topic value, so CallControl
        /// becomes topic=CallControl. Renaming a member changes what the server is asked for.
        /// </summary>
        public enum EventTopic
        {
            ActiveSpeaker,
            CallControl,
            CallControlMgmt,
            CallControlMsg,
            Conferences,
            Contacts,
            DeviceControl,
            InstantMessaging,
            Journal,
            Rules,
            ScreenSharing,
            TeamControl,
            TellMeWhen,
            User,
            Voicemail,
            WebConference
        };

        /// <summary>
        /// Returns no headers at all when the request handler has no user ID yet. In that case the
        /// socket is opened without the user and Atmosphere headers.
        /// </summary>
        private List<KeyValuePair<String, String>> GetCustomHeaders()
        {
            String userID = null;
            String userIDb64 = null;
            Logger.Trace(">>> GetCustomHeaders");
            try
            {
                userID = _reqHandler.GetUserId();
                if (null == userID)  // Cookies not yet handled
                {
                    return new List<KeyValuePair<String, String>>();
                }
                // For the user ID "ab", the UTF-8 bytes 0x61 0x62 encode to "YWI=".
                userIDb64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(userID));
                var result = new List<KeyValuePair<String, String>>()
                {
                    new KeyValuePair<String, String>("OSC_USERID", userID),
                    new KeyValuePair<String, String>("OSC_USERID_BASE64", userIDb64),
                    new KeyValuePair<String, String>("User-Agent", _connector.UserAgent),
                    new KeyValuePair<String, String>("X-Atmosphere-TrackMessageSize", "true")
                };
                return result;
            }
            finally
            {
                // Logs null for both values when the method returned early.
                Logger.Trace("<<< GetCustomHeaders <{0}> <{1}>", userID, userIDb64);
            }
        }

        /// <summary>
        /// Replaces any stale socket under _webSocketLock. A socket that is already connecting or
        /// open is left untouched, so repeated calls do nothing while a connection is live.
        /// </summary>
        public override void OpenWebSocket()
        {
            Logger.Info(">>> OpenWebSocket");
            try
            {
                lock (_webSocketLock)
                {
                    if (null != _webSocket)
                    {
                        // Stays true for None and for unrecognised states, so those sockets are
                        // closed explicitly. Closing and Closed sockets are already going down, so
                        // only their handlers are detached.
                        Boolean closeCurrentConnection = true;
                        switch (_webSocket.State)
                        {
                            case WebSocketState.None: Logger.Info("OpenWebSocket: State.None"); break;
                            // Returns before a new socket or heartbeat thread is made.
                            case WebSocketState.Connecting:
                                Logger.Info("OpenWebSocket: Already connecting => Ignored");
                                return;
                            case WebSocketState.Open:
                                Logger.Info("OpenWebSocket: Already open => Ignored");
                                return;
                            case WebSocketState.Closing:
                                Logger.Info("OpenWebSocket: State.Closing"); 
                                closeCurrentConnection = false;
                                break;
                            case WebSocketState.Closed:
                                Logger.Info("OpenWebSocket: State.Closed"); 
                                closeCurrentConnection = false;
                                break;
                            default:
                                Logger.Warn("OpenWebSocket: Unhandled state <{0}>", _webSocket.State);
                                break;
                        }
                        // The following cleanup appears to be required
                        Logger.Debug("Cleanup old WebSocket connection");
                        // Detaching first means closing the old socket cannot run
                        // OnWebSocketClosed or OnWebSocketError. Those handlers would stop the
                        // heartbeat and publish a close or error event while the replacement is
                        // being set up.
                        _webSocket.Closed -= OnWebSocketClosed;
                        _webSocket.Error -= OnWebSocketError;
                        _webSocket.MessageReceived -= OnWebSocketMessageReceived;
                        _webSocket.Opened -= OnWebSocketOpened;
                        if (closeCurrentConnection)
                        {
                            StopSendingHeartbeat();
                            Logger.Debug("Close old WebSocket connection");
                            // A failed close is only logged, so the replacement still goes ahead.
                            try { _webSocket.Close(); }
                            catch (Exception e) { Logger.Warn(e, "Closing old WebSocket connection failed"); }
                        }
                    }
                    Logger.Debug("Create new WebSocket connection");
                    String wsUrl = ConstructWsUrl();
                    List<KeyValuePair<String, String>> cookies = _reqHandler.GetIxdefenServletsCookies();
                    SslProtocols protocol = _reqHandler.GetIxdefenServletsSslProtocols();
                    // Cookies and custom headers are read at this moment. A user ID that becomes
                    // available later reaches the server only on the next OpenWebSocket.
                    _webSocket = new WebSocket(wsUrl, "", cookies, GetCustomHeaders(), _connector.UserAgent,
                        "", WebSocketVersion.None, null, protocol);
                    _webSocket.Closed += OnWebSocketClosed;
                    _webSocket.Error += OnWebSocketError;
                    _webSocket.MessageReceived += OnWebSocketMessageReceived;
                    _webSocket.Opened += OnWebSocketOpened;
                    Logger.Debug("Open new WebSocket connection");
                    // Open returns before the handshake finishes, and success is reported through
                    // OnWebSocketOpened. Until then the state is Connecting, so a second
                    // OpenWebSocket call is ignored.
                    _webSocket.Open();
                    // Runs right after Open is requested rather than after Opened. The first
                    // heartbeat is sent 30 seconds later.
                    StartSendingHeartbeat();
                }
            }
            finally { Logger.Trace("<<< OpenWebSocket"); }
        }

        /// <summary>
        /// Leaves _webSocket and its handlers in place, so the Closed callback still publishes
        /// WebSocketClosed. A later OpenWebSocket then finds the Closed state and replaces the
        /// socket.
        /// </summary>
        public override void CloseWebSocket()
        {
            Logger.Info(">>> CloseWebSocket");
            try
            {
                lock (_webSocketLock)
                {
                    // A null socket means OpenWebSocket has never run.
                    if (null == _webSocket) { Logger.Info("CloseWebSocket: WebSocket is null => Ignored"); return; }
                    switch (_webSocket.State)
                    {
                        case WebSocketState.None: Logger.Info("CloseWebSocket: State.None"); break;
                        case WebSocketState.Connecting: Logger.Info("CloseWebSocket: State.Connecting"); break;
                        case WebSocketState.Open: Logger.Info("CloseWebSocket: State.Open"); break;
                        // Returns without touching the heartbeat, because a socket already closing
                        // or closed needs no second close.
                        case WebSocketState.Closing: Logger.Info("CloseWebSocket: Already closing => Ignored"); return;
                        case WebSocketState.Closed: Logger.Info("CloseWebSocket: Already closed => Ignored"); return;
                        default: Logger.Warn("CloseWebSocket: Unhandled state <{0}>", _webSocket.State); break;
                    }
                    StopSendingHeartbeat();
                    Logger.Debug("Close WebSocket connection");
                    _webSocket.Close("CloseWebSocket request");
                }
            }
            finally { Logger.Trace("<<< CloseWebSocket"); }
        }

        /// <summary>
        /// The loop sleeps first and then sends, so a heartbeat goes out 30 seconds after start and
        /// every 30 seconds after that. An interrupt only cuts a sleep short; the loop then
        /// rechecks the flag. Any other exception, for example from Send, ends the thread with a
        /// warning.
        /// </summary>
        private void SendHeartbeat()
        {
            try
            {
                while (_keepSendingHeartbeat && _webSocket != null)
                {
                    try
                    {
                        Thread.Sleep(30 * 1000);  // 30 seconds
                        Logger.Debug("Send heartbeat {0}", AtmosphereClientHeartbeat);
                        _webSocket.Send(AtmosphereClientHeartbeat);
                    }
                    catch (ThreadInterruptedException) { Logger.Debug("HeartbeatSender was interrupted"); }
                }
                if (!_keepSendingHeartbeat) { Logger.Debug("HeartbeatSender was stopped by _keepSendingHeartbeat == false"); }
                if (_webSocket == null) { Logger.Debug("HeartbeatSender was stopped by _ws == null"); }
            }
            catch (Exception ix)
            {
                Logger.Warn(ix, "HeartbeatSender was stopped by exception");
            }
        }

        /// <summary>
        /// IsBackground means a heartbeat thread that is still running does not keep the process
        /// alive.
        /// </summary>
        private void StartSendingHeartbeat()
        {
            Logger.Debug("Start HeartbeatSender");
            lock (_heartbeatSenderLock)
            {
                if (null == _heartbeatSender || !_heartbeatSender.IsAlive)
                {
                    _keepSendingHeartbeat = true;
                    _heartbeatSender = new Thread(SendHeartbeat);
                    _heartbeatSender.IsBackground = true;
                    _heartbeatSender.Start();
                }
            }
        }

        /// <summary>
        /// Clearing the flag before the interrupt ensures the woken loop sees false and exits. This
        /// is called from open, close, and both the Closed and Error callbacks.
        /// </summary>
        private void StopSendingHeartbeat()
        {
            Logger.Debug("Stop HeartbeatSender");
            lock (_heartbeatSenderLock)
            {
                _keepSendingHeartbeat = false;
                if (_heartbeatSender != null && _heartbeatSender.IsAlive)
                {
                    _heartbeatSender.Interrupt();
                }
            }
        }

        private String ConstructWsUrl()
        {
            Logger.Trace(">>> ConstructWsUrl");
            StringBuilder sb = null;
            try
            {
                if (_reqHandler.EncryptionType==IxdefenServletConnector.EncryptionType.Ssl)
                {
                    sb = new StringBuilder("wss://");
                }
                else
                {
                    sb = new StringBuilder("ws://");
                }
                sb.Append(_reqHandler.ServerAddress)
                    .Append("/ixdefen-servlets/")   //IxdefenServletsPath
                    .Append("/ws");             //IxdefenServletsWsPath
                // A null or empty topic list produces a URL with no query string.
                if (_eventTopics != null && _eventTopics.Count > 0)
                {
                    sb.Append("?topic=").Append(_eventTopics.First());
                    if (_eventTopics.Count > 1)
                    {
                        // Starts at index 1 because the first topic was already added with "?".
                        foreach (EventTopic x in _eventTopics.GetRange(1, _eventTopics.Count - 1))
                        {
                            sb.Append("&topic=").Append(x);
                        }
                    }
                }
                return sb.ToString();
            }
            finally
            {
                // Logs "null" when an exception occurs before the builder is created.
                Logger.Trace("<<< ConstructWsUrl <{0}>", sb == null ? "null" : sb.ToString());
            }
        }

        private void OnWebSocketClosed(object sender, EventArgs e)
        {
            Logger.Info(">>> OnWebSocketClosed <{0}>", _reqHandler.ServerAddress);
            // Stops the heartbeat before publishing, so no sends are attempted on the closed
            // socket.
            StopSendingHeartbeat();
            try
            {
                var data = new WebSocketEvent()
                {
                    Type = WebSocketEvent.EventType.WebSocketClosed
                };
                // Only JsonException is caught here. Any failure from ConvertAndPublish propagates
                // into WebSocket4Net's event dispatch.
                _reqHandler.EventHandler.ConvertAndPublish(
                    JsonConvert.SerializeObject(data, _settings),
                    EventType.WebSocket);
            }
            catch (JsonException e1)
            {
                Logger.Warn("OnWebSocketClosed failed to serialize WebSocketEvent: <{0}>", e1.Message);
            }
            finally
            {
                Logger.Trace("<<< OnWebSocketClosed <{0}>", _reqHandler.ServerAddress);
            }
        }

        private void OnWebSocketError(object sender, EventArgs e)
        {
            Logger.Warn(">>> OnWebSocketError <{0}>", _reqHandler.ServerAddress);
            StopSendingHeartbeat();
            try
            {
                if (null != e)
                {
                    // This is an exact type match, so a subclass of ErrorEventArgs takes the
                    // generic logging branch below.
                    if (typeof(ErrorEventArgs) == e.GetType())
                    {
                        ErrorEventArgs err = (ErrorEventArgs)e;
                        if (err.Exception != null)
                        {
                            Logger.Warn("OnWebSocketError <{0}>: EventArgs type <{1}> Exception message <{2}>",
                                _reqHandler.ServerAddress, e.GetType(), err.Exception.Message);
                        }
                        else
                        {
                            Logger.Warn("OnWebSocketError <{0}>: EventArgs type <{1}> No exception",
                                _reqHandler.ServerAddress, e.GetType());
                        }
                    }
                    else
                    {
                        Logger.Warn("OnWebSocketError <{0}>: EventArgs type <{1}>",
                            _reqHandler.ServerAddress, e.GetType());
                    }
                }
                // Published even when e is null or of another type, so listeners always see the
                // error.
                var data = new WebSocketEvent()
                {
                    Type = WebSocketEvent.EventType.WebSocketError
                };
                _reqHandler.EventHandler.ConvertAndPublish(
                    JsonConvert.SerializeObject(data, _settings),
                    EventType.WebSocket);
            }
            catch (JsonException e1)
            {
                Logger.Warn("OnWebSocketError failed to serialize WebSocketEvent: <{0}>", e1.Message);
            }
            finally
            {
                Logger.Trace("<<< OnWebSocketError <{0}>", _reqHandler.ServerAddress);
            }
        }

        /// <summary>
        /// An exact, case-sensitive comparison against the server heartbeat text.
        /// </summary>
        private Boolean isAtmosphereHeartbeat(String message)
        {
            // above 1.1.0.RC2 the heartbeat might have a length of 9 in comparison to 1 before
            // https://github.com/Atmosphere/atmosphere.js/commit/dd1f3ddded455ec232e30456a131dda85a5935e9
            return AtmosphereHeartbeat.Equals(message);
        }

        /// <summary>
        /// Splitting at the first '|' only, so "12|[{...|...}]" keeps the whole JSON in the second
        /// part. A text with no '|' is used whole. For example, "1|X" leaves "X", which is dropped
        /// as a heartbeat.
        /// </summary>
        private void OnWebSocketMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            Logger.Info(">>> OnWebSocketMessageReceived <{0}> <{1}>", _reqHandler.ServerAddress, e.Message);
            try
            {
                // Atmosphere format 'length|message'. Without filtering headers the atmosphere client was crashing.
                string[] temp = e.Message.Split(new[] { '|' }, 2);
                String jsonMessages = null;
                if (temp.Count() < 2)
                {
                    Logger.Debug("Split didn't bring expected number of results <{0}>", temp.Count());
                    jsonMessages = temp[0];
                } else {
                    jsonMessages = temp[1];
                }

                if (isAtmosphereHeartbeat(jsonMessages))
                {
                    Logger.Trace("Atmosphere heartbeat <{0}>", jsonMessages);
                    return;
                }

                Event[] eventData;
                try
                {
                    // Deserializes with Json.NET's default settings rather than _settings.
                    // Malformed JSON is logged and the message is dropped.
                    eventData = (Event[])JsonConvert.DeserializeObject(jsonMessages, typeof(Event[]));
                }
                catch (JsonException e2)
                {
                    Logger.Warn("DeserializeObject failed for <{0}>: {1}", jsonMessages, e2.Message);
                    return;
                }
                // An empty array publishes nothing.
                if (0 == eventData.Length)
                {
                    return;
                }
                // Only eventData[0] is forwarded. Its Content is read as a JSON string token, and
                // that raw string value is passed on together with the event's own EventType.
                _reqHandler.EventHandler.ConvertAndPublish(
                    (String)((Newtonsoft.Json.Linq.JValue)(eventData[0].Content)).Value,
                    eventData[0].EventType);
            }
            finally
            {
                Logger.Trace("<<< OnWebSocketMessageReceived <{0}> <{1}>", _reqHandler.ServerAddress, e.Message);
            }
        }

        private void OnWebSocketOpened(object sender, EventArgs e)
        {
            Logger.Info(">>> OnWebSocketOpened <{0}>", _reqHandler.ServerAddress);
            try
            {
                // Published through the same EventType.WebSocket channel as the closed and error
                // notifications, differing only in Type.
                var data = new WebSocketEvent()
                {
                    Type = WebSocketEvent.EventType.WebSocketOpened
                };
                _reqHandler.EventHandler.ConvertAndPublish(
                    JsonConvert.SerializeObject(data, _settings),
                    EventType.WebSocket);
            }
            catch (JsonException e1)
            {
                Logger.Warn("OnWebSocketOpened failed to serialize WebSocketEvent: <{0}>", e1.Message);
            }
            finally
            {
                Logger.Trace("<<< OnWebSocketOpened <{0}>", _reqHandler.ServerAddress);
            }
        }
    }
}
