/*
 * Reports the outcome of a delete-contact request to the ContactCallbackListener; the reply
 * carries nothing the handler reads, so only its type is checked.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcDeleteContactReply = Siemens.OptiClient.RemoteControlObjects.DeleteContactReply;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact.CallbackHandler
{
    public sealed class DeleteContact : AbstractCallbackHandler
    {
        /* ============================== Constants ============================= */
        private static LogDispatcher log = LogDispatcher.Instance;
        /* ============================ Constructors ============================ */

        public DeleteContact(ContactCallbackListener listener) : base(listener)
        {
        }

        /* ========================== Public methods ============================ */

        public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, object context)
        {
            ContactCallbackListener thisListener = (ContactCallbackListener)this.listener;

            if (reply is OdcDeleteContactReply)
            {
                // Only the result and context reach the listener; no id is mapped here.
                thisListener.onDeleteContact(result, context);
            }
            else
            {
                // An unexpected reply type produces no callback, just this error entry.
                log.error("Received unknown Reply: " + reply);
            }
            // The listener reference is cleared after either branch.
            this.listener = null;
        }
    }
}
