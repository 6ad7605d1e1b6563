namespace Siemens.OptiClient.Plugins
{
  using System.Windows.Forms;

  /// <summary>
  /// Checks whether a newer version of the client is offered and, if so, starts its setup.
  /// </summary>
  public interface IUpdateService
  {
    /// <summary>
    /// Whether a folder to look for updates in is set.
    /// </summary>
    bool IsUpdateFolderSpecified();

    CheckResults CheckForAction(Form owner, string sProductVersion, string sInfoVersion, string sUrl, bool bSilent, bool bAskUser, object state);
  }
}
