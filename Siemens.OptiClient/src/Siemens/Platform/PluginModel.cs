namespace Siemens.Platform
{
  /// <summary>
  /// The platform's view of the running client: its services.
  /// </summary>
  public sealed class PluginModel
  {
    public static PluginModel GetInstance()
    {
      return s_instance;
    }

    public ServiceManager ServiceManager
    {
      get { return m_serviceManager; }
    }

    private static readonly PluginModel s_instance = new PluginModel();
    private readonly ServiceManager m_serviceManager = new ServiceManager();
  }
}
