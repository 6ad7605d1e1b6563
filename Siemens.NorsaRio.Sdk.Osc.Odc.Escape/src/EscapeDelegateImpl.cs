/*
 * Sends escape requests that carry a feature, a reason and mapped properties, and relays incoming
 * escape events to one registered listener. A request can either block until its reply arrives or
 * hand the reply to a callback handler, and both forms build and send the request through
 * escapeAsync. Events reach handleEvent after addEscapeEventListener subscribes this object to the
 * EscapeEvent group.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Escape;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.NorsaRio.Sdk.Osc.Odc.Escape.CallbackHandler;
using Siemens.OptiClient.RemoteControlObjects;
using System;
using EventHandler = Siemens.NorsaRio.Sdk.Osc.Common.EventHandler;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Escape
{
	public sealed class EscapeDelegateImpl : AbstractDelegate, EscapeDelegate, EventHandler
	{
		public EscapeData escape(EscapeData data)
		{
			return escape(data, null);
		}

		public EscapeData escape(EscapeData data, RequestParams reqParams)
		{
			// A null listener makes escapeAsync send without a callback handler, so the reply is
			// read from the handle after waiting.
			RequestHandle handle = escapeAsync(data, null, reqParams);
			handle.awaitReply();
			APIEscapeReply reply = (APIEscapeReply)handle.getReply();
			return new EscapeData(reply.feature, reply.reason, PropertyMapper.getInstance().mapToAPIObject(reply.properties));
		}

		public void escape(EscapeData data, EscapeCallbackListener listener, RequestParams reqParams)
		{
			// Returns at once. If the listener is null, the request is still sent, but nothing
			// receives the reply.
			escapeAsync(data, listener, reqParams);
		}

		private RequestHandle escapeAsync(EscapeData data, EscapeCallbackListener listener, RequestParams reqParams)
		{
			APIEscapeRequest request = new APIEscapeRequest();
			if (data == null)
			{
				throw new ArgumentNullException("EscapeData must not null.");
			}
			request.feature = data.getFeature();
			request.reason = data.getReason();
			request.properties = PropertyMapper.getInstance().mapToODCObject(data.getProperties());
			RequestHandle handler;
			if (listener != null)
			{
				// Each request gets its own Escape handler, which clears its listener after the
				// reply.
				handler = sendRequest(request, new Escape.CallbackHandler.Escape(listener), reqParams);
			}
			else
			{
				handler = sendRequest(request, reqParams);
			}
			return handler;
		}

		private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;
		/// <summary>
		/// Only one event listener is held, so adding another replaces the previous one.
		/// </summary>
		private EscapeEventListener listener;
		private Subscription subscription;

		public void addEscapeEventListener(EscapeEventListener listener)
		{
			if (listener == null)
			{
				throw new ArgumentNullException("Escape Listener must not be null.");
			}
			this.listener = listener;
			// Each call subscribes again and overwrites the stored subscription, so a later remove
			// only unsubscribes the latest one.
			this.subscription = subscribe(typeof(EscapeEvent), this);
		}

		public void removeEscapeEventListener(EscapeEventListener listener)
		{
			if (listener == null)
			{
				throw new ArgumentNullException("Escape Listener must not be null.");
			}
			// The argument is only checked for null. Whichever listener is passed, the stored one
			// is cleared.
			this.listener = null;
			if (subscription != null)
			{
				unsubscribe(subscription);
			}
		}

		public void handleEvent(Event evt)
		{
			// Events that arrive while no listener is registered are dropped without logging.
			if (listener != null)
			{
				if (evt is APIEscapeEvent)
				{
					APIEscapeEvent e = (APIEscapeEvent)evt;
					EscapeData data = new EscapeData(e.feature, e.reason, PropertyMapper.getInstance().mapToAPIObject(e.properties));
					listener.onEscape(data);
				}
				else
				{
					log.warning("Received unknown Event: " + evt.ToString());
				}
			}
		}

		/// <summary>
		/// Reports the same event group that addEscapeEventListener subscribes to.
		/// </summary>
		protected override Type getEventGroupType()
		{
			return typeof(EscapeEvent);
		}
	}
}
