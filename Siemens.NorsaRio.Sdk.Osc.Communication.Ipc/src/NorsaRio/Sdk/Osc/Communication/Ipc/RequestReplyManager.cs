/*
 * Matches outgoing requests with their replies. sendRequest stamps each request with a correlation
 * ID and stores a new handle under that ID before writing the message. onReplyReceived, fed by the
 * ReplyHandler, looks the handle up by the reply's ID, removes it, stores the reply and runs the
 * callback if there is one. Handles flagged as timed out are pruned whenever a reply arrives.
 */
using System;
using System.Collections.Generic;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.request;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc
{
    using Request = Siemens.OptiClient.RemoteControlObjects.Request;

    public class RequestReplyManagerFactory
    {
        private static RequestReplyManager instance = null;
        private static Object instanceLock = new Object();
        public static RequestReplyManager getInstance()
        {
            lock (instanceLock)
            {

                if (instance == null)
                {
                    instance = new RequestReplyManagerImpl();
                }
            }
            return instance;
        }    
        
        private RequestReplyManagerFactory() { }
    }


    internal class RequestReplyManagerImpl : RequestReplyManager, ReplyListener
    {
        private RequestHandler reqHandler;
        private ReplyHandler replyHandler;
        private Dictionary<int, RequestHandle> reqReplyTable;
        private int correlationId;
        private int replyTimeout;
        private Object correlationIdLock = new Object();
        
        public RequestReplyManagerImpl()
        {
            reqReplyTable = new Dictionary<int, RequestHandle>();
            
            reqHandler = RequestHandlerFactory.getInstance();
            replyHandler = ReplyHandlerFactory.getInstance();
            // Registering as a reply listener here is what routes every incoming reply into
            // onReplyReceived.
            replyHandler.addReplyListener(this);
        }

        public void setReplyTimeout(Int32 replyTimeout)
        {
            this.replyTimeout = replyTimeout;
        }

        public int getReplyTimeout()
        {
            return replyTimeout;
        }

        public RequestHandle sendRequest(Request request, CallbackListener listener, RequestParams reqParams)
        {
            setCorrelationId(request);

            RequestHandle reqHandle = new RequestHandleImpl();

            // The manager's default timeout of 0 leaves the handle's own 10000 ms. A non-zero
            // timeout in the request parameters, applied next, overrides either value.
            if (replyTimeout != 0)
            {
                reqHandle.setTimeout(replyTimeout);
            }

            reqHandle.setCallbackListener(listener);
            reqHandle.setRequest(request);
            reqHandle.setRequestParams(reqParams);

            // The handle is stored before the message is sent, so a reply that arrives immediately
            // still finds it. Add throws if an entry with the same ID is still present.
            lock (reqReplyTable)
            {
                reqReplyTable.Add(request.correlationId, reqHandle);
            }

            RequestContext reqContext = new RequestContext();
            try
            {
                reqHandler.sendRequestMessage(request, reqParams, reqContext);
            }
            catch (Exception ex)
            {
                // On a send failure the entry is removed, so the table keeps no handle for a
                // request that never left.
                lock (reqReplyTable)
                {
                    reqReplyTable.Remove(request.correlationId);
                }
                throw ex;
            }
            // The observer thread is started only for callback users; it reports onFault if no
            // reply arrives within the timeout.
            if (reqHandle.getCallbackListener() != null)
            {
                reqHandle.startTimeoutObserver();
            }

            return reqHandle;
        }

		private void setCorrelationId(Request request)
		{
			lock(this.correlationIdLock)
			{
                // IDs run from 1 to 100000 and then wrap: when the counter holds 100000 it is
                // reset to 0, and the next request gets 1. The lock gives concurrent senders
                // distinct IDs.
                if(this.correlationId >= 100000)
				{
					this.correlationId = 0;
				}
				
                this.correlationId++;
				request.correlationId = this.correlationId;
			}
		}

		public void onReplyReceived(Reply reply, ReplyContext replyContext)
		{
            if (reply != null)
            {
                RequestHandle reqHandle = null;
                lock (reqReplyTable)
                {
                    if (reqReplyTable.ContainsKey(reply.correlationId))
                    {
                        reqHandle = reqReplyTable[reply.correlationId];
                    }

                    // Removing an absent ID is a no-op, so a reply for an unknown or already
                    // pruned request changes nothing except triggering the prune.
                    reqReplyTable.Remove(reply.correlationId);
                    if (reqReplyTable.Count != 0)
                    {
                        removeTimedOutRequestHandles();
                    }
                }

                // Set reply only if replying request is found
                if (reqHandle != null)
                {
                    reqHandle.setReply(reply);

                    // Invoke callback listener; if set
                    if (reqHandle.getCallbackListener() != null)
                    {
                        reqHandle.invokeCallbackListener();
                    }
					
					// else not required: default consumption by API client performed at time of 'await'
                }
            }

		}

        /// <summary>
        /// Must be called while holding the reqReplyTable lock. Keys of timed-out handles are
        /// collected first and removed after the enumeration ends, so the table is not changed
        /// while being enumerated.
        /// </summary>
        private void removeTimedOutRequestHandles()
        {
            List<int> updatedKeys = new List<int>();
            Dictionary<int, RequestHandle>.Enumerator timedOutRequestHandleEnumerator =
                                                reqReplyTable.GetEnumerator();

            while (timedOutRequestHandleEnumerator.MoveNext())
            {
                RequestHandle timedOutRequestHandle = timedOutRequestHandleEnumerator.Current.Value;
                if (timedOutRequestHandle != null && timedOutRequestHandle.isTimedOut())
                {
                    updatedKeys.Add(timedOutRequestHandleEnumerator.Current.Key);
                }
            }

            foreach(int uk in updatedKeys)
            { 
                reqReplyTable.Remove(uk);
            }
        }
    }


}
