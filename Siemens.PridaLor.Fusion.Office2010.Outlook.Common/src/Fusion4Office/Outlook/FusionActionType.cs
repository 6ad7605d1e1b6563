namespace Fusion4Office.Outlook
{
    /// <summary>
    /// Enumeration FusionActionType
    /// </summary>
    public enum FusionActionType
    {
        /// <summary>
        /// The none
        /// </summary>
        none,
        /// <summary>
        /// The add participants
        /// </summary>
        AddParticipants,
        /// <summary>
        /// The remove participants
        /// </summary>
        RemoveParticipants,
        /// <summary>
        /// The update subject
        /// </summary>
        UpdateSubject,
        /// <summary>
        /// The add attachment
        /// </summary>
        AddAttachment,
        /// <summary>
        /// The remove attachment
        /// </summary>
        RemoveAttachment,
        /// <summary>
        /// The get conversations
        /// </summary>
        GetConversations,
        /// <summary>
        /// The get conversations part2
        /// </summary>
        GetConversationsPart2,
        /// <summary>
        /// The get conversations top10
        /// </summary>
        GetConversationsTop10,
        /// <summary>
        /// The get log on information
        /// </summary>
        GetLogOnInformation,
        /// <summary>
        /// The add meeting text
        /// </summary>
        AddMeetingText,
        /// <summary>
        /// The add splitted meeting text
        /// </summary>
        AddSplittedMeetingText,
        /// <summary>
        /// The search conversations
        /// </summary>
        SearchConversations,
        /// <summary>
        /// The launch application
        /// </summary>
        LaunchApplication,
        /// <summary>
        /// The find contact
        /// </summary>
        FindContact
    }
}
