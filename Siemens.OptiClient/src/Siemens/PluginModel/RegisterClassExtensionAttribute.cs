namespace Siemens.PluginModel
{
  using System;

  /// <summary>
  /// Registers the class as an extension of the extension point named (for example a service or an
  /// extension factory), for the plug-in model to create.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RegisterClassExtensionAttribute : Attribute
  {
    public RegisterClassExtensionAttribute(string sExtensionPointId)
    {
      ExtensionPointId = sExtensionPointId;
    }

    public string ExtensionPointId { get; private set; }
  }
}
