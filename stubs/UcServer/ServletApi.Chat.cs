// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UcServer
{
    /// <summary>
    /// Instant messaging: group chats with their messages and attachments, each seen by its
    /// participants. A chat left permanently is gone from the list. A message sent is pushed to
    /// the sockets of every participant (NEW_MESSAGE).
    /// </summary>
    public partial class ServletApi
    {
        private readonly Store _chats = new Store("groupChatId", "chat-");
        private readonly Dictionary<string, JObject> _attachments = new Dictionary<string, JObject>();
        private readonly Dictionary<string, byte[]> _attachmentData = new Dictionary<string, byte[]>();
        private int _nextMessage;

        private ApiReply Chat(ApiRequest r)
        {
            string[] s = r.Segments;
            string command = s.Length > 1 ? s[1] : "";
            JObject body = r.Json as JObject ?? new JObject();
            if (r.Path == "imchat/file/list" && r.Method == "POST") return AttachmentList(body);
            if (command == "file" && s.Length == 3) return Attachment(r, s[2]);
            if (command == "id" && s.Length >= 3) return ChatById(r, s, body);
            switch (r.Method + " " + command)
            {
                case "POST login":
                case "POST logoff":
                case "POST counter":
                    return ApiReply.Ok(null);
                case "POST ":
                    var create = (JObject)body["createChat"];
                    if (create == null) return ApiReply.Error(400, "_error.IM-NoCreateChat_");
                    JObject chat = _chats.Add(NewChat(create));
                    return ApiReply.Created("imchat/id/" + chat["groupChatId"], null);
                case "DELETE ":
                    return ApiReply.Ok(null);
                case "POST leaveChatPermanently":
                    return _chats.Remove(s[2]) == null ? ApiReply.Error(404, "_error.IM-ChatNotFound_") : ApiReply.Ok(null);
                case "POST chatList":
                    if (!_chats.Items.Any(c => Joined(c) != null)) return ApiReply.With(204);
                    return ApiReply.Ok(new JObject { ["userId"] = _caller, ["chatHistory"] = new JArray(_chats.Items.Where(c => Joined(c) != null).Select(ChatEntry)), ["nextPageIndex"] = -1 });
                case "POST chatContents":
                    JObject read = Joined(_chats.Get((string)body["groupChatId"] ?? ""));
                    if (read == null || !read["messages"].HasValues) return ApiReply.With(204);
                    return ApiReply.Ok(new JObject
                    {
                        ["userId"] = _caller, ["groupChatId"] = read["groupChatId"], ["content"] = read["messages"], ["nextPageIndex"] = -1
                    });
                case "POST file":
                    string url = "attachment-" + (_attachments.Count + 1);
                    _attachments[url] = new JObject
                    {
                        ["groupChatId"] = body["groupChatId"], ["fileName"] = body["fileName"], ["contentType"] = body["contentType"],
                        ["size"] = body["fileSize"], ["url"] = url, ["message"] = body["message"]
                    };
                    return ApiReply.Ok(new JObject { ["userId"] = _userId, ["groupChatId"] = body["groupChatId"], ["uploadUrl"] = url });
            }
            return NotServed(r);
        }

        private JObject NewChat(JObject create)
        {
            var participants = new JArray(_caller);
            foreach (string p in (create["participants"] as JArray ?? new JArray()).Values<string>()) if (p != _caller) participants.Add(p);
            return new JObject
            {
                ["groupChatName"] = create["chatName"], ["participants"] = participants, ["startDate"] = Now, ["messages"] = new JArray()
            };
        }

        /// <summary>The chat when the caller takes part in it, else null.</summary>
        private JObject Joined(JObject chat)
        {
            return chat != null && chat["participants"].Values<string>().Contains(_caller) ? chat : null;
        }

        private static JObject ChatEntry(JObject chat)
        {
            var entry = new JObject
            {
                ["startDate"] = chat["startDate"], ["participants"] = chat["participants"], ["groupChatId"] = chat["groupChatId"],
                ["groupChatName"] = chat["groupChatName"], ["unreadMsgCounter"] = 0
            };
            JToken last = chat["messages"].LastOrDefault();
            if (last != null) entry["teaser"] = last;
            return entry;
        }

        /// <summary>imchat/id/{chat}[/msg[/{id}]|/add]: messages, participants, typing, leave.</summary>
        private ApiReply ChatById(ApiRequest r, string[] s, JObject body)
        {
            JObject chat = Joined(_chats.Get(s[2]));
            string command = r.Method + " " + (s.Length > 3 ? s[3] : "");
            if (_chats.Get(s[2]) == null && command == "PUT ")
            {
                // Recreating a chat keeps its id.
                _chats.Put(s[2], NewChat((JObject)body["createChat"] ?? new JObject()));
                return ApiReply.Ok(null);
            }
            if (chat == null) return ApiReply.Error(404, "_error.IM-ChatNotFound_");
            var messages = (JArray)chat["messages"];
            switch (command)
            {
                case "POST msg":
                    var send = (JObject)body["sendMessage"];
                    var sent = new JObject
                    {
                        ["messageId"] = (string)send["id"] ?? "message-" + (++_nextMessage), ["date"] = Now, ["userId"] = _caller,
                        ["message"] = send["message"], ["deleted"] = false, ["dateDeleted"] = 0
                    };
                    messages.Add(sent);
                    foreach (string participant in chat["participants"].Values<string>())
                        _pushTo(participant, "InstantMessaging", new JObject
                        {
                            ["type"] = "NEW_MESSAGE",
                            ["newMessage"] = new JObject
                            {
                                ["eventType"] = "NEW_MESSAGE", ["chatId"] = chat["groupChatId"], ["sender"] = _caller, ["messageId"] = sent["messageId"],
                                ["message"] = sent["message"], ["currentCountOfParticipants"] = ((JArray)chat["participants"]).Count
                            }
                        });
                    return ApiReply.Ok(null);
                case "DELETE msg":
                    JObject message = messages.OfType<JObject>().FirstOrDefault(m => (string)m["messageId"] == (s.Length > 4 ? s[4] : null));
                    if (message == null) return ApiReply.Error(404, "_error.IM-MessageNotFound_");
                    message["deleted"] = true;
                    message["dateDeleted"] = Now;
                    return ApiReply.Ok(null);
                case "POST add":
                    var add = (JObject)body["addParticipants"] ?? new JObject();
                    foreach (string p in (add["participants"] as JArray ?? new JArray()).Values<string>()) ((JArray)chat["participants"]).Add(p);
                    if (add["chatName"] != null) chat["groupChatName"] = add["chatName"];
                    return ApiReply.Ok(null);
                case "POST ":
                case "PUT ":
                case "DELETE ":
                    return ApiReply.Ok(null);
            }
            return NotServed(r);
        }

        /// <summary>PUT stores the bytes for a url from POST imchat/file and posts it in the chat.</summary>
        private ApiReply Attachment(ApiRequest r, string url)
        {
            JObject attachment;
            if (!_attachments.TryGetValue(url, out attachment)) return ApiReply.Error(404, "_error.IM-AttachmentNotFound_");
            if (r.Method == "GET")
            {
                byte[] data;
                return _attachmentData.TryGetValue(url, out data)
                    ? new ApiReply { Body = data, ContentType = (string)attachment["contentType"] ?? "application/octet-stream" }
                    : ApiReply.Error(404, "_error.IM-AttachmentNotFound_");
            }
            if (r.Method != "PUT") return NotServed(r);
            JObject chat = _chats.Get(r.Query["chatId"] ?? (string)attachment["groupChatId"] ?? "");
            if (chat == null) return ApiReply.Error(404, "_error.IM-ChatNotFound_");
            _attachmentData[url] = r.Body;
            attachment["size"] = r.Body.Length;
            attachment["date"] = Now;
            ((JArray)chat["messages"]).Add(new JObject
            {
                ["messageId"] = "message-" + (++_nextMessage), ["date"] = Now, ["userId"] = _userId, ["message"] = attachment["message"],
                ["attachment"] = attachment, ["deleted"] = false, ["dateDeleted"] = 0
            });
            return ApiReply.Ok(null);
        }

        private ApiReply AttachmentList(JObject body)
        {
            string chatId = (string)body["groupChatId"];
            return ApiReply.Ok(new JObject
            {
                ["userId"] = _userId, ["groupChatId"] = chatId,
                ["attachments"] = new JArray(_attachments.Values.Where(a => (string)a["groupChatId"] == chatId && _attachmentData.ContainsKey((string)a["url"])))
            });
        }
    }
}
