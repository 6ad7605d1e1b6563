/*
 * Turns the client's reply to an add-contact request into a callback on a ContactCallbackListener,
 * converting the returned client contact id into an API ContactId through ContactIdMapper.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcAddContactReply = Siemens.OptiClient.RemoteControlObjects.AddContactReply;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact.CallbackHandler
{
    public sealed class AddContact : AbstractCallbackHandler
    {
        /* ============================== Constants ============================= */
        private static LogDispatcher log = LogDispatcher.Instance;
        /* ============================ Constructors ============================ */

        public AddContact(ContactCallbackListener listener) : base(listener)
        {
        }

        /* ========================== Public methods ============================ */

        public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, object context)
        {
            ContactCallbackListener thisListener = (ContactCallbackListener)this.listener;

            // Any other reply type gives the listener no callback at all; only an error is logged.
            if (reply is OdcAddContactReply)
            {
                OdcAddContactReply odcAddContactResult = (OdcAddContactReply)reply;
                // The ExecutionResult and the caller's context are passed through unchanged
                // alongside the mapped id.
                thisListener.onAddContact(result, ContactIdMapper.getInstance().mapToAPIObject(odcAddContactResult.contactId), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply);
            }
            // The listener reference is released whichever branch ran, so the handler keeps
            // nothing after its one reply.
            this.listener = null;
        }
    }
}
