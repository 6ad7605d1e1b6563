/*
 * Holds chat message items for a participant id and group chat id, appended through AddContentItem
 * into a list created with the object, plus NextPageIndex as a separate settable number. ToString
 * prints the ids, then the bracketed items, then NextPageIndex.
 */
using System.Collections.Generic;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs
{
    public class ChatHistoryContents
    {
        public string ParticipantId { get; set; }

        public string GroupChatId { get; set; }

        public long NextPageIndex { get; set; }

        private readonly List<ChatHistoryContentItem> _chatHistoryContentItems = new List<ChatHistoryContentItem>();

        public List<ChatHistoryContentItem> ChatHistoryContentItems => _chatHistoryContentItems;

        /// <summary>
        /// Adds through the property, which returns the field's own list, so this is the same as
        /// adding to the field directly.
        /// </summary>
        public void AddContentItem(ChatHistoryContentItem item) => ChatHistoryContentItems.Add(item);

        public override string ToString()
                => $"ParticipantId: {ParticipantId}" +
                   $", GroupChatId: {GroupChatId}" +
                   $", ChatHistoryContentItems: {ToString(ChatHistoryContentItems)}" +
                   $", NextPageIndex: {NextPageIndex}";

        /// <summary>
        /// Two items a and b give "[&lt;a&gt;,&lt;b&gt;]", no items give "[]", and a null list
        /// gives "null".
        /// </summary>
        private static string ToString(List<ChatHistoryContentItem> elements)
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
