namespace Siemens.PluginModel
{
  /// <summary>
  /// What the platform hands a plug-in's extensions and actions when it creates them.
  /// </summary>
  public interface IPluginContext
  {
    IExtensionRegistry ExtensionRegistry { get; }

    Siemens.Platform.ServiceManager ServiceManager { get; }

    IPlugin Plugin { get; }

    /// <summary>
    /// The extension the object is created for; its settings by name.
    /// </summary>
    IExtension Extension { get; }

    void Trace(string sText);
  }
}
