/*
 * Forwards the webRtcEnableScreenSharing flag from the matching reply to
 * onGetWebRtcEnableScreenSharing on the UserCallbackListener, passing result and context as
 * received, and drops the listener afterwards.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class GetWebRtcEnableScreenSharing : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public GetWebRtcEnableScreenSharing(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener)this.listener;
            GetWebRtcEnableScreenSharingReply getWebRtcEnableScreenSharingReply = reply as GetWebRtcEnableScreenSharingReply;
            // Any other reply type fails the as-cast to null, so it is logged as unknown instead
            // of being delivered.
            if (getWebRtcEnableScreenSharingReply != null)
            {
                listener.onGetWebRtcEnableScreenSharing(result, getWebRtcEnableScreenSharingReply.webRtcEnableScreenSharing, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }

            // Runs after either branch, leaving the handler with no listener reference.
            this.listener = null;
        }
    }
}
