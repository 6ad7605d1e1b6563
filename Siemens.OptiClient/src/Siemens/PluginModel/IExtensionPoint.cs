namespace Siemens.PluginModel
{
  using System;

  /// <summary>
  /// A place other plug-ins extend; it tells when an extension comes or goes.
  /// </summary>
  public interface IExtensionPoint
  {
    string Id { get; }

    IExtension[] Extensions { get; }

    IExtensionPointAttribute this[string name] { get; }

    event EventHandler<ExtensionEventArgs> ExtensionAdded;

    event EventHandler<ExtensionEventArgs> ExtensionRemoved;
  }
}
