/*
 * Turns each connector call into one HttpWebRequest and its answer into a string, a file or an
 * exception. The Trigger methods call Send, which builds the request in CreateRequest and writes
 * the body, then GetResponse, which returns only a 200 and hands every other status to
 * ThrowForStatus. ReadString decodes string answers and disposes the response. The two
 * CancellationTokenSource methods build and answer requests the same way on a pool thread and
 * report progress and outcome through the connector's event handler instead of returning them.
 * Every request shares the cookie container and reads the user id field, which UpdateUserId may
 * change at any time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using ErrorObject = ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ErrorCode;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// The one HTTP client that all connectors of an IxdefenServletConnector share. A path is
    /// relative to "/ixdefen-servlets/" on the connector's server; a path that starts with '/' is
    /// taken from the server root (a redirect target). The session rests on the cookies the server
    /// sets at login, which this handler keeps and sends with every request and with the WebSocket.
    /// Any status other than 200 is thrown as the matching exception, so the connectors read
    /// "created", "no content" and the redirects from their catch blocks.
    /// </summary>
    public class WebRequestHandler
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public const string ContentTypeJson = "application/json";
        public const string ContentTypeImagePng = "image/png";

        /// <summary>
        /// Prefix for every path not starting with '/': "teams" becomes "/ixdefen-servlets/teams"
        /// in GetRequestUri.
        /// </summary>
        private const string IxdefenServletsPath = "/ixdefen-servlets/";
        /// <summary>
        /// Chunk size of the background transfers; each chunk read or written yields one progress
        /// event.
        /// </summary>
        private const int BufferSize = 8192;

        private readonly IxdefenServletConnector _connector;
        private readonly int _timeoutMilliseconds;
        /// <summary>
        /// HttpWebRequest fills it from each response's Set-Cookie headers and sends it back on
        /// every request, since CreateRequest hands it to each one.
        /// </summary>
        private readonly CookieContainer _cookies = new CookieContainer();
        /// <summary>
        /// Guards only the creation, opening and closing of the WebSocket handler, not the HTTP
        /// requests.
        /// </summary>
        private readonly object _webSocketLock = new object();
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings();

        /// <summary>
        /// Volatile because background transfer tasks read it while UpdateUserId may write it from
        /// another thread.
        /// </summary>
        private volatile string _userId;
        /// <summary>
        /// Created on the first OpenWebSocket and reused from then on.
        /// </summary>
        private WebSocketHandlerWin7 _webSocketHandler;

        /// <summary>
        /// The timeout is given in seconds and applies to each request. A user id passed to the
        /// connector is sent from the first request on; otherwise GetUser supplies it later.
        /// </summary>
        public WebRequestHandler(IxdefenServletConnector connector, long timeout)
        {
            _connector = connector;
            // The product is computed as a long and capped, so 30 becomes 30000 ms and a very
            // large value becomes int.MaxValue instead of wrapping in the cast.
            _timeoutMilliseconds = (int)Math.Min(int.MaxValue, timeout * 1000);
            // An empty id counts as none, so no OSC_USERID headers are sent until one is set.
            _userId = string.IsNullOrEmpty(connector.UserId) ? null : connector.UserId;

            // Null properties are left out of request bodies, as for the WebSocket handler.
            _settings.NullValueHandling = NullValueHandling.Ignore;
            // Only nulls are dropped; zero, false and other default values are still written.
            _settings.DefaultValueHandling = DefaultValueHandling.Include;
        }

        public string ServerAddress
        {
            // Read from the connector on every request, so a changed address applies from the next
            // request on.
            get { return _connector.ServerAddress; }
        }

        public IxdefenServletConnector.EncryptionType EncryptionType
        {
            get { return _connector.Encryption; }
        }

        /// <summary>
        /// The connector's inner event handler; the WebSocket and the asynchronous transfers
        /// publish through it.
        /// </summary>
        internal IxdefenEventHandler EventHandler
        {
            get { return _connector.EventHandler; }
        }

        /// <summary>
        /// Null until a user id is known; then it is sent as OSC_USERID with each request.
        /// </summary>
        public string GetUserId()
        {
            return _userId;
        }

        public void UpdateUserId(string userId)
        {
            Logger.Trace("UpdateUserId <{0}>", userId);
            // Null or empty stops the user id headers again, since CreateRequest checks for both.
            _userId = userId;
        }

        #region Cookies

        public List<KeyValuePair<string, string>> GetIxdefenServletsCookies()
        {
            var result = new List<KeyValuePair<string, string>>();
            // Asks for the cookies the container would send to "/ixdefen-servlets/", so cookies
            // scoped to other paths are left out.
            foreach (Cookie cookie in _cookies.GetCookies(GetRequestUri("")))
            {
                result.Add(new KeyValuePair<string, string>(cookie.Name, cookie.Value));
            }
            return result;
        }

        /// <summary>
        /// A cookie added here is replaced when the server sets one of the same name.
        /// </summary>
        public void AddIxdefenServletCookie(string name, string value)
        {
            Logger.Trace("AddIxdefenServletCookie <{0}>", name);
            // Path "/" makes the cookie go out with every request to the server, redirect targets
            // outside the servlets path included.
            _cookies.Add(GetServerUri(), new Cookie(name, value, "/"));
        }

        /// <summary>
        /// The connector's SslProtocolsType values are the framework's protocol values, so the
        /// value is passed on as it stands; None leaves the choice to the system.
        /// </summary>
        public SslProtocols GetIxdefenServletsSslProtocols()
        {
            return (SslProtocols)(int)_connector.SslProtocols;
        }

        #endregion

        #region WebSocket

        /// <summary>
        /// The socket subscribes to every event topic. The handler is created on the first call
        /// and reused; each open takes the cookies and user id current at that time.
        /// </summary>
        public void OpenWebSocket()
        {
            lock (_webSocketLock)
            {
                // Creating lazily under the lock keeps two callers from building two handlers.
                if (_webSocketHandler == null)
                {
                    // Every EventTopic value, in the enum's order.
                    var topics = Enum.GetValues(typeof(WebSocketHandlerWin7.EventTopic))
                        .Cast<WebSocketHandlerWin7.EventTopic>().ToList();
                    _webSocketHandler = new WebSocketHandlerWin7(_connector, this, topics);
                }
                // Runs on every call, also when the handler already exists; what a second open
                // does is up to the handler.
                _webSocketHandler.OpenWebSocket();
            }
        }

        public void CloseWebSocket()
        {
            lock (_webSocketLock)
            {
                // Closing before any open only logs.
                if (_webSocketHandler == null)
                {
                    Logger.Info("CloseWebSocket: no WebSocket was opened => Ignored");
                    return;
                }
                _webSocketHandler.CloseWebSocket();
            }
        }

        #endregion

        #region Requests

        public string TriggerGetRequestStringResponse(string path)
        {
            // No body is written for GET; ReadString reads and disposes the response.
            return ReadString(Send("GET", path, null, null, ContentTypeJson));
        }

        public string TriggerPostRequestStringResponse(string path, object body, string contentType = ContentTypeJson)
        {
            return ReadString(Send("POST", path, body, contentType, ContentTypeJson));
        }

        public string TriggerPutRequestStringResponse(string path, object body, string contentType = ContentTypeJson)
        {
            return ReadString(Send("PUT", path, body, contentType, ContentTypeJson));
        }

        /// <summary>
        /// A DELETE may carry a body; with none, Send sends Content-Length 0.
        /// </summary>
        public string TriggerDeleteRequestStringResponse(string path, object body = null, string contentType = ContentTypeJson)
        {
            return ReadString(Send("DELETE", path, body, contentType, ContentTypeJson));
        }

        /// <summary>
        /// Returns the body bytes with the file name from Content-Disposition, or the last path
        /// segment when the server names none.
        /// </summary>
        public ByteArrayFile TriggerGetRequestByteArrayResponse(string path)
        {
            // The whole body is buffered in memory before returning, and no progress is published.
            using (HttpWebResponse response = Send("GET", path, null, null, "*/*"))
            using (var stream = response.GetResponseStream())
            using (var data = new MemoryStream())
            {
                stream.CopyTo(data);
                return new ByteArrayFile(data.ToArray(), GetFileName(response));
            }
        }

        /// <summary>
        /// Downloads in the background. Progress is published as HttpProgress ReceiveProgress
        /// events, the result as an instant messaging Download event carrying the file. Cancel the
        /// returned source to stop the transfer.
        /// </summary>
        public CancellationTokenSource TriggerGetRequestCancellationTokenSourceResponse(string path)
        {
            // The source is returned at once; the task itself is not, so the outcome reaches the
            // caller only through the published event.
            var cts = new CancellationTokenSource();
            CancellationToken token = cts.Token;
            Task.Run(() =>
            {
                // Url holds the path as passed in, not the full URI, and is set before anything
                // can fail so every outcome carries it.
                var download = new InstantMessagingEvent.DownloadEvent { Url = path };
                try
                {
                    using (HttpWebResponse response = Send("GET", path, null, null, "*/*"))
                    using (var stream = response.GetResponseStream())
                    using (var data = new MemoryStream())
                    {
                        // HttpWebResponse reports -1 when the server sends no length; that becomes
                        // null here and leaves the percentage null.
                        long? total = response.ContentLength >= 0 ? response.ContentLength : (long?)null;
                        var buffer = new byte[BufferSize];
                        int read;
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            // Checked after each read, so a cancel during a blocking Read takes
                            // effect once it returns, and the chunk just read is dropped.
                            token.ThrowIfCancellationRequested();
                            data.Write(buffer, 0, read);
                            // Example: with 20000 bytes announced and 8192 read so far,
                            // BytesTransferred is 8192 and ProgressPercentage 40.
                            PublishProgress(new HttpProgressEvent
                            {
                                Type = HttpProgressEvent.EventType.ReceiveProgress,
                                ReceiveProgress = new HttpProgressEvent.ReceiveProgressEvent
                                {
                                    Url = path, BytesTransferred = data.Length, TotalBytes = total,
                                    ProgressPercentage = GetPercentage(data.Length, total)
                                }
                            });
                        }
                        // File is set only on success; Canceled and Failed events leave it unset.
                        download.File = data.ToArray();
                        download.Status = InstantMessagingEvent.DownloadEvent.DownloadType.Success;
                    }
                }
                catch (OperationCanceledException)
                {
                    download.Status = InstantMessagingEvent.DownloadEvent.DownloadType.Canceled;
                }
                catch (Exception e)
                {
                    // Also reached for the status exceptions GetResponse throws, so any answer but
                    // 200 ends as Failed.
                    Logger.Warn(e, "Download <{0}> failed", path);
                    download.Status = InstantMessagingEvent.DownloadEvent.DownloadType.Failed;
                }
                // Published once per call after the try, whatever the outcome.
                EventHandler.PublishInstantMessagingAttachmentEvent(new InstantMessagingEvent
                {
                    Type = InstantMessagingEvent.EventType.Download,
                    Download = download
                });
            });
            return cts;
        }

        /// <summary>
        /// Uploads in the background. Progress is published as HttpProgress SendProgress events,
        /// the result as an instant messaging Upload event.
        /// </summary>
        public CancellationTokenSource TriggerPutRequestCancellationTokenSourceResponse(string path, byte[] data, string contentType)
        {
            var cts = new CancellationTokenSource();
            CancellationToken token = cts.Token;
            Task.Run(() =>
            {
                var upload = new InstantMessagingEvent.UploadEvent { Url = path };
                try
                {
                    // Accept asks for JSON in the answer; the upload's own content type is set on
                    // the next line, since CreateRequest sets none.
                    HttpWebRequest request = CreateRequest("PUT", path, ContentTypeJson);
                    request.ContentType = contentType;
                    // Set before GetRequestStream so the request goes out with this fixed length.
                    request.ContentLength = data.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        // Example: 20000 bytes go out as 8192, 8192 and 3616, with percentages 40,
                        // 81 and 100; empty data sends no chunk and no progress event.
                        for (int sent = 0; sent < data.Length;)
                        {
                            // Checked before each chunk, so no chunk is written once the token is
                            // cancelled.
                            token.ThrowIfCancellationRequested();
                            int count = Math.Min(BufferSize, data.Length - sent);
                            stream.Write(data, sent, count);
                            sent += count;
                            PublishProgress(new HttpProgressEvent
                            {
                                Type = HttpProgressEvent.EventType.SendProgress,
                                SendProgress = new HttpProgressEvent.SendProgressEvent
                                {
                                    Url = path, BytesTransferred = sent, TotalBytes = data.Length,
                                    ProgressPercentage = GetPercentage(sent, data.Length)
                                }
                            });
                        }
                    }
                    // The answer is only checked for its status; Close releases the connection.
                    GetResponse(request).Close();
                    upload.Status = InstantMessagingEvent.UploadEvent.UploadType.Success;
                }
                catch (OperationCanceledException)
                {
                    upload.Status = InstantMessagingEvent.UploadEvent.UploadType.Canceled;
                }
                catch (Exception e)
                {
                    Logger.Warn(e, "Upload <{0}> failed", path);
                    upload.Status = InstantMessagingEvent.UploadEvent.UploadType.Failed;
                }
                EventHandler.PublishInstantMessagingAttachmentEvent(new InstantMessagingEvent
                {
                    Type = InstantMessagingEvent.EventType.Upload,
                    Upload = upload
                });
            });
            return cts;
        }

        #endregion

        #region Internals

        private Uri GetServerUri()
        {
            return new Uri((EncryptionType == IxdefenServletConnector.EncryptionType.Ssl ? "https://" : "http://") + ServerAddress + "/");
        }

        private Uri GetRequestUri(string path)
        {
            // Resolved against the root: "teams/7" gives "/ixdefen-servlets/teams/7", while
            // "/login" stays "/login".
            return new Uri(GetServerUri(), path.StartsWith("/") ? path : IxdefenServletsPath + path);
        }

        private HttpWebRequest CreateRequest(string method, string path, string accept)
        {
            Uri uri = GetRequestUri(path);
            // ServicePointManager.SecurityProtocol is process-wide, so this also reaches every
            // other HttpWebRequest in the process; with None or plain http the value already in
            // place is kept.
            if (EncryptionType == IxdefenServletConnector.EncryptionType.Ssl &&
                _connector.SslProtocols != IxdefenServletConnector.SslProtocolsType.None)
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)_connector.SslProtocols;
            }

            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            // Sharing one container is what carries the login cookies into later requests.
            request.CookieContainer = _cookies;
            // Redirects are handed to the connectors as exceptions instead of being followed.
            request.AllowAutoRedirect = false;
            // Timeout limits getting the request stream and the response, ReadWriteTimeout each
            // read or write on those streams.
            request.Timeout = _timeoutMilliseconds;
            request.ReadWriteTimeout = _timeoutMilliseconds;
            request.UserAgent = _connector.UserAgent;
            request.Accept = accept;
            // Read once so both headers carry the same id even if UpdateUserId runs meanwhile.
            string userId = _userId;
            if (!string.IsNullOrEmpty(userId))
            {
                request.Headers["OSC_USERID"] = userId;
                // Base64 of the UTF-8 bytes lets ids with non-ASCII characters travel in a header;
                // "ab" becomes "YWI=".
                request.Headers["OSC_USERID_BASE64"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(userId));
            }
            return request;
        }

        /// <summary>
        /// A byte array is sent as it is, a string with a non-JSON content type as its UTF-8
        /// text, anything else as JSON. A null body sends an empty request.
        /// </summary>
        private HttpWebResponse Send(string method, string path, object body, string contentType, string accept)
        {
            Logger.Trace(">>> {0} <{1}>", method, path);
            HttpWebRequest request = CreateRequest(method, path, accept);
            // GET writes no body and sets no content type.
            if (method != "GET")
            {
                // StartsWith lets "application/json; charset=utf-8" count as JSON, and a string
                // with a JSON type is serialized, so the string abc is sent with its JSON quotes.
                byte[] data;
                if (body == null)
                    data = new byte[0];
                else if (body is byte[])
                    data = (byte[])body;
                else if (body is string && !(contentType ?? ContentTypeJson).StartsWith(ContentTypeJson))
                    data = Encoding.UTF8.GetBytes((string)body);
                else
                    data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body, _settings));

                // Content type and length are set even for an empty body.
                request.ContentType = contentType ?? ContentTypeJson;
                request.ContentLength = data.Length;
                // The request stream is only opened when there is something to write.
                if (data.Length > 0)
                {
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
            }
            return GetResponse(request);
        }

        /// <summary>
        /// Returns the response of a 200; every other status is thrown.
        /// </summary>
        private HttpWebResponse GetResponse(HttpWebRequest request)
        {
            HttpWebResponse response;
            WebException webException = null;
            try
            {
                // Statuses the framework counts as errors come back as a WebException carrying the
                // response, others return normally; both paths meet below.
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                response = e.Response as HttpWebResponse;
                // No response means the server was not reached or did not answer, as with a failed
                // name lookup, connection, TLS handshake or a timeout.
                if (response == null)
                {
                    Logger.Warn("{0} <{1}> failed: <{2}>", request.Method, request.RequestUri, e.Message);
                    throw new IxdefenServletConnectorException(e.Message, e);
                }
                // Kept as the inner exception of the error status exceptions.
                webException = e;
            }

            Logger.Trace("<<< {0} <{1}> -> <{2}>", request.Method, request.RequestUri, (int)response.StatusCode);
            // Only 200 counts as success; 201 and 204 also go on to ThrowForStatus.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response;
            }

            // ThrowForStatus throws in every case, so the using disposes the response on the way
            // out and the return below is never reached.
            using (response)
            {
                ThrowForStatus(request, response, webException);
            }
            return null;
        }

        private void ThrowForStatus(HttpWebRequest request, HttpWebResponse response, WebException webException)
        {
            // Example: "POST /ixdefen-servlets/teams answered 404 Not Found".
            string message = string.Format("{0} {1} answered {2} {3}", request.Method, request.RequestUri.AbsolutePath,
                (int)response.StatusCode, response.StatusDescription);
            Uri location = GetLocation(request, response);
            // Read before the switch so CreatedException can carry the body; this also disposes
            // the response.
            string body = ReadString(response);
            switch (response.StatusCode)
            {
                // These five statuses are thrown without parsing the body and without a warning
                // log, so connectors can catch them as ordinary outcomes.
                case HttpStatusCode.Created:
                    throw new CreatedException(location, body, message);
                case HttpStatusCode.NoContent:
                    throw new NoContentException(message);
                case HttpStatusCode.Found:
                    throw new FoundException(location, message);
                case HttpStatusCode.NotModified:
                    throw new NotModifiedException(message);
                case HttpStatusCode.TemporaryRedirect:
                    throw new TemporaryRedirectException(location, message);
            }

            // Null when the body is blank or not JSON of that shape; GetErrorCodes then gives an
            // empty list.
            ErrorObject errorObject = ParseErrorObject(body);
            List<ErrorCode> errorCodes = GetErrorCodes(errorObject);
            Logger.Warn("{0}: <{1}>", message, body);
            switch (response.StatusCode)
            {
                case HttpStatusCode.BadRequest:
                    throw new BadRequestException(message, errorCodes, errorObject, webException);
                case HttpStatusCode.Unauthorized:
                    throw new AuthorizationException(message, errorCodes, errorObject, webException);
                case HttpStatusCode.Forbidden:
                    throw new ForbiddenException(message, errorCodes, errorObject, webException);
                case HttpStatusCode.NotFound:
                    throw new NotFoundException(message, errorCodes, errorObject, webException);
                case HttpStatusCode.NotAcceptable:
                    throw new NotAcceptableException(message, errorCodes, errorObject, webException);
                case HttpStatusCode.Conflict:
                    throw new ConflictException(message, errorCodes, errorObject, webException);
                case HttpStatusCode.UnsupportedMediaType:
                    throw new UnsupportedMediaTypeException(message, errorCodes, errorObject, webException);
                case HttpStatusCode.InternalServerError:
                    throw new InternalServerErrorException(message, errorCodes, errorObject, webException);
                // Any other status, e.g. 301 or 503, gets the base exception with no error codes.
                default:
                    throw new IxdefenServletConnectorException(message, webException);
            }
        }

        private static ErrorObject ParseErrorObject(string body)
        {
            // A blank body gives null without trying to parse.
            if (string.IsNullOrWhiteSpace(body)) return null;
            try
            {
                return JsonConvert.DeserializeObject<ErrorObject>(body);
            }
            catch (JsonException e)
            {
                // JsonException covers both unreadable JSON and JSON that does not fit
                // ErrorObject, e.g. an HTML error page; either way no codes are reported.
                Logger.Debug("Error body is not an error code list: <{0}>", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Never null, so an empty list means the server named no error. A key is looked up by
        /// ErrorCodeMapper ("_error.Area-Name_") and else by the member name itself; keys known
        /// by neither are left out.
        /// </summary>
        private static List<ErrorCode> GetErrorCodes(ErrorObject errorObject)
        {
            var result = new List<ErrorCode>();
            if (errorObject == null || errorObject.ErrorCodes == null) return result;
            foreach (Error error in errorObject.ErrorCodes)
            {
                // Null entries and entries without an id are skipped.
                if (error == null || string.IsNullOrEmpty(error.Id)) continue;
                ErrorCode? errorCode = ErrorCodeMapper.GetErrorCode(error.Id);
                ErrorCode byName;
                // TryParse also accepts numbers and comma lists such as "5"; IsDefined rejects a
                // value with no member of its own. Case must match exactly.
                if (errorCode == null && Enum.TryParse(error.Id, false, out byName) && Enum.IsDefined(typeof(ErrorCode), byName))
                {
                    errorCode = byName;
                }
                // The order and duplicates of the server's list are kept.
                if (errorCode.HasValue) result.Add(errorCode.Value);
                else Logger.Debug("Unknown error key <{0}>", error.Id);
            }
            return result;
        }

        private static Uri GetLocation(HttpWebRequest request, HttpWebResponse response)
        {
            string location = response.Headers[HttpResponseHeader.Location];
            // Statuses without a Location header give null.
            if (string.IsNullOrEmpty(location)) return null;
            // A relative Location is resolved against the request URI; an absolute one is taken as
            // is.
            return new Uri(request.RequestUri, location);
        }

        private static string GetFileName(HttpWebResponse response)
        {
            string disposition = response.Headers["Content-Disposition"];
            if (!string.IsNullOrEmpty(disposition))
            {
                try
                {
                    // ContentDisposition turns "attachment; filename=a.pdf" into "a.pdf" and
                    // throws FormatException on a malformed header.
                    string fileName = new ContentDisposition(disposition).FileName;
                    if (!string.IsNullOrEmpty(fileName)) return fileName;
                }
                catch (FormatException)
                {
                    Logger.Debug("Unreadable Content-Disposition <{0}>", disposition);
                }
            }
            // Redirects are not followed, so ResponseUri is the request's own URI:
            // ".../files/a.png" gives "a.png", and a path ending in '/' gives an empty name.
            return response.ResponseUri.AbsolutePath.Split('/').Last();
        }

        private static string ReadString(HttpWebResponse response)
        {
            // Decoded as UTF-8 whatever charset the response names; disposing here means the
            // caller must not use the response afterwards.
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static int? GetPercentage(long transferred, long? total)
        {
            // An unknown or zero total gives null, which also avoids dividing by zero.
            if (total == null || total.Value <= 0) return null;
            // Integer division truncates, so 16384 of 20000 gives 81, and 100 appears only when
            // everything is transferred.
            return (int)(transferred * 100 / total.Value);
        }

        private void PublishProgress(HttpProgressEvent progress)
        {
            // Serialized with the null-dropping settings, so an unknown TotalBytes is left out of
            // the event.
            EventHandler.ConvertAndPublish(JsonConvert.SerializeObject(progress, _settings), EventType.HttpProgress);
        }

        #endregion
    }
}
