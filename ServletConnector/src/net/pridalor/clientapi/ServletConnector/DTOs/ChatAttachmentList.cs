/*
 * Collects a participant id, a group chat id and attachment items added one at a time through
 * AddListItem. The item list is created with the object and never replaced, so the property always
 * returns that same instance. ToString prints both ids, then the items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs
{
    public class ChatAttachmentList
    {
        public string ParticipantId { get; set; }

        public string GroupChatId { get; set; }

        private readonly List<ChatAttachmentContentItem> _chatAttachmentItems = new List<ChatAttachmentContentItem>();

        public List<ChatAttachmentContentItem> ChatAttachmentItems => _chatAttachmentItems;

        public void AddListItem(ChatAttachmentContentItem item) => _chatAttachmentItems.Add(item);


        public override string ToString()
                   => $"ParticipantId: {ParticipantId}" +
                      $", GroupChatId: {GroupChatId}" +
                      $", ChatAttachmentItems: {ToString(ChatAttachmentItems)}";

        /// <summary>
        /// Renders items as "[&lt;a&gt;,&lt;b&gt;]", with a comma before every item after the
        /// first. An empty list gives "[]", and a null item gives "&lt;&gt;" because appending a
        /// null object adds nothing.
        /// </summary>
        private static string ToString(List<ChatAttachmentContentItem> elements)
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
