/*
 * Event data naming the extension an extension point's ExtensionAdded or ExtensionRemoved reports.
 */
namespace Siemens.PluginModel
{
  using System;

  public class ExtensionEventArgs : EventArgs
  {
    public ExtensionEventArgs(IExtension extension)
    {
      Extension = extension;
    }

    public IExtension Extension { get; private set; }
  }
}
