/*
 * Reports completion of a set-note request to the presence listener when the reply is a
 * SetNoteReply, logs any other reply as unknown, and then drops its listener reference.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SetNote : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public SetNote(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is SetNoteReply)
            {
                // No field of the reply is read; the execution result tells the listener how the
                // request went.
                localListener.onSetNote(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so a second matching reply would reach the listener call
            // through a null reference.
            listener = null;
        }
    }
}
