namespace Siemens.OptiClient.Common.ComponentInfo
{
  /// <summary>
  /// How a part of a component fares, as its info item shows it.
  /// </summary>
  public enum ComponentStates
  {
    Normal,
    Warning,
    Error,
    Information,
    Ok,
    OK,
    ok,
    Active,
    Inactive,
    Enabled,
    disabled,
    Available,
    Connected,
    Disconnected,
    Disconnecting,
    NotConnected,
    ComponentStateConnected,
    ComponentStateNotConnected,
    NotStarted,
    Running,
    RUNNING,
    STOPPED,
    FullyFunctional,
    NotFunctional,
    Problem,
    ShortFailure,
    ServerHasProblem,
    StartingError,
    LicenseDeny,
    Offline,
    Unknown,
    Undefined,
    Failed,
    FAILED,
    Failure,
    FailedWithFallback,
    FailedWithUserNotification,
    ERROR,
    error
  }
}
