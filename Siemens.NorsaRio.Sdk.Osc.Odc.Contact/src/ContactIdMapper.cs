/*
 * Singleton converting contact ids between the client type, with its contactId and
 * directoryConnector fields, and the API ContactId holding the same two values.
 */
using PridaLor.Logger;

using OdcContactId = Siemens.OptiClient.RemoteControlObjects.ContactId;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    public sealed class ContactIdMapper
    {
        /* ============================== Constants ============================= */
        private static readonly ContactIdMapper INSTANCE = new ContactIdMapper();

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private ContactIdMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static ContactIdMapper getInstance()
        {
            return INSTANCE;
        }

        public Delegates.Common.ContactId mapToAPIObject(OdcContactId odcContactId)
        {
            // There is no null check here, so the argument must not be null; the id and directory
            // connector are copied in that order.
            return new Delegates.Common.ContactId(odcContactId.contactId, odcContactId.directoryConnector);
        }

        public OdcContactId mapToODCObject(Delegates.Common.ContactId apiContactId)
        {
            // Starts as null so that a null API id returns null instead of an empty client id.
            OdcContactId odcContactId = null;
            if (apiContactId != null)
            {
                odcContactId = new OdcContactId();
                odcContactId.contactId = apiContactId.getId();
                odcContactId.directoryConnector = apiContactId.getDirectoryConnector();
            }
            return odcContactId;
        }
    }
}
