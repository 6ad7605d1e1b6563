using System.Text;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Contact
{
    /// <summary>
    /// The contacts or groups changed within a time range, as getModifiedContacts and
    /// getModifiedGroups return them. The time range is passed on as the desktop client reports it.
    /// </summary>
    public class ModifiedElementList
    {
        private ModifiedElement[] modifiedElementsField;
        private long timerangeField;

        public ModifiedElementList(ModifiedElement[] modifiedElements, long timerange)
        {
            this.modifiedElementsField = modifiedElements;
            this.timerangeField = timerange;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public ModifiedElement[] getModifiedElements()
        {
            return this.modifiedElementsField;
        }

        public long getTimerange()
        {
            return this.timerangeField;
        }

        public override string ToString()
        {
            StringBuilder bld = new StringBuilder();
            bld.Append("<ModifiedElementList Timerange=\"" + this.timerangeField + "\">\n");
            if (this.modifiedElementsField != null)
            {
                foreach (ModifiedElement element in this.modifiedElementsField)
                {
                    bld.Append(element);
                }
            }
            bld.Append("</ModifiedElementList>\n");
            return bld.ToString();
        }
    }
}
