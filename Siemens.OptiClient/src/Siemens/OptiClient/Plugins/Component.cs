namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// What plug-ins and their services share: the states they go through.
  /// </summary>
  public abstract class Component
  {
    /// <summary>
    /// Where a plug-in or a service is in its life.
    /// </summary>
    public enum States
    {
      Undefined,
      Loaded,
      Starting,
      Running,
      Stopped,
      Uninitialized,
      Initializing,
      Initiliazed,
      Started,
      ConnectedOut,
      Operation,
      Ok,
      Available,
      Incomplete,
      Connecting,
      Connected,
      Disconnected,
      Closing,
      Closed,
      Error,
      NotInitialized,
      NotStarted,
      ConfigurationError,
      NotReady,
      Ready,
      Stopping,
      LoadError,
      NotAvailable
    }
  }
}
