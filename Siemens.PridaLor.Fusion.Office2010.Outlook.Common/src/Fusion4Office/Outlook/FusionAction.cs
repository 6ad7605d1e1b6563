/*
 * Holds one action's type and data. The two-argument constructor stores only a predicate. The
 * other constructor stores a conversation id, participant lists, a subject and a file path, and it
 * is the only one that draws an internal id from a counter shared by all instances. Actions built
 * with a predicate keep internal id 0 and null participant arrays.
 */
namespace Fusion4Office.Outlook
{
    public class FusionAction
    {

        private static int _internalID;
        

        /// <summary>
        /// Each read increments the shared counter and returns the new value, so the first action
        /// built with the long constructor gets 1 and the next one 2. The counter is never reset.
        /// </summary>
        private static int InternalID
        {
            get { return _internalID = _internalID + 1; }
        }

        private string _conversationId = string.Empty;
        private string[] _participantsAdded;
        private string[] _participantsRemoved;
        private string _newSubject = string.Empty;
        private string _filePath = string.Empty;
        private FusionActionType _action;
       
        private int _internalActionId;
        private string _content = string.Empty;
        private string _predicate;

        public FusionAction(FusionActionType act, string predicate)
        {
            _action = act;
            _predicate = predicate;
        }
        public FusionAction(FusionActionType act, string id,
            string[] added, string[] removed, string subject, string filePath)
        {
            _action = act;
            _conversationId = id;
            _participantsAdded = added;
            _participantsRemoved = removed;
            _newSubject = subject;
            _filePath = filePath;
            _internalActionId = InternalID;
        }

        /// <summary>
        /// Some explicit information about this action. It can be at the Text property in the UI
        /// </summary>
        public override string ToString()
        {
            return GetActionTypeText();
        }

        /// <summary>
        /// Set by callers and separate from the internal id.
        /// </summary>
        public int ReqId { get; set; }

        public string GetActionTypeText()
        {
            return _action.ToString();
        }
        public FusionActionType GetActionType()
        {
            return _action;
        }
        /// <summary>
        /// Get the internal ID to identify the this action.
        /// </summary>
        public int GetActionInternalID()
        {
            return _internalActionId;
        }
        public string GetID()
        {
            return _conversationId;
        }
        /// <summary>
        /// Returns the added list for AddParticipants and the removed list for every other type.
        /// Either array may be null when it was not supplied.
        /// </summary>
        public string[] GetParticipants()
        {
            if (_action == FusionActionType.AddParticipants)
                return _participantsAdded;
            else
                return _participantsRemoved;
        }
        public string GetSubject()
        {
            return _newSubject;
        }
        public string GetAttachmentPath()
        {
            return _filePath;
        }
        public void SetContent(string text)
        {
            _content = text;
        }
        public string GetContent()
        {
            return _content;
        }
        public string GetPredicate()
        {
            return _predicate;
        }
    }
}
