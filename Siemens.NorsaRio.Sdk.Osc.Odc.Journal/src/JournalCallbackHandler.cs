/*
 * Delivers the reply of one asynchronous journal request to the caller's JournalCallbackListener.
 * JournalDelegateImpl builds one handler per request whenever a listener is supplied. onResult
 * checks the reply's runtime type and calls the matching listener method, converting a records
 * reply through JournalQueryResultMapper first. After dispatch the handler drops its listener, so
 * each instance serves a single reply.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{

    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

    using PridaLor.Logger;

    using System;

    using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;

    /// <summary>
    /// Representing an JournalCallbackHandler
    /// </summary>
    internal sealed class JournalCallbackHandler : AbstractCallbackHandler
    {
        /// <summary>
        /// Creates a callback handler for the given journal callback listener
        /// </summary>
        /// <param name="listener">journal callback listener</param>
        internal JournalCallbackHandler(JournalCallbackListener listener)
            : base(listener)
        {
        }

        /// <summary>
        /// OnResult function
        /// </summary>
        /// <param name="result">result</param>
        /// <param name="reply">reply</param>
        /// <param name="context">context</param>
        public sealed override void onResult(ExecutionResult result, Reply reply, Object context)
        {

            // The constructor only accepts a JournalCallbackListener, which is the type this cast
            // expects.
            JournalCallbackListener cbl = (JournalCallbackListener)listener;

            if (reply is ShowJournalWindowReply)
            {
                cbl.onShowJournalWindow(result, context);
            }
            else if (reply is SetJournalingReply)
            {
                cbl.onSetJournaling(result, context);
            }
            else if (reply is GetJournalRecordsReply)
            {
                // A null query result still reaches the listener, as status -1, lastModified 0 and
                // an empty record array.
                cbl.onGetJournalRecords(result, JournalQueryResultMapper.mapToAPIObject(((GetJournalRecordsReply)reply).result), context);
            }
            else if (reply is DeleteJournalRecordsReply)
            {
                cbl.onDeleteJournalRecords(result, context);
            }
            else if (reply is DeleteJournalRecordsByFilterReply)
            {
                // Deletion by filter reports through the same callback as deletion by ID, so the
                // listener can only tell them apart through the context it passed in.
                cbl.onDeleteJournalRecords(result, context);
            }
            else if (reply is GetNumberOfUnreadMissedCallsReply)
            {
                // The count is passed through unchanged from the reply.
                cbl.onGetNumberOfUnreadMissedCalls(result, ((GetNumberOfUnreadMissedCallsReply)reply).numberOfUnreadMissedCalls, context);
            }
            else if (reply is ClearJournalWindowReply)
            {
                cbl.onClearJournalWindow(result, context);
            }
            else
            {
                // Unknown reply types only get a log entry; no listener method is called, so that
                // caller gets no callback at all.
                log.error("Received an unknown reply object.");
            }
            
            // Releasing the listener after the one reply keeps the handler from holding the
            // caller's object alive.
            listener = null;
        }


        /// <summary>
        /// handling log output
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
