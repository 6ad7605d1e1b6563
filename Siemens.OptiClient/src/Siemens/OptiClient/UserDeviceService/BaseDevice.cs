namespace Siemens.OptiClient.UserDeviceService
{
  /// <summary>
  /// A target a call can go to: a device or a named list of devices.
  /// </summary>
  public abstract class BaseDevice
  {
    public string ID { get; set; }

    public virtual string Name { get; set; }

    public override string ToString()
    {
      return Name;
    }
  }
}
