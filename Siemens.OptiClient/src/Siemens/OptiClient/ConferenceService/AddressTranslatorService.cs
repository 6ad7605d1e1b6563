namespace Siemens.OptiClient.ConferenceService
{
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;
  using Siemens.Runtime;

  /// <summary>
  /// Turns a number as the user or a program wrote it into its international form.
  /// </summary>
  public abstract class AddressTranslatorService : Service
  {
    /// <summary>
    /// Where the number comes from, which tells how freely it is read.
    /// </summary>
    public enum InputModes
    {
      Smart,
      OutlookUI,
      International,
      Local,
      Try,
      WithAC,
      LocalWithoutAC,
      LocalPlusWithoutAC
    }

    protected AddressTranslatorService(Plugin plugin)
      : base(plugin, "AddressTranslatorService", "AddressTranslatorService", false)
    {
    }

    public abstract UriResultArgs ConvertToInternational(string sId, InputModes eInputMode);
  }
}
