// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UcServer
{
    /// <summary>Contacts, call control with conferences, and the journal the calls leave.</summary>
    public partial class ServletApi
    {
        private const string PersonalConnector = "personal";
        private const string GlobalConnector = "svc-globalcontactlist";

        private readonly Store _contacts = new Store("contactId", "contact-", true);
        private readonly Store _groups = new Store("groupId", "group-");
        private readonly Dictionary<string, byte[]> _images = new Dictionary<string, byte[]>();
        private readonly Store _calls = new Store("connectionId", "call-");
        private readonly Store _conferences = new Store("conferenceId", "conference-", true);
        private readonly Store _journal = new Store("recordId", "record-", true);

        private ApiReply Contacts(ApiRequest r)
        {
            string[] s = r.Segments;
            string path = r.Path;
            if (path == "contacts" && r.Method == "GET") return ApiReply.List(_contacts.Items);
            if (path == "contacts/connectors" && r.Method == "GET")
            {
                return ApiReply.Ok(new JArray(new JObject
                {
                    ["connectorId"] = PersonalConnector, ["displayName"] = "Personal contacts",
                    ["accessMode"] = "WRITE", ["connectorType"] = "PERSONAL"
                }, new JObject
                {
                    ["connectorId"] = GlobalConnector, ["displayName"] = "Global contact list", ["accessMode"] = "READ", ["connectorType"] = "PUBLIC"
                }));
            }
            if (path == "contacts/search" && r.Method == "POST")
            {
                var filter = (JObject)r.Json;
                IEnumerable<JObject> found = Search(filter);
                int limit;
                if (int.TryParse((string)filter["limit"], out limit) && limit > 0) found = found.Take(limit);
                return ApiReply.List(found);
            }
            if (path == "contacts/search/im" && r.Method == "POST")
            {
                JObject contact = Search((JObject)r.Json).FirstOrDefault();
                return contact == null ? ApiReply.With(204) : ApiReply.Ok(contact);
            }
            if (path == "contacts/sync" && r.Method == "PUT") return ApiReply.Ok(null);
            if (s.Length == 3 && s[1] == "img") return ContactImage(r, s[2]);
            if (s.Length >= 2 && s[1] == "groups") return Collection(r, _groups, 2, 2, "contacts/groups", null);
            if (s.Length == 3 && s[1] == "id" && r.Method == "GET" && s[2] == (string)_user["contactId"] && _contacts.Get(s[2]) == null)
            {
                return ApiReply.Ok(OwnContact());
            }
            if (s.Length >= 2 && s[1] == "id")
            {
                return Collection(r, _contacts, 2, 2, "contacts/id", (change, contact) =>
                {
                    if (change == "removed") _images.Remove((string)contact["contactId"]);
                    _push("Contacts", new JObject
                    {
                        ["type"] = "CONTACT_LIST_CHANGED",
                        ["contactListChangedEvent"] = new JObject
                        {
                            ["userId"] = _userId, ["contactId"] = contact["contactId"], ["eventType"] = "CONTACT_LIST_CHANGED"
                        }
                    });
                });
            }
            return NotServed(r);
        }

        /// <summary>
        /// Every field set in the filter must match: names and the other texts as a
        /// case-insensitive part, numbers by their digits; the connectors named choose the personal
        /// contacts and the global contact list (no connector: the personal ones).
        /// </summary>
        private IEnumerable<JObject> Search(JObject filter)
        {
            var connectors = (filter["connectorIds"] as JArray ?? new JArray()).Values<string>().ToList();
            IEnumerable<JObject> held = connectors.Count == 0 || connectors.Contains(PersonalConnector) ? _contacts.Items : new JObject[0];
            if (connectors.Contains(GlobalConnector)) held = held.Concat(_passwords.Keys.Select(UserContact));
            return held.Where(c =>
                (filter["name"] as JArray ?? new JArray()).Values<string>().All(n => Has(c, n, "firstName", "lastName", "displayName")) &&
                Has(c, (string)filter["firstName"], "firstName") &&
                Has(c, (string)filter["lastName"], "lastName") &&
                Has(c, (string)filter["mail"], "workEmail", "homeEmail") &&
                Has(c, (string)filter["imAddress"], "imaddress") &&
                Has(c, (string)filter["userId"], "presenceuid") &&
                Has(c, (string)filter["department"], "department") &&
                Has(c, (string)filter["company"], "company") &&
                Has(c, (string)filter["location"], "location") &&
                HasNumber(c, (string)filter["phoneNumber"]));
        }

        /// <summary>A user's entry of the global contact list; the server's user's from its data.</summary>
        private JObject UserContact(string user)
        {
            if (user == _userId) return OwnContact();
            return new JObject
            {
                ["contactId"] = "contact-" + user, ["displayName"] = user, ["lastName"] = user, ["workEmail"] = user + "@uc.local",
                ["imaddress"] = user + "@uc.local", ["presenceuid"] = user
            };
        }

        /// <summary>The user's own entry of the global contact list, from the user's data.</summary>
        private JObject OwnContact()
        {
            return new JObject
            {
                ["contactId"] = _user["contactId"], ["displayName"] = _user["displayName"], ["lastName"] = _userId,
                ["workEmail"] = _user["mailAddress"], ["imaddress"] = _user["imAddress"], ["presenceuid"] = _userId,
                ["businessPhone"] = _user["businessphone"], ["presenceState"] = _user["state"].DeepClone()
            };
        }

        private static bool Has(JObject contact, string text, params string[] keys)
        {
            return string.IsNullOrEmpty(text) || keys.Any(k =>
                ((string)contact[k] ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static bool HasNumber(JObject contact, string number)
        {
            if (string.IsNullOrEmpty(number)) return true;
            string digits = Digits(number);
            return new[] { "businessPhone", "businessPhone2", "homePhone", "mobilePhone", "videoPhone" }
                .Any(k => contact[k] != null && Digits((string)contact[k]).EndsWith(digits));
        }

        private static string Digits(string number)
        {
            return new string(number.Where(char.IsDigit).ToArray());
        }

        private ApiReply ContactImage(ApiRequest r, string contactId)
        {
            JObject contact = _contacts.Get(contactId);
            if (contact == null) return ApiReply.Error(404, "_error.Contacts-NotFound_");
            switch (r.Method)
            {
                case "POST":
                    if (r.ContentType == null || !r.ContentType.StartsWith("image/png")) return ApiReply.With(415);
                    _images[contactId] = r.Body;
                    contact["hasPicture"] = true;
                    return ApiReply.Ok(null);
                case "GET":
                    byte[] image;
                    if (!_images.TryGetValue(contactId, out image)) return ApiReply.Error(404, "_error.Contacts-NotFound_");
                    return new ApiReply { Body = image, ContentType = "image/png" };
            }
            return NotServed(r);
        }

        private ApiReply CallControl(ApiRequest r)
        {
            string[] s = r.Segments;
            if (r.Path == "callcontrol/control" && r.Method == "POST") return Control((JObject)r.Json);
            if (s.Length >= 2 && s[1] == "conf")
            {
                if (s.Length == 3 && s[2] == "conferenceBridges")
                {
                    return ApiReply.Ok(new JObject { ["confBridges"] = new JArray("+4989700900") });
                }
                if (s.Length == 4 && s[2] == "occ")
                {
                    return _conferences.Get(s[3]) == null ? ApiReply.Error(404, "_error.Conference-NotFound_") : ApiReply.Ok(null);
                }
                if (s.Length == 2 && r.Method == "POST")
                {
                    var conference = (JObject)r.Json;
                    conference["creator"] = new JObject { ["userId"] = _userId };
                    conference["isDeletable"] = true;
                    conference["state"] = "CREATED";
                }
                return Collection(r, _conferences, 2, 2, "callcontrol/conf", (change, conference) =>
                    _push("Conferences", new JObject
                    {
                        ["cause"] = change == "added" ? "CREATED" : change == "removed" ? "DELETED" : "MODIFIED",
                        ["conferenceId"] = conference["conferenceId"], ["title"] = conference["title"]
                    }));
            }
            return NotServed(r);
        }

        /// <summary>
        /// One action a request, named by the one key set in the body. The calls are the user's:
        /// one the user makes is connected at once (there is no far end to ring); another user's
        /// call to the user's number rings (ALERTING) until the user accepts it. A call stands until
        /// either side drops it or the user transfers it, which leaves the user's journal record:
        /// outgoing or incoming, not responding when it was never answered.
        /// </summary>
        private ApiReply Control(JObject action)
        {
            JProperty command = action.Properties().FirstOrDefault();
            if (command == null) return ApiReply.Error(400, "_error.CallControl-NoAction_");
            var args = command.Value as JObject ?? new JObject();
            JObject call = args["callId"] == null ? null : _calls.Get((string)args["callId"]);
            if (call != null && _caller != _userId && (string)call["caller"] != _caller) call = null;

            switch (command.Name)
            {
                case "snapshotCallInfo":
                    return ApiReply.Ok(CallInfo(_caller));
                case "snapshotConference":
                    JObject conference = _conferences.Get((string)args["conferenceId"]);
                    return conference == null ? ApiReply.Error(404, "_error.Conference-NotFound_") : ApiReply.Ok(conference);
                case "makeCall":
                    var numbers = args["calledNumbers"] as JArray;
                    if (numbers == null || numbers.Count == 0) return ApiReply.Error(400, "_error.CallControl-NoNumber_");
                    if (_caller != _userId)
                    {
                        if (Digits((string)numbers[0]) != Digits((string)_user["businessphone"])) return ApiReply.Error(404, "_error.CallControl-DeviceNotFound_");
                        _calls.Add(new JObject
                        {
                            ["devB"] = args["prefDevice"] ?? _caller, ["typeDevB"] = "STANDARD", ["state"] = "ALERTING", ["direction"] = "IN",
                            ["device"] = _user["businessphone"], ["startTime"] = Now, ["active"] = false, ["visible"] = true, ["caller"] = _caller
                        });
                        break;
                    }
                    _calls.Add(new JObject
                    {
                        ["devB"] = numbers[0], ["typeDevB"] = "STANDARD", ["state"] = "CONNECTED", ["direction"] = "OUT",
                        ["device"] = args["prefDevice"] ?? _user["businessphone"], ["startTime"] = Now,
                        ["active"] = true, ["visible"] = true
                    });
                    break;
                case "acceptCall":
                    if (call == null || (string)call["state"] != "ALERTING") return ApiReply.Error(404, "_error.CallControl-CallNotFound_");
                    call["state"] = "CONNECTED";
                    call["active"] = true;
                    break;
                case "holdCall":
                case "retrieveCall":
                    if (call == null) return ApiReply.Error(404, "_error.CallControl-CallNotFound_");
                    call["state"] = command.Name == "holdCall" ? "HOLD" : "CONNECTED";
                    call["active"] = command.Name != "holdCall";
                    break;
                case "dropCall":
                case "transferCall":
                    if (call == null) return ApiReply.Error(404, "_error.CallControl-CallNotFound_");
                    _calls.Remove((string)call["connectionId"]);
                    JObject record = _journal.Add(new JObject
                    {
                        ["userId"] = _userId, ["deviceA"] = call["device"], ["deviceB"] = call["devB"],
                        ["deviceC"] = args["transferTo"], ["direction"] = (string)call["direction"] == "IN" ? "INCOMING" : "OUTGOING",
                        ["callType"] = (string)call["state"] == "ALERTING" ? "NOT_RESPONDING" : "NORMAL",
                        ["createdTime"] = (long)call["startTime"] / 1000, ["duration"] = ((Now - (long)call["startTime"]) / 1000).ToString(),
                        ["callerInfoB"] = new JArray(new JObject { ["normalizedNumber"] = call["devB"] })
                    });
                    _push("Journal", new JObject { ["type"] = "ADDED", ["addedEvent"] = new JObject { ["addedEntry"] = record } });
                    break;
                default:
                    return ApiReply.Error(400, "_error.CallControl-ActionNotSupported_");
            }
            _push("CallControl", CallInfo(_userId));
            return ApiReply.Ok(null);
        }

        /// <summary>The user's calls, or those another user made to the user.</summary>
        private JObject CallInfo(string user)
        {
            return new JObject { ["device"] = _user["businessphone"], ["calls"] = new JArray(_calls.Items.Where(c => user == _userId || (string)c["caller"] == user)) };
        }

        /// <summary>POST journal/ filters by direction (ALL, OUTGOING, INCOMING, MISSED), newest first.</summary>
        private ApiReply Journal(ApiRequest r)
        {
            string[] s = r.Segments;
            if (s.Length == 1 && r.Method == "POST")
            {
                var filter = r.Json as JObject ?? new JObject();
                string type = (string)filter["type"] ?? "ALL";
                IEnumerable<JObject> records = _journal.Items
                    .Where(e => type == "ALL" || (string)e["direction"] == type || (type == "MISSED" && (string)e["callType"] == "NOT_RESPONDING"))
                    .OrderByDescending(e => (long)e["createdTime"]);
                int max;
                if (int.TryParse((string)filter["maxResults"], out max) && max > 0) records = records.Take(max);
                return ApiReply.List(records);
            }
            if (s.Length == 3 && r.Method == "GET")
            {
                JObject record = _journal.Get(s[2]);
                return record == null ? ApiReply.Error(404, "_error.Journal-NotFound_") : ApiReply.Ok(new JArray(record));
            }
            if (r.Path == "journal/filter/contactid" && r.Method == "POST")
            {
                var ids = (r.Json["contactIds"] as JArray ?? new JArray()).Values<string>().ToList();
                return ApiReply.List(_journal.Items.Where(e => ids.Contains((string)e["contactIdB"])));
            }
            return Collection(r, _journal, 1, 2, "journal/id", (change, record) =>
                _push("Journal", new JObject { ["type"] = "DELETED", ["deletedEvent"] = new JObject { ["recordIds"] = new JArray(record["recordId"]) } }));
        }
    }
}
