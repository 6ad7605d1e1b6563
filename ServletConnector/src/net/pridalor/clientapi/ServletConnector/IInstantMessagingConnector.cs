/*
 * Declares the chat requests that sit between Login and Logoff: creating, recreating and leaving
 * chats, messages and typing state by chatId, paged history, and attachments. Attachment transfer
 * exists in a blocking form and an async form. The async forms return only a
 * CancellationTokenSource, so DownloadChatAttachmentAsync does not hand back the bytes as its
 * result.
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
    /// What InstantMessagingConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IInstantMessagingConnector
    {
        void Login();

        /// <summary>
        /// chatName is optional for create, recreate and add participants; a caller who omits it
        /// passes null.
        /// </summary>
        string CreateChat(PresenceDto creator, string[] participants, string chatName = null);

        void RecreateChat(PresenceDto creator, string[] participants, string chatId, string chatName = null);

        void IndicateTyping(IndicateTyping.Status status, string chatId);

        void AddParticipants(string[] participants, string chatId, string chatName = null);

        void SendMessage(string messageId, string message, string chatId);

        void DeleteMessage(string messageId, string chatId);

        void LeaveChat(string chatId);

        void LeaveChatPermanently(string chatId);

        void LeaveAllOpenChats();

        /// <summary>
        /// History paging defaults to page index 0, 20 entries and reverseSort false.
        /// GetChatHistoryContents has the same defaults but puts reverseSort before the paging
        /// arguments, so positional calls differ between the two.
        /// </summary>
        ChatHistoryList GetChatHistoryList(long nextPageIndex = 0, int pageSize = 20, bool reverseSort = false, string participantId = null, string groupChatId = null);

        ChatHistoryContents GetChatHistoryContents(string participantId, string groupChatId, bool reverseSort = false, long nextPageIndex = 0, int pageSize = 20);

        void ResetUnreadMsgCounter(string groupChatId, string participantId);

        string GetChatAttachmentUrl(string participantId, string groupChatId, string fileName, int fileSize, string contentType, string message);

        void UploadChatAttachment(string chatId, string url, byte[] fileData);

        CancellationTokenSource UploadChatAttachmentAsync(string chatId, string url, byte[] fileData);

        byte[] DownloadChatAttachment(string url);

        CancellationTokenSource DownloadChatAttachmentAsync(string url);

        ChatAttachmentList GetChatAttachmentList(string participantId, string groupChatId);

        void Logoff();
    }
}
