namespace Siemens.PluginModel
{
  /// <summary>
  /// The extension points of the running plug-ins, by id.
  /// </summary>
  public interface IExtensionRegistry
  {
    IExtensionPoint GetExtentionPointById(string sId);
  }
}
