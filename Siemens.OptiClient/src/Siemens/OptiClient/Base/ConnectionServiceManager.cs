namespace Siemens.OptiClient.Base
{
  using System.Linq;
  using Siemens.OptiClient.Plugins;

  /// <summary>
  /// Makes a connection through the first connection service of the running plug-ins that can
  /// make it.
  /// </summary>
  public static class ConnectionServiceManager
  {
    public static bool CanInitConnection(MediaTypes eMediaType, string sDestination)
    {
      return Find(eMediaType, sDestination) != null;
    }

    public static bool InitConnection(MediaTypes eMediaType, string sDestination)
    {
      ConnectionService service = Find(eMediaType, sDestination);
      return service != null && service.InitConnection(eMediaType, sDestination);
    }

    private static ConnectionService Find(MediaTypes eMediaType, string sDestination)
    {
      return PluginManager.GetServices<ConnectionService>().FirstOrDefault(s => s.CanInitConnection(eMediaType, sDestination));
    }
  }
}
