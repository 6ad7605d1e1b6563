/*
 * Groups an array of Device objects under a name and an ID, all set once by a constructor.
 * getDevices returns the stored array reference itself, so callers see and share the same array.
 * ToString wraps each device's own text between an opening and a closing DeviceList tag.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public class DeviceList
    {
        private string idField;
        private string nameField;
        private Device[] devicesField;

        public DeviceList(string id, string name, Device[] devices)
        {
            idField = id;
            nameField = name;
            devicesField = devices;
        }
        public DeviceList(string name, Device[] devices)
        {
            idField = "";
            nameField = name;
            devicesField = devices;
        }
        public string getID()
        {
            return idField;
        }
        public string getName()
        {
            return nameField;
        }
        public Device[] getDevices()
        {
            return devicesField;
        }

        public override string ToString()
        {
            System.Text.StringBuilder value = new System.Text.StringBuilder();
            value.Append("<DeviceList Name=\"" + nameField + "\" ID=\"" + idField+"\">\n");
            // A null array prints NULL between the tags instead of throwing, while an empty array
            // prints only the opening and closing tags.
            if (devicesField != null)
            {
                foreach (Device d in devicesField)
                {
                    value.Append(d.ToString());
                }
            }
            else
            {
                value.Append("NULL");
            }
            value.Append("</DeviceList>\n");
            return value.ToString();
        }
    }
}
