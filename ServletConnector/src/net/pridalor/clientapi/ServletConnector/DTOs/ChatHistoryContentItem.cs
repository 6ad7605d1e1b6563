/*
 * Describes one chat message: start date, sender user id, message id and text, a deleted flag with
 * its deletion date, and an optional attachment. ToString lists every field in order, showing the
 * attachment through its own ToString, or empty when null.
 */
using System;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs
{
    public class ChatHistoryContentItem 
    {
        public DateTime StartDate { get; set; }

        public string UserId { get; set; }

        public string MessageId { get; set; }

        public string Message { get; set; }

        public bool Deleted { get; set; }

        public DateTime DateDeleted { get; set; }

        public ChatAttachmentContentItem ChatAttachmentItem { get; set; }

        public override string ToString()
                    => $"StartDate: {StartDate}, " +
                       $"UserId: {UserId}, " +
                       $"MessageId: {MessageId}, " +
                       $"Message: {Message}, " +
                       $"Deleted: {Deleted}, " +
                       $"DateDeleted: {DateDeleted}, " +
                       $"ChatAttachmentItem: {ChatAttachmentItem}";
    }
}
