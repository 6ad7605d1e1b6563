using System.Text;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// A group of contacts, holding the ids of its members.
    /// </summary>
    public class ContactGroup
    {
        private ContactId groupIdField;
        private string nameField;
        private string descriptionField;
        private ContactId[] memberIdsField;

        /// <summary>
        /// The group id is null for a group that is still to be added.
        /// </summary>
        public ContactGroup(ContactId groupId, string name, string description, ContactId[] memberIds)
        {
            this.groupIdField = groupId;
            this.nameField = name;
            this.descriptionField = description;
            this.memberIdsField = memberIds;
        }

        public ContactId getGroupId()
        {
            return this.groupIdField;
        }

        public string getName()
        {
            return this.nameField;
        }

        public string getDescription()
        {
            return this.descriptionField;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public ContactId[] getMemberIds()
        {
            return this.memberIdsField;
        }

        public override string ToString()
        {
            StringBuilder bld = new StringBuilder();
            bld.Append("<ContactGroup>\n");
            bld.Append(this.groupIdField);
            bld.Append("<Name>" + this.nameField + "</Name>\n");
            bld.Append("<Description>" + this.descriptionField + "</Description>\n");
            if (this.memberIdsField != null)
            {
                foreach (ContactId memberId in this.memberIdsField)
                {
                    bld.Append(memberId);
                }
            }
            bld.Append("</ContactGroup>\n");
            return bld.ToString();
        }
    }
}
