/*
 * Routes an asynchronous target-related reply to the matching callback on a
 * TargetCallbackListener, first converting reply payloads to API objects with TargetMapper.
 * TargetDelegateImpl creates one handler for each request that has a listener, and the handler
 * drops its listener after the first reply it handles.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Target
{
	using PridaLor.Logger;
	using CallbackListener = Siemens.NorsaRio.Sdk.Osc.Communication.Request.CallbackListener;
	using AbstractCallbackHandler = Siemens.NorsaRio.Sdk.Osc.Common.AbstractCallbackHandler;
	using ExecutionResult = Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionResult;
	using TargetCallbackListener = Siemens.NorsaRio.Sdk.Osc.Delegates.Target.TargetCallbackListener;

	internal sealed class TargetCallbackHandler : AbstractCallbackHandler
	{
		private static LogDispatcher log = LogDispatcher.Instance;

		public TargetCallbackHandler(TargetCallbackListener listener) : base(listener) { }

		/// <summary>
		/// Replies are matched by their concrete type in a fixed order. The first matching branch
		/// invokes exactly one listener method and passes the result and caller context through
		/// unchanged.
		/// </summary>
		public override sealed void onResult(ExecutionResult result, Siemens.OptiClient.RemoteControlObjects.Reply reply, object context)
		{
			TargetMapper mapper = TargetMapper.getInstance();
			// The listener handed to the constructor is a TargetCallbackListener, so the cast
			// matches the type the handler was created with.
			TargetCallbackListener castedListener = (TargetCallbackListener)listener;
			if(reply is Siemens.OptiClient.RemoteControlObjects.GetPreferredTargetReply)
			{
				Siemens.OptiClient.RemoteControlObjects.GetPreferredTargetReply getPreferredTargetReply = (Siemens.OptiClient.RemoteControlObjects.GetPreferredTargetReply)reply;
				Siemens.NorsaRio.Sdk.Osc.Delegates.Target.PreferredTarget preferredTarget = mapper.mapToAPIObject(getPreferredTargetReply.incomingTarget, getPreferredTargetReply.outgoingTarget);
				castedListener.onGetPreferredTarget(result, preferredTarget, context);
			}
			else if(reply is Siemens.OptiClient.RemoteControlObjects.SetPreferredTargetReply)
			{
				castedListener.onSetPreferredTarget(result, context);
			}
			else if (reply is Siemens.OptiClient.RemoteControlObjects.ShowTargetConfigWindowReply)
			{
				castedListener.onShowTargetConfigWindow(result, context);
			}
			else if(reply is Siemens.OptiClient.RemoteControlObjects.GetTargetsReply)
			{
				Siemens.OptiClient.RemoteControlObjects.GetTargetsReply getTargetsReply = (Siemens.OptiClient.RemoteControlObjects.GetTargetsReply)reply;
				Siemens.NorsaRio.Sdk.Osc.Delegates.Target.Targets targets = mapper.mapToAPIObject(getTargetsReply.targets);
				castedListener.onGetTargets(result, targets, context);
			}
			else if (reply is Siemens.OptiClient.RemoteControlObjects.ShowNamedDeviceListsWindowReply)
			{
				castedListener.onShowNamedDeviceListsWindow(result, context);
			}
			else
			{
				// An unrecognised reply type is only logged; no listener method is called for it.
				log.warning("Received unknown Reply: " + reply.ToString());
			}
			// Clearing the listener drops the reference to the caller's object after one reply,
			// for both known and unknown reply types.
			listener = null;
		}
	}

}
