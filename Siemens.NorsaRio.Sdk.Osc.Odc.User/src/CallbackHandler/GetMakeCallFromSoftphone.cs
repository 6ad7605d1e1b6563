/*
 * Forwards the makeCallFromSoftphoneReply flag of a GetMakeCallFromSoftphoneReply to
 * onGetMakeCallFromSoftphone on the UserCallbackListener, with the result and context untouched,
 * and releases the listener afterwards.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class GetMakeCallFromSoftphone : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public GetMakeCallFromSoftphone(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener)this.listener;
            GetMakeCallFromSoftphoneReply getMakeCallFromSoftphoneReply = reply as GetMakeCallFromSoftphoneReply;
            // Only this reply type reaches the listener; any other is logged as unknown and the
            // listener hears nothing.
            if (getMakeCallFromSoftphoneReply != null)
            {
                listener.onGetMakeCallFromSoftphone(result, getMakeCallFromSoftphoneReply.makeCallFromSoftphoneReply, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }

            // Runs on both branches, so the reference is dropped whether or not the listener was
            // called.
            this.listener = null;
        }
    }
}
