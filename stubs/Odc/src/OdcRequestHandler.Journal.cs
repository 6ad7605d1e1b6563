// Stands in for the desktop client ODC: the answers to the SDK's journal requests (records, deleting them, unread missed calls).
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The user's call journal. Each record knows whether it was a missed call and whether it was
    /// read. Deleting records and clearing the journal window (which marks every missed call read)
    /// are pushed to every client as events. The date stamp of a query is not used here.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private class JournalEntry
        {
            public JournalRecord Record;
            public bool Missed;
            public bool Read;
        }

        private List<JournalEntry> journal;

        /// <summary>
        /// Counts the changes of the journal; a query names the count it last saw.
        /// </summary>
        private long journalLastModified = 1;

        private List<JournalEntry> Journal
        {
            get
            {
                lock (state.Lock)
                {
                    if (journal == null)
                    {
                        journal = new List<JournalEntry>
                        {
                            NewJournalEntry("jr-1", "Anna Berg", "anna.berg", "+49 89 7007 101", CallDirection.INCOMING, CallType.INT_NORMAL, "0", true),
                            NewJournalEntry("jr-2", "Jan Kurz", "jan.kurz", "+49 89 7007 102", CallDirection.INCOMING, CallType.PUBLIC_INCOMING, "0", true),
                            NewJournalEntry("jr-3", "Anna Berg", "anna.berg", "+49 89 7007 101", CallDirection.INCOMING, CallType.INT_NORMAL, "125", false),
                            NewJournalEntry("jr-4", "Jan Kurz", "jan.kurz", "+49 89 7007 102", CallDirection.OUTGOING, CallType.PUBLIC_OUTGOING, "48", false)
                        };
                    }
                    return journal;
                }
            }
        }

        private JournalEntry NewJournalEntry(string recordId, string name, string userId, string number, CallDirection direction, CallType callType, string duration, bool missed)
        {
            JournalRecord record = new JournalRecord
            {
                recordId = recordId,
                callId = "call-" + recordId,
                callGroupId = "group-" + recordId,
                callType = callType,
                direction = direction,
                createdTime = DateTime.UtcNow.ToString("o"),
                duration = duration,
                deviceA = "+49 89 7007 100",
                deviceB = number,
                deviceC = "",
                intDevB = number,
                intDevC = "",
                callerInfoB = new CallerInfo[] { new CallerInfo { displayName = name, refID = userId } },
                callerInfoC = new CallerInfo[0]
            };
            return new JournalEntry { Record = record, Missed = missed, Read = !missed };
        }

        private static bool Matches(JournalEntry entry, JournalFilter filter)
        {
            switch (filter)
            {
                case JournalFilter.ALL:
                    return true;
                case JournalFilter.CALLED:
                    return entry.Record.direction == CallDirection.INCOMING;
                case JournalFilter.OUTGOING:
                    return entry.Record.direction == CallDirection.OUTGOING;
                case JournalFilter.MISSED:
                    return entry.Missed;
                default:
                    return !entry.Read;
            }
        }

        private int UnreadMissedCalls()
        {
            return Journal.Count(e => e.Missed && !e.Read);
        }

        /// <summary>
        /// The records of the filter, newest first, at most maxResults of them (all when it is
        /// below 1). A query naming the current change count gets no records: nothing changed.
        /// </summary>
        private Reply Answer(GetJournalRecordsRequest request)
        {
            lock (state.Lock)
            {
                JournalRecord[] records = new JournalRecord[0];
                if (request.ifModifiedSince < journalLastModified)
                {
                    IEnumerable<JournalRecord> found = Journal.Where(e => Matches(e, request.filter)).Select(e => e.Record);
                    if (request.maxResults > 0)
                    {
                        found = found.Take(request.maxResults);
                    }
                    records = found.ToArray();
                }
                return new GetJournalRecordsReply
                {
                    result = new JournalQueryResult { status = 0, lastModified = journalLastModified, records = records }
                };
            }
        }

        private Reply Answer(GetNumberOfUnreadMissedCallsRequest request)
        {
            lock (state.Lock)
            {
                return new GetNumberOfUnreadMissedCallsReply { numberOfUnreadMissedCalls = UnreadMissedCalls() };
            }
        }

        private Reply Answer(DeleteJournalRecordsRequest request)
        {
            string[] ids = request.recordIDs ?? new string[0];
            DeleteJournalEntries(e => ids.Contains(e.Record.recordId));
            return new DeleteJournalRecordsReply();
        }

        private Reply Answer(DeleteJournalRecordsByFilterRequest request)
        {
            DeleteJournalEntries(e => Matches(e, request.filter));
            return new DeleteJournalRecordsByFilterReply();
        }

        /// <summary>
        /// Marks every missed call read.
        /// </summary>
        private Reply Answer(ClearJournalWindowRequest request)
        {
            int before;
            int after;
            lock (state.Lock)
            {
                before = UnreadMissedCalls();
                foreach (JournalEntry entry in Journal)
                {
                    entry.Read = true;
                }
                after = UnreadMissedCalls();
                if (after != before)
                {
                    journalLastModified++;
                }
            }
            if (after != before)
            {
                SendEvent(new OnNumberOfUnreadMissedCallsChangedEvent { numberOfUnreadMissedCalls = after });
            }
            return new ClearJournalWindowReply();
        }

        /// <summary>
        /// Removes the matching records; clients get the deleted ids and, when it changed, the new
        /// number of unread missed calls.
        /// </summary>
        private void DeleteJournalEntries(Func<JournalEntry, bool> match)
        {
            string[] deleted;
            int before;
            int after;
            lock (state.Lock)
            {
                before = UnreadMissedCalls();
                List<JournalEntry> removed = Journal.Where(match).ToList();
                journal.RemoveAll(e => removed.Contains(e));
                deleted = removed.Select(e => e.Record.recordId).ToArray();
                after = UnreadMissedCalls();
                if (deleted.Length > 0)
                {
                    journalLastModified++;
                }
            }
            if (deleted.Length > 0)
            {
                SendEvent(new OnJournalRecordDeletedEvent { recordIDs = deleted });
            }
            if (after != before)
            {
                SendEvent(new OnNumberOfUnreadMissedCallsChangedEvent { numberOfUnreadMissedCalls = after });
            }
        }
    }
}
