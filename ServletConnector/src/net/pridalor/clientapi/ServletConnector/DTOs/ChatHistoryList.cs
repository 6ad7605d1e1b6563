/*
 * Holds ChatHistoryListItem entries for a participant and group chat, plus NextPageIndex and
 * TotalUnreadMsgCounter as plain settable numbers. Items enter only through AddListItem or by
 * changing the list that ChatList returns, because the readonly field is never replaced.
 */
using System.Collections.Generic;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs
{
    public class ChatHistoryList
    {
        public string ParticipantId { get; set; }

        public string GroupChatId { get; set; }

        public long NextPageIndex { get; set; }

        private readonly List<ChatHistoryListItem> _chatList = new List<ChatHistoryListItem>();

        public List<ChatHistoryListItem> ChatList => _chatList;

        public void AddListItem(ChatHistoryListItem item) => _chatList.Add(item);

        /// <summary>
        /// Set on its own; nothing here computes it from the items' UnreadMsgCounter values.
        /// </summary>
        public int TotalUnreadMsgCounter { get; set; }

        public override string ToString()
                => $"ParticipantId: {ParticipantId}" +
                   $", GroupChatId: {GroupChatId}" +
                   $", ChatList: {ToString(ChatList)}" +
                   $", NextPageIndex: {NextPageIndex}" +
                   $", TotalUnreadMsgCounter: {TotalUnreadMsgCounter}";

        /// <summary>
        /// Wraps each item's ToString in angle brackets and separates them with commas, as in
        /// "[&lt;x&gt;,&lt;y&gt;]".
        /// </summary>
        private static string ToString(List<ChatHistoryListItem> elements)
        {
            if (elements == null) return "null";

            var result = new StringBuilder("[");
            var first = true;

            foreach (var element in elements)
            {
                if (first) first = false;
                else result.Append(',');
                result.Append("<").Append(element).Append(">");
            }

            return result.Append(']').ToString();
        }
    }
}
