namespace Siemens.OptiClient.Base.LimitedModeService
{
  using System;

  /// <summary>
  /// Tells whether the client runs with limited features (for example while its server is not
  /// reachable), and when that changes.
  /// </summary>
  public interface ILimitedModeService
  {
    bool LimitedMode { get; }

    event EventHandler LimitedModeChanged;
  }
}
