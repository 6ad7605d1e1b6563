namespace Siemens.Communication
{
  /// <summary>
  /// The state of a device; Features names the features a device may have.
  /// </summary>
  public class DeviceState
  {
    public enum Features
    {
      DND
    }
  }
}
