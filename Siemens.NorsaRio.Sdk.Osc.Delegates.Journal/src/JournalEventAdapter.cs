using System;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    /// <summary>
    /// No-op implementation of every journal event, so a subclass overrides only the events it
    /// needs.
    /// </summary>
    public class JournalEventAdapter : JournalEventListener
    {
        #region Public Methods

        public virtual void onJournalRecordAdded(JournalRecord record)
        {
            //Implementation of the onJournalRecordAdded function
        }

        public virtual void onNumberOfUnreadMissedCallsChanged(int numberOfUnreadMissedCalls)
        {
            //Implementation of the onNumberOfUnreadMissedCallsChanged function
        }

        /// <summary>
        /// Scope tells whether the IDs name the deleted records or whether a filter or full clear
        /// removed them.
        /// </summary>
        public virtual void onJournalRecordDeleted(String[] recordIDs, DeletionScope scope)
        {
            //Implementation of the onJournalRecordDeleted function
        }

        #endregion Public Methods
    }
}
