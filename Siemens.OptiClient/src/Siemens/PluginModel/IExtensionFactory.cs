namespace Siemens.PluginModel
{
  /// <summary>
  /// Makes extensions of its own from others; it tells its manager of each one it makes or drops.
  /// </summary>
  public interface IExtensionFactory
  {
    void Initialize(IExtensionFactoryManager manager);
  }
}
