namespace Siemens.OptiClient.Plugins
{
  using System;

  public delegate void ViewEventHandler(object sender, ViewEventArgs e);

  /// <summary>
  /// The view a view manager has shown or closed.
  /// </summary>
  public class ViewEventArgs : EventArgs
  {
    public ViewEventArgs(string sViewId, string sSecondaryViewId)
    {
      ViewId = sViewId;
      SecondaryViewId = sSecondaryViewId;
    }

    public string ViewId { get; private set; }

    public string SecondaryViewId { get; private set; }
  }
}
