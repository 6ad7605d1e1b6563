namespace Siemens.OptiClient.Plugins
{
  using System;
  using System.Linq;
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// The host's parameter service: the parameters the running plug-ins were created with.
  /// </summary>
  internal sealed class ParameterService : IParameterService
  {
    /// <summary>
    /// The parameters of the first running plug-in whose parameters are a parameterType; null
    /// when there is none.
    /// </summary>
    public Parameter GetParameter(Type parameterType)
    {
      return PluginManager.Plugins.Select(plugin => plugin.Parameter).FirstOrDefault(parameterType.IsInstanceOfType);
    }

    public void ShowOptionDialog(bool bRuntime, System.Windows.Forms.IWin32Window owner, bool bModal)
    {
      ShowOptionDialog(bRuntime, owner, null, bModal);
    }

    public void ShowOptionDialog(bool bRuntime, System.Windows.Forms.IWin32Window owner, string sPage, bool bModal)
    {
      Options.OptionsDialog dialog = new Options.OptionsDialog(bRuntime);
      foreach (System.Windows.Forms.TabControl tabs in dialog.Controls.OfType<System.Windows.Forms.TabControl>())
        foreach (System.Windows.Forms.TabPage tab in tabs.TabPages)
          if (sPage != null && tab.Controls.Cast<System.Windows.Forms.Control>().Any(page => page.Name == sPage))
            tabs.SelectedTab = tab;
      if (!bModal)
      {
        dialog.FormClosed += (sender, e) => dialog.Dispose();
        dialog.Show(owner);
        return;
      }
      using (dialog)
        dialog.ShowDialog(owner);
    }
  }
}
