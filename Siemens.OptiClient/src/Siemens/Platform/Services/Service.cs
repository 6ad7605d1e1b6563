namespace Siemens.Platform.Services
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using Siemens.Platform.Licensing;

  /// <summary>
  /// The platform's services by type. The licence service is the one a loaded part brings with
  /// its licence mapper: on the first request it is created, given the mappers of all loaded
  /// parts, initialized and started.
  /// </summary>
  public static class Service
  {
    public static ServiceInfo ServiceInfo
    {
      get { return s_serviceInfo; }
    }

    /// <summary>
    /// The first service that is a serviceType; null when there is none.
    /// </summary>
    public static object GetService(Type serviceType)
    {
      lock (s_lock)
      {
        if (!s_bLicenseLooked && serviceType.IsAssignableFrom(typeof(ILicenseServiceProvider)))
        {
          s_bLicenseLooked = true;
          CreateLicenseService();
        }
        return s_services.FirstOrDefault(serviceType.IsInstanceOfType);
      }
    }

    private static void CreateLicenseService()
    {
      List<ILicenseMapper> mappers = new List<ILicenseMapper>();
      foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
      {
        Type[] types;
        try
        {
          types = assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
          types = e.Types.Where(t => t != null).ToArray();
        }
        foreach (Type type in types.Where(t => t.IsClass && !t.IsAbstract && typeof(ILicenseMapper).IsAssignableFrom(t)))
          mappers.Add((ILicenseMapper)Activator.CreateInstance(type, true));
      }
      ILicenseMapper first = mappers.FirstOrDefault(m => m.LicenseServiceProviderType != null);
      if (first == null)
        return;
      ILicenseServiceProvider provider = (ILicenseServiceProvider)Activator.CreateInstance(first.LicenseServiceProviderType, true);
      provider.LicenseMapper.AddRange(mappers);
      provider.Initialize(s_serviceInfo);
      provider.Start();
      s_services.Add(provider);
    }

    private static readonly object s_lock = new object();
    private static readonly List<object> s_services = new List<object>();
    private static readonly ServiceInfo s_serviceInfo = new ServiceInfo();
    private static bool s_bLicenseLooked;
  }
}
