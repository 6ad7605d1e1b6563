using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// One changed contact or group in a ModifiedElementList: its id and whether it was deleted
    /// (otherwise it was added or changed).
    /// </summary>
    public class ModifiedElement
    {
        private ContactId idField;
        private bool deletedField;

        public ModifiedElement(ContactId id, bool deleted)
        {
            this.idField = id;
            this.deletedField = deleted;
        }

        public ContactId getId()
        {
            return this.idField;
        }

        public bool isDeleted()
        {
            return this.deletedField;
        }

        public override string ToString()
        {
            return "<ModifiedElement Deleted=\"" + this.deletedField + "\">\n" + this.idField + "</ModifiedElement>\n";
        }
    }
}
