using System;

namespace Siemens.Symphonia.Services.InstantMessageService
{
    /// <summary>
    /// Immutable carrier for one instant-message notification. All values are fixed by the
    /// constructor.
    /// </summary>
    public class IMNotificationEventArgs : EventArgs
    {
        private string m_imAddress;
        /// <summary>
        /// A null chatId is the only thing that marks a peer-to-peer chat, so handlers must allow
        /// for null here.
        /// </summary>
        private string m_chatId; // chatId == null for peer-to-peer IM Chat
        private string m_name; //  DisplayName
        private string m_message;
        private Boolean m_isGroup;
        private DateTime m_time;
        private Boolean m_isHistory;

        /// <summary>
        /// component constructor
        /// </summary>
        /// <param name="imAddress">Instant Message sender or destination SIP URI</param>
        /// <param name="chatId">Instant Message chatId identifier (parameter is 'null' for peer-to-peer Instant Message</param>
        /// <param name="name">Human human readable name</param>
        /// <param name="message">IM message string</param>
        /// <param name="isGroup">true/false incoming (group/single) instant messages</param>
        /// <param name="time">time stamp for this messages</param>
        /// <param name="isHistory">true/false recent messages (send within the last 60s)</param>
        public IMNotificationEventArgs(string imAddress, string chatId, string name, Boolean isGroup, string message, DateTime time, Boolean isHistory)
        {
            m_imAddress = imAddress;
            m_chatId = chatId;
            m_name = name;
            // The constructor's parameter order puts isGroup before message, which differs from
            // the field order. Callers passing values by position must follow the constructor's
            // order.
            m_isGroup = isGroup;
            m_message = message;
            m_time = time;
            m_isHistory = isHistory;
        }

        /// <summary>
        /// Instant Message sender or destination SIP URI
        /// </summary>
        public string imAddress
        {
            get { return m_imAddress; }
        }

        /// <summary>
        /// Instant Message chatId identifier (parameter is 'null' for peer-to-peer Instant Message
        /// </summary>
        public string chatId
        {
            get { return m_chatId; }
        }

        /// <summary>
        /// Human readable name (DisplayName)
        /// </summary>
        public string name
        {
            get { return m_name; }
        }

        /// <summary>
        /// n:m conversation flag true (outgoing), false (income)
        /// only need from incoming messages
        /// </summary>
        public Boolean isGroup
        {
            // The constructor documents this flag as group versus single, while this summary says
            // outgoing versus incoming. The value is simply what the caller passed in.
            get { return m_isGroup; }
        }

        /// <summary>
        /// Instant Message text strings
        /// </summary>
        public string message
        {
            get { return m_message; }
        }

        /// <summary>
        /// Time stamp to this Instant Message
        /// </summary>
        public DateTime time
        {
            get { return m_time; }
        }

        /// <summary>
        /// conversation flag true (recent Instant Message (within the last 60s), false (older)
        /// </summary>
        public Boolean isHistory
        {
            get { return m_isHistory; }
        }
    }
}
