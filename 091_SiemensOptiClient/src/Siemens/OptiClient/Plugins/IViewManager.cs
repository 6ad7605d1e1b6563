namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// Shows and closes the client's views; the menus follow which views are shown.
  /// </summary>
  public interface IViewManager
  {
    event ViewEventHandler ViewShown;

    event ViewEventHandler ViewClosed;
  }
}
