namespace Siemens.OptiClient.Plugins
{
  using System;
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// Gives the parameters of a running plug-in by their type.
  /// </summary>
  public interface IParameterService
  {
    Parameter GetParameter(Type parameterType);

    /// <summary>
    /// Shows the options dialog over the owner (bRuntime: from the running client); bModal waits
    /// until it is closed.
    /// </summary>
    void ShowOptionDialog(bool bRuntime, System.Windows.Forms.IWin32Window owner, bool bModal);

    /// <summary>
    /// As ShowOptionDialog, opened on the page named sPage.
    /// </summary>
    void ShowOptionDialog(bool bRuntime, System.Windows.Forms.IWin32Window owner, string sPage, bool bModal);
  }
}
