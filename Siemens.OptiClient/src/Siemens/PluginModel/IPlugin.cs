namespace Siemens.PluginModel
{
  /// <summary>
  /// A plug-in as the extension registry knows it.
  /// </summary>
  public interface IPlugin
  {
    string Id { get; }
  }
}
