/*
 * Result callbacks for JournalDelegate's listener overloads, one per operation, each receiving an
 * ExecutionResult and the context object; operations that produce a value also receive that value.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public interface JournalCallbackListener : CommonCallbackListener
    {
        void onShowJournalWindow(ExecutionResult result, Object context);

        void onClearJournalWindow(ExecutionResult result, Object context);

        void onGetNumberOfUnreadMissedCalls(ExecutionResult result, int numberOfUnreadMissedCalls, Object context);

        void onSetJournaling(ExecutionResult result, Object context);

        /// <summary>
        /// records has the same JournalQueryResult type that the synchronous getJournalRecords
        /// overloads return.
        /// </summary>
        void onGetJournalRecords(ExecutionResult result, JournalQueryResult records, Object context);

        void onDeleteJournalRecords(ExecutionResult result, Object context);
    }
}
