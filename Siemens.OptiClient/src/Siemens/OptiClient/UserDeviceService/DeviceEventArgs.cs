/*
 * Event data for the UserDeviceService events: a DeviceInfo for device changes, a NamedDeviceList
 * for list changes, and a BaseDevice, so either kind, for preferred-device changes.
 */
namespace Siemens.OptiClient.UserDeviceService
{
  using System;

  public class DeviceListEventArgs : EventArgs
  {
    public DeviceListEventArgs(DeviceInfo device)
    {
      Device = device;
    }

    public DeviceInfo Device { get; private set; }
  }

  public class NamedDeviceListsEventArgs : EventArgs
  {
    public NamedDeviceListsEventArgs(NamedDeviceList namedDeviceList)
    {
      NamedDeviceList = namedDeviceList;
    }

    public NamedDeviceList NamedDeviceList { get; private set; }
  }

  public class PreferredDeviceEventArgs : EventArgs
  {
    public PreferredDeviceEventArgs(BaseDevice device)
    {
      Device = device;
    }

    public BaseDevice Device { get; private set; }
  }
}
