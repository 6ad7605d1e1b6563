/*
 * Checks, through the journal delegate of the shared desktop client, that deleting a missed call
 * takes it out of the records, lowers the unread count by one, and raises both events. The events
 * arrive on another thread, so the test waits on reset events that the listener sets after storing
 * each value.
 */
using System.Linq;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;
using Xunit;

namespace DelegatesFirst.Tests
{
    [Collection("DesktopClient")]
    public class JournalTests
    {
        /// <summary>
        /// The fixture is unused here, but asking for it makes xUnit start the client and wait for
        /// CONNECTED before the test runs.
        /// </summary>
        public JournalTests(DesktopClient client)
        {
        }

        /// <summary>
        /// Deleting a missed call removes it from the records, lowers the number of unread missed
        /// calls, and both changes are reported.
        /// </summary>
        [Fact]
        public void DeletedMissedCallLeavesRecordsAndUnreadCount()
        {
            JournalDelegate journal = JournalDelegateFactory.getInstance();
            JournalEvents events = new JournalEvents();
            journal.addJournalEventListener(events);

            JournalRecord[] missed = journal.getJournalRecords(JournalFilter.Missed, 0, 10, 0).getJournalRecords();
            int unread = journal.getNumberOfUnreadMissedCalls();
            // Expects every missed record to be unread.
            Assert.Equal(missed.Length, unread);
            Assert.All(missed, r => Assert.Equal(CallDirection.Incoming, r.getCallDirection()));
            // Needs at least one missed call; with an empty list, missed[0] throws.
            Assert.NotEmpty(missed[0].getCallerInfoB());

            string deletedId = missed[0].getRecordID();
            journal.deleteJournalRecords(new[] { deletedId });

            // With 3 unread missed calls, 2 are expected after the delete.
            Assert.Equal(unread - 1, journal.getNumberOfUnreadMissedCalls());
            Assert.DoesNotContain(deletedId, journal.getJournalRecords(JournalFilter.All, 0, 10, 0).getJournalRecords().Select(r => r.getRecordID()));
            Assert.True(events.Deleted.Wait(10000), "no record deleted event");
            Assert.Equal(new[] { deletedId }, events.DeletedIds);
            Assert.True(events.CountChanged.Wait(10000), "no unread missed calls event");
            Assert.Equal(unread - 1, events.Count);
            // The listener is only removed when every assertion above has passed.
            journal.removeJournalEventListener(events);
        }

        private class JournalEvents : JournalEventAdapter
        {
            public readonly ManualResetEventSlim Deleted = new ManualResetEventSlim(false);
            public readonly ManualResetEventSlim CountChanged = new ManualResetEventSlim(false);
            public string[] DeletedIds;
            public int Count;

            /// <summary>
            /// The scope is ignored; only the ids are kept.
            /// </summary>
            public override void onJournalRecordDeleted(string[] recordIDs, DeletionScope scope)
            {
                DeletedIds = recordIDs;
                Deleted.Set();
            }

            public override void onNumberOfUnreadMissedCallsChanged(int numberOfUnreadMissedCalls)
            {
                // Stored before Set, so a waiter that wakes up already sees the new count.
                Count = numberOfUnreadMissedCalls;
                CountChanged.Set();
            }
        }
    }
}
