namespace Siemens.PluginModel
{
  /// <summary>
  /// A named value of an extension.
  /// </summary>
  public interface IExtensionAttribute
  {
    string Name { get; }

    string Value { get; }
  }
}
