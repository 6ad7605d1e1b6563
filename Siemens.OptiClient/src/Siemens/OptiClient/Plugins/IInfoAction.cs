namespace Siemens.OptiClient.Plugins
{
  using System;

  /// <summary>
  /// An action that can be switched off; a menu greys it out while it is not enabled.
  /// </summary>
  public interface IInfoAction
  {
    bool Enabled { get; }

    event EventHandler EnabledChanged;
  }
}
