/*
 * Event data naming the extension attribute that IExtension's AttributeChanged event reports.
 */
namespace Siemens.PluginModel
{
  using System;

  public class ExtensionAttributeEventArgs : EventArgs
  {
    public ExtensionAttributeEventArgs(IExtensionAttribute attribute)
    {
      Attribute = attribute;
    }

    public IExtensionAttribute Attribute { get; private set; }
  }
}
