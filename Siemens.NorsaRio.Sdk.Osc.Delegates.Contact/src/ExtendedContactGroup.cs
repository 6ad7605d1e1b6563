/*
 * Holds one contact group with its members as full Contact objects rather than ids, and offers
 * getters and an XML-like ToString for logging. Every field is set once by the constructor and has
 * no setter. The member array is stored by reference, so later changes the caller makes to it stay
 * visible. ToString nests each member's own ToString output inside the group element.
 */
using System.Text;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// A group of contacts as getGroup returns it: its members are full contacts instead of ids.
    /// </summary>
    public class ExtendedContactGroup
    {
        private ContactId groupIdField;
        private string nameField;
        private string descriptionField;
        private Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] memberContactsField;

        /// <summary>
        /// Any argument may be null. A null id, null member array or null array entry makes
        /// ToString leave that part out instead of failing, because StringBuilder.Append of a null
        /// object appends nothing.
        /// </summary>
        public ExtendedContactGroup(ContactId groupId, string name, string description, Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] memberContacts)
        {
            this.groupIdField = groupId;
            this.nameField = name;
            this.descriptionField = description;
            this.memberContactsField = memberContacts;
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
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact[] getMemberContacts()
        {
            return this.memberContactsField;
        }

        public override string ToString()
        {
            StringBuilder bld = new StringBuilder();
            bld.Append("<ExtendedContactGroup>\n");
            bld.Append(this.groupIdField);
            bld.Append("<Name>" + this.nameField + "</Name>\n");
            bld.Append("<Description>" + this.descriptionField + "</Description>\n");
            // Example: name "Sales", empty description and null members give the opening tag, the
            // id's text, <Name>Sales</Name>, <Description></Description> and the closing tag, each
            // tag ending its own line.
            if (this.memberContactsField != null)
            {
                foreach (Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact member in this.memberContactsField)
                {
                    bld.Append(member);
                }
            }
            bld.Append("</ExtendedContactGroup>\n");
            return bld.ToString();
        }
    }
}
