namespace Siemens.Platform.Services
{
  using System;

  /// <summary>
  /// A service the platform runs beside the plug-ins: initialized with the list its state items
  /// go to, then started, and shut down at the end.
  /// </summary>
  public interface IServiceProvider
  {
    ServiceState State { get; }

    event EventHandler StateChanged;

    void Initialize(ServiceInfo serviceInfo);

    void Start();

    void Shutdown();
  }
}
