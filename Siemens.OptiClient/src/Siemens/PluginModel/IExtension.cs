namespace Siemens.PluginModel
{
  using System;

  /// <summary>
  /// What a plug-in adds to an extension point: attributes, and the object its class attribute names.
  /// </summary>
  public interface IExtension
  {
    IExtensionAttribute[] Attributes { get; }

    object Instance { get; }

    IExtensionPoint ExtensionPoint { get; }

    string this[string name] { get; }

    System.IO.Stream LoadResource(string attributeName);

    event EventHandler<ExtensionAttributeEventArgs> AttributeChanged;
  }
}
