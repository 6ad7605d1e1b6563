namespace Siemens.Platform
{
  using System;
  using System.Linq;
  using Siemens.OptiClient.Plugins;

  /// <summary>
  /// Finds the services of the running client by type: the host's own, then the plug-ins'.
  /// </summary>
  public sealed class ServiceManager
  {
    /// <summary>
    /// The first running service that is a serviceType; null when there is none.
    /// </summary>
    public object GetService(Type serviceType)
    {
      foreach (object service in m_hostServices.Concat(PluginManager.ClassServices))
      {
        if (serviceType.IsInstanceOfType(service))
          return service;
      }
      return PluginManager.GetService(serviceType);
    }

    private readonly object[] m_hostServices = { new ParameterService() };
  }
}
