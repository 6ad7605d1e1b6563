/*
 * Passes the isUCV11OrHigher flag of the matching reply, together with the result and context, to
 * the UserCallbackListener, and then clears its listener reference.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class GetIsUCV11 : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public GetIsUCV11(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener)this.listener;
            GetIsUCV11Reply getIsUCV11Reply = reply as GetIsUCV11Reply;
            // The as-cast yields null for any other reply type, which is then logged and not
            // delivered.
            if (getIsUCV11Reply != null)
            {
                listener.onGetIsUCV11(result, getIsUCV11Reply.isUCV11OrHigher, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }

            // Cleared after delivery or logging alike.
            this.listener = null;
        }
    }
}
