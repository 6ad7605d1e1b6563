/*
 * Represents the conversation manager to COM callers. FindConnectionPoint returns this object for
 * every requested interface, and Advise returns a cookie but keeps no sink, so no events are
 * delivered from here. SummarizerStates always reports all states. The other members throw
 * NotImplementedException.
 */
using System;
using UCCollaborationLib;
using System.Windows;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Timers;


namespace fenlaVik
{
    [ComVisible(true)]
    public class ConversationManagerPridaLor : UCCollaborationLib.ConversationManager, UCCollaborationLib.IConversationManager, _IConversationManagerEvents_Event, IConnectionPointContainer, IConnectionPoint, _IConversationManagerEvents
    {
        /// <summary>
        /// This static counter starts at 400 and is shared by all instances. It is separate from
        /// the contact counter that starts at 300.
        /// </summary>
        private static int myCookie = 400;

        public Conversation AddConversation()
        {
            throw new NotImplementedException();
        }

        public ConversationCollection Conversations
        {
            get { throw new NotImplementedException(); }
        }

        public Conversation JoinConference(string _conferenceUrl)
        {
            throw new NotImplementedException();
        }

        public PreviousConversationsManagerDictionary PreviousConversationsManagers
        {
            get { throw new NotImplementedException(); }
        }

        public ConversationSummarizerStates SummarizerStates
        {
            get { return ConversationSummarizerStates.ucConversationSummarizerAllStates; }
        }

        public VoiceMailsManager VoiceMailsManager
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Nothing in this class raises these events.
        /// </summary>
        public event _IConversationManagerEvents_OnConversationAddedEventHandler OnConversationAdded;

        public event _IConversationManagerEvents_OnConversationRemovedEventHandler OnConversationRemoved;

        public event _IConversationManagerEvents_OnSummarizerStatesChangedEventHandler OnSummarizerStatesChanged;


        #region IConnectionPointContainer Member

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the contact, this method does not check riid, so a request for any interface gets
        /// this object.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }

        #endregion

        #region IConnectionPoint Member

        /// <summary>
        /// The sink is discarded. Only the cookie is produced: first 400, then 401, and so on.
        /// </summary>
        public void Advise(Object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region _IConversationManagerEvents Members

        /// <summary>
        /// These are explicit implementations because the public events above share their names,
        /// and each one throws NotImplementedException.
        /// </summary>
        void _IConversationManagerEvents.OnConversationAdded(ConversationManager _eventSource, ConversationManagerEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IConversationManagerEvents.OnConversationRemoved(ConversationManager _eventSource, ConversationManagerEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IConversationManagerEvents.OnSummarizerStatesChanged(ConversationManager _eventSource, SummarizerStatesChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
