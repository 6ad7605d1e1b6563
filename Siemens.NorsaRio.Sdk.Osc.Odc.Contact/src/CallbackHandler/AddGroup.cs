/*
 * Forwards the client's reply to an add-group request to the ContactCallbackListener's onAddGroup,
 * converting the reply's contactId field into an API ContactId with ContactIdMapper.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcAddGroupReply = Siemens.OptiClient.RemoteControlObjects.AddGroupReply;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact.CallbackHandler
{
    public sealed class AddGroup : AbstractCallbackHandler
    {
        /* ============================== Constants ============================= */
        private static LogDispatcher log = LogDispatcher.Instance;
        /* ============================ Constructors ============================ */

        public AddGroup(ContactCallbackListener listener) : base(listener)
        {
        }

        /* ========================== Public methods ============================ */

        public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, object context)
        {
            ContactCallbackListener thisListener = (ContactCallbackListener)this.listener;

            // A reply of any other type produces no callback; it is only logged as an error.
            if (reply is OdcAddGroupReply)
            {
                OdcAddGroupReply odcAddGroupResult = (OdcAddGroupReply)reply;
                // The result and context are passed through as received.
                thisListener.onAddGroup(result, ContactIdMapper.getInstance().mapToAPIObject(odcAddGroupResult.contactId), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply);
            }
            // The listener is released whichever branch ran, so the handler keeps no reference
            // after its reply.
            this.listener = null;
        }
    }
}
