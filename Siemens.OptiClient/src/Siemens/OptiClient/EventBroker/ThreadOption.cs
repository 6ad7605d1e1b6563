namespace Siemens.OptiClient.EventBroker
{
  /// <summary>
  /// The thread a subscription is called on.
  /// </summary>
  public enum ThreadOption
  {
    /// <summary>
    /// The publisher's thread, before the publication returns.
    /// </summary>
    Publisher,

    /// <summary>
    /// The UI thread, through Runtime.Application.SyncContext.
    /// </summary>
    UserInterface,

    /// <summary>
    /// A thread pool thread.
    /// </summary>
    BackgroundThread
  }
}
