namespace Siemens.OptiClient.Serialization
{
  using System;

  /// <summary>
  /// The key a property was kept under before; its value is read from there while the property
  /// has none under its own key.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class OldKeyAttribute : Attribute
  {
    public OldKeyAttribute(string sKey)
    {
      Key = sKey;
    }

    public string Key { get; private set; }
  }
}
