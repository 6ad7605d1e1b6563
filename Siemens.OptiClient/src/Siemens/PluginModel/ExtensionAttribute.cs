namespace Siemens.PluginModel
{
  using System;

  /// <summary>
  /// An attribute of an extension made in code; a change of its value is told by ValueChanged.
  /// </summary>
  public class ExtensionAttribute : IExtensionAttribute
  {
    public ExtensionAttribute(string sName, string sValue)
    {
      Name = sName;
      m_sValue = sValue;
    }

    public string Name { get; private set; }

    public string Value
    {
      get { return m_sValue; }
      set
      {
        if (m_sValue == value)
          return;
        m_sValue = value;
        if (ValueChanged != null)
          ValueChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The attribute of the extension point it belongs to.
    /// </summary>
    public IExtensionPointAttribute ExtentionPointAttribute { get; set; }

    public event EventHandler ValueChanged;

    private string m_sValue;
  }
}
