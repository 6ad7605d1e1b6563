/*
 * Completes a show-presence-configuration-window request by handing the execution result and the
 * request context to the presence listener once a matching reply arrives; unmatched replies are
 * written to the log instead.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class ShowPresenceConfigurationWindow : AbstractCallbackHandler
    {

        public ShowPresenceConfigurationWindow(PresenceCallbackListener listener) : base(listener)
        {
		}

		public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            PresenceCallbackListener presenceCallbackListener = (PresenceCallbackListener)listener;
            if (reply is ShowPresenceConfigurationWindowReply)
            {
                presenceCallbackListener.onShowPresenceConfigurationWindow(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }
            listener = null;
        }
        /// <summary>
        /// Static, so all instances of this handler log through the same dispatcher instance.
        /// </summary>
        static LogDispatcher log = LogDispatcher.Instance;
    }
}
