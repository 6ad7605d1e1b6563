/*
 * Wraps the instant-messaging REST calls of a chat server behind one class. Each public method
 * writes an entry trace with its arguments, builds an action or request object, and sends it
 * through the shared WebRequestHandler under an "imchat/" path. A finally block writes the exit
 * trace, so it appears even when the call throws. Replies come back in two ways. JSON strings are
 * deserialized with Newtonsoft.Json and copied into client-side list and content types by the
 * private converters. Status outcomes arrive as exceptions from the handler, such as
 * CreatedException and NoContentException, which the methods turn into return values.
 */
using Newtonsoft.Json;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using System;
using System.Linq;
using System.Threading;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// Holds no chat or session data between calls: every method builds its own request, and the
    /// only instance state is the request handler.
    /// </summary>
    public class InstantMessagingConnector : IInstantMessagingConnector
    {
        /// <summary>
        /// Shared by every method for the actual HTTP call. The CreatedException and
        /// NoContentException that the methods catch come out of its calls, so some success
        /// outcomes reach this class as exceptions rather than as return values.
        /// </summary>
        private readonly WebRequestHandler _reqHandler;
        
        public InstantMessagingConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }

        /// <summary>
        /// Formats an array for the trace logs only, as comma-joined elements in brackets with no
        /// spaces or quoting. {"a","b"} gives "[a,b]", an empty array gives "[]", and a null array
        /// gives the text "null". A null element appends nothing, so {"a",null} gives "[a,]".
        /// </summary>
        private static string ConvertArrayToString(string[] array)
        {
            if (array == null)
            {
                return "null";
            }
            const char SEPARATION_TOKEN = ',';
            // The capacity is only a starting size: 12 * 7 + 7 = 91 characters, room for about
            // seven twelve-character elements and their separators. StringBuilder grows past it
            // for longer input.
            const int ESTIMATED_ELEMENT_SIZE = 12;
            //          element size * estimated element count + separation tokens
            var sb = new System.Text.StringBuilder(ESTIMATED_ELEMENT_SIZE * 7 + 7);
            sb.Append('[');
            // The flag puts a separator before every element except the first, so no trailing
            // comma has to be trimmed afterwards.
            var addSeparation = false;
            foreach (var value in array)
            {
                if (addSeparation)
                {
                    sb.Append(SEPARATION_TOKEN);
                }
                else
                {
                    addSeparation = true;
                }
                sb.Append(value);
            }
            sb.Append(']');

            return sb.ToString();
        }

        /// <summary>
        /// Posts with no body. Any exception from the handler passes straight to the caller, and
        /// the finally block still writes the exit trace.
        /// </summary>
        public void Login()
        {
            Logger.Trace(">>> Login");

            try
            {
                _reqHandler.TriggerPostRequestStringResponse("imchat/login", null /* no data */);
            }
            finally
            {
                Logger.Trace("<<< Login");
            }
        }
        
        /// <summary>
        /// The new chat's id does not come from a response body. The handler reports the created
        /// status by throwing CreatedException carrying the new resource's location, and the id is
        /// read from that location. If the request completes without that exception, the method
        /// returns the empty string. creator must not be null, because its fields are read for the
        /// entry trace before the try block.
        /// </summary>
        public string CreateChat(PresenceDto creator, string[] participants, string chatName = null)
        {
            Logger.Trace(">>> CreateChat <{0};{1}>, <{2}>, <{3}>",
                         creator.Presenceuid, creator.Imaddress, ConvertArrayToString(participants), chatName);
            var groupChatId = "";
            try
            {
                // Only the CreateChat member of the action is set. The same Action wrapper carries
                // the other chat commands in the other methods, each setting a different member.
                var action = new InstantMessagingAction.Action
                {
                    CreateChat = new InstantMessagingAction.CreateChat
                    {
                        ChatName = chatName,
                        Creator = creator,
                        Participants = participants
                    }
                };
                _reqHandler.TriggerPostRequestStringResponse("imchat/", action);
            }
            catch (CreatedException ex)
            {
                // Without a location path there is no id to return, so the method throws instead
                // of returning an empty id for a chat that was created.
                if (ex.GetLocation() == null || string.IsNullOrEmpty(ex.GetLocation().AbsolutePath))
                {
                    var msg = "Chat was created but it's location is missing";
                    Logger.Warn(msg);
                    throw new IxdefenServletConnectorException(msg);
                }
                // Takes the text after the final slash as the id. For example, a location path of
                // /imchat/id/abc123 splits into "", "imchat", "id", "abc123" and yields abc123.
                groupChatId = ex.GetLocation().AbsolutePath.Split('/').Last();
            }
            finally
            {
                // groupChatId is still the empty string here when the request threw anything other
                // than CreatedException, so the exit trace shows no id in that case.
                Logger.Trace(
                    "<<< CreateChat <{0};{1}>, <{2}>, <{3}> -> <{4}>",
                    creator.Presenceuid, creator.Imaddress, ConvertArrayToString(participants), chatName, groupChatId);
            }

            return groupChatId;
        }

        /// <summary>
        /// Sends the same create payload as CreateChat, but as a PUT addressed to the given chatId
        /// instead of to the collection path. A CreatedException without a location path is turned
        /// into IxdefenServletConnectorException, just as in CreateChat.
        /// </summary>
        public void RecreateChat(PresenceDto creator, string[] participants, string chatId, string chatName = null)
        {
            Logger.Trace(">>> RecreateChat <{0};{1}>, <{2}>, <{3}>, <{4}>",
                creator.Presenceuid, creator.Imaddress, ConvertArrayToString(participants), chatId, chatName);
            var groupChatId = "";
            try
            {
                var action = new InstantMessagingAction.Action
                {
                    CreateChat = new InstantMessagingAction.CreateChat
                    {
                        ChatName = chatName,
                        Creator = creator,
                        Participants = participants
                    }
                };
                // chatId is concatenated into the path as is, so it must already be a valid path
                // segment.
                _reqHandler.TriggerPutRequestStringResponse("imchat/id/" + chatId, action);
            }
            catch (CreatedException ex)
            {
                if (ex.GetLocation() == null || string.IsNullOrEmpty(ex.GetLocation().AbsolutePath))
                {
                    var msg = "Chat was created but it's location is missing";
                    Logger.Warn(msg);
                    throw new IxdefenServletConnectorException(msg);
                }
                groupChatId = ex.GetLocation().AbsolutePath.Split('/').Last();
            }
            finally
            {
                Logger.Trace(
                    "<<< RecreateChat <{0};{1}>, <{2}>, <{3}>, <{4}> -> <{5}>",
                    creator.Presenceuid, creator.Imaddress, ConvertArrayToString(participants), chatId, chatName, groupChatId);
            }
        }

        /// <summary>
        /// Posts the typing status to the chat's base path. RecreateChat sends PUT and LeaveChat
        /// sends DELETE to the same path, so only the HTTP method and the action member that is set
        /// tell these calls apart.
        /// </summary>
        public void IndicateTyping(IndicateTyping.Status status, string chatId)
        {
            Logger.Trace(
                ">>> IndicateTyping <{0}>, <{1}>", status, chatId);

            try
            {
                var action = new InstantMessagingAction.Action
                {
                    IndicateTyping = new IndicateTyping
                    {
                        CurrentStatus = status
                    }
                };

                _reqHandler.TriggerPostRequestStringResponse("imchat/id/" + chatId, action);
            }
            finally
            {
                Logger.Trace(
                    "<<< IndicateTyping <{0}>, <{1}>", status, chatId);
            }
        }

        /// <summary>
        /// Posts to the chat's /add subpath. chatName travels in the same action as the new
        /// participants and may be null.
        /// </summary>
        public void AddParticipants(string[] participants, string chatId, string chatName = null)
        {
            Logger.Trace(
                ">>> AddParticipants <{0}>, <{1}>, <{2}>", ConvertArrayToString(participants), chatId, chatName);

            try
            {
                var action = new InstantMessagingAction.Action
                {
                    AddParticipants = new InstantMessagingAction.AddParticipants
                    {
                        Participants = participants,
                        ChatName = chatName
                    }
                };

                _reqHandler.TriggerPostRequestStringResponse("imchat/id/" + chatId + "/add", action);
            }
            finally
            {
                Logger.Trace(
                    "<<< AddParticipants <{0}>, <{1}>, <{2}>", ConvertArrayToString(participants), chatId, chatName);
            }
        }

        /// <summary>
        /// The message id is chosen by the caller and sent in the body next to the text. The text
        /// itself is written to the entry and exit traces.
        /// </summary>
        public void SendMessage(string messageId, string message, string chatId)
        {
            Logger.Trace(">>> SendMessage <{0}>, <{1}>, <{2}>", messageId, message, chatId);

            try
            {
                var action = new InstantMessagingAction.Action
                {
                    SendMessage = new InstantMessagingAction.SendMessage
                    {
                        Id = messageId,
                        Message = message
                    }
                };

                _reqHandler.TriggerPostRequestStringResponse("imchat/id/" + chatId + "/msg", action);
            }
            finally
            {
                Logger.Trace(
                    "<<< SendMessage <{0}>, <{1}>, <{2}>", messageId, message, chatId);
            }
        }

        /// <summary>
        /// The message is addressed by path only, with no body. For example, chatId c1 and
        /// messageId m7 give imchat/id/c1/msg/m7.
        /// </summary>
        public void DeleteMessage(string messageId, string chatId)
        {
            Logger.Trace(">>> DeleteMessage <{0}>, <{1}>", messageId, chatId);

            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("imchat/id/" + chatId + "/msg/" + messageId, null /* no data */);
            }
            finally
            {
                Logger.Trace(
                    "<<< DeleteMessage <{0}>, <{1}>", messageId, chatId);
            }
        }

        /// <summary>
        /// Sends DELETE on the chat path. LeaveChatPermanently instead sends POST to a separate
        /// leaveChatPermanently route with the chat id appended.
        /// </summary>
        public void LeaveChat(string chatId)
        {
            Logger.Trace(">>> LeaveChat <{0}>", chatId);

            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("imchat/id/" + chatId, null /* no data */);
            }
            finally
            {
                Logger.Trace("<<< LeaveChat <{0}>", chatId);
            }
        }

        public void LeaveChatPermanently(string chatId)
        {
            Logger.Trace(">>> LeaveChatPermanently <{0}>", chatId);

            try
            {
                _reqHandler.TriggerPostRequestStringResponse("imchat/leaveChatPermanently/" + chatId, null /* no data */);
            }
            finally
            {
                Logger.Trace("<<< LeaveChatleaveChatPermanently <{0}>", chatId);
            }
        }

        /// <summary>
        /// Sends DELETE on the imchat/ collection path itself, with no chat id, unlike LeaveChat.
        /// </summary>
        public void LeaveAllOpenChats()
        {
            Logger.Trace(">>> LeaveAllOpenChats");

            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("imchat/", null /* no data */);
            }
            finally
            {
                Logger.Trace("<<< LeaveAllOpenChats");
            }
        }

        /// <summary>
        /// Fetches one page of the chat list. By default paging starts at index 0 with 20 entries
        /// per page. The NextPageIndex in the result is copied from the server's reply. A
        /// no-content outcome yields an empty list. A malformed body is rethrown as
        /// IxdefenServletConnectorException, with the raw body in the message.
        /// </summary>
        public ChatHistoryList GetChatHistoryList(long nextPageIndex = 0,
                                               int pageSize = 20,
                                               bool reverseSort = false,
                                               string participantId = null,
                                               string groupChatId = null)
        {
            Logger.Trace(">>> GetChatHistoryList <{0}> <{1}> <{2}> <{3}> <{4}>",
                         nextPageIndex, pageSize, reverseSort, participantId, groupChatId);

            // Created before the request, so the no-content path and the exit trace always have a
            // non-null list to use.
            var chatHistoryList = new ChatHistoryList();
            // Declared outside the try so the JsonException handler can put the raw body into its
            // message. It stays empty if the request itself failed before any body arrived.
            var json = "";
            try
            {
                var chatHistoryListRequest = new ChatHistoryListRequest
                {
                    ParticipantId = participantId,
                    GroupChatId = groupChatId,
                    NextPageIndex = nextPageIndex,
                    PageSize = pageSize,
                    ReverseSort = reverseSort
                };

                json = _reqHandler.TriggerPostRequestStringResponse("imchat/chatList", chatHistoryListRequest);
                var response = JsonConvert.DeserializeObject<ChatHistoryListResponse>(json);

                chatHistoryList = ConvertServerResponseToChatHistoryList(response);
                
                return chatHistoryList;
            }
            catch (NoContentException)
            {
                // No content is not an error here: the empty list created above is returned.
                return chatHistoryList;
            }
            catch (JsonException ex)
            {
                var msg = string.Format("JsonException occured when trying to deserialize <{0}> to ChatHistoryListResponse: <{1}>",
                            json, ex.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, ex);
            }
            finally
            {
                Logger.Trace("<<< GetChatHistoryList <{0}> <{1}> <{2}> <{3}> <{4}> -> <{5}>",
                             nextPageIndex, pageSize, reverseSort, participantId, groupChatId, chatHistoryList);
            }
        }

        /// <summary>
        /// Uses the same paging parameters as GetChatHistoryList, but for message contents, posted
        /// to imchat/chatContents. JsonException is not caught here, so a malformed body reaches
        /// the caller as the Newtonsoft exception itself.
        /// </summary>
        public ChatHistoryContents GetChatHistoryContents(string participantId, string groupChatId,
                                                       bool reverseSort = false,
                                                       long nextPageIndex = 0,
                                                       int pageSize = 20)
        {
            Logger.Trace(">>> GetChatHistoryContents <{0}> <{1}> <{2}> <{3}>, <{4}>",
                         participantId, groupChatId, reverseSort, nextPageIndex, pageSize);

            var chatHistoryContents = new ChatHistoryContents();
            try
            {
                var chatHistoryContentsRequest = new ChatHistoryContentsRequest
                {
                    ParticipantId = participantId,
                    GroupChatId = groupChatId,
                    NextPageIndex = nextPageIndex,
                    PageSize = pageSize,
                    ReverseSort = reverseSort
                };

                string json = _reqHandler.TriggerPostRequestStringResponse("imchat/chatContents", chatHistoryContentsRequest);
                var response = JsonConvert.DeserializeObject<ChatHistoryContentsResponse>(json);

                chatHistoryContents = ConvertServerResponseToChatHistoryContents(response);
                return chatHistoryContents;
            }
            catch (NoContentException)
            {
                // Unlike GetChatHistoryList, the no-content result here gets NextPageIndex -1
                // instead of keeping its default value.
                chatHistoryContents.NextPageIndex = -1;
                return chatHistoryContents;
            }
            finally
            {
                Logger.Trace("<<< GetChatHistoryContents <{0}> <{1}> <{2}> <{3}>, <{4}> -> <{5}>",
                             participantId, groupChatId, reverseSort, nextPageIndex, pageSize, chatHistoryContents);
            }
        }
        
        /// <summary>
        /// Posts to imchat/counter, with both ids carried in the action body rather than in the
        /// path.
        /// </summary>
        public void ResetUnreadMsgCounter(string groupChatId, string participantId)
        {
            Logger.Trace(">>> ResetUnreadMsgCounter <{0}> <{1}>", groupChatId, participantId);

            try
            {
                var action = new InstantMessagingAction.Action
                {
                    ResetUnreadMsgCounter = new InstantMessagingAction.ResetUnreadMsgCounter
                    {
                        GroupChatId = groupChatId,
                        ParticipantId = participantId
                    }
                };

                _reqHandler.TriggerPostRequestStringResponse("imchat/counter", action);
            }
            finally
            {
                Logger.Trace("<<< ResetUnreadMsgCounter <{0}> <{1}>", groupChatId, participantId);
            }
        }

        /// <summary>
        /// Sends only the file's description (name, size, content type, message) and returns the
        /// UploadUrl field of the reply. It returns null when the body deserializes to null. No
        /// file bytes are sent here; the upload methods send bytes to a url under imchat/file/.
        /// </summary>
        public string GetChatAttachmentUrl(string participantId, string groupChatId, 
            string fileName, int fileSize, string contentType, string message)
        {
            Logger.Trace(">>> GetChatAttachmentUrl <{0}>, <{1}>, <{2}>, <{3}>, <{4}>, <{5}>", 
                participantId, groupChatId, fileName, fileSize, contentType, message);

            // Kept outside the try so the exit trace can show the returned url, or null if the
            // call threw.
            String url = null;
            try
            {
                var request = new ChatAttachmentRequest
                {
                    ParticipantId = participantId,
                    GroupChatId = groupChatId,
                    FileName = fileName,
                    FileSize = fileSize,
                    ContentType = contentType,
                    Message = message
                };

                string json = _reqHandler.TriggerPostRequestStringResponse("imchat/file", request);
                var response = JsonConvert.DeserializeObject<ChatAttachmentResponse>(json);

                if (response != null)
                {
                    url = response.UploadUrl;
                }

                return url;
            }

            finally
            {
                Logger.Trace(">>> GetChatAttachmentUrl <{0}>, <{1}>, <{2}>, <{3}>, <{4}>, <{5}> -> <{6}>",
                participantId, groupChatId, fileName, fileSize, contentType, message, url);
            }
        }

        /// <summary>
        /// PUTs the raw bytes with content type application/octet-stream. url becomes a path
        /// segment and chatId a query parameter, so url "f1" and chatId "c9" give
        /// imchat/file/f1?chatId=c9. A null fileData is logged as length -1 and is still passed to
        /// the handler.
        /// </summary>
        public void UploadChatAttachment(string chatId, string url, byte[] fileData)
        {
            Logger.Trace(">>> UploadChatAttachment <{0}>, <{1}> -> <{2}>", 
                chatId, url, fileData == null?-1: fileData.Length);

            try
            {
                _reqHandler.TriggerPutRequestStringResponse("imchat/file/" + url + "?chatId=" + chatId, 
                    fileData, "application/octet-stream");
            }
            finally
            {
                Logger.Trace("<<< UploadChatAttachment <{0}>, <{1}> -> <{2}>", 
                    chatId, url, fileData == null ? -1 : fileData.Length);
            }
        }

        /// <summary>
        /// Builds the same request as UploadChatAttachment, but returns the CancellationTokenSource
        /// that the handler gives back, through which the caller can cancel. The exit trace is
        /// written as soon as the handler returns that source.
        /// </summary>
        public CancellationTokenSource UploadChatAttachmentAsync(string chatId, string url, byte[] fileData)
        {
            Logger.Trace(">>> UploadChatAttachmentAsync <{0}>, <{1}> -> <{2}>",
                chatId, url, fileData == null ? -1 : fileData.Length);

            try
            {
                return _reqHandler.TriggerPutRequestCancellationTokenSourceResponse("imchat/file/" + url + "?chatId=" + chatId,
                    fileData, "application/octet-stream");
            }
            finally
            {
                Logger.Trace("<<< UploadChatAttachmentAsync <{0}>, <{1}> -> <{2}>",
                    chatId, url, fileData == null ? -1 : fileData.Length);
            }
        }

        /// <summary>
        /// GETs imchat/file/ plus url and returns the Data of the handler's ByteArrayFile, or null
        /// when the handler returns null. The exit trace logs the byte count, with -1 standing for
        /// null.
        /// </summary>
        public byte[] DownloadChatAttachment(string url)
        {
            Logger.Trace(">>> DownloadChatAttachment <{0}>", url);

            byte[] response = null;
            try
            {
                ByteArrayFile obj = _reqHandler.TriggerGetRequestByteArrayResponse("imchat/file/" + url);

                if (obj != null)
                {
                    response = obj.Data;
                }

                return response;
            }

            finally
            {
                Logger.Trace("<<< DownloadChatAttachment <{0}> -> <{1}>",
                url, response == null ? -1 : response.Length);
            }
        }

        /// <summary>
        /// Returns the handler's CancellationTokenSource for the same GET path as
        /// DownloadChatAttachment. This method itself returns no downloaded bytes.
        /// </summary>
        public CancellationTokenSource DownloadChatAttachmentAsync(string url)
        {
            Logger.Trace(">>> DownloadChatAttachmentAsync <{0}>", url);

            try
            {
                return _reqHandler.TriggerGetRequestCancellationTokenSourceResponse("imchat/file/" + url);
            }

            finally
            {
                Logger.Trace("<<< DownloadChatAttachmentAsync <{0}> -> <{1}>",
                url);
            }
        }

        /// <summary>
        /// Posts both ids to imchat/file/list and converts the JSON reply. Neither
        /// NoContentException nor JsonException is caught here, so both reach the caller.
        /// </summary>
        public ChatAttachmentList GetChatAttachmentList(string participantId, string groupChatId)
        {
            Logger.Trace(">>> GetChatAttachmentList <{0}>, <{1}>", participantId, groupChatId);

            var chatAttachmentList = new ChatAttachmentList();
            try
            {
                var chatAttachmentListRequest = new ChatAttachmentListRequest
                {
                    ParticipantId = participantId,
                    GroupChatId = groupChatId
                };

                string json = _reqHandler.TriggerPostRequestStringResponse("imchat/file/list", chatAttachmentListRequest);
                var response = JsonConvert.DeserializeObject<ChatAttachmentListResponse>(json);

                chatAttachmentList = ConvertServerResponseToChatAttachmentList(response);
                return chatAttachmentList;
            }

            finally
            {
                Logger.Trace(">>> GetChatAttachmentList <{0}>, <{1}>", participantId, groupChatId);
            }
        }

        /// <summary>
        /// Copies the server's content page into a ChatHistoryContents. A null response yields an
        /// empty object. A null Content list keeps the ids and NextPageIndex but adds no items.
        /// Null entries inside the list are skipped. Every timestamp, including DateDeleted, goes
        /// through utcMillisToDateTime, so a value of 0 becomes the Unix epoch, not
        /// DateTime.MinValue.
        /// </summary>
        private ChatHistoryContents ConvertServerResponseToChatHistoryContents(ChatHistoryContentsResponse serverResponse)
        {
            var contents = new ChatHistoryContents();
            if (serverResponse == null)
            {
                return contents;
            }
            contents.ParticipantId = serverResponse.ParticipantId;
            contents.GroupChatId = serverResponse.GroupChatId;
            contents.NextPageIndex = serverResponse.NextPageIndex;

            var chatContents = serverResponse.Content;
            if (chatContents == null)
            {
                // no content informations
                return contents;
            }

            foreach (ChatContent chatContent in chatContents)
            {
                if (chatContent != null)
                {
                    var contentItem = new ChatHistoryContentItem
                    {
                        MessageId = chatContent.MessageId,
                        Message = chatContent.Message,
                        UserId = chatContent.UserId,
                        StartDate = utcMillisToDateTime(chatContent.Date),
                        Deleted = chatContent.Deleted,
                        DateDeleted = utcMillisToDateTime(chatContent.DateDeleted)
                    };

                    // The attachment item is created only when the server sent one; otherwise
                    // ChatAttachmentItem keeps its default.
                    if (chatContent.Attachment != null)
                    {
                        contentItem.ChatAttachmentItem = new ChatAttachmentContentItem
                        {
                            FileName = chatContent.Attachment.FileName,
                            ContentType = chatContent.Attachment.ContentType,
                            Url = chatContent.Attachment.Url,
                            Size = chatContent.Attachment.Size,
                            Date = utcMillisToDateTime(chatContent.Attachment.Date)
                        };
                    }

                    contents.AddContentItem(contentItem);
                }
            }

            return contents;
        }
        
        /// <summary>
        /// Copies the chat list page, including the total unread counter and each chat's own
        /// counter. It handles null the same way as the contents converter: a null response, a null
        /// ChatHistory array and null entries all add nothing.
        /// </summary>
        private ChatHistoryList ConvertServerResponseToChatHistoryList(ChatHistoryListResponse serverResponse)
        {
            var chats = new ChatHistoryList();
            if (serverResponse == null)
            {
                return chats;
            }
            chats.ParticipantId = serverResponse.ParticipantId;
            chats.GroupChatId = serverResponse.GroupChatId;
            chats.NextPageIndex = serverResponse.NextPageIndex;
            chats.TotalUnreadMsgCounter = serverResponse.TotalUnreadMsgCounter;

            var chatHistories = serverResponse.ChatHistory;
            if (chatHistories == null)
            {
                // no chat history informations
                return chats;
            }

            foreach (ChatListEntry chatHistory in chatHistories)
            {
                if (chatHistory != null)
                {
                    var chatItem = new ChatHistoryListItem
                    {
                        StartDate = utcMillisToDateTime(chatHistory.StartDate),
                        GroupChatId = chatHistory.GroupChatId,
                        ChatName = chatHistory.GroupChatName,
                    };

                    // ParticipantId lookup (first participant is the chats remote partner)
                    // if this is a 1:1 chat (GroupChatId is null)
                    bool remotePartnerLookup = String.IsNullOrEmpty(chatItem.GroupChatId);
                    if (chatHistory.Participants != null)
                    {
                        foreach (var participant in chatHistory.Participants)
                        {
                            // Null or empty names are dropped entirely: they are neither used as
                            // ParticipantId nor added to the participant list.
                            if (!String.IsNullOrEmpty(participant))
                            {
                                // Only for a chat without a group id, the first non-empty
                                // participant becomes ParticipantId, and later ones are only added
                                // to the list. For example, participants {null, "", "u1", "u2"}
                                // give ParticipantId u1 and the list u1, u2. Group chats leave
                                // ParticipantId at its default.
                                if (remotePartnerLookup &&
                                    String.IsNullOrEmpty(chatItem.ParticipantId))
                                {
                                    chatItem.ParticipantId = participant;
                                }
                                chatItem.AddParticipant(participant);
                            }
                        }
                    }

                    if (chatHistory.Teaser != null)
                    {
                        // The teaser is built like a history content item, but without attachment
                        // data.
                        chatItem.Teaser = new ChatHistoryContentItem
                        {
                            MessageId = chatHistory.Teaser.MessageId,
                            Message = chatHistory.Teaser.Message,
                            UserId = chatHistory.Teaser.UserId,
                            StartDate = utcMillisToDateTime(chatHistory.Teaser.Date),
                            Deleted = chatHistory.Teaser.Deleted,
                            DateDeleted = utcMillisToDateTime(chatHistory.Teaser.DateDeleted)
                        };
                    }
                    chatItem.UnreadMsgCounter = chatHistory.UnreadMsgCounter;
                    chats.ChatList.Add(chatItem);
                }
            }

            return chats;
        }

        /// <summary>
        /// Counts milliseconds from the Unix epoch in UTC, and the result has Kind Utc. For
        /// example, 1500 gives the epoch plus 1.5 seconds, and a negative value gives a time before
        /// it. A value outside DateTime's range makes AddMilliseconds throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private DateTime utcMillisToDateTime(long millis)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(millis);
        }

        /// <summary>
        /// Posts with no body to imchat/logoff, the counterpart path to Login's imchat/login.
        /// </summary>
        public void Logoff()
        {
            Logger.Trace(">>> Logoff");

            try
            {
                _reqHandler.TriggerPostRequestStringResponse("imchat/logoff", null /* no data */);
            }
            finally
            {
                Logger.Trace("<<< Logoff");
            }
        }

        /// <summary>
        /// Follows the same pattern as the other converters. A null response gives an empty list, a
        /// null Attachments array keeps only the two ids, and null entries are skipped.
        /// </summary>
        private ChatAttachmentList ConvertServerResponseToChatAttachmentList(ChatAttachmentListResponse serverResponse)
        {
            var attachmentlist = new ChatAttachmentList();
            if (serverResponse == null)
            {
                return attachmentlist;
            }

            attachmentlist.ParticipantId = serverResponse.ParticipantId;
            attachmentlist.GroupChatId = serverResponse.GroupChatId;

            var chatAttachment = serverResponse.Attachments;
            if (chatAttachment == null)
            {
                return attachmentlist;
            }

            foreach (ChatAttachmentContent serverAttachment in chatAttachment)
            {
                if (serverAttachment != null)
                {
                    // Add attachments to ChatAttachmentContentItem
                    var attachmentItem = new ChatAttachmentContentItem
                    {
                        FileName = serverAttachment.FileName,
                        ContentType = serverAttachment.ContentType,
                        Url = serverAttachment.Url,
                        Size = serverAttachment.Size,
                        Date = utcMillisToDateTime(serverAttachment.Date)
                    };
                    attachmentlist.AddListItem(attachmentItem);
                }
            }

            return attachmentlist;
        }

        /// <summary>
        /// One NLog logger shared by all instances. The &gt;&gt;&gt; and &lt;&lt;&lt; lines around
        /// each call are written at Trace level, and the wrapped errors at Warn.
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
