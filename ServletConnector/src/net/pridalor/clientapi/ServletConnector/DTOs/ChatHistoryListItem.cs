/*
 * Describes one entry of a chat list: start date, participant strings added through
 * AddParticipant, participant and group chat ids, a name, a teaser message and an unread count.
 * ToString prints them in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs
{
    public class ChatHistoryListItem 
    {
        public DateTime StartDate { get; set; }

        private readonly List<string> _participantList = new List<string>();

        public List<string> ParticipantList => _participantList;

        public void AddParticipant(string participant) => _participantList.Add(participant);

        public string ParticipantId { get; set; }

        public string GroupChatId { get; set; }

        public string ChatName { get; set; }

        public ChatHistoryContentItem Teaser { get; set; }

        public int UnreadMsgCounter { get; set; }

        /// <summary>
        /// The teaser is wrapped in angle brackets, so a null teaser shows as "&lt;&gt;".
        /// </summary>
        public override string ToString()
                => $"StartDate: {StartDate}" +
                   $", ParticipantList: {ToString(_participantList)}" +
                   $", ParticipantId: {ParticipantId}" +
                   $", GroupChatId: {GroupChatId}" +
                   $", ChatName: {ChatName}" +
                   $", Teaser: <{Teaser}>" +
                   $", UnreadMsgCounter: {UnreadMsgCounter}";

        /// <summary>
        /// Unlike the other list helpers here, participants are appended without brackets: ["a",
        /// null, "b"] gives "[a,,b]", because a null string appends nothing.
        /// </summary>
        private static string ToString(List<string> elements)
        {
            if (elements == null) return "null";

            var result = new StringBuilder("[");
            var first = true;

            foreach (var element in elements)
            {
                if (first) first = false;
                else result.Append(',');
                result.Append(element);
            }

            return result.Append(']').ToString();
        }
    }
}
