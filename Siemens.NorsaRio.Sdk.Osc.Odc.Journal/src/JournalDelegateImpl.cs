/*
 * Implements the journal API by building remote-control request objects and sending them through
 * the inherited sendRequest, and forwards journal events to one registered listener. Most
 * operations come in three overloads: the forms without a listener block on awaitReply, and the
 * listener form returns at once and gets its result through a JournalCallbackHandler. All three
 * funnel into a private Async method that builds the request, and from there into
 * sendJournalRequest. For events, addJournalEventListener stores the listener and subscribes this
 * object to the JournalEvent group. handleEvent then maps each event to a listener call, so the
 * listener and subscription fields are the state those methods share.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Journal
{

    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

    using System;

    using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;
    using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;

    using PridaLor.Logger;

    using EventHandler = Siemens.NorsaRio.Sdk.Osc.Common.EventHandler;
    using JournalEvent = Siemens.OptiClient.RemoteControlObjects.JournalEvent;
    using JournalFilter = Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalFilter;
    using JournalQueryResult = Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalQueryResult;
    using JournalRecord = Siemens.NorsaRio.Sdk.Osc.Delegates.Journal.JournalRecord;

    /// <summary>
    /// Class for handling journal callback listener
    /// </summary>
    public sealed class JournalDelegateImpl : AbstractDelegate, JournalDelegate, EventHandler
    {

        /// <summary>
        /// Only one event listener is held; adding another replaces it, and handleEvent reads this
        /// field on every event.
        /// </summary>
        private JournalEventListener listener;
        /// <summary>
        /// Handle from the most recent subscribe call, kept so removeJournalEventListener can
        /// unsubscribe.
        /// </summary>
        private Subscription subscription;

        ///<inheritdoc/>
        public void showJournalWindow()
        {
            // Uses a fresh RequestParams, whereas several other parameterless overloads in this
            // class pass null instead.
            this.showJournalWindow(new RequestParams());
        }
        
        ///<inheritdoc/>
        public void showJournalWindow(RequestParams reqParams)
        {
            // A null listener makes sendJournalRequest send without a callback handler, and
            // awaitReply blocks until the reply arrives; the reply itself is discarded.
            this.showJournalWindowAsync(null, reqParams).awaitReply();
        }

        ///<inheritdoc/>
        public void showJournalWindow(JournalCallbackListener listener, RequestParams reqParams)
        {
            // Returns as soon as the request is sent; the outcome arrives later through the
            // listener's onShowJournalWindow.
            this.showJournalWindowAsync(listener, reqParams);
        }

        //client side function
        private RequestHandle showJournalWindowAsync(JournalCallbackListener listener, RequestParams reqParams)
        {
            ShowJournalWindowRequest req = new ShowJournalWindowRequest();

            return sendJournalRequest(req, listener, reqParams);
        }
        
        ///<inheritdoc/>
        public void clearJournalWindow()
        {
            this.clearJournalWindow(new RequestParams());
        }
        
        ///<inheritdoc/>
        public void clearJournalWindow(RequestParams reqParams)
        {
            // Blocks until the reply arrives, the same way showJournalWindow does.
            this.clearJournalWindowAsync(null, reqParams).awaitReply();
        }
        
        ///<inheritdoc/>
        public void clearJournalWindow(JournalCallbackListener listener, RequestParams reqParams)
        {
            // The outcome is reported later through onClearJournalWindow on the listener.
            this.clearJournalWindowAsync(listener, reqParams);
        }

        //client side function
        private RequestHandle clearJournalWindowAsync(JournalCallbackListener listener, RequestParams reqParams)
        {
            ClearJournalWindowRequest req = new ClearJournalWindowRequest();

            return sendJournalRequest(req, listener, reqParams);
        }

        ///<inheritdoc/>
        public int getNumberOfUnreadMissedCalls()
        {
            // Passes null request parameters rather than a new RequestParams.
            return this.getNumberOfUnreadMissedCalls(null);
        }

        ///<inheritdoc/>
        public int getNumberOfUnreadMissedCalls(RequestParams reqParams)
        {
            // The blocking path casts the awaited reply directly; a reply of any other type would
            // raise InvalidCastException here.
            GetNumberOfUnreadMissedCallsReply num = (GetNumberOfUnreadMissedCallsReply)this.getNumberOfUnreadMissedCallsAsync(null, reqParams).awaitReply();
            return num.numberOfUnreadMissedCalls;
        }

        ///<inheritdoc/>
        public void getNumberOfUnreadMissedCalls(JournalCallbackListener listener, RequestParams reqParams)
        {
            // The count is delivered later through onGetNumberOfUnreadMissedCalls instead of being
            // returned.
            this.getNumberOfUnreadMissedCallsAsync(listener, reqParams);
        }

        //client side function
        private RequestHandle getNumberOfUnreadMissedCallsAsync(JournalCallbackListener listener, RequestParams reqParams)
        {
            GetNumberOfUnreadMissedCallsRequest req = new GetNumberOfUnreadMissedCallsRequest();

            return sendJournalRequest(req, listener, reqParams);
        }
        
        ///<inheritdoc/>
        public void deleteJournalRecords(String[] recordIDs)
        {
            // Forwards null request parameters to the blocking overload.
            this.deleteJournalRecords(recordIDs, (RequestParams)null);
        }

        ///<inheritdoc/>
        public void deleteJournalRecords(String[] recordIDs, RequestParams reqParams)
        {
            //call syncronous
            this.deleteJournalRecordsAsync(recordIDs, null, reqParams).awaitReply();
        }

        ///<inheritdoc/>
        public void deleteJournalRecords(String[] recordIDs, JournalCallbackListener listener, RequestParams reqParams)
        {
            //call asynchronous
            this.deleteJournalRecordsAsync(recordIDs, listener, reqParams);
        }

        //client side function
        private RequestHandle deleteJournalRecordsAsync(String[] recordIDs, JournalCallbackListener listener, RequestParams reqParams)
        {
            // Validation runs before anything is sent, so both the blocking and the listener paths
            // throw on the caller's thread.
            if (recordIDs == null)
            {
                throw new ArgumentNullException("RecordID's must not be null.");
            }

            // Only the exact empty string is rejected; null or whitespace-only entries pass
            // unchecked, and an empty array is sent as is.
            foreach (string recID in recordIDs)
            {
                if (recID == "")
                {
                    throw new ArgumentException("RecordID must not be empty.");
                }
            }

            //client side request
            DeleteJournalRecordsRequest req = new DeleteJournalRecordsRequest();
            // The caller's array is stored in the request by reference, not copied.
            req.recordIDs = recordIDs;

            //send request
            return sendJournalRequest(req, listener, reqParams);
        }
        
        ///<inheritdoc/>
        public void deleteJournalRecords(JournalFilter filter)
        {
            // Forwards null request parameters to the blocking filter overload.
            this.deleteJournalRecords(filter, (RequestParams)null);
        }

        ///<inheritdoc/>
        public void deleteJournalRecords(JournalFilter filter, RequestParams reqParams)
        {
            //call syncronous
            this.deleteJournalRecordsAsync(filter, null, reqParams).awaitReply();
        }

        ///<inheritdoc/>
        public void deleteJournalRecords(JournalFilter filter, JournalCallbackListener listener, RequestParams reqParams)
        {
            //call asynchronous
            this.deleteJournalRecordsAsync(filter, listener, reqParams);
        }

        //client side function
        private RequestHandle deleteJournalRecordsAsync(JournalFilter filter, JournalCallbackListener listener, RequestParams reqParams)
        {
            //client side request
            DeleteJournalRecordsByFilterRequest req = new DeleteJournalRecordsByFilterRequest();

            // Filter values other than All, Called, Outgoing and Missed are sent as UNREAD by the
            // mapper.
            req.filter = JournalFilterMapper.mapToODCObject(filter);

            //send request
            return sendJournalRequest(req, listener, reqParams);
        }
        
        ///<inheritdoc/>
        public JournalQueryResult getJournalRecords(JournalFilter filter, long isModifiedSince, int maxResults, long dateStamp)
        {
            // Forwards null request parameters; the other arguments go through unchanged.
            return this.getJournalRecords(filter, isModifiedSince, maxResults, dateStamp, null);
        }

        ///<inheritdoc/>
        public JournalQueryResult getJournalRecords(JournalFilter filter, long isModifiedSince, int maxResults, long dateStamp, RequestParams reqParams)
        {
            //call syncronous
            GetJournalRecordsReply rep;
            // The awaited reply is cast to GetJournalRecordsReply and then mapped; a null result
            // becomes status -1 with an empty record array rather than null.
            rep = (GetJournalRecordsReply) this.getJournalRecordsAsync(filter, isModifiedSince, maxResults, dateStamp, null, reqParams).awaitReply();
            return JournalQueryResultMapper.mapToAPIObject(rep.result);
        }

        ///<inheritdoc/>
        public void getJournalRecords(JournalFilter filter, long isModifiedSince, int maxResults, long dateStamp, JournalCallbackListener listener, RequestParams reqParams)
        {
            //call asynchronous
            this.getJournalRecordsAsync(filter, isModifiedSince, maxResults, dateStamp, listener, reqParams);
        }

        //client side function
        private RequestHandle getJournalRecordsAsync(JournalFilter filter, long isModifiedSince, int maxResults, long dateStamp, JournalCallbackListener listener, RequestParams reqParams)
        {
            // client side request
            GetJournalRecordsRequest req = new GetJournalRecordsRequest();
            // The filter goes through the same mapping as deletion by filter, so unknown values
            // become UNREAD here too.
            req.filter = JournalFilterMapper.mapToODCObject(filter);
            req.dateStamp = dateStamp;
            // The parameter isModifiedSince fills the request field ifModifiedSince.
            req.ifModifiedSince = isModifiedSince;
            req.maxResults = maxResults;

            //send request
            return sendJournalRequest(req, listener, reqParams);
        }
        
        ///<inheritdoc/>
        public void setJournaling(bool enable)
        {
            // Forwards null request parameters to the blocking overload.
            this.setJournaling(enable, null);
        }

        ///<inheritdoc/>
        public void setJournaling(bool enable, RequestParams reqParams)
        {
            this.setJournalingAsync(enable, null, reqParams).awaitReply(); 
        }

        ///<inheritdoc/> 
        public void setJournaling(bool enable, JournalCallbackListener listener, RequestParams reqParams)
        {
            // The outcome arrives through onSetJournaling on the listener.
            this.setJournalingAsync(enable, listener, reqParams);
        }

        //client side function
        private RequestHandle setJournalingAsync(bool enable, JournalCallbackListener listener, RequestParams reqParams)
        {
            //client side request
            SetJournalingRequest req = new SetJournalingRequest();
            
            //send request
            return sendJournalRequest(req, listener, reqParams);
        }
        
        ///<inheritdoc/>
        public void addJournalEventListener(JournalEventListener listener)
        {
            // The null check comes before any state change, so a rejected call leaves the current
            // registration untouched.
            if (listener == null)
            {
                throw new ArgumentNullException("Journal Listener must not be null.");
            }

            // Overwrites any earlier listener; from now on, events go only to this one.
            this.listener = listener;

            // Subscribes this object, whose handleEvent receives the events, to the same type
            // getEventGroupType returns; a later add overwrites the stored handle.
            subscription = this.subscribe(typeof(JournalEvent), this);
        }

        ///<inheritdoc/>
        public void removeJournalEventListener(JournalEventListener listener)
        {
            // The argument is only null-checked and never compared with the stored listener, so
            // any non-null value clears the current registration.
            if (listener == null)
            {
                throw new ArgumentNullException("Journal Listener must not be null.");
            }

            // Clearing the field first makes handleEvent ignore events at once, even before the
            // unsubscribe completes.
            this.listener = null;

            // Covers a remove that comes before any add, when no subscription exists yet.
            if (subscription != null)
            {
                this.unsubscribe(subscription);
            }
        }

        ///<inheritdoc/>
        public void handleEvent(Event evt)
        {
            // With no listener registered, events are dropped silently.
            if (listener != null)
            {
                if (evt is OnJournalRecordAddedEvent)
                {
                    // The added record goes through JournalRecordMapper, so caller infos, call
                    // type and direction arrive in API form.
                    OnJournalRecordAddedEvent rec = (OnJournalRecordAddedEvent)evt;

                    //mapping from odc journal record to api journal record
                    JournalRecord journalRec = JournalRecordMapper.mapToAPIObject(rec.record);

                    // calling onJournalRecordAdded()
                    listener.onJournalRecordAdded(journalRec);
                }
                else if (evt is OnJournalRecordDeletedEvent)
                {
                    // calling onJournalRecordDeleted()
                    listener.onJournalRecordDeleted(((OnJournalRecordDeletedEvent)evt).recordIDs, DeletionScope.Unknown);
                }
                else if (evt is OnNumberOfUnreadMissedCallsChangedEvent)
                {
                    // calling onNumberOfUnreadMissedCallsChanged()
                    listener.onNumberOfUnreadMissedCallsChanged(((OnNumberOfUnreadMissedCallsChangedEvent)evt).numberOfUnreadMissedCalls);
                }
                else
                {
                    // Events of the journal group that match no case only produce a warning,
                    // without an exception.
                    log.warning("Received unknown Event: " + evt.ToString());
                }
            }
        }

        /// <summary>
        /// abstract class of AbstractDelegate
        /// </summary>
        /// <returns>journal event group type</returns>
        protected override System.Type getEventGroupType()
        {
            // Names the event group this delegate handles; it is the same type
            // addJournalEventListener subscribes to.
            return typeof(JournalEvent);
        }

        /// <summary>
        /// journal request function
        /// </summary>
        /// <param name="req">client side request</param>
        /// <param name="listener">journal callback listener</param>
        /// <param name="reqParams">request parameter</param>
        /// <returns>send request</returns>
        private RequestHandle sendJournalRequest(Request req, JournalCallbackListener listener, RequestParams reqParams)
        {
            // With a listener, each request gets its own JournalCallbackHandler to route the
            // reply; without one, the plain send returns a handle that the blocking overloads wait
            // on.
            if (listener != null)
            {
                return this.sendRequest(req, new JournalCallbackHandler(listener), reqParams);
            }
            else
            {
                return this.sendRequest(req, reqParams);
            }
        }

        /// <summary>
        /// log output
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
