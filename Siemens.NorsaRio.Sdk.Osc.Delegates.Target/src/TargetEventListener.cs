/*
 * Declares change notifications for the preferred target, for devices and for device lists; each
 * device or list event passes an array of the affected items.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public interface TargetEventListener 
    {
        void onPreferredTargetChanged(PreferredTarget preferredTarget);
        void onDeviceAdded(Device[] device);
        void onDeviceChanged(Device[] device);
        void onDeviceDeleted(Device[] device);
        void onDeviceListAdded(DeviceList[] deviceList);
        void onDeviceListChanged(DeviceList[] deviceList);
        void onDeviceListDeleted(DeviceList[] deviceList);
    }
}
