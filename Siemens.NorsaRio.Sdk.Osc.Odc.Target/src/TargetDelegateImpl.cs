/*
 * Implements the target delegate: it sends target-related requests (show the config window, get
 * targets, get and set the preferred target, show the named device lists window) and forwards
 * target events to one registered listener. Each operation has three public forms. The no-argument
 * and params-only overloads send without a callback and call awaitReply on the returned handle.
 * The listener overload sends with a TargetCallbackHandler and returns at once. Replies and events
 * are converted to API objects through TargetMapper, DeviceMapper and DeviceListMapper. Events
 * arrive through handleEvent once addTargetEventListener has subscribed to the TargetEvent group.
 */
using System;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Target
{
	using PridaLor.Logger;
	using AbstractDelegate = Siemens.NorsaRio.Sdk.Osc.Common.AbstractDelegate;
	using CommonCallbackListener = Siemens.NorsaRio.Sdk.Osc.Common.CommonCallbackListener;
	using EventHandler = Siemens.NorsaRio.Sdk.Osc.Common.EventHandler;
	using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;
	using CRequest = Siemens.OptiClient.RemoteControlObjects.Request;
	using CEvent = Siemens.OptiClient.RemoteControlObjects.Event;
	using ExecutionResult = Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionResult;
	using RequestHandle = Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestHandle;
	using RequestParams = Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams;
	using CallbackListener = Siemens.NorsaRio.Sdk.Osc.Communication.Request.CallbackListener;
	using TargetCallbackListener = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.TargetCallbackListener;
	using TargetDelegate = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.TargetDelegate;
	using TargetEventListener = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.TargetEventListener;
	using Targets = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.Targets;
	using PreferredTarget = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.PreferredTarget;
	using Device = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.Device;
	using DeviceList = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.DeviceList;
	using SetPreferredTargetRequest = Siemens.OptiClient.RemoteControlObjects.SetPreferredTargetRequest;
	using GetTargetsRequest = Siemens.OptiClient.RemoteControlObjects.GetTargetsRequest;
	using GetPreferredTargetRequest = Siemens.OptiClient.RemoteControlObjects.GetPreferredTargetRequest;
	using ShowTargetConfigWindowRequest = Siemens.OptiClient.RemoteControlObjects.ShowTargetConfigWindowRequest;
	using ShowNamedDeviceListsWindowRequest = Siemens.OptiClient.RemoteControlObjects.ShowNamedDeviceListsWindowRequest;

	public sealed class TargetDelegateImpl : AbstractDelegate, TargetDelegate, EventHandler
	{
		private static LogDispatcher log = LogDispatcher.Instance;
		/// <summary>
		/// The single event listener; handleEvent drops all events while it is null.
		/// </summary>
		private TargetEventListener listener;
		/// <summary>
		/// Handle returned by subscribe, kept so removeTargetEventListener can unsubscribe.
		/// </summary>
		private Subscription subscription;

		public void showTargetConfigWindow()
		{
			showTargetConfigWindow(null);
		}

		public void showTargetConfigWindow(RequestParams reqParams)
		{
			// Passing a null listener makes the private helper send without a callback handler, so
			// the reply is only available through the handle.
			RequestHandle requestHandle = showTargetConfigWindowAsync(null, reqParams);
			requestHandle.awaitReply();
		}

		public void showTargetConfigWindow(TargetCallbackListener listener, RequestParams reqParams)
		{
			showTargetConfigWindowAsync(listener, reqParams);
		}

		/// <summary>
		/// Shared by all three public overloads. A non-null listener attaches a new
		/// TargetCallbackHandler that calls the listener when the reply is handled; otherwise the
		/// plain sendRequest overload is used.
		/// </summary>
		private RequestHandle showTargetConfigWindowAsync(TargetCallbackListener listener, RequestParams reqParams)
		{
			RequestHandle requestHandle;
			if(listener != null)
			{
				requestHandle = sendRequest(new ShowTargetConfigWindowRequest(), new TargetCallbackHandler(listener), reqParams);
			}
			else
			{
				requestHandle = sendRequest(new ShowTargetConfigWindowRequest(), reqParams);
			}
			return requestHandle;
		}

		public Targets getTargets()
		{
			return getTargets(new RequestParams());
		}

		public Targets getTargets(RequestParams reqParams)
		{
			// The reply is cast to GetTargetsReply and its targets are converted with
			// TargetMapper, the same conversion TargetCallbackHandler applies in the callback
			// path.
			Siemens.OptiClient.RemoteControlObjects.GetTargetsReply getTargetsReply = (Siemens.OptiClient.RemoteControlObjects.GetTargetsReply)getTargetsAsync(null, reqParams).awaitReply();
			return TargetMapper.getInstance().mapToAPIObject(getTargetsReply.targets);
		}

		public void getTargets(TargetCallbackListener listener, RequestParams reqParams)
		{
			getTargetsAsync(listener, reqParams);
		}

		private RequestHandle getTargetsAsync(TargetCallbackListener listener, RequestParams reqParams)
		{
			RequestHandle requestHandle;
			if(listener != null)
			{
				requestHandle = sendRequest(new GetTargetsRequest(), new TargetCallbackHandler(listener), reqParams);
			}
			else
			{
				requestHandle = sendRequest(new GetTargetsRequest(), reqParams);
			}
			return requestHandle;
		}

		public PreferredTarget getPreferredTarget()
		{
			return getPreferredTarget(null);
		}

		public PreferredTarget getPreferredTarget(RequestParams reqParams)
		{
			Siemens.OptiClient.RemoteControlObjects.GetPreferredTargetReply getPreferredTargetReply = (Siemens.OptiClient.RemoteControlObjects.GetPreferredTargetReply)getPreferredTargetAsync(null, reqParams).awaitReply();
			// Incoming and outgoing targets come as two separate reply fields, and TargetMapper
			// combines them into one PreferredTarget.
			return TargetMapper.getInstance().mapToAPIObject(getPreferredTargetReply.incomingTarget, getPreferredTargetReply.outgoingTarget);
		}

		public void getPreferredTarget(TargetCallbackListener listener, RequestParams reqParams)
		{
			getPreferredTargetAsync(listener, reqParams);
		}

		private RequestHandle getPreferredTargetAsync(TargetCallbackListener listener, RequestParams reqParams)
		{
			RequestHandle requestHandle;
			if(listener != null)
			{
				requestHandle = sendRequest(new GetPreferredTargetRequest(), new TargetCallbackHandler(listener), reqParams);
			}
			else
			{
				requestHandle = sendRequest(new GetPreferredTargetRequest(), reqParams);
			}
			return requestHandle;
		}

		public void setPreferredTarget(PreferredTarget target)
		{
			setPreferredTarget(target, null);
		}

		public void setPreferredTarget(PreferredTarget target, RequestParams reqParams)
		{
			// Validation in the helper runs before awaitReply, so an invalid target throws from
			// this call without a request being sent.
			setPreferredTargetAsync(target, null, reqParams).awaitReply();
		}

		public void setPreferredTarget(PreferredTarget target, TargetCallbackListener listener, RequestParams reqParams)
		{
			setPreferredTargetAsync(target, listener, reqParams);
		}

		private RequestHandle setPreferredTargetAsync(PreferredTarget target, TargetCallbackListener listener, RequestParams reqParams)
		{
			// Checks run in a fixed order: null target, then incoming ID null or empty, then
			// outgoing ID null or empty. For example, an empty incoming ID with a null outgoing ID
			// throws ArgumentException for the incoming ID, and the outgoing one is never checked.
			// A null ID throws ArgumentNullException and an empty one throws ArgumentException.
			if(target == null)
			{
				throw new ArgumentNullException("target must not be null.");
			}
			if(target != null)
			{
				if(target.getIncomingTargetID() == null)
				{
					throw new ArgumentNullException("Device ID of preferred incoming target must not be null.");
				} else if("".Equals(target.getIncomingTargetID()))
				{
					throw new ArgumentException("Device ID of preferred incoming target must not be empty.");
				}if(target.getOutgoingTargetID() == null)
				{
					throw new ArgumentNullException("Device ID of preferred outgoing target must not be null.");
				} else if("".Equals(target.getOutgoingTargetID()))
				{
					throw new ArgumentException("Device ID of preferred outgoing target must not be empty.");
				}
			}
			RequestHandle requestHandle;
			SetPreferredTargetRequest request = new SetPreferredTargetRequest();
			// Each side is converted from its ID and its device flag, which are read separately
			// from the API PreferredTarget.
			request.incomingTarget = TargetMapper.getInstance().mapToODCObject(target.getIncomingTargetID(), target.isIncomingDevice());
			request.outgoingTarget = TargetMapper.getInstance().mapToODCObject(target.getOutgoingTargetID(), target.isOutgoingDevice());
			// The request is sent only after both IDs have passed validation.
			if(listener != null)
			{
				requestHandle = sendRequest(request, new TargetCallbackHandler(listener), reqParams);
			}
			else
			{
				requestHandle = sendRequest(request, reqParams);
			}
			return requestHandle;
		}

		/// <summary>
		/// Only one listener is held. A second call replaces the first and subscribes again,
		/// storing only the newest subscription.
		/// </summary>
		public void addTargetEventListener(TargetEventListener listener)
		{
			if(listener == null)
			{
				throw new ArgumentNullException("Target Listener must not be null.");
			}
			this.listener = listener;
			// The event group type given here matches getEventGroupType, and this object is passed
			// as the handler so handleEvent receives the events.
			subscription = subscribe(typeof(TargetEvent), this);
		}

		/// <summary>
		/// The argument is only checked for null and is not compared with the stored listener; any
		/// non-null value clears it.
		/// </summary>
		public void removeTargetEventListener(TargetEventListener listener)
		{
			if(listener == null)
			{
				throw new ArgumentNullException("Target Listener must not be null.");
			}
			this.listener = null;
			if(subscription != null)
			{
				// The unsubscribe call is skipped when no subscription was ever made.
				unsubscribe(subscription);
			}
		}

		public void showNamedDeviceListsWindow()
		{
			showNamedDeviceListsWindow(null);
		}

		public void showNamedDeviceListsWindow(RequestParams reqParams)
		{
			RequestHandle requestHandle = showNamedDeviceListsWindowAsync(null, reqParams);
			requestHandle.awaitReply();
		}

		public void showNamedDeviceListsWindow(TargetCallbackListener listener, RequestParams reqParams)
		{
			showNamedDeviceListsWindowAsync(listener, reqParams);
		}

		private RequestHandle showNamedDeviceListsWindowAsync(TargetCallbackListener listener, RequestParams reqParams)
		{
			RequestHandle requestHandle;
			if(listener != null)
			{
				requestHandle = sendRequest(new ShowNamedDeviceListsWindowRequest(), new TargetCallbackHandler(listener), reqParams);
			}
			else
			{
				requestHandle = sendRequest(new ShowNamedDeviceListsWindowRequest(), reqParams);
			}
			return requestHandle;
		}

		/// <summary>
		/// Tests the event against each known type in turn with as-casts, dispatches only the first
		/// match and then returns. A null listener means the event is ignored without logging.
		/// </summary>
		public void handleEvent(Event evt)
		{
			if(listener != null)
			{
				PreferredTargetChangedEvent preferredTargetChangedEvent = evt as PreferredTargetChangedEvent;
				if(preferredTargetChangedEvent != null)
				{
					PreferredTarget preferredTarget = TargetMapper.getInstance().mapToAPIObject(preferredTargetChangedEvent.incomingTarget, preferredTargetChangedEvent.outgoingTarget);
					listener.onPreferredTargetChanged(preferredTarget);
					return;
				}

				DeviceAddedEvent deviceAddedEvent = evt as DeviceAddedEvent;
				if(deviceAddedEvent != null)
				{
					// DeviceMapper returns an empty array for a null devices field, so the
					// listener gets a non-null array.
					Device[] devices = DeviceMapper.mapToAPIObject(deviceAddedEvent.devices);
					listener.onDeviceAdded(devices);
					return;
				}

				DeviceChangedEvent deviceChangedEvent = evt as DeviceChangedEvent;
				if(deviceChangedEvent != null)
				{
					Device[] devices = DeviceMapper.mapToAPIObject(deviceChangedEvent.devices);
					listener.onDeviceChanged(devices);
					return;
				}

				DeviceDeletedEvent deviceDeletedEvent = evt as DeviceDeletedEvent;
				if(deviceDeletedEvent != null)
				{
					Device[] devices = DeviceMapper.mapToAPIObject(deviceDeletedEvent.devices);
					listener.onDeviceDeleted(devices);
					return;
				}

				DeviceListAddedEvent deviceListAddedEvent = evt as DeviceListAddedEvent;
				if(deviceListAddedEvent != null)
				{
					// DeviceListMapper likewise turns a null deviceLists field into an empty
					// array.
					DeviceList[] deviceLists = DeviceListMapper.mapToAPIObject(deviceListAddedEvent.deviceLists);
					listener.onDeviceListAdded(deviceLists);
					return;
				}

				DeviceListChangedEvent deviceListChangedEvent = evt as DeviceListChangedEvent;
				if(deviceListChangedEvent != null)
				{
					DeviceList[] deviceLists = DeviceListMapper.mapToAPIObject(deviceListChangedEvent.deviceLists);
					listener.onDeviceListChanged(deviceLists);
					return;
				}

				DeviceListDeletedEvent deviceListDeletedEvent = evt as DeviceListDeletedEvent;
				if(deviceListDeletedEvent != null)
				{
					DeviceList[] deviceLists = DeviceListMapper.mapToAPIObject(deviceListDeletedEvent.deviceLists);
					listener.onDeviceListDeleted(deviceLists);
					return;
				}

				// Events of other types in the group reach this point and are only logged as
				// warnings.
				log.warning("Received unknown Event: " + evt.ToString());
			}
		}

		/// <summary>
		/// Reports the same TargetEvent type that addTargetEventListener subscribes to.
		/// </summary>
		protected override Type getEventGroupType()
		{
			return typeof(TargetEvent);
		}
	}
}
