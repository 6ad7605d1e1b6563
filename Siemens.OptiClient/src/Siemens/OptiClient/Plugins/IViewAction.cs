namespace Siemens.OptiClient.Plugins
{
  using System;

  /// <summary>
  /// An action that shows a view; it tells when its view is shown or closed.
  /// </summary>
  public interface IViewAction : IAction
  {
    event EventHandler ViewShown;

    event EventHandler ViewClosed;

    bool IsViewShown();
  }
}
