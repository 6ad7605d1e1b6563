/*
 * Holds one target device as read-only data: an ID, name, number, type, subtype, a timeout value
 * and two flags, all set once by a constructor and read back through getters. Equality and hashing
 * rest on the ID alone, so two instances with the same ID count as the same device in sets and
 * dictionaries even when their other fields differ. ToString renders every field as one tag-like
 * text line, and DeviceList and Targets append that text when they print their contents.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public class Device
    {
        private string idField;
        private string nameField;
        private DeviceType typeField;
        private DeviceSubType subTypeField;
        private string numberField;
        private int rnaTimeoutField;
        private bool isReadOnlyField;
        private bool bIsOnsField;

        public Device(string id, DeviceType type, DeviceSubType subType, string name, string number, int rnaTimeout, bool isReadOnly, bool isOns)
        {
            idField = id;
            typeField = type;
            subTypeField = subType;
            nameField = name;
            numberField = number;
            rnaTimeoutField = rnaTimeout;
            isReadOnlyField = isReadOnly;
            bIsOnsField = isOns;
        }
        /// <summary>
        /// Sets the ID to the empty string, so Equals treats any two devices built through this
        /// overload as equal.
        /// </summary>
        public Device(DeviceType type, DeviceSubType subType, string name, string number, int rnaTimeout, bool isReadOnly, bool isOns)
        {
            idField = "";
            typeField = type;
            subTypeField = subType;
            nameField = name;
            numberField = number;
            rnaTimeoutField = rnaTimeout;
            isReadOnlyField = isReadOnly;
            bIsOnsField = isOns;
        }
        public string getID()
        {
            return idField;
        }
        public string getName()
        {
            return nameField;
        }
        public DeviceType getType()
        {
            return typeField;
        }
        public DeviceSubType getSubType()
        {
            return subTypeField;
        }
        public string getNumber()
        {
            return numberField;
        }
        public int getRNATimeout()
        {
            return rnaTimeoutField;
        }

        public bool isReadOnly()
        {
            return isReadOnlyField;
        }

        public bool isOns()
        {
            return bIsOnsField;
        }
        /// <summary>
        /// Compares only the IDs, using ordinal string equality; a null or non-Device argument
        /// fails the type test and yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj is Device) && (idField == ((Device)obj).getID()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hashes the same ID field that Equals compares, which keeps the two consistent for hashed
        /// collections.
        /// </summary>
        public override int GetHashCode()
        {
            return idField.GetHashCode();
        }

        public override string ToString()
        {
            return "<Device Name=\"" + nameField + "\" Number=\"" + numberField + "\" Type=\"" + typeField +
                "\" SubType=\"" + subTypeField + "\" ID=\"" + idField + "\" RNA=\"" + rnaTimeoutField +
                "\" isReadOnly=\"" + isReadOnlyField + "\" isONS=\"" + bIsOnsField + "\")\n";
        }

    }
}
