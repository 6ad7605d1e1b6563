namespace Siemens.OptiClient.Windows.Services
{
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Windows.Configuration;
  using Siemens.OptiClient.Windows.Forms;

  /// <summary>
  /// The base of a view manager: it makes the windows of the views and tells when a view closes.
  /// </summary>
  public abstract class ViewManager
  {
    public event ViewEventHandler ViewClosed;

    public virtual ChildForm CreateChildWindow(WindowConfiguration windowConfig)
    {
      return new ChildForm { Configuration = windowConfig };
    }

    /// <summary>
    /// The window that shows the view; null when none does.
    /// </summary>
    public virtual ViewForm GetViewForm(string sViewId, string sSecondaryViewId)
    {
      return null;
    }

    protected void OnViewClosed(string sViewId, string sSecondaryViewId)
    {
      if (ViewClosed != null)
        ViewClosed(this, new ViewEventArgs(sViewId, sSecondaryViewId));
    }
  }
}
