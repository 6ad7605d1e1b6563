/*
 * Singleton that converts the client's extended contact group, whose members are whole contacts,
 * into the API ExtendedContactGroup, mapping the group id through ContactIdMapper and each member
 * through ContactMapper; only this one direction exists.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcContactGroup = Siemens.OptiClient.RemoteControlObjects.ExtendedContactGroup;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    public sealed class ExtendedContactGroupMapper
    {
        /* ============================== Constants ============================= */
        private static readonly ExtendedContactGroupMapper INSTANCE = new ExtendedContactGroupMapper();

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private ExtendedContactGroupMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static ExtendedContactGroupMapper getInstance()
        {
            return INSTANCE;
        }

        public ExtendedContactGroup mapToAPIObject(OdcContactGroup odcGroup)
        {
            if (odcGroup != null)
            {
                Delegates.Common.Contact[] memberContacts = null;
                // A null member list stays null, while null entries inside it become null API
                // contacts at the same index.
                if (odcGroup.memberContacts != null)
                {
                    int length = odcGroup.memberContacts.Length;
                    int i = 0;
                    memberContacts = new Delegates.Common.Contact[length];
                    foreach (OptiClient.RemoteControlObjects.Contact odcContact in odcGroup.memberContacts)
                    {
                        memberContacts[i] = ContactMapper.getInstance().mapToAPIObject(odcContact);
                        i++;
                    }
                }
                // groupId goes to ContactIdMapper.mapToAPIObject unchecked, so a non-null group
                // must carry a group id.
                return new ExtendedContactGroup(
                    ContactIdMapper.getInstance().mapToAPIObject(odcGroup.groupId),
                    odcGroup.name,
                    odcGroup.description,
                    memberContacts);
            }
            // A null group maps to null, which GetGroup passes on to its listener.
            return null;
        }
    }
}
