/*
 * Implements every TargetEventListener notification as an empty virtual method. A listener passed
 * to addTargetEventListener can subclass it and override only the events it handles, and each
 * device or device list event carries an array.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public class TargetEventAdapter : TargetEventListener
    {
        public virtual void onPreferredTargetChanged(PreferredTarget preferredTarget)
        {
        }
        public virtual void onDeviceAdded(Device[] device)
        {
        }
        public virtual void onDeviceChanged(Device[] device)
        {
        }
        public virtual void onDeviceDeleted(Device[] device)
        {
        }
        public virtual void onDeviceListAdded(DeviceList[] deviceList)
        {
        }
        public virtual void onDeviceListChanged(DeviceList[] deviceList)
        {
        }
        public virtual void onDeviceListDeleted(DeviceList[] deviceList)
        {
        }
    }
}
