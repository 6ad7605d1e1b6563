namespace Siemens.OptiClient.UserDeviceService
{
  /// <summary>
  /// A named list of the user's devices that ring together.
  /// </summary>
  public class NamedDeviceList : BaseDevice
  {
    public NamedDeviceList()
    {
      List = new DeviceInfo[0];
    }

    public DeviceInfo[] List { get; set; }

    /// <summary>
    /// The member that outgoing calls use when the list is the preferred device.
    /// </summary>
    public DeviceInfo PreferredOutgoingDevice { get; set; }
  }
}
