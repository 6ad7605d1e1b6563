/*
 * Hands the extended group carried in a client get-group reply to the ContactCallbackListener's
 * onGetGroup, after ExtendedContactGroupMapper has turned it and its member contacts into API
 * objects.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcGetGroupReply = Siemens.OptiClient.RemoteControlObjects.GetGroupReply;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact.CallbackHandler
{
    public sealed class GetGroup : AbstractCallbackHandler
    {
        /* ============================== Constants ============================= */
        private static LogDispatcher log = LogDispatcher.Instance;
        /* ============================ Constructors ============================ */

        public GetGroup(ContactCallbackListener listener) : base(listener)
        {
        }

        /* ========================== Public methods ============================ */

        public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, object context)
        {
            ContactCallbackListener thisListener = (ContactCallbackListener)this.listener;

            if (reply is OdcGetGroupReply)
            {
                OdcGetGroupReply odcGetGroupResult = (OdcGetGroupReply)reply;
                // A null extendedGroup reaches the listener as null, since the mapper returns null
                // for it.
                thisListener.onGetGroup(result, ExtendedContactGroupMapper.getInstance().mapToAPIObject(odcGetGroupResult.extendedGroup), context);
            }
            else
            {
                // Other reply types produce only this error log, with no callback.
                log.error("Received unknown Reply: " + reply);
            }
            // The listener reference is cleared whichever branch ran.
            this.listener = null;
        }
    }
}
