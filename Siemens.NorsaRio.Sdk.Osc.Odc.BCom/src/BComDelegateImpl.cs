/*
 * Validates and forwards connection event filter requests to the remote side, and routes incoming
 * connection events to one registered listener. Every public set and delete overload funnels into
 * a private async method that builds the remote request and sends it through the base class's
 * sendRequest. The overloads without a callback listener block on awaitReply. The listener
 * overload returns at once and leaves the reply to a CallbackHandler. addBComEventListener stores
 * the listener and subscribes this object to the BComEvent group, after which handleEvent turns
 * each ConnectionEvent into a call on that listener.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using System;
using System.Collections.Generic;
using SOR = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.BCom
{
    public sealed class BComDelegateImpl: AbstractDelegate, BComDelegate, Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        /// <summary>
        /// Only one listener is held; a second addBComEventListener call replaces the first.
        /// </summary>
        private BComEventListener listener;
        /// <summary>
        /// Holds the subscription from the latest addBComEventListener call;
        /// removeBComEventListener passes it to unsubscribe.
        /// </summary>
        private Subscription subscription;

        public void setConnectionEventFilter(ConnectionEventType[] types)
        {
            setConnectionEventFilter(types, null);
        }

        public void setConnectionEventFilter(ConnectionEventType[] types, RequestParams reqParams)
        {
            // Passes no callback listener, so the request is sent without a handler, and
            // awaitReply blocks until the reply arrives.
            setConnectionEventFilterAsync(types, null, reqParams).awaitReply();
        }

        public void setConnectionEventFilter(ConnectionEventType[] types, BComCallbackListener listener, RequestParams reqParams)
        {
            // Returns without waiting; when listener is not null, the reply reaches it through a
            // SetConnectionEventFilter handler.
            setConnectionEventFilterAsync(types, listener, reqParams);
        }

        private RequestHandle setConnectionEventFilterAsync(ConnectionEventType[] types, BComCallbackListener listener, RequestParams reqParams)
        {
            var request = new SOR.SetConnectionEventFilterRequest();
            // A null array is rejected before any request is sent.
            if (types == null)
            {
                throw new ArgumentNullException("ConnectionEventType Array must not null.");
            }
            // Duplicates are dropped while first-seen order is kept, so [BUSY, HELD, BUSY] becomes
            // [BUSY, HELD] and the checks below count distinct types.
            List<ConnectionEventType> typeList = new List<ConnectionEventType>();
            foreach (ConnectionEventType type in types)
            {
                if (!typeList.Contains(type))
                {
                    typeList.Add(type);
                }
            }
            // De-duplication never empties a non-empty array, so only an empty input array gets
            // here.
            if (typeList.Count == 0)
            {
                throw new ArgumentException("ConnectionEventType Array must not empty.");
            }
            //it is not allowed to use all criteria together with other types
            if ((typeList.Contains(ConnectionEventType.TYPE_ALL) && (typeList.Count > 1)))
            {
                // For example, [TYPE_ALL, TYPE_ALL] reduces to one entry and passes this check,
                // while [TYPE_ALL, TYPE_BUSY] throws.
                throw new BComDelegateException("ConnectionEventType = TYPE_ALL together with other types is not allowed.");
            }
            // TYPE_NONE is refused even when it is the only entry; clearing the filter goes
            // through deleteConnectionEventFilter instead.
            if (typeList.Contains(ConnectionEventType.TYPE_NONE))
            {
                throw new ArgumentException("ConnectionEventType = TYPE_NONE is not allowed, please use Delete Connection Event Filter");
            }

            // The mapper converts each type in list order and throws BComDelegateException for a
            // type it has no case for.
            request.eventFilter = ConnectionEventTypeMapper.map(typeList);
            RequestHandle result = null;
            // With a listener, the request is wrapped in a callback handler so the reply is
            // delivered to it; otherwise it is sent plainly and the caller may await the handle.
            if (listener != null)
            {
                result = sendRequest(request, new CallbackHandler.SetConnectionEventFilter(listener), reqParams);
            }
            else
            {
                result = sendRequest(request, reqParams);
            }
            return result;
        }

        public void deleteConnectionEventFilter()
        {
            deleteConnectionEventFilter(null);
        }

        public void deleteConnectionEventFilter(RequestParams reqParams)
        {
            // Sends without a handler and blocks on awaitReply until the delete is answered.
            deleteConnectionEventFilterAsync(null, reqParams).awaitReply();
        }

        public void deleteConnectionEventFilter(BComCallbackListener listener, RequestParams reqParams)
        {
            // Returns at once; a non-null listener gets the reply through a
            // DeleteConnectionEventFilter handler.
            deleteConnectionEventFilterAsync(listener, reqParams);
        }

        private RequestHandle deleteConnectionEventFilterAsync(BComCallbackListener listener, RequestParams reqParams)
        {
            // The delete request carries no fields, so nothing needs validating.
            var request = new SOR.DeleteConnectionEventFilterRequest();
            RequestHandle result = null;
            if (listener != null)
            {
                result = sendRequest(request, new CallbackHandler.DeleteConnectionEventFilter(listener), reqParams);
            }
            else
            {
                result = sendRequest(request, reqParams);
            }
            return result;
        }

        public void addBComEventListener(BComEventListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("BCom Listener must not be null.");
            }
            this.listener = listener;
            // Registers this object as the handler for the BComEvent group, so later events arrive
            // in handleEvent.
            subscription = subscribe(typeof(SOR.BComEvent), this);
        }

        public void removeBComEventListener(BComEventListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("BCom Listener must not be null.");
            }
            // The argument is only checked for null and is not compared with the stored listener,
            // so any non-null argument clears it.
            this.listener = null;
            if (subscription != null)
            {
                unsubscribe(subscription);
            }
        }

        /// <summary>
        /// Events are ignored while no listener is set. A ConnectionEvent of one of the twelve
        /// listed types is converted by ConnectionMapper and passed to the matching callback, and
        /// the method returns there. Any other event, or an unlisted type, falls through to the
        /// warning.
        /// </summary>
        public void handleEvent(SOR.Event evt)
        {
            if (listener != null)
            {
                var connEvt = evt as SOR.ConnectionEvent;
                if (connEvt != null)
                {
                    switch (connEvt.eventType)
                    {
                        case SOR.ConnectionEventType.ALERTING:
                            listener.onAlerting(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.BUSY:
                            listener.onBusy(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.CONNECTED:
                            listener.onConnected(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.FAILED:
                            listener.onFailed(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.DIALTONE:
                            listener.onDialTone(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.HELD:
                            listener.onHeld(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.RINGBACK:
                            listener.onRingback(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.TRANSFER_PENDING:
                            listener.onTransferPending(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.MOVED:
                            listener.onMoved(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.DISPLAY_INFO_CHANGED:
                            listener.onDisplayInfoChanged(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.INITIATED:
                            listener.onInitiated(ConnectionMapper.map(connEvt));
                            return;
                        case SOR.ConnectionEventType.TERMINATED:
                            listener.onTerminated(ConnectionMapper.map(connEvt));
                            return;
                    }
                }
                log.warning("Received unknown Event: " + evt.ToString());
            }
        }

        /// <summary>
        /// Tells the base class which event group this delegate handles.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return typeof(SOR.BComEvent);
        }

    }
}
