/*
 * Callback an extension factory gets in Initialize to report extensions.
 */
namespace Siemens.PluginModel
{
  public interface IExtensionFactoryManager
  {
    void NotifyExtensionCreated(IExtension extension);

    void NotifyExtensionDeleted(IExtension extension);
  }
}
