// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UcServer
{
    /// <summary>
    /// The servlet endpoints, answered from in-memory state for the user the server holds; the
    /// other users who may log on only chat and call. Every request but login needs the session
    /// cookie that login sets; every change that the real server announces is pushed as an event
    /// to the sockets of the user it concerns.
    /// </summary>
    public partial class ServletApi
    {
        private readonly string _userId;
        private readonly Dictionary<string, string> _passwords;
        private readonly Action<string, JToken> _push;
        private readonly Action<string, string, JToken> _pushTo;
        private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();
        private string _caller; // the user of the request being answered
        private readonly object _lock = new object();

        private readonly JObject _user;
        private readonly Dictionary<string, JToken> _documents = new Dictionary<string, JToken>();
        private readonly Store _devices = new Store("id", "device-");
        private readonly Store _deviceLists = new Store("id", "devicelist-");
        private readonly Dictionary<string, string> _preferred; // the preferred device's id, in and out
        private readonly string[] _presenceStates = { "AVAILABLE", "BUSY", "DND", "BE_RIGHT_BACK", "IN_MEETING", "UNAVAILABLE" };

        /// <param name="passwords">every user who may log on (the server's user among them) with the password</param>
        /// <param name="pushTo">sends an event to the sockets of one user</param>
        public ServletApi(string userId, Dictionary<string, string> passwords, Action<string, string, JToken> pushTo)
        {
            _userId = userId;
            _passwords = passwords;
            _pushTo = pushTo;
            _push = (type, content) => pushTo(userId, type, content);
            _user = new JObject
            {
                ["userId"] = userId,
                ["displayName"] = userId,
                ["contactId"] = "contact-" + userId,
                ["imAddress"] = userId + "@uc.local",
                ["mailAddress"] = userId + "@uc.local",
                ["businessphone"] = "+4989700100",
                ["hasVoiceMail"] = true,
                ["state"] = new JObject
                {
                    ["userPresence"] = new JObject { ["state"] = "AVAILABLE", ["isUserSelectable"] = true },
                    ["combinedPresence"] = new JObject { ["state"] = "AVAILABLE", ["isUserSelectable"] = true },
                    ["stateMessage"] = ""
                }
            };
            // the user's business phone is the first device and the preferred one both ways
            string phone = (string)_devices.Add(new JObject
            {
                ["address"] = _user["businessphone"], ["type"] = "BUSINESS_PHONE", ["name"] = "Business phone", ["deletable"] = false, ["preferable"] = true
            })["id"];
            _preferred = new Dictionary<string, string> { ["inBoundPreferredDevice"] = phone, ["outBoundPreferredDevice"] = phone };
            foreach (string document in new[] { "user/settings", "user/extendedsettings", "user/mobile/timezone", "rules/forwarding" })
            {
                _documents[document] = new JObject();
            }
            _documents["client/config"] = new JObject
            {
                ["configuration"] = new JArray(new JObject { ["key"] = "server.user", ["value"] = userId },
                    new JObject { ["key"] = "allowresetpassword", ["value"] = "true" })
            };
        }

        /// <summary>The user logged on in the session; null for no session.</summary>
        public string SessionUser(string sessionId)
        {
            string user;
            lock (_lock) return sessionId != null && _sessions.TryGetValue(sessionId, out user) ? user : null;
        }

        public ApiReply Handle(ApiRequest r)
        {
            lock (_lock)
            {
                string area = r.Segments.Length == 0 ? "" : r.Segments[0];
                if (area == "login" && r.Method == "POST") return Login(r);
                if (r.Method + " " + r.Path == "GET client/config") return Client(r); // read before the login
                if (r.Method + " " + r.Path == "POST user/password/reset") return ResetPassword((JObject)r.Json);
                if (!_sessions.TryGetValue(r.SessionId ?? "", out _caller)) return ApiReply.With(401);
                if (_caller != _userId && area != "imchat" && area != "callcontrol" && r.Path != "user/presence") return ApiReply.Error(403, "_error.Global-Forbidden_");
                ApiReply conference = Conference(r); // ServletApi.Conference.cs
                if (conference != null) return conference;
                switch (area)
                {
                    case "logoff":
                        _sessions.Remove(r.SessionId);
                        return ApiReply.Ok(null);
                    // The version is a fixed literal and buildTime is the moment this type was
                    // first initialized in the process, whereas a real server reports its own
                    // release and build time.
                    case "": return ApiReply.Ok(new JObject { ["version"] = "V10.3-5", ["buildTime"] = StartTime });
                    case "status":
                        // Every listed service is always reported as connected since that same
                        // start time, so a client never sees a service go down here, unlike a real
                        // server whose services can disconnect.
                        return ApiReply.Ok(new JObject
                        {
                            ["status"] = new JArray(new[] { "CONTACT", "JOURNAL", "PRESENCE", "CALLCONTROL", "VOICEMAIL" }
                                .Select(s => new JObject { ["service"] = s, ["status"] = true, ["connectedTimestamp"] = StartMillis }))
                        });
                    case "client": return Client(r);
                    case "user": return User(r);
                    case "rules": return Rules(r);
                    case "tellmewhen": return TellMeWhen(r);
                    case "contacts": return Contacts(r);
                    case "team": return Team(r);
                    case "callcontrol": return CallControl(r);
                    case "journal": return Journal(r);
                    case "voicemail": return Voicemail(r);
                    case "imchat": return Chat(r);
                }
                return NotServed(r);
            }
        }

        private static readonly DateTime Started = DateTime.UtcNow;
        private static string StartTime { get { return Started.ToString("o"); } }
        private static long StartMillis { get { return (long)(Started - new DateTime(1970, 1, 1)).TotalMilliseconds; } }
        private static long Now { get { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds; } }

        private static ApiReply NotServed(ApiRequest r)
        {
            return ApiReply.Error(404, "_error.Global-NotFound_");
        }

        /// <summary>The password arrives as Base64 of its UTF-8 bytes.</summary>
        private ApiReply Login(ApiRequest r)
        {
            var body = (JObject)r.Json;
            string password;
            try
            {
                password = Encoding.UTF8.GetString(Convert.FromBase64String((string)body["password"] ?? ""));
            }
            catch (FormatException)
            {
                return ApiReply.Error(400, "_error.Global-BadRequest_");
            }
            string known;
            if (!_passwords.TryGetValue((string)body["userId"] ?? "", out known) || password != known)
            {
                Console.WriteLine("login refused for {0}", body["userId"]);
                return ApiReply.Error(401, "LOGIN_AUTH_PASSWORD_WRONG");
            }
            string session = Guid.NewGuid().ToString("N");
            _sessions[session] = (string)body["userId"];
            var reply = ApiReply.Ok(null);
            reply.SetSession = session;
            return reply;
        }

        /// <summary>Mails the user a link to set a new password, when the address given is the user's.</summary>
        private ApiReply ResetPassword(JObject body)
        {
            if ((string)body?["data"] != (string)_user["mailAddress"]) return ApiReply.Error(404, "_error.User-NotFound_");
            // Nothing is mailed in this stub: a matching address only writes a console line and
            // answers OK, where the real server sends the user the reset link.
            Console.WriteLine("password reset mail sent to {0}", _user["mailAddress"]);
            return ApiReply.Ok(null);
        }

        private ApiReply Client(ApiRequest r)
        {
            switch (r.Method + " " + r.Path)
            {
                case "GET client/config": return ApiReply.Ok(_documents["client/config"]);
                case "POST client/report":
                    Console.WriteLine("client report: {0}", r.Text);
                    return ApiReply.Ok(null);
                // The add-in version is fixed at 1.0.0 in this stub, whatever the client asks
                // about, where a real server answers the version of the add-ins it offers for
                // download.
                case "GET client/download/addins-version": return ApiReply.Text("1.0.0");
            }
            return NotServed(r);
        }

        private ApiReply User(ApiRequest r)
        {
            string path = r.Path;
            if (path == "user" && r.Method == "GET") return ApiReply.Ok(_user);
            if (path == "user/presence/states" && r.Method == "GET")
            {
                return ApiReply.Ok(new JArray(_presenceStates.Select(s =>
                    new JObject { ["userPresence"] = new JObject { ["state"] = s, ["isUserSelectable"] = true } })));
            }
            if (path == "user/presence" && r.Method == "PUT") return SetPresence((JObject)r.Json);
            if (path == "user/sendUserGenericMessage" && r.Method == "PUT") return SendUserGenericMessage(r.Json as JObject);
            if (path == "user/presence/statustext")
            {
                var state = (JObject)_user["state"];
                if (r.Method == "GET") return ApiReply.Text((string)state["stateMessage"]);
                if (r.Method == "PUT")
                {
                    state["stateMessage"] = r.Text;
                    PushPresence();
                    return ApiReply.Ok(null);
                }
            }
            if (path == "user/userId/device") return PreferredDevices(r);
            if (path == "user/password" && r.Method == "POST") return ChangePassword((JObject)r.Json);
            if (_documents.ContainsKey(path)) return Document(r, path);
            if (path.StartsWith("user/device"))
            {
                bool list = r.Segments.Length > 2 && r.Segments[2] == "list";
                return Collection(r, list ? _deviceLists : _devices, list ? 3 : 2, list ? 3 : 2, list ? "user/device/list" : "user/device", null);
            }
            return NotServed(r);
        }

        /// <summary>Both passwords arrive as Base64 of their UTF-8 bytes; a wrong current one is refused.</summary>
        private ApiReply ChangePassword(JObject body)
        {
            Func<string, string> decoded = name => Encoding.UTF8.GetString(Convert.FromBase64String((string)body[name] ?? ""));
            if (decoded("currentPassword") != _passwords[_caller]) return ApiReply.Error(400, "_error.User-UserIdOrPasswordWrong_");
            _passwords[_caller] = decoded("newPassword");
            return ApiReply.Ok(null);
        }

        /// <summary>
        /// The user's devices and device lists with the preferred device in and out (a device gone
        /// leaves the first one preferred); PUT chooses them by their ids.
        /// </summary>
        private ApiReply PreferredDevices(ApiRequest r)
        {
            if (r.Method == "PUT")
            {
                foreach (string way in _preferred.Keys.ToList())
                {
                    string id = (string)r.Json?[way]?["id"];
                    if (id == null) continue;
                    if (_devices.Get(id) == null && _deviceLists.Get(id) == null) return ApiReply.Error(404, "_error.User-DeviceNotFound_");
                    _preferred[way] = id;
                }
                return ApiReply.Ok(null);
            }
            if (r.Method != "GET") return NotServed(r);
            var all = _devices.Items.Concat(_deviceLists.Items.Select(l => { var list = (JObject)l.DeepClone(); list["type"] = "NAMED_DEVICE_LIST"; return list; })).ToList();
            var settings = new JObject { ["deviceList"] = new JArray(all) };
            foreach (var way in _preferred) settings[way.Key] = all.FirstOrDefault(d => (string)d["id"] == way.Value) ?? all.FirstOrDefault();
            return ApiReply.Ok(settings);
        }

        /// <summary>
        /// Stores the new user presence (the combined presence follows it) and pushes
        /// USER_PRESENCE_CHANGE; another user's presence only meets the observations of that user.
        /// </summary>
        private ApiReply SetPresence(JObject presence)
        {
            var state = (JObject)_user["state"];
            var userPresence = presence["userPresence"] as JObject;
            if (userPresence == null || !_presenceStates.Contains((string)userPresence["state"]))
            {
                return ApiReply.Error(400, "_error.User-InvalidPresenceState_");
            }
            Observed(_caller, (string)userPresence["state"]); // ServletApi.Rules.cs
            if (_caller != _userId) return ApiReply.Ok(null);
            state["userPresence"] = userPresence.DeepClone();
            state["combinedPresence"] = userPresence.DeepClone();
            if (presence["stateMessage"] != null) state["stateMessage"] = presence["stateMessage"];
            PushPresence();
            return ApiReply.Ok(null);
        }

        private void PushPresence()
        {
            _push("User", new JObject
            {
                ["type"] = "USER_PRESENCE_CHANGE",
                ["presenceChangedEvent"] = new JObject
                {
                    ["presenceuid"] = _userId,
                    ["imaddress"] = _user["imAddress"],
                    ["newState"] = _user["state"].DeepClone(),
                    ["eventType"] = "USER_PRESENCE_CHANGE"
                }
            });
            PushContactPresence(); // ServletApi.Presence.cs
        }

        /// <summary>
        /// Hands the message (type, message) on to the user's sockets as SYNCHRONIZE_CLIENTS with
        /// the action USER_MESSAGE, as the user's other clients hear it.
        /// </summary>
        private ApiReply SendUserGenericMessage(JObject message)
        {
            if ((string)message?["type"] == null) return ApiReply.Error(400, "_error.Global-BadRequest_");
            Console.WriteLine("user message {0}: {1}", message["type"], message["message"]);
            _push("User", new JObject
            {
                ["type"] = "SYNCHRONIZE_CLIENTS",
                ["synchronizeClients"] = new JObject { ["type"] = "USER_MESSAGE", ["message"] = message, ["eventType"] = "SYNCHRONIZE_CLIENTS" }
            });
            return ApiReply.Ok(null);
        }

        /// <summary>A single settings object: PUT replaces it, GET reads it back.</summary>
        private ApiReply Document(ApiRequest r, string path)
        {
            if (r.Method == "GET") return ApiReply.Ok(_documents[path]);
            if (r.Method == "PUT")
            {
                _documents[path] = r.Json ?? new JObject();
                return ApiReply.Ok(null);
            }
            return NotServed(r);
        }

        /// <summary>
        /// CRUD on a store: GET/POST/DELETE on the collection path (listLength segments), GET/PUT/
        /// DELETE on an item whose id stands at segment idIndex. A new item is answered 201 with its
        /// Location (location + "/" + id) and itself.
        /// </summary>
        private ApiReply Collection(ApiRequest r, Store store, int listLength, int idIndex, string location, Action<string, JObject> changed)
        {
            if (r.Segments.Length == listLength)
            {
                switch (r.Method)
                {
                    case "GET": return store.EmptyIsNoContent ? ApiReply.List(store.Items) : ApiReply.Ok(new JArray(store.Items));
                    case "POST":
                        JObject added = store.Add((JObject)r.Json ?? new JObject());
                        string id = (string)added[store.IdKey];
                        if (changed != null) changed("added", added);
                        return ApiReply.Created(location + "/" + id, added);
                    case "DELETE":
                        foreach (JObject item in store.Items) if (changed != null) changed("removed", item);
                        store.Clear();
                        return ApiReply.Ok(null);
                }
            }
            else if (r.Segments.Length == idIndex + 1)
            {
                string id = r.Segments[idIndex];
                JObject item;
                switch (r.Method)
                {
                    case "GET":
                        item = store.Get(id);
                        return item == null ? ApiReply.Error(404, "_error.Global-NotFound_") : ApiReply.Ok(item);
                    case "PUT":
                        item = store.Replace(id, (JObject)r.Json ?? new JObject());
                        if (item == null) return ApiReply.Error(404, "_error.Global-NotFound_");
                        if (changed != null) changed("changed", item);
                        return ApiReply.Ok(item);
                    case "DELETE":
                        item = store.Remove(id);
                        if (item == null) return ApiReply.Error(404, "_error.Global-NotFound_");
                        if (changed != null) changed("removed", item);
                        return ApiReply.Ok(null);
                }
            }
            return NotServed(r);
        }
    }
}
