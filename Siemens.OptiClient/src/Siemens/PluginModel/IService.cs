namespace Siemens.PluginModel
{
  /// <summary>
  /// A service the plug-in model creates from a class registered as "Siemens.PluginModel.Service".
  /// </summary>
  public interface IService
  {
  }
}
