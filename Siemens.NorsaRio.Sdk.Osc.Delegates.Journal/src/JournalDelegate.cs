/*
 * Journal operations, each offered in three overloads: one with only the operation's own
 * arguments, one adding RequestParams, and one adding a JournalCallbackListener plus
 * RequestParams. The first two return any value directly, while the listener form returns void and
 * the listener interface has a matching on-method that takes the value as a parameter. Event
 * listeners are registered separately through addJournalEventListener and
 * removeJournalEventListener.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public interface JournalDelegate
    {
        void showJournalWindow();

        void showJournalWindow(RequestParams reqParams);

        void showJournalWindow(JournalCallbackListener listener, RequestParams reqParams);

        void clearJournalWindow();

        void clearJournalWindow(RequestParams reqParams);

        void clearJournalWindow(JournalCallbackListener listener, RequestParams reqParams);

        int getNumberOfUnreadMissedCalls();

        int getNumberOfUnreadMissedCalls(RequestParams reqParams);

        void getNumberOfUnreadMissedCalls(JournalCallbackListener listener, RequestParams reqParams);

        void setJournaling(bool enable);

        void setJournaling(bool enable, RequestParams reqParams);

        void setJournaling(bool enable, JournalCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// isModifiedSince and dateStamp are long values and maxResults an int count; the result
        /// bundles a status, a last-modified value and the records.
        /// </summary>
        JournalQueryResult getJournalRecords(JournalFilter filter, long isModifiedSince, int maxResults, long dateStamp);

        JournalQueryResult getJournalRecords(JournalFilter filter, long isModifiedSince, int maxResults, long dateStamp, RequestParams reqParams);

        void getJournalRecords(JournalFilter filter, long isModifiedSince, int maxResults, long dateStamp, JournalCallbackListener listener, RequestParams reqParams);

        void deleteJournalRecords(String[] recordIDs);

        void deleteJournalRecords(String[] recordIDs, RequestParams reqParams);

        void deleteJournalRecords(String[] recordIDs, JournalCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// These overloads select records by JournalFilter instead of by IDs; the DeletionScope
        /// passed to the deletion event has separate members for list, filter and all.
        /// </summary>
        void deleteJournalRecords(JournalFilter filter);

        void deleteJournalRecords(JournalFilter filter, RequestParams reqParams);

        void deleteJournalRecords(JournalFilter filter, JournalCallbackListener listener, RequestParams reqParams);

        void addJournalEventListener(JournalEventListener listener);

        void removeJournalEventListener(JournalEventListener listener);
    }
}
