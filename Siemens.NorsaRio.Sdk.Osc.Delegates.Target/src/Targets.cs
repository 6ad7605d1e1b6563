/*
 * Bundles the devices, the device lists and the preferred target, as returned by
 * TargetDelegate.getTargets or passed to onGetTargets. The constructor stores the three
 * references, and the getters return them unchanged. ToString builds a tag-like dump by appending
 * each part's own ToString in a fixed order: devices, then device lists, then the preferred
 * target.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public class Targets
    {
        private Device[] devicesField;
        private DeviceList[] deviceListsField;
        private PreferredTarget preferredTargetField;

        public Targets(Device[] devices, DeviceList[] deviceLists, PreferredTarget preferredTarget)
        {
            devicesField = devices;
            deviceListsField = deviceLists;
            preferredTargetField = preferredTarget;
        }

        public Device[] getDevices()
        {
            return devicesField;
        }

        public DeviceList[] getDeviceLists()
        {
            return deviceListsField;
        }

        public PreferredTarget getPreferredTarget()
        {
            return preferredTargetField;
        }

        public override string ToString()
        {
            System.Text.StringBuilder value = new System.Text.StringBuilder();
            value.Append("<Devices>\n");
            // Each of the three parts is checked for null on its own and printed as NULL, so a
            // partly filled Targets still prints every section.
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
            value.Append("</Devices>\n");
            value.Append("<DeviceLists>\n");
            if (deviceListsField != null)
            {
                foreach (DeviceList f in deviceListsField)
                {
                    value.Append(f.ToString());
                }
            }
            else
            {
                value.Append("NULL");
            }
            value.Append("</DeviceLists>\n");
            value.Append("<PreferredTarget>");
            value.Append(preferredTargetField != null ? preferredTargetField.ToString() : "NULL");
            value.Append("</PreferredTarget>\n");
            return value.ToString();
        }


    }
}
