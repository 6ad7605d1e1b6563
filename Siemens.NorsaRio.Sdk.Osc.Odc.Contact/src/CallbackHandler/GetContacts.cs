/*
 * Converts the contact array carried in a client reply into API contacts with ContactMapper and
 * hands them to the ContactCallbackListener's onGetContacts.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcGetContactsReply = Siemens.OptiClient.RemoteControlObjects.FindContactByNameReply;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact.CallbackHandler
{
    public sealed class GetContacts : AbstractCallbackHandler
    {
        /* ============================== Constants ============================= */
        private static LogDispatcher log = LogDispatcher.Instance;
        /* ============================ Constructors ============================ */

        public GetContacts(ContactCallbackListener listener) : base(listener)
        {
        }

        /* ========================== Public methods ============================ */

        public sealed override void onResult(ExecutionResult result, OptiClient.RemoteControlObjects.Reply reply, object context)
        {
            ContactCallbackListener thisListener = (ContactCallbackListener)this.listener;

            // Because of the using alias, this tests for a FindContactByNameReply, not a type
            // named GetContactsReply.
            if (reply is OdcGetContactsReply)
            {
                OdcGetContactsReply odcGetContactsResult = (OdcGetContactsReply)reply;
                // A null contacts array stays null, and null entries stay null at their index, in
                // ContactMapper's array overload.
                thisListener.onGetContacts(result, ContactMapper.getInstance().mapToAPIObject(odcGetContactsResult.contacts), context);
            }
            else
            {
                // Any other reply type gives the listener no callback.
                log.error("Received unknown Reply: " + reply);
            }
            // The listener is dropped after this single reply.
            this.listener = null;
        }
    }
}
