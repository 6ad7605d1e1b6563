// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp.Server;

namespace UcServer
{
    /// <summary>One request as the API sees it: the path below /ixdefen-servlets/ in segments.</summary>
    public class ApiRequest
    {
        public string Method;
        public string[] Segments;
        public NameValueCollection Query;
        public byte[] Body;
        public string ContentType;
        public string SessionId;

        public string Text { get { return Encoding.UTF8.GetString(Body ?? new byte[0]); } }
        private JToken _json;

        /// <summary>
        /// A JSON body parsed once, so a handler can complete it before it is stored; null for an
        /// empty or non-JSON body.
        /// </summary>
        public JToken Json
        {
            get
            {
                bool json = Body != null && Body.Length > 0 && (ContentType == null || ContentType.Contains("json"));
                return _json ?? (_json = json ? JToken.Parse(Text) : null);
            }
        }
        public string Path { get { return string.Join("/", Segments); } }
    }

    public class ApiReply
    {
        public int Status = 200;
        public byte[] Body;
        public string ContentType = "application/json";
        public string Location;
        public string SetSession;

        public static ApiReply Ok(JToken json) { return new ApiReply { Body = Encoding.UTF8.GetBytes(json == null ? "" : json.ToString(Formatting.None)) }; }
        public static ApiReply Text(string text) { return new ApiReply { Body = Encoding.UTF8.GetBytes(text ?? ""), ContentType = "text/plain; charset=UTF-8" }; }
        public static ApiReply With(int status) { return new ApiReply { Status = status }; }
        public static ApiReply List(IEnumerable<JToken> items)
        {
            var array = new JArray(items);
            return array.Count == 0 ? With(204) : Ok(array);
        }
        public static ApiReply Created(string location, JToken json)
        {
            var reply = Ok(json);
            reply.Status = 201;
            reply.Location = "/ixdefen-servlets/" + location;
            return reply;
        }
        /// <summary>An error reply with the server's error list {"errorCodes":[{"id":..}]}.</summary>
        public static ApiReply Error(int status, params string[] ids)
        {
            var codes = new JArray(ids.Select(id => new JObject { ["id"] = id, ["description"] = id }));
            var reply = Ok(new JObject { ["errorCodes"] = codes });
            reply.Status = status;
            return reply;
        }
    }

    /// <summary>
    /// HTTP and WebSocket on one port (websocket-sharp's HttpServer; Mono's HttpListener has no
    /// WebSocket upgrade). Requests go to ServletApi; events go to the open sockets of the user they
    /// concern as Atmosphere frames "len|[{eventType, content}]", with the heartbeat "X" to all.
    /// </summary>
    public sealed class UcServerHost : IDisposable
    {
        public const string Root = "/ixdefen-servlets/";
        public const string WebSocketPath = "/ixdefen-servlets//ws";
        public const string SessionCookie = "JSESSIONID";

        private readonly HttpServer _server;
        private readonly TimeSpan _heartbeat;
        private readonly List<EventSocket> _sockets = new List<EventSocket>();
        private Timer _heartbeatTimer;

        public ServletApi Api { get; private set; }

        /// <summary>The SOAP services, at the paths of their proxies' default addresses.</summary>
        public SoapApi Soap { get; private set; }

        public UcServerHost(int port, string user, string password, TimeSpan heartbeat, Dictionary<string, string> soapUsers = null)
        {
            _heartbeat = heartbeat;
            var passwords = new Dictionary<string, string>(soapUsers ?? new Dictionary<string, string>());
            passwords[user] = password;
            Api = new ServletApi(user, passwords, Push);
            Soap = new SoapApi(port, passwords) { Servlet = Api };
            _server = new HttpServer(IPAddress.Loopback, port);
            _server.Log.Output = (data, file) => { };
            _server.OnGet += (s, e) => Serve("GET", e);
            _server.OnPost += (s, e) => Serve("POST", e);
            _server.OnPut += (s, e) => Serve("PUT", e);
            _server.OnDelete += (s, e) => Serve("DELETE", e);
            _server.AddWebSocketService(WebSocketPath, () => new EventSocket(this));
        }

        public void Start()
        {
            _server.Start();
            _heartbeatTimer = new Timer(_ => Broadcast("X"), null, _heartbeat, _heartbeat);
        }

        public void Dispose()
        {
            if (_heartbeatTimer != null) _heartbeatTimer.Dispose();
            if (_server.IsListening) _server.Stop();
        }

        internal bool Attach(EventSocket socket, string sessionId)
        {
            socket.User = Api.SessionUser(sessionId);
            if (socket.User == null) return false;
            lock (_sockets) _sockets.Add(socket);
            return true;
        }

        internal void Detach(EventSocket socket)
        {
            lock (_sockets) _sockets.Remove(socket);
        }

        /// <summary>Sends one event to the user's sockets; the content goes in as raw JSON, as the servlets send it.</summary>
        private void Push(string user, string eventType, JToken content)
        {
            var frame = new JArray(new JObject { ["eventType"] = eventType, ["content"] = content });
            Broadcast(frame.ToString(Formatting.None), user);
        }

        private void Broadcast(string message, string user = null)
        {
            EventSocket[] sockets;
            lock (_sockets) sockets = _sockets.Where(s => user == null || s.User == user).ToArray();
            foreach (var socket in sockets) socket.Push(message.Length + "|" + message);
        }

        private void Serve(string method, HttpRequestEventArgs e)
        {
            var req = e.Request;
            var res = e.Response;
            ApiReply reply;
            string path = req.Url.AbsolutePath;
            if (method == "POST" && Soap.Serves(path))
            {
                var body = new MemoryStream();
                req.InputStream.CopyTo(body);
                reply = Soap.Handle(body.ToArray());
            }
            else if (!path.StartsWith(Root))
            {
                reply = ApiReply.With(404);
            }
            else
            {
                var body = new MemoryStream();
                if (req.HasEntityBody) req.InputStream.CopyTo(body);
                var cookie = req.Cookies[SessionCookie];
                var request = new ApiRequest
                {
                    Method = method,
                    Segments = path.Substring(Root.Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray(),
                    Query = req.QueryString,
                    Body = body.ToArray(),
                    ContentType = req.ContentType,
                    SessionId = cookie == null ? null : cookie.Value
                };
                try
                {
                    reply = Api.Handle(request);
                }
                catch (JsonException ex)
                {
                    reply = ApiReply.Error(400, "_error.Global-BadRequest_");
                    Console.Error.WriteLine("{0} {1}: {2}", method, path, ex.Message);
                }
            }

            res.StatusCode = reply.Status;
            if (reply.Location != null) res.Headers["Location"] = reply.Location;
            if (reply.SetSession != null) res.SetCookie(new WebSocketSharp.Net.Cookie(SessionCookie, reply.SetSession, "/ixdefen-servlets"));
            var data = reply.Body ?? new byte[0];
            if (data.Length > 0) res.ContentType = reply.ContentType;
            res.ContentLength64 = data.Length;
            if (data.Length > 0) res.OutputStream.Write(data, 0, data.Length);
            res.Close();
        }
    }

    /// <summary>One client's event socket; it is accepted only with a logged-in session cookie.</summary>
    public class EventSocket : WebSocketBehavior
    {
        private readonly UcServerHost _host;

        internal string User { get; set; }

        public EventSocket(UcServerHost host)
        {
            _host = host;
        }

        internal void Push(string frame)
        {
            if (State == WebSocketSharp.WebSocketState.Open) SendAsync(frame, null);
        }

        protected override void OnOpen()
        {
            var cookie = Context.CookieCollection[UcServerHost.SessionCookie];
            if (!_host.Attach(this, cookie == null ? null : cookie.Value))
            {
                Sessions.CloseSession(ID, 1008, "not logged in");
            }
        }

        protected override void OnMessage(WebSocketSharp.MessageEventArgs e)
        {
            // The client's heartbeat "Y" needs no answer.
        }

        protected override void OnClose(WebSocketSharp.CloseEventArgs e)
        {
            _host.Detach(this);
        }
    }
}
