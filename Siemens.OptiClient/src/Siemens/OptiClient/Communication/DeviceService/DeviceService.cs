namespace Siemens.OptiClient.Communication.DeviceService
{
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// The service of the client's own device (the softphone) with its features.
  /// </summary>
  public abstract class DeviceService : Service
  {
    protected DeviceService(Plugin plugin, string sName, string sId, bool bIsConnected)
      : base(plugin, sName, sId, bIsConnected)
    {
    }

    public Siemens.Communication.DeviceFeatureManager DeviceFeatureManager
    {
      get { return m_featureManager; }
    }

    private readonly Siemens.Communication.DeviceFeatureManager m_featureManager = new Siemens.Communication.DeviceFeatureManager();
  }
}
