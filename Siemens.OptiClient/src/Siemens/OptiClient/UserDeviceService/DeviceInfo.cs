namespace Siemens.OptiClient.UserDeviceService
{
  /// <summary>
  /// A device of the user (office phone, mobile, softphone, ...) as the server keeps it.
  /// </summary>
  public class DeviceInfo : BaseDevice
  {
    public DeviceInfo(string sName, string sId, string sType, string sAddress, string sTechnicalDevice, bool bOneNumberService, bool bPreferredDevice, bool bRegisteredDevice)
    {
      Name = sName;
      ID = sId;
      Type = sType;
      Address = sAddress;
      TechnicalDevice = sTechnicalDevice;
      OneNumberService = bOneNumberService;
      PreferredDevice = bPreferredDevice;
      RegisteredDevice = bRegisteredDevice;
      IsNameEditable = true;
    }

    public string Type { get; set; }

    public string Address { get; set; }

    public string TechnicalDevice { get; set; }

    public bool OneNumberService { get; set; }

    public bool PreferredDevice { get; set; }

    public bool PreferredOutgoingDevice { get; set; }

    /// <summary>
    /// The same as PreferredOutgoingDevice (the servlet services' name).
    /// </summary>
    public bool PreferredDeviceForOutgoingCallField
    {
      get { return PreferredOutgoingDevice; }
      set { PreferredOutgoingDevice = value; }
    }

    /// <summary>
    /// The server's sub type of the device, as text.
    /// </summary>
    public string SubType { get; set; }

    public bool RegisteredDevice { get; set; }

    public bool AssociatedDevice { get; set; }

    /// <summary>
    /// Whether the device is the user's own (assigned by the administration).
    /// </summary>
    public bool Assigned { get; set; }

    public bool Onsable { get; set; }

    public bool Preferable { get; set; }

    public int RingNoAnswerTimeOut { get; set; }

    public bool IsNameEditable { get; set; }

    /// <summary>
    /// Forgets the device's address and settings (the device is no more).
    /// </summary>
    public void Clear()
    {
      Address = string.Empty;
      TechnicalDevice = string.Empty;
      OneNumberService = false;
      PreferredDevice = false;
      PreferredOutgoingDevice = false;
      RegisteredDevice = false;
      Onsable = false;
      Preferable = false;
    }
  }
}
