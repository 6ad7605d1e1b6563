/*
 * Turns the reply to an asynchronous escape request into EscapeData and passes it, with the
 * execution result and the caller's context, to the listener supplied at construction. Replies of
 * any other type are only logged. The stored listener is cleared once a reply has been handled.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Escape;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Escape.CallbackHandler
{
	public sealed class Escape : AbstractCallbackHandler
	{
		private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

		public Escape(EscapeCallbackListener listener) : base(listener)
		{
		}

		public sealed override void onResult(ExecutionResult result, Reply reply, object context)
		{
			EscapeCallbackListener escapeListener = (EscapeCallbackListener) this.listener;
			if (reply is APIEscapeReply)
			{
				APIEscapeReply r = (APIEscapeReply)reply;
				// Feature and reason are copied from the reply as they are, while the properties
				// go through the shared mapper to their API-side form.
				EscapeData data = new EscapeData(r.feature, r.reason, PropertyMapper.getInstance().mapToAPIObject(r.properties));
				escapeListener.onEscape(result, data, context);
			}
			else
			{
				log.warning("Received unknown Reply: " + reply.ToString());
			}
			listener = null;
		}
	}
}
