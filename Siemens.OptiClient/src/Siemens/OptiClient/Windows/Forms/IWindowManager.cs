namespace Siemens.OptiClient.Windows.Forms
{
  using Siemens.OptiClient.Windows.Configuration;

  /// <summary>
  /// Makes the windows of the client's views.
  /// </summary>
  public interface IWindowManager
  {
    ChildForm CreateChildWindow(WindowConfiguration windowConfig);

    ViewForm GetViewForm(string sViewId, string sSecondaryViewId);
  }
}
