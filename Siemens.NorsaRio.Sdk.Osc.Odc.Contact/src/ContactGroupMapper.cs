/*
 * Singleton that converts contact groups between the client's remote-control form and the API
 * ContactGroup, in both directions. Group and member ids go through ContactIdMapper each way,
 * while name and description are copied as they are. The two directions treat a missing member
 * list differently: coming from the client it stays null, going to the client it becomes an empty
 * array.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcContactGroup = Siemens.OptiClient.RemoteControlObjects.ContactGroup;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    public sealed class ContactGroupMapper
    {
        /* ============================== Constants ============================= */
        private static readonly ContactGroupMapper INSTANCE = new ContactGroupMapper();

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private ContactGroupMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static ContactGroupMapper getInstance()
        {
            return INSTANCE;
        }

        public ContactGroup mapToAPIObject(OdcContactGroup odcGroup)
        {
            if (odcGroup != null)
            {
                Delegates.Common.ContactId[] memberIds = null;
                // A null member list is kept as null in the API group rather than replaced by an
                // empty array.
                if (odcGroup.memberIds != null)
                {
                    int length = odcGroup.memberIds.Length;
                    int i = 0;
                    memberIds = new Delegates.Common.ContactId[length];
                    // Each member id goes to ContactIdMapper.mapToAPIObject, which has no null
                    // check, so every entry must be non-null.
                    foreach (OptiClient.RemoteControlObjects.ContactId cId in odcGroup.memberIds)
                    {
                        memberIds[i] = ContactIdMapper.getInstance().mapToAPIObject(cId);
                        i++;
                    }
                }
                return new ContactGroup(ContactIdMapper.getInstance().mapToAPIObject(odcGroup.groupId), odcGroup.name, odcGroup.description, memberIds);
            }
            return null;
        }

        /// <summary>
        /// Same length and order as the input; null groups stay null at their index, and a null
        /// array returns null.
        /// </summary>
        public ContactGroup[] mapToAPIObject(OdcContactGroup[] odcGroups)
        {
            ContactGroup[] apiGroups = null;
            if (odcGroups != null)
            {
                apiGroups = new ContactGroup[odcGroups.Length];
                for (int i = 0; i < odcGroups.Length; i++)
                {
                    apiGroups[i] = this.mapToAPIObject(odcGroups[i]);
                }
            }
            return apiGroups;
        }

        public OdcContactGroup mapToODCObject(ContactGroup apiGroup)
        {
            if (apiGroup != null)
            {
                OdcContactGroup odcGroup = new OdcContactGroup();
                if (apiGroup.getMemberIds() != null)
                {
                    int length = apiGroup.getMemberIds().Length;
                    int i = 0;
                    OptiClient.RemoteControlObjects.ContactId[] memberIds = new OptiClient.RemoteControlObjects.ContactId[length];
                    foreach (Delegates.Common.ContactId apiId in apiGroup.getMemberIds())
                    {
                        // Null API member ids become null entries, as
                        // ContactIdMapper.mapToODCObject returns null for null.
                        memberIds[i] = ContactIdMapper.getInstance().mapToODCObject(apiId);
                        i++;
                    }
                    odcGroup.memberIds = memberIds;
                }
                else
                {
                    // Missing API members become an empty array, so the client object always gets
                    // a non-null member list.
                    odcGroup.memberIds = new OptiClient.RemoteControlObjects.ContactId[0];
                }
                odcGroup.name = apiGroup.getName();
                odcGroup.description = apiGroup.getDescription();
                // A null group id on the API side leaves groupId null.
                odcGroup.groupId = ContactIdMapper.getInstance().mapToODCObject(apiGroup.getGroupId());
                return odcGroup;
            }
            return null;
        }
    }
}
