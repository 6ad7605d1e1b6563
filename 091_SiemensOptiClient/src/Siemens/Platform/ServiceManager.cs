namespace Siemens.Platform
{
  using System;
  using Siemens.OptiClient.Plugins;

  /// <summary>
  /// Finds the services of the running client by type.
  /// </summary>
  public sealed class ServiceManager
  {
    /// <summary>
    /// The first running service that is a serviceType; null when there is none.
    /// </summary>
    public object GetService(Type serviceType)
    {
      return PluginManager.GetService(serviceType);
    }
  }
}
