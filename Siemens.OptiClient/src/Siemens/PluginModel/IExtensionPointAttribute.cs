namespace Siemens.PluginModel
{
  /// <summary>
  /// An attribute an extension point declares, with the value an extension that does not set it gets.
  /// </summary>
  public interface IExtensionPointAttribute
  {
    string Name { get; }

    string DefaultValue { get; }
  }
}
