using System;
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.TellMeWhen
{
	/// <summary>
	/// This class implements a callback handler for the
	/// TellMeWhen Delegate.
	/// </summary>
	internal sealed class TellMeWhenCallbackHandler : AbstractCallbackHandler
	{
		/// <summary>
		/// the used log.
		/// </summary>
		private static readonly LogDispatcher log = LogDispatcher.Instance;

		/// <summary>
		/// Constructor which initializes the tell me when callback
		/// listener.
		/// </summary>
		/// <param name="listener">
		///        the tell me when callback listener. </param>
		internal TellMeWhenCallbackHandler(TellMeWhenCallbackListener listener) : base(listener)
		{
		}

		/// <summary>
		/// This method is triggered if the server reply on a tell me
		/// when request.
		/// </summary>
		/// <param name="result">
		///        the execution result including  (successful) and the
		///        raised exception. </param>
		/// <param name="reply">
		///        the ODC reply object. </param>
		/// <param name="context">
		///        the context object which is the one from the requesting
		///        methode. </param>
		public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, object context)
		{
			// The cast assumes the constructor was given a TellMeWhenCallbackListener, which is
			// the only type it accepts.
			TellMeWhenCallbackListener tellMeWhenCbl = (TellMeWhenCallbackListener)listener;

			// The reply type decides which listener method runs; a reply of any other type is only
			// logged, and the listener gets no call.
			if(reply is CreateObservationReply)
			{
				var createReply = (CreateObservationReply)reply;
		
				tellMeWhenCbl.onCreateObservation(result, createReply.observationId, context);
			}	
			else if(reply is DeleteObservationReply)
			{
				tellMeWhenCbl.onDeleteObservation(result, context);
			}
			else if(reply is GetObservationsReply)
			{
				var paReply = (GetObservationsReply)reply;

				// Observations are mapped to API objects before reaching the listener, so a null
				// observation array arrives as null.
				tellMeWhenCbl.onGetObservations(result, ObservationMapper.getInstance().mapToAPIObject(paReply.observations), context);
			}
			else
			{
				log.error("Received an unknown reply object.");
			}
			// The listener reference is dropped after the first reply, so this handler serves
			// exactly one result.
			listener = null;
		}
		
	}
}
