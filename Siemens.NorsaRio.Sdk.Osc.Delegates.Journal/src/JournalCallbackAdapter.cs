using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    /// <summary>
    /// Every callback is an empty virtual method, so a subclass overrides only the results it cares
    /// about and ignores the rest.
    /// </summary>
    public class JournalCallbackAdapter : JournalCallbackListener
    {
        #region Public Methods

        public virtual void onShowJournalWindow(ExecutionResult result, Object context)
        {
            //implementation of the onShowJournalWindow API-callbackfunction
        }

        public virtual void onClearJournalWindow(ExecutionResult result, Object context)
        {
            //implementation of the onClearJournalWindow API-callbackfunction
        }

        /// <summary>
        /// The count is passed next to the result, so it should be read only after checking the
        /// result.
        /// </summary>
        public virtual void onGetNumberOfUnreadMissedCalls(ExecutionResult result, int numberOfUnreadMissedCalls, Object context)
        {
            //implementation of the onGetNumberOfUnreadMissedCalls API-callbackfunction
        }

        public virtual void onSetJournaling(ExecutionResult result, Object context)
        {
            //implementation of the onSetJournaling API-callbackfunction
        }

        /// <summary>
        /// Records arrive wrapped in a query result carrying status and last-modified stamp along
        /// with the array.
        /// </summary>
        public virtual void onGetJournalRecords(ExecutionResult result, JournalQueryResult records, Object context)
        {
            //implementation of the onGetJournalRecords API-callbackfunction
        }

        public virtual void onDeleteJournalRecords(ExecutionResult result, Object context)
        {
            //implementation of the onDeleteJournalRecords API-callbackfunction
        }

        /// <summary>
        /// Receives the exception of a failed asynchronous request together with the context object
        /// given when the request was made.
        /// </summary>
        public virtual void onFault(Exception exception, Object context)
        {
            //implementation called in case of a fault has occurred
        }

        #endregion Public Methods
    }
}
