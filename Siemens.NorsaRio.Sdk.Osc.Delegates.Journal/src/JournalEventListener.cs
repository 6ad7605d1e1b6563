/*
 * Notifications for changes in the unread missed-call count, added records, and deleted record IDs
 * with their DeletionScope.
 */
using System;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public interface JournalEventListener
    {
        void onNumberOfUnreadMissedCallsChanged(int numberOfUnreadMissedCalls);

        void onJournalRecordAdded(JournalRecord record);

        void onJournalRecordDeleted(String[] recordIDs, DeletionScope scope);
    }
}
