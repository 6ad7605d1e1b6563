namespace Siemens.Communication
{
  using System.Collections.Generic;

  /// <summary>
  /// The line providers the client runs; a provider adds itself when it starts.
  /// </summary>
  public static class ServiceProviderManager
  {
    public static IServiceProvider[] ServiceProvider
    {
      get
      {
        lock (s_providers)
          return s_providers.ToArray();
      }
    }

    public static void Add(IServiceProvider provider)
    {
      lock (s_providers)
        s_providers.Add(provider);
    }

    private static readonly List<IServiceProvider> s_providers = new List<IServiceProvider>();
  }
}
