namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// Shows and closes the client's views; the menus follow which views are shown.
  /// </summary>
  public interface IViewManager
  {
    event ViewEventHandler ViewShown;

    event ViewEventHandler ViewClosed;

    /// <summary>
    /// Shows the outgoing call dialog with the number to dial.
    /// </summary>
    void ShowMakeOutgoingCall(string sNumber);
  }
}
